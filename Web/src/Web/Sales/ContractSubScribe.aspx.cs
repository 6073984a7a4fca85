/*
 * Runs the contract-signing screen for one house. On the first request it takes the process, house
 * and contract ids from the query string, fills the contract, bank and mortgage fields and the
 * add-on agreement grid, and locks the house for the current user through ProcessMng.
 * ImgBtnAdd_Click signs the contract, ibtnSave_Click only saves its fields, ImgBtnClose_Click
 * calls off the signing and ibtCancel_Click leaves; each of them unlocks the house and redirects
 * through waitandredirect.aspx to Velvaria.aspx. Add-on agreements are edited through the shared
 * button bar, which sets txtsStatus for SaveRecord, and uploaded files are saved under
 * ContractAppendAgreement with a timestamp name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO; 
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Web;
using CALDETEC.Web.Include;
using CALDETEC.Encrypt;

namespace Web.Sales
{
	public class ContractSubScribe : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtContractNo;
		protected System.Web.UI.WebControls.TextBox txtNotarialState;
		protected System.Web.UI.WebControls.TextBox txtUnitPriceOfManagement;
		protected System.Web.UI.WebControls.TextBox txtSalesCertificateNo;
		protected System.Web.UI.WebControls.TextBox txtExportCertificateNo;
		protected System.Web.UI.WebControls.TextBox txtPayBank;
		protected System.Web.UI.WebControls.TextBox txtPayBankAccount;
		protected System.Web.UI.WebControls.TextBox txtContractTime;
		protected System.Web.UI.WebControls.TextBox txtGiveHouseTime;
		protected Web.Sales.HouseResource myUCHouse;
		protected Web.Sales.CustomerListInfomation myH2C;
		/// <summary>
		/// Set from ReturnUrl on the first request; as a plain field it is not kept across
		/// postbacks.
		/// </summary>
		protected string strReturnUrl;
		protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
		protected System.Web.UI.WebControls.TextBox TxtAribitrationMethod;
		protected System.Web.UI.WebControls.ImageButton ImgBtnClose ;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate2;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ImgBtnLogout;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.ImageButton ibtDetail;
		protected System.Web.UI.WebControls.TextBox txtsCntNo;
		protected System.Web.UI.WebControls.Label lblDemo;
		protected System.Web.UI.WebControls.TextBox txtDemo;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.TextBox txtBankName;
		protected System.Web.UI.WebControls.TextBox txtPeriod;
		protected System.Web.UI.WebControls.RequiredFieldValidator rvFContractNo;
		protected System.Web.UI.WebControls.Label lblStampTax;
		protected System.Web.UI.WebControls.Label lblContractTax;
		protected System.Web.UI.WebControls.TextBox txtContractTax;
		protected System.Web.UI.WebControls.TextBox txtStampTax;
		protected System.Web.UI.WebControls.Label lblBankName;
		protected System.Web.UI.WebControls.Label lblSignContractDate;
		protected System.Web.UI.WebControls.Label lblAribitrationMethod;
		protected System.Web.UI.WebControls.Label lblContractNo;
		protected System.Web.UI.WebControls.RangeValidator rgvDiscountMoney;
		protected System.Web.UI.WebControls.Label lblPublicMaintainFund;
		protected System.Web.UI.WebControls.TextBox txtPublicMaintainFund;
		protected System.Web.UI.WebControls.ImageButton ibtAgencyPayment;
		protected System.Web.UI.WebControls.ImageButton ibtAgencyPayment1;		
		protected System.Web.UI.WebControls.TextBox txtOrder;
		protected System.Web.UI.WebControls.Image Image3;
		
		//-----------------------------------------
		//新增"附加协议部份"
		//-----------------------------------------
		protected System.Web.UI.WebControls.ImageButton ibtAppendDetail ;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton ibtUpPic;
		protected System.Web.UI.WebControls.ImageButton ibtCnlPic ;
		protected System.Web.UI.WebControls.Panel pnlSelPic;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.TextBox txtAppendAgreementNo ;
		protected System.Web.UI.WebControls.Button btnUpLoad1;
		protected System.Web.UI.WebControls.DataGrid dgdAppendAgreement;
		protected System.Web.UI.WebControls.HyperLink hlkAppend;
		protected System.Web.UI.WebControls.Panel pnlAppendAgreement ;
		/// <summary>
		/// Declared as UserControl; OnInit casts it to UCButtonList to reach its Insert, Save,
		/// Delete, Cancel and Update buttons.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;
		protected System.Web.UI.WebControls.Panel pnlUC;
		/// <summary>
		/// Holds "AddNew" or "Modify" between postbacks; SaveRecord updates only on "Modify" and
		/// inserts for any other value, including an empty one.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsStatus;
		/// <summary>
		/// Set to "0" when the upload panel is opened.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPicno;					
		protected System.Web.UI.WebControls.TextBox txtSubscribeTime ;
		protected System.Web.UI.WebControls.TextBox txtSubscribe ;
		//-----------------------------------------
		protected System.Web.UI.WebControls.DropDownList ddlTakeBank;
		protected System.Web.UI.WebControls.TextBox txtMortagageBar;
		protected System.Web.UI.WebControls.Label Label1;
		
		protected System.Web.UI.WebControls.ImageButton ibtnSave;
		/// <summary>
		/// Fields do not outlive a request, so Page_Load reads this from Session on every request;
		/// it is the lock owner for locking and unlocking.
		/// </summary>
		private int nUserID;
		/// <summary>
		/// txtProcessID, txtContractID and txtHouseID carry the ids from the first request's query
		/// string into every later postback.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtContractID;

		#region 页面事件
		/// <summary>
		/// Everything except reading nUserID runs only on the first request; a missing nUserID in
		/// Session makes every request fail.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			nUserID = int.Parse(Session["nUserID"].ToString());
			if ( !IsPostBack )
			{
				if ( Request.Params["nProcessID"] != null ) 
					this.txtProcessID.Text = Request.Params["nProcessID"].ToString();

				// Without nHouseID the method returns here, before any data is loaded and before
				// the house is locked.
				if ( Request.Params["nHouseID"] != null ) 
					this.txtHouseID.Text = Request.Params["nHouseID"].ToString();
				else
					return ;

				strReturnUrl = "";
				if(Request.Params["ReturnUrl"] != null)
					strReturnUrl = Request.Params["ReturnUrl"] ;
				
				// txtContractID is parsed with int.Parse below, so a request without nContractID
				// throws there.
				if ( Request.Params["nContractID"] != null ) 
					txtContractID.Text = Request.Params["nContractID"] ;
				
				//锁定附加协议项
				Lock() ;
				
				//添加银行列表
				int nCompanyID = int.Parse(Session["nCompanyID"].ToString()) ;
				CALDETEC.DataAccess.BanksDB objBank = new CALDETEC.DataAccess.BanksDB() ;
				// The condition value is an SQL fragment such as "= 5"; each bank adds its
				// sBankName as text and nBankID as value, and a null result leaves the list empty.
				BanksDetail[] aBank = objBank.GetBanksInfo("*","nCompanyID","= "+ nCompanyID.ToString()) ;
				if(aBank != null)
				{
					for(int i=0 ; i<aBank.Length ; i++)
						ddlTakeBank.Items.Add(new ListItem(aBank[i].sBankName , aBank[i].nBankID.ToString())) ;
				}

				int nContractID = int.Parse(this.txtContractID.Text) ;				
				//绑定附加协议
				dgdAppendAgreementBind(this.txtContractID.Text) ;

				// Puts the building's move-in date into txtGiveHouseTime; a signed contract
				// replaces it further down with its own give-house time.
				GetBuildingInfo(int.Parse(this.txtHouseID.Text));
							
				string[] aFieldNames = new string[1]; 
				aFieldNames[0] = "*";

				// This runs after dgdAppendAgreementBind, so today's date replaces any subscribe
				// time that DataRefash loaded.
				txtSubscribeTime.Text = DateTime.Today.ToShortDateString();

				txtContractTime.Text = DateTime.Today.ToShortDateString();
				
				// Builds the filter nHouseID = house id and nActivityStatus = 1; txtDemo is taken
				// from the first match, then replaced by the contract's own sSpecialReason below.
				string[] aFieldNames1 = new string[2];
				string[] aConditionNames1 = new string[2];
				aConditionNames1[0] = "nHouseID";
				aConditionNames1[1] = "nActivityStatus";
				aFieldNames1[0] = " = " + int.Parse(this.txtHouseID.Text).ToString() ;
				aFieldNames1[1] = " = 1"; 
				ContractsDB objContractBD = new ContractsDB() ; 					

				ContractsDetail[] aContract = objContractBD.GetContractsInfo(aFieldNames, aConditionNames1, aFieldNames1);
				if(aContract != null)
				{
					txtDemo.Text = aContract[0].sSpecialReason;				
				}
				ContractsDB myContractsDB = new ContractsDB() ;
				ContractsDetail myContractsInfo = new ContractsDetail() ;
				// Contract details for txtContractID fill the editable contract fields.
				myContractsInfo = myContractsDB.GetContractsInfo(int.Parse(txtContractID.Text));
				ContractRelieveExtendsDB objExtendDB = new ContractRelieveExtendsDB();
				ContractRelieveExtendsDetail objExtendDetail  = objExtendDB.GetContractRelieveExtendsInfo(int.Parse(txtContractID.Text));

				ProcessDB ProcessBD = new ProcessDB() ;
				ProcessEntryDetail ProcessINFO1 = ProcessBD.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
				ProcessINFO1 = ProcessBD.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));

				this.txtOrder.Text = ProcessINFO1.sProcessOrder;

				txtUnitPriceOfManagement.Text = myContractsInfo.dlUnitPriceOfManagement.ToString("n2");			
				txtSalesCertificateNo.Text = myContractsInfo.sSalesCertificateNo;
				this.txtPayBank.Text = myContractsInfo.sPayBank;
				this.txtPayBankAccount.Text =  myContractsInfo.sPayBankAccount;
				this.TxtAribitrationMethod.Text = myContractsInfo.sArbitrationMethod;
				txtNotarialState.Text = myContractsInfo.sNotarialState;
				txtExportCertificateNo.Text = myContractsInfo.sExportCertificateNo;
				txtsCntNo.Text = myContractsInfo.sContractNo ;
				txtDemo.Text = myContractsInfo.sSpecialReason;

				// A completed process (nCompleteStatus 1) is treated as already signed: ImgBtnAdd
				// shows another image and both dates come from the stored contract and the process
				// finish time.
				if (ProcessINFO1.nCompleteStatus==1)
				{
					ImgBtnAdd.ImageUrl = "../Images/finan-25.gif" ;
					txtGiveHouseTime.Text = myContractsInfo.dtGiveHouseTime.ToShortDateString();
					txtUnitPriceOfManagement.Text = myContractsInfo.dlUnitPriceOfManagement.ToString("n2");			
					txtSalesCertificateNo.Text = myContractsInfo.sSalesCertificateNo;
					this.txtPayBank.Text = myContractsInfo.sPayBank;
					this.txtPayBankAccount.Text =  myContractsInfo.sPayBankAccount;
					this.TxtAribitrationMethod.Text = myContractsInfo.sArbitrationMethod;
					txtNotarialState.Text = myContractsInfo.sNotarialState;
					txtExportCertificateNo.Text = myContractsInfo.sExportCertificateNo;
					txtsCntNo.Text = myContractsInfo.sContractNo;
					txtDemo.Text = myContractsInfo.sSpecialReason;
					txtContractTime.Text = ProcessINFO1.dtFinishTime.ToShortDateString() ;
				}
				try
				{
					// ImgBtnLogout is shown only for a completed process whose relieve record has
					// nIsAgreement 1; if reading these values throws, the exception is dropped and
					// the button keeps its markup visibility.
					if (ProcessINFO1.nCompleteStatus == 1 && objExtendDetail.nIsAgreement == 1)
						ImgBtnLogout.Visible = true;
				}
				catch
				{}
				txtBankName.Text = myContractsInfo.sMortagageBankDeTail;
				txtPeriod.Text = myContractsInfo.nTakePeriodNo.ToString();			
				txtMortagageBar.Text = myContractsInfo.sMortagageBar;
				// Selects the bank whose value equals the stored nTakeBankID; with no match the
				// list keeps its first item.
				ddlSelected(ddlTakeBank , myContractsInfo.nTakeBankID.ToString()) ;

				//写入锁定信息
				nUserID = int.Parse(Session["nUserID"].ToString());
				// Status 0 with the reason "签订合同" asks ProcessMng to lock this house for nUserID;
				// a negative return sends the user away through waitandredirect.aspx instead of
				// showing the form.
				ProductLockDetail objLockInfo = new ProductLockDetail() ;
				objLockInfo.nLockStatus = 0 ;
				objLockInfo.nLockUserID = nUserID ;
				objLockInfo.nProductID = int.Parse(txtHouseID.Text) ;
				objLockInfo.nProductType = 1 ;
				objLockInfo.sLockReason = "签订合同" ;
				ProcessMng objPMng = new ProcessMng() ;
				int nret = objPMng.nLockProduct(objLockInfo) ;
				if ( nret < 0 )
				{
					Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text, true);
				}
			}

		}
		#endregion
		#region Web Form Designer generated code
		/// <summary>
		/// The button-bar handlers are attached here, during init, so they are in place when
		/// postback events are raised; CALDETEC_PageInit runs after base.OnInit.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			this.CALDETEC_PageInit(this);		

			//注册UCButtonList的事件到各个事件过程
			((UCButtonList)myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler (ibtInsert_Click) ;
			((UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler (ibtSave_Click) ;
			((UCButtonList)myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler (ibtDelete_Click) ;
			((UCButtonList)myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler (ibtCancel1_Click) ;
			((UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler (ibtUpdate_Click) ;

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.ibtnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSave_Click);
			this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ImgBtnLogout.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnClose_Click);
			this.ibtPrint.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrint_Click);
			this.ibtAppendDetail.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAppendDetail_Click);
			this.dgdAppendAgreement.SelectedIndexChanged += new System.EventHandler(this.dgdAppendAgreement_SelectedIndexChanged);
			this.btnUpLoad1.Click += new System.EventHandler(this.btnUpLoad1_Click);
			this.ibtDetail.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDetail_Click);
			this.ibtUpPic.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpPic_Click);
			this.ibtCnlPic.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCnlPic_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 其余函数
		/// <summary>
		/// 附加协议绑定
		/// </summary>
		/// <param name="sContractID"></param>
		private void dgdAppendAgreementBind(string sContractID)
		{
			//生成查找信息
			string[] aRetFieldNames = new string[1] ;
			// The grid query returns every column of the add-on agreements whose nContractID
			// matches sContractID.
			string[] aFilterFieldNames = new string[1] ;
			string[] aFilterFieldValues = new string[1] ;

			int nFilterContractID ;
			// TryParse leaves 0 when sContractID is not a number, giving the filter "=0".
			int.TryParse(sContractID , out nFilterContractID) ;

			aRetFieldNames[0] = "*" ;
			aFilterFieldNames[0] = "nContractID" ;
			aFilterFieldValues[0] = "=" + nFilterContractID.ToString() ;

			// Logged at level 3, one entry for each of the three filter arrays.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "销售管理（签约页面层）" , "GetContractAppendAgreementExtendsInfo()附加协议数据绑定入口参数字段名称：" , aRetFieldNames) ;
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "销售管理（签约页面层）" , "GetContractAppendAgreementExtendsInfo()附加协议数据绑定入口参数条件名称：" , aFilterFieldNames) ;
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "销售管理（签约页面层）" , "GetContractAppendAgreementExtendsInfo()附加协议数据绑定入口参数条件值：" , aFilterFieldValues) ;


			ContractAppendAgreementExtendsDB objContractAgreeExtendDB = new ContractAppendAgreementExtendsDB() ;
			ContractAppendAgreementExtendsDetail[] objContractAgreeExtendDetails =
				objContractAgreeExtendDB.GetContractAppendAgreementExtendsInfo(aRetFieldNames , aFilterFieldNames , aFilterFieldValues) ;
			
			// The detail array is turned into a DataTable so the DataGrid can page over it.
			DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objContractAgreeExtendDetails , typeof(ContractAppendAgreementExtendsDetail)) ;
			
			int nRowNum = dt.Rows.Count;
			int nPageCnt;
			int nPageSize = dgdAppendAgreement.PageSize; 
			// Page count is rounded up: 7 rows with page size 5 gives 7 % 5 = 2, so 7 / 5 + 1 = 2
			// pages; a current page at or beyond that count, or below zero, goes back to 0.
			if (nRowNum % nPageSize == 0)
				nPageCnt = nRowNum / nPageSize;
			else
				nPageCnt = nRowNum / nPageSize + 1;

			//如果当前为最后一页并且当前页面没有数据则指向第一页
			if (nPageCnt <= dgdAppendAgreement.CurrentPageIndex || dgdAppendAgreement.CurrentPageIndex <0 )
				dgdAppendAgreement.CurrentPageIndex = 0 ;
		

			//改变到新的当前页面后当前行设置到第一行
			if (dgdAppendAgreement.SelectedIndex == -1 || dgdAppendAgreement.SelectedIndex >= nRowNum)
				dgdAppendAgreement.SelectedIndex = 0;

			// Binding fills Items with only the rows of the current page.
			dgdAppendAgreement.DataSource = dt;
			dgdAppendAgreement.DataBind();
			// Checked again against the rows on the page: 7 rows at page size 5 leave 2 items on
			// the second page, so an index of 3 is reset to 0.
			if (dgdAppendAgreement.SelectedIndex == -1 || dgdAppendAgreement.SelectedIndex >= dgdAppendAgreement.Items.Count)
				dgdAppendAgreement.SelectedIndex = 0;

			// Loads the detail fields for whichever row ends up selected.
			DataRefash() ;

		}
		/// <summary>
		/// Shows the selected agreement's number, signer, time and file link, or clears number and
		/// signer when the grid is empty.
		/// </summary>
		private void DataRefash()
		{
			int nContractAppendAgreementID = 0;
			if (dgdAppendAgreement.Items.Count > 0 && dgdAppendAgreement.SelectedItem != null )
			{
				// Cell 0 holds the agreement id; this parse is outside the try, so a non-numeric
				// cell throws.
				nContractAppendAgreementID = int.Parse(dgdAppendAgreement.SelectedItem.Cells[0].Text);
				try
				{
					ContractAppendAgreementExtendsDB objContractAgreeExtendDB = new ContractAppendAgreementExtendsDB() ;
					ContractAppendAgreementExtendsDetail objContractAgreeExtendDetail  =objContractAgreeExtendDB.GetContractAppendAgreementExtendsInfo(nContractAppendAgreementID);
					txtAppendAgreementNo.Text = objContractAgreeExtendDetail.sAppendAgreementNo;
					txtSubscribe.Text = objContractAgreeExtendDetail.sSubscribe ;
					txtSubscribeTime.Text = objContractAgreeExtendDetail.dtSubscribeTime.ToShortDateString();
					// The stored path goes on hlkAppend, which SaveRecord writes back unchanged
					// unless a new file has been uploaded.
					hlkAppend.NavigateUrl = objContractAgreeExtendDetail.sAppendAgreementPath;
				}
				catch
				{
				}
			}
			else
				NewRecord() ;		    

		}

		/// <summary>
		/// 根据房间得到所在楼的入住时间
		/// </summary>
		/// <param name="nHouseID">房间ID</param>
		private void GetBuildingInfo(int nHouseID)
		{
			// Returns early with txtGiveHouseTime unchanged when the house is not found.
			HousesDB objHousesDB=new HousesDB();
			HousesDetail objHouseInfo=objHousesDB.GetHousesInfo(nHouseID);
			if(objHouseInfo==null) 
				return ;

			string[] aFieldNames = new string[1]{"dtLiveInTime"};
			string[] aConditionNames = new string[1]{"nBuildingID"};
			// Requests only dtLiveInTime for the building that holds the house.
			string[] aFilterValues = new string[1]{"="+objHouseInfo.nBuildingID.ToString()};
			BuildingsDB objBuildingsDB = new BuildingsDB() ;
			BuildingsDetail[] objBuildingsDetails = objBuildingsDB.GetBuildingsInfo(aFieldNames, aConditionNames , aFilterValues);

			// Expects at least one building row; the first row's date becomes the give-house time.
			txtGiveHouseTime.Text = objBuildingsDetails[0].dtLiveInTime.ToShortDateString();

		}
		/// <summary>
		/// 签订合同
		/// </summary>
		private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The stored contract is loaded first so columns not on the form keep their values,
			// then the form fields are copied over it.
			ContractsDB myContractsDB = new ContractsDB() ;
			ContractsDetail myContractsInfo = new ContractsDetail() ;
			myContractsInfo = myContractsDB.GetContractsInfo(int.Parse(txtContractID.Text));
			myContractsInfo.dtGiveHouseTime = DateTime.Parse(txtGiveHouseTime.Text);

			// A blank management price leaves the stored value in place.
			if(txtUnitPriceOfManagement != null && txtUnitPriceOfManagement.Text.Trim() != "")
				myContractsInfo.dlUnitPriceOfManagement = Decimal.Parse(txtUnitPriceOfManagement.Text); 
			myContractsInfo.sSalesCertificateNo  = txtSalesCertificateNo.Text;
			myContractsInfo.sPayBank = txtPayBank.Text; 
			myContractsInfo.sPayBankAccount= txtPayBankAccount.Text;
			myContractsInfo.sArbitrationMethod = TxtAribitrationMethod.Text; 
			myContractsInfo.sNotarialState = txtNotarialState.Text; 
			myContractsInfo.sExportCertificateNo = txtExportCertificateNo.Text;
			myContractsInfo.sContractNo = txtsCntNo.Text;
			myContractsInfo.nCancelSign = 0;
			myContractsInfo.sSpecialReason = txtDemo.Text;
			// DateTime.Parse and int.Parse throw on blank or malformed text, before anything is
			// saved.
			myContractsInfo.dtContractTime = DateTime.Parse(txtContractTime.Text);
			myContractsInfo.nTakePeriodNo = int.Parse(txtPeriod.Text);
			myContractsInfo.sTakeBank = ddlTakeBank.SelectedItem.Text;
			myContractsInfo.sMortagageBankDeTail = txtBankName.Text;
			myContractsInfo.sMortagageBar = txtMortagageBar.Text ;

			// SelectedItem is null when no bank was loaded, which throws here and at the sTakeBank
			// line above.
			myContractsInfo.nTakeBankID = int.Parse(ddlTakeBank.SelectedItem.Value) ;
			
			myContractsDB.nUpdateContracts(myContractsInfo);

			OperatorDetail  opdetail = new OperatorDetail();
			opdetail.dtOperatorDate = DateTime.Today;
			opdetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			opdetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
			opdetail.nProjectID = int.Parse(Session["nProjectID"].ToString());

			ProcessDB ProcessBD = new ProcessDB() ;
			// Marking the process complete with the contract date as finish time is what Page_Load
			// later reads as signed.
			ProcessEntryDetail ProcessINFO1 = ProcessBD.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
			ProcessINFO1.dtFinishTime = DateTime.Parse(txtContractTime.Text);
			ProcessINFO1.nCompleteStatus = 1;
			ProcessMng ProcessMngBD  =new ProcessMng();
			ProcessMngBD.nUpdateSalesProcess(ProcessINFO1 ,opdetail);
			//修改楼盘状态
			HousesDB objHouseDB=new HousesDB();
			// The house status is changed through the contract id, and the customer's develop type
			// is then set to 4.
			objHouseDB.nModifyStatusByContract(int.Parse(txtContractID.Text));

			//修改客户状态为已签约的
			CustomerMng objcustomerPrj = new CustomerMng() ;
			objcustomerPrj.nUpdateCustomerDevelopType(int.Parse( txtContractID.Text) ,  4 ) ;
			
			try
			{
				// The agency payment list uses an XML file named after the user id one folder
				// above this page; a failure is logged and the signing carries on.
				string sPath = Server.MapPath("../" + nGetUserID() + ".xml");
				FundTypesMng objFundType = new FundTypesMng() ;
				objFundType.nUpdateAgencyPaymentList(nGetUserID() , int.Parse(txtContractID.Text) , sPath , nGetProjectID());

			}
			catch(Exception err)
			{
				TraceDebug.nWriteLog(1, "更改代收费清单:界面层", "ibtnSave_Click" , err.Message);
			}

			// Unlock uses status 1 with the same user, house, type and reason as the lock taken in
			// Page_Load.
			ProductLockDetail objLockInfo = new ProductLockDetail() ;
			objLockInfo.nLockStatus = 1 ;
			objLockInfo.nLockUserID = nUserID ;
			objLockInfo.nProductID = int.Parse(txtHouseID.Text) ;
			objLockInfo.nProductType = 1 ;
			objLockInfo.sLockReason = "签订合同" ;
			ProcessMng objPMng = new ProcessMng() ;
			int nret = objPMng.nUnLockProduct(objLockInfo) ;

			// Passing true ends the response here.
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" +this.txtHouseID.Text , true);
		}
		/// <summary>
		/// 中断合同
		/// </summary>
		private void ImgBtnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{		

			// Calls off the signing through nLogoutSignContract for this process, then unlocks the
			// house and redirects like the other exits.
			OperatorDetail  opdetail = new OperatorDetail();
			opdetail.dtOperatorDate = DateTime.Today;
			opdetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			opdetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
			opdetail.nProjectID = int.Parse(Session["nProjectID"].ToString());

			ProcessMng ProcessMngBD  =new ProcessMng();
			ProcessMngBD.nLogoutSignContract(int.Parse(txtProcessID.Text),opdetail);

			ProductLockDetail objLockInfo = new ProductLockDetail() ;
			objLockInfo.nLockStatus = 1 ;
			objLockInfo.nLockUserID = nUserID ;
			objLockInfo.nProductID = int.Parse(txtHouseID.Text) ;
			objLockInfo.nProductType = 1 ;
			objLockInfo.sLockReason = "签订合同" ;
			ProcessMng objPMng = new ProcessMng() ;
			int nret = objPMng.nUnLockProduct(objLockInfo) ;
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" +this.txtHouseID.Text , true);
		}

		private void ImgBtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}


		//*********************
		//打印合同
		//*********************
		private void ibtPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The contract id is URL-encoded into a script that opens DocPreview.aspx in a window
			// named printView; Response.Write puts it ahead of the page output.
			string strjs = "<script language='JavaScript'>";
			strjs += @"	window.open ('../StatisticReport/PrintTemplate/DocPreview.aspx?nDocumentID=" 
				+ HttpUtility.UrlEncode(txtContractID.Text) + @"&nProjectID=" + this.nGetProjectID().ToString() + 
				@"&nPageNum=1&nDocumentType=0&nDataObjectID=3', 'printView') </script>";
			Response.Write(strjs);
		}

	
		/// <summary>
		/// The three section buttons work as an accordion: each one hides the other two panels,
		/// resets their icons to tan-07, toggles its own panel and shows tan-08 while it is open.
		/// </summary>
		private void ibtDetail_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Panel2.Visible = false ;
			this.pnlAppendAgreement.Visible = false ;
			this.Imagebutton1.ImageUrl = "../Images/tan-07.gif" ;
			this.ibtAppendDetail.ImageUrl = "../Images/tan-07.gif" ;

			Panel1.Visible = !Panel1.Visible;

			if(Panel1.Visible)
			{
				this.ibtDetail.ImageUrl = "../Images/tan-08.gif" ;
			}
			else
			{
				this.ibtDetail.ImageUrl = "../Images/tan-07.gif" ;
			}

		}
		
		/// <summary>
		/// Leaves without saving: releases the house lock and redirects.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ProductLockDetail objLockInfo = new ProductLockDetail() ;
			objLockInfo.nLockStatus = 1 ;
			objLockInfo.nLockUserID = nUserID ;
			objLockInfo.nProductID = int.Parse(txtHouseID.Text) ;
			objLockInfo.nProductType = 1 ;
			objLockInfo.sLockReason = "签订合同" ;
			ProcessMng objPMng = new ProcessMng() ;
			int nret = objPMng.nUnLockProduct(objLockInfo) ;
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" +this.txtHouseID.Text , true);
		}
		//*************
		//将页面置为新增记录状态
		//*************
		private void NewRecord()
		{
			// Only number and signer are cleared; the subscribe time and the file link keep their
			// values.
			this.txtAppendAgreementNo.Text = "" ;
			this.txtSubscribe.Text = "" ;
		}

		//*******
		//锁定置项
		//********
		private void Lock()
		{
			// Makes the agreement fields read-only and hides the upload button and file panel
			// until Insert or Update.
			this.txtAppendAgreementNo.Enabled = false ;
			this.txtSubscribe.Enabled = false ;
			this.txtSubscribeTime.Enabled = false ;
			btnUpLoad1.Visible = false ;
			
			pnlSelPic.Visible = false ;
		}
		
		//******
		//打开锁定
		//******
		private void UnLock()
		{
			// Does not show pnlSelPic; that panel opens only through btnUpLoad1.
			this.txtAppendAgreementNo.Enabled = true ;
			this.txtSubscribe.Enabled = true ;
			this.txtSubscribeTime.Enabled = true ;
			btnUpLoad1.Visible = true ;			
		}
		//******
		//增加
		//******
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.NewRecord();
			UnLock() ;
			// The mode is kept in a text box so SaveRecord on a later postback knows to insert.
			txtsStatus.Text = "AddNew" ;
		}
		//******
		//修改
		//*******
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Fields keep the selected row's values so they can be edited in place.
			txtsStatus.Text = "Modify" ;
			UnLock() ;
		}

		//*******
		//保存
		//*******
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// After saving, the fields are locked again and the grid rebinds, which reloads the
			// selected row through DataRefash.
			SaveRecord() ;
			Lock() ;
			this.dgdAppendAgreementBind(this.txtContractID.Text) ;
		}
		//*****
		// 删除
		//******
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Nothing is deleted when no row is selected.
			if (dgdAppendAgreement.Items.Count == 0 || dgdAppendAgreement.SelectedItem == null)
				return ;

			int nAppendAgreementID = int.Parse(dgdAppendAgreement.SelectedItem.Cells[0].Text) ;
			ContractAppendAgreementExtendsDB objContractAgreeExtendDB = new ContractAppendAgreementExtendsDB() ;
			objContractAgreeExtendDB.nDeleteContractAppendAgreementExtends( nAppendAgreementID) ;

			this.dgdAppendAgreementBind(this.txtContractID.Text) ;
		}
		/// <summary>
		/// 取消编辑
		/// </summary>
		private void ibtCancel1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinding reloads the stored values over anything typed, then the fields are locked.
			this.dgdAppendAgreementBind(this.txtContractID.Text) ;
			Lock() ; 
		}
		//********
		//保存记录
		//********
		private void SaveRecord()
		{
			ContractAppendAgreementExtendsDetail objContractAgreeExtendDetail = new ContractAppendAgreementExtendsDetail() ;

			// Only "Modify" updates the selected row; every other mode inserts a new agreement.
			if (this.txtsStatus.Text == "Modify")
			{
				try
				{
					ContractAppendAgreementExtendsDB objContractAgreeExtendDB = new ContractAppendAgreementExtendsDB() ;
					// The stored row is loaded so its other columns survive the update.
					objContractAgreeExtendDetail = objContractAgreeExtendDB.GetContractAppendAgreementExtendsInfo(int.Parse(dgdAppendAgreement.SelectedItem.Cells[0].Text)) ;
					
					//修改
					objContractAgreeExtendDetail.nContractID = int.Parse(txtContractID.Text) ;
					objContractAgreeExtendDetail.sAppendAgreementNo = this.txtAppendAgreementNo.Text ;
					objContractAgreeExtendDetail.sSubscribe = this.txtSubscribe.Text ;
					// A bad date throws here; in this branch it is logged and an alert is written,
					// while the insert branch below has no such catch.
					objContractAgreeExtendDetail.dtSubscribeTime = DateTime.Parse(this.txtSubscribeTime.Text) ;
					objContractAgreeExtendDetail.sAppendAgreementPath = this.hlkAppend.NavigateUrl ;

					objContractAgreeExtendDB.nUpdateContractAppendAgreementExtends(objContractAgreeExtendDetail) ;
					//服务器运行正常,记录服务器正常操作日志
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"销售管理：售楼指引:签约附加协议","UpdateRecord",objContractAgreeExtendDetail,typeof(CALDETEC.Common.Data.ContractAppendAgreementExtendsDetail));
				}
				catch(Exception err)
				{
					TraceDebug.nWriteLog(1, "销售管理：售楼指引:签约附加协议", "UpdateRecord", err.Message);
					Response.Write(@"<script language= javascript>alert('保存失败！');</script>");
				}
			}
			else
			{
				// A new agreement takes the contract id, the typed fields and whatever file link
				// hlkAppend holds.
				objContractAgreeExtendDetail.nContractID = int.Parse(txtContractID.Text) ;
				objContractAgreeExtendDetail.sAppendAgreementNo = this.txtAppendAgreementNo.Text ;
				objContractAgreeExtendDetail.sSubscribe = this.txtSubscribe.Text ;
				objContractAgreeExtendDetail.dtSubscribeTime = DateTime.Parse(this.txtSubscribeTime.Text) ;
				objContractAgreeExtendDetail.sAppendAgreementPath = this.hlkAppend.NavigateUrl ;

				//新增
				ContractAppendAgreementExtendsDB objContractAgreeExtendDB = new ContractAppendAgreementExtendsDB() ;
				objContractAgreeExtendDB.nInsertContractAppendAgreementExtends(objContractAgreeExtendDetail) ;
				//服务器运行正常,记录服务器正常操作日志
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"销售管理：售楼指引:签约附加协议","InsertRecord",objContractAgreeExtendDetail,typeof(CALDETEC.Common.Data.ContractAppendAgreementExtendsDetail));
			}
		}

		private void btnUpLoad1_Click(object sender, System.EventArgs e)
		{
			// Opens the file panel; its confirm button calls UpLoadFile.
			this.pnlSelPic.Visible = true ;

			this.txtPicno.Text = "0";
		}

		private void ibtUpPic_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlSelPic.Visible = false ;
			// The panel is hidden first, so it stays closed whether or not the upload works.
			UpLoadFile() ;
		}
		
		//******
		// 文件上传
		//*****
		private void UpLoadFile()
		{
			
			// Returns without change when the request carries no file.
			if (Request.Files.Count <= 0)
				return ;
			
			//准备数据:Start
			//原名以当前时间(到豪秒)保存
			string strColTime = DateTime.Now.Year.ToString("0000") + DateTime.Now.Month.ToString("00") 
				+ DateTime.Now.Day.ToString("00") + DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00") 
				+ DateTime.Now.Second.ToString("00") + DateTime.Now.Millisecond.ToString() ;

			// The new name is the current time as year, month, day, hour, minute and second in
			// fixed widths, followed by the millisecond without padding, so that last part has one
			// to three digits.
			try 
			{
				HttpPostedFile file = Request.Files.Get(0);
				
				//把名字取出来
				int n = file.FileName.LastIndexOf("\\") + 1;
				// Keeps the text after the last backslash, so a full client path becomes the bare
				// name; with no backslash n is 0 and the whole name is kept.
				string strFileName = file.FileName.Substring(n,file.FileName.Length-n);
				string strExt = "";
				int idot = -1;
				// The extension runs from the first dot, so "plan.v2.pdf" gives ".v2.pdf"; a name
				// with no dot, or whose only dot comes first, gets no extension.
				if (strFileName.IndexOf(".",0) >0)
				{
					idot = strFileName.IndexOf(".",0);
					strExt += strFileName.Substring(idot,strFileName.Length-idot);
				}
				// The check runs on the client's file name before it is replaced by the timestamp
				// name.
				if (IsServerScriptExt(strFileName))
				{
					Response.Write(@"<script language= javascript>alert('不允许上传此类型的文件');</script>");
					return ;
				}
				// Only the original extension survives the renaming.
				strFileName = strColTime + strExt ;
				

				//设置存盘路径				
				string urlpath = Request.Url.ToString();
				string apppath = Request.ApplicationPath;
				string strOriginalPath = "../ContractAppendAgreement/" + strFileName ;

				// Files go into ContractAppendAgreement under the application root, created on
				// first use, and the link below reaches the same folder through ../ relative to
				// this page.
				string strDirPath = Server.MapPath(apppath);
				strDirPath = strDirPath + "\\ContractAppendAgreement";
				
				//如果文件不存在则创建
				if(!Directory.Exists(strDirPath))

					Directory.CreateDirectory(strDirPath);

				string strFilePath = strDirPath + @"\" + strFileName;
				
				file.SaveAs(strFilePath);
				//文件保存完毕
				//End

				hlkAppend.NavigateUrl = strOriginalPath ;

			}
			catch (System.ArgumentException err) 
			{
				// Only ArgumentException is caught and shown in an alert; other exceptions go up
				// to the page.
				string strback = @"<script language= javascript>alert('" + err.StackTrace + @"');</script>";
				Response.Write (strback);
			}
		}

		/// <summary>
		/// Trims trailing dots and spaces, takes the last extension in lower case and looks it up
		/// in the list: "Report.ASPX. " becomes ".aspx" and returns true, while "a.pdf" or a name
		/// with no extension returns false.
		/// </summary>
		private static bool IsServerScriptExt(string sFileName)
		{
			string sExt = Path.GetExtension(sFileName.TrimEnd('.', ' ')).ToLower();
			string[] aBlocked = { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".asax", ".axd", ".config", ".asa", ".cer", ".cdx",
				".shtml", ".shtm", ".stm", ".svc", ".soap", ".rem", ".master", ".cshtml", ".vbhtml", ".php", ".jsp",
				".cs", ".vb", ".exe", ".dll", ".bat", ".cmd", ".htr", ".idc" };
			return Array.IndexOf(aBlocked, sExt) >= 0;
		}

		private void ibtCnlPic_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlSelPic.Visible = false ;
		}

		/// <summary>
		/// Selecting a grid row reloads the detail fields for that agreement.
		/// </summary>
		private void dgdAppendAgreement_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.DataRefash() ;
		}

		private void ibtAppendDetail_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Panel1.Visible = false ;
			this.Panel2.Visible = false ;
			
			this.Imagebutton1.ImageUrl = "../Images/tan-07.gif" ;
			this.ibtDetail.ImageUrl = "../Images/tan-07.gif" ;

			
			// Toggled after the other two panels are hidden, so at most one section is open.
			this.pnlAppendAgreement.Visible = !this.pnlAppendAgreement.Visible ;
			if (this.pnlAppendAgreement.Visible)
				this.ibtAppendDetail.ImageUrl = "../Images/tan-08.gif" ;
			else
				this.ibtAppendDetail.ImageUrl = "../Images/tan-07.gif" ;
		}

		//******
		//金融信贷 
		//******
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Panel1.Visible = false ;
			this.pnlAppendAgreement.Visible = false ;
			this.ibtAppendDetail.ImageUrl = "../Images/tan-07.gif" ;
			this.Imagebutton1.ImageUrl = "../Images/tan-07.gif" ;
			
			// Toggled after Panel1 and the agreement panel are hidden; the icon shows tan-08 only
			// while Panel2 is open.
			this.Panel2.Visible = !this.Panel2.Visible ;
			
			if (this.Panel2.Visible)
				this.Imagebutton1.ImageUrl = "../Images/tan-08.gif" ;
			else
				this.Imagebutton1.ImageUrl = "../Images/tan-07.gif" ;
		}
		
		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Makes the bank list visible.
			ddlTakeBank.Visible = true ;
		}
		/// <summary>
		/// Selects the first item whose value equals sValue; with no match the selection is left as
		/// it was.
		/// </summary>
		private void ddlSelected(DropDownList ddlControll , string sValue)
		{			
			for (int i =0 ; i<ddlControll.Items.Count ; i++)
			{
				if (ddlControll.Items[i].Value == sValue)
				{
					ddlControll.SelectedIndex = i ;
					break ;
				}
			}			
		}

		/// <summary>
		/// Saves the contract fields the same way as signing but leaves dtContractTime, the process
		/// completion and the customer's develop type alone; it still updates the house status and
		/// the agency payment list, unlocks the house and redirects.
		/// </summary>
		private void ibtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ContractsDB myContractsDB = new ContractsDB() ;
			ContractsDetail myContractsInfo = new ContractsDetail() ;
			myContractsInfo = myContractsDB.GetContractsInfo(int.Parse(txtContractID.Text));
			// A blank or malformed give-house time throws here before any update.
			myContractsInfo.dtGiveHouseTime = DateTime.Parse(txtGiveHouseTime.Text);

			if(txtUnitPriceOfManagement != null && txtUnitPriceOfManagement.Text.Trim() != "")
				myContractsInfo.dlUnitPriceOfManagement = Decimal.Parse(txtUnitPriceOfManagement.Text); 
			myContractsInfo.sSalesCertificateNo  = txtSalesCertificateNo.Text;
			myContractsInfo.sPayBank = txtPayBank.Text; 
			myContractsInfo.sPayBankAccount= txtPayBankAccount.Text;
			myContractsInfo.sArbitrationMethod = TxtAribitrationMethod.Text; 
			myContractsInfo.sNotarialState = txtNotarialState.Text; 
			myContractsInfo.sExportCertificateNo = txtExportCertificateNo.Text;
			myContractsInfo.sContractNo = txtsCntNo.Text;
			myContractsInfo.nCancelSign = 0;
			myContractsInfo.sSpecialReason = txtDemo.Text;
			myContractsInfo.nTakePeriodNo = int.Parse(txtPeriod.Text);
			myContractsInfo.sTakeBank = ddlTakeBank.SelectedItem.Text;
			myContractsInfo.sMortagageBankDeTail = txtBankName.Text;
			myContractsInfo.sMortagageBar = txtMortagageBar.Text ;
			// As when signing, an empty bank list leaves SelectedItem null and throws on the lines
			// that use it.
			myContractsInfo.nTakeBankID = int.Parse(ddlTakeBank.SelectedItem.Value) ;
			
			myContractsDB.nUpdateContracts(myContractsInfo);

			OperatorDetail  opdetail = new OperatorDetail();
			opdetail.dtOperatorDate = DateTime.Today;
			opdetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			opdetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
			opdetail.nProjectID = int.Parse(Session["nProjectID"].ToString());

			//修改楼盘状态
			HousesDB objHouseDB=new HousesDB();
			// House status is changed even though the process is not marked complete here.
			objHouseDB.nModifyStatusByContract(int.Parse(txtContractID.Text));

			//修改代收费清单
			try
			{
				// A failure in the agency payment update is logged and the save still ends with
				// unlock and redirect.
				string sPath = Server.MapPath("../" + nGetUserID() + ".xml");
				FundTypesMng objFundType = new FundTypesMng() ;
				objFundType.nUpdateAgencyPaymentList(nGetUserID() , int.Parse(txtContractID.Text) , sPath , nGetProjectID());

			}
			catch(Exception err)
			{
				TraceDebug.nWriteLog(1, "更改代收费清单:界面层", "ibtnSave_Click" , err.Message);
			}

			ProductLockDetail objLockInfo = new ProductLockDetail() ;
			objLockInfo.nLockStatus = 1 ;
			objLockInfo.nLockUserID = nUserID ;
			objLockInfo.nProductID = int.Parse(txtHouseID.Text) ;
			objLockInfo.nProductType = 1 ;
			objLockInfo.sLockReason = "签订合同" ;
			ProcessMng objPMng = new ProcessMng() ;
			int nret = objPMng.nUnLockProduct(objLockInfo) ;

			// Passing true ends the response here.
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" +this.txtHouseID.Text , true);
		}
		#endregion
	}
}
