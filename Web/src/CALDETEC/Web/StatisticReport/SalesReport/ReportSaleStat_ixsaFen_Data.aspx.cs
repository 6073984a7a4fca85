/*
 * Builds a sales statistics report page. On the first request it copies a date range and project,
 * region, period and building filters from the request into text boxes, then passes them to
 * ReportDB.GetSaleStat_ixsaFen and binds the returned tables to data grids. Each figures table
 * (last month, this month, cancellations, cumulative, stock) is pivoted by a Change method: every
 * source column becomes a display row with a Chinese label in Name. Each data grid is paired with
 * a one-row title grid. Project details are reshaped into label/value pairs, and an image button
 * exports the grids to Excel.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport 
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Web;
	using CALDETEC.Web.SessionState;
	using CALDETEC.DataAccess;
	using CALDETEC.Web.Toolkit;
	using Microsoft.Web.UI.WebControls;
	
	/// <summary>
	/// 页名: 项目销售情况统计表 (業績報表.2 - 銷售統計.1)
	/// 日期: 2007-11-19
	/// </summary>
	public class ReportSaleStat_ixsaFen_Data : PageBase
	{	
		#region 控件申明
		/// <summary>
		/// Read only by the export handler, which joins their text into the spreadsheet header.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblDetail;
		/// <summary>
		/// The filter text boxes are written by GetParameter and read back by LoadData, so LoadData
		/// depends on GetParameter having run first.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPeriodID;

		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtRegionID;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		/// <summary>
		/// Each data grid below is paired with a Title grid, bound to a one-column table holding a
		/// single heading row.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdLastSaleTitle;
		protected System.Web.UI.WebControls.DataGrid dgdLastSale;
		protected System.Web.UI.WebControls.DataGrid dgdSaleTitle;
		protected System.Web.UI.WebControls.DataGrid dgdTotalSaleTitle;
		protected System.Web.UI.WebControls.DataGrid dgdStorageTitle;
		protected System.Web.UI.WebControls.DataGrid dgdSale;
		protected System.Web.UI.WebControls.DataGrid dgdTotalSale;
		protected System.Web.UI.WebControls.DataGrid dgdStorage;
		protected System.Web.UI.WebControls.DataGrid dgdCancelSaleTitle;
		protected System.Web.UI.WebControls.DataGrid dgdCancelSale;
		protected System.Web.UI.WebControls.TextBox txtBuildingID;
		protected System.Web.UI.WebControls.TextBox txtProjectID;

		#endregion
		
		#region  Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load and click handlers are
			// attached before the rest of the page lifecycle runs.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{ 
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.dgdTotalSaleTitle.SelectedIndexChanged += new System.EventHandler(this.dgdTotalSale_SelectedIndexChanged);
			this.dgdStorageTitle.SelectedIndexChanged += new System.EventHandler(this.dgdStorage_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region Web 窗体事件处理程序	
		/// <summary>
		/// 页面载入
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request queries and binds. A postback such as the export click skips
			// both, so the report query is not run again then.
			if (!IsPostBack)
			{
				//取查询参数
				GetParameter();
				//加载报表数据
				LoadData();
			}
		}
		#endregion
	
		#region 业务逻辑处理方法
		/// <summary>
		/// 取查询参数
		/// </summary>
		private void GetParameter()
		{
			// A missing date defaults to today's short date string in the server culture. LoadData
			// later feeds this text to DateTime.Parse, so a request date the culture cannot parse
			// makes that call throw.
			string sStartDate = DateTime.Now.ToShortDateString();
			if(Request.Params["dtStartDate"] != null)
				sStartDate = Request.Params["dtStartDate"].ToString();
			txtStartDate.Text = sStartDate;

			string sEndDate = DateTime.Now.ToShortDateString();
			if(Request.Params["dtEndDate"] != null)
				sEndDate = Request.Params["dtEndDate"].ToString();
			txtEndDate.Text = sEndDate;

			// An absent ID and the value "0" both become "-1", so ReportDB receives them the same
			// way. Any other text, such as 15, passes through unchanged.
			string sProjectID = "-1";
			if(Request.Params["nProjectID"] != null && Request.Params["nProjectID"].ToString()!="0")
				sProjectID = Request.Params["nProjectID"].ToString();
			txtProjectID.Text = sProjectID;

			string sRegionID = "-1";
			if(Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString()!="0")
				sRegionID = Request.Params["nRegionID"].ToString();
			txtRegionID.Text = sRegionID;

			string sPeriodID = "-1";
			if(Request.Params["nPeriodID"] != null && Request.Params["nPeriodID"].ToString()!="0")
				sPeriodID = Request.Params["nPeriodID"].ToString();
			txtPeriodID.Text = sPeriodID;

			string sBuildingID = "-1";			
			if(Request.Params["nBuildingID"] != null && Request.Params["nBuildingID"].ToString()!="0")
				sBuildingID = Request.Params["nBuildingID"].ToString();
			txtBuildingID.Text = sBuildingID;
		}


		/// <summary>
		/// 加载报表数据
		/// </summary>
		private void LoadData()
		{			
			DateTime dStartDate = DateTime.Parse(txtStartDate.Text);
			DateTime dEndDate = DateTime.Parse(txtEndDate.Text);
			// If the session has no nUserID entry, ToString on the null value throws before any
			// grid is bound.
			int nUserID = int.Parse(Session["nUserID"].ToString());
			string rootPath = Server.MapPath("../../");
			ReportDB oReportDB = new ReportDB();

			// The returned DataSet is read by table name below. A name it lacks yields null, which
			// each Change method turns into an empty table.
			DataSet dstData = oReportDB.GetSaleStat_ixsaFen(dStartDate, dEndDate, txtProjectID.Text, 
												txtRegionID.Text,txtPeriodID.Text,txtBuildingID.Text);
		
			
			//生成标题数据维
			DataTable dtbTitle = new DataTable();
			// One title table is reused for every heading. Each section clears it, adds one new
			// row and binds at once, so each title grid gets its own text before the next clear.
			dtbTitle.Columns.Add("Title");
			
			//生成上月销售数据并显示
			DataRow rowTitle = dtbTitle.NewRow();
			DataTable tableLastSale = dstData.Tables["LastSale"];
			tableLastSale = ChangeTable(tableLastSale);
			dgdLastSale.DataSource =  tableLastSale;
			dgdLastSale.DataBind();

			rowTitle[0] = "上月累计实现销售";			
			dtbTitle.Rows.Add(rowTitle);
			dgdLastSaleTitle.DataSource = dtbTitle;
			dgdLastSaleTitle.DataBind();

			//生成销售情况数据并显示
			DataTable tableSale= dstData.Tables["Sale"];
			tableSale = ChangeTable(tableSale);
			dgdSale.DataSource =  tableSale;
			dgdSale.DataBind();

			dtbTitle.Rows.Clear();
			rowTitle = dtbTitle.NewRow();
			rowTitle[0] = "本月销售情况";			
			dtbTitle.Rows.Add(rowTitle);
			dgdSaleTitle.DataSource = dtbTitle;
			dgdSaleTitle.DataBind();

			//生成退约情况数据并显示
			DataTable tableCancelSale= dstData.Tables["CancelSale"];
			// Cancellations and stock use their own converters because their source column names
			// and labels differ from the sales tables.
			tableCancelSale = ChangeCancelSaleTable(tableCancelSale);
			dgdCancelSale.DataSource =  tableCancelSale;
			dgdCancelSale.DataBind();

			dtbTitle.Rows.Clear();
			rowTitle = dtbTitle.NewRow();
			rowTitle[0] = "本月退约：";			
			dtbTitle.Rows.Add(rowTitle);
			dgdCancelSaleTitle.DataSource = dtbTitle;
			dgdCancelSaleTitle.DataBind();
			
			//生成累计销售情况数据并显示
			DataTable tableTotalSale = dstData.Tables["TotalSale"];
			tableTotalSale = ChangeTable(tableTotalSale);
			dgdTotalSale.DataSource =  tableTotalSale;
			dgdTotalSale.DataBind();

			dtbTitle.Rows.Clear();
			rowTitle = dtbTitle.NewRow();
			rowTitle[0] = "截止到本月底累计实现销售：";			
			dtbTitle.Rows.Add(rowTitle);
			dgdTotalSaleTitle.DataSource = dtbTitle;
			dgdTotalSaleTitle.DataBind();
			
			//生成存量情况数据并显示
			DataTable tableStorage = dstData.Tables["Storage"];
			tableStorage = ChangeStorageTable(tableStorage);
			dgdStorage.DataSource =  tableStorage;
			dgdStorage.DataBind();

			dtbTitle.Rows.Clear();
			rowTitle = dtbTitle.NewRow();
			rowTitle[0] = "存量情况：";			
			dtbTitle.Rows.Add(rowTitle);
			dgdStorageTitle.DataSource = dtbTitle;
			dgdStorageTitle.DataBind();
		
			//生成项目详细信息数据并显示
			DataTable tableDetail = dstData.Tables["Detail"];
			// Detail data is reshaped into two name/value pairs per row rather than pivoted.
			tableDetail = ChangeDetailTable(tableDetail);
			dgdReport.DataSource =  tableDetail;
			dgdReport.DataBind();
		}

		/// <summary>
		/// 转换数据表
		/// </summary>
		/// <param name="table"></param>
		private DataTable ChangeTable(DataTable table)
		{
			// Pivots the table: each source column becomes one output row, and source row i fills
			// output column i. Rows are therefore taken by position as Resident, Business, Parking
			// and Total, and the fifth column, Name, holds the label.
			DataTable newTable = new DataTable();
			if(table !=null)
			{
				int nColumn = table.Columns.Count;
				int nRow = table.Rows.Count;	
				newTable.Columns.Add("Resident");
				newTable.Columns.Add("Business");
				newTable.Columns.Add("Parking");
				newTable.Columns.Add("Total");
				newTable.Columns.Add("Name");

				for(int k=0;k<nColumn;k++)
				{
					DataRow rowValue = newTable.NewRow();
					decimal vaule = 0;

					for(int i = 0; i < nRow; i++)
					{
						try
						{
							// Negative numbers clamp to 0. SaleNum is formatted with N0 and other
							// columns with N, so under a two-decimal, comma-grouping culture
							// 1234.5 shows as 1,234.50, -3 shows as 0.00, and a SaleNum of 12
							// shows as 12.
							vaule = decimal.Parse(table.Rows[i][k].ToString());
							if(vaule<0)
								vaule = 0;

							if(table.Columns[k].ColumnName == "SaleNum")
								rowValue[i] = vaule.ToString("N0");
							else								
								rowValue[i] = vaule.ToString("N");
						}
						catch
						{
							// A value that fails decimal.Parse, such as DBNull (which turns into
							// an empty string), is shown as its raw text.
							rowValue[i] = table.Rows[i][k].ToString();
						}					
						//合计列的均价,收现比例,销售率显示为"- -"
						try
						{
							// The match is on the output column's name, so only i = 3 is replaced.
							// The empty catch keeps a failing lookup from aborting the row.
							if(table.Columns[k].ColumnName == "AveragePrice" || 
								table.Columns[k].ColumnName == "Rate" || 
								table.Columns[k].ColumnName == "SaleRate") 
								if(newTable.Columns[i].ColumnName == "Total")
									rowValue[i] = "- -";
						}
						catch
						{
						}
					}
					// A column with no case here keeps a null Name, but its row is still added.
					switch(table.Columns[k].ColumnName)
					{
						case "SaleNum":
							rowValue["Name"] = "签约套数";
							break;
						case "SaleArea":
							rowValue["Name"] = "签约面积(平方米)";
							break;
						case "SaleAmount":
							rowValue["Name"] = "签约金额(元)";
							break;
						case "AveragePrice":
							rowValue["Name"] = "销售均价(元/平方米)";
							break;
						case "BackMoney":
							rowValue["Name"] = "回款金额(元)";
							break;
						case "SaleRate":
							rowValue["Name"] = "销售率";
							break;
						case "Rate":
							rowValue["Name"] = "收现比例(%)";
							break;
					}
					newTable.Rows.Add(rowValue);
				}
				// With a null source the method skips this block and returns a table with no
				// columns.
				newTable.AcceptChanges();
			}
			return newTable;
		}

		/// <summary>
		/// 转换存量数据表
		/// </summary>
		/// <param name="table"></param>
		private DataTable ChangeStorageTable(DataTable table)
		{
			// Same pivot as ChangeTable, but StorageNum is the whole-number column, only
			// StorageNum and StorageArea get labels, and no Total cell is replaced with "- -".
			DataTable newTable = new DataTable();
			if(table !=null)
			{
				int nColumn = table.Columns.Count;
				int nRow = table.Rows.Count;
				newTable.Columns.Add("Resident");
				newTable.Columns.Add("Business");
				newTable.Columns.Add("Parking");
				newTable.Columns.Add("Total");
				newTable.Columns.Add("Name");

				for(int k=0;k<nColumn;k++)
				{
					decimal vaule = 0;
					DataRow rowValue = newTable.NewRow();
					for(int i = 0; i < nRow; i++)
					{
						try
						{
							vaule = decimal.Parse(table.Rows[i][k].ToString());
							if(vaule<0)
								vaule = 0;

							if(table.Columns[k].ColumnName == "StorageNum")
								rowValue[i] = vaule.ToString("N0");
							else
								rowValue[i] = vaule.ToString("N");
						}
						catch
						{
							rowValue[i] = table.Rows[i][k].ToString();
						}
					}
					switch(table.Columns[k].ColumnName)
					{
						case "StorageNum":
							rowValue["Name"] = "库存套数";
							break;
						case "StorageArea":
							rowValue["Name"] = "库存面积(平方米)";
							break;
					}
					newTable.Rows.Add(rowValue);
				}
				newTable.AcceptChanges();
			}
			return newTable;
		}


		/// <summary>
		/// 转换退约数据表
		/// </summary>
		/// <param name="table"></param>
		private DataTable ChangeCancelSaleTable(DataTable table)
		{
			// Same pivot for cancellations. CancelSaleNum is formatted as a whole number, and only
			// the four Cancel columns get labels.
			DataTable newTable = new DataTable();
			if(table !=null)
			{
				int nColumn = table.Columns.Count;
				int nRow = table.Rows.Count;	
				newTable.Columns.Add("Resident");
				newTable.Columns.Add("Business");
				newTable.Columns.Add("Parking");
				newTable.Columns.Add("Total");
				newTable.Columns.Add("Name");
				
				for(int k=0;k<nColumn;k++)
				{
					decimal vaule = 0;
					DataRow rowValue = newTable.NewRow();
					for(int i = 0; i < nRow; i++)
					{
						try
						{
							vaule = decimal.Parse(table.Rows[i][k].ToString());
							if(vaule<0)
								vaule = 0;
							
							if(table.Columns[k].ColumnName == "CancelSaleNum")
								rowValue[i] = vaule.ToString("N0");
							else
								rowValue[i] = vaule.ToString("N");
						}
						catch
						{
							rowValue[i] = table.Rows[i][k].ToString();
						}
					}
				
					switch(table.Columns[k].ColumnName)
					{
						case "CancelSaleNum":
							rowValue["Name"] = "套数";
							break;
						case "CancelSaleArea":
							rowValue["Name"] = "签约面积(平方米)";
							break;
						case "CancelSaleAmount":
							rowValue["Name"] = "签约金额(元)";
							break;
						case "CancelBackMoney":
							rowValue["Name"] = "退款额(元)";
							break;					
					}
					newTable.Rows.Add(rowValue);
				}
				newTable.AcceptChanges();
			}
			return newTable;
		}

		private DataTable ChangeDetailTable(DataTable table)
		{
			// Reads only the first source row. Each output row carries one label/value pair on the
			// left and another on the right.
			DataTable newTable = new DataTable();

			if(table !=null)
			{
				newTable.Columns.Add("DetailName");
				newTable.Columns.Add("DetailValue");
				newTable.Columns.Add("DetailName1");
				newTable.Columns.Add("DetailValue1");

				// If the source has no rows or lacks ProjectName, the lookup throws before any row
				// is added. The outer catch then returns a table with columns but no rows.
				try
				{
					DataRow row = newTable.NewRow();
					row["DetailName"] = "名称";
					row["DetailValue"] = table.Rows[0]["ProjectName"].ToString();
					row["DetailName1"] = "取得预/销售许可证时间";
					try
					{
						// Each date or number cell has its own empty catch, so an unparsable value
						// blanks only that cell. Dates use the server's short date format.
						row["DetailValue1"] = DateTime.Parse(table.Rows[0]["GetSaleDate"].ToString()).ToShortDateString();
					}
					catch{}

					newTable.Rows.Add(row);
				
					row = newTable.NewRow();
					row["DetailName"] = "开盘日期";
					try
					{
						row["DetailValue"] = DateTime.Parse(table.Rows[0]["BeginSaleDate"].ToString()).ToShortDateString();
					}
					catch{}
					row["DetailName1"] = "入住时间";
					try
					{
						row["DetailValue1"] = DateTime.Parse(table.Rows[0]["LiveInTime"].ToString()).ToShortDateString();
					}
					catch{}
					newTable.Rows.Add(row);
				
					row = newTable.NewRow();
					row["DetailName"] = "总建筑面";
					try
					{
						// Areas clamp negatives to 0 and use n2, so 15230.456 shows as 15,230.46
						// under a comma-grouping culture.
						decimal vaule = decimal.Parse(table.Rows[0]["TotalArea"].ToString());
						if(vaule<0)
							vaule = 0;
						row["DetailValue"] = vaule.ToString("n2");
					}
					catch{}
					row["DetailName1"] = "总占地面积";
					try
					{
						decimal vaule = decimal.Parse(table.Rows[0]["LandArea"].ToString());
						if(vaule<0)
							vaule = 0;
						row["DetailValue1"] = vaule.ToString("n2");
					}
					catch{}
					newTable.Rows.Add(row);

					row = newTable.NewRow();
					row["DetailName"] = "住宅总面积";
					try
					{
						decimal vaule = decimal.Parse(table.Rows[0]["HouseArea"].ToString());
						if(vaule<0)
							vaule = 0;
						row["DetailValue"] = vaule.ToString("n2");
					}
					catch{}
					row["DetailName1"] = "商用总面积";
					try
					{
						decimal vaule = decimal.Parse(table.Rows[0]["BusinessArea"].ToString());
						if(vaule<0)
							vaule = 0;
						row["DetailValue1"] = vaule.ToString("n2");
					}
					catch{}
					newTable.Rows.Add(row);
				
					row = newTable.NewRow();
					row["DetailName"] = "住宅总套数";
					try
					{
						// Counts go through int.Parse, so text such as "120.0" fails and leaves
						// the cell blank.
						int vaule = int.Parse(table.Rows[0]["HouseNum"].ToString());
						if(vaule<0)
							vaule = 0;
						row["DetailValue"] = vaule.ToString("n0");
					}
					catch{}
					row["DetailName1"] = "其他总面积";
					try
					{
						decimal vaule = decimal.Parse(table.Rows[0]["OtherArea"].ToString());
						if(vaule<0)
							vaule = 0;
						row["DetailValue1"] = vaule.ToString("n2");
					}
					catch{}
					newTable.Rows.Add(row);

					row = newTable.NewRow();
					row["DetailName"] = "可租/售车位总个数";
					try
					{
						int vaule = int.Parse(table.Rows[0]["ParkingNum"].ToString());
						if(vaule<0)
							vaule = 0;
						row["DetailValue"] = vaule.ToString("n0");
					}
					catch{}

					// Empty strings fill the unused right pair of the last row, so the grid shows
					// blank cells there.
					row["DetailName1"] = "";
					row["DetailValue1"] = "";
					newTable.Rows.Add(row);

				
					newTable.AcceptChanges();
				}
				catch
				{
				}
			}
			return newTable;
		}

		/// <summary>
		/// 将str转化为decimal,出错为0
		/// </summary>
		/// <param name="sValue"></param>
		/// <returns></returns>
		private decimal GetDecimalValue(string sValue)
		{
			// Returns 0 unless CheckData.IfStrToDecimal accepts the string; in that case
			// decimal.Parse converts it.
			decimal nValue = 0;
			CheckData checkData = new CheckData();
			if(checkData.IfStrToDecimal(sValue))
				nValue = decimal.Parse(sValue);
			return nValue;
		}
		#endregion


		/// <summary>
		/// Builds the header from lblTitle and lblDetail, with &amp;nbsp; entities turned into
		/// spaces. Lists the detail grid first, then each section's title grid followed by its data
		/// grid, and passes the array with Response and Server to ExportExcel.exportToExcel.
		/// </summary>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//导出到Excel的表头
			string strHeader = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;", " ");
			//导入Excel文件的列的形态
			DataGrid[] myDataGrids = new DataGrid[11];
			myDataGrids[0] = dgdReport;
			myDataGrids[1] = dgdLastSaleTitle;
			myDataGrids[2] = dgdLastSale;
			myDataGrids[3] = dgdSaleTitle;
			myDataGrids[4] = dgdSale;
			myDataGrids[5] = dgdCancelSaleTitle;
			myDataGrids[6] = dgdCancelSale;
			myDataGrids[7] = dgdTotalSaleTitle;
			myDataGrids[8] = dgdTotalSale;
			myDataGrids[9] = dgdStorageTitle;
			myDataGrids[10] = dgdStorage;
			//导出Excel
			ExportExcel.exportToExcel(Response, Server, myDataGrids, strHeader, "", "", "","");
		}

		/// <summary>
		/// Only Item and AlternatingItem rows are examined. A Date value of 小计： (subtotal) gets
		/// AliceBlue, 总计： (grand total) gets Yellow, and any other value keeps its color.
		/// </summary>
		protected void dgdReport_ItemDataBound(object source, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				string strDate = (string)DataBinder.Eval(e.Item.DataItem, "Date");
				if(strDate == "小计：")
					e.Item.BackColor = Color.AliceBlue;
				else if(strDate == "总计：")
					e.Item.BackColor = Color.Yellow;
			}
		}

		/// <summary>
		/// Attached in InitializeComponent to the SelectedIndexChanged event of the title grids,
		/// not the data grids. This handler and the next have empty bodies, so selecting an item
		/// changes nothing.
		/// </summary>
		private void dgdTotalSale_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void dgdStorage_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

}
}
