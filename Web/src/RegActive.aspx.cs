/*
 * Activates an account from the encrypted code query value, which decrypts to the member's email
 * address. A missing code, or decrypted text that fails the email pattern, ends the response with
 * no output. On success the member is logged in at once. Their stored password is looked up, a
 * login runs with the client IP, an encrypted C_info cookie holding id, nickname, email and photo
 * is set, and a button to their space is prepared.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess;
using Common;
using Facade;
using System.Text.RegularExpressions;

public class RegActive : System.Web.UI.Page {
    protected string info;
    protected string enter;
    protected  System.Web.UI.HtmlControls.HtmlHead Head1;
    protected Module_Top Top1;

	protected void Page_Load(object sender, System.EventArgs e)
	{
		if (!IsPostBack)
		{
            if (js.GetQuertString("code") == null)
            {
                // Response.End stops the request here, so the ToString below is never reached with
                // a null.
                Response.End();
            }
            string checkcode = js.GetQuertString("code").ToString();
            // The code as received, before decryption, is kept in checkcode and passed to
            // MemberActiveOne together with the email.
            string usermail = encrypttools.Decrypt(js.GetQuertString("code").ToString().Trim(),encrypttools.myKey);
            if (!System.Text.RegularExpressions.Regex.IsMatch(usermail, "^([\\w-]+(?:\\.[\\w-]+)*)@((?:[\\w-]+\\.)*\\w[\\w-]{0,66})\\.([a-z]{2,6}(?:\\.[a-z]{2})?)$"))
            {
               Response.End();
            }

            // 设置激活用户..

            int result = MemberSystem.MemberActiveOne(usermail,checkcode);
            // 0 means failure, 1 means activated now and 2 means already active; any other value
            // leaves info unset.
            switch(result) 
            {
                case 0:
                    info="激活失败";
                    break;
                case 1:
                    info="恭喜您激活完成！欢迎您来到5Show";
                    break;
                case 2 :
                    info="您已经激活过";
                    break;
            }
            if(result==1)
            {
                string userpwd=MemberSystem.MemberFindPwdByEmail(usermail);
                string ip=Request.UserHostAddress;
                MemberInfo umodel=MemberSystem.MemberLoginWeb(usermail ,userpwd ,ip);
                HttpCookie cookie = new HttpCookie("C_info");
                // The fields are comma-joined in the order id, nickname, email, photo before
                // encryption.
                string cookieusr=String.Format("{0},{1},{2},{3}",umodel.UserIDX,umodel.NickName,umodel.UserEmail,umodel.UserPhoto);
                cookie.Value = encrypttools.Encrypt(cookieusr ,encrypttools.myKey);
                Response.AppendCookie(cookie);
                enter ="<p style=\"clear:both\"><button type=\"button\" onclick=\"window.location='my_space.aspx?uid="+umodel.UserIDX.ToString() +"'\" class=\"me_btn mart_10\">进入5show个人空间</button></p>";
            }
        }
	}
}
