/*
 * Shows one pair of entries, a challenger and an opponent, for a session-held index and takes
 * votes for them. Each entry shows a cover image, a nickname, a vote count and a vote button,
 * fetched from PopularityTopSystem by client address and index. Session["i"] holds the current
 * index: the first request stores a random value there, and the Next and Poll handlers move it one
 * step forward, wrapping back to 1 at the poll list count, before rebuilding the markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;
using System.Text;

public partial class app360_MMpk : System.Web.UI.Page
{
    /// <summary>
    /// Written into the page; after bind it holds the HTML for both panels, because both loops
    /// append to sbt.
    /// </summary>
    protected string MMChallenge = "";
    protected string MMAgainst = "";
    /// <summary>
    /// Set from countPoll on each row, so after bind it holds the last row's count, or 0 if no rows
    /// came back.
    /// </summary>
    protected int ChallengeCount = 0;
    protected int AgainstCount = 0;
    /// <summary>
    /// Script fragment the page emits after a vote, showing an alert with the outcome.
    /// </summary>
    protected string msg = "";

    protected void Page_Load(object sender, EventArgs e)
    {

        Random r = new Random();
        // Next(1,40) excludes its upper bound, so the starting index is 1 to 39.
        int result = r.Next(1,40);
        if (!this.Page.IsPostBack)
        {
            bind(result);
        }
        // Seeds the index only once per session; later loads keep the stored value.
        if (Session["i"] == null)
        {
            Session["i"] = result;
        }
    }

    protected void bind(int result)
    {
        // Prefers the X-Forwarded-For header when it exists, otherwise uses the direct client
        // address.
        string ip = Request.Headers["X-Forwarded-For"] == null ? Request.UserHostAddress : Request.Headers["X-Forwarded-For"].ToString();
        StringBuilder sbt = new StringBuilder();
        StringBuilder sba = new StringBuilder();
        DataTable dbt = PopularityTopSystem.GetmmGamePoll(ip, result);
        if (dbt != null && dbt.Rows.Count > 0)
        {
            for (int i = 0; i < dbt.Rows.Count; i++)
            {
                DataRow dr = dbt.Rows[i];

                sbt.Append("<div class=\"pkleft\">");
                sbt.Append("<ul class=\"one\">");
                sbt.Append("<li class=\"pktitle\">挑战者</li>");
                sbt.Append("<li><a class=\"PKimgBd\"><img alt='' src=\"" + HttpUtility.HtmlAttributeEncode(dr["acover"].ToString()) + "\"/></a></li>");
                sbt.Append("<li><b>" + HttpUtility.HtmlEncode(dr["nickname"].ToString()) + "</b></li><li>她得的票数：<i>" + dr["countPoll"].ToString() + "</i><li><span><input name='Submit' type='button' value='投票' onclick='Poll();' /></span</li>");
                sbt.Append(" <input id='Hidden1' type='hidden' value=" + dr["fid"].ToString() + " />");
                sbt.Append("</ul></div>");
                sbt.Append("<div class=\"pkmid\"><img class=\"pkimgbd\" src='../common/images/desktop/pkimg.png' /><p><a onclick='Next();'><img src='../common/images/desktop/nextpack.gif' style='border:0px;' /></a></p></div>");

                // Convert.ToInt32 throws if countPoll holds a non-numeric value.
                ChallengeCount = Convert.ToInt32(dr["countPoll"]);
            }
        }
        DataTable dba = PopularityTopSystem.GetmmGamePollagainst(ip, result);
        if (dba != null && dba.Rows.Count > 0)
        {
            for (int j = 0; j < dba.Rows.Count; j++)
            {
                DataRow dr = dba.Rows[j];

                sbt.Append("<div class=\"pkright\">");
                sbt.Append("<ul class=\"one\">");
                sbt.Append("<li class=\"pktitle\">应战者</li>");
                sbt.Append("<li><a class=\"PKimgBd\"><img alt='' src=\"" + HttpUtility.HtmlAttributeEncode(dr["acover"].ToString()) + "\"/></a></li>");
                sbt.Append("<li><b>" + HttpUtility.HtmlEncode(dr["nickname"].ToString()) + "</b></li><li>她得的票数：<i>" + dr["countPoll"].ToString() + "</i><li><span><input name='Submit' type='button' value='投票' onclick='Pollagainst();' /></span></li>");
                sbt.Append(" <input id='Hidden2' type='hidden' value=" + dr["fid"].ToString() + " />");
                sbt.Append("</ul></div>");

                AgainstCount = Convert.ToInt32(dr["countPoll"]);
            }
        }

        MMChallenge = sbt.ToString();
        MMAgainst = sba.ToString();


    }

    protected void btn_Next_Click(object sender, EventArgs e)
    {
        int pollcount = PopularityTopSystem.SelectPollListCount();
        // Wraps the index: with a count of 5, an index of 3 becomes 4, while an index of 5 resets
        // to 1.
        if (Convert.ToInt32(Session["i"]) < pollcount)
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
        // tfid carries the id of the entry being voted for; a non-numeric value makes Convert
        // throw before any vote is stored.
        int fid = Convert.ToInt32(tfid.Value);
        string ip = Request.UserHostAddress;
        DateTime dt = DateTime.Now;
        // Formatted with the server's current culture and then passed to InsertUser.
        string date = dt.ToString();


        int flag = PopularityTopSystem.InsertPollUserInfo(fid, ip);
        int pollcount = PopularityTopSystem.SelectPollListCount();
        // A result of zero or less from InsertPollUserInfo counts as a rejected vote. The alert
        // text tells the user they can vote for her only once a day.
        if (flag <= 0)
        {
            msg = "<script>alert('一天只能给她投一次票噢！')</script";
            // Both outcomes move to the next pair with the same wrap rule used by btn_Next_Click.
            if (Convert.ToInt32(Session["i"]) < pollcount)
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
            msg = "<script>alert('投票成功！')</script";
            // Runs only after InsertPollUserInfo reports success, so a rejected vote never writes
            // this record.
            PopularityTopSystem.InsertUser(fid, ip,date);
            if (Convert.ToInt32(Session["i"]) < pollcount)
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
