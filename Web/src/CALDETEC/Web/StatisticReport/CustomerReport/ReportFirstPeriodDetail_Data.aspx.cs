/*
 * Builds the first-period detail report shown inside the selection page's frame. On first load,
 * GetParameter copies query parameters into hidden text boxes, and LoadData parses them back and
 * asks ReportMng to write the report data. ShowFilterDataFromXml then reads the per-user
 * "<userID>.xml" file two folders up, applies the filter selections stored in it, and turns the
 * matching nodes into a DataTable. BindData adds sorting and subtotal/total rows through
 * RPTPublicMethod and binds the grid. DisplayHeadAndField rebuilds the grid columns and the header
 * table on every request. The ItemDataBound handler then colors total rows, aligns widths and
 * numbers rows through a session counter.
 */
using System;
using System.Web;
using System.Data;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Toolkit;
using System.Xml;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	public class ReportFirstPeriodDetail_Data : PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		/// <summary>
		/// The txt* boxes carry the request parameters from GetParameter to LoadData, which parses
		/// them again, so their text must stay parseable as dates or integers.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtBuildingID;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtRegionID;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		protected System.Web.UI.WebControls.TextBox txtHistoryUrl;
		protected System.Web.UI.WebControls.Table tblHead;
		protected System.Web.UI.WebControls.ImageButton ibtSet;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.UserControl MyUCCustomField;
        protected System.Web.UI.WebControls.TextBox txtCustomerName;
        /// <summary>
        /// Filled by DisplayHeadAndField on every request, with its last character removed when it
        /// is not empty.
        /// </summary>
        public string sSortTable;
		/// <summary>
		/// A postback only rebuilds headers and columns, so the grid layout exists before handlers
		/// such as the Excel export bind again.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				ibtHistoryback.Visible = false;
				GetParameter();
				LoadData();
                MyUCCustomField.Visible = false;
			}
			else
			{
				DisplayHeadAndField();
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
            // The fixed page ID is passed as a key to AddTotalRow and to
            // sDisplayHeadAndFieldFromXml, so renaming it changes which stored field settings are
            // found.
            Page.ID = "ReportFirstPeriodDetail_Data";
			this.dgdReport.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdReport_ItemDataBound);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Both dates default to today's short date string. An ID that is missing or equal to "0"
		/// becomes "-1", so nProjectID=0 gives "-1" and nProjectID=12 gives "12".
		/// </summary>
		private void GetParameter()
		{
			string sStartDate = System.DateTime.Now.ToShortDateString();
			if (Request.Params["dtStartDate"] != null)
				sStartDate = Request.Params["dtStartDate"].ToString();
			txtStartDate.Text = sStartDate;
			
			string sEndDate = System.DateTime.Now.ToShortDateString();
			if (Request.Params["dtEndDate"] != null)
				sEndDate = Request.Params["dtEndDate"].ToString();
			txtEndDate.Text = sEndDate;

			string sProjectID = "-1";
			if (Request.Params["nProjectID"] != null && Request.Params["nProjectID"].ToString() != "0")
				sProjectID = Request.Params["nProjectID"].ToString();
			txtProjectID.Text = sProjectID;

			string sRegionID = "-1";
			if (Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString() != "0")
				sRegionID = Request.Params["nRegionID"].ToString();
			txtRegionID.Text = sRegionID;

			string sBuildingID = "-1";
			if (Request.Params["sBuildingID"] != null && Request.Params["sBuildingID"].ToString() != "0")
				sBuildingID = Request.Params["sBuildingID"].ToString();
			txtBuildingID.Text = sBuildingID;
		}

		/// <summary>
		/// Throws if Session["nUserID"] is missing or a text box holds a value that will not parse.
		/// The ReportMng call gets the same folder and user ID that ShowFilterDataFromXml later
		/// uses to build its file path.
		/// </summary>
		private void LoadData()
		{
			DateTime dtStartDate = System.DateTime.Parse(txtStartDate.Text);
			DateTime dtEndDate = System.DateTime.Parse(txtEndDate.Text);
			int nUserID = System.Int32.Parse(Session["nUserID"].ToString());
			string sWebPath = Server.MapPath("../../");
            string sCustomerName = "";
            if (Request.Params["sCustomerName"]!= null)
                sCustomerName = Request.Params["sCustomerName"].ToString();
			
            ReportConditionDetail objCondition = new ReportConditionDetail();
			objCondition.nProjectID = System.Int32.Parse(txtProjectID.Text);
			objCondition.nRegionID = System.Int32.Parse(txtRegionID.Text);
			objCondition.nBuildingID = System.Int32.Parse(txtBuildingID.Text);
			objCondition.dtBegingDate = System.DateTime.Parse(txtStartDate.Text);
			objCondition.dtEndDate = System.DateTime.Parse(txtEndDate.Text);
            objCondition.sCustomerName = sCustomerName;
			ReportMng objReportMng = new ReportMng();
			objReportMng.WriteFirstPeriodDetailToXml(objCondition,sWebPath,nUserID);
			
			if (Request.Params["sName"] != null)
				lblDetail.Text = "项目名称："+HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
			lblDetail.Text += "&nbsp;&nbsp;统计日期：从"+dtStartDate.ToShortDateString()+"至"+dtEndDate.ToShortDateString();
			// Columns must exist before BindData binds, because the grid is laid out from the
			// field settings.
			DisplayHeadAndField();
            
            BindData("", "");
		}

		/// <summary>
		/// An empty sFilterName changes no stored filter and only reapplies the selections already
		/// saved in the file.
		/// </summary>
		private DataTable ShowFilterDataFromXml(string sFilterName, string sFilterText)
		{
			int nUserID = nGetUserID();

			XmlDocument objXmlDoc = new XmlDocument();
			string sDataFilePath = Server.MapPath("../../"+nUserID.ToString()+".xml");
			objXmlDoc.Load(sDataFilePath);
			string sFilterSql = "";
            string sHistoryUrl = "";
			if (Request.Params["sHistoryUrl"] != null)
				sHistoryUrl = Request.Params["sHistoryUrl"].ToString();
			RPTPublicMethod objRPTPublicMethod = new RPTPublicMethod();
			objRPTPublicMethod.ShowHistoryback(objXmlDoc,ibtHistoryback,sHistoryUrl,sDataFilePath);

			DataTable objdt = new DataTable();

			string sql = "";
			string sPath = "FirstPeriodDetailReport/FilterGroup";
			XmlNode objxmlnode;
			if (sFilterName != "")
			{
				objxmlnode = objXmlDoc.SelectSingleNode(sPath + "/" + sFilterName);
				// The first use of a filter name creates its element with one unselected, empty
				// FilterValue and saves it, so the later steps always have a FirstChild to clone.
				if (objxmlnode == null)
				{
					objxmlnode = objXmlDoc.SelectSingleNode(sPath);
					XmlElement objXmlElement = objXmlDoc.CreateElement(sFilterName);
					objxmlnode.AppendChild(objXmlElement);
					XmlElement objXmlElementChild = objXmlDoc.CreateElement("FilterValue");
					objXmlElement.AppendChild(objXmlElementChild);
					objXmlElementChild.SetAttribute("Text","");
					objXmlElementChild.SetAttribute("SelectFlag","0");
					objXmlDoc.Save(sDataFilePath);
					objxmlnode = objxmlnode.SelectSingleNode(sFilterName);
				}
				if (objxmlnode != null)
				{
					// A comma list replaces every value with selected ones: "A,B" gives two
					// FilterValue nodes, Text "A" and "B", each with SelectFlag 1. "-1" resets the
					// group to a single unselected empty value. "" changes nothing, but the file
					// is still saved.
					string[] sTextArray = sFilterText.Split(',');
					if (sFilterText != "-1" && sFilterText != "")
					{
						XmlNode objxmlnodechild = objxmlnode.FirstChild.Clone();
						objxmlnode.RemoveAll();
						for (int i=0;i <sTextArray.Length;i++)
						{
							XmlNode objxmlnodeNew = objxmlnodechild.Clone();
							objxmlnodeNew.Attributes["SelectFlag"].Value = "1";
							objxmlnodeNew.Attributes["Text"].Value = sTextArray[i].ToString();
							objxmlnode.AppendChild(objxmlnodeNew);
						}
					}
					else if(sFilterText == "-1")
					{
						XmlNode objxmlnodechild = objxmlnode.FirstChild.Clone();
						objxmlnode.RemoveAll();
						objxmlnodechild.Attributes["SelectFlag"].Value = "0";
						objxmlnodechild.Attributes["Text"].Value = "";
						objxmlnode.AppendChild(objxmlnodechild);
					}
					objXmlDoc.Save(sDataFilePath);
				}
			}
			// Collects selected values from all groups in document order, so the values of one
			// group come out next to each other.
			sPath = "FirstPeriodDetailReport/FilterGroup//FilterValue[@SelectFlag='1']";
			XmlNodeList nodelist=objXmlDoc.SelectNodes(sPath);
			string sOldParentName = "";
			if (nodelist != null && nodelist.Count > 0)
			{
				foreach (XmlNode node in nodelist)
				{
					// Values of the same group are joined with "or" and groups are joined with
					// "and". For example, Region A, Region B and Status X give [(Region='A' or
					// Region='B' ) and ( Status='X' )].
					if (sOldParentName == node.ParentNode.Name)
						sFilterSql += " or "+node.ParentNode.Name+"='"+node.Attributes["Text"].Value+"' ";
					else if (sFilterSql == "")
						sFilterSql += "[("+node.ParentNode.Name+"='"+node.Attributes["Text"].Value+"' ";
					else
						sFilterSql += ") and ( "+node.ParentNode.Name+"='"+node.Attributes["Text"].Value+"' ";
					sOldParentName = node.ParentNode.Name;
				}
				sFilterSql += ")]";
			}

			TraceDebug.nWriteLog(3, "报表（签约）", "首期款信息", sFilterSql);
			// With no selections the predicate is empty and every FirstPeriod node matches.
			sPath = "FirstPeriodDetailReport/ReportData/FirstPeriod"+sFilterSql;
			XmlNodeList objParentNodeList = objXmlDoc.SelectNodes(sPath);
			// When nothing matches, the returned table has no columns at all.
			if (objParentNodeList.Count == 0)
				return objdt;
			// Columns come from the first matching node. Later rows are filled by position, so
			// each node needs the same children in the same order.
			objxmlnode = objParentNodeList.Item(0);
			for (int i=0;i < objxmlnode.ChildNodes.Count;i++)
			{
				XmlNode objXmlNodeChild= objxmlnode.ChildNodes[i];
				objdt.Columns.Add(objXmlNodeChild.Name);
			}
			// ItemDataBound reads this extra column to spot subtotal and total rows. Ordinary rows
			// keep the empty default.
			objdt.Columns.Add("RPTItemIndex").DefaultValue = "";
			foreach (XmlNode objXmlNode in objParentNodeList)
			{
				DataRow row = objdt.NewRow();
				for (int i=0;i < objXmlNode.ChildNodes.Count;i++)
				{
					XmlNode objXmlNodeChild= objXmlNode.ChildNodes[i];
					row[i] = HttpUtility.HtmlEncode(objXmlNodeChild.InnerText);
					// A child with an href becomes a link with "&sHistoryUrl=true" appended. It
					// targets _parent, so it navigates the page that holds this frame.
					if (objXmlNodeChild.Attributes["href"] != null && objXmlNodeChild.Attributes["href"].ToString() != "")
					{
						sql = objXmlNodeChild.Attributes["href"].Value+"&sHistoryUrl=true";
						row[objXmlNodeChild.Name] = "<a href='"+HttpUtility.HtmlAttributeEncode(sql)+"' target=_parent>"+HttpUtility.HtmlEncode(objXmlNodeChild.InnerText)+"</a>";
					}
				}
				objdt.Rows.Add(row);
				objdt.AcceptChanges();
			}
			return objdt;
		}
		
		/// <summary>
		/// With a filter name, the table is sorted and totalled on that column. Otherwise totals
		/// are grouped on FinishTime. If that throws, the error is logged and the untotalled table
		/// is still bound.
		/// </summary>
		public void BindData(string sFilterName, string sFilterText)
		{
			DataTable dt = ShowFilterDataFromXml(sFilterName, sFilterText);
			// All report pages share this field layout file, and each uses its Page.ID as the key.
			string sPageFieldFilePath = Server.MapPath("../ReportDisplay/FieldCustom.xml");
			if (sFilterName != "")
			{
				dt = new RPTPublicMethod().SortTable(dt, sFilterName);
				dt = new RPTPublicMethod().AddTotalRow(dt, sFilterName, Page.ID, nGetUserID(), sPageFieldFilePath, false);
			}
			else
			{
                try
                {
                    sFilterName = "FinishTime";
                    dt = new RPTPublicMethod().AddTotalRow(dt, sFilterName, Page.ID, nGetUserID(), sPageFieldFilePath, true);
                }
                catch (Exception ex)
                {
                    TraceDebug.nWriteLog(4, "首期款明细表", "BindData", ex.Message);
                }
			}
			if (dt != null)
			{
				dgdReport.DataSource = dt;
				dgdReport.DataBind();
			}
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinding with empty arguments still applies the stored selections, but it drops any
			// sort chosen through BindData. The export title turns &nbsp; back into spaces.
			BindData("", "");
			string sTitle = lblTitle.Text+"  "+lblDetail.Text.Replace("&nbsp;", " ");
			ExportExcel.exportToExcel(Response, Server, dgdReport, sTitle,"","","","");
		}

		//加载小计和总计行中的颜色
		protected void dgdReport_ItemDataBound(object source, DataGridItemEventArgs e)
		{
			// Only data rows are handled, and header and footer rows are skipped. sRPTItemIndex is
			// "" unless a total row set it.
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				string sRPTItemIndex = (string)System.Web.UI.DataBinder.Eval(e.Item.DataItem, "RPTItemIndex");
				try
				{
					// A subtotal or total row shows its marker text in the first cell, colored
					// DarkGoldenrod or Yellow.
					if (sRPTItemIndex.IndexOf("小计：") >=0)
					{
						e.Item.Cells[0].Text = sRPTItemIndex;
						e.Item.BackColor = Color.DarkGoldenrod;
					}
					else if (sRPTItemIndex.IndexOf("总计：") >=0)
					{
						e.Item.Cells[0].Text = sRPTItemIndex;
						e.Item.BackColor = Color.Yellow;
					}
					// The grid and tblHead are separate tables, so the first data row copies the
					// widths of the header's last row. A cell count mismatch is caught and logged.
					if (e.Item.ItemIndex == 0)
					{
						int headerRowCount = tblHead.Rows.Count - 1;
						for (int i = 0;i < dgdReport.Columns.Count ;i++)
						{
							e.Item.Cells[i].Attributes.Add("width",tblHead.Rows[headerRowCount].Cells[i].Attributes["width"]);
						}
					}
				}
				catch(Exception ex)
				{
					TraceDebug.nWriteLog(4, "加载小计和总计行中的颜色", "dgdReport_ItemDataBound", ex.Message);
				}
				
				try
				{
					// Row 0 resets the session counter to 1, and each later ordinary row adds one.
					// Marker rows keep their text and do not advance the count, so plain, plain,
					// subtotal, plain shows 1, 2, subtotal, 3.
					if (e.Item.ItemIndex == 0)
					{
						Session["Report_ItemIndex"] = 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
					else if (sRPTItemIndex.IndexOf("小计：") < 0 && sRPTItemIndex.IndexOf("总计：") < 0)
					{
						Session["Report_ItemIndex"] = Int32.Parse(Session["Report_ItemIndex"].ToString()) + 1;;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
				}
				catch(Exception ex)
				{
					TraceDebug.nWriteLog(4, "增加序号", "dgdReport_ItemDataBound", ex.Message);
				}
				
			}
		}

		//**添加：上一页检索**//

		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Reads the stored return URL from the per-user file and makes the parent window
			// navigate to it. It does nothing when the URL is empty.
			int nUserID = nGetUserID();
			string sDataFilePath = Server.MapPath("../../"+nUserID.ToString()+".xml");
			ReportMng objReportMng = new ReportMng();
			string sHistoryUrl = objReportMng.GetHistoryUrl(sDataFilePath);
			if (sHistoryUrl != "")
				Response.Write("<script language= javascript>parent.location.href=\""+sHistoryUrl+"\";</script>");
		}

		/// <summary>
		/// Swaps the data area for the field-customization control and points it at the report's
		/// template XML and its FirstPeriod node path.
		/// </summary>
		private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DivSaleData.Visible = false;
			MyUCCustomField.Visible = true;
			//取得xml路径
			string sWebPath = Server.MapPath("ReportXml/FirstPeriodDetailReport.xml");
			string sPath = "FirstPeriodDetailReport/ReportData/FirstPeriod";
			((ReportDisplay.UCCustomField)MyUCCustomField).CustomField(nGetUserID(),sWebPath,sPath);
		}
		/// <summary>
		/// Builds grid columns and the header table from the user's saved fields for this Page.ID,
		/// falling back to the default template file.
		/// </summary>
		public void DisplayHeadAndField()
		{
			
			string sWebPath = Server.MapPath("../../");
			string sColumnXmlParentNodeName = "FirstPeriodDetailReport/ReportData/FirstPeriod/";
			string sDefalutFieldFilePath = "StatisticReport/CustomerReport/ReportXml/FirstPeriodDetailReport.xml";
			string sColumnXmlPath = "FirstPeriodDetailReport/ReportData/FirstPeriod";
			 sSortTable = new RPTPublicMethod().sDisplayHeadAndFieldFromXml(dgdReport,tblHead,nGetUserID(),sWebPath,Page.ID,sColumnXmlParentNodeName,this.Page,sDefalutFieldFilePath,sColumnXmlPath); 

			if (sSortTable.Length >=1)
				sSortTable = sSortTable.Remove(sSortTable.Length-1,1);
			// A multi-row header gets a shorter scroll area, 295 against 315.
			if (tblHead.Rows.Count > 1)
				Div2.Style.Add("height","295");
			else
				Div2.Style.Add("height","315");
		}
	}
}
