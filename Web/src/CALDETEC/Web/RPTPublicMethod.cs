/*
 * Builds the header table and DataGrid columns of statistic reports from per-user XML field
 * settings, adds subtotal and grand total rows to report tables, and routes filter-control
 * callbacks back to the concrete report page. In sDisplayHeadAndFieldFromXml, the user's entry in
 * FieldCustom.xml is read, or first seeded from a template by LoadDefaultData. AddField is then
 * called once per visible field: it adds a grid column and returns a header cell, and it uses
 * GetFilterTable to feed an optional UCFilter control. SpanTable finally merges the group
 * headings. AddTotalRow expects rows of one group to be adjacent, as SortTable gives by ordering
 * descending on a column, and takes its summed columns from the same per-user XML layout. The
 * class keeps no state, and most methods catch exceptions and log them through TraceDebug instead
 * of throwing.
 */
using System;
using System.Data;
using System.Web;
using System.Xml;
using System.Web.UI;
using System.Web.UI.WebControls;
using CALDETEC.Web.StatisticReport.CustomerReport;
using CALDETEC.Web.StatisticReport.SalesReport;
using CALDETEC.Common.Debug;
using CALDETEC.Web.UserControl;

namespace CALDETEC.Web
{
    /// <summary>
    /// Has no fields, so an instance carries nothing between calls and any fresh instance behaves
    /// the same.
    /// </summary>
    public class RPTPublicMethod
    {
        public RPTPublicMethod()
        { }

