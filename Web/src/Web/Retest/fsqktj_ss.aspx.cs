/*
 * Serves the master's retest statistics filtered by year and department, but a first request is
 * sent on to nlqqktj_ss.aspx. BindNd fills YearList and then fills DepartmentList from zs_ss_yxsh
 * for the chosen year, limited to the user's own department when the session names one. BindData
 * passes the year and the department, or %, to p_ss_fsqktjb_proc. Changing the year rebuilds the
 * department list and rebinds, search rebinds, and export writes the grid as CSV named by the
 * selected year.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
using System.Data.SqlClient;

namespace Web.Retest
{
	public class MasterRetestStatsPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox PhdTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox PhdCountBox;
		protected System.Web.UI.WebControls.TextBox MasterTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox MasterCountBox;
		protected System.Web.UI.WebControls.TextBox AdmissionTotalBox;
		protected System.Web.UI.WebControls.TextBox ResearchTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchCountBox;
		protected System.Web.UI.WebControls.TextBox ResearchScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchNumberBox;
		protected System.Web.UI.WebControls.TextBox TotalCountBox;
		protected System.Web.UI.WebControls.TextBox StandardTotalBox;
		protected System.Web.UI.WebControls.TextBox TotalNumberBox;
		protected System.Web.UI.WebControls.TextBox StandardBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList DepartmentList;
		protected System.Web.UI.WebControls.DropDownList YearList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// Passing true ends the current response right after the redirect is issued.
				this.Page.Response.Redirect("nlqqktj_ss.aspx",true);	//	转到新的页面
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			BindNd();
		}

		/// <summary>
		/// UNION merges the registered years with the current admission year and removes
		/// duplicates; ORDER BY applies to the whole union, so the newest year comes first and is
		/// the default selection the department queries below use.
		/// </summary>
		private void BindNd()
		{
			YearList.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearList.DataTextField = "nd";
			YearList.DataValueField = "nd";
			YearList.DataBind();

			// Department rows are stored per year (nd), so this list depends on YearList and must
			// be rebuilt whenever the year changes; drpnd_SelectedIndexChanged repeats the same
			// logic for that reason.
			if(Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				DepartmentList.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'", "''")+"' and nd='"+YearList.SelectedValue.Replace("'", "''")+"' order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField = "yxmc";
				DepartmentList.DataValueField = "yxsh";
				DepartmentList.DataBind();
			}
			else
			{
				DepartmentList.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='"+YearList.SelectedValue.Replace("'", "''")+"' order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField = "yxmc";
				DepartmentList.DataValueField = "yxsh";
				DepartmentList.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString() == "")
				DepartmentList.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		private void BindData()
		{   //绑定列表
			
			Comm comm=new Comm();
			
			// The year always comes from YearList, while an empty department value, the
			// placeholder, is sent as % to match all departments.
			SqlParameter[] paramArr=new SqlParameter[2];
			paramArr[0]=new SqlParameter("@nd", SqlDbType.VarChar);
			paramArr[1]=new SqlParameter("@yxsh",SqlDbType.VarChar);
			paramArr[0].Value=YearList.SelectedValue;
			if(DepartmentList.SelectedValue !="")
				paramArr[1].Value=DepartmentList.SelectedValue;
			else
				paramArr[1].Value="%";
			DataSet ds=comm.ExecuteStored("p_ss_fsqktjb_proc",paramArr);
			dgData.DataSource = ds.Tables[0].DefaultView;
			
			// Same recovery as on the doctoral page: if the kept page index is beyond the new page
			// count, jump to the last page and bind again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}		
		}

		/// <summary>
		/// Only data rows, with ItemIndex 0 or more, get the hover colour; header, footer and pager
		/// items are skipped.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{		
			// 为列表加入客户端事件

			if(e.Item.ItemIndex >= 0)
			{ 
			   e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';") ;    
				
			   e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';") ;  
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The reload is a non-postback GET, so it passes through the redirect in Page_Load.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+ Request.CurrentExecutionFilePath +"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{//搜索按钮
			BindData();
		}

		/// <summary>
		/// Rebinding replaces the items, so any earlier department choice is lost and the first
		/// item, either the placeholder or the first matching department, is what the following
		/// BindData sends.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{    //根据报考学校为单位列表
			if(Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				DepartmentList.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'", "''")+"' and nd='"+YearList.SelectedValue.Replace("'", "''")+"' order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField = "yxmc";
				DepartmentList.DataValueField = "yxsh";
				DepartmentList.DataBind();
			}
			else
			{
				DepartmentList.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='"+YearList.SelectedValue.Replace("'", "''")+"' order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField = "yxmc";
				DepartmentList.DataValueField = "yxsh";
				DepartmentList.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString() == "")
				DepartmentList.Items.Insert(0, new ListItem("--请选择--", ""));
			BindData();
		}

		/// <summary>
		/// Here the year in the file name is the one selected in YearList, while the doctoral page
		/// reads it from zs_dwxx.
		/// </summary>
		private void lnkToExcel_Click(object sender, EventArgs e)
		{
			// 导出Excel文件
			BindData();
			string filename = YearList.SelectedValue+ "年度全校复试情况统计";           
			Response.Write(PageCtrl.ExportDvToCsvFile(this, dgData,0,dgData.Columns.Count - 1, filename));
		}
	}
}
