/*
 * Lists invoices filtered by project, region, building, floor, unit, product type, status, payer
 * name and invoice code, in a paged grid. From that grid a user can void the checked invoices,
 * merge two or more checked invoices into one new invoice, or open one invoice with the invoices
 * merged into it. The filter lists cascade: a project change calls ProjectBind and then
 * RegionBind, and a building change refills floors and units; each level resets the lists below it
 * to a single -1 item. Three panels (pnlMain, pnlInvoices, pnlInvoiceDetail) are shown one at a
 * time. Values that must survive a postback live in the hidden text boxes txtnCompanyID,
 * txtnInvoiceID, txtnProductID and txtnContractID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.Financial.FinancialOperate
{
    /// <summary>
    /// InvoicesManage 的摘要说明。
    /// </summary>
    public class InvoicesManage : PageBase
    {
        protected System.Web.UI.WebControls.ImageButton ibtEnter;
        protected System.Web.UI.WebControls.DropDownList ddlProductType;
        protected System.Web.UI.WebControls.Label lblProductType;
        protected System.Web.UI.WebControls.DropDownList ddlHouse;
        protected System.Web.UI.WebControls.Label lblHouseNo;
        protected System.Web.UI.WebControls.DropDownList ddlUnit;
        protected System.Web.UI.WebControls.Label lblUnit;
        protected System.Web.UI.WebControls.DropDownList ddlFloor;
        protected System.Web.UI.WebControls.Label lblFloor;
        protected System.Web.UI.WebControls.DropDownList ddlBuilding;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.DropDownList ddlPeriod;
        protected System.Web.UI.WebControls.Label lblPeriod;
        protected System.Web.UI.WebControls.DropDownList ddlRegion;
        protected System.Web.UI.WebControls.Label lblRegion;
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected System.Web.UI.WebControls.CheckBox chkSelectAll;
        /// <summary>
        /// Main invoice grid. The handlers read fixed columns from it: cell 0 holds the invoice ID,
        /// cell 1 the chkSelect checkbox, cell 2 the contract ID, cell 6 the payer and cell 7 the
        /// amount.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdInvoices;
        protected System.Web.UI.WebControls.Label lblCompany;
        /// <summary>
        /// Company ID chosen on the first load; later code parses it back with int.Parse.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnCompanyID;
        /// <summary>
        /// ID of the invoice open in the detail panel, set by dgdInvoices_SelectedIndexChanged.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnInvoiceID;
        protected System.Web.UI.WebControls.ImageButton ibtCancel;
        protected System.Web.UI.WebControls.ImageButton ibtMerge;
        protected System.Web.UI.WebControls.Panel pnlMain;
        protected System.Web.UI.WebControls.TextBox txtsPayer;
        protected System.Web.UI.WebControls.TextBox txtdtCreatDate;
        protected System.Web.UI.WebControls.TextBox txtsCreator;
        protected System.Web.UI.WebControls.TextBox txtdlRegisterMoney;
        protected System.Web.UI.WebControls.TextBox txtsKeeper;
        protected System.Web.UI.WebControls.TextBox txtsPayerCompany;
        protected System.Web.UI.WebControls.TextBox txtsDocket;
        protected System.Web.UI.WebControls.Panel pnlInvoices;
        /// <summary>
        /// Invoices picked for a merge. ibtSave_Click reads their IDs from cell 0 and links each
        /// one to the new invoice.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdHInvoices;
        protected System.Web.UI.WebControls.TextBox txtNewInvoiceCode;
        protected System.Web.UI.WebControls.ImageButton ibtSave;
        protected System.Web.UI.WebControls.ImageButton ibtClose;
        /// <summary>
        /// Product ID of the last invoice handled by the merge or the detail view. ibtSave_Click
        /// uses it to find the customer and stores it on the new invoice.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnProductID;
        /// <summary>
        /// Contract ID carried the same way as txtnProductID. The fitment customer lookup for
        /// product type 3 reads it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnContractID;
        protected System.Web.UI.WebControls.TextBox Textbox8;
        protected System.Web.UI.WebControls.TextBox Textbox10;
        protected System.Web.UI.WebControls.Panel pnlInvoiceDetail;
        protected System.Web.UI.WebControls.TextBox txtInvoiceDetail;
        protected System.Web.UI.WebControls.ImageButton ibtInvoiceClose;
        protected System.Web.UI.WebControls.DataGrid dgdInvoiceDetail;
        protected System.Web.UI.WebControls.TextBox txtPayerDetail;
        protected System.Web.UI.WebControls.TextBox txtCreatDateDetail;
        protected System.Web.UI.WebControls.TextBox txtCreatorDetail;
        protected System.Web.UI.WebControls.TextBox txtKeeperDetail;
        protected System.Web.UI.WebControls.TextBox txtDocketDetail;
        protected System.Web.UI.WebControls.TextBox txtCompanyDetail;
        protected System.Web.UI.WebControls.TextBox txtMoneyDetail;
        /// <summary>
        /// Status filter. A value of "0" hides the cancel and merge buttons in ibtEnter_Click.
        /// dgdInvoicesBind falls back to 1 when nothing valid is selected.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButtonList rdoInvoiceStatus;
        protected System.Web.UI.WebControls.TextBox txtsInvoicesCode;
        protected System.Web.UI.WebControls.TextBox txtsCustomerName;
        protected System.Web.UI.WebControls.Label lblProject;

        /// <summary>
        /// All list filling and the first grid bind run only on the first request. Postbacks rely
        /// on view state to keep the lists and their selections.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if(!Page.IsPostBack)
            {	
                // The company ID comes from the session first, then from the request, and
                // otherwise falls back to "1".
                if(Session["nCompanyID"] != null)
                    txtnCompanyID.Text = Session["nCompanyID"].ToString();
                else if(Request.Params["nCompanyID"] != null)
                    txtnCompanyID.Text = Request.Params["nCompanyID"].ToString();
                else
                    txtnCompanyID.Text = "1"; 

                //载入公司名称
                CompaniesDB CompanyDB = new CompaniesDB();
                // int.Parse throws if the request supplied a value that is not an integer.
                CompaniesDetail CompanyDetail = CompanyDB.GetCompaniesInfo(int.Parse(txtnCompanyID.Text));//公司
                lblCompany.Text = CompanyDetail.sCompanyName;
                                
                //绑定楼盘
                int nCompanyID = int.Parse(txtnCompanyID.Text);
                string[] sFieldName = new string[2];
                string sKeyName = "", sKeyValue = "";
                sFieldName[0] = "nProjectID";
                sFieldName[1] = "sProjectName";
                sKeyName = "nCompanyID";
                // The key value is a comparison fragment, not a bare value. For company 5 it
                // becomes " = 5".
                sKeyValue = " = " + nCompanyID.ToString();
                RealtyProjectsDB RealtyProjectsDB = new RealtyProjectsDB();
                RealtyProjectsDetail[] RealtyProjectsDetail = RealtyProjectsDB.GetRealtyProjectsInfo(sFieldName, sKeyName, sKeyValue);
                // The project list gets no placeholder row, so the first project is selected by
                // default and ProjectBind fills regions and periods for it.
                DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(RealtyProjectsDetail, typeof(RealtyProjectsDetail));
                ddlProject.DataSource = dt;
                ddlProject.DataValueField = "nProjectID";
                ddlProject.DataTextField = "sProjectName";
                ddlProject.DataBind();

                //绑定楼盘期别
                ProjectBind();
                
                //绑定区域
                RegionBind();

                // Binds the grid with the default selections of every list just filled.
                dgdInvoicesBind();

            }
		}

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
            this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
            this.ddlBuilding.SelectedIndexChanged += new System.EventHandler(this.ddlBuilding_SelectedIndexChanged);
            this.ibtEnter.Click += new System.Web.UI.ImageClickEventHandler(this.ibtEnter_Click);
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            this.dgdInvoices.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdInvoices_PageIndexChanged);
            this.dgdInvoices.SelectedIndexChanged += new System.EventHandler(this.dgdInvoices_SelectedIndexChanged);
            this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
            this.ibtMerge.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMerge_Click);
            this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
            this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
            this.ibtInvoiceClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInvoiceClose_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// Order matters here: RegionBind reads ddlRegion, which ProjectBind has just refilled for
        /// the new project.
        /// </summary>
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ProjectBind();
            RegionBind();
        }

        /// <summary>
        /// Refills region and period for the selected project and resets building, unit, floor and
        /// house to the single -1 item. int.Parse on SelectedItem fails if ddlProject is empty.
        /// </summary>
        private void ProjectBind()
        {
            int nProjectID = int.Parse(ddlProject.SelectedItem.Value);

            if (nProjectID != -1)
            {
                //绑定区域
                string[] sFieldName = new string[2];
                string sKeyName = "";
                string sKeyValue = "";
                sFieldName[0] = "nRegionID";
                sFieldName[1] = "sRegionName";
                sKeyName = "nProjectID";
                sKeyValue = " = " + nProjectID.ToString();
                BuildingRegionsDB BuildingRegionDB = new BuildingRegionsDB();
                BuildingRegionsDetail[] BuildingRegionDetail = BuildingRegionDB.GetBuildingRegionsInfo(sFieldName, sKeyName, sKeyValue);
                DataTable BuildingRegionsListTable = ArraryToDataTable.rConvertArraryToDataTable(BuildingRegionDetail, typeof(BuildingRegionsDetail));

                // Regions get no placeholder row, so the first region of the project stays
                // selected and RegionBind loads its buildings.
                ddlRegion.DataSource = BuildingRegionsListTable;
                ddlRegion.DataValueField = "nRegionID";
                ddlRegion.DataTextField = "sRegionName";
                ddlRegion.DataBind();

                //绑定楼盘期别
                sFieldName = new string[2];
                sKeyName = "";
                sKeyValue = "";
                sFieldName[0] = "nID";
                sFieldName[1] = "sPeriodName";
                sKeyName = "nProjectID";
                sKeyValue = " = " + nProjectID.ToString();
                ProjectPeriodsDB ProjectPeriodDB = new ProjectPeriodsDB();
                ProjectPeriodsDetail[] ProjectPeriodDetail = ProjectPeriodDB.GetProjectPeriodsInfo(sFieldName, sKeyName, sKeyValue);
                // The table variable is reused here to hold periods, not regions.
                BuildingRegionsListTable = ArraryToDataTable.rConvertArraryToDataTable(ProjectPeriodDetail, typeof(ProjectPeriodsDetail));

                ddlPeriod.DataSource = BuildingRegionsListTable;
                ddlPeriod.DataValueField = "nID";
                ddlPeriod.DataTextField = "sPeriodName";

                //插入虚拟行
                DataRow dr = BuildingRegionsListTable.NewRow();
                dr["nID"] = "-1";
                dr["sPeriodName"] = "所有";
                BuildingRegionsListTable.Rows.InsertAt(dr, 0);

                ddlPeriod.DataBind();

            }
            else
            {
                // With project -1 there is nothing to query, so each list becomes a single item
                // valued -1. Later int.Parse calls on these lists still succeed.
                ddlPeriod.Items.Clear();
                ddlPeriod.Items.Add("所有");
                ddlPeriod.Items[0].Value = "-1";

                ddlRegion.Items.Clear();
                ddlRegion.Items.Add("所有");
                ddlRegion.Items[0].Value = "-1";
            }

            // These lists depend on the region, which has just changed, so they are always reset
            // whichever branch ran.
            ddlBuilding.Items.Clear();
            ddlBuilding.Items.Add("所有");
            ddlBuilding.Items[0].Value = "-1";

            ddlUnit.Items.Clear();
            ddlUnit.Items.Add("所有");
            ddlUnit.Items[0].Value = "-1";

            ddlFloor.Items.Clear();
            ddlFloor.Items.Add("所有");
            ddlFloor.Items[0].Value = "-1";

            ddlHouse.Items.Clear();
            ddlHouse.Items.Add("所有");
            ddlHouse.Items[0].Value = "-1";
        }

        private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            RegionBind();
        }

        /// <summary>
        /// Loads the buildings of the selected region and resets unit, floor and house. A region of
        /// -1 leaves only the -1 building item.
        /// </summary>
        private void RegionBind()
        {
            int nRegionID = int.Parse(ddlRegion.SelectedItem.Value);

            if (nRegionID != -1)
            {
                //根据所选区域绑定楼宇
                string[] sFieldName = new string[2];
                string sKeyName = "";
                string sKeyValue = "";
                sFieldName[0] = "nBuildingID";
                sFieldName[1] = "sBuildingName";
                sKeyName = "nRegionID";
                sKeyValue = " = " + nRegionID.ToString();
                BuildingsDB BuildingsDB = new BuildingsDB();
                BuildingsDetail[] BuildingsDetail = BuildingsDB.GetBuildingsInfo(sFieldName, sKeyName, sKeyValue);
                DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(BuildingsDetail, typeof(BuildingsDetail));

                ddlBuilding.DataSource = dt;
                ddlBuilding.DataValueField = "nBuildingID";
                ddlBuilding.DataTextField = "sBuildingName";

                //插入虚拟行
                DataRow dr = dt.NewRow();
                dr["nBuildingID"] = "-1";
                dr["sBuildingName"] = "所有";
                dt.Rows.InsertAt(dr, 0);

                ddlBuilding.DataBind();
            }
            else
            {
                this.ddlBuilding.Items.Clear();
                this.ddlBuilding.Items.Add("所有");
                this.ddlBuilding.Items[0].Value = "-1";
            }

            ddlUnit.Items.Clear();
            ddlUnit.Items.Add("所有");
            ddlUnit.Items[0].Value = "-1";

            ddlFloor.Items.Clear();
            ddlFloor.Items.Add("所有");
            ddlFloor.Items[0].Value = "-1";

            ddlHouse.Items.Clear();
            ddlHouse.Items.Add("所有");
            ddlHouse.Items[0].Value = "-1";
        }

        /// <summary>
        /// Fills floors and units for the chosen building. The house list is always reset because
        /// it depends on building, floor and unit.
        /// </summary>
        private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
            if (nBuildingID != -1)
            {
                // Floors use nFloorNo as the item value. HouseList later passes that value to
                // GetHousesInfo.
                FloorDetail[] Floor = new BuildingsDB().GetBuildingFloor(nBuildingID);
                DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(Floor, typeof(FloorDetail));
                ddlFloor.DataSource = dt;
                ddlFloor.DataValueField = "nFloorNo";
                ddlFloor.DataTextField = "sFloorName";

                //插入虚拟行
                DataRow dr = dt.NewRow();
                dr["nFloorNo"] = "-1";
                dr["sFloorName"] = "所有";
                dt.Rows.InsertAt(dr, 0);

                ddlFloor.DataBind();

                //绑定楼栋单位
                UnitDetail[] sUnitDetail = new BuildingsDB().GetBuildingUnit(nBuildingID);
                // A null unit array means the building has no units. The unit controls are hidden,
                // but the list still holds a -1 item so int.Parse on it keeps working.
                if (sUnitDetail == null)
                {
                    this.lblUnit.Visible = false;
                    this.ddlUnit.Visible = false;
                    ddlUnit.Items.Clear();
                    ddlUnit.Items.Add("所有");
                    ddlUnit.Items[0].Value = "-1";
                }
                else
                {
                    this.lblUnit.Visible = true;
                    this.ddlUnit.Visible = true;
                    dt = ArraryToDataTable.rConvertArraryToDataTable(sUnitDetail, typeof(UnitDetail));
                    ddlUnit.DataSource = dt;
                    ddlUnit.DataValueField = "nUnitSN";
                    ddlUnit.DataTextField = "sUnitName";

                    //插入虚拟行
                    dr = dt.NewRow();
                    dr["nUnitSN"] = "-1";
                    dr["sUnitName"] = "所有";
                    dt.Rows.InsertAt(dr, 0);

                    ddlUnit.DataBind();
                }
            }
            else
            {
                ddlFloor.Items.Clear();
                ddlFloor.Items.Add("所有");
                ddlFloor.Items[0].Value = "-1";

                ddlUnit.Items.Clear();
                ddlUnit.Items.Add("所有");
                ddlUnit.Items[0].Value = "-1";
            }

            ddlHouse.Items.Clear();
            ddlHouse.Items.Add("所有");
            ddlHouse.Items[0].Value = "-1";
        }

        private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            HouseList();
        }

        private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            HouseList();
        }

        /// <summary>
        /// Loads houses for the selected building. Unit and floor are sent as -1 when their -1 item
        /// is selected, otherwise as the parsed value. The house list gets no placeholder row.
        /// </summary>
        private void HouseList()
        {
            int nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
            int nUnitID = -1;
            if (int.Parse(this.ddlUnit.SelectedItem.Value) != -1)
                nUnitID = int.Parse(this.ddlUnit.SelectedItem.Value);

            int FloorNO = -1;
            if (int.Parse(this.ddlFloor.SelectedItem.Value) != -1)
                FloorNO = int.Parse(this.ddlFloor.SelectedItem.Value);

            HousesDB HousesDB = new HousesDB();
            HousesDetail[] HousesDetail = HousesDB.GetHousesInfo(nBuildingID, FloorNO, nUnitID);
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(HousesDetail, typeof(HousesDetail));
            this.ddlHouse.DataSource = dt;
            this.ddlHouse.DataValueField = "nHouseID";
            this.ddlHouse.DataTextField = "sHouseNo";
            this.ddlHouse.DataBind();
        }

        private void ibtEnter_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // For status "0" the cancel and merge buttons are hidden, so voiding and merging are
            // offered only for other status values.
            if (rdoInvoiceStatus.SelectedItem.Value == "0")
            {
                ibtCancel.Visible = false;
                ibtMerge.Visible = false;
            }
            else
            {
                ibtCancel.Visible = true;
                ibtMerge.Visible = true;
            }

            dgdInvoicesBind();

        }

        /// <summary>
        /// Builds the invoice filter from every list, fetches the matching invoices, keeps only
        /// those whose payer lookup succeeds, and binds the grid with a clamped page and selection.
        /// </summary>
        private void dgdInvoicesBind()
        {
            ProductBaseDetail rProductBase = new ProductBaseDetail();
            // A parse failure here is swallowed. Fields assigned before the failing line keep
            // their values and later fields keep ProductBaseDetail's defaults; for example, a bad
            // product type still leaves the five location fields set.
            try
            {
                rProductBase.nProjectID = int.Parse(ddlProject.SelectedItem.Value);
                rProductBase.nBuildingRegionID = int.Parse(ddlRegion.SelectedItem.Value);
                rProductBase.nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
                rProductBase.nFloorNo = int.Parse(ddlFloor.SelectedItem.Value);
                rProductBase.nBuildingUnitID = int.Parse(ddlUnit.SelectedItem.Value);
                rProductBase.nProductType = int.Parse(ddlProductType.SelectedItem.Value);
            }
            catch
            {
            }

            int nInvoicesStatus = 1;
            try
            {
                nInvoicesStatus = int.Parse(rdoInvoiceStatus.SelectedItem.Value);
            }
            catch
            {
            }

            string sPayerName = txtsCustomerName.Text;
            string sInvoiceCode = txtsInvoicesCode.Text;
            InvoicesDB DB = new InvoicesDB();
            // Both date arguments are passed as the fixed value 1900-1-1.
            InvoicesDetail[] rInvoicesDetail = DB.rGetInvoicesInfo(rProductBase, sPayerName, nInvoicesStatus, sInvoiceCode, DateTime.Parse("1900-1-1"), DateTime.Parse("1900-1-1"));
            TraceDebug.nWriteLog(0, "财务操作", "InvoicesManage/dgdInvoicesBind", rInvoicesDetail, typeof(InvoicesDetail));
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(rInvoicesDetail, typeof(InvoicesDetail));
            // The added text column shows "无效" when nInvoiceStatus is "0" and "有效" for every other
            // value, including 2.
            dt.Columns.Add(new DataColumn("sInvoiceStatus", typeof(string)));

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                if (dr["nInvoiceStatus"].ToString() == "0")
                    dr["sInvoiceStatus"] = "无效";
                else
                    dr["sInvoiceStatus"] = "有效";

            }

            //查询付款人
            DataTable dt2 = dt.Clone();//dt.Clone()中的表结构
            InvoicesDB DB2 = new InvoicesDB();
            string[] sFieldName = new string[] { "sPayer" };
            string[] sKeyName = new string[] { "nInvoiceID" };
            string[] sKeyValue = new string[1];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                try
                {
                    sKeyValue[0] = " = " + dr["nInvoiceID"].ToString();
                    InvoicesDetail[] AllInvoices = DB2.GetInvoicesInfo(sFieldName, sKeyName, sKeyValue);
                    if (AllInvoices != null && AllInvoices.Length > 0)
                    {
                        dr["sPayer"] = AllInvoices[0].sPayer;
                        dt2.ImportRow(dr);
                    }

                }
                catch
                {
                }
            }

            dt2.AcceptChanges();//付款人检索完


            dgdInvoices.DataSource = dt2;
            int nRecordCount = dt2.Rows.Count;
            int nPageCount;
            int nPageSize = dgdInvoices.PageSize;

            // Ceiling division. For example, 23 records with a page size of 10 give 23 / 10 + 1 =
            // 3 pages, 20 records give 2 pages, and 0 records give 0 pages.
            if (nRecordCount % nPageSize == 0)
                nPageCount = nRecordCount / nPageSize;
            else
                nPageCount = nRecordCount / nPageSize + 1;

            // If a narrower filter leaves fewer pages than the current index, for example page
            // index 4 with only 2 pages, the index is reset to 0 before binding so the grid is not
            // bound to a page that does not exist.
            if ((nPageCount <= dgdInvoices.CurrentPageIndex) || (dgdInvoices.CurrentPageIndex < 0))
                dgdInvoices.CurrentPageIndex = 0;

            dgdInvoices.DataBind();
            // Keeps a valid selection after the rows change. With an empty grid it is still set to
            // 0.
            if ((dgdInvoices.SelectedIndex == -1) || (dgdInvoices.SelectedIndex >= dgdInvoices.Items.Count))
                dgdInvoices.SelectedIndex = 0;
        }

        /// <summary>
        /// Switches to the detail panel for the clicked row. If cell 0 does not parse, the ID stays
        /// 0 and that ID is queried.
        /// </summary>
        private void dgdInvoices_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.pnlMain.Visible = false;
            this.pnlInvoiceDetail.Visible = true;
            int nInvoiceID = 0;
            try
            {
                nInvoiceID = int.Parse(dgdInvoices.SelectedItem.Cells[0].Text);
            }
            catch
            {
            }

            this.txtnInvoiceID.Text = nInvoiceID.ToString();

            InvoicesDB DB = new InvoicesDB();
            InvoicesDetail Detail = DB.GetInvoicesInfo(nInvoiceID);
            this.FillInterface(Detail);
            // Lists the invoices whose nNewInvoiceID equals this invoice, which are the ones
            // merged into it by ibtSave_Click.
            this.InvoiceDate(int.Parse(this.txtnInvoiceID.Text));
        }

        /// <summary>
        /// Only rows of the page being shown are toggled, since Items holds just the current page.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            bool bValue = chkSelectAll.Checked;
            for (int i = 0; i < dgdInvoices.Items.Count; i++)
                (dgdInvoices.Items[i].Cells[1].FindControl("chkSelect") as CheckBox).Checked = bValue;
        }

        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.Response.Write("<script language = 'javascript'>alert('确认作废该发票！')</script>");
            InvoiceCancle();
        }



        /// <summary>
        /// For each checked row on the current page, reloads the full invoice record, sets status 2
        /// and saves it. The grid is then rebound so the new status and row set show.
        /// </summary>
        private void InvoiceCancle()
        {
            for (int i = 0; i < dgdInvoices.Items.Count; i++)
                if ((dgdInvoices.Items[i].Cells[1].FindControl("chkSelect") as CheckBox).Checked)
                {
                    int nInvoiceID = int.Parse(dgdInvoices.Items[i].Cells[0].Text);
                    InvoicesDetail InvoicesDetail = new InvoicesDetail();
                    InvoicesDetail = new InvoicesDB().GetInvoicesInfo(nInvoiceID);
                    InvoicesDetail.nInvoiceStatus = 2;
                    new InvoicesDB().nUpdateInvoices(InvoicesDetail);
                }

            dgdInvoicesBind();
        }

        /// <summary>
        /// Collects the full records of the checked rows into rInvoices and sums their amounts from
        /// cell 7. Contract, payer and product fields are overwritten on each row, so the last
        /// checked row's values remain. The amount parse sits outside the try, so a non-numeric
        /// cell ends the handler with an exception.
        /// </summary>
        private void ibtMerge_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            DataTable rInvoices = new DataTable();
            double nTotalMoney = 0;
            for (int i = 0; i < dgdInvoices.Items.Count; i++)
                if ((dgdInvoices.Items[i].Cells[0].FindControl("chkSelect") as CheckBox).Checked)
                {
                    this.txtnContractID.Text = dgdInvoices.Items[i].Cells[2].Text;
                    string[] sFieldName = new string[1];
                    string[] sKeyName = new string[1];
                    string[] sKeyValue = new string[1];
                    sFieldName[0] = "*";
                    sKeyName[0] = "nInvoiceID";
                    sKeyValue[0] = " = " + dgdInvoices.Items[i].Cells[0].Text;
                    // Running total. For example, checked amounts 100.5 and 200 give 300.5.
                    nTotalMoney = nTotalMoney + double.Parse(dgdInvoices.Items[i].Cells[7].Text);
                    this.txtsPayer.Text = dgdInvoices.Items[i].Cells[6].Text;
                    try
                    {
                        InvoicesDetail[] TransferDetail = new InvoicesDB().GetInvoicesInfo(sFieldName, sKeyName, sKeyValue);
                        DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(TransferDetail, typeof(InvoicesDetail));
                        if ((dt != null) && (dt.Rows.Count > 0))
                        {
                            this.txtnProductID.Text = TransferDetail[0].nProductID.ToString();
                            // rInvoices starts with no columns, so the first record found sets its
                            // schema by cloning dt. Later records are only imported.
                            if (rInvoices.Rows.Count == 0)
                            {
                                rInvoices = dt.Clone();
                                rInvoices.ImportRow(dt.Rows[0]);
                                rInvoices.AcceptChanges();
                            }
                            else
                            {
                                rInvoices.ImportRow(dt.Rows[0]);
                                rInvoices.AcceptChanges();
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            // Fewer than two records found shows an alert and leaves the main panel in place. The
            // merge form opens only for two or more records.
            if (rInvoices.Rows.Count < 2)
            {
                this.Response.Write("<script language =javascript>alert('请选择两条或两条以上的发票合并');</script>");
                return;
            }
            else
            {
                this.dgdHInvoices.DataSource = rInvoices;
                this.dgdHInvoices.DataBind();
                this.txtdlRegisterMoney.Text = nTotalMoney.ToString();
                // The creator comes from the session, the keeper defaults to the payer, and the
                // creation date is today.
                txtsCreator.Text = Session["sUserName"].ToString();
                txtsKeeper.Text = this.txtsPayer.Text;
                txtdtCreatDate.Text = DateTime.Now.ToShortDateString();
                this.pnlMain.Visible = false;
                this.pnlInvoices.Visible = true;
            }
        }

        //保存
        private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Creates the merged invoice and then marks each source invoice as replaced by it. An
            // empty new invoice code stops the save before any database call.
            if (this.txtNewInvoiceCode.Text == "")
            {
                this.Response.Write("<script language = 'javascript'>alert('新发票号不能为空！')</script>");
            }
            else
            {
                InvoicesDetail vInvoicesDetail = new InvoicesDetail();

                vInvoicesDetail.nInvoiceStatus = 1;
                // These values were filled in by ibtMerge_Click. Parsing them again here throws if
                // a user edited them into invalid text.
                vInvoicesDetail.dlRegisterMoney = decimal.Parse(this.txtdlRegisterMoney.Text);
                vInvoicesDetail.dtCreatDate = DateTime.Parse(this.txtdtCreatDate.Text);
                try
                {
                    // Finds the customer by product type. Type 1 looks up the house owner by
                    // nHouseID; type 2 looks up the parking owner, also by an nHouseID key; type 3
                    // goes from the fitment contract to its House2Customer link and then to the
                    // customer; type 4 looks up the precedency contract by house. Any other type
                    // leaves nCustomerID unset.
                    switch (ddlProductType.SelectedItem.Value)
                    {
                        case "1":
                            House2CustomerDetail[] rHouse2Customer = new House2CustomerDB().GetHouse2CustomerInfo("nCustomerID", "nHouseID", "=" + int.Parse(txtnProductID.Text));
                            vInvoicesDetail.nCustomerID = rHouse2Customer[0].nCustomerID;
                            break;
                        case "2":
                            Parking2CustomerDetail[] rParking2Customer = new Parking2CustomerDB().GetParking2CustomerInfo("nCustomerID", "nHouseID", "=" + int.Parse(txtnProductID.Text));
                            vInvoicesDetail.nCustomerID = rParking2Customer[0].nCustomerID;
                            break;
                        case "3":
                            FitmentContractsDetail[] rFitmentContracts2Customer = new FitmentContractsDB().GetFitmentContractsInfo("nHouse2CustomerID", "nContractID", "=" + int.Parse(txtnContractID.Text));
                            House2CustomerDetail[] rHouse2Customer1 = new House2CustomerDB().GetHouse2CustomerInfo("nCustomerID", "nHouse2CustomerID", "=" + rFitmentContracts2Customer[0].nHouse2CustomerID);
                            vInvoicesDetail.nCustomerID = rHouse2Customer1[0].nCustomerID;
                            break;
                        case "4":
                            PrecedencyContractsDetail[] rPrecedency2Customer = new PrecedencyContractsDB().GetPrecedencyContractsInfo("nCustomerID", "nHouseID", "=" + int.Parse(txtnProductID.Text));
                            vInvoicesDetail.nCustomerID = rPrecedency2Customer[0].nCustomerID;
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception exp)
                {
                    TraceDebug.nWriteLog(3,"合并发票:web层","ibtSave_Click",exp.Message);
                    this.Response.Write("<script language = 'javascript'>alert('未找到客户信息，保存失败！')</script>");
                    return;
                }
                // The remaining fields come from the merge form and from the hidden fields that
                // hold the last checked row's contract and product.
                vInvoicesDetail.nProductType = int.Parse(this.ddlProductType.SelectedItem.Value);
                vInvoicesDetail.nProjectID = int.Parse(ddlProject.SelectedItem.Value);
                vInvoicesDetail.nUserID = int.Parse(Session["nUserID"].ToString());
                vInvoicesDetail.sCreator = this.txtsCreator.Text;
                vInvoicesDetail.sDocket = this.txtsDocket.Text;
                vInvoicesDetail.sKeeper = this.txtsKeeper.Text;
                vInvoicesDetail.sPayer = this.txtsPayer.Text;
                vInvoicesDetail.sInvoiceCode = this.txtNewInvoiceCode.Text;
                vInvoicesDetail.sPayerCompany = this.txtsPayerCompany.Text;
                vInvoicesDetail.nContractID = int.Parse(this.txtnContractID.Text);
                vInvoicesDetail.nProductID = int.Parse(this.txtnProductID.Text);
                // The insert must come first because each source invoice is updated with the new
                // invoice's ID.
                int nInsertInvoiceID = new InvoicesDB().nInsertInvoices(vInvoicesDetail);
                // Each source invoice is reloaded in full, linked to the new invoice through
                // nNewInvoiceID, set to status 0 and saved. InvoiceDate later finds them through
                // that link.
                for (int i = 0; i < dgdHInvoices.Items.Count; i++)
                {
                    int nInvoiceID = int.Parse(dgdHInvoices.Items[i].Cells[0].Text);
                    InvoicesDetail InvoicesDetail = new InvoicesDetail();
                    InvoicesDetail = new InvoicesDB().GetInvoicesInfo(nInvoiceID);
                    InvoicesDetail.nNewInvoiceID = nInsertInvoiceID;
                    InvoicesDetail.nInvoiceStatus = 0;
                    new InvoicesDB().nUpdateInvoices(InvoicesDetail);
                }
                // Returns to the list and rebinds it so the new invoice and the changed statuses
                // appear.
                this.pnlMain.Visible = true;
                this.pnlInvoices.Visible = false;
                this.dgdInvoicesBind();
            }
        }

        /// <summary>
        /// Copies one invoice into the read-only detail boxes. It also overwrites txtnProductID and
        /// txtnContractID, which a later merge save would otherwise reuse.
        /// </summary>
        private void FillInterface(InvoicesDetail rInvoicesDetail)
        {
            this.txtnProductID.Text = rInvoicesDetail.nProductID.ToString();
            this.txtnContractID.Text = rInvoicesDetail.nContractID.ToString();
            this.txtInvoiceDetail.Text = rInvoicesDetail.sInvoiceCode;
            this.txtPayerDetail.Text = rInvoicesDetail.sPayer;
            this.txtCreatDateDetail.Text = rInvoicesDetail.dtCreatDate.ToShortDateString();
            this.txtCreatorDetail.Text = rInvoicesDetail.sCreator;
            this.txtMoneyDetail.Text = rInvoicesDetail.dlRegisterMoney.ToString();
            this.txtKeeperDetail.Text = rInvoicesDetail.sKeeper;
            this.txtCompanyDetail.Text = rInvoicesDetail.sPayerCompany;
            this.txtDocketDetail.Text = rInvoicesDetail.sDocket;
        }

        /// <summary>
        /// Binds the invoices merged into the given one. If the query or the conversion throws, an
        /// empty table is bound instead.
        /// </summary>
        private void InvoiceDate(int nInvoiceID)
        {
            string[] sFieldName = new string[1];
            string[] sKeyName = new string[1];
            string[] sKeyValue = new string[1];
            sFieldName[0] = "*";
            sKeyName[0] = "nNewInvoiceID";
            sKeyValue[0] = "=" + nInvoiceID.ToString();
            DataTable dt = new DataTable();
            try
            {
                InvoicesDetail[] TransferDetail = new InvoicesDB().GetInvoicesInfo(sFieldName, sKeyName, sKeyValue);
                dt = ArraryToDataTable.rConvertArraryToDataTable(TransferDetail, typeof(InvoicesDetail));
            }
            catch
            {
            }
            this.dgdInvoiceDetail.DataSource = dt;
            this.dgdInvoiceDetail.DataBind();
        }

        /// <summary>
        /// Leaves the merge form without saving. The list is not rebound, so it shows whatever view
        /// state held.
        /// </summary>
        private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlMain.Visible = true;
            this.pnlInvoices.Visible = false;
        }

        private void ibtInvoiceClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlMain.Visible = true;
            this.pnlInvoiceDetail.Visible = false;
        }

        /// <summary>
        /// The DataGrid does not keep its data source across postbacks, so after the page index
        /// changes the grid has to be queried and bound again.
        /// </summary>
        private void dgdInvoices_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            dgdInvoices.CurrentPageIndex = e.NewPageIndex;
            dgdInvoicesBind();
        }
    }
}
