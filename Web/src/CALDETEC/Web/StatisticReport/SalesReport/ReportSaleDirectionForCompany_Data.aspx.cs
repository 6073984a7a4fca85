/*
 * Renders the sales-direction data view that the selection page loads into its frame. On the first
 * request, GetParameter copies the query-string conditions into the page's text boxes. LoadData
 * then calls ReportMng with those conditions, and BindData turns the per-user XML file under the
 * site base path into a DataTable. BindData appends a totals row with AddTotalRow, binds the table
 * to the grid and hands the grid to DataAnaly, which builds three chart frames from the grid's
 * cells. The text boxes are the shared state, so GetParameter must run before LoadData. The export
 * and back buttons work later from the grid's view state and the per-user file.
 */
using System;
using System.Data;
using System.Xml;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Web;
using CALDETEC.Web.Toolkit;
using CALDETEC.Grant;
using CALDETEC.Common.Data;
using CALDETEC.Web.UI;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportSaleDirectionForCompany_Data 的摘要说明。
	/// </summary>
	public class ReportSaleDirectionForCompany_Data : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		/// <summary>
		/// These text boxes carry the report conditions from GetParameter to LoadData. LoadData
		/// parses the two dates with DateTime.Parse, so they must hold text the current culture can
		/// read.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label lblFirst;
		protected System.Web.UI.WebControls.Label lblSecond;
		protected System.Web.UI.WebControls.Panel PanPage2;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label lblThird;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.TextBox txtReportLevel;
		protected System.Web.UI.WebControls.TextBox txtStatLevel;

		protected System.Web.UI.WebControls.TextBox txtHistoryUrl;
		protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		/// <summary>
		/// Generation and binding happen only on the first request, and postbacks rely on the
		/// grid's view state. The height rule runs on every request, so a grid with fewer than five
		/// items, totals row included, always gets height 120.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{	
				// 初始化控件以及变量和开始参数获取
				ibtHistoryback.Visible = false;
				// 得到要显示数据的条件
				GetParameter();

				// 设置要显示的数据
				LoadData();
			}

			// 根据数据集的大小设置该列表显示的高度
			if(this.dgdReport != null )
				if(this.dgdReport.Items.Count<5)
					this.dgdReport.Height= 120;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires Page_Load and both button handlers. Without it the page would
		/// neither load data nor react to clicks.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.ibtHistoryback.Click  += new System.Web.UI.ImageClickEventHandler(this.ibtHistoryback_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Each missing parameter falls back to a default: today's short date for both dates, the
		/// page base's company and project IDs, report level 3 and stat level 0. Company and
		/// project IDs go through int.Parse, so a non-numeric value throws instead of falling back.
		/// </summary>
		private void GetParameter()
		{
			//// 获得开始查询日期
			string sDate= System.DateTime.Now.ToShortDateString();	
			if(Request.Params["dtStartDate"]!=null)
				sDate=Request.Params["dtStartDate"].ToString();
			txtStartDate.Text=sDate;
			
			//// 获得截至查询日期
			string sDate1=System.DateTime.Now.ToShortDateString();
			if(Request.Params["dtEndDate"]!=null)
				sDate1=Request.Params["dtEndDate"].ToString();
			txtEndDate.Text=sDate1;

			//// 获取公司ID
			int n=5;
			if(Request.Params["nCompanyID"]!=null)
				n=int.Parse(Request.Params["nCompanyID"].ToString());
			else
				n=int.Parse(nGetCompanyID().ToString());
			txtCompanyID.Text= n.ToString();

			//// 获取项目ID
			int n1=0;
			if(Request.Params["nProjectID"]!=null)
				n1=int.Parse(Request.Params["nProjectID"].ToString());
			else
				n1=int.Parse(nGetProjectID().ToString());
			txtProjectID.Text=n1.ToString();

			//// 获取报表的层次
			string sReportLevel="3";
			if(Request.Params["ReportLevel"]!=null)
				sReportLevel=Request.Params["ReportLevel"].ToString();
			//如果没有，默认为项目级报表
			txtReportLevel.Text=sReportLevel;

			//// 取得统计层次
			string sStatLevel="0";
			if(Request.Params["sStatLevel"]!=null)
				sStatLevel=Request.Params["sStatLevel"].ToString();
			// After this, the title is set only for report levels 1 to 3. Any other level keeps
			// whatever the label already shows.
			txtStatLevel.Text=sStatLevel;
			
			//// 取得标题信息
			if(sReportLevel=="1")
				lblTitle.Text="集团销售分析";
			else if(sReportLevel=="2")
				lblTitle.Text="公司销售分析";
			else if(sReportLevel=="3")
				lblTitle.Text="项目月度分析";
		}

		/// <summary>
		/// Session nUserID must hold an integer. ShowFilterDataFromXml later reads
		/// &lt;userID&gt;.xml from the same ../../ base path that is passed to ReportMng here.
		/// </summary>
		private void LoadData()
		{
			DateTime startDate=DateTime.Parse(txtStartDate.Text);
			DateTime endDate=DateTime.Parse(txtEndDate.Text);

			string sTableType="5";
			string sStatLevel=txtStatLevel.Text;
			string sReportLevel=txtReportLevel.Text;
			int nUserID=int.Parse(Session["nUserID"].ToString());
			string sBasePath=Server.MapPath("../../");

			// 按时间段生成XML格式的数据
			ReportMng oRptMng=new ReportMng();
			oRptMng.WriteSaleDirectionForCompanyToXml(startDate,endDate, txtCompanyID.Text, txtProjectID.Text, sReportLevel, nUserID, sBasePath, sTableType);

			// 显示统计信息
			if(Request.Params["sName"]!= null)
				lblDetail.Text="名称："+Server.HtmlEncode(Request.Params["sName"].ToString());
			// The date range is appended even when sName is absent, so the label then starts with
			// the separator spaces. The name is HTML-encoded because a Label writes its text as
			// markup.
			lblDetail.Text+="&nbsp;&nbsp;统计日期：从"+startDate.ToShortDateString()+"至"+endDate.ToShortDateString();

			BindData("","");
		}


		/// <summary>
		/// 从XML格式的数据文档中，根据条件，显示数据
		/// 注意，数据只是文本类型
		/// </summary>
		/// <param name="sFilterName"></param>
		/// <param name="sFilterText"></param>
		/// <returns></returns>
		private DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText)
		{
			// 1、载入XML文件
			int nUserID=int.Parse(Session["nUserID"].ToString());
			XmlDocument oDoc=new XmlDocument();
			// The per-user file is read again on every bind, and XmlDocument.Load throws when it
			// does not exist.
			String sDocFile= Server.MapPath("../../"+nUserID.ToString()+".xml");
			oDoc.Load(sDocFile);
			
			// 2、返回按条件过滤后的数据
			string sHref="";
			string sFilter="";
			
			if(Request.Params["sHistoryUrl"]!=null)
				sHref=Request.Params["sHistoryUrl"].ToString();

			RPTPublicMethod oRPTPublicMethod=new RPTPublicMethod();
			// The back button is handed to ShowHistoryback together with the loaded document, the
			// sHistoryUrl parameter and the file path, before any rows are read.
			oRPTPublicMethod.ShowHistoryback(oDoc,ibtHistoryback,sHref,sDocFile);

			DataTable dt=new DataTable();

			// sFilter is still empty here, so the path selects every ReportData element under the
			// SaleForCompanyReport root. With none, an empty table without columns is returned,
			// and AddTotalRow leaves it alone.
			string sXPathString="SaleForCompanyReport/ReportData"+sFilter;
			System.Xml.XmlNodeList xnodes=oDoc.SelectNodes(sXPathString);
			if(xnodes.Count==0)
				return dt;

			System.Xml.XmlNode xmlNode=xnodes.Item(0);

			System.Xml.XmlNode xNode;
			
			// 先生成表的列
			for(int i=0;i<xmlNode.ChildNodes.Count;i++)
			{
				// Columns come from the first ReportData element's child names, in order. Every
				// column is string-typed, which is why numbers are stored as formatted text.
				xNode=xmlNode.ChildNodes[i];
				dt.Columns.Add(xNode.Name);			
			}

			// 再循环插入数据行
			foreach (System.Xml.XmlNode oXmlNode in xnodes)
			{
				System.Data.DataRow dr=dt.NewRow();
				xmlNode=oXmlNode;
				// Values are assigned by position, so each ReportData element must list its
				// children in the same order as the first. An element with more children than the
				// first throws on dr[i].
				for(int i=0;i<xmlNode.ChildNodes.Count;i++)
				{
					xNode=xmlNode.ChildNodes[i];
					
					if(xNode.Name=="SaleArea" || xNode.Name=="SaleAmount"  
						|| xNode.Name=="BackMoney" || xNode.Name=="SaleAveragePrice" 
						|| xNode.Name=="LiveInArea" || xNode.Name=="StorageArea")
					{
						try
						{
							// N keeps two decimals with group separators, so under an en-US
							// culture 1234.5 becomes 1,234.50. Text that does not parse stays as
							// it was, and only the in-memory document is changed.
							xNode.InnerText=decimal.Parse(xNode.InnerText).ToString("N");
						}
						catch{}
					}

					if(xNode.Name=="SaleCount"  
						|| xNode.Name=="LiveInCount" || xNode.Name=="StorageCount")
					{
						try
						{
							// N0 rounds to a whole number with group separators, so 1234 becomes
							// 1,234.
							xNode.InnerText=decimal.Parse(xNode.InnerText).ToString("N0");
						}
						catch{}
					}
					dr[i]=xNode.InnerText;

					if(xNode.Attributes["href"]!=null && xNode.Attributes["href"].ToString()!="")
					{
						// A child with an href becomes a link that opens in the parent frame.
						// sHistoryUrl=true is appended, which makes the selection page store its
						// history entry. The URL is attribute-encoded and the text is
						// HTML-encoded.
						sFilter=xNode.Attributes["href"].Value+"&sHistoryUrl=true";
						dr[xNode.Name]="<a href='"+System.Web.HttpUtility.HtmlAttributeEncode(sFilter)+"' target=_parent>"+System.Web.HttpUtility.HtmlEncode(xNode.InnerText)+"</a>";
					}
				}

				dt.Rows.Add(dr);
				dt.AcceptChanges();
			}

			return dt;
		}

		/// <summary>
		/// 绑定 XML 格式数据
		/// </summary>
		private void BindData(string sFilterName,string sFilterText)
		{
			// ShowFilterDataFromXml always returns a table, so the grid is bound even for an empty
			// result. DataAnaly then finds no items and builds no charts.
			DataTable dt=ShowFilterDataFromXml(sFilterName,sFilterText);
			
			if(dt!=null)
			{
				dt=AddTotalRow(dt);

				this.dgdReport.DataSource=dt;
				this.dgdReport.DataBind();
			}

			this.DataAnaly(this.dgdReport);
		}

		/// <summary>
		/// Any value the CheckData test rejects counts as zero, so one unreadable cell lowers a
		/// total instead of stopping the page.
		/// </summary>
		private decimal GetDecimalValue(string sValue)
		{
			decimal nValue=new decimal(0);
			if(new CheckData().IfStrToDecimal(sValue))
				nValue=decimal.Parse(sValue);
			return nValue;
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The detail label holds &nbsp; entities for display; they are turned into plain
			// spaces for the Excel caption.
			string sCaption=lblTitle.Text+"  "+lblDetail.Text.Replace("&nbsp;", " ");

			// 将数据流出
			ExportExcel.exportToExcel(Response,Server,dgdReport,sCaption,"","","","");
		}


		/// <summary>
		/// Flow figures are summed over all rows, while stock figures are copied from the last row.
		/// For example, SaleCount 3 and 5 give 8, while StorageCount 40 then 35 gives 35. Totals
		/// are reformatted with n0 or n. All these columns plus StatDateName must exist whenever
		/// rows exist.
		/// </summary>
		private DataTable AddTotalRow(DataTable table)
		{
			if(table.Rows.Count>0)
			{
				int i=0;
				DataRow dr;
				
				decimal nSaleCount=new decimal(0);
				decimal nSaleArea=new decimal(0);
				decimal nSaleAmount=new decimal(0);
				decimal nRefundMoney=new decimal(0);
				decimal nLiveInCount=new decimal(0);
				decimal nLiveInArea=new decimal(0);
				decimal nStorageCount=new decimal(0);
				decimal nStorageArea=new decimal(0);
				decimal nAveragePrice=new decimal(0);

				DataRow drTotal=table.NewRow();
				drTotal["StatDateName"]="合计：";

				for(i=0;i<table.Rows.Count;i++)
				{
					dr=table.Rows[i];
					nSaleCount+=GetDecimalValue(dr["SaleCount"].ToString());
					nSaleArea+=GetDecimalValue(dr["SaleArea"].ToString());
					nSaleAmount+=GetDecimalValue(dr["SaleAmount"].ToString());
					nRefundMoney+=GetDecimalValue(dr["BackMoney"].ToString());
					nLiveInCount+=GetDecimalValue(dr["LiveInCount"].ToString());
					nLiveInArea+=GetDecimalValue(dr["LiveInArea"].ToString());
				}

				// 库存数和面积使用上一个时间段的数据
				nStorageCount=GetDecimalValue(table.Rows[table.Rows.Count-1]["StorageCount"].ToString());
				nStorageArea=GetDecimalValue(table.Rows[table.Rows.Count-1]["StorageArea"].ToString());
				
				drTotal["SaleCount"] = nSaleCount.ToString("n0");
				drTotal["SaleArea"] = nSaleArea.ToString("n"); 
				drTotal["SaleAmount"] =nSaleAmount.ToString("n"); 
				drTotal["BackMoney"] = nRefundMoney.ToString("n");


				drTotal["LiveInCount"] = nLiveInCount.ToString("n0");
				drTotal["LiveInArea"] = nLiveInArea.ToString("n"); 
				
				drTotal["StorageCount"] = nStorageCount.ToString("n0");
				drTotal["StorageArea"] = nStorageArea.ToString("n"); 

				// 计算平均单价
				
				try
				{
					nAveragePrice=System.Math.Round(nSaleAmount/nSaleArea,0);
				}
				catch
				{
				}
				
				drTotal["SaleAveragePrice"] = "- -";

				table.Rows.Add(drTotal);

				table.AcceptChanges();
			}

			return table;
		}


		/// <summary>
		/// nColumns actually counts grid rows. When there are more than two, the last one is taken
		/// as the totals row and left out of the charts; with one or two rows, every row is
		/// charted.
		/// </summary>
		private void DataAnaly(DataGrid dgd)
		{
			int nColumns=dgd.Items.Count;

			if(nColumns>0)
			{
				// 去掉最后一行
				if(nColumns>2)
					nColumns--;

				string sString="";
				string sSql="";

				// Each series string starts with the point count, followed by one comma-separated
				// value per row. For example, three rows give categories 3,A,B,C.
				string sCategories=nColumns.ToString();
				string sValue="";

				string sValue1="";
				string sValue2="";

				string sValue3=nColumns.ToString();
				string sValue4=nColumns.ToString();

				string sValue5="";
				string sValue6="";
				string sValue7="";

				string sValue8=nColumns.ToString();
				string sValue9=nColumns.ToString();
				string sValue10=nColumns.ToString();

				string sValue11="";
				string sValue12="";
				string sValue13="";

				string sValue14=nColumns.ToString();
				string sValue15=nColumns.ToString();
				string sValue16=nColumns.ToString();

				// 循环读出字串数组
				int nTemp=0;
				int nTemp1=0;
				for(int i=0;i<nColumns;i++)
				{
					
					// The first cell may hold the link built in ShowFilterDataFromXml. Only the
					// text between the first > and the last < is kept, so <a ...>Q1</a> gives Q1.
					sValue=dgd.Items[i].Cells[0].Text;
					nTemp=sValue.IndexOf(">");
					if(nTemp>-1)
						nTemp1=sValue.LastIndexOf("<");
					if(nTemp>-1 && nTemp1>-1)
						sValue=sValue.Substring(nTemp+1,nTemp1-nTemp-1);
					sCategories=sCategories+","+sValue;
					
					// Group separators are stripped because commas delimit values in the chart
					// query. Cells are read by fixed index, so changing the grid's column order
					// changes what each chart plots.
					sValue1=dgd.Items[i].Cells[3].Text.Replace(",","");
					sValue2=dgd.Items[i].Cells[4].Text.Replace(",","");
					sValue3=sValue3+","+sValue1;
					sValue4=sValue4+","+sValue2;

					sValue5=dgd.Items[i].Cells[1].Text.Replace(",","");
					sValue6=dgd.Items[i].Cells[6].Text.Replace(",","");
					sValue7=dgd.Items[i].Cells[8].Text.Replace(",","");
					sValue8=sValue8+","+sValue5;
					sValue9=sValue9+","+sValue6;
					sValue10=sValue10+","+sValue7;

					sValue11=dgd.Items[i].Cells[2].Text.Replace(",","");
					sValue12=dgd.Items[i].Cells[7].Text.Replace(",","");
					sValue13=dgd.Items[i].Cells[9].Text.Replace(",","");
					sValue14=sValue14+","+sValue11;
					sValue15=sValue15+","+sValue12;
					sValue16=sValue16+","+sValue13;
				}
					
				// Series within one chart are joined with semicolons, and RptSeriesName opens with
				// the series count: 2 for this chart and 3 for the next two.
				sValue3=sValue3+";"+sValue4;

				sString="RptWidth=700&RptHeight=250&DisplayLable=1&DisplayValue2Percent=0&Sharpe=3&RptSeriesName=2,签约金额,回款金额"+"&RptCategories="+sCategories+"&RptValues="+sValue3;

				this.lblFirst.Text = "<IFRAME language='C#' id='CustomerAnalysableFrame"+" style='BACKGROUND-COLOR: transparent'  marginWidth='0' marginHeight='0' src='../SalesReport/ReportChartChildrenFrame.aspx?"
					+ sString +"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";


				// 第二个报表
				sValue8=sValue8+";"+sValue9+";"+sValue10;

				sString="RptWidth=700&RptHeight=250&DisplayLable=1&DisplayValue2Percent=0&Sharpe=3&RptSeriesName=3,签约套数,入住套数,库存套数"+"&RptCategories="+sCategories+"&RptValues="+sValue8;

				this.lblSecond.Text = "<IFRAME language='C#' id='CustomerAnalysableFrame1"+" style='BACKGROUND-COLOR: transparent'  marginWidth='0' marginHeight='0' src='../SalesReport/ReportChartChildrenFrame.aspx?"
					+ sString +"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

				// 第三个报表

				sValue14=sValue14+";"+sValue15+";"+sValue16;

				sString="RptWidth=700&RptHeight=250&DisplayLable=1&DisplayValue2Percent=0&Sharpe=3&RptSeriesName=3,签约面积,入住面积,库存面积"+"&RptCategories="+sCategories+"&RptValues="+sValue14;

				this.lblThird.Text = "<IFRAME language='C#' id='CustomerAnalysableFrame1"+" style='BACKGROUND-COLOR: transparent'  marginWidth='0' marginHeight='0' src='../SalesReport/ReportChartChildrenFrame.aspx?"
					+ sString +"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}
		}

		/// <summary>
		/// Reads the stored history URL from the same per-user file and, if there is one, makes the
		/// parent frame navigate there through an inline script. An empty result leaves the page as
		/// it is.
		/// </summary>
		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nUserID=nGetUserID();
			string sDocFile= Server.MapPath("../../"+nUserID.ToString()+".xml");
			string sHistoryUrl=new ReportMng().GetHistoryUrl(sDocFile);
			if(sHistoryUrl!="")
				Response.Write("<script language= javascript>parent.location.href=\""+sHistoryUrl+"\";</script>");
		}
	}
}
