/*
 * Shows a detail report titled 代办入伙情况明细表 through the UCReportSelect filter control, adding a
 * totals row and running sequence numbers. Loading and Go follow the same path: read the control,
 * set the heading labels, fetch WaitJoinItemDetail rows from SaleReportDB, convert them to a
 * DataTable and append a row summing six money columns. During binding, dgdReport_ItemDataBound
 * numbers each row in cell 0 and appends "%" to the discount in cell 5. After binding, the last
 * item, which is the totals row, has its number replaced by "合计：". The Excel click exports the
 * grid under a title built from the heading labels.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Web.Include;
using CALDETEC.Web.SystemSetting;
using CALDETEC.Web.Toolkit;


namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// WaitJoinItemReport 的摘要说明。
	/// </summary>
	public class WaitJoinItemReport : System.Web.UI.Page
	{
		#region 自动生成代码
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;

		/// <summary>
		/// Handlers go on the control's buttons on every request because handlers attached in code
		/// do not survive a postback; only the first request binds projects and runs the initial
		/// query.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUCReportSelect.ibtGO.Click +=new ImageClickEventHandler(ibtGO_Click);
			myUCReportSelect.ibtConcertToExcel.Click +=new ImageClickEventHandler(ibtConcertToExcel_Click);
			if(!Page.IsPostBack)
			{
				GetAndSetParameter();
				myUCReportSelect.SetName("办理入伙应完成日期");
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
			this.dgdReport.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdReport_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//获取传入值
		private void GetAndSetParameter()
		{ 
			int nCompanyID;
			// A blank or missing nCompanyID becomes -1; a non-numeric value makes int.Parse throw.
			if(Request.Params["nCompanyID"]!=null && Request.Params["nCompanyID"].Trim()!="")
			{
				nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			}
			else
				nCompanyID=-1;
			myUCReportSelect.ddlProjectBind(nCompanyID);

		}
		private void ParameterInit(int nProjectID,System.DateTime dtBeginDate,System.DateTime dtEndDate)
		{
			lblReportTitle.Text="代办入伙情况明细表";
			//调入后台业务逻辑对象，取得报表数据。
			RealtyProjectsDB objRealtyProjectsDB = new RealtyProjectsDB();
						
			RealtyProjectsDetail objProDetail=objRealtyProjectsDB.GetRealtyProjectsInfo(nProjectID);
			// A null project lookup leaves lblReportName unchanged.
			if(objProDetail!=null)
				lblReportName.Text=objProDetail.sCompanyName+objProDetail.sProjectName;
			lblStaticsDate.Text="统计日期：月（"+dtBeginDate.ToLongDateString()+" ～ "+dtEndDate.ToLongDateString()+"）";

		}

		private void dgdDataBind(ReportConditionDetail rReportConditionDetail)
		{ 
			TraceDebug.nWriteLog(3,"统计报表","rGetWaitJoinItemDetail入口参数：",rReportConditionDetail,typeof(ReportConditionDetail));
			WaitJoinItemDetail[] arrItems=new SaleReportDB().rGetWaitJoinItemDetail(rReportConditionDetail);
			TraceDebug.nWriteLog(3,"统计报表","rGetWaitJoinItemDetail返回参数：",arrItems ,typeof(WaitJoinItemDetail));
			DataTable dt = ArraryToDataTable.rConvertDetailArraryToDataTable(arrItems,typeof(WaitJoinItemDetail));
			// The totals row is appended before DataBind, so it becomes the grid's last item and
			// is numbered by dgdReport_ItemDataBound like any other row.
			dt=AddTotalRow(dt);
			dgdReport.DataSource=dt;
			dgdReport.DataBind();	
			// With 3 data rows the items are numbered 1 to 4, and the fourth item, the totals row,
			// then reads "合计：". An empty result adds no totals row, so nothing is relabelled.
			if(dgdReport.Items.Count>0)
				dgdReport.Items[dgdReport.Items.Count-1].Cells[0].Text="合计：";
		}

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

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
			string title=lblReportName.Text+lblReportTitle.Text+lblStaticsDate.Text;
			CALDETEC.Web.ExportExcel.exportToExcel(Response,Server,dgdReport,title,"","","","");
		}

		private void dgdReport_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and other item types are skipped, so they get no number.
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)	
			{
				try
				{
					// The counter lives in Session["Report_ItemIndex"]: item 0 resets it to 1 and
					// each later item adds 1, so numbering restarts on every binding.
					if(e.Item.ItemIndex==0)
					{
						Session["Report_ItemIndex"]=1;
						e.Item.Cells[0].Text=Session["Report_ItemIndex"].ToString();
					}
					else
					{
						Session["Report_ItemIndex"]=int.Parse(Session["Report_ItemIndex"].ToString())+1;
						e.Item.Cells[0].Text=Session["Report_ItemIndex"].ToString();
					}
					// Any failure in this block, including a dlDiscount value that is not a
					// string, is logged and leaves cell 5 as bound; the sequence number has
					// already been written by then.
					string sTemp=(string)DataBinder.Eval(e.Item.DataItem, "dlDiscount");
					e.Item.Cells[5].Text=sTemp+"%";
				}
				catch(Exception exp)
				{
					TraceDebug.nWriteLog(4,"增加序号","dgdReport_ItemDataBound",exp.Message);
				}
			}
		}
		
		//添加合计行
		private DataTable AddTotalRow(DataTable table)
		{
			// An empty table is returned unchanged, with no totals row.
			if(table.Rows.Count>0)
			{
				int i=0;
				DataRow row;
				// The new row takes the table's schema; only the six summed columns are set, and
				// the rest stay at their defaults.
				DataRow addRow=table.NewRow();
				decimal dlTotalPrices=0;
				decimal dlSaleTotalPrices=0;
				decimal dlAreaCompensateMoney=0;
				decimal dlFirstMoney=0;
				decimal dlMoneyPayed=0;
				decimal dlTakeMoney=0;
				//循环累加计算各栏金额
				for(i=0;i<table.Rows.Count;i++)
				{
					row=table.Rows[i];
					// Each cell is read as text and parsed by GetDecimalValue, so empty or
					// unparseable cells add 0. For example, "100.5", "" and "20" total 120.5.
					dlTotalPrices+=GetDecimalValue(row["dlTotalPrices"].ToString());
					dlSaleTotalPrices+=GetDecimalValue(row["dlSaleTotalPrices"].ToString());
					dlAreaCompensateMoney+=GetDecimalValue(row["dlAreaCompensateMoney"].ToString());
					dlFirstMoney+=GetDecimalValue(row["dlFirstMoney"].ToString());
					dlMoneyPayed+=GetDecimalValue(row["dlMoneyPayed"].ToString());
					dlTakeMoney+=GetDecimalValue(row["dlTakeMoney"].ToString());
				}
				addRow["dlTotalPrices"]=dlTotalPrices.ToString();
				addRow["dlSaleTotalPrices"]=dlSaleTotalPrices.ToString();
				addRow["dlAreaCompensateMoney"]=dlAreaCompensateMoney.ToString();
				addRow["dlFirstMoney"]=dlFirstMoney.ToString();
				addRow["dlMoneyPayed"]=dlMoneyPayed.ToString();
				addRow["dlTakeMoney"]=dlTakeMoney.ToString();
				table.Rows.Add(addRow);
				// AcceptChanges marks every row as unchanged, the totals row included; the table
				// is changed in place, and the same instance is returned.
				table.AcceptChanges();
			}
			return table;
		}
		//传入字符串，用于将字符串转换为decimal类型
		private decimal GetDecimalValue(string sValue)
		{
			// Returns 0 unless CheckData.IfStrToDecimal accepts the text, in which case
			// decimal.Parse converts it.
			decimal bRet=0;
			CheckData objCheckObject=new CheckData();
			if(objCheckObject.IfStrToDecimal(sValue))
				bRet=decimal.Parse(sValue);
			return bRet;
		}

	}
}
