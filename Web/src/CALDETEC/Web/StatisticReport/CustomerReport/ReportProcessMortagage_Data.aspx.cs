/*
 * Shows a report in a frame. On the first request it copies query parameters into text boxes and
 * has ReportMng write the report data. It then reads a per-user XML file under the site root,
 * filters its Process nodes by the FilterValue entries marked selected, and binds the result to
 * dgdReport. Header rows and grid columns are built from XML and rebuilt on every postback. The
 * ItemDataBound handler colors marker rows, aligns widths and numbers rows with a counter kept in
 * Session.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.Web.PublicPage;
using System.Collections;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// ReportProcessMortagage_Data 的摘要说明。
	/// </summary>
	public class ReportProcessMortagage_Data : PageBase 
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
		public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		protected System.Web.UI.WebControls.TextBox txtHistoryUrl;
		protected System.Web.UI.WebControls.Table tblHead;
		protected System.Web.UI.WebControls.ImageButton ibtSet;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.UserControl MyUCCustomField;

		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		
		//自定义变量

		public string sSortTable;

		/// <summary>
		/// Only the first request loads data; a postback just rebuilds the header table and grid
		/// columns, leaving rebinding to handlers such as the Excel export.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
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

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			// Page.ID is passed to RPTPublicMethod as a key when building headers and total rows,
			// so it is set here, before Page_Load runs.
			this.Page.ID="ReportProcessMortagage_Data";		//标识本页
			this.dgdReport.ItemDataBound+=new DataGridItemEventHandler(this.dgdReport_ItemDataBound);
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
		/// Missing dates default to today's short date; project, region and building IDs default to
		/// "-1" when absent or "0", and the customer name defaults to an empty string.
		/// </summary>
		private void GetParameter()		//获取参数值
		{
			string sStartDate = System.DateTime.Now.ToShortDateString();
			if (Request.Params["dtStartDate"]!=null)	sStartDate = Request.Params["dtStartDate"].ToString();
			this.txtStartDate.Text = sStartDate;

			string  sEndDate = System.DateTime.Now.ToShortDateString();
			if (Request.Params["dtEndDate"]!=null)		sEndDate = Request.Params["dtEndDate"].ToString();
			this.txtEndDate.Text = sEndDate;

			string sProject = "-1";
			if (Request.Params["nProjectID"]!=null && Request.Params["nProjectID"].ToString()!="0")	sProject = Request.Params["nProjectID"].ToString();
			this.txtProjectID.Text = sProject;

			string sRegionID = "-1";
			if (Request.Params["nRegionID"]!=null&& Request.Params["nRegionID"].ToString()!="0")		sRegionID = Request.Params["nRegionID"].ToString();
			this.txtRegionID.Text = sRegionID;

			string sBuildingID = "-1";
			if (Request.Params["sBuildingID"]!=null&& Request.Params["sBuildingID"].ToString()!="0")		sBuildingID = Request.Params["sBuildingID"].ToString();
			this.txtBuildingID.Text = sBuildingID;

			string sCustomerName = "";					
			if (Request.Params["sCustomerName"]!=null&& Request.Params["sCustomerName"].ToString()!="")	sCustomerName = Request.Params["sCustomerName"].ToString();	
			this.txtCustomerName.Text = sCustomerName;
		}


		private void LoadData()			//给页面控件赋值
		{
			// DateTime.Parse throws on a date string it cannot read, so a malformed dtStartDate or
			// dtEndDate stops the load.
			DateTime dtStartDate = System.DateTime.Parse(this.txtStartDate.Text);
			DateTime dtEndDate = System.DateTime.Parse(this.txtEndDate.Text);
			int nUserID=System.Int32.Parse(Session["nUserID"].ToString());
			string sServerMapPath =Server.MapPath("../../");

			string sCustomerName = "";			
			if (Request.Params["sCustomerName"]!=null)   sCustomerName = Request.Params["sCustomerName"].ToString();			

			ReportMng myReportMng = new ReportMng();
			// This runs before BindData, whose ShowFilterDataFromXml loads the per-user XML file
			// under the same mapped root; the customer name comes straight from the request, not
			// from txtCustomerName.
			myReportMng.WriteProcessMortagageToXml(dtStartDate,dtEndDate,this.txtProjectID.Text,this.txtRegionID.Text,this.txtBuildingID.Text,nUserID,sServerMapPath,sCustomerName);

			// Without sName nothing replaces the label's existing text before the date range is
			// appended; the name is HTML-encoded because a Label renders its text unencoded.
			if (Request.Params["sName"]!=null) this.lblDetail.Text = "项目名称："+HttpUtility.HtmlEncode(Request.Params["sName"].ToString());

			this.lblDetail.Text+= "&nbsp;&nbsp;统计日期：从"+dtStartDate.ToShortDateString() +"至"+ dtEndDate.ToShortDateString();

			this.DisplayHeadAndField();		//显示表头和字段

			this.BindData("","");			//绑定数据
			
		}


		/// <summary>
		/// Loads the user's XML file and can rewrite one filter node's FilterValue list. It then
		/// turns each Process node that passes the selected filters into a row whose columns are
		/// the first node's child names plus RPTItemIndex. If no node matches, it returns an empty
		/// table with no columns.
		/// </summary>
		private DataTable ShowFilterDataFromXml(string sFilterName, string sFilterText)
		{
			int nUserID = nGetUserID();	//得到当前用户的ID
			XmlDocument myXmlDoc = new XmlDocument();
			
			string sMapPath = Server.MapPath("../../"+nUserID.ToString()+".xml");
			myXmlDoc.Load(sMapPath);
			string sHistoryUrl ="";
			string sCustomerUrl ="";	
			if (Request.Params["sHistoryUrl"]!=null) sHistoryUrl = Request.Params["sHistoryUrl"].ToString();
			RPTPublicMethod myRPTPM = new RPTPublicMethod();
			myRPTPM.ShowHistoryback(myXmlDoc,this.ibtHistoryback,sHistoryUrl,sMapPath );		//返回按钮
		

			DataTable myDataTable = new DataTable();			//声明一个DataTable
			string sFilterString = "";
			string sXPathString = "";
			XmlNode myXmlNode = null;

			if (sFilterName!="")
			{
				
				sXPathString =  "ProcessMortagagelReport/FilterGroup";
				myXmlNode = myXmlDoc.SelectSingleNode(sXPathString+"/"+sFilterName);
				// A filter not yet in FilterGroup gets a node with one unselected, empty
				// FilterValue, saved at once; the clone below relies on that first child existing.
				if (myXmlNode==null)		//如果没有节点，增加
				{
					myXmlNode = myXmlDoc.SelectSingleNode(sXPathString);
					
					XmlElement nodeFilter = myXmlDoc.CreateElement(sFilterName);
					myXmlNode.AppendChild(nodeFilter);

					XmlElement nodeFilterItem = myXmlDoc.CreateElement("FilterValue");
					nodeFilter.AppendChild(nodeFilterItem);
					nodeFilterItem.SetAttribute("Text","");
					nodeFilterItem.SetAttribute("SelectFlag","0");
					myXmlDoc.Save(sMapPath);

					myXmlNode = myXmlNode.SelectSingleNode(sFilterName);
				}
				

				if (myXmlNode !=null)
				{
					// A comma-separated text selects several values: "3,7" replaces the node's
					// children with two FilterValue entries flagged 1, with Text "3" and "7".
					string[]sVirtualID = sFilterText.Split(',');				//暂存处理中的ID

					// An empty text leaves the node untouched, "-1" resets it to one unselected
					// empty value, and anything else replaces the selection.
					if (sFilterText!="-1" && sFilterText!="")
					{
						//保存临时FilterValue
						XmlNode myXmlNodeTemp = myXmlNode.FirstChild.Clone();
						

						//删除原有的节点
						myXmlNode.RemoveAll();

						for (int i = 0; i < sVirtualID.Length; i++)
						{
							//生成新的节点
							XmlNode myNewNode = myXmlNodeTemp.Clone();
							myNewNode.Attributes["SelectFlag"].Value = "1";
							myNewNode.Attributes["Text"].Value = sVirtualID[i].ToString();
							myXmlNode.AppendChild(myNewNode);
						}
					}
					else if (sFilterText=="-1")
					{
						//保存临时FilterValue
						XmlNode myXmlNodeTemp = myXmlNode.FirstChild.Clone();
						

						//删除原有的节点
						myXmlNode.RemoveAll();

						//生成新的节点
						myXmlNodeTemp.Attributes["SelectFlag"].Value = "0";
						myXmlNodeTemp.Attributes["Text"].Value = "";
						myXmlNode.AppendChild(myXmlNodeTemp);

					}
					myXmlDoc.Save(sMapPath);
				}
			}

			//按照选择状态的设置生成过滤的记列表
			
			sXPathString =  "ProcessMortagagelReport/FilterGroup//FilterValue[@SelectFlag='1']";
			// Selected values under the same parent are OR'ed and different parents are AND'ed, so
			// A=1, A=2, B=x give [(A='1'  or A='2' ) and ( B='x' )]. Grouping by segment_temp
			// works because SelectNodes returns nodes in document order, which keeps siblings
			// together.
			XmlNodeList myXmlNodeList= myXmlDoc.SelectNodes(sXPathString);

			string segment_temp = "";
			if (myXmlNodeList!=null && myXmlNodeList.Count > 0)
			{
				IEnumerator myEnumerator = myXmlNodeList.GetEnumerator();
				
				while (myEnumerator.MoveNext())
				{
					XmlNode objChild=(XmlNode) myEnumerator.Current;
					
					if (segment_temp==objChild.ParentNode.Name)
					{
						sFilterString = sFilterString +" or "+objChild.ParentNode.Name+"='"+objChild.Attributes["Text"].Value.ToString()+"' ";	
					}
					else if (sFilterString=="" )
					{
						sFilterString = sFilterString +"[("+objChild.ParentNode.Name+"='"+objChild.Attributes["Text"].Value.ToString()+"' ";	
					}	
					else
					{
						sFilterString = sFilterString +") and ( "+objChild.ParentNode.Name+"='"+objChild.Attributes["Text"].Value.ToString()+"' ";	
					}

					segment_temp= objChild.ParentNode.Name;
				}

				// This closes the last group; with no selected values the string stays empty and
				// every Process node is taken.
				sFilterString = sFilterString +")]";
			}
			TraceDebug.nWriteLog(3,"报表（催款通知表）","催款通知表",sFilterString);

			sXPathString =  "ProcessMortagagelReport/ReportData/Process"+sFilterString;
			XmlNodeList myXmlItemList = myXmlDoc.SelectNodes(sXPathString);
			if (myXmlItemList.Count==0) return myDataTable;
 
			//取得一个节点			
			myXmlNode = myXmlItemList.Item(0);

			//生成列
			int nLoop = 0;
			// Column names come only from the first matching node, and rows below are filled by
			// position, so every Process node is expected to list its children in the same order.
			for ( ; nLoop < myXmlNode.ChildNodes.Count; nLoop++)
			{
				XmlNode myXmlColumn = myXmlNode.ChildNodes[nLoop];		//取得第i个子节点

				myDataTable.Columns.Add(myXmlColumn.Name);
			}
			//增加一列：行序号

			 DataColumn dtIndex = myDataTable.Columns.Add("RPTItemIndex"); 
			  // The empty default gives data rows a string here, which dgdReport_ItemDataBound
			  // casts and searches for the marker text.
			  dtIndex.DefaultValue="";	
		
			
			//生成数据
			IEnumerator myEnum = myXmlItemList.GetEnumerator();
			while (myEnum.MoveNext())
			{
				DataRow dr = myDataTable.NewRow();
				
				myXmlNode =(XmlNode) myEnum.Current;
				nLoop=0;
				for ( ; nLoop < myXmlNode.ChildNodes.Count; nLoop++)
				{
					XmlNode xFieldNode = myXmlNode.ChildNodes[nLoop];		//取得第i个子节点

					dr[nLoop] = HttpUtility.HtmlEncode(xFieldNode.InnerText);
					//判断是否需要增加超链接
					if ( xFieldNode.Attributes["href"]!=null && xFieldNode.Attributes["href"].ToString()!=""  )
					{
						sCustomerUrl = xFieldNode.Attributes["href"].Value+"&sHistoryUrl=true";
						dr[xFieldNode.Name] = "<a href='"+HttpUtility.HtmlAttributeEncode(sCustomerUrl)+"' target=_parent>"+HttpUtility.HtmlEncode(xFieldNode.InnerText)+"</a>";
					}

				}
				myDataTable.Rows.Add(dr);
				myDataTable.AcceptChanges();
			}
			return myDataTable;
		}

		/// <summary>
		/// A named filter sorts on that field and totals with the last flag false; no filter totals
		/// on ContractTime with the flag true. If that call throws, the error is logged and the
		/// untotaled table is still bound.
		/// </summary>
		public void BindData(string sFilterName,string sFilterText)	
		{

			DataTable myDataTable = this.ShowFilterDataFromXml(sFilterName,sFilterText);

			string sFieldCustomMapPath = Server.MapPath("../ReportDisplay/FieldCustom.xml")	;

			if (sFilterName!="")
			{
				//排序
				myDataTable = new RPTPublicMethod().SortTable(myDataTable,sFilterName);
				myDataTable = new RPTPublicMethod().AddTotalRow(myDataTable,sFilterName,this.Page.ID,this.nGetUserID(), sFieldCustomMapPath,false);
			}
			else
			{
				try
				{
					sFilterName="ContractTime";
					myDataTable = new RPTPublicMethod().AddTotalRow(myDataTable,sFilterName,this.Page.ID,this.nGetUserID(), sFieldCustomMapPath,true);
				}
				catch(Exception errMsg)
				{
					TraceDebug.nWriteLog(4,"催款通知表","BindData",errMsg.Message);
				}
			}

			// Binding is skipped when a null table comes back, leaving the grid as it was.
			if ( myDataTable!=null )
			{
				this.dgdReport.DataSource=myDataTable;
				this.dgdReport.DataBind();		//显示过滤后的数据
			}
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty filter name changes no filter node, so any selection already saved in the
			// XML file still limits the exported rows.
			this.BindData("","");

			string sCaption = this.lblTitle.Text+"  "+this.lblDetail.Text.Replace("&nbsp;"," ");

			ExportExcel.exportToExcel(Response,Server,dgdReport,sCaption,"","","","");
	
        }

		protected void dgdReport_ItemDataBound(object source,DataGridItemEventArgs e)
		{
		
			if ( e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem )
			{
				string sItemIndex = (string)DataBinder.Eval(e.Item.DataItem, "RPTItemIndex");	//取得主要数据

				//加载小计和总计行中的颜色
				try
				{
					// Rows carrying the subtotal or total marker in RPTItemIndex show that text in
					// the first cell and get their own background color.
					if (sItemIndex.IndexOf("小计：")>=0)
					{
						e.Item.Cells[0].Text = sItemIndex;
						e.Item.BackColor = System.Drawing.Color.DarkGoldenrod;
					}
					else if (sItemIndex.IndexOf("总计：")>=0)
					{
						e.Item.Cells[0].Text = sItemIndex;
						e.Item.BackColor = System.Drawing.Color.Yellow;
					}

					// On the first data row, each cell takes the width attribute of the matching
					// cell in tblHead's last row, keeping grid and header aligned; an error here
					// is only logged.
					if (e.Item.ItemIndex==0)		//第一次循环设置表头的列样式长度
					{
						int nLastRowIndex = tblHead.Rows.Count-1;
						for(int nHead=0;nHead<dgdReport.Columns.Count;nHead++)
						{
							e.Item.Cells[nHead].Attributes.Add("width",tblHead.Rows[nLastRowIndex].Cells[nHead].Attributes["width"]); //取得表头的columns
						}
						
					}

				}
				catch(Exception errMsg)
				{
					TraceDebug.nWriteLog(4,"加载小计和总计行中的颜色","dgdReport_ItemDataBound",errMsg.Message);
				}


				//增加序号
				try
				{
					if (e.Item.ItemIndex==0)
					{
						// The running number lives in Session and is reset to 1 by the first row.
						// Marker rows do not advance it, so data, data, subtotal, data are
						// numbered 1, 2, marker, 3.
						Session["Report_ItemIndex"] = 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
					else if (sItemIndex.IndexOf("小计：")<0 && sItemIndex.IndexOf("总计：")<0 )
					{
						Session["Report_ItemIndex"] = Int32.Parse(Session["Report_ItemIndex"].ToString()) + 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
				}
				catch(Exception errMsg)
				{
					TraceDebug.nWriteLog(4,"增加序号","dgdReport_ItemDataBound",errMsg.Message);
				}

			}

		}
			

		/// <summary>
		/// Reads the stored history URL from the user's XML file and, if it is not empty, writes a
		/// script that sends the parent window there.
		/// </summary>
		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sHistoryMapPath= Server.MapPath("../../"+nGetUserID().ToString()+".xml");
			ReportMng myReportMng = new ReportMng();
			string sReturnHistoryUrl = myReportMng.GetHistoryUrl(sHistoryMapPath);
			if  (sReturnHistoryUrl!="" ) Response.Write("<script language= javascript>parent.location.href=\""+sReturnHistoryUrl+"\";</script>");
		}

		/// <summary>
		/// Swaps the report view for the field customization control, handing it the user ID, the
		/// report template file and the XPath of its Process nodes.
		/// </summary>
		private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.DivSaleData.Visible = false;
			this.MyUCCustomField.Visible = true;

			string sReportMapPath = Server.MapPath("ReportXml/ProcessMortagagelReport.xml")	;
			string sXPathString = "ProcessMortagagelReport/ReportData/Process";

			((CALDETEC.Web.StatisticReport.ReportDisplay.UCCustomField)MyUCCustomField).CustomField(this.nGetUserID(),sReportMapPath,sXPathString);
		}

		/// <summary>
		/// Runs on every load: RPTPublicMethod builds dgdReport's columns and tblHead's rows from
		/// XML and returns a string whose last character is dropped here.
		/// </summary>
		public void DisplayHeadAndField()		//显示表头和字段
		{
			string sServerMapPath = Server.MapPath("../../")	;
			string sXPathString = "ProcessMortagagelReport/ReportData/Process/";
			string sReportUserMapPath = "StatisticReport/CustomerReport/ReportXml/ProcessMortagagelReport.xml";
			string sReportMapPath = "ProcessMortagagelReport/ReportData/Process";
			this.sSortTable = new RPTPublicMethod().sDisplayHeadAndFieldFromXml(this.dgdReport,this.tblHead,this.nGetUserID(),sServerMapPath,Page.ID,sXPathString,Page,sReportUserMapPath,sReportMapPath);
		
			if ( this.sSortTable.Length>=1 )	this.sSortTable = this.sSortTable.Remove(sSortTable.Length-1,1);
			// A header with more than one row gets a scroll area 20 units shorter, 295 instead of
			// 315.
			if ( this.tblHead.Rows.Count>1 )
			{
				this.Div2.Style.Add("height","295");
			}
			else
			{
				this.Div2.Style.Add("height","315");
			}
		}

	}
}
