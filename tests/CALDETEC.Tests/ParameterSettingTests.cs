/*
 * Tests the code set pages of the parameter screens through logged-in Browsers. Hobbies and Select
 * wrap the customer info page's HabitID set: Hobbies reloads the page and returns its data rows,
 * and Select posts the row link of a caption found in those rows, so Select must be given rows
 * read from the page it is posting on. The theory runs one flow on three pages, with a second
 * session deleting a code while the first is editing it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class ParameterSettingTests
	{
		readonly CaldetecSite site;
		public ParameterSettingTests(CaldetecSite site) { this.site = site; }

		static List<string[]> Hobbies(Browser b)
		{
			b.Get("CALDETEC/Web/ParameterSetting/CustomerInfoParameter.aspx");
			b.Post(new Dictionary<string, string> { { "ddlCustomerInfo", "HabitID" } }, null, "ddlCustomerInfo");
			// data rows are told apart from the header and other rows by having more than three
			// cells and "Select" in the last one.
			return b.Grid("dgdCustomerMaintain").Where(r => r.Length > 3 && r[r.Length - 1] == "Select").ToList();
		}

		static void Select(Browser b, List<string[]> rows, string caption)
		{
			// the row links appear in the HTML with &#39; for quotes, and the nth link is taken
			// where n is the caption's index in rows, so links and rows must come in the same
			// order; a caption not in rows gives -1 and the MatchCollection indexer throws.
			b.Post(new Dictionary<string, string>(), null,
				Regex.Matches(b.Html, "__doPostBack\\(&#39;(dgdCustomerMaintain\\$ctl\\d+\\$ctl00)&#39;")[rows.FindIndex(r => r[1] == caption)].Groups[1].Value);
		}

		[Fact]
		public void Administrator_adds_changes_and_deletes_a_customer_code()
		{
			Browser b = site.Login();
			// the parameter page frames the code pages of each module
			b.Get("CALDETEC/Web/ParameterSetting/ParameterVindicate.aspx");
			b.Post(new Dictionary<string, string>(), null, "lbtCustomerInfo");
			Assert.Contains("src='CustomerInfoParameter.aspx'", b.Html);

			string hobby = "高尔夫" + site.Run, other = "网球" + site.Run;
			// the result is dropped; the call only brings the page to the HabitID set before the
			// insert.
			Hobbies(b);
			b.Post(new Dictionary<string, string>(), b.Shown("新增"));
			b.Post(new Dictionary<string, string> { { "txtsParameterCaption", hobby }, { "txtsParameterValue", hobby } }, b.Shown("保存"));
			List<string[]> rows = Hobbies(b);
			// the new code's caption is in column 1 and its set's name in column 3.
			Assert.Contains(rows, r => r[1] == hobby && r[3] == "HabitID");

			Select(b, rows, hobby);
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtUpdate");
			b.Post(new Dictionary<string, string> { { "txtsParameterCaption", other }, { "txtsParameterValue", other } }, "myUCButtonList$ibtSave");
			rows = Hobbies(b);
			Assert.DoesNotContain(rows, r => r[1] == hobby);

			Select(b, rows, other);
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtDelete");
			Assert.DoesNotContain(Hobbies(b), r => r[1] == other);
		}

		[Theory]
		[InlineData("FitmentManageParameter.aspx", "FitmentStandard")]
		[InlineData("MarketingManageParameter.aspx", "MarkingActivityTypeID")]
		[InlineData("saleFlowParameter.aspx", "CustomerSortID")]
		public void A_code_deleted_by_another_user_while_it_is_changed_is_not_saved(string page, string set)
		{
			Browser b = site.Login(), other = site.Login();
			// the code starts with the page's first three letters, "Fit", "Mar" or "sal", followed
			// by site.Run, so the three cases make different codes.
			string code = page.Substring(0, 3) + site.Run;
			b.Get("CALDETEC/Web/ParameterSetting/" + page);
			b.Post(new Dictionary<string, string> { { "ddlParameter", set } }, null, "ddlParameter");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtParameterName", code }, { "txtParameterValue", code } }, "myUCButtonList$ibtSave");
			b.Post(new Dictionary<string, string>(), null, FinancialOperateTests.Row(b, "dgdParameter", 2, code));
			other.Get("CALDETEC/Web/ParameterSetting/" + page);
			other.Post(new Dictionary<string, string> { { "ddlParameter", set } }, null, "ddlParameter");
			// the second session selects the same row and deletes it while the first still has it
			// selected.
			other.Post(new Dictionary<string, string>(), null, FinancialOperateTests.Row(other, "dgdParameter", 2, code));
			other.Post(new Dictionary<string, string>(), "myUCButtonList$ibtDelete");

			// the change (its button saves at once, and so does 保存) writes nothing and the page answers
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtUpdate");
			Assert.Equal(200, b.Status);
			b.Post(new Dictionary<string, string> { { "txtParameterName", code + "改" } }, "myUCButtonList$ibtSave");
			Assert.Equal(200, b.Status);
			// StartsWith covers both the original code and the renamed code plus "改", so neither
			// may be listed.
			Assert.DoesNotContain(b.Grid("dgdParameter"), r => r.Length > 2 && r[2].StartsWith(code));
		}
	}
}
