/*
 * Builds a project sales statistics page. On the first request it fills the project, year, month
 * and sales point lists, queries SaleReportDB for the chosen range and binds the result to a grid.
 * DataAnaly then reads the bound grid cells back, turns chosen columns into comma-separated
 * series, and embeds two chart iframes whose query strings carry those series. After that, only
 * the query button reruns the query, and a change of year rebuilds the matching month list. The
 * Excel button exports the grid, and the four page buttons show or hide panels.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;

using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// RPTProjectStat 的摘要说明。
	/// </summary>
	public class RPTProjectStat : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton btnPage1;
		protected System.Web.UI.WebControls.Panel PanPage11;
		protected System.Web.UI.WebControls.DataGrid dgdSalesReport;
		protected System.Web.UI.WebControls.Panel PanPage1;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.ImageButton btnPage2;
		protected System.Web.UI.WebControls.Panel PanPage21;
		/// <summary>
		/// lblDaySale here and lblSaleTotalAnaly below receive raw iframe markup built by DataAnaly
		/// rather than plain text.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblDaySale;
		protected System.Web.UI.WebControls.Label lblDaySincerSale;
		protected System.Web.UI.WebControls.Panel PanPage2;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.ImageButton btnPage3;
		protected System.Web.UI.WebControls.Panel PanPage31;
		protected System.Web.UI.WebControls.Label lblSaleTotalAnaly;
		protected System.Web.UI.WebControls.Label lblSinereSaleTotal;
		protected System.Web.UI.WebControls.Panel PanPage3;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.ImageButton btnPage4;
		protected System.Web.UI.WebControls.Panel PanPage41;
		protected System.Web.UI.WebControls.Label lblSaleRate;
		protected System.Web.UI.WebControls.Label lblAveragePrice;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.DropDownList ddlYearEnd;
		protected System.Web.UI.WebControls.DropDownList ddlMonthEnd;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.DropDownList ddlSalesPointID;
		protected System.Web.UI.WebControls.Label lblTital;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.Label lblTotalCount;
		protected System.Web.UI.WebControls.Label lblTotalArea;
		/// <summary>
		/// Besides showing the queried range, this label's text becomes the title of the Excel
		/// export.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.Panel PanPage4;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// All binding runs only on the first request, and the order matters. Each month list
			// reads the selected year, and dgdSaleBind reads every dropdown, so the query must
			// come after all the lists are filled.
			if (!IsPostBack)
			{
				ProjectBind();
				ListAllYear();
				ListAllMonth();
				ListAllMonthEnd();
				InitSalesPoint();
				dgdSaleBind();
				AllPageinit();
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
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlYear.SelectedIndexChanged += new System.EventHandler(this.ddlYear_SelectedIndexChanged);
			this.ddlYearEnd.SelectedIndexChanged += new System.EventHandler(this.ddlYearEnd_SelectedIndexChanged);
			this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.btnPage1.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage1_Click);
			this.btnPage2.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage2_Click);
			this.btnPage3.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage3_Click);
			this.btnPage4.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage4_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void ProjectBind()
		{
			RealtyProjectsDB project = new RealtyProjectsDB();
			string[] fields = {"nProjectID","sProjectName"};
			string strRealtyID = "";
			string strOrder = "";
			// Only the id and name columns are requested; the realty id and order arguments are
			// passed as empty strings.
			RealtyProjectsDetail[] theProjectArr = project.GetRealtyProjectsInfo(fields,strRealtyID,strOrder);
			DataTable dtProject = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(theProjectArr, typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
			ddlProject.DataSource = dtProject;
			ddlProject.DataValueField = "nProjectID";
			ddlProject.DataTextField = "sProjectName";
			ddlProject.DataBind();
			// The "all projects" entry with value -1 is added whenever the conversion returns
			// a table.
			if(dtProject!=null)
				ddlProject.Items.Insert(0,new ListItem("--所有项目--","-1"));

			// ProjectBind is only called on the first request, so this condition holds and the
			// first item is selected; that item is the all-projects entry whenever it was
			// inserted.
			if(!IsPostBack)
				ddlProject.SelectedIndex = 0;
		}
		//列出所有年份
		private void ListAllYear()
		{
			// This gives five years ending at the current one, newest first. With current year Y
			// the list is Y, Y-1, Y-2, Y-3, Y-4, so index 0 is the current year.
			int[] yearItems = new int[5];
			int nowYear = System.DateTime.Now.Year;
			for (int i = 4; i >= 0; i--)
			{
				yearItems[i] = nowYear - i;
			}
			ddlYear.DataSource = yearItems;
			ddlYear.DataBind();
			
			// If binding left nothing selected, the current year is chosen; the end-year list
			// below gets the same array and the same default.
			if (ddlYear.SelectedIndex == -1)
			{
				ddlYear.SelectedIndex = 0;
			}
			ddlYearEnd.DataSource = yearItems;
			ddlYearEnd.DataBind();
			
			if (ddlYearEnd.SelectedIndex == -1)
			{
				ddlYearEnd.SelectedIndex = 0;
			}
		}

		//列出所有月份
		private void ListAllMonth()
		{
			int monthVal = 12;
			// Months run only up to the current month when the selected start year is the current
			// year; any earlier year gets all twelve. E.g. with the current month at 3, choosing
			// the current year yields 1, 2, 3.
			if (int.Parse(ddlYear.SelectedItem.Text) == System.DateTime.Now.Year)
			{
				monthVal = System.DateTime.Now.Month;
			}
			
			int[] monthItems = new int[monthVal];
			for (int i = 0; i < monthVal; i++)
				monthItems[i] = i+1;

			ddlMonth.DataSource = monthItems;
			ddlMonth.DataBind();
			
			if (ddlMonth.SelectedIndex == -1)
			{
				ddlMonth.SelectedIndex = 0;
			}
		}

		//列出所有月份
		private void ListAllMonthEnd()
		{
			int monthVal = 12;
			// This follows the same rule as ListAllMonth, but is driven by the end-year list and
			// fills the end-month list.
			if (int.Parse(ddlYearEnd.SelectedItem.Text) == System.DateTime.Now.Year)
			{
				monthVal = System.DateTime.Now.Month;
			}
			
			int[] monthItemsEnd = new int[monthVal];
			for (int i = 0; i < monthVal; i++)
				monthItemsEnd[i] = i+1;

			ddlMonthEnd.DataSource = monthItemsEnd;
			ddlMonthEnd.DataBind();
			
			if (ddlMonthEnd.SelectedIndex == -1)
			{
				ddlMonthEnd.SelectedIndex = 0;
			}
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The title reuses the date label text last written by dgdSaleBind.
			string strTitle = lblStaticsDate.Text + " 项目销售统计表";
			ExportExcel.exportToExcel(this.Response,this.Server,dgdSalesReport,strTitle,"RPTProjectStat","","","");
		}

		private void InitSalesPoint()
		{
			string[] strFields={"nID","sParameterValue"};
			string[] strKey = {"sParameterName"};
			// The value string carries both the comparison operator and the quoted literal for the
			// sParameterName key.
			string[] strValue = {"='StatisticPoint'"};			
			CALDETEC.DataAccess.RunTimeParameterDB pRunTimeParameterDAL = new CALDETEC.DataAccess.RunTimeParameterDB();
			CALDETEC.Common.Data.RunTimeParameterDetail[] Items = pRunTimeParameterDAL.GetRunTimeParameterInfo(strFields,strKey,strValue);
			DataTable dtItems = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Items,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));

			// No all-points entry is added here, so the first sales point is selected by default
			// and dgdSaleBind filters by its id. dgdSaleBind reads SelectedItem.Value, so this
			// list needs at least one row.
			ddlSalesPointID.DataSource = dtItems;
			ddlSalesPointID.DataValueField = "nID";
			ddlSalesPointID.DataTextField = "sParameterValue";
			ddlSalesPointID.DataBind();			
		}

		private void dgdSaleBind()
		{
			lblProject.Text = "项目名称："+ddlProject.SelectedItem.Text;
			lblStaticsDate.Text = "日期："+this.ddlYear.SelectedItem.Value + "年" + this.ddlMonth.SelectedItem.Value + "月";
			lblStaticsDate.Text += "～";
			lblStaticsDate.Text += this.ddlYearEnd.SelectedItem.Value + "年" + this.ddlMonthEnd.SelectedItem.Value + "月";
			// The range starts on day 1 of the start month; e.g. year Y and month 4 are parsed
			// from "Y-4-1".
			DateTime StartDate = System.DateTime.Parse(ddlYear.SelectedItem.Text + "-" + ddlMonth.SelectedItem.Text + "-" + "1");
			// The end is fixed at day 28 of the end month whatever that month's length; e.g. end
			// month 2 becomes "Y-2-28".
			DateTime EndDate = System.DateTime.Parse(ddlYearEnd.SelectedItem.Value + "-" + ddlMonthEnd.SelectedItem.Value + "-" + "28");
			// A project value of -1 comes from the all-projects entry inserted in ProjectBind;
			// both ids are parsed from the list values.
			DataTable dt = new SaleReportDB().dtGetRPTProjectStat(StartDate,EndDate,int.Parse(ddlProject.SelectedItem.Value),int.Parse(ddlSalesPointID.SelectedItem.Value));
			dgdSalesReport.DataSource = dt;	
			dgdSalesReport.DataBind();	
			// DataAnaly reads the grid's rendered items, so it must run after DataBind.
			DataAnaly();
		}

		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dgdSaleBind();
		}

		/// <summary>
		/// Only the start-month list is rebuilt; the grid keeps its data until the query button is
		/// pressed.
		/// </summary>
		private void ddlYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListAllMonth();
		}

		private void ddlYearEnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListAllMonthEnd();
		}

		//数据分析
		private void DataAnaly()
		{
			int rowCount = dgdSalesReport.Items.Count;
			// With no rows, both chart labels keep whatever text they already held.
			if(rowCount > 0)
			{
				int i=0;
				
				// Each series string starts with the row count, followed by one comma-separated
				// value per row. E.g. two rows with rate cells "0.5" and "n/a" give "2,0.5,0".
				string strDaySaleData = System.Convert.ToString(rowCount);
				string strSaleCount = System.Convert.ToString(rowCount);
				string strSincerCount = System.Convert.ToString(rowCount);
				string strDealCount = System.Convert.ToString(rowCount);
				string strDate = System.Convert.ToString(rowCount);

				string strSaleRate = "";
				string strStaticsDate = "";
				string strSaleCountTemp = "";
				string strSincerCountTemp = "";
				string strDealCountTemp = "";
				string strResult = "";
				string Temp = "";
				i=0;
				while(i < rowCount)
				{
					// Columns are read by position: 0 is the category label, 2 to 4 are the three
					// counts and 7 is the rate. Reordering the grid columns therefore changes what
					// the charts plot.
					strSaleRate = dgdSalesReport.Items[i].Cells[7].Text;
					strSaleCountTemp = dgdSalesReport.Items[i].Cells[2].Text;
					strSincerCountTemp = dgdSalesReport.Items[i].Cells[3].Text;
					strDealCountTemp = dgdSalesReport.Items[i].Cells[4].Text;
					strStaticsDate =dgdSalesReport.Items[i].Cells[0].Text;
					if(strStaticsDate !=null)
					{
						// A cell that doesn't parse is replaced by 0, so every series keeps one
						// entry per row and stays aligned with the category list.
						if(CheckDecimal(strSaleRate))
							strDaySaleData += "," + strSaleRate;
						else
							strDaySaleData += ",0";
						
						if(CheckInt(strSaleCountTemp))
							strSaleCount += "," + strSaleCountTemp;
						else
							strSaleCount += ",0";
						
						if(CheckInt(strSincerCountTemp))
							strSincerCount += "," + strSincerCountTemp;
						else
							strSincerCount += ",0";
						
						if(CheckInt(strDealCountTemp))
							strDealCount += "," + strDealCountTemp;
						else
							strDealCount += ",0";
						
						// An empty date cell becomes the category "0".
						if(strStaticsDate !="")
							strDate += "," + strStaticsDate;
						else
							strDate += ",0";
					}
					i++;
				}
				//客户成交率趋势（日）
				Temp = "RptWidth=760&RptHeight=250&Sharpe=3&DisplayLable=1&DisplayValue2Percent=4&RptSeriesName=1,新增客户成交率&ChartTitle=新增客户成交率&RptCategories="
					+ strDate + "&RptValues=" + strDaySaleData + "";
				strResult = Temp;
				// The query string is placed into the iframe src as built. The leading number in
				// RptSeriesName matches the number of series names that follow it.
				this.lblDaySale.Text = "<IFRAME language='C#' id='SaleAnalysableFrame' style='BACKGROUND-COLOR: transparent' name='SaleAnalysableMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" + Temp + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				//客户数量走势
				Temp = "RptWidth=760&RptHeight=250&Sharpe=10&SetExtrudeAngle=3&DisplayLable=2&DisplayValue2Percent=0&RptSeriesName=3,新增客户,成交客户,新增客户成交&ChartTitle=客户数量变化柱状图&RptCategories=" 
					+ strDate + "&RptValues=" + strSaleCount + ";" + strSincerCount + ";" + strDealCount;
				strResult = Temp;
				// RptValues joins the three count series with semicolons, in the same order as
				// their names in RptSeriesName; each series begins with the same row count.
				this.lblSaleTotalAnaly.Text = "<IFRAME language='C#' id='SincerSaleFrame' style='BACKGROUND-COLOR: transparent' name='SincerSaleMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?" 
					+ Temp + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}
		}

		/// <summary>
		/// Returns true only when int.Parse succeeds; any exception, from null, empty, non-numeric
		/// or out-of-range text, yields false.
		/// </summary>
		private bool CheckInt(string strValue)
		{
			bool rtnValue = true;
			try
			{
				int TempInt = int.Parse(strValue);
			}
			catch
			{
				rtnValue = false;
			}
    		return rtnValue;
		}

		/// <summary>
		/// Uses float.Parse, so text such as "0.5" or "12" passes, while text with extra
		/// characters, such as a trailing percent sign, fails.
		/// </summary>
		private bool CheckDecimal(string strValue)
		{
			bool rtnValue = true;
			try
			{
				float TempDec = float.Parse(strValue);
			}
			catch
			{
				rtnValue = false;
			}
    		return rtnValue;
		}

		private void AllPageinit()
		{
			// Initial layout: panel 1 is expanded and panels 2 to 4 are collapsed. Each PanPageN1
			// partner is shown exactly when its PanPageN is hidden, and a button's image is tan-08
			// when its panel is expanded and tan-07 when it is collapsed.
			this.PanPage1.Visible = true;
			this.PanPage11.Visible = false;
			this.btnPage1.ImageUrl = "../../Images/tan-08.gif";

			this.PanPage2.Visible = false;
			this.PanPage21.Visible = true;
			this.btnPage2.ImageUrl = "../../Images/tan-07.gif";

			this.PanPage3.Visible = false;
			this.PanPage31.Visible = true;
			this.btnPage3.ImageUrl = "../../Images/tan-07.gif";

			this.PanPage4.Visible = false;
			this.btnPage4.ImageUrl = "../../Images/tan-07.gif";
		}
		/// <summary>
		/// Toggles panel 1 and its partner together and swaps the image; btnPage2 and btnPage3
		/// follow the same pattern for their panels.
		/// </summary>
		private void btnPage1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.PanPage1.Visible)
			{
				this.PanPage1.Visible = false;
				this.PanPage11.Visible = true;
				this.btnPage1.ImageUrl = "../../Images/tan-07.gif";
			}
			else
			{
				this.PanPage1.Visible = true;
				this.PanPage11.Visible = false;
				this.btnPage1.ImageUrl = "../../Images/tan-08.gif";
			}
		}

		private void btnPage2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//客户成交率趋势（日）
			if(this.PanPage2.Visible)
			{
				this.PanPage2.Visible = false;
				this.PanPage21.Visible = true;
				this.btnPage2.ImageUrl = "../../Images/tan-07.gif";
			}
			else
			{
				this.PanPage2.Visible = true;
				this.PanPage21.Visible = false;
				this.btnPage2.ImageUrl = "../../Images/tan-08.gif";
			}
		}

		private void btnPage3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//客户数量走势
			if(this.PanPage3.Visible)
			{
				this.PanPage3.Visible = false;
				this.PanPage31.Visible = true;
				this.btnPage3.ImageUrl = "../../Images/tan-07.gif";
			}
			else
			{
				this.PanPage3.Visible = true;
				this.PanPage31.Visible = false;
				this.btnPage3.ImageUrl = "../../Images/tan-08.gif";
			}
		}

		//销售比较分析
		private void btnPage4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Panel 4 has no partner panel, so only its own visibility and the button image
			// change.
			if(this.PanPage4.Visible)
			{
				this.PanPage4.Visible = false;
				this.btnPage4.ImageUrl = "../../Images/tan-07.gif";
			}
			else
			{
				this.PanPage4.Visible = true;
				this.btnPage4.ImageUrl = "../../Images/tan-08.gif";
			}
		}

		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		
	}
}
