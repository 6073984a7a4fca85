/*
 * Lists the action templates that belong to one project or company, shows the selected template in
 * a detail form, and lets the user add, modify, delete, save or cancel through a shared button
 * user control. On the first request, Page_Load works out the dependence type and ID from the
 * query string and stores them in text boxes so later postbacks can read them. It then fills the
 * type drop-down and the grid, and loads the first row into the form. txtsStatus carries either
 * "AddNew" or "Modify" between requests, and SaveRecord uses it to choose between insert and
 * update. After every successful write the grid is rebound and the affected record is reloaded and
 * locked again, so the form always shows stored data.
 */
namespace CALDETEC.Web.OpportunityManage 
{//定义命名空间
	
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;
	using CALDETEC.Web.Toolkit;

	/// <summary>
	///	界面类:OpportunityActionManage(促销管理)
	///	功能说明：	促销管理
	/// </summary>
	public class OpportunityActionManage : PageBase
	{//定义类

		/// <summary>
		/// Cast to CALDETEC.Web.Include.UCButtonList to reach its ibtInsert, ibtSave, ibtDelete,
		/// ibtCancel and ibtUpdate buttons and its ibtListRefresh method.
		/// </summary>
		protected System.Web.UI.UserControl MyUCButtonList;
		protected System.Web.UI.WebControls.DataGrid dgdOpptAction;
		protected System.Web.UI.WebControls.TextBox txtsActionName;
		/// <summary>
		/// Holds "AddNew" after NewRecord or "Modify" after DataRefash or a delete; SaveRecord
		/// inserts only on "AddNew".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsStatus;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnUserID;
		protected System.Web.UI.WebControls.TextBox txtnTemplateID;
		protected System.Web.UI.WebControls.TextBox txtnTemplateUserID;
		protected System.Web.UI.WebControls.TextBox txtnDependenceID;
		protected System.Web.UI.WebControls.Label lblsActionTopic;
		protected System.Web.UI.WebControls.TextBox txtsActionTopic;
		protected System.Web.UI.WebControls.Label lblsActionDescription;
		protected System.Web.UI.WebControls.TextBox txtsActionDescription;
		protected System.Web.UI.WebControls.Label lblsActionScript;
		protected System.Web.UI.WebControls.TextBox txtsActionScript;
		protected System.Web.UI.WebControls.TextBox txtsHistoryCase;
		protected System.Web.UI.WebControls.TextBox txtdtCreateDate;
		protected System.Web.UI.WebControls.Label Label6;
		/// <summary>
		/// "1" when the templates depend on a project, "2" when they depend on a company; InsRecord
		/// stores it as nDependenceTypeID.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurDenType;
		/// <summary>
		/// The project or company ID whose templates are listed; several paths run int.Parse on it,
		/// so it must always hold an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurDenpendID;
		protected System.Web.UI.WebControls.TextBox txtnActivitySatus;
		protected System.Web.UI.WebControls.TextBox txtnDependenceTypeID;
		protected System.Web.UI.WebControls.Label lblTotalAmount;
		protected System.Web.UI.WebControls.Label lblCurAmount;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator vreqTitle;
		protected System.Web.UI.WebControls.Label lblActType;
		protected System.Web.UI.WebControls.DropDownList ddlActType;
		protected System.Web.UI.WebControls.TextBox txtOldURL;
		protected System.Web.UI.WebControls.TextBox txtCurURL;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton btnPage1;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.RequiredFieldValidator vTitle;
	
	//******************************************************
	
