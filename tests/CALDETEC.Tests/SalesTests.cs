using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class SalesTests
	{
		readonly CaldetecSite site;
		public SalesTests(CaldetecSite site) { this.site = site; }

		/// <summary>Subscribes a house for a customer on the subscription screen (BigSubscribe) as the sale flow opens it;
		/// returns the contract's id.</summary>
		string Subscribe(Browser b, string house, string customer)
		{
			b.Get("CALDETEC/Web/Sales/FlowControl/BigSubscribe.aspx?nHouseID=" + house + "&nProductType=1");
			b.Post(new Dictionary<string, string> { { "ddlPaymentMethod", site.TemplateID } }, null, "ddlPaymentMethod");
			b.Post(new Dictionary<string, string>(), "ibtSelectCustomer");
			b.Post(new Dictionary<string, string> { { "rblCustomerName", "1" }, { "txtName", customer } }, "ibtSearch");
			b.Post(new Dictionary<string, string>(), null, Regex.Match(b.Html, "dgdCustomer\\$ctl\\d+\\$ctl\\d+").Value);
			b.Post(new Dictionary<string, string>(), "ImageButton1");
			b.Post(new Dictionary<string, string>(), "ibtOK");
			string contract = b.Field("txtContractID");
			b.Post(new Dictionary<string, string>(), "ibtSaleProcess");
			return contract;
		}

		[Fact]
		public void A_house_is_subscribed_and_its_contract_signed_from_the_sale_flow()
		{
			site.SaleSetUp();
			string house = site.Houses()[0];
			Browser b = site.Login();
			string customer = "买家" + site.Run;
			site.AddCustomer(b, customer, "137" + site.Run);

			// the sale flow of a house for sale offers the subscription
			b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);
			Assert.Contains("BigSubscribe.aspx?nHouseID=" + house + "||", b.Html);
			string contract = Subscribe(b, house, customer);
			Assert.NotEqual("0", contract);

			// the flow now shows the house subscribed by the customer, and its next steps
			b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);
			Assert.Contains("<span id=\"lblHouseStatus\">认购</span>", b.Html);
			Assert.Contains(">" + customer + "</a>", b.Html);
			// the contract step: its number and date
			string sign = Regex.Matches(b.Html, "ProcessOperate.aspx\\?nContractID=" + contract + "\\|\\|nProcessID=(\\d+)").Cast<Match>().Last().Groups[1].Value;
			b.Get("CALDETEC/Web/Sales/ContractSubScribe.aspx?nContractID=" + contract + "&nHouseID=" + house + "&nProcessID=" + sign);
			b.Post(new Dictionary<string, string> { { "txtsCntNo", "HT" + site.Run }, { "txtContractTime", "2024-06-01" }, { "txtGiveHouseTime", "2025-06-01" } }, "ImgBtnAdd");
			b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);
			Assert.Contains("<span id=\"lblHouseStatus\">签约</span>", b.Html);
		}

		[Fact]
		public void A_subscribed_house_is_not_offered_for_subscription_again()
		{
			site.SaleSetUp();
			string house = site.Houses()[1];
			Browser b = site.Login();
			string customer = "另一买家" + site.Run;
			site.AddCustomer(b, customer, "136" + site.Run);
			Subscribe(b, house, customer);
			b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);
			Assert.DoesNotContain("BigSubscribe.aspx?nHouseID=" + house + "||", b.Html);
			Assert.Contains("<span id=\"lblHouseStatus\">认购</span>", b.Html);
		}
	}
}
