/*
 * Renders a project's sales report for a day, week or month. On the first request it resolves the
 * company and period from the query string or session, binds the project list, then loads contact,
 * storage and sales figures and turns them into chart frames. ParameterInit is the shared path for
 * both the first load and the GO button. It binds storage and sales before DataAnaly, because
 * DataAnaly reads the grid rows and storage labels those binds fill. Chart data reaches
 * ReportChartChildrenFrame.aspx as query-string parameters inside IFRAME markup written into label
 * text, and four buttons expand or collapse the report sections.
 */
namespace CALDETEC.Web.StatisticReport
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using CALDETEC.Common;
    using CALDETEC.Common.Data;
    using CALDETEC.DataAccess;

    /// <summary>
    /// Code-behind for the report page; the protected fields are bound by the page framework to the
    /// markup controls with the same IDs.
    /// </summary>
    public class SalesDailyReport : PageBase
    {
        protected Label lblProject;
        protected Label lblProjectName;
        protected DropDownList ddlProject;
        protected Label lblSalesdailyReportTitle;
        protected Label lblStaticsDate;
        protected Label lblStatContact;
        /// <summary>
        /// Holds the statistic date as text; it is prefilled with today's short date in the current
        /// culture and parsed back with DateTime.Parse by ibtGO_Click.
        /// </summary>
        protected TextBox txtdlStatContact;
        protected ImageButton ibtGO;
        protected ImageButton ibtConcertToExcel;
        protected DataGrid dgdSale;
        protected Label lblnCurrentTelNumber;
        protected Label lblnAccumulativeTelNumber;
        protected Label lblnCurrentVisitNumber;
        protected Label lblnAccumulativeVisitNumber;
        protected Label lblnNotTempOrderStorageNumber;
        protected Label lblnInTempOrderStorageNumber;
        protected Label lblnInOrderStorageNumber;
        protected Label lblnRegisterCustomerNumber;
        protected Label lblnNotTempOrderStorageArea;
        protected Label lblnInTempOrderStorageArea;
        protected Label lblnInOrderStorageArea;
        protected Label lblnSignCustomerNumber;
        protected Label lblStatType;
        /// <summary>
        /// Carries the period type across postbacks so ibtGO_Click can reuse it; ParameterInit
        /// gives titles to 1, 2 and 3 (day, week, month).
        /// </summary>
        protected TextBox txtnStatDatetimeType;
        protected RangeValidator rgvDate;
        protected ValidationSummary vdsSaleStat;
        protected Panel PanPage1;
        protected Image Image5;
        protected ImageButton btnPage1;
        protected Panel PanPage11;
        protected Image Image1;
        protected Image Image2;
        protected Image Image3;
        protected Label lblDaySale;
        protected Label lblDaySincerSale;
        protected Label lblSaleTotalAnaly;
        protected Label lblSinereSaleTotal;
        protected Label lblNotTempOrderStorageNumber;
        protected Label lblInTempOrderStorageNumber;
        protected Label lblInOrderStorageNumber;
        protected ImageButton btnPage2;
        protected ImageButton btnPage3;
        protected ImageButton btnPage4;
        protected Panel PanPage2;
        protected Panel PanPage31;
        protected Panel PanPage3;
        protected Panel PanPage41;
        protected Panel PanPage4;
        protected Panel PanPage21;
        protected ImageButton PleaseConsult;
        protected HyperLink HyperLink13;
        protected HyperLink HyperLink14;
        protected HtmlTable TableMenu;
        protected HyperLink hplRPTSalesDetail;
        protected HyperLink hplRPTBackAndChangeHouseItem;
        protected HyperLink hplRPTHouseChanges;
        protected HyperLink hplRPTContractsItem;
        protected HyperLink hplSalesTotalReport;
        protected HtmlGenericControl DivSaleData;

        /// <summary>
        /// Fills ddlProject with the company's projects for the current role, then preselects the
        /// session's project. A missing or non-numeric Session["nRoleID"] throws inside the try, is
        /// logged with flag 1, and leaves the role at 0, which is still passed to GetProjects.
        /// </summary>
        private void ddlProjectBind(int nCompanyID)
        {
            RealtyProjectsDB tRealtyProjectsDB = new RealtyProjectsDB();
            int nUserProject = 0;
            try
            {
                nUserProject = int.Parse(Session["nRoleID"].ToString());
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, nUserProject.ToString());
            }
            catch
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, nUserProject.ToString());
            }

            DataTable dtProject = tRealtyProjectsDB.GetProjects(nCompanyID, nUserProject);
            // When no project comes back, a placeholder row with ProjectID "0" and text "没有项目" is
            // inserted so the list is never empty and SelectedItem is non-null later; the first
            // load then parses "0" and loads figures for project 0.
            if (dtProject.Rows.Count == 0)
            {
                DataRow drNoHave = dtProject.NewRow();
                drNoHave["ProjectID"] = "0";
                drNoHave["ProjectName"] = "没有项目";
                dtProject.Rows.InsertAt(drNoHave, 0);
            }
            ddlProject.DataValueField = "ProjectID";
            ddlProject.DataTextField = "ProjectName";
            ddlProject.DataSource = dtProject;
            ddlProject.DataBind();
            // A missing Session["nProjectID"] throws on ToString and is swallowed, leaving the
            // list's default first item selected.
            try
            {
                this.ddlSelected(this.ddlProject, Session["nProjectID"].ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Selects the item whose Value equals ID exactly, so case and spaces count; an empty ID or
        /// no match leaves the current selection untouched.
        /// </summary>
        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        // Clearing the selection first keeps only one item selected; DropDownList
                        // throws on render when more than one item is marked selected.
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds seven charts from fixed grid positions: rows 0–2 of column 0 give the category
        /// names, column 1 the period figures, column 5 the cumulative ones, and rows 3 and 4 the
        /// amounts subtracted for net figures. The grid's current page must show at least five rows
        /// of at least six cells, otherwise the indexers throw; GetAndSetParameter swallows that,
        /// ibtGO_Click does not.
        /// </summary>
        private void DataAnaly()
        {
            // Only the three category labels are trimmed; the numeric cells are used as rendered.
            string strCurrentDisCount = this.dgdSale.Items[0].Cells[0].Text.Trim();
            string strCurrentBusiness = this.dgdSale.Items[1].Cells[0].Text.Trim();
            string strCurrentProductType = this.dgdSale.Items[2].Cells[0].Text.Trim();
            string strDaylySaleholsNumber = this.dgdSale.Items[0].Cells[1].Text;
            string strDaylySaleRequest = this.dgdSale.Items[1].Cells[1].Text;
            string strDaylySaleLcok = this.dgdSale.Items[2].Cells[1].Text;
            string strDaylySincereholsNumber = this.dgdSale.Items[3].Cells[1].Text;
            string strDaylySincereRequest = this.dgdSale.Items[4].Cells[1].Text;
            // Each list in the parameter string is prefixed with its item count, e.g.
            // RptCategories=3,a,b,c and RptValues=3,x,y,z, here taken from column 1 of rows 0–2.
            string RptParameterAndData = "RptWidth=380&RptHeight=250&Sharpe=2&DisplayLable=1&DisplayValue2Percent=1&RptSeriesName=1,已售房间数量&ChartTitle=日销售情况&RptCategories=3," + strCurrentDisCount + "," + strCurrentBusiness + "," + strCurrentProductType + "&RptValues=3," + strDaylySaleholsNumber + "," + strDaylySaleRequest + "," + strDaylySaleLcok + "";
            this.lblDaySale.Text = "<IFRAME language='C#' id='SaleAnalysableFrame' style='BACKGROUND-COLOR: transparent' name='SaleAnalysableMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + RptParameterAndData + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            // The net chart swaps roles: the three categories become series, and RptValues holds
            // three semicolon-separated groups of two pairing each row's figure with its row 3 or
            // row 4 counterpart; the third group pairs row 2 with a fixed 0 because no sixth row
            // is read.
            string RptSincereParameterAndData = "RptWidth=380&RptHeight=250&Sharpe=9&DisplayLable=2&DisplayValue2Percent=0&RptSeriesName=3," + strCurrentDisCount + "," + strCurrentBusiness + "," + strCurrentProductType + "&ChartTitle=日净销售情况分析&RptCategories=2,销售套数,挞定及退房" + "&RptValues=2," + strDaylySaleholsNumber + "," + strDaylySincereholsNumber + ";2," + strDaylySaleRequest + "," + strDaylySincereRequest + ";2," + strDaylySaleLcok + ",0";
            this.lblDaySincerSale.Text = "<IFRAME language='C#' id='SincerSaleFrame' style='BACKGROUND-COLOR: transparent' name='SincerSaleMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + RptSincereParameterAndData + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            // Column 5 of the same rows feeds the two cumulative charts, built exactly like the
            // two period charts above.
            string strAccumulativeholsNumber = this.dgdSale.Items[0].Cells[5].Text;
            string strAccumulativeRequest = this.dgdSale.Items[1].Cells[5].Text;
            string strAccumulativeLcok = this.dgdSale.Items[2].Cells[5].Text;
            string strAccumulativeSincereholsNumber = this.dgdSale.Items[3].Cells[5].Text;
            string strAccumulativeSincereRequest = this.dgdSale.Items[4].Cells[5].Text;
            string RptAccumulativeParameterAndData = "RptWidth=380&RptHeight=250&Sharpe=2&DisplayLable=1&DisplayValue2Percent=1&RptSeriesName=1,已售房间数量&ChartTitle=销售阶段分布&RptCategories=3," + strCurrentDisCount + "," + strCurrentBusiness + "," + strCurrentProductType + "&RptValues=3," + strAccumulativeholsNumber + "," + strAccumulativeRequest + "," + strAccumulativeLcok + "";
            this.lblSaleTotalAnaly.Text = "<IFRAME language='C#' id='SaleAnalysableFrame' style='BACKGROUND-COLOR: transparent' name='SaleAnalysableMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + RptAccumulativeParameterAndData + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            string RptAccumulativeSincereParameterAndData = "RptWidth=380&RptHeight=250&Sharpe=9&DisplayLable=2&DisplayValue2Percent=0&RptSeriesName=3," + strCurrentDisCount + "," + strCurrentBusiness + "," + strCurrentProductType + "&ChartTitle=累计净销售情况分析&RptCategories=2,销售套数,挞定及退房" + "&RptValues=2," + strAccumulativeholsNumber + "," + strAccumulativeSincereholsNumber + ";2," + strAccumulativeRequest + "," + strAccumulativeSincereRequest + ";2," + strAccumulativeLcok + ",0";
            this.lblSinereSaleTotal.Text = "<IFRAME language='C#' id='SincerSaleFrame' style='BACKGROUND-COLOR: transparent' name='SincerSaleMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + RptAccumulativeSincereParameterAndData + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            // Net cumulative sold count: rows 0–2 minus rows 3 and 4 of column 5, e.g. 40 + 10 + 5
            // - 3 - 2 = 50; this one number is paired with each storage figure in the three pies
            // below.
            string strSaleNumber = Convert.ToString(DataConvert.nStringToValue(strAccumulativeholsNumber) + DataConvert.nStringToValue(strAccumulativeRequest) + DataConvert.nStringToValue(strAccumulativeLcok) - DataConvert.nStringToValue(strAccumulativeSincereholsNumber) - DataConvert.nStringToValue(strAccumulativeSincereRequest));
            // Reads the labels StatStorageBind filled, which is why ParameterInit calls it before
            // DataAnaly; the charts are written to the similarly named labels without the "n", so
            // these source values stay intact.
            string strNotTempOrderStorageNumber = this.lblnNotTempOrderStorageNumber.Text;
            string strInTempOrderStorageNumber = this.lblnInTempOrderStorageNumber.Text;
            string strInOrderStorageNumber = this.lblnInOrderStorageNumber.Text;
            // The three pies differ only in ChartTitle and in which storage count is paired with
            // strSaleNumber.
            string strParameterAndData = "RptWidth=260&RptHeight=250&Sharpe=2&DisplayLable=1&DisplayValue2Percent=2&RptSeriesName=2,房间数量&ChartTitle=库存中不包含小定&RptCategories=2,销售,库存&RptValues=2," + strSaleNumber + "," + strNotTempOrderStorageNumber + "";
            this.lblNotTempOrderStorageNumber.Text = "<IFRAME language='C#' id='SincerSaleFrame' style='BACKGROUND-COLOR: transparent' name='SincerSaleMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + strParameterAndData + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            string InTempOrderStorageParameterAndData = "RptWidth=260&RptHeight=250&Sharpe=2&DisplayLable=1&DisplayValue2Percent=2&RptSeriesName=2,房间数量&ChartTitle=库存中包含小定&RptCategories=2,销售,库存&RptValues=2," + strSaleNumber + "," + strInTempOrderStorageNumber + "";
            this.lblInTempOrderStorageNumber.Text = "<IFRAME language='C#' id='SincerSaleFrame' style='BACKGROUND-COLOR: transparent' name='SincerSaleMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + InTempOrderStorageParameterAndData + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            string InOrderStorageParameterAndData = "RptWidth=260&RptHeight=250&Sharpe=2&DisplayLable=1&DisplayValue2Percent=2&RptSeriesName=2,房间数量&ChartTitle=库存中包含足定&RptCategories=2,销售,库存&RptValues=2," + strSaleNumber + "," + strInOrderStorageNumber + "";
            this.lblInOrderStorageNumber.Text = "<IFRAME language='C#' id='SincerSaleFrame' style='BACKGROUND-COLOR: transparent' name='SincerSaleMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + InOrderStorageParameterAndData + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
        }

        /// <summary>
        /// Wired in InitializeComponent but empty, so selecting a grid row only causes a postback.
        /// </summary>
        private void dgdSale_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void dgdStatContact_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// First-load setup. The company comes from the nCompanyID request parameter, else from the
        /// session; if both are missing or non-numeric the exception is not caught here. The period
        /// type defaults to 1 when absent or blank, and the date is always today.
        /// </summary>
        private void GetAndSetParameter()
        {
            int nCompanyID = 0;
            if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
            {
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            }
            else
            {
                nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            }

            int nStatDatetimeType = 1;
            if (Request.Params["nStatDatetimeType"] != null && Request.Params["nStatDatetimeType"].Trim() != "")
            {
                nStatDatetimeType = int.Parse(Request.Params["nStatDatetimeType"].ToString());
            }
            else
            {
                nStatDatetimeType = 1;
            }
            // Kept in text boxes so a later GO postback reads the same period and date back.
            this.txtnStatDatetimeType.Text = nStatDatetimeType.ToString();
            this.txtdlStatContact.Text = DateTime.Today.ToShortDateString();
            this.ddlProjectBind(nCompanyID);
            // Loads figures for the selected project with today's date and product type 1; any
            // failure, including DataAnaly finding too few grid rows, is swallowed so the page
            // still renders, and labels filled before the failing step keep their values.
            try
            {
                int nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
                DateTime dtStatDatetime = DateTime.Now.Date.Date;
                int nProductType = 1;
                this.ParameterInit(nProjectID, nStatDatetimeType, dtStatDatetime, nProductType);
            }
            catch
            {
            }
            // Runs whether or not loading succeeded, so the report links always carry the company
            // ID.
            this.linkDataBind(nCompanyID);
        }

        /// <summary>
        /// Reloads with the chosen project, stored period type and typed date; nothing is caught
        /// here, so an unparsable date or a DataAnaly index failure reaches the page. Product type
        /// stays fixed at 1 as on first load.
        /// </summary>
        private void ibtGO_Click(object sender, ImageClickEventArgs e)
        {
            int nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
            int nStatDatetimeType = int.Parse(this.txtnStatDatetimeType.Text);
            DateTime dtStatDatetime = DateTime.Parse(this.txtdlStatContact.Text);
            int nProductType = 1;
            this.ParameterInit(nProjectID, nStatDatetimeType, dtStatDatetime, nProductType);
        }

        /// <summary>
        /// Called from OnInit before base.OnInit, so Page_Load is attached before the Load event
        /// fires.
        /// </summary>
        private void InitializeComponent()
        {           
            this.ibtGO.Click += new ImageClickEventHandler(this.ibtGO_Click);
            this.btnPage1.Click += new ImageClickEventHandler(this.btnPage1_Click);
            this.dgdSale.SelectedIndexChanged += new EventHandler(this.dgdSale_SelectedIndexChanged);
            this.btnPage2.Click += new ImageClickEventHandler(this.btnPage2_Click);
            this.btnPage3.Click += new ImageClickEventHandler(this.btnPage3_Click);
            this.btnPage4.Click += new ImageClickEventHandler(this.btnPage4_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Passes the company ID on so the linked report pages open for the same company.
        /// </summary>
        private void linkDataBind(int nCompanyID)
        {
            this.hplSalesTotalReport.NavigateUrl = "SalesTotalReport.aspx?nCompanyID=" + nCompanyID;
            this.hplRPTSalesDetail.NavigateUrl = "RPTSalesDetail.aspx?nCompanyID=" + nCompanyID;
            this.hplRPTBackAndChangeHouseItem.NavigateUrl = "RPTBackAndChangeHouseItem.aspx?nCompanyID=" + nCompanyID;
            this.hplRPTHouseChanges.NavigateUrl = "ReportHouseChanges_Select.aspx?nCompanyID=" + nCompanyID;
            this.hplRPTContractsItem.NavigateUrl = "RPTContractsItem.aspx?nCompanyID=" + nCompanyID;
        }

        /// <summary>
        /// Setup runs only on the first request; postbacks rely on view state for labels, panels
        /// and grid, and only ibtGO_Click reloads data.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                // The menu table's server ID is written unquoted into the handlers, so the client
                // script receives it as an identifier, not a string.
                this.PleaseConsult.Attributes.Add("onmouseover", "return DisplayMemu(" + this.TableMenu.ID.ToString() + ")");
                this.PleaseConsult.Attributes.Add("onmouseout", "return CloseMenu(" + this.TableMenu.ID.ToString() + ")");
                this.TableMenu.Attributes.Add("onmouseover", "return DisplayMemu(" + this.TableMenu.ID.ToString() + ")");
                this.TableMenu.Attributes.Add("onmouseout", "return CloseMenu(" + this.TableMenu.ID.ToString() + ")");
                this.GetAndSetParameter();
                this.AllPageinit();
            }
        }

        /// <summary>
        /// Shows the current-period and cumulative phone and visit counts for the project and
        /// period.
        /// </summary>
        private void StatContractBind(int nProjectID, int nStatDatetimeType, DateTime dtStatDatetime)
        {
            ContactStatDetail tContactStatDetail = new SaleReportDB().rStatContactData(nProjectID, nStatDatetimeType, dtStatDatetime);
            this.lblnCurrentTelNumber.Text = tContactStatDetail.nCurrentTelNumber.ToString();
            this.lblnAccumulativeTelNumber.Text = tContactStatDetail.nAccumulativeTelNumber.ToString();
            this.lblnCurrentVisitNumber.Text = tContactStatDetail.nCurrentVisitNumber.ToString();
            this.lblnAccumulativeVisitNumber.Text = tContactStatDetail.nAccumulativeVisitNumber.ToString();
        }

        /// <summary>
        /// Fetches sale rows from a fixed start of 1900/1/1, converts them to a DataTable shaped
        /// like SaleStatDetail, then clamps paging before binding so DataGrid does not reject an
        /// out-of-range page index.
        /// </summary>
        private void StatSaletBind(int nProjectID, int nStatDatetimeType, DateTime dtStatDatetime, int nProductType)
        {
            object[] arySaleStatDetail = new SaleReportDB().rStatSaleData(nProjectID, nStatDatetimeType, dtStatDatetime, DateTime.Parse("1900/1/1"), nProductType);
            DataTable tDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arySaleStatDetail, typeof(SaleStatDetail));
            int nTotalCount = tDataTable.Rows.Count;
            int nPageSize = this.dgdSale.PageSize;
            int nPageCount = 0;
            // Page count is a ceiling division: 23 rows at page size 10 give 2 full pages plus a
            // remainder, so 3 pages; zero rows give 0 pages and the index resets to 0.
            if ((nTotalCount % nPageSize) == 0)
            {
                nPageCount = nTotalCount / nPageSize;
            }
            else
            {
                nPageCount = (nTotalCount / nPageSize) + 1;
            }
            if ((nPageCount <= this.dgdSale.CurrentPageIndex) || (this.dgdSale.CurrentPageIndex < 0))
            {
                this.dgdSale.CurrentPageIndex = 0;
            }
            // An unset or stale row selection is moved to the first row; with zero rows it is
            // still set to 0.
            if ((this.dgdSale.SelectedIndex == -1) || (this.dgdSale.SelectedIndex >= nTotalCount))
            {
                this.dgdSale.SelectedIndex = 0;
            }
            this.dgdSale.DataSource = tDataTable;
            this.dgdSale.DataBind();
        }

        /// <summary>
        /// Shows storage counts and areas for the period; the three storage counts are read back
        /// later by DataAnaly as chart input.
        /// </summary>
        private void StatStorageBind(int nProjectID, int nStatDatetimeType, DateTime dtStatDatetime, int nProductType)
        {
            StorageStatDetail tStorageStatDetail = new SaleReportDB().rStatStorageData(nProjectID, nStatDatetimeType, dtStatDatetime, nProductType);
            this.lblnNotTempOrderStorageNumber.Text = tStorageStatDetail.nNotTempOrderStorageNumber.ToString();
            this.lblnInTempOrderStorageNumber.Text = tStorageStatDetail.nInTempOrderStorageNumber.ToString();
            this.lblnInOrderStorageNumber.Text = tStorageStatDetail.nInOrderStorageNumber.ToString();
            this.lblnRegisterCustomerNumber.Text = tStorageStatDetail.nRegisterCustomerNumber.ToString();
            this.lblnNotTempOrderStorageArea.Text = tStorageStatDetail.dlNotTempOrderStorageArea.ToString();
            this.lblnInTempOrderStorageArea.Text = tStorageStatDetail.dlInTempOrderStorageArea.ToString();
            this.lblnInOrderStorageArea.Text = tStorageStatDetail.dlInOrderStorageArea.ToString();
            this.lblnSignCustomerNumber.Text = tStorageStatDetail.nSignCustomerNumber.ToString();
        }

        /// <summary>
        /// Starting layout: section 1 expanded, sections 2 and 3 collapsed with their companion
        /// panels shown, section 4 hidden. Image tan-08 marks an expanded section and tan-07 a
        /// collapsed one, matching the toggle handlers.
        /// </summary>
        private void AllPageinit()
        {
            this.PanPage1.Visible = true;
            this.PanPage11.Visible = false;
            this.btnPage1.ImageUrl = "../../Images/tan-08.gif";
            this.PanPage2.Visible = false;
            this.PanPage21.Visible = true;
            this.btnPage2.ImageUrl = "../../Images/tan-07.gif";
            this.PanPage3.Visible = false;
            this.PanPage31.Visible = true;
            this.btnPage3.ImageUrl = "../../Images/tan-07.gif";
            this.PanPage4.Visible = false;
            this.btnPage4.ImageUrl = "../../Images/tan-07.gif";
        }

        /// <summary>
        /// Event wiring must happen before base.OnInit so the Load handler is in place; the
        /// PageBase hook runs afterwards.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
            this.CALDETEC_PageInit(this);
        }

        /// <summary>
        /// Binds contacts, storage and sales in that order, sets the header, then builds charts
        /// last because DataAnaly reads what the earlier binds produced.
        /// </summary>
        private void ParameterInit(int nProjectID, int nStatDatetimeType, DateTime dtStatDatetime, int nProductType)
        {
            this.StatContractBind(nProjectID, nStatDatetimeType, dtStatDatetime);
            this.StatStorageBind(nProjectID, nStatDatetimeType, dtStatDatetime, nProductType);
            this.StatSaletBind(nProjectID, nStatDatetimeType, dtStatDatetime, nProductType);
            // SelectedItem is non-null here since ddlProjectBind never leaves the list empty.
            this.lblProjectName.Text = "项目名称：" + this.ddlProject.SelectedItem.Text;
            this.lblStaticsDate.Text = dtStatDatetime.ToLongDateString();
            // A period type other than 1, 2 or 3 leaves the title labels with whatever text they
            // already had.
            switch (nStatDatetimeType)
            {
                case 1:
                    this.lblSalesdailyReportTitle.Text = "销售日报表";
                    this.lblStatType.Text = "本日情况";
                    break;

                case 2:
                    this.lblSalesdailyReportTitle.Text = "销售周报表";
                    this.lblStatType.Text = "本周情况";
                    break;

                case 3:
                    this.lblSalesdailyReportTitle.Text = "销售月报表";
                    this.lblStatType.Text = "本月情况";
                    break;
            }
            this.DataAnaly();
        }

        /// <summary>
        /// Toggles section 1 by swapping PanPage1 with PanPage11 and switching the button image to
        /// match the new state.
        /// </summary>
        private void btnPage1_Click(object sender, ImageClickEventArgs e)
        {
            if (this.PanPage1.Visible)
            {
                this.PanPage1.Visible = false;
                this.PanPage11.Visible = true;
                this.btnPage1.ImageUrl = "../../Images/tan-07.gif";
            }
            else
            {
                this.PanPage1.Visible = true;
                this.PanPage11.Visible = false;
                this.btnPage1.ImageUrl = "../../Images/tan-08.gif";
            }
        }

        /// <summary>
        /// Same toggle for section 2, swapping PanPage2 with PanPage21.
        /// </summary>
        private void btnPage2_Click(object sender, ImageClickEventArgs e)
        {
            if (this.PanPage2.Visible)
            {
                this.PanPage2.Visible = false;
                this.PanPage21.Visible = true;
                this.btnPage2.ImageUrl = "../../Images/tan-07.gif";
            }
            else
            {
                this.PanPage2.Visible = true;
                this.PanPage21.Visible = false;
                this.btnPage2.ImageUrl = "../../Images/tan-08.gif";
            }
        }

        /// <summary>
        /// Same toggle for section 3, swapping PanPage3 with PanPage31.
        /// </summary>
        private void btnPage3_Click(object sender, ImageClickEventArgs e)
        {
            if (this.PanPage3.Visible)
            {
                this.PanPage3.Visible = false;
                this.PanPage31.Visible = true;
                this.btnPage3.ImageUrl = "../../Images/tan-07.gif";
            }
            else
            {
                this.PanPage3.Visible = true;
                this.PanPage31.Visible = false;
                this.btnPage3.ImageUrl = "../../Images/tan-08.gif";
            }
        }

        /// <summary>
        /// Section 4 has no companion panel, so only PanPage4 and the button image change.
        /// </summary>
        private void btnPage4_Click(object sender, ImageClickEventArgs e)
        {
            if (this.PanPage4.Visible)
            {
                this.PanPage4.Visible = false;
                this.btnPage4.ImageUrl = "../../Images/tan-07.gif";
            }
            else
            {
                this.PanPage4.Visible = true;
                this.btnPage4.ImageUrl = "../../Images/tan-08.gif";
            }
        }
    }
}
