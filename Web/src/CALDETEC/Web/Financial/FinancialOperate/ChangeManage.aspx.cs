/*
 * Lets an operator transfer, suspend or refund the receipts or payments of one contract, given the
 * old and new contract IDs, product type and event type in the query string. Page_Load copies
 * those values into text boxes, and every handler reads them back from there, so they carry across
 * postbacks. PageRefresh is the shared redraw: it binds either the receipt grid or the payment
 * grid, depending on the source-mode radio list, and then fills the contract statistics and the
 * currency and fund-type lists. Each action handler collects the IDs of checked rows from the
 * grid's first cell and calls the business layer. It shows any negative result code as a script
 * alert, redraws, and then asks the contracts layer to reset a special contract status, returning
 * to PaymentOperate.aspx when that call yields 0.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;


namespace CALDETEC.Web.Financial.FinancialOperate
{
    /// <summary>
    /// Inherits rOperatorDetail, nGetCompanyID and CALDETEC_PageInit from PageBase; the page keeps
    /// no fields other than controls, so all state between requests lives in control values.
    /// </summary>
    public class ChangeManage : PageBase
    {
        protected System.Web.UI.WebControls.DropDownList ddlCurrencyNo;
        protected System.Web.UI.WebControls.DropDownList ddlPurposeNo;
        /// <summary>
        /// Receipt grid: every handler reads the receipt ID from cell 0 and the chkSelect check box
        /// from cell 1 of each item.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdReceipt;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        /// <summary>
        /// These text boxes (old contract, new contract, product type, event type) are the page's
        /// memory between postbacks; handlers parse them with int.Parse, so they must hold
        /// integers.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtOldContractID;
        protected System.Web.UI.WebControls.TextBox txtNewContractID;
        protected System.Web.UI.WebControls.TextBox txtProductType;
        protected System.Web.UI.WebControls.TextBox txtOutOfPayment;
        protected System.Web.UI.WebControls.Label lblOutOfPayment;
        protected System.Web.UI.WebControls.TextBox txtAllNoget;
        protected System.Web.UI.WebControls.Label lblAllNoget;
        protected System.Web.UI.WebControls.TextBox txtAllget;
        protected System.Web.UI.WebControls.Label lblAllget;
        protected System.Web.UI.WebControls.TextBox txtLastFee;
        protected System.Web.UI.WebControls.Label lblLastFee;
        protected System.Web.UI.WebControls.TextBox txtOtherNoget;
        protected System.Web.UI.WebControls.Label lblOtherNoget;
        protected System.Web.UI.WebControls.TextBox txtOtherTotal;
        protected System.Web.UI.WebControls.Label lblOtherTotal;
        protected System.Web.UI.WebControls.TextBox txtLeftCashAmount;
        protected System.Web.UI.WebControls.Label lblLeftCashAmount;
        protected System.Web.UI.WebControls.TextBox txtNoget;
        protected System.Web.UI.WebControls.Label lblNoget;
        protected System.Web.UI.WebControls.TextBox txtTotalPrices;
        protected System.Web.UI.WebControls.Label lblTotalPrices;
        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.TextBox txtPaymentTemplete;
        protected System.Web.UI.WebControls.Label lblPaymentTemplete;
        protected System.Web.UI.WebControls.TextBox txtTotalPaid;
        protected System.Web.UI.WebControls.Label lblTotalPaid;
        protected System.Web.UI.WebControls.TextBox txtCustomerName;
        protected System.Web.UI.WebControls.Label lblCustomerName;
        protected System.Web.UI.WebControls.TextBox txtHouseAllName;
        protected System.Web.UI.WebControls.Label lblHouseAllName;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.ImageButton ibtClose;
        protected System.Web.UI.WebControls.Label txtChangeType;
        protected System.Web.UI.WebControls.Label lblCurrencyNo;
        protected System.Web.UI.WebControls.Label lblPurposeNo;
        protected System.Web.UI.WebControls.ImageButton ibtTransform;
        protected System.Web.UI.WebControls.TextBox txtnEventType;
        protected System.Web.UI.WebControls.Label lblnSourceMode;
        /// <summary>
        /// Source mode: value "1" shows receipts and "2" shows payments; changing it posts back and
        /// redraws through PageRefresh.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButtonList rbtnSourceMode;
        protected System.Web.UI.WebControls.Label lblnTargetMode;
        protected System.Web.UI.WebControls.DropDownList ddlnTargetMode;
        protected System.Web.UI.WebControls.Label lblnTransferMode;
        protected System.Web.UI.WebControls.RadioButtonList rbtnTransferMode;
        protected System.Web.UI.WebControls.ImageButton ibtBackMoney;
        /// <summary>
        /// Payment grid: payment ID in cell 0, chkData check box in cell 1.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdPayment;
        protected System.Web.UI.WebControls.ImageButton ibtTempCancelSubscribe;
        protected System.Web.UI.WebControls.Label lblsBackReceiptCode;
        protected System.Web.UI.WebControls.TextBox txtsBackReceiptCode;
        protected System.Web.UI.WebControls.Label lbldtBackReceiptDate;
        protected System.Web.UI.WebControls.TextBox txtdtBackReceiptDate;
        protected System.Web.UI.WebControls.Label lblsBackReceiptCreator;
        protected System.Web.UI.WebControls.TextBox txtsBackReceiptCreator;
        protected System.Web.UI.WebControls.Label lblsBackPayManner;
        protected System.Web.UI.WebControls.DropDownList ddlsBackPayManner;
        protected System.Web.UI.WebControls.ImageButton ibtSubmit;
        /// <summary>
        /// Refund entry panel; ibtBackMoney_Click fills and shows it, and ibtSubmit_Click reads it
        /// and hides it again.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlBack;
        protected System.Web.UI.WebControls.Label lblChangeType;

        #region 页面事件
        /// <summary>
        /// Runs setup only on the first request; on postbacks the controls restore their values
        /// from view state and the handlers redraw as needed.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack)
            {
                // Defaults the old contract ID to 0 so the int.Parse below succeeds when
                // nOldContractID is absent.
                this.txtOldContractID.Text = "0";
                if (Request.Params["nOldContractID"] != null)
                    this.txtOldContractID.Text = Request.Params["nOldContractID"].ToString();

                if (Request.Params["nNewContractID"] != null)
                    this.txtNewContractID.Text = Request.Params["nNewContractID"].ToString();

                if (Request.Params["nProductType"] != null)
                    this.txtProductType.Text = Request.Params["nProductType"].ToString();

                if (Request.Params["nEventType"] != null)
                    this.txtnEventType.Text = Request.Params["nEventType"].ToString();

                // By this point txtProductType must hold an integer, or int.Parse throws.
                PageRefresh(int.Parse(this.txtOldContractID.Text), int.Parse(this.txtProductType.Text));
            }
        }
        #endregion	

        #region 数据绑定
        /// <summary>
        /// 刷新页面
        /// </summary>
        private void PageRefresh(int nContractID, int nProductType)
        {
            // Only "1" and "2" change the grids; any other value binds neither grid and leaves
            // their visibility as it was, though the statistics and lists below are still
            // refreshed.
            switch (this.rbtnSourceMode.SelectedItem.Value)
            {
                case "1":	//收据
                    this.dgdPayment.Visible = false;
                    this.dgdReceipt.Visible = true;
                    // Both grid binders read the contract ID and product type from the text boxes,
                    // not from this method's parameters.
                    dgdReceiptBind();
                    this.ibtTempCancelSubscribe.Visible = true;
                    this.ibtBackMoney.Visible = true;
                    break;
                case "2":	//交款
                    this.dgdPayment.Visible = true;
                    this.dgdReceipt.Visible = false;
                    this.ibtTempCancelSubscribe.Visible = false;
                    this.ibtBackMoney.Visible = false;
                    PaymentBind();
                    break;
            }

            // Statistics and drop-down lists are rebuilt from the database on every refresh, after
            // the grids.
            InitContract(nContractID, nProductType);
            InitCurrency();
            InitFundType();

            // Event type 17 hides the transfer button and disables every mode, purpose and
            // currency selector; any other value re-enables them, so each refresh sets this state
            // explicitly.
            if (this.txtnEventType.Text == "17")
            {
                this.ibtTransform.Visible = false;
                this.ddlCurrencyNo.Enabled = false;
                this.ddlnTargetMode.Enabled = false;
                this.ddlPurposeNo.Enabled = false;
                this.rbtnSourceMode.Enabled = false;
                this.rbtnTransferMode.Enabled = false;
            }
            else
            {
                this.ibtTransform.Visible = true;
                this.ddlCurrencyNo.Enabled = true;
                this.ddlnTargetMode.Enabled = true;
                this.ddlPurposeNo.Enabled = true;
                this.rbtnSourceMode.Enabled = true;
                this.rbtnTransferMode.Enabled = true;
            }
        }

        /// <summary>
        /// 合同收款统计信息
        /// </summary>
        private void InitContract(int nContractID, int nProductType)
        {
            try
            {
                // One aggregate for the contract; the text boxes below show its fields directly or
                // combine them.
                ContractPaymentDetail contractPayment = new FinancialDB().rStatContractPayment(nContractID, nProductType);
                this.txtTotalPrices.Text = contractPayment.dlTotalAmount.ToString();
                // Other charges in total are dlOtherAmount plus dlPaidOtherAmount, e.g. 3000 +
                // 2000 = 5000, while txtOtherNoget shows dlOtherAmount alone.
                this.txtOtherTotal.Text = (contractPayment.dlOtherAmount + contractPayment.dlPaidOtherAmount).ToString();
                this.txtOtherNoget.Text = contractPayment.dlOtherAmount.ToString();
                this.txtLastFee.Text = contractPayment.dlLastFee.ToString();
                // Total minus paid, e.g. a total of 500000 with 320000 paid gives 180000.
                this.txtNoget.Text = (contractPayment.dlTotalAmount - contractPayment.dlPaidAmount).ToString();
                // Everything received: paid principal plus paid other charges, paid last fee and
                // paid handling charge.
                this.txtAllget.Text = (contractPayment.dlPaidAmount + contractPayment.dlPaidOtherAmount + contractPayment.dlPaidLastFee + contractPayment.dlPaidHandlingCharge).ToString();
                // Everything outstanding: unpaid principal plus other amount, last fee and
                // handling charge; with 180000, 2000, 1000 and 500 it shows 183500.
                this.txtAllNoget.Text = (contractPayment.dlTotalAmount - contractPayment.dlPaidAmount + contractPayment.dlOtherAmount + contractPayment.dlLastFee + contractPayment.dlHandlingCharge).ToString();
                this.txtOutOfPayment.Text = contractPayment.dlOutOfPayment.ToString();
                this.txtLeftCashAmount.Text = contractPayment.dlLeftCashAmount.ToString();

                // Product type picks which contract table supplies the item and customer; types
                // other than 1 to 4 leave these fields unchanged.
                switch (nProductType)
                {
                    case 1:	//房间
                        ContractHouseExtendsDetail houseExtend = new ContractHouseExtendsDB().GetContractHouseExtendsInfo(nContractID);
                        this.txtHouseAllName.Text = houseExtend.sHouseName;
                        this.lblHouseAllName.Text = "房间全称";
                        ContractsDetail contract = new ContractsDB().GetContractsInfo(nContractID);
                        this.txtCustomerName.Text = contract.sCustomerName.ToString();
                        this.txtTotalPaid.Text = contract.dlSaleTotalPrices.ToString();
                        this.txtPaymentTemplete.Text = contract.sPaymentMethod.ToString();
                        break;
                    case 2:	//车位
                        ParkingContractsDetail parkingContract = new ParkingContractsDB().GetParkingContractsInfo(nContractID);
                        // Parking contracts show the parking code, and the label text is changed
                        // to match.
                        this.txtHouseAllName.Text = parkingContract.sParkingCode;
                        this.lblHouseAllName.Text = "车位编码";
                        this.txtCustomerName.Text = parkingContract.sCustomerName.ToString();
                        this.txtTotalPaid.Text = parkingContract.dlParkingTotalPrice.ToString();
                        this.txtPaymentTemplete.Text = parkingContract.sPaymentMethod.ToString();
                        break;
                    case 3:	//装修
                        // Fitment contracts link to a house contract, and the house and customer
                        // names are read from that linked contract, loaded once for each field; no
                        // payment method is set for this type, so txtPaymentTemplete keeps its
                        // previous text.
                        FitmentContractsDetail fitmentContract = new FitmentContractsDB().GetFitmentContractsInfo(nContractID);
                        this.txtHouseAllName.Text = new ContractsDB().GetContractsInfo(fitmentContract.nContractID).sHouseName;
                        this.lblHouseAllName.Text = "房间全称";
                        this.txtCustomerName.Text = new ContractsDB().GetContractsInfo(fitmentContract.nContractID).sCustomerName;
                        this.txtTotalPaid.Text = fitmentContract.dlSaleTotalPrices.ToString();
                        break;
                    case 4:	//优先权
                        PrecedencyContractsDetail precedencyContract = new PrecedencyContractsDB().GetPrecedencyContractsInfo(nContractID);
                        // The house name is looked up by the house ID on the precedency contract.
                        this.txtHouseAllName.Text = new HousesDB().sGetHouseName(precedencyContract.nHouseID);
                        this.lblHouseAllName.Text = "房间全称";
                        this.txtCustomerName.Text = precedencyContract.sCustomerName.ToString();
                        this.txtTotalPaid.Text = precedencyContract.dlSaleTotalPrices.ToString();
                        this.txtPaymentTemplete.Text = precedencyContract.sPaymentMethod.ToString();
                        break;
                }
            }
            catch
            {
                // Any exception, from the statistics or from the per-type lookups, is logged and
                // swallowed; fields assigned before it keep their new values and the rest keep
                // their old ones.
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "收款操作", "PageRefresh－new FinancialDB().rStatContractPayment", "条件为：nContractID＝" + nContractID + "nProductType =" + nProductType);
            }
        }

        /// <summary>
        /// 收据列表
        /// </summary>
        private void dgdReceiptBind()
        {
            // A parse failure leaves these IDs at 0, and the query still runs with them.
            int nContractID = 0;
            int nProductType = 0;
            try
            {
                nContractID = int.Parse(this.txtOldContractID.Text);
                nProductType = int.Parse(this.txtProductType.Text);
            }
            catch
            {
            }
            ReceiptsDetail[] receipts = new ReceiptsDB().rGetReceiptsByContract(nContractID, nProductType, 1, 1);
            DataTable table = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(receipts, typeof(CALDETEC.Common.Data.ReceiptsDetail));
            // Columns added to a table that already has rows; the loop below fills sBookCode row
            // by row.
            table.Columns.Add("sBookCode", typeof(String)).DefaultValue = "";
            table.Columns.Add("sReceiptStatus", typeof(String)).DefaultValue = "";
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                ReceiptBooksDetail receiptBook = new ReceiptBooksDetail();
                try
                {
                    // Each row's book is fetched separately; a failed parse or lookup is ignored,
                    // and the default-constructed detail is kept.
                    receiptBook = new ReceiptBooksDB().GetReceiptBooksInfo(int.Parse(row["nReceiptBookID"].ToString()));
                }
                catch
                {
                }
                // Guards against a lookup that returns null rather than throwing.
                if (receiptBook != null)
                    row["sBookCode"] = receiptBook.sBookCode;
            }
            this.dgdReceipt.DataSource = table;
            this.dgdReceipt.DataBind();
        }

        /// <summary>
        /// 币种
        /// </summary>
        private void InitCurrency()
        {
            int nCompanyID = 0;
            // The company comes from session and stays 0 when absent.
            if (Session["nCompanyID"] != null)
                nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            string[] sColumns = { "sCurrencySystemCode", "sCurrencySystemName" };
            string[] colName = { "nCompanyID" };
            // Each value is an operator plus an operand, paired by position with colName, e.g.
            // company 7 gives the condition nCompanyID =7.
            string[] values = { "=" + nCompanyID.ToString() };
            CurrencySystemsDetail[] currencySystems = new CurrencySystemsDB().GetCurrencySystemsInfo(sColumns, colName, values);
            DataTable table = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(currencySystems, typeof(CALDETEC.Common.Data.CurrencySystemsDetail));
            this.ddlCurrencyNo.DataSource = table;
            this.ddlCurrencyNo.DataTextField = "sCurrencySystemName";
            this.ddlCurrencyNo.DataValueField = "sCurrencySystemCode";
            this.ddlCurrencyNo.DataBind();
        }

        /// <summary>
        /// 款项用途
        /// </summary>
        private void InitFundType()
        {
            FundTypesDetail[] fundTypes = new FundTypesMng().rGetFundTypesInfo(nGetCompanyID());
            DataTable purposeTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(fundTypes, typeof(CALDETEC.Common.Data.FundTypesDetail));
            // The list is converted twice so that the two rows inserted into targetTable never
            // appear in the purpose list.
            DataTable targetTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(fundTypes, typeof(CALDETEC.Common.Data.FundTypesDetail));
            this.ddlPurposeNo.DataTextField = "sFundTypeName";
            this.ddlPurposeNo.DataValueField = "nFundTypeID";
            this.ddlPurposeNo.DataSource = purposeTable;
            this.ddlPurposeNo.DataBind();

            DataRow row = targetTable.NewRow();
            row["sFundTypeName"] = "原用途";
            row["nFundTypeID"] = "0";
            // Both rows are inserted at index 0, so the final order is -1 first, then 0, then the
            // fund types from the database.
            targetTable.Rows.InsertAt(row, 0);
            row = targetTable.NewRow();
            row["sFundTypeName"] = "通用";
            row["nFundTypeID"] = "-1";
            targetTable.Rows.InsertAt(row, 0);
            this.ddlnTargetMode.DataTextField = "sFundTypeName";
            this.ddlnTargetMode.DataValueField = "nFundTypeID";
            this.ddlnTargetMode.DataSource = targetTable;
            this.ddlnTargetMode.DataBind();
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the handlers before base.OnInit, and CALDETEC_PageInit then
        /// runs on every request, postbacks included.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);

            //模块权限登陆
            CALDETEC_PageInit(this);

        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.rbtnSourceMode.SelectedIndexChanged += new System.EventHandler(this.rbtnSourceMode_SelectedIndexChanged);
            this.ibtTempCancelSubscribe.Click += new System.Web.UI.ImageClickEventHandler(this.ibtTempCancelSubscribe_Click);
            this.ibtBackMoney.Click += new System.Web.UI.ImageClickEventHandler(this.ibtBackMoney_Click);
            this.ibtTransform.Click += new System.Web.UI.ImageClickEventHandler(this.ibtTransform_Click);
            this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
            this.ibtSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSubmit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        
        #region 事件处理
        private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Returns to the payment page for the original contract and passes the same two query
            // values back.
            Response.Redirect("PaymentOperate.aspx?nContractID=" + this.txtOldContractID.Text + "&nProductType=" + this.txtProductType.Text);
        }
        /// <summary>
        /// 收款转移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtTransform_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Collects the selected IDs as a comma list for an IN condition.
            string strReceipts = "";

            //获得操作员 
            OperatorDetail Operator = rOperatorDetail;

            // Transfer parameters come from the value text boxes and the three mode selectors; all
            // must parse as integers, and a selector with nothing selected throws before anything
            // is changed.
            TranferPaymentModeDetail tranferPaymentModeInfo = new TranferPaymentModeDetail();
            tranferPaymentModeInfo.nEventType = int.Parse(this.txtnEventType.Text);
            tranferPaymentModeInfo.nNewContractID = int.Parse(this.txtNewContractID.Text);
            tranferPaymentModeInfo.nOldContractID = int.Parse(this.txtOldContractID.Text);
            tranferPaymentModeInfo.nSourceMode = int.Parse(rbtnSourceMode.SelectedItem.Value);
            tranferPaymentModeInfo.nTargetMode = int.Parse(ddlnTargetMode.SelectedItem.Value);
            tranferPaymentModeInfo.nTransferMode = int.Parse(rbtnTransferMode.SelectedItem.Value);
            int res = 0;
            // Values 0 and 1 both take the receipt path; 3 and any other value do nothing and
            // leave res at 0, so the flow continues as a success.
            switch (int.Parse(this.rbtnSourceMode.SelectedItem.Value))
            {
                case 0:	//收据
                case 1:	//收据
                    for (int i = 0; i < this.dgdReceipt.Items.Count; i++)
                    {
                        if (((CheckBox)this.dgdReceipt.Items[i].Cells[1].FindControl("chkSelect")).Checked)
                        {
                            // An empty grid cell renders as "&nbsp;", so both forms are skipped.
                            if (this.dgdReceipt.Items[i].Cells[0].Text != "" && this.dgdReceipt.Items[i].Cells[0].Text != "&nbsp;")
                                strReceipts += int.Parse(this.dgdReceipt.Items[i].Cells[0].Text) + ",";
                        }
                    }
                    // With nothing checked, no query or transfer runs and res stays 0.
                    if (strReceipts != "")
                    {
                        // Drops the trailing comma, e.g. IDs 12 and 15 give "12,15," and then
                        // "12,15", which becomes the condition "in (12,15)".
                        strReceipts = strReceipts.Substring(0, strReceipts.Length - 1);
                        ReceiptsDetail[] r = new ReceiptsDB().GetReceiptsInfo("*", "nReceiptID", "in (" + strReceipts.ToString() + ")");
                        // Receipt transfers pass the receipts and a null payment array; the
                        // payment branch below does the reverse.
                        res = new FinancialMng().nTransferPayment(tranferPaymentModeInfo, r, null, Operator);
                    }
                    break;
                case 2:	//交款
                    for (int i = 0; i < this.dgdPayment.Items.Count; i++)
                    {
                        if (((CheckBox)this.dgdPayment.Items[i].Cells[1].FindControl("chkData")).Checked)
                        {
                            if (this.dgdPayment.Items[i].Cells[0].Text != "" && this.dgdPayment.Items[i].Cells[0].Text != "&nbsp;")
                                strReceipts += int.Parse(this.dgdPayment.Items[i].Cells[0].Text) + ",";
                        }
                    }
                    if (strReceipts != "")
                    {
                        strReceipts = strReceipts.Substring(0, strReceipts.Length - 1);
                        PaymentsDetail[] pays = new PaymentsDB().GetPaymentsInfo("*", "nPaymentID", "in (" + strReceipts.ToString() + ")");
                        res = new FinancialMng().nTransferPayment(tranferPaymentModeInfo, null, pays, Operator);
                    }
                    break;
                case 3://预付单
                    break;
                default:
                    break;
            }
            // A negative result is an error code; its stored description, if there is one, is
            // written as a script alert, and the method returns after redrawing without running
            // the contract status check.
            if (res < 0)
            {
                ErrorInformationsDetail errorDescriptionInfo = new ErrorInformationsDB().GetErrorInformationsInfo(res);
                if (errorDescriptionInfo != null)
                {
                    string strErrorDescription = "<script language= javascript>alert('操作数据库错误：" + errorDescriptionInfo.sErrorDescription + "');</script>";
                    Response.Write(strErrorDescription);
                }
                PageRefresh(int.Parse(this.txtOldContractID.Text), int.Parse(this.txtProductType.Text));
                return;
            }

            // Redraws first so the page is current when no redirect follows.
            PageRefresh(int.Parse(this.txtOldContractID.Text), int.Parse(this.txtProductType.Text));
            //如果合同的原始状态未被修改，但目标收据时停止办理，可能影响原合同状态，增加合同状态恢复处理
            if (CheckContractStatus() == 0)
                Response.Redirect("PaymentOperate.aspx?nContractID=" + this.txtOldContractID.Text + "&nProductType=" + this.txtProductType.Text);

        }

        /// <summary>
        /// Sets each checked receipt to status 16 one at a time; the first negative result stops
        /// the loop, and receipts already changed stay changed.
        /// </summary>
        private void ibtTempCancelSubscribe_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            OperatorDetail Operator = rOperatorDetail;
            int nReceiptID = 0;

            for (int i = 0; i < this.dgdReceipt.Items.Count; i++)
            {
                if (((CheckBox)this.dgdReceipt.Items[i].Cells[1].FindControl("chkSelect")).Checked)
                {
                    if (this.dgdReceipt.Items[i].Cells[0].Text != "" && this.dgdReceipt.Items[i].Cells[0].Text != "&nbsp;")
                    {
                        nReceiptID = int.Parse(this.dgdReceipt.Items[i].Cells[0].Text);
                        int res = new FinancialMng().nModifyRecepitStatus(nReceiptID, 16, rOperatorDetail);		//更改收据为暂时停止办理
                        if (res < 0)
                        {
                            ErrorInformationsDetail errorDescriptionInfo = new ErrorInformationsDB().GetErrorInformationsInfo(res);
                            if (errorDescriptionInfo != null)
                            {
                                string strErrorDescription = "<script language= javascript>alert('操作数据库错误：" + errorDescriptionInfo.sErrorDescription + "');</script>";
                                Response.Write(strErrorDescription);
                            }
                            break;
                        }
                    }
                }
            }
            // The redraw and the contract check run whether or not a status change failed.
            PageRefresh(int.Parse(this.txtOldContractID.Text), int.Parse(this.txtProductType.Text));
            //如果合同的原始状态未被修改，但目标收据时停止办理，可能影响原合同状态，增加合同状态恢复处理
            if (CheckContractStatus() == 0)
                Response.Redirect("PaymentOperate.aspx?nContractID=" + this.txtOldContractID.Text + "&nProductType=" + this.txtProductType.Text);
        }
        /// <summary>
        /// 检查合同状态
        /// </summary>
        /// <returns></returns>
        private int CheckContractStatus()
        {
            // Asks ContractsMng to cancel a special status on the old contract; 0 is passed
            // through and every other result, positive or negative, becomes -1, so callers
            // redirect only on an exact 0.
            int nContractID = int.Parse(this.txtOldContractID.Text);
            int nProductType = int.Parse(this.txtProductType.Text);
            OperatorDetail Operator = rOperatorDetail;
            int res = new ContractsMng().nCancelSpecialStatusContract(nContractID, nProductType, Operator);
            if (res == 0)
                return 0;
            else
                return -1;
        }

        /// <summary>
        /// 合同相关信息
        /// </summary>
        private void PaymentBind()
        {
            // Payments are limited to those tied to the receipts this call returns for the
            // contract.
            ReceiptsDetail[] Receipts = new ReceiptsDB().rGetReceiptsByContract(int.Parse(this.txtOldContractID.Text), int.Parse(this.txtProductType.Text), 1, 1);
            // The list starts with 0 so the IN condition is never empty, e.g. receipts 5 and 9
            // give "0,5,9", and no receipts gives "in (0)".
            string strReceiptIDs = "0";
            if (Receipts != null)
                for (int i = 0; i < Receipts.Length; i++)
                {
                    strReceiptIDs = strReceiptIDs + "," + Receipts[i].nReceiptID.ToString();
                }
            string[] sColumns = { "*" };
            string[] colName = { "nContractID", "nHistoryStatus", "nReceiptID" };
            // Conditions pair by position with colName: this contract, nHistoryStatus 1, and a
            // receipt ID in the list.
            string[] values = { "=" + int.Parse(this.txtOldContractID.Text).ToString(), "=1", "in (" + strReceiptIDs.ToString() + ")" };
            PaymentsDetail[] paymentsInfo = new PaymentsDB().GetPaymentsInfo(sColumns, colName, values);

            DataTable table = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(paymentsInfo, typeof(CALDETEC.Common.Data.PaymentsDetail));
            // DataSource is set before the columns are added; this works because binding happens
            // only at DataBind below.
            this.dgdPayment.DataSource = table;
            table.Columns.Add("交款名称", typeof(String)).DefaultValue = "";
            table.Columns.Add("款项类型", typeof(String)).DefaultValue = "";
            table.Columns.Add("应交日期", typeof(String)).DefaultValue = "";
            foreach (DataRow row in table.Rows)
            {
                try
                {
                    // Payment type name and due date come from the payment's process entry; any
                    // failure, such as an unparsable nProcessID, blanks the type and sets the date
                    // to null.
                    ProcessEntryDetail ProcessEntryInfo = new ProcessDB().GetSaleProcessesInfo(int.Parse(row["nProcessID"].ToString()));
                    row["款项类型"] = ProcessEntryInfo.sPaymentTypeName;
                    row["应交日期"] = ProcessEntryInfo.dtFinishTimeLimit.ToShortDateString();
                }
                catch
                {
                    row["款项类型"] = "";
                    row["应交日期"] = null;
                }
            }
            this.dgdPayment.DataBind();
        }

        private void rbtnSourceMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Redraws so the grid and buttons match the newly chosen source mode.
            PageRefresh(int.Parse(this.txtOldContractID.Text), int.Parse(this.txtProductType.Text));
        }
        /// <summary>
        /// 退款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtBackMoney_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Only the first checked receipt matters: the panel values do not depend on which row
            // it is, and the loop breaks after filling them.
            for (int i = 0; i < this.dgdReceipt.Items.Count; i++)
            {
                if (((CheckBox)this.dgdReceipt.Items[i].Cells[1].FindControl("chkSelect")).Checked)
                {
                    // The refund code joins the current short date, long time and milliseconds, so
                    // its format follows the server's culture settings.
                    this.txtsBackReceiptCode.Text = System.DateTime.Now.ToShortDateString() + System.DateTime.Now.ToLongTimeString() + System.DateTime.Now.Millisecond.ToString();
                    this.txtdtBackReceiptDate.Text = System.DateTime.Today.ToShortDateString();
                    this.txtsBackReceiptCreator.Text = this.rOperatorDetail.sUserName;
                    int nCompanyID = 0;
                    try
                    {
                        // A missing or unparsable company in session leaves 0.
                        nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                    }
                    catch
                    {
                    }
                    PayedMannersDetail[] payedManners = new PayedMannersDB().GetPayedMannersInfo("*", "nCompanyID", "=" + nCompanyID.ToString());
                    DataTable table = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(payedManners, typeof(CALDETEC.Common.Data.PayedMannersDetail));
                    this.ddlsBackPayManner.DataTextField = "sPayedMannerName";
                    this.ddlsBackPayManner.DataValueField = "nPayedMannerID";
                    this.ddlsBackPayManner.DataSource = table;
                    this.ddlsBackPayManner.DataBind();
                    this.pnlBack.Visible = true;
                    break;
                }
            }
            // The prompt appears only when no checked row made the panel visible.
            if (!this.pnlBack.Visible)
            {
                string strErrorDescription = "<script language= javascript>alert('系统提示：请先选择收据！ ');</script>";
                Response.Write(strErrorDescription);
                return;

            }

        }

        /// <summary>
        /// Applies one refund per checked receipt, and all of them share the code, creator, date
        /// and method from the panel.
        /// </summary>
        private void ibtSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            OperatorDetail Operator = rOperatorDetail;
            int nReceiptID = 0;

            for (int i = 0; i < this.dgdReceipt.Items.Count; i++)
            {
                if (((CheckBox)this.dgdReceipt.Items[i].Cells[1].FindControl("chkSelect")).Checked)
                {
                    if (this.dgdReceipt.Items[i].Cells[0].Text != "" && this.dgdReceipt.Items[i].Cells[0].Text != "&nbsp;")
                    {
                        nReceiptID = int.Parse(this.dgdReceipt.Items[i].Cells[0].Text);
                        BackReceiptDetail backReceipt = new BackReceiptDetail();
                        try
                        {
                            backReceipt.nReceiptID = nReceiptID;
                            backReceipt.nContractID = int.Parse(this.txtOldContractID.Text);
                            backReceipt.sBackReceiptCode = this.txtsBackReceiptCode.Text;
                            backReceipt.sBackReceiptCreator = this.txtsBackReceiptCreator.Text;
                            // A date that does not parse, or no selected refund method, jumps to
                            // the catch, which shows a prompt and stops the loop before this
                            // receipt is changed.
                            backReceipt.dtBackReceiptDate = System.DateTime.Parse(this.txtdtBackReceiptDate.Text);
                            backReceipt.sBackPayManner = this.ddlsBackPayManner.SelectedItem.Text;
                        }
                        catch
                        {
                            Response.Write("<script language= javascript>alert('系统提示：请检查退款日期和退款方式！');</script>");
                            break;
                        }
                        // The receipt is marked as refunded first, and the refund record is
                        // inserted only if that succeeds; if the insert fails, the receipt stays
                        // marked.
                        int res = new FinancialMng().nBackMoney(nReceiptID, rOperatorDetail); 		//更改收据为退款
                        if (res >= 0)
                            res = new BackReceiptDB().nInsertBackReceipt(backReceipt);
                        if (res < 0)
                        {
                            ErrorInformationsDetail errorDescriptionInfo = new ErrorInformationsDB().GetErrorInformationsInfo(res);
                            if (errorDescriptionInfo != null)
                            {
                                string strErrorDescription = "<script language= javascript>alert('操作数据库错误：" + errorDescriptionInfo.sErrorDescription + "');</script>";
                                Response.Write(strErrorDescription);
                            }
                            // Stops at the first error; earlier receipts keep their refunds.
                            break;
                        }
                    }
                }
            }
            // The panel is hidden even after an error, and the usual redraw and contract check
            // follow.
            this.pnlBack.Visible = false;
            PageRefresh(int.Parse(this.txtOldContractID.Text), int.Parse(this.txtProductType.Text));
            //如果合同的原始状态未被修改，但目标收据时停止办理，可能影响原合同状态，增加合同状态恢复处理
            if (CheckContractStatus() == 0)
                Response.Redirect("PaymentOperate.aspx?nContractID=" + this.txtOldContractID.Text + "&nProductType=" + this.txtProductType.Text);
        }
        #endregion
    }
}
