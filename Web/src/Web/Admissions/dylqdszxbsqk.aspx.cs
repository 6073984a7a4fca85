/*
 * On first load the page runs the same per-dsbh query over zs_bs_lqb as the summary page and binds
 * it to dgData. It stores the query under the same session key, "dylqdslqqk_sql". Its print link
 * opens dylqdslqqk_print.aspx, so it feeds the same print path.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Admissions
{
	public class ReceiptStatusPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.TextBox CandidateNoBox;
		protected System.Web.UI.WebControls.CheckBox MailingAddressCheck;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit StartDatePicker;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit EndDatePicker;
		protected string sFileName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Only the first request queries; later postbacks rely on linkPrint_Click to
				// rebind.
				BindData();	
			}
		}
		
		//绑定数据
		private void BindData()
		{
			string strSql;
			Admissions5.Component.Comm comm = new Admissions5.Component.Comm();	
			strSql="select distinct yx=(select yxmc from zs_bs_yxsh where yxsh=yxsm),";		
			// Each subquery matches a.dsbh, so every count belongs to the outer row's dsbh, and
			// distinct leaves one row per dsbh with its lookups.
			strSql+="ds=(select top 1 dsxm from zs_bs_dsxx where dsbh=a.dsbh),";
			strSql+="dnlqs=(select count(*) from zs_bs_lqb where dsbh=a.dsbh),";
			strSql+="tqgbs=(select count(*) from zs_bs_lqb where dsbh=a.dsbh and ksbh in(select ksbh from zs_bbk where ksfsm='22')),";
			strSql+="sblds=(select count(*) from zs_bs_lqb where dsbh=a.dsbh and ksbh in(select ksbh from zs_bbk where ksfsm='23')),";
			// The between bounds come from the zs_bszsbmsz row with currentxq='1' and include both
			// ends. If that row is missing, null bounds make cjs and qjs 0.
			strSql+="cjs=(select count(*) from zs_bs_lqb where dsbh=a.dsbh and ksbh in(select ksbh from zs_bbk where rxjj='1' and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1'))),";
			strSql+="qjs=(select count(*) from zs_bs_lqb where dsbh=a.dsbh and ksbh in(select ksbh from zs_bbk where rxjj='2' and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')))";
			strSql+=" from zs_bs_lqb a";
			DataSet ds =comm.GetList(strSql);
			
			//记录查询条件，供打印时使用
			Session["dylqdslqqk_sql"]=strSql;

			dgData.DataSource = ds.Tables[0].DefaultView;
			//发生异常：dataview未初始化，原因：当data为空时，系统根本不会实例化dataview.
			// 所以当DataGrid绑定到一个非空的dataview中后，再绑定到一个空的数据源时，就会出现这个异常。 
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Falls back to the last page index, for example 1 when PageCount is 2, and binds
				// once more without a further catch.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows have ItemIndex 0 or above, so header and footer rows keep no hover
			// script.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			//初始化数据
			BindData();
			// The startup script runs in the browser after this response, by which time BindData
			// has refreshed the session key that the print page needs.
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dylqdslqqk_print.aspx')</script>");
		    
		}
	}
}
