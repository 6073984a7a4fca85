/*
 * Runs a two-sided voting game: bind loads a challenger and an opponent for a position number and
 * the client address, shows both with their vote counts and split percentages, and lists up to 8
 * past polls for that address. Session["i"] holds the position; Next and Poll both move it forward
 * by one and wrap to 1 once it reaches the count from SelectPollListCount. Poll records a vote for
 * the fid in tfid before moving on.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using Common;
using System.Text;


public partial class PollGame : Page
{
    protected HtmlInputText tfid;
    protected Button btn_Next;
    protected Button btn_Poll;
    protected Module_Top2 Top1;
    protected Repeater rptFreshAlbum;
    protected HtmlForm form1;
    protected string MMChallenge = "";
    protected string MMAgainst = "";
    protected string MMmore = "";
    protected int ChallengeCount = 0;
    protected int AgainstCount = 0;
    protected int chall = 0;
    protected int again = 0;
    protected string msg = "";

    protected void Page_Load(object sender, EventArgs e)
    {

        Random ra = new Random();
        // Next's upper bound is exclusive, so result is 1 to 39.
        int result = ra.Next(1, 40);
        // A first GET shows a random pair.
        if (!IsPostBack)
        {
            bind(result);
        }
        // The session position is set only once, so on a later GET the random pair shown can
        // differ from the stored position that Next and Poll continue from.
        if (Session["i"] == null)
        {
            Session["i"] = result;
        }
    }

    protected void bind(int result)
    {

        // Prefers the X-Forwarded-For header over the direct client address.
        string ip = Request.Headers["X-Forwarded-For"] == null ? Request.UserHostAddress : Request.Headers["X-Forwarded-For"].ToString();

        StringBuilder sbright = new StringBuilder();
        StringBuilder sbleft = new StringBuilder();

        // Each challenger row overwrites ChallengeCount, so the last row's count is used for the
        // percentages.
        System.Data.DataTable dtChallenge = Facade.PopularityTopSystem.GetmmGamePoll(ip, result);
        if (dtChallenge != null && dtChallenge.Rows.Count > 0)
        {
            for (int i = 0; i < dtChallenge.Rows.Count; i++)
            {
                DataRow rowt = dtChallenge.Rows[i];
                sbleft.Append("<div class=\"pkleft\">");
                sbleft.Append("<ul class=\"one\">");
                sbleft.Append("<li class=\"pktitle\">挑战者</li>");
                sbleft.Append("<li><a target='_blank' class=\"PKimgBd\"  href=\"GirlShow_fid_" + rowt["fid"].ToString() + ".html\"><img alt='' src=\"" + rowt["acover"].ToString() + "\"/></a></li>");
                sbleft.Append("<li><a target='_blank' href=\"GirlShow_fid_" + rowt["fid"].ToString() + ".html\"><b>" + HttpUtility.HtmlEncode(rowt["nickname"].ToString()) + "</b></a></li><li>她得的票数：<i>" + rowt["countPoll"].ToString() + "</i><li><input class=\"pkbtn\" type='button' value='投票' onclick='Poll();' /></li>");
                sbleft.Append(" <input id='Hidden1' type='hidden' value=" + rowt["fid"].ToString() + " />");

                sbleft.Append("</ul></div>");
                sbleft.Append("<div class=\"pkmid\"><img class=\"pkimgbd\" alt='' src='common/images/pkimg.gif' /><p><a onclick='Next();' href='#'><img src='common/images/nextpack.gif' style='border:0px;' /></a></p></div>");

                ChallengeCount = Convert.ToInt32(rowt["countPoll"]);
            }
        }
        System.Data.DataTable dtAgainst = Facade.PopularityTopSystem.GetmmGamePollagainst(ip, result);
        if (dtAgainst != null && dtAgainst.Rows.Count > 0)
        {
            for (int i = 0; i < dtAgainst.Rows.Count; i++)
            {
                DataRow rowt = dtAgainst.Rows[i];
                // The opponent markup is appended to the same builder as the challenger, so
                // MMChallenge holds both sides and MMAgainst stays empty.
                sbleft.Append("<div class=\"pkright\">");
                sbleft.Append("<ul class=\"one\">");
                sbleft.Append("<li class=\"pktitle\">应战者</li>");
                sbleft.Append("<li><a target='_blank'  class=\"PKimgBd\"  href=\"GirlShow_fid_" + rowt["fid"].ToString() + ".html\"><img alt='' src=\"" + rowt["acover"].ToString() + "\"/></a></li>");
                sbleft.Append("<li><a target='_blank' href=\"GirlShow_fid_" + rowt["fid"].ToString() + ".html\"><b>" + HttpUtility.HtmlEncode(rowt["nickname"].ToString()) + "</b></a></li><li>她得的票数：<i>" + rowt["countPoll"].ToString() + "</i><li><input class=\"pkbtn\" type='button' value='投票' onclick='Pollagainst();' /></li>");
                sbleft.Append(" <input id='Hidden2' type='hidden' value=" + rowt["fid"].ToString() + " />");
                sbleft.Append("</ul></div>");
                AgainstCount = Convert.ToInt32(rowt["countPoll"]);
            }
        }
        //双方得票的百分比图片
        if ((ChallengeCount != 0) || (AgainstCount != 0))
        {
            // Integer percentages: 1 and 2 votes give 33 and 66. Each share is rounded down, so
            // they total 99 or 100; on 99 the opponent gets the missing point (67). Equal zero
            // counts skip the division and show 50/50.
            int a = ChallengeCount * 100 / (ChallengeCount + AgainstCount);
            int b = AgainstCount * 100 / (ChallengeCount + AgainstCount);
            if (a + b == 100)
            {
                chall = a;
                again = b;

            }
            else
            {
                chall = a;
                again = b + 1;
            }
        }
        else
        {
            chall = 50;
            again = 50;
        }
        MMChallenge = sbleft.ToString();
        MMAgainst = sbright.ToString();
        int top = 8;
        // Up to 8 past polls for this address feed rptFreshAlbum; the link text depends on whether
        // any exist.
        DataTable MoreT = Facade.PopularityTopSystem.SelectMorePoll(top, ip);
        StringBuilder sbMore = new StringBuilder();
        if (MoreT.Rows.Count > 0)
        {
            sbMore.Append("<div class=\"bitmore\" ><p><a target='_blank' href='MorePoll.aspx'>&gt;&gt;查看更多</a></p></div>");
        }
        else
        {
            sbMore.Append("<div class=\"bitmore\" ><p><a>&gt;&gt;你还没投过票</a></p></div>");
        }
        MMmore = sbMore.ToString();
        rptFreshAlbum.DataSource = MoreT;
        rptFreshAlbum.DataBind();
    }

    /// <summary>
    /// 下一组按钮点击事件
    /// </summary>
    protected void btn_Next_Click(object sender, EventArgs e)
    {
        int count = Facade.PopularityTopSystem.SelectPollListCount();
        // When the position has reached the count it wraps to 1: with a count of 40, 40 becomes 1,
        // while 39 becomes 40.
        if (Convert.ToInt32(Session["i"]) < count)
        {
            Session["i"] = Convert.ToInt32(Session["i"]) + 1;
            bind(Convert.ToInt32(Session["i"]));
        }
        else
        {
            Session["i"] = 1;
            bind(Convert.ToInt32(Session["i"]));
        }
    }

    protected void btn_Poll_Click(object sender, EventArgs e)
    {
        int fid = Convert.ToInt32(tfid.Value);
        // Records the vote under the direct client address, not the forwarded one that bind uses.
        string ip = Request.UserHostAddress;
        DateTime time = DateTime.Now;
        string date = time.ToString();

        int results = Facade.PopularityTopSystem.InsertPollUserInfo(fid, ip);
        int count = Facade.PopularityTopSystem.SelectPollListCount();
        // A result of 0 or less is treated as already voted today.
        if (results <= 0)
        {
            msg = "<script>alert('一天只能给她投一次票噢！')</script>";
            if (Convert.ToInt32(Session["i"]) < count)
            {
                Session["i"] = Convert.ToInt32(Session["i"]) + 1;
                bind(Convert.ToInt32(Session["i"]));
            }
            else
            {
                Session["i"] = 1;
                bind(Convert.ToInt32(Session["i"]));

            }
        }
        else
        {
            msg = "<script>alert('投票成功！')</script>";
            // On success a second record is stored with the current time as text.
            Facade.PopularityTopSystem.InsertUser(fid, ip, date);
            if (Convert.ToInt32(Session["i"]) < count)
            {
                Session["i"] = Convert.ToInt32(Session["i"]) + 1;
                bind(Convert.ToInt32(Session["i"]));
            }
            else
            {
                Session["i"] = 1;
                bind(Convert.ToInt32(Session["i"]));
            }

        }

    }
}
