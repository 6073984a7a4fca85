/*
 * Builds the project product sales analysis from request parameters. ReportMng writes the
 * statistics into an XML file named after the session's user ID, and that file is read back into
 * one DataSet table per StatGroup node. Each non-empty table becomes a DataGrid created in code.
 * The grid's last two columns are merged into one cell that holds a chart iframe, and a matching
 * ReportChart element is appended to the same XML file for the chart page to read. The Excel
 * button rebuilds the grids before exporting them.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.Web;
	using CALDETEC.Web.Toolkit;
	using System.Xml;

	/// <summary>
	///		项目产品销售分析
	/// </summary>
	public class ReportSaleAnalyse : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		/// <summary>
		/// These hidden boxes hold the request parameters, filled by GetParameter, so LoadData
		/// reads them from the controls rather than from the query string.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtType;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEventType;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtStatName;
		protected System.Web.UI.WebControls.Label lbldgd;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request builds the report, because a postback comes from the Excel
			// button and its handler rebuilds the grids itself.
			if (!IsPostBack)
			{
				GetParameter();
				LoadData();
			}

		}
		#endregion
	
		#region WEB 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);	
		}
		
		// 注意: 迁移到 ASP.NET Web 窗体设计器所必需的方法
		//       使用代码编辑器修改此方法的内容。
		private void InitializeComponent()
		{
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region 获取操作参数
		/// <summary>
		/// 获取页面显示参数
		/// </summary>
		private void GetParameter()
		{
			//获取开始日期
			string dtStartDate = System.DateTime.Now.ToShortDateString();
			// Dates stay raw strings here: a missing one defaults to today, while an invalid one
			// makes DateTime.Parse in LoadData throw.
			if (Request.Params["dtStartDate"] != null)
				dtStartDate=	Request.Params["dtStartDate"].ToString();		
			txtStartDate.Text=dtStartDate;

			//获取结束日期
			string dtEndDate = System.DateTime.Now.ToShortDateString();
			if (Request.Params["dtEndDate"] != null)
				dtEndDate=	Request.Params["dtEndDate"].ToString();		
			txtEndDate.Text=dtEndDate;

			string sProjectID="-1";
			// A project ID of "0" is treated like a missing one, so both become "-1";
			// ReportSale_Select uses "0" for its empty-list placeholder.
			if (Request.Params["nProjectID"] != null && Request.Params["nProjectID"].ToString()!="0")
				sProjectID=Request.Params["nProjectID"].ToString();		
			txtProjectID.Text=sProjectID;

			string sOQCType="-1";
			if (Request.Params["sEventType"] != null)
				sOQCType=Request.Params["sEventType"].ToString();		
			txtEventType.Text=sOQCType;

			string sType="1";
			if (Request.Params["sType"] != null)
				sType=Request.Params["sType"].ToString().Trim();		
			txtType.Text=sType;
		}
		#endregion
		/// <summary>
		/// 初始化表单显示数据
		/// </summary>
		private void LoadData()
		{
			DateTime dtStartDate = System.DateTime.Parse(txtStartDate.Text);
			DateTime dtEndDate = System.DateTime.Parse(txtEndDate.Text);
			string sType=txtType.Text.Trim();
			// Session must hold a numeric nUserID or int.Parse throws; the same ID names the XML
			// file that ShowFilterDataFromXml and DataAnaly open.
			int nUserID=int.Parse(Session["nUserID"].ToString());
			string sServerPath=Server.MapPath("../../");

			string sXmlRptTableName = "ReportCustomerAnalyse_ixsafen";
			

			string sEventType=txtEventType.Text;

			string sRegionID="-1";
			// The region is read straight from the request and defaults to "-1"; unlike the other
			// parameters it is not kept in a text box.
			if (Request.Params["sRegionID"] != null)
				sRegionID=Request.Params["sRegionID"].ToString();		

			ReportMng td = new ReportMng();
			// This runs before BindData, which reads the report back from the user's XML file
			// under the same server path.
			td.WriteSaleAnalyseToXml(dtStartDate,dtEndDate,
				txtProjectID.Text,sRegionID,sXmlRptTableName,
				sEventType,nUserID,sServerPath);

			// The name is HTML-encoded because it goes into the label's markup; without a name the
			// label starts with the date range.
			if (Request.Params["sName"] != null)
				lblDetail.Text="名称："+	Server.HtmlEncode(Request.Params["sName"].ToString());		
			lblDetail.Text+="&nbsp;&nbsp;统计日期：从"+dtStartDate.ToShortDateString()+"至"+dtEndDate.ToShortDateString();
			
			lblTitle.Text="项目产品销售分析"; 

			BindData();
		}
		#region 绑定数据
		//根据xml文件进行过滤
		private DataSet ShowFilterDataFromXml(string sSelect)
		{
			// The per-user XML file is loaded, and each node matched by sSelect becomes its own
			// DataTable: each child of the node is one row, and that child's own children are the
			// columns.
			int  nUserID=int.Parse(Session["nUserID"].ToString());
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			string Path;
			Path = Server.MapPath("../../" + nUserID.ToString() + ".xml");
					    
			DataSet ds=new DataSet();
			doc.Load(Path);
			XmlNodeList NodeList;
			DataTable dt=new DataTable();

			// When nothing matches, an empty DataSet is returned, so BindData draws nothing.
			NodeList = doc.SelectNodes(sSelect);
			if(NodeList.Count==0)
				return ds;
	
			System.Collections.IEnumerator myEnumerator;
			XmlNode nodeCurrent,nodeSon;

			int i=0;
			int n=0;
			// Column names come from the element names under the first record of the first matched
			// node; if that node has no children, the lookup fails and an empty DataSet is
			// returned.
			try
			{
				//生成Table
				nodeCurrent = NodeList.Item(0).ChildNodes[0];
				for (n=0;n<nodeCurrent.ChildNodes.Count;n++)
				{
					nodeSon = nodeCurrent.ChildNodes[n];
					dt.Columns.Add(nodeSon.Name);
				}
			}
			catch
			{
				return ds;
			}
			
			for(i=0;i<NodeList.Count;i++)
			{
				myEnumerator = NodeList.Item(i).ChildNodes.GetEnumerator();
				
				// Each group gets a clone of that schema, and values are placed by position, so
				// every record must list its fields in the same order and have no more of them
				// than the first record, or dr[n] throws.
				DataTable dt2 = dt.Clone();
				while (myEnumerator.MoveNext())
				{
					DataRow dr = dt2.NewRow();
					nodeCurrent = (XmlNode) myEnumerator.Current;
					for (n=0;n<nodeCurrent.ChildNodes.Count;n++)
					{
						nodeSon = nodeCurrent.ChildNodes[n];
						// Line breaks are stripped from each value, so "12\r\n" becomes "12".
						dr[n] = nodeSon.InnerText.Replace("\n","").Replace("\r","");
					}
					dt2.Rows.Add(dr);
					dt2.AcceptChanges();
				}
				ds.Tables.Add(dt2);
			}
			return ds;
		}
		#endregion
		/// <summary>
		/// One grid is made per non-empty group, with ID dgd plus the table index, so an empty
		/// group is skipped but still uses up its index.
		/// </summary>
		private void BindData()
		{
			int i=0,j=0;

			string sSelect="CustomerAnalyseReport/StatGroup";	  
			DataSet ds=ShowFilterDataFromXml(sSelect);
			
			// Clearing first stops a second call, as made by the Excel button, from doubling the
			// grids.
			lbldgd.Controls.Clear();

			//将数据组织在一个Table中
			Label lblspace1=new Label();
			lblspace1.Text="1";
			for(i=0;i<ds.Tables.Count;i++)
			{
				DataTable dtGroup=ds.Tables[i];

				if(dtGroup.Rows.Count>0)
				{
					DataGrid Dgd=new DataGrid();
					Dgd.ID="dgd" + i.ToString();
					Dgd.Width=Unit.Parse("100%");
					Dgd.HeaderStyle.BackColor= Color.FromName("#ff9100");
					// The columns are declared by hand: the first three bind StatName, Number and
					// Rate, and the last two have no DataField because DataAnaly fills them.
					Dgd.AutoGenerateColumns=false;
					Dgd.BorderWidth=1;
					BoundColumn bdcGroup=new BoundColumn();
					bdcGroup.DataField="StatName";
					bdcGroup.ItemStyle.Width=200;
					bdcGroup.ItemStyle.Wrap=false;
					Dgd.Columns.Add(bdcGroup); 
					BoundColumn bdcNumber=new BoundColumn();
					bdcNumber.DataField="Number";
					bdcNumber.ItemStyle.Width=60;
					bdcNumber.ItemStyle.Wrap=false;
					Dgd.Columns.Add(bdcNumber);
					BoundColumn bdcRate=new BoundColumn();
					bdcRate.DataField="Rate";
					bdcRate.ItemStyle.Width=60;
					bdcRate.ItemStyle.Wrap=false;
					Dgd.Columns.Add(bdcRate);
					BoundColumn bdcAnaly=new BoundColumn();
					bdcAnaly.ItemStyle.Wrap=false;
					bdcAnaly.ItemStyle.Width=100;
					Dgd.Columns.Add(bdcAnaly);
					BoundColumn bdcPicture=new BoundColumn();
					bdcPicture.ItemStyle.Wrap=false;
					Dgd.Columns.Add(bdcPicture);

					// The first column's header is the group's StatGroupName, taken from its first
					// row.
					Dgd.Columns[0].HeaderText=ds.Tables[i].Rows[0]["StatGroupName"].ToString();
					Dgd.Columns[1].HeaderText="数量";
					Dgd.Columns[2].HeaderText="百分比";
					Dgd.Columns[3].HeaderText="分析";	
					Dgd.Columns[4].HeaderText="图示";
					Dgd.DataSource=dtGroup;
					Dgd.DataBind();	
					
					// DataAnaly is what adds the grid to lbldgd, so a grid whose DataAnaly fails
					// before that point is only logged and is left off both the page and the
					// export.
					if(Dgd !=null && Dgd.Items.Count>0)
					{
						try
						{
							DataAnaly(Dgd,i,ds.Tables[i].Rows[0]["StatGroupName"].ToString());
						}
						catch(Exception ex)
						{
							TraceDebug.nWriteLog(4,"报表(项目客户分析):DB层","项目客户分析（Excel图片）",ex.Message);
						}
					}
				}					
			}
		}

		#region Excel导出
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{     
			//EXCEL导出之前先用原数据重新绑定
			this.BindData();

			string sHeader=this.lblTitle.Text+"  "+this.lblDetail.Text.Replace("&nbsp;"," ");
			// The grids are created in code and are not restored on postback, hence the BindData
			// call above. They are then looked up by the IDs dgd0 up to the number of controls in
			// lbldgd.
			int nGroups=this.lbldgd.Controls.Count;
			DataGrid[] Dgds=new DataGrid[nGroups];			
			for(int i=0;i<nGroups;i++)
				Dgds[i]=(DataGrid)this.lbldgd.FindControl("dgd"+i.ToString());
			ExportExcel.exportToExcel(Response, Server, Dgds, sHeader, "", "","","");
		}
		#endregion
		#region 数据回归图表显示
		//数据回归分析图表
		private void DataAnaly(DataGrid dgd, int i, string sRptCategories)
		{
			// The grid is sized and its last two columns merged into one cell holding the chart
			// iframe. The grid is then added to the page, and the chart settings are appended to
			// the user's XML file under the same index i that the iframe passes as XmlReportID.
			Label lbl=new Label();
			lbl.ID="lbl" + i.ToString();
			string parastr="";
			int dgdnum= dgd.Items.Count;
			string parastr2="";
			string parastr3="";
			string strChartHeight=dgdnum.ToString();
			string strSeriesName=dgdnum.ToString();
			string sRptValues="";
			// Grid height is 25 per row plus two extra rows; for example, 4 rows give (4+2)*25 =
			// 150, and after the 50 taken off below, the chart is 100 high.
			int nGraphHeight=(dgdnum+2)*25;
			dgd.Height=Unit.Parse(nGraphHeight.ToString());
			// These are rendered cells: Cells[0] is StatName and Cells[2] is Rate. With rows A at
			// 60 and B at 40, strSeriesName becomes "2,A,B" and sRptValues becomes "1,60;1,40;".
			for (int p=0;p<dgdnum;p++)
			{
				parastr2=dgd.Items[p].Cells[2].Text;
				parastr3=dgd.Items[p].Cells[0].Text;
				strChartHeight=strChartHeight + "," + parastr2;
				strSeriesName=strSeriesName + "," + parastr3;
				sRptValues=sRptValues +"1,"+parastr2+";";
			}
			if (nGraphHeight>50) nGraphHeight-=50;

			lbl.Text="<IFRAME language='C#' id='CustomerAnalysableFrame" + i.ToString() + "' style='BACKGROUND-COLOR: transparent' " + 
				" marginWidth='0' marginHeight='0' src='../SalesReport/ReportChartChildrenFrame.aspx?FromXml=True&XmlReportID=" + i.ToString() + "'" +
				" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			for (int p=0;p<dgd.Items.Count;p++)
			{
				if(p==0)
				{
					// Only the first row keeps its analysis and chart cells, stretched over all
					// rows; the other rows hide theirs so the table keeps its shape.
					dgd.Items[p].Cells[3].RowSpan=dgd.Items.Count;
					dgd.Items[p].Cells[4].RowSpan=dgd.Items.Count;
					dgd.Items[p].Cells[4].Controls.Add(lbl);
				}
				else
				{
					dgd.Items[p].Cells[3].Visible=false;
					dgd.Items[p].Cells[4].Visible=false;
				}
			}			
			this.lbldgd.Controls.Add(dgd);
			#region 将图表通过XML传递到图表显示页面
			// Without a parsable user ID, the grid is still shown but no chart settings are
			// written.
			int nUserID=0;
			try{nUserID=int.Parse(Session["nUserID"].ToString());}catch{}
			if (nUserID==0) return;
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			// The file is loaded, appended to and saved on every call, so each group adds one
			// ReportChart element under the CustomerAnalyseReport root; if that root is missing,
			// SelectSingleNode returns null.
			doc.Load(Server.MapPath("../../" + nUserID +".xml"));
			XmlElement nodeReport=doc.CreateElement("ReportChart");
			nodeReport.SetAttribute("XmlReportID",i.ToString());
			doc.SelectSingleNode("CustomerAnalyseReport").AppendChild(nodeReport);
			XmlElement node=doc.CreateElement("RptWidth");
			node.InnerText="350";
			nodeReport.AppendChild(node);
			XmlElement node1=doc.CreateElement("RptHeight");
			node1.InnerText=nGraphHeight.ToString();
			nodeReport.AppendChild(node1);
			XmlElement node2=doc.CreateElement("Sharpe");
			node2.InnerText="1";
			nodeReport.AppendChild(node2);
			XmlElement node3=doc.CreateElement("DisplayLable");
			node3.InnerText="1";
			nodeReport.AppendChild(node3);
			XmlElement node4=doc.CreateElement("DisplayValue2Percent");
			node4.InnerText="0";
			nodeReport.AppendChild(node4);
			XmlElement node5=doc.CreateElement("RptSeriesName");
			node5.InnerText=strSeriesName;
			nodeReport.AppendChild(node5);
			XmlElement node6=doc.CreateElement("RptCategories");
			node6.InnerText="1," + sRptCategories;
			nodeReport.AppendChild(node6);
			XmlElement node7=doc.CreateElement("RptValues");
			node7.InnerText=sRptValues;
			nodeReport.AppendChild(node7);
			
			doc.Save(Server.MapPath("../../" + nUserID +".xml"));
			#endregion
		}
		#endregion
	} //ReportSaleAnalyse
}
