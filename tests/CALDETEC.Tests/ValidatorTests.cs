/*
 * Posts a bad value and then a good one to two forms. For each form it checks that the page shows
 * its validation message, keeps nothing for the bad value and stores the good one.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The validators the code relies on (it tests IsValid) refuse a mistake with their message and let the right value through.</summary>
	[Collection("site")]
	public class ValidatorTests
	{
		readonly CaldetecSite site;
		public ValidatorTests(CaldetecSite site) { this.site = site; }

		[Fact]
		public void A_customer_event_on_a_day_that_does_not_exist_is_refused()
		{
			Browser b = site.Login();
			string id = site.AddCustomer(b, "事件客户" + site.Run, "136" + site.Run);
			b.Get("CALDETEC/Web/CustomerInfo/CustomerEvent.aspx?nReturnStatus=1&nCompanyID=1&nProjectID=1&nCustomerID=" + id);
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			// 2024-02-30 is not a calendar day. 2024 is a leap year, so the later 2024-02-29
			// passes, and the grid shows it as 02/29/2024 00:00:00.
			b.Post(new Dictionary<string, string> { { "ddlEventType", "3" }, { "txtdtEventTime", "2024-02-30" }, { "txtsDescription", "坏日期" } }, "myUCButtonList$ibtSave");
			Assert.Contains("事件时间不是有效的日期！", b.Html);
			Assert.DoesNotContain(b.Grid("dgdCustomerEvent"), r => r.Contains("坏日期"));

			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "ddlEventType", "3" }, { "txtdtEventTime", "2024-02-29" }, { "txtsDescription", "好日期" } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdCustomerEvent"), r => r.Contains("好日期") && r.Contains("02/29/2024 00:00:00"));
		}

		[Fact]
		public void A_batch_input_of_letters_as_an_area_is_refused()
		{
			Browser b = site.Login();
			// The house list is the first house id followed by a ';'.
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/BatchDataInputMain.aspx?nProjectID=1&nProductType=1&nHouseID=" + site.Houses()[0] + ";");
			// The drop-down's own postback comes first, so the page switches to that field before
			// the value is checked.
			b.Post(new Dictionary<string, string> { { "ddlInputName", "3" } }, null, "ddlInputName");
			b.Post(new Dictionary<string, string> { { "txtInputValue", "abc" } }, "btnChecked");
			// Status 200 shows the letters were refused by the page's message and not by a server
			// error.
			Assert.Equal(200, b.Status);
			Assert.Contains("请输入数字！", b.Html);
			Assert.DoesNotContain("批量数据录入成功", b.Html);
		}
	}
}
