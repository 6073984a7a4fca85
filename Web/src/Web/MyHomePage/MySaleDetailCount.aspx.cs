/*
 * Lists the logged-in operator's sales for the project in session, over a date range chosen by
 * link buttons or a typed start date. Each request reads the IDs from session again and resets the
 * range to today. The first request binds today's list. Every handler sets both range fields
 * before rebinding, because they are not kept between requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.DataAccess;

namespace Web.MyHomePage
{
	/// <summary>
	///MySaleDetailCount 的摘要说明。
	/// </summary>
	public class MySaleDetailCount : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton LnkBtnToday;
		protected System.Web.UI.WebControls.LinkButton LnkBtnWeek;
		protected System.Web.UI.WebControls.LinkButton LnkBtnMonth;
		protected System.Web.UI.WebControls.LinkButton LnkBtnQuarter;
		protected System.Web.UI.WebControls.LinkButton LnkBtnYear;
		protected System.Web.UI.WebControls.LinkButton LnkBtnStartDate;
		protected System.Web.UI.WebControls.DataGrid dgdSale;
		private System.DateTime	DateStartDay,DateEndDay;
		private int nProjectID, nOperatorID;
		protected System.Web.UI.WebControls.TextBox txtInputStartDate;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.ImageButton ImgBtnOK;
		protected System.Web.UI.WebControls.Panel pnlStartDate;	
	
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

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The operator ID comes from the nUserID session entry; a missing entry throws.
			nProjectID = int.Parse(Session["nProjectID"].ToString());
			nOperatorID = int.Parse(Session["nUserID"].ToString());
	
			//此处设置统计周期默认值为：当天
			DateEndDay = System.DateTime.Today;
			DateStartDay = System.DateTime.Today;;
			
			if (!Page.IsPostBack)//首次加载数据时缺省显示当天的销售统计数据
				StatMySaleDetail(DateStartDay,DateEndDay);
		}

		#region 返回DateGrid统计销售对象的方法：StatMySaleDetail
		/// <summary>
		/// When the report returns null, an empty table is bound, so the grid is cleared instead of
		/// keeping earlier rows.
		/// </summary>
		private void StatMySaleDetail(System.DateTime StartDay,System.DateTime EndDay)
		{
			CALDETEC.Common.Data.MySaleListDetail[]	statSaleDetail;
			statSaleDetail = new CALDETEC.DataAccess.SaleReportDB().rStatMySaleList(nProjectID,nOperatorID,StartDay,EndDay);
			DataTable dt = new DataTable();
			
			if (statSaleDetail != null)
			{
				dt = ArraryToDataTable.rConvertArraryToDataTable(statSaleDetail,typeof(MySaleListDetail));
						
				dgdSale.DataSource = dt;
				dgdSale.DataBind();	
			}
			else
			{
				dgdSale.DataSource = dt;
				dgdSale.DataBind();	
			}
		}
		#endregion 
		

		private void LnkBtnToday_Click(object sender, System.EventArgs e)
		{
			//返回当天的统计销售统计数据
			DateStartDay = System.DateTime.Today;
			DateEndDay = System.DateTime.Today;
			StatMySaleDetail(DateStartDay,DateEndDay);
		}

		private void LnkBtnWeek_Click(object sender, System.EventArgs e)
		{
			//返回本周的统计销售统计数据
			DateEndDay = System.DateTime.Today;
			// The week starts on Sunday: Monday goes back 1 day, Wednesday goes back 3, and Sunday
			// keeps today.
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
			StatMySaleDetail(DateStartDay,DateEndDay);
		}

		private void LnkBtnQuarter_Click(object sender, System.EventArgs e)
		{
			//返回当季的统计销售统计数据
			DateEndDay = System.DateTime.Today;//当前时间
			int nMonth = System.DateTime.Today.Month; //1-12
			int iMod = 3;
			// For month 11, (11-1)%3 = 1, so iResult = 10 and the quarter starts in month 10.
			int iMod1 = (nMonth - 1) % iMod;
			int iResult = nMonth - iMod1;//为第几个季度的月份 1 4 7 10
			string myDate = System.DateTime.Today.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);//当前时间都去掉日期
			// The first five characters are the year and a dash; adding the month and "-01" gives,
			// for example, yyyy-10-01.
			myDate = myDate.Substring(0,5);
			myDate = myDate + iResult.ToString();
			myDate = myDate+"-01";
			DateStartDay = System.DateTime.Parse(myDate, System.Globalization.CultureInfo.InvariantCulture);
			StatMySaleDetail(DateStartDay,DateEndDay);
		}

		private void LnkBtnMonth_Click(object sender, System.EventArgs e)
		{
			//返回当月的统计销售统计数据
			DateEndDay = System.DateTime.Today;
			// On day 1 this is 0, so the start is today itself.
			int dayOfMonth = System.DateTime.Today.Day - 1;//当月当前时间
			DateStartDay = System.DateTime.Today.AddDays(dayOfMonth*-1);//当月一号时间

			StatMySaleDetail(DateStartDay,DateEndDay);
		}
		/// <summary>
		/// Only reveals the panel; the query runs when ImgBtnOK is clicked.
		/// </summary>
		private void LnkBtnStartDate_Click(object sender, System.EventArgs e)
		{
			//日期范围
			pnlStartDate.Visible = true;
		}

		private void ImgBtnOK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlStartDate.Visible = false;
			DateEndDay = System.DateTime.Today;
			// Empty or one-character input leaves the start at today, as set by Page_Load. Longer
			// text is parsed with the current culture.
			if (this.txtInputStartDate.Text.ToString().Length > 1)
			{
				DateStartDay = System.DateTime.Parse(this.txtInputStartDate.Text);// 只有一个日期
			}
			StatMySaleDetail(DateStartDay,DateEndDay);
		}

		private void LnkBtnYear_Click(object sender, System.EventArgs e)
		{
			//返回今年的统计销售统计数据
			DateEndDay = System.DateTime.Today;
			// On day 1 of the year this is 0, so the range covers only today.
			int iResult = System.DateTime.Today.DayOfYear - 1;//从1-365
			DateStartDay = System.DateTime.Today.AddDays(-1*iResult);
			StatMySaleDetail(DateStartDay,DateEndDay);
		}
	}
}
