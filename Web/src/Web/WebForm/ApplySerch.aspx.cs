/*
 * Lets a user search apply records by organization name or by apply ID, and shows the results in a
 * paged grid. The search button saves the chosen type index and the trimmed key in session, then
 * redirects with State=1. On that first load the saved values refill the controls, while a visit
 * without State=1 or with missing session values resets them. The grid's page-change handler reads
 * the same session values to build its filter and rebind the grid.
 */
namespace Web.WebForm
{
    using Com.Nornelia.Apply.Control;
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Com.Nornelia.Model;
    using Com.Nornelia.SQLHelperDAL;

    public class ApplySerch : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DropDownList DDListTye;
        protected TextBox txtKey;
        protected Button btnSerch;
        protected ViewData rptContent;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.btnSerch.Click +=new EventHandler(btnSerch_Click);
            if (!this.IsPostBack)
            {
                // State falls back to "0" when the query string lacks it, and is held in ViewState
                // only for this first request.
                ViewState["State"] = (Request.QueryString["State"] == null ? "0" : Request.QueryString["State"].ToString());
                if (ViewState["State"].ToString() == "0" || Session["ApplySearchType"] == null || Session["ApplySearchKey"] == null)
                {
                    Session["ApplySearchType"] = DDListTye.SelectedIndex;
                    // A fixed marker string is stored as the key, and the restore branch below
                    // strips it out, so the text box comes back empty.
                    Session["ApplySearchKey"] = "QWERRTTYTYGGGHHG";
                }
                else
                { 
                    // Session holds the index as an int, so it is turned into a string and back
                    // before it is assigned.
                    DDListTye.SelectedIndex = Convert.ToInt32(Session["ApplySearchType"].ToString());
                    txtKey.Text = Session["ApplySearchKey"].ToString().Replace("QWERRTTYTYGGGHHG", "");
                }
                
            }
          

        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            this.Load += new System.EventHandler(this.Page_Load);
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

        }
        #endregion

        protected void PageChanged(Object sender, DataGridPageChangedEventArgs e)
        {

            //设置当前页
            rptContent.CurrentPageIndex = e.NewPageIndex;

            string srchkey = Convert.ToString(Session["ApplySearchKey"]).Trim();
            string sqlwhere = " and Organization_Name like '%'+@SearchKey+'%' order by id desc";
            // Index 1 matches on Apply_ID and any other stored type matches on Organization_Name;
            // the key is passed as a parameter and never spliced into the clause text.
            if (Convert.ToString(Session["ApplySearchType"]) == "1") sqlwhere = " and Apply_ID like '%'+@SearchKey+'%' order by id desc";
            GSApply gsApply = new GSApply();
            DataSet MyDataSet = gsApply.GetDataSetGSApply (sqlwhere, new System.Data.SqlClient.SqlParameter("@SearchKey", srchkey));
            DataTable dt = MyDataSet.Tables[0];
            rptContent.DataSource = dt.DefaultView;
            //对列表执行数据绑定操作
            this.rptContent.DataBind();

        }
        private void btnSerch_Click(object sender, EventArgs e)
        {
            Session["ApplySearchType"] = DDListTye.SelectedIndex;
            Session["ApplySearchKey"] = txtKey.Text.Trim();
            // The redirect makes the next request a fresh GET with State=1, so Page_Load refills
            // the controls from session.
            Response.Redirect("ApplySerch.aspx?State=1");
        }
    }
}
