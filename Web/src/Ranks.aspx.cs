/*
 * Builds two ranking lists as HTML strings, mmRank and offRank, which the page exposes for
 * rendering. Each list comes from a DataTable cached for ten minutes under a fixed key and fetched
 * with a top count of 20. Both loops follow the same layout: row 0 gets the leading large entry
 * with picture, rows 1–2 smaller large entries with picture, row 3 opens the text-only list and
 * rows 4 onward continue it. The first list links to GirlShow pages by fid; the second links to
 * my_space by offerid and always shows a fixed default head image.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Facade;

public class Ranks : Page
{
    protected Module_Top Top1;
    protected string mmRank = "";
    protected string offRank = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        StringBuilder sb = new StringBuilder();
        // This value is passed as the row count to both rank queries.
        int num = 20;

        // The absolute expiry is ten minutes after insertion with no sliding, so both lists
        // refresh at most once per ten minutes however often the page is hit.
        if (this.Cache["MM_Rank"] == null)
        this.Cache.Insert("MM_Rank", RankSystem.GetmmRank(num), null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
        // The table is read back from the cache rather than taken from the query result. If the
        // item is evicted in between, dt is null and the null check below leaves the list empty.
        DataTable dt = (DataTable)this.Cache["MM_Rank"];
        if (dt != null && dt.Rows.Count > 0)
        {
            
            for (int i = 0; i < dt.Rows.Count; i++)
            {
               
                DataRow dr = dt.Rows[i];
                // The first row uses class mar_list; rows 1 and 2 use mar_list2.
                if (i == 0)
                {
                    sb.Append("<div class=\"top_big mar_list\"><div class=\"list_head\">");
                    // The head picture address goes through ConvertUrl at size 0. Only Nickname is
                    // HTML-encoded; fid and FireNum are inserted as they stand.
                    sb.Append("<a href=\"GirlShow_fid_" + dr["fid"].ToString() + ".html\"><img src=\"" + ConvertUrl(dr["UserHeadPic"].ToString(), 0) + "\" onload=\"Zoom(this, 40)\" /></a>");
                    sb.Append("<a href=\"GirlShow_fid_" + dr["fid"].ToString() + ".html\" class=\"name_c\"><p>" + HttpUtility.HtmlEncode(dr["Nickname"].ToString()) + "</p></a><br />");
                    sb.Append("<span>" + dr["FireNum"].ToString() + "</span>");
                    sb.Append("</div></div>");
                }
                else if (i <= 2)
                {
                    sb.Append("<div class=\"top_big mar_list2\"><div class=\"list_head\">");
                    sb.Append("<a href=\"GirlShow_fid_" + dr["fid"].ToString() + ".html\"><img src=\"" + ConvertUrl(dr["UserHeadPic"].ToString(), 0) + "\" onload=\"Zoom(this, 40)\" /></a>");
                    sb.Append("<a href=\"GirlShow_fid_" + dr["fid"].ToString() + ".html\" class=\"name_c\"><p>" + HttpUtility.HtmlEncode(dr["Nickname"].ToString()) + "</p></a><br />");
                    sb.Append("<span>" + dr["FireNum"].ToString() + "</span>");
                    sb.Append("</div></div>");
                }
                else if (i == 3)
                {
                    // Row 3 switches to the text-only top_big2 layout with class mar_world; later
                    // rows use mar_world2.
                    sb.Append("<div class=\"top_big2 mar_world\">");
                    sb.Append("<a href=\"GirlShow_fid_" + dr["fid"].ToString() + ".html\">" + HttpUtility.HtmlEncode(dr["Nickname"].ToString()) + "</a>");
                    sb.Append("<span>" + dr["FireNum"].ToString() + "</span>");
                    sb.Append("</div>");
                }
                else
                {
                    sb.Append("<div class=\"top_big2 mar_world2\">");
                    sb.Append("<a href=\"GirlShow_fid_" + dr["fid"].ToString() + ".html\">" + HttpUtility.HtmlEncode(dr["Nickname"].ToString()) + "</a>");
                    sb.Append("<span>" + dr["FireNum"].ToString() + "</span>");
                    sb.Append("</div>");
                }
            }
        }

        // This stays an empty string when the table is null or has no rows.
        mmRank = sb.ToString();

        // A fresh builder keeps the first list's markup out of offRank.
        sb = new StringBuilder();

        if (this.Cache["OFF_Rank"] == null)
        this.Cache.Insert("OFF_Rank", RankSystem.offerRank(num), null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);

        dt = (DataTable)this.Cache["OFF_Rank"];

        if (dt != null && dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                if (i == 0)
                {
                    sb.Append("<div class=\"top_big mar_list\"><div class=\"list_head\">");
                    // The entry always shows the fixed default head image, and onerror points to
                    // the same file.
                    sb.Append("<a href=\"my_space.aspx?uid_branora=" + dr["offerid"].ToString() + "\"><img src=\"common/images/errorhead.jpg \" onerror=\"this.src='common/images/errorhead.jpg'\" onload=\"Zoom(this, 40)\" /></a>");
                    sb.Append("<a href=\"my_space.aspx?uid_branora=" + dr["offerid"].ToString() + "\" class=\"name_c\"><p>" + HttpUtility.HtmlEncode(dr["Myname"].ToString()) + "</p></a><br />");
                    sb.Append("<span>" + dr["FireNum"].ToString() + "</span>");
                    sb.Append("</div></div>");
                }
                else if (i <= 2)
                {
                    sb.Append("<div class=\"top_big mar_list2\"><div class=\"list_head\">");
                    sb.Append("<a href=\"my_space.aspx?uid_branora=" + dr["offerid"].ToString() + "\"><img src=\"common/images/errorhead.jpg\" onerror=\"this.src='common/images/errorhead.jpg'\" onload=\"Zoom(this, 40)\" /></a>");
                    sb.Append("<a href=\"my_space.aspx?uid_branora=" + dr["offerid"].ToString() + "\" class=\"name_c\"><p>" + HttpUtility.HtmlEncode(dr["Myname"].ToString()) + "</p></a><br />");
                    sb.Append("<span>" + dr["FireNum"].ToString() + "</span>");
                    sb.Append("</div></div>");
                }
                else if (i == 3)
                {
                    sb.Append("<div class=\"top_big2 mar_world\">");
                    sb.Append("<a href=\"my_space.aspx?uid_branora=" + dr["offerid"].ToString() + "\">" + HttpUtility.HtmlEncode(dr["myName"].ToString()) + "</a>");
                    sb.Append("<span>" + dr["FireNum"].ToString() + "</span>");
                    sb.Append("</div>");
                }
                else
                {
                    sb.Append("<div class=\"top_big2 mar_world2\">");
                    sb.Append("<a href=\"my_space.aspx?uid_branora=" + dr["offerid"].ToString() + "\">" + HttpUtility.HtmlEncode(dr["myName"].ToString()) + "</a>");
                    sb.Append("<span>" + dr["FireNum"].ToString() + "</span>");
                    sb.Append("</div>");
                }
            }
        }

        offRank = sb.ToString();
    }

    /// <summary>
    /// Returns error.jpg for an empty address. Otherwise it drops the last five characters and
    /// appends the size and ".jpg": "img/u12_2.jpg" with size 0 becomes "img/u12_" + "0" + ".jpg" =
    /// "img/u12_0.jpg". A non-empty address shorter than five characters makes Substring throw.
    /// </summary>
    protected string ConvertUrl(string imgurl, int size)
    {
        if(imgurl== string.Empty)
        {
            return "common/images/error.jpg";
        }
        return imgurl.Substring(0, imgurl.Length - 5) + size + ".jpg";
    }
}
