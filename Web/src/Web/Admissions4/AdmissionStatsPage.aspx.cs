/*
 * Shows statistics from the stored procedure p_ss_nlqqktj_proc in dgData for a chosen year and
 * college. On first load BindNd fills the years, BindYx fills the colleges for the selected year,
 * and BindData runs the procedure. That order matters because each step reads the drop-down filled
 * by the step before it. Changing the year refills the colleges and reruns the procedure, Image3
 * reruns it, and cmdRefresh reloads the page from scratch.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions4
{
    public class AdmissionStatsPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DataGrid dgData;
       
        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
       
        
        
        
        protected System.Web.UI.WebControls.TextBox BsTotalScore;
        protected System.Web.UI.WebControls.TextBox BsScoreCount;
        protected System.Web.UI.WebControls.TextBox MsTotalScore;
        protected System.Web.UI.WebControls.TextBox MsScoreCount;
        protected System.Web.UI.WebControls.TextBox EnrollmentScore;
        
        protected System.Web.UI.WebControls.TextBox ResearchTotalScore;
        protected System.Web.UI.WebControls.TextBox ResearchScoreSum;
        protected System.Web.UI.WebControls.TextBox ResearchScore;
        protected System.Web.UI.WebControls.TextBox ResearchScoreCount;
        protected System.Web.UI.WebControls.TextBox ListeningScoreSum;
        protected System.Web.UI.WebControls.TextBox RemarkTotal;
        protected System.Web.UI.WebControls.TextBox ListeningScoreCount;
        protected System.Web.UI.WebControls.TextBox Remark;
        protected System.Web.UI.WebControls.Button btnGx;
        protected System.Web.UI.WebControls.TextBox ListeningTotalScore;
        protected System.Web.UI.WebControls.DataGrid dgData1;
        
        protected Wuqi.Webdiyer.AspNetPager pager1;
        protected System.Web.UI.WebControls.HyperLink lnkExit; 
        
        protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }
        private void BindDrop()
        {
            BindNd();
            BindYx();
        }
        private void BindNd()
        {
            // UNION removes years that appear in both tables, and descending order puts the latest
            // year first, so it is the selection that BindYx and BindData read.
            YearDropDown.DataSource = (new Comm().GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc")).Tables[0].DefaultView;
            YearDropDown.DataTextField = "nd";
            YearDropDown.DataValueField = "nd";
            YearDropDown.DataBind();
        }
        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; null becomes the
        /// empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        private void BindYx()
        {
            // A user tied to a college gets only the colleges of the year whose yxsh matches the
            // session value as a LIKE pattern, with no blank entry. Other users get every college
            // of the year after a blank first entry.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                CollegeDropDown.DataSource = (new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh")).Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }
            else
            {
                CollegeDropDown.DataSource = (new Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh")).Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
           
        }
        private void BindData()
        {
            Comm comm = new Comm();
            SqlParameter[] parms ={
                                 new SqlParameter("@nd", SqlDbType.VarChar),
                                 new SqlParameter("@yxsh", SqlDbType.VarChar)
                                  };
            // The year is passed as selected. When no college is chosen, '%' is sent in place of
            // the empty value.
            parms[0].Value = YearDropDown.SelectedValue;
            if (CollegeDropDown.SelectedValue != "")
                parms[1].Value = CollegeDropDown.SelectedValue;
            else
                parms[1].Value = '%';
            // Only the first table of the procedure's result is bound to the grid.
            DataSet ds = comm.ExecuteStored("p_ss_nlqqktj_proc", parms);
            this.dgData.DataSource = ds.Tables[0].DefaultView;
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                // If binding throws, the grid moves to its last page and binds again.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have an ItemIndex of -1, so only data rows get the
            // hover colour.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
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
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Writes a script that sends the browser to this page's path without the query string.
            // The new request then takes the first-load branch, which rebuilds both lists and the
            // grid.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The colleges depend on the year, so they are rebound before the procedure runs with
            // the new selection.
            BindYx();
            BindData();
        }
    }
}
