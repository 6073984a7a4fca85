/*
 * Payment-detail report page whose filter controls all live in an embedded report-select user
 * control. Page_Load attaches that control's GO and Excel button handlers, then on the first
 * request binds the project list, reads the control's values, writes the header labels and binds
 * the grid. ibtGO_Click repeats the read, label and bind steps on demand, and the Excel export
 * builds its file name from the labels.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Sales.StatisticReport.FinaancesReport
{
	/// <summary>
	/// RptPaymentItem 的摘要说明。
	/// </summary>
	public class RptPaymentItem : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
				
		/// <summary>
		/// Public field for the report-select user control on the page; every filter value and both
		/// buttons used here belong to it.
		/// </summary>
		public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The handlers are attached on every request, postbacks included, because handlers
			// added in code are not kept between requests; postback click events are raised after
			// Load, so they are attached in time.
			myUCReportSelect.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			myUCReportSelect.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			if(!IsPostBack)
			{
				GetAndSetParameter();
				myUCReportSelect.SetName("应到帐日期范围");
				// GetValue is called before the control's properties are read, both here and in
				// ibtGO_Click.
				myUCReportSelect.GetValue();
				ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
				myUCReportSelect.SetBeginSaleDateVisible(true);

				CALDETEC.Common.Data.ReportConditionDetail rReportConditionDetail=new CALDETEC.Common.Data.ReportConditionDetail();
				rReportConditionDetail.nProjectID=myUCReportSelect.nProjectID;
				rReportConditionDetail.nRegionID=myUCReportSelect.nRegionID;
				rReportConditionDetail.nBuildingID=myUCReportSelect.nBuildingID;
				rReportConditionDetail.nUnitSN=myUCReportSelect.nUnit;
				rReportConditionDetail.nFloorNO=myUCReportSelect.nFloor;
				rReportConditionDetail.sHouseName=myUCReportSelect.sHouseCode;	
				rReportConditionDetail.sCustomerName=myUCReportSelect.sCustomerName;
				rReportConditionDetail.dtBegingDate=myUCReportSelect.dtBeginDate;
				rReportConditionDetail.dtEndDate=myUCReportSelect.dtEndDate;
				// The sale-date pair starts at 1900-01-01 and is passed by ref so GetBeginSaleDate
				// can replace both. These sale dates, not the range dates set on the condition
				// object, become dgdDataBind's date arguments.
				DateTime	dtBeginSaleDate	=	DateTime.Parse("1900-1-1");
				DateTime	dtEndSaleDate	=	dtBeginSaleDate;
				myUCReportSelect.GetBeginSaleDate(ref dtBeginSaleDate,ref dtEndSaleDate);

				dgdDataBind(rReportConditionDetail,dtBeginSaleDate,dtEndSaleDate);
			}
		}
		
		/// <summary>
		/// 获取和设置页面参数
		/// </summary>
		private void GetAndSetParameter()
		{
			// The session company ID is overridden by a non-blank request value and is -1 when
			// neither exists; session 3 with request "7" gives 7, and no session with a blank
			// request gives -1.
			int nCompanyID = -1;
			if(Session["nCompanyID"]!=null)
				nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			if(Request.Params["nCompanyID"]!=null&& Request.Params["nCompanyID"].Trim()!="")
				nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			else if(Session["nCompanyID"]==null)
				nCompanyID=-1;//无公司ID时，默认为 -1
			myUCReportSelect.ddlProjectBind(nCompanyID);
		}
		
		/// <summary>
		/// 将查询条件输出到页面
		/// </summary>
		private void ParameterInit(int nProjectID,DateTime dtBeginDate,DateTime dtEndDate)
		{
			lblReportTitle.Text				=	"收款明细表";
			// The company and project name replaces the label text only when the lookup returns a
			// record.
			CALDETEC.Common.Data.RealtyProjectsDetail nRealtyProjectsDetail=new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
			if(nRealtyProjectsDetail!=null)
				lblReportName.Text	=	nRealtyProjectsDetail.sCompanyName + nRealtyProjectsDetail.sProjectName;
			// ToLongDateString formats with the current culture.
			lblStaticsDate.Text = "统计日期：月（" + dtBeginDate.ToLongDateString() + " ～ " +dtEndDate.ToLongDateString() + "）";
		}

		/// <summary>
		/// 绑定报表数据
		/// </summary>
		private void dgdDataBind(CALDETEC.Common.Data.ReportConditionDetail rReportConditionDetail,DateTime dtBeginDate,DateTime dtEndDate)
		{
			DateTime dtBeginSaleDate = DateTime.Parse("1900-1-1");
			DateTime dtEndSaleDate = dtBeginSaleDate;
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Information,"统计报表","GetRptMortagageDetail入口参数：",rReportConditionDetail,typeof(CALDETEC.Common.Data.ReportConditionDetail));
			// The query receives the condition object together with the date pair supplied by the
			// caller.
			CALDETEC.Common.Data.RptProcessesPaymentDetail[] rptProcessesPaymentDetail = new CALDETEC.DataAccess.SaleReportDB().rGetRptProcessesPaymentDetail(rReportConditionDetail,dtBeginDate,dtEndDate);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Information,"统计报表","rRptMortagageDetail返回参数：",rptProcessesPaymentDetail,typeof(CALDETEC.Common.Data.RptProcessesPaymentDetail));
			DataTable dtDetail=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rptProcessesPaymentDetail,typeof(CALDETEC.Common.Data.RptProcessesPaymentDetail));
	
			dgdReport.DataSource=dtDetail;
			dgdReport.DataBind();
		}

		/// <summary>
		/// 查询
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Same sequence as on the first request, but the project list is not rebound, so the
			// user's selections survive.
			myUCReportSelect.GetValue();
			ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);

			CALDETEC.Common.Data.ReportConditionDetail rReportConditionDetail=new CALDETEC.Common.Data.ReportConditionDetail();
			rReportConditionDetail.nProjectID=myUCReportSelect.nProjectID;
			rReportConditionDetail.nRegionID=myUCReportSelect.nRegionID;
			rReportConditionDetail.nBuildingID=myUCReportSelect.nBuildingID;
			rReportConditionDetail.nUnitSN=myUCReportSelect.nUnit;
			rReportConditionDetail.nFloorNO=myUCReportSelect.nFloor;
			rReportConditionDetail.sHouseName=myUCReportSelect.sHouseCode;	
			rReportConditionDetail.sCustomerName=myUCReportSelect.sCustomerName;
			rReportConditionDetail.dtBegingDate=myUCReportSelect.dtBeginDate;
			rReportConditionDetail.dtEndDate=myUCReportSelect.dtEndDate;
			DateTime	dtBeginSaleDate	=	DateTime.Parse("1900-1-1");
			DateTime	dtEndSaleDate	=	dtBeginSaleDate;
			myUCReportSelect.GetBeginSaleDate(ref dtBeginSaleDate,ref dtEndSaleDate);

			dgdDataBind(rReportConditionDetail,dtBeginSaleDate,dtEndSaleDate);
		}

		/// <summary>
		/// 保存为Excel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			// The file name joins the three header labels, so it matches the last query shown.
			String sFileName	=	lblReportName.Text + lblReportTitle.Text + lblStaticsDate.Text;
			CALDETEC.Web.ExportExcel.exportToExcel(Response,Server,dgdReport,sFileName,"","","","");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches only the Load handler; the button handlers are attached in
		/// Page_Load.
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
