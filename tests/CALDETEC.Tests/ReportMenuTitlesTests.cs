using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The report menus (统计报表) name each report by the title its page gives it.</summary>
	[Collection("site")]
	public class ReportMenuTitlesTests
	{
		readonly CaldetecSite site;
		public ReportMenuTitlesTests(CaldetecSite site) { this.site = site; }

		/// <summary>The page the menu's link read as <paramref name="title"/> shows in the operator frame.</summary>
		static string Opens(Browser b, string title)
		{
			Match link = Regex.Match(b.Html, "href=\"[^\"]*ShowUrl=\\.\\./StatisticReport/([^\"&]*)&amp;[^\"]*\"><img [^>]*alt=\"" + Regex.Escape(title) + "\"");
			Assert.True(link.Success, "no link reads " + title + " on " + b.Url);
			return link.Groups[1].Value;
		}

		[Fact]
		public void The_report_menus_read_the_reports_titles_and_open_their_reports()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/SalesReportMain.aspx");
			Assert.StartsWith("SalesReport/StockTotal.aspx", Opens(b, "库存统计"));
			Assert.StartsWith("SalesReport/ReportSale_Select.aspx", Opens(b, "销售报表"));
			string balance = Opens(b, "房款结算单");
			Assert.StartsWith("SalesReport/ReportBalance.aspx", balance);
			string menus = b.Html;

			b.Get("CALDETEC/Web/StatisticReport/CustomerReport/CustomerReportMain.aspx");
			menus += b.Html;
			string sign = Opens(b, "签约明细表");
			Assert.StartsWith("CustomerReport/SignReport.aspx", sign);
			Assert.StartsWith("CustomerReport/AreaMarginsItemReport.aspx", Opens(b, "面积补差明细表"));
			b.Get("CALDETEC/Web/StatisticReport/FinaancesReport/FinanceReportMain.aspx");
			menus += b.Html;
			Assert.StartsWith("FinaancesReport/RptOweStatistic.aspx", Opens(b, "不合理欠款列表"));
			b.Get("CALDETEC/Web/StatisticReport/CompanyReport/CompanyReportMain.aspx");
			menus += b.Html;
			Assert.StartsWith("CompanyReport/CompanyMonthReport.aspx", Opens(b, "分公司月报"));

			// no report link of the four menus reads a page's file name
			Assert.Empty(Regex.Matches(menus, "ShowUrl=\\.\\./StatisticReport/[^\"]*\"><img [^>]*alt=\"([^\"]*)\"").Cast<Match>()
				.Select(m => m.Groups[1].Value).Where(alt => Regex.IsMatch(alt, "^[A-Za-z0-9_]+$")));

			// two of them open and show that title
			b.Get("CALDETEC/Web/StatisticReport/" + balance);
			Assert.Equal(200, b.Status);
			Assert.Contains("房款结算单", b.Html);
			b.Get("CALDETEC/Web/StatisticReport/" + sign);
			Assert.Equal(200, b.Status);
			Assert.Contains("签约明细表", b.Html);
		}
	}
}
