/*
 * Code-behind for a rent-payment page for one contract: it lists the contract's charge items and
 * its receipts, and lets the operator collect, refund or derate a charge. The contract ID from the
 * query string, the fixed product type 5 and the selected item's ID are kept in text boxes so that
 * later postbacks can read them back. ProcessList and dgdReceiptBind fill the two grids, and the
 * item selection decides which action buttons are live. Each of the collect, refund and derate
 * actions has a clickable button with a plain image twin shown in its place when the action is
 * unavailable. Collecting and viewing a receipt redirect to HouseRentReceipt.aspx. Refunds either
 * redirect to RefundmentReceipt.aspx or go through the refund-receipt panels, and derating goes
 * through the note panel, whose text boxes keep each total equal to the amount due plus the
 * derated amount.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Common;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Financial.FinancialOperate
{
    /// <summary>
    /// 租房费用收款操作界面
    /// </summary>
    public class HouseRentPaymentOperate : PageBase
    {
        /// <summary>
        /// Carries the contract ID across postbacks; it is set once in Page_Load and parsed back by
        /// most handlers, which fall back to contract 0 or throw when it does not parse.
        /// </summary>
        protected TextBox txtContractID;
        /// <summary>
        /// Holds product type 5 from Page_Load; dgdReceiptBind uses its own literal 5 instead,
        /// while the refund binding and the redirects read this box.
        /// </summary>
        protected TextBox txtProductType;
        protected TextBox txtnActivityStatus;
        protected TextBox txtNewContractID;
        /// <summary>
        /// ID of the charge item last selected in dgdList; ibtCollectMoney_Click treats empty or
        /// "0" as no selection, and the refund redirect passes it on unchecked.
        /// </summary>
        protected TextBox txtProcessID;
        protected TextBox txtnHistoryStatus;
        protected DataGrid dgdList;
        /// <summary>
        /// The collect, refund and derate pairs are always set to opposite visibility, so exactly
        /// one of button or image shows after each handler that touches them.
        /// </summary>
        protected ImageButton ibtCollectMoney;
        protected System.Web.UI.WebControls.Image imgCollectMoney;
        protected ImageButton ibtBackMoney;
        protected System.Web.UI.WebControls.Image imgBackMoney;
        /// <summary>
        /// Its selected value is the receipt status passed to rGetReceiptsByContract; with no
        /// selected item dgdReceiptBind throws.
        /// </summary>
        protected RadioButtonList rblReceipt;
        protected DataGrid dgdReceipt;
        /// <summary>
        /// The receipt list and the refund-receipt list share one place on the page; the handlers
        /// always show one of the two panels and hide the other.
        /// </summary>
        protected Panel pnlReceiptList;
        protected DataGrid dgdReceiptBack;
        protected ImageButton ibtReceiptBack;
        protected ImageButton ibtClose;
        protected Panel pnlReceiptBack;
        protected HtmlGenericControl Div2;
        protected HtmlGenericControl Div1;
        /// <summary>
        /// Its selected value filters the items rGetAmountProcessInfo returns, so ProcessList needs
        /// an item selected here.
        /// </summary>
        protected RadioButtonList rblProcess;
        protected Label lblsBackReceiptCode;
        protected TextBox txtsBackReceiptCode;
        protected Label lbldtBackReceiptDate;
        protected TextBox txtdtBackReceiptDate;
        protected Label lblsBackReceiptCreator;
        protected TextBox txtsBackReceiptCreator;
        protected Label lblsBackPayManner;
        protected DropDownList ddlsBackPayManner;
        protected Label lblsMark;
        protected TextBox txtsMark;
        protected ImageButton ibtSubmit;
        protected ImageButton ibtCancle;
        /// <summary>
        /// Refund-receipt form; ibtReceiptBack_Click also reads its visibility as the sign that a
        /// checked row was found.
        /// </summary>
        protected Panel pnlBack;
        protected ImageButton ibtDerateExpense;
        protected ImageButton imgDerateExpense;
        protected TextBox txtLateFeePayed;
        protected TextBox txtLateDeratePay;
        protected Label Label5;
        protected TextBox txtNote;
        protected ImageButton ibtNodeSubmit;
        protected ImageButton ibtNodeCancel;
        /// <summary>
        /// Derate form opened by ibtDerateExpense_Click and closed by ibtNodeSubmit_Click or
        /// ibtNodeCancel_Click.
        /// </summary>
        protected Panel pnlNote;
        /// <summary>
        /// These two totals are the amounts before any derating, the amount due plus the derated
        /// amount; the four TextChanged handlers derive the other fields from them.
        /// </summary>
        protected TextBox txtTotalMoneyToPay;
        protected TextBox txtTotalLateFeeToPay;
        protected TextBox txtMoneyToPay;
        protected TextBox txtLateFeeToPay;
        protected TextBox txtMoneyPayed;
        protected TextBox txtDerateMoney;
        protected TextBox txtMoneyPayLeft;
        protected TextBox txtLateFeeLeft;
        protected HtmlGenericControl Div4;

        #region 页面加载、控件初始化事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // Without the nContractID parameter the page works on contract 0; a non-numeric
                // value makes int.Parse throw before anything is bound.
                int nContractID = 0;
                if (Request.Params["nContractID"] != null)
                    nContractID = int.Parse(Request.Params["nContractID"].ToString());
                txtContractID.Text = nContractID.ToString();
                int nProductType = 5;
                txtProductType.Text = nProductType.ToString();
                
                // Only the first request binds here; later postbacks rely on view state and on the
                // handlers that rebind.
                this.PageRefresh(nContractID);
            }
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first so the handlers are wired before the base init and
            // CALDETEC_PageInit run.
            base.OnInit(e);
            base.CALDETEC_PageInit(this);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.rblProcess.SelectedIndexChanged += new System.EventHandler(this.rblProcess_SelectedIndexChanged);
            this.dgdList.SelectedIndexChanged += new System.EventHandler(this.dgdList_SelectedIndexChanged);
            this.ibtCollectMoney.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCollectMoney_Click);
            this.ibtBackMoney.Click += new System.Web.UI.ImageClickEventHandler(this.ibtBackMoney_Click);
            this.ibtDerateExpense.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDerateExpense_Click);
            this.rblReceipt.SelectedIndexChanged += new System.EventHandler(this.rblReceipt_SelectedIndexChanged);
            this.dgdReceipt.SelectedIndexChanged += new System.EventHandler(this.dgdReceipt_SelectedIndexChanged);
            this.ibtReceiptBack.Click += new System.Web.UI.ImageClickEventHandler(this.ibtReceiptBack_Click);
            this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
            this.txtMoneyToPay.TextChanged += new System.EventHandler(this.txtMoneyToPay_TextChanged);
            this.txtLateFeeToPay.TextChanged += new System.EventHandler(this.txtLateFeeToPay_TextChanged);
            this.txtDerateMoney.TextChanged += new System.EventHandler(this.txtDerateMoney_TextChanged);
            this.txtLateDeratePay.TextChanged += new System.EventHandler(this.txtLateDeratePay_TextChanged);
            this.ibtNodeSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNodeSubmit_Click);
            this.ibtNodeCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNodeCancel_Click);
            this.ibtSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSubmit_Click);
            this.ibtCancle.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancle_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 页面刷新
        public void PageRefresh(int nContractID)
        {
            // The receipt grid is bound outside the try, so a failure there propagates, while a
            // failure in ProcessList is only logged and leaves the collect button in its previous
            // state.
            this.dgdReceiptBind();                                            ///绑定收据记录列表
            try
            {
                this.ProcessList(nContractID, 0);           ///绑定合同收费项目列表
                // Collecting is re-enabled only after the item list is rebuilt, since any earlier
                // selection that disabled it is cleared by ProcessList.
                this.ibtCollectMoney.Visible = true;
                this.imgCollectMoney.Visible = false;
            }
            catch (Exception e)
            {
                TraceDebug.nWriteLog(4, "收款操作:Page", e.Message);
                TraceDebug.nWriteLog(3, "收款操作", "PageRefresh选中记录－new ContractHouseExtendsDB().GetContractHouseExtendsInfo", "条件为：nContractID＝" + nContractID);
            }

        }
        #endregion

        #region dgdReceiptBind绑定DataGrid
        /// <summary>绑定收据列表DataGrid,并对该DataTable加上收据本编号列
        /// 
        /// </summary>

        private void dgdReceiptBind()
        {
            // Falls back to contract 0 when txtContractID does not parse; the product type is
            // fixed at 5 here rather than read from txtProductType.
            int nContractID = 0;
            int nProductType = 5;
            try
            {
                nContractID = int.Parse(this.txtContractID.Text);
            }
            catch
            {
            }

            int nReceiptStatus = 0;
            nReceiptStatus = int.Parse(this.rblReceipt.SelectedItem.Value);

            ReceiptsDetail[] rReceiptArray = new ReceiptsDB().rGetReceiptsByContract(nContractID, nProductType, nReceiptStatus);
            DataTable rReceiptTable = ArraryToDataTable.rConvertArraryToDataTable(rReceiptArray, typeof(ReceiptsDetail));
            // The two display columns are added after conversion; only sBookCode is filled below,
            // from each row's receipt book.
            rReceiptTable.Columns.Add("sBookCode", typeof(string)).DefaultValue = "";
            rReceiptTable.Columns.Add("sReceiptStatus", typeof(string)).DefaultValue = "";

            for (int i = 0; i < rReceiptTable.Rows.Count; i++)
            {
                DataRow rReceiptNew = rReceiptTable.Rows[i];
                ReceiptBooksDetail rBooksDetail = new ReceiptBooksDetail();
                // A failed lookup is ignored, leaving the new empty ReceiptBooksDetail in place,
                // so its sBookCode is what gets written; only a null result skips the row.
                try
                {
                    rBooksDetail = new ReceiptBooksDB().GetReceiptBooksInfo(int.Parse(rReceiptNew["nReceiptBookID"].ToString()));
                }
                catch
                {
                }
                if (rBooksDetail != null)
                    rReceiptNew["sBookCode"] = rBooksDetail.sBookCode;




            }

            this.dgdReceipt.DataSource = rReceiptTable;
            this.dgdReceipt.DataBind();

        }
        #endregion

        #region  绑定合同收费项目列表
        private void ProcessList(int nContractID, int nListType)
        {

            // The contract's items, filtered by the rblProcess choice, are converted to a table so
            // that status text can be rewritten before binding.
            HouseRentProcessDetail[] rHouseRentProcessArra = new HouseRentProcessDB().rGetAmountProcessInfo(nContractID, int.Parse(this.rblProcess.SelectedItem.Value));
            DataTable tbList = ArraryToDataTable.rConvertArraryToDataTable(rHouseRentProcessArra, typeof(HouseRentProcessDetail));

            // Refund and derate start disabled and the loop turns each on: derate if any item has
            // nCompleteStatus 0, refund if any item has a positive amount paid. Example: items
            // (status 1, paid 0) and (status 0, paid 300) enable both.
            this.ibtBackMoney.Visible = false;
            this.imgBackMoney.Visible = true;
            this.ibtDerateExpense.Visible = false;
            this.imgDerateExpense.Visible = true;

            foreach (DataRow rRow in tbList.Rows)
            {
                if (rRow["nCompleteStatus"].ToString() == "0")
                {
                    // The status number is replaced by display text, 否 for not complete and 是 for
                    // complete, so anything reading this column after this point gets text.
                    rRow["nCompleteStatus"] = "否";
                    this.ibtDerateExpense.Visible = true;
                    this.imgDerateExpense.Visible = false;
                }
                else
                {
                    rRow["nCompleteStatus"] = "是";
                }
                // Parses the paid column as text, so a row whose value does not parse as a decimal
                // makes the whole binding throw.
                if (decimal.Parse(rRow["dlMoneyPayed"].ToString()) >0)
                {
                    this.ibtBackMoney.Visible = true;
                    this.imgBackMoney.Visible = false;
                }
            }

            this.dgdList.DataSource = tbList;
            this.dgdList.DataBind();
            // Clears any selection after each rebind; ibtDerateExpense_Click relies on -1 meaning
            // that nothing has been chosen since the last refresh.
            this.dgdList.SelectedIndex = -1;
        }
        #endregion



        #region 绑定退款记录收据
        /// <summary>
        /// 绑定退款记录收据
        /// 为退款服务
        /// </summary>
        private void dgdReceiptBackBind()
        {
            int nContractID = 0;
            int nProductType = 5;
            try
            {
                nContractID = int.Parse(this.txtContractID.Text);
                nProductType = int.Parse(this.txtProductType.Text);
            }
            catch
            {
            }

            // Only receipts of status 1 are offered for refund, regardless of the rblReceipt
            // choice.
            int nReceiptStatus = 1;

            ReceiptsDetail[] rReceiptArray = new ReceiptsDB().rGetReceiptsByContract(nContractID, nProductType, nReceiptStatus);
            DataTable rReceiptTable = ArraryToDataTable.rConvertArraryToDataTable(rReceiptArray, typeof(ReceiptsDetail));
            rReceiptTable.Columns.Add("sBookCode", typeof(string)).DefaultValue = "";
            rReceiptTable.Columns.Add("sReceiptStatus", typeof(string)).DefaultValue = "";


            // nRead is the live row count: it shrinks as rows are removed so the loop never reads
            // past the end of the table.
            int nRead = rReceiptTable.Rows.Count;
            for (int i = 0; i < nRead; i++)
            {
                DataRow rReceiptNew = rReceiptTable.Rows[i];
                // Receipts with a negative amount paid are dropped from the refund list.
                if (decimal.Parse(rReceiptNew["dlMoneyPayed"].ToString()) < 0)
                {
                    // Delete plus AcceptChanges removes the row at once, so the next row shifts
                    // into index i; decrementing i and nRead re-reads that index. Example: rows A
                    // (-50) and B (200): A goes, B moves to 0, i returns to 0 and nRead drops to
                    // 1, so B is processed once.
                    rReceiptTable.Rows[i].Delete();
                    rReceiptTable.AcceptChanges();
                    i--;
                    nRead--;
                    continue;
                }


                ReceiptBooksDetail rBooksDetail = new ReceiptBooksDetail();
                try
                {
                    rBooksDetail = new ReceiptBooksDB().GetReceiptBooksInfo(int.Parse(rReceiptNew["nReceiptBookID"].ToString()));
                }
                catch
                {
                }
                if (rBooksDetail != null)
                    rReceiptNew["sBookCode"] = rBooksDetail.sBookCode;



            }
            this.dgdReceiptBack.DataSource = rReceiptTable;
            this.dgdReceiptBack.DataBind();
        }
        #endregion

        #region 收费按钮操作
        private void ibtCollectMoney_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Both empty and "0" count as no item, so the receipt page is reached only with a
            // selected process ID.
            if ((this.txtProcessID.Text != "")&&(this.txtProcessID.Text != "0"))
            {
                Response.Redirect("HouseRentReceipt.aspx?nContractID=" + this.txtContractID.Text +
                                    "&nProductType=" + this.txtProductType.Text   +
                    "&nProcessID=" + this.txtProcessID.Text); 
            }
            else
            {
                // Response.Write puts the script into the response ahead of the page markup, so
                // the alert shows when the page is rendered again.
                Response.Write("<script language = 'javascript'>alert('没有选择收费项目，不能进行收费操作');</script>");
            }
        }
        #endregion

        #region 收据下拉框操作
        /// <summary>
        /// 收据下拉框操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rblReceipt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            dgdReceiptBind();
        }
        #endregion

        #region 选中收据查看
        private void dgdReceipt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int nReceiptID = 0;
            if (this.dgdReceipt.SelectedItem != null)
            {

                // Cell 0 of the receipt grid must hold the receipt ID; the receipt page gets it
                // instead of a process ID.
                nReceiptID = int.Parse(this.dgdReceipt.SelectedItem.Cells[0].Text);

                Response.Redirect("HouseRentReceipt.aspx?nContractID=" + this.txtContractID.Text +
                    "&nProductType=" + this.txtProductType.Text +
                    "&nReceiptID=" + nReceiptID.ToString());


            }
        }
        #endregion

        #region 退款按钮操作
        /// <summary>
        /// 退款按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtBackMoney_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            decimal dlMoneyToPay=0;
            decimal dlMoneyPayed = 0;
            try
            {
                // Cells 4 and 5 of the item grid hold the amount due and the amount paid, as in
                // dgdList_SelectedIndexChanged.
                dlMoneyToPay = decimal.Parse(this.dgdList.SelectedItem.Cells[4].Text.ToString());
                dlMoneyPayed = decimal.Parse(this.dgdList.SelectedItem.Cells[5].Text.ToString());

         }
            catch (Exception)
            {
                // With no selected item or unparsable text both amounts count as zero, which leads
                // to the receipt-refund panel below.
                dlMoneyToPay = 0;
                dlMoneyPayed = 0;
            }

            // A negative amount due below the amount paid is refunded on its own receipt page.
            // Example: due -100 and paid 0 redirect, while due 500 and paid 200 open the list of
            // receipts to refund.
            if (dlMoneyToPay < 0 && dlMoneyToPay < dlMoneyPayed)
            {
                Response.Redirect("RefundmentReceipt.aspx?nContractID=" + this.txtContractID.Text +
                                    "&nProductType=" + this.txtProductType.Text +
                    "&nProcessID=" + this.txtProcessID.Text); 
            }
            else
            {
            // Binds the refundable receipts first so the panel shows current rows when it becomes
            // visible.
            this.dgdReceiptBackBind();
            this.pnlReceiptList.Visible = false;
            this.pnlReceiptBack.Visible = true;
            }
        }
        #endregion

        #region 关闭按钮操作
        /// <summary>
        /// 关闭按钮操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Returns to the receipt list without rebinding either grid.
            this.pnlReceiptList.Visible = true;
            this.pnlReceiptBack.Visible = false;
        }
        #endregion

        #region 收款项目选择事件
        private void dgdList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Stores the item ID for ibtCollectMoney_Click and for the refund redirect in
            // ibtBackMoney_Click.
            this.txtProcessID.Text = this.dgdList.SelectedItem.Cells[0].Text;
            decimal dlMoneyToPay = decimal.Parse(this.dgdList.SelectedItem.Cells[4].Text);
            decimal dlMoneyPayed = decimal.Parse(this.dgdList.SelectedItem.Cells[5].Text);
            // An item with a negative amount due cannot be collected on. It can be refunded only
            // while the amount due is below the amount paid. Any other item restores collecting
            // and the refund state that ProcessList sets.
            if (dlMoneyToPay < 0)
            {
                this.imgCollectMoney.Visible = true;
                this.ibtCollectMoney.Visible = false;
                if (dlMoneyToPay < dlMoneyPayed)
                {
                    this.ibtBackMoney.Visible = true;
                    this.imgBackMoney.Visible = false;
                }
            }
            else
            {
                this.imgCollectMoney.Visible = false;
                this.ibtCollectMoney.Visible = true;
                bool bAnyPayed = false;
                // Scans the rows now rendered in dgdList and reads the paid column text, to apply
                // ProcessList's any-paid rule again after a negative item may have changed the
                // buttons.
                foreach (DataGridItem rItem in this.dgdList.Items)
                {
                    if (decimal.Parse(rItem.Cells[5].Text) > 0)
                        bAnyPayed = true;
                }
                this.ibtBackMoney.Visible = bAnyPayed;
                this.imgBackMoney.Visible = !bAnyPayed;
            }
        }
        #endregion

        #region 选择退款收据
        /// <summary>
        /// 选择退款收据，然后进入生成退款收据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtReceiptBack_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            for (int i = 0; i < this.dgdReceiptBack.Items.Count; i++)
            {
                // Only the first checked row opens the form; the one form serves all checked
                // receipts, which ibtSubmit_Click walks again.
                if (((CheckBox)this.dgdReceiptBack.Items[i].Cells[1].FindControl("chkSelect")).Checked)
                {
                    ///设置退款收据上数据初始化
                    this.txtsBackReceiptCode.Text = DateTime.Now.ToShortDateString() + DateTime.Now.ToLongTimeString() + DateTime.Now.Millisecond.ToString();
                    // The date is today's date in short format; ibtSubmit_Click parses it back
                    // with DateTime.Parse, so an edit must stay in a format that parses.
                    this.txtdtBackReceiptDate.Text = DateTime.Today.ToShortDateString();
                    // The creator defaults to the current operator's user name.
                    this.txtsBackReceiptCreator.Text = rOperatorDetail.sUserName;
                    int nCompanyID = 0;
                    try
                    {
                        // A missing or non-numeric session value leaves company 0.
                        nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                    }
                    catch
                    {
                    }
                    // Loads the payment methods of the company, passing the condition as "="
                    // followed by the ID.
                    PayedMannersDetail[] rPayedMannersArray = new PayedMannersDB().GetPayedMannersInfo("*", "nCompanyID", "=" + nCompanyID.ToString()); 
                    DataTable rPayedMannersTable = ArraryToDataTable.rConvertArraryToDataTable(rPayedMannersArray, typeof(PayedMannersDetail));
                    // The visible name is what ibtSubmit_Click stores as sBackPayManner; the ID
                    // value is not used there.
                    this.ddlsBackPayManner.DataTextField = "sPayedMannerName";
                    this.ddlsBackPayManner.DataValueField = "nPayedMannerID";
                    this.ddlsBackPayManner.DataSource = rPayedMannersTable;
                    this.ddlsBackPayManner.DataBind();
                    
                    this.pnlBack.Visible = true;
                    break;
                }
            }
            // pnlBack is visible here either because a checked row was found in this click or
            // because it was already open from an earlier click, and then no alert is written.
            if (!this.pnlBack.Visible)
            {
                string strMsg = "<script language= javascript>alert('系统提示：请先选择收据！ ');</script>";
                Response.Write(strMsg);
            }


        }
        #endregion

        #region 提交退款操作
        /// <summary>
        /// 提交退款操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Copies the current operator once for every refund call in the loop below.
            OperatorDetail rOperatorDetail = this.rOperatorDetail;
            int nReceiptID = 0;
            int nErrorID = 0;
            
            for (int i = 0; i < this.dgdReceiptBack.Items.Count; i++)
            {
                // A row is refunded only if it is checked and its ID cell is not blank; the
                // DataGrid renders an empty cell as "&nbsp;".
                if (((CheckBox)this.dgdReceiptBack.Items[i].Cells[1].FindControl("chkSelect")).Checked)
                if ((this.dgdReceiptBack.Items[i].Cells[0].Text != "")&&(this.dgdReceiptBack.Items[i].Cells[0].Text != "&nbsp;"))
                {
                    // The checked row's ID cell must parse as an integer; the checks above only
                    // rule out blank text.
                    nReceiptID = int.Parse(this.dgdReceiptBack.Items[i].Cells[0].Text);
                    BackReceiptDetail rBackReceiptDetail = new BackReceiptDetail();
                    // If a value fails to parse, the receipt is skipped: it is neither refunded nor
                    // given a voucher.
                    try
                    {
                        rBackReceiptDetail.nReceiptID = nReceiptID;
                        rBackReceiptDetail.nContractID = int.Parse(this.txtContractID.Text);
                        rBackReceiptDetail.sBackReceiptCode = this.txtsBackReceiptCode.Text;
                        rBackReceiptDetail.sBackReceiptCreator = this.txtsBackReceiptCreator.Text;
                        rBackReceiptDetail.dtBackReceiptDate = DateTime.Parse(this.txtdtBackReceiptDate.Text);
                        rBackReceiptDetail.sBackPayManner = this.ddlsBackPayManner.SelectedItem.Text;
                        rBackReceiptDetail.sMark = this.txtsMark.Text;
                    }
                    catch
                    {
                        Response.Write("<script language= javascript>alert('系统提示：请检查退款日期和退款方式！');</script>");
                        continue;
                    }
                    // The refund is applied before the voucher insert. A negative result is an
                    // error code whose description is shown, or the code itself when none is
                    // found, and the receipt then gets no voucher.
                    nErrorID = new FinancialMng().nRentBackMoney(nReceiptID, rOperatorDetail);
                    if (nErrorID < 0)
                    {
                        ErrorInformationsDetail rBackErrorDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nErrorID);
                        string sBackError = (rBackErrorDetail != null) ? rBackErrorDetail.sErrorDescription : nErrorID.ToString();
                        Response.Write("<script language= javascript>alert('操作数据库错误：" + sBackError + "');</script>");
                        continue;
                    }
                    
                    
                    // Every receipt refunded in this click gets a voucher with the same code,
                    // date, creator, method and note taken from the form.
                    nErrorID = new BackReceiptDB().nInsertBackReceipt(rBackReceiptDetail);
                    if (nErrorID < 0)
                    {
                        // An insert error is shown only when a description is found for the code.
                        ErrorInformationsDetail rErrorInformationsDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nErrorID);
                        if (rErrorInformationsDetail != null)
                        {
                            string strMsg = "<script language= javascript>alert('操作数据库错误：" + rErrorInformationsDetail.sErrorDescription + "');</script>";
                            Response.Write(strMsg);
                        }
                    }
                }
            }
            
        
            int nContractID = int.Parse(this.txtContractID.Text);
            int nProductType = int.Parse(this.txtProductType.Text);
            // Rebinds both grids and returns to the receipt list whatever the outcome for each
            // receipt.
            this.PageRefresh(nContractID); 
            this.pnlReceiptList.Visible = true;
            this.pnlReceiptBack.Visible = false;
            this.pnlBack.Visible = false;
        }
        #endregion

        #region 退款取消操作

        /// <summary>
        /// 退款取消按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtCancle_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Hides the form only; the refund list and its checks stay as they are.
            this.pnlBack.Visible = false;
        }
        #endregion

        #region 下拉框选择事件
        private void rblProcess_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int nContractID = 0;
            int nProductType = 5;
            try
            {
                // On a parse failure the item list is rebuilt for contract 0.
                nContractID = int.Parse(this.txtContractID.Text);
                nProductType = int.Parse(this.txtProductType.Text);
            }
            catch
            {
            }
            // The rebuilt list clears the selection and recomputes which refund and derate buttons
            // are live.
            this.ProcessList(nContractID, 0);  
        }
        #endregion

        #region 费用减免click
        private void ibtDerateExpense_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // ProcessList sets SelectedIndex to -1 on every rebind, so an item must have been
            // chosen after the last refresh.
            if (this.dgdList.SelectedIndex == -1)
            {
                Response.Write("<script language= javascript>alert('请选择需要减免的费用');</script>");
                return; 
            }

            try
            {
                int nRentProcessID = int.Parse(this.dgdList.SelectedItem.Cells[0].Text);
                HouseRentProcessDB rDB = new HouseRentProcessDB();
                // The form is filled from the stored record, not from the grid text, so it shows
                // the amounts currently saved.
                HouseRentProcessDetail rDetail = rDB.GetHouseRentProcessInfo(nRentProcessID);
                // Fields are formatted with two decimals using PageBase.nfi; the submit and
                // TextChanged handlers read them back with decimal.Parse.
                this.txtMoneyToPay.Text = rDetail.dlMoneyToPay.ToString("n2", PageBase.nfi);
                this.txtMoneyPayed.Text = rDetail.dlMoneyPayed.ToString("n2", PageBase.nfi);
                this.txtMoneyPayLeft.Text = rDetail.dlMoneyPayLeft.ToString("n2", PageBase.nfi);
                this.txtDerateMoney.Text = rDetail.dlPrincipalDeratePay.ToString("n2", PageBase.nfi);
                this.txtNote.Text = rDetail.sDescription;
                this.txtLateFeeToPay.Text = rDetail.dlLateFeeToPay.ToString("n2", PageBase.nfi);
                this.txtLateFeePayed.Text = rDetail.dlLateFeePayed.ToString("n2", PageBase.nfi);
                this.txtLateFeeLeft.Text = rDetail.dlLateFeePayLeft.ToString("n2", PageBase.nfi);
                this.txtLateDeratePay.Text = rDetail.dlLateDeratePay.ToString("n2", PageBase.nfi);
                try
                {
                    // The totals before derating are rebuilt by adding the derated amount back.
                    // Example: due 800 and derated 200 give 1000; a late fee due of 30 with 20
                    // derated gives 50.
                    decimal dl = rDetail.dlMoneyToPay + rDetail.dlPrincipalDeratePay;
                    this.txtTotalMoneyToPay.Text = dl.ToString("n2", PageBase.nfi);
                    decimal dlL = rDetail.dlLateFeeToPay + rDetail.dlLateDeratePay;
                    this.txtTotalLateFeeToPay.Text =dlL.ToString("n2", PageBase.nfi);
                }
                catch (Exception EX)
                {
                    TraceDebug.nWriteLog(4, "收款操作(费用减免):Page", "HouseRentPaymentOperate/ibtDerateExpense_Click():",EX.Message);                
                }
               
            }
            catch 
            {
                // Any failure in filling the form, such as an unparsable ID or a failed lookup,
                // shows the same prompt and leaves the panel hidden.
                Response.Write("<script language= javascript>alert('请选择需要减免的费用');</script>");
                return;
            }
            this.pnlNote.Visible = true;


        }
        #endregion

        #region 费用减免提交
        private void ibtNodeSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Needs a selected item; nothing in between may rebind dgdList, or SelectedItem is
            // null here.
            int nRentProcessID = int.Parse(this.dgdList.SelectedItem.Cells[0].Text);
            // Amounts are recomputed from the stored record rather than from the form, so only the
            // two derate boxes and the note come from the user. ASP.NET raises change events
            // before the click, so an edit to an amount-due box has already been turned into a
            // derate value by its TextChanged handler.
            HouseRentProcessDetail rStored = new HouseRentProcessDB().GetHouseRentProcessInfo(nRentProcessID);

            decimal dlPrincipalDeratePay = decimal.Parse(this.txtDerateMoney.Text);
            // Example: stored due 800 with 200 already derated and a new derate of 300 gives due
            // 700; with 500 paid, 200 is left. A derate of 1100 would make due -100 and is
            // rejected.
            decimal dlMoneyToPay = rStored.dlMoneyToPay + rStored.dlPrincipalDeratePay - dlPrincipalDeratePay;
            decimal dlMoneyPayLeft = dlMoneyToPay - rStored.dlMoneyPayed;
            if ((dlMoneyToPay < 0) || (dlPrincipalDeratePay  < 0))
            {
                Response.Write("<script language= javascript>alert('费用减免金额不合理,请重新输入');</script>");
                return;
            }

            if (dlMoneyPayLeft < 0)
            {
                Response.Write("<script language= javascript>alert('费用减免金额不合理,导致欠交金额小于0,请重新输入');</script>");
                return;
            }



            // The late fee follows the same rule: late fee due = stored due + stored derated - new
            // derate, and what is left = late fee due - late fee paid.
            decimal dlMoneyLate = decimal.Parse(this.txtLateDeratePay.Text);
            decimal dlLateFeeToPay = rStored.dlLateFeeToPay + rStored.dlLateDeratePay - dlMoneyLate;
            decimal dlLateFeeLeft = dlLateFeeToPay - rStored.dlLateFeePayed;

            // Any rejection returns before anything is saved, leaving the panel open for a new
            // entry.
            if ((dlLateFeeToPay < 0) || (dlMoneyLate < 0))
            {
                Response.Write("<script language= javascript>alert('滞纳金减免金额不合理,请重新输入');</script>");
                return;
            }

            if (dlLateFeeLeft < 0)
            {
                Response.Write("<script language= javascript>alert('滞纳金减免金额不合理,导致欠交金额小于0,请重新输入');</script>");
                return;
            }


            // Only the process ID, the recomputed amounts, the derates and the note are set on the
            // detail that is saved.
            HouseRentProcessDetail rDetail = new HouseRentProcessDetail();
            rDetail.nRentProcessID = nRentProcessID;
            rDetail.dlMoneyToPay = dlMoneyToPay;
            rDetail.dlMoneyPayLeft = dlMoneyPayLeft;
            rDetail.dlPrincipalDeratePay = dlPrincipalDeratePay;
            rDetail.dlLateFeePayLeft = dlLateFeeLeft;
            rDetail.dlLateFeeToPay = dlLateFeeToPay;
            rDetail.dlLateDeratePay = dlMoneyLate;
            rDetail.sDescription = this.txtNote.Text;
            int nError = new RentProcessMng().nRentDerateExpense(rDetail, rOperatorDetail);
            // On failure only a generic alert is shown; the panel still closes and the item list
            // is rebuilt.
            if (nError < 0)
            {
                Response.Write("<script language= javascript>alert('费用减免失败');</script>");
            }
            this.pnlNote.Visible = false;

            int nContractID = int.Parse(this.txtContractID.Text);
            // Rebinding clears the selection and recomputes which buttons are live; the receipt
            // grid is not rebound.
            this.ProcessList(nContractID, 0);
        }
        #endregion

        #region 费用减免取消
        private void ibtNodeCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Closes the form without saving; the values typed into it stay in the boxes until the
            // next open refills them.
            this.pnlNote.Visible = false;
        }
        #endregion

        /// <summary>
        /// Keeps total = due + derated when the operator edits the amount due: derate = total - due
        /// and left = due - paid. Example: total 1000, due 700 and paid 500 give derate 300 and
        /// left 200.
        /// </summary>
        private void txtMoneyToPay_TextChanged(object sender, System.EventArgs e)
        {
            decimal dlMoneyTotalToPay = decimal.Parse(this.txtTotalMoneyToPay.Text);
            decimal dlMoneyToPay = decimal.Parse(this.txtMoneyToPay.Text);
            decimal dlMoneyPayed = decimal.Parse(this.txtMoneyPayed.Text);

            decimal dlMoneyDerate = dlMoneyTotalToPay - dlMoneyToPay;
            decimal dlMoneyLeft = dlMoneyToPay - dlMoneyPayed;

            // On either rejection no field is updated, so the boxes keep the operator's entry
            // until it is corrected.
            if (dlMoneyDerate < 0)
            {
                Response.Write("<script language= javascript>alert('费用应交金额不能够大于总计应交金额,请重新输入');</script>");
                return;
            }

            if (dlMoneyLeft < 0)
            {
                Response.Write("<script language= javascript>alert('费用应交金额不合理,导致欠交金额小于0,请重新输入');</script>");
                return;
            }

            this.txtDerateMoney.Text = dlMoneyDerate.ToString("n2", PageBase.nfi);
            this.txtMoneyPayLeft.Text = dlMoneyLeft.ToString("n2", PageBase.nfi);
        }

        /// <summary>
        /// Inverse of txtMoneyToPay_TextChanged: due = total - derate. Example: total 1000, derate
        /// 250 and paid 500 give due 750 and left 250; a derate of 600 would leave -100 and is
        /// rejected.
        /// </summary>
        private void txtDerateMoney_TextChanged(object sender, System.EventArgs e)
        {
            decimal dlMoneyTotalToPay = decimal.Parse(this.txtTotalMoneyToPay.Text);
            decimal dlMoneyDerate = decimal.Parse(this.txtDerateMoney.Text);
            decimal dlMoneyPayed = decimal.Parse(this.txtMoneyPayed.Text);

            decimal dlMoneyToPay = dlMoneyTotalToPay - dlMoneyDerate;
            decimal dlMoneyLeft = dlMoneyToPay - dlMoneyPayed;

            if (dlMoneyToPay < 0)
            {
                Response.Write("<script language= javascript>alert('费用减免金额不能够大于总计应交金额,请重新输入');</script>");
                return;
            }

            if (dlMoneyLeft < 0)
            {
                Response.Write("<script language= javascript>alert('费用减免金额不合理,导致欠交金额小于0,请重新输入');</script>");
                return;
            }


            this.txtMoneyToPay.Text = dlMoneyToPay.ToString("n2", PageBase.nfi);
            this.txtMoneyPayLeft.Text = dlMoneyLeft.ToString("n2", PageBase.nfi);
        }

        /// <summary>
        /// Late-fee counterpart of txtMoneyToPay_TextChanged. Example: total 50, due 30 and paid 10
        /// give derate 20 and left 20.
        /// </summary>
        private void txtLateFeeToPay_TextChanged(object sender, System.EventArgs e)
        {
            decimal dlLateFeeTotalToPay = decimal.Parse(this.txtTotalLateFeeToPay.Text);
            decimal dlLateFeeToPay = decimal.Parse(this.txtLateFeeToPay.Text);
            decimal dlLateFeePayed = decimal.Parse(this.txtLateFeePayed.Text);

            // These locals reuse the principal names but hold late-fee values.
            decimal dlMoneyDerate = dlLateFeeTotalToPay - dlLateFeeToPay;
            decimal dlMoneyLeft = dlLateFeeToPay - dlLateFeePayed;

            if (dlMoneyDerate < 0)
            {
                Response.Write("<script language= javascript>alert('滞纳金应交金额不能够大于总计应交金额,请重新输入');</script>");
                return;
            }

            if (dlMoneyLeft < 0)
            {
                Response.Write("<script language= javascript>alert('滞纳金应交金额不合理,导致欠交金额小于0,请重新输入');</script>");
                return;
            }

            this.txtLateDeratePay.Text = dlMoneyDerate.ToString("n2", PageBase.nfi);
            this.txtLateFeeLeft.Text = dlMoneyLeft.ToString("n2", PageBase.nfi);
        }

        /// <summary>
        /// Late-fee counterpart of txtDerateMoney_TextChanged. Example: total 50, derate 50 and
        /// paid 0 give due 0 and left 0; a derate of 60 gives due -10 and is rejected.
        /// </summary>
        private void txtLateDeratePay_TextChanged(object sender, System.EventArgs e)
        {
            decimal dlLateFeeTotalToPay = decimal.Parse(this.txtTotalLateFeeToPay.Text);
            decimal dlLateFeeDerate = decimal.Parse(this.txtLateDeratePay.Text);
            decimal dlLateFeePayed = decimal.Parse(this.txtLateFeePayed.Text);

            decimal dlLateFeeToPay = dlLateFeeTotalToPay - dlLateFeeDerate;
            decimal dlLateFeeLeft = dlLateFeeToPay - dlLateFeePayed;

            // The check runs before any box is written, so a rejected derate leaves both late-fee
            // result boxes unchanged.
            if (dlLateFeeToPay < 0)
            {
                Response.Write("<script language= javascript>alert('滞纳金减免金额不能够大于总计应交金额,请重新输入');</script>");
                return;
            }

            if (dlLateFeeLeft < 0)
            {
                Response.Write("<script language= javascript>alert('滞纳金减免金额不合理,导致欠交金额小于0,请重新输入');</script>");
                return;
            }


            this.txtLateFeeToPay.Text = dlLateFeeToPay.ToString("n2", PageBase.nfi);
            this.txtLateFeeLeft.Text = dlLateFeeLeft.ToString("n2", PageBase.nfi);
        }   
    }
}
