/*
 * Renders a head-to-head voting pair and records votes. bind(index) fetches the challenger and
 * opponent rows at that index for the caller's IP and writes their markup and vote counts into
 * protected fields for the page markup. Session["i"] holds the current index; Next and Poll
 * advance it and wrap back to 1 once it reaches SelectPollListCount. A vote goes through
 * InsertPollUserInfo and, if that succeeds, InsertUser. Either outcome moves on to the next pair.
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

public partial class appqq_MMpk : System.Web.UI.Page
{
    protected string MMChallenge = "";
    protected string MMAgainst = "";
    /// <summary>
    /// Vote count of the last challenger row bound, or 0 when no row came back; AgainstCount does
    /// the same for the opponent.
    /// </summary>
    protected int ChallengeCount = 0;
    protected int AgainstCount = 0;
    /// <summary>
    /// Alert script emitted after a vote; empty otherwise.
    /// </summary>
    protected string msg = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        Random r = new Random();
        // Next(1, 40) excludes 40, so the first pair shown is at a random index from 1 to 39.
        int ir = r.Next(1, 40);
        if (!this.Page.IsPostBack)
        {
            bind(ir);

        }
        // Session["i"] is seeded only when missing. A returning session keeps its earlier index
        // even though the first render used the new random one, and Next and Poll continue from
        // the session value.
        if (Session["i"] == null)
        {
            Session["i"] = ir;
        }
    }


    protected void bind(int result)
    {

        string ip = Request.UserHostAddress;
        StringBuilder sb = new StringBuilder();
        StringBuilder sbB = new StringBuilder();

        DataTable dt = Facade.PopularityTopSystem.GetmmGamePoll(ip, result);
        if (dt != null && dt.Rows.Count > 0)
        {

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                sb.Append("<div class=\"pkleft\">");
                sb.Append("<ul class=\"one\">");
                sb.Append("<li class=\"pktitle\">挑战者</li>");
                sb.Append("<li><a class=\"PKimgBd\"><img alt='' src=\"" + HttpUtility.HtmlAttributeEncode(dr["acover"].ToString()) + "\"/></a></li>");
                sb.Append("<li><b>" + HttpUtility.HtmlEncode(dr["nickname"].ToString()) + "</b></li><li>她得的票数：<i>" + dr["countPoll"].ToString() + "</i><li><span><input name='Submit' type='button' value='投票' onclick='Poll();' /></span></li>");
                sb.Append(" <input id='Hidden1' type='hidden' value=" + dr["fid"].ToString() + " />");
                sb.Append("</ul></div>");
                sb.Append("<div class=\"pkmid\"><img class=\"pkimgbd\" src='../common/images/desktop/pkimg.png' /><p><a onclick='Next();'><img src='../common/images/desktop/nextpack.gif' style='border:0px;' /></a></p></div>");

                // This is overwritten for each row, so with several rows the last row's count
                // remains.
                ChallengeCount = Convert.ToInt32(dr["countPoll"]);

            }
        }


        DataTable dtB = Facade.PopularityTopSystem.GetmmGamePollagainst(ip, result);
        if (dtB != null && dtB.Rows.Count > 0)
        {

            for (int i = 0; i < dtB.Rows.Count; i++)
            {
                DataRow dr = dtB.Rows[i];
                // The opponent block is also appended to sb. MMChallenge therefore holds both
                // columns, and MMAgainst, built from sbB, is always empty.
                sb.Append("<div class=\"pkright\">");
                sb.Append("<ul class=\"one\">");
                sb.Append("<li class=\"pktitle\">应战者</li>");
                sb.Append("<li><a class=\"PKimgBd\"><img alt='' src=\"" + HttpUtility.HtmlAttributeEncode(dr["acover"].ToString()) + "\"/></a></li>");
                sb.Append("<li><b>" + HttpUtility.HtmlEncode(dr["nickname"].ToString()) + "</b></li><li>她得的票数：<i>" + dr["countPoll"].ToString() + "</i><li><span><input name='Submit' type='button' value='投票' onclick='Pollagainst();' /></span></li>");
                sb.Append(" <input id='Hidden2' type='hidden' value=" + dr["fid"].ToString() + " />");
                sb.Append("</ul></div>");

                AgainstCount = Convert.ToInt32(dr["countPoll"]);

            }
        }
        MMChallenge = sb.ToString();
        MMAgainst = sbB.ToString();

    }

    protected void btn_Next_Click(object sender, EventArgs e)
    {
        int countcount = Facade.PopularityTopSystem.SelectPollListCount();

        // Wraps at the end: with 10 pairs, index 9 becomes 10 and index 10 goes back to 1. A
        // missing session value converts to 0 and advances to 1.
        if (Convert.ToInt32(Session["i"]) < countcount)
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
        // tfid is the hidden field posted with the vote; its value must parse as an integer.
        int fid = Convert.ToInt32(tfid.Value);

        string ip = Request.UserHostAddress;
        DateTime time = DateTime.Now;
        string date = time.ToString();
        int results = Facade.PopularityTopSystem.InsertPollUserInfo(fid, ip);
        int countcount = Facade.PopularityTopSystem.SelectPollListCount();
        // A result of 0 or less is treated as a rejected vote and answered with the once-per-day
        // alert; the pair still advances.
        if (results <= 0)
        {
            msg = "<script>alert('一天只能给她投一次票噢！')</script>";
            if (Convert.ToInt32(Session["i"]) < countcount)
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
            // Only a successful vote also records the IP, with the current time formatted in the
            // server culture.
            int results2 = Facade.PopularityTopSystem.InsertUser(fid, ip, date);
            if (Convert.ToInt32(Session["i"]) < countcount)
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
