/*
 * On the first request only, fills three repeaters from the Facade layer: notices, at most five
 * show users and hot albums. BindRank then turns a cached top-ten ranking into ready-made HTML in
 * mmfirst, and TodayPics is read from the picture-count call. mmfirst and TodayPics are protected
 * fields that the page markup reads after Page_Load. The cached ranking table is shared by all
 * requests through the cache key MM_Rank10.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Web.Caching;

public partial class Index : System.Web.UI.Page
{
    protected Module_Top Top1;
    protected System.Web.UI.WebControls.Repeater rptNoticeTitle;
    protected System.Web.UI.WebControls.Repeater vipRep;
    protected System.Web.UI.WebControls.Repeater rptFreshAlbum;
    protected string adpidurl;
    /// <summary>
    /// Set only by BindRank, and only when the ranking has more than five rows, so it stays null on
    /// a fresh page otherwise.
    /// </summary>
    protected string mmfirst;
    protected string TodayPics;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding runs only on the first GET; postbacks rebuild the repeaters from view state.
        if (!Page.IsPostBack)
        {
            DataBindPage();
        }
    }
    #region ----数据绑定----
    public void DataBindPage()
    {
        rptNoticeTitle.DataSource = Facade.InfoSystem.GetNotices();
        rptNoticeTitle.DataBind();

        IList<Common.UserInfo> all5ShowUser = Facade.UserAlbum.GetAll5ShowUser();
        IList<Common.UserInfo> list = new List<Common.UserInfo>(5);
        // Counts copied users so that at most five reach vipRep. With eight users, the first five
        // are taken and the loop breaks on the sixth. With three, all three are used.
        int num1 = 0;
        foreach (Common.UserInfo userInfo in all5ShowUser)
        {
            if (num1 < 5)
            {
                list.Add(userInfo);
                ++num1;
            }
            else
                break;
        }
        vipRep.DataSource = list;
        vipRep.DataBind();

        DataTable indexHotAlbum = Facade.AlbumSystem.GetIndexHotAlbum();
        rptFreshAlbum.DataSource = indexHotAlbum;
        rptFreshAlbum.DataBind();

        BindRank();

        // Uses the element at index 1 of the returned collection, so that collection must hold at
        // least two items.
        TodayPics = Facade.AlbumSystem.GetUserAndTodayPicCount()[1].ToString();
    }

    private void BindRank()
    {
        // The ranking is built at most once per cache lifetime and then shared by every request
        // until the entry expires or is evicted.
        if (Cache["MM_Rank10"] == null)
        {
            const int topCounter = 10;
            DataTable mmRank = Facade.RankSystem.GetmmRank(topCounter);
            // Adds the encrypted form of fid as column cfid; the profile links below use cfid, not
            // fid.
            mmRank.Columns.Add(new DataColumn("cfid"));
            for (int i = 0; i < mmRank.Rows.Count; i++)
            {
                mmRank.Rows[i]["cfid"] = Common.encrypttools.Encrypt(mmRank.Rows[i]["fid"].ToString(), Common.encrypttools.myKey);
            }
            // Absolute expiry 60 minutes after insertion; reads do not extend it.
            Cache.Insert("MM_Rank10", mmRank, null, DateTime.Now.AddMinutes(60), System.Web.Caching.Cache.NoSlidingExpiration);
            mmRank.Dispose();
        }

        DataTable dt = (DataTable)Cache["MM_Rank10"];
        // Rows 0 to 4 are rendered, yet the method returns when there are five or fewer rows. Ten
        // cached rows render; five render nothing.
        if (dt.Rows.Count <= 5)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();

        // Row 0 gets the large block with the head picture. The nickname goes through
        // Server.HtmlEncode; cfid, Acount and fireNum are formatted directly into the markup.
        sb.AppendFormat(@"
<div class='list_big mar_list'>
    <div class='list_head'>
        <a target='_blank' href='/GirlShow_fid_{0}.html'>
            <img id='autoimg1'  class='out_bq' src='{1}'
                width='50' height='50' /></a><a target='_blank' href='GirlShow_fid_{0}.html'
                    class='name_c'><p>
                        <br />
                      {2}</p>
                </a>
    </div>
    <div class='new_following'>
        {3}</div>
    <div class='new_following'>
        <span class='fs_12'>{4}</span></div>
</div>
", dt.Rows[0]["cfid"], dt.Rows[0]["userheadpic"], Server.HtmlEncode(dt.Rows[0]["nickname"].ToString()), dt.Rows[0]["Acount"], dt.Rows[0]["fireNum"]);
        // Row 1 uses the list_big2 mar_world block, which has no picture.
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
", dt.Rows[1]["cfid"], Server.HtmlEncode(dt.Rows[1]["nickname"].ToString()), dt.Rows[1]["Acount"], dt.Rows[1]["fireNum"]);
        // Rows 2, 3 and 4 share the mar_world2 block, so rows 5 to 9 of the ten cached rows are
        // never shown.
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
", dt.Rows[i]["cfid"], Server.HtmlEncode(dt.Rows[i]["nickname"].ToString()), dt.Rows[i]["Acount"], dt.Rows[i]["fireNum"]);
        }

        mmfirst = sb.ToString();
    }
    #endregion
}
