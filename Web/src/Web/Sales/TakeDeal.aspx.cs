/*
 * Code-behind for a sales page that records a house's bank mortgage details and completes one
 * sales-process step. On the first request it reads contract, process and house IDs from the query
 * string, fills the bank and mortgage-type lists, and loads the house's active contract and the
 * process entry into the form. It then locks the house so that only this user edits it, and
 * redirects away if the lock cannot be taken. Each of the three buttons (complete, save, close)
 * releases that lock and redirects back to the house page through waitandredirect.aspx. Complete
 * and save also write the form back to the contract and process records.
 */
using System;
using System.Data;
using System.Drawing;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.Common.Debug;


namespace Web.Sales
{	/// <summary>
	///		TakeDeal 的摘要说明。
	/// </summary>
	public class TakeDeal : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.TextBox Textbox6;
		protected System.Web.UI.WebControls.TextBox txtHouseCode;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
		protected System.Web.UI.WebControls.TextBox txtFinishTime;
		/// <summary>
		/// Set from the ReturnUrl query parameter on the first request only. It is not restored on
		/// postbacks.
		/// </summary>
		protected string strReturnUrl;
		protected System.Web.UI.WebControls.ImageButton ImgBtnUpdate;
        protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.ImageButton ImgBtnClose;
		
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate2;

		protected System.Web.UI.WebControls.Label lblLawer;
		protected System.Web.UI.WebControls.Label lblHandlingCharge;
		protected System.Web.UI.WebControls.Label lblHandlingChargeValue;
		protected System.Web.UI.WebControls.Label lblCoin;
		protected System.Web.UI.WebControls.ImageButton ibtnSave;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.DropDownList ddlTransactionMortagage;
		protected System.Web.UI.WebControls.TextBox txtMortageBankDetail;
		protected System.Web.UI.WebControls.TextBox txtMortagagePeriod;
		protected System.Web.UI.WebControls.DropDownList ddlMortagageBank;
		/// <summary>
		/// Not kept across postbacks. Every handler that needs it reads it again from
		/// Session["nUserID"] just before building a lock record.
		/// </summary>
		private int nUserID;

		/// <summary>
		/// All setup runs only on the first request. Postbacks rely on view state to keep the
		/// hidden ID text boxes and list contents.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{ // 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// Fills the mortgage-type list first so that ddlSelected below can pick the
				// contract's current value from it.
				ListRunTimeParame(ddlTransactionMortagage,"TransactionMortagage");
			
				// Later code calls int.Parse on txtHouseID and txtProcessID, so the page needs
				// nHouseID and nProcessID in the query string on the first request.
				if (Request.Params["nContractID"]!=null)
					txtContractID.Text = Request.Params["nContractID"];
				if (Request.Params["nProcessID"]!=null)
					this.txtProcessID.Text = Request.Params["nProcessID"].ToString();
				if (Request.Params["nHouseID"]!=null)
					this.txtHouseID.Text = Request.Params["nHouseID"].ToString();
				if (Request.Params["ReturnUrl"]!=null)
					this.strReturnUrl = Request.Params["ReturnUrl"];
													
				//获取银行信息
				String[] sField = new String[] {"*"};
   			
				txtFinishTime.Text=DateTime.Today.ToString("d");   			
				int nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				// Lists only the banks of the session's company, with the bank name as text and
				// nBankID as the value.
				BanksDetail[] objBank = new BanksDB().GetBanksInfo("*","nCompanyID", "= "+nCompanyID.ToString());
				if (objBank != null)
				{	for(int i=0;i<objBank.Length;i++)
						ddlMortagageBank.Items.Add(new ListItem(objBank[i].sBankName, objBank[i].nBankID.ToString()));
				}
				// 获取银行按揭信息
				string[] tmpSelectContractField1 = {"nHouseID", "nActivityStatus"};
				// Selects contracts for this house whose nActivityStatus is 1; the existing
				// comment marks 1 as a normal contract. The code reads only element [0], so it
				// needs at least one such contract.
				string[] tmpSelectContractValue1 = {" = " + int.Parse(txtHouseID.Text).ToString(), " = 1"}; //1表示正常合同
				ContractsDB tmpObjectContractDB1 = new ContractsDB();
				ContractsDetail[] objsContractInfo = tmpObjectContractDB1.GetContractsInfo(sField, tmpSelectContractField1, tmpSelectContractValue1);
				// Two thousandths of dlTakeMoney. For example, 500000 becomes 1000 and is shown as
				// "1,000" by the "n0" format.
				decimal dlMortageCoin = (decimal) objsContractInfo[0].dlTakeMoney*2/1000;
				this.lblLawer.Text = dlMortageCoin.ToString("n0");
				this.txtMortagagePeriod.Text = objsContractInfo[0].nTakePeriodNo.ToString();
				this.txtMortageBankDetail.Text = objsContractInfo[0].sMortagageBankDeTail;
				// If the stored bank or type ID is not among the list values, the list keeps its
				// current selection.
				ddlSelected(ddlMortagageBank, objsContractInfo[0].nTakeBankID.ToString());
				ddlSelected(ddlTransactionMortagage, objsContractInfo[0].nTransactionMortagageID.ToString());

