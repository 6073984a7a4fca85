/*
 * Lets a sales user filter sold houses by project, region, building, unit, house type, completion
 * flag, customer name and sale area, list the matching area-compensation records in a paged grid,
 * and settle the area difference for every checked row in one batch. The dropdowns cascade: each
 * parent selection reloads the next level and resets everything below it to a single "all" entry
 * worth -1. HouseBind runs the query and binds the grid, then DisplayHouseData, DisplayData and
 * InitAreaMargin fill the detail panels from the selected row, in that order. Grid cells are read
 * by position: 0 house ID, 1 row checkbox, 2 contract ID, 3 process ID, 4 finish flag. Hidden text
 * boxes carry the company, house, contract and process IDs across postbacks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using System.Diagnostics;
using CALDETEC.Common.Data;
using CALDETEC.Common;

namespace CALDETEC.Web.Sales.BatchTransaction
{
    /// <summary>
    /// Code-behind page; PageBase supplies CALDETEC_PageInit and rOperatorDetail, which the save
    /// and unlock steps use as the acting operator.
    /// </summary>
    public class AreaMargins : PageBase
    {

        #region 页面控件
        /// <summary>
        /// Region filter level; its selection drives RegionSelect and the building list.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlBuilding;
        protected System.Web.UI.WebControls.Label lblBuilding;
        /// <summary>
        /// Region list; its value -1 stands for every region and is passed to the query as is.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlRegion;
        protected System.Web.UI.WebControls.Label lblRegion;
        /// <summary>
        /// Project list, filled from the company's projects; its selection drives ProjectSelect,
        /// which rebuilds the regions and house types.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected System.Web.UI.WebControls.Label lblProject;
        protected System.Web.UI.WebControls.Label lblUnit;
        protected System.Web.UI.WebControls.DropDownList ddlUnit;
        protected System.Web.UI.WebControls.Image Image2;
        protected System.Web.UI.WebControls.Label lblSaleUnitPrice;
        protected System.Web.UI.WebControls.Label lblSalePrice;
        protected System.Web.UI.WebControls.Label lblSaleArea;
        /// <summary>
        /// Measured area typed by the user; AreaMarginsSave subtracts the contract area from it for
        /// every checked house, and DisplayData resets it to the contract area.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtActualArea;
        /// <summary>
        /// Margin area (measured minus contract area); editing it triggers caclMarginMoney, which
        /// recomputes the measured area from it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtMarginArea;
        protected System.Web.UI.WebControls.TextBox txtMarginRatio;
        /// <summary>
        /// Margin unit price, seeded from the contract's dlUnitPrice in DisplayData.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtMarginUnitPrice;
        protected System.Web.UI.WebControls.TextBox txtMarginMoney;
        /// <summary>
        /// Finish date; AreaMarginsSave parses it as both the margin operation date and the process
        /// finish time, so an unparsable value fails the whole save.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtFinishTime;
        protected System.Web.UI.WebControls.TextBox txtDealer;
        protected System.Web.UI.WebControls.Label lblHouseType;
        protected System.Web.UI.WebControls.DropDownList ddlHouseType;
        protected System.Web.UI.WebControls.Label lblSaleArea1;
        protected System.Web.UI.WebControls.ImageButton ibtSearch;
        protected System.Web.UI.WebControls.DataGrid dgdHouse;
        /// <summary>
        /// Optional sale-area filter; when empty or not a number, HouseBind passes -1 instead.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSaleArea;
        protected System.Web.UI.WebControls.Label lblMorg;
        protected System.Web.UI.WebControls.Label lblMorgatPrecent;
        protected System.Web.UI.WebControls.Label lblSaleTotalPrice;
        protected System.Web.UI.WebControls.Label lblPaymentName;
        protected System.Web.UI.WebControls.Label lblSaleDate;
        protected System.Web.UI.WebControls.Label lblContractCode;
        protected System.Web.UI.WebControls.Panel pnlContractData;
        protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Image Image3;
        protected System.Web.UI.WebControls.DataGrid dgdH2C;
        protected System.Web.UI.WebControls.Panel pnlCustomerData;
        protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Image Image4;
        /// <summary>
        /// Read-only house detail labels are filled by DisplayHouseData and cleared when no house
        /// is selected.
        /// </summary>
        protected System.Web.UI.WebControls.Label txtTotalPrices;
        protected System.Web.UI.WebControls.Label txtUnitPrice;
        protected System.Web.UI.WebControls.Label txtGardenArea;
        protected System.Web.UI.WebControls.Label txtBuildArea;
        protected System.Web.UI.WebControls.Label txtUseArea;
        protected System.Web.UI.WebControls.Label txtHouseType;
        protected System.Web.UI.WebControls.Label txtPublicArea;
        protected System.Web.UI.WebControls.Label txtHouseCode;
        protected System.Web.UI.WebControls.Panel pnlHouseData;
        protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.WebControls.Label lblDiscount;
        protected System.Web.UI.WebControls.Image Image5;
        /// <summary>
        /// Completion filter; its value also decides whether the batch button is shown.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButtonList rblFinishFlag;
        /// <summary>
        /// Hidden holders for the selected row's IDs and the company ID, so they survive postbacks
        /// in view state.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtProcessID;
        protected System.Web.UI.WebControls.TextBox txtnCompanyID;
        protected System.Web.UI.WebControls.TextBox txtContractID;
        protected System.Web.UI.WebControls.TextBox txtHouseID;
        /// <summary>
        /// Batch save button; it only appears when the list shows unfinished records.
        /// </summary>
        protected System.Web.UI.WebControls.ImageButton ibtAdd;
        protected System.Web.UI.WebControls.TextBox txtsCustomerName;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtSaleTotalPrice;
        /// <summary>
        /// Shows the house's terrace area (dlTerraceArea), not a flag.
        /// </summary>
        protected System.Web.UI.WebControls.Label txtClosed;

        //2005-06-27增加技术面积
        protected System.Web.UI.WebControls.TextBox txtBasementArea;
        protected System.Web.UI.WebControls.TextBox txtFinishGardenArea;
        protected System.Web.UI.WebControls.TextBox txtFinishBasementArea;
        protected System.Web.UI.WebControls.TextBox txtGardenArea1;
        protected System.Web.UI.WebControls.Image Image1;
        /// <summary>
        /// Checks or unchecks the row boxes on the current grid page.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkSelectAll;
        protected System.Web.UI.WebControls.ImageButton ibtAreaMargins;
        protected System.Web.UI.WebControls.Panel pnlAreaMargins;

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are wired in InitializeComponent before base.OnInit, so they are in place when
        /// Load and the postback events fire; CALDETEC_PageInit then runs last.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            //权限控制函数库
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
            this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            this.dgdHouse.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdHouse_PageIndexChanged);
            this.dgdHouse.SelectedIndexChanged += new System.EventHandler(this.dgdHouse_SelectedIndexChanged);
            this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
            this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
            this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
            this.ibtAreaMargins.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAreaMargins_Click);
            //添加补差动作
            this.ibtAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAdd_Click);
            //实测面积改变
            this.txtActualArea.TextChanged += new System.EventHandler(this.txtActualArea_TextChanged);
            //花园面积1改变
            this.txtGardenArea1.TextChanged += new System.EventHandler(this.txtGardenArea1_TextChanged);
            //地下室改变
            this.txtBasementArea.TextChanged += new System.EventHandler(this.txtBasementArea_TextChanged);
            //技术花园改变
            this.txtFinishGardenArea.TextChanged += new System.EventHandler(this.txtFinishGardenArea_TextChanged);
            //技术地下室改变
            this.txtFinishBasementArea.TextChanged += new System.EventHandler(this.txtFinishBasementArea_TextChanged);
            //补差面积改变
            this.txtMarginArea.TextChanged += new System.EventHandler(this.txtMarginArea_TextChanged);
            //补差单价改变
            this.txtMarginUnitPrice.TextChanged += new System.EventHandler(this.txtMarginUnitPrice_TextChanged);
            //补差金额改变
            this.txtMarginMoney.TextChanged += new System.EventHandler(this.txtMarginMoney_TextChanged);
            //起动页面事件
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion 

        #region 页面加载事件

        /// <summary>
        /// 页面加载动作,页面的所有初始化工作都在此进行
        /// </summary>
        /// <param name="sender">事件消息发送者</param>
        /// <param name="e">事件</param>
        private void Page_Load(object sender, EventArgs e)
        {
            // On postbacks nothing is reloaded here; dropdowns, grid and text boxes keep their
            // state through view state and the event handlers.
            if (!this.Page.IsPostBack)					//如果是第一次加载页面
            {
                // The confirm dialog is attached once; if the user cancels, the script returns
                // false and the click never posts back.
                if (this.ibtAdd.Attributes["OnClick"] == null)
                    this.ibtAdd.Attributes["OnClick"] = "javascript:return confirm('确认做批量操作？')";

                int nCompanyID = 0;
                // Session takes precedence; the query-string value is read only when the session
                // has no company ID.
                if (Session["nCompanyID"] == null && Request.Params["nCompanyID"] != null)
                    nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
                else
                    nCompanyID = int.Parse(Session["nCompanyID"].ToString());                
                // Kept in a hidden box so PageRefresh can read the company again without touching
                // the session.
                this.txtnCompanyID.Text = nCompanyID.ToString();
                PageRefresh();
            }
        }
        #endregion

        #region 页面刷新函数
        /// <summary>
        /// Rebuilds the whole page: projects for the company, then the cascade under the first
        /// project, then the grid and detail panels.
        /// </summary>
        private void PageRefresh()
        {
            int nCompanyID = 0;
            try
            {
                // An empty or non-numeric box leaves the company at 0.
                nCompanyID = int.Parse(this.txtnCompanyID.Text);
            }
            catch { }

            //取下拉列表记录
            string[] sDisplayField = new string[2];
            string sParamName = "";
            string sParamValue = "";
            sDisplayField[0] = "nProjectID";
            sDisplayField[1] = "sProjectName";
            sParamName = "nCompanyID";
            // The filter value carries its own operator, so company 5 becomes " = 5".
            sParamValue = " = " +  nCompanyID.ToString();
            RealtyProjectsDB aRealtyProjectsDB = new RealtyProjectsDB();
            RealtyProjectsDetail[] aRealtyProjectsDetails;
            aRealtyProjectsDetails = aRealtyProjectsDB.GetRealtyProjectsInfo(sDisplayField, sParamName, sParamValue);
            DataTable dtbSourceTable;
            // The detail array is turned into a DataTable whose columns match the detail fields,
            // so the binding can name them.
            dtbSourceTable = ArraryToDataTable.rConvertArraryToDataTable(aRealtyProjectsDetails, typeof(RealtyProjectsDetail));
            this.ddlProject.DataSource = dtbSourceTable;
            this.ddlProject.DataValueField = "nProjectID";
            this.ddlProject.DataTextField = "sProjectName";
            this.ddlProject.DataBind();
            // After DataBind the first project is selected, so ProjectSelect loads its regions and
            // house types before HouseBind reads them.
            ProjectSelect();

            HouseBind();
        }

		/// <summary>
		/// 绑定房屋
		/// </summary>
        private void HouseBind()
        {
            ProductBaseDetail myProductBaseDetail = new ProductBaseDetail();
            // Every cascade list always has a selected item here, because each one is filled or
            // reset to the "all" entry before HouseBind runs; -1 means no filter at that level.
            myProductBaseDetail.nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
            myProductBaseDetail.nBuildingRegionID = int.Parse(this.ddlRegion.SelectedItem.Value);
            myProductBaseDetail.nBuildingID = int.Parse(this.ddlBuilding.SelectedItem.Value);
            myProductBaseDetail.nBuildingUnitID = int.Parse(this.ddlUnit.SelectedItem.Value);
            int nFinishFlag = 0;
            try
            {
                // With no completion option chosen, 0 is used, which lists unfinished records.
                nFinishFlag = int.Parse(this.rblFinishFlag.SelectedItem.Value);
            }
            catch{}
            
            int nHouseTypeID = -1;
            try
            {
                nHouseTypeID = int.Parse(this.ddlHouseType.SelectedItem.Value);
            }
            catch{}

            decimal dlSaleArea = -1;
            try
            {
                dlSaleArea = decimal.Parse(this.txtSaleArea.Text);
            }
            catch{}
            
	        string sCustomerName = this.txtsCustomerName.Text;


            //调用不同的方法实现				
            CALDETEC.DataAccess.ProcessDB myProcessDB = new ProcessDB();
            CALDETEC.Common.Data.AreaCompensateDetail[] AreaCompensateDetail;
            AreaCompensateDetail = myProcessDB.rGetAreaCompensateInfo(myProductBaseDetail,nFinishFlag,nHouseTypeID,sCustomerName,dlSaleArea);
            DataTable dtbSourceTable;
            dtbSourceTable = ArraryToDataTable.rConvertArraryToDataTable(AreaCompensateDetail, typeof(AreaCompensateDetail));
            
            // The grid is handed the same table object that gets the extra column below, so the
            // column exists by the time DataBind runs.
            dgdHouse.DataSource = dtbSourceTable;
            dtbSourceTable.Columns.Add(new DataColumn("sFinishFlag", typeof(String)));
            for (int i = 0; i < dtbSourceTable.Rows.Count; i++)
            {
                DataRow dtr = dtbSourceTable.Rows[i];
                // Only the text "0" maps to the unfinished label; any other value, including an
                // empty field, shows as finished.
                if(dtr["nFinishFlag"].ToString()=="0")
                    dtr["sFinishFlag"] = "未完成";
                else
                    dtr["sFinishFlag"] = "已完成";
            }

	        //************增加容错能力
	        int nDataCounter = dtbSourceTable.Rows.Count;	//数据量
	        int nPageCounter;						        //全部页数
	        int nPageSize = dgdHouse.PageSize;		        //页面大小
	        // Ceiling division: 25 rows with a page size of 10 gives 25 % 10 = 5, so 2 + 1 = 3
	        // pages; 0 rows gives 0 pages.
	        if (nDataCounter % nPageSize == 0)
		        nPageCounter = nDataCounter / nPageSize;
	        else
		        nPageCounter = nDataCounter / nPageSize + 1;

	        // A narrower search can leave the old page index past the new last page, and a paged
	        // DataGrid throws when bound in that state, so the index goes back to 0; with 0 rows
	        // the condition always holds.
	        if (nPageCounter <= dgdHouse.CurrentPageIndex || dgdHouse.CurrentPageIndex < 0)	//如果页面大于页面总数或者小于0  
		        dgdHouse.CurrentPageIndex = 0;									                //强制进行第一页
	        //***********************
            
            dgdHouse.DataBind();
            // The first row is selected whenever the old selection no longer fits; on an empty
            // grid this still sets 0, and SelectedItem is then null, which the display methods
            // catch.
            if(dgdHouse.SelectedIndex == -1 || dgdHouse.SelectedIndex >= dgdHouse.Items.Count)
		        dgdHouse.SelectedIndex = 0;

	        //--------根据房屋是否成交显示提交按钮------//
	        if(nFinishFlag == 0)
		        this.ibtAdd.Visible = true;
            else
                this.ibtAdd.Visible = false;

            // DisplayData must run before InitAreaMargin, because InitAreaMargin adds the stored
            // margin to lblSaleArea, which DisplayData fills.
            DisplayHouseData();
            DisplayData();
        	//--------初始化补差的控件-------//
            InitAreaMargin();
            //-------------------------------//
        }
        #endregion

        #region 下拉列表动作函数
        /// <summary>
        /// 发生更改时,对下拉列表里关联的数据值进行处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ProjectSelect();
        }

        /// <summary>
        /// 发生更改时,对下拉列表里关联的数据值进行处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            RegionSelect();
        }


        /// <summary>
        /// 发生更改时,对下拉列表里关联的数据值进行处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BuildingSelect();
        }

        /// <summary>
        /// 发生更改时,对下拉列表里关联的数据值进行处理
        /// </summary>
        private void ProjectSelect()
        {
            // The project list has no "all" row, so the else branch runs only if a project's own
            // value is -1.
            int ProjectSelect = int.Parse(this.ddlProject.SelectedItem.Value);
            if (ProjectSelect != -1)
            {
                //取下拉列表记录
                string[] sDisplayField = new string[2];
                string sParamName = "";
                string sParamValue = "";
                sDisplayField[0] = "nRegionID";
                sDisplayField[1] = "sRegionName";
                sParamName = "nProjectID";
                sParamValue = " = " +  ProjectSelect.ToString();
                BuildingRegionsDB aBuildingRegionsDB = new BuildingRegionsDB();
                BuildingRegionsDetail[] aBuildingRegionsDetails;
                aBuildingRegionsDetails = aBuildingRegionsDB.GetBuildingRegionsInfo(sDisplayField, sParamName, sParamValue);
                DataTable dtbSourceTable;
                dtbSourceTable = ArraryToDataTable.rConvertArraryToDataTable(aBuildingRegionsDetails, typeof(BuildingRegionsDetail));
                this.ddlRegion.DataSource = dtbSourceTable;
                this.ddlRegion.DataValueField = "nRegionID";
                this.ddlRegion.DataTextField = "sRegionName";
                // The "all" row is added after DataSource is set; it is the same table, so it is
                // bound at index 0 with value -1.
                DataRow AnyRaw = dtbSourceTable.NewRow();
                AnyRaw["nRegionID"] = "-1";
                AnyRaw["sRegionName"] = "所有";
                dtbSourceTable.Rows.InsertAt(AnyRaw, 0);
                this.ddlRegion.DataBind();


                CALDETEC.DataAccess.HouseTypesDB aHouseTypesDB = new HouseTypesDB();
                CALDETEC.Common.Data.HouseTypesDetail[] aHouseTypesDetails;
                // House types come from the chosen project; the filter string is built without a
                // space, as "=5".
                aHouseTypesDetails = aHouseTypesDB.GetHouseTypesInfo("*", "nProjectID", "=" + ProjectSelect.ToString());
                dtbSourceTable = ArraryToDataTable.rConvertArraryToDataTable(aHouseTypesDetails, typeof(HouseTypesDetail));
                this.ddlHouseType.DataSource = dtbSourceTable;
                this.ddlHouseType.DataValueField = "nHouseTypeID";
                this.ddlHouseType.DataTextField = "sHouseTypeCode";
                AnyRaw = dtbSourceTable.NewRow();
                AnyRaw["nHouseTypeID"] = "-1";
                AnyRaw["sHouseTypeCode"] = "所有";
                dtbSourceTable.Rows.InsertAt(AnyRaw, 0);
                this.ddlHouseType.DataBind();
            }
            else
            {
                // Only the region list is reset here; the house-type list keeps its previous
                // items.
                this.ddlRegion.Items.Clear();
                this.ddlRegion.Items.Add("所有");
                this.ddlRegion.Items[0].Value = "-1";
            }
            // Building and unit always go back to the single "all" entry, because their parent has
            // changed.
            this.ddlBuilding.Items.Clear();
            this.ddlBuilding.Items.Add("所有");
            this.ddlBuilding.Items[0].Value = "-1";
            this.ddlUnit.Items.Clear();
            this.ddlUnit.Items.Add("所有");
            this.ddlUnit.Items[0].Value = "-1";
        }

        /// <summary>
        /// 发生更改时,对下拉列表里关联的数据值进行处理
        /// </summary>
        private void RegionSelect()
        {
            // Value -1 is the "all" entry inserted by ProjectSelect.
            int RegionSelect = int.Parse(this.ddlRegion.SelectedItem.Value);
            if (RegionSelect != -1)
            {
                //取下拉列表记录
                string[] sDisplayField = new string[2];
                string sParamName = "";
                string sParamValue = "";
                sDisplayField[0] = "nBuildingID";
                sDisplayField[1] = "sBuildingName";
                sParamName = "nRegionID";
                sParamValue = " = " +  RegionSelect.ToString();
                BuildingsDB aBuildingsDB = new BuildingsDB();
                BuildingsDetail[] aBuildingsDetails;
                aBuildingsDetails = aBuildingsDB.GetBuildingsInfo(sDisplayField, sParamName, sParamValue);
                DataTable dtbSourceTable;
                dtbSourceTable = ArraryToDataTable.rConvertArraryToDataTable(aBuildingsDetails, typeof(BuildingsDetail));
                this.ddlBuilding.DataSource = dtbSourceTable;
                this.ddlBuilding.DataValueField = "nBuildingID";
                this.ddlBuilding.DataTextField = "sBuildingName";
                DataRow AnyRaw = dtbSourceTable.NewRow();
                AnyRaw["nBuildingID"] = "-1";
                AnyRaw["sBuildingName"] = "所有";
                dtbSourceTable.Rows.InsertAt(AnyRaw, 0);
                this.ddlBuilding.DataBind();
            }
            else
            {
                this.ddlBuilding.Items.Clear();
                this.ddlBuilding.Items.Add("所有");
                this.ddlBuilding.Items[0].Value = "-1";
            }
            // Units depend on the building, which was just replaced, so they reset to "all".
            this.ddlUnit.Items.Clear();
            this.ddlUnit.Items.Add("所有");
            this.ddlUnit.Items[0].Value = "-1";
        }

        /// <summary>
        /// 发生更改时,对下拉列表里关联的数据值进行处理
        /// </summary>
        private void BuildingSelect()
        {
            int BuildingSelect = int.Parse(this.ddlBuilding.SelectedItem.Value);
            if (BuildingSelect != -1)
            {
                //取下拉列表记录
                BuildingsDB aBuildingsDB = new BuildingsDB();
                UnitDetail[] aUnitDetails;
                // Units are fetched for the building ID; their values come from nUnitSN, which
                // HouseBind passes as nBuildingUnitID.
                aUnitDetails = aBuildingsDB.GetBuildingUnit(BuildingSelect);
                // When no units come back, ddlUnit keeps the "all" entry set by the earlier reset.
                if(aUnitDetails!=null)
                {
                    DataTable dtbSourceTable;
                    dtbSourceTable = ArraryToDataTable.rConvertArraryToDataTable(aUnitDetails, typeof(UnitDetail));
                    this.ddlUnit.DataSource = dtbSourceTable;
                    this.ddlUnit.DataValueField = "nUnitSN";
                    this.ddlUnit.DataTextField = "sUnitName";
                    DataRow AnyRaw = dtbSourceTable.NewRow();
                    AnyRaw["nUnitSN"] = "-1";
                    AnyRaw["sUnitName"] = "所有";
                    dtbSourceTable.Rows.InsertAt(AnyRaw, 0);
                    this.ddlUnit.DataBind();
                }
            }
            else
            {
                this.ddlUnit.Items.Clear();
                this.ddlUnit.Items.Add("所有");
                this.ddlUnit.Items[0].Value = "-1";
            }
        }
        #endregion

        #region 打开关闭窗口
        /// <summary>
        /// 房屋资料处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The four panels work as an accordion: the other three are closed and their icons
            // reset, then this panel toggles and its icon follows its state.
            this.pnlContractData.Visible = false;
            this.pnlCustomerData.Visible = false;
            this.pnlAreaMargins.Visible = false;
            this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
            this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
            this.ibtAreaMargins.ImageUrl = "../../Images/tan-07.gif";

            this.pnlHouseData.Visible = !this.pnlHouseData.Visible;
            if (this.pnlHouseData.Visible)
                this.ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
            else
                this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
        }

        /// <summary>
        /// 客户资料处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlHouseData.Visible = false;
            this.pnlContractData.Visible = false;
            this.pnlAreaMargins.Visible = false;
            this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
            this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
            this.ibtAreaMargins.ImageUrl = "../../Images/tan-07.gif";

            this.pnlCustomerData.Visible = !this.pnlCustomerData.Visible;
            // The customer grid's visibility follows its panel.
            this.dgdH2C.Visible = this.pnlCustomerData.Visible;

            if (this.pnlCustomerData.Visible)
                this.ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
            else
                this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
        }


        /// <summary>
        /// 认购资料处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlHouseData.Visible = false;
            this.pnlCustomerData.Visible = false;
            this.pnlAreaMargins.Visible = false;
            this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
            this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
            this.ibtAreaMargins.ImageUrl = "../../Images/tan-07.gif";

            this.pnlContractData.Visible = !this.pnlContractData.Visible;
            if (this.pnlContractData.Visible)
                this.ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
            else
                this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
        }

        /// <summary>
        /// 面积补差处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtAreaMargins_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlHouseData.Visible = false;
            this.pnlCustomerData.Visible = false;
            this.pnlContractData.Visible = false;
            this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
            this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
            this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";

            this.pnlAreaMargins.Visible = !this.pnlAreaMargins.Visible;
            if (this.pnlAreaMargins.Visible)
                this.ibtAreaMargins.ImageUrl = "../../Images/tan-08.gif";
            else
                this.ibtAreaMargins.ImageUrl = "../../Images/tan-07.gif";
        }
        #endregion

        #region 功能按钮动作处理
        /// <summary>
        /// 搜索动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Runs the query again with the current dropdown and text filters, keeping the current
            // page when it still exists.
            HouseBind();
        }

        /// <summary>
        /// 处理 房屋单击动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgdHouse_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Clicking a row refreshes the house, customer, contract and margin panels for that
            // row without querying the list again.
            DisplayHouseData();
            DisplayData();
            //-------------------------初始化补差的控件----------------//
            InitAreaMargin();
            //---------------------------------------------------------//
        }


        /// <summary>
        /// 添加动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Only rows on the current grid page are visited; checked rows on other pages were
            // reset when the page changed.
            for (int i = 0; i < dgdHouse.Items.Count; i++)
            {
                // Cell 1 holds the row checkbox; the cast assumes every row has a control named
                // chkSelect.
                CheckBox cbx = (CheckBox)this.dgdHouse.Items[i].Cells[1].FindControl("chkSelect");
                if (cbx.Checked)
                {
                    int nHouseID = int.Parse(this.dgdHouse.Items[i].Cells[0].Text);
                    int nContractID = int.Parse(this.dgdHouse.Items[i].Cells[2].Text);
                    int nProcessID = int.Parse(this.dgdHouse.Items[i].Cells[3].Text);
                    // Each checked row is saved on its own, and every save uses the same measured
                    // area, garden, basement and finish-date boxes from the form.
                    AreaMarginsSave(nHouseID,nContractID,nProcessID);
                }
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        private void AreaMarginsSave(int nHouseID,int nContractID,int nProcessID)
        {
            string sHint = "";
            try
            {
                // 0 means success; a non-zero value is treated as an error code below.
                int nResult = 0;

                OperatorDetail myOperatorDetail = new OperatorDetail();
                myOperatorDetail = this.rOperatorDetail;

                ContractsDetail myContractsDetail = new CALDETEC.DataAccess.ContractsDB().GetContractsInfo(nContractID);

                // Formatting with "n2" and parsing again rounds to two decimals; "n2" adds group
                // separators, which decimal.Parse accepts.
                decimal dlMarginUnitPrice = decimal.Parse(myContractsDetail.dlUnitPrice.ToString("n2"));
                // Example: a measured 92.50 minus a contract area of 90.00 gives 2.50; at a unit
                // price of 8,000.00 the amount is 20,000.00, and the ratio shown is 2.50 / 90.00 *
                // 100 = 2.78.
                decimal dlMarginArea = (decimal.Parse(this.txtActualArea.Text)) - (decimal.Parse(myContractsDetail.dlBargainArea.ToString("n2")));
                decimal dlMarginMoney = dlMarginArea * dlMarginUnitPrice;
                this.txtMarginArea.Text = dlMarginArea.ToString("n2");
                this.txtMarginMoney.Text = dlMarginMoney.ToString("n2");
                this.txtMarginRatio.Text = ((dlMarginArea / decimal.Parse(myContractsDetail.dlBargainArea.ToString("n2"))) * 100).ToString("n2");

                AreaMarginsDetail myAreaMarginsDetail = new AreaMarginsDetail();
                myAreaMarginsDetail.dlMarginAmount = decimal.Parse(dlMarginMoney.ToString("n2"));
                myAreaMarginsDetail.dlMarginArea = decimal.Parse(this.txtActualArea.Text)- decimal.Parse(myContractsDetail.dlBargainArea.ToString("n2"));
                // The stored ratio is the amount against the contract's sale total: 20,000.00 /
                // 720,000.00 * 100 = 2.78.
                myAreaMarginsDetail.dlMarginRatio = decimal.Parse(((dlMarginMoney / decimal.Parse(myContractsDetail.dlSaleTotalPrices.ToString("n2"))) * 100).ToString("n2"));
                myAreaMarginsDetail.dlPrice = decimal.Parse(myContractsDetail.dlUnitPrice.ToString("n2"));
                /****************供时间查询的修改*************/
                myAreaMarginsDetail.dtOperationDate = DateTime.Parse(this.txtFinishTime.Text);

                myAreaMarginsDetail.nHouseID = nHouseID;
                myAreaMarginsDetail.nProcessID = nProcessID;
                // The user ID comes from the session, not from rOperatorDetail.
                myAreaMarginsDetail.nUserID = int.Parse(this.Session["nUserID"].ToString());
        
                ProcessEntryDetail aProcessDetail = new ProcessDB().GetSaleProcessesInfo(nProcessID);              
                HousesDB myHouseDB = new HousesDB();
                HousesDetail myHouseDetail = myHouseDB.GetHousesInfo(nHouseID);

                // House areas are written whether or not the process is already complete, so
                // finished rows still get the form's area values.
                if (myHouseDetail != null)
                {
                    myHouseDetail.dlGardenArea = decimal.Parse(this.txtGardenArea1.Text);
                    myHouseDetail.dlFinishGardenArea = decimal.Parse(this.txtFinishGardenArea.Text);
                    myHouseDetail.dlBasementArea = decimal.Parse(this.txtBasementArea.Text);
                    myHouseDetail.dlFinishBasementArea = decimal.Parse(this.txtFinishBasementArea.Text);
                    myHouseDetail.dlFinishBuildArea = decimal.Parse(this.txtActualArea.Text);

                    myHouseDB.nUpdateHouses(myHouseDetail);
                }

                // Only an open process gets the margin record, the finish time and status 1, the
                // compensation amount on the contract, and the status change by contract; a
                // completed process is skipped.
                if (aProcessDetail.nCompleteStatus == 0)
                {
                    CALDETEC.BusinessRules.ProcessMng myProcessMng = new CALDETEC.BusinessRules.ProcessMng();
                    nResult = myProcessMng.nAreaMargins(myAreaMarginsDetail, myOperatorDetail);
                    aProcessDetail.dtFinishTime = DateTime.Parse(this.txtFinishTime.Text);
                    aProcessDetail.nCompleteStatus = 1;
                    nResult = myProcessMng.nUpdateSalesProcess(aProcessDetail, myOperatorDetail);

                    //保存面积补差金额到contracts中

                    myContractsDetail.dlAreaCompensateMoney = myAreaMarginsDetail.dlMarginAmount;
                    new CALDETEC.BusinessRules.ContractsMng().nUpdateContracts(myContractsDetail, myOperatorDetail);
                    // nResult is overwritten at each step, so only this last call's result reaches
                    // the error check.
                    nResult = new CALDETEC.DataAccess.HousesDB().nModifyStatusByContract(nContractID);             
                }

                if (nResult != 0)
                {
                    // The error code is looked up for its description, which is written into the
                    // response as an alert script.
                    ErrorInformationsDetail myErrorInformationsDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nResult);
                    sHint = "<script language= javascript>alert('操作数据库错误：" + myErrorInformationsDetail.sErrorDescription + "');</script>";
                    Response.Write(sHint);
                }
            }
            catch
            {
                // Any exception in the steps above, such as a bad number or date in the form or a
                // missing contract, ends up here with a generic alert.
                sHint = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
                Response.Write(sHint);
            }

            //解锁房屋
            CALDETEC.Common.Data.ProductLockDetail myProductLock = new ProductLockDetail();
            // The unlock runs after both success and failure, and its result is not checked.
            myProductLock.nLockStatus = 1; //解锁
            myProductLock.nLockUserID = this.rOperatorDetail.nOperatorID;
            myProductLock.nProductID = nHouseID;
            myProductLock.nProductType = 1;
            myProductLock.sLockReason = "办理面积补差";
            int nResult1 = new CALDETEC.BusinessRules.ProcessMng().nUnLockProduct(myProductLock);
        }


        /// <summary>
        /// 换页
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void dgdHouse_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // A paged DataGrid needs a rebind after the index changes; HouseBind also resets
            // selection and panels for the new page.
            dgdHouse.CurrentPageIndex = e.NewPageIndex;
            HouseBind();
        }

        /// <summary>
        /// 计算补差金额
        /// </summary>
        /// <param name="sObjName"></param>
        private void caclMarginMoney(string sObjName)
        {
            try
            {
                decimal dlMarginUnitPrice = 0;
                decimal dlMarginArea = 0;
                decimal dlMarginMoney = 0;

                switch (sObjName)
                {
                    case "txtMarginArea":
                        dlMarginArea = decimal.Parse(this.txtMarginArea.Text);
                        dlMarginUnitPrice = decimal.Parse(this.txtMarginUnitPrice.Text);
                        // The measured area is rebuilt from the edited margin area: 2.50 + 90.00 =
                        // 92.50.
                        this.txtActualArea.Text = (dlMarginArea + decimal.Parse(this.lblSaleArea.Text)).ToString("n2");
                        //暂以单价*面积之积为标准计算
                        dlMarginMoney = dlMarginArea * dlMarginUnitPrice;
                        break;

                    case "txtMarginMoney":
                        dlMarginMoney = decimal.Parse(this.txtMarginMoney.Text);
                        dlMarginArea = decimal.Parse(this.txtMarginArea.Text);
                        // The unit price is derived from the amount: 20,000 / 2.50 = 8,000.00; a
                        // margin area of 0 throws and resets the fields.
                        dlMarginUnitPrice = (dlMarginMoney / dlMarginArea);
                        this.txtMarginUnitPrice.Text = dlMarginUnitPrice.ToString("n2");
                        break;

                    case "txtMarginUnitPrice":
                        dlMarginUnitPrice = decimal.Parse(this.txtMarginUnitPrice.Text);
                        dlMarginArea = decimal.Parse(this.txtMarginArea.Text);
                        //暂以单价*面积之积为标准计算
                        dlMarginMoney = dlMarginArea * dlMarginUnitPrice;
                        break;

                    case "txtActualArea":
                        // Example: 92.50 - 90.00 = 2.50; if lblSaleArea is empty because no
                        // contract is loaded, the parse throws.
                        dlMarginArea = (decimal.Parse(this.txtActualArea.Text)) - (decimal.Parse(this.lblSaleArea.Text));
                        dlMarginUnitPrice = decimal.Parse(this.txtMarginUnitPrice.Text);
                        //暂以单价*面积之积为标准计算
                        dlMarginMoney = dlMarginArea * dlMarginUnitPrice;
                        break;
                }
                this.txtMarginArea.Text = dlMarginArea.ToString("n2");
                // The amount shown comes from dlComputeCompensatoryMoney with the sale area, sale
                // unit price and margin area, replacing the value the case computed.
                this.txtMarginMoney.Text = new CALDETEC.BusinessRules.ProcessMng().dlComputeCompensatoryMoney(decimal.Parse(this.lblSaleArea.Text), decimal.Parse(this.lblSaleUnitPrice.Text), dlMarginArea).ToString();
                // Ratio against the contract area: 2.50 / 90.00 * 100 = 2.78.
                this.txtMarginRatio.Text = ((dlMarginArea / (decimal.Parse(this.lblSaleArea.Text))) * 100).ToString("n2");
                // Each recalculation stamps today's date and the current operator into the date
                // and dealer boxes.
                this.txtFinishTime.Text = System.DateTime.Today.ToShortDateString();
                this.txtDealer.Text = this.rOperatorDetail.sUserName;
                // The new total is the contract total plus the margin amount: 720,000.00 +
                // 20,000.00 = 740,000.00.
                this.txtSaleTotalPrice.Text = (decimal.Parse(this.lblSalePrice.Text) + decimal.Parse(this.txtMarginMoney.Text)).ToString();
            }
            catch
            {
                // On any failure the margin fields go back to zero and the total returns to the
                // contract total.
                this.txtMarginArea.Text = "0";
                this.txtMarginMoney.Text = "0";
                this.txtMarginRatio.Text = "0";
                this.txtFinishTime.Text = System.DateTime.Now.ToShortDateString();
                this.txtDealer.Text = "";
                this.txtSaleTotalPrice.Text = this.lblSaleTotalPrice.Text;
            }
        }

        /// <summary>
        /// 实测面积
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtActualArea_TextChanged(object sender, System.EventArgs e)
        {
            // TextChanged is raised during a postback when the text differs from the previous
            // value in view state.
            caclMarginMoney("txtActualArea");
        }
        #endregion

        #region 显示页面记录
        /// <summary>
        /// 显示房屋记录
        /// </summary>
        private void DisplayHouseData()
        {
            int nHouseID = 0;
            try
            {
                // With no selected row, SelectedItem is null, the exception is swallowed, and
                // nHouseID stays 0.
                nHouseID = int.Parse((dgdHouse.SelectedItem.Cells[0].Text));
                this.txtHouseID.Text = nHouseID.ToString();
            }
            catch{}

            if (nHouseID != 0)
            {
                HousesDB aHousesDB;
                aHousesDB = new HousesDB();
                HousesDetail aHousesDetail;
                aHousesDetail = aHousesDB.GetHousesInfo(nHouseID);
                // If the house is not found, the panel keeps whatever it showed before.
                if(aHousesDetail!=null)
                {
                    this.txtHouseCode.Text = aHousesDetail.sHouseCode;
                    this.txtHouseType.Text = aHousesDetail.sHouseTypeName;
                    this.txtBuildArea.Text = aHousesDetail.dlBuildArea.ToString("n2");
                    this.txtPublicArea.Text = aHousesDetail.dlPublicArea.ToString("n2");
                    this.txtUnitPrice.Text = aHousesDetail.dlUnitPrice.ToString("n2");
                    this.txtUseArea.Text = aHousesDetail.dlUseArea.ToString("n2");
                    this.txtGardenArea.Text = aHousesDetail.dlGardenArea.ToString("n2");
                    this.txtClosed.Text = aHousesDetail.dlTerraceArea.ToString("n2");
                    this.txtTotalPrices.Text = aHousesDetail.dlTotalPrices.ToString("n2");
                    // These editable boxes are the values AreaMarginsSave later writes back onto
                    // the house.
                    this.txtGardenArea1.Text = aHousesDetail.dlGardenArea.ToString("n2");
                    this.txtFinishGardenArea.Text = aHousesDetail.dlFinishGardenArea.ToString("n2");
                    this.txtBasementArea.Text = aHousesDetail.dlBasementArea.ToString("n2");
                    this.txtFinishBasementArea.Text = aHousesDetail.dlFinishBasementArea.ToString("n2");
                }
            }
            else
            {
                // Only the read-only labels are cleared; the editable area boxes keep their
                // earlier values.
                this.txtHouseCode.Text = "";
                this.txtHouseType.Text = "";
                this.txtBuildArea.Text = "";
                this.txtPublicArea.Text = "";
                this.txtUnitPrice.Text = "";
                this.txtUseArea.Text = "";
                this.txtGardenArea.Text = "";
                this.txtClosed.Text = "";
                this.txtTotalPrices.Text = "";
            }
        }


        /// <summary>
        /// 显示客户、认购记录
        /// </summary>
        private void DisplayData()
        {
            int nContractID = 0;
            try
            {
                // Cell 2 is the contract and cell 3 the process; if parsing fails, the contract
                // stays 0 and the hidden boxes keep their old values.
                nContractID = int.Parse((dgdHouse.SelectedItem.Cells[2].Text));
                this.txtContractID.Text = nContractID.ToString();
                this.txtProcessID.Text = int.Parse((dgdHouse.SelectedItem.Cells[3].Text)).ToString();
            }
            catch{}
            
            string[] sDisplayField = new string[1];
            string[] sParamName = new string[1];
            string[] sParamValue = new string[1];
            sDisplayField[0] = "*";
            sParamName[0] = "nContractID";
            sParamValue[0] = "=" + nContractID;
		
            //显示客户情况
            DataTable myDataTable = new DataTable();
            DataRow myRow = null;
            CustomersDetail myCustomersDetail = null;

            myDataTable.Columns.Add(new DataColumn("nCustomerID", typeof(Int32)));
            myDataTable.Columns.Add(new DataColumn("sName", typeof(String)));
            myDataTable.Columns.Add(new DataColumn("sFirstTelephone", typeof(String)));
            myDataTable.Columns.Add(new DataColumn("sRegisteredAddress", typeof(String)));

            CALDETEC.Common.Data.House2CustomerDetail[] mH2CDetails = null; 
            // Customers linked to the contract are queried only when a contract ID is present;
            // otherwise the null path below runs.
            if(nContractID!=0)           
                mH2CDetails = new CALDETEC.DataAccess.House2CustomerDB().GetHouse2CustomerInfo(sDisplayField, sParamName, sParamValue);
            // Without links a debug entry is logged at level 0 and the customer grid binds an
            // empty table.
            if (mH2CDetails == null)
            {
                int nDebugInfosLevel = 0;
                string sSubject = "认购房间(查询H2C 资料不存在)";
                string sRemark = "DisplayH2C";
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(nDebugInfosLevel, sSubject, sRemark,
                    "sQueryContent=" + sDisplayField + ", sParamName=" + sParamName + ", sParamValue=" + sParamValue);
            }
            else
            {
                for (int i = 0; i < mH2CDetails.Length; i++)
                {
                    myRow = myDataTable.NewRow();
                    myRow["nCustomerID"] = mH2CDetails[i].nCustomerID;
                    // Each linked customer is read with a separate lookup.
                    myCustomersDetail = new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(mH2CDetails[i].nCustomerID);
                    myRow["sName"] = myCustomersDetail.sName;
                    myRow["sFirstTelephone"] = myCustomersDetail.sFirstTelephone;
                    myRow["sRegisteredAddress"] = myCustomersDetail.sRegisteredAddress;
                    // Inserting at i in a loop from 0 keeps the rows in link order.
                    myDataTable.Rows.InsertAt(myRow, i);
                }
            }
            this.dgdH2C.DataSource = myDataTable;
            this.dgdH2C.DataBind();

            //--------------显示认购信息-------------//
            if (nContractID != 0)
            {
                ContractsDetail myContractsDetail = new CALDETEC.DataAccess.ContractsDB().GetContractsInfo(nContractID);
                if (myContractsDetail != null)
                {
                    this.lblContractCode.Text = myContractsDetail.sContractNo;

                    // A discount below 1 is taken as a fraction: 0.95 shows as 95.00, while a
                    // stored 95 shows as 95.00 unchanged.
                    if (myContractsDetail.dlDiscount < 1)
                        this.lblDiscount.Text = (myContractsDetail.dlDiscount * 100).ToString("n2");
                    else
                        this.lblDiscount.Text = myContractsDetail.dlDiscount.ToString("n2");
                    this.lblMorg.Text = myContractsDetail.dlTakeMoney.ToString("n2");
                    this.lblPaymentName.Text = myContractsDetail.sPaymentMethod;
                    this.lblSaleArea.Text = myContractsDetail.dlBargainArea.ToString("n2");
                    this.lblSaleDate.Text = myContractsDetail.dtSalesTime.ToString("d");
                    this.lblSaleTotalPrice.Text = myContractsDetail.dlSaleTotalPrices.ToString("n2");
                    this.lblSaleUnitPrice.Text = myContractsDetail.dlSaleUnitPrice.ToString("n2");
                    this.lblMorgatPrecent.Text = (myContractsDetail.dlTakeRatio * 100).ToString("n2");
                    this.lblSalePrice.Text = myContractsDetail.dlSaleTotalPrices.ToString("n2");
                    // The margin unit price comes from dlUnitPrice, while lblSaleUnitPrice shows
                    // dlSaleUnitPrice; AreaMarginsSave also uses dlUnitPrice.
                    this.txtMarginUnitPrice.Text = myContractsDetail.dlUnitPrice.ToString("n2");
                    // The measured area and new total start from the contract values, so earlier
                    // edits in those boxes are replaced.
                    this.txtActualArea.Text = this.lblSaleArea.Text;
                    this.txtSaleTotalPrice.Text = this.lblSaleTotalPrice.Text;
                }
            }
            else
            {
                // With no contract the labels are cleared, but the measured area and total boxes
                // keep their earlier text.
                this.lblContractCode.Text = "";
                this.lblDiscount.Text = "";
                this.lblDiscount.Text = "";
                this.lblMorg.Text = "";
                this.lblPaymentName.Text = "";
                this.lblSaleArea.Text = "";
                this.lblSaleDate.Text = "";
                this.lblSaleTotalPrice.Text = "";
                this.lblSaleUnitPrice.Text = "";
                this.lblMorgatPrecent.Text = "";
                this.lblSalePrice.Text = "";
                this.txtMarginUnitPrice.Text = "";
            }
        }

        #region 初始化补差的控件
        /// <summary>
        /// 初始化补差的控件
        /// </summary>
        private void InitAreaMargin()
        {
            if (this.dgdHouse.Items.Count > 0)
            {
                try
                {
                    if (this.dgdHouse.SelectedItem.Cells[4].Text == "1")
                    {
                        // The stored margin is looked up by the process ID in cell 3.
                        AreaMarginsDetail myAreaMarginsDetail = new CALDETEC.DataAccess.AreaMarginsDB().GetAreaMarginsInfo(int.Parse(this.dgdHouse.SelectedItem.Cells[3].Text));
                        if (myAreaMarginsDetail != null)
                        {
                            this.txtMarginArea.Text = myAreaMarginsDetail.dlMarginArea.ToString("n2");
                            this.txtMarginMoney.Text = myAreaMarginsDetail.dlMarginAmount.ToString("n2");
                            this.txtMarginRatio.Text = myAreaMarginsDetail.dlMarginRatio.ToString("n2");
                            this.txtFinishTime.Text = myAreaMarginsDetail.dtOperationDate.ToString("d");
                            this.txtDealer.Text = new CALDETEC.DataAccess.UsersDB().GetUsersInfo(myAreaMarginsDetail.nUserID).sName;
                            // The measured area is rebuilt as stored margin plus contract area:
                            // 2.50 + 90.00 = 92.50.
                            this.txtActualArea.Text = (myAreaMarginsDetail.dlMarginArea + decimal.Parse(this.lblSaleArea.Text)).ToString("n2");
                        }
                    }
                    else
                    {
                        this.txtMarginArea.Text = "0";
                        this.txtMarginMoney.Text = "0";
                        this.txtMarginRatio.Text = "0";
                        this.txtFinishTime.Text = System.DateTime.Now.ToShortDateString();
                        // A missing session user name throws here, and the empty catch leaves the
                        // remaining fields unchanged.
                        this.txtDealer.Text = this.Session["sUserName"].ToString();
                        this.txtActualArea.Text = this.lblSaleArea.Text;
                    }
                }
                catch{}
            }
            else
            {
                // On an empty grid the fields reset and the measured area takes lblSaleArea, which
                // DisplayData has just cleared.
                this.txtMarginArea.Text = "0";
                this.txtMarginMoney.Text = "0";
                this.txtMarginRatio.Text = "0";
                this.txtFinishTime.Text = System.DateTime.Now.ToShortDateString();
                this.txtDealer.Text = "";
                this.txtActualArea.Text = this.lblSaleArea.Text;
            }
        }
        #endregion

        #region 面积变化引发的方法、事件
        /// <summary>
        /// The handler has no body; edited garden and basement values are read only when
        /// AreaMarginsSave runs.
        /// </summary>
        private void txtGardenArea1_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void txtBasementArea_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void txtFinishGardenArea_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void txtFinishBasementArea_TextChanged(object sender, System.EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// 补差面积发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtMarginArea_TextChanged(object sender, System.EventArgs e)
        {
            // Recomputes the measured area and amount from the edited margin area.
            caclMarginMoney("txtMarginArea");
        }

        /// <summary>
        /// 补差单价发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtMarginUnitPrice_TextChanged(object sender, System.EventArgs e)
        {
            // The money shown is still recomputed by dlComputeCompensatoryMoney, so a new unit
            // price only changes the local product.
            caclMarginMoney("txtMarginUnitPrice");
        }

        /// <summary>
        /// 补差金额发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtMarginMoney_TextChanged(object sender, System.EventArgs e)
        {
            // Derives the unit price from the typed amount and the current margin area.
            caclMarginMoney("txtMarginMoney");
        }

        #endregion

        private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            // Rows on other pages are not affected, and HouseBind rebuilds the checkboxes whenever
            // the page or search changes.
            bool bChecked = chkSelectAll.Checked;
            for (int i = 0; i < dgdHouse.Items.Count; i++)
            {
                CheckBox cbx = (CheckBox)this.dgdHouse.Items[i].Cells[1].FindControl("chkSelect");
                cbx.Checked = bChecked;
            }
        }
    }
}
