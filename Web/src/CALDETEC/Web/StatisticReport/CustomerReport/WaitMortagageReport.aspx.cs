/*
 * Shows a detail report of mortgage-handling records for one project and date range, driven by the
 * filter user control myUCReportSelect. On first load the nCompanyID query value fills the
 * control's project list, the filter is read, the header labels are set and the grid is bound.
 * Later clicks on the control's Go button repeat the read, header and bind steps with the user's
 * new filter. The Excel button exports what the grid and header labels hold at that moment,
 * without querying again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using Microsoft.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using Word = Microsoft.Office.Interop.Word;
using System.Runtime.Remoting.Channels.Ipc;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Parameter;
using CALDETEC.Common.SystemData;
using CALDETEC.Common.SystemData.Properties;
using CALDETEC.Common.Prints;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Facade;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	public class WaitMortagageReport : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Both handlers are attached on every request, postbacks included, because the
			// control's button click events are raised after Load and would find no handler
			// otherwise.
			myUCReportSelect.ibtGO.Click+=new System.Web.UI.ImageClickEventHandler(ibtGO_Click);
			myUCReportSelect.ibtConcertToExcel.Click+=new ImageClickEventHandler(ibtConcertToExcel_Click);
			if ( !Page.IsPostBack )
			{
				// Binds the control's project list before SetName and GetValue are called on the
				// control below.
				GetAndSetParameter();
				//在用户控件上设置名称
				myUCReportSelect.SetName("办理按揭应完成日期");
				myUCReportSelect.GetValue();	

				//参数初始化
				ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
				
				//绑定数据
				ReportConditionDetail rReportConditionDetail=new ReportConditionDetail();
				// Same field-by-field copy as in ibtGO_Click, so a new filter field has to be
				// added in both places; note that nUnit goes to nUnitSN, nFloor to nFloorNO and
				// sHouseCode to sHouseName.
				rReportConditionDetail.nProjectID=myUCReportSelect.nProjectID;
				rReportConditionDetail.nRegionID = myUCReportSelect.nRegionID;
				rReportConditionDetail.nBuildingID = myUCReportSelect.nBuildingID;
				rReportConditionDetail.nUnitSN = myUCReportSelect.nUnit;
				rReportConditionDetail.nFloorNO = myUCReportSelect.nFloor;
				rReportConditionDetail.sHouseName = myUCReportSelect.sHouseCode;
				rReportConditionDetail.sCustomerName = myUCReportSelect.sCustomerName;
				rReportConditionDetail.dtBegingDate=myUCReportSelect.dtBeginDate;
				rReportConditionDetail.dtEndDate=myUCReportSelect.dtEndDate;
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

		#region 获取传入的参数
		private void GetAndSetParameter()
		{
			int nCompanyID;
			//获取参数
			if((Request.Params["nCompanyID"] !=null)&&(Request.Params["nCompanyID"].Trim()!=""))
			{
				// A missing or blank value gives -1, which is passed to ddlProjectBind as is; a
				// non-blank value that is not an integer makes int.Parse throw.
				nCompanyID= int.Parse(Request.Params["nCompanyID"].ToString());
			}
			else
			{
				nCompanyID=-1;
			}
			//分公司下拉框初始化
			myUCReportSelect.ddlProjectBind(nCompanyID);
		}
		#endregion

		private void ParameterInit(int nProjectID,DateTime dtBeginDate,DateTime dtEndDate)
		{
			//获得报表标题名称
			lblReportTitle.Text="代办按揭明细表";
			//获得单位名称和项目名称
			RealtyProjectsDetail rRealtyProjectsDetail  = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
			// When no project is found the name label is not touched, so the header keeps its
			// earlier or default text.
			if(rRealtyProjectsDetail !=null)
				lblReportName.Text= rRealtyProjectsDetail.sCompanyName+rRealtyProjectsDetail.sProjectName;
			//获得统计日期
			lblStaticsDate.Text = "统计日期：月（"+dtBeginDate.ToLongDateString()+" ～ "+dtEndDate.ToLongDateString()+"）" ;
		}


		private void dgdDataBind(ReportConditionDetail rReportConditionDetail)
		{
			// The filter is logged before the query and the result array after it, both at level 3
			// under the same category.
			TraceDebug.nWriteLog(3,"统计报表","rGetWaitMortagageDetail入口参数：",rReportConditionDetail,typeof(ReportConditionDetail));
			WaitMortagageDetail[] saleRateDetailArr = new SaleReportDB().rGetWaitMortagageDetail(rReportConditionDetail);
			TraceDebug.nWriteLog(3,"统计报表","rGetWaitMortagageDetail返回参数：",saleRateDetailArr,typeof(WaitMortagageDetail));

			// Unlike WaitSignReport, no total row is added here, so the grid shows only the query
			// rows.
			DataTable table = ArraryToDataTable.rConvertArraryToDataTable(saleRateDetailArr,typeof(WaitMortagageDetail));
			dgdReport.DataSource=table;
			dgdReport.DataBind();
		}

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Reads the filter as the user has now set it; this path runs only on postback, where
			// Page_Load skipped its first-load binding.
			myUCReportSelect.GetValue();

			//参数初始化
			ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
			
			//绑定数据
			ReportConditionDetail rReportConditionDetail=new ReportConditionDetail();
			rReportConditionDetail.nProjectID=myUCReportSelect.nProjectID;
			rReportConditionDetail.nRegionID = myUCReportSelect.nRegionID;
			rReportConditionDetail.nBuildingID = myUCReportSelect.nBuildingID;
			rReportConditionDetail.nUnitSN = myUCReportSelect.nUnit;
			rReportConditionDetail.nFloorNO = myUCReportSelect.nFloor;
			rReportConditionDetail.sHouseName = myUCReportSelect.sHouseCode;
			rReportConditionDetail.sCustomerName = myUCReportSelect.sCustomerName;
			rReportConditionDetail.dtBegingDate=myUCReportSelect.dtBeginDate;
			rReportConditionDetail.dtEndDate=myUCReportSelect.dtEndDate;
			dgdDataBind(rReportConditionDetail);
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//转化成Excel
			string reportTitle = lblReportName.Text  + lblReportTitle.Text +lblStaticsDate.Text;
			// The grid is not rebound first, so the export holds the rows from the last bind as
			// restored on postback, and the title is the three header labels joined with no
			// separator.
			ExportExcel.exportToExcel(Response,Server,dgdReport,reportTitle,"","","","");
		}
	}
}
