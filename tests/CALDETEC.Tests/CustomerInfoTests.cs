using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class CustomerInfoTests
	{
		readonly CaldetecSite site;
		public CustomerInfoTests(CaldetecSite site) { this.site = site; }

		const string Tab = "CALDETEC/Web/CustomerInfo/{0}.aspx?nReturnStatus=1&nCompanyID=1&nProjectID=1&nCustomerID={1}";

		[Fact]
		public void A_registered_customer_gets_a_visit_an_intended_house_a_liked_facing_and_a_relative()
		{
			string house = site.Houses()[0];
			Browser b = site.Login();
			string name = "客户" + site.Run;
			string id = site.AddCustomer(b, name, "138" + site.Run);
			Assert.NotNull(id);
			// the customer's data frame shows him
			b.Get(string.Format(Tab, "CustomerPersonData", id) + "&sReturnStatus=0&nEntityTypeID=1");
			Assert.Equal(name, b.Field("txtCustomerName"));

			b.Get(string.Format(Tab, "CustomerEvent", id));
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "ddlEventType", "3" }, { "txtdtEventTime", "2024-05-01" }, { "txtsDescription", "来访看房" } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdCustomerEvent"), r => r.Contains("来访看房"));

			b.Get(string.Format(Tab, "CustomerIntentHouse", id));
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtHouseID", house }, { "txtRemark", "喜欢" }, { "txtPrecedenceLevel", "1" } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdIntent"), r => r[0] == house);

			b.Get(string.Format(Tab, "CustomerPurchase", id));
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtUpdate");
			string face = System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"chlFaceTo\\$0\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { "chlFaceTo$0", face } }, "myUCButtonList$ibtSave");
			Assert.Matches("name=\"chlFaceTo\\$0\"[^>]*checked", b.Html);

			b.Get(string.Format(Tab, "CustomerRelation", id));
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtRelationName", "亲属" + site.Run }, { "txtRelationMobile", "139" + site.Run } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdRelation"), r => r.Contains("亲属" + site.Run));
		}
	}
}
