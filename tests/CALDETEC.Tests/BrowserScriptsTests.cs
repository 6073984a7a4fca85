/*
 * End-to-end tests drive the running site through Browser, posting the values the pages' client
 * scripts would post. AddCode creates a parameter code on a settings page and reads its id back
 * from RunTimeParameter.xml through a second login. Found runs the customer query over a
 * registration-date range and looks for a name in the result grid. Every test logs in first and
 * suffixes its names with site.Run, so that this run's rows can be picked out of the grids; some
 * tests call fixture setup such as SaleSetUp or Houses first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The jobs that run on the pages' client scripts (Include/Common.js), posting what the scripts post.</summary>
	[Collection("site")]
	public class BrowserScriptsTests
	{
		/// <summary>
		/// xUnit hands one fixture instance to every class in the "site" collection and does not
		/// run those classes in parallel, so data that one test adds is still there for the others.
		/// </summary>
		readonly CaldetecSite site;
		public BrowserScriptsTests(CaldetecSite site) { this.site = site; }

		/// <summary>
		/// A new empty dictionary on every access, for posts that send only a button or an event
		/// target, so that nothing added to it by one post carries over to the next.
		/// </summary>
		static Dictionary<string, string> None => new Dictionary<string, string>();

		/// <summary>Adds a code to a group on CustomerInfoParameter; returns its nID as RunTimeParameter.xml gives it.</summary>
		string AddCode(Browser b, string group, string caption)
		{
			b.Get("CALDETEC/Web/ParameterSetting/CustomerInfoParameter.aspx");
			// ddlCustomerInfo is posted as the event target so that the page switches to the group
			// before Insert is pressed.
			b.Post(new Dictionary<string, string> { { "ddlCustomerInfo", group } }, null, "ddlCustomerInfo");
			b.Post(None, "myUCButtonList$ibtInsert");
			// Value and caption are given the same text so that the pattern below can find the
			// code by its value.
			b.Post(new Dictionary<string, string> { { "txtsParameterCaption", caption }, { "txtsParameterValue", caption } }, "myUCButtonList$ibtSave");
			// the login page writes the file the code lists are filled from
			Browser reader = site.Login();
			// The file is fetched after the new login, so it already holds the code saved just
			// before.
			reader.Get("CALDETEC/Web/PublicPage/RunTimeParameter.xml");
			// The pattern ties nID to this value and this group, in the element order the file
			// uses: nID, sParameterValue, sParameterCaption, sParameterNameCHN, sParameterName.
			// Group 1 captures the digits of nID, and Regex.Escape keeps the caption's characters
			// literal.
			Match code = Regex.Match(reader.Html, "<nID>(\\d+)</nID>\\s*<sParameterValue>" + Regex.Escape(caption) + "</sParameterValue>\\s*<sParameterCaption>[^<]*</sParameterCaption>\\s*<sParameterNameCHN>[^<]*</sParameterNameCHN>\\s*<sParameterName>" + group + "<");
			Assert.True(code.Success, caption + " is not in RunTimeParameter.xml");
			return code.Groups[1].Value;
		}

		/// <summary>
		/// Queries on base information with both birthday boxes blank and registration from..to,
		/// then reports whether any result row has a cell equal to name.
		/// </summary>
		static bool Found(Browser b, string name, string from, string to)
		{
			b.Get("CALDETEC/Web/PublicPage/CustomerQuery.aspx");
			b.Post(new Dictionary<string, string> { { "chkBaseInfo", "on" }, { "txtBirthDay", "" }, { "txtBirthDayTo", "" },
				{ "txtRegisteredTimeStart", from }, { "txtRegisteredTimeEnd", to } }, "btnOK");
			// Confirms that the post reached the result page, whose address carries a template id,
			// before the grid is read.
			Assert.Contains("nTemplateID=", b.Url);
			// Contains on a row array compares whole cells, so a name that is only part of a cell
			// does not count.
			return b.Grid("dgdCustomerInfo").Any(r => r.Contains(name));
		}

		[Fact]
		public void A_customer_registered_with_his_marriage_education_and_date_is_changed_and_found_by_that_date()
		{
			Browser b = site.Login();
			// The new codes' nIDs are the option values the two lists post.
			string married = AddCode(b, "MarriageID", "已婚" + site.Run), graduate = AddCode(b, "Graduate", "本科" + site.Run);
			string name = "脚本客户" + site.Run;
			// the lists as SetValue fills them and the date box rlCtrl writes (txtRegisteredTime)
			b.Get("CALDETEC/Web/CustomerInfo/NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=1&nProjectID=1&nCustomerID=&nEntityTypeID=1&sPageCode=CustomerInfo");
			// The page must include Common.js and build the RegisteredTime rlCtrl, because the
			// post below sends what that script would submit.
			Assert.Contains("<script src=\"../Include/Common.js\"></script>", b.Html);
			Assert.Contains("new rlCtrl('RegisteredTime',", b.Html);
			// Fields are addressed by the words shown beside them through b.Named, and the save
			// button by its caption through b.Shown.
			b.Post(new Dictionary<string, string> { { b.Named("姓名"), name }, { b.Named("第一联系电话"), "136" + site.Run },
				{ b.Named("婚姻状况"), married }, { b.Named("最高学历"), graduate }, { "txtRegisteredTime", "2023-05-17" } }, b.Shown("保存"));
			b.Get("CALDETEC/Web/CustomerInfo/CustomerInfo.aspx");
			// Column 2 of the list holds the name and column 0 the id. Find returns null if no row
			// matches, and the indexer then throws.
			string id = b.Grid("dgdCustomerInfo").Find(r => r.Length > 2 && r[2] == name)[0];

			// 修改: the page hands the script the customer's codes and date; the lists post what it selects
			b.Get("CALDETEC/Web/CustomerInfo/NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=1&nProjectID=1&nCustomerID=" + id + "&nEntityTypeID=1&sPageCode=CustomerInfo&sSaveStatus=Update");
			// txtScript carries one SetValue call per list, with the code unquoted, the list id
			// and the group name.
			Assert.Contains("SetValue(" + married + ",'ddlMarriage','MarriageID');", b.Field("txtScript"));
			Assert.Contains("SetValue(" + graduate + ",'ddlGraduate','Graduate');", b.Field("txtScript"));
			// The control receives year, month and day as unpadded numbers: 2023-05-17 becomes
			// 2023,5,17.
			Assert.Contains("new rlCtrl('RegisteredTime',2023,5,17)", b.Html);
			// Besides the two coded lists and the date, every other list the page posts is given a
			// value; the loop below sets the remaining ones to 0.
			var lists = new Dictionary<string, string> { { "ddlMarriage", married }, { "ddlGraduate", graduate }, { "txtRegisteredTime", "2023-05-17" },
				{ "txtsAddress", "改" + site.Run }, { "ddlInfoComeType", "0" }, { "ddlCognizeMedia", "0" }, { "ddlNational", "100" } };
			foreach (string list in new[] { "ddlDevelopType", "ddlCertificationName2", "ddlCertificationName", "ddlProfession", "ddlHeadShip", "ddlAgeRange",
				"ddlHousingArea", "ddlHousingKind", "ddlHousingType", "ddlCarCount", "ddlHousingCount", "ddlFamilyMonthIncome", "ddlIdentityTypeID" })
				lists[list] = "0";
			b.Post(lists, "myUCButtonList$ibtSave");
			// A 200 status shows that the save ran without an error page.
			Assert.Equal(200, b.Status);

			// The range includes both ends: a one-day range on the saved date finds him.
			Assert.True(Found(b, name, "2023-05-17", "2023-05-17"));
			// (the query is kept as the user's template: the last one sets no upper bound, which other queries keep)
			Assert.False(Found(b, name, "2023-05-18", ""));
		}

		[Fact]
		public void The_redirect_page_sends_the_browser_on_to_its_return_address_once_loaded()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=5||nTemplateID=2");
			Assert.Contains("<body onload=\"RedirectUrl()\">", b.Html);
			Assert.Contains("win.location='../Sales/VelvaRia.aspx?nHouseID=5\\u0026nTemplateID=2'", b.Html);
			// an address of another scheme is not followed
			b.Get("CALDETEC/Web/Include/WaitAndRedirect.aspx?ReturnUrl=javascript:alert(1)");
			// RedirectUrl is still written out for the onload handler, but with an empty body.
			Assert.Contains("function RedirectUrl(){}", b.Html);
		}

		[Fact]
		public void A_new_roles_user_given_the_customer_page_uses_the_menu_the_page_and_its_tabs()
		{
			site.SaleSetUp();
			Browser b = site.Login();
			// A new role: Insert, choose system role 1 through a ddlnSystemRole postback, then
			// save it under this run's name.
			b.Get("CALDETEC/Web/SystemAdministrate/RoleManage.aspx");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "ddlnSystemRole", "1" } }, null, "ddlnSystemRole");
			b.Post(new Dictionary<string, string> { { "txtsRoleName", "客户员" + site.Run } }, "myUCButtonList$ibtSave");
			b.Get("CALDETEC/Web/SystemAdministrate/RightManage.aspx");
			// Only rows whose column 1 reads 选择 count. The role's index among them selects the
			// matching dgdRole postback link below, and a missing role gives -1, which makes the
			// indexer throw.
			int role = b.Grid("dgdRole").Where(r => r.Length > 2 && r[1] == "选择").ToList().FindIndex(r => r[2] == "客户员" + site.Run);
			// The link targets are read from the HTML-encoded __doPostBack calls, where &#39;
			// stands for the quote.
			b.Post(None, null, Regex.Matches(b.Html, "__doPostBack\\(&#39;(dgdRole\\$ctl\\d+\\$ctl00)&#39;")[role].Groups[1].Value);
			// The CustomerInfo menu node is found by its RightModify link, and its dotted value is
			// posted as the selected treMenu node.
			string node = Regex.Match(b.Html, "href=\"RightModify.aspx\\?sPageCode=CustomerInfo\"[^>]*value=&#39;([0-9.]+)&#39;").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { "treMenu", node } }, "myUCButtonList$ibtUpdate");
			// RightModify offers the page with its tabs; all are ticked
			Browser frame = b.Frame();
			frame.Get("CALDETEC/Web/SystemAdministrate/RightModify.aspx?sPageCode=CustomerInfo");
			// The page's tabs are listed as their own operations, CustomerEvent among them.
			Assert.Contains(frame.Grid("dgdSystemOperate"), r => r.Contains("CustomerInfo/CustomerEvent.aspx"));
			frame.Post(new Dictionary<string, string> { { "chkSelectAll", "on" } }, null, "chkSelectAll");
			// The rights are saved from the outer page after the frame has ticked everything.
			b.Post(None, "myUCButtonList$ibtSave");
			string user = "k" + site.Run;
			site.AddSalesman(user, "客户员" + site.Run, "客户员" + site.Run);

			Browser clerk = site.Login(user, "pw");
			// The menu frame, the customer list and two of its tabs, with the tabs opened for
			// customer 0.
			foreach (string page in new[] { "Include/OperatorMain.aspx?sPageCode=CustomerInfo&ShowUrl=../CustomerInfo/CustomerInfo.aspx",
				"CustomerInfo/CustomerInfo.aspx", "CustomerInfo/CustomerEvent.aspx?nCustomerID=0&nProjectID=1&nCompanyID=1",
				"CustomerInfo/CompanyStructure.aspx?nCustomerID=0&nProjectID=1&nCompanyID=1" })
			{
				clerk.Get("CALDETEC/Web/" + page);
				// This text is the refusal the pages show.
				Assert.DoesNotContain("您没有访问本页面的权限", clerk.Html);
			}
			// a page of another menu stays refused; the administrator keeps it
			clerk.Get("CALDETEC/Web/Club/ClubFund.aspx");
			Assert.Contains("您没有访问本页面的权限", clerk.Html);
			b.Get("CALDETEC/Web/Club/ClubFund.aspx");
			Assert.DoesNotContain("您没有访问本页面的权限", b.Html);
		}

		[Fact]
		public void SaleAnalysis_lists_the_half_years_sales_by_month()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/SaleAnalysis/SaleAnalyze.aspx");
			// Each link reloads dgdSaleList, and some cell must be a month label of four digits,
			// 年, two digits and 月, for example 2024年03月.
			foreach (string link in new[] { "lbtSlaeList1", "lbtSlaeList2" })
			{
				b.Post(None, null, link);
				Assert.Equal(200, b.Status);
				Assert.Contains(b.Grid("dgdSaleList"), r => r.Any(c => Regex.IsMatch(c, "^\\d{4}年\\d{2}月$")));
			}
		}

		[Fact]
		public void The_lists_show_the_regions_period_the_buildings_region_the_projects_company_and_the_subscriptions_salesman_and_number()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ProjectManage.aspx");
			// Column 1 of a project row shows the project and column 2 its company.
			Assert.Contains(b.Grid("dgdProject"), r => r.Length > 2 && r[1] == "项目" && r[2] == "公司");

			site.Houses();
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/BuildingManage.aspx");
			// A building row's column 3 is the region, so it must not be empty.
			Assert.Contains(b.Grid("dgdBuilding"), r => r.Length > 3 && r[1] == "楼" + site.Run && r[3] != "");

			string region = "西区" + site.Run;
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/RegionManage.aspx");
			// This page's controls start with MyUC and not myUC, and posted names must match
			// exactly.
			b.Post(None, "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "MyUCRegionDetail$txtsRegionName", region }, { "MyUCRegionDetail$txtsRegionCode", "W" },
				{ "MyUCRegionDetail$txtsPeriodNo", "三期" }, { "MyUCRegionDetail$txtdtStartTime", "2024-01-01" }, { "MyUCRegionDetail$txtdtFinishTime", "2025-01-01" } }, "MyUCButtonList$ibtSave");
			// Column 2 holds the region name and column 3 its period.
			Assert.Contains(b.Grid("dgdRegion"), r => r.Length > 3 && r[2] == region && r[3] == "三期");


			site.SaleSetUp();
			string name = "认购客户" + site.Run;
			site.AddCustomer(b, name, "137" + site.Run);
			// The subscription is made on the sixth fixture house for the customer just added, and
			// returns the contract number.
			string contract = site.Subscribe(b, site.Houses()[5], name);
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/ReportSubscribe_Select.aspx?nCompanyID=1");
			// The dates span everything, so the report holds every subscription of project 1.
			b.Post(new Dictionary<string, string> { { "UCProject$txtProject", "1" }, { "txtStartDate", "2000-01-01" }, { "txtEndDate", "2100-01-01" } }, "ibtGO");
			// The data page's address is taken from either an iframe src or a window.open call in
			// the result page.
			string data = Regex.Match(b.Html, "(?:src='|window.open \\(')(ReportSubscribe_Data\\.aspx[^']*)'").Groups[1].Value;
			// The captured address is HTML-encoded and script-escaped in the page, so it is
			// decoded both ways before the request.
			b.Get("CALDETEC/Web/StatisticReport/SalesReport/" + Regex.Unescape(System.Net.WebUtility.HtmlDecode(data)));
			List<string[]> rows = b.Grid("dgdReport");
			// In a report row, column 5 is the customer, column 6 the contract and column 10 the
			// salesman.
			Assert.Contains(rows, r => r.Length > 10 && r[5] == name && r[6] == contract && r[10] != "");
		}
	}
}
