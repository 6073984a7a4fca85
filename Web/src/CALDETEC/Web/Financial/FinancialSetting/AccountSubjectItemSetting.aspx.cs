/*
 * Edits the detail items under one accounting subject for the current company, using a chain of
 * dropdowns that narrows the choice step by step: allocation type, then project, area, period or
 * building, then account set, then subject, and the grid lists that subject's items. Each filter
 * change clears and refills the dropdowns below it and rebinds the grid, which reloads the edit
 * fields from the selected row. txtID carries the company ID and txtState carries the edit mode
 * between postbacks. Insert and Update on the button control set the mode, Save sends the fields
 * to the insert or update path by that mode, and Cancel or a successful write rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Financial.FinancialSetting
{
	/// <summary>
	/// AccountSubjectItemSetting 科目细节设置
	/// </summary>
	public class AccountSubjectItemSetting : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddlCurrency;
		/// <summary>
		/// Holds the company ID between postbacks; Page_Load refreshes it from the session on each
		/// postback, and InitCurrency, InitProject and GetAllotEntity (type 1) parse it as the
		/// company filter.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		/// <summary>
		/// Edit mode: "new" after Insert, "update" after Update, empty after the first load;
		/// SaveRecord reads it, and with any other value Save does nothing.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtState;		
		protected System.Web.UI.WebControls.DataGrid dgdAccountantSubjectItem;
		protected System.Web.UI.WebControls.DropDownList ddlAccountSet;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddlSubjectID;
		protected System.Web.UI.WebControls.Label lbl;
		protected System.Web.UI.WebControls.TextBox txtSubjectItemEng;
		protected System.Web.UI.WebControls.TextBox txtSubjectItemCode;
		protected System.Web.UI.WebControls.TextBox txtSubjectItemName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvSubjectItemCode;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvSubjectItemName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvCurrency;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvAccountSet;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvSubjectID;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
		protected System.Web.UI.WebControls.DropDownList ddlAreaID;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList ddlAllotTypeID;
		protected System.Web.UI.WebControls.Label Label7;
		/// <summary>
		/// Declared as a plain UserControl and cast to UCButtonList wherever its buttons or its
		/// refresh method are needed.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;

		/// <summary>
		/// The button handlers are attached on every request, postbacks included, because handlers
		/// added in code are not kept between requests; click events are raised after Load, so
		/// attaching them here is early enough.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click += new ImageClickEventHandler(this.ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click += new ImageClickEventHandler(this.ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(this.ibtUpdate_Click);

			if(!Page.IsPostBack)
			{
				// Company 1 is the fallback when neither the query string nor the session supplies
				// an ID; the session check comes second, so it wins over the query string.
				txtID.Text = "1";

				if(Request.Params["nCompanyID"] != null)
					txtID.Text = Request.Params["nCompanyID"].ToString();
				if(Session["nCompanyID"] != null)
					txtID.Text = Session["nCompanyID"].ToString();
				
				//显示公司名称
				CompaniesDetail info = new CompaniesDB().GetCompaniesInfo(int.Parse(txtID.Text));
				// GetCompaniesInfo takes an int, so a non-numeric query-string or session value
				// makes int.Parse throw before anything else is bound.
				lblCompany.Text = info.sCompanyName;
				//下拉菜单
				InitCurrency();
				// The order matters: InitAccountSet reads the allocation type selection and
				// GetAllotEntity, InitSubjectItem reads the account set selection, and the grid
				// bind reads the subject selection; currency must be filled before the bind
				// because InitData selects the item's currency in that list.
				InitAllotType();
				InitAccountSet();
				InitSubjectItem();

				// Besides filling the grid, this selects its first row, copies that row's stored
				// values into the edit fields and makes them read-only.
				dgdAccountantSubjectItemBind();	

				// Leaving the mode empty means Save has no effect until Insert or Update is
				// pressed.
				txtState.Text = "";

				//项目、区域、期间、楼宇 不可选状态
				ddlProjectID.Enabled = false;
				// These stay disabled until the allocation type changes; until then GetAllotEntity
				// finds no project, area, period or building selected and, for types 2–5, returns
				// its default of 1.
				ddlAreaID.Enabled = false;
				ddlPeriodID.Enabled = false;
				ddlFloor.Enabled = false;

			}	
			else
				txtID.Text = Session["nCompanyID"].ToString();
			
		}

		private void InitAllotType()
		{
			//分配类型
			string [] sFields = {"nID","sParameterValue"};
			string [] sOperationFields = {"sParameterName"};
			// Each condition is passed as text with the comparison and value already joined,
			// matched by position to the field name in sOperationFields.
			string [] sOperatiors = {"='AllotTypeID'"};

			RunTimeParameterDB objCurrRunTime = new RunTimeParameterDB();

			RunTimeParameterDetail [] objCurrRunTimeInfo = objCurrRunTime.GetRunTimeParameterInfo(sFields, sOperationFields, sOperatiors);
			// The detail objects are turned into a DataTable so the dropdown can bind by column
			// name.
			DataTable objCurrencyTable = ArraryToDataTable.rConvertArraryToDataTable(objCurrRunTimeInfo,typeof(RunTimeParameterDetail));

			ddlAllotTypeID.DataSource = objCurrencyTable;
			// The value field is a numeric ID; GetAllotEntity and the change handlers parse it and
			// switch on 1 to 5.
			ddlAllotTypeID.DataValueField = "nID";
			ddlAllotTypeID.DataTextField = "sParameterValue";
			ddlAllotTypeID.DataBind();
		}

		private void InitProject()
		{
			//项目下拉
			int nCompanyID;
			try
			{
				// Unlike InitCurrency, a non-numeric company ID does not throw here; it becomes
				// -1, giving the condition "=-1".
				nCompanyID = int.Parse(txtID.Text);
			}
			catch
			{
				nCompanyID = -1;
			}
			string [] sFields = {"nProjectID","sProjectName"};
			string [] sOperationFields = {"nCompanyID"};
			// For company 7 the condition text is "=7".
			string [] sOperatiors = {"="+nCompanyID};

			RealtyProjectsDB objCurrRealty = new RealtyProjectsDB();

			RealtyProjectsDetail [] objCurrRealtyInfo = objCurrRealty.GetRealtyProjectsInfo(sFields, sOperationFields, sOperatiors);
			DataTable objCurrencyTable = ArraryToDataTable.rConvertArraryToDataTable(objCurrRealtyInfo,typeof(RealtyProjectsDetail));

			ddlProjectID.DataSource = objCurrencyTable;
			ddlProjectID.DataValueField = "nProjectID";
			ddlProjectID.DataTextField = "sProjectName";
			ddlProjectID.DataBind();

		}

		private void InitArea()
		{
			//区域下拉
			string [] sFields = {"nRegionID","sRegionName"};
			string [] sOperationFields = {"nProjectID"};
			string [] sOperatiors;
			// With an empty project list SelectedIndex is -1 and SelectedItem is null, so the
			// filter falls back to "= -1" instead of parsing a missing item.
			if(ddlProjectID.SelectedIndex > -1)
				sOperatiors = new string[]{"="+int.Parse(ddlProjectID.SelectedItem.Value)};
			else
				sOperatiors = new string[]{"= -1"};

			BuildingRegionsDB objCurrBuildingRegions = new BuildingRegionsDB();

			BuildingRegionsDetail [] objCurrBuildingRegionsInfo = objCurrBuildingRegions.GetBuildingRegionsInfo(sFields, sOperationFields, sOperatiors);
			DataTable objCurrencyTable = ArraryToDataTable.rConvertArraryToDataTable(objCurrBuildingRegionsInfo,typeof(BuildingRegionsDetail));

			ddlAreaID.DataSource = objCurrencyTable;
			ddlAreaID.DataValueField = "nRegionID";
			ddlAreaID.DataTextField = "sRegionName";
			ddlAreaID.DataBind();
		}

		private void InitPeriod()
		{
			//期间下拉
			string [] sFields = {"nID","sPeriodName"};
			string [] sOperationFields = {"nProjectID"};
			string [] sOperatiors;
			// Periods are filtered by project, not by area, so this list depends only on the
			// project selection.
			if(ddlProjectID.SelectedIndex > -1)
				sOperatiors = new string[]{"="+int.Parse(ddlProjectID.SelectedItem.Value)};
			else
				sOperatiors = new string[]{"= -1"};

			ProjectPeriodsDB objCurrPeriod = new ProjectPeriodsDB();

			ProjectPeriodsDetail [] objCurrPeriodInfo = objCurrPeriod.GetProjectPeriodsInfo(sFields, sOperationFields, sOperatiors);
			DataTable objCurrencyTable = ArraryToDataTable.rConvertArraryToDataTable(objCurrPeriodInfo,typeof(ProjectPeriodsDetail));

			ddlPeriodID.DataSource = objCurrencyTable;
			ddlPeriodID.DataValueField = "nID";
			ddlPeriodID.DataTextField = "sPeriodName";
			ddlPeriodID.DataBind();
		}

		private void InitFloor()
		{
			//楼宇下拉
			string [] sFields = {"nBuildingID","sBuildingName"};
			string [] sOperationFields = {"nRegionID"};
			string [] sOperatiors;
			// Buildings are filtered by the selected area, so InitArea must run first for this
			// list to match it.
			if(ddlAreaID.SelectedIndex > -1)
				sOperatiors = new string[]{"="+int.Parse(ddlAreaID.SelectedItem.Value)};
			else
				sOperatiors = new string[]{"= -1"};

			BuildingsDB objCurrBuilding = new BuildingsDB();

			BuildingsDetail [] objCurrBuildingInfo = objCurrBuilding.GetBuildingsInfo(sFields, sOperationFields, sOperatiors);
			DataTable objCurrencyTable = ArraryToDataTable.rConvertArraryToDataTable(objCurrBuildingInfo,typeof(BuildingsDetail));

			ddlFloor.DataSource = objCurrencyTable;
			ddlFloor.DataValueField = "nBuildingID";
			ddlFloor.DataTextField = "sBuildingName";
			ddlFloor.DataBind();
		}



		/// <summary>
		/// 会计套初始化
		/// </summary>
		private void InitAccountSet()
		{
			//取得会计套数据
			string [] sFields = {"nAccountSetID","sAccountSetName"};
			string [] sOperationFields = {"nAllotTypeID" , "nAllotEntityID"};
			// Requires ddlAllotTypeID to have a selected item. For allocation type 3 with area 12
			// selected, the conditions are "=3" on nAllotTypeID and "=12" on nAllotEntityID.
			string [] sOperatiors = {"="+int.Parse(ddlAllotTypeID.SelectedItem.Value) ,"="+GetAllotEntity()};

			AccountSetAllotDB objAccountSet = new AccountSetAllotDB();

			AccountSetAllotDetail [] objAccountSetInfo = objAccountSet.GetAccountSetAllotInfo(sFields, sOperationFields, sOperatiors);
			DataTable objAccountSetTable = ArraryToDataTable.rConvertArraryToDataTable(objAccountSetInfo,typeof(AccountSetAllotDetail));

			ddlAccountSet.DataSource = objAccountSetTable;
			ddlAccountSet.DataValueField = "nAccountSetID";
			ddlAccountSet.DataTextField = "sAccountSetName";
			ddlAccountSet.DataBind();
		}

		//根据分配类型返回 分配实体ID
		public int GetAllotEntity()
		{
			// Default entity when nothing suits: a type between 2 and 5 whose list is empty, or a
			// type outside 1–5, returns 1.
			int nAllotEntityID = 1;

			// The allocation type picks which control gives the entity: 1 the company, 2 the
			// project, 3 the area, 4 the period, 5 the building. For example, type 4 with period
			// 30 selected returns 30.
			switch(int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 1:
					nAllotEntityID = int.Parse(txtID.Text);
					break;
				case 2:
					if(ddlProjectID.SelectedIndex > -1)
						nAllotEntityID = int.Parse(ddlProjectID.SelectedItem.Value);
					break;
				case 3:
					if(ddlAreaID.SelectedIndex > -1)
						nAllotEntityID = int.Parse(ddlAreaID.SelectedItem.Value);
					break;
				case 4:
					if(ddlPeriodID.SelectedIndex > -1)
						nAllotEntityID = int.Parse(ddlPeriodID.SelectedItem.Value);
					break;
				case 5:
					if(ddlFloor.SelectedIndex > -1)
						nAllotEntityID = int.Parse(ddlFloor.SelectedItem.Value);
					break;
			}
			return nAllotEntityID;
		}

		/// <summary>
		/// 科目下拉
		/// </summary>
		private void InitSubjectItem()
		{
			//取得科目系统数据
			string [] sFields = {"nSubjectID","sSubjectName"};
			string [] sOperationFields = {"nAccountSetID"};
			string [] sOperatiors;
			// Falls back to "= -1" when the account set list is empty, so the subject list is
			// queried without parsing a missing item.
			if(ddlAccountSet.SelectedIndex > -1)
				sOperatiors = new string[]{"="+int.Parse(ddlAccountSet.SelectedItem.Value)};
			else
				sOperatiors = new string[]{"= -1"};

			AccountantSubjectsDB objAccountantSubject = new AccountantSubjectsDB();

			AccountantSubjectsDetail [] objAccountantSubjectInfo = objAccountantSubject.GetAccountantSubjectsInfo(sFields, sOperationFields, sOperatiors);
			DataTable objAccountantTable = ArraryToDataTable.rConvertArraryToDataTable(objAccountantSubjectInfo,typeof(AccountantSubjectsDetail));

			ddlSubjectID.DataSource = objAccountantTable;
			ddlSubjectID.DataValueField = "nSubjectID";
			ddlSubjectID.DataTextField = "sSubjectName";
			ddlSubjectID.DataBind();
		}

		/// <summary>
		/// 币别下拉
		/// </summary>
		private void InitCurrency()
		{
			//取得币别数据
			string [] sFields = {"sCurrencySystemCode","sCurrencySystemName"};
			string [] sOperationFields = {"nCompanyID"};
			// txtID is parsed without a fallback here, so a non-numeric company ID throws.
			string [] sOperatiors = {"="+int.Parse(txtID.Text)};

			CurrencySystemsDB objCurrSys = new CurrencySystemsDB();

			CurrencySystemsDetail [] objCurrencySystemInfo = objCurrSys.GetCurrencySystemsInfo(sFields, sOperationFields, sOperatiors);
			DataTable objCurrencyTable = ArraryToDataTable.rConvertArraryToDataTable(objCurrencySystemInfo,typeof(CurrencySystemsDetail));

			ddlCurrency.DataSource = objCurrencyTable;
			ddlCurrency.DataValueField = "sCurrencySystemCode";
			ddlCurrency.DataTextField = "sCurrencySystemName";
			ddlCurrency.DataBind();
		}

		/// <summary>
		/// 科目细节列表
		/// </summary>
		/// <returns></returns>
		private int dgdAccountantSubjectItemBind()
		{
			int nRetVal = 0;
			// All fields are requested because InitData and the grid columns read several of them,
			// including the key in cell 5.
			string[] sField = new string[] {"*"};
			string[] sOperateField =  new string[] {"nSubjectID"};
			string[] sOperator ;
			//配合初始化:科目系统显示特定的科目
			if (ddlSubjectID.SelectedIndex > -1)
				sOperator =  new string[]{"="+int.Parse(ddlSubjectID.SelectedItem.Value)};
			else
				sOperator =  new string[]{"=0"};
			TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectItem/dgdBind");

			AccountantSubjectItemsDB objCurrAccountantSubjectItem = new AccountantSubjectItemsDB();
			AccountantSubjectItemsDetail[] arrCurrAccountantSubjectItem;
			arrCurrAccountantSubjectItem =  objCurrAccountantSubjectItem.GetAccountantSubjectItemsInfo(sField, sOperateField , sOperator);
			TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectItem/dgdBind",arrCurrAccountantSubjectItem,typeof(AccountantSubjectItemsDetail));

			DataTable dtCurrAccountantSubjectItems = ArraryToDataTable.rConvertArraryToDataTable(arrCurrAccountantSubjectItem,typeof(AccountantSubjectItemsDetail) );
			// A null result leaves the grid unpaged; otherwise paging is enabled and the page
			// index is checked against the new row count.
			if( arrCurrAccountantSubjectItem != null )
			{
				//设置允许分页、设置总共多少页
				dgdAccountantSubjectItem.AllowPaging = true;
				int nSubjectItemCount = dtCurrAccountantSubjectItems.Rows.Count;
				int nPageCount;
				int nPageSize = dgdAccountantSubjectItem.PageSize;
				// The page count is the row count divided by the page size, rounded up: 23 rows
				// with page size 10 give 23 % 10 = 3, so 23 / 10 + 1 = 3 pages.
				if( nSubjectItemCount % nPageSize == 0 ) 
					nPageCount = nSubjectItemCount / nPageSize;
				else
					nPageCount = nSubjectItemCount / nPageSize + 1;
				
				//若超出最大页面的限制，则选择第一页
				if( nPageCount <= dgdAccountantSubjectItem.CurrentPageIndex || dgdAccountantSubjectItem.CurrentPageIndex<0 )
					dgdAccountantSubjectItem.CurrentPageIndex = 0;

				//若SelectedIndex超出边界，则设置为0（默认选中首行）
				if( dgdAccountantSubjectItem.SelectedIndex == -1 ||  dgdAccountantSubjectItem.SelectedIndex >= nSubjectItemCount  )
					dgdAccountantSubjectItem.SelectedIndex = 0;

				// Whatever the bounds check set, the first row of the current page is selected on
				// every rebind, so the bounds check has no lasting effect on SelectedIndex.
				dgdAccountantSubjectItem.SelectedIndex = 0 ;
				
				//设置返回值为0
				nRetVal = 0;
			}
			else
			{
				// With no rows the grid is bound to an empty table; InitData then finds no items
				// and leaves the edit fields as they are.
				dtCurrAccountantSubjectItems.Clear ();
				dgdAccountantSubjectItem.AllowPaging = false;
				nRetVal = -1;
			}

			dgdAccountantSubjectItem.DataSource = dtCurrAccountantSubjectItems;

			dgdAccountantSubjectItem.DataBind();

			// Fields are made read-only first and then filled from the newly selected row, so any
			// unsaved edit is discarded.
			LockUC(false);
			InitData();
			return nRetVal;
		}

		#region 按键事件
		private void ibtInsert_Click(object sender, ImageClickEventArgs e)
		{
			// Makes the four item fields editable and blanks them for a new entry.
			LockUC(true);

			NewRecord();

			txtState.Text = "new";
		}

		private void ibtSave_Click(object sender, ImageClickEventArgs e)
		{
			SaveRecord();
		}

		private void SaveRecord()
		{
			// Only "new" and "update" lead to a database call; txtState is not reset after a
			// successful save, so the mode carries over.
			if( txtState.Text == "new" )
			{
				InsertRecord();
			}
			else if( txtState.Text == "update" )
			{
				UpdateRecord();
			}
		}

		private void ibtDelete_Click(object sender, ImageClickEventArgs e)
		{
			DeleteRecord();
		}

		private void ibtCancel_Click(object sender, ImageClickEventArgs e)
		{
			dgdAccountantSubjectItemBind();
		}

		private void ibtUpdate_Click(object sender, ImageClickEventArgs e)
		{
			// Reloads the selected row before editing, so the edit starts from stored values
			// rather than anything left in the fields.
			LockUC(true);
			InitData();

			txtState.Text = "update";
		}
		#endregion

		#region 自定义函数
		/// <summary>
		/// 锁定控件
		/// </summary>
		/// <param name="bLock"></param>
		private void LockUC( bool bLock ) 
		{
			// true makes the item fields editable, false makes them read-only; the filter
			// dropdowns are not touched here.
			txtSubjectItemCode.Enabled = bLock;
			txtSubjectItemName.Enabled = bLock;
			txtSubjectItemEng.Enabled = bLock;
			ddlCurrency.Enabled = bLock;
		}

		/// <summary>
		/// 新建记录
		/// </summary>
		private void NewRecord()
		{
			txtSubjectItemCode.Text = "";
			txtSubjectItemName.Text = "";
			txtSubjectItemEng.Text = "";
			// Preselects the first currency as the default for a new item.
			ddlCurrency.SelectedIndex = 0;
		}

		/// <summary>
		/// 下拉菜单选择
		/// </summary>
		/// <param name="objddl">DropDownList对向</param>
		/// <param name="sID">ID</param>
		private void ddlSelete( DropDownList objddl, string sID )
		{
			// An empty ID leaves the selection unchanged, as does an ID not found in the list; the
			// first item whose value matches exactly is selected.
			if (sID != "")
			{
				for( int i=0; i<objddl.Items.Count; i++ )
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
		/// BindData 从数据库中获得数据，并显示
		/// </summary>
		private void InitData()
		{
			// Needs at least one grid row; the item key is read from cell 5 of the selected row,
			// so the grid's column layout must keep the key in the sixth column.
			if (dgdAccountantSubjectItem.Items.Count > 0)
			{	
				AccountantSubjectItemsDetail objCurrAccountantSubjectItem;
				// The item is read again from the database by its key rather than from the grid
				// cells, so the fields show stored values.
				objCurrAccountantSubjectItem = new AccountantSubjectItemsDB().GetAccountantSubjectItemsInfo(
					Int32.Parse(dgdAccountantSubjectItem.SelectedItem.Cells[5].Text)
					);

				txtSubjectItemCode.Text = objCurrAccountantSubjectItem.sSubjectItemCode;
				txtSubjectItemName.Text = objCurrAccountantSubjectItem.sSubjectItemName;
				txtSubjectItemEng.Text = objCurrAccountantSubjectItem.sSubjectItemNameEng;
				ddlSelete(ddlCurrency,objCurrAccountantSubjectItem.sCurrencySystemCode);

			}
		}

		/// <summary>
		/// InsertRecord   客户端验证，成功则新建记录,更新界面显示
		/// </summary>
		private void InsertRecord() 
		{
			//客户端验证成功
			if(Page.IsValid)
			{
				//声明逻辑层
				AccountantSubjectItemsDetail objCurrAccountantSubjectItem = new AccountantSubjectItemsDetail();
				//从表单获取信息
				try
				{
					objCurrAccountantSubjectItem.sSubjectItemCode = txtSubjectItemCode.Text;
					objCurrAccountantSubjectItem.sSubjectItemName = txtSubjectItemName.Text;
					objCurrAccountantSubjectItem.sSubjectItemNameEng = txtSubjectItemEng.Text;
					objCurrAccountantSubjectItem.sCurrencySystemCode = ddlCurrency.SelectedItem.Value;
					// The new item is attached to the subject selected in ddlSubjectID; with no
					// subject selected SelectedItem is null and the exception goes to the catch
					// below.
					objCurrAccountantSubjectItem.nSubjectID = Int32.Parse( ddlSubjectID.SelectedItem.Value );

					//记录操作
					TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectItem/InsRecord()");

					//操作人为当前登录用户
					OperatorDetail objCurrLogin = new OperatorDetail();

					// Any non-negative result counts as success for insert, whereas update and
					// delete require exactly 0.
					FinancialInterfaceSettingMng objCurrAccountantSubjectItemMng = new FinancialInterfaceSettingMng();

					//增加记录，并返回记录结果
					int nRetVal = objCurrAccountantSubjectItemMng.nInsertAccountantSubjectItems(objCurrAccountantSubjectItem, objCurrLogin);

					//记录操作
					TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectItem/InsRecord()",objCurrAccountantSubjectItem,typeof(AccountantSubjectItemsDetail));

					//成功,则显示列表窗口,否则,显示错误代码,通过ErrorInformations表显示对应错误的错误信息提示
					if( nRetVal >= 0 )
					{
						//重新绑定列表单，选择第一行
						dgdAccountantSubjectItemBind();
					}
					else
					{
						// A failure code is looked up in the error table, and its description is
						// shown in a script alert written into the response.
						ErrorInformationsDetail objCurrErrorInformations = new ErrorInformationsDB().GetErrorInformationsInfo(nRetVal);
						string sScript = "<script language= javascript>alert('" + "操作数据库错误：" +objCurrErrorInformations.sErrorDescription + "');</script>";
						Response.Write(sScript);
					}

				}
				catch
				{
					//通过<script>提示错误
					string sScript = "<script language= javascript>alert('操作数据库错误！--新增错误');</script>";
					// Any exception in reading the form, saving, logging or rebinding ends here
					// with a generic alert, and the grid is not rebound.
					Response.Write(sScript);
				}
			}
		}

		/// <summary>
		/// UpdateRecord   业务逻辑
		/// </summary>
		public void  UpdateRecord()
		{
			if(Page.IsValid)
			{
				try
				{
					//检索数据
					AccountantSubjectItemsDetail objCurrAccountantSubjectItem, objCurrAccountantSubjectItemTemp;
					// The stored record is loaded first so that fields the form does not edit are
					// sent back unchanged.
					objCurrAccountantSubjectItemTemp = new AccountantSubjectItemsDB().GetAccountantSubjectItemsInfo(
						Int32.Parse(dgdAccountantSubjectItem.SelectedItem.Cells[5].Text)
						);

					// Both names refer to the same object, so the assignments below change the
					// record that was just loaded.
					objCurrAccountantSubjectItem = objCurrAccountantSubjectItemTemp;
					//本次数据
					objCurrAccountantSubjectItem.sSubjectItemCode = txtSubjectItemCode.Text;
					objCurrAccountantSubjectItem.sSubjectItemName = txtSubjectItemName.Text;
					objCurrAccountantSubjectItem.sSubjectItemNameEng = txtSubjectItemEng.Text;
					objCurrAccountantSubjectItem.sCurrencySystemCode = ddlCurrency.SelectedItem.Value;
					// The item can be moved to another subject here, because its subject ID is
					// taken from the current ddlSubjectID selection.
					objCurrAccountantSubjectItem.nSubjectID = Int32.Parse( ddlSubjectID.SelectedItem.Value );
					//记录操作
					TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectItem/UpdateRecord()");

					//操作人为当前登录用户
					OperatorDetail objCurrLogin = new OperatorDetail();

					// Only a result of exactly 0 counts as success; any other value, positive or
					// negative, is looked up as an error code.
					FinancialInterfaceSettingMng objCurrAccountantSubjectItemMng = new FinancialInterfaceSettingMng();

					//修改记录，并返回记录结果
					int nRetVal = objCurrAccountantSubjectItemMng.nUpdateAccountantSubjectItems(objCurrAccountantSubjectItem, objCurrLogin);

					//记录操作
					TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectItem/UpdateRecord()",objCurrAccountantSubjectItem,typeof(AccountantSubjectItemsDetail));

					//成功,则显示列表窗口,否则,显示错误代码,通过ErrorInformations表显示对应错误的错误信息提示
					if( nRetVal == 0 )
					{
						//重新绑定列表单，选择第一行
						dgdAccountantSubjectItemBind();
					}
					else
					{
						// Uses the same error-table lookup and alert as the insert path.
						ErrorInformationsDetail objCurrErrorInformations = new ErrorInformationsDB().GetErrorInformationsInfo(nRetVal);
						string sScript = "<script language= javascript>alert('" + "操作数据库错误：" + objCurrErrorInformations.sErrorDescription + "');</script>";
						Response.Write(sScript);
					}

				}
				catch
				{
					//通过<script>提示错误
					string sScript = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
					// Reached on any exception, including a missing grid selection or a
					// non-numeric key in cell 5.
					Response.Write(sScript);
				}
			}

		}
		/// <summary>
		/// DeleteRecord 从数据库中删除一条记录
		/// </summary>
		private void DeleteRecord()
		{
			//记录操作
			TraceDebug.nWriteLog(0,"财务设置","AccountantSubjectItem/DeleteRecord()");

			//操作人为当前登录用户
			OperatorDetail objCurrLogin = new OperatorDetail();

			FinancialInterfaceSettingMng objCurrAccountantSubjectItemMng = new FinancialInterfaceSettingMng();
				
			// Unlike insert and update, delete does not check Page.IsValid, so the page validators
			// do not block it.
			try
			{
				//获取所选行的主键
				int nSubjectItemId = Int32.Parse(dgdAccountantSubjectItem.SelectedItem.Cells[5].Text);

				//删除记录，并返回记录结果
				int nRetVal = objCurrAccountantSubjectItemMng.nDeleteAccountantSubjectItems(nSubjectItemId, objCurrLogin);

				//成功,则显示列表窗口,否则,显示错误代码,通过ErrorInformations表显示对应错误的错误信息提示
				if( nRetVal == 0 )
				{
					//重新绑定列表单，选择第一行
					dgdAccountantSubjectItemBind();
				}
				else
				{
					// A nonzero result is looked up in the error table, and the grid keeps its
					// current rows.
					ErrorInformationsDetail objCurrErrorInformations = new ErrorInformationsDB().GetErrorInformationsInfo(nRetVal);
					string sScript = "<script language= javascript>alert('" + "操作数据库错误：" + objCurrErrorInformations.sErrorDescription + "');</script>";
					Response.Write(sScript);
				}

			}
			catch
			{
				//通过<script>提示错误
				string sScript = "<script language= javascript>alert('操作数据库错误！--删除错误');</script>";
				Response.Write(sScript);
			}

		}
		

		#endregion

		#region 列表控制按钮
		/// <summary>
		/// dgd行选中，显示内容
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgdAccountantSubjectItem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Shows the clicked row's stored values read-only; txtState is left as it was.
			InitData();
			LockUC(false);
		}

		/// <summary>
		/// dgd列表翻页,选中Cell转为 disable,list重绑,选择位置为第一行
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgdAccountantSubjectItem_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{	
			// The page index is set and the grid is rebound to show the new page.
			dgdAccountantSubjectItem.CurrentPageIndex = e.NewPageIndex;
			// The rebind selects the first row of the new page and loads it into the edit fields.
			dgdAccountantSubjectItemBind();
			// When a row is selected after the rebind, the button control's ibtListRefresh is
			// called.
			if( dgdAccountantSubjectItem.SelectedItem != null && dgdAccountantSubjectItem.SelectedItem.Cells[0].Text != null )
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent wires the control events before base.OnInit runs, and
			// CALDETEC_PageInit is called with the page afterwards.
			base.OnInit(e);

			//空间需要初始化
			CALDETEC_PageInit(this);	

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlAllotTypeID.SelectedIndexChanged += new EventHandler(ddlAllotTypeID_SelectedIndexChanged);
			this.ddlProjectID.SelectedIndexChanged += new EventHandler(ddlProjectID_SelectedIndexChanged);
			this.ddlAreaID.SelectedIndexChanged += new EventHandler(ddlAreaID_SelectedIndexChanged);
			this.ddlPeriodID.SelectedIndexChanged += new EventHandler(ddlPeriodID_SelectedIndexChanged);
			this.ddlFloor.SelectedIndexChanged += new EventHandler(ddlFloor_SelectedIndexChanged);
			this.dgdAccountantSubjectItem.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdAccountantSubjectItem_PageIndexChanged);
			this.dgdAccountantSubjectItem.SelectedIndexChanged += new EventHandler(this.dgdAccountantSubjectItem_SelectedIndexChanged);
		
			this.ddlAccountSet.SelectedIndexChanged += new EventHandler(ddlAccountSet_SelectedIndexChanged);
			this.ddlSubjectID.SelectedIndexChanged += new EventHandler(ddlSubjectID_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the lists below the project that the current allocation type uses are rebuilt,
			// top to bottom, because InitFloor reads the area that InitArea has just selected;
			// type 2 needs only the project itself.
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

			// Every filter change ends by rebuilding account set, then subject, then grid, because
			// GetAllotEntity now returns a different entity.
			ddlAccountSet.Items.Clear();
			ddlSubjectID.Items.Clear();
			InitAccountSet();
			InitSubjectItem();
			dgdAccountantSubjectItemBind();
			
		}

		private void ddlAreaID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only type 5 has a list below the area (buildings); for type 3 the area is the entity
			// itself, which the rebuild below picks up.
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
			ddlSubjectID.Items.Clear();
			InitAccountSet();
			InitSubjectItem();
			dgdAccountantSubjectItemBind();
		}

		private void ddlPeriodID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Periods have no dependent list, so only the account set, subject and grid are
			// rebuilt.
			ddlAccountSet.Items.Clear();
			ddlSubjectID.Items.Clear();
			InitAccountSet();
			InitSubjectItem();
			dgdAccountantSubjectItemBind();
		}

		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlAccountSet.Items.Clear();
			ddlSubjectID.Items.Clear();
			InitAccountSet();
			InitSubjectItem();
			dgdAccountantSubjectItemBind();
		}

		//分配类型改变的 切换 项目 区域 楼宇 科目
		private void ddlAllotTypeID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// All four lists are enabled and emptied first, and each type then turns off the ones
			// it does not use; for type 4 the area list stays enabled but empty, because it is
			// cleared and not refilled.
			ddlProjectID.Enabled = true;
			ddlAreaID.Enabled = true;
			ddlPeriodID.Enabled = true;
			ddlFloor.Enabled = true;

			ddlProjectID.Items.Clear();
			ddlPeriodID.Items.Clear();
			ddlFloor.Items.Clear();
			ddlAreaID.Items.Clear();

			// For type 5 the lists are filled in order project, area, period, building, since
			// areas and periods read the project and buildings read the area.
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
					InitProject();
					InitArea();					
					InitPeriod();
					InitFloor();
					break;
			}
			ddlAccountSet.Items.Clear();
			ddlSubjectID.Items.Clear();
			InitAccountSet();
			InitSubjectItem();
			dgdAccountantSubjectItemBind();
		}

		private void ddlAccountSet_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Subjects depend only on the account set, so the filter lists above it are left
			// alone.
			ddlSubjectID.Items.Clear();
			InitSubjectItem();
			dgdAccountantSubjectItemBind();
		}

		private void ddlSubjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}
	}
}
