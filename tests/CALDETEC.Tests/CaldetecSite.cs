using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The site with its SQL Server stand-in, started once (host/start.sh) for the tests that use the CALDETEC
	/// screens as a user does; port CAL_TEST_PORT (default 8380).</summary>
	public sealed class CaldetecSite : IDisposable
	{
		const string Name = "test-cal";
		public static readonly string Root = FindRoot();
		public readonly int Port = int.Parse(Environment.GetEnvironmentVariable("CAL_TEST_PORT") ?? "8380");

		/// <summary>Something new in each run: the stand-in's state may hold what earlier runs made.</summary>
		public readonly string Run = DateTime.Now.ToString("HHmmss");

		public CaldetecSite()
		{
			// `dotnet test` has built the solution: NOBUILD skips the start's own build.
			Script("host/start.sh", "NOBUILD=1 NAME=" + Name + " PORT=" + Port);
		}

		public string Url(string path) => "http://127.0.0.1:" + Port + "/" + path.TrimStart('/');

		/// <summary>A browser logged in at the login page (the seed's administrator by default); it stands on the
		/// page the login leads to.</summary>
		public Browser Login(string user = "admin", string password = "admin")
		{
			Browser b = new Browser(Url(""));
			b.Get("CALDETEC/Web/PublicPage/LoginPage.aspx");
			b.Post(new Dictionary<string, string> { { "NAME", user }, { "PWD", password } }, "LoginButton");
			return b;
		}

		public void Dispose() => Script("host/stop.sh", "", Name);

		static void Script(string script, string env, string args = "")
		{
			var psi = new ProcessStartInfo("/usr/bin/env", env + " bash " + Path.Combine(Root, script) + " " + args)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				WorkingDirectory = Root,
			};
			using (var p = Process.Start(psi))
			{
				string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
				p.WaitForExit();
				if (p.ExitCode != 0)
					throw new InvalidOperationException(script + " failed: " + output);
			}
		}

		static string FindRoot()
		{
			var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Enterprise.sln")))
				dir = dir.Parent;
			return dir?.FullName ?? throw new InvalidOperationException("Enterprise.sln not found");
		}
	}

	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<CaldetecSite> { }
}
