/*
 * Builds the project sales report grid from a per-user XML file. On first load it reads the dates
 * and project from the query string, widens the dates to whole months, has ReportMng write the
 * report for that range, and binds it. ShowFilterDataFromXml stores the chosen filter values back
 * into that XML, turns every selected value into an XPath predicate, and copies the matching
 * ProjectSaleInstance nodes into a DataTable; column types come from the template
 * ReportXml/ProjectSaleInstanceReport.xml. BindData has RPTPublicMethod sort and add subtotal and
 * total rows, and the item-bound handler colours those rows and numbers the rest.
 * DisplayHeadAndField runs on every request, postbacks included.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// 项目销售情况报表的数据显示页。
	/// </summary>
	public class ReportProjectSaleInstance_Data : PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		protected System.Web.UI.WebControls.TextBox txtHistoryUrl;
		protected System.Web.UI.WebControls.ImageButton ibtSet;
		protected System.Web.UI.WebControls.Table tblHead;
		/// <summary>
		/// Hidden by ibtSet_Click when the field-customization control is shown in its place.
		/// </summary>
		public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.UserControl MyUCCustomField;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		/// <summary>
		/// Set by DisplayHeadAndField to the string from sDisplayHeadAndFieldFromXml with its last
		/// character removed.
		/// </summary>
		public string sSortTable;
	
		private void Page_Load(object sender, System.EventArgs e)
		{			
			// The customization control stays hidden until ibtSet is clicked.
			if(!IsPostBack)
			{
				ibtHistoryback.Visible = false;
				GetParameter();
				LoadData();
				MyUCCustomField.Visible = false;
			}
			else
			{
				// On postback the header and grid layout are rebuilt, but the XML is not
				// regenerated; data is bound again only by the handlers.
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
			CALDETEC_PageInit(this);
			// This fixed ID is passed as a key to AddTotalRow and sDisplayHeadAndFieldFromXml, so
			// it must stay stable.
			this.Page.ID = "ReportProjectSaleInstance_Data";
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

		/// <summary>
		/// Fills the hidden text boxes that LoadData reads. Missing dates default to today, and a
		/// missing or "0" nProjectID becomes "-1".
		/// </summary>
		private void GetParameter()
		{
			string sStartDate = DateTime.Now.ToShortDateString();
			if(Request.Params["dtStartDate"]!=null)
				sStartDate = Request.Params["dtStartDate"].ToString();
			txtStartDate.Text = sStartDate;

			string sEndDate = DateTime.Now.ToShortDateString();
			if(Request.Params["dtEndDate"]!=null)
				sEndDate = Request.Params["dtEndDate"].ToString();
			txtEndDate.Text = sEndDate;

			string sProjectID = "-1";
			if(Request.Params["nProjectID"]!=null&&Request.Params["nProjectID"].ToString()!="0")
				sProjectID = Request.Params["nProjectID"].ToString();
			txtProjectID.Text = sProjectID;
		}
		private void LoadData()
		{
			DateTime dStartDate = DateTime.Parse(txtStartDate.Text);
			DateTime dEndDate = DateTime.Parse(txtEndDate.Text);
			// Widens the period to whole months. A start in mid-month becomes day 1 of that month.
			// An end anywhere in a month becomes that month's last day, computed as the 1st of the
			// next month minus one day.
			txtStartDate.Text = dStartDate.Year.ToString()+"-"+dStartDate.Month.ToString()+"-1";
			txtEndDate.Text = DateTime.Parse(dEndDate.Year.ToString()+"-"+dEndDate.Month.ToString()+"-1").AddMonths(1).AddDays(-1).ToShortDateString();

			// The normalized strings are parsed again, so the report and the label use the widened
			// range.
			dStartDate = DateTime.Parse(txtStartDate.Text);
			dEndDate = DateTime.Parse(txtEndDate.Text);
			// Session["nUserID"] must hold an integer, or int.Parse throws. It also names the
			// per-user XML file read later.
			int nUserID = int.Parse(Session["nUserID"].ToString());
			string sConnectionString = Server.MapPath("../../");
		

			ReportMng rptMng = new ReportMng();
			// Runs before BindData so the report is produced for the widened month range and the
			// project ID from GetParameter.
			rptMng.WriteProjectSaleInstanceToXml(dStartDate,dEndDate,txtProjectID.Text,nUserID,sConnectionString);

			if(Request.Params["sName"]!=null)
				lblDetail.Text = "项目名称："+HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
			// The &nbsp; separators are turned back into spaces by the Excel export.
			lblDetail.Text += "&nbsp;&nbsp;统计日期：从" + dStartDate.ToShortDateString() + "至" + dEndDate.ToShortDateString() ;

			DisplayHeadAndField();
			// An empty filter name makes BindData fall back to the FinishMonth totals.
			BindData("","");
		}

		/// <summary>
		/// Returns an empty, column-less table when no report node matches. Otherwise it returns
		/// one row per ProjectSaleInstance node, plus the RPTItemIndex column.
		/// </summary>
		private DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText)
		{
            int nUserID = int.Parse(Session["nUserID"].ToString());
			//读取选择节点的报表XML数据
			XmlDocument xmlDocument = new XmlDocument();
			string sMapPath = Server.MapPath("../../" + nUserID.ToString() + ".xml");
			xmlDocument.Load(sMapPath);
			string sFilter = "",sfilterItem="";
			string sHistoryUrl = "";
			if (Request.Params["sHistoryUrl"] != null)
				sHistoryUrl = Request.Params["sHistoryUrl"].ToString();
			// RPTPublicMethod decides from the loaded document and sHistoryUrl whether the back
			// button is shown.
			new RPTPublicMethod().ShowHistoryback(xmlDocument, ibtHistoryback, sHistoryUrl, sMapPath);

			DataTable dtSaleInstance = new DataTable();
			string strPath = "";

			if(sFilterName!="")
			{
				strPath = "ProjectSaleInstanceReport/FilterGroup";
				XmlNode xmlNodeFilter = xmlDocument.SelectSingleNode(strPath + "/" + sFilterName);
				// A group seen for the first time gets one blank, unselected FilterValue and is
				// saved. This guarantees the FirstChild that both branches below clone.
				if(xmlNodeFilter == null)
				{
					xmlNodeFilter = xmlDocument.SelectSingleNode(strPath);
					XmlElement xmlElement1 = xmlDocument.CreateElement(sFilterName);
					xmlNodeFilter.AppendChild(xmlElement1);
					XmlElement xmlElement2 = xmlDocument.CreateElement("FilterValue");
					xmlElement1.AppendChild(xmlElement2);
					xmlElement2.SetAttribute("Text", "");
					xmlElement2.SetAttribute("SelectFlag", "0");
					xmlDocument.Save(sMapPath);
					xmlNodeFilter = xmlNodeFilter.SelectSingleNode(sFilterName);
				}
				if(xmlNodeFilter!=null)
				{
					// A comma list such as "A,B" replaces the group with two FilterValue clones,
					// each with SelectFlag 1. "-1" resets the group to one blank, unselected
					// value. An empty string leaves the values as they are but still saves.
					string[] strFilterText = sFilterText.Split(',');
					if (sFilterText != "-1" && sFilterText != "")
					{
						XmlNode xmlNodeFilterTemp = xmlNodeFilter.FirstChild.Clone();
						xmlNodeFilter.RemoveAll();
						for (int i = 0; i < strFilterText.Length; i++)
						{
							XmlNode xmlNode0 = xmlNodeFilterTemp.Clone();
							xmlNode0.Attributes["SelectFlag"].Value = "1";
							xmlNode0.Attributes["Text"].Value = strFilterText[i].ToString();
							xmlNodeFilter.AppendChild(xmlNode0);
						}
					}
					else if (sFilterText == "-1")
					{
						XmlNode xmlNodeFilterTemp = xmlNodeFilter.FirstChild.Clone();
						xmlNodeFilter.RemoveAll();
						xmlNodeFilterTemp.Attributes["SelectFlag"].Value = "0";
						xmlNodeFilterTemp.Attributes["Text"].Value = "";
						xmlNodeFilter.AppendChild(xmlNodeFilterTemp);
					}
					xmlDocument.Save(sMapPath);
				}
			}
			// Collects the selected values of every group in document order. Consecutive values of
			// one group are OR-ed and groups are AND-ed. Example: Region A, Region B, then Month M
			// gives [(Region='A' or Region='B' ) and ( Month='M' )].
			strPath ="ProjectSaleInstanceReport/FilterGroup//FilterValue[@SelectFlag='1']";
			XmlNodeList xmlNodeListFilter = xmlDocument.SelectNodes(strPath);
			string sFilterTemp = "";
			if(xmlNodeListFilter != null && xmlNodeListFilter.Count > 0)
			{
				foreach(XmlNode xmlNode2 in xmlNodeListFilter)
				{
					if(sFilterTemp == xmlNode2.ParentNode.Name)
						sFilter += " or " + xmlNode2.ParentNode.Name + "='" + xmlNode2.Attributes["Text"].Value + "' ";
					else if(sFilter == "")
						sFilter += "[(" + xmlNode2.ParentNode.Name + "='" + xmlNode2.Attributes["Text"].Value + "' ";
					else
						sFilter += ") and ( " + xmlNode2.ParentNode.Name + "='" + xmlNode2.Attributes["Text"].Value + "' ";
					sFilterTemp = xmlNode2.ParentNode.Name;
				}
				sFilter += ")]";
			}
			TraceDebug.nWriteLog(3, "报表（签约）", "签约信息", sFilter);
			
            strPath = "ProjectSaleInstanceReport/ReportData/ProjectSaleInstance" + sFilter;
			XmlNodeList xmlNodeList = xmlDocument.SelectNodes(strPath);
			// With no match, the template is never read and the table has no columns.
			if (xmlNodeList.Count == 0) return dtSaleInstance;

			//读取模板文件中的数据结构
			string sMapPath2 = Server.MapPath("ReportXml/ProjectSaleInstanceReport.xml");
			string xPathFields = "ProjectSaleInstanceReport/ReportData/ProjectSaleInstance";
			XmlDocument xmlDocumentFields = new XmlDocument();
			xmlDocumentFields.Load(sMapPath2);

			XmlNode xmlNodeFields =  xmlDocumentFields.SelectSingleNode(xPathFields);
			XmlNode xmlNodeField = null;

			// Column layout is taken from the first matching node only. Every other node must have
			// its children in the same order, because rows are filled by position.
			XmlNode xmlNodeData = xmlNodeList.Item(0);
			for(int i = 0;i<xmlNodeData.ChildNodes.Count;i++)
			{
				XmlNode xmlNode = xmlNodeData.ChildNodes[i];
				xmlNodeField =xmlNodeFields.SelectSingleNode("//*/" + xmlNode.Name + "[@FieldType='Number']");
				// A column is decimal only when the template marks it Number, the node has no
				// href, and it is not SaleNum, StorageNum or JoinNum. Those three and linked cells
				// receive formatted text or anchor markup, which a decimal column would reject.
				if(xmlNodeField!=null && xmlNodeField.Attributes["FieldType"].Value=="Number" && xmlNode.Attributes["href"]==null && xmlNodeField.Name!="SaleNum"&& xmlNodeField.Name!="StorageNum" && xmlNodeField.Name!="JoinNum")
					dtSaleInstance.Columns.Add(xmlNode.Name,typeof(decimal));
				else
					dtSaleInstance.Columns.Add(xmlNode.Name);
			}
			// Defaults to an empty string, so the item-bound handler can call IndexOf on plain
			// rows. The summed rows are identified by this column.
			dtSaleInstance.Columns.Add("RPTItemIndex").DefaultValue = "";

			string nCompanyID = "0";
			if(Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].ToString() != "")
				nCompanyID = Request.Params["nCompanyID"].ToString(); 
			foreach(XmlNode xmlNode2 in xmlNodeList)
			{
				DataRow drSaleInstance = dtSaleInstance.NewRow();
				xmlNodeData = xmlNode2;
				for(int i =0;i<xmlNodeData.ChildNodes.Count;i++)
				{
					XmlNode xmlNode = xmlNodeData.ChildNodes[i];
					// Numeric text in these three fields is reformatted with "N0" thousand
					// separators, for example 12345 becomes "12,345".
					if(xmlNode.Name == "SaleNum"||xmlNode.Name == "StorageNum" || xmlNode.Name == "JoinNum")
						if(new CheckData().IfStrToDecimal(xmlNode.InnerText))
							xmlNode.InnerText = decimal.Parse(xmlNode.InnerText).ToString("N0");

					// Filled by position first. A linked field is then overwritten by name with
					// the anchor markup.
					drSaleInstance[i] = xmlNode.InnerText;
					if(xmlNode.Attributes["href"] != null&&xmlNode.Attributes["href"].ToString() != "")
					{
                        if (new CheckData().IfStrToDecimal(xmlNode.InnerText))
                            xmlNode.InnerText = decimal.Parse(xmlNode.InnerText).ToString("N0");

                        // The drill-down link is the node's href plus sHistoryUrl=true and the
                        // company ID. The URL and the text are both encoded into the anchor.
                        sHistoryUrl = xmlNode.Attributes["href"].Value + "&sHistoryUrl=true&nCompanyID=" + nCompanyID;
						drSaleInstance[xmlNode.Name] = "<a href='" + HttpUtility.HtmlAttributeEncode(sHistoryUrl) + "' target=_parent>" + HttpUtility.HtmlEncode(xmlNode.InnerText) + "</a>";
					}                  
				}
				dtSaleInstance.Rows.Add(drSaleInstance);
				dtSaleInstance.AcceptChanges();
			}

			return dtSaleInstance;		
		}

		/// <summary>
		/// With a filter name, rows are sorted by that column and totals are added per its values.
		/// Without one, totals are grouped by FinishMonth. If that fails, it is only logged and the
		/// unsummed table is bound.
		/// </summary>
		public void BindData(string sFilterName,string sFilterText)
		{
			DataTable dtData;			
			dtData = ShowFilterDataFromXml(sFilterName,sFilterText);
			string sMapPath = Server.MapPath("../ReportDisplay/FieldCustom.xml");
			if(sFilterName != "" )
			{
				//排序
				dtData = new RPTPublicMethod().SortTable(dtData, sFilterName);			
				dtData = new RPTPublicMethod().AddTotalRow(dtData, sFilterName, this.Page.ID,nGetUserID(), sMapPath, false);
			}
			else
			{
				/////////缺省按月统计/////////
				try
				{
					sFilterName = "FinishMonth";
					dtData = new RPTPublicMethod().AddTotalRow(dtData, sFilterName, this.Page.ID, nGetUserID(), sMapPath, true);
				}
				catch(Exception excep)
				{
					TraceDebug.nWriteLog(4,"项目销售情况报表", "BindData", excep.Message);
				}
			}


			if(dtData!=null)
			{
				dgdReport.DataSource = dtData;
				dgdReport.DataBind();		
			}
		}

        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds with no filter name before exporting, so saved filter selections still apply
			// and the default FinishMonth totals are used.
			BindData("","");
			String title = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;", " ");
            //导出
            ExportExcel.exportToExcel(Response, Server, dgdReport, title, "", "", "", "");			
		}

		/// <summary>
		/// Runs for each grid row while BindData binds.
		/// </summary>
		protected void dgdReport_ItemDataBound(object source,
			DataGridItemEventArgs e)
		{
			//为小计和总计行加灰色背景，以突出显示
			if (e.Item.ItemType == ListItemType.Item || 
				e.Item.ItemType == ListItemType.AlternatingItem)
			{
				String strIndex = (String)DataBinder.Eval(e.Item.DataItem, "RPTItemIndex");
				try
				{
					// The label in RPTItemIndex replaces the first cell. Subtotal rows turn dark
					// goldenrod and the total row yellow.
					if(strIndex.IndexOf("小计：") >= 0)
					{
						e.Item.Cells[0].Text = strIndex;
						e.Item.BackColor = Color.DarkGoldenrod;
					}
					else if(strIndex.IndexOf("总计：") >= 0)
					{
						e.Item.Cells[0].Text = strIndex;
						e.Item.BackColor = Color.Yellow;
					}

					// Column widths are copied from the last header row onto the first data row.
					// If the header has fewer cells than the grid has columns, the index error is
					// only logged.
					if(e.Item.ItemIndex == 0)
					{
						int nIndex = tblHead.Rows.Count - 1;
						for(int i=0; i<dgdReport.Columns.Count; i++)
							e.Item.Cells[i].Attributes.Add("width", tblHead.Rows[nIndex].Cells[i].Attributes["width"]);
					}						
				}
				catch(Exception excep)
				{
					TraceDebug.nWriteLog(4,"加载小计和总计行中的颜色", "dgdReport_ItemDataBound", excep.Message);
				}

				/////////为每条记录加序号/////////
				try
				{
					// Session["Report_ItemIndex"] is reset at the first row and incremented only
					// on plain rows, so summary rows use no number. Data, data, subtotal, data
					// gives 1, 2, label, 3.
					if(e.Item.ItemIndex == 0)
					{
						Session["Report_ItemIndex"] = 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
					else if((strIndex.IndexOf("小计：") < 0) && (strIndex.IndexOf("总计：") < 0))
					{
						Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString()) + 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
				}
				catch(Exception excep)
				{
					TraceDebug.nWriteLog(4,"增加序号", "dgdReport_ItemDataBound", excep.Message);
				}
			}
		}

		/// <summary>
		/// ReportMng reads the previous URL from the per-user XML. When one exists, the parent
		/// frame is sent to it.
		/// </summary>
		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//返回上一个历史轨迹
			string strMapPath = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");   
			string sHistoryUrl = new ReportMng().GetHistoryUrl(strMapPath);           
			if (sHistoryUrl != "")
				Response.Write("<script language= javascript>parent.location.href=\"" + sHistoryUrl + "\";</script>");
		}

		/// <summary>
		/// Swaps the grid for the customization control. The control is given the same template and
		/// node path that DisplayHeadAndField uses.
		/// </summary>
		private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.DivSaleData.Visible = false;
			this.MyUCCustomField.Visible = true;
			string sMapPath = Server.MapPath("ReportXml/ProjectSaleInstanceReport.xml");
			string xPath = "ProjectSaleInstanceReport/ReportData/ProjectSaleInstance";
			((CALDETEC.Web.StatisticReport.ReportDisplay.UCCustomField)this.MyUCCustomField).CustomField(nGetUserID(),sMapPath,xPath);
		}

		/// <summary>
		/// Builds the header table and grid columns from the template and the user's settings. The
		/// scroll area is 290 high when the header has more than one row, and 310 otherwise.
		/// </summary>
		public void DisplayHeadAndField()
		{
			string sConnectionString = Server.MapPath("../../");
			string sXpathFieldList = "ProjectSaleInstanceReport/ReportData/ProjectSaleInstance/";
			string sMapPath = "StatisticReport/SalesReport/ReportXml/ProjectSaleInstanceReport.xml";
			string sXpath = "ProjectSaleInstanceReport/ReportData/ProjectSaleInstance";

			sSortTable = new RPTPublicMethod().sDisplayHeadAndFieldFromXml(dgdReport, tblHead, nGetUserID(), sConnectionString,
				this.Page.ID, sXpathFieldList, this.Page, sMapPath, sXpath);
			if(sSortTable.Length >= 1)
				sSortTable = sSortTable.Remove(sSortTable.Length-1,1);

			if(tblHead.Rows.Count > 1)
				Div2.Style.Add("height","290");
			else
				Div2.Style.Add("height","310");
		}
	}
}
