/*
 * Lists the distinct exam subjects applied for in the current admissions term, filtered by the
 * department chosen in drpyx, and passes the same query to the print page. BindData builds the
 * SQL, stores it in Session["dydadbq_bs"] and then binds dgData. The print link rebinds first so
 * that the session holds the query for the current selection before dydadbq_bs_print.aspx opens in
 * a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.Component;

namespace Web.Admissions3
{
	public class dydadbq_bs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected string sFileName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request keeps the user's department choice across
			// postbacks; the search button does the rebinding.
			if(!Page.IsPostBack)
			{
				Binddrop();
				BindData();
			}
		}
		private void Binddrop()
		{
			//绑定院系，如果当前登录用户是院系则只能选择本院系
			BindYx();
		}

		private void BindYx()
		{
			// A user tied to a department sees only the matching departments, with the session
			// value used as a LIKE pattern and its quotes doubled. Other users see all departments
			// behind an empty-valued placeholder item.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
			drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
		}
		
		private void BindData()
		{
			string sql="";
			string sYx=drpyx.SelectedValue.Replace("'","''");
			// The query has three parts: wgym codes starting with 1 (not filtered by department),
			// ywk1m codes starting with 2, and ywk2m codes starting with 3. The last two are
			// limited to subjects whose mtyx is the selected department. Each part keeps only
			// current-term applications whose sqrq falls between wbksrq and wbjzrq, and UNION
			// drops rows repeated across parts.
			sql="select distinct wgym kmdm,wgymc kmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') " +
			" and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') " +
			" and (select wbjzrq from zs_bszsbmsz where currentxq='1') " +
			" and left(wgym,1)='1' and wgym in(select kskmdm from zs_bs_kskm where dydm='1')";
			sql=sql+" union ";
			sql=sql+" select distinct ywk1m kmdm,ywk1mc kmmc " +
			" from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') " +
			" and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') " +
			" and (select wbjzrq from zs_bszsbmsz where currentxq='1') and left(ywk1m,1)='2' and ywk1m in(select kskmdm from zs_bs_kskm where dydm='2' and mtyx='"+sYx+"')";
			sql=sql+" union ";
			sql=sql+" select distinct ywk2m kmdm,ywk2mc kmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') " +
			" and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') " +
			" and (select wbjzrq from zs_bszsbmsz where currentxq='1') and left(ywk2m,1)='3' and ywk2m in(select kskmdm from zs_bs_kskm where dydm='3' and mtyx='"+sYx+"')";

			Session["dydadbq_bs"]=sql;

			DataSet ds = new Comm().GetList(sql);
			dgData.DataSource = ds.Tables[0].DefaultView;
			
			// If binding fails, for example because CurrentPageIndex is past the new page count
			// after the list shrinks, it retries on the last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated+=new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void dgData_ItemCreated(object sender,DataGridItemEventArgs e)
		{			
			// ItemIndex is -1 for header and footer rows, so only data rows get the hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				//当鼠标停留时更改背景色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			BindData();
			this.RegisterStartupScript("1","<script language=javascript>window.open('dydadbq_bs_print.aspx')</script>");
		}
	}
}
