/*
 * Runs a step-by-step parking-spot subscription form built from five collapsible panels: spot,
 * linked house, customers, subscription terms and payment process. Setup flips one panel at a time
 * and keeps every panel's icons in step. On first load the page reads the spot and house IDs from
 * the query string, locks the spot and fills each section. Hidden text boxes carry IDs and modes
 * across postbacks, and the dgdH2C grid holds the chosen customers. Leaving the terms step calls
 * SaveParkingContractAndP2C, which writes the parking contract and its payment steps, optionally
 * merged into a new house contract. ibtSaleProcess_Click then commits through a chain of checked
 * business calls, unlocks the spot and redirects.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC;
using CALDETEC.Web;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Include;

namespace CALDETEC.Web.Sales.Parking
{
	/// <summary>
	/// 认购车位申请
	/// </summary>
	public class ParkingSubscribe : PageBase
	{
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Image imgProcess;
		protected System.Web.UI.WebControls.LinkButton lbtProcess;
		protected System.Web.UI.HtmlControls.HtmlForm HouseChange;
		protected System.Web.UI.WebControls.Image imgParkingInfo;
		protected System.Web.UI.WebControls.LinkButton lbtParkingInfo;
		protected System.Web.UI.WebControls.LinkButton lbtParking2House;
		protected System.Web.UI.WebControls.Image imgParking2House;
		protected System.Web.UI.WebControls.Image imgCustomer;
		protected System.Web.UI.WebControls.LinkButton ibtCustomer;
		protected System.Web.UI.WebControls.Image imgSubscribe;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.ImageButton ibtParkingOpen;
		protected System.Web.UI.WebControls.ImageButton ibtNextParking;
		protected System.Web.UI.WebControls.Label lblParkingType;
		protected System.Web.UI.WebControls.Label lblPackingTotalPrice;
		protected System.Web.UI.WebControls.Label lblParkingUnitPrice;
		protected System.Web.UI.WebControls.Label lblParkingArea;
		protected System.Web.UI.WebControls.Panel pnlParkingInfo;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.ImageButton ibtParking2HouseOpen;
		protected System.Web.UI.WebControls.ImageButton ibtNextParking2House;
		protected System.Web.UI.WebControls.ImageButton ibtPreParking2House;
		protected System.Web.UI.WebControls.Label txtTotalPrices;
		protected System.Web.UI.WebControls.Label txtUnitPrice;
		protected System.Web.UI.WebControls.Label txtGardenArea;
		protected System.Web.UI.WebControls.Label txtBuildArea;
		protected System.Web.UI.WebControls.Label txtUseArea;
		protected System.Web.UI.WebControls.Label txtHouseType;
		protected System.Web.UI.WebControls.Label txtPublicArea;
		protected System.Web.UI.WebControls.Label txtHouseCode;
		protected System.Web.UI.WebControls.Panel pnlParking2House;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.ImageButton ibtSaveCustomerData;
		protected System.Web.UI.WebControls.ImageButton ibtRemoveCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtNewCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtSelectCustomer;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.TextBox txtIDCode;
		protected System.Web.UI.WebControls.TextBox txtIDName;
		protected System.Web.UI.WebControls.TextBox txtRegisterAddress;
		protected System.Web.UI.WebControls.TextBox txtResidence;
		protected System.Web.UI.WebControls.TextBox txtRegisterTime;
		protected System.Web.UI.WebControls.TextBox txtCountry;
		protected System.Web.UI.WebControls.TextBox txtNameSpell;
		protected System.Web.UI.WebControls.Panel pnlPersonInfo;
		protected System.Web.UI.WebControls.TextBox txtMobile_com;
		protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo_com;
		protected System.Web.UI.WebControls.TextBox txtRegisterAddress_com;
		protected System.Web.UI.WebControls.TextBox txtRegisterTime_com;
		protected System.Web.UI.WebControls.TextBox txtCountry_com;
		protected System.Web.UI.WebControls.TextBox txtName_com;
		protected System.Web.UI.WebControls.TextBox txtIncorporator_com;
		protected System.Web.UI.WebControls.TextBox txtNameSpell_com;
		protected System.Web.UI.WebControls.Panel pnlCompany;
		protected System.Web.UI.WebControls.ImageButton ibtNextCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtPreCustomer;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtNextSubscribe;
		protected System.Web.UI.WebControls.ImageButton ibtPreSubscribe;
		/// <summary>
		/// Customer edit mode kept across postbacks: "0" makes the next save insert a new customer,
		/// "1" updates the row selected in dgdH2C. SaveCustomerData sets it back to "1" after a
		/// save that gets past date parsing.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.ImageButton ibtCreateProcessAgain;
		/// <summary>
		/// When checked, the parking contract is merged into the house's active contract. Page_Load
		/// enables it only when that contract has an uncompleted step with nSystemOperateID 5.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox chkIsContract;
		protected System.Web.UI.WebControls.ImageButton ibtSaleProcess;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtSaleTotalPrices;
		protected System.Web.UI.WebControls.TextBox txtSaleArea;
		protected System.Web.UI.WebControls.TextBox txtSaleUnitPrice;
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		protected System.Web.UI.WebControls.TextBox txtSalesTime;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystem;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentMethod;
		protected System.Web.UI.WebControls.Panel pnlSubscribeInfo;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton ibtDeleteProcess;
		protected System.Web.UI.WebControls.ImageButton ibtEditProcess;
		protected System.Web.UI.WebControls.ImageButton ibtAddProcess;
		protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;
		protected System.Web.UI.WebControls.ImageButton ibtProcessOpen;
		protected System.Web.UI.WebControls.ImageButton ibtSubscribeOpen;
		protected System.Web.UI.WebControls.Panel pnlProcessInfo;
		protected System.Web.UI.WebControls.Panel pnlCoustomerInfo;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerType;
		protected System.Web.UI.WebControls.TextBox txtFirstPhone;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerSex;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.ImageButton ibtPreProcess;
		protected System.Web.UI.WebControls.ImageButton ibtCancelSearch;
		protected System.Web.UI.WebControls.DataGrid dgdCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.RadioButtonList rblCustomerName;
		protected System.Web.UI.WebControls.Panel pnlCustomer;
		/// <summary>
		/// Parking ID carried across postbacks. The value "0" means no spot is chosen, and
		/// Page_Load then skips the spot, lock and pricing setup.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtParkingID;
		/// <summary>
		/// House ID carried across postbacks. An empty value skips the house lookups;
		/// SaveParkingContractAndP2C stores it as "0" before parsing.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.ImageButton ibtOkSearch;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox lblParkingCode;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rgvSalesTime;
		protected System.Web.UI.WebControls.RangeValidator rgvDiscount;
		protected System.Web.UI.WebControls.RangeValidator rgvSaleUnitPrice;
		protected System.Web.UI.WebControls.RangeValidator rgvSaleTotalPrice;
		protected System.Web.UI.WebControls.RangeValidator rgvSaleArea;
		protected System.Web.UI.WebControls.Panel pnlUCSaleTempProcessDetail;
		protected System.Web.UI.WebControls.LinkButton lbtSubscribe;
		protected System.Web.UI.WebControls.RangeValidator rgvRegisterTime;
		protected System.Web.UI.WebControls.RangeValidator rgvRegisterTime_Com;
		/// <summary>
		/// ID of the parking contract written by SaveParkingContractAndP2C. While it is nonzero,
		/// the next save first rolls back that contract's process with nBackProcess.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtParkingContractID;
		/// <summary>
		/// ID of the house's active contract, filled by InitHouse and again when a merge looks the
		/// contract up.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		/// <summary>
		/// ID of the merged house contract created when chkIsContract is checked, or "0". Every
		/// later handler uses this value to pick which contract it processes.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtNewContractID;
		protected System.Web.UI.WebControls.TextBox txtMortgagePercent;
		protected System.Web.UI.WebControls.Label txtFirstPay;
		protected System.Web.UI.WebControls.Label txtMortgage;
		protected System.Web.UI.WebControls.Label txtUnDistruMoney;
		protected System.Web.UI.WebControls.ImageButton ibtSelectHouse;
		/// <summary>
		/// Selects which contract DisplaySaleProcess reads: "1" for the merged house contract in
		/// txtNewContractID, "2" for the parking contract in txtParkingContractID.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProductType;
		/// <summary>
		/// When checked, editing discount, unit price, total or area makes CheckData recompute the
		/// other price boxes.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ckbCacl;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ibtSelectParking;
		protected System.Web.UI.WebControls.Label txtClosed;		
	
		/// <summary>
		/// Process-step editor shown by the add and edit process handlers in
		/// pnlUCSaleTempProcessDetail.
		/// </summary>
		protected UCSaleTempProcessDetail UCSaleTempProcessDetail1;

		/// <summary>
		/// Runs on every request. It first decides whether the merge checkbox may be enabled, then
		/// on first load only it reads the query parameters, opens panels, locks the spot and fills
		/// every section in a fixed order.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Disabled on every request so the checkbox stays off unless the contract check below
			// re-enables it.
			chkIsContract.Enabled = false;
			// On return from the house selector, the house ID arrives as nNewHouseID and the
			// parking ID as nHouseID. Reading them here, before the IsPostBack test, lets the
			// contract check below see the house on the very first request.
			if (Request.Params["nNewHouseID"]!=null )
			{
				txtHouseID.Text=Request.Params["nNewHouseID"].ToString();
				if (Request.Params["nHouseID"]!=null) 
					txtParkingID.Text=Request.Params["nHouseID"].ToString();
			}
			// Only a non-empty house ID is checked. int.Parse throws when the hidden box holds
			// non-numeric text.
			if (txtHouseID.Text.Trim().ToString().Length >= 1)
			{
				// The query helpers take a column list, key names and values that carry their own
				// operator. For house 42 this yields nHouseID " = 42" and nActivityStatus " = 1".
				string[] sSelectCon=new string[1];
				sSelectCon[0]="*";
				string[] sKeyName=new string[2]{"nHouseID","nActivityStatus"};
				string[] sKeyValue=new string[2];
				sKeyValue[0]=" = "+int.Parse(txtHouseID.Text).ToString();
				sKeyValue[1]=" = 1";

				// Only the first returned active contract is used below.
				ContractsDetail[] arryContracts=new ContractsDB().GetContractsInfo(sSelectCon,sKeyName,sKeyValue);
				// Starts at 1 and drops to 0 when a qualifying open step is found; 0 is the value
				// that enables the checkbox.
				int isApplySuccess=1;
				if (arryContracts!=null)
				{
				// The same arrays are reused to query that contract's steps whose nCompleteStatus
				// is 0.
				sKeyName[0]="nContractID";
				sKeyName[1]="nCompleteStatus";
				sKeyValue[0]=" = "+arryContracts[0].nContractID;
				sKeyValue[1]=" = 0";
				ProcessEntryDetail[] arryProcess=new ProcessDB().GetSaleProcessesInfo(sSelectCon,sKeyName,sKeyValue);
				
				if (arryProcess!=null)
				{
					// Any single matching step is enough. For example, steps with operate IDs 3, 5
					// and 7 set the flag to 0 on the second one.
					for(int i=0;i<arryProcess.Length;i++)
					{
						if (arryProcess[i].nSystemOperateID==5) isApplySuccess=0;
					}
				}
				if (isApplySuccess==0)
				{
					chkIsContract.Enabled = true;
				}
				}
			}
			if(!IsPostBack)
			{
                // Adds the confirm prompt only once. When the user cancels the dialog, the click
                // returns false and the postback never happens.
                if (ibtDeleteProcess.Attributes["OnClick"] == null)
                    ibtDeleteProcess.Attributes["OnClick"] = "javascript:return confirm('确认删除？')";
				// Flips the parking panel's visibility and then syncs all five panels' icons.
				Setup(0);
				// Reset before the parameters are read, so a request without any ID leaves "0" and
				// skips the spot setup.
				txtParkingID.Text = "0";
				// The parameters are read in order and later ones overwrite earlier ones.
				// nParkingID is read first, then the nHouseID that comes with nNewHouseID, then
				// nNewParkingID.
				if (Request.Params["nParkingID"] != null)
					txtParkingID.Text = Request.Params["nParkingID"].ToString();
				if (Request.Params["nNewHouseID"]!=null )
				{
					txtHouseID.Text=Request.Params["nNewHouseID"].ToString();
					if (Request.Params["nHouseID"]!=null) 
						txtParkingID.Text=Request.Params["nHouseID"].ToString();
					// Also opens the house panel when returning with a newly chosen house.
					Setup(1);
				}
				// On return from the parking selector, nNewParkingID is the new spot and
				// nParkingID is read into the house box.
				if (Request.Params["nNewParkingID"]!=null )
				{
					txtParkingID.Text=Request.Params["nNewParkingID"].ToString();
					if  (Request.Params["nParkingID"]!=null) 
						txtHouseID.Text=Request.Params["nParkingID"].ToString();
				}


                // Fills the house labels, txtContractID and the customer grid from the house's
                // active contract before the spot is handled.
                if (txtHouseID.Text.Trim().Length >= 1)
                    InitHouse(int.Parse(txtHouseID.Text));

				if (txtParkingID.Text != "0")
				{
					InitParking(int.Parse(txtParkingID.Text));
					
					// 1 锁定认定的车位
					ProductLockDetail objProductLock = new ProductLockDetail();
					objProductLock.nLockStatus = 0;
					objProductLock.nLockUserID = int.Parse(Session["nUserID"].ToString());
					objProductLock.nProductID = int.Parse(txtParkingID.Text);
					objProductLock.nProductType = 2 ;
					objProductLock.sLockReason = "认购车位";
					int nResult = new CALDETEC.BusinessRules.ProcessMng().nLockProduct(objProductLock);
					// A negative result means the lock was refused. Response.Redirect(url) ends
					// the request, so nothing below runs.
					if ( nResult < 0)
						Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+txtHouseID.Text);

					// An empty search text becomes the pattern '%%', which lists every customer
					// the session user may see.
					CustomerInfoList("");
					// Writes the defaults, including discount "100". The template step next
					// overwrites the discount and prices.
					InitData();
					// Loads payment templates and currencies and applies the first template's
					// discount, mortgage ratio and prices. It must run after InitParking because
					// it reads txtSaleArea and lblParkingUnitPrice.
					GetPaymentTypeAndCurrency();
					// Runs last so the mortgage and first payment use the final total.
					GetMortgageMony();
				}

				
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Events are wired by InitializeComponent before the base initialization runs.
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
		
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.dgdCustomer.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCustomer_PageIndexChanged);
			this.ibtOkSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtOkSearch_Click);
			this.ibtCancelSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelSearch_Click);
			this.lbtParkingInfo.Click += new System.EventHandler(this.lbtParkingInfo_Click);
			this.lbtParking2House.Click += new System.EventHandler(this.lbtParking2House_Click);
			this.ibtCustomer.Click += new System.EventHandler(this.ibtCustomer_Click);
			this.lbtSubscribe.Click += new System.EventHandler(this.lbtSubscribe_Click);
			this.lbtProcess.Click += new System.EventHandler(this.lbtProcess_Click);
			this.txtProductType.TextChanged += new System.EventHandler(this.txtProductType_TextChanged);
			this.ibtPreCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreCustomer_Click);
			this.ibtNextCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextCustomer_Click);
			this.ibtSubscribeOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSubscribeOpen_Click);
			this.ddlPaymentMethod.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentMethod_SelectedIndexChanged);
			this.ddlCurrencySystem.SelectedIndexChanged += new System.EventHandler(this.ddlCurrencySystem_SelectedIndexChanged);
			this.txtDiscount.TextChanged += new System.EventHandler(this.txtDiscount_TextChanged);
			this.txtSaleUnitPrice.TextChanged += new System.EventHandler(this.txtSaleUnitPrice_TextChanged);
			this.txtSaleArea.TextChanged += new System.EventHandler(this.txtSaleArea_TextChanged);
			this.txtSaleTotalPrices.TextChanged += new System.EventHandler(this.txtSaleTotalPrices_TextChanged);
			this.txtMortgagePercent.TextChanged += new System.EventHandler(this.txtMortgagePercent_TextChanged);
			this.chkIsContract.CheckedChanged += new System.EventHandler(this.chkIsContract_CheckedChanged);
			this.ibtCreateProcessAgain.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCreateProcessAgain_Click);
			this.ibtPreSubscribe.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreSubscribe_Click);
			this.ibtNextSubscribe.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextSubscribe_Click);
			this.ibtProcessOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtProcessOpen_Click);
			this.ibtAddProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAddProcess_Click);
			this.ibtEditProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtEditProcess_Click);
			this.ibtDeleteProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDeleteProcess_Click);
			this.ibtPreProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreProcess_Click);
			this.ibtSaleProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaleProcess_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtParkingOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtParkingOpen_Click);
			this.ibtSelectParking.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSelectParking_Click);
			this.ibtNextParking.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextParking_Click);
			this.ibtParking2HouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtParking2HouseOpen_Click);
			this.ibtSelectHouse.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSelectHouse_Click);
			this.ibtPreParking2House.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreParking2House_Click);
			this.ibtNextParking2House.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextParking2House_Click);
			this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
			this.dgdH2C.SelectedIndexChanged += new System.EventHandler(this.dgdH2C_SelectedIndexChanged);
			this.ibtSelectCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSelectCustomer_Click);
			this.ibtNewCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewCustomer_Click);
			this.ibtRemoveCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRemoveCustomer_Click);
			this.ibtSaveCustomerData.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaveCustomerData_Click);
			this.ddlCustomerType.SelectedIndexChanged += new System.EventHandler(this.ddlCustomerType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		#region 初始化页面
		/// <summary>
		/// Dates use the server culture's short format, and the save path later parses them with
		/// DateTime.Parse under that same culture.
		/// </summary>
		private void InitData()
		{
			txtRegisterTime.Text = System.DateTime.Now.ToShortDateString();
			txtRegisterTime_com.Text = System.DateTime.Now.ToShortDateString();
			txtSalesTime.Text = System.DateTime.Now.ToShortDateString();
			txtDiscount.Text = "100";
			// Session["sUserName"] must be set; ToString on a missing entry throws
			// NullReferenceException.
			txtUserName.Text = Session["sUserName"].ToString();
			pnlCustomer.Visible = false;
		}

		/// <summary>
		/// The same area, unit price and total go into the read-only list labels and the editable
		/// sale boxes. The labels stay as the base for the currency and template recalculations. An
		/// unknown ID leaves every field unchanged.
		/// </summary>
		private void InitParking(int nParkingID)
		{
			ParkingsDetail objParkDetail = new ParkingsDB().GetParkingsInfo(nParkingID);
			if (objParkDetail!=null )
			{
			lblParkingCode.Text= objParkDetail.sparkingCode;
			// "n2" adds group separators; for example 12345.6 becomes "12,345.60" in many
			// cultures. decimal.Parse with its default number style reads that back.
			lblParkingArea.Text = objParkDetail.dlArea.ToString("n2");
			lblParkingUnitPrice.Text = objParkDetail.dlUnitPrice.ToString("n2");
			lblPackingTotalPrice.Text = objParkDetail.dlTotalPrices.ToString("n2");
			lblParkingType.Text = objParkDetail.sParkingTypeName ;
			txtSaleArea.Text = objParkDetail.dlArea.ToString("n2");
			txtSaleUnitPrice.Text = objParkDetail.dlUnitPrice.ToString("n2");
			txtSaleTotalPrices.Text = objParkDetail.dlTotalPrices.ToString("n2");

			GetMortgageMony();
			}
		}
		/// <summary>
		/// Item value "1" shows the person panel and any other value shows the company panel.
		/// Setup's catch absorbs the exception when nothing is selected.
		/// </summary>
		private void initCustomerType()
		{
			if (ddlCustomerType.SelectedItem.Value == "1")
			{
				pnlPersonInfo.Visible = true;
				pnlCompany.Visible = false;			
			}
			else
			{
				pnlPersonInfo.Visible = false;
				pnlCompany.Visible = true;
			}
		}
		private void ddlCustomerType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			initCustomerType();
		}

		/// <summary>
		/// Shows the house figures, then looks up the house's active contract and adds each
		/// customer linked to it to dgdH2C.
		/// </summary>
		private void InitHouse(int nHouseID)
		{
			HousesDetail objHouseDetail=new HousesDB().GetHousesInfo(nHouseID);
			if(objHouseDetail!=null)
			{
				txtHouseCode.Text=objHouseDetail.sHouseCode;
				txtHouseType.Text = objHouseDetail.sHouseTypeName;
				txtBuildArea.Text = objHouseDetail.dlBuildArea.ToString("n2");
				txtPublicArea.Text = objHouseDetail.dlPublicArea.ToString("n2");
				txtUnitPrice.Text = objHouseDetail.dlUnitPrice.ToString("n2");
				txtUseArea.Text= objHouseDetail.dlUseArea.ToString("n2");
				txtGardenArea.Text = objHouseDetail.dlGardenArea.ToString("n2");
				// The terrace area is shown in the txtClosed label.
				txtClosed.Text = objHouseDetail.dlTerraceArea.ToString("n2");
				txtTotalPrices.Text = objHouseDetail.dlTotalPrices.ToString("n2");
			}

			// Only these two columns are requested, so the other fields of the returned details
			// are not filled from the database.
			string[] sSelectCon=new string[2];
			sSelectCon[0]="nContractID";
			sSelectCon[1]="sCustomerName";
			string[] sKeyName=new string[2]{"nHouseID","nActivityStatus"};
			string[] sKeyValue=new string[2];
			sKeyValue[0]=" = "+nHouseID.ToString();
			sKeyValue[1]=" = 1";

			ContractsDetail[] arryContracts=new ContractsDB().GetContractsInfo(sSelectCon,sKeyName,sKeyValue);
			if (arryContracts!=null)
			{
			// The first active contract is taken when several match.
			int refContractID=arryContracts[0].nContractID;
			txtContractID.Text = refContractID.ToString();  
			House2CustomerDetail[] arryH2Cs=new House2CustomerDB().GetHouse2CustomerInfo("*","nContractID","="+refContractID.ToString());
			if (arryH2Cs!=null)
			{
				// Each call rebinds the whole grid plus one row. Three linked customers therefore
				// cause three rebinds, each leaving row 0 selected and loaded into the form.
				for(int j=0;j<arryH2Cs.Length;j++)			
					DisplaySelectCustomerName(arryH2Cs[j].nCustomerID);
			}

		}
				
		}

		/// <summary>
		/// A customer that is not found becomes a blank detail so the form is cleared instead of
		/// failing. Entity type 1 fills the person name and sex, and type 2 fills the contact
		/// person and their gender. The shared fields below go to both panels.
		/// </summary>
		private void GetCustomerInfo(int nCustomerID)
		{
			CustomersDetail objCustomerDetail = new CustomersDB().GetCustomersInfo(nCustomerID);
			if ( objCustomerDetail == null ) objCustomerDetail = new CustomersDetail();

			// Reset first, so an entity type other than 1 or 2 leaves the name blank and the first
			// sex option selected.
			txtCustomerName.Text = "";
			ddlCustomerSex.SelectedIndex = 0;
			// 个人信息
			if (objCustomerDetail.nEntityTypeID==1)
			{
				ddlCustomerType.SelectedIndex = 0;
				txtCustomerName.Text = objCustomerDetail.sName;
				if(objCustomerDetail.sSex.Equals("男"))
					ddlCustomerSex.SelectedIndex=0;
				if(objCustomerDetail.sSex.Equals("女"))
					ddlCustomerSex.SelectedIndex=1;
			}			
			// 公司信息
			if (objCustomerDetail.nEntityTypeID ==2 )
			{
				ddlCustomerType.SelectedIndex = 1;
				txtCustomerName.Text = objCustomerDetail.sOtherContactPerson;
				if(objCustomerDetail.sContactPersonGender.Equals("男"))
					ddlCustomerSex.SelectedIndex=0;
				if(objCustomerDetail.sContactPersonGender.Equals("女"))
					ddlCustomerSex.SelectedIndex=1;
			}
			
			// Both the person and company boxes are filled from the same record, so switching the
			// type list shows consistent data.
			txtFirstPhone.Text = objCustomerDetail.sFirstTelephone;
			txtNameSpell_com.Text = objCustomerDetail.sNameSpell;
			txtMobile.Text = objCustomerDetail.sMobile;
			txtCompanyName.Text = objCustomerDetail.sWorkshopName;
			txtIDCode.Text = objCustomerDetail.sCertificateNo;
			txtIDName.Text = objCustomerDetail.sCertificateName;
			txtRegisterAddress.Text = objCustomerDetail.sRegisteredAddress;
			txtResidence.Text = objCustomerDetail.sResidenceAddressName;
			txtRegisterTime.Text = objCustomerDetail.dtRegisteredTime.ToString("d");
			txtCountry.Text = objCustomerDetail.sNationality;
			txtNameSpell.Text = objCustomerDetail.sNameSpell;

			txtRegisterAddress_com.Text = objCustomerDetail.sRegisteredAddress;
			txtRegisterTime_com.Text = objCustomerDetail.dtRegisteredTime.ToString("d");
			txtIncorporator_com.Text = objCustomerDetail.sIncorporator;
			txtName_com.Text = objCustomerDetail.sName;
			txtCountry_com.Text = objCustomerDetail.sIncorporatorNational;
			txtBusinessLicenseNo_com.Text = objCustomerDetail.sBusinessLicenseNo;
			txtMobile_com.Text = objCustomerDetail.sMobile;
		}

		/// <summary>
		/// With ID 0 a blank detail is built; otherwise the stored record is loaded so fields
		/// absent from the form keep their values. Returns the insert or update result, or -1 when
		/// the registration date does not parse.
		/// </summary>
		private int SaveCustomerData(int nCustomerID)
		{
			int result = 0;
			CustomersDetail objCustomerDetail = null;
			if ( nCustomerID == 0 )
				objCustomerDetail = new CustomersDetail();
			else objCustomerDetail = new CustomersDB().GetCustomersInfo(nCustomerID);

			// Shared fields come from the person panel first. For type 2, the name spelling,
			// address and mobile are overwritten below with the company panel values.
			objCustomerDetail.sFirstTelephone = txtFirstPhone.Text;
			objCustomerDetail.sMobile = txtMobile.Text;
			objCustomerDetail.sWorkshopName = txtCompanyName.Text;
			objCustomerDetail.sCertificateNo = txtIDCode.Text;
			objCustomerDetail.sCertificateName = txtIDName.Text;
			objCustomerDetail.sRegisteredAddress = txtRegisterAddress.Text;
			objCustomerDetail.nAvailableStatus = 1;
			objCustomerDetail.sResidenceAddressName = txtResidence.Text;
			objCustomerDetail.sNationality =txtCountry.Text;
			objCustomerDetail.sNameSpell = txtNameSpell.Text;
	
			if (int.Parse(ddlCustomerType.SelectedItem.Value) == 1)
			{
				objCustomerDetail.nEntityTypeID = 1;
				objCustomerDetail.sSex = ddlCustomerSex.SelectedItem.Text;
				objCustomerDetail.sName = txtCustomerName.Text;
				
				// A date that does not parse writes an alert script and returns -1 before anything
				// is saved. txtEditType keeps its value in that case.
				try	{			
					objCustomerDetail.dtRegisteredTime = System.DateTime.Parse(txtRegisterTime.Text);
				} 
					
				catch 
				{ Response.Write("<script language = 'javascript'>alert('注册日期无效！');</script>"); return -1; }
	
			}

			if (int.Parse(ddlCustomerType.SelectedItem.Value) == 2)
			{
				objCustomerDetail.nEntityTypeID = 2;
				objCustomerDetail.sContactPersonGender = ddlCustomerSex.SelectedItem.Text;
				objCustomerDetail.sOtherContactPerson = txtCustomerName.Text;
				objCustomerDetail.sNameSpell = txtNameSpell_com.Text;
				objCustomerDetail.sRegisteredAddress = txtRegisterAddress_com.Text;
				try	{			
					objCustomerDetail.dtRegisteredTime = System.DateTime.Parse(txtRegisterTime_com.Text);
				} 
				catch
				{ Response.Write("<script language = 'javascript'>alert('注册日期无效！');</script>"); return -1; }

				objCustomerDetail.sIncorporator = txtIncorporator_com.Text;
				objCustomerDetail.sName = txtName_com.Text;
				objCustomerDetail.sIncorporatorNational = txtCountry_com.Text;
				objCustomerDetail.sBusinessLicenseNo = txtBusinessLicenseNo_com.Text;
				objCustomerDetail.sMobile = txtMobile_com.Text;
			}

			// Update mode takes the customer ID from cell 0 of the selected dgdH2C row, not from
			// the nCustomerID argument, so a row must be selected.
			if (int.Parse(txtEditType.Text) == 1)
				{
						int nUserID=int.Parse(Session["nUserID"].ToString());
						objCustomerDetail.nCustomerID = int.Parse(dgdH2C.SelectedItem.Cells[0].Text);
						result = new CustomersDB().nUpdateCustomers(objCustomerDetail,nUserID);
				}
			// Insert mode stamps the session project on the new customer and saves it under the
			// session user.
			if (int.Parse(txtEditType.Text) == 0)
			{
							objCustomerDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
							objCustomerDetail.nDevelopTypeID = 3;
							result = new CustomersDB().nInsertCustomers(objCustomerDetail, int.Parse(Session["nUserID"].ToString()));	
						}
			// Once saved, later saves update the selected row instead of inserting the same person
			// again.
			txtEditType.Text = "1";
			return result;
		}

		/// <summary>
		///  定义每次点击新增客户按钮的DataGrid内容。
		/// </summary>
		/// <param name="nContractID">合同ID</param>
		private void DisplayData(int nContractID)
		{
			string[] sField = new string[1]{"*"};
			string[] sKeyName=new string[1]{"nContractID"};
			string[] sKeyValue=new string[1];
			sKeyValue[0]="="+nContractID;

			DataTable  defaultTable = new DataTable();
			DataRow defaultRow = null;
			CustomersDetail objCustomerDetail = null;

			defaultTable.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
			defaultTable.Columns.Add(new DataColumn("sName", typeof(string)));
			defaultTable.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
			defaultTable.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
			if (nContractID != 0)
			{
				House2CustomerDetail[] arrH2Cs = new House2CustomerDB().GetHouse2CustomerInfo(sField,sKeyName,sKeyValue);
				// When no links are found it logs and returns before binding, so the grid keeps
				// whatever it showed before.
				if ( arrH2Cs == null )
				{
					TraceDebug.nWriteLog(0,"认购房间(查询H2C 资料不存在)","DisplayH2C","sQueryContent=" + sField + ", sParamName=" + sKeyName + ", sParamValue=" +sKeyValue );
					return ;
				}
			
				for (int i=0; i<arrH2Cs.Length; i++)
				{
					defaultRow = defaultTable.NewRow();
					defaultRow["nCustomerID"] = arrH2Cs[i].nCustomerID;
					objCustomerDetail = new CustomersDB().GetCustomersInfo(arrH2Cs[i].nCustomerID);
					defaultRow["sName"] = objCustomerDetail.sName;
					defaultRow["sFirstTelephone"] = objCustomerDetail.sFirstTelephone;
					defaultRow["sRegisteredAddress"] = objCustomerDetail.sRegisteredAddress;
					// Inserting at position i appends, so rows keep the order of the links.
					defaultTable.Rows.InsertAt(defaultRow, i);
				}
					
				// The terms are read from the contract whose ID is in txtContractID.
				ContractsDetail objContracts = new ContractsDB().GetContractsInfo(int.Parse(txtContractID.Text));

				// The discount is stored as a fraction and shown as a percent; decimal 0.95 times
				// 100 prints as "95.00".
				txtDiscount.Text = (objContracts.dlDiscount*100).ToString();
				txtSaleTotalPrices.Text = objContracts.dlSaleTotalPrices.ToString();
				txtSaleUnitPrice.Text = objContracts.dlSaleUnitPrice.ToString();
				txtSalesTime.Text = objContracts.dtSalesTime.ToString("d");

				// Lists are matched by item value. When nothing matches, the previous selection
				// stays.
				for (int i=0;i<ddlPaymentMethod.Items.Count;i++)
				{
					if (int.Parse(ddlPaymentMethod.Items[i].Value) == objContracts.nPaymentTemplateID)
					{
						ddlPaymentMethod.SelectedIndex = i;
						break;	
					}
				}
				for (int i=0;i<ddlCurrencySystem.Items.Count;i++)
				{
					if (ddlCurrencySystem.Items[i].Value == objContracts.sCurrencySystemCode)
					{
						ddlCurrencySystem.SelectedIndex = i;
						break;	
					}
				}
				txtUserName.Text = objContracts.sSales;		
	
			}
			dgdH2C.DataSource=defaultTable;
			dgdH2C.DataBind();



			// The form shows the first listed customer.
			if ( dgdH2C.Items.Count > 0 )
			{
				GetCustomerInfo(int.Parse(dgdH2C.Items[0].Cells[0].Text));
			}

		}

		#endregion

		#region 客户查询功能

		// 在查询结果中显示客户信息
		private void CustomerInfoList(string sSearchTxt)
		{
			// 根据中文简拼来查找客户资料
			string[] sFiledName = new string[4];
			// Searches customers with a LIKE pattern on the spelling or name column, limited by
			// the session project, user and role, then binds the result to the paged search grid.
			// An empty result is shown as one placeholder row.
			string[] sParamName = new string[5];
			string[] sParamValue = new string[5];

			sFiledName[0] ="nCustomerID";
			sFiledName[1] = "sName"; 
			sFiledName[2] = "sFirstTelephone";
			sFiledName[3] = "sIDCard"; 

			// Radio index 0 searches the name-spelling column; any other choice searches the name.
			if (rblCustomerName.SelectedIndex == 0)
				 sParamName[0] = "sNameSpell";
			else sParamName[0] = "sName";

			sParamName[1] = "nAvailableStatus";
			sParamName[2] = "nProjectID";
			sParamName[3] = "nOperatorID";
			sParamName[4] = "nRoleID";

			// Quotes are doubled because the value is placed inside a quoted SQL literal. O'Neil
			// becomes 'like '%O''Neil%''.
			if (sSearchTxt != null)
				sSearchTxt = sSearchTxt.Replace("'", "''");
			// A null search text becomes '%%', because concatenating null adds nothing.
			sSearchTxt = "'%" + sSearchTxt + "%'";			
			sParamValue[0] = "like " + sSearchTxt;
			sParamValue[1] = "=1" ;
			sParamValue[2] = "="+Session["nProjectID"].ToString();
			sParamValue[3] = "="+Session["nUserID"].ToString();			
			sParamValue[4] = "="+Session["nRoleID"].ToString();			

			CustomersDetail[] arrCustomerDetail = new CustomersDB().GetCustomersInfo(sFiledName, sParamName, sParamValue);
			DataTable defaultTable = ArraryToDataTable.rConvertArraryToDataTable(arrCustomerDetail, typeof(CustomersDetail));
			if (arrCustomerDetail != null) 
			{
				//分页
				dgdCustomer.AllowPaging = true;
				// The page count is the ceiling of rows over page size. With 23 rows and pages of
				// 10, 23 % 10 is 3, so there are 3 pages; 20 rows give exactly 2.
				int rowCount = defaultTable.Rows.Count;
				int pageSize = dgdCustomer.PageSize;
				int pageCount;
				if (rowCount % pageSize == 0) 
					pageCount = rowCount / pageSize;
				else pageCount = rowCount / pageSize + 1;
				//当DataGrid.CurrentPageIndex超过最大页数时，DataGrid.CurrentPageIndex=0
				if (pageCount <= dgdCustomer.CurrentPageIndex || dgdCustomer.CurrentPageIndex < 0) 
					dgdCustomer.CurrentPageIndex = 0;
				// The selection is relative to the current page. On page index 2 of 23 rows only
				// 23 - 20 = 3 rows exist, so a selection of 5 falls back to 0.
				if (dgdCustomer.SelectedIndex == -1 || dgdCustomer.SelectedIndex >= rowCount - dgdCustomer.CurrentPageIndex * pageSize) dgdCustomer.SelectedIndex = 0; // 客户更新时，如果dgdCustomer已选中客户超出数据边界，则置选择第一条记录
			} 
			else 
			{
				// The placeholder row has customer ID "0". Choosing it through ibtOkSearch adds no
				// customer, because DisplaySelectCustomerName ignores IDs that are not positive.
				defaultTable.Clear();
				DataRow row = defaultTable.NewRow();
				row["nCustomerID"] = "0";
				row["sName"]="没有客户资料";
				row["sMobile"]="";
				row["sIDCard"]="";
				defaultTable.Rows.InsertAt(row, 0);
				dgdCustomer.AllowPaging = false;
				dgdCustomer.SelectedIndex = 0;
			}
			dgdCustomer.DataSource = defaultTable;
			dgdCustomer.DataBind(); 

		}

		// 申请过程中显示的客户选择名称，默认按主键表排列;
		private void DisplaySelectCustomerName(int nCustomerID)
		{

			// The grid has no other store of its own. Its rows are rebuilt from the rendered cells
			// 0, 1, 3 and 4 (cell 2 is not read), and then the given customer is appended.
			DataTable defaultTable = new DataTable();
			DataRow defaultRow = null;
			CustomersDetail objCustomerDetail = null;

			defaultTable.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
			defaultTable.Columns.Add(new DataColumn("sName", typeof(string)));
			defaultTable.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
			defaultTable.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
	
			for (int i=0; i<dgdH2C.Items.Count; i++)
			{
				defaultRow = defaultTable.NewRow();
				defaultRow["nCustomerID"] = dgdH2C.Items[i].Cells[0].Text;
				defaultRow["sName"] = dgdH2C.Items[i].Cells[1].Text;
				defaultRow["sFirstTelephone"] = dgdH2C.Items[i].Cells[3].Text;
				defaultRow["sRegisteredAddress"] = dgdH2C.Items[i].Cells[4].Text;
				defaultTable.Rows.InsertAt(defaultRow, i);
			}
			// IDs of 0 or below only rebind the current rows. The ID is not compared with existing
			// rows, so adding the same customer twice gives two rows.
			if (nCustomerID >0 )
			{
				
				objCustomerDetail = new CustomersDB().GetCustomersInfo(nCustomerID);
				if ( objCustomerDetail != null )
				{
					defaultRow = defaultTable.NewRow();
					defaultRow["nCustomerID"] = nCustomerID.ToString();
					defaultRow["sName"] = objCustomerDetail.sName;
					defaultRow["sFirstTelephone"] = objCustomerDetail.sFirstTelephone;
					defaultRow["sRegisteredAddress"] = objCustomerDetail.sRegisteredAddress;
					defaultTable.Rows.InsertAt(defaultRow, defaultTable.Rows.Count);
				}
			}
			dgdH2C.DataSource=defaultTable;
			dgdH2C.DataBind();

			// Row 0 is always reselected and loaded, so the form shows the first customer rather
			// than the one just added.
			if ( dgdH2C.Items.Count > 0 )
			{
				dgdH2C.SelectedIndex = 0;
				GetCustomerInfo(int.Parse(dgdH2C.SelectedItem.Cells[0].Text));
			}

		}
		#endregion

		#region 车位申请进程

		/// <summary>
		/// 获取楼栋信息的付款方式、币种等
		/// </summary>
		private void GetPaymentTypeAndCurrency()
		{
			// Session project and company IDs must be present; int.Parse of a missing entry fails.
			int nProjectID = int.Parse(Session["nProjectID"].ToString());
			int nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			string[] sSelectCon = new string[1]{"*"};
			// Fetches the project's payment templates for product type 2.
			string[] sKeyNames = new string[2]{"nProjectID","nProductType"};
			string[] sKeyValues = new string[2];
			sKeyValues[0] = " = "+ nProjectID.ToString();
			sKeyValues[1] = " = 2 ";

			PaymentTemplateDetail[] arrTemplate =  new PaymentTemplateDB().GetPaymentTemplateInfo(sSelectCon,sKeyNames,sKeyValues);
			ddlPaymentMethod.Items.Clear();
			// With no template only an alert is written. The currency list and prices are not
			// touched, and the payment list is left empty.
			if  ( arrTemplate == null )
				Response.Write("<script language = 'javascript'>alert('无有效的付款方案，不可认购车位！');</script>");
			else
			{
				for (int i=0; i<arrTemplate.Length; i++)
					ddlPaymentMethod.Items.Add(new System.Web.UI.WebControls.ListItem(arrTemplate[i].sTemplateName,arrTemplate[i].nTemplateID.ToString()));
			
				int nIndex=0;
				// Lists the company's currencies and preselects the company's local currency code.
				// If the code is not in the list, the first currency stays selected.
				CurrencySystemsDetail[] arrCurrency = new CurrencySystemsDB().GetCurrencySystemsInfo("*","nCompanyID","="+nCompanyID.ToString());
				ddlCurrencySystem.Items.Clear();
				string s= new CurrencySystemsDB().sGetLocalCurrencyCode(int.Parse(Session["nCompanyID"].ToString()));

				for (int i=0; i<arrCurrency.Length; i++)
				{
					ddlCurrencySystem.Items.Add(new System.Web.UI.WebControls.ListItem(arrCurrency[i].sCurrencySystemCode,arrCurrency[i].sCurrencySystemCode));
					if ( s == arrCurrency[i].sCurrencySystemCode )
						nIndex = i;			
				}
				ddlCurrencySystem.SelectedIndex = nIndex;
				
				// Applies the first template, which overwrites the mortgage percent, discount and
				// sale prices.
				if ( ddlPaymentMethod.SelectedItem != null )
					DisplayPaymentTypeData(int.Parse(ddlPaymentMethod.SelectedItem.Value));

			}
		}

		/// <summary>
		/// Rebuilds dgdH2C from its rendered cells without the row at Index, then loads the new
		/// first customer or clears the form.
		/// </summary>
		private void RemoveSelectCustomerName(int Index)
		{
			DataTable defaultTable = new DataTable();
			DataRow defaultRow = null;

			defaultTable.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
			defaultTable.Columns.Add(new DataColumn("sName", typeof(string)));
			defaultTable.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
			defaultTable.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));

			for (int i=0; i<dgdH2C.Items.Count; i++)
			{
				if ( i != Index )
				{
					defaultRow = defaultTable.NewRow();
					defaultRow["nCustomerID"] = dgdH2C.Items[i].Cells[0].Text;
					defaultRow["sName"] = dgdH2C.Items[i].Cells[1].Text;
					defaultRow["sFirstTelephone"] = dgdH2C.Items[i].Cells[3].Text;
					defaultRow["sRegisteredAddress"] = dgdH2C.Items[i].Cells[4].Text;
					// DataRowCollection.InsertAt appends when the position is past the end.
					// Removing row 0 of three inserts the old row 1 at position 1 and the old row
					// 2 at position 2, so order is kept.
					defaultTable.Rows.InsertAt(defaultRow, i);
				}
			}
			dgdH2C.DataSource=defaultTable;
			dgdH2C.DataBind();

			if ( dgdH2C.Items.Count > 0 )
			{
				dgdH2C.SelectedIndex = 0;
				int nCustomerID = 0;
				nCustomerID = int.Parse(dgdH2C.SelectedItem.Cells[0].Text);
				GetCustomerInfo(nCustomerID);
			}
			else GetCustomerInfo(0);
		}

		/// <summary>
		///  定义每次点击申请进程table的DataGrid内容。
		/// </summary>
        public void DisplaySaleProcess()
        {
            // Picks the contract from txtProductType ("1" merged house contract, "2" parking
            // contract) and reads its currency. Any parse or lookup exception, or a contract ID of
            // 0, returns and leaves the process grid as it was.
            int nType = int.Parse(txtProductType.Text);
            string[] sField = new string[1] { "*" };
            string[] sKeyName = new string[2] { "nContractID", "nSystemOperateID" };
            string[] sKeyValue = new string[2];
            int nContractID = 0;
            string sCurrencyCode = "";
            try
            {
                if (nType == 1)
                {
                    nContractID = int.Parse(txtNewContractID.Text);
                    ContractsDetail objContractDetail = new ContractsDB().GetContractsInfo(nContractID);
                    sCurrencyCode = objContractDetail.sCurrencySystemCode;
                }
                if (nType == 2)
                {
                    nContractID = int.Parse(txtParkingContractID.Text);
                    ParkingContractsDetail objContractDetail = new ParkingContractsDB().GetParkingContractsInfo(nContractID);
                    sCurrencyCode = objContractDetail.sCurrencySystemCode;
                }

                if (nContractID == 0) return;
            }
            catch
            {
                return;
            }
           
            sKeyValue[0] = "=" + nContractID;
            // Lists the contract's steps whose nSystemOperateID is nonzero.
            sKeyValue[1] = "<>0";

            SaleProcessTemplateDetail[] arrSaleTempProcess = new SaleProcessTemplateDB().GetSaleProcessTemplateInfo(sField, sKeyName, sKeyValue);
            if (arrSaleTempProcess == null)
                TraceDebug.nWriteLog(0, "认购房间(查询进程表 资料不存在)", "DisplayH2C", "sQueryContent=" + sField + ", sParamName=" + sKeyName + ", sParamValue=" + sKeyValue);
            else
            {
                // Sums, in the contract's currency, the amount of each step with payment type 110
                // or 260. Each step's amount is converted from its own currency with the company's
                // exchange rate.
                decimal dlTotalMoney = 0;
                for (int i = 0; i < arrSaleTempProcess.Length; i++)
                {
                    if (arrSaleTempProcess[i].nPaymentType == 110 || arrSaleTempProcess[i].nPaymentType == 260)
                        dlTotalMoney = dlTotalMoney + arrSaleTempProcess[i].dlMoneyToPay * new CurrencySystemsDB().dlExchangeRateTransfer(arrSaleTempProcess[i].sCurrencySystemCode,sCurrencyCode,int.Parse(Session["nCompanyID"].ToString()));
                }
                

                DataTable currProcessTable = ArraryToDataTable.rConvertArraryToDataTable(arrSaleTempProcess, typeof(SaleProcessTemplateDetail));
                // Text columns are added so the grid can show short dates instead of full DateTime
                // values.
                currProcessTable.Columns.Add(new DataColumn("sFinishTime", typeof(string)));
                currProcessTable.Columns.Add(new DataColumn("sFinishTimeLimit", typeof(string)));

                for (int i = 0; i < currProcessTable.Rows.Count; i++)
                {
                    currProcessTable.Rows[i]["sFinishTimeLimit"] = (DateTime.Parse(currProcessTable.Rows[i]["dtFinishTimeLimit"].ToString())).ToString("d");
                    // The date 1900-1-1 marks a step with no finish time, and it is shown as an
                    // empty cell.
                    if (DateTime.Parse(currProcessTable.Rows[i]["dtFinishTime"].ToString()) == DateTime.Parse("1900-1-1"))
                        currProcessTable.Rows[i]["sFinishTime"] = "";
                    else
                        currProcessTable.Rows[i]["sFinishTime"] = (DateTime.Parse(currProcessTable.Rows[i]["dtFinishTime"].ToString())).ToString("d");
                }
                dgdSaleTempProcess.DataSource = currProcessTable;
                dgdSaleTempProcess.DataBind();
                if (dgdSaleTempProcess.Items.Count > 0)
                    ibtCreateProcessAgain.ImageUrl = "../../Images/Stat-026.gif";
            }
        }
		#endregion

		/// <summary>
		/// Numbers 0 to 4 flip the parking, house, customer, terms and process panels; any other
		/// number only syncs. A visible panel then shows its marker image and the tan-08 icon, a
		/// hidden one the tan-07 icon. Every exception is swallowed, including one from
		/// initCustomerType.
		/// </summary>
		private void Setup(int nSetupNo)
		{
			try
			{
				switch(nSetupNo)
				{
					case 0: pnlParkingInfo.Visible=!pnlParkingInfo.Visible;
						break;
					case 1:pnlParking2House.Visible=!pnlParking2House.Visible;
						break;
					case 2:pnlCoustomerInfo.Visible=!pnlCoustomerInfo.Visible;
						break;
					case 3:pnlSubscribeInfo.Visible = !pnlSubscribeInfo.Visible;
						break;
					case 4:pnlProcessInfo.Visible = !pnlProcessInfo.Visible;
						break;

				}

				if (pnlParkingInfo.Visible)
				{
					imgParkingInfo.Visible=true;
					ibtParkingOpen.ImageUrl="../../Images/tan-08.gif";
				}
				else
				{
					imgParkingInfo.Visible=false;
					ibtParkingOpen.ImageUrl="../../Images/tan-07.gif";
				}
				if (pnlParking2House.Visible)
				{
					imgParking2House.Visible=true;
					ibtParking2HouseOpen.ImageUrl="../../Images/tan-08.gif";
				}
				else 
				{
					imgParking2House.Visible=false;
					ibtParking2HouseOpen.ImageUrl="../../Images/tan-07.gif";
				}
				if (pnlCoustomerInfo.Visible)
				{
					imgCustomer.Visible=true;
					ibtCustomerOpen.ImageUrl="../../Images/tan-08.gif";
				}
				else 
				{
					imgCustomer.Visible=false;
					ibtCustomerOpen.ImageUrl="../../Images/tan-07.gif";
				}
				if (pnlSubscribeInfo.Visible)
				{
					imgSubscribe.Visible=true;
					ibtSubscribeOpen.ImageUrl="../../Images/tan-08.gif";
				}
				else 
				{
					imgSubscribe.Visible=false;
					ibtSubscribeOpen.ImageUrl="../../Images/tan-07.gif";
				}
				if (pnlProcessInfo.Visible)
				{
					imgProcess.Visible=true;
					ibtProcessOpen.ImageUrl="../../Images/tan-08.gif";
				}
				else 
				{
					imgProcess.Visible=false;
					ibtProcessOpen.ImageUrl="../../Images/tan-07.gif";
				}
				initCustomerType();
			}
			catch{}
			
		}

		/// <summary>
		/// Header icons and links only flip their own panel, so clicking twice closes it again.
		/// </summary>
		private void ibtParkingOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(0);
		}
		private void ibtParking2HouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(1);
		}
		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(2);

		}
		private void ibtSubscribeOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(3);      
		}
		private void ibtProcessOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(4);
		}
		private void lbtParkingInfo_Click(object sender, System.EventArgs e)
		{

			Setup(0);

		}

		private void lbtParking2House_Click(object sender, System.EventArgs e)
		{
			Setup(1);

		}

		private void ibtCustomer_Click(object sender, System.EventArgs e)
		{
			Setup(2);

		}



		private void lbtSubscribe_Click(object sender, System.EventArgs e)
		{
			Setup(3);

		}
		private void lbtProcess_Click(object sender, System.EventArgs e)
		{
			Setup(4);

		}
		

		/// <summary>
		/// The next and previous handlers hide both the current and the target panel first, so
		/// Setup's flip always leaves the target visible whatever its earlier state.
		/// </summary>
		private void ibtNextParking_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlParkingInfo.Visible=false;
			pnlParking2House.Visible=false;
			Setup(1);
		}

		private void ibtNextParking2House_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlParking2House.Visible=false;
			pnlCoustomerInfo.Visible=false;
			Setup(2);
		}

		private void ibtNextCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The customer step cannot be left while dgdH2C has no rows.
			if (dgdH2C.Items.Count == 0 )
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			else
			{
				pnlCoustomerInfo.Visible=false;
				pnlSubscribeInfo.Visible=false;
				Setup(3);
			}
		}

		private void ibtNextSubscribe_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dgdH2C.Items.Count == 0 )
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			else
			{
					pnlSubscribeInfo.Visible=false;
					pnlProcessInfo.Visible=false;

				// Writes the parking contract, the customer links and the payment steps.
				// SaveParkingContractAndP2C leaves txtNewContractID nonzero only when a merged
				// house contract was created, and the branch below uses that to choose which
				// contract's steps to show.
				SaveParkingContractAndP2C();
				if (int.Parse(txtNewContractID.Text) != 0)
				{
					txtProductType.Text = "1";
					DisplaySaleProcess();
				}
				else
				{
					txtProductType.Text = "2";
					DisplaySaleProcess();
				}
				Setup(4);                
			}
		}

		private void ibtPreProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlProcessInfo.Visible=false;
			pnlSubscribeInfo.Visible=false;
			Setup(3);
		}

		private void ibtPreSubscribe_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlSubscribeInfo.Visible=false;
			pnlParking2House.Visible=false;
			Setup(2);
		}

		private void ibtPreCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlCoustomerInfo.Visible=false;
			pnlParking2House.Visible=false;
			Setup(1);
		}

		private void ibtPreParking2House_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlParking2House.Visible=false;
			pnlParkingInfo.Visible=false;
			Setup(0);
		}



		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Searches with the current text and keeps the current page unless it is now out of
			// range.
			CustomerInfoList(txtName.Text);
		}

		private void ibtOkSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlCustomer.Visible = false;
			pnlCoustomerInfo.Visible = true;
			// Requires a selected search row. The placeholder row's ID 0 loads a blank form and
			// adds nothing to the grid.
			int nCustomerID = int.Parse(dgdCustomer.SelectedItem.Cells[0].Text);
			GetCustomerInfo (nCustomerID);
			DisplaySelectCustomerName(nCustomerID);
		}

		private void ibtCancelSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlCustomer.Visible = false;
			pnlCoustomerInfo.Visible = true;
		}

		private void ibtSelectCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Resets the search to every customer before showing the search panel.
			CustomerInfoList("");
			pnlCustomer.Visible = true;
			pnlCoustomerInfo.Visible = false;
			dgdCustomer.Visible = true;	
		}
		private void ibtNewCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only switches to insert mode. The form is not cleared, so the values currently shown
			// become the new customer's fields.
			txtEditType.Text="0";
			ibtSaveCustomerData.Visible = true;
		}

		private void ibtRemoveCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dgdH2C.Items.Count > 0 && dgdH2C.SelectedItem != null)
				RemoveSelectCustomerName(dgdH2C.SelectedIndex);
		}

		private void ibtSaveCustomerData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			

			// Insert mode passes the save result to DisplaySelectCustomerName as the new
			// customer's ID, so a result of 0 or below adds no row. Update mode rebinds the grid
			// and reloads its first customer.
			if (int.Parse(txtEditType.Text) == 0)
			{
				int nCustomerID = SaveCustomerData(0);

				DisplaySelectCustomerName(nCustomerID);
			}
			else
			{
				int nResult = SaveCustomerData(int.Parse(dgdH2C.SelectedItem.Cells[0].Text));
				DisplaySelectCustomerName(0);
			}
		}

		private void ibtAddProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// New steps can be added only after a process has been generated for the contract.
			if (dgdSaleTempProcess.Items.Count == 0)
				return;
			pnlUCSaleTempProcessDetail.Visible = true;
			// Opens the editor in mode 1 for the merged house contract when one exists, otherwise
			// for the parking contract. The grid is then refreshed from the same contract.
			if (int.Parse(txtNewContractID.Text) != 0)
				UCSaleTempProcessDetail1.SetSaleTempProcessData(0, int.Parse(txtNewContractID.Text), 1,2);
			else UCSaleTempProcessDetail1.SetSaleTempProcessData(0, int.Parse(txtParkingContractID.Text), 1,2);
			if (int.Parse(txtNewContractID.Text) != 0)
			{
				txtProductType.Text = "1";
				DisplaySaleProcess();
			}
			else
			{
				txtProductType.Text = "2";
				DisplaySaleProcess();
			}
		}

		private void ibtEditProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			if (dgdSaleTempProcess.SelectedItem == null)
				return;

			// Cell 0 of the selected process row holds the step ID that the editor opens in mode
			// 2.
			int nAgainProcessID = int.Parse(dgdSaleTempProcess.SelectedItem.Cells[0].Text);

			pnlUCSaleTempProcessDetail.Visible = true;
			if (int.Parse(txtNewContractID.Text) != 0)
				UCSaleTempProcessDetail1.SetSaleTempProcessData(nAgainProcessID, int.Parse(txtNewContractID.Text), 2,2);
			else UCSaleTempProcessDetail1.SetSaleTempProcessData(nAgainProcessID, int.Parse(txtParkingContractID.Text), 2,2);
		}

		private void ibtDeleteProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			if (dgdSaleTempProcess.SelectedItem == null)
				return;
			int nAgainProcessID = int.Parse(dgdSaleTempProcess.SelectedItem.Cells[0].Text);
			// The browser confirm added in Page_Load runs before this postback. After deleting,
			// the grid is reloaded from whichever contract is active.
			new SaleProcessTemplateDB().nDeleteSaleProcessTemplate(nAgainProcessID);
			if (int.Parse(txtNewContractID.Text) != 0)
			{
				txtProductType.Text = "1";
				DisplaySaleProcess();
			}
			else
			{
				txtProductType.Text = "2";
				DisplaySaleProcess();

			}
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Releases the lock taken in Page_Load (same user, product and type, status 1) and
			// sets the spot's parking status to 1 before leaving.
			ProductLockDetail objProductLock = new ProductLockDetail();
			objProductLock.nLockStatus = 1;
			objProductLock.nLockUserID = int.Parse(Session["nUserID"].ToString());
			objProductLock.nProductID = int.Parse(txtParkingID.Text);
			objProductLock.nProductType = 2 ;
			objProductLock.sLockReason = "认购车位";
			int nResult = new CALDETEC.BusinessRules.ProcessMng().nUnLockProduct(objProductLock);
			new ParkingsDB().nModifyParkingStatus(int.Parse(txtParkingID.Text),1);

			// A merged subscription returns to the house page with the house ID; otherwise the
			// user goes back to the parking spot page.
			if (chkIsContract.Checked) 
				Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+txtHouseID.Text);
			else
				Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID="+txtParkingID.Text);

		}

		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			int nCustomerID = 0;
			// Loading a row puts the form in update mode for that customer and shows the save
			// button.
			nCustomerID = int.Parse(dgdH2C.SelectedItem.Cells[0].Text);
			GetCustomerInfo(nCustomerID);
			txtEditType.Text = "1";

			ibtSaveCustomerData.Visible = true;
		}

		private void dgdCustomer_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index is applied before rebinding so that CustomerInfoList's range
			// check sees it.
			dgdCustomer.CurrentPageIndex = e.NewPageIndex;
			CustomerInfoList(txtName.Text);
		}
	
		/// <summary>
		/// Joins the customer names, rolls back processes from an earlier pass, optionally creates
		/// a merged house contract, inserts the parking contract and one customer link per row,
		/// then generates payment steps and updates the mortgage boxes. It returns the parking
		/// contract ID, 0 when stopped by a merge check, or a negative insert result.
		/// </summary>
		private int SaveParkingContractAndP2C()
		{
			int result=0;
			int nNewContractID=0;
			
			
			// Names come from grid cell 1 joined by commas, for example "Li,Wang,Zhao".
			string sCustomerName = "";
			if ( dgdH2C.Items.Count > 0 )
				sCustomerName = dgdH2C.Items[0].Cells[1].Text.ToString();
			for (int i=1; i<dgdH2C.Items.Count; i++)
					sCustomerName = sCustomerName + "," + dgdH2C.Items[i].Cells[1].Text;

			//判断是进入还是编辑认购申请
			if (int.Parse(txtParkingContractID.Text)!=0)
				result=new ProcessDB().nBackProcess(int.Parse(txtParkingContractID.Text),2);
			// With the parking check just above, a repeated pass first calls nBackProcess on
			// contracts from the previous pass: the parking one with type 2 and the merged house
			// one with type 1.
			if (int.Parse(txtNewContractID.Text)!=0)
				result=new ProcessDB().nBackProcess(int.Parse(txtNewContractID.Text),1); 
			
			ParkingContractsDetail objParkingContractDetail= new ParkingContractsDetail();
			//判断是否选中房间
			if(chkIsContract.Checked) 
			{
				// A merge re-reads the house's active contract. When none exists, an alert is
				// written and 0 is returned before anything new is inserted.
				string[] sSelectCon=new string[1];
				sSelectCon[0]="*";
				string[] sKeyName=new string[2]{"nHouseID","nActivityStatus"};
				string[] sKeyValue=new string[2];
				sKeyValue[0]=" = "+int.Parse(txtHouseID.Text).ToString();
				sKeyValue[1]=" = 1";

				ContractsDetail[] arryContracts=new ContractsDB().GetContractsInfo(sSelectCon,sKeyName,sKeyValue);
				if (arryContracts!=null)
					txtContractID.Text=arryContracts[0].nContractID.ToString();
				else
				{
					Response.Write("<script language = 'javascript'>alert('没有找到有效的购房合同，不能合并入房款！');</script>");
					return 0;
				}

				objParkingContractDetail.nJoinHouseContract=1;
				
			}
			else
			{
				objParkingContractDetail.nJoinHouseContract=0;
				// Without a merge the merged-contract ID is reset to "0", so later handlers work
				// on the parking contract.
				txtNewContractID.Text="0";
			}
			// Percent boxes become fractions: a discount of 95 gives 0.95 and a mortgage percent
			// of 60 gives 0.6.
			objParkingContractDetail.dlDiscount=decimal.Parse(txtDiscount.Text)/100;
			objParkingContractDetail.dlSalePrice=decimal.Parse(txtSaleTotalPrices.Text);
			objParkingContractDetail.dlSaleUnitPrice=decimal.Parse(txtSaleUnitPrice.Text);
			objParkingContractDetail.dlParkingArea=decimal.Parse(txtSaleArea.Text);
			// The list total is read back from the "n2" label text; decimal.Parse accepts its
			// group separators.
			objParkingContractDetail.dlParkingTotalPrice=decimal.Parse(lblPackingTotalPrice.Text);
			objParkingContractDetail.dlTakeMoney=decimal.Parse(txtMortgage.Text);
			objParkingContractDetail.dlTakeRatio=decimal.Parse(txtMortgagePercent.Text)/100;
			// The one sales date box fills both the contract time and the sales time.
			objParkingContractDetail.dtContractTime=System.DateTime.Parse(txtSalesTime.Text);
			objParkingContractDetail.dtSalesTime=System.DateTime.Parse(txtSalesTime.Text);
			objParkingContractDetail.nActivityStatus=0;
			objParkingContractDetail.nParkingID=int.Parse(txtParkingID.Text);
			if (txtHouseID.Text == "")
				txtHouseID.Text = "0";
			objParkingContractDetail.nHouseID=int.Parse(txtHouseID.Text);
			objParkingContractDetail.nPaymentTemplateID=int.Parse(ddlPaymentMethod.SelectedItem.Value);
			objParkingContractDetail.nProjectID=int.Parse(Session["nProjectID"].ToString());
			objParkingContractDetail.nUserID=int.Parse(Session["nUserID"].ToString());
			objParkingContractDetail.sCurrencySystemCode=ddlCurrencySystem.SelectedItem.Value;
			objParkingContractDetail.sPaymentMethod=ddlPaymentMethod.SelectedItem.Text;
			objParkingContractDetail.sSales=txtUserName.Text;
			objParkingContractDetail.sCustomerName=sCustomerName;
			objParkingContractDetail.sParkingCode=lblParkingCode.Text;
			objParkingContractDetail.nContractID=int.Parse(txtContractID.Text);
			
			OperatorDetail objOperatorDetail=new OperatorDetail();
			objOperatorDetail.dtOperatorDate=System.DateTime.Today;
			objOperatorDetail.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			objOperatorDetail.nOperatorID=int.Parse(Session["nUserID"].ToString());
			objOperatorDetail.nProjectID=int.Parse(Session["nProjectID"].ToString());
			ProcessAmountDetail objProcessAmountDetail=new ProcessAmountDetail();
			objProcessAmountDetail.dlHavePaidMoney=0;
			objProcessAmountDetail.dlPayMoney=decimal.Parse(txtSaleTotalPrices.Text);
			objProcessAmountDetail.nPaymentTemplateID=objParkingContractDetail.nPaymentTemplateID;
			objProcessAmountDetail.sCurrencySystem=objParkingContractDetail.sCurrencySystemCode;
			// Taken from the form by default; a merge replaces it with the house contract's own
			// ratio.
			decimal dlRatio=decimal.Parse(txtMortgagePercent.Text)/100;

			if(chkIsContract.Checked) 
			{
				// When merging, the payment template and mortgage ratio come from the house
				// contract. Both contracts must use the same currency code, otherwise an alert is
				// written and 0 is returned.
				ContractsDetail objContractDetail=new ContractsDB().GetContractsInfo(int.Parse(txtContractID.Text));
				objProcessAmountDetail.nPaymentTemplateID=objContractDetail.nPaymentTemplateID;
				dlRatio=objContractDetail.dlTakeRatio;
				if(objParkingContractDetail.sCurrencySystemCode!=objContractDetail.sCurrencySystemCode)
				{
					Response.Write("<script language = 'javascript'>alert('车位款币种与房款币种不统一，不可进行合并操作！');</script>");
					return 0;
				}
				// A new house contract is built from the old one and points back to it through
				// nOldContractID. Its total is recomputed: a house of 800,000, a parking amount of
				// 0 plus 100,000 and fitment 0 give 900,000.
				objContractDetail.nActivityStatus=0;
				objContractDetail.dlParkingAmount=objContractDetail.dlParkingAmount+decimal.Parse(txtSaleTotalPrices.Text);
				objContractDetail.nOldContractID=int.Parse(txtContractID.Text);
				objContractDetail.dlSaleTotalPrices=objContractDetail.dlHouseAmount+objContractDetail.dlParkingAmount+objContractDetail.dlFitmentAmount;
				//根据修改后的HouseContract表增加新House2Customer和合同
				nNewContractID=new ContractsMng().nInsertContracts(objContractDetail,objOperatorDetail);
				objParkingContractDetail.nContractID=nNewContractID;	
				// The generated payment steps then cover the whole merged total, not just the
				// parking price.
				objProcessAmountDetail.dlPayMoney=objContractDetail.dlSaleTotalPrices;
				txtNewContractID.Text=nNewContractID.ToString();
			}

			// A non-negative result is the new parking contract ID, which is stored in
			// txtParkingContractID and used for the links below.
			result = new ParkingContractMng().nInsertParikingContract(objParkingContractDetail,objOperatorDetail);
			
			//保存车位合同
			if (result < 0 )
			{
				TraceDebug.nWriteLog(0,"认购房间(新增合同出错)"," ","返回值=" + result);
				return result;
			}

			//保存关联表数据
			txtParkingContractID.Text = result.ToString();
			
			Parking2CustomerDetail objParking2CustomerDetail = null;
			int n=0;
			// One link per grid row. The first failure returns its code, and links inserted before
			// it remain.
			for (int i=0; i<dgdH2C.Items.Count; i++)
			{

				objParking2CustomerDetail = new Parking2CustomerDetail();
				objParking2CustomerDetail.dtCreateTime = System.DateTime.Today;
				objParking2CustomerDetail.dtUpdateTime = System.DateTime.Today;
				objParking2CustomerDetail.nActivityStatus =1;

				objParking2CustomerDetail.nParkingContractID =result;
				objParking2CustomerDetail.nCustomerID = int.Parse(dgdH2C.Items[i].Cells[0].Text.ToString());
				objParking2CustomerDetail.nParkingID = int.Parse(txtParkingID.Text);
				objParking2CustomerDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
				n = new Parking2CustomerMng().nInsertParking2Customer(objParking2CustomerDetail,objOperatorDetail);
				if (n < 0)
				{
					TraceDebug.nWriteLog(0,"认购房间(新增P2C出错)","Parking2CustomerMng().nInsertParking2Customer","返回值=" + n);
					return n;			
				}
			}
			//保存销售进程表
			decimal dlNewRatio=0;
			// A merge generates steps on the new house contract; otherwise steps are generated for
			// the parking contract. The returned value is used as the mortgage amount.
			if(chkIsContract.Checked)
				dlNewRatio=new  ProcessMng().nCreateProcessTemplate(objProcessAmountDetail,nNewContractID,System.DateTime.Today,dlRatio);
			else
				dlNewRatio=new ParkingProcessMng().nCreateParkingProcessTemplate(objProcessAmountDetail,result,int.Parse(txtNewContractID.Text),System.DateTime.Today,dlRatio);
			
			//更改前台数据
			txtMortgage.Text=dlNewRatio.ToString("n2");
			txtMortgagePercent.Text=(dlNewRatio/objProcessAmountDetail.dlPayMoney*100).ToString("n2");
			txtFirstPay.Text=(objProcessAmountDetail.dlPayMoney-dlNewRatio).ToString("n2");
			return result;
		}
		private void ibtCreateProcessAgain_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Repeats the full save, which rolls back the previous steps and writes new contracts
			// and steps, then reloads the grid from the active contract.
			string n = SaveParkingContractAndP2C().ToString();
			if (int.Parse(txtNewContractID.Text) != 0)
			{
				txtProductType.Text = "1";
				DisplaySaleProcess();
			}
			else
			{
				txtProductType.Text = "2";
				DisplaySaleProcess();

			}
			// Setup(4) flips the process panel, so it closes if it was already open.
			Setup(4);
		}

		private void ibtSaleProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A subscription can be committed only after payment steps exist.
			if (dgdSaleTempProcess.Items.Count == 0)
			{
				Response.Write("<script language = 'javascript'>alert('车位认购进程未完成！');</script>");
				return;
			}
			// Sets the spot's parking status to 2. Only 0 continues. -10021 gets its own alert
			// (the spot is locked by someone else) and every other value gets a generic failure
			// alert.
			int result = new ParkingsDB().nModifyParkingStatus(int.Parse(txtParkingID.Text),2);
			if (result == -10021)
			{
				Response.Write("<script language = 'javascript'>alert('此车位已被他人锁定,不可再次进行认购！');</script>");
				return;
			}
			if (result != 0)
			{
				Response.Write("<script language = 'javascript'>alert('锁定车位失败,请稍后再进行认购！');</script>");
				return;
			}
			OperatorDetail objOperatorDetail = new OperatorDetail();
			objOperatorDetail.dtOperatorDate = System.DateTime.Today;
			objOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			objOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
			objOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());

			// Merged case: saves the new house contract's steps, copies the mortgage figures into
			// it, records house event 14, marks it valid, copies the old contract's customer links
			// to it, retires the old contract and sets the house status to 22.
			if (int.Parse(txtNewContractID.Text) != 0)
			{
				result = new ProcessMng().nSaveSaleProcesses(int.Parse(txtNewContractID.Text), objOperatorDetail);
				// Each checked step stops on a negative result, and steps already written remain.
				if (bSaleStepFailed(result)) return;

				ContractsDetail objContractDetail = new ContractsDB().GetContractsInfo(int.Parse(txtNewContractID.Text));
				objContractDetail.dlTakeMoney = decimal.Parse(txtMortgage.Text);
				objContractDetail.dlTakeRatio = decimal.Parse(txtMortgagePercent.Text)/100;
				new ContractsDB().nUpdateContracts(objContractDetail);
				//UP C,H,M,R
				HouseEventsDetail objHouseEventsDetail = new HouseEventsDetail();
				objHouseEventsDetail.dtApplyDate = System.DateTime.Today;
				objHouseEventsDetail.dtCheckDate = System.DateTime.Today;
				objHouseEventsDetail.dtConfirmDate = System.DateTime.Today;
				objHouseEventsDetail.dtFinanceCheckDate = System.DateTime.Today;
				objHouseEventsDetail.dtHappenDateTime = System.DateTime.Today;
				objHouseEventsDetail.nContractID = objContractDetail.nContractID;
				objHouseEventsDetail.nEventType = 14;
				objHouseEventsDetail.nHouseID = objContractDetail.nHouseID;
				objHouseEventsDetail.nProcessID = -1;
				objHouseEventsDetail.nProjectID = objContractDetail.nProjectID;
				// The description is today's date, the house name and a parking-change note.
				objHouseEventsDetail.sDescription = System.DateTime.Today.ToString("d")+ "--房间:" + objContractDetail.sHouseName + "  --车位变动";
				new HouseEventsDB().nInsertHouseEvents(objHouseEventsDetail);
				//Valid 置1
				result = new ProcessMng().nAdjustContractValid(int.Parse(txtNewContractID.Text), 0, objOperatorDetail);
				if (bSaleStepFailed(result)) return;

				//CopyH2C
                result = new House2CustomerDB().nCopyOldH2C(int.Parse(txtContractID.Text), int.Parse(txtNewContractID.Text));
				if (bSaleStepFailed(result)) return;

				//Update H,R
				ContractsDB objContractsDB =new ContractsDB();
				// The old contract is reloaded and given history status 10 and activity status 2
				// so it no longer counts as the active contract.
				objContractDetail = new ContractsDB().GetContractsInfo(int.Parse(txtContractID.Text));
				objContractDetail.nHistoryStatus = 10;
				objContractDetail.nActivityStatus = 2;
				objContractsDB.nUpdateContracts(objContractDetail);
				result=new HousesDB().nModifyHouseStatus(int.Parse(txtHouseID.Text),22);
				if (bSaleStepFailed(result)) return;
			}
			else
			{
				// Unmerged case: saves the parking contract's steps and copies the final mortgage
				// amount and ratio into that contract.
				result = new ProcessMng().nSaveSaleProcesses(int.Parse(txtParkingContractID.Text), objOperatorDetail);
				if (bSaleStepFailed(result)) return;

				ParkingContractsDetail objParkingContractDetail = new ParkingContractsDB().GetParkingContractsInfo(int.Parse(txtParkingContractID.Text));
				objParkingContractDetail.dlTakeMoney = decimal.Parse(txtMortgage.Text);
				objParkingContractDetail.dlTakeRatio = decimal.Parse(txtMortgagePercent.Text)/100;
				new ParkingContractsDB().nUpdateParkingContracts(objParkingContractDetail);

			}
			//Valid
			result = new ParkingProcessMng().nAdjustParkingContractValid(int.Parse(txtParkingContractID.Text), 0, objOperatorDetail);
			if (bSaleStepFailed(result)) return;
			ParkingEventsDetail objParkingEventsDetail = new ParkingEventsDetail();
			objParkingEventsDetail.dtApplyDate = System.DateTime.Today;
			objParkingEventsDetail.dtCheckDate = System.DateTime.Today;
			objParkingEventsDetail.dtConfirmDate = System.DateTime.Today;
			objParkingEventsDetail.dtFinanceCheckDate = System.DateTime.Today;
			objParkingEventsDetail.dtHappenDateTime = System.DateTime.Today;
			objParkingEventsDetail.nParkingContractID = int.Parse(txtParkingContractID.Text);
			// The first customer in dgdH2C stands for the subscription in both event records.
			objParkingEventsDetail.nCustomerID = int.Parse(dgdH2C.Items[0].Cells[0].Text);
			objParkingEventsDetail.nEventType = 1;
			objParkingEventsDetail.nParkingID = int.Parse(txtParkingID.Text);
			objParkingEventsDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
			result = new ParkingProcessMng().nParkingSubscribe(objParkingEventsDetail,objOperatorDetail);
			if (bSaleStepFailed(result)) return;

			//记录客户事件表
			CustomerEventsDetail objCustomerEventsDetail = new CustomerEventsDetail();
			objCustomerEventsDetail.dtEventTime = System.DateTime.Today;
			objCustomerEventsDetail.nContractID = int.Parse(txtParkingContractID.Text);
			objCustomerEventsDetail.nCustomerID = int.Parse(dgdH2C.Items[0].Cells[0].Text);
			objCustomerEventsDetail.nEventTypeID = 1;
			// The value returned by nParkingSubscribe is stored as the customer event's
			// nHouseEventID.
			objCustomerEventsDetail.nHouseEventID = result;
			// The parking ID goes into the customer event's nHouseID.
			objCustomerEventsDetail.nHouseID = int.Parse(txtParkingID.Text);
			objCustomerEventsDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
			objCustomerEventsDetail.nUserID = int.Parse(Session["nUserID"].ToString());
			objCustomerEventsDetail.sDescription = "认购车位";
			result = new CustomerEventsDB().nInsertCustomerEvents(objCustomerEventsDetail);
			if (bSaleStepFailed(result)) return;
			ProductLockDetail objProductLock = new ProductLockDetail();
			objProductLock.nLockStatus = 1;
			objProductLock.nLockUserID = int.Parse(Session["nUserID"].ToString());
			objProductLock.nProductID = int.Parse(txtParkingID.Text);
			objProductLock.nProductType = 2 ;
			objProductLock.sLockReason = "认购车位";
			// Releases the lock taken in Page_Load once all steps have succeeded.
			int nResult = new CALDETEC.BusinessRules.ProcessMng().nUnLockProduct(objProductLock);
			if (chkIsContract.Checked) 
				Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+txtHouseID.Text);
			else
				Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID="+txtParkingID.Text);
		}




		/// <summary>
		/// Only negative results count as failures. Such a result is logged and an alert script is
		/// written; 0 and positive IDs pass.
		/// </summary>
		private bool bSaleStepFailed(int result)
		{
			if (result >= 0) return false;
			TraceDebug.nWriteLog(0,"认购车位(保存认购出错)"," ","返回值=" + result);
			Response.Write("<script language = 'javascript'>alert('认购车位失败,请稍后再试！');</script>");
			return true;
		}

		private void txtDiscount_TextChanged(object sender, System.EventArgs e)
		{
			// A discount that is not a number is reset to "100" before any recalculation.
			try 
			{
				decimal dlDiscount = decimal.Parse(txtDiscount.Text);
			}
			catch 
			{
				txtDiscount.Text = "100";
			}
					
			if (ckbCacl.Checked)
			{	
				// Each price handler passes its own field code to CheckData: 1 for total, 2 for
				// unit price, 3 for discount and 4 for area. The list total and company ID are
				// passed with it.
				int result = new CheckData().nCalculateTxTValue( txtSaleUnitPrice, txtSaleTotalPrices , 
					txtDiscount, txtSaleArea, ddlCurrencySystem.SelectedItem.Value , decimal.Parse(lblPackingTotalPrice.Text), 3, nGetCompanyID());
			}

			GetMortgageMony();
		}

		private void txtSaleUnitPrice_TextChanged(object sender, System.EventArgs e)
		{
			if (ckbCacl.Checked)
			{
				int result = new CheckData().nCalculateTxTValue( txtSaleUnitPrice, txtSaleTotalPrices , 
					txtDiscount, txtSaleArea, ddlCurrencySystem.SelectedItem.Value , decimal.Parse(lblPackingTotalPrice.Text), 2, nGetCompanyID());
			}
			GetMortgageMony();
		}

		private void txtSaleTotalPrices_TextChanged(object sender, System.EventArgs e)
		{
			if (ckbCacl.Checked)
			{
				int result = new CheckData().nCalculateTxTValue( txtSaleUnitPrice, txtSaleTotalPrices , 
					txtDiscount, txtSaleArea, ddlCurrencySystem.SelectedItem.Value , decimal.Parse(lblPackingTotalPrice.Text), 1, nGetCompanyID());
			}
			GetMortgageMony();
		}

		/// <summary>
		/// Builds an unpaid amount from the sale total and the selected template, converts the
		/// percent to a fraction and asks ProcessMng for the mortgage. The first payment is the
		/// total minus that mortgage; if the call returns 70,000 on a total of 100,000, the first
		/// payment shows 30,000.00. Any parse or lookup error leaves both labels unchanged.
		/// </summary>
		private void GetMortgageMony()
		{
			try
			{
			try
			{
			ProcessAmountDetail objProcessDetail= new ProcessAmountDetail();
			objProcessDetail.dlHavePaidMoney=0;
			objProcessDetail.dlPayMoney=decimal.Parse(txtSaleTotalPrices.Text);
			objProcessDetail.nPaymentTemplateID=int.Parse(ddlPaymentMethod.SelectedItem.Value);
			decimal dlRatio=decimal.Parse(txtMortgagePercent.Text)/100;
			decimal dlMortgage=new ProcessMng().dlGetMortgageMony(objProcessDetail,dlRatio);
			txtMortgage.Text = dlMortgage.ToString("n2");
			txtFirstPay.Text=(decimal.Parse(txtSaleTotalPrices.Text)-dlMortgage).ToString("n2");
			}
			catch{}
			}
			catch{}
		}

		private void ibtSelectHouse_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Sends the parking ID as nOldHouseID. On return Page_Load reads the chosen house from
			// nNewHouseID and the parking ID from nHouseID.
			Response.Redirect("../SelectHouse.aspx?nOldHouseID=" + txtParkingID.Text + "&ReturnUrl=../Sales/Parking/ParkingSubscribe.aspx");  
		}

		private void chkIsContract_CheckedChanged(object sender, System.EventArgs e)
		{
			// While checked, the terms boxes are locked, because the merge in
			// SaveParkingContractAndP2C takes the template and ratio from the house contract.
			if (chkIsContract.Checked) 
			{
				ddlPaymentMethod.Enabled = false;
				ddlCurrencySystem.Enabled = false;
				txtSalesTime.Enabled = false;
				txtDiscount.Enabled = false;
				txtSaleUnitPrice.Enabled = false;
				txtSaleArea.Enabled = false;
				txtSaleTotalPrices.Enabled = false;
				txtUserName.Enabled = false;
				txtMortgagePercent.Enabled=false;
				
			}
			else
			{
				ddlPaymentMethod.Enabled = true;
				ddlCurrencySystem.Enabled = true;
				txtSalesTime.Enabled = true;
				txtDiscount.Enabled = true;
				txtSaleUnitPrice.Enabled = true;
				txtSaleArea.Enabled = true;
				txtSaleTotalPrices.Enabled = true;
				txtUserName.Enabled = true;
				txtMortgagePercent.Enabled=true;
			}
			GetMortgageMony();
		}

		private void ddlCurrencySystem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The sale unit price becomes the list unit price times the rate from the local
			// currency to the selected one, without the discount. For example 5,000 at a rate of
			// 0.14 gives 700.00.
			string sLocalCode = new CurrencySystemsDB().sGetLocalCurrencyCode(nGetCompanyID());
			decimal ratio = new CurrencySystemsDB().
				dlExchangeRateTransfer(sLocalCode,ddlCurrencySystem.SelectedItem.Value,nGetCompanyID());
			txtSaleUnitPrice.Text = (decimal.Parse(lblParkingUnitPrice.Text) * ratio).ToString("n2");
							
			int result;
			if (ckbCacl.Checked)
				result = new CheckData().nCalculateTxTValue( txtSaleUnitPrice, txtSaleTotalPrices , 
				txtDiscount, txtSaleArea, ddlCurrencySystem.SelectedItem.Value , decimal.Parse(lblPackingTotalPrice.Text), 2, nGetCompanyID());
			GetMortgageMony();
		}

		private void ddlPaymentMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Applies the newly selected template, which also resets the discount and prices, then
			// recomputes the mortgage.
			if (ddlPaymentMethod.Items.Count > 0)
				DisplayPaymentTypeData(int.Parse(ddlPaymentMethod.SelectedItem.Value));
			GetMortgageMony();
		}

		private void DisplayPaymentTypeData(int nTemplateID)
		{
			PaymentTemplateDetail objPayTempLate = new PaymentTemplateDB().GetPaymentTemplateInfo(nTemplateID);
						
			// Mortgage percent comes from the template's bank ratio: 0.7 shows as 70.00.
			txtMortgagePercent.Text = (objPayTempLate.dlBankTakeRatio*100).ToString("n2");


			// A template discount of 0 is treated as no discount (factor 1, shown as 100).
			if (objPayTempLate.dlDiscount == 0) objPayTempLate.dlDiscount = 1;
			txtDiscount.Text = (objPayTempLate.dlDiscount*100).ToString();

			string sLocalCode = new CurrencySystemsDB().sGetLocalCurrencyCode(int.Parse(Session["nCompanyID"].ToString()));
			decimal ratio = new CurrencySystemsDB().
				dlExchangeRateTransfer(sLocalCode,ddlCurrencySystem.SelectedItem.Value,int.Parse(Session["nCompanyID"].ToString()));
			
			//计算公式======================================================================================
			decimal dlPriceDis = decimal.Parse(lblParkingUnitPrice.Text)*ratio; 
			decimal dlArea     = decimal.Parse(txtSaleArea.Text);
			decimal dlSaleUnitPrice = dlPriceDis * decimal.Parse(txtDiscount.Text) / 100;
			decimal dlSaleTotalPrice = dlArea * dlSaleUnitPrice;
			//==============================================================================================
			
			txtSaleUnitPrice .Text = dlSaleUnitPrice.ToString("n2");
			txtSaleTotalPrices.Text = dlSaleTotalPrice.ToString("n2");
		}



		private void txtProductType_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void txtMortgagePercent_TextChanged(object sender, System.EventArgs e)
		{
			// Recomputes the mortgage and first payment from the edited percent.
			GetMortgageMony();
		}

		private void txtSaleArea_TextChanged(object sender, System.EventArgs e)
		{
			if (ckbCacl.Checked)
			{
				int result = new CheckData().nCalculateTxTValue( txtSaleUnitPrice, txtSaleTotalPrices , 
					txtDiscount, txtSaleArea, ddlCurrencySystem.SelectedItem.Value , decimal.Parse(lblPackingTotalPrice.Text), 4, nGetCompanyID());
			}
			GetMortgageMony();
		}

		private void ibtSelectParking_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sReturnUrl = "ReturnUrl=../Sales/Parking/ParkingSubscribe.aspx";				
			// Sends the house ID as nOldParkingID. On return Page_Load reads the new spot from
			// nNewParkingID and puts the nParkingID parameter into the house box.
			Response.Redirect("../SelectParking.aspx?nOldParkingID=" + txtHouseID.Text + "&" + sReturnUrl);
		}

	}
}
