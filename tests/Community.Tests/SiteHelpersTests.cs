using Xunit;

namespace Community.Tests
{
    /// <summary>The community site's own helpers: the pager and the nickname check.</summary>
    public class SiteHelpersTests
    {
        [Fact]
        public void PagerLinksKeepTheQueryAndShowTheTenPagesAroundTheCurrentOne()
        {
            Web.Request("http://localhost/mm_show.aspx?top=2&pageIndex=12&orderby=1");
            string html = Pager.GetPaginationOld("", 250, 25, 12);
            // Pages 11..20 (indexes 10..19); the current one is not a link; pageIndex is replaced in place.
            Assert.Contains("<a class=\"fa01\" href=\"/mm_show.aspx?top=2&amp;pageIndex=10&amp;orderby=1\">11</a>", html);
            Assert.Contains("<a href=\"#@\" class=\"fa02\">13</a>", html);
            Assert.Contains(">20</a>", html);
            Assert.DoesNotContain(">21</a>", html);
            Assert.DoesNotContain(">10</a>", html);
            // Back to the previous ten, on to the next ten.
            Assert.Contains("href=\"/mm_show.aspx?top=2&amp;pageIndex=0&amp;orderby=1\"><</a>", html);
            Assert.Contains("href=\"/mm_show.aspx?top=2&amp;pageIndex=20&amp;orderby=1\">></a>", html);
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
    }
}
