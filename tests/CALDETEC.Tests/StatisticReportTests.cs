/*
 * Drives the statistic report pages with a logged-in Browser against the shared site fixture,
 * posting forms and following the frame or window address that each answer opens. Most tests log
 * in, build the data they need through CaldetecSite helpers (customers, houses, subscriptions,
 * projects, salesmen), then open a report and assert on its HTML or its grid rows. Opened takes
 * the next page's address out of the last answer, MenuReport takes it out of the sales menu, and
 * Options reads a drop-down's texts. Subscribed creates one subscribed customer and keeps its name
 * in a static field, so later tests in the same process reuse it. Names have site.Run appended and
 * are found in lists by that full text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The statistic reports from their menus, and the report designer from its template list to the preview.</summary>
	[Collection("site")]
	public class StatisticReportTests
	{
		/// <summary>
		/// The fixture is shared by every test class in the "site" collection, and xUnit runs the
		/// tests of one collection one after another rather than in parallel.
		/// </summary>
		readonly CaldetecSite site;
		/// <summary>
		/// xUnit builds a new instance for each test and hands in the same collection fixture each
		/// time.
		/// </summary>
		public StatisticReportTests(CaldetecSite site) { this.site = site; }

		[Fact]
		public void A_condition_with_the_operator_not_equal_added_on_the_template_list_previews_the_rows_it_keeps()
		{
			// Login returns a Browser whose later Get and Post calls work on the answer it last
			// received, read through Html, Url, Status and Grid.
			Browser b = site.Login();
			// Called first so that a contract exists whose customer name the preview can show at
			// the end.
			string name = Subscribed(b);
			// a template of the seed project's contracts object with all its fields
			b.Get("CALDETEC/Web/StatisticReport/CustomerDefineReport/ReportModuleList.aspx");
			// The third argument of Post names the control whose change is posted, as with the
			// project and data view lists below, while the second names the button pressed.
			b.Post(None, "btnAddModule");
			b.Post(new Dictionary<string, string> { { "ddlProject", "1" } }, null, "ddlProject");
			// The contracts object is found by its option text and its numeric value is captured,
			// because that value is what the data view list expects.
			string contracts = Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">合同</option>").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { "ddlDataView", contracts } }, null, "ddlDataView");
			b.Post(None, "btAllout");
			b.Post(None, "btNext");
			b.Post(None, "btNext");
			// On the third step the table length is set to 1000 before moving on, and the answer
			// then opens the designer page in a frame or window.
			b.Post(new Dictionary<string, string> { { "tbTableLines", "1000" } }, "btNext");
			// Opened checks that the answer opens the designer page and returns its decoded
			// address relative to this folder.
			b.Get("CALDETEC/Web/StatisticReport/CustomerDefineReport/" + Opened(b, "CustomDesignReport.aspx"));
			string template = "条件表" + site.Run;
			// The template is saved under the code "C" plus Run and the name 条件表 plus Run, and the
			// list below finds it by both.
			b.Post(new Dictionary<string, string> { { "tbModalCode", "C" + site.Run }, { "tbModalName", template } }, "ibtSave");

			// on the template list: the customer field, 不等于 and a name no contract has (with an ampersand), added, then the preview
			b.Get("CALDETEC/Web/StatisticReport/CustomerDefineReport/ReportModuleList.aspx");
			b.Post(new Dictionary<string, string> { { "ddlProject", "1" } }, null, "ddlProject");
			// The list shows each template as name<code>, HTML-encoded, so if Run were 7 the
			// option text matched would be 条件表7&lt;C7&gt;.
			string id = Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">" + template + "&lt;C" + site.Run + "&gt;</option>").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { "ddlDesignReportModal", id } }, null, "ddlDesignReportModal");
			string field = Regex.Match(b.Html, "<option[^>]*value=\"([^\"]*)\">客户</option>").Groups[1].Value;
			// Guards that the customer field was found, since the empty value of a failed match
			// would otherwise be posted as the chosen field.
			Assert.NotEqual("", field);
			b.Post(new Dictionary<string, string> { { "lbField", field } }, null, "lbField");
			// The operator is posted as "<>" and the value carries an ampersand, so the check
			// below sees whether the page encodes it when it lists the condition.
			b.Post(new Dictionary<string, string> { { "ddlStatement", "<>" }, { "tbValue", "无此&客户" + site.Run } }, "btAdd");
			// The condition list shows "<>" as 不等于 and the ampersand as &amp;.
			Assert.Contains("不等于 无此&amp;客户" + site.Run, b.Html);
			b.Post(None, "btPrintView");
			b.Get("CALDETEC/Web/StatisticReport/CustomerDefineReport/" + Opened(b, "CustomDesignPerview.aspx"));
			Assert.Equal(200, b.Status);
			// No contract has that customer name, so "not equal" drops no row and the subscribed
			// customer must still be listed.
			Assert.Contains(name, b.Html);
		}

		[Fact]
		public void A_text_condition_added_on_the_third_step_of_a_new_template_previews_the_rows_it_keeps()
		{
			Browser b = site.Login();
			string name = Subscribed(b);
			b.Get("CALDETEC/Web/StatisticReport/CustomerDefineReport/ReportModuleList.aspx");
			b.Post(None, "btnAddModule");
			b.Post(new Dictionary<string, string> { { "ddlProject", "1" } }, null, "ddlProject");
			string contracts = Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">合同</option>").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { "ddlDataView", contracts } }, null, "ddlDataView");
			b.Post(None, "btAllout");
			b.Post(None, "btNext");
			b.Post(None, "btNext");
			// on the third step: 客户 不等于 a name no contract has, then the preview
			string field = Regex.Match(b.Html, "<option[^>]*value=\"([^\"]*)\">客户</option>").Groups[1].Value;
			// Unlike the template list, here the condition is added on the wizard's third step
			// before anything is saved.
			b.Post(new Dictionary<string, string> { { "lbField", field } }, null, "lbField");
			b.Post(new Dictionary<string, string> { { "ddlStatement", "<>" }, { "tbValue", "无此客户" + site.Run } }, "btAdd");
			// The table length goes with the preview button of the third step, which opens the
			// preview without saving a template.
			b.Post(new Dictionary<string, string> { { "tbTableLines", "1000" } }, "btPrintView");
			b.Get("CALDETEC/Web/StatisticReport/CustomerDefineReport/" + Opened(b, "CustomDesignPerview.aspx"));
			Assert.Equal(200, b.Status);
			Assert.Contains(name, b.Html);
		}

		[Fact]
		public void The_customer_visit_report_opened_without_a_data_page_frames_its_own_data_page()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/StatisticReport/CustomerReport/ReportCustomerVisitDetail_Select.aspx");
			Assert.Equal(200, b.Status);
			// The select page is opened with no data page given and must still write its own frame
			// address.
			b.Get("CALDETEC/Web/StatisticReport/CustomerReport/" + Opened(b, "ReportCustomerVisitDetail_Data.aspx"));
			Assert.Equal(200, b.Status);
		}

		[Fact]
		public void The_house_owner_report_queried_with_an_empty_end_date_shows_its_data_frame()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/StatisticReport/CustomerReport/ReportHouseOwnerDetail_Select.aspx");
			// The project textbox takes "1" directly, and the end date is left empty on purpose.
			b.Post(new Dictionary<string, string> { { "UCProject$txtProject", "1" }, { "txtStartDate", "2000-01-01" }, { "txtEndDate", "" } }, "ibtGO");
			Assert.Equal(200, b.Status);
			// Used only for its assertion that the answer frames the data page, and the address it
			// returns is ignored.
			Opened(b, "ReportHouseOwnerDetail_Data.aspx");
		}

		/// <summary>
		/// Each read builds a new empty dictionary, so no two posts share one.
		/// </summary>
		static Dictionary<string, string> None => new Dictionary<string, string>();

		/// <summary>
		/// Static so that it outlives the per-test instances; it stays null until the first call of
		/// Subscribed.
		/// </summary>
		static string customer;

		/// <summary>A house of the run subscribed for a customer of the run, once.</summary>
		string Subscribed(Browser b)
		{
			// After the first call every later call returns the stored name without touching the
			// site again.
			if (customer != null)
				return customer;
			// Sale setup runs before the house list is read; the fourth house of site.Houses() is
			// then subscribed for a new customer whose mobile number is also built from Run.
			site.SaleSetUp();
			string name = "报表客户" + site.Run;
			site.AddCustomer(b, name, "134" + site.Run);
			site.Subscribe(b, site.Houses()[3], name);
			customer = name;
			return customer;
		}

		/// <summary>The page a frame or window of the last answer opens (its src or window.open address).</summary>
		static string Opened(Browser b, string page)
		{
			// The page is regex-escaped so that its dots and "../" match literally, and the
			// capture runs up to the next quote, which takes in any query string.
			Match m = Regex.Match(b.Html, "(?:src=['\"]|window.open \\(')(" + Regex.Escape(page) + "[^'\"]*)['\"]");
			Assert.True(m.Success, page + " is not opened by " + b.Url);
			// HtmlDecode turns &amp; back into &, e.g. "Data.aspx?a=1&amp;b=2" becomes
			// "Data.aspx?a=1&b=2", and Regex.Unescape then removes backslash escapes that a script
			// string may hold.
			return Regex.Unescape(System.Net.WebUtility.HtmlDecode(m.Groups[1].Value));
		}

		[Fact]
		public void The_sales_report_menu_opens_the_subscription_report_which_lists_the_subscribed_house()
		{
			Browser b = site.Login();
			string name = Subscribed(b);
			// the report menu lists the group's reports, each opened in the operator frame with the company
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/SalesReportMain.aspx");
			// The menu link carries the report's address after "ShowUrl=../StatisticReport/", and
			// the capture keeps it together with nCompanyID=1.
			Match link = Regex.Match(b.Html, "ShowUrl=\\.\\./StatisticReport/(SalesReport/ReportSubscribe_Select\\.aspx\\?nCompanyID=1)");
			Assert.True(link.Success);
			b.Get("CALDETEC/Web/StatisticReport/" + link.Groups[1].Value);
			b.Post(new Dictionary<string, string> { { "UCProject$txtProject", "1" }, { "txtStartDate", "2000-01-01" }, { "txtEndDate", "2100-01-01" } }, "ibtGO");
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/" + Opened(b, "ReportSubscribe_Data.aspx"));
			// Grid returns each row of the named grid as an array of cell texts, with the header
			// as row 0.
			List<string[]> rows = b.Grid("dgdReport");
			Assert.Equal("认购日期", rows[0][1]);
			// The Length check keeps rows with fewer than ten cells from throwing an index error
			// while the customer's row is looked for.
			Assert.Contains(rows, r => r.Length > 9 && r[5] == name && r[7] == "100.0000" && r[9] == "800000.0000");
			// The last row is the total row, and its first cell begins with 总计：.
			Assert.StartsWith("总计：", rows.Last()[0]);
		}

		[Fact]
		public void The_customer_address_visit_and_house_change_reports_open_in_their_frames_with_the_screens_rows()
		{
			Browser b = site.Login();
			site.SaleSetUp();
			// building is filled by the out parameter of site.Building below.
			string name = "换房客户" + site.Run, building;
			// a customer with a postal code and an address, which the address report lists
			b.Get("CALDETEC/Web/CustomerInfo/NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=1&nProjectID=1&nCustomerID=&nEntityTypeID=1&sPageCode=CustomerInfo");
			// The postal code and address are filled in, because the address report lists this
			// customer.
			b.Post(new Dictionary<string, string> { { "txtCustomerName", name }, { "txtsMobile", "137" + site.Run }, { "txtsPostalNo", "100000" }, { "txtsAddress", "长安街1号" } }, "myUCButtonList$ibtSave");
			b.Get("CALDETEC/Web/CustomerInfo/CustomerInfo.aspx");
			// The customer's id is the first cell of the row whose third cell is the name; if no
			// row matches, Find returns null and indexing it throws.
			string id = b.Grid("dgdCustomerInfo").Find(r => r.Length > 2 && r[2] == name)[0];
			List<string> houses = site.Building("换房楼" + site.Run, 1, 2, out building);
			foreach (string house in houses)
				site.HousePrice(b, house, building);
			// The first house is subscribed, and the change below moves the customer from it
			// (nHouseID) to the second house (nNewHouseID).
			site.Subscribe(b, houses[0], name);
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseChange.aspx?nNewHouseID=" + houses[1] + "&nHouseID=" + houses[0]);
			b.Post(new Dictionary<string, string> { { "txtReason", "换房" } }, "ibtNextNewContract");
			b.Post(None, "ibtFinish");
			b.Get("CALDETEC/Web/CustomerInfo/CustomerEvent.aspx?nReturnStatus=1&nCompanyID=1&nProjectID=1&nCustomerID=" + id);
			b.Post(None, "myUCButtonList$ibtInsert");
			// The event is dated today, so the visit report lists it without a date filter being
			// set.
			b.Post(new Dictionary<string, string> { { "ddlEventType", "2" }, { "txtdtEventTime", System.DateTime.Today.ToString("yyyy-MM-dd") }, { "txtsDescription", "来电" } }, "myUCButtonList$ibtSave");

			// the sales menu's customer address selection frames the customer address report
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/RPTCustAddrSelCust.aspx");
			b.Post(new Dictionary<string, string> { { "ddlProject", "1" }, { "txtName", name } }, "ibtQuery");
			// The address is relative to the SalesReport folder, so the "../CustomerReport/"
			// prefix is appended as it stands.
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/" + Opened(b, "../CustomerReport/RPTCustAddr.aspx"));
			Assert.Contains(name, b.Html);
			// the customer visit report's menu entry hands on its data page, which lists today's call
			b.Get("CALDETEC/Web/StatisticReport/CustomerReport/CustomerReportMain.aspx");
			// The regex stops at the first "&amp;", so only the ShowUrl value is captured, and
			// inside it "||" stands for "&"; e.g. "…_Select.aspx?a=1||b=2" becomes
			// "…_Select.aspx?a=1&b=2".
			b.Get("CALDETEC/Web/StatisticReport/" + Regex.Match(b.Html, "ShowUrl=\\.\\./StatisticReport/(CustomerReport/ReportCustomerVisitDetail_Select[^&]*)&amp;").Groups[1].Value.Replace("||", "&"));
			b.Get("CALDETEC/Web/StatisticReport/CustomerReport/" + Opened(b, "ReportCustomerVisitDetail_Data.aspx"));
			Assert.Contains(name, b.Html);
			// the daily report's link read as 换房明细表 opens the house change report, which lists the change of any use
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/SalesDailyReport.aspx");
			// Shown is given a control's visible text and returns what is used here as the address
			// to open and, further down, as the button to post.
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/" + b.Shown("换房明细表"));
			b.Post(new Dictionary<string, string> { { "UCProject$txtProject", "1" }, { "UCProject$txtBuildingRegions", "0" }, { "UCProject$txtBuildings", "0" }, { "ddlHouseUse", "-1" } }, b.Shown("查询"));
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/" + Opened(b, "ReportHouseChanges_Data.aspx"));
			Assert.Contains(name, b.Html);
			// its 设置 opens this report's field picker: 换房原因 taken off and saved leaves the report without it, added back it shows again
			b.Post(None, "ibtSet");
			Assert.Equal(200, b.Status);
			// Lazily finds the first __doPostBack target after the cell "Reason", across lines,
			// with its quotes encoded as &#39;, and posts it to select that row of the field
			// table.
			b.Post(None, null, Regex.Match(b.Html, "<td>Reason</td>.*?__doPostBack\\(&#39;([^&]+)&#39;", RegexOptions.Singleline).Groups[1].Value);
			// Moving the selected field to the left list and saving takes it off the report, so
			// its caption 换房原因 is gone from the answer.
			b.Post(None, "MyUCCustomField$ibtnLeft");
			b.Post(None, "MyUCCustomField$ibtSave");
			Assert.DoesNotContain("换房原因", b.Html);
			b.Post(None, "ibtSet");
			// The field is chosen back by its name "Reason" in the left list and moved right again
			// before saving.
			b.Post(new Dictionary<string, string> { { "MyUCCustomField$lstSelect", "Reason" } }, "MyUCCustomField$ibtnRight");
			b.Post(None, "MyUCCustomField$ibtSave");
			Assert.Contains("换房原因", b.Html);
			// its 分组 opens the group editor over the field table: closed, the editor goes and the picker with its table stays
			b.Post(None, "ibtSet");
			b.Post(None, "MyUCCustomField$ibtGroup");
			// While the group editor is open the picker's field table is not in the answer.
			Assert.DoesNotContain("MyUCCustomField_tableCustome", b.Html);
			b.Post(None, "MyUCCustomField$MyUCRPTFieldGroup$ibtClose");
			Assert.DoesNotContain("MyUCRPTFieldGroup$ibtClose", b.Html);
			// After the editor is closed the picker's save button and its table are both back.
			Assert.Contains("MyUCCustomField$ibtSave", b.Html);
			Assert.Contains("MyUCCustomField_tableCustome", b.Html);
		}

		[Fact]
		public void The_project_customer_analysis_opened_for_a_project_frames_that_projects_data()
		{
			Browser b = site.Login();
			string name = "分析项目" + site.Run;
			// site.Project returns the new project's id, which every address below carries.
			string project = site.Project(b, name);
			// a user of a system role left to no project, who has each project of the company in the list
			b.Get("CALDETEC/Web/SystemAdministrate/RoleManage.aspx");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			// The system role list is posted on its own first, as its change posts back, before
			// the role's name and default page are saved.
			b.Post(new Dictionary<string, string> { { "ddlnSystemRole", "4" } }, null, "ddlnSystemRole");
			b.Post(new Dictionary<string, string> { { "txtsRoleName", "各项目" + site.Run }, { "txtsDefaultURL", "/Include/OperatorMain.aspx?sPageCode=MyInstance&ShowUrl=../MyHomePage/MyInstance.aspx" } }, "myUCButtonList$ibtSave");
			site.AddSalesman("fx" + site.Run, "分析" + site.Run, "各项目" + site.Run);
			// The rest of the test runs as the new user, whose password is "pw".
			b = site.Login("fx" + site.Run, "pw");
			b.Get("CALDETEC/Web/StatisticReport/CustomerReport/ReportCustomer_Select.aspx?ReportLevel=3&nProjectID=" + project);
			string frame = Opened(b, "ReportCustomerAnalyse_ixsafen.aspx");
			// The & on both sides pin the exact value, so a project "12" is not matched by
			// "&nProjectID=123&".
			Assert.Contains("&nProjectID=" + project + "&", frame);
			// The address is decoded first, so the name still matches when it is percent-encoded
			// in the frame address.
			Assert.Contains("&sName=" + name + "&", System.Uri.UnescapeDataString(frame));
			// opened at the group's level, which lists no project, the query frames the project it was opened with
			b.Get("CALDETEC/Web/StatisticReport/CustomerReport/ReportCustomer_Select.aspx?ReportLevel=1&nProjectID=" + project);
			b.Post(None, "ibtGO");
			// The group-level page gets the frame only after its query button is pressed.
			Assert.Contains("&nProjectID=" + project + "&", Opened(b, "ReportCustomerAnalyse_ixsafen.aspx"));
		}

		[Fact]
		public void The_group_sales_report_shows_the_groups_over_a_label_for_each_column()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/GroupRPTStatic.aspx");
			List<string[]> rows = b.Grid("dgdSale");
			// Assert.Equal compares the arrays cell by cell, so the counts are checked too: four
			// group cells over twelve labels, with the first group cell empty above 项目名称.
			Assert.Equal(new[] { "", "月净临定情况", "项目累计净临定情况", "库存" }, rows[0]);
			Assert.Equal(new[] { "项目名称", "临定比例", "临定套数", "临定面积", "临定金额", "回款", "临定套数", "临定面积", "临定金额", "回款", "套数", "面积" }, rows[1]);
		}

		[Fact]
		public void The_customer_address_frame_of_the_administrator_opened_by_a_salesman_lists_only_the_salesmans_customers()
		{
			Browser b = site.Login();
			site.SaleSetUp();
			string name = "信封客户" + site.Run;
			b.Get("CALDETEC/Web/CustomerInfo/NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=1&nProjectID=1&nCustomerID=&nEntityTypeID=1&sPageCode=CustomerInfo");
			// ddlSaleActor puts the customer under the site's salesman, which the second login
			// below is not.
			b.Post(new Dictionary<string, string> { { "txtCustomerName", name }, { "txtsMobile", "136" + site.Run }, { "txtsPostalNo", "100000" }, { "txtsAddress", "长安街2号" }, { "ddlSaleActor", site.SalesmanID } }, "myUCButtonList$ibtSave");
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/RPTCustAddrSelCust.aspx");
			b.Post(new Dictionary<string, string> { { "ddlProject", "1" }, { "txtName", name } }, "ibtQuery");
			string frame = Opened(b, "../CustomerReport/RPTCustAddr.aspx");
			// The administrator sees the customer in the frame.
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/" + frame);
			Assert.Contains(name, b.Html);
			// the same frame opened by another salesman, to whom the customer doesn't belong
			site.AddSalesman("t" + site.Run, "信封" + site.Run);
			Browser s = site.Login("t" + site.Run, "pw");
			// The address the administrator got is reused as it is by the other salesman's own
			// Browser.
			s.Get("CALDETEC/Web/StatisticReport/SalesReport/" + frame);
			// The page still answers with 200; it only leaves the customer out.
			Assert.Equal(200, s.Status);
			Assert.DoesNotContain(name, s.Html);
		}

		[Fact]
		public void A_report_designed_from_the_contracts_object_previews_the_contracts()
		{
			Browser b = site.Login();
			string name = Subscribed(b);
			// a new template of the seed project: the contracts object of the data dictionary, all its fields, the default layout
			b.Get("CALDETEC/Web/StatisticReport/CustomerDefineReport/ReportModuleList.aspx");
			b.Post(None, "btnAddModule");
			b.Post(new Dictionary<string, string> { { "ddlProject", "1" } }, null, "ddlProject");
			string contracts = Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">合同</option>").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { "ddlDataView", contracts } }, null, "ddlDataView");
			b.Post(None, "btAllout");
			b.Post(None, "btNext");
			// Each next step is checked by the address the answer was served from.
			Assert.Contains("ReportStep2.aspx", b.Url);
			b.Post(None, "btNext");
			Assert.Contains("ReportStep3.aspx", b.Url);
			b.Post(new Dictionary<string, string> { { "tbTableLines", "1000" } }, "btNext");
			b.Get("CALDETEC/Web/StatisticReport/CustomerDefineReport/" + Opened(b, "CustomDesignReport.aspx"));
			string template = "合同表" + site.Run;
			b.Post(new Dictionary<string, string> { { "tbModalCode", "R" + site.Run }, { "tbModalName", template } }, "ibtSave");

			// the template list offers it; its preview lists the contracts under the fields' captions
			b.Get("CALDETEC/Web/StatisticReport/CustomerDefineReport/ReportModuleList.aspx");
			b.Post(new Dictionary<string, string> { { "ddlProject", "1" } }, null, "ddlProject");
			string id = Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">" + template + "&lt;R" + site.Run + "&gt;</option>").Groups[1].Value;
			// An empty id would mean the saved template is not offered in the list.
			Assert.NotEqual("", id);
			b.Post(new Dictionary<string, string> { { "ddlDesignReportModal", id } }, null, "ddlDesignReportModal");
			b.Post(None, "btPrintView");
			b.Get("CALDETEC/Web/StatisticReport/CustomerDefineReport/" + Opened(b, "CustomDesignPerview.aspx"));
			// The caption 签约日期 shows that the preview lists the fields under their captions.
			Assert.Contains("签约日期", b.Html);
			Assert.Contains(name, b.Html);
		}

		[Fact]
		public void A_months_sale_forecast_is_edited_and_shown_on_the_sale_analysis()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/SaleAnalysis/SaleAnalyze.aspx");
			// the forecast of the next six months, one row a month; the second month is edited
			List<string[]> months = b.Grid("dgdSaleAnalyze");
			// Seven rows: the header and one row for each of the six months.
			Assert.Equal(7, months.Count);
			// Row 2 is the second month, since row 1 is the first one after the header.
			string month = months[2][0];
			// FinancialOperateTests.Row is given the grid, column 0 and the month text, and what
			// it returns is posted as the event target to open that row for editing.
			b.Post(None, null, FinancialOperateTests.Row(b, "dgdSaleAnalyze", 0, month));
			// Captures the row's control prefix, such as "dgdSaleAnalyze$ctl03", from the name of
			// its sale count box, so the four boxes and the row's save control ($ctl00) can be
			// named.
			string row = Regex.Match(b.Html, "name=\"(dgdSaleAnalyze\\$ctl\\d+)\\$txtSaleCount\"").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { row + "$txtSaleCount", "3" }, { row + "$txtSaleArea", "300" }, { row + "$txtSaleAmount", "2400000" },
				{ row + "$txtForecastReturn", "1000000" } }, null, row + "$ctl00");
			// Saved values come back with four decimals (300 becomes "300.0000") and the row shows
			// 编辑 again in its second cell.
			Assert.Contains(b.Grid("dgdSaleAnalyze"), r => r.Length > 5 && r[0] == month && r[1] == "编辑" && r[2] == "3" && r[3] == "300.0000" && r[4] == "2400000.0000" && r[5] == "1000000.0000");
			// the saved forecast is read again
			b.Get("CALDETEC/Web/SaleAnalysis/SaleAnalyze.aspx");
			Assert.Contains(b.Grid("dgdSaleAnalyze"), r => r.Length > 5 && r[0] == month && r[2] == "3" && r[4] == "2400000.0000");
		}

		[Fact]
		public void A_sale_count_with_a_fraction_is_refused_with_a_message()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/SaleAnalysis/SaleAnalyze.aspx");
			// The third month's row is opened for editing in the same way.
			b.Post(None, null, FinancialOperateTests.Row(b, "dgdSaleAnalyze", 0, b.Grid("dgdSaleAnalyze")[3][0]));
			string row = Regex.Match(b.Html, "name=\"(dgdSaleAnalyze\\$ctl\\d+)\\$txtSaleCount\"").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { row + "$txtSaleCount", "1.5" }, { row + "$txtSaleArea", "100" }, { row + "$txtSaleAmount", "800000" },
				{ row + "$txtForecastReturn", "0" } }, null, row + "$ctl00");
			Assert.Equal(200, b.Status);
			// A fraction of a house is refused with the page's script alert rather than an error
			// page.
			Assert.Contains("alert('请输入正确数据！')", b.Html);
		}

		/// <summary>The texts of the options of a drop-down list of the last answer.</summary>
		static List<string> Options(Browser b, string name)
		{
			// Lazily takes the inner HTML of the first select with that name, across lines; if
			// there is none, the capture is empty and the list below is empty.
			Match select = Regex.Match(b.Html, "<select[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
			// Option texts are HTML-decoded, so "=所有=" and house names compare as the page shows
			// them.
			return Regex.Matches(select.Groups[1].Value, "<option[^>]*>([^<]*)</option>").Cast<Match>().Select(m => System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();
		}

		[Fact]
		public void The_monthly_contract_detail_query_lists_the_months_contracts()
		{
			Browser b = site.Login();
			string name = Subscribed(b);
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/ContractDetail.aspx?nCompanyID=1");
			b.Post(None, b.Shown("查询"));
			// Contains on a row's cells needs one cell equal to the whole name.
			Assert.Contains(b.Grid("dgdReport"), r => r.Contains(name));
		}

		[Fact]
		public void The_daily_sales_detail_query_shows_each_column_once()
		{
			Browser b = site.Login();
			site.Houses();
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/DailyDetailReport.aspx?nCompanyID=1");
			// The header cell count before the query is the reference, so a column repeated by the
			// query shows up as a longer header row.
			int columns = b.Grid("dgdReport")[0].Length;
			b.Post(None, b.Shown("查询"));
			Assert.Equal(200, b.Status);
			Assert.Equal(columns, b.Grid("dgdReport")[0].Length);
		}

		[Fact]
		public void The_formal_deal_report_lists_each_unit_and_floor_once_and_the_houses_of_the_chosen_floor()
		{
			Browser b = site.Login();
			site.Houses();
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/RPTFormalDealItem.aspx?nCompanyID=1");
			b.Post(new Dictionary<string, string> { { "ddlBuilding", site.BuildingID } }, null, "ddlBuilding");
			// Choosing the building fills the unit list with "=所有=" and its single unit, each
			// listed once.
			Assert.Equal(new[] { "=所有=", "1" }, Options(b, "ddlUnit"));
			b.Post(new Dictionary<string, string> { { "ddlUnit", "1" } }, null, "ddlUnit");
			Assert.Equal(new[] { "=所有=", "1", "2" }, Options(b, "ddlFloor"));
			b.Post(new Dictionary<string, string> { { "ddlFloor", "2" } }, null, "ddlFloor");
			List<string> houses = Options(b, "ddlHouse");
			// The house list holds eight entries: "=所有=" and seven houses, each of whose texts
			// contains "-2".
			Assert.Equal(8, houses.Count);
			Assert.All(houses.Skip(1), h => Assert.Contains("-2", h));
			b.Post(None, b.Shown("查询"));
			Assert.Equal(200, b.Status);
		}

		[Fact]
		public void The_house_lock_report_clears_the_chosen_floor_and_house_when_the_region_changes()
		{
			Browser b = site.Login();
			site.Houses();
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/RPTHouseLock.aspx?nCompanyID=1");
			// The region shown first is kept so that it can be chosen again after "-1".
			string region = b.Field("ddlRegion");
			b.Post(new Dictionary<string, string> { { "ddlBuilding", site.BuildingID } }, null, "ddlBuilding");
			b.Post(new Dictionary<string, string> { { "ddlUnit", "1" } }, null, "ddlUnit");
			b.Post(new Dictionary<string, string> { { "ddlFloor", "2" } }, null, "ddlFloor");
			b.Post(new Dictionary<string, string> { { "ddlRegion", "-1" } }, null, "ddlRegion");
			b.Post(new Dictionary<string, string> { { "ddlRegion", region } }, null, "ddlRegion");
			// Switching the region away and back leaves the floor and house lists holding only
			// "=所有=", even though floor 2 had been chosen.
			Assert.Equal(new[] { "=所有=" }, Options(b, "ddlFloor"));
			Assert.Equal(new[] { "=所有=" }, Options(b, "ddlHouse"));
			b.Post(None, b.Shown("查询"));
			Assert.Equal(200, b.Status);
		}

		// ReportX pages

		/// <summary>The address a report of the sales menu opens in the operator frame.</summary>
		static string MenuReport(Browser b, string page)
		{
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/SalesReportMain.aspx");
			// The page name is regex-escaped, and the capture keeps nCompanyID=1 with the address.
			Match link = Regex.Match(b.Html, "ShowUrl=\\.\\./StatisticReport/(SalesReport/" + Regex.Escape(page) + "\\?nCompanyID=1)");
			// The assertion names the missing page, so a failing report can be told apart inside
			// the loop below.
			Assert.True(link.Success, page + " is not on the sales report menu");
			// The captured address is relative to StatisticReport, so that folder's path is put in
			// front.
			return "CALDETEC/Web/StatisticReport/" + link.Groups[1].Value;
		}

		[Fact]
		public void The_house_sale_analysis_report_of_the_sales_menu_frames_its_data_page()
		{
			Browser b = site.Login();
			b.Get(MenuReport(b, "ReportHousesSaleAnalyse_Select.aspx"));
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/" + Opened(b, "ReportHousesSaleAnalyse_Data.aspx"));
			Assert.Equal(200, b.Status);
		}

		[Fact]
		public void Reports_queried_with_a_start_date_and_no_end_date_show_their_data()
		{
			Browser b = site.Login();
			// Each pair holds a select page and the data page its query frames.
			foreach (string[] report in new[] { new[] { "ReportSubscribe_Select.aspx", "ReportSubscribe_Data.aspx" },
				new[] { "ReportPaymentDetail_Select.aspx", "ReportPaymentDetail_Data.aspx" },
				new[] { "ReportProjectSaleInstance_Select.aspx", "ReportProjectSaleInstance_Data.aspx" } })
			{
				b.Get(MenuReport(b, report[0]));
				// Only the start date is given, and the end date is posted empty.
				b.Post(new Dictionary<string, string> { { "UCProject$txtProject", "1" }, { "txtStartDate", "2000-01-01" }, { "txtEndDate", "" } }, "ibtGO");
				Assert.Equal(200, b.Status);
				string data = Opened(b, report[1]);
				b.Get("CALDETEC/Web/StatisticReport/SalesReport/" + data);
				Assert.Equal(200, b.Status);
			}
		}

		[Fact]
		public void The_sales_job_report_queried_again_frames_the_job_data()
		{
			Browser b = site.Login();
			b.Get(MenuReport(b, "ReportSaleJob_Select.aspx"));
			// The first answer must already frame the data page before any query is made.
			Opened(b, "ReportSaleJob_Data.aspx");
			b.Post(new Dictionary<string, string> { { "txtStartDate", "2000-01-01" } }, "ibtGO");
			// After the query with only a start date, the data page framed anew must load.
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/" + Opened(b, "ReportSaleJob_Data.aspx"));
			Assert.Equal(200, b.Status);
		}
	}
}
