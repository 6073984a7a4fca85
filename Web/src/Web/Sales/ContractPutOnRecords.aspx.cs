/*
 * Handles the pre-sale registration step of a house sale. On first load it fills the form from the
 * contract record and the sale-process record named in the query string, and the buttons write the
 * form back. Add saves the contract counts and pre-sale date, marks the process step complete,
 * updates the house status and the per-user payment-list XML, then calls the unlock routine and
 * redirects to the house page. Save does the same without the date, process and house updates;
 * cancel only unlocks and redirects; print opens a preview window. The hidden ID boxes carry the
 * process, house and contract IDs across postbacks, so every handler reads them rather than the
 * query string.
 */
using System;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;

namespace Web.Sales
{
	/// <summary>
	/// ContractPutOnRecords 的摘要说明。
	/// 业务管理－－合同登记--[预售登记办理]
	/// </summary>
	public class ContractPutOnRecords : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.TextBox txtPreSaleRegisteCount;
		protected System.Web.UI.WebControls.TextBox txtContractBookCount;	
		protected System.Web.UI.WebControls.TextBox txtContractBookCopyCount;			
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.WebControls.ImageButton ibtnSave;
		protected System.Web.UI.WebControls.TextBox txtFinishTime;
		protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
		protected System.Web.UI.WebControls.Panel Panel2;
	
