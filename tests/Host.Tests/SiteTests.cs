using System;
using Xunit;

namespace Host.Tests
{
    public class SiteTests
    {
        [Fact]
        public void StartServesThePagesOnTheSqlServerStandIn()
        {
            using (var site = new SiteHost("test-host", int.Parse(Environment.GetEnvironmentVariable("HOST_TEST_PORT") ?? "8180")))
            {
                // The application's start (web.Global, joined by Global.asax) reads the IP table from the SQL Server
                // stand-in that host/start.sh started and loaded; the page then answers with its own form.
                var (status, body) = site.Get("CALDETEC/Web/PublicPage/LoginPage.aspx");
                Assert.DoesNotContain("SqlException", body);
                Assert.Equal(200, status);
                Assert.Contains("name=\"PWD\"", body);
            }
        }
    }
}
