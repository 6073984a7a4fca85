/*
 * Builds a per-bank payment-collection statistics page. It reads the date range and project,
 * region, building, bank and payment-template parameters into text boxes, has ReportMng write the
 * report data to an XML file named by the user ID, and then loads that file back into a DataTable.
 * ShowFilterDataFromXml keeps each column's selected filter values inside that XML file and turns
 * them into an XPath predicate, so filters persist across postbacks and the Excel export. BindData
 * adds sort and total rows and binds the grid, while DisplayHeadAndField builds the header table
 * and grid columns from a field template. The ItemDataBound handler colours subtotal and total
 * rows, numbers the data rows through a session counter and copies header widths onto the first
 * row.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport 
{
    using System;
    using System.Data ;
    using System.Drawing;
    using System.Web ;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Microsoft.Web.UI.WebControls;
    using System.Xml ;
    using System.Collections ;
    using CALDETEC.BusinessRules;
    using CALDETEC.DataAccess;
    using CALDETEC.Web;
    using System.Xml.Xsl;
    using System.Xml.XPath;
    using System.Web.Mail;
    using CALDETEC.Common.Debug;

	/// <summary>
	///	各银行回款统计表
	/// </summary>
	public class BankStatistic_Data :PageBase 
	{
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		protected System.Web.UI.WebControls.ImageButton ibtSet;		
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
        protected System.Web.UI.WebControls.Label lblDetail;
        protected System.Web.UI.WebControls.TextBox txtLocation;
        protected System.Web.UI.WebControls.Table tblHead;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		/// <summary>
		/// The three ID boxes below hold "-1" when the parameter was missing or "0", and LoadData
		/// passes their text straight to the report writer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtBuildingID;
		protected System.Web.UI.WebControls.TextBox txtRegionID;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.TextBox txtStatisticPoint;
		protected System.Web.UI.WebControls.TextBox txtGroupName;
		protected System.Web.UI.WebControls.TextBox txtHouseType;
		/// <summary>
		/// The start and end dates fall back to today's short date string when no parameter is
		/// given.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtStatTypeName;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		/// <summary>
		/// Hidden by ibtSet_Click when the custom-field editor is shown in its place.
		/// </summary>
		public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData; 
        protected System.Web.UI.WebControls.TextBox txtnTakeBank;
        protected System.Web.UI.WebControls.TextBox txtnPaymentTemplate;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.UserControl MyUCCustomField;
        /// <summary>
        /// Set by DisplayHeadAndField from the string returned for the header build, with its last
        /// character removed.
        /// </summary>
        public string sSortTable;
	
        private void Page_Load(object sender, System.EventArgs e)
        {            
            // On the first request the back button is hidden before any history check can show it
            // again, then data are written and bound; the header is built inside LoadData and once
            // more afterwards.
            if (!IsPostBack)
            {
                ibtHistoryback.Visible = false ;       // “返回”图片按钮

                GetParameter();                 // 取得上个页面的传值参数
                LoadData();		// 获取报表数据
                MyUCCustomField.Visible = false;        // “自定义字段”用户控件
                DisplayHeadAndField();

            }
            else
            {
                // Table rows added in code are not restored from view state, so the header table
                // and grid columns are rebuilt on every postback.
                DisplayHeadAndField(); 
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            // The page ID serves as the key passed to AddTotalRow and sDisplayHeadAndFieldFromXml,
            // so changing it changes which stored layout those calls use.
            this.ID = "BankStatistic_Data"; 
            // Attached here rather than in InitializeComponent, so the row colouring and numbering
            // run on every DataBind.
            this.dgdReport.ItemDataBound += new DataGridItemEventHandler(dgdReport_ItemDataBound);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.ibtHistoryback.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHistoryback_Click);
            this.ibtSet.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSet_Click);
            this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 传参提取
        /// <summary>
        /// Copies query or form values into text boxes so later steps and postbacks read them from
        /// the controls instead of the request.
        /// </summary>
        private void GetParameter()   
        {
            string sStartDate = DateTime.Now.ToShortDateString();	
            if (Request.Params["dtStartDate"] != null)
                sStartDate = Request.Params["dtStartDate"].ToString();	
            txtStartDate.Text = sStartDate;

            string sEndDate = DateTime.Now.ToShortDateString();	
            if (Request.Params["dtEndDate"] != null)
                sEndDate = Request.Params["dtEndDate"].ToString();	
            txtEndDate.Text = sEndDate;

            string nProjectID = "-1";
            // A value of "0" is treated the same as no value, and either becomes "-1".
            if (Request.Params["nProjectID"] != null && Request.Params["nProjectID"].ToString() != "0")
                nProjectID = Request.Params["nProjectID"].ToString();
            txtProjectID.Text = nProjectID;

            string nRegionID = "-1";
            if (Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString() != "0")
                nRegionID = Request.Params["nRegionID"].ToString();
            txtRegionID.Text = nRegionID;

            string sBuildingID = "-1";
            if (Request.Params["sBuildingID"] != null && Request.Params["sBuildingID"].ToString() != "0")
                sBuildingID = Request.Params["sBuildingID"].ToString();
            txtBuildingID.Text = sBuildingID;

            // Bank and payment-template IDs have no default and stay empty when absent.
            if (Request.Params["nTakeBankID"] != null)
                txtnTakeBank.Text = Request.Params["nTakeBankID"].ToString();
            if (Request.Params["nPaymentTemplateID"] != null)
                txtnPaymentTemplate.Text = Request.Params["nPaymentTemplateID"].ToString();
        }
        #endregion

        #region 将数据库中取出的数据分组排序后加入Xml中
        private void LoadData()
        {
            // Throws if the session has no nUserID; the same ID names the per-user XML file read
            // later.
            int nUserID = int.Parse(Session["nUserID"].ToString());

            // 获取Xml文件的物理文件
            string sPath = Server.MapPath("../../");

            //通过数据库调用SP将数据载入到Xml文件中
            ReportMng rptMng = new ReportMng();
            // The site-root folder passed here is the same one from which ShowFilterDataFromXml
            // and ibtHistoryback load "<userID>.xml".
            rptMng.WriteBankStatisticReportToXml(txtStartDate.Text, txtEndDate.Text, txtnTakeBank.Text, txtnPaymentTemplate.Text, txtProjectID.Text,
                                                                      txtRegionID.Text, txtBuildingID.Text, nUserID, sPath); 
              
            /* 设置显示信息 */
            if (Request.Params["sName"] != null)
                lblDetail.Text = "项目名称：" + Server.HtmlEncode(Request.Params["sName"].ToString());
            // Each value is HTML-encoded because the label text is rendered as markup, and the
            // &nbsp; entities are replaced with spaces again for the Excel title.
            lblDetail.Text += "&nbsp;&nbsp;统计日期：从" + Server.HtmlEncode(txtStartDate.Text) + "至" + Server.HtmlEncode(txtEndDate.Text);
            if (Request.Params["slblName"] != null)
                lblTitle.Text = Server.HtmlEncode(Request.Params["slblName"].ToString())+"回款统计表";

            
            /* 表头构建（这里，先生成表头控件，绑定筛选按钮，然后再绑定数据，这样可以根据数据调整表头中筛选按钮的显示和隐藏）*/
            DisplayHeadAndField();
              
            // Empty filter arguments mean no filter is changed, but filters already flagged in the
            // XML still apply.
            BindData("", "");
        }
        #endregion

        #region Filter
        /// <summary>
        /// Updates the stored filter for one column when a name is given, then returns the
        /// BankStatistic rows matching every stored filter, with header-typed columns and
        /// HTML-encoded values.
        /// </summary>
        private DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText)
        {            
            int nUserID = int.Parse(Session["nUserID"].ToString());
            // 首先加载物理文件
            XmlDocument objXmlDoc = new XmlDocument();
            string sXmlPath = Server.MapPath("../../" + nUserID.ToString() + ".xml");
            objXmlDoc.Load(sXmlPath);

            string sUrl = "";
            string sLink = "";
            string sFilterPath="";
            if (Request.Params["sHistoryUrl"] != null)
                sUrl = Request.Params["sHistoryUrl"].ToString();
            // Passes the history URL from the request so the back button can be set up against the
            // same XML file.
            new RPTPublicMethod().ShowHistoryback(objXmlDoc, ibtHistoryback, sUrl, sXmlPath);  

            // 处理数据显示
            DataTable dtSource = new DataTable();
            string sXmlFilterPath = "";
            string sXmlPartPath = "";
            if (sFilterName != "")
            {
                sXmlPartPath = "BankStatisticReport/FilterGroup";
                XmlNode xnTemp = objXmlDoc.SelectSingleNode(sXmlPartPath + "/" + sFilterName);
                // The first filter on a column creates its element under FilterGroup with a single
                // unselected FilterValue placeholder and saves it, so the clone steps below always
                // have a FirstChild to copy.
                if (xnTemp == null)
                {
                    xnTemp = objXmlDoc.SelectSingleNode(sXmlPartPath);
                    XmlElement xeNew = objXmlDoc.CreateElement(sFilterName);
                    xnTemp.AppendChild(xeNew);
                    XmlElement xeChild = objXmlDoc.CreateElement("FilterValue");
                    xeNew.AppendChild(xeChild);
                    xeChild.SetAttribute("Text", "");
                    xeChild.SetAttribute("SelectFlag", "0");
                    objXmlDoc.Save(sXmlPath);
                    xnTemp = xnTemp.SelectSingleNode(sFilterName);
                }
                if (xnTemp != null)
                {
                    string[] sChecked = sFilterText.Split(',');
                    // A comma-separated list replaces all values with one selected FilterValue per
                    // item, so "A,B" yields two nodes with SelectFlag 1. "-1" clears back to one
                    // unselected empty node, and an empty string leaves the stored values
                    // unchanged.
                    if (sFilterText != "-1" && sFilterText != "")
                    {
                        XmlNode xnNew = xnTemp.FirstChild.Clone();
                        xnTemp.RemoveAll();
                        for (int i = 0; i < sChecked.Length; i++)
                        {
                            XmlNode xnChild = xnNew.Clone();
                            xnChild.Attributes["SelectFlag"].Value="1";
                            xnChild.Attributes["Text"].Value = sChecked[i].ToString();
                            xnTemp.AppendChild(xnChild);
                        }
                    }
                    else if (sFilterText == "-1")
                    {
                        XmlNode xnNew = xnTemp.FirstChild.Clone();
                        xnTemp.RemoveAll();
                        xnNew.Attributes["SelectFlag"].Value = "0";
                        xnNew.Attributes["Text"].Value = "";
                        xnTemp.AppendChild(xnNew);
                    }
                    objXmlDoc.Save(sXmlPath);
                }
            }

            // 增加过滤条件的并且
            sXmlPartPath = "BankStatisticReport/FilterGroup//FilterValue[@SelectFlag='1']";
            XmlNodeList xmlnodelistFilterNode = objXmlDoc.SelectNodes(sXmlPartPath);

            string sParentName = "";
            // Selected values come back in document order, so values under the same column are
            // adjacent. With X values a and b and Y value c, the loop builds "[(X='a'  or X='b' )
            // and ( Y='c' )]": values within a column are OR-ed, and columns are AND-ed.
            if (xmlnodelistFilterNode != null && xmlnodelistFilterNode.Count > 0)
            {
                IEnumerator iter = xmlnodelistFilterNode.GetEnumerator();
                while (iter.MoveNext())
                {
                    XmlNode xnTemp = (XmlNode)iter.Current;
                    if (sParentName == xnTemp.ParentNode.Name)
                    {
                        sFilterPath = sFilterPath + " or " + xnTemp.ParentNode.Name + "='" + xnTemp.Attributes["Text"].Value + "' ";
                    }
                    else if (sFilterPath == "")
                    {
                        sFilterPath = sFilterPath + "[(" + xnTemp.ParentNode.Name + "='" + xnTemp.Attributes["Text"].Value + "' ";
                    }
                    else
                    {
                        sFilterPath = sFilterPath + ") and ( " + xnTemp.ParentNode.Name + "='" + xnTemp.Attributes["Text"].Value + "' ";
                    }
                    sParentName = xnTemp.ParentNode.Name;
                }
                sFilterPath += ")]";
            }

            // Writes the generated predicate to the debug log at level 3.
            TraceDebug.nWriteLog(3, "报表（各银行回款统计表）", "各银行回款统计表", sFilterPath);

            sXmlFilterPath = "BankStatisticReport/ReportData/BankStatistic" + sFilterPath;
            XmlNodeList xmlNode = objXmlDoc.SelectNodes(sXmlFilterPath);
            // With no matching rows an empty table with no columns is returned, and BindData still
            // passes it on to AddTotalRow.
            if (xmlNode.Count == 0)
                return dtSource;

            //构建表头
            string sXmlMapPath = Server.MapPath("ReportXml/BankStatisticReport.xml");
            string sXmlPath1 = "BankStatisticReport/ReportData/BankStatistic";
            XmlDocument objDoc = new XmlDocument();
            objDoc.Load(sXmlMapPath);
            XmlNode objNode = objDoc.SelectSingleNode(sXmlPath1);
            XmlNode objCellNode = null;
            XmlNode FilterNode = null;
            XmlNode CellNode = null;
            xmlnodelistFilterNode = xmlNode;
            FilterNode = xmlnodelistFilterNode.Item(0);
            int n = 0;
            // Column order and names come from the first matching row; each column is typed
            // decimal only when the template marks it Number, it carries no href and it is not
            // HousePaperCount or HouseGuarantyCount, otherwise it is a string.
            for (; n < FilterNode.ChildNodes.Count; n++)
            {
                CellNode = FilterNode.ChildNodes[n];
                objCellNode = objNode.SelectSingleNode("//*/" + CellNode.Name + "[@FieldType='Number']");
                if (objCellNode != null && objCellNode.Attributes["FieldType"].Value == "Number" && CellNode.Attributes["href"] == null
                    && objCellNode.Name != "HousePaperCount"
                    && objCellNode.Name != "HouseGuarantyCount")
                    dtSource.Columns.Add(CellNode.Name, typeof(decimal));
                else
                    dtSource.Columns.Add(CellNode.Name);
            }
            // Added after the data columns so the index-based fill below never writes into it; the
            // empty default is what the ItemDataBound handler reads for ordinary rows.
            dtSource.Columns.Add("RPTItemIndex").DefaultValue = "";  //加入排序列并初始化

            IEnumerator ienum = xmlNode.GetEnumerator();
            while (ienum.MoveNext())
            {
                DataRow dtRow = dtSource.NewRow();
                FilterNode = (XmlNode)ienum.Current;
                for (n = 0; n < FilterNode.ChildNodes.Count; n++)
                {
                    CellNode = FilterNode.ChildNodes[n];
                    // Cells are filled by position, which assumes every row has its child elements
                    // in the same order as the first row.
                    dtRow[n] = Server.HtmlEncode(CellNode.InnerText);

                    // Cells with a non-empty href become links opened in the parent frame, with
                    // "&sHistoryUrl=true" appended so the target page gets the history flag.
                    if (CellNode.Attributes["href"] != null && (CellNode.Attributes["href"]).ToString() != "")
                    {
                        sLink = CellNode.Attributes["href"].Value + "&sHistoryUrl=true";
                        dtRow[CellNode.Name] = "<a href=\"" + Server.HtmlEncode(sLink) + "\" target=_parent>" + Server.HtmlEncode(CellNode.InnerText) + "</a>";
                    }

                    // "1900-01-01" dates are blanked in these three date columns.
                    if (CellNode.Name == "HousePaperTime" && CellNode.InnerText == "1900-01-01")
                        dtRow[CellNode.Name] = "";
                    if (CellNode.Name == "HouseGuarantyTime" && CellNode.InnerText == "1900-01-01")
                        dtRow[CellNode.Name] = "";
                    if (CellNode.Name == "TakeDate" && CellNode.InnerText == "1900-01-01")
                        dtRow[CellNode.Name] = "";
                }
                dtSource.Rows.Add(dtRow);
                dtSource.AcceptChanges();
            }
            return dtSource;
        }

        /// <summary>
        /// Builds the table for the given filter change and binds it; a filtered call sorts by the
        /// filter column before totals, while the unfiltered call totals on TakeMoney and logs any
        /// failure at level 4 instead of throwing.
        /// </summary>
        public void BindData(string sFilterName, string sFilterText)
        {
            /* 获取自定义字模块 */
            DataTable dtGrid = ShowFilterDataFromXml(sFilterName,sFilterText);		 

            string strXmlPath = Server.MapPath("../ReportDisplay/FieldCustom.xml");
            if (sFilterName != "")
            {
                dtGrid = new RPTPublicMethod().SortTable(dtGrid, sFilterName);
                dtGrid = new RPTPublicMethod().AddTotalRow(dtGrid, sFilterName, this.ID, nGetUserID(), strXmlPath, false);
            }
            else
            {
                try
                {
                    string sFilterString = "TakeMoney";
                    dtGrid = new RPTPublicMethod().AddTotalRow(dtGrid, sFilterString, this.ID, nGetUserID(), strXmlPath, true);
                }
                catch (Exception ex)
                {
                    TraceDebug.nWriteLog(4, "各银行回款统计表", "BindData", ex.Message);
                }
            }

            // Only skips binding on null, so an empty table still binds and clears the grid.
            if (dtGrid != null)
            {
                dgdReport.DataSource = dtGrid;
                dgdReport.DataBind();
            }
        }
	
        #endregion

        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinding with empty arguments exports the rows that match the filters stored in the
            // XML, along with the TakeMoney totals.
            BindData("", "");	 
            string str = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;", " ");
            ExportExcel.exportToExcel(Response, Server, dgdReport, str, "", "", "", "");
        }

        protected void dgdReport_ItemDataBound(object source, DataGridItemEventArgs e)
        {
            // Header, footer and pager items are skipped; only data items are coloured and
            // numbered.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // RPTItemIndex is empty for data rows and, for added summary rows, holds a label
                // containing "小计：" or "总计：", which is shown in the first cell.
                string nIndex = (string)DataBinder.Eval(e.Item.DataItem, "RPTItemIndex");
                #region 实现小计和总计行中的颜色
                try
                {
                    //小计行背景暗金色
                    if (nIndex.IndexOf("小计：") >= 0)
                    {
                        e.Item.Cells[0].Text = nIndex;
                        e.Item.BackColor = Color.DarkGoldenrod;
                    }
                    //总计行背景黄色
                    else if (nIndex.IndexOf("总计：") >= 0)
                    {
                        e.Item.Cells[0].Text = nIndex;
                        e.Item.BackColor = Color.Yellow;
                    }

                    //固定DataGrid列宽,与表头列对齐
                    if (e.Item.ItemIndex == 0)
                    {
                        // The first data row copies the width attribute of each cell in the
                        // header's last row, one per grid column; a header with fewer cells
                        // throws, and the exception is logged.
                        int intRow = tblHead.Rows.Count - 1;

                        for (int intCell = 0; intCell < dgdReport.Columns.Count; intCell++)
                        {
                            e.Item.Cells[intCell].Attributes.Add("width", tblHead.Rows[intRow].Cells[intCell].Attributes["width"]);//DataGrid表格式
                        }

                    }
                }
                catch (Exception ex)
                {
                    TraceDebug.nWriteLog(4, "加载小计和总计行中的颜色", "dgdReport_ItemDataBound", ex.Message);
                }
                #endregion
                #region 增加序号
                try
                {
                    // The running number lives in Session and restarts at 1 on the first item;
                    // summary rows keep their label and do not advance it, so data, data,
                    // subtotal, data are numbered 1, 2, label, 3.
                    if (e.Item.ItemIndex == 0)
                    {
                        Session["Report_ItemIndex"] = 1;
                        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                    }
                    else if (nIndex.IndexOf("小计：") < 0 && nIndex.IndexOf("总计：") < 0)
                    {
                        Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString()) + 1;
                        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    TraceDebug.nWriteLog(4, "增加序号", "dgdReport_ItemDataBound", ex.Message);
                }
                #endregion
            }
        }

        private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Reads the return URL stored in the per-user XML file; when it is empty the click
            // does nothing.
            string sXmlPath = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
            string sUrl = new ReportMng().GetHistoryUrl(sXmlPath);
            if (sUrl != "")
                Response.Write("<script language= javascript>parent.location.href=\"" + sUrl + "\";</script>");
        }

        private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Swaps the data area for the custom-field editor, which is given the same template
            // file and XPath used for the header.
            DivSaleData.Visible = false;
            MyUCCustomField.Visible = true;
            string strFieldPath = Server.MapPath("ReportXml/BankStatisticReport.xml");//	获取字段的XML文件名和绝对位置
            string strXPath = "BankStatisticReport/ReportData/BankStatistic";		//  xml文件中用于获取节点的路径
            ((CALDETEC.Web.StatisticReport.ReportDisplay.UCCustomField)MyUCCustomField).CustomField(nGetUserID(), strFieldPath,strXPath);
        }

        public void DisplayHeadAndField()
        {
            string sXmlPath = Server.MapPath("../../");                   //  获取Xml文件的物理文件
            string sXpath = "BankStatisticReport/ReportData/BankStatistic/";       //  xml文件中的对应表名
            string sFieldPath = "StatisticReport/SalesReport/ReportXml/BankStatisticReport.xml";     //  表格的xml文件的物理文件，为获得字段的中文名称和数据类型使用
            string sPath = "BankStatisticReport/ReportData/BankStatistic";  //  表格的表名，为获得字段的中文名称和数据类型使用

            // Builds header rows and grid columns from the per-user file and the field template
            // under the site root, where the template supplies display names and data types.
            sSortTable = new RPTPublicMethod().sDisplayHeadAndFieldFromXml(dgdReport, tblHead, nGetUserID(), sXmlPath, this.ID, sXpath, this.Page, sFieldPath, sPath);

            // Drops the last character of the returned string, if there is one.
            if (sSortTable.Length >= 1)
                sSortTable = sSortTable.Remove(sSortTable.Length - 1, 1);

            // A header with more than one row gets the shorter scroll area of 290 instead of 310.
            if (tblHead.Rows.Count > 1)
                Div2.Style.Add("height", "290");
            else
                Div2.Style.Add("height", "310");
        }
    }
}
