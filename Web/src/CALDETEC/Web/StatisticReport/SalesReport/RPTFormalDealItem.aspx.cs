/*
 * Builds a sales report of formal deal items, filtered by project, region or period, building,
 * unit, floor, house, a date range and customer name. The first request fills the date boxes with
 * today, loads the project list and walks down the dropdown chain, then binds the grid once. Each
 * dropdown change rebuilds only the lists below it, and every list keeps a "-1" entry at the top
 * that means no filter at that level. The query button rebinds the grid from the current
 * selections, and the export button sends the grid as it was last bound to ExportExcel.
 */
#region

using System;
using System.Data;
using System.Web.UI.WebControls;
using CALDETEC.DataAccess;
using CALDETEC.Web;
using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.Common.Debug;

#endregion

namespace CALDETEC.Web.StatisticReport.SalesReport
{
    /// <summary>
    /// RPTFormalDealItem 的摘要说明。
    /// </summary>
    public class RPTFormalDealItem : PageBase
    {
        #region 页面控件

        protected System.Web.UI.WebControls.Label Label9;
        /// <summary>
        /// Top of the cascade project, then region or period, then building, unit, floor and house;
        /// each list's value feeds the key of the list below it.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.DropDownList ddlBuilding;

        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.DropDownList ddlFloor;

        protected System.Web.UI.WebControls.Label Label5;
        /// <summary>
        /// Holds a short date string for the current culture, parsed with DateTime.Parse when the
        /// grid is bound.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtStatStart;


        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.DropDownList ddlRegion;


        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.DropDownList ddlUnit;

        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.DropDownList ddlHouse;


        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.TextBox txtStatEnd;

        protected System.Web.UI.WebControls.Label Label15;
        protected System.Web.UI.WebControls.TextBox txtCustName;


        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox txtPutStart;

        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox txtPutEnd;

        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DropDownList ddlHouseUse;

        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.DropDownList ddlSaleState;

        protected System.Web.UI.WebControls.Label Label10;
        /// <summary>
        /// Period is an alternative to region for narrowing the building list; it is not passed to
        /// the report query itself.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlPeriod;

        protected System.Web.UI.WebControls.ImageButton ibtGO;
        protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;

        protected System.Web.UI.WebControls.Label lblRptName;
        protected System.Web.UI.WebControls.Label lblProjectName;
        protected System.Web.UI.WebControls.Label lblStaticsDate;

        #endregion

        /// <summary>
        /// Rows come from SaleReportDB with an added 1-based "ID" column; the Excel export reads
        /// this grid.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdSale;
        protected System.Web.UI.WebControls.RangeValidator rngStatEnd;
        protected System.Web.UI.WebControls.RangeValidator rngStatStart;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatEnd;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatStart;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="e"></param>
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

        #region 页面初始化函数

        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //可以传CompanyID进来
            if (!Page.IsPostBack)
            {
                // The same culture-dependent short date format is later read back by
                // DateTime.Parse, so both boxes start as a one-day range for today.
                string _sDate = System.DateTime.Today.ToShortDateString();
                txtStatStart.Text = _sDate;
                txtStatEnd.Text = _sDate;

                // Both branches replace this starting value with nGetCompanyID(), parsed through
                // its string form.
                int nCompanyID = 5;
                if (Request.Params["nCompanyID"] != null)
                    nCompanyID = int.Parse(nGetCompanyID().ToString());
                else
                    nCompanyID = int.Parse(nGetCompanyID().ToString());

                ListAllProject(nCompanyID);


                // ListAllProject always leaves at least one row, a "0" placeholder when no project
                // exists, so SelectedItem is set here and a value of 0 still passes the test.
                if (int.Parse(ddlProject.SelectedItem.Value) > -1)
                {
                    ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
                    ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
                }

                // ListAllRegion selects the first real region before putting "-1" in front of it,
                // so with regions present the selection stays on a real region and buildings are
                // listed by region here.
                if (int.Parse(ddlRegion.SelectedItem.Value) > -1)
                    ListAllBuildings(1, int.Parse(ddlRegion.SelectedItem.Value));
                // When no buildings were loaded the list is empty; the placeholder keeps
                // SelectedItem non-null for the next test.
                if (ddlBuilding.Items.Count == 0) ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
                if (int.Parse(ddlBuilding.SelectedItem.Value) > -1)
                    ListAllUnit();
                // ListAllUnit selects nothing after inserting "-1" at index 0, so a DropDownList
                // reports that first item and floors and houses are normally left unloaded on
                // first load.
                if (int.Parse(ddlUnit.SelectedItem.Value) > -1)
                    ListAllFloor();
                if (int.Parse(ddlFloor.SelectedItem.Value) > -1)
                    ListAllHouse();
                // Binds with the default filters so the page shows today's figures without a
                // click.
                dgdSaleBind();
            }
        }

