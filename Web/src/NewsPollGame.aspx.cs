/*
 * Records one vote for the fid query value against the client IP. It then redirects to
 * PollGame.aspx, leaving the result message in session state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class NewsPollGame : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (js.GetQuertString("fid") != null)
        {
            int frendid = Convert.ToInt32(js.GetQuertString("fid"));
            //获取ip
            string userIp = Request.UserHostAddress;

            Session["j"] = Session["i"];
            int rowchange = Facade.PopularityTopSystem.InsertPollUserInfo(frendid, userIp);
            // A row count of zero or less means the vote was already cast; each outcome stores its
            // message under a different key, msg or msg2.
            if (rowchange <= 0)
            {
                Session["msg"] = "一天只能为她投一次票噢！";
                Response.Redirect("PollGame.aspx");


            }
            else
            {
                Session["msg2"] = "投票成功！";
                Response.Redirect("PollGame.aspx");
            }
        }
    }
}
