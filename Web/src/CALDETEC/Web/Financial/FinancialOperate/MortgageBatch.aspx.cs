/*
 * Lets the user mark several mortgage records as completed in one batch. On first load it works
 * out the company id (session first, then request, then "1") and fills the cascading lists in
 * order: project, then period and area, then building, then bank. It then binds the grid through
 * dgdMartgageBatchBind, which ends by calling InitData to show the selected row's contract in the
 * detail labels. Changing a list clears and refills only the lists that depend on it. Confirming
 * collects the checked rows' ids, reloads those records, stamps bank, operator and bill number on
 * each, hands them to FinancialMng.nBatchMortgageOver and rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls ;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Financial.FinancialOperate
{
    public class MortgageBatch : PageBase
    {
        protected System.Web.UI.WebControls.CheckBox CheckBox1;
        /// <summary>
        /// Holds the company id as text. InitProject and InitBank build their equality conditions
        /// from it, and Page_Load parses it with int.Parse, so it must hold an integer.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtID;
        protected System.Web.UI.WebControls.DropDownList ddlProjectID;
        protected System.Web.UI.WebControls.DropDownList ddlAreaID;
        protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
        protected System.Web.UI.WebControls.DropDownList ddlFloor;
        /// <summary>
        /// Other code reads fixed cell positions in this grid: cell 0 holds the record id, cell 1
        /// the chkData checkbox, and cell 8 the contract id read by InitData.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdMartgageBatch;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.ImageButton imgCancel;
        protected System.Web.UI.WebControls.ImageButton igbOK;
        protected System.Web.UI.WebControls.DropDownList ddlBankID;
        protected System.Web.UI.WebControls.TextBox txtDate;
        protected System.Web.UI.WebControls.TextBox txtBillNO;
        protected System.Web.UI.WebControls.TextBox txtUserID;
        protected System.Web.UI.WebControls.ImageButton igbQuery;
        protected System.Web.UI.WebControls.ImageButton igbEnter;
        /// <summary>
        /// Shown by igbEnter and hidden again by both imgCancel and igbOK.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlMortgageInfo;
        /// <summary>
        /// Its selected value is parsed as an int and passed to rGetMortgageOver, so an item must
        /// be selected before the grid is bound.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButtonList rbtMortgage;
        protected System.Web.UI.WebControls.Label lblProductID;
        protected System.Web.UI.WebControls.Label lblCustomerName;
        protected System.Web.UI.WebControls.Label lblPrice;
        protected System.Web.UI.WebControls.Label lblPay;
        protected System.Web.UI.WebControls.Label lblFirstAmount;
        protected System.Web.UI.WebControls.Label lblBankName;
        protected System.Web.UI.WebControls.Label lblAmount;
        protected System.Web.UI.WebControls.Label lblDate;
        protected System.Web.UI.WebControls.Label lblCompany;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Everything below runs only on the first request; on postbacks the lists and grid
            // keep their items through view state.
            if (!this.Page.IsPostBack)
            {
                // Lookup order is session, then request parameter, then the literal "1", so a
                // session value wins over anything in the URL.
                if (Session["nCompanyID"] != null)
                    this.txtID.Text = Session["nCompanyID"].ToString();
                else if (Request.Params["nCompanyID"] != null)
                    this.txtID.Text = Request.Params["nCompanyID"].ToString();
                else this.txtID.Text = "1";

                //CompaniesInfo
                CompaniesDB db = new CompaniesDB();
                // int.Parse throws if the request parameter is not numeric.
                CALDETEC.Common.Data.CompaniesDetail comDetail = db.GetCompaniesInfo(int.Parse(this.txtID.Text));
                if (comDetail != null)
                    this.lblCompany.Text = comDetail.sCompanyName;

                // The order matters: periods and areas read ddlProjectID's selection, buildings
                // read the area and period selections, and the grid bind parses all four lists.
                InitProject();
                InitPeriod();
                InitArea();
                InitFloor();
                dgdMartgageBatchBind();
                InitBank();
                // Session["sUserName"] must be set, or ToString throws a NullReferenceException
                // here.
                txtUserID.Text = Session["sUserName"].ToString();
                txtDate.Text = DateTime.Now.ToShortDateString();
            }
        }

        #region InitDdl

        /// <summary>
        /// 项目数据填充
        /// </summary>
        private void InitProject()
        {
            // The query takes three parallel arrays: columns to select, condition column names,
            // and condition values that carry their own operator.
            string[] strSelectName = new string[2];
            string[] strCondictionName = new string[1];
            string[] strCondictionVauale = new string[1];

            strSelectName[0] = "nProjectID";
            strSelectName[1] = "sProjectName";
            strCondictionName[0] = "nCompanyID";
            // For company 1 the condition becomes nCompanyID with value "=1".
            strCondictionVauale[0] = "=" + this.txtID.Text;

            RealtyProjectsDB obj = new RealtyProjectsDB();
            CALDETEC.Common.Data.RealtyProjectsDetail[] arrObj = obj.GetRealtyProjectsInfo(strSelectName, strCondictionName, strCondictionVauale);
            DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrObj, typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
            this.ddlProjectID.DataSource = dt;
            this.ddlProjectID.DataValueField = "nProjectID";
            this.ddlProjectID.DataTextField = "sProjectName";
            this.ddlProjectID.DataBind();
        }

        /// <summary>
        /// 区域数据填充
        /// </summary>
        private void InitArea()
        {
            string[] strSelectName = new string[2];
            string[] strCondictionName = new string[1];
            string[] strCondictionVauale = new string[1];
            strSelectName[0] = "nRegionID";
            strSelectName[1] = "sRegionName";
            strCondictionName[0] = "nProjectID";
            // With no projects loaded there is no selection, so -1 is used as the project id in
            // its place.
            if (this.ddlProjectID.SelectedIndex > -1)
                strCondictionVauale[0] = "=" + this.ddlProjectID.SelectedItem.Value;
            else strCondictionVauale[0] = "= -1";

            BuildingRegionsDB obj = new BuildingRegionsDB();
            CALDETEC.Common.Data.BuildingRegionsDetail[] arrObj = obj.GetBuildingRegionsInfo(strSelectName, strCondictionName, strCondictionVauale);
            DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrObj, typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
            this.ddlAreaID.DataSource = dt;
            this.ddlAreaID.DataValueField = "nRegionID";
            this.ddlAreaID.DataTextField = "sRegionName";
            this.ddlAreaID.DataBind();
            // The entry valued "-1" is inserted after DataBind so it sits at index 0 and is
            // selected by default. The list is therefore never empty, and dgdMartgageBatchBind can
            // parse SelectedItem without a null check.
            ddlAreaID.Items.Insert(0, new ListItem("所有", "-1"));
        }

        /// <summary>
        /// 分期数据填充
        /// </summary>
        private void InitPeriod()
        {
            string[] strSelectName = new string[2];
            string[] strCondictionName = new string[1];
            string[] strCondictionVauale = new string[1];
            strSelectName[0] = "nID";
            strSelectName[1] = "sPeriodName";
            strCondictionName[0] = "nProjectID";
            if (this.ddlProjectID.SelectedIndex > -1)
                strCondictionVauale[0] = "=" + this.ddlProjectID.SelectedItem.Value;
            else strCondictionVauale[0] = "= -1";

            ProjectPeriodsDB obj = new ProjectPeriodsDB();
            CALDETEC.Common.Data.ProjectPeriodsDetail[] arrObj = obj.GetProjectPeriodsInfo(strSelectName, strCondictionName, strCondictionVauale);
            DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrObj, typeof(CALDETEC.Common.Data.ProjectPeriodsDetail));
            this.ddlPeriodID.DataSource = dt;
            this.ddlPeriodID.DataValueField = "nID";
            this.ddlPeriodID.DataTextField = "sPeriodName";
            this.ddlPeriodID.DataBind();
            // Same leading "-1" entry as the area list, so the period selection always parses.
            ddlPeriodID.Items.Insert(0, new ListItem("所有", "-1"));
        }

        /// <summary>
        /// 楼层数据填充
        /// </summary>
        private void InitFloor()
        {
            string[] strSelectName = new string[2];
            // Buildings are filtered on two columns at once, region and period, each as an
            // equality condition.
            string[] strCondictionName = new string[2];
            string[] strCondictionVauale = new string[2];
            strSelectName[0] = "nBuildingID";
            strSelectName[1] = "sBuildingName";
            strCondictionName[0] = "nRegionID";
            strCondictionName[1] = "nPeriodID";
            // Example: area 5 with period left at the leading entry gives the condition values
            // "=5" and "=-1".
            if (this.ddlAreaID.SelectedIndex > -1)
                strCondictionVauale[0] = "=" + this.ddlAreaID.SelectedItem.Value;
            else strCondictionVauale[0] = "= -1";
            if (this.ddlPeriodID.SelectedIndex > -1)
                strCondictionVauale[1] = "=" + this.ddlPeriodID.SelectedItem.Value;
            else strCondictionVauale[1] = "= -1";


            BuildingsDB obj = new BuildingsDB();
            CALDETEC.Common.Data.BuildingsDetail[] arrObj = obj.GetBuildingsInfo(strSelectName, strCondictionName, strCondictionVauale);
            DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrObj, typeof(CALDETEC.Common.Data.BuildingsDetail));
            this.ddlFloor.DataSource = dt;

            this.ddlFloor.DataValueField = "nBuildingID";
            this.ddlFloor.DataTextField = "sBuildingName";
            this.ddlFloor.DataBind();
            // The leading "-1" entry keeps ddlFloor non-empty, so the grid bind can parse it
            // directly.
            ddlFloor.Items.Insert(0, new ListItem("所有", "-1"));

        }

        /// <summary>
        /// 银行信息填充
        /// </summary>
        private void InitBank()
        {
            string[] strSelectName = new string[2];
            string[] strCondictionName = new string[1];
            string[] strCondictionVauale = new string[1];
            strSelectName[0] = "nBankID";
            strSelectName[1] = "sBankName";
            strCondictionName[0] = "nCompanyID";
            // Banks are filtered by the same company id as projects. No leading entry is added, so
            // at least one bank must exist, because igbOK_Click reads ddlBankID.SelectedItem.
            strCondictionVauale[0] = "=" + this.txtID.Text;

            BanksDB obj = new BanksDB();
            CALDETEC.Common.Data.BanksDetail[] arrObj = obj.GetBanksInfo(strSelectName, strCondictionName, strCondictionVauale);
            DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrObj, typeof(CALDETEC.Common.Data.BanksDetail));
            this.ddlBankID.DataSource = dt;
            this.ddlBankID.DataValueField = "nBankID";
            this.ddlBankID.DataTextField = "sBankName";
            this.ddlBankID.DataBind();

        }

        #endregion

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so Page_Load is already attached when
            // the Load event fires.
            base.OnInit(e);
            // CALDETEC_PageInit is called after the base initialization has run.
            CALDETEC_PageInit(this);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ddlProjectID.SelectedIndexChanged += new EventHandler(this.ddlProjectID_SelectedIndexChanged);
            this.ddlAreaID.SelectedIndexChanged += new System.EventHandler(this.ddlAreaID_SelectedIndexChanged);
            this.ddlPeriodID.SelectedIndexChanged += new System.EventHandler(this.ddlPeriodID_SelectedIndexChanged);
            this.ddlFloor.SelectedIndexChanged += new System.EventHandler(this.ddlFloor_SelectedIndexChanged);
            this.CheckBox1.CheckedChanged += new System.EventHandler(this.CheckBox1_CheckedChanged);
            this.igbQuery.Click += new System.Web.UI.ImageClickEventHandler(this.igbQuery_Click);
            this.igbEnter.Click += new System.Web.UI.ImageClickEventHandler(this.igbEnter_Click);
            this.dgdMartgageBatch.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdMartgageBatch_PageIndexChanged);
            this.dgdMartgageBatch.SelectedIndexChanged += new System.EventHandler(this.dgdMartgageBatch_SelectedIndexChanged);
            this.igbOK.Click += new System.Web.UI.ImageClickEventHandler(this.igbOK_Click);
            this.imgCancel.Click += new System.Web.UI.ImageClickEventHandler(this.imgCancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        #region 操作
        /// <summary>
        /// 点击项目下拉菜单触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Period and area are refilled before building because InitFloor reads their
            // selections, which are now back on the leading "-1" entry. The grid is not rebound
            // here; it changes only on query, paging or confirm.
            this.ddlPeriodID.Items.Clear();
            this.ddlAreaID.Items.Clear();
            InitPeriod();
            InitArea();
            this.ddlFloor.Items.Clear();
            InitFloor();
        }

        /// <summary>
        /// 点击区域下拉菜单触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlAreaID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only the building list depends on the area, so only it is rebuilt.
            this.ddlFloor.Items.Clear();
            InitFloor();
        }

        /// <summary>
        /// 点击分期下拉菜单触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlPeriodID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.ddlFloor.Items.Clear();
            InitFloor();
        }

        /// <summary>
        /// 单击查询按钮触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void igbQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinds with whatever the filter lists and rbtMortgage currently hold.
            dgdMartgageBatchBind();
        }

        /// <summary>
        /// 财务DataGrid绑定
        /// </summary>
        private void dgdMartgageBatchBind()
        {
            CALDETEC.Common.Data.ProductBaseDetail pbd = new CALDETEC.Common.Data.ProductBaseDetail();
            // Only the project list can be empty, hence -1 as a fallback; the other three lists
            // always carry their leading entry.
            pbd.nProjectID = ddlProjectID.SelectedItem != null ? int.Parse(ddlProjectID.SelectedItem.Value) : -1;
            pbd.nBuildingRegionID = int.Parse(ddlAreaID.SelectedItem.Value);
            pbd.nBuildingID = int.Parse(ddlFloor.SelectedItem.Value);
            pbd.nProjectPeriodID = int.Parse(ddlPeriodID.SelectedItem.Value);

            FinancialDB db = new FinancialDB();

            // The second argument is the rbtMortgage choice; the filter object carries project,
            // area, building and period ids.
            CALDETEC.Common.Data.MortgageOverDetail[] arrObj = db.rGetMortgageOver(pbd, int.Parse(this.rbtMortgage.SelectedItem.Value));
            // Writes the fetched records to the trace log before they are converted.
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "财务设置", "MartgageBatch/dgdBind", arrObj, typeof(CALDETEC.Common.Data.MortgageOverDetail));
            DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrObj, typeof(CALDETEC.Common.Data.MortgageOverDetail));
            if (arrObj != null)
            {
                this.dgdMartgageBatch.AllowPaging = true;

                // Page count is the row count divided by page size, rounded up. Example: 23 rows
                // at page size 10 gives 3 pages (23 % 10 = 3, so 2 + 1); 20 rows gives exactly 2.
                int count = dt.Rows.Count;
                bool isShowPage = (count != 0);

                int pageCount;
                int thePageSize = this.dgdMartgageBatch.PageSize;
                //////计算
                if ((count % thePageSize) == 0)
                    pageCount = count / thePageSize;
                else
                    pageCount = count / thePageSize + 1;
                //设置通用属性
                if (pageCount <= this.dgdMartgageBatch.CurrentPageIndex || this.dgdMartgageBatch.CurrentPageIndex < 0)
                    this.dgdMartgageBatch.CurrentPageIndex = 0;
                if (this.dgdMartgageBatch.SelectedIndex == -1 || this.dgdMartgageBatch.SelectedIndex >= count)
                    this.dgdMartgageBatch.SelectedIndex = 0;
                // Every bind ends with the first row of the current page selected, so InitData
                // always shows that row's contract.
                this.dgdMartgageBatch.SelectedIndex = 0;
            }
            else
            {
                dt.Clear();
                // With no result array, paging is turned off and an empty table is bound.
                this.dgdMartgageBatch.AllowPaging = false;
            }
            this.dgdMartgageBatch.DataSource = dt;
            this.dgdMartgageBatch.DataBind();

            // Must follow DataBind, because InitData reads the freshly bound grid items.
            InitData();

        }

        private void InitData()
        {
            // Guards against an empty grid; with no items there is no SelectedItem to read.
            if (dgdMartgageBatch.SelectedIndex > -1 && dgdMartgageBatch.Items.Count > 0)
            {
                // Cell 8 of the selected row must hold a numeric contract id.
                ContractsDetail contract = new ContractsDB().GetContractsInfo(int.Parse(dgdMartgageBatch.SelectedItem.Cells[8].Text));
                if (contract != null)
                {
                    this.lblProductID.Text = contract.sHouseName;
                    this.lblCustomerName.Text = contract.sCustomerName;
                    // The "n2" format gives two decimals with group separators, e.g. 1234567.5
                    // becomes "1,234,567.50" under an en-US style culture.
                    this.lblPrice.Text = contract.dlTotalPrices.ToString("n2");
                    this.lblPay.Text = contract.sPaymentMethod;
                    this.lblFirstAmount.Text = contract.dlFirstMoney.ToString("n2");
                    this.lblBankName.Text = contract.sTakeBank;
                    this.lblAmount.Text = contract.dlTakeMoney.ToString("n2");
                    this.lblDate.Text = contract.dtContractTime.ToShortDateString();

                }

            }

        }

        /// <summary>
        /// dgdMartgageBatch表格选中项变动，引发InitData
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgdMartgageBatch_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Refills the detail labels for the row the user just picked.
            InitData();
        }

        /// <summary>
        /// 单击录入按钮触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void igbEnter_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Shows the panel where bank, bill number and operator are entered before confirming.
            pnlMortgageInfo.Visible = true;
        }

        /// <summary>
        /// imgCancel的功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgCancel_Click(object sender, ImageClickEventArgs e)
        {
            pnlMortgageInfo.Visible = false;
        }

        /// <summary>
        /// igbOk的功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void igbOK_Click(object sender, ImageClickEventArgs e)
        {
            // The panel is hidden before processing, so it is closed whether or not anything was
            // checked.
            pnlMortgageInfo.Visible = false;

            string MortgageID = "";
            int count = 0;
            // DataGrid.Items holds only the rows of the page on display, so only checked rows on
            // the current page are collected.
            for (int i = 0; i < dgdMartgageBatch.Items.Count; i++)
            {
                if (((CheckBox)dgdMartgageBatch.Items[i].Cells[1].FindControl("chkData")).Checked)
                {
                    // Builds a comma-separated id list from cell 0. Example: rows 12 and 15 give
                    // "12,15,", which the trailing-comma trim turns into "12,15".
                    MortgageID += dgdMartgageBatch.Items[i].Cells[0].Text + ",";
                    count = count++;
                }
            }
            // An empty list means no box was checked, so a client-side alert is written into the
            // response and nothing is saved.
            if (MortgageID == "")
            {
                string strScript = "<script language= javascript>alert('请选择需要按揭的产品');</script>";
                Response.Write(strScript);
            }
            else
            {
                MortgageID = MortgageID.Substring(0, MortgageID.Length - 1);

                OperatorDetail odetail = new OperatorDetail();
                odetail.dtOperatorDate = System.DateTime.Today; 



                // The company, user and project ids are all read from session and must be present
                // and numeric, or ToString or int.Parse throws.
                odetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                odetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
                odetail.nProjectID = int.Parse(Session["nProjectID"].ToString());

                FinancialDB db = new FinancialDB();
                // The records are reloaded from the data layer by id rather than taken from the
                // grid, then updated in place.
                CALDETEC.Common.Data.MortgageOverDetail[] details = db.rGetMortgageOverByProcessIDs(MortgageID);
                for (int i = 0; i < details.Length; i++)
                {
                    // Every selected record gets the same bank, operator name and bill number from
                    // the entry panel.
                    details[i].sBankName = ddlBankID.SelectedItem.Text;//银行名称
                    details[i].nBankID = int.Parse(ddlBankID.SelectedItem.Value);//变量银行ID
                    details[i].sOperatorName = txtUserID.Text;//经办人
                    details[i].sMortgageCode = txtBillNO.Text;//票据号
                }

                CALDETEC.BusinessRules.FinancialMng fMng = new FinancialMng();
                long count1 = 0;
                // The result of the batch call is stored in count1.
                count1 = fMng.nBatchMortgageOver(details, odetail);
                // Rebinds so the grid reflects the records just processed; this also resets the
                // selection to the first row.
                dgdMartgageBatchBind();


            }
        }

        #endregion

        /// <summary>
        /// A building change refreshes nothing here; the new building filter applies on the next
        /// query.
        /// </summary>
        private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// 全选按钮触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            // Sets every chkData box to the header checkbox's state, but only for the rows on the
            // current page.
            bool IsCheckAll = this.CheckBox1.Checked;
            for (int i = 0; i < dgdMartgageBatch.Items.Count; i++)
            {
                ((CheckBox)dgdMartgageBatch.Items[i].Cells[1].FindControl("chkData")).Checked = IsCheckAll;
            }
        }
        #region 分页
        /// <summary>
        /// 产品DataGrid的分页
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void dgdMartgageBatch_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Stores the new page index before rebinding; dgdMartgageBatchBind then keeps it if it
            // is within range and selects the page's first row.
            this.dgdMartgageBatch.CurrentPageIndex = e.NewPageIndex;
            dgdMartgageBatchBind();
        }

        #endregion
    }
}
