/*
 * A page that shows the payment-reminder report (the 催款通知 title), listing amounts owed by due-date
 * range, in a grid that can be exported to Excel. The embedded UCReportSelect control supplies
 * every filter value. The first request binds the control's project list, sets the date-range
 * caption, reads the filters, sets the heading labels and binds the grid. A Query postback repeats
 * the read, label and bind steps. An Export postback turns the current heading labels into a file
 * title and passes the grid to ExportExcel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using CALDETEC.Web.Include;
using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// processMortagageReport 的摘要说明。
	/// </summary>
	public class processMortagageReport :Page 
    {
        protected System.Web.UI.WebControls.Label lblReportTitle;
        protected System.Web.UI.WebControls.Label lblReportName;
        protected System.Web.UI.WebControls.Label lblStaticsDate;
        protected System.Web.UI.WebControls.DataGrid dgdReport;
     
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
        /// <summary>
        /// The filter control. Its nProjectID, region, building, unit, floor, house code, customer
        /// name and date fields are read only after GetValue has been called.
        /// </summary>
        public UCReportSelect myUCReportSelect;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Both handlers are attached again on every load, because handlers added in code do
            // not survive a postback. Load runs before postback events are raised, so the attached
            // handlers still fire.
            myUCReportSelect.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
            myUCReportSelect.ibtConcertToExcel.Click+=new ImageClickEventHandler(ibtConcertToExcel_Click);
            if(!this.Page.IsPostBack)
            {
                // The project dropdown has to be filled before GetValue reads the selections from
                // it.
                GetAndSetParameter();
                myUCReportSelect.SetName("欠款应交日期范围");

                
                myUCReportSelect.GetValue();
                ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);

                //欠款应交日期范围
                ReportConditionDetail reportconditiondetail= new ReportConditionDetail();
                reportconditiondetail.nProjectID=myUCReportSelect.nProjectID;
                reportconditiondetail.nRegionID=myUCReportSelect.nRegionID;
                reportconditiondetail.nBuildingID=myUCReportSelect.nBuildingID;
                reportconditiondetail.nUnitSN=myUCReportSelect.nUnit;
                reportconditiondetail.nFloorNO=myUCReportSelect.nFloor;
                reportconditiondetail.sHouseName=myUCReportSelect.sHouseCode;
                reportconditiondetail.sCustomerName=myUCReportSelect.sCustomerName;
                reportconditiondetail.dtBegingDate=myUCReportSelect.dtBeginDate;
                reportconditiondetail.dtEndDate=myUCReportSelect.dtEndDate;
                dgdDataBind(reportconditiondetail);
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
        /// 设置参数
        /// </summary>
        private void GetAndSetParameter()
        {
            // 设置项目对象
            int nCompanyID;
            // A blank or missing nCompanyID becomes -1. A non-numeric value makes int.Parse throw.
            if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            else
                nCompanyID = -1;
            myUCReportSelect.ddlProjectBind(nCompanyID);
        }

        /// <summary>
        /// Fills the heading labels. The export reuses them as the file title.
        /// </summary>
        private void ParameterInit(int nProjectID,DateTime dtBeginDate,DateTime dtEndDate)
        {
            lblReportTitle.Text="催款通知表";

            RealtyProjectsDetail rRealtyProjectsDetail= new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
            // If the project lookup returns null, the previous lblReportName text stays.
            if (rRealtyProjectsDetail!=null)
                lblReportName.Text= rRealtyProjectsDetail.sCompanyName+rRealtyProjectsDetail.sProjectName;
  
            // Both dates are printed in the server culture's long date format.
            lblStaticsDate.Text="统计日期："+"月（"+dtBeginDate.ToLongDateString()+" ～ "+dtEndDate.ToLongDateString()+"）";
        }
        /// <summary>
        /// 绑定dtg
        /// </summary>
        /// <param name="rReportConditionDetail"></param>
        private void dgdDataBind(ReportConditionDetail rReportConditionDetail)
        {
            // The query object and the returned array are both written to the data-level trace,
            // before and after the data-access call.
            TraceDebug.nWriteLog(DebugLevels.DataLevel, "统计报表", "rGetRptProcessesOweDetail入口参数：", rReportConditionDetail, typeof(ReportConditionDetail));

            RptProcessesOweDetail[] arry = new SaleReportDB().rGetRptProcessesOweDetail(rReportConditionDetail);

            TraceDebug.nWriteLog(DebugLevels.DataLevel, "统计报表", "rGetRptProcessesOweDetail返回参数：", arry, typeof(RptProcessesOweDetail));
            // Converts the typed array with rConvertDetailArraryToDataTable, so the grid can bind
            // to a DataTable.
            DataTable dtbResult = ArraryToDataTable.rConvertDetailArraryToDataTable(arry,typeof(RptProcessesOweDetail));

            dgdReport.DataSource =dtbResult;
            dgdReport.DataBind();
        }

      

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Re-reads the filter control so that each Query click uses the current selections.
            myUCReportSelect.GetValue();
            ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);

            //欠款应交日期范围
            ReportConditionDetail reportconditiondetail= new ReportConditionDetail();
            reportconditiondetail.nProjectID=myUCReportSelect.nProjectID;
            reportconditiondetail.nRegionID=myUCReportSelect.nRegionID;
            reportconditiondetail.nBuildingID=myUCReportSelect.nBuildingID;
            reportconditiondetail.nUnitSN=myUCReportSelect.nUnit;
            reportconditiondetail.nFloorNO=myUCReportSelect.nFloor;
            reportconditiondetail.sHouseName=myUCReportSelect.sHouseCode;
            reportconditiondetail.sCustomerName=myUCReportSelect.sCustomerName;
            reportconditiondetail.dtBegingDate=myUCReportSelect.dtBeginDate;
            reportconditiondetail.dtEndDate=myUCReportSelect.dtEndDate;
            dgdDataBind(reportconditiondetail);
        }


        private void ibtConcertToExcel_Click(object sender, ImageClickEventArgs e)
        { 
            // The file title is the project name, report title and period text, joined in that
            // order. It comes from the labels set by the most recent query.
            string fileTitle=lblReportName.Text+lblReportTitle.Text+lblStaticsDate.Text;           

            // Exports the grid as it is currently bound. The four empty strings fill ExportExcel's
            // remaining arguments.
            ExportExcel.exportToExcel(Response,Server,this.dgdReport,fileTitle,"","","","");
        }
    }
}
