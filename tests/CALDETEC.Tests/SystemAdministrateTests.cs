/*
 * Drives the administration pages through a logged-in Browser and checks the result from another
 * session. One test grants a page to a role on RightManage and shows that the salesman can then
 * open it. The other renames a menu on MenuSetting and shows the new name in the tree. Both tests
 * share one CaldetecSite through the "site" collection, so rights and menu names they change stay
 * in place for the tests that run after them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class SystemAdministrateTests
	{
		readonly CaldetecSite site;
		public SystemAdministrateTests(CaldetecSite site) { this.site = site; }

		[Fact]
		public void A_role_given_a_page_on_RightManage_lets_its_user_open_it()
		{
			site.SaleSetUp();
			Browser salesman = site.Login("s" + site.Run, "pw");
			salesman.Get("CALDETEC/Web/CustomerInfo/CustomerInfo.aspx");
			// Before the grant, the salesman gets the page's no-access message, so its absence at
			// the end proves the grant took effect.
			Assert.Contains("您没有访问本页面的权限", salesman.Html);

			Browser b = site.Login();
			b.Get("CALDETEC/Web/SystemAdministrate/RightManage.aspx");
			// Among the grid rows that carry a 选择 link in column 1, this finds the index of this
			// run's salesman role. The n-th __doPostBack to a dgdRole$ctlNN$ctl00 target sits in
			// the same row, so that index picks the postback that selects the role. If the role is
			// missing, FindIndex gives -1 and the Matches indexer throws.
			int role = b.Grid("dgdRole").Where(r => r.Length > 2 && r[1] == "选择").ToList().FindIndex(r => r[2] == "销售员" + site.Run);
			b.Post(new Dictionary<string, string>(), null, Regex.Matches(b.Html, "__doPostBack\\(&#39;(dgdRole\\$ctl\\d+\\$ctl00)&#39;")[role].Groups[1].Value);
			// the page's node in the menu tree, opened for a change: its operations in RightModify
			string node = Regex.Match(b.Html, "href=\"RightModify.aspx\\?sPageCode=CustomerInfo\"[^>]*value=&#39;([0-9.]+)&#39;").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { "treMenu", node } }, "myUCButtonList$ibtUpdate");
			Assert.Contains("src='RightModify.aspx?sPageCode=CustomerInfo'", b.Html);
			// in the frame the page's operation is ticked for the role
			Browser frame = b.Frame();
			frame.Get("CALDETEC/Web/SystemAdministrate/RightModify.aspx?sPageCode=CustomerInfo");
			// Finds the checkbox whose row reaches the page path within two tags. Posting back
			// from that box ticks it on the server, so it must happen before the outer page's
			// Save.
			string box = Regex.Match(frame.Html, "name=\"(dgdSystemOperate\\$ctl\\d+\\$chkSelect)\"[^<]*(?:<[^>]*>){0,2}CustomerInfo/CustomerInfo.aspx<").Groups[1].Value;
			frame.Post(new Dictionary<string, string> { { box, "on" } }, null, box);
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtSave");

			salesman.Get("CALDETEC/Web/CustomerInfo/CustomerInfo.aspx");
			Assert.DoesNotContain("您没有访问本页面的权限", salesman.Html);
			// A customer row must be present, which shows the page ran its query and did not only
			// drop the message.
			Assert.NotNull(salesman.Grid("dgdCustomerInfo").FirstOrDefault());
		}

		[Fact]
		public void A_menu_renamed_on_MenuSetting_shows_its_new_name()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/SystemAdministrate/MenuSetting.aspx");
			string menu = Regex.Match(b.Html, "href=\"MenuModify.aspx\\?nMenuID=(\\d+)&amp;Level=1\"[^>]*>销售团队<").Groups[1].Value;
			Browser frame = b.Frame();
			// Renames the menu to a run-specific name and then back again, so the tree is left as
			// other tests expect and the original text is checked a second time.
			foreach (string name in new[] { "销售团队" + site.Run, "销售团队" })
			{
				frame.Get("CALDETEC/Web/SystemAdministrate/MenuModify.aspx?nMenuID=" + menu + "&Level=1");
				// Update puts the form into edit mode, and the name is then sent with Save in a
				// second request.
				frame.Post(new Dictionary<string, string>(), "myUCButtonList$ibtUpdate");
				frame.Post(new Dictionary<string, string> { { "txtsMenuName", name } }, "myUCButtonList$ibtSave");
				b.Get("CALDETEC/Web/SystemAdministrate/MenuSetting.aspx");
				Assert.Matches("href=\"MenuModify.aspx\\?nMenuID=" + menu + "&amp;Level=1\"[^>]*>" + name + "<", b.Html);
			}
		}
	}
}
