/*
 * Builds a group sales report for one date range. On the first request, GetParameter copies the
 * query values into hidden text boxes, falling back to defaults where a value is missing. LoadData
 * then calls GetDateChange, which widens the start date to the day, week, month, quarter,
 * half-year or year that contains it and writes the new bounds back into those boxes. LoadData has
 * ReportMng produce the sales XML and BindData reads the per-user XML file into a table with a
 * totals row. BindTitle builds the two-row merged header, and the Excel button exports both grids
 * under the title.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	public class ReportGroupSale_Data : PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.DataGrid dgdReportTitle;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtType;
		protected System.Web.UI.WebControls.TextBox txtHistoryUrl;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		#region  Web Form 设计器生成的代码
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

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request. The Excel export postback uses the grids and labels
			// as they come back from that postback and does not rebuild them.
			if (!IsPostBack)
			{		
				// The order matters: LoadData parses txtStartDate and txtEndDate, so GetParameter
				// must fill them first.
				GetParameter();
				LoadData();	
				BindTitle();
			}
			
		}

		/// <summary>
		/// Every value lands in a text box, which serves as shared state for GetDateChange and
		/// LoadData.
		/// </summary>
		private void GetParameter()
		{
			//时间参数
			string sStartDate=System.DateTime.Now.ToShortDateString();
			// When dtStartDate or dtEndDate is missing, today's short date is used, so a bare
			// request reports on the current day.
			if (Request.Params["dtStartDate"]!=null)
				sStartDate=Request.Params["dtStartDate"].ToString();
			txtStartDate.Text=sStartDate;

			string sEndDate=System.DateTime.Now.ToShortDateString();
			if (Request.Params["dtEndDate"]!=null)
				sEndDate=Request.Params["dtEndDate"].ToString();
			txtEndDate.Text=sEndDate;

			//项目参数
			string sProjectID="-1";
			// A missing company or the value "0" becomes "-1", and that is the value passed on to
			// ReportMng.
			if (Request.Params["sCompanyID"]!=null && Request.Params["sCompanyID"].ToString()!= "0")
				sProjectID=Request.Params["sCompanyID"].ToString() ;
			txtProjectID.Text=sProjectID;	

			//统计口径参数
			string sType="1";
			// A missing report type or the value "0" falls back to "1", the daily report.
			if (Request.Params["sType"]!=null && Request.Params["sType"].ToString()!= "0")
				sType=Request.Params["sType"].ToString() ;
			txtType.Text=sType;	

		}

		private void GetDateChange()
		{
			// DateTime.Parse throws a FormatException when the text is not a date.
			DateTime dtStart=System.DateTime.Parse(txtStartDate.Text);//开始时间
			DateTime dtEnd=System.DateTime.Parse(txtEndDate.Text);
			string sType=txtType.Text.Trim();

			//显示统计口径
			if(Request.Params["sName"]!=null)
				lblDetail.Text="项目名称："+HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
			
			// The incoming end date is discarded, and every range is derived from the start date
			// alone.
			dtEnd=dtStart;//结束时间
			int iStartYear=dtStart.Year;
			int iStartMonth=dtStart.Month;
			string sDateDetail="";
			// When the type matches none of the cases, the title and date detail are left unset
			// and txtEndDate keeps the end date from the request.
			switch(sType)
			{
				//日报表
				case "1": 					

					lblTitle.Text="集团公司日报表";
					lblDetail.Text+="&nbsp;&nbsp;统计日期： "+dtStart.ToShortDateString();
					
					txtEndDate.Text=dtEnd.ToShortDateString();
					break;
				//周报表
				case "2": 

					lblTitle.Text="集团公司周报表";

					// The loop steps back one day at a time and stops within six steps. For
					// example, a Wednesday start goes back two days to the Monday.
					while(true)
					{
						if(dtStart.DayOfWeek==DayOfWeek.Monday)
						{
							//周一
							txtStartDate.Text=dtStart.ToShortDateString();
							break;
						}
						else
						{
							dtStart=dtStart.AddDays(-1);
						}
					}

					// Monday plus six days gives the Sunday that closes the week.
					dtEnd=dtStart.AddDays(6);
					txtEndDate.Text=dtEnd.ToShortDateString();

					lblDetail.Text+="&nbsp;&nbsp;统计日期： "+txtStartDate.Text+ " 至 "+txtEndDate.Text ;
					break;

				//月报表
				case "3": 
					lblTitle.Text="集团公司月报表";

					// The start moves to day 1 of its month, and the end is one month later minus
					// one day. A month-2 start in a leap year therefore ends on day 29.
					txtStartDate.Text  =iStartYear+"-"+iStartMonth+"-1";
					txtEndDate.Text=System.DateTime.Parse(txtStartDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
					sDateDetail=iStartYear+"年"+iStartMonth+"月";
					lblDetail.Text+="&nbsp;&nbsp;统计日期： "+sDateDetail+ "（"+txtStartDate.Text+ " 至 "+txtEndDate.Text +"）" ;

					break;

				//季度报表
				case "4": 		

					lblTitle.Text="集团公司季报表";

					// Each month maps to the first month of its quarter. For example, month 8
					// becomes 7, and the end becomes three months later minus one day, which is
					// the last day of month 9.
					switch(iStartMonth)
					{
						case 1:
						case 2:
						case 3:
							iStartMonth=1;
							sDateDetail=iStartYear+"年第一季度";
							break;
						case 4:
						case 5:
						case 6:
							iStartMonth=4;
							sDateDetail=iStartYear+"年第二季度";
							
							break;
						case 7:
						case 8:
						case 9:
							iStartMonth=7;
							sDateDetail=iStartYear+"年第三季度";
							break;
						case 10:
						case 11:
						case 12:
							iStartMonth=10;
							sDateDetail=iStartYear+"年第四季度";

							break;
					}

					txtStartDate.Text  =iStartYear+"-"+iStartMonth+"-1";

					txtEndDate.Text=System.DateTime.Parse(txtStartDate.Text).AddMonths(3).AddDays(-1).ToShortDateString();

					lblDetail.Text+="&nbsp;&nbsp;统计日期： "+sDateDetail+ "（"+txtStartDate.Text+ " 至 "+txtEndDate.Text +"）" ;
					break;

				//半年报表
				case "5": 

					lblTitle.Text="集团公司半年报表";
					// Months 1 to 6 start the half-year in month 1, and later months start it in
					// month 7. The end is six months on, minus one day.
					if(iStartMonth<=6)
					{
						iStartMonth=1;
						sDateDetail=iStartYear+"年—上半年";
					}
					else
					{
						iStartMonth=7;
						sDateDetail=iStartYear+"年—下半年";
					}

					txtStartDate.Text  =iStartYear+"-"+iStartMonth+"-1";

					txtEndDate.Text=System.DateTime.Parse(txtStartDate.Text).AddMonths(6).AddDays(-1).ToShortDateString();

					lblDetail.Text+="&nbsp;&nbsp;统计日期： "+sDateDetail+ "（"+txtStartDate.Text+ " 至 "+txtEndDate.Text +"）" ;
					break;

				//年度报表
				case "6": 					
					lblTitle.Text="集团公司年报表";

					sDateDetail=iStartYear+"年";
					// The year runs from 1-1 to the day before 1-1 of the next year.
					txtStartDate.Text  =iStartYear+"-1-1";
					txtEndDate.Text=System.DateTime.Parse(txtStartDate.Text).AddYears(1).AddDays(-1).ToShortDateString();

					lblDetail.Text+="&nbsp;&nbsp;统计日期： "+sDateDetail+ "（"+txtStartDate.Text+ " 至 "+txtEndDate.Text +"）" ;

					break;

			}
		}

		//添加表头的統計類型和統計時間
		private void LoadData()
		{			
			// GetDateChange rewrites the text boxes, so they must be parsed only after this call.
			GetDateChange();

			DateTime dtStartDate=System.DateTime.Parse(txtStartDate.Text);//开始时间
			DateTime dtEndDate=System.DateTime.Parse(txtEndDate.Text);//结束时间
			string sStatPoint="5";

			// If the session has no nUserID, ToString throws. The same ID names the XML file that
			// ShowFilterDataFromXml later loads.
			int nUserID = int.Parse(Session["nUserID"].ToString());
			// ShowFilterDataFromXml reads the user's XML file from the folder this path maps, so
			// this write call must come before BindData.
			string sPath=Server.MapPath("../../");

			//获取数据源
            new CALDETEC.BusinessRules.ReportMng().WriteGroupSaleToXml(dtStartDate, dtEndDate, this.txtProjectID.Text, nUserID, sPath, sStatPoint);

			//显示统计口径
			if(Request.Params["sName"]!=null)
				lblDetail.Text="项目名称："+HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
			// When sName is given, the label is rebuilt from the project name, which replaces the
			// detail text that GetDateChange wrote.
			lblDetail.Text+="&nbsp;&nbsp;统计日期：从"+dtStartDate.ToShortDateString()+"至"+dtEndDate.ToShortDateString() ;

			// ShowFilterDataFromXml ignores both filter arguments, so every row is shown.
			BindData("","");		
		}

		//動態生成標題
		private void BindTitle()
		{			
			// Twelve string columns named "0" to "11" hold the two header rows, and each cell
			// index below refers to one of them.
			DataTable dt=new DataTable();
			for(int i=0;i<12;i++)
			{
				dt.Columns.Add(i.ToString());
			}
			//一級
			DataRow dr=dt.NewRow();
			dr[0]="项目名称";
			dr[1]="销售比例";
			dr[2]="年净销售情况";
			dr[3]="";
			dr[4]="";
			dr[5]="";
			dr[6]="项目累计净销售情况";
			dr[7]="";
			dr[8]="";
			dr[9]="";
			dr[10]="库存";
			dr[11]="";

			dt.Rows.Add(dr);

			dr=dt.NewRow();
			dr[0]="";
			dr[1]="";
			dr[2]="销售套数";
			dr[3]="销售面积";
			dr[4]="销售金额";
			dr[5]="回款";
			dr[6]="累计销售套数";
			dr[7]="累计销售面积";
			dr[8]="累计销售金额";
			dr[9]="累计回款";
			dr[10]="库存套数";
			dr[11]="面积";
			dt.Rows.Add(dr);

			this.dgdReportTitle.DataSource=dt;
			this.dgdReportTitle.DataBind();

			//融合第一行
			this.dgdReportTitle.Items[0].Cells[2].Style["width"] = "400";
			this.dgdReportTitle.Items[0].Cells[6].Style["width"] = "400";
			this.dgdReportTitle.Items[0].Cells[10].Style["width"] = "200";

			// The name and ratio cells span both rows, and the cells beneath them are hidden so
			// the merged cell is not drawn twice.
			this.dgdReportTitle.Items[0].Cells[0].RowSpan =2 ;
			this.dgdReportTitle.Items[1].Cells[0].Visible=false;

			this.dgdReportTitle.Items[0].Cells[1].RowSpan =2 ;
			this.dgdReportTitle.Items[1].Cells[1].Visible=false;

			// Each group heading spans its sub-columns, and the cells it covers are hidden. That
			// gives 4 for the year sales, 4 for the cumulative sales and 2 for the stock.
			this.dgdReportTitle.Items[0].Cells[2].ColumnSpan =4 ;
			this.dgdReportTitle.Items[0].Cells[3].Visible=false;
			this.dgdReportTitle.Items[0].Cells[4].Visible=false;
			this.dgdReportTitle.Items[0].Cells[5].Visible=false;

			this.dgdReportTitle.Items[0].Cells[6].ColumnSpan =4 ;
			this.dgdReportTitle.Items[0].Cells[7].Visible=false;
			this.dgdReportTitle.Items[0].Cells[8].Visible=false;
			this.dgdReportTitle.Items[0].Cells[9].Visible=false;

			this.dgdReportTitle.Items[0].Cells[10].ColumnSpan =2;
			this.dgdReportTitle.Items[0].Cells[11].Visible=false;
		}

		/// <summary>
		/// Loads the XML file named after the session user, records the history URL through
		/// RPTPublicMethod, and turns each ReportData node into a table row.
		/// </summary>
		private DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText)
		{			
			int nUserID = int.Parse(Session["nUserID"].ToString());
			XmlDocument xmlDoc= new XmlDocument();
			// A null resolver stops the load from fetching any external DTDs or entities that the
			// file refers to.
			xmlDoc.XmlResolver=null;
			string sFileName=Server.MapPath("../../"+nUserID.ToString()+".xml");
			xmlDoc.Load(sFileName);

			string sHistoryUrl="";
			string sHref="";
			if(Request.Params["sHistoryUrl"]!=null)
				sHistoryUrl=Request.Params["sHistoryUrl"].ToString();

			//记录URl用于返回
			(new RPTPublicMethod()).ShowHistoryback(xmlDoc,null,sHistoryUrl,sFileName);	

			DataTable dt=new DataTable();
			string sFilter="";
			string sXPath = "";
			
			// sFilter is empty, so the XPath selects every ReportData element under the
			// GroupSaleReport root.
			sXPath="GroupSaleReport/ReportData"+sFilter;
			XmlNodeList xmlnode =xmlDoc.SelectNodes(sXPath);

			// With no data nodes, the table is returned with no columns and no rows, and
			// AddTotalRow leaves it unchanged.
			if(xmlnode.Count==0)
				return dt;

			// Column names come from the child elements of the first node only. Later rows fill
			// cells by position, so a node with more children than the first one throws.
			XmlNode xmlsubnode=xmlnode.Item(0);
			for(int i=0;i<xmlsubnode.ChildNodes.Count;i++)
			{
				XmlNode v=xmlsubnode.ChildNodes[i];

				dt.Columns.Add(v.Name);
			}

			foreach(XmlNode dataNode in xmlnode)
			{
				DataRow dr=dt.NewRow();
				for(int i=0;i<dataNode.ChildNodes.Count;i++)
				{
					XmlNode v=dataNode.ChildNodes[i];

					dr[i]=v.InnerText ;

					//列建立链接
					if(v.Attributes["href"]!=null && v.Attributes["href"].ToString()!="" )
					{
						// The appended sHistoryUrl=true flag goes with the link. The cell is
						// replaced with an anchor whose URL and text are HTML-encoded and which
						// targets the parent frame.
						sHref=v.Attributes["href"].Value+"&sHistoryUrl=true";
						dr[v.Name]="<a href='"+HttpUtility.HtmlAttributeEncode(sHref)+"' target=_parent>"+HttpUtility.HtmlEncode(v.InnerText) +"</a>";
					}

				}
				dt.Rows.Add(dr);
				dt.AcceptChanges();
			}			
			return dt;	
		}

		private void BindData(string sFilterName,string sFilterText)
		{
			DataTable dt=ShowFilterDataFromXml(sFilterName,sFilterText);

			// The totals row is appended before binding, so it appears as the last grid row.
			if(dt != null)
			{
				//dataGrid显示源数据
				dt = AddTotalRow(dt);//增加汇总行

				this.dgdReport.DataSource=dt;	
				this.dgdReport.DataBind();						
			}
		}	

		/// <summary>
		/// 将数据强制转换为 Decimal 类型的值，如果转换失败则取 0 值
		/// </summary>
		/// <param name="sValue"></param>
		/// <returns></returns>
		private decimal GetDecimalValue(string sValue)
		{
			// Any string that CheckData rejects counts as 0. For example, an empty cell adds
			// nothing to a total and does not throw.
			decimal value = new decimal(0);
			if (new CheckData().IfStrToDecimal(sValue))
			{
				value = decimal.Parse(sValue);
			}
			return value;
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The &nbsp; entities that separate the label parts are turned into spaces so that the
			// exported title is plain text.
			string sTitle=lblTitle.Text +"  "+lblDetail.Text.Replace("&nbsp;"," ");
			DataGrid [] dgdReports = new DataGrid[2];
			dgdReports[0]=dgdReportTitle;
			dgdReports[1]=dgdReport;

			// The header grid goes first so that the two-row heading sits above the data in the
			// sheet.
			ExportExcel.exportToExcel(Response,Server,dgdReports,sTitle,"","","", "");
		}

		private DataTable  AddTotalRow(DataTable table)
		{
			// An empty table gets no totals row.
			if(table.Rows.Count>0)
			{
				DataRow dr;
				int i=0;
				//综合指标
				decimal decRate =0;
				decimal decSaleCount =0;
				decimal decSaleArea=0;
				decimal decSaleAmount=0;
				decimal decBackMoney=0;
				decimal decTotalSaleCount =0;
				decimal decTotalSaleArea=0;
				decimal decTotalSaleAmount=0;
				decimal decTotalBackMoney =0;

				decimal decStorageCount =0;
				decimal decStorageArea=0;
				//始初化汇总行
				DataRow newTotRow = table.NewRow();
				// The table must have the ProjectName, Rate, SaleCount and other named columns,
				// because the DataRow indexer throws ArgumentException for a column that is not
				// there.
				newTotRow["ProjectName"]="合计：";

				//合计
				for(i=0; i < table.Rows.Count; i++)
				{
					dr = table.Rows[i];
					//手动指定用于汇总的字段 
					//综合指标
					decRate +=	GetDecimalValue(dr["Rate"].ToString());
					// Every column is summed, the Rate column included. For example, rows with 0.3
					// and 0.7 give a Rate total of 1.
					decSaleCount +=	GetDecimalValue(dr["SaleCount"].ToString());
					decSaleArea+=	GetDecimalValue(dr["SaleArea"].ToString());
					decSaleAmount +=	GetDecimalValue(dr["SaleAmount"].ToString());
					decBackMoney+=	GetDecimalValue(dr["BackMoney"].ToString());
					decTotalSaleCount+=	GetDecimalValue(dr["TotalSaleCount"].ToString());
					decTotalSaleArea +=	GetDecimalValue(dr["TotalSaleArea"].ToString());
					decTotalSaleAmount+=	GetDecimalValue(dr["TotalSaleAmount"].ToString());
					decTotalBackMoney+=	GetDecimalValue(dr["TotalBackMoney"].ToString());

					decStorageCount+=	GetDecimalValue(dr["StorageCount"].ToString());
					decStorageArea +=	GetDecimalValue(dr["StorageArea"].ToString());
				}
				// The columns hold strings, so each sum is stored as its decimal text.
				newTotRow["Rate"] =decRate.ToString();
				newTotRow["SaleCount"] =decSaleCount.ToString();
				newTotRow["SaleArea"]=decSaleArea.ToString();
				newTotRow["SaleAmount"]=decSaleAmount.ToString();;
				newTotRow["BackMoney"]=decBackMoney.ToString();
				newTotRow["TotalSaleCount"]=decTotalSaleCount.ToString();
				newTotRow["TotalSaleArea"]=decTotalSaleArea.ToString();
				newTotRow["TotalSaleAmount"]=decTotalSaleAmount.ToString();
				newTotRow["TotalBackMoney"]=decTotalBackMoney.ToString();

				newTotRow["StorageCount"]=decStorageCount.ToString();
				newTotRow["StorageArea"]=decStorageArea.ToString();


				//加合计行
				table.Rows.Add(newTotRow);
				// The totals row is added after the loop, so it never feeds into its own sums.
				table.AcceptChanges();					
			}
			 
			return table;				
		}


	}
}
