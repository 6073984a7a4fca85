/*
 * Searches enterprise records using the same session-and-redirect pattern as the print search,
 * under the SearchType and SearchKey session keys. On paging, a real, non-empty key first triggers
 * a lookup through GetQYXXFromWebservice, with a numeric mode that follows the search type. The
 * local QYXX_GS data is then queried with a LIKE filter on QYMC_GS, or on YYZZZCH_GS when the type
 * is 1, and bound to the grid. The marker key stored on a fresh visit produces a filter that
 * matches nothing.
 */
namespace Web.WebForm
{
    using System;

    public class SerchQYXX : System.Web.UI.Page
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
                // Any State other than the literal "0" takes the restore branch, including the 1
                // written by the search redirect.
                ViewState["State"] = Request.QueryString["State"] == null ? "0" : Request.QueryString["State"].ToString();
                if (ViewState["State"].ToString() == "0")
                {
                    Session["SearchType"] = DDListTye.SelectedIndex;
                    Session["SearchKey"] = "QWERRTTYTYGGGHHG";
                }
                else
                {
                    DDListTye.SelectedIndex = Convert.ToInt32(Session["SearchType"]);
                    // Stripping the marker shows an empty box for a key that was never entered.
                    txtKey.Text = Convert.ToString(Session["SearchKey"]).Replace("QWERRTTYTYGGGHHG", "");
                }
            }
        }

        private void btnSerch_Click(object sender, System.EventArgs e)
        {
            Session["SearchType"] = DDListTye.SelectedIndex;
            Session["SearchKey"] = txtKey.Text.Trim();
            // The redirect with State=1 makes the next load restore the saved type and key into
            // the controls.
            Response.Redirect("SerchQYXX.aspx?State=1");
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
            // The page index is set before DataBind so that the bind shows the requested page.
            rptContent.CurrentPageIndex = e.NewPageIndex;

            string strSearchKey = Convert.ToString(Session["SearchKey"]).Trim();

            //------------------------------------读取外地企业信息传入本地生成数据用于查询------------------------------------
            Web.GetQYXXFromWebservice obj = new Web.GetQYXXFromWebservice();
            
            // Skips the remote lookup for an empty key or the fresh-visit marker. Otherwise the
            // mode passed is 1 for type index 1 and 0 for every other index.
            if (!string.IsNullOrEmpty(strSearchKey) && strSearchKey != "QWERRTTYTYGGGHHG")
                if (Session["SearchType"].ToString() == "1")
                    obj.GetQYXXFromWebserviceByRegNoORCropName(strSearchKey, 1);
                else
                    obj.GetQYXXFromWebserviceByRegNoORCropName(strSearchKey, 0);

            // This is the default filter on QYMC_GS, used for any type index other than 1.
            string strWhere = " and QYMC_GS like '%'+@SearchKey+'%' order by id desc ";

            if (Convert.ToString(Session["SearchType"]) == "1")
                strWhere = " and YYZZZCH_GS like '%'+@SearchKey+'%' order by id desc";

            // 1<>1 is never true, so the marker key binds an empty table instead of every row.
            // This check comes after the type check, so it overrides both filters.
            if (strSearchKey == "QWERRTTYTYGGGHHG")
                strWhere = " and 1<>1  order by id desc";

            Com.Nornelia.SQLHelperDAL.QYXX_GS obj2 = new Com.Nornelia.SQLHelperDAL.QYXX_GS();
            System.Data.DataSet ds2 = obj2.GetDataSetQYXX_GS(strWhere, new System.Data.SqlClient.SqlParameter("@SearchKey", strSearchKey));
            // Only the first table of the returned DataSet is bound to the grid.
            System.Data.DataTable dt2 = ds2.Tables[0];
            rptContent.DataSource = dt2.DefaultView;
            rptContent.DataBind(); 
        }   
 
    }
}
