/*
 * Builds the notarized-contract detail report page. On first load it binds projects from the
 * nCompanyID request value, reads the filter control, fills the title, project and date labels,
 * and binds SaleReportDB.rGetNotarizationDetail results to the grid. The GO button reruns the
 * labels and the query with the chosen filters. The Excel button exports the grid under a name
 * joined from the labels. Rows are shown as returned, with no total row and no numbering.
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
	public class NotarizationReport : System.Web.UI.Page
	{
		/// <summary>
		/// These labels are written by ParameterInit and joined into the export file name.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		/// <summary>
		/// Holds the converted result rows as returned, with no total row.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		/// <summary>
		/// Filter control that supplies the condition values and raises the GO and Excel clicks.
		/// </summary>
		public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;

		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		/// <summary>
		/// Click handlers must be re-added on each request, since postback click events fire after
		/// Load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUCReportSelect.ibtGO.Click += new ImageClickEventHandler(this.ibtGO_Click);
			myUCReportSelect.ibtConcertToExcel.Click +=new ImageClickEventHandler(this.ibtConcertToExcel_Click);
			// The first visit alone runs the query using the control's initial values.
			if (!Page.IsPostBack) 
			{		
				// Fills the project list before GetValue reads from it.
				GetAndSetParameter();
				myUCReportSelect.SetName("办理公证日期范围");
				myUCReportSelect.GetValue();
				ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
				// The same copy is made in ibtGO_Click, so filter changes belong in both places.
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
		/// InitializeComponent wires only Load before base.OnInit, so the grid's rows are not
		/// numbered.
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
		}
		#endregion

		/// <summary>
		/// Uses -1 when nCompanyID is absent or blank, and int.Parse throws on non-numeric text.
		/// The result fills the project list.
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
		/// The project name is replaced only if the lookup finds a record; the date caption follows
		/// the current culture.
		/// </summary>
		private void ParameterInit(int nProjectID,DateTime dtBeginDate,DateTime dtEndDate)
		{
			lblReportTitle.Text = "办理公证合同明细表";
			DataAccess.RealtyProjectsDB myRealtyProjectsDB = new DataAccess.RealtyProjectsDB();
			CALDETEC.Common.Data.RealtyProjectsDetail rRealtyProjectsDetail =myRealtyProjectsDB.GetRealtyProjectsInfo(nProjectID);
			if (rRealtyProjectsDetail != null) 
				lblReportName.Text = rRealtyProjectsDetail.sCompanyName + rRealtyProjectsDetail.sProjectName ;
			lblStaticsDate.Text = "统计日期：月（" + dtBeginDate.ToLongDateString() + " ～ " + dtEndDate.ToLongDateString() + "）";
		}

		private void dgdDataBind(CALDETEC.Common.Data.ReportConditionDetail rReportConditionDetail)
		{
			DataAccess.SaleReportDB mySaleReportDB = new DataAccess.SaleReportDB();

			// The condition and the returned array are written to the level-3 log.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"统计报表","rGetNotarizationDetail入口参数：",
				rReportConditionDetail,typeof(CALDETEC.Common.Data.ReportConditionDetail));
			CALDETEC.Common.Data.NotarizationDetail[] rNotarizationDetail = mySaleReportDB.rGetNotarizationDetail(rReportConditionDetail);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"统计报表","rGetNotarizationDetail返回参数：",
				rNotarizationDetail,typeof(CALDETEC.Common.Data.NotarizationDetail));

			// Converted with rConvertArraryToDataTable and bound directly, without a summing row.
			System.Data.DataTable rdtbData = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rNotarizationDetail,
				typeof(CALDETEC.Common.Data.NotarizationDetail));
			dgdReport.DataSource = rdtbData;
			this.dgdReport.DataBind();
		}

		/// <summary>
		/// Applies the user's current filter choices by rerunning the labels and the query.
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
		/// Exports the grid as currently bound; the file name joins the project, title and date
		/// label texts.
		/// </summary>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strFileName;
			strFileName = lblReportName.Text + lblReportTitle.Text + lblStaticsDate.Text;
			CALDETEC.Web.ExportExcel.exportToExcel(Response,Server,this.dgdReport,strFileName,"","","","");
		}
		 

	}
}
