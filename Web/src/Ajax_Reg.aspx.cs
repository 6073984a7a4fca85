/*
 * Serves two AJAX operations chosen by the numeric op parameter: returning a game share count for
 * an email, and recording a game entry whose id arrives encrypted. Each branch writes its result
 * and then ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Facade;

public partial class Ajax_Reg : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            if (Request["op"] == null)
            {
                // A missing op is answered with "-1", and Response.End stops further processing.
                Response.Write("-1");
                Response.End();
            }
            else
            {
                OpRunSwitch();
            }
        }
    }


    public void OpRunSwitch()
    {
        switch (Convert.ToInt32(Request["op"]))
        {
            case 1:
                //根据email获取游戏分享次数
                GetGamePlayTimes();
                break;
            case 2:
                InsertGameID();
                break;
        }
    }


    private void GetGamePlayTimes()
    {
        string email = Request["email"];
        // With no email the method writes nothing, so the client gets an empty body.
        if (email != null)
        {
            Response.Write(RegSystem.GetGameShareTimes(email));
            Response.End();
        }
    }



    private void InsertGameID()
    {
        string result = "0";
        string email = Request["email"].ToString();
        string encryptgameid = Request["gameid"].ToString();
        // The game id is decrypted with the shared key before it is stored, and the client's host
        // address is passed along with the email.
        string gameid = Common.encrypttools.Decrypt(encryptgameid, Common.encrypttools.myKey);
        result = PopularityTopSystem.InsertGameInfo(email, gameid, Request.UserHostAddress);
        Response.Write(result);
        Response.End();
    }
}
