/*
 * Runs the form that records a signed subscription contract for one parking item while holding a
 * lock on it. The first GET requires process and parking ids, locks the product, and defaults the
 * user name and sale date. When the process is already complete, it shows the process finish date
 * and the stored contract code instead. The save button writes the code and date to the contract,
 * marks the process complete with that date, updates parking status from the contract, then
 * unlocks and redirects; the close button only unlocks and redirects.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.WCodeControl;

namespace Web.Sales.Parking
{
	/// <summary>
	/// ParkingSignSubscribe 的摘要说明。
	/// </summary>
	public class ParkingSignSubscribe : CALDETEC.Web.PageBase 
	{
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.TextBox TxtContractCode;
		protected System.Web.UI.WebControls.TextBox TxtSaleDate;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.ImageButton ImgBtn;
		protected System.Web.UI.WebControls.ImageButton ImgClose;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtParkingID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		/// <summary>
		/// Reloaded from the session in each handler, since every request gets a new page instance.
		/// </summary>
		int nUserID;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		string strReturnUrl ;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				// Both process and parking ids are required; missing either one returns before the
				// lock is taken.
				if(Request.Params["nProcessID"] != null)
					this.txtProcessID.Text = Request.Params["nProcessID"];
				else return;
				
				if (Request.Params["nParkingID"] != null)
					this.txtParkingID.Text = Request.Params["nParkingID"];
				else return;

				if (Request.Params["nContractID"] != null)
					this.txtContractID.Text = Request.Params["nContractID"];
		
				strReturnUrl = "";
				if (Request.Params["ReturnUrl"] != null)
					strReturnUrl  = Request.Params["ReturnUrl"];
                // Locks with status 0, product type 2 and this page's own reason text; both
                // buttons unlock with status 1 and the same text.
                nUserID = int.Parse(Session["nUserID"].ToString());
                ProductLockDetail riProductLockInfo = new ProductLockDetail();
                riProductLockInfo.nLockStatus = 0;
                riProductLockInfo.nLockUserID = nUserID;
                riProductLockInfo.nProductID = int.Parse(txtParkingID.Text);
                riProductLockInfo.nProductType = 2;
                riProductLockInfo.sLockReason = "签定认购书";

                int nResult = new ProcessMng().nLockProduct(riProductLockInfo);

                // A negative result means the lock was refused, and Response.Redirect ends the
                // request at this point.
                if (nResult < 0)
                    Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/parking/Parkingspot.aspx?nParkingID=" + txtParkingID.Text);

				this.txtUserName.Text = new UsersDB().GetUsersInfo(int.Parse(Session["nUserID"].ToString())).sName;
				TxtSaleDate.Text = DateTime.Today.ToShortDateString();
					
				// int.Parse throws if nContractID was not in the query, because the text box is
				// then empty.
				ParkingContractsDetail riContractInfo = new ParkingContractsDB().GetParkingContractsInfo(int.Parse(this.txtContractID.Text));
				if (riContractInfo != null)
				{	
					this.txtUserName.Text = new UsersDB().GetUsersInfo(int.Parse(Session["nUserID"].ToString())).sName;
					this.TxtSaleDate.Text = DateTime.Today.ToShortDateString();
				}
				
				ProcessEntryDetail riProcessInfo = new ProcessDB().GetSaleProcessesInfo(int.Parse(this.txtProcessID.Text));
				// Status 1 marks a completed process; its finish date and the contract's sContact
				// replace the defaults, and the button image changes.
				if (riProcessInfo.nCompleteStatus==1)
				{
					TxtSaleDate.Text = riProcessInfo.dtFinishTime.ToShortDateString();
					this.TxtContractCode.Text = riContractInfo.sContact;
					this.ImgBtn.ImageUrl = "../../Images/finan-25.gif";
				}
			}
		}

		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgBtn.Click += new System.Web.UI.ImageClickEventHandler(this.BtnAdd_Click);
			this.ImgClose.Click += new System.Web.UI.ImageClickEventHandler(this.ImgClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Reads the contract and the process fresh, then updates them in order: first the contract
		/// code and sale date, then the process with the same date and complete status 1, then the
		/// parking status by contract.
		/// </summary>
		private void BtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			OperatorDetail riOperatorInfo= new OperatorDetail();
			riOperatorInfo.dtOperatorDate = System.DateTime.Today;
			riOperatorInfo.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			riOperatorInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
			riOperatorInfo.nProjectID = int.Parse(Session["nProjectID"].ToString());

			ProcessDB db = new ProcessDB();
            ParkingContractsDetail rcParkingContractInfo = new ParkingContractsDB().GetParkingContractsInfo(int.Parse(txtContractID.Text));
			ProcessEntryDetail rcProcessInfo = db. GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
			
			//更新合同编号和合同签订日期。
			rcParkingContractInfo.sContact = this.TxtContractCode.Text;
			// The sale date text is parsed once for the contract and again for the process, so
			// both records get the same date.
			rcParkingContractInfo.dtSalesTime = DateTime.Parse(this.TxtSaleDate.Text);
            int nResult = new ParkingContractsDB().nUpdateParkingContracts(rcParkingContractInfo);

			rcProcessInfo.dtFinishTime = DateTime.Parse(this.TxtSaleDate.Text);
			rcProcessInfo.nCompleteStatus = 1;
			nResult = new ProcessMng().nUpdateSalesProcess(rcProcessInfo,riOperatorInfo);
            nResult = new ParkingsDB().nModifyParkingStatusbyContract(int.Parse(txtContractID.Text));
			
			// The unlock comes after all updates, so it runs only when none of them threw; each
			// nResult is overwritten in turn.
			nUserID = int.Parse(Session["nUserID"].ToString());
            ProductLockDetail riProductLockInfo = new ProductLockDetail();
            riProductLockInfo.nLockStatus = 1;
            riProductLockInfo.nLockUserID = nUserID;
            riProductLockInfo.nProductID = int.Parse(txtParkingID.Text);
            riProductLockInfo.nProductType = 2;
            riProductLockInfo.sLockReason = "签定认购书";

            int result = new ProcessMng().nUnLockProduct(riProductLockInfo);
            Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" + txtParkingID.Text);
		}

		/// <summary>
		/// Cancels without saving: releases the lock taken on load and returns to the parking spot
		/// page.
		/// </summary>
		private void ImgClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			nUserID = int.Parse(Session["nUserID"].ToString());
            ProductLockDetail riProductLockInfo = new ProductLockDetail();
            riProductLockInfo.nLockStatus = 1;
            riProductLockInfo.nLockUserID = nUserID;
            riProductLockInfo.nProductID = int.Parse(txtParkingID.Text);
            riProductLockInfo.nProductType = 2;
            riProductLockInfo.sLockReason = "签定认购书";

            int nResult = new ProcessMng().nUnLockProduct(riProductLockInfo);
            Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" + txtParkingID.Text);
		}
	}
}
