/*
 * Runs a step-by-step page that changes the payment plan, discount, prices or preferential price
 * of an existing house contract and records the approvals for that change. On the first request it
 * works in one of two modes. With an nHouseEventID request parameter it shows a saved change with
 * its pricing controls disabled. Without one it starts a new change for the contract given in
 * nContractID and locks the house for the current user. On postback, TextChanged handlers
 * recalculate unit price, total and preferential price, then refresh the mortgage and first
 * payment through GetMortgageMony. Moving past the contract step builds and saves a new contract
 * from the old one; Finish then checks the money distribution, writes the change record, unlocks
 * the house and redirects, while text boxes such as txtIsQuery, txtOldContractID and
 * txtNewContractID carry the mode and contract IDs between postbacks.
 */
using System;
using System.Web.UI.WebControls;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using System.Data;
using CALDETEC.Common;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Sales.SalesSpecial
{
	/// <summary>
    /// ChangeDiscount
	/// </summary>
	public class ChangeDiscount : PageBase
	{
		#region 自动生成代码
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Image imgHouse;
		protected System.Web.UI.WebControls.LinkButton lbtHouse;
		protected System.Web.UI.WebControls.Image imgApply;
		protected System.Web.UI.WebControls.Image imgCheck;
		protected System.Web.UI.WebControls.LinkButton lbtCheck;
		protected System.Web.UI.WebControls.Image imgNewContract;
		protected System.Web.UI.WebControls.LinkButton lbtNewContract;
		protected System.Web.UI.WebControls.Image imgPoungage;
		protected System.Web.UI.WebControls.LinkButton lbtPoundage;
		protected System.Web.UI.WebControls.Image imgProcess;
		protected System.Web.UI.WebControls.LinkButton lbtProcess;
		/// <summary>
		/// Holds the house ID for the whole page: 0 by default, then the nHouseID request value.
		/// The lock, unlock, save and redirect code all parse it with int.Parse, so it must always
		/// hold an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtNewHouseID;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblPaymentType;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblUnitPrice;
		protected System.Web.UI.WebControls.Label lblTotalPrice;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblStatue;
		protected System.Web.UI.WebControls.Label lblSales;
		protected System.Web.UI.WebControls.Panel pnlHouseInfo;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.ImageButton ibtApplyOpen;
		protected System.Web.UI.WebControls.TextBox txtApplyDate;
		protected System.Web.UI.WebControls.TextBox txtReason;
		protected System.Web.UI.WebControls.ImageButton ibtNextApply;
		protected System.Web.UI.WebControls.Panel pnlApplyInfo;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.ImageButton ibtCheckOpen;
		protected System.Web.UI.WebControls.TextBox txtConfirm1;
		protected System.Web.UI.WebControls.TextBox txtDate1;
		protected System.Web.UI.WebControls.TextBox txtMind1;
		protected System.Web.UI.WebControls.TextBox txtConfirm2;
		protected System.Web.UI.WebControls.TextBox txtDate2;
		protected System.Web.UI.WebControls.TextBox txtMind2;
		protected System.Web.UI.WebControls.TextBox txtConfirm3;
		protected System.Web.UI.WebControls.TextBox txtDate3;
		protected System.Web.UI.WebControls.TextBox txtMind3;
		protected System.Web.UI.WebControls.TextBox txtConfirm6;
		protected System.Web.UI.WebControls.TextBox txtDate6;
		protected System.Web.UI.WebControls.TextBox txtMind6;
		protected System.Web.UI.WebControls.ImageButton ibtPreCheck;
		protected System.Web.UI.WebControls.ImageButton ibtNextCheck;
		protected System.Web.UI.WebControls.Panel pnlCheckInfo;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtNewContractOpen;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentMethod;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystem;
		protected System.Web.UI.WebControls.TextBox txtMortgagePercent;
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		protected System.Web.UI.WebControls.TextBox txtSaleUnitPrice;
		protected System.Web.UI.WebControls.TextBox txtSaleArea;
		protected System.Web.UI.WebControls.TextBox txtSaleTotalPrices;
		protected System.Web.UI.WebControls.TextBox txtSalesTime;
		/// <summary>
		/// Declared as a Label; GetMortgageMony and txtMortgage_TextChanged write the first payment
		/// into it, and SaveContract parses it back.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtFirstPay;
		protected System.Web.UI.WebControls.ImageButton ibtCreateProcessAgain;
		protected System.Web.UI.WebControls.TextBox Textbox22;
		protected System.Web.UI.WebControls.TextBox Textbox21;
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.ImageButton ibtPreNewContract;
		protected System.Web.UI.WebControls.ImageButton ibtNextNewContract;
		protected System.Web.UI.WebControls.Panel pnlNewContractInfo;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton ibtPoundageOpen;
		protected System.Web.UI.WebControls.TextBox txtSales;
		protected System.Web.UI.WebControls.TextBox txtAmount;
		protected System.Web.UI.WebControls.TextBox txtPoundage;
		protected System.Web.UI.WebControls.ImageButton ibtPrePoundage;
		protected System.Web.UI.WebControls.ImageButton ibtNextPoundage;
		protected System.Web.UI.WebControls.Panel pnlPoundageInfo;
		protected System.Web.UI.WebControls.Image Image7;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.ImageButton ibtProcessOpen;
		protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;
		protected System.Web.UI.WebControls.ImageButton ibtAddProcess;
		protected System.Web.UI.WebControls.ImageButton ibtEditProcess;
		protected System.Web.UI.WebControls.ImageButton ibtDeleteProcess;
		protected System.Web.UI.WebControls.ImageButton ibtPreProcess;
		protected System.Web.UI.WebControls.Panel pnlProcessInfo;
		protected System.Web.UI.WebControls.ImageButton ibtFinish;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rgvApplyDate;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate2;
		protected System.Web.UI.WebControls.RangeValidator rgvDate3;
		protected System.Web.UI.WebControls.RangeValidator rgvDate6;
		protected System.Web.UI.WebControls.RangeValidator rgvMortgagePercent;
		protected System.Web.UI.WebControls.RangeValidator rgvDiscount;
		protected System.Web.UI.WebControls.RangeValidator rgvSalesUnitPrice;
		protected System.Web.UI.WebControls.RangeValidator rgvTotalPrice;
		protected System.Web.UI.WebControls.RangeValidator rgvSalesArea;
		protected System.Web.UI.WebControls.RangeValidator rgvSalesDate;
		protected System.Web.UI.WebControls.RangeValidator rgvAmount;
		protected System.Web.UI.WebControls.RangeValidator rgvPoundage;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Panel pnlUCSaleTempProcessDetail;
		protected CALDETEC.Web.UCSaleTempProcessDetail UCSaleTempProcessDetail1;
		/// <summary>
		/// ID of the contract produced by SaveContract, or of the saved change's new contract in
		/// query mode. 0 means none yet: DisplaySaleProcess then does nothing, and SaveContract
		/// skips the nBackProcess call.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtNewContractID;
		/// <summary>
		/// ID of the contract being changed; 0 when the page opens without nContractID or when no
		/// saved change is found.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtOldContractID;
		/// <summary>
		/// Mode flag kept across postbacks: "0" for a new change, "1" when viewing a saved one.
		/// SaveContract and ibtFinish_Click branch on the exact string "0".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtIsQuery;
		protected System.Web.UI.WebControls.Label lblOldHouseCode;
		protected System.Web.UI.WebControls.DropDownList ddlUserName;
		protected System.Web.UI.WebControls.TextBox txtMemo;
		protected System.Web.UI.WebControls.CheckBox ckbCacl;
		/// <summary>
		/// Money of the new contract not yet covered by distributed process rows, written by
		/// DisplaySaleProcess. ibtFinish_Click refuses to finish while this parses to more than
		/// zero.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtUnDistruMoney;
		protected System.Web.UI.WebControls.Label txtDistruMoney;
		protected System.Web.UI.WebControls.Label txtJoinAmount;
		protected System.Web.UI.WebControls.LinkButton lbtApply;
		protected System.Web.UI.WebControls.TextBox txtMortgage;
		protected System.Web.UI.WebControls.TextBox txtPreferentialPrice;
		/// <summary>
		/// Last total price the page itself wrote. txtSaleTotalPrices_TextChanged compares a
		/// user-typed total against it, so every path that sets the total also refreshes this copy.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaleTotalPriceCopy;
		/// <summary>
		/// The old contract's preferential price, kept so ibtFinish_Click can note a change to it
		/// in the event description.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblPreferentialPrice;

		#endregion
	
		/// <summary>
		/// Current user's ID, read from the session in Page_Load on every request, postbacks
		/// included, because the page object is rebuilt each time. It stays 0 when the session
		/// holds no nUserID.
		/// </summary>
		int nUserID;

		/// <summary>
		/// Page_Load runs before any postback event handler, so nUserID is ready for the lock,
		/// unlock and save code. Everything inside the IsPostBack check runs once; later requests
		/// rely on view state and the state text boxes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Session["nUserID"]!=null)	nUserID = this.nGetUserID();
			if(!this.Page.IsPostBack)
			{
				txtIsQuery.Text = "0";	//默认为0
				txtHouseID.Text = "0";
				InitUserName();
				int nOldContractID = 0;
				//查询
				if(Request.Params["nHouseID"] != null)	txtHouseID.Text = Request.Params["nHouseID"].ToString();
				// Query mode: the saved discount change is looked up by the event ID and shown
				// with its pricing controls disabled. The ID is read with Int32.Parse, so it must
				// be numeric.
				if(Request.Params["nHouseEventID"] != null)
				{
					HouseDiscountsDetail objDiscount = new HouseDiscountsDB().GetHouseDiscountsInfo(Int32.Parse(Request.Params["nHouseEventID"].ToString()));
					if (objDiscount != null)
					{
						// Fills the lists before anything selects from them; they are filled again
						// after this branch.
						GetPaymentTypeAndCurrencyInfo();
						// This local receives the record's nNewContractID. Further down,
						// GetNewContractInfo uses it to put that contract's terms into the edit
						// boxes.
						nOldContractID = objDiscount.nNewContractID;
						InitHouseDiscount(objDiscount.nHouseEventID);
						GetHouseInfo(Int32.Parse(txtHouseID.Text));
						txtNewHouseID.Text = txtHouseID.Text;
						txtNewContractID.Text = objDiscount.nNewContractID.ToString();
						DisplaySaleProcess();
						// Marks query mode: SaveContract then saves nothing, and Finish redirects
						// to the financial page instead of saving.
						txtIsQuery.Text = "1";
						ibtFinish.ImageUrl = "../../Images/Stat-009.gif";
						ibtFinish.AlternateText = "财务操作";
						ibtCreateProcessAgain.Visible = false;
						ibtCreateProcessAgain.Visible = false;
						ibtAddProcess.Visible = false;
						ibtEditProcess.Visible = false;
						ibtDeleteProcess.Visible = false;
						txtOldContractID.Text = objDiscount.nOldContractID.ToString();
						txtNewContractID.Text = nOldContractID.ToString();
						
					}
					else
					{
						txtOldContractID.Text = "0";
					}
					//锁住各控件
					this.vLockUserControl();
				}
				else
				{
					// New change: the old contract ID defaults to 0 and is replaced by the
					// nContractID parameter when one is given.
					txtOldContractID.Text = "0";
					if(Request.Params["nContractID"] != null)	txtOldContractID.Text = Request.Params["nContractID"].ToString();
					InitData();
					// Flips the apply panel's visibility and brings every section's open/closed
					// images in line with its panel.
					this.Setup(1);

					//锁定产品
					ProductLockDetail objLock = new ProductLockDetail();
					// Locking passes status 0; unlocking in Finish and Cancel passes status 1 with
					// the same user, product type and reason text.
					objLock.nLockStatus = 0;
					objLock.nLockUserID = nUserID;
					objLock.nProductID = int.Parse(this.txtHouseID.Text);
					objLock.nProductType = 1;
					objLock.sLockReason = "更改付款方案/折扣";
					int nLock = new ProcessMng().nLockProduct(objLock);
					// A negative result from nLockProduct sends the user back to the house page
					// through the wait-and-redirect page. Response.Redirect ends the request, so
					// the rest of this setup does not run.
					if(nLock < 0)		Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + this.txtHouseID.Text);
				}
				// Clears and refills both lists in either mode, so the second call in query mode
				// leaves no duplicates. It must run before GetContractInfo and GetNewContractInfo,
				// which select list items by value.
				GetPaymentTypeAndCurrencyInfo();

				//获取楼盘情况
				GetHouseInfo(Int32.Parse(txtHouseID.Text));

				//获取旧合同信息
				GetContractInfo(Int32.Parse(txtOldContractID.Text));
				// Only query mode gets a value above 0 here. The saved new contract's terms then
				// overwrite the old contract's values that GetContractInfo has just put into the
				// edit boxes.
				if(nOldContractID > 0)
					GetNewContractInfo(nOldContractID);
			}
		}
		private void InitUserName()
		{
			// Fills the sales-person list with users of the session's project for role "1". A
			// missing or non-numeric nProjectID in the session falls back to -1 instead of failing
			// the page.
			int nProjectID = -1;
			try
			{
				nProjectID = int.Parse(Session["nProjectID"].ToString());
			}
			catch
			{
				nProjectID = -1;
			}

			UsersDetail[] objUserArr = new UsersDB().GetInfoByProjectRole(nProjectID,"1");
			DataTable objTable = ArraryToDataTable.rConvertArraryToDataTable(objUserArr,typeof(UsersDetail));
			this.ddlUserName.DataSource = objTable;
			// The list shows sName and posts back nUserID. GetNewContractInfo selects an item by
			// its text, and SaveContract stores the selected text.
			this.ddlUserName.DataTextField = "sName";
			this.ddlUserName.DataValueField = "nUserID";
			this.ddlUserName.DataBind();
		}

		/// <summary>
		/// 初始化数据
		/// </summary>
		private void InitData()
		{
			// Defaults every approval date and the sales date to today as a short date in the
			// current culture. ibtFinish_Click and SaveContract parse these back with
			// DateTime.Parse.
			txtApplyDate.Text = DateTime.Now.ToShortDateString();
			txtDate1.Text = DateTime.Now.ToShortDateString();
			txtDate2.Text = DateTime.Now.ToShortDateString();
			txtDate3.Text = DateTime.Now.ToShortDateString();
			txtDate6.Text = DateTime.Now.ToShortDateString();
			txtSalesTime.Text = DateTime.Now.ToShortDateString();
			// Shows the current user's name; it relies on nUserID having been set at the start of
			// Page_Load.
			txtSales.Text = new UsersDB().GetUsersInfo(this.nUserID).sName;
		}

		/// <summary>
		/// 根据折扣变更表明细ID查出折扣变更表资料
		/// </summary>
		/// <param name="nHouseDiscountID"></param>
		private void InitHouseDiscount(int nHouseDiscountID)
		{
			// The ID passed in is the nHouseEventID request value, used as the key of the discount
			// record.
			HouseDiscountsDetail objHouseDiscount = new HouseDiscountsDB().GetHouseDiscountsInfo(nHouseDiscountID);
			// Writes the loaded record to the debug log at level 1 before it is used.
			TraceDebug.nWriteLog(1, "售楼指引-换房", "ChangeDiscount/InitHouseDiscount: rHouseDiscountsDetail", objHouseDiscount, typeof(HouseDiscountsDetail));

			if (objHouseDiscount != null)
			{
				this.txtReason.Text = objHouseDiscount.sReason;
				this.txtApplyDate.Text = objHouseDiscount.dtHandlingChargeDate.ToShortDateString();
				this.txtConfirm1.Text = objHouseDiscount.sConfirmByCharge;
				this.txtMind1.Text = objHouseDiscount.sChargeProcessMind;
				this.txtDate1.Text = objHouseDiscount.dtChargeConfirmDate.ToShortDateString();
				this.txtConfirm2.Text = objHouseDiscount.sConfirmByManager;
				this.txtMind2.Text = objHouseDiscount.sManagerProcessMind;
				this.txtDate2.Text = objHouseDiscount.dtManagerConfirmDate.ToShortDateString();
				this.txtConfirm3.Text = objHouseDiscount.sConfirmByFinancialPrincipal;
				this.txtMind3.Text = objHouseDiscount.sFinancialParincipalProcessMind;
				this.txtDate3.Text = objHouseDiscount.dtFinancialPrincipalConfirmDate.ToShortDateString();
				this.txtConfirm6.Text = objHouseDiscount.sConfirmByCompanyLeader;
				this.txtMind6.Text = objHouseDiscount.sCompanyLeaderProcessMind;
				this.txtDate6.Text = objHouseDiscount.dtCompanyLeaderConfirmDate.ToShortDateString();
				// Money is shown with "n2", so 1234.5 becomes 1,234.50 in the current culture;
				// decimal.Parse reads the group separator back.
				this.txtAmount.Text = objHouseDiscount.dlMoneyBackConfirm.ToString("n2");
				this.txtPoundage.Text = objHouseDiscount.dlHandlingCharge.ToString("n2");
				// The sales name comes from the current session, not from the record.
				this.txtSales.Text = Session["sUserName"].ToString();
				// The sales date shows the record's company leader confirm date.
				this.txtSalesTime.Text = objHouseDiscount.dtCompanyLeaderConfirmDate.ToShortDateString();
				this.txtMemo.Text = objHouseDiscount.sProcessMemo;
			}

		}

		/// <summary>
		/// 获取楼盘信息
		/// </summary>
		private void GetHouseInfo(int nHouseID)
		{
		}

		/// <summary>
		/// Disables the new-contract pricing controls and the sales-person list so a saved change
		/// can be viewed but not edited. It is called only from the query-mode branch of Page_Load.
		/// </summary>
		private void vLockUserControl()
		{
			this.ddlPaymentMethod.Enabled = false;
			this.ddlCurrencySystem.Enabled = false;
			this.txtMortgagePercent.Enabled = false;
			this.txtDiscount.Enabled  = false;
			this.txtSaleUnitPrice.Enabled = false;
			this.txtSaleArea.Enabled = false;
			this.txtSaleTotalPrices.Enabled = false;
			this.txtSalesTime.Enabled = false;
			this.txtFirstPay.Enabled = false;
			this.txtUnDistruMoney.Enabled = false;
			this.txtMortgage.Enabled = false;
			this.ddlUserName.Enabled = false;
		}

		/// <summary>
		/// 根据合同编号查出认购资料并显示
		/// </summary>
		/// <param name="nContractID"></param>
		private void GetNewContractInfo(int nContractID)
		{
			// Copies a contract's terms into the new-contract edit boxes. Ratios are stored as
			// fractions and shown as percentages, so a discount of 0.95 shows as 95.00.
			ContractsDetail objContract = new ContractsDB().GetContractsInfo(nContractID);
			if (objContract != null)
			{
				ddlSelete(this.ddlPaymentMethod,objContract.nPaymentTemplateID.ToString());
				ddlSelete(this.ddlCurrencySystem,objContract.sCurrencySystemCode);
				this.txtMortgagePercent.Text = (objContract.dlTakeRatio*100).ToString("n2");
				this.txtDiscount.Text = (objContract.dlDiscount*100).ToString("n2");                     
				this.txtSaleUnitPrice.Text = objContract.dlSaleUnitPrice.ToString();
				this.txtSaleArea.Text = objContract.dlBargainArea.ToString();
				this.txtSaleTotalPrices.Text = objContract.dlSaleTotalPrices.ToString();
				// Keeps the copy equal to the total, so a later user edit of the total is measured
				// against this value.
				this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
				this.txtSalesTime.Text = objContract.dtContractTime.ToShortDateString();
				this.txtFirstPay.Text = objContract.dlFirstMoney.ToString();
				// Distribution is not worked out here; the undistributed amount is simply shown as
				// 0.
				this.txtUnDistruMoney.Text = "0";
				this.txtMortgage.Text = objContract.dlTakeMoney.ToString();			
				//业务 调整时--认购时 2006-1-15
				ListItem objSalesItem = this.ddlUserName.Items.FindByText(objContract.sSales);
				if(objSalesItem != null)	this.ddlUserName.SelectedIndex = this.ddlUserName.Items.IndexOf(objSalesItem);
			}
		}
		/// <summary>
		/// 根据合同编号查出资料
		/// </summary>
		/// <param name="nContractID"></param>
		private void GetContractInfo(int nContractID)
		{
			// Fills the labels with the old contract's values. These labels are the baseline:
			// ibtFinish_Click compares the edited values against them and stores them as the old
			// discount and price.
			ContractsDetail objContract = new ContractsDB().GetContractsInfo(nContractID);
			if (objContract != null)
			{
				this.lblCustomerName.Text = objContract.sCustomerName;
				this.lblDate.Text = objContract.dtSalesTime.ToShortDateString();
				this.lblPaymentType.Text = objContract.sPaymentMethod;
				this.lblUnitPrice.Text = objContract.dlSaleUnitPrice.ToString("n2");
				this.lblTotalPrice.Text = objContract.dlSaleTotalPrices.ToString("n2");
                
                this.lblPreferentialPrice.Text = objContract.dlPreferentialPrice.ToString("n2");
				this.lblDiscount.Text = (objContract.dlDiscount*100).ToString("n2");
				this.lblCurrency.Text = objContract.sCurrencySystemCode;
				this.lblSales.Text = objContract.sSales;
				this.lblOldHouseCode.Text = objContract.sHouseName;				

				// The edit boxes start from the old contract's prices and area, formatted with
				// "n2" like the labels.
				this.txtSaleUnitPrice.Text = objContract.dlSaleUnitPrice.ToString("n2");
				this.txtSaleTotalPrices.Text = objContract.dlSaleTotalPrices.ToString("n2");
                this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
				this.txtSaleArea.Text = objContract.dlBargainArea.ToString("n2");

				//楼盘状态
				HousesDetail objHouse = new HousesDetail();
				// The house is looked up from the contract's nHouseID, not from txtHouseID.
				objHouse = new HousesDB().GetHousesInfo(objContract.nHouseID);
				this.lblStatue.Text = objHouse.sSaleStatusDesc;
				this.lblHouseName.Text = objHouse.sHouseName;

				// Both selections match on item values, so the lists must already be filled by
				// GetPaymentTypeAndCurrencyInfo.
				ddlSelete(this.ddlCurrencySystem,objContract.sCurrencySystemCode);
				ddlSelete(this.ddlPaymentMethod,objContract.nPaymentTemplateID.ToString());

				// Copying the label text keeps both strings identical until the user edits the
				// discount. ibtFinish_Click therefore logs a discount change only when the text
				// differs.
				this.txtDiscount.Text = this.lblDiscount.Text;
				decimal dlTakeRatio =0;
				dlTakeRatio = objContract.dlTakeRatio * 100;

				// A stored take ratio of 0.7 shows as 70.00.
				this.txtMortgagePercent.Text = dlTakeRatio.ToString("n2");
				
			}
		}
		
		/// <summary>
		/// 绑定下拉列表
		/// </summary>
		/// <param name="objddl"></param>
		/// <param name="sID"></param>
		private void ddlSelete(DropDownList objddl, string sID)
		{
			// Selects the first item whose value equals sID exactly. An empty sID, or no matching
			// value, leaves the current selection unchanged.
			if(sID != "")
			{
				for(int i=0;i<objddl.Items.Count;i++)
				{
					if(sID == objddl.Items[i].Value.ToString())
					{
						objddl.SelectedIndex = i;
						break;
					}
				}

			}
		}
		/// <summary>
		/// 获得付款方案表与货币体系表信息
		/// </summary>
		private void GetPaymentTypeAndCurrencyInfo()
		{
			// Reloads both lists from the database for the current project and company. Clearing
			// each list first lets this run more than once without duplicate items.
			int nProjectID = this.nGetProjectID();
			int nCompanyID = this.nGetCompanyID();

			//获得付款方案表信息
			string[] sFields = new string[1]{"*"};
			// Conditions are passed as parallel arrays: each name in sParams pairs with the
			// operator-and-value text at the same index in sParamValues. Here that means project
			// equals the current project and product type equals 1.
			string[] sParams = new string[2]{"nProjectID","nProductType"};
			string[] sParamValues = new string[2]{" = " + nProjectID.ToString()," = 1 "};
			PaymentTemplateDetail[] objPaymentType = new PaymentTemplateDB().GetPaymentTemplateInfo(sFields, sParams, sParamValues);
			this.ddlPaymentMethod.Items.Clear();
			for (int i=0; i<objPaymentType.Length; i++)
			{
				this.ddlPaymentMethod.Items.Add(new ListItem(objPaymentType[i].sTemplateName , objPaymentType[i].nTemplateID.ToString()));
			}
			
			//获得货币体系表信息
			CurrencySystemsDetail[] objCurrencyType = new CurrencySystemsDB().GetCurrencySystemsInfo("*","nCompanyID", "=" + nCompanyID.ToString());
			this.ddlCurrencySystem.Items.Clear();

			for (int i=0; i< objCurrencyType.Length; i++)
			{
				// Each currency item uses its code as both text and value, so ddlSelete can match
				// a contract's sCurrencySystemCode.
				this.ddlCurrencySystem.Items.Add(new ListItem(objCurrencyType[i].sCurrencySystemCode , objCurrencyType[i].sCurrencySystemCode));
			}

		}

		private void txtDiscount_TextChanged(object sender, System.EventArgs e)
		{
			// A discount that does not parse as a decimal is reset to 100 before any calculation
			// uses it.
			try
			{
				decimal  dlDiscount = decimal.Parse(this.txtDiscount.Text);
			}
			catch
			{
				this.txtDiscount.Text = "100";
			}		
			
			//首先判断txtMortgagePercent不为空并且"认购首付款项计算"为选中状态
			if(ckbCacl.Checked)
			{
				//首先将总价带回txtToltal
				int intCalcMark = new CheckData().nCalculateTxTValue(this.txtSaleUnitPrice,this.txtSaleTotalPrices,
					this.txtDiscount,this.txtSaleArea,this.ddlCurrencySystem.SelectedItem.Value,decimal.Parse(this.lblTotalPrice.Text),3,
					this.nGetCompanyID(),this.nGetProjectID());
				
				//更新成交总价
				decimal dlTemp = decimal.Parse(this.txtSaleTotalPrices.Text) - decimal.Parse(this.txtPreferentialPrice.Text);
				// Once nCalculateTxTValue (mode 3) has worked on the boxes passed to it, the
				// preferential price is taken off the total and the copy is refreshed. Example: a
				// total of 950,000.00 with preferential 5000 becomes 945000.00.
				this.txtSaleTotalPrices.Text = dlTemp.ToString();
				this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;

			}
			// Mortgage and first payment are refreshed whether or not automatic calculation is
			// checked.
			this.GetMortgageMony();
		}
		
		/// <summary>
		/// Same steps as the discount handler, but passes mode 2 to nCalculateTxTValue.
		/// </summary>
		private void txtSaleUnitPrice_TextChanged(object sender, System.EventArgs e)
		{
			//首先判断txtMortgagePercent不为空并且"认购首付款项计算"为选中状态
			if(ckbCacl.Checked)
			{
				//首先将总价带回txtToltal
				int intCalcMark = new CheckData().nCalculateTxTValue(this.txtSaleUnitPrice,this.txtSaleTotalPrices,
					this.txtDiscount,this.txtSaleArea,this.ddlCurrencySystem.SelectedItem.Value,decimal.Parse(this.lblTotalPrice.Text),2,
					this.nGetCompanyID(),this.nGetProjectID());

				//更新成交总价
				decimal dlTemp = decimal.Parse(this.txtSaleTotalPrices.Text) - decimal.Parse(this.txtPreferentialPrice.Text);
				this.txtSaleTotalPrices.Text = dlTemp.ToString();
				this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
			}
			this.GetMortgageMony();
		}
		
		private void txtSaleTotalPrices_TextChanged(object sender, System.EventArgs e)
		{//注意总价变化了，优惠价也要变化
			
			//首先判断txtMortgagePercent不为空并且"认购首付款项计算"为选中状态
			if(ckbCacl.Checked)
			{
				// The copy holds the total the page last wrote, so Temp1 is how far the user
				// lowered the total, and that amount moves into the preferential price. Example:
				// copy 945000, typed 940000 and preferential 5000 give Temp1 = 5000 and a new
				// preferential price of 10000.
				decimal Temp1 = decimal.Parse(this.txtSaleTotalPriceCopy.Text) - decimal.Parse(this.txtSaleTotalPrices.Text);//总价差
				decimal Temp2 = Temp1 + decimal.Parse(this.txtPreferentialPrice.Text);
				this.txtPreferentialPrice.Text = Temp2.ToString();
				// The copy is updated before nCalculateTxTValue runs with mode 1. Unlike the other
				// handlers, the preferential price is not subtracted from the total afterwards.
				this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
				int intCalcMark = new CheckData().nCalculateTxTValue(this.txtSaleUnitPrice,this.txtSaleTotalPrices,
				this.txtDiscount,this.txtSaleArea,this.ddlCurrencySystem.SelectedItem.Value,decimal.Parse(this.lblTotalPrice.Text),1,
				this.nGetCompanyID(),this.nGetProjectID());				
			}
			this.GetMortgageMony();
		}

		/// <summary>
		/// 根据付款方案ID查出付款方案
		/// </summary>
		/// <param name="nTemplateID"></param>
		private void DisplayPaymentTypeData(int nTemplateID)
		{
			// Applies a payment template. Its bank take ratio becomes the mortgage percentage and
			// its discount the discount, with a template discount of 0 treated as 1. Unit and
			// total prices are then recomputed from the old unit price label.
			PaymentTemplateDetail objPaymentType = new PaymentTemplateDB().GetPaymentTemplateInfo(nTemplateID);
			
			//按揭比率率
			this.txtMortgagePercent.Text = (objPaymentType.dlBankTakeRatio * 100).ToString("n2");
			
			//折扣率=100%
			if (objPaymentType.dlDiscount == 0)
				objPaymentType.dlDiscount = 1;
			this.txtDiscount.Text = (objPaymentType.dlDiscount * 100).ToString("n2");

			//计算房屋单价（RMB加币种总价）、计算首付款
			string sLocalCurrencyCode =new CurrencySystemsDB(). sGetLocalCurrencyCode(this.nGetCompanyID());
			// The rate converts from the company's local currency to the currency selected in the
			// list.
			decimal dlCurrencyRate = new CurrencySystemsDB().dlExchangeRateTransfer(sLocalCurrencyCode,ddlCurrencySystem.SelectedItem.Value,this.nGetCompanyID());
			decimal dlRMBUnitPrice = decimal.Parse(lblUnitPrice.Text) * dlCurrencyRate;	
			this.txtSaleArea.Text = txtSaleArea.Text;
			decimal dlSaleArea = decimal.Parse(this.txtSaleArea.Text);
			// Example: old unit price 10,000.00, rate 1, discount 95.00 and area 100 give a unit
			// price of 9500 and a total of 950,000.00. With a preferential price of 5000 the total
			// box then reads 945000.00.
			decimal dlPrice = dlRMBUnitPrice * decimal.Parse(txtDiscount.Text) / 100;		//房屋单价（RMB）
			decimal dlTotalPrice = dlSaleArea*dlPrice;									                //房屋总价（RMB）
            this.txtSaleUnitPrice.Text = dlPrice.ToString("n2");
			this.txtSaleTotalPrices.Text = dlTotalPrice.ToString("n2");

		    //加上优惠价
            decimal dlTemp = decimal.Parse(this.txtSaleTotalPrices.Text) - decimal.Parse(this.txtPreferentialPrice.Text);
            this.txtSaleTotalPrices.Text = dlTemp.ToString();
            this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;

			this.GetMortgageMony();
		}

		/// <summary>
		/// Recomputes only when the list has items, since SelectedItem is null otherwise;
		/// GetMortgageMony is then called once more with the same inputs.
		/// </summary>
		private void ddlPaymentMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ddlPaymentMethod.Items.Count>0) 
				DisplayPaymentTypeData(int.Parse(this.ddlPaymentMethod.SelectedItem.Value));
			this.GetMortgageMony();
		}


		/// <summary>
		/// 获取按揭款
		/// </summary>
		private void GetMortgageMony()
		{
			// Asks ProcessMng for the mortgage on the current total under the selected template
			// and ratio, then shows the first payment as total minus mortgage. Example: total
			// 945000 and mortgage 661500 give 283,500.00. A parse or lookup error is swallowed
			// before anything is written, so both boxes keep their previous values.
			try
			{
				ProcessAmountDetail objRule = new ProcessAmountDetail(); 
				// Nothing counts as already paid, so the whole total is split between mortgage and
				// first payment.
				objRule.dlHavePaidMoney = 0;
				objRule.dlPayMoney = decimal.Parse(this.txtSaleTotalPrices.Text);
				objRule.nPaymentTemplateID = int.Parse(this.ddlPaymentMethod.SelectedItem.Value);
				// The percentage box holds 70.00 for 70%, so it is divided by 100.
				decimal dlMostgageRatio = decimal.Parse(this.txtMortgagePercent.Text)/100;

				decimal dlMostgageMony = new ProcessMng().dlGetMortgageMony(objRule,dlMostgageRatio);
				this.txtMortgage.Text = dlMostgageMony.ToString("n2");
				this.txtFirstPay.Text = (decimal.Parse(this.txtSaleTotalPrices.Text)-dlMostgageMony).ToString("n2");
			}
			catch
			{}
		
		}

		/// <summary>
		/// 保存合同
		/// </summary>
		private int SaveContract()
		{
			// Returns 0 without saving in query mode. In edit mode it returns the new contract ID,
			// or the negative result of nInsertContracts on failure.
			int nContractID = 0;
			if (this.txtIsQuery.Text == "0")
			{
                //修改旧合同
                ContractsDetail objNewContract = new ContractsDB().GetContractsInfo(int.Parse(this.txtOldContractID.Text));

                // The old contract is loaded as the base of the new one, so fields not set below,
                // such as the parking and fitment amounts, carry over. If an earlier save on this
                // page already made a new contract, ProcessDB.nBackProcess is called on it with 1
                // before another is inserted.
                if (int.Parse(this.txtNewContractID.Text) != 0)
                     new ProcessDB().nBackProcess(int.Parse(this.txtNewContractID.Text), 1);

                objNewContract.dlDiscount = decimal.Parse(this.txtDiscount.Text)/100;
                objNewContract.dlPreferentialPrice = decimal.Parse(this.txtPreferentialPrice.Text);
                // The house amount is the edited total, and the contract total adds the parking
                // and fitment amounts. Example: 945000 with 50000 parking and no fitment gives
                // 995000.
                objNewContract.dlHouseAmount = decimal.Parse(this.txtSaleTotalPrices.Text);
                objNewContract.dlSaleTotalPrices = decimal.Parse(this.txtSaleTotalPrices.Text)+ objNewContract.dlParkingAmount + objNewContract.dlFitmentAmount;                
                objNewContract.dlSaleUnitPrice = decimal.Parse(this.txtSaleUnitPrice.Text);
                objNewContract.dlBargainArea = decimal.Parse(this.txtSaleArea.Text);
                objNewContract.dlTakeRatio = decimal.Parse(this.txtMortgagePercent.Text)/100;
                objNewContract.dtSalesTime = DateTime.Parse(this.txtSalesTime.Text);
                objNewContract.nActivityStatus = 0;
                objNewContract.nHouseID = Int32.Parse(this.txtHouseID.Text);
                objNewContract.sHouseName = new HousesDB().sGetHouseName(objNewContract.nHouseID);
                objNewContract.nPaymentTemplateID = Int32.Parse(this.ddlPaymentMethod.SelectedItem.Value);
                objNewContract.nProjectID = this.nGetProjectID();
                objNewContract.nUserID = this.nGetUserID();
                objNewContract.sCurrencySystemCode= this.ddlCurrencySystem.SelectedItem.Value;
                objNewContract.sPaymentMethod = this.ddlPaymentMethod.SelectedItem.Text;
                objNewContract.sSales = this.ddlUserName.SelectedItem.Text;
                objNewContract.nUserID = this.nGetUserID();
                objNewContract.nHistoryStatus = 2;
                // Links the new record to the contract it was built from.
                objNewContract.nOldContractID = int.Parse(this.txtOldContractID.Text);
                objNewContract.dlFirstMoney = decimal.Parse(this.txtFirstPay.Text);

                OperatorDetail objOperator = new OperatorDetail();
                objOperator.dtOperatorDate = DateTime.Today;
                objOperator.nCompanyID = this.nGetCompanyID();
                objOperator.nOperatorID = this.nGetUserID();
                objOperator.nProjectID = this.nGetProjectID();
                // nInsertContracts receives operator details stamped with today's date and the
                // current company, project and user.
                nContractID = new ContractsMng().nInsertContracts(objNewContract, objOperator);

				// A negative ID is logged and returned without creating process rows.
				if(nContractID < 0)
				{
					TraceDebug.nWriteLog(0, "认购房间(新增合同出错)", "SaveContractAndH2C","返回值="+nContractID);
					return nContractID;
				}

				//产生认购进程表
				ProcessAmountDetail objRule = new ProcessAmountDetail(); 
				objRule.dlHavePaidMoney = 0;
				// Process rows are generated for the full contract total, including parking and
				// fitment, in the contract's currency, starting today.
				objRule.dlPayMoney = objNewContract.dlSaleTotalPrices;
				objRule.nPaymentTemplateID = objNewContract.nPaymentTemplateID;
				objRule.sCurrencySystem = objNewContract.sCurrencySystemCode;
				decimal dlMostgageRatio = decimal.Parse(this.txtMortgagePercent.Text)/100;
				decimal dlResult = new ProcessMng().nCreateProcessTemplate(objRule,nContractID,DateTime.Today,dlMostgageRatio);

			}
			
			return nContractID;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so every handler, Page_Load included, is
		/// attached before the page raises Load.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			//添加2005-12-08增加母版页
			this.CALDETEC_PageInit(this);

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbtHouse.Click += new System.EventHandler(this.lbtHouse_Click);
			this.lbtCheck.Click += new System.EventHandler(this.lbtCheck_Click);
			this.lbtNewContract.Click += new System.EventHandler(this.lbtNewContract_Click);
			this.lbtPoundage.Click += new System.EventHandler(this.lbtPoundage_Click);
			this.lbtProcess.Click += new System.EventHandler(this.lbtProcess_Click);
			this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtApplyOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtApplyOpen_Click);
			this.ibtNextApply.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextApply_Click);
			this.ibtCheckOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCheckOpen_Click);
			this.ibtPreCheck.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreCheck_Click);
			this.ibtNextCheck.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextCheck_Click);
			this.ibtNewContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewContractOpen_Click);
			this.ddlPaymentMethod.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentMethod_SelectedIndexChanged);
			this.ddlCurrencySystem.SelectedIndexChanged += new System.EventHandler(this.ddlCurrencySystem_SelectedIndexChanged);
			this.txtMortgagePercent.TextChanged += new System.EventHandler(this.txtMortgagePercent_TextChanged);
			this.txtDiscount.TextChanged += new System.EventHandler(this.txtDiscount_TextChanged);
            this.txtPreferentialPrice.TextChanged += new System.EventHandler(this.txtPreferentialPrice_TextChanged);
			this.txtSaleUnitPrice.TextChanged += new System.EventHandler(this.txtSaleUnitPrice_TextChanged);
			this.txtSaleArea.TextChanged += new System.EventHandler(this.txtSaleArea_TextChanged);
			this.txtSaleTotalPrices.TextChanged += new System.EventHandler(this.txtSaleTotalPrices_TextChanged);
			this.txtMortgage.TextChanged += new System.EventHandler(this.txtMortgage_TextChanged);
			this.ibtCreateProcessAgain.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCreateProcessAgain_Click);
			this.ibtPreNewContract.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreNewContract_Click);
			this.ibtNextNewContract.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextNewContract_Click);
			this.ibtPoundageOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPoundageOpen_Click);
			this.ibtPrePoundage.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrePoundage_Click);
			this.ibtNextPoundage.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextPoundage_Click);
			this.ibtProcessOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtProcessOpen_Click);
			this.ibtAddProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAddProcess_Click);
			this.ibtEditProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtEditProcess_Click);
			this.ibtDeleteProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDeleteProcess_Click);
			this.ibtPreProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreProcess_Click);
			this.ibtFinish.Click += new System.Web.UI.ImageClickEventHandler(this.ibtFinish_Click);
			this.ibtCancel.Unload += new System.EventHandler(this.ibtCancel_Unload);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Each link and image button toggles one section through Setup, and the two controls for
		/// the same section pass the same number.
		/// </summary>
		private void lbtHouse_Click(object sender, System.EventArgs e)
		{
			this.Setup(0);
		}

		private void lbtApply_Click(object sender, System.EventArgs e)
		{
			this.Setup(1);
		}

		private void lbtCheck_Click(object sender, System.EventArgs e)
		{
			this.Setup(2);
		}

		private void lbtNewContract_Click(object sender, System.EventArgs e)
		{
			this.Setup(3);
		}

		private void lbtPoundage_Click(object sender, System.EventArgs e)
		{
			this.Setup(4);
		}

		private void lbtProcess_Click(object sender, System.EventArgs e)
		{
			this.Setup(5);
		}

		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Setup(0);
		}

		private void ibtApplyOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Setup(1);
		}

		private void ibtCheckOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Setup(2);
		}

		private void ibtNewContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Setup(3);
		}

		private void ibtPoundageOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Setup(4);
		}

		private void ibtProcessOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Setup(5);
		}

		/// <summary>
		/// 显示设置
		/// </summary>
		/// <param name="nSetupNo">欲设置的显示内容</param>
		private void Setup(int nSetupNo)
		{
			// Flips the visibility of the one panel picked by nSetupNo (0 house, 1 apply, 2 check,
			// 3 new contract, 4 poundage, 5 process). It then sets each of the six sections'
			// marker image and toggle-button image to match its panel. Other numbers only resync
			// the images, and any exception is swallowed.
			try
			{
				switch(nSetupNo)
				{
					case 0:		//楼盘资料
						this.pnlHouseInfo.Visible = !this.pnlHouseInfo.Visible;
						break;
					case 1:		//申请调价信息
						this.pnlApplyInfo.Visible = !this.pnlApplyInfo.Visible;
						break;
					case 2:		//审批信息
						this.pnlCheckInfo.Visible = !this.pnlCheckInfo.Visible;
						break;
					case 3:		//合同明细
						this.pnlNewContractInfo.Visible = !this.pnlNewContractInfo.Visible;
						break;
					case 4:		//退还资料
						this.pnlPoundageInfo.Visible = !this.pnlPoundageInfo.Visible;
						break;
					case 5:		//执行进程
						this.pnlProcessInfo.Visible = !this.pnlProcessInfo.Visible;
						// The process grid follows the process panel's visibility.
						this.dgdSaleTempProcess.Visible = this.pnlProcessInfo.Visible;
						break;

				}

				if (this.pnlHouseInfo.Visible)
				{
					this.imgHouse.Visible = true;
					// An open section gets one button image and a closed section the other; all
					// six sections use the same pair.
					this.ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					this.imgHouse.Visible = false;
					this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
				}
				
				if (this.pnlApplyInfo.Visible)
				{
					this.imgApply.Visible = true;
					this.ibtApplyOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					this.imgApply.Visible = false;
					this.ibtApplyOpen.ImageUrl = "../../Images/tan-07.gif";
				}
				
				if (this.pnlCheckInfo.Visible)
				{
					this.imgCheck.Visible = true;
					this.ibtCheckOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					this.imgCheck.Visible = false;
					this.ibtCheckOpen.ImageUrl = "../../Images/tan-07.gif";
				}
				
				if (this.pnlNewContractInfo.Visible)
				{
					this.imgNewContract.Visible = true;
					this.ibtNewContractOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					this.imgNewContract.Visible = false;
					this.ibtNewContractOpen.ImageUrl = "../../Images/tan-07.gif";
				}				

				if (this.pnlPoundageInfo.Visible)
				{
					this.imgPoungage.Visible = true;
					this.ibtPoundageOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					this.imgPoungage.Visible = false;
					this.ibtPoundageOpen.ImageUrl = "../../Images/tan-07.gif";
				}

				if (this.pnlProcessInfo.Visible)
				{
					this.imgProcess.Visible = true;
					this.ibtProcessOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					this.imgProcess.Visible = false;
					this.ibtProcessOpen.ImageUrl = "../../Images/tan-07.gif";
				}

			}
			catch
			{}
		}

		/// <summary>
		/// Next and previous buttons hide the current panel and force the target panel hidden
		/// first, so Setup's toggle always leaves the target shown. Here the check panel is hidden,
		/// then Setup(2) flips it to visible.
		/// </summary>
		private void ibtNextApply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//下一步时把操作按钮关闭
			this.pnlApplyInfo.Visible=false;
			this.pnlCheckInfo.Visible=false;
			Setup(2);
		}
		private void ibtNextCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//下一步时把操作按钮关闭
			this.pnlCheckInfo.Visible=false;
			this.pnlNewContractInfo.Visible=false;
			Setup(3);
		}
		private void ibtPreCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//上一步时把操作按钮关闭
			this.pnlApplyInfo.Visible=false;
			this.pnlCheckInfo.Visible=false;
			Setup(1);
		}
		/// <summary>
		/// In query mode this only moves on to the poundage section. Otherwise it saves the new
		/// contract and stores the returned ID, even a negative one, in txtNewContractID. On
		/// success it shows the process rows and moves on; on failure an alert script is written
		/// and the section stays open.
		/// </summary>
		private void ibtNextNewContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//判断是否是查询页面总进来
			if(Request.Params["nHouseEventID"] != null)
			{
				//下一步时把操作按钮关闭
				this.pnlNewContractInfo.Visible=false;
				this.pnlPoundageInfo.Visible=false;
				Setup(4);
			}
			else
			{
				//保存认购信息
				int nID = SaveContract();
				this.txtNewContractID.Text = nID.ToString();
				if(nID < 0)
				{
					Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
				}
				else
				{
					DisplaySaleProcess();
					//下一步时把操作按钮关闭
					this.pnlNewContractInfo.Visible=false;
					this.pnlPoundageInfo.Visible=false;
					Setup(4);
				}
			}
		}
		private void ibtPreNewContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//上一步时把操作按钮关闭
			this.pnlNewContractInfo.Visible=false;
			this.pnlCheckInfo.Visible=false;
			Setup(2);
		}
		private void ibtNextPoundage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//下一步时把操作按钮关闭
			this.pnlPoundageInfo.Visible=false;
			this.pnlProcessInfo.Visible=false;
			Setup(5);
		}
		private void ibtPrePoundage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//上一步时把操作按钮关闭
			this.pnlPoundageInfo.Visible=false;
			this.pnlNewContractInfo.Visible=false;
			Setup(3);
		}
		private void ibtPreProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//上一步时把操作按钮关闭
			this.pnlProcessInfo.Visible=false;
			this.pnlPoundageInfo.Visible=false;
			Setup(4);
		}

		/// <summary>
		/// 按价格条件重新生成进程
		/// </summary>
		private void ibtCreateProcessAgain_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Saves again from the current prices: SaveContract passes any earlier new contract to
			// nBackProcess and creates a fresh contract with its process rows. In query mode
			// SaveContract returns 0, and DisplaySaleProcess then returns at once.
			int nID = this.SaveContract();
			this.txtNewContractID.Text = nID.ToString();
			if(nID < 0)
			{
				Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
			}
			else
			{
				DisplaySaleProcess();
			}
		}

		/// <summary>
		/// 显示认购业务进程
		/// </summary>
		public void DisplaySaleProcess()
		{
			// Fills the process grid for txtNewContractID and, in edit mode, the distributed and
			// undistributed money. It returns without touching the grid when the ID is 0 or the
			// contract lookup throws.
			int nNewContractID = int.Parse(this.txtNewContractID.Text);
			string[] sFields = new string[1]{"*"};
			string[] sParams = new string[2]{"nContractID", "nSystemOperateID"};	
			// Selects rows of this contract whose nSystemOperateID is not 0.
			string[] sParamValues = new string[2]{"=" + nNewContractID, "<>0"};
			if (nNewContractID == 0)
			{
				return;
			}

			string sCurrencySystem = "";
			try
			{
				// The contract's currency is the target for converting each row's amount.
				sCurrencySystem = new ContractsDB().GetContractsInfo(nNewContractID).sCurrencySystemCode;
			}
			catch
			{
				return;
			}

			SaleProcessTemplateDetail[] objSaleProcessDetail;
			ProcessEntryDetail[] objProcessDetail;
			DataTable objTable;
			// Query mode shows the saved process entries. Edit mode shows the template rows
			// generated by SaveContract and also works out the money figures.
			if(Request.Params["nHouseEventID"] !=  null)
			{
				objProcessDetail = new ProcessDB().GetSaleProcessesInfo(sFields, sParams, sParamValues);
				objTable = ArraryToDataTable.rConvertArraryToDataTable(objProcessDetail, typeof(ProcessEntryDetail));
			}
			else
			{
				objSaleProcessDetail = new SaleProcessTemplateDB().GetSaleProcessTemplateInfo(sFields, sParams, sParamValues);
				if (objSaleProcessDetail == null)
				{
					TraceDebug.nWriteLog(0, "认购房间(查询进程表 资料不存在)", "DisplayH2C","sQueryContent="+sFields+", sParamName="+sParams+", sParamValue="+sParamValues);
					return;
				}
				decimal dlJionAmount = 0;
				//加入车位款和精装修款
				for (int i=0; i<objSaleProcessDetail.Length; i++)
				{
					// Only rows of these two payment types count as distributed, each converted
					// from its own currency into the contract's currency.
					if(objSaleProcessDetail[i].nPaymentType == 110 || objSaleProcessDetail[i].nPaymentType == 260) //按揭费用和老客户保留
						dlJionAmount +=  objSaleProcessDetail[i].dlMoneyToPay * new CurrencySystemsDB().dlExchangeRateTransfer(objSaleProcessDetail[i].sCurrencySystemCode,sCurrencySystem,nGetCompanyID());
				}

				// The extra-amounts text is rebuilt from scratch on every call.
				this.txtJoinAmount.Text = "";

				decimal dlPurchaInfoAmount = 0;
				//获取认购合同信息
				ContractsDetail objContract = new ContractsDB().GetContractsInfo(int.Parse(this.txtNewContractID.Text));
				if(objContract != null)
				{
					if(objContract.dlParkingAmount > 0)
					{
						this.txtJoinAmount.Text += "车位款："+objContract.dlParkingAmount.ToString("n2")+" 元";
						dlPurchaInfoAmount += objContract.dlParkingAmount;
					}

					if(objContract.dlFitmentAmount > 0)
					{
						this.txtJoinAmount.Text += "；装修款："+objContract.dlFitmentAmount.ToString("n2")+" 元";
						dlPurchaInfoAmount += objContract.dlFitmentAmount;
					}
				}

				if(dlPurchaInfoAmount != 0)
					this.txtJoinAmount.Visible = true;
				else
					this.txtJoinAmount.Visible = false;
			
				this.txtDistruMoney.Text = dlJionAmount.ToString("n2");
				// Undistributed money is the house total plus parking and fitment minus
				// distributed money. Example: 945000 + 50000 - 995000 = 0.00 lets Finish proceed,
				// while 945000 + 50000 - 900000 = 95,000.00 blocks it.
				this.txtUnDistruMoney.Text = (decimal.Parse(this.txtSaleTotalPrices.Text) + dlPurchaInfoAmount - dlJionAmount).ToString("n2");
				

				objTable = ArraryToDataTable.rConvertArraryToDataTable(objSaleProcessDetail, typeof(SaleProcessTemplateDetail));
			}

			//增加2列：完成时间和完成时间限制
			objTable.Columns.Add(new DataColumn("sFinishTime", typeof(string)));
			// The grid binds to added string columns so dates show in the short "d" format.
			objTable.Columns.Add(new DataColumn("sFinishTimeLimit", typeof(string)));
			for (int i=0; i< objTable.Rows.Count; i++)
			{
				objTable.Rows[i]["sFinishTimeLimit"] = DateTime.Parse(objTable.Rows[i]["dtFinishTimeLimit"].ToString()).ToString("d");
				// A finish time equal to 1 January 1900 is shown as an empty string; any other
				// finish time is shown as a short date.
				if(DateTime.Parse(objTable.Rows[i]["dtFinishTime"].ToString()) == DateTime.Parse("1900-1-1"))
				{
					objTable.Rows[i]["sFinishTime"]="";
				}
				else
				{
					objTable.Rows[i]["sFinishTime"]=DateTime.Parse(objTable.Rows[i]["dtFinishTime"].ToString()).ToString("d");
				}
			}

			this.dgdSaleTempProcess.DataSource = objTable;
			this.dgdSaleTempProcess.DataBind();
		
		}

		/// <summary>
		/// 增加业务进程
		/// </summary>
		private void ibtAddProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Does nothing when the grid is empty. Otherwise it opens the detail control for a new
			// row (ID 0) on the new contract and refreshes the grid when that contract ID is not
			// 0.
			if(this.dgdSaleTempProcess.Items.Count == 0)	return;
			this.pnlUCSaleTempProcessDetail.Visible = true;
			//前面的是nSaleTempProID=进程编号，nContractID=认购编号，p_nOption= 操作方式，p_nOldProjectID操作来源（3=认购）
			this.UCSaleTempProcessDetail1.SetSaleTempProcessData(0, Int32.Parse(this.txtNewContractID.Text), 1, 3);
			if(Int32.Parse(this.txtNewContractID.Text) != 0)
				this.DisplaySaleProcess();
		}


		/// <summary>
		/// 修改业务进程
		/// </summary>
		private void ibtEditProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dgdSaleTempProcess.SelectedItem == null)	return;
			// The process ID is read from the first cell of the selected grid row.
			int nSaleID = int.Parse(this.dgdSaleTempProcess.SelectedItem.Cells[0].Text);
			
			this.pnlUCSaleTempProcessDetail.Visible = true;
			//前面的是进程ID，认购编号，操作方式，操作来源（认购）
			this.UCSaleTempProcessDetail1.SetSaleTempProcessData(nSaleID, Int32.Parse(this.txtNewContractID.Text), 2, 3);
		}

		/// <summary>
		/// 删除业务进程
		/// </summary>
		private void ibtDeleteProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dgdSaleTempProcess.SelectedItem == null)	return;
			int nSaleID = int.Parse(this.dgdSaleTempProcess.SelectedItem.Cells[0].Text);
			
			// Deletes the selected template row by that ID.
			new SaleProcessTemplateDB().nDeleteSaleProcessTemplate(nSaleID);
		}

		/// <summary>
		/// 点击完成，保存所有的币种换算之前的资料和显示信息
		/// </summary>
		private void ibtFinish_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			// Edit mode checks distribution, saves the mortgage figures on the new contract,
			// records the change and event through nChangeHouseDiscount, unlocks the house and
			// leaves. Query mode saves nothing and sends the user to the financial page for the
			// old contract.
			if(this.txtIsQuery.Text == "0")
			{	
				try
				{
					// Undistributed money above zero, or text that does not parse, stops Finish
					// with an alert; zero or a negative amount passes.
					if( decimal.Parse(this.txtUnDistruMoney.Text) > 0)
					{
						Response.Write("<script language = 'javascript'>alert('房款分配不正确！');</script>");
						return;
					}
				}
				catch
				{
					Response.Write("<script language = 'javascript'>alert('房款分配不正确！');</script>");
					return;
				}

                OperatorDetail objOperator = new OperatorDetail();
                objOperator.dtOperatorDate = DateTime.Today;
                objOperator.nCompanyID = nGetCompanyID();
                objOperator.nOperatorID = nGetUserID();
                objOperator.nProjectID = nGetProjectID();

                //修改合同[按揭比率,按揭金额]
                ContractsDetail objContract =new ContractsDB().GetContractsInfo(int.Parse(this.txtNewContractID.Text));
                // Only the mortgage amount and ratio are updated on the new contract here;
                // SaveContract already wrote its other terms.
                objContract.dlTakeMoney = decimal.Parse(this.txtMortgage.Text);
                objContract.dlTakeRatio = decimal.Parse(this.txtMortgagePercent.Text)/100;
                new ContractsDB().nUpdateContracts(objContract);
				

				//加入楼盘大事记
				HouseEventsDetail objEvent = new HouseEventsDetail();
				objEvent.dtApplyDate = DateTime.Today;
				objEvent.dtCheckDate = DateTime.Today;
				objEvent.dtConfirmDate = DateTime.Today;
				objEvent.dtFinanceCheckDate = DateTime.Today;
				objEvent.dtHappenDateTime = DateTime.Today;
				objEvent.nContractID = Int32.Parse(this.txtNewContractID.Text);
				objEvent.sDescription = "";
				// The description records only what changed, compared as text between the old
				// labels and the edit boxes, and it starts with today's date in every case.
				// Example: a payment plan change from A to B with the discount unchanged gives the
				// date followed by the payment change text.
				if (this.lblPaymentType.Text != this.ddlPaymentMethod.SelectedItem.Text)
				{
					objEvent.sDescription += DateTime.Today.ToString("d")+"--付款方案由:"+this.lblPaymentType.Text+"--更改为:"+this.ddlPaymentMethod.SelectedItem.Text;
				}
				if(objEvent.sDescription.Trim() == "")
				{
					objEvent.sDescription += DateTime.Today.ToString("d");
				}

				if (this.txtDiscount.Text != this.lblDiscount.Text)
				{
					objEvent.sDescription += "--折扣由:"+this.lblDiscount.Text+"%--更改为:"+ this.txtDiscount.Text+"%";
				}
				if(objEvent.sDescription.Trim() == "")
				{
					objEvent.sDescription += DateTime.Today.ToString("d");
				}
                // Compared as text against the label that GetContractInfo formatted with "n2".
                if (this.lblPreferentialPrice.Text != this.txtPreferentialPrice.Text)
                {
                    //优惠价
                    objEvent.sDescription += "--优惠价由: " + this.lblPreferentialPrice.Text + "更改为:" + this.txtPreferentialPrice.Text;
                }
				objEvent.nEventType = 7;		//7换房折扣（？）
				objEvent.nHouseID = Int32.Parse(this.txtHouseID.Text);
				objEvent.nProcessID = -1;
				objEvent.nProjectID = this.nGetProjectID();

				//用于生成调价日志
				HouseDiscountsDetail objHouseDiscount = new HouseDiscountsDetail();
				objHouseDiscount.nProjectID = this.nGetProjectID();
				objHouseDiscount.sReason = this.txtReason.Text;
				// Percentages are stored as fractions, so 95.00 becomes 0.95.
				objHouseDiscount.dlOldDiscount = decimal.Parse(this.lblDiscount.Text)/100;
				objHouseDiscount.dlNewDiscount = decimal.Parse(this.txtDiscount.Text)/100;
				objHouseDiscount.dlOldPrices = decimal.Parse(this.lblUnitPrice.Text);
				objHouseDiscount.dlNewPrices = decimal.Parse(this.txtSaleUnitPrice.Text);
				objHouseDiscount.dlMoneyBackConfirm = decimal.Parse(this.txtAmount.Text);
				objHouseDiscount.sMoneyBackExecutor = this.txtSales.Text;
				objHouseDiscount.dlHandlingCharge = decimal.Parse(this.txtPoundage.Text);
				objHouseDiscount.sCurrencySystemCode = this.ddlCurrencySystem.SelectedItem.Value;
				// Each date box is read with DateTime.Parse, so each must hold a date in the
				// current culture's format.
				objHouseDiscount.dtHandlingChargeDate = DateTime.Parse(this.txtApplyDate.Text);
				objHouseDiscount.nOldContractID = Int32.Parse(this.txtOldContractID.Text);
				objHouseDiscount.nNewContractID = Int32.Parse(this.txtNewContractID.Text);
				objHouseDiscount.sConfirmByCharge = this.txtConfirm1.Text;
				objHouseDiscount.sChargeProcessMind = this.txtMind1.Text;
				objHouseDiscount.dtChargeConfirmDate = DateTime.Parse(this.txtDate1.Text);
				objHouseDiscount.sConfirmByManager = this.txtConfirm2.Text;
				objHouseDiscount.sManagerProcessMind = this.txtMind2.Text;
				objHouseDiscount.dtManagerConfirmDate = DateTime.Parse(this.txtDate2.Text);
				objHouseDiscount.sConfirmByFinancialPrincipal = this.txtConfirm3.Text;
				objHouseDiscount.sFinancialParincipalProcessMind = this.txtMind3.Text;
				objHouseDiscount.dtFinancialPrincipalConfirmDate = DateTime.Parse(this.txtDate3.Text);
				objHouseDiscount.sConfirmByCompanyLeader = this.txtConfirm6.Text;
				objHouseDiscount.sCompanyLeaderProcessMind = this.txtMind6.Text;
				objHouseDiscount.dtCompanyLeaderConfirmDate = DateTime.Parse(this.txtDate6.Text);
				objHouseDiscount.nOldContractID = int.Parse(this.txtOldContractID.Text);
				objHouseDiscount.sProcessMemo = this.txtMemo.Text;

                // On failure an alert is written and the method returns before unlocking, so the
                // house stays locked and the user stays on the page.
                int nResult = new ProcessMng().nChangeHouseDiscount(objHouseDiscount, objOperator, objEvent);
				if(nResult < 0)
				{
					Response.Write("<script language = 'javascript'>alert('保存失败,请稍后再试！');</script>");
					return;
				}
				
                ProductLockDetail objLock = new ProductLockDetail();
                // Unlocking uses status 1 with the same user, product, type and reason as the lock
                // taken in Page_Load.
                objLock.nLockStatus = 1;
                objLock.nLockUserID = nUserID;
                objLock.nProductID = int.Parse(this.txtHouseID.Text);
                objLock.nProductType = 1;
                objLock.sLockReason = "更改付款方案/折扣";
                int nLock = new ProcessMng().nUnLockProduct(objLock);
                
                // Returns to the house page through the wait-and-redirect page.
                Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + this.txtHouseID.Text);
			}
			else
			{//代入查询参数转到财务操作
				string sQueryParamName = "";
				string sQueryParamValue="";
				string sReturnUrlTmp="";
				sReturnUrlTmp = "Velvaria.aspx?nHouseID="+this.txtHouseID.Text;
				// Builds one ReturnUrl value for the wait-and-redirect page. The nested ShowUrl
				// and ReturnUrl parts are joined with "||" and the inner parameters with "$$", and
				// the financial page receives the old contract ID with product type 1.
				sQueryParamName = "../../Include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+this.txtOldContractID.Text+"$$nProductType=1"+"||ReturnUrl=../Sales/"+sReturnUrlTmp;//现在是原合同编号
				Response.Redirect(sQueryParamName);
			}
		}

		/// <summary>
		/// Releases the lock taken in Page_Load and returns to the house page without running the
		/// Finish steps.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

            //解锁产品
            ProductLockDetail objLock = new ProductLockDetail();
            objLock.nLockStatus = 1;
            objLock.nLockUserID = nUserID;
            objLock.nProductID = int.Parse(this.txtHouseID.Text);
            objLock.nProductType = 1;
            objLock.sLockReason = "更改付款方案/折扣";
            int nLock = new ProcessMng().nUnLockProduct(objLock);

            Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + this.txtHouseID.Text);
        }

		private void txtMortgagePercent_TextChanged(object sender, System.EventArgs e)
		{
			// Only refreshes the mortgage and first payment; prices stay as they are.
			this.GetMortgageMony();			
		}

		private void ibtCancel_Unload(object sender, System.EventArgs e)
		{
			
		}
		//货币转换
		private void ddlCurrencySystem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//更改币种 ,首先cont中的价格还是为人民币，只需要对总价和单价进行转换，然后计算首付款项与按揭款
			//首先计算单价
			string sLocalCurrencyCode =new CurrencySystemsDB(). sGetLocalCurrencyCode(this.nGetCompanyID());
			// Converts from local currency to the chosen one, with the old unit price label taken
			// as local currency. Example: 10,000.00 at a rate of 0.5 gives 5,000.00.
			decimal dlCurrencyRate = new CurrencySystemsDB().dlExchangeRateTransfer(sLocalCurrencyCode,ddlCurrencySystem.SelectedItem.Value,this.nGetCompanyID());
			this.txtSaleUnitPrice.Text = (decimal.Parse(this.lblUnitPrice.Text) * dlCurrencyRate).ToString("n2");
			
			//首先判断txtMortgagePercent不为空并且"认购首付款项计算"为选中状态
			if(ckbCacl.Checked)
			{
				//首先将总价带回txtToltal
				int intCalcMark = new CheckData().nCalculateTxTValue(this.txtSaleUnitPrice,this.txtSaleTotalPrices,
					this.txtDiscount,this.txtSaleArea,this.ddlCurrencySystem.SelectedItem.Value,decimal.Parse(this.lblTotalPrice.Text),2,
					this.nGetCompanyID(),this.nGetProjectID());
				
                //更新成交总价
                decimal dlTemp = decimal.Parse(this.txtSaleTotalPrices.Text) - decimal.Parse(this.txtPreferentialPrice.Text);
                // With automatic calculation on, nCalculateTxTValue runs with mode 2 and the
                // preferential price is taken off the total, as in the other handlers.
                this.txtSaleTotalPrices.Text = dlTemp.ToString();
                this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
			}
			
			this.GetMortgageMony();
		}

		/// <summary>
		/// Passes mode 4 to nCalculateTxTValue; otherwise it follows the same steps as the discount
		/// handler.
		/// </summary>
		private void txtSaleArea_TextChanged(object sender, System.EventArgs e)
		{//注意面积变化了，优惠价也要变化
			//首先判断txtMortgagePercent不为空并且"认购首付款项计算"为选中状态
			if(ckbCacl.Checked)
			{
				//首先将总价带回txtToltal
				int intCalcMark = new CheckData().nCalculateTxTValue(this.txtSaleUnitPrice,this.txtSaleTotalPrices,
					this.txtDiscount,this.txtSaleArea,this.ddlCurrencySystem.SelectedItem.Value,decimal.Parse(this.lblTotalPrice.Text),4,
					this.nGetCompanyID(),this.nGetProjectID());
				
                //更新成交总价
                decimal dlTemp = decimal.Parse(this.txtSaleTotalPrices.Text) - decimal.Parse(this.txtPreferentialPrice.Text);
                this.txtSaleTotalPrices.Text = dlTemp.ToString();
                this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
			}
			this.GetMortgageMony();

		}

		private void txtMortgage_TextChanged(object sender, System.EventArgs e)
		{
			if(ckbCacl.Checked)
			{
				// Runs only when automatic calculation is checked, and the total must be nonzero
				// for the division below.
				decimal decTotalPower = decimal.Parse(this.txtSaleTotalPrices.Text);
				decimal decMortgageAmount = decimal.Parse(this.txtMortgage.Text);
				// Derives the percentage from a typed mortgage amount, rounded to four decimal
				// places before scaling. Example: 661500 / 945000 = 0.7 shows as 70.0, while
				// 600000 / 945000 rounds to 0.6349 and shows as 63.4900.
				decimal decMortgagePercent = Math.Round(decMortgageAmount/decTotalPower,4)  * 100;
				// The typed mortgage is kept as entered and the first payment becomes the
				// difference, e.g. 945000 - 661500 = 283500. The result is not passed through
				// GetMortgageMony.
				this.txtMortgagePercent.Text = decMortgagePercent.ToString();
				//need to display down payment and refresh display
				this.txtFirstPay.Text = (decTotalPower-decMortgageAmount ).ToString();
			}
		}

		private void txtPreferentialPrice_TextChanged(object sender, System.EventArgs e)
		{

			// Recomputes the total with mode 2, then subtracts the newly typed preferential price,
			// so the total reflects the new value. The copy is refreshed to match.
			if(ckbCacl.Checked)
			{
				//首先将总价带回txtToltal
				int intCalcMark = new CheckData().nCalculateTxTValue(this.txtSaleUnitPrice,this.txtSaleTotalPrices,
					this.txtDiscount,this.txtSaleArea,this.ddlCurrencySystem.SelectedItem.Value,decimal.Parse(this.lblTotalPrice.Text),2,
					this.nGetCompanyID(),this.nGetProjectID());

                //优惠价
                decimal dlTemp1 = decimal.Parse(this.txtSaleTotalPrices.Text) - decimal.Parse(this.txtPreferentialPrice.Text);//总价差
                this.txtSaleTotalPrices.Text = dlTemp1.ToString();
                this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
            }
		}
	}
}
