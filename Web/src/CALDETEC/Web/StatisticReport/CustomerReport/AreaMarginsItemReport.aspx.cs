/*
 * Shows a detail grid for one project, filtered through the selection user control by region,
 * building, unit, floor, house, customer and date range, with a totals row and Excel export. On
 * the first load and on each Go click it reads the control, sets the header labels, fetches rows
 * from SaleReportDB, converts them to a DataTable, appends a sum row and binds the grid. During
 * binding a session counter writes row numbers into the first cell, and afterwards the last item's
 * first cell is relabeled as the total.
 */
namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Web.StatisticReport.CustomerReport;

	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using DataCommon = CALDETEC.Common;

	/// <summary>
	///		AreaMarginsItemReport 的摘要说明。
	/// </summary>
	public class AreaMarginsItemReport : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;
		
		#region  页面加载

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The handlers are attached on every request, not only the first, because the postback
			// Click events fire after Load and need them in place.
			myUCReportSelect.ibtGO.Click +=new ImageClickEventHandler(ibtGO_Click);
			myUCReportSelect.ibtConcertToExcel.Click +=new ImageClickEventHandler(ibtConcertToExcel_Click);
			if(!this.Page.IsPostBack)
			{
				// The project list has to be bound before GetValue reads the control's selections.
				GetAndSetParameter();
				
				myUCReportSelect.SetName("面积补差日期范围");
				myUCReportSelect.GetValue();
			
				ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);

				// The same condition mapping is repeated in ibtGO_Click; both copies must change
				// together.
				ReportConditionDetail myConditionDetail = new ReportConditionDetail();
				myConditionDetail.nProjectID	= myUCReportSelect.nProjectID;
				myConditionDetail.nRegionID		= myUCReportSelect.nRegionID;
				myConditionDetail.nBuildingID	= myUCReportSelect.nBuildingID;
				myConditionDetail.nUnitSN		= myUCReportSelect.nUnit;
				myConditionDetail.nFloorNO		= myUCReportSelect.nFloor;
				myConditionDetail.sHouseName	= myUCReportSelect.sHouseCode;
				myConditionDetail.sCustomerName = myUCReportSelect.sCustomerName;
				myConditionDetail.dtBegingDate	= myUCReportSelect.dtBeginDate;
				myConditionDetail.dtEndDate		= myUCReportSelect.dtEndDate;

				dgdDataBind(myConditionDetail);
			}
		}
		#endregion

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
			this.dgdReport.ItemDataBound +=new DataGridItemEventHandler(dgdReport_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
	
		#region 自定义函数
		
		private void GetAndSetParameter()
		{
			// A missing or blank nCompanyID binds the project list with -1.
			if(Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
				myUCReportSelect.ddlProjectBind(int.Parse(Request.Params["nCompanyID"].ToString()));
			else //给管理中心提示没有公司
				myUCReportSelect.ddlProjectBind(-1);
		}
		private void ParameterInit(int nProjectID,DateTime dtBeginDate,DateTime dtEndDate)
		{
			lblReportTitle.Text = "面积补差明细表";

			RealtyProjectsDetail rRealtyProjectsDetail = new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
			if(rRealtyProjectsDetail != null)
				lblReportName.Text = rRealtyProjectsDetail.sCompanyName + rRealtyProjectsDetail.sProjectName;

			lblStaticsDate.Text = "统计日期：月（" + dtBeginDate.ToLongDateString() + " ～ " + dtEndDate.ToLongDateString() + "）";
		}
		
		private void dgdDataBind(ReportConditionDetail rReportConditionDetail)
		{
			// The input condition and the returned array are both logged at level 3.
			DataCommon.Debug.TraceDebug.nWriteLog(3,"统计报表","rGetAreaMarginsItemDetail入口参数：",rReportConditionDetail,typeof(ReportConditionDetail));
			AreaMarginsItemDetail[] rAreaMarginsItemDetail = new CALDETEC.DataAccess.SaleReportDB().rGetAreaMarginsItemDetail(rReportConditionDetail);
			DataCommon.Debug.TraceDebug.nWriteLog(3,"统计报表","rGetAreaMarginsItemDetail返回参数：",rAreaMarginsItemDetail,typeof(AreaMarginsItemDetail));

			DataTable dtTable = DataCommon.ArraryToDataTable.rConvertDetailArraryToDataTable(rAreaMarginsItemDetail,typeof(AreaMarginsItemDetail));
			// The sum row is added before binding, so it becomes the last grid item.
			dtTable = AddTotalRow(dtTable);
			
			dgdReport.DataSource = dtTable;
			dgdReport.DataBind();

			// The last item was numbered by ItemDataBound like the others; with five data rows,
			// item 5 gets "6" and then this label. An empty result binds no items, so nothing is
			// relabeled.
			if(dgdReport.Items.Count > 0)
				dgdReport.Items[dgdReport.Items.Count - 1].Cells[0].Text = "合计：";
		}
		#endregion

		#region  自定义事件

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			myUCReportSelect.GetValue();
			ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
			ReportConditionDetail myConditionDetail = new ReportConditionDetail();
			myConditionDetail.nProjectID	= myUCReportSelect.nProjectID;
			myConditionDetail.nRegionID		= myUCReportSelect.nRegionID;
			myConditionDetail.nBuildingID	= myUCReportSelect.nBuildingID;
			myConditionDetail.nUnitSN		= myUCReportSelect.nUnit;
			myConditionDetail.nFloorNO		= myUCReportSelect.nFloor;
			myConditionDetail.sHouseName	= myUCReportSelect.sHouseCode;
			myConditionDetail.sCustomerName = myUCReportSelect.sCustomerName;
			myConditionDetail.dtBegingDate	= myUCReportSelect.dtBeginDate;
			myConditionDetail.dtEndDate		= myUCReportSelect.dtEndDate;

			dgdDataBind(myConditionDetail);
		}
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string FileName = lblReportName.Text + lblReportTitle.Text + lblStaticsDate.Text;

			// The export file name joins the report name, title and date labels.
			ExportExcel.exportToExcel(Response,Server,dgdReport, FileName, "", "", "", "");
		}

		private void dgdReport_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				try
				{
					// The counter restarts at item 0, so each bind numbers rows 1, 2, 3 and so on,
					// the same as ItemIndex + 1. Header and footer items are left alone, and any
					// error is logged at level 4 with the cell left as bound.
					if(e.Item.ItemIndex == 0)
					{
						Session["Report_ItemIndex"] = 1;
						e.Item.Cells[0].Text= Session["Report_ItemIndex"].ToString();
					}
					else
					{
						Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString() ) + 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
				}
				catch(Exception ex)
				{
					DataCommon.Debug.TraceDebug.nWriteLog(4,"增加序号","dgdReport_ItemDataBound",ex.Message);
				}
			}
		}

		/// <summary>
		/// 增加合计行
		/// </summary>
		/// <param name="table"></param>
		/// <returns></returns>
		private DataTable AddTotalRow(DataTable table)
		{
			// An empty table is returned unchanged, with no total row.
			if( table.Rows.Count > 0)
			{
				int i = 0;
				DataRow tempRow;
				DataRow newRow = table.NewRow();

				decimal dlBargainArea				= 0;
				decimal dlSaleUnitPrice				= 0;
				decimal dlSaleTotalPrices			= 0;
				decimal dlFinishBuildArea			= 0;
				decimal dlMarginArea				= 0;
				decimal dlMarginAmount				= 0;
				decimal dlFinishBuildTotalPrices	= 0;
				
				for(i = 0;i < table.Rows.Count;i++)
				{
					tempRow = table.Rows[i];
					// Seven columns are summed over every row, the unit-price column included; any
					// other column of the sum row stays DBNull.
					dlBargainArea				+=  GetDecimalValue(tempRow["dlBargainArea"].ToString());
					dlSaleUnitPrice				+=  GetDecimalValue(tempRow["dlSaleUnitPrice"].ToString());			
					dlSaleTotalPrices			+=  GetDecimalValue(tempRow["dlSaleTotalPrices"].ToString());
					dlFinishBuildArea			+=  GetDecimalValue(tempRow["dlFinishBuildArea"].ToString());
					dlMarginArea				+=  GetDecimalValue(tempRow["dlMarginArea"].ToString());
					dlMarginAmount				+=  GetDecimalValue(tempRow["dlMarginAmount"].ToString());
					dlFinishBuildTotalPrices	+=  GetDecimalValue(tempRow["dlFinishBuildTotalPrices"].ToString());
				}
				// The sums are stored as strings, and the DataTable converts them to each column's
				// type.
				newRow["dlBargainArea"]				= dlBargainArea.ToString();
				newRow["dlSaleUnitPrice"]			= dlSaleUnitPrice.ToString();
				newRow["dlSaleTotalPrices"]			= dlSaleTotalPrices.ToString();
				newRow["dlFinishBuildArea"]			= dlFinishBuildArea.ToString();
				newRow["dlMarginArea"]				= dlMarginArea.ToString();
				newRow["dlMarginAmount"]			= dlMarginAmount.ToString();
				newRow["dlFinishBuildTotalPrices"]	= dlFinishBuildTotalPrices.ToString();

				table.Rows.Add(newRow);
				// AcceptChanges marks every row, the new sum row included, as unchanged.
				table.AcceptChanges();
			}
			return table;
		}

		private decimal GetDecimalValue(string sValue)
		{
			decimal dlValue = 0;

			// A value that fails CheckData's decimal check, an empty one for example, counts as 0
			// in the sums.
			if(new CALDETEC.Web.Toolkit.CheckData().IfStrToDecimal(sValue))
				dlValue = decimal.Parse(sValue);

			return dlValue;
		}
		#endregion
	}
}
