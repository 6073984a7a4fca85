/*
 * Shows statistics for one year and one college by calling stored procedure p_ss_fzysxqktj_proc,
 * displays the result in a grid and can export that grid. On first load the page fills the year
 * list, then the college list for the chosen year, then the grid. That order matters because each
 * step reads the SelectedValue of the dropdown bound before it. Changing the year rebuilds the
 * college list and then rebinds the grid, while changing the college or clicking the search image
 * only rebinds. The session value Zsgl_LoginUserYx decides whether the college list holds only
 * matching colleges or all colleges behind a placeholder.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
	public class MajorStatisticsPage : System.Web.UI.Page
	{
		/// <summary>
		/// Grid that receives the procedure's first result table; it is also the source of the
		/// export.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox RecommendedTotalBox;
		protected System.Web.UI.WebControls.TextBox RecommendedCountBox;
        protected System.Web.UI.WebControls.TextBox InterviewTotalBox;
        protected System.Web.UI.WebControls.TextBox InterviewCountBox;
        protected System.Web.UI.WebControls.TextBox AdmissionScoreBox;
        protected System.Web.UI.WebControls.TextBox PostgradTotalFinalBox;
        protected System.Web.UI.WebControls.TextBox PostgradCutoffCountBox;
        protected System.Web.UI.WebControls.TextBox PostgradTotalBox;
        protected System.Web.UI.WebControls.TextBox PostgradCutoffBox;
		protected System.Web.UI.WebControls.TextBox TotalCutoffCountBox;
		protected System.Web.UI.WebControls.TextBox RemarkExtraBox;
		protected System.Web.UI.WebControls.TextBox TotalCutoffBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
        protected System.Web.UI.WebControls.DataGrid dgData1;
        protected Wuqi.Webdiyer.AspNetPager pager1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack)
            {
                // The dropdowns are bound first because BindData passes their selected values to
                // the procedure.
                this.BindDrop();

                this.BindData();
            }
        }

        private void BindDrop()
        {
            this.BindNd();

            this.BindYx();
        }

        private void BindNd()
        {
            Comm comm = new Comm();

            string strSql;

            // UNION merges the years from both tables and drops duplicates. Descending order puts
            // the latest year first, which makes it the default selection.
            strSql = "select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";

            YearDropDown.DataSource = comm.GetList(strSql).Tables[0].DefaultView;
            YearDropDown.DataTextField = "nd";
            YearDropDown.DataValueField = "nd";
            YearDropDown.DataBind();
        }

        private void BindYx()
        {
            // The session value must be present. An empty string means the user is not limited to
            // one college.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // The session value is compared with LIKE, so it is matched as a pattern.
                // SqlEscape doubles the quotes in both values before they are embedded.
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + SqlEscape(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + SqlEscape(this.YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }
            else
            {
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlEscape(this.YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }

            // Only the unrestricted list gets the placeholder, and its empty value reaches the
            // procedure as @yxsh.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                this.CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        private static string SqlEscape(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal; null
            // becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        private void BindData()
        {
            Comm comm = new Comm();

            SqlParameter[] parms = new SqlParameter[2];
            parms[0] = new SqlParameter("@nd", SqlDbType.VarChar);
            parms[0].Value = this.YearDropDown.SelectedValue;
            parms[1] = new SqlParameter("@yxsh", SqlDbType.VarChar);
            parms[1].Value = CollegeDropDown.SelectedValue;

            DataSet ds;

            // Year and college are passed as varchar parameters; an empty college value comes from
            // the placeholder.
            ds = comm.ExecuteStored("p_ss_fzysxqktj_proc", parms);

            this.dgData.DataSource = ds.Tables[0].DefaultView;

            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                // DataBind throws when CurrentPageIndex is past the new page count, for example
                // index 4 after the result shrinks to 3 pages. The index is then moved to the last
                // page, 2, and the bind is repeated.
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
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
            this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        #endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Reloads the page by its path without the query string, so the next request is not a
            // postback and Page_Load rebuilds everything from scratch.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
            // highlight.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }




        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The college list depends on the year, so it is rebuilt before the grid is rebound
            // with the new pair.
            this.BindYx();
            BindData();
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            // Rebinding first makes the grid hold the rows for the current selections before it is
            // handed to the export.
            BindData();

            string strFileName;
            strFileName = "fzyrstj";
            // Passes the column range 0 to the last column, so every grid column is included, and
            // writes the returned string into the response.
            Response.Write(PageCtrl.ExportDvToCsvFile(this.Page, this.dgData, 0, dgData.Columns.Count - 1, strFileName));
        }


    }
}
