/*
 * Shows one photo at a time from album aid, together with the owner's profile and links to the
 * neighbouring albums. Session["i"] is the picture index within the album: the first load resets
 * it to 0, and the previous and next buttons move it and call bind. bind fetches the picture row
 * through GetPicList, rewrites its URL and has returnImgURL download the image to size the img
 * tag. When the index runs past the album, bind redirects to the next album. The profile and album
 * links are rebuilt on every request because page fields do not survive a postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;

public partial class appqq_PicList : System.Web.UI.Page
{
    /// <summary>
    /// HTML for the owner profile, set by GetUserInfo.
    /// </summary>
    protected string MMinfo = "";
    /// <summary>
    /// img tag for the current picture; empty when the download or decoding fails.
    /// </summary>
    protected string strpic = "";
    protected int aid = 0;
    protected string msg = "";
    protected string nexturl = "";
    protected string preurl = "";
    protected string nextAlbumCover = "";
    protected string preAlbumCover = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing aid converts to 0; a non-numeric one throws.
            aid = Convert.ToInt32(Request.QueryString["aid"]);
            bind(aid, 2, 0);
            GetUserInfo(aid);
            //下一页
            DataTable dta = Facade.UserAlbum.GetQQ360DownAlbum(aid);
            if (dta.Rows.Count > 0)
            {
                nextAlbumCover = dta.Rows[0]["acover"].ToString();
                nexturl = "PicList.aspx?aid=" + dta.Rows[0]["aid"].ToString();
            }
            // 上一页
            DataTable dtb = Facade.UserAlbum.GetQQ360UpAlbum(aid);
            if (dtb.Rows.Count > 0)
            {
                preAlbumCover = dtb.Rows[0]["acover"].ToString();
                preurl = "PicList.aspx?aid=" + dtb.Rows[0]["aid"].ToString();
            }
        }
        // Runs on a first load or when the session has lost the index; other postbacks keep the
        // index the buttons moved.
        if (!IsPostBack || Session["i"] == null)
        {
            Session["i"] = 0;
        }
    }

    protected string bind(int aid, int type, int idx)
    {

        #region 方法
        DataTable dt = GetPicList(aid, type, idx);

        if (dt.Rows.Count > 0)
        {
            StringBuilder sb = new StringBuilder();
            string url = dt.Rows[0]["purl"].ToString();
           // Any "image" followed by one digit becomes "image9", then every "1.jpg" becomes
           // ".jpg", so ".../image3/p1.jpg" turns into ".../image9/p.jpg". The rewritten URL is
           // both downloaded and used as the img source.
           string s= System.Text.RegularExpressions.Regex.Replace(url, "image\\d", "image9");
            s = s.Replace("1.jpg", ".jpg");
            strpic = returnImgURL(s);
            return strpic;
        }
        else
        {
            // No picture at this index: go to the next album if there is one, restarting at index
            // 0.
            DataTable next = Facade.UserAlbum.GetQQ360DownAlbum(aid);
            if (next.Rows.Count > 0)
            {
                Session["i"] = 0;
                // Response.Redirect(string) ends the response by aborting the request thread, so
                // in normal ASP.NET processing the return after it is not reached.
                Response.Redirect("PicList.aspx?aid=" + next.Rows[0]["aid"].ToString());
                return "";
            }
            else
            {
                // Stores the last-album alert in msg and returns the same script.
                return msg = "<script>alert('已经是最后一个相册了!')</script>";
            }

        }
        #endregion
    }

    #region  获取用户基本信息
    /// <summary>
    /// Builds the profile block from the first row of GetMMInfo; with no row, MMinfo becomes an
    /// empty string. The birthday value must convert to DateTime before GetAge buckets it.
    /// </summary>
    protected string GetUserInfo(int aid)
    {
        StringBuilder temp = new StringBuilder();
        DataTable dt = Facade.UserAlbum.GetMMInfo(aid);
        if (dt != null && dt.Rows.Count > 0)
        {
            temp.Append("<ul class=\"footboxmsg\"><li><span>姓名：&nbsp;</span>");
            temp.Append(HttpUtility.HtmlEncode(dt.Rows[0]["nickname"].ToString()) + " &nbsp<span>年龄：&nbsp;</span>");
            temp.Append(GetAge(Convert.ToDateTime(dt.Rows[0]["birthday"])) + "&nbsp;<span>职业：&nbsp;</span>");
            temp.Append(HttpUtility.HtmlEncode(dt.Rows[0]["job"].ToString()) + "  <span>&nbsp;");
            temp.Append("居住地：&nbsp;</span>" + dt.Rows[0]["province"] + "</li><li><span>标签：&nbsp;</span>" + HttpUtility.HtmlEncode(dt.Rows[0]["tag"].ToString()) + "</li>");
            temp.Append("<li><span>浏览：&nbsp;</span>" + dt.Rows[0]["viewNum"].ToString() + "&nbsp; <span>送礼：&nbsp;</span>");
            temp.Append(dt.Rows[0]["view_ocur"].ToString() + "&nbsp; <span>顶：&nbsp;</span>" + dt.Rows[0]["dingcount"].ToString() + " &nbsp;<span>收藏：&nbsp;</span>");
            temp.Append(dt.Rows[0]["favcount"].ToString() + "</li></ul>");
        }

        MMinfo = temp.ToString();
        return MMinfo;
    }
    #endregion

    #region   处理MM年纪
    /// <summary>
    /// Buckets by birth year only, and DateTime.MinValue gives "无". For example, 1987 fails the
    /// 1980 and 1985 tests and yields "85后", while 1984 yields "80后" and 2003 yields "保密".
    /// </summary>
    protected string GetAge(DateTime birthday)
    {
        if (birthday != DateTime.MinValue)
        {
            int year = birthday.Year;
            if (year < 1980)
            {
                return "70后";
            }
            else if (year < 1985)
            {
                return "80后";
            }
            else if (year < 1990)
            {
                return "85后";
            }
            else if (year < 2000)
            {
                return "90后";
            }
            else
            {
                return "保密";
            }
        }
        else
            return "无";
    }
    #endregion

    #region  获取Pic

    protected DataTable GetPicList(int aid, int type, int idx)
    {
        DataTable dt = new DataTable();
        // type 1 asks GetQQ360UpPic, and any other value asks GetQQ360DownPic, both with the album
        // and index.
        if (type == 1)
        {
            dt = Facade.UserAlbum.GetQQ360UpPic(aid, idx);
        }
        else
        {
            dt = Facade.UserAlbum.GetQQ360DownPic(aid, idx);
        }
        return dt;
    }
    #endregion

    #region 上一页
    /// <summary>
    /// Steps the index back one and clamps it at 0, so pressing previous on the first picture
    /// reloads it. aid is read again from the query string because each postback gets a new page
    /// instance.
    /// </summary>
    protected void btnpre_Click(object sender, EventArgs e)
    {
        //当前相册用 aid
        aid = Convert.ToInt32(Request.QueryString["aid"]);
        //用户切换图片
        Session["i"] = Convert.ToInt32(Session["i"]) - 1;
       
        //请求用户
        if (Convert.ToInt32(Session["i"]) < 0)
        {
             Session["i"] =0;
        }
            // The profile and album links are rebuilt here because MMinfo and the link fields
            // start empty on each request.
            GetUserInfo(aid);
            bind(aid, 1, Convert.ToInt32(Session["i"]));
        
        // 上一页
        DataTable dtb = Facade.UserAlbum.GetQQ360UpAlbum(aid);
        if (dtb.Rows.Count > 0)
        {
            preAlbumCover = dtb.Rows[0]["acover"].ToString();
            preurl = "PicList.aspx?aid=" + dtb.Rows[0]["aid"].ToString();
        }

        //下一页
        DataTable dt = Facade.UserAlbum.GetQQ360DownAlbum(aid);
        if (dt.Rows.Count > 0)
        {
            nextAlbumCover = dt.Rows[0]["acover"].ToString();
            nexturl = "PicList.aspx?aid=" + dt.Rows[0]["aid"].ToString();
        }
    }
    #endregion

    #region  下一页
    /// <summary>
    /// There is no upper clamp. Once the index passes the last picture, bind finds no row and
    /// redirects to the next album, or shows the last-album alert.
    /// </summary>
    protected void btnnext_Click(object sender, EventArgs e)
    {
        //当前相册用 aid
        aid = Convert.ToInt32(Request.QueryString["aid"]);
        //用户切换图片
        Session["i"] = Convert.ToInt32(Session["i"]) + 1;

        GetUserInfo(aid);
        bind(aid, 2, Convert.ToInt32(Session["i"]));

        //下一页
        DataTable dta = Facade.UserAlbum.GetQQ360DownAlbum(aid);
        if (dta.Rows.Count > 0)
        {
            nextAlbumCover = dta.Rows[0]["acover"].ToString();
            nexturl = "PicList.aspx?aid=" + dta.Rows[0]["aid"].ToString();
        }

        // 上一页
        DataTable dtb = Facade.UserAlbum.GetQQ360UpAlbum(aid);
        if (dtb.Rows.Count > 0)
        {
            preAlbumCover = dtb.Rows[0]["acover"].ToString();
            preurl = "PicList.aspx?aid=" + dtb.Rows[0]["aid"].ToString();
        }
    }
    #endregion

     #region    得到远程URL
    /// <summary>
    /// 返回指定URL的Photo
    /// </summary>
    /// <param name="surl">完整URL</param>
    /// <returns>STRING HTML</returns>
    public static string returnImgURL(string surl)
    {

        // Downloads the image at surl with browser-style headers and decodes it with
        // System.Drawing to read its size, then returns an img tag pointing at surl. Any failure
        // in the request or decoding returns an empty string, and finally releases the image,
        // stream and response.
        HttpWebRequest myHttpWebRequest = null;
        WebResponse response = null;
        Stream stream = null;
        Bitmap bmp = null;
        System.Drawing.Image srcImage = null;
        string retString = "";

        StringBuilder str = new StringBuilder();
        try
        {
            myHttpWebRequest = (HttpWebRequest)WebRequest.Create(surl);
            myHttpWebRequest.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; zh-CN; rv:1.9.1.2) Gecko/20090729 Firefox/3.5.2";
            myHttpWebRequest.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            myHttpWebRequest.Referer = "http://www.gallery.example/";

            response = myHttpWebRequest.GetResponse();
            stream = response.GetResponseStream();
            srcImage = System.Drawing.Image.FromStream(stream);
            stream.Close();
            int width = srcImage.Width;
            int height = srcImage.Height;
            int widthnew = 0;
            // Images taller than 600 pixels are shown at height 560, with width scaled by integer
            // division: 800×1200 gives 800*560/1200 = 373. Shorter images keep their natural size.
            if (height > 600)
            {
                widthnew = width * 560 / height; str.Append("<img src=" + surl + " height=" + 560 + " width=" + widthnew + " />");
            }
            else
            {
                str.Append("<img src=" + surl + " />");
            }
            retString = str.ToString();
            return retString;
        }
        catch (Exception e)
        {
            return "";
        }
        finally
        {
            if (srcImage != null) srcImage.Dispose();
            // Stream.Close may be called more than once, so closing again after the try block is
            // harmless.
            if (stream != null) stream.Close();
            if (response != null) response.Close();
        }
    }
    #endregion
}
