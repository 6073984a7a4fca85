/*
 * Lists finance-interface temp records and lets the user export vouchers to a downloadable file.
 * On first load it copies the account set, start date, end date and select type from the request
 * into text boxes, using "-1", "-1", "-1" and "0" when a parameter is missing. It then binds the
 * grid through FinanceInterfaceBind. The download button asks Voucher.VoucherOutput to write a
 * file under the page's Vouchers folder and shows either a link to it or a failure message. The
 * close button returns to FinanceInterface.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Financial.FinancialOperate
{
    public class NewVoucher : PageBase
    {
        protected System.Web.UI.WebControls.ImageButton ibtDown;
        protected System.Web.UI.WebControls.TextBox txtbgnDate;
        protected System.Web.UI.WebControls.TextBox txtendDate;
        protected System.Web.UI.WebControls.TextBox txtnSelectType;
        protected System.Web.UI.WebControls.TextBox txtnAccountSetsID;
        protected System.Web.UI.WebControls.DataGrid dgdFinanceInterface;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.WebControls.ImageButton ibtClose;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Parameters are copied only on the first request; postbacks keep the text box values
            // through view state.
            if (!this.Page.IsPostBack)
            {
                if (Request.Params["nAccountSetsID"] != null)
                    this.txtnAccountSetsID.Text = Request.Params["nAccountSetsID"].ToString();
                else this.txtnAccountSetsID.Text = "-1";

                if (Request.Params["bgnDate"] != null)
                    this.txtbgnDate.Text = Request.Params["bgnDate"].ToString();
                else this.txtbgnDate.Text = "-1";

                if (Request.Params["endDate"] != null)
                    this.txtendDate.Text = Request.Params["endDate"].ToString();
                else this.txtendDate.Text = "-1";

                if (Request.Params["nSelectType"] != null)
                    this.txtnSelectType.Text = Request.Params["nSelectType"].ToString();
                else this.txtnSelectType.Text = "0";

                FinanceInterfaceBind();
            }
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so Page_Load is attached before the Load
            // event fires.
            base.OnInit(e);
            CALDETEC_PageInit(this);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ibtDown.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDown_Click);
            this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private void FinanceInterfaceBind()
        {
            CALDETEC.Common.Data.FinanceInterfaceTempDetail[] arrObjFinance = null;
            DataTable dt = new DataTable();
            // Fetches temp records with the column list "*"; the copied request parameters are not
            // passed to this call.
            arrObjFinance = new CALDETEC.DataAccess.FinanceInterfaceTempDB().GetFinanceInterfaceTempInfo("*", "", "");
            dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrObjFinance, typeof(CALDETEC.Common.Data.FinanceInterfaceTempDetail));
            this.dgdFinanceInterface.DataSource = dt;
            this.dgdFinanceInterface.DataBind();


        }

        private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Redirect("FinanceInterface.aspx");
        }

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtDown_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Maps the Vouchers folder under the page's directory and adds a trailing backslash so
            // a file name can be appended to it.
            string path = Server.MapPath("Vouchers") + "\\";
            int nCompanyID = nGetCompanyID();

            string strDesFileName = "";
            // Takes the company id, the target folder path and rOperatorDetail, and returns the
            // name of the written file.
            strDesFileName = (new CALDETEC.BusinessRules.Voucher()).VoucherOutput(nCompanyID, path, rOperatorDetail);
            // An empty file name is treated as failure.
            if (strDesFileName != "")
            {
                // The link is relative to the page, pointing into the same Vouchers folder the
                // file was written to.
                string value = "Vouchers/" + strDesFileName;
                lblMessage.Text = "<a href=" + value + ">已经成功导成文件，请点击此处下载</a>";
            }
            else
            {
                lblMessage.Text = "导成文件生成失败！";
            }
        }
    }
}
