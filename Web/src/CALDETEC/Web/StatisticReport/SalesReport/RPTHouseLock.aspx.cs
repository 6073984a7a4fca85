/*
 * Builds a sales report page that lists locked houses, with filters chosen through a chain of
 * dependent drop-down lists: project, then region or period, then building, unit, floor and house.
 * On the first request, Page_Load fills the date boxes and the house-use list, walks this chain
 * from the project down, and binds the report grid once. On postbacks, each list's change handler
 * rebuilds only the lists below it and resets their "=所有=" (value -1) entry, so a stale child
 * choice never survives a parent change. dgdSaleBind turns the current selections and dates into a
 * ReportConditionDetail, fetches the rows through SaleReportDB and binds them to dgdSale. The
 * Excel button exports whatever the grid currently shows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// RPTHouseLock 的摘要说明。
	/// </summary>
	public class RPTHouseLock : PageBase
	{
		protected System.Web.UI.WebControls.Label Label9;
		/// <summary>
		/// Every filter list below ends up with an "=所有=" item of value -1 at index 0, and the
		/// handlers treat any value above -1 as a real selection to filter by.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.DropDownList ddlHouse;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlHouseUse;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlSaleState;
		protected System.Web.UI.WebControls.Label Label3;
		/// <summary>
		/// txtPutStart and txtPutEnd hold the date range passed to the report query, and txtStatEnd
		/// holds the lock cut-off date. All three are read with DateTime.Parse in dgdSaleBind.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPutStart;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtPutEnd;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtStatEnd;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdSale;
		protected System.Web.UI.WebControls.TextBox txtCustName;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvPutStart;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvPutEnd;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatEnd;
		protected System.Web.UI.WebControls.RangeValidator rngPutStart;
		protected System.Web.UI.WebControls.RangeValidator rngPutEnd;
		protected System.Web.UI.WebControls.RangeValidator rngStatStart;
		protected System.Web.UI.WebControls.RangeValidator rngStatEnd;
		/// <summary>
		/// Its text forms the second half of the exported Excel file name.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblRptName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		#region Page_Load
		/// <summary>
		/// All list building happens only on the first request. Postbacks rely on view state and on
		/// the change handlers to keep the lists consistent.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (! Page.IsPostBack)
			{
				// Today's date in the server's short-date format starts each date box, so the
				// first bind below has readable dates to parse.
				string s=System.DateTime.Today.ToShortDateString();
				
				txtPutStart.Text=s;					  
				txtPutEnd.Text=s;
				txtStatEnd.Text=s;

				// InitRuntimeParam only appends items, so it must run once per page life, which
				// the IsPostBack guard ensures.
				InitRuntimeParam();  //初始化控件
				int nCompanyID=5;
				if(Request.Params["nCompanyID"]!=null)
					nCompanyID=int.Parse(nGetCompanyID().ToString());
				else
					nCompanyID=int.Parse(nGetCompanyID().ToString());

				// After this call, ddlProject always has at least one item, because an empty
				// result gets a placeholder row with value 0, so SelectedItem below is not null.
				ListAllProject(nCompanyID);    //列出该用户所能操作的项目 
				// The list methods bind their data, select index 0, and then insert "=所有=" in
				// front. The selected item therefore stays the first real row. For example,
				// regions 7 and 9 become [-1, 7, 9] with 7 still selected, so the first region's
				// buildings are listed here.
				if(int.Parse(ddlProject.SelectedItem.Value)>-1)
				{
					ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
                    ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				}
				// On first load the region filter, not the period filter, drives the building
				// list. Type 1 selects buildings by nRegionID.
				if(int.Parse(ddlRegion.SelectedItem.Value)>-1)
					ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				// ddlBuilding is still empty only when ListAllBuildings was skipped, because that
				// method always adds its own "=所有=" item. This line gives the list a selectable
				// item so the next check can read SelectedItem.
				if(ddlBuilding.Items.Count == 0) ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
                // ListAllUnit leaves "=所有=" selected, so on first load the unit, floor and house
                // levels normally stay at "all".
                if(int.Parse(ddlBuilding.SelectedItem.Value)>-1)
                    ListAllUnit();
				if(int.Parse(ddlUnit.SelectedItem.Value)>-1)
                    ListAllFloor();
				if(int.Parse(ddlFloor.SelectedItem.Value)>-1)
					ListAllHouse();

                // Binds the report once with the default filters and today's dates, so the page
                // opens with data.
                dgdSaleBind();          //绑定列表
			}

		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit, so the Load handler and control events
		/// are attached before the framework raises them.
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
            this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
            this.ddlBuilding.SelectedIndexChanged += new System.EventHandler(this.ddlBuilding_SelectedIndexChanged);
            this.ddlFloor.SelectedIndexChanged += new System.EventHandler(this.ddlFloor_SelectedIndexChanged);
            this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
            this.ddlUnit.SelectedIndexChanged += new System.EventHandler(this.ddlUnit_SelectedIndexChanged);
            this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
            this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
            this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


        #region 初始化运行参数
        /// <summary>
        /// 初始化运行参数
        /// 房屋使用、
        /// </summary>
        private void InitRuntimeParam()
        {
            // Loads the house-use choices from run-time parameters whose sParameterName is
            // 'HouseUseID'. Each item shows sParameterCaption and has nID as its value.
            int i = 0;

            RunTimeParameterDB objRunTimeDB = new RunTimeParameterDB();

            //房屋使用
            RunTimeParameterDetail[] objParameterUses = objRunTimeDB.GetRunTimeParameterInfo("*", "sParameterName", "='HouseUseID'");
            if (objParameterUses != null && objParameterUses.Length > 0)
            {
                for (i = 0; i < objParameterUses.Length; i++)
                    ddlHouseUse.Items.Add(new ListItem(objParameterUses[i].sParameterCaption, objParameterUses[i].nID.ToString()));
            }
            // Inserted after the loop, so "所有" (value -1) is always the first and default item,
            // even when no parameters come back.
            ddlHouseUse.Items.Insert(0, new ListItem("所有", "-1"));
        }
        #endregion

		#region ListAllProject 绑定指定公司下用户可操作的项目
		/// <summary>
		/// 绑定指定公司下用户可操作的项目
		/// </summary>
		/// <param name="nCompanyID">公司SN</param>
		private bool ListAllProject(int nCompanyID)
		{
			// The result is always true. No path here sets it to false.
			bool bolListAllProject=true;
			// If Session has no nRoleID or it does not parse as an integer, the catch keeps
			// nRoleID at 0 and logs that value under a different log type instead of failing.
			int nRoleID=0;//业本部中心等下的角色信息不储存
			try
			{
				nRoleID=int.Parse(Session["nRoleID"].ToString()); 
			    TraceDebug.nWriteLog((int)UserType.PlatformInfo,nRoleID.ToString());

			}
			catch
			{
				TraceDebug.nWriteLog((int)UserType.CallFunctionInfo,nRoleID.ToString());
			}
			RealtyProjectsDB objRealtyProjectsDB=new RealtyProjectsDB();
			System.Data.DataTable objDataTable= objRealtyProjectsDB.GetProjects(nCompanyID,nRoleID);
			// An empty project table would leave the list empty and break the SelectedItem reads
			// in Page_Load. A single "没有项目" row with ProjectID "0" prevents that.
			if(objDataTable.Rows.Count==0)
			{
				DataRow objNewRow;
				objNewRow=objDataTable.NewRow( );
				objNewRow["ProjectID"]="0";
				objNewRow["ProjectName"]="没有项目";
				objDataTable.Rows.InsertAt(objNewRow,0);
			}

			ddlProject.DataValueField="ProjectID";
			ddlProject.DataTextField="ProjectName";
			ddlProject.DataSource=objDataTable;
			ddlProject.DataBind();

			// Preselects the project kept in Session, if any. A missing session value throws
			// inside the try and is ignored, so the first bound project stays selected.
			try
			{
				ddlSelected(ddlProject,Session["nProjectID"].ToString());
			}
			catch
			{}
			return bolListAllProject;
		}
		#endregion

		#region 使listControl选中指定的项
		/// <summary>
		/// Selects the item whose value equals ID exactly, as a string. An empty ID, or an ID that
		/// matches no item, leaves the current selection unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if(ID!="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID==ddlObject.Items[i].Value.ToString())
					{
						// Clears the existing selection first. Otherwise two items would be marked
						// selected, which a DropDownList rejects when it renders.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}
		#endregion

		#region 列出指定项目下所有的园区表
		/// <param name="nProjectID"></param>
		private bool ListAllRegion(int nProjectID)
		{
			// Returns true only when at least one region was bound. The caller in this page
			// ignores the result.
			bool bolListAllRegion=false;
			ddlRegion.Items.Clear();

			string[] sSelectCase=new string[2];
			string[] sFieldName=new string[1];
			string[] sFieldValue=new string[1];
            
			sSelectCase[0]="nRegionID";
			sSelectCase[1]="sRegionName";

			sFieldName[0]="nProjectID";
			// The filter value carries its own comparison operator, so the data layer receives the
			// condition nProjectID " = 5" for project 5.
			sFieldValue[0]=" = "+nProjectID.ToString();

			TraceDebug.nWriteLog((int)UserType.PlatformInfo,"营销:价格调整:界面层","ListAllRegion",sSelectCase);
			TraceDebug.nWriteLog((int)UserType.PlatformInfo,"营销:价格调整:界面层","ListAllRegion",sFieldName);
			TraceDebug.nWriteLog((int)UserType.PlatformInfo,"营销:价格调整:界面层","ListAllRegion",sFieldValue);
			
			BuildingRegionsDB objBuildingRegionsDB=new BuildingRegionsDB();
			BuildingRegionsDetail[] objRegions =objBuildingRegionsDB.GetBuildingRegionsInfo(sSelectCase,sFieldName,sFieldValue);
			TraceDebug.nWriteLog((int)UserType.PlatformInfo,"营销:价格调整:界面层","ListAllRegion",objRegions,typeof(BuildingRegionsDetail));
			DataTable objDataTable =new DataTable();
			if(objRegions!=null && objRegions.Length>0)
			{
				objDataTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objRegions,typeof(BuildingRegionsDetail));
				
				ddlRegion.DataSource=objDataTable;
				ddlRegion.DataBind();
				ddlRegion.SelectedIndex=0;
				bolListAllRegion=true;
			}
            // Added last so it sits at index 0 in every case. A project with no regions leaves
            // only this item, which is then selected.
            ddlRegion.Items.Insert(0, new ListItem("=所有=", "-1"));
			return bolListAllRegion;
		}
        #endregion
        #region ListAllPeriod 列出指定项目下所有的区期表
        /// <param name="nProjectID"></param>
        private bool ListAllPeriod(int nProjectID)
        {
            // Mirrors ListAllRegion for project periods, with nID as the value and sPeriodName as
            // the text. Like ListAllRegion, it leaves the first real period selected after
            // inserting "=所有=".
            bool bolListAllPeriod = false;
            ddlPeriod.Items.Clear();

            string[] sSelectCase = new string[2];
            string[] sFieldName = new string[1];
            string[] sFieldValue = new string[1];

            sSelectCase[0] = "nID";
            sSelectCase[1] = "sPeriodName";

            sFieldName[0] = "nProjectID";
            sFieldValue[0] = " = " + nProjectID.ToString();

            TraceDebug.nWriteLog((int)UserType.PlatformInfo, "营销:价格调整:界面层", "ListAllPeriod", sSelectCase);
            TraceDebug.nWriteLog((int)UserType.PlatformInfo, "营销:价格调整:界面层", "ListAllPeriod", sFieldName);
            TraceDebug.nWriteLog((int)UserType.PlatformInfo, "营销:价格调整:界面层", "ListAllPeriod", sFieldValue);

            ProjectPeriodsDB objProjectPeriodsDB = new ProjectPeriodsDB();
            ProjectPeriodsDetail[] objPeriod = objProjectPeriodsDB.GetProjectPeriodsInfo(sSelectCase, sFieldName, sFieldValue);
            TraceDebug.nWriteLog((int)UserType.PlatformInfo, "营销:价格调整:界面层", "ListAllPeriod", objPeriod, typeof(ProjectPeriodsDetail));
            DataTable objDataTable = new DataTable();
            if (objPeriod != null && objPeriod.Length > 0)
            {
                objDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objPeriod, typeof(ProjectPeriodsDetail));

                ddlPeriod.DataSource = objDataTable;
                ddlPeriod.DataBind();
                ddlPeriod.SelectedIndex = 0;
                bolListAllPeriod = true;
            }
            ddlPeriod.Items.Insert(0, new ListItem("=所有=", "-1"));
            return bolListAllPeriod;
        }
		#endregion
		#region ListAllBuildings 列出指定园区或区期下所有的物理楼栋表
		/// <param name="nType">1代表园区，2代表区期</param>
		/// <param name="nID">园区id或区期id</param>
		private bool ListAllBuildings(int nType,int nID)
		{
			bool bolListAllBuildings=false;
			ddlBuilding.Items.Clear();

			string[] sSelectCase=new string[2];
			string[] sFieldName=new string[1];
			string[] sFieldValue=new string[1];

			sSelectCase[0]="nBuildingID";
			sSelectCase[1]="sBuildingName";
			
			if(nType==1)
			{
				sFieldName[0]="nRegionID";
				sFieldValue[0]=" = "+nID.ToString();
			}
			else
			{
				sFieldName[0]="nPeriodID";
				sFieldValue[0]=" = "+nID.ToString();

			}


			TraceDebug.nWriteLog((int)UserType.PlatformInfo,"营销:价格调整:界面层","ListAllBuildings",sSelectCase);
			TraceDebug.nWriteLog((int)UserType.PlatformInfo,"营销:价格调整:界面层","ListAllBuildings",sFieldName);
			TraceDebug.nWriteLog((int)UserType.PlatformInfo,"营销:价格调整:界面层","ListAllBuildings",sFieldValue);

			BuildingsDB objBuildingsDB=new BuildingsDB();
			BuildingsDetail[] objBuildings =objBuildingsDB.GetBuildingsInfo(sSelectCase,sFieldName,sFieldValue);
			TraceDebug.nWriteLog((int)UserType.PlatformInfo,"营销:价格调整:界面层","ListAllBuildings",objBuildings,typeof(BuildingsDetail));
			DataTable objDataTable =new DataTable();
			if(objBuildings!=null && objBuildings.Length>0)
			{
				objDataTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objBuildings,typeof(BuildingsDetail));
				
				ddlBuilding.DataSource=objDataTable;
				ddlBuilding.DataBind();
				ddlBuilding.SelectedIndex=0;
				bolListAllBuildings=true;
			}
			// This list always ends with "=所有=" at index 0, even when no buildings match. The
			// later SelectedItem reads rely on that.
			ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
			return bolListAllBuildings;
		}
		#endregion

		#region ddlProject_SelectedIndexChanged
		/// <summary>
		/// Rebuilds regions and periods for the chosen project, then lists buildings from the
		/// region if a real one is selected, otherwise from the period. If neither is real,
		/// buildings fall back to just "=所有=".
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlProject.SelectedItem.Value)>-1)
			{
				ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
                ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));

				if(ddlRegion.Items.Count>0 && int.Parse(ddlRegion.SelectedItem.Value)>-1)
					ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				else if(ddlPeriod.Items.Count>0 && int.Parse(ddlPeriod.SelectedItem.Value)>-1)
					ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
				else
				{
					ddlBuilding.Items.Clear();
					ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
				}
			}
			else
			{
				// A project value of -1 or lower collapses all three dependent lists to a single
				// "=所有=" item.
				ddlRegion.Items.Clear();
				ddlPeriod.Items.Clear();
				ddlBuilding.Items.Clear();

				ddlRegion.Items.Insert(0, new ListItem("=所有=", "-1"));
				ddlPeriod.Items.Insert(0, new ListItem("=所有=", "-1"));
				ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
			}
			// Always true here, because both branches leave ddlBuilding with an item. The call
			// then resets the unit, floor and house lists to match the new buildings.
			if(ddlBuilding.Items.Count>0)
				ddlBuilding_SelectedIndexChanged(sender, e);

		}
		#endregion

		#region ddlRegion_SelectedIndexChanged
		/// <summary>
		/// Region and period are alternative building filters. Choosing a region moves the period
		/// back to index 0, its "=所有=" item, so the building list reflects only the region.
		/// </summary>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			if(int.Parse(ddlRegion.SelectedItem.Value)>-1)
			{
                // Setting the index to -1 first clears the current selection, and then index 0
                // selects "=所有=".
                ddlPeriod.SelectedIndex = -1;
                ddlPeriod.SelectedIndex = 0;
                ListAllBuildings(1, int.Parse(ddlRegion.SelectedItem.Value));
			}
			else
			{
                ddlPeriod.SelectedIndex = -1;
                ddlPeriod.SelectedIndex = 0;
                ddlBuilding.Items.Clear();
                ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
			}
			ddlBuilding_SelectedIndexChanged(sender, e);

		}
		#endregion

        #region ddlPeriod_SelectedIndexChanged
        /// <summary>
        /// The counterpart of the region handler: choosing a period resets the region list to
        /// "=所有=" and lists buildings by period with type 2.
        /// </summary>
        private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            if (int.Parse(ddlPeriod.SelectedItem.Value) > -1)
            {
                ddlRegion.SelectedIndex = -1;
                ddlRegion.SelectedIndex = 0;
                ListAllBuildings(2, int.Parse(ddlPeriod.SelectedItem.Value));
            }
            else
            {
                ddlRegion.SelectedIndex = -1;
                ddlRegion.SelectedIndex = 0;
                ddlBuilding.Items.Clear();
                ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            ddlBuilding_SelectedIndexChanged(sender, e);

        }
        #endregion

		#region ddlBuilding_SelectedIndexChanged
		/// <summary>
		/// Called directly by the project, region and period handlers as well as by the control's
		/// own event. It always leaves floor and house at a lone "=所有=", because they depend on a
		/// unit that has just changed.
		/// </summary>
		private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (int.Parse(ddlBuilding.SelectedItem.Value) > -1) ListAllUnit(); 
            else
            {
                ddlUnit.Items.Clear();
                ddlUnit.Items.Insert(0, new ListItem("=所有=", "-1"));
            }

            ddlFloor.Items.Clear();
            ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));

            ddlHouse.Items.Clear();
            ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
		}

        /// <summary>
        /// Units come from the houses of the selected building. Several houses share a unit, so
        /// FindByValue skips a unit number already added, and the first sUnitName seen for each
        /// nUnitSN is kept.
        /// </summary>
        private void ListAllUnit()
        {
            ddlUnit.Items.Clear();

            //单元号
            HousesDB objHousesDB = new HousesDB();
            // The building value is parsed back to int before use, so only a number reaches the "
            // =" condition string.
            HousesDetail[] objHousesDetails = objHousesDB.GetHousesInfo("*", "nBuildingID", "=" + int.Parse(ddlBuilding.SelectedItem.Value).ToString());
            if (objHousesDetails != null && objHousesDetails.Length > 0)
            {
                for (int i = 0; i < objHousesDetails.Length; i++)
                    if (ddlUnit.Items.FindByValue(objHousesDetails[i].nUnitSN.ToString()) == null)
                        ddlUnit.Items.Add(new ListItem(objHousesDetails[i].sUnitName, objHousesDetails[i].nUnitSN.ToString()));
            }
            ddlUnit.Items.Insert(0, new ListItem("=所有=", "-1"));
        }

        #endregion

        #region ddlUnit_SelectedIndexChanged

        /// <summary>
        /// A real unit lists its floors. Choosing "=所有=" clears both the floor list and the house
        /// list to a lone "=所有=".
        /// </summary>
        private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (int.Parse(ddlUnit.SelectedItem.Value) > -1) ListAllFloor();			
			else
			{
                ddlFloor.Items.Clear();
                ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));

                ddlHouse.Items.Clear();
                ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
			}
        }

        /// <summary>
        /// Floors are the distinct nFloorNo values among houses in the selected building and unit.
        /// Duplicates are skipped as in ListAllUnit, with sFloorName as the text.
        /// </summary>
        private void ListAllFloor()
        {
            ddlFloor.Items.Clear();


            string[] sSelectCase = new string[1];
            string[] sFieldName = new string[2];
            string[] sFieldValue = new string[2];

            sSelectCase[0] = "*";
            // Both conditions are sent together, and the data layer receives them as parallel name
            // and value arrays of equal length.
            sFieldName[0] = "nBuildingID"; sFieldValue[0] = " = " + int.Parse(ddlBuilding.SelectedItem.Value).ToString();
            sFieldName[1] = "nUnitSN"; sFieldValue[1] = " = " + int.Parse(ddlUnit.SelectedItem.Value).ToString();

            HousesDB objHousesDB = new HousesDB();
            HousesDetail[] objHousesDetails = objHousesDB.GetHousesInfo(sSelectCase, sFieldName, sFieldValue);
            if (objHousesDetails != null && objHousesDetails.Length > 0)
            {
                for (int i = 0; i < objHousesDetails.Length; i++)
                    if (ddlFloor.Items.FindByValue(objHousesDetails[i].nFloorNo.ToString()) == null)
                        ddlFloor.Items.Add(new ListItem(objHousesDetails[i].sFloorName, objHousesDetails[i].nFloorNo.ToString()));
            }
            ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));
        }

        #endregion

        #region ddlFloor_SelectedIndexChanged

        private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (int.Parse(ddlFloor.SelectedItem.Value) > -1) ListAllHouse();			
			else
			{
                ddlHouse.Items.Clear();
                ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
			}
        }

        /// <summary>
        /// Lists every house in the selected building, unit and floor. Entries are not
        /// de-duplicated, because each house has its own nHouseID as its value.
        /// </summary>
        private void ListAllHouse()
        {
            ddlHouse.Items.Clear();


            string[] sSelectCase = new string[1];
            string[] sFieldName = new string[3];
            string[] sFieldValue = new string[3];

            sSelectCase[0] = "*";
            sFieldName[0] = "nBuildingID"; sFieldValue[0] = " = " + int.Parse(ddlBuilding.SelectedItem.Value).ToString();
            sFieldName[1] = "nUnitSN"; sFieldValue[1] = " = " + int.Parse(ddlUnit.SelectedItem.Value).ToString();
            sFieldName[2] = "nFloorNo"; sFieldValue[2] = " = " + int.Parse(ddlFloor.SelectedItem.Value).ToString();

            HousesDB objHousesDB = new HousesDB();
            HousesDetail[] objHousesDetails = objHousesDB.GetHousesInfo(sSelectCase, sFieldName, sFieldValue);
            if (objHousesDetails != null && objHousesDetails.Length > 0)
            {
                // The text is the floor number followed directly by sHouseNo. For example, floor 3
                // and house number "02" display as "302".
                for (int i = 0; i < objHousesDetails.Length; i++)
                    ddlHouse.Items.Add(new ListItem(objHousesDetails[i].nFloorNo.ToString() + objHousesDetails[i].sHouseNo, objHousesDetails[i].nHouseID.ToString()));
            }
            ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
        }

        #endregion

        #region ibtGO_Click

        /// <summary>
        /// Rebinds the grid with the current filter values. Nothing is cached between clicks.
        /// </summary>
        private void ibtGO_Click(object sender, ImageClickEventArgs e)
        {
            dgdSaleBind();
        }
        #endregion

        #region dgdSaleBind
        /// <summary>
        /// Each filter takes the value of its list. A list left on "=所有=" passes -1. Date text that
        /// DateTime.Parse cannot read throws here, and the grid is not rebound.
        /// </summary>
        private void dgdSaleBind()
        {
            lblProjectName.Text = "项目名称：" + ddlProject.SelectedItem.Text;
            lblStaticsDate.Text = "锁定截止日期：";
            System.DateTime dt = System.DateTime.Parse(txtStatEnd.Text);
            // Builds the label from the year, month and day, joined by 年, 月 and 日 with no zero
            // padding. The export file name reuses this text.
            lblStaticsDate.Text += dt.Year.ToString() + "年" + dt.Month.ToString() + "月" + dt.Day.ToString() + "日";
            ReportConditionDetail objReportCondition = new ReportConditionDetail();
            objReportCondition.nProjectID = int.Parse(ddlProject.SelectedItem.Value);
            objReportCondition.nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
            objReportCondition.nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
            objReportCondition.nUnitSN = int.Parse(ddlUnit.SelectedItem.Value);
            objReportCondition.nFloorNO = int.Parse(ddlFloor.SelectedItem.Value);
            // Despite the field name, this carries the selected house id as text, and "-1" when
            // all houses are chosen.
            objReportCondition.sHouseName = int.Parse(ddlHouse.SelectedItem.Value).ToString();
            objReportCondition.dtEndDate = System.DateTime.Parse(txtStatEnd.Text);
            objReportCondition.sCustomerName = txtCustName.Text;
            objReportCondition.nHouseUseID = int.Parse(ddlHouseUse.SelectedItem.Value);
            SaleReportDB objSaleReportDB = new SaleReportDB();
            // The put-start and put-end dates go as separate arguments, while txtStatEnd travels
            // inside the condition as dtEndDate.
            RptLockHouseDetail[] objLockHouse = objSaleReportDB.rGetRptLockHouseDetail(objReportCondition, System.DateTime.Parse(txtPutStart.Text), System.DateTime.Parse(txtPutEnd.Text));

            DataTable objDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objLockHouse, typeof(RptLockHouseDetail));

            dgdSale.DataSource = objDataTable;
            dgdSale.DataBind();
        }
        #endregion
        #region ibtConcertToExcel_Click

        private void ibtConcertToExcel_Click(object sender, ImageClickEventArgs e)
        {
            // The file name is the cut-off label, a space, and the report name label. The cut-off
            // label reflects the last bind, not any date edited since then.
            string filename = lblStaticsDate.Text + " " + lblRptName.Text;

            // Exports dgdSale as currently bound. Its rows persist from the last bind on an
            // earlier request, so the file matches the rows on screen.
            ExportExcel.exportToExcel(Response, Server, dgdSale, filename, "GroupRpt", "", "", "");
        }
        #endregion
    }

}
