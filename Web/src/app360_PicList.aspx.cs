/*
 * Shows one picture at a time from an album, along with the album owner's profile and cover-image
 * links to the neighbouring albums. The album comes from the aid query value, and Session["i"]
 * holds the picture position. The first load resets the position to 0, the previous and next
 * buttons move it down or up, and bind fetches the picture at that position. When no picture is
 * found, the visitor is sent to the next album. Each picture is downloaded over HTTP so its img
 * tag can be sized before it is written into strpic.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;

using Facade;

public partial class app360_PicList : System.Web.UI.Page
{
    protected string said;
    /// <summary>
    /// These HTML fragments and URLs are filled by the methods below and read by the page markup;
    /// they stay empty when lookups return no rows.
    /// </summary>
    protected string MMinfo = "";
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
            #region 绑定图片
            // Convert.ToInt32 turns a missing aid into 0.
            aid = Convert.ToInt32(Request.QueryString["aid"]);
            bind(aid, 2, 0);
            #endregion

           
            #region 获取个人信息

            GetUserInfo(aid);

            #endregion

            #region nexturl
            // The first row from GetQQ360DownAlbum builds the next link and cover, and the first
            // row from GetQQ360UpAlbum builds the previous ones; any further rows are ignored.
            DataTable dtnext = UserAlbum.GetQQ360DownAlbum(aid);
            if (dtnext.Rows.Count > 0)
            {
                nextAlbumCover = dtnext.Rows[0]["acover"].ToString();

                nexturl = "PicList.aspx?aid=" + dtnext.Rows[0]["aid"].ToString();
            }
            #endregion

            #region preurl 
            DataTable dtpre = UserAlbum.GetQQ360UpAlbum(aid);
            if (dtpre.Rows.Count > 0)
            {
                preAlbumCover = dtpre.Rows[0]["acover"].ToString();
                preurl = "PicList.aspx?aid=" + dtpre.Rows[0]["aid"].ToString();
            }
            #endregion

        }
        // Page_Load runs before the click handlers, so on a postback the stored position survives
        // for the handlers to adjust; it is reset only on first load or when the session has lost
        // it.
        if (!IsPostBack || Session["i"] == null)
        {
            Session["i"] = 0;
        }
    }

    #region 绑定点击next显示下一组图片

    /// <summary>
    /// A type of 1 reads through GetQQ360UpPic and any other value through GetQQ360DownPic, at
    /// position idx. Only the first row's purl is used, and the resulting img tag lands in strpic.
    /// </summary>
    protected string bind(int aid, int type, int idx)
    {
        DataTable dt = GetPicList( aid, type, idx);

        if (dt.Rows.Count > 0)
        {
            StringBuilder sb = new StringBuilder();
            string pic = dt.Rows[0]["purl"].ToString();
            // Rewrites "image" followed by a digit to "image9" and drops a "1" in front of ".jpg";
            // for example, .../image3/p21.jpg becomes .../image9/p2.jpg.
            string pic1 = System.Text.RegularExpressions.Regex.Replace(pic, @"image\d", "image9").Replace("1.jpg",".jpg");
           
            strpic = returnImgURL(pic1);
            return strpic;
           
        }
        else
        {
            // With no picture at this position, the visitor is moved to the following album. When
            // no album follows, the last-album alert is stored in msg and returned instead.
            DataTable dtnext = UserAlbum.GetQQ360DownAlbum(aid);
            if (dtnext.Rows.Count > 0)
            {
                // Reset before the redirect so the next album starts at position 0.
                Session["i"] = 0;
                Response.Redirect("PicList.aspx?aid=" + dtnext.Rows[0]["aid"].ToString());
                return "";
            }
            else
            {
                return msg = "<script>alert('已经是最后一个相册了!')</script>";
            }
         
        }
    }
    #endregion

    #region 获取用户信息


    /// <summary>
    /// 获取用户信息
    /// </summary>
    /// <returns>返回用户信息</returns>
    protected string GetUserInfo(int aid)
    {
        StringBuilder sb = new StringBuilder();
        DataTable dtInfo = UserAlbum.GetMMInfo(aid);
        if (dtInfo != null && dtInfo.Rows.Count > 0)
        {
            // The nickname, job and tag are HTML-encoded; province and the counters on the next
            // line are written as they come from the row.
            sb.Append("<ul class=\"footboxmsg\"><li><span>姓名：&nbsp;</span>" + HttpUtility.HtmlEncode(dtInfo.Rows[0]["nickname"].ToString()) + 
                " &nbsp<span>年龄：&nbsp;</span>" + GetAge(Convert.ToDateTime(dtInfo.Rows[0]["birthday"])) + "&nbsp;<span>职业：&nbsp;</span>" + HttpUtility.HtmlEncode(dtInfo.Rows[0]["job"].ToString()) + 
                "  <span>&nbsp;" + 
                "居住地：&nbsp;</span>" + dtInfo.Rows[0]["province"] +
                     "</li><li><span>标签：&nbsp;</span>" + HttpUtility.HtmlEncode(dtInfo.Rows[0]["tag"].ToString()) + "</li>");
            sb.Append("<li><span>浏览：&nbsp;</span>" + dtInfo.Rows[0]["viewNum"].ToString() +
            "&nbsp; <span>送礼：&nbsp;</span>" + dtInfo.Rows[0]["view_ocur"].ToString() +
            "&nbsp; <span>顶：&nbsp;</span>" + dtInfo.Rows[0]["dingcount"].ToString() + " &nbsp;<span>收藏：&nbsp;</span>" + dtInfo.Rows[0]["favcount"].ToString() + "</li></ul>");
        }

        MMinfo = sb.ToString();
        return MMinfo;
    }
    #endregion
    #region 计算年龄
    /// <summary>
    /// 计算年龄(后6/8/90/保密)
    /// </summary>
    /// <param name="birthday"></param>
    /// <returns></returns>
    protected string GetAge(DateTime birthday)
    {
        // DateTime.MinValue is treated as having no birthday and yields "无".
        if (birthday == DateTime.MinValue)
        {
            return "无";
        }
        // Only the birth year is used, sorted into generation labels. For example, 1987 is not
        // below 1985 but is below 1990, so it gives "85后"; any year from 2000 on gives "保密".
        int age = birthday.Year;
        if (age < 1980)
        {
            return "70后";
        }
        else if (age < 1985)
        {
            return "80后";
        }
        else if (age < 1990)
        {
            return "85后";
        }
        else if (age < 2000)
        {
            return "90后";
        }
        else
        {
            return "保密";
        }
    }
    #endregion

    #region 获取图片
    protected DataTable GetPicList(int aid, int type, int idx)
    {
        DataTable dt = new DataTable();

        if (type == 1)
        {
            dt = UserAlbum.GetQQ360UpPic(aid, idx);


        }
        else
        {
            dt = UserAlbum.GetQQ360DownPic(aid, idx);
        }

        return dt;
    }

    #endregion

    #region 上一组
    protected void btnpre_Click(object sender, EventArgs e)
    {

        aid = Convert.ToInt32(Request.QueryString["aid"]);
      
        // Moves back one position and clamps at 0, so repeated previous clicks stay on the first
        // picture.
        Session["i"] = Convert.ToInt32(Session["i"]) -1;
        if (Convert.ToInt32(Session["i"]) < 0)
        {
            Session["i"] = 0;
        }
        // The profile and both album links are rebuilt here because these fields are members of a
        // new page object on every request and start empty.
        GetUserInfo(aid);
        bind(aid, 1, Convert.ToInt32(Session["i"]));

        #region preurl 
        DataTable dtpre = UserAlbum.GetQQ360UpAlbum(aid);
        if (dtpre.Rows.Count > 0)
        {
            preAlbumCover = dtpre.Rows[0]["acover"].ToString();
            preurl = "PicList.aspx?aid=" + dtpre.Rows[0]["aid"].ToString();
        }
        #endregion

        #region nexturl
        DataTable dtnext = UserAlbum.GetQQ360DownAlbum(aid);
        if (dtnext.Rows.Count > 0)
        {
            nextAlbumCover = dtnext.Rows[0]["acover"].ToString();
            nexturl = "PicList.aspx?aid=" + dtnext.Rows[0]["aid"].ToString();
        }
        #endregion
        
    }
    #endregion

    #region 下一组
    protected void btnnext_Click(object sender, EventArgs e)
    {

        aid = Convert.ToInt32(Request.QueryString["aid"]);
       
        // Moves forward with no upper bound; once the position runs past the album's pictures,
        // bind redirects to the next album.
        Session["i"] = Convert.ToInt32(Session["i"]) + 1;
       
        GetUserInfo(aid);
        bind(aid,2, Convert.ToInt32(Session["i"]));

       #region nexturl
        DataTable dtnext = UserAlbum.GetQQ360DownAlbum(aid);
        if (dtnext.Rows.Count > 0)
        {
            nextAlbumCover = dtnext.Rows[0]["acover"].ToString();
            nexturl = "PicList.aspx?aid=" + dtnext.Rows[0]["aid"].ToString();
        }
        #endregion

        #region preurl 
        DataTable dtpre = UserAlbum.GetQQ360UpAlbum(aid);
        if (dtpre.Rows.Count > 0)
        {
            preAlbumCover = dtpre.Rows[0]["acover"].ToString();
            preurl = "PicList.aspx?aid=" + dtpre.Rows[0]["aid"].ToString();
        }
        #endregion
    }
    #endregion



    /// <summary>
    /// Downloads the image at surl to read its size and returns an img tag for it. Any failure in
    /// the request or in decoding returns an empty string.
    /// </summary>
    public static string returnImgURL(string surl)
    {
        HttpWebRequest req = null;
        WebResponse resp = null;
        Stream stream = null;
        System.Drawing.Bitmap bmp = null;
        System.Drawing.Image image = null;
        string res = "";

        StringBuilder sb = new StringBuilder();
        try
        {
            req = (HttpWebRequest)WebRequest.Create(surl);
           
            

            // Sets browser-like User-Agent and Accept headers and a Referer of the site's home
            // page before the request is sent.
            req.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; zh-CN; rv:1.9.1.2) Gecko/20090729 Firefox/3.5.2";
            req.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            req.Referer = "http://www.pictureshow.example/";

            resp = req.GetResponse();
            stream = resp.GetResponseStream();
          
            
            image = System.Drawing.Image.FromStream(stream);
            stream.Close();

            int width = image.Width;
            int heigh = image.Height;

            int widthnew = 0;

            // Images taller than 600 pixels are given height 560 and a width scaled by integer
            // division; for example, 800×1200 gives 800*560/1200 = 373. Shorter images get an img
            // tag with no size attributes.
            if (heigh > 600)
            {
                widthnew = width * 560 / heigh;

                sb.Append("<img src=" + surl + " height=" + 560 + " width=" + widthnew + " />");
            }
            else
            {
                sb.Append("<img src=" + surl + " />");
            }
            res = sb.ToString();
           

            return res;
          
        }
        catch (Exception e)
        {
            return "";
        }
        finally
        {
            // Releases the image, stream and response whether or not the download succeeded.
            if (image != null) image.Dispose();
            if (stream != null) stream.Close();
            if (resp != null) resp.Close();
        }
       

    }

    
}
