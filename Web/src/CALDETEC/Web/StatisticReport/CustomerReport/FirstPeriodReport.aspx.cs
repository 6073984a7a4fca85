/*
 * Shows the first-payment (首期款) detail report for a project and date range, using the same filter
 * control and button wiring as the mortgage-arrival page. After loading the records it appends a
 * totals row that sums six area and money columns, binds the grid and relabels the last row's
 * first cell as the total. During binding, dgdReport_ItemDataBound writes a running 1-based row
 * number into the first cell, with a Session value as the counter. The same handler shows the
 * discount with a percent sign in two columns. Excel export takes the bound grid, totals row
 * included.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Web;


namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// FirstPeriodReport 的摘要说明。
	/// </summary>
	public class FirstPeriodReport : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myUCReportSelect.ibtGO.Click +=new ImageClickEventHandler(ibtGO_Click);
			myUCReportSelect.ibtConcertToExcel.Click +=new ImageClickEventHandler(ibtConcertToExcel_Click);
			if (!this.Page.IsPostBack)
			{
				this.GetAndSetParameter();
				myUCReportSelect.SetName("认购日期范围");
				myUCReportSelect.GetValue();
				this.ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
				// This is the same condition copy as in ibtGO_Click; keep the two in step.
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
			this.dgdReport.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdReport_ItemDataBound);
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
			lblReportTitle.Text = "首期款明细表";
			RealtyProjectsDetail rRealtyProjectsDetail = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
			if(rRealtyProjectsDetail != null)
			{
				lblReportName.Text = rRealtyProjectsDetail.sCompanyName + rRealtyProjectsDetail.sProjectName;
			}
			lblStaticsDate.Text = "统计日期：月（" + dtBeginDate.ToLongDateString() + " ～ " + dtEndDate.ToLongDateString() + "）";
		}
		/// <summary>
		/// 数据绑定
		/// </summary>
		/// <param name="rReportConditionDetail">报表查询条件实体</param>
		private void  dgdDataBind(ReportConditionDetail rReportConditionDetail)
		{
			TraceDebug.nWriteLog(3,"统计报表","rGetFirstPeriodDetail入口参数：",rReportConditionDetail,typeof(ReportConditionDetail));
			FirstPeriodDetail[] rFirstPeriodDetail = new SaleReportDB().rGetFirstPeriodDetail(rReportConditionDetail);
			TraceDebug.nWriteLog(3,"统计报表","rGetFirstPeriodDetail返回参数：",rFirstPeriodDetail,typeof(FirstPeriodDetail));
			// AddTotalRow then reads the columns dlBuildArea, dlTotalPrices, dlSaleTotalPrices,
			// dlSaleUnitPrice, dlMoneyPayed and dlMoneyPayLeft by name, so the converted table
			// must contain them.
			DataTable myDataTable = ArraryToDataTable.rConvertDetailArraryToDataTable(rFirstPeriodDetail,typeof(FirstPeriodDetail));
			//在MYDATATABLE中加入“合计行”
			myDataTable = AddTotalRow(myDataTable);
			dgdReport.DataSource = myDataTable;
			dgdReport.DataBind();
			// The totals row is the last item, so its first cell, which ItemDataBound had set to a
			// sequence number, is overwritten with the total label. With no records, AddTotalRow
			// adds nothing and the grid stays empty.
			if(dgdReport.Items.Count > 0)
				dgdReport.Items[dgdReport.Items.Count - 1].Cells[0].Text="合计：";
		}

		/// <summary>
		/// 按日按钮
		/// 响应按日按钮的单击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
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
			string paperName=lblReportName.Text + lblReportTitle.Text + lblStaticsDate.Text;
			ExportExcel.exportToExcel(Response,Server,dgdReport,paperName,"","","","");
		}

		/// <summary>
		/// dgdReport_ItemDataBound
		/// 控制datagrid中表格的内容
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgdReport_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//使报表的行intex从1开始计算
			if(e.Item.ItemType == ListItemType.AlternatingItem ||e.Item.ItemType == ListItemType.Item)
			{
				try
				{
					// The counter lives in Session under Report_ItemIndex and so persists between
					// requests. Item 0 resets it to 1 on every bind, and later items add 1 to the
					// stored value, so rows 0, 1 and 2 show 1, 2 and 3.
					if(e.Item.ItemIndex == 0)
					{
						Session["Report_ItemIndex"] = 1;
				        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
					else 
					{
						Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString()) + 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
				    // dlDiscount is read as a string and shown with a percent sign in columns 6
				    // and 12; for example, "95" becomes "95%". Any exception in this block is
				    // logged at level 4, and the row keeps whatever was already written.
				    string discount = (string)DataBinder.Eval(e.Item.DataItem, "dlDiscount" );
					e.Item.Cells[6].Text = discount+"%";
					e.Item.Cells[12].Text = discount+"%";
				}
				catch (Exception ex)
				{
					TraceDebug.nWriteLog(4,"增加序号",
						"dgdReport_ItemDataBound",ex.Message );
				}
			}
		}

		/// <summary>
		/// AddTotalRow
		/// 在表中增加合计行，显示合计的值。
		/// </summary>
		/// <param name="table"></param>
		/// <returns></returns>
		private System.Data.DataTable AddTotalRow(System.Data.DataTable table)
		{
			// An empty table is returned unchanged, so no totals row appears.
			if(table.Rows.Count > 0)
			{
				int i = 0;
				DataRow dr;
				// The new row takes the table's schema; columns other than the six summed ones are
				// left unset.
				DataRow drNew = table.NewRow();
				decimal dlBuildArea = 0;
				decimal dlTotalPrices =0;
				decimal dlSaleTotalPrices = 0;
				decimal dlSaleUnitPrice = 0;
				decimal dlMoneyPayed = 0;
				decimal dlMoneyPayLeft = 0;
				for(i=0;i<table.Rows.Count;i++)
				{
					dr = table.Rows[i];
					// Values that GetDecimalValue rejects count as 0, so rows holding 100.5, a
					// rejected value and 20 total 120.5.
					dlBuildArea = dlBuildArea + GetDecimalValue(dr["dlBuildArea"].ToString());
					dlTotalPrices = dlTotalPrices + GetDecimalValue(dr["dlTotalPrices"].ToString());
					dlSaleTotalPrices = dlSaleTotalPrices + GetDecimalValue(dr["dlSaleTotalPrices"].ToString());
					// The unit price is summed the same way as the other five columns.
					dlSaleUnitPrice = dlSaleUnitPrice + GetDecimalValue(dr["dlSaleUnitPrice"].ToString());
					dlMoneyPayed = dlMoneyPayed + GetDecimalValue(dr["dlMoneyPayed"].ToString());
					dlMoneyPayLeft = dlMoneyPayLeft + GetDecimalValue(dr["dlMoneyPayLeft"].ToString());
				}
				// Totals are written back as text through decimal.ToString, which uses the current
				// culture.
				drNew["dlBuildArea"] = dlBuildArea.ToString();
				drNew["dlTotalPrices"] = dlTotalPrices.ToString();
				drNew["dlSaleTotalPrices"] = dlSaleTotalPrices.ToString();
				drNew["dlSaleUnitPrice"] = dlSaleUnitPrice.ToString();
				drNew["dlMoneyPayed"] = dlMoneyPayed.ToString();
				drNew["dlMoneyPayLeft"] = dlMoneyPayLeft.ToString();
				table.Rows.Add(drNew);
				// AcceptChanges marks the added row as unchanged before the grid binds to the
				// table.
				table.AcceptChanges();
			}
			return table;
		}

		/// <summary>
		/// GetDecimalValue
		/// 将数据转换为Decimal
		/// </summary>
		/// <param name="sValue"></param>
		/// <returns></returns>
		private decimal GetDecimalValue(string sValue)
		{
			decimal dlReturn = 0;
			CALDETEC.Web.Toolkit.CheckData rCheckData = new CALDETEC.Web.Toolkit.CheckData();
			// Only strings that CheckData.IfStrToDecimal accepts are parsed; anything else yields
			// 0, so decimal.Parse never sees input the check rejected.
			if(rCheckData.IfStrToDecimal(sValue))
			{
				dlReturn = decimal.Parse(sValue);
			}
			return dlReturn;
		}
	}
}
