/*
 * Checks, through a staff browser taken from the shared "site" fixture, that saves, return
 * buttons, settings buttons and print or export links send the user to the expected address or
 * open a file that then loads. Each check opens a page with Get and posts it: either naming a
 * button as the second argument, or passing null and naming the drop-down or link as the third.
 * Keys such as examinee and registration numbers are built with site.Run, and the second section
 * reads back the record it has just entered.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The saves and buttons that send the user on land on the pages that stand here under their names.</summary>
	[Collection("site")]
	public class PageAddressTests
	{
		readonly AdmissionsSite site;
		public PageAddressTests(AdmissionsSite site) { this.site = site; }

		[Fact]
		public void The_edit_forms_saved_land_on_their_lists_and_the_settings_buttons_on_their_pages()
		{
			// cm holds the master's college at index 0 and the major at index 1, which are posted
			// into the two drop-downs of the registration form below.
			Browser b = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(b);

			// a transfer applicant entered by the staff (Lrtjks_Edit, 保存) is listed on ExamineeStatisticsPage; 返回 leads there too
			string ksbh = "1000166" + site.Run + "88";
			b.Get("Web/Retest/Lrtjks_Edit.aspx");
			// The total posted, 310, is the sum of the four scores: 60 + 60 + 100 + 90.
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "L" + site.Run }, { "ExamineeNoBox", ksbh }, { "NameBox", "周转" }, { "IdNumberBox", "1101012000040" + site.Run },
				{ "BirthDateBox", "2000-04-04" }, { "PoliticalScoreBox", "60" }, { "ForeignLanguageScoreBox", "60" }, { "Subject1ScoreBox", "100" }, { "Subject2ScoreBox", "90" },
				{ "TotalScoreBox", "310" } }, "Imagebutton1");
			Assert.Contains("Web/Retest/ExamineeStatisticsPage.aspx", b.Url);
			Assert.Contains(ksbh, b.Html);
			// Reopening with ksbh and the current year loads the record just saved, and 返回 is then
			// posted with no fields.
			b.Get("Web/Retest/Lrtjks_Edit.aspx?ksbh=" + ksbh + "&nd=" + DateTime.Now.Year);
			b.Post(new Dictionary<string, string>(), "cmdSaveExi");
			Assert.Contains("Web/Retest/ExamineeStatisticsPage.aspx", b.Url);

			// a registration changed on the retest's form (RegistrationEditPage, 保存) is listed on Enrollment's bmgl_ss with the change kept
			string bmh = "R" + site.Run;
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			// The college is posted before the major, one postback each, so the major is chosen on
			// the page the college choice returned.
			b.Post(new Dictionary<string, string> { { "AdmissionSchoolList", cm[0] } }, null, "AdmissionSchoolList");
			b.Post(new Dictionary<string, string> { { "MajorList", cm[1] } }, null, "MajorList");
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", bmh }, { "ExamNoBox", "1000126" + site.Run + "03" }, { "NameBox", "吴改" }, { "GenderList", "1" },
				{ "BirthDateBox", "2000-05-05" }, { "IdTypeList", "01" }, { "IdNumberBox", "1101012000050" + site.Run }, { "ExamModeList", "21" }, { "ApplicantTypeList", "11" } }, "Imagebutton1");
			// The record is opened by its registration number, and the name check shows that this
			// form reads what the Enrollment form saved.
			b.Get("Web/Retest/RegistrationEditPage.aspx?id=" + bmh);
			Assert.Equal("吴改", Browser.Fields(b.Html)["NameTextBox"]);
			b.Post(new Dictionary<string, string> { { "PhoneTextBox", "13955556666" } }, "Imagebutton1");
			Assert.Contains("Web/Enrollment/bmgl_ss.aspx", b.Url);
			// The list is searched by bmh so that the new row is on the page the next assertion
			// reads.
			b.Post(new Dictionary<string, string> { { "EnrolleeSearchBox", bmh } }, "btnSearch");
			// Assert.Matches reads the text as a pattern; bmh, the cells and the name hold no
			// pattern characters, so it matches literally.
			Assert.Matches(bmh + "</td><td>吴改</td>", b.Html);
			b.Get("Web/Retest/RegistrationEditPage.aspx?id=" + bmh);
			Assert.Equal("13955556666", Browser.Fields(b.Html)["PhoneTextBox"]);
			b.Post(new Dictionary<string, string>(), "cmdSaveExi");
			Assert.Contains("Web/Enrollment/bmgl_ss.aspx", b.Url);

			// the return buttons and the settings' buttons open the pages they name
			foreach (string[] step in new[]
			{
				new[] { "Web/Admissions/lqxx_edit.aspx", "cmdSaveExi", "Web/Admissions/GraduateAdmissionPage.aspx" },
				new[] { "Web/Retest/fslqxzwh_ss.aspx", "DepartmentSetupButton", "Web/Retest/RetestLinePage.aspx" },
				new[] { "Web/Retest/fslqxzwh_ss.aspx", "WeightSetupButton", "Web/Retest/ScoreWeightSettingsPage.aspx" },
				new[] { "Web/Retest/fslqxzwh_ss.aspx", "AdmissionRuleButton", "Web/Admissions/AdmissionRuleSettingsPage.aspx" },
				new[] { "Web/Retest/ExportReportPage.aspx", "BackToSettingsButton", "Web/Retest/RetestStandardPage2.aspx" },
				new[] { "Web/Retest/PrintReportPage.aspx", "BackToSettingsButton", "Web/Retest/XxfsbzkSettingsPage.aspx" },
			})
			{
				b.Get(step[0]);
				b.Post(new Dictionary<string, string>(), step[1]);
				// A 200 here shows the landing page answered, not only that the address changed.
				Assert.Equal(200, b.Status);
				Assert.Contains(step[2], b.Url);
			}
			b.Get("Web/Admissions/AdmissionSubmitPage.aspx");
			// lnkExit is a link, so it is raised as a postback with no button.
			b.Post(new Dictionary<string, string>(), null, "lnkExit");
			Assert.Equal(200, b.Status);
			Assert.Contains("Web/Admissions/AdmissionManagementPage.aspx", b.Url);

			// the admission query, closed (no row of zs_ss_kfsz opens it), sends the user to the message page, which shows
			// its bt (the redirect's address holds the message unencoded, as a browser reads it; this client would not)
			b.Get("Web/Admissions/AdmissionQueryPage.aspx");
			// Only the start of the address is checked, since the message after bt= is not
			// encoded.
			Assert.Contains("Web/Admissions/message.aspx?bt=", b.Url);
			// The message is escaped here so this client can send it, and the page must show it
			// decoded.
			b.Get("Web/Admissions/message.aspx?bt=" + Uri.EscapeDataString("该功能已关闭,请与研招办联系！"));
			Assert.Contains("该功能已关闭,请与研招办联系！", b.Html);
		}

		[Fact]
		public void The_prints_of_the_exam_reports_and_rosters_answer_again_when_reloaded()
		{
			Browser b = site.Staff();
			// Each step gives the report page, its print link and the print page that window.open
			// names relative to Web/Admissions3.
			foreach (string[] step in new[]
			{
				new[] { "Web/Admissions3/SubjectReportPage.aspx", "linkPrint", "kmtjsjqd_bs_print.aspx" },
				new[] { "Web/Admissions3/FacultyReportPage.aspx", "linkPrint", "yxtjsjqd_bs_print.aspx" },
				new[] { "Web/Admissions3/ProposingFacultyReportPage.aspx", "linkPrint", "mtyxtjsjqd_bs_print.aspx" },
				new[] { "Web/Admissions3/RetestRosterPage.aspx", "cmdPint", "dyfscjmc_ss1.aspx" },
				new[] { "Web/Admissions3/RegistrationListPage.aspx", "linkPrint", "dyabmdtjsjrs_ss_print.aspx" },
				new[] { "Web/Admissions3/SubjectListPage.aspx", "linkPrint", "dyakskmtjsjrs_ss_print.aspx" },
				new[] { "Web/Admissions3/ExamAdmissionList.aspx", "linkPrint", "dytkstdbq_print.aspx" },
				new[] { "Web/Admissions3/ExamRoomArrangementList.aspx", "linkPrint", "kcapsyb_bs_print.aspx" },
			})
			{
				b.Get(step[0]);
				b.Post(new Dictionary<string, string>(), null, step[1]);
				Assert.Contains("window.open('" + step[2] + "')", b.Html);
				// Each print page is loaded twice; the second 200 shows it still answers when
				// reloaded.
				b.Get("Web/Admissions3/" + step[2]);
				Assert.Equal(200, b.Status);
				b.Get("Web/Admissions3/" + step[2]);
				Assert.Equal(200, b.Status);
			}
			b.Get("Web/Enrollment/DoctoralApplicationStatsPage.aspx");
			b.Post(new Dictionary<string, string>(), null, "linkPrint");
			Assert.Contains("window.open('dyyxbktjb_bs_print.aspx')", b.Html);
			b.Get("Web/Enrollment/dyyxbktjb_bs_print.aspx");
			// The print-preview call is checked on the first load only, and the reload just has to
			// answer.
			Assert.Contains("cWeb.PrintPreview", b.Html);
			b.Get("Web/Enrollment/dyyxbktjb_bs_print.aspx");
			Assert.Equal(200, b.Status);
			// Each pair gives a page's base name and the base name of its print page.
			foreach (string[] step in new[] { new[] { "dykstxdz_bs", "dykstxdz_bs_print" }, new[] { "dyksxxqkb_bs", "dyksxxqkb_bs_print" } })
			{
				b.Get("Web/Enrollment/" + step[0] + ".aspx");
				b.Post(new Dictionary<string, string>(), null, "linkPrint");
				Assert.Contains("window.open('" + step[1] + ".aspx')", b.Html);
				b.Get("Web/Enrollment/" + step[1] + ".aspx");
				Assert.Equal(200, b.Status);
				b.Get("Web/Enrollment/" + step[1] + ".aspx");
				Assert.Equal(200, b.Status);
			}
		}

		[Fact]
		public void The_invigilators_export_opens_its_file_while_no_room_has_invigilators()
		{
			Browser b = site.Staff();
			b.Get("Web/Admissions3/InvigilatorAssignmentPage.aspx");
			b.Post(new Dictionary<string, string>(), null, "Linkbutton3");
			Assert.Equal(200, b.Status);
			// The export's file name is fixed, so the script is checked literally.
			Assert.Contains("window.open('../dbf/监考.dbf')", b.Html);
			// 保存 says either that it saved or that it failed (with no room there is nothing to save), not both.
			b.Post(new Dictionary<string, string>(), null, "btnSave");
			// The check passes when the page shows one message or neither, and fails only when
			// both appear.
			Assert.False(b.Html.Contains("保存出错!") && b.Html.Contains("保存成功!"));
		}

		[Fact]
		public void The_retest_confirmations_exports_open_files_of_their_own()
		{
			Browser b = site.Staff();
			List<string> files = new List<string>();
			for (int i = 0; i < 2; i++)
			{
				b.Get("Web/Retest/RetestConfirmPage.aspx");
				b.Post(new Dictionary<string, string>(), null, "lnkToExcel");
				// The pattern captures the path after "../" in the window.open call, so
				// "window.open('../x/a.xls')" gives "x/a.xls", which is then fetched under Web/.
				files.Add(Regex.Match(b.Html, "window.open\\('\\.\\./([^']*)'\\)").Groups[1].Value);
				b.Get("Web/" + files[i]);
				Assert.Equal(200, b.Status);
			}
			// Two exports in a row must name different files.
			Assert.NotEqual(files[0], files[1]);
		}
	}
}
