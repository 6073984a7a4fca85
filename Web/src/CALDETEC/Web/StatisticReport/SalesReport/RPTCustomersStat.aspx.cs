/*
 * Builds a customer statistics report for one project over a range of months. On the first request
 * it fills the project, year and month drop-downs, then queries SaleReportDB for the range and
 * binds the rows to dgdSalesReport. It then reads the bound grid cells back to build the query
 * strings for two chart iframes served by ReportChartChildrenFrame.aspx. Changing a year only
 * rebuilds its month list; the grid and charts refresh only from the query button. The Excel
 * export reuses the date label set by the last bind, and three image buttons each toggle a pair of
 * panels.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;

	/// <summary>
	///		销售决策分析
	/// </summary>
	public class RPTCustomersStat : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtQuery          ;
		protected System.Web.UI.WebControls.Label lblTital                ;
		protected System.Web.UI.WebControls.TextBox txtCompanyID          ;
		protected System.Web.UI.WebControls.TextBox txtTotalType          ;
		protected System.Web.UI.WebControls.Image Image5                  ;
		protected System.Web.UI.WebControls.ImageButton btnPage1          ;
		protected System.Web.UI.WebControls.Panel PanPage11               ;
		protected System.Web.UI.WebControls.DataGrid dgdSalesReport       ;
		protected System.Web.UI.WebControls.Panel PanPage1                ;
		protected System.Web.UI.WebControls.Image Image1                  ;
		protected System.Web.UI.WebControls.ImageButton btnPage2          ;
		protected System.Web.UI.WebControls.Panel PanPage21               ;
		protected System.Web.UI.WebControls.Panel PanPage2                ;
		protected System.Web.UI.WebControls.Image Image2                  ;
		protected System.Web.UI.WebControls.ImageButton btnPage3          ;
		protected System.Web.UI.WebControls.Panel PanPage31               ;
		protected System.Web.UI.WebControls.Panel PanPage3                ;
		protected System.Web.UI.WebControls.DropDownList ddlYear          ;
		protected System.Web.UI.WebControls.DropDownList ddlProject       ;
		protected System.Web.UI.WebControls.DropDownList ddlMonth         ;
		protected System.Web.UI.WebControls.DropDownList ddlYearEnd       ;
		protected System.Web.UI.WebControls.DropDownList ddlMonthEnd      ;
		protected System.Web.UI.WebControls.Label lblProjectName          ;
		protected System.Web.UI.WebControls.Label lblDaySale              ;
		protected System.Web.UI.WebControls.Label lblSaleTotalAnaly       ;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel ;
		protected System.Web.UI.WebControls.Label lblStaticsDate		  ;

		#region Event Methods
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Nothing is rebound on postbacks; the event handlers decide what to refresh. The
			// order here matters: month lists read the selected years, and dgdSaleBind reads every
			// drop-down selection.
			if ( !IsPostBack )
			{
				this.ProjectBind();
				this.ListAllYear();
				this.ListAllMonth();
				this.ListAllMonthEnd();
				dgdSaleBind();
				AllPageinit();
			}
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// 合并Excel表格
            string sheetName = this.lblStaticsDate.Text + " 客户统计汇总表";

            // The sheet name comes from lblStaticsDate. It therefore describes the range of the
            // last bind, not a selection changed since without querying.
            ExportExcel.exportToExcel(Response, Server, dgdSalesReport, sheetName, "RPTCustomersStat", "", "", "");
		}
		#endregion

		#region Methods
		/// <summary>
		/// 报表明细信息
		/// </summary>
		private void dgdSaleBind()
		{
			// Sets the header labels first, then derives the date range and binds the grid.
			this.lblProjectName.Text = "项目名称："+this.ddlProject.SelectedItem.Text;

			this.lblStaticsDate.Text = "日期：";
			this.lblStaticsDate.Text+=this.ddlYear.SelectedItem.Value+"年"+this.ddlMonth.SelectedItem.Value+"月";
			this.lblStaticsDate.Text+="～";
			this.lblStaticsDate.Text+=this.ddlYearEnd.SelectedItem.Value+"年"+this.ddlMonthEnd.SelectedItem.Value+"月";

			// The range runs from the first day of the start month to the last day of the end
			// month. For example, year 2004 and month 2 give "2004-2-1", and an end of 2004/2
			// gives "2004-2-29" through DaysInMonth. Text and Value agree here because the lists
			// are bound from int arrays.
			DateTime dateBegin=DateTime.Parse(this.ddlYear.SelectedItem.Text+"-"+this.ddlMonth.SelectedItem.Text+"-"+"1");
			// The end date is the last day of the chosen end month.
			DateTime dateEnd = DateTime.Parse(this.ddlYearEnd.SelectedItem.Value+"-"+this.ddlMonthEnd.SelectedItem.Value+"-"+DateTime.DaysInMonth(int.Parse(this.ddlYearEnd.SelectedItem.Value),int.Parse(this.ddlMonthEnd.SelectedItem.Value)));
			
			SaleReportDB saleDB = new SaleReportDB();
			// The project id is parsed from the selected value, which is "-1" only for the
			// all-projects item that ProjectBind adds.
			DataTable dtSales = saleDB.dtGetRPTCustomersStat(dateBegin,dateEnd,int.Parse(this.ddlProject.SelectedItem.Value));
			this.dgdSalesReport.DataSource=dtSales;
			this.dgdSalesReport.DataBind();

			// This must follow DataBind, because DataAnaly reads the grid's rendered items rather
			// than dtSales.
			DataAnaly();
		
		}

		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dgdSaleBind();			
		}

		private void ddlYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
	
			// Rebuilds the start-month list so its length matches the newly chosen year; the
			// report itself is not rebound.
			ListAllMonth();		
		}

		private void ddlYearEnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
	
			ListAllMonthEnd();		
		}
		
		private void DataAnaly()
		{
			// Each series string starts with the row count, followed by one comma-separated value
			// per row. For example, two rows named A and B with rates "0.5" and a non-numeric cell
			// give varsNewCount "2,0.5,0" and varTitleNames "2,A,B". When there are no rows, the
			// chart labels are not touched.
			int iRow= this.dgdSalesReport.Items.Count;
			if (iRow>0)
			{
				int i=0;
				string varsNewCount=System.Convert.ToString(iRow);
				string varNewCusCount=System.Convert.ToString(iRow);
				string varCusCount=System.Convert.ToString(iRow);
				string varDealCusCount=System.Convert.ToString(iRow);
				string varTitleNames=System.Convert.ToString(iRow);
				string vartitleName="";
				string varsNewSincerity="";
				string varsSincerity="";
				string varsSignContract="";
				string varsNewSignContract="";

				for(i=0;i<iRow;i++)
				{
					varsNewSincerity=this.dgdSalesReport.Items[i].Cells[7].Text;  //成交概率
					varsSincerity=this.dgdSalesReport.Items[i].Cells[2].Text;  //新增客户数
					varsSignContract=this.dgdSalesReport.Items[i].Cells[3].Text;  //成交客户数
					varsNewSignContract=this.dgdSalesReport.Items[i].Cells[4].Text;  //新增客户成交数
					vartitleName=this.dgdSalesReport.Items[i].Cells[0].Text;	//数据段名称
					if (vartitleName!= null)
					{
						// A cell that fails the numeric check is written as 0, and an empty name
						// is also written as 0. This keeps every series at one entry per category,
						// in row order.
						if (CheckDecimal(varsNewSincerity))

							varsNewCount=varsNewCount+","+varsNewSincerity;
						else
							varsNewCount=varsNewCount+",0";
						if(CheckInt(varsSincerity))
							varNewCusCount=varNewCusCount+","+varsSincerity;
						else
							varNewCusCount=varNewCusCount+",0";
						
						if(CheckInt(varsSignContract))
							varCusCount=varCusCount+","+varsSignContract;
						else
							varCusCount=varCusCount+",0";
						
						if(CheckInt(varsNewSignContract))
							varDealCusCount=varDealCusCount+","+varsNewSignContract;
						else
							varDealCusCount=varDealCusCount+",0";

						//数据段
						
						if(vartitleName!="")
							varTitleNames=varTitleNames+","+vartitleName;
						else
							varTitleNames=varTitleNames+",0";
					}
				}

				// Builds the first chart as a single series from grid column 7, with the row names
				// as categories.
				string strSaleAnalysable="RptWidth=760&RptHeight=250&" +
					"Sharpe=3&DisplayLable=1&DisplayValue2Percent=4&" +
					"RptSeriesName=1,新增客户成交率&" +
					"ChartTitle=新增客户成交率&RptCategories="+
					varTitleNames+"&RptValues="+varsNewCount+"";
				// The label text is raw iframe markup, so the chart page is embedded with the
				// parameters in its query string.
				lblDaySale.Text="<IFRAME language='C#' id='SaleAnalysableFrame' style='BACKGROUND-COLOR: transparent' name='SaleAnalysableMain' marginWidth='0'"+
					" marginHeight='0' src='ReportChartChildrenFrame.aspx?"+strSaleAnalysable+"' frameBorder='0' width='100%'"+
					" scrolling='no' height='100%' runat='server'></IFRAME>";

				// Builds the second chart from three series joined by semicolons, each prefixed
				// with the row count. The "3," in RptSeriesName likewise leads with the number of
				// series names that follow.
				string strSaleTotalIfce = "RptWidth=760&RptHeight=250&"+
					"Sharpe=10&SetExtrudeAngle=3&DisplayLable=2&DisplayValue2Percent=0&"+
					"RptSeriesName=3,新增客户,成交客户,新增客户成交&ChartTitle=客户数量变化柱状图&"+
					"RptCategories="+varTitleNames+"&"+
					"RptValues="+varNewCusCount+";"+varCusCount+";"+varDealCusCount+"";

				lblSaleTotalAnaly.Text = "<IFRAME language='C#' id='SincerSaleFrame' style='BACKGROUND-COLOR: transparent' name='SincerSaleMain' marginWidth='0'"+
					" marginHeight='0' src='ReportChartChildrenFrame.aspx?"+strSaleTotalIfce+"' frameBorder='0' width='100%'"+
					" scrolling='no' height='100%' runat='server'></IFRAME>";
			}

		}
		/// <summary>
		/// 判断是整方式
		/// </summary>
		/// <param name="strValue"></param>
		/// <returns></returns>
		private bool CheckInt(string strValue)
		{
			// Returns true only when int.Parse succeeds. Any exception gives false, so "12" passes
			// while "3.5", an empty string or null fails.
			int ss;
			bool flag=true;
			try
			{
				ss=int.Parse(strValue);
			}
			catch
			{
				flag=false;
			}
			return flag;
		}
			
		private bool CheckDecimal(string strValue)
		{
			// Uses float.Parse, so "0.25" passes while non-numeric text fails. The decimal
			// separator accepted follows the current culture.
			float ss;
			bool flag=true;
			try
			{
				ss=float.Parse(strValue);
			}
			catch
			{
				flag=false;
			}
			return flag;
		}
		
		#region 2004-03-18

		/// <summary>
		/// init all page
		/// </summary>
		private void AllPageinit()
		{
			// Opens panel 1 and collapses panels 2 and 3. Within each pair, PanPageN and PanPageN1
			// are set to opposite visibility, and the button image marks the open (tan-08) or
			// closed (tan-07) state.
			this.PanPage1.Visible = true;
			this.PanPage11.Visible = false;
			this.btnPage1.ImageUrl="../../Images/tan-08.gif";
			this.PanPage2.Visible = false;
			this.PanPage21.Visible = true;
			this.btnPage2.ImageUrl="../../Images/tan-07.gif";
			this.PanPage3.Visible = false;
			this.PanPage31.Visible = true;
			this.btnPage3.ImageUrl="../../Images/tan-07.gif";
		}

		private void btnPage1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Flips both panels of the pair and the icon together, which keeps exactly one panel
			// of the pair visible.
			if (PanPage1.Visible)
			{
				this.PanPage1.Visible = false;
				this.PanPage11.Visible = true;
				this.btnPage1.ImageUrl="../../Images/tan-07.gif";
								
			}
			else
			{
				this.PanPage1.Visible = true;
				this.PanPage11.Visible = false;
				this.btnPage1.ImageUrl="../../Images/tan-08.gif";
			}
		}

				
		/// <summary>
		/// Same toggle as btnPage1_Click, applied to the second panel pair.
		/// </summary>
		private void btnPage2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (PanPage2.Visible)
			{
				this.PanPage2.Visible = false;
				this.PanPage21.Visible = true;
				this.btnPage2.ImageUrl="../../Images/tan-07.gif";
			}
			else
			{
				this.PanPage2.Visible = true;
				this.PanPage21.Visible = false;
				this.btnPage2.ImageUrl="../../Images/tan-08.gif";
			}
		}

		
		/// <summary>
		/// Same toggle as btnPage1_Click, applied to the third panel pair.
		/// </summary>
		private void btnPage3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (PanPage3.Visible)
			{
				this.PanPage3.Visible = false;
				this.PanPage31.Visible = true;
				this.btnPage3.ImageUrl= "../../Images/tan-07.gif";
								
			}
			else
			{
				this.PanPage3.Visible = true;
				this.PanPage31.Visible = false;
				this.btnPage3.ImageUrl= "../../Images/tan-08.gif";
			}
		}
		#endregion

		#endregion

		#region Web 窗体设计器生成的代码

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so Page_Load and the click handlers are
			// attached before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlYear.SelectedIndexChanged += new System.EventHandler(this.ddlYear_SelectedIndexChanged);
			this.ddlYearEnd.SelectedIndexChanged += new System.EventHandler(this.ddlYearEnd_SelectedIndexChanged);
			this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
			this.btnPage1.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage1_Click);
			this.btnPage2.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage2_Click);
			this.btnPage3.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage3_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 2004-03-19
	
		/// <summary>
		/// 项目名称
		/// </summary>
		private void ProjectBind()
		{

			//=== 取出项目下拉框
			string[] strFields		= new string[]{"nProjectID","sProjectName"};

			string strOrder = "";
			string strFilter = "";

			RealtyProjectsDB tworealPro = new RealtyProjectsDB();
			RealtyProjectsDetail[] aryRealtyProjects = tworealPro.GetRealtyProjectsInfo(strFields,strOrder,strFilter);
			// Converts the project array into a DataTable so the drop-down can bind its id and
			// name columns.
			DataTable dtRealtyProjects= ArraryToDataTable.rConvertArraryToDataTable(aryRealtyProjects,typeof(RealtyProjectsDetail));
			this.ddlProject.DataSource = dtRealtyProjects;
			this.ddlProject.DataValueField = "nProjectID";
			this.ddlProject.DataTextField = "sProjectName";
			this.ddlProject.DataBind();
			// The all-projects item with value -1 is inserted only when the converted table is
			// null.
			if (dtRealtyProjects == null) ddlProject.Items.Insert(0,new ListItem("--所有项目--","-1"));
			if (!IsPostBack) this.ddlProject.SelectedIndex=0;
		}
		
		/// <summary>
		/// 绑定所有年,缺省当前年,且之前五年
		/// </summary>
		private void ListAllYear()
		{
			// Slot i holds curYear-i, giving the descending list Y, Y-1, …, Y-4 for current year
			// Y. Both year lists bind the same array and default to index 0, the current year.
			int[] intYears=new int[5];
			int curYear=DateTime.Now.Year;
			for (int i=4;i>=0;i--)
			{				
				intYears[i]=curYear-i;
			}

			this.ddlYear.DataSource =intYears ;
			this.ddlYear.DataBind();
			if (ddlYear.SelectedIndex==-1) ddlYear.SelectedIndex =0;
			
			this.ddlYearEnd.DataSource =intYears ;
			this.ddlYearEnd.DataBind();
			if (ddlYearEnd.SelectedIndex==-1) ddlYearEnd.SelectedIndex =0;

		}

		private void ListAllMonth()
		{
			int MonthNum=12;
			// For the current year, the list stops at the current month; for example, month 5
			// gives 1..5. Other years get 1..12, and the default selection is January.
			if (int.Parse(this.ddlYear.SelectedItem.Text)==DateTime.Now.Year)
			{
				MonthNum=DateTime.Now.Month;				
			}
			int[] intMonths=new int[MonthNum];
			for (int i=0;i<MonthNum;i++)
			{				
				intMonths[i]=i+1;
			}
			this.ddlMonth.DataSource =intMonths;
			this.ddlMonth.DataBind();
			if (ddlMonth.SelectedIndex==-1) ddlMonth.SelectedIndex =0;
		}

		private void ListAllMonthEnd()
		{
			int MonthNum=12;
			// Mirrors ListAllMonth for the end year. With both defaults, the first report covers
			// January of the current year through the end of January.
			if (int.Parse(this.ddlYearEnd.SelectedItem.Text)==DateTime.Now.Year)
			{
				MonthNum=DateTime.Now.Month;				
			}
			int[] intMonths=new int[MonthNum];
			for (int i=0;i<MonthNum;i++)
			{				
				intMonths[i]=i+1;
			}
			this.ddlMonthEnd.DataSource =intMonths;
			this.ddlMonthEnd.DataBind();
			if (ddlMonthEnd.SelectedIndex==-1) ddlMonthEnd.SelectedIndex =0;
		}
		#endregion
	}

}
