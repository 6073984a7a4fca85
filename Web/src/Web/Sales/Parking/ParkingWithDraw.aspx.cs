/*
 * Drives a page for returning a sold parking space, either starting a new return or viewing a
 * return event already on file. Page_Load reads the parking, contract and optional event ids from
 * the request. On first load it then either copies the saved return record into the form or locks
 * the space and fills in default dates. Four collapsible panels (space and contract details,
 * application, approvals, refund) are shown and hidden through Setup, which also keeps each
 * panel's marker image and toggle icon in step. On Finish, a new return is gathered into a
 * ParkingBacksDetail and saved with an operator log and a parking event, and then the lock is
 * released; when an event is being viewed, the user is sent on to the payment page instead. Cancel
 * releases the lock without saving.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.Common.Const;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using Microsoft.Web.UI.WebControls;

namespace Web.Sales.Parking
{
	/// <summary>
	/// ParkingWithDraw 的摘要说明。
	/// </summary>
	public class ParkingWithDraw : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Image imgHouse;
		protected System.Web.UI.WebControls.LinkButton lbtHouse;
		protected System.Web.UI.WebControls.Image imgApply;
		protected System.Web.UI.WebControls.LinkButton lbtApply;
		protected System.Web.UI.WebControls.Image imgCheck;
		protected System.Web.UI.WebControls.LinkButton lbtCheck;
		protected System.Web.UI.WebControls.Image imgWithdrawHouse;
		protected System.Web.UI.WebControls.LinkButton lbtWithDraw;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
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
		protected System.Web.UI.WebControls.TextBox txtConfirmByCharge;
		protected System.Web.UI.WebControls.TextBox txtChargeConfirmDate;
		protected System.Web.UI.WebControls.TextBox txtChargeProcessMind;
		protected System.Web.UI.WebControls.TextBox txtConfirmByManager;
		protected System.Web.UI.WebControls.TextBox txtManagerConfirmDate;
		protected System.Web.UI.WebControls.TextBox txtManagerProcessMind;
		protected System.Web.UI.WebControls.TextBox txtConfirmByFinancialPrincipal;
		protected System.Web.UI.WebControls.TextBox txtFinancialPrincipalConfirmDate;
		protected System.Web.UI.WebControls.TextBox txtFinancialParincipalProcessMind;
		protected System.Web.UI.WebControls.TextBox txtConfirmByProjectPrincipal;
		protected System.Web.UI.WebControls.TextBox txtProjectPrincipalDate;
		protected System.Web.UI.WebControls.TextBox txtProjectPrincipalProcessMind;
		protected System.Web.UI.WebControls.ImageButton ibtPreCheck;
		protected System.Web.UI.WebControls.ImageButton ibtNextCheck;
		protected System.Web.UI.WebControls.Panel pnlChechInfo;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtWithdrawOpen;
		protected System.Web.UI.WebControls.CheckBox cboBackMoney;
		protected System.Web.UI.WebControls.DropDownList lstBackHouseType;
		protected System.Web.UI.WebControls.Label lblMoneyName;
		protected System.Web.UI.WebControls.TextBox txtDiscountedMoney;
		protected System.Web.UI.WebControls.TextBox txtSalePrice;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayed;
		protected System.Web.UI.WebControls.TextBox txtTotalBack;
		protected System.Web.UI.WebControls.TextBox txtHandlingCharge;
		protected System.Web.UI.WebControls.Panel pnlWithdrawHouse;
		protected System.Web.UI.WebControls.ImageButton ibtFinish;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rgvApplyDate;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate2;
		protected System.Web.UI.WebControls.RangeValidator rgvDate5;
		protected System.Web.UI.WebControls.RangeValidator rgvDate6;
		protected System.Web.UI.WebControls.RangeValidator rgvDiscountMoney;
		protected System.Web.UI.WebControls.RangeValidator rgvBackAmount;
		protected System.Web.UI.WebControls.RangeValidator rgvPoundage;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.HtmlControls.HtmlTable tableBackMoney;

		/// <summary>
		/// Parking space id from the nParkingID request value, 0 when absent; used for the name
		/// label, the status label, the lock and the redirect URLs.
		/// </summary>
		private int nParkingID;
		/// <summary>
		/// Current user id read from session, 0 when no user is in session; it is the lock owner
		/// for both locking and unlocking.
		/// </summary>
		private int nUserID;
		
		/// <summary>
		/// True when the request carries nParkingEventID, which means an existing return event is
		/// being viewed; it switches ibtFinish_Click from saving to redirecting to the payment
		/// page.
		/// </summary>
		private bool bHouseEvent ;
		/// <summary>
		/// Contract being returned: taken from the query string, but replaced by the event's own
		/// contract when an event id is given and its record is found.
		/// </summary>
		private int nParkingContractID ;
		protected System.Web.UI.WebControls.Label lblParkingName;
		/// <summary>
		/// Return record that SetHouseBackDetail fills and nParkingBack receives; it is recreated
		/// on every request, so it only holds form data within the request that fills it.
		/// </summary>
		private CALDETEC.Common.Data.ParkingBacksDetail rParkingBackDetail;

		/// <summary>
		/// Fields are recomputed on every request because each postback is served by a new page
		/// instance; only the first load reads data and takes the lock, and later postbacks rely on
		/// view state for the controls.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			nUserID = 0;
			if(Session["nUserID"] != null)
				nUserID = int.Parse(Session["nUserID"].ToString());

			nParkingID = 0;
			this.nParkingContractID = 0;
			bHouseEvent = false;
			if(Request.Params["nParkingID"] != null)
				nParkingID = int.Parse(Request.Params["nParkingID"]);

			if( Request.Params["nParkingContractID"] != null )
				this.nParkingContractID = int.Parse(Request.Params["nParkingContractID"]);

			// When an event id is given, the event's contract overrides any nParkingContractID in
			// the query, and bHouseEvent is set even when no record comes back.
			if( Request.Params["nParkingEventID"] != null )
			{
				ParkingBacksDB rParkingBacksDB = new ParkingBacksDB();
				ParkingBacksDetail rParkingBacksDetail = rParkingBacksDB.GetParkingBacksInfo(int.Parse(Request.Params["nParkingEventID"].ToString()));
				if( rParkingBacksDetail != null )
					this.nParkingContractID = rParkingBacksDetail.nParkingContractID;

				bHouseEvent = true;
			}


			rParkingBackDetail = new ParkingBacksDetail();
			if( !this.Page.IsPostBack )
			{
				//初始化页面
				cboBackMoney.Checked = false;		
				// Refund inputs start disabled with Finish hidden; ticking cboBackMoney enables
				// them again.
				DisableWithdrawHouse();

				//根据 nParkingID  nParkingContractID
				GetParkingInfo( this.nParkingID );
				// When the contract exists, GetContractInfo also fills the money boxes through
				// ShowMoney.
				GetContractInfo( this.nParkingContractID );


				//如果申请状态已经进行了审批,则读取审批信息
				if( Request.Params["nParkingEventID"] != null )
				{
					int nParkingEventID = 0;
					nParkingEventID = int.Parse(Request.Params["nParkingEventID"].ToString());
					// The event record is fetched a second time here, into the shared field, so
					// that it can be copied into the form.
					rParkingBackDetail = new ParkingBacksDB().GetParkingBacksInfo(nParkingEventID);

					// Order matters: InitHouseBackInfo writes the saved refund total into
					// txtTotalBack, then ShowMoney sets that box to the paid amount whenever
					// payment statistics are returned.
					InitHouseBackInfo(rParkingBackDetail);
					//重新读取钱款
					ShowMoney();

					// When viewing an event, Finish is shown even though the refund inputs stay
					// disabled, and clicking it leads to the payment page rather than saving.
					ibtFinish.Width = Unit.Pixel(70);
					ibtFinish.ImageUrl = "../../Images/Stat-009.gif";
					this.ibtFinish.Visible = true;
				}
				else
				{
					//如果是第一次进入申请退车位事件,加锁
					//step1 加锁
					ProductLockDetail rProductLockDetail = new ProductLockDetail();
					// Lock status 0 takes the lock; the unlock calls use status 1 with the same
					// product type 2 and product id.
					rProductLockDetail.nLockStatus = 0;
					rProductLockDetail.nLockUserID = nUserID;
					rProductLockDetail.nProductID = nParkingID;
					rProductLockDetail.nProductType = 2;
					rProductLockDetail.sLockReason = "退车位加锁";

					ProcessMng rProcessMng = new ProcessMng();
					int nRet = rProcessMng.nLockProduct(rProductLockDetail);

					// A negative result means the lock was not obtained; the injected script shows
					// an alert and sends the browser through WaitAndRedirect back to the parking
					// spot page.
					if( nRet < 0 )
					{
						string Url = "" ;
						Url = "../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID="+nParkingID.ToString();

						Response.Write("<script language=javascript>alert('锁定车位失败,请稍后再进行退车位！');location.href='"+ Url +"';</script>");

					}


					//初始化资料
					InitData();
					// Setup toggles the application panel, so whether it ends up open depends on
					// the panel's initial Visible state in the markup.
					Setup(1);
				}

			}
		}

		/// <summary>
		/// Copies a saved return record into the application, approval and refund controls, with
		/// dates in the server culture's short date form and amounts in default decimal format. The
		/// return type list is matched by item text, and when no item text equals sBackParkingType
		/// the list is left with no selection.
		/// </summary>
		private void InitHouseBackInfo( CALDETEC.Common.Data.ParkingBacksDetail rParkingBacksDetail )
		{

			txtApplyDate.Text = rParkingBacksDetail.dtHandlingChargeDate.ToShortDateString();
			txtReason.Text =  rParkingBacksDetail.sReason;

			txtConfirmByCharge.Text = rParkingBacksDetail.sSaleControl;
			txtChargeConfirmDate.Text = rParkingBacksDetail.dtSaleControlCheckDate.ToShortDateString();
			txtChargeProcessMind.Text = rParkingBacksDetail.sSaleControlOpinion ;
			
			txtConfirmByManager.Text = rParkingBacksDetail.sSaleManage ;
			txtManagerConfirmDate.Text = rParkingBacksDetail.dtSaleManageCheckDate.ToShortDateString() ;
			txtManagerProcessMind.Text = rParkingBacksDetail.sSaleManageOpinion ;
			
			txtConfirmByFinancialPrincipal.Text = rParkingBacksDetail.sMoneyBackConfirmBy ;
			txtFinancialPrincipalConfirmDate.Text = rParkingBacksDetail.dtMoneyBackConfirmDate.ToShortDateString()  ;
			txtFinancialParincipalProcessMind.Text = rParkingBacksDetail.sMoneyBackOpinion  ;
			txtConfirmByProjectPrincipal.Text = rParkingBacksDetail.sLeader  ;
			txtProjectPrincipalDate.Text = rParkingBacksDetail.dtLeaderCheckDate.ToShortDateString()  ;
			txtProjectPrincipalProcessMind.Text = rParkingBacksDetail.sLeaderOpinion  ;
			
			txtDiscountedMoney.Text = rParkingBacksDetail.dlDiscountMoney.ToString() ;
			txtTotalBack.Text =  rParkingBacksDetail.dlTotalMoneyBack.ToString() ;
			txtHandlingCharge.Text = rParkingBacksDetail.dlHandlingCharge.ToString()  ;			

			lstBackHouseType.SelectedIndex = -1;
			for(int i=0; i<lstBackHouseType.Items.Count; i++)
			{
				if( lstBackHouseType.Items[i].Text == rParkingBacksDetail.sBackParkingType )
				{
					lstBackHouseType.SelectedIndex = i;
					break;
				}
			}
		}
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and control handlers are
		/// attached before the lifecycle raises those events.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.lbtHouse.Click += new System.EventHandler(this.lbtHouse_Click);
			this.lbtApply.Click += new System.EventHandler(this.lbtApply_Click);
			this.lbtCheck.Click += new System.EventHandler(this.lbtCheck_Click);
			this.lbtWithDraw.Click += new System.EventHandler(this.lbtWithDraw_Click);
			this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtApplyOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtApplyOpen_Click);
			this.txtApplyDate.TextChanged += new System.EventHandler(this.txtApplyDate_TextChanged);
			this.ibtNextApply.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextApply_Click);
			this.ibtCheckOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCheckOpen_Click);
			this.ibtPreCheck.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreCheck_Click);
			this.ibtNextCheck.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextCheck_Click);
			this.ibtWithdrawOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtWithdrawOpen_Click);
			this.cboBackMoney.CheckedChanged += new System.EventHandler(this.cboBackMoney_CheckedChanged);
			this.lstBackHouseType.SelectedIndexChanged += new System.EventHandler(this.lstBackHouseType_SelectedIndexChanged);
			this.ibtFinish.Click += new System.Web.UI.ImageClickEventHandler(this.ibtFinish_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// Fills the contract labels, returning early and leaving the labels and money boxes
		/// unchanged when the contract is not found. The discount is stored as a fraction and shown
		/// as a percentage, so 0.05 becomes 5.00.
		/// </summary>
		private void GetContractInfo(int nParkingContractID)
		{
			ParkingContractsDB rParkingContractsDB = new ParkingContractsDB();
			ParkingContractsDetail rParkingContractsDetail = rParkingContractsDB.GetParkingContractsInfo( nParkingContractID );
			if( rParkingContractsDetail == null )
				return ;
			this.lblCustomerName.Text = rParkingContractsDetail.sCustomerName ;
			this.lblDate.Text = rParkingContractsDetail.dtSalesTime.ToShortDateString() ;
			this.lblPaymentType.Text = rParkingContractsDetail.sPaymentMethod ;
			this.lblUnitPrice.Text = rParkingContractsDetail.dlSaleUnitPrice.ToString("n2");
			this.lblTotalPrice.Text = rParkingContractsDetail.dlSalePrice.ToString("n2");
			this.lblDiscount.Text = (rParkingContractsDetail.dlDiscount * 100).ToString("n");
			this.lblCurrency.Text = rParkingContractsDetail.sCurrencySystemCode ;
			this.lblSales.Text= rParkingContractsDetail.sSales ;
			
			ParkingsDB rParkingsDB = new ParkingsDB();
			// The status label reads the parking record for the page's nParkingID field rather
			// than anything on the contract.
			ParkingsDetail rParkingsDetail = rParkingsDB.GetParkingsInfo(nParkingID);
			this.lblStatue.Text = rParkingsDetail.sSaleStatusDesc ;
			//show money
			ShowMoney();



		}

		/// <summary>
		/// Builds the display name by joining project, region, building and parking code with
		/// hyphens; the label is left unchanged when the parking is not found.
		/// </summary>
		private void GetParkingInfo(int nParkingID)
		{
			ParkingsDB rParkingsDB = new ParkingsDB();
			ParkingsDetail rParkingsDetail = rParkingsDB.GetParkingsInfo( nParkingID ) ;
			if( rParkingsDetail != null )
				this.lblParkingName.Text = rParkingsDetail.sProjectName + "-" + 
					rParkingsDetail.sRegionName + "-" + rParkingsDetail.sBuildingName + "-" + rParkingsDetail.sparkingCode.ToString();
		}

		private void lbtHouse_Click(object sender, System.EventArgs e)
		{
			Setup(0);
		}

		private void lbtApply_Click(object sender, System.EventArgs e)
		{
			 Setup(1);
		}

		private void lbtCheck_Click(object sender, System.EventArgs e)
		{
			 Setup(2);
		}

		private void lstBackHouseType_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Toggles one panel by index (0 space info, 1 application, 2 approvals, 3 refund), then
		/// updates every panel's marker image and icon: tan-08 when the panel is visible, tan-07
		/// when hidden. Any other index toggles nothing but still updates the icons. Because Setup
		/// toggles, callers that need a panel shown hide it first, as ibtNextApply_Click does.
		/// </summary>
		private void Setup(int nSetupNo)
		{
			switch(nSetupNo)
			{
				case 0:
					pnlHouseInfo.Visible = !pnlHouseInfo.Visible ;
					break;
				case 1:
					pnlApplyInfo.Visible = !pnlApplyInfo.Visible ;
					break;
				case 2:
					pnlChechInfo.Visible = !pnlChechInfo.Visible ;
					break;
				case 3:
					pnlWithdrawHouse.Visible = !pnlWithdrawHouse.Visible ;
					break;
			}

			if ( pnlHouseInfo.Visible == true )
			{
				imgHouse.Visible = true ;
				ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif" ;
			}
			else
			{
				imgHouse.Visible = false ;
				ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif" ;
			}

			if ( pnlApplyInfo.Visible == true )
			{
				imgApply.Visible = true ;
				ibtApplyOpen.ImageUrl = "../../Images/tan-08.gif" ;
			}
			else
			{
				imgApply.Visible = false ;
				ibtApplyOpen.ImageUrl = "../../Images/tan-07.gif" ;
			}

			if( pnlChechInfo.Visible == true )
			{
				imgCheck.Visible = true ;
				ibtCheckOpen.ImageUrl = "../../Images/tan-08.gif" ;
			}
			else
			{
				imgCheck.Visible = false ;
				ibtCheckOpen.ImageUrl = "../../Images/tan-07.gif" ;
			}

			if( pnlWithdrawHouse.Visible == true )
			{
				imgWithdrawHouse.Visible = true ;
				ibtWithdrawOpen.ImageUrl = "../../Images/tan-08.gif" ;
			}
			else
			{
				imgWithdrawHouse.Visible = false ;
				ibtWithdrawOpen.ImageUrl = "../../Images/tan-07.gif" ;
			}
		}

		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(0);
		}

		private void ibtApplyOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(1);
		}

		private void ibtCheckOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(2);
		}

		private void ibtWithdrawOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(3);
		}

		/// <summary>
		/// Hiding all four panels before Setup(2) means the approvals panel always ends up visible
		/// and the others hidden.
		/// </summary>
		private void ibtNextApply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlHouseInfo.Visible = false;
			pnlApplyInfo.Visible = false;
			pnlChechInfo.Visible = false;
			pnlWithdrawHouse.Visible = false;

			Setup(2);
		}

		private void txtApplyDate_TextChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Pre-fills the application date and all four approval dates with today's date for a new
		/// return.
		/// </summary>
		private void InitData()
		{
			txtApplyDate.Text = System.DateTime.Today.ToShortDateString();
			txtChargeConfirmDate.Text = System.DateTime.Today.ToShortDateString();
			txtManagerConfirmDate.Text = System.DateTime.Today.ToShortDateString();
			txtProjectPrincipalDate.Text = System.DateTime.Today.ToShortDateString();
			txtFinancialPrincipalConfirmDate.Text = System.DateTime.Today.ToShortDateString();
		}

		/// <summary>
		/// Reads the form into rParkingBackDetail before saving. Every date box must parse as a
		/// date, and the handling charge, refund, discount, sale price and paid boxes must parse as
		/// decimals, or Parse throws. lstBackHouseType must have a selected item, and the session
		/// must hold nProjectID.
		/// </summary>
		private void SetHouseBackDetail()
		{

			rParkingBackDetail.sReason = txtReason.Text ;
			rParkingBackDetail.nParkingContractID = nParkingContractID ;
			rParkingBackDetail.sCurrencySystemCode = lblCurrency.Text;
			rParkingBackDetail.sSaleControl = txtConfirmByCharge.Text ;
			rParkingBackDetail.sSaleManage = txtConfirmByManager.Text ;
			rParkingBackDetail.sMoneyBackConfirmBy = txtConfirmByFinancialPrincipal.Text ;
			rParkingBackDetail.sLeader = txtConfirmByProjectPrincipal.Text ;
			rParkingBackDetail.sSaleControlOpinion  = txtChargeProcessMind.Text ;
			rParkingBackDetail.sSaleManageOpinion = txtManagerProcessMind.Text ;
			rParkingBackDetail.sMoneyBackOpinion = txtFinancialParincipalProcessMind.Text ;
			rParkingBackDetail.sLeaderOpinion = txtProjectPrincipalProcessMind.Text ;
			rParkingBackDetail.dtHandlingChargeDate  = System.DateTime.Parse( txtApplyDate.Text.ToString() ) ;
			rParkingBackDetail.dtSaleManageCheckDate = System.DateTime.Parse( txtManagerConfirmDate.Text.ToString() ) ;
			rParkingBackDetail.dtLeaderCheckDate = System.DateTime.Parse( txtProjectPrincipalDate.Text.ToString() ) ;
			rParkingBackDetail.dtMoneyBackConfirmDate = System.DateTime.Parse( txtFinancialPrincipalConfirmDate.Text.ToString() ) ;
			rParkingBackDetail.dtSaleControlCheckDate = System.DateTime.Parse( txtChargeConfirmDate.Text.ToString()  ) ;
			rParkingBackDetail.sBackParkingType = this.lstBackHouseType.SelectedItem.Text ;
			rParkingBackDetail.dlHandlingCharge = Decimal.Parse( txtHandlingCharge.Text ) ;
			rParkingBackDetail.dlMoneyBackConfirm = decimal.Parse(txtTotalBack.Text) ;
			rParkingBackDetail.dlDiscountMoney = decimal.Parse(txtDiscountedMoney.Text) ;
			rParkingBackDetail.dlTotalMoneyBack = decimal.Parse(txtSalePrice.Text) ;
			rParkingBackDetail.dlMoneyPayed = decimal.Parse(txtMoneyPayed.Text) ;
			// dlTotalMoneyBack ends up holding the txtTotalBack value, the same value stored in
			// dlMoneyBackConfirm.
			rParkingBackDetail.dlTotalMoneyBack = decimal.Parse(txtTotalBack.Text) ;
			rParkingBackDetail.nProjectID = int.Parse(Session["nProjectID"].ToString() ) ;

		}

		/// <summary>
		/// The refund panel is not hidden first, so Setup(3) opens it only if it was closed; if it
		/// was already open, it closes.
		/// </summary>
		private void ibtNextCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlChechInfo.Visible = false;
			pnlHouseInfo.Visible = false;
			pnlApplyInfo.Visible = false;
			
			this.Setup(3); //退车位
		}


		/// <summary>
		/// The mode is chosen by bHouseEvent. A new return is saved together with its log entry and
		/// parking event in one nParkingBack call. A negative result shows an alert and returns
		/// with the lock still held; otherwise the handler unlocks and redirects to the parking
		/// spot page. The session must hold nCompanyID, nUserID, nProjectID and sUserName.
		/// </summary>
		private void ibtFinish_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if( this.bHouseEvent == false )
			{
				SetHouseBackDetail();
				//Step 2 添加操作日志信息
				OperatorDetail rOperatorDetail = new OperatorDetail();
				rOperatorDetail.dtOperatorDate = System.DateTime.Today;
				rOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString()) ;
				rOperatorDetail.nOperatorID = int.Parse( Session["nUserID"].ToString()) ;
				rOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
			
				//step 2 添加房产事件
				ParkingEventsDetail rParkingEventsDetail = new ParkingEventsDetail();
				rParkingEventsDetail.dtApplyDate = System.DateTime.Parse(txtApplyDate.Text);
				rParkingEventsDetail.dtCheckDate = System.DateTime.Today;
				rParkingEventsDetail.dtConfirmDate = System.DateTime.Today;
				rParkingEventsDetail.dtFinanceCheckDate = System.DateTime.Today;
				rParkingEventsDetail.dtHappenDateTime = System.DateTime.Today;
				rParkingEventsDetail.nParkingContractID = nParkingContractID;
				rParkingEventsDetail.nEventType = (int)EventType.ParkingReturn ;
				rParkingEventsDetail.nParkingContractID = nParkingContractID ;
				rParkingEventsDetail.nParkingID = nParkingID;
				rParkingEventsDetail.sExecutor = Session["nUserID"].ToString();
				rParkingEventsDetail.sFinanceChecker = txtConfirmByFinancialPrincipal.Text ;
				// sExecutor ends up as the session user name, replacing the user id assigned a few
				// lines above.
				rParkingEventsDetail.sExecutor = Session["sUserName"].ToString();
				rParkingEventsDetail.sRemark = "退车位" ;
				rParkingEventsDetail.sDescription = Session["sUserName"].ToString() +"于"+System.DateTime.Today.ToShortDateString()+"退车位" ;
				rParkingEventsDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
				//退房事件类型
				ParkingProcessMng rParkingProcessMng = new ParkingProcessMng();
				int nRet = rParkingProcessMng.nParkingBack( rParkingBackDetail , rOperatorDetail , rParkingEventsDetail );
				if( nRet < 0 )
				{
					Response.Write("<script language=javascript>alert('退车位失败,请稍后再试！');</script>");
					return;
				}

				//解锁
				ProductLockDetail rProductLockDetail = new ProductLockDetail();
				rProductLockDetail.nLockStatus = 1;
				rProductLockDetail.nLockUserID = this.nUserID;
				rProductLockDetail.nProductID = this.nParkingID;
				rProductLockDetail.nProductType = 2;
				rProductLockDetail.sLockReason = "退车位解锁";
				ProcessMng rProcessMng = new ProcessMng();
				int nRet2 = rProcessMng.nUnLockProduct( rProductLockDetail);


				// The redirect follows whatever nUnLockProduct returns.
				Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID="+this.nParkingID.ToString());
			}
			else
			{
				string Url = "";
				string backUrl = "";
				
				backUrl = "Parkingspot.aspx?nParkingID="+this.nParkingID;
				// Packs a return page and the payment page for this contract as a parking product
				// into one ReturnUrl value, using the separators as written; the receiving page
				// must split them the same way.
				Url = "../../Include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=Parkingspot||ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+ nParkingContractID.ToString()+"$$nProductType="+((int)ProductTypeEnum.Parking).ToString()+"||ReturnUrl=../Sales/Parking/"+backUrl;
				Response.Redirect(Url) ;		
			}
		}


		/// <summary>
		/// Releases the parking lock and returns to the parking spot page without saving; it runs
		/// the same way when viewing an event, where this page took no lock on first load.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//解锁
			ProductLockDetail rProductLockDetail = new ProductLockDetail();
			rProductLockDetail.nLockStatus = 1;
			rProductLockDetail.nLockUserID = this.nUserID;
			rProductLockDetail.nProductID = this.nParkingID;
			rProductLockDetail.nProductType = 2;
			rProductLockDetail.sLockReason = "退房解锁";
			ProcessMng rProcessMng = new ProcessMng();
			int nRet2 = rProcessMng.nUnLockProduct( rProductLockDetail);
			Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/ParkingSpot.aspx?nParkingID="+this.nParkingID.ToString());
		}

		/// <summary>
		/// Ticking the refund box enables the refund inputs and shows Finish; unticking it disables
		/// them and hides Finish again.
		/// </summary>
		private void cboBackMoney_CheckedChanged(object sender, System.EventArgs e)
		{
			if( this.cboBackMoney.Checked == true )
				EnableWithdrawHouse();
			else
				DisableWithdrawHouse();
		}

		private void EnableWithdrawHouse()
		{
			this.txtTotalBack.Enabled   = true ;
			this.txtDiscountedMoney.Enabled = true ;
			this.txtHandlingCharge.Enabled = true ;
			this.ibtFinish.Visible =true ;
			this.lstBackHouseType.Enabled = true ; 
		}

		private void DisableWithdrawHouse()
		{
			this.txtTotalBack.Enabled   = false ;
			this.txtDiscountedMoney.Enabled = false ;
			this.txtHandlingCharge.Enabled = false ;
			this.ibtFinish.Visible =false ;
			this.lstBackHouseType.Enabled =false ; 
		}

		/// <summary>
		/// The approvals panel is hidden after Setup has already updated the icons, so its marker
		/// image and toggle icon keep the state they had before.
		/// </summary>
		private void ibtPreCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Setup(1);
			pnlChechInfo.Visible = false;

		}

		private void lbtWithDraw_Click(object sender, System.EventArgs e)
		{
			this.Setup(3);
		}

		/// <summary>
		/// Loads payment totals for the contract as a parking product, with the refund box
		/// defaulting to the full paid amount. For example, 30000 paid on a 100000 sale gives paid
		/// 30000, refund 30000 and sale price 100000. Nothing changes when no statistics come back.
		/// </summary>
		private void ShowMoney()
		{
			FinancialDB rFinancialDB = new FinancialDB();
			ContractPaymentDetail rContractPaymentDetail = rFinancialDB.rStatContractPayment(this.nParkingContractID,((int)ProductTypeEnum.Parking));
			if( rContractPaymentDetail != null)
			{
				txtMoneyPayed.Text = rContractPaymentDetail.dlPaidAmount.ToString();
				txtTotalBack.Text= rContractPaymentDetail.dlPaidAmount.ToString();
				txtSalePrice.Text= rContractPaymentDetail.dlTotalAmount.ToString();
			}
		}
	}
}
