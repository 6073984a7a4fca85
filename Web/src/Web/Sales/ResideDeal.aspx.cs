/*
 * Code-behind for a page that finishes the move-in step of a house sale. On first load it takes
 * the house, process and contract ids from the request, fills in defaults and the operator name,
 * and locks the house for the current user. If the process step is already complete, it shows the
 * saved description, remark and finish time. The add button saves the step as complete, updates
 * the house status when a contract id is present, and returns to Velvaria.aspx. The cancel button
 * also returns there.
 */
using System;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using System.Data.SqlClient;

namespace Web.Sales
{
	/// <summary>
	/// Summary description for ResideDeal.
	/// </summary>
	public class ResideDeal : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtHouseCode;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.TextBox txtRemark;

		protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
		protected System.Web.UI.WebControls.TextBox txtFinishTime;
		protected System.Web.UI.WebControls.TextBox txtUserID;
		protected HouseResource myUCHouse;
		protected CustomerListInfomation myH2C;

		int	nUserID;
		protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		/// <summary>
		/// Only set during a first load; on postbacks the new page instance leaves it null.
		/// </summary>
		protected string strReturnUrl;


		/// <summary>
		/// Without an nHouseID parameter the method returns early, leaving the finish dates,
		/// operator name and lock unset.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!IsPostBack)
			{
				if(Request.Params["nProcessID"] != null)
					this.txtProcessID.Text  = Request.Params["nProcessID"];
				if(Request.Params["nHouseID"] != null)
					this.txtHouseID.Text  = Request.Params["nHouseID"];
				else return;
				// A ProcessID parameter, when present, replaces the value taken from nProcessID.
				if(Request.Params["ProcessID"] != null)
					this.txtProcessID.Text  = Request.Params["ProcessID"];

				strReturnUrl = "";

				txtFinishTime.Text = DateTime.Now.ToShortDateString();
				txtFinishTimeLimit.Text= DateTime.Now.ToShortDateString();

				// 用户名用session取出
				UsersDetail	myOperator = new UsersDB().GetUsersInfo(int.Parse(Session["nUserID"].ToString()));
				// The operator name comes from the user whose id is held in Session["nUserID"]; a
				// missing session value throws here.
				this.txtUserID.Text = myOperator.sName;

				if(Request.Params["ReturnUrl"] != null)
					this.strReturnUrl  =Request.Params["ReturnUrl"];

				if(Request.Params["nContractID"] != null)
					this.txtContractID.Text = Request.Params["nContractID"];

				// Queries contracts for this house whose nActivityStatus equals 1, with field and
				// value arrays matched by position.
				string[] strField = {"*"};
				string[] strFieldName = {"nHouseID", "nActivityStatus"};
				string[] strFieldValue = {" = " + int.Parse(this.txtHouseID.Text),
											 " = 1" };

				ContractsDetail[] myContractsDetail = new ContractsDB().GetContractsInfo(strField, strFieldName, strFieldValue);

				// Locks the house for this user with product type 1 and a fixed reason. A negative
				// result redirects to the wait page, whose nested ReturnUrl leads back to
				// Velvaria.aspx.
				nUserID = int.Parse(Session["nUserID"].ToString());
                ProductLockDetail	myLockDetail = new ProductLockDetail();
				myLockDetail.nLockStatus = 0;
				myLockDetail.nLockUserID = nUserID;
				myLockDetail.nProductID = int.Parse(this.txtHouseID.Text);
				myLockDetail.nProductType = 1;
				myLockDetail.sLockReason = "办理入住";
				ProcessMng	myPM1 = new ProcessMng() ;
				int nResLock = myPM1.nLockProduct(myLockDetail);
				if(nResLock<0)
					Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + this.txtHouseID.Text);

				// A completed step (status 1) shows its stored text and finish time in place of
				// today's date, and the add button gets a different image.
				ProcessEntryDetail myProcessEntry = new ProcessDB().GetSaleProcessesInfo(int.Parse(this.txtProcessID.Text));
				if(myProcessEntry.nCompleteStatus == 1)
				{
					txtDescription.Text  = myProcessEntry.sDescription;
					txtRemark.Text  = myProcessEntry.sRemark;
					txtFinishTime.Text  = myProcessEntry.dtFinishTime.ToShortDateString();

					//房屋不可以操作
					ImgBtnAdd.ImageUrl = "../Images/finan-25.gif";
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the page's own buttons before base.OnInit, then
		/// CALDETEC_PageInit runs.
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
			this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Saves the move-in step. The operator comes from the company, user and project ids in
		/// session, and the process is reloaded so that only finish time, description, remark and
		/// status are changed.
		/// </summary>
		private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			OperatorDetail	myUserInfo = new OperatorDetail() ; 
			myUserInfo.dtOperatorDate = System.DateTime.Today ;
			myUserInfo.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			myUserInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
			myUserInfo.nProjectID = int.Parse(Session["nProjectID"].ToString());

			ProcessDB myProcessDB = new ProcessDB();
			ProcessEntryDetail	myProcessEntryDetail = myProcessDB.GetSaleProcessesInfo( int.Parse(this.txtProcessID.Text));
			// DateTime.Parse throws on text that is not a date; the range validators on the page
			// check the date boxes.
			myProcessEntryDetail.dtFinishTime = System.DateTime.Parse(this.txtFinishTime.Text);
			myProcessEntryDetail.sDescription = this.txtDescription.Text;
			myProcessEntryDetail.sRemark = this.txtRemark.Text;
			myProcessEntryDetail.nCompleteStatus = 1;

			ProcessMng	myPM = new ProcessMng() ;
			myPM.nUpdateSalesProcess(myProcessEntryDetail,myUserInfo);

			//二手房状态修改为已交付，二手房修改为不可以操作
			int nContractID;
			// The house status update runs only when the contract box holds an integer after
			// trimming; an empty box skips it.
			if (int.TryParse(this.txtContractID.Text.Trim(), out nContractID))
			{
				HousesDB myHouseUpdate = new HousesDB();
				myHouseUpdate.nModifyStatusByContract(nContractID);
			}

			// After saving, the same lock call as on load is made for this house and user, and the
			// page redirects whatever the result.
			nUserID = int.Parse(Session["nUserID"].ToString());
			ProductLockDetail myLockDetail = new ProductLockDetail();
			myLockDetail.nLockStatus = 0;
			myLockDetail.nLockUserID = nUserID;
			myLockDetail.nProductID = int.Parse(this.txtHouseID.Text);
			myLockDetail.nProductType = 1;
			myLockDetail.sLockReason = "办理入住";

			ProcessMng	myPM1 = new ProcessMng() ;
			int nResLock = myPM1.nLockProduct(myLockDetail);
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + this.txtHouseID.Text);

		}

		/// <summary>
		/// Makes the same lock call as Page_Load for this house and user, then redirects to
		/// Velvaria.aspx without saving anything.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			nUserID = int.Parse(Session["nUserID"].ToString());
			ProductLockDetail myLockDetail = new ProductLockDetail();
			myLockDetail.nLockStatus = 0;
			myLockDetail.nLockUserID = nUserID;
			myLockDetail.nProductID = int.Parse(this.txtHouseID.Text);
			myLockDetail.nProductType = 1;
			myLockDetail.sLockReason = "办理入住";

			ProcessMng	myPM1 = new ProcessMng() ;
			int nResLock = myPM1.nLockProduct(myLockDetail);
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + this.txtHouseID.Text);
		}
		
	}
}
