using System.Collections.Generic;
using Xunit;

namespace Admissions5.Tests
{
	[Collection("site")]
	public class SystemManageTests
	{
		readonly AdmissionsSite site;
		public SystemManageTests(AdmissionsSite site) { this.site = site; }

		[Fact]
		public void Administrator_adds_a_college_and_a_user_of_it_who_then_logs_in()
		{
			Browser b = site.Staff();
			string college = "9" + site.Run.Substring(4);
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			b.Post(new Dictionary<string, string> { { b.Name("txtdm"), college }, { b.Name("txtmc"), "测试学院" + site.Run } }, null, b.Name("cmdAddRow"));
			Assert.Contains("测试学院" + site.Run, b.Html);

			string user = "u" + site.Run;
			b.Get("Web/SystemManage/UseEdit.aspx");
			b.Post(new Dictionary<string, string> { { "txtyhh", user }, { "txtxm", "张老师" }, { "txtPass", "pw" }, { "drodw", college }, { "drpyhz", "01" } }, null, "cmdAdd");
			Assert.Contains("UserManager.aspx", b.Url);
			Assert.Contains(user, b.Html);

			Browser teacher = site.Staff(user, "pw");
			Assert.Contains("张老师 已登录", teacher.Html);
		}
	}
}
