/*
 * Drives a sales-analysis page that shows past and forecast sales for one project. On first load
 * it reads a company ID from the request or the session, fills the project and statistic-point
 * lists, points three chart images at chart-rendering pages and fills an editable forecast grid.
 * The chart and grid methods all read the selected item of both drop-down lists and the session
 * user ID, so both lists must be bound before those methods run. Changing either list redraws
 * everything. The two link buttons fill a second grid with monthly balance data inside a panel,
 * which the close button hides again. An edited forecast row is parsed by cell position, checked,
 * and passed to a business-rules update; on success the grid is rebound.
 */
using System;
using CALDETEC.Common;
using CALDETEC.Web;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.Base;
using System.Data;

/// <summary>
/// 功能：显示预计销售情况
/// </summary>
namespace CALDETEC.Web.SaleAnalysis
{
	/// <summary>
	/// SaleAnalyze 的摘要说明。
	/// </summary>
	public class SaleAnalyze : PageBase
	{

		#region 变量

		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblSaleData;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleCurve;
		protected System.Web.UI.WebControls.Label lblCurve1Title;
		protected System.Web.UI.WebControls.Label lblCurve2Title;
		protected System.Web.UI.WebControls.Label lblCurve3Title;
		protected System.Web.UI.WebControls.Label lblStatPoint;
		protected System.Web.UI.WebControls.DropDownList ddlStatPoint;
		/// <summary>
		/// Chart images. Each ImageUrl is a chart page address whose query string carries the
		/// project, operator, start date and statistic point.
		/// </summary>
		protected System.Web.UI.WebControls.Image ibtSaleCurve1;
		protected System.Web.UI.WebControls.Image ibtSaleCurve2;
		protected System.Web.UI.WebControls.Image ibtSaleCurve3;
		protected System.Web.UI.WebControls.LinkButton lbtSlaeList1;
		protected System.Web.UI.WebControls.DataGrid dgdSaleList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleList;
		protected System.Web.UI.WebControls.Label lblSaleList;
		/// <summary>
		/// Panel holding the monthly list grid. Either list link button shows it and the close
		/// button hides it.
		/// </summary>
		protected System.Web.UI.WebControls.Panel pnlSaleList;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		protected System.Web.UI.WebControls.DataGrid dgdSaleAnalyze;
		protected System.Web.UI.WebControls.LinkButton lbtSlaeList2;


		#endregion 变量定义


		#region 属性
		#endregion 属性

