/*
 * Renders a profile page for one member, picked by the "fid" query value, which may be a plain
 * integer or an encrypted string. Page_Load resolves that id on the first request only and hands
 * it to DataBindPage, which runs the Bind methods in a fixed order. Each Bind method fills either
 * a protected string field or a Repeater, and the page markup reads from both. BindInfo runs
 * first: it redirects away for missing or hidden users, and through BindUrl it sets the link back
 * to the member's source site. Ids placed in links are encrypted with encrypttools, and BindRank
 * keeps its top-ten list in the shared application Cache for ten minutes.
 */
using System;
using System.Data;
using System.Web.UI;
using Facade;
using Common;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;

/// <summary>
/// IRequiresSessionState is a marker interface that makes ASP.NET load session state for this page.
/// </summary>
public class GirlShow : Page, IRequiresSessionState
{
    /// <summary>
    /// Number of 8-item album pages, as text; BindAlbum computes it from the album row count.
    /// </summary>
    protected string pagecount;
    /// <summary>
    /// Anchor HTML built by BindUrl; it stays empty until BindInfo reaches that call.
    /// </summary>
    protected string originalUrl = "";

    /// <summary>
    /// Resolved member id, from either the plain or the decrypted query value.
    /// </summary>
    protected int fid;
    protected string cfid;
    protected int memberId;
    protected int userIdx;

    /// <summary>
    /// Concatenated &lt;li&gt; items of profile details, built by BindInfo.
    /// </summary>
    protected string someonesInfo;
    protected string name;
    protected string nickname;
    protected string headpic;
    /// <summary>
    /// Description and keywords meta tags that carry the HTML-encoded nickname.
    /// </summary>
    protected string meta;
    protected int firenum;
    protected long viewnum;
    /// <summary>
    /// HTML for the top-ten rank block, built by BindRank from cached rows.
    /// </summary>
    protected string rankHtml;
    protected int userType;//0 默认 1 自己 2 别人
    /// <summary>
    /// Checkbox HTML set only when MediaUtil.ReturnUserIDX returns nonzero; otherwise both stay
    /// null and render as nothing.
    /// </summary>
    protected string secret1, secret2;

