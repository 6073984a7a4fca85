/*
 * Returns an HTML fragment of album recommendations to an AJAX caller, chosen by the "type" query
 * value. Page_Load parses that value and ResponseStr fetches a table from the album facade. Type 1
 * is rendered as category blocks of subcategory links, and type 2 as a dated list of links. The
 * fragment is written straight to the response and the request is ended, so no page markup follows
 * it.
 */
using System;
using System.Text;
using System.Data;
using System.Web.UI;
using Facade;
using System.Collections;
using Common;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;

public class Ajax_Show : Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Type 1 is the default when the query value is absent, empty or not an integer; any other
        // integer, such as 3, yields an empty fragment.
        var type = 1;
        var str = Request.QueryString["type"];
        if (!string.IsNullOrEmpty(str))
        {
            try
            {
                type = int.Parse(str);
            }
            catch
            {
                type = 1;
            }
        }
        ResponseStr(type);

    }

    private void ResponseStr(int type)
    {
        StringBuilder strbuilder = new StringBuilder();
        var dt = Facade.AlbumSystem.RecommendAlbumOrSearchKey(type);
        // Used as a set of categories already seen. A later row of a seen category appends its
        // link to whichever block is open, so rows must arrive grouped by category.
        var tag = new Hashtable();
        if (dt != null)
        {
            if (type == 1)
            {
                strbuilder.Append("<h1 class=\"h_title\">特别推荐</h1>");
                // flag marks that the open block received rows after its first one; count is how
                // many category blocks have been opened so far.
                var flag = false;
                var count = 0;
                foreach (DataRow row in dt.Rows)
                {
                    var category = row["category"];
                    if (!tag.Contains(category))
                    {
                        tag[category] = 1;
                        // Trace for categories A, A, B, B, C, C: A opens the left column at count
                        // 0. B arrives at count 1 (odd) and closes only A's block. C arrives at
                        // count 2 (even), closes B's block and the left column, then opens the
                        // right column.
                        if (flag)
                        {
                            if (count % 2 != 0)
                                strbuilder.Append("</li></ul></div>");
                            else
                                strbuilder.Append("</li></ul></div></div>");

                            flag = false;
                        }
                        if (count == 0)
                        {
                            strbuilder.Append("<div class=\"clearfix fleft\">");
                        }
                        if (count == 2)
                        {
                            strbuilder.Append("<div class=\"clearfix fright\">");
                        }
                        count++;
                        strbuilder.Append("<div class=\"stars\">");
                        strbuilder.AppendFormat("<div class=\"title\"><p>{0}</p></div>", HttpUtility.HtmlEncode(row["categoryname"].ToString()));
                        strbuilder.Append("<ul><li>");
                        strbuilder.AppendFormat("<a href='{0}' target='_blank'>{1}</a> ", row["subcategoryurl"], row["subcategoryname"]);
                    }
                    else
                    {
                        flag = true;
                        strbuilder.AppendFormat("<a href='{0}' target='_blank'>{1}</a> ", row["subcategoryurl"], row["subcategoryname"]);
                    }
                }
            }
            else if (type == 2)
            {
                //热门推荐
                strbuilder.Append("<h1 class=\"h_title\">热门推荐<a href=\"http://www.photospace.example/searchindex.aspx\" style=\"padding-left:100px\">更多</a></h1>");
                strbuilder.Append("<div class=\"favs\"><ul>");
                var count = 0;
                foreach (DataRow row in dt.Rows)
                {
                    // Only the first ten rows are rendered; the eleventh ends the loop.
                    if (count != 10)
                    {
                        var tempname = row["subcategoryname"].ToString();
                        var tempurl = row["subcategoryurl"].ToString();
                        string str = "";
                        if (!row.IsNull("addtime"))
                        {
                            var t1 = row["addtime"].ToString();
                            // For addtime text laid out as yyyy-MM-dd, offsets 5 and 8 give
                            // "MM/dd". Text containing the checked year is instead read as a
                            // one-digit month at offset 5 and a day at offset 7.
                            if (t1.Contains("2011"))
                            {
                                str = t1.Substring(5, 1) + "/" + t1.Substring(7, 2);
                            }
                            else
                            {
                                str = t1.Substring(5, 2) + "/" + t1.Substring(8, 2);
                            }
                        }
                        else
                        {
                            // Rows without addtime show today's month and day without zero
                            // padding.
                            str = DateTime.Now.Month + "/" + DateTime.Now.Day;
                        }
                        strbuilder.AppendFormat("<li><a target='_blank'  href='{0}' class='fs_12'>{1}</a>{2}</li>", tempurl, tempname, str);
                        count++;
                    }
                    else
                    {
                        break;
                    }
                }
                strbuilder.Append("</ul></div>");
            }
        }
        Response.Write(strbuilder.ToString());
        Response.End();
    }
}
