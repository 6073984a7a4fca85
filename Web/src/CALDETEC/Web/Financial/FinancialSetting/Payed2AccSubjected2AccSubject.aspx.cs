/*
 * Maintains, for one company, the mapping from payment manners to accounting subjects and voucher
 * words, shown in a paged grid with a small edit panel. Page_Load settles the company id in txtID,
 * fills the lookup lists and binds the grid. The allot-type list picks a level from 1 to 5 and
 * enables and cascades the project, area, period and floor lists. Every selection change re-reads
 * the subject list through GetAllotEntity and GetAccountID, which find the account set for the
 * chosen entity. The toolbar runs a small state kept in txtState: Insert sets "new", Update sets
 * "update", and Save dispatches on it. Every successful write rebinds the grid, which locks the
 * editors and copies the selected row back into them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Web;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.Financial.FinancialSetting
{
	public class Payed2AccSubjected2AccSubject : PageBase
	{
		#region "Web 窗体设计器生成的代码"
	
		
		/// <summary>
		/// Holds the company id that every query and write uses, so it must always parse as an int.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		/// <summary>
		/// Edit state: empty after a bind, "new" after Insert, "update" after Update. SaveRecord
		/// ignores any other value.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblBamkName;
		/// <summary>
		/// Cell positions are relied on elsewhere: 1 is the payment manner id, 2 the subject id, 3
		/// the voucher word, 4 the de-voucher word and 5 the record id used by UpdateRecord and
		/// DeleteRecord.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdPayed2AccSubjectSet;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddlAccSubject;
		protected System.Web.UI.WebControls.DropDownList ddlPay;
		protected System.Web.UI.WebControls.DropDownList ddlWord;
		protected System.Web.UI.WebControls.DropDownList ddldeWord;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvPay;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvAccSubject;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
		protected System.Web.UI.WebControls.DropDownList ddlAreaID;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList ddlAllotTypeID;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.UserControl myUCButtonList;


		#endregion

		#region "Page Load"
		/// <summary>
		/// Toolbar handlers are attached on every request, postbacks included, because event wiring
		/// done in code is not kept between requests; without this, button clicks on a postback
		/// would not be dispatched.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			// 工具条的增删改等按钮单击事件
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);

			if(!Page.IsPostBack)
			{
				//先赋予默认值，以避免出错
				txtID.Text = "1";
				//如果在传入的参数中有值，则进行修改
				if (Request.Params["nCompanyID"] != null) txtID.Text = Request.Params["nCompanyID"].ToString();
				// Session is read after the request parameter, so it wins; with nCompanyID 3 in
				// the query and 5 in the session, txtID ends as 5.
				if (Session["nCompanyID"] != null) txtID.Text = Session["nCompanyID"].ToString();
				//从数据库中获得公司信息
				CompaniesDB objCompaniesDB = new CompaniesDB();
				CompaniesDetail objCompaniesDetail=objCompaniesDB.GetCompaniesInfo(int.Parse(txtID.Text));
				lblCompany.Text = objCompaniesDetail.sCompanyName;
				// 将数据绑定到控件
				InitAllotType();
				initPayType();
				initSubject();
				initWord();
				// Binding the grid also locks the editors and loads the first row into them.
				dgdPayed2AccSubjectSetBind(int.Parse(txtID.Text));
                txtState.Text = "";
                // The cascade lists stay disabled and empty until an allot type is chosen.
                ddlProjectID.Enabled = false;
                ddlAreaID.Enabled = false;
                ddlPeriodID.Enabled = false;
                ddlFloor.Enabled = false;

			}
		}
		/// <summary>
		/// Fills the allot-type list from runtime parameters named AllotTypeID; each item's value
		/// is the level number that the switch statements below test.
		/// </summary>
		private void InitAllotType()
		{
			string[] sFiledsArray		=	new string[2];
			string[] sConditionFieldArray	=	new string[1];
			string[] sConditionArray		=	new string[1];

			sFiledsArray[0] = "nID";		
            sFiledsArray[1] = "sParameterValue";
			
			sConditionFieldArray[0] = "sParameterName";
			// Each condition string carries its own comparison operator and is paired by index
			// with sConditionFieldArray.
			sConditionArray[0] ="='AllotTypeID'";

			RunTimeParameterDB runTimeParameterDB = new RunTimeParameterDB();
			RunTimeParameterDetail[] runTimeParameterArray = runTimeParameterDB.GetRunTimeParameterInfo(sFiledsArray, sConditionFieldArray,sConditionArray);
			DataTable runTimeParameterTable = ArraryToDataTable.rConvertArraryToDataTable(runTimeParameterArray, typeof(RunTimeParameterDetail));

			ddlAllotTypeID.DataSource = runTimeParameterTable;
			ddlAllotTypeID.DataValueField = "nID";
			ddlAllotTypeID.DataTextField = "sParameterValue";
			ddlAllotTypeID.DataBind();
		}
		/// <summary>
		/// Finds the account set bound to the current entity and allot type. With allot type 2 and
		/// project 12 selected, the conditions are nAllotEntityID "=12" and nAllotTypeID "=2". It
		/// returns the first row's nAccountSetID, or 0 when the lookup returns null.
		/// </summary>
		private int GetAccountID()
		{
			string[] sFiledsArray		=	new string[1];
			string[] sConditionFieldArray	=	new string[2];
			string[] sConditionArray		=	new string[2];

			sFiledsArray[0] = "nAccountSetID";		
			
			sConditionFieldArray[0] = "nAllotEntityID";
			sConditionFieldArray[1] = "nAllotTypeID";
			sConditionArray[0] ="=" + GetAllotEntity().ToString();
			sConditionArray[1] ="=" + int.Parse(ddlAllotTypeID.SelectedItem.Value).ToString();

			AccountSetAllotDB accountDB = new AccountSetAllotDB();
			AccountSetAllotDetail[] accountDetail = accountDB.GetAccountSetAllotInfo(sFiledsArray, sConditionFieldArray,sConditionArray);
			if (accountDetail !=null)
			{
				return accountDetail[0].nAccountSetID;
			}
			else
				return 0;
		}
		/// <summary>
		/// Maps the allot level to the id of the entity at that level. Company level uses txtID;
		/// the other levels use their own list's selected value. It returns an empty string when
		/// that list has nothing selected or the level is outside 1 to 5.
		/// </summary>
		private string GetAllotEntity()
		{
			string sAreaID = "";
			switch(int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 1: //如果是公司级
					// The int.Parse round trip normalizes the text and throws if it is not
					// numeric.
					sAreaID = int.Parse(txtID.Text).ToString();
					break;
				case 2: //如果是物业级
					if(ddlProjectID.SelectedIndex>-1)
						sAreaID = int.Parse(ddlProjectID.SelectedItem.Value).ToString();
					break;
				case 3: //如果是区域级
					if(ddlAreaID.SelectedIndex>-1)
						sAreaID = int.Parse(ddlAreaID.SelectedItem.Value).ToString();
					break;
				case 4: //期数级
					if(ddlPeriodID.SelectedIndex>-1)
						sAreaID = int.Parse(ddlPeriodID.SelectedItem.Value).ToString();
					break;
				case 5: //如果是楼层级
					if(ddlFloor.SelectedIndex>-1)
						sAreaID = int.Parse(ddlFloor.SelectedItem.Value).ToString();
					break;

			}
			return sAreaID;

		}

		/// <summary>
		/// Lists the subjects of the account set chosen by GetAccountID, so it must run after any
		/// change to the allot type or the entity lists.
		/// </summary>
		private void initSubject()
		{
			string[] sFiledsArray			= new string[2];
			string[] sConditionFieldArray	= new string[1];
			string[] sConditionArray		= new string[1];

			sFiledsArray[0] = "nSubjectID";
			sFiledsArray[1] = "sSubjectName";
			
			sConditionFieldArray[0] = "nAccountSetID";		
			sConditionArray[0] = "=" + GetAccountID();

			AccountantSubjectsDB accountantSubjectsDB		= new AccountantSubjectsDB();
			AccountantSubjectsDetail[] accountantSubjectsArray	= accountantSubjectsDB.GetAccountantSubjectsInfo(sFiledsArray, sConditionFieldArray, sConditionArray);
			DataTable accountantSubjectsTable				= ArraryToDataTable.rConvertArraryToDataTable(accountantSubjectsArray, typeof(AccountantSubjectsDetail));
			ddlAccSubject.DataSource		= accountantSubjectsTable;
			ddlAccSubject.DataValueField	= "nSubjectID";
			ddlAccSubject.DataTextField	= "sSubjectName";
			ddlAccSubject.DataBind();
		}

		/// <summary>
		/// Both voucher-word lists are bound from the same parameter rows, so they always offer the
		/// same choices; the value is sParameterValue and the text is sParameterName.
		/// </summary>
		private void initWord()
		{
			string[] sFiledsArray			= new string[2];
			string[] sConditionFieldArray	= new string[1];
			string[] sConditionArray		= new string[1];

			sFiledsArray[0] = "sParameterValue";
			sFiledsArray[1] = "sParameterName";
			
			sConditionFieldArray[0] = "sParameterName";		
			sConditionArray[0] = "='VoucherWord'";

			RunTimeParameterDB runTimeParameterDB				= new RunTimeParameterDB();
			RunTimeParameterDetail[] runTimeParameterArray	= runTimeParameterDB.GetRunTimeParameterInfo(sFiledsArray,sConditionFieldArray, sConditionArray);
			DataTable runTimeParameterTable				= ArraryToDataTable.rConvertArraryToDataTable(runTimeParameterArray, typeof(RunTimeParameterDetail));
			ddlWord.DataSource		= runTimeParameterTable;
			ddlWord.DataValueField	= "sParameterValue";
			ddlWord.DataTextField	= "sParameterName";
			ddlWord.DataBind();
			ddldeWord.DataSource		= runTimeParameterTable;
			ddldeWord.DataValueField	= "sParameterValue";
			ddldeWord.DataTextField	= "sParameterName";
			ddldeWord.DataBind();
		}
		/// <summary>
		/// Lists only this company's payment manners whose status is 1.
		/// </summary>
		private void initPayType()
		{
			string[] sFiledsArray			= new string[2];
			string[] sConditionFieldArray	= new string[2];
			string[] sConditionArray		= new string[2];

			sFiledsArray[0] = "nPayedMannerID";
			sFiledsArray[1] = "sPayedMannerName";
            
			sConditionFieldArray[0] = "nCompanyID";		
			sConditionArray[0] = "=" + int.Parse(txtID.Text);
            
			sConditionFieldArray[1] = "nPayedMannerStatus";		
			sConditionArray[1] = "= 1";


			PayedMannersDB payedManersDB				= new PayedMannersDB();
			PayedMannersDetail[] payedManersArray	= payedManersDB.GetPayedMannersInfo(sFiledsArray, sConditionFieldArray, sConditionArray);
			DataTable payedManersTable				= ArraryToDataTable.rConvertArraryToDataTable(payedManersArray, typeof(PayedMannersDetail));
			ddlPay.DataSource		= payedManersTable;
			ddlPay.DataValueField	= "nPayedMannerID";
			ddlPay.DataTextField	= "sPayedMannerName";
			ddlPay.DataBind();
		}
		/// <summary>
		/// Lists the company's projects. It is the root of the cascade, and the lower lists read
		/// its selection.
		/// </summary>
		private void InitProject()
		{
			string[] sFiledsArray			= new string[2];
			string[] sConditionFieldArray	= new string[1];
			string[] sConditionArray		= new string[1];

			sFiledsArray[0] = "nProjectID";
			sFiledsArray[1] = "sProjectName";
			
			sConditionFieldArray[0] = "nCompanyID";		
			sConditionArray[0] = "=" + int.Parse(txtID.Text);

			RealtyProjectsDB realtyProjectsDB		= new RealtyProjectsDB();
			RealtyProjectsDetail[] realtyProjectsArray	= realtyProjectsDB.GetRealtyProjectsInfo(sFiledsArray, sConditionFieldArray, sConditionArray);
			DataTable realtyProjectsTable				= ArraryToDataTable.rConvertArraryToDataTable(realtyProjectsArray, typeof(RealtyProjectsDetail));
			ddlProjectID.DataSource		= realtyProjectsTable;
			ddlProjectID.DataValueField	= "nProjectID";
			ddlProjectID.DataTextField	= "sProjectName";
			ddlProjectID.DataBind();
		}
		/// <summary>
		/// Lists the regions of the selected project. When no project is selected, the "= -1"
		/// filter still gives a well-formed condition instead of reading a null SelectedItem.
		/// </summary>
		private void InitArea()
		{
			string[] sFiledsArray			= new string[2];
			string[] sConditionFieldArray	= new string[1];
			string[] sConditionArray		= new string[1];

			sFiledsArray[0] = "nRegionID";
			sFiledsArray[1] = "sRegionName";
			
			sConditionFieldArray[0] = "nProjectID";		
			if (ddlProjectID.SelectedIndex > -1)
				sConditionArray[0] = "=" + int.Parse(ddlProjectID.SelectedItem.Value);
			else
				sConditionArray[0] = "= -1";  //避免报异常

			BuildingRegionsDB buildingRegionsDB		= new BuildingRegionsDB();
			BuildingRegionsDetail[] buildingRegionsArray	= buildingRegionsDB.GetBuildingRegionsInfo(sFiledsArray, sConditionFieldArray, sConditionArray);
			DataTable buildingRegionsTable				= ArraryToDataTable.rConvertArraryToDataTable(buildingRegionsArray, typeof(BuildingRegionsDetail));
			ddlAreaID.DataSource		= buildingRegionsTable;
			ddlAreaID.DataValueField	= "nRegionID";
			ddlAreaID.DataTextField	= "sRegionName";
			ddlAreaID.DataBind();
		}
		/// <summary>
		/// Periods are filtered by project, not by area, so they depend only on the project list.
		/// </summary>
		private void InitPeriod()
		{
			string[] sFiledsArray			= new string[2];
			string[] sConditionFieldArray	= new string[1];
			string[] sConditionArray		= new string[1];

			sFiledsArray[0] = "nID";
			sFiledsArray[1] = "sPeriodName";
			
			sConditionFieldArray[0] = "nProjectID";		
			if(ddlProjectID.SelectedIndex > -1)
				sConditionArray[0] = "=" + int.Parse(ddlProjectID.SelectedItem.Value);
			else
				sConditionArray[0] = "= -1";  //避免报异常

			ProjectPeriodsDB projectPeriodsDB		= new ProjectPeriodsDB();
			ProjectPeriodsDetail[] projectPeriodsArray	= projectPeriodsDB.GetProjectPeriodsInfo(sFiledsArray, sConditionFieldArray, sConditionArray);
			DataTable projectPeriodsTable				= ArraryToDataTable.rConvertArraryToDataTable(projectPeriodsArray, typeof(ProjectPeriodsDetail));
			ddlPeriodID.DataSource		= projectPeriodsTable;
			ddlPeriodID.DataValueField	= "nID";
			ddlPeriodID.DataTextField	= "sPeriodName";
			ddlPeriodID.DataBind();
		}

		/// <summary>
		/// Floor items are buildings of the selected area, so InitArea must have run first for this
		/// list to match the current project.
		/// </summary>
		private void InitFloor()
		{
			string[] sFiledsArray			= new string[2];
			string[] sConditionFieldArray	= new string[1];
			string[] sConditionArray		= new string[1];

			sFiledsArray[0] = "nBuildingID";
			sFiledsArray[1] = "sBuildingName";
			
			sConditionFieldArray[0] = "nRegionID";		
			
			if(ddlAreaID.SelectedIndex > -1)
				sConditionArray[0] = "=" + int.Parse(ddlAreaID.SelectedItem.Value);
			else
				sConditionArray[0] = "= -1";  //避免报异常

			BuildingsDB buildingsDB		= new BuildingsDB();
			BuildingsDetail[] buildingsArray	= buildingsDB.GetBuildingsInfo(sFiledsArray, sConditionFieldArray, sConditionArray);
			DataTable buildingsTable			= ArraryToDataTable.rConvertArraryToDataTable(buildingsArray, typeof(BuildingsDetail));
			ddlFloor.DataSource		= buildingsTable;
			ddlFloor.DataValueField	= "nBuildingID";
			ddlFloor.DataTextField	= "sBuildingName";
			ddlFloor.DataBind();
		}

		/// <summary>
		/// 从数据库中获得支付方式对会计科目，并将之绑定到数据网格上

		/// </summary>
		private int dgdPayed2AccSubjectSetBind(int nCompanyID)
		{
			// Returns 0 when the query returned rows and -1 when it returned null; in both cases
			// the grid is rebound.
			int nRetValue;

			string[] sFiledsArray				= new string[1];
			string[] sConditionFieldArray		= new string[1];
			string[] sConditionArray			= new string[1];

			sFiledsArray[0] = "*";
			
			sConditionFieldArray[0] = "nCompanyID";		
			sConditionArray[0] = "=" + nCompanyID;

			TraceDebug.nWriteLog(0, "财务设置",
				"Payed2AccSubjectSetSetting/dgdPayed2AccSubjectSetBind" +
				txtID.Text);

			PayedManner2AccSubjectDB payedManner2AccSubjectDB				= new PayedManner2AccSubjectDB();
			PayedManner2AccSubjectDetail[] payedManner2AccSubjectArray	= payedManner2AccSubjectDB.GetPayedManner2AccSubjectInfo(sFiledsArray, sConditionFieldArray, sConditionArray);

			TraceDebug.nWriteLog(0, "财务设置", "Payed2AccSubjectSetSetting/dgdPayed2AccSubjectSetBind 取到数据", payedManner2AccSubjectArray, typeof(PayedManner2AccSubjectDetail));

			DataTable payedManner2AccSubjectTable				= ArraryToDataTable.rConvertArraryToDataTable(payedManner2AccSubjectArray, typeof(PayedManner2AccSubjectDetail));

			if(payedManner2AccSubjectArray != null)
			{
				dgdPayed2AccSubjectSet.AllowPaging = true;

				int nRowNum, nPageNum, nPageSize;

				// Page count is the ceiling of rows over page size: 23 rows with a page size of 10
				// gives 23 / 10 + 1 = 3 pages.
				nRowNum		= payedManner2AccSubjectTable.Rows.Count;
				nPageSize	= dgdPayed2AccSubjectSet.PageSize;
				if (nRowNum % nPageSize == 0)
					nPageNum = nRowNum/nPageSize;
				else
					nPageNum = nRowNum/nPageSize+1;

				// Moves an out-of-range page back to 0. With 3 pages and CurrentPageIndex 3, for
				// example after deletions shrank the list, the grid returns to page 0.
				if (nPageNum <= dgdPayed2AccSubjectSet.CurrentPageIndex || dgdPayed2AccSubjectSet.CurrentPageIndex < 0)
					dgdPayed2AccSubjectSet.CurrentPageIndex = 0;

				if (dgdPayed2AccSubjectSet.SelectedIndex == -1 || dgdPayed2AccSubjectSet.SelectedIndex >= nRowNum)
					dgdPayed2AccSubjectSet.SelectedIndex = 0;

				// The selection always ends at 0, so after every rebind InitData copies the first
				// row of the current page into the editors.
				dgdPayed2AccSubjectSet.SelectedIndex = 0;
				nRetValue = 0;
			}
			else
			{
				payedManner2AccSubjectTable.Clear();

				// Paging is turned off when there is no data, so the grid shows no pager.
				dgdPayed2AccSubjectSet.AllowPaging = false;
				nRetValue = -1;
			}
			dgdPayed2AccSubjectSet.DataSource = payedManner2AccSubjectTable;
			dgdPayed2AccSubjectSet.DataBind();

			// Every rebind leaves the page read-only, with the editors showing the selected row.
			LockUC(false);
			InitData();

			return nRetValue;
		}
	
		#endregion

		#region "工具条按钮的单击事件"

		/// <summary>
		/// “增加按钮”的单击事件处理程序，设置锁定状态，设置控件初值
		/// </summary>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Unlocks the editors and resets them to their first items before marking the state as
			// new, so Save will insert.
			LockUC(true);
			NewRecord();
			txtState.Text ="new";
		}

		/// <summary>
		/// "保存按钮 "的单击事件处理程序，完成数据库的插入、修改
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveRecord();
		}
		/// <summary>
		/// Dispatches on txtState; with an empty state, as after any rebind, Save does nothing.
		/// </summary>
		private void SaveRecord()
		{ 
			if (txtState.Text =="new") 
				InsertRecord();
			else if (txtState.Text =="update") 
				UpdateRecord();
		}

		/// <summary>
		/// "删除按钮 "的单击事件处理程序，完成数据库中对应此控件值记录的删除工作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DeleteRecord();
		}

		/// <summary>
		/// "编辑按钮 "的单击事件处理程序，设置锁定状态
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Reloads the editors from the selected row so an edit starts from the stored values,
			// then marks the state for update.
			LockUC(true);
			InitData();
			txtState.Text ="update";
		}

		/// <summary>
		/// "刷新按钮 "的单击事件处理程序，装载上一次存盘的记录
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListRefresh();
		}
	
		#endregion

		#region 函数

		/// <summary>
		/// 设置编辑控件的Enable属性
		/// </summary>
		private void LockUC(bool bLock)
		{
			// Passing true enables the four editors and false disables them; the allot and cascade
			// lists are not affected.
			ddlAccSubject.Enabled = bLock;
			ddlPay.Enabled = bLock;
			ddlWord.Enabled = bLock;
			ddldeWord.Enabled = bLock;
		}

		/// <summary>
		/// 设置初值
		/// </summary>
		private void NewRecord()
		{
			ddlAccSubject.SelectedIndex = 0;
			ddlPay.SelectedIndex = 0;
			ddlWord.SelectedIndex = 0;
			ddldeWord.SelectedIndex = 0;
		}

		/// <summary>
		/// 在列表中选中一条记录
		/// </summary>
		/// <param name="objddl"></param>
		/// <param name="sID"></param>

		private void ddlSeleted(DropDownList objddl,string sID)
		{
			// Scans the items linearly and compares each value as a string with sID. An empty sID
			// or no match leaves the current selection unchanged.
			if(sID != "")
			{
				for(int i=0;i<objddl.Items.Count;i++)
				{
					if(sID == objddl.Items[i].Value.ToString())
					{
						objddl.SelectedIndex = i;
						break;
					}
				}
			}
		}

		private void InitData()
		{
			// Runs only when the grid shows rows, and reads the cells of SelectedItem by the
			// column positions listed on the grid field.
			if (dgdPayed2AccSubjectSet.Items.Count > 0)
			{
				ddlSeleted(ddlPay,dgdPayed2AccSubjectSet.SelectedItem.Cells[1].Text);
				ddlSeleted(ddlAccSubject,dgdPayed2AccSubjectSet.SelectedItem.Cells[2].Text);
				ddlSeleted(ddlWord,dgdPayed2AccSubjectSet.SelectedItem.Cells[3].Text);
				ddlSeleted(ddldeWord,dgdPayed2AccSubjectSet.SelectedItem.Cells[4].Text);

			} // end of if

		}

		/// <summary>
		/// 将控件中的值插入到数据库中，并刷新界面
		/// </summary>
		private void InsertRecord()
		{
			// Writes only when the page validators pass, which include the required-field checks
			// on payment manner and subject.
			if(Page.IsValid == true)
			{
				PayedManner2AccSubjectDetail objPayedManner2AccSubjectDetail= new PayedManner2AccSubjectDetail();
				try
				{
					//然后赋值给需要的参数。
					objPayedManner2AccSubjectDetail.nCompanyID		= int.Parse(txtID.Text);
					objPayedManner2AccSubjectDetail.nPayedMannerID	= int.Parse(ddlPay.SelectedItem.Value);
					objPayedManner2AccSubjectDetail.nSubjectID		= int.Parse(ddlAccSubject.SelectedItem.Value);

					// Voucher words are optional; they are set only when their list has a
					// selection.
					if (ddldeWord.SelectedIndex > -1)
						objPayedManner2AccSubjectDetail.sDeVoucherWord	= ddldeWord.SelectedItem.Value;
					if (ddlWord.SelectedIndex > -1)
						objPayedManner2AccSubjectDetail.sVoucherWord	= ddlWord.SelectedItem.Value;

					objPayedManner2AccSubjectDetail.sCurrencySystemCode = "";
					objPayedManner2AccSubjectDetail.nUserID			= 1;
					TraceDebug.nWriteLog(0, "财务设置", "InsRecord()");
		
					OperatorDetail objOperator		= new OperatorDetail();
					FinancialInterfaceSettingMng myMng	= new FinancialInterfaceSettingMng();
			
					// For insert, any result of 0 or more counts as success. A negative result is
					// an error id that is looked up and shown in a browser alert.
					int nReturn		= myMng.nInsertPayedM2A(objPayedManner2AccSubjectDetail, objOperator);
					TraceDebug.nWriteLog(0, "财务设置", "Payed2AccSubjectSet/InsRecord()", objPayedManner2AccSubjectDetail, typeof(PayedManner2AccSubjectDetail));
                    if(nReturn>=0)
						dgdPayed2AccSubjectSetBind(int.Parse(txtID.Text));
					else
					{
						ErrorInformationsDB errDB						= new ErrorInformationsDB();
						ErrorInformationsDetail errDetail				= errDB.GetErrorInformationsInfo(nReturn);
						// The alert script is written straight into the response ahead of the page
						// output.
						String vErrMsg						= "<script language= javascript>alert('操作数据库错误：" + errDetail.sErrorDescription + "');</script>";
						Response.Write(vErrMsg);
					}
				}
				catch
				{
					// Any exception in the block, including parse failures, ends here with a
					// generic alert, and the grid is not rebound.
					String vErrMsg = "<script language= javascript>alert('操作数据库错误！--新增错误');</script>";
					Response.Write(vErrMsg);
				}
			}
		}

		/// <summary>
		/// 从控件中取值到数据库中，并刷新界面
		/// </summary>

		public void UpdateRecord()
		{
			if(Page.IsValid == true)
			{
				try
				{
					//通过流水号读取会计科目
					PayedManner2AccSubjectDB accSubjectsDB				= new PayedManner2AccSubjectDB();
					// Loads the stored record by the id in column 5 of the selected row; only the
					// fields set below are overwritten, and the rest keep their stored values.
					PayedManner2AccSubjectDetail accSubjectsDetail		= accSubjectsDB.GetPayedManner2AccSubjectInfo(int.Parse(dgdPayed2AccSubjectSet.SelectedItem.Cells[5].Text));

					//然后赋值给需要的参数。
					accSubjectsDetail.nCompanyID		= int.Parse(txtID.Text);
					accSubjectsDetail.nPayedMannerID	= int.Parse(ddlPay.SelectedItem.Value);
					accSubjectsDetail.nSubjectID		= int.Parse(ddlAccSubject.SelectedItem.Value);

					if (ddldeWord.SelectedIndex > -1)
						accSubjectsDetail.sDeVoucherWord	= ddldeWord.SelectedItem.Value;
					if (ddlWord.SelectedIndex > -1)
						accSubjectsDetail.sVoucherWord	= ddlWord.SelectedItem.Value;
					
					TraceDebug.nWriteLog(0, "财务设置", "Payed2AccSubjectSet/UpdateRecord()");
		
					OperatorDetail operatorDetail		= new OperatorDetail();
					FinancialInterfaceSettingMng myMng	= new FinancialInterfaceSettingMng();
			
					int nReturn		= myMng.nUpdatePayedM2A(accSubjectsDetail, operatorDetail);
					TraceDebug.nWriteLog(0, "财务设置", "Payed2AccSubjectSet/UpdateRecord()", accSubjectsDetail, typeof(PayedManner2AccSubjectDetail));

					// Unlike insert, update counts only 0 as success; any other value is looked up
					// as an error id.
					if(nReturn==0)
						dgdPayed2AccSubjectSetBind(int.Parse(txtID.Text));
					else
					{
						ErrorInformationsDB errDB = new ErrorInformationsDB();
						ErrorInformationsDetail errDetail = errDB.GetErrorInformationsInfo(nReturn);
						String vErrMsg = "<script language= javascript>alert('操作数据库错误：" + errDetail.sErrorDescription + "');</script>";
						Response.Write(vErrMsg);
					}
				}
				catch
				{
					String vErrMsg = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
					Response.Write(vErrMsg);
				}
			}
		}

		/// <summary>
		/// 删除一条记录
		/// </summary>
		private void DeleteRecord()
		{
			TraceDebug.nWriteLog(0, "财务设置", "Payed2AccSubjectSet/DeleteRecord()");

			OperatorDetail operatorDetail		= new OperatorDetail();
			FinancialInterfaceSettingMng myMng	= new FinancialInterfaceSettingMng();

			try
			{
				// Deletes the record of the selected grid row. If no row is selected, reading
				// SelectedItem throws and the generic delete alert is shown.
				int nID					= int.Parse(dgdPayed2AccSubjectSet.SelectedItem.Cells[5].Text);
				int nReturn				= myMng.nDeletePayedM2A(nID,operatorDetail);

				TraceDebug.nWriteLog(0,"财务设置", "Payed2AccSubjectSet/DeleteRecord() 执行完成");
		
				// Success rebinds the grid, which may move the page back to 0 and selects the
				// first row.
				if(nReturn==0)
					dgdPayed2AccSubjectSetBind(int.Parse(txtID.Text));
				else
				{
					ErrorInformationsDB errDB				= new ErrorInformationsDB();
					ErrorInformationsDetail errDetail		= errDB.GetErrorInformationsInfo(nReturn);
					String vErrMsg							= "<script language= javascript>alert('操作数据库错误：" + errDetail.sErrorDescription + "');</script>";
					Response.Write(vErrMsg);
				}
			}
			catch
			{
				String vErrMsg = "<script language= javascript>alert('操作数据库错误！--删除错误');</script>";
				Response.Write(vErrMsg);
			}
		}
		#endregion



		/// <summary>
		/// InitializeComponent wires the list, grid and Load handlers before base.OnInit runs;
		/// CALDETEC_PageInit is then called with this page.
		/// </summary>
		protected override void OnInit(EventArgs e)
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

			this.dgdPayed2AccSubjectSet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdPayed2AccSubjectSet_PageIndexChanged);
			this.dgdPayed2AccSubjectSet.SelectedIndexChanged += new System.EventHandler(this.dgdPayed2AccSubjectSet_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		/// <summary>
		/// Refills only the lists below the project for the current level. At floor level, area is
		/// rebuilt before floor because InitFloor reads the area selection. Subjects are then
		/// re-read because the entity may have changed.
		/// </summary>
		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 1: //如果是公司级
					break;
				case 2: //如果是物业级
					break;
				case 3: //如果是区域级
					// Items are cleared before each rebind so the list holds only the new rows.
					ddlAreaID.Items.Clear();
					InitArea();
					break;
				case 4: //期数级
					ddlPeriodID.Items.Clear();
					ddlAreaID.Items.Clear();
					InitArea();
					InitPeriod();
					break;
				case 5: //如果是楼层级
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
		/// Only floor level has a list below the area, so the other levels only refresh subjects.
		/// </summary>
		private void ddlAreaID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 1: //如果是公司级
					break;
				case 2: //如果是物业级
					break;
				case 3: //如果是区域级
					break;
				case 4: //期数级
					break;
				case 5: //如果是楼层级
					ddlFloor.Items.Clear();
					InitFloor();
					break;

			}
		
			ddlAccSubject.Items.Clear();
			initSubject();

		}

		/// <summary>
		/// Period and floor are leaves, so a change to either only re-reads the subject list.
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

		/// <summary>
		/// Enables and clears every cascade list, then disables the lists above the chosen level.
		/// Each Init call binds its list with the first item selected, so the next call in the
		/// chain filters by that item; for example, at level 3 InitArea lists the regions of the
		/// first project.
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


			switch(int.Parse(ddlAllotTypeID.SelectedItem.Value))
			{
				case 1: //如果是公司级
					ddlProjectID.Enabled = false;
					ddlAreaID.Enabled = false;
					ddlPeriodID.Enabled = false;
					ddlFloor.Enabled = false;
					break;
				case 2: //如果是物业级
					ddlAreaID.Enabled = false;
					ddlPeriodID.Enabled = false;
					ddlFloor.Enabled = false;
					InitProject();
					break;
				case 3: //如果是区域级
					ddlPeriodID.Enabled = false;
					ddlFloor.Enabled = false;
					InitProject();
					InitArea();
					break;
				case 4: //期数级
					ddlFloor.Enabled = false;
					InitProject();
					InitPeriod();
					break;
				case 5: //如果是楼层级
					InitProject();
					InitArea();
					InitPeriod();
					InitFloor();
					break;
				// Any level outside 1 to 5 is treated like company level.
				default: //如果是公司级
					ddlProjectID.Enabled = false;
					ddlAreaID.Enabled = false;
					ddlPeriodID.Enabled = false;
					ddlFloor.Enabled = false;
					break;
			}
			// Subjects are re-read for every level, using the entity just chosen by the cascade.
			initSubject();
		}
		/// <summary>
		/// 选中DataGrid中的一行显示其详细信息
		/// </summary>
		private void dgdPayed2AccSubjectSet_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Copies the newly selected row into the editors and locks them, which leaves an edit
			// in progress; txtState is not reset.
			InitData();
			LockUC(false);
		}
		
		/// <summary>
		/// Sets the new page and rebinds, which selects the first row of that page. The toolbar
		/// list is then refreshed when that row's first cell text is not null.
		/// </summary>
		private void dgdPayed2AccSubjectSet_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdPayed2AccSubjectSet.CurrentPageIndex = e.NewPageIndex;

			dgdPayed2AccSubjectSetBind(int.Parse(txtID.Text));

			if (dgdPayed2AccSubjectSet.SelectedItem.Cells[0].Text != null)
				((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListRefresh();
		}
	}
}