    protected Module_Top2 Top1;
    protected System.Web.UI.WebControls.Repeater rptSomeonesGift;
    protected System.Web.UI.WebControls.Repeater rptOwnermid;
    protected System.Web.UI.WebControls.Repeater rptOwnerright;
    protected System.Web.UI.WebControls.Repeater rptNovelty;
    protected System.Web.UI.WebControls.Repeater rptNovelty2;
    protected System.Web.UI.WebControls.TextBox txtFID;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Page fields start fresh on every request, so on a postback none of the string fields
        // below are filled.
        if (!IsPostBack)
        {
            // With no fid in the query string, nothing is bound at all.
            if (js.GetQuertString("fid") != null)
            {
                if (Common.MediaUtil.ReturnUserIDX() != 0)
                {
                    secret1 = "<input type='checkbox' id='cbsecret1' />悄悄告诉她";
                    secret2 = "<input type='checkbox' id='cbsecret2' />悄悄告诉她";
                }
                    string str01 = js.GetQuertString("fid").ToString();                    
                    // Try the raw value as an integer first, so "1234" gives 1234. Anything that
                    // does not parse is decrypted with myKey and then parsed. If that also fails,
                    // the visitor goes to the 404 page.
                    try
                    {
                        fid = Convert.ToInt32(str01);
                    }
                    catch
                    {
                        try
                        {
                            fid = Convert.ToInt32(encrypttools.Decrypt(str01,encrypttools.myKey));
                        }
                        catch
                        {
                            Response.Redirect("/404.html");
                        }
                        
                    }
                
                // Viewing by fid is always treated as viewing another user, and userIdx mirrors
                // the same id.
                userType = 2;
                userIdx = fid;
                // Keeps the resolved id in a server textbox, so it is written into the rendered
                // form.
                txtFID.Text = fid.ToString();
                DataBindPage(fid);
            }                      
        }
    }
    /// <summary>
    /// Same bind sequence as DataBindPage, but every lookup uses the RegisterUser (member-id)
    /// variants.
    /// </summary>
    void BindData(int memberId)
    {
        BindInfo(memberId, UserType.RegisterUser);
        BindSomeonesGift(memberId, UserType.RegisterUser);
        BindOwner(memberId, UserType.RegisterUser);
        BindNewPic(memberId, UserType.RegisterUser);
        BindAlbum(memberId, UserType.RegisterUser);  
        BindRank();
    }
    /// <summary>
    /// Binds every section for a user looked up by fid, using the Others variants of each lookup.
    /// </summary>
    void DataBindPage(int fid)
    {
        BindInfo(fid, UserType.Others);
        BindSomeonesGift(fid, UserType.Others);
        BindOwner(fid, UserType.Others);
        BindNewPic(fid, UserType.Others);
        BindAlbum(fid, UserType.Others);
        BindRank();
    }
    /// <summary>
    /// Loads the user through the facade that matches the type, then fills nickname, meta, headpic,
    /// the counters and someonesInfo.
    /// </summary>
    void BindInfo(int fid, UserType type)
    {
        System.Text.StringBuilder strbuilder = new System.Text.StringBuilder();
        headpic = "";
        name = "";
        UserInfo user = null;
        if (type == UserType.Others)
            user = Facade.UserAlbum.GetUserByIdInDB(fid);
        else if (type == UserType.RegisterUser)
            user = Facade.UserSystem.GetSiteUserById(fid);
        // A user that is not found or is marked Hidden gets the 404 page instead of a profile.
        if (user == null || user.Hidden)
        {
            Response.Redirect("/404.html");
            return;
        }
        // Users whose SiteName equals this literal are redirected to an external space page keyed
        // by their Fname.
        if (user.SiteName == "FShow")
        {
            Response.Redirect("http://www.photospace.example/" + user.Fname);
        }
        nickname = user.NickName;
        // The encoded nickname fills every {0}, so it appears three times across the two tags.
        meta = string.Format("<meta name=\"Description\" content=\"{0}我秀空间，{0}更多相册\" /><meta name=\"Keywords\" content=\"{0}我秀空间\" />", HttpUtility.HtmlEncode(nickname));
        
        int source = user.OriginalSiteId;
        string sitename = user.SiteName;


        BindUrl(source, sitename, user.OriginalUserId);

        headpic  = user.UserHeadPic;
        firenum = user.FireNums;
        viewnum = user.ViewNums;
        // DateTime.MinValue means no birthday is stored, and then the age line is left out. Only
        // the birth year is used, in bands below 1980, 1985, 1990 and 2000, plus a last label for
        // later years. For example, 1987 falls in the below-1990 band.
        if (user.Birthday > DateTime.MinValue)
        {
            var birthday = user.Birthday; ;
            var age = birthday.Year;
            var constellationName = age < 1980 ? "70后" : age < 1985 ? "80后" : age < 1990 ? "85后" : age < 2000 ? "90后" : "保密";
            strbuilder.AppendFormat("<li>年&nbsp;&nbsp;&nbsp;&nbsp;龄：{0}</li>", constellationName);
        }
        string city = user.City;
        string hometown = user.HomeCity;
        int bodyheight = user.BodyHeight;
        int bodyweight = user.BodyWeight;
        int chestline = user.ChestLine;
        int waistline = user.WaistLine;
        int hipline = user.HipLine;
        string job = user.Job;

        // Free-text fields are HTML-encoded before they go into the list; empty or null values
        // produce no line.
        if (!string.IsNullOrEmpty(city))
        {
            strbuilder.AppendFormat("<li>居住地：{0}</li>", HttpUtility.HtmlEncode(city));
        }
        if (!string.IsNullOrEmpty(hometown))
        {
            strbuilder.AppendFormat("<li>家&nbsp;&nbsp;&nbsp;&nbsp;乡：{0}</li>", HttpUtility.HtmlEncode(hometown));
        }

        // These thresholds leave out zero or implausibly small values. The three body measurements
        // show only when all three exceed 10, so a single 0 hides the whole line.
        if (bodyheight > 50)
        {
            strbuilder.AppendFormat("<li>身&nbsp;&nbsp;&nbsp;&nbsp;高：{0}CM</li>", bodyheight);
        }
        if (bodyweight > 10)
        {
            strbuilder.AppendFormat("<li>体&nbsp;&nbsp;&nbsp;&nbsp;重：{0}KG</li>", bodyweight);
        }
        if (chestline > 10 && waistline > 10 && hipline > 10)
        {
            strbuilder.AppendFormat("<li>三&nbsp;&nbsp;&nbsp;&nbsp;围：{0}&nbsp;{1}&nbsp;{2}</li>", chestline, waistline, hipline);
        }
        if (!string.IsNullOrEmpty(job))
        {
            strbuilder.AppendFormat("<li>职&nbsp;&nbsp;&nbsp;&nbsp;业：{0}</li>", HttpUtility.HtmlEncode(job));
        }
        someonesInfo = strbuilder.ToString();
    }

    /// <summary>
    /// Fetches this user's action rows and sorts them by the "action" code into three tables,
    /// keeping at most 10 rows of each. Rows with codes other than 1, 2 or 3 are dropped.
    /// </summary>
    void BindOwner(int fid,UserType type)
    {
        DataTable dt = type == UserType.RegisterUser ? Facade.ActionSystem.ActionInfoByMemberId(fid) : Facade.ActionSystem.ActionInfo(fid);
        DataSet ds = new DataSet();
        DataTable dt1 = new DataTable();
        DataTable dt2 = new DataTable();
        DataTable dt3 = new DataTable();
        // Clone copies only the schema, so ImportRow can then add rows with matching columns.
        dt1 = dt.Clone();
        dt2 = dt.Clone();
        dt3 = dt.Clone();
        ds.Tables.Add(dt1);
        ds.Tables.Add(dt2);
        ds.Tables.Add(dt3);


        foreach (DataRow rows in dt.Rows)
        {
            switch (Convert.ToInt16(rows["action"]))
            {
                case 2:
                    if (ds.Tables[0].Rows.Count < 10) ds.Tables[0].ImportRow(rows);
                    break;
                case 3:
                    if (ds.Tables[1].Rows.Count < 10) ds.Tables[1].ImportRow(rows);
                    break;
                case 1:
                    if (ds.Tables[2].Rows.Count < 10) ds.Tables[2].ImportRow(rows);
                    break;
            }
        }
        // The mid repeater shows action-3 rows and the right repeater shows action-1 rows.
        this.rptOwnermid.DataSource = ds.Tables[1];
        this.rptOwnermid.DataBind();
        this.rptOwnerright.DataSource = ds.Tables[2];
        this.rptOwnerright.DataBind();

    }

    /// <summary>
    /// Adds two computed columns to the newest pictures: "caid", the encrypted album id, and "s", a
    /// URL derived from "purl".
    /// </summary>
    void BindNewPic(int fid, UserType type)
    {
        DataTable dt = type == UserType.RegisterUser ? Facade.AlbumSystem.GetNoveltyByMemberId(fid) : Facade.AlbumSystem.GetNovelty(fid);
        dt.Columns.Add(new DataColumn("caid"));
        dt.Columns.Add(new DataColumn("s"));
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            dt.Rows[i]["caid"] = encrypttools.Encrypt(dt.Rows[i]["aid"].ToString(),encrypttools.myKey);
            // For a path under image0, image1 or image2, the "1.jpg" suffix becomes ".jpg" and the
            // folder becomes image9. For example, ".../image1/abc1.jpg" becomes
            // ".../image9/abc.jpg". A URL with none of these folders leaves "s" as DBNull.
            if (dt.Rows[i]["purl"].ToString().Contains("image0"))
            {
                dt.Rows[i]["s"] = dt.Rows[i]["purl"].ToString().Replace("1.jpg", ".jpg").Replace("image0", "image9");
            }
            // These checks are independent, so if a URL contains more than one folder name, the
            // last matching check decides "s".
            if (dt.Rows[i]["purl"].ToString().Contains("image1"))
            {
                dt.Rows[i]["s"] = dt.Rows[i]["purl"].ToString().Replace("1.jpg", ".jpg").Replace("image1", "image9");
            }
            if (dt.Rows[i]["purl"].ToString().Contains("image2"))
            {
                dt.Rows[i]["s"] = dt.Rows[i]["purl"].ToString().Replace("1.jpg", ".jpg").Replace("image2", "image9");
            }            
        }
        DataTable dt3 = new DataTable();
        dt3 = dt.Clone();
        // Moves every row after the third into dt3, in order. With 7 rows, rptNovelty gets 3 and
        // rptNovelty2 gets 4.
        while (dt.Rows.Count > 3)
        {
            dt3.ImportRow(dt.Rows[3]);
            dt.Rows.RemoveAt(3);
        }
        rptNovelty.DataSource = dt;
        rptNovelty.DataBind();
        rptNovelty2.DataSource = dt3;
        rptNovelty2.DataBind();
    }

    /// <summary>
    /// Binds received gifts directly, without reshaping the rows.
    /// </summary>
    void BindSomeonesGift(int fid, UserType type)
    {
        DataTable dt = type == UserType.RegisterUser ? Facade.ActionSystem.SomeonesGiftByMemberId(fid) : Facade.ActionSystem.SomeonesGift(fid);
        this.rptSomeonesGift.DataSource = dt;
        this.rptSomeonesGift.DataBind();
    }
    /// <summary>
    /// Adds the encrypted "caid" to each album row and derives the page count.
    /// </summary>
    void BindAlbum(int fid, UserType type)
    {
        DataTable dt = type == UserType.RegisterUser ? Facade.AlbumSystem.SomeonesAlbumByMemberId(fid) : Facade.AlbumSystem.SomeonesAlbum(fid);
        dt.Columns.Add(new DataColumn("caid"));
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            dt.Rows[i]["caid"] = encrypttools.Encrypt(dt.Rows[i]["aid"].ToString(), encrypttools.myKey);
        }
        //加分页
        pagecount = ((dt.Rows.Count - 1) / 8 + 1).ToString();
    }
    /// <summary>
    /// Maps the numeric OriginalSiteId to the profile URL on the member's source site, inserting
    /// s_uid where that site needs it. Codes 12, 13 and any unknown code get a fixed home URL
    /// instead.
    /// </summary>
    void BindUrl(int source, string sitename, string s_uid)
    {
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
                url = "http://www.photospace.example/";
                break;
            case 13:
                url = "http://www.photospace.example/";
                break;
            case 14:
                url = string.Format("http://madou.taobao.com/{0}.htm", s_uid);
                break;
            default:
                url = "http://www.photospace.example";
                break;
        }
        // Both the URL and the icon file name taken from sitename are attribute-encoded before
        // they go into the anchor.
        originalUrl = string.Format("<a target=\"_blank\" href=\"{0}\" title=\"去原始空间\"><img src=\"/common/images/icon/{1}.gif\" width=\"13\" height=\"13\"/></a>", HttpUtility.HtmlAttributeEncode(url), HttpUtility.HtmlAttributeEncode(sitename));
    }

    /// <summary>
    /// Builds the top-ten rank HTML from rows kept under the "MM_Rank10" cache key.
    /// </summary>
    void BindRank()
    {
        // On a cache miss, fetches 10 rows, adds an encrypted "cfid" per fid, and caches them with
        // a 10-minute absolute expiry and no sliding renewal.
        if (this.Cache["MM_Rank10"] == null)
        {
            int top = 10;
            DataTable dt = Facade.RankSystem.GetmmRank(top);
            dt.Columns.Add(new DataColumn("cfid"));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["cfid"] = encrypttools.Encrypt(dt.Rows[i]["fid"].ToString(), encrypttools.myKey);
            }
            this.Cache.Insert("MM_Rank10", dt, null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
            dt.Dispose();
        }
        // The entry is read back from the cache, and the null check covers the case where it is
        // gone by the time it is read.
        DataTable GetRank = (DataTable)this.Cache["MM_Rank10"];
        System.Text.StringBuilder strb = new System.Text.StringBuilder();

        if (GetRank != null && GetRank.Rows.Count > 0)
        {
            // Ranks 1 to 3 get large entries with head pictures (ids autoimg1 to autoimg3), and
            // only the first uses the mar_list class. Rank 4 is a text-only mar_world entry, and
            // every later rank uses mar_world2.
            for (int i = 0; i < GetRank.Rows.Count; i++)
                switch (i)
                {
                    case 0:
                        strb.Append("<div class=\"list_big mar_list\"><div class=\"list_head\">");
                        strb.AppendFormat("<a target=\"_blank\" href=\"GirlShow_fid_{0}.html\">", GetRank.Rows[i]["cfid"].ToString());
                        strb.AppendFormat("<img id=\"autoimg1\" src=\"{0}\" onerror=\"this.src='common/images/defaultpicUser.jpg'\"/></a>", HttpUtility.HtmlAttributeEncode(GetRank.Rows[i]["userheadpic"].ToString()));
                        strb.AppendFormat("<a target=\"_blank\" href=\"GirlShow_fid_{0}.html\" class=\"name_c\"><p>{1}</p></a><br /><span>{2}</span>", GetRank.Rows[i]["cfid"].ToString(), HttpUtility.HtmlEncode(GetRank.Rows[i]["nickname"].ToString()), GetRank.Rows[i]["firenum"].ToString());
                        strb.Append("</div></div>");
                        break;
                    case 1:
                        strb.Append("<div class=\"list_big mar_list2\"><div class=\"list_head\">");
                        strb.AppendFormat("<a target=\"_blank\" href=\"GirlShow_fid_{0}.html\">", GetRank.Rows[i]["cfid"].ToString());
                        strb.AppendFormat("<img  id=\"autoimg2\" src=\"{0}\" onerror=\"this.src='common/images/defaultpicUser.jpg'\"/></a>", HttpUtility.HtmlAttributeEncode(GetRank.Rows[i]["userheadpic"].ToString()));
                        strb.AppendFormat("<a target=\"_blank\" href=\"GirlShow_fid_{0}.html\" class=\"name_c\"><p>{1}</p></a><br /><span>{2}</span>", GetRank.Rows[i]["cfid"].ToString(), HttpUtility.HtmlEncode(GetRank.Rows[i]["nickname"].ToString()), GetRank.Rows[i]["firenum"].ToString());
                        strb.Append("</div></div>");
                        break;
                    case 2:
                        strb.Append("<div class=\"list_big mar_list2\"><div class=\"list_head\">");
                        strb.AppendFormat("<a target=\"_blank\" href=\"GirlShow_fid_{0}.html\">", GetRank.Rows[i]["cfid"].ToString());
                        strb.AppendFormat("<img  id=\"autoimg3\" src=\"{0}\" onerror=\"this.src='common/images/defaultpicUser.jpg'\"/></a>", HttpUtility.HtmlAttributeEncode(GetRank.Rows[i]["userheadpic"].ToString()));
                        strb.AppendFormat("<a target=\"_blank\" href=\"GirlShow_fid_{0}.html\" class=\"name_c\"><p>{1}</p></a><br /><span>{2}</span>", GetRank.Rows[i]["cfid"].ToString(), HttpUtility.HtmlEncode(GetRank.Rows[i]["nickname"].ToString()), GetRank.Rows[i]["firenum"].ToString());
                        strb.Append("</div></div>");
                        break;
                    case 3:
                        strb.AppendFormat("<div class=\"list_big2 mar_world\"><a target=\"_blank\" href=\"GirlShow_fid_{0}.html\">{1}</a>", GetRank.Rows[i]["cfid"].ToString(), HttpUtility.HtmlEncode(GetRank.Rows[i]["nickname"].ToString()));
                        strb.AppendFormat(" <span>{0}</span></div>", GetRank.Rows[i]["firenum"].ToString());
                        break;
                    default:
                        strb.AppendFormat("<div class=\"list_big2 mar_world2\"><a target=\"_blank\" href=\"GirlShow_fid_{0}.html\">{1}</a>", GetRank.Rows[i]["cfid"].ToString(), HttpUtility.HtmlEncode(GetRank.Rows[i]["nickname"].ToString()));
                        strb.AppendFormat("<span>{0}</span></div>", GetRank.Rows[i]["firenum"].ToString());
                        break;
                }
        }
        // Stays an empty string when the cached table has no rows.
        rankHtml = strb.ToString();
    }
}
