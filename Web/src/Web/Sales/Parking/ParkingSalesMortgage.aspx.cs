/*
 * Code-behind for a page that records a mortgage against a parking contract. On first load it
 * locks the parking spot for the current user, fills the form from the contract and the user's
 * company banks, and reloads any earlier receipt for the same process. Saving writes the mortgage
 * and updates parking status, but only while the process is incomplete. Saving and cancelling both
 * release the lock and send the browser back to the parking-spot page.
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
	/// ParkingSalesMortgage 的摘要说明。
	/// </summary>
	public class ParkingSalesMortgage : CALDETEC.Web.PageBase 
	{
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.TextBox TxtMoney;
		protected System.Web.UI.WebControls.TextBox TxtMortgageLayer;
		protected System.Web.UI.WebControls.TextBox TxtDealDate;
		protected System.Web.UI.WebControls.TextBox TxtMortgageBanker;
		protected System.Web.UI.WebControls.DropDownList ddlBank;
		protected System.Web.UI.WebControls.TextBox TxtBankAccount;
		protected System.Web.UI.WebControls.TextBox TxtTakeDate;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
		protected System.Web.UI.WebControls.TextBox txtParkingID;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		
		/// <summary>
		/// Page fields are rebuilt on every request, so nUserID and strReturnUrl hold values only
		/// within the request that sets them.
		/// </summary>
		int nUserID;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate2;
		string strReturnUrl ;
	
		/// <summary>
		/// Only the first GET does work; postbacks rely on view state for the filled controls.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				if (Request.Params["nProcessID"] != null)
					this.txtProcessID.Text = Request.Params["nProcessID"];
				// Without nParkingID there is nothing to lock, so loading stops here and the form
				// stays empty.
				if (Request.Params["nParkingID"] != null)
					txtParkingID.Text = Request.Params["nParkingID"];
				else return;
				
				if (Request.Params["nContractID"] != null)
					txtContractID.Text = Request.Params["nContractID"];
			
				if (Request.Params["ReturnUrl"] != null)
					this.strReturnUrl  = Request.Params["ReturnUrl"];

                // Assumes the session holds nUserID; a missing entry throws here.
                nUserID = int.Parse(Session["nUserID"].ToString());
                ProductLockDetail riProductLockInfo = new ProductLockDetail();
                // Lock status 0 with product type 2 is the lock request; the cancel and save
                // handlers send status 1 with the same user, product and reason to release it.
                riProductLockInfo.nLockStatus = 0;
                riProductLockInfo.nLockUserID = nUserID;
                riProductLockInfo.nProductID = int.Parse(txtParkingID.Text);
                riProductLockInfo.nProductType = 2;
                riProductLockInfo.sLockReason = "办理按揭手续";

                int nResult = new ProcessMng().nLockProduct(riProductLockInfo);

                // A negative lock result means the spot cannot be locked for this user;
                // Response.Redirect ends the request, so the form is not filled.
                if (nResult < 0)
                    Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" + txtParkingID.Text);

                // int.Parse throws if nContractID was absent, since txtContractID then stays
                // empty.
                ParkingContractsDetail rcParkingContractInfo = new ParkingContractsDB().GetParkingContractsInfo(int.Parse(txtContractID.Text));
					TxtTakeDate.Text=DateTime.Today.ToShortDateString();
				if(rcParkingContractInfo != null)					
				{
					TxtMoney.Text = rcParkingContractInfo.dlTakeMoney.ToString("n2");
					// The ratio is stored as a fraction and shown as a percentage, e.g. 0.7
					// becomes "70.00".
					TxtMortgageLayer.Text = (rcParkingContractInfo.dlTakeRatio * 100).ToString("n2");
					TxtDealDate.Text = DateTime.Today.ToShortDateString();
					TxtMortgageBanker.Text = rcParkingContractInfo.sCustomerName.ToString();
					
					this.txtUserName.Text = new UsersDB().GetUsersInfo(int.Parse(Session["nUserID"].ToString())).sName;
					int nCompanyID = int.Parse(Session["nCompanyID"].ToString());
					// Only banks whose nCompanyID matches the session company are offered, with
					// the bank ID as each item's value.
					BanksDetail[] rcBanksInfoArray = new BanksDB().GetBanksInfo("*", "nCompanyID", "= "+ nCompanyID);
					if(rcBanksInfoArray != null)
						for(int i=0; i<rcBanksInfoArray.Length; i++)
							this.ddlBank.Items.Add(new ListItem(rcBanksInfoArray[i].sBankName, rcBanksInfoArray[i].nBankID.ToString()));
					//已做过该程序，修改
					if(!IsPostBack)
					{
						int nProcessID;
						// TryParse leaves nProcessID at 0 when the field is empty or not a number.
						int.TryParse(txtProcessID.Text, out nProcessID);
						PaymentsDetail[] rcPaymentArray = new PaymentsDB().GetPaymentsInfo("nReceiptID","nProcessID", " = "+ nProcessID);
						// Finding a payment for this process means a receipt already exists, so
						// the form shows it for editing.
						if (rcPaymentArray != null)
						{
							// Only the first payment's receipt is read.
							int nReceiptID = rcPaymentArray[0].nReceiptID;
							ReceiptsDetail rcReceiptInfo = new ReceiptsDB().GetReceiptsInfo(nReceiptID);
							this.ImgBtnAdd.ImageUrl = "../../Images/finan-25.gif";
							TxtTakeDate.Text = rcReceiptInfo.dtCreateDate.ToShortDateString();
							TxtBankAccount.Text = rcReceiptInfo.sRelationReceiptCode;
							txtUserName.Text = rcReceiptInfo.sUserName;
							// Selects the dropdown item whose value equals the receipt's bank ID;
							// if none matches, the first bank stays selected.
							for(int i=0; i<this.ddlBank.Items.Count; i++)
								if(ddlBank.Items[i].Value==rcReceiptInfo.nBankID.ToString())
								{
									ddlBank.SelectedIndex = i;
									break;
								}
							ProcessEntryDetail rcProcessInfo = new ProcessDB().GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
							TxtDealDate.Text = rcProcessInfo.dtFinishTime.ToString("d");
						}
					}
					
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
			// Runs after base.OnInit, so the page's own initialisation sees the controls and
			// handlers wired by InitializeComponent.
			this.CALDETEC_PageInit(this);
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
		/// Cancels by releasing the lock taken in Page_Load and returning to the parking-spot page
		/// without saving.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			nUserID = int.Parse(Session["nUserID"].ToString());
            ProductLockDetail riProductLockInfo = new ProductLockDetail();
            riProductLockInfo.nLockStatus = 1;
            riProductLockInfo.nLockUserID = nUserID;
            riProductLockInfo.nProductID = int.Parse(txtParkingID.Text);
            riProductLockInfo.nProductType = 2;
            riProductLockInfo.sLockReason = "办理按揭手续";

            int nResult = new ProcessMng().nUnLockProduct(riProductLockInfo);
            Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" + txtParkingID.Text);
		
		}

		/// <summary>
		/// Saves the mortgage, then always releases the lock, even when saving throws.
		/// </summary>
		private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
			ProcessEntryDetail rcProcessInfo = new ProcessDB().GetSaleProcessesInfo(int.Parse(this.txtProcessID.Text));
			// Only an incomplete process (nCompleteStatus 0) is written; otherwise the handler
			// just unlocks and redirects.
			if (rcProcessInfo.nCompleteStatus==0)
			{
				OperatorDetail rcOperatorInfo = new OperatorDetail();
				rcOperatorInfo.dtOperatorDate = System.DateTime.Today;
				// Company, user and project IDs come from the session; a missing entry throws, but
				// the finally block still runs.
				rcOperatorInfo.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				rcOperatorInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
				rcOperatorInfo.nProjectID = int.Parse(Session["nProjectID"].ToString());

				MortgageOverDetail infoMortgage = new MortgageOverDetail();
                infoMortgage.nProductID = int.Parse(txtParkingID.Text);
				infoMortgage.nContractID = int.Parse(txtContractID.Text);
				infoMortgage.nProductType = 2;
				infoMortgage.nFinishFlag = 1;
				infoMortgage.sBankName = this.ddlBank.SelectedItem.Text;
				// The bank ID comes from the selected item's value, which Page_Load set to
				// nBankID.
				infoMortgage.nBankID = int.Parse(this.ddlBank.SelectedItem.Value);
				infoMortgage.sOperatorName = this.TxtMortgageBanker.Text.ToString();
				infoMortgage.dlMortgageAmount = decimal.Parse(TxtMoney.Text);
				infoMortgage.dtFinishTime = DateTime.Parse(this.TxtTakeDate.Text);
				infoMortgage.sCustomerName = TxtMortgageBanker.Text;
				infoMortgage.sMortgageCode = TxtBankAccount.Text;
				// This overwrites the sOperatorName set a few lines above, so the logged-in user's
				// name is what gets stored.
				infoMortgage.sOperatorName = txtUserName.Text;
				
				// The deal date, when given, replaces the take date as the finish time.
				if (TxtDealDate.Text != "")
					infoMortgage.dtFinishTime = DateTime.Parse(TxtDealDate.Text);
				long lResut = 0;
				lResut=new FinancialMng().nParkingMortgageOver(int.Parse(this.txtProcessID.Text),rcOperatorInfo,infoMortgage);
                // Runs after the mortgage is recorded; the result of the first call is overwritten
                // and neither result is checked.
                lResut = new ParkingsDB().nModifyParkingStatusbyContract(int.Parse(txtContractID.Text));			
			}
			}
			finally
			{
			nUserID = int.Parse(Session["nUserID"].ToString());
            ProductLockDetail riProductLockInfo = new ProductLockDetail();
            riProductLockInfo.nLockStatus = 1;
            riProductLockInfo.nLockUserID = nUserID;
            riProductLockInfo.nProductID = int.Parse(txtParkingID.Text);
            riProductLockInfo.nProductType = 2;
            riProductLockInfo.sLockReason = "办理按揭手续";

            int nResult = new ProcessMng().nUnLockProduct(riProductLockInfo);
			}
            // Reached only when the try block finished without an exception; otherwise the
            // exception propagates after the unlock.
            Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" + txtParkingID.Text);

		}
		}

	
			
}
