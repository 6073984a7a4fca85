/*
 * Shows a detail report of mortgage-arrival records for one project and date range, with filters
 * and buttons supplied by the embedded report-selection control. Page_Load attaches the control's
 * query and Excel buttons on every request. On first load it also fills the project list, reads
 * the filter values, sets the heading labels and binds the grid. A query click repeats the read,
 * heading and bind steps with the filter values now posted back. The Excel click exports whatever
 * the grid currently holds, titled with the three heading labels.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;



namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// ArrivalMortagage 的摘要说明。
	/// </summary>
	public class ArrivalMortagage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		/// <summary>
		/// Supplies the filter values and the two image buttons; the code always calls GetValue
		/// before reading its fields.
		/// </summary>
		public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUCReportSelect.ibtGO.Click +=new ImageClickEventHandler(ibtGO_Click);
			myUCReportSelect.ibtConcertToExcel.Click +=new ImageClickEventHandler(ibtConcertToExcel_Click);
			if (!this.Page.IsPostBack)
			{
				// Runs first, so the project list is filled for the company passed in the query
				// string before the filter values are read.
				this.GetAndSetParameter();
				myUCReportSelect.SetName("按揭到账日期范围");
				myUCReportSelect.GetValue();
				this.ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
				// The condition copies every filter field one to one, and ibtGO_Click builds the
				// same object, so a new filter has to be added in both places.
				ReportConditionDetail rReportConditionDetail = new ReportConditionDetail();
				rReportConditionDetail.nProjectID = myUCReportSelect.nProjectID;
				rReportConditionDetail.nRegionID = myUCReportSelect.nRegionID;
				rReportConditionDetail.nBuildingID = myUCReportSelect.nBuildingID;
				rReportConditionDetail.nUnitSN = myUCReportSelect.nUnit;
				rReportConditionDetail.nFloorNO = myUCReportSelect.nFloor;
				rReportConditionDetail.sHouseName = myUCReportSelect.sHouseCode;
				rReportConditionDetail.sCustomerName = myUCReportSelect.sCustomerName;
				rReportConditionDetail.dtBegingDate = myUCReportSelect.dtBeginDate;
				rReportConditionDetail.dtEndDate = myUCReportSelect.dtEndDate;
				dgdDataBind(rReportConditionDetail);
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// GetAndSetParameter
		/// 判断Request.Params["nCompanyID"]是否为空，如果不为空取出其并转换为int型赋给nCompanyID，否则nCompanyID=-1。
		/// </summary>
		private void GetAndSetParameter()
		{
			int nCompanyID;
			// A missing or blank nCompanyID passes -1 to ddlProjectBind; a non-numeric value makes
			// int.Parse throw.
			if(Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
			{
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			}
			else
			{
				nCompanyID = -1;
			}
			myUCReportSelect.ddlProjectBind(nCompanyID);
		}

		/// <summary>
		/// 设置报表活动面板名称
		/// </summary>
		/// <param name="nProjectID">楼盘ID</param>
		/// <param name="dtBeginDate">开始时间</param>
		/// <param name="dtEndDate">结束时间</param>
		private void ParameterInit(int nProjectID,DateTime dtBeginDate,DateTime dtEndDate)
		{
			lblReportTitle.Text = "按揭到账明细表";
			// If no project record comes back, lblReportName is left as it was, so on a postback
			// it keeps the text from the previous request.
			RealtyProjectsDetail rRealtyProjectsDetail = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
			if(rRealtyProjectsDetail != null)
			{
				lblReportName.Text = rRealtyProjectsDetail.sCompanyName + rRealtyProjectsDetail.sProjectName;
			}
			// Both dates are formatted with the current culture's long date pattern.
			lblStaticsDate.Text = "统计日期：月（" + dtBeginDate.ToLongDateString() + " ～ " + dtEndDate.ToLongDateString() + "）";
		}


		/// <summary>
		/// 数据绑定
		/// </summary>
		/// <param name="rReportConditionDetail">报表查询条件实体</param>
		private void  dgdDataBind(ReportConditionDetail rReportConditionDetail)
		{
			// The query condition and the returned array are both logged at level 3, before and
			// after the database call.
			TraceDebug.nWriteLog(3,"统计报表","rGetWaitSignItemDetail入口参数：",rReportConditionDetail,typeof(ReportConditionDetail));
			ArrivalMortagageDetail[] rArrivalMortagageDetail = new SaleReportDB().rGetArrivalMortagageDetail(rReportConditionDetail);
			TraceDebug.nWriteLog(3,"统计报表","rGetWaitSignItemDetail返回参数：",rArrivalMortagageDetail,typeof(ArrivalMortagageDetail));
			DataTable myDataTable = ArraryToDataTable.rConvertArraryToDataTable(rArrivalMortagageDetail,typeof(ArrivalMortagageDetail));
            
			dgdReport.DataSource = myDataTable;
			dgdReport.DataBind();

		}

		/// <summary>
		/// 按日按钮
		/// 响应按日按钮的单击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Re-reads the filters from the posted control state; unlike first load, the project
			// list is not rebound, so the user's selection stays.
			myUCReportSelect.GetValue();
			this.ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
			ReportConditionDetail rReportConditionDetail = new ReportConditionDetail();
			rReportConditionDetail.nProjectID = myUCReportSelect.nProjectID;
			rReportConditionDetail.nRegionID = myUCReportSelect.nRegionID;
			rReportConditionDetail.nBuildingID = myUCReportSelect.nBuildingID;
			rReportConditionDetail.nUnitSN = myUCReportSelect.nUnit;
			rReportConditionDetail.nFloorNO = myUCReportSelect.nFloor;
			rReportConditionDetail.sHouseName = myUCReportSelect.sHouseCode;
			rReportConditionDetail.sCustomerName = myUCReportSelect.sCustomerName;
			rReportConditionDetail.dtBegingDate = myUCReportSelect.dtBeginDate;
			rReportConditionDetail.dtEndDate = myUCReportSelect.dtEndDate;
			dgdDataBind(rReportConditionDetail);
		}

		/// <summary>
		/// ibtConcertToExcel_Click
		/// 响应数据输出Excel的单击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The export title joins the company-and-project name, the report title and the
			// date-range text in that order, matching what ParameterInit last wrote.
			string paperName=lblReportName.Text + lblReportTitle.Text + lblStaticsDate.Text;
			ExportExcel.exportToExcel(Response,Server,dgdReport,paperName,"","","","");
		}
	}
}
