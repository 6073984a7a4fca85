using System;
using Xunit;

namespace Host.Tests
{
    public class SiteTests
    {
        [Fact]
        public void StartAnswersWithItsOwnDatabaseError()
        {
            using (var site = new SiteHost("test-host", int.Parse(Environment.GetEnvironmentVariable("HOST_TEST_PORT") ?? "8180")))
            {
                // The application's start (web.Global, joined by Global.asax) reads the IP table from SQL Server;
                // none runs on these machines, so every request gets that error from the start itself.
                var (status, body) = site.Get("CALDETEC/Web/Default.aspx");
                Assert.Equal(500, status);
                Assert.Contains("SqlException", body);
                Assert.Contains("Facade.ProvinceSystem.GetIPDataTable", body);
                Assert.Contains("web.Global.Application_Start", body);
            }
        }
    }
}
