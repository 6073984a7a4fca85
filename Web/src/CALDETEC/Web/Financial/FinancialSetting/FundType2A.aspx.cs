/*
 * Lets a user keep, for one company, the rows that link a fund type to an accounting subject and a
 * balance flag. The rows are shown in a paged DataGrid and edited through drop-downs. On first
 * load the company ID is placed in the hidden txtID box, the lookup lists are bound, and then the
 * grid is bound; every later step reads the company from txtID. The allot-type drop-down and the
 * cascading project, area, period and floor lists decide which account set supplies the subject
 * list. Toolbar buttons set txtState to "new" or "update", Save acts on that mode, and each
 * successful insert, update or delete rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls; 
using Microsoft.Web.UI.WebControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Financial.FinancialSetting
{
	/// <summary>
	/// Code-behind page; each protected control field below is bound to the markup control with the
	/// same ID, so renaming a field means renaming that control ID too.
	/// </summary>
	public class FundType2A : CALDETEC.Web.PageBase
	{
        /// <summary>
        /// Holds the current company ID as text across postbacks; every query and save reads it
        /// with int.Parse, so a non-numeric value throws.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtID;
        /// <summary>
        /// Edit mode read by SaveRecord: "new" after Insert, "update" after Update, and empty after
        /// first load, in which case Save does nothing.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtState;

        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label lblBamkName;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.DropDownList ddlFundType;
        protected System.Web.UI.WebControls.RadioButtonList rbtIsBanlace;
        protected System.Web.UI.WebControls.Label lblCompany;
        protected System.Web.UI.WebControls.DataGrid dgdFundType2AccSubjectSet;
        protected System.Web.UI.WebControls.TextBox txtAllotID;
        protected System.Web.UI.WebControls.DropDownList ddlAccSubject;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvFundName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvSubjectID;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.DropDownList ddlFloor;
        protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
        protected System.Web.UI.WebControls.DropDownList ddlAreaID;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.DropDownList ddlProjectID;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.DropDownList ddlAllotTypeID;
        protected System.Web.UI.WebControls.Label Label7;
        /// <summary>
        /// Toolbar user control; its image buttons are reached by casting it to UCButtonList.
        /// </summary>
        protected System.Web.UI.UserControl myUCButtonList;
	
		/// <summary>
		/// The toolbar click handlers are attached on every request, not only the first, because
		/// delegate subscriptions are not kept across postbacks and the clicks would otherwise not
		/// reach this page.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);

			if(!Page.IsPostBack)
			{     
				// Company ID precedence: a literal default, replaced by the nCompanyID request
				// parameter, which is in turn replaced by the session value, so the session wins
				// when both are present.
				txtID.Text	= "1";
				if(Request.Params["nCompanyID"] != null) txtID.Text = Request.Params["nCompanyID"].ToString();
				if(Session["nCompanyID"] != null) txtID.Text	= Session["nCompanyID"].ToString();

				CompaniesDB objCompaniesDB = new CompaniesDB();
				CompaniesDetail objCompaniesDetail = objCompaniesDB.GetCompaniesInfo(int.Parse(txtID.Text));
				lblCompany.Text = objCompaniesDetail.sCompanyName;

				// Allot types must be bound before initSubject, because GetAccountID reads the
				// selected allot type through ddlAllotTypeID.SelectedItem.
				InitAllotType();
				initFundType();
				initSubject();
				initSubject();
				// Binding the grid also calls LockUC(false) and InitData, so the edit drop-downs
				// start disabled and show the selected grid row.
				dgdFundType2AccSubjectSetBind(int.Parse(txtID.Text));

				txtState.Text	= "";

				// The cascading lists start disabled and empty; they are enabled and filled only
				// when the allot type changes.
				ddlProjectID.Enabled = false ;
				ddlAreaID.Enabled = false ;
				ddlPeriodID.Enabled = false ;
				ddlFloor.Enabled = false ;
			}	
		}

		/// <summary>
		/// Fills the allot-type drop-down from runtime parameters named AllotTypeID, with nID as
		/// the item value; GetAllotEntity and the change handlers switch on these values, handling
		/// 1 to 5.
		/// </summary>
		private void InitAllotType()
		{
			// The lookup helpers here all take three parallel arrays: columns to select, columns
			// to filter on, and, for each filter column, condition text that begins with its
			// operator.
			string[] FieldNames = new string[2] { "nID", "sParameterValue" };
			string[] ConditionFields = new string[1] { "sParameterName" };
			string[] Conditions = new string[1] { "='AllotTypeID'" };
			RunTimeParameterDB objRunTimeParameterDB = new RunTimeParameterDB();
			RunTimeParameterDetail[] objRunTimeParameterDetailArray = objRunTimeParameterDB.GetRunTimeParameterInfo(FieldNames, ConditionFields, Conditions);

			DataTable	MyDataTable = ArraryToDataTable.rConvertArraryToDataTable(objRunTimeParameterDetailArray , typeof(RunTimeParameterDetail));

			ddlAllotTypeID.DataSource = MyDataTable;
			ddlAllotTypeID.DataValueField = "nID";
			ddlAllotTypeID.DataTextField = "sParameterValue";
			ddlAllotTypeID.DataBind();
		}


		/// <summary>
		/// Finds the account set assigned to the current allot entity and allot type, returning the
		/// first match's nAccountSetID, or 0 when the lookup returns null.
		/// </summary>
		private int GetAccountID()
		{
			string[] FieldNames = new string[1] {"nAccountSetID"};
			string[] ConditionFields = new string[2] {"nAllotEntityID", "nAllotTypeID"};
			string[] Conditions = new string[2] {"="+GetAllotEntity(), "="+ddlAllotTypeID.SelectedItem.Value};
			AccountSetAllotDB objAccountSetAllotDB = new AccountSetAllotDB();
			AccountSetAllotDetail[] objAccountSetAllotDetailArray = objAccountSetAllotDB.GetAccountSetAllotInfo(FieldNames, ConditionFields, Conditions);
			if (objAccountSetAllotDetailArray!= null)
				return objAccountSetAllotDetailArray[0].nAccountSetID;
			else
				return 0;
			
		}

		/// <summary>
		/// Maps the selected allot type to the ID of the entity it refers to. Type 1 uses the
		/// company in txtID; types 2 to 5 use the selected value of the project, area, period or
		/// floor list. Any other type, or a list with no selection, yields an empty string.
		/// </summary>
		private string GetAllotEntity()
		{
			string strID = "";
			switch (int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 1:
					// Parsing and re-formatting normalises the text, for example " 7" becomes "7",
					// and throws if txtID is not numeric.
					strID = int.Parse(txtID.Text).ToString();
					break;
				case 2:
					if (ddlProjectID.SelectedIndex > -1)
						strID = ddlProjectID.SelectedItem.Value;
					break;
				case 3:
					if (ddlAreaID.SelectedIndex > -1)
						strID = ddlAreaID.SelectedItem.Value;
					break;
				case 4:
					if (ddlPeriodID.SelectedIndex > -1)
						strID = ddlPeriodID.SelectedItem.Value;
					break;
				case 5:
					if (ddlFloor.SelectedIndex > -1)
						strID = ddlFloor.SelectedItem.Value;
					break;

			}
			return strID; 
		}

		/// <summary>
		/// Rebinds the subject list for the account set returned by GetAccountID; callers update
		/// the allot type or entity lists first, so that the new selection is used.
		/// </summary>
		private void initSubject()
		{
			string[] FieldNames = new string[2] {"nSubjectID","sSubjectName"};
			string[] ConditionFields = new string[1] {"nAccountSetID"};
			// When no account set matches, GetAccountID returns 0 and the filter becomes "=0".
			string[] Conditions = new string[1] {"="+GetAccountID()};
			AccountantSubjectsDB objAccountantSubjectsDB = new AccountantSubjectsDB();
			AccountantSubjectsDetail[] objAccountantSubjectsDetailArray = objAccountantSubjectsDB.GetAccountantSubjectsInfo(FieldNames, ConditionFields, Conditions);

			DataTable	MyDataTable = ArraryToDataTable.rConvertArraryToDataTable(
				objAccountantSubjectsDetailArray, typeof(AccountantSubjectsDetail));

			ddlAccSubject.DataSource = MyDataTable;
			ddlAccSubject.DataValueField = "nSubjectID";
			ddlAccSubject.DataTextField = "sSubjectName";
			ddlAccSubject.DataBind();
		}
        
		/// <summary>
		/// Lists the current company's fund types; the nFundTypeID values are what InitData matches
		/// against grid cell 1.
		/// </summary>
		private void initFundType()
		{
			string[] FieldNames = new string[2] {  "nFundTypeID", "sFundTypeName"};
			string[] ConditionFields = new string[1] {"nCompanyID"};
			string[] Conditions = new string[1] {"="+int.Parse(txtID.Text)};
			FundTypesDB objFundTypesDB = new FundTypesDB();
			FundTypesDetail[] objFundTypesDetailArray	 = objFundTypesDB.GetFundTypesInfo(FieldNames, ConditionFields, Conditions);

			DataTable MyDataTable = ArraryToDataTable.rConvertArraryToDataTable(
				objFundTypesDetailArray , typeof(FundTypesDetail));

			ddlFundType.DataSource = MyDataTable;
			ddlFundType.DataValueField = "nFundTypeID";
			ddlFundType.DataTextField = "sFundTypeName";
			ddlFundType.DataBind();
		}


		/// <summary>
		/// Lists the company's projects; this must run before InitArea and InitPeriod, which filter
		/// on the project selected here.
		/// </summary>
		private void InitProject()
		{
			string[] FieldNames = new string[2] { "nProjectID", "sProjectName" };
			string[] ConditionFields = new string[1] { "nCompanyID" };
			string[] Conditions = new string[1] { "=" + int.Parse(txtID.Text) };
			RealtyProjectsDB objRealtyProjectsDB = new RealtyProjectsDB();
			RealtyProjectsDetail[] objRealtyProjectsDetailArray = objRealtyProjectsDB.GetRealtyProjectsInfo(FieldNames, ConditionFields, Conditions);
			DataTable MyDataTable = ArraryToDataTable.rConvertArraryToDataTable(objRealtyProjectsDetailArray, typeof(RealtyProjectsDetail));
		
			ddlProjectID.DataSource = MyDataTable;
			ddlProjectID.DataValueField = "nProjectID";
			ddlProjectID.DataTextField = "sProjectName";
			ddlProjectID.DataBind();
		}
        
		private void InitArea()
		{
			string[] FieldNames = new string[2] { "nRegionID", "sRegionName" };
			string[] ConditionFields = new string[1] { "nProjectID" };
			string[] Conditions;
			// After a DataBind that produced items, a DropDownList reports index 0 as selected, so
			// the first project is used; with no projects, "= -1" is sent in place of a project
			// ID.
			if (ddlProjectID.SelectedIndex > -1)
				Conditions = new string[1] { "=" + ddlProjectID.SelectedItem.Value };
			else
				Conditions = new string[1] { "= -1" };
			BuildingRegionsDB objBuildingRegionsDB = new BuildingRegionsDB();
			BuildingRegionsDetail[] objBuildingRegionsDetailArray = objBuildingRegionsDB.GetBuildingRegionsInfo(FieldNames, ConditionFields, Conditions);
			DataTable MyDataTable = ArraryToDataTable.rConvertArraryToDataTable(objBuildingRegionsDetailArray, typeof(BuildingRegionsDetail));

			ddlAreaID.DataSource = MyDataTable;
			ddlAreaID.DataValueField = "nRegionID";
			ddlAreaID.DataTextField = "sRegionName";
			ddlAreaID.DataBind();
		}
		
		/// <summary>
		/// Periods are filtered by project, so ddlProjectID must be filled before this runs.
		/// </summary>
		private void InitPeriod()
		{
			string[] FieldNames = new string[2] { "nID", "sPeriodName" };
			string[] ConditionFields = new string[1] { "nProjectID" };
			string[] Conditions;
			if (ddlProjectID.SelectedIndex > -1)
				Conditions = new string[1] { "=" + ddlProjectID.SelectedItem.Value };
			else
				Conditions = new string[1] { "= -1" };
			ProjectPeriodsDB objProjectPeriodsDB = new ProjectPeriodsDB();
			ProjectPeriodsDetail[] objProjectPeriodsDetailArray = objProjectPeriodsDB.GetProjectPeriodsInfo(FieldNames, ConditionFields, Conditions);
			DataTable MyDataTable = ArraryToDataTable.rConvertArraryToDataTable(objProjectPeriodsDetailArray, typeof(ProjectPeriodsDetail));

			ddlPeriodID.DataSource = MyDataTable;
			ddlPeriodID.DataValueField = "nID";
			ddlPeriodID.DataTextField = "sPeriodName";
			ddlPeriodID.DataBind();
		}
        
		/// <summary>
		/// Buildings are filtered by the selected area, so InitArea must run before this.
		/// </summary>
		private void InitFloor()
		{
			string[] FieldNames = new string[2] { "nBuildingID", "sBuildingName" };
			string[] ConditionFields = new string[1] { "nRegionID" };
			string[] Conditions;
			if (ddlAreaID.SelectedIndex > -1)
				Conditions = new string[1] { "=" + ddlAreaID.SelectedItem.Value };
			else
				Conditions = new string[1] { "= -1" };
			BuildingsDB objBuildingsDB = new BuildingsDB();
			BuildingsDetail[] objBuildingsDetailArray = objBuildingsDB.GetBuildingsInfo(FieldNames, ConditionFields, Conditions);
			DataTable MyDataTable = ArraryToDataTable.rConvertArraryToDataTable(objBuildingsDetailArray, typeof(BuildingsDetail));

			ddlFloor.DataSource = MyDataTable;
			ddlFloor.DataValueField = "nBuildingID";
			ddlFloor.DataTextField = "sBuildingName";
			ddlFloor.DataBind();
		}       
		/// <summary>
		/// Loads every mapping row of the given company into the grid, returning 0 when the lookup
		/// returned data and -1 when it returned null.
		/// </summary>
		private int dgdFundType2AccSubjectSetBind(int nCompanyID)
		{
			int iOutResult;
 			string[] strSelectFiles= new string[1]{"*"};
			string[] strWhereFields= new string[1]{"nCompanyID"};
			string[] strWhereValues= new string[1]{"="+nCompanyID};
			// Trace entries are written before and after the query; the second call also passes
			// the returned array and its type.
			TraceDebug.nWriteLog(0,"财务设置","FundType2AccSubjectSetSetting/dgdFundType2AccSubjectSetBind"+txtID.Text);
			FundType2AccSubjectDB objFundType2AccSubjectDB=new FundType2AccSubjectDB();
			
				FundType2AccSubjectDetail[] ObjFundType2AccSubjectDetail= objFundType2AccSubjectDB.GetFundType2AccSubjectInfo(strSelectFiles,strWhereFields,strWhereValues);
			TraceDebug.nWriteLog(0,"财务设置","FundType2AccSubjectSetSetting/dgdFundType2AccSubjectSetBind 取到数据",ObjFundType2AccSubjectDetail,typeof(FundType2AccSubjectDetail));
			DataTable MyDataTable = ArraryToDataTable.rConvertArraryToDataTable(ObjFundType2AccSubjectDetail
				, typeof(FundType2AccSubjectDetail));

			if(ObjFundType2AccSubjectDetail!=null)
			{
				dgdFundType2AccSubjectSet.AllowPaging = true;
				
				int rowcount = MyDataTable.Rows.Count; 
                
				int pageall;
				int PageSize = dgdFundType2AccSubjectSet.PageSize;
				// The page count rounds up: 25 rows with PageSize 10 gives 25 % 10 = 5, so 25 / 10
				// + 1 = 3 pages.
				if (rowcount % PageSize == 0)
					pageall = rowcount / PageSize ;
				else
					pageall = rowcount / PageSize + 1 ;

				// A page index past the last page, for example 3 when only 3 pages remain after a
				// delete, is reset to 0, because DataGrid refuses to bind with an out-of-range
				// page index while paging is on.
				if ( pageall <= dgdFundType2AccSubjectSet.CurrentPageIndex || dgdFundType2AccSubjectSet.CurrentPageIndex<0)
					dgdFundType2AccSubjectSet.CurrentPageIndex = 0;
            
				if ( dgdFundType2AccSubjectSet.SelectedIndex==-1 || 
					dgdFundType2AccSubjectSet.SelectedIndex >= rowcount )
					dgdFundType2AccSubjectSet.SelectedIndex = 0;
				dgdFundType2AccSubjectSet.SelectedIndex = 0;
				iOutResult = 0;
			}
			else
			{
				MyDataTable.Clear();
				dgdFundType2AccSubjectSet.AllowPaging = false;
				iOutResult = -1;
			}

			// The numeric nisBalance column is replaced by one of two display labels: 0 gets the
			// first label, any other value the second. InitData later compares cell 3 with the
			// first label to pick the radio button, so the two copies of that string must stay
			// identical.
			foreach(DataRow row1 in MyDataTable.Rows)
			{
				row1.BeginEdit();
				if (row1["nisBalance"].ToString()=="0")
					row1["nisBalance"] = "结算前";
				else 
					row1["nisBalance"] = "结算后";
				row1.EndEdit();
			}   

			dgdFundType2AccSubjectSet.DataSource = MyDataTable;
			dgdFundType2AccSubjectSet.DataBind();
			// After every bind, the edit drop-downs are disabled and refilled from the selected
			// row.
			LockUC(false);
			InitData();
			return iOutResult;
		}
        
		/// <summary>
		/// Enables editing and moves the drop-downs to their first items; nothing is written until
		/// Save is clicked.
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
		/// Acts on the mode stored in txtState; any other value, including the empty one set on
		/// load, makes Save do nothing.
		/// </summary>
		private void SaveRecord()
		{
			if(txtState.Text == "new")
				InsertRecord();
			else if(txtState.Text == "update")
				UpdateRecord();
		}

		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DeleteRecord();
		}
		/// <summary>
		/// Enables editing with the selected row's values preloaded; the row's ID is read again
		/// from the grid when Save runs.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LockUC(true);
			InitData();
			txtState.Text = "update";
		}
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
		}
		/// <summary>
		/// Passing true enables the fund type and subject drop-downs for editing and false disables
		/// them; the radio list is left as it is.
		/// </summary>
		private void LockUC(bool bLock)
		{
			ddlAccSubject.Enabled = bLock;
			ddlFundType.Enabled = bLock;
		}

		/// <summary>
		/// Picks the first fund type and the first subject as defaults for a new mapping.
		/// </summary>
		private void NewRecord()
		{
			ddlAccSubject.SelectedIndex = 0;
			ddlFundType.SelectedIndex = 0;
		}

		/// <summary>
		/// Selects the first item whose value equals sID; an empty sID or no match leaves the
		/// current selection unchanged.
		/// </summary>
		private void ddlSeleted(DropDownList objddl,string sID)
		{
			if (sID!="")
			{
				for ( int i=0; i<objddl.Items.Count; i++ )
				{
					if (sID==objddl.Items[i].Value.ToString())
					{
						objddl.SelectedIndex = i;
						break;
					}
				}
			}
		}
        
		/// <summary>
		/// Copies the selected grid row into the edit controls: cell 1 holds the fund type ID, cell
		/// 2 the subject ID and cell 3 the balance label. An empty grid leaves the controls as they
		/// are.
		/// </summary>
		private void InitData()
		{
			if (dgdFundType2AccSubjectSet.Items.Count >0 ) 
			{
				ddlSeleted(ddlFundType, dgdFundType2AccSubjectSet.SelectedItem.Cells[1].Text);
				ddlSeleted(ddlAccSubject, dgdFundType2AccSubjectSet.SelectedItem.Cells[2].Text);
				// Compares cell 3 with the first label written by the bind loop; radio index 0
				// stands for balance value 0.
				if (dgdFundType2AccSubjectSet.SelectedItem.Cells[3].Text=="结算前")
					rbtIsBanlace.SelectedIndex = 0;
				else
					rbtIsBanlace.SelectedIndex = 1;
			}
		}

		/// <summary>
		/// Builds a mapping from the page controls and passes it to nInsertFundT2A only when the
		/// validators pass; a non-negative result counts as success and rebinds the grid.
		/// </summary>
		private void InsertRecord()
		{
			if (Page.IsValid)
			{
				try
				{
                        
					FundType2AccSubjectDetail objFundType2AccSubjectDetail = new FundType2AccSubjectDetail();        
					objFundType2AccSubjectDetail.nCompanyID = int.Parse(txtID.Text);
					objFundType2AccSubjectDetail.nFundTypeID = int.Parse(ddlFundType.SelectedItem.Value);
					objFundType2AccSubjectDetail.nSubjectID = int.Parse(ddlAccSubject.SelectedItem.Value);
					objFundType2AccSubjectDetail.nUserID = 1;
					// The radio items' values are parsed as integers, so they must stay numeric.
					objFundType2AccSubjectDetail.nisBalance = int.Parse(rbtIsBanlace.SelectedItem.Value);
		
					TraceDebug.nWriteLog(0,"财务设置","InsRecord()");
					OperatorDetail eOperatorDetail = new OperatorDetail();
					FinancialInterfaceSettingMng objFinancialInterfaceSettingMng = new FinancialInterfaceSettingMng();
                        
					int nOprResult = objFinancialInterfaceSettingMng.nInsertFundT2A(objFundType2AccSubjectDetail,eOperatorDetail);
					TraceDebug.nWriteLog(0,"财务设置","FundType2AccSubjectSet/InsRecord()",objFundType2AccSubjectDetail,typeof(FundType2AccSubjectDetail));
					if(nOprResult >=0) 
						dgdFundType2AccSubjectSetBind(int.Parse(txtID.Text));
					else
					{
						ErrorInformationsDB objErrorInformationsDB=new ErrorInformationsDB();
						// A failing result code is looked up in the error information table, and
						// its description is shown in a browser alert written into the response.
						ErrorInformationsDetail objErrorInformationsDetail=objErrorInformationsDB.GetErrorInformationsInfo(nOprResult);

						string sqlerr = "<script language= javascript>alert('操作数据库错误：" + objErrorInformationsDetail.sErrorDescription+ "');</script>";
						Response.Write(sqlerr);
					}
				}
				catch
				{
					// Any exception, such as a parse failure or a missing selected item, ends in
					// this generic alert, and the grid is not rebound.
					string sqlerr = "<script language= javascript>alert('操作数据库错误！--新增错误');</script>";
					Response.Write(sqlerr);
				}
			}
		}
        
		/// <summary>
		/// Reloads the stored mapping by the ID in cell 4 of the selected grid row, overwrites its
		/// editable fields and saves it; unlike insert, only a result of exactly 0 counts as
		/// success.
		/// </summary>
		public void UpdateRecord()
		{
			if (Page.IsValid)
			{

				try
				{
					FundType2AccSubjectDB objFundType2AccSubjectDB=new FundType2AccSubjectDB();
					// Cell 4 must hold the mapping's record ID; DeleteRecord reads the same cell.
					FundType2AccSubjectDetail objFundType2AccSubjectDetail=objFundType2AccSubjectDB.GetFundType2AccSubjectInfo
						(	int.Parse(dgdFundType2AccSubjectSet.SelectedItem.Cells[4].Text));
					objFundType2AccSubjectDetail.nCompanyID = int.Parse(txtID.Text);
					objFundType2AccSubjectDetail.nFundTypeID = int.Parse(ddlFundType.SelectedItem.Value);
					objFundType2AccSubjectDetail.nSubjectID = int.Parse(ddlAccSubject.SelectedItem.Value);
					objFundType2AccSubjectDetail.nisBalance = int.Parse(rbtIsBanlace.SelectedItem.Value);
					
					TraceDebug.nWriteLog(0,"财务设置","FundType2AccSubjectSet/UpdateRecord()");
					OperatorDetail eOperatorDetail = new OperatorDetail();
					FinancialInterfaceSettingMng objFinancialInterfaceSettingMng = new FinancialInterfaceSettingMng();
                        
					int nOprResult = objFinancialInterfaceSettingMng.nUpdateFundT2A(objFundType2AccSubjectDetail,eOperatorDetail);
					TraceDebug.nWriteLog(0,"财务设置","FundType2AccSubjectSet/UpdateRecord()",objFundType2AccSubjectDetail,typeof(FundType2AccSubjectDetail));
					if(nOprResult == 0) 
						dgdFundType2AccSubjectSetBind(int.Parse(txtID.Text));
					else
					{
						ErrorInformationsDB objErrorInformationsDB=new ErrorInformationsDB();
						ErrorInformationsDetail objErrorInformationsDetail=objErrorInformationsDB.GetErrorInformationsInfo(nOprResult);

						string sqlerr = "<script language= javascript>alert('操作数据库错误：" + objErrorInformationsDetail.sErrorDescription+ "');</script>";
						Response.Write(sqlerr);
					}
				}
				catch
				{
					string sqlerr = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
					Response.Write(sqlerr);

				}
			}

		}

		/// <summary>
		/// Deletes the mapping whose ID is in cell 4 of the selected grid row, without running
		/// validation; a result of 0 means success and rebinds the grid.
		/// </summary>
		private void DeleteRecord()
		{
			TraceDebug.nWriteLog(0,"财务设置","FundType2AccSubjectSet/DeleteRecord()");	
			OperatorDetail eOperatorDetail = new OperatorDetail();
			FinancialInterfaceSettingMng objFinancialInterfaceSettingMng = new FinancialInterfaceSettingMng();
			try
			{
				int nID = int.Parse(dgdFundType2AccSubjectSet.SelectedItem.Cells[4].Text);
				int nOprResult = objFinancialInterfaceSettingMng.nDeleteFundT2A(nID, eOperatorDetail);
				TraceDebug.nWriteLog(0,"财务设置","FundType2AccSubjectSet/DeleteRecord() 执行完成");
				
				if (nOprResult == 0) 
					dgdFundType2AccSubjectSetBind(int.Parse(txtID.Text));
				else
				{
					ErrorInformationsDB objErrorInformationsDB=new ErrorInformationsDB();
					ErrorInformationsDetail objErrorInformationsDetail=objErrorInformationsDB.GetErrorInformationsInfo(nOprResult);

					string sqlerr = "<script language= javascript>alert('操作数据库错误：" + objErrorInformationsDetail.sErrorDescription+ "');</script>";
					Response.Write(sqlerr);
				}
			}
			catch
			{
				string sqlerr = "<script language= javascript>alert('操作数据库错误！--删除错误');</script>";
				Response.Write(sqlerr);

			}
		}

		/// <summary>
		/// Selecting a row shows its values but keeps the edit drop-downs disabled until Insert or
		/// Update is clicked.
		/// </summary>
		private void dgdFundType2AccSubjectSet_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitData();
			LockUC(false);
		}

		/// <summary>
		/// The new page index is stored before rebinding, because the bind checks it against the
		/// page count and resets the selection to the first row.
		/// </summary>
		private void dgdFundType2AccSubjectSet_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			dgdFundType2AccSubjectSet.CurrentPageIndex = e.NewPageIndex;
			dgdFundType2AccSubjectSetBind(int.Parse(txtID.Text));
			if(dgdFundType2AccSubjectSet.SelectedItem.Cells[0].Text != null) ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
		}

		/// <summary>
		/// Rebuilds the cascading lists for the new allot type. All lists are enabled and cleared,
		/// those the type does not use are disabled again, and the needed ones are filled parent
		/// first. For example, type 5 fills project, area, period and floor in that order, since
		/// area and period read the project selection and floor reads the area selection.
		/// </summary>
		private void ddlAllotTypeID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlProjectID.Enabled = true;
			ddlAreaID.Enabled = true;
			ddlPeriodID.Enabled = true;
			ddlFloor.Enabled = true;
			ddlProjectID.Items.Clear();
			ddlAreaID.Items.Clear();
			ddlPeriodID.Items.Clear();
			ddlFloor.Items.Clear();
			ddlAccSubject.Items.Clear();	
			switch (int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 1:
					ddlProjectID.Enabled = false ;
					ddlAreaID.Enabled = false ;
					ddlPeriodID.Enabled = false ;
					ddlFloor.Enabled = false ;
					break;

				case 2:
					ddlAreaID.Enabled = false ;
					ddlPeriodID.Enabled = false ;
					ddlFloor.Enabled = false ;
					InitProject();
					break;

				case 3:
					ddlPeriodID.Enabled = false ;
					ddlFloor.Enabled = false ;
					InitProject();
					InitArea();
					break;

				case 4:
					ddlFloor.Enabled = false ;
					InitProject();
					InitPeriod();
					break;

				case 5:
					InitProject();
					InitArea();
					InitPeriod();
					InitFloor();
					break;
				default:
					ddlProjectID.Enabled = false ;
					ddlAreaID.Enabled = false ;
					ddlPeriodID.Enabled = false ;
					ddlFloor.Enabled = false ;
					break;
			}
			// Subjects are refreshed last because GetAccountID depends on the entity lists just
			// rebuilt.
			initSubject();
		}

		/// <summary>
		/// Refills only the lists below the project that the current allot type uses, then the
		/// subjects; type 2 needs only the subject refresh.
		/// </summary>
		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 2 :
					break;

				case 3:
					ddlAreaID.Items.Clear();
					InitArea();
					break;

				case 4:
					ddlPeriodID.Items.Clear(); 
					ddlAreaID.Items.Clear();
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
			ddlAccSubject.Items.Clear();
			initSubject();
					
		}

		/// <summary>
		/// Only allot type 5 uses a list below the area, so the floor list is rebuilt only in that
		/// case.
		/// </summary>
		private void ddlAreaID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 2 :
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
			ddlAccSubject.Items.Clear();
			initSubject();
		}

		/// <summary>
		/// Period has no dependent list; a new selection changes only the allot entity and
		/// therefore the subject list.
		/// </summary>
		private void ddlPeriodID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlAccSubject.Items.Clear();
			initSubject();
		}

		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlAccSubject.Items.Clear();
			initSubject();
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the drop-down, grid and Load handlers; Page_Load is attached
		/// only there, so without this call the page would never initialise its controls.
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
			this.ddlAllotTypeID.SelectedIndexChanged += new System.EventHandler(this.ddlAllotTypeID_SelectedIndexChanged);
			this.ddlProjectID.SelectedIndexChanged += new System.EventHandler(this.ddlProjectID_SelectedIndexChanged);
			this.ddlAreaID.SelectedIndexChanged += new System.EventHandler(this.ddlAreaID_SelectedIndexChanged);
			this.ddlPeriodID.SelectedIndexChanged += new System.EventHandler(this.ddlPeriodID_SelectedIndexChanged);
			this.ddlFloor.SelectedIndexChanged += new System.EventHandler(this.ddlFloor_SelectedIndexChanged);
			this.dgdFundType2AccSubjectSet.SelectedIndexChanged += new System.EventHandler(this.dgdFundType2AccSubjectSet_SelectedIndexChanged);
			this.dgdFundType2AccSubjectSet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdFundType2AccSubjectSet_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
