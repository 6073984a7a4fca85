/*
 * Checks that a list's choice filters or changes what a page shows, and that saved values read
 * back after a fresh load. It covers the parameter, batch, payment-template and customer pages.
 * Fields and buttons are reached by their rendered names or through Named and Shown with their
 * labels. Each test logs in and names its data with site.Run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The lists whose choice the code reads hold their items, and what a page saves reads back.</summary>
	[Collection("site")]
	public class ListItemsTests
	{
		readonly CaldetecSite site;
		public ListItemsTests(CaldetecSite site) { this.site = site; }

		static Dictionary<string, string> None => new Dictionary<string, string>();

		[Fact]
		public void The_club_parameter_page_opens_and_lists_a_parameter_under_the_kind_it_was_added_to()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/ParameterSetting/ClubManageParameter.aspx");
			Assert.Equal(200, b.Status);
			string code = "R6V" + site.Run;
			b.Post(None, b.Shown("新增"));
			b.Post(new Dictionary<string, string> { { b.Named("参数"), "GuestSortID" }, { b.Named("参数名称"), code }, { b.Named("参数值"), code } }, b.Shown("保存"));
			Assert.Contains(b.Grid("dgdParameter"), r => r.Contains(code) && r.Contains("GuestSortID"));
			// Switching ddlParameter to Sex posts back with the list as target. The code saved
			// under GuestSortID must then leave the grid, so the grid shows one kind at a time.
			b.Post(new Dictionary<string, string> { { "ddlParameter", "Sex" } }, null, "ddlParameter");
			Assert.DoesNotContain(b.Grid("dgdParameter"), r => r.Contains(code));
		}

		[Fact]
		public void The_area_compensation_batch_offers_its_button_for_the_unfinished_only()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/Sales/BatchTransaction/AreaMargins.aspx");
			// With 完成情况 at 1 no 批量办理 button may show. A second query with rblFinishFlag 0 must
			// bring it back.
			b.Post(new Dictionary<string, string> { { b.Named("完成情况"), "1" } }, b.Shown("查询"));
			Assert.Equal(200, b.Status);
			Assert.DoesNotContain("批量办理", b.Html);
			b.Post(new Dictionary<string, string> { { "rblFinishFlag", "0" } }, b.Shown("查询"));
			Assert.Contains("批量办理", b.Html);
		}

		[Fact]
		public void A_mortgage_template_s_ratios_and_years_read_back_as_saved_and_its_locked_lists_are_disabled()
		{
			// a template of fitments (产品类型 3): the house pages take the project's first house template as their default
			string name = "按揭" + site.Run;
			Browser b = site.Login();
			b.Get("CALDETEC/Web/ProjectSetting/PaymentTemplate/PaymentTemplate.aspx");
			b.Post(new Dictionary<string, string> { { b.Named("产品类型"), "3" } }, null, "ddlProductType");
			b.Post(None, b.Shown("新增"));
			b.Post(new Dictionary<string, string> { { b.Named("模板名称"), name }, { b.Named("模板类型"), "3" }, { b.Named("成立时间"), "2024-01-01" } }, b.Shown("保存"));
			// The grid row's position doubles as its two-digit control number: row 2 gives
			// dgdPaymentTemplate$ctl02$ctl00.
			int row = b.Grid("dgdPaymentTemplate").FindIndex(r => r.Length > 2 && r[2] == name);
			b.Post(None, null, "dgdPaymentTemplate$ctl" + row.ToString("00") + "$ctl00");
			b.Post(None, b.Shown("按揭"));
			b.Post(None, b.Shown("修改"));
			const string ucp = "myUCPaymentTemplateAnjie$";
			// the inner mortgage's ratio (公积金按揭, 模板类型 3) stays locked in the browser until 按年限 or 按期数 is chosen
			Assert.Matches("<select name=\"" + Regex.Escape(ucp) + "ddlInnerTakeRatio\" disabled=\"disabled\"", b.Html);
			// Each radio button posts its own name as its value. The ratios, the 20 years and the
			// counting method are saved in one post.
			b.Post(new Dictionary<string, string> { { ucp + "rbtFirstPeriodRatio", "rbtFirstPeriodRatio" }, { ucp + "ddlFirstPeriodRatio", "0.3000" },
				{ ucp + "ddlBankTakeRatio", "0.7000" }, { ucp + "rbtYear", "rbtYear" }, { ucp + "ddlYear", "20" }, { ucp + "ddlInnerTakeRatio", "0.3000" },
				{ ucp + "rblCountMethod", "1" } }, b.Shown("保存"));
			// A fresh load reopens the template by the same product type and row number, so the
			// values checked below come from the saved template and not from the posted form.
			b.Get("CALDETEC/Web/ProjectSetting/PaymentTemplate/PaymentTemplate.aspx");
			b.Post(new Dictionary<string, string> { { "ddlProductType", "3" } }, null, "ddlProductType");
			b.Post(None, null, "dgdPaymentTemplate$ctl" + row.ToString("00") + "$ctl00");
			b.Post(None, b.Shown("按揭"));
			Assert.Equal("0.3000", b.Field(ucp + "ddlFirstPeriodRatio"));
			Assert.Equal("0.7000", b.Field(ucp + "ddlBankTakeRatio"));
			Assert.Equal("20", b.Field(ucp + "ddlYear"));
			Assert.Equal("0.3000", b.Field(ucp + "ddlInnerTakeRatio"));
		}

		[Fact]
		public void A_new_customer_s_mobile_shows_on_his_contact_tab_and_its_save_keeps_a_new_one()
		{
			Browser b = site.Login();
			string id = site.AddCustomer(b, "R6W王一" + site.Run, "139" + site.Run);
			string tab = "CALDETEC/Web/CustomerInfo/CustomerConnection.aspx?nReturnStatus=1&nCompanyID=1&nProjectID=1&nCustomerID=" + id;
			b.Get(tab);
			Assert.Equal("139" + site.Run, b.Field(b.Named("移动电话")));
			b.Post(None, b.Shown("修改"));
			b.Post(new Dictionary<string, string> { { b.Named("移动电话"), "186" + site.Run } }, b.Shown("保存"));
			b.Get(tab);
			Assert.Equal("186" + site.Run, b.Field(b.Named("移动电话")));
			// 修改 selects his kind and nationality among the codes the login writes for the page's script
			b.Get("CALDETEC/Web/CustomerInfo/NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=1&nProjectID=1&nCustomerID=" + id + "&nEntityTypeID=1&sPageCode=CustomerInfo&sSaveStatus=Update");
			// txtScript carries the SetValue calls that pick the saved entity type 1 and country
			// 100. The runtime parameter XML must map those ids to 个人客户 and 中国.
			Assert.Contains("SetValue(1,'ddlEntityType','EntityTypeID');", b.Field("txtScript"));
			Assert.Contains("SetValue(100,'ddlNational','CountryID');", b.Field("txtScript"));
			string codes = b.Get("CALDETEC/Web/PublicPage/RunTimeParameter.xml");
			// [^/]* spans the text up to the first slash, which must belong to the closing
			// sParameterNameCHN tag, so the id, value, caption and name must all sit in one entry.
			Assert.Matches("<nID>1</nID>\\s*<sParameterValue>个人客户</sParameterValue>\\s*<sParameterCaption>个人客户</sParameterCaption>[^/]*</sParameterNameCHN>\\s*<sParameterName>EntityTypeID<", codes);
			Assert.Matches("<nID>100</nID>\\s*<sParameterValue>中国</sParameterValue>\\s*<sParameterCaption>中国</sParameterCaption>[^/]*</sParameterNameCHN>\\s*<sParameterName>CountryID<", codes);
		}
	}
}
