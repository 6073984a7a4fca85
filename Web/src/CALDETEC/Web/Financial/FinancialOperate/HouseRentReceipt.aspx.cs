/*
 * Issues, shows, voids and edits a payment receipt for a house rent contract. Page_Load reads the
 * receipt, contract and process ids from the request. On first load it fills the dropdowns through
 * ddlAllBind, prefills payer, house, amount due and docket, and shows an existing receipt through
 * vDisplayReceipt. Hidden text boxes carry those ids and the fixed product type across postbacks,
 * and every button handler reads them back from there. Confirming builds a ReceiptsDetail from the
 * form, checks the code's uniqueness and exchange rate, posts it against the process through
 * FinancialMng, runs CheckContractStatus and redirects to HouseRentPaymentOperate.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// HouseRentReceipt 的摘要说明。
	/// </summary>
	public class HouseRentReceipt : CALDETEC.Web.PageBase
	{
		/// <summary>
		/// Holds the receipt id from the request; "0" means a new receipt, which switches
		/// Page_Load, vDisplayReceipt and CheckRecieptCode between create and edit behaviour.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtReceiptID;
		protected System.Web.UI.WebControls.TextBox txtProductID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		/// <summary>
		/// Always holds 5, set in Page_Load, and is passed to the business calls and to the
		/// redirect query string.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProductType;
		protected System.Web.UI.WebControls.TextBox txtExchangeProductID;
		/// <summary>
		/// "0" means no payment process was given; ibtConfirm_Click then saves nothing and only
		/// redirects.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.Label lblReceiptBookCode;
		protected System.Web.UI.WebControls.DropDownList ddlReceiptBookCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvddlReceiptBookCode;
		protected System.Web.UI.WebControls.Label lblReceiptCode;
		protected System.Web.UI.WebControls.TextBox txtReceiptCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator6;
		/// <summary>
		/// Its minimum, maximum and message are rewritten by SetReceiptCodeRang from the selected
		/// receipt book's begin and end codes.
		/// </summary>
		protected System.Web.UI.WebControls.RangeValidator rgvReceiptCode;
		protected System.Web.UI.WebControls.Label lblExchangeHouse;
		protected System.Web.UI.WebControls.TextBox txtExchangeHouse;
		protected System.Web.UI.WebControls.Label lblHistoryStatus;
		protected System.Web.UI.WebControls.TextBox txtHistoryStatus;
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
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.Label lbltDocket;
		protected System.Web.UI.WebControls.TextBox txtDocket;
		protected System.Web.UI.WebControls.Label lblPayMethod;
		protected System.Web.UI.WebControls.DropDownList ddlPayMethod;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.Label lblCurrencySystemPayed;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystemPayed;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.Label lblMoneyPayed;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayed;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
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
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.Label lblInAccount;
		protected System.Web.UI.WebControls.DropDownList ddlInAccount;
		protected System.Web.UI.WebControls.Label lblPosFee;
		protected System.Web.UI.WebControls.TextBox txtPosFee;
		protected System.Web.UI.WebControls.Label lbldtGetInDate;
		protected System.Web.UI.WebControls.TextBox txtdtGetInDate;
		protected System.Web.UI.WebControls.RangeValidator rgvdtGetInDate;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton ibtConfirm;
		protected System.Web.UI.WebControls.ImageButton ibtModify;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.WebControls.TextBox txtRentExpense;
		protected System.Web.UI.WebControls.ImageButton ibtCheck;
		/// <summary>
		/// Holds the selected book's prefix, which GetRecieptCode passes on when asking for the
		/// next code.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPrefixCode;
	
		/// <summary>
		/// The ids are parsed on every request, postbacks included, so a non-numeric query value
		/// throws here before any handler runs.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//Put user code to initialize the page here
			ibtCancel.Attributes["OnClick"] = "javascript:return confirm('确认作废？');";
			ibtConfirm.Attributes["OnClick"] = "javascript:return confirm('确认操作？');";
			ibtModify.Attributes["OnClick"] = "javascript:return confirm('确认修改？');";

			// Seeds the per-session counter that ibtConfirm_Click compares with the posted
			// FormSubmit field to skip repeated submits.
			if(!IsPostBack)
				Session["FormSubmit"] = 1;
			int nReceiptID = 0;
			if(Request.Params["nReceiptID"] != null)
				nReceiptID = int.Parse(Request.Params["nReceiptID"].ToString());
			this.txtReceiptID.Text = nReceiptID.ToString();

			int nContractID = 0;
			if(Request.Params["nContractID"] != null)
				nContractID = int.Parse(Request.Params["nContractID"].ToString());
			this.txtContractID.Text = nContractID.ToString();

			//产权式酒店款
			int nProductType = 5;
			this.txtProductType.Text = nProductType.ToString();
			
			int nProcessID = 0;
			if(Request.Params["nProcessID"] != null)
				nProcessID =  int.Parse(Request.Params["nProcessID"].ToString());
			this.txtProcessID.Text = nProcessID.ToString();

			int nCompanyID = 0;
			int nProjectID = 0;
			// Prefilling only happens on the first request and only when a contract is known; on
			// postback the controls keep their posted values.
			if(!IsPostBack && nContractID != 0)
			{
				//合同但前进度信息
				txtReceiver.Text = Session["sUserName"].ToString();
				txtReceiptDate.Text = System.DateTime.Now.ToShortDateString();
				txtRentExpense.Text = "";
				Common.Data.HouseRentContractDetail retContracts = new DataAccess.HouseRentContractDB().GetHouseRentContractInfo(nContractID);
				nProjectID = retContracts.nProjectID;
				this.txtProjectID.Text = nProjectID.ToString();
				// A new receipt is always saved with product id -1.
				this.txtProductID.Text = "-1";
                
				nCompanyID = new DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
				this.txtCompanyID.Text = nCompanyID.ToString();
				// Must run before the process block below, which selects items in the currency and
				// fund usage lists this call fills.
				ddlAllBind(nCompanyID,nProjectID);
                
				txtPayHouse.Text = retContracts.sHouseName;
				txtPayer.Text = retContracts.sCustomerName;
				txtsCurrencySystem.Text = retContracts.sCurrencySystemCode;
				txtDateTime.Text = System.DateTime.Today.ToShortDateString();
				if(txtProcessID.Text != "0")
				{//当日应收款
					CALDETEC.Common.Data.HouseRentProcessDetail rProcess = new DataAccess.HouseRentProcessDB().GetHouseRentProcessInfo( int.Parse(this.txtProcessID.Text));
					// The amount defaults to what is still unpaid on the process, and its item
					// name goes into txtRentExpense, which FillDocket appends to the docket.
					txtMoneyPayed.Text = rProcess.dlMoneyPayLeft.ToString("n2",nfi);
					txtRentExpense.Text = rProcess.sItemName;
					ddlSelected(ddlCurrencySystemPayed,rProcess.sCurrencySystemCode,1);
					ddlFundUsage.SelectedIndex = -1;
					try
					{
						// FindByText returns null when the list has no such item, and the
						// resulting exception is swallowed, leaving no fund usage selected.
						ddlFundUsage.Items.FindByText("房款").Selected = true;
					}
					catch
					{}
					CalConvertAmount();
				}
				// FillDocket runs before vDisplayReceipt, so for an existing receipt the stored
				// docket overwrites the generated one.
				FillDocket();
				if(this.txtReceiptID.Text != "0")
					vDisplayReceipt();

			}
			// For a new receipt this runs on every request, postbacks included, so the code box is
			// refilled with the book's next free code each time.
			if(this.txtReceiptID.Text == "0" && ddlReceiptBookCode.SelectedIndex >=0)
				this.txtReceiptCode.Text = GetRecieptCode(int.Parse(this.ddlReceiptBookCode.SelectedItem.Value));
			//产权式临时不支持收据校验
			ibtModify.Visible = false;

		}


		#region OnDisplay
		/// <summary>
		/// Locks every payment field of a saved receipt but leaves the get-in date editable. It
		/// then copies the stored values into the form, selecting list items by value or text.
		/// FindByValue or FindByText returning null throws, except in the receipt-book block, which
		/// swallows it.
		/// </summary>
		private void vDisplayReceipt()
		{
			lblHistoryStatus.Visible = true;
			txtHistoryStatus.Visible = true;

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
			this.txtReceiptDate.Enabled = false;

			this.txtdtGetInDate.Enabled = true;

			ibtConfirm.Visible = false;
			ibtCancel.Visible = true;	
			ibtCheck.Visible = true;
			ibtModify.Visible = true;
		
			//通用款项决定付款费率，账号
			//否则决定于分户款项
			int nReceipt = int.Parse(this.txtReceiptID.Text);
			CALDETEC.Common.Data.ReceiptsDetail retReceipt = new CALDETEC.DataAccess.ReceiptsDB().GetReceiptsInfo(nReceipt);
			if(retReceipt != null)
			{				
				txtDateTime.Text = retReceipt.dtCreateDate.ToShortDateString();

				//付款方式
				if(retReceipt.nPayedMannerID != 0)
				{
					ddlPayMethod.SelectedIndex = -1;
					ddlPayMethod.Items.FindByValue(retReceipt.nPayedMannerID.ToString()).Selected = true;
				}

				//资金用途
				ddlFundUsage.SelectedIndex = -1;
				ddlFundUsage.Items.FindByValue(retReceipt.sFundUsageIDs).Selected = true;
				
				//折算折算
				ddlCurrencySystemPayed.SelectedIndex  =-1;
				ddlCurrencySystemPayed.Items.FindByText(retReceipt.sPayedCurrencySystemCode ).Selected = true;
				txtMoneyPayed.Text = retReceipt.dlMoneyPayed.ToString("n2",nfi);
				// Recomputes both converted amounts from the stored currency and amount rather
				// than reading saved converted values.
				CalConvertAmount();

				//付入银行账户
				if(retReceipt.nBankID != 0)
				{
					ddlInBank.SelectedIndex = -1;
					ddlInBank.Items.FindByValue(retReceipt.nBankID.ToString()).Selected = true;
					// The account list depends on the bank, so it is rebound before the stored
					// account number is looked up by text.
					InBankAccountBind();
				}
				if(retReceipt.sAccountNo != null && retReceipt.sAccountNo.Trim() != "")
				{
					ddlInAccount.SelectedIndex = -1;
					ddlInAccount.Items.FindByText(retReceipt.sAccountNo).Selected = true;
				}				

				try
				{
					ddlReceiptBookCode.SelectedIndex = -1;
					ddlReceiptBookCode.Items.FindByValue(retReceipt.nReceiptBookID.ToString()).Selected = true;
					SetReceiptCodeRang();
				}
				catch
				{}

				//收据状况
				txtHistoryStatus.Text = retReceipt.sReceiptStatusName;
				// Only status 1 keeps the void and check buttons; any other status hides both.
				if(retReceipt.nReceiptStatus == 1)
				{
					ibtCancel.Visible = true;
					ibtCheck.Visible = true;
				}
				else
				{
					ibtCancel.Visible = false;
					ibtCheck.Visible = false;
				}

				txtDocket.Text = retReceipt.sDocket.ToString();
				txtPayer.Text = retReceipt.sPayer;
				txtReceiptCode.Text = retReceipt.sReceiptCode;
				txtReceiver.Text = retReceipt.sReceiver;
				txtRelationReceiptCode.Text = retReceipt.sRelationReceiptCode;
				txtRemark.Text = retReceipt.sRemark;
				txtReceiptDate.Text = retReceipt.dtReceiptDate.ToShortDateString();
				txtPosFeeRate.Text = retReceipt.dlPosFeeRate.ToString();
				txtPosFee.Text =retReceipt.dlPosFee.ToString();
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the button click handlers and Page_Load before the base class
		/// raises Init.
		/// </summary>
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

			this.ibtConfirm.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConfirm_Click);
			this.ibtModify.Click += new System.Web.UI.ImageClickEventHandler(this.ibtModify_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region user function
		//设置下拉菜单的默认值
		private void ddlSelected(DropDownList ddlObject,string sValue,int nMode)
		{
			if(sValue != "")
			{//nMode: 0 value;1 text
				// nMode 0 matches on item value, any other value on item text. An empty sValue
				// leaves the current selection alone. A value with no match clears the selection
				// and selects nothing.
				ddlObject.SelectedIndex = -1;
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(nMode==0)
					{
						if(sValue==ddlObject.Items[i].Value.ToString())
						{
							ddlObject.Items[i].Selected = true;
							break;
						}
					}
					else
					{
						if(sValue==ddlObject.Items[i].Text.ToString())
						{
							ddlObject.Items[i].Selected = true;
							break;
						}
					}
				}
			}
		}
		#region 下拉列表
		/// <summary>
		/// Binds the receipt books, fund usages, project currencies, pay methods, banks and bank
		/// accounts for the company and project. SetReceiptCodeRang reads the first bound book, and
		/// InBankAccountBind needs the bank list bound first.
		/// </summary>
		private void ddlAllBind(int nCompanyID,int nProjectID)
		{
			//收据本
			CALDETEC.Common.Data.ReceiptBooksDetail[] rBook = (new CALDETEC.DataAccess.ReceiptBooksDB()).GetReceiptBooksInfo("*","nCompanyID","="+nCompanyID.ToString());
			System.Data.DataTable dt = Common.ArraryToDataTable.rConvertArraryToDataTable(rBook,typeof(CALDETEC.Common.Data.ReceiptBooksDetail));
			ddlReceiptBookCode.DataTextField = "sBookCode";
			ddlReceiptBookCode.DataValueField = "nReceiptBookID";
			ddlReceiptBookCode.DataSource = dt;
			ddlReceiptBookCode.DataBind();
			SetReceiptCodeRang();

			//资金用途,通用        		
			CALDETEC.Common.Data.FundTypesDetail[] fundType= new CALDETEC.BusinessRules.FundTypesMng().rGetFundTypesInfo(nCompanyID);
			System.Data.DataTable dtFund = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(fundType,typeof(CALDETEC.Common.Data.FundTypesDetail));
			ddlFundUsage.DataTextField = "sFundTypeName";
			ddlFundUsage.DataValueField = "nFundTypeID";
			// Both rows are inserted at index 0, so the blank row ends up first and "通用" with id
			// -1 second, ahead of the company's fund types.
			DataRow dr = dtFund.NewRow();
			dr["sFundTypeName"] = "通用";
			dr["nFundTypeID"] = "-1";
			dtFund.Rows.InsertAt(dr,0);
			dr = dtFund.NewRow();
			dr["sFundTypeName"] = "";
			dr["nFundTypeID"] = "";
			dtFund.Rows.InsertAt(dr,0);
			ddlFundUsage.DataSource = dtFund;
			ddlFundUsage.DataBind();
		
			//现交币种
			CALDETEC.Common.Data.CurrencySystemsDetail [] allCurrencySystem = new CALDETEC.DataAccess.CurrencySystemsDB().rGetCurrencySystemsByProject(nProjectID);
			System.Data.DataTable dtCurrencySystem = Common.ArraryToDataTable.rConvertArraryToDataTable(allCurrencySystem,typeof(CALDETEC.Common.Data.CurrencySystemsDetail));

			ddlCurrencySystemPayed.DataTextField = "sCurrencySystemCode";
			ddlCurrencySystemPayed.DataValueField = "nID";
			ddlCurrencySystemPayed.DataSource = dtCurrencySystem;
			ddlCurrencySystemPayed.DataBind();
			ddlCurrencySystemPayed.SelectedIndex = -1;


			//付款方式:现金 支票 进账单 银行进账单 
			CALDETEC.Common.Data.PayedMannersDetail[] payMethod = (new CALDETEC.DataAccess.PayedMannersDB()).GetPayedMannersInfo("*","nCompanyID","="+nCompanyID.ToString());
			System.Data.DataTable dtPayMethod = Common.ArraryToDataTable.rConvertArraryToDataTable(payMethod,typeof(CALDETEC.Common.Data.PayedMannersDetail));
			ddlPayMethod.DataTextField = "sPayedMannerName";
			ddlPayMethod.DataValueField = "nPayedMannerID";
			ddlPayMethod.DataSource = dtPayMethod;
			ddlPayMethod.DataBind();

			//进入款银行
			CALDETEC.Common.Data.BanksDetail[] inBank = (new CALDETEC.DataAccess.BanksDB()).GetBanksInfo("*","nCompanyID","="+nCompanyID.ToString());
			System.Data.DataTable dtInBank = Common.ArraryToDataTable.rConvertArraryToDataTable(inBank,typeof(CALDETEC.Common.Data.BanksDetail));
			ddlInBank.DataTextField = "sBankName";
			ddlInBank.DataValueField = "nBankID";
			ddlInBank.DataSource = dtInBank;
			ddlInBank.DataBind();
			//进入款账户
			InBankAccountBind();
			
			// Runs last because for "现金" or "减免" it inserts blank first items into the bank and
			// account lists that were just bound.
			PayMethodSelect();
		}
		private void ddlInBank_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InBankAccountBind();
		}
		private void ddlInAccount_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		//进入款账户
		private void InBankAccountBind()
		{
			// With no bank selected the account list keeps its previous items.
			if(ddlInBank.SelectedItem != null)
			{
				int nInBank = int.Parse(ddlInBank.SelectedItem.Value);
				CALDETEC.Common.Data.BankAccountsDetail[] inBankAccount = (new CALDETEC.DataAccess.BankAccountsDB()).GetBankAccountsInfo("*","nBankID","="+nInBank.ToString());
				System.Data.DataTable dtInBankAccount = Common.ArraryToDataTable.rConvertArraryToDataTable(inBankAccount,typeof(CALDETEC.Common.Data.BankAccountsDetail));
				ddlInAccount.DataTextField = "sBankAccountCode";
				ddlInAccount.DataValueField = "nBankAccountID";
				ddlInAccount.DataSource = dtInBankAccount;
				ddlInAccount.DataBind();
			}
		}
		/// <summary>
		/// POS fee is the account's rate times the entered amount; for example, rate 0.01 and
		/// amount 2000 give 20.00.
		/// </summary>
		private void InBankAccountSelect()
		{
			if(ddlInAccount.SelectedItem != null)
			{
				int nInBankAccountID = int.Parse(ddlInAccount.SelectedItem.Value);
				CALDETEC.Common.Data.BankAccountsDetail retAccount = (new CALDETEC.DataAccess.BankAccountsDB()).GetBankAccountsInfo(nInBankAccountID);
				txtPosFeeRate.Text = retAccount.dlPosRate.ToString();
				txtPosFee.Text = (retAccount.dlPosRate * decimal.Parse(txtMoneyPayed.Text)).ToString();
			}
		}

		#endregion
		#endregion

		#region User handle func
		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nContractID = 0;
			try{nContractID = int.Parse(this.txtContractID.Text);}
			catch{}
			// Returns to the payment list for the same contract and product type when the contract
			// id parses to a nonzero value.
			if(nContractID != 0)
				Response.Redirect("HouseRentPaymentOperate.aspx?nContractID=" + nContractID+ "&nProductType=" + this.txtProductType.Text);
			else
				Response.Redirect("HouseRentPaymentOperate.aspx");
		}
		//confirm
		private void ibtConfirm_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nContractID = 0;
			try{nContractID = int.Parse(this.txtContractID.Text);}
			catch{}
			// Example: the session counter is 1 and the form posts 2, so the receipt is processed
			// and the counter becomes 2. A resubmit that posts 2 again fails 2 > 2 and only
			// redirects.
			if(System.Convert.ToInt32(Request.Form["FormSubmit"]) > (int)Session["FormSubmit"])
			{
				Session["FormSubmit"] = (int)Session["FormSubmit"] +1;
				CALDETEC.Common.Data.ReceiptsDetail retReceipt = new CALDETEC.Common.Data.ReceiptsDetail();
				retReceipt.dlMoneyPayed = decimal.Parse(txtMoneyPayed.Text);
				retReceipt.dtCreateDate = System.DateTime.Today;
				retReceipt.dtReceiptDate = System.DateTime.Parse(txtReceiptDate.Text);
				
				retReceipt.nPayedMannerID = int.Parse(ddlPayMethod.SelectedItem.Value);
				retReceipt.nProductID = int.Parse(txtProductID.Text);
				retReceipt.nProductType = int.Parse(txtProductType.Text);
				retReceipt.nProjectID = int.Parse(txtProjectID.Text);
				retReceipt.nReceiptBookID = int.Parse(ddlReceiptBookCode.SelectedItem.Value);
				retReceipt.nUserID = int.Parse(Session["nUserID"].ToString());
				retReceipt.sDocket = txtDocket.Text;
				retReceipt.sFundUsageIDs = ddlFundUsage.SelectedItem.Value;
				retReceipt.sFundUsageNames = ddlFundUsage.SelectedItem.Text;

				retReceipt.sPayedCurrencySystemCode = ddlCurrencySystemPayed.SelectedItem.Text;
				
				retReceipt.sPayer = txtPayer.Text;
				retReceipt.sReceiptCode = txtReceiptCode.Text;
				retReceipt.sReceiver = txtReceiver.Text;
				retReceipt.sRelationReceiptCode = txtRelationReceiptCode.Text;
				retReceipt.sRemark = txtRemark.Text;

				//编号唯一性检验
				try
				{
					// When the code is already used, CheckRecieptCode has written an alert and the
					// handler stops without redirecting. An exception during the check is only
					// logged, and saving continues.
					if(txtReceiptCode.Text.Trim() != "" &&
						CheckRecieptCode(int.Parse(ddlReceiptBookCode.SelectedItem.Value),txtReceiptCode.Text.Trim()))						
						return;
				}
				catch(Exception ex)
				{
					TraceDebug.nWriteLog(1,"收据查看","检验收据编号是否存在:",ex.Message);
				}

				retReceipt.nReceiptStatus = 1;				
				
				//获取币种转化率
				CALDETEC.Common.Data.CurrencySystemsDetail[] dtCurrencySystem;
				try
				{
					// Rates come from the first row matching the company and the paid currency
					// code. No match throws on index 0, and that alert-and-return path also covers
					// an unparsable converted amount or contract id.
					dtCurrencySystem = new DataAccess.CurrencySystemsDB().GetCurrencySystemsInfo(new string[] {"*"},
						new string[] {"nCompanyID","sCurrencySystemCode"},
						new string[] { "="+int.Parse(this.txtCompanyID.Text).ToString()  , "='"+retReceipt.sPayedCurrencySystemCode.Replace("'","''")+"'"});

					retReceipt.dlInExchangeRate = dtCurrencySystem[0].dlInExchangeRate;
					retReceipt.dlOutExchangeRate = dtCurrencySystem[0].dlOutExchangeRate;
					// The stored converted amount is the one in the currency CalConvertAmount
					// takes as the first currency of the project.
					retReceipt.dlConvertAmount = decimal.Parse(txtConvertAmount_L.Text);
					retReceipt.nContractID = int.Parse(txtContractID.Text);
				}
				catch
				{
					Response.Write("<script language= javascript>alert('汇率换算错误！');</script>");
					return;
				}

				//付款方式相关
				if(this.ddlPayMethod.SelectedItem.Text !="现金" && this.ddlPayMethod.SelectedItem.Text !="减免")
				{
					try
					{
						retReceipt.nBankID = int.Parse(ddlInBank.SelectedItem.Value);
						retReceipt.sAccountNo = ddlInAccount.SelectedItem.Text;
					}
					catch
					{}
					retReceipt.dlPosFeeRate = decimal.Parse(txtPosFeeRate.Text);
					// The fee is recomputed from rate times amount, so whatever is typed in
					// txtPosFee is not saved.
					retReceipt.dlPosFee = retReceipt.dlPosFeeRate * retReceipt.dlMoneyPayed;
					try
					{
						retReceipt.dtGetInDate = System.DateTime.Parse(txtdtGetInDate.Text);
					}
					catch{}
				}
				
				int nRecult = 0;

				if(txtProcessID.Text =="0")
				{
				}
				else
				{
					// Contract status is checked right after posting the payment to the process;
					// CheckContractStatus shows its own alert on failure.
					nRecult = new CALDETEC.BusinessRules.FinancialMng().nRentPaymentForProcess(retReceipt,int.Parse(txtContractID.Text),int.Parse(txtProcessID.Text),this.rOperatorDetail);
					
					CheckContractStatus();
				}
				
				// A negative result is an error code looked up for its description, and the page
				// stays open so the user sees the alert.
				if(nRecult < 0)
				{
					Common.Data.ErrorInformationsDetail eveError = new DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nRecult);
					if(eveError != null)
					{
						string strScript = "<script language= javascript>alert('操作数据库错误：" + eveError.sErrorDescription +"');</script>";
						Response.Write(strScript);
					}
					return;
				}
			}

			if(nContractID != 0)
				Response.Redirect("HouseRentPaymentOperate.aspx?nContractID=" + nContractID+ "&nProductType=" + this.txtProductType.Text);
			else
				Response.Redirect("HouseRentPaymentOperate.aspx");
		}

		#region 校验收据唯一性
		//返回此编号本定义最小的编号
		private string GetRecieptCode(int nBookID)
		{
			// Asks ReceiptsDB for the book's next code and its end code. It returns that code only
			// when it is non-empty and does not sort after the end code as a string. Example: code
			// "0123" with end "0500" is returned; an empty code or one past the end alerts and
			// returns "".
			string sCode = "";
			string sEndCode="";
			CALDETEC.Common.Data.ReceiptBooksDetail rBook = new CALDETEC.DataAccess.ReceiptBooksDB().GetReceiptBooksInfo(nBookID);
			txtPrefixCode.Text = rBook.sPrefixCode;
			string strPre = this.txtPrefixCode.Text;
			sCode= new CALDETEC.DataAccess.ReceiptsDB().GetReceiptCode(nBookID,ref sEndCode,strPre);

			if(sEndCode.CompareTo(sCode)>=0 && sCode != "")
				return sCode;
			else
			{
				Response.Write("<script language= javascript>alert('该收据本已经用完或者有不正确的收据号码！');</script>");
				return "";
			}
		}
		
		//检验编号是否与已存在的相冲突
		private bool CheckRecieptCode(int nBookID,string sReceiptCode)
		{
			bool bSame = false;
			string[] sColumns = new string[1];sColumns[0]= "sReceiptCode";
			string sSafeReceiptCode = sReceiptCode.Replace("'","''");
			string[] mFields = new string[2];mFields[0]= "nReceiptBookID";mFields[1]= "sReceiptCode";
			string[] mMatchs = new string[2];mMatchs[0]= "="+nBookID.ToString();mMatchs[1]= "='"+sSafeReceiptCode+"'";

			// When editing a saved receipt, its own row is excluded by nReceiptID, so keeping its
			// current code is not reported as a clash.
			if(this.txtReceiptID.Text.Trim() !="0" && this.txtReceiptID.Text.Trim() != "")
			{//编号更改
				mFields = new string[3];mFields[0]= "nReceiptBookID";mFields[1]= "sReceiptCode";mFields[2]= "nReceiptID";
				mMatchs = new string[3];mMatchs[0]= "="+nBookID.ToString();mMatchs[1]= "='"+sSafeReceiptCode+"'";mMatchs[2]= "<>"+int.Parse(this.txtReceiptID.Text.Trim()).ToString();
			}
			
			CALDETEC.Common.Data.ReceiptsDetail[] retReceipt = new CALDETEC.DataAccess.ReceiptsDB().GetReceiptsInfo(sColumns,mFields,mMatchs);
			// A match writes an alert and returns true, which makes the callers return before
			// saving.
			if(retReceipt != null && retReceipt.Length>0)
			{
				Response.Write("<script language= javascript>alert('此收据编号已存在！');</script>");
				bSame = true;
			}

			return bSame;
		}
		#endregion

		private void ddlPayMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PayMethodSelect();
		}

		#region 付款方式相关
		/// <summary>
		/// For "现金" and "减免" the bank fields are disabled and a blank first item is inserted and
		/// selected, unless one is already there. For other methods that blank item is removed and
		/// the first real item selected. An empty list throws on Items[0], which is caught and
		/// leaves the list unchanged.
		/// </summary>
		private void PayMethodSelect()
		{
			if(this.ddlPayMethod.SelectedItem !=null)
			if(this.ddlPayMethod.SelectedItem.Text =="现金" || this.ddlPayMethod.SelectedItem.Text =="减免")
			{
				this.ddlInBank.Enabled = false;
				lbldtGetInDate.Visible=false;
				this.txtdtGetInDate.Visible=false;
				try
				{
					if(this.ddlInBank.Items[0].Text != "")
					{
						this.ddlInBank.Items.Insert(0,"");
						ddlInBank.SelectedIndex = 0;
					}	
				}
				catch
				{}
				this.ddlInAccount.Enabled = false;
				try
				{
					if(this.ddlInAccount.Items[0].Text != "")
					{
						this.ddlInAccount.Items.Insert(0,"");
						this.ddlInAccount.SelectedIndex = 0;
					}
				}
				catch
				{}
				this.txtPosFeeRate.Enabled = false;
				this.txtPosFee.Enabled = false;
				this.txtOutBank.Enabled = false;
			}
			else
			{
				lbldtGetInDate.Visible=true;
				this.txtdtGetInDate.Visible=true;
				this.ddlInBank.Enabled = true;
				this.ddlInAccount.Enabled = true;
				this.txtPosFeeRate.Enabled= true;
				this.txtPosFee.Enabled= true;
				this.txtOutBank.Enabled= true;
				try
				{
					if(this.ddlInBank.Items[0].Text == "")
					{
						this.ddlInBank.Items.RemoveAt(0);
						ddlInBank.SelectedIndex = 0;
					}	
				}
				catch
				{}
				try
				{
					if(this.ddlInAccount.Items[0].Text == "")
					{
						this.ddlInAccount.Items.RemoveAt(0);
						ddlInAccount.SelectedIndex = 0;
					}
				}
				catch
				{}
			}
		}
		#endregion
		
		/// <summary>
		/// 判断所做的操作是否符合合同的状态
		/// </summary>
		/// <returns>0:成功 -1:失败</returns>
		private int CheckContractStatus()
		{
			// Asks ContractsMng to clear any special status of the contract; 0 returns 0, anything
			// else -1, and a negative code also shows its error description.
			int nContractID = int.Parse(this.txtContractID.Text);
			int nProductType = int.Parse(this.txtProductType.Text);
			CALDETEC.Common.Data.OperatorDetail opr = this.rOperatorDetail;
			int nResult = new CALDETEC.BusinessRules.ContractsMng().nCancelSpecialStatusContract(nContractID,nProductType,opr);
			if(nResult < 0)
			{
				CALDETEC.Common.Data.ErrorInformationsDetail eveError = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nResult);
				if(eveError != null)
				{
					string strScript = "<script language= javascript>alert('操作数据库错误：" + eveError.sErrorDescription +"');</script>";
					Response.Write(strScript);
				}				
			}

			if(nResult==0)
			{
				return  0;
			}
			else
			{
				return -1;
			}
		}

		/// <summary>
		/// The amount paid is converted twice: into the contract currency held in
		/// txtsCurrencySystem for txtConvertAmount_C, and into the project's first currency for
		/// txtConvertAmount_L. Example: 1000 paid at rate 0.5 shows 500.00. Any failure, such as an
		/// unparsable amount or an empty currency list, is swallowed and leaves earlier values in
		/// place.
		/// </summary>
		private void CalConvertAmount( )
		{
			try
			{
				int nProjectID = int.Parse(this.txtProjectID.Text);
				string sCurrencySystemCode = this.txtsCurrencySystem.Text;

				CALDETEC.Common.Data.CurrencySystemsDetail[] currencySystem = new CALDETEC.DataAccess.CurrencySystemsDB().rGetCurrencySystemsByProject( nProjectID);
				string sPayCurrencySystemCode = currencySystem[0].sCurrencySystemCode;

				string sMoneyCode = this.ddlCurrencySystemPayed.SelectedItem.Text;
				decimal dlMoney = decimal.Parse(this.txtMoneyPayed.Text);			

				int nCompanyID = new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
				decimal dlRate =new CALDETEC.DataAccess.CurrencySystemsDB().dlExchangeRateTransfer( 
				sMoneyCode,sCurrencySystemCode,nCompanyID);
			
				Common.Debug.TraceDebug.nWriteLog(0,"租赁收款Page","HouseRentReceipt/CalConvertAmount","计算合同折算金额时,汇率dlRate＝"+dlRate.ToString());
				this.txtConvertAmount_C.Text =(dlMoney * dlRate).ToString("n2",nfi);

				dlRate =new CALDETEC.DataAccess.CurrencySystemsDB().dlExchangeRateTransfer( 
					sMoneyCode,sPayCurrencySystemCode,nCompanyID);
			
				Common.Debug.TraceDebug.nWriteLog(0,"租赁收款Page","HouseRentReceipt/CalConvertAmount","汇率dlRate＝"+dlRate.ToString());
				this.txtConvertAmount_L.Text =(dlMoney * dlRate).ToString("n2",nfi);

				// The POS fee is refreshed from the current rate too, so an empty rate box makes
				// this line throw into the catch after both conversions are already shown.
				this.txtPosFee.Text = (decimal.Parse(txtPosFeeRate.Text)*decimal.Parse(this.txtMoneyPayed.Text)).ToString();
			}
			catch{}
		}
		private void ddlCurrencySystemPayed_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TraceDebug.nWriteLog(0,"租赁收款Page","HouseRentReceipt/ddlCurrencySystemPayed_SelectedIndexChanged","现交币种代码: "+this.ddlCurrencySystemPayed.SelectedItem.Text);
			//文件菜单折算率的计算
			CalConvertAmount();
		}

		private void txtMoneyPayed_TextChanged(object sender, System.EventArgs e)
		{
			//文件菜单折算率的计算
			CalConvertAmount();
		}

		private void ddlFundUsage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			FillDocket();
		}

		#region 收据号码相关
		private void ddlReceiptBookCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetReceiptCodeRang();
			// Refreshes the validator range first, then proposes the new book's next free code.
			if(this.ddlReceiptBookCode.SelectedIndex >= 0)
				this.txtReceiptCode.Text = GetRecieptCode(int.Parse(this.ddlReceiptBookCode.SelectedItem.Value));
		}

		/// <summary>
		/// Copies the selected book's begin and end codes into the range validator and limits the
		/// code box to the end code's length. Without a selected book the exception is swallowed
		/// and the old range stays.
		/// </summary>
		private void SetReceiptCodeRang()
		{
			try
			{
				int nReceiptBookID = int.Parse(this.ddlReceiptBookCode.SelectedItem.Value);

				CALDETEC.Common.Data.ReceiptBooksDetail receiptbook = new CALDETEC.DataAccess.ReceiptBooksDB().GetReceiptBooksInfo(nReceiptBookID);
				
				this.rgvReceiptCode.MinimumValue = receiptbook.sBeginCode;
				this.rgvReceiptCode.MaximumValue = receiptbook.sEndCode;
				this.rgvReceiptCode.ErrorMessage = "收据编号应在"+receiptbook.sBeginCode+"-"+receiptbook.sEndCode +"范围内！";
				this.txtReceiptCode.MaxLength=(receiptbook.sEndCode).Length;
				this.txtPrefixCode.Text= receiptbook.sPrefixCode;
			}
			catch
			{}

		}
		#endregion

		/// <summary>
		/// Builds the docket as "收", then the project name, the house, the fund usage text, and
		/// "(中的" plus the expense name plus ")" when an expense name is set.
		/// </summary>
		void  FillDocket()
		{
			int nProjectID = int.Parse(txtProjectID.Text);
			string sProjectName = new  CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).sProjectName;
			txtDocket.Text ="收"+sProjectName+ this.txtPayHouse.Text +  this.ddlFundUsage.SelectedItem.Text;
			if(this.txtRentExpense.Text != "")
				txtDocket.Text = txtDocket.Text + "(中的"+this.txtRentExpense.Text+")";
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//作废
			int nResult=0;
			try
			{
				// A thrown exception alerts and stays on the page, a negative result shows its
				// error description, and only success redirects back to the payment list.
				nResult = new BusinessRules.FinancialMng().nRentReceiptCancel(int.Parse(this.txtReceiptID.Text),this.rOperatorDetail);//进账申请
				TraceDebug.nWriteLog(0,"收据查看","HouseRentReceipt/ibtCancel_Click作废－new ReceiptsDB().nModifyStatus","条件为nReceiptID＝"+this.txtReceiptID.Text);
			}
			catch(Exception ex)
			{
				TraceDebug.nWriteLog(1,"收据查看","HouseRentReceipt/ibtCancel_Click作废",ex.Message);
				Response.Write("<script language= javascript>alert('系统错误：作废失败！');</script>");
				return;
			}
			if(nResult < 0)
			{
				Common.Data.ErrorInformationsDetail eveError = new DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nResult);
				if(eveError != null)
				Response.Write("<script language= javascript>alert('系统错误：" + eveError.sErrorDescription +"');</script>");
				return;
			}
			int nContractID = 0;
			try
			{
				nContractID = int.Parse(this.txtContractID.Text);
			}
			catch{}
			TraceDebug.nWriteLog(0,"收据查看","ibtCancel_Click作废","关闭时链接为HouseRentPaymentOperate.aspx?nContractID="+nContractID+"&nProductType="+this.txtProductType.Text);
			if(nContractID != 0)
				Response.Redirect("HouseRentPaymentOperate.aspx?nContractID=" + nContractID+ "&nProductType=" + this.txtProductType.Text);
			else
				Response.Redirect("HouseRentPaymentOperate.aspx");
		}

		/// <summary>
		/// Reloads the saved receipt and changes only its codes, docket, remark, get-in date and
		/// receipt book. It checks the code's uniqueness without counting the receipt itself,
		/// writes the receipt through ReceiptsDB and stays on the page.
		/// </summary>
		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//对收据的修改
			CALDETEC.Common.Data.ReceiptsDetail retReceipt=
				new CALDETEC.DataAccess.ReceiptsDB().GetReceiptsInfo(int.Parse(this.txtReceiptID.Text));
			retReceipt.sRelationReceiptCode = txtRelationReceiptCode.Text;
			retReceipt.sReceiptCode= txtReceiptCode.Text;
			retReceipt.sDocket = txtDocket.Text;
			retReceipt.sRemark= txtRemark.Text;
			try
			{
				retReceipt.dtGetInDate = System.DateTime.Parse(txtdtGetInDate.Text);
			}
			catch{}
			try
			{
				retReceipt.nReceiptBookID=int.Parse(ddlReceiptBookCode.SelectedItem.Value);
				//编号唯一性检验
				if(txtReceiptCode.Text.Trim() != "" && CheckRecieptCode(int.Parse(ddlReceiptBookCode.SelectedItem.Value),txtReceiptCode.Text.Trim()))
					return;
			}
			catch(Exception ex)
			{
				// A failure while reading the book or checking the code is only logged, and the
				// update still runs with whatever was already set.
				TraceDebug.nWriteLog(1,"收据查看","检验收据编号是否存在:",ex.Message);
			}
			int nResult = new CALDETEC.DataAccess.ReceiptsDB().nUpdateReceipts(retReceipt);
			TraceDebug.nWriteLog(0,"收据查看","ibtModify_Click修改－new ReceiptsDB().GetReceiptsInfo","条件为nReceiptID＝"+this.txtReceiptID.Text);
			if(nResult < 0)
			{
				CALDETEC.Common.Data.ErrorInformationsDetail eveError = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nResult);
				if(eveError != null)
					Response.Write("<script language= javascript>alert('操作数据库错误：" + eveError.sErrorDescription +"');</script>");
			}
		}

		/// <summary>
		/// Adjusts the process payments for this receipt first and then for the whole contract and
		/// product type; any exception is logged and nothing is shown.
		/// </summary>
		private void ibtCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//显示还配信息
			try
			{
				CALDETEC.Common.Data.OperatorDetail opr = this.rOperatorDetail;
				int nResult = new BusinessRules.FinancialMng().nAdjustProcessPaymentByReceipt(int.Parse(txtReceiptID.Text),opr);
				int nContractID = int.Parse(this.txtContractID.Text);
				int nProductType = int.Parse(this.txtProductType.Text);
				nResult =  new DataAccess.ProcessDB().nAdjustProcessPayment(nContractID,nProductType);
			}
			catch
			{
				TraceDebug.nWriteLog(0,"收据","ibtCheck_Click 收据校验错误");
			}
		}
		#endregion

	}
}
