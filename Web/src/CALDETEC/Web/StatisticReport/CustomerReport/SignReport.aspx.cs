/*
 * Shows a signing detail report (签约明细表) driven by the UCReportSelect user control, which supplies
 * the filters and the Go and Excel buttons. Every request attaches this page's handlers to those
 * buttons. The first request also binds the control's projects for the requested company, labels
 * its date filter, reads its values, fills the heading labels and binds dgdReport. A Go click
 * repeats the read, heading and binding steps with the current filter values. The Excel click
 * exports dgdReport under a title built from the three heading labels.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Web.Include;
using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;
using System.Data.SqlClient;
using System.Data.OleDb;
using CALDETEC.Web.SystemSetting;


namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// SignReport 的摘要说明。
	/// </summary>
	public class SignReport : System.Web.UI.Page
	{
		#region 自动生成代码
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;

		/// <summary>
		/// The button handlers are attached on every request, postbacks included, because handlers
		/// added in code are not kept between requests; without this, Go and Excel clicks would run
		/// no page code.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUCReportSelect.ibtGO.Click +=new ImageClickEventHandler(ibtGO_Click);
			myUCReportSelect.ibtConcertToExcel.Click +=new ImageClickEventHandler(ibtConcertToExcel_Click);
			if(!Page.IsPostBack)
			{
				// Projects are bound for the company before SetName and GetValue run, and the
				// condition below is built only from values read by that GetValue call.
				GetAndSetParameter();
				myUCReportSelect.SetName("签约完成日期范围");
				myUCReportSelect.GetValue();
                
                this.ParameterInit(myUCReportSelect.nProjectID, myUCReportSelect.dtBeginDate, myUCReportSelect.dtEndDate);
				//调入后台业务逻辑对象，取得报表数据。
				//条件参数组装.
				ReportConditionDetail objReportConditionDetail = new ReportConditionDetail();
                objReportConditionDetail.nProjectID = myUCReportSelect.nProjectID;
                objReportConditionDetail.nRegionID = myUCReportSelect.nRegionID;
                objReportConditionDetail.nBuildingID = myUCReportSelect.nBuildingID;
                objReportConditionDetail.nUnitSN = myUCReportSelect.nUnit;
                objReportConditionDetail.nFloorNO = myUCReportSelect.nFloor;
                objReportConditionDetail.sHouseName = myUCReportSelect.sHouseCode;
                objReportConditionDetail.sCustomerName = myUCReportSelect.sCustomerName;
                objReportConditionDetail.dtBegingDate = myUCReportSelect.dtBeginDate;
                objReportConditionDetail.dtEndDate = myUCReportSelect.dtEndDate;

                this.dgdDataBind(objReportConditionDetail);
			}
		}

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		///<summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		///</summary>
		private void InitializeComponent()
		{    
			
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		//获取传入值
		private void GetAndSetParameter()
		{ 
			// A missing, empty or whitespace-only nCompanyID parameter becomes -1; a non-numeric
			// one makes int.Parse throw.
			int nCompanyID;
			if(Request.Params["nCompanyID"]!=null && Request.Params["nCompanyID"].Trim()!="")
			{
				nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			}
			else
				nCompanyID=-1;
			myUCReportSelect.ddlProjectBind(nCompanyID);

		}
		/// <summary>
		/// When GetRealtyProjectsInfo returns null, lblReportName keeps its previous text; the date
		/// range uses ToLongDateString, so its wording follows the current culture.
		/// </summary>
		private void ParameterInit(int nProjectID,System.DateTime dtBeginDate,System.DateTime dtEndDate)
		{
			lblReportTitle.Text="签约明细表";
			//调入后台业务逻辑对象，取得报表数据。
			RealtyProjectsDB objRealtyProjectsDB = new RealtyProjectsDB();
						
			RealtyProjectsDetail objProDetail=objRealtyProjectsDB.GetRealtyProjectsInfo(nProjectID);
			if(objProDetail!=null)
				lblReportName.Text=objProDetail.sCompanyName+objProDetail.sProjectName;
			lblStaticsDate.Text="统计日期：月（"+dtBeginDate.ToLongDateString()+" ～ "+dtEndDate.ToLongDateString()+"）";

		}

		private void dgdDataBind(ReportConditionDetail rReportConditionDetail)
		{ 
			// The condition and the returned array are both passed to TraceDebug, before and after
			// the SaleReportDB call.
			TraceDebug.nWriteLog(3,"统计报表","rGetSignedItemDetail入口参数：",rReportConditionDetail,typeof(ReportConditionDetail));
			SignedItemDetail[] arrItems=new SaleReportDB().rGetSignedItemDetail(rReportConditionDetail);
			TraceDebug.nWriteLog(3,"统计报表","rGetSignedItemDetail返回参数：",arrItems ,typeof(SignedItemDetail));
			dgdReport.DataSource=ArraryToDataTable.rConvertDetailArraryToDataTable(arrItems,typeof(SignedItemDetail));
			dgdReport.DataBind();	
		}

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			// GetValue is called again so that the condition reflects the filters as posted back,
			// not those from the first load.
			myUCReportSelect.GetValue();
			this.ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
            ReportConditionDetail objReportConditionDetail = new ReportConditionDetail();
            objReportConditionDetail.nProjectID = myUCReportSelect.nProjectID;
            objReportConditionDetail.nRegionID = myUCReportSelect.nRegionID;
            objReportConditionDetail.nBuildingID = myUCReportSelect.nBuildingID;
            objReportConditionDetail.nUnitSN = myUCReportSelect.nUnit;
            objReportConditionDetail.nFloorNO = myUCReportSelect.nFloor;
            objReportConditionDetail.sHouseName = myUCReportSelect.sHouseCode;
            objReportConditionDetail.sCustomerName = myUCReportSelect.sCustomerName;
            objReportConditionDetail.dtBegingDate = myUCReportSelect.dtBeginDate;
            objReportConditionDetail.dtEndDate = myUCReportSelect.dtEndDate;

            this.dgdDataBind(objReportConditionDetail);
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The three labels are joined with no separator between them.
			string title=lblReportName.Text+lblReportTitle.Text+lblStaticsDate.Text;
			CALDETEC.Web.ExportExcel.exportToExcel(Response,Server,dgdReport,title,"","","","");
		}

	}
}