		#region 构造函数
		#endregion 构造函数


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Controls are bound only on the first request. On postbacks they keep their state, and
		/// the event handlers rebind whatever changes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(! Page.IsPostBack)
			{
				GetAndSetParameter();
			}
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are attached in InitializeComponent before the base Init runs. The
			// page-base initialisation then receives this page.
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlStatPoint.SelectedIndexChanged +=new EventHandler(ddlProject_SelectedIndexChanged);
			this.lbtSlaeList1.Click += new System.EventHandler(this.lbtSlaeList1_Click);
			this.lbtSlaeList2.Click += new System.EventHandler(this.lbtSaleList2_Click);
			this.dgdSaleAnalyze.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdSaleAnalyze_CancelCommand);
			this.dgdSaleAnalyze.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdSaleAnalyze_EditCommand);
			this.dgdSaleAnalyze.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdSaleAnalyze_UpdateCommand);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 函数
		/// <summary>
		/// 获得参数并设置控件
		/// </summary>
		private void GetAndSetParameter()
		{
			int nCompanyID;
			// A non-blank nCompanyID request parameter takes precedence over the session value.
			// int.Parse throws on non-integer text, and a missing session value throws on
			// ToString.
			if(Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());

			ddlProjectBind(nCompanyID);
			ddlStatPointBind();

			// These must follow the two list bindings, because each reads SelectedItem from both
			// lists and parses it as an integer.
			DrawSaleCurve1();
			DrawSaleCurve2();
			SaleAnlyzetBind();
		}

		/// <summary>
		/// 绑定项目名称
		/// </summary>
		/// <param name="nCompanyID">项目公司ID</param>
		private void ddlProjectBind(int nCompanyID)
		{
			string [] sFiledName = new string[2];
			string sConditionFiledname = "";
			string sConditionValue = "";
			sFiledName[0] = "nProjectID";		
			sFiledName[1] = "sProjectName";
			sConditionFiledname = "nCompanyID";
			// The condition is passed as text alongside its field name. For example, company 12
			// gives the pair nCompanyID and " = 12".
			sConditionValue = " = " + nCompanyID.ToString();
			RealtyProjectsDB RealtyProjectsDB = new RealtyProjectsDB();
			RealtyProjectsDetail[] RealtyProjectsDetailArray = RealtyProjectsDB.GetRealtyProjectsInfo(sFiledName,sConditionFiledname,sConditionValue);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(RealtyProjectsDetailArray,typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
			// An empty result gets a single placeholder row with value 0. The list therefore
			// always has a selected item for the later int.Parse calls.
			if(dt.Rows.Count == 0)
			{
				DataRow row = dt.NewRow();
				row["nProjectID"] = "0";
				row["sProjectName"] = "没有项目";
				dt.Rows.InsertAt(row,0);
			}
			this.ddlProject.DataValueField = "nProjectID";
			this.ddlProject.DataTextField = "sProjectName";
			this.ddlProject.DataSource = dt;
			this.ddlProject.DataBind();
		}

		/// <summary>
		/// 销售口径数据绑定：
		/// 1、抓取销售口径的FiledName：nID，sParameterValue
		/// 2、ArrayValue： sParameterName，nID，　’StatisticPoint’，＜500
		/// 3、返回：nID，sParameterValue
		/// </summary>
		private void ddlStatPointBind()
		{
			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "ddlStatPointBind()销售口径数据绑定：","*****************************Start");
			string [] sFiledName = new string[2];
			string [] sArrayValue = new string[2];
			string [] sArrayCondition = new string[2];
			
			sFiledName[0] = "nID";		
			sFiledName[1] = "sParameterValue";

			// sArrayValue holds condition field names and sArrayCondition holds their conditions,
			// pair by pair: sParameterName ='StatisticPoint' and nID <500. sFiledName lists the
			// columns returned.
			sArrayValue[0] = "sParameterName";	
			sArrayValue[1] = "nID";

			sArrayCondition[0] = "='StatisticPoint'";
			sArrayCondition[1]="<500";

			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "GetRunTimeParameterInfo()入口参数字段名称:" ,sArrayValue);
			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "GetRunTimeParameterInfo()入口参数字段条件:" ,sFiledName);
			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "GetRunTimeParameterInfo()入口参数条件值:" ,sArrayCondition);

			RunTimeParameterDB RunTimeParameterDB = new RunTimeParameterDB();
			RunTimeParameterDetail[] RunTimeParameterDetailArray = RunTimeParameterDB.GetRunTimeParameterInfo(sFiledName,sArrayValue,sArrayCondition);
			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "GetRunTimeParameterInfo()返回参数：",RunTimeParameterDetailArray,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));

			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(RunTimeParameterDetailArray,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
			// As with projects, an empty result gets one placeholder row, here with value -1, so
			// the list always has a parseable selection.
			if(dt.Rows.Count == 0)
			{
				DataRow row = dt.NewRow();
				row["nID"] = "-1";
				row["sParameterValue"] = "没有值";
				dt.Rows.InsertAt(row,0);
			}
			this.ddlStatPoint.DataValueField = "nID";
			this.ddlStatPoint.DataTextField = "sParameterValue";
			this.ddlStatPoint.DataSource = dt;
			this.ddlStatPoint.DataBind();
			// After binding, the item whose value is "7" is marked selected. If no item has that
			// value, the list's default selection stays.
			for (int i=0; i<ddlStatPoint.Items.Count;i++)
			{
				if (ddlStatPoint.Items[i].Value=="7")
					ddlStatPoint.Items[i].Selected =true;
			}

			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "ddlStatPointBind()销售口径数据绑定：","*****************************End");
		}

		/// <summary>
		/// Covers the six months ending in the current month. For example, current month 8 gives a
		/// start of month 3, and the title spans month 3 to month 8.
		/// </summary>
		private void DrawSaleCurve1()
		{
			int [] nArrayProjectID = new int[125];
			nArrayProjectID[0] = int.Parse(this.ddlProject.SelectedItem.Value);
			int nCompanyID = nArrayProjectID[0];
			int nOperatorID = int.Parse(Session["nUserID"].ToString());
			int nStatPoint = int.Parse(this.ddlStatPoint.SelectedItem.Value);
			DateTime CurrentDate = DateTime.Today;
			DateTime StartDate = CurrentDate.AddMonths(-5);
			lblCurve1Title.Text = StartDate.Year+"年"+StartDate.Month+"月-"+CurrentDate.Year+"年"+CurrentDate.Month+"月销售情况";
			// The start date is sent as ToShortDateString text, so its format follows the current
			// culture.
			ibtSaleCurve1.ImageUrl = "DrawSalseCurve.aspx?nProjectID=" +
								nArrayProjectID[0].ToString() +
								"&nOperatorID="+ nOperatorID.ToString()  +
								"&dtStartDate="+StartDate.ToShortDateString()+
								"&nStatPoint="+nStatPoint.ToString();
		}

		/// <summary>
		/// Same window as DrawSaleCurve1, shifted back six months. For example, current month 8
		/// gives an end of month 2 and a start of month 9 of the previous year, so curves 1 and 2
		/// together span twelve months.
		/// </summary>
		private void DrawSaleCurve2()
		{
			int [] nArrayProjectID = new int[125];
			nArrayProjectID[0] = int.Parse(this.ddlProject.SelectedItem.Value);
			int nCompanyID = nArrayProjectID[0];
			int nOperatorID = int.Parse(Session["nUserID"].ToString());
			int nStatPoint = int.Parse(this.ddlStatPoint.SelectedItem.Value);
			DateTime CurrentDate = DateTime.Today.AddMonths(-6);
			DateTime StartDate = CurrentDate.AddMonths(-5);
			lblCurve2Title.Text = StartDate.Year+"年"+StartDate.Month+"月-"+CurrentDate.Year+"年"+CurrentDate.Month+"月销售情况";
			ibtSaleCurve2.ImageUrl = "DrawCurve2.aspx?nProjectID=" +
				nArrayProjectID[0].ToString() +
				"&nOperatorID="+ nOperatorID.ToString()  +
				"&dtStartDate="+StartDate.ToShortDateString()+
				"&nStatPoint="+nStatPoint.ToString();
		}



		/// <summary>
		/// Forward window: starts next month and ends five months later. For example, current month
		/// 8 gives month 9 through month 2 of the next year. Here CurrentDate is the window start
		/// and StartDate the window end, the reverse of the two curve methods.
		/// </summary>
		private void SaleAnlyzetBind()
		{
			int [] nArrayProjectID = new int[125];
			nArrayProjectID[0] = int.Parse(this.ddlProject.SelectedItem.Value);
			int nCompanyID = nArrayProjectID[0];
			int nOperatorID = int.Parse(Session["nUserID"].ToString());
			int nStatPoint = int.Parse(this.ddlStatPoint.SelectedItem.Value);
			DateTime CurrentDate = DateTime.Today.AddMonths(1);
			DateTime StartDate = CurrentDate.AddMonths(5);
			lblCurve3Title.Text = CurrentDate.Year+"年"+CurrentDate.Month+"月-"+StartDate.Year+"年"+StartDate.Month+"月销售情况";
			// The chart URL receives the window start, which is CurrentDate in this method.
			ibtSaleCurve3.ImageUrl = "DrawSalseCurve3.aspx?nProjectID=" +
				nArrayProjectID[0].ToString() +
				"&nOperatorID="+ nOperatorID.ToString()  +
				"&dtStartDate="+CurrentDate.ToShortDateString()+
				"&nStatPoint="+nStatPoint.ToString();

			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "SaleAnlyzetBind()绑定未来半年预计销售情况：","*****************************Start");
			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "rGetSaleForecastInfo()绑定未来半年预计销售情况入口参数@@@@@@@@@：","nProjectID＝"+nArrayProjectID[0].ToString()+":nOperatorID="+nOperatorID.ToString()+":dtStartDate="+CurrentDate.ToShortDateString()+":dtEndDate"+StartDate.ToShortDateString());

			SaleForecastDB SaleForecastDB = new SaleForecastDB();
			// Forecast rows for the selected project, operator, window and statistic point feed
			// both the log and the grid.
			SaleForecastDetail[] SaleForecastDetailArray = SaleForecastDB.rGetSaleForecastInfo(nArrayProjectID[0],nOperatorID,CurrentDate,StartDate,nStatPoint);
			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "rGetSaleForecastInfo()绑定未来半年预计销售情况返回参数：#######",SaleForecastDetailArray[0],typeof(SaleForecastDetail));

			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(SaleForecastDetailArray,typeof(SaleForecastDetail));
			
			int nTotalCount = dt.Rows.Count;//获取数据表总行数
			int pageSize = this.dgdSaleAnalyze.PageSize;//获取要显示的行数
			int rePage;//计算页数
			int nCurrentPage = dgdSaleAnalyze.CurrentPageIndex;
			int nSelectedIndex = dgdSaleAnalyze.SelectedIndex;
		
			///求页数
			if (nTotalCount%pageSize == 0)
			{
				// Ceiling division. For example, 25 rows with page size 10 gives 2 remainder 5, so
				// 3 pages; 20 rows gives exactly 2 pages.
				rePage = nTotalCount/pageSize;
			}	
			else
			{
				rePage = nTotalCount/pageSize + 1;
			}	
			///让页面索引大于总页数回到首页
			if(nCurrentPage >= rePage || nCurrentPage < 0)
			{
				// Resets a page index left over from an earlier bind that no longer exists, e.g.
				// index 3 when there are only 3 pages. With no rows, rePage is 0, so any index is
				// reset to 0.
				dgdSaleAnalyze.CurrentPageIndex = 0;
			}
			///让数据行索引大于实际数据或等于－1回到首行
			if((nSelectedIndex == -1) || (nSelectedIndex >= nTotalCount))
			{
				// The check compares the selection with the total row count, not with the rows on
				// the current page.
				dgdSaleAnalyze.SelectedIndex = 0;
			}
			///绑定datagrid控件
			dgdSaleAnalyze.DataSource = dt;
			// Binding comes after the index corrections, so the grid never renders an out-of-range
			// page.
			dgdSaleAnalyze.DataBind();

			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "SaleAnlyzetBind绑定未来半年预计销售情况：","*****************************End");
		}

		private void CurrentCellChanged(object sender, System.EventArgs e)
		{
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		/// <summary>
		/// 取消按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}


		/// <summary>
		/// 	执行编辑操作。
		/// </summary>
		/// <param name="source">事件源头控件</param>
		/// <param name="e">传入的事件</param>
		private void dgdSaleAnalyze_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Puts the clicked row into edit mode, which appears only after the rebind reloads the
			// data.
			dgdSaleAnalyze.EditItemIndex = e.Item.ItemIndex;
			SaleAnlyzetBind();

		}
		
		/// <summary>
		/// 执行取消操作。
		/// </summary>
		/// <param name="source">事件源头控件</param>
		/// <param name="e">传入的事件</param>
		private void dgdSaleAnalyze_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// An index of -1 leaves edit mode. The rebind replaces any typed values with stored
			// data.
			dgdSaleAnalyze.EditItemIndex = -1;
			SaleAnlyzetBind();
		}

		/// <summary>
		/// 响应更新功能部分
		/// </summary>
		/// <param name="source">源控件</param>
		/// <param name="e">传入的参数</param>
		private void dgdSaleAnalyze_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Nothing is saved unless every validator on the page passes.
			if(this.Page.IsValid)
			{
				// Cells are read by position, so the grid's column layout defines the mapping. For
				// a 14-cell row, the loop reads TextBoxes in cells 3 to 5, cell 6 is read
				// separately, and cells 7 to 13 are copied as plain text.
				int nCellCount = e.Item.Cells.Count;
				string [] strArray = new string[nCellCount];
				CheckData check = new CheckData();
				SaleForecastDetail SaleForecastDetail = new SaleForecastDetail();
				SaleForecastDetail[] arrySaleForecastDetailArray = new SaleForecastDetail[1];

				strArray[0]=e.Item.Cells[0].Text;
				strArray[1]=e.Item.Cells[1].Text;
				strArray[2]=e.Item.Cells[2].Text;

				// Controls[1] of each editable cell is taken as its TextBox. Any value that fails
				// IfStrToDecimal writes an alert script and returns, leaving the row in edit mode
				// with nothing saved.
				for(int i=3;i<(nCellCount-8);i++)   //数据项
				{
					//检查数据是否合格
					if(check.IfStrToDecimal(((System.Web.UI.WebControls.TextBox)e.Item.Cells[i].Controls[1]).Text))  
					{
						strArray[i]=((System.Web.UI.WebControls.TextBox)e.Item.Cells[i].Controls[1]).Text;
					}
					else
					{
						string strResult;
						strResult="<script language= javascript>alert('请输入正确数据！');</script>"; 
						Response.Write(strResult);
						return;
					}
				}
				//对每项预测返款数据进行检查
				if(check.IfStrToDecimal(((System.Web.UI.WebControls.TextBox)e.Item.Cells[6].Controls[1]).Text))  
				{
					strArray[6]=((System.Web.UI.WebControls.TextBox)e.Item.Cells[6].Controls[1]).Text;
				}
				else
				{
					string strResult;
					strResult="<script language= javascript>alert('请输入正确数据！');</script>"; 
					Response.Write(strResult);
					return;
				}

				// These trailing cells are not editable, so their displayed Text is used as it
				// stands.
				for(int i=nCellCount-7;i<nCellCount;i++)   //没有显示在当前界面的数据项
				{
					strArray[i]=e.Item.Cells[i].Text;
				}
				// The sale count in cell 3 already passed the decimal check, but it must also be
				// an integer because it is stored via int.Parse.
				if(!check.IfStrToInt(strArray[3]))
				{
					string strResult;
					strResult="<script language= javascript>alert('请输入正确数据！');</script>"; 
					Response.Write(strResult);
					return;
				}
				// Decimal fields are rounded to two places with Math.Round's default
				// midpoint-to-even rule. For example, 12.345 becomes 12.34 and 12.355 becomes
				// 12.36.
				SaleForecastDetail.nYearMonth = int.Parse(strArray[0]);
				SaleForecastDetail.nSaleCount = int.Parse(strArray[3]);
				SaleForecastDetail.dlSaleArea = ((System.Math.Round(decimal.Parse(strArray[4]),2)));
				SaleForecastDetail.dlSaleAmount = ((System.Math.Round(decimal.Parse(strArray[5]),2)));
				SaleForecastDetail.dlForecastReturn = ((System.Math.Round(decimal.Parse(strArray[6]),2)));
				SaleForecastDetail.dlForecastReturnTotal = ((System.Math.Round(decimal.Parse(strArray[7]),2)));
				// The project comes from the current drop-down selection, while the operator
				// details below come from the session.
				SaleForecastDetail.nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
				SaleForecastDetail.nUserID = int.Parse(Session["nUserID"].ToString());
				// nSFID is set only when cell 10 holds an integer; otherwise it is left unset on
				// the new detail.
				if(check.IfStrToInt(e.Item.Cells[10].Text))
				{
					SaleForecastDetail.nSFID = int.Parse(e.Item.Cells[10].Text);
				}
				arrySaleForecastDetailArray[0] =SaleForecastDetail;
				OperatorDetail OperatorDetail = new OperatorDetail();
				// Every one of these session keys must be present, or ToString throws before the
				// update is attempted.
				OperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				OperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
				OperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
				OperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();

				TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "更新预测数据：","*****************************Start");
				TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "nUpdateSaleForecast()更新预测数据入口参数：￥￥￥￥",arrySaleForecastDetailArray[0],typeof(SaleForecastDetail));
				
				CALDETEC.BusinessRules.SaleForecastMng SaleForecastMng = new CALDETEC.BusinessRules.SaleForecastMng();
				int nReturnResult = SaleForecastMng.nUpdateSaleForecast(arrySaleForecastDetailArray,OperatorDetail);

				TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "nUpdateSaleForecast()更新预测数据返回值：","nReturnResult="+ nReturnResult.ToString());
				// A negative return is treated as an error code and looked up for a description to
				// show in an alert. Zero or positive counts as success.
				if(nReturnResult < 0)//更新的数据返回值，成功返回1，不成功返回错误代码  
				{
                    ErrorInformationsDB ErrorInformationsDB = new ErrorInformationsDB();
                    ErrorInformationsDetail errorDetail = ErrorInformationsDB.GetErrorInformationsInfo(nReturnResult);
					string strResult;
					strResult="<script language= javascript>alert('操作数据库错误："+errorDetail.sErrorDescription+"');</script>"; 
					Response.Write(strResult);
				}
				else
				{
					// On success the row leaves edit mode, and the rebind shows the saved values.
					dgdSaleAnalyze.EditItemIndex = -1;
					SaleAnlyzetBind();
					TraceDebug.nWriteLog(3, "销售分析（预计销售情况）", "更新预测数据：","*****************************End");
				}
			}
		}

		#endregion

		#region 事件

		/// <summary>
		/// 下拉列表更新触发事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Shared by both drop-downs. It rebuilds both chart URLs and the forecast grid for the
			// new selection, but not the monthly list panel.
			DrawSaleCurve1();
		    DrawSaleCurve2();
			SaleAnlyzetBind();
		}

		/// <summary>
		/// Shows the same six-month window as the first chart in the list grid: the current month
		/// and the five before it.
		/// </summary>
		private void lbtSlaeList1_Click(object sender, System.EventArgs e)
		{
			//获取参数
			int [] nArrayProjectID = new int[125];
			nArrayProjectID[0] = int.Parse(this.ddlProject.SelectedItem.Value);
			int nCompanyID = nArrayProjectID[0];
			int nOperatorID = int.Parse(Session["nUserID"].ToString());
			int nStatPoint = int.Parse(this.ddlStatPoint.SelectedItem.Value);
			DateTime CurrentDate = DateTime.Today;
			DateTime StartDate = CurrentDate.AddMonths(-5);
			//数据显示
			lblSaleList.Text = StartDate.Year+"年"+StartDate.Month+"月-"+CurrentDate.Year+"年"+CurrentDate.Month+"月销售情况";
			SaleListBind(nArrayProjectID[0],nOperatorID,StartDate,CurrentDate,nStatPoint);
			//设置容器显示
			pnlSaleList.Visible = true;
		}

		/// <summary>
		/// Mirrors the second chart's window, ending six months before today and starting five
		/// months earlier.
		/// </summary>
		private void lbtSaleList2_Click(object sender, System.EventArgs e)
		{
			//获取参数
			int [] nArrayProjectID = new int[125];
			nArrayProjectID[0] = int.Parse(this.ddlProject.SelectedItem.Value);
			int nCompanyID = nArrayProjectID[0];
			int nOperatorID = int.Parse(Session["nUserID"].ToString());
			int nStatPoint = int.Parse(this.ddlStatPoint.SelectedItem.Value);
			DateTime CurrentDate = DateTime.Today.AddMonths(-6);
			DateTime StartDate = CurrentDate.AddMonths(-5);
			lblSaleList.Text = StartDate.Year+"年"+StartDate.Month+"月-"+CurrentDate.Year+"年"+CurrentDate.Month+"月销售情况";
			//设置数据
			SaleListBind(nArrayProjectID[0],nOperatorID,StartDate,CurrentDate,nStatPoint);
			//设置容器显示
			pnlSaleList.Visible = true;
		}


		/// <summary>
		/// 绑定销售月报表－销售情况
		/// </summary>
		private void SaleListBind(int nProjectID, int nOperatorID,DateTime dtStartDate,DateTime dtEndDate,int nStatPoint)
		{
			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "SaleListBind()绑定未来半年预计销售情况：","*****************************Start");
			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "rGetSaleMonthBalanceInfo()绑定未来半年预计销售情况入口参数@@@@@@@@@：","nProjectID＝"+nProjectID+":nOperatorID="+nOperatorID+":dtStartDate="+dtStartDate.ToShortDateString()+":dtEndDate"+dtEndDate.ToShortDateString());

			SaleMonthBalanceDB SaleMonthBalanceDB = new SaleMonthBalanceDB();
			// Monthly balance rows for the given project, operator, date window and statistic
			// point.
			SaleMonthBalanceDetail[] SaleMonthBalanceDetail = SaleMonthBalanceDB.rGetSaleMonthBalanceInfo(nProjectID,nOperatorID,dtStartDate,dtEndDate,nStatPoint);
			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "rGetSaleMonthBalanceInfo()绑定未来半年预计销售情况返回参数：#######",SaleMonthBalanceDetail,typeof(SaleForecastDetail));

			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(SaleMonthBalanceDetail,typeof(SaleMonthBalanceDetail));
			int nCount = dt.Rows.Count;
			string sYearMonth = "";
			// Each nYearMonth is rewritten as a label. The first four characters become the year
			// and the next two the month, with 年 and 月 added. A value shorter than six characters
			// makes Substring throw.
			for(int  i = 0; i < nCount; i++)
			{
				sYearMonth = dt.Rows[i]["nYearMonth"].ToString();
				dt.Rows[i]["nYearMonth"] = sYearMonth.Substring(0,4) + "年" +  sYearMonth.Substring(4,2) + "月";
			}

			// Same page and selection correction as the forecast grid, applied to the list grid.
			int nTotalCount = dt.Rows.Count;//获取数据表总行数
			int pageSize = this.dgdSaleList.PageSize;//获取要显示的行数
			int rePage;//计算页数
			int nCurrentPage = dgdSaleList.CurrentPageIndex;
			int nSelectedIndex = dgdSaleList.SelectedIndex;
		
			///求页数
			if (nTotalCount%pageSize == 0)
			{
				rePage = nTotalCount/pageSize;
			}	
			else
			{
				rePage = nTotalCount/pageSize + 1;
			}	
			///让页面索引大于总页数回到首页
			if(nCurrentPage >= rePage || nCurrentPage < 0)
			{
				dgdSaleList.CurrentPageIndex = 0;
			}
			///让数据行索引大于实际数据或等于－1回到首行
			if((nSelectedIndex == -1) || (nSelectedIndex >= nTotalCount))
			{
				dgdSaleList.SelectedIndex = 0;
			}
			///绑定datagrid控件
			dgdSaleList.DataSource = dt;
			dgdSaleList.DataBind();

			TraceDebug.nWriteLog(3, "销售分析（预计销售情况页面层）", "SaleListBind()绑定未来半年预计销售情况","*****************************End");
		}

		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only hides the panel. The list grid keeps its data until a link button rebinds it.
			this.pnlSaleList.Visible = false;
		}


		#endregion
	}
}
