/*
 * Runs a step-by-step page that moves a customer's parking contract from its current spot to a new
 * one, or shows a change already recorded. Page_Load picks the mode: with nParkingEventID it
 * reloads the saved change read-only, and otherwise it starts a new change, loads the old
 * contract, seeds defaults, loads any new spot passed back from the spot picker and locks the old
 * spot. Values that must survive postbacks live in text boxes (txtParkingID, txtOldContractID,
 * txtNewParkingID, txtNewContractID, txtIsQuery), and every handler reads them back from there.
 * Price edits flow through CheckData and GetMortgageMony. Leaving the new-contract step saves a
 * provisional contract and its payment process through SaveContractAndH2C. Finish then checks the
 * money allocation, marks the new spot, writes the change record and unlocks the old spot.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.Sales.Parking
{
	/// <summary>
	/// ParkingChange 的摘要说明。
	/// </summary>
    public class ParkingChange : PageBase
    {
        /// <summary>
        /// Holds UCSaleTempProcessDetail1 and is shown only when a payment-process row is being
        /// added or edited.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlUCSaleTempProcessDetail;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.Label Label1;

        /// <summary>
        /// Marker images that sit beside each section's link. Setup shows a marker while its
        /// section panel is expanded and hides it otherwise.
        /// </summary>
        protected System.Web.UI.WebControls.Image imgHouse;
        protected System.Web.UI.WebControls.Image imgNewHouse;
        protected System.Web.UI.WebControls.Image imgApply;
        protected System.Web.UI.WebControls.LinkButton lbtApply;
        protected System.Web.UI.WebControls.Image imgCheck;
        protected System.Web.UI.WebControls.LinkButton lbtCheck;
        protected System.Web.UI.WebControls.Image imgNewContract;
        protected System.Web.UI.WebControls.LinkButton lbtNewContract;
        protected System.Web.UI.WebControls.Image imgPoungage;
        protected System.Web.UI.WebControls.LinkButton lbtPoundage;
        protected System.Web.UI.WebControls.Image imgProcess;
        protected System.Web.UI.WebControls.LinkButton lbtProcess;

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
        protected System.Web.UI.WebControls.Label lblOldHouseCode;
        protected System.Web.UI.WebControls.Panel pnlHouseInfo;

        protected System.Web.UI.WebControls.Image Image4;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.ImageButton ibtNewHouseOpen;
        /// <summary>
        /// Despite the txt prefix this is a Label. It holds the new spot's list unit price, which
        /// DisplayPaymentTypeData and the currency handler use as the base for the sale unit price.
        /// </summary>
        protected System.Web.UI.WebControls.Label txtUnitPrice;
        protected System.Web.UI.WebControls.Panel pnlNewHouseInfo;

        protected System.Web.UI.WebControls.Image Image2;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.ImageButton ibtApplyOpen;
        protected System.Web.UI.WebControls.TextBox txtApplyDate;
        protected System.Web.UI.WebControls.TextBox txtReason;
        protected System.Web.UI.WebControls.ImageButton ibtPreApply;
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
        protected System.Web.UI.WebControls.TextBox txtConfirm5;
        protected System.Web.UI.WebControls.TextBox txtDate5;
        protected System.Web.UI.WebControls.TextBox txtMind5;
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
        protected System.Web.UI.WebControls.TextBox txtSaleTotalPrices;
        protected System.Web.UI.WebControls.TextBox txtSalesTime;
        /// <summary>
        /// Read-only results of GetMortgageMony and SaveContractAndH2C: the down payment and the
        /// mortgage amount for the new contract's sale total.
        /// </summary>
        protected System.Web.UI.WebControls.Label txtFirstPay;
        protected System.Web.UI.WebControls.Label txtMortgage;
        protected System.Web.UI.WebControls.DropDownList ddlUserName;
        /// <summary>
        /// Sale total minus the qualifying process amounts, as computed in DisplaySaleProcess.
        /// Finish refuses to complete while this is above zero or cannot be parsed.
        /// </summary>
        protected System.Web.UI.WebControls.Label txtUnDistruMoney;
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


        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected UCSaleTempProcessDetail UCSaleTempProcessDetail1;
        /// <summary>
        /// Id of the provisional new contract. "0" means none has been saved yet, and
        /// DisplaySaleProcess and ibtAddProcess skip their work in that case.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtNewContractID;
        protected System.Web.UI.WebControls.TextBox txtProcessID;
        protected System.Web.UI.WebControls.TextBox txtOldContractID;
        /// <summary>
        /// Mode flag read by the handlers: "0" for a new change, where the next and finish buttons
        /// save data, and "1" for viewing a recorded change.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtIsQuery;
        /// <summary>
        /// Id of the spot being left. It is used to find the old contract, for the product lock and
        /// unlock, and in every return redirect.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtParkingID;
        /// <summary>
        /// Id of the chosen new spot. "-1" means none is chosen yet, and both SaveContractAndH2C
        /// and Finish check for that value before doing anything.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtNewParkingID;
        protected System.Web.UI.WebControls.LinkButton lbtParking;
        protected System.Web.UI.WebControls.LinkButton lbtNewParking;
        protected System.Web.UI.WebControls.ImageButton ibtSelectParking;
        protected System.Web.UI.WebControls.ImageButton ibtNextNewParking;

        protected System.Web.UI.WebControls.RangeValidator rgvPoundage;
        protected System.Web.UI.WebControls.RangeValidator rgvAmount;
        protected System.Web.UI.WebControls.RangeValidator rgvSalesDate;
        protected System.Web.UI.WebControls.RangeValidator rgvDate6;
        protected System.Web.UI.WebControls.RangeValidator rgvTotalPrice;
        protected System.Web.UI.WebControls.RangeValidator rgvSalesUnitPrice;
        protected System.Web.UI.WebControls.RangeValidator rgvDiscount;
        protected System.Web.UI.WebControls.RangeValidator rgvMortgagePercent;
        protected System.Web.UI.WebControls.RangeValidator rgvDate5;
        /// <summary>
        /// Labels describing the new spot, filled by GetParkingInfo.
        /// </summary>
        protected System.Web.UI.WebControls.Label txtparkingCode;
        protected System.Web.UI.WebControls.Label txtArea;
        /// <summary>
        /// List total price of the new spot. It is passed as the reference price to every
        /// nCalculateTxTValue call and is saved as the new price in the change record.
        /// </summary>
        protected System.Web.UI.WebControls.Label txtTotalPrices;
        protected System.Web.UI.WebControls.Label txtCurrencySystem;
        protected System.Web.UI.WebControls.Label txtParkingTypeName;
        /// <summary>
        /// Editable area used for the new contract. DisplayPaymentTypeData resets it to the listed
        /// area in txtArea.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtParkingArea;
        protected System.Web.UI.WebControls.RangeValidator rgvParkingArea;
        /// <summary>
        /// When checked, editing one of the unit price, total price, discount or area fields makes
        /// CheckData recompute the related fields. When unchecked, only the mortgage split is
        /// refreshed.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox ckbCacl;
        protected System.Web.UI.WebControls.Label lblParkingName;
        /// <summary>
        /// Set from the session on every request and left at 0 when the session has no user. It is
        /// used as the lock owner when locking and unlocking the old spot.
        /// </summary>
        private int nUserID;

        #region 页面事件过程

        #region 页面的装入与初始化
        /// <summary>
        /// Runs on every request, but all setup happens on the first request only. Later requests
        /// rely on view state and on the id text boxes filled here.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Read on every request, postbacks included, because ibtCancel_Click and
            // ibtFinish_Click use nUserID as the lock owner.
            if (Session["nUserID"] != null)
                nUserID = int.Parse(Session["nUserID"].ToString());

            //初始化 相关管业人员列表
            if (!this.Page.IsPostBack)
                InitUserName();
            
            //如果不是第一次加载页面，则返回
            if (!this.Page.IsPostBack)
            {
                // Starts in new-change mode. The view branch below overwrites txtIsQuery with "1".
                int nQuery = 0;//当此值为0时表示正常认购 为1时表示只查询
                // The delete button asks the user to confirm in the browser before it posts back.
                // The null check stops the attribute from being added twice.
                if (this.ibtDeleteProcess.Attributes["OnClick"] == null)
                    this.ibtDeleteProcess.Attributes["OnClick"] = "javascript:return confirm('确认删除？')";
                //合同Id号
                if (Request.Params["nParkingID"] != null)
                {
                    // The old contract is not passed in. It is looked up as the contract on this
                    // spot with nActivityStatus 1.
                    txtParkingID.Text = Request.Params["nParkingID"].ToString();
                    // When no active contract is found, GetContractID returns 0.
                    txtOldContractID.Text = this.GetContractID(int.Parse(txtParkingID.Text)).ToString();
                }

                txtIsQuery.Text = nQuery.ToString();
                //查询 换车位
                if (Request.Params["nParkingEventID"] != null)
                {
                    // View mode: rebuild every section from the stored change record and the two
                    // contracts it links.
                    ParkingChangesDetail objChangeParkingInfo = new ParkingChangesDB().GetParkingChangesInfo(int.Parse(Request.Params["nParkingEventID"].ToString()));
                    if (objChangeParkingInfo != null)
                    {
                        // The payment and currency lists must be filled before GetContractInfo and
                        // InitNewContract try to select items in them through ddlSelete.
                        this.GetPaymentTypeAndCurrencyInfo();
                        this.GetContractInfo(objChangeParkingInfo.nOldParkingContractID);
                        this.InitChangeParking(objChangeParkingInfo.nParkingEventID);
                        // The order matters. GetParkingInfo seeds the sale prices from the spot's
                        // list prices, then InitNewContract overwrites them with the saved
                        // contract's prices, so the screen shows what was actually agreed.
                        this.GetParkingInfo(objChangeParkingInfo.nNewParkingID);
                        this.InitNewContract(objChangeParkingInfo.nNewParkingContractID);
                        // Stores the ids so that DisplaySaleProcess and the finish handler can
                        // read them on later postbacks.
                        txtNewParkingID.Text = objChangeParkingInfo.nNewParkingID.ToString();
                        txtNewContractID.Text = objChangeParkingInfo.nNewParkingContractID.ToString();
                        txtOldContractID.Text = objChangeParkingInfo.nOldParkingContractID.ToString();
                        this.DisplaySaleProcess();
                        txtIsQuery.Text = "1";
                        // In view mode the finish button turns into a link to the financial
                        // operation for the old contract. Validation is turned off so the
                        // read-only fields cannot block it.
                        ibtFinish.ImageUrl = "../../Images/Stat-009.gif";
                        ibtFinish.AlternateText = "财务操作";
                        this.ibtFinish.CausesValidation = false;
                        this.ibtSelectParking.Visible = false;
                        this.ibtCreateProcessAgain.Visible = false;
                        // In view mode every button that would change the contract or its process
                        // rows is hidden.
                        this.ibtCreateProcessAgain.Visible = false;
                        this.ibtAddProcess.Visible = false;
                        this.ibtEditProcess.Visible = false;
                        this.ibtDeleteProcess.Visible = false;
                        // Recomputes the mortgage and down payment from the restored sale total,
                        // percentage and payment method.
                        this.GetMortgageMony();
                    }
                }
                //处理 换车位
                else
                {
                    //初始支付类型 币种类型
                    txtNewParkingID.Text = "-1";
                    // New-change mode. No new spot yet, so txtNewParkingID holds "-1" until the
                    // spot picker sends one back.
                    this.GetPaymentTypeAndCurrencyInfo();
                    //查询合同信息
                    this.GetContractInfo(int.Parse(txtOldContractID.Text));
                    //初始化
                    this.InitData();
                    // nNewParkingID comes back on the query string after the user picks a spot
                    // through ibtSelectHouse_Click.
                    if (Request.Params["nNewParkingID"] != null)
                    {
                        txtNewParkingID.Text = Request.Params["nNewParkingID"].ToString();
                        //查询新车位信息
                        this.GetParkingInfo(int.Parse(txtNewParkingID.Text));
                        CheckData objTotal = new CheckData();
                        // Passes mode code 3, the same code txtDiscount_TextChanged uses, so the
                        // sale fields are recomputed from the seeded discount against the new
                        // spot's list total.
                        int nRet = objTotal.nCalculateTxTValue(txtSaleUnitPrice, txtSaleTotalPrices, txtDiscount, txtParkingArea, ddlCurrencySystem.SelectedItem.Value, decimal.Parse(txtTotalPrices.Text), 3, this.nGetCompanyID());
                        GetMortgageMony();
                    }
                    // Locks the old spot (product type 2) for this user. ibtCancel_Click and
                    // ibtFinish_Click release it with the same fields and nLockStatus 1.
                    ProductLockDetail entryLockProduct = new ProductLockDetail();
                    entryLockProduct.nLockStatus = 0;
                    entryLockProduct.nLockUserID = nUserID;
                    entryLockProduct.nProductID = int.Parse(txtParkingID.Text);
                    entryLockProduct.nProductType = 2;
                    entryLockProduct.sLockReason = "换车位";

                    int nLockRet = new ProcessMng().nLockProduct(entryLockProduct);

                    // A negative result means the lock was refused. The user is sent back to the
                    // spot's flow-control page, and the change cannot begin.
                    if (nLockRet < 0)
                        Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/Parkingflowcontrol.aspx?nParkingID=" + txtParkingID.Text);


                    // Toggles the new-spot section's visibility so the wizard starts on that step.
                    this.Setup(1);
                }
            }

        }
        #endregion


        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Event handlers must be wired before base.OnInit runs, so InitializeComponent comes
        /// first. The project's page registration runs after the base initialization.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            //注册
            CALDETEC_PageInit(this);
        }
		
        /// <summary>
        ///        设计器支持所需的方法 - 不要使用代码编辑器修改
        ///        此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbtParking.Click += new System.EventHandler(this.lbtHouse_Click);
            this.lbtNewParking.Click += new System.EventHandler(this.lbtNewHouse_Click);
            this.lbtApply.Click += new System.EventHandler(this.lbtApply_Click);
            this.lbtCheck.Click += new System.EventHandler(this.lbtCheck_Click);
            
            this.lbtNewContract.Click += new System.EventHandler(this.lbtNewContract_Click);
            this.lbtPoundage.Click += new System.EventHandler(this.lbtPoundage_Click);
            this.lbtProcess.Click += new System.EventHandler(this.lbtProcess_Click);
            
            this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
            this.ibtNewHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewHouseOpen_Click);
            this.ibtSelectParking.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSelectHouse_Click);
            this.ibtNextNewParking.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextNewHouse_Click);
            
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
            this.txtParkingArea.TextChanged += new System.EventHandler(this.txtParkingArea_TextChanged);
            this.txtSaleTotalPrices.TextChanged += new System.EventHandler(this.txtSaleTotalPrices_TextChanged);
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
            this.ibtCancel.Unload += new EventHandler(ibtCancel_Unload);
            this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

        #endregion

        #region 用户自定义函数

        //初始化 相关管业人员列表
        private void InitUserName()
        {
            // Fills the salesperson list with the users of the session's project. The list shows
            // sName, and nUserID is the value.
            UsersDB dbUsers = new UsersDB();
            // The filter is given as parallel arrays: column names and matching condition
            // fragments. Here that means nProjectID = the session's project id.
            UsersDetail[] dtUsers = dbUsers.GetUsersInfo(new string[] { "*" }, new string[] { "nProjectID" }, new string[] { "=" + Session["nProjectID"].ToString() });
            //将查询到的业务员fo放入DataTable中
            System.Data.DataTable dtUserName =
                Common.ArraryToDataTable.rConvertArraryToDataTable(dtUsers, typeof(UsersDetail));
            this.ddlUserName.DataSource = dtUserName;
            this.ddlUserName.DataTextField = "sName";
            this.ddlUserName.DataValueField = "nUserID";
            this.ddlUserName.DataBind();
        }

        //获取合同活动状态
        private int GetContractID(int nParkingID)
        {
            // Returns the id of the first contract on this spot whose nActivityStatus is 1. A null
            // result from the query gives 0.
            ParkingContractsDetail[] dtC = new ParkingContractsDB().GetParkingContractsInfo(
                                                     new string[] { "nParkingContractID", "sCustomerName" },
                                                     new string[] { "nParkingID", "nActivityStatus" },
                                                     new string[] { " = " + nParkingID.ToString(), " = 1" });
            if (dtC != null)
                return dtC[0].nParkingContractID;
            return 0;
        }

        //初始化 换车位 , 注意：这里暗含的一个业务前提是： 认定了 新 旧 车位合同的支付方式是一样的
        //如 果有同时不同合同支付方式的情况 以下程序将不能正确执行 
        //1.显示换车位信息
        private void InitChangeParking(int nChangeParkingID)
        {
            // Copies the stored approvals, dates, refund amount and handling charge back into the
            // apply, check and poundage sections.
            ParkingChangesDetail objHTC = new ParkingChangesDB().GetParkingChangesInfo(nChangeParkingID);
            if (objHTC != null)
            {
                this.txtNewParkingID.Text = objHTC.nNewParkingID.ToString();
                this.txtReason.Text = objHTC.sReason;
                // Dates are shown in the short date format ("d") so they match what InitData
                // writes and what the range validators check.
                this.txtApplyDate.Text = objHTC.dtHandlingChargeDate.ToString("d");
                this.txtConfirm1.Text = objHTC.sSaleControl;
                this.txtMind1.Text = objHTC.sSaleControlOpinion;
                this.txtDate1.Text = objHTC.dtSaleControlCheckDate.ToString("d");
                this.txtConfirm2.Text = objHTC.sSaleManage;
                this.txtMind2.Text = objHTC.sSaleManageOpinion;
                this.txtDate2.Text = objHTC.dtSaleManageCheckDate.ToString("d");
                this.txtConfirm5.Text = objHTC.sMoneyBackConfirmBy;
                this.txtMind5.Text = objHTC.sMoneyBackConfirmMind;
                this.txtDate5.Text = objHTC.dtMoneyBackConfirmDate.ToString("d");
                this.txtConfirm6.Text = objHTC.sLeader;
                this.txtMind6.Text = objHTC.sLeaderOpinion;
                this.txtDate6.Text = objHTC.dtLeaderCheckDate.ToString("d");
                // Page_Load calls InitNewContract after this method, so this value is replaced by
                // the new contract's sales time.
                this.txtSalesTime.Text = objHTC.dtHandlingChargeDate.ToString("d");
                this.txtAmount.Text = objHTC.dlMoneyBackConfirm.ToString("n2");
                this.txtPoundage.Text = objHTC.dlHandlingCharge.ToString("n2");
                // The poundage section shows the current session user, not a stored operator.
                this.txtSales.Text = Session["sUserName"].ToString();
            }
        }

        //2.初始新车位合同
        private void InitNewContract(int nParkingContractID)
        {
            // Loads the saved new contract into the editable fields. Ratios are stored as
            // fractions and shown as percentages, so a dlTakeRatio of 0.7 becomes "70.00".
            ParkingContractsDetail objParkingContract = new ParkingContractsDB().GetParkingContractsInfo(nParkingContractID);
            if (objParkingContract != null)
            {
                this.txtMortgagePercent.Text = (objParkingContract.dlTakeRatio * 100).ToString("n2");
                this.txtDiscount.Text = (objParkingContract.dlDiscount * 100).ToString("n");
                this.txtSaleTotalPrices.Text = objParkingContract.dlSalePrice.ToString("n2");
                this.txtSaleUnitPrice.Text = objParkingContract.dlSaleUnitPrice.ToString("n2");
                this.txtSalesTime.Text = objParkingContract.dtSalesTime.ToString("d");
                // Payment templates are matched by template id and currencies by code, which are
                // the values GetPaymentTypeAndCurrencyInfo puts in the lists.
                ddlSelete(ddlPaymentMethod, objParkingContract.nPaymentTemplateID.ToString());
                ddlSelete(ddlCurrencySystem, objParkingContract.sCurrencySystemCode);
            }
        }

        //选中服务器控件Combobox的某Item
        private void ddlSelete(DropDownList objddl, String sID)
        {
            // Selects the first item whose value equals sID. An empty id, or an id with no
            // matching item, leaves the current selection as it is.
            if (sID != "")
            {
                for (int i = 0; i < objddl.Items.Count; i++)
                    if (sID == objddl.Items[i].Value.ToString())
                    {
                        objddl.SelectedIndex = i;
                        break;
                    }
            }
        }

        //初始化数据
        private void InitData()
        {
            // New-change defaults: every approval and sales date starts as today, and the operator
            // field shows the current user's name.
            this.txtApplyDate.Text = DateTime.Now.ToShortDateString();
            this.txtDate1.Text = DateTime.Now.ToShortDateString();
            this.txtDate2.Text = DateTime.Now.ToShortDateString();
            this.txtDate5.Text = DateTime.Now.ToShortDateString();
            this.txtDate6.Text = DateTime.Now.ToShortDateString();
            this.txtSalesTime.Text = DateTime.Now.ToShortDateString();
            this.txtSales.Text = new UsersDB().GetUsersInfo(nUserID).sName;
        }

        //获取新车位信息
        private void GetParkingInfo(int nParkingID)
        {
            // Shows the chosen new spot and seeds the editable sale fields with its list unit
            // price, list total and area. If no spot is found, all fields keep their values.
            ParkingsDetail objParking = new ParkingsDB().GetParkingsInfo(nParkingID);
            if (objParking != null)
            {
                this.txtparkingCode.Text = objParking.sparkingCode;
                this.txtParkingTypeName.Text = objParking.sParkingTypeName;
                this.txtArea.Text = objParking.dlArea.ToString();
                this.txtUnitPrice.Text = objParking.dlUnitPrice.ToString();
                this.txtTotalPrices.Text = objParking.dlTotalPrices.ToString();
                this.txtCurrencySystem.Text = objParking.sCurrencySystem;
                this.txtParkingTypeName.Text = objParking.sParkingTypeName;
                // Builds the display name as project-region-building-spot code.
                lblParkingName.Text = objParking.sProjectName + "-" + objParking.sRegionName + "-" + objParking.sBuildingName + "-" + objParking.sparkingCode.ToString();
                //新处理进程信息
                txtSaleUnitPrice.Text = objParking.dlUnitPrice.ToString("n2");
                txtSaleTotalPrices.Text = objParking.dlTotalPrices.ToString("n2");
                txtParkingArea.Text = objParking.dlArea.ToString("n2");
            }
        }


        //获取原合同信息
        private void GetContractInfo(int nParkingContractID)
        {
            // Fills the old-contract summary. It also seeds the new contract's currency, payment
            // method, discount and mortgage percentage from the old contract, so by default the
            // new contract keeps the old terms.
            ParkingContractsDetail objParkingContract = new ParkingContractsDB().GetParkingContractsInfo(nParkingContractID);
            if (objParkingContract != null)
            {
                this.lblCustomerName.Text = objParkingContract.sCustomerName;
                this.lblDate.Text = objParkingContract.dtSalesTime.ToShortDateString();
                this.lblPaymentType.Text = objParkingContract.sPaymentMethod;
                this.lblUnitPrice.Text = objParkingContract.dlSaleUnitPrice.ToString("n2");
                this.lblTotalPrice.Text = objParkingContract.dlSalePrice.ToString("n2");
                // A stored discount fraction of 0.95 is shown as "95.00". Finish divides this
                // label by 100 again to record the old discount.
                this.lblDiscount.Text = (objParkingContract.dlDiscount * 100).ToString("n");
                this.lblCurrency.Text = objParkingContract.sCurrencySystemCode;
                this.lblSales.Text = objParkingContract.sSales;
                this.lblStatue.Text = "可售";
                //初始换车位数据
                this.ddlSelete(this.ddlCurrencySystem, objParkingContract.sCurrencySystemCode);
                this.ddlSelete(this.ddlPaymentMethod, objParkingContract.nPaymentTemplateID.ToString());
                txtDiscount.Text = (objParkingContract.dlDiscount * 100).ToString("n");
                // The take ratio is turned into a percentage in the same way, for example 0.6
                // becomes "60.00".
                decimal dl = 0;
                dl = objParkingContract.dlTakeRatio * 100;
                txtMortgagePercent.Text = dl.ToString("n2");
            }
        }

        //获取支付方式和币种
        private void GetPaymentTypeAndCurrencyInfo()
        {
            // Rebuilds both lists from scratch, which is why Page_Load calls it before anything
            // tries to select items in them. A missing project or company in the session makes the
            // parse fail.
            int nProjectID = int.Parse(Session["nProjectID"].ToString());
            int nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            //支付模板
            string[] sColumns = new String[] { "*" };
            string[] sParamName = new String[] { "nProjectID", "nProductType" };
            // Only payment templates of this project with nProductType 2 are listed. That is the
            // product type this page uses for parking when locking.
            string[] sParamValue = new String[] { " = " + nProjectID.ToString(), " = 2 " };
            PaymentTemplateDetail[] objPaymentTemplates = new PaymentTemplateDB().GetPaymentTemplateInfo(sColumns, sParamName, sParamValue);
            // The list is cleared first so calling this method again does not add duplicate items.
            this.ddlPaymentMethod.Items.Clear();
            int i;
            for (i = 0; i < objPaymentTemplates.Length; i++)
                this.ddlPaymentMethod.Items.Add(new ListItem(objPaymentTemplates[i].sTemplateName, objPaymentTemplates[i].nTemplateID.ToString()));
            //币种
            CurrencySystemsDetail[] objCurrencySystems = new CurrencySystemsDB().GetCurrencySystemsInfo("*", "nCompanyID", "=" + nCompanyID.ToString());
            this.ddlCurrencySystem.Items.Clear();
            for (i = 0; i < objCurrencySystems.Length; i++)
                this.ddlCurrencySystem.Items.Add(new ListItem(objCurrencySystems[i].sCurrencySystemCode, objCurrencySystems[i].sCurrencySystemCode));
        }


        #region 改变价格等操作
        #region txtDiscount_TextChanged
        /// <summary>
        /// Discount is entered as a percentage.
        /// </summary>
        private void txtDiscount_TextChanged(object sender, System.EventArgs e)
        {
            // Text that does not parse is replaced with "100", meaning no discount. Saved as 100 /
            // 100, that is a factor of 1.
            try
            {
                decimal.Parse(this.txtDiscount.Text);
            }
            catch
            {
                this.txtDiscount.Text = "100";
            }

            // Only with auto-calculation on is CheckData called, here with mode code 3, to update
            // the related price fields from the new discount.
            if (ckbCacl.Checked)
            {
                CheckData objTotal = new CheckData();
                int nRet = objTotal.nCalculateTxTValue(txtSaleUnitPrice, txtSaleTotalPrices, txtDiscount, txtParkingArea, ddlCurrencySystem.SelectedItem.Value, decimal.Parse(txtTotalPrices.Text), 3, this.nGetCompanyID());
            }
            // The mortgage split is refreshed either way, because it depends on the sale total.
            GetMortgageMony();
        }
        #endregion

        #region txtSaleUnitPrice_TextChanged
        /// <summary>
        /// Unit price edited: with auto-calculation on, CheckData is called with mode code 2. The
        /// mortgage split is then refreshed from the resulting total.
        /// </summary>
        private void txtSaleUnitPrice_TextChanged(object sender, System.EventArgs e)
        {
            if (ckbCacl.Checked)
            {
                CheckData objTotal = new CheckData();
                int nRet = objTotal.nCalculateTxTValue(txtSaleUnitPrice, txtSaleTotalPrices, txtDiscount, txtParkingArea, ddlCurrencySystem.SelectedItem.Value, decimal.Parse(txtTotalPrices.Text), 2, this.nGetCompanyID());
            }
            GetMortgageMony();
        }
        #endregion

        #region txtSaleTotalPrices_TextChanged
        /// <summary>
        /// Total price edited: with auto-calculation on, CheckData is called with mode code 1. The
        /// mortgage split is then refreshed from the edited total.
        /// </summary>
        private void txtSaleTotalPrices_TextChanged(object sender, System.EventArgs e)
        {
            if (ckbCacl.Checked)
            {
                CheckData objTotal = new CheckData();
                int nRet = objTotal.nCalculateTxTValue(txtSaleUnitPrice, txtSaleTotalPrices, txtDiscount, txtParkingArea, ddlCurrencySystem.SelectedItem.Value, decimal.Parse(txtTotalPrices.Text), 1, this.nGetCompanyID());

            }
            GetMortgageMony();
        }
        #endregion


        #region DisplayPaymentTypeData
        /// <summary>
        /// Resets the new contract's pricing from a payment template. It takes the template's bank
        /// ratio as the mortgage percentage, applies the template discount to the list unit price,
        /// and multiplies by the listed area.
        /// </summary>
        private void DisplayPaymentTypeData(int nTemplateID)
        {
            PaymentTemplateDetail objPaymentTemplate = new PaymentTemplateDB().GetPaymentTemplateInfo(nTemplateID);

            this.txtMortgagePercent.Text = (objPaymentTemplate.dlBankTakeRatio * 100).ToString("n2");
            // A template discount of 0 is treated as 1, meaning no discount, so the sale price
            // does not drop to zero.
            if (objPaymentTemplate.dlDiscount == 0)
                objPaymentTemplate.dlDiscount = 1;
            this.txtDiscount.Text = objPaymentTemplate.dlDiscount.ToString("n");
            // Turns the fraction into a percentage: a template discount of 0.95 becomes "0.95",
            // then 95.
            this.txtDiscount.Text = (decimal.Parse(this.txtDiscount.Text) * 100).ToString();
            this.txtParkingArea.Text = this.txtArea.Text;
            decimal dlArea = decimal.Parse(txtParkingArea.Text);
            // Worked example: list unit price 1000 and discount 95 give 1000 × 95 / 100 = 950.
            // With an area of 12.5 the sale total becomes 11875.00.
            decimal dlSaleUnitPrice = decimal.Parse(txtUnitPrice.Text) * decimal.Parse(txtDiscount.Text) / 100;
            decimal dlSaleTotalPrices = dlArea * dlSaleUnitPrice;
            this.txtSaleUnitPrice.Text = dlSaleUnitPrice.ToString("n2");
            this.txtSaleTotalPrices.Text = dlSaleTotalPrices.ToString("n2");
        }

        #endregion

        #region ddlPaymentMethod_SelectedIndexChanged
        /// <summary>
        /// The guard skips the template reload when the list is empty. GetMortgageMony still runs
        /// and leaves the labels unchanged if there is no selection.
        /// </summary>
        private void ddlPaymentMethod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.ddlPaymentMethod.Items.Count > 0)
                DisplayPaymentTypeData(int.Parse(this.ddlPaymentMethod.SelectedItem.Value));
            GetMortgageMony();
        }
        #endregion

        #region GetMortgageMony
        /// <summary>
        /// Splits the current sale total into mortgage and down payment. It asks ProcessMng for the
        /// mortgage amount of a payment with nothing paid yet, under the selected template and
        /// percentage, and the down payment is the total minus that amount.
        /// </summary>
        private void GetMortgageMony()
        {
            try
            {
                ProcessAmountDetail entryProcessAmount = new ProcessAmountDetail();
                entryProcessAmount.dlHavePaidMoney = 0;
                entryProcessAmount.dlPayMoney = decimal.Parse(this.txtSaleTotalPrices.Text);
                entryProcessAmount.nPaymentTemplateID = int.Parse(this.ddlPaymentMethod.SelectedItem.Value);
                // The percentage box holds a value like "70", which is turned into the fraction
                // 0.7 before the call.
                decimal dlMortgagePercent = decimal.Parse(this.txtMortgagePercent.Text) / 100;
                decimal mortgageMony = new ProcessMng().dlGetMortgageMony(entryProcessAmount, dlMortgagePercent);
                this.txtMortgage.Text = mortgageMony.ToString("n2");
                // Worked example: sale total 100000 and a returned mortgage of 70000 give a down
                // payment of 30000.00.
                this.txtFirstPay.Text = (decimal.Parse(this.txtSaleTotalPrices.Text) - mortgageMony).ToString("n2");
            }
            catch
            {

            }
        }
        #endregion


        #endregion

        //生成进程
        private int SaveContractAndH2C()
        {
            // Saves the provisional new contract and builds its payment process. It returns the
            // new contract id, a negative error code, or 0 when no new spot is chosen.
            int ret = 0;
            if (this.txtNewParkingID.Text != "-1")
            {
                //1.先将新合同作废 (在重新编辑提交时处理)
                //not null 表示 进行中的认购合同已存在 先作废
                if (int.Parse(this.txtNewContractID.Text) != 0)
                    new ProcessDB().nBackProcess(int.Parse(this.txtNewContractID.Text), 1);

                //2.初始存合同数据
                ParkingContractsDetail objParkingContractInfo = new ParkingContractsDB().GetParkingContractsInfo(int.Parse(this.txtOldContractID.Text));
                objParkingContractInfo.nParkingID = int.Parse(this.txtNewParkingID.Text);
                objParkingContractInfo.nOldParkingContractID = int.Parse(this.txtOldContractID.Text);
                objParkingContractInfo.nProjectID = int.Parse(Session["nProjectID"].ToString());
                // The new record gets history status 13 and activity status 0. GetContractID looks
                // only for activity status 1, so this record is not found as the spot's active
                // contract.
                objParkingContractInfo.nHistoryStatus = 13;
                objParkingContractInfo.nActivityStatus = 0;
                objParkingContractInfo.sParkingCode = txtparkingCode.Text;
                objParkingContractInfo.dtContractTime = DateTime.Parse(this.txtSalesTime.Text);
                objParkingContractInfo.dtSalesTime = DateTime.Parse(this.txtSalesTime.Text);
                // Percentages on screen are stored as fractions, so "70.00" becomes 0.7 and a
                // discount of "95" becomes 0.95.
                objParkingContractInfo.dlTakeRatio = decimal.Parse(txtMortgagePercent.Text) / 100;
                objParkingContractInfo.dlTakeMoney = decimal.Parse(this.txtMortgage.Text);
                objParkingContractInfo.sCurrencySystemCode = this.ddlCurrencySystem.SelectedItem.Text;
                objParkingContractInfo.nPaymentTemplateID = int.Parse(this.ddlPaymentMethod.SelectedItem.Value);
                objParkingContractInfo.sPaymentMethod = this.ddlPaymentMethod.SelectedItem.Text;
                objParkingContractInfo.sCustomerName = this.lblCustomerName.Text;
                objParkingContractInfo.sSales = ddlUserName.SelectedItem.Text;
                objParkingContractInfo.nUserID = int.Parse(Session["nUserID"].ToString());
                //新字段
                objParkingContractInfo.dlParkingArea = decimal.Parse(this.txtParkingArea.Text);
                objParkingContractInfo.dlFirstMoney = decimal.Parse(this.txtFirstPay.Text);
                objParkingContractInfo.dlDiscount = decimal.Parse(this.txtDiscount.Text) / 100;
                objParkingContractInfo.dlSaleUnitPrice = decimal.Parse(this.txtSaleUnitPrice.Text);
                objParkingContractInfo.dlSalePrice = decimal.Parse(this.txtSaleTotalPrices.Text);
                objParkingContractInfo.dlParkingTotalPrice = decimal.Parse(this.txtTotalPrices.Text);
                //3- 存进程去
                OperatorDetail entryOperator = new OperatorDetail();
                entryOperator.dtOperatorDate = DateTime.Today;
                entryOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                entryOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
                entryOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());
                //插入合同及车位状态记录日志
                ret = new ParkingContractMng().nInsertParikingContract(objParkingContractInfo, entryOperator);

                // On failure the code is logged, turned into a readable message through the error
                // table, and shown in a browser alert.
                if (ret < 0)
                {
                    TraceDebug.nWriteLog(0, "认购车位(新增合同出错)", "SaveContractAndH2C", "返回值=" + ret.ToString());
                    //获取错误信息
                    ErrorInformationsDetail objE = new ErrorInformationsDB().GetErrorInformationsInfo(ret);
                    string s = "<script language= javascript>alert('操作数据库错误：" + objE.sErrorDescription + "');</script>";
                    Response.Write(s);
                    return ret;
                }

                ProcessAmountDetail entryProcessAmount = new ProcessAmountDetail();
                entryProcessAmount.dlHavePaidMoney = 0;
                entryProcessAmount.dlPayMoney = decimal.Parse(this.txtSaleTotalPrices.Text);
                entryProcessAmount.nPaymentTemplateID = objParkingContractInfo.nPaymentTemplateID;
                entryProcessAmount.sCurrencySystem = objParkingContractInfo.sCurrencySystemCode;
                //3.重新生成任务
                decimal dlMortgagePercent = decimal.Parse(this.txtMortgagePercent.Text) / 100;
                // Creates the payment schedule for the new contract, starting today, and returns
                // the mortgage amount actually assigned.
                decimal mortgageMony = new ParkingProcessMng().nCreateParkingProcessTemplate(entryProcessAmount, ret, objParkingContractInfo.nJoinHouseContract, System.DateTime.Today, dlMortgagePercent);
                this.txtMortgage.Text = mortgageMony.ToString("n2");
                // The percentage is recomputed from the real mortgage. For example, a mortgage of
                // 69500 on 100000 shows "69.50", and the down payment becomes 30500.00.
                this.txtMortgagePercent.Text = (mortgageMony / entryProcessAmount.dlPayMoney * 100).ToString("n2");
                this.txtFirstPay.Text = (entryProcessAmount.dlPayMoney - mortgageMony).ToString("n2");
            }
            else
                Response.Write("<script language = 'javascript'>alert('没有选择新车位，请选择新车位！');</script>");
            return ret;
        }


        #region lbtButton_Click

        /// <summary>
        /// Each section's link and open button call Setup with its section number: 0 old spot, 1
        /// new spot, 2 application, 3 approvals, 4 new contract, 5 poundage, 6 process.
        /// </summary>
        private void lbtHouse_Click(object sender, System.EventArgs e)
        {
            this.Setup(0);
        }
        private void lbtApply_Click(object sender, System.EventArgs e)
        {
            this.Setup(2);
        }
        private void lbtCheck_Click(object sender, System.EventArgs e)
        {
            this.Setup(3);
        }
        private void lbtNewHouse_Click(object sender, System.EventArgs e)
        {
            this.Setup(1);
        }


        private void lbtNewContract_Click(object sender, System.EventArgs e)
        {
            this.Setup(4);
        }
        private void lbtPoundage_Click(object sender, System.EventArgs e)
        {
            this.Setup(5);
        }
        private void lbtProcess_Click(object sender, System.EventArgs e)
        {
            this.Setup(6);
        }


        #endregion

        #region ImagBtn_Click

        private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.Setup(0);
        }
        private void ibtNewHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.Setup(1);
        }
        private void ibtApplyOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.Setup(2);
        }
        private void ibtCheckOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.Setup(3);
        }
        private void ibtNewContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.Setup(4);
        }
        private void ibtPoundageOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.Setup(5);
        }
        private void ibtProcessOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.Setup(6);
        }

        #endregion

        #region Setup
        /// <summary>
        /// Toggles the visibility of one section. It then brings every section's marker image and
        /// open/close icon into line with its panel's current visibility, so the icons stay right
        /// whatever set the panels.
        /// </summary>
        private void Setup(int nSetupNo)
        {

            try
            {
                // A number outside 0 to 6 toggles nothing but still updates the icons.
                switch (nSetupNo)
                {
                    case 0:
                        this.pnlHouseInfo.Visible = !this.pnlHouseInfo.Visible;
                        break;
                    case 1:
                        this.pnlNewHouseInfo.Visible = !this.pnlNewHouseInfo.Visible;
                        break;
                    case 2:
                        this.pnlApplyInfo.Visible = !this.pnlApplyInfo.Visible;
                        break;
                    case 3:
                        this.pnlCheckInfo.Visible = !this.pnlCheckInfo.Visible;
                        break;
                    case 4:
                        this.pnlNewContractInfo.Visible = !this.pnlNewContractInfo.Visible;
                        break;
                    case 5:
                        this.pnlPoundageInfo.Visible = !this.pnlPoundageInfo.Visible;
                        break;
                    case 6:
                        this.pnlProcessInfo.Visible = !this.pnlProcessInfo.Visible;
                        // The process grid follows its panel, so a hidden grid is not rendered.
                        this.dgdSaleTempProcess.Visible = this.pnlProcessInfo.Visible;
                        break;
                }
                // An open section shows its marker and the tan-08 icon. A closed one hides the
                // marker and shows tan-07.
                if (this.pnlHouseInfo.Visible)
                {
                    this.imgHouse.Visible = true;
                    this.ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
                }
                else
                {
                    this.imgHouse.Visible = false;
                    this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
                }
                if (this.pnlNewHouseInfo.Visible)
                {
                    this.imgNewHouse.Visible = true;
                    this.ibtNewHouseOpen.ImageUrl = "../../Images/tan-08.gif";
                }
                else
                {
                    this.imgNewHouse.Visible = false;
                    this.ibtNewHouseOpen.ImageUrl = "../../Images/tan-07.gif";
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
            {
            }
        }
        #endregion

        #region ibtNextHouse_Click

        /// <summary>
        /// The next and previous handlers hide the current panel and the target panel, then let
        /// Setup toggle the target. The target was just set to hidden, so the toggle always opens
        /// it: false becomes true.
        /// </summary>
        private void ibtNextNewHouse_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlNewHouseInfo.Visible = false;
            this.pnlApplyInfo.Visible = false;
            this.Setup(2);
        }
        #endregion
        #region ibtNextApply_Click

        private void ibtNextApply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlApplyInfo.Visible = false;
            this.pnlCheckInfo.Visible = false;
            this.Setup(3);
        }

        #endregion

        #region ibtPreApply_Click

        private void ibtPreApply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlApplyInfo.Visible = false;
            this.pnlNewHouseInfo.Visible = false;
            this.Setup(1);
        }
        #endregion
        #region ibtNextCheck_Click
        private void ibtNextCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlCheckInfo.Visible = false;
            this.pnlNewContractInfo.Visible = false;
            this.Setup(4);
        }
        #endregion
        #region ibtPreCheck_Click

        private void ibtPreCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlApplyInfo.Visible = false;
            this.pnlCheckInfo.Visible = false;
            this.Setup(2);
        }
        #endregion

        #region ibtNextNewContract_Click

        //认购下一步
        private void ibtNextNewContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Only a new change saves data on this step. In view mode the button just moves on to
            // the poundage section.
            if (this.txtIsQuery.Text == "0")
            {
                int nRet = this.SaveContractAndH2C();
                // The save result is stored as the new contract id, so DisplaySaleProcess below
                // and the later steps work on the contract just created.
                this.txtNewContractID.Text = nRet.ToString();
                if (nRet < 0)
                {
                    Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
                    return;
                }
                // Shows the payment rows generated for the new contract and the amount still
                // unallocated.
                this.DisplaySaleProcess();
            }

            this.pnlNewContractInfo.Visible = false;
            this.pnlPoundageInfo.Visible = false;
            this.Setup(5);
        }
        #endregion

        #region ibtPreNewContract_Click

        //认购上一步
        private void ibtPreNewContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Hides the new-contract and new-spot panels, then toggles the approvals section.
            this.pnlNewContractInfo.Visible = false;
            this.pnlNewHouseInfo.Visible = false;
            this.Setup(3);
        }
        #endregion

        #region ibtNextPoundage_Click

        private void ibtNextPoundage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlPoundageInfo.Visible = false;
            this.pnlProcessInfo.Visible = false;
            this.Setup(6);
        }
        #endregion

        #region ibtPrePoundage_Click

        private void ibtPrePoundage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlPoundageInfo.Visible = false;
            this.pnlNewContractInfo.Visible = false;
            this.Setup(4);
        }
        #endregion

        #region ibtPreProcess_Click

        private void ibtPreProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlProcessInfo.Visible = false;
            this.pnlPoundageInfo.Visible = false;
            this.Setup(5);
        }

        #endregion
        #region 重新生成任务
        /// <summary>
        /// Builds the contract and its process again. SaveContractAndH2C backs out the previous
        /// provisional contract first. On success the grid is reloaded.
        /// </summary>
        private void ibtCreateProcessAgain_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            int nRet = this.SaveContractAndH2C();
            this.txtNewContractID.Text = nRet.ToString();
            if (nRet < 0)
                Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
            else
                this.DisplaySaleProcess();
        }
        #endregion


        /// <summary>
        /// Loads the new contract's payment-process rows, skipping rows whose nSystemOperateID is
        /// 0. It works out how much of the sale total the qualifying rows do not yet cover and
        /// binds the rows to the grid with readable dates.
        /// </summary>
        public void DisplaySaleProcess()
        {
            int nContractID = int.Parse(this.txtNewContractID.Text);
            //查询合同信息
            string[] sColumns = new String[] { "*" };
            string[] sParamName = new String[] { "nContractID", "nSystemOperateID" };
            string[] sParamValue = new String[] { "=" + nContractID, "<>0" };

            // A contract id of 0 means nothing has been saved yet, so there is nothing to show.
            if (nContractID == 0)
                return;

            string str = "";
            try
            {
                // The contract's currency is the target for converting each row's amount. If the
                // contract cannot be read, the method returns without changing the grid.
                str = new ParkingContractsDB().GetParkingContractsInfo(nContractID).sCurrencySystemCode;
            }
            catch
            {
                return;
            }

            SaleProcessTemplateDetail[] dtSaleProcess = new SaleProcessTemplateDB().GetSaleProcessTemplateInfo(sColumns, sParamName, sParamValue);
            //錯誤
            if (dtSaleProcess == null)
                TraceDebug.nWriteLog(0, "认购车位(查询进程表资料不存在)", "DisplayH2C", "sQueryContent=" + sColumns + ", sParamName=" + sParamName + ", sParamValue=" + sParamValue);
            else
            {
                decimal dlHave = 0;
                // Only rows with payment type 110 or 260 count toward the allocated amount. Each
                // is converted from its own currency into the contract's currency before it is
                // added.
                for (int i = 0; i < dtSaleProcess.Length; i++)
                    if (dtSaleProcess[i].nPaymentType == 110 || dtSaleProcess[i].nPaymentType == 260)
                        dlHave += dtSaleProcess[i].dlMoneyToPay * new CurrencySystemsDB().dlExchangeRateTransfer(dtSaleProcess[i].sCurrencySystemCode, str, int.Parse(Session["nCompanyID"].ToString()));
                // Worked example: sale total 100000 and qualifying rows converting to 30000 and
                // 65000 leave 5000.00 unallocated, which Finish will reject.
                this.txtUnDistruMoney.Text = (decimal.Parse(txtSaleTotalPrices.Text) - dlHave).ToString("n2");
                //转换成datatable
                System.Data.DataTable dtTemp = Common.ArraryToDataTable.rConvertArraryToDataTable
                    (dtSaleProcess, typeof(SaleProcessTemplateDetail));

                // String columns are added so the grid can show short dates instead of raw
                // DateTime values.
                dtTemp.Columns.Add(new DataColumn("sFinishTime", typeof(string)));
                dtTemp.Columns.Add(new DataColumn("sFinishTimeLimit", typeof(string)));
                for (int i = 0; i < dtTemp.Rows.Count; i++)
                {
                    dtTemp.Rows[i]["sFinishTimeLimit"] = DateTime.Parse(dtTemp.Rows[i]["dtFinishTimeLimit"].ToString()).ToString("d");
                    // A finish time of 1900-1-1 is shown as blank, and any other date in short
                    // format.
                    if (DateTime.Parse(dtTemp.Rows[i]["dtFinishTime"].ToString()) == DateTime.Parse("1900-1-1"))
                        dtTemp.Rows[i]["sFinishTime"] = "";
                    else
                        dtTemp.Rows[i]["sFinishTime"] = DateTime.Parse(dtTemp.Rows[i]["dtFinishTime"].ToString()).ToString("d");
                }
                //绑定
                this.dgdSaleTempProcess.DataSource = dtTemp;
                this.dgdSaleTempProcess.DataBind();
            }
        }

        #region 添加 编辑 删除进程信息
        /// <summary>
        /// Opens the process detail control in add mode (1) for the new contract. It needs at least
        /// one existing row in the grid.
        /// </summary>
        private void ibtAddProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.dgdSaleTempProcess.Items.Count == 0)
                return;
            this.pnlUCSaleTempProcessDetail.Visible = true;
            this.UCSaleTempProcessDetail1.SetSaleTempProcessData(0, int.Parse(this.txtNewContractID.Text), 1, 6);
            //重新绑定
            if (int.Parse(this.txtNewContractID.Text) != 0)
                this.DisplaySaleProcess();
        }

        /// <summary>
        /// Edits the selected row. The process id is read from the grid's first cell and passed to
        /// the detail control in mode 2.
        /// </summary>
        private void ibtEditProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.dgdSaleTempProcess.SelectedItem == null)
                return;
            int nProcesssID = int.Parse(this.dgdSaleTempProcess.SelectedItem.Cells[0].Text);
            this.pnlUCSaleTempProcessDetail.Visible = true;
            this.UCSaleTempProcessDetail1.SetSaleTempProcessData(nProcesssID, int.Parse(this.txtNewContractID.Text), 2, 6);

        }

        /// <summary>
        /// Deletes the selected process row straight away, after the browser confirmation set in
        /// Page_Load, and reloads the grid so the unallocated amount is recalculated.
        /// </summary>
        private void ibtDeleteProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.dgdSaleTempProcess.SelectedItem == null)
                return;
            int nProcesssID = int.Parse(this.dgdSaleTempProcess.SelectedItem.Cells[0].Text);
            new SaleProcessTemplateDB().nDeleteSaleProcessTemplate(nProcesssID);
            this.DisplaySaleProcess();
        }
        #endregion

        #region 车位换完成进程处理
        /// <summary>
        /// New-change mode: checks that a spot is chosen, that process rows exist and that all
        /// money is allocated. It then marks the new spot, finalises the contract, records the
        /// change, unlocks the old spot and redirects. View mode redirects to the payment operation
        /// instead.
        /// </summary>
        private void ibtFinish_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            CheckData objCheckData = new CheckData();
            if (this.txtIsQuery.Text == "0")
            {
                if (this.txtNewParkingID.Text != "-1")
                {
                    if (this.dgdSaleTempProcess.Items.Count == 0)
                        Response.Write("<script language = 'javascript'>alert('车位认购进程未完成！');</script>");
                    else
                    {
                        try
                        {
                            // Only a positive unallocated amount blocks completion. Zero or a
                            // negative amount passes, and text that cannot be parsed is treated as
                            // an error.
                            if (decimal.Parse(this.txtUnDistruMoney.Text) > 0)
                            {
                                Response.Write("<script language = 'javascript'>alert('款项分配不正确！');</script>");
                                return;
                            }
                        }
                        catch
                        {
                            Response.Write("<script language = 'javascript'>alert('款项分配不正确！');</script>");
                            return;
                        }
                        //锁定住宅单元
                        int nRet = new ParkingsDB().nModifyParkingStatus(int.Parse(this.txtNewParkingID.Text), 2);
                        // Response.Redirect ends the request, so for either nonzero result nothing
                        // below runs. The steps below run only when nRet is 0.
                        if (nRet == -10021)
                        {
                            Response.Write("<script language = 'javascript'>alert('此车位已被他人锁定,不可再次进行认购！');</script>");
                            Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nParkingID=" + this.txtParkingID.Text);
                        }
                        else if (nRet != 0)
                        {
                            Response.Write("<script language = 'javascript'>alert('锁定车位失败,请稍后再进行认购！');</script>");
                            Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nParkingID=" + this.txtParkingID.Text);
                        }

                        #region//业务过程
                        OperatorDetail entryOperator = new OperatorDetail();
                        entryOperator.dtOperatorDate = DateTime.Today;
                        entryOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                        entryOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
                        entryOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());
                        // Reloads the provisional contract and writes the final mortgage amount,
                        // ratio and change reason onto it before the change itself is recorded.
                        ParkingContractsDetail objParkingContract = new ParkingContractsDB().GetParkingContractsInfo(int.Parse(this.txtNewContractID.Text));
                        objParkingContract.dlTakeMoney = decimal.Parse(this.txtMortgage.Text);
                        objParkingContract.dlTakeRatio = decimal.Parse(this.txtMortgagePercent.Text) / 100;
                        objParkingContract.sRemark = this.txtReason.Text;
                        new ParkingContractsDB().nUpdateParkingContracts(objParkingContract);

                        // Event type 3 is logged against the old spot but linked to the new
                        // contract. Its description records the customer and the new spot code.
                        ParkingEventsDetail entryHouseEvent = new ParkingEventsDetail();
                        entryHouseEvent.dtApplyDate = DateTime.Today;
                        entryHouseEvent.dtConfirmDate = DateTime.Today;
                        entryHouseEvent.dtHappenDateTime = DateTime.Today;
                        entryHouseEvent.nParkingContractID = int.Parse(this.txtNewContractID.Text);
                        entryHouseEvent.nEventType = 3;
                        entryHouseEvent.nParkingID = int.Parse(txtParkingID.Text);
                        entryHouseEvent.nProjectID = int.Parse(Session["nProjectID"].ToString());
                        entryHouseEvent.sDescription = DateTime.Today.ToString("d") + "--客户：" + objParkingContract.sCustomerName + "--换车位到:" + objParkingContract.sParkingCode;
                        entryHouseEvent.sExecutor = Session["nUserID"].ToString();
                        entryHouseEvent.sFinanceChecker = this.txtConfirm5.Text;
                        // The finance check date is set only when txtDate5 parses as a date.
                        // Otherwise the entity keeps its default value.
                        if (objCheckData.IfStrtoDateTime(this.txtDate5.Text))
                            entryHouseEvent.dtFinanceCheckDate = DateTime.Parse(this.txtDate5.Text);

                        ParkingChangesDetail entryParkingChang = new ParkingChangesDetail();
                        entryParkingChang.nProjectID = int.Parse(Session["nProjectID"].ToString());
                        entryParkingChang.nNewParkingID = int.Parse(this.txtNewParkingID.Text);
                        entryParkingChang.sReason = this.txtReason.Text;
                        // Discounts are turned back from percentages into fractions. For example,
                        // the old contract's "95.00" becomes 0.95.
                        entryParkingChang.dlOldDiscount = decimal.Parse(this.lblDiscount.Text) / 100;
                        entryParkingChang.dlNewDiscount = decimal.Parse(this.txtDiscount.Text) / 100;
                        entryParkingChang.dlOldPrices = decimal.Parse(this.lblTotalPrice.Text);
                        // The new price recorded is the new spot's list total, not the edited sale
                        // total.
                        entryParkingChang.dlNewPrices = decimal.Parse(this.txtTotalPrices.Text);
                        entryParkingChang.nNewParkingContractID = int.Parse(this.txtNewContractID.Text);
                        entryParkingChang.nOldParkingContractID = int.Parse(this.txtOldContractID.Text);
                        entryParkingChang.dlMoneyBackConfirm = decimal.Parse(this.txtAmount.Text);
                        entryParkingChang.sMoneyBackConfirmBy = this.txtConfirm5.Text;
                        if (objCheckData.IfStrtoDateTime(this.txtDate5.Text))
                            entryParkingChang.dtMoneyBackConfirmDate = DateTime.Parse(this.txtDate5.Text);
                        entryParkingChang.sMoneyBackExecutor = this.txtConfirm5.Text;
                        entryParkingChang.sMoneyBackConfirmMind = this.txtMind5.Text;
                        entryParkingChang.dlHandlingCharge = decimal.Parse(this.txtPoundage.Text);
                        entryParkingChang.dtHandlingChargeDate = DateTime.Today;
                        entryParkingChang.sCurrencySystemCode = this.ddlCurrencySystem.SelectedItem.Text;
                        entryParkingChang.sSaleControl = this.txtConfirm1.Text;
                        entryParkingChang.dtSaleControlCheckDate = DateTime.Parse(this.txtDate1.Text);
                        entryParkingChang.sSaleControlOpinion = this.txtMind1.Text;
                        entryParkingChang.sSaleManage = this.txtConfirm2.Text;
                        entryParkingChang.dtSaleManageCheckDate = DateTime.Parse(this.txtDate2.Text);
                        entryParkingChang.sSaleManageOpinion = this.txtMind2.Text;
                        entryParkingChang.sLeader = this.txtConfirm6.Text;
                        entryParkingChang.dtLeaderCheckDate = DateTime.Parse(this.txtDate6.Text);
                        entryParkingChang.sLeaderOpinion = this.txtMind6.Text;
                        // Some fields are assigned a second time. The later assignments decide the
                        // saved values: the refund executor becomes the operator name in txtSales,
                        // the currency comes from SelectedItem.Value, and the charge date comes
                        // from txtApplyDate.
                        entryParkingChang.dlMoneyBackConfirm = decimal.Parse(this.txtAmount.Text);
                        entryParkingChang.sMoneyBackExecutor = this.txtSales.Text;
                        entryParkingChang.dlHandlingCharge = decimal.Parse(this.txtPoundage.Text);
                        entryParkingChang.sCurrencySystemCode = this.ddlCurrencySystem.SelectedItem.Value;
                        entryParkingChang.dtHandlingChargeDate = DateTime.Parse(this.txtApplyDate.Text);
                        entryParkingChang.nOldParkingContractID = int.Parse(this.txtOldContractID.Text);
                        entryParkingChang.nNewParkingContractID = int.Parse(this.txtNewContractID.Text);

                        // Writes the change record, the event and the operator details together. A
                        // negative result stops before the unlock and redirect, so the old spot
                        // stays locked.
                        nRet = new ParkingProcessMng().nParkingChange(entryParkingChang, entryHouseEvent, entryOperator);
                        if (nRet < 0)
                        {
                            Response.Write("<script language = 'javascript'>alert('换车位失败,请稍后再试！');</script>");
                            return;
                        }

                        // Releases the lock taken on the old spot in Page_Load, with the same
                        // product, type and owner and nLockStatus 1.
                        ProductLockDetail entryUnLockProduct = new ProductLockDetail();
                        entryUnLockProduct.nLockStatus = 1;
                        entryUnLockProduct.nLockUserID = nUserID;
                        entryUnLockProduct.nProductID = int.Parse(txtParkingID.Text);
                        entryUnLockProduct.nProductType = 2;
                        entryUnLockProduct.sLockReason = "换车位";

                        int nUnLockRet = new ProcessMng().nUnLockProduct(entryUnLockProduct);

                        #endregion
                        Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID=" + txtParkingID.Text);
                    }
                }
                else
                    Response.Write("<script language = 'javascript'>alert('没有选择新车位，请选择新车位！');</script>");
            }
            else
            {
                string sUrl = "";
                string sUrlPayment = "";
                sUrlPayment = "../Sales/Parking/ParkingSpot.aspx?nParkingID=" + this.txtNewParkingID.Text;
                // Packs the payment page for the old contract, plus a return to the new spot, into
                // one ReturnUrl value. The || and $$ separators are used so the nested parameters
                // are not split off by the outer query string.
                sUrl = "../../Include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" + this.txtOldContractID.Text + "$$nProductType=2||ReturnUrl=" + sUrlPayment;
                Response.Redirect(sUrl);
            }
        }


        #endregion


        #region 重新选择车位
        /// <summary>
        /// Sends the user to the spot picker with the old spot id and a return address to this
        /// page. Page_Load reads nNewParkingID when this page is requested again.
        /// </summary>
        private void ibtSelectHouse_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //URL参数
            string sPageInfo = "";
            string sUrl = "ReturnUrl=../Sales/Parking/ParkingChange.aspx";
            sPageInfo = sUrl;
            Response.Redirect("../SelectParking.aspx?nOldParkingID=" + this.txtParkingID.Text + "&" + sPageInfo);
        }
        #endregion

        #region 取消
        /// <summary>
        /// Abandons the change. It releases the lock on the old spot taken in Page_Load and returns
        /// to that spot's page. Any provisional new contract already saved is left as it is.
        /// </summary>
        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            ProductLockDetail entryUnLockProduct = new ProductLockDetail();
            entryUnLockProduct.nLockStatus = 1;
            entryUnLockProduct.nLockUserID = nUserID;
            entryUnLockProduct.nProductID = int.Parse(txtParkingID.Text);
            entryUnLockProduct.nProductType = 2;
            entryUnLockProduct.sLockReason = "换车位";

            int nUnLockRet = new ProcessMng().nUnLockProduct(entryUnLockProduct);

            Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" + this.txtParkingID.Text);
        }
        #endregion

        private void ibtCancel_Unload(object sender, System.EventArgs e)
        {

        }


        #region txtMortgagePercent_TextChanged
        /// <summary>
        /// A changed mortgage percentage only changes the split, so the other price fields are not
        /// recalculated.
        /// </summary>
        private void txtMortgagePercent_TextChanged(object sender, System.EventArgs e)
        {
            GetMortgageMony();
        }
        #endregion

        #region 币种改变时，相应的价格改变
        /// <summary>
        /// Converts from the company's local currency into the selected one, then sets the sale
        /// unit price to the list unit price times that rate. For example, 1000 at a rate of 0.15
        /// gives 150.00. The list price is used, not the discounted one.
        /// </summary>
        private void ddlCurrencySystem_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //获取本币币种
            string sLocalCurrencyCode = new CurrencySystemsDB().sGetLocalCurrencyCode(this.nGetCompanyID());
            //获取本币与当前币种的汇率
            decimal dlExchangeRate = new CurrencySystemsDB().dlExchangeRateTransfer(sLocalCurrencyCode, this.ddlCurrencySystem.SelectedItem.Value, this.nGetCompanyID());
            //利用汇率，转换当前单价和总价
            this.txtSaleUnitPrice.Text = (decimal.Parse(this.txtUnitPrice.Text) * dlExchangeRate).ToString("n2");
            // With auto-calculation on, the dependent fields are recomputed with mode code 2, as
            // if the unit price had been edited.
            if (ckbCacl.Checked)
            {
                int nRet = new CheckData().nCalculateTxTValue(txtSaleUnitPrice, txtSaleTotalPrices, txtDiscount, txtParkingArea, ddlCurrencySystem.SelectedItem.Value, decimal.Parse(txtTotalPrices.Text), 2, this.nGetCompanyID());
            }
            GetMortgageMony();
        }
        #endregion

        /// <summary>
        /// Area edited: with auto-calculation on, CheckData is called with mode code 4. The
        /// mortgage split is then refreshed.
        /// </summary>
        private void txtParkingArea_TextChanged(object sender, System.EventArgs e)
        {
            if (ckbCacl.Checked)
            {
                CheckData objTotal = new CheckData();
                int nRet = objTotal.nCalculateTxTValue(txtSaleUnitPrice, txtSaleTotalPrices, txtDiscount, txtParkingArea, ddlCurrencySystem.SelectedItem.Value, decimal.Parse(txtTotalPrices.Text), 4, this.nGetCompanyID());
            }
            GetMortgageMony();
        }

        #endregion
    }
}
