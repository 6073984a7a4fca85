/*
 * Records game visits that arrive through an encrypted game id in the query string, and builds the
 * share link for the page. When both email and gameid are present, the visitor is logged against
 * the decrypted game once per email and IP pair. When only gameid is present, the visit counts as
 * a friend's share, unless the IP belongs to the game's owner or has already been recorded for
 * that game. Requests without a gameid are redirected to the site root. The msg and url fields
 * carry the outcome to the page markup.
 */
using System;
using System.Web;
using Facade;
using System.Data.SqlClient;
using System.Collections;
/// <summary>
///Page_PictureGame 的摘要说明
/// </summary>
public partial class PictureGame: System.Web.UI.Page
{
    protected string sEmail;
    protected string url = "";
    protected string msg = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        string gameId="";//游戏ID
        string gameId1 = "";//游戏ID
        string ipById = "";
        string ip = "";

        if (!Page.IsPostBack)
        {
              ip = Request.UserHostAddress;//访问IP

            // QueryString lookups ignore case, so the "Email" key read on the next line returns
            // the same value this "email" check tests.
            if (Request.QueryString["email"] != null && Request.QueryString["gameid"] != null)//邮件来访
            {
                sEmail=Request.QueryString["Email"].ToString();
                gameId = Request.QueryString["gameid"].ToString();
                gameId1 = Common.encrypttools.Decrypt(Request.QueryString["gameid"], Common.encrypttools.myKey);
                // A zero count means this email and IP pair has not been recorded yet, so the
                // insert below runs at most once per pair.
                int iEmail = PopularityTopSystem.UserCount(sEmail, Request.UserHostAddress.ToString());
                if (iEmail == 0)
                {
                    PopularityTopSystem.InsertGameInfo(sEmail, gameId1, Request.UserHostAddress);
                }
                url = "http://www.pictureshow.example/PictureGame.aspx?gameid=" + gameId;
            }
            else if (Request.QueryString["email"] == null && Request.QueryString["gameid"] != null)//网站分享来访
            {
                ArrayList list = new ArrayList();
                gameId = Request.QueryString["gameid"].ToString();
                gameId1 = Common.encrypttools.Decrypt(Request.QueryString["gameid"], Common.encrypttools.myKey);
                list = PopularityTopSystem.GetIpByGameID(gameId1);
                ipById = PopularityTopSystem.GetIpById(gameId1);
                // GetIpById gives the IP stored for the game itself; a match means the visitor is
                // sharing with themselves, and nothing is recorded.
                if (ipById == ip)
                {
                    msg = "<script>alert('不能分享给自己！您当前的IP是" + HttpUtility.JavaScriptStringEncode(ip) + "')</script>";
                }
                else
                {
                    // list holds the IPs already recorded for this game, so each IP adds to the
                    // game's count only once.
                    if (list.Contains(ip))
                    {
                        msg = "<script>alert('不让朋友重复刷新游戏！您当前的IP是" + HttpUtility.JavaScriptStringEncode(ip) + "')</script>";
                    }
                    else
                    {
                        PopularityTopSystem.insertGameFriend(gameId1, ip);
                        PopularityTopSystem.updateGameInfo(gameId1);
                    }
                }
            }
            else
            {
                // Redirect ends the response here, so the url assignment below is not reached in
                // this case.
                Response.Redirect("/");
            }
            // gameId is still the encrypted value from the query string, so the link carries the
            // id in the form it arrived in.
            url = "http://www.pictureshow.example/PictureGame.aspx?gameid=" + gameId;
        }
    }
}
