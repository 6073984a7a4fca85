using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class HouseRentTests
	{
		readonly CaldetecSite site;
		public HouseRentTests(CaldetecSite site) { this.site = site; }

		/// <summary>The house's rent flow as the house explorer frames it for a house picked in its sketch.</summary>
		static Browser Explorer(Browser b, string house)
		{
			b.Get("CALDETEC/Web/HouseRent/HouseRentExplorer.aspx?nHouseID=" + house);
			Browser frame = b.Frame();
			frame.Get("CALDETEC/Web/HouseRent/" + WebUtilityDecode(Regex.Match(b.Html, "id=\"showflowcontrol\"[^>]*src=\"([^\"]+)\"").Groups[1].Value));
			return frame;
		}

		static string WebUtilityDecode(string s) => System.Net.WebUtility.HtmlDecode(s);

		/// <summary>The rent flow of a house with one of its contracts, the frame that links the contract's pages.</summary>
		static void Contract(Browser f, string house, string contract) =>
			f.Get("CALDETEC/Web/HouseRent/HouseRentFlowControlRelationCustomer.aspx?nHouseID=" + house + (contract == null ? "" : "&nContractID=" + contract));

		static string Status(Browser f) => Regex.Match(f.Html, "<span id=\"lblHouseStatus\">([^<]*)</span>").Groups[1].Value;

		/// <summary>Opens the page a flow link or button hands to Include/OperatorMain (its ShowUrl, "$$" or "||" between
		/// the page's own parameters).</summary>
		static void Follow(Browser f, string link)
		{
			string show = Regex.Match(WebUtilityDecode(link), "ShowUrl=\\.\\./HouseRent/(.*?)(?:\\|\\||&)ReturnUrl=").Groups[1].Value;
			f.Get("CALDETEC/Web/HouseRent/" + show.Replace("$$", "&").Replace("||", "&"));
		}

		static string Link(Browser f, string page) => Regex.Match(f.Html, "href=\"([^\"]*" + page + "[^\"]*)\"").Groups[1].Value;

		/// <summary>The events of the house's rent history (HouseRentEventHistory, opened from the flow), each contract's
		/// events as its row opens them.</summary>
		static List<string> History(Browser f)
		{
			f.Post(new Dictionary<string, string>(), null, f.Shown("事件"));
			List<string> events = new List<string>();
			foreach (string row in Regex.Matches(f.Html, "name=\"(IbtTotal\\d+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList())
			{
				f.Post(new Dictionary<string, string>(), row);
				events.AddRange(Regex.Matches(f.Html, "<a[^>]*>[^<]* , ([^<]*)</a>").Cast<Match>().Select(m => m.Groups[1].Value));
				f.Post(new Dictionary<string, string>(), row);
			}
			return events;
		}

		/// <summary>A reservation (PreConcert, operation 101) of an empty house for a tenant: its rent as a monthly expense and
		/// the processes of the rent template; returns the contract the flow then shows.</summary>
		string Reserve(Browser b, string house, string tenant, string rent)
		{
			Browser f = b.Frame();
			Contract(f, house, null);
			f.Post(new Dictionary<string, string>(), "ibtPreConcert1");
			Follow(f, f.Url);
			f.Post(new Dictionary<string, string>(), "ibtSelectCustomer");
			f.Post(new Dictionary<string, string> { { "rblCustomerName", "1" }, { "txtName", tenant } }, "ibtSearch");
			f.Post(new Dictionary<string, string>(), null, Regex.Match(f.Html, "dgdCustomer\\$ctl\\d+\\$ctl00").Value);
			f.Post(new Dictionary<string, string>(), "ImageButton1");
			f.Post(new Dictionary<string, string>(), "ibtCustomerNext");
			// the expenses the user's last contract left in his scratch list are offered again: he removes them
			while (f.Grid("dgdExpense").Count > 1)
			{
				f.Post(new Dictionary<string, string>(), null, Regex.Match(f.Html, "dgdExpense\\$ctl\\d+\\$ctl00").Value);
				f.Post(new Dictionary<string, string>(), "ibtDelExpense");
			}
			f.Post(new Dictionary<string, string>(), "ibtCreateExpense");
			f.Post(new Dictionary<string, string> { { "ddlPaymentCycle", "2" }, { "txtPaymentValue", rent }, { "txtlblPaymentDate", "2025-01-01" } }, "ibtExpenseSave");
			f.Post(new Dictionary<string, string>(), "ibtOK");
			f.Post(new Dictionary<string, string>(), "ibtCreateProcessAgain");
			f.Post(new Dictionary<string, string> { { "txtlblTempContractDate", "2025-01-01" }, { "txtlblRentBeginDate", "2025-01-01" },
				{ "txtlblRentEndDate", "2025-12-31" } }, "ibtSaveContract");
			Browser flow = Explorer(b, house);
			Assert.Equal("预定", Status(flow));
			Assert.Contains(">" + tenant + "</a>", flow.Html);
			return flow.Field("txtContractID");
		}

		[Fact]
		public void An_owner_s_house_is_entrusted_let_signed_changed_and_handed_back()
		{
			site.SaleSetUp();
			string house = site.Houses()[9];
			Browser b = site.Login();
			string owner = "业主" + site.Run, tenant = "承租人" + site.Run;
			site.AddCustomer(b, owner, "128" + site.Run);
			site.AddCustomer(b, tenant, "127" + site.Run);
			// the owner buys the house for his own use: the contract step of his payment template leaves it 自用 (204)
			string template = site.PaymentTemplate("自用付款" + site.Run, "1");
			site.TemplateItem("认购", "3", "3", "0", "0", template);
			site.TemplateItem("签约", "5", "204", "0", "0", template);
			site.TemplateItem("房款", "66", "204", "110", "100", template);
			string sale = site.Subscribe(b, house, owner, template);
			b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);
			string sign = Regex.Matches(b.Html, "ProcessOperate.aspx\\?nContractID=" + sale + "\\|\\|nProcessID=(\\d+)").Cast<Match>().Last().Groups[1].Value;
			b.Get("CALDETEC/Web/Sales/ContractSubScribe.aspx?nContractID=" + sale + "&nHouseID=" + house + "&nProcessID=" + sign);
			b.Post(new Dictionary<string, string> { { "txtsCntNo", "ZY" + site.Run }, { "txtContractTime", "2024-06-01" }, { "txtGiveHouseTime", "2025-06-01" } }, "ImgBtnAdd");

			// the house explorer shows it self-used by its owner; he entrusts it for rent
			Browser f = Explorer(b, house);
			Assert.Equal("自用", Status(f));
			Assert.Contains(owner, f.Html);
			Contract(f, house, null);
			f.Post(new Dictionary<string, string>(), "ibtEntrust1");
			Follow(f, f.Url);
			Assert.Contains(f.Grid("dgdH2C"), r => r.Length > 1 && r[1] == owner);
			f.Post(new Dictionary<string, string>(), "ibtCustomerNext");
			f.Post(new Dictionary<string, string> { { "txtHopeRent", "3000" }, { "txtCommission", "300" }, { "txtConsignToUser", "中介" + site.Run },
				{ "txtlblFormalContractDate", "2024-12-01" }, { "txtlblRentBeginDate", "2025-01-01" }, { "txtlblRentEndDate", "2025-12-31" } }, "ibtSaveContract");
			Assert.Contains("HouseRentExplorer.aspx", f.Url);

			// he no longer uses it himself: the house is empty (空房) and offers a reservation
			f = Explorer(b, house);
			Follow(f, Link(f, "RentHouseInfo.aspx"));
			f.Post(new Dictionary<string, string>(), "Button1");
			Assert.Contains("修改完成", f.Html);
			f = Explorer(b, house);
			Assert.Equal("空房", Status(f));

			// a tenant reserves it (预定, the rent 3000 a month), then signs the formal contract (已签约)
			string contract = Reserve(b, house, tenant, "3000");
			f = Explorer(b, house);
			Assert.Equal("3000.0000", Regex.Match(f.Html, "<span id=\"lblHouseTotalPrice\">([^<]*)</span>").Groups[1].Value);
			Contract(f, house, contract);
			Follow(f, Link(f, "PreConcert.aspx\\?nContractID=" + contract + "\\|\\|SysOperateID=94"));
			Assert.Contains(f.Grid("dgdH2C"), r => r.Length > 1 && r[1] == tenant);
			f.Post(new Dictionary<string, string>(), "ibtCustomerNext");
			f.Post(new Dictionary<string, string>(), "ibtOK");
			f.Post(new Dictionary<string, string> { { "txtFormalContractNo", "2025" + site.Run }, { "txtlblFormalContractDate", "2025-01-05" },
				{ "txtlblRentBeginDate", "2025-01-01" }, { "txtlblRentEndDate", "2025-12-31" } }, "ibtSaveContract");
			f = Explorer(b, house);
			Assert.Equal("已签约", Status(f));
			Assert.Equal(2, Regex.Matches(f.Html, "smile.gif").Count);

			// the move-in notice is printed: its step is done
			Contract(f, house, contract);
			Follow(f, Link(f, "InformOccupy.aspx"));
			f.Post(new Dictionary<string, string>(), "ibtHandBackOpen");
			f.Post(new Dictionary<string, string>(), "ibtPrint");
			Assert.Contains("打印操作完成", f.Html);
			Assert.Equal(3, Regex.Matches(Explorer(b, house).Html, "smile.gif").Count);

			// the rent changes to 3200 a month
			Contract(f, house, contract);
			f.Post(new Dictionary<string, string>(), "ibtChangeTenancy1");
			Follow(f, f.Url);
			f.Post(new Dictionary<string, string>(), "ibtHandBackOpen");
			f.Post(new Dictionary<string, string> { { "txtRentPrice", "32" }, { "txtTotalPrice", "3200" }, { "txtlblHandBackDate", "2025-03-01" },
				{ "txtlblRatifyDate", "2025-03-01" }, { "txtEventRatifier", "经理" }, { "txtEventDec", "调租" } }, "ibtSaveContract");
			f = Explorer(b, house);
			Assert.Equal("3200.0000", Regex.Match(f.Html, "<span id=\"lblHouseTotalPrice\">([^<]*)</span>").Groups[1].Value);

			// the explorer's flow adds an expense to the contract (RentAdjustExpense), kept beside the rent
			f.Post(new Dictionary<string, string>(), "ibtChangeTenancy1");
			Follow(f, f.Url);
			// its step editor closed leaves the page
			f.Post(new Dictionary<string, string>(), "UCTempProcessDetail1$ibtClose");
			Assert.DoesNotContain("UCTempProcessDetail1$ibtClose", f.Html);
			Assert.Equal(contract, f.Field("txtContractID"));
			f.Post(new Dictionary<string, string>(), "ibtCreateExpense");
			f.Post(new Dictionary<string, string> { { "ddlPaymentMode", "2" }, { "ddlPaymentCycle", "1" }, { "txtPaymentValue", "200" } }, "ibtExpenseSave");
			f.Post(new Dictionary<string, string>(), "imgBtnComplete");
			f.Get("CALDETEC/Web/HouseRent/RentAdjustExpense.aspx?nHouseID=" + house + "&nContractID=" + contract);
			Assert.Equal(new[] { "3000.0000", "200.0000" }, f.Grid("dgdExpense").Skip(1).Select(r => r[3]));

			// the tenant hands the house back: it is empty again
			Contract(f, house, contract);
			f.Post(new Dictionary<string, string>(), "ibtHandbackTenancy1");
			Follow(f, f.Url);
			// its step editor closed leaves the page
			f.Post(new Dictionary<string, string>(), "UCTempProcessDetail1$ibtClose");
			Assert.DoesNotContain("UCTempProcessDetail1$ibtClose", f.Html);
			Assert.Equal(contract, f.Field("txtContractID"));
			f.Post(new Dictionary<string, string>(), "ibtHandBackOpen");
			f.Post(new Dictionary<string, string> { { "txtlblHandBackDate", "2025-06-30" }, { "txtlblRatifyDate", "2025-06-30" },
				{ "txtEventRatifier", "经理" }, { "txtEventDec", "退租" } }, "ibtSaveContract");
			f = Explorer(b, house);
			Assert.Equal("空房", Status(f));

			// the house's rent history lists what was done
			List<string> events = History(f);
			foreach (string e in new[] { "签定委托协议,SysOperate=102,操作人员ID", "预定", "签定正式合同", "调租", "退租" })
				Assert.Contains(e, events);
			// its rows name their contracts' customers: the entrust (a consign contract) the owner, the rent the tenant
			List<string> names = Regex.Matches(f.Html, "<span id=\"lbl\\d+\">([^<]*)</span>").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
			Assert.Contains(owner, names);
			Assert.Contains(tenant, names);
		}

		[Fact]
		public void A_tenant_s_rent_is_taken_on_a_receipt_from_the_contract_s_rent_step()
		{
			site.SaleSetUp();
			string building;
			string house = site.Building("收租楼" + site.Run, 1, 1, out building)[0];
			Browser b = site.Login();
			string tenant = "交租人" + site.Run;
			site.AddCustomer(b, tenant, "125" + site.Run);
			string contract = Reserve(b, house, tenant, "2500");
			FinancialOperateTests.Book(b, site);

			// the rent step (收租金) of the explorer's flow opens the contract's payment page, which asks the rent
			Browser f = Explorer(b, house);
			string show = Regex.Match(WebUtilityDecode(Link(f, "HouseRentPaymentOperate.aspx")), "ShowUrl=\\.\\./(.*?)\\|\\|").Groups[1].Value;
			f.Get("CALDETEC/Web/" + show);
			Assert.Contains(f.Grid("dgdList"), r => r.Length > 6 && r[1] == "收租金" && r[4] == "2500.0000" && r[6] == "2500.0000");
			f.Post(new Dictionary<string, string>(), null, FinancialOperateTests.Row(f, "dgdList", 1, "收租金"));
			f.Post(new Dictionary<string, string>(), "ibtCollectMoney");
			Assert.Contains("HouseRentReceipt.aspx", f.Url);
			string code = FinancialOperateTests.Receive(f, "2500");

			// the step is paid and the receipt is listed on the contract's payment page
			f.Get("CALDETEC/Web/" + show);
			Assert.DoesNotContain(f.Grid("dgdList"), r => r.Length > 1 && r[1] == "收租金");
			Assert.Contains(f.Grid("dgdReceipt"), r => r.Length > 3 && r[1] == code && r[3] == "2500.0000");
		}

		[Fact]
		public void A_part_of_the_rent_taken_on_a_receipt_is_the_amount_the_receipt_keeps()
		{
			site.SaleSetUp();
			string building;
			string house = site.Building("分收楼" + site.Run, 1, 1, out building)[0];
			Browser b = site.Login();
			string tenant = "分付人" + site.Run;
			site.AddCustomer(b, tenant, "127" + site.Run);
			Reserve(b, house, tenant, "2500");
			FinancialOperateTests.Book(b, site);

			// 1000 of the 2500 asked is taken: the receipt keeps 1000, not the amount the page first offered
			Browser f = Explorer(b, house);
			string show = Regex.Match(WebUtilityDecode(Link(f, "HouseRentPaymentOperate.aspx")), "ShowUrl=\\.\\./(.*?)\\|\\|").Groups[1].Value;
			f.Get("CALDETEC/Web/" + show);
			f.Post(new Dictionary<string, string>(), null, FinancialOperateTests.Row(f, "dgdList", 1, "收租金"));
			f.Post(new Dictionary<string, string>(), "ibtCollectMoney");
			string code = FinancialOperateTests.Receive(f, "1000");
			f.Get("CALDETEC/Web/" + show);
			Assert.Contains(f.Grid("dgdReceipt"), r => r.Length > 3 && r[1] == code && r[3] == "1000.0000");
		}

		[Fact]
		public void A_let_house_is_given_back_from_the_explorer_s_flow()
		{
			site.SaleSetUp();
			string building;
			string house = site.Building("退租楼" + site.Run, 1, 1, out building)[0];
			Browser b = site.Login();
			string tenant = "退房客" + site.Run;
			site.AddCustomer(b, tenant, "126" + site.Run);
			Reserve(b, house, tenant, "2000");

			Browser f = Explorer(b, house);
			f.Post(new Dictionary<string, string>(), "ibtHandbackTenancy1");
			Follow(f, f.Url);
			f.Post(new Dictionary<string, string>(), "imgBtnComplete");
			f = Explorer(b, house);
			Assert.Equal("空房", Status(f));
			Assert.Contains("退租 " + tenant, History(f));
		}

		[Fact]
		public void A_house_reserved_twice_lists_the_first_reservation_among_the_second_s_other_contracts()
		{
			site.SaleSetUp();
			string building;
			string house = site.Building("再订楼" + site.Run, 1, 1, out building)[0];
			Browser b = site.Login();
			string first = "先订人" + site.Run, second = "后订人" + site.Run;
			site.AddCustomer(b, first, "140" + site.Run);
			site.AddCustomer(b, second, "141" + site.Run);
			string contract = Reserve(b, house, first, "2000");
			Reserve(b, house, second, "2100");

			// the explorer lists the second reservation among the house's other contracts; its flow lists the first
			Browser f = Explorer(b, house);
			string other = f.Grid("dgdOtherCustomer").First(r => r.Length > 1 && r[1] == second)[0];
			Contract(f, house, other);
			Assert.Contains(f.Grid("dgdOtherCustomer"), r => r.Length > 1 && r[0] == contract && r[1] == first);

			// the second tenant signs the formal contract: the explorer shows it and lists the first reservation beside it
			Follow(f, Link(f, "PreConcert.aspx\\?nContractID=" + other + "\\|\\|SysOperateID=94"));
			f.Post(new Dictionary<string, string>(), "ibtCustomerNext");
			f.Post(new Dictionary<string, string>(), "ibtOK");
			f.Post(new Dictionary<string, string> { { "txtFormalContractNo", "2026" + site.Run }, { "txtlblFormalContractDate", "2025-01-05" },
				{ "txtlblRentBeginDate", "2025-01-01" }, { "txtlblRentEndDate", "2025-12-31" } }, "ibtSaveContract");
			f = Explorer(b, house);
			Assert.Equal(other, f.Field("txtContractID"));
			Assert.Contains(f.Grid("dgdOtherCustomer"), r => r.Length > 1 && r[0] == contract && r[1] == first);
		}

		[Fact]
		public void A_rent_contract_goes_on_only_with_a_tenant()
		{
			site.SaleSetUp();
			Browser f = site.Login().Frame();
			f.Get("CALDETEC/Web/HouseRent/PreConcert.aspx?nHouseID=" + site.Houses()[9] + "&SysOperateID=101");
			f.Post(new Dictionary<string, string>(), "ibtCustomerNext");
			Assert.Contains("请选择客户", f.Html);
			Assert.DoesNotContain("name=\"ibtSaveContract\"", f.Html);
		}

		[Fact]
		public void The_entrust_page_keeps_a_personal_customer_s_address()
		{
			Browser f = site.Login().Frame();
			f.Get("CALDETEC/Web/HouseRent/EntrustManage.aspx?nHouseID=" + site.Houses()[8] + "&SysOperateID=102");
			f.Post(new Dictionary<string, string>(), "ibtNewCustomer");
			f.Post(new Dictionary<string, string> { { "txtCustomerName", "委托人" + site.Run }, { "txtFirstPhone", "126" + site.Run },
				{ "txtPAddress", "东城路1号" }, { "txtRegisterTime", "2020-01-01" } }, "ibtSaveCustomerData");
			f.Post(new Dictionary<string, string> { { "txtPAddress", "" } }, null, Regex.Match(f.Html, "dgdH2C\\$ctl\\d+\\$ctl00").Value);
			Assert.Equal("东城路1号", f.Field("txtPAddress"));
		}
	}
}