		/// <summary>
		/// Loading happens only on the first request; on postbacks the boxes keep the values they
		/// already hold.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack) 
			{
				if(Request.Params["nProcessID"] != null) txtProcessID.Text=Request.Params["nProcessID"].ToString();// 流程ID
				// Without a house ID the method returns before any lookup, so the form stays
				// blank.
				if(Request.Params["nHouseID"] != null) txtHouseID.Text=Request.Params["nHouseID"].ToString();//房产ID 			
				else return;//如果没有房产ID那么退出，
				if(Request.Params["nContractID"] != null) txtContractID.Text=Request.Params["nContractID"];	

				#region 页面初始化信息
				ContractsDB objContractsDB = new ContractsDB();
				ContractsDetail objContractDetail;
				// An empty contract ID skips the lookup and leaves the detail null, so the four
				// contract fields keep their markup defaults.
				if (txtContractID.Text != "") objContractDetail = objContractsDB.GetContractsInfo(int.Parse(txtContractID.Text)); 
				else objContractDetail = null;

				if (objContractDetail != null)
				{                 
					txtContractBookCopyCount.Text = objContractDetail.nContractBookCopyCount.ToString()  ;
					txtContractBookCount.Text = objContractDetail.nContractBookCount.ToString()  ;  
					txtPreSaleRegisteCount.Text = objContractDetail.nPreSaleRegisteCount.ToString()  ; 
					txtFinishTime.Text = objContractDetail.dtPreSaleTime.ToShortDateString()  ; 
				}
				// A pre-sale date whose short-date text is exactly 1900-1-1 counts as not yet set
				// and is replaced with today's date.
				if (txtFinishTime.Text == "1900-1-1")
				{ txtFinishTime.Text = System.DateTime.Now.ToShortDateString() ;}

				//在申请流程表中查询预售登记的完成时间计划			
				ProcessDB objProcessDB = new ProcessDB();
				ProcessEntryDetail objProcessDetail = objProcessDB.GetSaleProcessesInfo(int.Parse(txtProcessID.Text)) ;

				objProcessDetail = objProcessDB.GetSaleProcessesInfo(int.Parse(txtProcessID.Text)) ;
				// The deadline always comes from the process record. When the step is already
				// complete (status 1), its recorded finish time overrides the contract's date and
				// the add button gets a different image.
				if (objProcessDetail != null)
				{
					txtFinishTimeLimit.Text = objProcessDetail.dtFinishTimeLimit.ToShortDateString()  ; 
					if (objProcessDetail.nCompleteStatus == 1)
					{
						ImgBtnAdd.ImageUrl = "../Images/finan-25.gif"; 
						txtFinishTime.Text = objProcessDetail.dtFinishTime.ToShortDateString();
					}
				}

				#endregion 
			}

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// The click and load handlers are wired before base.OnInit runs, and CALDETEC_PageInit
		/// runs after both.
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
			this.ibtnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSave_Click);
			this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtPrint.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Commits in a fixed order: contract record, process step, house status, payment-list XML,
		/// then the unlock call and redirect.
		/// </summary>
		private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			#region 确认操作
			ContractsDB objContractMng = new ContractsDB();
			ContractsDetail objContractDetail;


            // Re-reading the contract means only these four fields change and its other columns
            // are written back as stored.
            objContractDetail = objContractMng.GetContractsInfo(int.Parse(txtContractID.Text)); 

			objContractDetail.nContractBookCopyCount = int.Parse(txtContractBookCopyCount.Text) ;
			objContractDetail.nContractBookCount = int.Parse(txtContractBookCount.Text) ;  
			objContractDetail.nPreSaleRegisteCount = int.Parse(txtPreSaleRegisteCount.Text) ;  
			objContractDetail.dtPreSaleTime = DateTime.Parse(txtFinishTime.Text);

			objContractMng.nUpdateContracts(objContractDetail);

			// The operator values come from session keys. A missing key makes ToString throw after
			// the contract has already been updated but before the process step is touched.
			OperatorDetail objOperator = new OperatorDetail();
			objOperator.dtOperatorDate = System.DateTime.Today;
			objOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			objOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
			objOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());


			//在申请流程表中登记预售时间
			ProcessDB objProcessDB = new ProcessDB();
			ProcessEntryDetail objProcessDetail = objProcessDB.GetSaleProcessesInfo(int.Parse(txtProcessID.Text)) ;
			// The finish time given to the process is the same date just stored as the contract's
			// pre-sale time, so the two records agree.
			objProcessDetail.dtFinishTime = DateTime.Parse(txtFinishTime.Text);
			objProcessDetail.nCompleteStatus =1;//已经完成
			ProcessMng objProcessMng = new ProcessMng();
			objProcessMng.nUpdateSalesProcess(objProcessDetail,objOperator);

			// The house status change is keyed by the contract ID, not by the house ID box.
			int nReturn=new HousesDB().nModifyStatusByContract(int.Parse(txtContractID.Text));//修改房子状态


			#region 更行销控xml


			// XML failures are only logged and do not stop the unlock and redirect. The path is
			// the user ID plus .xml one folder above this page, so each user has a separate file.
			try
			{
				string xmlfilepath = "";
				xmlfilepath = Server.MapPath("../"+nGetUserID()+".xml");
				new FundTypesMng().nUpdateAgencyPaymentList(nGetUserID() ,int.Parse(txtContractID.Text),xmlfilepath,nGetProjectID());

							
			}
			catch(Exception ex)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"更改代收费清单:界面层","BtnAdd_Click",ex.Message);

			}
			#endregion


			// Status 1 and product type 1 are passed to nUnLockProduct with the current session
			// user and the same reason text used by cancel and save.
			ProductLockDetail objLock = new ProductLockDetail() ;


			objLock.nLockStatus = 1; // (1.已锁定，2.已解锁)
			objLock.nLockUserID = int.Parse(Session["nUserID"].ToString())   ;
			objLock.nProductID = int.Parse(txtHouseID.Text ) ;
			objLock.nProductType = 1; // (1.房间，2.车位)
			objLock.sLockReason = "预售登记"  ; 

			ProcessMng Prom= new ProcessMng() ;

			int n;

			n=Prom.nUnLockProduct(objLock);//解锁


			// Goes through the wait page with a nested ReturnUrl that ends at the house page for
			// this house ID.
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);

			#endregion 

		}

		private void ImgBtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

		}


		/// <summary>
		/// Writes a script tag into the response that opens the document preview for this contract
		/// in a window named printView. The page then renders normally after the script. An empty
		/// or non-numeric contract ID throws in int.Parse before anything is written.
		/// </summary>
		private void ibtPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strTemp = "<script language='JavaScript'>";
			strTemp += "	window.open (" ;
			strTemp += "'../StatisticReport/PrintTemplate/DocPreview.aspx?nDocumentID="+int.Parse(txtContractID.Text).ToString()+"&nProjectID="+nGetProjectID().ToString()+"&nPageNum=0&nDocumentType=0&nDataObjectID=3'" ;
			strTemp += ", 'printView') "  ;
			
			strTemp +="</script>";
			Response.Write(strTemp);
		}

		/// <summary>
		/// Leaves the contract and process untouched and sends only the same unlock request as the
		/// other buttons before redirecting.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ProductLockDetail objLock = new ProductLockDetail() ;


			objLock.nLockStatus = 1; // (1.已锁定，2.已解锁)
			objLock.nLockUserID = int.Parse(Session["nUserID"].ToString())   ;
			objLock.nProductID = int.Parse(txtHouseID.Text ) ;
			objLock.nProductType = 1; // (1.房间，2.车位)
			objLock.sLockReason = "预售登记"  ; 

			ProcessMng Prom= new ProcessMng() ;

			int n;

			n=Prom.nUnLockProduct(objLock);//解锁

			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);
		}

		/// <summary>
		/// Writes only the three counts, leaving the pre-sale date, process step and house status
		/// unchanged. It then runs the same XML refresh, unlock and redirect as the add button.
		/// </summary>
		private void ibtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			#region 确认操作
			ContractsDB objContractMng = new ContractsDB();
			ContractsDetail objContractDetail;


			objContractDetail = objContractMng.GetContractsInfo(int.Parse(txtContractID.Text)); 

			objContractDetail.nContractBookCopyCount = int.Parse(txtContractBookCopyCount.Text) ;
			objContractDetail.nContractBookCount = int.Parse(txtContractBookCount.Text) ;  
			objContractDetail.nPreSaleRegisteCount = int.Parse(txtPreSaleRegisteCount.Text) ;  

			objContractMng.nUpdateContracts(objContractDetail);


			#region 更行销控xml


			try
			{
				string xmlfilepath = "";
				xmlfilepath = Server.MapPath("../"+nGetUserID()+".xml");
				new FundTypesMng().nUpdateAgencyPaymentList(nGetUserID() ,int.Parse(txtContractID.Text),xmlfilepath,nGetProjectID());

							
			}
			catch(Exception ex)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"更改代收费清单:界面层","BtnAdd_Click",ex.Message);

			}
			#endregion


			ProductLockDetail objLock = new ProductLockDetail() ;


			objLock.nLockStatus = 1; // (1.已锁定，2.已解锁)
			objLock.nLockUserID = int.Parse(Session["nUserID"].ToString())   ;
			objLock.nProductID = int.Parse(txtHouseID.Text ) ;
			objLock.nProductType = 1; // (1.房间，2.车位)
			objLock.sLockReason = "预售登记"  ; 

			ProcessMng Prom= new ProcessMng() ;

			int n;

			n=Prom.nUnLockProduct(objLock);//解锁


			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);

			#endregion 
		}
	}
}
