/*
 * Builds a monthly per-building sales report for one project as an ASP.NET Web Forms page. On the
 * first request it fills the project, year and month lists and then binds the report. Later
 * postbacks rebind the report from the Go button, refill the months when the year changes, or
 * export the grid to Excel. dgdSaleBind puts the whole report inside the single DataGrid column as
 * hand-built HTML tables. The header lists building names and total units, each row shows one line
 * of the daily statistics, and the footer shows a sales rate for each building. The session values
 * nRoleID and nProjectID decide which projects are listed and which one starts selected.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;


namespace CALDETEC.Web.StatisticReport.SalesReport
{
    public class RPTBuildingSaleStat : PageBase
    {
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.DropDownList ddlYear;
        protected System.Web.UI.WebControls.DropDownList ddlMonth;
        protected System.Web.UI.WebControls.ImageButton ibtGO;
        protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
        protected System.Web.UI.WebControls.Label lblRptName;
        protected System.Web.UI.WebControls.Label lblProjectName;
        protected System.Web.UI.WebControls.Label lblStaticsDate;
        protected System.Web.UI.WebControls.DataGrid dgdSale;
        protected System.Web.UI.WebControls.Label lblATotalCount;
        protected System.Web.UI.WebControls.Label lblBTotalCount;
        protected System.Web.UI.WebControls.Label lblCTotalCount;
        protected System.Web.UI.WebControls.Label lblDTotalCount;
        protected System.Web.UI.WebControls.Label lblETotalCount;
        protected System.Web.UI.WebControls.Label lblXTotalCount;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
        protected System.Web.UI.WebControls.Label txtaRate;
        protected System.Web.UI.WebControls.Label txtbRate;
        protected System.Web.UI.WebControls.Label txtcRate;
        protected System.Web.UI.WebControls.Label txtdRate;
        protected System.Web.UI.WebControls.Label txteRate;
        protected System.Web.UI.WebControls.Label txtxRate;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The lists are filled only on the first request; on postbacks they keep their items
            // and the user's choices, which the event handlers then read.
            if (!this.Page.IsPostBack)
            {
                string stm = DateTime.Today.ToShortDateString();
                int nCompanyID = 5;
                if (Request.Params["nCompanyID"] != null)
                    nCompanyID = int.Parse(nGetCompanyID().ToString());	//公司ＩＤ
                else
                    nCompanyID = int.Parse(nGetCompanyID().ToString());

                // Order matters: ListAllMonth reads the selected year, and dgdSaleBind reads all
                // three lists.
                ListAllProject(nCompanyID);
                ListAllYear();
                ListAllMonth();
                dgdSaleBind();
            }
        }


        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached before the Load
        /// event fires.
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
            this.ddlYear.SelectedIndexChanged += new System.EventHandler(this.ddlYear_SelectedIndexChanged);
            this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
            this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
            this.dgdSale.SelectedIndexChanged += new System.EventHandler(this.dgdSale_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        /// <summary>
        /// If the role is missing from the session or is not a number, the catch logs it and role 0
        /// is used. An empty result gets a placeholder row with ID "0", so the list always has a
        /// selectable item. Always returns true.
        /// </summary>
        private bool ListAllProject(int nCompanyID)
        {
            bool b = true;
            int nUserRoleID = 0;
            try
            {
                nUserRoleID = int.Parse(Session["nRoleID"].ToString());
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, nUserRoleID.ToString());
            }
            catch
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, nUserRoleID.ToString());
            }

            RealtyProjectsDB rFPdp = new RealtyProjectsDB();
            DataTable dt = rFPdp.GetProjects(nCompanyID, nUserRoleID);
            if (dt.Rows.Count == 0)
            {
                DataRow drow = dt.NewRow();
                drow["ProjectID"] = "0";
                drow["ProjectName"] = "没有项目";
                dt.Rows.InsertAt(drow, 0);
            }
            ddlProject.DataValueField = "ProjectID";
            ddlProject.DataTextField = "ProjectName";
            ddlProject.DataSource = dt;
            ddlProject.DataBind();
            try
            {//利用sesion对象记录上次用户所选择的项目（nProjectID）
                // When the session has no nProjectID, the exception is swallowed and the first
                // project stays selected.
                ddlSelected(ddlProject, Session["nProjectID"].ToString());
            }
            catch
            { }
            return b;
        }

        /// <summary>
        /// An empty ID or an ID with no match leaves the current selection as it is.
        /// </summary>
        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            if (ID != "")
                for (int i = 0; i < ddlObject.Items.Count; i++)
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        // Clears the old selection first so that only one item ends up marked as
                        // selected.
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
        }

        /// <summary>
        ///绑定回款年份下拉框
        /// </summary>
        private void ListAllYear()
        {
            int[] n = new int[5];
            int m = System.DateTime.Now.Year;
            // Index 0 holds the current year, so the list runs downward. For current year Y it is
            // Y, Y-1, Y-2, Y-3, Y-4, and Y starts selected.
            for (int i = 4; i >= 0; i--)
                n[i] = m - i;
            this.ddlYear.DataSource = n;
            this.ddlYear.DataBind();
            if (ddlYear.SelectedIndex == -1)
                ddlYear.SelectedIndex = 0;

        }
        /// <summary>
        /// 绑定回款月份下拉框
        /// </summary>
        private void ListAllMonth()
        {
            // Past years offer all twelve months; the current year offers only months up to the
            // present one. For example, in month 7 the list is 1 to 7.
            int m = 12;
            if (int.Parse(ddlYear.SelectedItem.Text) == System.DateTime.Now.Year)
                m = System.DateTime.Now.Month;
            int[] n = new int[m];
            for (int i = 0; i < m; i++)
                n[i] = i + 1;
            this.ddlMonth.DataSource = n;
            this.ddlMonth.DataBind();
            if (ddlMonth.SelectedIndex == -1)
                ddlMonth.SelectedIndex = 0;

        }

        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Project values must parse as integers; IDs of -1 or lower are labelled as all
            // projects.
            if (int.Parse(ddlProject.SelectedItem.Value) > -1)
                lblProjectName.Text = ddlProject.SelectedItem.Text;
            else
                lblProjectName.Text = "所有项目";
        }

        /// <summary>
        /// 绑定楼栋销售销控统计
        /// </summary>
        private void dgdSaleBind()
        {
            lblProjectName.Text = "项目名称：" + ddlProject.SelectedItem.Text;
            lblStaticsDate.Text = "日期：";
            lblStaticsDate.Text = lblStaticsDate.Text + ddlYear.SelectedItem.Text + "年" + ddlMonth.SelectedItem.Text + "月1日";
            lblStaticsDate.Text = lblStaticsDate.Text + "～";
            // start is the first day of the chosen month and end is its last day, so for a 30-day
            // month nInterval is 30.
            DateTime start = DateTime.Parse(ddlYear.SelectedItem.Text + "-" + ddlMonth.SelectedItem.Text + "-1");
            DateTime end = start.AddMonths(1).AddDays(-1);
            int nInterval = end.Day - start.Day + 1;

            // For the current month the range stops at today. On the 12th, nInterval becomes 12
            // and the label reads up to day 12.
            if (DateTime.Now < end)
            {
                end = DateTime.Now;
                nInterval = end.Day - start.Day + 1;
            }

            lblStaticsDate.Text = lblStaticsDate.Text + start.Year + "年" + start.Month + "月" + nInterval + "日";

            #region  startregion View Building Info

            string[] strName = new string[2];
            string[] strSelectID = new string[1];
            string[] strSelectValue = new string[1];
            strName[0] = "nBuildingID";
            strName[1] = "sBuildingName";
            strSelectID[0] = "nProjectID";
            // The filter reads "nProjectID = <id>". The ID is parsed to an int and back, so only a
            // number reaches the filter text.
            strSelectValue[0] = " = " + int.Parse(ddlProject.SelectedItem.Value.Trim()).ToString();


            CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", strName);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", strSelectID);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", strSelectValue);
            CALDETEC.DataAccess.BuildingsDB rBuildingsDB = new CALDETEC.DataAccess.BuildingsDB();
            CALDETEC.Common.Data.BuildingsDetail[] rBuildings = rBuildingsDB.GetBuildingsInfo(strName, strSelectID, strSelectValue);
            DataTable dtSum = new DataTable();
            if (rBuildings != null && rBuildings.Length > 0)
            {
                DataTable dtBuilding = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rBuildings, typeof(CALDETEC.Common.Data.BuildingsDetail));
                //以dathatable为数据源
                #endregion

                #region 绑定DATAGRID

                int ncolumns = dtBuilding.Rows.Count;
                // At most 15 buildings are shown as columns, and the same count limits every loop
                // below.
                if (dtBuilding.Rows.Count > 15)
                    ncolumns = 15;
                string str = "<table border=1 cellpadding=0 cellspacing=0 BorderColor='#999999'>" +
                    "<tr align=center>" +
                    "<td width=80>楼栋</td>";
                for (int i = 0; i < ncolumns; i++)
                    str = str + "<td Width=240 colspan=3>楼号（" + HttpUtility.HtmlEncode(dtBuilding.Rows[i]["sBuildingName"].ToString()) + "）</td>";
                double[] nTotalSaleCount = new double[ncolumns];
                str = str + "</tr>" +


                    "<tr>" +
                    "<td width=80>总套数</td>";
                CALDETEC.DataAccess.SaleReportDB rSaleReportDB = new SaleReportDB();
                dtBuilding = rSaleReportDB.dtGetRPTBuildingSaleTotalAmount(int.Parse(ddlProject.SelectedItem.Value));
                // With id removed, the first row's column i is read as the total units of building
                // i and saved in nTotalSaleCount for the rate.
                dtBuilding.Columns.Remove("id");
                for (int i = 0; i < ncolumns; i++)
                {
                    str = str + "<td Width=240 colspan=3>" + dtBuilding.Rows[0][i].ToString() + "</td>";
                    nTotalSaleCount[i] = double.Parse(dtBuilding.Rows[0][i].ToString().Trim());
                }
                str = str +"</tr>"+
                    "<tr>" +
                    "<td width=80>日期</td>";

                for (int i = 0; i < ncolumns; i++)
                    str = str + "<td Width=80>套数</td><td Width=80>面积</td><td Width=80>金额</td>";
                str = str+"</tr></table>";

                // The whole multi-row header table becomes the header text of the grid's only
                // column.
                dgdSale.Columns[0].HeaderText = str;

                #endregion


                #region 绑定汇总信息

                //绑定汇总信息
                dtBuilding.Clear();
                // Loads the daily statistics starting one day before the first of the month and
                // covering nInterval days. Removing createdate leaves one leading column plus
                // three columns (count, area, amount) per building, matching the header.
                dtBuilding = rSaleReportDB.dtGetRPTBuildingSaleStat(
                    start.AddDays(-1),
                    nInterval,
                    int.Parse(ddlProject.SelectedItem.Value));
                
                dtBuilding.Columns.Remove("createdate");
                
                
                try
                {
                    str = "<table border=1 cellpadding=0 cellspacing=0 " +
                        "BorderColor='#999999' >" +
                        "<tr align=center>" +
                        "<td width=80>销售率(%)</td>";
                    for (int i = 0; i < ncolumns; i++)
                    {
                        // Column i*3+1 is building i's count in the last row, which is the total
                        // row. That count is turned into a percentage of its total units; for
                        // example, 45 sold of 180 units gives 25.00.
                        nTotalSaleCount[i] = double.Parse(dtBuilding.Rows[dtBuilding.Rows.Count-1][i * 3 + 1].ToString()) * 100 / nTotalSaleCount[i];
                        str = str + "<td Width=240 colspan=3>" + nTotalSaleCount[i].ToString("n2") + "</td>";
                    }
                    
                    // Any exception while parsing or indexing skips the assignment, so the footer
                    // keeps whatever text it had before.
                    dgdSale.Columns[0].FooterText = str;



                }
                catch
                { }
                #endregion
               
                #region 绑定数据
                dgdSale.DataSource = dtBuilding;
                dgdSale.DataBind();
                // Each grid item's cell is replaced by a one-row table with an 80-pixel cell per
                // data column. The first row is labelled as the month's starting data and the last
                // row as the total; all other rows show their raw values.
                for (int nRow = 0; nRow < dtBuilding.Rows.Count; nRow++)
                {
                    string strT = "<table border=1 cellpadding=0 cellspacing=0  BorderColor='#999999' width=" +
                        dtBuilding.Columns.Count * 80 + "><tr>";
                    for (int nColumn = 0; nColumn < dtBuilding.Columns.Count; nColumn++)
                    {

                        if (nRow == 0 && nColumn == 0)
                            strT = strT + "<td Width=80>本月起始数据：</td>";
                        else if (nRow == dtBuilding.Rows.Count - 1 && nColumn == 0)
                            strT = strT + "<td Width=80>总计：</td>";
                        else
                            strT = strT + "<td Width=80>" + dtBuilding.Rows[nRow][nColumn] + "</td>";
                    }
                    strT = strT + "</tr></table>";

                    dgdSale.Items[nRow].Cells[0].Text = strT;
                }
                #endregion
            }
            else
            {
                // With no buildings for the project, the header and footer are cleared and an
                // empty grid is bound.
                dgdSale.Columns[0].HeaderText = "";
                dgdSale.Columns[0].FooterText = "";
                dgdSale.DataSource = null;
                dgdSale.DataBind();
            }
        }

        private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinds with the current project, year and month selections.
            dgdSaleBind();
        }
        private void ddlYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The month range depends on the year, so the month list is rebuilt whenever the year
            // changes.
            ListAllMonth();
        }

        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The export file name joins the date-range label and the report-name label, so it
            // follows the most recently bound report.
            string filename = lblStaticsDate.Text + " " + lblRptName.Text;
            CALDETEC.Web.ExportExcel.exportToExcel(Response, Server, dgdSale, filename, "GroupRpt", "", "", "");
        }

        private void dgdSale_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
