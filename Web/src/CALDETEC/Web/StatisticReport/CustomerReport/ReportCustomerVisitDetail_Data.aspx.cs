/*
 * Renders the customer call, visit and follow-up detail report inside an iframe. On first load
 * GetParameter copies the query parameters into the text boxes. LoadData then has ReportMng write
 * report data under the site root, builds the header and binds the grid. ShowFilterDataFromXml
 * reads the per-user file {nUserID}.xml and records the chosen filter values in its FilterGroup
 * node. It then turns the selected values into an XPath predicate and converts the matching
 * CustomerEvent nodes into a DataTable. BindData adds sort and total rows before binding, and the
 * ItemDataBound handler colours subtotal and total rows and numbers the data rows through a
 * session counter.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// 客户来电来访回访明细表。
	/// </summary>
	public class ReportCustomerVisitDetail_Data : PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		/// <summary>
		/// These four text boxes carry the request parameters from GetParameter to LoadData, which
		/// parses the two dates with DateTime.Parse and throws if either is not a date.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtEventType;
		public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.Table tblHead;
		protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		protected System.Web.UI.WebControls.ImageButton ibtSet;
		protected System.Web.UI.UserControl MyUCCustomField;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

		/// <summary>
		/// Set by DisplayHeadAndField to the string returned by sDisplayHeadAndFieldFromXml with
		/// its last character removed.
		/// </summary>
		public string sSortTable;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.IsPostBack)
			{
				
				// ShowFilterDataFromXml later passes this button to ShowHistoryback together with
				// the sHistoryUrl parameter.
				this.ibtHistoryback.Visible=false;

				// GetParameter must run first, because LoadData parses the text boxes that it
				// fills.
				GetParameter();
				LoadData();
				
				// Stays hidden until ibtSet_Click shows it in place of the data div.
				this.MyUCCustomField.Visible=false;
			}
			else
			{
				// Load runs before click handlers, so on a postback the header and grid columns
				// are rebuilt before ibtConcertToExcel_Click or another handler rebinds the grid.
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
			// The fixed page ID is the key passed to AddTotalRow and sDisplayHeadAndFieldFromXml.
			this.CALDETEC_PageInit(this);
			this.Page.ID="ReportCustomerVisitDetail_Data";
			//设置小计、总计行颜色及序号。
			this.dgdReport.ItemDataBound+=new DataGridItemEventHandler(dgdReport_ItemDataBound);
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
			string sStartData=DateTime.Now.ToShortDateString();
			if(Request.Params["dtStartDate"]!=null)
				sStartData=Request.Params["dtStartDate"].ToString();
			this.txtStartDate.Text=sStartData;
			
			string sEndData=DateTime.Now.ToShortDateString();
			if(Request.Params["dtEndDate"]!=null)
				sEndData=Request.Params["dtEndDate"].ToString();
			this.txtEndDate.Text=sEndData;

			// A missing project or "0" both become "-1"; the select page sends "0" for its "没有项目"
			// placeholder row.
			string sProjectID="-1";
			if(Request.Params["nProjectID"]!=null&&Request.Params["nProjectID"].ToString()!="0")
				sProjectID=Request.Params["nProjectID"].ToString();
			this.txtProjectID.Text=sProjectID;

			// The event type falls back to "2" when it is absent or "0".
			string sConsultion="2";
			if(Request.Params["sEventType"]!=null && Request.Params["sEventType"].ToString()!="0")
				sConsultion=Request.Params["sEventType"].ToString();
			this.txtEventType.Text=sConsultion;
		}

		#region 数据加载与绑定
		private void LoadData()
		{
			DateTime dtStartDate=DateTime.Parse(this.txtStartDate.Text);
			DateTime dtEndDate=DateTime.Parse(this.txtEndDate.Text);
			// Throws if Session["nUserID"] is missing or not numeric.
			int nUserID=int.Parse(Session["nUserID"].ToString());
			// This is the same folder from which ShowFilterDataFromXml loads {nUserID}.xml.
			string sLocation=Server.MapPath("../../");

			string sEventType=this.txtEventType.Text;

			CALDETEC.BusinessRules.ReportMng oReportMng=new CALDETEC.BusinessRules.ReportMng();
			// Must come before BindData, which reads the report data from the XML file.
			oReportMng.WriteCustomerVisitDetailToXml(dtStartDate,dtEndDate,this.txtProjectID.Text,nUserID,sLocation,sEventType);
			if(Request.Params["sName"]!=null)
				this.lblDetail.Text="项目名称："+Server.HtmlEncode(Request.Params["sName"].ToString());

			// Appended after the optional project name; the Excel export later turns these &nbsp;
			// entities into spaces.
			lblDetail.Text+="&nbsp;&nbsp;统计日期：从"+dtStartDate.ToShortDateString()+"至"+dtEndDate.ToShortDateString();
			DisplayHeadAndField();
			// An empty filter name makes BindData total by EventDate without changing the stored
			// filter selection.
			BindData("","");
		}

		/// <summary>
		/// 从项目数据库通过后续过滤显示表中数据。
		/// </summary>
		/// <param name="sFilterName">后续过滤字段名。</param>
		/// <param name="sFilterText">后续过滤条件。</param>
		/// <returns>返回筛选过的表</returns>
		private System.Data.DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText)
		{
			int nUserID=int.Parse(Session["nUserID"].ToString());
			System.Xml.XmlDocument xdoc=new System.Xml.XmlDocument();
			string sXmlPath=Server.MapPath("../../"+nUserID.ToString()+".xml");
			// Throws if the per-user file does not exist.
			xdoc.Load(sXmlPath);
			RPTPublicMethod oRPTPublicMethod=new RPTPublicMethod();
			string sXmlHistoryName="";
			string sHistoryUrl="";
			if(Request.Params["sHistoryUrl"]!=null)
				sHistoryUrl=Request.Params["sHistoryUrl"].ToString();		
			oRPTPublicMethod.ShowHistoryback(xdoc,this.ibtHistoryback,sHistoryUrl,sXmlPath);           
			System.Data.DataTable ReturnTable=new System.Data.DataTable();

			//创建查询条件
			string szFilter="";
			string sXmlFilterPath="";
			if(sFilterName!="")
			{
				sXmlFilterPath="CustomerVisitDetailReport/FilterGroup";
				System.Xml.XmlNode xnode=xdoc.SelectSingleNode(sXmlFilterPath+"/"+sFilterName);
				// When the field has no node under FilterGroup, one is created with a single
				// blank, unselected FilterValue and saved, so the cloning below always has a
				// FirstChild template.
				if(xnode==null)
				{
					xnode=xdoc.SelectSingleNode(sXmlFilterPath);
					System.Xml.XmlElement xelement=xdoc.CreateElement(sFilterName);
					xnode.AppendChild(xelement);
					System.Xml.XmlElement xTreeElement=xdoc.CreateElement("FilterValue");
					xelement.AppendChild(xTreeElement);
					xTreeElement.SetAttribute("Text","");	
					xTreeElement.SetAttribute("SelectFlag","0");	
					xdoc.Save(sXmlPath);
					xnode=xnode.SelectSingleNode(sFilterName);
				}
				
				if(xnode!=null)
				{
					// For "A,B" the field's children are replaced by two FilterValue clones with
					// Text "A" and "B", both with SelectFlag "1"; an empty text changes nothing
					// but still saves.
					string[] arrFilterValue=sFilterText.Split(',');
					if(sFilterText!="-1" && sFilterText!="")
					{
						System.Xml.XmlNode xnodefilter=xnode.FirstChild.Clone();
						xnode.RemoveAll();
						for(int n=0;n<arrFilterValue.Length;n++)
						{
							System.Xml.XmlNode xFilterNode=xnodefilter.Clone();
							xFilterNode.Attributes["SelectFlag"].Value="1";
							xFilterNode.Attributes["Text"].Value=arrFilterValue[n].ToString();
							xnode.AppendChild(xFilterNode);
						}
					}
					else if(sFilterText=="-1")
					{
						System.Xml.XmlNode xnodefilter=xnode.FirstChild.Clone();
						xnode.RemoveAll();
						xnodefilter.Attributes["SelectFlag"].Value="0";
						xnodefilter.Attributes["Text"].Value="";
						xnode.AppendChild(xnodefilter);					
					}
					xdoc.Save(sXmlPath);
				}
			}

			// Collects every selected value of every field in document order, so the values of one
			// field arrive one after another.
			sXmlFilterPath="CustomerVisitDetailReport/FilterGroup//FilterValue[@SelectFlag='1']";	
			System.Xml.XmlNodeList xnodelist=xdoc.SelectNodes(sXmlFilterPath);	
			string sLastFilerName="";
			// Values of the same field are joined with or, and different fields with and. For
			// instance Project=A, Project=B, Type=C gives "[(Project='A'  or Project='B' ) and (
			// Type='C' )]"; with no selections the path gets no predicate.
			if(xnodelist!=null && xnodelist.Count>0)
			{
				foreach(System.Xml.XmlNode xnode in xnodelist)
				{
					if(sLastFilerName==xnode.ParentNode.Name)
					{
						szFilter=szFilter+" or "+xnode.ParentNode.Name+"='"+xnode.Attributes["Text"].Value+"' ";
					}
					else if(szFilter=="")
					{
						szFilter=szFilter+"["+"("+xnode.ParentNode.Name+"='"+xnode.Attributes["Text"].Value+"' ";
					}
					else
					{
						szFilter=szFilter+") and ( "+xnode.ParentNode.Name+"='"+xnode.Attributes["Text"].Value+"' ";
					}
					sLastFilerName=xnode.ParentNode.Name;
				}
				szFilter=szFilter+")]";
			}
			Common.Debug.TraceDebug.nWriteLog(3,"报表（客户来电来访回访明细表）","客户来电来访回访明细",szFilter);

			sXmlPath="CustomerVisitDetailReport/ReportData/CustomerEvent"+szFilter;
			System.Xml.XmlNodeList xosubnodelist=xdoc.SelectNodes(sXmlPath);
			// With no matches the table is returned without columns or rows.
			if(xosubnodelist.Count==0)
				return ReturnTable;
			
			//标题设置文件
			string sTitleFilePath=Server.MapPath("ReportXml/CustomerVisitDetailReport.xml");
			string sXmlField="CustomerVisitDetailReport/ReportData/CustomerEvent";
			System.Xml.XmlDocument xTitleXmlDoc=new System.Xml.XmlDocument();
			xTitleXmlDoc.Load(sTitleFilePath);
			System.Xml.XmlNode xTitleXmlDocNode=xTitleXmlDoc.SelectSingleNode(sXmlField);	
			System.Xml.XmlNode xTitleXmlDocElementList=null;
			// Columns come from the first matching node, and every row is later filled by child
			// position, so all CustomerEvent nodes must share that child order.
			System.Xml.XmlNode xDataElement=xosubnodelist.Item(0);	
			for(int i=0;i<xDataElement.ChildNodes.Count;i++)
			{
				System.Xml.XmlNode xDataClildElement=xDataElement.ChildNodes[i];
				// A column is Decimal only when the title file marks the element FieldType Number
				// and the data element has no href attribute, because linked cells receive anchor
				// HTML instead of a number.
				xTitleXmlDocElementList=xTitleXmlDocNode.SelectSingleNode("//*/"+xDataClildElement.Name+"[@FieldType='Number']");
				if((xTitleXmlDocElementList!=null)&&
					(xTitleXmlDocElementList.Attributes["FieldType"].Value=="Number")&&
					(xDataClildElement.Attributes["href"]==null))
					ReturnTable.Columns.Add(xDataClildElement.Name,typeof(System.Decimal));	//数字型的列，默认为零
				else
					ReturnTable.Columns.Add(xDataClildElement.Name);
			}
			//添加最后一列：不判断唯一性，用于插入合计行。
			ReturnTable.Columns.Add("RPTItemIndex").DefaultValue="";  //项目序号

			//向表添加数据
			foreach(System.Xml.XmlNode xnodeone in xosubnodelist)
			{
				System.Data.DataRow NewRow=ReturnTable.NewRow();
				for(int i=0;i<xnodeone.ChildNodes.Count;i++)
				{
					System.Xml.XmlNode xnodesub=xnodeone.ChildNodes[i];
					NewRow[i]=Server.HtmlEncode(xnodesub.InnerText);
					//表格列的文本带超级链接
					if(xnodesub.Attributes["href"]!=null &&xnodesub.Attributes["href"].ToString()!="")
					{
						// The link target gets sHistoryUrl=true, which the target page reads
						// before calling ShowHistoryback.
						sXmlHistoryName=xnodesub.Attributes["href"].Value+"&sHistoryUrl=true";
						NewRow[xnodesub.Name]="<a href='"+Server.HtmlEncode(sXmlHistoryName)+"' target=_parent>"+Server.HtmlEncode(xnodesub.InnerText)+"</a>";
					}
				}
				ReturnTable.Rows.Add(NewRow);
				ReturnTable.AcceptChanges();
			}
			return ReturnTable;
		}
		
		/// <summary>
		/// 绑定控件。
		/// </summary>
		public void BindData(string sFilterName,string sFilterText)
		{
			// Sorting and totals are applied to the already filtered table.
			System.Data.DataTable dt=ShowFilterDataFromXml(sFilterName,sFilterText);

			string sCustomFilePath=Server.MapPath("../ReportDisplay/FieldCustom.xml");   //字段隐藏、调序设置文件

			//有没有排序字段，有则排序加合计，无则只加合计
			if (sFilterName!="")
			{
				dt=new RPTPublicMethod().SortTable(dt,sFilterName);
				dt=new RPTPublicMethod().AddTotalRow(dt,sFilterName,this.Page.ID,nGetUserID(),sCustomFilePath,false);	
			}
			else
			{
				try{
					sFilterName="EventDate";
					// If adding totals throws, the error is logged and the filtered table is bound
					// without totals.
					dt=new RPTPublicMethod().AddTotalRow(dt,sFilterName,this.Page.ID,nGetUserID(),sCustomFilePath,true);	
				}catch(Exception er){Common.Debug.TraceDebug.nWriteLog(4,"客户来电、来访明细表","BindData",er.Message);};
			}	
			
			//表格绑定
			if (dt!=null)
			{
				this.dgdReport.DataSource=dt;
				this.dgdReport.DataBind();
			}
		}
		#endregion		


		
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The filter saved in the per-user XML still applies here, because
			// ShowFilterDataFromXml always honours SelectFlag='1' values even when the filter name
			// is empty.
			BindData("","");
			string sTitle=lblTitle.Text+"  "+lblDetail.Text.Replace("&nbsp;"," ");
			ExportExcel.exportToExcel(Response,Server,dgdReport, sTitle,"","","","");
		}

		///	<summary>
		///	设置小计、总计行颜色及序号。
		///	</summary>
		///	<param name="source"></param>
		///	<param name="e"></param>
		protected void dgdReport_ItemDataBound(object source, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items are skipped.
			if (e.Item.ItemType == ListItemType.Item  || e.Item.ItemType == ListItemType.AlternatingItem) 
			{
				// Rows built by ShowFilterDataFromXml hold "" here because of the column's default
				// value.
				string str=(string)DataBinder.Eval(e.Item.DataItem,"RPTItemIndex");

				//加载小计和总计行中的颜色
				try
				{
					if(str.IndexOf("小计：")>=0)
					{
						e.Item.Cells[0].Text=str;
						e.Item.BackColor =System.Drawing.Color.DarkGoldenrod;
					}
					else if(str.IndexOf("总计：")>=0)
					{
						e.Item.Cells[0].Text=str;
						e.Item.BackColor =System.Drawing.Color.Yellow;
					}
					//根据标头处理列宽
					if(e.Item.ItemIndex==0)
					{
						int nTrRow=this.tblHead.Rows.Count-1;
						for(int nTdCell=0;nTdCell<this.dgdReport.Columns.Count;nTdCell++)
							e.Item.Cells[nTdCell].Attributes.Add("width",this.tblHead.Rows[nTrRow].Cells[nTdCell].Attributes["width"]);
					}
				}
				catch(Exception er){Common.Debug.TraceDebug.nWriteLog(4,"加载小计和总计行中的颜色","dgdReport_ItemDataBound",er.Message);};

				//增加序号
				try
				{
					// Session["Report_ItemIndex"] restarts at 1 on the first row, and only rows
					// without a subtotal or total mark increment it. For data, data, subtotal,
					// data the numbers are 1, 2, (subtotal text), 3.
					if(e.Item.ItemIndex==0)
					{
						Session["Report_ItemIndex"]=1;
						e.Item.Cells[0].Text=Session["Report_ItemIndex"].ToString();
					}
					else if(str.IndexOf("小计：")<0 && str.IndexOf("总计：")<0)
					{
						Session["Report_ItemIndex"]=int.Parse(Session["Report_ItemIndex"].ToString())+1;
						e.Item.Cells[0].Text=Session["Report_ItemIndex"].ToString();
					}
				}
				catch(Exception er){Common.Debug.TraceDebug.nWriteLog(4,"增加序号","dgdReport_ItemDataBound",er.Message);};
			}
		}

		///	<summary>
		///	历史回溯返回查询页。
		///	</summary>
		///	<param name="sender"></param>
		///	<param name="e"></param>
		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sXmlPath=Server.MapPath("../../"+nGetUserID().ToString()+".xml");
			CALDETEC.BusinessRules.ReportMng oReportMng=new CALDETEC.BusinessRules.ReportMng() ;
			// An empty history URL leaves the page as it is.
			string sLastUrl=oReportMng.GetHistoryUrl(sXmlPath);
			if(sLastUrl!="")
				Response.Write("<script language= javascript>parent.location.href=\""+sLastUrl+"\";</script>");
		}

		///	<summary>
		///	字段显示设置。
		///	</summary>
		///	<param name="sender"></param>
		///	<param name="e"></param>
		private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Shows the field-display settings of this user for the report's title file in place
			// of the data.
			this.DivSaleData.Visible=false;			
			this.MyUCCustomField.Visible=true;

			string szURI=Server.MapPath("ReportXml/CustomerVisitDetailReport.xml");
			string szXmlPath="CustomerVisitDetailReport/ReportData/CustomerEvent";	
			((CALDETEC.Web.StatisticReport.ReportDisplay.UCCustomField)this.MyUCCustomField).CustomField(nGetUserID(),szURI,szXmlPath);

		}
	
		/// <summary>
		/// 显示表头，生成数据表格加到数据表格下面的列中。
		/// </summary>
		public void DisplayHeadAndField()
		{		
			string sLocation=Server.MapPath("../../");
			string sXmlSearchFilterField="CustomerVisitDetailReport/ReportData/CustomerEvent/";
			// This title path is relative to the site root passed as sLocation, while
			// ShowFilterDataFromXml maps the same file through Server.MapPath.
			string sTitleFilePath="StatisticReport/CustomerReport/ReportXml/CustomerVisitDetailReport.xml";
			string sXmlField="CustomerVisitDetailReport/ReportData/CustomerEvent";
			RPTPublicMethod oRPTPublicMethod=new RPTPublicMethod();
			sSortTable=oRPTPublicMethod.sDisplayHeadAndFieldFromXml(this.dgdReport,this.tblHead,nGetUserID(),sLocation,this.Page.ID, sXmlSearchFilterField,this.Page,sTitleFilePath,sXmlField);

			if(sSortTable.Length>=1)
				sSortTable=sSortTable.Remove(sSortTable.Length-1,1);			
			//表格高度
			if(tblHead.Rows.Count>1)
				this.Div2.Style.Add("height","290");
			else
				this.Div2.Style.Add("height","310");
		}

	}
}
