/*
 * Lets a user maintain accountant subjects (code, name, English name and a statistic flag) inside
 * an account set, and picks that set through a chain of dropdowns. The allot type decides which
 * level supplies the entity id: company, project, area, period or building. The page enables and
 * fills only the dropdowns that type uses. GetAllotEntity then reads the entity id, InitAccountSet
 * loads the matching account sets, and dgdAccountantSubjectSetBind lists the subjects of the
 * chosen set. Insert, Update, Save, Delete and Cancel arrive from the button-list user control,
 * and txtState carries "new" or "update" across postbacks so that Save knows which write to run.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.Financial.FinancialSetting
{
	/// <summary>
	/// accountantSubjectSetting 的摘要说明。
	/// </summary>
	public class AccountantSubjectSetting : PageBase
	{
		/// <summary>
		/// InitData sets the selected index straight from nStatisticStatus, while saving parses
		/// SelectedItem.Value, so item order and item values must both match the stored status
		/// numbers.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rbtIsTotal;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtSubjectENG;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtSubjectName;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtSubjectCode;
		protected System.Web.UI.WebControls.Label lblBamkName;
		/// <summary>
		/// Holds the company id as text; several methods pass it to int.Parse, so it must stay
		/// numeric.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		/// <summary>
		/// Holds "new", "update" or an empty string across postbacks; with any other value
		/// SaveRecord does nothing.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.DataGrid dgdAccountantSubjectSet;
		protected System.Web.UI.WebControls.DropDownList ddlAccountSet;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
		protected System.Web.UI.WebControls.DropDownList ddlAreaID;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList ddlAllotTypeID;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvSubjectCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvSubjectName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvAccountSet;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		/// <summary>
		/// Declared as a plain UserControl and cast to UCButtonList each time one of its buttons is
		/// reached.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;

		/// <summary>
		/// Handlers are attached on every request, postbacks included, because event subscriptions
		/// are not kept between requests; without them the button clicks would never reach this
		/// page.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click +=new ImageClickEventHandler(ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click +=new ImageClickEventHandler(ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click +=new ImageClickEventHandler(ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click +=new ImageClickEventHandler(ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click +=new ImageClickEventHandler(ibtUpdate_Click);
			//在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// The company id defaults to 1, a request parameter overrides it, and the session
				// value overrides both; with a request value of 7 and a session value of 3, txtID
				// ends as "3".
				txtID.Text = "1";
				if(Request.Params["nCompanyID"] != null)
				{
					txtID.Text = Request.Params["nCompanyID"].ToString();
				}

                if (Session["nCompanyID"] != null)
				{
                    txtID.Text = Session["nCompanyID"].ToString();
				}

				CompaniesDB oComp = new CompaniesDB();
				CALDETEC.Common.Data.CompaniesDetail myComp = oComp.GetCompaniesInfo(int.Parse(txtID.Text));
				lblCompany.Text = myComp.sCompanyName;
				txtState.Text = "";
				// Order matters: InitAccountSet reads the selected allot type, so allot types must
				// be bound first, and the grid bind then reads the account set selection.
				InitAllotType();
				InitAccountSet();										
				dgdAccountantSubjectSetBind();
				// The cascade dropdowns start disabled and are enabled only by
				// ddlAllotTypeID_SelectedIndexChanged.
				ddlProjectID.Enabled = false;
				ddlAreaID.Enabled = false;
				ddlPeriodID.Enabled = false;
				ddlFloor.Enabled = false;
			}
		}

		/// <summary>
		/// Fills the allot type list from runtime parameters named AllotTypeID. Every loader here
		/// uses three index-paired arrays: columns to select, filter columns, and filter texts that
		/// carry their own operator.
		/// </summary>
		private void InitAllotType()
		{
			string[] mField = new string[2];
			string[] mFieldName = new string[1];
			string[] mFieldValue= new string[1];

			mField[0] = "nID";
			mField[1] = "sParameterValue";
			mFieldName[0] = "sParameterName";
			// The filter text includes the operator and quoting, because it is passed on as is.
			mFieldValue[0]= "='AllotTypeID'";
			
			RunTimeParameterDB oRunPara = new RunTimeParameterDB();
			RunTimeParameterDetail[] myRunPara;
			myRunPara = oRunPara.GetRunTimeParameterInfo(mField,mFieldName,mFieldValue);

			DataTable myData;
			myData = ArraryToDataTable.rConvertArraryToDataTable(myRunPara, typeof(RunTimeParameterDetail));

			ddlAllotTypeID.DataSource = myData;
			ddlAllotTypeID.DataValueField = "nID";
			ddlAllotTypeID.DataTextField = "sParameterValue"; 
			ddlAllotTypeID.DataBind();

		}
		/// <summary>
		/// Loads the projects that belong to the company id in txtID.
		/// </summary>
		private void InitProject()
		{
			string[] mField = new string[2];
			string[] mFieldName = new string[1];
			string[] mFieldValue= new string[1];

			mField[0] = "nProjectID";
			mField[1] = "sProjectName";
			mFieldName[0] = "nCompanyID";
			mFieldValue[0]= "=" + int.Parse(txtID.Text);
			
			RealtyProjectsDB oRunPara = new RealtyProjectsDB();
			RealtyProjectsDetail[] myRunPara;
			myRunPara = oRunPara.GetRealtyProjectsInfo(mField,mFieldName,mFieldValue);

			DataTable myData;
			myData = ArraryToDataTable.rConvertArraryToDataTable(myRunPara, typeof(RealtyProjectsDetail));

			ddlProjectID.DataSource = myData;
			ddlProjectID.DataValueField = "nProjectID";
			ddlProjectID.DataTextField = "sProjectName"; 
			ddlProjectID.DataBind();
		}
		
		private void InitArea()
		{
			string[] mField = new string[2];
			string[] mFieldName = new string[1];
			string[] mFieldValue= new string[1];

			mField[0] = "nRegionID";
			mField[1] = "sRegionName";
			mFieldName[0] = "nProjectID";
			// With no project selected, the filter becomes "= -1", so the query still runs with a
			// filter value instead of an empty one.
			if(ddlProjectID.SelectedIndex > -1)
			{
				mFieldValue[0]= "=" + int.Parse(ddlProjectID.SelectedItem.Value);
			}
			else
			{
				mFieldValue[0]= "= -1";
			}

			BuildingRegionsDB oRunPara = new BuildingRegionsDB();
			BuildingRegionsDetail[] myRunPara;
			myRunPara = oRunPara.GetBuildingRegionsInfo(mField,mFieldName,mFieldValue);

			DataTable myData;
			myData = ArraryToDataTable.rConvertArraryToDataTable(myRunPara, typeof(BuildingRegionsDetail));

			ddlAreaID.DataSource = myData;
			ddlAreaID.DataValueField = "nRegionID";
			ddlAreaID.DataTextField = "sRegionName"; 
			ddlAreaID.DataBind();
		}
		/// <summary>
		/// Keyed on the project just like InitArea, so the period list does not depend on the
		/// selected area.
		/// </summary>
		private void InitPeriod()
		{
			string[] mField = new string[2];
			string[] mFieldName = new string[1];
			string[] mFieldValue= new string[1];

			mField[0] = "nID";
			mField[1] = "sPeriodName";
			mFieldName[0] = "nProjectID";
			if(ddlProjectID.SelectedIndex > -1)
			{
				mFieldValue[0]= "=" + int.Parse(ddlProjectID.SelectedItem.Value);
			}
			else
			{
				mFieldValue[0]= "= -1";
			}

			ProjectPeriodsDB oRunPara = new ProjectPeriodsDB();
			ProjectPeriodsDetail[] myRunPara;
			myRunPara = oRunPara.GetProjectPeriodsInfo(mField,mFieldName,mFieldValue);

			DataTable myData;
			myData = ArraryToDataTable.rConvertArraryToDataTable(myRunPara, typeof(ProjectPeriodsDetail));

			ddlPeriodID.DataSource = myData;
			ddlPeriodID.DataValueField = "nID";
			ddlPeriodID.DataTextField = "sPeriodName"; 
			ddlPeriodID.DataBind();
		}
		/// <summary>
		/// Loads buildings for the selected area into ddlFloor, using nBuildingID as the value.
		/// </summary>
		private void InitFloor()
		{
			string[] mField = new string[2];
			string[] mFieldName = new string[1];
			string[] mFieldValue= new string[1];

			mField[0] = "nBuildingID";
			mField[1] = "sBuildingName";
			mFieldName[0] = "nRegionID";
			if(ddlAreaID.SelectedIndex > -1)
			{
				mFieldValue[0]= "=" + int.Parse(ddlAreaID.SelectedItem.Value);
			}
			else
			{
				mFieldValue[0]= "= -1";
			}

			BuildingsDB oRunPara = new BuildingsDB();
			BuildingsDetail[] myRunPara;
			myRunPara = oRunPara.GetBuildingsInfo(mField,mFieldName,mFieldValue);

			DataTable myData;
			myData = ArraryToDataTable.rConvertArraryToDataTable(myRunPara, typeof(BuildingsDetail));

			ddlFloor.DataSource = myData;
			ddlFloor.DataValueField = "nBuildingID";
			ddlFloor.DataTextField = "sBuildingName"; 
			ddlFloor.DataBind();
		}


		/// <summary>
		/// Loads the account sets allotted to the selected type and entity. It needs ddlAllotTypeID
		/// to have a selected item, because it parses that item's value.
		/// </summary>
		private void InitAccountSet()
		{
			string[] mField = new string[2];
			string[] mFieldName = new string[2];
			string[] mFieldValue= new string[2];

			mField[0] = "nAccountSetID";
			mField[1] = "sAccountSetName";
			mFieldName[0] = "nAllotTypeID";
			mFieldName[1] = "nAllotEntityID";
			mFieldValue[0]= "=" + int.Parse(ddlAllotTypeID.SelectedItem.Value);
			// For example, allot type 3 with area 12 selected gives the filters "=3" on
			// nAllotTypeID and "=12" on nAllotEntityID.
			mFieldValue[1]= "=" + GetAllotEntity();
			
			AccountSetAllotDB oRunPara = new AccountSetAllotDB();
			AccountSetAllotDetail[] myRunPara;
			myRunPara = oRunPara.GetAccountSetAllotInfo(mField,mFieldName,mFieldValue);

			DataTable myData;
			myData = ArraryToDataTable.rConvertArraryToDataTable(myRunPara, typeof(AccountSetAllotDetail));

			ddlAccountSet.DataSource = myData;
			ddlAccountSet.DataValueField = "nAccountSetID";
			ddlAccountSet.DataTextField = "sAccountSetName"; 
			ddlAccountSet.DataBind();
		}

		/// <summary>
		/// Maps the allot type to the control holding the entity id: 1 uses the company in txtID, 2
		/// the project, 3 the area, 4 the period and 5 the building.
		/// </summary>
		public int GetAllotEntity()
		{
			// Stays 1 when the matching dropdown has no selection or the type is outside 1 to 5.
			int nSetID = 1;
			switch(int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 1:
					nSetID = int.Parse(txtID.Text);
					break;
				case 2:
					if(ddlProjectID.SelectedIndex > -1)
					{
						nSetID = int.Parse(ddlProjectID.SelectedItem.Value);
					}
					break;
				case 3:
					if(ddlAreaID.SelectedIndex > -1)
					{
						nSetID = int.Parse(ddlAreaID.SelectedItem.Value);
					}
					break;
				case 4:
					if(ddlPeriodID.SelectedIndex > -1)
					{
						nSetID = int.Parse(ddlPeriodID.SelectedItem.Value);
					}
					break;
				case 5:
					if(ddlFloor.SelectedIndex > -1)
					{
						nSetID = int.Parse(ddlFloor.SelectedItem.Value);
					}
					break;
			}
			return nSetID;
		}

		//按查询条件进行更新
		private int dgdAccountantSubjectSetBind()
		{
			//返回值
			// no error : 0 
			// fond error  -1

			int nRe = 0;
			// Reloads the grid with the subjects of the selected account set, turns the status
			// column into display text, resets paging and selection, then locks and refills the
			// edit fields. It returns 0 when the query gives an array and -1 when it gives null.
			string[] mField = new string[1];
			string[] mFieldName = new string[1];
			string[] mFieldValue = new string[1];

			mField[0] = "*";

			mFieldName[0] = "nAccountSetID";
			// Stays "= -1" when no account set is selected or the selected value is "-1".
			mFieldValue[0] = "= -1";
			
			if(ddlAccountSet.SelectedIndex > -1 && ddlAccountSet.SelectedItem.Value != "-1")
			{
				mFieldValue[0] = "=" + int.Parse(ddlAccountSet.SelectedItem.Value);

			}
			TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectSetting/dgdAccountantSubjectSetBind");
			AccountantSubjectsDB myDB = new AccountantSubjectsDB();
			AccountantSubjectsDetail[] myArray = myDB.GetAccountantSubjectsInfo(mField,mFieldName,mFieldValue);
			TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectSetting/dgdAccountantSubjectSetBind 取到数据",myArray,typeof(AccountantSubjectsDetail));

			DataTable myData;
			myData = ArraryToDataTable.rConvertArraryToDataTable(myArray, typeof(AccountantSubjectsDetail));

			if(myArray != null )
			{
				dgdAccountantSubjectSet.AllowPaging = true;

				int nRowsCount = myData.Rows.Count ;
				bool bValidData = (nRowsCount == 0) ? false : true;

				int nPageCount;		
				int PageSize = dgdAccountantSubjectSet.PageSize;

				// Ceiling division: 25 rows with PageSize 10 leave a remainder of 5, so 2 + 1 = 3
				// pages. Zero rows give 0 pages, and the page index then resets to 0.
				if(nRowsCount%PageSize == 0)
					nPageCount = nRowsCount/PageSize ;
				else
					nPageCount = nRowsCount/PageSize  +  1 ;

				// Handles data that shrank: if page index 2 was shown and only 15 rows remain,
				// there are 2 pages, so the index resets to 0.
				if(nPageCount <= dgdAccountantSubjectSet.CurrentPageIndex || dgdAccountantSubjectSet.CurrentPageIndex < 0)
				{
					dgdAccountantSubjectSet.CurrentPageIndex = 0 ;
				}
				if(dgdAccountantSubjectSet.SelectedIndex == -1 || dgdAccountantSubjectSet.SelectedIndex >= nRowsCount)
				{
					dgdAccountantSubjectSet.SelectedIndex = 0;
				}
				// The selection always ends on the first row of the current page, so after every
				// rebind InitData reads that row.
				dgdAccountantSubjectSet.SelectedIndex = 0;

				nRe = 0;
			}
			else
			{
				// A null result empties the table, turns paging off and makes the method report
				// -1.
				myData.Clear();
				dgdAccountantSubjectSet.AllowPaging = false;
				nRe = -1;

			}
			// Shows "是" for status 1 and "否" for anything else. The text is for display only,
			// because edits reload the record by id instead of reading the grid values.
			foreach(DataRow myRow in myData.Rows)
			{
				myRow.BeginEdit();
				if(myRow["nStatisticStatus"].ToString() == "1")
				{
					myRow["nStatisticStatus"] = "是";
				}
				else
				{
					myRow["nStatisticStatus"] = "否";

				}
				myRow.EndEdit();
			}
			dgdAccountantSubjectSet.DataSource = myData  ;
			dgdAccountantSubjectSet.DataBind();
			
			// Every rebind locks the fields and refills them from the selected row, so an insert
			// or update in progress is dropped whenever the grid reloads.
			LockUC(false);
			InitData();
	
			return nRe;
		}


		/// <summary>
		/// Unlocks and clears the fields and marks the state "new", so the next Save inserts.
		/// </summary>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LockUC(true);
			NewRecord();
			txtState.Text = "new";

		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveRecord();
		}

		
		/// <summary>
		/// Chooses the write from txtState; Save does nothing until Insert or Update has set the
		/// state.
		/// </summary>
		private void SaveRecord()
		{
			if(txtState.Text == "new")
			{
				InsertRecord();
			}
			else if(txtState.Text == "update")
			{
				UpdateRecord();
			}
		}

		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DeleteRecord();

		}

		/// <summary>
		/// Unlocks the fields and reloads them from the selected row, so edits start from the
		/// stored values.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LockUC(true);
			InitData();
			txtState.Text = "update";			
		}

		/// <summary>
		/// Passes the action to the button list's ibtListRefresh.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();		
		}

		/// <summary>
		/// Passing true enables the four edit controls and false disables them.
		/// </summary>
		private void LockUC(bool bLock)
		{
			txtSubjectCode.Enabled = bLock;
			txtSubjectName.Enabled = bLock;
			txtSubjectENG.Enabled = bLock;
			rbtIsTotal.Enabled = bLock;
		}

		private void NewRecord()
		{
			txtSubjectCode.Text = "";
			txtSubjectName.Text = "";
			txtSubjectENG.Text = "";
			// A new record starts with the second statistic option selected.
			rbtIsTotal.SelectedIndex = 1;
		}

		/// <summary>
		/// Reads the record id from cell 5 of the selected row, fetches the full record and fills
		/// the fields. It does nothing when the current page has no rows, and the cell index must
		/// follow the grid's column layout.
		/// </summary>
		private void InitData()
		{
			if(dgdAccountantSubjectSet.Items.Count > 0)
			{
				AccountantSubjectsDB myDB = new AccountantSubjectsDB();
				AccountantSubjectsDetail myInfo = myDB.GetAccountantSubjectsInfo(int.Parse(dgdAccountantSubjectSet.SelectedItem.Cells[5].Text));
				txtSubjectCode.Text = myInfo.sSubjectCode;
				txtSubjectName.Text = myInfo.sSubjectName;
				txtSubjectENG.Text = myInfo.sSubjectNameEng;
				// The index equals the status value, so status 1 selects the second option.
				rbtIsTotal.SelectedIndex = myInfo.nStatisticStatus;

			}
		}

		/// <summary>
		/// Runs only when the page validators pass. It builds a new subject from the fields and the
		/// selected account set, then inserts it through FinancialInterfaceSettingMng with a new
		/// OperatorDetail.
		/// </summary>
		private void InsertRecord()
		{
			//输入验证
			if(Page.IsValid == true)
			{
				//写数据
				AccountantSubjectsDetail myInfo = new AccountantSubjectsDetail();

				try
				{
					//编辑
					myInfo.sSubjectCode = txtSubjectCode.Text;
					myInfo.sSubjectName = txtSubjectName.Text;
					myInfo.sSubjectNameEng = txtSubjectENG.Text;
					myInfo.nStatisticStatus = int.Parse(rbtIsTotal.SelectedItem.Value);

					// If no account set is selected, this line throws and the catch below shows
					// the generic insert message.
					myInfo.nAccountSetID = int.Parse( ddlAccountSet.SelectedItem.Value);

					//写服务器
					TraceDebug.nWriteLog(0,"财务设置","InsRecord()");
					OperatorDetail myHandlerInfo = new CALDETEC.Common.Data.OperatorDetail();
					FinancialInterfaceSettingMng myMng = new FinancialInterfaceSettingMng();
					// Insert treats any non-negative result as success and rebinds, whereas update
					// and delete need exactly 0. A negative result is looked up as an error code
					// so its description can be shown.
					int nCount = myMng.nInsertAccountantSubject(myInfo,myHandlerInfo);
					TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectSet/InsRecord()",myInfo,typeof(AccountantSubjectsDetail));

					//判断
					if(nCount >= 0)
					{
						// no error				
						dgdAccountantSubjectSetBind();
					}
					else
					{					
						// dbError
						CALDETEC.Common.Data.ErrorInformationsDetail myError = new ErrorInformationsDB().GetErrorInformationsInfo(nCount);
						// The description goes straight into an inline script alert written to the
						// response.
						string sMsg = "<script language= javascript>alert('操作数据库错误：" + 
							myError.sErrorDescription + "');</script>";
						Response.Write(sMsg);
					}
				}
				catch
				{
					// Any exception while building or saving the record, parse failures included,
					// ends here with a fixed message and is not logged.
					string sMsg1 = "<script language= javascript>alert('操作数据库错误！--新增错误');</script>";
					Response.Write(sMsg1);
				}
			}
		}

		/// <summary>
		/// Loads the stored record by the id in cell 5 of the selected row and overwrites only the
		/// four editable fields, so the account set and id stay as stored. Only a result of 0
		/// counts as success.
		/// </summary>
		public void UpdateRecord()
		{
			//输入验证
			if(Page.IsValid == true)
			{	
				try
				{
				
					// 准备好
					AccountantSubjectsDetail myInfo = new AccountantSubjectsDB().GetAccountantSubjectsInfo(int.Parse(dgdAccountantSubjectSet.SelectedItem.Cells[5].Text));
					
					//编辑
					myInfo.sSubjectCode = txtSubjectCode.Text;
					myInfo.sSubjectName = txtSubjectName.Text;
					myInfo.sSubjectNameEng = txtSubjectENG.Text;
					myInfo.nStatisticStatus = int.Parse(rbtIsTotal.SelectedItem.Value);

					//写服务器
					TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectSet/UpdateRecord()");
					OperatorDetail myHandlerInfo = new CALDETEC.Common.Data.OperatorDetail();
					FinancialInterfaceSettingMng myMng = new FinancialInterfaceSettingMng();
					// Any non-zero result is treated as an error code and looked up for its
					// message.
					int nCount = myMng.nUpdateAccountantSubject(myInfo, myHandlerInfo);
					TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectSet/UpdateRecord()",myInfo,typeof(AccountantSubjectsDetail));

					//判断
					if(nCount == 0)
					{
						// no error				
						dgdAccountantSubjectSetBind();					
					}
					else
					{					
						// dbError
						CALDETEC.Common.Data.ErrorInformationsDetail myError = new ErrorInformationsDB().GetErrorInformationsInfo(nCount);
						string sMsg = "<script language= javascript>alert('操作数据库错误：" + 
							myError.sErrorDescription + "');</script>";
						Response.Write(sMsg);
					}					
				}
				catch
				{
					string sMsg1 = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
					Response.Write(sMsg1);
				}
			}
		}

		/// <summary>
		/// Deletes the selected row's record by its cell 5 id, without checking validators or
		/// txtState. An empty grid leaves no selected row, and the catch then shows the generic
		/// delete message.
		/// </summary>
		private void DeleteRecord()
		{
			TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectSet/DeleteRecord()");
			//写服务器
			OperatorDetail myHandlerInfo = new CALDETEC.Common.Data.OperatorDetail();
			FinancialInterfaceSettingMng myMng = new FinancialInterfaceSettingMng();
			
			try
			{
				int nInfoID = int.Parse(dgdAccountantSubjectSet.SelectedItem.Cells[5].Text);
				int nCount = myMng.nDeleteAccountantSubject(nInfoID, myHandlerInfo);
				TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectSet/DeleteRecord() 执行完成");

				if(nCount == 0)
				{
					// no error				
					dgdAccountantSubjectSetBind();											
				}
				else
				{					
					// dbError
					CALDETEC.Common.Data.ErrorInformationsDetail myError = new ErrorInformationsDB().GetErrorInformationsInfo(nCount);
					string sMsg = "<script language= javascript>alert('操作数据库错误：" + 
						myError.sErrorDescription + "');</script>";
					Response.Write(sMsg);
				}
			}
			catch
			{
				string sMsg1 = "<script language= javascript>alert('操作数据库错误！--删除错误');</script>";
				Response.Write(sMsg1);
			}
		}


		/// <summary>
		/// Selecting a row fills the fields but keeps them locked, so the user must press Update
		/// before editing.
		/// </summary>
		private void dgdAccountantSubjectSet_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			InitData();
			LockUC(false);			

		}

		private void dgdAccountantSubjectSet_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinding after the page change selects row 0 of the new page and refreshes the
			// fields from it.
			dgdAccountantSubjectSet.CurrentPageIndex = e.NewPageIndex;
			dgdAccountantSubjectSetBind();
			if(dgdAccountantSubjectSet.SelectedItem.Cells[0].Text != null)
			{
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();								
			}

		}
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the control events before base initialisation runs, and
		/// CALDETEC_PageInit runs last.
		/// </summary>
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
			this.ddlAllotTypeID.SelectedIndexChanged += new System.EventHandler(this.ddlAllotTypeID_SelectedIndexChanged);
			this.ddlProjectID.SelectedIndexChanged += new System.EventHandler(this.ddlProjectID_SelectedIndexChanged);
			this.ddlAreaID.SelectedIndexChanged += new System.EventHandler(this.ddlAreaID_SelectedIndexChanged);
			this.ddlPeriodID.SelectedIndexChanged += new System.EventHandler(this.ddlPeriodID_SelectedIndexChanged);
			this.ddlFloor.SelectedIndexChanged += new System.EventHandler(this.ddlFloor_SelectedIndexChanged);
			this.dgdAccountantSubjectSet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdAccountantSubjectSet_PageIndexChanged);
			this.dgdAccountantSubjectSet.SelectedIndexChanged += new System.EventHandler(this.dgdAccountantSubjectSet_SelectedIndexChanged);
			this.ddlAccountSet.SelectedIndexChanged += new System.EventHandler(this.ddlAccountSet_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Rebuilds only the dropdowns below the project that the current allot type uses, then
		/// reloads the account sets and the grid. Type 4 also reloads areas here, although that
		/// type's area list stays disabled.
		/// </summary>
		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 2:
					break;
				case 3:
					ddlAreaID.Items.Clear();
					InitArea();
					break;
				case 4:
					ddlAreaID.Items.Clear();
					ddlPeriodID.Items.Clear();
					InitArea();
					InitPeriod();
					break;
				case 5:
					ddlAreaID.Items.Clear();
					ddlPeriodID.Items.Clear();
					ddlFloor.Items.Clear();
					InitArea();
					InitPeriod();
					InitFloor();
					break;
			}
			ddlAccountSet.Items.Clear();
			InitAccountSet();
			dgdAccountantSubjectSetBind();

		}

		/// <summary>
		/// Only type 5 has a list that depends on the area, the building list; for every type the
		/// account sets and the grid are reloaded.
		/// </summary>
		private void ddlAreaID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 2:
					break;
				case 3:
					break;
				case 4:
					break;
				case 5:
					ddlFloor.Items.Clear();
					InitFloor();
					break;
			}
			ddlAccountSet.Items.Clear();
			InitAccountSet();
			dgdAccountantSubjectSetBind();
		}

		/// <summary>
		/// Period is a leaf level, so only the account sets and the grid reload.
		/// </summary>
		private void ddlPeriodID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlAccountSet.Items.Clear();
			InitAccountSet();
			dgdAccountantSubjectSetBind();
		}

		/// <summary>
		/// Building is a leaf level, so only the account sets and the grid reload.
		/// </summary>
		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlAccountSet.Items.Clear();
			InitAccountSet();
			dgdAccountantSubjectSetBind();		
		}

		/// <summary>
		/// Changing the account set only rebinds the subject grid.
		/// </summary>
		private void ddlAccountSet_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dgdAccountantSubjectSetBind();
		}

		/// <summary>
		/// Enables and clears all four cascade lists, then disables the ones the new type does not
		/// use and loads the used ones from the top down. The account sets are then reloaded for
		/// the new entity.
		/// </summary>
		private void ddlAllotTypeID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlProjectID.Enabled = true;
			ddlAreaID.Enabled = true;
			ddlPeriodID.Enabled = true;
			ddlFloor.Enabled = true;
			ddlProjectID.Items.Clear();
			ddlPeriodID.Items.Clear();
			ddlFloor.Items.Clear();
			ddlAreaID.Items.Clear();
			switch(int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 1:
					ddlProjectID.Enabled = false;
					ddlAreaID.Enabled = false;
					ddlPeriodID.Enabled = false;
					ddlFloor.Enabled = false;
					break;
				case 2:
					ddlAreaID.Enabled = false;
					ddlPeriodID.Enabled = false;
					ddlFloor.Enabled = false;
					InitProject();
					break;
				case 3:
					ddlPeriodID.Enabled = false;
					ddlFloor.Enabled = false;
					InitProject();
					InitArea();
					break;
				case 4:
					ddlFloor.Enabled = false;
					InitProject();
					InitPeriod();
					break;
				case 5:
					// InitArea and InitPeriod filter on the project selected after InitProject
					// binds, and InitFloor filters on the area selected after InitArea binds, so
					// this order is needed.
					InitProject();
					InitArea();
					InitPeriod();
					InitFloor();
					break;
			}
			ddlAccountSet.Items.Clear();
			InitAccountSet();
			dgdAccountantSubjectSetBind();
		}

	}
}
