using System;
using Xunit;

namespace Host.Tests
{
    public class SiteTests
    {
        [Fact]
        public void StartServesAPageOfTheProgram()
        {
            using (var site = new SiteHost("test-host", int.Parse(Environment.GetEnvironmentVariable("HOST_TEST_PORT") ?? "8180")))
            {
                var (status, body) = site.Get("CALDETEC/Web/Default.aspx");
                Assert.Equal(200, status);
                // The page's own server controls, rendered by ASP.NET from the view and its code-behind.
                Assert.Contains("name=\"Button1\"", body);
                Assert.Contains("id=\"lblScript\"", body);
            }
        }
    }
}
