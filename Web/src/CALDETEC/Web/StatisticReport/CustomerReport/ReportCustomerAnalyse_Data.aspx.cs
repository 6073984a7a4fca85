/*
 * Builds a customer-analysis report page. On the first request it copies the date range, project,
 * event type and period code from the request into text boxes, widens the dates to the day, week,
 * month, quarter, half-year or year that holds the start date, and passes them to ReportMng. It
 * then reads the StatGroup elements of an XML file named after the session user ID and turns each
 * non-empty group into a DataGrid. For each grid it appends a ReportChart element with the grid's
 * index to that file and puts an iframe carrying the same index into the grid. The Excel button
 * rebuilds the grids on postback and exports them.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using CALDETEC.Common.Configuration;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// ReportCustomerAnalyse_Data 的摘要说明。
	/// </summary>
	public class ReportCustomerAnalyse_Data : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label lbldgd;
		/// <summary>
		/// Period code: 1 day, 2 week, 3 month, 4 quarter, 5 half-year, 6 year; any other value
		/// leaves the dates as passed in.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtType; 
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEventType;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtStatName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Runs only on the first request; on a postback the button handler rebuilds the
				// dynamically added grids itself.
				GetParameter();
				LoadData();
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
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void GetParameter()
		{
			// Each parameter falls back to a default when absent: today for both dates, -1 for
			// project and event type, and 1 (daily) for the type; a project ID of 0 also becomes
			// -1.
			string sStartDate = DateTime.Now.ToShortDateString();
			if(Request.Params["dtStartDate"]!=null)
				sStartDate = Request.Params["dtStartDate"].ToString();
			txtStartDate.Text = sStartDate;

			string sEndDate = DateTime.Now.ToShortDateString();
			if(Request.Params["dtEndDate"]!=null)
				sEndDate = Request.Params["dtEndDate"].ToString();
			txtEndDate.Text = sEndDate;

			string sProjectID="-1";
			if(Request.Params["nProjectID"]!=null && Request.Params["nProjectID"].ToString()!="0")
				sProjectID = Request.Params["nProjectID"].ToString();
			txtProjectID.Text = sProjectID;

			string sEventType="-1";
			if(Request.Params["sEventType"]!=null)sEventType = Request.Params["sEventType"].ToString();
			txtEventType.Text = sEventType;

			string sType = "1";
			if(Request.Params["sType"]!=null)sType = Request.Params["sType"].ToString().Trim();
			txtType.Text = sType;
		}

		private void LoadData()
		{
			// Must run before the parses below, because it rewrites txtStartDate and txtEndDate to
			// the period bounds that are read here.
			GetDateChange();
			DateTime dtStartDate = DateTime.Parse(txtStartDate.Text);
			DateTime dtEndDate = DateTime.Parse(txtEndDate.Text);
			string sTempType = txtType.Text.Trim();
			// Throws if the session has no nUserID, so the first load needs a logged-in session.
			int nUserID = int.Parse(Session["nUserID"].ToString());
			string sAppPath = Server.MapPath("../../");
			string sFileName = "ReportCustomerAnalyse_Data";
			string sEventType = txtEventType.Text;
			string sRegionID = "-1";
			if(Request.Params["sRegionID"]!=null)sRegionID = Request.Params["sRegionID"].ToString();

			//建立XML数据文件
			ReportMng rm = new ReportMng();
			rm.WriteCustomerAnalyseToXml_ixsafen(dtStartDate,dtEndDate,txtProjectID.Text,sRegionID,sFileName,sEventType,nUserID,sAppPath);
			BindData();
		}

	
		/// <summary>
		/// 报表标题及日期变更
		/// </summary>
		private void GetDateChange()
		{
			DateTime dtStartDate = DateTime.Parse(txtStartDate.Text);
			DateTime dtEndDate = DateTime.Parse(txtEndDate.Text);
			string sTempType = txtType.Text.Trim();

			//交易内容
			if(Request.Params["sName"]!=null)lblDetail.Text = "项目名称："+Server.HtmlEncode(Request.Params["sName"].ToString());
			
			// The incoming end date is dropped here: every period is derived from the start date
			// alone, and the day case uses it as both bounds.
			dtEndDate = dtStartDate;

			int year = dtStartDate.Year;
			int month = dtStartDate.Month;
			string sDateName = "";
			switch(sTempType)
			{
				case "1": //日报
				{
					lblTitle.Text = "客户置业分析日报";
					txtStatName.Text = "本日";
					lblDetail.Text += "&nbsp;&nbsp;统计日期： " + dtStartDate.ToShortDateString();
					txtEndDate.Text = dtEndDate.ToShortDateString();
				}break;
				case "2":  //周报
				{
					lblTitle.Text = "客户置业分析周报";
					txtStatName.Text = "本周";
					// Steps back one day at a time until Monday, at most six steps; a Thursday
					// moves back three days and the end becomes the Sunday six days later.
					while(true)
					{
						if(dtStartDate.DayOfWeek == DayOfWeek.Monday)
						{
							txtStartDate.Text = dtStartDate.ToShortDateString(); 
							break;
						}
						dtStartDate = dtStartDate.AddDays(-1);
					}
					dtEndDate = dtStartDate.AddDays(6);
					txtEndDate.Text = dtEndDate.ToShortDateString();
					lblDetail.Text += "&nbsp;&nbsp;统计日期： "+ txtStartDate.Text +" 至 " + txtEndDate.Text;
				}break;
				case "3":  //月报
				{
					lblTitle.Text = "客户置业分析月报";
					txtStatName.Text = "本月";
					// The start is rebuilt as year-month-1 text and parsed again; adding one month
					// and subtracting a day gives the month's last day, e.g. 28 or 29 for month 2.
					txtStartDate.Text = year.ToString() + "-" + month.ToString() + "-1";
					txtEndDate.Text = DateTime.Parse(txtStartDate.Text).AddMonths(1).AddDays(-1).ToShortDateString(); 
					sDateName = year + "年" + month + "月";
					lblDetail.Text += "&nbsp;&nbsp;统计日期： "+ sDateName + "（"+ txtStartDate.Text +" 至 " + txtEndDate.Text+"）";
				}break;
				case "4":  //季报
				{
					lblTitle.Text = "客户置业分析季报";
					txtStatName.Text = "本季";
					// Maps the month to the first month of its quarter, so month 8 becomes 7 and
					// the end is three months later minus a day, the last day of month 9.
					switch(month)
					{
						case 1:
						case 2:
						case 3:
						{
							month=1;
							sDateName = year+"年第一季度"; 
						}break;
						case 4:
						case 5:
						case 6:
						{
							month=4;
							sDateName = year+"年第二季度"; 
						}break;
						case 7:
						case 8:
						case 9:
						{
							month=7;
							sDateName = year+"年第三季度"; 
						}break;
						case 10:
						case 11:
						case 12:
						{
							month=10;
							sDateName = year+"年第四季度"; 
						}break;
					}
					txtStartDate.Text = year.ToString() + "-" + month.ToString() + "-1";
					txtEndDate.Text = DateTime.Parse(txtStartDate.Text).AddMonths(3).AddDays(-1).ToShortDateString();
					lblDetail.Text += "&nbsp;&nbsp;统计日期： "+ sDateName + "（"+ txtStartDate.Text +" 至 " + txtEndDate.Text+"）";
				}break;
				case "5":  //半年报
				{
					lblTitle.Text = "客户置业分析半年报";
					txtStatName.Text = "半年";
					if(month<=6)
					{
						month=1;
						sDateName = year+"年—上半年"; 
					}
					else
					{
						month=7;
						sDateName = year+"年—下半年"; 
					}
					txtStartDate.Text = year.ToString() + "-" + month.ToString() + "-1";
					txtEndDate.Text = DateTime.Parse(txtStartDate.Text).AddMonths(6).AddDays(-1).ToShortDateString();
					lblDetail.Text += "&nbsp;&nbsp;统计日期： "+ sDateName + "（"+ txtStartDate.Text +" 至 " + txtEndDate.Text+"）";
				}break;
				case "6":  //年报
				{
					lblTitle.Text = "客户置业分析年报";
					txtStatName.Text = "本年";
					txtStartDate.Text = year.ToString() + "-1-1";
					sDateName = year+"年"; 
					txtEndDate.Text = DateTime.Parse(txtStartDate.Text).AddYears(1).AddDays(-1).ToShortDateString();
					lblDetail.Text += "&nbsp;&nbsp;统计日期： "+ sDateName + "（"+ txtStartDate.Text +" 至 " + txtEndDate.Text+"）";
				}break;
				// Unknown codes change neither text box, so the request's end date stays and no
				// date text is added to lblDetail.
				default:
				{
					break;
				}
			}
		}

		private DataSet ShowFilterDataFromXml(string sSelect)
		{
			int nUserID = int.Parse(Session["nUserID"].ToString());
			XmlDocument xdoc = new XmlDocument();
			// The file sits two folders above this page; DataAnaly appends its ReportChart
			// elements to the same file.
			string sXmlPath = Server.MapPath("../../"+ nUserID.ToString() +".xml");
			System.Data.DataSet dsFilter = new DataSet();
			xdoc.Load(sXmlPath);

			IEnumerator enumerator; //枚举数 
			XmlNodeList xnlDetail; XmlNode xn,xnchild;
			int i;int j=0;
			DataTable dtCol = new DataTable(); //重新生成列需要取出的DataTable数据

			xnlDetail = xdoc.SelectNodes(sSelect); 
			// If nothing matches, or the first match has no row with fields, an empty DataSet
			// comes back and BindData renders no grids.
			if(xnlDetail.Count == 0)
			{
				return dsFilter;
			}
			try
			{
				// Column names come from the element names in the first row of the first group;
				// rows are then filled by position, so each row's fields must follow that order
				// and count.
				xn = xnlDetail.Item(0).ChildNodes[0]; //根据childnode获得列
				for (j=0; j<xn.ChildNodes.Count; j++)
				{
					xnchild = xn.ChildNodes[j];
					dtCol.Columns.Add(xnchild.Name);
				}
			}
			catch
			{
				return dsFilter;
			}
				
			//xmlnodelist是一个包含节点的集合
			for (i=0; i<xnlDetail.Count; i++)
			{	
				//将一个节集(collection)集中的节点取出进行操作
				enumerator = xnlDetail.Item(i).ChildNodes.GetEnumerator();
				// Each group becomes its own table with the shared columns; each child element is
				// a row, with line breaks stripped from every field.
				DataTable dt1 = dtCol.Clone();  //生成数据集

				//MoveNext()将enumerator向前移动一个节点
				while(enumerator.MoveNext())
				{
					DataRow drOperation = dt1.NewRow(); 
					xn = (XmlNode)enumerator.Current;
					for (j=0; j<xn.ChildNodes.Count; j++)
					{
						xnchild = xn.ChildNodes[j];
						drOperation[j] = xnchild.InnerText.Replace("\n","").Replace("\r","");
					}
					dt1.Rows.Add(drOperation);
					dt1.AcceptChanges();
				}	
				dsFilter.Tables.Add(dt1);
			}
			return dsFilter;
		}

		private void BindData()
		{
			int i=0;
			
			string sXmlSelect = "CustomerAnalyseReport/StatGroup";
			DataSet ds = ShowFilterDataFromXml(sXmlSelect);
			lbldgd.Controls.Clear();
			Label lblReportID = new Label();
			lblReportID.Text = "1"; //默认为1

			for(i=0;i<ds.Tables.Count;i++)
			{
				DataTable dt = ds.Tables[i];
				if(dt.Rows.Count>0)
				{
					//将网格增加到页面
					DataGrid dgd = new DataGrid();
					// The grid ID and the index passed to DataAnaly are both the table index, and
					// empty tables are skipped, so IDs may have gaps.
					dgd.ID = "dgd"+i.ToString();
					dgd.Width = Unit.Parse("100%");
					dgd.HeaderStyle.BackColor = Color.FromName("#ff9100");
					dgd.AutoGenerateColumns = false;
					dgd.BorderWidth = 1;
					
					BoundColumn bound2 = new BoundColumn();
					bound2.DataField="StatName";
					bound2.ItemStyle.Width = 200;
					bound2.ItemStyle.Wrap = false;
					dgd.Columns.Add(bound2);

					BoundColumn bound3 = new BoundColumn();
					bound3.DataField="Number";
					bound3.ItemStyle.Width = 60;
					bound3.ItemStyle.Wrap = false;
					dgd.Columns.Add(bound3);

					BoundColumn bound3_1 = new BoundColumn();
					bound3_1.DataField="Rate";
					bound3_1.ItemStyle.Width = 60;
					bound3_1.ItemStyle.Wrap = false;
					dgd.Columns.Add(bound3_1);

					// The remark and chart columns are unbound; DataAnaly fills them in the first
					// row and merges them down the grid.
					BoundColumn bound4 = new BoundColumn();
					bound4.ItemStyle.Wrap = false;
					bound4.ItemStyle.Width = 80;
					dgd.Columns.Add(bound4);
				
					BoundColumn bound5 = new BoundColumn();
					bound5.ItemStyle.Wrap = false;
					dgd.Columns.Add(bound5);

					dgd.Columns[0].HeaderText = ds.Tables[i].Rows[0]["StatGroupName"].ToString();
					dgd.Columns[1].HeaderText = "频数";
					dgd.Columns[2].HeaderText = "百分比";
					dgd.Columns[3].HeaderText = "备注";
					dgd.Columns[4].HeaderText = "图示";
				
					dgd.DataSource = dt;
					dgd.DataBind();	

					//柱形图
					if(dgd!=null && dgd.Items.Count >0)
					{
						// 1.获取数据
						try
						{
							// Totals are always read from the first table's first row, so every
							// group shows the same customer total and sample count.
							string sTotalCount = ds.Tables[0].Rows[0]["TotalCount"].ToString();
							string sSwatchNumber = ds.Tables[0].Rows[0]["swatchNumber"].ToString();
							// DataAnaly is what adds the grid to lbldgd, so if anything here
							// throws, the error is logged and that grid is not shown.
							DataAnaly(dgd,i,ds.Tables[i].Rows[0]["StatGroupName"].ToString(),sTotalCount,sSwatchNumber);
						}
						catch(Exception ex)
						{
							TraceDebug.nWriteLog(4, "报表(项目客户分析):DB层","项目客户分析（Excel图片）",ex.Message);
						}
					}
				}
			}

		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The grids are rebuilt from the XML before export, which runs DataAnaly again and
			// appends another set of ReportChart elements to the user's file.
			BindData();
			string sTitle = lblTitle.Text+ "  " + lblDetail.Text.Replace("&nbsp;"," ");
			
			// The cast holds because BindData adds only grids to lbldgd; the iframe labels sit
			// inside grid cells.
			int nCount = lbldgd.Controls.Count;
			DataGrid[] dgds = new System.Web.UI.WebControls.DataGrid[nCount];
			for(int i=0;i<nCount;i++)
				dgds[i] = (DataGrid)lbldgd.Controls[i];
			CALDETEC.Web.ExportExcel.exportToExcel(this.Response,this.Server,dgds,sTitle,"","","","");
		}

		//柱形图生成
		private void DataAnaly(DataGrid dgd,int i,string sRptCategories,string sTotalCount,string sSwatchNumber)
		{
			Label lbl = new Label();
			lbl.ID = "lbl" + i.ToString();
			
			string sTempName2 ="";
			// The last grid row is left out of the chart; with five rows TotalItem is 4, the grid
			// height is (4+2)*25 = 150 and the chart height below becomes 100.
			int TotalItem = dgd.Items.Count - 1;
			string sKH = "";
			string sEndName = "";
			string sHeader = TotalItem.ToString();
			string rptSeriesName = TotalItem.ToString();
			string sbValues = "";

			int h = (TotalItem + 2) * 25;
			dgd.Height = h;
			
			int j = 0;
			for(j=0;j<TotalItem;j++)
			{
				sKH =dgd.Items[j].Cells[2].Text;
				sEndName = dgd.Items[j].Cells[0].Text;
				sHeader = sHeader + "," + sKH ;
				rptSeriesName = rptSeriesName +","+ sEndName  ;
				// Series names start with the item count and join the StatName cells, e.g.
				// "2,A,B"; values pair a 1 with each Rate cell, e.g. "1,40;1,60;".
				sbValues = sbValues + "1," + sKH +";";
			}

			// h is at least 50, so a single-row grid keeps 50 while larger grids lose 50 for the
			// chart.
			if(h > 50)
			{
				h= h-50;
			}

			// The XmlReportID in this URL matches the attribute set on this grid's ReportChart
			// element below.
			lbl.Text = "<IFRAME language='C#' id='CustomerAnalysableFrame" + i.ToString()+ "' style='BACKGROUND-COLOR: transparent'  marginWidth='0' marginHeight='0'" 
				+ " src='../SalesReport/ReportChartChildrenFrame.aspx?FromXml=True&XmlReportID=" + i.ToString() + "' frameBorder='0' width='100%'"
				+ " scrolling='no' height='100%' runat='server'></IFRAME>";

			//合并单元格
			for(j=0;j<dgd.Items.Count;j++)
			{
				// The first row's remark and chart cells span all rows and hold the text and
				// iframe; the same cells in later rows are hidden so the columns stay aligned.
				if(j == 0)
				{
					dgd.Items[j].Cells[3].RowSpan = dgd.Items.Count;
					dgd.Items[j].Cells[4].RowSpan = dgd.Items.Count;
					dgd.Items[j].Cells[4].Controls.Add(lbl);
					
				}
				else
				{
					dgd.Items[j].Cells[3].Visible=false;
					dgd.Items[j].Cells[4].Visible=false;
				}
			}
			try
			{
				// The feedback rate is TotalCount / swatchNumber * 100 to two decimals, e.g. 30
				// and 120 give 25.00; a zero or unparseable value throws and is swallowed, leaving
				// the first two lines in place.
				dgd.Items[0].Cells[3].Text = "客户总量："+ sSwatchNumber + "<br>";
				dgd.Items[0].Cells[3].Text += "问卷样本："+ sTotalCount +"<br>";
				dgd.Items[0].Cells[3].Text += "反馈率："+ (decimal.Parse(sTotalCount) / decimal.Parse(sSwatchNumber)*100).ToString("n2") +"<br>";
			}
			catch{}
			
			// The grid is added before the session check, so it still shows when no chart settings
			// can be written.
			lbldgd.Controls.Add(dgd);

			int nUserID = 0;
			try
			{
				nUserID = int.Parse(Session["nUserID"].ToString());
			}
			catch{};
			// A missing or unparseable session user ID stops here without touching the XML file.
			if(nUserID ==0)return;
				

			XmlDocument xdoc = new XmlDocument();
			xdoc.Load(Server.MapPath("../../" + nUserID +".xml"));
			XmlElement ReportChart;
			XmlElement RptWidth,RptHeight,Sharpe,DisplayLable,DisplayValue2Percent,RptSeriesName,RptCategories,RptValues;
			ReportChart = xdoc.CreateElement("ReportChart");
			ReportChart.SetAttribute("XmlReportID" , i.ToString());
			// Each call loads, appends and saves, so every grid's element follows the one from the
			// grid before it; a file without a CustomerAnalyseReport root throws here.
			xdoc.SelectSingleNode("CustomerAnalyseReport").AppendChild(ReportChart);
			//RptWidth
			RptWidth = xdoc.CreateElement("RptWidth");
			RptWidth.InnerText = "350";
			ReportChart.AppendChild(RptWidth);
			//RptHeight
			RptHeight = xdoc.CreateElement("RptHeight");
			RptHeight.InnerText = h.ToString();
			ReportChart.AppendChild(RptHeight);
			//Sharpe
			Sharpe = xdoc.CreateElement("Sharpe");
			Sharpe.InnerText = "1";
			ReportChart.AppendChild(Sharpe);
			//DisplayLable
			DisplayLable = xdoc.CreateElement("DisplayLable");
			DisplayLable.InnerText = "1";
			ReportChart.AppendChild(DisplayLable);
			//DisplayValue2Percent
			DisplayValue2Percent = xdoc.CreateElement("DisplayValue2Percent");
			DisplayValue2Percent.InnerText = "0";
			ReportChart.AppendChild(DisplayValue2Percent);
			//RptSeriesName
			RptSeriesName = xdoc.CreateElement("RptSeriesName");
			RptSeriesName.InnerText = rptSeriesName;
			ReportChart.AppendChild(RptSeriesName);
			//RptCategories
			RptCategories = xdoc.CreateElement("RptCategories");
			RptCategories.InnerText = "1," + sRptCategories;
			ReportChart.AppendChild(RptCategories);
			//RptValues
			RptValues = xdoc.CreateElement("RptValues");
			RptValues.InnerText = sbValues;
			ReportChart.AppendChild(RptValues);
			xdoc.Save(Server.MapPath("../../" + nUserID  +".xml"));
		}
	}
}
