/*
 * Carries a print-record search across a redirect. The button handler saves the chosen search type
 * and the trimmed key in session, then reloads the page with State=1, and that first load copies
 * the saved values back into the controls. PageChanged reads the same session values to build a
 * LIKE filter on Organization_Name, or on Apply_ID when the type is 1. It then binds the matching
 * rows to the grid at the requested page.
 */
namespace Web.WebForm
{
    using System;

    public class PrintSerch : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DropDownList DDListTye;
        protected System.Web.UI.WebControls.TextBox txtKey;
        protected System.Web.UI.WebControls.Button btnSerch;
        protected Com.Nornelia.Apply.Control.ViewData rptContent;

        private void Page_Load(object sender, System.EventArgs e)
        {
            btnSerch.Click += new System.EventHandler(btnSerch_Click);
            if (!IsPostBack)
            {
                // A missing State query value counts as a fresh visit ("0"). The redirect in
                // btnSerch_Click supplies 1.
                ViewState["State"] = Request.QueryString["State"] == null ? "0" : Request.QueryString["State"].ToString();
                if (ViewState["State"].ToString() == "0")
                {
                    Session["ApplyPrintSearchType"] = DDListTye.SelectedIndex;
                    // On a fresh visit the key is set to a fixed marker string instead of being
                    // left empty. The marker is stripped again before it is shown.
                    Session["ApplyPrintSearchKey"] = "QWERRTTYTYGGGHHG";
                }
                else
                {
                    DDListTye.SelectedIndex = Convert.ToInt32(Session["ApplyPrintSearchType"]);
                    // Removing the marker makes a fresh-visit key show as an empty text box; a
                    // stored marker restores to "".
                    txtKey.Text = Convert.ToString(Session["ApplyPrintSearchKey"]).Replace("QWERRTTYTYGGGHHG", "");
                }
            }
        }

        private void btnSerch_Click(object sender, System.EventArgs e)
        {
            Session["ApplyPrintSearchType"] = DDListTye.SelectedIndex;
            Session["ApplyPrintSearchKey"] = txtKey.Text.Trim();
            // Redirecting instead of binding here means the restore branch of Page_Load runs on
            // the new request.
            Response.Redirect("PrintSerch.aspx?State=1");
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// 绑定分页事件
        /// </summary>
        protected void PageChanged(object sender, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            rptContent.CurrentPageIndex = e.NewPageIndex; 
          
            string strSearchKey = Convert.ToString(Session["ApplyPrintSearchKey"]).Trim();
            // The key is passed as a parameter and wrapped in wildcards inside the SQL, so a key
            // of abc matches any name containing abc.
            string strWhere = " and Organization_Name like '%'+@SearchKey+'%' order by id desc";
            // Session holds the selected index as an int, and Convert.ToString turns 1 into "1",
            // which selects the Apply_ID filter.
            if (Convert.ToString(Session["ApplyPrintSearchType"]) == "1")
                strWhere = " and Apply_ID like '%'+@SearchKey+'%' order by id desc";
          
            Com.Nornelia.SQLHelperDAL.GSApply obj = new Com.Nornelia.SQLHelperDAL.GSApply();
            System.Data.DataSet ds = obj.GetDataSetGSApply(strWhere, new System.Data.SqlClient.SqlParameter("@SearchKey", strSearchKey));
            System.Data.DataTable dt = ds.Tables[0];
            rptContent.DataSource = dt.DefaultView;
            rptContent.DataBind(); 
        }
    }
}
