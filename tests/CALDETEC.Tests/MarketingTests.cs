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
		readonly CaldetecSite site;
		public MarketingTests(CaldetecSite site) { this.site = site; }

		static Dictionary<string, string> None => new Dictionary<string, string>();

		/// <summary>Adds a code to a set of the marketing parameter page; returns its number.</summary>
		static string Code(Browser b, string set, string name)
		{
			b.Get("CALDETEC/Web/ParameterSetting/MarketingManageParameter.aspx");
			b.Post(new Dictionary<string, string> { { "ddlParameter", set } }, null, "ddlParameter");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtParameterName", name }, { "txtParameterValue", name } }, "myUCButtonList$ibtSave");
			return b.Grid("dgdParameter").First(r => r.Length > 2 && r[2] == name)[0];
		}

		static string Option(Browser b, string text) => Regex.Match(b.Html, "<option[^>]*value=\"(-?\\d+)\">" + Regex.Escape(text) + "</option>").Groups[1].Value;

		[Fact]
		public void A_marketing_activity_of_a_type_is_added_and_listed()
		{
			Browser b = site.Login();
			string type = Code(b, "MarkingActivityTypeID", "开盘" + site.Run);
			string topic = "开盘活动" + site.Run;
			b.Get("CALDETEC/Web/MarketingManage/MarketingActivity.aspx");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "myUCMarkrtingActivity$ddlMarkingActivityTypeID", type }, { "myUCMarkrtingActivity$txtsMarkingActivityTopic", topic },
				{ "myUCMarkrtingActivity$txtdtBeginDate", "2024-05-01" }, { "myUCMarkrtingActivity$txtdtEndDate", "2024-05-03" }, { "myUCMarkrtingActivity$txtdlBudgetCost", "10000" },
				{ "myUCMarkrtingActivity$txtdlActivityCost", "9000" }, { "myUCMarkrtingActivity$txtnEffectDays", "3" } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdMarketingActivity"), r => r.Length > 2 && r[1] == topic);
		}

		[Fact]
		public void A_question_with_its_options_goes_into_a_questionnaire_of_its_kind()
		{
			Browser b = site.Login();
			string kind = Code(b, "AnswerType", "购房" + site.Run);
			string question = "购房用途" + site.Run;
			b.Get("CALDETEC/Web/MarketingManage/QuestionnaireManage.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBusinessType", kind }, { "ddlQuestionType", "1" } }, "ibtSearch");
			b.Post(None, "ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtQuextionText", question }, { "txtOrderNo", "1" } }, "ibtSave");
			Assert.Contains(b.Grid("dgdQuestions"), r => r.Length > 1 && r[1] == question);
			b.Post(new Dictionary<string, string> { { "txtsOptionText", "自住" } }, null, "lbtInsert");
			b.Post(new Dictionary<string, string> { { "txtsOptionText", "投资" } }, null, "lbtInsert");
			Assert.Equal(new[] { "自住", "投资" }, b.Grid("dgdAnswerOption").Skip(1).Select(r => r[2]));

			// a questionnaire of the kind takes the question from the kind's single-choice questions
			string sheet = "购房问卷" + site.Run;
			b.Get("CALDETEC/Web/MarketingManage/QuestionnaireCreate.aspx");
			b.Post(new Dictionary<string, string> { { "ddlBusinessType", kind } }, "ibtSearch");
			b.Post(None, "ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtSheetSubject", sheet }, { "txtDescription", "来访客户" } }, "ibtSave");
			b.Post(None, null, FinancialOperateTests.Row(b, "dgdQuestionSheet", 1, sheet));
			b.Post(None, null, "lbtInsert");
			b.Post(new Dictionary<string, string> { { "ddlQuestionKind", kind }, { "ddlQuestionType", "1" } }, "ibtSearchQuestion");
			string row = Regex.Match(b.Html, "name=\"(dgdQuestionSelect\\$ctl\\d+\\$chkData)\"").Groups[1].Value;
			Assert.Contains(b.Grid("dgdQuestionSelect"), r => r.Length > 2 && r[2] == question);
			b.Post(new Dictionary<string, string> { { row, "on" } }, "ibtQuerySubmit");
			Assert.Contains(b.Grid("dgdQuestion"), r => r.Any(c => c == question));
		}

		[Fact]
		public void A_message_written_to_a_chosen_customer_waits_to_be_sent()
		{
			Browser b = site.Login();
			string name = "短信客户" + site.Run;
			site.AddCustomer(b, name, "133" + site.Run);
			// the customers chosen for messages, then the message to them
			b.Get("CALDETEC/Web/MessageManage/SendMessageS2C.aspx?spagecode=SendMessageMain");
			string table = Regex.Match(b.Html, "<table[^>]*id=\"dgdO2C\".*?</table>", RegexOptions.Singleline).Value;
			string tr = Regex.Matches(table, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(">" + name + "<")).Value;
			b.Post(new Dictionary<string, string> { { Regex.Match(tr, "name=\"(dgdO2C\\$ctl\\d+\\$chkData1)\"").Groups[1].Value, "on" } }, "ibtComfirmCustSel");
			b.Get("CALDETEC/Web/MessageManage/SendMessage.aspx");
			Assert.Contains(b.Grid("dgdCustomerInfo"), r => r.Length > 1 && r[1] == name);
			string content = "开盘通知" + site.Run;
			b.Post(new Dictionary<string, string> { { "txtNoteContent", content } }, "ImgBtnAdd");
			b.Get("CALDETEC/Web/MessageManage/WaitMessage.aspx");
			Assert.Contains(b.Grid("dgdNoteMessage"), r => r.Length > 4 && r[1] == name && r[4] == content);
		}

		[Fact]
		public void A_print_document_of_the_contracts_gets_its_first_page()
		{
			Browser b = site.Login();
			string document = "认购书" + site.Run;
			b.Get("CALDETEC/Web/PrintTemplate/DocumentList.aspx");
			b.Post(None, "UCDocList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtDocName", document }, { "ddlDataSource", Option(b, "合同") }, { "ddlPrintType", "1" } }, "UCDocList$ibtSave");
			string[] row = b.Grid("dgDocumentType").First(r => r.Length > 5 && r[0] == document);
			// the row's setting command opens the document's page setting (DocumentSet for a printed document)
			string set = FinancialOperateTests.Row(b, "dgDocumentType", 0, document).Replace("$ctl00", "$ctl01");
			b.Post(None, null, set);
			Match open = Regex.Match(b.Html, "window.open \\('(DocumentSet\\.aspx\\?nDocumentType=" + row[3] + "[^']*)'");
			Assert.True(open.Success);
			b.Get("CALDETEC/Web/PrintTemplate/" + open.Groups[1].Value);
			b.Post(None, "ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtPageNum", "1" }, { "txtTopMargin", "10" }, { "txtLeftMargin", "10" } }, "ibtSave");
			Assert.Contains(b.Grid("dgPage"), r => r.Length > 6 && r[2] == row[3] && r[5] == "1");
		}
	}
}
