/*
 * Builds the property-certificate detail report page. On first load it fills the project list from
 * the nCompanyID request value, reads the filter control, sets the title, project and date labels,
 * queries SaleReportDB.rGetRptHousePapersDetail and binds the rows to the grid. The GO button
 * repeats the label and query steps with the user's current filter values. The Excel button
 * exports the grid under a name built from the three labels. Before binding, AddTotalRow appends a
 * row that sums seven numeric columns, and the ItemDataBound handler writes a running sequence
 * number into each row's first cell; after binding, the last row's first cell is replaced with the
 * total caption.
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
	public class HousePapersReport : System.Web.UI.Page
	{
		/// <summary>
		/// ParameterInit fills these three labels, and the Excel export joins their text into the
		/// file name, so they must hold text before an export.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		/// <summary>
		/// Bound to the report rows plus the appended total row; its first column shows the
		/// sequence numbers.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		/// <summary>
		/// Filter control that supplies the project, region, building, unit, floor, house code,
		/// customer name and date range, and hosts the GO and Excel buttons this page handles.
		/// </summary>
		public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;

		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		/// <summary>
		/// The button handlers are attached on every request, postbacks included, because delegates
		/// added in code are not kept between requests and the click events are raised after Load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUCReportSelect.ibtGO.Click += new ImageClickEventHandler(this.ibtGO_Click);
			myUCReportSelect.ibtConcertToExcel.Click +=new ImageClickEventHandler(this.ibtConcertToExcel_Click);
			// Only the first visit binds the project list and runs the query with the control's
			// initial values; on later requests the button handlers do the work.
			if (!Page.IsPostBack) 
			{		
				// Runs before GetValue, so the values read next come from the freshly bound
				// project list.
				GetAndSetParameter();
				myUCReportSelect.SetName("送国土局日期范围");
				myUCReportSelect.GetValue();
				ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
				// Copies every filter value into the query condition. ibtGO_Click makes the same
				// copy, so a new filter field has to be added in both places.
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
		/// InitializeComponent attaches the Load and ItemDataBound handlers before base.OnInit
		/// runs, so both are in place before loading and binding happen.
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
			this.dgdReport.ItemDataBound +=new DataGridItemEventHandler(dgdReport_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Request.Params searches the query string, form, cookies and server variables. A missing
		/// or blank nCompanyID becomes -1, and a non-numeric one makes int.Parse throw. The result
		/// is passed to ddlProjectBind.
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
		/// Sets a fixed title and adds company plus project name when the lookup returns a record.
		/// If the lookup returns null, lblReportName keeps its earlier text. Dates are formatted
		/// with ToLongDateString in the current culture.
		/// </summary>
		private void ParameterInit(int nProjectID,DateTime dtBeginDate,DateTime dtEndDate)
		{
			lblReportTitle.Text = "房产证办理明细表";
			DataAccess.RealtyProjectsDB myRealtyProjectsDB = new DataAccess.RealtyProjectsDB();
			CALDETEC.Common.Data.RealtyProjectsDetail rRealtyProjectsDetail =myRealtyProjectsDB.GetRealtyProjectsInfo(nProjectID);
			if (rRealtyProjectsDetail != null) 
				lblReportName.Text = rRealtyProjectsDetail.sCompanyName + rRealtyProjectsDetail.sProjectName ;
			lblStaticsDate.Text = "统计日期：月（" + dtBeginDate.ToLongDateString() + " ～ " + dtEndDate.ToLongDateString() + "）";
		}

		private void dgdDataBind(CALDETEC.Common.Data.ReportConditionDetail rReportConditionDetail)
		{
			DataAccess.SaleReportDB mySaleReportDB = new DataAccess.SaleReportDB();

			// The condition and the returned array are logged at level 3 on either side of the
			// data call.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"统计报表","rGetRptHousePapersDetail入口参数：",
				rReportConditionDetail,typeof(CALDETEC.Common.Data.ReportConditionDetail));
			CALDETEC.Common.Data.RptHousePapersDetail[] rRptHousePapersDetail = mySaleReportDB.rGetRptHousePapersDetail(rReportConditionDetail);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"统计报表","rGetRptHousePapersDetail返回参数：",
				rRptHousePapersDetail,typeof(CALDETEC.Common.Data.RptHousePapersDetail));

			System.Data.DataTable rdtbData = CALDETEC.Common.ArraryToDataTable.rConvertDetailArraryToDataTable(rRptHousePapersDetail,
				typeof(CALDETEC.Common.Data.RptHousePapersDetail));
			// AddTotalRow reads its seven columns by name, so the converted table must carry those
			// column names.
			rdtbData = AddTotalRow(rdtbData);
			dgdReport.DataSource = rdtbData;
			// DataBind raises ItemDataBound for each row, so the total row also gets a sequence
			// number until the next step overwrites it.
			this.dgdReport.DataBind();
			// The last item is the total row, so its first cell is changed to the total caption.
			// With no data, AddTotalRow adds no row and Items is empty, so this step is skipped.
			if (dgdReport.Items.Count>0)
				dgdReport.Items[dgdReport.Items.Count-1].Cells[0].Text="合计：";
		}

		/// <summary>
		/// Re-reads the filter control and repeats the first-load steps with the user's current
		/// choices.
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
		/// Exports the grid as it stands, without running a new query. The file name is the project
		/// label, the title and the date caption joined in that order.
		/// </summary>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strFileName;
			strFileName = lblReportName.Text + lblReportTitle.Text + lblStaticsDate.Text;
			CALDETEC.Web.ExportExcel.exportToExcel(Response,Server,this.dgdReport,strFileName,"","","","");
		}


		/// <summary>
		/// Only Item and AlternatingItem rows are numbered, so the header and footer are skipped.
		/// Index 0 resets the Session counter to 1, and each later row reads the counter back and
		/// adds one, so rows 0, 1 and 2 show 1, 2 and 3. An exception is logged at level 4 and the
		/// cell keeps its bound text.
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
			// An empty table is returned unchanged, with no total row added.
			if(table.Rows.Count>0)
			{
				int i=0;
				System.Data.DataRow drData;
				// NewRow uses the table's schema; any column not set below stays null in the total
				// row.
				System.Data.DataRow drTotal = table.NewRow();  //增加汇总行方法

				decimal dlBargainArea=0;
				decimal dlSaleTotalPrices=0;
				decimal dlFinishBuildArea = 0;
				decimal dlMarginArea=0;
				decimal dlMarginAmount=0;
				decimal dlFinishBuildTotalPrices=0;
				decimal dlTakeMoney=0;

				// Values go through GetDecimalValue, so text that IfStrToDecimal rejects counts as
				// zero. For example, 80.5, 120 and a rejected value sum to 200.5.
				for(i=0;i<table.Rows.Count;i++)
				{
					drData =table.Rows[i];
					dlBargainArea +=GetDecimalValue(drData["dlBargainArea"].ToString());
					dlSaleTotalPrices +=GetDecimalValue(drData["dlSaleTotalPrices"].ToString());
					dlFinishBuildArea +=GetDecimalValue(drData["dlFinishBuildArea"].ToString());
					dlMarginArea +=GetDecimalValue(drData["dlMarginArea"].ToString());
					dlMarginAmount +=GetDecimalValue(drData["dlMarginAmount"].ToString());
					dlFinishBuildTotalPrices +=GetDecimalValue(drData["dlFinishBuildTotalPrices"].ToString());
					dlTakeMoney +=GetDecimalValue(drData["dlTakeMoney"].ToString());
				}
				drTotal["dlBargainArea"] =dlBargainArea.ToString();
				drTotal["dlSaleTotalPrices"] =dlSaleTotalPrices.ToString();
				drTotal["dlFinishBuildArea"] =dlFinishBuildArea.ToString();
				drTotal["dlMarginArea"] =dlMarginArea.ToString();
				drTotal["dlMarginAmount"] =dlMarginAmount.ToString();
				drTotal["dlFinishBuildTotalPrices"] =dlFinishBuildTotalPrices.ToString();
				drTotal["dlTakeMoney"] =dlTakeMoney.ToString();
	
				// Added last, because dgdDataBind relabels the final grid item as the total.
				table.Rows.Add(drTotal);
				// AcceptChanges marks every row as unchanged, including the new total row.
				table.AcceptChanges();
			}
			return table;
		}

		/// <summary>
		/// Returns the decimal.Parse result only when IfStrToDecimal accepts the text, and 0
		/// otherwise. A new CheckData is created on each call.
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
