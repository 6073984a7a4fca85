/*
 * Backs a page for signing a parking contract. The first load fills the form from the contract and
 * the sales process named in the query string. The buttons save the contract and complete the
 * process, cancel, call nLogoutSignContract, print, or show more fields. The save, cancel and
 * logout paths each send an unlock for the garage product to ProcessMng and then redirect through
 * a wait page back to the parking-spot page. A new page object serves each request, so the IDs
 * travel in the text boxes and the user ID is read from session again on every postback.
 */
namespace ZenlaNor.Sales.Parking
{
    using System;
    using System.Drawing;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;


	using System.Data.SqlClient;
    using CALDETEC.DataAccess;
    using CALDETEC.Common.Data;

    public class ContractSubScribe : CALDETEC.Web.PageBase
    {
        protected ImageButton ibtPrint;
        protected ImageButton ImgBtnLogout;
        protected TextBox txtHouseID;
        protected TextBox txtContractID;
        protected TextBox txtProcessID;
        protected ImageButton ibtCancel;
        protected ImageButton ImgBtnAdd;
        protected TextBox txtPayBankAccount;
        protected TextBox txtPayBank;
        protected TextBox txtExportCertificateNo;
        protected TextBox txtSalesCertificateNo;
        protected Panel Panel1;
        protected TextBox txtGiveHouseTime;
        protected TextBox txtContractTime;
        protected TextBox txtNotarialState;
        protected TextBox TxtAribitrationMethod;
        protected TextBox txtUnitPriceOfManagement;
        protected TextBox txtsCntNo;
        protected ImageButton ibtDetail;
        protected RangeValidator rgvDiscountMoney;
        protected RangeValidator rgvDate1;
        protected RangeValidator rgvDate2;
        protected ValidationSummary ValidationSummary1;
        protected HtmlForm ProjectManage;
        protected System.Web.UI.WebControls.Image Image2;

        /// <summary>
        /// Not kept between requests; Page_Load sets it from the nUserID session key, and the
        /// button handlers use it as the lock user.
        /// </summary>
        int nUserID;
        /// <summary>
        /// Set only during the first load from the ReturnUrl query value, so only what renders on
        /// that request sees it.
        /// </summary>
        protected string strReturnUrl;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The button handlers run after Page_Load and need the user ID for their unlock calls.
            if (IsPostBack)
                nUserID = int.Parse(Session["nUserID"].ToString());
            if (!IsPostBack)
            {
                txtContractTime.Text = DateTime.Today.ToShortDateString();
                txtGiveHouseTime.Text = DateTime.Today.ToShortDateString();
                if (Request.Params["nProcessID"] != null)
                    txtProcessID.Text = Request.Params["nProcessID"].ToString();
                // Without nParkingID the first load stops here, after the dates and process ID are
                // set, and reads no contract.
                if (Request.Params["nParkingID"] != null)
                    txtHouseID.Text = Request.Params["nParkingID"].ToString();
                else
                    return;

                strReturnUrl = "";
                if (Request.Params["ReturnUrl"] != null)
                    strReturnUrl = Request.Params["ReturnUrl"];

                if (Request.Params["nContractID"] != null)
                    txtContractID.Text = Request.Params["nContractID"];

                txtContractTime.Text = DateTime.Today.ToShortDateString();
                txtGiveHouseTime.Text = DateTime.Today.ToShortDateString();

                ParkingContractsDB parkingContracts = new ParkingContractsDB();
                ParkingContractsDetail contracts = parkingContracts.GetParkingContractsInfo(int.Parse(txtContractID.Text));
                ProcessDB processdb = new ProcessDB();
                ProcessEntryDetail ProcessEntryInfo = processdb.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));

                ProcessEntryInfo = processdb.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
                // Status 1 is the value ImgBtnAdd_Click writes after saving. For such a process,
                // the add button gets another image and the stored contract values fill the form.
                // Otherwise the logout button is hidden, and view state keeps it hidden on
                // postbacks.
                if (ProcessEntryInfo.nCompleteStatus == 1)
                {
                    this.ImgBtnAdd.ImageUrl = "../../Images/finan-25.gif";

                    ParkingContractsDB dbContract = new ParkingContractsDB();
                    ParkingContractsDetail ContractInfo = new ParkingContractsDetail();
                    ContractInfo = dbContract.GetParkingContractsInfo(int.Parse(txtContractID.Text));
                    
                    this.txtGiveHouseTime.Text = ContractInfo.dtGiveParkingTime.ToShortDateString();
               
                    this.txtUnitPriceOfManagement.Text = contracts.dlUnitPriceManagement.ToString();
                    this.txtSalesCertificateNo.Text = contracts.sSalesCertificateNo;
                    this.txtPayBank.Text = contracts.sPayBank;
                    this.txtPayBankAccount.Text = contracts.sPayBankAccount;
                    this.TxtAribitrationMethod.Text = contracts.sArbitrationMethod;
                    this.txtNotarialState.Text = contracts.sNotarialState;
                    this.txtExportCertificateNo.Text = contracts.sExportCertificateNo;
                    this.txtsCntNo.Text=contracts.sContact;
                }
                else
                {
                    this.ImgBtnLogout.Visible = false;
                }

