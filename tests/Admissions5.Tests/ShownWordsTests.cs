/*
 * Each test logs in through site.Staff and uses values tied to the run, so reruns against the same
 * database don't collide. It checks the URL reached, the alert read by AdmissionsSite.Alert, or
 * the fields read back with Browser.Fields.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The staff's screens used by the words their buttons, image buttons and link buttons show, as a user finds them.</summary>
	[Collection("site")]
	public class ShownWordsTests
	{
		readonly AdmissionsSite site;
		public ShownWordsTests(AdmissionsSite site) { this.site = site; }

		[Fact]
		public void Enrollment_the_registrations_are_listed_by_查询_and_新增_opens_the_form_whose_返回_leads_back()
		{
			Browser b = site.Staff();
			site.MastersApplicant(b);
			b.Get("Web/Enrollment/bmgl_ss.aspx");
			// 查询 is passed as the button to submit, while 新增 below is passed as the postback
			// target, so each word is used the way its control posts.
			b.Post(new Dictionary<string, string> { { "EnrolleeSearchBox", "B" + site.Run } }, b.Shown("查询"));
			Assert.Matches("B" + site.Run + "</td><td>钱进</td>", b.Html);
			b.Post(new Dictionary<string, string>(), null, b.Shown("新增"));
			Assert.Contains("bmgladd_ss.aspx", b.Url);
			b.Post(new Dictionary<string, string>(), b.Shown("返回"));
			Assert.Contains("bmgl_ss.aspx", b.Url);
		}

		[Fact]
		public void Enrollment_the_doctoral_exam_periods_stay_as_saved_when_保存_is_refused_for_one_of_them()
		{
			Browser b = site.Staff();
			// The minute comes from the run, so this run's saved time differs from that of any
			// earlier run.
			string time = "09:" + site.Run.Substring(4) + "-11:30";
			b.Get("Web/Enrollment/kssjsz_bs.aspx");
			b.Post(new Dictionary<string, string> { { "Period1Date", "2026-12-27" }, { "Period1Time", time } }, b.Shown("保存"));
			Assert.Equal("保存成功！", AdmissionsSite.Alert(b));
			// A note longer than the third period's time holds (100 characters) is refused, and nothing changes.
			b.Post(new Dictionary<string, string> { { "Period1Time", "14:00-17:00" }, { "Period3Time", new string('注', 101) } }, b.Shown("保存"));
			Assert.Equal("保存出现错误，请于管理员联系！", AdmissionsSite.Alert(b));
			b.Get("Web/Enrollment/kssjsz_bs.aspx");
			Assert.Equal(time, Browser.Fields(b.Html)["Period1Time"]);
			Assert.Equal("2026-12-27", Browser.Fields(b.Html)["Period1Date"]);
		}

		[Fact]
		public void Enrollment_a_colleges_candidate_list_closed_in_its_settings_tells_its_user_so()
		{
			Browser b = site.Staff();
			string college = site.MastersCollegeAndMajor(b)[0], user = "c" + site.Run;
			// The office closes the college's candidate list (zykfsz: S5 yxxzkssj, 关闭).
			b.Get("Web/SystemManage/zykfsz.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			// Captures the full rendered name of the rdosyzt radio in the row holding S5 and
			// yxxzkssj, and 0 is posted to it.
			string row = Regex.Match(b.Html, "S5<.*?yxxzkssj<.*?name=\"([^\"]*\\$rdosyzt)\"", RegexOptions.Singleline).Groups[1].Value;
			b.Post(new Dictionary<string, string> { { row, "0" } }, null, b.Shown("保存"));
			Assert.Equal("保存成功！", AdmissionsSite.Alert(b));
			b.Get("Web/SystemManage/UseEdit.aspx");
			// drodw ties the new user to the closed college, so the page is opened as one of that
			// college's users.
			b.Post(new Dictionary<string, string> { { "txtyhh", user }, { "txtxm", "院系秘书" }, { "txtPass", "pw" }, { "drodw", college }, { "drpyhz", "01" } }, null, "cmdAdd");
			Browser clerk = site.Staff(user, "pw");
			clerk.Get("Web/Enrollment/CollegeCandidatePage.aspx");
			Assert.Equal("该功能已关闭,请与招生办联系！", AdmissionsSite.Alert(clerk));
		}

		[Fact]
		public void Admissions2_a_subject_groups_supervisor_is_added_and_removed_by_the_words_of_his_list()
		{
			Browser b = site.Staff();
			string[] cm = site.DoctoralCollegeAndMajor(b);
			// The second supervisor code the helper returns.
			string tutor = site.Supervisors(b)[1];
			b.Get("Web/Admissions2/ExamSubjectPage2.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", cm[0] } }, null, "CollegeDropDown");
			b.Post(new Dictionary<string, string> { { "MajorDropDown", cm[1] } }, null, "MajorDropDown");
			b.Post(new Dictionary<string, string>(), b.Shown("新增科目组"));
			b.Post(new Dictionary<string, string> { { "TutorList", tutor } }, b.Shown("添加导师"));
			// The tutor must become the first option of SelectedTutorList, and after 移除导师 the list
			// must hold no option at all.
			Assert.Matches("name=\"SelectedTutorList\"[^>]*>\\s*<option[^>]*value=\"" + tutor + "\"", b.Html);
			b.Post(new Dictionary<string, string> { { "SelectedTutorList", tutor } }, b.Shown("移除导师"));
			Assert.DoesNotMatch("name=\"SelectedTutorList\"[^>]*>\\s*<option", b.Html);
		}

		[Fact]
		public void A_notice_without_a_title_is_refused_by_发布()
		{
			Browser b = site.Staff();
			b.Get("Web/tzgg/tzgg_add.aspx");
			b.Post(new Dictionary<string, string> { { "txtContext", "请准时参加" } }, null, b.Shown("发布"));
			// Here the alert text is read straight from the page's script, up to the first quote.
			Assert.Equal("标题不能为空！", Regex.Match(b.Html, "alert\\('([^']*)'").Groups[1].Value);
		}
	}
}
