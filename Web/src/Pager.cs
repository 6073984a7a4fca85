/*
 * Builds HTML pagination links in blocks of ten page numbers, zero-based internally and shown
 * one-based. GetPaginationOld makes plain links by rewriting the pageIndex value in the current
 * request's raw address. GetPaginationJs instead makes links whose onclick calls getCommentList
 * with the given id and page. Both share the same window arithmetic: a previous-block link, up to
 * ten numbered links with the current page marked by class fa02, and a next-block link.
 */
using System;
using System.Web;

public class Pager
{
    public Pager()
    {
    }

    /// <summary>
    /// 获***页**老代码*老性能*老算法*老模式
    /// </summary>
    /// <param name="sURL"></param>
    /// <param name="nAllCount"></param>
    /// <param name="nAllPageCount"></param>
    /// <param name="nCurrentPage"></param>
    /// <returns></returns>
    public static string GetPaginationOld(string sURL, int nAllCount, int nAllPageCount, int nCurrentPage)
    {
        int nStartNumber = 0;
        int nEndNumber = nAllPageCount;

        // The sURL argument is replaced by the HTML-encoded raw address of the current request, so
        // links always point back to the page being served.
        sURL = HttpUtility.HtmlEncode(HttpContext.Current.Request.RawUrl); 

        int nIndex = sURL.IndexOf("pageIndex=");
        string sHref, sPage;
        // Without pageIndex, the placeholder is appended after ? or &. With it, only that value is
        // swapped and everything from the next & on is kept; for example, "/a?pageIndex=3" becomes
        // "/a?pageIndex={0}".
        if (nIndex < 0)
        {
            if (sURL.IndexOf("?") >= 0)
            {
                sHref = sURL + "&pageIndex={0}";
            }
            else
            {
                sHref = sURL + "?pageIndex={0}";
            }
        }
        else
        {
            int nNextIndex = sURL.IndexOf("&", nIndex + "pageIndex=".Length);
            if (nNextIndex < 0)
            {
                sHref = sURL.Substring(0, nIndex) + "pageIndex={0}";
            }
            else
            {
                sHref = sURL.Substring(0, nIndex) + "pageIndex={0}" + sURL.Substring(nNextIndex);
            }
        }

        sPage = "";

        string sHrefString = "";
        sHrefString = string.Format(sHref, 0);
        // The previous link targets the first page of the block before the current one; for page
        // 23 that is 23 + (10 - 3) - 20 = 10. It appears only from page 10 on.
        sHrefString = string.Format(sHref, nCurrentPage == 0 ? 0 : nCurrentPage + (10 - nCurrentPage % 10) - 20);
        sPage += nCurrentPage - 10 < 0 ? "" : string.Format("<a class=\"fa01\" href=\"{0}\"><</a> ", sHrefString);

        if (nAllPageCount > 10)
        {
            // With more than ten pages, pages 0 to 8 show the first ten numbers. From page 9 on,
            // the window starts at the current page's own block; page 9 gives 9 + 1 - 10 = 0, page
            // 23 gives 20, and a page such as 20 starts at itself. The end is capped at the total
            // page count.
            if (nCurrentPage < 9)
            {
                nEndNumber = 10;
            }
            else
            {
                if ((nCurrentPage + 1) % 10 == 1)
                {
                    nStartNumber = nCurrentPage;
                    nEndNumber = nStartNumber + 10 < nAllPageCount ? nStartNumber + 10 : nAllPageCount;
                }
                else
                {
                    nStartNumber = nCurrentPage + (10 - nCurrentPage % 10) - 10;
                    nEndNumber = nStartNumber + 10 < nAllPageCount ? nStartNumber + 10 : nAllPageCount;
                }
            }
        }

        for (int i = nStartNumber; i < nEndNumber; i++)
        {
            sHrefString = string.Format(sHref, i);
            sPage += nCurrentPage == i
                ? string.Format("<a href=\"#@\" class=\"fa02\">{0}</a> ", (i + 1))
                : string.Format("<a class=\"fa01\" href=\"{0}\">{1}</a> ", sHrefString, (i + 1));
        }
        // The next link targets the first page of the following block; for page 23 that is 23 + 7
        // = 30. It is hidden when (page+10)/10 passes the last page's block; with 30 pages n is
        // 29, so page 23 gives 3 > 2 and no link appears, while page 13 gives 2 and shows it.
        sHrefString = string.Format(sHref, nCurrentPage == nAllPageCount - 1 ? nCurrentPage : nCurrentPage + (10 - nCurrentPage % 10));
        int n = nAllPageCount - 1;
        sPage += (nCurrentPage + 10) / 10 > n / 10 ? "" : string.Format("<a class=\"fa01\" href=\"{0}\">></a> ", sHrefString);
        return sPage;
    }

    /// <summary>
    /// 获取分页js(2008-06-04)
    /// </summary>
    /// <param name="vid"></param>
    /// <param name="nAllCount"></param>
    /// <param name="nAllPageCount"></param>
    /// <param name="nCurrentPage"></param>
    /// <returns></returns>
    public static string GetPaginationJs(string vid, int nAllCount, int nAllPageCount, int nCurrentPage)
    {
        int nStartNumber = 0;
        int nEndNumber = nAllPageCount;

        // 从sURL拼接js函数此比较困难,改为直接拼js函数
        string sHref = "getCommentList(" + vid + ",{0})";

        string sPage, sHrefString = "";
        sPage = "";

        sHrefString = "";
        sHrefString = string.Format(sHref, nCurrentPage == 0 ? 0 : nCurrentPage + (10 - nCurrentPage % 10) - 20);
        // The window arithmetic matches GetPaginationOld; links use href #@ and move between pages
        // only through onclick.
        sPage += nCurrentPage - 10 < 0 ? "" : string.Format("<a href=\"#@\" class=\"fa01\" onclick=\"{0}\"><</a> ", sHrefString);

        if (nAllPageCount > 10)
        {
            if (nCurrentPage < 9)
            {
                nEndNumber = 10;
            }
            else
            {
                if ((nCurrentPage + 1) % 10 == 1)
                {
                    nStartNumber = nCurrentPage;
                    nEndNumber = nStartNumber + 10 < nAllPageCount ? nStartNumber + 10 : nAllPageCount;
                }
                else
                {
                    nStartNumber = nCurrentPage + (10 - nCurrentPage % 10) - 10;
                    nEndNumber = nStartNumber + 10 < nAllPageCount ? nStartNumber + 10 : nAllPageCount;
                }
            }
        }

        for (int i = nStartNumber; i < nEndNumber; i++)
        {
            sHrefString = string.Format(sHref, i);
            sPage += nCurrentPage == i
                ? string.Format("<a href=\"#@\" class=\"fa02\">{0}</a> ", (i + 1))
                : string.Format("<a href=\"#@\" class=\"fa01\" onclick=\"{0}\">{1}</a> ", sHrefString, (i + 1));
        }
        sHrefString = string.Format(sHref, nCurrentPage == nAllPageCount - 1 ? nCurrentPage : nCurrentPage + (10 - nCurrentPage % 10));
        int n = nAllPageCount - 1;
        sPage += (nCurrentPage + 10) / 10 > n / 10 ? "" : string.Format("<a href=\"#@\" class=\"fa01\" onclick=\"{0}\">></a> ", sHrefString);
        return sPage;
    }
}
