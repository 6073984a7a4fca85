/*
 * Shows the payment detail report inside a frame. On the first request it copies the query
 * parameters into hidden text boxes, has ReportMng write the report rows into a per-user XML file
 * under the site root, and then reads that file back, filters it and binds it to a DataGrid. That
 * file, named after the session's nUserID, is the state every later request shares: filter
 * choices, the back-navigation URL and the rows all live there, so postbacks rebuild the grid from
 * it without requerying. DisplayHeadAndField has to build tblHead before any binding, because the
 * ItemDataBound handler copies column widths from tblHead's last row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Xml;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Security ;
using System.Web.Services;
using CALDETEC.Web.ExportToWord;
using CALDETEC.BusinessRules ;
using CALDETEC.Web.Toolkit ;
using CALDETEC.DataAccess ;
using CALDETEC.Common ;
using CALDETEC.Common.Debug ;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportPaymentDetail_Data 的摘要说明。
	/// </summary>
	public class ReportPaymentDetail_Data : PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Table tbl1;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.WebControls.TextBox txtBuildingID;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtRegionID;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData ;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.TextBox txtType;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.Table tblHead;
		protected System.Web.UI.WebControls.ImageButton ibtSet;
		protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		protected System.Web.UI.UserControl MyUCCustomField;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		/// <summary>
		/// Filled by DisplayHeadAndField from RPTPublicMethod's output with its trailing comma
		/// removed. It stays empty when that output is empty.
		/// </summary>
		public string sSortTable; //排序列(字段：type ,如果不排序为空

		/// <summary>
		/// On a postback only the header table and column visibility are rebuilt here. The rows are
		/// bound again only by the event handlers that call BindData.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.IsPostBack)
			{
				this.ibtHistoryback.Visible = false ;
				
				//获取参数值
				this.GetParameter() ;  

				//绑定明细报表数据
				this.LoadData(); 

				this.MyUCCustomField.Visible  = false ;
				
			}
			else
			{
				//显示列名称以及，列是否可见
				this.DisplayHeadAndField();  
			
			}

		}

		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			//用户名存入session,创建数据操作类
			this.CALDETEC_PageInit(this);

			// This ID is the page key passed to AddTotalRow and sDisplayHeadAndFieldFromXml, so
			// their stored per-page settings depend on it staying the same.
			this.Page.ID = "ReportPaymentDetail_Data";//用于表头排序

		
			// Adds row numbering and subtotal/total colouring while the grid binds.
			dgdReport.ItemDataBound += new DataGridItemEventHandler(dgdReport_ItemDataBound);

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtSet.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSet_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.ibtHistoryback.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHistoryback_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		/// <summary>
		/// Copies request parameters into the hidden text boxes that LoadData and later postbacks
		/// read. Missing dates become today's short date. A missing or "0" project, region or
		/// building becomes "-1", and a missing or "0" type becomes "1". For example, nProjectID=0
		/// puts "-1" into txtProjectID.
		/// </summary>
		private void GetParameter()
		{

			string dtStartDate = DateTime.Now.ToShortDateString();
			if(Request.Params["dtStartDate"] != null) dtStartDate = Request.Params["dtStartDate"].ToString();
			txtStartDate.Text = dtStartDate;

			string dtEndDate = DateTime.Now.ToShortDateString();
			if(Request.Params["dtEndDate"] != null) dtEndDate = Request.Params["dtEndDate"].ToString();
			txtEndDate.Text= dtEndDate;

			string nProjectID = "-1";
			if(Request.Params["nProjectID"] != null && Request.Params["nProjectID"].ToString() != "0") nProjectID = Request.Params["nProjectID"].ToString();
			txtProjectID.Text=nProjectID;

			string nRegionID = "-1";
			if(Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString() != "0") nRegionID = Request.Params["nRegionID"].ToString();
			txtRegionID.Text=nRegionID;

			string sBuildingID = "-1";
			if(Request.Params["sBuildingID"] != null && Request.Params["sBuildingID"].ToString() != "0") sBuildingID = Request.Params["sBuildingID"].ToString();
			txtBuildingID.Text=sBuildingID;

			string type = "1" ;
			if (Request.Params["sType"] != null && Request.Params["sType"].ToString() != "0" )
				type = Request.Params["sType"].ToString() ;
			txtType.Text = type ;

			string sCustomerName = "";
			if(Request.Params["sCustomerName"] != null && Request.Params["sCustomerName"].ToString() != "") sCustomerName = Request.Params["sCustomerName"].ToString();
			txtCustomerName.Text=sCustomerName;


		}
		///<summary>
		/// 根据参数将数据绑定到DataGid上
		///</summary>
		private void LoadData()
		{

			// These parse whatever GetParameter stored, and nothing here checks the format first.
			DateTime dtStartDate = DateTime.Parse(this.txtStartDate.Text);
			DateTime dtEndDate = DateTime.Parse(this.txtEndDate.Text);

			// Session["nUserID"] must be set. It both selects the user's data and names the XML
			// file that ShowFilterDataFromXml reads.
			int nUserID = int.Parse(Session["nUserID"].ToString());
			string path = Server.MapPath("../../");
			string sType = this.txtType.Text ;

			//将数据写到XML文档中
			new ReportMng().WritePaymentDetailToXml(dtStartDate,dtEndDate,this.txtProjectID.Text,this.txtRegionID.Text,this.txtBuildingID.Text,nUserID,path,sType,this.txtCustomerName.Text);	

			//设备标题
			if(Request.Params["sName"] != null) this.lblDetail.Text = "项目名称：" + HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
			// The project name is HTML-encoded when present, and the date range is always
			// appended, even when lblDetail was empty.
			this.lblDetail.Text +="&nbsp;&nbsp;统计日期：从" + dtStartDate.ToShortDateString() + "至" + dtEndDate.ToShortDateString();

			//显示列头 
			this.DisplayHeadAndField();		
			
			//绑定到Datagrid
			this.BindData("","");


		}

		#region 过滤和绑定数据
		/// <summary>
		/// 从XML文档中读取数据，并过滤
		/// </summary>
		/// <param name="sFilterName"></param>
		/// <param name="sFilterText"></param>
		private DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText)
		{
			// Loads the user's XML file and, when sFilterName is given, stores the new selection
			// for that filter. It then builds an XPath predicate from every selected filter value
			// and turns the matching Payment nodes into a DataTable.
			int nUserID = int.Parse(Session["nUserID"].ToString());
			XmlDocument xmlDoc = new XmlDocument();
			string xmlFile = Server.MapPath("../../" + nUserID.ToString() + ".xml");
			xmlDoc.Load(xmlFile);

			//---------如果是返回键使用---------//
			string sHistoryUrl = "" ;
			if(Request.Params["sHistoryUrl"] != null)  sHistoryUrl = Request.Params["sHistoryUrl"].ToString();
			RPTPublicMethod myRPTPublicMethod = new RPTPublicMethod();
			// RPTPublicMethod decides from the document and sHistoryUrl whether the back button is
			// shown.
			myRPTPublicMethod.ShowHistoryback(xmlDoc,ibtHistoryback,sHistoryUrl,xmlFile) ;
			//---------如果是返回键使用---------//

			DataTable dt = new DataTable();  //返回到datagid中的datatable

			//过滤数据部分
			string sFilter = "";
			string sRootPath = "PaymentDetailReport/FilterGroup";//过滤条件值在xml文档中的根路径
			string sFilterPath = "";//过滤条件值节点路径
			XmlNode xmlNode1 = null;
			if(sFilterName != "")
			{
				//增加节点和默认值----
				sFilterPath = sRootPath + "/" + sFilterName ;
				xmlNode1 = xmlDoc.SelectSingleNode(sFilterPath);
				// The first time a filter is used, a node is created for it holding one
				// unselected, empty FilterValue. That child is the template cloned below, and it
				// is saved straight away.
				if(xmlNode1 == null)
				{
					xmlNode1 = xmlDoc.SelectSingleNode(sRootPath);
					XmlElement xmlEl =  xmlDoc.CreateElement(sFilterName);
					xmlNode1.AppendChild(xmlEl);
					XmlElement xmlElChild = xmlDoc.CreateElement("FilterValue");
					xmlEl.AppendChild(xmlElChild);
					xmlElChild.SetAttribute("Text","");
					xmlElChild.SetAttribute("SelectFlag","0");

					xmlDoc.Save(xmlFile);
					xmlNode1 = xmlNode1.SelectSingleNode(sFilterName);
				}
				//增加节点和默认值----

				//将过滤条件保存到xml文档
				if(xmlNode1 != null)
				{
					// sFilterText is a comma-separated list. Each item becomes a selected
					// FilterValue, so "A,B" gives two children with Text "A" and "B" and
					// SelectFlag "1". The value "-1" resets the filter to one unselected blank
					// child. An empty string leaves the stored selection unchanged.
					string[] sFilters = sFilterText.Split(','); 
					if(sFilterText != "-1" && sFilterText != "")
					{
						// The first child is cloned before RemoveAll so that a template survives
						// to be copied.
						XmlNode xmlNodetemp = xmlNode1.FirstChild.Clone();
						xmlNode1.RemoveAll();
						for(int j =0 ;j<sFilters.Length;j++)
						{
							XmlNode xmlNodeN = xmlNodetemp.Clone() ;
							xmlNodeN.Attributes["SelectFlag"].Value = "1";
							xmlNodeN.Attributes["Text"].Value = sFilters[j].ToString();
							xmlNode1.AppendChild(xmlNodeN);
						}

					}
					else if(sFilterText == "-1")
					{
						XmlNode xmlNodetemp = xmlNode1.FirstChild.Clone();
						xmlNode1.RemoveAll();
						xmlNodetemp.Attributes["SelectFlag"].Value = "0";
						xmlNodetemp.Attributes["Text"].Value = "";
						xmlNode1.AppendChild(xmlNodetemp);
					}
					xmlDoc.Save(xmlFile);
				}
			}

			// Collects the selected values across all filter groups in document order, so values
			// of the same filter come out next to each other.
			sRootPath = "PaymentDetailReport/FilterGroup//FilterValue[@SelectFlag='1']";//只查找选定了的过滤条件进行过滤
			System.Xml.XmlNodeList xmlFilterNodes = xmlDoc.SelectNodes(sRootPath);
			string sNodeName = "";
			if(xmlFilterNodes != null && xmlFilterNodes.Count >0 )
			{
				// Values under the same filter node are joined with "or", and different filters
				// with ") and (". For example, Type A, Type B and Region X give "[(Type='A'  or
				// Type='B' ) and ( Region='X' )]".
				foreach(XmlNode xmlNode in xmlFilterNodes)
				{
					if(sNodeName == xmlNode.ParentNode.Name)// or
					{
						sFilter += " or " + xmlNode.ParentNode.Name + "='" + xmlNode.Attributes["Text"].Value + "' ";
					}
					else if(sFilter == "")//And (
					{
						sFilter += "[(" + xmlNode.ParentNode.Name + "='" + xmlNode.Attributes["Text"].Value + "' ";
					}
					else// and (
					{
						sFilter += ") and ( " + xmlNode.ParentNode.Name + "='" + xmlNode.Attributes["Text"].Value + "' ";
					}
					sNodeName = xmlNode.ParentNode.Name ;
				}
				sFilter += ")]";
			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"报表（收款明细）","收款明细", sFilter);
			sRootPath = "PaymentDetailReport/ReportData/Payment" + sFilter; 
			System.Xml.XmlNodeList xmlNodes = xmlDoc.SelectNodes(sRootPath);
			// With no matching rows the table is returned with no columns at all.
			if(xmlNodes.Count == 0) return dt;


			//定义datatable中的列
				//取出列名以及列的类型
			//-----------------添加列-----------------//
			string sXsdPath = Server.MapPath("ReportXml/PaymentDetailReport.xml")  ; 
			// A column is typed Decimal when the template file marks its field FieldType="Number".
			// Otherwise it is a string column. The column list is taken from the first matching
			// Payment node.
			string sPath = "PaymentDetailReport/ReportData/Payment" ;
			XmlDocument xmlDocument = new System.Xml.XmlDocument();
			xmlDocument.Load(sXsdPath);

			System.Xml.XmlNode xmlTreeNode  = xmlDocument.SelectSingleNode(sPath) ; 
			System.Xml.XmlNode xmlNodeTemp = null ;
			xmlNode1 = xmlNodes.Item(0);
			for(int i=0;i<xmlNode1.ChildNodes.Count;i++)
			{
				XmlNode xmlNode = xmlNode1.ChildNodes[i];
				//获得字段类型
				xmlNodeTemp =  xmlTreeNode.SelectSingleNode(xmlNode.Name) ;
				if(xmlNodeTemp != null && xmlNodeTemp.Attributes["FieldType"].Value == "Number")
					dt.Columns.Add(xmlNode.Name, Type.GetType("System.Decimal"));
				else
					dt.Columns.Add(xmlNode.Name);
			}
				//增加一个用于存放序号的列
			dt.Columns.Add("RPTItemIndex").DefaultValue="";


			//-----------------添加列-----------------//

			//循环XML将数据添加到data中
			foreach(XmlNode xmlNode in xmlNodes)
			{
				DataRow theDR = dt.NewRow() ;
				for(int i = 0;i<xmlNode.ChildNodes.Count;i++)
				{
					XmlNode xmlNodeForDR = xmlNode.ChildNodes[i];
					// Values are placed by position, so every Payment node's children must follow
					// the first node's order.
					theDR[i] =  xmlNodeForDR.InnerText;
				}
				dt.Rows.Add(theDR);

				//接受改变
				dt.AcceptChanges();	
			}
			//数据循环

			return dt;

		}

		/// <summary>
		/// With a filter name, the table is sorted by that column and AddTotalRow is called with
		/// false. Without one, CreateDate is used and AddTotalRow is called with true; an error
		/// there is logged, and the table is still bound without total rows. Stored filters apply
		/// in both cases.
		/// </summary>
		public void BindData(string sFilterName,string sFilterText)
		{
			//取出未排序数据
			DataTable dtAtBegin = ShowFilterDataFromXml(sFilterName,sFilterText);
			string sCustomFieldFileName = Server.MapPath("../ReportDisplay/FieldCustom.xml") ;

			//对data排序
			if(sFilterName != "")
			{
				//对data排序
				dtAtBegin = new RPTPublicMethod().SortTable(dtAtBegin,sFilterName) ;
				dtAtBegin = new RPTPublicMethod().AddTotalRow(dtAtBegin,sFilterName,this.Page.ID,nGetUserID(),sCustomFieldFileName,false) ;
			}
			else
			{
				//这里是默认的排序方式每一个排序都当对应修改
				try
				{
					sFilterName = "CreateDate";

					dtAtBegin = new RPTPublicMethod().AddTotalRow(dtAtBegin,sFilterName,this.Page.ID,nGetUserID(),sCustomFieldFileName,true) ;
				}
				catch(Exception E)
				{
					TraceDebug.nWriteLog(4,"收款明细分析表","BindData",E.Message);
				}
			}
			//绑定到datagird
			if(dtAtBegin!= null)
			{
				dgdReport.DataSource =dtAtBegin ;
				dgdReport.DataBind();
			}


		}

		#endregion 过滤和绑定数据

		#region 输出Excel
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinding with no new filter still applies the selections saved in the XML file, so
			// the export matches what is on screen.
			this.BindData("","");
			// The label's non-breaking space entities are turned back into spaces for the exported
			// title.
			string sReportName = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;"," ") ;
			ExportExcel.exportToExcel(Response,Server,dgdReport,sReportName,"","","","");//输出excel
		}
		#endregion 输出Excel

		//在datagrid中循环每一行根据行的大小加入序号字段并设定“小计”“总计”文字的颜色为红色和蓝色
		protected void dgdReport_ItemDataBound(object source, DataGridItemEventArgs e)  
		{
			// Only data rows are handled; header, footer and pager items are skipped.
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem )
			{
				//-------------------------加载小计和总计行中的颜色----------------------
				string sItemIndex = (string)System.Web.UI.DataBinder.Eval(e.Item.DataItem, "RPTItemIndex") ;
				// Subtotal and total rows are recognised by the label text in RPTItemIndex. That
				// label replaces the first cell, and the row is coloured.
				try
				{
					//如果是小计或总计设定颜色
					if(sItemIndex.IndexOf("小计：")>=0)
					{
						e.Item.Cells[0].Text = sItemIndex;
						e.Item.BackColor = Color.DarkGoldenrod;
					}
					else if(sItemIndex.IndexOf("总计：")>=0)
					{
						e.Item.Cells[0].Text = sItemIndex;
						e.Item.BackColor = Color.Yellow;
					}
					// Widths go only onto the first data row and are copied from the last row of
					// tblHead, which lines the grid up with the separate header table.
					if(e.Item.ItemIndex == 0)
					{
						int nHeadCount = tblHead.Rows.Count - 1;
						for(int i = 0 ;i<dgdReport.Columns.Count;i++)
						{
							
							e.Item.Cells[i].Attributes.Add("width", this.tblHead.Rows[nHeadCount].Cells[i].Attributes["width"]);
						}
					}
				}
				catch(Exception E)
				{
					TraceDebug.nWriteLog(4,"加载小计和总计行中的颜色","dgdReport_ItemDataBound",E.Message);
				}
				//-------------------------加载小计和总计行中的颜色----------------------

				//-------------------------增加序号----------------------
				try
				{
					//如果是第0行 
					if(e.Item.ItemIndex == 0)
					{
						Session["Report_ItemIndex"] = 1 ;	
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
						//如果不是小计
					else if(sItemIndex.IndexOf("小计：")<0 && sItemIndex.IndexOf("总计：")<0)
					{
						Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString()) + 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
				}
				catch(Exception E)
				{
					TraceDebug.nWriteLog(4,"增加序号","dgdReport_ItemDataBound",E.Message);
				}

				//-------------------------增加序号----------------------

			}
		}

		#region 列设置【新增列与修改列设置】
		/// <summary>
		/// Swaps the report for the column-setting control and passes it the template file and the
		/// Payment path whose fields it edits.
		/// </summary>
		private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.DivSaleData.Visible  = false ;
			this.MyUCCustomField.Visible  = true ; 
			string sFileName = Server.MapPath("ReportXml/PaymentDetailReport.xml") ;
			string sPath = "PaymentDetailReport/ReportData/Payment" ;
			((CALDETEC.Web.StatisticReport.ReportDisplay.UCCustomField)(MyUCCustomField)).CustomField(this.nGetUserID(),sFileName,sPath);

		}
		#endregion 列设置【新增列与修改列设置】

		#region 显示列名称以及，列是否可见

		/// <summary>
		/// RPTPublicMethod fills tblHead and sets the grid's column visibility from the user's
		/// settings. It returns the sort fields as a comma-terminated list.
		/// </summary>
		public void DisplayHeadAndField()  //显示列名称以及，列是否可见
		{
			string sConfigPath = Server.MapPath("../../") ;
			string sPath = "PaymentDetailReport/ReportData/Payment/" ;
			string sXsdFile = "StatisticReport/SalesReport/ReportXml/PaymentDetailReport.xml" ;
			string sRootPath = "PaymentDetailReport/ReportData/Payment";
			sSortTable =  new RPTPublicMethod().sDisplayHeadAndFieldFromXml(dgdReport, tblHead,nGetUserID(),sConfigPath,this.Page.ID,sPath,this.Page,sXsdFile,sRootPath);

			//输出的字符串不要最后一个逗号
			if(sSortTable.Length>=1)sSortTable  = sSortTable.Remove(sSortTable.Length-1,1);

			//改变DIV的高度让使tblHead在Div中隐藏后DataGrid显示正常,tblHead设定的时候Div的高度有所改变,只有10个象素的改变
			if(this.tblHead.Rows.Count > 1) Div2.Style.Add("height","290");
			else Div2.Style.Add("height","310");
		}
		#endregion 显示列名称以及，列是否可见

		/// <summary>
		/// Reads the history URL stored in the user's XML file and makes the parent frame navigate
		/// to it. Nothing happens when it is empty.
		/// </summary>
		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string filepath = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
			string sHistoryUrl= new ReportMng().GetHistoryUrl(filepath);
			if(sHistoryUrl != "")
				Response.Write("<script language= javascript>parent.location.href=\"" + sHistoryUrl + "\";</script>");
		}
	}
}