        /// <summary>
        /// 从XML获得过滤条件数据
        /// </summary>
        /// <param name="sFilterGroup">过滤分组</param>
        /// <param name="sSelect">xpath路径</param>
        /// <param name="doc">XML文档</param>
        /// <returns>过滤条件</returns>
        private DataTable GetFilterTable(string sFilterGroup, string sSelect, XmlDocument doc)
        {
            // Collects the text of every node matched by sSelect + sFilterGroup, then copies the
            // names into a second table without duplicates. A name is marked "1" when the same
            // document also holds a FilterValue with that Text under FilterGroup/<sFilterGroup>.
            // The Name/SelectFlag layout is what AddField binds to the UCFilter control.
            DataTable tblResult = new DataTable();
            tblResult.Columns.Add("Name");
            tblResult.Columns.Add("SelectFlag");
            // Created before the try, so a failing XPath selection still returns an empty table
            // with both columns instead of null.
            DataTable    dtblResult = tblResult.Clone();

            try
            {
                // The path is a plain concatenation, so sSelect must end so that the group name
                // appended to it forms a valid XPath, for example with a trailing '/'.
                XmlNodeList nodes = doc.SelectNodes(sSelect + sFilterGroup);
                //在FieldInfo.XML中取得相应的过滤分组的过滤条件
                if (nodes != null && nodes.Count > 0)
                {
                    foreach (XmlNode nodeSon in nodes)
                    {
                        DataRow rowNew = tblResult.NewRow();
                        rowNew["Name"] = nodeSon.InnerText;
                        rowNew["SelectFlag"] = "0";
                        tblResult.Rows.Add(rowNew);
                    }
                }
                XmlNode node = null;
                // Example: nodes with texts A, B, A give rows A and B in order of first
                // appearance; the second A matches row 0 of dtblResult, sets flag and is skipped.
                dtblResult = tblResult.Clone();
                int i, j = 0;
                bool flag = false;
                //去除重复的项
                for (i = 0; i < tblResult.Rows.Count; i++)
                {
                    j = 0;
                    for (; j < dtblResult.Rows.Count; j++)
                    {
                        if (tblResult.Rows[i][0].ToString() == dtblResult.Rows[j][0].ToString())
                        {
                            flag = true;
                            break;
                        }
                        else
                        {
                            flag = false;
                            continue;
                        }
                    }//end for
                    // For the first name the inner loop does not run, so flag keeps its false
                    // value and the row is added; after that flag holds the result of the last
                    // comparison, which is true only when a match broke the loop.
                    if (flag == false)
                    {
                        DataRow newRow = dtblResult.NewRow();
                        // Only Name is copied across, so a name without a stored FilterValue, and
                        // any empty name, is left with a DBNull SelectFlag rather than the "0"
                        // used in the first table.
                        newRow["Name"] = tblResult.Rows[i]["Name"].ToString();
                        //被记忆的过滤条件
                        if (newRow["Name"].ToString() != "")
                        {
                            // The name sits inside double quotes in the predicate, so a name
                            // containing a double quote makes the XPath throw; the catch then
                            // returns the rows added so far.
                            node = doc.SelectSingleNode("//FilterGroup/" + sFilterGroup + "/FilterValue[@Text=\"" + newRow["Name"].ToString() + "\"]");
                            if (node != null)
                                newRow["SelectFlag"] = "1";
                        }
                        dtblResult.Rows.Add(newRow);
                        // Each row is marked Unchanged as soon as it is added.
                        dtblResult.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // The table is returned even after a failure, possibly partly filled.
                TraceDebug.nWriteLog(4, "", "RPTPublicMethod/GetFilterTable", ex.Message);
            }

            return dtblResult;
        }

        /// <summary>
        /// 加载字段，返回主页面需要输出的字段框架
        /// </summary>
        /// <param name="docData">文档</param>
        /// <param name="sSelect">xpath条件</param>
        /// <param name="nodeSon">XMl的结点</param>
        /// <param name="dgdReport">要加入的DataGrid</param>
        /// <param name="objPage">传MainPage页面进来，可以直接返回页面中的实体</param>
        /// <returns>显示的单元格对象</returns>
        private TableCell AddField(XmlDocument docData, string sSelect, XmlNode nodeSon, DataGrid dgdReport,
                                   System.Web.UI.Page objPage)
        {
            //添加数据表列
            BoundColumn fieldNew = new BoundColumn();
            // Each call appends one BoundColumn, so the grid's column order is the order of calls.
            // The Name attribute becomes the heading and the element name the DataField, so the
            // bound table needs a column named like the element. A node without a Name attribute
            // throws here, and the exception reaches the caller.
            fieldNew.HeaderText = nodeSon.Attributes["Name"].Value;
            fieldNew.DataField = nodeSon.Name;
            // "{0:N}" shows numbers with group separators and two decimals in the current culture;
            // string values ignore the format and appear as they are.
            fieldNew.DataFormatString = "{0:N}";
            fieldNew.ItemStyle.CssClass = "RT2";
            dgdReport.Columns.Add(fieldNew);

            //添加Head行中的单元格
            TableCell cell = new TableCell();
            cell.CssClass = "RT1";
            // Only an IsFilter value of exactly "1" gives a filter control; a missing attribute or
            // any other value gives a plain text heading.
            if (nodeSon.Attributes["IsFilter"] != null && nodeSon.Attributes["IsFilter"].Value == "1")
            {
                string sFilterGroup = nodeSon.Name;
                // docData is the per-user document the caller loads from sPath + nUserID + ".xml",
                // so the filter values and the remembered choices come from that user's file.
                DataTable dtFilterTable = GetFilterTable(sFilterGroup, sSelect, docData); //从XML得到的表

                // The relative path is resolved from objPage, so the calling page must be placed
                // where "../SalesReport/UCFilter.ascx" reaches the control.
                UCFilter ucFilterGroup0
                    = (UCFilter) (objPage.LoadControl("../SalesReport/UCFilter.ascx"));
                // Prefixing the element name keeps controls for different fields apart on one
                // page; two visible fields with the same element name would get the same ID.
                ucFilterGroup0.ID = "UC" + nodeSon.Name;
                ucFilterGroup0.DgdBind(dtFilterTable, nodeSon.Attributes["Name"].Value);
                cell.Controls.Add(ucFilterGroup0);
            }
            else
                cell.Text = nodeSon.Attributes["Name"].Value;

            return cell;
        }

        /// <summary>
        /// 从模板读取默认数据到用户的配置文件
        /// </summary>
        /// <param name="sPath">用户配置文档路径</param>
        /// <param name="sTemplatePath">模板路径</param>
        /// <param name="sTemplateSelect">模板选择路径</param>
        /// <param name="sName">报表名称</param>
        /// <param name="nUserID">用户标识</param>
        /// <param name="doc">文档对象</param>
        private void LoadDefaultData(string sPath, string sTemplatePath, string sTemplateSelect
                                   , string sName, int nUserID, XmlDocument doc)
        {
            // Adds a UserID entry for this report and user to doc. The entry has a Visible element
            // holding the template node's inner XML and an empty InVisible element. doc is then
            // written to FieldCustom.xml, so the caller can select the same ReportName/UserID path
            // again right afterwards.
            string sReturn = "";
            try
            {
                XmlDocument XmlTemplate = new XmlDocument();
                // sPath and sTemplatePath are joined by plain concatenation, so sPath must end
                // with a separator.
                XmlTemplate.Load(sPath + sTemplatePath);
                XmlNode nodeTemplates = XmlTemplate.SelectSingleNode(sTemplateSelect);
                // If the template node is not found, the method returns before doc is touched, and
                // the caller's lookup stays null.
                if (nodeTemplates == null) return;
                sReturn = nodeTemplates.InnerXml;

                // The path is relative to the document node, so ReportDisplay must be the root
                // element; the same holds for the selection in the branch below.
                XmlNode nodes = doc.SelectSingleNode("ReportDisplay/ReportName[@Name=\"" + sName + "\"]");
                if (nodes == null)
                {
                    // No entry for this report name yet: a ReportName element is created under the
                    // root, and the UserID entry goes inside it.
                    nodes = doc.SelectSingleNode("ReportDisplay");
                    XmlElement nodeReportName = doc.CreateElement("ReportName");
                    nodeReportName.SetAttribute("Name", sName);
                    nodes.AppendChild(nodeReportName);
                    XmlElement nodeUserID = doc.CreateElement("UserID");
                    nodeUserID.SetAttribute("ID", nUserID.ToString());
                    nodeReportName.AppendChild(nodeUserID);
                    XmlElement nodeVisible = doc.CreateElement("Visible");
                    nodeVisible.InnerXml = sReturn;
                    nodeUserID.AppendChild(nodeVisible);
                    XmlElement nodeInVisible = doc.CreateElement("InVisible");
                    nodeUserID.AppendChild(nodeInVisible);
                }
                else
                {
                    // The report exists but the caller found no entry for this user, so only a
                    // UserID element is appended. Calling this when the user's entry exists would
                    // add a second UserID with the same ID, and SelectSingleNode would still
                    // return the first one.
                    XmlElement nodeUserID = doc.CreateElement("UserID");
                    nodeUserID.SetAttribute("ID", nUserID.ToString());
                    nodes.AppendChild(nodeUserID);
                    XmlElement nodeVisible = doc.CreateElement("Visible");
                    nodeVisible.InnerXml = sReturn;
                    nodeUserID.AppendChild(nodeVisible);
                    XmlElement nodeInVisible = doc.CreateElement("InVisible");
                    nodeUserID.AppendChild(nodeInVisible);
                }
                // The save path is fixed and does not use sTemplatePath or sName. It is the same
                // file sDisplayHeadAndFieldFromXml loads, so doc must come from that file, or its
                // content replaces it.
                doc.Save(sPath + "StatisticReport/ReportDisplay/FieldCustom.xml");
                nodes = doc.SelectSingleNode(
                    "ReportDisplay/ReportName[@Name=\"" + sName + "\"]/UserID[@ID=\"" + nUserID + "\"]");
            }
            catch (Exception ex)
            {
                // Load and save failures are logged and swallowed; doc may already hold the new
                // nodes in memory even when the save failed.
                TraceDebug.nWriteLog(4, "该报表没有客户自定义，加载默认数据", "LoadDefaultData", ex.Message);
            }
        }
        /// <summary>
        /// 从UCFilter中获得对父窗口的方法调用(带参数查询)
        /// </summary>
        /// <param name="ThisPage">当前页对象</param>
        /// <param name="sUCName">筛选条件名</param>
        /// <param name="sUCFilter">筛选条件内容</param>
        public void UCFieldGetParentMethod(Page ThisPage, string sUCName, string sUCFilter)
        {
            // Picks the page class by Page.ID and passes the filter name and content from the
            // filter control to its BindData. An ID that matches no case does nothing. A page
            // whose ID matches a case but whose type differs raises InvalidCastException, which is
            // logged. A new report page needs a case here and in the two methods below.
            try{
                string thisPageName= ThisPage.ID;
                switch(thisPageName)
                {
                    case "ReportPaymentDetail_Data":
                        ((ReportPaymentDetail_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportSignContract_Data":
                        ((ReportSignContract_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportHouseBackDetail_Data":
                        ((ReportHouseBackDetail_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportProjectSaleInstance_Data":
                        ((ReportProjectSaleInstance_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportSaleInstanceForDay_Data":
                        ((ReportSaleInstanceForDay_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportCustomerVisitDetail_Data":
                        ((ReportCustomerVisitDetail_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportHouseOwnerDetail_Data":
                        ((ReportHouseOwnerDetail_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportBigSubscribe_Data":
                        ((ReportBigSubscribe_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportMortageDetail_Data":
                        ((ReportMortageDetail_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportSubscribe_Data":
                        ((ReportSubscribe_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportHousesSaleAnalyse_Data":
                        ((ReportHousesSaleAnalyse_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportProcessMortagage_Data":
                        ((ReportProcessMortagage_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportHouseChanges_Data":
                        ((ReportHouseChanges_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "ReportFirstPeriodDetail_Data":
                        ((ReportFirstPeriodDetail_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "EmptyHouseDetail_Data":
                        ((EmptyHouseDetail_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                    case "BankStatistic_Data":
                        ((BankStatistic_Data)ThisPage).BindData(sUCName,sUCFilter);
                        break;
                }
            }
            catch(Exception ex)
            {
                TraceDebug.nWriteLog(4,"","UCFieldGetParentMethod",ex.Message);
            }
        }


        /// <summary>
        /// 从UCFilter中获得对父窗口的方法调用（不带参数模式）
        /// </summary>
        public void UCFieldGetParentMethod(Page ThisPage)
        {
            // Uses the same sixteen page IDs as above. The header and columns are rebuilt before
            // binding, so BindData runs against the column set that DisplayHeadAndField has just
            // produced; both filter arguments are passed as empty strings.
            try{
                string thisPageName= ThisPage.ID;
                switch(thisPageName)
                {
                    case "ReportPaymentDetail_Data":
                        ((ReportPaymentDetail_Data)ThisPage).DisplayHeadAndField();
                        ((ReportPaymentDetail_Data)ThisPage).BindData("","");
                        break;
                    case "ReportSignContract_Data":
                        ((ReportSignContract_Data)ThisPage).DisplayHeadAndField();
                        ((ReportSignContract_Data)ThisPage).BindData("","");
                        break;
                    case "ReportHouseBackDetail_Data":
                        ((ReportHouseBackDetail_Data)ThisPage).DisplayHeadAndField();
                        ((ReportHouseBackDetail_Data)ThisPage).BindData("","");
                        break;
                    case "ReportProjectSaleInstance_Data":
                        ((ReportProjectSaleInstance_Data)ThisPage).DisplayHeadAndField();
                        ((ReportProjectSaleInstance_Data)ThisPage).BindData("","");
                        break;
                    case "ReportSaleInstanceForDay_Data":
                        ((ReportSaleInstanceForDay_Data)ThisPage).DisplayHeadAndField();
                        ((ReportSaleInstanceForDay_Data)ThisPage).BindData("","");
                        break;
                    case "ReportCustomerVisitDetail_Data":
                        ((ReportCustomerVisitDetail_Data)ThisPage).DisplayHeadAndField();
                        ((ReportCustomerVisitDetail_Data)ThisPage).BindData("","");
                        break;
                    case "ReportHouseOwnerDetail_Data":
                        ((ReportHouseOwnerDetail_Data)ThisPage).DisplayHeadAndField();
                        ((ReportHouseOwnerDetail_Data)ThisPage).BindData("","");
                        break;
                    case "ReportBigSubscribe_Data":
                        ((ReportBigSubscribe_Data)ThisPage).DisplayHeadAndField();
                        ((ReportBigSubscribe_Data)ThisPage).BindData("","");
                        break;
                    case "ReportMortageDetail_Data":
                        ((ReportMortageDetail_Data)ThisPage).DisplayHeadAndField();
                        ((ReportMortageDetail_Data)ThisPage).BindData("","");
                        break;
                    case "ReportSubscribe_Data":
                        ((ReportSubscribe_Data)ThisPage).DisplayHeadAndField();
                        ((ReportSubscribe_Data)ThisPage).BindData("","");
                        break;
                    case "ReportHousesSaleAnalyse_Data":
                        ((ReportHousesSaleAnalyse_Data)ThisPage).DisplayHeadAndField();
                        ((ReportHousesSaleAnalyse_Data)ThisPage).BindData("","");
                        break;
                    case "ReportProcessMortagage_Data":
                        ((ReportProcessMortagage_Data)ThisPage).DisplayHeadAndField();
                        ((ReportProcessMortagage_Data)ThisPage).BindData("","");
                        break;
                    case "ReportHouseChanges_Data":
                        ((ReportHouseChanges_Data)ThisPage).DisplayHeadAndField();
                        ((ReportHouseChanges_Data)ThisPage).BindData("","");
                        break;
                    case "ReportFirstPeriodDetail_Data":
                        ((ReportFirstPeriodDetail_Data)ThisPage).DisplayHeadAndField();
                        ((ReportFirstPeriodDetail_Data)ThisPage).BindData("","");
                        break;
                    case "EmptyHouseDetail_Data":
                        ((EmptyHouseDetail_Data)ThisPage).DisplayHeadAndField();
                        ((EmptyHouseDetail_Data)ThisPage).BindData("","");
                        break;
                    case "BankStatistic_Data":
                        ((BankStatistic_Data)ThisPage).DisplayHeadAndField();
                        ((BankStatistic_Data)ThisPage).BindData("","");
                        break;
                }
            }
            catch(Exception ex)
            {
                TraceDebug.nWriteLog(4,"","UCFieldGetParentMethod",ex.Message);
            }
        }

        /// <summary>
        /// 从UCFilter中获得对父窗口的方法调用（不带参数模式）自定义报表样式
        /// </summary>
        public void UCCustomFieldGetParentMethod(Page ThisPage)
        {
            // Uses the same sixteen page IDs again, but only makes the page's DivSaleData visible;
            // no rebuild or rebind happens here.
            try{
                string thisPageName= ThisPage.ID;
                switch(thisPageName)
                {
                    case "ReportPaymentDetail_Data":
                        ((ReportPaymentDetail_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportSignContract_Data":
                        ((ReportSignContract_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportHouseBackDetail_Data":
                        ((ReportHouseBackDetail_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportProjectSaleInstance_Data":
                        ((ReportProjectSaleInstance_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportSaleInstanceForDay_Data":
                        ((ReportSaleInstanceForDay_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportCustomerVisitDetail_Data":
                        ((ReportCustomerVisitDetail_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportHouseOwnerDetail_Data":
                        ((ReportHouseOwnerDetail_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportBigSubscribe_Data":
                        ((ReportBigSubscribe_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportMortageDetail_Data":
                        ((ReportMortageDetail_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportSubscribe_Data":
                        ((ReportSubscribe_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportHousesSaleAnalyse_Data":
                        ((ReportHousesSaleAnalyse_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportProcessMortagage_Data":
                        ((ReportProcessMortagage_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportHouseChanges_Data":
                        ((ReportHouseChanges_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "ReportFirstPeriodDetail_Data":
                        ((ReportFirstPeriodDetail_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "EmptyHouseDetail_Data":
                        ((EmptyHouseDetail_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                    case "BankStatistic_Data":
                        ((BankStatistic_Data)ThisPage).DivSaleData.Visible = true;
                        break;
                }
            }
            catch(Exception ex)
            {
                TraceDebug.nWriteLog(4,"","UCCustomFieldGetParentMethod",ex.Message);
            }
        }

        /// <summary>
        /// 排序数据表
        /// </summary>
        /// <param name="table">数据表</param>
        /// <param name="sFilterName">字段名</param>
        /// <returns>排序后的数据表</returns>
        public DataTable SortTable(DataTable table, string sFilterName)
        {
            // Clone copies the columns and constraints but no rows, so the empty clone is what
            // comes back when sorting fails.
            DataTable tblResult = table.Clone();

            try
            {
                int i = 0;
                // The empty filter keeps every row, and the sort string orders them by sFilterName
                // descending, so equal values end up adjacent, which is what AddTotalRow needs. An
                // unknown column name makes Select throw, and the exception is logged.
                DataRow[] drSort = table.Select("", sFilterName + " desc ");
                for (i = 0; i < drSort.Length; i++)
                {
                    // ImportRow copies the values and row state into the new table; AcceptChanges
                    // after each import leaves every row Unchanged.
                    tblResult.ImportRow(drSort[i]);
                    tblResult.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                TraceDebug.nWriteLog(4, "SortTable", "排序数据表", ex.Message);
            }

            return tblResult;
        }

        /// <summary>
        /// 加入小计和合计行
        /// </summary>
        /// <param name="table">数据表</param>
        /// <param name="sFilterName">字段名</param>
        /// <param name="sName">报表名称</param>
        /// <param name="nUserID">用户标识</param>
        /// <param name="sPath">用户配置文档路径</param>
        /// <param name="bFirst">是否最前?</param>
        /// <returns>返回</returns>
        public DataTable AddTotalRow(DataTable table, string sFilterName, string sName, int nUserID, string sPath, bool bFirst)
        {
            //表格的小计和合计
            DataTable dtTotal = table.Copy();
            // An empty table or an empty column name returns the plain copy with no total rows.
            if (table.Rows.Count > 0 && sFilterName != "")
            {
                int i = 0;
                int j = 0;
                // The group key starts as row 0's own value, so row 0 falls into the summing
                // branch and opens the first group.
                string inputString = table.Rows[0][sFilterName].ToString();
                DataRow dr;
                XmlDocument doc = new XmlDocument();
                // Here sPath is the full path of the settings file itself. This method has no try,
                // so a load failure or a missing column reaches the caller.
                doc.Load(sPath);
                // Matches marked fields at any depth under Visible, including children of group
                // elements. Each match's element name must be a column of table, and the order of
                // the matches sets the index into dSum and dTotal.
                string sSelectNode = "ReportDisplay/ReportName[@Name=\"" + sName + "\"]/UserID[@ID=\"" + nUserID + "\"]/Visible//*[@IsTotal='1']";
                XmlNodeList nodeFilter = doc.SelectNodes(sSelectNode);
                //如果小计过滤条件中找到过滤条件
                if (nodeFilter != null)
                {

                    //设定记录小计,总计的数组
                    decimal[] dSum = new decimal[nodeFilter.Count];
                    // dSum holds the running sums of the current group and dTotal the sums of
                    // closed groups; dRecords counts the rows in the current group.
                    decimal[] dTotal = new decimal[nodeFilter.Count];
                    decimal dRecords = 0;

                    //逐项判断
                    for (i = 0; i < table.Rows.Count; i++)
                    {
                        dr = table.Rows[i];
                        // A subtotal is emitted whenever the value changes between consecutive
                        // rows, so unsorted input gives one subtotal per run rather than one per
                        // distinct value.
                        if (inputString != dr[sFilterName].ToString())
                        {
                            DataRow drNew = dtTotal.NewRow();
                            drNew["RPTItemIndex"] = "小计：" + dRecords.ToString();
                            for (int ii = 0; ii < nodeFilter.Count; ii++)
                                drNew[nodeFilter.Item(ii).Name] = dSum[ii];
                            // With bFirst true no subtotal rows are inserted, but the sums still
                            // go into dTotal, so only the grand total row appears.
                            if (!bFirst)
                            {
                                // j counts the subtotals already inserted, so original row i sits
                                // at index i + j in dtTotal, and the subtotal lands just before
                                // the first row of the new group. Example: keys A, A, B with
                                // summed values 1, 2, 4; at i = 2 the row 小计：2 carrying 3 goes in
                                // at index 2, giving A, A, 小计：2, B.
                                dtTotal.Rows.InsertAt(drNew, j + i);
                                dtTotal.AcceptChanges();
                            }
                            for (int ii = 0; ii < nodeFilter.Count; ii++)
                            {
                                dTotal[ii] += dSum[ii];
                                // The changed row opens the new group, so dSum restarts from its
                                // values and dRecords from 1, not 0.
                                dSum[ii] = GetDecimalValue(dr[nodeFilter.Item(ii).Name].ToString());
                            }
                            dRecords = 1;
                            inputString = dr[sFilterName].ToString();
                            j++;
                        }
                        else
                        {
                            for (int ii = 0; ii < nodeFilter.Count; ii++)
                                dSum[ii] += GetDecimalValue(dr[nodeFilter.Item(ii).Name].ToString());
                            dRecords += 1;
                        }
                    }
                    //防止重复Total行
                    if (dtTotal.Rows[dtTotal.Rows.Count - 1][0].ToString() != "小计：")
                    {
                        // The last group never meets a change of value, so its subtotal is added
                        // here. The guard compares the first column of the last row with the bare
                        // label. In the example, 小计：1 carrying 4 is appended and dTotal becomes 7.
                        DataRow drNew = dtTotal.NewRow();
                        drNew["RPTItemIndex"] = "小计：" + dRecords.ToString();
                        for (int ii = 0; ii < nodeFilter.Count; ii++)
                            drNew[nodeFilter.Item(ii).Name] = dSum[ii];
                        if (!bFirst)
                        {
                            dtTotal.Rows.Add(drNew);
                            dtTotal.AcceptChanges();
                        }
                        for (int ii = 0; ii < nodeFilter.Count; ii++)
                            dTotal[ii] += dSum[ii];
                    }
                    DataRow drNew1 = dtTotal.NewRow();
                    // The count is table.Rows.Count, which counts original rows only, so the
                    // example ends with 总计：3 carrying 7. This row is added whatever bFirst is.
                    drNew1["RPTItemIndex"] = "总计：" + table.Rows.Count;
                    for (int ii = 0; ii < nodeFilter.Count; ii++)
                        drNew1[nodeFilter.Item(ii).Name] = dTotal[ii];
                    dtTotal.Rows.Add(drNew1);
                    dtTotal.AcceptChanges();
                }
            }

            return dtTotal;
        }

        /// <summary>
        /// 求数字和
        /// </summary>
        /// <param name="sValue">string类型数字</param>
        /// <returns>decimal类型数字</returns>
        private decimal GetDecimalValue(string sValue)
        {
            // An input that cannot be parsed and holds no '>' after position 0 counts as 0,
            // so it adds nothing to any sum.
            decimal dResult = 0;
            try
            {
                // decimal.Parse uses NumberStyles.Number in the current culture, so signs,
                // surrounding spaces and group separators such as "1,234.5" parse here directly. A
                // DBNull cell arrives as an empty string, fails here, and ends as 0.
                dResult = decimal.Parse(sValue);
            }
            catch
            {
                // The test is > 0, so a string whose only '>' is the first character is treated as
                // plain text and yields 0.
                if (sValue.IndexOf(">") > 0)
                {
                    try
                    {
                        int startIndex = sValue.IndexOf(">");
                        int overIndex = 0;

                        if (startIndex > -1)
                            overIndex = sValue.LastIndexOf("<");

                        if (startIndex > -1 && overIndex > -1)
                        {
                            // Markup-wrapped numbers are read from the text between the first '>'
                            // and the last '<'. For example, "<b>3.5</b>" gives 3.5. If that text
                            // does not parse either, the result stays 0.
                            sValue = sValue.Substring(startIndex + 1, overIndex - startIndex - 1);
                            // If the last '<' comes before the first '>', as in "x<y>", the length
                            // is negative, Substring throws, and the empty catch leaves 0.
                            dResult = decimal.Parse(sValue);
                        }
                    }
                    catch
                    { }
                }
                else
                    dResult = 0;
            }

            return dResult;
        }

        /// <summary>
        /// 合并表格单元
        /// </summary>
        /// <param name="tblHead">表头的表格</param>
        private void SpanTable(Table tblHead)
        {
            // Works on row 0 of tblHead only, which must exist. Each run of adjacent cells with
            // equal Text is merged into its first cell by ColumnSpan, and the rest of the run is
            // hidden. Equal blank texts count as a run too, so the empty top cells of neighbouring
            // ungrouped fields also merge.
            int i;
            int j = tblHead.Rows[0].Cells.Count;
            for (i = 0; i < tblHead.Rows[0].Cells.Count; i++)
            {
                int total = 1;
                string text = tblHead.Rows[0].Cells[i].Text;
                //加入居中对齐
                tblHead.Rows[0].Cells[i].HorizontalAlign = HorizontalAlign.Center;
                for (j = i + 1; j < tblHead.Rows[0].Cells.Count; j++)
                {
                    if (String.Compare(text, tblHead.Rows[0].Cells[j].Text) == 0)
                    {
                        total++;
                        tblHead.Rows[0].Cells[i].ColumnSpan = total;
                        tblHead.Rows[0].Cells[j].Visible = false;
                    }
                    else
                    {
                        break;
                    }
                }
                // Moves i to the last cell of the run, so i++ resumes at the first cell with
                // different text. Example: texts "", "", "G", "G", "X" give spans 2, 2 and 1, with
                // cells 1 and 3 hidden.
                i = j - 1;
            }
        }

        /// <summary>
        /// 显示历史后退按钮
        /// </summary>
        /// <param name="doc">文档</param>
        /// <param name="ibtHistoryback">按钮实例</param>
        public void ShowHistoryback(XmlDocument doc, ImageButton ibtHistoryback)
        {
            try
            {
                // The button is visible exactly when at least one Url element sits under a
                // HistoryUrl element anywhere in doc; a null doc or any other failure hides it
                // through the catch.
                XmlNodeList nodes = doc.SelectNodes("//HistoryUrl/Url");
                if (nodes.Count == 0)
                    ibtHistoryback.Visible = false;
                else
                    ibtHistoryback.Visible = true;
            }
            catch (Exception ex)
            {
                //初次访问应用程序，没有后退路径
                TraceDebug.nWriteLog(4, "是否显示历史后退按钮", "ShowHistoryback", ex.Message);
                ibtHistoryback.Visible = false;
            }
        }

        /// <summary>
        /// 显示历史后退按钮
        /// </summary>
        /// <param name="doc">文档</param>
        /// <param name="ibtHistoryback">按钮实例</param>
        /// <param name="sHistoryUrl">当前URL</param>
        /// <param name="sPath">XML文件路径</param>
        public void ShowHistoryback(XmlDocument doc, ImageButton ibtHistoryback, string sHistoryUrl, string sPath)
        {
            try
            {
                // Visibility counts Url entries only and is set before TempUrl is written, so a
                // URL stored by this call does not itself show the button. A null button is
                // allowed and skipped.
                XmlNodeList nodes = doc.SelectNodes("//HistoryUrl/Url");
                if (ibtHistoryback != null)
                    if (nodes.Count == 0)
                        ibtHistoryback.Visible = false;
                    else
                        ibtHistoryback.Visible = true;

                // Any non-empty URL goes into TempUrl's Value attribute, and the document is
                // written to sPath on every such call.
                if (sHistoryUrl != "")
                {
                    XmlNode node1 = doc.SelectSingleNode("//HistoryUrl");
                    //没有结点创建一个
                    if (node1 == null)
                    {
                        XmlElement newNode = doc.CreateElement("HistoryUrl");
                        // "/" selects the document node, so the new HistoryUrl goes under its last
                        // top-level node, normally the root element.
                        doc.SelectSingleNode("/").LastChild.AppendChild(newNode);
                        node1 = doc.SelectSingleNode("//HistoryUrl");
                    }
                    if (node1 != null)
                    {
                        XmlNode node = node1.SelectSingleNode("TempUrl"); ;
                        if (node != null)
                        {
                            // An existing TempUrl without a Value attribute is left unchanged, yet
                            // the file is still saved.
                            if (node.Attributes["Value"] != null)
                                node.Attributes["Value"].Value = sHistoryUrl;
                        }
                        else
                        {
                            XmlElement newNode = doc.CreateElement("TempUrl");
                            newNode.SetAttribute("Value", sHistoryUrl);
                            node1.AppendChild(newNode);
                        }

                        doc.Save(sPath);
                    }
                }
            }
            catch (Exception ex)
            {
                //初次访问应用程序，没有后退路径
                TraceDebug.nWriteLog(4, "是否显示历史后退按钮", "ShowHistoryback", ex.Message);
                if (ibtHistoryback != null)
                    ibtHistoryback.Visible = false;
            }
        }

        /// <summary>
        /// HTTP请求报表datagrid的头信息并显示(返回显示的字段类型字符串数组对应的JS变量）
        /// </summary>
        /// <param name="dgdReport">数据容器</param>
        /// <param name="tblHead">表头</param>
        /// <param name="nUserID">用户标识</param>
        /// <param name="sPath">用户配置文档路径</param>
        /// <param name="sName">报表名称</param>
        /// <param name="sSelect">XPath过滤条件</param>
        /// <param name="objPage">页面</param>
        /// <param name="sTemplatePath">模板路径</param>
        /// <param name="sTemplateSelect">模板选择路径</param>
        /// <returns>要显示的类字符串数组</returns>
        public string sDisplayHeadAndFieldFromXml(DataGrid dgdReport, Table tblHead,
                                                  int nUserID, string sPath, string sName, string sSelect,
                                                  Page objPage, string sTemplatePath, string sTemplateSelect)
        {

            // Returns the FieldType values in column order, each quoted and followed by a comma:
            // two fields typed T1 and T2 give "T1","T2",. Fields without FieldType add nothing, so
            // the entries need not line up one to one with grid columns. The result is empty when
            // the user has no visible fields or when the build fails early.
            string sType = "";

            try
            {
                string sWidth = "130";
                int nTotalWidth = 0;

                XmlDocument docReport = new XmlDocument();
                // LoadDefaultData saves to this same file, so seeding and reading use one file.
                docReport.Load(sPath + "StatisticReport/ReportDisplay/FieldCustom.xml");
                XmlNode node = docReport.SelectSingleNode("ReportDisplay/ReportName[@Name=\"" + sName + "\"]/UserID[@ID=\"" + nUserID + "\"]");

                if (node == null)
                {
                    //从模板读取默认数据到用户的配置文件
                    LoadDefaultData(sPath, sTemplatePath, sTemplateSelect, sName, nUserID, docReport);
                    // If the template node was not found, node is still null here and the next
                    // line throws. The catch then returns the empty type string, leaving the
                    // header and grid untouched.
                    node = docReport.SelectSingleNode("ReportDisplay/ReportName[@Name=\"" + sName + "\"]/UserID[@ID=\"" + nUserID + "\"]");
                }

                // Only direct children of Visible are walked. Each is either a field or, when it
                // carries IsGroup, a group whose children are fields.
                XmlNodeList nodeVisible = node.SelectSingleNode("Visible").ChildNodes;

                if (nodeVisible.Count <= 0)
                    return sType;

                if (nodeVisible != null && nodeVisible.Count > 0)
                {
                    //用户定制的文档对象
                    XmlDocument doc = new XmlDocument();
                    // The per-user file sPath + nUserID + ".xml" supplies filter values and
                    // remembered choices to AddField. It is a separate file from FieldCustom.xml.
                    doc.Load(sPath + nUserID + ".xml");

                    // Header rows and grid columns are cleared before the rebuild, so repeated
                    // calls do not stack columns.
                    tblHead.Rows.Clear();
                    //加入表头的边线
                    tblHead.Attributes["border"] = "1";
                    //表头第一行
                    TableRow row1 = new TableRow();
                    row1.Height = 20;
                    //表头第二行
                    TableRow row2 = new TableRow();
                    row2.Height = 20;
                    TableCell cell = new TableCell();
                    //加入数据容器的边线
                    dgdReport.Columns.Clear();
                    dgdReport.Attributes["border"] = "1";

                    // Set only when a group has at least one child field; it decides whether the
                    // second header row is used.
                    bool flag = false;
                    foreach (XmlNode nodeSon in nodeVisible)
                    {
                        //加入非组字段
                        if (nodeSon.Attributes["IsGroup"] == null)
                        {
                            // A field is ungrouped when IsGroup is absent; any value marks a
                            // group. Width defaults to 130 and is parsed as an int. A non-numeric
                            // width throws mid-loop, leaving the grid with the columns added so
                            // far and tblHead empty.
                            if (nodeSon.Attributes["Width"] != null)
                                sWidth = nodeSon.Attributes["Width"].Value;
                            else
                                sWidth = "130";
                            nTotalWidth += int.Parse(sWidth);
                            // AddField appends the grid column and returns the cell for the
                            // field-name row.
                            cell = AddField(doc, sSelect, nodeSon, dgdReport, objPage);
                            cell.Attributes.Add("width", sWidth);
                            row1.Cells.Add(cell);
                            cell = new TableCell();
                            cell.CssClass = "RT1";
                            cell.Text = "";
                            cell.Attributes.Add("width", sWidth);
                            // The row that ends up on top gets a blank cell for each ungrouped
                            // field, so both header rows keep the same number of cells.
                            row2.Cells.Add(cell);

                            //记录类型
                            if (nodeSon.Attributes["FieldType"] != null)
                                sType = sType + "\"" + nodeSon.Attributes["FieldType"].Value + "\",";
                        }

                        else if (nodeSon.Attributes["IsGroup"] != null)//加入组字段中的每一个字段
                        {
                            for (int i = 0; i < nodeSon.ChildNodes.Count; i++)
                            {
                                flag = true;
                                if (nodeSon.ChildNodes[i].Attributes["Width"] != null)
                                    sWidth = nodeSon.ChildNodes[i].Attributes["Width"].Value;
                                else
                                    sWidth = "130";

                                cell = AddField(doc, sSelect, nodeSon.ChildNodes[i], dgdReport, objPage);
                                nTotalWidth += int.Parse(sWidth);
                                cell.Attributes.Add("width", sWidth);
                                row1.Cells.Add(cell);
                                cell = new TableCell();
                                cell.CssClass = "RT1";
                                // Each child of a group gets its own top cell carrying the group's
                                // Name, and SpanTable later merges these into one heading over the
                                // group's columns.
                                cell.Text = nodeSon.Attributes["Name"].Value;
                                cell.Attributes.Add("width", sWidth);
                                row2.Cells.Add(cell);

                                //记录类型
                                if (nodeSon.ChildNodes[i].Attributes["FieldType"] != null)
                                    sType = sType + "\"" + nodeSon.ChildNodes[i].Attributes["FieldType"].Value + "\",";
                            }
                        }
                    }
                    //添加表头的行到表格
                    tblHead.Rows.Add(row1);
                    //如果有分组的列
                    if (flag)
                    {
                        // row2 goes above row1 and becomes row 0 for SpanTable. Without groups
                        // row2 is dropped, and the header has a single row.
                        tblHead.Rows.AddAt(0, row2);
                        //合并单元格
                        SpanTable(tblHead);
                    }
                    //报表总宽度
                    tblHead.Width = nTotalWidth + dgdReport.Columns.Count;
                    // The width adds one per grid column: widths 130, 130 and 100 give 360 + 3 =
                    // 363. The int is converted to a pixel Unit, and the grid gets the same width
                    // so header and data columns line up.
                    dgdReport.Width = tblHead.Width;
                }
            }
            catch (Exception ex)
            {
                // Logged only; sType holds whatever types were collected before the failure.
                TraceDebug.nWriteLog(4, "", "DisplayHeadAndFieldFromXml", ex.Message);
            }
            return sType;
        }

    }
}
