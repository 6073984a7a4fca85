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
	}
}
