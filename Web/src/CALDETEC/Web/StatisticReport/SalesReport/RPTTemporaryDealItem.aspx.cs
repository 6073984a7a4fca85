/*
 * Builds a temporary deal item statistics page: on first load it fills cascading filter dropdowns
 * and binds the report grid for today's date. The dropdowns cascade in order: project, then region
 * or period (only one is active at a time), then building, unit, floor and house. Each level's
 * load method refills its list and adds a "-1" placeholder at index 0, and every change handler
 * resets or reloads the levels below it. The grid query in dgdSaleBind reads only the selected
 * project and the two statistic date boxes. The Excel export reuses the labels that the last grid
 * bind wrote.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
    /// <summary>
    /// 临时处理项统计
    /// </summary>
    public class RPTTemporaryDealItem : PageBase
    {
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.ImageButton ibtGO;
        protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
        protected System.Web.UI.WebControls.Label lblRptName;
        protected System.Web.UI.WebControls.Label lblProjectName;
        protected System.Web.UI.WebControls.Label lblStaticsDate;
        /// <summary>
        /// Bound only by dgdSaleBind; the Excel export sends whatever this grid currently holds.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdSale;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.DropDownList ddlBuilding;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.DropDownList ddlFloor;
        /// <summary>
        /// txtStatStart and txtStatEnd hold date text that DateTime.Parse reads in dgdSaleBind, so
        /// any text that does not parse makes the bind throw FormatException.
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
        protected System.Web.UI.WebControls.DropDownList ddlPeriod;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Both date boxes start as today's short date string, so the first bind covers a
                // single day.
                string strStatDate = System.DateTime.Today.ToShortDateString();
                txtStatStart.Text = txtStatEnd.Text = strStatDate;


                int nCompanyID = 5;
                // Either branch ends with the value of nGetCompanyID(), because the query
                // parameter is accepted only when its text equals that value.
                if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].ToString() == nGetCompanyID().ToString())
                    nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
                else
                    nCompanyID = int.Parse(nGetCompanyID().ToString());

                ListAllProject(nCompanyID);
                // ListAllProject always leaves at least one item, falling back to a "0" row, so
                // SelectedItem exists here; a value of 0 still counts as a real project and loads
                // its regions and periods.
                if (int.Parse(ddlProject.SelectedItem.Value) > -1)
                {
                    ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
                    ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
                }

                // ListAllRegion marks its first fetched region selected before inserting the
                // placeholder ahead of it, so after a successful load the first real region, not
                // "-1", is the selection and its buildings are loaded.
                if (int.Parse(ddlRegion.SelectedItem.Value) > -1)
                    ListAllBuildings(1, int.Parse(ddlRegion.SelectedItem.Value));
                // When no region was selected, the building list is never filled, so this
                // placeholder keeps SelectedItem non-null for the next test.
                if (ddlBuilding.Items.Count == 0) ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));

                if (int.Parse(ddlBuilding.SelectedItem.Value) > -1)
                    ListAllUnit();

                if (int.Parse(ddlUnit.SelectedItem.Value) > -1)
                    ListAllFloor();

                if (int.Parse(ddlFloor.SelectedItem.Value) > -1)
                    ListAllHouse();

                // Runs the first bind only after the project list exists, because the query and
                // the labels read ddlProject.SelectedItem.
                dgdSaleBind();
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches all event handlers before base.OnInit, so they are in place
        /// when the page raises Load and the postback events.
        /// </summary>
        override protected void OnInit(System.EventArgs e)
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
            this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
            this.ddlUnit.SelectedIndexChanged += new System.EventHandler(this.ddlUnit_SelectedIndexChanged);
            this.ddlFloor.SelectedIndexChanged += new System.EventHandler(this.ddlFloor_SelectedIndexChanged);
            this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
            this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
            this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// 列出所有的项目信息
        /// </summary>
        #region 列出所有的项目信息
        private bool ListAllProject(int nCompanyID)
        {
            // Always true; no path returns false.
            bool bResult = true;

            int nRoleID = 0; //定义角色 是否为销售文员,置为默认值0
            try
            {
                // If the session has no role or holds text that is not an integer, the catch keeps
                // nRoleID at 0 and logs it with a different first argument.
                nRoleID = int.Parse(Session["nRoleID"].ToString());  // 用户角色
                TraceDebug.nWriteLog(0, nRoleID.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(1, nRoleID.ToString());
            }

            RealtyProjectsDB realtyProjectsDB = new RealtyProjectsDB();
            DataTable data = realtyProjectsDB.GetProjects(nCompanyID, nRoleID);

            // An empty project table gets a single "0" row, so the dropdown is never empty and the
            // int.Parse calls on its value elsewhere do not fail on a missing item.
            if (data.Rows.Count == 0)
            {
                DataRow row = data.NewRow();
                row["ProjectID"] = "0";
                row["ProjectName"] = "没有项目";
                data.Rows.InsertAt(row, 0);
            }

            ddlProject.DataValueField = "ProjectID";
            ddlProject.DataTextField = "ProjectName";
            ddlProject.DataSource = data;
            ddlProject.DataBind();

            try
            {
                // Reselects the project stored in session; a missing session key throws on
                // ToString and is swallowed, which leaves the first item selected.
                ddlSelected(ddlProject, Session["nProjectID"].ToString());
            }
            catch
            {

            }
            return bResult;
        }
        #endregion

        #region DropListSelected

        /// <summary>
        /// Selects the first item whose value equals ID. An empty ID, or an ID with no match,
        /// leaves the current selection unchanged.
        /// </summary>
        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        // Clearing the selection first means only one item is marked selected
                        // after the next line; a DropDownList cannot have two.
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }

        #endregion

        #region 根据项目，列出所有的销售区域
        private bool ListAllRegion(int nProjectID)
        {
            bool bResulet = false;
            ddlRegion.Items.Clear();

            // strKeys and strOpers are matched by index, so this pair asks for nProjectID plus the
            // operator text " = 12" when the project is 12.
            string[] strCols = { "nRegionID", "sRegionName" };
            string[] strKeys = { "nProjectID" };
            string[] strOpers = { " = " + nProjectID.ToString() };

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", strCols);  //遍历变量
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", strKeys);  //遍历变量
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", strOpers);  //遍历变量

            BuildingRegionsDB oBuildingRegions = new BuildingRegionsDB();
            BuildingRegionsDetail[] oBuildingsRegionsDetail = oBuildingRegions.GetBuildingRegionsInfo(strCols, strKeys, strOpers);

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", oBuildingsRegionsDetail, typeof(BuildingRegionsDetail));  //列表变量

            DataTable dtBuildingRegions = new DataTable();
            if (oBuildingsRegionsDetail != null && oBuildingsRegionsDetail.Length > 0)
            {
                // The fetched detail array is turned into a table that has nRegionID and
                // sRegionName columns for DataBind.
                dtBuildingRegions = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(oBuildingsRegionsDetail, typeof(BuildingRegionsDetail));

                ddlRegion.DataSource = dtBuildingRegions;
                ddlRegion.DataBind();
                // Marks the first fetched region selected; the placeholder is inserted ahead of it
                // below, so that region stays the selection.
                ddlRegion.SelectedIndex = 0;

                bResulet = true;
            }

            //添加"所有"
            ddlRegion.Items.Insert(0, new ListItem("=所有=", "-1"));
            // Returns false when no region was found; the list then holds only the "-1"
            // placeholder.
            return bResulet;
        }
        #endregion

        #region 列出所有的期区名称

        private bool ListAllPeriod(int nProjectID)
        {
            bool bResulet = false;
            ddlPeriod.Items.Clear();

            // Same query shape as ListAllRegion, but against project periods keyed by nProjectID.
            string[] strCols = { "nID", "sPeriodName" };
            string[] strKeys = { "nProjectID" };
            string[] strOpers = { " = " + nProjectID.ToString() };

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", strCols);  //遍历变量
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", strKeys);  //遍历变量
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", strOpers);  //遍历变量

            ProjectPeriodsDB oProjectPeriodsDB = new ProjectPeriodsDB();
            ProjectPeriodsDetail[] oProjectPeriodsDetail = oProjectPeriodsDB.GetProjectPeriodsInfo(strCols, strKeys, strOpers);

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", oProjectPeriodsDetail, typeof(ProjectPeriodsDetail));  //列表变量

            DataTable dtBuildingRegions = new DataTable();
            if (oProjectPeriodsDetail != null && oProjectPeriodsDetail.Length > 0)
            {
                dtBuildingRegions = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(oProjectPeriodsDetail, typeof(ProjectPeriodsDetail));

                ddlPeriod.DataSource = dtBuildingRegions;
                ddlPeriod.DataBind();
                // As in ListAllRegion, the first real period stays selected after the placeholder
                // is inserted at index 0.
                ddlPeriod.SelectedIndex = 0;

                bResulet = true;
            }

            //添加"所有"
            ddlPeriod.Items.Insert(0, new ListItem("=所有=", "-1"));
            return bResulet;
        }

        #endregion

        #region 根据期区或区域，列出所有的销售楼宇

        /// <summary>
        /// nType 1 filters buildings by nRegionID; any other value filters them by nPeriodID. nID
        /// is the chosen region or period.
        /// </summary>
        private bool ListAllBuildings(int nType, int nID)
        {
            bool bResulet = false; ;
            ddlBuilding.Items.Clear();


            string[] strCols = { "nBuildingID", "sBuildingName" };

            string[] strKeys = { "" };

            if (nType == 1)
            {
                strKeys[0] = "nRegionID";
            }
            else
            {
                strKeys[0] = "nPeriodID";
            }

            // With nType 2 and nID 7, for example, the query becomes nPeriodID with " = 7".
            string[] strOpers = { " = " + nID.ToString() };

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", strCols);  //遍历变量
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", strKeys);  //遍历变量
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", strOpers);  //遍历变量

            BuildingsDB oBuildingDB = new BuildingsDB();
            BuildingsDetail[] oBuildingsDetail = oBuildingDB.GetBuildingsInfo(strCols, strKeys, strOpers);

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", oBuildingsDetail, typeof(BuildingsDetail));  //列表变量
            DataTable dtBuilding = new DataTable();
            if (oBuildingsDetail != null && oBuildingsDetail.Length > 0)
            {
                dtBuilding = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(oBuildingsDetail, typeof(BuildingsDetail));

                ddlBuilding.DataSource = dtBuilding;
                ddlBuilding.DataBind();
                ddlBuilding.SelectedIndex = 0;

                bResulet = true;
            }


            //添加"所有"
            ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            // The list always ends with the "-1" placeholder at index 0, whether or not any
            // buildings were found.
            return bResulet;
        }
        #endregion

        #region 项目名称变化响应－＞联动相应的销售区域和楼宇信息
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A project value of -1 or lower takes the else branch and resets region, period and
            // building to just their placeholders.
            if (int.Parse(ddlProject.SelectedItem.Value) > -1)
            {
                ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));    //根据选定的项目，得到所有的销售区域
                ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));    //根据选定的项目，得到所有的期区


                // Region takes priority over period. After a successful ListAllRegion the first
                // real region is selected, so the period branch runs only when the project has no
                // regions.
                if (ddlRegion.Items.Count > 0 && int.Parse(ddlRegion.SelectedItem.Value) > -1)
                {
                    ListAllBuildings(1, int.Parse(ddlRegion.SelectedItem.Value));   //根据选定的销售区域，得到所有的楼宇
                }
                else if (ddlPeriod.Items.Count > 0 && int.Parse(ddlPeriod.SelectedItem.Value) > -1)
                {
                    ListAllBuildings(2, int.Parse(ddlPeriod.SelectedItem.Value));   //根据选定的期区，得到所有的楼宇
                }
                else
                {
                    ddlBuilding.Items.Clear();
                    ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
                }
            }
            else
            {   //如果前面选择了"所有",则重新建立该下拉框中的信息
                ddlRegion.Items.Clear();
                ddlPeriod.Items.Clear();
                ddlBuilding.Items.Clear();

                ddlRegion.Items.Insert(0, new ListItem("=所有=", "-1"));
                ddlPeriod.Items.Insert(0, new ListItem("=所有=", "-1"));
                ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            // Passes the change on down the chain, so unit, floor and house are reloaded or reset
            // for the new building selection.
            ddlBuilding_SelectedIndexChanged(sender, e);
        }
        #endregion

        #region 销售区域变化响应－＞联动相应的销售楼宇信息
        private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //如果前面选择了具体的条件,则重新建立销售楼宇下拉框中的信息

            if (int.Parse(ddlRegion.SelectedItem.Value) > -1)
            {
                // Setting -1 and then 0 leaves only the period placeholder selected, because
                // buildings are filtered by region or by period but never by both.
                ddlPeriod.SelectedIndex = -1;
                ddlPeriod.SelectedIndex = 0;

                ListAllBuildings(1, int.Parse(ddlRegion.SelectedItem.Value));
            }
            else
            {
                //如果前面选择了"所有",则重新建立该下拉框中的信息
                ddlPeriod.SelectedIndex = -1;
                ddlPeriod.SelectedIndex = 0;

                ddlBuilding.Items.Clear();
                ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            // Cascades to unit, floor and house after the building list has changed.
            ddlBuilding_SelectedIndexChanged(sender, e);
        }

        #endregion

        #region 期区变化响应－＞联动相应的销售楼宇信息
        private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //如果前面选择了具体的条件,则重新建立销售楼宇下拉框中的信息

            if (int.Parse(ddlPeriod.SelectedItem.Value) > -1)
            {
                // Mirror of the region handler: choosing a period puts the region back on its
                // placeholder, so only the period filters the buildings.
                ddlRegion.SelectedIndex = -1;
                ddlRegion.SelectedIndex = 0;

                ListAllBuildings(2, int.Parse(ddlPeriod.SelectedItem.Value));
            }
            else
            {
                //如果前面选择了"所有",则重新建立该下拉框中的信息
                ddlRegion.SelectedIndex = -1;
                ddlRegion.SelectedIndex = 0;

                ddlBuilding.Items.Clear();
                ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            // Cascades to unit, floor and house after the building list has changed.
            ddlBuilding_SelectedIndexChanged(sender, e);
        }

        #endregion

        #region 销售楼宇变化响应－＞联动相应的单元信息
        private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Whichever branch runs, floor and house are reset below, because any earlier floor or
            // house choice belonged to the previous building.
            if (int.Parse(ddlBuilding.SelectedItem.Value) > -1)
                ListAllUnit();
            else
            {
                //如果没有选定楼宇,则重新建立下拉框中的信息
                ddlUnit.Items.Clear();
                ddlUnit.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            ddlFloor.Items.Clear();
            ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));
            ddlHouse.Items.Clear();
            ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
        }
        #endregion

        #region 根据选定的楼宇，得到所有的单元信息

        /// <summary>
        /// Derives the unit list from the houses in the selected building. A unit is added only
        /// once, keyed by nUnitSN, and its label is the sUnitName of the first house seen for it.
        /// </summary>
        private void ListAllUnit()
        {
            ddlUnit.Items.Clear();
            HousesDB oHouses = new HousesDB();
            HousesDetail[] oHousesDetails = oHouses.GetHousesInfo("*", "nBuildingID", "=" + int.Parse(ddlBuilding.SelectedItem.Value).ToString());
            if (oHousesDetails != null && oHousesDetails.Length > 0)
            {
                for (int i = 0; i < oHousesDetails.Length; i++)
                {
                    // For houses with unit numbers 1, 1 and 2, this check yields two items: "1"
                    // and "2".
                    if (ddlUnit.Items.FindByValue(oHousesDetails[i].nUnitSN.ToString()) == null)
                        ddlUnit.Items.Add(new ListItem(oHousesDetails[i].sUnitName, oHousesDetails[i].nUnitSN.ToString()));
                }
            }
            ddlUnit.Items.Insert(0, new ListItem("=所有=", "-1"));
        }
        #endregion

        #region 单元变化响应-->决定是否需要更新房产列表框内容
        /// <summary>
        /// Only the floor and house lists depend on the unit, so building and region are left as
        /// they are.
        /// </summary>
        private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (int.Parse(ddlUnit.SelectedItem.Value) > -1)
                ListAllFloor();
            else
            {
                //如果没有选定单元,则重新建立下拉框中的信息
                ddlFloor.Items.Clear();
                ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));
                ddlHouse.Items.Clear();
                ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
        }
        #endregion

        /// <summary>
        /// Lists the distinct floors among the houses that match both the selected building and the
        /// selected unit, keyed by nFloorNo and labelled with sFloorName.
        /// </summary>
        private void ListAllFloor()
        {
            ddlFloor.Items.Clear();
            string[] strCols1 = { "*" };

            string[] strKeys1 = new string[2];
            string[] strOpers1 = new string[2];

            strKeys1[0] = "nBuildingID";
            strOpers1[0] = " = " + int.Parse(ddlBuilding.SelectedItem.Value).ToString();


            strKeys1[1] = "nUnitSN";
            strOpers1[1] = " = " + int.Parse(ddlUnit.SelectedItem.Value).ToString();

            HousesDB oHouses = new HousesDB();
            HousesDetail[] oHousesDetail = oHouses.GetHousesInfo(strCols1, strKeys1, strOpers1);

            if (oHousesDetail != null && oHousesDetail.Length > 0)
            {
                for (int i = 0; i < oHousesDetail.Length; i++)
                {
                    // Many houses share a floor, so FindByValue keeps a single item per nFloorNo.
                    if (ddlFloor.Items.FindByValue(oHousesDetail[i].nFloorNo.ToString()) == null)
                        ddlFloor.Items.Add(new ListItem(oHousesDetail[i].sFloorName, oHousesDetail[i].nFloorNo.ToString()));
                }
            }
            ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));
        }
        /// <summary>
        /// Reloads houses for a real floor; for the "-1" floor it leaves only the house
        /// placeholder.
        /// </summary>
        private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (int.Parse(ddlFloor.SelectedItem.Value) > -1)
                ListAllHouse();
            else
            {
                //如果没有选定楼层,则重新建立下拉框中的信息
                ddlHouse.Items.Clear();
                ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
        }
        /// <summary>
        /// Lists every house that matches building, unit and floor; these are not deduplicated
        /// because each nHouseID is its own item.
        /// </summary>
        private void ListAllHouse()
        {
            ddlHouse.Items.Clear();
            string[] strCols1 = { "*" };

            string[] strKeys1 = new string[3];
            string[] strOpers1 = new string[3];

            strKeys1[0] = "nBuildingID";
            strOpers1[0] = " = " + int.Parse(ddlBuilding.SelectedItem.Value).ToString();


            strKeys1[1] = "nUnitSN";
            strOpers1[1] = " = " + int.Parse(ddlUnit.SelectedItem.Value).ToString();
            strKeys1[2] = "nFloorNo";
            strOpers1[2] = " = " + int.Parse(ddlFloor.SelectedItem.Value).ToString();

            HousesDB oHouses = new HousesDB();
            HousesDetail[] oHousesDetail = oHouses.GetHousesInfo(strCols1, strKeys1, strOpers1);

            if (oHousesDetail != null && oHousesDetail.Length > 0)
            {
                for (int i = 0; i < oHousesDetail.Length; i++)
                {
                    // The label joins the floor number and sHouseNo as text, so floor 3 and house
                    // "02" show as "302"; the value is nHouseID.
                    ddlHouse.Items.Add(new ListItem(oHousesDetail[i].nFloorNo.ToString() + oHousesDetail[i].sHouseNo, oHousesDetail[i].nHouseID.ToString()));
                }
            }

            ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
        }

        /// <summary>
        /// 查询房产销售情况
        /// </summary>
        #region 查询房产销售情况
        private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinds with the current project and date boxes; the other filter dropdowns are not
            // passed to the query.
            dgdSaleBind();
        }

        #endregion

        /// <summary>
        /// 导出Excel
        /// </summary>
        #region 导出Excel
        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The export name is built from labels that dgdSaleBind sets, so it reflects the last
            // bound date range, not any unbound edits to the date boxes.
            string sPeriodStatRpt_Name = this.lblStaticsDate.Text + " " + this.lblRptName.Text;
            ExportExcel.exportToExcel(Response, Server, dgdSale, sPeriodStatRpt_Name, "GroupRpt", "", "", "");
        }
        #endregion

        /// <summary>
        /// 查询统计
        /// </summary>
        #region 查询统计
        private void dgdSaleBind()
        {
            //显示条件中的项目名称和时间
            this.lblProjectName.Text = "项目名称：" + this.ddlProject.SelectedItem.Text;
            this.lblStaticsDate.Text = "日期：";

            // The label shows each date as year, month and day joined by the same characters; a
            // start of the 5th of March in year Y renders as Y年3月5日.
            DateTime startdate = DateTime.Parse(this.txtStatStart.Text);
            this.lblStaticsDate.Text += startdate.Year.ToString() + "年" + startdate.Month.ToString() + "月" + startdate.Day.ToString() + "日";
            this.lblStaticsDate.Text += "～";
            startdate = DateTime.Parse(this.txtStatEnd.Text);
            this.lblStaticsDate.Text += startdate.Year.ToString() + "年" + startdate.Month.ToString() + "月" + startdate.Day.ToString() + "日";


            // The boxes are parsed a second time for the query; these values are the ones that
            // reach SaleReportDB.
            DateTime dtStartdate = DateTime.Parse(this.txtStatStart.Text);
            DateTime dtEnddate = DateTime.Parse(this.txtStatEnd.Text);

            SaleReportDB objSaleReportDB = new SaleReportDB();
            // The query receives only the date range and the selected project value, which may be
            // 0 (the placeholder project) or -1.
            DataTable dtResult = objSaleReportDB.dtGetRPTTemporaryDealItem(dtStartdate, dtEnddate, int.Parse(ddlProject.SelectedItem.Value));

            //添加新的列
            dtResult.Columns.Add("ID");
            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                DataRow drow = dtResult.Rows[i];
                drow["ID"] = i + 1;
                // Accepting each row after its edit leaves the whole table in the Unchanged state
                // before it is bound.
                drow.AcceptChanges();
            }

            dgdSale.DataSource = dtResult;
            dgdSale.DataBind();
        }
        #endregion





    }
}
