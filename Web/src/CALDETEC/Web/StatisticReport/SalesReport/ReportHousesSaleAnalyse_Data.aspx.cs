/*
 * Builds a house sales analysis report page. On the first request the query parameters are copied
 * into text boxes and a default is used for each one that is missing. ReportMng then writes the
 * report data into a per-user XML file named after the session user ID. The page then builds the
 * header and grid columns from that file and binds the rows. BindData reads the same file through
 * ShowFilterDataFromXml, which saves any new filter selection back into it and selects the
 * matching rows. RPTPublicMethod then sorts the rows and adds subtotal and total rows. During
 * binding, subtotal and total rows are coloured and detail rows are numbered with a counter kept
 * in Session.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;

using CALDETEC.BusinessRules;
using CALDETEC.Web.StatisticReport.ReportDisplay;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportHousesSaleAnalyse_Data 的摘要说明。
	/// </summary>
	public class ReportHousesSaleAnalyse_Data : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		/// <summary>
		/// These text boxes keep the parameters that GetParameter read on the first request, so
		/// LoadData works from them rather than from the raw request.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtGroupName;
		protected System.Web.UI.WebControls.TextBox txtHouseType;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtStatTypeName;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.TextBox txtStatisticPoint;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		protected System.Web.UI.WebControls.ImageButton ibtSet;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.Table tblHead;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox Textbox1;
        protected System.Web.UI.UserControl MyUCCustomField;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

		/// <summary>
		/// Set by DisplayHeadAndField from the string that sDisplayHeadAndFieldFromXml returns,
		/// with its last character removed.
		/// </summary>
		public string sSortTable;

		/// <summary>
		/// Only the first request reads parameters, writes the XML and binds data. A postback only
		/// rebuilds the header and columns, and handlers that need rows, such as the Excel button,
		/// call BindData themselves.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				ibtHistoryback.Visible = false;
				GetParameter();//得到参数
				LoadData();//加载数据
                // The custom field control stays hidden until ibtSet_Click shows it in place of
                // the data div.
                MyUCCustomField.Visible = false;//自定义列隐藏
			}
			else  
			{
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
			this.Page.ID = "ReportHousesSaleAnalyse_Data";
			// The row colouring and numbering handler is attached here, in addition to the
			// handlers wired in InitializeComponent.
			dgdReport.ItemDataBound += new DataGridItemEventHandler(dgdReport_ItemDataBound);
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
		/// 得到URL传过来的参数
		/// </summary>
		private void GetParameter()
		{
			// Both dates default to today as a short date string, and LoadData parses them back
			// with DateTime.Parse.
			string dtStartDate = System.DateTime.Now.ToShortDateString();//开始日期默认为当天
			// Company and statistic point fall back to "5" when the parameter is absent or empty.
			string nCompanyID = "5";
			if(Request.Params["sCompanyID"]!=null && Request.Params["sCompanyID"].ToString()!="")
			{
				nCompanyID = Request.Params["sCompanyID"].ToString();//公司(公司的权限)
			}
			txtCompanyID.Text = nCompanyID;
			string nStatisticPoint = "5";
			if(Request.Params["sStatisticPoint"]!=null && Request.Params["sStatisticPoint"].ToString()!="")
			{
				nStatisticPoint = Request.Params["sStatisticPoint"].ToString();//公司（统计点）
			}
			txtStatisticPoint.Text = nStatisticPoint;
			// A date parameter that is present is copied unchanged, even if it is empty.
			if(Request.Params["dtStartDate"]!=null)
			{
				dtStartDate = Request.Params["dtStartDate"].ToString();//页面的参数，开始时间
			}
			txtStartDate.Text = dtStartDate;

			string dtEndDate = System.DateTime.Now.ToShortDateString();
			if(Request.Params["dtEndDate"]!=null)
			{
				dtEndDate = Request.Params["dtEndDate"].ToString();//页面的参数，结束时间
			}
			txtEndDate.Text = dtEndDate;
			
			string nProjectID = "0";
			// The project stays "0" when the parameter is absent or equals "0". Unlike the company
			// parameter, an empty value is accepted.
			if(Request.Params["nProjectID"]!=null && Request.Params["nProjectID"].ToString()!="0")
			{
				nProjectID = Request.Params["nProjectID"].ToString();//项目名称
			}
			txtProjectID.Text = nProjectID;
			// Group name, statistic type and house type each default to "0" when absent.
			string sGroupName = "0";
			if(Request.Params["sGroupName"]!=null)
			{
				sGroupName = Request.Params["sGroupName"].ToString();//项目类型
			}
			txtGroupName.Text = sGroupName;
			string sStatTypeName = "0";
			if(Request.Params["sStatTypeName"]!=null)
			{
				sStatTypeName = Request.Params["sStatTypeName"].ToString();//统计大类
			}
			txtStatTypeName.Text = sStatTypeName;
			string sHouseType = "0";
			if(Request.Params["sHouseType"]!=null)
			{
				sHouseType = Request.Params["sHouseType"].ToString();//统计小类
			}
			txtHouseType.Text = sHouseType;
		}
		
		/// <summary>
		/// 将得到的参数传到后台
		/// </summary>
		private void LoadData()
		{
			//从用户界面取出时间段
			DateTime dtStartDate = DateTime.Parse(txtStartDate.Text);
			DateTime dtEndDate = DateTime.Parse(txtEndDate.Text);

			// The session must hold nUserID, otherwise ToString or int.Parse throws and the page
			// fails.
			int nUserID = int.Parse( Session["nUserID"].ToString());
			// The web root is two folders up, and the per-user "<nUserID>.xml" file that later
			// methods read lives there.
			string sWebRootPath = Server.MapPath("../../");//取得当前程序根目录物理路径
			// The region defaults to "-1" and is read only here, because it is not kept in a text
			// box.
			string nRegionID = "-1";
			if(Request.Params["sRegionID"]!=null)
			{
				nRegionID = Request.Params["sRegionID"].ToString();
			}
			
			//从页面参数向XML文件传递查询条件和统计的时间段
			ReportMng reportMng = new ReportMng();
			// Writes the per-user XML. This must run before DisplayHeadAndField and BindData,
			// which both read that file.
			reportMng.WriteHousesSaleAnalyseToXml(dtStartDate,dtEndDate,txtCompanyID.Text,txtProjectID.Text,nRegionID,
				txtStatisticPoint.Text,txtGroupName.Text,txtStatTypeName.Text,txtHouseType.Text,nUserID,sWebRootPath);
			if(Request.Params["sName"]!=null)
			{
			    // The project name is HTML-encoded before it goes into the label, because the
			    // label text is rendered as HTML.
			    lblDetail.Text = "项目名称："+ HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
			}
			// The "&nbsp;" separators are turned back into spaces when the Excel sheet name is
			// built.
			lblDetail.Text +="&nbsp;&nbsp;统计日期：从"+dtStartDate.ToShortDateString()+"至"+dtEndDate.ToShortDateString();
			DisplayHeadAndField();
			// Empty arguments leave the saved filters untouched, so BindData groups the rows on
			// GroupName.
			BindData("","");			
		}

		/// <summary>
		/// 根据数据集所有标题分组做条件查询,实现统计.
		/// </summary>
		/// <param name="sFilterName">分类统计的标题字符串</param>
		/// <param name="sFilterText">条件值</param>
		/// <returns></returns>
		private DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText)
		{
			// The per-user file read here is the one written by WriteHousesSaleAnalyseToXml in
			// LoadData.
			int nUserID = int.Parse(Session["nUserID"].ToString());
			XmlDocument doc = new XmlDocument();
			string sFilePath=Server.MapPath("../../"+nUserID.ToString()+".xml");
			doc.Load(sFilePath);

			string sHistoryUrl = "";
			if(Request.Params["sHistoryUrl"]!=null)
			{
				sHistoryUrl=Request.Params["sHistoryUrl"].ToString();
			}
			//显示”返回“按钮
			RPTPublicMethod RPTP = new RPTPublicMethod();
			// Shows or hides the back button from the document and the history parameter.
			RPTP.ShowHistoryback(doc,ibtHistoryback,sHistoryUrl,sFilePath);
			//得到xml数据返回表格
			DataTable  dtbReport = new DataTable();
			string  sWhere = "";
			string  strXpath = "";
			XmlNode  xn = null;
			IEnumerator  myEnum;
			// A filter change is stored under FilterGroup and the document is saved, so the
			// selection persists for later requests by this user.
			if(sFilterName!="")
			{
				strXpath = "HousesSaleAnalyseReport/FilterGroup";
				xn = doc.SelectSingleNode( strXpath + "/" + sFilterName ); 
				// When the field has no node yet, one is created with a single unselected, empty
				// FilterValue. The loop below clones the first child, so it needs that child to
				// exist.
				if( xn == null)
				{
					xn = doc.SelectSingleNode( strXpath );
					XmlElement  cell0 = doc.CreateElement( sFilterName ); 
					xn.AppendChild( cell0 );
					XmlElement  cell00 = doc.CreateElement( "FilterValue" ); 
					cell0.AppendChild( cell00 );
					cell00.SetAttribute( "Text","" );
					cell00.SetAttribute( "SelectFlag","0" );
					doc.Save( sFilePath );
					xn = xn.SelectSingleNode( sFilterName ); 
				}
				if( xn != null)
				{
					// The filter text is comma-separated. For example, "A,B" replaces all children
					// with two clones of the first one, each with SelectFlag "1" and with Text "A"
					// and "B".
					string[] sSelectFilter = sFilterText.Split( new char[]{','} );
					if (sFilterText!= "-1" && sFilterText!="") 
					{
						XmlNode  nodeModule = xn.FirstChild.Clone();
						xn.RemoveAll();
						for(int i=0; i<sSelectFilter.Length;i++)
						{
							XmlNode	 nodeModuleColumn = nodeModule.Clone();
							nodeModuleColumn.Attributes["SelectFlag"].Value="1";
							nodeModuleColumn.Attributes["Text"].Value=sSelectFilter[i].ToString() ; 
							xn.AppendChild(nodeModuleColumn);
						}
					}
					else if (sFilterText == "-1")
					{
						XmlNode  nodeModule = xn.FirstChild.Clone();
						xn.RemoveAll();
						nodeModule.Attributes["SelectFlag"].Value="0";
						nodeModule.Attributes["Text"].Value="" ; 
						xn.AppendChild(nodeModule);
					}
					doc.Save(sFilePath);
				}
			}	
			// Turns every selected value into an XPath predicate: values of the same field are
			// joined with "or" and different fields with "and". For example, GroupName A and B
			// plus HouseType C give "[(GroupName='A'  or GroupName='B' ) and ( HouseType='C' )]".
			strXpath = "HousesSaleAnalyseReport/FilterGroup//FilterValue[@SelectFlag='1']";	//分类统计的字段及值
			XmlNodeList nodeList = doc.SelectNodes(strXpath);
			string sNodename = "";
			if (nodeList!= null && nodeList.Count>0)
			{		
				myEnum = nodeList.GetEnumerator();
				while (myEnum.MoveNext())
				{	
					XmlNode  nodeChild   =   (XmlNode)myEnum.Current;
					// This relies on the values of one field being adjacent in document order,
					// which holds because they are siblings.
					if (sNodename == nodeChild.ParentNode.Name)
					{				
						sWhere += " or " + nodeChild.ParentNode.Name +"='" + nodeChild.Attributes["Text"].Value + "' ";
					}
					else if (sWhere=="")
					{
						sWhere += "[(" + nodeChild.ParentNode.Name +"='" + nodeChild.Attributes["Text"].Value + "' ";
					}
					else
					{
						sWhere += ") and ( " + nodeChild.ParentNode.Name +"='" + nodeChild.Attributes["Text"].Value + "' ";
					}
					sNodename = nodeChild.ParentNode.Name;
				}
				sWhere+=")]";
			}
			TraceDebug.nWriteLog(3,"报表（已售/未售分类汇总表）","已售/未售分类汇总表",sWhere);
			strXpath = "HousesSaleAnalyseReport/ReportData/SaleHouse" + sWhere;
			XmlNodeList xnl = doc.SelectNodes(strXpath); 

			// With no matching rows, the returned table has no columns at all.
			if( xnl.Count == 0 )
				return dtbReport;
			
			string sModuleFilepath="";
			// The report template gives each field a FieldType. "Number" fields become decimal
			// columns so that sorting and totals work on numbers.
			sModuleFilepath=Server.MapPath("ReportXml/HousesSaleAnalyseReport.xml");
			string strXpathModule="HousesSaleAnalyseReport/ReportData/SaleHouse";
			XmlDocument docModule = new XmlDocument();
			docModule.Load(sModuleFilepath);
			XmlNode item=docModule.SelectSingleNode(strXpathModule);   
			XmlNode  xcellnode=null;

			// The columns come from the first row's children. Later rows fill cells by position,
			// so every row must list its fields in the same order.
			xn = xnl.Item(0);
			for( int n = 0; n < xn.ChildNodes.Count ; ++n)
			{
				XmlNode  xnode = xn.ChildNodes[n];
				xcellnode=item.SelectSingleNode(xnode.Name);
				if(xcellnode!=null && xcellnode.Attributes["FieldType"].Value == "Number")
					dtbReport.Columns.Add( xnode.Name ,typeof(decimal));
				else
					dtbReport.Columns.Add( xnode.Name );
			}
			// RPTItemIndex is added last and holds the subtotal and total labels that
			// ItemDataBound reads.
			dtbReport.Columns.Add("RPTItemIndex").DefaultValue = "";//添加序号标题

			//取得页面传过来的公司参数
			string sCompanyID = "";
			// The company ID is read again here only for building drill-down links.
			if(Request.Params["sCompanyID"]!=null && Request.Params["sCompanyID"].ToString()!="")
			{
				sCompanyID = Request.Params["sCompanyID"].ToString();
			}

			//从数据集取值到表格的添加行
			myEnum = xnl.GetEnumerator();
			while( myEnum.MoveNext() )
			{
				DataRow   dtr = dtbReport.NewRow();
				xn = (XmlNode)myEnum.Current;
				for( int n = 0; n < xn.ChildNodes.Count ; ++n)
				{
					XmlNode  xnode = xn.ChildNodes[n];
					dtr[n] = xnode.InnerText;
					// A field with an href becomes a link to the parent frame. The link adds the
					// history flag, the company and the dates, URL-encoded, and the whole URL is
					// attribute-encoded. sHistoryUrl is reused here, after ShowHistoryback has
					// already used it.
					if( xnode.Attributes["href"]!= null && xnode.Attributes["href"].ToString()!="" )
					{
						sHistoryUrl=xnode.Attributes["href"].Value + "&sHistoryUrl=true&nCompanyID=" 
							+HttpUtility.UrlEncode(sCompanyID)+ "&StartDate=" 
							+HttpUtility.UrlEncode(Request.Params["dtStartDate"])+"&EndDate="
							+HttpUtility.UrlEncode(Request.Params["dtEndDate"]) ;
						dtr[xnode.Name] = "<a href='"+HttpUtility.HtmlAttributeEncode(sHistoryUrl)+"' target=_parent>" + HttpUtility.HtmlEncode(xnode.InnerText) + "</a>";   	
					}
				}
				dtbReport.Rows.Add(dtr);    //添加一行
				dtbReport.AcceptChanges();
			}
			return dtbReport;
		}

		/// <summary>
		/// 从后台得到数据，排序，传到前台，实现分类汇总。
		/// </summary>
		/// <param name="sFilterName"></param>
		/// <param name="sFilterText"></param>
		public void BindData( string sFilterName,string sFilterText)
		{
			// This also applies and saves any filter change before the rows are returned.
			DataTable dtbReport=ShowFilterDataFromXml(sFilterName,sFilterText);
			string filepath="";
			filepath=Server.MapPath("../ReportDisplay/FieldCustom.xml");
			
			// With a named filter, the rows are sorted on that field and totalled with the last
			// flag false. Without one, they are totalled on GroupName with the flag true. If that
			// call throws, the error is logged and the untotalled table is bound.
			if(sFilterName!="")
			{
				dtbReport = new RPTPublicMethod().SortTable(dtbReport, sFilterName);
				dtbReport = new RPTPublicMethod().AddTotalRow(dtbReport ,sFilterName 
					,this.Page.ID,nGetUserID(),filepath,false);
			}
			else
			{
				try
				{
					sFilterName = "GroupName";
					dtbReport = new RPTPublicMethod().AddTotalRow(dtbReport ,sFilterName 
						,this.Page.ID,nGetUserID(),filepath,true);
				}
				catch(Exception ex)
				{
					TraceDebug.nWriteLog(4,"已售/未售分类汇总表","BindData",ex.Message);
				}
			}
			if(dtbReport!=null)
			{
				//数据绑定显示
				dgdReport.DataSource = dtbReport;
				dgdReport.DataBind();		
			}

		}

		/// <summary>
		/// “转换成Excel格式”按钮
		/// </summary>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{		
			// Rebinds with the saved filters before exporting, so the grid holds rows even when
			// this postback did not bind data.
			BindData("","");
			string	sSheetName = lblTitle.Text+"  "+lblDetail.Text.Replace("&nbsp;"," ");
			ExportExcel.exportToExcel(Response,Server,dgdReport,sSheetName,"","","","");
		}

		/// <summary>
		/// 设置小计、总计行的颜色并添加序号
		/// </summary>
		protected void dgdReport_ItemDataBound(object source, DataGridItemEventArgs e)
		{
			//加载小计和总计行中的颜色
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) 
			{
				// Subtotal rows carry "小计：" and total rows carry "总计：" in RPTItemIndex. That label
				// is written into the first cell.
				string sItemIndex = (string)DataBinder.Eval(e.Item.DataItem,"RPTItemIndex");
				
				try
				{
					//小计行(橘黄色)，总计行(黄色)
					if(sItemIndex.IndexOf("小计：")>=0)
					{
						e.Item.Cells[0].Text=sItemIndex;
						e.Item.BackColor=System.Drawing.Color.DarkGoldenrod;
					}
					else if(sItemIndex.IndexOf("总计：")>=0)
					{
						e.Item.Cells[0].Text=sItemIndex;
						e.Item.BackColor=System.Drawing.Color.Yellow;
					}
	
					//和表头大小一致
					if(e.Item.ItemIndex == 0)
					{
						int i = tblHead.Rows.Count-1;
						for( int n = 0 ; n<dgdReport.Columns.Count ; n++ )
						{
							e.Item.Cells[n].Attributes.Add("width",tblHead.Rows[i].Cells[n].Attributes["width"]); 
						}
					}
				}
				catch(Exception ex)
				{
					TraceDebug.nWriteLog(4,"加载小计和总计行中的颜色","dgdReport_ItemDataBound",ex.Message);
				}

				// The row number lives in Session. The first item always gets 1, and each later
				// row that is not a subtotal or total adds one. For example, detail, detail,
				// subtotal, detail become 1, 2, label, 3.
				try
				{
					//增加序号
					if (e.Item.ItemIndex == 0)
					{
						Session["Report_ItemIndex"] = 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
					else if (sItemIndex.IndexOf("小计：")<0 && sItemIndex.IndexOf("总计：")<0 )
					{
						Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString()) + 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
				}
				catch(Exception ex)
				{
					TraceDebug.nWriteLog(4,"增加序号","dgdReport_ItemDataBound",ex.Message);
				}
				
			}
		}

		/// <summary>
		/// “返回”按钮
		/// </summary>
		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The history URL is read from the per-user file. When it is not empty, a script is
			// written that sends the parent frame there.
			string sFilePath=Server.MapPath("../../"+nGetUserID().ToString()+".xml");
			string sHistoryUrl = new ReportMng().GetHistoryUrl(sFilePath);
			if(sHistoryUrl!="")
			{
				Response.Write("<script language= javascript>parent.location.href=\""+ sHistoryUrl +"\";</script>");
			}
		}

        /// <summary>
        /// “自定义报表列(字段设置)按钮”
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Swaps the data area for the custom field control and passes it the template file and
			// node path, so it can list the report's fields for this user.
			DivSaleData.Visible = false;
			MyUCCustomField.Visible = true;
         
			string sModuleFilepath=Server.MapPath("ReportXml/HousesSaleAnalyseReport.xml");
			string strXpathModule="HousesSaleAnalyseReport/ReportData/SaleHouse";
            ((UCCustomField)MyUCCustomField).CustomField(nGetUserID(),sModuleFilepath,strXpathModule);
        }

		/// <summary>
		/// 从后台得到前台显示的表头和表格的样式(头和体)，实现自定义列显示。
		/// </summary>
		public void DisplayHeadAndField()
		{	
			// The template path here is relative to the web root, not to this page as it is in
			// ShowFilterDataFromXml.
			string sWebRootPath = Server.MapPath("../../");

			string strXPath = "HousesSaleAnalyseReport/ReportData/SaleHouse/";
			string sModuleFilepath = "StatisticReport/SalesReport/ReportXml/HousesSaleAnalyseReport.xml";
			string strXpathModule="HousesSaleAnalyseReport/ReportData/SaleHouse";

			sSortTable = new RPTPublicMethod().sDisplayHeadAndFieldFromXml(dgdReport,tblHead,nGetUserID()
				,sWebRootPath,this.Page.ID,strXPath,this.Page,sModuleFilepath,strXpathModule);
			if(sSortTable.Length>=1)
			{
				sSortTable = sSortTable.Remove(sSortTable.Length-1,1);
			}

			// A header with more than one row leaves less room, so the scrolling div is set to 275
			// instead of 295.
			if(tblHead.Rows.Count>1)//加载表格的上下滚动条.
				Div2.Style.Add("height","275");
			else
				Div2.Style.Add("height","295");
        }
	}
}
