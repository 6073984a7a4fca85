/*
 * Serves one album page's AJAX calls. The album id arrives encrypted in the aid parameter and is
 * decrypted once in Page_Load, and every answer is hand-built JSON written straight to the
 * response. A posted field m chooses among view counting, previous/next neighbours, album
 * statistics and the tag list. Any other POST returns the album's photo list, which is cached per
 * album for 30 minutes. Text from the data layer passes through JsonEncode, and names pass through
 * HtmlEncode first, so they can sit inside a JSON string and later inside HTML.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Common;

public partial class AlbumShow : System.Web.UI.Page
{
    #region Cache常用
    /// <summary>
    /// Format for per-album cache keys; album 42 maps to Album_Pic_42.
    /// </summary>
    private const string ALBUMPIC_KEY = "Album_Pic_{0}";
    private static object lockHelper = new object();
    /// <summary>
    /// The process-wide ASP.NET cache, so cached photo lists are shared by all requests and users.
    /// </summary>
    private static readonly System.Web.Caching.Cache albumCache = HttpRuntime.Cache;
    #endregion

    #region 页面变量
    protected string relateAlbum = "暂无";
    protected int aid;
    protected string said;
    protected string sUserName = "";
    protected string AblumName = "";
    protected string meta = "";
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            #region 解密手续
            // A missing aid, or one that fails to decrypt or parse as an integer, ends the request
            // with a plain error text, so no handler below runs without a valid id.
            try
            {
                said = Request["aid"];
                aid = int.Parse(Common.encrypttools.Decrypt(said, Common.encrypttools.myKey));
            }
            catch
            {
                Response.Write("error parameter");
                Response.End();
            }

            #endregion

            #region 处理请求
            // Each recognised m value writes its answer and ends the response; unknown values fall
            // through to the POST check.
            string func = Request.Form["m"];
            if (func != null)
            {
                if (func == "addView")
                {//增加浏览
                    Facade.UserAlbum.AddAlbumViewTimes(aid);
                    Response.End();
                }
                else if (func == "pn")
                {//取得前一个或者弓一个相册
                    Response.Write(GetPrevAndNextAlbum(aid));
                    Response.End();
                }
                else if (func == "info")
                {//取得相册的统计数据
                    Response.Write(GetAlbumActionCount(aid));
                    Response.End();
                }
                else if (func == "tag")
                {
                    Response.Write(GetAlbumTagGetList(aid));
                    Response.End();
                }
            }

            // Any other POST, with or without m, gets the photo JSON.
            if (Request.HttpMethod == "POST")
            {
                Response.Write(BindPhotos(aid));
                Response.End();
            }
            #endregion
        }
    }

    #region 取得配搭相册的JSON数据
    /// <summary>
    /// All tags share one string, each written as name(count) plus two spaces; e.g. rows
    /// (a,3),(b,1) give "a(3)  b(1)  ", and no rows give an empty string.
    /// </summary>
    public string GetAlbumTagGetList(int aid)
    {
        int useridx = 0;
        DataTable tab = Facade.UserAlbum.AlbumGetTagsByID(aid, out useridx);
        StringBuilder sb = new StringBuilder();
        sb.Append("{\"tags\":\"");
        for (int i = 0; i < tab.Rows.Count; i++)
        {
            sb.Append(JsonEncode(tab.Rows[i]["tagname"]));
            sb.Append("(");
            sb.Append(tab.Rows[i]["useNum"]);
            sb.Append(")  ");
        }
        sb.Append("\"}");
        return sb.ToString();
    }

    /// <summary>
    /// 取得相册的统计数据
    /// </summary>
    private string GetAlbumActionCount(int albumId)
    {
        // At least 11 entries are read. Entries 0 and 3 to 7 are written as bare JSON numbers, so
        // they must hold numeric text.
        string[] values = Facade.UserAlbum.GetAlbumActionCount(albumId);
        StringBuilder result = new StringBuilder(1024);
        result.Append("{\"uidx\":");
        result.Append(values[0]);
        result.Append(",\"uname\":\"");
        result.Append(JsonEncode(HttpUtility.HtmlEncode(values[1])));
        result.Append("\",\"aname\":\"");
        result.Append(JsonEncode(HttpUtility.HtmlEncode(values[2])));
        result.Append("\",\"ding\":");
        result.Append(values[3]);
        result.Append(",\"fav\":");
        result.Append(values[4]);
        result.Append(",\"view\":");
        result.Append(values[5]);
        result.Append(",\"gift\":");
        result.Append(values[6]);
        result.Append(",\"tag\":");
        result.Append(values[7]);
        result.Append(",\"sitename\":\"");
        // The first two results become sitename and surl without escaping.
        string[] rtn = Common.CommonUtil.GetOriginalUrl(values[8], values[9], values[10]);
        result.Append(rtn[0]);
        result.Append("\",\"surl\":\"");
        result.Append(rtn[1]);
        result.Append("\"}");
        return result.ToString();
    }

    /// <summary>
    /// 取得前一个或者弓一个相册
    /// </summary>
    /// <returns></returns>
    private string GetPrevAndNextAlbum(int albumId)
    {
        StringBuilder result = new StringBuilder(1024);
        // Each neighbour carries its plain id, an encrypted id in the same form as the aid
        // parameter, its cover and its encoded name.
        result.Append("{\"prev\":");
        AlbumInfo prev = Facade.UserAlbum.GetPrevAlbum(albumId);
        if (prev != null)
        {
            result.Append("{\"aid\":");
            result.Append(prev.AlbumId);
            result.Append(",\"id\":\"");
            result.Append(Common.encrypttools.Encrypt(prev.AlbumId.ToString(), Common.encrypttools.myKey));
            result.Append("\",\"cover\":\"");
            result.Append(prev.Cover);
            result.Append("\",\"name\":\"");
            result.Append(JsonEncode(HttpUtility.HtmlEncode(prev.AlbumName)));
            result.Append("\"}");
        }
        else
        {
            // A missing neighbour is sent as id "0" so the client can tell it apart from a real
            // encrypted id.
            result.Append("{\"id\":\"0\"}");
        }
        result.Append(",\"next\":");
        AlbumInfo next = Facade.UserAlbum.GetNextAlbum(albumId);
        if (next != null)
        {
            result.Append("{\"aid\":");
            result.Append(next.AlbumId);
            result.Append(",\"id\":\"");
            result.Append(Common.encrypttools.Encrypt(next.AlbumId.ToString(), Common.encrypttools.myKey));
            result.Append("\",\"cover\":\"");
            result.Append(next.Cover);
            result.Append("\",\"name\":\"");
            result.Append(JsonEncode(HttpUtility.HtmlEncode(next.AlbumName)));
            result.Append("\"}");
        }
        else
        {
            result.Append("{\"id\":\"0\"}");
        }

        result.Append(",\"aid\":");
        result.Append(albumId);
        result.Append("}");
        return result.ToString();
    }
    #endregion

    private static string JsonEncode(object value)
    {
        string s = Convert.ToString(value);
        if (string.IsNullOrEmpty(s))
        {
            return "";
        }
        StringBuilder sb = new StringBuilder(s.Length);
        foreach (char c in s)
        {
            // U+2028 and U+2029 are included because JavaScript treats them as line breaks inside
            // string literals.
            if (c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\'' || c < ' ' || c == '\u2028' || c == '\u2029')
            {
                sb.AppendFormat("\\u{0:x4}", (int)c);
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    #region 绑定相册里的照片
    private string BindPhotos(int albumId)
    {
        string key = string.Format(ALBUMPIC_KEY, albumId);
        string result = albumCache[key] as string;
        // Even an album without photos yields {"pics":[]}, so an empty value here only means a
        // cache miss.
        if (string.IsNullOrEmpty(result))
        {
            DataTable dt = Facade.UserAlbum.PhotoShow(albumId);
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            sb.Append("\"pics\":[");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // purl and spurl are inserted unescaped; commas go between entries only.
                sb.AppendFormat("[\"{0}\",\"{1}\"]", dt.Rows[i]["purl"].ToString(), dt.Rows[i]["spurl"].ToString());
                if (i < dt.Rows.Count - 1)
                {
                    sb.Append(",");
                }
            }
            sb.Append("]}");
            result = sb.ToString();
            // Another request may have cached the key meanwhile. The entry expires 30 minutes
            // after insertion, however often it is read.
            if (albumCache[key] == null)
            {
                albumCache.Add(key, result, null, DateTime.Now.AddMinutes(30), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);
            }

        }
        return result;
    }
    #endregion
}
