/*
 * Code-behind for a web page that records residence-paper rows for one house sale contract and
 * keeps the related sale process step in step with them. On first load it reads the process, house
 * and contract ids from the request, locks the house for the current user if the step is still
 * open, and shows a suggested count derived from the house's finished area. The grid is refilled
 * by ResidencePaperBind after every change. That method then shows the selected row through
 * ResidencePaperDisplay and calls SetProcessStatus, which marks the step complete or open
 * according to whether any rows exist. The txtStatus box carries the edit mode ("Insert", "Update"
 * or empty) between postbacks, and ibtSave_Click reads it.
 */
namespace CALDETEC.Web.Sales
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using DataAccess;
	using Common.Data;
	using Common;
	using Common.Debug;
	using BusinessRules;	

	/// <summary>
	///		ResidencePaper 的摘要说明。
	/// </summary>
	public class ResidencePaper : PageBase
	{
		/// <summary>
		/// Button bar user control; OnInit wires its insert, save, delete, cancel and update image
		/// buttons to this page's handlers.
		/// </summary>
		public CALDETEC.Web.Include.UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.ImageButton ImgBtnClose;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.Label lblnResidenceNum;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.DataGrid dgdResidencePaper;
		/// <summary>
		/// Mode flag kept across postbacks: ibtInsert_Click sets "Insert", ibtUpdate_Click sets
		/// "Update", and ResidencePaperDisplay clears it. ibtSave_Click inserts only on "Insert"
		/// and updates otherwise.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtStatus;
		protected System.Web.UI.WebControls.TextBox txtsCustomerName;
		protected System.Web.UI.WebControls.TextBox txtdtApplyDate;
		protected System.Web.UI.WebControls.TextBox txtdtSendCheckDate;
		protected System.Web.UI.WebControls.TextBox txtdtPassDate;
		protected System.Web.UI.WebControls.TextBox txtdtPayFeeDate;
		protected System.Web.UI.WebControls.TextBox txtsRemark;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator3;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator4;

		/// <summary>
		/// Set from the session only inside Page_Load's lock branch and in ImgBtnClose_Click; any
		/// other postback starts it at 0.
		/// </summary>
		int	nUserID;


		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				int nLockRes;
				// The id boxes start at "-1" so later int.Parse calls still get a number when a
				// request parameter is absent.
				this.txtProcessID.Text = "-1";
				this.txtHouseID.Text = "-1";
				string strReturnURL = "";
				this.txtContractID.Text = "-1";

				if(Request.Params["nProcessID"] != null)
					this.txtProcessID.Text = Request.Params["nProcessID"].ToString();
				if(Request.Params["nHouseID"] != null)
					this.txtHouseID.Text = Request.Params["nHouseID"].ToString();
				if(Request.Params["ReturnUrl"] != null)
					strReturnURL = Request.Params["ReturnUrl"].ToString();
				if(Request.Params["nContractID"] != null)
					this.txtContractID.Text = Request.Params["nContractID"].ToString();

				// Defaults to 1 so that a failed process lookup, for example with the id -1, skips
				// the lock block below.
				int nCheck=1;
				try
				{
					nCheck = new ProcessDB().GetSaleProcessesInfo(int.Parse(this.txtProcessID.Text)).nCompleteStatus ;
				}
				catch{}

				// Only an incomplete step (status 0) locks the house for this user; the lock uses
				// product type 1 and a fixed reason text.
				if(nCheck == 0)
				{
					nUserID = int.Parse(Session["nUserID"].ToString());
					ProductLockDetail	myLockDetail = new ProductLockDetail();
					myLockDetail.nLockStatus = 0;
					myLockDetail.nLockUserID = nUserID;
					myLockDetail.nProductID = int.Parse(this.txtHouseID.Text);
					myLockDetail.nProductType = 1;
					myLockDetail.sLockReason = "办理户口";

					ProcessMng	myPM = new ProcessMng() ;
					nLockRes = myPM.nLockProduct(myLockDetail);
					// A negative lock result sends the user to the wait-and-redirect page, whose
					// nested ReturnUrl leads back to Velvaria.aspx for this house.
					if(nLockRes<0)
						Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + this.txtHouseID.Text);
				}


				int nNum = 0;
				try
				{
					// Count from finished area: 70 or less gives 2, above 70 gives 3, above 100
					// gives 4. For example, 85 gives 3, and exactly 100 still gives 3. If the
					// house lookup fails, the label keeps its markup value.
					decimal nArea = (new HousesDB()).GetHousesInfo(int.Parse(this.txtHouseID.Text)).dlFinishBuildArea ;
					if(nArea<=70) nNum = 2;
					if(nArea>70) nNum = 3;
					if(nArea>100)nNum = 4;

					this.lblnResidenceNum.Text = nNum.ToString();
				}
				catch{}

				ResidencePaperBind();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The button bar's Click handlers are attached after base.OnInit and
			// CALDETEC_PageInit. They are attached again on every request, because event wiring
			// does not survive postbacks.
			base.OnInit(e);
			CALDETEC_PageInit(this);
			this.myUCButtonList.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdResidencePaper.SelectedIndexChanged += new System.EventHandler(this.dgdResidencePaper_SelectedIndexChanged);
			this.ImgBtnClose.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Reloads every row for the current contract into the grid and corrects the page and
		/// selection indexes. It then refreshes the edit boxes and the process status. Any failure
		/// is logged and shown as a read-error alert instead of being thrown.
		/// </summary>
		private void ResidencePaperBind()
		{
			int nContractID = 0;
			try
			{
				nContractID = int.Parse(this.txtContractID.Text);

				// The filter is built as the text "=" followed by the contract id and passed with
				// the column name nContractID.
				ResidencePaperDetail[] myResidencePaperInfo = new ResidencePaperDB().GetResidencePaperInfo("*","nContractID","="+nContractID.ToString());
				DataTable	dt = ArraryToDataTable.rConvertArraryToDataTable(myResidencePaperInfo,typeof(ResidencePaperDetail));
				// Dates holding the sentinel value used for "not set" are blanked so the grid
				// shows empty cells.
				foreach (DataRow dr in dt.Rows) 
				{
					if(dr["dtApplyDate"].ToString() == "1900-1-1") dr["dtApplyDate"] = "";
					if(dr["dtSendCheckDate"].ToString() == "1900-1-1") dr["dtSendCheckDate"] = "";
					if(dr["dtPassDate"].ToString() == "1900-1-1") dr["dtPassDate"] = "";
					if(dr["dtPayFeeDate"].ToString() == "1900-1-1") dr["dtPayFeeDate"] = "";
				}

				dgdResidencePaper.DataSource = dt ;
				dgdResidencePaper.DataBind();

				int nAmount = dt.Rows.Count;

				// Page count is the row count divided by the page size, rounded up. For example,
				// 25 rows with PageSize 10 gives 25/10+1 = 3 pages, and 0 rows gives 0 pages.
				int nPageTotle ;
				int nPageSize = this.dgdResidencePaper.PageSize ;
				if(nAmount % nPageSize == 0)	nPageTotle = nAmount / nPageSize ;
				else							nPageTotle = nAmount / nPageSize +1 ;

				// An index past the last page, or any index when there are 0 pages, is reset to 0
				// and the grid is bound again. Without this, DataBind could be left pointing at a
				// page that no longer exists.
				if(nPageTotle <= this.dgdResidencePaper.CurrentPageIndex || this.dgdResidencePaper.CurrentPageIndex < 0 )
				{
					this.dgdResidencePaper.CurrentPageIndex = 0;
				}
				this.dgdResidencePaper.DataBind();

				// The selection falls back to the first row when there is none or it lies past the
				// rows now on the page, so ResidencePaperDisplay always has a SelectedItem when
				// rows exist.
				if(this.dgdResidencePaper.SelectedIndex == -1 || 
					this.dgdResidencePaper.SelectedIndex >= this.dgdResidencePaper.Items.Count)
				{
					this.dgdResidencePaper.SelectedIndex = 0;
				}

				// Display must follow binding because it reads the selected grid item.
				// SetProcessStatus depends on the row count just bound.
				ResidencePaperDisplay();
				SetProcessStatus();
			}
			catch(Exception ex)
			{
				TraceDebug.nWriteLog(1, "办理户口:界面层", "ResidencePaperBind", ex.Message);
				string strMessage = "<script language= javascript>alert('" + "操作数据库错误！--读取错误" + @"');</script>";
				Response.Write(strMessage);
			}
		}

		/// <summary>
		/// Loads the selected row again from the database by the id in its first cell and fills the
		/// edit boxes, or clears them when the grid is empty. Either way it ends in read-only mode
		/// with no edit mode set.
		/// </summary>
		private void ResidencePaperDisplay()
		{
			if(this.dgdResidencePaper.Items.Count > 0)
			{
				int nResidentID = int.Parse(this.dgdResidencePaper.SelectedItem.Cells[0].Text);
				ResidencePaperDetail myResidencePaperInfo =new ResidencePaperDB().GetResidencePaperInfo(nResidentID);

				this.txtsCustomerName.Text = myResidencePaperInfo.sCustomerName;
				this.txtdtApplyDate.Text = myResidencePaperInfo.dtApplyDate.ToShortDateString();
				// ToShortDateString text equal to the sentinel is shown as empty; the comparison
				// depends on the server's short date format.
				if(this.txtdtApplyDate.Text =="1900-1-1") this.txtdtApplyDate.Text="";
				this.txtdtSendCheckDate.Text = myResidencePaperInfo.dtSendCheckDate.ToShortDateString();
				if(this.txtdtSendCheckDate.Text =="1900-1-1") this.txtdtSendCheckDate.Text="";
				this.txtdtPassDate.Text = myResidencePaperInfo.dtPassDate.ToShortDateString();
				if(this.txtdtPassDate.Text =="1900-1-1") this.txtdtPassDate.Text="";
				this.txtdtPayFeeDate.Text = myResidencePaperInfo.dtPayFeeDate.ToShortDateString();
				if(this.txtdtPayFeeDate.Text =="1900-1-1") this.txtdtPayFeeDate.Text="";
				this.txtsRemark.Text = myResidencePaperInfo.sRemark;

				this.myUCButtonList.ibtListRefresh();

			}
			else
			{
				this.txtsCustomerName.Text =  "";
				this.txtdtApplyDate.Text = "";
				this.txtdtSendCheckDate.Text = "";
				this.txtdtPassDate.Text = "";
				this.txtdtPayFeeDate.Text = "";
				this.txtsRemark.Text = "";
				this.myUCButtonList.ibtListInsert();
			}

			// Clearing the mode and disabling the boxes means a Save pressed right after
			// displaying is treated as an update.
			this.txtStatus.Text = "";
			SetStatus(false);
		}

		/// <summary>
		/// Clears the boxes and enables them for a new record; nothing is written until Save.
		/// </summary>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.txtsCustomerName.Text =  "";
			this.txtdtApplyDate.Text = "";
			this.txtdtSendCheckDate.Text = "";
			this.txtdtPassDate.Text = "";
			this.txtdtPayFeeDate.Text = "";
			this.txtsRemark.Text = "";
			SetStatus(true);

			this.txtStatus.Text = "Insert";
		}

		/// <summary>
		/// With an empty grid the delete is still called, with id 0. A negative result is looked up
		/// as an error code and shown as an alert when a description exists. The grid is rebound in
		/// every case.
		/// </summary>
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nResidentID=0;
			if(this.dgdResidencePaper.Items.Count > 0)
				nResidentID = int.Parse(this.dgdResidencePaper.SelectedItem.Cells[0].Text);
		
			int nRes = new ResidencePaperDB().nDeleteResidencePaper(nResidentID); 
			if(nRes<0)
			{
				ErrorInformationsDetail myDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nRes);
				if(myDetail !=null)
				{
					string strMessage = "<script language= javascript>alert('" + "操作数据库错误：" + myDetail.sErrorDescription + @"');</script>";
					Response.Write(strMessage);
				}
			}
			ResidencePaperBind();
		}

		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SetStatus(true);
			this.txtStatus.Text = "Update";
		}

		/// <summary>
		/// Builds a record from the boxes for the current contract, then inserts or updates it
		/// according to txtStatus. It then refreshes the agency payment list and rebinds, which
		/// also updates the process status.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nCompleteStatus=0;

			ResidencePaperDetail myResidencePaperDetail = new ResidencePaperDetail();
			int nRes=0 ;

			myResidencePaperDetail.nContractID = int.Parse(this.txtContractID.Text );
			myResidencePaperDetail.sCustomerName = this.txtsCustomerName.Text ;
			myResidencePaperDetail.sRemark = this.txtsRemark.Text ;
			// All four date parses share one try, so a bad date leaves that field and every later
			// one at its default value. Empty boxes are skipped on purpose.
			try
			{
				if(this.txtdtApplyDate.Text != "")
					myResidencePaperDetail.dtApplyDate = DateTime.Parse(this.txtdtApplyDate.Text);
				if(this.txtdtSendCheckDate.Text != "")
					myResidencePaperDetail.dtSendCheckDate = DateTime.Parse(this.txtdtSendCheckDate.Text);
				if(this.txtdtPassDate.Text != "")
					myResidencePaperDetail.dtPassDate = DateTime.Parse(this.txtdtPassDate.Text);
				if(this.txtdtPayFeeDate.Text != "")
					myResidencePaperDetail.dtPayFeeDate = DateTime.Parse(this.txtdtPayFeeDate.Text);
			}
			catch{}
			
			// Any mode other than "Insert", including empty, updates the selected row. If there is
			// no selected item, the id stays at its default value.
			if(this.txtStatus.Text != "Insert")
			{
				try{myResidencePaperDetail.nResidentID = int.Parse(dgdResidencePaper.SelectedItem.Cells[0].Text);}
				catch{}
				nRes = new ResidencePaperDB().nUpdateResidencePaper(myResidencePaperDetail);
			}
			else
				nRes = new ResidencePaperDB().nInsertResidencePaper(myResidencePaperDetail);

			// The payment list is refreshed using a per-user XML file path one folder up. A
			// failure here is only logged and does not stop the save result from being reported.
			try
			{
				string strFile = Server.MapPath("../" + nGetUserID() + ".xml");
				FundTypesMng myFundTypesMng = new FundTypesMng();
				myFundTypesMng.nUpdateAgencyPaymentList(nGetUserID(), int.Parse(this.txtContractID.Text), strFile, nGetProjectID());
			}
			catch(Exception ex)
			{
				TraceDebug.nWriteLog(1, "更改代收费清单:界面层", "BtnAdd_Click",  ex.Message);
			}

			// Negative return codes from insert or update map to stored error descriptions shown
			// as a browser alert.
			if(nRes<0)
			{
				ErrorInformationsDetail myDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nRes);
				if(myDetail !=null)
				{
					string strMessage = "<script language= javascript>alert('" + "操作数据库错误：" + myDetail.sErrorDescription + @"');</script>";
					Response.Write(strMessage);
				}
			}
			ResidencePaperBind();						
		}

		/// <summary>
		/// Cancel discards edits by rebinding, which redisplays the selected row and returns to
		/// read-only mode.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ResidencePaperBind();
		}

		/// <summary>
		/// Turns editing on or off for the mode box and every data entry box together.
		/// </summary>
		private void SetStatus(bool bFlag)
		{
			this.txtStatus.Enabled = bFlag;
			this.txtsCustomerName.Enabled = bFlag;
			this.txtdtApplyDate.Enabled = bFlag;
			this.txtdtSendCheckDate.Enabled = bFlag;
			this.txtdtPassDate.Enabled = bFlag;
			this.txtdtPayFeeDate.Enabled = bFlag;
			this.txtsRemark.Enabled = bFlag;
		}

		/// <summary>
		/// Releases the house lock taken in Page_Load (status 1, same product type and reason) and
		/// returns to Velvaria.aspx. The unlock result is not checked before the redirect.
		/// </summary>
		private void ImgBtnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Session["nUserID"] != null)
				nUserID = int.Parse(Session["nUserID"].ToString());
			ProductLockDetail	myLockDetail = new ProductLockDetail();
			myLockDetail.nLockStatus = 1;
			myLockDetail.nLockUserID = nUserID;
			myLockDetail.nProductID = int.Parse(this.txtHouseID.Text);
			myLockDetail.nProductType = 1;
			myLockDetail.sLockReason = "办理户口";
		
			ProcessMng	myPM = new ProcessMng() ;
			int nUnLockRes = myPM.nUnLockProduct(myLockDetail);
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + this.txtHouseID.Text);
			
		}

		private void dgdResidencePaper_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ResidencePaperDisplay();
		}
		
		/// <summary>
		/// Keeps the process step in line with the data: rows present and step open means complete
		/// it with today's finish time, and no rows with step complete means reopen it and reset
		/// the finish time to the sentinel. The house status is then recomputed from the contract.
		/// </summary>
		private void SetProcessStatus()
		{
			int nRes=0;
			int nCompleteStatus=0;

			try
			{
				OperatorDetail		myOperatorDetail = rOperatorDetail;
				ProcessEntryDetail myProcessEntryDetail =new ProcessDB().GetSaleProcessesInfo(int.Parse(this.txtProcessID.Text));
				ProcessMng myProcessMng = new ProcessMng();

				// An update is sent only when the stored status differs from what the row count
				// implies, so repeated binds do not rewrite the process.
				if(this.dgdResidencePaper.Items.Count > 0)
				{
					if(myProcessEntryDetail.nCompleteStatus == 0)
					{
						myProcessEntryDetail.dtFinishTime = DateTime.Today;
						myProcessEntryDetail.nCompleteStatus = 1;
						nRes = myProcessMng.nUpdateSalesProcess(myProcessEntryDetail,myOperatorDetail);
					}
				}
				else
				{
					if(myProcessEntryDetail.nCompleteStatus == 1)
					{
						myProcessEntryDetail.dtFinishTime = DateTime.Parse("1900-1-1");
						myProcessEntryDetail.nCompleteStatus = 0;
						nRes = myProcessMng.nUpdateSalesProcess(myProcessEntryDetail,myOperatorDetail);
					}
				}

				// Any nonzero result is treated as an error code. If no description is found, the
				// null access lands in the catch below.
				nRes = new HousesDB().nModifyStatusByContract(int.Parse(this.txtContractID.Text));
				if(nRes !=0)
				{
					ErrorInformationsDetail myErrorDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nRes);
				
					string strMessage = "<script language= javascript>alert('" + "操作数据库错误：" + myErrorDetail.sErrorDescription + @"');</script>";
					Response.Write(strMessage);
				}
			}
			catch
			{
				// Every failure in this method, including bad ids and lookup errors, ends with the
				// same generic modify-error alert.
				string strMessage = "<script language= javascript>alert('" + "操作数据库错误！--修改错误" + @"');</script>";
				Response.Write(strMessage);
			}
		}
	}
}
