/*
 * Answers AJAX form posts for one album: the field m picks the operation and the field aid carries
 * the album id in its encrypted form. Page_Load decodes the id once and then takes one of four
 * paths. It can count a view, return the previous and next albums as JSON, return the album's
 * counters and owner details as JSON, or return the album's tags as HTML links. Each path writes
 * its reply and ends the response. Any exception thrown inside the handler is caught and ignored,
 * so a failed request gets an empty or partial reply.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.UI;
using Facade;
using Common;

public partial class AjaxAlbum : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!Page.IsPostBack)
            {
                string m = Request.Form["m"];
                if (m != null)
                {
                    string encryptID = Request.Form["aid"];
                    // The id is decoded before m is compared, so all four operations work on the
                    // same album id.
                    int albumID = Facade.UserAlbum.ParseEncryptAId(encryptID);
                    if (m == "addView")
                    {
                        Facade.UserAlbum.AddAlbumViewTimes(albumID);
                        // Response.End stops the page here, so no page markup follows the reply;
                        // the addView path writes no body at all.
                        Response.End();
                    }else if (m == "pn")
                    {
                        Response.Write(GetPrevAndNextAlbum(albumID));
                        Response.End();
                    }else if (m == "info")
                    {
                        Response.Write(GetAlbumActionCount(albumID));
                        Response.End();
                    }                        
                    else if (m == "tag")
                    {
                        Response.Write(GetAlbumTagGetList(albumID));
                        Response.End();
                    }
                }
            }
        }
        catch (Exception)
        {
            
        }
        
    }

    /// <summary>
    /// Writes one link per tag row, pointing to the search page with the tag name as the query,
    /// then the use count in brackets, then two non-breaking spaces. For example, a row (cat, 3)
    /// gives "&lt;a ...query=cat'&gt;cat&lt;/a&gt;(3)&amp;nbsp;&amp;nbsp;". An empty table gives an
    /// empty string.
    /// </summary>
    public string GetAlbumTagGetList(int aid)
    {
        int AlbumNumber=0;
        DataTable dt = Facade.UserAlbum.AlbumGetTagsByID(aid,out AlbumNumber);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            sb.Append("<a target='_blank' href='/SearchResult.aspx?query=");
            sb.Append(dt.Rows[i]["tagname"]);
            sb.Append("'>");
            sb.Append(dt.Rows[i]["tagname"]);
            sb.Append("</a>(");
            sb.Append(dt.Rows[i]["useNum"]);
            sb.Append(")&nbsp;&nbsp;");
        }
        return sb.ToString();
    }

    /// <summary>
    /// Builds the JSON by hand from fixed positions in the returned array, so the array must hold
    /// at least 18 entries. Positions 0 and 3 to 7 and 17 go in unquoted, so they must contain
    /// numeric text for the output to be valid JSON. The name fields are HTML-encoded, and age,
    /// job, province and city are also JavaScript-string-encoded.
    /// </summary>
    private string GetAlbumActionCount(int albumId)
    {
        string[] info = Facade.UserAlbum.GetAlbumActionCount(albumId);
        StringBuilder sb = new StringBuilder(1024);            
        sb.Append("{\"uidx\":");
        sb.Append(info[0]);
        sb.Append(",\"uname\":\"");
        sb.Append(HttpUtility.HtmlEncode(info[1]));
        sb.Append("\",\"aname\":\"");
        sb.Append(HttpUtility.HtmlEncode(info[2]));
        sb.Append("\",\"ding\":");
        sb.Append(info[3]);
        sb.Append(",\"fav\":");
        sb.Append(info[4]);
        sb.Append(",\"view\":");
        sb.Append(info[5]);
        sb.Append(",\"gift\":");
        sb.Append(info[6]);
        sb.Append(",\"tag\":");
        sb.Append(info[7]);
        sb.Append(",\"sitename\":\"");
        sb.Append(info[8]);

        // surl is derived from the site name in position 8 together with position 9.
        string sUrl = CommonUtil.GetOriginalUserUrl(info[8], info[9]);
        sb.Append("\",\"surl\":\"");
        sb.Append(sUrl);
        sb.Append("\",\"realname\":\"");
        sb.Append(HttpUtility.HtmlEncode(info[12]));
        sb.Append("\",\"age\":\"");
        sb.Append(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(info[13])));
        sb.Append("\",\"job\":\"");
        sb.Append(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(info[14])));
        sb.Append("\",\"province\":\"");
        sb.Append(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(info[15])));
        sb.Append("\",\"city\":\"");
        sb.Append(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(info[16])));
        sb.Append("\",\"albumcount\":");
        sb.Append(info[17]);
        sb.Append("}");
        return sb.ToString();            
    }

    /// <summary>
    /// Returns {"prev":…,"next":…,"aid":id}. A neighbour that exists appears as {aid, id, name},
    /// where id is the encrypted album id. A missing neighbour appears only as {"id":"0"}. For
    /// example, album 42 with no previous album and a next album 57 gives
    /// {"prev":{"id":"0"},"next":{"aid":57,...},"aid":42}.
    /// </summary>
    private string GetPrevAndNextAlbum(int albumId)
    {
        StringBuilder sb = new StringBuilder(1024);
        sb.Append("{\"prev\":");

        AlbumInfo ai = Facade.UserAlbum.GetPrevAlbum(albumId);
        if (ai != null)
        {
            sb.Append("{\"aid\":");
            sb.Append(ai.AlbumId);
            sb.Append(",\"id\":\"");
            sb.Append(encrypttools.Encrypt(ai.AlbumId.ToString(), encrypttools.myKey));
            sb.Append("\",\"name\":\"");
            // The name is HTML-encoded first and then JavaScript-string-encoded, so quotes and
            // backslashes in a name cannot end the JSON string early.
            sb.Append(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(ai.AlbumName)));
            sb.Append("\"}");
        }
        else
        {
            sb.Append("{\"id\":\"0\"}");
        }

        sb.Append(",\"next\":");

        ai = Facade.UserAlbum.GetNextAlbum(albumId);
        if (ai != null)
        {
            sb.Append("{\"aid\":");
            sb.Append(ai.AlbumId);
            sb.Append(",\"id\":\"");
            sb.Append(encrypttools.Encrypt(ai.AlbumId.ToString(), encrypttools.myKey));
            sb.Append("\",\"name\":\"");
            sb.Append(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(ai.AlbumName)));
            sb.Append("\"}");
        }
        else
        {
            sb.Append("{\"id\":\"0\"}");
        }

        sb.Append(",\"aid\":");
        sb.Append(albumId);
        sb.Append("}");

        return sb.ToString();
    }
}