        #region 列表绑定函数

        /// <summary>
        /// 绑定项目列表
        /// </summary>
        /// <returns></returns>
        private bool ListAllProject(int nCompanyID)
        {
            // Never changes, so callers always get true.
            bool _bResult = true;

            // Stays 0 when the session has no role, and 0 is then passed to GetProjects.
            int nRoleID = 0;
            try
            {
                //取所有项目
                nRoleID = int.Parse(Session["nRoleID"].ToString());
                // Level 0 records the role that was read; the catch logs level 1 with the fallback
                // 0.
                TraceDebug.nWriteLog(0, nRoleID.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(1, nRoleID.ToString());
            }

            // Project rows for this company and role; their ProjectID and ProjectName columns
            // drive the dropdown below.
            System.Data.DataTable dtProject = new CALDETEC.DataAccess.RealtyProjectsDB().GetProjects(nCompanyID, nRoleID);

            // An empty table would leave the dropdown without items, and Page_Load reads
            // SelectedItem right after this call.
            if (dtProject.Rows.Count == 0)
            {
                System.Data.DataRow _dr = dtProject.NewRow();
                _dr["ProjectID"] = "0";
                _dr["ProjectName"] = "没有项目";
                dtProject.Rows.InsertAt(_dr, 0);
            }

            ddlProject.DataValueField = "ProjectID";
            ddlProject.DataTextField = "ProjectName";
            ddlProject.DataSource = dtProject;
            ddlProject.DataBind();

            try
            {
                // Restores the project kept in the session; if the key is missing the exception is
                // swallowed and the first bound project stays selected.
                ddlSelected(ddlProject, Session["nProjectID"].ToString());
            }
            catch
            {
            }

            // Always true; the return value is not used by the caller.
            return _bResult;
        }

        /// <summary>
        /// 下拉列表中项目选择
        /// </summary>
        /// <param name="ddlObject"></param>
        /// <param name="ID"></param>
        private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject, string ID)
        {
            // An empty ID or an ID that matches no item leaves the current selection as it is.
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        // Clearing first keeps exactly one item marked Selected, since a
                        // DropDownList cannot render with two.
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// 绑定区域列表
        /// </summary>
        /// <param name="nProjectID"></param>
        private bool ListAllRegion(int nProjectID)
        {
            // True only when at least one region came back; callers ignore it.
            bool _bResult = false;
            ddlRegion.Items.Clear();

            //组织要求传递的参数
            string[] _arrField = new string[2];
            _arrField[0] = "nRegionID";
            _arrField[1] = "sRegionName";

            string[] _arrKey = new string[1];
            _arrKey[0] = "nProjectID";

            string[] _arrValue = new string[1];
            // Values carry their own operator; for project 12 the filter becomes key nProjectID
            // with value " = 12".
            _arrValue[0] = " = " + nProjectID.ToString();

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", _arrField);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", _arrKey);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", _arrValue);

            //调用组建的方法
            CALDETEC.DataAccess.BuildingRegionsDB _bdRegions = new CALDETEC.DataAccess.BuildingRegionsDB();
            BuildingRegionsDetail[] _rBuildingRegions = _bdRegions.GetBuildingRegionsInfo(
                _arrField, _arrKey, _arrValue);

            // Logs the returned array itself, after the query, for tracing.
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", _rBuildingRegions, typeof (BuildingRegionsDetail));

            DataTable _dtTemp = new DataTable();
            if (_rBuildingRegions != null && _rBuildingRegions.Length > 0)
            {
                // The array is turned into a DataTable so the dropdown can bind to it.
                _dtTemp = ArraryToDataTable.rConvertArraryToDataTable(_rBuildingRegions, typeof (BuildingRegionsDetail));
                ddlRegion.DataSource = _dtTemp;
                ddlRegion.DataBind();
                // Marks the first region; the insert below shifts it to index 1 but it keeps its
                // selection.
                ddlRegion.SelectedIndex = 0;
                _bResult = true;
            }
            // Added on both paths, so the list always has at least the "-1" entry even when no
            // region exists.
            ddlRegion.Items.Insert(0, new ListItem("=所有=", "-1"));

            return _bResult;
        }


