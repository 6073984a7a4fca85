/*
 * Renders the home page. On load it decides whether a visitor is logged in, fills the profile
 * fields and toggles the login panel (divlog) and the status panel (dstate), then binds the
 * rotating pictures, featured users, hot albums, ranking HTML and today's picture count. The login
 * button handler checks that both inputs are non-empty and encrypts the password with the shared
 * key. It then calls the member login with the client address and, on success, writes an encrypted
 * cookie and redirects back to Default.aspx. Ranking data is cached application-wide for sixty
 * minutes.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Common;
using System.Collections.Generic;

public partial class _Default : System.Web.UI.Page {

    #region 页面属性

    public string fid;
    public string suid;
    public string userheadpic;
    public string nickname;
    protected string msg = "";
    protected string landinfo;
    #endregion

    /// <summary>
    /// Both bind steps share one catch that discards the exception. A throw inside DataBindPage
    /// therefore also skips DataBindSource.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        try {
            DataBindPage();
            DataBindSource();
        }
        catch (Exception) {
        }
        if (!String.IsNullOrEmpty(userName.Value.Trim()) && !String.IsNullOrEmpty(password.Value.Trim())) {
            string username = MediaUtil.htmlReplace(Server.HtmlEncode(userName.Value.Trim()));
            string pwd = encrypttools.Encrypt(password.Value.Trim(), encrypttools.myKey);
        }
    }

    #region DataBind

    public void DataBindPage()
    {
        int renrenid = 0;
        try
        {
            // A missing or non-numeric renrenid falls back to 0, which the checks below treat as
            // no linked account.
            renrenid = Convert.ToInt32(js.GetQuertString("renrenid"));
        }
        catch
        {
            renrenid = 0;
        }

        int userid = MediaUtil.ReturnUserIDX();
        // A renrenid is kept only when a site user is logged in and the linked member's UserIDX
        // equals that user. For example, renrenid 5 mapping to user 12 while user 7 is logged in
        // is reset to 0.
        if (renrenid != 0 && (userid == 0 || Facade.RenRenSystem.GetMemberNoRegInfoByRenRenUid(renrenid).UserIDX != userid))
            renrenid = 0;
        if (userid != 0 || renrenid != 0)
        {
            divlog.Visible = false;
            dstate.Visible = true;
            if (renrenid != 0)
            {
                MemberInfo mem = Facade.RenRenSystem.GetMemberNoRegInfoByRenRenUid(renrenid);
                fid = mem.UserIDX.ToString();
                userheadpic = mem.UserPhoto;
                nickname = mem.NickName;

            }
            else
            {
                // Without a linked account, the profile comes from a lookup by the session email.
                // Rows[0] assumes that lookup returns at least one row.
                string email = MediaUtil.ReturnUserEmail();
                DataTable dt = Facade.UserSystem.GetSiteUserByEmail(email);
                fid = dt.Rows[0]["fid"].ToString();
                userheadpic = dt.Rows[0]["userheadpic"].ToString();
                nickname = dt.Rows[0]["nickname"].ToString();
            }
        }
        else
        {
            divlog.Visible = true;
            dstate.Visible = false;
        }
    }
    public void DataBindSource()
    {
        rptView.DataSource = Facade.InfoSystem.DefaultChangePic();
        rptView.DataBind();

        IList<UserInfo> hotUsers = Facade.UserAlbum.GetAll5ShowUser();
        IList<UserInfo> indexHotUsers = new List<UserInfo>(5);
        // rad returns up to five distinct indexes. With 3 hot users all three are shown in random
        // order; with 20 users, five random ones are shown.
        int[] numArray = rad(hotUsers.Count);
        foreach (int i in numArray)
        {
            indexHotUsers.Add(hotUsers[i]);
        }
        vipRep.DataSource = indexHotUsers;
        vipRep.DataBind();

        DataTable hotAlbumData1 = Facade.AlbumSystem.GetIndexHotAlbum();
        rptFreshAlbum.DataSource = hotAlbumData1;
        rptFreshAlbum.DataBind();

        BindRank();

        // Only element 1 of the returned collection is shown as today's count.
        TodayPics = Facade.AlbumSystem.GetUserAndTodayPicCount()[1].ToString();
    }
    #endregion
    #region 随机算法
    /// <summary>
    /// Returns Math.Min(number, 5) distinct values in [0, number). The Hashtable records values
    /// already drawn, and a repeat decrements i so the same slot is drawn again. When number is 0
    /// the array is empty and Random.Next is never called.
    /// </summary>
    private int[] rad(int number)
    {
        Hashtable ht = new Hashtable();
        Random random = new Random();
        int[] returnData = new int[Math.Min(number, 5)];
        for (int i = 0; i < returnData.Length; i++)
        {
            int num = random.Next(number);
            if (!ht.Contains(num))
            {
                ht.Add(num, num);
                returnData[i] = num;
            }
            else
            {
                i--;
            }
        }
        return returnData;
    }
    #endregion
    protected string mmfirst;
    private void BindRank()
    {
        // The table is built only on a cache miss. It gains a cfid column holding the encrypted
        // fid, and the profile links below use cfid rather than fid. The entry expires sixty
        // minutes after insertion, with no sliding renewal.
        if (Cache["MM_Rank10"] == null)
        {
            int count = 10;
            DataTable dt = Facade.RankSystem.GetmmRank(count);
            dt.Columns.Add(new DataColumn("cfid"));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["cfid"] = encrypttools.Encrypt(dt.Rows[i]["fid"].ToString(), encrypttools.myKey);
            }
            Cache.Insert("MM_Rank10",dt, null, DateTime.Now.AddMinutes(60), System.Web.Caching.Cache.NoSlidingExpiration);
            dt.Dispose();
        }
        DataTable mmranks = (DataTable)Cache["MM_Rank10"];

        // Rows 0 to 4 are read below, so at least six rows are required. With five or fewer, the
        // method returns early and mmfirst is left unassigned.
        if (mmranks.Rows.Count <= 5)
        {
            return;
        }
        
        StringBuilder sb=new StringBuilder();

        // Row 0 gets the large block with an avatar, row 1 a second style, and rows 2 to 4 a third
        // margin class. Only nicknames are HTML-encoded; the other values are inserted as stored.
        sb.AppendFormat(@"
<div class='list_big mar_list'>
    <div class='list_head'>
        <a target='_blank' href='GirlShow_fid_{0}.html'>
            <img id='autoimg1'  class='out_bq' src='{1}'
                width='50' height='50' /></a><a target='_blank' href='GirlShow_fid_{0}.html'
                    class='name_c'>{2}
                </a>
    </div>
    <div class='new_following'>
        {3}</div>
    <div class='new_following'>
        <span class='fs_12'>{4}</span></div>
</div>
", mmranks.Rows[0]["cfid"], mmranks.Rows[0]["userheadpic"],HttpUtility.HtmlEncode(mmranks.Rows[0]["nickname"].ToString()),mmranks.Rows[0]["Acount"],mmranks.Rows[0]["fireNum"]);

        sb.AppendFormat(@"
<div class='list_big2 mar_world'>
    <div class='list_head'>
        <a target='_blank' href='GirlShow_fid_{0}.html'>{1}</a>
    </div>
    <div class='new_following'>
        {2}</div>
    <div class='new_following'>
        <span class='fs_12'>{3}</span></div>
</div>
", mmranks.Rows[1]["cfid"], HttpUtility.HtmlEncode(mmranks.Rows[1]["nickname"].ToString()), mmranks.Rows[1]["Acount"], mmranks.Rows[1]["fireNum"]);

        for (int i = 2; i < 5; i++)
        {
            sb.AppendFormat(@"
<div class='list_big2 mar_world2'>
    <div class='list_head'>
        <a target='_blank' href='GirlShow_fid_{0}.html'>{1}</a>
    </div>
    <div class='new_following'>
        {2}</div>
    <div class='new_following'>
        <span class='fs_12'>{3}</span></div>
</div>
", mmranks.Rows[i]["cfid"], HttpUtility.HtmlEncode(mmranks.Rows[i]["nickname"].ToString()), mmranks.Rows[i]["Acount"], mmranks.Rows[i]["fireNum"]);
        }
        mmfirst = sb.ToString();
    }

    protected string TodayPics;

    protected void ImageButton_Click(object sender, ImageClickEventArgs e) {
        string username = "";
        string pwd = "";

        if (!String.IsNullOrEmpty(userName.Value.Trim()) && !String.IsNullOrEmpty(password.Value.Trim())) {
            username = MediaUtil.htmlReplace(Server.HtmlEncode(userName.Value.Trim()));
            pwd = encrypttools.Encrypt(password.Value.Trim(), encrypttools.myKey);
        }
        else {
            // Page_Load has already run for this postback. Each failure path still rebinds the
            // sources, sets msg to an alert script and shows the login panel again.
            DataBindSource();
            msg = "<script>alert('用户名或密码不能为空！')</script>";
            divlog.Visible = true;
            dstate.Visible = false;
            return;
        }

        // The client address is the X-Forwarded-For header when present, otherwise
        // UserHostAddress.
        string ip = Request.Headers["X-Forwarded-For"] == null ? Request.UserHostAddress : Request.Headers["X-Forwarded-For"].ToString();
        MemberInfo mem = Facade.MemberSystem.MemberLoginWeb(username, pwd, ip);

        // A UserIDX of 0 marks a failed login.
        if (mem.UserIDX == 0) {
            DataBindSource();
            msg = "<script>alert('登陆失败,用户名或密码不对！')</script>";
            divlog.Visible = true;
            dstate.Visible = false;
        }
        else {
            divlog.Visible = false;
            dstate.Visible = true;

            //加载用户信息
            DataTable data = Facade.UserSystem.GetSiteUserByEmail(username);
            // These profile values come from looking up the entered user name as an email, and
            // Rows[0] assumes a match.
            fid = data.Rows[0]["fid"].ToString();
            suid = data.Rows[0]["s_uid"].ToString();
            userheadpic = data.Rows[0]["userheadpic"].ToString();
            nickname = data.Rows[0]["nickname"].ToString();

            HttpCookie user = new HttpCookie("C_info");
            // The cookie value is UserIDX, NickName, UserEmail and UserPhoto joined by commas,
            // then encrypted with the same key. No expiry is set, so the cookie lasts only for the
            // browser session.
            string cvalue = "{0},{1},{2},{3}";
            cvalue = string.Format(cvalue, mem.UserIDX, mem.NickName, mem.UserEmail, mem.UserPhoto);
            user.Value = encrypttools.Encrypt(cvalue, encrypttools.myKey);
            Response.AppendCookie(user);

            // Response.Redirect ends this response, so the fields set above are not rendered. The
            // next request works out the login state again in DataBindPage.
            Response.Redirect("Default.aspx");
        }
    }
}
