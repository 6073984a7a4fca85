/*
 * Fills the front page on first load. It builds a login or welcome block, binds repeaters for
 * changing pictures, notices, up to five random members and hot albums, renders a top-five
 * popularity block and reads today's picture count. The ranking table is built once, with an
 * encrypted id column added, and kept in the page cache for an hour, so most requests only render
 * HTML from it.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;

public partial class TempFunction : System.Web.UI.Page
{

    #region 页面变量
    protected string adpidurl;
    protected string mmfirst;
    protected string TodayPics;
    protected string landinfo;
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            DataBindPage();
        }
    }


    public void DataBindPage()
    {
        // A value of 0 means no logged-in user, who gets register and login links instead of the
        // name, photo and logout link.
        int useridx = Common.MediaUtil.ReturnUserIDX();
        if (useridx == 0)
        {
            landinfo = "<a href='RegMember.aspx' class='bt_login'><span class='one'>注册</span></a><a href='#@' onclick='loginLand();' class='bt_login' style='margin-left: 20px;'><span class='one two'>登录</span></a>";
        }
        else
        {
            landinfo = string.Format("<div class='fleft'><img src='{1}' width='50' height='50' class='out_bq' /></div><div class='fleft login_name'>您好，<br /><a href='my_space.aspx'>{0}</a>  <a href='LoginOut.aspx'>退出</a></div>", Common.MediaUtil.ReturnMyname(), Common.MediaUtil.ReturnUserPhoto());
        }
        rptView.DataSource = Facade.InfoSystem.DefaultChangePic();
        rptView.DataBind();
        rptNoticeTitle.DataSource = Facade.InfoSystem.GetNotices();
        rptNoticeTitle.DataBind();
        IList<Common.UserInfo> userList = Facade.UserAlbum.GetAll5ShowUser();
        IList<Common.UserInfo> userNew = new List<Common.UserInfo>(5);
        // rad returns distinct indexes into userList, so up to five different members are shown in
        // random order; with fewer than five users, all of them are shown.
        int[] vipUser = rad(userList.Count);
        foreach (int t in vipUser)
        {
            userNew.Add(userList[t]);
        }
        vipRep.DataSource = userNew;
        vipRep.DataBind();
        DataTable tableHotNew = Facade.AlbumSystem.GetIndexHotAlbum();
        rptFreshAlbum.DataSource = tableHotNew;
        rptFreshAlbum.DataBind();
        BindRank();
        // Element 1 of the returned pair is the one shown as today's picture count.
        TodayPics = Facade.AlbumSystem.GetUserAndTodayPicCount()[1].ToString();
    }

    /// <summary>
    /// 生成5个随机数
    /// </summary>
    /// <returns>不重复的5个随机数数组</returns>
    private int[] rad(int number)
    {
        // Picks Math.Min(5, number) distinct values from 0 to number-1 by rejection: a value
        // already in hs is thrown away and the same slot is drawn again. E.g. number 3 gives some
        // order of 0, 1 and 2, and number 0 gives an empty array without entering the loop.
        Hashtable hs = new Hashtable();
        Random rd = new Random();
        int[] rad = new int[Math.Min(5, number)];
        int j = 0;
        while (j < rad.Length)
        {
            //从索引数减去1中随机出一个数
            int k = rd.Next(number);

            if (!hs.Contains(k))
            {
                hs.Add(k, k);
                rad[j] = k;
            }
            else
            {
                // Cancels the increment below so the same slot is filled on the next draw.
                j--;
            }
            j++;
        }
        return rad;
    }

    private void BindRank()
    {
        // Cached for 60 minutes absolute and shared by all requests. The added cfid column holds
        // each row's fid encrypted, and that value is what the GirlShow links below use.
        if (this.Cache["MM_Rank10"] == null)
        {
            int Size = 10;
            DataTable dt = Facade.RankSystem.GetmmRank(Size);
            dt.Columns.Add(new DataColumn("cfid"));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["cfid"] = Common.encrypttools.Encrypt(dt.Rows[i]["fid"].ToString(), Common.encrypttools.myKey);
            }
            Cache.Insert("MM_Rank10", dt, null, DateTime.Now.AddMinutes(60), System.Web.Caching.Cache.NoSlidingExpiration);
            dt.Dispose();
        }
        DataTable dtv = (DataTable)Cache["MM_Rank10"];
        // Rendering reads rows 0 to 4, and the method returns unless there are at least six rows,
        // leaving mmfirst unset.
        if (dtv.Rows.Count <= 5)
        {
            return;
        }
        #region 拼html
        StringBuilder sb = new StringBuilder();
        // Row 0 is the leader and the only entry shown with a head picture. Row 1 uses a text-only
        // layout with its own margin class, and rows 2 to 4 share a third layout.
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
", dtv.Rows[0]["cfid"], dtv.Rows[0]["userheadpic"], HttpUtility.HtmlEncode(dtv.Rows[0]["nickname"].ToString()), dtv.Rows[0]["Acount"], dtv.Rows[0]["fireNum"]);


        sb.AppendFormat(@"
<div class='list_big2 mar_world'>
    <div class='list_head'>
        <a target='_blank' href='GirlShow_fid_{0}.html'><p>{1}</p></a>
    </div>
    <div class='new_following'>
        {2}</div>
    <div class='new_following'>
        <span class='fs_12'>{3}</span></div>
</div>
", dtv.Rows[1]["cfid"], HttpUtility.HtmlEncode(dtv.Rows[1]["nickname"].ToString()), dtv.Rows[1]["Acount"], dtv.Rows[1]["fireNum"]);
        for (int i = 2; i < 5; i++)
        {
            sb.AppendFormat(@"
<div class='list_big2 mar_world2'>
    <div class='list_head'>
        <a target='_blank' href='GirlShow_fid_{0}.html'><p>{1}</p></a>
    </div>
    <div class='new_following'>
        {2}</div>
    <div class='new_following'>
        <span class='fs_12'>{3}</span></div>
</div>
", dtv.Rows[i]["cfid"], HttpUtility.HtmlEncode(dtv.Rows[i]["nickname"].ToString()), dtv.Rows[i]["Acount"], dtv.Rows[i]["fireNum"]);
        }
        #endregion
        mmfirst = sb.ToString();
    }
}
