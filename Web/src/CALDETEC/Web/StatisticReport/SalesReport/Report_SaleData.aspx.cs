/*
 * Builds a sales report page for a chosen period and project. On the first request, GetParameter
 * copies the request parameters into text boxes and LoadData reshapes the dates for the report
 * type. LoadData then has ReportMng.WriteSaleToXml write the data, and BindData reads it back.
 * BindData gets the data from an XML file named after the session user's ID, using
 * ShowFilterDataFromXml once per grid, and fills five grids in a fixed order. The building grid
 * also gets per-region subtotal rows from AddTotalRow and GetDecimalValue. ItemDataBound handlers
 * format the amounts in three grids, and the image button sends all five grids to Excel on
 * postback without rebinding them.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug;
using Microsoft.Web.UI.WebControls;


namespace CALDETEC.Web.StatisticReport.SalesReport
{
    /// <summary>
    /// Report_SaleData 的摘要说明。
    /// </summary>		
    public class ReportSale_Data : PageBase
    {
        #region 变量声明
        protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
        protected System.Web.UI.WebControls.Label lbltable;
        /// <summary>
        /// The project ID, report type and period word are kept in text boxes, so the date logic,
        /// grid headers and subtotal labels all read the same values after GetParameter has filled
        /// them.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtProjectID;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
        protected System.Web.UI.WebControls.Table tbl1;
        protected System.Web.UI.WebControls.DataGrid dgdReport;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.TextBox txtType;
        protected System.Web.UI.WebControls.TextBox txtStatName;
        protected System.Web.UI.WebControls.DataGrid dgdSaleInstance;
        protected System.Web.UI.WebControls.DataGrid dgdBuilding;
        protected System.Web.UI.WebControls.DataGrid dgdSaleAmount;
        protected System.Web.UI.WebControls.DataGrid dgdSaleTotalStat;
        protected System.Web.UI.WebControls.Label lblDetail;
        #endregion

        #region Page_Load 页面加载时操作
        /// <summary>
        /// Data is loaded only on the first request; a postback such as the Excel export reuses the
        /// grids as restored by the page and does not query or rebind.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                GetParameter();
                LoadData();
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            // These handlers must be attached before BindData calls DataBind, otherwise the amount
            // cells of these three grids keep their unformatted text.
            dgdBuilding.ItemDataBound += new DataGridItemEventHandler(dgdBuilding_ItemDataBound);
			dgdSaleAmount.ItemDataBound += new DataGridItemEventHandler(dgdSaleAmount_ItemDataBound);
			dgdSaleTotalStat.ItemDataBound += new DataGridItemEventHandler(dgdSaleTotalStat_ItemDataBound);
        }
        #endregion
        #region 初始化组件
        private void InitializeComponent()
        {
            this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 得到参数值

        /// <summary>
        /// 得到传递过来的相关参数
        /// </summary>
        private void GetParameter()
        {
            //开始时间
            string sStartDate=DateTime.Now.ToShortDateString();
            // A missing start or end date defaults to today in short-date form, which LoadData
            // later parses back with DateTime.Parse under the same culture.
            if(Request.Params["dtStartDate"]!=null)
                sStartDate=Request.Params["dtStartDate"].ToString();
            txtStartDate.Text=sStartDate;
            //结束时间
            string sEndDate =DateTime.Now.ToShortDateString();
            if(Request.Params["dtEndDate"]!=null)
                sEndDate =Request.Params["dtEndDate"].ToString();
            txtEndDate.Text = sEndDate;
            //项目ID
            string sProjID="-1";
            // A missing project ID or one equal to "0" is stored as "-1" before it is passed to
            // WriteSaleToXml.
            if(Request.Params["nProjectID"]!=null && Request.Params["nProjectID"].ToString()!="0")
                sProjID=Request.Params["nProjectID"].ToString();
            txtProjectID.Text = sProjID;
            //统计类型
            string sType = "1";
            // A missing report type defaults to "1", the daily report branch in GetDateChange.
            if(Request.Params["sType"] != null)
                sType = Request.Params["sType"].ToString().Trim();
            txtType.Text = sType;
        }
        #endregion
        
        #region 加载数据
        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            // This must run first: it rewrites txtStartDate and txtEndDate for the report type,
            // and the two parses below read the rewritten values.
            GetDateChange();
            
            DateTime dStartDate = DateTime.Parse(txtStartDate.Text);
            DateTime dEndDate =DateTime.Parse( txtEndDate.Text);
            string sType = txtType.Text.Trim();
            // Session["nUserID"] must be set; a missing value makes ToString or int.Parse throw
            // before any data is written.
            int UserID = int.Parse(Session["nUserID"].ToString());
            string path = Server.MapPath("../../");
            string sDatabase = "5";
            ReportMng mng = new ReportMng();
            // The normalized range, project ID and user ID go to the business layer together with
            // the site folder two levels up from this page.
            mng.WriteSaleToXml(dStartDate,dEndDate,this.txtProjectID.Text,UserID,path,sDatabase);

            // Binding reads back the user's XML file, so it has to come after the write above.
            BindData();
        }
        /// <summary>
        /// 根据报表类型改变开始时间，结束时间的值。
        /// </summary>
        private void GetDateChange()
        {
            DateTime dStartDate = DateTime.Parse(txtStartDate.Text);
            DateTime dEndDate =DateTime.Parse( txtEndDate.Text);
            string sType = txtType.Text.Trim();
            // lblDetail starts with the HTML-encoded project name when sName is given, and each
            // report-type branch below appends its date text to it.
            if (Request.Params["sName"] != null)
                this.lblDetail.Text = "项目名称："+ Server.HtmlEncode(Request.Params["sName"].ToString());
            // Only the local end date is reset to the start date; the daily branch writes it out,
            // so a daily report covers the single start day.
            dEndDate = dStartDate;
            int year = dStartDate.Year;
            int month = dStartDate.Month;
            string sTime = "";

            // No branch matches an unknown type, so the title stays unchanged and txtEndDate keeps
            // the value from the request.
            switch (sType)
            {
                case "1"://销售日报表
                    lblTitle.Text = "销售日报表";
                    this.txtStatName.Text = "本日";
                    lblDetail.Text += "&nbsp;&nbsp;统计日期： "+dStartDate.ToShortDateString();
                    txtEndDate.Text = dEndDate.ToShortDateString();
                    break;
                case "2"://销售周报表
                    lblTitle.Text = "销售周报表";
                    this.txtStatName.Text = "本周";
                    // This steps back one day at a time until it reaches a Monday, at most six
                    // steps. For example, a Wednesday start moves back two days to Monday, and the
                    // end becomes the Sunday six days later.
                    while (true)
                    {
                        if (dStartDate.DayOfWeek== DayOfWeek.Monday)
                        {
                            this.txtStartDate.Text = dStartDate.ToShortDateString();
                            break;
                        }
                        dStartDate = dStartDate.AddDays(-1);
                    }
                    dEndDate = dStartDate.AddDays(6);
                    txtEndDate.Text = dEndDate.ToShortDateString();
                    lblDetail.Text += "&nbsp;&nbsp;统计日期： " + this.txtStartDate.Text + " 至 " + this.txtEndDate.Text;
                    break;
                case "3"://销售月报表
                    lblTitle.Text = "销售月报表";
                    this.txtStatName.Text = "本月";
                    // The start date is kept as given, so the range runs one month minus a day
                    // from it: a start on the 15th ends on the 14th of the next month. sTime still
                    // names the start date's year and month.
                    this.txtEndDate.Text = DateTime.Parse(this.txtStartDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
                    sTime = year +"年"+ month+"月";
                    lblDetail.Text += "&nbsp;&nbsp;统计日期： " + sTime + "（" + this.txtStartDate.Text + " 至 " + this.txtEndDate.Text + "）";
                    break;
                case "4"://销售季报表
                    lblTitle.Text = "销售季报表";
                    this.txtStatName.Text = "本季";
                    // The start month is mapped to the first month of its quarter, for example 5
                    // becomes 4 and 11 becomes 10.
                    switch (month)
                    {
                        case 1:
                        case 2:
                        case 3:
                            month = 1;
                            sTime = year + "年第一季度";
                            break;
                        case 4:
                        case 5:
                        case 6:
                            month = 4;
                            sTime = year + "年第二季度";
                            break;
                        case 7:
                        case 8:
                        case 9:
                            month = 7;
                            sTime = year + "年第三季度";
                            break;
                        case 10:
                        case 11:
                        case 12:
                            month = 10;
                            sTime = year + "年第四季度";
                            break;
                    }
                    // The quarter start is built as a "year-month-1" string and parsed back.
                    // Adding three months and taking away a day gives the quarter's last day, so a
                    // quarter starting on the 1st of month 4 ends on the 30th of month 6.
                    this.txtStartDate.Text = year.ToString() + "-" + month.ToString() + "-1";
                    this.txtEndDate.Text = DateTime.Parse(this.txtStartDate.Text).AddMonths(3).AddDays(-1).ToShortDateString();
                    lblDetail.Text += "&nbsp;&nbsp;统计日期： " + sTime + "（" + this.txtStartDate.Text + " 至 " + this.txtEndDate.Text + "）";
                    break;
                case "5"://销售半年报表
                    lblTitle.Text = "销售半年报表";
                    this.txtStatName.Text = "半年";
                    // Months 1 to 6 map to a start in month 1 and months 7 to 12 to month 7. The
                    // end then falls on the last day of month 6 or month 12.
                    if (month <= 6)
                    {
                        month = 1;
                        sTime = year + "年—上半年";
                    }
                    else
                    {
                        month = 7;
                        sTime = year + "年—下半年";
                    }
                    this.txtStartDate.Text = year.ToString() + "-" + month.ToString() + "-1";
                    this.txtEndDate.Text = DateTime.Parse(this.txtStartDate.Text).AddMonths(6).AddDays(-1).ToShortDateString(); ;
                    lblDetail.Text += "&nbsp;&nbsp;统计日期： " + sTime + "（" + this.txtStartDate.Text + " 至 " + this.txtEndDate.Text + "）";
                    break;
                case "6"://销售年报表
                    lblTitle.Text = "销售年报表";
                    this.txtStatName.Text = "本年";
                    sTime = year + "年";
                    // Like the monthly report, the yearly range starts at the given date rather
                    // than at the start of the year, and ends one year minus a day later.
                    this.txtEndDate.Text = DateTime.Parse(this.txtStartDate.Text).AddYears(1).AddDays(-1).ToShortDateString();;
                    lblDetail.Text += "&nbsp;&nbsp;统计日期： " + sTime + "（" + this.txtStartDate.Text + " 至 " + this.txtEndDate.Text + "）";
                    break;
            }
        }
        #endregion

        #region 获取xml中的节点值
        /// <summary>
        /// Loads the user's XML file and turns every node matched by the XPath in sSelect into a
        /// DataTable row of strings. Count and amount fields are reformatted for display, and nodes
        /// with an href attribute become links. If nothing matches, the table returned has no
        /// columns and no rows.
        /// </summary>
        DataTable ShowFilterDataFromXml(string sSelect)
        {
            int UserID = int.Parse(Session["nUserID"].ToString());
            XmlDocument Doc = new XmlDocument();
            string path = Server.MapPath("../../" + UserID.ToString() + ".xml");
            Doc.Load(path);
            string sNodeInnerText = "";
            string sHistoryUrl = "";
            if (Request.Params["sHistoryUrl"] != null)
                sHistoryUrl = Request.Params["sHistoryUrl"].ToString();
            RPTPublicMethod rpt = new RPTPublicMethod();
            // The history-back handling is called before any node is read, with no image button,
            // the incoming sHistoryUrl value and the file path.
            rpt.ShowHistoryback(Doc, (System.Web.UI.WebControls.ImageButton)null, sHistoryUrl, path);

            //根据sSelect 查询制定的数据。
            XmlNodeList Nodes;
            XmlNode aXmlNode;
            XmlNode bXmlNode;
            int i = 0;
            DataTable dt = new DataTable();
            Nodes = Doc.SelectNodes(sSelect);
            if (Nodes.Count == 0)
                return dt;
            aXmlNode = Nodes.Item(0);
          
            // Columns come only from the first matched node's children. Later nodes are filled by
            // position, so they must list their children in the same order, and a node with more
            // children than the first one would overflow the row.
            for (i = 0; i < aXmlNode.ChildNodes.Count; i++)
            {
                bXmlNode = aXmlNode.ChildNodes[i];
                dt.Columns.Add(bXmlNode.Name, typeof(string));
            }
            string sCompanyID="0";
            // The company ID defaults to "0" when it is missing or empty, and it is appended to
            // every link built below.
            if(Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].ToString()!="")
                 sCompanyID = Request.Params["nCompanyID"].ToString();;
            IEnumerator ie = Nodes.GetEnumerator();
            while (ie.MoveNext())
            {
                DataRow newRow = dt.NewRow();
                aXmlNode = (XmlNode)ie.Current;
                for (i = 0; i < aXmlNode.ChildNodes.Count; i++)
                {
                    bXmlNode = aXmlNode.ChildNodes[i];
                    // Whole-number fields are reformatted with thousands separators, for example
                    // "1234" becomes "1,234" in a culture that uses commas. Text that does not
                    // parse becomes "0". This changes only the loaded document in memory.
                    if (bXmlNode.Name == "TypeValue"||bXmlNode.Name =="Number"||bXmlNode.Name =="Total" ||bXmlNode.Name =="SaleNumber"||bXmlNode.Name =="SaleTotal"||bXmlNode.Name == "Storage"
                        ||bXmlNode.Name == "DetrusiveHouseNumber"||bXmlNode.Name == "StorageTotalNum")
                    {
                        int nValue = 0;
                        try
                        {
                            nValue = int.Parse(bXmlNode.InnerText);
                        }
                        catch
                        { }
                        bXmlNode.InnerText = nValue.ToString("N0");
                    }
                    // Area and amount fields get two decimals, for example "1234.5" becomes
                    // "1,234.50"; unparsable text becomes "0.00".
                    if (bXmlNode.Name == "Area" || bXmlNode.Name == "Amount")
                    {
                        decimal dValue = 0;
                        try
                        {
                            dValue = decimal.Parse(bXmlNode.InnerText);
                        }
                        catch
                        { }
                        bXmlNode.InnerText = dValue.ToString("N2");
                    }
                    newRow[i] = bXmlNode.InnerText;
                    if (bXmlNode.Attributes["href"] != null && bXmlNode.Attributes["href"].ToString() !="")
                    {
                        // The link gets sHistoryUrl=true and the URL-encoded company ID. Both the
                        // URL and the visible text are HTML-encoded, and the link opens in the
                        // parent frame. The cell then holds markup, which GetDecimalValue later
                        // strips when it sums the cells.
                        sNodeInnerText = bXmlNode.Attributes["href"].Value +"&sHistoryUrl=true&nCompanyID="+HttpUtility.UrlEncode(sCompanyID);
                        newRow[bXmlNode.Name] = "<a href='" + HttpUtility.HtmlAttributeEncode(sNodeInnerText) + "' target=_parent>" + HttpUtility.HtmlEncode(bXmlNode.InnerText) + "</a>";
                    }
                }
                dt.Rows.Add(newRow);
                dt.AcceptChanges();
            }
            return dt;
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// Fills the five grids one after another, each from its own XPath into the same user file.
        /// Headers and labels take the period word from txtStatName, such as 本日 or 本月.
        /// </summary>
        private void BindData()
        {
            int i = 0;
            string sSelect = "SaleReport/StatInfo/CustomerVisitInfo";
            DataTable dt = ShowFilterDataFromXml(sSelect);
            // Column indexes refer to the columns declared in the page markup, so reordering
            // columns there shifts which header gets the period text.
            dgdReport.Columns[1].HeaderText = txtStatName.Text+"详情";
            dgdReport.Columns[3].HeaderText = txtStatName.Text + "签(退)约面积";
            dgdReport.Columns[4].HeaderText = txtStatName.Text + "签(退)约金额";
            dgdReport.DataSource = dt;
            dgdReport.DataBind();

            sSelect = "SaleReport/StatInfo/SaleInstance";
            dt = ShowFilterDataFromXml(sSelect);
            dgdSaleInstance.DataSource = dt;
            dgdSaleInstance.DataBind();
            // The first cell of the first row gets the group label and spans all rows, and the
            // first cell of every other row is hidden, so the column shows as one merged cell.
            for (i =0;i < dgdSaleInstance.Items.Count;i++)
                if (i == 0)
                {
                    dgdSaleInstance.Items[i].Cells[0].Text = "销售情况";
                    dgdSaleInstance.Items[i].Cells[0].RowSpan = dgdSaleInstance.Items.Count;
                }
                else
                    dgdSaleInstance.Items[i].Cells[0].Visible = false;

            sSelect = "SaleReport/SaleDetail/Building";
            dt = ShowFilterDataFromXml(sSelect);
           dgdBuilding.Columns[2].HeaderText = txtStatName.Text+"售（套）";
            // Subtotal rows are inserted into the table before binding, so they appear as ordinary
            // grid items and pass through dgdBuilding_ItemDataBound too.
            dt = AddTotalRow(dt);
            dgdBuilding.DataSource = dt;
            dgdBuilding.DataBind();

            sSelect = "SaleReport/SaleAmount";
            dt = ShowFilterDataFromXml(sSelect);
            // A label row is placed at the top of the payment table. The query must return the
            // Amount, MortgageAmount, TotalAmount and TotalAmountByYear columns, or these
            // assignments throw. The label row cannot be parsed as a number, so its formatting
            // attempt is logged and its text is left as it is.
            DataRow dr = dt.NewRow();
            dr["Amount"] = txtStatName.Text + "其它收款" ;
            dr["MortgageAmount"] = txtStatName.Text + "按揭到帐";
            dr["TotalAmount"] = txtStatName.Text + "回款累计";
            dr["TotalAmountByYear"] = "年度回款累计";
            dt.Rows.InsertAt(dr,0);
            dgdSaleAmount.DataSource = dt;
            dgdSaleAmount.DataBind();
            // The first column is merged into one cell labelled 回款状况, the same way as the
            // sales-instance grid above.
            for (i=0;i<dgdSaleAmount.Items.Count;i++)
                if (i == 0)
                {
                    dgdSaleAmount.Items[i].Cells[0].Text = "回款状况";
                    dgdSaleAmount.Items[i].Cells[0].RowSpan = dgdSaleAmount.Items.Count;
                }
                else
                    dgdSaleAmount.Items[i].Cells[0].Visible = false;

            sSelect ="SaleReport/SaleTotalStat/Product";
            dt = ShowFilterDataFromXml(sSelect);
            dgdSaleTotalStat.DataSource=dt;
            dgdSaleTotalStat.DataBind();


        }
        #endregion

        #region 导出报表
        /// <summary>
        /// The export title joins the report title and detail text, turning &amp;nbsp; entities
        /// into spaces. The five grids are passed in the order they appear on the page.
        /// </summary>
        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sTitle = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;", " ");
            ExportExcel.exportToExcel(this.Response, this.Server,
                new DataGrid[]{this.dgdReport,this.dgdSaleInstance,this.dgdBuilding,this.dgdSaleAmount,this.dgdSaleTotalStat},
                sTitle, "", "", "", "");
        }
        #endregion

        /// <summary>
        /// Works on a copy of the table and inserts a 小计： row after each run of consecutive rows
        /// that share a RegionID. For regions A, A, B, the change at i=2 inserts a subtotal at
        /// index j+i=2, after both A rows. The B row then restarts the sums, and a final subtotal
        /// is added after B, giving A, A, subtotal, B, subtotal. Rows are grouped only by
        /// adjacency, so the input must already be ordered by region.
        /// </summary>
        private DataTable AddTotalRow(DataTable table)
        {
            string key = "RegionID";

            DataTable newTable = table.Copy();
            if (table.Rows.Count > 0 && key != "")
            {
                int i = 0;
                int j = 0;
                // Because lastValue starts as the first row's region, the first row falls into the
                // else branch and adds to the zero-initialized sums.
                string lastValue = table.Rows[0][key].ToString();
                DataRow row;
                DataRow newRow;
                decimal decDetrusiveHouseNumber = 0;
                decimal decSaleNumber = 0;
                decimal decSaleTotal = 0;
                decimal decSignContractAmount = 0;
                decimal decSignContractArea = 0;
                decimal decStorage = 0;
                for (i = 0; i < table.Rows.Count; i++)
                {
                    row = table.Rows[i];
                    if (lastValue != row[key].ToString())
                    {
                        newRow = newTable.NewRow();
                        newRow["BuildingName"] = "小计：";
                        newRow["DetrusiveHouseNumber"] = decDetrusiveHouseNumber.ToString();
                        newRow["SaleNumber"] = decSaleNumber.ToString();
                        newRow["SaleTotal"] = decSaleTotal.ToString();
                        newRow["SignContractAmount"] = decSignContractAmount.ToString();
                        newRow["SignContractArea"] = decSignContractArea.ToString();
                        newRow["Storage"] = decStorage.ToString();
                        // j counts the subtotals already inserted, so j+i is the current row's
                        // position in the copy, and the new subtotal lands just before it.
                        newTable.Rows.InsertAt(newRow, j + i);
                        newTable.AcceptChanges();

                        // After the subtotal is written, the sums restart from the current row,
                        // which is the first row of the next region.
                        decDetrusiveHouseNumber = GetDecimalValue(row["DetrusiveHouseNumber"].ToString());
                        decSaleNumber = GetDecimalValue(row["SaleNumber"].ToString());
                        decSaleTotal = GetDecimalValue(row["SaleTotal"].ToString());
                        decSignContractAmount = GetDecimalValue(row["SignContractAmount"].ToString());
                        decSignContractArea = GetDecimalValue(row["SignContractArea"].ToString());
                        decStorage = GetDecimalValue(row["Storage"].ToString());
                        
                        lastValue = row[key].ToString();
                        j++;
                    }
                    else
                    {
                        decDetrusiveHouseNumber += GetDecimalValue(row["DetrusiveHouseNumber"].ToString());
                        decSaleNumber += GetDecimalValue(row["SaleNumber"].ToString());
                        decSaleTotal += GetDecimalValue(row["SaleTotal"].ToString());
                        decSignContractAmount += GetDecimalValue(row["SignContractAmount"].ToString());
                        decSignContractArea += GetDecimalValue(row["SignContractArea"].ToString());
                        decStorage += GetDecimalValue(row["Storage"].ToString());
                    }
                }
                // An insert always comes before a current row, so the copy ends with the last
                // original row. This therefore adds the last region's subtotal unless that row's
                // first column already reads 小计：.
                if (newTable.Rows[newTable.Rows.Count - 1][0].ToString() != "小计：")
                {
                    newRow = newTable.NewRow();
                    newRow["BuildingName"] = "小计：";
                    newRow["DetrusiveHouseNumber"] = decDetrusiveHouseNumber.ToString();
                    newRow["SaleNumber"] = decSaleNumber.ToString();
                    newRow["SaleTotal"] = decSaleTotal.ToString();
                    newRow["SignContractAmount"] = decSignContractAmount.ToString();
                    newRow["SignContractArea"] = decSignContractArea.ToString();
                    newRow["Storage"] = decStorage.ToString();
                    newTable.Rows.Add(newRow);
                    newTable.AcceptChanges();
                }
            }
            return newTable;
        }
        /// <summary>
        /// Returns the value as a decimal, or 0 when it cannot be read. If Toolkit.CheckData does
        /// not accept the string, the text between the first '&gt;' and the last '&lt;' is parsed
        /// instead. For example, a link built in ShowFilterDataFromXml with the text 1,234 yields
        /// 1234, since decimal.Parse allows thousands separators.
        /// </summary>
        private decimal GetDecimalValue(string sValue)
        {
            decimal decReturnValue = 0;
            if (new Toolkit.CheckData().IfStrToDecimal(sValue))
                decReturnValue = decimal.Parse(sValue);
            else
            {
                try
                {
                    // When there is no '>' or no '<', nothing is parsed and 0 is returned, as it
                    // is when the inner text fails to parse.
                    int ilen = sValue.IndexOf(">");
                    int irlen = 0;
                    if (ilen > -1)
                        irlen = sValue.LastIndexOf("<");
                    if (ilen > -1 && irlen > -1)
                    {
                        sValue = sValue.Substring(ilen + 1, irlen - ilen - 1);
                        decReturnValue = decimal.Parse(sValue);
                    }
                }
                catch
                { }
            }
            return decReturnValue;
        }
        #region 数据格式化
        /// <summary>
        /// Cells 4 and 5 are shown with two decimals, and subtotal rows go through here as well. A
        /// parse failure in cell 4 skips cell 5, is written to the debug log, and leaves the row's
        /// text as it is.
        /// </summary>
        protected void dgdBuilding_ItemDataBound(object source, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                try
                {
                    e.Item.Cells[4].Text = decimal.Parse(e.Item.Cells[4].Text).ToString("n2");
                    e.Item.Cells[5].Text = decimal.Parse(e.Item.Cells[5].Text).ToString("n2");
                }
                catch
                {
                    TraceDebug.nWriteLog(3, "销售明细分析表", "dgdBuilding_ItemDataBound", "小数转换成字符串时出错！");
                }
            }
        }
        /// <summary>
        /// Formats the four amount cells of each payment row. The label row inserted by BindData
        /// fails on its first cell and is logged, so its labels are kept.
        /// </summary>
        protected void dgdSaleAmount_ItemDataBound(object source, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                try
                {
                    e.Item.Cells[1].Text = decimal.Parse(e.Item.Cells[1].Text).ToString("n2");
                    e.Item.Cells[2].Text = decimal.Parse(e.Item.Cells[2].Text).ToString("n2");
                    e.Item.Cells[3].Text = decimal.Parse(e.Item.Cells[3].Text).ToString("n2");
                    e.Item.Cells[4].Text = decimal.Parse(e.Item.Cells[4].Text).ToString("n2");
                }
                catch
                {
                    TraceDebug.nWriteLog(3, "销售明细分析表", "dgdSaleAmount_ItemDataBound", "小数转换成字符串时出错！");
                }
            }
        }
        /// <summary>
        /// Formats cells 1 to 4 of each product total row with two decimals. The first cell that
        /// fails to parse stops the rest and is written to the debug log.
        /// </summary>
        protected void dgdSaleTotalStat_ItemDataBound(object source, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                try
                {
                    e.Item.Cells[1].Text = decimal.Parse(e.Item.Cells[1].Text).ToString("n2");
                    e.Item.Cells[2].Text = decimal.Parse(e.Item.Cells[2].Text).ToString("n2");
                    e.Item.Cells[3].Text = decimal.Parse(e.Item.Cells[3].Text).ToString("n2");
                    e.Item.Cells[4].Text = decimal.Parse(e.Item.Cells[4].Text).ToString("n2");
                }
                catch
                {
                    TraceDebug.nWriteLog(3, "销售明细分析表", "dgdSaleTotalStat_ItemDataBound", "小数转换成字符串时出错！");
                }
            }
        }
        #endregion
    }
}
