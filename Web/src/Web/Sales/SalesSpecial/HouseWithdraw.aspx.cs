/*
 * Runs a page that takes a house under a sales contract through a house-back. On first load it
 * locks the house, shows the contract and payment figures, and collects the applicant's reason and
 * each approver's name, date and opinion. On finish it hands all of this to ProcessMng.nHouseBack,
 * then unlocks the house and redirects. When the query string carries nHouseEventID, it instead
 * loads a saved house-back record into the same fields, and the finish button only redirects to a
 * payment page. Four collapsible panels are switched by Setup. Per-request values live in fields
 * that Page_Load resets, so anything that must survive a postback is kept in controls such as
 * txtContractID.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.Common.Exceptions;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

namespace Web.Sales.SalesSpecial
{
	/// <summary>
	/// HouseWithdraw 的摘要说明。
	/// </summary>
	public class HouseWithdraw : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		/// <summary>
		/// Holds nothing across postbacks by itself; its Text is kept in view state like the other
		/// text boxes.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		/// <summary>
		/// Filled only when a saved record is loaded; ibtFinish later reads it to build the payment
		/// URL on a postback.
		/// </summary>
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
		protected System.Web.UI.WebControls.ImageButton ibtPreCheck;
		protected System.Web.UI.WebControls.ImageButton ibtNextCheck;
		protected System.Web.UI.WebControls.Panel pnlChechInfo;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtFinish;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Image imgHouse;
		protected System.Web.UI.WebControls.LinkButton lbtHouse;
		protected System.Web.UI.WebControls.Image imgApply;
		protected System.Web.UI.WebControls.LinkButton lbtApply;
		protected System.Web.UI.WebControls.Image imgCheck;
		protected System.Web.UI.WebControls.LinkButton lbtCheck;
		protected System.Web.UI.WebControls.CheckBox cboBackMoney;
		protected System.Web.UI.WebControls.DropDownList lstBackHouseType;
		protected System.Web.UI.WebControls.Label lblMoneyName;
		protected System.Web.UI.WebControls.TextBox txtDiscountedMoney;
		protected System.Web.UI.WebControls.TextBox txtSalePrice;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayed;
		protected System.Web.UI.WebControls.TextBox txtHandlingCharge;
		protected System.Web.UI.WebControls.TextBox txtTotalBack;
		protected System.Web.UI.HtmlControls.HtmlTable tableBackMoney;
		protected System.Web.UI.WebControls.LinkButton lbtWithDraw;
		protected System.Web.UI.WebControls.Panel pnlWithdrawHouse;
		protected System.Web.UI.WebControls.ImageButton ibtWithdrawOpen;
		protected System.Web.UI.WebControls.Image imgWithdrawHouse;
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// Current user's ID from the session. It stays 0 when the session has no nUserID, and it
		/// is used as the lock owner and as the event's operator.
		/// </summary>
		int nUserID;
		/// <summary>
		/// Created anew on every request in Page_Load and filled only by SetHouseBackDetail, just
		/// before it is passed to nHouseBack.
		/// </summary>
		HouseBacksDetail rHouseBackDetail;

		/// <summary>
		/// Reset to 0 on every request and reread from the nHouseID query parameter. It stays 0
		/// when that parameter is missing.
		/// </summary>
		int nHouseID;
		/// <summary>
		/// Taken from nContractID in the query string, or from nProcessID when nContractID is
		/// absent. It is 0 when neither is present.
		/// </summary>
		int nContractID;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rgvApplyDate;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate2;
		protected System.Web.UI.WebControls.RangeValidator rgvDate3;
		protected System.Web.UI.WebControls.RangeValidator rgvDate4;
		protected System.Web.UI.WebControls.RangeValidator rgvDate5;
		protected System.Web.UI.WebControls.RangeValidator rgvDate6;
		protected System.Web.UI.WebControls.RangeValidator rgvDiscountMoney;
		protected System.Web.UI.WebControls.RangeValidator rgvBackAmount;
		protected System.Web.UI.WebControls.RangeValidator rgvPoundage;
		protected System.Web.UI.WebControls.TextBox txtConfirmByCharge;
		protected System.Web.UI.WebControls.TextBox txtConfirmByManager;
		protected System.Web.UI.WebControls.TextBox txtConfirmByLawDepartmentPrincipal;
		protected System.Web.UI.WebControls.TextBox txtConfirmByFinancialPrincipal;
		protected System.Web.UI.WebControls.TextBox txtChargeProcessMind;
		protected System.Web.UI.WebControls.TextBox txtManagerProcessMind;
		protected System.Web.UI.WebControls.TextBox txtLawDepartmentConfirmProcessMind;
		protected System.Web.UI.WebControls.TextBox txtFinancialParincipalProcessMind;
		protected System.Web.UI.WebControls.TextBox txtChargeConfirmDate;
		protected System.Web.UI.WebControls.TextBox txtManagerConfirmDate;
		protected System.Web.UI.WebControls.TextBox txtLawDepartmentConfirmDate;
		protected System.Web.UI.WebControls.TextBox txtFinancialPrincipalConfirmDate;
		protected System.Web.UI.WebControls.TextBox txtConfirmByEngineer;
		protected System.Web.UI.WebControls.TextBox txtEngineerConfirmDate;
		protected System.Web.UI.WebControls.TextBox txtEngineerProcessMind;
		protected System.Web.UI.WebControls.TextBox txtConfirmByProjectPrincipal;
		protected System.Web.UI.WebControls.TextBox txtProjectPrincipalDate;
		protected System.Web.UI.WebControls.TextBox txtProjectPrincipalProcessMind;
		/// <summary>
		/// Contract ID of a saved house-back record. It is set only on a first load that carries
		/// nHouseEventID and is not kept across postbacks.
		/// </summary>
		int nOldContractID;
	
		private void Page_Load(object sender, System.EventArgs e)
		{		
			// int.Parse throws if the session value is not an integer string.
			if (Session["nUserID"] != null)
				nUserID = int.Parse(Session["nUserID"].ToString());

			nHouseID = 0;
			nContractID = 0;
			// bHouseEvent is an instance field, so it is cleared here on every request and set
			// again below from the query string.
			bHouseEvent = false;

			// The amount boxes, the mode list and the finish button start disabled or hidden until
			// the refund box is ticked. This runs only on the first load, so postbacks keep the
			// state restored from view state.
			if(!Page.IsPostBack)
			{
				this.cboBackMoney.Checked = false;
				this.DisableWithdrawHouse();				
			}

			// A parameter that is present but not numeric makes int.Parse throw and fails the
			// request.
			if(Request.Params["nHouseID"] != null)
				nHouseID = int.Parse(Request.Params["nHouseID"]);
			
			if(Request.Params["nContractID"] != null)
				nContractID = int.Parse(Request.Params["nContractID"]);
			
			else if(Request.Params["nProcessID"] != null)
				nContractID = int.Parse(Request.Params["nProcessID"]);			

			rHouseBackDetail = new HouseBacksDetail();
			
            // Checked on every request, so postbacks such as the finish click still run in event
            // mode while the posted URL keeps nHouseEventID.
            if (Request.Params["nHouseEventID"] != null)
            {
                bHouseEvent = true;
            }

			// The if/else below is nested under this !IsPostBack test. Neither loading a saved
			// record nor locking the house runs on a postback.
			if(!Page.IsPostBack)
			if(Request.Params["nHouseEventID"]!=null)
			{
				int nHouseEventID=0;
				nHouseEventID=int.Parse(Request.Params["nHouseEventID"].ToString());
				// Looks up the saved record by event ID. When none is found, no contract data is
				// shown, but bHouseEvent is still true from the check above.
				HouseBacksDetail rHouseBacksDetail = new HouseBacksDB().GetHouseBacksInfo(nHouseEventID);
				if(rHouseBacksDetail != null)
				{
					nOldContractID = rHouseBacksDetail.nContractID;
					// Written to a text box so that the finish click on a later postback can still
					// read the contract ID.
					this.txtContractID.Text = nOldContractID.ToString();
					// The house status shown comes from the nHouseID field, which is 0 when the
					// URL has no nHouseID.
					GetContractInfo(nOldContractID);
					InitHouseBackInfo(rHouseBacksDetail);
					// Shows the finish button with its own width and image. This overrides the
					// hidden state that DisableWithdrawHouse set a few lines earlier.
					this.ibtFinish.Width =70;
					this.ibtFinish.ImageUrl="../../Images/Stat-009.gif";
					this.ibtFinish.Visible=true;
					bHouseEvent = true;
				}				
			}
			else
			{
				// Locks the house for the current user before the form is used. The cancel and
				// finish handlers send the matching request with nLockStatus 1, the same user,
				// product ID and product type.
				ProductLockDetail rProductLockDetail = new ProductLockDetail();
				
				rProductLockDetail.nLockStatus	= 0;
				rProductLockDetail.nLockUserID	= nUserID;
				rProductLockDetail.nProductID	= nHouseID;
				rProductLockDetail.nProductType	= 1;
				rProductLockDetail.sLockReason	= "退房加锁";
				
				int nRes = new ProcessMng().nLockProduct(rProductLockDetail);
				// A negative result means no lock was granted. The written script alerts the user
				// and sends the browser through the wait page back to the house page.
				if(nRes < 0)
				{
					string sURL="";
					
                    sURL = "../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + nHouseID.ToString();
					Response.Write("<script language=javascript>alert('锁定房间失败,请稍后再进行退房！');location.href='"+sURL+"';</script>");
				}
                // These run whether or not the lock call succeeded.
                GetContractInfo(nContractID);
                InitData();
                // Setup toggles, so the apply panel ends up visible only if the markup starts it
                // hidden.
                Setup(1);
			}
		}

		/// <summary>
		/// Copies a saved record into the form for display. Dates become short date strings in the
		/// server's current culture, the same format that DateTime.Parse reads in
		/// SetHouseBackDetail.
		/// </summary>
		private void InitHouseBackInfo(HouseBacksDetail rHouseBacksDetail)
		{
			this.txtApplyDate.Text = rHouseBacksDetail.dtApplyDate.ToShortDateString();
			this.txtReason.Text = rHouseBacksDetail.sReason;

			this.txtConfirmByCharge.Text = rHouseBacksDetail.sConfirmByCharge;
			this.txtChargeConfirmDate.Text = rHouseBacksDetail.dtChargeConfirmDate.ToShortDateString();
			this.txtChargeProcessMind.Text = rHouseBacksDetail.sChargeProcessMind;

			this.txtConfirmByManager.Text = rHouseBacksDetail.sConfirmByManager;
			this.txtManagerConfirmDate.Text = rHouseBacksDetail.dtManagerConfirmDate.ToShortDateString();
			this.txtManagerProcessMind.Text = rHouseBacksDetail.sManagerProcessMind;

			this.txtConfirmByEngineer.Text = rHouseBacksDetail.sEngineer;
			this.txtEngineerConfirmDate.Text = rHouseBacksDetail.dtEngineerAuditDate.ToShortDateString();
			this.txtEngineerProcessMind.Text = rHouseBacksDetail.sEngineerOpinion;

			this.txtConfirmByLawDepartmentPrincipal.Text = rHouseBacksDetail.sConfirmByLawDepartmentPrincipal;
			this.txtLawDepartmentConfirmDate.Text = rHouseBacksDetail.dtLawDepartmentConfirmDate.ToShortDateString();
			this.txtLawDepartmentConfirmProcessMind.Text = rHouseBacksDetail.sLawDepartmentConfirmProcessMind;

			this.txtConfirmByFinancialPrincipal.Text = rHouseBacksDetail.sConfirmByFinancialPrincipal;
			this.txtFinancialPrincipalConfirmDate.Text = rHouseBacksDetail.dtFinancialPrincipalConfirmDate.ToShortDateString();
			this.txtFinancialParincipalProcessMind.Text = rHouseBacksDetail.sFinancialParincipalProcessMind;

			this.txtConfirmByProjectPrincipal.Text = rHouseBacksDetail.sConfirmByProjectPrincipal;
			this.txtProjectPrincipalDate.Text = rHouseBacksDetail.dtProjectPrincipalConfirmDate.ToShortDateString();
			this.txtProjectPrincipalProcessMind.Text = rHouseBacksDetail.sProjectPrincipalProcessMind;

			this.txtDiscountedMoney.Text = rHouseBacksDetail.dlDiscountAmount.ToString();
			// Replaces the paid amount that GetContractInfo put into txtTotalBack. This works
			// because GetContractInfo runs first in Page_Load, so the saved return amount is what
			// shows.
			this.txtTotalBack.Text = rHouseBacksDetail.dlBackHouseAmount.ToString();
			this.txtHandlingCharge.Text = rHouseBacksDetail.dlHandlingCharge.ToString();

			// Clears the selection first, so nothing stays selected when no item's text equals the
			// stored mode. Matching is by display text because SetHouseBackDetail saves
			// SelectedItem.Text.
			lstBackHouseType.SelectedIndex = -1;
			for(int i=0;i<lstBackHouseType.Items.Count;i++)
			{
				if(lstBackHouseType.Items[i].Text == rHouseBacksDetail.sHouseBackMode)
				{
					lstBackHouseType.SelectedIndex = i;
					break;
				}
			}
		}


		/// <summary>
		/// InitializeComponent attaches every handler, Page_Load included, before base.OnInit, so
		/// they are in place when the page raises Load and the postback events.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
		
		//根据合同ID，取得项目数据
		private void GetContractInfo(int nContractID)
		{
			// Fills the contract panel and the refund defaults. The money labels use n2; for
			// example, 1234567.5 shows as 1,234,567.50 under an en-US culture.
			ContractsDetail rContractsDetail = new ContractsDB().GetContractsInfo(nContractID);

			this.lblCustomerName.Text = rContractsDetail.sCustomerName;
			this.lblDate.Text = rContractsDetail.dtSalesTime.ToShortDateString();
			this.lblPaymentType.Text = rContractsDetail.sPaymentMethod;
			this.lblUnitPrice.Text = rContractsDetail.dlSaleUnitPrice.ToString("n2");
			this.lblTotalPrice.Text = rContractsDetail.dlSaleTotalPrices.ToString("n2");
			this.lblDiscount.Text = rContractsDetail.dlDiscount.ToString("n2");
			this.lblCurrency.Text = rContractsDetail.sCurrencySystemCode;			
			// lblStatue gets the salesperson here, but the house's sale status description
			// replaces it a few lines below.
			this.lblStatue.Text = rContractsDetail.sSales;
			this.lblSales.Text = rContractsDetail.sSales;
			HousesDetail rHouse = new HousesDetail();

			rHouse = new HousesDB().GetHousesInfo(nHouseID);
			this.lblStatue.Text = rHouse.sSaleStatusDesc;
			// The contract total goes into the editable sale price box without n2 formatting.
			this.txtSalePrice.Text = rContractsDetail.dlSaleTotalPrices.ToString();

			// The paid amount for this contract fills both the paid box and the refund total, so
			// the refund defaults to everything paid. For example, 300000 paid gives a refund of
			// 300000 until someone edits it.
			ContractPaymentDetail rContractPayment = new FinancialDB().rStatContractPayment(nContractID,1);
			this.txtMoneyPayed.Text =rContractPayment.dlPaidAmount.ToString();
			this.txtTotalBack.Text = rContractPayment.dlPaidAmount.ToString();
		}

		
		#region 控制面板开关
		
		/// <summary>
		/// Each panel's link and its icon button both call Setup with that panel's number, so
		/// either one toggles the panel.
		/// </summary>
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
		/// 控制面板开关
		/// </summary>
		/// <param name="nSetupNo">面板参数ID:0楼盘,1申请,2审核,3退房</param>
		private void Setup(int nSetupNo)
		{
			// A value outside 0 to 3 toggles no panel but still resyncs the images below.
			switch(nSetupNo)
			{
				case 0:
					pnlHouseInfo.Visible = !pnlHouseInfo.Visible;
					break;
				case 1:
					pnlApplyInfo.Visible = !pnlApplyInfo.Visible;
					break;
				case 2:
					pnlChechInfo.Visible = !pnlChechInfo.Visible;
					break;
				case 3:
					pnlWithdrawHouse.Visible = !pnlWithdrawHouse.Visible;
					break;
			}

			//楼盘信息面板
			if(pnlHouseInfo.Visible)
			{
				// Each panel's marker image follows the panel's visibility. Its open button shows
				// one icon while the panel is open and the other while it is closed, so after each
				// Setup call the icons match the panels.
				imgHouse.Visible = true;
				ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
			}
			else
			{
				imgHouse.Visible = false;
				ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
			}
				
			//申请面板
			if(pnlApplyInfo.Visible)
			{
				imgApply.Visible = true;
				ibtApplyOpen.ImageUrl = "../../Images/tan-08.gif";
			}
			else
			{
				imgApply.Visible = false;
				ibtApplyOpen.ImageUrl = "../../Images/tan-07.gif";
			}
		
			//审核面板
			if(pnlChechInfo.Visible)
			{
				imgCheck.Visible = true;
				ibtCheckOpen.ImageUrl = "../../Images/tan-08.gif";
			}
			else
			{
				imgCheck.Visible = false;
				ibtCheckOpen.ImageUrl = "../../Images/tan-07.gif";
			}
			
			//退房面板
			if(pnlWithdrawHouse.Visible)
			{
				imgWithdrawHouse.Visible = true;
				ibtWithdrawOpen.ImageUrl = "../../Images/tan-08.gif";
			}
			else
			{
				imgWithdrawHouse.Visible = false;
				ibtWithdrawOpen.ImageUrl = "../../Images/tan-07.gif";
			}
		}

		#endregion		
		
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
		/// Moves from apply to check. All panels are hidden first so that Setup(2) turns the check
		/// panel on, leaving it the only open panel.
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
		/// Defaults the apply date and every approver's date to today, in the short date format of
		/// the server culture that SetHouseBackDetail parses back.
		/// </summary>
		private void InitData()
		{
			txtApplyDate.Text = DateTime.Today.ToShortDateString();
			txtChargeConfirmDate.Text = DateTime.Today.ToShortDateString();//负责人确认日期
			txtManagerConfirmDate.Text = DateTime.Today.ToShortDateString();
			txtProjectPrincipalDate.Text = DateTime.Today.ToShortDateString();
			txtLawDepartmentConfirmDate.Text = DateTime.Today.ToShortDateString();
			txtFinancialPrincipalConfirmDate.Text = DateTime.Today.ToShortDateString();
			txtEngineerConfirmDate.Text = DateTime.Today.ToShortDateString();
		}
		
		/// <summary>
		/// Copies the form into rHouseBackDetail. A date or amount box that does not parse makes
		/// DateTime.Parse or decimal.Parse throw, and a missing nProjectID session key makes
		/// ToString throw.
		/// </summary>
		private void SetHouseBackDetail()
		{
			rHouseBackDetail.sReason = txtReason.Text;

			rHouseBackDetail.sConfirmByCharge = txtConfirmByCharge.Text;
			rHouseBackDetail.sConfirmByManager = txtConfirmByManager.Text;
			rHouseBackDetail.sConfirmByProjectPrincipal = txtConfirmByProjectPrincipal.Text;
			rHouseBackDetail.sConfirmByLawDepartmentPrincipal = txtConfirmByLawDepartmentPrincipal.Text;
			rHouseBackDetail.sConfirmByFinancialPrincipal = txtConfirmByFinancialPrincipal.Text;
			rHouseBackDetail.sEngineer = txtConfirmByEngineer.Text;
			rHouseBackDetail.sConfirmByProjectPrincipal = txtConfirmByProjectPrincipal.Text;
			rHouseBackDetail.sChargeProcessMind = txtChargeProcessMind.Text;
			rHouseBackDetail.sManagerProcessMind = txtManagerProcessMind.Text;
			rHouseBackDetail.sEngineerOpinion = txtEngineerProcessMind.Text;
			rHouseBackDetail.sProjectPrincipalProcessMind = txtProjectPrincipalProcessMind.Text;
			rHouseBackDetail.sLawDepartmentConfirmProcessMind = txtLawDepartmentConfirmProcessMind.Text;
			rHouseBackDetail.sFinancialParincipalProcessMind = txtFinancialParincipalProcessMind.Text;

			rHouseBackDetail.dtApplyDate = DateTime.Parse( txtApplyDate.Text.ToString() );
			rHouseBackDetail.dtChargeConfirmDate = DateTime.Parse( txtChargeConfirmDate.Text.ToString() );
			rHouseBackDetail.dtManagerConfirmDate = DateTime.Parse( txtManagerConfirmDate.Text.ToString() );
			rHouseBackDetail.dtProjectPrincipalConfirmDate = DateTime.Parse( txtProjectPrincipalDate.Text.ToString() );
			rHouseBackDetail.dtLawDepartmentConfirmDate = DateTime.Parse( txtLawDepartmentConfirmDate.Text.ToString() );
			rHouseBackDetail.dtFinancialPrincipalConfirmDate = DateTime.Parse( txtFinancialPrincipalConfirmDate.Text.ToString() );
			rHouseBackDetail.dtEngineerAuditDate = DateTime.Parse( txtEngineerConfirmDate.Text.ToString() );

			// The handling charge date and the money-back date have no boxes on the form and are
			// stamped with today.
			rHouseBackDetail.dtHandlingChargeDate = DateTime.Today;
			rHouseBackDetail.dtMoneyBackDate = DateTime.Today;

			// The sale control audit takes the name and the date of the charge confirmer.
			rHouseBackDetail.dtSaleControlAuditDate = DateTime.Parse( txtChargeConfirmDate.Text.ToString() );
			rHouseBackDetail.sSaleControl = txtConfirmByCharge.Text;
			
			rHouseBackDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
			rHouseBackDetail.nContractID = nContractID;
			rHouseBackDetail.dtSaleControlAuditDate = DateTime.Parse( txtChargeConfirmDate.Text.ToString() );
			rHouseBackDetail.sHouseBackMode = this.lstBackHouseType.SelectedItem.ToString();
			rHouseBackDetail.dlHandlingCharge = decimal.Parse(this.txtHandlingCharge.Text);
			// The confirmed money back and the house-back amount are both parsed from
			// txtTotalBack, so they always hold the same value.
			rHouseBackDetail.dlMoneyBackConfirm = decimal.Parse(this.txtTotalBack.Text);
			rHouseBackDetail.dlDiscountAmount = decimal.Parse(this.txtDiscountedMoney.Text);
			rHouseBackDetail.dlBackHouseAmount = decimal.Parse(this.txtTotalBack.Text);
			// sHouseBackMode ends up as the selected item's display text, the same text
			// InitHouseBackInfo matches on.
			rHouseBackDetail.sHouseBackMode = lstBackHouseType.SelectedItem.Text;
		
		}



		/// <summary>
		/// True when the URL carries nHouseEventID. In that case the finish button redirects to
		/// payment instead of saving a house-back.
		/// </summary>
		bool bHouseEvent=false;
		/// <summary>
		/// Moves to the withdraw step by hiding the other three panels. The withdraw panel itself
		/// is not reset, so Setup(3) shows it only if it was hidden and hides it otherwise.
		/// </summary>
		private void ibtNextCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlChechInfo.Visible = false;
			pnlHouseInfo.Visible = false;
			pnlApplyInfo.Visible = false;

			Setup(3);
		}
		
		private void ibtFinish_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            CALDETEC.Common.Data.OperatorDetail rOperationDetail;

            CALDETEC.Common.Data.HouseEventsDetail rHouseEvents;

            int nid;
            
            // A house-back is saved only outside event mode. In event mode the record already
            // exists and the click just redirects.
            if (!bHouseEvent)
            {
                SetHouseBackDetail();

                rOperationDetail = new OperatorDetail();

                rOperationDetail.dtOperatorDate = System.DateTime.Today;
                // Operator data comes from the session, so a missing nCompanyID, nUserID or
                // nProjectID key makes ToString throw.
                rOperationDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                rOperationDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
                rOperationDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());

                rHouseEvents = new HouseEventsDetail();

                // Only the apply date comes from the form. The check, confirm, finance check and
                // happen dates are all today.
                rHouseEvents.dtApplyDate = System.DateTime.Parse(this.txtApplyDate.Text);
                rHouseEvents.dtCheckDate = DateTime.Today;
                rHouseEvents.dtConfirmDate = DateTime.Today;
                rHouseEvents.dtFinanceCheckDate = DateTime.Today;
                rHouseEvents.dtHappenDateTime = DateTime.Today;

                rHouseEvents.nContractID = nContractID;
                rHouseEvents.nSystemOperateID = nUserID;

                // nEventType is fixed at 17 for every event this page writes.
                rHouseEvents.nEventType = 17;

                rHouseEvents.nContractID = nContractID;
                rHouseEvents.nHouseID = nHouseID;
                rHouseEvents.sExecutor = Session["nUserID"].ToString();
                rHouseEvents.sFinanceChecker = txtConfirmByFinancialPrincipal.Text;
                // sExecutor is assigned twice, and the user name set here is the value that is
                // sent.
                rHouseEvents.sExecutor = Session["sUserName"].ToString();
                rHouseEvents.sRemark = "退房";
                rHouseEvents.sDescription = Session["sUserName"].ToString() + "于" + DateTime.Today.ToShortDateString() + "退房";
                rHouseEvents.nProjectID = int.Parse(Session["nProjectID"].ToString());
                // nHouseBack receives the contract ID, the event, the operator and the filled
                // house-back record. A negative result is handled as a failure.
                nid = new ProcessMng().nHouseBack(nContractID, rHouseEvents, rOperationDetail, rHouseBackDetail);
                if (nid < 0)
                {
                    // On failure the page stays put and the house stays locked, so the user can
                    // click finish again or cancel.
                    Response.Write("<script language=javascript>alert('退房失败,请稍后再试！');</script>");
                    return;
                }
                //退房成功后解锁房间 
                ProductLockDetail rProductLockDetail = new ProductLockDetail();
				
                // Mirrors the lock sent in Page_Load with the same user, product ID and type, but
                // with nLockStatus 1.
                rProductLockDetail.nLockStatus	= 1;
                rProductLockDetail.nLockUserID	= nUserID;
                rProductLockDetail.nProductID	= nHouseID;
                rProductLockDetail.nProductType	= 1;
                rProductLockDetail.sLockReason	= "退房解锁";
				
                int nRes = new ProcessMng().nUnLockProduct(rProductLockDetail);

                // Returns to the house page through the wait page, passing the house ID.
                Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+nHouseID.ToString());
            }
            else
            {
                string sURL="";
                
                sURL = "Velvaria.aspx?nHouseID=" + nHouseID.ToString();
                // The first URL becomes the last ReturnUrl inside the second one. The contract ID
                // comes from txtContractID, which keeps its value across postbacks.
                sURL = "../../Include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" + txtContractID.Text + "$$nProductType=1||ReturnUrl=../Sales/" + sURL;
                Response.Redirect(sURL);
            }
		}

		
		/// <summary>
		/// Sends the unlock request and leaves without saving anything. It does this whether or not
		/// the first load obtained the lock.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ProductLockDetail rProductLockDetail = new ProductLockDetail();
				
			rProductLockDetail.nLockStatus	= 1;
			rProductLockDetail.nLockUserID	= nUserID;
			rProductLockDetail.nProductID	= nHouseID;
			rProductLockDetail.nProductType	= 1;
			rProductLockDetail.sLockReason	= "退房解锁";
				
			int nRes = new ProcessMng().nUnLockProduct(rProductLockDetail);
			Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+nHouseID.ToString());
		}
		
		/// <summary>
		/// Runs on a postback in which the checkbox state has changed.
		/// </summary>
		private void cboBackMoney_CheckedChanged(object sender, System.EventArgs e)
		{
			//checkbox控制 textbox是否可用
			if(this.cboBackMoney.Checked)
				this.EnableWithdrawHouse();
			else
				this.DisableWithdrawHouse();
		}


		/// <summary>
		/// Opens the refund entry: the three amount boxes, the mode list and the finish button.
		/// </summary>
		private void EnableWithdrawHouse()
		{
			this.txtTotalBack.Enabled = true;
			this.txtDiscountedMoney.Enabled = true;
			this.txtHandlingCharge.Enabled = true;
			
			this.ibtFinish.Visible = true;
			this.lstBackHouseType.Enabled = true;
		}

		/// <summary>
		/// Used on the first load and whenever the box is unticked. With ibtFinish hidden, no
		/// house-back can be submitted from this form.
		/// </summary>
		private void DisableWithdrawHouse()
		{
			this.txtTotalBack.Enabled = false;
			this.txtDiscountedMoney.Enabled = false;
			this.txtHandlingCharge.Enabled = false;
			

			this.ibtFinish.Visible = false;
			this.lstBackHouseType.Enabled = false;
		}

		/// <summary>
		/// Steps back from check to apply by toggling the apply panel and then hiding the check
		/// panel.
		/// </summary>
		private void ibtPreCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(1);
			pnlChechInfo.Visible=false;
		}

		/// <summary>
		/// The withdraw link toggles the withdraw panel just as its icon button does.
		/// </summary>
		private void lbtWithDraw_Click(object sender, System.EventArgs e)
		{
			Setup(3);
		}

		
	}//End Class
}//End Namespace
