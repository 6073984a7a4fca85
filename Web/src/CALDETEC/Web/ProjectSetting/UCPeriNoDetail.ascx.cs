/*
 * Edits one project period record for a PeriNoManage page. DataRefash loads a record by ID,
 * NewRecord blanks the form and sets the status to "AddNew", and SaveRecord uses that status to
 * choose between InsRecord and UpRecord; DelRecord removes the record shown. Writes go through
 * HouseMaintanceMng, whose integer result is checked before the host grid is refreshed, and
 * failures are reported as a JavaScript alert built from the error number. The record ID, project
 * key and status are all kept in text boxes so they carry across the postbacks between these
 * calls.
 */
using System;

using DataAccess = CALDETEC.DataAccess;
using CommonDataType = CALDETEC.Common.Data;
using CommonDebug = CALDETEC.Common.Debug;

namespace CALDETEC.Web.ProjectSetting
{
	/// <summary>
	///		UCPeriNoDetail 的摘要说明。期编号表
	/// </summary>
	public abstract class UCPeriNoDetail : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblnID;
		protected System.Web.UI.WebControls.TextBox txtnID;
		protected System.Web.UI.WebControls.Label lblsPeriodName;
		protected System.Web.UI.WebControls.TextBox txtsPeriodName;
		protected System.Web.UI.WebControls.Label lblsPeriodCode;
		protected System.Web.UI.WebControls.TextBox txtsPeriodCode;
		protected System.Web.UI.WebControls.Label lblsRemark;
		protected System.Web.UI.WebControls.TextBox txtsRemark;

		protected System.Web.UI.WebControls.TextBox txtnHouseID;

