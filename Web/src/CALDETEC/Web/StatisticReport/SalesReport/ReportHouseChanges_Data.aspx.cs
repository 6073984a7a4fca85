/*
 * Shows a house-change detail report in a grid, with filtering, subtotals, Excel export and a
 * field-chooser. On first load the query parameters go into hidden text boxes, ReportMng writes
 * the report data to an XML file under the site root, and the header, columns and grid are built.
 * Filter choices live in the per-user XML file (the user id read from session, plus .xml).
 * ShowFilterDataFromXml records each selection under FilterGroup, builds an XPath predicate from
 * every selected value, and turns the matching HouseChanges nodes into a DataTable. BindData sorts
 * that table and adds total rows through RPTPublicMethod. dgdReport_ItemDataBound then colours the
 * subtotal and total rows and numbers the detail rows with a session counter.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Xml;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Web.StatisticReport.ReportDisplay;
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportHouseChanges_Data 的摘要说明。
	/// </summary>
    public class ReportHouseChanges_Data : PageBase
	{
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
        protected System.Web.UI.WebControls.ImageButton ibtSet;
        protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
        protected System.Web.UI.WebControls.Label lblDetail;
        protected System.Web.UI.WebControls.TextBox txtLocation;
        protected System.Web.UI.WebControls.DataGrid dgdReport;
        /// <summary>
        /// These text boxes carry the values GetParameter reads from the query string over to
        /// LoadData, which parses them back into typed values.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtBuildingID;
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected System.Web.UI.WebControls.TextBox txtRegionID;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.TextBox txtProjectID;
        /// <summary>
        /// Hidden by ibtSet_Click while the field-chooser control is shown.
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
        protected System.Web.UI.WebControls.Table tblHead;
        protected System.Web.UI.WebControls.TextBox txtCustomerName;
        protected System.Web.UI.WebControls.TextBox txtType;
        /// <summary>
        /// ibtSet_Click casts this to UCCustomField, so the control placed here must be of that
        /// type.
        /// </summary>
        protected System.Web.UI.UserControl MyUCCustomField;
        protected System.Web.UI.WebControls.TextBox txtHistoryUrl;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

		//加载报表数据
        private void Page_Load(object sender, System.EventArgs e)
		{

			// 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                // Hidden at first; ShowHistoryback, called while the data is filtered, decides
                // whether it shows.
                ibtHistoryback.Visible = false;
                // GetParameter must run before LoadData, because LoadData parses the text boxes
                // that GetParameter fills.
                GetParameter();
                LoadData();
                MyUCCustomField.Visible = false;
            }
            else
            {
                // On postback only the header table and grid columns are rebuilt here, before any
                // click handler runs.
                DisplayHeadAndField();
            }
		}

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
            // Set after base.OnInit; this id is the key that AddTotalRow and
            // sDisplayHeadAndFieldFromXml receive for the per-page field settings.
            this.Page.ID = "ReportHouseChanges_Data";
            dgdReport.ItemDataBound += new DataGridItemEventHandler(dgdReport_ItemDataBound);
        }

        private void InitializeComponent()
        {
            this.ibtHistoryback.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHistoryback_Click);
            this.ibtSet.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSet_Click);
            this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

		/// <summary>
		/// 取得调用QueryBeOfferedDlg.aspx页的参数
		/// </summary>
		private void GetParameter()
		{
            // Missing dates default to today as short date strings; LoadData parses them back with
            // DateTime.Parse under the current culture.
            string sStartDate = System.DateTime.Now.ToShortDateString();
            if (Request.Params["dtStartDate"] != null)
            {
                sStartDate = Request.Params["dtStartDate"].ToString();
            }
            txtStartDate.Text = sStartDate;

            string sEndDate = System.DateTime.Now.ToShortDateString();
            if (Request.Params["dtEndDate"] != null)
            {
                sEndDate = Request.Params["dtEndDate"].ToString();
            }
            txtEndDate.Text = sEndDate;

            // A missing id or "0" both become "-1". For example, nProjectID=0 stores "-1" in
            // txtProjectID.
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

            // The default here is "1", not "-1"; LoadData passes it on as nHouseUseID.
            string sType = "1";
            if (Request.Params["sType"] != null && Request.Params["sType"].ToString() != "0")
            {
                sType = Request.Params["sType"].ToString();
            }
            txtType.Text = sType;

            string sCustomerName = "";
            if (Request.Params["sCustomerName"] != null && Request.Params["sCustomerName"].ToString() != "")
            {
                sCustomerName = Request.Params["sCustomerName"].ToString();
            }
            txtCustomerName.Text = sCustomerName;
		}

		private void LoadData()
		{
            // Needs a numeric nUserID in session; the same id names the per-user XML file read
            // later.
            int nUserID = int.Parse(Session["nUserID"].ToString());
            // This is the site root, two levels up. ShowFilterDataFromXml loads <nUserID>.xml from
            // the same folder.
            string sXmlPath = Server.MapPath("../../");//动态生成xml的路径
            ReportConditionDetail ConditionDetail = new ReportConditionDetail();
            ConditionDetail.nProjectID = int.Parse(txtProjectID.Text);
            ConditionDetail.nRegionID = int.Parse(txtRegionID.Text);
            ConditionDetail.nBuildingID = int.Parse(txtBuildingID.Text);
            ConditionDetail.dtBegingDate = System.DateTime.Parse(txtStartDate.Text);
            ConditionDetail.dtEndDate = System.DateTime.Parse(txtEndDate.Text);
            ConditionDetail.sCustomerName = txtCustomerName.Text;
            ConditionDetail.nHouseUseID = int.Parse(txtType.Text);
            ReportMng Report = new ReportMng();
            // The dates are passed twice, once inside ConditionDetail and once as separate
            // arguments.
            Report.WriteHouseChangesDetailToXml(ConditionDetail, System.DateTime.Parse(txtStartDate.Text), System.DateTime.Parse(txtEndDate.Text), sXmlPath, nUserID);

            //显示条件
            if (Request.Params["sName"] != null)
            {
                // sName comes from the request and is HTML-encoded, because lblDetail.Text is
                // rendered as markup, as the &nbsp; text below shows.
                lblDetail.Text = "项目名称：" + HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
            }
            // Appends with +=, so the date range follows the project name when sName was given, or
            // stands alone when it was not.
            lblDetail.Text += "&nbsp;&nbsp;统计日期：从" + ConditionDetail.dtBegingDate.ToShortDateString() + "至" + ConditionDetail.dtEndDate.ToShortDateString();
			DisplayHeadAndField();
			// An empty filter name changes no stored selection and takes BindData's first-open
			// branch.
			BindData("","");
		}

		/// <summary>
		/// 生成XPath字符串常量
		/// </summary>
		private static string XPathLiteral(string sValue)
		{
			// An XPath 1.0 literal cannot escape its own quote, so the quote the value lacks is
			// chosen. O'Brien becomes "O'Brien". a'b"c becomes concat('a',"'",'b"c').
			if(sValue.IndexOf('\'') < 0)
				return "'" + sValue + "'";
			if(sValue.IndexOf('"') < 0)
				return "\"" + sValue + "\"";
			return "concat('" + sValue.Replace("'", "',\"'\",'") + "')";
		}

		/// <summary>
		/// 筛选数据
		/// </summary>
		/// <param name="sFilterName"></param>
		/// <param name="sFilterText"></param>
		/// <returns></returns>
		private DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText)
		{
			int nUserID = int.Parse(Session["nUserID"].ToString());

			//创建xml对象
			XmlDocument doc = new XmlDocument();
			// One file per user, so every report page and request of that user reads and writes
			// the same document.
			string strPath = Server.MapPath("../../" + nUserID.ToString() + ".xml");//xml路径
			doc.Load(strPath);

			string sHistoryUrl = "";
			string strPath1 = "";
			if(Request.Params["sHistoryUrl"] != null)
			{	
				sHistoryUrl= Request.Params["sHistoryUrl"].ToString();
			}
			//判断上级返回按钮是否显示，如果显示则保存到XML,如果不显示则不需保存
			RPTPublicMethod ob= new RPTPublicMethod();
			ob.ShowHistoryback(doc,ibtHistoryback,sHistoryUrl,strPath);

			DataTable objTable = new DataTable();
			string sFilterSql = "";
			string sXmlPath = "HouseChangesReport/FilterGroup";
			if(sFilterName != "")
			{
				// Each filter is stored as a child element of FilterGroup, named after the
				// filtered column.
				sXmlPath=sXmlPath + "/" + sFilterName;
				XmlNode node = doc.SelectSingleNode(sXmlPath);
				// For a new filter column, a placeholder FilterValue (Text "", SelectFlag "0") is
				// created and saved, then selected again so the code below has a child to use as a
				// template.
				if(node == null)
				{
					node = doc.SelectSingleNode("HouseChangesReport/FilterGroup");//得到节点列表
					XmlElement xmlelement;
					xmlelement = doc.CreateElement(sFilterName);
					node.AppendChild(xmlelement);
					XmlElement xmlelement1;
					xmlelement1 = doc.CreateElement("FilterValue");
					xmlelement.AppendChild(xmlelement1);
					xmlelement1.SetAttribute("Text",	"");
					xmlelement1.SetAttribute("SelectFlag",	"0");
					
					doc.Save(strPath);
					node = node.SelectSingleNode(sFilterName);
				}
				if(node != null)
				{
					// 保存筛选条件到XML
					string[] sTexts = sFilterText.Split(',');

					//选择全部类型则清空之前的数据
					if(sFilterText != "-1" && sFilterText !="")
					{
						// The first child is cloned as a template before RemoveAll, which also
						// strips the group element's attributes. So the group needs at least one
						// FilterValue with Text and SelectFlag attributes. For example, "A,B"
						// leaves two children, Text A and Text B, each with SelectFlag 1.
						XmlNode parent = node.FirstChild.Clone();//初始化
						node.RemoveAll();
						for(int i=0;i<sTexts.Length;i++)
						{
							XmlNode child = parent.Clone();
							child.Attributes["SelectFlag"].Value = "1";
							child.Attributes["Text"].Value = sTexts[i].ToString();
							node.AppendChild(child);
						}
					}
					else if(sFilterText == "-1")
					{//取消全部选择后向XML中写入值
						// "-1" resets the group to a single unselected placeholder. An empty
						// sFilterText leaves the group as it was, but the file is still saved.
						XmlNode Child = node.FirstChild.Clone();
						node.RemoveAll();
						Child.Attributes["SelectFlag"].Value = "0";
						Child.Attributes["Text"].Value = "";
						node.AppendChild(Child);
					}
					doc.Save(strPath);
				}
			}

			// 获取需要筛选的项
			sXmlPath= "HouseChangesReport/FilterGroup//FilterValue[@SelectFlag='1']";
			// The // axis gathers the selected values of every filter group, not only the one just
			// changed.
			XmlNodeList nodeList = doc.SelectNodes(sXmlPath);
			string sNodeList = "";//记录 nodeList 节点编号
			if(nodeList != null  &&  nodeList.Count > 0)
			{
				foreach(XmlNode cnode in nodeList)
				{
					// Values of one group are adjacent in document order, so a change of parent
					// name starts a new and-clause. Status A, Status B and Type X give
					// [(Status='A' or Status='B' ) and ( Type='X' )].
					if(sNodeList == cnode.ParentNode.Name)
					{
						sFilterSql = sFilterSql + " or " + cnode.ParentNode.Name + "=" + XPathLiteral(cnode.Attributes["Text"].Value) + " ";
					}
					else if(sFilterSql == "")
					{
						sFilterSql = sFilterSql + "[(" + cnode.ParentNode.Name + "=" + XPathLiteral(cnode.Attributes["Text"].Value) + " ";
					}
					else
					{
						sFilterSql = sFilterSql + ") and ( " + cnode.ParentNode.Name + "=" + XPathLiteral(cnode.Attributes["Text"].Value) + " ";
					}
					sNodeList = cnode.ParentNode.Name;
				}
				sFilterSql = sFilterSql + ")]";
			}
			TraceDebug.nWriteLog(1, "报表（换房明细表）"  , "换房明细表", sFilterSql);

			// With no selected values the predicate is empty and every HouseChanges row is
			// returned.
			sXmlPath = "HouseChangesReport/ReportData/HouseChanges" + sFilterSql;
			XmlNodeList HouseChangesNodeList = doc.SelectNodes(sXmlPath);//得到全部房屋信息列表
			if(HouseChangesNodeList.Count ==0 )
				return objTable;

			// Columns come from the first row's children, and later rows are copied by position.
			// So every row needs the same child order, and a row with more children than the first
			// would overflow the columns.
			XmlNode HouseChangesNode = HouseChangesNodeList.Item(0);//列表第一个节点
			for(int i=0;i<HouseChangesNode.ChildNodes.Count;i++)
			{
				XmlNode nd = HouseChangesNode.ChildNodes[i];
				objTable.Columns.Add(nd.Name);
			}
			// Added last with a default of "", so it stays empty unless AddTotalRow marks the row
			// as a subtotal or total.
			objTable.Columns.Add("RPTItemIndex").DefaultValue="";

			//绑定数据
			foreach(XmlNode NodeHouseChanges in HouseChangesNodeList)
			{
				DataRow objRow = objTable.NewRow();
				for(int i=0;i<NodeHouseChanges.ChildNodes.Count;i++)
				{
					XmlNode nd = NodeHouseChanges.ChildNodes[i];
					objRow[i] = nd.InnerText;
				}
				objTable.Rows.Add(objRow);
				objTable.AcceptChanges();
			}
			return objTable;

		}

		/// <summary>
		/// 过滤报表明细数据
		/// </summary>
		/// <param name="sFilterName"></param>
		/// <param name="sFilterText"></param>
		public void BindData(string sFilterName,string sFilterText)
		{
			DataTable objTable = ShowFilterDataFromXml(sFilterName,sFilterText);

			string sFieldCustomPath = Server.MapPath("../ReportDisplay/FieldCustom.xml");
			if(sFilterName != "")
			{//对返回的表格数据进行排序
				// Sorting by the filtered column and adding group totals happen only when a filter
				// was just applied.
				objTable = (new RPTPublicMethod()).SortTable(objTable,sFilterName);
				objTable = (new RPTPublicMethod()).AddTotalRow(objTable,sFilterName,this.Page.ID,nGetUserID(),sFieldCustomPath,false);	
			}
			else
            {//第一次打开此页面时增加合计
                try
                {
                    sFilterName = "ApplyDate";
                    // First open totals by ApplyDate with the flag set to true. If that throws,
                    // the error is logged and the untotalled table is still bound.
                    objTable = (new RPTPublicMethod()).AddTotalRow(objTable, sFilterName, this.Page.ID, nGetUserID(), sFieldCustomPath, true);	
                }
                catch (Exception ex)
                {
                    TraceDebug.nWriteLog(4, "换房明细表", "BindData", ex.Message);
                }
            }

			if(objTable != null)
			{
				dgdReport.DataSource = objTable ;
				dgdReport.DataBind();
			}			
		}


		/// <summary>
		/// 转换成excel格式
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds with no new filter, but the selections stored in the XML still apply, so the
			// export shows the current filtered rows with ApplyDate totals.
			BindData("","");
			// &nbsp; is turned back into spaces because the header goes into the Excel output as
			// plain text.
			string Header=lblTitle.Text+"  "+lblDetail.Text.Replace("&nbsp;"," ");
            ExportExcel.exportToExcel(Response, Server, dgdReport, Header, "", "", "", "");
		}

        /// <summary>
        /// 设置汇总行
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void dgdReport_ItemDataBound(object source, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows are touched; header and footer items have no DataItem.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                //防止加入表头行
                string indexNum = (string)System.Web.UI.DataBinder.Eval(e.Item.DataItem, "RPTItemIndex");

                try
                {
                    // The subtotal and total labels stored in RPTItemIndex replace the first cell,
                    // and the row is coloured.
                    if (indexNum.IndexOf("小计：") >= 0)//小计变色
                    {
                        e.Item.Cells[0].Text = indexNum;
                            e.Item.BackColor = Color.DarkGoldenrod;
                    }
                    else if (indexNum.IndexOf("总计：") >= 0)//合计变色
                    {
                        e.Item.Cells[0].Text = indexNum;
                            e.Item.BackColor = Color.Yellow;
                    }
                    // The first data row copies each width attribute from the last row of tblHead,
                    // so the grid lines up with the separate header table. If tblHead has fewer
                    // cells than the grid has columns, the exception is only logged.
                    if (e.Item.ItemIndex == 0)
                    {//设置列宽度

                        //datagrid表头宽度绑定
                        int indexHead = tblHead.Rows.Count - 1;
                        for (int temp = 0; temp < dgdReport.Columns.Count; temp++)
                        {
                            e.Item.Cells[temp].Attributes.Add("width", tblHead.Rows[indexHead].Cells[temp].Attributes["width"]);
                        }
                    }

                }
                catch (Exception ex)
                {
                    TraceDebug.nWriteLog(4, "加载小计和总计行中的颜色", "dgdReport_ItemDataBound", ex.Message);
                }


                try
                {
                    // The counter lives in Session and restarts at item 0, which is numbered 1.
                    // Subtotal and total rows skip it and keep their label. For example, detail,
                    // detail, subtotal, detail shows 1, 2, label, 3.
                    if (e.Item.ItemIndex == 0)
                    {//增加序号
                        Session["Report_ItemIndex"] = 1;
                        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                    }
                    else
                    {
                        if ((indexNum.IndexOf("小计：") < 0) && (indexNum.IndexOf("总计：") < 0))//不是小计行，也不是明细中的总合计行
                        {
                            Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString()) + 1;
                            e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceDebug.nWriteLog(4, "增加序号", "dgdReport_ItemDataBound", ex.Message);
                }

            }
        }

		/// <summary>
		///设置显示栏
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Swaps the grid for the field chooser, which gets the user id, the report definition
			// file and the data node path.
			DivSaleData.Visible = false;
			this.MyUCCustomField.Visible = true;
            // Mapped relative to this page's folder, whereas DisplayHeadAndField names the same
            // file relative to the site root.
            string sAboutFieldXmlPath = Server.MapPath("ReportXml/HouseChangesReport.xml");
            string sXmlDataNodePath = "HouseChangesReport/ReportData/HouseChanges";
            ((UCCustomField)MyUCCustomField).CustomField(nGetUserID(), sAboutFieldXmlPath, sXmlDataNodePath);
 		}

		/// <summary>
		///设置显示栏
		/// </summary>
		public void DisplayHeadAndField()
		{
            RPTPublicMethod objTable = new RPTPublicMethod();
			string SPath = Server.MapPath("../../");
			string sFieldXmlNode = "HouseChangesReport/ReportData/HouseChanges/";
            string sAboutFieldXmlFilePath = "StatisticReport/SalesReport/ReportXml/HouseChangesReport.xml";//相关的 xml文件
            string sListTotalPath = "HouseChangesReport/ReportData/HouseChanges";//用于statistic与 OwnerType.aspx通讯
            // Lays out tblHead and the dgdReport columns from the user's field settings. The
            // returned string, with its last character dropped, is kept in sSortTable: "A,B,"
            // becomes "A,B".
            sSortTable = objTable.sDisplayHeadAndFieldFromXml(dgdReport, tblHead, nGetUserID(), SPath, this.Page.ID, sFieldXmlNode, this.Page, sAboutFieldXmlFilePath, sListTotalPath);
            if (sSortTable.Length >= 1)
            {
                sSortTable = sSortTable.Remove(sSortTable.Length - 1, 1);
            }
            //修改表格高度
            if (tblHead.Rows.Count > 1)
            {
                // A header with more than one row gets a shorter scroll area.
                Div2.Style.Add("height", "295");
            }
            else
            {
                Div2.Style.Add("height", "315");
            }
		}
		

		//返回
		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The history URL is read from the same per-user XML that ShowHistoryback is given.
			string strPath = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");//xml路径
			string url = new ReportMng().GetHistoryUrl(strPath);
			// The URL is written into a quoted script string, so it is JavaScript-encoded. It is
			// only used when it is non-empty and IsNavigableUrl accepts it.
			if(url!="" && IsNavigableUrl(url))
				Response.Write("<script language= javascript>parent.location.href=\"" + HttpUtility.JavaScriptStringEncode(url) + "\";</script>");
		}

		private static bool IsNavigableUrl(string sUrl)
		{
			Uri uri;
			if(!Uri.TryCreate(sUrl.Trim(), UriKind.Absolute, out uri))
				return true;
			return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
		}
		/// <summary>
		/// Filled by DisplayHeadAndField on every load and postback.
		/// </summary>
		public string sSortTable;
	}
}
