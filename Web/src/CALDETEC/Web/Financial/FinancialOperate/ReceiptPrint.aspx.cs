/*
 * Builds the receipt form for a contract on its first load and, when given the id of a stored
 * receipt, shows that receipt with most fields locked. Page_Load reads the ids from the request
 * and looks up the contract in the store that matches the product type. That gives it the project,
 * company, product and payer, and ddlAllBind then fills every drop-down for that company and
 * project. The late fee, an amount prefilled from a process, converted amounts and docket text are
 * added after that. Hidden text boxes carry the ids and currency between steps, and the helpers
 * parse them back, so they must be set first. Lists must be bound before items are selected, and
 * the bank must be chosen before its accounts are bound.
 */
using System;
using System.Data; 
using CALDETEC.Web; 
using CALDETEC.Common; 
using CALDETEC.Common.Data; 
using CALDETEC.Common.Debug; 
using CALDETEC.BusinessRules; 
using CALDETEC.DataAccess; 

namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// Receipt page code-behind. Its helpers share no fields beyond the page controls, and hidden
	/// text boxes such as txtProjectID and txtsCurrencySystem hold the values they read back.
	/// </summary>
	public class ReceiptPrint : PageBase
    {
        /// <summary>
        /// Holds the request's nReceiptID as text; the value "0" means a new receipt, and any other
        /// value makes Page_Load load and lock the stored receipt.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtReceiptID;
        protected System.Web.UI.WebControls.TextBox txtProductID;
        protected System.Web.UI.WebControls.TextBox txtContractID;
        protected System.Web.UI.WebControls.TextBox txtCompanyID;
        /// <summary>
        /// Set from the contract's project in Page_Load; CalConvertAmount and FillDocket parse it
        /// back with int.Parse.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtProjectID;
        protected System.Web.UI.WebControls.TextBox txtProductType;
        protected System.Web.UI.WebControls.TextBox txtExchangeProductID;
        protected System.Web.UI.WebControls.TextBox txtProcessID;
        protected System.Web.UI.WebControls.Label lblReceiptBookCode;
        protected System.Web.UI.WebControls.Label lblReceiptCode;
        protected System.Web.UI.WebControls.TextBox txtReceiptCode;
        protected System.Web.UI.WebControls.Label lblExchangeHouse;
        protected System.Web.UI.WebControls.TextBox txtExchangeHouse;
        protected System.Web.UI.WebControls.Label lblHistoryStatus;
        protected System.Web.UI.WebControls.TextBox txtHistoryStatus;
        /// <summary>
        /// Currency code taken from the contract; CalConvertAmount converts the paid amount into it
        /// to fill txtConvertAmount_C.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsCurrencySystem;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Label lblDateTime;
        protected System.Web.UI.WebControls.TextBox txtDateTime;
        protected System.Web.UI.WebControls.Label lblLateFeeToPay;
        protected System.Web.UI.WebControls.Label lblPayHouse;
        protected System.Web.UI.WebControls.TextBox txtPayHouse;
        protected System.Web.UI.WebControls.Label lblPayer;
        protected System.Web.UI.WebControls.TextBox txtPayer;
        protected System.Web.UI.WebControls.Label lblFundUsage;
        protected System.Web.UI.WebControls.DropDownList ddlFundUsage;
        protected System.Web.UI.WebControls.Label lbltDocket;
        protected System.Web.UI.WebControls.TextBox txtDocket;
        protected System.Web.UI.WebControls.Label lblPayMethod;
        protected System.Web.UI.WebControls.DropDownList ddlPayMethod;
        protected System.Web.UI.WebControls.Label lblCurrencySystemPayed;
        protected System.Web.UI.WebControls.DropDownList ddlCurrencySystemPayed;
        protected System.Web.UI.WebControls.Label lblMoneyPayed;
        protected System.Web.UI.WebControls.TextBox txtMoneyPayed;
        protected System.Web.UI.WebControls.Label lblRemark;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.Label lblConvertAmount_C;
        protected System.Web.UI.WebControls.TextBox txtConvertAmount_C;
        protected System.Web.UI.WebControls.Label lblConvertAmount_L;
        protected System.Web.UI.WebControls.TextBox txtConvertAmount_L;
        protected System.Web.UI.WebControls.Label lblOutBank;
        protected System.Web.UI.WebControls.TextBox txtOutBank;
        protected System.Web.UI.WebControls.Label lblRelationReceiptCode;
        protected System.Web.UI.WebControls.TextBox txtRelationReceiptCode;
        protected System.Web.UI.WebControls.Label lblReceiver;
        protected System.Web.UI.WebControls.TextBox txtReceiver;
        protected System.Web.UI.WebControls.Label lblInBank;
        protected System.Web.UI.WebControls.DropDownList ddlInBank;
        protected System.Web.UI.WebControls.Label lblPosFeeRate;
        protected System.Web.UI.WebControls.TextBox txtPosFeeRate;
        protected System.Web.UI.WebControls.Label lblReceiptDate;
        protected System.Web.UI.WebControls.TextBox txtReceiptDate;
        protected System.Web.UI.WebControls.Label lblInAccount;
        protected System.Web.UI.WebControls.DropDownList ddlInAccount;
        protected System.Web.UI.WebControls.Label lblPosFee;
        protected System.Web.UI.WebControls.TextBox txtPosFee;
        protected System.Web.UI.WebControls.Label lbldtGetInDate;
        /// <summary>
        /// Bound to the company's receipt books, showing sBookCode with nReceiptBookID as the
        /// value.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlReceiptBookCode;
        protected System.Web.UI.WebControls.TextBox txtdtGetInDate;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Everything below runs only on the first request. Postbacks skip it, so values set
            // here last only as long as the controls keep their own state.
            if (!this.Page.IsPostBack)
            {
                //取出参数;
                int nReceiptID = 0;
                // A missing parameter leaves 0. A value that is not an integer makes int.Parse
                // throw FormatException. Request.Params searches the query string, form, cookies
                // and server variables.
                if (Request.Params["nReceiptID"] != null) nReceiptID = int.Parse(Request.Params["nReceiptID"].ToString());
                this.txtReceiptID.Text = nReceiptID.ToString();

                int nContractID = 0;
                if (Request.Params["nContractID"] != null) nContractID = int.Parse(Request.Params["nContractID"].ToString());
                this.txtContractID.Text = nContractID.ToString();

                int nProductType = 0;
                if (Request.Params["nProductType"] != null) nProductType = int.Parse(Request.Params["nProductType"].ToString());
                this.txtProductType.Text = nProductType.ToString();

                int nProcessID = 0;
                if (Request.Params["nProcessID"] != null) nProcessID = int.Parse(Request.Params["nProcessID"].ToString());
                this.txtProcessID.Text = nProcessID.ToString();

                //Default Variable;
                int nCompanyID = 0;
                int nProjectID = 0;

                // With no contract id, only the hidden id boxes are filled and every drop-down
                // stays unbound.
                if (nContractID != 0)
                {
                    this.txtReceiver.Text = Session["sUserName"].ToString();   //收款人默认使用客户登陆用户;
                    this.txtReceiptDate.Text = DateTime.Now.ToShortDateString();   //收款单日期默认使用当前日期;

                    // Each case reads its own contract store, takes the project from the contract
                    // and the company from the project, and calls ddlAllBind before any item is
                    // selected, because binding replaces the list items. For any other product
                    // type no case matches, so none of these fields are filled.
                    switch (nProductType)
                    {
                        case 1:  //'新房网签合同
                            ContractsDetail sContractsDetail = new ContractsDB().GetContractsInfo(nContractID);
                            nProjectID = sContractsDetail.nProjectID;
                            this.txtProjectID.Text = nProjectID.ToString();
                            this.txtProductID.Text = sContractsDetail.nHouseID.ToString();
                            // The company comes from the project record, not the contract.
                            // ddlAllBind needs both the company and the project.
                            nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
                            this.txtCompanyID.Text = nCompanyID.ToString();
                            this.ddlAllBind(nCompanyID, nProjectID);
                            this.txtPayHouse.Text = sContractsDetail.sHouseName;
                            this.txtPayer.Text = sContractsDetail.sCustomerName;
                            this.txtsCurrencySystem.Text = sContractsDetail.sCurrencySystemCode;
                            break;
                        case 2: //'车位租赁合同
                            ParkingContractsDetail sParkingContractsDetail = new ParkingContractsDB().GetParkingContractsInfo(nContractID);
                            nProjectID = sParkingContractsDetail.nProjectID;
                            this.txtProjectID.Text = nProjectID.ToString();
                            this.txtProductID.Text = sParkingContractsDetail.nParkingID.ToString();
                            nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
                            this.txtCompanyID.Text = nCompanyID.ToString();
                            this.ddlAllBind(nCompanyID, nProjectID);
                            // The label is changed here because the pay-house box holds a parking
                            // code instead of a house name.
                            this.lblPayHouse.Text = "交款车位";
                            this.txtPayHouse.Text = sParkingContractsDetail.sParkingCode;
                            this.txtPayer.Text = sParkingContractsDetail.sCustomerName;
                            this.txtsCurrencySystem.Text = sParkingContractsDetail.sCurrencySystemCode;
                            break;
                        case 3: //新房装修合同
                            FitmentContractsDetail sFitmentContractsDetail = new FitmentContractsDB().GetFitmentContractsInfo(nContractID);
                            nProjectID = sFitmentContractsDetail.nProjectID;
                            this.txtProjectID.Text = nProjectID.ToString();
                            this.txtProductID.Text = sFitmentContractsDetail.nFitmentID.ToString();
                            nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
                            this.txtCompanyID.Text = nCompanyID.ToString();
                            this.ddlAllBind(nCompanyID, nProjectID);
                            // A fitment contract holds the id of a main contract. The house name
                            // and customer are read from that main contract, which is fetched once
                            // for each field.
                            this.txtPayHouse.Text = new ContractsDB().GetContractsInfo(sFitmentContractsDetail.nContractID).sHouseName;
                            this.txtPayer.Text = new ContractsDB().GetContractsInfo(sFitmentContractsDetail.nContractID).sCustomerName;
                            this.txtsCurrencySystem.Text = sFitmentContractsDetail.sCurrencySystem;
                            break;
                        case 4: //诚意认购合同
                            PrecedencyContractsDetail sPrecedencyContractsDetail = new PrecedencyContractsDB().GetPrecedencyContractsInfo(nContractID);
                            nProjectID = sPrecedencyContractsDetail.nProjectID;
                            this.txtProjectID.Text = nProjectID.ToString();
                            this.txtProductID.Text = sPrecedencyContractsDetail.nHouseID.ToString();
                            nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
                            this.txtCompanyID.Text = nCompanyID.ToString();
                            this.ddlAllBind(nCompanyID, nProjectID);
                            // This contract stores only a house id, so the house name is looked up
                            // separately through HousesDB.
                            this.txtPayHouse.Text = new HousesDB().sGetHouseName(sPrecedencyContractsDetail.nHouseID);
                            this.txtPayer.Text = sPrecedencyContractsDetail.sCustomerName;
                            // Clearing the selection first keeps a single item selected; a
                            // DropDownList with more than one selected item throws when it
                            // renders.
                            this.ddlFundUsage.SelectedIndex = -1;
                            try
                            {
                                // FindByText returns null when no item has this text, and the
                                // resulting exception is swallowed. The list then keeps no
                                // explicit selection and renders its first item, which ddlAllBind
                                // made the blank row.
                                this.ddlFundUsage.Items.FindByText("诚意金").Selected = true;
                            }
                            catch { }
                            this.txtsCurrencySystem.Text = sPrecedencyContractsDetail.sCurrencySystem;
                            break;
                    }
                    
                    // txtDateTime gets today's date here. The receipt branch below replaces it
                    // with the stored creation date.
                    this.txtDateTime.Text = DateTime.Today.ToShortDateString();

                    //取得滞纳金;
                    decimal dlLateFeeToPay = 0;
                    try
                    {
                        // The late fee is looked up by contract and product type. If the lookup
                        // fails, the label keeps its markup text and the message is logged through
                        // TraceDebug at level 3.
                        dlLateFeeToPay = new ProcessDB().GetLateFeeToPayToContractID(nContractID, nProductType);
                        lblLateFeeToPay.Text = dlLateFeeToPay.ToString("n2", nfi);
                        // Only a positive fee turns the label red; zero keeps the default colour.
                        if (dlLateFeeToPay > 0) lblLateFeeToPay.ForeColor = System.Drawing.Color.Red;
                    }
                    catch (Exception ex)
                    {
                        TraceDebug.nWriteLog(3, "收款页面", "滞纳金是否存在:", ex.Message);
                    }

                    // txtProcessID was written from a parsed int, so comparing its text with "0"
                    // is the same as comparing the id with zero.
                    if (this.txtProcessID.Text != "0")
                    {
                        //如果是从流程跳转而来的, 则初始化收款金额为流程的应收金额, 初始化款项用途;
                        ProcessEntryDetail sProcessEntryDetail = new ProcessDB().GetSaleProcessesInfo(int.Parse(this.txtProcessID.Text));
                        // The process's remaining amount due becomes the default payment,
                        // formatted to two decimals with nfi.
                        this.txtMoneyPayed.Text = sProcessEntryDetail.dlMoneyPayLeft.ToString("n2", nfi);
                        // Only system operation ids 2, 4, 6 and 7 change the fund usage, to the
                        // item with text "房款". Any other id keeps the current selection.
                        switch (sProcessEntryDetail.nSystemOperateID)
                        {
                            case 2:  //'订单完成录入
                            case 4:  //'产成品转出
                            case 6:  //'完成签约
                            case 7:  //'财务确认首款
                                this.ddlFundUsage.SelectedIndex = -1;
                                try
                                {
                                    this.ddlFundUsage.Items.FindByText("房款").Selected = true;
                                }
                                catch { }
                                break;
                        }
                        // The conversion runs only after the amount is set. Without a process, the
                        // converted boxes stay empty unless a stored receipt is loaded below.
                        CalConvertAmount();
                    }

                    // The docket is built after the fund usage is chosen because it ends with the
                    // selected fund usage text. A stored receipt then replaces it with its own
                    // docket.
                    FillDocket();

                    // When a receipt id is given, the payment fields are disabled. txtdtGetInDate
                    // is set enabled here, and PayMethodSelect does not disable it.
                    if (this.txtReceiptID.Text != "0")
                    {
                        //如果是从已经存在的来的，则不允许部份修改;
                        this.lblHistoryStatus.Visible = true;
                        this.txtHistoryStatus.Visible = true;
                        this.txtPayHouse.Enabled = false;
                        this.ddlFundUsage.Enabled = false;
                        this.ddlPayMethod.Enabled = false;
                        this.txtPayer.Enabled = false;
                        this.ddlCurrencySystemPayed.Enabled = false;
                        this.txtMoneyPayed.Enabled = false;
                        this.ddlInBank.Enabled = false;
                        this.ddlPayMethod.Enabled = false;
                        this.txtOutBank.Enabled = false;
                        this.ddlInAccount.Enabled = false;
                        this.txtPosFeeRate.Enabled = false;
                        this.txtPosFee.Enabled = false;
                        this.txtReceiver.Enabled = false;
                        this.txtdtGetInDate.Enabled = true;
                        // If the receipt is not found (null), the fields keep the defaults filled
                        // above.
                        ReceiptsDetail sReceiptsDetail = new ReceiptsDB().GetReceiptsInfo(int.Parse(this.txtReceiptID.Text));
                        if (sReceiptsDetail != null)
                        {
                            this.txtDateTime.Text = sReceiptsDetail.dtCreateDate.ToShortDateString();
                            // A stored manner id of 0 means none was recorded, so the default pay
                            // method stays selected.
                            if (sReceiptsDetail.nPayedMannerID != 0)
                            {
                                this.ddlPayMethod.SelectedIndex = -1;
                                ddlSelected(this.ddlPayMethod, sReceiptsDetail.nPayedMannerID.ToString());
                            }
                            this.ddlFundUsage.SelectedIndex = -1;
                            // ddlSelected matches sFundUsageIDs against item values, which are
                            // nFundTypeID, "-1" for the generic row or the empty string for the
                            // blank row.
                            ddlSelected(this.ddlFundUsage, sReceiptsDetail.sFundUsageIDs);
                            this.ddlCurrencySystemPayed.SelectedIndex = -1;
                            // The paid currency is matched by item text, because the list shows
                            // sCurrencySystemCode while its values are nID.
                            this.ddlCurrencySystemPayed.Items.FindByText(sReceiptsDetail.sPayedCurrencySystemCode).Selected = true;
                            this.txtMoneyPayed.Text = sReceiptsDetail.dlMoneyPayed.ToString("n2", nfi);
                            // Recomputed from the stored amount and currency, so the converted
                            // boxes use current exchange rates.
                            this.CalConvertAmount();
                            if (sReceiptsDetail.nBankID != 0)
                            {
                                this.ddlInBank.SelectedIndex = -1;
                                ddlSelected(this.ddlInBank, sReceiptsDetail.nBankID.ToString());
                                // The accounts are rebound for the stored bank before the account
                                // is selected below; otherwise ddlInAccount would still hold the
                                // first bank's accounts.
                                this.InBankAccountBind();
                            }
                            // A null or blank account number skips the selection, leaving whatever
                            // account list binding chose.
                            if (sReceiptsDetail.sAccountNo != null &&sReceiptsDetail.sAccountNo.Trim() != "")
                            {
                                this.ddlInAccount.SelectedIndex = -1;
                                this.ddlInAccount.Items.FindByText(sReceiptsDetail.sAccountNo).Selected = true;
                            }
                            // A receipt book id with no matching item leaves no book explicitly
                            // selected, and any exception here is swallowed.
                            try
                            {
                                this.ddlReceiptBookCode.SelectedIndex = -1;
                                ddlSelected(this.ddlReceiptBookCode, sReceiptsDetail.nReceiptBookID.ToString());                                
                            }
                            catch { }

                            this.txtHistoryStatus.Text = sReceiptsDetail.sReceiptStatusName;

                            // The stored docket replaces the text FillDocket built above.
                            this.txtDocket.Text = sReceiptsDetail.sDocket.ToString();
                            this.txtPayer.Text = sReceiptsDetail.sPayer;
                            this.txtReceiptCode.Text = sReceiptsDetail.sReceiptCode;
                            this.txtReceiver.Text = sReceiptsDetail.sReceiver;
                            this.txtRelationReceiptCode.Text = sReceiptsDetail.sRelationReceiptCode;
                            this.txtRemark.Text = sReceiptsDetail.sRemark;
                            this.txtReceiptDate.Text = sReceiptsDetail.dtReceiptDate.ToShortDateString();
                            // Both fee fields use plain decimal ToString, not the "n2" nfi format
                            // used for the money boxes.
                            this.txtPosFeeRate.Text = sReceiptsDetail.dlPosFeeRate.ToString();
                            this.txtPosFee.Text = sReceiptsDetail.dlPosFee.ToString();
                            this.txtOutBank.Text = sReceiptsDetail.sTransferBankName;
                        }
                    }
                }
            }
		}
		
		#region "Web 窗体设计器生成的代码"
		/// <summary>
		/// Load is wired to Page_Load before base.OnInit runs, so the handler is in place before
		/// the page raises Load.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        #region "自定义函数"
        //-------------自定义函数开始-------------
        private void ddlAllBind(int nCompanyID, int nProjectID)
        {
            // The filter is passed as a field name plus an "=" condition string containing the
            // company id. The result array is turned into a DataTable so the DropDownList can bind
            // to the Detail class's property names.
            ReceiptBooksDetail[] sReceiptBooksDetail = new ReceiptBooksDB().GetReceiptBooksInfo("*", "nCompanyID", "=" + nCompanyID.ToString());
            System.Data.DataTable myDataTable = ArraryToDataTable.rConvertArraryToDataTable(sReceiptBooksDetail, typeof(ReceiptBooksDetail));
            this.ddlReceiptBookCode.DataTextField = "sBookCode";
            this.ddlReceiptBookCode.DataValueField = "nReceiptBookID";
            this.ddlReceiptBookCode.DataSource = myDataTable;
            this.ddlReceiptBookCode.DataBind();

            FundTypesDetail[] sFundTypesDetail = new FundTypesMng().rGetFundTypesInfo(nCompanyID);
            System.Data.DataTable myDataTable1 = ArraryToDataTable.rConvertArraryToDataTable(sFundTypesDetail, typeof(FundTypesDetail));
            this.ddlFundUsage.DataTextField = "sFundTypeName";
            this.ddlFundUsage.DataValueField = "nFundTypeID";
            // Two rows are inserted at index 0: first "通用" with value -1, then a blank row ahead
            // of it. The final order is blank, "通用", then the company's fund types, so the blank
            // row is the default choice.
            System.Data.DataRow newrow = myDataTable1.NewRow();
            newrow["sFundTypeName"] = "通用";
            newrow["nFundTypeID"] = "-1";
            myDataTable1.Rows.InsertAt(newrow, 0);

            newrow = myDataTable1.NewRow();
            newrow["sFundTypeName"] = "";
            newrow["nFundTypeID"] = "";
            myDataTable1.Rows.InsertAt(newrow, 0);


            this.ddlFundUsage.DataSource = myDataTable1;
            this.ddlFundUsage.DataBind();
            // The list is bound to the project's currencies. CalConvertAmount treats the first
            // entry of the same list as the local currency.
            CurrencySystemsDetail[] sCurrencySystemsDetail = new CurrencySystemsDB().rGetCurrencySystemsByProject(nProjectID);
            System.Data.DataTable myDataTable2 = ArraryToDataTable.rConvertArraryToDataTable(sCurrencySystemsDetail, typeof(CurrencySystemsDetail));
            ddlCurrencySystemPayed.DataTextField = "sCurrencySystemCode";
            ddlCurrencySystemPayed.DataValueField = "nID";
            ddlCurrencySystemPayed.DataSource = myDataTable2;
            ddlCurrencySystemPayed.DataBind();
            // Clearing the selection makes the list render its first currency as the default.
            ddlCurrencySystemPayed.SelectedIndex = -1;

            // The pay methods are bound for the company; their names decide, in PayMethodSelect,
            // whether bank and fee fields apply.
            PayedMannersDetail[] sPayedMannersDetail = new PayedMannersDB().GetPayedMannersInfo("*", "nCompanyID", "=" + nCompanyID.ToString());
            System.Data.DataTable myDataTable5 = ArraryToDataTable.rConvertArraryToDataTable(sPayedMannersDetail, typeof(PayedMannersDetail));
            this.ddlPayMethod.DataTextField = "sPayedMannerName";
            this.ddlPayMethod.DataValueField = "nPayedMannerID";
            this.ddlPayMethod.DataSource = myDataTable5;
            this.ddlPayMethod.DataBind();

            BanksDetail[] sBanksDetail = new BanksDB().GetBanksInfo("*", "nCompanyID", "="+nCompanyID.ToString());
            System.Data.DataTable myDataTable6 = ArraryToDataTable.rConvertArraryToDataTable(sBanksDetail, typeof(BanksDetail));
            this.ddlInBank.DataTextField = "sBankName";
            this.ddlInBank.DataValueField = "nBankID";
            this.ddlInBank.DataSource = myDataTable6;
            this.ddlInBank.DataBind();

            // Accounts are bound for whichever bank is selected after binding, which is the first
            // one. PayMethodSelect then adds or removes the blank bank and account rows to suit
            // the default pay method.
            this.InBankAccountBind();
            this.PayMethodSelect();
        }

        /// <summary>
        /// Rebinds ddlInAccount to the accounts of the selected bank. When ddlInBank has no
        /// selected item, the account list keeps its previous items.
        /// </summary>
        private void InBankAccountBind()
        {
            if (this.ddlInBank.SelectedItem != null)
            {
                int nBankID = int.Parse(this.ddlInBank.SelectedItem.Value);
                BankAccountsDetail[] sBankAccountsDetail = new BankAccountsDB().GetBankAccountsInfo("*", "nBankID", "=" + nBankID.ToString());
                System.Data.DataTable myDataTable = ArraryToDataTable.rConvertArraryToDataTable(sBankAccountsDetail, typeof(BankAccountsDetail));

                this.ddlInAccount.DataTextField = "sBankAccountCode";
                this.ddlInAccount.DataValueField = "nBankAccountID";
                this.ddlInAccount.DataSource = myDataTable;
                this.ddlInAccount.DataBind();
            }
        }

        /// <summary>
        /// Fills the POS fee rate from the selected account and sets the fee to rate × amount; for
        /// example, a rate of 0.008 and an amount of 1000.00 give 8.00000. A non-numeric amount
        /// makes decimal.Parse throw.
        /// </summary>
        private void InBankAccountSelect()
        {
            if (this.ddlInAccount.SelectedItem != null)
            {
                int nBankAccountID = int.Parse(this.ddlInAccount.SelectedItem.Value);
                BankAccountsDetail sBankAccountsDetail = new BankAccountsDB().GetBankAccountsInfo(nBankAccountID);
                this.txtPosFeeRate.Text = sBankAccountsDetail.dlPosRate.ToString();
                this.txtPosFee.Text = (sBankAccountsDetail.dlPosRate * decimal.Parse(txtMoneyPayed.Text)).ToString();
            }
        }

        /// <summary>
        /// Only the exact texts "现金" and "减免" count as the no-bank case; every other method,
        /// including an unknown one, takes the bank branch.
        /// </summary>
        private void PayMethodSelect()
        {
            //付款方式选择时针对；
            //1刷卡时，获得付款银行、付款账号；
            //2现金时，付款银行、付款账号为空；
            //3现金/减免时，服务费率、服务费不允许修改；
            if (this.ddlPayMethod.SelectedItem != null)
            {
                if (this.ddlPayMethod.SelectedItem.Text == "现金" || this.ddlPayMethod.SelectedItem.Text == "减免")
                {
                    this.lbldtGetInDate.Visible = false;
                    this.txtdtGetInDate.Visible = false;

                    try
                    {
                        // Checking the first item's text inserts at most one blank row, so
                        // repeated calls stay stable. An empty list makes Items[0] throw, and that
                        // exception is swallowed.
                        if (this.ddlInBank.Items[0].Text != "") { this.ddlInBank.Items.Insert(0, ""); this.ddlInBank.SelectedIndex = 0; }
                    }
                    catch { }
                    try
                    {
                        if (this.ddlInAccount.Items[0].Text != "") { this.ddlInAccount.Items.Insert(0, ""); this.ddlInAccount.SelectedIndex = 0; }
                    }
                    catch { }
                    // This branch disables only the fee and transfer-bank boxes. ddlInBank and
                    // ddlInAccount stay as they were, but they now show the blank row.
                    this.txtPosFeeRate.Enabled = false;
                    this.txtPosFee.Enabled = false;
                    this.txtOutBank.Enabled = false;
                }
                else
                {
                    this.lbldtGetInDate.Visible = true;
                    this.txtdtGetInDate.Visible = true;

                    this.ddlInBank.Enabled = true;
                    this.ddlInAccount.Enabled = true;
                    this.txtPosFeeRate.Enabled = true;
                    this.txtPosFee.Enabled = true;
                    this.txtOutBank.Enabled = true;
                    try
                    {
                        // Removes the blank row that the other branch inserted and selects the
                        // first real bank; an empty list throws and the exception is swallowed.
                        if (this.ddlInBank.Items[0].Text == "") { this.ddlInBank.Items.RemoveAt(0); this.ddlInBank.SelectedIndex = 0; }
                    }
                    catch { }
                    try
                    {
                        if (this.ddlInAccount.Items[0].Text == "") { this.ddlInAccount.Items.RemoveAt(0); this.ddlInAccount.SelectedIndex = 0; }
                    }
                    catch { }

                }
            }        
        }

        /// <summary>
        /// Asks ContractsMng to clear a special status on the contract in the hidden boxes, acting
        /// as the current operator.
        /// </summary>
        private int CheckContractStatus()
        {
            int nContractID = int.Parse(this.txtContractID.Text);
            int nProductType = int.Parse(this.txtProductType.Text);
            OperatorDetail sOperatorDetail = this.rOperatorDetail;
            int nresult = new ContractsMng().nCancelSpecialStatusContract(nContractID, nProductType, sOperatorDetail);
            // A negative result is an error code. Its description from ErrorInformationsDB is
            // written into the response as a script alert; if no description is found, nothing is
            // shown.
            if (nresult < 0)
            {
                ErrorInformationsDetail sErrorInformationsDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nresult);
                if (sErrorInformationsDetail != null)
                {
                    string strM = "<script language= javascript>alert("+"'操作数据库错误："+sErrorInformationsDetail.sErrorDescription+"');</script>";
                    Response.Write(strM);
                }
            }
            // Only a result of exactly 0 maps to 0; negative and positive results both return -1.
            if (nresult == 0) return 0;
            else return -1;
        }

        /// <summary>
        /// Fills two converted amounts: _C in the contract currency from txtsCurrencySystem, and _L
        /// in the project's first listed currency. Any failure, such as an empty currency list, no
        /// paid currency selected or an amount that will not parse, is swallowed and leaves the
        /// earlier values in place.
        /// </summary>
        private void CalConvertAmount()
        {
            try
            {
                //第一步：获取已经支付到系统币种，以及要转换到哪种币种;
                int nProjectID = int.Parse(this.txtProjectID.Text);
                string sCurrencySystemCode = this.txtsCurrencySystem.Text;

                CurrencySystemsDetail[] aCurrencySystemsDetail = new CurrencySystemsDB().rGetCurrencySystemsByProject(nProjectID);
                // The first currency returned for the project is used as the local (_L) target.
                string sCurrencySystemCode_L = aCurrencySystemsDetail[0].sCurrencySystemCode;

                string sCurrencySystemPayed = this.ddlCurrencySystemPayed.SelectedItem.Text;
                decimal dlMoneyPayed = decimal.Parse(this.txtMoneyPayed.Text);

                //第二步：得到汇率;
                int nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
                // The rate converts from the paid currency to the contract currency for this
                // company. For example, 100.00 paid at a rate of 7 shows 700.00.
                decimal dlExchangeRate_C = new CurrencySystemsDB().dlExchangeRateTransfer(sCurrencySystemPayed, sCurrencySystemCode, nCompanyID);
                this.txtConvertAmount_C.Text = (dlMoneyPayed * dlExchangeRate_C).ToString("n2", nfi);

                decimal dlExchangeRate_L = new CurrencySystemsDB().dlExchangeRateTransfer(sCurrencySystemPayed, sCurrencySystemCode_L, nCompanyID);
                this.txtConvertAmount_L.Text = (dlMoneyPayed * dlExchangeRate_L).ToString("n2", nfi);

                //刷新服务费;
                this.txtPosFee.Text = (decimal.Parse(this.txtPosFeeRate.Text) * decimal.Parse(this.txtMoneyPayed.Text)).ToString();
            }
            catch
            {
            }
        }

        //填写摘要;
        private void FillDocket()
        {
            // The docket is "收", then the project name, the pay-house text and the selected fund
            // usage text. With the blank fund row selected, it ends with the house name.
            int nProjectID = int.Parse(this.txtProjectID.Text);
            string sProjectName = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).sProjectName;
            this.txtDocket.Text = "收"+sProjectName+this.txtPayHouse.Text + this.ddlFundUsage.SelectedItem.Text;            
        }

        /// <summary>
        /// Selects the first item whose value equals ID. An empty ID, or no match, leaves the
        /// current selection as it is. The selection is cleared right before the match is selected,
        /// so only one item ends selected.
        /// </summary>
        private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }
        //-------------自定义函数结束-------------
        #endregion

    }
}
