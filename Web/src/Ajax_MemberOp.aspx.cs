/*
 * Runs AJAX member requests chosen by the numeric op parameter: checking whether an email or
 * activation code exists, checking a code against an email, and sending an activation mail.
 * Results go back as bare text through ResponseText; only a missing op is answered with a gb2312
 * XML document through ResponseXMLS. The activation code is the email encrypted with
 * Common.encrypttools.myKey. CheckCodeAndEmail re-encrypts the email and compares it with the
 * code, and SendEmail decrypts the code to get the recipient.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Facade;
using System.Data.SqlClient;

public partial class Ajax_MemberOp : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {

            // With no op at all the client gets result 0 in XML, unlike every other reply, which
            // is plain text.
            if (Request["op"] == null)
            {
                ResponseXMLS(0, "系统操作operate信息不全!");
            }
            else
            {
                OpRunSwitch();
            }
        }
    }

    public void OpRunSwitch()
    {
        // Convert.ToInt32 throws on a non-numeric op; a number other than 1 to 4 matches no case
        // and leaves the response empty.
        switch (Convert.ToInt32(Request["op"]))
        {
            case 1:
                //检查是否存在相应的email
                MemberCheckEmailExist();
                break;
            case 2:
                //检查是否存在相应的激活code
                MemberCheckCodeExist();
                break;
            case 3:
                //根据email和code验证
                CheckCodeAndEmail();
                break;
            case 4:
                //发激活邮件
                SendEmail();
                break;
        }
    }

    public void MemberCheckEmailExist()
    {
        // The email is HTML-encoded and then passed through htmlReplace, so the facade receives
        // the escaped form rather than the raw input; its integer answer is echoed as text.
        string Email = Common.MediaUtil.htmlReplace(Server.HtmlEncode(Request["email"].Trim()));
        int backnum = MemberSystem.MemberCheckEmailExists(Email);
        string result = backnum.ToString();
        ResponseText(result);
    }

    public void MemberCheckCodeExist()
    {
        // Same escaping steps as the email check, applied to the activation code.
        string code = Common.MediaUtil.htmlReplace(Server.HtmlEncode(Request["code"].Trim()));
        int backnum = MemberSystem.MemberCheckCodeExists(code);
        string result = backnum.ToString();
        ResponseText(result);
    }

    public void CheckCodeAndEmail()
    {
        string code = Request["code"].Trim();
        string email = Request["email"].Trim();
        // Yields "1" only when encrypting the email with the shared key reproduces the supplied
        // code exactly (ordinal, case-sensitive string comparison), otherwise "0".
        string result = Common.encrypttools.Encrypt(email, Common.encrypttools.myKey) == code ? "1" : "0";
        ResponseText(result);
    }

    public void SendEmail()
    {
        string code = Request["code"].Trim();
        // The recipient is not a request parameter; it is whatever address the code decrypts to.
        string email = Common.encrypttools.Decrypt(code, Common.encrypttools.myKey);
        // The code is URL-encoded in both the href and the visible link, because characters such
        // as '+', '/' or '=' would otherwise be changed in the query string; the send time is
        // stamped into the footer.
        string messageBody = "<table width='700' cellspacing='0' border='0' align='center' style='width: 700px; border:#ddd 1px solid;'><tbody><tr><td> \r\n<div style='width: 700px; margin: 0pt auto 30px; border-bottom: 1px solid rgb(204, 204, 204);'> \r\n  <table height='39' width='700' cellspacing='0' cellpadding='0' border='0' style='font: 12px Tahoma,Arial,宋体;'> \r\n    <tbody><tr> \r\n      <td width='210'><a href='http://www.albumsite.example' target='_blank'><img height='55' width='122' border='0' alt='AlbumSite' src='http://www.albumsite.example/common/images/logo.gif'></a></td> \r\n      <td valign='bottom' width='490' align='right' style='padding-bottom: 10px;'>&nbsp;</td> \r\n    </tr> \r\n  </tbody></table> \r\n</div> \r\n \r\n \r\n<div style='width: 680px; padding: 0pt 10px; margin: 0pt auto;'> \r\n  <div style='line-height: 1.5; font-size: 14px; margin-bottom: 25px; color: rgb(77, 77, 77);'><strong style='display: block; margin-bottom: 15px;'>亲爱的朋友：您好！</strong> \r\n \r\n<p>您的邮箱激活邮件<br />请复制下面的激活链接到浏览器进行访问，以便激活你的用户名。<br />邮箱激活链接:<br /><a style='color:#FF0000' href='http://www.albumsite.example/RegActive.aspx?code=" + HttpUtility.UrlEncode(code) + "' target='_blank'>http://www.albumsite.example/RegActive.aspx?code=" + HttpUtility.UrlEncode(code) + "</a></p> \r\n  </div> \r\n  <div style='margin-bottom: 30px; line-height:20px;'><p>AlbumSite<br /><a href='http://www.albumsite.example/' target='_blank' style='color:#FF0000'>http://www.albumsite.example/ </a><br />" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "</p> \r\n    </div> \r\n</div> \r\n \r\n \r\n \r\n \r\n \r\n \r\n<div style='width: 700px; margin: 0pt auto; font-size:12px;'> \r\n  <div style='padding: 10px 10px 0pt; border-top: 1px solid rgb(204, 204, 204); color: rgb(153, 153, 153); margin-bottom: 20px; line-height: 1.3em;'> \r\n    <p>此为系统邮件，请勿回复<br> \r\n      请保管好您的邮箱，避免账户被他人盗用<br> \r\n      Copyright AlbumSite 2004-2010 All Right Reserved</p> \r\n    </div> \r\n</div> \r\n</td></tr></tbody></table> ";

        //这里需要知道发件服务器地址，发件人账户，账户密码，对方接受邮箱地址。邮件标题，邮件内容
        string strSmtpServer = "mail.portal.example";//邮件服务器地址
        string strFrom = "netmaster@portal.example";//发件人账户
        string strFromPass = "SMTP_PASSWORD_PLACEHOLDER";//账户密码
        string strto = email;//对方接受邮箱地址
        string strSubject = "AlbumSite注册激活邮件" + DateTime.Now.ToString("yyyy-MM-dd HH:mm");//邮件标题
        string strBody = messageBody;//邮件内容

        SendSMTPEMail(strSmtpServer, strFrom, strFromPass, strto, strSubject, strBody);
        // "1" is written only after SendSMTPEMail returns; a delivery failure surfaces as an
        // exception instead of a reply.
        ResponseText("1");
    }

    //strFrom发件人账号，strFromPass账号密码，strto收件人邮箱，strSubject邮件标题，strBody邮件内容
    public static void SendSMTPEMail(string strSmtpServer, string strFrom, string strFromPass, string strto, string strSubject, string strBody)
    {
        // Sends one HTML message through the given server with explicit credentials, using the
        // sender address as the account user name, over a direct network connection.
        System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(strSmtpServer);
        client.UseDefaultCredentials = false;
        client.Credentials = new System.Net.NetworkCredential(strFrom, strFromPass);
        client.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
        System.Net.Mail.MailMessage mymessage = new System.Net.Mail.MailMessage(strFrom, strto, strSubject, strBody);
        // GB2312 body encoding matches the Chinese text of the mail and the gb2312 declared in the
        // XML replies.
        mymessage.BodyEncoding = System.Text.Encoding.GetEncoding("GB2312");
        mymessage.IsBodyHtml = true;
        //异常捕获
        try
        {
            client.Send(mymessage);
        }
        catch (Exception Exc)
        {
            // Callers receive a plain Exception that carries only the original message text,
            // without the inner exception.
            throw new Exception(Exc.Message);
        }
    }

    public static bool IsInt(string value)
    {
        // The pattern allows an optional sign followed by zero or more digits, so "", "+" and
        // "-12" all match, while "1.5" does not.
        return System.Text.RegularExpressions.Regex.IsMatch(value, @"^[+-]?\d*$");
    }

    public void ResponseText(string sText)
    {
        // The client script compares this bare body, such as "1" or "0", directly.
        Response.ContentType = "text/plain";
        Response.Write(sText);
    }

    public void ResponseXMLS(int result, string msg)
    {
        // The XML is built by string concatenation, so msg is inserted into the message element
        // exactly as given.
        string responseText = "<response><result>" + result + "</result><message>" + msg + "</message></response>";
        Response.ContentType = "text/xml";
        Response.Write("<?xml version=\"1.0\" encoding=\"gb2312\"?>");
        Response.Write(responseText);
    }

    public void ResponseXMLB(int result, string msg, string otherNode)
    {
        // otherNode is placed after message inside response, so callers pass ready-made element
        // markup.
        string responseText = "<response><result>" + result + "</result><message>" + msg + "</message>" + otherNode + "</response>";
        Response.ContentType = "text/xml";
        Response.Write("<?xml version=\"1.0\" encoding=\"gb2312\"?>");
        Response.Write(responseText);
    }

    public void ResponseXMLBF(string msg)
    {
        // Here msg is the whole document after the declaration; no response wrapper is added.
        Response.ContentType = "text/xml";
        Response.Write("<?xml version=\"1.0\" encoding=\"gb2312\"?>");
        Response.Write(msg);
    }
}
