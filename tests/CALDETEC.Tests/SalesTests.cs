/*
 * End-to-end tests of the sales screens for houses and parkings: subscription, contract signing,
 * rename, discount change, change of house or place, give-back, cancellation, step adjustment,
 * pre-sale registration and batch area margins. Each test prepares data through the shared
 * CaldetecSite fixture, then drives one Browser: Get opens a page, Post submits its form with the
 * given fields and button or postback target, and Html, Grid, Field, Url and Status read the page
 * the last call left. Call order is therefore screen order, and every read or selection depends on
 * what the previous call left shown. ParkingSale, ParkingEvent, Flow, ParkingFlow, Status,
 * Adjustment, SelectStep and StepEditorCloses hold the sequences several tests repeat. Names,
 * codes and phone numbers carry site.Run, and each subscribing test takes its own house or parking
 * prefix.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>
	/// In xUnit, classes in the "site" collection share one CaldetecSite instance and do not run in
	/// parallel with each other, so the tests here also share its data.
	/// </summary>
	[Collection("site")]
	public class SalesTests
	{
		readonly CaldetecSite site;
		/// <summary>
		/// xUnit passes the collection's single CaldetecSite to this constructor for every test.
		/// </summary>
		public SalesTests(CaldetecSite site) { this.site = site; }

		[Fact]
		public void A_house_is_subscribed_and_its_contract_signed_from_the_sale_flow()
		{
			// Each subscribing test calls SaleSetUp before anything else and uses its own index
			// into site.Houses(): 0, 1, 4, 7 and 8, 10, 11, 12 and 13.
			site.SaleSetUp();
			string house = site.Houses()[0];
			Browser b = site.Login();
			string customer = "买家" + site.Run;
			site.AddCustomer(b, customer, "137" + site.Run);

			// the sale flow of a house for sale offers the subscription (its link's picture reads 认购)
			b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);
			// The link's query string separates values with "||" rather than "&", so the pattern
			// matches the literal pipes and then requires the picture alt text 认购 inside the same
			// anchor.
			Assert.Matches("BigSubscribe.aspx\\?nHouseID=" + house + "\\|\\|[^\"]*\"[^>]*><img[^>]*alt=\"认购\"", b.Html);
			b.Get("CALDETEC/Web/Sales/FlowControl/BigSubscribe.aspx?nHouseID=" + house + "&nProductType=1");
			// The subscription screen opens with the step editor showing, so it is closed before
			// site.Subscribe posts the form.
			StepEditorCloses(b, "ddlPaymentMethod");
			string contract = site.Subscribe(b, house, customer);
			// A contract ID of "0" would mean the subscription returned no contract.
			Assert.NotEqual("0", contract);

			// the flow now shows the house subscribed by the customer, and its next steps
			b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);
			Assert.Contains("<span id=\"lblHouseStatus\">认购</span>", b.Html);
			// The customer's name appears as link text on the flow page, hence the ">" before it
			// and "</a>" after it.
			Assert.Contains(">" + customer + "</a>", b.Html);
			// the contract step: its number and date
			string sign = Regex.Matches(b.Html, "ProcessOperate.aspx\\?nContractID=" + contract + "\\|\\|nProcessID=(\\d+)").Cast<Match>().Last().Groups[1].Value;
			b.Get("CALDETEC/Web/Sales/ContractSubScribe.aspx?nContractID=" + contract + "&nHouseID=" + house + "&nProcessID=" + sign);
			// The contract number carries the run so it does not clash with other runs' contracts,
			// and the delivery date comes one year after the contract date.
			b.Post(new Dictionary<string, string> { { "txtsCntNo", "HT" + site.Run }, { "txtContractTime", "2024-06-01" }, { "txtGiveHouseTime", "2025-06-01" } }, b.Shown("完成"));
			b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);
			// Signing moves the house from 认购 to 签约, as the flow page's status label shows.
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
			// The subscription link would read BigSubscribe.aspx?nHouseID=<house>||, so its
			// absence means the flow page no longer offers subscription for this house.
			Assert.DoesNotContain("BigSubscribe.aspx?nHouseID=" + house + "||", b.Html);
			Assert.Contains("<span id=\"lblHouseStatus\">认购</span>", b.Html);
		}

		/// <summary>The sale flow of a house: its status, the buyer it names and the contract in force.</summary>
		static void Flow(Browser b, string house) => b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);

		/// <summary>
		/// Returns the text of the status span; with no such span the failed match's group value is
		/// the empty string, so an assertion against it fails instead of throwing.
		/// </summary>
		static string Status(Browser b) => Regex.Match(b.Html, "<span id=\"lblHouseStatus\">([^<]*)</span>").Groups[1].Value;

		[Fact]
		public void A_subscription_is_renamed_its_discount_and_its_house_changed_and_the_house_given_back()
		{
			site.SaleSetUp();
			// Two houses: the buyer starts on the first and moves to the second later in the test.
			string house = site.Houses()[7], other = site.Houses()[8];
			Browser b = site.Login();
			string buyer = "原买家" + site.Run, heir = "承继人" + site.Run;
			site.AddCustomer(b, buyer, "135" + site.Run);
			site.AddCustomer(b, heir, "134" + site.Run);
			// The contract returned here is only good until the rename; later steps read the
			// contract in force from the flow page.
			string contract = site.Subscribe(b, house, buyer);

			// the sale flow's special events open the rename on the contract in force
			Flow(b, house);
			// Event 2 is the rename. The page hands on a URL whose query uses "$$" between
			// parameters, which the next assertion checks in b.Url before the page is opened
			// directly with "&".
			b.Post(new Dictionary<string, string> { { "ddlEspecialEvents", "2" } }, "lnkEventSubmit");
			Assert.Contains("SalesSpecial/HouseRename.aspx?nHouseID=" + house + "$$nContractID=" + contract, b.Url);
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseRename.aspx?nHouseID=" + house + "&nContractID=" + contract);
			b.Post(new Dictionary<string, string>(), "ibtAddName");
			// rblCustomerName "1" together with txtName searches customers by name, here the heir.
			b.Post(new Dictionary<string, string> { { "rblCustomerName", "1" }, { "txtName", heir } }, "ibtSearch");
			// Posts back through the first customer select link in the search results, adding that
			// customer to the contract's buyers.
			b.Post(new Dictionary<string, string>(), null, Regex.Match(b.Html, "dgdCustomer\\$ctl\\d+\\$ctl00").Value);
			b.Post(new Dictionary<string, string>(), "ImageButton2");
			// Selects the buyer row behind dgdH2C$ctl01$ctl00 and deletes it; the following
			// assertion checks that only the heir is left, which shows this row held the original
			// buyer.
			b.Post(new Dictionary<string, string>(), null, "dgdH2C$ctl01$ctl00");
			b.Post(new Dictionary<string, string>(), "ibtDelName");
			// Skip(1) drops the grid's header row, and column 1 holds each buyer's name.
			Assert.Equal(new[] { heir }, b.Grid("dgdH2C").Skip(1).Select(r => r[1]));
			b.Post(new Dictionary<string, string> { { "txtReason", "转名" }, { "txtPoundage", "500" } }, "ibtFinish");
			Flow(b, house);
			Assert.Contains(">" + heir + "</a>", b.Html);
			// A rename leaves the house subscribed, so the status stays 认购.
			Assert.Equal("认购", Status(b));

			// the discount goes to 90%: a new contract at 720000
			contract = b.Field("txtContractID");
			// The contract ID used here was just read from the flow page after the rename, not
			// from the subscription.
			b.Get("CALDETEC/Web/Sales/SalesSpecial/ChangeDiscount.aspx?nHouseID=" + house + "&nContractID=" + contract);
			StepEditorCloses(b, "txtDiscount");
			// ckbCacl makes the page recalculate the price with the 90% discount before moving on
			// to the new contract.
			b.Post(new Dictionary<string, string> { { "ckbCacl", "on" }, { "txtDiscount", "90" }, { "txtReason", "老客户" } }, "ibtNextNewContract");
			Assert.Equal("720000", b.Field("txtSaleTotalPrices"));
			b.Post(new Dictionary<string, string>(), "ibtFinish");
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseEventHistory.aspx?nHouseID=" + house);
			// In the event history, column 0 holds the event type (2 for the rename, 7 for the
			// discount) and column 3 its description.
			Assert.Contains(b.Grid("dgdHouseEvent"), r => r[0] == "2" && r[3].EndsWith("--更名"));
			Assert.Contains(b.Grid("dgdHouseEvent"), r => r[0] == "7" && r[3].Contains("--更改为:90"));

			// the buyer changes to the other house (as the house picker hands it on): he and his subscription go with him
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseChange.aspx?nNewHouseID=" + other + "&nHouseID=" + house);
			StepEditorCloses(b, "txtReason");
			// The new-house ID passed in the query stands in for what the house picker would hand
			// on; the reason is required before the new contract is made.
			b.Post(new Dictionary<string, string> { { "txtReason", "换房" } }, "ibtNextNewContract");
			b.Post(new Dictionary<string, string>(), "ibtFinish");
			Flow(b, other);
			Assert.Equal("认购", Status(b));
			Assert.Contains(">" + heir + "</a>", b.Html);
			// After the change, the contract in force belongs to the other house, so its ID is
			// read from that house's flow page for the give-back.
			contract = b.Field("txtContractID");
			Flow(b, house);
			// The house the buyer left is back to 可售.
			Assert.Equal("可售", Status(b));

			// he gives the house back: it is for sale again
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseWithdraw.aspx?nHouseID=" + other + "&nContractID=" + contract);
			// Ticking cboBackMoney is posted with the checkbox itself as the postback target, so
			// the page redraws with the refund selected before the give-back is finished.
			b.Post(new Dictionary<string, string> { { "cboBackMoney", "on" } }, null, "cboBackMoney");
			b.Post(new Dictionary<string, string> { { "txtReason", "不买了" }, { "txtHandlingCharge", "1000" } }, "ibtFinish");
			Flow(b, other);
			Assert.Equal("可售", Status(b));
			// The given-back house offers subscription again, the reverse of the check in the
			// second test.
			Assert.Contains("BigSubscribe.aspx?nHouseID=" + other + "||", b.Html);
		}

		[Fact]
		public void A_subscribed_house_is_registered_for_pre_sale()
		{
			site.SaleSetUp();
			// Template steps are added as name, operation, status, fund type and ratio; the price
			// step 房款 carries fund type 110 at ratio 100.
			string template = site.PaymentTemplate("备案付款" + site.Run, "1");
			site.TemplateItem("认购", "3", "3", "0", "0", template);
			site.TemplateItem("预售登记", "20", "3", "0", "0", template);
			site.TemplateItem("房款", "66", "3", "110", "100", template);
			string house = site.Houses()[4];
			Browser b = site.Login();
			string buyer = "预售买家" + site.Run;
			site.AddCustomer(b, buyer, "133" + site.Run);
			// The subscription uses this template, so the house's registration step 预售登记
			// (operation 20) is open and the house is listed by the register.
			site.Subscribe(b, house, buyer, template);

			// the register lists the houses whose registration step is open; the ticked one is registered
			b.Get("CALDETEC/Web/Sales/PrepareSellRegister/PrepareSellRegister.aspx");
			List<string[]> open = b.Grid("dgdHouse");
			// Column 0 holds the house ID, column 6 the buyer and column 9 the registration state;
			// the Length check skips rows too short to hold column 9.
			int row = open.FindIndex(r => r.Length > 9 && r[0] == house);
			Assert.Equal(new[] { buyer, "未完成" }, new[] { open[row][6], open[row][9] });
			// The row index, padded to two digits, names the row's checkbox: row 3 gives
			// dgdHouse$ctl03$chkSelect.
			b.Post(new Dictionary<string, string> { { "dgdHouse$ctl" + row.ToString("00") + "$chkSelect", "on" }, { "txtPreSaleRegisteCount", "1" },
				{ "txtContractBookCount", "2" }, { "txtContractBookCopyCount", "2" } }, "ibtAdd");
			// rblFinishFlag "1" lists finished registrations, where the ticked house must now
			// appear as 已完成.
			b.Post(new Dictionary<string, string> { { "rblFinishFlag", "1" } }, "ibtSearch");
			Assert.Contains(b.Grid("dgdHouse"), r => r.Length > 9 && r[0] == house && r[9] == "已完成");
		}

		[Fact]
		public void A_parking_is_subscribed_and_its_contract_signed()
		{
			site.SaleSetUp();
			string template = site.PaymentTemplate("车位付款" + site.Run, "2");
			site.TemplateItem("认购", "3", "3", "0", "0", template);
			// Operation 5 is the step the flow page later links with nSystemOperateID=5, which is
			// how the test finds the signing step.
			site.TemplateItem("签约", "5", "4", "0", "0", template);
			site.TemplateItem("车位款", "66", "4", "260", "100", template);
			Browser b = site.Login();
			string code = "C" + site.Run + "1";
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ParkingAutoCreate.aspx");
			// Start and end code are both 1, so one parking is made, coded prefix + "1".
			b.Post(new Dictionary<string, string> { { "txtsPrefix", "C" + site.Run }, { "txtnStartCode", "1" }, { "txtnEndCode", "1" } }, "ibtSave");
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ParkingManage.aspx");
			b.Post(new Dictionary<string, string>(), "ibtGo");
			// In the parking grid, column 2 holds the code and column 0 the parking ID.
			string parking = b.Grid("dgdParking").Find(r => r.Length > 2 && r[2] == code)[0];
			// its price and area in the batch input (fields 5 and 6 of the parkings)
			foreach (var field in new[] { new[] { "5", "10000" }, new[] { "6", "12" } })
			{
				// The batch page is opened afresh for each field, so each of the two passes starts
				// from a clean form.
				b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/BatchDataInputMain.aspx?nProjectID=1&nProductType=2&nHouseID=" + parking + ";");
				// Choosing the field posts back on ddlInputName, so the page shows that field's
				// input before the value is submitted.
				b.Post(new Dictionary<string, string> { { "ddlInputName", field[0] } }, null, "ddlInputName");
				b.Post(new Dictionary<string, string> { { "txtInputValue", field[1] } }, "btnChecked");
			}
			string buyer = "车位买家" + site.Run;
			site.AddCustomer(b, buyer, "132" + site.Run);

			b.Get("CALDETEC/Web/Sales/Parking/ParkingSubscribe.aspx?nParkingID=" + parking + "&nProductType=2");
			StepEditorCloses(b, "ddlPaymentMethod");
			// The subscription follows the screens in order: payment template, parking, customer
			// search and pick, then the subscription itself.
			b.Post(new Dictionary<string, string> { { "ddlPaymentMethod", template } }, "ibtNextParking");
			b.Post(new Dictionary<string, string>(), "ibtNextParking2House");
			b.Post(new Dictionary<string, string>(), "ibtSelectCustomer");
			b.Post(new Dictionary<string, string> { { "rblCustomerName", "1" }, { "txtName", buyer } }, "ibtSearch");
			// Picks the first customer select link of the search by name.
			b.Post(new Dictionary<string, string>(), null, Regex.Match(b.Html, "dgdCustomer\\$ctl\\d+\\$ctl00").Value);
			b.Post(new Dictionary<string, string>(), "ibtOkSearch");
			b.Post(new Dictionary<string, string>(), "ibtNextCustomer");
			b.Post(new Dictionary<string, string>(), "ibtNextSubscribe");
			// The last step row carries the parking's price in column 3: area 12 at 10000 gives
			// 120000, shown with four decimals.
			Assert.Equal("120000.0000", b.Grid("dgdSaleTempProcess").Last()[3]);
			// The contract ID is read before ibtSaleProcess, while the subscription screen still
			// shows it.
			string contract = b.Field("txtParkingContractID");
			Assert.StartsWith("2", contract);
			b.Post(new Dictionary<string, string>(), "ibtSaleProcess");

			b.Get("CALDETEC/Web/Sales/Parking/ParkingFlowControl.aspx?nParkingID=" + parking);
			Assert.Equal("认购", Status(b));
			Assert.Contains(buyer, b.Html);
			// The pattern requires the contract, the parking and operation 5 in the same link, so
			// the process ID taken is that of the template's signing step.
			string sign = Regex.Match(b.Html, "ParkingProcess.aspx\\?nParkingContractID=" + contract + "\\|\\|nProcessID=(\\d+)\\|\\|nParkingID=" + parking + "\\|\\|nSystemOperateID=5").Groups[1].Value;
			b.Get("CALDETEC/Web/Sales/Parking/ContractSubScribe.aspx?nContractID=" + contract + "&nParkingID=" + parking + "&nProcessID=" + sign);
			// Signing is submitted with ImgBtnAdd on this parking contract screen.
			b.Post(new Dictionary<string, string> { { "txtsCntNo", "CW" + site.Run }, { "txtContractTime", "2024-06-01" } }, "ImgBtnAdd");
			b.Get("CALDETEC/Web/Sales/Parking/ParkingFlowControl.aspx?nParkingID=" + parking);
			Assert.Equal("签约", Status(b));
		}

		/// <summary>Makes two parkings of the seed's project (prefix C&lt;run&gt;&lt;suffix&gt;), priced 12 m2 at 10000 on the parking
		/// screen, and a parking payment template (subscription, contract, price as fund type 260); the first parking is
		/// subscribed for the buyer. Returns the parkings; <paramref name="contract"/> the subscription's contract; a
		/// <paramref name="step"/> (name, operation, status, fund type, ratio) is added to the template's steps.</summary>
		string[] ParkingSale(Browser b, string suffix, string buyer, out string contract, string[] step = null)
		{
			// The template name and parking prefix carry the caller's suffix, so tests calling
			// this with different suffixes get separate templates and parkings.
			string template = site.PaymentTemplate("车位付款" + site.Run + suffix, "2");
			site.TemplateItem("认购", "3", "3", "0", "0", template);
			site.TemplateItem("签约", "5", "4", "0", "0", template);
			site.TemplateItem("车位款", "66", "4", "260", "100", template);
			// An optional fourth step is added after the three fixed ones, keeping the same
			// argument order as site.TemplateItem.
			if (step != null)
				site.TemplateItem(step[0], step[1], step[2], step[3], step[4], template);
			string prefix = "C" + site.Run + suffix;
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ParkingAutoCreate.aspx");
			// Codes 1 to 2 under the prefix make two parkings: prefix + "1" and prefix + "2".
			b.Post(new Dictionary<string, string> { { "txtsPrefix", prefix }, { "txtnStartCode", "1" }, { "txtnEndCode", "2" } }, "ibtSave");
			string[] parkings = new string[2];
			for (int i = 0; i < 2; i++)
			{
				// The list is opened again in each pass because the previous pass left the
				// parking's detail form on screen.
				b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ParkingManage.aspx");
				b.Post(new Dictionary<string, string>(), "ibtGo");
				// The index is looked up on a fresh grid each time and then used both to read the
				// ID and to name the row's select control.
				int row = b.Grid("dgdParking").FindIndex(r => r.Length > 2 && r[2] == prefix + (i + 1));
				parkings[i] = b.Grid("dgdParking")[row][0];
				// Selects the row, switches its detail to edit, then saves area 12 and unit price
				// 10000, which makes a price of 120000.
				b.Post(new Dictionary<string, string>(), null, "dgdParking$ctl" + row.ToString("00") + "$ctl00");
				b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtUpdate");
				b.Post(new Dictionary<string, string> { { "myUCParkingDetail$txtdlArea", "12" }, { "myUCParkingDetail$txtdlUnitPrice", "10000" } }, "myUCButtonList$ibtSave");
			}
			// Only the first parking is subscribed; the second stays for sale as the target of a
			// change of place.
			b.Get("CALDETEC/Web/Sales/Parking/ParkingSubscribe.aspx?nParkingID=" + parkings[0] + "&nProductType=2");
			b.Post(new Dictionary<string, string> { { "ddlPaymentMethod", template } }, "ibtNextParking");
			b.Post(new Dictionary<string, string>(), "ibtNextParking2House");
			b.Post(new Dictionary<string, string>(), "ibtSelectCustomer");
			b.Post(new Dictionary<string, string> { { "rblCustomerName", "1" }, { "txtName", buyer } }, "ibtSearch");
			b.Post(new Dictionary<string, string>(), null, Regex.Match(b.Html, "dgdCustomer\\$ctl\\d+\\$ctl00").Value);
			b.Post(new Dictionary<string, string>(), "ibtOkSearch");
			b.Post(new Dictionary<string, string>(), "ibtNextCustomer");
			b.Post(new Dictionary<string, string>(), "ibtNextSubscribe");
			// The contract ID is read before ibtSaleProcess ends the subscription screen.
			contract = b.Field("txtParkingContractID");
			b.Post(new Dictionary<string, string>(), "ibtSaleProcess");
			return parkings;
		}

		/// <summary>Closes the step editor of a sale screen: the editor goes, the screen (its field of that name) stays.</summary>
		static void StepEditorCloses(Browser b, string field)
		{
			// The close button belongs to the UCSaleTempProcessDetail1 user control, hence its
			// prefixed name.
			b.Post(new Dictionary<string, string>(), "UCSaleTempProcessDetail1$ibtClose");
			// The button's name must be gone from the page, showing that the editor is no longer
			// rendered.
			Assert.DoesNotContain("UCSaleTempProcessDetail1$ibtClose", b.Html);
			// The screen's own field is still there, so closing the editor did not leave the sale
			// screen.
			Assert.NotNull(b.Field(field));
		}

		/// <summary>The parking's sale flow, which names its buyer, its status and the contract in force.</summary>
		static void ParkingFlow(Browser b, string parking) => b.Get("CALDETEC/Web/Sales/Parking/ParkingFlowControl.aspx?nParkingID=" + parking);

		/// <summary>Chooses a special event in the parking's flow (2 rename, 3 change, 7 discount, 8 give-back, 12 cancel) and
		/// opens the page it hands on.</summary>
		static void ParkingEvent(Browser b, string parking, string eventType)
		{
			// The event list is on the flow page, so the flow is opened first.
			ParkingFlow(b, parking);
			b.Post(new Dictionary<string, string> { { "ddlEspecialEvents", eventType } }, "lnkEventSubmit");
			// After the event is chosen, b.Url carries the target page between
			// ShowUrl=../Sales/Parking/ and ||ReturnUrl=; the lazy match stops at the first
			// ||ReturnUrl=.
			string show = Regex.Match(b.Url, "ShowUrl=\\.\\./Sales/Parking/(.*?)\\|\\|ReturnUrl=").Groups[1].Value;
			// The handed-on page uses "$$" between query parameters; turning them back into "&"
			// gives a URL the page can read.
			b.Get("CALDETEC/Web/Sales/Parking/" + show.Replace("$$", "&"));
		}

		[Fact]
		public void A_parking_is_renamed_its_discount_and_its_place_changed_and_the_place_given_back()
		{
			site.SaleSetUp();
			Browser b = site.Login();
			string buyer = "车位原主" + site.Run, heir = "车位承继" + site.Run;
			site.AddCustomer(b, buyer, "122" + site.Run);
			site.AddCustomer(b, heir, "121" + site.Run);
			string contract;
			// Suffix R keeps this test's parkings and template apart from the other parking tests,
			// which use M, G and X.
			string[] parkings = ParkingSale(b, "R", buyer, out contract);

			// the rename gives the subscription to the heir
			ParkingEvent(b, parkings[0], "2");
			b.Post(new Dictionary<string, string>(), "ibtAddName");
			b.Post(new Dictionary<string, string> { { "rblCustomerName", "1" }, { "txtName", heir } }, "ibtSearch");
			b.Post(new Dictionary<string, string>(), null, Regex.Match(b.Html, "dgdCustomer\\$ctl\\d+\\$ctl00").Value);
			b.Post(new Dictionary<string, string>(), "ImageButton2");
			// Selects the first buyer row in dgdH2C by pattern and deletes it; the assertion after
			// checks that the heir is the only buyer left.
			b.Post(new Dictionary<string, string>(), null, Regex.Match(b.Html, "dgdH2C\\$ctl\\d+\\$ctl00").Value);
			b.Post(new Dictionary<string, string>(), "ibtDelName");
			Assert.Equal(new[] { heir }, b.Grid("dgdH2C").Skip(1).Select(r => r[1]));
			b.Post(new Dictionary<string, string> { { "txtReason", "转名" }, { "txtPoundage", "200" } }, "ibtFinish");
			ParkingFlow(b, parkings[0]);
			Assert.Equal("认购", Status(b));
			Assert.Contains(heir, b.Html);
			// The former buyer must not appear anywhere on the flow page.
			Assert.DoesNotContain(buyer, b.Html);

			// the discount goes to 90%: a new contract at 108000 keeps the heir and the finished subscription
			ParkingEvent(b, parkings[0], "7");
			StepEditorCloses(b, "txtDiscount");
			b.Post(new Dictionary<string, string> { { "ckbCacl", "on" }, { "txtDiscount", "90" }, { "txtReason", "老客户" } }, "ibtNextNewContract");
			// 90% of 12 x 10000 = 120000 gives 108000. This page formats the total with a
			// thousands separator, unlike the house discount's 720000.
			Assert.Equal("108,000", b.Field("txtSaleTotalPrices"));
			// The parking pages take a poundage and an amount before finishing, here 100 and 0.
			b.Post(new Dictionary<string, string> { { "txtPoundage", "100" }, { "txtAmount", "0" } }, "ibtFinish");
			ParkingFlow(b, parkings[0]);
			Assert.Equal("认购", Status(b));
			Assert.Contains(heir, b.Html);
			// The test takes smile.gif on the flow page as the mark of the finished subscription
			// kept on the new contract.
			Assert.Contains("smile.gif", b.Html);

			// the heir changes to the other place, as the parking picker hands it on: the first is for sale again
			ParkingEvent(b, parkings[0], "3");
			// The picker is opened with the new and old parking IDs as if the user had picked the
			// second place.
			b.Get("CALDETEC/Web/Sales/SelectparkingMain.aspx?nParkingID=" + parkings[1] + "&nOldParkingID=" + parkings[0]);
			b.Post(new Dictionary<string, string>(), "ibtSelect");
			b.Get("CALDETEC/Web/Sales/" + Regex.Match(b.Html, "parent.location.href='([^']*)'").Groups[1].Value.Replace("\\u0026", "&"));
			StepEditorCloses(b, "txtReason");
			b.Post(new Dictionary<string, string> { { "txtReason", "换车位" } }, "ibtNextNewContract");
			b.Post(new Dictionary<string, string> { { "txtPoundage", "100" }, { "txtAmount", "0" } }, "ibtFinish");
			ParkingFlow(b, parkings[1]);
			Assert.Equal("认购", Status(b));
			Assert.Contains(heir, b.Html);
			ParkingFlow(b, parkings[0]);
			// The place left behind is for sale again.
			Assert.Equal("可售", Status(b));

			// he gives the place back (the page shows the place's own status): it is for sale again, the events of both places are kept
			ParkingEvent(b, parkings[1], "8");
			// lblStatue is this page's own status label, distinct from the flow page's
			// lblHouseStatus.
			Assert.Contains("<span id=\"lblStatue\">认购</span>", b.Html);
			b.Post(new Dictionary<string, string> { { "cboBackMoney", "on" } }, null, "cboBackMoney");
			b.Post(new Dictionary<string, string> { { "txtReason", "不要了" } }, "ibtFinish");
			ParkingFlow(b, parkings[1]);
			Assert.Equal("可售", Status(b));
			// The history of the first place keeps its rename and discount events after the
			// subscription moved to the second place.
			b.Get("CALDETEC/Web/Sales/Parking/ParkingEventHistory.aspx?nParkingID=" + parkings[0]);
			Assert.Contains("--更名", b.Html);
			// Parking history shows the discount with two decimals and a percent sign, where the
			// house history shows only "90".
			Assert.Contains("--更改为:90.00%", b.Html);
		}

		[Fact]
		public void A_parking_s_contract_is_signed_with_the_management_price_left_blank()
		{
			site.SaleSetUp();
			Browser b = site.Login();
			string buyer = "车位无管理费" + site.Run;
			site.AddCustomer(b, buyer, "123" + site.Run);
			string contract;
			// Suffix M gives this test its own parkings and template.
			string[] parkings = ParkingSale(b, "M", buyer, out contract);
			ParkingFlow(b, parkings[0]);
			// The signing step's process ID is found by its operation 5 in the flow page's link,
			// as in the single-parking test.
			string sign = Regex.Match(b.Html, "ParkingProcess.aspx\\?nParkingContractID=" + contract + "\\|\\|nProcessID=(\\d+)\\|\\|nParkingID=" + parkings[0] + "\\|\\|nSystemOperateID=5").Groups[1].Value;
			b.Get("CALDETEC/Web/Sales/Parking/ContractSubScribe.aspx?nContractID=" + contract + "&nParkingID=" + parkings[0] + "&nProcessID=" + sign);
			// The management unit price is sent empty; the flow must still reach 签约.
			b.Post(new Dictionary<string, string> { { "txtsCntNo", "CM" + site.Run }, { "txtUnitPriceOfManagement", "" } }, b.Shown("完成"));
			ParkingFlow(b, parkings[0]);
			Assert.Equal("签约", Status(b));
		}

		[Fact]
		public void A_parking_s_mortgage_is_saved_with_the_deal_date_left_blank()
		{
			site.SaleSetUp();
			Browser b = site.Login();
			string buyer = "车位按揭" + site.Run;
			site.AddCustomer(b, buyer, "124" + site.Run);
			string contract;
			// The extra mortgage step uses operation 9, which the next lookup finds in the flow
			// page's link.
			string[] parkings = ParkingSale(b, "G", buyer, out contract, new[] { "按揭", "9", "4", "0", "0" });
			ParkingFlow(b, parkings[0]);
			string mortgage = Regex.Match(b.Html, "nProcessID=(\\d+)\\|\\|nParkingID=" + parkings[0] + "\\|\\|nSystemOperateID=9").Groups[1].Value;
			string page = "CALDETEC/Web/Sales/Parking/ParkingSalesMortgage.aspx?nContractID=" + contract + "&nParkingID=" + parkings[0] + "&nProcessID=" + mortgage;
			b.Get(page);
			// The deal date is sent empty and only the take date is filled.
			b.Post(new Dictionary<string, string> { { "TxtTakeDate", "2024-05-06" }, { "TxtDealDate", "" } }, "ImgBtnAdd");
			// the mortgage is taken on the take date: the page opens it again with that date
			b.Get(page);
			// The date is compared after parsing, so the test does not depend on the format the
			// page uses to show it.
			Assert.Equal(new System.DateTime(2024, 5, 6), System.DateTime.Parse(b.Field("TxtTakeDate")));
		}

		[Fact]
		public void A_parking_subscription_is_cancelled()
		{
			site.SaleSetUp();
			Browser b = site.Login();
			string buyer = "撤销车位" + site.Run;
			site.AddCustomer(b, buyer, "119" + site.Run);
			string contract;
			string[] parkings = ParkingSale(b, "X", buyer, out contract);
			// Event 12 is the cancellation.
			ParkingEvent(b, parkings[0], "12");
			// the page shows the parking's own status
			Assert.Contains("<span id=\"lblStatue\">认购</span>", b.Html);
			// ImgBtnOk confirms the cancellation.
			b.Post(new Dictionary<string, string>(), "ImgBtnOk");
			ParkingFlow(b, parkings[0]);
			Assert.Equal("可售", Status(b));
			// Once cancelled, the flow page names no buyer.
			Assert.DoesNotContain(buyer, b.Html);
			b.Get("CALDETEC/Web/Sales/Parking/ParkingEventHistory.aspx?nParkingID=" + parkings[0]);
			// The event history records the cancellation as 特殊撤销.
			Assert.Contains("特殊撤销", b.Html);
		}

		[Fact]
		public void A_house_subscription_is_cancelled()
		{
			site.SaleSetUp();
			string house = site.Houses()[10];
			Browser b = site.Login();
			string buyer = "撤销人" + site.Run;
			site.AddCustomer(b, buyer, "118" + site.Run);
			string contract = site.Subscribe(b, house, buyer);
			Flow(b, house);
			b.Post(new Dictionary<string, string> { { "ddlEspecialEvents", "12" } }, "lnkEventSubmit");
			// As with the rename, the handed-on URL separates parameters with "$$", so the page is
			// opened next with "&".
			Assert.Contains("SalesSpecial/HouseCancel.aspx?nHouseID=" + house + "$$nContractID=" + contract, b.Url);
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseCancel.aspx?nHouseID=" + house + "&nContractID=" + contract);
			b.Post(new Dictionary<string, string>(), "ImgBtnOk");
			Flow(b, house);
			Assert.Equal("可售", Status(b));
			Assert.Contains("BigSubscribe.aspx?nHouseID=" + house + "||", b.Html);
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseEventHistory.aspx?nHouseID=" + house);
			// Column 3 of the event history holds exactly 特殊撤销 for the cancellation.
			Assert.Contains(b.Grid("dgdHouseEvent"), r => r.Length > 3 && r[3] == "特殊撤销");
		}

		/// <summary>Opens the adjustment of a subscribed house's steps from its sale flow (event 13, 进程调整).</summary>
		static void Adjustment(Browser b, string house, string contract)
		{
			Flow(b, house);
			b.Post(new Dictionary<string, string> { { "ddlEspecialEvents", "13" } }, "lnkEventSubmit");
			// Event 13 hands on the adjustment page for this house and contract.
			Assert.Contains("SalesSpecial/HouseProcessAdjuest.aspx?nHouseID=" + house + "$$nContractID=" + contract, b.Url);
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseProcessAdjuest.aspx?nHouseID=" + house + "&nContractID=" + contract);
		}

		/// <summary>Selects the step of the given name in the adjustment's list.</summary>
		static void SelectStep(Browser b, string step)
		{
			// FindIndex counts the grid's header as row 0.
			int row = b.Grid("dgdSaleTempProcess").FindIndex(r => r.Length > 1 && r[1] == step);
			// Only data rows carry a select link, so grid row n matches the (n-1)th link: row 1
			// uses match 0.
			b.Post(new Dictionary<string, string>(), null, Regex.Matches(b.Html, "dgdSaleTempProcess\\$ctl\\d+\\$ctl00")[row - 1].Value);
		}

		[Fact]
		public void A_subscribed_house_s_contract_step_is_put_off()
		{
			site.SaleSetUp();
			string house = site.Houses()[11];
			Browser b = site.Login();
			string buyer = "进程客户" + site.Run;
			site.AddCustomer(b, buyer, "117" + site.Run);
			string contract = site.Subscribe(b, house, buyer);
			Adjustment(b, house, contract);
			SelectStep(b, "签约");
			b.Post(new Dictionary<string, string>(), "ibtEditProcess");
			// The new deadline is saved in the step editor first; ibtSaleProcess then commits the
			// adjusted steps to the contract.
			b.Post(new Dictionary<string, string> { { "UCSaleTempProcessDetail1$txtFinishTimeLimit", "2030-03-01" } }, "UCSaleTempProcessDetail1$ibtSave");
			b.Post(new Dictionary<string, string>(), "ibtSaleProcess");
			Flow(b, house);
			Assert.Equal("认购", Status(b));
			// The flow page shows the deadline as month/day/year, with or without leading zeros,
			// so 03/01/2030 and 3/1/2030 both match.
			Assert.Matches(">签约</a></td><td><span>0?3/0?1/2030</span>", b.Html);
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseEventHistory.aspx?nHouseID=" + house);
			// The adjustment is logged with a description ending in 调整购房进程.
			Assert.Contains(b.Grid("dgdHouseEvent"), r => r.Length > 3 && r[3].EndsWith("调整购房进程"));
		}

		[Fact]
		public void The_adjustment_keeps_finished_steps_and_puts_in_force_only_steps_that_make_up_the_price()
		{
			site.SaleSetUp();
			string house = site.Houses()[12];
			Browser b = site.Login();
			string buyer = "规则客户" + site.Run;
			site.AddCustomer(b, buyer, "116" + site.Run);
			string contract = site.Subscribe(b, house, buyer);
			Adjustment(b, house, contract);
			SelectStep(b, "认购");
			b.Post(new Dictionary<string, string>(), "ibtEditProcess");
			// The subscription step is already finished, so editing it is refused with this
			// message.
			Assert.Contains("此进程已完成，不可更改", b.Html);
			SelectStep(b, "房款");
			// Removing the only price step leaves no step carrying the price.
			b.Post(new Dictionary<string, string>(), "ibtDeleteProcess");
			Assert.DoesNotContain(b.Grid("dgdSaleTempProcess"), r => r.Length > 1 && r[1] == "房款");
			b.Post(new Dictionary<string, string>(), "ibtSaleProcess");
			// Committing then fails with 房款分配不正确.
			Assert.Contains("房款分配不正确", b.Html);
			// the contract's steps are unchanged: opened again, the adjustment copies its price step again
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseProcessAdjuest.aspx?nHouseID=" + house + "&nContractID=" + contract);
			// Reopening the page shows 房款 again, so the failed commit left the contract's steps
			// unchanged.
			Assert.Contains(b.Grid("dgdSaleTempProcess"), r => r.Length > 1 && r[1] == "房款");
			// Cancelling leaves the adjustment without changes.
			b.Post(new Dictionary<string, string>(), "ibtCancel");
		}

		[Fact]
		public void An_agreed_area_is_kept_when_the_payment_method_changes()
		{
			site.SaleSetUp();
			string house = site.Houses()[13];
			string template = site.PaymentTemplate("协议付款" + site.Run, "1");
			Browser b = site.Login();
			b.Get("CALDETEC/Web/Sales/FlowControl/BigSubscribe.aspx?nHouseID=" + house + "&nProductType=1");
			// Area type 3 is chosen with a postback, which lets the page accept an agreed area.
			b.Post(new Dictionary<string, string> { { "ddlSaleAreaType", "3" } }, null, "ddlSaleAreaType");
			// The area and the new payment method go in the same postback, so changing the method
			// must keep 90 rather than reloading another area.
			b.Post(new Dictionary<string, string> { { "txtSaleArea", "90" }, { "ddlPaymentMethod", template } }, null, "ddlPaymentMethod");
			Assert.Equal(200, b.Status);
			Assert.Equal("90", b.Field("txtSaleArea"));
		}

		[Fact]
		public void The_contract_screen_lists_each_buyer_once()
		{
			site.SaleSetUp();
			string building;
			// One house in a new building; its price is set through site.HousePrice before it is
			// subscribed.
			string house = site.Building("合同楼" + site.Run, 1, 1, out building)[0];
			Browser b = site.Login();
			site.HousePrice(b, house, building);
			string buyer = "合同客户" + site.Run;
			site.AddCustomer(b, buyer, "115" + site.Run);
			string contract = site.Subscribe(b, house, buyer);
			Flow(b, house);
			// The process ID comes from the first ProcessOperate link for the contract on the flow
			// page.
			string process = Regex.Match(b.Html, "ProcessOperate.aspx\\?nContractID=" + contract + "\\|\\|nProcessID=(\\d+)").Groups[1].Value;
			b.Get("CALDETEC/Web/Sales/FlowControl/Contractscribe.aspx?nHouseID=" + house + "&nContractID=" + contract + "&nProcessID=" + process);
			b.Post(new Dictionary<string, string>(), null, b.Shown("选择客户"));
			// Assert.Single fails if the buyer is listed more than once among the contract's
			// buyers.
			Assert.Single(b.Grid("dgdH2C"), r => r.Length > 1 && r[1] == buyer);

			// the contract's first step opened for editing and saved with a deadline that is no date: it is not saved,
			// the user is told and keeps what he typed
			b.Post(new Dictionary<string, string>(), "Imagebutton9");
			// Opens the step list and selects its first step.
			b.Post(new Dictionary<string, string>(), null, Regex.Match(b.Html, "dgdSaleTempProcess\\$ctl\\d+\\$ctl00").Value);
			b.Post(new Dictionary<string, string>(), "ibtEditProcess");
			// Month 13 makes the deadline an invalid date, so the save must fail.
			b.Post(new Dictionary<string, string> { { "UCProcessDetail1$txtFinishTimeLimit", "2030-13-45" } }, "UCProcessDetail1$ibtSave");
			Assert.Contains("alert('保存进程失败", b.Html);
			// The invalid text stays in the field instead of being reset.
			Assert.Equal("2030-13-45", b.Field("UCProcessDetail1$txtFinishTimeLimit"));

			// saved with a date, the step closes and the contract screen stays
			b.Post(new Dictionary<string, string> { { "UCProcessDetail1$txtFinishTimeLimit", "2030-12-31" } }, "UCProcessDetail1$ibtSave");
			Assert.DoesNotContain("alert('保存进程失败", b.Html);
			// With the editor closed its deadline field is gone, while txtContractID shows the
			// contract screen is still there.
			Assert.Null(b.Field("UCProcessDetail1$txtFinishTimeLimit"));
			Assert.NotNull(b.Field("txtContractID"));

			// a step added with the operation chosen for it shows that operation when opened again
			b.Post(new Dictionary<string, string>(), "ibtAddProcess");
			// Operation 67 is chosen for the new step, whose name carries the run so the step can
			// be found in the grid.
			b.Post(new Dictionary<string, string> { { "UCProcessDetail1$txtItemName", "办理" + site.Run }, { "UCProcessDetail1$ddlSystemOperateID", "67" } }, "UCProcessDetail1$ibtSave");
			int row = b.Grid("dgdSaleTempProcess").FindIndex(r => r.Length > 1 && r[1] == "办理" + site.Run);
			// The step's link is found one position before its grid row, as in SelectStep.
			b.Post(new Dictionary<string, string>(), null, Regex.Matches(b.Html, "dgdSaleTempProcess\\$ctl\\d+\\$ctl00")[row - 1].Value);
			b.Post(new Dictionary<string, string>(), "ibtEditProcess");
			Assert.Equal("67", b.Field("UCProcessDetail1$ddlSystemOperateID"));

			// an amount that is no number: the user is told and keeps what he typed
			b.Post(new Dictionary<string, string> { { "UCProcessDetail1$txtMoneyToPay", "一千" } }, "UCProcessDetail1$ibtSave");
			// The bad amount must not end the request with an error status.
			Assert.Equal(200, b.Status);
			Assert.Contains("alert('请输入正确的金额')", b.Html);
			Assert.Equal("一千", b.Field("UCProcessDetail1$txtMoneyToPay"));

			// a parking picked for the contract is still picked when the contract screen is opened again
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ParkingAutoCreate.aspx");
			// One parking, coded K + run + 1, gives the picker something to choose.
			b.Post(new Dictionary<string, string> { { "txtsPrefix", "K" + site.Run }, { "txtnStartCode", "1" }, { "txtnEndCode", "1" } }, "ibtSave");
			b.Get("CALDETEC/Web/ProjectSetting/HouseMaintenance/ParkingManage.aspx");
			b.Post(new Dictionary<string, string>(), "ibtGo");
			string parking = b.Grid("dgdParking").Find(r => r.Length > 2 && r[2] == "K" + site.Run + "1")[0];
			// Opening the picker with nNewParkingID picks that parking, which the picker's grid
			// then lists.
			b.Get("CALDETEC/Web/Sales/FlowControl/SelectHouseParkingMain.aspx?nNewParkingID=" + parking);
			Assert.Contains(b.Grid("dgdParking"), r => r.Length > 0 && r[0] == parking);
			b.Get("CALDETEC/Web/Sales/FlowControl/Contractscribe.aspx?nHouseID=" + house + "&nContractID=" + contract + "&nProcessID=" + process);
			// The picker is opened again without a parking ID after the contract screen reloads;
			// it must still list the parking, with its code in column 1.
			b.Get("CALDETEC/Web/Sales/FlowControl/SelectHouseParkingMain.aspx");
			Assert.Contains(b.Grid("dgdParking"), r => r.Length > 1 && r[0] == parking && r[1] == "K" + site.Run + "1");
		}

		[Fact]
		public void The_batch_area_margin_of_a_ticked_house_is_reckoned_on_its_own_contract()
		{
			site.SaleSetUp();
			string template = site.PaymentTemplate("补差付款" + site.Run, "1");
			site.TemplateItem("认购", "3", "3", "0", "0", template);
			site.TemplateItem("面积补差", "12", "4", "0", "0", template);
			site.TemplateItem("房款", "66", "4", "110", "100", template);
			string building;
			List<string> houses = site.Building("补差楼" + site.Run, 1, 2, out building);
			Browser b = site.Login();
			site.HousePrice(b, houses[0], building);
			// the second house: 120 m2 at 9000
			b.Post(new Dictionary<string, string>(), null, "dgdHouse$ctl" + b.Grid("dgdHouse").FindIndex(r => r.Length > 0 && r[0] == houses[1]).ToString("00") + "$ctl00");
			// This relies on the page site.HousePrice left showing dgdHouse: the second house's
			// row has just been selected, and here its detail switches to edit.
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtUpdate");
			// The total 1080000 is 120 m2 x 9000.
			b.Post(new Dictionary<string, string> { { "myUCHouseDetail$txtdlBuildArea", "120" }, { "myUCHouseDetail$txtdlUnitPrice", "9000" },
				{ "myUCHouseDetail$txtdlTotalPrices", "1080000" } }, "myUCButtonList$ibtSave");
			string buyer = "补差" + site.Run;
			site.AddCustomer(b, buyer + "甲", "115" + site.Run);
			site.AddCustomer(b, buyer + "乙", "114" + site.Run);
			// Each house gets its own buyer and contract under the same template, which holds the
			// area margin step 面积补差 (operation 12).
			site.Subscribe(b, houses[0], buyer + "甲", template);
			site.Subscribe(b, houses[1], buyer + "乙", template);

			// the first house selected, both ticked, measured at 102 m2: the second's margin is (102 - 120) x 9000
			b.Get("CALDETEC/Web/Sales/BatchTransaction/AreaMargins.aspx");
			// Both buyers' names start with the same text, so one search lists both houses.
			b.Post(new Dictionary<string, string> { { "txtsCustomerName", buyer } }, "ibtSearch");
			int first = b.Grid("dgdHouse").FindIndex(r => r.Length > 0 && r[0] == houses[0]), second = b.Grid("dgdHouse").FindIndex(r => r.Length > 0 && r[0] == houses[1]);
			// Of the first house's row controls matching ctl<digits>, the last is taken as its
			// select link; the "$" after the row number keeps the prefix to that row.
			b.Post(new Dictionary<string, string>(), null, Regex.Matches(b.Html, "dgdHouse\\$ctl\\d+\\$ctl\\d+").Cast<Match>().Last(m => m.Value.StartsWith("dgdHouse$ctl" + first.ToString("00") + "$")).Value);
			// One measured area of 102 m2 is posted with both rows ticked, so the margin is
			// reckoned for each ticked house.
			b.Post(new Dictionary<string, string> { { "txtActualArea", "102" }, { "dgdHouse$ctl" + first.ToString("00") + "$chkSelect", "on" }, { "dgdHouse$ctl" + second.ToString("00") + "$chkSelect", "on" } }, "ibtAdd");
			b.Post(new Dictionary<string, string> { { "txtsCustomerName", buyer }, { "rblFinishFlag", "1" } }, "ibtSearch");
			// The finished-flag listing may order rows differently, so the second house's row is
			// looked up again.
			second = b.Grid("dgdHouse").FindIndex(r => r.Length > 0 && r[0] == houses[1]);
			b.Post(new Dictionary<string, string>(), null, Regex.Matches(b.Html, "dgdHouse\\$ctl\\d+\\$ctl\\d+").Cast<Match>().Last(m => m.Value.StartsWith("dgdHouse$ctl" + second.ToString("00") + "$")).Value);
			// The second house's own contract gives (102 - 120) x 9000 = -162000, shown as
			// -162,000.00.
			Assert.Equal("-162,000.00", b.Field("txtMarginMoney"));
		}

		[Fact]
		public void A_new_priority_right_without_a_house_asks_for_the_house()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/Sales/FlowControl/PrecedencyControl.aspx");
			// Signing a new priority right with no house chosen must answer with an alert rather
			// than an error.
			b.Post(new Dictionary<string, string>(), "ibtVise");
			Assert.Equal(200, b.Status);
			Assert.Contains("alert('请选择房间！')", b.Html);
		}

		[Fact]
		public void A_new_priority_right_opens_for_a_project_without_payment_templates()
		{
			Browser b = site.Login();
			string project = site.Project(b, "无模板项目" + site.Run);
			// House 0 and nIsNew=1 open a new priority right for the project just made, which has
			// no payment templates.
			b.Get("CALDETEC/Web/Sales/FlowControl/PrecedencySales.aspx?nHouseID=0&nIsDirectHouse=0&nIsNew=1&nProjectID=" + project);
			Assert.Equal(200, b.Status);
		}

		[Fact]
		public void A_changed_house_s_new_contract_names_the_salesperson_chosen_for_it()
		{
			site.SaleSetUp();
			string building;
			List<string> houses = site.Building("换房楼" + site.Run, 1, 2, out building);
			Browser b = site.Login();
			site.HousePrice(b, houses[0], building);
			site.HousePrice(b, houses[1], building);
			string buyer = "换房客户" + site.Run;
			site.AddCustomer(b, buyer, "113" + site.Run);
			site.Subscribe(b, houses[0], buyer);

			// the run's salesperson is chosen on the new contract: the contract in force on the new house names him
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseChange.aspx?nNewHouseID=" + houses[1] + "&nHouseID=" + houses[0]);
			// site.SalesmanID is chosen in ddlUserName for the new contract.
			b.Post(new Dictionary<string, string> { { "txtReason", "换房" }, { "ddlUserName", site.SalesmanID } }, "ibtNextNewContract");
			b.Post(new Dictionary<string, string>(), "ibtFinish");
			Flow(b, houses[1]);
			// The contract in force on the new house is read from its flow page and opened on the
			// give-back page only to read its salesperson.
			string contract = b.Field("txtContractID");
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseWithdraw.aspx?nHouseID=" + houses[1] + "&nContractID=" + contract);
			// The salesperson label must read 销售 followed by the run.
			Assert.Contains("<span id=\"lblSales\">销售" + site.Run + "</span>", b.Html);
		}

		[Fact]
		public void The_sale_flow_links_a_step_without_a_page_of_its_own_to_no_other_step_s_page()
		{
			site.SaleSetUp();
			string template = site.PaymentTemplate("过户付款" + site.Run, "1");
			site.TemplateItem("认购", "3", "3", "0", "0", template);
			site.TemplateItem("签约", "5", "4", "0", "0", template);
			// Operation 64 names the 过户 step; the test expects no link from it to the signing
			// page.
			site.TemplateItem("过户", "64", "4", "0", "0", template);
			site.TemplateItem("房款", "66", "4", "110", "100", template);
			string building;
			string house = site.Building("过户楼" + site.Run, 1, 1, out building)[0];
			Browser b = site.Login();
			site.HousePrice(b, house, building);
			string buyer = "过户客户" + site.Run;
			site.AddCustomer(b, buyer, "112" + site.Run);
			string contract = site.Subscribe(b, house, buyer, template);

			b.Get("CALDETEC/Web/Sales/ProcessOperate.aspx?nContractID=" + contract + "&nHouseID=" + house);
			// The signing step 签约 does link to ContractSubScribe.aspx for this contract.
			Assert.Matches("<a[^>]*href=\"ContractSubScribe.aspx\\?nContractID=" + contract + "[^\"]*\"[^>]*>签约</a>", b.Html);
			Assert.DoesNotMatch("<a[^>]*href=\"ContractSubScribe.aspx[^\"]*\"[^>]*>过户</a>", b.Html);
		}

		[Fact]
		public void The_parking_picker_asks_for_a_place_for_sale_when_none_is_chosen()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/Sales/SelectparkingMain.aspx");
			// The button shown as 选择 is posted with no parking chosen.
			b.Post(new Dictionary<string, string>(), b.Shown("选择"));
			Assert.Equal(200, b.Status);
			// The picker answers with an alert asking for a parking for sale.
			Assert.Contains("alert('请选择可售车位！')", b.Html);
		}

		[Fact]
		public void A_recorded_discount_change_shows_the_payment_method_of_its_new_contract()
		{
			site.SaleSetUp();
			string template = site.PaymentTemplate("折扣付款" + site.Run, "1");
			site.TemplateItem("认购", "3", "3", "0", "0", template);
			site.TemplateItem("房款", "66", "4", "110", "100", template);
			string building;
			string house = site.Building("折扣楼" + site.Run, 1, 1, out building)[0];
			Browser b = site.Login();
			site.HousePrice(b, house, building);
			string buyer = "折扣客户" + site.Run;
			site.AddCustomer(b, buyer, "111" + site.Run);
			string contract = site.Subscribe(b, house, buyer, template);
			// the new contract goes on the set-up's template at 90%
			b.Get("CALDETEC/Web/Sales/SalesSpecial/ChangeDiscount.aspx?nHouseID=" + house + "&nContractID=" + contract);
			// The set-up's template is chosen with a postback, so the new contract uses it.
			b.Post(new Dictionary<string, string> { { "ddlPaymentMethod", site.TemplateID } }, null, "ddlPaymentMethod");
			// a preferential price of 10000 changed to 20000 takes 20000 off the total, not 30000
			decimal total = decimal.Parse(b.Field("txtSaleTotalPrices"));
			// Posting without a button only recalculates the total with ckbCacl ticked.
			b.Post(new Dictionary<string, string> { { "ckbCacl", "on" }, { "txtPreferentialPrice", "10000" } });
			b.Post(new Dictionary<string, string> { { "ckbCacl", "on" }, { "txtPreferentialPrice", "20000" } });
			// The second preferential price replaces the first: a total T becomes T - 20000, not T
			// - 30000.
			Assert.Equal(total - 20000, decimal.Parse(b.Field("txtSaleTotalPrices")));
			b.Post(new Dictionary<string, string> { { "ckbCacl", "on" }, { "txtDiscount", "90" }, { "txtReason", "老客户" } }, "ibtNextNewContract");
			b.Post(new Dictionary<string, string>(), "ibtFinish");

			// the change opened again from the house's events: its new contract's template is the one chosen, under its own name
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseEventHistory.aspx?nHouseID=" + house);
			// The discount change is the history row of type 7; its column 2 holds the event ID
			// used to reopen the change.
			string change = b.Grid("dgdHouseEvent").Find(r => r.Length > 2 && r[0] == "7")[2];
			b.Get("CALDETEC/Web/Sales/SalesSpecial/ChangeDiscount.aspx?nHouseID=" + house + "&nHouseEventID=" + change);
			Assert.Equal(site.TemplateID, b.Field("ddlPaymentMethod"));
			// The list shows the chosen template selected under its own name, 一次性付款 followed by
			// the run.
			Assert.Contains("<option selected=\"selected\" value=\"" + site.TemplateID + "\">一次性付款" + site.Run + "</option>", b.Html);
		}

		[Fact]
		public void A_take_period_of_eighteen_months_is_reckoned_month_by_month()
		{
			Browser b = site.Login();
			// the mortgage as the subscription hands it on, with its cents
			b.Get("CALDETEC/Web/Sales/FlowControl/MonthTakeMoney.aspx?Amount=180000.00&TakePeriod=18&Rate=0");
			b.Post(new Dictionary<string, string> { { "txtLow", "1" } }, "btnRun");
			// With rate 0, 180000 over 18 months gives 10000 for each month; Skip(1) drops the
			// header row, and column 1 holds the monthly amount.
			Assert.Equal(Enumerable.Repeat("10000", 18), b.Grid("dgdDetail").Skip(1).Select(r => r[1]));
		}

		[Fact]
		public void The_house_events_page_frames_the_house_s_event_list()
		{
			site.SaleSetUp();
			string house = site.Houses()[0];
			Browser b = site.Login();
			b.Get("CALDETEC/Web/Sales/SalesSpecial/HouseEventMain.aspx?nHouseID=" + house);
			// The events page embeds HouseEventHistory.aspx for the same house in a frame.
			Assert.Contains("src=\"../SalesSpecial/HouseEventHistory.aspx?nHouseID=" + house + "\"", b.Html);
		}
	}
}
