using System.Collections.Generic;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class LoginTests
	{
		readonly CaldetecSite site;
		public LoginTests(CaldetecSite site) { this.site = site; }

		[Fact]
		public void Administrator_logs_in_and_gets_the_menu_and_his_default_page()
		{
			Browser b = site.Login();
			Assert.Contains("Include/OperatorMain.aspx?sPageCode=MyInstance", b.Url);
			// the menu: the second-level entries of the first menu, and the home page in the frame
			Assert.Contains(">我的情况</a>", b.Html);
			Assert.Contains("src='../MyHomePage/MyInstance.aspx'", b.Html);
			b.Get("CALDETEC/Web/MyHomePage/MyInstance.aspx");
			Assert.Contains("任务提醒", b.Html);

			// a first-level menu found by its words opens its page
			b.Get("CALDETEC/Web/Include/OperatorMain.aspx?sPageCode=MyInstance&ShowUrl=../MyHomePage/MyInstance.aspx");
			b.Post(new Dictionary<string, string>(), b.Shown("统计报表"));
			Assert.Contains("ShowUrl=../StatisticReport/SalesReport/SalesReportMain.aspx", b.Url);
		}

		[Fact]
		public void A_wrong_password_keeps_the_user_at_the_login()
		{
			Browser b = site.Login("admin", "wrong");
			Assert.Contains("LoginPage.aspx", b.Url);
			Assert.Contains("用户名或密码错误", b.Html);
			// and no page opens without a login
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ProjectManage.aspx");
			Assert.Contains("LoginPage.aspx", b.Url);
		}
	}
}
