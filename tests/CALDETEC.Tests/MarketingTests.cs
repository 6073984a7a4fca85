/*
 * Drives the marketing, message and print-template pages through a logged-in Browser. Each test
 * posts form fields and buttons the way the pages' own postbacks would, then reads the
 * server-rendered grids back to check what was saved. Names carry site.Run so the assertions can
 * pick out the rows a test adds. Codes and IDs that the pages assign are read from grid cells,
 * option values or postback targets (Code, Option, InRow) and fed into later posts. Posts come in
 * two shapes: a button name as the second argument, or null plus a control name as the third,
 * which is how grid-row commands and auto-postback lists are triggered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>MarketingManage (activities, questionnaires), MessageManage and PrintTemplate from the login.</summary>
	[Collection("site")]
	public class MarketingTests
	{
		/// <summary>
		/// The fixture of the "site" collection, which every test uses for its login, its run
		/// suffix and its shared houses, projects and templates.
		/// </summary>
		readonly CaldetecSite site;
		public MarketingTests(CaldetecSite site) { this.site = site; }

		/// <summary>
		/// Builds a new empty field set on each access, so no post can leave fields in a dictionary
		/// that a later post reuses.
		/// </summary>
		static Dictionary<string, string> None => new Dictionary<string, string>();

		/// <summary>Adds a code to a set of the marketing parameter page; returns its number.</summary>
		static string Code(Browser b, string set, string name)
		{
			// Choosing the set posts the list itself as the postback target, so the page reloads
			// on that set before Insert and Save add the new entry to it.
			b.Get("CALDETEC/Web/ParameterSetting/MarketingManageParameter.aspx");
			b.Post(new Dictionary<string, string> { { "ddlParameter", set } }, null, "ddlParameter");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtParameterName", name }, { "txtParameterValue", name } }, "myUCButtonList$ibtSave");
			// The saved entry is found in the grid by its name in column 2, and its number is
			// returned from column 0; First throws if the save did not list it.
			return b.Grid("dgdParameter").First(r => r.Length > 2 && r[2] == name)[0];
		}

		/// <summary>
		/// Returns the value of the option whose text is exactly the given text; the value may be
		/// negative. With no such option the failed match gives an empty string, which is then
		/// posted as the value.
		/// </summary>
		static string Option(Browser b, string text) => Regex.Match(b.Html, "<option[^>]*value=\"(-?\\d+)\">" + Regex.Escape(text) + "</option>").Groups[1].Value;

		[Fact]
		public void A_marketing_activity_of_a_type_is_added_and_listed()
		{
			Browser b = site.Login();
			// The activity type is a new code made for this run, so the added activity does not
			// depend on codes already on the site.
			string type = Code(b, "MarkingActivityTypeID", "开盘" + site.Run);
			string topic = "开盘活动" + site.Run;
			b.Get("CALDETEC/Web/MarketingManage/MarketingActivity.aspx");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "myUCMarkrtingActivity$ddlMarkingActivityTypeID", type }, { "myUCMarkrtingActivity$txtsMarkingActivityTopic", topic },
				{ "myUCMarkrtingActivity$txtdtBeginDate", "2024-05-01" }, { "myUCMarkrtingActivity$txtdtEndDate", "2024-05-03" }, { "myUCMarkrtingActivity$txtdlBudgetCost", "10000" },
				{ "myUCMarkrtingActivity$txtdlActivityCost", "9000" }, { "myUCMarkrtingActivity$txtnEffectDays", "3" } }, "myUCButtonList$ibtSave");
			// Column 1 of the activity grid holds the topic.
			Assert.Contains(b.Grid("dgdMarketingActivity"), r => r.Length > 2 && r[1] == topic);
		}

		[Fact]
		public void A_question_with_its_options_goes_into_a_questionnaire_of_its_kind()
		{
			Browser b = site.Login();
			// A fresh AnswerType code gives the question a kind with no other questions in it.
			string kind = Code(b, "AnswerType", "购房" + site.Run);
			string question = "购房用途" + site.Run;
			b.Get("CALDETEC/Web/MarketingManage/QuestionnaireManage.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBusinessType", kind }, { "ddlQuestionType", "1" } }, "ibtSearch");
			b.Post(None, "ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtQuextionText", question }, { "txtOrderNo", "1" } }, "ibtSave");
			Assert.Contains(b.Grid("dgdQuestions"), r => r.Length > 1 && r[1] == question);
			// Each option is added by posting lbtInsert as the postback target with its text, and
			// the two options must come back in the order they were inserted.
			b.Post(new Dictionary<string, string> { { "txtsOptionText", "自住" } }, null, "lbtInsert");
			b.Post(new Dictionary<string, string> { { "txtsOptionText", "投资" } }, null, "lbtInsert");
			Assert.Equal(new[] { "自住", "投资" }, b.Grid("dgdAnswerOption").Skip(1).Select(r => r[1]));

			// a questionnaire of the kind takes the question from the kind's single-choice questions
			string sheet = "购房问卷" + site.Run;
			b.Get("CALDETEC/Web/MarketingManage/QuestionnaireCreate.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBusinessType", kind } }, "ibtSearch");
			b.Post(None, "ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtSheetSubject", sheet }, { "txtDescription", "来访客户" } }, "ibtSave");
			// Selects the new sheet's row by posting the target that Row returns for it, which
			// enables lbtInsert for adding questions to the sheet.
			b.Post(None, null, FinancialOperateTests.Row(b, "dgdQuestionSheet", 1, sheet));
			b.Post(None, null, "lbtInsert");
			b.Post(new Dictionary<string, string> { { "ddlQuestionKind", kind }, { "ddlQuestionType", "1" } }, "ibtSearchQuestion");
			// The first checkbox of the search result is ticked. The search is for the new kind
			// and single-choice questions, so the one question added above is the row this picks.
			string row = Regex.Match(b.Html, "name=\"(dgdQuestionSelect\\$ctl\\d+\\$chkData)\"").Groups[1].Value;
			Assert.Contains(b.Grid("dgdQuestionSelect"), r => r.Length > 2 && r[2] == question);
			b.Post(new Dictionary<string, string> { { row, "on" } }, "ibtQuerySubmit");
			Assert.Contains(b.Grid("dgdQuestion"), r => r.Any(c => c == question));
		}

		[Fact]
		public void A_question_modified_after_an_insert_is_changed_not_added_again()
		{
			Browser b = site.Login();
			string kind = Code(b, "AnswerType", "改题" + site.Run);
			b.Get("CALDETEC/Web/MarketingManage/QuestionnaireManage.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBusinessType", kind }, { "ddlQuestionType", "1" } }, "ibtSearch");
			b.Post(None, "ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtQuextionText", "户型" + site.Run }, { "txtOrderNo", "1" } }, "ibtSave");
			b.Post(None, null, FinancialOperateTests.Row(b, "dgdQuestions", 1, "户型" + site.Run));
			b.Post(None, "ibtModify");
			// Saving after Modify carries the new text, together with an option text, for the
			// selected question.
			b.Post(new Dictionary<string, string> { { "txtQuextionText", "面积" + site.Run }, { "txtsOptionText", "大" } }, "ibtSave");
			b.Post(None, "ibtSearch");
			// Exactly one data row is left after the heading, and it has the new text, so Modify
			// changed the existing question instead of inserting a second one.
			Assert.Equal(new[] { "面积" + site.Run }, b.Grid("dgdQuestions").Skip(1).Select(r => r[1]));
		}

		[Fact]
		public void The_previous_button_of_a_price_plan_goes_to_its_preview()
		{
			Browser b = site.Login();
			// Houses() supplies the building whose ID, site.BuildingID, is given to the plan page.
			site.Houses();
			b.Get("CALDETEC/Web/MarketingManage/HousePricePlan.aspx?nBuildingID=" + site.BuildingID + "&nTempNo=1");
			b.Post(None, "ibtPrevious");
			Assert.Equal(200, b.Status);
			Assert.Contains("HousePricePreview.aspx?nTempNo=1", b.Url);
			// the preview's 下一步 comes back to the plan page, which then names no building
			b.Post(None, "ibtNext");
			Assert.Equal(200, b.Status);
			Assert.Contains("HousePricePlan.aspx?nTempNo=1", b.Url);
			// without a building it counts the project's rooms: a project with none has 0
			b.Get("CALDETEC/Web/MarketingManage/HousePricePlan.aspx?nTempNo=1&nProjectID=" + site.Project(b, "无房项目" + site.Run));
			Assert.Contains("总房间数:0套", b.Html);
		}

		[Fact]
		public void A_message_written_to_a_chosen_customer_waits_to_be_sent()
		{
			Browser b = site.Login();
			string name = "短信客户" + site.Run;
			site.AddCustomer(b, name, "133" + site.Run);
			// the customers chosen for messages, then the message to them
			b.Get("CALDETEC/Web/MessageManage/SendMessageS2C.aspx?spagecode=SendMessageMain");
			// Cuts out the dgdO2C table, then finds the row that holds the customer's name as a
			// whole cell and ticks that row's chkData1 box before confirming the choice.
			string table = Regex.Match(b.Html, "<table[^>]*id=\"dgdO2C\".*?</table>", RegexOptions.Singleline).Value;
			string tr = Regex.Matches(table, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(">" + name + "<")).Value;
			b.Post(new Dictionary<string, string> { { Regex.Match(tr, "name=\"(dgdO2C\\$ctl\\d+\\$chkData1)\"").Groups[1].Value, "on" } }, "ibtComfirmCustSel");
			b.Get("CALDETEC/Web/MessageManage/SendMessage.aspx");
			Assert.Contains(b.Grid("dgdCustomerInfo"), r => r.Length > 1 && r[1] == name);
			string content = "开盘通知" + site.Run;
			b.Post(new Dictionary<string, string> { { "txtNoteContent", content } }, "ImgBtnAdd");
			b.Get("CALDETEC/Web/MessageManage/WaitMessage.aspx");
			// Column 1 holds the customer and column 4 the message text of the waiting message.
			Assert.Contains(b.Grid("dgdNoteMessage"), r => r.Length > 4 && r[1] == name && r[4] == content);
		}

		[Fact]
		public void A_print_document_of_the_contracts_gets_its_first_page()
		{
			Browser b = site.Login();
			string document = "认购书" + site.Run;
			b.Get("CALDETEC/Web/PrintTemplate/DocumentList.aspx");
			b.Post(None, "UCDocList$ibtInsert");
			// The data source is chosen by the text of its option, because its value is assigned
			// by the site.
			b.Post(new Dictionary<string, string> { { "txtDocName", document }, { "ddlDataSource", Option(b, "合同") }, { "ddlPrintType", "1" } }, "UCDocList$ibtSave");
			// Column 3 of the document's row holds the document type number that the setting
			// page's URL must carry.
			string[] row = b.Grid("dgDocumentType").First(r => r.Length > 5 && r[0] == document);
			// the row's setting command opens the document's page setting (DocumentSet for a printed document)
			string set = FinancialOperateTests.Row(b, "dgDocumentType", 0, document).Replace("$ctl00", "$ctl01");
			b.Post(None, null, set);
			// The setting command answers with a window.open script instead of a redirect, so the
			// page URL is taken from that script and opened directly.
			Match open = Regex.Match(b.Html, "window.open \\('(DocumentSet\\.aspx\\?nDocumentType=" + row[3] + "[^']*)'");
			Assert.True(open.Success);
			b.Get("CALDETEC/Web/PrintTemplate/" + open.Groups[1].Value);
			b.Post(None, "ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtPageNum", "1" }, { "txtTopMargin", "10" }, { "txtLeftMargin", "10" } }, "ibtSave");
			// The saved page is listed as page 1, with its top margin of 10 in column 3.
			Assert.Contains(b.Grid("dgPage"), r => r.Length > 5 && r[1] == "1" && r[3] == "10");
		}

		/// <summary>The name of the control <paramref name="id"/> (or the first postback target when id is null) in the row
		/// of the grid (table id) whose cells hold <paramref name="cell"/>.</summary>
		static string InRow(Browser b, string table, string cell, string id = null)
		{
			// The non-greedy pattern ends the grid at the first </table> after its opening tag.
			string grid = Regex.Match(b.Html, "<table[^>]*id=\"" + table + "\".*?</table>", RegexOptions.Singleline).Value;
			// A row matches only if one of its cells holds exactly the given text (>text<); First
			// throws when no row does.
			string tr = Regex.Matches(grid, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(">" + cell + "<")).Value;
			// Quotes inside __doPostBack calls are HTML-encoded as &#39;, so the target is read
			// between those entities. With an id given, the control whose name ends in $id is
			// returned instead.
			return id == null ? Regex.Match(tr, "__doPostBack\\(&#39;([^&]*)&#39;").Groups[1].Value : Regex.Match(tr, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
		}

		[Fact]
		public void A_price_plan_tried_on_a_building_and_applied_prices_its_houses_and_a_house_price_is_adjusted()
		{
			Browser b = site.Login();
			string building;
			// Builds a building of two floors for this run and returns its houses in order. Each
			// house then gets a price through the site.
			List<string> houses = site.Building("价" + site.Run, 2, 1, out building);
			foreach (string house in houses)
				site.HousePrice(b, house, building);
			// the building picked in the pricing page's tree opens its factors; the second floor is 5% dearer
			b.Get("CALDETEC/Web/MarketingManage/PriceManage.aspx");
			b.Get("CALDETEC/Web/MarketingManage/PriceManangeMain.aspx?nBuildingID=" + building);
			// Posts the first command of the floor-2 row of the factor grid, which opens that
			// row's factor box (its ctl00 control).
			b.Post(None, null, InRow(b, "dgd1", "2"));
			string floor = InRow(b, "dgd1", "2", "ctl00");
			// Types 5 into the floor's box and posts the row's next control to save it. The grid
			// must then show 5 beside floor 2.
			b.Post(new Dictionary<string, string> { { floor, "5" } }, null, floor.Replace("$ctl00", "$ctl01"));
			Assert.Contains(b.Grid("dgd1"), r => r.Length > 1 && r[0] == "2" && r[1] == "5");
			b.Post(new Dictionary<string, string> { { "txtdlBasePrice", "8000" } }, "ibtPricecalculation");
			// The trial plan's number is read from the PriceCalculation link that the page writes,
			// with its parameters joined by "||". An empty match means no trial plan was made.
			string plan = Regex.Match(b.Html, "PriceCalculation\\.aspx\\?nBuildingID=" + building + "\\|\\|nFixPricePlanID=(\\d+)").Groups[1].Value;
			Assert.NotEqual("", plan);
			// the trial is saved under a name and applied; it is among the building's plans
			b.Get("CALDETEC/Web/MarketingManage/PriceCalculation.aspx?nBuildingID=" + building + "&nFixPricePlanID=" + plan);
			// the plan's sale income is its trial's (100 m2 at 8000 and at 8400), the building's is at the houses' prices
			Assert.Equal("164.00", Regex.Match(b.Html, "id=\"lblCurrentotalSaleIncom\">([^<]*)<").Groups[1].Value);
			Assert.Equal("160.00", Regex.Match(b.Html, "id=\"lblTotoalSaleIncome\">([^<]*)<").Groups[1].Value);
			b.Post(None, "myUCPriceManageLeft$ibtSave");
			b.Post(new Dictionary<string, string> { { "myUCPriceManageLeft$txtsFixPriceName", "方案" + site.Run } }, "myUCPriceManageLeft$ibtSubmit");
			b.Post(None, "myUCPriceManageLeft$ibtApply");
			Assert.Contains("应用当前方案保存成功", b.Html);
			b.Post(None, "myUCPriceManageLeft$ibtOther");
			// The applied plan is matched in the building's plan list by its number, building,
			// name and column 4.
			Assert.Contains(b.Grid("myUCPriceManageLeft_dgdHousePricePlan"), r => r.Length > 4 && r[0] == plan && r[1] == building && r[2] == "方案" + site.Run && r[4] == "2");

			b.Get("CALDETEC/Web/MarketingManage/PriceAdjust.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBuilding", building } }, "ibtQuery");
			List<string[]> prices = b.Grid("dgdHousePrice");
			Assert.Contains(prices, r => r.Length > 5 && r[0] == houses[0] && r[4] == "8000.0000");
			// The floor-2 house is at 8400 a square metre, and its total of 840000 gives its 100
			// m2.
			Assert.Contains(prices, r => r.Length > 5 && r[0] == houses[1] && r[4] == "8400.0000" && r[5] == "840000.0000");
			// the first floor's house, chosen among those for sale, 100 a m2 dearer
			b.Post(None, InRow(b, "dgdHousePrice", houses[0], "btnSel"));
			b.Post(new Dictionary<string, string> { { "txtPrice", "100" }, { "chkss1", "on" } }, "ibtConfirm");
			// 8000 + 100 = 8100 a square metre, and 8100 × 100 m2 = 810000 for the total.
			Assert.Contains(b.Grid("dgdHousePrice"), r => r.Length > 5 && r[0] == houses[0] && r[4] == "8100.0000" && r[5] == "810000.0000");
		}

		[Fact]
		public void A_payment_templates_general_discount_is_set()
		{
			Browser b = site.Login();
			string name = "九八折" + site.Run;
			// PaymentTemplate returns the new template's number, which column 0 of the discount
			// grid holds.
			string template = site.PaymentTemplate(name, "1");
			b.Get("CALDETEC/Web/MarketingManage/MarketingGeneralDiscount.aspx");
			b.Post(None, null, FinancialOperateTests.Row(b, "dgdGeneralDis", 0, template));
			Assert.Equal(name, b.Field("txtPayment"));
			b.Post(new Dictionary<string, string> { { "txtDiscount", "98" } }, "ibtConfirm");
			b.Get("CALDETEC/Web/MarketingManage/MarketingGeneralDiscount.aspx");
			// A typed 98 is stored as 0.9800, so the discount is entered in percent.
			Assert.Contains(b.Grid("dgdGeneralDis"), r => r.Length > 3 && r[0] == template && r[3] == "0.9800");
		}

		[Fact]
		public void An_identity_discount_is_added_changed_and_deleted()
		{
			Browser b = site.Login();
			// an identity type of the customer codes
			string identity = "军人" + site.Run, other = "教师" + site.Run;
			foreach (string code in new[] { identity, other })
			{
				b.Get("CALDETEC/Web/ParameterSetting/CustomerInfoParameter.aspx");
				// Posting the list as its own target switches the customer-code page to the
				// identity types before each one is added.
				b.Post(new Dictionary<string, string> { { "ddlCustomerInfo", "IdentityTypeID" } }, null, "ddlCustomerInfo");
				b.Post(None, "myUCButtonList$ibtInsert");
				b.Post(new Dictionary<string, string> { { "txtsParameterCaption", code }, { "txtsParameterValue", code } }, "myUCButtonList$ibtSave");
			}

			b.Get("CALDETEC/Web/MarketingManage/MarketingIdentityDiscount.aspx");
			b.Post(None, "MyUCButtonList$ibtInsert");
			// The identity is chosen by its option text, because its value is assigned when the
			// code is added.
			b.Post(new Dictionary<string, string> { { "ddlIdentity", Option(b, identity) }, { "txtDiscount", "95" } }, "MyUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdIdentityDis"), r => r.Length > 3 && r[2] == identity && r[3] == "0.9500");
			// a second one added, then 修改 and 保存 of the row the page shows: the new one keeps its own identity and discount
			b.Post(None, "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "ddlIdentity", Option(b, other) }, { "txtDiscount", "80" } }, "MyUCButtonList$ibtSave");
			// Update and Save are posted without choosing a row, so they act on the row the page
			// shows, which is the one just added. It must keep its own identity and 0.80.
			b.Post(None, "MyUCButtonList$ibtUpdate");
			b.Post(None, "MyUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdIdentityDis"), r => r.Length > 3 && r[2] == other && r[3] == "0.8000");
			// Selects the first identity's row by the identity shown in column 2, then changes its
			// discount to 90.
			b.Post(None, null, FinancialOperateTests.Row(b, "dgdIdentityDis", 2, identity));
			b.Post(None, "MyUCButtonList$ibtUpdate");
			b.Post(new Dictionary<string, string> { { "txtDiscount", "90" } }, "MyUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdIdentityDis"), r => r.Length > 3 && r[2] == identity && r[3] == "0.9000");
			b.Post(None, null, FinancialOperateTests.Row(b, "dgdIdentityDis", 2, identity));
			b.Post(None, "MyUCButtonList$ibtDelete");
			Assert.DoesNotContain(b.Grid("dgdIdentityDis"), r => r.Length > 2 && r[2] == identity);
			// a project's only one deleted, then 修改 and 保存: the page stays
			b.Get("CALDETEC/Web/MarketingManage/MarketingIdentityDiscount.aspx?nProjectID=" + site.Project(b, "折扣项目" + site.Run));
			b.Post(None, "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "ddlIdentity", Option(b, other) }, { "txtDiscount", "85" } }, "MyUCButtonList$ibtSave");
			b.Post(None, "MyUCButtonList$ibtDelete");
			// The grid keeps only its first row, the one other assertions skip as the heading, so
			// the project's only discount is gone.
			Assert.Single(b.Grid("dgdIdentityDis"));
			b.Post(None, "MyUCButtonList$ibtUpdate");
			b.Post(None, "MyUCButtonList$ibtSave");
			// Update and Save with no discount left must still answer with status 200.
			Assert.Equal(200, b.Status);
		}

		[Fact]
		public void A_sales_activity_discount_names_its_payment_template_and_a_building()
		{
			Browser b = site.Login();
			site.Houses();
			string template = "活动付款" + site.Run;
			site.PaymentTemplate(template, "1");
			string title = "开盘优惠" + site.Run;
			b.Get("CALDETEC/Web/MarketingManage/MarketingSalesActDiscount.aspx");
			b.Post(None, "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtTitle", title }, { "txtDiscount", "97" }, { "txtStartDate", "2024-05-01" }, { "txtEndDate", "2024-05-31" },
				{ "txtReson", "开盘" } }, "MyUCButtonList$ibtSave");
			// Column 0 of the new discount's row holds its activity number, used below to reopen
			// it.
			string discount = b.Grid("dgdSalesActDis").First(r => r.Length > 3 && r[2] == title && r[3] == "0.9700")[0];

			// its payment template, ticked on the list of the project's templates
			b.Post(None, null, FinancialOperateTests.Row(b, "dgdSalesActDis", 2, title));
			// Finds the checkbox of the template's item in the payment list by its label text.
			Match item = Regex.Match(b.Html, "name=\"(cklstPayment\\$\\d+)\"[^>]*><label[^>]*>" + template + "<");
			b.Post(new Dictionary<string, string> { { item.Groups[1].Value, "on" } }, "ibtSavePmtEntity");
			b.Get("CALDETEC/Web/MarketingManage/MarketingSalesActDiscount.aspx?nMarkingActivityID=" + discount);
			// Reopening the discount by its number shows the item checked, so the ticked template
			// was saved.
			Assert.Matches("name=\"" + Regex.Escape(item.Groups[1].Value) + "\" checked=\"checked\"", b.Html);

			// a building of the project, chosen on the room discount page, saved by its frame once
			b.Post(None, "ibtAddRoon");
			// The all-buildings choice is posted as its own target, so the list of the project's
			// buildings is shown before one is ticked.
			b.Post(new Dictionary<string, string> { { "rbAllBuilding", "rbAllBuilding" } }, null, "rbAllBuilding");
			string building = Regex.Match(b.Html, "name=\"(cklstProduct\\$\\d+)\" value=\"" + site.BuildingID + "\"").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { building, site.BuildingID } }, null, building);
			Browser frame = b.Frame();
			// The frame's src in the page is HTML-encoded, so it is decoded before a second
			// Browser loads it and saves the rooms once.
			frame.Get("CALDETEC/Web/MarketingManage/" + System.Net.WebUtility.HtmlDecode(Regex.Match(b.Html, "src='(MarketingSaveRoomEntity\\.aspx[^']*)'").Groups[1].Value));
			frame.Post(None, "ibtSaveRoomEntity");
			b.Get("CALDETEC/Web/MarketingManage/MarketingSalesActDiscount.aspx?nMarkingActivityID=" + discount);
			b.Post(None, "ibtRoom");
			// After the heading exactly one room row is listed, the building saved by the frame.
			Assert.Single(b.Grid("dgdRoom").Skip(1));
		}

		[Fact]
		public void A_competing_building_is_added_changed_and_deleted()
		{
			Browser b = site.Login();
			string name = "竞品" + site.Run, other = "竞品二期" + site.Run;
			b.Get("CALDETEC/Web/MarketingManage/CompetitorBuildingMain.aspx");
			b.Post(None, "ibtProjectBase");
			Browser frame = b.Frame();
			// The base page lives in an iframe, so its src is loaded in a Browser from b.Frame(),
			// and its Insert answers with a link to the new-entry page.
			frame.Get("CALDETEC/Web/MarketingManage/" + Regex.Match(b.Html, "src='(Competitor_ProjectBase\\.aspx[^']*)'").Groups[1].Value);
			frame.Post(None, "myUCButtonList$ibtInsert");
			// The main Browser follows that link, whose sSaveStatus=Insert makes the form add a
			// building.
			b.Get("CALDETEC/Web/MarketingManage/" + Regex.Match(frame.Html, "href='(Competitor_New\\.aspx[^']*sSaveStatus=Insert)'").Groups[1].Value);
			b.Post(new Dictionary<string, string> { { "txtObjectName", name }, { "txtTelephone", "555" + site.Run }, { "txtDeveloper", "开发商" } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdCE"), r => r.Length > 3 && r[1] == name && r[3] == "开发商");

			// the chosen one's base page offers its change, then its deletion
			b.Post(None, "ibtProjectBase");
			b.Post(None, null, FinancialOperateTests.Row(b, "dgdCE", 1, name));
			// The base page's address is kept so the same frame page can be reloaded for the
			// delete after the change.
			string page = Regex.Match(b.Html, "src='(Competitor_ProjectBase\\.aspx[^']*)'").Groups[1].Value;
			frame.Get("CALDETEC/Web/MarketingManage/" + page);
			Assert.Equal(name, frame.Field("txtObjectName"));
			frame.Post(None, "myUCButtonList$ibtUpdate");
			// Update on the base page yields a Competitor_New link with sSaveStatus=Update, so
			// saving there renames the chosen building.
			b.Get("CALDETEC/Web/MarketingManage/" + Regex.Match(frame.Html, "href='(Competitor_New\\.aspx[^']*sSaveStatus=Update)'").Groups[1].Value);
			b.Post(new Dictionary<string, string> { { "txtObjectName", other } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdCE"), r => r.Length > 1 && r[1] == other);
			frame.Get("CALDETEC/Web/MarketingManage/" + page);
			frame.Post(None, "myUCButtonList$ibtDelete");
			// After the delete the frame's page sends the user back to the main page.
			Assert.Contains("CompetitorBuildingMain.aspx", frame.Html);
			b.Get("CALDETEC/Web/MarketingManage/CompetitorBuildingMain.aspx");
			Assert.DoesNotContain(b.Grid("dgdCE"), r => r.Length > 1 && r[1] == other);
		}
	}
}