		private void Page_Load(object sender, System.EventArgs e)
		{ //函数:页面加载
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAdd_Click);
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRemove_Click);
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAbandon_Click);
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtModify_Click);

			// The button handlers above are attached on every request because dynamically wired
			// event handlers are not kept between requests; everything inside this block runs only
			// on the first request.
			if (!Page.IsPostBack)
			{
				LockUC();
				txtnCurDenType.Text="1";//源是机会
				// Company mode applies only when nCompanyID is given and nProjectID is absent,
				// e.g. ?nCompanyID=5 gives type 2 and ID 5, while ?nProjectID=7&nCompanyID=5 gives
				// type 1 and ID 7.
				if ((Request.Params["nProjectID"]==null)&&(Request.Params["nCompanyID"]!=null))
					txtnCurDenType.Text="2";

				if (txtnCurDenType.Text=="2")
					txtnCurDenpendID.Text=Request.Params["nCompanyID"].ToString();				
				else 
					if (Request.Params["nProjectID"]!=null)
						txtnCurDenpendID.Text=Request.Params["nProjectID"].ToString();							
					else
						txtnCurDenpendID.Text=nGetProjectID().ToString();										

				if (Request.Params["nUserID"]!=null)
					txtnUserID.Text=Request.Params["nUserID"].ToString();										
				else
					txtnUserID.Text=nGetUserID().ToString();										

				// Must run before DataRefash, because DataRefash selects the template's type among
				// the drop-down items loaded here.
				ListActType();

				int nCurDependentID=int.Parse(txtnCurDenpendID.Text);
				// The grid row is read only when binding found at least one record; binding has
				// already reset SelectedIndex to 0 if it was out of range.
				if (dgdOpptActionBind(nCurDependentID)==0)
					if  (dgdOpptAction.Items[dgdOpptAction.SelectedIndex].Cells[0].Text!=null)
					{
						// The first cell of the selected grid row is parsed as the template ID
						// whose details are loaded.
						int nCurActionTemplateID=int.Parse(dgdOpptAction.Items[dgdOpptAction.SelectedIndex].Cells[0].Text);			
						DataRefash(nCurActionTemplateID);	
						LockUC();
						((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
					};

			}

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{//重载函数:OnInit
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器 
		///		修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{//填充函数:InitializeComponent
			this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
			this.btnPage1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.dgdOpptAction.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdOpptAction_PageIndexChanged);
			this.dgdOpptAction.SelectedIndexChanged += new System.EventHandler(this.dgdOpptAction_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	//******************************************************
	//数据绑定部分

		private int dgdOpptActionBind(int nDependenceID)
		{//函数:dgdOpptActionBind 列表数据绑定
			// Stays -1 when no template matches and becomes 0 when at least one does; callers test
			// for 0 before reading a grid row.
			int nResult=-1;

			//查询条件
			string[] sCols = new string[5]{"nActionTemplateID","sActionTopic","sActionDescription","sActionScript","sHistoryCase",};
			string[] sFromTb = new string[]{"nDependenceID"};
			// sFromTb and sWhere are parallel arrays: each column name is paired with the operator
			// and value at the same position, here nDependenceID with "=12" for ID 12.
			string[] sWhere = new string[]{"="+nDependenceID};

			TraceDebug.nWriteLog(0,"机会：促销:界面层","dgdOpportunityBind",sCols);
			TraceDebug.nWriteLog(0,"机会：促销:界面层","dgdOpportunityBind",sFromTb);
			TraceDebug.nWriteLog(0,"机会：促销:界面层","dgdOpportunityBind",sWhere);

			//数据库操作,使用ActionTemplatesDB类，返回ActionTemplatesDetail数组
			ActionTemplatesDB myActionTemplatesDB = new ActionTemplatesDB();
			int myCount=myActionTemplatesDB.nGetActionTemplateCount(sFromTb ,sWhere);
			// Label 1 gets the total count from the count query; label 2 is reset to 0 and set
			// again only when rows come back.
			SetLabel(1,myCount.ToString());
			SetLabel(2,"0");
			
			ActionTemplatesDetail[] myArr = myActionTemplatesDB.GetActionTemplatesInfo(sCols,sFromTb,sWhere);
			TraceDebug.nWriteLog(0,"机会：促销:界面层","dgdOpptActionBind",myArr,typeof(ActionTemplatesDetail));

			//数据绑定
			DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(myArr,typeof(ActionTemplatesDetail));

			//是否最后一页，是否为当前页
			int myPageRecordCount;
			myPageRecordCount = myTable.Rows.Count;			
			int myPageCount; 
			int myPageSize=dgdOpptAction.PageSize;

			// Ceiling division, e.g. 23 records with a page size of 10: 23 % 10 = 3, so 23 / 10 +
			// 1 = 3 pages; exactly 20 records gives 2 pages.
			if (myPageRecordCount % myPageSize==0)
				myPageCount = myPageRecordCount / myPageSize  ;				
			else
				myPageCount = myPageRecordCount / myPageSize +1 ;				

			//是否最后一页
			if (myPageCount <= dgdOpptAction.CurrentPageIndex || dgdOpptAction.CurrentPageIndex < 0)
				dgdOpptAction.CurrentPageIndex	=	0 ;				
						
			// Rows left from the current page onward = total minus page times size, e.g. 23 rows
			// on page 2 with size 10 leaves 3, so a stored selection of 5 is reset to row 0.
			if (dgdOpptAction.SelectedIndex == -1 || dgdOpptAction.SelectedIndex >=  myPageRecordCount - dgdOpptAction.CurrentPageIndex * dgdOpptAction.PageSize)
				dgdOpptAction.SelectedIndex = 0;

			dgdOpptAction.DataSource=myTable;
			dgdOpptAction.DataBind();

			//绑定第一条记录
			if (myArr!=null && myArr.Length>0)
			{
				nResult=0;
				// Shows how many records were actually returned, next to the total from the count
				// query.
				SetLabel(2,myArr.Length.ToString());
			}

			return nResult;
		}

		private void dgdOpptAction_SelectedIndexChanged(object sender, System.EventArgs e)
		{//事件函数:dgdOpptAction_SelectedIndexChanged 选择列表中记录事件
			// Fires when a grid row is selected; it loads that row's template into the locked
			// form.
			if  (dgdOpptAction.Items[dgdOpptAction.SelectedIndex].Cells[0].Text!=null)
			{
				int nCurActionTemplateID=int.Parse(dgdOpptAction.Items[dgdOpptAction.SelectedIndex].Cells[0].Text);			
				DataRefash(nCurActionTemplateID);	
				LockUC();
				((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
			};
		}
      
		private void dgdOpptAction_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{//事件函数:dgdOpptAction_PageIndexChanged 列表页变化事件
			int nPageIndex;
			nPageIndex=e.NewPageIndex;
			// The new page must be set before rebinding so that the range checks in the bind
			// routines use it.
			dgdOpptAction.CurrentPageIndex=nPageIndex;

			//重新查询
			int nCurDependentID=int.Parse(txtnCurDenpendID.Text);
			bool bFound;
			// When a title filter is entered, paging goes through the query handler, so pages stay
			// within the filtered results.
			if (txtTitle.Text.Trim()!="")
			{
				// ibtQuery_Click ignores its event arguments, so null is passed; it returns
				// nothing, so success is judged by the number of grid items.
				ibtQuery_Click(source,null);
				bFound=dgdOpptAction.Items.Count>0;
			}
			else
				bFound=dgdOpptActionBind(nCurDependentID)==0;
			if (bFound)
				if  (dgdOpptAction.Items[dgdOpptAction.SelectedIndex].Cells[0].Text!=null)
				{
					int nCurActionTemplateID=int.Parse(dgdOpptAction.Items[dgdOpptAction.SelectedIndex].Cells[0].Text);			
					DataRefash(nCurActionTemplateID);	
					LockUC();
					((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
				};
		}	
		
		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//函数:查询按钮单击事件
			//查询条件
			int nDependID;
			// A non-numeric value leaves nDependID at 0 instead of throwing.
			int.TryParse(txtnCurDenpendID.Text, out nDependID);
			string[] sCols = new string[5]{"nActionTemplateID","sActionTopic","sActionDescription","sActionScript","sHistoryCase",};
			string[] sFromTb = new string[]{"nDependenceID","sActionTopic"};
			// Adds a second condition pairing sActionTopic with a LIKE pattern, doubling single
			// quotes in the typed title, e.g. O'Neil becomes like '%O''Neil%'.
			string[] sWhere = new string[]{"="+nDependID,"like '%"+txtTitle.Text.Trim().Replace("'","''")+"%'"};

			TraceDebug.nWriteLog(0,"机会：促销:界面层","dgdOpportunityBind",sCols);
			TraceDebug.nWriteLog(0,"机会：促销:界面层","dgdOpportunityBind",sFromTb);
			TraceDebug.nWriteLog(0,"机会：促销:界面层","dgdOpportunityBind",sWhere);

			//数据库操作,使用ActionTemplatesDB类，返回ActionTemplatesDetail数组
			ActionTemplatesDB myActionTemplatesDB = new ActionTemplatesDB();
			int myCount=myActionTemplatesDB.nGetActionTemplateCount(sFromTb ,sWhere);
			SetLabel(1,myCount.ToString());
			SetLabel(2,"0");
			
			ActionTemplatesDetail[] myArr = myActionTemplatesDB.GetActionTemplatesInfo(sCols,sFromTb,sWhere);
			TraceDebug.nWriteLog(0,"机会：促销:界面层","dgdOpptActionBind",myArr,typeof(ActionTemplatesDetail));

			//数据绑定
			DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(myArr,typeof(ActionTemplatesDetail));

			//是否最后一页，是否为当前页
			int myPageRecordCount;
			myPageRecordCount = myTable.Rows.Count;			
			int myPageCount; 
			int myPageSize=dgdOpptAction.PageSize;

			if (myPageRecordCount % myPageSize==0)
				myPageCount = myPageRecordCount / myPageSize  ;				
			else
				myPageCount = myPageRecordCount / myPageSize +1 ;				

			//是否最后一页
			if (myPageCount <= dgdOpptAction.CurrentPageIndex || dgdOpptAction.CurrentPageIndex < 0)
				dgdOpptAction.CurrentPageIndex	=	0 ;				
						
			if (dgdOpptAction.SelectedIndex == -1 || dgdOpptAction.SelectedIndex >=  myPageRecordCount - dgdOpptAction.CurrentPageIndex * dgdOpptAction.PageSize)
				dgdOpptAction.SelectedIndex = 0;

			dgdOpptAction.DataSource=myTable;
			dgdOpptAction.DataBind();

			//绑定第一条记录
			if (myArr!=null && myArr.Length>0)
				SetLabel(2,myArr.Length.ToString());

		}


		private void SetLabel(int nInfoType,string sInfo)
		{//函数:SetLabel 显示当前浏览信息
			// 1 sets the total label, 2 sets the current label, and any other value is ignored.
			if (nInfoType==1)
				lblTotalAmount.Text=sInfo ;
			else
				if (nInfoType==2)
					lblCurAmount.Text=sInfo ;
		}

		private void ListActType()
		{		
			// Clearing first keeps repeated calls from piling up duplicate items.
			ddlActType.Items.Clear();

			//查询条件
			string[] sCols = new string[2]{"nID","sParameterValue"};
			string[] sFromTb = new string[2]{"sParameterName",null};
			// Loads the runtime parameters whose sParameterName equals 'ActionTemplateType'; their
			// values become the template types offered.
			string[] sWhere = new string[]{"='ActionTemplateType'"};

			TraceDebug.nWriteLog(0,"机会：促销:界面层","ListAllIdentity",sCols);
			TraceDebug.nWriteLog(0,"机会：促销:界面层","ListAllIdentity",sFromTb);
			TraceDebug.nWriteLog(0,"机会：促销:界面层","ListAllIdentity",sWhere);

			//数据库操作,使用RunTimeParameterDB类，返回RunTimeParameterDetail[]
			RunTimeParameterDB myRunTimeParameterDB=new RunTimeParameterDB();
			RunTimeParameterDetail[] myResult=myRunTimeParameterDB.GetRunTimeParameterInfo(sCols,sFromTb,sWhere);

			TraceDebug.nWriteLog(0,"机会：促销:界面层","ListAllIdentity",myResult,typeof(RunTimeParameterDetail));

			// When no parameters come back, the drop-down stays empty after the Clear above.
			if (myResult!=null && myResult.Length>0)
			{
				DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(myResult,typeof(RunTimeParameterDetail));
				ddlActType.DataSource=myTable;
				ddlActType.DataBind();
			}
		}

//******************************************************
//明细数据
		public void RefrashDataGridBind(int nCurDependenceID)
		{
			// Rebinds the grid for the given dependence ID without touching the detail form.
			dgdOpptActionBind(nCurDependenceID);
		}

		public void DataRefash(int nActionTemplateID)
		{//函数:DataRefash 明细数据
			TraceDebug.nWriteLog(0,"机会：促销:界面层","DataRefash",nActionTemplateID.ToString());
			
			ActionTemplatesDB myActionTemplatesDB = new ActionTemplatesDB();
			// Single-record lookup by template ID; on null the form keeps whatever it showed
			// before.
			ActionTemplatesDetail myDetail = myActionTemplatesDB.GetActionTemplatesInfo(nActionTemplateID);
			TraceDebug.nWriteLog(0,"机会：促销:界面层","DataRefash",myDetail,typeof(ActionTemplatesDetail));

			if (myDetail==null)
				return;

			txtnTemplateID.Text = myDetail.nActionTemplateID.ToString();
			txtsActionName.Text = myDetail.sActionName;
			txtsActionTopic.Text = myDetail.sActionTopic;
			txtsActionDescription.Text = myDetail.sActionDescription;
			txtsActionScript.Text = myDetail.sActionScript;
			txtsHistoryCase.Text = myDetail.sHistoryCase;
			txtnTemplateUserID.Text = myDetail.nUserID.ToString();			
			txtnActivitySatus.Text = myDetail.nActivitySatus.ToString();			
			txtnDependenceTypeID.Text = myDetail.nDependenceTypeID.ToString();			
			// Only the date part is kept; UpRecord parses this text back, so the time of day is
			// lost on an update.
			txtdtCreateDate.Text = myDetail.dtCreateDate.ToShortDateString();
			txtnDependenceID.Text = myDetail.nDependenceID.ToString();			

			// Clears any earlier selection, then selects the item whose integer Value equals the
			// template's type.
			ddlActType.SelectedIndex=-1;
			for (int i=0;i<ddlActType.Items.Count;i++)
				if (int.Parse(ddlActType.Items[i].Value)==myDetail.nActionTemplateType)
					ddlActType.Items[i].Selected=true;
			
			// Marks the loaded record so that Save updates it instead of inserting.
			txtsStatus.Text="Modify";
		}

		public void LockUC()
		{//函数：LockUC
			// Makes the detail fields read-only; UnLockUC reverses exactly these six controls.
			txtsActionName.Enabled = false;
			txtsActionTopic.Enabled = false;
			txtsActionDescription.Enabled = false;
			txtsActionScript.Enabled = false;
			txtsHistoryCase.Enabled = false;
			ddlActType.Enabled = false;

		}
		
		public void UnLockUC()
		{//函数：UnLockUC
			txtsActionName.Enabled = true;
			txtsActionTopic.Enabled = true;
			txtsActionDescription.Enabled = true;
			txtsActionScript.Enabled = true;
			txtsHistoryCase.Enabled = true;
			ddlActType.Enabled = true;

		}

		public void NewRecord()
		{//函数：NewRecord
			txtsActionName.Text = "";
			txtsActionTopic.Text = "";
			txtsActionDescription.Text = "";
			txtsActionScript.Text = "";
			txtsHistoryCase.Text = "";
			// Blanking the template ID makes DelRecord and UpRecord return early until a stored
			// record is loaded again.
			txtnTemplateID.Text = "";
			txtnTemplateUserID.Text = "";
			// Type, date and dependence fields are left as they were; InsRecord takes those values
			// from other sources.
			txtsStatus.Text="AddNew";
		}

		public void SaveRecord()
		{//函数：SaveRecord
			// Any status other than "AddNew", including an empty one, goes to the update path.
			if (txtsStatus.Text=="AddNew")
				InsRecord();
			else
				UpRecord();		
		}

		public void DelRecord()
		{//函数：DelRecord
			
			//数据库操作
			OperatorDetail myOperator=GetOperatorDetail();
			ActionMng myActionMng = new ActionMng();

			//检查数据
			CheckData myCheckData=new CheckData();
			// Nothing is deleted when the template ID is not an integer, e.g. right after
			// NewRecord.
			if (!myCheckData.IfStrToInt(txtnTemplateID.Text))
				return;
			
			int nDelRecordID=int.Parse(txtnTemplateID.Text);
			TraceDebug.nWriteLog(0,"机会：促销:界面层","DelRecord", "DelRecordID: "+nDelRecordID.ToString());

			int nResult;
			nResult=myActionMng.nDeleteActionTemplates(nDelRecordID,myOperator);
			TraceDebug.nWriteLog(0,"机会：促销:界面层","DelRecord","Return: "+nResult.ToString());
			
			if (nResult==0)
			{				
				// After a successful delete the grid is rebound and the form blanked; the status
				// is then set back to "Modify", so a later Save reaches UpRecord, which returns
				// early on the blank template ID instead of inserting the empty form.
				dgdOpptActionBind(int.Parse(txtnCurDenpendID.Text));
				NewRecord();
				txtsStatus.Text="Modify";
			}
			else
			{
				// The numeric error code is turned into text by nErrorNoToErrorString and written
				// into the response as a script alert.
				string sScript="<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nResult)+"');</script>";
				Response.Write(sScript);
			}

		}

		public void InsRecord()
		{//函数：InsRecord

			// Inserts only when every validator on the page passes; otherwise the user sees the
			// incomplete-data alert below.
			if (this.Page.IsValid) 
			{
				//初始化实体变量
				ActionTemplatesDetail myDetail=new ActionTemplatesDetail();

				//检查数据
				CheckData myCheckData=new CheckData();
			
				//获取界面数据
				myDetail.sActionName = txtsActionTopic.Text;
				// Both sActionName and sActionTopic are filled from the topic box.
				myDetail.sActionTopic = txtsActionTopic.Text;
				myDetail.sActionDescription = txtsActionDescription.Text;
				myDetail.sActionScript = txtsActionScript.Text;
				myDetail.sHistoryCase = txtsHistoryCase.Text;

				// A new template is owned by the user from nGetUserID(), not by the value in
				// txtnUserID.
				myDetail.nUserID =nGetUserID();
			
				if (myCheckData.IfStrToInt(txtnCurDenpendID.Text))
					myDetail.nDependenceID =int.Parse(txtnCurDenpendID.Text);


				if (myCheckData.IfStrToInt(txtnCurDenType.Text))
					myDetail.nDependenceTypeID =int.Parse(txtnCurDenType.Text);

				myDetail.dtCreateDate =DateTime.Now;
				// The template type comes from the selected drop-down item's Value, parsed as an
				// integer.
				myDetail.nActionTemplateType=int.Parse(ddlActType.SelectedItem.Value);
				
				TraceDebug.nWriteLog(0,"机会：促销:界面层","InsRecord",myDetail,typeof(ActionTemplatesDetail));

				//数据库操作
				OperatorDetail myOperator=GetOperatorDetail();
				ActionMng myActionMng = new ActionMng();
				int nResult = myActionMng.nInerstActionTemplates(myDetail,myOperator);
				TraceDebug.nWriteLog(0,"机会：促销:界面层","InsRecord","Return: "+nResult.ToString());

				// A non-negative result is taken as the new template's ID and loaded below, e.g.
				// 42 loads template 42; negative values are error codes.
				if (nResult >= 0)
				{
					int nCurDependentID=int.Parse(txtnCurDenpendID.Text);
					
					if (dgdOpptActionBind(nCurDependentID)==0)
					{
						// DataRefash also sets the status to "Modify", so another Save updates
						// this record instead of inserting it again.
						DataRefash(nResult);
						LockUC();
						((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
					};
				}
				else
				{
					string sScript="<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nResult)+"');</script>";
					Response.Write(sScript);
				}											
			}
			else
			{
				string sScript="<script language= javascript>alert('数据不完整或类型不对！');</script>";
				Response.Write(sScript);
			}		
		}

		public void UpRecord()
		{//函数：UpRecord
			if (this.Page.IsValid) 
			{
				//初始化实体变量
				ActionTemplatesDetail myDetail=new ActionTemplatesDetail();

				//检查数据
				CheckData myCheckData=new CheckData();
			
				//获取界面数据
				if (!myCheckData.IfStrToInt(txtnTemplateID.Text))
					return;
				// The update reuses the owner, dependence, status and type ID that DataRefash
				// loaded into the form, so those values are written back unchanged.
				myDetail.nActionTemplateID = int.Parse(txtnTemplateID.Text);
				myDetail.sActionName = txtsActionTopic.Text;
				myDetail.sActionTopic = txtsActionTopic.Text;
				myDetail.sActionDescription = txtsActionDescription.Text;
				myDetail.sActionScript = txtsActionScript.Text;
				myDetail.sHistoryCase = txtsHistoryCase.Text;

				if (myCheckData.IfStrToInt(txtnTemplateUserID.Text))
					myDetail.nUserID =int.Parse(txtnTemplateUserID.Text);
			
				if (myCheckData.IfStrToInt(txtnDependenceID.Text))
					myDetail.nDependenceID =int.Parse(txtnDependenceID.Text);

				if (myCheckData.IfStrToInt(txtnActivitySatus.Text))
					myDetail.nActivitySatus =int.Parse(txtnActivitySatus.Text);
			
				if (myCheckData.IfStrToInt(txtnDependenceTypeID.Text))
					myDetail.nDependenceTypeID =int.Parse(txtnDependenceTypeID.Text);
				
				// Parses the short date that DataRefash wrote, so the stored time of day becomes
				// midnight.
				myDetail.dtCreateDate =DateTime.Parse(txtdtCreateDate.Text);
				myDetail.nActionTemplateType=int.Parse(ddlActType.SelectedItem.Value);

				TraceDebug.nWriteLog(0,"机会：促销:界面层","UpRecord",myDetail,typeof(ActionTemplatesDetail));
			
				//数据库操作
				OperatorDetail myOperator=GetOperatorDetail();
				ActionMng myActionMng = new ActionMng();
				int nResult = myActionMng.nUpdateActionTemplates(myDetail,myOperator);
				TraceDebug.nWriteLog(0,"机会：促销:界面层","UpRecord","Return: "+nResult.ToString());

				// Unlike insert, only 0 counts as success here.
				if (nResult==0)
				{
					// The ID is read before rebinding so the same record can be reloaded
					// afterwards.
					int nCurrentID = int.Parse(txtnTemplateID.Text);
					int nCurDependentID=int.Parse(txtnCurDenpendID.Text);
					
					if (dgdOpptActionBind(nCurDependentID)==0)
					{
						DataRefash(nCurrentID);
						LockUC();
						((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
					};
				}
				else
				{
					string sScript="<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nResult)+"');</script>";
					Response.Write(sScript);
				}											
			}
			else
			{
				string sScript="<script language= javascript>alert('数据不完整或类型不对！');</script>";
				Response.Write(sScript);
			}		
		}
	//******************************************************
	//UCButtonList1:Add Modify Delete Save Abandon
		private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//函数:新增按钮单击事件
			// Unlock comes first, then the fields are blanked and the status becomes "AddNew".
			UnLockUC();
			NewRecord();
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//函数:保存按钮单击事件
			SaveRecord();
		}	

		private void ibtRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//函数:删除按钮单击事件
			DelRecord();
		}

		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//函数:修改按钮单击事件
			// Modify only unlocks; the status is still "Modify" from DataRefash, so Save will
			// update.
			UnLockUC();
		}
		
		private void ibtAbandon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Cancel discards edits by reloading the selected row's stored values; the item-count
			// check prevents an index error when the grid is empty.
			if  (dgdOpptAction.Items.Count > dgdOpptAction.SelectedIndex && dgdOpptAction.Items[dgdOpptAction.SelectedIndex].Cells[0].Text!=null)
			{
				int nCurActionTemplateID=int.Parse(dgdOpptAction.Items[dgdOpptAction.SelectedIndex].Cells[0].Text);			
				DataRefash(nCurActionTemplateID);	
				LockUC();
				((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
			};
		}
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//返回
			// btnPage1 and Imagebutton1 both lead here and return through WaitAndRedirect.aspx to
			// the opportunity phases page given as ReturnURL.
			Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnURL=../OpportunityManage/OpportunityPhasesManage.aspx");			
		}
	}
}
