/*
 * Completes a login post. It reads userName, from and userPwd, encrypts the password with
 * encrypttools.myKey and passes it with the client IP to MemberLoginWeb. A returned UserIDX of 0
 * means failure, and the message is exposed through test. On success it stores the encrypted
 * comma-joined text "idx,nickname,email,photo" in cookie C_info and redirects to Default.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Facade;
using Common;

public class logdone : Page
{
    protected string test;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // A missing userName, from or userPwd parameter makes ToString throw
            // NullReferenceException.
            string username = MediaUtil.htmlReplace(Server.HtmlEncode(Request["userName"].ToString().Trim()));
            string fun = MediaUtil.htmlReplace(Server.HtmlEncode(Request["from"].ToString().Trim()));
            string password = encrypttools.Encrypt(Request["userPwd"].ToString().Trim(), encrypttools.myKey);
            // A present X-Forwarded-For header is used verbatim, so it may hold a comma-separated
            // list of addresses rather than one IP.
            string ip = Request.Headers["X-Forwarded-For"] == null ? Request.UserHostAddress : Request.Headers["X-Forwarded-For"].ToString();
            MemberInfo members = MemberSystem.MemberLoginWeb(username, password, ip);
            if (members.UserIDX == 0)
            {
                test = "登陆失败,用户名或密码不对！";
            }
            else
            {
                HttpCookie cookieinfo = new HttpCookie("C_info");
                string txt_s = "{0},{1},{2},{3}";
                // The four values are joined in the fixed order index, nickname, email, photo
                // before encryption.
                string txt_c = string.Format(txt_s, members.UserIDX, members.NickName, members.UserEmail, members.UserPhoto);
                cookieinfo.Value = encrypttools.Encrypt(txt_c, encrypttools.myKey);
                Response.AppendCookie(cookieinfo);
                Response.Redirect("Default.aspx");
                return;
                
            }
        }
    }
}
