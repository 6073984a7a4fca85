using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using AjaxPro;
using Xunit;

namespace WebControls.Tests
{
    public class AjaxProTests
    {
        // The site's every request first meets web.Global's start, which needs SQL Server; so the call is
        // made here as the handler that web.config registers for ajaxpro/*.ashx makes it: in this
        // process, hosted on 015_Web/src (its web.config), in a request with a session, to the
        // [AjaxMethod] of Web/UserDesk/CheckVersion.
        const string Path = "/ajaxpro/Web.UserDesk.CheckVersion,Web.ashx";

        [Fact]
        public void TheBrowsersCallReachesThePagesAjaxMethod()
        {
            var domain = AppDomain.CurrentDomain;
            domain.SetData(".appPath", SiteRoot());
            domain.SetData(".appVPath", "/");
            domain.SetData(".hostingVirtualPath", "/");
            domain.SetData(".appId", "WebControls.Tests");
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1" + Path, ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s",
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            try
            {
                var handler = (AjaxTypeHandler)new AjaxHandlerFactory().GetHandler(context, "POST", Path, null);

                string script = handler.ProxyScript("/ajaxpro/");
                Assert.Contains("AjaxPro.ns(\"Web.UserDesk.CheckVersion\")", script);
                Assert.Contains("c.BuildWebServerInfo = function (callback)", script);

                string answer = handler.Invoke("BuildWebServerInfo", "{}");
                // The method's own table of the web server's figures (on failure it returns the exception text).
                Assert.True(answer.StartsWith("{\"value\":\"") && answer.EndsWith(",\"error\":null}"), answer);
                Assert.Contains("tab_web_detail", answer);

                answer = handler.Invoke("NoSuchMethod", "{}");
                Assert.StartsWith("{\"value\":null,\"error\":{", answer);
                Assert.Contains("System.MissingMethodException", answer);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        static string SiteRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(System.IO.Path.Combine(dir.FullName, "Enterprise.sln")))
                dir = dir.Parent;
            return System.IO.Path.Combine(dir.FullName, "015_Web", "src") + System.IO.Path.DirectorySeparatorChar;
        }
    }
}
