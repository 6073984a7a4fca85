/*
 * Renders the mortgage detail report inside the selection page's iframe. On the first request the
 * query parameters are copied into hidden text boxes and ReportMng is called with the web root and
 * user ID. The Mortage rows of the per-user XML file are then filtered by the FilterGroup
 * selections stored in the same file, loaded into a DataTable, totalled and bound to the grid. On
 * postback only the header and columns are set up again, and data is rebound only by the buttons.
 * Row colours and the running row number come from dgdReport_ItemDataBound, which keeps its
 * counter in session.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Web.StatisticReport.ReportDisplay;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	public class ReportMortageDetail_Data :PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.WebControls.TextBox txtBuildingID;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtRegionID;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtType;
		public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.Table tblHead;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.ImageButton ibtSet;
		protected System.Web.UI.UserControl MyUCCustomField;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

		/// <summary>
		/// Set in DisplayHeadAndField to the helper's returned string with its final character
		/// removed.
		/// </summary>
		public string sSortTable;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Parameters are read only on the first request; afterwards they are kept in the
			// hidden text boxes.
			if(!IsPostBack)
			{
				this.ibtHistoryback.Visible = false;
				this.GetParameter();
				this.LoadData();
				this.MyUCCustomField.Visible = false;
			}
			else
				DisplayHeadAndField();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            // Set after base.OnInit. This fixed ID is the key passed to AddTotalRow and
            // sDisplayHeadAndFieldFromXml, so changing it changes what those helpers receive.
            Page.ID = "ReportMortageDetail_Data";
			dgdReport.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdReport_ItemDataBound);//加载表中行的颜色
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

		private void GetParameter()
		{
			//--开始时间
			string sStartTime = DateTime.Now.ToShortDateString();
			if(Request.Params["dtStartDate"] != null)
				sStartTime= Request.Params["dtStartDate"].ToString();
			this.txtStartDate.Text = sStartTime ;

			//--结束时间
			string sEndDate = DateTime.Now.ToShortDateString();
			if(Request.Params["dtEndDate"] != null)
				sEndDate = Request.Params["dtEndDate"].ToString();
			this.txtEndDate.Text = sEndDate ;

			//--项目ID
			string sProjectID = "-1";			
			// "0", the selection page's placeholder for no project, is treated like a missing
			// value and becomes "-1"; region and building follow the same rule.
			if(Request.Params["nProjectID"] != null && Request.Params["nProjectID"].ToString()!="0")
				sProjectID = Request.Params["nProjectID"].ToString();
			this.txtProjectID.Text = sProjectID;

			//--小区ID
			string sRegionID = "-1";
			if(Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString()!="0")
				sRegionID = Request.Params["nRegionID"].ToString();
			this.txtRegionID.Text = sRegionID;

			//--楼房ID
			string sBuildingID = "-1";
			if(Request.Params["sBuildingID"] != null && Request.Params["sBuildingID"].ToString()!="0")
				sBuildingID = Request.Params["sBuildingID"].ToString();
			this.txtBuildingID.Text = sBuildingID;

			//--楼号、房号、车位
			string sType = "0";
			// sType is taken as-is, so "0" is kept.
			if(Request.Params["sType"] != null)
				sType = Request.Params["sType"].ToString();
			this.txtType.Text = sType;
			//--客户姓名
			string sCustomerName = "";
			if(Request.Params["sCustomerName"] != null && Request.Params["sCustomerName"].ToString() != "" )
				sCustomerName = Request.Params["sCustomerName"].ToString();

			this.txtCustomerName.Text = sCustomerName;

		}
		

		private void LoadData()
		{
			// A missing date was replaced by today in GetParameter, but a malformed one makes
			// DateTime.Parse throw; a missing nUserID in session also throws.
			DateTime varStartDatetime = DateTime.Parse(this.txtStartDate.Text);
			DateTime varEndDatetime = DateTime.Parse(this.txtEndDate.Text);
			int nUserID = int.Parse(this.Session["nUserID"].ToString());
			string sWebRoot = this.Server.MapPath("../../");
			string sType = this.txtType.Text;
			
			
			// Nothing is written or bound when no project was given, so the grid stays empty.
			if(this.txtProjectID.Text != "-1")//选择公司则自动选择第一个项目，应该不会为-1
			{
				// ShowFilterDataFromXml reads ../../<nUserID>.xml from the same web root, so both
				// sides must agree on that file.
				new ReportMng().WriteMortageDetailToXml(varStartDatetime, varEndDatetime ,this.txtProjectID.Text,this.txtRegionID.Text,this.txtBuildingID.Text,nUserID,sWebRoot,sType,this.txtCustomerName.Text);
				

				// The name comes from the query string and goes into the label's markup, hence the
				// HTML encoding.
				if(Request.Params["sName"] != null)
					lblDetail.Text = "项目名称：" +HttpUtility.HtmlEncode(Request.Params["sName"] .ToString());
				lblDetail.Text += "&nbsp;&nbsp;统计日期：从"+ varStartDatetime.ToShortDateString()+"至"+varEndDatetime.ToShortDateString();
				this.DisplayHeadAndField();
				this.BindData("","");
				
			}
		}


		
		#region//根据查询字段和返回列数动态生成的DataTable

		/// <summary>
		/// 方法作用：根据字段和查询条件动态生成查询字符串和返回查询的结果（2006-06-23）
		/// </summary>
		/// <param name="sFilterName">过滤字段</param> 
		/// <param name="sFilterText">过滤值</param>
		/// <returns></returns>
		private DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText)
		{
			// XmlResolver is null, so external resources referenced by the file are not fetched
			// while loading.
			int nUserID = int.Parse(this.Session["nUserID"].ToString());
			XmlDocument objXmlDocument = new XmlDocument();
			objXmlDocument.XmlResolver = null;
			string sFilePath  = this.Server.MapPath("../../"+nUserID.ToString()+".xml");
			objXmlDocument.Load(sFilePath);
			string sURL = "";
			string sHistoryUrl = "";
			
			if(Request.Params["sHistoryUrl"]!= null)
				sHistoryUrl = Request.Params["sHistoryUrl"].ToString();

			new RPTPublicMethod().ShowHistoryback(objXmlDocument,ibtHistoryback,sHistoryUrl,sFilePath);

			//--加载数据
			DataTable dtbData = new DataTable();

			string sStrTemp ="";

			string sNodePath ="";
			
			// With a filter field, its FilterGroup entry is updated and saved before the query is
			// built, so the selection persists for later binds. A missing entry is first created
			// with one empty, unselected FilterValue.
			if(sFilterName!="")
			{
				sNodePath = "MortageDetailReport/FilterGroup";
				XmlNode MyXmlNode = objXmlDocument.SelectSingleNode(sNodePath+"/"+sFilterName);	
				if ( MyXmlNode == null )
				{
					MyXmlNode = objXmlDocument.SelectSingleNode(sNodePath );	
					
					XmlElement objElement = objXmlDocument.CreateElement(sFilterName);
					MyXmlNode.AppendChild (objElement);
					XmlElement objEle = objXmlDocument.CreateElement("FilterValue");
					objElement.AppendChild(objEle);
					objEle.SetAttribute("Text","");
					objEle.SetAttribute("SelectFlag","0");
					objXmlDocument.Save(sFilePath);
					MyXmlNode = MyXmlNode.SelectSingleNode(sFilterName);
				}
				if (MyXmlNode!=null)
				{
					// Example: "A,B" replaces the children with two FilterValue clones of the
					// first child, with Text A and B and SelectFlag 1. "-1" resets the entry to
					// one empty, unselected value. An empty string changes nothing, although the
					// file is still saved.
					string[] sFilter = sFilterText.Split(',');
					if(sFilterText != "-1" && sFilterText!="")
					{
						XmlNode objNode = MyXmlNode.FirstChild.Clone();
						MyXmlNode.RemoveAll();
						
						for(int i=0;i<sFilter.Length;i++)
						{
							XmlNode objNewNode = objNode.Clone();
							objNewNode.Attributes["SelectFlag"].Value = "1";
							objNewNode.Attributes["Text"].Value = sFilter[i].ToString();
							MyXmlNode.AppendChild(objNewNode);
						}//--for
					}//--if
					else if(sFilterText == "-1")
					{
						XmlNode objNode = MyXmlNode.FirstChild.Clone();
						MyXmlNode.RemoveAll();
						
						objNode.Attributes["SelectFlag"].Value = "0";
						objNode.Attributes["Text"].Value = "";
						MyXmlNode.AppendChild(objNode);
					}//--else
					objXmlDocument.Save(sFilePath);
				}
			}


			// The // step returns selected FilterValue nodes from every field in document order,
			// which keeps the values of one field next to each other.
			sNodePath = "MortageDetailReport/FilterGroup//FilterValue[@SelectFlag='1']"; 
			
			XmlNodeList objXmlNodeList;
			objXmlNodeList = objXmlDocument.SelectNodes(sNodePath);
			string sTempParentName="";
			if(objXmlNodeList!=null && objXmlNodeList.Count>0)
			{
				System.Collections.IEnumerator _IEnumerator = objXmlNodeList.GetEnumerator();
				while(_IEnumerator.MoveNext())
				{
					XmlNode oXmlNode = (XmlNode)_IEnumerator.Current  ;
                    // Consecutive values of one field are joined with or, and a new field closes
                    // the group with and. Example: region A and B plus sType 1 give
                    // [(sRegionName='A'  or sRegionName='B' ) and ( sType='1' )]. With no selected
                    // values no predicate is added, and every Mortage row matches.
                    if(sTempParentName == oXmlNode.ParentNode.Name)
						sStrTemp = sStrTemp+" or "+oXmlNode.ParentNode.Name+"='"+oXmlNode.Attributes["Text"].Value+"' ";
					else
						if(sStrTemp =="")
							sStrTemp = sStrTemp+"[("+oXmlNode.ParentNode.Name+"='"+oXmlNode.Attributes["Text"].Value+"' ";
						else
							sStrTemp = sStrTemp+") and ( "+oXmlNode.ParentNode.Name+"='"+oXmlNode.Attributes["Text"].Value+"' ";
					sTempParentName = oXmlNode.ParentNode.Name;
				}
				sStrTemp = sStrTemp+")]";
			}
			TraceDebug.nWriteLog(3,"报表（按揭情况列表）","按揭情况列表",sStrTemp);
			sNodePath = "MortageDetailReport/ReportData/Mortage"+sStrTemp;
			
			XmlNodeList objXmlNodeListData;
			objXmlNodeListData = objXmlDocument.SelectNodes(sNodePath);
			
			// A table without columns is returned when no row matches.
			if(objXmlNodeListData.Count == 0)
				return dtbData;//--无数据返回
			
			//--增加字段到数据集
			string sNodePathTemp = Server.MapPath("ReportXml/MortageDetailReport.xml");
			string sNodePathTemp1 = "MortageDetailReport/ReportData/Mortage";
			XmlDocument objXmlDocumentTemp = new XmlDocument();	
			objXmlDocumentTemp.XmlResolver = null;
			objXmlDocumentTemp.Load(sNodePathTemp);
			XmlNode objXmlNodeTemp = objXmlDocumentTemp.SelectSingleNode(sNodePathTemp1);
			XmlNode objXmlNodeTemp1 = null;

			// Columns follow the children of the first matched row, and later rows are filled by
			// child position, so every Mortage row must list its fields in the same order.
			XmlNode tempXmlNode= objXmlNodeListData.Item(0);
            
			for(int i=0;i<tempXmlNode.ChildNodes.Count;i++)
			{
				XmlNode tempChildNode = tempXmlNode.ChildNodes[i];

				objXmlNodeTemp1 = objXmlNodeTemp.SelectSingleNode("//*/"+tempChildNode.Name+"[@FieldType='Number']");
				if(objXmlNodeTemp1 != null)
				{
					if(objXmlNodeTemp1.Attributes["FieldType"].Value =="Number" && tempChildNode.Attributes["href"]== null)
						dtbData.Columns.Add(tempChildNode.Name,typeof(System.Decimal));
					else
                        dtbData.Columns.Add(tempChildNode.Name);
				}
				else
					dtbData.Columns.Add(tempChildNode.Name);

			}
			// Being added after all data columns, it lies beyond the positions filled by the loop
			// below.
			dtbData.Columns.Add("RPTItemIndex").DefaultValue="";   //为列加上初始值。使的小计和总计行中RPTItemIndex的值为空
			foreach (XmlNode S1XmlNode in objXmlNodeListData)
			{
				DataRow newRow = dtbData.NewRow();
				for(int i=0;i<S1XmlNode.ChildNodes.Count;i++)
				{
					XmlNode tempChildNode = S1XmlNode.ChildNodes[i];
					newRow[i] = tempChildNode.InnerText;

					// Dates stored as 1900-1-1 are shown as empty cells.
					if(tempChildNode.InnerText == "1900-1-1")
						newRow[i] = "";

					// Linked fields get &sHistoryUrl=true appended and open in the parent frame.
					// The URL and text are HTML-encoded before being wrapped in the anchor.
					if(tempChildNode.Attributes["href"]!= null && tempChildNode.Attributes["href"].ToString() != "")
					{
						sURL = tempChildNode.Attributes["href"].Value;
						sURL = sURL +"&sHistoryUrl=true";
						newRow[tempChildNode.Name]= "<a href=\"" + HttpUtility.HtmlAttributeEncode(sURL) + "\" target=_parent>" + HttpUtility.HtmlEncode(tempChildNode.InnerText) + "</a>";
					}
				}
				dtbData.Rows.Add(newRow);
				dtbData.AcceptChanges();
			}		

			return dtbData;
		}
		
		#endregion

		/// <summary>
		/// With a filter field, rows are sorted by it and totals are added for that field with the
		/// last flag false. Without one, sRegionName is used with the flag true, and a failure is
		/// logged, leaving the untotalled table to bind.
		/// </summary>
		public void BindData(string sFilterName,string sFilterText)
		{
			DataTable objDataTable = this.ShowFilterDataFromXml(sFilterName,sFilterText);
			string sNodePathTemp = Server.MapPath("../ReportDisplay/FieldCustom.xml");


			if(sFilterName!="")
			{
				objDataTable = new RPTPublicMethod().SortTable(objDataTable,sFilterName);
				objDataTable = new RPTPublicMethod().AddTotalRow(objDataTable,sFilterName,Page.ID,nGetUserID(),sNodePathTemp,false);


			}
			else
			{
				try
				{
					sFilterName ="sRegionName";
					objDataTable = new RPTPublicMethod().AddTotalRow(objDataTable,sFilterName,Page.ID,nGetUserID(),sNodePathTemp,true);

				}
				catch(Exception _Exception)
				{
					TraceDebug.nWriteLog(4,"按揭情况列表","BindData",_Exception.Message);
				}
			}
			if(objDataTable!= null)
			{
				this.dgdReport.DataSource = objDataTable;
				dgdReport.DataBind();			    
			}

		}

		
		/// <summary>
		/// Rebinds with no new filter (the selections saved in the XML still apply) so the grid
		/// holds rows to export. The file name is the title plus the detail line, with &amp;nbsp;
		/// turned into spaces.
		/// </summary>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData("","");
			String FileName=lblTitle.Text+"  "+lblDetail.Text.Replace("&nbsp;"," ");
			ExportExcel.exportToExcel(Response,Server,dgdReport,FileName,"","","","");
		}
		/// <summary>
		/// Only data and alternating items are handled; header, footer and separator items are
		/// skipped.
		/// </summary>
		protected void dgdReport_ItemDataBound( Object source, DataGridItemEventArgs e )
		{
			//加载表中行的颜色（与后面TableRow对象的属性设置）
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				//绑定项目汇总行的颜色为橙色小计为黄色
				string RPTItemIndex= (string) DataBinder.Eval(e.Item.DataItem, "RPTItemIndex");
				try
				{
					// Subtotal and total rows are recognised by their RPTItemIndex label, which
					// replaces the first cell's text.
					if ( RPTItemIndex.IndexOf("小计：")>=0)
					{
						e.Item.Cells[0].Text = RPTItemIndex;
						e.Item.BackColor = Color.DarkGoldenrod;
					}
					else if(RPTItemIndex.IndexOf("总计：")>=0)
					{
						e.Item.Cells[0].Text = RPTItemIndex;
						e.Item.BackColor = Color.Yellow;
					
					}
					// The first data row copies its cell widths from the last row of the separate
					// header table so the columns line up. A column-count mismatch ends in the
					// catch and is logged.
					if(e.Item.ItemIndex == 0)
					{
						for(int i=0;i<dgdReport.Columns.Count;i++)
						{
							e.Item.Cells[i].Attributes.Add("width",tblHead.Rows[tblHead.Rows.Count-1].Cells[i].Attributes["width"]);	
						}
					}
				}
				catch(Exception _Exception)
				{
					TraceDebug.nWriteLog(4,"加载小计和总计行中的颜色","dgdReport_ItemDataBound",_Exception.Message);
				}

				//给DataGrid加上序号列，不包括小计和总计
				try
				{
					// The running number lives in session. It is reset to 1 at item 0 and
					// incremented only for rows that are neither subtotals nor totals. Example:
					// data, data, subtotal, data are numbered 1, 2, (label), 3. Item 0 is numbered
					// 1 even when it is a total row.
					if(e.Item.ItemIndex == 0)
					{
						Session["Report_ItemIndex"]=1;
						
						e.Item.Cells[0].Text=Session["Report_ItemIndex"].ToString();

					}
					else if(RPTItemIndex.IndexOf("小计：")<0 && RPTItemIndex.IndexOf("总计：")<0)
					{
						Session["Report_ItemIndex"]=int.Parse(Session["Report_ItemIndex"].ToString())+1;
						e.Item.Cells[0].Text=Session["Report_ItemIndex"].ToString();
					}
					
				}
				catch(Exception _Exception)
				{
					TraceDebug.nWriteLog(4,"增加序号","dgdReport_ItemDataBound",_Exception.Message);
				}
			}//--if
		}
		
		/// <summary>
		/// Reads the return URL from the user's XML file through ReportMng and, when it is not
		/// empty, writes a script that sends the parent window to it.
		/// </summary>
		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			int nUserID = nGetUserID();
			string sFilePath = Server.MapPath("../../"+nUserID.ToString()+".xml");
			string sHistoryUrl = new ReportMng().GetHistoryUrl(sFilePath);
			if(sHistoryUrl != "")
			{
				Response.Write("<script language= javascript>parent.location.href=\""+sHistoryUrl+"\";</script>");
			}
		}

		/// <summary>
		/// Hides the report area and shows the custom field control, handing it the user ID, the
		/// template file and the Mortage node path.
		/// </summary>
		private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.DivSaleData.Visible = false;
			this.MyUCCustomField.Visible = true;

			UCCustomField objUCCustomField = (UCCustomField)MyUCCustomField; //--转换成类
			string sNodePath = Server.MapPath("ReportXml/MortageDetailReport.xml");
			string sUrlXmlNodePath ="MortageDetailReport/ReportData/Mortage";
			objUCCustomField.CustomField(nGetUserID(),sNodePath,sUrlXmlNodePath);
		}

		/// <summary>
		/// RPTPublicMethod builds the header table and grid columns from the template path and this
		/// page's ID. Div2 then gets a height of 290 when the header has several rows, and 310
		/// otherwise.
		/// </summary>
		public void DisplayHeadAndField()
		{
			string sWebRoot = this.Server.MapPath("../../");
			string sReportXmlFieldNodePath = "MortageDetailReport/ReportData/Mortage/";
			string sNodePath ="StatisticReport/FinaancesReport/ReportXml/MortageDetailReport.xml";
			string sUrlXmlNodePath = "MortageDetailReport/ReportData/Mortage";
			this.sSortTable = new RPTPublicMethod().sDisplayHeadAndFieldFromXml(dgdReport,this.tblHead,nGetUserID(),sWebRoot,Page.ID,sReportXmlFieldNodePath,this.Page,sNodePath,sUrlXmlNodePath);
			if(sSortTable.Length >= 1)
				sSortTable = sSortTable.Remove(sSortTable.Length-1,1);
			if(this.tblHead.Rows.Count > 1)
				this.Div2.Style.Add("height","290");
			else
				this.Div2.Style.Add("height","310");
		}
	}
}
