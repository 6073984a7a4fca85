using System;
using System.Collections.Generic;
using Host.Tests;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The site with its SQL Server stand-in, started once (host/start.sh) for the tests that use the
	/// screens as a user does; port ADM_TEST_PORT (default 8280).</summary>
	public sealed class AdmissionsSite : IDisposable
	{
		public readonly SiteHost Host = new SiteHost("test-adm", int.Parse(Environment.GetEnvironmentVariable("ADM_TEST_PORT") ?? "8280"));

		/// <summary>Something new in each run: the state of the stand-in may hold what earlier runs made.</summary>
		public readonly string Run = DateTime.Now.ToString("HHmmss");

		/// <summary>A browser logged in at Web/Loging.aspx.</summary>
		public Browser Staff(string user = "admin", string password = "admin")
		{
			Browser b = new Browser(Host.Url(""));
			b.Get("Web/Loging.aspx");
			b.Post(new Dictionary<string, string> { { "txtUser", user }, { "txtPassword", password } }, "btnLogin");
			Assert.Contains("已登录", b.Html);
			return b;
		}

		/// <summary>The masters' college 8xx and its major 0812xx of the current year, made once a run through
		/// SystemManage's screens (dmwh_yx, MajorManagePage).</summary>
		public string[] MastersCollegeAndMajor(Browser b)
		{
			string college = "8" + Run.Substring(4), major = "0812" + Run.Substring(4);
			lock (this)
			{
				if (!madeMasters)
				{
					b.Get("Web/SystemManage/dmwh_yx.aspx");
					b.Post(new Dictionary<string, string> { { b.Name("txtdm"), college }, { b.Name("txtmc"), "学院" + college } }, null, b.Name("cmdAddRow"));
					b.Get("Web/SystemManage/MajorManagePage.aspx");
					b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
					b.Post(new Dictionary<string, string> { { b.Name("txtdm"), major }, { b.Name("txtmc"), "专业" + major } }, null, b.Name("cmdAddRow"));
					Assert.Contains("专业" + major, b.Html);
					madeMasters = true;
				}
			}
			return new[] { college, major };
		}
		bool madeMasters;

		public void Dispose() => Host.Dispose();
	}

	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<AdmissionsSite> { }
}