                nUserID = int.Parse(Session["nUserID"].ToString());
				ProductLockDetail DProductLock = new ProductLockDetail();
				// The first load releases the lock on this garage for the current user; a negative
				// result sends the user back through the wait page to the parking-spot page.
				DProductLock.nLockStatus = (int)CALDETEC.Common.Data.EnumProductLockStatus.UnLocked;
				DProductLock.nLockUserID = nUserID;
				DProductLock.nProductID = int.Parse(txtHouseID.Text);
				DProductLock.nProductType = (int)EnumProductType.Garage;
				DProductLock.sLockReason = "车位签约";
				int nResult = new CALDETEC.BusinessRules.ProcessMng().nUnLockProduct(DProductLock);

				if (nResult < 0)
                    Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/parking/Parkingspot.aspx?nParkingID=" + this.txtHouseID.Text);

            }
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);

            // Runs after the base Init, so the event wiring from InitializeComponent is already in
            // place when it is called.
            CALDETEC_PageInit(this);
        }

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ImgBtnLogout.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnLogout_Click);
			this.ibtPrint.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrint_Click);
			this.ibtDetail.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDetail_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

        private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
			ParkingContractsDB db = new ParkingContractsDB();
			CALDETEC.Common.Data.ParkingContractsDetail DContract = new ParkingContractsDetail();
			// The stored contract is read again and only the form's fields are overwritten, so its
			// other values stay as saved.
			DContract = db.GetParkingContractsInfo(int.Parse(txtContractID.Text));
            // DateTime.Parse uses the server's current culture, the same one ToShortDateString
            // used to fill the box on the first load.
            DContract.dtGiveParkingTime = DateTime.Parse(txtGiveHouseTime.Text);
            // A blank management price leaves the stored price unchanged.
            if (this.txtUnitPriceOfManagement != null && this.txtUnitPriceOfManagement.Text.Trim() != "")
                DContract.dlUnitPriceManagement = decimal.Parse(this.txtUnitPriceOfManagement.Text);
            DContract.sSalesCertificateNo = this.txtSalesCertificateNo.Text;
            DContract.sPayBank = this.txtPayBank.Text;
            DContract.sPayBankAccount = this.txtPayBankAccount.Text ;
            DContract.sArbitrationMethod = this.TxtAribitrationMethod.Text;
            DContract.sNotarialState = this.txtNotarialState.Text;
            DContract.sExportCertificateNo = this.txtExportCertificateNo.Text;
            DContract.sContact = this.txtsCntNo.Text;
            
			db.nUpdateParkingContracts(DContract);

            // The operator record comes from the session company, user and project IDs; a missing
            // or non-numeric value makes this handler throw before the process is updated.
            CALDETEC.Common.Data.OperatorDetail DOperator = new OperatorDetail();
            DOperator.dtOperatorDate = System.DateTime.Today;
            DOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            DOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
            DOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());

			ProcessDB ProcessDB = new ProcessDB();
			ProcessEntryDetail Process = ProcessDB.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
			// The contract date from the form becomes the process finish time. Status 1 marks the
			// process complete, and the next first load reads that status to show the completed
			// view.
			Process.dtFinishTime = DateTime.Parse(txtContractTime.Text);
			Process.nCompleteStatus = 1;
			CALDETEC.BusinessRules.ProcessMng mng = new CALDETEC.BusinessRules.ProcessMng();
			mng.nUpdateSalesProcess(Process,DOperator);
            // Runs only after the process update above has returned.
            new HousesDB().nModifyStatusByContract(int.Parse(txtContractID.Text));

			ProductLockDetail Producklock = new ProductLockDetail();
			// Releases the garage lock for the user ID that Page_Load read on this postback.
			Producklock.nLockStatus = (int)EnumProductLockStatus.UnLocked;
			Producklock.nLockUserID = nUserID;
			Producklock.nProductID = int.Parse(txtHouseID.Text);
			Producklock.nProductType = (int)EnumProductType.Garage;
			Producklock.sLockReason = "签约";
			int nResult = new CALDETEC.BusinessRules.ProcessMng().nUnLockProduct(Producklock);       
			
            Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl= waitandredirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID=" + this.txtHouseID.Text);
        }

        private void ImgBtnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            CALDETEC.Common.Data.OperatorDetail DOperator = new OperatorDetail();
            DOperator.dtOperatorDate = System.DateTime.Today;
            DOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            DOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
            DOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());

            CALDETEC.BusinessRules.ProcessMng mng = new CALDETEC.BusinessRules.ProcessMng();
            mng.nLogoutSignContract(int.Parse(txtProcessID.Text), DOperator);
			ProductLockDetail DProductLockInfo = new ProductLockDetail();
			DProductLockInfo.nLockStatus = (int)EnumProductLockStatus.UnLocked;
			DProductLockInfo.nLockUserID = nUserID;
			DProductLockInfo.nProductID = int.Parse(txtHouseID.Text);
			DProductLockInfo.nProductType = (int)EnumProductType.Garage;
			DProductLockInfo.sLockReason = "签约";
			int nResult = new CALDETEC.BusinessRules.ProcessMng().nUnLockProduct(DProductLockInfo);
            Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID=" + txtHouseID.Text);

        }

        private void ImgBtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
        }

        private void ibtPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string strScript = "<script language='JavaScript'>";
            // The contract ID is URL-encoded for the query string, then escaped for the
            // single-quoted script string it sits in. The preview opens in a window named
            // printView, which later clicks reuse.
            strScript += "\twindow.open ('../StatisticReport/PrintTemplate/DocPreview.aspx?nDocumentID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(this.txtContractID.Text)) + "&nProjectID=" + nGetProjectID().ToString() + "&nPageNum=0&nDocumentType=0&nDataObjectID=3', 'printView') </script>";
            Response.Write(strScript);
        }

        private void ibtDetail_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The button's image URL, kept in view state, doubles as the toggle state: tan-07
            // shows the panel and switches to tan-08, and any other URL hides it.
            if (this.ibtDetail.ImageUrl == "../../Images/tan-07.gif")
            {
                this.ibtDetail.ImageUrl = "../../Images/tan-08.gif";
                this.Panel1.Visible = true;
            }
            else
            {
                this.ibtDetail.ImageUrl = "../../Images/tan-07.gif";
                this.Panel1.Visible = false;
            }
	}

        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
			// Cancel only releases the garage lock and redirects; the contract and the process
			// stay as they were.
			ProductLockDetail DProductLockInfo = new ProductLockDetail();
			DProductLockInfo.nLockStatus = (int)EnumProductLockStatus.UnLocked;
			DProductLockInfo.nLockUserID = nUserID;
			DProductLockInfo.nProductID = int.Parse(txtHouseID.Text);
			DProductLockInfo.nProductType = (int)EnumProductType.Garage;
			DProductLockInfo.sLockReason = "签约";
			int nResult = new CALDETEC.BusinessRules.ProcessMng().nUnLockProduct(DProductLockInfo);

			Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl= waitandredirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID=" + this.txtHouseID.Text);
		}

        private void ImgBtnLogout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
			CALDETEC.Common.Data.OperatorDetail DOperator = new OperatorDetail();
			DOperator.dtOperatorDate = System.DateTime.Today;
			DOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			DOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
			DOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());

			CALDETEC.BusinessRules.ProcessMng mng = new CALDETEC.BusinessRules.ProcessMng();
			// Calls nLogoutSignContract for this process with the session operator, then releases
			// the lock the same way as cancel.
			mng.nLogoutSignContract(int.Parse(txtProcessID.Text) , DOperator);
			ProductLockDetail DProductLockInfo = new ProductLockDetail();
			DProductLockInfo.nLockStatus = (int)EnumProductLockStatus.UnLocked;
			DProductLockInfo.nLockUserID = nUserID;
			DProductLockInfo.nProductID = int.Parse(txtHouseID.Text);
			DProductLockInfo.nProductType = (int)EnumProductType.Garage;
			DProductLockInfo.sLockReason = "签约";
			int nResult = new CALDETEC.BusinessRules.ProcessMng().nUnLockProduct(DProductLockInfo);
			Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl= waitandredirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID=" + txtHouseID.Text);
		}
	}
}
