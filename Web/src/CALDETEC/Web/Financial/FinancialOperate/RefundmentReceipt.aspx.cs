/*
 * Records a refund receipt against a house, parking, fitment or precedency contract, or shows a
 * saved one for voiding and checking. On the first request the query string IDs are copied into
 * text boxes, and every later postback reads its state back from those boxes. The contract fills
 * the payer, property and contract currency, and ddlAllBind loads the dropdowns. A non-zero
 * nReceiptID switches to read-only view of the stored receipt. Confirm builds a ReceiptsDetail and
 * sends it to FinancialMng, guarded by a session counter against double submits; currency changes
 * recompute the converted amounts through CalConvertAmount.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common;

using CALDETEC.Common.Debug;

namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// Page for one refund receipt; the page's state lives in the text boxes below rather than in
	/// fields, so it survives postbacks.
	/// </summary>
	public class RefundmentReceipt : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtDocket;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayed;
		protected System.Web.UI.WebControls.TextBox txtRelationReceiptCode;
		protected System.Web.UI.WebControls.TextBox txtPayer;
		protected System.Web.UI.WebControls.TextBox txtReceiver;
		protected System.Web.UI.WebControls.Label lblHistoryStatus;
		protected System.Web.UI.WebControls.TextBox txtHistoryStatus;
		protected System.Web.UI.WebControls.TextBox txtPayHouse;
		protected System.Web.UI.WebControls.Label lblPayer;
		protected System.Web.UI.WebControls.Label lblPayHouse;
		protected System.Web.UI.WebControls.Label lbltDocket;

		protected System.Web.UI.WebControls.DropDownList ddlPayMethod;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystemPayed;

		protected System.Web.UI.WebControls.Label lblPayMethod;
		protected System.Web.UI.WebControls.Label lblMoneyPayed;
		protected System.Web.UI.WebControls.Label lblCurrencySystemPayed;
		protected System.Web.UI.WebControls.Label lblOutBank;
		protected System.Web.UI.WebControls.Label lblInBank;
		protected System.Web.UI.WebControls.Label lblInAccount;
		protected System.Web.UI.WebControls.Label lblRelationReceiptCode;
		protected System.Web.UI.WebControls.Label lblReceiver;
		protected System.Web.UI.WebControls.TextBox txtOutBank;
		protected System.Web.UI.WebControls.DropDownList ddlInBank;
		protected System.Web.UI.WebControls.DropDownList ddlInAccount;
		protected System.Web.UI.WebControls.Label lblFundUsage;
		protected System.Web.UI.WebControls.DropDownList ddlFundUsage;

		protected System.Web.UI.WebControls.ImageButton ibtConfirm;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.Label lblTitle;
		/// <summary>
		/// These ID boxes are filled on first load and parsed again by the click handlers, so they
		/// must hold numeric text whenever a button is pressed.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtExchangeProductID;
		protected System.Web.UI.WebControls.TextBox txtProductType;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtProductID;
		protected System.Web.UI.WebControls.TextBox txtReceiptID;
		protected System.Web.UI.WebControls.Label lblExchangeHouse;
		protected System.Web.UI.WebControls.TextBox txtExchangeHouse;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		/// <summary>
		/// Holds "0" when the page was not opened from a subscription or signing step; confirm uses
		/// this to choose between nPayment and nPaymentForProcess.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.Label lblReceiptDate;
		protected System.Web.UI.WebControls.TextBox txtReceiptDate;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.Label lblConvertAmount_C;
		protected System.Web.UI.WebControls.Label lblConvertAmount_L;
		/// <summary>
		/// Amount in the contract currency, computed by CalConvertAmount as paid amount times the
		/// paid-to-contract rate.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtConvertAmount_C;
		/// <summary>
		/// Amount in the project's first currency, computed by CalConvertAmount; confirm saves this
		/// value as dlConvertAmount.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtConvertAmount_L;
		/// <summary>
		/// Contract currency code copied from the loaded contract; CalConvertAmount converts into
		/// it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsCurrencySystem;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.Label lblDateTime;
		protected System.Web.UI.WebControls.TextBox txtDateTime;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.WebControls.Label lbldtGetInDate;
		/// <summary>
		/// Shown only for pay methods that are neither 现金 nor 减免 (see PayMethodSelect); confirm
		/// reads it only for those methods.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtdtGetInDate;
		protected System.Web.UI.WebControls.RangeValidator rgvdtGetInDate;
		protected System.Web.UI.WebControls.ImageButton ibtCheck;
		protected System.Web.UI.WebControls.ImageButton ibtClose;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Everything below runs only on the first request; postbacks keep the values already
			// in the controls.
			if (!Page.IsPostBack)
			{
				// Resets the double-submit counter that ibtConfirm_Click compares with the posted
				// FormSubmit field.
				Session["FormSubmit"] = 1;
				int nReceiptID = 0;//收据ID(0为创建，大于0为查看)
				int nConractID = 0;
				int nProductType = 0;//物业类型（1=house）
				int nProcessID = 0;//诚意登记或认购环节的ID
				int nCompanyID = 0;//公司ID
				int nProjectID = 0;//楼盘ID
				// int.Parse throws on non-numeric parameters; an absent parameter leaves 0.
				if (Request.Params["nReceiptID"] != null)
					nReceiptID = int.Parse(Request.Params["nReceiptID"].ToString());
				txtReceiptID.Text = nReceiptID.ToString();
				if (Request.Params["nContractID"] != null)
					nConractID = int.Parse(Request.Params["nContractID"].ToString());
				txtContractID.Text = nConractID.ToString();
				if (Request.Params["nProductType"] != null)
					nProductType = int.Parse(Request.Params["nProductType"].ToString());
				txtProductType.Text = nProductType.ToString();
				if (Request.Params["nProcessID"] != null)
					nProcessID = int.Parse(Request.Params["nProcessID"].ToString());
				txtProcessID.Text = nProcessID.ToString();
       
				//绑定数据到当前控件并读取合同的显示
				if (nConractID != 0)
				{
                    // Fails if the session has no sUserName, so the user must be signed in before
                    // this page loads.
                    txtReceiver.Text = Session["sUserName"].ToString();
					txtReceiptDate.Text = System.DateTime.Now.ToShortDateString();
					ContractsDetail drContracts;
					ParkingContractsDetail drPC;
					FitmentContractsDetail drFC;
					PrecedencyContractsDetail drPrc;
					// Each case sets txtProjectID, txtCompanyID and txtProductID and binds the
					// dropdowns; FillDocket and CalConvertAmount later parse txtProjectID, which
					// only these four cases fill.
					switch (nProductType)
					{
						case (int)EnumProductType.House:
							drContracts = new ContractsDB().GetContractsInfo(nConractID);
							nProjectID=drContracts.nProjectID;
							txtProjectID.Text = nProjectID.ToString();
							txtProductID.Text = drContracts.nHouseID.ToString();
                            
							// The company comes from the project, not the contract, and scopes the
							// fund types, pay methods and banks that ddlAllBind loads.
							nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
							txtCompanyID.Text=nCompanyID.ToString();
							ddlAllBind(nCompanyID, nProjectID);
							txtPayHouse.Text = drContracts.sHouseName;
							txtPayer.Text = drContracts.sCustomerName;
							txtsCurrencySystem.Text = drContracts.sCurrencySystemCode;
							break;
						case (int)EnumProductType.Parking:
							drPC = new ParkingContractsDB().GetParkingContractsInfo(nConractID);
							nProjectID=drPC.nProjectID;
							txtProjectID.Text = nProjectID.ToString();
							txtProductID.Text = drPC.nParkingID.ToString();
                            
							nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
							txtCompanyID.Text=nCompanyID.ToString();
							ddlAllBind(nCompanyID, nProjectID);
							// Parking contracts relabel the property field because it holds a
							// parking code instead of a house name.
							lblPayHouse.Text="交款车位";
							txtPayHouse.Text = drPC.sParkingCode;
							txtPayer.Text = drPC.sCustomerName;
							txtsCurrencySystem.Text = drPC.sCurrencySystemCode;
							break;
						case (int)EnumProductType.Fitment:
							drFC = new FitmentContractsDB().GetFitmentContractsInfo(nConractID);
							nProjectID=drFC.nProjectID;
							txtProjectID.Text = nProjectID.ToString();
							txtProductID.Text = drFC.nFitmentID.ToString();
                            
							nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
							txtCompanyID.Text=nCompanyID.ToString();
							ddlAllBind(nCompanyID, nProjectID);
							// A fitment contract carries no house or customer itself, so both come
							// from the house contract it points to through nContractID.
							txtPayHouse.Text = new ContractsDB().GetContractsInfo(drFC.nContractID).sHouseName;
							txtPayer.Text = new ContractsDB().GetContractsInfo(drFC.nContractID).sCustomerName;
							txtsCurrencySystem.Text =drFC.sCurrencySystem;
							break;
						case (int)EnumProductType.Precedency:
							drPrc = new PrecedencyContractsDB().GetPrecedencyContractsInfo(nConractID);
							nProjectID=drPrc.nProjectID;
							txtProjectID.Text = nProjectID.ToString();
							txtProductID.Text = drPrc.nHouseID.ToString();
                            
							nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
							txtCompanyID.Text=nCompanyID.ToString();
							ddlAllBind(nCompanyID, nProjectID);
							txtPayHouse.Text =new HousesDB().sGetHouseName(drPrc.nHouseID);
							txtPayer.Text = drPrc.sCustomerName;
							// Clearing first avoids two selected items; FindByText returns null
							// when no fund type has this text, and setting Selected then throws.
							ddlFundUsage.SelectedIndex = -1;
							ddlFundUsage.Items.FindByText("诚意金").Selected = true;

							txtsCurrencySystem.Text =drPrc.sCurrencySystem;
							break;
					}
					txtDateTime.Text = System.DateTime.Today.ToShortDateString();					
					//当由认购、签约页面过来的情况
					if (txtProcessID.Text != "0")
					{
						// Coming from a sale process, the amount defaults to what is still owed on
						// that process.
						ProcessEntryDetail drProcess = new ProcessDB().GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
						txtMoneyPayed.Text = drProcess.dlMoneyPayLeft.ToString();
						//设置收据费用类型
						int tempInt = 0;
						// Only operate ID 64 changes the fund usage; every other ID keeps the
						// dropdown as bound.
						switch (drProcess.nSystemOperateID)
						{
							case 64://此时不能认定为诚意金，需要再从合同拿一次以保险
								ddlFundUsage.SelectedIndex = -1;
								try
								{
									// Picks the item whose value equals the process's payment
									// type, e.g. nPaymentType 3 against values "1","3" selects
									// index 1; with no match the dropdown is enabled so the user
									// picks one.
									for (int i = 0; i < ddlFundUsage.Items.Count; i++)
									{
										if (drProcess.nPaymentType.ToString() == ddlFundUsage.Items[i].Value.ToString())
										{
											ddlFundUsage.SelectedIndex = i;
											tempInt = 1;
											break;
										}
									}
									if (tempInt == 0) ddlFundUsage.Enabled = true;
								}
								catch
								{ 
									// Any failure in the lookup also leaves the choice to the
									// user.
									ddlFundUsage.Enabled = true;
								}
								break;
						}
						// Runs after the amount is prefilled so both converted amounts reflect it.
						CalConvertAmount();
					}
					// Fills a default docket; in view mode it is overwritten by the stored docket
					// further down.
					FillDocket();
					//当是查看收据的情况时
					if (txtReceiptID.Text != "0")
					{
						// View mode: all entry fields are locked; only the receiving date stays
						// editable and confirm is hidden.
						lblHistoryStatus.Visible = true;
						txtHistoryStatus.Visible = true;
						txtPayHouse.Enabled = false;
						ddlFundUsage.Enabled = false;
						ddlPayMethod.Enabled = false;
						txtPayer.Enabled = false;
						ddlCurrencySystemPayed.Enabled = false;
						txtMoneyPayed.Enabled = false;
						ddlInBank.Enabled = false;
						ddlPayMethod.Enabled = false;
						txtOutBank.Enabled = false;
						ddlInAccount.Enabled = false;
						txtReceiver.Enabled = false;
						txtReceiptDate.Enabled = false;
						txtdtGetInDate.Enabled = true;
						ibtConfirm.Visible = false;
						ibtCancel.Visible = true;
						ibtCheck.Visible = true;
						// The dropdowns are already bound by ddlAllBind, so the stored values
						// below are matched against those lists.
						ReceiptsDetail dr = new ReceiptsDB().GetReceiptsInfo(int.Parse(txtReceiptID.Text));
						if (dr != null)
						{
							txtDateTime.Text = dr.dtCreateDate.ToShortDateString();
							if (dr.nPayedMannerID != 0)
							{
								ddlPayMethod.SelectedIndex = -1;
								// FindByValue returns null when the stored pay method is not in
								// the company's list, and the assignment then throws.
								ddlPayMethod.Items.FindByValue(dr.nPayedMannerID.ToString()).Selected = true;
							}
							ddlFundUsage.SelectedIndex = -1;
							// The whole stored sFundUsageIDs string is matched as one item value.
							ddlFundUsage.Items.FindByValue(dr.sFundUsageIDs).Selected = true;
							ddlCurrencySystemPayed.SelectedIndex = -1;
							// The currency is matched by code text because the dropdown's values
							// are record IDs.
							ddlCurrencySystemPayed.Items.FindByText(dr.sPayedCurrencySystemCode).Selected = true;
							txtMoneyPayed.Text = dr.dlMoneyPayed.ToString();
							// Recomputed after both the currency and amount are restored, since
							// both feed the conversion.
							CalConvertAmount();

							if (dr.nBankID != 0)
							{
								ddlInBank.SelectedIndex = -1;
								// The account list depends on the bank, so it is rebound before
								// the stored account is looked up by text.
								ddlInBank.Items.FindByValue(dr.nBankID.ToString()).Selected = true;
								InBankAccountBind();
							}
							if (dr.sAccountNo != null && dr.sAccountNo.Trim() != "")
							{
								ddlInAccount.SelectedIndex = -1;
								ddlInAccount.Items.FindByText(dr.sAccountNo).Selected = true;
							}
							txtHistoryStatus.Text = dr.sReceiptStatusName;
							// Only a receipt in Normal status can still be voided or checked.
							if (dr.nReceiptStatus == (int)EnumReceiptStatus.Normal)
							{
								ibtCancel.Visible = true;
								ibtCheck.Visible = true;
							}
							else
							{
								ibtCancel.Visible = false;
								ibtCheck.Visible = false;
							}
							// Replaces the docket FillDocket wrote above with the stored one.
							txtDocket.Text = dr.sDocket.ToString();
							txtPayer.Text = dr.sPayer;
							txtReceiver.Text = dr.sReceiver;
							txtRelationReceiptCode.Text = dr.sRelationReceiptCode;
							txtRemark.Text =dr.sRemark;
						}
					}
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the handlers before base.OnInit; CALDETEC_PageInit runs last,
		/// after the base init.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlFundUsage.SelectedIndexChanged += new System.EventHandler(this.ddlFundUsage_SelectedIndexChanged);
			this.ddlPayMethod.SelectedIndexChanged += new System.EventHandler(this.ddlPayMethod_SelectedIndexChanged);
			this.ddlCurrencySystemPayed.SelectedIndexChanged += new System.EventHandler(this.ddlCurrencySystemPayed_SelectedIndexChanged);
			this.txtMoneyPayed.TextChanged += new System.EventHandler(this.txtMoneyPayed_TextChanged);
			this.ddlInBank.SelectedIndexChanged += new System.EventHandler(this.ddlInBank_SelectedIndexChanged);
			this.ddlInAccount.SelectedIndexChanged += new System.EventHandler(this.ddlInAccount_SelectedIndexChanged);
			this.ibtConfirm.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConfirm_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.ibtCheck.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCheck_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Binds fund usage, payment currency, pay method, bank and account lists for one company
		/// and project; Page_Load calls it before selecting any item in them.
		/// </summary>
		private void ddlAllBind(int nCompanyID,int nProjectID)
		{
			//1.绑定费用类型
			FundTypesDetail[] arrFund=new FundTypesMng().rGetFundTypesInfo(nCompanyID);
            DataTable dtFund = ArraryToDataTable.rConvertArraryToDataTable(arrFund, typeof(FundTypesDetail));
			ddlFundUsage.DataTextField = "sFundTypeName";
			ddlFundUsage.DataValueField = "nFundTypeID";
			// With no fund types a single fallback item with value -1 is inserted before binding.
			if (dtFund == null) ddlFundUsage.Items.Insert(0, new ListItem("通用", "-1"));
			ddlFundUsage.DataSource = dtFund;
			ddlFundUsage.DataBind();
			//2.1绑定收付币
			CurrencySystemsDetail[] arrPro = new CurrencySystemsDB().rGetCurrencySystemsByProject(nProjectID);
            DataTable dtPro = ArraryToDataTable.rConvertArraryToDataTable(arrPro, typeof(CurrencySystemsDetail));
			ddlCurrencySystemPayed.DataTextField = "sCurrencySystemCode";
			ddlCurrencySystemPayed.DataValueField = "nID";
			ddlCurrencySystemPayed.DataSource = dtPro;
			ddlCurrencySystemPayed.DataBind();
			// No currency is preselected; a DropDownList then renders its first entry as chosen.
			ddlCurrencySystemPayed.SelectedIndex = -1;
			//3.1绑定付款方式
			PayedMannersDetail[] arrPM = new PayedMannersDB().GetPayedMannersInfo("*", "nCompanyID", "=" + nCompanyID.ToString());
            DataTable dtPM = ArraryToDataTable.rConvertArraryToDataTable(arrPM, typeof(PayedMannersDetail));
			ddlPayMethod.DataTextField = "sPayedMannerName";
			ddlPayMethod.DataValueField = "nPayedMannerID";
			ddlPayMethod.DataSource = dtPM;
			ddlPayMethod.DataBind();
			//4.1绑定收据银行
			BanksDetail[] arrBanks = new BanksDB().GetBanksInfo("*", "nCompanyID", "=" + nCompanyID.ToString() + "");
            DataTable dtBanks = ArraryToDataTable.rConvertArraryToDataTable(arrBanks, typeof(BanksDetail));
			ddlInBank.DataTextField = "sBankName";
			ddlInBank.DataValueField = "nBankID";
			ddlInBank.DataSource = dtBanks;
			ddlInBank.DataBind();
			// Accounts are bound for whichever bank is now first, so the two lists agree.
			InBankAccountBind();
			// Called last because it inserts or removes blank first entries in the bank and
			// account lists just bound.
			PayMethodSelect();
		}

		/// <summary>
		/// Rebinds the accounts whenever the bank changes, so the account list always belongs to
		/// the shown bank.
		/// </summary>
		private void ddlInBank_SelectedIndexChanged(object sender, System.EventArgs e)//根据银行确定账户
		{
			InBankAccountBind();
		}

		private void ddlInAccount_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Loads the accounts of the selected bank; does nothing when the bank list is empty.
		/// </summary>
		private void InBankAccountBind()
		{
			
			if (ddlInBank.SelectedItem != null)
			{
				//绑定银行账户
				int nBankID = int.Parse(ddlInBank.SelectedItem.Value);
				BankAccountsDetail[] arrBa = new BankAccountsDB().GetBankAccountsInfo("*", "nBankID", "=" + nBankID.ToString());
                DataTable dtBA = ArraryToDataTable.rConvertArraryToDataTable(arrBa, typeof(BankAccountsDetail));
				ddlInAccount.DataTextField = "sBankAccountCode";
				ddlInAccount.DataValueField = "nBankAccountID";
				ddlInAccount.DataSource = dtBA;
				ddlInAccount.DataBind();
			}
		}
		private void InBankAccountSelect()
		{
			if (ddlInAccount.SelectedItem != null)
			{
				int nBankAccountID = int.Parse(ddlInAccount.SelectedItem.Value);
				BankAccountsDetail drBA = new BankAccountsDB().GetBankAccountsInfo(nBankAccountID);
			}
		}
		/// <summary>
		/// Returns to the payment list, passing the contract and product type when the contract ID
		/// parses to non-zero.
		/// </summary>
		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nContractID = 0;
			try
			{
				// A non-numeric value leaves 0 and leads to the plain list redirect.
				nContractID = int.Parse(txtContractID.Text);
			}
			catch
			{
            }

            if (nContractID != 0)
            {
                Response.Redirect("PaymentOperate.aspx?nContractID=" + nContractID + "&nProductType=" + txtProductType.Text);
                //返回时，用户希望的效果每次刷新；但不能刷新，因为客户资料查询的条件是subForm，无法刷新，也不能重新查询，否则被查询的客户为查询前的客户。

            }
            else
                Response.Redirect("PaymentOperate.aspx");
            
			
			
		}

        /// <summary>
        /// Saves the receipt from the form, then returns to the payment list.
        /// </summary>
        private void ibtConfirm_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            int nContractID = 0;
            try
            {
                nContractID = int.Parse(txtContractID.Text);
            }
            catch
            {
            }

            // Saves only when the posted counter exceeds the session counter, then raises the
            // session counter. E.g. session 1, post 2: saved, session becomes 2; reposting 2 is
            // not greater, so nothing is saved and the code just redirects.
            if (Convert.ToInt32(Request.Form["FormSubmit"]) > (int)Session["FormSubmit"])
            {
                Session["FormSubmit"] = (int)Session["FormSubmit"] + 1;
                //为收据赋值
                ReceiptsDetail drReceipts = new ReceiptsDetail();
                drReceipts.dlMoneyPayed = decimal.Parse(txtMoneyPayed.Text);
                drReceipts.dtCreateDate = System.DateTime.Today;
                drReceipts.dtReceiptDate = System.DateTime.Parse(txtReceiptDate.Text);
                drReceipts.nPayedMannerID = int.Parse(ddlPayMethod.SelectedItem.Value);
                drReceipts.nProductID = int.Parse(txtProductID.Text);
                drReceipts.nProductType = int.Parse(txtProductType.Text);
                drReceipts.nProjectID = int.Parse(txtProjectID.Text);
                drReceipts.nReceiptBookID = -1;
                drReceipts.nUserID = int.Parse(Session["nUserID"].ToString());
                drReceipts.sDocket = txtDocket.Text;
                drReceipts.sFundUsageIDs = ddlFundUsage.SelectedItem.Value;
                drReceipts.sFundUsageNames = ddlFundUsage.SelectedItem.Text;
                drReceipts.sPayedCurrencySystemCode = ddlCurrencySystemPayed.SelectedItem.Text;
                drReceipts.sPayer = txtPayer.Text;
                drReceipts.sReceiptCode = "-1";
                drReceipts.sReceiver = txtReceiver.Text;
                drReceipts.sRelationReceiptCode = txtRelationReceiptCode.Text;
                drReceipts.sRemark = txtRemark.Text;
                drReceipts.nReceiptStatus = 1;
				//各种汇率
                try
                {
                    int nCompanyID = int.Parse(txtCompanyID.Text);
                    // Rates are looked up by company and paid currency code, with single quotes
                    // doubled for the SQL literal; an empty result makes [0] throw, which the
                    // catch below reports.
                    CurrencySystemsDetail[] arrCurrencySystemsDetail = new CurrencySystemsDB().GetCurrencySystemsInfo(new string[] { "*" }, new string[] { "nCompanyID", "sCurrencySystemCode" }, new string[] { "=" + nCompanyID.ToString(), "='" + drReceipts.sPayedCurrencySystemCode.Replace("'", "''") + "'" });
                    drReceipts.dlInExchangeRate = arrCurrencySystemsDetail[0].dlInExchangeRate;
                    drReceipts.dlOutExchangeRate = arrCurrencySystemsDetail[0].dlOutExchangeRate;
                    // Uses the local amount computed by CalConvertAmount; empty or non-numeric
                    // text aborts the save here with the exchange-rate alert.
                    drReceipts.dlConvertAmount = decimal.Parse(txtConvertAmount_L.Text);
                    drReceipts.nContractID = int.Parse(txtContractID.Text);
                }
                catch
                {
                    // Returns without redirecting, so the user stays on the form.
                    Response.Write("<script language= javascript>alert('汇率换算错误！');</script>");
                    return;
                }
                // Bank and account are recorded only for methods other than 现金 and 减免; a parse
                // failure leaves them at their defaults.
                if (ddlPayMethod.SelectedItem.Text != "现金" && ddlPayMethod.SelectedItem.Text != "减免")
                {
                    try
                    {
                        drReceipts.nBankID = int.Parse(ddlInBank.SelectedItem.Value);
                        drReceipts.sAccountNo = ddlInAccount.SelectedItem.Text;
                    }
                    catch
                    {
                    }
                }
                // The receiving date follows the same rule; unparsable text leaves it at its
                // default.
                if (ddlPayMethod.SelectedItem.Text != "现金" && ddlPayMethod.SelectedItem.Text != "减免")
                {
                    try
                    {
                        drReceipts.dtGetInDate = System.DateTime.Parse(txtdtGetInDate.Text);
                    }
                    catch
                    {
                    }
                }
                int n = 0;
                // A standalone payment goes through nPayment; a payment from a sale process uses
                // nPaymentForProcess and then CheckContractStatus, which runs whatever n is.
                if (txtProcessID.Text == "0") n = new FinancialMng().nPayment(drReceipts,int.Parse(txtContractID.Text), rOperatorDetail);
                else//由签约、认购环节过来的
                {
                    n = new FinancialMng().nPaymentForProcess(drReceipts, int.Parse(txtContractID.Text), int.Parse(txtProcessID.Text), rOperatorDetail);
                    CheckContractStatus();
                }


                // A negative result is an error code whose text is read from the error table;
                // returning keeps the user on the page.
                if (n < 0)//如果未操作成功显示错误原因
                {
                    ErrorInformationsDetail ErrInfo = new ErrorInformationsDB().GetErrorInformationsInfo(n);
                    if (ErrInfo != null)
                    {
                        string strErr = "<script language= javascript>alert('操作数据库错误：" + ErrInfo.sErrorDescription + "');</script>";
                        Response.Write(strErr);
                    }
                    return;
                }
            }
            //关闭时链接
            if (nContractID != 0)
            {
                // Reached after a successful save and also when the counter check above skipped
                // the save.
                Response.Redirect("PaymentOperate.aspx?nContractID=" + nContractID + "&nProductType=" + txtProductType.Text);
                //返回时，用户希望的效果每次刷新；但不能刷新，因为客户资料查询的条件是subForm，无法刷新，也不能重新查询，否则被查询的客户为查询前的客户。
            }
            else
                Response.Redirect("PaymentOperate.aspx");
        }

        /// <summary>
        /// Re-applies the bank and account rules whenever the pay method changes.
        /// </summary>
        private void ddlPayMethod_SelectedIndexChanged(object sender, System.EventArgs e)//选择付款方式
		{
			PayMethodSelect();
		}
		/// <summary>
		/// For 现金 or 减免 it locks bank, account and outside bank and puts a blank first entry in
		/// each list; for other methods it unlocks them and removes that blank.
		/// </summary>
		private void PayMethodSelect() //设置付款方式选择后对应银行账户的处理
		{
			if (ddlPayMethod.SelectedItem != null)
			{
				if (ddlPayMethod.SelectedItem.Text == "现金" || ddlPayMethod.SelectedItem.Text == "减免")
				{
					ddlInBank.Enabled = false;
					lbldtGetInDate.Visible = false;
					txtdtGetInDate.Visible = false;
					try
					{
						// The blank is inserted only when the first entry is not already blank, so
						// repeated calls never stack blanks; an empty list throws on Items[0] and
						// the catch skips it.
						if (ddlInBank.Items[0].Text != "")
						{
							ddlInBank.Items.Insert(0, "");
							ddlInBank.SelectedIndex = 0;
						}
					}
					catch
					{
					}
					ddlInAccount.Enabled = false;
					try
					{
						if (ddlInAccount.Items[0].Text != "")
						{
							ddlInAccount.Items.Insert(0, "");
							ddlInAccount.SelectedIndex = 0;
						}
					}
					catch
					{
					}
					txtOutBank.Enabled = false;//外部银行
				}
				else
				{
					lbldtGetInDate.Visible = true;
					txtdtGetInDate.Visible = true;
					ddlInBank.Enabled = true;
					ddlInAccount.Enabled = true;
					txtOutBank.Enabled = true;
					try
					{
						// Removes only a leading blank and then selects the first real entry.
						if (ddlInBank.Items[0].Text == "")
						{
							ddlInBank.Items.RemoveAt(0);
							ddlInBank.SelectedIndex = 0;
						}
					}
					catch
					{
					}
					try
					{
						if (ddlInAccount.Items[0].Text == "")
						{
							ddlInAccount.Items.RemoveAt(0);
							ddlInAccount.SelectedIndex = 0;
						}
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Asks ContractsMng to cancel the contract's special status after a process payment;
		/// returns 0 when that call returns 0, otherwise -1, after showing any error text for a
		/// negative code.
		/// </summary>
		private int CheckContractStatus()
		{
			CALDETEC.Common.Data.OperatorDetail drOper = rOperatorDetail;

			int nContractID = int.Parse(txtContractID.Text);
			int nProductType = int.Parse(txtProductType.Text);
			int n = new ContractsMng().nCancelSpecialStatusContract(nContractID, nProductType, drOper);
			if (n < 0)
			{
				ErrorInformationsDetail ErrInfo = new ErrorInformationsDB().GetErrorInformationsInfo(n);
				if (ErrInfo != null)
				{
					string strErr = "<script language= javascript>alert('操作数据库错误：" + ErrInfo.sErrorDescription + "');</script>";
					Response.Write(strErr);
				}
			}
			if (n == 0) return 0; else return -1;
		}


		/// <summary>
		/// Fills both converted amounts: paid amount times the paid-to-contract-currency rate, and
		/// times the rate into the project's first currency. E.g. 1000 paid at rate 0.5 gives 500.
		/// Any failure (empty amount, no currency selected, no project currency) leaves both boxes
		/// unchanged.
		/// </summary>
		private void CalConvertAmount()
		{
			try
			{
				int nProjectID = int.Parse(txtProjectID.Text);
				string sCurrencySystemEx = txtsCurrencySystem.Text;
				CurrencySystemsDetail[] arrProCur = new CurrencySystemsDB().rGetCurrencySystemsByProject(nProjectID);
				// The first currency bound to the project is used as the local currency.
				string sCurrencySystemLocal = arrProCur[0].sCurrencySystemCode;
				string sCurrencySystemPayed = ddlCurrencySystemPayed.SelectedItem.Text;
				decimal dlAmountPayed = decimal.Parse(txtMoneyPayed.Text);
				RealtyProjectsDetail rp = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
				int nCompanyID = rp.nCompanyID;
				decimal dlExchangeRate = new CurrencySystemsDB().dlExchangeRateTransfer(sCurrencySystemPayed, sCurrencySystemEx, nCompanyID);
				txtConvertAmount_C.Text = (dlAmountPayed * dlExchangeRate).ToString();
				dlExchangeRate = new CurrencySystemsDB().dlExchangeRateTransfer(sCurrencySystemPayed, sCurrencySystemLocal, nCompanyID);
				txtConvertAmount_L.Text = (dlAmountPayed * dlExchangeRate).ToString();
				 
			}
			catch
			{
			}
		}
		/// <summary>
		/// Recomputes both amounts when the paid currency changes.
		/// </summary>
		private void ddlCurrencySystemPayed_SelectedIndexChanged(object sender, System.EventArgs e)//选择结算币时计算合同币和本币对应的金额
		{
			CalConvertAmount();
		}

		/// <summary>
		/// Recomputes both amounts when the paid amount changes.
		/// </summary>
		private void txtMoneyPayed_TextChanged(object sender, System.EventArgs e)//改变交款额时计算合同币和本币对应的金额
		{
			CalConvertAmount();
		}

		/// <summary>
		/// Rebuilds the docket text when the fund usage changes.
		/// </summary>
		private void ddlFundUsage_SelectedIndexChanged(object sender, System.EventArgs e)//改变费用类型时
		{
			FillDocket();
		}
		/// <summary>
		/// Builds the docket from a fixed prefix, the project name, the property text and a fixed
		/// suffix; the selected fund usage does not enter it, so any hand edits are replaced.
		/// </summary>
		private void FillDocket()
		{
			int nProjectID = int.Parse(txtProjectID.Text);
			string sProjectName = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).sProjectName;
			txtDocket.Text =  "退" + sProjectName + txtPayHouse.Text + "面积补差款";
		}

		/// <summary>
		/// Voids the shown receipt through FinancialMng, logs the attempt and returns to the
		/// payment list; failures show an alert and keep the user here.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)//作废
		{
			int n = 0;
			try
			{
				// A non-numeric receipt ID or a thrown error ends in the generic void-failure
				// alert.
				n = new FinancialMng().nReceiptCancel(int.Parse(txtReceiptID.Text), rOperatorDetail);
				TraceDebug.nWriteLog(0, "收据查看", "ibtCancel_Click作废－new ReceiptsDB().nModifyStatus", "条件为nReceiptID＝" + txtReceiptID.Text);
			}
			catch
			{
				Response.Write("<script language= javascript>alert('系统错误：作废失败！');</script>");
				return;
			}
			// A negative result is an error code looked up for its description.
			if (n < 0)
			{
				ErrorInformationsDetail drInfo = new ErrorInformationsDB().GetErrorInformationsInfo(n);
				if (drInfo != null) Response.Write("<script language= javascript>alert('系统错误：" + drInfo.sErrorDescription + "');</script>");
				return;
			}
			//关闭时链接
			int nContractID = 0;
			try
			{
				nContractID = int.Parse(txtContractID.Text);
			}
			catch
			{
			}
			// Logs the redirect target before leaving the page.
			TraceDebug.nWriteLog(0, "收据查看", "ibtCancel_Click作废", "关闭时链接为PaymentOperate.aspx?nContractID=" + nContractID + "&nProductType=" + txtProductType.Text + "");
			if (nContractID != 0)
			{
				Response.Redirect("PaymentOperate.aspx?nContractID=" + nContractID + "&nProductType=" + txtProductType.Text);
                //返回时，用户希望的效果每次刷新；但不能刷新，因为客户资料查询的条件是subForm，无法刷新，也不能重新查询，否则被查询的客户为查询前的客户。
			}
			else
			{
				Response.Redirect("PaymentOperate.aspx");
			}
		}

		/// <summary>
		/// Runs two adjustments: the process payment tied to this receipt, then the process
		/// payments for the whole contract and product type. Any exception is only logged; no
		/// message or redirect follows.
		/// </summary>
		private void ibtCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)//校验
		{
			try
			{
				CALDETEC.Common.Data.OperatorDetail drOper = rOperatorDetail;

				int nReceiptID = int.Parse(txtReceiptID.Text);
				int n = new FinancialMng().nAdjustProcessPaymentByReceipt(nReceiptID, drOper);

				int nContractID = int.Parse(txtContractID.Text);
				int nProductType = int.Parse(txtProductType.Text);
				// The second result replaces the first, and neither is checked.
				n = new ProcessDB().nAdjustProcessPayment(nContractID, nProductType);
			}
			catch
			{
				TraceDebug.nWriteLog(0, "收据", "ibtCheck_Click 收据校验错误");
			}
		}
	}
}
