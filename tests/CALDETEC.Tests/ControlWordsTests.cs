/*
 * Site tests that reach buttons and links by the words they display rather than by their ids.
 * Browser.Shown locates the control by its words, and the test then either posts it back or, for a
 * plain link, resolves its address against the current page and opens it.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>Customers, marketing and opportunities: a user finds the controls by the words they show and they do their job.</summary>
	[Collection("site")]
	public class ControlWordsTests
	{
		readonly CaldetecSite site;
		public ControlWordsTests(CaldetecSite site) { this.site = site; }

		static Dictionary<string, string> None => new Dictionary<string, string>();

		/// <summary>Opens the link that reads <paramref name="words"/> on the page, as a browser follows its address.</summary>
		static void Follow(Browser b, string words) => b.Get(new Uri(new Uri(b.Url), b.Shown(words)).ToString());

		[Fact]
		public void The_discount_links_open_their_discounts()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/MarketingManage/MarketingIdentityDiscount.aspx?sPageCode=MarketingGeneralDiscount");
			// Each discount link is a postback, and the page it leads to is then read from b.Url.
			b.Post(None, null, b.Shown("常规折扣"));
			Assert.EndsWith("MarketingManage/MarketingGeneralDiscount.aspx", b.Url);
			b.Post(None, null, b.Shown("促销折扣"));
			Assert.Contains("MarketingManage/MarketingSalesActDiscount.aspx", b.Url);
			b.Post(None, null, b.Shown("身份折扣"));
			Assert.Contains("MarketingManage/MarketingIdentityDiscount.aspx", b.Url);
		}

		[Fact]
		public void The_price_pages_left_links_open_the_building_s_pages()
		{
			site.Houses();
			Browser b = site.Login();
			// The price page is addressed by the fixture building's id.
			string page = "CALDETEC/Web/MarketingManage/PriceProjectStat.aspx?nBuildingID=" + site.BuildingID + "&nFixPricePlanID=-1";
			b.Get(page);
			Follow(b, "楼栋价格统计");
			Assert.Equal(200, b.Status);
			Assert.Contains("MarketingManage/PriceBuildingStat.aspx?nBuildingID=" + site.BuildingID, b.Url);
			// The statistics page is reloaded so that the second link is read from it and not from
			// the building page.
			b.Get(page);
			Follow(b, "房价表说明");
			// The explanation page shows the building's name followed by its room count.
			Assert.Contains("楼" + site.Run + " 总房间数:", b.Html);
		}

		[Fact]
		public void A_customer_s_tab_and_the_customer_picker_s_detailed_query_open_their_pages()
		{
			Browser b = site.Login();
			site.AddCustomer(b, "页签客户" + site.Run, "136" + site.Run);
			// The 客户事件 tab loads CustomerEvent into a frame, which shows up as its src.
			b.Post(None, b.Shown("客户事件"));
			Assert.Contains("src='CustomerEvent.aspx?", b.Html);

			b.Get("CALDETEC/Web/OpportunityManage/OpportunityGroupManage.aspx");
			// The group's name and finish status are filled in the same post that presses 添加客户.
			b.Post(new Dictionary<string, string> { { "txtsGroupName", "页签组" + site.Run }, { "txtnFinishStatus", "0" } }, b.Shown("添加客户"));
			Follow(b, "详细查询");
			// The picker's detailed query sends the browser to an address whose ReturnURL points
			// back to CustomerQuery.
			Assert.Contains("ReturnURL=../PublicPage/CustomerQuery.aspx?nUrlType=2", b.Url);
		}
	}
}
