/*
 * Renders the empty-house detail report inside a frame, one copy of the data per user. On first
 * load the project, region and building IDs from the query are stored in hidden text boxes.
 * ReportMng then writes the report rows into the user's XML file two folders up, and the grid
 * header is built before the data is bound. ShowFilterDataFromXml reloads that file, saves any
 * filter change, turns every selected filter value into an XPath predicate, and copies the
 * matching EmptyHouse nodes into a DataTable whose column types come from the report design file.
 * BindData sorts that table and adds total rows through RPTPublicMethod before binding, and the
 * ItemDataBound handler colours total rows and numbers the ordinary ones.
 */
using CALDETEC.BusinessRules;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
    using CALDETEC.Web.PublicPage;
    using CALDETEC.Web.StatisticReport.ReportDisplay;

    /// <summary>
    /// Summary description for EmptyHouseDetail_Data.
    /// </summary>
    public class EmptyHouseDetail_Data : PageBase
	{
        protected TextBox Textbox1;
        protected Label lblTitle;
        protected ImageButton ibtHistoryback;
        protected ImageButton ibtSet;
        protected ImageButton ibtConcertToExcel;
        protected Label lblDetail;    
        protected TextBox txtLocation;
        protected Table tblHead;
        protected DataGrid dgdReport;
        protected TextBox txtCompanyID;
        protected TextBox txtStatisticPoint;
        protected TextBox txtGroupName;
        protected TextBox txtHouseType;
        protected TextBox txtStartDate;
        protected TextBox txtStatTypeName;
        protected TextBox txtEndDate;
        protected TextBox txtProjectID;
        /// <summary>
        /// Wraps the report grid; ibtSet_Click hides it when the field-customisation control is
        /// shown in its place.
        /// </summary>
        public HtmlGenericControl DivSaleData;
        protected HtmlGenericControl Div2;
        protected TextBox txtBuildingID;
        protected TextBox txtRegionID;
        /// <summary>
        /// Cast to UCCustomField in ibtSet_Click, so the markup must supply a control of that type.
        /// </summary>
        protected System.Web.UI.UserControl MyUCCustomField;

        /// <summary>
        /// Filled on every request by DisplayHeadAndField from sDisplayHeadAndFieldFromXml, with
        /// its last character removed.
        /// </summary>
        public string sSortTable; //要排序的表名，(点击表头时给出提示)

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The history button starts hidden; ShowFilterDataFromXml later passes it to
            // ShowHistoryback during the first bind.
            if (!IsPostBack)
            {
                ibtHistoryback.Visible = false;
                // GetParameter must run before LoadData, because LoadData reads the IDs back from
                // the hidden text boxes it fills.
                GetParameter();
                LoadData();
                MyUCCustomField.Visible = false;
                DisplayHeadAndField();
            }
            else
            {
                // Postbacks rebuild only the header table and grid columns; the data is rebound
                // only by handlers such as the Excel export.
                DisplayHeadAndField();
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

            // The fixed page ID is the key handed to AddTotalRow and sDisplayHeadAndFieldFromXml,
            // so it must not change.
            this.Page.ID = "EmptyHouseDetail_Data";
            this.dgdReport.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdReport_ItemDataBound);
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

		//取得参数，从EmptyHouseDetail_Select.aspx页面而来
		private void GetParameter()
		{			
            // A missing ID, or one equal to "0", is stored as "-1"; for example nProjectID=0 gives
            // "-1", while nProjectID=12 gives "12".
            string sProjectID = "-1";
            if (Request.Params["nProjectID"] != null && Request.Params["nProjectID"].ToString() != "0")
            {
                sProjectID = Request.Params["nProjectID"].ToString();
            }
            txtProjectID.Text = sProjectID;

            string sRegionID = "-1";
            if (Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString() != "0")
            {
                sRegionID = Request.Params["nRegionID"].ToString();
            }
            txtRegionID.Text = sRegionID;

            string sBuildingID = "-1";
            if (Request.Params["sBuildingID"] != null && Request.Params["sBuildingID"].ToString() != "0")
            {
                sBuildingID = Request.Params["sBuildingID"].ToString();
            }
            txtBuildingID.Text = sBuildingID;
        }


        #region 绑定数据
        //第一次装载数据
        private void LoadData()
        {    
            //把选择结果读入XML文件
            int UserID = int.Parse(this.Session["nUserID"].ToString());
            // ShowFilterDataFromXml later loads "<nUserID>.xml" from this same folder, so the two
            // paths must stay in step.
            string xmlSrcFile = this.Server.MapPath("../../");
            ReportMng rm = new ReportMng();
            rm.WriteEmptyHouseDetailToXml(txtProjectID.Text, txtRegionID.Text, txtBuildingID.Text, UserID, xmlSrcFile);

            if (Request.Params["sName"] != null)
            {
                // The project name comes from the query and is HTML-encoded before it goes into
                // the label.
                this.lblDetail.Text = "项目名称："+HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
            }

            // The columns must exist before BindData binds the grid.
            DisplayHeadAndField();

            // An empty filter name and text mean no stored filter is changed, and BindData takes
            // its initial-load path with TotalPrices totals.
            BindData("", "");
        }
      
        private DataTable ShowFilterDataFromXml(string sFilterName, string sFilterText)
        {
            // Requires nUserID in the session; int.Parse throws if it is missing or not numeric.
            int nUserID = int.Parse(this.Session["nUserID"].ToString());

            //取得全局XML路径和文件名用于查询(之前选择的，不能更改）

            XmlDocument xmldoc = new XmlDocument();
            string sXMLPath = this.Server.MapPath("../../" + nUserID + ".xml");
            xmldoc.Load(sXMLPath);

            string sHistoryUrl = "";
            string sUrl = "";
            if (Request.Params["sHistoryUrl"] != null)
                sHistoryUrl = Request.Params["sHistoryUrl"].ToString();
            RPTPublicMethod rpObj = new RPTPublicMethod();
            // ShowHistoryback receives the loaded XML, the back button and the sHistoryUrl query
            // value, which is empty when absent.
            rpObj.ShowHistoryback(xmldoc, this.ibtHistoryback, sHistoryUrl, sXMLPath);

            DataTable TheTable = new DataTable();

            //构造where条件
            string sWhere = "";
            string sThisFilterTableName = "";
            string sFilterValuePath = "EmptyHouseDetail/FilterGroup";
            

            //先更新用户点击的过滤信息
            if (sFilterName != "")
            {
                //先取得用户所点击的过滤条件的节点
                sFilterValuePath = "EmptyHouseDetail/FilterGroup";
                // Each filter category is a child element of FilterGroup named after the clicked
                // column, holding FilterValue elements.
                XmlNode ndFilter = xmldoc.SelectSingleNode(sFilterValuePath + "/" + sFilterName);
                if (ndFilter == null)
                {
                    // A category seen for the first time gets one unselected FilterValue with
                    // empty Text and is saved at once. This ensures the update below always has a
                    // FirstChild to clone; FilterGroup itself must already exist in the file.
                    ndFilter = xmldoc.SelectSingleNode(sFilterValuePath);
                    XmlElement newChildNode = xmldoc.CreateElement(sFilterName);
                    ndFilter.AppendChild(newChildNode);
                    XmlElement newSonNode = xmldoc.CreateElement("FilterValue");
                    newChildNode.AppendChild(newSonNode);
                    newSonNode.SetAttribute("Text", "");
                    newSonNode.SetAttribute("SelectFlag", "0");
                    xmldoc.Save(sXMLPath);
                    ndFilter = ndFilter.SelectSingleNode(sFilterName);
                }

                //如果找到了节点，开始更新
                if (ndFilter != null)
                {
                    // sFilterText is a comma-separated list; for example "A,B" replaces the
                    // category's children with two FilterValue nodes, Text A and B, each with
                    // SelectFlag 1.
                    string[] strSelectFilterText = sFilterText.Split(',');
                    // An empty sFilterText matches neither branch, so the stored selections stay
                    // as they were.
                    if ((sFilterText != "-1") && (sFilterText != ""))
                    {
                        //复制第一个节点作为模板
                        XmlNode ndNew = ndFilter.FirstChild.Clone();

                        //先清除以前此类别中的选择
                        ndFilter.RemoveAll();

                        //再逐个插入
                        for (int icount = 0; icount < strSelectFilterText.Length; icount++)
                        {
                            // Each value gets a fresh clone of the first old child, so any other
                            // attributes on the template carry over.
                            XmlNode ndEachNew = ndNew.Clone();
                            ndEachNew.Attributes["SelectFlag"].Value = "1";
                            ndEachNew.Attributes["Text"].Value = strSelectFilterText[icount].ToString();
                            ndFilter.AppendChild(ndEachNew);
                        }
                    }
                    else if (sFilterText == "-1")//-1表示要清除此条件
                    {
                        //复制第一个节点作为模板
                        XmlNode ndNew = ndFilter.FirstChild.Clone();

                        //先清除以前此类别中的选择
                        ndFilter.RemoveAll();

                        //再插入空行
                        ndNew.Attributes["SelectFlag"].Value = "0";
                        // "-1" leaves one empty, unselected placeholder so the next update still
                        // has a template to clone.
                        ndNew.Attributes["Text"].Value = "";
                        ndFilter.AppendChild(ndNew);
                    }

                    //保存以影响后面的查询
                    xmldoc.Save(sXMLPath);
                }

            }

            //根据已经选择的过滤器拼装WHERE
            sFilterValuePath = "EmptyHouseDetail/FilterGroup//FilterValue[@SelectFlag='1']";
            // Collects the selected values of every category in document order, so values of one
            // category always arrive next to each other.
            XmlNodeList filterNodeList = xmldoc.SelectNodes(sFilterValuePath);


            //创建DataSet的过滤器,以及Where条件
            string sFilterType = "";
            // Values of one category are joined with "or" and categories with "and". For example,
            // Region A and B plus Type X give "[(Region='A'  or Region='B' ) and ( Type='X' )]".
            if ((filterNodeList != null) && (filterNodeList.Count > 0))
            {
                IEnumerator ie = filterNodeList.GetEnumerator();
                while (ie.MoveNext())
                {
                    XmlNode eachChildNode = (XmlNode)ie.Current;
                    // sFilterType holds the previous node's category, so a match continues the
                    // current group.
                    if (sFilterType == eachChildNode.ParentNode.Name)
                    {
                        sWhere += " or " + eachChildNode.ParentNode.Name + "='" + eachChildNode.Attributes["Text"].Value + "' ";
                    }
                    else
                    {
                        if (sWhere == "")
                        {
                            sWhere += "[(" + eachChildNode.ParentNode.Name + "='" + eachChildNode.Attributes["Text"].Value + "' ";
                        }
                        else
                        {
                            sWhere += ") and ( " + eachChildNode.ParentNode.Name + "='" + eachChildNode.Attributes["Text"].Value + "' ";
                        }
                    }

                    sFilterType = eachChildNode.ParentNode.Name;
                }
                // Closes the last group and the predicate bracket; with no selections sWhere stays
                // empty and every EmptyHouse row is taken.
                sWhere += ")]";
            }
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "报表（空置房间明细表）", "空置房间明细表", sWhere);
            //取得节点
            string sPath = "EmptyHouseDetail/ReportData/EmptyHouse" + sWhere;
            // The predicate is appended directly to the EmptyHouse step, so it filters rows by
            // their child element values.
            XmlNodeList xnls = xmldoc.SelectNodes(sPath);

            string sXMLFilePath;        //该报表的XML文件路径
            string sXMLPath_Head;       //该报表的XML结构路径（用于Select,判断每个字段是否是数值型）
            string sXMLPath_Filter2;
            XmlDocument xmldoc2;

            // With no matching rows the table is returned with no columns, and BindData still
            // passes it to AddTotalRow.
            if (xnls.Count == 0)
            {
                return TheTable;
            }
            else
            {
                //取得报表的XML地址
                sXMLFilePath = this.Server.MapPath("ReportXml/EmptyHouseDetail.xml");
                // The design file's EmptyHouse node tells which fields are numeric.
                sXMLPath_Head = "EmptyHouseDetail/ReportData/EmptyHouse";


                xmldoc2 = new XmlDocument();
                xmldoc2.Load(sXMLFilePath);
                XmlNode xnldoc2;
                xnldoc2 = xmldoc2.SelectSingleNode(sXMLPath_Head);
                XmlNode xn;             //该字段的样式节点
                
                //先取得XML结构建立datatable
                XmlNode xndata = xnls.Item(0);
                // The column schema is taken from the first matching row alone. Later rows are
                // filled by child position, so every row must have its children in the same order.
                for (int i = 0; i < xndata.ChildNodes.Count; i++)
                {
                    XmlNode xnList = xndata.ChildNodes[i];

                    // A field becomes a decimal column only when the design file marks it Number
                    // and the data node has no href. A linked field stays a string because it will
                    // hold anchor HTML.
                    xn = xnldoc2.SelectSingleNode("//*/" + xnList.Name + "[@FieldType='Number']");
                    if (xn != null && xn.Attributes["FieldType"].Value == "Number" && xnList.Attributes["href"]==null)
                    {
                        TheTable.Columns.Add(xnList.Name, typeof(decimal));
                    }
                    else
                    {
                        TheTable.Columns.Add(xnList.Name);
                    }
                }

                //增加显示索引
                TheTable.Columns.Add("RPTItemIndex").DefaultValue = "";

                //装载列的值      
                IEnumerator TheEumerator;
                TheEumerator = xnls.GetEnumerator();
                while (TheEumerator.MoveNext())
                {
                    //取得数据行
                    DataRow dr = TheTable.NewRow();
                    xndata = (XmlNode)TheEumerator.Current;
                    for (int i = 0; i < xndata.ChildNodes.Count; i++)
                    {
                        XmlNode xnList = xndata.ChildNodes[i];
                        // Every value is HTML-encoded before it is stored, so a decimal column
                        // receives the encoded text and it must still convert.
                        dr[i] = HttpUtility.HtmlEncode(xnList.InnerText);
                        if (xnList.Attributes["href"] != null && (xnList.Attributes["href"]).ToString() != "")
                        {
                            // The link gets "&sHistoryUrl=true" appended and opens in the parent
                            // window, replacing the page that holds this frame.
                            sUrl = xnList.Attributes["href"].Value + "&sHistoryUrl=true";
                            dr[xnList.Name] = "<a href='" + HttpUtility.HtmlAttributeEncode(sUrl) + "'" + " target=_parent>" + HttpUtility.HtmlEncode(xnList.InnerText) + "</a>";
                        }
                    }

                    TheTable.Rows.Add(dr);
                    // Changes are committed after each row is added.
                    TheTable.AcceptChanges();
                }

                return TheTable;
            }
           
        }


        /// <summary>
        /// Called with a column name when a header is clicked, and with two empty strings on the
        /// first load and on export.
        /// </summary>
        public void BindData(string sFilterName, string sFilterText)
        {
            DataTable TheTable = ShowFilterDataFromXml(sFilterName, sFilterText);

            string sXMLPath4 = Server.MapPath("../ReportDisplay/FieldCustom.xml");
                // A clicked column sorts the table by that column, then AddTotalRow adds totals
                // for it with its last argument false.
                if (sFilterName != "")//点击一列时进入，排序
                {
                    TheTable = new RPTPublicMethod().SortTable(TheTable,sFilterName);
                    TheTable = new RPTPublicMethod().AddTotalRow(TheTable, sFilterName, this.Page.ID, nGetUserID(), sXMLPath4,false);
                }
                else//初始装载时进入
                {
                    try
                    {
                        // On the first load totals are built on TotalPrices with the last argument
                        // true. If AddTotalRow throws, the error is logged and the unsorted table
                        // without totals is bound instead.
                        sFilterName = "TotalPrices";
                        TheTable = new RPTPublicMethod().AddTotalRow(TheTable, sFilterName, this.Page.ID, nGetUserID(), sXMLPath4, true);
                    }
                    catch (Exception ex)
                    {
                        CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "空置房间明细表", "BindData", ex.Message);
                    }
                }           

                // AddTotalRow's result decides whether the grid is bound at all.
                if (TheTable != null)
                {
                    this.dgdReport.DataSource = TheTable;
                    this.dgdReport.DataBind();
                }
           
        }

        #endregion

        #region //生成Excel输出
        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinds using the filter selections already saved in the user's XML before the grid
            // is exported.
            BindData("", "");
            // The detail label may hold "&nbsp;", which is turned into a plain space for the Excel
            // title.
            string titlename = this.lblTitle.Text + "  " + this.lblDetail.Text.Replace("&nbsp;", " ");
            ExportExcel.exportToExcel(
                this.Response,
                this.Server,
                this.dgdReport,
                titlename,
                "",
                "",
                "",
                "");
        }
        #endregion

        #region 设置FOOTER及汇总行中的的颜色
        protected void dgdReport_ItemDataBound(object source, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // RPTItemIndex defaults to an empty string, so only rows given a subtotal or total
                // label by AddTotalRow match the checks below.
                string sItemIndex = (string)DataBinder.Eval(e.Item.DataItem, "RPTItemIndex");
                try
                {
                    //如果是小计或总计行，加载行显示颜色
                    if (sItemIndex.IndexOf("小计：") >= 0)
                    {
                        // A total row shows its label in the first cell, in place of a row number.
                        e.Item.Cells[0].Text = sItemIndex;
                        e.Item.BackColor = Color.DarkGoldenrod;
                    }
                    else if (sItemIndex.IndexOf("总计：") >= 0)
                    {
                        e.Item.Cells[0].Text = sItemIndex;
                        e.Item.BackColor = Color.Yellow;
                    }

                    //用Header的Width填充footer
                    if (e.Item.ItemIndex == 0)
                    {
                        // Widths come from the last header row, which must have at least as many
                        // cells as the grid has columns; otherwise the exception is logged.
                        int iIndex = tblHead.Rows.Count - 1;
                        for (int i = 0; i < dgdReport.Columns.Count; i++)
                        {
                            e.Item.Cells[i].Attributes.Add("width", tblHead.Rows[iIndex].Cells[i].Attributes["width"]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "加载小计和总计行中的颜色", "dgdReport_ItemDataBound", ex.Message);
                }

                //加载序号
                try
                {
                    // The counter lives in the session and restarts at 1 on the first item, and
                    // total rows are not counted. For example, data, data, subtotal, data shows 1,
                    // 2, the label, 3.
                    if (e.Item.ItemIndex == 0)
                    {
                        Session["Report_ItemIndex"] = 1;
                        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                    }
                    else if ((sItemIndex.IndexOf("小计：") < 0) && (sItemIndex.IndexOf("总计：") < 0))
                    {
                        Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString()) + 1;
                        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "增加序号", "dgdReport_ItemDataBound", ex.Message);
                }
            }
        }
        #endregion


        /// <summary>
        /// Takes the history URL stored in the user's XML and sends script that moves the parent
        /// window there.
        /// </summary>
        private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //取得全局的历史地址
            string sXMLPath = this.Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
            ReportMng rpobj = new ReportMng();
            string sHistoryUrl = rpobj.GetHistoryUrl(sXMLPath);

            // An empty stored URL leaves the page as it is.
            if (sHistoryUrl != "")
                Response.Write("<script language= javascript>parent.location.href=\"" + sHistoryUrl + "\";</script>");
        }

        /// <summary>
        /// Swaps the grid for the field-customisation control, pointed at this report's design file
        /// and its EmptyHouse node.
        /// </summary>
        private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            DivSaleData.Visible = false;
            MyUCCustomField.Visible = true;

            //取得XML地址
            string sXMLPath3 = this.Server.MapPath("ReportXml/EmptyHouseDetail.xml");
            string sXMLPath_Field = "EmptyHouseDetail/ReportData/EmptyHouse";

            ((UCCustomField)MyUCCustomField).CustomField(nGetUserID(), sXMLPath3, sXMLPath_Field);
        }

        /// <summary>
        /// Builds the header table and grid columns from the user's field settings and the design
        /// file. It runs on every request because the columns are built in code.
        /// </summary>
        public void DisplayHeadAndField()
        {
            //取得XML路径
            string sXMLFilePath = this.Server.MapPath("../../");
            string sFieldPath = "EmptyHouseDetail/ReportData/EmptyHouse/";
            string sDesignPath = "StatisticReport/SalesReport/ReportXml/EmptyHouseDetail.xml";
            string sXMLPath_Head = "EmptyHouseDetail/ReportData/EmptyHouse";
            this.sSortTable = new RPTPublicMethod().sDisplayHeadAndFieldFromXml(dgdReport, tblHead, nGetUserID(), sXMLFilePath, this.Page.ID,
                sFieldPath, this.Page, sDesignPath, sXMLPath_Head);

            // Removes the last character of the returned sort string, which is also the only one
            // when its length is 1.
            if (this.sSortTable.Length >= 1)
                this.sSortTable = this.sSortTable.Remove(this.sSortTable.Length - 1, 1);

            //当有双表头时，修改其放数据空间
            if (tblHead.Rows.Count > 1)
            {
                // A header with more than one row leaves 290 for the data area, and a single-row
                // header leaves 310.
                Div2.Style.Add("height", "290");
            }
            else
            {
                Div2.Style.Add("height", "310");//当无双表头时，给予第二个Dev较大的显示空间
            }
        }     
	}
}
