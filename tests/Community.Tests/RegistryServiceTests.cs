using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Community.Tests
{
    /// <summary>The site's proxy of the registry (Web.QueryInterface.QueryInterfaceService, called by
    /// GetQYXXFromWebservice and ZJService) against the registry's stand-in, served by host/start.sh.</summary>
    public class RegistryServiceTests : IDisposable
    {
        static readonly string Root = FindRoot();
        const int Port = 8252;

        public RegistryServiceTests()
        {
            Run("host/start.sh", "NOBUILD=1 NAME=community-registry APP=stubs/CommunityServices/QueryInterface PORT=" + Port);
        }

        public void Dispose() => Run("host/stop.sh", "", "community-registry");

        static global::Web.QueryInterface.QueryInterfaceService Proxy()
        {
            return new global::Web.QueryInterface.QueryInterfaceService { Url = "http://127.0.0.1:" + Port + "/QueryInterfaceService.asmx", Timeout = 180000 };
        }

        [Fact]
        public void RegistryAnswersACompanyByRegistrationNumberOrName()
        {
            using (var proxy = Proxy())
            {
                var corp = proxy.QueryByRegNo("3100001000001", "", "");
                Assert.Equal("示例科技有限公司", corp.corpName);
                Assert.Equal(1000000L, corp.regCapi);
                Assert.Equal(new[] { "张三", "李四" }, Array.ConvertAll(corp.stockInfo, s => s.stockName));
                Assert.Equal("3100001000001", proxy.QueryByName("示例科技有限公司", "", "").regNo);
                // An unknown company, or another account: nothing.
                Assert.Null(proxy.QueryByName("无此公司", "", ""));
                Assert.Null(proxy.QueryByRegNo("3100001000001", "someone", "x"));
            }
        }

        static void Run(string script, string env, string args = "")
        {
            var psi = new ProcessStartInfo("/usr/bin/env", env + " bash " + Path.Combine(Root, script) + " " + args)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Root };
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException(script + " failed: " + output);
            }
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Enterprise.sln"))) dir = dir.Parent;
            return dir.FullName;
        }
    }
}
