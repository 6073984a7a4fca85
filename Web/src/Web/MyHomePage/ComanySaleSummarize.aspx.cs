/*
 * Shows a grid of sales statistics for the project and user in session, over a date range chosen
 * by link buttons or a typed start date. Every request reads the IDs from session and resets the
 * range to this year. The first request binds that range. On postback, each handler overwrites the
 * range fields before rebinding, because the range is not kept between requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace Web.MyHomePage
{
	/// <summary>
	///CompanySaleSummarize 的摘要说明。
	/// </summary>
	public  class ComanySaleSummarize : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton LnkBtnToday;
		protected System.Web.UI.WebControls.LinkButton LnkBtnWeek;
		protected System.Web.UI.WebControls.LinkButton LnkBtnMonth;
		protected System.Web.UI.WebControls.LinkButton LnkBtnQuarter;
		protected System.Web.UI.WebControls.LinkButton LnkBtnYear;
		protected System.Web.UI.WebControls.LinkButton LnkBtnStartDate;
		protected System.Web.UI.WebControls.DataGrid dgdSale;
	
		/// <summary>
		/// nProductType is set to 1 on every load and passed through to the report query.
		/// </summary>
		private int nProjectID, nProductType;
		private int nUserID;
		private System.DateTime	DateEndDay;
	
	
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
			this.LnkBtnToday.Click += new System.EventHandler(this.LnkBtnToday_Click);
			this.LnkBtnWeek.Click += new System.EventHandler(this.LnkBtnWeek_Click);
			this.LnkBtnMonth.Click += new System.EventHandler(this.LnkBtnMonth_Click);
			this.LnkBtnQuarter.Click += new System.EventHandler(this.LnkBtnQuarter_Click);
			this.LnkBtnYear.Click += new System.EventHandler(this.LnkBtnYear_Click);
			this.LnkBtnStartDate.Click += new System.EventHandler(this.LnkBtnStartDate_Click);
			this.ImgBtnOK.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnOK_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion

		private System.DateTime DateStartDay;
	
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			// A missing session entry makes ToString throw before any binding happens.
			nProjectID = int.Parse(Session["nProjectID"].ToString());
			nUserID = int.Parse(Session["nUserID"].ToString());
			// nProductType=1----(住宅项目必传参数)
			nProductType = 1;
			DateEndDay = System.DateTime.Today;
			// For example, DayOfYear 45 gives 44, and stepping back 44 days lands on the first day
			// of this year.
			int DayOfYear = System.DateTime.Today.DayOfYear -1 ;
			DateStartDay = System.DateTime.Today.AddDays(-1*DayOfYear);
			
			if (!Page.IsPostBack)//首次加载数据时缺省显示本年度新增数量的统计销售统计数据
				StatSaletBind(DateStartDay,DateEndDay);
		}
		#region 返回DateGrid统计销售对象的方法：StatSaletBind
		/// <summary>
		/// Converts the report array to a table, brings the paging and selection indexes back into
		/// range, then binds.
		/// </summary>
		private void StatSaletBind(System.DateTime dtStartDate,System.DateTime dtEndDate)
		{
			//取得区间所有人明细
			SaleStatDetail[]  StatAll = new CALDETEC.DataAccess.SaleReportDB().rStatMySaleData(nProjectID,nUserID,dtStartDate,dtEndDate,nProductType);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(StatAll,typeof(SaleStatDetail));
			
			int allItemCount = dt.Rows.Count;//总记录数		
			int pageSize = dgdSale.PageSize;
			int countpage;
			// This is ceiling division: 25 rows at page size 10 give 3 pages, and an index of 3 or
			// more, or a negative one, resets to page 0. With 0 rows, countpage is 0, so the index
			// is always reset.
			if ((allItemCount % pageSize)==0)
				countpage = allItemCount / pageSize;
			else
				countpage = allItemCount / pageSize + 1;
			if (countpage <= dgdSale.CurrentPageIndex || dgdSale.CurrentPageIndex < 0) 
			{
				dgdSale.CurrentPageIndex = 0;
			}
			// A selection of -1, or one past the last row, is moved to row 0.
			if (dgdSale.SelectedIndex == -1 || dgdSale.SelectedIndex >= allItemCount) 
			{
				dgdSale.SelectedIndex = 0;
			}
			dgdSale.DataSource = dt;
			dgdSale.DataBind();	
		}
	
		#endregion 



		
		private void LnkBtnToday_Click(object sender, System.EventArgs e)
		{
			//返回当天的统计销售统计数据
			DateStartDay = System.DateTime.Today;
			DateEndDay = System.DateTime.Today;
			StatSaletBind(DateStartDay,DateEndDay);
		}

		private void LnkBtnWeek_Click(object sender, System.EventArgs e)
		{
			//返回本周的统计销售统计数据
			DateEndDay = System.DateTime.Today;
			// The week is taken to start on Sunday: Monday steps back 1 day, Saturday steps back
			// 6, and Sunday stays on today.
			switch (System.DateTime.Today.DayOfWeek)
			{
				case System.DayOfWeek.Monday://Monday
				DateStartDay = System.DateTime.Today.AddDays(-1);break;
				case System.DayOfWeek.Tuesday:
				DateStartDay = System.DateTime.Today.AddDays(-2);break;
				case System.DayOfWeek.Wednesday:
				DateStartDay = System.DateTime.Today.AddDays(-3);break;
				case System.DayOfWeek.Thursday:
				DateStartDay = System.DateTime.Today.AddDays(-4);break;
				case System.DayOfWeek.Friday:
				DateStartDay = System.DateTime.Today.AddDays(-5);break;
				case System.DayOfWeek.Saturday:
				DateStartDay = System.DateTime.Today.AddDays(-6);break;
				case System.DayOfWeek.Sunday:
				DateStartDay = System.DateTime.Today;break;
			}
			StatSaletBind(DateStartDay,DateEndDay);
		}
		
		private void LnkBtnMonth_Click(object sender, System.EventArgs e)
		{
			//返回当月的统计销售统计数据
			DateEndDay = System.DateTime.Today;
			// For example, day 17 steps back 16 days to the 1st.
			int dayOfMonth = System.DateTime.Today.Day - 1;//当月当前时间
			DateStartDay = System.DateTime.Today.AddDays(dayOfMonth*-1);//当月一号时间

			StatSaletBind(DateStartDay,DateEndDay);
		}

		private void LnkBtnQuarter_Click(object sender, System.EventArgs e)
		{
			//返回当季的统计销售统计数据
			DateEndDay = System.DateTime.Today;//当前时间
			int nMonth = System.DateTime.Today.Month; //1-12
			int iMod = 3;
			// For month 8, (8-1)%3 = 1, so iResult = 7, the first month of its quarter; months 1,
			// 4, 7 and 10 give a remainder of 0.
			int iMod1 = (nMonth - 1) % iMod;
			int iResult = nMonth - iMod1;//为第几个季度的月份 1 4 7 10
			string myDate = System.DateTime.Today.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);//当前时间都去掉日期
			// Keeps the leading "yyyy-" and appends the month and "-01", giving yyyy-7-01 for
			// month 8, which is then parsed with the invariant culture.
			myDate = myDate.Substring(0,5);
			myDate = myDate + iResult.ToString();
			myDate = myDate+"-01";
			DateStartDay = System.DateTime.Parse(myDate, System.Globalization.CultureInfo.InvariantCulture);
			StatSaletBind(DateStartDay,DateEndDay);
		}

		private void LnkBtnYear_Click(object sender, System.EventArgs e)
		{
			//返回今年的统计销售统计数据
			DateEndDay = System.DateTime.Today;
			int iResult = System.DateTime.Today.DayOfYear - 1;//从1-365
			DateStartDay = System.DateTime.Today.AddDays(-1*iResult);
			StatSaletBind(DateStartDay,DateEndDay);
		}
		protected TextBox txtInputStartDate;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.ImageButton ImgBtnOK;

		private void ImgBtnOK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlStartDate.Visible = false;
			DateEndDay = System.DateTime.Today;
			// Empty or one-character input keeps the start set by Page_Load, the first day of this
			// year. Longer text is parsed with the current culture and throws if it is not a date.
			if (txtInputStartDate.Text.ToString().Length > 1)
			{
				DateStartDay = System.DateTime.Parse(txtInputStartDate.Text);// 只有一个日期
			}
			StatSaletBind(DateStartDay,DateEndDay);
		}
		protected Panel pnlStartDate;
		/// <summary>
		/// Only shows the start date panel; no data is fetched until ImgBtnOK is clicked.
		/// </summary>
		private void LnkBtnStartDate_Click(object sender, System.EventArgs e)
		{
			//日期范围
			pnlStartDate.Visible = true;
		}		
	}
}
