using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The financial jobs on a contract's money, from the login: a mortgage arriving (MortgageBatch), the houses'
	/// settlement (BalanceManage), a receipt carried to the contract that a change made (ChangeManage), a refund step paid
	/// back (RefundmentReceipt), money beyond the steps given back (OutOfPayment), a receipt split and printed.</summary>
	[Collection("site")]
	public class FinancialContractsTests
	{
		readonly CaldetecSite site;
		public FinancialContractsTests(CaldetecSite site) { this.site = site; }

		static Dictionary<string, string> None => new Dictionary<string, string>();

		static List<string> houses;
		static string mortgaged, mortgagor;

		/// <summary>A house of a building of the finance tests, priced 800000 (six made at the first call).</summary>
		string House(int i)
		{
			if (houses == null)
			{
				site.SaleSetUp();
				string building;
				houses = site.Building("财" + site.Run, 1, 6, out building);
				Browser b = site.Login();
				foreach (string house in houses)
					site.HousePrice(b, house, building);
			}
			return houses[i];
		}

		/// <summary>The postback target of the select link of a grid's row whose cell <paramref name="column"/> is <paramref name="cell"/>.</summary>
		static string Row(Browser b, string grid, int column, string cell) => FinancialOperateTests.Row(b, grid, column, cell);

		/// <summary>The name of the control <paramref name="id"/> in the row of the grid whose cell <paramref name="column"/> is <paramref name="cell"/>.</summary>
		static string Control(Browser b, string grid, int column, string cell, string id)
		{
			string table = Regex.Match(b.Html, "<table[^>]*id=\"" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
			int row = b.Grid(grid).FindIndex(r => r.Length > column && r[column] == cell);
			Assert.True(row >= 0, cell + " is not in " + grid);
			string tr = Regex.Matches(table, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline)[row].Value;
			// a grid inside a user control: its table id joins the names with '_', its controls' names with '$'
			return Regex.Match(tr, "name=\"(" + Regex.Escape(grid.Replace('_', '$')) + "\\$ctl\\d+\\$" + id + ")\"").Groups[1].Value;
		}

		/// <summary>A payment template of the given type (1 at once, 2 commercial mortgage) with its steps (name, operation,
		/// house status, fund type, ratio in %), made on the template screens; returns its id.</summary>
		string Template(string name, string type, params string[][] steps)
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/ProjectSetting/PaymentTemplate/PaymentTemplate.aspx");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "myUCTemplate$txtsTempleteName", name }, { "myUCTemplate$ddlTempleteType", type },
				{ "myUCTemplate$txtdtEstablishTime", "2024-01-01" } }, "myUCButtonList$ibtSave");
			string template = b.Grid("dgdPaymentTemplate").First(r => r.Length > 2 && r[2] == name)[0];
			foreach (string[] step in steps)
				site.TemplateItem(step[0], step[1], step[2], step[3], step[4], template);
			return template;
		}

		/// <summary>A house subscribed on a commercial mortgage template (first pay 30%, the mortgage step taking the loan of
		/// 70%, 560000), once.</summary>
		string Mortgaged(Browser b)
		{
			if (mortgaged != null)
				return mortgaged;
			string template = Template("商贷" + site.Run, "2", new[] { "认购", "3", "3", "0", "0" }, new[] { "签约", "5", "4", "0", "0" },
				new[] { "首付", "66", "4", "110", "30" }, new[] { "按揭", "9", "4", "110", "0" });
			mortgagor = "按揭人" + site.Run;
			site.AddCustomer(b, mortgagor, "132" + site.Run);
			mortgaged = site.Subscribe(b, House(0), mortgagor, template, "70");
			return mortgaged;
		}

		static List<string[]> Steps(Browser b, string contract)
		{
			b.Get("CALDETEC/Web/Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" + contract + "&nProductType=1");
			return b.Grid("dgdList");
		}

		[Fact]
		public void A_mortgage_confirmed_in_the_batch_pays_the_contracts_mortgage_step()
		{
			Browser b = site.Login();
			string contract = Mortgaged(b);
			// the mortgage not yet arrived, with its loan; confirmed with the bank's bill
			b.Get("CALDETEC/Web/Financial/FinancialOperate/MortgageBatch.aspx");
			Assert.Contains(b.Grid("dgdMartgageBatch"), r => r.Length > 8 && r[8] == contract && r[3] == mortgagor && r[4] == "560000.0000");
			string check = Control(b, "dgdMartgageBatch", 8, contract, "chkData");
			b.Post(new Dictionary<string, string> { { check, "on" } }, "igbEnter");
			b.Post(new Dictionary<string, string> { { check, "on" }, { "txtBillNO", "AJ" + site.Run } }, "igbOK");
			Assert.DoesNotContain(b.Grid("dgdMartgageBatch"), r => r.Length > 8 && r[8] == contract);
			b.Post(new Dictionary<string, string> { { "rbtMortgage", "1" } }, "igbQuery");
			Assert.Contains(b.Grid("dgdMartgageBatch"), r => r.Length > 8 && r[8] == contract && r[6] == "AJ" + site.Run);
			Assert.Contains(Steps(b, contract), r => r.Length > 6 && r[2] == "按揭" && r[3] == "是" && r[5] == "560000.0000" && r[6] == "0.0000");
		}

		[Fact]
		public void A_contracts_house_is_settled_and_the_settlement_taken_back()
		{
			Browser b = site.Login();
			string contract = Mortgaged(b), house = House(0);
			b.Get("CALDETEC/Web/Financial/FinancialOperate/BalanceManage.aspx");
			b.Post(new Dictionary<string, string> { { "txtsCustomerName", mortgagor } }, "igbEnter");
			Assert.Contains(b.Grid("dgdBalance"), r => r.Length > 4 && r[0] == house && r[4] == mortgagor);
			b.Post(new Dictionary<string, string> { { Control(b, "dgdBalance", 0, house, "chkData"), "on" } }, "ibtBalance");
			Assert.DoesNotContain(b.Grid("dgdBalance"), r => r.Length > 0 && r[0] == house);
			// among the settled ones, then back among the unsettled
			b.Post(new Dictionary<string, string> { { "rblBalanceStatus", "1" } }, null, "rblBalanceStatus$1");
			b.Post(None, "igbEnter");
			Assert.Contains(b.Grid("dgdBalance"), r => r.Length > 4 && r[0] == house && r[4] == mortgagor);
			b.Post(new Dictionary<string, string> { { Control(b, "dgdBalance", 0, house, "chkData"), "on" } }, "ibtBackBalance");
			b.Post(new Dictionary<string, string> { { "rblBalanceStatus", "0" } }, null, "rblBalanceStatus$0");
			b.Post(None, "igbEnter");
			Assert.Contains(b.Grid("dgdBalance"), r => r.Length > 4 && r[0] == house && r[4] == mortgagor);
		}

		[Fact]
		public void A_receipt_of_a_contract_that_a_change_replaced_goes_to_the_new_contract()
		{
			Browser b = site.Login();
			string house = House(1), customer = "转款人" + site.Run;
			site.AddCustomer(b, customer, "131" + site.Run);
			string first = site.Subscribe(b, house, customer);
			// a discount change makes the contract that is paid on, a second change replaces it
			Discount(b, house, first, "90");
			b.Get("CALDETEC/Web/Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" + first + "&nProductType=1");
			string paid = b.Field("txtNewContractID");
			string code = FinancialOperateTests.Pay(b, site, paid, "房款", "50000");
			Discount(b, house, paid, "95");
			b.Get("CALDETEC/Web/Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" + paid + "&nProductType=1");
			string last = b.Field("txtNewContractID");
			b.Post(None, "ibtChangeProductHold");
			Assert.Contains("ChangeManage.aspx?nNewContractID=" + last + "&nOldContractID=" + paid, b.Url);
			// the receipt is carried over for its own use (the price)
			b.Post(new Dictionary<string, string> { { Control(b, "dgdReceipt", 2, code, "chkSelect"), "on" }, { "ddlnTargetMode", "0" } }, "ibtTransform");
			Assert.DoesNotContain(b.Grid("dgdReceipt"), r => r.Length > 2 && r[2] == code);
			Assert.Contains(Steps(b, last), r => r.Length > 6 && r[2] == "房款" && r[4] == "684000.0000" && r[5] == "50000.0000");
			Assert.Contains(b.Grid("dgdReceipt"), r => r.Length > 4 && r[2] == code && r[4] == "50000.0000");
		}

		static void Discount(Browser b, string house, string contract, string discount)
		{
			b.Get("CALDETEC/Web/Sales/SalesSpecial/ChangeDiscount.aspx?nHouseID=" + house + "&nContractID=" + contract);
			b.Post(new Dictionary<string, string> { { "ckbCacl", "on" }, { "txtDiscount", discount }, { "txtReason", "折扣" } }, "ibtNextNewContract");
			b.Post(None, "ibtFinish");
		}

		[Fact]
		public void A_smaller_measured_area_makes_a_refund_step_that_the_refund_receipt_pays_back()
		{
			Browser b = site.Login();
			string house = House(2), customer = "补差人" + site.Run;
			site.AddCustomer(b, customer, "130" + site.Run);
			string contract = site.Subscribe(b, house, customer, AreaTemplate());
			// the measured area, 95 m2 of the 100 sold: 3 m2 at the price, 2 m2 twice, refunded; its confirmation sets the refund step
			string compensation = AreaStep(b, contract, house);
			for (int i = 0; i < 2; i++)
			{
				b.Get("CALDETEC/Web/Sales/AreaCompensate.aspx?nProcessID=" + compensation + "&nHouseID=" + house + "&nContractID=" + contract);
				b.Post(new Dictionary<string, string> { { "txtActualArea", "95" } }, null, "txtActualArea");
				Assert.Equal("-56000.00", b.Field("txtMarginMoney"));
				b.Post(None, "ImgBtnAdd");
			}
			Assert.Contains(Steps(b, contract), r => r.Length > 6 && r[2] == "补差款" && r[4] == "-56000.0000" && r[5] == "0.0000");
			b.Post(None, null, Row(b, "dgdList", 2, "补差款"));
			b.Post(None, "ibtBackMoney");
			Assert.Contains("RefundmentReceipt.aspx", b.Url);
			Assert.Equal("-56000.0000", b.Field("txtMoneyPayed"));
			b.Post(None, "ibtConfirm");
			Assert.Contains(b.Grid("dgdList"), r => r.Length > 6 && r[2] == "补差款" && r[3] == "是" && r[5] == "-56000.0000" && r[6] == "0.0000");
			Assert.Contains(b.Grid("dgdReceipt"), r => r.Length > 4 && r[3] == customer && r[4] == "-56000.0000");
		}

		static string areaTemplate;

		/// <summary>A payment template whose steps after the price are the area compensation (operation 12) and the
		/// compensation money (64), once.</summary>
		string AreaTemplate() => areaTemplate ?? (areaTemplate = Template("补差" + site.Run, "1", new[] { "认购", "3", "3", "0", "0" },
			new[] { "签约", "5", "4", "0", "0" }, new[] { "房款", "66", "4", "110", "100" }, new[] { "面积补差", "12", "4", "0", "0" }, new[] { "补差款", "64", "4", "110", "0" }));

		[Fact]
		public void An_agency_fee_listed_for_a_step_becomes_a_step_of_the_contract_when_the_step_is_done()
		{
			Browser b = site.Login();
			// a fund type of the company collected for others at the area compensation
			string fund = "维修基金" + site.Run;
			b.Get("CALDETEC/Web/Financial/FinancialSetting/FundTypeSetting.aspx");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtFundTypeSet", fund } }, "myUCButtonList$ibtSave");
			string id = b.Grid("dgdFundTypeSet").First(r => r.Length > 4 && r[1] == fund)[4];
			b.Get("CALDETEC/Web/Financial/FinancialSetting/FundType2SystemOperate.aspx");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "ddlFundUsage", id }, { "ddlSystemOperate", "12" } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdFundType"), r => r.Length > 1 && r[0] == id && r[1] == "12");

			string house = House(4), customer = "代收人" + site.Run;
			site.AddCustomer(b, customer, "127" + site.Run);
			string contract = site.Subscribe(b, house, customer, AreaTemplate());
			string step = AreaStep(b, contract, house);
			// the step's agency fee list (Web/Sales) takes the fee, which the step's confirmation adds to the contract
			b.Get("CALDETEC/Web/Sales/AgencyPaymentList.aspx?nContractID=" + contract + "&nSystemOperateID=12");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "ddlFundTypeName", id }, { "txtMoneyToPay", "2000" }, { "txtMoneyPayed", "0" }, { "txtFinishTimeLimit", "2024-07-01" } },
				"myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdAgencyPayment"), r => r.Length > 7 && r[0] == "0" && r[1] == fund && r[2] == "2000" && r[7] == "未收");
			b.Get("CALDETEC/Web/Sales/AreaCompensate.aspx?nProcessID=" + step + "&nHouseID=" + house + "&nContractID=" + contract);
			b.Post(None, "ImgBtnAdd");
			b.Get("CALDETEC/Web/Sales/AgencyPaymentList.aspx?nContractID=" + contract + "&nSystemOperateID=12");
			Assert.Contains(b.Grid("dgdAgencyPayment"), r => r.Length > 7 && r[0] != "0" && r[1] == fund && r[2] == "2000.0000" && r[7] == "未收");
			Assert.Contains(Steps(b, contract), r => r.Length > 6 && r[2] == "代收费" && r[4] == "2000.0000" && r[6] == "2000.0000");
		}

		[Fact]
		public void A_cleared_compensation_money_leaves_the_area_compensation_open()
		{
			Browser b = site.Login();
			string house = House(5), customer = "清空人" + site.Run;
			site.AddCustomer(b, customer, "133" + site.Run);
			string contract = site.Subscribe(b, house, customer, AreaTemplate());
			b.Get("CALDETEC/Web/Sales/AreaCompensate.aspx?nProcessID=" + AreaStep(b, contract, house) + "&nHouseID=" + house + "&nContractID=" + contract);
			b.Post(new Dictionary<string, string> { { "txtMarginMoney", "" } }, null, "txtMarginMoney");
			Assert.Equal(200, b.Status);
			Assert.Equal("", b.Field("txtSaleTotalPrice"));
			b.Post(None, "ImgBtnClose");
		}

		[Fact]
		public void A_currency_changed_on_an_agency_fee_is_kept()
		{
			Browser b = site.Login();
			site.SaleSetUp();
			string currency = "U" + site.Run;
			b.Get("CALDETEC/Web/Financial/FinancialSetting/CurrencySetting.aspx");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtCurrencyCode", currency }, { "txtCurrencyName", "美元" }, { "rbtIsLocal", "0" } }, "myUCButtonList$ibtSave");
			b.Get("CALDETEC/Web/Sales/AgencyPaymentList.aspx?nContractID=0&nSystemOperateID=12");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "ddlFundTypeName", "110" }, { "ddlCurrencySystem", "RMB" }, { "txtMoneyToPay", "3" + site.Run }, { "txtMoneyPayed", "0" } }, "myUCButtonList$ibtSave");
			b.Post(None, null, Row(b, "dgdAgencyPayment", 2, "3" + site.Run));
			b.Post(None, "myUCButtonList$ibtUpdate");
			b.Post(new Dictionary<string, string> { { "ddlCurrencySystem", currency } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdAgencyPayment"), r => r.Length > 4 && r[2] == "3" + site.Run && r[4] == currency);
			// the user's fee list file back to the contract's (none), so that no later step takes the row
			b.Get("CALDETEC/Web/Sales/AgencyPaymentList.aspx?nContractID=0&nSystemOperateID=12");
		}

		/// <summary>The id of the contract's area compensation step (operation 12), as the contract's process page links it.</summary>
		static string AreaStep(Browser b, string contract, string house)
		{
			b.Get("CALDETEC/Web/Sales/ProcessOperate.aspx?nContractID=" + contract + "&nHouseID=" + house);
			Match link = Regex.Match(b.Html, "AreaCompensate\\.aspx\\?nContractID=" + contract + "&amp;nHouseID=" + house + "&amp;nProcessID=(\\d+)");
			Assert.True(link.Success, "the process page links no area compensation");
			return link.Groups[1].Value;
		}

		[Fact]
		public void Money_paid_beyond_the_steps_is_given_back()
		{
			Browser b = site.Login();
			string house = House(3), customer = "超收人" + site.Run;
			site.AddCustomer(b, customer, "129" + site.Run);
			string contract = site.Subscribe(b, house, customer);
			string code = FinancialOperateTests.Pay(b, site, contract, "房款", "801000");
			Assert.Equal("1000.0000", b.Field("txtOutOfPayment"));
			b.Post(None, "ibtMoreGet");
			Assert.Contains(b.Grid("dgdReceipt"), r => r.Length > 4 && r[3] == code && r[4] == "801000.0000");
			b.Post(None, "ibtOutOfPayment");
			b.Post(None, "ibtSubmit");
			Assert.Contains("PaymentOperate.aspx", b.Url);
			Assert.Equal("0.0000", b.Field("txtOutOfPayment"));
			Assert.Contains(b.Grid("dgdList"), r => r.Length > 6 && r[2] == "房款" && r[5] == "800000.0000" && r[6] == "0.0000");
		}

		[Fact]
		public void A_receipt_split_by_amount_becomes_two_receipts_and_the_part_prints()
		{
			Browser b = site.Login();
			string contract = Mortgaged(b);
			string code = FinancialOperateTests.Pay(b, site, contract, "首付", "240000");
			b.Post(None, "ibtReceiptSplit");
			string receipt = b.Grid("dgdReceipt").First(r => r.Length > 4 && r[4] == code)[0];
			b.Post(None, null, Row(b, "dgdReceipt", 0, receipt));
			b.Post(new Dictionary<string, string> { { "txtSplitAmount", "100000" } }, "ibtSplit");
			List<string[]> receipts = b.Grid("dgdReceipt").Where(r => r.Length > 4 && r[4] == code).ToList();
			Assert.Equal(new[] { "100000.0000", "140000.0000" }, receipts.Select(r => r[2]).OrderBy(m => m));
			// the new part is a receipt of its own, which prints
			string part = receipts.First(r => r[2] == "100000.0000")[0];
			b.Get("CALDETEC/Web/Financial/FinancialOperate/Receipt.aspx?nContractID=" + contract + "&nProductType=1&nReceiptID=" + part);
			b.Post(None, "ibtPrint");
			Assert.Contains("ReceiptPrint.aspx", b.Url);
			Assert.Equal(new[] { code, "100000.00", mortgagor }, new[] { b.Field("txtReceiptCode"), b.Field("txtMoneyPayed"), b.Field("txtPayer") });
		}

		[Fact]
		public void A_certificate_made_for_a_subscribed_house_is_listed_with_its_contract()
		{
			Browser b = site.Login();
			string contract = Mortgaged(b), house = House(0), type = "入住证明" + site.Run;
			b.Get("CALDETEC/Web/Financial/FinancialSetting/CertificateTypeSetting.aspx");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtCertificateTypeName", type }, { "txtCertificateTypeCode", "21" }, { "ddlSaleStatus", "3" } }, "myUCButtonList$ibtSave");
			string id = b.Grid("dgdCertificateType").First(r => r.Length > 2 && r[2] == type)[1];
			// the new certificate panel lists the project's sold houses; the chosen one gets its certificate
			b.Get("CALDETEC/Web/Financial/FinancialOperate/CertificateManage.aspx");
			b.Post(None, b.Shown("新增"));
			b.Post(new Dictionary<string, string> { { "myUCNewCertificate$ddlCertificateType", id } }, "myUCNewCertificate$ibtGo");
			b.Post(new Dictionary<string, string> { { Control(b, "myUCNewCertificate_dgdCertificate", 0, house, "chkSelect"), "on" },
				{ "myUCNewCertificate$ddlCertificateType", id } }, "myUCNewCertificate$ibtNewCertificate");
			Assert.Contains("已成功生成证明", b.Html);
			b.Get("CALDETEC/Web/Financial/FinancialOperate/CertificateManage.aspx");
			b.Post(new Dictionary<string, string> { { "ddlCertificateType", id } }, b.Shown("查询"));
			Assert.Contains(b.Grid("dgdCertificate"), r => r.Length > 1 && r[1] == id + "-" + contract);
		}
	}
}
