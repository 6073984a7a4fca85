/*
 * Drives the questionnaire and print-template pages through a logged-in Browser. Each step posts
 * the field values and postback targets a click would send, then reads the grids and fields back.
 * Grid commands are found by scraping the rendered HTML. Link returns the postback target of a
 * captioned link in the row that holds a given cell text, and names carry site.Run so that an
 * exact-text lookup lands on the row this run made.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>Grids whose code selects rows, runs commands or reads cells, used through their columns.</summary>
	[Collection("site")]
	public class GridTests
	{
		readonly CaldetecSite site;
		public GridTests(CaldetecSite site) { this.site = site; }

		static Dictionary<string, string> None => new Dictionary<string, string>();

		/// <summary>The postback target of the link with the given text in the row of the grid that holds <paramref name="cell"/>.</summary>
		static string Link(Browser b, string grid, string cell, string text)
		{
			// The non-greedy match ends at the first closing table tag after the grid's id. Each
			// &#39; in the patterns here is the HTML-encoded apostrophe the page writes inside
			// __doPostBack calls.
			string table = Regex.Match(b.Html, "<table[^>]*id=\"" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
			// The cell text must fill a whole element (">" + cell + "<"). First throws when no row
			// holds it, so the test fails at the lookup.
			string tr = Regex.Matches(table, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(">" + cell + "<")).Value;
			return Regex.Match(tr, "__doPostBack\\(&#39;(" + grid + "\\$ctl\\d+\\$ctl\\d+)&#39;,&#39;&#39;\\)\">" + text + "<").Groups[1].Value;
		}

		[Fact]
		public void A_questions_options_are_edited_and_deleted()
		{
			Browser b = site.Login();
			string question = "选项题" + site.Run;
			b.Get("CALDETEC/Web/MarketingManage/QuestionnaireManage.aspx");
			b.Post(None, "ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtQuextionText", question }, { "txtOrderNo", "1" } }, "ibtSave");
			b.Post(None, null, FinancialOperateTests.Row(b, "dgdQuestions", 1, question));
			b.Post(new Dictionary<string, string> { { "txtsOptionText", "甲" + site.Run } }, null, "lbtInsert");
			b.Post(new Dictionary<string, string> { { "txtsOptionText", "乙" + site.Run } }, null, "lbtInsert");

			b.Post(None, null, Link(b, "dgdAnswerOption", "甲" + site.Run, "编辑"));
			// The text box and the 保存 link are matched by pattern alone, so the first of each in
			// dgdAnswerOption is taken, with the 编辑 post having opened one row for editing.
			string box = Regex.Match(b.Html, "type=\"text\" value=\"[^\"]*\" name=\"(dgdAnswerOption\\$ctl\\d+\\$ctl\\d+)\"").Groups[1].Value;
			string update = Regex.Match(b.Html, "__doPostBack\\(&#39;(dgdAnswerOption\\$ctl\\d+\\$ctl\\d+)&#39;,&#39;&#39;\\)\">保存<").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { box, "丙" + site.Run } }, null, update);
			b.Post(None, null, Link(b, "dgdAnswerOption", "乙" + site.Run, "删除"));
			// After 甲 becomes 丙 and 乙 is deleted, the second cell of the rows after the first must
			// be the edited option and nothing else.
			Assert.Equal(new[] { "丙" + site.Run }, b.Grid("dgdAnswerOption").Skip(1).Select(r => r[1]));
		}

		[Fact]
		public void A_print_templates_data_field_is_chosen_and_added()
		{
			Browser b = site.Login();
			string document = "套打" + site.Run;
			b.Get("CALDETEC/Web/PrintTemplate/DocumentList.aspx");
			b.Post(None, "UCDocList$ibtInsert");
			string source = Regex.Match(b.Html, "<option[^>]*value=\"(-?\\d+)\">合同</option>").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { "txtDocName", document }, { "ddlDataSource", source }, { "ddlPrintType", "1" } }, "UCDocList$ibtSave");
			// Any $ctl00 in the target from Row becomes $ctl01, which picks the setting command of
			// the new document's row.
			b.Post(None, null, FinancialOperateTests.Row(b, "dgDocumentType", 0, document).Replace("$ctl00", "$ctl01"));
			b.Get("CALDETEC/Web/PrintTemplate/" + Regex.Match(b.Html, "window.open \\('(DocumentSet\\.aspx\\?[^']*)'").Groups[1].Value);
			b.Post(None, "ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtPageNum", "1" }, { "txtTopMargin", "0" }, { "txtLeftMargin", "0" } }, "ibtSave");

			// a new control of a table field: the field chosen in the data dictionary's list
			b.Post(None, "ibtControlInsert");
			string field = b.Grid("dgFieldList")[1][1];
			b.Post(new Dictionary<string, string> { { "fixedchkTableField", "on" } }, null, FinancialOperateTests.Row(b, "dgFieldList", 1, field));
			Assert.Equal(field, b.Field("txtField"));
			b.Post(new Dictionary<string, string> { { "fixedchkTableField", "on" }, { "txtWordField", "字段" + site.Run } }, "ibtControlSave");
			Assert.DoesNotContain("操作错误", b.Html);
			// The new control's row must carry the chosen field in its second cell and the typed
			// word in its third, and r.Length > 8 keeps short rows from being indexed.
			Assert.Contains(b.Grid("dgField"), r => r.Length > 8 && r[1] == field && r[2] == "字段" + site.Run);
		}
	}
}