        /// <summary>
        /// 阶段列表
        /// </summary>
        /// <param name="nProjectID"></param>
        private bool ListAllPeriod(int nProjectID)
        {
            // Same pattern as ListAllRegion: true only when periods were found.
            bool _bResult = false;
            ddlPeriod.Items.Clear();

            //组织要求传递的参数
            string[] _arrField = new string[2];
            _arrField[0] = "nID";
            _arrField[1] = "sPeriodName";

            string[] _arrKey = new string[1];
            _arrKey[0] = "nProjectID";

            string[] _arrValue = new string[1];
            // For project 12 the period filter is nProjectID with value " = 12".
            _arrValue[0] = " = " + nProjectID.ToString();

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", _arrField);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", _arrKey);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", _arrValue);

            //调用组建的方法
            CALDETEC.DataAccess.ProjectPeriodsDB _bdPeriods = new CALDETEC.DataAccess.ProjectPeriodsDB();
            ProjectPeriodsDetail[] _rPeriods = _bdPeriods.GetProjectPeriodsInfo(_arrField, _arrKey, _arrValue);

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", _rPeriods, typeof (ProjectPeriodsDetail));

            DataTable _dtTemp = new DataTable();
            if (_rPeriods != null && _rPeriods.Length > 0)
            {
                _dtTemp = ArraryToDataTable.rConvertArraryToDataTable(_rPeriods, typeof (ProjectPeriodsDetail));
                ddlPeriod.DataSource = _dtTemp;
                ddlPeriod.DataBind();
                // As with regions, the first real period stays selected after the "-1" entry is
                // inserted ahead of it.
                ddlPeriod.SelectedIndex = 0;
                _bResult = true;
            }
            // Guarantees a non-empty list, which the region and period handlers rely on when they
            // set SelectedIndex to 0.
            ddlPeriod.Items.Insert(0, new ListItem("=所有=", "-1"));

