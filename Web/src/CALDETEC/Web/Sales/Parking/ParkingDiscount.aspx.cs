/*
 * Drives a multi-step page that changes the discount and payment plan of an existing parking sale
 * contract, or shows an already recorded discount change when an event id is supplied. On first
 * load it fills read-only labels from the old contract and loads the payment template and currency
 * lists. In edit mode it also locks the parking product. Hidden text boxes carry the parking id,
 * the old and new contract ids and a query flag across postbacks. Editing the price fields
 * recalculates unit price, total, mortgage and first payment, and leaving the new-contract step
 * inserts a replacement contract and builds its payment process. Finish checks that the process
 * rows cover the total, records the change through ParkingProcessMng, unlocks the product and
 * redirects; in view mode it instead redirects to a payment operation page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.Web.Toolkit;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.Sales.Parking
{
	/// <summary>
	/// Inherits PageBase, whose CALDETEC_PageInit and nGetCompanyID are called below.
	/// </summary>
	public class ParkingDiscount : PageBase
	{
		/// <summary>
		/// These protected control fields are matched by ID to the server controls in the page
		/// markup. The panels pnlHouseInfo, pnlApplyInfo, pnlCheckInfo, pnlNewContractInfo,
		/// pnlPoundageInfo and pnlProcessInfo are the collapsible steps that Setup switches.
		/// </summary>
		protected System.Web.UI.WebControls.RangeValidator  rgvPoundage;
		protected System.Web.UI.WebControls.RangeValidator  rgvAmount;
		protected System.Web.UI.WebControls.RangeValidator  rgvSalesDate;
		protected System.Web.UI.WebControls.RangeValidator  rgvSalesArea;
		protected System.Web.UI.WebControls.RangeValidator  rgvTotalPrice;
		protected System.Web.UI.WebControls.RangeValidator  rgvSalesUnitPrice;
		protected System.Web.UI.WebControls.RangeValidator  rgvDiscount;
		protected System.Web.UI.WebControls.RangeValidator  rgvMortgagePercent;
		protected System.Web.UI.WebControls.RangeValidator rgvDate6;
		protected System.Web.UI.WebControls.RangeValidator rgvDate3;
		protected System.Web.UI.WebControls.RangeValidator rgvDate2;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.RangeValidator rgvApplyDate;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtFinish;
		protected System.Web.UI.WebControls.ImageButton ibtPreProcess;
		protected System.Web.UI.WebControls.ImageButton ibtDeleteProcess;
		protected System.Web.UI.WebControls.ImageButton ibtEditProcess;
		protected System.Web.UI.WebControls.ImageButton ibtAddProcess;
		protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;
		protected System.Web.UI.WebControls.Panel  pnlProcessInfo;
		protected System.Web.UI.WebControls.ImageButton  ibtProcessOpen;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Image Image7;
		protected System.Web.UI.WebControls.ImageButton ibtNextPoundage;
		protected System.Web.UI.WebControls.ImageButton ibtPrePoundage;
		protected System.Web.UI.WebControls.TextBox txtPoundage;
		protected System.Web.UI.WebControls.TextBox txtAmount;
		protected System.Web.UI.WebControls.TextBox txtSales;
		protected System.Web.UI.WebControls.Panel  pnlPoundageInfo;
		protected System.Web.UI.WebControls.ImageButton  ibtPoundageOpen;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.ImageButton ibtNextNewContract;
		protected System.Web.UI.WebControls.ImageButton ibtPreNewContract;
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.TextBox Textbox21;
		protected System.Web.UI.WebControls.TextBox Textbox22;
		protected System.Web.UI.WebControls.ImageButton ibtCreateProcessAgain;
		/// <summary>
		/// Holds the sale total minus the converted sum of the payment-type 110 and 260 process
		/// rows; ibtFinish_Click refuses to continue while this parses as greater than zero.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtUnDistruMoney;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		/// <summary>
		/// Written by GetMortgageMony and SaveContract; ibtFinish_Click parses this label and
		/// SaveContract parses txtFirstPay, so both must hold numeric text by then.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtMortgage;
		protected System.Web.UI.WebControls.Label txtFirstPay;
		protected System.Web.UI.WebControls.TextBox txtSalesTime;
		protected System.Web.UI.WebControls.TextBox txtSaleTotalPrices;
		protected System.Web.UI.WebControls.TextBox txtSaleArea;
		protected System.Web.UI.WebControls.TextBox txtSaleUnitPrice;
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		protected System.Web.UI.WebControls.TextBox txtMortgagePercent;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystem;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentMethod;
		protected System.Web.UI.WebControls.Panel  pnlNewContractInfo;
		protected System.Web.UI.WebControls.ImageButton  ibtNewContractOpen;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton ibtNextCheck;
		protected System.Web.UI.WebControls.ImageButton ibtPreCheck;
		protected System.Web.UI.WebControls.TextBox txtMind6;
		protected System.Web.UI.WebControls.TextBox txtDate6;
		protected System.Web.UI.WebControls.TextBox txtConfirm6;
		protected System.Web.UI.WebControls.TextBox txtMind3;
		protected System.Web.UI.WebControls.TextBox txtDate3;
		protected System.Web.UI.WebControls.TextBox txtConfirm3;
		protected System.Web.UI.WebControls.TextBox txtMind2;
		protected System.Web.UI.WebControls.TextBox txtDate2;
		protected System.Web.UI.WebControls.TextBox txtConfirm2;
		protected System.Web.UI.WebControls.TextBox txtMind1;
		protected System.Web.UI.WebControls.TextBox txtDate1;
		protected System.Web.UI.WebControls.TextBox txtConfirm1;
		protected System.Web.UI.WebControls.Panel  pnlCheckInfo;
		protected System.Web.UI.WebControls.ImageButton  ibtCheckOpen;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.ImageButton ibtNextApply;
		protected System.Web.UI.WebControls.TextBox txtReason;
		protected System.Web.UI.WebControls.TextBox txtApplyDate;
		protected System.Web.UI.WebControls.Panel  pnlApplyInfo;
		protected System.Web.UI.WebControls.ImageButton  ibtApplyOpen;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label lblSales;
		protected System.Web.UI.WebControls.Label lblStatue;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblTotalPrice;
		protected System.Web.UI.WebControls.Label lblUnitPrice;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblPaymentType;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Panel  pnlHouseInfo;
		protected System.Web.UI.WebControls.ImageButton  ibtHouseOpen;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Image Image1;
		/// <summary>
		/// "0" means edit mode and "1" means view mode for a recorded discount event; SaveContract
		/// and ibtFinish_Click branch on it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox  txtIsQuery;
		protected System.Web.UI.WebControls.LinkButton  lbtProcess;
		protected System.Web.UI.WebControls.Image  imgProcess;
		protected System.Web.UI.WebControls.LinkButton  lbtPoundage;
		protected System.Web.UI.WebControls.Image  imgPoungage;
		protected System.Web.UI.WebControls.LinkButton  lbtNewContract;
		protected System.Web.UI.WebControls.Image  imgNewContract;
		protected System.Web.UI.WebControls.LinkButton  lbtCheck;
		protected System.Web.UI.WebControls.Image  imgCheck;
		protected System.Web.UI.WebControls.LinkButton  lbtApply;
		protected System.Web.UI.WebControls.Image  imgApply;
		protected System.Web.UI.WebControls.LinkButton  lbtHouse;
		protected System.Web.UI.WebControls.Image  imgHouse;
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// Starts at "0" and receives whatever SaveContract returns, including a negative failure
		/// code; the parameterless DisplaySaleProcess, the process editor and Finish all read it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox  txtNewParkingContractID;
		/// <summary>
		/// The contract being changed; its values fill the read-only labels and are copied into
		/// each newly inserted replacement contract.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox  txtOldParkingContractID;
		protected System.Web.UI.WebControls.TextBox  txtParkingID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected UCSaleTempProcessDetail UCSaleTempProcessDetail1;
		protected System.Web.UI.WebControls.LinkButton lbtHousezzz;
		protected System.Web.UI.HtmlControls.HtmlTable Table4;
		/// <summary>
		/// When checked, edits to the price boxes are recalculated through
		/// CheckData.nCalculateTxTValue; when unchecked, only the mortgage split is refreshed.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ckbCacl;
		protected System.Web.UI.WebControls.Label lblParkingName;
		protected System.Web.UI.WebControls.Label lblParkingPrice;
		protected System.Web.UI.WebControls.Panel pnlUCSaleTempProcessDetail;
		/// <summary>
		/// Current user id, used for the product lock and unlock and for the sales person name in
		/// InitData.
		/// </summary>
		protected int nUserID;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Read on every request, postbacks included, because the field is not kept between
			// requests; it stays 0 when the session lacks the key.
			if(Session["nUserID"] != null)
				nUserID	=	int.Parse(Session["nUserID"].ToString()); 
			// Everything below runs only on the first request; later state lives in the controls'
			// posted values and view state.
			if(!Page.IsPostBack)
			{
				txtIsQuery.Text						=	"0";
				txtNewParkingContractID.Text		=	"0";
				txtParkingID.Text					=	"0";
				if(Request.Params["nParkingID"] != null)
					txtParkingID.Text				=	Request.Params["nParkingID"].ToString();
				// Attaches a client-side confirm prompt so the delete postback only happens when
				// the user accepts it; the null check keeps an existing handler in place.
				if(ibtDeleteProcess.Attributes["OnClick"] == null)
					ibtDeleteProcess.Attributes["OnClick"]	= "javascript:return confirm('确认删除？')";
				// Runs first in both modes to fill lblParkingName and lblParkingPrice;
				// lblParkingPrice is parsed later by SaveContract and by the recalculation
				// handlers.
				GetParkingInfo(int.Parse(txtParkingID.Text));

			
				// An event id in the query string switches the page into view mode for a recorded
				// discount change; without it a new change is being prepared.
				if(Request.Params["nParkingEventID"] != null)
				{
					ParkingDiscountsDB  objParkingDiscountsDB			=	new ParkingDiscountsDB();
					ParkingDiscountsDetail objParkingDiscounts	=	objParkingDiscountsDB.GetParkingDiscountsInfo(int.Parse(Request.Params["nParkingEventID"].ToString()));
					if(objParkingDiscounts != null)
					{	
						// The lists must be loaded before GetParkingContractInfo and
						// GetNewParkingContractInfo, so that ddlSelete can find the stored
						// currency and template values.
						GetPaymentTypeAndCurrencyInfo();
						GetParkingContractInfo(objParkingDiscounts.nOldParkingContractID);
						txtReason.Text										=	objParkingDiscounts.sReason;
						txtApplyDate.Text									=	objParkingDiscounts.dtHandlingChargeDate.ToString("d");
						txtConfirm1.Text									=	objParkingDiscounts.sConfirmByCharge;
						txtMind1.Text										=	objParkingDiscounts.sChargeProcessMind;
						txtDate1.Text										=	objParkingDiscounts.dtChargeConfirmDate.ToString("d");
						txtConfirm2.Text									=	objParkingDiscounts.sConfirmByManager;
						txtMind2.Text										=	objParkingDiscounts.sManagerProcessMind;
						txtDate2.Text										=	objParkingDiscounts.dtManagerConfirmDate.ToString("d");
						txtConfirm3.Text									=	objParkingDiscounts.sConfirmByFinancialPrincipal;
						txtMind3.Text										=	objParkingDiscounts.sFinancialParincipalProcessMind;
						txtDate3.Text										=	objParkingDiscounts.dtFinancialPrincipalConfirmDate.ToString("d");
						txtConfirm6.Text									=	objParkingDiscounts.sConfirmByCompanyLeader;
						txtMind6.Text										=	objParkingDiscounts.sCompanyLeaderProcessMind;
						txtDate6.Text										=	objParkingDiscounts.dtCompanyLeaderConfirmDate.ToString("d");
						txtAmount.Text										=	objParkingDiscounts.dlMoneyBackConfirm.ToString("n2");
						txtPoundage.Text									=	objParkingDiscounts.dlHandlingCharge.ToString("n2");
						txtSales.Text										=	Session["sUserName"].ToString();
						txtSalesTime.Text									=	objParkingDiscounts.dtCompanyLeaderConfirmDate.ToString("d");
						txtNewParkingContractID.Text						=	objParkingDiscounts.nNewParkingContractID.ToString();
						txtOldParkingContractID.Text						=	objParkingDiscounts.nOldParkingContractID.ToString();
						// Marks view mode, so SaveContract does nothing and Finish redirects
						// instead of saving; the Finish button also gets a different image and
						// alternate text.
						txtIsQuery.Text										=	"1";
						ibtFinish.ImageUrl									=	"../../Images/Stat-009.gif";
						ibtFinish.AlternateText								=	"财务操作";
						txtOldParkingContractID.Text						=	objParkingDiscounts.nOldParkingContractID.ToString();
						// Overwrites the editable fields, which GetParkingContractInfo filled from
						// the old contract, with the new contract's values, then lists that
						// contract's process rows and refreshes the mortgage split.
						GetNewParkingContractInfo(int.Parse(txtNewParkingContractID.Text));
						DisplaySaleProcess();
						GetMortgageMony();
					}
				}
				else
				{	
					// Defaults to "0" so that int.Parse below always has a number to read.
					txtOldParkingContractID.Text				=	"0";
					if(Request.Params["nParkingContractID"] != null)
						txtOldParkingContractID.Text		=	Request.Params["nParkingContractID"].ToString();
					GetPaymentTypeAndCurrencyInfo();
					GetParkingContractInfo(int.Parse(txtOldParkingContractID.Text));
					InitData();
					// Toggles the application panel and syncs every step indicator, so the step
					// sequence begins there.
					Setup(1);
					// Locks the parking spot for this user with lock status 0 and product type 2
					// while the change is prepared; ibtFinish_Click and ibtCancel_Click release it
					// through nUnLockProduct with the same product id and type.
					ProductLockDetail objProductLockDetail	=	new ProductLockDetail();
					objProductLockDetail.nLockStatus		=	0;
					objProductLockDetail.nLockUserID		=	nUserID;
					objProductLockDetail.nProductID			=	int.Parse(txtParkingID.Text);
					objProductLockDetail.nProductType		=	2;
					objProductLockDetail.sLockReason		=	"更改付款方案";
					ProcessMng objProcessMng				=	new ProcessMng();
					int nReturn								=	objProcessMng.nLockProduct(objProductLockDetail);
				}
			}
		}
		/// <summary>
		/// Builds the spot's display name by joining project, region, building and code with
		/// hyphens, and shows its total price with two decimals; nothing changes when the lookup
		/// returns null.
		/// </summary>
		private void GetParkingInfo(int nParkingID)
		{
			ParkingsDB objParkingsDB			=	new ParkingsDB();
			ParkingsDetail nParkingsDetail		=	objParkingsDB.GetParkingsInfo(nParkingID);
			if(nParkingsDetail != null)
			{
				lblParkingName.Text	=	nParkingsDetail.sProjectName+"-"+nParkingsDetail.sRegionName+"-"+nParkingsDetail.sBuildingName+"-"+ nParkingsDetail.sparkingCode.ToString() ;
				lblParkingPrice.Text	=	nParkingsDetail.dlTotalPrices.ToString("n2");
			}

		}
		/// <summary>
		/// Rebuilds both drop-downs: payment templates for the session project with product type 2,
		/// and currency codes for the session company. Filter values are passed as
		/// operator-prefixed strings, so project 5 becomes " = 5". Both lists are cleared first, so
		/// repeated calls add no duplicates. Template items use the template id as their value, and
		/// currency items use the code as both text and value.
		/// </summary>
		private void GetPaymentTypeAndCurrencyInfo()
		{
			int nProjectID										=	int.Parse(Session["nProjectID"].ToString());
			int nCompanyID										=	int.Parse(Session["nCompanyID"].ToString());
			string[] sFields									=	new string[1]{"*"};
			string[] sParamNames								=	new string[2]{"nProjectID","nProductType"};
			string[] sParamValues								=	new string[2]{" = "+nProjectID.ToString()," = 2 "};
			PaymentTemplateDB objPaymentTypeDB					=	new PaymentTemplateDB();
			PaymentTemplateDetail[] objPaymentTemplateDetailInfo=	objPaymentTypeDB.GetPaymentTemplateInfo(sFields,sParamNames,sParamValues);
			ddlPaymentMethod.Items.Clear();
			for(int i=0;i<objPaymentTemplateDetailInfo.Length;i++)
				ddlPaymentMethod.Items.Add(new ListItem(objPaymentTemplateDetailInfo[i].sTemplateName,objPaymentTemplateDetailInfo[i].nTemplateID.ToString()));
			CurrencySystemsDB objCurrencySystemsDB					=	new CurrencySystemsDB();
			CurrencySystemsDetail[] objCurrencySystemsDetail		=	objCurrencySystemsDB.GetCurrencySystemsInfo("*","nCompanyID","="+nCompanyID.ToString());
			ddlCurrencySystem.Items.Clear();
			for(int j=0;j<objCurrencySystemsDetail.Length;j++)
				ddlCurrencySystem.Items.Add(new ListItem(objCurrencySystemsDetail[j].sCurrencySystemCode,objCurrencySystemsDetail[j].sCurrencySystemCode));
		}
		/// <summary>
		/// Fills the application date, all four confirmation dates and the sales time with today's
		/// short date, and fills the sales person with the current user's name; it is called only
		/// when starting a new change.
		/// </summary>
		private void InitData()
		{
			txtApplyDate.Text										=	System.DateTime.Now.ToShortDateString();
			txtDate1.Text											=	System.DateTime.Now.ToShortDateString();
			txtDate2.Text											=	System.DateTime.Now.ToShortDateString();
			txtDate3.Text											=	System.DateTime.Now.ToShortDateString();
			txtDate6.Text											=	System.DateTime.Now.ToShortDateString();
			txtSalesTime.Text										=	System.DateTime.Now.ToShortDateString();
			UsersDB objUsersDB										=	new UsersDB();
			txtSales.Text											=	objUsersDB.GetUsersInfo(nUserID).sName;
		}
		/// <summary>
		/// Copies the new contract's currency, template, discount, unit price, total, area and
		/// mortgage ratio into the editable fields. Discount and ratio are stored as fractions and
		/// shown as percents, so 0.95 appears as 95.00.
		/// </summary>
		private void GetNewParkingContractInfo(int nParkingContractID)
		{
			ParkingContractsDB objParkingContractsDB				=	new ParkingContractsDB();
			ParkingContractsDetail objParkingContractsDetail		=	objParkingContractsDB.GetParkingContractsInfo(nParkingContractID);
			if(objParkingContractsDetail != null)
			{
				ddlSelete(ddlCurrencySystem,objParkingContractsDetail.sCurrencySystemCode);
				ddlSelete(ddlPaymentMethod,objParkingContractsDetail.nPaymentTemplateID.ToString());
				txtDiscount.Text											=	(objParkingContractsDetail.dlDiscount*100).ToString("n");
				txtSaleUnitPrice.Text										=	objParkingContractsDetail.dlSaleUnitPrice.ToString("n2");
				txtSaleTotalPrices.Text										=	objParkingContractsDetail.dlSalePrice.ToString("n2");
				txtSaleArea.Text											=	objParkingContractsDetail.dlParkingArea.ToString("n2");
				txtMortgagePercent.Text										=	(objParkingContractsDetail.dlTakeRatio*100).ToString("n2");
			}
		}
		/// <summary>
		/// Fills the read-only labels with the old contract's values and seeds the editable fields
		/// with the same values, so the form starts as an unchanged copy. It then calls
		/// ProcessDB.nOutputSaleProcess, lists the sale process rows and refreshes the mortgage
		/// split.
		/// </summary>
		private void GetParkingContractInfo(int nParkingContractID)
		{
			ParkingContractsDB objParkingContractsDB					=	new ParkingContractsDB();
			ParkingContractsDetail objParkingContractsDetail			=	objParkingContractsDB.GetParkingContractsInfo(nParkingContractID);
			if (objParkingContractsDetail != null)
			{
				lblCustomerName.Text									=	objParkingContractsDetail.sCustomerName;
				lblDate.Text											=	objParkingContractsDetail.dtSalesTime.ToShortDateString();
				lblPaymentType.Text										=	objParkingContractsDetail.sPaymentMethod;
				lblUnitPrice.Text										=	objParkingContractsDetail.dlSaleUnitPrice.ToString("n2");
				lblTotalPrice.Text										=	objParkingContractsDetail.dlSalePrice.ToString("n2");
				// The label keeps the old discount as a percent; ibtFinish_Click parses it back,
				// divides it by 100 for dlOldDiscount and quotes it in the event description.
				lblDiscount.Text										=	(objParkingContractsDetail.dlDiscount*100).ToString("n");
				lblCurrency.Text										=	objParkingContractsDetail.sCurrencySystemCode;
				lblSales.Text											=	objParkingContractsDetail.sSales;
				ParkingsDB objParkingsDB								=	new ParkingsDB();
				ParkingsDetail objParkingsDetail						=	new ParkingsDetail();
				objParkingsDetail										=	objParkingsDB.GetParkingsInfo(objParkingContractsDetail.nParkingID); 
				lblStatue.Text											=	objParkingsDetail.sSaleStatusDesc;
				ddlSelete(ddlCurrencySystem,objParkingContractsDetail.sCurrencySystemCode);
				ddlSelete(ddlPaymentMethod,objParkingContractsDetail.nPaymentTemplateID.ToString());
				txtDiscount.Text										=	(objParkingContractsDetail.dlDiscount*100).ToString("n");
				txtSaleUnitPrice.Text									=	objParkingContractsDetail.dlSaleUnitPrice.ToString("n2");
				txtSaleTotalPrices.Text									=	objParkingContractsDetail.dlSalePrice.ToString("n2");
				txtSaleArea.Text										=	objParkingContractsDetail.dlParkingArea.ToString("n2");
				txtMortgagePercent.Text									=	(objParkingContractsDetail.dlTakeRatio*100).ToString("n2");
				txtUserName.Text											=	objParkingContractsDetail.sSales;
				txtSalesTime.Text											=	objParkingContractsDetail.dtSalesTime.ToShortDateString();
				ProcessDB objProcessDB									=	new ProcessDB();
				// When nJoinHouseContract is 1, the process rows are keyed by the linked contract
				// id nContractID; otherwise they are keyed by this parking contract's own id.
				if(objParkingContractsDetail.nJoinHouseContract	==	1)
				{
					objProcessDB.nOutputSaleProcess(objParkingContractsDetail.nContractID);
					DisplaySaleProcess(objParkingContractsDetail.nContractID);
				}
				else
				{
					objProcessDB.nOutputSaleProcess(objParkingContractsDetail.nParkingContractID);
					DisplaySaleProcess(objParkingContractsDetail.nParkingContractID);
				}
				GetMortgageMony();
			}
		}
		/// <summary>
		/// Selects the first item whose value equals sID exactly. An empty sID, or a value not in
		/// the list, leaves the current selection untouched, so the list must already be loaded.
		/// </summary>
		private void ddlSelete(System.Web.UI.WebControls.DropDownList objddl,string sID)
		{
			if(sID!="")
			{
				for(int i=0;i<objddl.Items.Count;i++)
				{
					if(sID==objddl.Items[i].Value.ToString())
					{
						objddl.SelectedIndex=i;
						break;
					}
				}
			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are wired in InitializeComponent before base.OnInit runs; CALDETEC_PageInit
		/// from PageBase runs last.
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
			this.lbtHouse.Click						+=	new System.EventHandler(this.lbtHouse_Click);
			this.lbtApply.Click						+=	new System.EventHandler(this.lbtApply_Click);
			this.lbtCheck.Click						+=	new System.EventHandler(this.lbtCheck_Click);
			this.lbtNewContract.Click				+=	new System.EventHandler(this.lbtNewContract_Click);
			this.lbtPoundage.Click					+=	new System.EventHandler(this.lbtPoundage_Click);
			this.lbtProcess.Click					+=	new System.EventHandler(this.lbtProcess_Click);
			this.ibtHouseOpen.Click					+=	new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtApplyOpen.Click					+=	new System.Web.UI.ImageClickEventHandler(this.ibtApplyOpen_Click);
			this.ibtNextApply.Click					+=	new System.Web.UI.ImageClickEventHandler(this.ibtNextApply_Click);
			this.ibtCheckOpen.Click					+=	new System.Web.UI.ImageClickEventHandler(this.ibtCheckOpen_Click);
			this.ibtPreCheck.Click					+=	new System.Web.UI.ImageClickEventHandler(this.ibtPreCheck_Click);
			this.ibtNextCheck.Click					+=	new System.Web.UI.ImageClickEventHandler(this.ibtNextCheck_Click);
			this.ibtNewContractOpen.Click			+=	new System.Web.UI.ImageClickEventHandler(this.ibtNewContractOpen_Click);
			this.ddlPaymentMethod.SelectedIndexChanged	+=	new System.EventHandler(this.ddlPaymentMethod_SelectedIndexChanged);
			this.ddlCurrencySystem.SelectedIndexChanged	+=	new System.EventHandler(this.ddlCurrencySystem_SelectedIndexChanged);
			this.txtMortgagePercent.TextChanged		+=	new System.EventHandler(this.txtMortgagePercent_TextChanged);
			this.txtDiscount.TextChanged			+=	new System.EventHandler(this.txtDiscount_TextChanged);
			this.txtSaleUnitPrice.TextChanged		+=	new System.EventHandler(this.txtSaleUnitPrice_TextChanged);
			this.txtSaleArea.TextChanged			+=	new System.EventHandler(this.txtSaleArea_TextChanged);
			this.txtSaleTotalPrices.TextChanged		+=	new System.EventHandler(this.txtSaleTotalPrices_TextChanged);
			this.ibtCreateProcessAgain.Click		+=	new System.Web.UI.ImageClickEventHandler(this.ibtCreateProcessAgain_Click);
			this.ibtPreNewContract.Click			+=	new System.Web.UI.ImageClickEventHandler(this.ibtPreNewContract_Click);
			this.ibtNextNewContract.Click			+=	new System.Web.UI.ImageClickEventHandler(this.ibtNextNewContract_Click);
			this.ibtPoundageOpen.Click				+=	new System.Web.UI.ImageClickEventHandler(this.ibtPoundageOpen_Click);
			this.ibtPrePoundage.Click				+=	new System.Web.UI.ImageClickEventHandler(this.ibtPrePoundage_Click);
			this.ibtNextPoundage.Click				+=	new System.Web.UI.ImageClickEventHandler(this.ibtNextPoundage_Click);
			this.ibtProcessOpen.Click				+=	new System.Web.UI.ImageClickEventHandler(this.ibtProcessOpen_Click);
			this.ibtAddProcess.Click				+=	new System.Web.UI.ImageClickEventHandler(this.ibtAddProcess_Click);
			this.ibtEditProcess.Click				+=	new System.Web.UI.ImageClickEventHandler(this.ibtEditProcess_Click);
			this.ibtDeleteProcess.Click				+=	new System.Web.UI.ImageClickEventHandler(this.ibtDeleteProcess_Click);
			this.ibtPreProcess.Click				+=	new System.Web.UI.ImageClickEventHandler(this.ibtPreProcess_Click);
			this.ibtFinish.Click					+=	new System.Web.UI.ImageClickEventHandler(this.ibtFinish_Click);
			this.ibtCancel.Click					+=	new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load								+=	new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Toggles the visibility of one step panel: 0 house, 1 application, 2 confirmation, 3 new
		/// contract, 4 handling charge, 5 process. It then sets every step's marker image and
		/// open-button image to match its panel's visibility, so all indicators stay correct
		/// whichever panel changed. Any exception is swallowed.
		/// </summary>
		private void Setup(int nSetupNo)
		{
			try
			{
				// This toggles rather than sets, so the next and previous handlers hide the target
				// panel first to make the toggle show it.
				switch(nSetupNo)
				{
					case	0:
						pnlHouseInfo.Visible			=	!pnlHouseInfo.Visible;
						break;
					case	1:
						pnlApplyInfo.Visible			=	!pnlApplyInfo.Visible;
						break;
					case	2:
						pnlCheckInfo.Visible			=	!pnlCheckInfo.Visible;
						break;
					case	3:
						pnlNewContractInfo.Visible		=	!pnlNewContractInfo.Visible;
						break;
					case	4:
						pnlPoundageInfo.Visible			=	!pnlPoundageInfo.Visible;
						break;
					case	5:
						pnlProcessInfo.Visible			=	!pnlProcessInfo.Visible;
						// The process grid follows the process panel's visibility.
						dgdSaleTempProcess.Visible		=	pnlProcessInfo.Visible;
						break;
				}
				// A visible panel shows its marker image and one button image; a hidden panel
				// hides the marker and shows the other button image.
				if(pnlHouseInfo.Visible == true)
				{
					imgHouse.Visible						=	true;
					ibtHouseOpen.ImageUrl					=	"../../Images/tan-08.gif";
				}
				else
				{
					imgHouse.Visible						=	false;
					ibtHouseOpen.ImageUrl					=	"../../Images/tan-07.gif";
				}
				if(pnlApplyInfo.Visible == true)
				{
					imgApply.Visible						=	true;
					ibtApplyOpen.ImageUrl					=	"../../Images/tan-08.gif";
				}
				else
				{
					imgApply.Visible						=	false;
					ibtApplyOpen.ImageUrl					=	"../../Images/tan-07.gif";
				}
				if(pnlCheckInfo.Visible == true)
				{
					imgCheck.Visible						=	true;
					ibtCheckOpen.ImageUrl					=	"../../Images/tan-08.gif";
				}
				else
				{
					imgCheck.Visible						=	false;
					ibtCheckOpen.ImageUrl					=	"../../Images/tan-07.gif";
				}
				if(pnlNewContractInfo.Visible == true)
				{
					imgNewContract.Visible					=	true;
					ibtNewContractOpen.ImageUrl				=	"../../Images/tan-08.gif";
				}
				else
				{
					imgNewContract.Visible					=	false;
					ibtNewContractOpen.ImageUrl				=	"../../Images/tan-07.gif";
				}
				if(pnlPoundageInfo.Visible == true)
				{
					imgPoungage.Visible						=	true;
					ibtPoundageOpen.ImageUrl				=	"../../Images/tan-08.gif";
				}
				else
				{
					imgPoungage.Visible						=	false;
					ibtPoundageOpen.ImageUrl				=	"../../Images/tan-07.gif";
				}
				if(pnlProcessInfo.Visible == true)
				{
					imgProcess.Visible						=	true;
					ibtProcessOpen.ImageUrl					=	"../../Images/tan-08.gif";
				}
				else
				{
					imgProcess.Visible						=	false;
					ibtProcessOpen.ImageUrl					=	"../../Images/tan-07.gif";
				}
			}
			catch
			{}
		}
		/// <summary>
		/// Lists the sale process template rows for a contract id and computes the unallocated
		/// amount. It returns without changing anything when the id is 0 or when the contract's
		/// currency lookup throws. It also returns early when no template rows come back, and that
		/// case writes a log entry.
		/// </summary>
		public void DisplaySaleProcess(int nContractID)
		{
			string sFields								=	"*";
			string sParamNames							=	"nContractID";
			string sParamValues							=	"="+nContractID;
			if(nContractID == 0)
				return;
			string strCurrencySystemCode				=	"";
			try
			{
				ContractsDB   objContractsDB			=	new ContractsDB();
				// The contract's currency is the target into which each row's amount is converted.
				strCurrencySystemCode					=	objContractsDB.GetContractsInfo(nContractID).sCurrencySystemCode;
			}
			catch
			{
				return;
			}
			SaleProcessTemplateDB    objSaleProcessTemplateDB		=	new SaleProcessTemplateDB();
			SaleProcessTemplateDetail[]  objProcessDetail			=	objSaleProcessTemplateDB.GetSaleProcessTemplateInfo(sFields,sParamNames,sParamValues);
			if(objProcessDetail==null)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"认购房间(查询进程表 资料不存在)","DisplayH2C","sQueryContent="+sFields+", sParamName="+sParamNames+", sParamValue="+sParamValues);
				return;
			}
			decimal dlCurrsumMoney					=	0;
			// Only rows with payment type 110 or 260 count toward the allocated sum, and each
			// row's dlMoneyToPay is multiplied by the rate from its own currency to the contract
			// currency. For example, a total of 100,000.00 with two such rows of 30,000 and 50,000
			// at rate 1 leaves 20,000.00 unallocated.
			for(int i=0;i<objProcessDetail.Length;i++)
			{
				if(objProcessDetail[i].nPaymentType == 110 || objProcessDetail[i].nPaymentType == 260)
					dlCurrsumMoney						+=	objProcessDetail[i].dlMoneyToPay*new CurrencySystemsDB().dlExchangeRateTransfer(objProcessDetail[i].sCurrencySystemCode,strCurrencySystemCode,int.Parse(Session["nCompanyID"].ToString()));
			} 
			// Requires txtSaleTotalPrices to hold numeric text, because a parse failure here is
			// not caught in this method.
			txtUnDistruMoney.Text					=	(decimal.Parse(txtSaleTotalPrices.Text)  - dlCurrsumMoney).ToString("n2");
			// The rows are converted to a DataTable so that two string display columns can be
			// added.
			DataTable			dtSaleTempProcess           = 	CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objProcessDetail,typeof(CALDETEC.Common.Data.SaleProcessTemplateDetail));
			dtSaleTempProcess.Columns.Add(new DataColumn("sFinishTime",typeof(string)));
			dtSaleTempProcess.Columns.Add(new DataColumn("sFinishTimeLimit",typeof(string)));

			for(int i=0;i<dtSaleTempProcess.Rows.Count;i++)
			{
				// Dates are shown in short date form, and a finish time equal to 1900-01-01 is
				// shown blank, treating that date as no finish time.
				dtSaleTempProcess.Rows[i]["sFinishTimeLimit"]	=	DateTime.Parse(dtSaleTempProcess.Rows[i]["dtFinishTimeLimit"].ToString()).ToString("d");
				if(DateTime.Parse(dtSaleTempProcess.Rows[i]["dtFinishTime"].ToString()) ==	DateTime.Parse("1900-1-1"))
					dtSaleTempProcess.Rows[i]["sFinishTime"]		=	"";
				else
					dtSaleTempProcess.Rows[i]["sFinishTime"]		=	DateTime.Parse(dtSaleTempProcess.Rows[i]["dtFinishTime"].ToString()).ToString("d");
			}
			dgdSaleTempProcess.DataSource							=	dtSaleTempProcess;
			dgdSaleTempProcess.DataBind();
		}
		/// <summary>
		/// In edit mode this saves the discount change; in view mode it redirects to the payment
		/// operation page for the old contract.
		/// </summary>
		private void ibtFinish_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(txtIsQuery.Text=="0")
			{
				try
				{
					// Completion is rejected while any part of the total is unallocated. A zero or
					// negative remainder passes, and text that cannot be parsed gets the same
					// alert.
					if(decimal.Parse(txtUnDistruMoney.Text)>0)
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
				OperatorDetail  objOperatorDetail			=	new OperatorDetail();
				objOperatorDetail.dtOperatorDate			=	System.DateTime.Today;
				objOperatorDetail.nCompanyID				=	int.Parse(Session["nCompanyID"].ToString());
				objOperatorDetail.nOperatorID				=	int.Parse(Session["nUserID"].ToString());
				objOperatorDetail.nProjectID				=	int.Parse(Session["nProjectID"].ToString());

			
				// The replacement contract inserted by SaveContract gets the on-screen mortgage
				// amount and ratio, plus activity status 0, before the change itself is recorded.
				ParkingContractsDB objParkingContractsDB			=	new ParkingContractsDB();
				ParkingContractsDetail objParkingContractsDetail	=	objParkingContractsDB.GetParkingContractsInfo(int.Parse(txtNewParkingContractID.Text));
				objParkingContractsDetail.dlTakeMoney				=	decimal.Parse(txtMortgage.Text);
				objParkingContractsDetail.dlTakeRatio				=	decimal.Parse(txtMortgagePercent.Text)/100;
				objParkingContractsDetail.nActivityStatus			=	0 ;
				objParkingContractsDB.nUpdateParkingContracts(objParkingContractsDetail);


			
				ParkingEventsDetail objParkingEventsDetail				=	new ParkingEventsDetail();
				objParkingEventsDetail.dtApplyDate						=	System.DateTime.Today;
				objParkingEventsDetail.dtCheckDate						=	System.DateTime.Today;
				objParkingEventsDetail.dtConfirmDate					=	System.DateTime.Today;
				objParkingEventsDetail.dtFinanceCheckDate				=	System.DateTime.Today;
				objParkingEventsDetail.dtHappenDateTime					=	System.DateTime.Today;
				objParkingEventsDetail.nParkingContractID				=	int.Parse(txtNewParkingContractID.Text);
				// The description records today's date and the old and new discount percents,
				// taken from lblDiscount and txtDiscount.
				objParkingEventsDetail.sDescription						=	System.DateTime.Today.ToString("d")+"--折扣由:"+lblDiscount.Text +"%--更改为:"+txtDiscount.Text+"%";
				objParkingEventsDetail.nEventType						=	7 ;
				objParkingEventsDetail.nParkingID						=	int.Parse(txtParkingID.Text);
				objParkingEventsDetail.nParkingEventID					=	-1 ;
				objParkingEventsDetail.nProjectID						=	int.Parse(Session["nProjectID"].ToString());


			
				// The discount record pairs the old values from the read-only labels with the new
				// values from the editable fields, turning percents back into fractions. It also
				// carries all four confirmation entries, and every date field must parse or the
				// click throws.
				ParkingDiscountsDetail  objParkingDiscountsDetail		=	new ParkingDiscountsDetail();
				objParkingDiscountsDetail.nProjectID    				=	int.Parse(Session["nProjectID"].ToString());
				objParkingDiscountsDetail.sReason   					=	txtReason.Text;
				objParkingDiscountsDetail.dlOldDiscount   				=	decimal.Parse(lblDiscount.Text)/100;
				objParkingDiscountsDetail.dlNewDiscount    				=	decimal.Parse(txtDiscount.Text)/100;
				objParkingDiscountsDetail.dlOldPrices    				=	decimal.Parse(lblUnitPrice.Text);
				objParkingDiscountsDetail.dlNewPrices    				=	decimal.Parse(txtSaleUnitPrice.Text);
				objParkingDiscountsDetail.dlMoneyBackConfirm			=	decimal.Parse(txtAmount.Text);
				objParkingDiscountsDetail.sMoneyBackExecutor			=	txtSales.Text;
				objParkingDiscountsDetail.dlHandlingCharge    			=	decimal.Parse(txtPoundage.Text);
				objParkingDiscountsDetail.sCurrencySystemCode			=	ddlCurrencySystem.SelectedItem.Value;
				objParkingDiscountsDetail.dtHandlingChargeDate			=	System.DateTime.Parse(txtApplyDate.Text);
				objParkingDiscountsDetail.nOldParkingContractID			=	int.Parse(txtOldParkingContractID.Text);
				objParkingDiscountsDetail.nNewParkingContractID			=	int.Parse(txtNewParkingContractID.Text);
				objParkingDiscountsDetail.sConfirmByCharge				=	txtConfirm1.Text;
				objParkingDiscountsDetail.sChargeProcessMind			=	 txtMind1.Text;
				objParkingDiscountsDetail.dtChargeConfirmDate			=	System.DateTime.Parse(txtDate1.Text);
				objParkingDiscountsDetail.sConfirmByManager				=	txtConfirm2.Text;
				objParkingDiscountsDetail.sManagerProcessMind			=	txtMind2.Text;
				objParkingDiscountsDetail.dtManagerConfirmDate      	=	System.DateTime.Parse(txtDate2.Text);
				objParkingDiscountsDetail.sConfirmByFinancialPrincipal	=	txtConfirm3.Text;
				objParkingDiscountsDetail.sFinancialParincipalProcessMind						=	txtMind3.Text;
				objParkingDiscountsDetail.dtFinancialPrincipalConfirmDate						=	System.DateTime.Parse(txtDate3.Text);
				objParkingDiscountsDetail.sConfirmByCompanyLeader		=	txtConfirm6.Text;
				objParkingDiscountsDetail.sCompanyLeaderProcessMind		=	txtMind6.Text;
				objParkingDiscountsDetail.dtCompanyLeaderConfirmDate	=	System.DateTime.Parse(txtDate6.Text);
				objParkingDiscountsDetail.nOldParkingContractID			=	int.Parse(txtOldParkingContractID.Text);
				ParkingProcessMng objParkingProcessMng		    		=	new ParkingProcessMng();
				// A negative result shows an alert and leaves the product locked and the user on
				// the page. Otherwise the lock taken in Page_Load is released and the browser
				// returns to the parking spot page through the wait page.
				int nReturn												=	objParkingProcessMng.nParkingChangeDiscount(objParkingDiscountsDetail,objParkingEventsDetail,objOperatorDetail);
				if(nReturn < 0)
				{
					Response.Write("<script language = 'javascript'>alert('更改折扣失败,请稍后再试！');</script>");
					return;
				}
				ProductLockDetail objProductLockDetail					=	new ProductLockDetail();
				objProductLockDetail.nLockStatus						=	1;
				objProductLockDetail.nLockUserID						=	nUserID;
				objProductLockDetail.nProductID							=	int.Parse(txtParkingID.Text);
				objProductLockDetail.nProductType						=	2;
				objProductLockDetail.sLockReason						=	"更改付款方案/折扣";
				ProcessMng objProcessMng								=	new ProcessMng();
				int nReturn1											=	objProcessMng.nUnLockProduct(objProductLockDetail);
				Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID="+txtParkingID.Text);


			}
			else
			{
				// Builds a nested redirect. The wait page receives OperatorMain.aspx, whose
				// ShowUrl points at the payment operation page for the old contract with product
				// type 2 and whose ReturnUrl leads back to the parking spot. Inner parameters are
				// separated by || and $$ rather than &.
				string     strURL					=	"";
				string     commandname				=	"";
				commandname=	"Parking/Parkingspot.aspx?nParkingID="+txtParkingID.Text;
				strURL											=	"../../Include/WaitAndRedirect.aspx?ReturnUrl="+"OperatorMain.aspx?sPageCode=velvaria||ShowUrl="+
					"../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+
					txtOldParkingContractID.Text+"$$"+"nProductType=2"+
					"||ReturnUrl=../Sales/"+commandname+"";
				Response.Redirect(strURL);
			}
		}
		/// <summary>
		/// The open buttons and the link buttons of each step both call Setup with that step's
		/// number, toggling its panel.
		/// </summary>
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

		/// <summary>
		/// Inserts a fresh replacement contract, regenerates its process rows from the current form
		/// values and lists them. The returned id is stored as the new contract id even when it is
		/// a negative failure code.
		/// </summary>
		private void ibtCreateProcessAgain_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nReturn												=	SaveContract();
			txtNewParkingContractID.Text							=	nReturn.ToString();
			if(nReturn < 0)
				Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
			else
				DisplaySaleProcess();
		}
		/// <summary>
		/// Lists the process rows of the contract in txtNewParkingContractID whose nSystemOperateID
		/// is not 0. In view mode it reads stored process entries from ProcessDB and leaves
		/// txtUnDistruMoney as it was. In edit mode it reads template rows and recomputes the
		/// unallocated amount as DisplaySaleProcess(int) does, but in the parking contract's
		/// currency.
		/// </summary>
		public void DisplaySaleProcess()
		{
			int nContractID										=	int.Parse(txtNewParkingContractID.Text);
			string[] sFields									=	new string[1]{"*"};
			string[] sParamNames								=	new string[2]{"nContractID","nSystemOperateID"};
			string[] sParamValues								=	new string[2]{"="+nContractID,"<>0"};
			// 0 means no replacement contract exists yet, so there is nothing to list.
			if(nContractID == 0)
				return;
			string      ContractCurrencySystem					=	"";
			try
			{
				ParkingContractsDB					nParkingContractsDB	=	new ParkingContractsDB();
				ContractCurrencySystem					=	nParkingContractsDB.GetParkingContractsInfo(nContractID).sCurrencySystemCode;
			}
			catch
			{
				return;
			}
			DataTable   dtSaleTempProcess						=	null;
			// Branches on the same query-string event id that Page_Load used to enter view mode.
			if(Request.Params["nParkingEventID"] != null)
			{
				ProcessDB  objProcessDB							=	new ProcessDB();
				ProcessEntryDetail[]  objProcessDetail			=	objProcessDB.GetSaleProcessesInfo(sFields,sParamNames,sParamValues);
				dtSaleTempProcess                				= 	CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objProcessDetail,typeof(CALDETEC.Common.Data.ProcessEntryDetail));
			}
			else
			{
				SaleProcessTemplateDB    objSaleProcessTemplateDB		=	new SaleProcessTemplateDB();
				SaleProcessTemplateDetail[]  objProcessDetail			=	objSaleProcessTemplateDB.GetSaleProcessTemplateInfo(sFields,sParamNames,sParamValues);
				if(objProcessDetail==null)
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"认购房间(查询进程表 资料不存在)","DisplayH2C","sQueryContent="+sFields+", sParamName="+sParamNames+", sParamValue="+sParamValues);
					return;
				}
				decimal dlCurrsumMoney								=	0;
				for(int i=0;i<objProcessDetail.Length;i++)
				{
					if(objProcessDetail[i].nPaymentType == 110 || objProcessDetail[i].nPaymentType == 260)
						dlCurrsumMoney						+=	objProcessDetail[i].dlMoneyToPay*new CurrencySystemsDB().dlExchangeRateTransfer(objProcessDetail[i].sCurrencySystemCode,ContractCurrencySystem,int.Parse(Session["nCompanyID"].ToString()));
				} 
				txtUnDistruMoney.Text							=	(decimal.Parse(txtSaleTotalPrices.Text)  - dlCurrsumMoney).ToString("n2");
				dtSaleTempProcess								= 	CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objProcessDetail,typeof(CALDETEC.Common.Data.SaleProcessTemplateDetail));
			}
			dtSaleTempProcess.Columns.Add(new DataColumn("sFinishTime",typeof(string)));
			dtSaleTempProcess.Columns.Add(new DataColumn("sFinishTimeLimit",typeof(string)));

			for(int i=0;i<dtSaleTempProcess.Rows.Count;i++)
			{
				dtSaleTempProcess.Rows[i]["sFinishTimeLimit"]	=	DateTime.Parse(dtSaleTempProcess.Rows[i]["dtFinishTimeLimit"].ToString()).ToString("d");
				if(DateTime.Parse(dtSaleTempProcess.Rows[i]["dtFinishTime"].ToString()) ==	DateTime.Parse("1900-1-1"))
					dtSaleTempProcess.Rows[i]["sFinishTime"]		=	"";
				else
					dtSaleTempProcess.Rows[i]["sFinishTime"]		=	DateTime.Parse(dtSaleTempProcess.Rows[i]["dtFinishTime"].ToString()).ToString("d");
			}
			dgdSaleTempProcess.DataSource							=	dtSaleTempProcess;
			dgdSaleTempProcess.DataBind();
		}
		/// <summary>
		/// In edit mode this builds a new contract from the old one with the form's values, inserts
		/// it and creates its payment process, returning the new id or a negative code from the
		/// insert. In view mode it returns 0 without touching anything.
		/// </summary>
		private int SaveContract()
		{
			int    nReturn												=    0;
			if(txtIsQuery.Text=="0")
			{
				ParkingContractsDB objParkingContractsDB				=	new ParkingContractsDB();
				ParkingContractsDetail objParkingContractsDetail	=	objParkingContractsDB.GetParkingContractsInfo(int.Parse(txtOldParkingContractID.Text));
				// A previously created replacement contract's id, when nonzero, is passed to
				// ProcessDB.nBackProcess with 1 before another contract is inserted.
				if(int.Parse(txtNewParkingContractID.Text)!=0)
					new ProcessDB().nBackProcess(int.Parse(txtNewParkingContractID.Text),1);
				// The old contract's record is the starting point and each form value overrides
				// it. Percents are divided by 100 and all text is parsed, so any unparsable field
				// throws before the insert.
				objParkingContractsDetail.dlDiscount					=	decimal.Parse(txtDiscount.Text)/100;
				objParkingContractsDetail.dlParkingTotalPrice			=	decimal.Parse(lblParkingPrice.Text);
				objParkingContractsDetail.dlSaleUnitPrice				=	decimal.Parse(txtSaleUnitPrice.Text);
				objParkingContractsDetail.dlSalePrice					=	decimal.Parse(txtSaleTotalPrices.Text);
				objParkingContractsDetail.dlParkingArea					=	decimal.Parse(txtSaleArea.Text);
				objParkingContractsDetail.dlTakeRatio					=	decimal.Parse(txtMortgagePercent.Text)/100;
				objParkingContractsDetail.dtContractTime  				=	System.DateTime.Parse(txtSalesTime.Text);
				objParkingContractsDetail.dtSalesTime    				=	System.DateTime.Parse(txtSalesTime.Text);
				objParkingContractsDetail.nActivityStatus				=	0 ;
				objParkingContractsDetail.nHouseID						=	int.Parse(txtParkingID.Text);
				objParkingContractsDetail.nPaymentTemplateID			=	int.Parse(ddlPaymentMethod.SelectedItem.Value);
				objParkingContractsDetail.nProjectID					=	int.Parse(Session["nProjectID"].ToString());
				objParkingContractsDetail.nUserID						=	int.Parse(Session["nUserID"].ToString());
				objParkingContractsDetail.sCurrencySystemCode			=	ddlCurrencySystem.SelectedItem.Value;
				objParkingContractsDetail.sPaymentMethod				=	ddlPaymentMethod.SelectedItem.Text;
				objParkingContractsDetail.nUserID						=	int.Parse(Session["nUserID"].ToString());
				// The copy gets history status 2 and is linked back to the old contract through
				// nOldParkingContractID.
				objParkingContractsDetail.nHistoryStatus				=	2 ;
				objParkingContractsDetail.nOldParkingContractID			=	int.Parse(txtOldParkingContractID.Text);
				objParkingContractsDetail.dlFirstMoney					=	decimal.Parse(txtFirstPay.Text);
				OperatorDetail  objOperatorDetail						=	new OperatorDetail();
				objOperatorDetail.dtOperatorDate						=	System.DateTime.Today;
				objOperatorDetail.nCompanyID							=	int.Parse(Session["nCompanyID"].ToString());
				objOperatorDetail.nOperatorID							=	int.Parse(Session["nUserID"].ToString());
				objOperatorDetail.nProjectID							=	int.Parse(Session["nProjectID"].ToString());
				ParkingContractMng  objParkingContractMng				=	new ParkingContractMng();
				nReturn													=	objParkingContractMng.nInsertParikingContract(objParkingContractsDetail,objOperatorDetail);
				// On failure the error code is logged and returned without building a process.
				if(nReturn<0)
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"认购房间(新增合同出错)","SaveContractAndH2C","返回值="+nReturn);
					return nReturn;
				}	
				ProcessAmountDetail   objProcessAmount					=	new ProcessAmountDetail();
				objProcessAmount.dlHavePaidMoney						=	0;
				objProcessAmount.dlPayMoney								=	decimal.Parse(txtSaleTotalPrices.Text);
				objProcessAmount.nPaymentTemplateID						=	objParkingContractsDetail.nPaymentTemplateID;
				objProcessAmount.sCurrencySystem						=	objParkingContractsDetail.sCurrencySystemCode;
				decimal dlMortgageRate									=	decimal.Parse(txtMortgagePercent.Text)/100;
				ParkingProcessMng	objParkingProcessMng				=	new ParkingProcessMng();
				// Creates the process template for the new contract id, using the sale total as
				// the amount, today as the start date and the on-screen mortgage ratio; it returns
				// the mortgage amount.
				decimal	 dlMortgageMony								=	objParkingProcessMng.nCreateParkingProcessTemplate(objProcessAmount,nReturn,objParkingContractsDetail.nJoinHouseContract,
																			System.DateTime.Today,dlMortgageRate);
				txtMortgage.Text										=	dlMortgageMony.ToString("n2");
				// The displayed ratio and first payment come from the returned amount: a total of
				// 200,000.00 with a mortgage of 140,000.00 gives 70.00 and 60,000.00.
				txtMortgagePercent.Text									=	(dlMortgageMony/objProcessAmount.dlPayMoney*100).ToString("n2");
				txtFirstPay.Text										=	(objProcessAmount.dlPayMoney-dlMortgageMony).ToString("n2");
			}
			return nReturn;
		}
		/// <summary>
		/// Leaving the new-contract step always saves a replacement contract. On success it lists
		/// the process rows and opens the handling-charge panel; on failure it alerts and stays on
		/// the step.
		/// </summary>
		private void ibtNextNewContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nReturn												=	SaveContract();
			txtNewParkingContractID.Text							=	nReturn.ToString();
			if(nReturn < 0)
				Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
			else
			{
				DisplaySaleProcess();
				pnlNewContractInfo.Visible							=	false;
				pnlPoundageInfo.Visible								=	false;
				this.Setup(4);
			}
		}

		/// <summary>
		/// Adding requires at least one row already in the grid. The process editor control opens
		/// with process id 0 and arguments 1 and 4 for the new contract, and the grid is refreshed
		/// when a new contract exists.
		/// </summary>
		private void ibtAddProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dgdSaleTempProcess.Items.Count == 0)
				return;
			pnlUCSaleTempProcessDetail.Visible			=	true;
			UCSaleTempProcessDetail1.SetSaleTempProcessData(0,int.Parse(txtNewParkingContractID.Text),1,4);
			if(int.Parse(txtNewParkingContractID.Text)!=0)
				DisplaySaleProcess();
		}

		/// <summary>
		/// The first cell of the selected row is parsed as the process id and passed to the editor
		/// with arguments 2 and 4; nothing happens without a selection.
		/// </summary>
		private void ibtEditProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dgdSaleTempProcess.SelectedItem == null)
				return;
			else
			{
				int  nProcessID							=	int.Parse(dgdSaleTempProcess.SelectedItem.Cells[0].Text);
				pnlUCSaleTempProcessDetail.Visible		=	true;
				UCSaleTempProcessDetail1.SetSaleTempProcessData(nProcessID,int.Parse(txtNewParkingContractID.Text),2,4);
			}
		}

		/// <summary>
		/// Deletes the selected template row by the id in its first cell, then relists the rows,
		/// which in edit mode also recomputes the unallocated amount.
		/// </summary>
		private void ibtDeleteProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dgdSaleTempProcess.SelectedItem == null)
				return;
			else
			{
				int nProcessID					=	int.Parse(dgdSaleTempProcess.SelectedItem.Cells[0].Text);
				SaleProcessTemplateDB objSaleProcessTemplateDB	=	new SaleProcessTemplateDB();
				objSaleProcessTemplateDB.nDeleteSaleProcessTemplate(nProcessID);
				DisplaySaleProcess();
			}		
		}

		/// <summary>
		/// Releases the lock taken on first load for this spot and returns through the wait page
		/// without saving the change.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ProductLockDetail objProductLockDetail					=	new ProductLockDetail();
			objProductLockDetail.nLockStatus						=	1;
			objProductLockDetail.nLockUserID						=	nUserID;
			objProductLockDetail.nProductID							=	int.Parse(txtParkingID.Text);
			objProductLockDetail.nProductType						=	2;
			objProductLockDetail.sLockReason						=	"更改付款方案/折扣";
			ProcessMng objProcessMng								=	new ProcessMng();
			int nReturn												=	objProcessMng.nUnLockProduct(objProductLockDetail);
			Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nHouseID="+txtParkingID.Text); 
		}

		/// <summary>
		/// Each next or previous button hides both the current and the target panel, then Setup
		/// toggles the target back on and refreshes every indicator image.
		/// </summary>
		private void ibtNextCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlCheckInfo.Visible								=	false;
			pnlNewContractInfo.Visible							=	false;
			this.Setup(3);
		}

		private void ibtNextApply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlApplyInfo.Visible								=	false;
			pnlCheckInfo.Visible								=	false;
			this.Setup(2);
		}

		private void ibtNextPoundage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlPoundageInfo.Visible								=	false;
			pnlProcessInfo.Visible								=	false;
			this.Setup(5);
		}

		private void ibtPreProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlProcessInfo.Visible								=	false;
			pnlPoundageInfo.Visible								=	false;
			this.Setup(4);
		}

		private void ibtPrePoundage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlPoundageInfo.Visible								=	false;
			pnlNewContractInfo.Visible							=	false;
			this.Setup(3);
		}

		private void ibtPreNewContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlNewContractInfo.Visible							=	false;
			pnlCheckInfo.Visible								=	false;
			this.Setup(2);
		}

		private void ibtPreCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlCheckInfo.Visible								=	false;
			this.Setup(1);
		}

		/// <summary>
		/// Choosing a payment template reapplies that template's mortgage ratio and discount to the
		/// prices, then refreshes the mortgage split.
		/// </summary>
		private void ddlPaymentMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ddlPaymentMethod.Items.Count>0)
				DisplayPaymentTypeData(int.Parse(ddlPaymentMethod.SelectedItem.Value));
			GetMortgageMony();
		}

		/// <summary>
		/// Takes the template's bank ratio and discount, treating a zero discount as 1 (100
		/// percent). It converts the old unit price from the company's local currency to the
		/// selected currency, applies the discount and multiplies by area. For example, an old unit
		/// price of 1,000.00 at rate 1, discount 95 and area 12.50 gives a unit price of 950.00 and
		/// a total of 11,875.00.
		/// </summary>
		private void DisplayPaymentTypeData(int nTemplateID)
		{
			PaymentTemplateDB		objPaymentTemplateDB				=	new PaymentTemplateDB();
			PaymentTemplateDetail	objPaymentTemplateDetail			=	objPaymentTemplateDB.GetPaymentTemplateInfo(nTemplateID) ;
			txtMortgagePercent.Text									=	(objPaymentTemplateDetail.dlBankTakeRatio*100).ToString("n2");
			if(objPaymentTemplateDetail.dlDiscount==0)
				objPaymentTemplateDetail.dlDiscount					=	1;
			txtDiscount.Text										=	(objPaymentTemplateDetail.dlDiscount*100).ToString();
			string sLocalCurrencyCode								=	new CurrencySystemsDB().sGetLocalCurrencyCode(int.Parse(Session["nCompanyID"].ToString()));
			decimal dlExchangeRate									=	new CurrencySystemsDB().dlExchangeRateTransfer(sLocalCurrencyCode,ddlCurrencySystem.SelectedItem.Value,int.Parse(Session["nCompanyID"].ToString()));
			decimal	dlCurrUnitPrice									=   decimal.Parse(lblUnitPrice.Text)*dlExchangeRate;
			txtSaleArea.Text										=	txtSaleArea.Text;
			decimal	dlCurrArea										=	decimal.Parse(txtSaleArea.Text);
			decimal dlCurrDiscUnitPrice								=	dlCurrUnitPrice*decimal.Parse(txtDiscount.Text)/100;
			decimal	dlCurrTotalMoney								=	dlCurrArea*dlCurrDiscUnitPrice;
			txtSaleUnitPrice.Text									=	dlCurrDiscUnitPrice.ToString("n2");
			txtSaleTotalPrices.Text									=	dlCurrTotalMoney.ToString("n2");
			GetMortgageMony();
		}

		/// <summary>
		/// Changing the ratio only recalculates the mortgage amount and first payment.
		/// </summary>
		private void txtMortgagePercent_TextChanged(object sender, System.EventArgs e)
		{
			GetMortgageMony();
		}

		/// <summary>
		/// Non-numeric discount text is reset to 100 before any recalculation, so the later parses
		/// succeed.
		/// </summary>
		private void txtDiscount_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				decimal.Parse(txtDiscount.Text);
			}
			catch
			{
				txtDiscount.Text									=	"100";
			}
			// With ckbCacl checked, CheckData.nCalculateTxTValue updates the related price boxes
			// in place, given the spot's list price and the company id. This handler passes mode
			// 3; the unit price and currency handlers pass 2, the area handler 4 and the total
			// handler 1.
			if(ckbCacl.Checked==true)
			{
				CheckData	checkdata								=	new CheckData();
				int	nResult											=	checkdata.nCalculateTxTValue(txtSaleUnitPrice,txtSaleTotalPrices,txtDiscount,
																			txtSaleArea,ddlCurrencySystem.SelectedItem.Value,decimal.Parse(lblParkingPrice.Text),
																			3,nGetCompanyID());
			}
			GetMortgageMony();
		}
		/// <summary>
		/// Asks ProcessMng.dlGetMortgageMony for the mortgage amount on the current total, template
		/// and ratio, and sets first payment to the total minus that amount; a returned 30,000.00
		/// on a 50,000.00 total shows 20,000.00. Any parse error or empty template list is
		/// swallowed and leaves both labels unchanged.
		/// </summary>
		private void GetMortgageMony()
		{
			try
			{
				ProcessAmountDetail	objProcessAmount					=	new ProcessAmountDetail();
				objProcessAmount.dlHavePaidMoney						=	0;
				objProcessAmount.dlPayMoney								=	decimal.Parse(txtSaleTotalPrices.Text);
				objProcessAmount.nPaymentTemplateID						=	int.Parse(ddlPaymentMethod.SelectedItem.Value);
				decimal dlMortgageRate									=	decimal.Parse(txtMortgagePercent.Text)/100;
				ProcessMng objProcessMng								=	new ProcessMng();
				decimal	 dlMortgageMony									=	objProcessMng.dlGetMortgageMony(objProcessAmount,dlMortgageRate);
				txtMortgage.Text										=	dlMortgageMony.ToString("n2");
				txtFirstPay.Text										=	(decimal.Parse(txtSaleTotalPrices.Text)-dlMortgageMony).ToString("n2");
			}
			catch
			{}	
		}

		/// <summary>
		/// Resets the unit price to the old contract's unit price converted from the local currency
		/// into the newly selected one, without applying the discount. When ckbCacl is checked it
		/// then recalculates the other boxes in mode 2, and it always refreshes the mortgage split.
		/// </summary>
		private void ddlCurrencySystem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string LocalCurrencyCode						=	new CurrencySystemsDB().sGetLocalCurrencyCode(nGetCompanyID());	
			decimal CurrentExchangeRate						=	new CurrencySystemsDB().dlExchangeRateTransfer(
				LocalCurrencyCode,ddlCurrencySystem.SelectedItem.Value,nGetCompanyID());
			txtSaleUnitPrice.Text							=	(decimal.Parse(lblUnitPrice.Text)*CurrentExchangeRate).ToString("n2");
			int nReturn;
			if(ckbCacl.Checked==true)
				nReturn	=	new CheckData().nCalculateTxTValue(txtSaleUnitPrice,txtSaleTotalPrices,
					                   txtDiscount,txtSaleArea,ddlCurrencySystem.SelectedItem.Value,decimal.Parse(lblParkingPrice.Text),2,nGetCompanyID());
			GetMortgageMony();
		}

		/// <summary>
		/// A changed unit price drives the dependent boxes in mode 2 when ckbCacl is checked; the
		/// mortgage split is refreshed either way.
		/// </summary>
		private void txtSaleUnitPrice_TextChanged(object sender, System.EventArgs e)
		{
			if(ckbCacl.Checked==true)
			{
				CheckData	checkdata							=	new CheckData();
				int	nResult										=	checkdata.nCalculateTxTValue(txtSaleUnitPrice,
					txtSaleTotalPrices,txtDiscount,txtSaleArea,ddlCurrencySystem.SelectedItem.Value,
					decimal.Parse(lblParkingPrice.Text),2,nGetCompanyID());
			}
			GetMortgageMony();
		}

		/// <summary>
		/// A changed area drives the dependent boxes in mode 4 when ckbCacl is checked; the
		/// mortgage split is refreshed either way.
		/// </summary>
		private void txtSaleArea_TextChanged(object sender, System.EventArgs e)
		{
			if(ckbCacl.Checked==true)
			{
				CheckData	checkdata							=	new CheckData();
				int	nResult										=	checkdata.nCalculateTxTValue(txtSaleUnitPrice,txtSaleTotalPrices,txtDiscount,
					txtSaleArea,ddlCurrencySystem.SelectedItem.Value,decimal.Parse(lblParkingPrice.Text),4,nGetCompanyID());
			}
			GetMortgageMony();
		}

		/// <summary>
		/// A changed total drives the dependent boxes in mode 1 when ckbCacl is checked, and the
		/// mortgage split is then recalculated from the new total.
		/// </summary>
		private void txtSaleTotalPrices_TextChanged(object sender, System.EventArgs e)
		{
			if(ckbCacl.Checked==true)
			{
				CheckData	checkdata							=	new CheckData();
				int	nResult										=	checkdata.nCalculateTxTValue(txtSaleUnitPrice,txtSaleTotalPrices,txtDiscount,
					txtSaleArea,ddlCurrencySystem.SelectedItem.Value,
					decimal.Parse(lblParkingPrice.Text),1,nGetCompanyID());
			}
			GetMortgageMony();
		}		

	}
}
