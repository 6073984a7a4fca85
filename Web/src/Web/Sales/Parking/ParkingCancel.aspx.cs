/*
 * Voids a sold parking space under a given contract. On first load it reads the space and contract
 * ids from the request and the user id from session, fills the display labels from the contract
 * and parking records, and locks the space as a garage product so no one else can work on it
 * during the void. Confirming calls the special parking-cancel rule with an operator built from
 * session, releases the lock and returns to the parking-space page. Declining only releases the
 * lock and returns. Link and image button pairs toggle the info and confirm panels through Setup.
 */
namespace Web.Sales.Parking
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

	public class ParkingCancel : CALDETEC.Web.PageBase
	{
		protected ImageButton ImageButton1;
		protected Label Label1;
		protected System.Web.UI.WebControls.Image imgHouse;
		protected LinkButton lbtHouse;
		protected System.Web.UI.WebControls.Image imgCancel;
		protected LinkButton lbtCancel;
		protected System.Web.UI.WebControls.Image Image1;
		protected Label Label6;
		protected ImageButton ibtHouseOpen;
		protected Label lblCustomerName;
		protected Label lblDate;
		protected Label lblPaymentType;
		protected Label lblCurrency;
		protected Label lblUnitPrice;
		protected Label lblTotalPrice;
		protected Label lblDiscount;
		protected Label lblStatue;
		protected Label lblSales;
		protected Panel pnlHouseInfo;
		protected System.Web.UI.WebControls.Image Image2;
		protected Label Label7;
		protected ImageButton ibtCancelOpen;
		protected ImageButton ImgBtnOk;
		protected ImageButton ImgBtnCancel;
		protected Panel pnlCanleSubmit;
		protected HtmlGenericControl Div2;
		private int nParkingID;
		private int nUserID;
		protected Label lblParkingName;
		private int nParkingContractID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A new page instance serves each request, so these ids are re-read here on every
			// postback; the click handlers rely on that.
			nParkingID = 0;
			nParkingContractID = 0;
			nUserID = 0;
			// A missing parameter leaves the id at 0. A non-numeric value makes int.Parse throw.
			if (Request.Params["nParkingID"] != null)
				nParkingID = int.Parse(Request.Params["nParkingID"].ToString());
			if (Session["nUserID"] != null)
				nUserID = int.Parse(Session["nUserID"].ToString());
			if (Request.Params["nParkingContractID"] != null)
				nParkingContractID = int.Parse(Request.Params["nParkingContractID"].ToString());

			// Returning false from the browser confirm stops the postback, so ImgBtnOk_Click runs
			// only after the user accepts.
			ImgBtnOk.Attributes["OnClick"] = "javascript:return confirm('确认要作废本车位吗？')";
			if (!Page.IsPostBack)
			{
				GetContractInfo(nParkingContractID);
				GetParkingInfo(nParkingID);
				// Setup(0) flips the info panel from its markup state and syncs its icons.
				Setup(0);
				//锁定车位不让其它人拿到此车位进行操作可以保存
				ProductLockDetail DProductLock = new ProductLockDetail();
				DProductLock.nLockStatus = (int)CALDETEC.Common.Data.EnumProductLockStatus.Locked;
				DProductLock.nLockUserID = nUserID;
				DProductLock.nProductID =nParkingID;
				DProductLock.nProductType = (int)EnumProductType.Garage;
				DProductLock.sLockReason = "作废";
				int nResult = new CALDETEC.BusinessRules.ProcessMng().nLockProduct(DProductLock);
				// A negative lock result means the lock was refused. The script alerts, then sends
				// the browser to the wait page with the parking id passed as nHouseID.
				if (nResult < 0)
				{
					string strReturnUrl = "";
					strReturnUrl = "../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + nParkingID.ToString();
					Response.Write("<script language=javascript>alert('锁定车位失败,请稍后再进行作废操作！');location.href='" + strReturnUrl + "';</script>");
				}
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.lbtHouse.Click += new System.EventHandler(this.lbtHouse_Click);
			this.lbtCancel.Click += new System.EventHandler(this.lbtCancel_Click);
			this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtCancelOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelOpen_Click);
			this.ImgBtnOk.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnOk_Click);
			this.ImgBtnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void GetParkingInfo(int nParkingID)
		{
			ParkingsDB DParkingInfo = new ParkingsDB();
			CALDETEC.Common.Data.ParkingsDetail DParking = DParkingInfo.GetParkingsInfo(nParkingID);
			if (DParking != null)
			{
				// The name joins the parts with hyphens, e.g. project "P1", region "R2", building
				// "B3", code 15 gives "P1-R2-B3-15".
				lblParkingName.Text = DParking.sProjectName + "-" + DParking.sRegionName + "-" + DParking.sBuildingName + "-" + DParking.sparkingCode.ToString();

			}
		}

		private void ImgBtnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CALDETEC.Common.Data.OperatorDetail DOperator = new OperatorDetail();
			// Every session entry read here must be present. A missing one throws before the
			// cancel rule is called.
			DOperator.nRoleID = int.Parse(Session["nRoleID"].ToString());
			DOperator.sUserName = Session["sUserName"].ToString();
			DOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());
			DOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			DOperator.sOperatorCode = Session["sOperatorCode"].ToString();
			DOperator.nModuleID = int.Parse(Session["nModuleID"].ToString());
			int nResult = new CALDETEC.BusinessRules.ParkingProcessMng().nSpecialParkingCancel(nParkingID, nParkingContractID, DOperator);          
			// The lock is released before the cancel result is examined, so the space is unlocked
			// whether or not the void succeeded.
			ProductLockDetail DProductLock = new ProductLockDetail();
			DProductLock.nLockStatus = (int)CALDETEC.Common.Data.EnumProductLockStatus.UnLocked;
			DProductLock.nLockUserID = int.Parse(Session["nUserID"].ToString());
			DProductLock.nProductID =nParkingID;
			DProductLock.nProductType = (int)EnumProductType.Garage;
			DProductLock.sLockReason = "作废";
			int nUnLockResult = new CALDETEC.BusinessRules.ProcessMng().nUnLockProduct(DProductLock);
			// On failure the script alerts, then navigates back to the parking-space page. The
			// return skips the server-side redirect.
			if (nResult < 0)
			{
				Response.Write("<script language=javascript>alert('作废车位失败,请稍后再试！');location.href='../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID= " + nParkingID + "';</script>");
				return;
			}
			Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID= " + nParkingID);
		}

		private void ImgBtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Releases the lock taken on first load without voiding anything, then returns to the
			// parking-space page.
			ProductLockDetail DProductLock = new ProductLockDetail();
			DProductLock.nLockStatus = (int)CALDETEC.Common.Data.EnumProductLockStatus.UnLocked;
			DProductLock.nLockUserID = int.Parse(Session["nUserID"].ToString());
			DProductLock.nProductID = nParkingID;
			DProductLock.nProductType = (int)EnumProductType.Garage;
			DProductLock.sLockReason = "作废";
			int nResult = new CALDETEC.BusinessRules.ProcessMng().nUnLockProduct(DProductLock);
			Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID= " + nParkingID);
		}
		
		private void lbtHouse_Click(object sender, System.EventArgs e)
		{
			Setup(0);
		}

		private void lbtCancel_Click(object sender, System.EventArgs e)
		{
			Setup(1);
		}

		private void GetContractInfo(int nParkingContractID)
		{
			ParkingContractsDB DHouseContract = new ParkingContractsDB();
			ParkingContractsDetail DContract = DHouseContract.GetParkingContractsInfo(nParkingContractID);
			// With no contract record, every contract label and the status label keep their markup
			// text.
			if (DContract == null)
			{
				return;
			}

			lblCustomerName.Text = DContract.sCustomerName;
			lblDate.Text = DContract.dtSalesTime.ToShortDateString();
			lblPaymentType.Text = DContract.sPaymentMethod;
			// "n2" adds group separators and two decimals, e.g. 12345.6 shows as "12,345.60" under
			// an English culture.
			lblUnitPrice.Text = DContract.dlSaleUnitPrice.ToString("n2");
			lblTotalPrice.Text = DContract.dlSalePrice.ToString("n2");
			// The discount is stored as a fraction and shown as a percent, e.g. 0.05 becomes
			// "5.00".
			lblDiscount.Text = (DContract.dlDiscount * 100).ToString("n2");
			lblCurrency.Text = DContract.sCurrencySystemCode;
			lblSales.Text = DContract.sSales;

			ParkingsDB DParkingInfo = new ParkingsDB();
			ParkingsDetail DParking = DParkingInfo.GetParkingsInfo(nParkingID);

			// The sale status comes from the parking record, not from the contract.
			lblStatue.Text = DParking.sSaleStatusDesc;
		}

		/// <summary>
		/// 0 toggles the info panel and 1 toggles the confirm panel; any other value only resyncs
		/// the icons. Panel visibility is kept in view state, so each click flips the previous
		/// postback's state.
		/// </summary>
		private void Setup(int nSetupNo)
		{
			switch (nSetupNo)
			{
				case 0:
					pnlHouseInfo.Visible = !pnlHouseInfo.Visible;
					break;
				case 1:
					pnlCanleSubmit.Visible = !pnlCanleSubmit.Visible;
					break;
				default:
					break;
			}

			// The info marker image and the open button's icon always follow the info panel,
			// whichever panel was toggled.
			if (pnlHouseInfo.Visible)
			{
				imgHouse.Visible = true;
				ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
			}
			else
			{
				imgHouse.Visible = false;
				ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
			}

			if (pnlCanleSubmit.Visible)
				imgCancel.Visible = true;
			else
				imgCancel.Visible = false;

		}

		/// <summary>
		/// The image buttons repeat their matching link buttons, so either control toggles the same
		/// panel.
		/// </summary>
		private void ibtCancelOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(1);
		}

		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(0);
		}
	}
}
