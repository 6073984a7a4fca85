/*
 * Drives the admission grids through a staff Browser session from the shared AdmissionsSite
 * fixture, checking the HTML and alerts each postback returns. Three tests start from one transfer
 * applicant built by ProposedTransferApplicant. It runs the chain from a new college and major
 * through registration, both reviews and the admission proposal once per site.Run, then caches the
 * result, so these tests share one applicant in any order. The doctoral test uses the fixture's
 * doctoral college, major and applicant instead. Rows are found by matching the examinee number
 * between > and < in the page.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The admission grids' row commands, chosen rows and sorting (Admissions, Admissions3), on applicants of a
	/// college of their own.</summary>
	[Collection("site")]
	public class AdmissionGridTests
	{
		/// <summary>
		/// Shared fixture of the site collection; every test takes its staff session and run suffix
		/// from it.
		/// </summary>
		readonly AdmissionsSite site;
		public AdmissionGridTests(AdmissionsSite site) { this.site = site; }

		/// <summary>
		/// Static and keyed by site.Run because xUnit builds a new class instance per test. It
		/// holds what ProposedTransferApplicant returned, so later callers skip the setup.
		/// </summary>
		static readonly Dictionary<string, string[]> made = new Dictionary<string, string[]>();

		/// <summary>The college 6xx with its major 0813xx, and a transfer applicant of it who applied to another unit (10003,
		/// imported on qggxsz with the units the other tests use): registered (Retest/register), passed by his college
		/// (TransferReviewPage), confirmed for the retest (tjksfssh_ss) and proposed for admission (AdmissionManagementPage);
		/// returns the college, the major and his examinee number.</summary>
		string[] ProposedTransferApplicant(Browser b)
		{
			// The lock makes a second test wait for the first caller's setup instead of
			// registering the applicant twice.
			lock (made)
			{
				if (made.TryGetValue(site.Run, out string[] done)) return done;
				// Everything is suffixed from site.Run so each run gets a college of its own. With
				// a Run of R0001234, Substring(4) gives 1234, so the college is 61234, the major
				// 08131234 and the number 1000366R000123488.
				string college = "6" + site.Run.Substring(4), major = "0813" + site.Run.Substring(4), ksbh = "1000366" + site.Run + "88", tutor = site.Supervisors(b)[0];
				b.Get("Web/SystemManage/dmwh_yx.aspx");
				AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "学院" + college } });
				b.Get("Web/SystemManage/MajorManagePage.aspx");
				// Choosing the college is its own postback, so the major is added under the list
				// the page then shows.
				b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
				AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", major }, { "txtmc", "专业" + major } });
				b.Get("Web/SystemManage/qggxsz.aspx");
				// The upload lists 10288, 10001 and 10003 as units; 10003 is the value the
				// applicant's UndergraduateCollegeList posts below.
				b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "gx.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet>"
					+ "<Table><dwdm>10288</dwdm><dwmc>本校</dwmc></Table><Table><dwdm>10001</dwdm><dwmc>北京大学</dwmc></Table><Table><dwdm>10003</dwdm><dwmc>清华大学</dwmc></Table></NewDataSet>" } });
				// The applicant registers through a second Browser opened on the site root, apart
				// from the staff session b.
				Browser a = new Browser(site.Host.Url(""));
				a.Get("Web/Retest/register.aspx");
				// College and major are posted one at a time, each naming its list as the third
				// argument, before the form itself is sent.
				a.Post(new Dictionary<string, string> { { "SubmitCollegeList", college } }, null, "SubmitCollegeList");
				a.Post(new Dictionary<string, string> { { "SubmitMajorList", major } }, null, "SubmitMajorList");
				a.Post(new Dictionary<string, string> { { "RegistrationNoBox", "Q6" + site.Run }, { "ExamineeNoBox", ksbh }, { "NameBox", "周送" }, { "IdNumberBox", "1101012000070" + site.Run },
					{ "BirthDateBox", "2000-04-04" }, { "ExamMethodList", "21" }, { "IdTypeList", "01" }, { "UndergraduateCollegeList", "10003" }, { "PoliticalTheoryScoreBox", "60" },
					{ "ForeignLanguageScoreBox", "55" }, { "Subject1ScoreBox", "100" }, { "Subject2ScoreBox", "90" }, { "TotalScoreBox", "305" }, { "Subject1NameBox", "数学一" },
					{ "Subject2NameBox", "专业基础" }, { "PhoneBox", "139" } }, "Imagebutton1");
				// A registration that saved leaves the browser on result.aspx.
				Assert.Contains("result.aspx", a.Url);
				// A local function rather than a value, so it reads whichever page b holds when
				// called. It yields the name of the chkSel checkbox in the first row after the
				// cell holding this number, reached lazily by .*?.
				string box() => Regex.Match(b.Html, "<td>" + ksbh + "</td>.*?name=\"([^\"]*\\$chkSel)\"").Groups[1].Value;
				b.Get("Web/Retest/TransferReviewPage.aspx");
				// His college passes him first; only then does tjksfssh_ss list him for the retest
				// confirmation.
				b.Post(new Dictionary<string, string> { { box(), "on" }, { "CollegeOpinionBox", "同意调剂" } }, "ConfirmPassButton");
				b.Get("Web/Retest/tjksfssh_ss.aspx");
				b.Post(new Dictionary<string, string> { { box(), "on" }, { "ReviewOpinionBox", "准予复试" } }, "ConfirmRetestButton");
				b.Get("Web/Admissions/AdmissionManagementPage.aspx");
				b.Post(new Dictionary<string, string> { { "CollegeDropDown", college } }, null, "CollegeDropDown");
				// drplqfs is posted alone first, so the save below goes to the page that postback
				// returns.
				b.Post(new Dictionary<string, string> { { b.Name("drplqfs"), "1" } }, null, b.Name("drplqfs"));
				b.Post(new Dictionary<string, string> { { b.Name("drplqlb"), "11" }, { b.Name("drplqzy"), major }, { b.Name("drpds"), tutor } }, null, b.Name("cmdSave"));
				Assert.Equal("录取成功!", AdmissionsSite.Alert(b));
				// Cached under the run before returning, so every later call of this run gets the
				// same three values.
				return made[site.Run] = new[] { college, major, ksbh };
			}
		}

		[Fact]
		public void An_admission_never_marked_is_listed_undelivered_then_marked_delivered_and_restored()
		{
			Browser b = site.Staff();
			// row brackets the number with > and <, so it only matches a cell holding exactly that
			// number.
			string ksbh = ProposedTransferApplicant(b)[2], row = ">" + ksbh + "<";
			b.Get("Web/Admissions/AdmissionRecordsPage.aspx");
			b.Post(new Dictionary<string, string> { { "ExamNumberTextBox", ksbh } }, "Ibselect");
			b.Post(new Dictionary<string, string> { { "sdzt", "UndeliveredRadio" } }, null, "UndeliveredRadio");
			Assert.Contains(row, b.Html); // never marked: his sjsdbj is null
			// Marking him delivered takes him off the undelivered list the grid still shows.
			b.Post(new Dictionary<string, string>(), null, b.Shown("送达"));
			Assert.DoesNotContain(row, b.Html);
			b.Post(new Dictionary<string, string> { { "sdzt", "DeliveredRadio" } }, null, "DeliveredRadio");
			Assert.Contains(row, b.Html);
			// Restoring returns him to undelivered, the state the last assert checks, which is
			// where this test found him.
			b.Post(new Dictionary<string, string>(), null, b.Shown("恢复"));
			Assert.DoesNotContain(row, b.Html);
			b.Post(new Dictionary<string, string> { { "sdzt", "UndeliveredRadio" } }, null, "UndeliveredRadio");
			Assert.Contains(row, b.Html);
		}

		[Fact]
		public void The_college_replies_to_the_chosen_proposals_and_is_asked_to_choose_one_first()
		{
			Browser b = site.Staff();
			string[] applicant = ProposedTransferApplicant(b);
			b.Get("Web/Admissions/AdmissionReplyPage.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", applicant[0] } }, null, "CollegeDropDown");
			// NoRadio filters the grid before the reply is sent.
			b.Post(new Dictionary<string, string> { { "shzt", "NoRadio" } }, null, "NoRadio");
			// Sent with no row checked, the page alerts instead of saving.
			b.Post(new Dictionary<string, string> { { "CollegeReplyTextBox", "同意" } }, "Image1");
			Assert.Equal("请选择学生!", AdmissionsSite.Alert(b));
			// The same reply with his row's checkbox, found by CheckBoxBefore his number, saves.
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(applicant[2]), "on" }, { "CollegeReplyTextBox", "同意" } }, "Image1");
			Assert.Equal("保存成功!", AdmissionsSite.Alert(b));
		}

		[Fact]
		public void The_colleges_registrations_sort_by_a_header_and_the_other_way_by_a_second_click()
		{
			Browser b = site.Staff();
			string[] applicant = ProposedTransferApplicant(b);
			// exempt differs from the transfer number only in its last two digits:
			// 1000366R000123488 gives 1000366R000123489, so ascending order puts the transfer
			// first.
			string transfer = applicant[2], exempt = transfer.Substring(0, transfer.Length - 2) + "89";
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "AdmissionSchoolList", applicant[0] } }, null, "AdmissionSchoolList");
			b.Post(new Dictionary<string, string> { { "MajorList", applicant[1] } }, null, "MajorList");
			// A second applicant of the college, registered by staff with ExamModeList 22, gives
			// the header something to order.
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "E6" + site.Run }, { "ExamNoBox", exempt }, { "NameBox", "吴排" }, { "GenderList", "1" },
				{ "BirthDateBox", "2001-01-01" }, { "IdTypeList", "01" }, { "IdNumberBox", "1101012001050" + site.Run }, { "ExamModeList", "22" }, { "ApplicantTypeList", "11" } }, "Imagebutton1");
			b.Get("Web/Admissions3/CandidateListPage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", applicant[0] } }, null, "drpyx");
			// (?s) lets .* cross line breaks; after the first click on the ksbh header the 88 row
			// must come before the 89 row.
			b.Post(new Dictionary<string, string>(), null, b.Shown("ksbh"));
			Assert.Matches("(?s)" + transfer + "<.*" + exempt + "<", b.Html);
			// The second click on the same header reverses the order.
			b.Post(new Dictionary<string, string>(), null, b.Shown("ksbh"));
			Assert.Matches("(?s)" + exempt + "<.*" + transfer + "<", b.Html);
		}

		/// <summary>The doctoral admission's edit page (lqxx_edit, the edit link of GraduateAdmissionPage's rows): the
		/// admission college chosen, then its major, lists the supervisors of that major for the admission.</summary>
		[Fact]
		public void A_doctoral_admissions_major_chosen_lists_its_supervisors()
		{
			Browser b = site.Staff();
			string[] cm = site.DoctoralCollegeAndMajor(b);
			string tutor = site.Supervisors(b)[1], userid = site.DoctoralApplicant(b).Item1;
			b.Get("Web/Admissions/lqxx_edit.aspx?id=" + userid);
			// The three lists are found by their labels. Each is then posted as its own postback,
			// so the next list is filled from that choice.
			string college = b.Named("录取院系"), major = b.Named("录取专业"), supervisor = b.Named("录取导师");
			b.Post(new Dictionary<string, string> { { college, cm[0] } }, null, college);
			b.Post(new Dictionary<string, string> { { major, cm[1] } }, null, major);
			// The tempered (?:(?!</select>).)* keeps the match inside the supervisor select, so
			// the tutor must be one of its options and not text elsewhere on the page.
			Assert.Matches("(?s)<select name=\"" + supervisor + "\"[^>]*>(?:(?!</select>).)*value=\"" + tutor + "\"", b.Html);
		}
	}
}
