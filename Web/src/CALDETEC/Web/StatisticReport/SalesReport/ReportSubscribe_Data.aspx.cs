/*
 * Shows a subscription detail report for one date range and one project, region and building, read
 * from a per-user XML file under the site root. On first load GetParameter copies query-string
 * values into text boxes, and LoadData parses them, has ReportMng write the report items, sets the
 * caption, builds the header through DisplayHeadAndField and calls BindData. BindData turns the
 * XML into a DataTable through ShowFilterDataFromXml, which also stores and applies column filters
 * kept in the same file, then adds total rows through RPTPublicMethod and binds the grid.
 * dgdReport_ItemDataBound colours the total rows and numbers the data rows with a counter kept in
 * Session.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml ;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug ;
using CALDETEC.Web.StatisticReport.ReportDisplay;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportSubscribe_Data 的摘要说明。
	/// </summary>
	public class ReportSubscribe_Data :PageBase 
	{		
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lbltable;
		/// <summary>
		/// These boxes carry the report parameters: GetParameter fills them from the query string
		/// and LoadData reads them back, so LoadData must run after GetParameter.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtBuildingID;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtRegionID;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		/// <summary>
		/// Filled by DisplayHeadAndField; dgdReport_ItemDataBound copies the width attributes of
		/// its last row onto the cells of the first grid row.
		/// </summary>
		protected System.Web.UI.WebControls.Table tblHead;
		protected System.Web.UI.WebControls.ImageButton ibtSet;
		protected System.Web.UI.UserControl MyUCCustomField;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

		/// <summary>
		/// Holds the string returned by sDisplayHeadAndFieldFromXml, with its last character
		/// removed in DisplayHeadAndField.
		/// </summary>
		public   string  sSortTable;		
		private void Page_Load(object sender, System.EventArgs e)
		{
		if( !IsPostBack )
			{
				this.ibtHistoryback.Visible=false; 
				GetParameter();
				LoadData();
				this.MyUCCustomField.Visible =false;
			}
			else
			{
				// A postback only rebuilds the header and the grid columns; the grid is rebound
				// only where a handler calls BindData, such as the Excel export.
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
			this.Page.ID="ReportSubscribe_Data";
			// Attached here so that every bound row goes through dgdReport_ItemDataBound for
			// total-row colouring and numbering.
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
		#region 定义一周定购年总览的方法
		//获取传进来的参数
		private void GetParameter()
		{
		    // A missing date defaults to today, so a request without dates reports a single day.
		    string	sStartDate=DateTime.Now.ToShortDateString();
			if (Request.Params["dtStartDate"]!=null) 
				sStartDate=Request.Params["dtStartDate"].ToString();
			this.txtStartDate .Text =sStartDate;
			
			string	sEndDate=DateTime.Now.ToShortDateString();
			if(Request.Params["dtEndDate"]!=null) 
				sEndDate=Request.Params["dtEndDate"].ToString();
			this.txtEndDate.Text =sEndDate;

			// A missing ID and the value "0" both become "-1"; for example nProjectID=0 is passed
			// on as -1.
			string	sProjectID="-1";
			if(Request.Params["nProjectID"]!=null 
				&& Request.Params["nProjectID"].ToString()!="0")
				sProjectID=Request.Params["nProjectID"].ToString();
			string	sRegionID="-1";
			if(Request.Params["nRegionID"]!=null 
				&& Request.Params["nRegionID"].ToString()!="0")
				sRegionID=Request.Params["nRegionID"].ToString();
			string	sBuildingID="-1";
			if(Request.Params["sBuildingID"]!=null 
				&& Request.Params["sBuildingID"].ToString()!="0")
				sBuildingID=Request.Params["sBuildingID"].ToString();
			this.txtProjectID.Text=sProjectID;
			this.txtRegionID.Text=sRegionID;
			this.txtBuildingID.Text=sBuildingID;
		}

		//加载数据
		private void LoadData()
		{
			//得到表头信息
			DateTime dtStartDate=System.DateTime.Parse(this.txtStartDate.Text);
			// DateTime.Parse throws FormatException if a box holds a value that is not a date,
			// because GetParameter copies the query string without checking it.
			DateTime dtEndDate=System.DateTime.Parse(this.txtEndDate.Text);

			// Requires a logged-in session: a missing nUserID entry throws here, before anything
			// is written.
			int	 nUserID=int.Parse(Session["nUserID"].ToString());
			string sPath=Server.MapPath("../../");
			
			ReportMng myReportMng=new ReportMng();
			// Called before BindData, which loads <root>/<userID>.xml from the same root path
			// given here.
			myReportMng.WriteSubscribeItemToXml( dtStartDate,dtEndDate,
				txtProjectID.Text,txtRegionID.Text,txtBuildingID.Text,nUserID,sPath);

				
			if(Request.Params["sName"] !=null)  
				lblDetail.Text="项目名称："+HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
			// Appends to any project name set above; the &nbsp; markup stays here and is swapped
			// for spaces in the Excel title.
			lblDetail.Text=lblDetail.Text+"&nbsp;&nbsp;统计日期：从"
				+dtStartDate.ToShortDateString()+"至"+dtEndDate.ToShortDateString();

			DisplayHeadAndField();//显示DATAGrid上的表头和中间数据部分
			// Empty filter arguments store no new filter, but values already flagged in the XML
			// file still apply.
			BindData("","");			
		}
		//生成用于排序的报表
		private DataTable  ShowFilterDataFromXml(string sFilterName,string sFilterText)
		{
			int	 nUserID=int.Parse(Session["nUserID"].ToString());
			XmlDocument doc = new XmlDocument();
            // There is one file per user ID under the site root, and it is shared with LoadData,
            // the history-back handler and the filter state written below.
            string sXmlFileName=Server.MapPath("../../"+ nUserID.ToString() +".xml") ;
			doc.Load(sXmlFileName) ;



			string sHistoryBackPage="";
			if(Request.Params["sHistoryUrl"]!=null) 
				sHistoryBackPage=Request.Params["sHistoryUrl"].ToString();
			RPTPublicMethod myRPTPublicMethod=new RPTPublicMethod(); 
			myRPTPublicMethod.ShowHistoryback(doc,ibtHistoryback,sHistoryBackPage,sXmlFileName);

			DataTable  myDataTable=new DataTable();
			string sWhere="";
			string sPath="";
			if(sFilterName!="")
			{
				// Each filter column is a child of FilterGroup, and its FilterValue children carry
				// the Text and SelectFlag attributes.
				sPath="SubscribeDetailReport/FilterGroup";
				XmlNode xmlNode0=doc.SelectSingleNode(sPath+"/" + sFilterName) ;
				//增加过滤条件
				if(xmlNode0 == null )
				{
				// On the first filter for this column, its node is created with one blank,
				// unselected FilterValue, so the clone steps below always have a first child to
				// copy.
				xmlNode0=doc.SelectSingleNode(sPath) ;
				XmlElement xmlElement=doc.CreateElement(sFilterName);
				xmlNode0.AppendChild (xmlElement);
				XmlElement xmlElementValue=doc.CreateElement("FilterValue");
				xmlElement.AppendChild( xmlElementValue);
				xmlElementValue.SetAttribute ("Text","");
				xmlElementValue.SetAttribute ("SelectFlag","0");
				doc.Save(sXmlFileName);
				xmlNode0=xmlNode0.SelectSingleNode(sFilterName) ;
				}
				if(xmlNode0 != null)
				{
				// 以“,”作为分隔符
				char[] charArray= new char[1]{','};
				string[] strValues= sFilterText.Split(charArray);
				//判断是增加筛选项，还是还原
				if (sFilterText !="-1" && sFilterText !="")
				{
					// The first FilterValue is cloned as a template before RemoveAll clears the
					// group; the text "A,B" yields two FilterValue nodes with SelectFlag 1 and the
					// Text values A and B.
					XmlNode xmlNode2=xmlNode0.FirstChild.Clone() ;
					xmlNode0.RemoveAll() ;
				    for(int j=0;j<strValues.Length;j++)
					{
						XmlNode xmlNode=xmlNode2.Clone() ;
						(xmlNode.Attributes["SelectFlag"]).Value="1";
						(xmlNode.Attributes["Text"]).Value=strValues[j].ToString();
						xmlNode0.AppendChild  (xmlNode) ;
					}
				}
				else if (sFilterText =="-1" )
				{
							
					// The text "-1" resets the column to a single blank, unselected value; an
					// empty text leaves the stored values as they are, though the file is still
					// saved.
					XmlNode xmlNode2=xmlNode0.FirstChild.Clone() ;
					xmlNode0.RemoveAll() ;
					(xmlNode2.Attributes["SelectFlag"]).Value="0";
					(xmlNode2.Attributes["Text"]).Value="";
					xmlNode0.AppendChild (xmlNode2);	
				}
				doc.Save(sXmlFileName );
				}
			}

			//根据是否有过滤项进行过滤
			sPath="SubscribeDetailReport/FilterGroup" +"//FilterValue[@SelectFlag='1']";
			XmlNodeList myXmlNodeList=doc.SelectNodes(sPath) ;
			string sParentNodeName="";
			if(myXmlNodeList!=null && myXmlNodeList.Count >0)
			{
				foreach(XmlNode xmlNode in myXmlNodeList)
				{
					if(sParentNodeName==xmlNode .ParentNode.Name)
						sWhere=sWhere + " or "
							+ xmlNode.ParentNode.Name + "='"
							+ xmlNode.Attributes["Text"].Value + "' ";
					else if(sWhere=="")
						sWhere="[" +"("+ xmlNode.ParentNode.Name + "='"
							+ xmlNode.Attributes["Text"].Value + "' ";
					else
						sWhere=sWhere + ") and ( "
							+ xmlNode.ParentNode.Name + "='"
							+ xmlNode.Attributes["Text"].Value + "' ";
					sParentNodeName=xmlNode.ParentNode.Name;
				}
				sWhere=sWhere+")]";
			}
			TraceDebug.nWriteLog(3,"报表（小定）","小定信息",sWhere);

			// With no selected filter, sWhere is empty and every Subscribe node is read.
			sPath="SubscribeDetailReport/ReportData/Subscribe"+sWhere;
			XmlNodeList xmlNodeList1=doc.SelectNodes(sPath) ;
			// When no rows match, the method returns a table with no columns at all.
			if(xmlNodeList1.Count ==0) 
				return myDataTable;

			// Columns come from the first Subscribe node, and values are later placed by child
			// position, so every node is taken to have the same children in the same order.
			XmlNode dataNode=xmlNodeList1.Item(0); //首先取第一个节点
			int i=0;
			//生成报表数据表的结构
			for (i=0;i<dataNode.ChildNodes.Count;i++)  
			{
				XmlNode sonNode=dataNode.ChildNodes[i] ;
				myDataTable.Columns.Add(sonNode.Name );	
			}
			// This extra column is empty by default, and dgdReport_ItemDataBound reads it for the
			// subtotal and total markers.
			myDataTable.Columns.Add("RPTItemIndex").DefaultValue ="";
			//生成报表数据表的内容记录
			foreach(XmlNode xmlNode1 in xmlNodeList1) 
			{	
				DataRow myRow=myDataTable.NewRow(); 
				dataNode=xmlNode1;   
				for (i=0;i<dataNode.ChildNodes.Count;i++)  
				{
					XmlNode sonNode=dataNode.ChildNodes[i] ;
					myRow[i]=sonNode.InnerText  ;	
					// Date values are reformatted as short dates; a value that fails to parse, or
					// that formats as the string tested below, is shown blank.
					if(sonNode.Name =="Date")
					{
						try
						{
							myRow[i]=DateTime.Parse(sonNode.InnerText ).ToShortDateString();
							if(myRow[i].ToString()=="1900-1-1" ) 
								myRow[i]="" ;
						}
						catch 
						{
							myRow[i]="" ;
						}
					}

					// A cell with an href attribute becomes a link that targets the parent frame,
					// with &sHistoryUrl=true appended; both the link and its text are
					// HTML-encoded.
					if(sonNode.Attributes["href"] !=null 
						&& sonNode.Attributes["href"].ToString() !="")
					{
						
						sHistoryBackPage=sonNode.Attributes["href"].Value ;
						sHistoryBackPage=sHistoryBackPage + "&sHistoryUrl=true";
						myRow[sonNode.Name]="<a href='" 
							+HttpUtility.HtmlAttributeEncode(sHistoryBackPage)
							+ "' target=_parent>" 
							+ HttpUtility.HtmlEncode(sonNode.InnerText) +"</a>";				
					}
				}
				myDataTable.Rows.Add(myRow);
				// Each row is committed as it is added, so the returned table has no pending
				// changes.
				myDataTable.AcceptChanges();
			}

			return myDataTable;
		}
		//绑定数据
		public void BindData(string  sFilterName,string sFilterText)
		{

			DataTable myDataTable=ShowFilterDataFromXml(sFilterName,sFilterText);
			string sPath=Server.MapPath("../ReportDisplay/FieldCustom.xml");	

			RPTPublicMethod myRPTPublicMethod=new RPTPublicMethod();
			if(sFilterName!="")
			{
				// A filter column both sorts the table and becomes the grouping column passed to
				// AddTotalRow, with false as the last flag.
				myDataTable=myRPTPublicMethod.SortTable(myDataTable,sFilterName);
				myDataTable=myRPTPublicMethod.AddTotalRow(myDataTable,sFilterName,
					this.Page.ID,nGetUserID(),sPath,false);
				
			} 
			else
			{//在载入数据时以交付时间的顺序排序
				try
				{
					// Without a filter, the table is grouped by Date with the last flag set to
					// true; a failure is logged, and the table from before the call is still
					// bound.
					sFilterName="Date";
					myDataTable=myRPTPublicMethod.AddTotalRow(myDataTable,
					sFilterName,this.Page.ID,nGetUserID(),sPath,true);
				}
				catch (Exception e1)
				{
					TraceDebug.nWriteLog (4,"小订明细表","BindData",e1.Message);
				}
			}			
			// A null table leaves the grid unbound.
			if(myDataTable!=null) 
			{
				this.dgdReport.DataSource =myDataTable;
				this.dgdReport.DataBind();				
			}
			
		}
		//EXCEL导出
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds with Date grouping, so the exported grid holds the current data filtered by
			// any values still flagged in the XML file.
			BindData("","");
			//两个字符串进行替换
			string sTitle=this.lblTitle.Text +"  "+this.lblDetail.Text.Replace ("&nbsp;"," ");
			ExportExcel.exportToExcel (this.Response ,this.Server ,this.dgdReport ,sTitle,
				"","","","");
		}
		//动态修改datagrid的显示
		protected  void dgdReport_ItemDataBound(object source, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if((e.Item.ItemType==ListItemType.Item)||(e.Item.ItemType==ListItemType.AlternatingItem))
			{
				// The text in RPTItemIndex decides the kind of row: subtotal rows turn dark
				// goldenrod and the grand total turns yellow, and both show that text in the first
				// cell.
				string strRemark=(string)DataBinder.Eval(e.Item.DataItem,"RPTItemIndex");
				try
				{
					if(strRemark.IndexOf("小计：")>=0)
					{
						e.Item.Cells[0].Text =strRemark;
						e.Item.BackColor =Color.DarkGoldenrod ;
					}
					else if(strRemark.IndexOf("总计：")>=0)
					{
						e.Item.Cells[0].Text =strRemark;
						e.Item.BackColor =Color.Yellow ;
					}
					if (e.Item.ItemIndex ==0)
					{
						// Widths come from the last header row, which is expected to have one cell
						// per grid column; a mismatch throws and is only logged.
						int nRow=this.tblHead .Rows.Count -1 ;
						for(int i =0;i<dgdReport.Columns.Count;i++)
							e.Item.Cells[i].Attributes.Add ("width",this.tblHead .Rows[nRow].Cells[i].Attributes["width"]);	
					}
				}
				catch(Exception e1)
				{
					TraceDebug.nWriteLog (4,"加载小计和总计行中的颜色","dgdReport_ItemDataBound",e1.Message);
				}

				//增加序号
				try
				{
					// Session["Report_ItemIndex"] restarts at 1 on the first row and rises only on
					// ordinary rows, so the rows data, data, subtotal, data are numbered 1, 2,
					// subtotal text, 3. The first row always gets 1, even if it is a total row.
					if (e.Item.ItemIndex ==0)
					{
						//每次打开或刷新页面都按顺序从1开始
						Session["Report_ItemIndex"]=1;
						e.Item.Cells[0].Text =Session["Report_ItemIndex"].ToString ();
					}
					else if(strRemark.IndexOf("小计：")<0
						&& strRemark.IndexOf("总计：")<0)
					{
						//对非修改行加入常规序号
						Session["Report_ItemIndex"]=int.Parse(Session["Report_ItemIndex"].ToString ())
							+1;
						e.Item.Cells[0].Text =Session["Report_ItemIndex"].ToString ();
					}
				}
				catch(Exception e2)
				{
					TraceDebug.nWriteLog (4,"增加序号","dgdReport_ItemDataBound",e2.Message);
				}
			}
		}
		//返回到上层报表页面
		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sPath=Server.MapPath("../../"+nGetUserID().ToString()+".xml");
			ReportMng myReportMng=new ReportMng();
			// GetHistoryUrl reads the saved back link from the per-user file; an empty result
			// means the page does not navigate.
			string sHistoryBackPage=myReportMng.GetHistoryUrl(sPath);
			if(sHistoryBackPage!="") 
				Response.Write ("<script language= javascript>parent.location.href=\""+sHistoryBackPage+"\";</script>");
		}		
		//设置表头显示字段
		private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//显示自定义列
			this.DivSaleData.Visible=false;
			// Hides the report and shows the column chooser, bound to this user and to the
			// Subscribe node path in SubscribeReport.xml.
			this.MyUCCustomField.Visible=true;
			string sPath=Server.MapPath("ReportXml/SubscribeReport.xml");
			string sField="SubscribeDetailReport/ReportData/Subscribe" ;
			UCCustomField ucCustomField =(UCCustomField)MyUCCustomField;
			ucCustomField.CustomField (nGetUserID (),  sPath,sField)  ;
		}
		//动态生成报表的表头
		public  void DisplayHeadAndField()
		{

			string sPath=Server.MapPath("../../");
			string sNodePath="SubscribeDetailReport/ReportData/Subscribe/";
			string sXmlPath="StatisticReport/SalesReport/ReportXml/SubscribeReport.xml";
			string sField="SubscribeDetailReport/ReportData/Subscribe" ;
			
			RPTPublicMethod myRPTPublicMethod=new RPTPublicMethod();
			// Builds the grid columns and header rows for this user and page ID from
			// SubscribeReport.xml.
			sSortTable=myRPTPublicMethod.sDisplayHeadAndFieldFromXml(this.dgdReport,this.tblHead,
				nGetUserID(),sPath,this.Page.ID,sNodePath,this.Page,
				sXmlPath,sField);

			if (sSortTable.Length >=1)
				sSortTable= sSortTable.Remove (sSortTable.Length-1,1);
			// Two or more header rows reduce the scrolling area's height from 310 to 290.
			if(this.tblHead.Rows.Count >1)
				this.Div2.Style .Add ("height","290");
			else
				this.Div2.Style .Add ("height","310");
		}
				#endregion
	}
}
