/*
 * Drives the community and exchange pages through ModuleVisitor, which keeps cookies and the last
 * page it read, so each Post sends back the form of the page read just before it. The first test
 * takes a member's fid from the link on their own space page. It then gathers the onerror fallback
 * pictures of two pages and loads each one as a Bitmap. The exchange tests fetch a company from
 * the registry search before opening its application form, then read fields by the names
 * Visitor.Named resolves. They also save an application whose name holds an apostrophe and look it
 * up again on two search pages.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Community.Tests
{
    /// <summary>The pictures the community pages fall back to when a member's picture fails to load.</summary>
    [Collection("site")]
    public class FallbackPictureTests
    {
        readonly SiteFixture site;
        public FallbackPictureTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void PagesOfAMemberWithoutHeadPictureFallBackToPicturesTheSiteServes()
        {
            var member = site.Member("nohead", "无头像" + site.Run);
            // Takes the uid from the member's link with type=3; if there is no such link,
            // Groups[1] is empty and the gallery below gets an empty fid.
            string fid = Regex.Match(member.Get("my_space.aspx"), "my_space.aspx\\?uid=(\\d+)&type=3").Groups[1].Value;
            var visitor = new ModuleVisitor(site.Host);
            // Joins both pages so that one regex collects the fallbacks of the two.
            string pages = visitor.Get("GirlShow.aspx?fid=" + fid) + visitor.Get("popularitytop.aspx");
            // Distinct keeps each picture to a single fetch even when many images share the same
            // fallback.
            var fallbacks = Regex.Matches(pages, "onerror=\"this.src='([^']+)'\"").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
            Assert.Contains("common/images/defaultpicUser.jpg", fallbacks);
            Assert.Contains("common/images/defaultpicMMHead.jpg", fallbacks);
            // Each answers with a picture (a missing one answers 404, and the page's onerror asks for it again and again).
            foreach (string url in fallbacks)
                using (var picture = new Bitmap(new MemoryStream(visitor.GetBytes(url))))
                    Assert.True(picture.Width > 0, url);
        }
    }

    /// <summary>The exchange's application form for a company fetched from the registry: its codes and their names (GGBM);
    /// the searches of the applications by name.</summary>
    [Collection("modules site")]
    public class ExchangeCodeTests
    {
        readonly ModulesSite site;
        public ExchangeCodeTests(ModulesSite site) { this.site = site; }

        [Fact]
        public void ApplicationFormShowsEachCodeOfTheFetchedCompanyAndItsName()
        {
            var v = new ModuleVisitor(site.Host);
            v.Get("Web/WebForm/SerchQYXX.aspx");
            // Posts the search form read just above: DDListTye 1 with the registration number as
            // the key.
            v.Post("btnSerch", ("DDListTye", "1"), ("txtKey", "3100001000001"));          // fetched from the registry's stand-in
            string form = v.Get("Web/WebForm/ApplyEdit.aspx?yYZZZCH_GS=3100001000001");
            // Finds the input whose name Visitor.Named gives for the label and returns its value;
            // if nothing matches it returns an empty string, so the Assert fails instead of
            // throwing.
            string Shows(string name) => Regex.Match(form, "value=\"([^\"]*)\" name=\"" + Visitor.Named(form, name) + "\"").Groups[1].Value;
            Assert.Equal(("I65", "软件和信息技术服务业"), (Shows("行业代码"), Shows("行业")));
            Assert.Equal(("150", "有限责任公司"), (Shows("经济类型代码"), Shows("经济类型")));
            Assert.Equal(("156", "中国"), (Shows("外方国别代码"), Shows("外方国别")));
            Assert.Equal(("156", "人民币"), (Shows("货币种类代码"), Shows("货币种类")));
        }

        [Fact]
        public void ApplicationWhoseNameHasAnApostropheIsFoundByItsName()
        {
            var v = new ModuleVisitor(site.Host);
            v.Get("Web/WebForm/WebForm1.aspx");
            // The form read here is the one the next Post sends back, with its other fields as
            // shown.
            v.Get("Web/WebForm/ApplyEdit.aspx?yYZZZCH_GS=320586734332445332");
            string no = ModulesSite.Unique("Q"), org = ModulesSite.Unique("O'Neil");
            Assert.Contains("保存成功", v.Post("btnAdd", ("txtApply_ID", no), ("txtOrganization_Name", org), ("txtApply_Copy_Num", "1"), ("rblIsLinkCNSecret", "0")));
            foreach (string page in new[] { "ApplySerch", "PrintSerch" })
            {
                v.Get("Web/WebForm/" + page + ".aspx");
                v.Post("btnSerch", ("DDListTye", "0"), ("txtKey", org));
                // v.Page now holds the answer to the search post: the name as link text, followed
                // by the application's number cell.
                Assert.Contains(">" + org + "</a></td><td>" + no + "</td>", v.Page);
            }
        }
    }
}
