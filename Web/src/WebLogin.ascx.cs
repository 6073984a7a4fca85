/*
 * Login box control that switches between the panel shown to anonymous visitors (divlog) and the
 * signed-in panel (dstate), and fills fid, suid, userheadpic and nickname from the site user
 * record. Page_Load always runs CheackLogin first. On a login postback, the panels therefore show
 * the old state until ImageButton1_Click sets them again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Module_WebLogin : System.Web.UI.UserControl
{
    public string fid;
    public string suid;
    public string userheadpic;
    public string nickname;
    protected string msg = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        CheackLogin();
    }

    private void CheackLogin()
    {
        int UserVal = Common.MediaUtil.ReturnUserIDX();
        if (UserVal == 0)
        {
            divlog.Visible = true;
            dstate.Visible = false;
        }
        else
        {
            divlog.Visible = false;
            dstate.Visible = true;

            string USEREMAIL = Common.MediaUtil.ReturnUserEmail();
            DataTable dt = Facade.UserSystem.GetSiteUserByEmail(USEREMAIL);
            // Reads the first row; a signed-in user must have a site user record for this email.
            fid = dt.Rows[0]["fid"].ToString();
            suid = dt.Rows[0]["s_uid"].ToString();
            userheadpic = dt.Rows[0]["userheadpic"].ToString();
            nickname = dt.Rows[0]["nickname"].ToString();
        }
    }
    protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string name = "";
        string pwd = "";
        if (!string.IsNullOrEmpty(userName.Value.Trim()) && !string.IsNullOrEmpty(password.Value.Trim()))
        {
            // The name is HTML-encoded and passed through htmlReplace, and the password is
            // encrypted with myKey. MemberLoginWeb receives these transformed values, not the raw
            // input.
            name = Common.MediaUtil.htmlReplace(Server.HtmlEncode(userName.Value.Trim()));
            pwd = Common.encrypttools.Encrypt(password.Value.Trim(), Common.encrypttools.myKey);

        }
        else
        {
            msg = "<script>alert('用户名或密码不能为空！')</script>";
            return;
        }

        string ip = Request.UserHostAddress;
        Common.MemberInfo memInfo = Facade.MemberSystem.MemberLoginWeb(name, pwd, ip); 
        // A UserIDX of 0 signals a failed login.
        if (memInfo.UserIDX == 0)
        {
            msg = "<script>alert('登陆失败,用户名或密码不对！')</script>";
            divlog.Visible = true;
            dstate.Visible = false;
        }
        else
        {

            
          
            {
                divlog.Visible = false;
                dstate.Visible = true;

                // The transformed login name is used as the email key for the profile lookup.
                DataTable dt = Facade.UserSystem.GetSiteUserByEmail(name);
                fid = dt.Rows[0]["fid"].ToString();
                suid = dt.Rows[0]["s_uid"].ToString();
                userheadpic = dt.Rows[0]["userheadpic"].ToString();
                nickname = dt.Rows[0]["nickname"].ToString();
                     // C_info holds "UserIDX,NickName,UserEmail,UserPhoto" encrypted with myKey.
                     // No Expires is set, so it is a session cookie. A comma inside the nickname
                     // adds an extra field to the joined string.
                     HttpCookie log = new HttpCookie("C_info");
                string color = "{0},{1},{2},{3}";
                string col = string.Format(color,memInfo.UserIDX,  memInfo.NickName, memInfo.UserEmail, memInfo.UserPhoto);
                log.Value = Common.encrypttools.Encrypt(col, Common.encrypttools.myKey);
                Response.AppendCookie(log);
            }
        }
    }


}
