using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using Xunit;

namespace Community.Tests
{
    /// <summary>The community site's own helpers: the pager, the nickname check, the captcha and the picture handler.</summary>
    public class SiteHelpersTests
    {
        [Fact]
        public void PagerLinksKeepTheQueryAndShowTheTenPagesAroundTheCurrentOne()
        {
            Web.Request("http://localhost/mm_show.aspx?top=2&pageIndex=12&orderby=1");
            string html = Pager.GetPaginationOld("", 250, 25, 12);
            // Pages 11..20 (indexes 10..19); the current one is not a link; pageIndex is replaced in place.
            Assert.Contains("<a class=\"fa01\" href=\"/mm_show.aspx?top=2&pageIndex=10&orderby=1\">11</a>", html);
            Assert.Contains("<a href=\"#@\" class=\"fa02\">13</a>", html);
            Assert.Contains(">20</a>", html);
            Assert.DoesNotContain(">21</a>", html);
            Assert.DoesNotContain(">10</a>", html);
            // Back to the previous ten, on to the next ten.
            Assert.Contains("href=\"/mm_show.aspx?top=2&pageIndex=0&orderby=1\"><</a>", html);
            Assert.Contains("href=\"/mm_show.aspx?top=2&pageIndex=20&orderby=1\">></a>", html);
        }

        [Fact]
        public void PagerOnTheFirstPagesHasNoBackLinkAndAddsPageIndexToTheUrl()
        {
            Web.Request("http://localhost/SearchResult.aspx?query=a");
            string html = Pager.GetPaginationOld("", 30, 3, 0);
            Assert.StartsWith("<a href=\"#@\" class=\"fa02\">1</a> ", html);
            Assert.Contains("href=\"/SearchResult.aspx?query=a&pageIndex=2\">3</a>", html);
            Assert.DoesNotContain("<</a>", html);
            Assert.DoesNotContain(">></a>", html);
        }

        [Fact]
        public void NicknameCheckRejectsTheListedWordsAndWordsSpreadOverTheName()
        {
            Assert.True(CheckString.CheckNickName("小红"));
            Assert.False(CheckString.CheckNickName("superadmin"));
            // Every character of a word of the second list, in any place: 客 ... 服.
            Assert.False(CheckString.CheckNickName("服务客人"));
            // Only the first character of that word: accepted.
            Assert.True(CheckString.CheckNickName("客人"));
        }

        [Fact]
        public void CaptchaKeepsFourDigitsInTheSessionAndAnswersAJpeg()
        {
            var ctx = Web.Request("http://localhost/ValidateNum.aspx");
            var page = Web.Page<ValidateNum>();
            typeof(ValidateNum).GetMethod("Page_Load", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(page, new object[] { page, System.EventArgs.Empty });
            Assert.Matches("^[0-9]{4}$", (string)ctx.Session["validateNum"]);
            Assert.Equal("image/jpeg", ctx.Response.ContentType);
        }

        [Fact]
        public void PictureHandlerNamesTheDownloadAfterThePicture()
        {
            // A picture served on this machine.
            var listener = new HttpListener();
            int port = 8255;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var server = new Thread(() =>
            {
                var c = listener.GetContext();
                using (var bmp = new Bitmap(3, 2))
                using (var ms = new MemoryStream())
                {
                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    c.Response.OutputStream.Write(ms.ToArray(), 0, (int)ms.Length);
                }
                c.Response.Close();
            });
            server.Start();
            try
            {
                var ctx = Web.Request("http://localhost/img.ashx?s=1&url=" + HttpUtility.UrlEncode("http://127.0.0.1:" + port + "/p/a.png"));
                // The handler works on the context it is handed; outside a web server, Mono's configuration reads fail while a current context is set.
                HttpContext.Current = null;
                try { new ImageHttpHandler().ProcessRequest(ctx); }
                catch (ThreadAbortException) { Thread.ResetAbort(); }
                Assert.Equal("application/x-msdownload", ctx.Response.ContentType);
                Assert.Equal("attachment; filename=/a.png", ctx.Response.Headers["Content-Disposition"]);
            }
            finally
            {
                server.Join(5000);
                listener.Stop();
            }
        }
    }
}
