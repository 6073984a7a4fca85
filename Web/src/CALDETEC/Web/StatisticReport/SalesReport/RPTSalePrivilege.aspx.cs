/*
 * Drives a sales report page: the user narrows a chain of drop-down lists (company, project,
 * region or period, building, unit, floor, house), sets two date ranges, a customer name and a
 * house use, and the page asks SaleReportDB for PrecedencyCRptDetail rows, shows them in dgdSale
 * and can export that grid to Excel. On the first request Page_Load fills every list from the top
 * down and binds the grid once. On postbacks the SelectedIndexChanged handlers rebuild only the
 * lists below the one that changed, often by calling the lower handlers directly with null
 * arguments. Each filter list keeps a leading "=所有=" item with value -1 that means no restriction,
 * so code that parses SelectedItem.Value finds an entry. The session values nSystemRole, nRoleID
 * and nProjectID decide whether the company list is enabled, which projects are listed and which
 * project is preselected.
 */
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
    /// <summary>
    /// Report page whose controls are matched to these protected fields by ID and whose data comes
    /// from the CALDETEC data-access classes.
    /// </summary>
    public class RPTSalePrivilege : PageBase
    {
        protected Label Label9;
        protected DropDownList ddlProject;
        protected Label Label8;
        protected DropDownList ddlRegion;
        protected Label Label10;
        protected DropDownList ddlPeriod;
        protected Label Label7;
        protected DropDownList ddlBuilding;
        protected Label Label3;
        /// <summary>
        /// The "Put" range (txtPutStart/txtPutEnd) goes to rGetPrecedencyCRptDetail as two separate
        /// dates, while the "Stat" range (txtStatStart/txtStatEnd) goes into the report condition
        /// and the heading label.
        /// </summary>
        protected TextBox txtPutStart;
        protected Label Label4;
        protected TextBox txtPutEnd;
        protected Label Label5;
        protected TextBox txtStatStart;
        protected Label Label6;
        protected TextBox txtStatEnd;
        protected ImageButton ibtGO;
        protected ImageButton ibtConcertToExcel;
        protected Label Label11;
        protected Label lblProjectName;
        protected Label lblStaticsDate;
        protected DataGrid dgdSale;
        protected DropDownList ddlSaleState;
        protected Label Label2;
        protected DropDownList ddlHouseUse;
        protected Label Label1;
        protected Label Label12;
        protected Label Label13;
        protected Label Label14;
        protected DropDownList ddlUnit;
        protected DropDownList ddlFloor;
        protected DropDownList ddlHouse;
        protected TextBox txtCustName;
        protected Label Label15;
        protected ValidationSummary ValidationSummary1;
        protected RequiredFieldValidator rfvPutStart;
        protected RequiredFieldValidator rfvPutEnd;
        protected RequiredFieldValidator rfvStatStart;
        protected RequiredFieldValidator rfvStatEnd;
        protected RangeValidator rngPutStart;
        protected RangeValidator rngPutEnd;
        protected RangeValidator rngStatStart;
        protected RangeValidator rngStatEnd;
        protected Label lblRptName;
        protected System.Web.UI.WebControls.DropDownList ddlCompany;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

        #region Page_Load
        /// <summary>
        /// Runs the whole first-time setup only when the page is not a postback; later requests
        /// keep the lists as they are and change them only through the event handlers.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                DateTime _dtNowServer = DateTime.Today;
                // Builds a "year-month-1" string from today and parses it back, so the default put
                // range starts on the first day of the current month and ends today.
                this.txtPutStart.Text = DateTime.Parse(_dtNowServer.Year.ToString() + "-" + _dtNowServer.Month.ToString() + "-1").ToShortDateString();
                this.txtPutEnd.Text = _dtNowServer.ToShortDateString();
                // The default registration range covers the year up to today.
                this.txtStatStart.Text = _dtNowServer.AddYears(-1).ToShortDateString();
                this.txtStatEnd.Text = _dtNowServer.ToShortDateString();

                // The house-use list is filled once here, before the company and project lists.
                InitRuntimeParam();

                int nCompanyID = 5;
                if (Request.Params["nCompanyID"] != null)
                    nCompanyID = int.Parse(nGetCompanyID().ToString());
                else
                    nCompanyID = int.Parse(nGetCompanyID().ToString());

                // The company list must be bound before ddlSelected can mark the current company
                // in it.
                this.ddlCompanyBind(nCompanyID);
                this.ddlSelected(this.ddlCompany, nCompanyID.ToString());

                int nTempCompanyID;
                try
                {
                    // Reads the company back from the list so projects follow what the list really
                    // shows; the catch keeps the computed ID when the selected value does not
                    // parse.
                    if (ddlCompany.SelectedIndex != -1)
                    {
                        nTempCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
                    }
                    else
                    {
                        nTempCompanyID = nCompanyID;
                    }
                }
                catch
                {
                    nTempCompanyID = nCompanyID;
                }
                ListAllProject(nTempCompanyID);

                // ListAllProject always leaves at least one item, so this parse has an entry to
                // read; a value above -1 loads the regions and periods of that project.
                if (int.Parse(this.ddlProject.SelectedItem.Value) > -1)
                {
                    ListAllRegion(int.Parse(this.ddlProject.SelectedItem.Value));
                    ListAllPeriod(int.Parse(this.ddlProject.SelectedItem.Value));
                }

                // When ListAllRegion found regions it leaves the first real region selected, so
                // the first load lists the buildings of that region.
                if (int.Parse(this.ddlRegion.SelectedItem.Value) > -1)
                    ListAllBuildings(1, int.Parse(this.ddlRegion.SelectedItem.Value));
                // ListAllBuildings is skipped when no region is selected, so the placeholder is
                // added here to give the building list an entry for the checks below.
                if (ddlBuilding.Items.Count == 0) ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));

                // Each lower level is listed only when the level above holds a real ID;
                // ListAllUnit, ListAllFloor and ListAllHouse leave their placeholder selected.
                if (int.Parse(this.ddlBuilding.SelectedItem.Value) > -1)
                    ListAllUnit();

                if (int.Parse(this.ddlUnit.SelectedItem.Value) > -1)
                    ListAllFloor();

                if (int.Parse(this.ddlFloor.SelectedItem.Value) > -1)
                    ListAllHouse();

                // Binds the grid with the default dates and selections so the first view already
                // shows data.
                this.dgdSaleBind();

            }

        }
        #endregion

        #region AddEventHandler
        /// <summary>
        /// Handlers are attached before base.OnInit so they are in place for the rest of the page
        /// life cycle; CALDETEC_PageInit runs after the base initialisation.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this);
        }

        private void InitializeComponent()
        {
            this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
            this.ddlProject.SelectedIndexChanged += new EventHandler(this.ddlProject_SelectedIndexChanged);
            this.ddlBuilding.SelectedIndexChanged += new EventHandler(this.ddlBuilding_SelectedIndexChanged);
            this.ddlFloor.SelectedIndexChanged += new EventHandler(this.ddlFloor_SelectedIndexChanged);
            this.ddlRegion.SelectedIndexChanged += new EventHandler(this.ddlRegion_SelectedIndexChanged);
            this.ddlUnit.SelectedIndexChanged += new EventHandler(this.ddlUnit_SelectedIndexChanged);
            this.ddlPeriod.SelectedIndexChanged += new EventHandler(this.ddlPeriod_SelectedIndexChanged);

            this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
            this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 初始化运行参数

        /// <summary>
        /// Fills ddlHouseUse from runtime parameters named HouseUseID, using the caption as text
        /// and nID as value, then puts the "所有" item with value -1 first; it appends, so calling it
        /// twice would duplicate entries.
        /// </summary>
        private void InitRuntimeParam()
        {
            int i;
            RunTimeParameterDB objController = new RunTimeParameterDB();
            RunTimeParameterDetail[] objDetail;

            objDetail = objController.GetRunTimeParameterInfo("*", "sParameterName", "='HouseUseID'");
            if (objDetail != null && objDetail.Length > 0)
            {
                for (i = 0; i < objDetail.Length; i++)
                {
                    ddlHouseUse.Items.Add(new ListItem(objDetail[i].sParameterCaption, objDetail[i].nID.ToString()));
                }
            }

            ddlHouseUse.Items.Insert(0, new ListItem("所有", "-1"));
        }


        #endregion

        #region ddlCompanyBind
        /// <summary>
        /// 初始化项目公司下拉控件
        /// </summary>
        public void ddlCompanyBind(int nCompanyID)
        {
            // Loads the companies for the given ID; when none come back, a single row for that
            // company is built from GetCompaniesInfo so the list never binds empty on that path.
            CALDETEC.DataAccess.CompaniesDB objCompany = new CALDETEC.DataAccess.CompaniesDB();
            DataTable dt;
            dt = objCompany.GetCompanies(nCompanyID);
            if (dt.Rows.Count == 0)
            {
                DataRow dr;
                dr = dt.NewRow();
                dr["CompanyID"] = nCompanyID;
                CALDETEC.Common.Data.CompaniesDetail objDtl = new CALDETEC.DataAccess.CompaniesDB().GetCompaniesInfo(nCompanyID);
                dr["CompanyName"] = objDtl.sCompanyName;
                dt.Rows.InsertAt(dr, 0);
            }
            this.ddlCompany.DataValueField = "CompanyID";
            this.ddlCompany.DataTextField = "CompanyName";
            this.ddlCompany.DataSource = dt;
            this.ddlCompany.DataBind();
            //如果非系统管理公司则不可以选择公司
            int nSystemRole = 0;

            // A missing or unparsable nSystemRole is logged and leaves the role at 0.
            try
            {
                nSystemRole = int.Parse(Session["nSystemRole"].ToString());
                TraceDebug.nWriteLog(WorkFlowForTransDebug, nSystemRole.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(ExceptionForTransDebug, nSystemRole.ToString());
            }
            // Roles 0 to 4 and 11, including the fallback 0, lock the company list; any other role
            // may choose a company.
            switch (nSystemRole)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 11:
                    {
                        this.ddlCompany.Enabled = false;
                        break;
                    }
                default:
                    {
                        this.ddlCompany.Enabled = true;
                        break;
                    }
            }
        }
        #endregion

        #region 公共函数
        /// <summary>
        /// Selects the item whose value equals ID; an empty ID or a value not in the list leaves
        /// the current selection unchanged.
        /// </summary>
        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        // Clearing the selection first leaves exactly one item marked, since a
                        // DropDownList fails to render with more than one selected item.
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }

        #endregion

        #region 列表函数
        /// <summary>
        /// Binds ddlProject to the projects of the company visible to the session's role; bolResult
        /// starts true and nothing sets it false, so callers always get true.
        /// </summary>
        private bool ListAllProject(int nCompanyID)
        {
            bool bolResult = true;
            int nRoleID = 0;

            try
            {
                // Without a session role the query runs with role 0 after the failure is logged.
                nRoleID = int.Parse(Session["nRoleID"].ToString());
                TraceDebug.nWriteLog(WorkFlowForTransDebug, nRoleID.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(ExceptionForTransDebug, nRoleID.ToString());
            }

            // with session data
            RealtyProjectsDB objController = new RealtyProjectsDB();
            DataTable dt = objController.GetProjects(nCompanyID, nRoleID);


            // An empty result gets a single "没有项目" row with ProjectID 0; 0 is above -1, so the
            // cascades treat it like a real project and query regions and periods for ID 0.
            if (dt.Rows.Count == 0)
            {
                DataRow dr;
                dr = dt.NewRow();
                dr["ProjectID"] = "0";
                dr["ProjectName"] = "没有项目";
                dt.Rows.InsertAt(dr, 0);
            }
            this.ddlProject.DataValueField = "ProjectID";
            this.ddlProject.DataTextField = "ProjectName";
            this.ddlProject.DataSource = dt;
            this.ddlProject.DataBind();

            //选中缺省
            try
            {

                // Preselects the session's nProjectID when present; a missing session value is
                // ignored and the first bound project stays selected.
                ddlSelected(ddlProject, Session["nProjectID"].ToString());
            }
            catch
            {

            }

            return bolResult;
        }

        /// <summary>
        /// Rebuilds ddlRegion from the BuildingRegions rows of the project and returns true only
        /// when at least one region was found.
        /// </summary>
        private bool ListAllRegion(int nProjectID)
        {
            bool bolResult = false;
            this.ddlRegion.Items.Clear();

            string[] tblFields = new string[2];
            string[] tblKey = new string[1];
            string[] tblValue = new string[1];

            tblFields[0] = cBuildingRegions.nRegionID;
            tblFields[1] = cBuildingRegions.sRegionName;

            tblKey[0] = cBuildingRegions.nProjectID;
            // Key and value arrays are paired by position: tblKey[0] is the column and tblValue[0]
            // its condition text, here " = " followed by the project ID.
            tblValue[0] = " = " + nProjectID.ToString();

            TraceDebug.nWriteLog(WorkFlowForTransDebug, "营销:价格调整:界面层", "ListAllRegion", tblFields);
            TraceDebug.nWriteLog(WorkFlowForTransDebug, "营销:价格调整:界面层", "ListAllRegion", tblKey);
            TraceDebug.nWriteLog(WorkFlowForTransDebug, "营销:价格调整:界面层", "ListAllRegion", tblValue);


            BuildingRegionsDB objController = new BuildingRegionsDB();
            BuildingRegionsDetail[] objObjects = objController.GetBuildingRegionsInfo(tblFields, tblKey, tblValue);

            TraceDebug.nWriteLog(WorkFlowForTransDebug, "营销:价格调整:界面层", "ListAllRegion", objObjects, typeof(BuildingRegionsDetail));
            DataTable dt = new DataTable();
            if (objObjects != null && objObjects.Length > 0)
            {
                dt = ArraryToDataTable.rConvertArraryToDataTable(objObjects, typeof(BuildingRegionsDetail));
                this.ddlRegion.DataSource = dt;
                this.ddlRegion.DataBind();
                // Selecting index 0 before the placeholder is inserted marks the first real
                // region; the Insert at 0 shifts that item to index 1 but keeps it selected, so
                // callers see a real region chosen.
                this.ddlRegion.SelectedIndex = 0;
                bolResult = true;
            }
            // The placeholder is added whether or not regions were found, so the list always has
            // at least this item afterwards.
            this.ddlRegion.Items.Insert(0, new ListItem("=所有=", "-1"));

            return bolResult;
        }

        /// <summary>
        /// Same pattern as ListAllRegion for ProjectPeriods: the first real period ends up selected
        /// behind the -1 placeholder, and the result is true only when periods exist.
        /// </summary>
        private bool ListAllPeriod(int nProjectID)
        {
            bool bolResult = false;
            this.ddlPeriod.Items.Clear();

            string[] tblFields = new string[2];
            string[] tblKey = new string[1];
            string[] tblValue = new string[1];

            tblFields[0] = cProjectPeriods.nID;
            tblFields[1] = cProjectPeriods.sPeriodName;

            tblKey[0] = cProjectPeriods.nProjectID;
            tblValue[0] = " = " + nProjectID.ToString();

            TraceDebug.nWriteLog(WorkFlowForTransDebug, "营销:价格调整:界面层", "ListAllPeriod", tblFields);
            TraceDebug.nWriteLog(WorkFlowForTransDebug, "营销:价格调整:界面层", "ListAllPeriod", tblKey);
            TraceDebug.nWriteLog(WorkFlowForTransDebug, "营销:价格调整:界面层", "ListAllPeriod", tblValue);


            ProjectPeriodsDB objController = new ProjectPeriodsDB();
            ProjectPeriodsDetail[] objObjects = objController.GetProjectPeriodsInfo(tblFields, tblKey, tblValue);

            TraceDebug.nWriteLog(WorkFlowForTransDebug, "营销:价格调整:界面层", "ListAllPeriod", objObjects, typeof(ProjectPeriodsDetail));
            DataTable dt = new DataTable();
            if (objObjects != null && objObjects.Length > 0)
            {
                dt = ArraryToDataTable.rConvertArraryToDataTable(objObjects, typeof(ProjectPeriodsDetail));
                this.ddlPeriod.DataSource = dt;
                this.ddlPeriod.DataBind();
                this.ddlPeriod.SelectedIndex = 0;
                bolResult = true;
            }

            this.ddlPeriod.Items.Insert(0, new ListItem("=所有=", "-1"));

            return bolResult;
        }

        /// <summary>
        /// Rebuilds ddlBuilding filtered by region when nType is 1 and by period for any other
        /// nType, so callers pass 1 for a region ID and 2 for a period ID.
        /// </summary>
        private bool ListAllBuildings(int nType, int nID)
        {
            bool bolResult = false;
            this.ddlBuilding.Items.Clear();

            string[] tblFields = new string[2];
            string[] tblKey = new string[1];
            string[] tblValue = new string[1];

            tblFields[0] = cBuildings.nBuildingID;
            tblFields[1] = cBuildings.sBuildingName;

            if (nType == 1) //If Region
            {
                tblKey[0] = cBuildings.nRegionID;
                tblValue[0] = " = " + nID.ToString();
            }
            else //IF Period
            {
                tblKey[0] = cBuildings.nPeriodID;
                tblValue[0] = " = " + nID.ToString();
            }

            TraceDebug.nWriteLog(WorkFlowForTransDebug, "营销:价格调整:界面层", "ListAllBuildings", tblFields);
            TraceDebug.nWriteLog(WorkFlowForTransDebug, "营销:价格调整:界面层", "ListAllBuildings", tblKey);
            TraceDebug.nWriteLog(WorkFlowForTransDebug, "营销:价格调整:界面层", "ListAllBuildings", tblValue);

            BuildingsDB objController = new BuildingsDB();
            BuildingsDetail[] objObjects = objController.GetBuildingsInfo(tblFields, tblKey, tblValue);

            TraceDebug.nWriteLog(WorkFlowForTransDebug, "营销:价格调整:界面层", "ListAllBuildings", objObjects, typeof(BuildingsDetail));
            DataTable dt = new DataTable();
            if (objObjects != null && objObjects.Length > 0)
            {
                dt = ArraryToDataTable.rConvertArraryToDataTable(objObjects, typeof(BuildingsDetail));
                this.ddlBuilding.DataSource = dt;
                this.ddlBuilding.DataBind();
                // As in ListAllRegion, the first real building stays selected after the
                // placeholder is inserted ahead of it.
                this.ddlBuilding.SelectedIndex = 0;
                bolResult = true;
            }

            this.ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));

            return bolResult;
        }


        /// <summary>
        /// Rebuilds regions and periods for the chosen project and then buildings, preferring the
        /// region filter over the period filter, since ListAllRegion leaves a real region selected
        /// whenever regions exist.
        /// </summary>
        private void ddlProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (int.Parse(this.ddlProject.SelectedItem.Value) > -1)
            {
                ListAllRegion(int.Parse(this.ddlProject.SelectedItem.Value));
                ListAllPeriod(int.Parse(this.ddlProject.SelectedItem.Value));

                if (this.ddlRegion.Items.Count > 0 && int.Parse(this.ddlRegion.SelectedItem.Value) > -1)
                {
                    ListAllBuildings(1, int.Parse(this.ddlRegion.SelectedItem.Value));
                }
                else if (this.ddlPeriod.Items.Count > 0 && int.Parse(this.ddlPeriod.SelectedItem.Value) > -1)
                {
                    ListAllBuildings(2, int.Parse(this.ddlPeriod.SelectedItem.Value));
                }
                else
                {
                    this.ddlBuilding.Items.Clear();
                    this.ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
                }

            }
            else
            {
                // A project value of -1 or below empties region, period and building, leaving only
                // their placeholders.
                this.ddlRegion.Items.Clear();
                this.ddlPeriod.Items.Clear();
                this.ddlBuilding.Items.Clear();

                this.ddlRegion.Items.Insert(0, new ListItem("=所有=", "-1"));
                this.ddlPeriod.Items.Insert(0, new ListItem("=所有=", "-1"));
                this.ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            // The direct calls refresh the levels below: the building handler rebuilds units and
            // resets floor and house, then the unit handler sees the unit placeholder and resets
            // floor and house again.
            this.ddlBuilding_SelectedIndexChanged(null, null);
            this.ddlUnit_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Region and period are exclusive filters: choosing either resets the other to its
        /// placeholder at index 0 before the buildings are reloaded.
        /// </summary>
        private void ddlRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (int.Parse(this.ddlRegion.SelectedItem.Value) > -1)
            {
                // Clearing to -1 first drops the old selection so that selecting index 0 leaves
                // only the placeholder marked.
                this.ddlPeriod.SelectedIndex = -1;
                this.ddlPeriod.SelectedIndex = 0;
                ListAllBuildings(1, int.Parse(this.ddlRegion.SelectedItem.Value));
            }
            else
            {
                this.ddlPeriod.SelectedIndex = -1;
                this.ddlPeriod.SelectedIndex = 0;
                this.ddlBuilding.Items.Clear();
                this.ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            this.ddlBuilding_SelectedIndexChanged(null, null);
            this.ddlUnit_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Mirror of the region handler: a real period resets the region to its placeholder and
        /// lists the buildings of that period.
        /// </summary>
        private void ddlPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (int.Parse(this.ddlPeriod.SelectedItem.Value) > -1)
            {
                this.ddlRegion.SelectedIndex = -1;
                this.ddlRegion.SelectedIndex = 0;
                ListAllBuildings(2, int.Parse(this.ddlPeriod.SelectedItem.Value));
            }
            else
            {
                this.ddlRegion.SelectedIndex = -1;
                this.ddlRegion.SelectedIndex = 0;
                this.ddlBuilding.Items.Clear();
                this.ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            this.ddlBuilding_SelectedIndexChanged(null, null);
            this.ddlUnit_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// A real building lists its units; the floor and house lists are always reset because they
        /// depend on the unit, which starts back at the placeholder.
        /// </summary>
        private void ddlBuilding_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (int.Parse(this.ddlBuilding.SelectedItem.Value) > -1) ListAllUnit();
            else
            {
                this.ddlUnit.Items.Clear();
                this.ddlUnit.Items.Insert(0, new ListItem("=所有=", "-1"));
            }

            this.ddlFloor.Items.Clear();
            this.ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));

            this.ddlHouse.Items.Clear();
            this.ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
        }

        /// <summary>
        /// Derives the unit list from the houses of the selected building, one entry per distinct
        /// nUnitSN; for example houses with unit numbers 1, 1 and 2 give two entries, 1 and 2, plus
        /// the placeholder.
        /// </summary>
        private void ListAllUnit()
        {
            this.ddlUnit.Items.Clear();
            HousesDB objHouses = new HousesDB();
            // The building value is put straight after "=" as the condition text, so this must run
            // only while a building is selected.
            HousesDetail[] objHouse = objHouses.GetHousesInfo("*", "nBuildingID", "=" + this.ddlBuilding.SelectedItem.Value);
            if (objHouse != null && objHouse.Length > 0)
            {
                for (int i = 0; i < objHouse.Length; i++)
                {
                    if (ddlUnit.Items.FindByValue(objHouse[i].nUnitSN.ToString()) == null)
                        ddlUnit.Items.Add(new ListItem(objHouse[i].sUnitName, objHouse[i].nUnitSN.ToString()));
                }
            }
            // No real unit is marked as selected, so after this insert the DropDownList reports
            // the placeholder (-1) as its selected item.
            ddlUnit.Items.Insert(0, new ListItem("=所有=", "-1"));
        }

        /// <summary>
        /// A real unit lists its floors; the placeholder resets both floor and house.
        /// </summary>
        private void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (int.Parse(this.ddlUnit.SelectedItem.Value) > -1) ListAllFloor();
            else
            {
                this.ddlFloor.Items.Clear();
                this.ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));

                this.ddlHouse.Items.Clear();
                this.ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
        }

        /// <summary>
        /// Lists distinct floors among the houses matching both the selected building and unit,
        /// deduplicated by nFloorNo as ListAllUnit does by unit.
        /// </summary>
        private void ListAllFloor()
        {
            this.ddlFloor.Items.Clear();
            string[] _cFields = { "*" };
            string[] _cKeys = { cHouses.nBuildingID, cHouses.nUnitSN };
            string[] _cValues = { " = " + this.ddlBuilding.SelectedItem.Value, " = " + this.ddlUnit.SelectedItem.Value };

            HousesDB objHouses = new HousesDB();
            HousesDetail[] objHouse = objHouses.GetHousesInfo(_cFields, _cKeys, _cValues);
            if (objHouse != null && objHouse.Length > 0)
            {
                for (int i = 0; i < objHouse.Length; i++)
                {
                    if (ddlFloor.Items.FindByValue(objHouse[i].nFloorNo.ToString()) == null)
                        ddlFloor.Items.Add(new ListItem(objHouse[i].sFloorName, objHouse[i].nFloorNo.ToString()));
                }
            }
            ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));
        }

        private void ddlFloor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (int.Parse(this.ddlFloor.SelectedItem.Value) > -1) ListAllHouse();
            else
            {
                this.ddlHouse.Items.Clear();
                this.ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
        }

        /// <summary>
        /// Lists every house on the selected building, unit and floor without deduplication; the
        /// text joins the floor number and house number, so floor 3 with house "02" shows as "302",
        /// and the value is nHouseID.
        /// </summary>
        private void ListAllHouse()
        {
            this.ddlHouse.Items.Clear();

            string[] _cFields = { "*" };
            string[] _cKeys = { cHouses.nBuildingID, cHouses.nUnitSN, "nFloorNo" };
            string[] _cValues = { " = " + this.ddlBuilding.SelectedItem.Value, " = " + this.ddlUnit.SelectedItem.Value, " = " + this.ddlFloor.SelectedItem.Value };

            HousesDB objHouses = new HousesDB();
            HousesDetail[] objHouse = objHouses.GetHousesInfo(_cFields, _cKeys, _cValues);
            if (objHouse != null && objHouse.Length > 0)
            {
                for (int i = 0; i < objHouse.Length; i++)
                {
                    ddlHouse.Items.Add(new ListItem(objHouse[i].nFloorNo.ToString() + objHouse[i].sHouseNo, objHouse[i].nHouseID.ToString()));
                }
            }
            ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
        }

        #endregion

        #region SaleGridLoad
        /// <summary>
        /// Rebinds the grid with the filters as they stand on this postback.
        /// </summary>
        private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            dgdSaleBind();
        }

        /// <summary>
        /// Writes the project name and registration range into the heading labels, then builds a
        /// ReportConditionDetail from every filter and binds the returned details to dgdSale.
        /// </summary>
        private void dgdSaleBind()
        {
            this.lblProjectName.Text = "项目名称：" + this.ddlProject.SelectedItem.Text;
            this.lblStaticsDate.Text = "登记日期：";
            DateTime date = DateTime.Parse(this.txtStatStart.Text);
            // Dates are written as year年month月day日 from the parsed text; DateTime.Parse throws if
            // a date box holds text it cannot read.
            this.lblStaticsDate.Text = this.lblStaticsDate.Text + date.Year.ToString() + "年" + date.Month.ToString() + "月" + date.Day.ToString() + "日";
            this.lblStaticsDate.Text = this.lblStaticsDate.Text + "～";
            date = DateTime.Parse(this.txtStatEnd.Text);
            this.lblStaticsDate.Text = this.lblStaticsDate.Text + date.Year.ToString() + "年" + date.Month.ToString() + "月" + date.Day.ToString() + "日";

            ReportConditionDetail Condition;
            Condition = new ReportConditionDetail();
            Condition.nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
            Condition.nRegionID = int.Parse(this.ddlRegion.SelectedItem.Value);
            Condition.nBuildingID = int.Parse(this.ddlBuilding.SelectedItem.Value);
            Condition.nUnitSN = int.Parse(this.ddlUnit.SelectedItem.Value);
            Condition.nFloorNO = int.Parse(this.ddlFloor.SelectedItem.Value);
            // sHouseName receives the house list value, which ListAllHouse sets to nHouseID, or
            // "-1" when the placeholder is selected.
            Condition.sHouseName = this.ddlHouse.SelectedItem.Value;
            Condition.dtBegingDate = DateTime.Parse(this.txtStatStart.Text);
            Condition.dtEndDate = DateTime.Parse(this.txtStatEnd.Text);
            Condition.sCustomerName = this.txtCustName.Text;
            // Every list filter carries -1 when its placeholder is selected.
            Condition.nHouseUseID = int.Parse(this.ddlHouseUse.SelectedItem.Value);

            SaleReportDB objController;
            objController = new SaleReportDB();
            // The put range is passed beside the condition, while the condition carries the
            // registration range.
            PrecedencyCRptDetail[] details = objController.rGetPrecedencyCRptDetail(Condition, DateTime.Parse(this.txtPutStart.Text), DateTime.Parse(this.txtPutEnd.Text));
            DataTable dt = ArraryToDataTable.rConvertDetailArraryToDataTable(details, typeof(PrecedencyCRptDetail));
            TraceDebug.nWriteLog(ExceptionForTransDebug, "test", "GetData", details, typeof(PrecedencyCRptDetail));
            this.dgdSale.DataSource = dt;
            this.dgdSale.DataBind();
        }
        #endregion

        #region ConcertToExcel
        /// <summary>
        /// Exports dgdSale as it is currently bound, with the registration range label and the
        /// report name joined by a space as the sheet caption.
        /// </summary>
        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string tabCaption;
            tabCaption = this.lblStaticsDate.Text + " " + this.lblRptName.Text;
            ExportExcel.exportToExcel(Response, Server, dgdSale, tabCaption, "GroupRpt", "", "", "");
        }
        #endregion

        #region 发生变更后被调用的事件
        /// <summary>
        /// Starts from nGetCompanyID() and switches to the selected list value when it parses; a
        /// parse failure is logged and keeps the starting ID.
        /// </summary>
        private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int nCompanyID = nGetCompanyID();
            try
            {
                nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
            }
            catch (Exception _e)
            {
                TraceDebug.nWriteLog(WorkFlowForTransDebug, "客户报表（换房明细表）:界面层", "ddlCompany_SelectedIndexChanged", _e.Message);
            }
            // Only a positive company ID lists projects; zero or below leaves a single "没有项目" item
            // with value 0.
            if (nCompanyID > 0)
            {
                ListAllProject(nCompanyID);

                // After ListAllProject there is at least one item, and any value above -1,
                // including the 0 of "没有项目", cascades through the project handler to rebuild all
                // lower lists.
                if (this.ddlProject.Items.Count > 0 && int.Parse(this.ddlProject.SelectedItem.Value) > -1)
                {
                    this.ddlProject_SelectedIndexChanged(null, null);
                }
                else
                {
                    this.ddlProject.Items.Clear();
                }
            }
            else
            {
                this.ddlProject.Items.Clear();
                this.ddlProject.Items.Insert(0, new ListItem("没有项目", "0"));
            }
        }
        #endregion
    }
}
