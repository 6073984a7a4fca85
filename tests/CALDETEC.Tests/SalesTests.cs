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
			string contract = site.Subscribe(b, house, customer);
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
			site.Subscribe(b, house, customer);
			b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);
			Assert.DoesNotContain("BigSubscribe.aspx?nHouseID=" + house + "||", b.Html);
			Assert.Contains("<span id=\"lblHouseStatus\">认购</span>", b.Html);
		}

		/// <summary>The sale flow of a house: its status, the buyer it names and the contract in force.</summary>
		static void Flow(Browser b, string house) => b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);

		static string Status(Browser b) => Regex.Match(b.Html, "<span id=\"lblHouseStatus\">([^<]*)</span>").Groups[1].Value;

		[Fact]
		public void A_subscription_is_renamed_its_discount_and_its_house_changed_and_the_house_given_back()
		{
			site.SaleSetUp();
			string house = site.Houses()[7], other = site.Houses()[8];
			Browser b = site.Login();
			string buyer = "原买家" + site.Run, heir = "承继人" + site.Run;
			site.AddCustomer(b, buyer, "135" + site.Run);
			site.AddCustomer(b, heir, "134" + site.Run);
			string contract = site.Subscribe(b, house, buyer);

			// the sale flow's special events open the rename on the contract in force
			Flow(b, house);
			b.Post(new Dictionary<string, string> { { "ddlEspecialEvents", "2" } }, "lnkEventSubmit");
			Assert.Contains("SalesSpecial/HouseRename.aspx?nHouseID=" + house + "$$nContractID=" + contract, b.Url);
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseRename.aspx?nHouseID=" + house + "&nContractID=" + contract);
			b.Post(new Dictionary<string, string>(), "ibtAddName");
			b.Post(new Dictionary<string, string> { { "rblCustomerName", "1" }, { "txtName", heir } }, "ibtSearch");
			b.Post(new Dictionary<string, string>(), null, Regex.Match(b.Html, "dgdCustomer\\$ctl\\d+\\$ctl00").Value);
			b.Post(new Dictionary<string, string>(), "ImageButton2");
			b.Post(new Dictionary<string, string>(), null, "dgdH2C$ctl01$ctl00");
			b.Post(new Dictionary<string, string>(), "ibtDelName");
			Assert.Equal(new[] { heir }, b.Grid("dgdH2C").Skip(1).Select(r => r[1]));
			b.Post(new Dictionary<string, string> { { "txtReason", "转名" }, { "txtPoundage", "500" } }, "ibtFinish");
			Flow(b, house);
			Assert.Contains(">" + heir + "</a>", b.Html);
			Assert.Equal("认购", Status(b));

			// the discount goes to 90%: a new contract at 720000
			contract = b.Field("txtContractID");
			b.Get("CALDETEC/Web/Sales/SalesSpecial/ChangeDiscount.aspx?nHouseID=" + house + "&nContractID=" + contract);
			b.Post(new Dictionary<string, string> { { "ckbCacl", "on" }, { "txtDiscount", "90" }, { "txtReason", "老客户" } }, "ibtNextNewContract");
			Assert.Equal("720000", b.Field("txtSaleTotalPrices"));
			b.Post(new Dictionary<string, string>(), "ibtFinish");
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseEventHistory.aspx?nHouseID=" + house);
			Assert.Contains(b.Grid("dgdHouseEvent"), r => r[0] == "2" && r[3].EndsWith("--更名"));
			Assert.Contains(b.Grid("dgdHouseEvent"), r => r[0] == "7" && r[3].Contains("--更改为:90"));

			// the buyer changes to the other house (as the house picker hands it on): he and his subscription go with him
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseChange.aspx?nNewHouseID=" + other + "&nHouseID=" + house);
			b.Post(new Dictionary<string, string> { { "txtReason", "换房" } }, "ibtNextNewContract");
			b.Post(new Dictionary<string, string>(), "ibtFinish");
			Flow(b, other);
			Assert.Equal("认购", Status(b));
			Assert.Contains(">" + heir + "</a>", b.Html);
			contract = b.Field("txtContractID");
			Flow(b, house);
			Assert.Equal("可售", Status(b));

			// he gives the house back: it is for sale again
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseWithdraw.aspx?nHouseID=" + other + "&nContractID=" + contract);
			b.Post(new Dictionary<string, string> { { "cboBackMoney", "on" } }, null, "cboBackMoney");
			b.Post(new Dictionary<string, string> { { "txtReason", "不买了" }, { "txtHandlingCharge", "1000" } }, "ibtFinish");
			Flow(b, other);
			Assert.Equal("可售", Status(b));
			Assert.Contains("BigSubscribe.aspx?nHouseID=" + other + "||", b.Html);
		}

		[Fact]
		public void A_subscribed_house_is_registered_for_pre_sale()
		{
			site.SaleSetUp();
			string template = site.PaymentTemplate("备案付款" + site.Run, "1");
			site.TemplateItem("认购", "3", "3", "0", "0", template);
			site.TemplateItem("预售登记", "20", "3", "0", "0", template);
			site.TemplateItem("房款", "66", "3", "110", "100", template);
			string house = site.Houses()[4];
			Browser b = site.Login();
			string buyer = "预售买家" + site.Run;
			site.AddCustomer(b, buyer, "133" + site.Run);
			site.Subscribe(b, house, buyer, template);

			// the register lists the houses whose registration step is open; the ticked one is registered
			b.Get("CALDETEC/Web/Sales/PrepareSellRegister/PrepareSellRegister.aspx");
			List<string[]> open = b.Grid("dgdHouse");
			int row = open.FindIndex(r => r.Length > 9 && r[0] == house);
			Assert.Equal(new[] { buyer, "未完成" }, new[] { open[row][6], open[row][9] });
			b.Post(new Dictionary<string, string> { { "dgdHouse$ctl" + row.ToString("00") + "$chkSelect", "on" }, { "txtPreSaleRegisteCount", "1" },
				{ "txtContractBookCount", "2" }, { "txtContractBookCopyCount", "2" } }, "ibtAdd");
			b.Post(new Dictionary<string, string> { { "rblFinishFlag", "1" } }, "ibtSearch");
			Assert.Contains(b.Grid("dgdHouse"), r => r.Length > 9 && r[0] == house && r[9] == "已完成");
		}

		[Fact]
		public void A_parking_is_subscribed_and_its_contract_signed()
		{
			site.SaleSetUp();
			string template = site.PaymentTemplate("车位付款" + site.Run, "2");
			site.TemplateItem("认购", "3", "3", "0", "0", template);
			site.TemplateItem("签约", "5", "4", "0", "0", template);
			site.TemplateItem("车位款", "66", "4", "260", "100", template);
			Browser b = site.Login();
			string code = "C" + site.Run + "1";
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ParkingAutoCreate.aspx");
			b.Post(new Dictionary<string, string> { { "txtsPrefix", "C" + site.Run }, { "txtnStartCode", "1" }, { "txtnEndCode", "1" } }, "ibtSave");
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ParkingManage.aspx");
			b.Post(new Dictionary<string, string>(), "ibtGo");
			string parking = b.Grid("dgdParking").Find(r => r.Length > 2 && r[2] == code)[0];
			// its price and area in the batch input (fields 5 and 6 of the parkings)
			foreach (var field in new[] { new[] { "5", "10000" }, new[] { "6", "12" } })
			{
				b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/BatchDataInputMain.aspx?nProjectID=1&nProductType=2&nHouseID=" + parking + ";");
				b.Post(new Dictionary<string, string> { { "ddlInputName", field[0] } }, null, "ddlInputName");
				b.Post(new Dictionary<string, string> { { "txtInputValue", field[1] } }, "btnChecked");
			}
			string buyer = "车位买家" + site.Run;
			site.AddCustomer(b, buyer, "132" + site.Run);

			b.Get("CALDETEC/Web/Sales/Parking/ParkingSubscribe.aspx?nParkingID=" + parking + "&nProductType=2");
			b.Post(new Dictionary<string, string> { { "ddlPaymentMethod", template } }, "ibtNextParking");
			b.Post(new Dictionary<string, string>(), "ibtNextParking2House");
			b.Post(new Dictionary<string, string>(), "ibtSelectCustomer");
			b.Post(new Dictionary<string, string> { { "rblCustomerName", "1" }, { "txtName", buyer } }, "ibtSearch");
			b.Post(new Dictionary<string, string>(), null, Regex.Match(b.Html, "dgdCustomer\\$ctl\\d+\\$ctl00").Value);
			b.Post(new Dictionary<string, string>(), "ibtOkSearch");
			b.Post(new Dictionary<string, string>(), "ibtNextCustomer");
			b.Post(new Dictionary<string, string>(), "ibtNextSubscribe");
			Assert.Equal("120000.0000", b.Grid("dgdSaleTempProcess").Last()[3]);
			string contract = b.Field("txtParkingContractID");
			Assert.StartsWith("2", contract);
			b.Post(new Dictionary<string, string>(), "ibtSaleProcess");

			b.Get("CALDETEC/Web/Sales/Parking/ParkingFlowControl.aspx?nParkingID=" + parking);
			Assert.Equal("认购", Status(b));
			Assert.Contains(buyer, b.Html);
			string sign = Regex.Match(b.Html, "ParkingProcess.aspx\\?nParkingContractID=" + contract + "\\|\\|nProcessID=(\\d+)\\|\\|nParkingID=" + parking + "\\|\\|nSystemOperateID=5").Groups[1].Value;
			b.Get("CALDETEC/Web/Sales/Parking/ContractSubScribe.aspx?nContractID=" + contract + "&nParkingID=" + parking + "&nProcessID=" + sign);
			b.Post(new Dictionary<string, string> { { "txtsCntNo", "CW" + site.Run }, { "txtContractTime", "2024-06-01" } }, "ImgBtnAdd");
			b.Get("CALDETEC/Web/Sales/Parking/ParkingFlowControl.aspx?nParkingID=" + parking);
			Assert.Equal("签约", Status(b));
		}
	}
}
