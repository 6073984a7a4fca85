/*
 * Builds the move-in detail report page. On first load it binds the project list from the
 * nCompanyID request value, reads the filter control, fills the title, project and date labels,
 * and binds the result of SaleReportDB.rGetRptJoinItemDetail to the grid. The GO button reruns
 * those steps with the chosen filters, and the Excel button exports the grid under a name built
 * from the labels. Before binding, AddTotalRow appends a row summing seven money and area columns.
 * The ItemDataBound handler numbers the rows through a Session counter, and after binding the last
 * row's first cell is set to the total caption.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	///		客户明细表 的摘要说明。
	/// </summary>
	public class JoinItemReport : System.Web.UI.Page
	{
		/// <summary>
		/// Set by ParameterInit and concatenated into the Excel file name.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		/// <summary>
		/// Holds the data rows followed by the total row; column 0 carries the running number.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		/// <summary>
		/// Source of every filter value and of the GO and Excel buttons.
		/// </summary>
		public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;

		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		/// <summary>
		/// Click handlers are re-attached on each request because they are not persisted, and
		/// postback clicks fire after Load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUCReportSelect.ibtGO.Click += new ImageClickEventHandler(this.ibtGO_Click);
			myUCReportSelect.ibtConcertToExcel.Click +=new ImageClickEventHandler(this.ibtConcertToExcel_Click);
			// The initial query runs only on the first visit; postbacks go through the button
			// handlers.
			if (!Page.IsPostBack) 
			{		
				// The project list is bound before GetValue reads the selection.
				GetAndSetParameter();
				myUCReportSelect.SetName("办理入住日期范围");
				myUCReportSelect.GetValue();
				ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
				// Same field-by-field copy as in ibtGO_Click; keep the two in step when filters
				// change.
				CALDETEC.Common.Data.ReportConditionDetail rReportConditionDetail = new CALDETEC.Common.Data.ReportConditionDetail();
				rReportConditionDetail.nProjectID =myUCReportSelect.nProjectID;
				rReportConditionDetail.nRegionID =myUCReportSelect.nRegionID;
				rReportConditionDetail.nBuildingID =myUCReportSelect.nBuildingID;
				rReportConditionDetail.nUnitSN =myUCReportSelect.nUnit;
				rReportConditionDetail.nFloorNO =myUCReportSelect.nFloor;
				rReportConditionDetail.sHouseName =myUCReportSelect.sHouseCode;
				rReportConditionDetail.sCustomerName =myUCReportSelect.sCustomerName;
				rReportConditionDetail.dtBegingDate =myUCReportSelect.dtBeginDate;
				rReportConditionDetail.dtEndDate =myUCReportSelect.dtEndDate;

				dgdDataBind(rReportConditionDetail);
			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent hooks Load and ItemDataBound before base.OnInit, so both handlers
		/// exist before the page loads and binds.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器
		///		修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.dgdReport.ItemDataBound +=new DataGridItemEventHandler(dgdReport_ItemDataBound);
		}
		#endregion

		/// <summary>
		/// A blank or missing nCompanyID gives -1, while non-numeric text makes int.Parse throw.
		/// The value fills the project list through ddlProjectBind.
		/// </summary>
		private void GetAndSetParameter()
		{
			int nCompanyID ;
			if (Request.Params["nCompanyID"]!=null&&Request.Params["nCompanyID"].Trim()!="") 
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else 
				nCompanyID = -1;
			myUCReportSelect.ddlProjectBind(nCompanyID);
		}

		/// <summary>
		/// The project label changes only when GetRealtyProjectsInfo returns a record, otherwise it
		/// keeps its previous text. The date caption uses ToLongDateString in the current culture.
		/// </summary>
		private void ParameterInit(int nProjectID,DateTime dtBeginDate,DateTime dtEndDate)
		{
			lblReportTitle.Text = "入伙情况明细表";
			DataAccess.RealtyProjectsDB myRealtyProjectsDB = new DataAccess.RealtyProjectsDB();
			CALDETEC.Common.Data.RealtyProjectsDetail rRealtyProjectsDetail =myRealtyProjectsDB.GetRealtyProjectsInfo(nProjectID);
			if (rRealtyProjectsDetail != null) 
				lblReportName.Text = rRealtyProjectsDetail.sCompanyName + rRealtyProjectsDetail.sProjectName ;
			lblStaticsDate.Text = "统计日期：月（" + dtBeginDate.ToLongDateString() + " ～ " + dtEndDate.ToLongDateString() + "）";
		}

		private void dgdDataBind(CALDETEC.Common.Data.ReportConditionDetail rReportConditionDetail)
		{
			DataAccess.SaleReportDB mySaleReportDB = new DataAccess.SaleReportDB();

			// Level-3 log entries record the query condition before the call and the returned
			// array after it.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"统计报表","rGetRptJoinItemDetail入口参数：",
				rReportConditionDetail,typeof(CALDETEC.Common.Data.ReportConditionDetail));
			CALDETEC.Common.Data.RptJoinItemDetail[] rRptJoinItemDetail = mySaleReportDB.rGetRptJoinItemDetail(rReportConditionDetail);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"统计报表","rGetRptJoinItemDetail返回参数：",
				rRptJoinItemDetail,typeof(CALDETEC.Common.Data.RptJoinItemDetail));

			System.Data.DataTable rdtbData = CALDETEC.Common.ArraryToDataTable.rConvertDetailArraryToDataTable(rRptJoinItemDetail,
				typeof(CALDETEC.Common.Data.RptJoinItemDetail));
			// AddTotalRow finds its columns by name, so the converted table needs all seven summed
			// columns.
			rdtbData = AddTotalRow(rdtbData);
			dgdReport.DataSource = rdtbData;
			// ItemDataBound numbers each row here, the total row included.
			this.dgdReport.DataBind();
			// The final item is the total row, so its number in column 0 is overwritten with the
			// total caption. An empty result adds no total row and leaves Items empty, so this is
			// skipped.
			if (dgdReport.Items.Count>0)
				dgdReport.Items[dgdReport.Items.Count-1].Cells[0].Text="合计：";
		}

		/// <summary>
		/// Reads the current filter values and redoes the labels and the query.
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{		
			myUCReportSelect.GetValue();
			ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
			CALDETEC.Common.Data.ReportConditionDetail rReportConditionDetail = new CALDETEC.Common.Data.ReportConditionDetail();
			rReportConditionDetail.nProjectID =myUCReportSelect.nProjectID;
			rReportConditionDetail.nRegionID =myUCReportSelect.nRegionID;
			rReportConditionDetail.nBuildingID =myUCReportSelect.nBuildingID;
			rReportConditionDetail.nUnitSN =myUCReportSelect.nUnit;
			rReportConditionDetail.nFloorNO =myUCReportSelect.nFloor;
			rReportConditionDetail.sHouseName =myUCReportSelect.sHouseCode;
			rReportConditionDetail.sCustomerName =myUCReportSelect.sCustomerName;
			rReportConditionDetail.dtBegingDate =myUCReportSelect.dtBeginDate;
			rReportConditionDetail.dtEndDate =myUCReportSelect.dtEndDate;

			dgdDataBind(rReportConditionDetail);
		}

		/// <summary>
		/// Exports the current grid contents without re-querying. The file name is the project,
		/// title and date texts concatenated.
		/// </summary>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strFileName;
			strFileName = lblReportName.Text + lblReportTitle.Text + lblStaticsDate.Text;
			CALDETEC.Web.ExportExcel.exportToExcel(Response,Server,this.dgdReport,strFileName,"","","","");
		}

		/// <summary>
		/// Header and footer are skipped. Row index 0 stores 1 in Session, and every later row adds
		/// one to the stored value, so four rows read 1, 2, 3 and 4. Failures are logged at level 4
		/// and do not stop the binding.
		/// </summary>
		private void dgdReport_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.AlternatingItem ||e.Item.ItemType == ListItemType.Item)
			{   
				try
				{
					if (e.Item.ItemIndex == 0) 
					{
						Session["Report_ItemIndex"] =1;
						e.Item.Cells[0].Text =Session["Report_ItemIndex"].ToString(); 
					}
					else
					{ 
						Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString())+1;
						e.Item.Cells[0].Text =Session["Report_ItemIndex"].ToString(); 
					}
				}
				catch (Exception ex)
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(4,"增加序号","dgdReport_ItemDataBound",ex.Message);
				}
			}
		}

		/// <summary> 增加汇总行的方法 </summary>
		private System.Data.DataTable AddTotalRow(System.Data.DataTable table)
		{
			// With no rows, the table is returned as is and no total row is added.
			if(table.Rows.Count>0)
			{
				int i=0;
				System.Data.DataRow drData;
				// Columns that are not summed remain null in this row.
				System.Data.DataRow drTotal = table.NewRow();  //增加汇总行方法

				decimal dlSaleTotalPrices=0;
				decimal dlBargainArea=0;
				decimal dlMarginArea = 0;
				decimal dlMarginAmount=0;
				decimal dlFirstMoney=0;
				decimal dlMoneyPayed=0;
				decimal dlTakeMoney=0;

				// Each value is parsed by GetDecimalValue, and rejected text adds 0. For example,
				// payments of 3000, 2500.5 and a rejected value total 5500.5.
				for(i=0;i<table.Rows.Count;i++)
				{
					drData =table.Rows[i];
					dlSaleTotalPrices +=GetDecimalValue(drData["dlSaleTotalPrices"].ToString());
					dlBargainArea +=GetDecimalValue(drData["dlBargainArea"].ToString());
					dlMarginArea +=GetDecimalValue(drData["dlMarginArea"].ToString());
					dlMarginAmount +=GetDecimalValue(drData["dlMarginAmount"].ToString());
					dlFirstMoney +=GetDecimalValue(drData["dlFirstMoney"].ToString());
					dlMoneyPayed +=GetDecimalValue(drData["dlMoneyPayed"].ToString());
					dlTakeMoney +=GetDecimalValue(drData["dlTakeMoney"].ToString());
				}
				drTotal["dlSaleTotalPrices"] =dlSaleTotalPrices.ToString();
				drTotal["dlBargainArea"] =dlBargainArea.ToString();
				drTotal["dlMarginArea"] =dlMarginArea.ToString();
				drTotal["dlMarginAmount"] =dlMarginAmount.ToString();
				drTotal["dlFirstMoney"] =dlFirstMoney.ToString();
				drTotal["dlMoneyPayed"] =dlMoneyPayed.ToString();
				drTotal["dlTakeMoney"] =dlTakeMoney.ToString();
	
				// Must be the last row, since dgdDataBind labels the last grid item as the total.
				table.Rows.Add(drTotal);
				// Leaves every row, the total row included, in the unchanged state.
				table.AcceptChanges();
			}
			return table;
		}

		/// <summary>
		/// Gives 0 unless IfStrToDecimal accepts the text, in which case it gives decimal.Parse of
		/// it. It builds a fresh CheckData each call.
		/// </summary>
		private decimal GetDecimalValue(string sValue)
		{
			decimal dlReturn = 0;
			CALDETEC.Web.Toolkit.CheckData rCheckData = new  CALDETEC.Web.Toolkit.CheckData();
			if (rCheckData.IfStrToDecimal(sValue))
				dlReturn = decimal.Parse(sValue);
			return dlReturn ;
		}		
	}
}
