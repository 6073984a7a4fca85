/*
 * Checks the home pages of the logged-in user: the reminder settings, the task count and task
 * lists that a subscription adds to, the quarter's sale summaries, and the marketing-activity tab
 * of the sale roles' pages. Results are read from grids and text that the server renders.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class MyHomePageTests
	{
		readonly CaldetecSite site;
		public MyHomePageTests(CaldetecSite site) { this.site = site; }

		/// <summary>
		/// Reads the number inside the full-width brackets after 临时任务; int.Parse throws if the page
		/// shows no such count.
		/// </summary>
		static int Tasks(Browser b)
		{
			b.Get("CALDETEC/Web/MyHomePage/MyInstance.aspx");
			return int.Parse(Regex.Match(b.Html, "临时任务（(\\d+)）").Groups[1].Value);
		}

		[Fact]
		public void A_reminder_set_for_administrators_puts_a_subscribed_house_s_contract_step_on_their_home_page()
		{
			// The sale set-up and house 6 of the fixture are needed before a subscription can be
			// made.
			site.SaleSetUp();
			string house = site.Houses()[6];
			Browser b = site.Login();
			string buyer = "提醒买家" + site.Run;
			site.AddCustomer(b, buyer, "129" + site.Run);

			// the contract step (operation 5) reminds the administrators (system role 4) five days ahead
			b.Get("CALDETEC/Web/MyHomePage/AwokeSetting.aspx");
			// Only the process rows ending in 选择 have a select command.
			List<string[]> steps = b.Grid("dgdSaleProcess").Where(r => r.Length > 2 && r[r.Length - 1] == "选择").ToList();
			// The n-th select postback target on the page belongs to the n-th selectable row, so
			// operation 5's index in steps picks its command.
			b.Post(new Dictionary<string, string>(), null, Regex.Matches(b.Html, "__doPostBack\\(&#39;(dgdSaleProcess\\$ctl\\d+\\$ctl00)&#39;")[steps.FindIndex(r => r[0] == "5")].Groups[1].Value);
			// Role 4 is added from listInhere only when it is not already the first option of
			// listNew, so a repeated run does not add it twice.
			if (!Regex.IsMatch(b.Html, "<select name=\"listNew\"[^>]*>\\s*<option[^>]*value=\"4\""))
				b.Post(new Dictionary<string, string> { { "listInhere", "4" } }, "ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtDays", "5" } }, "ibtSave");

			// a new subscription adds its contract step to the count of the home page and to the task list
			int before = Tasks(b);
			site.Subscribe(b, house, buyer);
			// The new subscription must raise the temporary-task count by exactly one.
			Assert.Equal(before + 1, Tasks(b));
			b.Get("CALDETEC/Web/MyHomePage/MyTask.aspx?nProjectID=1&nRoleID=1&nUserID=1&TaskType=1");
			Assert.Contains(b.Grid("dgdTask"), r => r.Contains("签约"));

			// the same address lists the salesperson's own tasks for him, and none for a visitor who has not signed in
			foreach (Browser other in new[] { site.Login("s" + site.Run, "pw"), new Browser(site.Url("")) })
				foreach (string page in new[] { "MyTask", "MacketActive" })
				{
					// The query string names user 1, yet neither the salesperson's login nor a
					// browser that has not signed in may see the 签约 task.
					other.Get("CALDETEC/Web/MyHomePage/" + page + ".aspx?nProjectID=1&nRoleID=1&nUserID=1&TaskType=1");
					Assert.DoesNotContain(other.Grid("dgdTask"), r => r.Contains("签约"));
				}
		}

		[Fact]
		public void A_reminder_for_marketing_activities_keeps_the_days_typed_for_it()
		{
			Browser b = site.Login();
			// the marketing activities' reminder is set in its own box of days
			b.Get("CALDETEC/Web/MyHomePage/AwokeSetting.aspx");
			// Posting the task type list as its own target switches the page to the
			// marketing-activity reminder box.
			b.Post(new Dictionary<string, string> { { "ddlTaskType", "2" } }, null, "ddlTaskType");
			b.Post(new Dictionary<string, string> { { "txtMarketingActive", "12" } }, "ibtSave");

			b.Get("CALDETEC/Web/MyHomePage/AwokeSetting.aspx");
			b.Post(new Dictionary<string, string> { { "ddlTaskType", "2" } }, null, "ddlTaskType");
			// After a fresh load and the same switch, the box must show the saved 12.
			Assert.Equal("12", b.Field("txtMarketingActive"));
		}

		[Fact]
		public void The_home_pages_show_the_sale_figures_of_this_quarter()
		{
			Browser b = site.Login();
			foreach (string page in new[] { "ComanySaleSummarize", "PersonSaleSummarize", "MySaleDetailCount" })
			{
				b.Get("CALDETEC/Web/MyHomePage/" + page + ".aspx");
				// Posts the control whose shown text is 本季度 to switch each page to this quarter.
				b.Post(new Dictionary<string, string>(), null, b.Shown("本季度"));
				Assert.Equal(200, b.Status);
				Assert.Contains("本季度", b.Html);
				if (page != "MySaleDetailCount")
					Assert.Contains(b.Grid("dgdSale"), r => r.Length > 1 && r[0] == "认购");
			}
		}

		[Fact]
		public void A_running_marketing_activity_is_listed_with_its_dates_on_the_sale_roles_home_pages()
		{
			Browser b = site.Login();
			string topic = "首页活动" + site.Run;
			b.Get("CALDETEC/Web/MarketingManage/MarketingActivity.aspx");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			// The dates run to 2099, so the activity is still running when the home pages are
			// read.
			b.Post(new Dictionary<string, string> { { "myUCMarkrtingActivity$txtsMarkingActivityTopic", topic },
				{ "myUCMarkrtingActivity$txtdtBeginDate", "2025-05-01" }, { "myUCMarkrtingActivity$txtdtEndDate", "2099-05-03" }, { "myUCMarkrtingActivity$txtdlBudgetCost", "10000" },
				{ "myUCMarkrtingActivity$txtdlActivityCost", "9000" }, { "myUCMarkrtingActivity$txtnEffectDays", "3" } }, "myUCButtonList$ibtSave");

			// the marketing activity tab of each sale role's home page lists it with its begin and end dates
			foreach (string page in new[] { "SaleManage", "SaleFromControl", "SaleFromCharge" })
			{
				b.Get("CALDETEC/Web/MyHomePage/" + page + ".aspx");
				b.Post(new Dictionary<string, string>(), null, b.Name("LnkBtnMarkingAction"));
				string[] row = b.Grid("dgdPublicInfo").FirstOrDefault(r => r.Length > 3 && r[0] == topic);
				Assert.NotNull(row);
				// Columns 2 and 3 of the activity's row hold its begin and end dates.
				Assert.Contains("2025", row[2]);
				Assert.Contains("2099", row[3]);
			}
		}
	}
}
