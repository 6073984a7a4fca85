/*
 * Checks that a request made through WrappedHttpWebRequestCreate posts the sign-in form to the
 * host and reads the desktop handover from its answer.
 */
using System.IO;
using System.Text;
using Web.HttpWeb;
using Xunit;

namespace Community.Tests
{
    /// <summary>Web/HttpWeb, the site's wrapped web requests, against the host: a form posted and its answer read.</summary>
    [Collection("modules site")]
    public class HttpWebTests
    {
        readonly ModulesSite site;
        public HttpWebTests(ModulesSite site) { this.site = site; }

        [Fact]
        public void WrappedRequestPostsTheSignInFormAndReadsTheAnswer()
        {
            IHttpWebRequest request = new WrappedHttpWebRequestCreate().Create(site.Host.Url("Web/zksignin.aspx"));
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] form = Encoding.ASCII.GetBytes("drpHospitalID=11&ID=admin&pass=admin&ddl_Dept=01");
            // The form is written and the stream closed before the response is requested.
            using (Stream s = request.GetRequestStream()) s.Write(form, 0, form.Length);
            Assert.Equal("/Web/zksignin.aspx", request.Address.AbsolutePath);
            // The answer is read as UTF-8 and must hand the session over to
            // UserDesk/DeskTopNew.aspx.
            using (var reader = new StreamReader(request.GetResponse().GetResponseStream(), Encoding.UTF8))
                Assert.Contains("value=\"UserDesk/DeskTopNew.aspx\"", reader.ReadToEnd());
        }
    }
}
