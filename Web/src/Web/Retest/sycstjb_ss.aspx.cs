/*
 * Lets a user pick a year and a department, runs the stored procedure p_ss_fyxsycstjb_proc with
 * them, and binds its first result table to dgData. First load fills the years, then the
 * departments for the first year, then the grid. Later, the query button and both dropdowns rebind
 * the grid. No sort or paging event is wired here, and Session["Zsgl_LoginUserYx"] limits the
 * department list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
using System.Data.SqlClient;


namespace Web.Retest
{
	public class DeptYearStatsPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
	
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;

		protected System.Web.UI.WebControls.LinkButton cmdRefresh;

		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtbszf;
		protected System.Web.UI.WebControls.TextBox txtbsxs;
		protected System.Web.UI.WebControls.TextBox txtmszf;
		protected System.Web.UI.WebControls.TextBox txtmsxs;
		protected System.Web.UI.WebControls.TextBox txtzsfs;
		protected System.Web.UI.WebControls.TextBox txtkyzff;
		protected System.Web.UI.WebControls.TextBox txtkyxss;
		protected System.Web.UI.WebControls.TextBox txtkyzf;
		protected System.Web.UI.WebControls.TextBox txtkyxs;
		protected System.Web.UI.WebControls.TextBox txttlxss;
		protected System.Web.UI.WebControls.TextBox txtbzz;
		protected System.Web.UI.WebControls.TextBox txttlxs;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox txttlzf;
		protected System.Web.UI.WebControls.DataGrid dgData1;
	
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists and grid are filled only on the first request; postbacks rely on view state
			// and the event handlers.
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		/// <summary>
		/// BindNd must run first because BindYx filters by drpnd.SelectedValue, the newest year
		/// after binding.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
		}
		private void BindNd()
		{
			// The union removes duplicate years across both tables, and the descending order puts
			// the newest year first as the default.
			drpnd.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		private void BindYx()
		{
            // Expects the session key to be set, though it may be empty. A non-empty value becomes
            // the LIKE pattern and no blank item is added, so the user stays within the matching
            // departments.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString().Replace("'", "''") + "' and nd='" + drpnd.SelectedValue.Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            else
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='" + drpnd.SelectedValue.Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            // Unrestricted users get a leading blank item whose value is an empty string.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
		}
	
		private void BindData()
		{
			//条件
			Comm comm=new Comm();
            SqlParameter[] param = new SqlParameter[2]; 
            param[0] = new SqlParameter("@nd", SqlDbType.NVarChar);
            param[0].Value=drpnd.SelectedValue;
            param[1] = new SqlParameter("@yxsh", SqlDbType.NVarChar);
            // The selected value is passed as it is, so the blank item sends an empty string for
            // @yxsh.
            param[1].Value=drpyx.SelectedValue;
			DataSet ds=comm.ExecuteStored("p_ss_fyxsycstjb_proc",param);	

			dgData.DataSource=ds.Tables[0].DefaultView;                                                                                                                                 

			// If the current page index lies past the end of a smaller result, the bind throws.
			// The catch moves to the grid's last page and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1 ;
				dgData.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers, including Page_Load, are attached before base.OnInit so they are in place
		/// before the page raises its events.
		/// </summary>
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		#region 刷新页面
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads through client script using the path without its query string, so the page
			// returns as a first request with default selections.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}
		#endregion

		#region 查询click事件
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion

		#region 年度选择
		/// <summary>
		/// A year change rebinds only the grid, so the department list keeps the entries loaded for
		/// the first year.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion

		#region 院系选择
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion
	}
}
