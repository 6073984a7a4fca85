/*
 * These xUnit tests drive the customer pages through a logged-in Browser from the shared
 * CaldetecSite fixture. Each test GETs a page, POSTs its form with field values and a clicked
 * control, then reads the result back from a grid or field. Every name and phone number ends in
 * site.Run, so rows can be found again even when earlier runs have left data behind. The "site"
 * collection keeps these tests from running in parallel with the other classes that share the
 * fixture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class CustomerInfoTests
	{
		readonly CaldetecSite site;
		public CustomerInfoTests(CaldetecSite site) { this.site = site; }

		/// <summary>
		/// {0} is the page name and {1} is the customer id. For example, string.Format(Tab,
		/// "CustomerEvent", "42") opens CustomerEvent.aspx with nCustomerID=42, in company 1 and
		/// project 1.
		/// </summary>
		const string Tab = "CALDETEC/Web/CustomerInfo/{0}.aspx?nReturnStatus=1&nCompanyID=1&nProjectID=1&nCustomerID={1}";

		[Fact]
		public void A_new_customer_filled_by_the_names_the_page_gives_its_fields_is_saved_with_what_was_typed()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/CustomerInfo/NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=1&nProjectID=1&nCustomerID=&nEntityTypeID=1&sPageCode=CustomerInfo");
			// the page's own state (save status, the customer's, project's and company's ids) is posted but not shown
			Assert.Contains("value=\"Insert\"", b.Html);
			foreach (string state in new[] { "txtSaveStatus", "txtnCustomerID", "txtnProjectID", "txtnCompanyID" })
				Assert.Matches("<input[^>]*name=\"" + state + "\"[^>]*display:none", b.Html);
			// The negative lookahead fails if any input carrying value="Insert" lacks
			// display:none, so every such input must be hidden.
			Assert.DoesNotMatch("<input(?![^>]*display:none)[^>]*value=\"Insert\"", b.Html);
			string name = "名字客户" + site.Run, telephone = "137" + site.Run, address = "名字路" + site.Run;
			// The fields are addressed by their visible labels through b.Named and the button
			// through b.Shown, so the test follows the labels rather than fixed control names.
			b.Post(new Dictionary<string, string> { { b.Named("姓名"), name }, { b.Named("第一联系电话"), telephone }, { b.Named("家庭地址"), address } }, b.Shown("保存"));
			b.Get("CALDETEC/Web/CustomerInfo/CustomerInfo.aspx");
			// This finds the row whose third cell is the typed name and takes its first cell as
			// the id. The Length check skips short rows, and ?[0] yields null when no row matches.
			string id = b.Grid("dgdCustomerInfo").Find(r => r.Length > 2 && r[2] == name)?[0];
			Assert.NotNull(id);
			// 修改 shows what was typed in the fields of those names
			b.Get("CALDETEC/Web/CustomerInfo/NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=1&nProjectID=1&nCustomerID=" + id + "&nEntityTypeID=1&sPageCode=CustomerInfo&sSaveStatus=Update");
			Assert.Equal(name, b.Field(b.Named("姓名")));
			Assert.Equal(telephone, b.Field(b.Named("第一联系电话")));
			Assert.Equal(address, b.Field(b.Named("家庭地址")));
		}

		[Fact]
		public void A_project_with_no_customer_opens_its_customer_data_and_reaches_new()
		{
			Browser b = site.Login();
			string project = site.Project(b, "空项目" + site.Run);
			b.Get("CALDETEC/Web/CustomerInfo/CustomerInfo.aspx?nCompanyID=1&nProjectID=" + project);
			// A project without customers lists exactly one row.
			Assert.Single(b.Grid("dgdCustomerInfo"));
			b.Post(new Dictionary<string, string>(), b.Shown("客户资料"));
			// the frame opens the empty customer (0), whose page offers 新增; 新增 sends the whole window to the new-customer screen
			string data = Regex.Match(b.Html, "src='(CustomerData.aspx[^']*)'").Groups[1].Value;
			Assert.Contains("&nCustomerID=0&", data);
			Browser frame = b.Frame();
			// The src attribute carries &amp; entities, which must be decoded before the address
			// can be requested.
			frame.Get("CALDETEC/Web/CustomerInfo/" + WebUtility.HtmlDecode(data));
			// CustomerData frames CustomerPersonData in turn, so a second hop is needed to reach
			// the page with 新增.
			frame.Get("CALDETEC/Web/CustomerInfo/" + WebUtility.HtmlDecode(Regex.Match(frame.Html, "src='(CustomerPersonData.aspx[^']*)'").Groups[1].Value));
			frame.Post(new Dictionary<string, string>(), frame.Shown("新增"));
			Assert.Contains("parent.parent.location.href='NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=1&nProjectID=" + project + "&nCustomerID=0&", frame.Html);
		}

		[Fact]
		public void A_registered_customer_gets_a_visit_an_intended_house_a_liked_facing_and_a_relative()
		{
			string house = site.Houses()[0];
			Browser b = site.Login();
			// a facing in its code set (house resource parameters), which the liked facings offer
			b.Get("CALDETEC/Web/ParameterSetting/HouseResourceParameter.aspx");
			// A null button with the list as the third argument posts as the list's own change,
			// switching the screen to the facing set.
			b.Post(new Dictionary<string, string> { { "ddlHouseResource", "FaceTo" } }, null, "ddlHouseResource");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			// The site.Run suffix keeps the value and caption unique across runs.
			b.Post(new Dictionary<string, string> { { "txtsParameterValue", "南" + site.Run }, { "txtsParameterCaption", "南" + site.Run } }, "myUCButtonList$ibtSave");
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
			// a rate the opportunity's save does not take (1e2): the event is still stored and listed, the rate's failure told
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "ddlEventType", "3" }, { "txtdtEventTime", "2024-05-02" }, { "txtsDescription", "再次来访" },
				{ "txtdlSubjectiveRate", "1e2" } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdCustomerEvent"), r => r.Contains("再次来访"));
			Assert.Contains("机会阶段保存错误", b.Html);

			b.Get(string.Format(Tab, "CustomerIntentHouse", id));
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtHouseID", house }, { "txtRemark", "喜欢" }, { "txtPrecedenceLevel", "1" } }, "myUCButtonList$ibtSave");
			// The intent grid's first cell is the house id.
			Assert.Contains(b.Grid("dgdIntent"), r => r[0] == house);

			b.Get(string.Format(Tab, "CustomerPurchase", id));
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtUpdate");
			b.Post(new Dictionary<string, string> { { "chlFaceTo$0", "on" } }, "myUCButtonList$ibtSave");
			Assert.Matches("name=\"chlFaceTo\\$0\"[^>]*checked", b.Html);

			b.Get(string.Format(Tab, "CustomerRelation", id));
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtRelationName", "亲属" + site.Run }, { "txtRelationMobile", "139" + site.Run } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdRelation"), r => r.Contains("亲属" + site.Run));
		}

		[Fact]
		public void A_registration_date_changed_on_the_person_data_page_is_the_one_it_shows_again()
		{
			Browser b = site.Login();
			string id = site.AddCustomer(b, "登记客户" + site.Run, "135" + site.Run);
			string page = "CALDETEC/Web/CustomerInfo/Update_Person_Data.aspx?nCompanyID=1&nProjectID=1&nCustomerID=" + id;
			b.Get(page);
			// the lists the page's script fills post their first choice
			b.Post(new Dictionary<string, string> { { b.Named("登记时间"), "2022-03-04" }, { "ddlGraduate", "0" }, { "ddlCertificationName2", "0" },
				{ "ddlCertificationName", "0" }, { "ddlNational", "0" }, { "ddlAgeRange", "0" } }, b.Shown("保存"));
			b.Get(page);
			// InvariantCulture parsing keeps the comparison independent of the test machine's
			// culture.
			Assert.Equal(new DateTime(2022, 3, 4), DateTime.Parse(b.Field("txtRegisteredTime"), CultureInfo.InvariantCulture));
		}

		[Fact]
		public void A_company_customer_typed_without_a_registration_date_comes_back_from_choosing_a_house()
		{
			Browser b = site.Login();
			string name = "选房公司" + site.Run;
			b.Get("CALDETEC/Web/CustomerInfo/NewCompanyCustomer.aspx?nReturnStatus=0&nCompanyID=1&nProjectID=1&nCustomerID=&nEntityTypeID=2&sPageCode=CustomerInfo");
			// Only the name is typed, so the registration date is posted empty.
			b.Post(new Dictionary<string, string> { { b.Named("客户名称"), name } }, b.Shown("选择房源"));
			// the house selection sends the browser back to its return address with the chosen house
			string back = Regex.Match(b.Html, "ReturnUrl=(NewCompanyCustomer\\.aspx[^']*)'").Groups[1].Value.Replace("||", "&");
			// The `||` separators in the return address are turned back into `&`, and nNewHouseID
			// is appended the way the house selection would.
			b.Get("CALDETEC/Web/CustomerInfo/" + back + "&nNewHouseID=1");
			Assert.Equal(200, b.Status);
			Assert.Equal(name, b.Field("txtCustomerName"));
		}
	}
}
