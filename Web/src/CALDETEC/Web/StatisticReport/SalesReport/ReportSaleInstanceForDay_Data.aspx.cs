/*
 * Shows a one-month sales report for a project inside a frame. On first load it copies the query
 * parameters into hidden text boxes and has ReportMng write the report data under the site root.
 * It then reads that data back from the user's own {nUserID}.xml and builds the grid header and
 * rows. ShowFilterDataFromXml saves any column filter into that file's FilterGroup section and
 * turns every selected value into an XPath predicate. It then copies the matching
 * ProjectSaleInstance elements into a DataTable, which BindData sorts and extends with subtotal
 * and total rows before binding. dgdReport_ItemDataBound colours those rows and numbers the others
 * through a session counter, and because the header table is built in code, DisplayHeadAndField
 * runs again on every postback.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportSaleInstanceForDay_Data 的摘要说明。
	/// </summary>
	public class ReportSaleInstanceForDay_Data : PageBase
	{
		#region 页面控件
		  protected System.Web.UI.WebControls.Label lblTitle;
		  protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		  protected System.Web.UI.WebControls.Label lblDetail;
		  protected System.Web.UI.WebControls.DataGrid dgdReport;
		  protected System.Web.UI.WebControls.TextBox txtStartDate;
		  protected System.Web.UI.WebControls.TextBox txtEndDate;
		  protected System.Web.UI.WebControls.TextBox txtProjectID;
		  protected System.Web.UI.WebControls.TextBox txtHistoryUrl;
		  protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		  protected System.Web.UI.WebControls.TextBox txtLocation;
		  protected System.Web.UI.WebControls.Table tblHead;
		  protected System.Web.UI.WebControls.ImageButton ibtSet;
          /// <summary>
          /// Hidden by ibtSet_Click so that the field-setting user control can take its place.
          /// </summary>
          public HtmlGenericControl DivSaleData;
		  protected System.Web.UI.UserControl MyUCCustomField;
          protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        public string sSortTable;
		 #endregion	
 
		/// <summary>
		/// On first load the back button starts hidden, and ShowHistoryback decides later whether
		/// it is needed; the custom-field control stays hidden until ibtSet is clicked.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
			    this.ibtHistoryback.Visible=false;
				this.GetParameter();
				this.LoadData();

                this.MyUCCustomField.Visible = false;
			}
			else
			{
				// Rows added to a Table control in code are not kept across postbacks, so the
				// header and columns are rebuilt before event handlers such as the Excel export
				// run.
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
			/******************/
			this.CALDETEC_PageInit(this);
			/******************/
			this.Page.ID="ReportSaleInstanceForDay_Data";

			// The Page.ID set just above is passed as a key to AddTotalRow and
			// sDisplayHeadAndFieldFromXml, so changing it changes which saved field settings
			// apply.
			this.dgdReport.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdReport_ItemDataBound);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtHistoryback.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHistoryback_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.ibtSet.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSet_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// getParameter
		/// </summary>
		private void GetParameter()
		{
			//时间范围
            string myStartDate = DateTime.Now.ToShortDateString(); 
			// A missing dtStartDate or dtEndDate falls back to today's short date; LoadData parses
			// these strings with DateTime.Parse, so they must match the server culture's date
			// format.
			if(this.Request.Params["dtStartDate"] != null)
                myStartDate  = this.Request.Params["dtStartDate"].ToString();
			this.txtStartDate.Text  = myStartDate;

            string myEndDate = DateTime.Now.ToShortDateString();
			if(this.Request.Params["dtEndDate"] != null)
                myEndDate  = this.Request.Params["dtEndDate"].ToString();
			this.txtEndDate.Text  = myEndDate;

			//项目ID
			string myProjectID = "-1";			
			// A missing project or the value "0", the no-project placeholder the selector page can
			// bind, becomes "-1" before it reaches WriteSaleInstanceForDayToXml.
			if(this.Request.Params["nProjectID"] != null && this.Request.Params["nProjectID"].ToString() !="0")
				myProjectID  = this.Request.Params["nProjectID"].ToString();
			this.txtProjectID.Text  = myProjectID; 
		}
		private void LoadData()
		{
			DateTime dtStartDate = DateTime.Parse(this.txtStartDate.Text);
			DateTime dtEndDate = DateTime.Parse(this.txtEndDate.Text);
			// Any end date from the query is replaced: the range always runs from the start date
			// to one month later minus a day, so a start of 15 March gives an end of 14 April.
			this.txtEndDate.Text = DateTime.Parse(this.txtStartDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
			dtEndDate = DateTime.Parse(this.txtEndDate.Text);
			// Session nUserID must be set, because a missing value throws here.
			int nUserID = int.Parse(this.Session["nUserID"].ToString());
			string pathXml = Server.MapPath("../../");
			ReportMng objReport = new ReportMng();
			// Must run before the first BindData, because ShowFilterDataFromXml reads the report
			// back from {nUserID}.xml in this same directory.
			objReport.WriteSaleInstanceForDayToXml(dtStartDate,dtEndDate,this.txtProjectID.Text,nUserID,pathXml);

			// sName comes from the query string and is HTML-encoded before it goes into label
			// text; the &nbsp; separators are turned back into spaces by the Excel export.
			if(this.Request.Params["sName"] != null)
				this.lblDetail.Text  = "项目名称：" + HttpUtility.HtmlEncode(this.Request.Params["sName"].ToString());
			this.lblDetail.Text +=  "&nbsp;&nbsp;统计日期：从" + dtStartDate.ToShortDateString() 
				+ "至" + dtEndDate.ToShortDateString() ;

			DisplayHeadAndField();
            this.BindData("", "");
		}
		/// <summary>
		/// 显示过滤后的数据
		/// </summary>
		/// <param name="sFilterName"></param>
		/// <param name="sFilterText"></param>
		private DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText)
		{
			// Returns the report rows after an optional filter update. sFilterName names a column,
			// and sFilterText is a comma-separated list of values to select. A sFilterText of "-1"
			// clears that column's filter and "" leaves it as it is. An empty sFilterName skips
			// the update and applies only the filters already saved in the file.
			int nUserID = int.Parse(this.Session["nUserID"].ToString());
			XmlDocument xmlDoc = new XmlDocument();			
			// With no resolver set, external DTDs and entities referenced by the file are not
			// fetched.
			xmlDoc.XmlResolver = null;
			string myXmlPath = Server.MapPath("../../" + nUserID.ToString() + ".xml");
			xmlDoc.Load(myXmlPath);

			string sHistoryUrl = "";
			if(this.Request.Params["sHistoryUrl"] != null) 
                sHistoryUrl = this.Request.Params["sHistoryUrl"].ToString();
			new RPTPublicMethod().ShowHistoryback(xmlDoc,this.ibtHistoryback,sHistoryUrl,myXmlPath);
				
			DataTable objDataTable = new DataTable();
			string filter1 = "";
			string sHREF = "";
			string myXPath = "";
			if(sFilterName != "")
			{
				myXPath = "SaleInstanceForDayReport/FilterGroup";
				
				XmlNode myXmlNode = xmlDoc.SelectSingleNode(myXPath +"/" + sFilterName);
				// A column that has no filter yet gets an element with one blank, unselected
				// FilterValue, so the FirstChild used as a clone template below always exists.
				if(myXmlNode == null)
				{
					myXmlNode = xmlDoc.SelectSingleNode(myXPath);
					XmlElement xmlElem = xmlDoc.CreateElement(sFilterName);
					myXmlNode.AppendChild(xmlElem);
					XmlElement xmlElemChild = xmlDoc.CreateElement("FilterValue");
					xmlElem.AppendChild(xmlElemChild);
					xmlElemChild.SetAttribute("Text","");
					xmlElemChild.SetAttribute("SelectFlag","0");
					xmlDoc.Save(myXmlPath);
					myXmlNode = myXmlNode.SelectSingleNode(sFilterName);
				}

				if(myXmlNode != null)
				{
					string[] arrsFilterText=sFilterText.Split(',');
					// Replaces all earlier values for this column, so "A,B" leaves exactly two
					// FilterValue entries, both with SelectFlag 1.
					if(sFilterText != "-1" && sFilterText != "")
					{
						XmlNode xmlTemplate = myXmlNode.FirstChild.Clone();
						myXmlNode.RemoveAll();
						for(int i=0;i<arrsFilterText.Length;i++)
						{
							XmlNode temp = xmlTemplate.Clone();
							temp.Attributes["SelectFlag"].Value = "1";
							temp.Attributes["Text"].Value = arrsFilterText[i].ToString();
							myXmlNode.AppendChild(temp);
						}
					}
					else if(sFilterText == "-1")
					{
						// Clearing keeps one blank, unselected entry so the element can still
						// serve as a template for later filters.
						XmlNode xmlTemplate = myXmlNode.FirstChild.Clone();
						myXmlNode.RemoveAll();
						xmlTemplate.Attributes["SelectFlag"].Value = "0";
						xmlTemplate.Attributes["Text"].Value = "";
						myXmlNode.AppendChild(xmlTemplate);  

					}
					xmlDoc.Save(myXmlPath);
				}

			}
	
			// Picks every selected value under any filter column in document order, so values of
			// the same column come out next to each other.
			myXPath = "SaleInstanceForDayReport/FilterGroup//FilterValue[@SelectFlag='1']";

			XmlNodeList xmlFilterList = xmlDoc.SelectNodes(myXPath);
			string tmpTagName = "";
			if(xmlFilterList != null&&xmlFilterList.Count > 0)
			{
				// Values are joined with OR inside a column and AND between columns. For example,
				// ProjectName A and B plus FinishDay X give [(ProjectName='A'  or ProjectName='B'
				// ) and ( FinishDay='X' )]. With nothing selected, filter1 stays empty and every
				// row matches.
				IEnumerator ienum = xmlFilterList.GetEnumerator();
				while (ienum.MoveNext())
				{                      
					XmlNode myXmlnode = (XmlNode)ienum.Current;
					if(tmpTagName == myXmlnode.ParentNode.Name)
					{
						filter1  += " or " + myXmlnode.ParentNode.Name + "='" + myXmlnode.Attributes["Text"].Value.ToString() + "' ";   
					}
					else if(filter1 == "")
					{
						filter1  += "[(" + myXmlnode.ParentNode.Name + "='" + myXmlnode.Attributes["Text"].Value.ToString() + "' ";   
					}
					else
					{
						filter1  += ") and ( " + myXmlnode.ParentNode.Name + "='" + myXmlnode.Attributes["Text"].Value.ToString() + "' ";   
					}
					tmpTagName = myXmlnode.ParentNode.Name;
				}
				filter1 += ")]";
			}
			TraceDebug.nWriteLog(3,"报表（项目每月销售情况）","项目每月销售情况",filter1);

			myXPath = "SaleInstanceForDayReport/ReportData/ProjectSaleInstance" + filter1;
			
			XmlNodeList numList = xmlDoc.SelectNodes(myXPath);
			// In that case the table returned has no columns at all, and BindData still goes on
			// with it.
			if(numList.Count == 0) //解决报表模板为空的问题
			{
				return objDataTable;
			}

			//从XML模板获取字段类型
			string myTemplateXmlPath = Server.MapPath("ReportXml/SaleInstanceForDayReport.xml");
			string myXPathTemplate = "SaleInstanceForDayReport/ReportData/ProjectSaleInstance";
			XmlDocument myTemplateXmlDoc = new XmlDocument();
			myTemplateXmlDoc.XmlResolver = null;
			myTemplateXmlDoc.Load(myTemplateXmlPath);

			XmlNode myTemplateReportData = myTemplateXmlDoc.SelectSingleNode(myXPathTemplate);
			XmlNode myTempXmlNode = null;

			//取得字段名得到datatable
			XmlNode FieldNode = numList.Item(0);
			// Column names come from the first row's children. A column is decimal only when the
			// template marks that element FieldType='Number' and the data element has no href,
			// because linked cells hold anchor markup text.
			for(int i = 0; i < FieldNode.ChildNodes.Count; i++)
			{
				XmlNode fieldchildNode = FieldNode.ChildNodes[i];

				myTempXmlNode = myTemplateReportData.SelectSingleNode ( "//*/" + fieldchildNode.Name + "[@FieldType='Number']" );

				if ( myTempXmlNode != null &&  myTempXmlNode.Attributes["FieldType"].Value == "Number"
					&& fieldchildNode.Attributes["href"] == null )
					objDataTable.Columns.Add(fieldchildNode.Name,typeof(decimal));
				else
					objDataTable.Columns.Add(fieldchildNode.Name);
			}

			// Extra last column, empty by default, that dgdReport_ItemDataBound reads to recognise
			// subtotal and total rows by their labels.
			objDataTable.Columns.Add("RPTItemIndex").DefaultValue= "";
			
			
			string strCompanyID="0";
			// The company ID is forwarded on every drill-down link and defaults to "0".
			if(this.Request.Params["nCompanyID"] != null && this.Request.Params["nCompanyID"].ToString() !="")
				strCompanyID  = this.Request.Params["nCompanyID"].ToString();

			IEnumerator ienum1 = numList.GetEnumerator();
			while (ienum1.MoveNext())
			{                      
				DataRow myRow = objDataTable.NewRow();
				XmlNode myNode = (XmlNode)ienum1.Current;
				for(int i = 0; i < myNode.ChildNodes.Count; i++)
				{
					XmlNode childNode = myNode.ChildNodes[i];
					// Cells are filled by position, so every ProjectSaleInstance must have its
					// children in the same order as the first one; linked cells are then
					// overwritten by name.
					myRow[i] = childNode.InnerText;
					if(childNode.Attributes["href"] != null && childNode.Attributes["href"].ToString() !="" )
					{
						// The link is the stored href plus sHistoryUrl=true and the URL-encoded
						// company. Apostrophes become %27 because the attribute is single-quoted,
						// and target=_parent opens it outside this frame.
						sHREF = childNode.Attributes["href"].Value + "&sHistoryUrl=true&nCompanyID=" +HttpUtility.UrlEncode(strCompanyID).Replace("'", "%27");
						myRow[childNode.Name] = "<a href='" + HttpUtility.HtmlAttributeEncode(sHREF) + "' target=_parent>" + HttpUtility.HtmlEncode(childNode.InnerText) +"</a>";
					}
				}

				objDataTable.Rows.Add(myRow);			
				objDataTable.AcceptChanges();
			}
			return objDataTable;
		}
		/// <summary>
		/// 绑定数据
		/// </summary>
		public void BindData(string sFilterName,string sFilterText)
		{
			// The filter is saved before sorting, so the XML file always reflects the latest
			// filter even if the later steps fail.
			DataTable objDataTable = this.ShowFilterDataFromXml(sFilterName,sFilterText);
            string myXmlPath = Server.MapPath("../ReportDisplay/FieldCustom.xml");
			//按条件过滤排序
			if(sFilterName != "") 
			{
				//排序
				objDataTable  = new RPTPublicMethod().SortTable(objDataTable,sFilterName);
				// With a filter, rows are sorted on that column before subtotals are added.
				// Without one, totals are grouped on FinishDay and a failure is only logged, so
				// the rows are bound without subtotals.
				objDataTable = new RPTPublicMethod().AddTotalRow(objDataTable,sFilterName,this.Page.ID,nGetUserID(),myXmlPath,false);
			}
			else
			{
				try
				{
					sFilterName = "FinishDay";
					objDataTable = new RPTPublicMethod().AddTotalRow(objDataTable,sFilterName,this.Page.ID,nGetUserID(),myXmlPath,true);
				}
				catch(Exception ex)
				{
                    TraceDebug.nWriteLog(4, "项目每月销售情况", "BindData", ex.Message);
				}
			}
			if(objDataTable != null)
			{
				dgdReport.DataSource=objDataTable;
				dgdReport.DataBind();
			}
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds from the XML file, with its saved filters still applied, so the grid has
			// rows to export. The heading joins both labels with &nbsp; turned back into spaces.
			BindData("","");
			string titleSmall = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;"," ");
			ExportExcel.exportToExcel(Response,Server,dgdReport,titleSmall,"","","","");
			
		}
		protected void dgdReport_ItemDataBound(object source, DataGridItemEventArgs e) {
			// Only data rows are handled; header and footer items are skipped.
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) {
                string itemText = (string)DataBinder.Eval(e.Item.DataItem, "RPTItemIndex");
				try{
				// Subtotal and total rows show their label in the first cell instead of a sequence
				// number and get their own background colour.
				if(itemText.IndexOf("小计：") >= 0)
				{
					e.Item.Cells[0].Text = itemText;
					e.Item.BackColor = Color.DarkGoldenrod; 
				}
				else if(itemText.IndexOf("总计：") >= 0)
				{
					e.Item.Cells[0].Text = itemText;
					e.Item.BackColor = Color.Yellow; 
				}

				// The header is a separate table, so the first row copies each cell width from the
				// header's last row to keep the columns lined up. If the header has fewer cells
				// than the grid has columns, the error is caught and logged.
				if(e.Item.ItemIndex == 0)
				{
					//设置小计，总计列宽
					int iRow = tblHead.Rows.Count - 1;
					for(int i =0 ;i < dgdReport.Columns.Count; i ++)
					{
						e.Item.Cells[i].Attributes.Add("width",tblHead.Rows[iRow].Cells[i].Attributes["width"]);
					}
				}
				}catch(Exception ex)
				{
                    TraceDebug.nWriteLog(4, "加载小计和总计行中的颜色", "dgdReport_ItemDataBound", ex.Message);
				}
                
				try
				{
					// Numbering restarts at 1 on the first row and skips subtotal and total rows,
					// so data, data, subtotal, data are numbered 1, 2, (label), 3.
					if(e.Item.ItemIndex == 0)
					{
						Session["Report_ItemIndex"] = 1 ;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
					else if(itemText.IndexOf("小计：")<0 && itemText.IndexOf("总计：") <0)
					{
						Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString()) + 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
				}
				catch(Exception ex)
				{
                    TraceDebug.nWriteLog(4, "增加序号", "dgdReport_ItemDataBound", ex.Message);
				}						


			}
				
		}

		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Reads the stored history URL from the user's XML file and, when there is one, makes
			// the parent window navigate to it.
			string pathXml = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
			ReportMng objReport= new ReportMng();
			string myXMLUrl = objReport.GetHistoryUrl(pathXml);
			if(myXMLUrl != "")
				Response.Write("<script language= javascript>parent.location.href=\"" + myXMLUrl + "\";</script>");
			
		}

		private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Swaps the report for the field-setting control, which is set up from the same
			// template path and node that the report uses.
			DivSaleData.Visible = false;
            this.MyUCCustomField.Visible = true;
			string path = Server.MapPath("ReportXml/SaleInstanceForDayReport.xml");
			string myXPath = "SaleInstanceForDayReport/ReportData/ProjectSaleInstance";
			((CALDETEC.Web.StatisticReport.ReportDisplay.UCCustomField)(object)MyUCCustomField).CustomField(nGetUserID(),path,myXPath);
		}

		public void DisplayHeadAndField()
		{
			string pathXml = Server.MapPath("../../");
			string xPath = "SaleInstanceForDayReport/ReportData/ProjectSaleInstance/";
			string myXmlPath = "StatisticReport/SalesReport/ReportXml/SaleInstanceForDayReport.xml";
			string myXPath = "SaleInstanceForDayReport/ReportData/ProjectSaleInstance";
            //数据库字段排序条件
            sSortTable = new RPTPublicMethod().sDisplayHeadAndFieldFromXml(this.dgdReport,this.tblHead,nGetUserID(),pathXml,this.Page.ID,xPath,this.Page,myXmlPath,myXPath);
            // Drops the final character of the sort string returned by the helper; an empty string
            // is left as it is.
            if (sSortTable.Length >= 1 )
            {
                sSortTable = sSortTable.Remove((sSortTable.Length - 1), 1);
            }
            // A header with more than one row takes more space, so the scrolling area is made
            // shorter (290 against 310).
            if (this.tblHead.Rows.Count > 1)
                this.Div2.Style.Add("height", "290");
            else
                this.Div2.Style.Add("height", "310");
		}
	}
}
