/*
 * Shows the signed-in user's sales statistics for the current project over a date range that
 * always ends today. On every request Page_Load reads the project and user IDs from session and
 * sets the range to start at the beginning of the year, but it binds only on first load. Each link
 * button replaces the start date (today, week, month, quarter, year or a typed date) and calls
 * StatSaletBind. StatSaletBind fetches the rows from SaleReportDB, converts them to a DataTable
 * and clamps paging and selection before binding. Because the range fields are recomputed per
 * request, a handler sees year-to-date unless it sets its own start.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.Web;
using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.Common.SecurityChecker;
namespace Web.MyHomePage
{
	public class PersonSaleSummarize : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdSale;
		protected System.Web.UI.WebControls.TextBox txtInputStartDate;

		private int nProjectID;
		protected System.Web.UI.WebControls.LinkButton LnkBtnToday;
		protected System.Web.UI.WebControls.LinkButton LnkBtnWeek;
		protected System.Web.UI.WebControls.LinkButton LnkBtnMonth;
		protected System.Web.UI.WebControls.LinkButton LnkBtnQuarter;
		protected System.Web.UI.WebControls.LinkButton LnkBtnYear;
		protected System.Web.UI.WebControls.LinkButton LnkBtnStartDate;
		
		private int nProductType;
		private int nUserID;
		private DateTime DateEndDay;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.ImageButton ImgBtnOK;
		protected System.Web.UI.WebControls.Panel pnlStartDate;
		private DateTime DateStartDay;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// Both session values must be present and numeric: a missing key fails on ToString,
			// and int.Parse throws on non-numeric text.
			nProjectID=int.Parse(Session["nProjectID"].ToString());
			nUserID=int.Parse(Session["nUserID"].ToString());
			nProductType=1;

			DateEndDay=DateTime.Today;
			// Going back DayOfYear-1 days lands on 1 January; for example, on day 40 it goes back
			// 39 days.
			int n=DateTime.Today.DayOfYear-1;
			DateStartDay=DateTime.Today.AddDays(-1*n);
			

			if(!this.IsPostBack)
			
			{	
				StatSaletBind(DateStartDay,DateEndDay);
			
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
			CALDETEC_PageInit(this);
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
		
		private void StatSaletBind(DateTime dtStartDate, DateTime dtEndDate)
		{
			
			//取数据
			SaleStatDetail[] arrSale;
			SaleReportDB SReport =new  SaleReportDB();
			arrSale=SReport.rStatMySaleData(nProjectID,nUserID,dtStartDate,dtEndDate,nProductType);
			DataTable dtSale =ArraryToDataTable.rConvertArraryToDataTable(arrSale,typeof(SaleStatDetail));
			
			//自动设置页数
			int nTotalRow,nPageSize,nTotalPage;
			// The page count rounds up: 25 rows with page size 10 give 3 pages, so indexes 0–2 are
			// kept and 3 or more resets to 0. With no rows the count is 0 and the index resets.
			nPageSize=dgdSale.PageSize;
			nTotalRow =dtSale.Rows.Count;
			if(nTotalRow%nPageSize==0)
				nTotalPage=nTotalRow/nPageSize;
			else
				nTotalPage=nTotalRow/nPageSize+1;
			if(nTotalPage <= dgdSale.CurrentPageIndex || dgdSale.CurrentPageIndex<0)
				dgdSale.CurrentPageIndex=0;
			
			//防止越出表的范围
			if(dgdSale.SelectedIndex==-1 || dgdSale.SelectedIndex>=nTotalRow)
				dgdSale.SelectedIndex=0;
			
			dgdSale.DataSource = dtSale;
			dgdSale.DataBind();

		}

		private void LnkBtnToday_Click(object sender, System.EventArgs e)
		{
			this.DateStartDay=DateTime.Today;
			this.DateEndDay=DateTime.Today;
			StatSaletBind(DateStartDay,DateEndDay);

		}

		private void LnkBtnWeek_Click(object sender, System.EventArgs e)
		{
			this.DateEndDay=DateTime.Today;
			DateTime d0 = DateTime.Today ;
			// The week starts on Sunday: Wednesday goes back 3 days, Monday 1, and Sunday uses
			// today.
			switch (d0.DayOfWeek)
			{
				case DayOfWeek.Monday:
					DateStartDay=DateTime.Today.AddDays(-1);
					break;
				case DayOfWeek.Tuesday:
					DateStartDay=DateTime.Today.AddDays(-2);
					break;
				case DayOfWeek.Wednesday:
					DateStartDay=DateTime.Today.AddDays(-3);
					break;
				case DayOfWeek.Thursday:
					DateStartDay=DateTime.Today.AddDays(-4);
					break;
				case DayOfWeek.Friday:
					DateStartDay=DateTime.Today.AddDays(-5);
					break;
				case DayOfWeek.Saturday:
					DateStartDay=DateTime.Today.AddDays(-6);
					break;
				case DayOfWeek.Sunday:
					DateStartDay=DateTime.Today;
					break;
			}

			StatSaletBind(DateStartDay,DateEndDay);

		}

		private void LnkBtnMonth_Click(object sender, System.EventArgs e)
		{
			this.DateEndDay=DateTime.Today;
			// Going back Day-1 days gives the first of the month; for example, on the 15th it goes
			// back 14 days.
			int n=DateTime.Today.Day-1;
			DateStartDay=DateTime.Today.AddDays(n*-1);

			StatSaletBind(DateStartDay,DateEndDay);
		}

		private void LnkBtnQuarter_Click(object sender, System.EventArgs e)
		{
			DateEndDay=DateTime.Today;
			
			int n1=DateTime.Today.Month;
			int n2=3;
			// n is the first month of the quarter: month 5 gives (5-1)%3=1 and n=4, and month 3
			// gives 2 and n=1.
			int n3=(n1-1)%n2;
			int n=n1-n3;

			string szDate=DateTime.Today.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
				
			// Keeps the "yyyy-" prefix, then appends the unpadded month and "-01", such as
			// "-4-01". The invariant parse reads that as the first of that month.
			szDate=szDate.Substring(0,5);
			szDate+=	n.ToString();
			szDate+="-01";
					
			DateStartDay=DateTime.Parse(szDate, System.Globalization.CultureInfo.InvariantCulture);

			StatSaletBind(DateStartDay,DateEndDay);		
		}

		private void LnkBtnYear_Click(object sender, System.EventArgs e)
		{
			DateEndDay=DateTime.Today;
			int n=DateTime.Today.DayOfYear-1;
			DateStartDay=DateTime.Today.AddDays(-1*n);		
			StatSaletBind(DateStartDay,DateEndDay);		

		}

		private void ImgBtnOK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlStartDate.Visible=false;
			DateEndDay=DateTime.Today;
			// Text of one character or less keeps the year-start value set in Page_Load.
			// DateTime.Parse uses the current culture and throws on text it cannot read.
			if (this.txtInputStartDate.Text.ToString().Length>1)
			{
				this.DateStartDay=DateTime.Parse(txtInputStartDate.Text);
			}
			StatSaletBind(DateStartDay,DateEndDay);
		}

		private void LnkBtnStartDate_Click(object sender, System.EventArgs e)
		{
			// Only reveals the date entry panel; ImgBtnOK hides it again and runs the query.
			pnlStartDate.Visible=true;
			
		}
	}
}
