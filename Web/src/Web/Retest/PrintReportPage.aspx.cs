/*
 * Serves a second set of reports in the same way as ExportReportPage: each report has a print
 * button that opens a *_bs_print.aspx window and a link button that sends a CSV built from a bound
 * grid. The p_bs_ procedures take only the selection and no zsnd lookup. The lists are bound on
 * the first request and keep their state on postbacks. Print selections travel through session
 * keys, and most of those keys carry a _bs suffix that keeps them apart from ExportReportPage's
 * keys.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
namespace Web.Retest
{
	public class PrintReportPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton PrintCategoryButton;
		protected System.Web.UI.WebControls.DropDownList CategoryDropDown;
		protected System.Web.UI.WebControls.ImageButton PrintYxfmlsButton;
		protected System.Web.UI.WebControls.ImageButton PrintHxlbButton;
		protected System.Web.UI.WebControls.ImageButton PeriodButton;
		protected System.Web.UI.WebControls.ImageButton BackToSettingsButton;
		protected System.Web.UI.WebControls.DropDownList HxlbDropDown;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected System.Web.UI.WebControls.DataGrid dgData2;
		protected System.Web.UI.WebControls.DataGrid dgData3;
		protected System.Web.UI.WebControls.LinkButton Linkbutton4;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.DropDownList DssDropDown;
		protected System.Web.UI.WebControls.DataGrid dgData5;
		protected System.Web.UI.WebControls.DataGrid dgData4;
		protected System.Web.UI.WebControls.ValidationSummary valSum;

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
			this.BackToSettingsButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnmnhxsz_Click);
			this.PrintCategoryButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnamlfyxsxfx_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.PrintYxfmlsButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnayxfmlsxfx_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.PrintHxlbButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnayxhzsxfx_Click);
			this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// The first-request-only binding also covers DssDropDown, so the fourth report
				// keeps its selection across postbacks.
				BindDrop();
			}

		}
		private void BindDrop()
		{
			CategoryDropDown.DataSource=new Comm().GetList("select zydm+' '+zyms zyms,zydm from zs_ss_xxfsbzk where hxlb='01' and ksfsm='21' order by zydm");
			CategoryDropDown.DataTextField="zyms";
			CategoryDropDown.DataValueField="zydm";
			CategoryDropDown.DataBind();
			// The blank first item stands for no category, which the handlers turn into '%'.
			CategoryDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			HxlbDropDown.DataSource=new Comm().GetList("select * from dm_hxlb where hxlbdm in('05','06','07')").Tables[0].DefaultView;
			HxlbDropDown.DataTextField="hxmc";
			HxlbDropDown.DataValueField="hxlbdm";
			HxlbDropDown.DataBind();		
			// DssDropDown gets the same dm_hxlb rows as HxlbDropDown but keeps its own selection,
			// which only the fourth report uses.
			DssDropDown.DataSource=new Comm().GetList("select * from dm_hxlb where hxlbdm in('05','06','07')").Tables[0].DefaultView;
			DssDropDown.DataTextField="hxmc";
			DssDropDown.DataValueField="hxlbdm";
			DssDropDown.DataBind();
		}

		private void btnamlfyxsxfx_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Example: with no category chosen, the char '%' is stored under mlfyxsxfx_ml_bs. This
			// key is separate from ExportReportPage's mlfyxsxfx_ml, so the two pages never
			// overwrite each other here.
			if(CategoryDropDown.SelectedValue=="")
				Session["mlfyxsxfx_ml_bs"]='%';
			else
				Session["mlfyxsxfx_ml_bs"]=CategoryDropDown.SelectedValue;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('mlfyxsxfx_bs_print.aspx')</script>");
		}

		private void btnayxfmlsxfx_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			// No selection goes into session for this report.
			Page.RegisterStartupScript("1","<script language=javascript>window.open('yxfmlsxfx_bs_print.aspx')</script>");
		}

		private void btnayxhzsxfx_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// This key has no _bs suffix, and ExportReportPage writes the same key. Both pages
			// share one session slot, so the button pressed last sets its value.
			Session["yxhzsffx_hxlb"]=HxlbDropDown.SelectedValue;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('yxhzsxfx_bs_print.aspx')</script>");
		}

		private void btnmnhxsz_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("XxfsbzkSettingsPage.aspx");
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// The only parameter is the category; no zsnd value is read before calling the
			// procedure.
			SqlParameter[] parms=new SqlParameter[1];
			parms[0]=new SqlParameter("@xkdm",SqlDbType.VarChar);
			// An empty category becomes '%', the same value the print button stores.
			if(CategoryDropDown.SelectedValue=="")
				parms[0].Value='%';
			else
				parms[0].Value=CategoryDropDown.SelectedValue;
			dgData2.DataSource=new Comm().ExecuteStored("p_bs_amlfyxsxfx_proc",parms).Tables[0].DefaultView;
			dgData2.DataBind();
			string fileNm="amlfyxsxfx";
			// Columns 0 to Columns.Count-1 cover every declared column, and the returned CSV text
			// is written into this response.
			Response.Write(Admissions5.SystemFramework.PageCtrl.ExportDvToCsvFile(this,dgData2,0,dgData2.Columns.Count-1,fileNm));
		

		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			SqlParameter[] parms=new SqlParameter[1];
			parms[0]=new SqlParameter("@yxsh",SqlDbType.VarChar);
			// Nothing on the page filters this report, so @yxsh is always "%".
			parms[0].Value="%";
			dgData3.DataSource=new Comm().ExecuteStored("p_bs_ayxfmlsxfx_proc",parms).Tables[0].DefaultView;
			dgData3.DataBind();
			string fileNm="ayxfmlsxfx";
			Response.Write(Admissions5.SystemFramework.PageCtrl.ExportDvToCsvFile(this,dgData3,0,dgData3.Columns.Count-1,fileNm));
		
		}

		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			SqlParameter[] parms=new SqlParameter[1];
			parms[0]=new SqlParameter("@hxlb",SqlDbType.VarChar);
			parms[0].Value=HxlbDropDown.SelectedValue;
			// Uses the HxlbDropDown selection, the same one the print button puts in session.
			dgData4.DataSource=new Comm().ExecuteStored("p_bs_ayxhzsxfx_proc",parms).Tables[0].DefaultView;
			dgData4.DataBind();
			string fileNm="ayxhzsxfx";
			Response.Write(Admissions5.SystemFramework.PageCtrl.ExportDvToCsvFile(this,dgData4,0,dgData4.Columns.Count-1,fileNm));
		
		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The fourth report's selection comes from DssDropDown and is stored under its own key
			// before the print window opens.
			Session["ayxfsds_hxlb"]=DssDropDown.SelectedValue;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('ayxfdssxfx_bs_print.aspx')</script>");		
		}

		private void Linkbutton4_Click(object sender, System.EventArgs e)
		{
			SqlParameter[] parms=new SqlParameter[1];
			parms[0]=new SqlParameter("@hxlb",SqlDbType.VarChar);
			parms[0].Value=DssDropDown.SelectedValue;
			// Uses the same DssDropDown selection as Imagebutton1_Click, so the printed and
			// exported data match.
			dgData5.DataSource=new Comm().ExecuteStored("p_bs_ayxfdssxfx_proc",parms).Tables[0].DefaultView;
			dgData5.DataBind();
			string fileNm="ayxhdssxfx";
			// Only the default view of the first result table reaches the grid and the CSV.
			Response.Write(Admissions5.SystemFramework.PageCtrl.ExportDvToCsvFile(this,dgData5,0,dgData5.Columns.Count-1,fileNm));	
		}
		



	}
}
