/*
 * Runs a web page for maintaining a company's bank accounts. Each account is tied to an allot type
 * and an entity: the company itself, or a project, area, period or floor chosen through cascading
 * dropdowns. On first load the page reads the company id, fills the lookup lists and binds the
 * grid. Later postbacks come from the button bar, the dropdowns or the grid. The hidden txtState
 * box carries the edit mode ("new" or "update") between the Insert/Update click and the Save
 * click. Every successful change re-runs dgdBankAccountBind, which reloads the grid, locks the
 * edit controls and copies the selected row back into them.
 */
using System;
using System.ComponentModel;
using System.Data;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.Common.Data; 
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.Financial.FinancialSetting
{
	public class BankAcountSetting : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddlBankAccount;
		protected System.Web.UI.WebControls.Label lblBankAccount;
		protected System.Web.UI.WebControls.DataGrid dgdBankAccount;
		/// <summary>
		/// Holds the edit mode between postbacks: "new" after Insert, "update" after Update, and
		/// empty after the first load; SaveRecord branches on this text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtState;
		/// <summary>
		/// Company id kept as text so it survives postbacks; every handler parses it back with
		/// int.Parse whenever the company id is needed.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.Label lblBamkName;
		protected System.Web.UI.WebControls.TextBox txtAccount;
		protected System.Web.UI.WebControls.Label lblPos;
		protected System.Web.UI.WebControls.TextBox txtPos;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlSubjectID;
		protected System.Web.UI.WebControls.DropDownList ddlAccountSet;
		protected System.Web.UI.WebControls.DropDownList ddlBankName;
		protected System.Web.UI.WebControls.DropDownList ddlCurrency;
		protected System.Web.UI.WebControls.DropDownList ddlSubjectItemID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvBankName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvCurrency;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
		protected System.Web.UI.WebControls.DropDownList ddlAreaID;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList ddlAllotTypeID;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvAccount;

		/// <summary>
		/// Button bar user control; it is cast to Include.UCButtonList to reach its image buttons
		/// and its ibtListRefresh method.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;

		#region 页面装载

		/// <summary>
		/// Click handlers are attached on every request, not just the first, because handlers added
		/// in code are not kept between postbacks and a button's Click would not fire without them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click +=new ImageClickEventHandler(ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click +=new ImageClickEventHandler(ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete .Click +=new ImageClickEventHandler(ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click +=new ImageClickEventHandler(ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click +=new ImageClickEventHandler(ibtUpdate_Click);
			if (!Page.IsPostBack)
			{
				// Company id precedence: default "1", then the nCompanyID request parameter, then
				// the session value overriding both; e.g. query 7 and session 3 gives 3.
				txtID.Text = "1";
				if (Request.Params["nCompanyID"] !=null)
					txtID.Text=Request.Params["nCompanyID"].ToString();
				if ((Session["nCompanyID"]!=null))
					txtID.Text=Session["nCompanyID"].ToString();
				CompaniesDetail myCompaniesDetail=new CompaniesDB().GetCompaniesInfo(int.Parse(txtID.Text));
				lblCompany.Text = myCompaniesDetail.sCompanyName;
				// Order matters here: the allot type list must be filled before dgdBankAccountBind
				// reads its SelectedItem, and the currency and bank lists (FullData) must be
				// filled before InitData selects items in them.
				InitAllotType();
				FullData();
				InitAccountSet();
				InitSubject();
				InitSubjectItem();
				dgdBankAccountBind(int.Parse(txtID.Text));
				txtState.Text="";
				// With the first allot type loaded, the entity dropdowns start disabled;
				// ddlAllotTypeID_SelectedIndexChanged enables them according to the chosen type.
				ddlProjectID.Enabled = false;
				ddlAreaID.Enabled = false;
				ddlPeriodID.Enabled = false;
				ddlFloor.Enabled = false;
			}
		}

		/// <summary>
		/// Fills the allot type dropdown from run-time parameter rows whose sParameterName is
		/// AllotTypeID, using nID as the value that GetAllotEntity and the change handlers switch
		/// on (1 to 5).
		/// </summary>
		private void InitAllotType()
		{
			string[] sFieldNames = new string[2]{"nID","sParameterValue"};
			string[] sConditionFields =new string[1]{"sParameterName"};
			string[] sConditionValues =new string[1]{"='AllotTypeID'"};
			RunTimeParameterDB myRunTimeParameterDB=new RunTimeParameterDB();
			RunTimeParameterDetail[] myRunTimeParameterDetail=myRunTimeParameterDB.GetRunTimeParameterInfo(sFieldNames,sConditionFields,sConditionValues);
			DataTable myDataTable =ArraryToDataTable.rConvertArraryToDataTable(myRunTimeParameterDetail,typeof(RunTimeParameterDetail));
			ddlAllotTypeID.DataSource = myDataTable;
			ddlAllotTypeID.DataValueField ="nID";
			ddlAllotTypeID.DataTextField ="sParameterValue";
			ddlAllotTypeID.DataBind();
		}

		/// <summary>
		/// Fills the project dropdown with the projects of the current company; InitArea and
		/// InitPeriod read its selection, so it must be filled before them.
		/// </summary>
		private void InitProject()
		{
			string[] sFieldNames = new string[2]{"nProjectID","sProjectName"};
			string[] sConditionFields =new string[1]{"nCompanyID"};
			string[] sConditionValues =new string[1]{"="+int.Parse(txtID.Text).ToString()};
			RealtyProjectsDB myRealtyProjectsDB=new RealtyProjectsDB();
			RealtyProjectsDetail[] myRealtyProjectsDetail=myRealtyProjectsDB.GetRealtyProjectsInfo(sFieldNames,sConditionFields,sConditionValues);
			DataTable myDataTable =ArraryToDataTable.rConvertArraryToDataTable(myRealtyProjectsDetail,typeof(RealtyProjectsDetail));
			ddlProjectID.DataSource = myDataTable;
			ddlProjectID.DataValueField ="nProjectID";
			ddlProjectID.DataTextField ="sProjectName";
			ddlProjectID.DataBind();
		}

		/// <summary>
		/// Loads the areas of the selected project; with no project selected the condition uses -1
		/// so the query is still built with a value.
		/// </summary>
		private void InitArea()
		{
			string[] sFieldNames = new string[2]{"nRegionID","sRegionName"};
			string[] sConditionFields =new string[1]{"nProjectID"};
			string[] sConditionValues =new string[1];
			if (ddlProjectID.SelectedIndex >-1)
				sConditionValues[0]="=" + int.Parse(ddlProjectID.SelectedItem.Value).ToString();
			else
				sConditionValues[0]="= -1";
			BuildingRegionsDB myBuildingRegionsDB=new BuildingRegionsDB();
			BuildingRegionsDetail[] myBuildingRegionsDetail=myBuildingRegionsDB.GetBuildingRegionsInfo(sFieldNames,sConditionFields,sConditionValues);
			DataTable myDataTable =ArraryToDataTable.rConvertArraryToDataTable(myBuildingRegionsDetail,typeof(BuildingRegionsDetail));
			ddlAreaID.DataSource = myDataTable;
			ddlAreaID.DataValueField ="nRegionID";
			ddlAreaID.DataTextField ="sRegionName";
			ddlAreaID.DataBind();
		}

		/// <summary>
		/// Loads the periods of the selected project, falling back to a -1 condition when no
		/// project is selected, in the same way as InitArea.
		/// </summary>
		private void InitPeriod()
		{
			string[] sFieldNames = new string[2]{"nID","sPeriodName"};
			string[] sConditionFields =new string[1]{"nProjectID"};
			string[] sConditionValues =new string[1];
			if (ddlProjectID.SelectedIndex >-1)
				sConditionValues[0]="=" + int.Parse(ddlProjectID.SelectedItem.Value).ToString();
			else
				sConditionValues[0]="= -1";
			ProjectPeriodsDB myProjectPeriodsDB=new ProjectPeriodsDB();
			ProjectPeriodsDetail[] myProjectPeriodsDetail=myProjectPeriodsDB.GetProjectPeriodsInfo(sFieldNames,sConditionFields,sConditionValues);
			DataTable myDataTable =ArraryToDataTable.rConvertArraryToDataTable(myProjectPeriodsDetail,typeof(ProjectPeriodsDetail));
			ddlPeriodID.DataSource = myDataTable;
			ddlPeriodID.DataValueField ="nID";
			ddlPeriodID.DataTextField ="sPeriodName";
			ddlPeriodID.DataBind();
		}

		/// <summary>
		/// Loads the floor (building) list for the selected area, so InitArea must run first; with
		/// no area selected the condition uses -1.
		/// </summary>
		private void InitFloor()
		{
			string[] sFieldNames = new string[2]{"nBuildingID","sBuildingName"};
			string[] sConditionFields =new string[1]{"nRegionID"};
			string[] sConditionValues =new string[1];
			if (ddlAreaID.SelectedIndex >-1)
				sConditionValues[0]="=" + int.Parse(ddlAreaID.SelectedItem.Value).ToString();
			else
				sConditionValues[0]="= -1";
			BuildingsDB myBuildingsDB=new BuildingsDB();
			BuildingsDetail[] myBuildingsDetail=myBuildingsDB.GetBuildingsInfo(sFieldNames,sConditionFields,sConditionValues);
			DataTable myDataTable =ArraryToDataTable.rConvertArraryToDataTable(myBuildingsDetail,typeof(BuildingsDetail));
			ddlFloor.DataSource = myDataTable;
			ddlFloor.DataValueField ="nBuildingID";
			ddlFloor.DataTextField ="sBuildingName";
			ddlFloor.DataBind();
		}

		private void InitAccountSet()
		{

		}

		private void InitSubject()
		{

		}

		private void InitSubjectItem()
		{
		}

		/// <summary>
		/// Maps the allot type to the id of the entity the accounts belong to: type 1 uses the
		/// company id from txtID, and types 2 to 5 use the selected project, area, period or floor
		/// value. It returns 1 when that dropdown has no selection or the type is outside 1 to 5.
		/// E.g. type 3 with area value 12 selected returns 12.
		/// </summary>
		public int GetAllotEntity()
		{
			int nAllotEntityID=1;
			switch (int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 1:
					nAllotEntityID=int.Parse(txtID.Text);
					break;
				case 2:
					if (ddlProjectID.SelectedIndex>-1)
						nAllotEntityID=int.Parse(ddlProjectID.SelectedItem.Value);
					break;
				case 3:
					if (ddlAreaID.SelectedIndex>-1)
						nAllotEntityID=int.Parse(ddlAreaID.SelectedItem.Value);
					break;
				case 4:
					if (ddlPeriodID.SelectedIndex>-1)
						nAllotEntityID=int.Parse(ddlPeriodID.SelectedItem.Value);
					break;
				case 5:
					if (ddlFloor.SelectedIndex>-1)
						nAllotEntityID=int.Parse(ddlFloor.SelectedItem.Value);
					break;
			}
			return nAllotEntityID;
		}

		/// <summary>
		/// Fills the currency and bank dropdowns for the current company; each list is bound only
		/// when its query returns a non-null array, otherwise that list keeps its previous items.
		/// </summary>
		private void FullData()
		{
			string[] sFieldNames = new string[2]{"sCurrencySystemCode","sCurrencySystemName"};
			string[] sConditionFields =new string[1]{"nCompanyID"};
			string[] sConditionValues =new string[1]{"="+int.Parse(txtID.Text).ToString()};
			CurrencySystemsDB myCurrencySystemsDB=new CurrencySystemsDB();
			CurrencySystemsDetail[] myCurrencySystemsDetail=myCurrencySystemsDB.GetCurrencySystemsInfo(sFieldNames,sConditionFields,sConditionValues);
			DataTable myDataTable ;
			if (myCurrencySystemsDetail!=null)
			{
				myDataTable =ArraryToDataTable.rConvertArraryToDataTable(myCurrencySystemsDetail,typeof(CurrencySystemsDetail));
				ddlCurrency.DataSource = myDataTable;
				ddlCurrency.DataValueField ="sCurrencySystemCode";
				ddlCurrency.DataTextField ="sCurrencySystemName";
				ddlCurrency.DataBind();
			}
			
			sFieldNames = new string[2]{"nBankID","sBankName"};
			sConditionFields =new string[1]{"nCompanyID"};
			sConditionValues =new string[1]{"="+int.Parse(txtID.Text).ToString()};
			BanksDB myBanksDB=new BanksDB();
			BanksDetail[] myBanksDetail=myBanksDB.GetBanksInfo(sFieldNames,sConditionFields,sConditionValues);
			if (myBanksDetail!=null)
			{
				DataTable ddlBankNameDataTable =ArraryToDataTable.rConvertArraryToDataTable(myBanksDetail,typeof(BanksDetail));
				ddlBankName.DataSource = ddlBankNameDataTable;
				ddlBankName.DataValueField ="nBankID";
				ddlBankName.DataTextField ="sBankName";
				ddlBankName.DataBind();
			}
		}
		
		/// <summary>
		/// Reloads the grid with the accounts matching the current allot entity and allot type,
		/// both taken from the dropdowns through GetAllotEntity. It then locks the edit controls
		/// and copies the selected row into them. It returns 0 when the query gives an array and -1
		/// when it gives null.
		/// </summary>
		private int dgdBankAccountBind(int nCompanyID) 
		{
			int nreturn=0;
			string[] sSelectFields = new string[1]{"*"};
			string[] sConditionField ={"nAllotEntityID","nAllotTypeID"};
			string[] sConditionValue =new string[2];
			sConditionValue[0]="="+ GetAllotEntity().ToString();
			sConditionValue[1]="="+ int.Parse(ddlAllotTypeID.SelectedItem.Value).ToString();
			TraceDebug.nWriteLog(0,"财务设置","BankAccount/dgdBind");

			BankAccountsDB mdgdBankAccountDB=new BankAccountsDB();
			BankAccountsDetail[] mdgdBankAccountDetail=mdgdBankAccountDB.GetBankAccountsInfo(sSelectFields,sConditionField,sConditionValue);
			TraceDebug.nWriteLog(0,"财务设置","BankAccount/dgdBind",mdgdBankAccountDetail,typeof(BankAccountsDetail));
			
			DataTable myDataTable =ArraryToDataTable.rConvertArraryToDataTable(mdgdBankAccountDetail,typeof(BankAccountsDetail));
			if (mdgdBankAccountDetail!=null)
			{
				dgdBankAccount.AllowPaging=true;
				int nRecord=myDataTable.Rows.Count;
				// Page count is the ceiling of records over page size; e.g. 23 records with page
				// size 10 gives 23 % 10 = 3, so 2 + 1 = 3 pages. A current page index of 3 or more
				// is then reset to 0.
				bool bInputLeft=(nRecord!=0)? true:false;
				int nPageSize=dgdBankAccount.PageSize;
				int nPageCount;
				if(nRecord%nPageSize==0)
					nPageCount=nRecord/nPageSize;
				else
					nPageCount=nRecord/nPageSize+1;	
				if (nPageCount<=dgdBankAccount.CurrentPageIndex || dgdBankAccount.CurrentPageIndex<0)
					dgdBankAccount.CurrentPageIndex=0;	
				if (dgdBankAccount.SelectedIndex==-1 || dgdBankAccount.SelectedIndex>=nRecord)
					dgdBankAccount.SelectedIndex=0;
				dgdBankAccount.SelectedIndex=0;
				nreturn=0;	
			}
			else
			{
				dgdBankAccount.AllowPaging=false;
				nreturn=-1;
			}
			// Binding happens in both branches, so a null result still shows the grid, with paging
			// turned off.
			dgdBankAccount.DataSource = myDataTable;
			dgdBankAccount.DataBind();
			LockUC(false);
			InitData();
			return nreturn;
		}

		#endregion

		#region 按钮区


		/// <summary>
		/// Unlocks the edit controls and clears them for a new entry; the actual insert waits for
		/// the Save click, which reads txtState.
		/// </summary>
		private void ibtInsert_Click(object sender, ImageClickEventArgs e) 
		{
			LockUC(true);
			NewRecord();
			txtState.Text ="new";
		}

		private void ibtSave_Click(object sender, ImageClickEventArgs e) 
		{
			SaveRecord();
		}
	
		
		/// <summary>
		/// Chooses insert or update from the mode left in txtState by the earlier Insert or Update
		/// click; any other value is only logged and nothing is saved.
		/// </summary>
		private void SaveRecord()
		{
			if(txtState.Text=="new")
			{
				TraceDebug.nWriteLog(0,"财务设置--银行账号设置Page","BankAccountSetting/SaveRecord 新增银行账号");
				InsertRecord();
			}
			else if(txtState.Text =="update")
			{
				TraceDebug.nWriteLog(0,"财务设置--银行账号设置Page","BankAccountSetting/SaveRecord 修改银行账号");
				UpdateRecord();
			}
			else
				TraceDebug.nWriteLog(0,"财务设置--银行账号设置Page","BankAccountSetting/SaveRecord 未知操作");
		}

		private void ibtDelete_Click(object sender, ImageClickEventArgs e) 
		{
			DeleteRecord();
		}

		/// <summary>
		/// Cancel reloads the grid, which locks the controls again and restores the selected row's
		/// values, discarding any edits.
		/// </summary>
		private void ibtCancel_Click(object sender, ImageClickEventArgs e) 
		{
			dgdBankAccountBind(int.Parse(txtID.Text));
		}

		/// <summary>
		/// Unlocks the controls with the selected row's current values loaded, so Save will
		/// overwrite that row.
		/// </summary>
		private void ibtUpdate_Click(object sender, ImageClickEventArgs e) 
		{
			LockUC(true);
			InitData();
			txtState.Text="update";
		}
		
		#endregion

		/// <summary>
		/// Enables (true) or disables (false) the four edit controls together; the page is locked
		/// after every grid bind and unlocked only by Insert or Update.
		/// </summary>
		private void LockUC(bool bLock)
		{
			ddlCurrency.Enabled =bLock;
			ddlBankName.Enabled =bLock;
			txtAccount.Enabled = bLock;
			txtPos.Enabled = bLock;
		}
		
		/// <summary>
		/// Resets the form for a new account; the first currency and bank items are picked, so both
		/// lists are assumed to hold at least one item.
		/// </summary>
		private void NewRecord()
		{
			ddlCurrency.SelectedIndex = 0;
			ddlBankName.SelectedIndex=0;
			txtAccount.Text="";
			txtPos.Text="0";
		}

		/// <summary>
		/// Selects the first item whose value equals sID; an empty sID or no match leaves the
		/// current selection unchanged.
		/// </summary>
		private void ddlSelete(DropDownList objddl ,string sID)
		{
			if (sID != "")
			{
				for (int i = 0; i < objddl.Items.Count; i++)
				{
					if (sID == objddl.Items[i].Value.ToString())
					{
						objddl.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Copies the selected grid row into the edit controls. The code reads the account code
		/// from cell 1, the currency code from cell 3, the rate from cell 4 and the bank id from
		/// cell 6; these indexes must follow the grid's column order. Nothing is copied when the
		/// current page has no rows.
		/// </summary>
		private void InitData()
		{
			if (dgdBankAccount.Items.Count>0)
			{
				txtAccount.Text =dgdBankAccount.SelectedItem.Cells[1].Text;
				ddlSelete(ddlBankName,dgdBankAccount.SelectedItem.Cells[6].Text);
				ddlSelete(ddlCurrency,dgdBankAccount.SelectedItem.Cells[3].Text);
				txtPos.Text=dgdBankAccount.SelectedItem.Cells[4].Text;
			}
		}
		
		/// <summary>
		/// Builds a new account from the form and the current allot type and entity, and passes it
		/// to FinancialSettingMng. A non-negative return code rebinds the grid; a negative code is
		/// looked up in ErrorInformationsDB and its description is shown in a script alert.
		/// </summary>
		private void InsertRecord()
		{		
			TraceDebug.nWriteLog(0,"财务设置--银行设置Page","BankAccount/InsRecord()1111");
			
			if(Page.IsValid)
			{
				TraceDebug.nWriteLog(0,"财务设置--银行设置Page","BankAccount/InsRecord()2222");
				BankAccountsDetail myBankAccountDetail = new BankAccountsDetail();
				// Any exception in this block, such as a non-numeric rate in txtPos or a missing
				// dropdown selection, ends in the generic insert alert instead of a server error.
				try
				{
					myBankAccountDetail.sBankAccountCode=txtAccount.Text;
					myBankAccountDetail.nBankID=int.Parse(ddlBankName.SelectedItem.Value);
					myBankAccountDetail.sCurrencySystemCode=ddlCurrency.SelectedItem.Value;
					myBankAccountDetail.dlPosRate=decimal.Parse(txtPos.Text);
					myBankAccountDetail.nAllotTypeID=int.Parse(ddlAllotTypeID.SelectedItem.Value);
					myBankAccountDetail.nAllotEntityID=GetAllotEntity();
				
					TraceDebug.nWriteLog(0,"财务设置--银行设置Page","BankAccount/InsRecord()");
					OperatorDetail myOperatorDetail = new OperatorDetail();
					FinancialSettingMng myFinancialSettingMng = new FinancialSettingMng();
					int nReturn= myFinancialSettingMng.nInsertBankAccount(myBankAccountDetail,myOperatorDetail);
					TraceDebug.nWriteLog(0,"财务设置","BankAccount/InsRecord()",myBankAccountDetail,typeof(BankAccountsDetail));
					if (nReturn>=0)
						dgdBankAccountBind(int.Parse(txtID.Text));
					else
					{
						ErrorInformationsDetail myErrorDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nReturn );
						string sErrorInfo= "<script language= javascript>alert('操作数据库错误："+myErrorDetail.sErrorDescription+"');</script>";
						Response.Write(sErrorInfo);
					}
				}
				catch
				{
					string  sErrorInfo= "<script language= javascript>alert('操作数据库错误！--新增错误');</script>";
					Response.Write(sErrorInfo);
				}
			}
		}
		
		/// <summary>
		/// Reloads the stored account by the id in cell 5 of the selected grid row, overwrites its
		/// fields from the form and saves it. Only a return code of exactly 0 counts as success
		/// here; any other code is looked up and shown as an alert.
		/// </summary>
		public void  UpdateRecord()
		{
			if(Page.IsValid)
			{
				try
				{
					BankAccountsDB myBankAccountDB =new BankAccountsDB();
					BankAccountsDetail myBankAccountDetail = myBankAccountDB.GetBankAccountsInfo(int.Parse(dgdBankAccount.SelectedItem.Cells[5].Text));

					myBankAccountDetail.sBankAccountCode=txtAccount.Text;
					myBankAccountDetail.nBankID=int.Parse(ddlBankName.SelectedItem.Value);
					myBankAccountDetail.sCurrencySystemCode=ddlCurrency.SelectedItem.Value;
					myBankAccountDetail.dlPosRate=decimal.Parse(txtPos.Text);
					myBankAccountDetail.nAllotTypeID=int.Parse(ddlAllotTypeID.SelectedItem.Value);
					myBankAccountDetail.nAllotEntityID=GetAllotEntity();
					
					TraceDebug.nWriteLog(0,"财务设置","BankAccount/UpdateRecord()");
					OperatorDetail myOperatorDetail = new OperatorDetail();
					FinancialSettingMng myFinancialSettingMng = new FinancialSettingMng();
					int nReturn=myFinancialSettingMng.nUpdateBankAccount(myBankAccountDetail,myOperatorDetail);
					TraceDebug.nWriteLog(0,"财务设置","BankAccount/UpdateRecord()",myBankAccountDetail,typeof(BankAccountsDetail));

					if (nReturn==0)
						dgdBankAccountBind(int.Parse(txtID.Text));
					else
					{
						ErrorInformationsDetail myErrorDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nReturn );
						string sErrorInfo= "<script language= javascript>alert('操作数据库错误："+myErrorDetail.sErrorDescription+"');</script>";
						Response.Write(sErrorInfo);
					}
				}
				catch
				{
					string  sErrorInfo= "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
					Response.Write(sErrorInfo);
				}			
			}
		}
		
		/// <summary>
		/// Deletes the account whose id is in cell 5 of the selected grid row. A return of 0
		/// rebinds the grid, any other code gives a generic alert, and a parse failure or missing
		/// selection ends in the catch alert.
		/// </summary>
		private void DeleteRecord()
		{

			TraceDebug.nWriteLog(0,"财务设置","BankAccount/DeleteRecord()");
			OperatorDetail myOperatorDetail = new OperatorDetail();
			FinancialSettingMng myFinancialSettingMng = new FinancialSettingMng();
			try
			{
				int nUID=int.Parse(dgdBankAccount.SelectedItem.Cells[5].Text);
				int nReturn = myFinancialSettingMng.nDeleteBankAccount(nUID,myOperatorDetail );
				if (nReturn==0)
					dgdBankAccountBind(int.Parse(txtID.Text));
				else
				{
					string  sErrorInfo= "<script language= javascript>alert('操作数据库错误！');</script>";
					Response.Write(sErrorInfo);		
				}
			}
			catch
			{
				string  sErrorInfo= "<script language= javascript>alert('操作数据库错误！--删除错误');</script>";
				Response.Write(sErrorInfo);		
			}
		}

		#region Initial region

		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the dropdown, grid and Load handlers
		/// are attached before the page's own init work; CALDETEC_PageInit then runs last.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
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
			this.dgdBankAccount.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdBankAccount_PageIndexChanged);
			this.dgdBankAccount.SelectedIndexChanged += new System.EventHandler(this.dgdBankAccount_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		#region onchange

		/// <summary>
		/// When the project changes, its dependent lists are emptied and refilled from the new
		/// project, and then the grid is reloaded. The filter comes from GetAllotEntity, so the
		/// argument passed to dgdBankAccountBind does not change which rows are shown.
		/// </summary>
		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 2:
					dgdBankAccountBind(int.Parse(ddlProjectID.SelectedItem.Value));
					break;
				case 3:
					// Clearing before the Init call keeps the old project's areas from staying in
					// the list alongside the new ones.
					ddlAreaID.Items.Clear();
					InitArea();
					dgdBankAccountBind(int.Parse(txtID.Text));
					break;
				case 4:
					ddlPeriodID.Items.Clear();
					ddlAreaID.Items.Clear();
					InitArea();
					InitPeriod();
					dgdBankAccountBind(int.Parse(txtID.Text));
					break;
				case 5:
					ddlAreaID.Items.Clear();
					ddlPeriodID.Items.Clear();
					ddlFloor.Items.Clear();
					// The area list is refilled before InitFloor because the floors are queried
					// from the area selection.
					InitArea();
					InitPeriod();
					InitFloor();
					dgdBankAccountBind(int.Parse(txtID.Text));
					break;
			}
		}

		/// <summary>
		/// For type 3 the grid follows the new area. For type 5 only the floor list is refreshed,
		/// and the grid changes once a floor is picked.
		/// </summary>
		private void ddlAreaID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 2:
					break;
				case 3:
					dgdBankAccountBind(int.Parse(ddlAreaID.SelectedItem.Value));
					break;
				case 4:
					break;
				case 5:
					ddlFloor.Items.Clear();
					InitFloor();
					break;
			}	
			InitAccountSet();
			InitSubject();
			InitSubjectItem();
		}

		/// <summary>
		/// Only type 4 is tied to the period list, so other types ignore this change.
		/// </summary>
		private void ddlPeriodID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nAllotType=int.Parse(ddlAllotTypeID.SelectedItem.Value);
			switch (nAllotType)
			{
				case 4:
					dgdBankAccountBind(int.Parse(ddlPeriodID.SelectedItem.Value));
					break;
			}
		}

		/// <summary>
		/// Only type 5 is tied to the floor list, so other types ignore this change.
		/// </summary>
		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nAllotType=int.Parse(ddlAllotTypeID.SelectedItem.Value);
			switch (nAllotType)
			{
				case 5:
					dgdBankAccountBind(int.Parse(ddlFloor.SelectedItem.Value));
					break;
			}
		}

		/// <summary>
		/// Every entity dropdown is first enabled and emptied, and each case then disables the
		/// levels that type does not use and refills the ones it needs, in parent-to-child order.
		/// E.g. type 4 fills projects, then periods for the first project, and leaves areas empty.
		/// </summary>
		private void ddlAllotTypeID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlProjectID.Enabled =true;
			ddlAreaID.Enabled=true;
			ddlPeriodID.Enabled =true;
			ddlFloor.Enabled = true;
			ddlProjectID.Items.Clear();
			ddlPeriodID.Items.Clear();
			ddlFloor.Items.Clear();
			ddlAreaID.Items.Clear();
			switch (int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 1:
					ddlProjectID.Enabled =false;
					ddlAreaID.Enabled=false;
					ddlPeriodID.Enabled =false;
					ddlFloor.Enabled = false;
					dgdBankAccountBind(int.Parse(txtID.Text.ToString()));
					break;
				case 2:
					ddlAreaID.Enabled=false;
					ddlPeriodID.Enabled =false;
					ddlFloor.Enabled = false;
					InitProject();
					dgdBankAccountBind(int.Parse(txtID.Text));
					break;
				case 3:
					ddlPeriodID.Enabled =false;
					ddlFloor.Enabled = false;
					InitProject();
					InitArea();
					dgdBankAccountBind(int.Parse(txtID.Text));
					break;
				case 4:
					ddlFloor.Enabled = false;
					InitProject();
					InitPeriod();
					dgdBankAccountBind(int.Parse(txtID.Text));
					break;
				case 5:
					InitProject();
					InitArea();
					InitPeriod();
					InitFloor();
					dgdBankAccountBind(int.Parse(txtID.Text));
					break;
			}
			InitAccountSet();
			InitSubject();
			InitSubjectItem();
		}

		private void ddlAccountSet_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		
		
		private void ddlSubjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Selecting a grid row shows its values in the locked edit controls; editing them requires
		/// the Update button.
		/// </summary>
		private void dgdBankAccount_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitData();
			LockUC(false);
		}
		#endregion

		#region 分页
		/// <summary>
		/// The new page index is set before rebinding because dgdBankAccountBind checks it against
		/// the page count and resets it to 0 when it is out of range.
		/// </summary>
		private void dgdBankAccount_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			dgdBankAccount.CurrentPageIndex = e.NewPageIndex;
			dgdBankAccountBind(int.Parse(txtID.Text)) ;
			if (dgdBankAccount.SelectedItem.Cells[0].Text !=null)
				((Include.UCButtonList)myUCButtonList).ibtListRefresh();
		
		}
		#endregion
	}
}
