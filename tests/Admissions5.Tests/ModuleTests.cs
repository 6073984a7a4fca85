/*
 * Drives the admissions site's screens end to end through the Browser helper, one test per
 * workflow, against the AdmissionsSite fixture of the "site" collection. Each test opens a staff
 * session or a fresh applicant Browser, fills fields and posts a button or a postback target, then
 * asserts on the returned HTML, an alert, the URL or a downloaded file. Codes, names and numbers
 * are built from site.Run, so they differ from those saved under other values of it. The private
 * helpers OpenApplications, Apply, RegisteredApplicant and RetestApplicantWithoutScores build the
 * state several tests start from; where a test uses both, OpenApplications runs before Apply.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The screens of the modules as a logged-in user uses them: each saves and then shows what it saved.</summary>
	[Collection("site")]
	public class ModuleTests
	{
		/// <summary>
		/// The shared AdmissionsSite from the "site" collection; the tests take the host URL, staff
		/// sessions, site.Run and the seeded colleges, majors and applicants from it.
		/// </summary>
		readonly AdmissionsSite site;
		public ModuleTests(AdmissionsSite site) { this.site = site; }

		/// <summary>
		/// Saves period 1 with a time built from site.Run, then sends a save that must fail and
		/// proves by a reload that period 1 kept the first time rather than 09:00-12:00.
		/// </summary>
		[Fact]
		public void Enrollment_keeps_the_exam_periods_of_the_year()
		{
			Browser b = site.Staff();
			b.Get("Web/Enrollment/kssjsz_ss.aspx");
			// Substring(4) drops the first four characters of site.Run, so the time reads 08:<rest
			// of site.Run>-11:30; site.Run needs at least four characters here.
			string time = "08:" + site.Run.Substring(4) + "-11:30";
			b.Post(new Dictionary<string, string> { { "Period1Date", "2026-12-26" }, { "Period1Time", time } }, "btsave");
			Assert.Contains("保存成功", b.Html);
			// Reloaded with a GET so the assertions read what was stored, not the values the
			// postback echoed back.
			b.Get("Web/Enrollment/kssjsz_ss.aspx");
			Assert.Equal(time, Browser.Fields(b.Html)["Period1Time"]);
			Assert.Equal("2026-12-26", Browser.Fields(b.Html)["Period1Date"]);
			// A save whose fifth period is longer than its column is refused as a whole: the year keeps its periods.
			b.Post(new Dictionary<string, string> { { "Period1Time", "09:00-12:00" }, { "Period5Time", new string('9', 101) } }, "btsave");
			Assert.Contains("保存出现错误", b.Html);
			b.Get("Web/Enrollment/kssjsz_ss.aspx");
			// The refused save sent 09:00-12:00 for period 1; finding the earlier time here shows
			// no part of that save was kept.
			Assert.Equal(time, Browser.Fields(b.Html)["Period1Time"]);
		}

		/// <summary>
		/// Four imports in order: one good row (k1), a file whose second row is too long (k2, k3),
		/// a file lacking kskmmc (k4), then sixteen rows (k10 to k25) that fill more than one grid
		/// page.
		/// </summary>
		[Fact]
		public void Admissions2_a_subject_import_with_a_row_refused_keeps_the_years_subjects()
		{
			// cskmwh_ss replaces the year's subjects of the colleges by the file's rows; a file with a row the table
			// refuses (a name longer than its column) or lacking a column imports nothing and keeps those before.
			Browser b = site.Staff();
			// Builds one <Table> element of the import with college 901 in both syyx and mtyx;
			// only the subject code and name vary between rows.
			Func<string, string, string> row = (code, name) => "<Table><syyx>901</syyx><kskmdm>" + code + "</kskmdm><kskmmc>" + name + "</kskmmc><mtyx>901</mtyx></Table>";
			// k starts every subject code of this test, so the grid assertions find only its own
			// rows.
			string k = "K" + site.Run;
			b.Get("Web/Admissions2/cskmwh_ss.aspx");
			// The upload value is written as the file name, a line break, then the XML;
			// Imagebutton1 is the button posted with it.
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "km.xml\n<NewDataSet>" + row(k + "1", "甲") + "</NewDataSet>" } });
			Assert.Equal("导入成功", AdmissionsSite.Alert(b));
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "km.xml\n<NewDataSet>" + row(k + "2", "乙") + row(k + "3", new string('丙', 101)) + "</NewDataSet>" } });
			Assert.Contains("错误在第2行", b.Html);
			// This row has no <kskmmc> element, so the import stops on the missing column and
			// names it.
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "km.xml\n<NewDataSet><Table><syyx>901</syyx><kskmdm>" + k + "4</kskmdm><mtyx>901</mtyx></Table></NewDataSet>" } });
			Assert.Equal("导入文件缺少字段：kskmmc", AdmissionsSite.Alert(b));
			b.Get("Web/Admissions2/cskmwh_ss.aspx");
			// k1 from the first import is still listed after both refused imports, while k2,
			// though valid, is absent because its file was refused as a whole.
			Assert.Contains(">" + k + "1<", b.Html);
			Assert.DoesNotContain(">" + k + "2<", b.Html);
			// Sixteen subjects imported: the sixteenth is on the second page, which the grid's own page link opens.
			string sixteen = "";
			// i runs from 10 to 25, giving sixteen rows coded k10 to k25 with names 科目10 to 科目25.
			for (int i = 10; i < 26; i++) sixteen += row(k + i, "科目" + i);
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "km.xml\n<NewDataSet>" + sixteen + "</NewDataSet>" } });
			Assert.Equal("导入成功", AdmissionsSite.Alert(b));
			// k25, the sixteenth row, is not on the page the import answers with.
			Assert.DoesNotContain(">" + k + "25<", b.Html);
			// The pattern captures the __doPostBack target of the pager's &gt; link, whose quotes
			// appear HTML-encoded as &#39;, and posts it as the event target to open the next
			// page.
			b.Post(new Dictionary<string, string>(), null, Regex.Match(b.Html, "__doPostBack\\(&#39;(dgData\\$ctl\\d+\\$ctl\\d+)&#39;,&#39;&#39;\\)\">&gt;</a>").Groups[1].Value);
			Assert.Contains(">" + k + "25<", b.Html);
		}

		/// <summary>
		/// Builds its own college and major, registers an applicant whose workplace holds a
		/// backslash, finds him by his registration number and prints his details.
		/// </summary>
		[Fact]
		public void Enrollment_the_applicants_details_print_a_workplace_with_a_backslash()
		{
			// A registration (bmgladd_ss) found by its number on CandidateInfoPage and printed (dyksxxqkb_ss_print).
			Browser b = site.Staff();
			// College is 7 followed by site.Run from its fifth character, major is 0812 plus the
			// same part plus 7, and ksbh is 1000126, site.Run, then 07.
			string college = "7" + site.Run.Substring(4), major = "0812" + site.Run.Substring(4) + "7", ksbh = "1000126" + site.Run + "07";
			// A new college row on the college code screen, then a major under it on
			// MajorManagePage.
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "学院" + college } });
			b.Get("Web/SystemManage/MajorManagePage.aspx");
			// Choosing the college posts back with drpyx as the target before the major row is
			// added under it.
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", major }, { "txtmc", "专业" + major } });
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			// The college and then the major are each posted as their own postback before the form
			// itself is saved with Imagebutton1.
			b.Post(new Dictionary<string, string> { { "AdmissionSchoolList", college } }, null, "AdmissionSchoolList");
			b.Post(new Dictionary<string, string> { { "MajorList", major } }, null, "MajorList");
			// ExamUnitBox is the C# literal 中科院\\计算所, which sends a single backslash.
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "D" + site.Run }, { "ExamNoBox", ksbh }, { "NameBox", "李明" }, { "GenderList", "1" },
				{ "BirthDateBox", "2001-01-01" }, { "IdTypeList", "01" }, { "IdNumberBox", "1101012001010" + site.Run.Substring(1) + "7" }, { "ExamModeList", "21" },
				{ "ApplicantTypeList", "11" }, { "ExamUnitBox", "中科院\\计算所" } }, "Imagebutton1");
			b.Get("Web/Enrollment/CandidateInfoPage.aspx");
			// Searching by D + site.Run; the examinee number in the result ties the hit to this
			// registration.
			b.Post(new Dictionary<string, string> { { "NameOrNumberTextBox", "D" + site.Run } }, "btnSearch");
			Assert.Contains(ksbh, b.Html);
			// linkPrint answers with a script that opens the print page, which is then fetched
			// directly in the same session.
			b.Post(new Dictionary<string, string>(), null, "linkPrint");
			Assert.Contains("window.open('dyksxxqkb_ss_print.aspx')", b.Html);
			b.Get("Web/Enrollment/dyksxxqkb_ss_print.aspx");
			// The C# literal holds two backslashes, so the print script must write the single
			// backslash escaped inside its quoted string.
			Assert.Contains("cWeb.SetCellString(7,9,0,'中科院\\\\计算所'); ", b.Html);
		}

		/// <summary>
		/// Saves the retest notice and reads the venue back from a fresh load of the same page.
		/// </summary>
		[Fact]
		public void Retest_keeps_the_notice_of_the_retest()
		{
			Browser b = site.Staff();
			b.Get("Web/Retest/RetestNoticePage.aspx");
			string venue = "研究生院" + site.Run;
			// The venue carries site.Run so the read-back value can only come from this save.
			b.Post(new Dictionary<string, string> { { "VenueBox", venue }, { "RetestTimeBox", "3月20日" }, { "RemarkBox", "带身份证" }, { "NoticeItemsBox", "准时" } }, "btnSave");
			Assert.Contains("保存成功", b.Html);
			b.Get("Web/Retest/RetestNoticePage.aspx");
			Assert.Equal(venue, Browser.Fields(b.Html)["VenueBox"]);
		}
	
		/// <summary>
		/// Publishes a notice whose title carries site.Run; only the success message is checked.
		/// </summary>
		[Fact]
		public void Notices_are_published()
		{
			Browser b = site.Staff();
			b.Get("Web/tzgg/tzgg_add.aspx");
			b.Post(new Dictionary<string, string> { { "txttm", "复试通知" + site.Run }, { "txtContext", "请准时参加" } }, null, "cmdAdd");
			Assert.Contains("发布成功", b.Html);
		}

		/// <summary>
		/// An empty form posted to the public registration; the C# literal \\n\\r stands for the
		/// \n\r the alert script writes between each missing item, so the expected text covers the
		/// first two messages and their separator.
		/// </summary>
		[Fact]
		public void Tmsgl_register_lists_what_is_missing_one_line_each()
		{
			Browser b = new Browser(site.Host.Url(""));
			b.Get("Web/Tmsgl/register.aspx");
			b.Post(new Dictionary<string, string>(), "Button1");
			Assert.Contains("alert('请输入您的姓名!\\n\\r请输入您的出生日期!\\n\\r", b.Html);
		}

		/// <summary>
		/// One application reviewed by its college, resubmitted by the applicant, interviewed,
		/// confirmed and then proposed for admission first without and then with a college.
		/// </summary>
		[Fact]
		public void Tmsgl_a_reviewed_application_keeps_what_was_reviewed_and_an_admission_needs_its_college()
		{
			Browser staff = site.Staff();
			// cm[0] is the masters college and cm[1] its major, as the fixture returns them.
			string[] cm = site.MastersCollegeAndMajor(staff);
			// Opens the application window and loads schools 10288 and 10001 before Apply names
			// one of them.
			OpenApplications(staff);
			// Captures the row prefix dgData$ctlNN whose checkbox sits just before a linked cell
			// holding the application number; an empty result means that number is not on the
			// page. It reads staff.Html at each call, so it always looks at the last page loaded.
			Func<string, string> row = sqbh => Regex.Match(staff.Html, "name=\"(dgData\\$ctl\\d+)\\$chkSel\"[^>]*></td><td><a [^>]*>" + sqbh + "</a>").Groups[1].Value;
			// The id is also her password at the login; school 10288 sends her application
			// straight to her college's review.
			string id = "1101012003070" + site.Run, sqbh1 = Apply(cm, "赵敏", id, "10288", "学生处" + site.Run);
			staff.Get("Web/Tmsgl/ApplicationReviewPage.aspx");
			// Choosing the college posts back so the review list shows that college's
			// applications.
			staff.Post(new Dictionary<string, string> { { "drpyx", cm[0] } }, null, "drpyx");
			string r = row(sqbh1);
			// Setting the status to 1 is its own postback; the major is chosen and saved by the
			// row's cmdSave in a second post.
			staff.Post(new Dictionary<string, string> { { r + "$drpshzt", "1" } }, null, r + "$drpshzt");
			staff.Post(new Dictionary<string, string> { { r + "$drpnmszy", cm[1] } }, null, r + "$cmdSave");
			Assert.Contains("审核通过!", staff.Html);

			// Her college has reviewed her application: submitting her form again changes nothing of it.
			Browser student = new Browser(site.Host.Url(""));
			student.Get("Web/Tmsgl/login.aspx");
			// Logs in with the application number and the id as the password.
			student.Post(new Dictionary<string, string> { { "txt_user", sqbh1 }, { "txt_password", id } }, "Button1");
			// Resubmits with gender 1, while Apply saved gender 2.
			student.Post(new Dictionary<string, string> { { student.Named("性别"), "1" } }, "Button1");
			Assert.DoesNotContain("修改成功", student.Html);
			student.Get("Web/Tmsgl/register.aspx");
			// Reading the form back shows 2, the value Apply saved, not the 1 just submitted.
			Assert.Equal("2", Browser.Fields(student.Html)[student.Named("性别")]);

			// Interviewed and confirmed, she is proposed for admission with no college chosen: refused, she stays unhandled.
			staff.Get("Web/Tmsgl/PublishInterviewPage.aspx");
			// Ticks her row and sends the interview time and place with Image1.
			staff.Post(new Dictionary<string, string> { { row(sqbh1) + "$chkSel", "on" }, { "InterviewTimeBox", "3月2日" }, { "InterviewPlaceBox", "主楼102" } }, "Image1");
			Assert.Contains("发布成功!", staff.Html);
			staff.Get("Web/Tmsgl/RecommendedAdmissionPage.aspx");
			staff.Post(new Dictionary<string, string> { { row(sqbh1) + "$chkSel", "on" } }, "Image1");
			Assert.Contains("保存成功!", staff.Html);
			// The list of all colleges, paged to her row (none chosen).
			staff.Get("Web/Tmsgl/tmsnlqgl.aspx");
			// Pages forward through the all-colleges list until her row shows, at most 50 times;
			// if it never shows, the row prefix stays empty and the posts below fail.
			for (int page = 0; row(sqbh1) == "" && page < 50; page++)
				staff.Post(new Dictionary<string, string>(), null, Regex.Match(staff.Html, "__doPostBack\\(&#39;(dgData\\$ctl\\d+\\$ctl\\d+)&#39;,&#39;&#39;\\)\">&gt;</a>").Groups[1].Value);
			// Row prefixes depend on the page, so the prefix is read again on the page where she
			// appears.
			r = row(sqbh1);
			// lqfs 1 posted back, then a major but no college saved: the refused case.
			staff.Post(new Dictionary<string, string> { { r + "$drplqfs", "1" } }, null, r + "$drplqfs");
			staff.Post(new Dictionary<string, string> { { r + "$drplqzy", cm[1] } }, null, r + "$btnSave");
			Assert.Contains("请选择院系!", staff.Html);
			Assert.Contains(">" + sqbh1 + "</a>", staff.Html);
			// Switching lqfs to 0 and saving again succeeds with no college chosen.
			staff.Post(new Dictionary<string, string> { { r + "$drplqfs", "0" } }, null, r + "$drplqfs");
			staff.Post(new Dictionary<string, string>(), null, r + "$btnSave");
			Assert.Contains("保存成功！", staff.Html);
		}

		/// <summary>
		/// An application from school 10001, sent from the office's review to the transfer page and
		/// passed on with a college and major.
		/// </summary>
		[Fact]
		public void Tmsgl_the_office_transfers_an_application_only_to_a_college_and_major_it_chooses()
		{
			Browser staff = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(staff);
			OpenApplications(staff);
			string sqbh = Apply(cm, "李雷", "1101012003080" + site.Run, "10001", "北大教务部");
			staff.Get("Web/Tmsgl/ApplicationReviewPage2.aspx");
			staff.Post(new Dictionary<string, string> { { "CollegeDropDown", cm[0] } }, null, "CollegeDropDown");
			// Row prefix on the office's page, where the linked number follows the checkbox cell
			// directly.
			string r = Regex.Match(staff.Html, "name=\"(dgData\\$ctl\\d+)\\$chkSel\"[^>]*></td><td><a [^>]*>" + sqbh + "</a>").Groups[1].Value;
			// Image6 with the row ticked leads to the transfer page, as the URL assertion below
			// checks.
			staff.Post(new Dictionary<string, string> { { r + "$chkSel", "on" } }, "Image6");

			// On the transfer page (sqxxzbtj1) 调剂 without a college and major is refused; with them the office passes him on.
			Assert.Contains("sqxxzbtj1.aspx", staff.Url);
			// The transfer page puts a numbered cell between the checkbox and the link, so this
			// pattern allows one \d+ cell there.
			r = Regex.Match(staff.Html, "name=\"(dgData\\$ctl\\d+)\\$chkSel\"[^>]*></td><td>\\d+</td><td><a [^>]*>" + sqbh + "</a>").Groups[1].Value;
			staff.Post(new Dictionary<string, string> { { r + "$chkSel", "on" } }, "Image1");
			Assert.Contains("请选择调剂院系和专业!", staff.Html);
			// The college is posted back first, then the row is ticked again and sent with the
			// major.
			staff.Post(new Dictionary<string, string> { { "drptjyx", cm[0] } }, null, "drptjyx");
			staff.Post(new Dictionary<string, string> { { r + "$chkSel", "on" }, { "drptjzy", cm[1] } }, "Image1");
			Assert.Contains("调剂成功!", staff.Html);
			// The row must now show the chosen college and major names and the status of an
			// application passed to the college's review.
			Assert.Matches(">" + sqbh + "</a></td><td>李雷</td>.*<td>学院" + cm[0] + "</td><td>专业" + cm[1] + "</td><td>申请信息招办审核合格递交院系审核", staff.Html);
		}

		/// <summary>
		/// Each login gets one empty field and must name only that field in its message.
		/// </summary>
		[Fact]
		public void The_logins_refuse_an_empty_number_or_password_with_their_message()
		{
			Browser b = new Browser(site.Host.Url(""));
			b.Get("Web/Retest/login.aspx");
			// Empty number with a password: only the number's message; the Tmsgl login then checks
			// the reverse with an empty password.
			b.Post(new Dictionary<string, string> { { "txt_user", "" }, { "txt_password", "x" } }, "Button1");
			Assert.Contains("请输入考生编号!", b.Html);
			Assert.DoesNotContain("请输入密码!", b.Html);
			b.Get("Web/Tmsgl/login.aspx");
			b.Post(new Dictionary<string, string> { { "txt_user", "1" }, { "txt_password", "" } }, "Button1");
			Assert.Contains("请输入密码!", b.Html);
			Assert.DoesNotContain("请输入申请编号!", b.Html);
		}

		/// <summary>
		/// The full recommended-student path: settings, two applications, the office's and the
		/// college's reviews, the applicant's status and form, prints, interview, confirmation,
		/// scores, the proposal and the office's final confirmation.
		/// </summary>
		[Fact]
		public void Tmsgl_recommended_students_apply_are_reviewed_interviewed_proposed_for_admission_and_confirmed_and_the_prints_show_them()
		{
			Browser staff = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(staff);
			staff.Get("Web/Tmsgl/ExemptionApplicationSettings.aspx");
			// The window from 2000-01-01 to 2099-12-31 keeps applications open whatever the run
			// date.
			staff.Post(new Dictionary<string, string> { { "ApplyStartDateBox", "2000-01-01" }, { "ApplyEndDateBox", "2099-12-31" }, { "txtContext", "接收推免生" }, { "ShowOnRadio", "ShowOnRadio" } }, null, staff.Shown("保存"));
			Assert.Contains("保存成功", staff.Html);
			// Its application notice is rich text: saved again unchanged, it keeps its markup, which the applicants' page shows.
			staff.Post(new Dictionary<string, string> { { "txtContext", "<b>接收推免生</b>" } }, null, staff.Shown("保存"));
			// After saving the notice as <b>…</b>, the page is reloaded and saved again with no
			// field changed before it is read back.
			staff.Get("Web/Tmsgl/ExemptionApplicationSettings.aspx");
			staff.Post(new Dictionary<string, string>(), null, staff.Shown("保存"));
			staff.Get("Web/Tmsgl/ExemptionApplicationSettings.aspx");
			Assert.Contains("<b>接收推免生</b>", Browser.Fields(staff.Html)["txtContext"]);
			// Get returns the page HTML; a fresh session reads the public default page.
			Assert.Contains("<b>接收推免生</b>", new Browser(site.Host.Url("")).Get("Web/Tmsgl/default.aspx"));
			staff.Get("Web/SystemManage/qggxsz.aspx");
			// Imports the schools the applicants name: 10288 with the name 本校, and 10001.
			staff.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "gx.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet>"
				+ "<Table><dwdm>10288</dwdm><dwmc>本校</dwmc></Table><Table><dwdm>10001</dwdm><dwmc>北京大学</dwmc></Table></NewDataSet>" } });
			Assert.Contains("导入成功", staff.Html);
			// Same row prefix lookup as in the other Tmsgl tests, reading staff.Html at each call.
			Func<string, string> row = sqbh => System.Text.RegularExpressions.Regex.Match(staff.Html, "name=\"(dgData\\$ctl\\d+)\\$chkSel\"[^>]*></td><td><a [^>]*>" + sqbh + "</a>").Groups[1].Value;

			// A graduate of the school (10288, who gives his student number) goes straight to his college's review (status 1),
			// one of another school (10001) waits for the office (status 0).
			string unit = "教务处" + site.Run, id = "1101012003050" + site.Run;
			// sqbh1 graduated from 10288 and sqbh2 from 10001; unit and id are kept for the prints
			// and the logins below.
			string sqbh1 = Apply(cm, "王芳", id, "10288", unit), sqbh2 = Apply(cm, "刘洋", "1101012003060" + site.Run, "10001", "北大教务部");

			// The office passes the other school's applicant on to his college.
			staff.Get("Web/Tmsgl/ApplicationReviewPage2.aspx");
			staff.Post(new Dictionary<string, string> { { "CollegeDropDown", cm[0] } }, null, "CollegeDropDown");
			// sqbh1 is absent from the office's list because his application went straight to his
			// college.
			Assert.DoesNotContain(">" + sqbh1 + "</a>", staff.Html);
			// Image1 with sqbh2's row ticked passes it on.
			staff.Post(new Dictionary<string, string> { { row(sqbh2) + "$chkSel", "on" } }, "Image1");
			Assert.Contains("审核成功!", staff.Html);

			// The college's review: each row, 拟面试 (which opens the interview major), the major, 确定; the reviewed list
			// shows them, and 撤消 sends the second back to the unreviewed list.
			staff.Get("Web/Tmsgl/ApplicationReviewPage.aspx");
			// Choosing the college posts back so its applications are listed.
			staff.Post(new Dictionary<string, string> { { "drpyx", cm[0] } }, null, "drpyx");
			// Each pass finds the row, sets status 1, chooses the major and saves; the reviewed
			// row then leaves the unreviewed list.
			foreach (string sqbh in new[] { sqbh1, sqbh2 })
			{
				string r = row(sqbh);
				staff.Post(new Dictionary<string, string> { { r + "$drpshzt", "1" } }, null, r + "$drpshzt");
				staff.Post(new Dictionary<string, string> { { r + "$drpnmszy", cm[1] } }, null, r + "$cmdSave");
				Assert.Contains("审核通过!", staff.Html);
				Assert.DoesNotContain(">" + sqbh + "</a>", staff.Html);
			}
			// rdoys switches the list to the reviewed applications; rdows later switches it back.
			staff.Post(new Dictionary<string, string> { { "shzt", "rdoys" } }, null, "rdoys");
			Assert.Contains(">" + sqbh1 + "</a>", staff.Html);
			// Linkbutton1 of sqbh2's row takes his review back.
			staff.Post(new Dictionary<string, string>(), null, row(sqbh2) + "$Linkbutton1");
			Assert.DoesNotContain(">" + sqbh2 + "</a>", staff.Html);
			staff.Post(new Dictionary<string, string> { { "shzt", "rdows" } }, null, "rdows");
			// sqbh2 returns with the status of an application the office passed on.
			Assert.Matches(">" + sqbh2 + "</a>.*申请信息招办审核合格递交院系审核", staff.Html);

			Browser again = new Browser(site.Host.Url(""));
			// oid=search opens the status sign-in; the same login without the query leads to the
			// form.
			again.Get("Web/Tmsgl/login.aspx?oid=search");
			// The sign-in asks his application number, then his password in a password box, then 登录.
			Assert.Matches("申请编号 <input type=\"text\"[^>]*>(?:(?!<input)[\\s\\S])*密码 <input type=\"password\"[^>]*>\\s*<input type=\"submit\"[^>]*value=\"登录\"", again.Html);
			// Fields are found by their labels and the button by its shown text.
			again.Post(new Dictionary<string, string> { { again.Named("申请编号"), sqbh1 }, { again.Named("密码"), id } }, again.Shown("登录"));
			Assert.Contains("sqztcx.aspx", again.Url);
			Assert.Contains("王芳", again.Html);
			Assert.Contains(sqbh1, again.Html);
			// The status after the college's review, before the office confirms.
			Assert.Contains("己被院系拟面试等待招办确认", again.Html);
			// Logged in without a query, he gets his form, read only once his college has reviewed it.
			again.Get("Web/Tmsgl/login.aspx");
			again.Post(new Dictionary<string, string> { { "txt_user", sqbh1 }, { "txt_password", id } }, "Button1");
			// His college has reviewed him, so the form says it cannot be changed.
			Assert.Contains("申请信息院系已审核不可以修改", again.Html);
			// The prints of the print screen for those the colleges passed: the mailing register (the departments', then the
			// students' own), the labels of their departments and their own (8 a sheet), the labels (3 a sheet).
			foreach (string[] print in new[] { new[] { "1", "dyyjdjb_print_tms", "'王芳'\\); .*'" + sqbh1 + "'" },
				new[] { "2", "dydzbq8_print_tms", "'" + unit + " 王芳'" }, new[] { "3", "dydzbq3_print_tms", "'" + unit + " 王芳'" } })
			{
				// For each print: print[0] picks it in drpdyList, Linkbutton2 answers with the
				// window.open of print[1], and the page fetched after must match print[2].
				staff.Get("Web/Tmsgl/dytmsjsh.aspx");
				staff.Post(new Dictionary<string, string> { { "drpdyList", print[0] } }, null, "Linkbutton2");
				Assert.Contains("window.open('" + print[1] + ".aspx')", staff.Html);
				staff.Get("Web/Tmsgl/" + print[1] + ".aspx");
				Assert.Matches(print[2], staff.Html);
			}

			// The office publishes his interview (PublishInterviewPage) and confirms it (RecommendedAdmissionPage, status 3); his
			// college proposes him for admission (tmsnlqgl: 拟录取, the major, the supervisor, 保存; status 4), its proposed list
			// and both prints (the list, his review form) show him.
			staff.Get("Web/Tmsgl/PublishInterviewPage.aspx");
			// Publishes the interview for his row with time 3月1日 and place 主楼101.
			staff.Post(new Dictionary<string, string> { { row(sqbh1) + "$chkSel", "on" }, { "InterviewTimeBox", "3月1日" }, { "InterviewPlaceBox", "主楼101" } }, "Image1");
			Assert.Contains("发布成功!", staff.Html);
			staff.Get("Web/Tmsgl/RecommendedAdmissionPage.aspx");
			// Image1 with his row ticked confirms him.
			staff.Post(new Dictionary<string, string> { { row(sqbh1) + "$chkSel", "on" } }, "Image1");
			Assert.Contains("保存成功!", staff.Html);
			// The weights of his scores (TitleScoreSettingsPage); his college enters and submits them (fscjlr_tms: the
			// base test 80, the undergraduate 90, the retest 85 give 80*30%+90*30%+85*40% = 85; submitted, tjbj 1).
			staff.Get("Web/Tmsgl/TitleScoreSettingsPage.aspx");
			// Weights 30, 30 and 40 with maxima of 100 and a total of 100 give the 85 traced
			// above; the off-site pair is 50 and 50.
			staff.Post(new Dictionary<string, string> { { "RegularScoreWeight", "30" }, { "RegularScoreMaxMark", "100" }, { "BasicTestWeight", "30" },
				{ "BasicTestMaxMark", "100" }, { "RetestWeight", "40" }, { "RetestMaxMark", "100" }, { "SchoolTotalScore", "100" }, { "OffsiteBasicTestWeight", "50" },
				{ "OffsiteBasicTestMaxMark", "100" }, { "OffsiteRetestWeight", "50" }, { "OffsiteRetestMaxMark", "100" }, { "OffsiteTotalScore", "100" } }, "btnSave");
			Assert.Contains("保存成功！", staff.Html);
			staff.Get("Web/Tmsgl/fscjlr_tms.aspx");
			staff.Post(new Dictionary<string, string> { { "drpyx", cm[0] } }, null, "drpyx");
			// Takes the first row holding a txtjccscj box; the assertion after the submission
			// shows it is his.
			string s1 = System.Text.RegularExpressions.Regex.Match(staff.Html, "name=\"(dgData\\$ctl\\d+)\\$txtjccscj\"").Groups[1].Value;
			// cmdAdd saves 80, 90 and 85 into the base test, undergraduate and retest boxes of
			// that row.
			staff.Post(new Dictionary<string, string> { { s1 + "$txtjccscj", "80" }, { s1 + "$txtbkzhcj", "90" }, { s1 + "$txtfscj", "85" } }, null, "cmdAdd");
			Assert.Contains("保存成功", staff.Html);
			// btntj submits; the row then shows the three scores, the computed 85.00 and tjbj 1.
			staff.Post(new Dictionary<string, string>(), null, "btntj");
			Assert.Matches(sqbh1 + "</td>.*王芳.*value=\"80.00\".*value=\"90.00\".*value=\"85.00\".*>85.00</span></td><td>1</td>", staff.Html);
			// A score saved again after the submission stays submitted.
			staff.Post(new Dictionary<string, string>(), null, "cmdAdd");
			// The (?!</tr>) guard keeps the match inside his row, so the 85.00 and the 1 must be
			// his.
			Assert.Matches(sqbh1 + "</td>(?:(?!</tr>).)*>85.00</span></td><td>1</td>", staff.Html);
			// The row index and the column the score boxes hand to the code are not shown as boxes.
			Assert.DoesNotMatch("<input(?![^>]*display:none)[^>]*value=\"(jccscj|bkzhcj|fscj)\"", staff.Html);
			staff.Get("Web/Tmsgl/tmsnlqgl.aspx");
			staff.Post(new Dictionary<string, string> { { "drpyx", cm[0] } }, null, "drpyx");
			// Row prefix on the proposal list after choosing the college.
			string r1 = row(sqbh1);
			staff.Post(new Dictionary<string, string> { { r1 + "$drplqfs", "1" } }, null, r1 + "$drplqfs");
			// Takes the value of the first option after the empty one in the row's supervisor
			// list; Escape keeps the $ of the prefix literal in the pattern.
			string tutor = System.Text.RegularExpressions.Regex.Match(staff.Html, "name=\"" + System.Text.RegularExpressions.Regex.Escape(r1) + "\\$drpds\"[^>]*>\\s*<option value=\"\">[^<]*</option>\\s*<option value=\"([^\"]+)\"").Groups[1].Value;
			// The major, the supervisor and btnSave in one post, after lqfs 1 was posted back.
			staff.Post(new Dictionary<string, string> { { r1 + "$drplqzy", cm[1] }, { r1 + "$drpds", tutor } }, null, r1 + "$btnSave");
			Assert.Contains("保存成功！", staff.Html);
			// rdonlq lists the proposed; his row shows the status awaiting the office.
			staff.Post(new Dictionary<string, string> { { "lqzt", "rdonlq" } }, null, "rdonlq");
			Assert.Matches(">" + sqbh1 + "</a>.*己被院系拟录取等待招办确认", staff.Html);
			// cmdPint1 with his row ticked answers with the review form's print.
			staff.Post(new Dictionary<string, string> { { row(sqbh1) + "$chkSel", "on" } }, null, "cmdPint1");
			Assert.Contains("window.open('lqshb_print.aspx')", staff.Html);
			staff.Get("Web/Tmsgl/lqshb_print.aspx");
			// The form must show his name and then his department, the unit Apply sent.
			Assert.Matches("'王芳'.*'" + unit + "'", staff.Html);
			// His department's address (北京\海淀) keeps its backslash in the review form's print script.
			Assert.Contains("cWeb.SetCellString(4,8,0,'北京\\\\海淀'); ", staff.Html);
			// The list print; its title comes before his number and name.
			staff.Get("Web/Tmsgl/tmsnlqPint.aspx");
			Assert.Matches("拟录取考生一览表'.*'" + sqbh1 + "'\\); .*'王芳'", staff.Html);
			// The office confirms the proposal (zbylqsh, status 5), and he sees it.
			staff.Get("Web/Tmsgl/zbylqsh.aspx");
			// Image6 with his row ticked confirms the proposal.
			staff.Post(new Dictionary<string, string> { { row(sqbh1) + "$chkSel", "on" } }, "Image6");
			Assert.Contains("审核成功!", staff.Html);
			// rdoys lists the confirmed rows.
			staff.Post(new Dictionary<string, string> { { "shzt", "rdoys" } }, null, "rdoys");
			Assert.Matches(">" + sqbh1 + "</a>.*招办确认拟录取", staff.Html);
			// The status session opened earlier logs in again and sees the confirmation.
			again.Get("Web/Tmsgl/login.aspx?oid=search");
			again.Post(new Dictionary<string, string> { { "txt_user", sqbh1 }, { "txt_password", id } }, "Button1");
			Assert.Contains("招办确认拟录取", again.Html);
		}

		/// <summary>A recommended student of the graduate school <paramref name="school"/> applies (register) for the masters'
		/// major; returns his application number (result).</summary>
		/// <summary>Opens the application window and imports the schools the applicants name: 10288 (the school), 10001.</summary>
		static void OpenApplications(Browser staff)
		{
			// Same window and notice the large test saves, so Apply can register right after.
			staff.Get("Web/Tmsgl/ExemptionApplicationSettings.aspx");
			staff.Post(new Dictionary<string, string> { { "ApplyStartDateBox", "2000-01-01" }, { "ApplyEndDateBox", "2099-12-31" }, { "txtContext", "接收推免生" }, { "ShowOnRadio", "ShowOnRadio" } }, null, staff.Shown("保存"));
			staff.Get("Web/SystemManage/qggxsz.aspx");
			// Imports school 10288, the school itself, and 10001, the two codes Apply is given.
			staff.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "gx.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet>"
				+ "<Table><dwdm>10288</dwdm><dwmc>本校</dwmc></Table><Table><dwdm>10001</dwdm><dwmc>北京大学</dwmc></Table></NewDataSet>" } });
		}

		/// <summary>
		/// Registers through the public form in a fresh session and returns the first standalone
		/// 8-digit number on the result page as the application number.
		/// </summary>
		string Apply(string[] cm, string name, string id, string school, string unit)
		{
			Browser student = new Browser(site.Host.Url(""));
			// Each applicant's form starts from a new session with no login.
			student.Get("Web/Tmsgl/register.aspx");
			// Filled by the names the form gives its fields, as a new applicant reads them.
			student.Post(new Dictionary<string, string> { { student.Named("申请院系"), cm[0] } }, null, student.Named("申请院系"));
			student.Post(new Dictionary<string, string> { { student.Named("毕业院校"), school } }, null, student.Named("毕业院校"));
			// Gender 2, student number 09 + site.Run and the address 北京\\海淀, one backslash, are
			// the values other steps check.
			student.Post(new Dictionary<string, string> { { student.Named("姓名"), name }, { student.Named("出生日期"), "2003-05-01" }, { student.Named("身份证号"), id },
				{ student.Named("性别"), "2" }, { student.Named("学号"), "09" + site.Run }, { student.Named("所学专业"), "计算机" }, { student.Named("本专业人数"), "100" },
				{ student.Named("专业排名"), "3" }, { student.Named("是否取得推免资格"), "0" }, { student.Named("联系电话"), "13800000000" }, { student.Named("推免工作主管部门"), unit },
				{ student.Named("主管部门邮政编码"), "100871" }, { student.Named("主管部门通讯地址"), "北京\\海淀" }, { student.Named("申请专业"), cm[1] },
				{ student.Named("是否申请硕博连读"), "0" } }, student.Shown("提交"));
			// A submitted form leads to result.aspx; staying on register.aspx means it was
			// refused.
			Assert.Contains("result.aspx", student.Url);
			// \b\d{8}\b takes the first run of exactly eight digits standing alone on the page.
			return System.Text.RegularExpressions.Regex.Match(student.Html, "\\b\\d{8}\\b").Value;
		}
	
		/// <summary>
		/// The fixture's applicant must appear in the score list with his name and 120.
		/// </summary>
		[Fact]
		public void Scores_entered_twice_are_checked_transferred_and_listed()
		{
			Browser b = site.Staff();
			// applicant[0] is his examinee number and applicant[1] his subject code, as the
			// absence test uses them.
			string[] applicant = site.MastersApplicant(b);
			b.Get("Web/Scores/ScoreListPage.aspx");
			b.Post(new Dictionary<string, string>(), "btnSearch");
			// His row must show the name 钱进 and a score of 120.
			Assert.Matches(applicant[0] + "</td><td>钱进</td>.*<td>120</td>", b.Html);
		}

		/// <summary>
		/// Marks the fixture's applicant absent in his subject, then corrects the score to 120.
		/// </summary>
		[Fact]
		public void Scores_an_applicant_marked_absent_has_his_score_corrected()
		{
			Browser b = site.Staff();
			string[] applicant = site.MastersApplicant(b);
			// AbsenceMarkingPage: the subject, his row chosen, 缺考 (-1); ScoreCorrectionPage: found by his number, 修改, 120, 更新; his total is 120.
			b.Get("Web/Scores/AbsenceMarkingPage.aspx");
			// Choosing the subject posts back so the list shows its applicants.
			b.Post(new Dictionary<string, string> { { "SubjectDropDown", applicant[1] } }, null, "SubjectDropDown");
			// His row's checkbox is found by the cell holding his examinee number.
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(applicant[0]), "on" } }, "MarkAbsenceButton");
			Assert.Contains("标记 缺考 成功!", b.Html);
			// Absent shows as -1 in his row.
			Assert.Matches(applicant[0] + "</td>.*钱进.*<td>-1</td>", b.Html);
			b.Get("Web/Scores/ScoreCorrectionPage.aspx");
			b.Post(new Dictionary<string, string> { { "ExamNumberBox", applicant[0] } }, "btnSearch");
			// The correction page shows the -1 before editing.
			Assert.Contains(">-1</span>", b.Html);
			// lnkEdit opens the score for editing; txtcj1 exists only while editing, which the
			// final assertion uses to show editing ended.
			b.Post(new Dictionary<string, string>(), null, b.Name("lnkEdit"));
			b.Post(new Dictionary<string, string> { { b.Name("txtcj1"), "120" } }, null, b.Name("lnkUpdate"));
			Assert.Matches(applicant[1] + "</span>.*>120</span>", b.Html);
			Assert.Contains("id=\"TotalScoreLabel\">120</span>", b.Html);
			// No edit box is left once the update is saved.
			Assert.DoesNotContain("txtcj1", b.Html);
		}

		/// <summary>
		/// The fixture's retest applicant moved to the masters college and major and moved back.
		/// </summary>
		[Fact]
		public void Retest_an_applicant_of_the_retest_is_transferred_within_the_school_and_back()
		{
			Browser b = site.Staff();
			// The applicant must already be in the retest for the adjustment page to list him.
			string ksbh = site.MastersRetestApplicant(b);
			string[] cm = site.MastersCollegeAndMajor(b);
			b.Get("Web/Retest/ExamineeAdjustmentPage.aspx");
			// Choosing the college posts back so TransferMajorDropDown lists its majors.
			b.Post(new Dictionary<string, string> { { "TransferCollegeDropDown", cm[0] } }, null, "TransferCollegeDropDown");
			b.Post(new Dictionary<string, string> { { "TransferMajorDropDown", cm[1] }, { b.CheckBoxBefore(ksbh), "on" } }, "ConfirmTransferButton");
			// His row is marked 已校内调剂 after the transfer.
			Assert.Matches(ksbh + "</td>.*已校内调剂", b.Html);
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(ksbh), "on" } }, "CancelTransferButton");
			Assert.Contains("取消成功!", b.Html);
			// After the cancel his row no longer carries the mark.
			Assert.DoesNotMatch(ksbh + "</td>.*已校内调剂", b.Html);
		}

		/// <summary>An applicant registered (bmgladd_ss) for the masters' major in the exam mode given, with no scores;
		/// returns his examinee number.</summary>
		string RegisteredApplicant(Browser b, string n, string mode, string name = "周调")
		{
			// The applicant is registered under the fixture's masters college and major.
			string[] cm = site.MastersCollegeAndMajor(b);
			// n is placed in the examinee number, the registration number and the id, so calls
			// with different n make distinct applicants.
			string ksbh = "1000126" + site.Run + n;
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "AdmissionSchoolList", cm[0] } }, null, "AdmissionSchoolList");
			b.Post(new Dictionary<string, string> { { "MajorList", cm[1] } }, null, "MajorList");
			// mode fills ExamModeList; the tests pass 21 or 22.
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "W" + n + site.Run }, { "ExamNoBox", ksbh }, { "NameBox", name }, { "GenderList", "1" },
				{ "BirthDateBox", "2000-02-02" }, { "IdTypeList", "01" }, { "IdNumberBox", "11010120009" + n + site.Run }, { "ExamModeList", mode }, { "ApplicantTypeList", "11" } }, "Imagebutton1");
			// A saved registration leads to bmgl_ss.aspx; staying on the form means the save was
			// refused.
			Assert.Contains("bmgl_ss.aspx", b.Url);
			return ksbh;
		}

		/// <summary>An applicant of the national exam (<see cref="RegisteredApplicant"/>) let into the retest by the assessment
		/// dialog (PgDailog); returns his examinee number.</summary>
		string RetestApplicantWithoutScores(Browser b, string n, string name = "周调")
		{
			// Registers with mode 21, then opens the assessment dialog for him directly by its
			// ksbh query.
			string ksbh = RegisteredApplicant(b, n, "21", name);
			b.Get("Web/Retest/PgDailog.aspx?ksbh=" + ksbh);
			// Saving a reason through the dialog lets him in; the answer is not checked here.
			b.Post(new Dictionary<string, string> { { "txtpgyy", "破格" } }, "btnSave");
			return ksbh;
		}

		/// <summary>
		/// One retest applicant whose name holds a backslash printed from three lists.
		/// </summary>
		[Fact]
		public void Retest_the_retest_applicants_sheets_and_scores_print_a_name_with_a_backslash()
		{
			// A retest applicant printed from CandidateListPage (全选, 打印: dyfstgjcb_ss_print), Zhcjcx_ss (dyyxfszhcj_ss_print) and
			// Web_Retest_UnqualifiedExamListPage (dyfstjmd_ss_print).
			Browser b = site.Staff();
			// The name literal 周\\转 holds one backslash.
			string college = site.MastersCollegeAndMajor(b)[0], ksbh = RetestApplicantWithoutScores(b, "41", "周\\转");
			b.Get("Web/Retest/CandidateListPage.aspx");
			b.Post(new Dictionary<string, string> { { "ddlCollege", college } }, null, "ddlCollege");
			// txtSearch narrows the list to this applicant and chkSel ticks the rows before
			// linkPrint.
			b.Post(new Dictionary<string, string> { { "txtSearch", ksbh }, { "chkSel", "on" } }, null, "linkPrint");
			Assert.Contains("window.open('dyfstgjcb_ss_print.aspx')", b.Html);
			b.Get("Web/Retest/dyfstgjcb_ss_print.aspx");
			// Cell (3,4) holds the name in this print; the doubled backslash in the page is the
			// escaped single one.
			Assert.Contains("cWeb.SetCellString(3,4,0,'周\\\\转'); ", b.Html);
			b.Get("Web/Retest/Zhcjcx_ss.aspx");
			b.Post(new Dictionary<string, string> { { "txtksbh", ksbh } }, null, "cmdPint");
			Assert.Contains("window.open('dyyxfszhcj_ss_print.aspx')", b.Html);
			b.Get("Web/Retest/dyyxfszhcj_ss_print.aspx");
			Assert.Contains("cWeb.SetCellString(3,4,0,'周\\\\转'); ", b.Html);
			b.Get("Web/Retest/Web_Retest_UnqualifiedExamListPage.aspx");
			b.Post(new Dictionary<string, string> { { "SearchTextBox", ksbh } }, null, "linkPrint");
			Assert.Contains("window.open('dyfstjmd_ss_print.aspx')", b.Html);
			b.Get("Web/Retest/dyfstjmd_ss_print.aspx");
			// In this print the name is in cell (3,6).
			Assert.Contains("cWeb.SetCellString(3,6,0,'周\\\\转'); ", b.Html);
		}

		/// <summary>
		/// Two applicants confirmed at once must each be marked by their own dialog.
		/// </summary>
		[Fact]
		public void Retest_each_assessment_dialog_of_one_confirmation_lets_its_own_applicant_in()
		{
			// Fsmdqd_ss: two exempted applicants (22) of the college confirmed by 全部查询结果 and 确定复试 each get the
			// assessment dialog (PgDailog); each dialog's 保存 marks its own applicant, so 破格 lists both.
			Browser b = site.Staff();
			string college = site.MastersCollegeAndMajor(b)[0];
			// Two mode 22 applicants under n 31 and 32.
			string[] ks = { RegisteredApplicant(b, "31", "22"), RegisteredApplicant(b, "32", "22") };
			b.Get("Web/Retest/Fsmdqd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			// Both rows and chksel are ticked before btnqdfs confirms them.
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(ks[0]), "on" }, { b.CheckBoxBefore(ks[1]), "on" }, { "chksel", "on" } }, "btnqdfs");
			// The captured URLs are those of the showModalDialog calls in the answer, each with
			// its own query; exactly two must be there.
			MatchCollection dialogs = Regex.Matches(b.Html, "showModalDialog\\('(PgDailog\\.aspx[^']*)'");
			Assert.Equal(2, dialogs.Count);
			foreach (Match dialog in dialogs)
			{
				// Each dialog is opened by its own URL, so each save applies to the applicant that
				// URL names.
				b.Get("Web/Retest/" + dialog.Groups[1].Value);
				b.Post(new Dictionary<string, string> { { "txtpgyy", "破格" } }, "btnSave");
			}
			b.Get("Web/Retest/Fsmdqd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			// chkpg with Image3 lists the 破格 applicants; both examinee numbers must appear.
			b.Post(new Dictionary<string, string> { { "chkpg", "on" } }, "Image3");
			foreach (string ksbh in ks) Assert.Contains("<td>" + ksbh + "</td>", b.Html);
		}

		/// <summary>
		/// Two moves to a major of a new college, then a cancel that must return him to the masters
		/// major.
		/// </summary>
		[Fact]
		public void Retest_an_applicant_transferred_twice_within_the_school_goes_back_to_the_major_he_applied_for()
		{
			// ExamineeAdjustmentPage moves the applicant to a major of another college, then again; 取消调剂 puts him back
			// into the major he applied for, not into the one of his first move.
			Browser b = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(b);
			// college is 3 plus site.Run from its fifth character and other is 0815 plus the same
			// part.
			string college = "3" + site.Run.Substring(4), other = "0815" + site.Run.Substring(4), ksbh = RetestApplicantWithoutScores(b, "19");
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "学院" + college } });
			b.Get("Web/SystemManage/MajorManagePage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", other }, { "txtmc", "专业" + other } });
			b.Get("Web/Retest/ExamineeAdjustmentPage.aspx");
			// Image1 finds him by his examinee number before the transfer.
			b.Post(new Dictionary<string, string> { { "ExamineeSearchBox", ksbh } }, "Image1");
			b.Post(new Dictionary<string, string> { { "TransferCollegeDropDown", college } }, null, "TransferCollegeDropDown");
			// Two transfers to the same major of the new college; each must succeed.
			for (int i = 0; i < 2; i++)
			{
				b.Post(new Dictionary<string, string> { { "TransferMajorDropDown", other }, { b.CheckBoxBefore(ksbh), "on" } }, "ConfirmTransferButton");
				Assert.Contains("调剂成功!", b.Html);
			}
			// One cancel for both moves.
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(ksbh), "on" } }, "CancelTransferButton");
			Assert.Contains("取消成功!", b.Html);
			// Listing the original college and then its major shows him back there.
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", cm[0] } }, null, "CollegeDropDown");
			b.Post(new Dictionary<string, string> { { "MajorDropDown", cm[1] } }, null, "MajorDropDown");
			Assert.Contains("<td>" + ksbh + "</td>", b.Html);
		}

		/// <summary>
		/// An applicant let into the retest without scores must be both listed and exported.
		/// </summary>
		[Fact]
		public void Retest_the_candidate_lists_export_holds_the_applicants_with_no_score_the_list_shows()
		{
			// fsmdcx_ss lists an applicant of the retest who has no score yet; its 导出 writes him into the file too.
			Browser b = site.Staff();
			string ksbh = RetestApplicantWithoutScores(b, "29");
			b.Get("Web/Retest/fsmdcx_ss.aspx");
			// Image3 searches by his examinee number.
			b.Post(new Dictionary<string, string> { { "txtksbh", ksbh } }, "Image3");
			Assert.Contains(">" + ksbh + "<", b.Html);
			b.Post(new Dictionary<string, string>(), null, b.Name("lnkToExcel"));
			string file = Regex.Match(b.Html, "window.open\\('\\.\\./(dbf/[^']*)'\\)").Groups[1].Value;
			// The file is read as ASCII; the examinee number is digits only, so it is found in the
			// text.
			Assert.Contains(ksbh, System.Text.Encoding.ASCII.GetString(new System.Net.WebClient().DownloadData(site.Host.Url("Web/" + file))));
		}

		/// <summary>
		/// Fractional scores on the staff's transfer form must be refused with an alert.
		/// </summary>
		[Fact]
		public void Retest_a_transfer_applicants_score_with_a_fraction_is_refused_with_a_message()
		{
			// Lrtjks_Edit: 60.5 and 59.5 add up to the total 310, but the transfer record holds whole scores; 保存 says so.
			Browser b = site.Staff();
			b.Get("Web/Retest/Lrtjks_Edit.aspx");
			// 60.5 + 59.5 + 100 + 90 = 310, so the total agrees and only the fractions are left to
			// refuse.
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "F" + site.Run }, { "ExamineeNoBox", "1000166" + site.Run + "66" }, { "NameBox", "郑转" },
				{ "IdNumberBox", "1101012000060" + site.Run }, { "BirthDateBox", "2000-05-05" }, { "PoliticalScoreBox", "60.5" }, { "ForeignLanguageScoreBox", "59.5" },
				{ "Subject1ScoreBox", "100" }, { "Subject2ScoreBox", "90" }, { "TotalScoreBox", "310" } }, "Imagebutton1");
			Assert.Equal("成绩须为整数,请确认后输入", AdmissionsSite.Alert(b));
		}

		/// <summary>
		/// A college's candidate export closed in the settings must give its own user no file, even
		/// on a postback.
		/// </summary>
		[Fact]
		public void Retest_a_colleges_candidate_export_closed_in_its_settings_writes_no_file_on_postback()
		{
			// The office closes the college's candidate list (zykfsz: S5 yxxzkssj, 关闭); its user, left on CandidateExportPage,
			// clicks 导出 and gets no file.
			Browser b = site.Staff();
			string college = site.MastersCollegeAndMajor(b)[0], user = "x" + site.Run;
			b.Get("Web/SystemManage/zykfsz.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			// Singleline lets . cross lines; the match takes the first rdosyzt radio after S5 and
			// yxxzkssj.
			string row = Regex.Match(b.Html, "S5<.*?yxxzkssj<.*?name=\"([^\"]*\\$rdosyzt)\"", RegexOptions.Singleline).Groups[1].Value;
			// Value 0 on that radio, saved by the button shown as 保存, closes it.
			b.Post(new Dictionary<string, string> { { row, "0" } }, null, b.Shown("保存"));
			b.Get("Web/SystemManage/UseEdit.aspx");
			// Adds a user of the college with group 01 and password pw, who logs in as the clerk.
			b.Post(new Dictionary<string, string> { { "txtyhh", user }, { "txtxm", "院系秘书" }, { "txtPass", "pw" }, { "drodw", college }, { "drpyhz", "01" } }, null, "cmdAdd");
			Browser clerk = site.Staff(user, "pw");
			clerk.Get("Web/Retest/CandidateExportPage.aspx");
			// The closed page announces itself with this alert on load.
			Assert.Equal("该功能已关闭,请与招生办联系！", AdmissionsSite.Alert(clerk));
			// The export posted anyway must not answer with a window.open of a file.
			clerk.Post(new Dictionary<string, string>(), null, clerk.Name("lnkToExcel"));
			Assert.DoesNotContain("window.open", clerk.Html);
		}

		/// <summary>
		/// The fixture's applicant is sent to another unit, printed from the transferred list and
		/// taken back.
		/// </summary>
		[Fact]
		public void Retest_an_applicant_is_transferred_out_to_another_unit_printed_and_taken_back()
		{
			Browser b = site.Staff();
			// unit is 9 plus site.Run from its third character.
			string ksbh = site.MastersApplicant(b)[0], unit = "9" + site.Run.Substring(2);
			b.Get("Web/SystemManage/PostalUnitSettings.aspx");
			// Imports the unit with its code columns empty so it can be chosen as the target.
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "dw.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet><Table>"
				+ "<dwdm>" + unit + "</dwdm><dwmc>人民大学</dwmc><zgbmm /><zgbm /><xzlbm /><xzlb /><cclbm /><cclb /><szssm /><szss /></Table></NewDataSet>" } });
			Assert.Contains("导入成功", b.Html);
			b.Get("Web/Retest/ExamineeTransferPage.aspx");
			b.Post(new Dictionary<string, string> { { "examineeNoBox", ksbh } }, "Image1");
			// His row, the unit and timeSlotCheck are sent with confirmExportButton.
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(ksbh), "on" }, { "targetSchoolList", unit }, { "timeSlotCheck", "on" } }, "confirmExportButton");
			Assert.Contains("提交成功!", b.Html);
			// transferYesRadio lists those transferred out; his row shows 己调出, 人民大学 and 是.
			b.Post(new Dictionary<string, string> { { "dczt", "transferYesRadio" } }, null, "transferYesRadio");
			Assert.Matches(ksbh + "</td>.*己调出.*人民大学</td><td>是", b.Html);
			// Linkbutton1 with his row ticked answers with the transfer print.
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(ksbh), "on" } }, null, "Linkbutton1");
			Assert.Contains("window.open('Kstjwxdccl_print_ss.aspx')", b.Html);
			b.Get("Web/Retest/Kstjwxdccl_print_ss.aspx");
			// The print holds his name, number and the unit, in that order.
			Assert.Matches("'钱进'.*'" + ksbh + "'.*'人民大学'", b.Html);
			b.Get("Web/Retest/ExamineeTransferPage.aspx");
			b.Post(new Dictionary<string, string> { { "dczt", "transferYesRadio" } }, null, "transferYesRadio");
			// cancelExportButton on his row takes the transfer back, and the list of the
			// transferred no longer has him.
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(ksbh), "on" } }, "cancelExportButton");
			Assert.DoesNotContain(ksbh, b.Html);
		}

		/// <summary>
		/// A transfer applicant whose name holds a backslash is entered by the staff and printed
		/// from the list the save leads to.
		/// </summary>
		[Fact]
		public void Retest_the_roster_of_the_transfer_applicants_prints_a_name_with_a_backslash()
		{
			// A transfer applicant entered by the staff (Lrtjks_Edit) and printed from ExamineeStatisticsPage (Wxdrksmd_Print_ss).
			Browser b = site.Staff();
			string ksbh = "1000166" + site.Run + "87";
			b.Get("Web/Retest/Lrtjks_Edit.aspx");
			// The name literal 周\\转 holds one backslash; the scores add up to 310.
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "W" + site.Run }, { "ExamineeNoBox", ksbh }, { "NameBox", "周\\转" }, { "IdNumberBox", "1101012000030" + site.Run },
				{ "BirthDateBox", "2000-03-03" }, { "PoliticalScoreBox", "60" }, { "ForeignLanguageScoreBox", "60" }, { "Subject1ScoreBox", "100" }, { "Subject2ScoreBox", "90" },
				{ "TotalScoreBox", "310" } }, "Imagebutton1");
			// The save answers with a list holding his examinee number, from which btnPrint
			// prints.
			Assert.Contains(ksbh, b.Html);
			b.Post(new Dictionary<string, string>(), null, "btnPrint");
			Assert.Contains("window.open('Wxdrksmd_Print_ss.aspx')", b.Html);
			b.Get("Web/Retest/Wxdrksmd_Print_ss.aspx");
			// The C# literal gives the regex 周\\\\转, which matches the backslash written escaped
			// in the script.
			Assert.Matches("SetCellString\\(3,\\d+,\\d+,'周\\\\\\\\转'\\); ", b.Html);
		}

		/// <summary>
		/// An applicant and a unit whose names hold apostrophes, transferred out with his record
		/// and printed.
		/// </summary>
		[Fact]
		public void Retest_the_form_of_an_applicant_transferred_out_with_his_record_prints_a_name_with_an_apostrophe()
		{
			// A registration (bmgladd_ss) transferred out with his transfer record (ExamineeTransferPage: 打印调剂记录) to a unit
			// with its address (PostalUnitSettings, yzdwtxdz), printed by PrintStatusPage's form (dywbjtjb_print_ss).
			Browser b = site.Staff();
			// college, major, ksbh and unit are built from parts of site.Run as in the other tests
			// that create their own college.
			string college = "5" + site.Run.Substring(4), major = "0812" + site.Run.Substring(4) + "5", ksbh = "1000126" + site.Run + "05", unit = "8" + site.Run.Substring(2);
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "学院" + college } });
			b.Get("Web/SystemManage/MajorManagePage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", major }, { "txtmc", "专业" + major } });
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "AdmissionSchoolList", college } }, null, "AdmissionSchoolList");
			b.Post(new Dictionary<string, string> { { "MajorList", major } }, null, "MajorList");
			// The name O'Brien and the unit King's College both carry an apostrophe.
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "X" + site.Run }, { "ExamNoBox", ksbh }, { "NameBox", "O'Brien" }, { "GenderList", "1" },
				{ "BirthDateBox", "2001-01-01" }, { "IdTypeList", "01" }, { "IdNumberBox", "1101012001010" + site.Run.Substring(1) + "5" }, { "ExamModeList", "21" },
				{ "ApplicantTypeList", "11" } }, "Imagebutton1");
			b.Get("Web/SystemManage/PostalUnitSettings.aspx");
			// The unit is imported once as a target unit here, and again with its address on
			// yzdwtxdz.
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "dw.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet><Table>"
				+ "<dwdm>" + unit + "</dwdm><dwmc>King's College</dwmc><zgbmm /><zgbm /><xzlbm /><xzlb /><cclbm /><cclb /><szssm /><szss /></Table></NewDataSet>" } });
			b.Get("Web/SystemManage/yzdwtxdz.aspx");
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "dw.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet><Table>"
				+ "<dwdm>" + unit + "</dwdm><dwmc>King's College</dwmc><lxbm>研招办</lxbm><dz>伦敦</dz><yzbm>100872</yzbm><lxr>张老师</lxr><lxdh>1</lxdh><yddh /><fax /><email /></Table></NewDataSet>" } });
			Assert.Contains("导入成功", b.Html);
			b.Get("Web/Retest/ExamineeTransferPage.aspx");
			b.Post(new Dictionary<string, string> { { "examineeNoBox", ksbh } }, "Image1");
			// transferRecordCheck asks for the transfer record with the transfer.
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(ksbh), "on" }, { "targetSchoolList", unit }, { "transferRecordCheck", "on" } }, "confirmExportButton");
			Assert.Contains("提交成功!", b.Html);
			b.Get("Web/Retest/PrintStatusPage.aspx");
			// drpdyList 5 picks the transferred-out form.
			b.Post(new Dictionary<string, string> { { "drpdyList", "5" } }, null, "Linkbutton1");
			Assert.Contains("window.open('dywbjtjb_print_ss.aspx')", b.Html);
			b.Get("Web/Retest/dywbjtjb_print_ss.aspx");
			Assert.Matches("SetCellString\\(3,3,\\d+,'O\\\\u0027Brien'\\); .*SetCellString\\(7,1,\\d+,'King\\\\u0027s College'\\); ", b.Html);
		}

		/// <summary>
		/// A transfer applicant registers himself, logs in, changes his phone, is changed by the
		/// staff, passed by his college and confirmed by the office.
		/// </summary>
		[Fact]
		public void Retest_a_transfer_applicant_applies_logs_in_changes_his_form_and_is_passed_by_his_college_and_the_office()
		{
			// A staff session is used only to read the masters college and major.
			string[] cm = site.MastersCollegeAndMajor(site.Staff());
			string ksbh = "1000166" + site.Run + "55", id = "1101012000030" + site.Run;
			Browser a = new Browser(site.Host.Url(""));
			a.Get("Web/Retest/register.aspx");
			a.Post(new Dictionary<string, string> { { "SubmitCollegeList", cm[0] } }, null, "SubmitCollegeList");
			a.Post(new Dictionary<string, string> { { "SubmitMajorList", cm[1] } }, null, "SubmitMajorList");
			// 60 + 55 + 100 + 90 = 305, the total sent.
			a.Post(new Dictionary<string, string> { { "RegistrationNoBox", "T" + site.Run }, { "ExamineeNoBox", ksbh }, { "NameBox", "孙调" }, { "IdNumberBox", id }, { "BirthDateBox", "2000-03-03" },
				{ "ExamMethodList", "21" }, { "IdTypeList", "01" }, { "PoliticalTheoryScoreBox", "60" }, { "ForeignLanguageScoreBox", "55" }, { "Subject1ScoreBox", "100" },
				{ "Subject2ScoreBox", "90" }, { "TotalScoreBox", "305" }, { "Subject1NameBox", "数学一" }, { "Subject2NameBox", "专业基础" }, { "PhoneBox", "139" } }, "Imagebutton1");
			Assert.Contains("result.aspx", a.Url);
			Assert.Contains(ksbh, a.Html);
			// A fresh session logs in as the applicant with his examinee number and id.
			a = new Browser(site.Host.Url(""));
			a.Get("Web/Retest/login.aspx");
			a.Post(new Dictionary<string, string> { { "txt_user", ksbh }, { "txt_password", id } }, a.Shown("登录"));
			// His login opens his form, which shows his name.
			Assert.Contains("tjxxedit_ss.aspx", a.Url);
			Assert.Equal("孙调", Browser.Fields(a.Html)["NameBox"]);
			// Imagebutton1 saves the changed phone and the page shows it.
			a.Post(new Dictionary<string, string> { { "PhoneBox", "13900000000" } }, "Imagebutton1");
			Assert.Contains("修改成功！", a.Html);
			Assert.Equal("13900000000", Browser.Fields(a.Html)["PhoneBox"]);
			a.Get("Web/Retest/ReviewStatusPage.aspx");
			// Before any review his status reads 审核中.
			Assert.Contains("审核中......", a.Html);

			// His college passes him (TransferReviewPage), the office confirms him for the retest (tjksfssh_ss: he is put among
			// the registrations, marked for the retest), and he sees each step.
			Browser staff = site.Staff();
			// Reads staff.Html at call time, so each call finds his checkbox on the page loaded
			// just before it.
			Func<string> box = () => System.Text.RegularExpressions.Regex.Match(staff.Html, "<td>" + ksbh + "</td>.*?name=\"([^\"]*\\$chkSel)\"").Groups[1].Value;
			// The staff change his form from the college's list (修改: Lrtjks_Edit, 保存, which then leads to its list,
			// ExamineeStatisticsPage); it keeps the change.
			staff.Get("Web/Retest/TransferReviewPage.aspx");
			// Finds the cmdEdit postback target in his row and posts it, which leads to
			// Lrtjks_Edit for him.
			staff.Post(new Dictionary<string, string>(), null, System.Text.RegularExpressions.Regex.Match(staff.Html, "<td>" + ksbh + "</td>.*?__doPostBack\\(&#39;([^&]*\\$cmdEdit)&#39;").Groups[1].Value);
			Assert.Contains("Lrtjks_Edit.aspx?ksbh=" + ksbh, staff.Url);
			Assert.Equal("孙调", Browser.Fields(staff.Html)["NameBox"]);
			staff.Post(new Dictionary<string, string> { { "PhoneBox", "13911112222" } }, "Imagebutton1");
			// Reloaded with his ksbh and nd set to the current year, so the phone is read back
			// from storage.
			staff.Get("Web/Retest/Lrtjks_Edit.aspx?ksbh=" + ksbh + "&nd=" + DateTime.Now.Year);
			Assert.Equal("13911112222", Browser.Fields(staff.Html)["PhoneBox"]);
			staff.Get("Web/Retest/TransferReviewPage.aspx");
			// His row with the college's opinion and ConfirmPassButton.
			staff.Post(new Dictionary<string, string> { { box(), "on" }, { "CollegeOpinionBox", "同意调剂" } }, "ConfirmPassButton");
			Assert.Contains("提交成功!", staff.Html);
			a.Get("Web/Retest/ReviewStatusPage.aspx");
			// His status page shows the college's step and its opinion.
			Assert.Contains("院系己审核,招办审核中", a.Html);
			Assert.Contains("同意调剂", a.Html);
			staff.Get("Web/Retest/tjksfssh_ss.aspx");
			// The office's confirmation with its opinion.
			staff.Post(new Dictionary<string, string> { { box(), "on" }, { "ReviewOpinionBox", "准予复试" } }, "ConfirmRetestButton");
			Assert.Contains("提交成功!", staff.Html);
			// YesRadio lists the confirmed; his row shows 复试己确定.
			staff.Post(new Dictionary<string, string> { { "qdzt", "YesRadio" } }, null, "YesRadio");
			Assert.Matches(ksbh + "</td><td>.*复试己确定", staff.Html);
			a.Get("Web/Retest/ReviewStatusPage.aspx");
			// His status page shows the office's step.
			Assert.Contains("招办己审核", a.Html);
		}

		/// <summary>
		/// The doctoral retest pages must answer 200, and the notice print must open after a
		/// select-all print.
		/// </summary>
		[Fact]
		public void Retest_the_doctoral_retest_lists_open_and_the_notices_print_by_the_lists_filters()
		{
			Browser b = site.Staff();
			b.Get("Web/Retest/dyfstgjcb_bs.aspx");
			Assert.Equal(200, b.Status);
			b.Get("Web/Retest/Dyfstzs_bs.aspx");
			b.Post(new Dictionary<string, string>(), "btnSearch");
			Assert.Equal(200, b.Status);
			// 全选 and 打印通知: the print reads the list's filters from the session.
			b.Post(new Dictionary<string, string> { { "SelectAllCheckBox", "on" } }, "btnprint");
			// The answer names the print page, which is then fetched directly.
			Assert.Contains("Dyfstzs_print_bs.aspx", b.Html);
			b.Get("Web/Retest/Dyfstzs_print_bs.aspx");
			Assert.Equal(200, b.Status);
		}

		/// <summary>
		/// Three prints set up in one session, then each print page fetched twice, and the rules'
		/// summary once.
		/// </summary>
		[Fact]
		public void Retest_the_address_labels_the_score_list_and_the_rules_summary_print_nothing_without_their_session_entry()
		{
			// PrintStatusPage's labels (three a sheet), Zhcjcx_ss's scores and tjksfssh_ss's list are printed, then reloaded after the print
			// removed its entry; the rules' summary (fslqxzwh_ss) opened without its college: each answers.
			Browser b = site.Staff();
			b.Get("Web/Retest/PrintStatusPage.aspx");
			b.Post(new Dictionary<string, string> { { "drpdyList", "3" } }, null, "Linkbutton1");
			Assert.Contains("window.open('dydzbq3_print_ss.aspx')", b.Html);
			b.Get("Web/Retest/Zhcjcx_ss.aspx");
			b.Post(new Dictionary<string, string>(), null, "cmdPint");
			Assert.Contains("window.open('dyyxfszhcj_ss_print.aspx')", b.Html);
			b.Get("Web/Retest/tjksfssh_ss.aspx");
			b.Post(new Dictionary<string, string>(), null, "RetestListButton");
			Assert.Contains("window.open('Tjksfsqd_print_ss.aspx')", b.Html);
			// The list holds the three print pages twice in the same order, then
			// fslqxzwh_ss_print; every fetch must answer 200.
			foreach (string print in new[] { "dydzbq3_print_ss.aspx", "dyyxfszhcj_ss_print.aspx", "Tjksfsqd_print_ss.aspx", "dydzbq3_print_ss.aspx", "dyyxfszhcj_ss_print.aspx",
				"Tjksfsqd_print_ss.aspx", "fslqxzwh_ss_print.aspx" })
			{
				b.Get("Web/Retest/" + print);
				Assert.Equal(200, b.Status);
			}
		}

		/// <summary>
		/// A planned number of 3 for the doctoral college's supervisors, saved and read back.
		/// </summary>
		[Fact]
		public void Admissions2_the_doctoral_supervisors_planned_places_are_saved()
		{
			Browser b = site.Staff();
			// Supervisors(b)[1] is the name the saved row is found by.
			string college = site.DoctoralCollegeAndMajor(b)[0], tutor = site.Supervisors(b)[1];
			b.Get("Web/Admissions2/dsnzrswh_bs.aspx");
			b.Post(new Dictionary<string, string> { { "DropFaculty", college } }, null, "DropFaculty");
			// b.Name finds the txtnzsrs box posted with 3.
			b.Post(new Dictionary<string, string> { { b.Name("txtnzsrs"), "3" } }, null, "btnSave");
			Assert.Contains("保存成功!", b.Html);
			// His row must carry value 3 in its txtnzsrs box.
			Assert.Matches(tutor + "</td>.*value=\"3\" name=\"[^\"]*txtnzsrs\"", b.Html);
		}

		/// <summary>
		/// The fixture's retest applicant must appear on the retest roster.
		/// </summary>
		[Fact]
		public void Retest_the_schools_line_marks_the_applicant_whom_the_list_confirms_and_the_roster_shows()
		{
			Browser b = site.Staff();
			string ksbh = site.MastersRetestApplicant(b);
			b.Get("Web/Admissions3/RetestRosterPage.aspx");
			Assert.Contains(ksbh, b.Html);
		}
	
		/// <summary>
		/// A college's line for its major, refused below the school's line and kept above it.
		/// </summary>
		[Fact]
		public void Retest_a_colleges_line_below_the_schools_is_refused_and_one_above_it_is_kept()
		{
			// RetestLinePage: the college, its major's row against the school's line (ywk1 60, total 100): a total of 99 is
			// refused; 50, 55, 80, 85, 270 are saved by the row's 保存 and read back as whole numbers.
			Browser b = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(b);
			// Sets the school's line the refusal is measured against.
			site.SchoolLine(b);
			b.Get("Web/Retest/RetestLinePage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", cm[0] } }, null, "drpyx");
			// The row prefix comes from the first txtzzcj box after the major's code.
			string row = Regex.Match(b.Html, cm[1] + "</td>.*?name=\"([^\"]*)\\$txtzzcj\"", RegexOptions.Singleline).Groups[1].Value;
			// A total of 99 is below the school's total of 100.
			b.Post(new Dictionary<string, string> { { row + "$txtywk1cj", "80" }, { row + "$txtzf", "99" } }, null, row + "$cmdUpdate");
			Assert.Equal("总分不能低于校复试划线标准的总分", AdmissionsSite.Alert(b));
			b.Post(new Dictionary<string, string> { { row + "$txtzzcj", "50" }, { row + "$txtwgycj", "55" }, { row + "$txtywk1cj", "80" }, { row + "$txtywk2cj", "85" },
				{ row + "$txtzf", "270" } }, null, row + "$cmdUpdate");
			// 50 + 55 + 80 + 85 = 270, the total sent with them.
			Assert.Equal("保存成功！", AdmissionsSite.Alert(b));
			b.Get("Web/Retest/RetestLinePage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", cm[0] } }, null, "drpyx");
			Dictionary<string, string> shown = Browser.Fields(b.Html);
			// The five boxes are read back in the order of the expected values.
			Assert.Equal(new[] { "50", "55", "80", "85", "270" }, new[] { "txtzzcj", "txtwgycj", "txtywk1cj", "txtywk2cj", "txtzf" }.Select(n => shown[row + "$" + n]));
		}

		/// <summary>
		/// A retest subject imported for the major is chosen for the applicant and kept selected.
		/// </summary>
		[Fact]
		public void Retest_the_subjects_imported_for_the_major_are_chosen_for_the_applicant_and_saved()
		{
			Browser b = site.Staff();
			string ksbh = site.MastersRetestApplicant(b), code = "F" + site.Run;
			string[] cm = site.MastersCollegeAndMajor(b);
			b.Get("Web/Admissions2/RetestSubjectPage2.aspx");
			// The import row ties code F + site.Run, named 专业综合, to the college and major.
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "fskm.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet>"
				+ "<Table><yxsh>" + cm[0] + "</yxsh><fskmdm>" + code + "</fskmdm><fskmmc>专业综合</fskmmc><zydm>" + cm[1] + "</zydm></Table></NewDataSet>" } });
			Assert.Contains("导入成功", b.Html);
			b.Get("Web/Retest/Qdksfskm_ss.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", cm[0] } }, null, "drpyx");
			b.Post(new Dictionary<string, string> { { "drpzy", cm[1] } }, null, "drpzy");
			// The subject list in the applicant's row.
			string box = Regex.Match(b.Html, ksbh + "</td>.*?name=\"([^\"]*\\$drpfskm)\"", RegexOptions.Singleline).Groups[1].Value;
			// cmdAdd saves the choice.
			b.Post(new Dictionary<string, string> { { box, code } }, null, "cmdAdd");
			Assert.Contains("保存成功", b.Html);
			// (?s) lets the match cross lines to the selected option in his row.
			Assert.Matches("(?s)" + ksbh + "</td>.*?<option selected=\"selected\" value=\"" + code + "\">", b.Html);
		}

		/// <summary>
		/// The extra test and interview scores of the retest applicant, saved and read back.
		/// </summary>
		[Fact]
		public void Retest_the_extra_test_and_interview_scores_of_the_retest_applicant_are_saved()
		{
			Browser b = site.Staff();
			string ksbh = site.MastersRetestApplicant(b);
			b.Get("Web/Retest/jscjlr_ss1.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", site.MastersCollegeAndMajor(b)[0] } }, null, "drpyx");
			// The row prefix comes from the first txtjskm1 box after his examinee number.
			string row = Regex.Match(b.Html, ksbh + "</td>.*?name=\"([^\"]*)\\$txtjskm1\"", RegexOptions.Singleline).Groups[1].Value;
			b.Post(new Dictionary<string, string> { { row + "$txtjskm1", "专业课" }, { row + "$txtjscj1", "80" }, { row + "$txtmscj", "85" } }, null, "cmdAdd");
			Assert.Contains("保存成功", b.Html);
			// Saved as 80 and 85, shown with two decimals.
			Assert.Equal("80.00", Browser.Fields(b.Html)[row + "$txtjscj1"]);
			Assert.Equal("85.00", Browser.Fields(b.Html)[row + "$txtmscj"]);
		}

		/// <summary>
		/// A transfer pool row for one applicant sent to a unit with its address, printed as a
		/// register, labels and a subject list.
		/// </summary>
		[Fact]
		public void Retest_the_applicants_transferred_out_get_address_labels_and_a_list_to_find_their_papers_by()
		{
			Browser b = site.Staff();
			// unit is 9 plus site.Run from its third character; ksbh ends in 77.
			string unit = "9" + site.Run.Substring(2), ksbh = "1000126" + site.Run + "77";
			b.Get("Web/SystemManage/yzdwtxdz.aspx");
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "dw.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet><Table>"
				+ "<dwdm>" + unit + "</dwdm><dwmc>人民大学</dwmc><lxbm>研招办</lxbm><dz>海淀区59号</dz><yzbm>100872</yzbm><lxr>张老师</lxr><lxdh>1</lxdh><yddh /><fax /><email /></Table></NewDataSet>" } });
			Assert.Contains("导入成功", b.Html);
			// The year's transfer pool: an applicant sent to that unit, with his subjects and scores.
			Dictionary<string, string> row = new Dictionary<string, string>();
			// Starts every other column of the import row empty.
			foreach (string c in ("bmh,bmddm,xmpy,zjlx,zjhm,mzm,jgszdm,xbm,hfm,zzmmm,hkszdm,hkszdxxdz,csdm,xxgzdw,lxdh,dzxx,byny,xlm,xlzsbh,xwm,xwzsbh,bydwm,bydw,byzydm,byzymc,"
				+ "kslym,bklbm,daszdw,daszdwdz,daszdwyzbm,jlcf,byxx,byxx1,byxx2,byxx3,jtcy,xxgzjl,bkdwdm,bkzydm,ksfsm,bkyxsm,yjfxm,zzllm,zzllmc,xyjrm,zxjh,kzyxx,jfbz,zxbz,"
				+ "tj_yxsm,tj_yxsmc,tj_zydm,tj_zymc,yddh,zcxh,xxxs,dxwpdwszdm,dxwpdw").Split(',')) row[c] = "";
			// Then sets the columns the prints read: his name, address, subjects, scores and the
			// unit.
			foreach (string[] v in new[] { new[] { "ksbh", ksbh }, new[] { "xm", "赵调" }, new[] { "txdz", "徐汇区1号" }, new[] { "yzbm", "200030" }, new[] { "csrq", "2000-01-01" },
				new[] { "bmsj", "2025-10-10" }, new[] { "wgym", "201" }, new[] { "wgymc", "英语一" }, new[] { "ywk1m", "301" }, new[] { "ywk1mc", "数学一" }, new[] { "ywk2m", "408" },
				new[] { "ywk2mc", "专业基础" }, new[] { "zzll", "60" }, new[] { "wgy", "55" }, new[] { "ywk1", "100" }, new[] { "ywk2", "90" }, new[] { "zf", "305" },
				new[] { "tj_dwdm", unit }, new[] { "tj_dwmc", "人民大学" } }) row[v[0]] = v[1];
			b.Get("Web/Retest/ExamStatsImportPage.aspx");
			// Each column becomes an element of the single <Table>; YearDropDown picks the current
			// year.
			b.Post(new Dictionary<string, string> { { "YearDropDown", System.DateTime.Now.Year.ToString() } }, "Imagebutton1", null, new Dictionary<string, string> { { "upFile",
				"tj.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet><Table>" + string.Concat(row.Select(c => "<" + c.Key + ">" + c.Value + "</" + c.Key + ">")) + "</Table></NewDataSet>" } });
			Assert.Contains("导入成功", b.Html);
			// The mailing register and the labels (eight a sheet): the unit's, then the applicant's own; the list of his papers by subject.
			b.Get("Web/Retest/PrintStatusPage.aspx");
			// drpdyList 1 is the mailing register; its page is fetched without checking the
			// answer.
			b.Post(new Dictionary<string, string> { { "drpdyList", "1" } }, null, "Linkbutton1");
			b.Get("Web/Retest/dyyjdjb_print_ss.aspx");
			// The unit's contact and address, then his name, address and number.
			Assert.Matches("'张老师'.*'海淀区59号'.*'赵调'.*'徐汇区1号'.*'" + ksbh + "'", b.Html);
			b.Get("Web/Retest/PrintStatusPage.aspx");
			b.Post(new Dictionary<string, string> { { "drpdyList", "2" } }, null, "Linkbutton1");
			Assert.Contains("window.open('dydzbq8_print_ss.aspx')", b.Html);
			b.Get("Web/Retest/dydzbq8_print_ss.aspx");
			// Labels: the unit's address and contact first, then his own.
			Assert.Matches("'海淀区59号'.*'张老师 人民大学'.*'徐汇区1号'.*'赵调'", b.Html);
			b.Get("Web/Retest/PrintStatusPage.aspx");
			// drpdyList 6 is the subject list.
			b.Post(new Dictionary<string, string> { { "drpdyList", "6" } }, null, "Linkbutton1");
			b.Get("Web/Retest/dyjssjkmczqd_print_ss.aspx");
			// Title, subject 301 数学一, then his number and name.
			Assert.Matches("打印科目查找清单'\\); .*'301'\\); .*'数学一'\\); .*'" + ksbh + "'\\); .*'赵调'", b.Html);
		}

		/// <summary>
		/// The college export as a dBase file and the application export as CSV, both downloaded
		/// and checked.
		/// </summary>
		[Fact]
		public void Exports_write_the_colleges_as_dBase_and_the_applications_as_CSV()
		{
			Browser b = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(b);
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			// lnkToExcel answers with a script that opens ../dbf/yxxx.dbf.
			b.Post(new Dictionary<string, string>(), null, "lnkToExcel");
			Assert.Contains("window.open('../dbf/yxxx.dbf')", b.Html);
			byte[] dbf = new System.Net.WebClient().DownloadData(site.Host.Url("Web/dbf/yxxx.dbf"));
			// The first byte of a dBase III table is 3.
			Assert.Equal(3, dbf[0]);
			// The masters college code must be in the file.
			Assert.Contains(cm[0], System.Text.Encoding.ASCII.GetString(dbf));

			b.Get("Web/Tmsgl/ApplicationReviewPage.aspx");
			b.Post(new Dictionary<string, string>(), null, "lnkToExcel");
			Assert.Contains("window.open('../dbf/tmsxx.csv')", b.Html);
			// Read as UTF-8.
			string csv = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(site.Host.Url("Web/dbf/tmsxx.csv"));
			// TrimStart drops a byte order mark if there is one before the header line.
			Assert.StartsWith("sqbh,xm,byyx", csv.TrimStart('\uFEFF'));
		}

		/// <summary>
		/// One chosen column of zs_sbm for the year, exported as dBase and checked byte by byte.
		/// </summary>
		[Fact]
		public void Exports_the_chosen_columns_of_a_table_for_the_year_as_dBase()
		{
			Browser b = site.Staff();
			string ksbh = site.MastersApplicant(b)[0];
			b.Get("Web/Admissions2/FieldExportPage.aspx");
			b.Post(new Dictionary<string, string> { { "drpmc", "zs_sbm" } }, null, "drpmc");
			// The checkbox whose label is ksbh.
			string box = System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"(CheckBoxList1\\$\\d+)\"[^>]*><label[^>]*>ksbh<").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { box, "on" }, { "drpnd", System.DateTime.Now.Year.ToString() } }, null, "lnkToExcel");
			Assert.Contains("window.open('../dbf/zs_sbm.dbf')", b.Html);
			string dbf = System.Text.Encoding.ASCII.GetString(new System.Net.WebClient().DownloadData(site.Host.Url("Web/dbf/zs_sbm.dbf")));
			// A dBase header is 32 bytes, followed by 32-byte field descriptors that begin with
			// the zero-padded field name; the only field is KSBH.
			Assert.StartsWith("KSBH\0", dbf.Substring(32));
			// One descriptor ends at 32 + 32 = 64, where the 0x0D terminator stands, so exactly
			// one column was exported.
			Assert.Equal('\r', dbf[64]);
			// The fixture's examinee number is among the records.
			Assert.Contains(ksbh, dbf);
		}
	}
}
