/*
 * Runs the server side of a page that takes one house, named by the nHouseID query value, through
 * a subscription. On first load it locks the house; it then gathers buyers in dgdH2C and prices
 * the sale from a payment template, a discount expression, a sale area and a preferential amount.
 * Saving writes a contract with its customer links and a payment schedule, and the final commit
 * records the sale and redirects. Working state rides in controls kept across postbacks, such as
 * txtHouseID, txtContractID and txtEditType, not in fields. step opens one panel layout at a time,
 * and most price paths end in GetMortgageMony.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
namespace CALDETEC.Web
{
	/// <summary>
	/// Helpers called on this without a definition in this class, such as nGetUserID,
	/// nGetProjectID, nGetCompanyID, rOperatorDetail and CALDETEC_PageInit, come from PageBase.
	/// </summary>
	public class BigSubscribe : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblHouse;

		protected System.Web.UI.WebControls.TextBox txtDiscount;
		protected System.Web.UI.WebControls.TextBox txtSaleTotalPrices;
		protected System.Web.UI.WebControls.TextBox txtSaleUnitPrice;
		
		protected System.Web.UI.WebControls.ImageButton ibtOK;
		protected System.Web.UI.WebControls.Panel pnlCustomer;
		/// <summary>
		/// Holds the contract being built as integer text. Page_Load parses it on every request, so
		/// it must never be blank. Zero means no contract yet. ibtOK_Click writes the new contract
		/// id here, or the negative result of a failed save.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		/// <summary>
		/// Set from nHouseID on every request, and zero sends the user away before any other work.
		/// Locking, unlocking, every pricing lookup and every save key on this value.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtMortgagePercent;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentMethod;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystem;
		/// <summary>
		/// Edit mode for the customer form. "1" means a save updates the customer selected in
		/// dgdH2C, and "0" means a save inserts a new one. SaveCustomerData sets it back to "1"
		/// after either path.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.ImageButton Imagebutton9;
		protected System.Web.UI.WebControls.Panel pnlHouseData;

		protected System.Web.UI.WebControls.Label txtHouseType;
		protected System.Web.UI.WebControls.Label txtUnitPrice;
		protected System.Web.UI.WebControls.Label txtGardenArea;
		protected System.Web.UI.WebControls.Label txtTotalPrices;

		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
		protected System.Web.UI.WebControls.Panel pnlProcessData;
		protected System.Web.UI.WebControls.ImageButton ibtDeleteProcess;
		protected System.Web.UI.WebControls.ImageButton ibtEditProcess;
		protected System.Web.UI.WebControls.ImageButton ibtAddProcess;
		protected System.Web.UI.WebControls.ImageButton ibtSaleProcess;
		protected System.Web.UI.WebControls.ImageButton ibtPrior;
		protected System.Web.UI.WebControls.ImageButton ibtContractPrior;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;
		protected System.Web.UI.WebControls.TextBox txtSaleArea;
		protected System.Web.UI.WebControls.ImageButton ibtCreateProcessAgain;
		protected System.Web.UI.WebControls.Label txtFirstPay;
		protected System.Web.UI.WebControls.Label txtUnDistruMoney;
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Panel pnlUCSaleTempProcessDetail;
		protected System.Web.UI.WebControls.LinkButton lbtSelectCustomer;
		protected System.Web.UI.WebControls.LinkButton lbtStart;
		protected System.Web.UI.WebControls.LinkButton lbtAdjuestProcess;
		protected CALDETEC.Web.UCSaleTempProcessDetail UCSaleTempProcessDetail1;
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.ImageButton ibtSelectCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtNewCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtRemoveCustomer;
		protected System.Web.UI.WebControls.CheckBox chkPre;
		protected System.Web.UI.WebControls.ImageButton ibtSaveCustomerData;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblSex;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerSex;
		protected System.Web.UI.WebControls.TextBox txtFirstPhone;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerType;
		protected System.Web.UI.WebControls.Panel pnlCompany;
		protected System.Web.UI.WebControls.TextBox txtNameSpell_com;
		protected System.Web.UI.WebControls.TextBox txtIncorporator_com;
		protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo_com;
		protected System.Web.UI.WebControls.TextBox txtMobile_com;
		protected System.Web.UI.WebControls.Panel pnlPersonal;
		protected System.Web.UI.WebControls.TextBox txtNameSpell;
		protected System.Web.UI.WebControls.TextBox txtResidence;
		protected System.Web.UI.WebControls.TextBox txtRegisterAddress;
		protected System.Web.UI.WebControls.TextBox txtIDName;
		protected System.Web.UI.WebControls.TextBox txtIDCode;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerNext;
		/// <summary>
		/// Id of a preliminary contract whose terms and buyers are imported. It is parsed on first
		/// load and at commit, so it must hold integer text even when no nPrecedencyContractID
		/// arrives.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPrecedencyID;
		protected System.Web.UI.WebControls.TextBox txtPrecedencyMoney;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.WebControls.Label txtDistruMoney;
		protected System.Web.UI.WebControls.DropDownList ddlSaleAreaType;
		protected System.Web.UI.WebControls.TextBox txtSalesTime;
		protected System.Web.UI.WebControls.TextBox txtMortgage;
		/// <summary>
		/// While unchecked, price edits are not recalculated through CheckData.
		/// ckbCacl_CheckedChanged also turns off AutoPostBack on the price boxes.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ckbCacl;
		protected System.Web.UI.WebControls.Label lblSaleArea;
		protected System.Web.UI.WebControls.Label txtBuildArea;
		protected System.Web.UI.WebControls.Label txtPublicArea;
		protected System.Web.UI.WebControls.Label txtUseArea;
		protected System.Web.UI.WebControls.Label txtFBuildArea;
		protected System.Web.UI.WebControls.Label txtFPublicArea;
		protected System.Web.UI.WebControls.Label txtFUseArea;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label lblPrecendyDiscount;
		protected System.Web.UI.WebControls.Label lblPrecendyMortgagePercent;
		protected System.Web.UI.WebControls.Label lblPrecedencySalseUnitPrice;
		protected System.Web.UI.WebControls.Label lblPrecedencyTotalPrices;
		protected System.Web.UI.WebControls.Label lbl1;
		protected System.Web.UI.WebControls.Label lbllCurrencySystem;
		protected System.Web.UI.WebControls.Label lblPaymentMethod;
		protected System.Web.UI.WebControls.Label lbl2;
		protected System.Web.UI.WebControls.Label lbl3;
		protected System.Web.UI.WebControls.Label lbl4;
		protected System.Web.UI.WebControls.Label lbl5;
		protected System.Web.UI.WebControls.Label lbl6;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtPPostNo;
		protected System.Web.UI.WebControls.TextBox txtEPostNo;
		protected System.Web.UI.WebControls.TextBox txtPAddress;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rvSaleTime;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.Label txtClosed;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.DropDownList ddlUsers;
		protected System.Web.UI.WebControls.RadioButtonList rblCustomerName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.DataGrid dgdCustomer;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ibtCancelSearch;
		protected System.Web.UI.WebControls.DropDownList ddlOperator;
		/// <summary>
		/// Amount taken off the computed total. Every recompute subtracts it from
		/// txtSaleTotalPriceCopy, and a hand edit of the total adds its difference here.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPreferentialPrice;
		protected System.Web.UI.WebControls.Label lblMortgagePercent;
		/// <summary>
		/// Total before the preferential amount is subtracted. txtSaleTotalPrices_TextChanged
		/// measures hand edits against it, and txtPreferentialPrice_TextChanged subtracts from it.
		/// GetMortgageMony also overwrites it with the rounded total.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaleTotalPriceCopy;
		protected System.Web.UI.WebControls.DropDownList ddlIncorporatorNational;
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress_Com;
		protected System.Web.UI.WebControls.Label lblRegisterTime_com;
		protected System.Web.UI.WebControls.DropDownList ddlNational;
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName;
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress;
		protected System.Web.UI.WebControls.Label lblRegisterTime;
		/// <summary>
		/// Receives script text built by GetCustomerInfo. The text is a series of SetValue calls
		/// carrying the customer's country, certification or incorporator country ids for the lists
		/// seeded in Page_Load.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtScript;
		public System.Web.UI.UserControl UCCounty;

		/// <summary>
		/// Type of the chosen payment template, as text. "1" hides the mortgage controls and makes
		/// the commit store a zero take ratio; "2" and "3" save the bank, period and mortgage
		/// fields. DisplaySaleProcess and txtMortgage_TextChanged parse it, so it must be numeric
		/// on those paths.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTemplateTypeID;
		protected System.Web.UI.WebControls.Label lblMortgage;
		protected System.Web.UI.WebControls.Label txtHouseName;
		protected System.Web.UI.WebControls.TextBox txtTakePeriod;
		protected System.Web.UI.WebControls.TextBox txtMortagageBar;
		protected System.Web.UI.WebControls.Label lblTakePeriod;
		protected System.Web.UI.WebControls.Label lblTakeBank;
		protected System.Web.UI.WebControls.TextBox txtMortagageBankDetail;
		protected System.Web.UI.WebControls.DropDownList ddlTakeBank;
		protected System.Web.UI.WebControls.Label lblMorgageBar;
		protected System.Web.UI.WebControls.ImageButton ibtMortagageDetail;
		protected System.Web.UI.WebControls.Label lblshow;
		/// <summary>
		/// Holds X-separated percentage factors such as "95X98" that multiply the house total. The
		/// popup opened by ibtUpdateExpression_Click can write it, and GetExpressionBySaleAmount
		/// appends a balancing factor.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtDiscountExpression;
		protected System.Web.UI.WebControls.ImageButton ibtUpdateExpression;
		protected System.Web.UI.WebControls.Label lblControl;
		/// <summary>
		/// Empty until the expression popup has been opened once, then "update", which adds
		/// Status=update to later popup URLs. Changing the payment method clears it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtDiscountStatus;
		/// <summary>
		/// Index 0 prices from the total and derives the unit price. Index 1 prices from the unit
		/// price and rewrites the discount expression. The index itself is saved as nBargainType.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblBargainType;

		/// <summary>
		/// Refilled from nGetUserID early in every Page_Load, before any event handler runs. It is
		/// the lock owner whenever the house is locked or unlocked.
		/// </summary>
		int nUserID;

		/// <summary>
		/// Runs on every request. The house id handling and the schedule refresh repeat on
		/// postbacks. The !IsPostBack block seeds the lists, locks the house and computes the
		/// opening price, in an order that later calls depend on.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Request.Params searches the query string, form, cookies and server variables, so a
			// posted field named nHouseID would also be picked up.
			if(Request.Params["nHouseID"] != null)
				txtHouseID.Text = Request.Params["nHouseID"].ToString();
			else
				txtHouseID.Text = "0";

			// A missing or zero house id redirects to the wait page, and Response.Redirect ends
			// the request, so nothing below runs. A non-numeric value throws instead.
			if(int.Parse(txtHouseID.Text) == 0)
				Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+ txtHouseID.Text);

			// Only overwritten when the parameter is present; otherwise the box keeps its previous
			// text.
			if(Request.Params["nPrecedencyContractID"] != null)
				txtPrecedencyID.Text = Request.Params["nPrecedencyContractID"].ToString();

			// A browser confirmation on the delete button stops the postback when the dialog is
			// cancelled, so ibtDeleteProcess_Click never runs in that case.
			this.ibtDeleteProcess.Attributes["OnClick"] = "javascript:return confirm('确认删除？');";

			//获取用户ID
			nUserID = this.nGetUserID();

			// The re-create button shares ibtOK_Click and is shown only while no contract exists.
			this.ibtCreateProcessAgain.Visible = (int.Parse(this.txtContractID.Text) == 0);
			this.lblHouseName.Text =  new CALDETEC.DataAccess.HousesDB().sGetHouseName(int.Parse(this.txtHouseID.Text));

			// Rebuilt on postbacks too, before event handlers run. This keeps the schedule grid
			// and the distributed and undistributed totals current when ibtSaleProcess_Click and
			// the process buttons read them.
			if(int.Parse(this.txtContractID.Text) != 0)
				DisplaySaleProcess();

			// First load only; on postbacks these controls keep their values from view state.
			if(!IsPostBack)
			{
				// Each country list starts with a single item of value 100, and the certification
				// list with value 0. SaveCustomerData reads these lists' raw posted values from
				// Request.Params, not from SelectedItem.
				this.ddlIncorporatorNational.Items.Add(new ListItem("中国", "100"));
				this.ddlNational.Items.Add(new ListItem("中国", "100"));
				this.ddlCertificationName.Items.Add(new ListItem("- -", "0"));
				
				ListAllProject();//获取批准单位
				((CALDETEC.Web.PublicPage.County)this.UCCounty).ShowCounty("0","UCCounty_",true);
				

				// Mortgage and first payment start at zero until GetMortgageMony fills them.
				this.txtMortgage.Text = "0";
				this.txtFirstPay.Text = "0";
				// Session must hold nCompanyID or ToString throws. The bank list is filtered with
				// clause text such as "= 3".
				int nCompanyID=int.Parse(this.Session["nCompanyID"].ToString());
				BanksDetail[]rBanksDetail=new CALDETEC.DataAccess.BanksDB().GetBanksInfo("*","nCompanyID","= "+nCompanyID.ToString());
				if(rBanksDetail!=null)
				{
					for(int i=0;i<rBanksDetail.Length;i++)
					{
						this.ddlTakeBank.Items.Add(new ListItem(rBanksDetail[i].sBankName,rBanksDetail[i].nBankID.ToString()));
					}
				}
				//锁定
				CALDETEC.Common.Data.ProductLockDetail rProductLockDetail = new CALDETEC.Common.Data.ProductLockDetail();
				// Submits lock status 0 on product type 1 for this user. A negative result from
				// nLockProduct sends the user back to the wait page, so a house that cannot be
				// locked is never edited here. Cancel and the final commit later submit status 1.
				rProductLockDetail.nLockStatus = 0;
				rProductLockDetail.nLockUserID = this.nUserID;
				rProductLockDetail.nProductID = int.Parse(this.txtHouseID.Text);
				rProductLockDetail.nProductType = 1;
				rProductLockDetail.sLockReason = "签定认购须知";
				int nRet = new CALDETEC.BusinessRules.ProcessMng().nLockProduct(rProductLockDetail);
				if(nRet < 0)
					Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+ txtHouseID.Text);

				// Operators are the current project's users with nSystemRole 1.
				this.ddlOperatorBind(this.nGetProjectID());//获取操作人
				lblRegisterTime.Visible=true;
				// Emits a script that creates an rlCtrl object for lblRegisterTime with today's
				// year, month and day. SaveCustomerData later parses a posted field named
				// txtlblRegisterTime.
				this.lblRegisterTime.Text="<SCRIPT language=javascript>var lblRegisterTime=new rlCtrl('lblRegisterTime',"+System.DateTime.Now.Year+","+System.DateTime.Now.Month+","+System.DateTime.Now.Day+");</SCRIPT>";
				
				this.lblRegisterTime_com.Visible=true;
				this.lblRegisterTime_com.Text="<SCRIPT language=javascript>var lblRegisterTime_com=new rlCtrl('lblRegisterTime_com',"+System.DateTime.Now.Year+","+System.DateTime.Now.Month+","+System.DateTime.Now.Day+");</SCRIPT>";
				
				// Opens the customer and contract panels.
				step(1); 
				
				// Order matters. The payment and currency lists must exist before DisplayData
				// selects items in them. DisplayHouseData must fill the area and price labels that
				// DisplayPaymentTypeData parses. DisplayData fills dgdH2C, whose first row
				// supplies the discount expression and the users list.
				GetPaymentTypeAndCurrency();
				DisplayHouseData(int.Parse(txtHouseID.Text));
				DisplayData(int.Parse(txtContractID.Text));
				SetUsersList();
				
				// The sale date always starts as today in short date form on first load, after
				// DisplayData has run.
				txtSalesTime.Text=System.DateTime.Today.ToString("d");
				if(this.ddlPaymentMethod.Items.Count > 0)
					DisplayPaymentTypeData(int.Parse(this.ddlPaymentMethod.SelectedItem.Value));

				// Imports a preliminary contract only when an id above zero came in.
				if(int.Parse(this.txtPrecedencyID.Text)>0)
					nReceivePrecedencyData();

				// Guarded because GetMortgageMony reads ddlPaymentMethod.SelectedItem, which is
				// null when no templates were found.
				if (this.ddlPaymentMethod.Items.Count > 0)
					GetMortgageMony();
			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires every handler before base.OnInit. ibtCreateProcessAgain and
		/// ibtOK share ibtOK_Click, and ibtCancel handles both Click and Unload.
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
			this.lbtSelectCustomer.Click += new System.EventHandler(this.lbtSelectCustomer_Click);
			this.lbtStart.Click += new System.EventHandler(this.lbtStart_Click);
			this.lbtAdjuestProcess.Click += new System.EventHandler(this.lbtAdjuestProcess_Click);
			this.txtDiscount.TextChanged += new System.EventHandler(this.txtDiscount_TextChanged);
			this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
			this.dgdH2C.SelectedIndexChanged += new System.EventHandler(this.dgdH2C_SelectedIndexChanged);
			this.ibtSelectCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSelectCustomer_Click);
			this.ibtNewCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewCustomer_Click);
			this.ibtRemoveCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRemoveCustomer_Click);
			this.Imagebutton2.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton2_Click);
			this.ibtSaveCustomerData.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaveCustomerData_Click);
			this.ddlCustomerType.SelectedIndexChanged += new System.EventHandler(this.ddlCustomerType_SelectedIndexChanged);
			this.ibtCustomerNext.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerNext_Click);
			this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
			this.ddlPaymentMethod.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentMethod_SelectedIndexChanged);
			this.ddlCurrencySystem.SelectedIndexChanged += new System.EventHandler(this.ddlCurrencySystem_SelectedIndexChanged);
			this.txtMortgagePercent.TextChanged += new System.EventHandler(this.txtMortgagePercent_TextChanged);
			this.txtDiscountExpression.TextChanged += new System.EventHandler(this.txtDiscountExpression_TextChanged);
			this.ibtUpdateExpression.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdateExpression_Click);
			this.txtPreferentialPrice.TextChanged += new System.EventHandler(this.txtPreferentialPrice_TextChanged);
			this.txtSaleArea.TextChanged += new System.EventHandler(this.txtSaleArea_TextChanged);
			this.ddlSaleAreaType.SelectedIndexChanged += new System.EventHandler(this.ddlSaleAreaType_SelectedIndexChanged);
			this.txtSaleUnitPrice.TextChanged += new System.EventHandler(this.txtSaleUnitPrice_TextChanged);
			this.txtSaleTotalPrices.TextChanged += new System.EventHandler(this.txtSaleTotalPrices_TextChanged);
			this.txtMortgage.TextChanged += new System.EventHandler(this.txtMortgage_TextChanged);
			this.ibtMortagageDetail.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMortagageDetail_Click);
			this.ckbCacl.CheckedChanged += new System.EventHandler(this.ckbCacl_CheckedChanged);
			this.ibtCreateProcessAgain.Click += new System.Web.UI.ImageClickEventHandler(this.ibtOK_Click);
			this.ibtContractPrior.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractPrior_Click);
			this.ibtOK.Click += new System.Web.UI.ImageClickEventHandler(this.ibtOK_Click);
			this.Imagebutton9.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton9_Click);
			this.ibtAddProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAddProcess_Click);
			this.ibtEditProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtEditProcess_Click);
			this.ibtDeleteProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDeleteProcess_Click);
			this.ibtPrior.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrior_Click);
			this.ibtSaleProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaleProcess_Click);
			this.ibtCancel.Unload += new System.EventHandler(this.ibtCancel_Unload);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.dgdCustomer.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCustomer_PageIndexChanged);
			this.dgdCustomer.SelectedIndexChanged += new System.EventHandler(this.dgdCustomer_SelectedIndexChanged);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.ibtCancelSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelSearch_Click);
			this.rblBargainType.SelectedIndexChanged += new System.EventHandler(this.rblBargainType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//取操作人
		private int ddlOperatorBind(int nProjectID)
		{
			// Queries Role2UserDB for nUserID and sUserName where nProjectID equals the given
			// project and nSystemRole equals 1. Each value string carries its own operator, as in
			// "=12". The method always returns 0.
			string[] sSQLColumn = new string[2];
			string[] sParamName=new string[2];
			string[] sParamValue=new string[2];

			sSQLColumn[0]="nUserID";
			sSQLColumn[1]="sUserName";
			sParamName[0]="nProjectID";
			sParamName[1]="nSystemRole";
			sParamValue[0]= "="+nProjectID.ToString();
			sParamValue[1]="=1";
			CALDETEC.Common.Data.UserAndRoleDetail[] rUserAndRoleDetail;
			rUserAndRoleDetail=new CALDETEC.DataAccess.Role2UserDB().rGetUserRole(sSQLColumn, sParamName, sParamValue);
			DataTable rDataTable = new DataTable();
			// With no matching users the list keeps whatever items it already had.
			if( rUserAndRoleDetail != null && rUserAndRoleDetail.Length > 0)
			{
				rDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rUserAndRoleDetail, typeof(CALDETEC.Common.Data.UserAndRoleDetail));
				this.ddlOperator.DataSource = rDataTable;
				this.ddlOperator.DataBind();
				// Selects the first operator. GetCustomerInfo later reselects the customer's own
				// operator and disables the list.
				this.ddlOperator.SelectedIndex=0;
			}
			return 0;
		}

		///取批准单位
		private void ListAllProject()
		{
			// Both registered-address lists bind to the same table of all projects, with value
			// nProjectID and text sProjectName.
			CALDETEC.Common.Data.RealtyProjectsDetail[] rRealtyProjectsDetail=new CALDETEC.DataAccess.RealtyProjectsDB().rGetAllProjectInfo();
			this.ddlRegisteredAddress.DataValueField="nProjectID";
			this.ddlRegisteredAddress.DataTextField="sProjectName";
			this.ddlRegisteredAddress_Com.DataValueField="nProjectID";
			this.ddlRegisteredAddress_Com.DataTextField="sProjectName";
			// When no project comes back, a one-row placeholder table with an nID of 0 is bound
			// instead.
			if(rRealtyProjectsDetail!=null)
			{
				DataTable dt= CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rRealtyProjectsDetail,typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
				if(dt.Rows.Count==0)
				{
					DataRow drNew=dt.NewRow();
					drNew["nID"]="0";
					drNew["sParameterValue"]="没有数据";
					dt.Rows.InsertAt(drNew,0);
				}
				this.ddlRegisteredAddress.DataSource=dt;
				this.ddlRegisteredAddress.DataBind();
				
				this.ddlRegisteredAddress_Com.DataSource=dt;
				this.ddlRegisteredAddress_Com.DataBind();
			}
			else
			{
				DataTable dt=new DataTable();
				dt.Columns.Add(new DataColumn("nID",typeof(int)));
				dt.Columns.Add(new DataColumn("sParameterValue",typeof(string)));
				DataRow drNew=dt.NewRow();
				drNew["nID"]="0";
				drNew["sParameterValue"]="没有数据";
				dt.Rows.InsertAt(drNew,0);
				
				this.ddlRegisteredAddress.DataSource=dt;
				this.ddlRegisteredAddress.DataBind();
				
				this.ddlRegisteredAddress_Com.DataSource=dt;
				this.ddlRegisteredAddress_Com.DataBind();
			}
		}

		/// <summary>
		/// 接收意向认购书数据
		/// </summary>
		private void nReceivePrecedencyData()
		{
			// Copies a preliminary contract's template, discount, deposit, remark, currency,
			// prices and buyers into this form, and shows its original terms in the side labels.
			// Returns quietly if the id is zero or the record is missing.
			if(int.Parse(this.txtPrecedencyID.Text) == 0)
				return;

			PrecedencyContractsDetail rPrecedencyContractsDetail = new CALDETEC.DataAccess.PrecedencyContractsDB().GetPrecedencyContractsInfo(int.Parse(this.txtPrecedencyID.Text));
			if(rPrecedencyContractsDetail == null)
				return;

			// Selects the template whose value matches; without a match the current selection
			// stays.
			for(int i = 0; i < this.ddlPaymentMethod.Items.Count; i++)
			{
				if(int.Parse(this.ddlPaymentMethod.Items[i].Value) == rPrecedencyContractsDetail.nPaymentTemplateID)
				{
					this.ddlPaymentMethod.SelectedIndex = i;
					break;
				}
			}

			// Converts the stored discount to a percentage according to its scale. 95 stays
			// "95.00", 9.5 becomes "95.00" and 0.95 becomes "95.00". An exact 10 falls into the
			// middle branch and gives "100.00". Zero or negative leaves txtDiscount untouched.
			if(rPrecedencyContractsDetail.dlDiscount > 0)
			{
				if(rPrecedencyContractsDetail.dlDiscount > 10)
					this.txtDiscount.Text = rPrecedencyContractsDetail.dlDiscount.ToString("n2");
				else if(rPrecedencyContractsDetail.dlDiscount > 1)
					this.txtDiscount.Text = (rPrecedencyContractsDetail.dlDiscount*10).ToString("n2");
				else if(rPrecedencyContractsDetail.dlDiscount > 0)
					this.txtDiscount.Text = (rPrecedencyContractsDetail.dlDiscount*100).ToString("n2");
			}
			// "n2" inserts group separators, which decimal.Parse accepts when these values are
			// read back.
			this.txtPrecedencyMoney.Text = rPrecedencyContractsDetail.dlSincerityAmount.ToString("n2");
			this.txtRemark.Text =	rPrecedencyContractsDetail.sRemark;

			for(int i = 0; i < this.ddlCurrencySystem.Items.Count; i++)
			{
				if(this.ddlCurrencySystem.Items[i].Value == rPrecedencyContractsDetail.sCurrencySystem)
				{
					this.ddlCurrencySystem.SelectedIndex = i;
					break;
				}
			}

			this.lblPaymentMethod.Text=rPrecedencyContractsDetail.sPaymentMethod;
			this.lblPaymentMethod.Visible = true;
			this.lbl1.Visible = true;

			this.lbllCurrencySystem.Text = rPrecedencyContractsDetail.sCurrencySystem;
			this.lbllCurrencySystem.Visible = true;
			this.lbl2.Visible = true;

			// Shows the stored value as it is with a percent sign, without the scale conversion
			// used for txtDiscount.
			this.lblPrecendyDiscount.Text=rPrecedencyContractsDetail.dlDiscount.ToString()+"%";
			this.lblPrecendyDiscount.Visible = true;
			this.lbl3.Visible = true;

			this.lblPrecendyMortgagePercent.Text=rPrecedencyContractsDetail.dlMortgageRatio.ToString()+"%";
			this.lblPrecendyMortgagePercent.Visible= true;
			this.lbl4.Visible = true;

			this.lblPrecedencySalseUnitPrice.Text=rPrecedencyContractsDetail.dlSaleUnitPrice.ToString();
			this.lblPrecedencySalseUnitPrice.Visible = true;
			this.lbl5.Visible = true;

			this.lblPrecedencyTotalPrices.Text=rPrecedencyContractsDetail.dlSaleTotalPrices.ToString();
			this.lblPrecedencyTotalPrices.Visible = true;
			this.lbl6.Visible = true;
			
			// Buyers come from ContractCustomerExtends rows whose nContractID equals the
			// preliminary id. Each is expanded into the same five columns dgdH2C uses elsewhere.
			string[] sQueryContent=new string[]{"*"};
			string[] sParamName=new string[]{"nContractID"};
			string[] sParamValue=new string[]{"="+this.txtPrecedencyID.Text};
			DataTable rDataTable = new DataTable();
			DataRow dr = null;
			CALDETEC.Common.Data.CustomersDetail rCustomersDetail = null;
			
			rDataTable.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
			rDataTable.Columns.Add(new DataColumn("sName", typeof(string)));
			rDataTable.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
			rDataTable.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
			rDataTable.Columns.Add(new DataColumn("nOperatorID", typeof(int)));

			if(int.Parse(this.txtPrecedencyID.Text) != 0)
			{
				CALDETEC.Common.Data.ContractCustomerExtendsDetail[] rcContractCustomerExtendsDetail=new CALDETEC.DataAccess.ContractCustomerExtendsDB().GetContractCustomerExtendsInfo(sQueryContent, sParamName, sParamValue);
				// With no linked buyers it logs and returns, so the unit price copy and
				// GetMortgageMony below do not run.
				if(rcContractCustomerExtendsDetail == null)
				{
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "认购房间(查询H2C 资料不存在)", "DisplayH2C", "sQueryContent=" + sQueryContent + ", sParamName=" + sParamName + ", sParamValue=" + sParamValue);
					return ;
				}

				for (int i = 0; i < rcContractCustomerExtendsDetail.Length; i++)
				{
					dr = rDataTable.NewRow();
					dr["nCustomerID"]=rcContractCustomerExtendsDetail[i].nCustomerID;
					rCustomersDetail = new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(rcContractCustomerExtendsDetail[i].nCustomerID);
					dr["sName"] = rCustomersDetail.sName;
					dr["sFirstTelephone"] = rCustomersDetail.sFirstTelephone;
					dr["sRegisteredAddress"] = rCustomersDetail.sRegisteredAddress;
					dr["nOperatorID"] = rCustomersDetail.nOperatorID.ToString();

					// Inserting at i appends the rows in source order.
					rDataTable.Rows.InsertAt(dr, i);
				}
				this.dgdH2C.DataSource = rDataTable;
				this.dgdH2C.DataBind();
				
				// Loads the first buyer into the form in edit mode, so a save updates that
				// customer.
				if(this.dgdH2C.Items.Count > 0)
				{
					this.dgdH2C.SelectedIndex = 0;
					int nCustomerID = int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text);
					GetCustomerInfo(nCustomerID);
					this.txtEditType.Text = "1";
					this.ibtSaveCustomerData.Visible = true;
				}
			}

			// Takes the agreed and list unit prices only when the preliminary contract had a
			// positive sale unit price.
			if(rPrecedencyContractsDetail.dlSaleUnitPrice > 0)
			{
                
				txtSaleUnitPrice.Text=rPrecedencyContractsDetail.dlSaleUnitPrice.ToString();
				txtUnitPrice.Text=rPrecedencyContractsDetail.dlUnitPrice.ToString();
			}

			string sLocalCurrencyCode = new CALDETEC.DataAccess.CurrencySystemsDB().sGetLocalCurrencyCode(this.nGetCompanyID());
			decimal dlExchangeRateValue = new CALDETEC.DataAccess.CurrencySystemsDB().dlExchangeRateTransfer(sLocalCurrencyCode, this.ddlCurrencySystem.SelectedItem.Value, this.nGetCompanyID());
			decimal dlUnitPrice = decimal.Parse(txtUnitPrice.Text) * dlExchangeRateValue;
			decimal dlSaleArea = decimal.Parse(txtSaleArea.Text); 
			decimal dlDiscount = dlUnitPrice * decimal.Parse(txtDiscount.Text) / 100;
			decimal nDiscountValue = dlSaleArea * dlDiscount;//单价*面积*折扣率
			// Recomputes mortgage and first payment from whatever total txtSaleTotalPrices now
			// holds.
			GetMortgageMony();
		}

		/// <summary>
		/// Index 0 shows the personal panel and any other index shows the company panel. Elsewhere
		/// index 0 pairs with entity type 1 and index 1 with entity type 2.
		/// </summary>
		private void ddlCustomerType_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			if(this.ddlCustomerType.SelectedIndex == 0)
			{
				this.pnlCompany.Visible = false;
				this.pnlPersonal.Visible = true;
			}
			else
			{
				this.pnlCompany.Visible = true;
				this.pnlPersonal.Visible = false;
			}
		}

		/// <summary>
		/// Copies the house record into the read-only labels with "n2" formatting, so 89.5 becomes
		/// "89.50". Pricing code parses these labels back with decimal.Parse. txtClosed receives
		/// the terrace area.
		/// </summary>
		private void  DisplayHouseData(int nHouseID)
		{
			HousesDetail rHousesDetail = new CALDETEC.DataAccess.HousesDB().GetHousesInfo(nHouseID);
			this.txtHouseName.Text=rHousesDetail.sHouseName;
			this.txtHouseType.Text =rHousesDetail.sHouseTypeName;
			this.txtBuildArea.Text = rHousesDetail.dlBuildArea.ToString("n2");
			this.txtFBuildArea.Text = rHousesDetail.dlFinishBuildArea.ToString("n2");
			this.txtPublicArea.Text = rHousesDetail.dlPublicArea.ToString("n2");
			this.txtUnitPrice.Text =rHousesDetail.dlUnitPrice.ToString("n2");
			this.txtUseArea.Text =rHousesDetail.dlUseArea.ToString("n2");
			this.txtClosed.Text = rHousesDetail.dlTerraceArea.ToString("n2");
			this.txtFUseArea.Text =rHousesDetail.dlFinishUseArea.ToString("n2");
			this.txtFPublicArea.Text =rHousesDetail.dlFinishPublicArea.ToString("n2");
			this.txtGardenArea.Text =rHousesDetail.dlGardenArea.ToString("n2");
			this.txtTotalPrices.Text=rHousesDetail.dlTotalPrices.ToString("n2");
			
		}
		
		/// <summary>
		/// Fills the customer form from the record for nCustomerID. An id with no record, such as
		/// 0, yields a blank record and unlocks the customer type; a found record locks it.
		/// </summary>
		private void GetCustomerInfo(int nCustomerID)
		{
			CALDETEC.Common.Data.CustomersDetail rCustomersDetail=new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);
			if(rCustomersDetail == null)
			{
				rCustomersDetail = new CALDETEC.Common.Data.CustomersDetail();
				this.ddlCustomerType.Enabled = true;
			}
			else
				this.ddlCustomerType.Enabled = false;

			this.txtCustomerName.Text="";
			this.ddlCustomerSex.SelectedIndex=0;
			// Clears the operator selection, then selects the item whose value equals the
			// customer's nOperatorID. The list ends up disabled either way.
			this.ddlOperator.SelectedIndex=-1;
			foreach(System.Web.UI.WebControls.ListItem li in this.ddlOperator.Items)
			{
				int nIndex=int.Parse(li.Value.ToString());
				if(nIndex == rCustomersDetail.nOperatorID)
				{
					li.Selected=true;
					break;
				}
			}
			this.ddlOperator.Enabled=false;

			// Entity type 1 fills the personal panel and sets type index 0; type 2 fills the
			// company panel and sets index 1. Any other type touches neither panel.
			if(rCustomersDetail.nEntityTypeID == 1)
			{
				this.pnlCompany.Visible=false;
				this.pnlPersonal.Visible=true;
				this.lblSex.Text="性别";
				txtPPostNo.Text=rCustomersDetail.sPostalNo;
				txtCustomerName.Text=rCustomersDetail.sName;
				txtMobile.Text=rCustomersDetail.sMobile;
					
				// The country and certification ids reach the browser as SetValue calls in
				// txtScript instead of being selected on the server.
				txtScript.Text ="SetValue(" + rCustomersDetail.nNationalID.ToString()+ ",'ddlNational','CountryID');";
				txtScript.Text += "SetValue(" + rCustomersDetail.nCertificationID.ToString()+ ",'ddlCertificationName','Certification');";
				txtPAddress.Text =rCustomersDetail.sAddress;
				

				((CALDETEC.Web.PublicPage.County)this.UCCounty).ShowCounty(rCustomersDetail.nResidenceAddress.ToString(),"UCCounty_",true);
				this.lblRegisterTime.Text = "<SCRIPT language=javascript>var lblRegisterTime=new rlCtrl('lblRegisterTime',"+rCustomersDetail.dtRegisteredTime.Year+","+rCustomersDetail.dtRegisteredTime.Month+","+rCustomersDetail.dtRegisteredTime.Day+");</SCRIPT>";

				// Only the two exact stored texts change the sex selection; anything else keeps
				// index 0 from the reset above.
				if(rCustomersDetail.sSex.Equals("男"))
					this.ddlCustomerSex.SelectedIndex = 0;
				if(rCustomersDetail.sSex.Equals("女"))
					this.ddlCustomerSex.SelectedIndex = 1;

				this.ddlCustomerType.SelectedIndex = 0;
			}
			if(rCustomersDetail.nEntityTypeID == 2)
			{
				this.pnlCompany.Visible=true;
				this.pnlPersonal.Visible=false;
				this.lblSex.Text="法人性别";
				// Assigns rather than appends, so for a company txtScript holds only the
				// incorporator country call.
				txtScript.Text ="SetValue(" + rCustomersDetail.nIncorporatorNationalID.ToString()+ ",'ddlIncorporatorNational','CountryID');";
				this.lblRegisterTime_com.Text = "<SCRIPT language=javascript>var lblRegisterTime_com=new rlCtrl('lblRegisterTime_com',"+rCustomersDetail.dtRegisteredTime.Year+","+rCustomersDetail.dtRegisteredTime.Month+","+rCustomersDetail.dtRegisteredTime.Day+");</SCRIPT>";
				
				this.ddlCustomerType.SelectedIndex = 1;
				this.txtEPostNo.Text=rCustomersDetail.sPostalNo;
				this.txtAddress.Text=rCustomersDetail.sAddress;
				this.txtMobile_com.Visible=false;
				this.txtCustomerName.Text=rCustomersDetail.sName;

				if(rCustomersDetail.sIncorporatorSex.Equals("男"))
					this.ddlCustomerSex.SelectedIndex = 0;
				if(rCustomersDetail.sIncorporatorSex.Equals("女"))
					this.ddlCustomerSex.SelectedIndex = 1;
			}
			// Shared by both entity types, so these fields are copied whatever the type.
			this.txtFirstPhone.Text=rCustomersDetail.sFirstTelephone;
			this.txtNameSpell_com.Text=rCustomersDetail.sNameSpell;
			this.txtCompanyName.Text=rCustomersDetail.sWorkshopName;
			this.txtIDCode.Text=rCustomersDetail.sCertificateNo;

			this.ddlRegisteredAddress.SelectedIndex=-1;
			// Selects only when the customer's nRegisteredAddressID is an item value. If that id
			// is 0 and a "0" item exists, the item for the customer's nProjectID is selected
			// instead; otherwise the matching item is.
			if(this.ddlRegisteredAddress.Items.FindByValue(rCustomersDetail.nRegisteredAddressID.ToString())!=null)
				if(rCustomersDetail.nRegisteredAddressID==0)
					this.ddlRegisteredAddress.Items.FindByValue(rCustomersDetail.nProjectID.ToString()).Selected=true;
				else
					this.ddlRegisteredAddress.Items.FindByValue(rCustomersDetail.nRegisteredAddressID.ToString()).Selected=true;
			
			this.txtNameSpell.Text=rCustomersDetail.sNameSpell;
			this.ddlRegisteredAddress_Com.SelectedIndex=-1;
			if(this.ddlRegisteredAddress_Com.Items.FindByValue(rCustomersDetail.nRegisteredAddressID.ToString())!=null)
				if(rCustomersDetail.nRegisteredAddressID==0)
					this.ddlRegisteredAddress_Com.Items.FindByValue(rCustomersDetail.nProjectID.ToString()).Selected=true;
				else
					this.ddlRegisteredAddress_Com.Items.FindByValue(rCustomersDetail.nRegisteredAddressID.ToString()).Selected=true;

			this.txtIncorporator_com.Text=rCustomersDetail.sIncorporator;
			this.txtBusinessLicenseNo_com.Text=rCustomersDetail.sBusinessLicenseNo;
		}

		/// <summary>
		/// Copies the form into a customer record, new when nCustomerID is 0 and loaded otherwise,
		/// then inserts or updates according to txtEditType. Returns the business layer result, -1
		/// for an unparsable registration date, or 0 when a duplicate blocks the insert.
		/// ddlOperator and ddlCustomerType need a selection or this throws, which
		/// ibtSaveCustomerData_Click catches.
		/// </summary>
		private int SaveCustomerData(int nCustomerID)
		{
			int nRet = 0;
			CALDETEC.Common.Data.CustomersDetail rCustomersDetail = null;
			if(nCustomerID == 0)
				rCustomersDetail = new CALDETEC.Common.Data.CustomersDetail();
			else
				rCustomersDetail = new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);

			rCustomersDetail.sName = this.txtCustomerName.Text;
			rCustomersDetail.sFirstTelephone = this.txtFirstPhone.Text;

			rCustomersDetail.sSex = this.ddlCustomerSex.SelectedItem.Text;
			rCustomersDetail.sWorkshopName = this.txtCompanyName.Text;
			rCustomersDetail.sCertificateNo = this.txtIDCode.Text;
			rCustomersDetail.nAvailableStatus = 1;
			rCustomersDetail.nOperatorID = int.Parse(this.ddlOperator.SelectedItem.Value.ToString());
			rCustomersDetail.sOperatorName = this.ddlOperator.SelectedItem.Text.ToString();

			// Branches on the item value, 1 for personal and 2 for company; any other value fills
			// neither group of fields.
			if(int.Parse(this.ddlCustomerType.SelectedItem.Value)==1)
			{
				rCustomersDetail.nEntityTypeID=1;
				rCustomersDetail.sRegisteredAddress=this.ddlRegisteredAddress.SelectedItem.Text;
				rCustomersDetail.nRegisteredAddressID=int.Parse(this.ddlRegisteredAddress.SelectedItem.Value);
				rCustomersDetail.sMobile=this.txtMobile.Text;
				rCustomersDetail.sSex=this.ddlCustomerSex.SelectedItem.Text;
				rCustomersDetail.sAddress=this.txtPAddress.Text;

				// Reads raw posted values, so these fields must post integer text or int.Parse
				// throws.
				rCustomersDetail.nNationalID=int.Parse(this.Request.Params["ddlNational"].ToString());
				rCustomersDetail.nCertificationID=int.Parse(this.Request.Params["ddlCertificationName"].ToString());
				rCustomersDetail.nResidenceAddress=int.Parse(((CALDETEC.Web.PublicPage.County)this.UCCounty).GetCountyValue());
				rCustomersDetail.sNameSpell=this.txtNameSpell.Text;
				rCustomersDetail.sPostalNo=this.txtPPostNo.Text;
				rCustomersDetail.sCertificateNo=this.txtIDCode.Text;
				rCustomersDetail.sCompanyName=this.txtCompanyName.Text;
				try
				{
					// An unparsable date writes an alert and returns -1 before any database call.
					rCustomersDetail.dtRegisteredTime = System.DateTime.Parse(this.Request.Params["txtlblRegisterTime"].ToString());
				}
				catch
				{
					Response.Write("<script language = 'javascript'>alert('注册日期无效！');</script>");
					return -1;
				}
			}
			if(int.Parse(this.ddlCustomerType.SelectedItem.Value)==2)
			{
				rCustomersDetail.nEntityTypeID=2;
				rCustomersDetail.sIncorporatorSex = this.ddlCustomerSex.SelectedItem.Text;
				rCustomersDetail.sCompanyName=this.txtCustomerName.Text;
				rCustomersDetail.sPostalNo=this.txtEPostNo.Text;
				rCustomersDetail.nIncorporatorNationalID=int.Parse(this.Request.Params["ddlIncorporatorNational"].ToString());
				rCustomersDetail.sNameSpell=this.txtNameSpell_com.Text;
				rCustomersDetail.sRegisteredAddress=this.ddlRegisteredAddress_Com.SelectedItem.Text;
				rCustomersDetail.nRegisteredAddressID=int.Parse(this.ddlRegisteredAddress_Com.SelectedItem.Value);
				rCustomersDetail.sFirstTelephone=this.txtFirstPhone.Text;
				try
				{
					rCustomersDetail.dtRegisteredTime = System.DateTime.Parse(this.Request.Params["txtlblRegisterTime_com"].ToString());
				}
				catch
				{
					Response.Write("<script language = 'javascript'>alert('注册日期无效！');</script>");
					return -1;
				}
				rCustomersDetail.sIncorporator=this.txtIncorporator_com.Text;
				rCustomersDetail.sBusinessLicenseNo=this.txtBusinessLicenseNo_com.Text;
				rCustomersDetail.sMobile=this.txtMobile_com.Text;
				rCustomersDetail.sAddress=this.txtAddress.Text;
			}

			// Session must hold nCompanyID, nUserID, nProjectID and sOperatorCode; a missing key
			// throws here.
			OperatorDetail rOperatorDetail=new OperatorDetail();
			rOperatorDetail.nCompanyID=int.Parse(this.Session["nCompanyID"].ToString());
			rOperatorDetail.nOperatorID=int.Parse(this.Session["nUserID"].ToString());
			rOperatorDetail.nProjectID=int.Parse(this.Session["nProjectID"].ToString());
			rOperatorDetail.sOperatorCode=this.Session["sOperatorCode"].ToString();
			rOperatorDetail.dtOperatorDate=System.DateTime.Now.Date;

			// Update path, taken when editing an existing customer.
			if(int.Parse(this.txtEditType.Text)==1)
			{
				rCustomersDetail.nOperatorID = int.Parse(this.ddlOperator.SelectedItem.Value.ToString());
				nRet = new CALDETEC.BusinessRules.CustomerMng().nUpdateCustomer(rCustomersDetail, rOperatorDetail);
			}

			// The insert path stamps the current project and nDevelopTypeID 3. It then looks for a
			// customer in the project with the same certificate number, name and entity type.
			// Single quotes are doubled inside the literal values.
			if(int.Parse(this.txtEditType.Text)==0)
			{
                rCustomersDetail.nProjectID = this.nGetProjectID();
				rCustomersDetail.nDevelopTypeID = 3;
                string[] sColumn = { "nCustomerID" };
                string[] sParamName = { "nProjectID","sCertificateNo", "sName", "nEntityTypeID" };
                string[] sSQLExpress = { "=" + rCustomersDetail.nProjectID, "='" + rCustomersDetail.sCertificateNo.Replace("'", "''") + "'", "='" + rCustomersDetail.sName.Replace("'", "''") + "'", "=" + rCustomersDetail.nEntityTypeID };
                CALDETEC.DataAccess.CustomersDB rCustomersDB = new CALDETEC.DataAccess.CustomersDB();
                CALDETEC.Common.Data.CustomersDetail[] rCustomersDetailarry = rCustomersDB.rGetAllCustomerInfo(sColumn, sParamName, sSQLExpress);
                // A duplicate blocks the insert only when the certificate number is not blank, so
                // two customers with the same name and an empty certificate number are both
                // inserted. When blocked, nRet stays 0 and only an alert is written.
                if (rCustomersDetailarry != null&&rCustomersDetail.sCertificateNo.Trim()!="")
                {
                    Response.Write("<script language= javascript>alert('对不起，已有客户名称、证件号码完全一致的客户！');</script>");
                }
                else
                    nRet = new CALDETEC.BusinessRules.CustomerMng().nInsertCustomer(rCustomersDetail, rOperatorDetail);
			}

			// Both paths leave the form in edit mode, so the next save updates the selected grid
			// row.
			this.txtEditType.Text="1";
			return nRet;

		}

		/// <summary>
		/// Searches with a LIKE '%text%' pattern on sNameSpell when the first radio option is
		/// chosen and on sName otherwise. Results are limited to available customers of the
		/// session's project, user and role. Empty search text becomes '%%' and matches every name.
		/// </summary>
		private void DisplayCustomerNameList(string sSearchTxt)
		{
			string [] sQueryContent={"nCustomerID","sName","sFirstTelephone","sCertificateNo"};
			string [] sParamName=new string[5];
			string [] sParamValue=new string[5];
			if(this.rblCustomerName.SelectedIndex==0)
				sParamName[0]="sNameSpell";
			else
				sParamName[0]="sName";
			sParamName[1]="nAvailableStatus";
			sParamName[2]="nProjectID";
			sParamName[3]="nOperatorID";
			sParamName[4]="nRoleID";

			sSearchTxt="'%"+sSearchTxt.Replace("'", "''")+"%'";
			sParamValue[0]="like "+sSearchTxt;
			sParamValue[1]="=1";
			sParamValue[2]="="+this.Session["nProjectID"].ToString();
			sParamValue[3]="="+this.Session["nUserID"].ToString();
			sParamValue[4]="="+this.Session["nRoleID"].ToString();
			CALDETEC.Common.Data.CustomersDetail[] rCustomersDetail = new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(sQueryContent, sParamName, sParamValue);
			DataTable rDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rCustomersDetail,typeof(CALDETEC.Common.Data.CustomersDetail));
			
			if(rCustomersDetail != null)
			{
				this.dgdCustomer.AllowPaging = true;

				// The page count rounds up: 23 rows with a page size of 10 gives 3 pages. A
				// current page beyond the last resets to 0, because DataBind throws on an
				// out-of-range page index.
				int nRowCount = rDataTable.Rows.Count;
				int nPageCount;
				int pageSize = dgdCustomer.PageSize;

				if (nRowCount % pageSize == 0)
					nPageCount = nRowCount / pageSize;
				else
					nPageCount = nRowCount / pageSize + 1;

				if (nPageCount <= dgdCustomer.CurrentPageIndex || dgdCustomer.CurrentPageIndex < 0)
					dgdCustomer.CurrentPageIndex = 0;
	
				// Keeps a valid selection so ImageButton1_Click always has a SelectedItem.
				if (dgdCustomer.SelectedIndex == -1 || dgdCustomer.SelectedIndex >= nRowCount)
					dgdCustomer.SelectedIndex=0;

				
			}
			else
			{
				// No results bind one placeholder row with id 0 and paging off. Choosing it loads
				// a blank form and adds no buyer, because DisplaySelectCustomerName skips ids that
				// are not above zero.
				rDataTable.Clear();
				DataRow dr = rDataTable.NewRow();
				dr["nCustomerID"] = "0";
				dr["sName"] = "没有客户资料";
				dr["sMobile"] = "";
				dr["sIDCard"] = "";
				rDataTable.Rows.InsertAt(dr, 0);
				this.dgdCustomer.AllowPaging = false;
				dgdCustomer.SelectedIndex=0;
			}

			this.dgdCustomer.DataSource = rDataTable;
			this.dgdCustomer.DataBind();
		}

		/// <summary>
		/// Lists the project's payment templates for product type 1, then the company's currencies
		/// with the local currency preselected. With no template it writes an alert and leaves the
		/// currency list untouched. Code that reads ddlPaymentMethod.SelectedItem must therefore
		/// check the item count.
		/// </summary>
		private void GetPaymentTypeAndCurrency()
		{
			int nProjectID = this.nGetProjectID();
			int nCompanyID = this.nGetCompanyID();

			string[] pColumnList = new string[1];
			string[] pParamName = new string[2];
			string[] pParamValue = new string[2];
			
			pColumnList[0] = "*";
			pParamName[0] = "nProjectID";
			pParamName[1] = "nProductType";
			pParamValue[0] = " = " + nProjectID.ToString();
			pParamValue[1] = " = 1 ";
			PaymentTemplateDetail[] rPaymentTemplateDetail = new CALDETEC.DataAccess.PaymentTemplateDB().GetPaymentTemplateInfo(pColumnList, pParamName, pParamValue);
			ddlPaymentMethod.Items.Clear();
			if(rPaymentTemplateDetail == null)
			{
				Response.Write("<script language = 'javascript'>alert('无有效的付款方案，不可认购房间！');</script>");
			}
			else 
			{
				for(int i = 0; i < rPaymentTemplateDetail.Length; i++)
					ddlPaymentMethod.Items.Add( new ListItem(rPaymentTemplateDetail[i].sTemplateName, rPaymentTemplateDetail[i].nTemplateID.ToString()));
				
				// Stays 0 when the local currency code matches no item, so the first currency is
				// chosen.
				int iSelectedIndex = 0;
				CALDETEC.Common.Data.CurrencySystemsDetail[] prry=new CALDETEC.DataAccess.CurrencySystemsDB().GetCurrencySystemsInfo("*","nCompanyID","="+nCompanyID.ToString());
				ddlCurrencySystem.Items.Clear();
				string sLocalCurrencyCode = new CALDETEC.DataAccess.CurrencySystemsDB().sGetLocalCurrencyCode(this.nGetCompanyID());
				for(int i = 0; i < prry.Length; i++)
				{
					ddlCurrencySystem.Items.Add( new ListItem(prry[i].sCurrencySystemCode, prry[i].sCurrencySystemCode));
					if(sLocalCurrencyCode == prry[i].sCurrencySystemCode)
						iSelectedIndex = i;
				}
				this.ddlCurrencySystem.SelectedIndex = iSelectedIndex;
			}
		}

		/// <summary>
		/// Recomputes the whole opening price for template nTemplateID, in this order: discount,
		/// mortgage ratio, template type and control visibility, sale area, unit price and total,
		/// then the mortgage split. It reads the house labels, dgdH2C and ddlSaleAreaType, so those
		/// must be filled first.
		/// </summary>
		private void DisplayPaymentTypeData(int nTemplateID)
		{
			CALDETEC.Common.Data.PaymentTemplateDetail rPaymentTemplateDetail = new CALDETEC.DataAccess.PaymentTemplateDB().GetPaymentTemplateInfo(nTemplateID);

			decimal dlDiscount = 0;
			// Runs only with at least one buyer. The stored expression for this house, first buyer
			// and template gives the discount. The template's bank take ratio becomes the mortgage
			// percent, so 0.7 shows "70.00".
			if(this.dgdH2C.Items.Count>0)
			{
				this.txtDiscountExpression.Text = new CALDETEC.DataAccess.SaleDiscountDB().sGetDiscountExpression(int.Parse(this.txtHouseID.Text),int.Parse(this.dgdH2C.Items[0].Cells[0].Text),nTemplateID);
				dlDiscount = dlGetDiscountByExpression(this.txtDiscountExpression.Text);
				
				this.txtMortgagePercent.Text=(rPaymentTemplateDetail.dlBankTakeRatio*100).ToString("n2");
			}

			this.txtTemplateTypeID.Text = rPaymentTemplateDetail.nTemplateTypeID.ToString();
			//按揭款方式
			if(this.txtTemplateTypeID.Text == "1")
			{
				this.txtMortgagePercent.Enabled=false;
				this.txtMortgage.Enabled=false;
				this.lblMortgage.Text="余款";
				this.lblTakeBank.Visible=false;
				this.lblTakePeriod.Visible=false;
				this.lblMorgageBar.Visible=false;
				this.txtTakePeriod.Visible=false;
				this.txtMortagageBankDetail.Visible=false;
				this.txtMortagageBar.Visible=false;
				this.ddlTakeBank.Visible=false;
				this.ibtMortagageDetail.Visible=false;
			}
			else
			{
				this.txtMortgagePercent.Enabled=true;
				this.txtMortgage.Enabled=true;
				this.lblMortgage.Text="按揭款";
				this.lblTakeBank.Visible=true;
				this.lblTakePeriod.Visible=true;
				this.lblMorgageBar.Visible=true;
				this.txtTakePeriod.Visible=true;
				this.txtMortagageBankDetail.Visible=true;
				this.txtMortagageBar.Visible=true;
				this.ddlTakeBank.Visible=true;
				this.ibtMortagageDetail.Visible=true;
			}

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "销售指引（页面层）", "BigSubscribe/DisplayPaymentTypeData() ", "dlDiscount = " + dlDiscount.ToString());
			// A zero discount, as when dgdH2C is empty, becomes 1 and then shows "100.00". Worked
			// through: expression "95X98" gives 93.1 from dlGetDiscountByExpression, which is
			// above 10 and shows "93.10".
			if(dlDiscount == 0)
				rPaymentTemplateDetail.dlDiscount = 1;
			else
				rPaymentTemplateDetail.dlDiscount = dlDiscount;
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "销售指引（页面层）", "BigSubscribe/DisplayPaymentTypeData() ", "rPaymentTemplateDetail.dlDiscount = " + rPaymentTemplateDetail.dlDiscount.ToString());
			if(rPaymentTemplateDetail.dlDiscount > 0)
			{
				if(rPaymentTemplateDetail.dlDiscount > 10)
					this.txtDiscount.Text = rPaymentTemplateDetail.dlDiscount.ToString("n2");
				else if(rPaymentTemplateDetail.dlDiscount > 1)
					this.txtDiscount.Text = (rPaymentTemplateDetail.dlDiscount*10).ToString("n2");
				else if(rPaymentTemplateDetail.dlDiscount > 0)
					this.txtDiscount.Text = (rPaymentTemplateDetail.dlDiscount*100).ToString("n2");
			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "销售指引（页面层）", "BigSubscribe/DisplayPaymentTypeData() ", "txtDiscount.Text = " + txtDiscount.Text);
			string sLocalCurrencyCode = new CALDETEC.DataAccess.CurrencySystemsDB().sGetLocalCurrencyCode(this.nGetCompanyID());
			decimal dlExchangeRateValue = new CALDETEC.DataAccess.CurrencySystemsDB().dlExchangeRateTransfer(sLocalCurrencyCode, this.ddlCurrencySystem.SelectedItem.Value, this.nGetCompanyID());
			decimal dlUnitPrice = decimal.Parse(txtUnitPrice.Text) * dlExchangeRateValue;

			// Type 1 uses the finished build area when it is positive, else the build area; type 2
			// does the same with the use areas; both lock the box. Type 3 keeps a typed agreed
			// area, turns blank into "0" and unlocks the box.
			switch(this.ddlSaleAreaType.SelectedItem.Value)
			{
				case "1":
					this.lblSaleArea.Text = "销售面积";
					if(decimal.Parse(this.txtFBuildArea.Text) > 0)
						this.txtSaleArea.Text = this.txtFBuildArea.Text;
					else
						this.txtSaleArea.Text = this.txtBuildArea.Text;
					this.txtSaleArea.Enabled = false;
					break;

				case "2":
					this.lblSaleArea.Text = "套内面积";
					if(decimal.Parse(this.txtFUseArea.Text) > 0)
						this.txtSaleArea.Text = this.txtFUseArea.Text;
					else
						this.txtSaleArea.Text = this.txtUseArea.Text;
					this.txtSaleArea.Enabled = false;
					break;

				case "3":
					this.lblSaleArea.Text = "协议面积";
					if(this.txtSaleArea.Text.Trim() == "")
						this.txtSaleArea.Text = "0";
					this.txtSaleArea.Enabled = true;
					break;
			}

			// The total comes from the list total and the expression, and the unit price is total
			// over area. A total of 1,000,000 with "95X98" and an area of 100 gives 931,000 and
			// 9,310. A zero area gives a zero unit price instead of dividing.
			decimal dlArea = decimal.Parse(txtSaleArea.Text);
			decimal dlExpressionValue=dlGetSaleAmountByExpression();
			decimal dlUnitPriceValue=(dlArea == 0) ? 0 : dlExpressionValue/dlArea;

			int nHouseID=int.Parse(this.txtHouseID.Text);
			CALDETEC.Common.Data.HousesDetail rHousesDetail = new CALDETEC.DataAccess.HousesDB().GetHousesInfo(nHouseID);
			// Applies the project's rounding rules. The unit price uses nUnitRoundTypeID with the
			// absolute nUnitRoundDigit, held in nRoundDigit. The total uses nRoundTypeID with the
			// absolute nRoundDigit, held in UnitRoundDigit. Without a house record the boxes keep
			// their old values.
			if(rHousesDetail!=null)
			{
				int nProjectID=rHousesDetail.nProjectID;
				CALDETEC.Common.Data.RealtyProjectsDetail rRealtyProjectsDetail = new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
				int UnitRoundDigit=rRealtyProjectsDetail.nRoundDigit;
				if(rRealtyProjectsDetail.nRoundDigit<=0)
					UnitRoundDigit=rRealtyProjectsDetail.nRoundDigit*-1;
				int nRoundDigit=rRealtyProjectsDetail.nUnitRoundDigit;
				if(rRealtyProjectsDetail.nUnitRoundDigit<=0)
					nRoundDigit=rRealtyProjectsDetail.nUnitRoundDigit*-1;
				int RoundTypeID=rRealtyProjectsDetail.nUnitRoundTypeID;
				this.txtSaleUnitPrice.Text=new CALDETEC.Web.Toolkit.CheckData().ChangeRoundType(dlUnitPriceValue,RoundTypeID,nRoundDigit).ToString();
				this.txtSaleTotalPrices.Text=new CALDETEC.Web.Toolkit.CheckData().ChangeRoundType(dlExpressionValue,rRealtyProjectsDetail.nRoundTypeID,UnitRoundDigit).ToString();
				// The copy keeps the rounded total before the preferential amount comes off, so
				// later edits can recompute from it.
				this.txtSaleTotalPriceCopy.Text=this.txtSaleTotalPrices.Text;
				decimal nSaleTotalPrices=decimal.Parse(this.txtSaleTotalPriceCopy.Text)-decimal.Parse(this.txtPreferentialPrice.Text);
				this.txtSaleTotalPrices.Text=nSaleTotalPrices.ToString();
			}




			GetMortgageMony();
		}

		/// <summary>
		/// Rebuilds dgdH2C from its own rendered cells, reading columns 0, 1, 3, 4 and 5, and
		/// appends customer nCustomerID when it is above zero. It then loads the first row into the
		/// form. Passing 0 only rebinds the grid, and a newly added customer reaches the form only
		/// if it is the first row.
		/// </summary>
		private void DisplaySelectCustomerName(int nCustomerID)
		{
			DataTable rDataTable = new DataTable();
			DataRow dr = null;
			CALDETEC.Common.Data.CustomersDetail rCustomersDetail = null;
			rDataTable.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
			rDataTable.Columns.Add(new DataColumn("sName", typeof(string)));
			rDataTable.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
			rDataTable.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
			rDataTable.Columns.Add(new DataColumn("nOperatorID", typeof(int)));
			for(int i = 0; i < this.dgdH2C.Items.Count; i++)
			{
				dr = rDataTable.NewRow();
				dr["nCustomerID"] = this.dgdH2C.Items[i].Cells[0].Text;
				dr["sName"] = this.dgdH2C.Items[i].Cells[1].Text;
				dr["sFirstTelephone"] = this.dgdH2C.Items[i].Cells[3].Text;
				dr["sRegisteredAddress"] = this.dgdH2C.Items[i].Cells[4].Text;
				dr["nOperatorID"] = this.dgdH2C.Items[i].Cells[5].Text;
				rDataTable.Rows.InsertAt(dr, i);
			}
			if(nCustomerID > 0)
			{
				rCustomersDetail = new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);
				dr = rDataTable.NewRow();
				dr["nCustomerID"] = nCustomerID.ToString();
				dr["sName"] = rCustomersDetail.sName;
				dr["sFirstTelephone"] = rCustomersDetail.sFirstTelephone;
				dr["sRegisteredAddress"] = rCustomersDetail.sRegisteredAddress;
				dr["nOperatorID"] = rCustomersDetail.nOperatorID;
				rDataTable.Rows.InsertAt(dr, rDataTable.Rows.Count);
			}
			this.dgdH2C.DataSource = rDataTable;
			this.dgdH2C.DataBind();
			
			if(this.dgdH2C.Items.Count > 0)
			{
				this.dgdH2C.SelectedIndex = 0;
				GetCustomerInfo(int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text));
			}

		}

		/// <summary>
		/// Same rebuild as DisplaySelectCustomerName, but drops the row at Index. InsertAt with a
		/// position past the end appends, so skipping one index keeps the other rows in order. With
		/// no rows left, GetCustomerInfo(0) blanks the form.
		/// </summary>
		private void RemoveSelectCustomerName(int Index)
		{
			DataTable rDataTable = new DataTable();
			DataRow dr = null;
			rDataTable.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
			rDataTable.Columns.Add(new DataColumn("sName", typeof(string)));
			rDataTable.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
			rDataTable.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
			rDataTable.Columns.Add(new DataColumn("nOperatorID", typeof(int)));
			for(int i = 0; i < this.dgdH2C.Items.Count; i++)
			{
				if(i != Index)
				{
					dr = rDataTable.NewRow();
					dr["nCustomerID"] = this.dgdH2C.Items[i].Cells[0].Text;
					dr["sName"] = this.dgdH2C.Items[i].Cells[1].Text;
					dr["sFirstTelephone"] = this.dgdH2C.Items[i].Cells[3].Text;
					dr["sRegisteredAddress"] = this.dgdH2C.Items[i].Cells[4].Text;
					dr["nOperatorID"] = this.dgdH2C.Items[i].Cells[5].Text;
					rDataTable.Rows.InsertAt(dr, i);
				}
			}
			this.dgdH2C.DataSource = rDataTable;
			this.dgdH2C.DataBind();

			if(this.dgdH2C.Items.Count > 0)
			{
				this.dgdH2C.SelectedIndex = 0;
				int nCustomerID = 0;

				nCustomerID = int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text);
				GetCustomerInfo(nCustomerID);
			}
			else
				GetCustomerInfo(0);

		}

		/// <summary>
		/// Opens the search panel listing every customer in scope (empty search text), hides the
		/// contract and customer panels and clears txtScript.
		/// </summary>
		private void ibtSelectCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.txtEditType.Text="1";
			DisplayCustomerNameList("");
			this.pnlCustomer.Visible=true;
			this.pnlContractData.Visible=false;
			this.pnlCustomer.Style.Add("Top", "0");

			this.dgdCustomer.Visible = true;
			this.pnlCustomerData.Visible=false;
			this.txtScript.Text="";
		}

		private void ibtCancelSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlCustomer.Visible=false;
			this.pnlCustomerData.Visible=true;

			step(1);
		}

		/// <summary>
		/// Confirms the customer picked in dgdCustomer and adds them to dgdH2C, then recomputes the
		/// price, since the discount expression depends on the first buyer.
		/// DisplaySelectCustomerName must run before DisplayPaymentTypeData, which reads that first
		/// row.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//重新折扣并计算总房款And按揭成数是否入错=
			this.pnlCustomer.Visible=false;
			this.pnlCustomerData.Visible=true;

			step(1);
			int nCustomerID = 0;
			nCustomerID = int.Parse(this.dgdCustomer.SelectedItem.Cells[0].Text);
			GetCustomerInfo(nCustomerID);
			DisplaySelectCustomerName(nCustomerID);
			DisplayPaymentTypeData(int.Parse(this.ddlPaymentMethod.SelectedItem.Value));
			this.pnlContractData.Visible=true;
			SetUsersList();
		}

		/// <summary>
		/// Removes a row only when one is selected; its SelectedIndex is passed as the row to drop.
		/// </summary>
		private void ibtRemoveCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if ((this.dgdH2C.Items.Count > 0) && (this.dgdH2C.SelectedItem != null))
				RemoveSelectCustomerName(this.dgdH2C.SelectedIndex);
		}

		/// <summary>
		/// Clicking a buyer row loads that customer and switches the form to edit mode.
		/// </summary>
		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nCustomerID = 0;
			nCustomerID = int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text);

			GetCustomerInfo(nCustomerID);
			this.txtEditType.Text="1";
			this.ibtSaveCustomerData.Visible = true;
		}

		/// <summary>
		/// Adds no row. It refreshes the grid, which loads the first buyer into the form, so the
		/// clearing must come after that. Edit mode 0 makes the next save an insert.
		/// </summary>
		private void ibtNewCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			this.txtEditType.Text = "0";
			DisplaySelectCustomerName(0);
			vCleanCustomerInfo();
			this.ddlOperator.Enabled=true;
			this.ddlUsers.Enabled=true;
			this.ddlCustomerType.Enabled=true;
		}

		/// <summary>
		/// For a non-zero contract, loads its buyers from House2Customer rows and its saved terms
		/// into the pricing controls. For zero it binds an empty table, which clears dgdH2C. The
		/// first buyer is loaded into the form at the end.
		/// </summary>
		private void DisplayData(int nContractID)
		{
			string[] sQueryContent={"*"};
			string[] sParamName={"nContractID"};
			string[] sParamValue={"="+nContractID};
			DataTable rDataTable = new DataTable();
			DataRow dr = null;
			CALDETEC.Common.Data.CustomersDetail rCustomersDetail = null;
			rDataTable.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
			rDataTable.Columns.Add(new DataColumn("sName", typeof(string)));
			rDataTable.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
			rDataTable.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
			rDataTable.Columns.Add(new DataColumn("nOperatorID", typeof(int)));
			
			if(nContractID != 0)
			{
				CALDETEC.Common.Data.House2CustomerDetail[] rcHouse2CustomerDetail=new CALDETEC.DataAccess.House2CustomerDB().GetHouse2CustomerInfo(sQueryContent, sParamName, sParamValue);
				// With no buyer links it logs and returns before binding, so dgdH2C keeps its
				// previous rows and no contract terms are loaded.
				if(rcHouse2CustomerDetail == null)
				{
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "认购房间(查询H2C 资料不存在)", "DisplayH2C", "sQueryContent=" + sQueryContent + ", sParamName=" + sParamName + ", sParamValue=" + sParamValue);
					return ;
				}

				for (int i = 0; i < rcHouse2CustomerDetail.Length; i++)
				{
					dr = rDataTable.NewRow();
					dr["nCustomerID"]=rcHouse2CustomerDetail[i].nCustomerID;
					rCustomersDetail = new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(rcHouse2CustomerDetail[i].nCustomerID);
					dr["sName"] = rCustomersDetail.sName;
					dr["sFirstTelephone"] = rCustomersDetail.sFirstTelephone;
					dr["sRegisteredAddress"] = rCustomersDetail.sRegisteredAddress;
					dr["nOperatorID"] = rCustomersDetail.nOperatorID;

					rDataTable.Rows.InsertAt(dr, i);
				}
				CALDETEC.Common.Data.ContractsDetail rContractsDetail = new CALDETEC.DataAccess.ContractsDB().GetContractsInfo(int.Parse(this.txtContractID.Text));
				// The saved discount is a fraction, so 0.95 shows as "95.00".
				this.txtDiscount.Text=(rContractsDetail.dlDiscount*100).ToString();
				
				this.txtTakePeriod.Text=rContractsDetail.nTakePeriodNo.ToString();
				this.txtMortagageBankDetail.Text=rContractsDetail.sMortagageBankDeTail;
				this.txtMortagageBar.Text=rContractsDetail.sMortagageBar;
				ddlSelected(this.ddlTakeBank,rContractsDetail.nTakeBankID.ToString());

				int nHouseID=int.Parse(this.txtHouseID.Text);
				CALDETEC.Common.Data.HousesDetail rHousesDetail = new CALDETEC.DataAccess.HousesDB().GetHousesInfo(nHouseID);
				if(rHousesDetail!=null)
				{
					int nProjectID=rHousesDetail.nProjectID;
					CALDETEC.Common.Data.RealtyProjectsDetail rRealtyProjectsDetail = new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
					int nRoundDigit=rRealtyProjectsDetail.nRoundDigit;
					if(rRealtyProjectsDetail.nRoundDigit<=0)
						nRoundDigit=rRealtyProjectsDetail.nRoundDigit*-1;
					// Only the total is re-rounded with the project rule; the unit price is shown
					// as stored.
					this.txtSaleTotalPrices.Text=new CALDETEC.Web.Toolkit.CheckData().ChangeRoundType(rContractsDetail.dlSaleTotalPrices,rRealtyProjectsDetail.nRoundTypeID,nRoundDigit).ToString();
					this.txtSaleTotalPriceCopy.Text=this.txtSaleTotalPrices.Text;
				}
				this.txtSaleUnitPrice.Text= rContractsDetail.dlSaleUnitPrice.ToString();
				this.txtSalesTime.Text=rContractsDetail.dtSalesTime.ToString("d");
				for(int i = 0; i < this.ddlPaymentMethod.Items.Count; i++)
				{
					if(int.Parse(this.ddlPaymentMethod.Items[i].Value) == rContractsDetail.nPaymentTemplateID)
					{
						this.ddlPaymentMethod.SelectedIndex = i;
						break;
					}
				}

				for(int i = 0; i < this.ddlCurrencySystem.Items.Count; i++)
				{
					if(this.ddlCurrencySystem.Items[i].Value == rContractsDetail.sCurrencySystemCode)
					{
						this.ddlCurrencySystem.SelectedIndex = i;
						break;
					}
				}
				this.SetUsersList();
			}

			this.dgdH2C.DataSource = rDataTable;
			this.dgdH2C.DataBind();
			
			if(this.dgdH2C.Items.Count > 0)
				GetCustomerInfo(int.Parse(this.dgdH2C.Items[0].Cells[0].Text));
		}

		/// <summary>
		/// Builds a contract from the form, inserts it, links every buyer in dgdH2C through
		/// House2Customer and ContractCustomerExtends rows, then creates the payment schedule.
		/// Returns the new contract id, or the first negative result. A failure part way leaves the
		/// rows already written in place.
		/// </summary>
		private int SaveContractAndH2C()
		{
			int nRet = 0;
			
			string sCustomerName="";
			// Buyer names are joined with commas in grid order, such as "A,B", and saved as
			// sCustomerName.
			if(this.dgdH2C.Items.Count>0)
				sCustomerName=this.dgdH2C.Items[0].Cells[1].Text.ToString();
			for(int i=1;i<this.dgdH2C.Items.Count;i++)
				sCustomerName+=","+this.dgdH2C.Items[i].Cells[1].Text;

			//清理认购信息
			if(int.Parse(this.txtContractID.Text) != 0)
				nRet = new CALDETEC.DataAccess.ProcessDB().nBackProcess(int.Parse(txtContractID.Text), 1);

			CALDETEC.Common.Data.ContractsDetail rContractsDetail = new CALDETEC.Common.Data.ContractsDetail();
			rContractsDetail.dlBuildArea = decimal.Parse(this.txtBuildArea.Text);
			// Converts the percent back to a fraction, so "95.00" becomes 0.95.
			rContractsDetail.dlDiscount = decimal.Parse(this.txtDiscount.Text) / 100;
			rContractsDetail.dlGardenArea = decimal.Parse(this.txtGardenArea.Text);
			rContractsDetail.dlHouseAmount = decimal.Parse(this.txtSaleTotalPrices.Text);
			rContractsDetail.dlPublicArea = decimal.Parse(this.txtPublicArea.Text);
			rContractsDetail.dlSaleTotalPrices = decimal.Parse(this.txtSaleTotalPrices.Text);
			rContractsDetail.dlSaleUnitPrice = decimal.Parse(this.txtSaleUnitPrice.Text);
			rContractsDetail.dlBargainArea=decimal.Parse(this.txtSaleArea.Text);
			rContractsDetail.nAreaType=int.Parse(this.ddlSaleAreaType.SelectedItem.Value);		
			rContractsDetail.dlTakeRatio = decimal.Parse(this.txtMortgagePercent.Text)/100;
			// A take ratio of 0.7 gives a first pay ratio of 30. Without a take ratio it is first
			// pay over total as a truncated percentage, so 300,000 of 1,000,000 gives 30; a zero
			// total then throws DivideByZeroException.
			if(rContractsDetail.dlTakeRatio > 0)
				rContractsDetail.nFirstPayRatio = (int)((1 - rContractsDetail.dlTakeRatio) * 100);
			else
				rContractsDetail.nFirstPayRatio = (int)(decimal.Parse(this.txtFirstPay.Text) * 100 / rContractsDetail.dlHouseAmount);
			rContractsDetail.dlFirstMoney = decimal.Parse(this.txtFirstPay.Text);
			rContractsDetail.dlTotalPrices = decimal.Parse(this.txtSaleTotalPrices.Text);
			rContractsDetail.dlUnitPrice = decimal.Parse(this.txtUnitPrice.Text);
			rContractsDetail.dlUseArea = decimal.Parse(this.txtUseArea.Text);
			rContractsDetail.dtContractTime = System.DateTime.Parse(this.txtSalesTime.Text);
			rContractsDetail.dtSalesTime = System.DateTime.Parse(this.txtSalesTime.Text);
			rContractsDetail.nActivityStatus = 0;
			rContractsDetail.nHouseID = int.Parse(this.txtHouseID.Text);
			rContractsDetail.sHouseName = new CALDETEC.DataAccess.HousesDB().sGetHouseName(rContractsDetail.nHouseID);
			rContractsDetail.nPaymentTemplateID = int.Parse(this.ddlPaymentMethod.SelectedItem.Value);
			rContractsDetail.nProjectID = this.nGetProjectID();
			// Replaced below by the user chosen in ddlUsers, which must have a selection.
			rContractsDetail.nUserID = this.nGetUserID();
			rContractsDetail.sCurrencySystemCode = this.ddlCurrencySystem.SelectedItem.Value;
			rContractsDetail.sHouseType = this.txtHouseType.Text;
			rContractsDetail.sPaymentMethod = this.ddlPaymentMethod.SelectedItem.Text;
			//给预留字段赋值
			rContractsDetail.dlPreferentialPrice=decimal.Parse(this.txtPreferentialPrice.Text);
			rContractsDetail.nUserID=int.Parse(this.ddlUsers.SelectedItem.Value);

			rContractsDetail.sCustomerName=sCustomerName;
			rContractsDetail.sDiscountExpression=this.txtDiscountExpression.Text;
			rContractsDetail.nBargainType=this.rblBargainType.SelectedIndex;
			// Bank, period and bar are saved only for template types 2 and 3, and the period only
			// if it parses as an integer.
			if(this.txtTemplateTypeID.Text == "2" || this.txtTemplateTypeID.Text == "3")
			{
				rContractsDetail.nTakeBankID=int.Parse(this.ddlTakeBank.SelectedItem.Value);
				rContractsDetail.sTakeBank=this.ddlTakeBank.SelectedItem.Text;
				rContractsDetail.sMortagageBankDeTail=this.txtMortagageBankDetail.Text;
				if(new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(txtTakePeriod.Text))
					rContractsDetail.nTakePeriodNo=int.Parse(this.txtTakePeriod.Text);
				rContractsDetail.sMortagageBar=this.txtMortagageBar.Text;
			}
			OperatorDetail rOperatorDetail = this.rOperatorDetail;
			// A positive result is the new contract id.
			nRet = new CALDETEC.BusinessRules.ContractsMng().nInsertContracts(rContractsDetail, rOperatorDetail);
			if(nRet < 0)
			{
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "认购房间(新增合同出错)", "SaveContractAndH2C", "返回值=" + nRet);
				return nRet;
			}
			//合同ID
			int nContractID = nRet;

			House2CustomerDetail rHouse2CustomerDetail = null;
			CALDETEC.Common.Data.ContractCustomerExtendsDetail rcContractCustomerExtendsDetail=null;
			int ret = 0;
			// Each buyer gets a House2Customer row and a ContractCustomerExtends row. The first
			// negative result is logged and returned.
			for(int i = 0; i < this.dgdH2C.Items.Count; i++)
			{
				//保存H2C数据
				rHouse2CustomerDetail = new House2CustomerDetail();
				rHouse2CustomerDetail.dtCreateTime = System.DateTime.Today;
				rHouse2CustomerDetail.dtUpdateTime = System.DateTime.Today;
				rHouse2CustomerDetail.nActivityStatus = 1;
				rHouse2CustomerDetail.nContractID = nContractID;
				rHouse2CustomerDetail.nCustomerID = int.Parse(this.dgdH2C.Items[i].Cells[0].Text.ToString());
				rHouse2CustomerDetail.nHouseID = int.Parse(this.txtHouseID.Text);
				rHouse2CustomerDetail.nProjectID = this.nGetProjectID();
				ret = new CALDETEC.BusinessRules.House2CustomerMng().nInsertHouse2Customer(rHouse2CustomerDetail, rOperatorDetail);
				
				if(ret < 0)
				{
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "认购房间(新增H2C出错)", "House2CustomerMng().nInsertHouse2Customer", "返回值=" + ret);
					return ret;
				}
				rcContractCustomerExtendsDetail=new CALDETEC.Common.Data.ContractCustomerExtendsDetail();
				rcContractCustomerExtendsDetail.nContractID=nContractID;
				rcContractCustomerExtendsDetail.nCustomerID=int.Parse(this.dgdH2C.Items[i].Cells[0].Text.ToString());
				ret = new CALDETEC.DataAccess.ContractCustomerExtendsDB().nInsertContractCustomerExtends(rcContractCustomerExtendsDetail);
				if(ret < 0)
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "认购房间(新增合同对客户表记录出错)", "nInsertContractCustomerExtends", "返回值=" + ret);
					return ret;
				}
			}

			//认购时，进程
			ProcessAmountDetail rProcessAmountDetail = new ProcessAmountDetail();
			// The schedule is generated for the full total from today's date, with the mortgage
			// percent as a fraction, so 70 becomes 0.7.
			rProcessAmountDetail.dlHavePaidMoney = 0;
			rProcessAmountDetail.dlPayMoney = decimal.Parse(this.txtSaleTotalPrices.Text);
			rProcessAmountDetail.nPaymentTemplateID = rContractsDetail.nPaymentTemplateID;
			rProcessAmountDetail.sCurrencySystem = rContractsDetail.sCurrencySystemCode;
			decimal nPercent = decimal.Parse(this.txtMortgagePercent.Text)/100;
			decimal dlTotalprice=new CALDETEC.BusinessRules.ProcessMng().nCreateProcessTemplate(rProcessAmountDetail, nContractID, System.DateTime.Today, nPercent);
			
			return nContractID;
		}

		/// <summary>
		/// Requires at least one buyer, then saves and moves to the schedule layout.
		/// lbtAdjuestProcess_Click also calls this with null arguments, which this handler never
		/// reads.
		/// </summary>
		private void ibtOK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dgdH2C.Items.Count == 0)
			{
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
				return;
			}

			int nRet = SaveContractAndH2C();
			// The result is stored before it is checked, so a failure leaves the negative code in
			// txtContractID.
			txtContractID.Text = nRet.ToString();

			if(nRet < 0)
			{
				Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
				return;
			}

			step(3);
		}

		/// <summary>
		/// Parses txtDiscount, replacing unparsable text with "100". Only when ckbCacl is checked
		/// and the discount is positive does CheckData recompute unit price and total from the
		/// expression, after which the preferential amount comes off. GetMortgageMony always runs.
		/// </summary>
		private void vDiscountChanged()
		{
			decimal dlDiscount = 0;
			try
			{
				dlDiscount = decimal.Parse(this.txtDiscount.Text);
			}
			catch
			{
				this.txtDiscount.Text = "100";
				dlDiscount = 100;
			}

			if(ckbCacl.Checked && dlDiscount > 0)
			{
				int nRet = new CALDETEC.Web.Toolkit.CheckData().nCalculateTxTValueByExpression(this.txtSaleUnitPrice, this.txtSaleTotalPrices, this.txtDiscountExpression, this.txtSaleArea,  this.ddlCurrencySystem.SelectedItem.Value, decimal.Parse(this.txtTotalPrices.Text), 3,this.nGetCompanyID(), this.nGetProjectID());
				this.txtSaleTotalPriceCopy.Text=this.txtSaleTotalPrices.Text;
				decimal nSaleTotalPrices=decimal.Parse(this.txtSaleTotalPriceCopy.Text)-decimal.Parse(this.txtPreferentialPrice.Text);
				this.txtSaleTotalPrices.Text=nSaleTotalPrices.ToString();
			}

			GetMortgageMony();
		}

		private void txtDiscount_TextChanged(object sender, System.EventArgs e)
		{
			//选择折扣符后计算新的折扣价
			vDiscountChanged();
		}

		/// <summary>
		/// A typed unit price drives CheckData in mode 2 to recompute the total. The discount
		/// expression is then rebuilt to match the new price.
		/// </summary>
		private void txtSaleUnitPrice_TextChanged(object sender, System.EventArgs e)
		{
			if(ckbCacl.Checked)
			{
				int nRet = new CALDETEC.Web.Toolkit.CheckData().nCalculateTxTValue(this.txtSaleUnitPrice, this.txtSaleTotalPrices,
					this.txtDiscount, this.txtSaleArea, this.ddlCurrencySystem.SelectedItem.Value, decimal.Parse(this.txtTotalPrices.Text), 2,this.nGetCompanyID(), this.nGetProjectID());
				this.txtSaleTotalPriceCopy.Text=this.txtSaleTotalPrices.Text;
				decimal nSaleTotalPrices=decimal.Parse(this.txtSaleTotalPriceCopy.Text)-decimal.Parse(this.txtPreferentialPrice.Text);
				this.txtSaleTotalPrices.Text=nSaleTotalPrices.ToString();
			}

			GetMortgageMony();
			GetExpressionBySaleAmount();
		}

		/// <summary>
		/// Turns a hand-typed total into extra preferential amount. With the copy at 931,000 and
		/// 930,000 typed, 1,000 is added to txtPreferentialPrice. The copy moves to 930,000, so the
		/// next edit is measured from there.
		/// </summary>
		private void txtSaleTotalPrices_TextChanged(object sender, System.EventArgs e)
		{
			if(ckbCacl.Checked)
			{
				//计算优惠
				decimal dlPreferentialPrice = decimal.Parse(this.txtSaleTotalPriceCopy.Text) - decimal.Parse(this.txtSaleTotalPrices.Text);
				decimal dlProPreferentialPrice = dlPreferentialPrice + decimal.Parse(this.txtPreferentialPrice.Text);
				this.txtPreferentialPrice.Text=dlProPreferentialPrice.ToString();
				this.txtSaleTotalPriceCopy.Text=this.txtSaleTotalPrices.Text;
			}

			GetMortgageMony();
		}

		/// <summary>
		/// Resets the preferential amount first, so the template recompute starts from the full
		/// computed total. Clearing txtDiscountStatus makes the next expression popup open without
		/// the update flag.
		/// </summary>
		private void ddlPaymentMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.txtPreferentialPrice.Text="0";
			if(this.ddlPaymentMethod.Items.Count > 0)
				DisplayPaymentTypeData(int.Parse(this.ddlPaymentMethod.SelectedItem.Value));

			GetMortgageMony();
			this.txtDiscountStatus.Text="";
		}

		/// <summary>
		/// Submits status 1 for this user's lock on the house, then leaves for the wait page.
		/// ibtCancel_Unload, which acts on any redirect, submits the same record as well.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CALDETEC.Common.Data.ProductLockDetail rProductLockDetail = new CALDETEC.Common.Data.ProductLockDetail();
			rProductLockDetail.nLockStatus = 1;
			rProductLockDetail.nLockUserID = this.nUserID;
			rProductLockDetail.nProductID = int.Parse(this.txtHouseID.Text);
			rProductLockDetail.nProductType = 1;
			rProductLockDetail.sLockReason = "签定认购须知";
			int nRet = new CALDETEC.BusinessRules.ProcessMng().nUnLockProduct(rProductLockDetail);
			Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+ txtHouseID.Text);
			//解除锁定
		}

		/// <summary>
		/// In insert mode, the new id from SaveCustomerData is appended to the buyers only when it
		/// is above zero. In edit mode the selected buyer is updated and the grid rebinds. Any
		/// exception, such as no selected row or unparsable input, is logged and shown as an alert.
		/// </summary>
		private void ibtSaveCustomerData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				if(int.Parse(this.txtEditType.Text) == 0)
				{
					int nNewCustomerID = SaveCustomerData(0);
					DisplaySelectCustomerName(nNewCustomerID);
				}
				else
				{
					SaveCustomerData(int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text));
					DisplaySelectCustomerName(0);
				}
			}
			catch(Exception ec)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "销售指引（页面层）", "BigSubscribe/ibtSaveCustomerData_Click() ", ec.Message);//代码错
				Response.Write("<script language = 'javascript'>alert('保存客户信息失败！请先点击新客户按钮！');</script>");
			}
		}

		private void lbtCustomer_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Each toggle flips one panel and its header image, tan-08 when open and tan-07 when
		/// closed, matching the images step sets.
		/// </summary>
		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlHouseData.Visible = !this.pnlHouseData.Visible;
			if(this.pnlHouseData.Visible == true)
				this.ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
		}

		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlCustomerData.Visible = !this.pnlCustomerData.Visible;
			this.dgdH2C.Visible = this.pnlCustomerData.Visible;
			if(this.pnlCustomerData.Visible == true)
				this.ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
		}

		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlContractData.Visible = !this.pnlContractData.Visible;
			if(this.pnlContractData.Visible == true)
				this.ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
		}

		private void Imagebutton9_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlProcessData.Visible = !this.pnlProcessData.Visible;
			this.dgdSaleTempProcess.Visible = this.pnlProcessData.Visible;
			if(this.pnlProcessData.Visible == true)
				this.Imagebutton9.ImageUrl = "../../Images/tan-08.gif";
			else
				this.Imagebutton9.ImageUrl = "../../Images/tan-07.gif";

		}

		/// <summary>
		/// Sets one of four layouts: 0 closes all panels, 1 opens customer and contract, 2 opens
		/// contract only, 3 opens the schedule only. Layout 3 also reloads the schedule when a
		/// contract exists. Any other number changes no panel.
		/// </summary>
		private void step(int stepNo)
		{
			switch(stepNo)
			{
				case 0:
					//状态一： 客户楼盘资料隐藏 认购资料隐藏
					this.pnlHouseData.Visible = false;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = false;
					this.pnlProcessData.Visible = false;

					this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
					this.Imagebutton9.ImageUrl = "../../Images/tan-07.gif";
					break;

				case 1:
					//状态二： 客户楼盘资料隐藏 客户资料显示 认购资料显示
					this.pnlHouseData.Visible = false;
					this.pnlCustomerData.Visible = true;
					this.pnlContractData.Visible = true;
					this.pnlProcessData.Visible = false;

					this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
					this.ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
					this.Imagebutton9.ImageUrl = "../../Images/tan-07.gif";
					break;

				case 2:
					//状态三： 客户资料隐藏 认购资料显示
					this.pnlHouseData.Visible = false;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = true;
					this.pnlProcessData.Visible = false;

					this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
					this.Imagebutton9.ImageUrl = "../../Images/tan-07.gif";
					break;

				case 3:
					//状态四：楼盘资料隐藏,客户资料隐藏，认购资料隐藏，付款计划显示
					this.pnlHouseData.Visible = false;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = false;
					this.pnlProcessData.Visible = true;

					this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
					this.Imagebutton9.ImageUrl = "../../Images/tan-08.gif";
					if(int.Parse(this.txtContractID.Text) != 0)
						DisplaySaleProcess();
					break;
			}
			
			// The grids always follow their panels' visibility, whatever the step.
			this.dgdSaleTempProcess.Visible = this.pnlProcessData.Visible;
			this.dgdH2C.Visible = this.pnlCustomerData.Visible;
		}

		/// <summary>
		/// Requires a buyer, then refreshes the sales user list, opens the contract layout and
		/// recomputes the price with the current discount.
		/// </summary>
		private void ibtCustomerNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//验证客户
			if(dgdH2C.Items.Count == 0)
			{
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
				return;
			}
			SetUsersList();
			step(2);
			//重新折扣并计算总房款And按揭成数是否入错=
			vDiscountChanged();
		}
		/// <summary>
		/// Rebinds ddlUsers with the project's users of nSystemRole 1 and selects the first. When
		/// the buyers already belong to a user, that user is selected and the list is locked.
		/// </summary>
		private void SetUsersList()
		{
			string strCustomerIDs="";
			CALDETEC.Common.Data.UsersDetail[] rUsersDetail=null;
			if(dgdH2C.Items.Count>0)
			{
				// Builds a comma list of buyer ids, such as "12,15".
				for(int i=0;i<dgdH2C.Items.Count;i++)
					if(strCustomerIDs=="")
						strCustomerIDs+=dgdH2C.Items[i].Cells[0].Text;
					else
						strCustomerIDs+=","+dgdH2C.Items[i].Cells[0].Text;
				rUsersDetail=new CALDETEC.DataAccess.UsersDB().GetUsersByCustomerIDs(strCustomerIDs);
			}
			string[] sSQLColumn = new string[2];
			string[] sParamName=new string[2];
			string[] sParamValue=new string[2];

			sSQLColumn[0]="nUserID";
			sSQLColumn[1]="sUserName";
			sParamName[0]="nProjectID";
			sParamName[1]="nSystemRole";
			sParamValue[0]= "="+nGetProjectID().ToString();
			sParamValue[1]="=1";
			CALDETEC.Common.Data.UserAndRoleDetail[] rUserAndRoleDetail;
			rUserAndRoleDetail=new CALDETEC.DataAccess.Role2UserDB().rGetUserRole(sSQLColumn, sParamName, sParamValue);
			DataTable rDataTable = new DataTable();
			if( rUserAndRoleDetail != null && rUserAndRoleDetail.Length > 0)
			{
				rDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rUserAndRoleDetail, typeof(CALDETEC.Common.Data.UserAndRoleDetail));
				this.ddlUsers.DataSource = rDataTable;
				this.ddlUsers.DataBind();
				// Setting -1 first clears any earlier selection before the first item is chosen.
				this.ddlUsers.SelectedIndex=-1;
				this.ddlUsers.SelectedIndex=0;
			}
			if(rUsersDetail!=null)
			{
				foreach(System.Web.UI.WebControls.ListItem li in this.ddlUsers.Items)
				{
					int nIndex=int.Parse(li.Value.ToString());
					// Only the first returned user is searched for. If it is not in the list, the
					// first item stays selected and the list stays enabled.
					if(nIndex == rUsersDetail[0].nUserID)
					{
						this.ddlUsers.SelectedIndex=-1;

						li.Selected=true;
						this.ddlUsers.Enabled=false;
						break;
					}
				}
			}

		}
		private void ibtContractPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			step(1);
		}

		/// <summary>
		/// Sets the house status to 1, then returns to the contract layout.
		/// </summary>
		private void ibtPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//	释放房间

			new CALDETEC.DataAccess.HousesDB().nModifyHouseStatus(int.Parse(this.txtHouseID.Text), 1);
			step(2);
		}

		/// <summary>
		/// Loads the current contract's schedule rows whose nSystemOperateID is not 0, sums the
		/// distributed money in the contract's currency and binds the grid. Returns early for
		/// contract 0 or when the contract cannot be read.
		/// </summary>
		public void DisplaySaleProcess()
		{
			int nContractID = int.Parse(this.txtContractID.Text);
			string [] sColumnList={"*"};
			string [] sParamName={"nContractID","nSystemOperateID"};
			string [] sParamValue={"="+nContractID,"<>0"};
			if(nContractID == 0)
				return ;
			string sLocalCurrencyCode="";
			try
			{
				sLocalCurrencyCode=new CALDETEC.DataAccess.ContractsDB().GetContractsInfo(nContractID).sCurrencySystemCode;
			}
			catch
			{
				return;
			}
			CALDETEC.Common.Data.SaleProcessTemplateDetail[] rSaleProcessTemplateDetail = new CALDETEC.DataAccess.SaleProcessTemplateDB().GetSaleProcessTemplateInfo(sColumnList , sParamName , sParamValue);
			if(rSaleProcessTemplateDetail == null)
			{
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "认购房间(查询进程表 资料不存在)", "DisplayH2C", "sQueryContent=" + sColumnList + ", sParamName=" + sParamName + ", sParamValue=" + sParamValue);
			}
            else
			{
				decimal nDistruMoney = 0;
				decimal dlMortgage = 0;
				decimal FirstPay = 0;
                
				// Rows with payment type 110 or 260 count as distributed, converted from their own
				// currency into the contract's. Rows with type item 410 or 420 add to the first
				// payment without conversion.
				for(int i = 0; i < rSaleProcessTemplateDetail.Length; i++)
				{
					if(rSaleProcessTemplateDetail[i].nPaymentType == 110 || rSaleProcessTemplateDetail[i].nPaymentType == 260)
                        nDistruMoney += rSaleProcessTemplateDetail[i].dlMoneyToPay * new CALDETEC.DataAccess.CurrencySystemsDB().dlExchangeRateTransfer(rSaleProcessTemplateDetail[i].sCurrencySystemCode, sLocalCurrencyCode, this.nGetCompanyID());
                    if (rSaleProcessTemplateDetail[i].nPaymentTypeItem == 410 || rSaleProcessTemplateDetail[i].nPaymentTypeItem == 420)
						FirstPay += rSaleProcessTemplateDetail[i].dlMoneyToPay;
				}
				this.txtDistruMoney.Text=nDistruMoney.ToString("n2");
				// The undistributed rest is total minus distributed, so 931,000 - 900,000 gives
				// 31,000.00. ibtSaleProcess_Click refuses to commit while this is above zero.
				this.txtUnDistruMoney.Text=(decimal.Parse(this.txtSaleTotalPrices.Text)-nDistruMoney).ToString("n2");

				DataTable rDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rSaleProcessTemplateDetail,typeof(CALDETEC.Common.Data.SaleProcessTemplateDetail));
				rDataTable.Columns.Add(new DataColumn("sFinishTime",typeof(string)));
                rDataTable.Columns.Add(new DataColumn("sFinishTimeLimit", typeof(string)));
				for(int i = 0; i < rDataTable.Rows.Count; i++)
				{
					rDataTable.Rows[i]["sFinishTimeLimit"] = System.DateTime.Parse(rDataTable.Rows[i]["dtFinishTimeLimit"].ToString()).ToString("d");
					// A finish time of 1900-1-1 marks an unfinished row and is shown blank.
					if(System.DateTime.Parse(rDataTable.Rows[i]["dtFinishTime"].ToString()) == System.DateTime.Parse("1900-1-1"))
						rDataTable.Rows[i]["sFinishTime"] = "";
					else
						rDataTable.Rows[i]["sFinishTime"] = System.DateTime.Parse(rDataTable.Rows[i]["dtFinishTime"].ToString()).ToString("d");
				}

				this.dgdSaleTempProcess.DataSource = rDataTable;
				this.dgdSaleTempProcess.DataBind();
				// For template type 1 the first payment is rounded to whole units, and the rest of
				// the total becomes txtMortgage.
				if(decimal.Parse(this.txtTemplateTypeID.Text)==1)
				{
					this.txtFirstPay.Text=Math.Round(FirstPay,0).ToString();
					dlMortgage=decimal.Parse(txtSaleTotalPrices.Text)-FirstPay;
					this.txtMortgage.Text=dlMortgage.ToString();
				}
				// The re-create button image changes once the schedule has rows.
				if(this.dgdSaleTempProcess.Items.Count > 0)
					this.ibtCreateProcessAgain.ImageUrl = "../../Images/y-ind13.gif";
			}
		}

		/// <summary>
		/// Commits the subscription in order. It checks the allocation, sets the house status,
		/// saves the schedule and updates the contract. It then records house and customer events,
		/// closes any preliminary contract, submits the lock record and redirects.
		/// </summary>
		private void ibtSaleProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//检验分配是否完毕
			try
			{
				// Any positive undistributed amount, or unparsable text, stops the commit; zero or
				// negative passes.
				if(decimal.Parse(this.txtUnDistruMoney.Text)>0)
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
			int nRet =new CALDETEC.DataAccess.HousesDB().nModifyHouseStatus(int.Parse(this.txtHouseID.Text), 2);
			if(nRet == -10021)
			{
				Response.Write("<script language = 'javascript'>alert('此房间已被他人锁定,不可再次进行认购！');</script>");
				Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+ this.txtHouseID.Text);
				return;
			}
			if(nRet != 0)
			{
				Response.Write("<script language = 'javascript'>alert('锁定房间失败,请稍后再进行认购！');</script>");
				Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+ this.txtHouseID.Text);
				return;
			}

			OperatorDetail rOperatorDetail = this.rOperatorDetail;

			nRet = new CALDETEC.BusinessRules.ProcessMng().nSaveSaleProcesses(int.Parse(this.txtContractID.Text), rOperatorDetail);

			//修改合同信息
			CALDETEC.Common.Data.ContractsDetail rContractsDetail = new CALDETEC.DataAccess.ContractsDB().GetContractsInfo(int.Parse(this.txtContractID.Text));
			int nTemplateTypeID=int.Parse(this.txtTemplateTypeID.Text);
			//按揭比例还是比例款
			if(nTemplateTypeID == 2 || nTemplateTypeID == 3)
			{
				rContractsDetail.dlTakeRatio = decimal.Parse(this.txtMortgagePercent.Text)/100;
				rContractsDetail.dlTakeMoney = decimal.Parse(this.txtMortgage.Text);
			}
			else
			{
				rContractsDetail.dlTakeRatio = 0;
				rContractsDetail.dlTakeMoney = 0;
			}
			rContractsDetail.sSpecialReason=this.txtRemark.Text;
			rContractsDetail.sDiscountExpression=this.txtDiscountExpression.Text;
			rContractsDetail.nBargainType=this.rblBargainType.SelectedIndex;
			new CALDETEC.DataAccess.ContractsDB().nUpdateContracts(rContractsDetail);

			//解除认购资料
			nRet = new CALDETEC.BusinessRules.ProcessMng().nAdjustContractValid(int.Parse(this.txtContractID.Text), 0, rOperatorDetail);
			//修改客户开发状况
			new CALDETEC.BusinessRules.CustomerMng().nUpdateCustomerDevelopType(int.Parse(this.txtContractID.Text), 1);

			//房间改变状态， 新增房间事件表数据
			CALDETEC.Common.Data.HouseEventsDetail rHouseEventsDetail = new CALDETEC.Common.Data.HouseEventsDetail();
			rHouseEventsDetail.dtApplyDate = System.DateTime.Today;
			rHouseEventsDetail.dtCheckDate = System.DateTime.Today;
			rHouseEventsDetail.dtConfirmDate = System.DateTime.Today;
			rHouseEventsDetail.dtFinanceCheckDate = System.DateTime.Today;
			rHouseEventsDetail.dtHappenDateTime = System.DateTime.Today;
			rHouseEventsDetail.nContractID = int.Parse(this.txtContractID.Text);
			// The first buyer and the first schedule row supply the event's customer and process
			// ids, so both grids need rows here. The DisplaySaleProcess call in Page_Load has
			// already rebound the schedule grid on this postback.
			rHouseEventsDetail.nCustomerID = int.Parse(this.dgdH2C.Items[0].Cells[0].Text);
			rHouseEventsDetail.nEventType = 1;
			rHouseEventsDetail.nHouseID = int.Parse(this.txtHouseID.Text);
			rHouseEventsDetail.nProcessID = int.Parse(this.dgdSaleTempProcess.Items[0].Cells[0].Text);
			rHouseEventsDetail.nProjectID = this.nGetProjectID();
			rHouseEventsDetail.sDescription = "客户" + rContractsDetail.sCustomerName + "开始认购房间";
			nRet = new CALDETEC.BusinessRules.ProcessMng().nHouseSale(rHouseEventsDetail, rOperatorDetail);

			//插入客户事件
			CALDETEC.Common.Data.CustomerEventsDetail rCustomerEventsDetail = new CALDETEC.Common.Data.CustomerEventsDetail();
			rCustomerEventsDetail.dtEventTime = System.DateTime.Today;
			rCustomerEventsDetail.nContractID = int.Parse(this.txtContractID.Text);
			rCustomerEventsDetail.nCustomerID = int.Parse(this.dgdH2C.Items[0].Cells[0].Text);
			rCustomerEventsDetail.nEventTypeID = 1;
			// Links the customer event to the house event id returned by nHouseSale.
			rCustomerEventsDetail.nHouseEventID = nRet;
			rCustomerEventsDetail.nHouseID = int.Parse(this.txtHouseID.Text);
			rCustomerEventsDetail.nProjectID = this.nGetProjectID();
			rCustomerEventsDetail.nUserID = this.nGetUserID();
			rCustomerEventsDetail.sDescription = "认购房间";
			rCustomerEventsDetail.sHouseName=this.txtHouseName.Text;
			nRet = new CALDETEC.DataAccess.CustomerEventsDB().nInsertCustomerEvents(rCustomerEventsDetail);

			//如果是意向认购
			if(int.Parse(this.txtPrecedencyID.Text)!=0)
				nRet = new CALDETEC.BusinessRules.PrecedncyContractMng().nFinishedPrecedencyContract(int.Parse(this.txtPrecedencyID.Text), int.Parse(this.txtContractID.Text), rOperatorDetail);

			// Submits a lock record with status 1 through nLockProduct. The redirect that follows
			// also triggers ibtCancel_Unload.
			CALDETEC.Common.Data.ProductLockDetail rProductLockDetail = new CALDETEC.Common.Data.ProductLockDetail();
			rProductLockDetail.nLockStatus = 1;
			rProductLockDetail.nLockUserID = this.nUserID;
			rProductLockDetail.nProductID = int.Parse(this.txtHouseID.Text);
			rProductLockDetail.nProductType = 1;
			rProductLockDetail.sLockReason = "签定认购须知";
			int nRetUnlock = new CALDETEC.BusinessRules.ProcessMng().nLockProduct(rProductLockDetail);

			Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+ txtHouseID.Text);
		}

		/// <summary>
		/// Adding needs at least one schedule row. It opens the detail control for this contract
		/// with third argument 1, where the edit handler passes 2, and then refreshes the totals.
		/// </summary>
		private void ibtAddProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dgdSaleTempProcess.Items.Count == 0)
				return;

			this.pnlUCSaleTempProcessDetail.Visible = true;
			this.step(3);
			this.UCSaleTempProcessDetail1.SetSaleTempProcessData(0,int.Parse(this.txtContractID.Text), 1, 0);
			if(int.Parse(this.txtContractID.Text) != 0)
				DisplaySaleProcess();
		}
		private void ibtEditProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dgdSaleTempProcess.SelectedItem == null)
				return;
			step(3);
			int nSaleProcessTemplateID = int.Parse(this.dgdSaleTempProcess.SelectedItem.Cells[0].Text);
			this.pnlUCSaleTempProcessDetail.Visible = true;
			this.UCSaleTempProcessDetail1.SetSaleTempProcessData(nSaleProcessTemplateID,int.Parse(this.txtContractID.Text), 2, 0);
		}

		/// <summary>
		/// The browser confirmation added in Page_Load guards this handler. After the delete, the
		/// schedule and totals are reloaded.
		/// </summary>
		private void ibtDeleteProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dgdSaleTempProcess.SelectedItem == null)
				return;

			int nSaleProcessTemplateID = int.Parse(this.dgdSaleTempProcess.SelectedItem.Cells[0].Text);
			new CALDETEC.DataAccess.SaleProcessTemplateDB().nDeleteSaleProcessTemplate(nSaleProcessTemplateID);
			DisplaySaleProcess();
		}

		private void lbtSelectCustomer_Click(object sender, System.EventArgs e)
		{
			step(1);
		}

		private void lbtStart_Click(object sender, System.EventArgs e)
		{
			//验客户是否可行
			if(dgdH2C.Items.Count == 0)
			{
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
				return;
			}
			step(2);
		}

		/// <summary>
		/// Walks the user back to the first missing step: no buyers opens the customer layout, and
		/// no contract opens the contract layout. Otherwise a new contract is saved through
		/// ibtOK_Click.
		/// </summary>
		private void lbtAdjuestProcess_Click(object sender, System.EventArgs e)
		{
			//验证客户
			if(dgdH2C.Items.Count == 0)
			{
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
				step(1);
				return;
			}
			if(int.Parse(this.txtContractID.Text) == 0)
			{
				Response.Write("<script language = 'javascript'>alert('请填写认购资料！');</script>");
				step(2);
				return;
			}

			this.ibtOK_Click(sender, null);
		}

		/// <summary>
		/// A changed area drives CheckData in mode 4, then the preferential amount comes off the
		/// new total.
		/// </summary>
		private void txtSaleArea_TextChanged(object sender, System.EventArgs e)
		{
			if(ckbCacl.Checked)
			{
				int nRet = new CALDETEC.Web.Toolkit.CheckData().nCalculateTxTValue(this.txtSaleUnitPrice, this.txtSaleTotalPrices,
					this.txtDiscount, this.txtSaleArea, this.ddlCurrencySystem.SelectedItem.Value, decimal.Parse(this.txtTotalPrices.Text), 4,this.nGetCompanyID(), this.nGetProjectID());
				this.txtSaleTotalPriceCopy.Text=this.txtSaleTotalPrices.Text;
				decimal nSaleTotalPrices=decimal.Parse(this.txtSaleTotalPriceCopy.Text)-decimal.Parse(this.txtPreferentialPrice.Text);
				this.txtSaleTotalPrices.Text=nSaleTotalPrices.ToString();
			}

			GetMortgageMony();
		}

		private void txtMortgagePercent_TextChanged(object sender, System.EventArgs e)
		{
			GetMortgageMony();
		}

		/// <summary>
		/// The button unloads on every request, but this acts only when the response is being
		/// redirected. Every redirect this page issues therefore submits an unlock for this user.
		/// </summary>
		private void ibtCancel_Unload(object sender, System.EventArgs e)
		{
			if(!Response.IsRequestBeingRedirected)
				return;
			CALDETEC.Common.Data.ProductLockDetail rProductLockDetail = new CALDETEC.Common.Data.ProductLockDetail();
			rProductLockDetail.nLockStatus = 1;
			rProductLockDetail.nLockUserID = this.nUserID;
			rProductLockDetail.nProductID = int.Parse(this.txtHouseID.Text);
			rProductLockDetail.nProductType = 1;
			rProductLockDetail.sLockReason = "签定认购须知";
			int nRet = new CALDETEC.BusinessRules.ProcessMng().nUnLockProduct(rProductLockDetail);
		}

		/// <summary>
		/// Leaves for the preliminary contract query with this house and IsDirectHouse set to 2.
		/// Being a redirect, it also triggers ibtCancel_Unload.
		/// </summary>
		private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strIsDirectHouse="2";
			string Url="PrecedencyQuery.aspx?nHouseID="+this.txtHouseID.Text+"&IsDirectHouse="+strIsDirectHouse;
			Response.Redirect(Url);
		}

		/// <summary>
		/// Asks ProcessMng for the mortgage amount of the current total, template and percent, then
		/// writes the whole-unit mortgage and the first payment. It then re-rounds the total by the
		/// project rule and resets the copy to it. ddlPaymentMethod must have a selection and
		/// txtMortgagePercent must parse.
		/// </summary>
		private void GetMortgageMony()
		{
			ProcessAmountDetail rProcessAmountDetail = new ProcessAmountDetail();
			rProcessAmountDetail.dlHavePaidMoney = 0;
			rProcessAmountDetail.dlPayMoney = decimal.Parse(txtSaleTotalPrices.Text);
			rProcessAmountDetail.nPaymentTemplateID = int.Parse(this.ddlPaymentMethod.SelectedItem.Value);

			decimal nPercent = decimal.Parse(this.txtMortgagePercent.Text)/100;
			decimal dlTakeMoney = new CALDETEC.BusinessRules.ProcessMng().dlGetMortgageMony(rProcessAmountDetail, nPercent);
			// For a total of 931,000 and a returned 651,700.4, txtMortgage shows 651700 and
			// txtFirstPay shows 279300, since "n0" rounds 279,299.6. Stripping commas keeps both
			// parseable as plain numbers.
			this.txtMortgage.Text=Math.Round(dlTakeMoney,0).ToString().Replace(",","");
			this.txtFirstPay.Text=(decimal.Parse(this.txtSaleTotalPrices.Text)-dlTakeMoney).ToString("n0").Replace(",","");


			int nHouseID = int.Parse(txtHouseID.Text);
			CALDETEC.Common.Data.HousesDetail rHousesDetail = new CALDETEC.DataAccess.HousesDB().GetHousesInfo(nHouseID);
			if(rHousesDetail!=null)
			{
				int nProjectID = rHousesDetail.nProjectID;
				CALDETEC.Common.Data.RealtyProjectsDetail rRealtyProjectsDetail = new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
				int nRoundDigit = rRealtyProjectsDetail.nRoundDigit;						
				if (rRealtyProjectsDetail.nRoundDigit <= 0)
					nRoundDigit = rRealtyProjectsDetail.nRoundDigit * -1;
				// Rounds the total only after the split, so the split above used the unrounded
				// value.
				decimal nActualTotalPrice=decimal.Parse(this.txtSaleTotalPrices.Text);	
				this.txtSaleTotalPrices.Text=new CALDETEC.Web.Toolkit.CheckData().ChangeRoundType(nActualTotalPrice, rRealtyProjectsDetail.nRoundTypeID, nRoundDigit).ToString();
				this.txtSaleTotalPriceCopy.Text=this.txtSaleTotalPrices.Text;
			}
		}

		/// <summary>
		/// Resets the unit price to the house list price converted from the local currency into the
		/// selected one, so 10,000 at a rate of 0.14 becomes 1400. With ckbCacl checked it then
		/// recomputes the total in mode 2 and takes off the preferential amount.
		/// </summary>
		private void ddlCurrencySystem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sLocalCurrencyCode = new CALDETEC.DataAccess.CurrencySystemsDB().sGetLocalCurrencyCode(this.nGetCompanyID());
			decimal dlExchangeRateValue = new CALDETEC.DataAccess.CurrencySystemsDB().dlExchangeRateTransfer(sLocalCurrencyCode, this.ddlCurrencySystem.SelectedItem.Value, this.nGetCompanyID());
			this.txtSaleUnitPrice.Text = (decimal.Parse(this.txtUnitPrice.Text) * dlExchangeRateValue).ToString();

			if(ckbCacl.Checked)
			{
				int nRet = new CALDETEC.Web.Toolkit.CheckData().nCalculateTxTValue(this.txtSaleUnitPrice, this.txtSaleTotalPrices,
					this.txtDiscount, this.txtSaleArea, this.ddlCurrencySystem.SelectedItem.Value, decimal.Parse(this.txtTotalPrices.Text), 2, this.nGetCompanyID(), this.nGetProjectID());
				this.txtSaleTotalPriceCopy.Text=this.txtSaleTotalPrices.Text;
				decimal nSaleTotalPrices=decimal.Parse(this.txtSaleTotalPriceCopy.Text)-decimal.Parse(this.txtPreferentialPrice.Text);
				this.txtSaleTotalPrices.Text=nSaleTotalPrices.ToString();
			}

			GetMortgageMony();
		}

		/// <summary>
		/// Blanks the customer form, resets its lists and re-enables the operator list.
		/// </summary>
		private void vCleanCustomerInfo()
		{
			this.txtCustomerName.Text="";
			this.ddlCustomerSex.SelectedIndex=0;
			this.txtFirstPhone.Text="";
			this.ddlCustomerType.SelectedIndex=0;
			this.txtNameSpell_com.Text="";
			this.txtIncorporator_com.Text="";
			this.ddlRegisteredAddress_Com.SelectedIndex=-1;
			this.txtBusinessLicenseNo_com.Text="";
			this.txtMobile_com.Text="";
			this.txtNameSpell.Text="";
			this.ddlRegisteredAddress.SelectedIndex=-1;
			this.txtIDCode.Text="";
			this.txtCompanyName.Text="";
			this.txtMobile.Text="";
			this.ddlOperator.Enabled=true;
			this.txtEPostNo.Text="";
			this.txtPPostNo.Text="";
			this.txtPAddress.Text="";
			this.txtAddress.Text="";
		}
		/// <summary>
		/// 折扣基础上的价格（价格不计，但须返回面积）
		/// </summary>
		private void ddlSaleAreaType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Applies the same area rules as DisplayPaymentTypeData, except that the agreed area
			// always resets to "0". Prices are not recomputed here.
			switch(this.ddlSaleAreaType.SelectedItem.Value)
			{
				case "1":
					this.lblSaleArea.Text = "销售面积";
					if(decimal.Parse(this.txtFBuildArea.Text) > 0)
						this.txtSaleArea.Text = this.txtFBuildArea.Text;
					else
						this.txtSaleArea.Text = this.txtBuildArea.Text;
					this.txtSaleArea.Enabled = false;
					break;

				case "2":
					this.lblSaleArea.Text = "套内面积";
					if(decimal.Parse(this.txtFUseArea.Text) > 0)
						this.txtSaleArea.Text = this.txtFUseArea.Text;
					else
						this.txtSaleArea.Text = this.txtUseArea.Text;
					this.txtSaleArea.Enabled = false;
					break;

				case "3":
					this.lblSaleArea.Text = "协议面积";
					this.txtSaleArea.Text = "0";
					this.txtSaleArea.Enabled = true;
					break;
			}
		}

		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.DisplayCustomerNameList(this.txtName.Text);

		}

		/// <summary>
		/// With auto calculation on, the six price boxes post back as soon as they change. With it
		/// off, they post with the next button.
		/// </summary>
		private void ckbCacl_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!this.ckbCacl.Checked)
			{
				this.txtMortgagePercent.AutoPostBack =false;
				this.txtDiscount.AutoPostBack =false;
				this.txtSaleArea.AutoPostBack =false;
				this.txtMortgage.AutoPostBack =false;
				this.txtSaleUnitPrice.AutoPostBack =false;
				this.txtSaleTotalPrices.AutoPostBack =false;
			}
			else
			{
				this.txtMortgagePercent.AutoPostBack =true;
				this.txtDiscount.AutoPostBack =true;
				this.txtSaleArea.AutoPostBack =true;
				this.txtMortgage.AutoPostBack =true;
				this.txtSaleUnitPrice.AutoPostBack =true;
				this.txtSaleTotalPrices.AutoPostBack =true;
			}
		}

		/// <summary>
		/// Rebinds with the name still in the search box, so paging keeps the filter.
		/// </summary>
		private void dgdCustomer_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.dgdCustomer.CurrentPageIndex = e.NewPageIndex;
			DisplayCustomerNameList(this.txtName.Text);
		}

		private void dgdCustomer_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// For template types 2 and 3, a typed mortgage sets the percent as round(take/total, 4) ×
		/// 100, plus 0.01 when rounding went down. 500,000 of 930,000 is 0.537634…, which rounds to
		/// 0.5376, giving 53.76, below 53.7634, so 53.77. The first payment is always total minus
		/// mortgage, and a zero total throws.
		/// </summary>
		private void txtMortgage_TextChanged(object sender, System.EventArgs e)
		{
			decimal dlTotalPrice=decimal.Parse(this.txtSaleTotalPrices.Text);
			decimal dlTakeMoney=decimal.Parse(this.txtMortgage.Text);
			int nTemplateTypeID = int.Parse(this.txtTemplateTypeID.Text);
			if(nTemplateTypeID == 2 || nTemplateTypeID == 3)
			{
				decimal rMortgagePercent=(System.Math.Round((dlTakeMoney /dlTotalPrice),4))*100;
				if(rMortgagePercent<dlTakeMoney*100/dlTotalPrice)
					rMortgagePercent=rMortgagePercent+((decimal)0.01);
				this.txtMortgagePercent.Text=rMortgagePercent.ToString();
			}

			this.txtFirstPay.Text=(dlTotalPrice-dlTakeMoney).ToString();

		}

		/// <summary>
		/// With ckbCacl checked, the total becomes the copy minus the preferential amount. Bargain
		/// type 0 then derives the unit price as total over area with the project's unit rounding,
		/// and a zero area throws. Type 1 rebuilds the discount expression instead.
		/// </summary>
		private void txtPreferentialPrice_TextChanged(object sender, System.EventArgs e)
		{
			if(ckbCacl.Checked)
			{
				decimal nSaleTotalPrices=decimal.Parse(this.txtSaleTotalPriceCopy.Text)-decimal.Parse(this.txtPreferentialPrice.Text);
				this.txtSaleTotalPrices.Text=nSaleTotalPrices.ToString();
				//单价
				if(this.rblBargainType.SelectedIndex==0)
				{
					decimal dlSaleArea = decimal.Parse(this.txtSaleArea.Text); 
					decimal dlSaleUnitPrice=decimal.Parse(this.txtSaleTotalPrices.Text)/dlSaleArea;

					int nHouseID=int.Parse(this.txtHouseID.Text);
					CALDETEC.Common.Data.HousesDetail rHousesDetail = new CALDETEC.DataAccess.HousesDB().GetHousesInfo(nHouseID);
					if(rHousesDetail!=null)
					{
						int nProjectID=rHousesDetail.nProjectID;
						CALDETEC.Common.Data.RealtyProjectsDetail rRealtyProjectsDetail = new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
						int nRoundDigit=rRealtyProjectsDetail.nUnitRoundDigit;
						if(rRealtyProjectsDetail.nUnitRoundDigit<=0)
							nRoundDigit=rRealtyProjectsDetail.nUnitRoundDigit*-1;
						int RoundTypeID=rRealtyProjectsDetail.nUnitRoundTypeID;
						this.txtSaleUnitPrice.Text=new CALDETEC.Web.Toolkit.CheckData().ChangeRoundType(dlSaleUnitPrice,RoundTypeID,nRoundDigit).ToString();
					}
				}
				else
				{
					GetExpressionBySaleAmount();
				}
			}
		}

		/// <summary>
		/// Selects the first item whose value equals sValue; with no match the selection is
		/// unchanged.
		/// </summary>
		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlControll,string sValue)
		{
			for(int i=0;i<ddlControll.Items.Count;i++)
				if(ddlControll.Items[i].Value==sValue)
				{
					ddlControll.SelectedIndex=i;
					break;
				}
		}

		/// <summary>
		/// Emits a popup script for the monthly payment page, with the mortgage amount and period
		/// as query values.
		/// </summary>
		private void ibtMortagageDetail_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			System.Web.UI.WebControls.Literal lc = new Literal();
			lc.Text = @"<script>PopWindow('../../PublicPage/PopWindow.aspx?src=../sales/FlowControl/MonthTakeMoney.aspx&Amount=" + sEncodeQueryValue(txtMortgage.Text) + "&TakePeriod=" + sEncodeQueryValue(txtTakePeriod.Text) +"',600,400);</script>";
			this.lblshow.Controls.Add(lc);

		}

		/// <summary>
		/// Null becomes empty. After URL encoding, any remaining apostrophe becomes %27, so it
		/// cannot close the single-quoted script string.
		/// </summary>
		private static string sEncodeQueryValue(string sValue)
		{
			return HttpUtility.UrlEncode(sValue == null ? "" : sValue).Replace("'", "%27");
		}

		/// <summary>
		/// Multiplies 100 by each X-separated factor over 100, so "95X98" gives 100 × 0.95 × 0.98 =
		/// 93.1. Splitting is on capital X only. A factor that fails to parse is logged and the
		/// product so far is returned, so an empty expression gives 100 and "95Xa" gives 95.
		/// </summary>
		private decimal dlGetDiscountByExpression(string  sExpression)
		{
			decimal dlDisRate =100;
			try
			{
				string[] sArray=sExpression.Split(new char[]{'X'});
				for (int i=0;i<sArray.Length;i++)
				{
					dlDisRate = dlDisRate * decimal.Parse(sArray[i])/100;
				}
			}
			catch(Exception ec)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "通过折扣表达式获取折扣值：dlGetDiscountByExpression", ec.Message);//代码错

			}
			return dlDisRate;
		}

		/// <summary>
		/// Opens the discount expression editor for this house, the first buyer and the template.
		/// From the second opening on, the URL carries Status=update. With no buyer, Items[0]
		/// throws, which is logged and nothing is shown.
		/// </summary>
		private void ibtUpdateExpression_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				System.Web.UI.WebControls.Literal lc = new Literal();
				string strUrl = "../../PublicPage/PopWindow.aspx?src=../Sales/FlowControl/UpdateDiscountExpression.aspx&nHouseID=" + this.txtHouseID.Text + "&nCustomerID=" + this.dgdH2C.Items[0].Cells[0].Text + "&nPaymentTemplateID="+this.ddlPaymentMethod.SelectedItem.Value;
				if(this.txtDiscountStatus.Text.ToLower()=="update")
				{
					strUrl = strUrl + "&Status=update" ;
				}
				lc.Text = "<script>PopWindow(\"" + strUrl + "\",300,200,'txtDiscountExpression');</script>";
				this.lblshow.Controls.Add(lc);
				this.txtDiscountStatus.Text="update" ;
			}
			catch(Exception ec)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "通过折扣表达式获取折扣值：ibtUpdateExpression_Click", ec.Message);//代码错
			}
			
		}

		/// <summary>
		/// Recomputes only when auto calculation is on and the expression is not empty, using mode
		/// 3 as vDiscountChanged does.
		/// </summary>
		private void txtDiscountExpression_TextChanged(object sender, System.EventArgs e)
		{
			if(ckbCacl.Checked && this.txtDiscountExpression.Text.Length > 0)
			{
				int nRet = new CALDETEC.Web.Toolkit.CheckData().nCalculateTxTValueByExpression(this.txtSaleUnitPrice, this.txtSaleTotalPrices,
					this.txtDiscountExpression, this.txtSaleArea, this.ddlCurrencySystem.SelectedItem.Value, decimal.Parse(this.txtTotalPrices.Text), 3,this.nGetCompanyID(), this.nGetProjectID());
				this.txtSaleTotalPriceCopy.Text=this.txtSaleTotalPrices.Text;
				decimal nSaleTotalPrices=decimal.Parse(this.txtSaleTotalPriceCopy.Text)-decimal.Parse(this.txtPreferentialPrice.Text);
				this.txtSaleTotalPrices.Text=nSaleTotalPrices.ToString();
			}

			GetMortgageMony();
		}

		/// <summary>
		/// Applies the expression to the list total, so 1,000,000 with "95X98" gives 931,000. A
		/// factor that fails to parse stops the loop and returns the total discounted so far, so an
		/// empty expression returns the undiscounted total.
		/// </summary>
		private decimal dlGetSaleAmountByExpression()
		{
			decimal dlDisRate =100;
			decimal dlTotalPrice = 0;
			try
			{
				dlTotalPrice = decimal.Parse(this.txtTotalPrices.Text);
				string[] sArray=this.txtDiscountExpression.Text.Split(new char[]{'X'});
				foreach(string tempValue in sArray)
				{
					dlDisRate = decimal.Parse(tempValue)/100;
					dlTotalPrice = dlTotalPrice *dlDisRate;
				}
			}
			catch(Exception ec)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "通过折扣表达式获取成交总价值：dlGetSaleAmountByExpression", ec.Message);//代码错

			}
			return dlTotalPrice;
		}

		/// <summary>
		/// Rebuilds the expression so it reproduces the current price. The stored base expression
		/// for this house, first buyer and template gets one more factor, equal to the actual price
		/// ratio over the base product.
		/// </summary>
		private void GetExpressionBySaleAmount()
		{
			decimal dlSaleArea = 0;
			decimal dlSaleUnitPrice = 0;
			decimal dlPreferentialPrice = 0;
			decimal dlDisRate =100;
			decimal dlHouseAmount = 0;
			decimal dlDisRateNew =100;
			string  sExpression=this.txtDiscountExpression.Text;
			try
			{
				sExpression  = new CALDETEC.DataAccess.SaleDiscountDB().sGetDiscountExpression(int.Parse(this.txtHouseID.Text),int.Parse(this.dgdH2C.Items[0].Cells[0].Text),int.Parse(this.ddlPaymentMethod.SelectedItem.Value));
				dlSaleArea = decimal.Parse(this.txtSaleArea.Text);
				dlSaleUnitPrice =  decimal.Parse(this.txtSaleUnitPrice.Text);
				dlHouseAmount = decimal.Parse(txtTotalPrices.Text);
				dlPreferentialPrice = decimal.Parse(this.txtPreferentialPrice.Text);
				// The actual ratio is (unit price × area − preferential) / list total, so (9,200 ×
				// 100 − 0) / 1,000,000 gives 0.92.
				dlDisRate =(dlSaleUnitPrice * dlSaleArea - dlPreferentialPrice)/dlHouseAmount;
				string[] sArray=sExpression.Split(new char[]{'X'});
				dlDisRateNew=dlDisRateNew/100;
				for (int i=0;i<sArray.Length;i++)
				{
					dlDisRateNew = dlDisRateNew * decimal.Parse(sArray[i])/100;
				}
				// With base "95X98" the product is 0.931, and 92 / 0.931 gives "98.82", so the box
				// becomes "95X98X98.82".
				sExpression = sExpression+"X"+(dlDisRate*100/dlDisRateNew).ToString("n2");

			}
			catch(Exception ec)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "通过成交总价跟房间总价之比获取折扣表达式：sGetExpressionBySaleAmount", ec.Message);//代码错

			}
			// On any failure the box gets whatever sExpression held at that point, either the old
			// text or the fetched base.
			this.txtDiscountExpression.Text = sExpression;
		}

		/// <summary>
		/// Index 0 locks the unit price, lets the total be typed and replays the total handler.
		/// Index 1 does the reverse, clears the preferential amount and replays the unit price
		/// handler. Both replays pass a null sender and null arguments, which those handlers do not
		/// read.
		/// </summary>
		private void rblBargainType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//单价计方式
			if(this.rblBargainType.SelectedIndex==0)
			{
				this.txtSaleUnitPrice.Enabled=false;
				this.txtSaleTotalPrices.Enabled=true;
				this.txtSaleTotalPrices_TextChanged(null,null);
			}
				//总价计算方式
			else
			{
				this.txtSaleUnitPrice.Enabled=true;
				this.txtSaleTotalPrices.Enabled=false;
				this.txtPreferentialPrice.Text="0";
				this.txtSaleUnitPrice_TextChanged(null,null);
			}
		}
	}
}
