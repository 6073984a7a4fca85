/*
 * Sends a registration activation mail when the page is opened with a code query value. The code
 * is decrypted into the recipient address, the address is checked against an email pattern, and
 * the code is placed URL-encoded in an HTML activation link. SendSMTPEMail then delivers the mail
 * through an authenticated SMTP account, following the same steps as SendEmail in Ajax_MemberOp.
 * Nothing is written to the page on success.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Facade;
using System.Text.RegularExpressions;

public partial class RegEmail : System.Web.UI.Page
{
    /// <summary>
    /// Recipient address obtained by decrypting code.
    /// </summary>
    protected string email = "";
    /// <summary>
    /// The trimmed code, still encrypted, reused as the value of the activation link.
    /// </summary>
    protected string code = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            if (js.GetQuertString("code") == null)
            {
                // Without a code the response ends with an empty body.
                Response.End();
            }
            else
            {
                code = js.GetQuertString("code").ToString().Trim();
                email = Common.encrypttools.Decrypt(js.GetQuertString("code").ToString().Trim(), Common.encrypttools.myKey);
                // Requires word characters or hyphens in dot-separated local parts, a domain, and
                // a lowercase suffix of 2 to 6 letters with an optional two-letter extension; so
                // "com.cn" passes, and an uppercase "COM" fails.
                if (!Regex.IsMatch(email, @"^([\w-]+(?:\.[\w-]+)*)@((?:[\w-]+\.)*\w[\w-]{0,66})\.([a-z]{2,6}(?:\.[a-z]{2})?)$"))
                {
                    Response.Write("非法信息!");
                    // Response.End stops the page here, so no mail is sent for an address that
                    // fails the pattern.
                    Response.End();
                }

                // The code is URL-encoded in both the href and the link text so that characters
                // such as '+', '/' or '=' survive in the query string; the send time is stamped
                // into the footer.
                string messageBody = "<table width='700' cellspacing='0' border='0' align='center' style='width: 700px; border:#ddd 1px solid;'><tbody><tr><td> \r\n<div style='width: 700px; margin: 0pt auto 30px; border-bottom: 1px solid rgb(204, 204, 204);'> \r\n  <table height='39' width='700' cellspacing='0' cellpadding='0' border='0' style='font: 12px Tahoma,Arial,宋体;'> \r\n    <tbody><tr> \r\n      <td width='210'><a href='http://www.albumsite.example' target='_blank'><img height='55' width='122' border='0' alt='AlbumSite' src='http://www.albumsite.example/common/images/logo.gif'></a></td> \r\n      <td valign='bottom' width='490' align='right' style='padding-bottom: 10px;'>&nbsp;</td> \r\n    </tr> \r\n  </tbody></table> \r\n</div> \r\n \r\n \r\n<div style='width: 680px; padding: 0pt 10px; margin: 0pt auto;'> \r\n  <div style='line-height: 1.5; font-size: 14px; margin-bottom: 25px; color: rgb(77, 77, 77);'><strong style='display: block; margin-bottom: 15px;'>亲爱的朋友：您好！</strong> \r\n \r\n<p>您的邮箱激活邮件<br />请复制下面的激活链接到浏览器进行访问，以便激活你的用户名。<br />邮箱激活链接:<br /><a style='color:#FF0000' href='http://www.albumsite.example/RegActive.aspx?code=" + HttpUtility.UrlEncode(code) + "' target='_blank'>http://www.albumsite.example/RegActive.aspx?code=" + HttpUtility.UrlEncode(code) + "</a></p> \r\n  </div> \r\n  <div style='margin-bottom: 30px; line-height:20px;'><p>AlbumSite<br /><a href='http://www.albumsite.example/' target='_blank' style='color:#FF0000'>http://www.albumsite.example/ </a><br />" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "</p> \r\n    </div> \r\n</div> \r\n \r\n \r\n \r\n \r\n \r\n \r\n<div style='width: 700px; margin: 0pt auto; font-size:12px;'> \r\n  <div style='padding: 10px 10px 0pt; border-top: 1px solid rgb(204, 204, 204); color: rgb(153, 153, 153); margin-bottom: 20px; line-height: 1.3em;'> \r\n    <p>此为系统邮件，请勿回复<br> \r\n      请保管好您的邮箱，避免账户被他人盗用<br> \r\n      Copyright AlbumSite 2004-2010 All Right Reserved</p> \r\n    </div> \r\n</div> \r\n</td></tr></tbody></table> ";
                string strSmtpServer = "mail.portal.example";
                string strFrom = "netmaster@portal.example";
                string strFromPass = "SMTP_PASSWORD_PLACEHOLDER";
                string strto = email;
                string strSubject = "AlbumSite注册激活邮件" + DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                string strBody = messageBody;
                // Any SMTP failure propagates out of Page_Load as an exception.
                SendSMTPEMail(strSmtpServer, strFrom, strFromPass, strto, strSubject, strBody);
            }
        }
    }
    /// <summary>
    /// Builds a client with explicit credentials, using the sender address as the user name, and
    /// sends one HTML message over the network.
    /// </summary>
    public static void SendSMTPEMail(string strSmtpServer, string strFrom, string strFromPass, string strto, string strSubject, string strBody)
    {
        System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(strSmtpServer);
        client.UseDefaultCredentials = false;
        client.Credentials = new System.Net.NetworkCredential(strFrom, strFromPass);
        client.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
        System.Net.Mail.MailMessage mymessage = new System.Net.Mail.MailMessage(strFrom, strto, strSubject, strBody);
        // GB2312 body encoding carries the Chinese text of the mail.
        mymessage.BodyEncoding = System.Text.Encoding.GetEncoding("GB2312");
        mymessage.IsBodyHtml = true;
        try
        {
            client.Send(mymessage);
        }
        catch (Exception Exc)
        {
            // Callers see a plain Exception that carries only the original message text.
            throw new Exception(Exc.Message);
        }
    }
}
