using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class SaleTeamTests
	{
		readonly CaldetecSite site;
		public SaleTeamTests(CaldetecSite site) { this.site = site; }

		/// <summary>Selects the row of a grid whose cell holds <paramref name="text"/> by its select link.</summary>
		static void Select(Browser b, string grid, int cell, string text)
		{
			List<string[]> rows = b.Grid(grid).Where(r => r.Length > cell && r[r.Length - 1] == "选择").ToList();
			MatchCollection links = Regex.Matches(b.Html, "__doPostBack\\(&#39;(" + grid + "\\$ctl\\d+\\$ctl00)&#39;");
			b.Post(new Dictionary<string, string>(), null, links[rows.FindIndex(r => r[cell] == text)].Groups[1].Value);
		}

		[Fact]
		public void Administrator_builds_a_team_and_gives_customers_a_lead_and_a_sharing_salesman()
		{
			site.SaleSetUp();
			string leader = "销售" + site.Run, member = "组员" + site.Run;
			string memberID = site.AddSalesman("m" + site.Run, member);
			Browser b = site.Login();
			string customer = "团队客户" + site.Run;
			string customerID = site.AddCustomer(b, customer, "130" + site.Run);

			// the member goes below the leader (STRoleManege: the administrator sees the whole project's users)
			b.Get("CALDETEC/Web/SaleTeam/STRoleManege.aspx");
			Select(b, "dgdSalesCmd", 2, leader);
			b.Post(new Dictionary<string, string> { { "listAllUser", memberID } }, "ibtInsert");
			b.Post(new Dictionary<string, string>(), "ibtSave");
			b.Get("CALDETEC/Web/SaleTeam/STRoleManege.aspx");
			Select(b, "dgdSalesCmd", 2, leader);
			Assert.Matches("<select[^>]*listLowerUser.*?<option value=\"" + memberID + "\">" + member + "</option>", b.Html.Replace("\r\n", "").Replace("\n", ""));
			// the page opened for another project (that has no users) lists that project's users, not the session's
			string project = site.Project(b, "团队项目" + site.Run);
			b.Get("CALDETEC/Web/SaleTeam/STRoleManege.aspx?nProjectID=" + project);
			Assert.DoesNotContain(b.Grid("dgdSalesCmd"), r => r.Contains(leader));

			// the customer gets the leader as his lead salesman (STProjectAttemper)
			b.Get("CALDETEC/Web/SaleTeam/STProjectAttemper.aspx");
			b.Post(new Dictionary<string, string> { { "ddlProject", "-1" }, { "txtName", customer } }, "ibtSearch");
			b.Post(new Dictionary<string, string>(), "ibtUpdate");
			Select(b, "dgdC2O", 1, leader);
			b.Post(new Dictionary<string, string>(), "ibtSetOperator");
			b.Post(new Dictionary<string, string> { { Regex.Match(b.Html, "name=\"(dgdCust\\$ctl\\d+\\$chkData2)\"").Groups[1].Value, "on" } }, "ibtSave");
			Assert.Contains(b.Grid("dgdCust"), r => r.Length > 4 && r[0] == customerID && r[4] == leader);

			// and the member shares his information (STCustomerAttemper)
			b.Get("CALDETEC/Web/SaleTeam/STCustomerAttemper.aspx");
			b.Post(new Dictionary<string, string> { { "txtsName", customer } }, "ibtSearch");
			Select(b, "dgdCust", 2, customer);
			b.Post(new Dictionary<string, string>(), "ibtUpdate");
			Select(b, "dgdC2OO", 2, member);
			b.Post(new Dictionary<string, string>(), "ibtShare");
			b.Post(new Dictionary<string, string> { { Regex.Match(b.Html, "name=\"(dgdCust\\$ctl\\d+\\$chkData3)\"").Groups[1].Value, "on" } }, "ibtSave");
			Select(b, "dgdCust", 2, customer);
			Assert.Contains(b.Grid("dgdC2O"), r => r.Length > 3 && r[2] == member && r[3] == "信息共享");
		}

		[Fact]
		public void The_customer_query_of_the_lead_salesman_page_selects_customers_by_kind()
		{
			Browser b = site.Login();
			string customer = "查询客户" + site.Run;
			site.AddCustomer(b, customer, "131" + site.Run);
			// STProjectAttemper's query (CustomerQuery, base information): its customers of a kind; the registration and
			// birth dates an earlier query's template holds are cleared
			foreach (string kind in new[] { "2", "1" })
			{
				b.Get("CALDETEC/Web/SaleTeam/STProjectAttemper.aspx");
				b.Post(new Dictionary<string, string>(), "ibtCustQry");
				b.Post(new Dictionary<string, string> { { "chkBaseInfo", "on" }, { "ddlEntityType", kind }, { "txtBirthDay", "" }, { "txtRegisteredTimeStart", "" } }, "btnOK");
				Assert.Equal(kind == "1", b.Grid("dgdCust").Any(r => r.Contains(customer)));
			}
		}
	}
}
