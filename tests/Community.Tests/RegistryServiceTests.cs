using System;
using Host.Tests;
using Xunit;

namespace Community.Tests
{
    /// <summary>The site's proxy of the registry (Web.QueryInterface.QueryInterfaceService, called by
    /// GetQYXXFromWebservice and ZJService) against the registry's stand-in, served by host/start.sh.</summary>
    public class RegistryServiceTests : IDisposable
    {
        readonly SiteHost host = new SiteHost("community-registry", 8252, "stubs/CommunityServices/QueryInterface");

        public void Dispose() => host.Dispose();

        global::Web.QueryInterface.QueryInterfaceService Proxy()
        {
            return new global::Web.QueryInterface.QueryInterfaceService { Url = host.Url("QueryInterfaceService.asmx"), Timeout = 180000 };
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
    }
}
