/*
 * Shows a per-user detail report of house-back records in a data grid. On the first request, query
 * parameters fill hidden text boxes, ReportMng writes the report data into a per-user XML file two
 * folders up, RPTPublicMethod lays out the header table and grid columns, and BindData fills the
 * grid. ShowFilterDataFromXml saves the chosen filter values into that per-user XML and builds an
 * XPath predicate from every selected value. It then turns the matching HouseBack nodes into a
 * DataTable whose numeric columns are typed from the report template. dgdReport_ItemDataBound
 * colours subtotal and total rows, numbers detail rows through a session counter and copies header
 * widths.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
    using CALDETEC.BusinessRules;
    using CALDETEC.Common.Debug;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml;

    public class ReportHouseBackDetail_Data : PageBase
    {
        protected HtmlGenericControl Div2;
        public HtmlGenericControl DivSaleData;
        protected UserControl MyUCCustomField;
        protected ImageButton ibtConcertToExcel;
        protected ImageButton ibtHistoryback;
        protected ImageButton ibtSet;
        protected Label lblDetail;
        protected Label lblTitle;
        protected DataGrid dgdReport;
        /// <summary>
        /// Holds the string returned by sDisplayHeadAndFieldFromXml, minus its last character.
        /// </summary>
        public string sSortTable;
        /// <summary>
        /// The ID boxes hold the request value, or "-1" when the parameter is missing or "0";
        /// LoadData passes them on to ReportMng.
        /// </summary>
        protected TextBox txtBuildingID;
        protected TextBox txtEndDate;
        protected TextBox txtLocation;
        protected TextBox txtProjectID;
        protected TextBox txtRegionID;
        protected TextBox txtStartDate;
        protected TextBox txtStatPoint;
        protected Table tblHead;

        /// <summary>
        /// Saves the filter choice into the per-user XML, then returns the matching HouseBack
        /// records as a table; ibtHistoryback is also set up here from the same document.
        /// </summary>
        private DataTable ShowFilterDataFromXml(string sFilterName, string sFilterText)
        {
            // Session "nUserID" must be present and numeric, or int.Parse throws; it names the
            // per-user file "<id>.xml".
            int num = int.Parse(base.Session["nUserID"].ToString());
            XmlDocument document = new XmlDocument();
            string filename = base.Server.MapPath("../../" + num.ToString() + ".xml");
            document.Load(filename);
            string strNewUrl = "";
            string historyUrl = "";
            if (base.Request.Params["sHistoryUrl"] != null)
            {
                strNewUrl = base.Request.Params["sHistoryUrl"].ToString();
            }
            new RPTPublicMethod().ShowHistoryback(document, this.ibtHistoryback, strNewUrl, filename);
            DataTable table = new DataTable();
            string str3 = "";
            string xpath = "";
            // An empty filter name leaves the stored filters untouched and only reads the current
            // selection.
            if (sFilterName != "")
            {
                xpath = "HouseBackDetailReport/FilterGroup";
                XmlNode node = document.SelectSingleNode(xpath + "/" + sFilterName);
                // A filter group seen for the first time is created with one unselected empty
                // FilterValue, saved, and then looked up again. This assumes FilterGroup itself
                // already exists.
                if (node == null)
                {
                    node = document.SelectSingleNode(xpath);
                    XmlElement newChild = document.CreateElement(sFilterName);
                    node.AppendChild(newChild);
                    XmlElement element2 = document.CreateElement("FilterValue");
                    newChild.AppendChild(element2);
                    element2.SetAttribute("Text", "");
                    element2.SetAttribute("SelectFlag", "0");
                    document.Save(filename);
                    node = node.SelectSingleNode(sFilterName);
                }
                if (node != null)
                {
                    // For example, "A,B" replaces the group's values with two clones, Text "A" and
                    // "B", both with SelectFlag "1".
                    string[] strArray = sFilterText.Split(new char[] { ',' });
                    if ((sFilterText != "-1") && (sFilterText != ""))
                    {
                        // The first child is cloned before RemoveAll so its attributes survive as
                        // a template; the group must already have at least one FilterValue.
                        XmlNode newNode = node.FirstChild.Clone();
                        node.RemoveAll();
                        for (int k = 0; k < strArray.Length; k++)
                        {
                            XmlNode node3 = newNode.Clone();
                            node3.Attributes["SelectFlag"].Value = "1";
                            node3.Attributes["Text"].Value = strArray[k].ToString();
                            node.AppendChild(node3);
                        }
                    }
                    else if (sFilterText == "-1")
                    {
                        XmlNode node4 = node.FirstChild.Clone();
                        node.RemoveAll();
                        node4.Attributes["SelectFlag"].Value = "0";
                        node4.Attributes["Text"].Value = "";
                        node.AppendChild(node4);
                    }
                    document.Save(filename);
                }
            }
            // The // step finds selected values under any filter group.
            xpath = "HouseBackDetailReport/FilterGroup//FilterValue[@SelectFlag='1']";
            XmlNodeList list2 = document.SelectNodes(xpath);
            string str4 = "";
            if ((list2 != null) && (list2.Count > 0))
            {
                // Values of the same group are joined with "or" and groups with "and". For
                // example, Building A, Building B and Project P give "[(Building='A'  or
                // Building='B' ) and ( Project='P' )]". This works because siblings of one group
                // come in a row in document order.
                foreach (XmlNode node2 in list2)
                {
                    if (str4 == node2.ParentNode.Name)
                    {
                        str3 = str3 + " or " + node2.ParentNode.Name + "='" + node2.Attributes["Text"].Value + "' ";
                    }
                    else if (str3 == "")
                    {
                        str3 = str3 + "[(" + node2.ParentNode.Name + "='" + node2.Attributes["Text"].Value + "' ";
                    }
                    else
                    {
                        str3 = str3 + ") and ( " + node2.ParentNode.Name + "='" + node2.Attributes["Text"].Value + "' ";
                    }
                    str4 = node2.ParentNode.Name;
                }
                str3 = str3 + ")]";
            }
            TraceDebug.nWriteLog(3, "报表（退房明细界面）", "退房明细", str3);
            xpath = "HouseBackDetailReport/ReportData/HouseBack" + str3;
            XmlNodeList list3 = document.SelectNodes(xpath);
            // With no match the table is returned with no columns at all.
            if (list3.Count == 0)
            {
                return table;
            }
            string path = base.Server.MapPath("ReportXml/HouseBackDetailReport.xml");
            string str6 = "HouseBackDetailReport/ReportData/HouseBack";
            XmlDocument document2 = new XmlDocument();
            document2.Load(path);
            XmlNode node5 = document2.SelectSingleNode(str6);
            XmlNode node6 = null;
            // Columns come from the first matching record, and rows are later filled by position,
            // so every record is expected to have the same children in the same order.
            XmlNode node7 = list3.Item(0);
            for (int i = 0; i < node7.ChildNodes.Count; i++)
            {
                XmlNode node8 = node7.ChildNodes[i];
                // The leading // makes the search start at the template's document root, not only
                // under node5.
                node6 = node5.SelectSingleNode("//*/" + node8.Name + "[@FieldType='Number']");
                // A field carrying href stays a string column because its cell later holds an HTML
                // link.
                if (((node6 != null) && (node6.Attributes["FieldType"].Value == "Number")) && (node8.Attributes["href"] == null))
                {
                    table.Columns.Add(node8.Name, typeof(decimal));
                    continue;
                }
                table.Columns.Add(node8.Name);
            }
            // The default of "" keeps RPTItemIndex from being DBNull, so the string cast in
            // dgdReport_ItemDataBound does not fail for ordinary rows.
            table.Columns.Add("RPTItemIndex").DefaultValue = "";
            foreach (XmlNode node9 in list3)
            {
                DataRow row = table.NewRow();
                node7 = node9;
                for (int j = 0; j < node7.ChildNodes.Count; j++)
                {
                    XmlNode node10 = node7.ChildNodes[j];
                    // The value is first set by position; a field with href is then overwritten by
                    // name with an encoded link that opens in the parent frame.
                    row[j] = node10.InnerText;
                    if ((node10.Attributes["href"] != null) && (node10.Attributes["href"].ToString() != ""))
                    {
                        // "&sHistoryUrl=true" is appended so the target page shows its back
                        // button; see the check on sHistoryUrl above.
                        historyUrl = node10.Attributes["href"].Value + "&sHistoryUrl=true";
                        row[node10.Name] = "<a href='" + System.Web.HttpUtility.HtmlAttributeEncode(historyUrl) + "' target=_parent>" + System.Web.HttpUtility.HtmlEncode(node10.InnerText) + "</a>";
                    }
                }
                table.Rows.Add(row);
                table.AcceptChanges();
            }
            return table;
        }

        /// <summary>
        /// Loads the filtered table, then adds totals. With a filter name it first sorts by that
        /// field and then totals on it; otherwise it totals on HappenDateTime and passes true as
        /// the last argument.
        /// </summary>
        public void BindData(string sFilterName, string sFilterText)
        {
            DataTable changeData = this.ShowFilterDataFromXml(sFilterName, sFilterText);
            string fieldCustomXmlPath = base.Server.MapPath("../ReportDisplay/FieldCustom.xml");
            if (sFilterName != "")
            {
                changeData = new RPTPublicMethod().SortTable(changeData, sFilterName);
                changeData = new RPTPublicMethod().AddTotalRow(changeData, sFilterName, this.Page.ID, this.nGetUserID(), fieldCustomXmlPath, false);
            }
            else
            {
                // Failures while adding totals are only logged, and the grid is still bound with
                // whatever changeData holds.
                try
                {
                    sFilterName = "HappenDateTime";
                    changeData = new RPTPublicMethod().AddTotalRow(changeData, sFilterName, this.Page.ID, this.nGetUserID(), fieldCustomXmlPath, true);
                }
                catch (Exception exception)
                {
                    TraceDebug.nWriteLog(4, "收款明细分析表", "BindData", exception.Message);
                }
            }
            // A null result leaves the grid with its previous data.
            if (changeData != null)
            {
                this.dgdReport.DataSource = changeData;
                this.dgdReport.DataBind();
            }
        }

        /// <summary>
        /// Runs for each grid row, for data and alternating items only.
        /// </summary>
        protected void dgdReport_ItemDataBound(object source, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // Relies on RPTItemIndex being a string, which the column default ensures for
                // ordinary rows.
                string str = (string) DataBinder.Eval(e.Item.DataItem, "RPTItemIndex");
                try
                {
                    // Rows whose RPTItemIndex contains the subtotal or total label show that label
                    // in the first cell and get a highlight colour.
                    if (str.IndexOf("小计：") >= 0)
                    {
                        e.Item.Cells[0].Text = str;
                        e.Item.BackColor = Color.DarkGoldenrod;
                    }
                    else if (str.IndexOf("总计：") >= 0)
                    {
                        e.Item.Cells[0].Text = str;
                        e.Item.BackColor = Color.Yellow;
                    }
                    // On the first data item, each cell copies its width attribute from the last
                    // row of tblHead. A column count larger than that header row throws, and the
                    // exception is only logged.
                    if (e.Item.ItemIndex == 0)
                    {
                        int num2 = this.tblHead.Rows.Count - 1;
                        for (int i = 0; i < this.dgdReport.Columns.Count; i++)
                        {
                            e.Item.Cells[i].Attributes.Add("width", this.tblHead.Rows[num2].Cells[i].Attributes["width"]);
                        }
                    }
                }
                catch (Exception exception)
                {
                    TraceDebug.nWriteLog(4, "加载小计和总计行中的颜色", "dgdReport_ItemDataBound", exception.Message);
                }
                try
                {
                    // The row number lives in session "Report_ItemIndex". It restarts at 1 on item
                    // 0 and goes up only for rows that are not subtotal or total rows, so
                    // numbering starts again on every bind.
                    if (e.Item.ItemIndex == 0)
                    {
                        base.Session["Report_ItemIndex"] = 1;
                        e.Item.Cells[0].Text = base.Session["Report_ItemIndex"].ToString();
                    }
                    else if ((str.IndexOf("小计：") < 0) && (str.IndexOf("总计：") < 0))
                    {
                        base.Session["Report_ItemIndex"] = int.Parse(base.Session["Report_ItemIndex"].ToString()) + 1;
                        e.Item.Cells[0].Text = base.Session["Report_ItemIndex"].ToString();
                    }
                }
                catch (Exception exception2)
                {
                    TraceDebug.nWriteLog(4, "增加序号", "dgdReport_ItemDataBound", exception2.Message);
                }
            }
        }

        /// <summary>
        /// Dates default to today's short date string and the stat point defaults to "5"; a "0" in
        /// any of the ID or stat-point parameters counts as missing.
        /// </summary>
        private void GetParameter()
        {
            string shortDateString = DateTime.Now.ToShortDateString();
            if (base.Request.Params["dtStartDate"] != null)
            {
                shortDateString = base.Request.Params["dtStartDate"].ToString();
            }
            this.txtStartDate.Text = shortDateString;
            string str2 = DateTime.Now.ToShortDateString();
            if (base.Request.Params["dtEndDate"] != null)
            {
                str2 = base.Request.Params["dtEndDate"].ToString();
            }
            this.txtEndDate.Text = str2;
            string str3 = "-1";
            if ((base.Request.Params["nProjectID"] != null) && (base.Request.Params["nProjectID"].ToString() != "0"))
            {
                str3 = base.Request.Params["nProjectID"].ToString();
            }
            this.txtProjectID.Text = str3;
            string str4 = "-1";
            if ((base.Request.Params["nRegionID"] != null) && (base.Request.Params["nRegionID"].ToString() != "0"))
            {
                str4 = base.Request.Params["nRegionID"].ToString();
            }
            this.txtRegionID.Text = str4;
            string str5 = "-1";
            if ((base.Request.Params["sBuildingID"] != null) && (base.Request.Params["sBuildingID"].ToString() != "0"))
            {
                str5 = base.Request.Params["sBuildingID"].ToString();
            }
            this.txtBuildingID.Text = str5;
            string str6 = "5";
            if ((base.Request.Params["sStatPoint"] != null) && (base.Request.Params["sStatPoint"].ToString() != "0"))
            {
                str6 = base.Request.Params["sStatPoint"].ToString();
            }
            this.txtStatPoint.Text = str6;
        }

        /// <summary>
        /// Rebinds without a filter so the export uses the full data set. "&amp;nbsp;" in the
        /// detail label is turned into spaces for the Excel title.
        /// </summary>
        private void ibtConcertToExcel_Click(object sender, ImageClickEventArgs e)
        {
            this.BindData("", "");
            string excelTitle = this.lblTitle.Text + "  " + this.lblDetail.Text.Replace("&nbsp;", " ");
            ExportExcel.exportToExcel(this.Response, this.Server, this.dgdReport, excelTitle, "", "", "", "");
        }

        /// <summary>
        /// Reads the back URL from the per-user XML and, if it is not empty, writes a script that
        /// sends the parent frame there.
        /// </summary>
        private void ibtHistoryback_Click(object sender, ImageClickEventArgs e)
        {
            string filename = base.Server.MapPath("../../" + this.nGetUserID().ToString() + ".xml");
            string strHistoryUrl = new ReportMng().GetHistoryUrl(filename);
            if (strHistoryUrl != "")
            {
                this.Response.Write("<script language= javascript>parent.location.href=\"" + strHistoryUrl + "\";</script>");
            }
        }

        /// <summary>
        /// Swaps the grid area for the custom-field control, pointing it at the report template and
        /// its HouseBack node.
        /// </summary>
        private void ibtSet_Click(object sender, ImageClickEventArgs e)
        {
            this.DivSaleData.Visible = false;
            this.MyUCCustomField.Visible = true;
            string xmlPath = base.Server.MapPath("ReportXml/HouseBackDetailReport.xml");
            string xPath = "HouseBackDetailReport/ReportData/HouseBack";
            ((ReportDisplay.UCCustomField) this.MyUCCustomField).CustomField(this.nGetUserID(), xmlPath, xPath);
        }

        private void InitializeComponent()
        {
            this.ibtHistoryback.Click += new ImageClickEventHandler(this.ibtHistoryback_Click);
            this.ibtSet.Click += new ImageClickEventHandler(this.ibtSet_Click);
            this.ibtConcertToExcel.Click += new ImageClickEventHandler(this.ibtConcertToExcel_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Handlers are wired before the base init, and the page ID is set after CALDETEC_PageInit;
        /// RPTPublicMethod uses that ID as a key for totals and layout.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
            base.CALDETEC_PageInit(this);
            this.Page.ID = "ReportHouseBackDetail_Data";
            this.dgdReport.ItemDataBound += new DataGridItemEventHandler(this.dgdReport_ItemDataBound);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // The first request builds the data. A postback only rebuilds the header and columns,
            // and data is rebound only by handlers such as the Excel export.
            if (!base.IsPostBack)
            {
                this.ibtHistoryback.Visible = false;
                this.GetParameter();
                this.LoadData();
                this.MyUCCustomField.Visible = false;
            }
            else
            {
                this.DisplayHeadAndField();
            }
        }

        /// <summary>
        /// Builds the header table and grid columns from the per-user settings and the report
        /// template, and keeps the returned sort string.
        /// </summary>
        public void DisplayHeadAndField()
        {
            string xmlPath = base.Server.MapPath("../../");
            string instanceName = "HouseBackDetailReport/ReportData/HouseBack/";
            string sReportXml = "StatisticReport/SalesReport/ReportXml/HouseBackDetailReport.xml";
            string strXML = "HouseBackDetailReport/ReportData/HouseBack";
            this.sSortTable = new RPTPublicMethod().sDisplayHeadAndFieldFromXml(this.dgdReport, this.tblHead, this.nGetUserID(), xmlPath, this.Page.ID, instanceName, this.Page, sReportXml, strXML);
            // Drops the last character only when the string is not empty, so Remove never gets a
            // negative index.
            if (this.sSortTable.Length >= 1)
            {
                this.sSortTable = this.sSortTable.Remove(this.sSortTable.Length - 1, 1);
            }
            // More than one header row reduces the grid area's height from 310 to 290.
            if (this.tblHead.Rows.Count > 1)
            {
                this.Div2.Style.Add("height", "290");
            }
            else
            {
                this.Div2.Style.Add("height", "310");
            }
        }

        /// <summary>
        /// Convert.ToDateTime parses the boxes with the current culture, and a value it cannot
        /// parse throws.
        /// </summary>
        private void LoadData()
        {
            DateTime parseDateTime = Convert.ToDateTime(this.txtStartDate.Text);
            DateTime time2 = Convert.ToDateTime(this.txtEndDate.Text);
            int userID = int.Parse(base.Session["nUserID"].ToString());
            string path = base.Server.MapPath("../../");
            string statPoint = this.txtStatPoint.Text;
            // The report XML must be written before BindData, because ShowFilterDataFromXml loads
            // that same per-user file.
            new ReportMng().WriteHouseBackDetailToXml(parseDateTime, time2, this.txtProjectID.Text, this.txtRegionID.Text, this.txtBuildingID.Text, userID, path, statPoint);
            if (base.Request.Params["sName"] != null)
            {
                // The project name is HTML-encoded before it goes into the label; the date range
                // is always appended after it.
                this.lblDetail.Text = "项目名称：" + HttpUtility.HtmlEncode(base.Request.Params["sName"].ToString());
            }
            this.lblDetail.Text = this.lblDetail.Text + "&nbsp;&nbsp;统计日期：从" + parseDateTime.ToShortDateString() + "至" + time2.ToShortDateString();
            this.DisplayHeadAndField();
            this.BindData("", "");
        }
    }
}
