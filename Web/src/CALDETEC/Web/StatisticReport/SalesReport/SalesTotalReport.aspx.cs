/*
 * Builds a per-region sold or available-for-sale statistics report for a developer company,
 * filtered by project, sales point, house type and period. Page_Load picks the mode from the
 * nTotalType query parameter. On first load it fills the company, sales point, project and period
 * lists in that order, because each later list reads the earlier choice through txtCompanyID and
 * ddlProjectID. A query rebinds the grid through SaleReportDB, then DataAnaly reads the grid's
 * rendered cells to build comma-separated series for six chart iframes served by
 * ReportChartChildrenFrame.aspx. txtCompanyID and txtTotalType carry the company and mode across
 * postbacks, and the btnPage handlers open and close the report panels.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;
    using CALDETEC.Common.Debug;
	using CALDETEC.Common;
	using CALDETEC.DataAccess.IDB;
	/// <summary>
	///客户报表（单位时间认购分类统计）界面层 
	/// </summary>
	public class SalesTotalReport : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
        protected System.Web.UI.WebControls.DropDownList ddlHouseTypeID;
        protected System.Web.UI.WebControls.TextBox txtCompanyID;//当前发展商ID
        protected System.Web.UI.WebControls.DataGrid dgdSalesReport;//网格控件
        protected System.Web.UI.WebControls.Label lblTital;
        /// <summary>
        /// Holds "1" in available-for-sale mode and "0" in sold mode; dgdSalesReportBind chooses
        /// which SaleReportDB query to run from this text.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtTotalType;
        protected System.Web.UI.WebControls.Image Image5;
        /// <summary>
        /// Toggles PanPage1 against PanPage11; btnPage2 and btnPage3 do the same for their panel
        /// pairs, while btnPage4 toggles PanPage4 alone.
        /// </summary>
        protected System.Web.UI.WebControls.ImageButton btnPage1;
     
        protected System.Web.UI.WebControls.Panel PanPage11;
        protected System.Web.UI.WebControls.Panel PanPage1;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.ImageButton btnPage2;
        
        protected System.Web.UI.WebControls.Panel PanPage21;
        protected System.Web.UI.WebControls.Label lblDaySale;
        protected System.Web.UI.WebControls.Label lblDaySincerSale;
        protected System.Web.UI.WebControls.Panel PanPage2;
        protected System.Web.UI.WebControls.Image Image2;
        protected System.Web.UI.WebControls.ImageButton btnPage3;
       
        protected System.Web.UI.WebControls.Panel PanPage31;
        protected System.Web.UI.WebControls.Label lblSaleTotalAnaly;
        protected System.Web.UI.WebControls.Label lblSinereSaleTotal;
        protected System.Web.UI.WebControls.Panel PanPage3;
        protected System.Web.UI.WebControls.Image Image3;
        protected System.Web.UI.WebControls.ImageButton btnPage4;
       
        protected System.Web.UI.WebControls.Panel PanPage41;
        protected System.Web.UI.WebControls.Panel PanPage4;
        protected System.Web.UI.WebControls.Label lblSaleRate;
        protected System.Web.UI.WebControls.Label lblAveragePrice;
        /// <summary>
        /// Hidden in available-for-sale mode, but its selected value is still parsed and passed to
        /// both report queries.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlSalesPointID;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
        /// <summary>
        /// Its selected value is parsed as the last integer filter of both report queries, so it
        /// must have a selected item when a query runs.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlTotalType;
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.DropDownList ddlCompany;

		///初始化页面
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Overwritten right away: the nCompanyID query parameter wins, otherwise the base
            // page's nGetCompanyID() is used; int.Parse throws on a non-numeric parameter.
            int nCompanyID = 5;//发展商ID
            if (Request.Params["nCompanyID"] != null)
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            else
                nCompanyID = int.Parse(nGetCompanyID().ToString());

            // Mode depends only on whether nTotalType is present, not on its value, so even
            // "nTotalType=" in the query string selects sold mode.
            if (Request["nTotalType"] == null)
            {
                // Available-for-sale title; the sold branch below uses the sold title and sets the
                // mode flag to "0".
                this.lblTital.Text = "可售分类统计表";
                txtTotalType.Text = "1";
                ddlSalesPointID.Visible = false ;
            }
            else
            {
                this.lblTital.Text = "已售分类统计表";
                txtTotalType.Text = "0";
            }


			// Runs only on the first request; on postback the lists, dates and grid keep their
			// state, while the title and mode flag above are set again on every request.
			if(!this.Page.IsPostBack)
			{
                ddlCompanyBind(nCompanyID);
                // If no company item matches the requested ID, the selection is left alone and the
                // read-back below yields the first company in the list, since a bound DropDownList
                // with items reports index 0.
                ddlSelected(ddlCompany, nCompanyID.ToString());
                try
                {
                    if (ddlCompany.SelectedIndex != -1)
                    {
                        nCompanyID = int.Parse(ddlCompany.SelectedItem.Value);
                    }
                }
                catch
                {
                }
                // The hidden company text is what InitProject and dgdSalesReportBind read, so it
                // must be set before they run.
                this.txtCompanyID.Text = nCompanyID.ToString();
                this.AllPageinit();
                InitSalesPoint();
			    // InitProject must run before InitPeriod, because the period filter is built from
			    // ddlProjectID's selected value.
			    InitProject();
			    InitPeriod();
			    // Binds an empty table so the grid shows its columns before the first query.
			    InitGrid();
                // Both dates default to today's short date in the server culture; the dtStartDate
                // and dtEndDate parameters replace them as raw text, and dgdSalesReportBind falls
                // back to today if that text does not parse.
                string sStartDateCurrent = System.DateTime.Now.ToShortDateString();
                if (Request.Params["dtStartDate"] != null)
                    sStartDateCurrent = Request.Params["dtStartDate"].ToString();
                this.txtStartDate.Text = sStartDateCurrent;

                string sEndDateCurrent = System.DateTime.Now.ToShortDateString();
                if (Request.Params["dtEndDate"] != null)
                    sEndDateCurrent = Request.Params["dtEndDate"].ToString();
                this.txtEndDate.Text = sEndDateCurrent;
			}
		}

        private void InitSalesPoint()
        {
            // Builds the three arrays GetRunTimeParameterInfo takes: the columns to select, the
            // column to filter on, and a filter fragment with its operator, here
            // "='StatisticPoint'".
            string[] selectNames = new string[2];
            selectNames[0] = "nID";
            selectNames[1] = "sParameterValue";
            string[] sFromNames = new string[1];
            sFromNames[0] = "sParameterName";
            string[] formValues = new string[1];
            formValues[0] = "='StatisticPoint'";
            RunTimeParameterDB db = new RunTimeParameterDB();
            RunTimeParameterDetail[] arrArrays = db.GetRunTimeParameterInfo(selectNames, sFromNames, formValues);
            // The returned detail array is turned into a DataTable so the list can bind to nID for
            // values and sParameterValue for text.
            DataTable dtRunTimeParameter = ArraryToDataTable.rConvertArraryToDataTable(arrArrays, typeof(RunTimeParameterDetail));
            this.ddlSalesPointID.DataSource = dtRunTimeParameter;
            this.ddlSalesPointID.DataValueField = "nID";
            this.ddlSalesPointID.DataTextField = "sParameterValue";
            ddlSalesPointID.DataBind();
        }

        //绑定项目下拉菜单
        public void ddlCompanyBind(int nCompanyID)
        {
            // Rows come from GetCompanies for the given ID; if none come back, one row built from
            // GetCompaniesInfo is inserted, so the list always holds at least that company.
            DataTable dt = new CompaniesDB().GetCompanies(nCompanyID);
            if (dt.Rows.Count == 0)
            {
                DataRow dr = dt.NewRow();
                dr["CompanyID"] = nCompanyID;
                CompaniesDetail tempObj = new CompaniesDB().GetCompaniesInfo(nCompanyID);
                dr["CompanyName"] = tempObj.sCompanyName;
                dt.Rows.InsertAt(dr, 0);
            }
            this.ddlCompany.DataValueField = "CompanyID";
            this.ddlCompany.DataTextField  = "CompanyName";
            this.ddlCompany.DataSource = dt;
            this.ddlCompany.DataBind();
            // The session role nSystemRole decides whether the user may switch companies; a
            // missing or non-numeric value is caught, logged with flag 1, and leaves nRole at 0.
            int nRole = 0;
            try
            {
                nRole = int.Parse(Session["nSystemRole"].ToString());
                TraceDebug.nWriteLog(0,nRole.ToString ());
            }
            catch
            {
                TraceDebug.nWriteLog (1,nRole.ToString ());
            }
            // The listed roles get a locked company list; any role value not in the list,
            // including the 0 left after a failed parse if it matches none of them, can choose
            // another company.
            switch (nRole)
            {
                case (int)CALDETEC.Common.UserRole.SystemManage:
                case (int)CALDETEC.Common.UserRole.ProjectManage:
                case (int)CALDETEC.Common.UserRole.FContract:
                case (int)CALDETEC.Common.UserRole.SellVouchManage:
                case (int)CALDETEC.Common.UserRole.FInvoice:
                case (int)CALDETEC.Common.UserRole.BuChange:

                    this.ddlCompany.Enabled = false;
                    
                    break;

                default:
                    this.ddlCompany.Enabled = true;
                    break;
            }
        }

        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            // An empty ID leaves the list untouched, and the comparison is on exact strings, so
            // "05" will not match an item valued "5".
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        // The old selection is cleared before the new item is marked, because a
                        // DropDownList with more than one selected item throws when it renders.
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }

        //绑定项目下拉菜单
        private void InitProject()
		{
            // Both values default to 0; they share one try block, so if the company text fails to
            // parse the role is never read, and if only the session role is missing the parsed
            // company is kept with role 0.
            int nRoleID=0;

            int nCompanyIDBind = 0;

            try
            {
                nCompanyIDBind = int.Parse(txtCompanyID.Text);
                nRoleID = int.Parse(Session["nRoleID"].ToString());
                TraceDebug .nWriteLog(0,nRoleID.ToString ());
            }
            catch
            {
                TraceDebug .nWriteLog(1 ,nRoleID.ToString ());
            }
            // Projects are filtered by company and role; an empty result gets a single "没有项目" (no
            // projects) row valued "0", so InitPeriod then filters on project 0.
            DataTable dt = new RealtyProjectsDB().GetProjects(nCompanyIDBind, nRoleID);
            if (dt.Rows.Count == 0)
            {
                DataRow dr = dt.NewRow();
                dr["ProjectID"]    = "0";
                dr["ProjectName"] ="没有项目";
                dt.Rows.InsertAt(dr,0);
            }
			this.ddlProjectID.DataValueField = "ProjectID";
			this.ddlProjectID.DataTextField  = "ProjectName";
			this.ddlProjectID.DataSource = dt;
			this.ddlProjectID.DataBind();
            try
            {
                // Preselects the session's nProjectID; when the session has none, the exception is
                // swallowed and the first project stays selected.
                ddlSelected(ddlProjectID, Session["nProjectID"].ToString());
            }
            catch
            {
            }
		}

		/// <summary>
		/// 绑定期数
		/// </summary>
		private void InitPeriod()
		{
        
           // Same array protocol as InitSalesPoint: select nID and sPeriodName, filter on
           // nProjectID with a fragment that includes its operator.
           string[] selectNames = new string[2];
           selectNames[0] = "nID";
           selectNames[1] = "sPeriodName";
           
           string[] sFromNames = new string[1];
           sFromNames[0] ="nProjectID";
           
           string[] formValues = new string[1];

           int nSelectedProjectID;
           // For a selected project 12 the fragment is "=12"; with no selection or a non-numeric
           // value it becomes "= -1".
           if(ddlProjectID.SelectedIndex >-1 && int.TryParse(ddlProjectID.SelectedItem.Value, out nSelectedProjectID))
                formValues[0] ="="+nSelectedProjectID.ToString();
           else
               formValues[0] = "= -1";
           ProjectPeriodsDB db = new ProjectPeriodsDB();
           ProjectPeriodsDetail[] arrArrays = db.GetProjectPeriodsInfo(selectNames, sFromNames, formValues);
           DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(arrArrays, typeof(ProjectPeriodsDetail));
           this.ddlPeriodID.DataSource = dt;
           this.ddlPeriodID.DataValueField = "nID";
           this.ddlPeriodID.DataTextField = "sPeriodName";
           // DataBind replaces the list's items, so the "所有期" (all periods) entry with value "-1"
           // is inserted only afterwards, at index 0, where it becomes the default choice.
           ddlPeriodID.DataBind();
       
		   // 绑定所有期数
           ddlPeriodID.Items.Insert(0, new ListItem("所有期", "-1"));
		}

		#region web窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the event handlers before base.OnInit, then CALDETEC_PageInit
		/// from the base page runs with this page.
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
            this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
            this.ddlProjectID.SelectedIndexChanged += new System.EventHandler(this.ddlProjectID_SelectedIndexChanged);
            this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
            this.btnPage1.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage1_Click);
            this.dgdSalesReport.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdSalesReport_PageIndexChanged);
            this.btnPage2.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage2_Click);
            this.btnPage3.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage3_Click);
            this.btnPage4.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage4_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 初始化网格
		/// </summary>
		private void InitGrid()
		{
			// Nine typed columns with no rows: region name, then count, amount, area and average
			// price for the selection, then the matching totals.
			DataTable dt                = new DataTable();
			DataColumn houseTypeID      = new DataColumn("sRegionName", typeof(String));
			DataColumn singAreaRadio    = new DataColumn("nCount", typeof(int));
			DataColumn singAmount       = new DataColumn("dlAmount", typeof(decimal));
			DataColumn singArea         = new DataColumn("dlArea", typeof(decimal));
            DataColumn singAveragePrice = new DataColumn("dlAveragePrice", typeof(decimal));
            DataColumn totalCount       = new DataColumn("nTotalCount", typeof(int));
			DataColumn totalAmount      = new DataColumn("dlTotalAmount", typeof(decimal));
            DataColumn totalArea        = new DataColumn("dlTotalArea", typeof(decimal));
            DataColumn avgPrice         = new DataColumn("dlTotalAveragePrice", typeof(decimal));	

			dt.Columns.Add(houseTypeID);
			dt.Columns.Add(singAreaRadio);
			dt.Columns.Add(singAmount);
			dt.Columns.Add(singArea);
            dt.Columns.Add(singAveragePrice);
            dt.Columns.Add(totalCount);
			dt.Columns.Add(totalAmount);
            dt.Columns.Add(totalArea);
            dt.Columns.Add(avgPrice);
			// Paging stays off for the empty grid; dgdSalesReportBind turns it on once a query
			// returns data.
			dgdSalesReport.AllowPaging = false;//不分页
			this.dgdSalesReport.DataSource = dt;
			this.dgdSalesReport.DataBind();
		}

		/// <summary>
		/// Order matters: DataAnaly reads dgdSalesReport.Items, which only hold the new rows after
		/// dgdSalesReportBind has bound them.
		/// </summary>
		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dgdSalesReportBind();
            DataAnaly();
        }

        //重新绑定网格
		private void dgdSalesReportBind()
		{
            //起始时间
            DateTime startTime;
            // A start or end date that does not parse falls back to today rather than failing the
            // query.
            if (!DateTime.TryParse(txtStartDate.Text, out startTime))
                startTime = DateTime.Today;
            //结束时间
            DateTime endTime;
            if (!DateTime.TryParse(txtEndDate.Text, out endTime))
                endTime = DateTime.Today;

            // Sold mode passes the date range to rGetSaleAnalysisByRegion; available-for-sale mode
            // calls rGetStorageAnalysisByRegion without dates. Both parse every filter with
            // int.Parse, so each list needs a selected numeric value.
            SaleStorageStatDetail[] dv = null;
            //已售查询
            if (txtTotalType.Text == "0")
             dv = new SaleReportDB().rGetSaleAnalysisByRegion(int.Parse(txtCompanyID.Text),
                    int.Parse(ddlProjectID.SelectedItem.Value), int.Parse(ddlSalesPointID.SelectedItem.Value), int.Parse(ddlHouseTypeID.SelectedItem.Value), int.Parse(ddlPeriodID.SelectedItem.Value), int.Parse(ddlTotalType.SelectedItem.Value), startTime, endTime);
            //可售查询
             else dv = new SaleReportDB().rGetStorageAnalysisByRegion(int.Parse(txtCompanyID.Text),
                    int.Parse(ddlProjectID.SelectedItem.Value), int.Parse(ddlSalesPointID.SelectedItem.Value), int.Parse(ddlHouseTypeID.SelectedItem.Value), int.Parse(ddlPeriodID.SelectedItem.Value), int.Parse(ddlTotalType.SelectedItem.Value));
            // The array is converted before the null check, and the branch below decides whether
            // that table is shown with paging or cleared.
            DataTable dt = ArraryToDataTable.rConvertDetailArraryToDataTable(dv, typeof(SaleStorageStatDetail));
			if(dv!=null)	
			{
				// 检查Grid是否需要分页
                dgdSalesReport.AllowPaging = true;
				// Page count is a ceiling division: 23 rows with PageSize 10 gives 23 / 10 + 1 = 3
				// pages, so a current index of 3 or more is reset to 0; with 0 rows the count is 0
				// and the index is reset to 0.
				Int32 iCount = dt.Rows.Count;
				bool bPagable = iCount == 0? false: true;
				int pagecount;
                int i_size = dgdSalesReport.PageSize;
                if (iCount % i_size == 0) pagecount = iCount / i_size;
                else pagecount = iCount / i_size + 1;
                if (pagecount <= dgdSalesReport.CurrentPageIndex || dgdSalesReport.CurrentPageIndex < 0)
                    dgdSalesReport.CurrentPageIndex = 0;
                // Whatever the check finds, the selected row ends at 0 after the next line.
                if (dgdSalesReport.SelectedIndex == -1 || dgdSalesReport.SelectedIndex >= iCount)
                    dgdSalesReport.SelectedIndex = 0;
                dgdSalesReport.SelectedIndex = 0;
			}
			else
			{
				// A null result empties the table and switches paging off, so an empty grid is
				// bound.
				dt.Clear();
                dgdSalesReport.AllowPaging = false;
			}
			this.dgdSalesReport.DataSource = dt;
			this.dgdSalesReport.DataBind();
		}

        private void dgdSalesReport_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new index is stored before rebinding; the bind keeps it when it is in range and
            // resets it to 0 otherwise. DataAnaly is not called here, so the charts are not
            // rebuilt on a page change.
            dgdSalesReport.CurrentPageIndex = e.NewPageIndex;
            this.dgdSalesReportBind();
        }

		/// <summary>
		/// Changing the project only reloads the period list; the grid and charts wait for the next
		/// query.
		/// </summary>
		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
           
            this.InitPeriod();
		}

        private void DataAnaly()
        {
            // DataGrid.Items holds only the rows on the current page, so the charts describe that
            // page, and nothing is built when it is empty.
            int ncommu = dgdSalesReport.Items.Count;
            if (ncommu > 0)
            {   
                int i=0;
                // Each series string starts with the row count. For three rows they grow to forms
                // such as "3,North,South,East" for names and "3,5,2,7" for counts.
                string sName = Convert.ToString(ncommu);
                string snCount = Convert.ToString(ncommu);
                string snTotalCount = Convert.ToString(ncommu);
                string sDlAreaTotal = Convert.ToString(ncommu);
                string sDlTotalAreaTotal = Convert.ToString(ncommu);
                string sDlAmountTotal = Convert.ToString(ncommu);
                string sDlTotalAmountTotal = Convert.ToString(ncommu);
                string sDlAveragePriceTotal = Convert.ToString(ncommu);
           
                string sCommuName = "";
				
				string nCount="0";
				string nTotalCount="0";
				string dlAreaTotal="0";	
				string dlTotalAreaTotal="0";	
				string dlAmountTotal="0";	
				string dlTotalAmountTotal="0";	
				string dlAveragePriceTotal="0";	
				
				
				string sParameter="";
                string shReat = "";
                string sReatio = "";
                string sarea = "";
                string shouseArea = "";
                string sAverage = "";

                
                for(i=0;i<ncommu;i++)
                {
                    // Cells are read by position: 0 name, 1 count, 6 total count, 3 area, 7 total
                    // area, 5 and 4 amounts, 9 average price. Thousands separators are stripped,
                    // so "1,250.50" becomes "1250.50".
                    sCommuName=dgdSalesReport.Items[i].Cells[0].Text ;                 
                    nCount=dgdSalesReport.Items[i].Cells[1].Text.Replace (",","");
                    nTotalCount = dgdSalesReport.Items[i].Cells[6].Text.Replace(",", ""); ;
                    dlAreaTotal = dgdSalesReport.Items[i].Cells[3].Text.Replace(",", ""); ;
                    dlTotalAreaTotal = dgdSalesReport.Items[i].Cells[7].Text.Replace(",", ""); ;
                    dlAmountTotal = dgdSalesReport.Items[i].Cells[5].Text.Replace(",", ""); ;
                    dlTotalAmountTotal = dgdSalesReport.Items[i].Cells[4].Text.Replace(",", ""); ;
                    dlAveragePriceTotal = dgdSalesReport.Items[i].Cells[9].Text.Replace(",", ""); ;
                    if (sCommuName != null)
                    {
                        sName = sName + "," + sCommuName;
                        // Text that does not parse, such as the "&nbsp;" an empty DataGrid cell
                        // renders, is written as 0, so every series keeps one value per region.
                        if (CheckInt(nCount))
                            snCount = snCount + "," + nCount;
                        else
                            snCount = snCount + ",0";
                        if (CheckInt(nTotalCount))
                            snTotalCount = snTotalCount + "," + nTotalCount;
                        else
                            snTotalCount = snTotalCount + ",0";
                        // CheckDecimal parses with float, so any text float.Parse accepts is
                        // passed on unchanged as the value, not the parsed number.
                        if (CheckDecimal(dlAreaTotal))
                            sDlAreaTotal = sDlAreaTotal + "," + dlAreaTotal;
                        else
                            sDlAreaTotal = sDlAreaTotal + ",0";
                        if (CheckDecimal(dlTotalAreaTotal))
                            sDlTotalAreaTotal = sDlTotalAreaTotal + "," + dlTotalAreaTotal;
                        else
                            sDlTotalAreaTotal = sDlTotalAreaTotal + ",0";
                        if (CheckDecimal(dlAmountTotal))
                            sDlAmountTotal = sDlAmountTotal + "," + dlAmountTotal;
                        else
                            sDlAmountTotal = sDlAmountTotal + ",0";
                        if (CheckDecimal(dlTotalAmountTotal))
                            sDlTotalAmountTotal = sDlTotalAmountTotal + "," + dlTotalAmountTotal;
                        else
                            sDlTotalAmountTotal = sDlTotalAmountTotal + ",0";
                        if (CheckDecimal(dlAveragePriceTotal))
                            sDlAveragePriceTotal = sDlAveragePriceTotal + "," + dlAveragePriceTotal;
                        else
                            sDlAveragePriceTotal = sDlAveragePriceTotal + ",0";
                            
                        
                    }
                }
                // Query string for the sold-rooms chart: fixed size and display settings, one
                // series titled "认购套数" (units subscribed), categories from sName and values from
                // snCount.
                sParameter = "RptWidth=380&RptHeight=250&Sharpe=2&DisplayLable=1&DisplayValue2Percent=4&RptSeriesName=1,认购套数&ChartTitle=已销售房间情况&RptCategories=" + sName + "&RptValues=" + snCount +""; 
			    // A Label renders its Text without encoding, so this raw iframe markup reaches the
			    // browser and loads the chart page with the parameters above.
			    lblDaySale.Text = "<IFRAME language='C#' id='SaleAnalysableFrame' style='BACKGROUND-COLOR: transparent' name='SaleAnalysableMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + sParameter + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

                shReat = "RptWidth=380&RptHeight=250&Sharpe=2&DisplayLable=1&DisplayValue2Percent=4&RptSeriesName=1,认购面积&ChartTitle=已销售面积情况&RptCategories=" + sName + "&RptValues=" + sDlAreaTotal + "";
                lblDaySincerSale.Text = "<IFRAME language='C#' id='SincerSaleFrame' style='BACKGROUND-COLOR: transparent' name='SincerSaleMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + shReat + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

                //total count
                sReatio = "RptWidth=380&RptHeight=250&Sharpe=11&DisplayLable=2&DisplayValue2Percent=4&RptSeriesName=2,认购套数,总套数&ChartTitle=已销售房间情况&RptCategories=" + sName + "&RptValues=" + snCount + ";" + snTotalCount;
                lblSaleTotalAnaly.Text = "<IFRAME language='C#' id='SincerSaleFrame' style='BACKGROUND-COLOR: transparent' name='SincerSaleMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + sReatio + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
                //Area
                sarea = "RptWidth=380&RptHeight=250&Sharpe=11&DisplayLable=2&DisplayValue2Percent=4&RptSeriesName=2,认购面积,总面积&ChartTitle=已销售面积情况&RptCategories=" + sName + "&RptValues=" + sDlAreaTotal + ";" + sDlTotalAreaTotal+"";
                lblSinereSaleTotal.Text = "<IFRAME language='C#' id='SincerSaleFrame' style='BACKGROUND-COLOR: transparent' name='SincerSaleMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + sarea + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

                //销售率对比情况
                shouseArea = "RptWidth=380&RptHeight=250&Sharpe=11&DisplayLable=2&DisplayValue2Percent=4&RptSeriesName=2,销售率&ChartTitle=销售率对比情况&RptCategories=" + sName + "&RptValues="+sDlAmountTotal;
                lblSaleRate.Text = "<IFRAME language='C#' id='SincerSaleFrame' style='BACKGROUND-COLOR: transparent' name='SincerSaleMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + shouseArea + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

                //销售均价对比情况
                sAverage = "RptWidth=380&RptHeight=250&Sharpe=11&DisplayLable=2&DisplayValue2Percent=4&RptSeriesName=2,认购均价,总均价&ChartTitle=销售均价对比情况&RptCategories=" + sName + "&RptValues=" + sDlTotalAmountTotal + ";" + sDlAveragePriceTotal;
                lblAveragePrice.Text = "<IFRAME language='C#' id='SincerSaleFrame' style='BACKGROUND-COLOR: transparent' name='SincerSaleMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + sAverage + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
          
            }
        }
        //CheckInt
        private bool CheckInt(string strValue)
        {
            // Returns false for any exception from int.Parse, including null, non-numeric or
            // out-of-range text, and parses in the current culture.
            int a;
            bool blResult = true;

            try
            {
                a = int.Parse(strValue);

            }
            catch
            {
               blResult = false;
            }
            return blResult;

        }
        //CheckDecimal
        private bool CheckDecimal(string strValue)
        {
            // Same pattern as CheckInt but with float.Parse, so decimal text such as "1250.5"
            // passes.
            float a;
            bool blResult = true;

            try
            {
                a = float.Parse(strValue);

            }
            catch
            {
                blResult = false; 
            }
            return blResult;
        }

        private void AllPageinit()
        {
            //图形页
            PanPage1.Visible = true;
            // Starting layout: the first section shows PanPage1 with tan-08; the other three
            // sections are collapsed with tan-07. Every toggle handler pairs tan-08 with an open
            // panel and tan-07 with a closed one.
            PanPage11.Visible = false;
            btnPage1.ImageUrl = "../../Images/tan-08.gif";


            //统计情况
            PanPage2.Visible = false;
            PanPage21.Visible = true;
            btnPage2.ImageUrl = "../../Images/tan-07.gif";

            //图形情况
            PanPage3.Visible = false;
            PanPage31.Visible = true;
            btnPage3.ImageUrl = "../../Images/tan-07.gif";
           
            //月对比销售情况
            PanPage4.Visible = false;
            btnPage4.ImageUrl = "../../Images/tan-07.gif";
        }

        private void btnPage1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Swaps PanPage1 and PanPage11 and the button image; Visible is kept in view state, so
            // the chosen layout survives later postbacks.
            if (PanPage1.Visible == true)
            {
                PanPage1.Visible = false;
                PanPage11.Visible = true;
                btnPage1.ImageUrl = "../../Images/tan-07.gif";
            }
            else
            {

                PanPage1.Visible = true;
                PanPage11.Visible = false;
                btnPage1.ImageUrl = "../../Images/tan-08.gif";
            }

        }

        private void btnPage2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Same swap for PanPage2 and PanPage21, which hold the two sold-count and sold-area
            // chart labels.
            if (PanPage2.Visible == true)
            {

                PanPage2.Visible = false;
                PanPage21.Visible = true;
                btnPage2.ImageUrl = "../../Images/tan-07.gif";
            }
            else
            {
              
                PanPage2.Visible = true;
                PanPage21.Visible = false;
                btnPage2.ImageUrl = "../../Images/tan-08.gif";
            }
        }

        private void btnPage3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Same swap for PanPage3 and PanPage31, which hold the total-comparison chart labels.
            if (PanPage3.Visible == true)
            {
                PanPage3.Visible = false;
                PanPage31.Visible = true;
                btnPage3.ImageUrl = "../../Images/tan-07.gif";
            }
            else
            {
                PanPage3.Visible = true;
                PanPage31.Visible = false;
                btnPage3.ImageUrl = "../../Images/tan-08.gif";
            }
        }

        private void btnPage4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Only PanPage4 is toggled here; PanPage41 is not changed by any handler.
            if (PanPage4.Visible == true)
            {
                PanPage4.Visible = false;
                btnPage4.ImageUrl = "../../Images/tan-07.gif";
            }
            else
            {
                
                PanPage4.Visible = true;
                btnPage4.ImageUrl = "../../Images/tan-08.gif";
            }
        }

        private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The new company goes into the hidden text that InitProject and the query read; a
                // failure is logged with the page and handler names, and the lists are reloaded
                // anyway.
                txtCompanyID.Text  = ddlCompany.SelectedItem.Value;
            }
            catch (Exception ex)
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户报表（已售分类汇总表）:界面层", "ddlCompany_SelectedIndexChanged", ex.Message);
            }
           // Projects must be reloaded before periods, since InitPeriod reads the newly selected
           // project; the sales-point list is not reloaded on a company change.
           InitProject();
           InitPeriod();
        }
	}
}
