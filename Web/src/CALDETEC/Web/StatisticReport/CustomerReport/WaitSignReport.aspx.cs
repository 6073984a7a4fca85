/*
 * Shows a detail report of contracts still waiting to be signed, with the same filter control and
 * flow as the mortgage report: first load fills the project list from the nCompanyID query value,
 * reads the filter, sets the header and binds, and the Go button repeats this with the new filter.
 * Binding also appends a total row that sums five area and money columns. An ItemDataBound handler
 * numbers each row and adds a percent sign to the discount cell, keeping its running count in
 * Session. After binding, the last row's first cell is overwritten with the total label.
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
	public class WaitSignReport : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//注册页面事件
			myUCReportSelect.ibtGO.Click+=new System.Web.UI.ImageClickEventHandler(ibtGO_Click);
			// Attached on every request because the click events fire after Load on postback.
			myUCReportSelect.ibtConcertToExcel.Click+=new ImageClickEventHandler(ibtConcertToExcel_Click);
			if ( !Page.IsPostBack )
			{

				GetAndSetParameter();
				//在用户控件上设置名称
				myUCReportSelect.SetName("签约应完成日期范围");
				myUCReportSelect.GetValue();	

				//参数初始化
				ParameterInit(myUCReportSelect.nProjectID,myUCReportSelect.dtBeginDate,myUCReportSelect.dtEndDate);
				
				//绑定数据
				ReportConditionDetail rReportConditionDetail=new ReportConditionDetail();
				// Mirrors the copy in ibtGO_Click field for field; keep both lists in step,
				// including the renamed targets nUnitSN, nFloorNO and sHouseName.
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
			this.dgdReport.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdReport_ItemDataBound);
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
				// Blank or missing gives -1 for ddlProjectBind; a non-integer value makes
				// int.Parse throw.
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
			lblReportTitle.Text="待签合同明细表";
			//获得单位名称和项目名称
			RealtyProjectsDetail rRealtyProjectsDetail  = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
			// If the project lookup returns null the name label keeps its previous text.
			if(rRealtyProjectsDetail !=null)
				lblReportName.Text= rRealtyProjectsDetail.sCompanyName+rRealtyProjectsDetail.sProjectName;
			//获得统计日期
			lblStaticsDate.Text = "统计日期：月（"+dtBeginDate.ToLongDateString()+" ～ "+dtEndDate.ToLongDateString()+"）" ;
		}


		private void dgdDataBind(ReportConditionDetail rReportConditionDetail)
		{
			TraceDebug.nWriteLog(3,"统计报表","rGetWaitSignItemDetail入口参数：",rReportConditionDetail,typeof(ReportConditionDetail));
			WaitSignItemDetail[] saleRateDetailArr = new SaleReportDB().rGetWaitSignItemDetail(rReportConditionDetail);
			TraceDebug.nWriteLog(3,"统计报表","rGetWaitSignItemDetail返回参数：",saleRateDetailArr,typeof(WaitSignItemDetail));

			DataTable table = ArraryToDataTable.rConvertDetailArraryToDataTable(saleRateDetailArr,typeof(WaitSignItemDetail));
			// The total row has to be in the table before DataBind so that it becomes the grid's
			// last item, which the label step below relies on.
			table = AddTotalRow(table);
			dgdReport.DataSource=table;
			dgdReport.DataBind();
			// The total row is an Item too, so ItemDataBound already gave it a sequence number;
			// this replaces that number with the total label. With no data rows AddTotalRow adds
			// nothing, the grid is empty, and the guard skips the indexing.
			if (this.dgdReport.Items.Count > 0)
				//合计基数设定
				dgdReport.Items[dgdReport.Items.Count-1].Cells[0].Text = "合计：";
		}

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Runs only on postback; Page_Load binds only on first load, so this is where a
			// changed filter reaches the grid.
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
			string reportTitle = lblReportName.Text + lblReportTitle.Text + lblStaticsDate.Text;
			// Exports the grid as last bound, without a new query, under a title built from the
			// three header labels.
			ExportExcel.exportToExcel(Response,Server,dgdReport,reportTitle,"","","","");
		}

		//为序号赋值
		private void dgdReport_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and other item types are skipped; the appended total row passes this
			// test and is numbered like the rest.
			if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				try
				{
					//为序号赋值
					if (e.Item.ItemIndex == 0)
					{
						// Index 0 resets the counter, so each bind starts again at 1 and later
						// rows add 1 to the stored value; with three data rows plus the total row,
						// cell 0 reads 1, 2, 3 and 4 until the 4 is replaced by the label.
						Session["Report_ItemIndex"] = 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();	//序号
					}
					else
					{
						// Relies on the Session value set at index 0 of this same bind; if it is
						// absent, the exception goes to the catch and the row keeps its existing
						// cell text.
						Session["Report_ItemIndex"] = Int32.Parse(Session["Report_ItemIndex"].ToString())+1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();	//序号
					}

					//处理优惠率，在原始值后面加百分号
					string sDiscount = (string)DataBinder.Eval(e.Item.DataItem, "dlDiscount");
					e.Item.Cells[5].Text = sDiscount+"%";		//优惠率
				}
				catch(System.Exception err)
				{
					// Any failure is logged at level 4 and binding goes on with the next row; a
					// number already written to cell 0 stays even if the discount step failed.
					TraceDebug.nWriteLog(4,"增加序号","dgdReport_ItemDataBound",err.Message);
				}
			}
		}

		//增加最后一行合计，目前只能求总数（如面积、单价）
		private DataTable AddTotalRow(DataTable table)
		{
			// An empty table is returned unchanged, so no total row appears and no label is set.
			if (table.Rows.Count>0)
			{
				int i = 0;
				DataRow rw1;
				// Columns not assigned below stay unset in the total row.
				DataRow rwNew = table.NewRow();		//最后一行合计

				decimal dlTotalBuildArea = 0;		//总面积
				decimal dlTotalUnitPrice = 0;		//总单价
				decimal dlTotalFirstMoney = 0;		//总首期
				decimal dlTotalMoneyPayed = 0;		//总已付款
				decimal dlTotalMoneyPayLeft = 0;	//总应付款

				// Each cell goes through GetDecimalValue, so one that CheckData rejects adds 0
				// instead of stopping the sum; dlBuildArea values 85.5 and 90 give 175.5.
				for (i=0;i<table.Rows.Count;i++)
				{
					rw1 = table.Rows[i];
					dlTotalBuildArea += GetDecimalValue(rw1["dlBuildArea"].ToString());
					dlTotalUnitPrice += GetDecimalValue(rw1["dlSaleUnitPrice"].ToString());
					dlTotalFirstMoney += GetDecimalValue(rw1["dlFirstMoney"].ToString());
					dlTotalMoneyPayed += GetDecimalValue(rw1["dlMoneyPayed"].ToString());
					dlTotalMoneyPayLeft += GetDecimalValue(rw1["dlMoneyPayLeft"].ToString());
				}

				rwNew["dlBuildArea"] = dlTotalBuildArea.ToString();
				rwNew["dlSaleUnitPrice"] = dlTotalUnitPrice.ToString();
				rwNew["dlFirstMoney"] = dlTotalFirstMoney.ToString();
				rwNew["dlMoneyPayed"] = dlTotalMoneyPayed.ToString();
				rwNew["dlMoneyPayLeft"] = dlTotalMoneyPayLeft.ToString();
				table.Rows.Add(rwNew);
				// AcceptChanges commits every row in the table, the new one included, to the
				// Unchanged state before the table is bound.
				table.AcceptChanges();
			}

			return table;
		}
		private decimal GetDecimalValue(string sValue)
		{
			decimal returnDecimalValue = 0;
			// Parses only when CheckData accepts the text; any other input yields 0.
			if (new CheckData().IfStrToDecimal(sValue))
				returnDecimalValue = decimal.Parse(sValue);
			return returnDecimalValue;
		}
	}
}
