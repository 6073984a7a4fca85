using System.Collections.Generic;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The screens of the modules as a logged-in user uses them: each saves and then shows what it saved.</summary>
	[Collection("site")]
	public class ModuleTests
	{
		readonly AdmissionsSite site;
		public ModuleTests(AdmissionsSite site) { this.site = site; }

		[Fact]
		public void Enrollment_keeps_the_exam_periods_of_the_year()
		{
			Browser b = site.Staff();
			b.Get("Web/Enrollment/kssjsz_ss.aspx");
			string time = "08:" + site.Run.Substring(4) + "-11:30";
			b.Post(new Dictionary<string, string> { { "Period1Date", "2026-12-26" }, { "Period1Time", time } }, "btsave");
			Assert.Contains("保存成功", b.Html);
			b.Get("Web/Enrollment/kssjsz_ss.aspx");
			Assert.Equal(time, Browser.Fields(b.Html)["Period1Time"]);
			Assert.Equal("2026-12-26", Browser.Fields(b.Html)["Period1Date"]);
		}

		[Fact]
		public void Retest_keeps_the_notice_of_the_retest()
		{
			Browser b = site.Staff();
			b.Get("Web/Retest/RetestNoticePage.aspx");
			string venue = "研究生院" + site.Run;
			b.Post(new Dictionary<string, string> { { "VenueBox", venue }, { "RetestTimeBox", "3月20日" }, { "RemarkBox", "带身份证" }, { "NoticeItemsBox", "准时" } }, "btnSave");
			Assert.Contains("保存成功", b.Html);
			b.Get("Web/Retest/RetestNoticePage.aspx");
			Assert.Equal(venue, Browser.Fields(b.Html)["VenueBox"]);
		}
	
		[Fact]
		public void Notices_are_published()
		{
			Browser b = site.Staff();
			b.Get("Web/tzgg/tzgg_add.aspx");
			b.Post(new Dictionary<string, string> { { "txttm", "复试通知" + site.Run }, { "txtContext", "请准时参加" } }, null, "cmdAdd");
			Assert.Contains("发布成功", b.Html);
		}

		[Fact]
		public void Tmsgl_a_recommended_student_applies_logs_in_and_sees_his_application()
		{
			Browser staff = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(staff);
			staff.Get("Web/Tmsgl/ExemptionApplicationSettings.aspx");
			staff.Post(new Dictionary<string, string> { { "ApplyStartDateBox", "2000-01-01" }, { "ApplyEndDateBox", "2099-12-31" }, { "txtContext", "接收推免生" }, { "ShowOnRadio", "ShowOnRadio" } }, null, "cmdAdd");
			Assert.Contains("保存成功", staff.Html);
			staff.Get("Web/SystemManage/qggxsz.aspx");
			staff.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile",
				"gx.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet><Table><dwdm>10001</dwdm><dwmc>北京大学</dwmc></Table></NewDataSet>" } });
			Assert.Contains("导入成功", staff.Html);

			Browser student = new Browser(site.Host.Url(""));
			student.Get("Web/Tmsgl/register.aspx");
			student.Post(new Dictionary<string, string> { { "drpsqyx", cm[0] } }, null, "drpsqyx");
			string id = "1101012003050" + site.Run;
			student.Post(new Dictionary<string, string> { { "txtxm", "王芳" }, { "txtcsrq", "2003-05-01" }, { "txtzjhm", id }, { "drpxb", "2" }, { "drpbyyx", "10001" },
				{ "txtbyzy", "计算机" }, { "txtbzyrs", "100" }, { "txtbzypm", "3" }, { "drpsfqhb", "0" }, { "txtlxdh", "13800000000" }, { "txtzgbm", "北京大学教务处" },
				{ "txtyzbm", "100871" }, { "txtzgbmtxdz", "北京" }, { "drpsqzy", cm[1] }, { "drpsblb", "0" } }, "Button1");
			Assert.Contains("result.aspx", student.Url);
			string sqbh = System.Text.RegularExpressions.Regex.Match(student.Html, "\\b\\d{8}\\b").Value;

			Browser again = new Browser(site.Host.Url(""));
			again.Get("Web/Tmsgl/login.aspx?oid=search");
			again.Post(new Dictionary<string, string> { { "txt_user", sqbh }, { "txt_password", id } }, "Button1");
			Assert.Contains("sqztcx.aspx", again.Url);
			Assert.Contains("王芳", again.Html);
			Assert.Contains(sqbh, again.Html);
		}
	
		[Fact]
		public void Scores_entered_twice_are_checked_transferred_and_listed()
		{
			Browser b = site.Staff();
			string[] applicant = site.MastersApplicant(b);
			b.Get("Web/Scores/ScoreListPage.aspx");
			b.Post(new Dictionary<string, string>(), "btnSearch");
			Assert.Matches(applicant[0] + "</td><td>钱进</td>.*<td>120.00</td>", b.Html);
		}

		[Fact]
		public void Retest_the_schools_line_marks_the_applicant_whom_the_list_confirms_and_the_roster_shows()
		{
			Browser b = site.Staff();
			string ksbh = site.MastersRetestApplicant(b);
			b.Get("Web/Admissions3/RetestRosterPage.aspx");
			Assert.Contains(ksbh, b.Html);
		}
	
		[Fact]
		public void Exports_write_the_colleges_as_dBase_and_the_applications_as_CSV()
		{
			Browser b = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(b);
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			b.Post(new Dictionary<string, string>(), null, "lnkToExcel");
			Assert.Contains("window.open('../dbf/yxxx.dbf')", b.Html);
			byte[] dbf = new System.Net.WebClient().DownloadData(site.Host.Url("Web/dbf/yxxx.dbf"));
			Assert.Equal(3, dbf[0]);
			Assert.Contains(cm[0], System.Text.Encoding.ASCII.GetString(dbf));

			b.Get("Web/Tmsgl/ApplicationReviewPage.aspx");
			b.Post(new Dictionary<string, string>(), null, "lnkToExcel");
			Assert.Contains("window.open('../dbf/tmsxx.csv')", b.Html);
			string csv = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(site.Host.Url("Web/dbf/tmsxx.csv"));
			Assert.StartsWith("sqbh,xm,byyx", csv.TrimStart('\uFEFF'));
		}
	}
}
