/*
 * Builds a sales-total report page from request parameters. On first load, GetParameter copies the
 * query values, or defaults, into hidden text boxes. LoadData reads those boxes back and asks
 * ReportMng to write the report for the current session user. It then has ShowFilterDataFromXml
 * read {nUserID}.xml from the site folder two levels up into a DataTable, formats its numeric
 * cells and appends a total row. The table is bound to dgdReport, and DataAnaly turns the grid
 * rows into query strings for a chart iframe. GetParameter must run before LoadData, because
 * LoadData only reads the text boxes.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;

using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
    public class ReportSaleTotalForCompany_Data : PageBase
    {
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
        protected System.Web.UI.WebControls.Label lblDetail;

        /// <summary>
        /// Grid that holds the report rows plus one total row at the end; DataAnaly relies on that
        /// last row being the total.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdReport;
        /// <summary>
        /// These text boxes hold the parsed parameters so that LoadData and later handlers can read
        /// them without going back to Request.Params.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.TextBox txtProjectID;
        protected System.Web.UI.WebControls.TextBox txtCompanyID;
        protected System.Web.UI.WebControls.TextBox txtReportLevel;
        protected System.Web.UI.WebControls.Label lblFirst;
        protected System.Web.UI.WebControls.TextBox txtStatLevel;

        private void Page_Load(object sender, System.EventArgs e)
        {

            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                ibtHistoryback.Visible = false;
                GetParameter();
                LoadData();
            }
            // Runs on postbacks as well; a grid with fewer than five items gets a fixed height of
            // 120 pixels.
            if (dgdReport != null && dgdReport.Items.Count < 5) dgdReport.Height = Unit.Pixel(120);
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The event handlers are wired by InitializeComponent before base.OnInit runs;
            // CALDETEC_PageInit then runs last.
            base.OnInit(e);
            CALDETEC_PageInit(this);    //页面公共权限控制
        }
        
        private void InitializeComponent()
        {     
            this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
            this.ibtHistoryback.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHistoryback_Click);
            this.Load += new System.EventHandler(this.Page_Load); 

        }
        #endregion

        private void GetParameter()
        {
            // Dates default to today as a culture-dependent short date string, which LoadData
            // parses back with DateTime.Parse under the same culture.
            string strStartDate = System.DateTime.Now.ToShortDateString();
            if (Request.Params["dtStartDate"] != null) strStartDate = Request.Params["dtStartDate"].ToString();
            txtStartDate.Text = strStartDate;
            string strEndDate = System.DateTime.Now.ToShortDateString();
            if (Request.Params["dtEndDate"] != null) strEndDate = Request.Params["dtEndDate"].ToString();
            txtEndDate.Text = strEndDate;
            int nCompanyID = 5;
            // A non-numeric nCompanyID throws a FormatException from int.Parse; when the parameter
            // is absent, the value comes from nGetCompanyID and the initial 5 is always
            // overwritten.
            if (Request.Params["nCompanyID"] != null) nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString()); else nCompanyID = int.Parse(nGetCompanyID().ToString());
            txtCompanyID.Text = nCompanyID.ToString();
            int nProjectID = 0;
            if (Request.Params["nProjectID"] != null) nProjectID = int.Parse(Request.Params["nProjectID"].ToString()); else nProjectID = int.Parse(nGetProjectID().ToString());
            txtProjectID.Text = nProjectID.ToString();
            string strReportLevel = "3";
            if (Request.Params["ReportLevel"] != null) strReportLevel = Request.Params["ReportLevel"].ToString();
            txtReportLevel.Text = strReportLevel;
            string strStatLevel = "0";      //统计级别
            if (Request.Params["sStatLevel"] != null) strStatLevel = Request.Params["sStatLevel"].ToString();
            txtStatLevel.Text = strStatLevel;
            // Only ReportLevel values 1, 2 and 3 set a title; any other value leaves lblTitle as
            // declared in the markup.
            if (strReportLevel == "1") lblTitle.Text = "集团销售累计"; else if (strReportLevel == "2") lblTitle.Text = "公司销售累计"; else if (strReportLevel == "3") lblTitle.Text = "项目销售累计";
        }

        private void LoadData()
        {
            System.DateTime dtStartDate = System.DateTime.Parse(txtStartDate.Text);
            System.DateTime dtEndDate = System.DateTime.Parse(txtEndDate.Text);
            string strUnitID = "5";
            string strStatLevel = txtStatLevel.Text;
            string strReportLevel = txtReportLevel.Text;
            // Session["nUserID"] must be set, otherwise ToString throws; the same id names the XML
            // file read later.
            int nUserID = int.Parse(Session["nUserID"].ToString());
            string strPath = Server.MapPath("../../");
            ReportMng rm = new ReportMng();
            // This call has to finish before BindData, because ShowFilterDataFromXml loads
            // {nUserID}.xml from this same folder.
            rm.WriteSaleTotalReportForCompanyToXml(dtEndDate, txtCompanyID.Text, txtProjectID.Text, strReportLevel, nUserID, strPath, strUnitID, strStatLevel);

            //添加统计信息
            if (Request.Params["sName"] != null) lblDetail.Text = "名称：" + Server.HtmlEncode(Request.Params["sName"].ToString());
            // The label holds HTML entities, which the Excel export turns back into spaces.
            lblDetail.Text += "&nbsp;&nbsp;统计截止日期：" + dtEndDate.ToShortDateString();
            BindData("", "");
        }

        //////////////////////////////
        //根据统计数据表的名显示数据//
        //////////////////////////////
        private DataTable ShowFilterDataFromXml(string sFilterName, string sFilterText)
        {
            int nUserID = int.Parse(Session["nUserID"].ToString());
            XmlDocument xm = new XmlDocument();
            // With no resolver, loading the file does not fetch external DTDs or entities.
            xm.XmlResolver = null;
            string strXmlPath = Server.MapPath("../../" + nUserID.ToString() + ".xml");
            xm.Load(strXmlPath);
            string sHistoryUrl = "";
            string sXPath = "";
            if (Request.Params["sHistoryUrl"] != null) sHistoryUrl = Request.Params["sHistoryUrl"].ToString();
            RPTPublicMethod rppm = new RPTPublicMethod();
            rppm.ShowHistoryback(xm, ibtHistoryback, sHistoryUrl, strXmlPath);

            DataTable table = new DataTable();
            string strXPathAppend = "";
            string strXPath = "";
            // strXPathAppend is always empty here, so every ReportData element under the
            // SaleForCompanyReport root becomes one row.
            strXPath = "SaleForCompanyReport/ReportData" + strXPathAppend;
            XmlNodeList nodeList = xm.SelectNodes(strXPath);
            System.Collections.IEnumerator xmlEnum;
            // With no ReportData nodes, an empty table with no columns is returned, and
            // AddTotalRow leaves it unchanged.
            if (nodeList.Count == 0) return table;
            System.Xml.XmlNode xmlTempNode;
            System.Xml.XmlNode xmlTempChildNode;

            int i = 0;
            xmlTempNode = nodeList.Item(0);
            // The column names come only from the first node's children. Each later node is copied
            // by child position, so its children must follow the same order and be no more in
            // number.
            for (i = 0; i < xmlTempNode.ChildNodes.Count; i++)
            {
                xmlTempChildNode = xmlTempNode.ChildNodes[i];
                table.Columns.Add(xmlTempChildNode.Name);
            }
            xmlEnum = nodeList.GetEnumerator();
            while (xmlEnum.MoveNext())
            {
                DataRow nrow;
                nrow = table.NewRow();
                xmlTempNode = (System.Xml.XmlNode)xmlEnum.Current;
                for (i = 0; i < xmlTempNode.ChildNodes.Count; i++)
                {
                    xmlTempChildNode = xmlTempNode.ChildNodes[i];
                    if (xmlTempChildNode.Name == "SaleArea" || xmlTempChildNode.Name == "SaleAmount" || xmlTempChildNode.Name == "BackMoney" || xmlTempChildNode.Name == "SaleAveragePrice" || xmlTempChildNode.Name == "LiveInArea" || xmlTempChildNode.Name == "StorageArea")
                    {
                        try
                        {
                            // The formatted text is written back into the in-memory XML node. With
                            // the N format, "1234.5" becomes "1,234.50" under a culture that uses
                            // comma grouping and a period decimal. Text that cannot be parsed
                            // stays as it is.
                            xmlTempChildNode.InnerText = decimal.Parse(xmlTempChildNode.InnerText).ToString("N");
                        }
                        catch
                        {
                        }
                    }

                    if (xmlTempChildNode.Name == "SaleCount" || xmlTempChildNode.Name == "LiveInCount" || xmlTempChildNode.Name == "StorageCount")
                    {
                        try
                        {
                            // N0 drops decimals and adds group separators, so "1234" becomes
                            // "1,234".
                            xmlTempChildNode.InnerText = decimal.Parse(xmlTempChildNode.InnerText).ToString("N0");
                        }
                        catch
                        {
                        }
                    }
                    nrow[i] = xmlTempChildNode.InnerText;
                    // A non-empty href turns the cell into a link only when the report level is
                    // not 3. The link appends sHistoryUrl=true and targets the parent frame, and
                    // both the URL and the text are encoded.
                    if (xmlTempChildNode.Attributes["href"] != null && xmlTempChildNode.Attributes["href"].ToString() != "")
                        if (txtReportLevel.Text != "3")
                        {
                            sXPath = xmlTempChildNode.Attributes["href"].Value + "&sHistoryUrl=true";
                            nrow[xmlTempChildNode.Name] = "<a href='" + HttpUtility.HtmlAttributeEncode(sXPath) + "' target=_parent>" + HttpUtility.HtmlEncode(xmlTempChildNode.InnerText) + "</a>";
                        }
                        else nrow[xmlTempChildNode.Name] = xmlTempChildNode.InnerText;
                }
                table.Rows.Add(nrow);
                // AcceptChanges is called after each row, so the table has no pending row states
                // when it is bound.
                table.AcceptChanges();
            }
            return table;
        }
        //////////////////////////////
        //根据统计数据表的名显示数据//
        //////////////////////////////
        private void BindData(string sFilterName, string sFilterText)
        {
            // ShowFilterDataFromXml always returns a table, so the null check always passes;
            // DataAnaly then runs even when the grid is empty.
            DataTable dtHead = ShowFilterDataFromXml(sFilterName, sFilterText);
            if (dtHead != null)
            {
                //抽取表头数据绑定到表格
                //抽取合计信息
                dtHead = AddTotalRow(dtHead);
                dgdReport.DataSource = dtHead;
                dgdReport.DataBind();
            }
            //加入数据分析图表
            DataAnaly(dgdReport);
        }

        private decimal GetDecimalValue(string sValue)
        {
            decimal dValue = new System.Decimal(0);
            CheckData ckd = new CheckData();
            // A value counts only when CheckData accepts the string; anything else, including an
            // empty cell, adds zero to the total.
            if (ckd.IfStrToDecimal(sValue)) dValue = decimal.Parse(sValue);
            return dValue;
        }
        #region 转转excel
        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sTitle = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;", " ");
            // The title joins the report title with the detail label, with HTML spaces turned into
            // plain spaces.
            ExportExcel.exportToExcel(Response, Server, dgdReport, sTitle, "", "", "", "");
        }
        #endregion
        private DataTable AddTotalRow(DataTable table)
        {
            if (table.Rows.Count > 0)
            {
                int j = 0;
                DataRow dr;
                decimal dSaleCount = new System.Decimal(0);
                decimal dSaleArea = new System.Decimal(0);
                decimal dSaleAmount = new System.Decimal(0);
                decimal dBackMoney = new System.Decimal(0);
                decimal dLiveInCount = new System.Decimal(0);
                decimal dLiveInArea = new System.Decimal(0);
                decimal dStorageCount = new System.Decimal(0);
                decimal dStorageArea = new System.Decimal(0);
                decimal dSaleAveragePrice = new System.Decimal(0);
                DataRow nRow;
                nRow = table.NewRow();
                // The ProjectName and numeric columns must exist in the XML, otherwise these
                // indexers throw an ArgumentException.
                nRow["ProjectName"] = "合计：";
                for (j = 0; j < table.Rows.Count; j++)
                {
                    dr = table.Rows[j];
                    dSaleCount += GetDecimalValue(dr["SaleCount"].ToString());
                    dSaleArea += GetDecimalValue(dr["SaleArea"].ToString());
                    dSaleAmount += GetDecimalValue(dr["SaleAmount"].ToString());
                    dBackMoney += GetDecimalValue(dr["BackMoney"].ToString());
                    dLiveInCount += GetDecimalValue(dr["LiveInCount"].ToString());
                    dLiveInArea += GetDecimalValue(dr["LiveInArea"].ToString());
                    dStorageCount += GetDecimalValue(dr["StorageCount"].ToString());
                    dStorageArea += GetDecimalValue(dr["StorageArea"].ToString());
                }
                if (txtReportLevel.Text != "3")
                {
                    // For report levels other than 3, the storage figures are taken from the last
                    // data row instead of summed. For example, rows with StorageCount 10 and 12
                    // give a total of 12, not 22.
                    dStorageCount = GetDecimalValue(table.Rows[table.Rows.Count - 1]["StorageCount"].ToString());
                    dStorageArea = GetDecimalValue(table.Rows[table.Rows.Count - 1]["StorageArea"].ToString());
                }
                nRow["SaleCount"] = dSaleCount.ToString("n0");
                nRow["SaleArea"] = dSaleArea.ToString("n");
                nRow["SaleAmount"] = dSaleAmount.ToString("n");
                nRow["BackMoney"] = dBackMoney.ToString("n");
                nRow["LiveInCount"] = dLiveInCount.ToString("n0");
                nRow["LiveInArea"] = dLiveInArea.ToString("n");
                nRow["StorageCount"] = dStorageCount.ToString("n0");
                nRow["StorageArea"] = dStorageArea.ToString("n");
                try
                {
                    // When the total sale area is zero, the division throws and the catch leaves
                    // the average at zero.
                    dSaleAveragePrice = Math.Round(dSaleAmount / dSaleArea, 0);
                }
                catch
                {
                }
                // The total row always shows a dash marker in the average column.
                nRow["SaleAveragePrice"] = "- -";
                table.Rows.Add(nRow);
                table.AcceptChanges();
            }
            return table;
        }

        private void DataAnaly(System.Web.UI.WebControls.DataGrid dgd)
        {
            int iRowCount = dgd.Items.Count;
            if (iRowCount > 0)
            {
                // The last grid item is the total row, so it is left out of the chart whenever
                // there are at least two items.
                if (iRowCount >= 2) iRowCount--;
                string rtnStr = "";
                string sTemp = "";
                // Each chart list starts with its item count. Three data rows named A, B and C
                // give "3,A,B,C", and the value lists become "3,v1,v2,v3;3,b1,b2,b3".
                string sRptSeriesName = iRowCount.ToString();
                string sRptCategories = "";
                string sRptValues1 = "";
                string sRptValues2 = "";
                string sRptValues = iRowCount.ToString();
                string bRptValues = iRowCount.ToString();
                int aa = 0;
                int bb = 0;
                for (int i = 0; i < iRowCount; i++)
                {
                    sTemp = dgd.Items[i].Cells[0].Text;
                    // Linked cells hold markup such as <a ...>Name</a>; the text between the first
                    // '>' and the last '<' is kept as the name, and plain text is used unchanged.
                    aa = sTemp.IndexOf(">");
                    if (aa > -1) bb = sTemp.LastIndexOf("<");
                    if (aa > -1 && bb > -1) sTemp = sTemp.Substring(aa + 1, bb - aa - 1);
                    sRptSeriesName = sRptSeriesName + "," + sTemp;
                    // Columns 3 and 4 feed the two series named in the query, and their group
                    // commas are removed because commas separate the list items.
                    sRptValues1 = dgd.Items[i].Cells[3].Text.Replace(",", "");
                    sRptValues2 = dgd.Items[i].Cells[4].Text.Replace(",", "");
                    sRptValues = sRptValues + "," + sRptValues1;
                    bRptValues = bRptValues + "," + sRptValues2;
                }
                sRptValues = sRptValues + ";" + bRptValues;
                rtnStr = "RptWidth=700&RptHeight=250&DisplayLable=1&DisplayValue2Percent=0&Sharpe=1&RptSeriesName=2,签约金额,回款金额&RptCategories=" + sRptSeriesName + "&RptValues=" + sRptValues;
                lblFirst.Text = "<IFRAME language='C#' id='CustomerAnalysableFrame' style='BACKGROUND-COLOR: transparent'  marginWidth='0' marginHeight='0' src='../SalesReport/ReportChartChildrenFrame.aspx?" + rtnStr + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            }
        }
        private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sXMLFilePath;
            sXMLFilePath = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
            ReportMng rpt = new ReportMng();
            string sUrl = rpt.GetHistoryUrl(sXMLFilePath);
            // An empty history URL does nothing; otherwise a script sets the parent frame's
            // location to the stored URL.
            if (sUrl != "") Response.Write("<script language= javascript>parent.location.href=\"" + sUrl + "\";</script>");
        }
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.Panel PanPage2;
        protected System.Web.UI.WebControls.TextBox txtHistoryUrl;
        /// <summary>
        /// Hidden on first load; its click returns the parent frame to the history URL read through
        /// ReportMng from the user's XML file.
        /// </summary>
        protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
    }
}
