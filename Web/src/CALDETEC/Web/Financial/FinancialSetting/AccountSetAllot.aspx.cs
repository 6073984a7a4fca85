/*
 * Manages which financial account sets are allotted to a target: the current company, or one of
 * its projects, regions, periods or buildings. An allotment-type list (values 1 to 5) decides
 * which cascading dropdowns are enabled and filled. The company id is resolved on first load, and
 * every list lookup and the grid filter are built from it and from the selected dropdown values.
 * Grid binding is the hub that every type or target change, insert, update, delete and status
 * toggle ends in: it reloads the matching rows, turns codes into labels and copies the selected
 * row back into the account-set list. txtState carries the edit mode across postbacks so Save
 * knows whether to insert or update.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.Financial.FinancialSetting
{
	/// <summary>
	/// AccountSetAllot 的摘要说明。
	/// </summary>
	public class AccountSetAllot : PageBase
	{
		/// <summary>
		/// Holds the company id across postbacks; the list queries, and the entity id for type 1,
		/// are read from its text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		/// <summary>
		/// Edit mode: "new" after Insert, "update" after Update, and empty after first load;
		/// SaveRecord acts only on the first two.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.DataGrid dgdAccountSetAllot;
		protected System.Web.UI.WebControls.DropDownList ddlAccountID;
		protected System.Web.UI.WebControls.Label lblBamkName;
		protected System.Web.UI.WebControls.Label lblCompany;
		/// <summary>
		/// Cast to Include.UCButtonList to reach its image buttons; the cast throws if the control
		/// is of another type.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;
		/// <summary>
		/// Its caption doubles as state: btnActive_Click reads it to choose between activating and
		/// deactivating the selected row.
		/// </summary>
		protected System.Web.UI.WebControls.Button btnActive;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqv;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
		protected System.Web.UI.WebControls.DropDownList ddlAreaID;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList ddlAllotTypeID;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
	
		/// <summary>
		/// The button handlers are attached on every request, postbacks included, because
		/// dynamically added handlers are not kept between requests and the click events fire after
		/// Load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			((Include.UCButtonList)myUCButtonList).ibtInsert.Click +=new ImageClickEventHandler(ibtInsert_Click);
			((Include.UCButtonList)myUCButtonList).ibtSave.Click +=new ImageClickEventHandler(ibtSave_Click);
			((Include.UCButtonList)myUCButtonList).ibtDelete.Click +=new ImageClickEventHandler(ibtDelete_Click);
			((Include.UCButtonList)myUCButtonList).ibtCancel.Click +=new ImageClickEventHandler(ibtCancel_Click);
			((Include.UCButtonList)myUCButtonList).ibtUpdate.Click +=new ImageClickEventHandler(ibtUpdate_Click);
			
			// First-load setup only; on postback the lists and the grid keep their contents
			// through view state.
			if (!Page.IsPostBack)
			{		
				// Company id precedence is default 1, then the request parameter, then the session
				// value; for example, parameter 7 with session 3 gives 3.
				txtID.Text = "1";
				if (Request.Params["nCompanyID"] != null)
					txtID.Text = Request.Params["nCompanyID"].ToString();

				if (Session["nCompanyID"] != null)
					txtID.Text = Session["nCompanyID"].ToString();

				CompaniesDB da = new CompaniesDB() ;
				// int.Parse throws here if the resolved id is not numeric, because this path has
				// no try block.
				CompaniesDetail di = da.GetCompaniesInfo(int.Parse(txtID.Text));
				lblCompany.Text = di.sCompanyName;
				// Order matters: the type list must be bound before grid binding reads its
				// selection, and the account-set list must be filled so InitData can select the
				// grid row's account set in it.
				InitAllotType();
				LockUC(false);
				FullData();
				dgdAccountSetAllotBind();
				txtState.Text = "";

				//defalut setting
				ddlProjectID.Enabled=false;
				// The dependent lists start both disabled and empty; they are filled only when the
				// type selection changes.
				ddlAreaID.Enabled = false;
				ddlPeriodID.Enabled = false;
				ddlFloor.Enabled = false;
			}

		}
		/// <summary>
		/// Normalizes a value to an integer string for condition text; for example, " 42" gives
		/// "42", while "abc" or null gives "-1".
		/// </summary>
		private static string ToSqlInt(string sValue)
		{
			try
			{
				return int.Parse(sValue).ToString();
			}
			catch
			{
				return "-1";
			}
		}
		private void InitAllotType()
		{
			// The lookups take parallel arrays: the fields to return, the condition columns, and
			// the condition text with its operator included; sCondition[i] pairs with nValue[i].
			string[] sField = new string[]{"nID" ,"sParameterValue"};
			string[] sCondition = new string[]{"sParameterName"};
			string[] nValue = new string[]{ "='AllotTypeID'"};

			RunTimeParameterDB  par = new RunTimeParameterDB() ;
			RunTimeParameterDetail[]  parList = par.GetRunTimeParameterInfo(sField , sCondition  , nValue);

			DataTable  dtCountries = ArraryToDataTable.rConvertArraryToDataTable (parList, typeof(RunTimeParameterDetail) );

			// The parameter's nID is the value that GetAllotEntity and the cascade handlers parse
			// and switch on, expecting 1 to 5.
			ddlAllotTypeID.DataSource = dtCountries ;
			ddlAllotTypeID.DataValueField = "nID";
			ddlAllotTypeID.DataTextField = "sParameterValue";
			ddlAllotTypeID.DataBind();
		}
		/// <summary>
		/// Fills the account-set list with the company's account sets whose status is 1.
		/// </summary>
		private void FullData()
		{	
			string[] sField = new string[]{"nAccountSetID", "sAccountSetName" };
			string[] sCondition = new string[]{"nCompanyID", "nAccountSetStatus"};
			string[] nValue = new string[]{"=" + ToSqlInt(txtID.Text), "= 1"};

			AccountSetsDB  aad = new AccountSetsDB() ;
			AccountSetsDetail[]  aaList = aad.GetAccountSetsInfo(sField , sCondition  , nValue);

			DataTable  dtCountries = ArraryToDataTable.rConvertArraryToDataTable (aaList, typeof(AccountSetsDetail) );

			ddlAccountID.DataSource = dtCountries ;
			ddlAccountID.DataValueField = "nAccountSetID";
			ddlAccountID.DataTextField = "sAccountSetName";
			ddlAccountID.DataBind();
		}
		/// <summary>
		/// Lists the current company's projects; their selection feeds the region and period
		/// lookups.
		/// </summary>
		private void InitProject()
		{
			string[] sField = new string[]{"nProjectID" ,"sProjectName"};
			string[] sCondition = new string[]{"nCompanyID"};
			string[] nValue = new string[]{ "=" + ToSqlInt(txtID.Text)};

			RealtyProjectsDB  pro = new RealtyProjectsDB() ;
			RealtyProjectsDetail[]  proList = pro.GetRealtyProjectsInfo(sField , sCondition  , nValue);

			DataTable  dtCountries = ArraryToDataTable.rConvertArraryToDataTable (proList, typeof(RealtyProjectsDetail) );
			ddlProjectID.DataSource = dtCountries ;
			ddlProjectID.DataValueField = "nProjectID";
			ddlProjectID.DataTextField = "sProjectName";
			ddlProjectID.DataBind();
		}
		private void InitArea()
		{
			string[] sField = new string[]{"nRegionID" ,"sRegionName"};
			string[] sCondition = new string[]{"nProjectID"};
			string[] nValue = null;
			
			// With no project selected, "= -1" is passed instead of reading SelectedItem, which
			// would be null.
			if(ddlProjectID.SelectedIndex>-1)
				nValue = new string[]{ "=" + ToSqlInt(ddlProjectID.SelectedItem.Value)};
			else
				nValue = new string[]{ "= -1"};

			BuildingRegionsDB  brd = new BuildingRegionsDB() ;
			BuildingRegionsDetail[]  brList = brd.GetBuildingRegionsInfo(sField , sCondition  , nValue);

			DataTable  dtCountries = ArraryToDataTable.rConvertArraryToDataTable (brList, typeof(BuildingRegionsDetail) );
			ddlAreaID.DataSource = dtCountries ;
			ddlAreaID.DataValueField = "nRegionID";
			ddlAreaID.DataTextField = "sRegionName";
			ddlAreaID.DataBind();
		}
		private void InitPeriod()
		{
			string[] sField = new string[]{"nID" ,"sPeriodName"};
			string[] sCondition = new string[]{"nProjectID"};
			string[] nValue = null;
			
			if(ddlProjectID.SelectedIndex>-1)
				nValue = new string[]{ "=" + ToSqlInt(ddlProjectID.SelectedItem.Value)};
			else
				nValue = new string[]{ "= -1"};

			ProjectPeriodsDB  pro = new ProjectPeriodsDB() ;
			ProjectPeriodsDetail[]  proList = pro.GetProjectPeriodsInfo(sField , sCondition  , nValue);

			DataTable  dtCountries = ArraryToDataTable.rConvertArraryToDataTable (proList, typeof(ProjectPeriodsDetail) );
			ddlPeriodID.DataSource = dtCountries ;
			ddlPeriodID.DataValueField = "nID";
			ddlPeriodID.DataTextField = "sPeriodName";
			ddlPeriodID.DataBind();
		}
		/// <summary>
		/// Depends on the region selection, so callers run InitArea before it.
		/// </summary>
		private void InitFloor()
		{
			string[] sField = new string[]{"nBuildingID" ,"sBuildingName"};
			string[] sCondition = new string[]{"nRegionID"};
			string[] nValue = null;
			
			if(ddlAreaID.SelectedIndex>-1)
				nValue = new string[]{ "=" + ToSqlInt(ddlAreaID.SelectedItem.Value)};
			else
				nValue = new string[]{ "= -1"};

			BuildingsDB  bui = new BuildingsDB() ;
			BuildingsDetail[]  buiList = bui.GetBuildingsInfo(sField, sCondition, nValue);

			DataTable  dtCountries = ArraryToDataTable.rConvertArraryToDataTable (buiList, typeof(BuildingsDetail) );
			ddlFloor.DataSource = dtCountries ;
			ddlFloor.DataValueField = "nBuildingID";
			ddlFloor.DataTextField = "sBuildingName";
			ddlFloor.DataBind();
		}
        
		/// <summary>
		/// Returns 0 when the lookup yields an array and -1 when it yields null; the shown callers
		/// ignore the value. It also relocks the account-set list and reloads it from the selected
		/// row.
		/// </summary>
		private int dgdAccountSetAllotBind()
		{
			int nReturn = 0;
			string[] sField=new string[]{"*"};
			string[] sCondition = new string[]{"nAllotEntityID", "nAllotTypeID"};
			// The filter uses GetAllotEntity, so the lists for the current type must already be
			// filled; an empty list yields entity 0.
			string[] nValue = new string[]{"=" + GetAllotEntity().ToString(), "=" + ToSqlInt(ddlAllotTypeID.SelectedItem.Value)};

			TraceDebug.nWriteLog(			
				TraceDebug.TDLevel.TRACE,			
				"财务设置",			
				"AccountSetAllot/dgdBind");
			
			AccountSetAllotDB aaDB=new AccountSetAllotDB();
						
			AccountSetAllotDetail[] asaa=	aaDB.GetAccountSetAllotInfo(sField,sCondition,nValue);
			
			TraceDebug.nWriteLog(
				TraceDebug.TDLevel.TRACE,			
				"财务设置",			
				"AccountSetAllot/dgdBind",
				asaa ,
				typeof(AccountSetAllotDetail)
			);
			
			
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable( asaa ,typeof(AccountSetAllotDetail));
			
			if(asaa != null )
			{
				dgdAccountSetAllot.AllowPaging = true;
				int all=	dt.Rows.Count;
				bool eof=!(all==0);
				
				// Ceiling page count: 23 rows with PageSize 10 gives 23/10 = 2, plus 1 for the
				// remainder 3, so topage = 3.
				int toclac=dgdAccountSetAllot.PageSize;
				int topage;
				if(all%toclac==0)
					topage=all/toclac;
				else
					topage=(all/toclac)+1;
				// Keeps the page index in range after rows disappear or the filter changes, since
				// a DataGrid with paging throws when CurrentPageIndex is not below the page count.
				if(topage <= dgdAccountSetAllot.CurrentPageIndex ||
					dgdAccountSetAllot.CurrentPageIndex<0)
					dgdAccountSetAllot.CurrentPageIndex=0;
				if(dgdAccountSetAllot.SelectedIndex==-1 ||
					dgdAccountSetAllot.SelectedIndex>=all)
					dgdAccountSetAllot.SelectedIndex=0;
				
				dgdAccountSetAllot.SelectedIndex =0;
				nReturn = 0;
			}
			else
			{
				dt.Clear();
				dgdAccountSetAllot.AllowPaging = false;
				nReturn = -1;
			}

			// Status and type columns are overwritten in place with display labels, so the grid
			// shows labels rather than codes, and InitData compares cell 4 with the invalid label
			// rather than 0.
			foreach (DataRow row in dt.Rows) 
			{
				row.BeginEdit();
				if ( row ["nAllotStatus"].ToString() == "0")
					row ["nAllotStatus"] = "无效";
				else
					row ["nAllotStatus"] = "有效";
				row.EndEdit();
			}
			foreach (DataRow row in dt.Rows) 
			{
				row.BeginEdit();
				// Type codes outside 1 to 5 are shown as stored.
				switch ( row["nAllotTypeID"].ToString() )
				{
					case "1":
						row ["nAllotTypeID"] =  "分配到公司";
						break;
					case "2":
						row ["nAllotTypeID"] =  "分配到项目";
						break;
					case "3":
						row ["nAllotTypeID"] =  "分配到小区";
						break;
					case "4":
						row ["nAllotTypeID"] =  "分配到期";
						break;
					case "5":
						row ["nAllotTypeID"] =  "分配到楼栋";
						break;
				}
				row.EndEdit();
			}
			dgdAccountSetAllot.DataSource = dt;
			dgdAccountSetAllot.DataBind(); 
			LockUC(false);
			// Must follow DataBind, because InitData reads the newly bound selected item.
			InitData();
			return nReturn;
		}
    
		// ---------- 增删改查
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Unlocks the account-set list and picks its first entry; state "new" makes Save
			// insert.
			LockUC(true);
			NewRecord();
			txtState.Text = "new";
		}
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveRecord();
		}
		private void SaveRecord()
		{
			// Any other state, including the empty one set on first load, makes Save do nothing.
			if ( txtState.Text == "new" )
				InsertRecord();
			else if ( txtState.Text == "update" )
				UpdateRecord();
		}
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DeleteRecord();
		}
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinding relocks the list and restores the selected row's account set, discarding
			// any unsaved choice; txtState is left unchanged.
			dgdAccountSetAllotBind();
		}
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Unlocks the list and loads the selected row's stored account set, so editing starts
			// from the saved value.
			LockUC(true);
			InitData();
			txtState.Text = "update";
		}
		/// <summary>
		/// The argument goes straight to Enabled, so LockUC(true) enables editing and LockUC(false)
		/// disables it.
		/// </summary>
		private void LockUC(bool bLock)
		{
			ddlAccountID.Enabled = bLock;
		}
		private void NewRecord()
		{

			ddlAccountID.SelectedIndex=0;
		}

		private void InitData()
		{
			// Guards against an empty grid, where SelectedItem would be null.
			if ( dgdAccountSetAllot.Items.Count>0 )
			{
				// Cell 1 is read as the account-set id and matched against the list values.
				ddlSeleted ( ddlAccountID , 
					dgdAccountSetAllot.SelectedItem.Cells[1].Text ) ;
				
				if(dgdAccountSetAllot.SelectedItem.Cells[4].Text=="无效")
					btnActive.Text="激活";
				else
					btnActive.Text="失效";

			}
		}
		/// <summary>
		/// Selects the first item whose value equals sID exactly; an empty sID or no match leaves
		/// the current selection unchanged.
		/// </summary>
		private void ddlSeleted ( DropDownList objddl , string sID )
		{
			if ( sID != "" )
				for ( int i = 0 ; i < objddl.Items.Count ; i++ )
					if ( sID == objddl.Items[i].Value.ToString() )
					{
						objddl.SelectedIndex = i ;
						break;
					}
		}

		// *********数据库操作***********
		private void InsertRecord()
		{
			// Nothing is saved when any validator on the page fails.
			if (Page.IsValid)
			{
				AccountSetAllotDetail info = new AccountSetAllotDetail();
				try
				{
					info.nAccountSetID  = int.Parse ( ddlAccountID.SelectedItem.Value);
					info.nAllotTypeID = int.Parse(ddlAllotTypeID.SelectedItem.Value);
					info.nAllotEntityID = GetAllotEntity();
					// New allotments always start with status 0, shown with the invalid label, and
					// must then be activated through btnActive.
					info.nAllotStatus = 0;


					TraceDebug.nWriteLog(			
						TraceDebug.TDLevel.TRACE,			
						"财务设置",			
						"AccountSetAllot/InsRecord()");
						
					OperatorDetail opInfo = new OperatorDetail();
					
					FinancialInterfaceSettingMng ac = new FinancialInterfaceSettingMng();
					int rtn = ac.nInsertAccountsetAllot (info,opInfo);
						
					TraceDebug.nWriteLog(
						TraceDebug.TDLevel.TRACE,			
						"财务设置",			
						"AccountSetAllot/InsRecord()",
						info,
						typeof(AccountSetAllotDetail) );
					// A non-negative return counts as success here, while update and delete
					// require exactly 0; a negative code is looked up as an error id.
					if (rtn >= 0)
						dgdAccountSetAllotBind();
					else
					{
						ErrorInformationsDB eDB=new ErrorInformationsDB();
						ErrorInformationsDetail errInfo = eDB.GetErrorInformationsInfo(rtn);
						string js = "<script language= javascript>alert('操作数据库错误：" + errInfo.sErrorDescription + "');</script>";
						// Response.Write emits the script ahead of the page markup, so the alert
						// shows when the returned page loads.
						Response.Write(js);
					}

				}
				catch 
				{
					// Any exception, including a parse failure or a null selected item, ends in
					// this generic alert and leaves the grid as it was.
					string js = "<script language= javascript>alert('操作数据库错误！--新增错误');</script>";
					Response.Write(js);
				}
			}
		}
		/// <summary>
		/// Maps the type to an entity id: type 1 uses the company id, and types 2 to 5 use the
		/// selected project, region, period or building. An empty list or an unknown type gives 0;
		/// for example, type 3 with region 12 selected gives 12.
		/// </summary>
		public int GetAllotEntity()
		{
			int nAllotEntityID = 0;
			
				
			switch(int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 1:
					nAllotEntityID = int.Parse(txtID.Text);
					break;
				case 2:
					if(ddlProjectID.SelectedIndex>-1)
						nAllotEntityID = int.Parse(ddlProjectID.SelectedItem.Value);
					break;
				case 3:
					if(ddlAreaID.SelectedIndex>-1)
						nAllotEntityID = int.Parse(ddlAreaID.SelectedItem.Value);
					break;
				case 4:
					if(ddlPeriodID.SelectedIndex>-1)
						nAllotEntityID = int.Parse(ddlPeriodID.SelectedItem.Value);
					break;
				case 5:
					if(ddlFloor.SelectedIndex>-1)
						nAllotEntityID = int.Parse(ddlFloor.SelectedItem.Value);
					break;
			}
			return nAllotEntityID;
		}

		public void UpdateRecord()
		{
			if (Page.IsValid)
			{     
				try
				{
					AccountSetAllotDB aaDB=new AccountSetAllotDB();
					// Cell 3 is read as the allotment row id. The stored record is fetched first,
					// so fields not set below, such as status, keep their saved values.
					AccountSetAllotDetail info = aaDB.GetAccountSetAllotInfo(int.Parse(dgdAccountSetAllot.SelectedItem.Cells[3].Text));
					info.nAccountSetID  = int.Parse ( ddlAccountID.SelectedItem.Value);
					info.nAllotTypeID = int.Parse(ddlAllotTypeID.SelectedItem.Value);
					info.nAllotEntityID = GetAllotEntity();
					
					TraceDebug.nWriteLog(			
						TraceDebug.TDLevel.TRACE,			
						"财务设置",			
						"AccountSetAllot/UpdateRecord()");
						
					OperatorDetail opInfo = new OperatorDetail();
					FinancialInterfaceSettingMng ac = new FinancialInterfaceSettingMng();
					int rtn = ac.nUpdateAccountsetAllot (info,opInfo);
						
					TraceDebug.nWriteLog(
						TraceDebug.TDLevel.TRACE,			
						"财务设置",			
						"AccountSetAllot/UpdateRecord()",
						info,
						typeof(AccountSetAllotDetail) );
					// Only a return of exactly 0 counts as success; any other code is looked up in
					// the error table.
					if (rtn == 0)
					{
						dgdAccountSetAllotBind();
					}
					else
					{
						ErrorInformationsDB eDB=new ErrorInformationsDB();
						ErrorInformationsDetail errInfo = eDB.GetErrorInformationsInfo(rtn);
						string js = "<script language= javascript>alert('操作数据库错误：" + errInfo.sErrorDescription + "');</script>";
						Response.Write(js);
					}

				}
				catch 
				{
					string js = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
					Response.Write(js);
				}
			}
		}
		private void DeleteRecord()
		{

			TraceDebug.nWriteLog(
				TraceDebug.TDLevel.TRACE,			
				"财务设置",			
				"AccountSetAllot/DeleteRecord()");
				
			OperatorDetail opInfo = new OperatorDetail();
			FinancialInterfaceSettingMng ac = new FinancialInterfaceSettingMng();

			try
			{
				// Uses the selected grid row's id from cell 3; on an empty grid SelectedItem is
				// null, and the catch shows the alert.
				int nID=int.Parse(dgdAccountSetAllot.SelectedItem.Cells[3].Text);
				int rtn = ac.nDeleteAccountsetAllot(nID,opInfo);
					
				if (rtn == 0)
					dgdAccountSetAllotBind();
				else
				{
					ErrorInformationsDB eDB=new ErrorInformationsDB();
					ErrorInformationsDetail errInfo = eDB.GetErrorInformationsInfo(rtn);
					string js = "<script language= javascript>alert('操作数据库错误：" + errInfo.sErrorDescription + "');</script>";
					Response.Write(js);
				}
			}
			catch
			{
				string js = "<script language= javascript>alert('操作数据库错误！--删除错误');</script>";
				Response.Write(js);
			}
		}
		//**** datagrid一些事件处理函数 ****
		private void dgdAccountSetAllot_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loads the newly selected row into the account-set list and keeps that list locked.
			InitData();
			LockUC(false);
		}

		private void dgdAccountSetAllot_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinding also moves the selection back to row 0 of the new page.
			dgdAccountSetAllot.CurrentPageIndex = e.NewPageIndex;
			dgdAccountSetAllotBind();
			if ( dgdAccountSetAllot.SelectedItem.Cells[0].Text != null )
				((Include.UCButtonList)myUCButtonList).ibtListRefresh();
		}
		//********************************

		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Refills, in dependency order, the lists below the project that the current type
			// uses; type 2 needs none.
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
			dgdAccountSetAllotBind();
		}

		private void ddlAreaID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only type 5 depends on the region, through its building list.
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
			dgdAccountSetAllotBind();
		}
	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent has already attached Page_Load to Load, which requires it to run
			// before the Load phase.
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
			this.dgdAccountSetAllot.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdAccountSetAllot_PageIndexChanged);
			this.dgdAccountSetAllot.SelectedIndexChanged += new System.EventHandler(this.dgdAccountSetAllot_SelectedIndexChanged);
			this.btnActive.Click += new System.EventHandler(this.btnActive_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ddlPeriodID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A period change only changes the entity filter, so the grid is rebound.
			dgdAccountSetAllotBind();
		}

		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A building change only changes the entity filter, so the grid is rebound.
			dgdAccountSetAllotBind();
		}

		private void ddlAllotTypeID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Enables and clears every dependent list, then disables those the type does not use.
			// It fills the rest top-down, because each lookup reads its parent's selection.
			ddlProjectID.Enabled=true;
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
					ddlProjectID.Enabled=false;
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
					InitProject();
					InitArea();
					InitPeriod();
					InitFloor();
					break;
			}
			dgdAccountSetAllotBind();
		}

		private void btnActive_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nstatus=0;
				// An "activate" caption sends status 1, and any other caption sends 0.
				if(btnActive.Text=="激活")
					nstatus=1;
				else
					nstatus=0;
				TraceDebug.nWriteLog(
					TraceDebug.TDLevel.TRACE,			
					"财务设置",			
					"AccountSetAllot/UpdateRecord()");
						
				OperatorDetail opInfo = new OperatorDetail();
				FinancialInterfaceSettingMng ac = new FinancialInterfaceSettingMng();
				int rtn = ac.nModifyAccountSetStatus ( int.Parse(dgdAccountSetAllot.SelectedItem.Cells[3].Text),nstatus,opInfo);
				if (rtn == 0)
				{
					dgdAccountSetAllotBind();
				}
				else
				{
					// Any non-zero return shows this single-active-set message, without looking up
					// an error description.
					string js = "<script language= javascript>alert('只能激活一个帐套！');</script>";
					Response.Write(js);
				}
			}
			catch 
			{
				string js = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
				Response.Write(js);
			}
		}

	}
}
