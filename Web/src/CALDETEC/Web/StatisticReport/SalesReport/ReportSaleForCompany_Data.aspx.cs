/*
 * Shows a sales report for a date range, company and project as a grid with a totals row, plus a
 * chart frame of contract and collected amounts per row. On the first request GetParameter copies
 * the query parameters, or their defaults, into hidden text boxes. LoadData then has ReportMng
 * write the report for the current user and calls BindData. BindData reads the per-user XML file
 * back into a DataTable, appends the totals row, binds the grid, and builds the chart from the
 * bound grid items. Postbacks for Excel export and going back reuse the grid state kept from the
 * first request.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Xml;
	using Microsoft.Web.UI.WebControls; 
	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;
    using CALDETEC.Web.Toolkit;
	using CALDETEC.Enumerations;
	/// <summary>
	/// Page that needs Session["nUserID"] set and uses the base-class helpers nGetCompanyID,
	/// nGetProjectID, nGetUserID and CALDETEC_PageInit.
	/// </summary>
	public class ReportSaleForCompany_Data :PageBase
	{
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
        protected System.Web.UI.WebControls.Label lblDetail;
        protected System.Web.UI.WebControls.DataGrid dgdReport;
        /// <summary>
        /// Hidden text boxes from here to txtReportLevel hold the request parameters, so LoadData
        /// reads them from the controls and not from the query string.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.TextBox txtProjectID;
        protected System.Web.UI.WebControls.TextBox txtCompanyID;
        protected System.Web.UI.WebControls.TextBox txtStatLevel;
        protected System.Web.UI.WebControls.TextBox txtReportLevel;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.Label lblFirst;
        protected System.Web.UI.WebControls.Panel PanPage2; 
        protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
        protected System.Web.UI.WebControls.TextBox txtHistoryUrl;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;	
	
	/// <summary>
	/// Parameters are read and data is loaded only on the first request; postbacks keep the grid
	/// from view state and do not rebuild the report.
	/// </summary>
	private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
          if (!IsPostBack )
          {

              ibtHistoryback.Visible = false;//回退按钮
              GetParameter();
              LoadData();
                     
          }
          // Runs on every request, so a short grid (under five items, the totals row included) is
          // pinned to 120 pixels.
          if (dgdReport != null && dgdReport.Items.Count < 5 ) dgdReport.Height= Unit.Pixel(120);
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the click and load handlers before base.OnInit, and
		/// CALDETEC_PageInit runs after it.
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
			this.ibtHistoryback.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHistoryback_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
        
        
        #region 参数赋值
        /// <summary>
        /// Each parameter falls back to a default when it is absent from Request.Params, which
        /// covers the query string, form, cookies and server variables.
        /// </summary>
        private void GetParameter()
        {
            DateTime dtStartDateTime = System.DateTime.Now;
            // The default date is today's short date in the server culture, which LoadData parses
            // back with DateTime.Parse in that same culture.
            string sStartDate = dtStartDateTime.ToShortDateString();            //预设为今日
            if (Request.Params["dtStartDate"] != null) sStartDate = Request.Params["dtStartDate"].ToString();
            txtStartDate.Text = sStartDate;

            DateTime dtEndDateTime = System.DateTime.Now;
            string sEndDate = dtEndDateTime.ToShortDateString();
            if (Request.Params["dtEndDate"] != null) sEndDate = Request.Params["dtEndDate"].ToString();
            txtEndDate.Text = sEndDate;

            //公司ID
            int nCompanyID = 5;
            // int.Parse throws FormatException on a non-numeric nCompanyID, so only a missing
            // parameter falls back to nGetCompanyID.
            if (Request.Params["nCompanyID"] != null) nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            else nCompanyID = int.Parse(nGetCompanyID().ToString());
            txtCompanyID.Text = nCompanyID.ToString();


            //项目分期ID
            int nProjectID = 0;
            // Same rule as the company ID: a present but non-numeric nProjectID throws, and only a
            // missing one uses nGetProjectID.
            if (Request.Params["nProjectID"] != null)
                nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
            else nProjectID = int.Parse(nGetProjectID().ToString());
            txtProjectID.Text = nProjectID.ToString();

            //报表级别1：1 集团/ 2：公司 /3 ：楼盘/4：项目内
            string sReportLevel = "3";
            if (Request.Params["ReportLevel"] != null) sReportLevel = Request.Params["ReportLevel"].ToString();
            txtReportLevel.Text = sReportLevel;

            //统计级别
            string sStatLevel = "0";
            if (Request.Params["sStatLevel"] != null) sStatLevel = Request.Params["sStatLevel"].ToString();            
            txtStatLevel.Text = sStatLevel;

            // Levels 1, 2 and 3 set the group, company and project sales report titles; any other
            // level keeps the title from the markup.
            if (sReportLevel == "1") lblTitle.Text = "集团销售报表";
            else if (sReportLevel == "2") lblTitle.Text = "公司销售报表";
            else if (sReportLevel == "3") lblTitle.Text = "项目销售报表";

        }
        #endregion


        #region 加载数据
        /// <summary>
        /// Requires Session["nUserID"]; when it is missing, ToString on null throws before any data
        /// is written.
        /// </summary>
        private void LoadData()
        {
            DateTime dtStartDateTime ;
            DateTime dtEndDateTime;
            dtStartDateTime = System.DateTime.Parse(txtStartDate.Text);
            dtEndDateTime = System.DateTime.Parse(txtEndDate.Text);
            string sCompanyID ="5";
            string sStatLevel = txtStatLevel.Text;                  //统计级别
            string sReportLevel = txtReportLevel.Text;              //报表级别
            int nUserID = int.Parse(Session["nUserID"].ToString());
            // The site root two levels up is passed as the location where the report XML is
            // produced, the same folder ShowFilterDataFromXml reads {nUserID}.xml from.
            string sAbsolutePath = Server.MapPath("../../");
         
            ReportMng oReportMng = new ReportMng();
            // Must run before BindData, which loads the per-user XML file under that root path.
            oReportMng.WriteSaleForCompanyToXml(dtStartDateTime,dtEndDateTime, txtCompanyID.Text, txtProjectID.Text, sReportLevel, nUserID, sAbsolutePath, sCompanyID, sStatLevel);

            // The name is HTML-encoded before going into the label; without sName the label keeps
            // its markup text and the date range is appended to it.
            if (Request.Params["sName"] != null) lblDetail.Text ="名称："+  HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
            lblDetail.Text = lblDetail.Text + "&nbsp;&nbsp;统计日期：从" + dtStartDateTime.ToShortDateString() + "至" + dtEndDateTime.ToShortDateString();      

            BindData("", "");
                      
        }
        #endregion

        #region 显示过滤后的xml数据

        /// <summary>
        /// Turns every SaleForCompanyReport/ReportData element of the user's XML file into one row
        /// of strings, with number formatting and optional drill-down links.
        /// </summary>
        private DataTable ShowFilterDataFromXml(string sFilterName, string sFilterText)
        {
            int nUserID = int.Parse(Session["nUserID"].ToString());
            XmlDocument oXmlDocument = new XmlDocument();
            // With no resolver, external DTDs and entities in the file are not fetched.
            oXmlDocument.XmlResolver = null;
            string sfileName = Server.MapPath("../../" + nUserID.ToString() + ".xml");
            oXmlDocument.Load(sfileName);
            string sAssReportType = "";
            string sDetailUrl = "";
            // The sHistoryUrl parameter is passed to ShowHistoryback along with the back button
            // and the file path.
            if (Request.Params["sHistoryUrl"] != null) sAssReportType = Request.Params["sHistoryUrl"].ToString();
            RPTPublicMethod oRPTPublicMethod = new RPTPublicMethod();
            oRPTPublicMethod.ShowHistoryback(oXmlDocument, ibtHistoryback, sAssReportType, sfileName);
            DataTable dtDataSouce = new DataTable();      
            String sSelectNodeXPath = "";         
            string sCrilType = "";               
            string sXpath1 = "";                 
            XmlNode childNode;                 
            XmlNode rootNode;                   
            XmlNodeList nodeList;                
           


                       
                // sCrilType is empty, so the XPath is just SaleForCompanyReport/ReportData.
                sXpath1 = "SaleForCompanyReport/ReportData" + sCrilType;
                sSelectNodeXPath = sXpath1;
                nodeList = oXmlDocument.SelectNodes(sSelectNodeXPath);
                // With no matching nodes the table has no columns and no rows, and AddTotalRow
                // then leaves it as it is.
                if (nodeList.Count == 0) return dtDataSouce;
                rootNode = nodeList.Item(0);                
                // Columns come from the first ReportData element's children, and each row is
                // filled by child position, so every element must list the same fields in the same
                // order.
                for (int i = 0; i < rootNode.ChildNodes.Count; i++)
                {
                    childNode = rootNode.ChildNodes[i];                
                    dtDataSouce.Columns.Add(childNode.Name);
                }
                              
                System.Collections.IEnumerator ie = nodeList.GetEnumerator();
                while (ie.MoveNext())
                {
                    DataRow rowNew = dtDataSouce.NewRow();
                    rootNode = (XmlNode)ie.Current;  
                    for (int i = 0; i < rootNode.ChildNodes.Count; i++)
                    {
                        childNode = rootNode.ChildNodes[i];
                        // Amounts and areas get the N format, so 1234.5 becomes 1,234.50 under an
                        // en-US style culture; text that fails decimal.Parse stays as it is.
                        if (childNode.Name == "SaleArea" || childNode.Name == "SaleAmount" ||
                           childNode.Name == "BackMoney" || childNode.Name == "SaleAveragePrice"
                           || childNode.Name == "LiveInArea" || childNode.Name == "StorageArea")
                        {
                            try
                            {
                                // This changes the loaded XmlDocument in memory only; the method
                                // never saves it.
                                childNode.InnerText = decimal.Parse(childNode.InnerText).ToString("N");
                            }
                            catch { }
                        }
                        // Counts use N0, so 1234 becomes 1,234, with no decimals.
                        if (childNode.Name == "SaleCount" || childNode.Name == "LiveInCount" || childNode.Name == "StorageCount")
                        {
                            try
                            {
                                childNode.InnerText = decimal.Parse(childNode.InnerText).ToString("N0");
                            }
                            catch { }
                        }                        
                        rowNew[i] = childNode.InnerText;
                        // Below the project level (ReportLevel not "3") a cell with an href
                        // becomes a link that opens in the parent frame, with sHistoryUrl=true
                        // appended so the target page can offer the back button.
                        if (childNode.Attributes["href"] != null && childNode.Attributes["href"].ToString () !="" )
                            if (txtReportLevel.Text != "3")
                            {
                                sDetailUrl = childNode.Attributes["href"].Value + "&sHistoryUrl=true";
                                // Both the URL and the link text are encoded before being placed
                                // in the HTML.
                                rowNew[childNode.Name] = "<a href='" + System.Web.HttpUtility.HtmlAttributeEncode(sDetailUrl) + "' target=_parent>" + System.Web.HttpUtility.HtmlEncode(childNode.InnerText) + "</a>";
                            }
                            else 
                                rowNew[childNode.Name] = childNode.InnerText;
                    }
                    dtDataSouce.Rows.Add(rowNew);
                    dtDataSouce.AcceptChanges();
                }
                return dtDataSouce;
            
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// DataAnaly reads the grid's bound items, so it has to run after DataBind.
        /// </summary>
        private void BindData(string sFilterName,string sFilterText)
        {
            DataTable dt = ShowFilterDataFromXml(sFilterName, sFilterText);         
            if (dt != null)
            {
                dt = AddTotalRow(dt);
                dgdReport.DataSource = dt;
                dgdReport.DataBind();
            }
            DataAnaly(dgdReport);
        }
        #endregion

        #region 获得指定的小数值
        /// <summary>
        /// Strings that CheckData.IfStrToDecimal rejects count as 0; decimal.Parse with its default
        /// Number style accepts thousands separators, so an accepted "1,234.50" gives 1234.50.
        /// </summary>
        private  decimal GetDecimalValue(string sValue)
        {
            decimal dValue =0.00M;
            CheckData oCheckData = new CheckData();
            if (oCheckData.IfStrToDecimal (sValue))
               dValue = decimal.Parse(sValue);
           return dValue;
        }

        #endregion

        #region 转化到Excel
        /// <summary>
        /// Exports the grid as currently bound, totals row and link cells included, under a title
        /// made of both labels with &amp;nbsp; turned into spaces.
        /// </summary>
        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sReportTitle = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;", " ");
            ExportExcel.exportToExcel(Response, Server, dgdReport, sReportTitle, "", "", "","");
        }
        #endregion


        #region 添加合计行
        /// <summary>
        /// Needs the columns ProjectName, Rate, SaleCount, SaleArea, SaleAmount, BackMoney,
        /// LiveInCount, LiveInArea, StorageCount, StorageArea and SaleAveragePrice, otherwise
        /// indexing by name throws ArgumentException.
        /// </summary>
        private DataTable AddTotalRow(DataTable table)
        {                       
            if (table.Rows.Count>0)
            {
                int i = 0;
                DataRow row;

                decimal dRate = 0;
                decimal dSaleCount =0;
                decimal dSaleArea = 0;
                decimal dSaleAmount = 0;
                decimal dBackMoney = 0;
                decimal dLiveInCount = 0;
                decimal dLiveInArea = 0;
                decimal dStorageCount = 0;
                decimal dStorageArea = 0;
                decimal dSaleAveragePrice = 0;
                DataRow row2 = table.NewRow();
                row2["ProjectName"] = "合计：";
                // Counts, areas, amounts and collected money are summed over every data row; cells
                // that fail GetDecimalValue count as zero.
                for (i=0;i< table.Rows.Count; i++)
                {
                    row = table.Rows[i];
                    dRate = dRate + GetDecimalValue(row["Rate"].ToString());
                    dSaleCount =dSaleCount+ GetDecimalValue(row["SaleCount"].ToString());
                    dSaleArea = dSaleArea + GetDecimalValue(row["SaleArea"].ToString());
                    dSaleAmount = dSaleAmount + GetDecimalValue(row["SaleAmount"].ToString());
                    dBackMoney = dBackMoney + GetDecimalValue(row["BackMoney"].ToString());
                    dLiveInCount = dLiveInCount + GetDecimalValue(row["LiveInCount"].ToString());
                    dLiveInArea = dLiveInArea + GetDecimalValue(row["LiveInArea"].ToString());
                }
                // Storage figures are not summed but taken from the last data row; with storage
                // counts 10 then 7 the total shows 7.
                dStorageCount = GetDecimalValue(table.Rows[table.Rows.Count - 1]["StorageCount"].ToString());
                dStorageArea = GetDecimalValue(table.Rows[table.Rows.Count - 1]["StorageArea"].ToString());
                // Rate and average price have no meaningful sum, so the totals row shows "- -" for
                // them.
                row2["Rate"] = "- -";
                row2["SaleCount"] = dSaleCount.ToString("n0");
                row2["SaleArea"] = dSaleArea.ToString("n");
                row2["SaleAmount"] = dSaleAmount.ToString("n");
                row2["BackMoney"] = dBackMoney.ToString("n");
                row2["LiveInCount"] = dLiveInCount.ToString("n0");
                row2["LiveInArea"] = dLiveInArea.ToString("n");
                row2["StorageCount"] = dStorageCount.ToString("n0");
                row2["StorageArea"] = dStorageArea.ToString("n");

                // A zero total sale area makes this division throw DivideByZeroException, which
                // the empty catch absorbs.
                try
                {
                    dSaleAveragePrice = Math.Round(dSaleAmount / dSaleArea, 0);
                }
                catch { }
                row2["SaleAveragePrice"] = "- -";
                table.Rows.Add(row2);
                table.AcceptChanges();
            }        
            return table;


        }
        #endregion


        #region 数据分析
        /// <summary>
        /// Builds the chart parameters from the grid, leaving out the last item (the totals row)
        /// whenever there are at least two items.
        /// </summary>
        private void DataAnaly(System.Web.UI.WebControls.DataGrid dgd)
        {

            int count = dgd.Items.Count ;
            if (count > 0)
            {
                if (count >= 2)
                    count--;
                string sProperty = "";
                string sProjectName ="";
                // Category and value lists each start with the item count; for projects A and B
                // with amounts 100 and 200 and collections 50 and 60 this gives "2,A,B" and
                // "2,100,200;2,50,60".
                string sXTitle = count.ToString();
                string sSaleAmount = "";
                string sBackMoney = "";
                string sSaleAmountData = count.ToString();
                string sBackMoneyData =  count.ToString();
                int nStart = 0;
                int nEnd = 0;
                for (int i = 0; i < count; i++)
                {
                   // A linked project name is cut to the text between the first '>' and the last
                   // '<', so the anchor markup from ShowFilterDataFromXml is dropped.
                   sProjectName = dgd.Items[i].Cells[0].Text;
                    nStart = sProjectName.IndexOf(">");
                    if (nStart > -1)   nEnd = sProjectName.LastIndexOf("<");
                    if (nStart > -1 && nEnd > -1  ) sProjectName = sProjectName.Substring(nStart + 1, nEnd - nStart - 1);
                    sXTitle = sXTitle + "," + sProjectName;
                    // Cells 4 and 5 are taken as the sale amount and collected money, which
                    // depends on the child order in the XML, and thousands separators are removed
                    // so the chart receives plain numbers.
                    sSaleAmount = dgd.Items[i].Cells[4].Text.Replace(",", "");
                    sBackMoney = dgd.Items[i].Cells[5].Text.Replace(",", "");
             
                    sSaleAmountData = sSaleAmountData + "," + sSaleAmount;
                    sBackMoneyData = sBackMoneyData + "," + sBackMoney;
                }
                sSaleAmountData = sSaleAmountData + ";" + sBackMoneyData;

                sProperty = "RptWidth=700&RptHeight=250&DisplayLable=1&DisplayValue2Percent=0&Sharpe=1&RptSeriesName=2,签约金额,回款金额&RptCategories=" + sXTitle + "&RptValues=" + sSaleAmountData;
                // The chart is drawn by ReportChartChildrenFrame.aspx inside an iframe whose
                // markup is written into the label.
                lblFirst.Text = ("<IFRAME language='C#' id='CustomerAnalysableFrame style='BACKGROUND-COLOR: transparent'  marginWidth='0' marginHeight='0' src='../SalesReport/ReportChartChildrenFrame.aspx?" + sProperty + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>");

            }          
        }
        #endregion

        #region 回退上一个页面
        /// <summary>
        /// Reads the back URL from the user's XML file, named by nGetUserID, and when one exists
        /// writes a script that sends the parent frame to it.
        /// </summary>
        private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string  sfileName = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
            ReportMng oReportMng = new ReportMng();
            string  sHistoryUrl = oReportMng.GetHistoryUrl(sfileName);
            if (sHistoryUrl != "") Response.Write("<script language= javascript>parent.location.href=\"" + sHistoryUrl + "\";</script>");
        }
        #endregion
    
    }
}
