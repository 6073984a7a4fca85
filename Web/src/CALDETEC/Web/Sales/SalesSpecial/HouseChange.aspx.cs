/*
 * Runs the multi-step house change: an existing buyer's contract on one house is moved to a newly
 * chosen house under a new contract. The old house ID arrives in the query string, the old house
 * is locked, the old contract is shown, and the user then picks a new house, prices the new
 * contract and builds its payment schedule. Finishing writes the change record and releases the
 * lock. Between postbacks the page keeps its state in textboxes that hold their values across
 * requests: txtHouseID, txtNewHouseID (-1 while no house is chosen), txtOldContractID,
 * txtNewContractID and txtIsQuery ("1" when an existing change is opened by nHouseEventID for
 * review). SaveContractAndH2C must run before DisplaySaleProcess and ibtFinish_Click, because both
 * read the contract ID it stores. Collapsible panels are driven by Setup, and the Next/Previous
 * buttons force panels shut before calling it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
//自定义用到的命名空间
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Common.ConstDefine;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.Sales.SalesSpecial
{
	/// <summary>
	/// HouseChange 的摘要说明。
	/// </summary>
	public class HouseChange : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.Image Image7;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Panel pnlHouseInfo;
		protected System.Web.UI.WebControls.Panel pnlApplyInfo;
		protected System.Web.UI.WebControls.Panel pnlNewHouseInfo;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Panel pnlNewContractInfo;
		protected System.Web.UI.WebControls.LinkButton lbtHouse;
		protected System.Web.UI.WebControls.LinkButton lbtApply;
		protected System.Web.UI.WebControls.LinkButton lbtCheck;
		protected System.Web.UI.WebControls.LinkButton lbtNewHouse;
		protected System.Web.UI.WebControls.LinkButton lbtNewContract;
		protected System.Web.UI.WebControls.LinkButton lbtPoundage;
		protected System.Web.UI.WebControls.LinkButton lbtProcess;
		protected System.Web.UI.WebControls.Panel pnlPoundageInfo;
		protected System.Web.UI.WebControls.Panel pnlProcessInfo;
		protected System.Web.UI.WebControls.ImageButton ibtApplyOpen;
		protected System.Web.UI.WebControls.ImageButton ibtCheckOpen;
		protected System.Web.UI.WebControls.ImageButton ibtNewHouseOpen;
		protected System.Web.UI.WebControls.ImageButton ibtNewContractOpen;
		protected System.Web.UI.WebControls.ImageButton ibtPoundageOpen;
		protected System.Web.UI.WebControls.ImageButton ibtProcessOpen;
		protected System.Web.UI.WebControls.Image imgApply;
		protected System.Web.UI.WebControls.Image imgCheck;
		protected System.Web.UI.WebControls.Image imgNewHouse;
		protected System.Web.UI.WebControls.Image imgNewContract;
		protected System.Web.UI.WebControls.Image imgProcess;
		protected System.Web.UI.WebControls.Image imgPoungage;
		protected System.Web.UI.WebControls.Image imgHouse;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblPaymentType;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblUnitPrice;
		protected System.Web.UI.WebControls.Label lblTotalPrice;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Label lblSales;
		protected System.Web.UI.WebControls.TextBox txtApplyDate;
		protected System.Web.UI.WebControls.TextBox txtReason;
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.TextBox Textbox21;
		protected System.Web.UI.WebControls.TextBox Textbox22;
		protected System.Web.UI.WebControls.ImageButton ibtCreateProcessAgain;
		protected System.Web.UI.WebControls.Label txtFirstPay;
		protected System.Web.UI.WebControls.TextBox txtSalesTime;
		protected System.Web.UI.WebControls.TextBox txtSaleTotalPrices;
		protected System.Web.UI.WebControls.TextBox txtSaleArea;
		protected System.Web.UI.WebControls.TextBox txtSaleUnitPrice;
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		protected System.Web.UI.WebControls.TextBox txtMortgagePercent;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystem;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentMethod;
		protected System.Web.UI.WebControls.TextBox TextBox25;
		protected System.Web.UI.WebControls.Label txtTotalPrices;
		protected System.Web.UI.WebControls.Label txtGardenArea;
		protected System.Web.UI.WebControls.Label txtBuildArea;
		protected System.Web.UI.WebControls.Label txtUseArea;
		protected System.Web.UI.WebControls.Label txtHouseType;
		protected System.Web.UI.WebControls.Label txtPublicArea;
		protected System.Web.UI.WebControls.Label txtHouseCode;
		protected System.Web.UI.WebControls.Label txtUnitPrice;
		protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;
		protected System.Web.UI.WebControls.ImageButton ibtAddProcess;
		protected System.Web.UI.WebControls.ImageButton ibtEditProcess;
		protected System.Web.UI.WebControls.ImageButton ibtDeleteProcess;
		protected System.Web.UI.WebControls.ImageButton ibtNextApply;
		protected System.Web.UI.WebControls.TextBox txtConfirm1;
		protected System.Web.UI.WebControls.TextBox txtDate1;
		protected System.Web.UI.WebControls.TextBox txtMind1;
		protected System.Web.UI.WebControls.TextBox txtConfirm2;
		protected System.Web.UI.WebControls.TextBox txtDate2;
		protected System.Web.UI.WebControls.TextBox txtMind2;
		protected System.Web.UI.WebControls.TextBox txtConfirm3;
		protected System.Web.UI.WebControls.TextBox txtDate3;
		protected System.Web.UI.WebControls.TextBox txtMind3;
		protected System.Web.UI.WebControls.TextBox txtConfirm4;
		protected System.Web.UI.WebControls.TextBox txtDate4;
		protected System.Web.UI.WebControls.TextBox txtMind4;
		protected System.Web.UI.WebControls.TextBox txtConfirm5;
		protected System.Web.UI.WebControls.TextBox txtDate5;
		protected System.Web.UI.WebControls.TextBox txtMind5;
		protected System.Web.UI.WebControls.TextBox txtConfirm6;
		protected System.Web.UI.WebControls.TextBox txtDate6;
		protected System.Web.UI.WebControls.TextBox txtMind6;
		protected System.Web.UI.WebControls.ImageButton ibtPreCheck;
		protected System.Web.UI.WebControls.ImageButton ibtNextCheck;
		protected System.Web.UI.WebControls.ImageButton ibtNextNewHouse;
		protected System.Web.UI.WebControls.ImageButton ibtSelectHouse;
		protected System.Web.UI.WebControls.ImageButton ibtPreNewContract;
		protected System.Web.UI.WebControls.ImageButton ibtNextNewContract;
		protected System.Web.UI.WebControls.ImageButton ibtPreProcess;
		protected System.Web.UI.WebControls.ImageButton ibtNextPoundage;
		protected System.Web.UI.WebControls.ImageButton ibtPrePoundage;
		protected System.Web.UI.WebControls.ImageButton ibtFinish;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
        protected HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Panel pnlUCSaleTempProcessDetail;
		protected UCSaleTempProcessDetail UCSaleTempProcessDetail1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rgvApplyDate;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate2;
		protected System.Web.UI.WebControls.RangeValidator rgvDate3;
		protected System.Web.UI.WebControls.RangeValidator rgvDate4;
		protected System.Web.UI.WebControls.RangeValidator rgvDate5;
		protected System.Web.UI.WebControls.RangeValidator rgvDate6;
		protected System.Web.UI.WebControls.RangeValidator rgvMortgagePercent;
		protected System.Web.UI.WebControls.RangeValidator rgvSalesDate;
		protected System.Web.UI.WebControls.RangeValidator rgvDiscount;
		protected System.Web.UI.WebControls.RangeValidator rgvSalesUnitPrice;
		protected System.Web.UI.WebControls.RangeValidator rgvTotalPrice;
		protected System.Web.UI.WebControls.RangeValidator rgvSalesArea;
		protected System.Web.UI.WebControls.TextBox txtSales;
		protected System.Web.UI.WebControls.TextBox txtAmount;
		protected System.Web.UI.WebControls.TextBox txtPoundage;
		protected System.Web.UI.WebControls.RangeValidator rgvAmount;
		protected System.Web.UI.WebControls.RangeValidator rgvPoundage;
		protected System.Web.UI.WebControls.TextBox txtNewHouseID;
		protected System.Web.UI.WebControls.ImageButton ibtPreApply;
		protected System.Web.UI.WebControls.Panel pnlCheckInfo;
		protected System.Web.UI.WebControls.TextBox txtNewContractID;
		protected System.Web.UI.WebControls.TextBox txtOldContractID;
		protected System.Web.UI.WebControls.Label lblOldHouseCode;
		protected System.Web.UI.WebControls.TextBox txtIsQuery;
		protected System.Web.UI.WebControls.DropDownList ddlUserName;
		protected System.Web.UI.WebControls.CheckBox ckbCacl;
		protected System.Web.UI.WebControls.Label txtUnDistruMoney;
		protected System.Web.UI.WebControls.Label txtDistruMoney;
		protected System.Web.UI.WebControls.Label txtJoinAmount;
		protected System.Web.UI.WebControls.TextBox txtMortgage;
		protected System.Web.UI.WebControls.Label lblMortgage;
		/// <summary>
		/// Set from the session on every request, including postbacks, because fields do not
		/// survive between requests. It stays 0 when the session has no nUserID. It is used as the
		/// lock owner and to look up the sales name in InitData.
		/// </summary>
		private int nUserID;

		/// <summary>
		/// Handles every request, but almost all of the work is guarded by !IsPostBack, so the
		/// setup below happens once per visit and later requests rely on the values the controls
		/// keep across postbacks.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if ( Session["nUserID"] != null )
				nUserID = nGetUserID();			
			// The staff list is bound only on the first visit. On postbacks the dropdown keeps its
			// items, and any rebinding would reset the chosen salesperson that SaveContractAndH2C
			// reads.
			if ( !Page.IsPostBack )
				InitUserName();
			if ( !Page.IsPostBack )
			{	
				// The confirm prompt is attached once, and the null check prevents a second
				// assignment. Because the handler returns the dialog's result, cancelling the
				// prompt stops the delete postback.
				if ( ibtDeleteProcess.Attributes["OnClick"] == null)
					ibtDeleteProcess.Attributes["OnClick"] = "javascript:return confirm('"+"确认删除？"+"')";
				// Defaults: house "0" and txtIsQuery "0", which means a new change rather than a
				// review of a stored one.
				txtHouseID.Text = "0";		
				txtIsQuery.Text = "0";
				if ( Request.Params["nHouseID"] != null )
				{
					txtHouseID.Text = Request.Params["nHouseID"].ToString();
					// The old contract is the one matching this house with nActivityStatus = 1.
					// GetContractID returns 0 when there is none.
					txtOldContractID.Text = GetContractID(int.Parse(txtHouseID.Text)).ToString() ;
				}
					
				// Review mode. A stored change event is loaded, every field is filled from it, and
				// all controls that would create or alter schedules are hidden.
				if ( Request.Params["nHouseEventID"] != null )
				{					
					//查询的话，则把个参数赋值
					HouseChangesDB db = new HouseChangesDB();
					HouseChangesDetail detail;
					detail=db.GetHouseChangesInfo(int.Parse(Request.Params["nHouseEventID"].ToString()));
					if ( detail != null )
					{
						// The payment and currency dropdowns must be filled before
						// InitNewContract, because ddlSelete can only select items that already
						// exist.
						GetPaymentTypeAndCurrencyInfo();
						GetContractInfo(detail.nOldContractID);
						// The same event ID is passed here, so InitChangeHouse reads the record
						// fetched just above a second time.
						InitChangeHouse(detail.nHouseEventID);
						InitNewContract(detail.nNewContractID);
						// Because nHouseEventID is in the request, GetHouseInfo fills only the
						// list data and keeps the sale price fields already set by
						// InitNewContract.
						GetHouseInfo(detail.nNewHouseID);
						txtNewHouseID.Text = detail.nNewHouseID.ToString();
						txtNewContractID.Text = detail.nNewContractID.ToString();
						DisplaySaleProcess();
						// The value "1" makes ibtNextNewContract_Click skip saving and sends
						// ibtFinish_Click down its financial-redirect branch.
						txtIsQuery.Text = "1";
						ibtFinish.ImageUrl = "../../Images/Stat-009.gif";
						ibtFinish.AlternateText = "财务操作";
						// Validation is switched off so that review data cannot block the redirect
						// to the financial page.
						ibtFinish.CausesValidation = false;
						ibtSelectHouse.Visible =false;
						ibtCreateProcessAgain.Visible=false;
						ibtCreateProcessAgain.Visible = false;
						ibtAddProcess.Visible = false;
						ibtEditProcess.Visible = false;
						ibtDeleteProcess.Visible = false;
						// Replaces the value GetContractID produced with the old contract ID
						// stored in the change event.
						txtOldContractID.Text = detail.nOldContractID.ToString();
					}
				}
				else
				{
					//认购
					txtNewHouseID.Text = "-1";
					// nNewHouseID is present when the page is reopened with a chosen house. The
					// list data of that house is then shown and the sale fields are seeded from
					// it.
					if ( Request.Params["nNewHouseID"] != null )
					{
						txtNewHouseID.Text = Request.Params["nNewHouseID"].ToString();
						GetHouseInfo( int.Parse(txtNewHouseID.Text ));
					}
					
					// Locks the old house against other users for the duration of the change, with
					// lock status 0. ibtCancel_Click and the success path of ibtFinish_Click
					// release it with status 1.
					ProductLockDetail detail1 = new ProductLockDetail();
					detail1.nLockStatus = 0;
					detail1.nLockUserID = nUserID;
					detail1.nProductID = int.Parse(txtHouseID.Text);
					detail1.nProductType = 1;
					detail1.sLockReason = "换房";
					ProcessMng Mng = new ProcessMng();					
					int nR = Mng.nLockProduct(detail1);
					// A negative result means the lock failed, and the user is sent back to the
					// house page before any form data is prepared.
					if ( nR < 0 )
						Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + txtHouseID.Text);
					GetPaymentTypeAndCurrencyInfo();
					GetContractInfo(int.Parse(txtOldContractID.Text));
					InitData();
					// Setup toggles, so this flips the new-house panel from whatever visibility
					// the markup gives it and syncs all the section icons.
					Setup(HouseMenuCode.NEW_HOUSE_INFO);

					// Prices the form with the defaults of the first payment template, since that
					// item is the one selected after the list is built.
					if ( ddlPaymentMethod.Items.Count > 0 )
						DisplayPaymentTypeData(int.Parse(ddlPaymentMethod.Items[0].Value));
				}
			}		
		}
		//绑定下拉列表（员工列表）
		private void InitUserName()
		{
			// The value -1 is used when the session has no project or its value cannot be parsed.
			// The lookup below then runs with -1.
			int nProjectID = -1;
			try
			{
				nProjectID = int.Parse(Session["nProjectID"].ToString() );
			}
			catch(Exception)
			{
				nProjectID = -1;
			}
			
			CALDETEC.Common.Data.UsersDetail[] detail = (new CALDETEC.DataAccess.UsersDB()).GetInfoByProjectRole(nProjectID, "1"); //1是销售的角色
			DataTable dt = new DataTable();
			// The array is converted into a DataTable so the dropdown can bind by the column names
			// sName and nUserID.
			dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(detail, typeof(CALDETEC.Common.Data.UsersDetail));
			ddlUserName.DataSource = dt;
			ddlUserName.DataTextField = "sName";
			ddlUserName.DataValueField = "nUserID";
			ddlUserName.DataBind();
		}
		//通过房间得到合同编号
		private int GetContractID(int nHouseID)
		{		
			// The query is described by parallel arrays: the columns to select, the filter field
			// names, and the filter expressions with their operator included, for example " = 42".
			string[] sParamName = new string[2];
			sParamName[0] = "nContractID";
			sParamName[1] = "sCustomerName";
			string[] sFieldName = new string[2];
			string[] sFieldValue = new string[2];
			sFieldName[0] = "nHouseID";
			sFieldName[1] = "nActivityStatus";
			sFieldValue[0] = " = "+nHouseID.ToString();
			sFieldValue[1] = " = 1";
			CALDETEC.Common.Data.ContractsDetail[] Details = (new CALDETEC.DataAccess.ContractsDB()).GetContractsInfo(sParamName,sFieldName,sFieldValue);
			// Only the first match is used. A null result gives 0, which DisplaySaleProcess and
			// SaveContractAndH2C treat as "no contract".
			if ( Details != null )
				return Details[0].nContractID;
			else
				return 0;
		}
		
		/// <summary>
		/// Fills the apply section and the six approval rows (confirmer, opinion, date) from a
		/// stored change record. Dates use the "d" short-date pattern of the current culture.
		/// </summary>
		private void InitChangeHouse(int nChangeHouseID )
		{
			HouseChangesDB db = new HouseChangesDB();
			HouseChangesDetail Detail = db.GetHouseChangesInfo(nChangeHouseID);
			if ( Detail != null )
			{
				txtNewHouseID.Text = Detail.nNewHouseID.ToString();
				txtReason.Text = Detail.sReason;
				txtApplyDate.Text = Detail.dtApplyDate.ToString("d");
				txtConfirm1.Text = Detail.sConfirmByCharge;
				txtMind1.Text = Detail.sChargeProcessMind;
				txtDate1.Text = Detail.dtChargeConfirmDate.ToString("d");
				txtConfirm2.Text = Detail.sConfirmByManager;
				txtMind2.Text = Detail.sManagerProcessMind;
				txtDate2.Text = Detail.dtManagerConfirmDate.ToString("d");
				txtConfirm3.Text = Detail.sConfirmByFinancialPrincipal;
				txtMind3.Text = Detail.sFinancialParincipalProcessMind;
				txtDate3.Text = Detail.dtFinancialPrincipalConfirmDate.ToString("d");
				txtConfirm4.Text = Detail.sConfirmByProjectPrincipal;
				txtMind4.Text = Detail.sProjectPrincipalProcessMind;
				txtDate4.Text = Detail.dtProjectPrincipalConfirmDate.ToString("d");
				txtConfirm5.Text = Detail.sConfirmByLawDepartmentPrincipal;
				txtMind5.Text = Detail.sLawDepartmentConfirmProcessMind;
				txtDate5.Text = Detail.dtLawDepartmentConfirmDate.ToString("d");
				txtConfirm6.Text = Detail.sConfirmByCompanyLeader;
				txtMind6.Text = Detail.sCompanyLeaderProcessMind;
				txtDate6.Text = Detail.dtCompanyLeaderConfirmDate.ToString("d");
				txtSalesTime.Text = Detail.dtApplyDate.ToString("d");
				// The refund amount and poundage are shown with two decimals and thousands
				// separators, for example 12345.5 becomes "12,345.50".
				txtAmount.Text = Detail.dlMoneyBackConfirm.ToString("n2");
				txtPoundage.Text = Detail.dlHandlingCharge.ToString("n2");
				// The sales textbox shows the current session user, not the executor stored in the
				// record.
				txtSales.Text = Session["sUserName"].ToString();
			}
		}		

		private void InitNewContract(int nContralID)
		{
			CALDETEC.Common.Data.ContractsDetail Detail = (new CALDETEC.DataAccess.ContractsDB()).GetContractsInfo(nContralID);
			if ( Detail != null )
			{
				// The loan ratio is stored as a fraction and shown as a percentage, for example
				// 0.7 becomes "70.00".
				txtMortgagePercent.Text = (Detail.dlTakeRatio*100).ToString("n2");
				txtMortgage.Text = Detail.dlTakeMoney.ToString("n2");
				// First payment equals the total minus the loan amount, for example 1,000,000 −
				// 700,000 = 300,000.00.
				txtFirstPay.Text = ( Detail.dlSaleTotalPrices - Detail.dlTakeMoney).ToString("n2");
				// Discount is shown unformatted, for example 0.95 × 100 gives "95.00".
				txtDiscount.Text = (Detail.dlDiscount*100).ToString();
				txtSaleTotalPrices.Text = Detail.dlSaleTotalPrices.ToString("n2");
				txtSaleUnitPrice.Text = Detail.dlSaleUnitPrice.ToString("n2");
				txtSaleArea.Text = Detail.dlBuildArea.ToString();
				txtSalesTime.Text = Detail.dtSalesTime.ToString("d");
				// Restores the dropdown selections by value. The template list is keyed by
				// template ID and the currency list by currency code.
				ddlSelete(ddlPaymentMethod,Detail.nPaymentTemplateID.ToString());
				ddlSelete(ddlCurrencySystem,Detail.sCurrencySystemCode);
			}
		}

		/// <summary>
		/// Runs a linear search on item Value and selects the first match. An empty ID, or no
		/// match, leaves the current selection unchanged.
		/// </summary>
		private void ddlSelete(DropDownList objddl,string sID)
		{
			if ( sID != "" )
			{
				for ( int i = 0;i < objddl.Items.Count;i++ )
				{
					if ( sID == objddl.Items[i].Value.ToString())
					{
						objddl.SelectedIndex = i;
						break;
					}
				}
			}
		}
		//初始化数据
		private void InitData()
		{
			// All dates default to today in the server's short-date format, which the range
			// validators and the DateTime.Parse calls in ibtFinish_Click must accept.
			txtApplyDate.Text = DateTime.Now.ToShortDateString();
			txtDate1.Text = DateTime.Now.ToShortDateString();
			txtDate2.Text = DateTime.Now.ToShortDateString();
			txtDate3.Text = DateTime.Now.ToShortDateString();
			txtDate4.Text = DateTime.Now.ToShortDateString();
			txtDate5.Text = DateTime.Now.ToShortDateString();
			txtDate6.Text = DateTime.Now.ToShortDateString();
			txtSalesTime.Text = DateTime.Now.ToShortDateString();
			CALDETEC.DataAccess.UsersDB db = new CALDETEC.DataAccess.UsersDB();
			// The sales name comes from the user record of nUserID, the ID read from the session
			// in Page_Load.
			txtSales.Text = db.GetUsersInfo(nUserID).sName;
		}
		//根据房间编号得到信息
		private void GetHouseInfo(int nHouseID)
		{
			// Shows the chosen new house's list data: code, type, areas and list prices.
			// ibtFinish_Click and SaveContractAndH2C later read these labels back as numbers.
			HousesDetail detail = (new HousesDB()).GetHousesInfo(nHouseID);
			if (detail != null)
			{
				txtHouseCode.Text = detail.sHouseCode;
				txtHouseType.Text = detail.sHouseTypeName;
				txtPublicArea.Text = detail.dlPublicArea.ToString("n2");
				txtUseArea.Text = detail.dlUseArea.ToString("n2");
				txtBuildArea.Text = detail.dlBuildArea.ToString("n2");
				txtGardenArea.Text = detail.dlGardenArea.ToString("n2");
				txtUnitPrice.Text = detail.dlUnitPrice.ToString("n2");
				txtTotalPrices.Text = detail.dlTotalPrices.ToString("n2");
				// Only for a new change are the sale fields seeded from the list price. In review
				// mode the contract's own values stay in place.
				if ( Request.Params["nHouseEventID"] == null )
				{
					txtSaleUnitPrice.Text = detail.dlUnitPrice.ToString("n2");
					txtSaleTotalPrices.Text = detail.dlTotalPrices.ToString("n2");
					txtSaleArea.Text = detail.dlBuildArea.ToString("n2");
				}
				// Recomputes the loan and the first payment from the freshly seeded total.
				GetMortgageMony();				
			}
		}
		//根据合同编号得到合同信息
		private void GetContractInfo(int nContractID)
		{
			// Shows the old contract. lblDiscount, lblUnitPrice and lblOldHouseCode are later
			// parsed or quoted by ibtFinish_Click as the "old" values.
			CALDETEC.Common.Data.ContractsDetail detail = (new CALDETEC.DataAccess.ContractsDB()).GetContractsInfo(nContractID);
			if (detail != null)
			{
				lblCustomerName.Text = detail.sCustomerName;
				lblDate.Text = detail.dtSalesTime.ToShortDateString();
				lblPaymentType.Text = detail.sPaymentMethod;				
				lblUnitPrice.Text = detail.dlSaleUnitPrice.ToString("n2");
				lblTotalPrice.Text = detail.dlSaleTotalPrices.ToString("n2");
				// Discount is shown as a percentage, for example 0.95 becomes "95.00".
				// ibtFinish_Click divides it by 100 again.
				lblDiscount.Text = (detail.dlDiscount*100).ToString();
				lblCurrency.Text = detail.sCurrencySystemCode;
				lblSales.Text = detail.sSales;
				lblOldHouseCode.Text = detail.sHouseName;
			}
		}
		//取得付款方式和货币单位信息
		private void GetPaymentTypeAndCurrencyInfo()
		{
			// Project and company come from the PageBase helpers. They scope the templates and the
			// currencies respectively.
			int nProjectID = nGetProjectID();
			int nCompanyID = nGetCompanyID();
			//1 根据项目取付款模板
			string[] sParamName = new string[1];
			// One selected column ("*") and two filters: the project ID and product type 1, the
			// same product type the house locks use.
			string[] sFieldName = new string[2];
			string[] sFieldValue = new string[2];		
			sParamName[0] = "*";
			sFieldName[0] = "nProjectID";
			sFieldName[1] = "nProductType";
			sFieldValue[0] = " = " + nProjectID.ToString();
			sFieldValue[1] = " = 1 ";
			CALDETEC.Common.Data.PaymentTemplateDetail[] Detail = (new CALDETEC.DataAccess.PaymentTemplateDB()).GetPaymentTemplateInfo(sParamName,sFieldName,sFieldValue);
			// The list is cleared first so that calling this method again does not duplicate
			// items.
			ddlPaymentMethod.Items.Clear();
			for ( int i=0;i < Detail.Length ;i++ )
			{	
				// Item text is the template name and item value is the template ID.
				// DisplayPaymentTypeData and GetMortgageMony parse the value as an int.
				ddlPaymentMethod.Items.Add(new ListItem(Detail[i].sTemplateName,Detail[i].nTemplateID.ToString()));
			}
			//2 根据公司取货币系统
			CALDETEC.Common.Data.CurrencySystemsDetail[] CSDetail = (new CALDETEC.DataAccess.CurrencySystemsDB()).GetCurrencySystemsInfo("*","nCompanyID", "=" + nCompanyID.ToString());
			ddlCurrencySystem.Items.Clear();
			for ( int i=0;i<CSDetail.Length;i++)
			{
				ddlCurrencySystem.Items.Add(new ListItem(CSDetail[i].sCurrencySystemCode,CSDetail[i].sCurrencySystemCode));
			}
		}

		/// <summary>
		/// A discount that does not parse is reset to 100, meaning no discount, before any
		/// calculation uses it.
		/// </summary>
		private void txtDiscount_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				decimal.Parse(txtDiscount.Text);
			}
			catch
			{
				txtDiscount.Text = "100";
			}
			// With auto-calculation checked, CheckData recalculates the linked price boxes. The
			// mode argument is 3 for discount edits, 2 for unit price, 1 for total and 4 for area.
			// The returned code is not inspected.
			if ( ckbCacl.Checked)
			{
				CheckData checkData = new CheckData();
				int nResult = checkData.nCalculateTxTValue(txtSaleUnitPrice,txtSaleTotalPrices,txtDiscount,txtSaleArea, ddlCurrencySystem.SelectedItem.Value, decimal.Parse(txtTotalPrices.Text) ,3,nGetCompanyID(),nGetProjectID());
			}
			// The loan and first payment are refreshed whether or not auto-calculation ran.
			GetMortgageMony();
		}

		private void txtSaleUnitPrice_TextChanged(object sender, System.EventArgs e)
		{
			if ( ckbCacl.Checked)
			{
				CheckData checkData = new CheckData();
				int nResult = checkData.nCalculateTxTValue(txtSaleUnitPrice,txtSaleTotalPrices,txtDiscount,txtSaleArea, ddlCurrencySystem.SelectedItem.Value, decimal.Parse(txtTotalPrices.Text) ,2,nGetCompanyID(),nGetProjectID());
			}
			GetMortgageMony();
		}

		private void txtSaleTotalPrices_TextChanged(object sender, System.EventArgs e)
		{
			if ( ckbCacl.Checked)
			{
				CheckData checkData = new CheckData();
				int nResult = checkData.nCalculateTxTValue(txtSaleUnitPrice,txtSaleTotalPrices,txtDiscount,txtSaleArea, ddlCurrencySystem.SelectedItem.Value, decimal.Parse(txtTotalPrices.Text) ,1,nGetCompanyID(),nGetProjectID());
			}
			GetMortgageMony();
		}

		//根据付款模式编号取得付款模式默认数据
		private void DisplayPaymentTypeData(int nTemplateID)
		{			
			// Applies a payment template's defaults: loan ratio, discount and the label for the
			// loan field. It then reprices the sale fields from the list unit price.
			CALDETEC.Common.Data.PaymentTemplateDetail Detail = (new CALDETEC.DataAccess.PaymentTemplateDB()).GetPaymentTemplateInfo(nTemplateID);

			//按付款模式默认设置数据
			txtMortgagePercent.Text = (Detail.dlBankTakeRatio*100).ToString("n2");
			// A zero discount in the template is treated as 1, which means full price, so the
			// price below is not wiped to zero.
			if ( Detail.dlDiscount == 0 )
				Detail.dlDiscount = 1;
			// Template type 1 labels the loan box as the remaining balance, and every other type
			// labels it as the mortgage amount.
			if ( Detail.nTemplateTypeID == 1 )
				lblMortgage.Text = "余款";			
			else
				lblMortgage.Text = "按揭金额";
			txtDiscount.Text = (Detail.dlDiscount*100).ToString();
			// The list unit price is in the company's local currency and is converted into the
			// currency currently selected.
			string sCurrency = new CurrencySystemsDB().sGetLocalCurrencyCode(nGetCompanyID());
			decimal dlExchangeRate = new CurrencySystemsDB().dlExchangeRateTransfer(sCurrency,ddlCurrencySystem.SelectedItem.Value,nGetCompanyID());
			decimal dlNewPrice = decimal.Parse(txtUnitPrice.Text)*dlExchangeRate;
			
			// Sale area is reset to the building area of the new house, so any earlier area edit
			// is discarded.
			txtSaleArea.Text= txtBuildArea.Text;				
			decimal dlSaleArea = decimal.Parse(txtSaleArea.Text);
				
			// Example: list price 10,000 at rate 1 with discount 95 gives 9,500.00. Area 120 then
			// gives a total of 1,140,000.00.
			decimal dlNewUnitPrice = dlNewPrice*decimal.Parse(txtDiscount.Text)/100;
			decimal dlSaleTotalPrice = dlSaleArea*dlNewUnitPrice;

			txtSaleUnitPrice.Text = dlNewUnitPrice.ToString("n2");
			txtSaleTotalPrices.Text = dlSaleTotalPrice.ToString("n2");
		}

		/// <summary>
		/// Applies the newly chosen template's defaults, then refreshes the loan and first payment.
		/// </summary>
		private void ddlPaymentMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ( ddlPaymentMethod.Items.Count > 0 )
				DisplayPaymentTypeData(int.Parse(ddlPaymentMethod.SelectedItem.Value));
			GetMortgageMony();
		}

		/// <summary>
		/// Asks ProcessMng for the loan amount from the sale total, the template and the ratio,
		/// then sets first payment = total − loan. Any parse failure or missing selection is
		/// swallowed, and the two fields keep their old values.
		/// </summary>
		private void GetMortgageMony()
		{
			try
			{
				//需转换型的
				CALDETEC.Common.Data.ProcessAmountDetail ProcessAmountDetail=new CALDETEC.Common.Data.ProcessAmountDetail(); 
				ProcessAmountDetail.dlHavePaidMoney=0;
				ProcessAmountDetail.dlPayMoney=decimal.Parse(txtSaleTotalPrices.Text);
				ProcessAmountDetail.nPaymentTemplateID=int.Parse(	ddlPaymentMethod.SelectedItem.Value);

				// Converts the percentage back to a fraction, so "70" becomes 0.7.
				decimal dl=decimal.Parse(txtMortgagePercent.Text)/100;
				
				ProcessMng processMng=new ProcessMng();
				decimal decMortgageMony=processMng.dlGetMortgageMony(ProcessAmountDetail,dl);
				txtMortgage.Text=decMortgageMony.ToString("n2");
				txtFirstPay.Text=(decimal.Parse(txtSaleTotalPrices.Text)-decMortgageMony).ToString("n2");
			}
			catch{}
		}

		//生成合同并且更换房间
		private int SaveContractAndH2C()
		{
			// Returns the new contract ID from nInsertContracts, a negative code on failure, or 0
			// when no new house has been chosen.
			int nResult=0;
			if ( txtNewHouseID.Text != "-1")
			{
				// When an earlier run already created a contract, its ID is passed to
				// ProcessDB.nBackProcess before a new contract is inserted. This path is taken on
				// a second Next click or on Create Process Again.
				if ( int.Parse(txtNewContractID.Text) != 0 )
					new ProcessDB().nBackProcess(int.Parse(txtNewContractID.Text),1);
				
				// The new contract starts as a copy of the old contract record, so the customer
				// and the parking and fitment amounts carry over. The house, price and payment
				// fields are then overwritten from the form.
				CALDETEC.Common.Data.ContractsDetail Detail = (new CALDETEC.DataAccess.ContractsDB()).GetContractsInfo(int.Parse(txtOldContractID.Text));
				Detail.dlBuildArea = decimal.Parse(txtBuildArea.Text);
				//折扣
				Detail.dlDiscount = decimal.Parse(txtDiscount.Text)/100;
				Detail.dlGardenArea = decimal.Parse(txtGardenArea.Text);
				Detail.dlHouseAmount = decimal.Parse(txtSaleTotalPrices.Text);
				Detail.dlPublicArea = decimal.Parse(txtPublicArea.Text);
				// The total includes the carried-over add-ons, for example 1,140,000 house +
				// 50,000 parking + 0 fitment = 1,190,000.
				Detail.dlSaleTotalPrices = decimal.Parse(txtSaleTotalPrices.Text)+Detail.dlParkingAmount+Detail.dlFitmentAmount;
				Detail.dlSaleUnitPrice = decimal.Parse(txtSaleUnitPrice.Text);
				Detail.dlBargainArea= decimal.Parse(txtSaleArea.Text);
				Detail.dlTakeRatio = decimal.Parse(txtMortgagePercent.Text)/100;
				Detail.dlTotalPrices = decimal.Parse(txtSaleTotalPrices.Text)+Detail.dlParkingAmount+Detail.dlFitmentAmount;
				Detail.dlUnitPrice = decimal.Parse(txtUnitPrice.Text);
				Detail.dlUseArea = decimal.Parse(txtUseArea.Text);
				Detail.dtSalesTime = DateTime.Parse(txtSalesTime.Text);
				// Stored with nActivityStatus 0, so GetContractID's "= 1" filter does not return
				// this contract.
				Detail.nActivityStatus = 0;
				Detail.nHouseID = int.Parse(txtNewHouseID.Text );
				Detail.sHouseName=new HousesDB().sGetHouseName(Detail.nHouseID);


				Detail.nPaymentTemplateID = int.Parse(ddlPaymentMethod.SelectedItem.Value);
				Detail.nProjectID = nGetProjectID();
				Detail.nUserID = nGetUserID();


				// The currency code is read from the item text, which is the same as its value in
				// this dropdown.
				Detail.sCurrencySystemCode = ddlCurrencySystem.SelectedItem.Text;				
				Detail.sHouseType = txtHouseType.Text;
				Detail.sPaymentMethod = ddlPaymentMethod.SelectedItem.Text;
				Detail.sSales = ddlUserName.SelectedItem.Text;				
				Detail.nUserID = nGetUserID();
				// Links the new contract to the contract it replaces, with history status 2.
				Detail.nOldContractID = int.Parse(txtOldContractID.Text );
				Detail.nHistoryStatus = 2;

				CALDETEC.Common.Data.OperatorDetail OperatorDetail = new CALDETEC.Common.Data.OperatorDetail();
				OperatorDetail.dtOperatorDate = System.DateTime.Today;
				OperatorDetail.nCompanyID = nGetCompanyID();
				OperatorDetail.nOperatorID = nGetUserID();
				OperatorDetail.nProjectID = nGetProjectID();

				// The operator record supplies the audit context: today's date, company, user and
				// project.
				nResult = (new CALDETEC.BusinessRules.ContractsMng()).nInsertContracts(Detail,OperatorDetail);
				// On failure the attempt is logged and the code is returned without generating a
				// schedule.
				if (nResult < 0 )
				{
					TraceDebug.nWriteLog(0,"认购房间(新增合同出错)","SaveContractAndH2C","返回值="+nResult.ToString());
					return nResult;
				}
				//通过付款模板生成进程表
				CALDETEC.Common.Data.ProcessAmountDetail ProcessAmountDetail=new CALDETEC.Common.Data.ProcessAmountDetail(); 
				ProcessAmountDetail.dlHavePaidMoney=0;
				ProcessAmountDetail.dlPayMoney=Detail.dlSaleTotalPrices;
				ProcessAmountDetail.nPaymentTemplateID=Detail.nPaymentTemplateID;
				ProcessAmountDetail.sCurrencySystem=Detail.sCurrencySystemCode;

				decimal dlMortgagePercent = decimal.Parse(txtMortgagePercent.Text)/100;
				decimal decMortgageMony=new ProcessMng().nCreateProcessTemplate(ProcessAmountDetail,nResult,System.DateTime.Today,dlMortgagePercent);
				
				txtMortgage.Text=decMortgageMony.ToString("n2");
				txtFirstPay.Text=(decimal.Parse(txtSaleTotalPrices.Text)-decMortgageMony).ToString("n2");
			}
			else
			{
				// Without a chosen house only a script alert is written, and 0 is returned.
				Response.Write("<script language = 'javascript'>alert('没有选择新房间，请选择新房间！');</script>");
			}
			return nResult;
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the event handlers are wired before
		/// the Load and postback events fire. CALDETEC_PageInit runs after the base initialization.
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
			this.lbtHouse.Click += new System.EventHandler(this.lbtHouse_Click);
			this.lbtNewHouse.Click += new System.EventHandler(this.lbtNewHouse_Click);
			this.lbtApply.Click += new System.EventHandler(this.lbtApply_Click);
			this.lbtCheck.Click += new System.EventHandler(this.lbtCheck_Click);
			this.lbtNewContract.Click += new System.EventHandler(this.lbtNewContract_Click);
			this.lbtPoundage.Click += new System.EventHandler(this.lbtPoundage_Click);
			this.lbtProcess.Click += new System.EventHandler(this.lbtProcess_Click);
			this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtNewHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewHouseOpen_Click);
			this.ibtSelectHouse.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSelectHouse_Click);
			this.ibtNextNewHouse.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextNewHouse_Click);
			this.ibtApplyOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtApplyOpen_Click);
			this.ibtPreApply.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreApply_Click);
			this.ibtNextApply.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextApply_Click);
			this.ibtCheckOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCheckOpen_Click);
			this.ibtPreCheck.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreCheck_Click);
			this.ibtNextCheck.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextCheck_Click);
			this.ibtNewContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewContractOpen_Click);
			this.ddlPaymentMethod.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentMethod_SelectedIndexChanged);
			this.ddlCurrencySystem.SelectedIndexChanged += new System.EventHandler(this.ddlCurrencySystem_SelectedIndexChanged);
			this.txtMortgagePercent.TextChanged += new System.EventHandler(this.txtMortgagePercent_TextChanged);
			this.txtDiscount.TextChanged += new System.EventHandler(this.txtDiscount_TextChanged);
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
		/// Each section has both a link button and an image button. Both call Setup with that
		/// section's code, which toggles the section open or shut.
		/// </summary>
		private void lbtHouse_Click(object sender, System.EventArgs e)
		{
			Setup(HouseMenuCode.HOUSE_INFO);
		}

		private void lbtApply_Click(object sender, System.EventArgs e)
		{
			Setup(HouseMenuCode.APPLY_INFO);
		}

		private void lbtCheck_Click(object sender, System.EventArgs e)
		{
			Setup(HouseMenuCode.CHECK_INFO);
		}

		private void lbtNewHouse_Click(object sender, System.EventArgs e)
		{
			Setup(HouseMenuCode.NEW_HOUSE_INFO);
		}

		private void lbtNewContract_Click(object sender, System.EventArgs e)
		{
			Setup(HouseMenuCode.NEW_CONTRACT_INFO);
		}

		private void lbtPoundage_Click(object sender, System.EventArgs e)
		{
			Setup(HouseMenuCode.POUNDAGE_INFO );
		}

		private void lbtProcess_Click(object sender, System.EventArgs e)
		{
			Setup(HouseMenuCode.PROCESS_INFO);
		}
		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(HouseMenuCode.HOUSE_INFO);
		}

		private void ibtNewHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(HouseMenuCode.NEW_HOUSE_INFO);
		}

				private void ibtApplyOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(HouseMenuCode.APPLY_INFO);
		}

		private void ibtCheckOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(HouseMenuCode.CHECK_INFO);
		}

		private void ibtNewContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(HouseMenuCode.NEW_CONTRACT_INFO);
		}

		private void ibtPoundageOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(HouseMenuCode.POUNDAGE_INFO);
		}

		private void ibtProcessOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(HouseMenuCode.PROCESS_INFO);
		}

		/// <summary>
		/// Flips the visibility of the named panel, then syncs the marker image and toggle icon of
		/// every section to its panel's state. An unknown code only performs the sync, and any
		/// exception is swallowed.
		/// </summary>
		private void Setup(int nSetupNo)
		{
			try
			{
				switch( nSetupNo )
				{
					case HouseMenuCode.HOUSE_INFO:
						pnlHouseInfo.Visible = !pnlHouseInfo.Visible;
						break;
					case HouseMenuCode.NEW_HOUSE_INFO:
						pnlNewHouseInfo.Visible = !pnlNewHouseInfo.Visible;
						break;
					case HouseMenuCode.APPLY_INFO:
						pnlApplyInfo.Visible = !pnlApplyInfo.Visible;
						break;
					case HouseMenuCode.CHECK_INFO:
						pnlCheckInfo.Visible = !pnlCheckInfo.Visible;
						break;
					case HouseMenuCode.NEW_CONTRACT_INFO:
						pnlNewContractInfo.Visible = !pnlNewContractInfo.Visible;
						break;
					case HouseMenuCode.POUNDAGE_INFO:									
						pnlPoundageInfo.Visible = !pnlPoundageInfo.Visible;
						break;
					case HouseMenuCode.PROCESS_INFO:
						pnlProcessInfo.Visible = !pnlProcessInfo.Visible;
						// The schedule grid is shown and hidden together with the process panel.
						dgdSaleTempProcess.Visible = pnlProcessInfo.Visible;
						break;
				}
				// The pattern is the same for every section: tan-08 with the marker image shown
				// while the panel is open, and tan-07 with the marker hidden while it is closed.
				if( pnlHouseInfo.Visible )
				{
					imgHouse.Visible = true;
					ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgHouse.Visible  = false;
					ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
				}

				if( pnlNewHouseInfo.Visible )
				{
					imgNewHouse.Visible = true;
					ibtNewHouseOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgNewHouse.Visible = false;
					ibtNewHouseOpen.ImageUrl = "../../Images/tan-07.gif";
				}

				if( pnlApplyInfo.Visible )
				{
					imgApply.Visible = true;
					ibtApplyOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgApply.Visible = false;
					ibtApplyOpen.ImageUrl = "../../Images/tan-07.gif";
				}

				if( pnlCheckInfo.Visible )
				{
					imgCheck.Visible = true;
					ibtCheckOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgCheck.Visible = false;
					ibtCheckOpen.ImageUrl = "../../Images/tan-07.gif";
				}

				if( pnlNewContractInfo.Visible )
				{
					imgNewContract.Visible = true;
					ibtNewContractOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgNewContract.Visible = false;
					ibtNewContractOpen.ImageUrl = "../../Images/tan-07.gif";
				}

				if( pnlPoundageInfo.Visible )
				{
					imgPoungage.Visible = true;
					ibtPoundageOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgPoungage.Visible = false;
					ibtPoundageOpen.ImageUrl = "../../Images/tan-07.gif";
				}

				if( pnlProcessInfo.Visible )
				{
					imgProcess.Visible = true;
					ibtProcessOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgProcess.Visible = false;
					ibtProcessOpen.ImageUrl = "../../Images/tan-07.gif";			
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Both panels are forced shut first, so Setup's toggle always opens the target. Here the
		/// new-house panel closes and the apply panel ends up open whatever its earlier state.
		/// </summary>
		private void ibtNextNewHouse_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlNewHouseInfo.Visible = false;
			pnlApplyInfo.Visible = false;
			Setup(HouseMenuCode.APPLY_INFO);
		}

		/// <summary>
		/// Moves from apply to check: both panels are cleared, then the check panel is toggled
		/// open.
		/// </summary>
		private void ibtNextApply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlApplyInfo.Visible = false;
			pnlCheckInfo.Visible = false;
			Setup(HouseMenuCode.CHECK_INFO);
		}

		/// <summary>
		/// Moves back from apply to the new-house panel using the same clear-then-toggle pattern.
		/// </summary>
		private void ibtPreApply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlApplyInfo.Visible = false;
			pnlNewHouseInfo.Visible = false;
			Setup(HouseMenuCode.NEW_HOUSE_INFO);
		}

		/// <summary>
		/// Moves from check to the new-contract panel.
		/// </summary>
		private void ibtNextCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlCheckInfo.Visible = false;
			pnlNewContractInfo.Visible = false;
			Setup(HouseMenuCode.NEW_CONTRACT_INFO);
		}

		/// <summary>
		/// Moves back from check to apply.
		/// </summary>
		private void ibtPreCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlApplyInfo.Visible = false;
			pnlCheckInfo.Visible = false;
			Setup(HouseMenuCode.APPLY_INFO);
		}

		/// <summary>
		/// For a new change, the contract and schedule are saved before moving on to poundage. In
		/// review mode this only moves between panels.
		/// </summary>
		private void ibtNextNewContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if ( txtIsQuery.Text == "0" )
			{
				int nContractID = SaveContractAndH2C();
				// The result is stored even when it is negative. DisplaySaleProcess and
				// ibtFinish_Click parse this box later.
				txtNewContractID.Text = nContractID.ToString();
				if ( nContractID < 0 )
				{
					Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
					return;
				}
				DisplaySaleProcess();
			}
				pnlNewContractInfo.Visible = false;
				pnlPoundageInfo.Visible = false;
				Setup(HouseMenuCode.POUNDAGE_INFO);
		}


		/// <summary>
		/// Leaves the contract panel. It hides the contract and new-house panels, then toggles the
		/// check panel.
		/// </summary>
		private void ibtPreNewContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlNewContractInfo.Visible = false;	
			pnlNewHouseInfo.Visible = false;
			Setup(HouseMenuCode.CHECK_INFO);
		}

		/// <summary>
		/// Moves from poundage to the schedule panel, which also shows the grid.
		/// </summary>
		private void ibtNextPoundage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlPoundageInfo.Visible = false;
			pnlProcessInfo.Visible = false;
			Setup(HouseMenuCode.PROCESS_INFO);
		}

		/// <summary>
		/// Moves back from poundage to the new-contract panel.
		/// </summary>
		private void ibtPrePoundage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlPoundageInfo.Visible = false;
			pnlNewContractInfo.Visible = false;
			Setup(HouseMenuCode.NEW_CONTRACT_INFO);
		}

		/// <summary>
		/// Moves back from the schedule to poundage.
		/// </summary>
		private void ibtPreProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlProcessInfo.Visible = false;
			pnlPoundageInfo.Visible = false;
			Setup(HouseMenuCode.POUNDAGE_INFO);
		}

		/// <summary>
		/// Rebuilds the contract and schedule from the current form. SaveContractAndH2C first hands
		/// the existing contract ID to nBackProcess.
		/// </summary>
		private void ibtCreateProcessAgain_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nContractID = SaveContractAndH2C();
			txtNewContractID.Text = nContractID.ToString();
			if ( nContractID < 0 )
			{
				Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
			}
			else
			{
				DisplaySaleProcess();
			}
		}


		/// <summary>
		/// Fills the schedule grid and the distributed and undistributed totals for
		/// txtNewContractID. A value of 0, or a contract whose currency cannot be read, leaves the
		/// grid as it was.
		/// </summary>
		public void DisplaySaleProcess()
		{
			int nContractID = int.Parse( txtNewContractID.Text );
			if( nContractID == 0 ) return;
			string sCurrency="";
			try
			{
				sCurrency = new ContractsDB().GetContractsInfo(nContractID).sCurrencySystemCode;
			}
			catch{return;}
			// Selects every schedule row of the contract where nSystemOperateID is not 0.
			string[] sParamName = new string[1];
			string[] sFieldName = new string[2];
			string[] sFieldValue = new string[2];		
			sParamName[0] = "*";
			sFieldName[0] = "nContractID";
			sFieldValue[0] = "=" + nContractID;
			sFieldName[1] = "nSystemOperateID";
			sFieldValue[1] = "<>0";
			CALDETEC.Common.Data.SaleProcessTemplateDetail[] detail = (new CALDETEC.DataAccess.SaleProcessTemplateDB()).GetSaleProcessTemplateInfo(sParamName,sFieldName,sFieldValue);
			// With no rows the failure is only logged, and the grid and totals keep their previous
			// content.
			if ( detail == null )
			{
				int nLog = TraceDebug.nWriteLog(0,"认购房间(查询进程表 资料不存在)","DisplayH2C","sQueryContent=" + sParamName + ", sParamName=" + sFieldName + ", sParamValue=" + sFieldValue);
			}
			else
			{	
				//计算已收
				decimal dlDistruMoney = 0;
				for(int i=0;i<detail.Length;i++)
				{
					// Only rows with payment type 110 or 260 are summed. Each one is converted
					// from its own currency into the contract currency before it is added.
					if ( detail[i].nPaymentType == 110 || detail[i].nPaymentType == 260 )
					{
						dlDistruMoney = dlDistruMoney + detail[i].dlMoneyToPay*(new CurrencySystemsDB().dlExchangeRateTransfer(detail[i].sCurrencySystemCode, sCurrency, nGetCompanyID()));
					}
				}			
				// Lists the parking and fitment add-ons greater than zero and adds them to
				// dlAmount. The label is hidden when both are zero.
				txtJoinAmount.Text = "";
				decimal dlAmount=0;
				ContractsDetail cDetail = (new CALDETEC.DataAccess.ContractsDB()).GetContractsInfo( int.Parse(txtNewContractID.Text) );
				if ( cDetail != null )
				{
					if (  cDetail.dlParkingAmount > 0)
					{
						txtJoinAmount.Text += "车位款："+cDetail.dlParkingAmount.ToString("n2")+" 元";
						dlAmount += cDetail.dlParkingAmount;
					}
					if ( cDetail.dlFitmentAmount > 0 )
					{
						txtJoinAmount.Text += "；装修款："+cDetail.dlFitmentAmount.ToString("n2")+" 元";
						dlAmount += cDetail.dlFitmentAmount;
					}
				}
                txtJoinAmount.Visible = (dlAmount != 0);
				txtDistruMoney.Text = (dlDistruMoney).ToString("n2");
				// Undistributed equals sale total + add-ons − distributed, for example 1,140,000 +
				// 50,000 − 1,190,000 = 0.00. ibtFinish_Click rejects the change while this is
				// above zero.
				txtUnDistruMoney.Text = (decimal.Parse(txtSaleTotalPrices.Text) + dlAmount -  dlDistruMoney).ToString("n2");
				// The array is converted to a DataTable so that display-only string columns can be
				// added beside the original date columns.
				DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(detail,typeof(CALDETEC.Common.Data.SaleProcessTemplateDetail) );
				dt.Columns.Add( new DataColumn("sFinishTime", typeof(System.String)) );
			
				dt.Columns.Add( new DataColumn("sFinishTimeLimit", typeof(System.String)) );
				for (int j=0;j<dt.Rows.Count;j++)
				{
					// Dates become short-date strings. A finish time of 1900-1-1 is treated as
					// "not finished" and shown blank.
					dt.Rows[j]["sFinishTimeLimit"] = DateTime.Parse(dt.Rows[j]["dtFinishTimeLimit"].ToString()).ToString("d");
					if ( DateTime.Parse( dt.Rows[j]["dtFinishTime"].ToString() ) == DateTime.Parse("1900-1-1"))
						dt.Rows[j]["sFinishTime"] = "";
					else
						dt.Rows[j]["sFinishTime"] = DateTime.Parse(dt.Rows[j]["dtFinishTime"].ToString()).ToString("d");
				}
				dgdSaleTempProcess.DataSource = dt;
				dgdSaleTempProcess.DataBind();
			}		
		}

		/// <summary>
		/// Works only when the grid already has rows. It opens the detail control in mode 1 with
		/// process ID 0 for the new contract, then reloads the grid.
		/// </summary>
		private void ibtAddProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if ( dgdSaleTempProcess.Items.Count == 0 ) return;
			pnlUCSaleTempProcessDetail.Visible = true;
			UCSaleTempProcessDetail1.SetSaleTempProcessData(0,int.Parse(txtNewContractID.Text),1,5);
			if ( int.Parse(txtNewContractID.Text ) != 0 )
				DisplaySaleProcess();
			
		}

		/// <summary>
		/// Requires a selected row. Cell 0 holds the process ID, and the detail control opens in
		/// mode 2 for that row.
		/// </summary>
		private void ibtEditProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if ( dgdSaleTempProcess.SelectedItem == null ) return;
			int nProcessID = int.Parse(dgdSaleTempProcess.SelectedItem.Cells[0].Text);
			pnlUCSaleTempProcessDetail.Visible = true;
			UCSaleTempProcessDetail1.SetSaleTempProcessData(nProcessID,int.Parse(txtNewContractID.Text),2,5);
		}

		/// <summary>
		/// Deletes the selected schedule row by its ID in cell 0. The grid is not rebound in this
		/// handler.
		/// </summary>
		private void ibtDeleteProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if ( dgdSaleTempProcess.SelectedItem == null ) return;
			int nProcessID = int.Parse(dgdSaleTempProcess.SelectedItem.Cells[0].Text);												
			new CALDETEC.DataAccess.SaleProcessTemplateDB().nDeleteSaleProcessTemplate(nProcessID);
		}

		/// <summary>
		/// For a new change, this validates the money split, marks the new house, saves the change
		/// and releases the old house. In review mode it redirects to the financial payment page
		/// instead.
		/// </summary>
		private void ibtFinish_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{		
			#region 财务操作
			if ( txtIsQuery.Text == "0" )
			{
				if ( txtNewHouseID.Text != "-1" )
				{
					try
					{
						// The change is refused while money remains undistributed. It is also
						// refused when the label does not parse, for example when it is still
						// empty because no schedule was shown.
						if ( decimal.Parse(txtUnDistruMoney.Text)  > 0 )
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
					//锁定房间
					int nResult = new HousesDB().nModifyHouseStatus(int.Parse(txtNewHouseID.Text),2);
					if ( nResult == -10021 )
					{
						Response.Write("<script language = 'javascript'>alert('此房间已被他人锁定,不可再次进行认购！');</script>");
						Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + txtHouseID.Text);
					}
					else if ( nResult != 0)
					{
						Response.Write("<script language = 'javascript'>alert('锁定房间失败,请稍后再进行认购！');</script>");
						Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + txtHouseID.Text);
					}
					
					#region 插入客户事件和换房详细信息表
					CALDETEC.Common.Data.OperatorDetail OperatorDetail = new CALDETEC.Common.Data.OperatorDetail();
					OperatorDetail.dtOperatorDate = System.DateTime.Today;
					OperatorDetail.nCompanyID = nGetCompanyID();
					OperatorDetail.nOperatorID = nGetUserID();
					OperatorDetail.nProjectID = nGetProjectID();

					// Writes the loan amount and ratio currently in the form into the new
					// contract, since they can be edited after SaveContractAndH2C created it.
					CALDETEC.Common.Data.ContractsDetail ContractDetail = (new CALDETEC.DataAccess.ContractsDB()).GetContractsInfo(int.Parse(txtNewContractID.Text));
					ContractDetail.dlTakeMoney = decimal.Parse(txtMortgage.Text);
					ContractDetail.dlTakeRatio = decimal.Parse(txtMortgagePercent.Text)/100;
					//执行更新
					new CALDETEC.DataAccess.ContractsDB().nUpdateContracts(ContractDetail);
					//插入事件表
					CALDETEC.Common.Data.HouseEventsDetail HouseEventDetail = new CALDETEC.Common.Data.HouseEventsDetail();
					// Every event date is today. The event is of type 3 and recorded against the
					// old house, and its description chains the date, customer, old house code and
					// new house name.
					HouseEventDetail.dtApplyDate = System.DateTime.Today;
					HouseEventDetail.dtCheckDate = System.DateTime.Today;
					HouseEventDetail.dtConfirmDate = System.DateTime.Today;
					HouseEventDetail.dtFinanceCheckDate = System.DateTime.Today;
					HouseEventDetail.dtHappenDateTime = System.DateTime.Today;
					HouseEventDetail.nContractID = int.Parse(txtNewContractID.Text);
					HouseEventDetail.nEventType = 3;
					HouseEventDetail.nHouseID = int.Parse(txtHouseID.Text);
					HouseEventDetail.nProcessID = -1;
					HouseEventDetail.nProjectID = nGetProjectID();
					HouseEventDetail.sDescription = System.DateTime.Today.ToString("d") + "--客户：" + ContractDetail.sCustomerName + "--由:" + lblOldHouseCode.Text + "--换房到:" + ContractDetail.sHouseName;

					//插入换房详细信息表
					CALDETEC.Common.Data.HouseChangesDetail HouseChangeDetailF = new CALDETEC.Common.Data.HouseChangesDetail();
					HouseChangeDetailF.nProjectID = nGetProjectID() ;
					HouseChangeDetailF.nNewHouseID = int.Parse(txtNewHouseID.Text);
					HouseChangeDetailF.sReason = txtReason.Text;
					// Old discount and price come from the old contract's labels, and the new ones
					// from the form. Percent strings are divided back to fractions, so "95.00"
					// becomes 0.95.
					HouseChangeDetailF.dlOldDiscount = decimal.Parse(lblDiscount.Text)/100;
					HouseChangeDetailF.dlNewDiscount = decimal.Parse(txtDiscount.Text)/100;
					HouseChangeDetailF.dlOldPrices = decimal.Parse(lblUnitPrice.Text);
					HouseChangeDetailF.dlNewPrices = decimal.Parse(txtUnitPrice.Text);
					HouseChangeDetailF.dlMoneyBackConfirm = decimal.Parse(txtAmount.Text);
					HouseChangeDetailF.sMoneyBackExecutor = txtSales.Text;
					HouseChangeDetailF.dlHandlingCharge = decimal.Parse(txtPoundage.Text);
					HouseChangeDetailF.sCurrencySystemCode = ddlCurrencySystem.SelectedItem.Value;
					// The handling charge date is taken from the apply date field.
					HouseChangeDetailF.dtHandlingChargeDate =  DateTime.Parse(txtApplyDate.Text);
					HouseChangeDetailF.nOldContractID = int.Parse(txtOldContractID.Text);
					HouseChangeDetailF.nNewContractID =int.Parse(txtNewContractID.Text);

					HouseChangeDetailF.sConfirmByCharge = txtConfirm1.Text;
					HouseChangeDetailF.sChargeProcessMind = txtMind1.Text;
					HouseChangeDetailF.dtChargeConfirmDate = DateTime.Parse(txtDate1.Text); 
					HouseChangeDetailF.sConfirmByManager =txtConfirm2.Text;
					HouseChangeDetailF.sManagerProcessMind = txtMind2.Text;
					HouseChangeDetailF.dtManagerConfirmDate = DateTime.Parse(txtDate2.Text);
					HouseChangeDetailF.sConfirmByFinancialPrincipal = txtConfirm3.Text;
					HouseChangeDetailF.sFinancialParincipalProcessMind = txtMind3.Text;
					HouseChangeDetailF.dtFinancialPrincipalConfirmDate = DateTime.Parse(txtDate3.Text);
					HouseChangeDetailF.sConfirmByProjectPrincipal = txtConfirm4.Text;
					HouseChangeDetailF.sProjectPrincipalProcessMind = txtMind4.Text;
					HouseChangeDetailF.dtProjectPrincipalConfirmDate = DateTime.Parse(txtDate4.Text)  ;
					HouseChangeDetailF.sConfirmByLawDepartmentPrincipal = txtConfirm5.Text;
					HouseChangeDetailF.sLawDepartmentConfirmProcessMind = txtMind5.Text;
					HouseChangeDetailF.dtLawDepartmentConfirmDate = DateTime.Parse(txtDate5.Text);
					HouseChangeDetailF.sConfirmByCompanyLeader = txtConfirm6.Text;
					HouseChangeDetailF.sCompanyLeaderProcessMind = txtMind6.Text;
					HouseChangeDetailF.dtCompanyLeaderConfirmDate = DateTime.Parse(txtDate6.Text);
					HouseChangeDetailF.dtApplyDate = DateTime.Parse( txtApplyDate.Text );
					HouseChangeDetailF.nOldHouseID = int.Parse( txtHouseID.Text );
					// ProcessMng.nHouseChange persists the event and change record with the
					// operator context. If it fails the method returns, and the old house stays
					// locked.
					nResult = new CALDETEC.BusinessRules.ProcessMng().nHouseChange(HouseEventDetail,HouseChangeDetailF,OperatorDetail);
					if ( nResult < 0 )
					{
						Response.Write("<script language = 'javascript'>alert('换房失败,请稍后再试！');</script>");
						return;
					}
					#endregion 

					//解锁旧房
					ProductLockDetail detail1 = new ProductLockDetail();
					detail1.nLockStatus = 1;
					detail1.nLockUserID = nUserID;
					detail1.nProductID = int.Parse(txtHouseID.Text);
					detail1.nProductType = 1;
					detail1.sLockReason = "换房";
					ProcessMng Mng = new ProcessMng();					
					int nR = Mng.nUnLockProduct(detail1);
					//关闭面板
					Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + txtHouseID.Text);
				}
				else
				{
					Response.Write("<script language = 'javascript'>alert('没有选择新房间，请选择新房间！');</script>");
				}
			}
			else
			{
				// The inner parameters are joined with "||" and "$$" rather than "&", so the whole
				// chain stays inside the single ReturnUrl value. The payment page receives the old
				// contract ID.
				string sUrl="";
				string sReturnUrl="";
				sReturnUrl = "../Sales/VelvaRia.aspx?nHouseID=" + txtNewHouseID.Text;
				sUrl = "../../Include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+txtOldContractID.Text + "$$nProductType=1||ReturnUrl=" + sReturnUrl;
				Response.Redirect(sUrl);										
			}			
			#endregion 
		}

		/// <summary>
		/// Opens the house picker with the old house ID and names this page as the return target.
		/// </summary>
		private void ibtSelectHouse_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sReturnUrl;
			sReturnUrl="ReturnUrl=../Sales/SalesSpecial/HouseChange.aspx";
			Response.Redirect("../SelectHouse.aspx?nOldHouseID="+ txtHouseID.Text+"&"+sReturnUrl);
		}

		/// <summary>
		/// Cancelling releases the lock Page_Load took on the old house, then returns to that
		/// house's page.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//关闭面板
			ProductLockDetail detail = new ProductLockDetail();
			detail.nLockStatus = 1;
			detail.nLockUserID = nUserID;
			detail.nProductID = int.Parse(txtHouseID.Text);
			detail.nProductType = 1;
			detail.sLockReason = "换房";
			ProcessMng Mng = new ProcessMng();					
			int nResult = Mng.nUnLockProduct(detail);

			Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + txtHouseID.Text);
		}

		private void ibtCancel_Unload(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Recomputes the loan and first payment from the new percentage.
		/// </summary>
		private void txtMortgagePercent_TextChanged(object sender, System.EventArgs e)
		{
			GetMortgageMony();
		}

		/// <summary>
		/// A currency change resets the sale unit price to the converted list price without the
		/// discount. If auto-calculation is checked, the linked fields are recalculated in
		/// unit-price mode 2, and the loan is then refreshed.
		/// </summary>
		private void ddlCurrencySystem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sCurrency = new CurrencySystemsDB().sGetLocalCurrencyCode(nGetCompanyID());
			decimal dlExchangeRate = new CurrencySystemsDB().dlExchangeRateTransfer(sCurrency,ddlCurrencySystem.SelectedItem.Value,nGetCompanyID());
			decimal dlNewPrice = decimal.Parse(txtUnitPrice.Text)*dlExchangeRate;
				
			txtSaleUnitPrice.Text = dlNewPrice.ToString("n2");
			if ( ckbCacl.Checked)
			{
				CheckData checkData = new CheckData();
				int nResult = checkData.nCalculateTxTValue(txtSaleUnitPrice,txtSaleTotalPrices,txtDiscount,txtSaleArea, ddlCurrencySystem.SelectedItem.Value ,decimal.Parse(txtTotalPrices.Text),2,nGetCompanyID(),nGetProjectID());
			}
			GetMortgageMony();
		}

		/// <summary>
		/// Area edits trigger the recalculation in mode 4 only. This handler does not refresh the
		/// loan.
		/// </summary>
		private void txtSaleArea_TextChanged(object sender, System.EventArgs e)
		{
			if ( ckbCacl.Checked)
			{
				CheckData checkData = new CheckData();
				int nResult = checkData.nCalculateTxTValue(txtSaleUnitPrice,txtSaleTotalPrices,txtDiscount,txtSaleArea, ddlCurrencySystem.SelectedItem.Value ,decimal.Parse(txtTotalPrices.Text),4,nGetCompanyID(),nGetProjectID());
			}
		}

		/// <summary>
		/// Works in reverse: a loan amount typed by the user sets the percentage and the first
		/// payment, but only while auto-calculation is checked.
		/// </summary>
		private void txtMortgage_TextChanged(object sender, System.EventArgs e)
		{
			if ( ckbCacl.Checked)
			{
				//如果按揭金额发生改变，则按揭百分比也相应的改变
				decimal dlSalesTotle=decimal.Parse(txtSaleTotalPrices.Text);
				decimal dlAgeMoney=decimal.Parse(txtMortgage.Text);

				// The ratio is rounded to four decimals before scaling, for example 700,000 /
				// 1,000,000 gives 0.7000, shown as 70.0000.
				decimal dlAgePercent=System.Math.Round(dlAgeMoney/dlSalesTotle,4)*100;
				txtMortgagePercent.Text =dlAgePercent.ToString() ;

				txtFirstPay.Text=(dlSalesTotle-dlAgeMoney).ToString();
			}		
		}
	}
}
