/*
 * Renders a member's profile page. Page_Load resolves the fname query value to a numeric fid on
 * first load and passes it to DataBindPage. DataBindPage fills the protected string fields and
 * repeaters for details, received gifts, activity, newest photos, albums and the popularity
 * ranking. Each bind method chooses its data source by UserType1: Others loads by fid and
 * RegisterUser loads by member id. A missing or unknown fname shows a message and ends the
 * response, a missing or hidden user is redirected to the 404 page, and the ranking is shared
 * across requests through the ASP.NET cache.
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
using Common;
using Facade;
using DataAccess;

public class GirlShow_new : System.Web.UI.Page
{

    /// <summary>
    /// Number of album pages at eight albums per page, set as text by BindAlbum.
    /// </summary>
    protected string pagecount;
    protected int fid;
    /// <summary>
    /// Link markup to the user's space on the source site, built by BindUrl and empty until then.
    /// </summary>
    protected string cfid, originalUrl = "";
    protected int memberId;
    protected int userIdx;
    /// <summary>
    /// List items of profile details built by BindInfo, where only values that pass its checks
    /// appear.
    /// </summary>
    protected string someonesInfo;
    protected string name;
    protected string nickname;
    /// <summary>
    /// meta holds the description and keywords tags, which contain the HTML-encoded nickname.
    /// </summary>
    protected string headpic, meta;
    protected int firenum;
    protected long viewnum;
    /// <summary>
    /// Filled by BindRank from the cached ranking table.
    /// </summary>
    protected string rankHtml;//mm排行

    protected int userType;
    /// <summary>
    /// Checkbox markup that is set only for a logged-in visitor and stays null otherwise.
    /// </summary>
    protected string secret1;
    protected string secret2;

    protected HtmlHead Head1;
    protected Module_Top2 Top1;
    protected Repeater rptSomeonesGift;
    protected Repeater rptOwnermid;
    protected Repeater rptOwnerright;
    protected Repeater rptNovelty;
    protected Repeater rptNovelty2;
    protected TextBox txtFID;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

        // Binding happens only on the first request, and nothing is rebound here on postback.
        if (!IsPostBack)
        {

            string origianlID = js.GetQuertString("fname");
            if (origianlID != null)
            {
                // A nonzero id from MediaUtil.ReturnUserIDX marks a logged-in visitor, who gets
                // the two checkboxes.
                if (MediaUtil.ReturnUserIDX() != 0)
                {
                    secret1 = "<input type='checkbox' id='cbsecret1' />悄悄告诉她";
                    secret2 = "<input type='checkbox' id='cbsecret2' />悄悄告诉她";
                }
                // A result of 0 or less means no user matches fname.
                fid = Facade.UserSystem.GetUserFid(origianlID.ToString());
                if (fid > 0)
                {
                    userType = 2;
                    userIdx = fid;
                    // The fid is copied into txtFID so that it is posted back with the form.
                    txtFID.Text = fid.ToString();
                    DataBindPage(fid);
                }
                else
                {
                    js.ShowMsg("不存在该用户");
                    // Response.End stops the request after ShowMsg has written its message.
                    Response.End();
                }
            }
            else
            {
                js.ShowMsg("缺少参数");
                Response.End();
            }
           
 
        }


    }
    /// <summary>
    /// Runs the same bind sequence as DataBindPage, but every step loads by member id through the
    /// RegisterUser branch.
    /// </summary>
    private void BindData(int memberId)
    {
        BindInfo(memberId, UserType1.RegisterUser);//个人信息
        BindSomeonesGift(memberId, UserType1.RegisterUser);//收到礼物
        BindOwner(memberId, UserType1.RegisterUser);//妹妹动态
        BindNewPic(memberId, UserType1.RegisterUser);//最新照片
        BindAlbum(memberId, UserType1.RegisterUser);//相册    
        BindRank();
    }
    /// <summary>
    /// BindInfo runs first and may redirect to the 404 page before any of the other queries run.
    /// </summary>
    private void DataBindPage(int fid)
    {
        BindInfo(fid, UserType1.Others);//个人信息
        BindSomeonesGift(fid, UserType1.Others);//收到礼物
        BindOwner(fid, UserType1.Others);//妹妹动态
        BindNewPic(fid, UserType1.Others);//最新照片
        BindAlbum(fid, UserType1.Others);//相册    
        BindRank();
    }
    /// <summary>
    /// 绑定个人信息
    /// </summary>
    /// <param name="fid"></param>
    private void BindInfo(int fid, UserType1 type)
    {
        // Builds someonesInfo and sets nickname, meta, headpic, firenum and viewnum from a single
        // UserInfo. Others loads it through UserAlbum.GetUserByIdInDB and RegisterUser through
        // UserSystem.GetSiteUserById.
        StringBuilder sb = new StringBuilder();
        headpic = "";
        name = "";
        UserInfo userInfo = null;
        if (type == UserType1.Others)
            userInfo = UserAlbum.GetUserByIdInDB(fid);
        else if (type == UserType1.RegisterUser)
            userInfo = UserSystem.GetSiteUserById(fid);

        // A null or hidden profile is never rendered, and the visitor is sent to the 404 page
        // instead.
        if (userInfo == null || userInfo.Hidden == true)
        {
            Response.Redirect("/404.html");
            return;
        }
        nickname = userInfo.NickName;
        string metaName = HttpUtility.HtmlEncode(nickname);
        // One specific nickname gets a variant of the meta text, and every other name uses the
        // plain template.
        if (nickname == "示例美眉")
        {
            meta = string.Format("<meta name=\"Description\" content=\"{0}baby我秀空间，{0}baby更多相册\" /><meta name=\"Keywords\" content=\"{0}baby我秀空间\" />", metaName);
        }
        else
        {
            meta = string.Format("<meta name=\"Description\" content=\"{0}我秀空间，{0}更多相册\" /><meta name=\"Keywords\" content=\"{0}我秀空间\" />", metaName);
        }

        int originalSiteId = userInfo.OriginalSiteId;
        string siteName = userInfo.SiteName;
        // Also fills originalUrl from the source site id, the site name and the user's id on that
        // site.
        BindUrl(originalSiteId, siteName, userInfo.OriginalUserId);
        headpic = userInfo.UserHeadPic;
        firenum = userInfo.FireNums;
        viewnum = userInfo.ViewNums;
        // DateTime.MinValue means no birthday is stored, so the age line is left out.
        if (userInfo.Birthday > DateTime.MinValue)
        {
            DateTime birthday = userInfo.Birthday;
            int year = birthday.Year;
            // Buckets the birth year, so 1987 fails the 1980 and 1985 tests and gets "85后". Any
            // year from 2000 on falls through to the last label.
            string age = year < 1980 ? "70后" : year < 1985 ? "80后" : year < 1990 ? "85后" : year < 2000 ? "90后" : "保密";
            sb.AppendFormat("<li>年&nbsp;&nbsp;&nbsp;&nbsp;龄：{0}</li>", age);
        }
        string city = userInfo.City;
        string homeCity = userInfo.HomeCity;
        int bodyHeight = userInfo.BodyHeight;
        int bodyWeight = userInfo.BodyWeight;
        int chestLine = userInfo.ChestLine;
        int waistLine = userInfo.WaistLine;
        int hipLine = userInfo.HipLine;
        string job = userInfo.Job;

        // Text values are HTML-encoded before insertion, and empty ones are skipped.
        if (!string.IsNullOrEmpty(city))
        {
            sb.AppendFormat("<li>居住地：{0}</li>", HttpUtility.HtmlEncode(city));
        }
        if (!string.IsNullOrEmpty(homeCity))
        {
            sb.AppendFormat("<li>家&nbsp;&nbsp;&nbsp;&nbsp;乡：{0}</li>", HttpUtility.HtmlEncode(homeCity));
        }
        // Thresholds hide unset or implausible numbers: height must be over 50 and weight over 10.
        if (bodyHeight > 50)
        {
            sb.AppendFormat("<li>身&nbsp;&nbsp;&nbsp;&nbsp;高：{0}CM</li>", bodyHeight);
        }
        if (bodyWeight > 10)
        {
            sb.AppendFormat("<li>体&nbsp;&nbsp;&nbsp;&nbsp;重：{0}KG</li>", bodyWeight);
        }
        // All three measurements must exceed 10, so a partly filled set shows nothing.
        if (chestLine > 10 && waistLine > 10 && hipLine > 10)
        {
            sb.AppendFormat("<li>三&nbsp;&nbsp;&nbsp;&nbsp;围：{0}&nbsp;{1}&nbsp;{2}</li>", chestLine, waistLine, hipLine);
        }
        if (!string.IsNullOrEmpty(job))
        {
            sb.AppendFormat("<li>职&nbsp;&nbsp;&nbsp;&nbsp;业：{0}</li>", HttpUtility.HtmlEncode(job));
        }
        someonesInfo = sb.ToString();
    }
    /// <summary>
    /// 绑定动态信息
    /// </summary>
    /// <param name="fid">当前用户Id</param>
    /// <param name="type">用户类型</param>
    private void BindOwner(int fid, UserType1 type)
    {
        // Activity rows come from ActionInfoByMemberId for RegisterUser and from ActionInfo
        // otherwise. The three Clone copies below get the same columns but no rows.
        System.Data.DataTable dtAll = type == UserType1.RegisterUser ? Facade.ActionSystem.ActionInfoByMemberId(fid) : Facade.ActionSystem.ActionInfo(fid);
        DataSet dsAll = new DataSet();
        DataTable dtGifts = new DataTable();
        DataTable dtInfo = new DataTable();
        DataTable dtComment = new DataTable();

        dtGifts = dtAll.Clone();
        dtInfo = dtAll.Clone();
        dtComment = dtAll.Clone();

        dsAll.Tables.Add(dtGifts);
        dsAll.Tables.Add(dtInfo);
        dsAll.Tables.Add(dtComment);

        // Each row is sorted by its action code into one of three tables, and each table keeps
        // only the first 10 rows it receives. Rows with any other code are dropped, and an 11th
        // code-3 row finds Tables[1] already at 10 and is skipped.
        foreach (DataRow dr in dtAll.Rows)
        {
            switch (Convert.ToInt16(dr["action"]))
            {
                //giveGice
                case 2:
                    if (!(dsAll.Tables[0].Rows.Count >= 10))
                        dsAll.Tables[0].ImportRow(dr);
                    break;
                //giveNotice
                case 3:
                    if (!(dsAll.Tables[1].Rows.Count >= 10))
                        dsAll.Tables[1].ImportRow(dr);
                    break;
                //hasnewpic
                case 1:
                    if (!(dsAll.Tables[2].Rows.Count >= 10))
                        dsAll.Tables[2].ImportRow(dr);
                    break;
            }
        }

        // Only the code-3 and code-1 tables are bound, to the middle and right repeaters.
        rptOwnermid.DataSource = dsAll.Tables[1];
        rptOwnermid.DataBind();
        rptOwnerright.DataSource = dsAll.Tables[2];
        rptOwnerright.DataBind();
    }
    /// <summary>
    /// 最新照片
    /// </summary>
    /// <param name="fid"></param>
    /// <param name="type"></param>
    private void BindNewPic(int fid, UserType1 type)
    {
        // Loads the newest photos by member id or by fid and adds two columns to every row. caid
        // holds the encrypted album id, and s holds a path derived from purl.
        System.Data.DataTable dt = type == UserType1.RegisterUser ? AlbumSystem.GetNoveltyByMemberId(fid) : AlbumSystem.GetNovelty(fid);

        dt.Columns.Add(new DataColumn("caid"));
        dt.Columns.Add(new DataColumn("s"));
        //给图片集加密
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            dt.Rows[i]["caid"] = encrypttools.Encrypt(dt.Rows[i]["aid"].ToString(), encrypttools.myKey);
            // When purl contains image0, image1 or image2, s is purl with every 1.jpg replaced by
            // .jpg and that segment replaced by image9. For example, /image1/ab1.jpg becomes
            // /image9/ab.jpg, and a purl with none of these segments leaves s unset.
            if (dt.Rows[i]["purl"].ToString().Contains("image0"))
            {
                dt.Rows[i]["s"] = dt.Rows[i]["purl"].ToString().Replace("1.jpg", ".jpg").Replace("image0", "image9");
            }
            if (dt.Rows[i]["purl"].ToString().Contains("image1"))
            {
                dt.Rows[i]["s"] = dt.Rows[i]["purl"].ToString().Replace("1.jpg", ".jpg").Replace("image1", "image9");
            }
            if (dt.Rows[i]["purl"].ToString().Contains("image2"))
            {
                dt.Rows[i]["s"] = dt.Rows[i]["purl"].ToString().Replace("1.jpg", ".jpg").Replace("image2", "image9");
            }
        }
        // Rows beyond the first three move to dtNovelty2 in their original order, because index 3
        // is copied and then removed until three rows remain. For example, 5 rows leave rows 0–2
        // in dt and put the old rows 3 and 4 in dtNovelty2.
        DataTable dtNovelty2 = new DataTable();
        dtNovelty2 = dt.Clone();
        //取出前3个数据绑定
        while (dt.Rows.Count > 3)
        {
            dtNovelty2.ImportRow(dt.Rows[3]);
            dt.Rows.RemoveAt(3);
        }
        // The first three photos feed rptNovelty and the rest feed rptNovelty2.
        rptNovelty.DataSource = dt;
        rptNovelty.DataBind();
        rptNovelty2.DataSource = dtNovelty2;
        rptNovelty2.DataBind();
    }

    private void BindSomeonesGift(int fid, UserType1 type)
    {
        // Received gifts are bound straight to rptSomeonesGift without changes.
        DataTable dt = type == UserType1.RegisterUser ? Facade.ActionSystem.SomeonesGiftByMemberId(fid) : Facade.ActionSystem.SomeonesGift(fid);
        rptSomeonesGift.DataSource = dt;
        rptSomeonesGift.DataBind();
    }
    private void BindAlbum(int fid, UserType1 type)
    {
        // Loads albums by member id or by fid, and each row gets caid, its encrypted aid.
        DataTable dtalbumtit = type == UserType1.RegisterUser ? Facade.AlbumSystem.SomeonesAlbumByMemberId(fid) : Facade.AlbumSystem.SomeonesAlbum(fid);
        dtalbumtit.Columns.Add(new DataColumn("caid"));
        for (int i = 0; i < dtalbumtit.Rows.Count; i++)
        {
            dtalbumtit.Rows[i]["caid"] = encrypttools.Encrypt(dtalbumtit.Rows[i]["aid"].ToString(), encrypttools.myKey);
        }

        // Ceiling of rows over 8 using integer math: 17 rows give 16/8+1 = 3 and 8 rows give 1. 0
        // rows also give 1, because -1/8 truncates toward zero.
        pagecount = ((dtalbumtit.Rows.Count - 1) / 8 + 1).ToString();
    }
    /// <summary>
    /// 原始空间链接
    /// </summary>
    /// <param name="source"></param>
    /// <param name="sitename"></param>
    /// <param name="s_uid"></param>
    private void BindUrl(int source, string sitename, string s_uid)
    {

        // Maps the source site id to the address of the user's space on that site, mostly by
        // inserting s_uid into the site's pattern. Ids 12 and 13 and any unknown id get a fixed
        // address with no user part.
        string url = "";
        switch (source)
        {
            case 1:
                url = string.Format("http://www1.360quan.com/space/{0}", s_uid);
                break;
            case 2:
                url = string.Format("http://home.51.com/{0}", s_uid);
                break;
            case 3:
                url = string.Format("http://{0}.room.ipart.cn/", s_uid);
                break;
            case 4:
                url = string.Format("http://{0}.qzone.qq.com/", s_uid);
                break;
            case 5:
                url = string.Format("http://my.poco.cn/id-{0}.shtml", s_uid);
                break;
            case 6:
                url = string.Format("http://www.myspace.cn/{0}", s_uid);
                break;
            case 7:
                url = string.Format("http://photo.blog.sina.com.cn/u/{0}", s_uid);
                break;
            case 8:
                url = string.Format("http://www.moko.cc/{0}/", s_uid);
                break;
            case 9:
                url = string.Format("http://www.kongjie.com/home/space-{0}.html", s_uid);
                break;
            case 10:
                url = string.Format("http://tongxue.com/{0}", s_uid);
                break;
            case 11:
                url = string.Format("http://model.fengniao.com/mote-{0}.html", s_uid);
                break;
            case 12:
                url = "http://www.ixreza.example/";
                break;
            case 13:
                url = "http://www.ixreza.example/";
                break;
            case 14:
                url = string.Format("http://madou.taobao.com/{0}.htm", s_uid);
                break;
            default:
                url = "http://www.ixreza.example";
                break;
        }
        // Both url and sitename are HTML-encoded, and sitename also picks the icon file under
        // /common/images/icon.
        originalUrl = string.Format("<a target=\"_blank\" href=\"{0}\" title=\"去原始空间\"><img src=\"/common/images/icon/{1}.gif\" width=\"13\" height=\"13\"/></a>", HttpUtility.HtmlEncode(url), HttpUtility.HtmlEncode(sitename));

    }

    /// <summary>
    /// 绑定排行榜
    /// </summary>
    private void BindRank()
    {
        // The top-10 table is built on a cache miss and stored under MM_Rank10 for 10 minutes from
        // insertion (absolute, not sliding), so all requests share it during that window. Each row
        // gets cfid, the encrypted fid, for use in the links.
        if (this.Cache["MM_Rank10"] == null)
        {
            int top = 10;
            DataTable dtMM = RankSystem.GetmmRank(top);

            dtMM.Columns.Add(new DataColumn("cfid"));
            for (int i = 0; i < dtMM.Rows.Count; i++)
            {
                dtMM.Rows[i]["cfid"] = encrypttools.Encrypt(dtMM.Rows[i]["fid"].ToString(), encrypttools.myKey);
            }
            this.Cache.Insert("MM_Rank10", dtMM, null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
            dtMM.Dispose();
        }
        // Read back from the cache rather than from dtMM, so the hit and miss paths render the
        // same way.
        DataTable dt = (DataTable)this.Cache["MM_Rank10"];
        StringBuilder sb = new StringBuilder();
        if (dt != null && dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Position decides the layout. Rows 0–2 get the large block with an avatar, image
                // ids autoimg1 to autoimg3 and a fallback picture on load error. Row 3 gets a text
                // line with class mar_world, and later rows get mar_world2.
                switch (i)
                {
                    case 0:

                        sb.Append("<div class=\"list_big mar_list\"><div class=\"list_head\">");
                        sb.AppendFormat("<a target=\"_blank\" href=\"GirlShow_fid_{0}.html\">", dt.Rows[i]["cfid"].ToString());
                        sb.AppendFormat("<img id=\"autoimg1\" src=\"{0}\" onerror=\"this.src='common/images/defaultpicUser.jpg'\"/></a>", HttpUtility.HtmlEncode(dt.Rows[i]["userheadpic"].ToString()));
                        sb.AppendFormat("<a target=\"_blank\" href=\"GirlShow_fid_{0}.html\" class=\"name_c\"><p>{1}</p></a><br /><span>{2}</span>", dt.Rows[i]["cfid"].ToString(), HttpUtility.HtmlEncode(dt.Rows[i]["nickname"].ToString()), dt.Rows[i]["firenum"].ToString());
                        sb.Append("</div></div>");
                        break;
                    case 1:

                        sb.Append("<div class=\"list_big mar_list2\"><div class=\"list_head\">");
                        sb.AppendFormat("<a target=\"_blank\" href=\"GirlShow_fid_{0}.html\">", dt.Rows[i]["cfid"].ToString());
                        sb.AppendFormat("<img  id=\"autoimg2\" src=\"{0}\" onerror=\"this.src='common/images/defaultpicUser.jpg'\"/></a>", HttpUtility.HtmlEncode(dt.Rows[i]["userheadpic"].ToString()));
                        sb.AppendFormat("<a target=\"_blank\" href=\"GirlShow_fid_{0}.html\" class=\"name_c\"><p>{1}</p></a><br /><span>{2}</span>", dt.Rows[i]["cfid"].ToString(), HttpUtility.HtmlEncode(dt.Rows[i]["nickname"].ToString()), dt.Rows[i]["firenum"].ToString());
                        sb.Append("</div></div>");

                        break;
                    case 2:

                        sb.Append("<div class=\"list_big mar_list2\"><div class=\"list_head\">");
                        sb.AppendFormat("<a target=\"_blank\" href=\"GirlShow_fid_{0}.html\">", dt.Rows[i]["cfid"].ToString());
                        sb.AppendFormat("<img  id=\"autoimg3\" src=\"{0}\" onerror=\"this.src='common/images/defaultpicUser.jpg'\"/></a>", HttpUtility.HtmlEncode(dt.Rows[i]["userheadpic"].ToString()));
                        sb.AppendFormat("<a target=\"_blank\" href=\"GirlShow_fid_{0}.html\" class=\"name_c\"><p>{1}</p></a><br /><span>{2}</span>", dt.Rows[i]["cfid"].ToString(), HttpUtility.HtmlEncode(dt.Rows[i]["nickname"].ToString()), dt.Rows[i]["firenum"].ToString());
                        sb.Append("</div></div>");
                        break;
                    case 3:
                        sb.AppendFormat("<div class=\"list_big2 mar_world\"><a target=\"_blank\" href=\"GirlShow_fid_{0}.html\">{1}</a>", dt.Rows[i]["cfid"].ToString(), HttpUtility.HtmlEncode(dt.Rows[i]["nickname"].ToString()));
                        sb.AppendFormat(" <span>{0}</span></div>", dt.Rows[i]["firenum"].ToString());
                        break;
                    default:
                        sb.AppendFormat("<div class=\"list_big2 mar_world2\"><a target=\"_blank\" href=\"GirlShow_fid_{0}.html\">{1}</a>", dt.Rows[i]["cfid"].ToString(), HttpUtility.HtmlEncode(dt.Rows[i]["nickname"].ToString()));
                        sb.AppendFormat("<span>{0}</span></div>", dt.Rows[i]["firenum"].ToString());
                        break;
                }
            }
        }
        // Empty when the cached table is missing or has no rows.
        rankHtml = sb.ToString();
    }

}