            return _bResult;
        }

        /// <summary>
        /// 绑定收楼座列表
        /// </summary>
        /// <param name="nType">1:区域查询 2:阶段查询</param>
        /// <param name="nID">查询用主健</param>
        private bool ListAllBuildings(int nType, int nID)
        {
            // True only when buildings were found; callers ignore the result.
            bool _bResult = false;
            ddlBuilding.Items.Clear();

            //组织要求传递的参数
            string[] _arrField = new string[2];
            _arrField[0] = "nBuildingID";
            _arrField[1] = "sBuildingName";
            string[] _arrKey = new string[1];

            // Any nType other than 1 is treated as a period lookup.
            if (nType == 1)
            {
                _arrKey[0] = "nRegionID";
            }
            else
            {
                _arrKey[0] = "nPeriodID";
            }

            string[] _arrValue = new string[1];
            // For region 7 with nType 1 the filter is nRegionID " = 7".
            _arrValue[0] = " = " + nID.ToString();

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", _arrField);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", _arrKey);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", _arrValue);

            //调用组建的方法
            CALDETEC.DataAccess.BuildingsDB _bdBuildings = new CALDETEC.DataAccess.BuildingsDB();
            BuildingsDetail[] _rBuildings = _bdBuildings.GetBuildingsInfo(
                _arrField, _arrKey, _arrValue);

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", _rBuildings, typeof (BuildingsDetail));

            DataTable _dtTemp = new DataTable();
            if (_rBuildings != null && _rBuildings.Length > 0)
            {
                _dtTemp = ArraryToDataTable.rConvertArraryToDataTable(_rBuildings, typeof (BuildingsDetail));
                ddlBuilding.DataSource = _dtTemp;
                ddlBuilding.DataBind();
                // The first real building stays selected after the "-1" insert, which is what lets
                // ResetUnitFloorHouse go on to load units.
                ddlBuilding.SelectedIndex = 0;
                _bResult = true;
            }
            // Always present, so building SelectedItem is never null after this call.
            ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            return _bResult;
        }

        #endregion

        #endregion

        #region 下拉菜单事件

        /// <summary>
        /// 根据项目ID，绑定区域，阶段等列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Project values are database IDs or the "0" placeholder, so this branch is the usual
            // path.
            if (int.Parse(ddlProject.SelectedItem.Value) > -1)
            {
                ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
                ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));

                // Region takes priority: buildings come from the selected region if one is real,
                // else from the first real period, else the building list falls back to the
                // placeholder.
                if (ddlRegion.Items.Count > 0 && int.Parse(ddlRegion.SelectedItem.Value) > -1)
                    ListAllBuildings(1, int.Parse(ddlRegion.SelectedItem.Value));
                else if (ddlPeriod.Items.Count > 0 && int.Parse(ddlPeriod.SelectedItem.Value) > -1)
                    ListAllBuildings(2, int.Parse(ddlPeriod.SelectedItem.Value));
                else
                {
                    // Neither region nor period gave an ID, so only the "all" entry remains.
                    ddlBuilding.Items.Clear();
                    ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
                }
            }
            else
            {
                // All three lists are rebuilt with only the "-1" entry so later SelectedItem reads
                // still find an item.
                ddlRegion.Items.Clear();
                ddlPeriod.Items.Clear();
                ddlBuilding.Items.Clear();
                ddlRegion.Items.Insert(0, new ListItem("=所有=", "-1"));
                ddlPeriod.Items.Insert(0, new ListItem("=所有=", "-1"));
                ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            // Must run after the building list is settled, because it loads units from the
            // building selected here.
            ResetUnitFloorHouse();
        }

        /// <summary>
        /// 重置单元、楼层、房间列表
        /// </summary>
        private void ResetUnitFloorHouse()
        {
            // Each list is cleared and given the "-1" entry first, so floor and house end up reset
            // even when units are reloaded.
            ddlUnit.Items.Clear();
            ddlUnit.Items.Insert(0, new ListItem("=所有=", "-1"));
            ddlFloor.Items.Clear();
            ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));
            ddlHouse.Items.Clear();
            ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
            // With a real building selected units are listed again; floors and houses stay at
            // "all" until the user picks further down.
            if (ddlBuilding.Items.Count > 0 && int.Parse(ddlBuilding.SelectedItem.Value) > -1)
                ListAllUnit();
        }


        /// <summary>
        /// 根据区域ID，绑定收楼座列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Region and period are used as exclusive filters for the building list, so choosing
            // either side resets the other.
            if (int.Parse(ddlRegion.SelectedItem.Value) > -1)
            {
                // Clearing before setting index 0 moves the period selection to its "-1" entry,
                // which ListAllPeriod always places first.
                ddlPeriod.SelectedIndex = -1;
                ddlPeriod.SelectedIndex = 0;
                // Buildings are reloaded by region ID.
                ListAllBuildings(1, int.Parse(ddlRegion.SelectedItem.Value));
            }
            else
            {
                // With region set back to "all" the period also goes to "all", so no building
                // filter remains.
                ddlPeriod.SelectedIndex = -1;
                ddlPeriod.SelectedIndex = 0;
                ddlBuilding.Items.Clear();
                ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            // Unit, floor and house are rebuilt to match the new building list.
            ResetUnitFloorHouse();
        }

        /// <summary>
        /// 根据阶段ID，绑定收楼座列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Mirror of the region handler: a real period clears the region back to its "-1"
            // entry.
            if (int.Parse(ddlPeriod.SelectedItem.Value) > -1)
            {
                ddlRegion.SelectedIndex = -1;
                ddlRegion.SelectedIndex = 0;
                // Buildings are listed by period ID, nType 2.
                ListAllBuildings(2, int.Parse(ddlPeriod.SelectedItem.Value));
            }
            else
            {
                // Both region and period end at "all", leaving only the building placeholder.
                ddlRegion.SelectedIndex = -1;
                ddlRegion.SelectedIndex = 0;
                ddlBuilding.Items.Clear();
                ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            // Runs last so units match whichever building list was just built.
            ResetUnitFloorHouse();
        }


        /// <summary>
        /// 根据收楼座ID，绑定单元列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only the unit list is reloaded; floors and houses below are always reset because
            // their keys include the old unit.
            if (int.Parse(ddlBuilding.SelectedItem.Value) > -1)
                ListAllUnit();
            else
            {
                // Leaves just the "-1" entry so unit SelectedItem stays readable.
                ddlUnit.Items.Clear();
                ddlUnit.Items.Insert(0, new ListItem("=所有=", "-1"));
            }

            // Floor and house depend on building and unit together, so they are reset on every
            // building change.
            ddlFloor.Items.Clear();
            ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));

            ddlHouse.Items.Clear();
            ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
        }


        /// <summary>
        /// 单元列表
        /// </summary>
        private void ListAllUnit()
        {
            // Units are not fetched on their own; they are taken from every house in the building.
            ddlUnit.Items.Clear();
            HousesDB _bdh = new HousesDB();

            // Uses the single-string form of GetHousesInfo: all columns, key nBuildingID, value
            // such as "=4" for building 4.
            HousesDetail[] _rHouses = _bdh.GetHousesInfo("*", "nBuildingID", "=" + int.Parse(ddlBuilding.SelectedItem.Value).ToString());
            // A null or empty result leaves only the "-1" entry added below.
            if (_rHouses != null && _rHouses.Length > 0)
            {
                // Duplicates are skipped by nUnitSN; houses in units 1, 1 and 2 give two entries,
                // named from the first house seen in each unit.
                for (int i = 0; i < _rHouses.Length; i++)
                    if (ddlUnit.Items.FindByValue(_rHouses[i].nUnitSN.ToString()) == null)
                        ddlUnit.Items.Add(new ListItem(_rHouses[i].sUnitName, _rHouses[i].nUnitSN.ToString()));
            }
            // Inserted last at index 0 with nothing selected, so the dropdown reports "-1" until
            // the user chooses.
            ddlUnit.Items.Insert(0, new ListItem("=所有=", "-1"));
        }

        /// <summary>
        /// 根据单元ID，绑定楼层列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A real unit reloads floors; the house list is left as it was.
            if (int.Parse(ddlUnit.SelectedItem.Value) > -1)
                ListAllFloor();
            else
            {
                // Going back to all units clears both lower lists, since both are keyed on a unit.
                ddlFloor.Items.Clear();
                ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));

                ddlHouse.Items.Clear();
                ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));

            }
        }

        /// <summary>
        /// 楼层列表
        /// </summary>
        private void ListAllFloor()
        {
            // Floors are derived from houses matching both the selected building and unit.
            ddlFloor.Items.Clear();
            string[] strCss = {"*"};
            string[] strKey = {"nBuildingID", "nUnitSN"};
            // Building 4 and unit 2 give the filters nBuildingID " = 4" and nUnitSN " = 2".
            string[] strValue = {" = " + int.Parse(ddlBuilding.SelectedItem.Value).ToString(), " = " + int.Parse(ddlUnit.SelectedItem.Value).ToString()};

            HousesDB _bdh = new HousesDB();
            HousesDetail[] _rHouses = _bdh.GetHousesInfo(strCss, strKey, strValue);
            if (_rHouses != null && _rHouses.Length > 0)
            {
                // Duplicates are dropped by nFloorNo, so each floor appears once however many
                // houses it holds.
                for (int i = 0; i < _rHouses.Length; i++)
                    if (ddlFloor.Items.FindByValue(_rHouses[i].nFloorNo.ToString()) == null)
                        ddlFloor.Items.Add(new ListItem(_rHouses[i].sFloorName, _rHouses[i].nFloorNo.ToString()));
            }
            // Placed first after loading so "all floors" is the initial choice.
            ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));
        }

        /// <summary>
        /// 根据楼层ID，绑定房间列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A real floor reloads houses; "all" leaves only the placeholder.
            if (int.Parse(ddlFloor.SelectedItem.Value) > -1)
                ListAllHouse();
            else
            {
                ddlHouse.Items.Clear();
                ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
        }

        /// <summary>
        /// 房间列表
        /// </summary>
        private void ListAllHouse()
        {
            // Houses are filtered on building, unit and floor together, so all three lists must
            // hold real IDs for a narrow result.
            ddlHouse.Items.Clear();
            string[] strCss = {"*"};
            string[] strKey = {"nBuildingID", "nUnitSN", "nFloorNo"};
            string[] strValue = {" = " + int.Parse(ddlBuilding.SelectedItem.Value).ToString(), " = " + int.Parse(ddlUnit.SelectedItem.Value).ToString(), " = " + int.Parse(ddlFloor.SelectedItem.Value).ToString()};

            HousesDB _bdh = new HousesDB();
            HousesDetail[] _rHouses = _bdh.GetHousesInfo(strCss, strKey, strValue);

            if (_rHouses != null && _rHouses.Length > 0)
            {
                // No de-duplication here; each house is one entry valued by its nHouseID.
                for (int i = 0; i < _rHouses.Length; i++)
                    ddlHouse.Items.Add(new ListItem(_rHouses[i].sHouseName, _rHouses[i].nHouseID.ToString()));
            }

            // "-1" goes first so the default is all houses on the floor.
            ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
        }

        #endregion

        #region 查询事件

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebuilds the report from whatever the dropdowns and text boxes hold now.
            dgdSaleBind();
        }

        #endregion

        #region 绑定DataGrid数据

        private void dgdSaleBind()
        {
            // Header labels are set first; the Excel export later reuses the date label text.
            lblProjectName.Text = "项目名称：" + ddlProject.SelectedItem.Text;
            lblStaticsDate.Text = "日期：";
            // Uses the current culture's parser; text that does not parse throws a FormatException
            // and no grid is bound.
            System.DateTime saleDataTime = System.DateTime.Parse(txtStatStart.Text);
            // A start date in March 5 of year 2024 renders as "2024年3月5日", with no zero padding.
            lblStaticsDate.Text += saleDataTime.Year + "年" + saleDataTime.Month + "月" + saleDataTime.Day + "日";
            lblStaticsDate.Text += "～";
            saleDataTime = System.DateTime.Parse(txtStatEnd.Text);
            lblStaticsDate.Text += saleDataTime.Year + "年" + saleDataTime.Month + "月" + saleDataTime.Day + "日";

            ReportConditionDetail reportConditionDetailTemp = new ReportConditionDetail();

            // Each filter carries its dropdown value directly, so "-1" reaches the query for any
            // level left at "all".
            reportConditionDetailTemp.nProjectID = int.Parse(ddlProject.SelectedItem.Value);
            reportConditionDetailTemp.nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
            reportConditionDetailTemp.nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
            // Unit, floor and house values are the nUnitSN, nFloorNo and nHouseID values the list
            // builders used.
            reportConditionDetailTemp.nUnitSN = int.Parse(ddlUnit.SelectedItem.Value);
            reportConditionDetailTemp.nFloorNO = int.Parse(ddlFloor.SelectedItem.Value);
            // Receives the house list value, which ListAllHouse fills with nHouseID, or "-1".
            reportConditionDetailTemp.sHouseName = ddlHouse.SelectedItem.Value;
            reportConditionDetailTemp.dtBegingDate = System.DateTime.Parse(txtStatStart.Text);
            reportConditionDetailTemp.dtEndDate = System.DateTime.Parse(txtStatEnd.Text);
            // Passed as typed, including an empty string when the box is blank.
            reportConditionDetailTemp.sCustomerName = txtCustName.Text;

            CALDETEC.DataAccess.SaleReportDB saleReportDBTemp = new CALDETEC.DataAccess.SaleReportDB();


            // The date range is passed both inside the condition object and as separate arguments.
            DataTable dtemp = saleReportDBTemp.dtGetRPTFormalDealItem(
                reportConditionDetailTemp,
                System.DateTime.Parse(txtStatStart.Text),
                System.DateTime.Parse(txtStatEnd.Text));
            // Adds a display sequence column; the rows returned carry no such number.
            dtemp.Columns.Add("ID");

            for (int i = 0; i < dtemp.Rows.Count; i++)
            {
                DataRow _dr = dtemp.Rows[i];
                // Numbers start at 1, so three rows get IDs 1, 2 and 3.
                _dr["ID"] = (i + 1);
                // Marks each row unchanged after the numbering so the table holds no pending
                // edits.
                _dr.AcceptChanges();
            }
            dgdSale.DataSource = dtemp;
            dgdSale.DataBind();
        }

        /// <summary>
        /// 把查询出来的报表转为Excel文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Export title joins the date label from the last bind with the report name label,
            // separated by a space.
            string FormName = lblStaticsDate.Text + " " + lblRptName.Text;
            // No rebind happens here, so the exported grid reflects the last query, not filters
            // changed since.
            ExportExcel.exportToExcel(Response, Server, this.dgdSale, FormName, "GroupRpt", "", "", "");
        }

        #endregion
    }
}