				//获取过程节点
				ProcessDB objProcessDB = new ProcessDB();
				ProcessEntryDetail objPE = new ProcessEntryDetail();
				objPE = objProcessDB.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
				txtFinishTimeLimit.Text = objPE.dtFinishTimeLimit.ToShortDateString();
				txtFinishTime.Text = objPE.dtFinishTime.ToShortDateString();
				txtDescription.Text = objPE.sDescription;
				txtRemark.Text = objPE.sRemark;
				
				// When the stored finish date formats as "1900-1-1", the box shows today's date
				// instead.
				if(txtFinishTime.Text == "1900-1-1")
					this.txtFinishTime.Text = DateTime.Today.ToShortDateString();

				// For an entry already marked complete (nCompleteStatus 1), the remark and finish
				// date are set again and the complete button gets a different image.
				if (objPE.nCompleteStatus == 1)
				{
					txtRemark.Text = objPE.sRemark;
					txtFinishTime.Text = objPE.dtFinishTime.ToShortDateString();
					ImgBtnAdd.ImageUrl="../Images/finan-25.gif";
				}	
			

				// 以下是为了解决锁定的问题
			    nUserID = int.Parse(Session["nUserID"].ToString());
			
			    CALDETEC.Common.Data.ProductLockDetail objPLD = new ProductLockDetail();

			    // Lock requests use nLockStatus 0, while every unlock request in this class uses
			    // 1. The user, house and reason fields are the same in all of them.
			    objPLD.nLockStatus = 0;
				objPLD.nLockUserID = nUserID;
				objPLD.nProductID = int.Parse(txtHouseID.Text);
				objPLD.nProductType = 1;
				objPLD.sLockReason = "办理银行按揭";
			
				ProcessMng objProMng = new ProcessMng();
				int nResult = objProMng.nLockProduct(objPLD);
			
