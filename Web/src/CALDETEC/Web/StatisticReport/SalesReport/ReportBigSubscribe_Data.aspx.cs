/*
 * Builds a per-user "big subscribe" detail report. On the first request it copies the date range
 * and the project, region and building parameters into hidden text boxes, has ReportMng write the
 * matching records to "<nUserID>.xml" under the site root, and then renders a header table and a
 * DataGrid from that file. Active filters are kept in that file's FilterGroup node, so every later
 * read of the file honours them. Postbacks only rebuild the header and columns; the grid data is
 * read again only when BindData is called, as the Excel export does. Row numbers during binding
 * are counted in session state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using System.Xml;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
    /// <summary>
    /// ReportBigSubscribe_Data 的摘要说明。
    /// </summary>
    public class ReportBigSubscribe_Data : PageBase
    {
        protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
        protected System.Web.UI.WebControls.Label lbltable;
        /// <summary>
        /// GetParameter fills these text boxes and LoadData reads them back in the same request, so
        /// they carry the query parameters between the two methods.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtBuildingID;
        protected System.Web.UI.WebControls.TextBox txtProjectID;
        protected System.Web.UI.WebControls.TextBox txtRegionID;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
        protected System.Web.UI.WebControls.DataGrid dgdReport;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Label lblDetail;
        protected System.Web.UI.WebControls.TextBox txtLocation;
        protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
        protected System.Web.UI.WebControls.ImageButton ibtSet;
        protected System.Web.UI.WebControls.Table tblHead;
        protected System.Web.UI.UserControl MyUCCustomField;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        /// <summary>
        /// Set on every load by DisplayHeadAndField: the string returned by
        /// sDisplayHeadAndFieldFromXml without its last character.
        /// </summary>
        public string sSortTable;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Only the first request writes the data file and binds the grid. A postback just
            // rebuilds the header table and grid columns before the click handlers run.
            if (!this.IsPostBack)
            {
                this.ibtHistoryback.Visible = false;
                // Must run before LoadData, which parses the text boxes that this call fills.
                GetParameter();
                this.LoadData();
                // The custom-field control stays hidden until ibtSet_Click shows it.
                MyUCCustomField.Visible = false;
            }
            else
            {
                this.DisplayHeadAndField();
            }
        }
        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            // Page.ID is set here because AddTotalRow and sDisplayHeadAndFieldFromXml use it as
            // this report's key.
            base.CALDETEC_PageInit(this);
            this.Page.ID = "ReportBigSubscribe_Data";
            // Attaches the handler that numbers rows and colours subtotal and total rows during
            // DataBind.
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
        /// <summary>
        /// 获取参数
        /// </summary>
        private void GetParameter()
        {
            // Both dates default to today's short date string. LoadData parses them back with
            // DateTime.Parse, so a dtStartDate or dtEndDate in an unparseable format makes that
            // call throw.
            string sStartDate = DateTime.Now.ToShortDateString();
            if (Request.Params["dtStartDate"] != null)
                sStartDate = Request.Params["dtStartDate"].ToString();
            this.txtStartDate.Text = sStartDate;
            string sEndDate = DateTime.Now.ToShortDateString();
            if (Request.Params["dtEndDate"] != null)
                sEndDate = Request.Params["dtEndDate"].ToString();
            this.txtEndDate.Text = sEndDate;
            // A missing or "0" id becomes "-1". For example, nProjectID=0 gives "-1" and
            // nProjectID=12 gives "12". Region and building ids follow the same rule.
            string nProjectID = "-1";
            if (Request.Params["nProjectID"] != null && Request.Params["nProjectID"].ToString() != "0")
                nProjectID = Request.Params["nProjectID"].ToString();
            this.txtProjectID.Text = nProjectID;
            string nRegionID = "-1";
            if (Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString() != "0")
                nRegionID = Request.Params["nRegionID"].ToString();
            this.txtRegionID.Text = nRegionID;
            string sBuildingIDs = "-1";
            if (Request.Params["sBuildingID"] != null && Request.Params["sBuildingID"].ToString() != "0")
                sBuildingIDs = Request.Params["sBuildingID"].ToString();
            this.txtBuildingID.Text = sBuildingIDs;

        }
        /// <summary>
        /// 读取数据并加载到Web Page中
        /// </summary>
        private void LoadData()
        {
            //获取查询参数以及查询出所有数据的一个结果集
            DateTime dtStartDate = DateTime.Parse(this.txtStartDate.Text);
            DateTime dtEndDate = DateTime.Parse(this.txtEndDate.Text);
            // Requires nUserID in the session. The same id names the XML file that the other
            // methods read.
            int nUserID = int.Parse(Session["nUserID"].ToString());
            // The site root two levels up. ShowFilterDataFromXml and ibtHistoryback_Click load
            // "<nUserID>.xml" from this same folder.
            string sPathRoot = Server.MapPath(@"../../");

            ReportMng objReportMng = new ReportMng();
            objReportMng.WriteBigSubscribeItemToXml(dtStartDate, dtEndDate, this.txtProjectID.Text, this.txtRegionID.Text,
                this.txtBuildingID.Text, nUserID, sPathRoot);


            if (Request.Params["sName"] != null)
            {
                // The label's Text is rendered as markup, so the name is HTML-encoded here and the
                // date part below is separated with &nbsp;.
                this.lblDetail.Text = "项目名称：" + HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
            }
            this.lblDetail.Text = this.lblDetail.Text + "&nbsp;&nbsp;统计日期：从" + dtStartDate.ToShortDateString() + "至" + dtEndDate.ToShortDateString();
            // The header and grid columns must exist before BindData binds rows to them.
            this.DisplayHeadAndField();
            //从xml获取数据，绘制datagrid
            this.BindData("", "");
        }
        /// <summary>
        /// 删选数据
        /// </summary>
        /// <param name="sFilterName">字段名</param>
        /// <param name="sFilterText">字段值</param>
        /// <returns></returns>
        private DataTable ShowFilterDataFromXml(string sFilterName, string sFilterText)
        {
            int nUserID = int.Parse(Session["nUserID"].ToString());
            XmlDocument objXmlDocument = new XmlDocument();
            string mapPath = this.Server.MapPath(@"../../" + nUserID.ToString() + ".xml");
            // Throws if the per-user file has not been written yet.
            objXmlDocument.Load(mapPath);
            //历史URL
            string sHistoryUrl = "";
            if (this.Request.Params["sHistoryUrl"] != null) sHistoryUrl = this.Request.Params["sHistoryUrl"].ToString();
            RPTPublicMethod Xml = new RPTPublicMethod();
            // Passes the loaded document, the back button and sHistoryUrl to
            // RPTPublicMethod.ShowHistoryback.
            Xml.ShowHistoryback(objXmlDocument, ibtHistoryback, sHistoryUrl, mapPath);
            DataTable dtTemp = new DataTable();
            string xPath0 = "";
            string xPath = "";
            //选择过滤类型节点
            if (sFilterName != "")
            {
                xPath = "BigSubscribeDetailReport/FilterGroup";
                // Each filter field has its own element under FilterGroup, named after the field.
                XmlNode xnFilterNode = objXmlDocument.SelectSingleNode(xPath + "/" + sFilterName);
                if (xnFilterNode == null)
                {
                    // If that element is missing, it is created with one unselected, empty
                    // FilterValue and saved. That child is the template cloned below, so
                    // FirstChild is never null afterwards.
                    xnFilterNode = objXmlDocument.SelectSingleNode(xPath);
                    XmlElement xeFilterNode = objXmlDocument.CreateElement(sFilterName);
                    xnFilterNode.AppendChild(xeFilterNode);
                    XmlElement xeFilterValue = objXmlDocument.CreateElement("FilterValue");
                    xeFilterNode.AppendChild(xeFilterValue);
                    xeFilterValue.SetAttribute("Text", "");
                    xeFilterValue.SetAttribute("SelectFlag", "0");
                    objXmlDocument.Save(mapPath);
                    xnFilterNode = xnFilterNode.SelectSingleNode(sFilterName);
                }
                if (xnFilterNode != null)
                {
                    //过滤类型节点合法
                    string[] sArrayFilterValue = sFilterText.Split(',');
                    if ((sFilterText != "-1") && (sFilterText != ""))
                    {
                        XmlNode xnCopyNode = xnFilterNode.FirstChild.Clone(); //复制第一个节点
                        xnFilterNode.RemoveAll();
                        for (int i = 0; i < sArrayFilterValue.Length; i++)
                        {
                            XmlNode xnNoe = xnCopyNode.Clone();
                            xnNoe.Attributes["SelectFlag"].Value = "1";
                            xnNoe.Attributes["Text"].Value = sArrayFilterValue[i].ToString();
                            xnFilterNode.AppendChild(xnNoe);
                        }
                    }
                    else if (sFilterText == "-1")
                    {
                        XmlNode xnCopyNode = xnFilterNode.FirstChild.Clone(); //复制第一个节点
                        xnFilterNode.RemoveAll();
                        xnCopyNode.Attributes["SelectFlag"].Value = "0";
                        xnCopyNode.Attributes["Text"].Value = "";
                        xnFilterNode.AppendChild(xnCopyNode);
                    }
                    objXmlDocument.Save(mapPath);
                }
            }

            //选择Xpath
            xPath = "BigSubscribeDetailReport/FilterGroup//FilterValue[@SelectFlag='1']";
            XmlNodeList xnList = objXmlDocument.SelectNodes(xPath);
            string xOldPath = "";
            //循环过滤节点
            if ((xnList != null) && (xnList.Count > 0))
            {
                // Values under the same filter element are joined with "or", and different
                // elements with "and". For example, Region A, Region B and Project P build
                // "[(Region='A' " then " or Region='B' " then ") and ( Project='P' ", and closing
                // gives "[(Region='A' or Region='B' ) and ( Project='P' )]".
                foreach (XmlNode xn in xnList)
                {
                    if (xOldPath == xn.ParentNode.Name)
                    {
                        xPath0 = xPath0 + " or " + xn.ParentNode.Name + "='" + xn.Attributes["Text"].Value + "' ";
                    }
                    else if (xPath0 == "")
                    {
                        xPath0 = xPath0 + "[(" + xn.ParentNode.Name + "='" + xn.Attributes["Text"].Value + "' ";
                    }
                    else
                    {
                        xPath0 = xPath0 + ") and ( " + xn.ParentNode.Name + "='" + xn.Attributes["Text"].Value + "' ";
                    }
                    xOldPath = xn.ParentNode.Name;
                }
                // The predicate stays empty when no value is selected, so every BigSubscribe
                // record is returned.
                xPath0 += ")]";
            }
            TraceDebug.nWriteLog(LogType.SystemCall, "报表（大定明细分析表）", "大定明细分析表", xPath0);
            xPath = "BigSubscribeDetailReport/ReportData/BigSubscribe" + xPath0;

            XmlNodeList xnlist = objXmlDocument.SelectNodes(xPath);
            // With no matching records the method returns a table that has no columns.
            if (xnlist.Count == 0) return dtTemp;

            //增加链接处理
            //这样性能要好，针对优化表头类型处理
            string xmlpath = Server.MapPath("ReportXml/BigSubcribeReport.xml");
            string sXpath = @"BigSubscribeDetailReport/ReportData/BigSubscribe";
            XmlDocument objXmlDoc = new XmlDocument();
            objXmlDoc.Load(xmlpath);
            XmlNode objHeadNode = objXmlDoc.SelectSingleNode(sXpath);
            XmlNode objSearchNode = null;

            //初始化列。第一行的字段数
            XmlNode xnFirst = xnlist.Item(0);//第一条记录
            // The column schema comes from the first record only. Later rows are filled by
            // position, so every record must list its fields in the same order and number.
            for (int i = 0; i < xnFirst.ChildNodes.Count; i++)//列
            {
                XmlNode xn = xnFirst.ChildNodes[i];//节点

                // The path starts with "//", so it searches the whole template document for a
                // numeric definition of this field name.
                objSearchNode = objHeadNode.SelectSingleNode("//*/" + xn.Name + "[@FieldType='Number']");

                //是数字格式
                if (objSearchNode != null && objSearchNode.Attributes["FieldType"].Value == "Number" && xn.Attributes["href"] == null)
                    dtTemp.Columns.Add(xn.Name, typeof(Decimal));
                else
                    dtTemp.Columns.Add(xn.Name);
            }
            //增加一列序号
            dtTemp.Columns.Add("RPTItemIndex").DefaultValue = "";


            //初始化行
            foreach (XmlNode xn in xnlist)//行
            {
                DataRow dr = dtTemp.NewRow();
                for (int i = 0; i < xn.ChildNodes.Count; i++)//列
                {
                    XmlNode xnComun = xn.ChildNodes[i];//节点
                    dr[i] = xnComun.InnerText;
                    if (xnComun.Attributes["href"] != null && xnComun.Attributes["href"].ToString() != "")
                    {
                        // The link target gets "&sHistoryUrl=true", the same parameter this method
                        // reads for the back button.
                        xPath = xnComun.Attributes["href"].Value + "&sHistoryUrl=true";
                        // The text is first copied as-is and then replaced with an encoded anchor
                        // when the field has an href. Such a column is then a string column.
                        dr[xnComun.Name] = "<a href='" + HttpUtility.HtmlAttributeEncode(xPath) + "' target=_parent>" + HttpUtility.HtmlEncode(xnComun.InnerText) + "</a>";
                    }
                }
                dtTemp.Rows.Add(dr);
                dtTemp.AcceptChanges();
            }
            return dtTemp;
        }
        /// <summary>
        /// 根据过滤项和值得分类绘制datagrid
        /// </summary>
        /// <param name="sFilterName">查询条件名称即物业公司等</param>
        /// <param name="sFilterText">根据sFilterName得查询具体值</param>
        public void BindData(string sFilterName, string sFilterText)
        {
            DataTable dttemp = this.ShowFilterDataFromXml(sFilterName, sFilterText);
            string sFullFileName = Server.MapPath(@"../ReportDisplay/FieldCustom.xml");
            if (sFilterName != "")
            {
                // With a filter, rows are sorted by the filter field and totals are added with the
                // last argument false.
                dttemp = new RPTPublicMethod().SortTable(dttemp, sFilterName);//排序
                dttemp = new RPTPublicMethod().AddTotalRow(dttemp, sFilterName, this.Page.ID, nGetUserID(), sFullFileName, false);
            }
            else
            {
                try
                {
                    // Without a filter, totals are added for "Date" with the last argument true.
                    // This reassignment does not change the caller's argument.
                    sFilterName = "Date";
                    dttemp = new RPTPublicMethod().AddTotalRow(dttemp, sFilterName, this.Page.ID, nGetUserID(), sFullFileName, true);
                }
                catch (Exception ex) { TraceDebug.nWriteLog(LogType.SystemException, "大定明细分析表", "BindData", ex.Message); }
            }
            if (dttemp != null)
            {
                this.dgdReport.DataSource = dttemp;
                this.dgdReport.DataBind();
            }
        }
        /// <summary>
        /// 输出信息到excel
        /// </summary>
        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Postbacks do not rebind the grid, so the data is read again from the per-user file,
            // with its current filters, before export.
            this.BindData("", "");
            // The &nbsp; separators in the label become plain spaces for the export title.
            string sTitle = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;", " ");
            //调用模块导出方法
            ExportExcel.exportToExcel(Response, Server, dgdReport, sTitle, "", "", "", "");
        }

        /// <summary>
        /// 对DataGrid实体进行小计总计和序号的处理
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void dgdReport_ItemDataBound(object source, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and separator items are skipped. Only data rows are coloured and
            // numbered.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                //小计和总计行加颜色
                string str = (string)DataBinder.Eval(e.Item.DataItem, "RPTItemIndex");
                try
                {
                    if (str.IndexOf("小计：") >= 0)
                    {
                        e.Item.Cells[0].Text = str;
                        e.Item.BackColor = System.Drawing.Color.DarkGoldenrod;
                    }
                    else if (str.IndexOf("总计：") >= 0)
                    {
                        e.Item.Cells[0].Text = str;
                        e.Item.BackColor = System.Drawing.Color.Yellow;
                    }
                    // On the first data row, each grid cell copies its width from the matching
                    // cell in the last header row so the columns line up with tblHead. Any
                    // exception, such as too few header cells, is caught and logged.
                    if (e.Item.ItemIndex == 0)
                    {
                        int headerLength = this.tblHead.Rows.Count - 1;
                        for (int i = 0; i < this.dgdReport.Columns.Count; i++)
                        {
                            e.Item.Cells[i].Attributes.Add("width", tblHead.Rows[headerLength].Cells[i].Attributes["width"]);
                        }
                    }


                }
                catch (System.Exception ex)
                {
                    TraceDebug.nWriteLog(LogType.SystemException, "加载小计和总计行中的颜色", "dgdReport_ItemDataBound", ex.Message);
                }
                //序号对小计与总计也给累加
                try
                {
                    // The counter restarts at 1 on item 0 and increases only for rows without a
                    // subtotal or total label, and those labelled rows keep their label. For
                    // example, data, data, subtotal, data are shown as 1, 2, label, 3. On item 0
                    // the number replaces any label written above.
                    if (e.Item.ItemIndex == 0)
                    {
                        Session["Report_ItemIndex"] = 1;
                        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                    }
                    else if (str.IndexOf("小计：") < 0 && str.IndexOf("总计：") < 0)
                    {
                        Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString()) + 1;
                        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                    }
                }
                catch (System.Exception ex)
                {
                    TraceDebug.nWriteLog(LogType.SystemException, "增加序号", "dgdReport_ItemDataBound", ex.Message);
                }
            }
        }
        /// <summary>
        /// 历史返回
        /// </summary>
        private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sPath = Server.MapPath(@"../../" + this.nGetUserID().ToString() + ".xml");
            ReportMng objReportMng = new ReportMng();
            // The return URL comes from the same per-user file that ShowFilterDataFromXml updates.
            // The script runs only when a URL is found.
            string history = objReportMng.GetHistoryUrl(sPath);
            if (history != "")
                Response.Write("<script language= javascript>parent.location.href=\"" + history + "\";</script>");
        }
        /// <summary>
        /// 自定义显示
        /// </summary>
        private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Swaps the report area for the custom-field editor. The editor receives the user id,
            // the template path and the record XPath that ShowFilterDataFromXml also uses.
            DivSaleData.Visible = false;
            MyUCCustomField.Visible = true;
            string sFullFileName = Server.MapPath(@"ReportXml/BigSubcribeReport.xml");
            string sXpath = @"BigSubscribeDetailReport/ReportData/BigSubscribe";
            ((CALDETEC.Web.StatisticReport.ReportDisplay.UCCustomField)MyUCCustomField).CustomField(this.nGetUserID(), sFullFileName, sXpath);
        }
        /// <summary>
        /// 根据用户所选显示列加载标题
        /// </summary>
        public void DisplayHeadAndField()
        {
            string root = Server.MapPath(@"../../");
            string xPathBody = @"BigSubscribeDetailReport/ReportData/BigSubscribe/";
            string sxmlDataPath = @"StatisticReport/SalesReport/ReportXml/BigSubcribeReport.xml";
            string sReportXpath = @"BigSubscribeDetailReport/ReportData/BigSubscribe";
            // Rebuilds dgdReport's columns and tblHead from the user's field choices and returns
            // the list kept in sSortTable.
            sSortTable = new RPTPublicMethod().sDisplayHeadAndFieldFromXml(dgdReport, tblHead, nGetUserID(), root, this.Page.ID, xPathBody, this.Page, sxmlDataPath, sReportXpath);

            //去掉最后一个逗号
            if (sSortTable.Length >= 1)
            {
                sSortTable = sSortTable.Remove(sSortTable.Length - 1, 1);
            }


            // A header with more than one row leaves less height for the scroll area: 290 rather
            // than 310.
            if (tblHead.Rows.Count > 1)
                Div2.Style.Add("height", "290");
            else
                Div2.Style.Add("height", "310");

        }
    }
}
