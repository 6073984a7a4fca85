/*
 * Shows one user's space: the owner's own view when no uid is given or it matches the signed-in
 * id, otherwise another user's. Page_Load picks the target uid, sets CanAdmin when it equals the
 * current member id, then lets the type query value choose one of four binders: albums,
 * favourites, gifts or the photos of one album. Each binder reads pageIndex, fetches a page plus a
 * total count, binds a repeater or builds markup, and fills divPageNum with pager markup or an
 * empty message. After that a profile list is built into mmInfoShow. The protected helpers turn
 * bound row values into display text and links, and several of them read the uid and CanAdmin
 * fields set in Page_Load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using Common;
using Facade;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

public partial class my_space : Page
{
    protected Module_Top2 Top2_1;
    protected System.Web.UI.WebControls.Repeater rptAlbumPic;
    protected System.Web.UI.WebControls.Repeater rptMyAlbum;
    protected System.Web.UI.WebControls.Repeater rptList;
    protected string divPageNum;
    protected string offer;
    protected string uhPicture;
    protected string nickName;
    protected string fireNum;
    protected int uid;
    protected string mmInfoShow = "";
    protected string UrlDisplay = "block";
    protected string c1;
    protected string c2;
    protected string c3;
    protected string innerDIV;
    protected UserInfo user;
    protected int member_id;
    /// <summary>
    /// Set only when the viewed uid equals the current member id.
    /// </summary>
    protected bool CanAdmin;//是否可以管理
    /// <summary>
    /// "1" favourites, "2" gifts, "3" albums, "4" photos of one album.
    /// </summary>
    protected string type;//个人空间的哪种状态：相册，收藏，礼物，相册照片管理
    protected int albumId;//相册id（在相册照片管理时使用）
    protected string EmptyInfo;

    protected void Page_Load(object sender, EventArgs e)
    {
        member_id = MediaUtil.ReturnUserIDX();
        if (!IsPostBack)
        {
            if (Request.QueryString["uid"] != null)
            {
                // A non-numeric uid makes int.Parse throw.
                uid = int.Parse(Request.QueryString["uid"]);
            }
            else
            {
                uid = member_id;
            }

            //浏览器是否已登陆用户
            if (uid == member_id)
            {
                CanAdmin = true;//可以管理自己的主页
            }

            // A uid of 0 or less, including an anonymous visitor with no uid, goes to
            // Default.aspx.
            if (uid > 0)
            {
                user = UserAlbum.GetUserByIdInDB(uid);
                if (user == null)
                {
                    // Redirect with one argument ends the response, so a missing user never
                    // reaches the profile code below.
                    Response.Redirect("/404.html");
                }

                type = Request.QueryString["type"];
                // A missing or empty type defaults to the album view.
                type = string.IsNullOrEmpty(type) ? "3" : type;
                if (type == "3")//相册
                {
                    c1 = c2 = ""; c3 = "on";
                    // Each branch shows at most one repeater and marks one tab "on"; a type other
                    // than 1 to 4 runs no binder.
                    rptMyAlbum.Visible = true; rptList.Visible = false; rptAlbumPic.Visible = false;
                    BindByAlbum(uid);
                }
                else if (type == "1")//收藏
                {
                    c3 = c2 = ""; c1 = "on";
                    rptList.Visible = true; rptMyAlbum.Visible = false; rptAlbumPic.Visible = false;
                    bind(uid);
                }
                else if (type == "2")//礼物
                {
                    c1 = c3 = ""; c2 = "on";
                    rptMyAlbum.Visible = false; rptList.Visible = false; rptAlbumPic.Visible = false;
                    bind2(uid);
                }
                else if (type == "4")//相册照片管理
                {
                    // Photo management highlights the same tab as the album view.
                    c1 = c2 = ""; c3 = "on";
                    rptMyAlbum.Visible = false; rptList.Visible = false; rptAlbumPic.Visible = true;
                    BindAlbumPic(uid);
                }

                StringBuilder sb = new StringBuilder();
                if (user.Type != 1)
                    UrlDisplay = "none";
                //偏号信息
                sb.Append("<li>昵&nbsp;&nbsp;&nbsp;&nbsp;称：<span id='nickname'>" + HttpUtility.HtmlEncode(user.NickName) + "</span></li>");
                // The hidden year label carries the birth year next to the formatted date.
                sb.Append("<li>年&nbsp;&nbsp;&nbsp;&nbsp;龄：<span id='birthday'>" + Convert.ToDateTime(user.Birthday).ToString("yyyy-MM-dd") + "</span><label id='year' style='display:none;'>" + user.Birthday.Year + "</label></li>");
                sb.Append("<li>居住地：<span id='city'>" + HttpUtility.HtmlEncode(user.City) + "</span></li>");
                sb.Append("<li>身&nbsp;&nbsp;&nbsp;&nbsp;高：<span id='bodyheight'>" + user.BodyHeight + "CM</span></li>");
                sb.Append("<li>体&nbsp;&nbsp;&nbsp;&nbsp;重：<span id='bodyweight'>" + user.BodyWeight + "KG</span></li>");
                sb.Append("<li>胸&nbsp;&nbsp;&nbsp;&nbsp;围：<span id='chestline'>" + user.ChestLine + "CM</span></li>");
                sb.Append("<li>腰&nbsp;&nbsp;&nbsp;&nbsp;围：<span id='waistline'>" + user.WaistLine + "CM</span></li>");
                sb.Append("<li>臀&nbsp;&nbsp;&nbsp;&nbsp;围：<span id='hipline'>" + user.HipLine + "CM</span></li>");
                sb.Append("<li>职&nbsp;&nbsp;&nbsp;&nbsp;业：<span id='job'>" + HttpUtility.HtmlEncode(user.Job) + "</span></li>");
                mmInfoShow = sb.ToString();
            }
            else
            {
                Response.Redirect("Default.aspx");
            }

        }

    }

    //获取中型图片
    protected string GetMiddlePic(object purl)
    {
        // Replaces a digit, any one character and "jpg" with "1.jpg", so "abc3.jpg" becomes
        // "abc1.jpg".
        return (Regex.Replace(purl.ToString(), @"\d.jpg", "1.jpg"));
    }

    //计算并显示年龄
    protected string GetAge(DateTime birthday)
    {
        // DateTime.MinValue stands for an unset birthday.
        if (birthday == DateTime.MinValue)//为null，或为1970 1 1
            return "无";

        int year = birthday.Year;
        // Buckets by birth year: before 1980, 1980 to 1984, 1985 to 1989, 1990 to 1999; 2000 or
        // later returns "保密". For example, 1983 gives "80后".
        return (year < 1980) ? "70后" : ((year < 1985) ? "80后" : ((year < 1990) ? "85后" : ((year < 2000) ? "90后" : "保密")));
    }

    //在个人空间中，如果是本人空间，则显示管理相册的图标，否则不显示
    //aid：相册aid，  fid:用户fid
    protected string GetAdminDiv(object aid, object fid, object albumName)
    {
        StringBuilder sb = new StringBuilder(1024);
        // The album name is always shown, HTML-encoded.
        sb.AppendFormat("<p>{0}</p>", HttpUtility.HtmlEncode(albumName.ToString()));
        // The edit box, save button, manage link and delete link are hidden in markup and keyed by
        // aid; they are only emitted for the owner.
        if (CanAdmin)//如果此用户已登录 并且是本人空间，则显示管理图标，修改名称链接等
        {
            sb.Append("<div class='bj_box' style='display:none;'>");
            sb.AppendFormat("<input id='a_{0}' type='text' value='{1}'/>", aid, HttpUtility.HtmlEncode(Convert.ToString(albumName)));
            sb.AppendFormat("<br /><button onclick='saveAlbumName({0});'>保存修改</button>", aid);
            sb.AppendFormat("<br /><a href='my_space.aspx?type=4&uid={0}&aid={1}' class='fs_12'>管理照片</a>&nbsp;&nbsp;&nbsp;&nbsp;", uid, aid);
            sb.AppendFormat("<a href='#@' class='fs_12' onclick='deleteAlbum({0});'>删除相册</a></div>", aid);
        }
        return sb.ToString();
    }

    //获取相册链接
    protected string GetAlbumUrl(object encryId, object fid, object albumId)
    {
        StringBuilder sb = new StringBuilder();
        // The owner links to the management view with the plain album id; everyone else links to
        // the static album page with the encrypted id.
        if (CanAdmin)//如果此用户已登录, 则有权限访问相册中的图片管理页面
        {
            sb.AppendFormat("my_space.aspx?uid={0}&type=4&aid={1}", uid, albumId);
        }
        else
        {
            sb.AppendFormat("/albumshowv_aid_{0}.html", encryId);
        }
        return sb.ToString();
    }

    //根据传入的数据项的不同类型，返回实际的文本显示
    protected string GetDefault(object item, string unit)
    {
        //判断结果类型是否为string且是否为空
        if (item is string && string.IsNullOrEmpty(item.ToString()))
        {
            // An empty string shows as "无".
            return "无";
        }
        //判断结果类型是否为int且是否等于0
        if (item is int && (int)item == 0)
        {
            //整型
            return "无";
        }
        // Any other value is joined to the unit with a space: 165 and "CM" give "165 CM"; with an
        // empty unit the result ends in a space.
        return string.Format("{0} {1}", item, unit); //返回值
    }
    protected string GetDefault(object item)
    {
        // Same rules, with no unit.
        return GetDefault(item, "");
    }

    //管理我自己的相册
    private void BindAlbumPic(int userId)
    {
        int pageIndex = 0;
        int pageCount = 0;
        int pageSize = 12;
        int albumId = 0;

        if (js.GetQuertString("pageIndex") != null)
        {
            pageIndex = Convert.ToInt32(js.GetQuertString("pageIndex"));
        }

        try
        {
            // A missing or non-numeric aid becomes -1.
            albumId = int.Parse(Request.QueryString["aid"]);
        }
        catch
        {
            albumId = -1;
        }
        this.albumId = albumId;
        // Keeps the album id in session so later requests in the same session can read it.
        Session["NewAlbumId"] = albumId;
        // The out value is the total photo count; it is turned into pages at 12 per page below.
        IList<PicInfo> picts = AlbumSystem.GetAlbumPicByPage(albumId, pageIndex, pageSize, out pageCount);
        if (picts.Count > 0)
        {
            int recordCount = pageCount;
            pageCount = (pageCount % pageSize == 0) ? (pageCount / pageSize) : (pageCount / pageSize + 1);
            rptAlbumPic.DataSource = picts;
            rptAlbumPic.DataBind();

            if (pageCount > 1)//当总页数大于1的时候，进行绑定循环
            {
                divPageNum = Pager.GetPaginationOld(Request.RawUrl, recordCount, pageCount, pageIndex);
            }
        }
        else
        {
            divPageNum = "暂无照片! ";
        }
    }

    //ucMMAlbum
    private void BindByAlbum(int userId)
    {
        StringBuilder sb = new StringBuilder(1024);

        int pageIndex = 0;
        int pageCount = 0;
        int pageSize = 12;//每页显示12个相册

        if (js.GetQuertString("pageIndex") != null)
        {
            pageIndex = Convert.ToInt32(js.GetQuertString("pageIndex"));
        }
        // Queries by the uid field, which holds the same value Page_Load passed as userId.
        IList<AlbumInfo> uhInfo = AlbumSystem.GetAlbumByPage(uid, pageIndex, pageSize, out pageCount);

        if (uhInfo.Count > 0)
        {
            int recordCount = pageCount;
            pageCount = (pageCount % pageSize == 0) ? (pageCount / pageSize) : (pageCount / pageSize + 1);
            rptMyAlbum.DataSource = uhInfo;
            rptMyAlbum.DataBind();

            if (pageCount > 1)//当总页数大于1的时候，进行绑定循环
            {
                divPageNum = Pager.GetPaginationOld(Request.RawUrl, recordCount, pageCount, pageIndex);
            }
        }
        else
        {
            // With no albums, a getting-started block goes into EmptyInfo and divPageNum stays
            // null.
            sb.Append("<div class='noticediv'><div>欢迎您来到5show，您可以从这里开始</div>");
            sb.Append("<ul><li>1. <a href='javascript:void(0);' onclick='showUpFile();'>新增相册</a> 上传照片后，设置您的头像；</li>");
            sb.Append("<li>2. <a href='javascript:void(0);' onclick='beginEdit(");
            // The viewed uid is written into the beginEdit call of the edit link.
            sb.Append(uid);
            sb.Append(");'>编辑个人资料</a> ，在左侧的输入框中输入相应内容；</li>");
            sb.Append("<li>3. <a href='javascript:void(0);' onclick='showPwd(this);'>重新设置密码</a>；</li></ul></div>");
            EmptyInfo = sb.ToString();
        }
    }

    // ucCollenction
    private void bind(int uid)
    {
        int pageIndex = 0;
        int pageCount = 0;
        // 16 favourites per page, laid out 4 by 4.
        int pageSize = 16;//4*4
        if (js.GetQuertString("pageIndex") != null)
        {
            pageIndex = Convert.ToInt32(js.GetQuertString("pageIndex"));
        }
        // The out value is the total number of favourites.
        DataTable uhInfo = AlbumSystem.collectionList(uid.ToString(), pageIndex, pageSize, out pageCount);
        if (uhInfo.Rows.Count > 0)
        {
            int recordCount = pageCount;
            pageCount = (pageCount % pageSize == 0) ? (pageCount / pageSize) : (pageCount / pageSize + 1);
            rptList.DataSource = uhInfo;
            rptList.DataBind();

            if (pageCount > 1)//当总页数大于1的时候，进行绑定循环
            {

                divPageNum = Pager.GetPaginationOld(Request.RawUrl, recordCount, pageCount, pageIndex);
            }
        }
        else
        {
            divPageNum = "暂无收藏相册!";
        }
    }

    //ucgift
    private void bind2(int uid)
    {
        int pageIndex = 0;
        int pageCount = 0;
        // 7 gifts per page.
        int pageSize = 7;

        if (js.GetQuertString("pageIndex") != null)
        {
            pageIndex = Convert.ToInt32(js.GetQuertString("pageIndex"));
        }

        DataTable uhInfo = AlbumSystem.userGiftList(uid.ToString(), pageIndex, pageSize, out pageCount);
        if (uhInfo.Rows.Count > 0)
        {
            int recordCount = pageCount;
            pageCount = (pageCount % pageSize == 0) ? (pageCount / pageSize) : (pageCount / pageSize + 1);

            // Gifts are rendered as raw markup into innerDIV rather than bound to a repeater.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < uhInfo.Rows.Count; i++)
            {

                sb.Append("<div class=\"present\"> <div class=\"present_big\">");

                sb.Append("   <div class=\"present_l\">");
                sb.Append("     <img src=\"" + uhInfo.Rows[i]["GiftImg"].ToString() + "\" width=\"50\" height=\"50\" />");
                sb.Append("     <p>" + uhInfo.Rows[i]["GiftName"] + "</p>");
                sb.Append("   </div>");

                // The nickname goes through str, which truncates it to 10 characters and decodes
                // it, and the send time is shown as a date only.
                sb.Append("   <p class=\"send\">送给<a href=\"GirlShow_fid_" + uhInfo.Rows[i]["fid"].ToString() + ".html\">" + HttpUtility.HtmlEncode(str(uhInfo.Rows[i]["nickName"])) + "</a><span>" + Convert.ToDateTime(uhInfo.Rows[i]["sendTime"]).ToString("yyyy-MM-dd") + "</span></p><br /><br /><br />");
                sb.Append("   <a href=\"#\" onclick=\"actGift(" + uhInfo.Rows[i]["fid"].ToString() + ");\" class=\"again\"><img src=\"common/images/again.jpg\" width=\"110\" height=\"28\" /></a>");

                sb.Append("</div></div>");

            }
            innerDIV = sb.ToString();
            if (pageCount > 1)//当总页数大于1的时候，进行绑定循环
            {
                divPageNum = Pager.GetPaginationOld(Request.RawUrl, recordCount, pageCount, pageIndex);
            }
        }
        else
        {
            divPageNum = "暂无礼物记录!";
        }
    }

    private void BingUserInfo(int uid)
    {
    }

    /// <summary>
    /// Builds ranking markup into offer from a table cached under OFF_Rank for 10 minutes with
    /// absolute expiry.
    /// </summary>
    private void offerRanks()
    {
        // The cache is filled only when empty; 20 rows are fetched.
        if (this.Cache["OFF_Rank"] == null)
            this.Cache.Insert("OFF_Rank", RankSystem.offerRank(20), null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
        DataTable uhInfo = (DataTable)this.Cache["OFF_Rank"];
        StringBuilder sb = new StringBuilder();
        if (uhInfo != null && uhInfo.Rows.Count > 0)
        {
            // At most 10 rows are shown. Row 0, rows 1 and 2, row 3 and the rest each use
            // different CSS classes, and only the first three show a head picture.
            for (int i = 0; i < 10 && i < uhInfo.Rows.Count; i++)
            {
                if (i == 0)
                {
                    sb.Append("<div class=\"list_big mar_list\">");//1

                    sb.Append(" <div class=\"list_head\">");

                    sb.Append("   <a href=\"my_space.aspx?uid_branora=" + uhInfo.Rows[i]["offerId"].ToString() + "\">");
                    sb.Append("   <img src=\"http://" + uhInfo.Rows[i]["userheadpic"].ToString() + "\" width=\"40\" height=\"40\" /></a> ");
                    sb.Append("  <a href=\"my_space.aspx?uid_branora=" + uhInfo.Rows[i]["offerId"].ToString() + "\" class=\"name_c\"><p>" + HttpUtility.HtmlEncode(uhInfo.Rows[i]["myname"].ToString()) + "</p></a>");
                    sb.Append("  <span>" + uhInfo.Rows[i]["fireNum"].ToString() + "</span></div></div>");
                }
                else if (i < 3)
                {
                    sb.Append("<div class=\"list_big mar_list2\">");

                    sb.Append(" <div class=\"list_head\">");

                    sb.Append("   <a href=\"my_space.aspx?uid_branora=" + uhInfo.Rows[i]["offerId"].ToString() + "\">");
                    sb.Append("   <img src=\"http://" + uhInfo.Rows[i]["userheadpic"].ToString() + "\" width=\"40\" height=\"40\" /></a> ");
                    sb.Append("  <a href=\"my_space.aspx?uid_branora=" + uhInfo.Rows[i]["offerId"].ToString() + "\" class=\"name_c\"><p>" + HttpUtility.HtmlEncode(uhInfo.Rows[i]["myname"].ToString()) + "</p></a>");
                    sb.Append("  <span>" + uhInfo.Rows[i]["fireNum"].ToString() + "</span></div></div>");

                }
                else if (i == 3)
                {
                    sb.Append("<div class=\"list_big2 mar_world\">");

                    sb.Append(" <a href=\"my_space.aspx?uid_branora=" + uhInfo.Rows[i]["offerId"].ToString() + "\">" + HttpUtility.HtmlEncode(uhInfo.Rows[i]["Myname"].ToString()) + "</a>");
                    sb.Append("  <span>" + uhInfo.Rows[i]["fireNum"].ToString() + "</span></div>");

                }
                else
                {
                    sb.AppendFormat("<div class=\"list_big2 mar_world2\"><a href=\"my_space.aspx?uid_branora={0}\">{1}</a>", uhInfo.Rows[i]["offerId"].ToString(), HttpUtility.HtmlEncode(uhInfo.Rows[i]["Myname"].ToString()));
                    sb.AppendFormat("<span>{0}</span></div>", uhInfo.Rows[i]["fireNum"].ToString());

                }

            }
        }
        offer = sb.ToString();
    }
    //昵称显示
    protected string str(object yStr)
    {
        // Truncates to 10 characters plus "...", so "abcdefghijkl" becomes "abcdefghij...". The
        // count applies to the stored text before decoding.
        string str = yStr.ToString().Trim();
        if (str.Length > 10)
        {
            str = str.Substring(0, 10) + "...";
        }
        if (str == "")
        {
            // An empty nickname falls back to "美女".
            str = "美女";
        }
        return Server.HtmlEncode(Server.UrlDecode(str.Replace("\\u", "%u")));
    }
}
