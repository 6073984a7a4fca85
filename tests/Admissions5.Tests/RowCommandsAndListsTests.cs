/*
 * Drives the running site through the shared AdmissionsSite fixture. Each test logs in with
 * site.Staff, loads pages with Get and posts forms with Post, giving either a button to submit or,
 * as the third argument, a control whose postback is raised. Codes, numbers and names end in
 * site.Run so that records of one run don't clash with those of earlier runs on the same database.
 * Setup helpers such as MastersCollegeAndMajor return the codes the test then uses, and results
 * are checked by matching patterns in the returned HTML.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The lists of a form that save what they were set to, and the grids' row commands: a row's links and
	/// lists raise the commands and handlers their code wires.</summary>
	[Collection("site")]
	public class RowCommandsAndListsTests
	{
		/// <summary>
		/// The fixture given by the site collection, shared by every test class in it.
		/// </summary>
		readonly AdmissionsSite site;
		public RowCommandsAndListsTests(AdmissionsSite site) { this.site = site; }

		[Fact]
		public void Retest_a_registration_saved_unchanged_keeps_his_gender_and_a_change_to_it_is_kept()
		{
			Browser b = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(b);
			// The registration number is unique to this run and serves both as the record's key
			// and as the edit page's id.
			string bmh = "G" + site.Run;
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			// Choosing the college posts back to fill the major list, and the major is then chosen
			// the same way before the form is saved.
			b.Post(new Dictionary<string, string> { { "AdmissionSchoolList", cm[0] } }, null, "AdmissionSchoolList");
			b.Post(new Dictionary<string, string> { { "MajorList", cm[1] } }, null, "MajorList");
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", bmh }, { "ExamNoBox", "1000126" + site.Run + "08" }, { "NameBox", "郑性" }, { "GenderList", "1" },
				{ "BirthDateBox", "2000-08-08" }, { "IdTypeList", "01" }, { "IdNumberBox", "1101012000080" + site.Run }, { "ExamModeList", "21" }, { "ApplicantTypeList", "11" } }, "Imagebutton1");
			// The first pass posts no fields, so the gender saved at creation must survive an
			// unchanged save and show as 男. The second pass picks 2 and expects 女.
			foreach (string[] step in new[] { new[] { null, "男" }, new[] { "2", "女" } })
			{
				b.Get("Web/Retest/RegistrationEditPage.aspx?id=" + bmh);
				b.Post(step[0] == null ? new Dictionary<string, string>() : new Dictionary<string, string> { { "GenderDropDown", step[0] } }, "Imagebutton1");
				Assert.Contains("Web/Enrollment/bmgl_ss.aspx", b.Url);
				b.Post(new Dictionary<string, string> { { "EnrolleeSearchBox", bmh } }, b.Shown("查询"));
				// After the number come the name cell, one cell of any text, and then the gender
				// cell.
				Assert.Matches(bmh + "</td><td>郑性</td><td>[^<]*</td><td>" + step[1] + "</td>", b.Html);
			}
		}

		[Fact]
		public void Enrollment_a_registrations_research_directions_are_those_of_the_chosen_college_and_major()
		{
			Browser b = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(b);
			// Another college holds a major of the same code, with a research direction of its own.
			string other = "6" + site.Run.Substring(4);
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", other }, { "txtmc", "学院" + other } });
			b.Get("Web/SystemManage/MajorManagePage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", other } }, null, "drpyx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", cm[1] }, { "txtmc", "专业" + cm[1] } });
			// The same major code gets one direction under each college, named after that college,
			// so a direction leaking across colleges would show the other college's name.
			foreach (string college in new[] { cm[0], other })
			{
				b.Get("Web/SystemManage/dmwh_yjfx.aspx");
				b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
				b.Post(new Dictionary<string, string> { { "drpzy", cm[1] } }, null, "drpzy");
				// The direction code is 0 followed by the college code's first character.
				AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", "0" + college.Substring(0, 1) }, { "txtmc", "方向" + college } });
				Assert.Contains("方向" + college, b.Html);
			}
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "AdmissionSchoolList", cm[0] } }, null, "AdmissionSchoolList");
			b.Post(new Dictionary<string, string> { { "MajorList", cm[1] } }, null, "MajorList");
			// Only the ResearchDirectionList select is cut out, matched non-greedily up to its own
			// closing tag, so names elsewhere on the page don't count.
			string directions = Regex.Match(b.Html, "<select name=\"ResearchDirectionList\".*?</select>", RegexOptions.Singleline).Value;
			Assert.Contains("方向" + cm[0], directions);
			Assert.DoesNotContain("方向" + other, directions);
		}

		[Fact]
		public void Enrollment_the_registrations_sort_by_a_headers_link_and_the_other_way_by_a_second_click()
		{
			Browser b = site.Staff();
			site.MastersApplicant(b);
			// The B number comes from MastersApplicant and the S number is added next. The
			// trailing </td> anchors each to a whole cell.
			string first = "B" + site.Run + "</td>", last = "S" + site.Run + "</td>";
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "S" + site.Run }, { "ExamNoBox", "1000126" + site.Run + "09" }, { "NameBox", "排序" } }, "Imagebutton1");
			b.Get("Web/Enrollment/bmgl_ss.aspx");
			// b.Name gives the rendered name of the SortBybmh link. The first click must list B
			// before S, and the second click must reverse that order.
			b.Post(new Dictionary<string, string>(), null, b.Name("SortBybmh"));
			// Checking that S is listed keeps the order comparison from running on a missing row,
			// where IndexOf gives -1.
			Assert.Contains(last, b.Html);
			Assert.True(b.Html.IndexOf(first) < b.Html.IndexOf(last));
			b.Post(new Dictionary<string, string>(), null, b.Name("SortBybmh"));
			Assert.True(b.Html.IndexOf(first) > b.Html.IndexOf(last));
		}

		[Fact]
		public void Retest_a_line_of_the_doctoral_categories_is_added_changed_and_deleted_in_its_grid()
		{
			Browser b = site.Staff();
			string major = "9" + site.Run;
			b.Get("Web/Retest/RetestStandardPage2.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtzydm", major }, { "txtzyms", "线" + site.Run }, { "txtzzcj", "40" }, { "txtwgycj", "40" },
				{ "txtywk1cj", "60" }, { "txtywk2cj", "60" }, { "txtzf", "300" } });
			Assert.Matches(major + "<.*线" + site.Run, b.Html);
			// LinkOfRow finds the cmdEdit link in the row holding the major code, which puts that
			// row in edit mode.
			b.Post(new Dictionary<string, string>(), null, AdmissionsSite.LinkOfRow(b, major, "cmdEdit"));
			b.Post(new Dictionary<string, string> { { b.Name("txtzyms1"), "改线" + site.Run } }, null, b.Name("cmdUpdate"));
			Assert.Contains("改线" + site.Run, b.Html);
			// The edit box txtzyms1 must be gone after cmdUpdate, which shows the grid left edit
			// mode as well as saving the text.
			Assert.DoesNotContain("$txtzyms1", b.Html);
			// The row's LinkButton1 deletes it, after which no cell starts with the major code.
			b.Post(new Dictionary<string, string>(), null, AdmissionsSite.LinkOfRow(b, major, "LinkButton1"));
			Assert.DoesNotContain(major + "<", b.Html);
		}

		[Fact]
		public void Retest_a_transfer_the_staff_entered_is_listed_under_已审核()
		{
			Browser b = site.Staff();
			string ksbh = "1000166" + site.Run + "77";
			b.Get("Web/Retest/Lrtjks_Edit.aspx");
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "V" + site.Run }, { "ExamineeNoBox", ksbh }, { "NameBox", "冯审" }, { "IdNumberBox", "1101012000090" + site.Run },
				{ "BirthDateBox", "2000-07-07" }, { "PoliticalScoreBox", "60" }, { "ForeignLanguageScoreBox", "60" }, { "Subject1ScoreBox", "100" }, { "Subject2ScoreBox", "90" },
				{ "TotalScoreBox", "310" } }, "Imagebutton1");
			b.Get("Web/Retest/TransferReviewPage.aspx");
			// Filters by the examinee number and posts back from ReviewedRadio with shzt set to
			// it, so the list switches to the reviewed entries.
			b.Post(new Dictionary<string, string> { { "ExamineeNumberBox", ksbh }, { "shzt", "ReviewedRadio" } }, null, "ReviewedRadio");
			Assert.Contains(ksbh + "</td>", b.Html);
		}

		[Fact]
		public void Retest_a_doctoral_majors_line_is_saved_in_its_row_and_its_删除_removes_it()
		{
			Browser b = site.Staff();
			string[] cm = site.DoctoralCollegeAndMajor(b);
			// Matches the major's row by its code and name cell, followed by its first input named
			// …$txtwgycj1. Group 1 captures the row's naming prefix, which the posted field names
			// reuse.
			string row = Regex.Escape(cm[1] + "博士专业" + cm[2]) + "</td><td><input[^>]*name=\"([^\"]*)\\$txtwgycj1\"";
			b.Get("Web/SystemManage/dmwh_Ml.aspx");
			// Category 07 is added only when the page doesn't list it yet, so reruns don't add it
			// twice.
			if (!b.Html.Contains(">07<")) AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtmldm", "07" }, { "txtmlmc", "理学" } });
			b.Get("Web/Retest/XxfsbzkSettingsPage.aspx");
			b.Post(new Dictionary<string, string> { { "drpxkml", "07" } }, null, "drpxkml");
			string grid = Regex.Match(b.Html, row).Groups[1].Value;
			b.Post(new Dictionary<string, string> { { grid + "$txtwgycj1", "51" }, { grid + "$txtywk1cj1", "52" }, { grid + "$txtywk2cj1", "53" }, { grid + "$txtzf1", "156" } }, null, "cmdAdd");
			// The same row pattern, now requiring value="51" before the name, shows that the saved
			// score sits in that row's box.
			Assert.Matches(row.Replace("[^>]*name", "[^>]*value=\"51\"[^>]*name"), b.Html);
			b.Post(new Dictionary<string, string>(), null, AdmissionsSite.LinkOfRow(b, cm[1], "LinkButton1"));
			// After LinkButton1 the row is still listed but its box no longer holds 51, so the
			// saved line is removed while the major stays.
			Assert.Matches(row, b.Html);
			Assert.DoesNotMatch(row.Replace("[^>]*name", "[^>]*value=\"51\"[^>]*name"), b.Html);
		}

		[Fact]
		public void Retest_a_departments_lines_saved_with_one_row_refused_keep_the_bonus_rules_of_the_others()
		{
			Browser b = site.Staff();
			// A new college and two majors under it, with codes built from the run. other is the
			// major whose row the second save refuses.
			string college = "4" + site.Run.Substring(4), other = "0899" + site.Run.Substring(4);
			site.SchoolLine(b);
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "学院" + college } });
			b.Get("Web/SystemManage/MajorManagePage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			foreach (string major in new[] { "0898" + site.Run.Substring(4), other })
				AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", major }, { "txtmc", "专业" + major } });
			b.Get("Web/Retest/RetestLinePage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			Dictionary<string, string> lines = new Dictionary<string, string>();
			// Each row's score boxes get 100 and its total box gets 500, and the loop below gives
			// every zfc and dkj box 5. Keys are the rendered names, so the grid's row prefixes
			// need not be known in advance.
			foreach (Match box in Regex.Matches(b.Html, "name=\"([^\"]*\\$txt(?:zzcj|wgycj|ywk1cj|ywk2cj|zf))\""))
				lines[box.Groups[1].Value] = box.Groups[1].Value.EndsWith("$txtzf") ? "500" : "100";
			foreach (Match box in Regex.Matches(b.Html, "name=\"([^\"]*\\$txt(?:zfc|dkj))\""))
				lines[box.Groups[1].Value] = "5";
			b.Post(lines, null, "cmdAdd");
			Assert.Equal("保存成功！", AdmissionsSite.Alert(b));
			// The other major's first paper falls below the school's line, so the save stops at its row.
			string refused = Regex.Match(b.Html, Regex.Escape(other) + "</td>.*?name=\"([^\"]*)\\$txtywk1cj\"", RegexOptions.Singleline).Groups[1].Value;
			// Only the refused row's first-paper box is set to 0 for the second save.
			b.Post(new Dictionary<string, string> { { refused + "$txtywk1cj", "0" } }, null, "cmdAdd");
			Assert.Contains("业务课1成绩不能低于校复试划线标准", AdmissionsSite.Alert(b));
			b.Get("Web/Retest/RetestLinePage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			// After reloading, both majors' zfc boxes still show 5.00, so the refused save left
			// the values of the first save in place.
			Assert.Equal(2, Regex.Matches(b.Html, "value=\"5.00\"[^>]*\\$txtzfc\"").Count);
		}

		[Fact]
		public void Retest_a_conversion_save_the_database_refuses_keeps_the_settings_saved_before()
		{
			Browser b = site.Staff();
			b.Get("Web/Retest/ScoreConversionPage.aspx");
			// Choosing college 001 posts back from drpyx1, which loads its rows before the
			// settings are posted.
			b.Post(new Dictionary<string, string> { { "drpyx1", "001" } }, null, "drpyx1");
			Dictionary<string, string> settings = new Dictionary<string, string> { { "txtkyzf", "100" }, { "txtkyxs", "0.1" }, { "txttlzf", "100" }, { "txttlxs", "0.1" },
				{ "txtbszf", "100" }, { "txtbsxs", "0.4" }, { "txtmszf", "100" }, { "txtmsxs", "0.4" }, { "txtzsfs", "100" }, { "txtbz", "折算" + site.Run } };
			b.Post(settings, "btnGx");
			// The remark appears in two cells, one for each row listed for the college.
			Assert.Equal(2, Regex.Matches(b.Html, "<td>折算" + site.Run + "</td>").Count);
			// A remark longer than its column (2000 characters) is refused at the first major's row.
			settings["txtbz"] = new string('长', 2001);
			b.Post(settings, "btnGx");
			b.Get("Web/Retest/ScoreConversionPage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx1", "001" } }, null, "drpyx1");
			// The page is reloaded after the refused save, and the two remarks from the first save
			// are still there.
			Assert.Equal(2, Regex.Matches(b.Html, "<td>折算" + site.Run + "</td>").Count);
		}

		[Fact]
		public void Retest_a_retest_score_form_saves_the_listening_oral_and_total_scores_typed()
		{
			Browser b = site.Staff();
			// MastersRetestApplicant returns the examinee number, and the college is the first
			// code from MastersCollegeAndMajor.
			string ksbh = site.MastersRetestApplicant(b), college = site.MastersCollegeAndMajor(b)[0];
			b.Get("Web/Retest/jscjlr_ss1.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			// Captures the naming prefix of the examinee's row from its txtmscj box, so that only
			// this row's box is posted.
			string row = Regex.Match(b.Html, ksbh + "</td>.*?name=\"([^\"]*)\\$txtmscj\"", RegexOptions.Singleline).Groups[1].Value;
			b.Post(new Dictionary<string, string> { { row + "$txtmscj", "85" } }, null, "cmdAdd");
			// The form is addressed by examinee, the current year and the college.
			string form = "Web/Retest/ScoreEditPage.aspx?ksbh=" + ksbh + "&nd=" + System.DateTime.Now.Year + "&yxsh=" + college;
			b.Get(form);
			b.Post(new Dictionary<string, string> { { "WrittenScoreBox", "70" }, { "InterviewScoreBox", "80" }, { "ListeningScoreBox", "5" }, { "OralScoreBox", "6" },
				{ "TotalScoreBox", "77.5" } }, "btnSave");
			Assert.Equal("修改成功!", AdmissionsSite.Alert(b));
			b.Get(form);
			Dictionary<string, string> shown = Browser.Fields(b.Html);
			// Scores come back with two decimals, so 5 shows as 5.00 and 77.5 as 77.50.
			Assert.Equal(new[] { "5.00", "6.00", "77.50" }, new[] { shown["ListeningScoreBox"], shown["OralScoreBox"], shown["TotalScoreBox"] });
		}

		[Fact]
		public void Bswb_a_rows_review_state_posts_back_and_opens_the_interview_major_only_for_拟面试()
		{
			Browser b = site.Staff();
			// Item1 of the applicant's tuple is the user id by which the review list's row is
			// found.
			string userid = site.DoctoralApplicant(b).Item1;
			b.Get("Web/Bswb/wbsjsh.aspx");
			b.Post(new Dictionary<string, string>(), null, AdmissionsSite.LinkOfRow(b, userid, "cmdEdit"));
			// A disabled list is rendered disabled, so a browser can't change it.
			string state = b.Name("drpshzt"), major = "<select name=\"" + Regex.Escape(b.Name("drpnmszy")) + "\"[^>]*disabled=\"disabled\"";
			// Posting back from the state list itself with 0 must render drpnmszy disabled, and
			// posting with 1 must render it enabled.
			b.Post(new Dictionary<string, string> { { state, "0" } }, null, state);
			Assert.Matches(major, b.Html);
			b.Post(new Dictionary<string, string> { { state, "1" } }, null, state);
			Assert.DoesNotMatch(major, b.Html);
		}
	}
}
