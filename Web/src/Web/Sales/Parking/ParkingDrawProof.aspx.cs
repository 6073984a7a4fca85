/*
 * Records completion of the parking-certificate step of a parking sales process. The first load
 * copies nContractID, nProcessID and nParkingID from the query string into text boxes, which carry
 * them through later postbacks. It also shows the step's deadline and any saved details, and locks
 * the parking space for the session user. Saving marks the step complete with the entered date,
 * description and remark, updates the parking status by contract, and unlocks. Closing only
 * unlocks. Both buttons end with the same redirect, so whichever button the user presses releases
 * the lock taken on first load.
 */
namespace Web.Sales.Parking
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.Common;
	using CALDETEC.Web;

	/// <summary>
	/// ParkingDrawProof 的摘要说明。
	/// </summary>
	public class ParkingDrawProof : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
		protected System.Web.UI.WebControls.TextBox txtFinishTime;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
		protected System.Web.UI.WebControls.ImageButton ImgBtnClose;
		protected System.Web.UI.WebControls.TextBox txtParkingID;
		/// <summary>
		/// Instance fields are not kept between requests, so each handler re-reads nUserID from
		/// Session.
		/// </summary>
		int nUserID;
		protected System.Web.UI.WebControls.RangeValidator rgvDate2;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		string strReturnUrl;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// Contract and process IDs are required: int.Parse on an empty text box throws
				// before anything is shown.
				if(Request.Params["nContractID"] != null)
					txtContractID.Text = Request.Params["nContractID"];
				if(Request.Params["nProcessID"]!=null)
					txtProcessID.Text=Request.Params["nProcessID"].ToString();
				if(Request.Params["nParkingID"]!=null)
					txtParkingID.Text=Request.Params["nParkingID"].ToString();
				if(Request.Params["ReturnUrl"]!= null)
					strReturnUrl = Request.Params["ReturnUrl"];
				ParkingContractsDetail cparkingContract;
				ParkingContractsDB cParkingContractB;
				cParkingContractB = new ParkingContractsDB();
				cparkingContract = cParkingContractB.GetParkingContractsInfo(int.Parse(txtContractID.Text));
				
				// Today is the default finish date. A step that is already complete overwrites it
				// with its stored finish time.
				txtFinishTime.Text = DateTime.Today.ToShortDateString();
				ProcessDB cProcessDB;
				ProcessEntryDetail cProcesses;
				cProcessDB = new ProcessDB();
				cProcesses = new ProcessEntryDetail();
				cProcesses = cProcessDB.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
				txtFinishTimeLimit.Text = cProcesses.dtFinishTimeLimit.ToShortDateString();
				if(cProcesses.nCompleteStatus == 1)
				{
					txtDescription.Text = cProcesses.sDescription;
					txtRemark.Text = cProcesses.sRemark;
					txtFinishTime.Text = cProcesses.dtFinishTime.ToShortDateString();
				}
				//预先加锁房源
				nUserID = int.Parse(Session["nUserID"].ToString());
				// The lock call is sent with status 0 and the unlock calls with status 1, all with
				// the same user, product ID and product type.
				ProductLockDetail cProductLock = new ProductLockDetail();
				cProductLock.nLockStatus=0;
				cProductLock.nLockUserID = nUserID;
				cProductLock.nProductID = int.Parse(txtParkingID.Text);
				cProductLock.nProductType=2;   //2-车位 3-会所
				cProductLock.sLockReason="办理车位登记";
				ProcessMng cProcess = new ProcessMng();
				int nResult;
				nResult = cProcess.nLockProduct(cProductLock);
				// A negative result is taken as a failure to lock, and the user is sent back to
				// the parking-spot view without reaching the form.
				if(nResult < 0)
					Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" + txtParkingID.Text);
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
			this.ImgBtnClose.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			OperatorDetail cOperator = new OperatorDetail();
			cOperator.dtOperatorDate = DateTime.Today;
			cOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			cOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
			cOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());
			
			ProcessDB cProcessDB;
			ProcessEntryDetail cProcesses;
			cProcessDB = new ProcessDB();
			cProcesses = new ProcessEntryDetail();
			// The entry is re-read from the database, so fields not on this form keep their stored
			// values. Only the finish time, status, description and remark change.
			cProcesses = cProcessDB.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
			if(cProcesses != null)
			{
				// DateTime.Parse uses the server's current culture, the same culture
				// ToShortDateString used to fill the box on first load.
				cProcesses.dtFinishTime = DateTime.Parse(txtFinishTime.Text.ToString());
				cProcesses.nCompleteStatus = 1;
				cProcesses.sDescription = txtDescription.Text;
				cProcesses.sRemark = txtRemark.Text;
				ProcessMng cProcessMng = new ProcessMng();
				int nResult = 0;
				nResult = cProcessMng.nUpdateSalesProcess(cProcesses,cOperator);
				//修改车位状态。为办理车位证
				ParkingsDB cParkingsDB = new ParkingsDB();
				// The parking status update is keyed by contract ID. The unlock and redirect below
				// run whatever either update returns, and also when the entry lookup gave null.
				nResult = cParkingsDB.nModifyParkingStatusbyContract(int.Parse(txtContractID.Text));
			}

			//临时解锁话不加锁状态
			nUserID = int.Parse(Session["nUserID"].ToString());
			ProductLockDetail cProductLock = new ProductLockDetail();
			cProductLock.nLockStatus=1;
			cProductLock.nLockUserID = nUserID;
			cProductLock.nProductID = int.Parse(txtParkingID.Text);
			cProductLock.nProductType=2;   //2-车位 3-会所
			cProductLock.sLockReason="办理车位证";
			ProcessMng cProcess = new ProcessMng();
			int nResult1;
			nResult1 = cProcess.nUnLockProduct(cProductLock);
			//返回列表画面
			Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" + txtParkingID.Text);
		}

		/// <summary>
		/// Cancels without saving: it releases the lock taken on first load and returns to the same
		/// parking-spot view that saving does.
		/// </summary>
		private void ImgBtnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//临时解锁话不加锁状态
			nUserID = int.Parse(Session["nUserID"].ToString());
			ProductLockDetail cProductLock = new ProductLockDetail();
			cProductLock.nLockStatus=1;
			cProductLock.nLockUserID = nUserID;
			cProductLock.nProductID = int.Parse(txtParkingID.Text);
			cProductLock.nProductType=2;   //2-车位 3-会所
			cProductLock.sLockReason="办理车位证";
			ProcessMng cProcess = new ProcessMng();
			int nResult;
			nResult = cProcess.nUnLockProduct(cProductLock);
			//返回列表画面
			Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" + txtParkingID.Text);
		}
	}
}
