using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.SessionState;

namespace Community.Tests
{
    /// <summary>An HttpContext for one request, with a session, outside a web server.</summary>
    static class Web
    {
        public static HttpContext Request(string url, StringWriter output = null)
        {
            int q = url.IndexOf('?');
            var ctx = new HttpContext(new HttpRequest("", q < 0 ? url : url.Substring(0, q), q < 0 ? "" : url.Substring(q + 1)),
                                      new HttpResponse(output ?? new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(ctx, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = ctx;
            return ctx;
        }

        /// <summary>A page object without its constructor (which reads the web configuration, missing outside a web server);
        /// it works on HttpContext.Current.</summary>
        public static T Page<T>()
        {
            object page = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(T));
            HttpContext ctx = HttpContext.Current;
            // Mono's Page keeps what a request hands it in fields, set when it processes the request.
            var values = new Dictionary<string, object> { { "_context", ctx }, { "_application", ctx.Application }, { "_request", ctx.Request },
                                                          { "_response", ctx.Response }, { "_session", ctx.Session } };
            foreach (var v in values)
            {
                var f = typeof(System.Web.UI.Page).GetField(v.Key, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (f != null) f.SetValue(page, v.Value);
            }
            return (T)page;
        }
    }
}