				// A negative result from nLockProduct means the lock was not taken, as the
				// existing comment says. The user is then sent back to the house page and the form
				// is not shown.
				if (nResult < 0) //加锁失败
					Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text );
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该] 调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent attaches the Load and click handlers before base.OnInit runs.
			// CALDETEC_PageInit runs last.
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
			this.ImgBtnClose.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		/// <summary>
		/// Completes the mortgage step. It copies the list and text values onto the contract, then
		/// marks the process entry complete. It then updates the house status from the contract,
		/// rebuilds the agency payment list, unlocks the house and redirects.
		/// </summary>
		private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ContractsDetail objContracts = new ContractsDB().GetContractsInfo(int.Parse(txtContractID.Text));
			objContracts.nTransactionMortagageID = int.Parse(ddlTransactionMortagage.SelectedItem.Value);
			objContracts.sTransactionMortagage=ddlTransactionMortagage.SelectedItem.Text;		
			objContracts.sMortagageBankDeTail=txtMortageBankDetail.Text;
			objContracts.nTakeBankID= int.Parse(ddlMortagageBank.SelectedItem.Value);
			objContracts.sTakeBank=ddlMortagageBank.SelectedItem.Text;
			// int.Parse throws if the period box is empty or not a number, and nothing is saved in
			// that case.
			objContracts.nTakePeriodNo = int.Parse(txtMortagagePeriod.Text);

			// The contract is written before the process entry. If a later step throws, the
			// contract change stays.
			int nReturn = new ContractsDB().nUpdateContracts(objContracts)	;

			OperatorDetail objOD = new CALDETEC.Common.Data.OperatorDetail();  
    
			objOD.dtOperatorDate = DateTime.Today; //操作员当天日期
			objOD.nCompanyID = int.Parse(Session["nCompanyID"].ToString());	
			objOD.nOperatorID = int.Parse(Session["nUserID"].ToString() ); 
			objOD.nProjectID = int.Parse(Session["nProjectID"].ToString());
			// 以上是操作员信息
    
			ProcessEntryDetail objPE = new ProcessEntryDetail();  
			ProcessDB objProcessDB = new ProcessDB();
			objPE = objProcessDB.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
        
			// The process update and the house status change run only when the process entry
			// exists. The payment list, unlock and redirect run either way.
			if(objPE != null) //objPE为空，不合法更新，无法实现
			{
				// The finish date is parsed from the text box, which was filled using the server's
				// short date format.
				objPE.dtFinishTime = DateTime.Parse(txtFinishTime.Text.ToString());
				objPE.nCompleteStatus = 1 ;            
				// The remark box and the description box are saved together in sRemark, joined by
				// a newline.
				objPE.sRemark = txtRemark.Text + "\n" + txtDescription.Text;
     
				ProcessMng objProcess = new ProcessMng();
				objProcess.nUpdateSalesProcess(objPE,objOD);

				HousesDB objHousesDB = new HousesDB();     
				// Changes the house status using only the contract ID. It runs only after the
				// process has been marked complete.
				objHousesDB.nModifyStatusByContract(int.Parse(txtContractID.Text));
			}

			#region XML文件转换为账单文件
			// 将XML文件转换为账单文件
			string tmpXMLPath; //账单文件保存路径

			try
			{
				// Each user gets a separate XML file one folder up from this page, named by their
				// user ID.
				tmpXMLPath = Server.MapPath("../" + nGetUserID().ToString() + ".xml");
				FundTypesMng tmpFundTypesMng = new FundTypesMng();
				tmpFundTypesMng.nUpdateAgencyPaymentList(nGetUserID(),int.Parse(txtContractID.Text), tmpXMLPath, nGetProjectID());
			}
			catch(Exception ex)
			{
				// A failure here is logged and then ignored, so the unlock and redirect still run.
				TraceDebug.nWriteLog(1, "更改代收费清单:界面层", "BtnAdd_Click", ex.Message);
			}						
			#endregion
			
			#region 以下是为了解决锁定的问题
			nUserID = int.Parse(Session["nUserID"].ToString());
			
			CALDETEC.Common.Data.ProductLockDetail objPLD = new ProductLockDetail();

			objPLD.nLockStatus = 1;
			objPLD.nLockUserID = nUserID;
			objPLD.nProductID = int.Parse(txtHouseID.Text);
			objPLD.nProductType = 1;
			objPLD.sLockReason = "办理银行按揭";
			
			ProcessMng objProMng = new ProcessMng();
			// The result is not checked, so the redirect always follows.
			int nResult = objProMng.nUnLockProduct(objPLD);
			#endregion
			
			// Goes to waitandredirect.aspx, which is given the house page Velvaria.aspx with
			// nHouseID as its return target.
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text );
			
		}

		/// <summary>
		/// Leaves without saving anything. It only releases the lock taken on the first load and
		/// redirects to the same place as the other buttons.
		/// </summary>
		private void ImgBtnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			
			#region 以下是为了解决锁定的问题
			nUserID = int.Parse(Session["nUserID"].ToString());
			
			CALDETEC.Common.Data.ProductLockDetail objPLD = new ProductLockDetail();

			objPLD.nLockStatus = 1;
			objPLD.nLockUserID = nUserID;
			objPLD.nProductID = int.Parse(txtHouseID.Text);
			objPLD.nProductType = 1;
			objPLD.sLockReason = "办理银行按揭";
			
			ProcessMng objProMng = new ProcessMng();
			int nResult = objProMng.nUnLockProduct(objPLD);
			#endregion
			
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text );
		}

		/// <summary>
		/// Does the same as ImgBtnAdd_Click with three differences. It does not set the finish date
		/// or the complete flag, and it does not change the house status, so the step stays open.
		/// </summary>
		private void ibtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ContractsDetail objContracts = new ContractsDB().GetContractsInfo(int.Parse(txtContractID.Text));
			objContracts.nTransactionMortagageID = int.Parse(ddlTransactionMortagage.SelectedItem.Value);
			objContracts.sTransactionMortagage=ddlTransactionMortagage.SelectedItem.Text;		
			objContracts.sMortagageBankDeTail=txtMortageBankDetail.Text;
			objContracts.nTakeBankID= int.Parse(ddlMortagageBank.SelectedItem.Value);
			objContracts.sTakeBank=ddlMortagageBank.SelectedItem.Text;
			objContracts.nTakePeriodNo = int.Parse(txtMortagagePeriod.Text);

			int nReturn = new ContractsDB().nUpdateContracts(objContracts)	;

			OperatorDetail objOD = new CALDETEC.Common.Data.OperatorDetail();  
    
			objOD.dtOperatorDate = DateTime.Today; //操作员当天日期
			objOD.nCompanyID = int.Parse(Session["nCompanyID"].ToString());	
			objOD.nOperatorID = int.Parse(Session["nUserID"].ToString() ); 
			objOD.nProjectID = int.Parse(Session["nProjectID"].ToString());
			// 以上是操作员信息
    
			ProcessEntryDetail objPE = new ProcessEntryDetail();  
			ProcessDB objProcessDB = new ProcessDB();
			objPE = objProcessDB.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
        
			// Only the combined remark changes on the process entry. Its completion status and
			// dates are written back as they were loaded.
			if(objPE != null) //objPE为空，不合法更新，无法实现
			{	
				objPE.sRemark = txtRemark.Text + "\n" + txtDescription.Text;
     
				ProcessMng objProcess = new ProcessMng();
				objProcess.nUpdateSalesProcess(objPE,objOD);
			}
			#region XML文件转换为账单文件
			// 将XML文件转换为账单文件
			string tmpXMLPath; //账单文件保存路径

			try
			{
				tmpXMLPath = Server.MapPath("../" + nGetUserID().ToString() + ".xml");
				FundTypesMng tmpFundTypesMng = new FundTypesMng();
				tmpFundTypesMng.nUpdateAgencyPaymentList(nGetUserID(),int.Parse(txtContractID.Text), tmpXMLPath, nGetProjectID());
			}
			catch(Exception ex)
			{
				TraceDebug.nWriteLog(1, "更改代收费清单:界面层", "BtnAdd_Click", ex.Message);
			}						
			#endregion

			#region 以下是为了解决锁定的问题
			nUserID = int.Parse(Session["nUserID"].ToString());
			
			CALDETEC.Common.Data.ProductLockDetail objPLD = new ProductLockDetail();

			objPLD.nLockStatus = 1;
			objPLD.nLockUserID = nUserID;
			objPLD.nProductID = int.Parse(txtHouseID.Text);
			objPLD.nProductType = 1;
			objPLD.sLockReason = "办理银行按揭";
			
			ProcessMng objProMng = new ProcessMng();
			int nResult = objProMng.nUnLockProduct(objPLD);
			#endregion
			
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text );
		}
		
		/// <summary>
		/// Checks every item and does not stop at the first match, so the last item whose value
		/// equals sValue is selected. If no item matches, SelectedIndex is left unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlControll, string sValue)
		{
			for(int i = 0; i<ddlControll.Items.Count; i++)
			{
				if(ddlControll.Items[i].Value == sValue)
					ddlControll.SelectedIndex = i;
			}
		}

		/// <summary>
		/// Loads the run-time parameters whose sParameterName equals the given name. It binds them
		/// with sParameterCaption as the text and nID as the value.
		/// </summary>
		private void ListRunTimeParame(DropDownList ddlObject,string sParameterName)
		{		//下拉列表初始化
			String[] sField = new String[] {"nID","sParameterCaption"};
			String[] sSelectionField = new String[] {"sParameterName"};
			// The name is placed inside quotes to form the selection condition, for example
			// "='TransactionMortagage'".
			String[] sSelectionValue = new String[] {"='"+sParameterName+"'"};   // 所述项目Text
			
			TraceDebug.nWriteLog(3,"售楼指引（售楼指引页面层）","ListRunTimeParame()",sSelectionField);
			TraceDebug.nWriteLog(3,"售楼指引（售楼指引页面层）","ListRunTimeParame()",sField);
			TraceDebug.nWriteLog(3,"售楼指引（售楼指引页面层）","ListRunTimeParame()",sSelectionValue);
			
			RunTimeParameterDB tmpRunTimeParameterDB =new RunTimeParameterDB();
			RunTimeParameterDetail[] tmpRunTimeParameterdetail=tmpRunTimeParameterDB.GetRunTimeParameterInfo(sField,sSelectionField,sSelectionValue);

			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(tmpRunTimeParameterdetail,typeof(RunTimeParameterDetail));
			// A placeholder row with nID -1 is inserted at position 0. This makes it the default
			// choice until ddlSelected picks a real value. Choosing it stores -1 as the
			// mortgage-type ID when saving.
			DataRow MyDRow = dt.NewRow();
			MyDRow["nID"]="-1";
			MyDRow["sParameterCaption"]=" —— ——";
			dt.Rows.InsertAt(MyDRow,0);

			ddlObject.DataTextField    = "sParameterCaption"; 
			ddlObject.DataValueField   = "nID"; 
			ddlObject.DataSource       = dt;
			ddlObject.DataBind(); 
		}
	}
}
