/*
 * Performs a "ding" (op 1) or a favourite (op 2) on an album whose id arrives encrypted in aid,
 * and leaves the outcome in info for the page markup. Page_Load checks that both parameters exist,
 * CheckLogin fills the user fields and the decrypted album id, and RunSwitch then calls the
 * matching action. On success an optional fb parameter names a parent-frame function, which is
 * emitted as a script call in front of the message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Facade;
using System.Text.RegularExpressions;

public partial class FrameDing : System.Web.UI.Page
{
    /// <summary>
    /// Text or markup rendered by the page; it stays empty when op matches no case or the client
    /// address is empty.
    /// </summary>
    protected string info = "";

    protected string userid = "";

    /// <summary>
    /// Zero means no logged-in user; both actions branch on it.
    /// </summary>
    protected int useridx = 0;

    //1为顶, 2为收藏
    protected int op = 0;

    protected int aid = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            if (js.GetQuertString("op") == null || js.GetQuertString("aid") == null)
            {
                info = "参数不全!";
            }
            else
            {
                CheckLogin();
            }
        }
    }
    private void CheckLogin()
    {
        userid = Common.MediaUtil.ReturnUserIDX().ToString();
        useridx = Common.MediaUtil.ReturnUserIDX();
        op = Convert.ToInt32(js.GetQuertString("op"));
        // aid must decrypt to an integer string, or Convert.ToInt32 throws.
        aid = Convert.ToInt32(Common.encrypttools.Decrypt(js.GetQuertString("aid").ToString(), Common.encrypttools.myKey));
        RunSwitch();
    }

    public void RunSwitch()
    {
        switch (op)
        {
            case 1:
                //执行顶操作
                ActionInsertDing();
                break;
            case 2:
                //执行收藏操作
                ActionInsertFav();
                break;
        }
    }
    /// <summary>
    /// 执行顶操作
    /// </summary>
    private void ActionInsertDing()
    {
        string headurl = Common.MediaUtil.ReturnUserPhoto();
        if (headurl.Trim() == "")
        {
            headurl = "http://image0.portal.example/nophoto.jpg";
        }
        // An empty client address returns early and leaves info empty.
        string ip = Request.UserHostAddress.Trim();
        if (ip == string.Empty)
        {
            return;
        }
        if (useridx == 0)
        {
            // Anonymous visitors pass their address to ActionInsertDing as the user id.
            userid = ip;
        }
        int result = ActionSystem.ActionInsertDing(aid, userid, headurl);
        // A result of 0 is shown as "already done"; the red message is worded per address for
        // anonymous visitors and per user for logged-in ones.
        if (result == 0)
        {
            info = useridx == 0 ? "<span style=\"color:#ff0000;\">今日已经顶过了，每日同一相册一个IP只能顶一次!</span>" : "<span style=\"color:#ff0000;\">您今日已经顶过了，每日同一相册只能顶一次!</span>";
        }
        else
        {
            // fb is echoed into the script only when it looks like an identifier path (letters,
            // digits, "_", "$" and dots, not starting with a digit or dot), for example "reload"
            // or "a.b".
            if (js.GetQuertString("fb") != null && Regex.IsMatch(js.GetQuertString("fb").ToString(), @"^[A-Za-z_$][\w$.]*$"))
            {
                info = "<script type=\"text/javascript\">parent." + js.GetQuertString("fb").ToString() + "();</script>顶成功! 该相册增加火点1点!";
            }
            else
            {
                info = "顶成功! 该相册增加火点1点!";
            }
        }
    }

    /// <summary>
    /// 执行收藏操作
    /// </summary>
    private void ActionInsertFav()
    {
        if (useridx == 0)
        {
            // Anonymous users go to the login frame with this page's absolute URL, URL-encoded, in
            // go, so they can return after logging in.
            string backkey = Server.UrlEncode(HttpContext.Current.Request.Url.AbsoluteUri);
            js.Redirct("FrameLogin.aspx?go=" + backkey);
        }
        else
        {
            string headurl = Common.MediaUtil.ReturnUserPhoto();
            if (headurl.Trim() == "")
            {
                headurl = "http://image0.portal.example/nophoto.jpg";
            }
            // Unlike a ding, a favourite always uses the logged-in user's id, because anonymous
            // users never reach this call.
            int result = ActionSystem.ActionInsertFav(aid, userid, headurl);
            if (result == 0)
            {
                info = "<span style=\"color:#ff0000;\">您已经收藏过该相册!</span>";
            }
            else
            {
                if (js.GetQuertString("fb") != null && Regex.IsMatch(js.GetQuertString("fb").ToString(), @"^[A-Za-z_$][\w$.]*$"))
                {
                    info = "<script type=\"text/javascript\">parent." + js.GetQuertString("fb").ToString() + "();</script>收藏成功！该相册增加火点5点！";
                }
                else
                {
                    info = "收藏成功！该相册增加火点5点！";
                }
            }
        }
    }
}
