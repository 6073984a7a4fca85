/*
 * Renders a receipts detail report in a DataGrid, using filters from a shared report selection
 * control. On first load it binds that control's project list for the current company, reads the
 * chosen filters, fills the title labels and binds the grid. Clicking the query button on postback
 * repeats every step except the project list binding. Export turns the grid as it stands, headed
 * by the label text, into Excel. The two report conditions are the due-date range carried in the
 * condition object and a separate sale-date range passed alongside it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;
using Microsoft.Web.UI.WebControls;
namespace Sales.StatisticReport.FinaancesReport
{
	/// <summary>
	/// 收款情况统计表
	/// </summary>
	public class RptMortageDetail : System.Web.UI.Page
	{
		#region 页面变量声明
	
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtBeginSaleStartDate;
		protected System.Web.UI.WebControls.TextBox txtBeginSaleEndDate;
		public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;

		#endregion
	
		#region 自动生成的代码
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// These subscriptions are added on every request, postbacks included, because event
			// handlers attached in code are not kept between requests; without them the query and
			// export clicks would raise nothing.
			myUCReportSelect.ibtGO.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			myUCReportSelect.ibtConcertToExcel.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);

			if( !Page.IsPostBack ) 
			{	//页面初次加载
				// The project list is bound before the control's values are read, and only on
				// first load, so a later postback keeps the user's posted project choice.
				GetAndSetParameter();
                myUCReportSelect.SetName("应收日期范围");
				myUCReportSelect.GetValue();
                ParameterInit(myUCReportSelect.nProjectID, myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
				myUCReportSelect.SetBeginSaleDateVisible(true);
				#region 绑定数据

				//报表条件类
				CALDETEC.Common.Data.ReportConditionDetail rReportConditionDetail =new ReportConditionDetail();
				rReportConditionDetail.nProjectID=myUCReportSelect.nProjectID;
				rReportConditionDetail.nRegionID=myUCReportSelect.nRegionID; 
				rReportConditionDetail.nBuildingID = myUCReportSelect.nBuildingID; 
				rReportConditionDetail.nUnitSN = myUCReportSelect.nUnit; 
				rReportConditionDetail.nFloorNO = myUCReportSelect.nFloor; 
				rReportConditionDetail.sHouseName = myUCReportSelect.sHouseCode; 
				rReportConditionDetail.sCustomerName = myUCReportSelect.sCustomerName; 
                rReportConditionDetail.dtBegingDate = myUCReportSelect.dtBeginDate;
				rReportConditionDetail.dtEndDate = myUCReportSelect.dtEndDate;

				// Both sale-date bounds start at 1 January 1900 and stay there unless
				// GetBeginSaleDate assigns them through its ref parameters.
				DateTime dtBeginDate=System.DateTime.Parse("1900-1-1");
				DateTime dtEndDate=dtBeginDate;
				myUCReportSelect.GetBeginSaleDate(ref dtBeginDate,ref dtEndDate);

				//数据绑定
				dgdDataBind(rReportConditionDetail,dtBeginDate,dtEndDate);
				#endregion
			}
		}
		#endregion


		#region 初始化将要传递给存储过程的参数
		/// <summary>
		/// 初始化将要传递给存储过程的参数
		/// </summary>
		private void GetAndSetParameter()
		{
			// The request parameter wins over the session value, and -1 is used when neither
			// exists. For example, with Session 5 and query "7" the result is 7, with query "" it
			// is 5, and with neither it is -1. A non-numeric value makes int.Parse throw.
			int nCompanyID=-1;
			if(Session["nCompanyID"]!=null)
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			if(Request.Params["nCompanyID"]!=null&&Request.Params["nCompanyID"].Trim()!="")
				nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			else if(Session["nCompanyID"]==null)
				nCompanyID=-1;

			myUCReportSelect.ddlProjectBind(nCompanyID);
		}
		#endregion

		#region 报表参数初始化
		/// <summary>
		/// 报表参数初始化
		/// </summary>
		private void ParameterInit(int nProjectID, DateTime dtBeginDate, DateTime dtEndDate)
		{
			//报表名称
			this.lblReportTitle.Text = "收款明细表";

			//报表类
			CALDETEC.Common.Data.RealtyProjectsDetail rRealtyProjectsDetail = new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
			// When no project record comes back, lblReportName is not set, so it keeps any text it
			// already had.
			if(rRealtyProjectsDetail != null) 
				this.lblReportName.Text = rRealtyProjectsDetail.sCompanyName+rRealtyProjectsDetail.sProjectName;

			//统计日期
			lblStaticsDate.Text = "统计应收日期：月（" + dtBeginDate.ToLongDateString() +" ～ "+ dtEndDate.ToLongDateString() +"）";
		}
		#endregion

		#region 数据库信息绑定
		/// <summary>
		/// 数据信息绑定
		/// </summary>
		private void dgdDataBind(CALDETEC.Common.Data.ReportConditionDetail rReportConditionDetail,DateTime dtBeginDate,DateTime dtEndDate)
		{
			// Level-3 log entries capture the condition object going in and the result array
			// coming out, bracketing the data call.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "统计报表", "GetRptMortagageDetail入口参数：",rReportConditionDetail,typeof(CALDETEC.Common.Data.ReportConditionDetail));
			processMortagageDetail[] rProcessMortagageDetail = new CALDETEC.DataAccess.SaleReportDB().rGetprocessMortagageDetail(rReportConditionDetail,dtBeginDate,dtEndDate);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "统计报表", "rRptMortagageDetail返回参数：",rProcessMortagageDetail,typeof(processMortagageDetail));
			// The result array is converted to a DataTable shaped by the processMortagageDetail
			// type, so the grid binds to a table rather than to the array itself.
			DataTable myDataTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rProcessMortagageDetail,typeof(processMortagageDetail));
			dgdReport.DataSource=myDataTable;
			dgdReport.DataBind();
		}
		
		#endregion

		#region 查询
		/// <summary>
		/// Rebuilds the same condition object as the first load from the control's current values,
		/// then refreshes the labels and rebinds the grid.
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			myUCReportSelect.GetValue();
			ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);

			CALDETEC.Common.Data.ReportConditionDetail rReportConditionDetail =new ReportConditionDetail();
			rReportConditionDetail.nProjectID=myUCReportSelect.nProjectID;
			rReportConditionDetail.nRegionID=myUCReportSelect.nRegionID; 
			rReportConditionDetail.nBuildingID = myUCReportSelect.nBuildingID; 
			rReportConditionDetail.nUnitSN = myUCReportSelect.nUnit; 
			rReportConditionDetail.nFloorNO = myUCReportSelect.nFloor; 
			rReportConditionDetail.sHouseName = myUCReportSelect.sHouseCode; 
			rReportConditionDetail.sCustomerName = myUCReportSelect.sCustomerName; 
            rReportConditionDetail.dtBegingDate = myUCReportSelect.dtBeginDate;
			rReportConditionDetail.dtEndDate = myUCReportSelect.dtEndDate;

			// Uses the same 1900-01-01 defaults as the first load, so the two paths send identical
			// parameters for the same selections.
			DateTime dtBeginDate=System.DateTime.Parse("1900-1-1");
			DateTime dtEndDate=dtBeginDate;
			myUCReportSelect.GetBeginSaleDate(ref dtBeginDate,ref dtEndDate);
			//数据绑定
			dgdDataBind(rReportConditionDetail,dtBeginDate,dtEndDate);
		}
		#endregion

		#region 转换为excel
		/// <summary>
		/// 转换为excel
		/// </summary>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The title joins the company-plus-project name, the report title and the date line,
			// in that order. Because this handler does not rebind, it exports whatever rows the
			// grid holds on this request.
			string Title=lblReportName.Text+lblReportTitle.Text+lblStaticsDate.Text;
			CALDETEC.Web.ExportExcel.exportToExcel(Response,Server, dgdReport,Title,"","","","");
		}
		#endregion
	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// The Load handler must be attached before base.OnInit returns, because the page
			// raises Load later in its life cycle; without this line Page_Load would never run.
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
	

	}
}
