/*
 * Builds the owner detail report shown inside the selection page's frame. On the first request the
 * query values are copied into hidden text boxes, ReportMng writes the report data into a per-user
 * XML file in the site root named after Session["nUserID"], and the grid is laid out and bound.
 * ShowFilterDataFromXml reads that file, saves any new filter choice back into it, turns the
 * chosen filter values into an XPath predicate and copies the matching HouseOwner nodes into a
 * DataTable. BindData adds subtotal and total rows, and the ItemDataBound handler colours those
 * rows and numbers the ordinary ones through a session counter. On postback only the header and
 * columns are rebuilt from XML.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using CALDETEC.Web.StatisticReport;
using CALDETEC.Web.PublicPage;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// ReportHouseOwnerDetai_Data 的摘要说明。
	/// </summary>
	public class ReportHouseOwnerDetail_Data : PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
        protected System.Web.UI.WebControls.Label lblDetail;
        protected System.Web.UI.WebControls.DataGrid dgdReport;
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.TextBox txtProjectID;
        protected System.Web.UI.WebControls.TextBox txtRegionID;
        protected System.Web.UI.WebControls.TextBox txtBuildingID;
        protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
        protected System.Web.UI.WebControls.ImageButton ibtSet;
        protected System.Web.UI.WebControls.TextBox txtLocation;
        protected System.Web.UI.WebControls.Table tblHead;
        public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.UserControl MyUCCustomField;

		/// <summary>
		/// LoadData parses its dates and IDs from the text boxes, so GetParameter must run first.
		/// Postbacks do not rebind data here; grid data is bound again only by BindData calls such
		/// as the export handler.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.IsPostBack)
			{  
				// ShowFilterDataFromXml later passes this button to ShowHistoryback together with
				// the sHistoryUrl parameter.
				ibtHistoryback.Visible = false;
                GetParameter();
                LoadData();
                MyUCCustomField.Visible = false;
			}
            else
            {
                this.DisplayHeadAndField();
            }
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Page.ID is set after the base and CALDETEC_PageInit calls and is later used as the key
		/// for AddTotalRow and sDisplayHeadAndFieldFromXml. The ItemDataBound handler is attached
		/// here instead of in InitializeComponent.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            CALDETEC_PageInit(this);
            this.Page.ID = "ReportHouseOwnerDetail_Data";//修改当前页的ID时必须改相应的fieldCustomer.xml文件中的ID号
            dgdReport.ItemDataBound += new DataGridItemEventHandler(dgdReport_ItemDataBound);
		}
        /// <summary>
        /// Holds the string returned by sDisplayHeadAndFieldFromXml with its last character
        /// removed; it is public and not read elsewhere in this class.
        /// </summary>
        public string sSortTable;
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
        /// 从父页面得到参数
        /// </summary>
        private void GetParameter()
        {
            //==================查询条件
            //开始日期
            string startDate = System.DateTime.Now.ToShortDateString();
            // Request.Params looks in the query string, form, cookies and server variables; a
            // missing date defaults to today.
            if (Request.Params["dtStartDate"] != null)
                startDate = Request.Params["dtStartDate"].ToString();
            txtStartDate.Text = startDate;
            //结束日期
            string endDate = System.DateTime.Now.ToShortDateString();
            if (Request.Params["dtEndDate"] != null)
                endDate = Request.Params["dtEndDate"].ToString();
            txtEndDate.Text = endDate;
            //===================当前选择节点的ID 项目ID,城市ID
            string projectID = "-1";
            // A missing value and "0" both become "-1"; for example nProjectID=0 gives "-1" and
            // nProjectID=12 gives "12". Region and building follow the same rule.
            if (Request.Params["nProjectID"] != null)
            {
                if (Request.Params["nProjectID"].ToString() != "0")
                    projectID = Request.Params["nProjectID"].ToString();
            }
            txtProjectID.Text = projectID;
            //区域ID
            string regionID = "-1";
            if (Request.Params["nRegionID"] != null)
            {
                if (Request.Params["nRegionID"].ToString() != "0")
                    regionID = Request.Params["nRegionID"].ToString();
            }
            txtRegionID.Text = regionID;
            //楼宇ID
            string buildingID = "-1";
            if (Request.Params["sBuildingID"] != null)
            {
                if (Request.Params["sBuildingID"].ToString() != "0")
                    buildingID = Request.Params["sBuildingID"].ToString();
            }
            txtBuildingID.Text = buildingID;
        }
        /// <summary>
        /// 由基础数据表生成业主资料明表的显示数据表, 初始化报表，写XML文件
        /// </summary>
        private void LoadData()
        {
            // DateTime.Parse throws if the text is not a date; GetParameter copies dtStartDate and
            // dtEndDate without checking them.
            DateTime startDate = DateTime.Parse(txtStartDate.Text);
            DateTime endDate = DateTime.Parse(txtEndDate.Text);
            // The user ID must be in session; it names the XML file that
            // WriteHouseOwnerDetailToXml fills and ShowFilterDataFromXml reads from the same root
            // path.
            int nUserID = int.Parse(Session["nUserID"].ToString());
            string sPath = Server.MapPath("../../");
            string sCustomerName = "";
            if (Request.Params["sCustomerName"] != null)
                sCustomerName = Request.Params["sCustomerName"].ToString();
            //由基础数据表--------报表显示数据表 && 并写XML文件
            new CALDETEC.BusinessRules.ReportMng().WriteHouseOwnerDetailToXml(startDate, endDate, txtProjectID.Text, txtRegionID.Text, txtBuildingID.Text, nUserID, sPath, sCustomerName);
            //显示日期和系统名称
            if (Request.Params["sName"] != null)
                lblDetail.Text = "项目名称：" + HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
            // Appended with += so the date range follows the project name when sName was given.
            lblDetail.Text += "&nbsp;&nbsp;统计日期：从" + startDate.ToShortDateString() + "至" + endDate.ToShortDateString();
            //显示表头和字段
            this.DisplayHeadAndField();
            // An empty filter name makes BindData group totals by ContractTime; selections already
            // saved in the XML are still applied.
            BindData("", "");
        }
		/// <summary>
        /// 由报表显示数据表，经筛选，显示报表。
		/// </summary>
		/// <param name="sFilter"></param>
		/// <returns></returns>
        private DataTable ShowFilterDataFromXml(string sFilterName, string sFilterText) 
		{
			//读xml 文件
			int nUserID = int.Parse(Session["nUserID"].ToString());
			// Loading throws if the per-user file has not been written yet, so LoadData must have
			// run for this user before.
			XmlDocument xmldoc = new XmlDocument();
			string spath=Server.MapPath("../../" + nUserID.ToString() + ".xml");
			xmldoc.Load(spath);
			string sHistoryUrl="";
			string sXmlPath="";
            if (Request.Params["sHistoryUrl"] != null)
			{
                sHistoryUrl = Request.Params["sHistoryUrl"].ToString();
			}
            new RPTPublicMethod().ShowHistoryback(xmldoc, ibtHistoryback, sHistoryUrl, spath);
			DataTable dtTable =  new DataTable();	    
			string strFile="";
			string sTemp="";
			IEnumerator myEnumerator;
			XmlNodeList xnlFilterNodeList;
			XmlNode xn,newxn;
			int i=0;
			XmlElement xmlgroup_el,newxmlgroup_el;
			string[] sFilterTextArr;
			int j;
			XmlNode filternew;
			string sOldFilterNodeName;
			XmlDocument xmlHouseOwnerDetail;
			XmlNode xnSearch;
			XmlNode xnGroup=null;
			DataRow newRow;
			//增加或保存筛选条件的回溯筛选参数
			if(sFilterName!="")
			{
				sTemp="HouseOwnerDetailReport/FilterGroup";
				xn=xmldoc.SelectSingleNode(sTemp + "/" + sFilterName);
				//增加一条新的xml数据
				if (xn==null)
				{
					// A new field gets one placeholder FilterValue with empty Text and SelectFlag
					// "0". It is saved at once and then looked up again, so xn points at the new
					// element.
					xn=xmldoc.SelectSingleNode(sTemp);
                    xmlgroup_el = xmldoc.CreateElement(sFilterName);
					xn.AppendChild(xmlgroup_el);

                    newxmlgroup_el = xmldoc.CreateElement("FilterValue");
                    xmlgroup_el.AppendChild(newxmlgroup_el);
                    newxmlgroup_el.SetAttribute("Text", "");
                    newxmlgroup_el.SetAttribute("SelectFlag", "0");
                    xmldoc.Save(spath);
                    xn = xn.SelectSingleNode(sFilterName);
				}
				//将用户选择的筛选条件保存到Xml中去。
				if(xn!=null)
				{				
					// The text is a comma list; "A,B" becomes two FilterValue nodes with Text "A"
					// and "B", both with SelectFlag "1".
					sFilterTextArr=sFilterText.Split(',');
					//自定义数据
				    if(sFilterText!="-1" && sFilterText!="")
				    {
                        // The first child is cloned as a template before RemoveAll, so the field
                        // needs at least one FilterValue, which the creation step above ensures.
                        // RemoveAll also drops any attributes on the field element itself.
                        newxn = xn.FirstChild.Clone();
					    xn.RemoveAll();
                        for (j = 0; j < sFilterTextArr.Length; j++)
					    {                        
                            filternew = newxn.Clone();
						    filternew.Attributes["SelectFlag"].Value="1";
						    filternew.Attributes["Text"].Value=sFilterTextArr[j].ToString();
                            xn.AppendChild(filternew);
					    }					    
				    }
				    else if(sFilterText=="-1") //全部
				    {
                        // "-1" resets the field to one unselected empty value, so the field no
                        // longer limits the report.
                        newxn = xn.FirstChild.Clone();
                        xn.RemoveAll();
                        newxn.Attributes["SelectFlag"].Value = "0";
                        newxn.Attributes["Text"].Value = "";
                        xn.AppendChild(newxn);
				    }			
					// An empty filter text leaves the values unchanged, but the file is still
					// saved.
					xmldoc.Save(spath);
				}
			}
			//按具体筛选条件筛选报表
			sTemp="HouseOwnerDetailReport/FilterGroup//FilterValue[@SelectFlag='1']";
			// Selected values come in document order, grouped under their field element. Values of
			// one field are joined with "or" and different fields with "and". For example,
			// Building A, Building B and Type X give "[(Building='A'  or Building='B' ) and (
			// Type='X' )]".
			xnlFilterNodeList=xmldoc.SelectNodes(sTemp);
			sOldFilterNodeName="";
			if(xnlFilterNodeList!=null && xnlFilterNodeList.Count>0)
			{
				myEnumerator = xnlFilterNodeList.GetEnumerator();
				while (myEnumerator.MoveNext())
				{
					xn=(XmlNode)myEnumerator.Current;
					if (sOldFilterNodeName==xn.ParentNode.Name)
					{
						strFile+=" or " + xn.ParentNode.Name+"='"+xn.Attributes["Text"].Value +"' ";
					}
					else if(strFile=="")
					{
						strFile+="[(" + xn.ParentNode.Name+"='"+xn.Attributes["Text"].Value +"' ";
					}
					else
					{
						strFile+=") and ( " + xn.ParentNode.Name+"='"+xn.Attributes["Text"].Value +"' ";
					}
					sOldFilterNodeName=xn.ParentNode.Name;
				}
				strFile+=")]";
			}			
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"报表（业主资料明表）","业主资料明表",strFile);
			// When nothing is selected strFile stays empty and every HouseOwner node matches.
			sTemp="HouseOwnerDetailReport/ReportData/HouseOwner" + strFile;
			XmlNodeList xnlList = xmldoc.SelectNodes(sTemp);
			// With no match the table is returned with no columns and no rows.
			if(xnlList.Count==0)
			{
				return dtTable;
			}
            else
            {
                // The template report XML decides which fields are numeric; it is read from a path
                // relative to this page's folder.
                string sXmlFileName = Server.MapPath("ReportXml/HouseOwnerDetailReport.xml");
                string sNodes = "HouseOwnerDetailReport/ReportData/HouseOwner";
                xmlHouseOwnerDetail = new XmlDocument();
                xmlHouseOwnerDetail.Load(sXmlFileName);
                xnSearch = xmlHouseOwnerDetail.SelectSingleNode(sNodes);
                xnGroup = null;
                // Column names come from the first matching node. Values are later stored by
                // position, so every row must list its children in the same order.
                xn = xnlList.Item(0);//生成列标头名称
                for (i = 0; i < xn.ChildNodes.Count; i++)
                {
                    newxn = xn.ChildNodes[i];
                    xnGroup = xnSearch.SelectSingleNode("//*/" + newxn.Name + "[@FieldType='Number']");
                    // Only template fields marked Number that carry no href become decimal
                    // columns. OwnerNum and BuyHouseNum stay text because they are reformatted
                    // with group separators below.
                    if (xnGroup != null && xnGroup.Attributes["FieldType"].Value == "Number" && newxn.Attributes["href"] == null && newxn.Name != "OwnerNum" && newxn.Name != "BuyHouseNum")
                    {
                        dtTable.Columns.Add(newxn.Name, typeof(decimal));
                    }
                    else
                    {
                        dtTable.Columns.Add(newxn.Name);
                    }
                }
                // The handler reads RPTItemIndex to find subtotal and total rows; ordinary rows
                // keep the empty default.
                dtTable.Columns.Add("RPTItemIndex").DefaultValue = "";
                //生成行数据
                myEnumerator = xnlList.GetEnumerator();
                while (myEnumerator.MoveNext())
                {
                    newRow = dtTable.NewRow();
                    xn = (XmlNode)myEnumerator.Current;
                    for (i = 0; i < xn.ChildNodes.Count; i++)
                    {
                        newxn = xn.ChildNodes[i];
                        if (newxn.Name == "OwnerNum" || newxn.Name == "BuyHouseNum")
                        {
                            try
                            {
                                // "12345" becomes "12,345" in the current culture, and text that
                                // does not parse is left as it is. Only the node in memory
                                // changes, because the file is not saved after this point.
                                newxn.InnerText = decimal.Parse(newxn.InnerText).ToString("n0");
                            }
                            catch { }
                        }
                        newRow[i] = HttpUtility.HtmlEncode(newxn.InnerText);
                        // A cell with an href becomes a link that opens in the parent frame.
                        // "&sHistoryUrl=true" is added to the link so the target page receives a
                        // history flag.
                        if (newxn.Attributes["href"] != null && newxn.Attributes["href"].ToString() != "")
                        {
                            sXmlPath = newxn.Attributes["href"].Value + "&sHistoryUrl=true";
                            newRow[newxn.Name] = "<a href='" + HttpUtility.HtmlEncode(sXmlPath) + "' target=_parent>" + HttpUtility.HtmlEncode(newxn.InnerText) + "</a>";
                        }
                    }
                    dtTable.Rows.Add(newRow);
                    dtTable.AcceptChanges();
                }
                return dtTable;
            }
			
		}
		/// <summary>
        /// 显示报表显示数据表，及筛选后报表加小计和总计。同时显示回溯上一页的按钮
		/// </summary>
		public void BindData(string sFilterName,string sFilterText)
		{			
            // With a filter name the rows are sorted by that column, and AddTotalRow groups by it
            // with its last flag set to false.
            DataTable dtTable = this.ShowFilterDataFromXml(sFilterName, sFilterText);	
            string xmlFieldName = Server.MapPath("../ReportDisplay/FieldCustom.xml");
			if(sFilterName!="")
			{
                dtTable = new RPTPublicMethod().SortTable(dtTable, sFilterName);
                dtTable = new RPTPublicMethod().AddTotalRow(dtTable, sFilterName, this.Page.ID, nGetUserID(), xmlFieldName, false);
			}
			else
			{
                // Failures in the ContractTime totals are only logged, and the unsummarised table
                // is bound.
                try
                {
                    sFilterName = "ContractTime";
                    //按时间进行小计和总计，不用排序。
                    dtTable = new RPTPublicMethod().AddTotalRow(dtTable, sFilterName, this.Page.ID, nGetUserID(), xmlFieldName, true);
                }
                catch (Exception e)
                {
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "业主资料明表", "BindData", e.Message);
                }
			}
		
			if(dtTable!=null)
			{							
                dgdReport.DataSource = dtTable;
				dgdReport.DataBind();	
		
			}				
		}
		
        /// <summary>
        /// 导出报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtConcertToExcel_Click(object sender, ImageClickEventArgs e)
        {
            // The grid is rebound with ContractTime totals before export, so the export shows the
            // saved filters but not a grouping chosen by a filter click.
            this.BindData("", "");
            // Non-breaking space entities become plain spaces for the heading line of the export.
            string strAllText = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;", " ");
            ExportExcel.exportToExcel(Response, Server, dgdReport, strAllText,"","","","");
            
        }

        /// <summary>
        /// 显示序号
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void dgdReport_ItemDataBound(object source, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and other row types are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string position = (string)DataBinder.Eval(e.Item.DataItem, "RPTItemIndex");
                //加载小计和总计行中的颜色
                try
                {
                    // Subtotal and total rows show their label in the first cell in place of a row
                    // number and get their own background colour.
                    if (position.IndexOf("小计：") >= 0)
                    {
                        e.Item.Cells[0].Text = position;
                        e.Item.BackColor = System.Drawing.Color.DarkGoldenrod;
                    }
                    else if (position.IndexOf("总计：") >= 0)
                    {
                        e.Item.Cells[0].Text = position;
                        e.Item.BackColor = System.Drawing.Color.Yellow;
                    }
                    // Widths are copied once, on the first data row, from the last header row so
                    // body cells line up with tblHead. This assumes that header row has a cell for
                    // every grid column; any exception is only logged.
                    if (e.Item.ItemIndex == 0)
                    {
                        int iRowstc = this.tblHead.Rows.Count - 1;
                        for (int j = 0; j < this.dgdReport.Columns.Count; j++)
                        {
                            e.Item.Cells[j].Attributes.Add("width", tblHead.Rows[iRowstc].Cells[j].Attributes["width"]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "加载小计和总计行中的颜色", "dgdReport_ItemDataBound", ex.Message);
                }
                //下面记录行的序号
                try
                {
                    // The counter lives in Session["Report_ItemIndex"]. It restarts at 1 on the
                    // first row and rises only on ordinary rows, so the rows data, data, subtotal,
                    // data get the numbers 1, 2, then the label, then 3.
                    if (e.Item.ItemIndex == 0)
                    {
                        Session["Report_ItemIndex"] = 1;
                        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                    }
                    else if (position.IndexOf("小计：") < 0 && position.IndexOf("总计：") < 0)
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
		/// <summary>
		/// The URL is read from the per-user XML and opened in the parent frame by script; an empty
		/// URL does nothing.
		/// </summary>
		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//返回上一页
			string spath=Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
            string url = new CALDETEC.BusinessRules.ReportMng().GetHistoryUrl(spath);
			if(url!="")
				Response.Write ("<script language= javascript>parent.location.href=\"" + url + "\";</script>");
		}

        #region   用户自定义表头和列字段
        /// <summary>
        /// 设置显示字段
        /// </summary>
        private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The report area is hidden while the field chooser is shown. The chooser gets the
            // template XML and the HouseOwner node path to list the fields.
            DivSaleData.Visible = false;
            MyUCCustomField.Visible = true;
            string reportXmlName = Server.MapPath("ReportXml/HouseOwnerDetailReport.xml"); //为空时，数据表中会抛出异常
            string sNodes = "HouseOwnerDetailReport/ReportData/HouseOwner"; //查询基础数据表字段
            CALDETEC.Web.StatisticReport.ReportDisplay.UCCustomField customerField = (CALDETEC.Web.StatisticReport.ReportDisplay.UCCustomField)MyUCCustomField;
            customerField.CustomField(this.nGetUserID(), reportXmlName, sNodes);
        }
        /// <summary>
        /// 根据Xml文件中的字段信息，动态加载表头、列字段和表的长度
        /// </summary>
        public void DisplayHeadAndField()
        {
            // Columns and the tblHead header are built from XML for this user and Page.ID, so the
            // same layout is produced on first load and on every postback.
            string sPath = Server.MapPath("../../");
            string sBasicFieldXml = "HouseOwnerDetailReport/ReportData/HouseOwner/";
            string sXmlFilePath = "StatisticReport/CustomerReport/ReportXml/HouseOwnerDetailReport.xml";
            string sSearchNodeName = "HouseOwnerDetailReport/ReportData/HouseOwner";
            sSortTable = new RPTPublicMethod().sDisplayHeadAndFieldFromXml(dgdReport, tblHead, nGetUserID(), sPath, this.Page.ID, sBasicFieldXml, this.Page, sXmlFilePath, sSearchNodeName);
            // Removes only the last character, and only when the string is not empty.
            if (sSortTable.Length >= 1)
                sSortTable = sSortTable.Remove(sSortTable.Length - 1, 1);
            //仅用于显示查询条件的时候的布局（设置为305的时候，表头只有一行时查询条件会显示到table下面）
            if (tblHead.Rows.Count > 1)
                this.Div2.Style.Add("height", "290");
            else
                this.Div2.Style.Add("height", "310");
        }
        #endregion
    }
}
