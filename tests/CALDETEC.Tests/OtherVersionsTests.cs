using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The screens of CALDETEC's other versions (Web/MyHomePage, Web/SalesControl, ...) where the menu reaches them.</summary>
	[Collection("site")]
	public class OtherVersionsTests
	{
		readonly CaldetecSite site;
		public OtherVersionsTests(CaldetecSite site) { this.site = site; }

		[Fact]
		public void The_home_page_entries_of_the_sale_roles_open_with_the_projects_figures()
		{
			Browser b = site.Login();
			foreach (string page in new[] { "SaleMain", "SaleManage", "SaleFromControl", "SaleFromCharge" })
			{
				// the menu entry opens the page in the operator frame; the page shows the project's subscriptions
				Assert.Contains("sPageCode=" + page + "&amp;ShowUrl=../MyHomePage/" + page + ".aspx", b.Html);
				b.Get("CALDETEC/Web/MyHomePage/" + page + ".aspx");
				Assert.Equal(200, b.Status);
				Assert.Matches("<span id=\"lblPjtSubscribe\">\\d+</span>", b.Html);
				b.Get("CALDETEC/Web/Include/OperatorMain.aspx?sPageCode=MyInstance&ShowUrl=../MyHomePage/MyInstance.aspx");
			}
			// the sale control of the menu (Web/SalesControl) shows its statuses
			b.Get("CALDETEC/Web/SalesControl/SaleControl.aspx");
			Assert.Equal(200, b.Status);
			Assert.Contains("可", b.Html);
		}
	}
}