		/// <summary>
		/// Cast from the hosting page on each load; delete, update and insert call its
		/// RefrashDataGridBind with the project ID after a successful write.
		/// </summary>
		public CALDETEC.Web.ProjectSetting.HouseMaintenance.PeriNoManage ParentPage;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtProjectName;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvRegionCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvReginName;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Save mode read by SaveRecord: "AddNew" sends the next save to InsRecord, and any other
		/// text sends it to UpRecord.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsStatus;
		private void Page_Load(object sender, System.EventArgs e)
		{
			ParentPage = (CALDETEC.Web.ProjectSetting.HouseMaintenance.PeriNoManage)this.Page;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		///	刷新界面上数据
		/// </summary>
		public void DataRefash(int nPeriodNoID)
		{
			// The query arrays pair the column nID with the text "=" followed by the ID, so an ID
			// of 42 gives "=42".
			string[] saFieldName  = new string[1]{"*"};
			string[] saFieldValue = new string[1]{"nID"};
			string[] saValue = new string[1]{"="+nPeriodNoID.ToString()};

			CommonDebug.TraceDebug.nWriteLog(0,"项目：期:界面层","DataRefash",saFieldName);
			CommonDebug.TraceDebug.nWriteLog(0,"项目：期:界面层","DataRefash",saFieldValue);
			CommonDebug.TraceDebug.nWriteLog(0,"项目：期:界面层","DataRefash",saValue);

			DataAccess.ProjectPeriodsDB oProjectPeriodsInfoDB = new DataAccess.ProjectPeriodsDB();
			CommonDataType.ProjectPeriodsDetail[] oProjectPeriodsInfos = oProjectPeriodsInfoDB.GetProjectPeriodsInfo(saFieldName,saFieldValue,saValue);

			CommonDebug.TraceDebug.nWriteLog(0,"项目：期:界面层","DataRefash",oProjectPeriodsInfos,typeof(CommonDataType.ProjectPeriodsDetail));

			// A null result leaves the form and the status unchanged; otherwise only the first
			// returned row is shown.
			if(oProjectPeriodsInfos == null)
				return;

			this.txtnID.Text				= oProjectPeriodsInfos[0].nID.ToString();
			this.txtsPeriodName.Text		= oProjectPeriodsInfos[0].sPeriodName;
			this.txtsPeriodCode.Text		= oProjectPeriodsInfos[0].sPeriodCode;
			this.txtsRemark.Text			= oProjectPeriodsInfos[0].sRemark;

			this.txtProjectID.Text			= oProjectPeriodsInfos[0].nProjectID.ToString();
			this.txtProjectName.Text		= oProjectPeriodsInfos[0].sProjectName;

			txtsStatus.Text = "Modify";
		}

		/// <summary>
		///	把全部的文本框控件置成不可输入状态
		/// </summary>
		public void LockUC()
		{
			txtnID.Enabled				=false;
			txtsPeriodName.Enabled		=false;
			txtsPeriodCode.Enabled		=false;
			txtsRemark.Enabled			=false;
		}

		/// <summary>
		///	把全部的文本框控件置成可输入状态
		/// </summary>
		public void UnLockUC()
		{
			// txtnID stays disabled here as in LockUC, so the ID is only ever written by code:
			// DataRefash, NewRecord or InsRecord.
			txtnID.Enabled				=false;
			txtsPeriodName.Enabled		=true;
			txtsPeriodCode.Enabled		=true;
			txtsRemark.Enabled			=true;
		}

		/// <summary>
		///创建新数据
		/// </summary>
		public void NewRecord()
		{
			// Clearing txtnID and txtProjectID makes DelRecord return early until another record
			// is loaded or inserted.
			txtnID.Text				= "";

			txtsPeriodName.Text		= "";
			txtsPeriodCode.Text		= "";
			txtsRemark.Text			= "";

			txtProjectID.Text		= "";
			txtProjectName.Text		= "";

			txtsStatus.Text = "AddNew";
		}

		/// <summary>
		///删除记录
		/// </summary>
		public void DelRecord()
		{
			// Both keys must parse as integers or the method returns silently, for example right
			// after NewRecord when both are empty.
			Web.Toolkit.CheckData oCheckData = new Web.Toolkit.CheckData();
			if (oCheckData.IfStrToInt(this.txtnID.Text)==false)
				return;
			if (oCheckData.IfStrToInt(this.txtProjectID.Text)==false)
				return;

			int nID = int.Parse(this.txtnID.Text);
			int nProjectID = int.Parse(this.txtProjectID.Text);

			CommonDebug.TraceDebug.nWriteLog(0,"项目：期:界面层","DelRecord","DelRecordID: "+nID.ToString());

			CommonDataType.OperatorDetail opOperatorDetail = new PageBase().GetOperatorDetail();//最后一次操作员信息

			CALDETEC.BusinessRules.HouseMaintanceMng oHouseMaintanceMng = new CALDETEC.BusinessRules.HouseMaintanceMng();

			int nDeleteResult = oHouseMaintanceMng.nDeletePeriNo(nID,opOperatorDetail);//调用并取得返回代码（0成功，其他错误）

			CommonDebug.TraceDebug.nWriteLog(0,"项目：期:界面层","DelRecord","Return: "+nDeleteResult.ToString());
			
			if (nDeleteResult==0)//0,成功
			{   
				ParentPage.RefrashDataGridBind(nProjectID);//刷新Datagrid	
				// NewRecord blanks the form and sets the status to "AddNew". The next line must
				// come after it to override that with "Modify" and lock the form, so the following
				// save goes to UpRecord.
				NewRecord();
				txtsStatus.Text = "Modify";
				LockUC();
			}
			else
			{
				// The error number is turned into text by nErrorNoToErrorString and sent as an
				// alert script; the form is left as it was.
				string ScriptString ="<script language= javascript>alert('操作数据库错误："+ 
					Web.Toolkit.CheckData.nErrorNoToErrorString(nDeleteResult)+"');</script>";//向客户端输出js提示信息
				Response.Write(ScriptString);
			}
		
		}

		/// <summary>
		///修改保存记录
		/// </summary>
		public void UpRecord()
		{
			// Validators must pass first. txtnID and txtProjectID must hold integers, as they do
			// after DataRefash or a successful insert, because int.Parse throws on anything else.
			if (Page.IsValid == true)
			{
				CommonDataType.ProjectPeriodsDetail opProjectPeriodsDetail = new CommonDataType.ProjectPeriodsDetail();//建立本界面要修改记录的临时数据存储变量

				int nID =int.Parse(this.txtnID.Text) ;
				opProjectPeriodsDetail.nID = nID;
				opProjectPeriodsDetail.nProjectID = int.Parse(this.txtProjectID.Text);
				opProjectPeriodsDetail.sProjectName = this.txtProjectName.Text;
				
				opProjectPeriodsDetail.sPeriodName = this.txtsPeriodName.Text;
				opProjectPeriodsDetail.sPeriodCode = this.txtsPeriodCode.Text;
				opProjectPeriodsDetail.sRemark = this.txtsRemark.Text;

				CommonDebug.TraceDebug.nWriteLog(0,"项目：期:界面层","UpRecord",opProjectPeriodsDetail,typeof(CommonDataType.ProjectPeriodsDetail));
			
				CommonDataType.OperatorDetail opOperatorDetail = new PageBase().GetOperatorDetail();//最后一次操作员信息

				CALDETEC.BusinessRules.HouseMaintanceMng oHouseMaintanceMng = new CALDETEC.BusinessRules.HouseMaintanceMng();

				int nUpdateResult = oHouseMaintanceMng.nUpdatePeriNo(opProjectPeriodsDetail,opOperatorDetail);//调用并取得返回代码（0成功，其他错误）

				CommonDebug.TraceDebug.nWriteLog(0,"项目：期:界面层","UpRecord","Return: "+nUpdateResult.ToString());
			
				if (nUpdateResult == 0)//0,成功
				{   
					ParentPage.RefrashDataGridBind(int.Parse(this.txtProjectID.Text));//刷新Datagrid					
					LockUC();
				}
				else
				{
					string ScriptString ="<script language= javascript>alert('操作数据库错误："+ 
						Web.Toolkit.CheckData.nErrorNoToErrorString(nUpdateResult)+"');</script>";//向客户端输出js提示信息
					Response.Write(ScriptString);
				}
			}
		}
		/// <summary>
		///插入保存记录
		/// </summary>
		public void InsRecord(int nProjectID,string sProjectName)
		{
			// Validators must pass. The project key and name come from the arguments, not from the
			// form, which NewRecord leaves empty.
			if (Page.IsValid == true)
			{
				CommonDataType.ProjectPeriodsDetail opProjectPeriodsDetail = new CommonDataType.ProjectPeriodsDetail();//建立本界面要添加新记录的临时数据存储变量

				opProjectPeriodsDetail.nProjectID = nProjectID;
				opProjectPeriodsDetail.sProjectName = sProjectName;
				
				opProjectPeriodsDetail.sPeriodName = this.txtsPeriodName.Text;
				opProjectPeriodsDetail.sPeriodCode = this.txtsPeriodCode.Text;
				opProjectPeriodsDetail.sRemark = this.txtsRemark.Text;

				CommonDebug.TraceDebug.nWriteLog(0,"项目：期:界面层","InsRecord",opProjectPeriodsDetail,typeof(CommonDataType.OpportunityPhasesDetail));
			
				CommonDataType.OperatorDetail opOperatorDetail = new PageBase().GetOperatorDetail();//最后一次操作员信息

				CALDETEC.BusinessRules.HouseMaintanceMng oHouseMaintanceMng = new CALDETEC.BusinessRules.HouseMaintanceMng();

				int nInsertResult = oHouseMaintanceMng.nInsertPeriNo(opProjectPeriodsDetail,opOperatorDetail);//调用并取得返回代码（0成功，其他错误）

				CommonDebug.TraceDebug.nWriteLog(0,"项目：期:界面层","InsRecord","Return: "+nInsertResult.ToString());
			
				// Any result of zero or more counts as success and is the new record's ID. A
				// result of 15 puts "15" in txtnID and switches the status to "Modify", so the
				// next SaveRecord goes to UpRecord. Negative results are error numbers.
				if (nInsertResult>=0)//大于或等于0,成功
				{   
					ParentPage.RefrashDataGridBind(nProjectID);//刷新Datagrid
					txtnID.Text = nInsertResult.ToString();//自动生成的期号
					txtProjectID.Text = nProjectID.ToString();
					txtProjectName.Text = sProjectName;
					txtsStatus.Text = "Modify";
					LockUC();
				}
				else
				{
					string ScriptString ="<script language= javascript>alert('操作数据库错误："+ 
						Web.Toolkit.CheckData.nErrorNoToErrorString(nInsertResult)+"');</script>";//向客户端输出js提示信息
					Response.Write(ScriptString);
				}
			}
		}
		/// <summary>
		///继续保存记录
		/// </summary>
		public void SaveRecord(int nProjectID,string sProjectName)
		{
			// Only the exact text "AddNew" selects an insert; "Modify" or any other text selects
			// an update.
			if (txtsStatus.Text =="AddNew")
				InsRecord(nProjectID,sProjectName);
			else
				UpRecord();
		}

		/// <summary>
		///检查输入是否合格，合格返回true,不合格返回false
		/// </summary>
		private bool bCheckPageValid()
		{
			CommonDebug.TraceDebug.nWriteLog(0,"期设置","bCheckPageValid","Check Valid");

			// Returns false when either the period name or the period code is empty after
			// trimming, so a value of only spaces fails; it returns true only when both have
			// visible text.
			bool bIsValid = false;//默认不合法

			Web.Toolkit.CheckData oCheckData = new Web.Toolkit.CheckData();

			if (this.txtsPeriodName.Text.Trim().Length==0)//期名称不能为空
			{
				return bIsValid;
			}
			if (this.txtsPeriodCode.Text.Trim().Length == 0)
			{
				return bIsValid;
			}
			bIsValid=true;
			return bIsValid;
		}
    }
}
