/*
 * Builds a game-sharing link that carries an encrypted time value, and handles the register button
 * by sending an invitation mail. The invitation code is the visitor's email address encrypted with
 * encrypttools. The code is first recorded through RegSendInvite, and only if that succeeds is an
 * HTML mail sent. After sending, testview is set to a script that calls regCodeFans.regCodeResult.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Net.Mail;
 

public partial class RegFans : System.Web.UI.Page
{
    protected string sMD5 = "";
    protected string msg = "";
    protected string url = "";




    protected void Page_Load(object sender, EventArgs e)
    {

        //构建日期格式
        DateTime tDate = System.DateTime.Now;
        // The time measured is the current local time minus eight hours, counted in milliseconds
        // from 1970-1-1.
        DateTime preDate = tDate.AddHours(-8);

        DateTime d1 = Convert.ToDateTime("1970-1-1");
        DateTime d2 = preDate;
        TimeSpan dspan = d2 - d1;
        double DNumber = dspan.TotalMilliseconds;
        //获得总的周转时间
        string fmilliseconds = DNumber.ToString("0");

        // sMD5 holds the output of encrypttools.Encrypt, which is then placed in the share link.
        sMD5 = Common.encrypttools.Encrypt(fmilliseconds, Common.encrypttools.myKey);

        url = "我发现最大原创美女网站，可以玩美女游戏哦，来看看吧！http://www.ixreza.example/PictureGame.aspx?gameid=" + sMD5;

    }


    protected void btnReg_Click(object sender, EventArgs e)
    {
        SendEmailToInviteUser();
    }

    public void SendEmailToInviteUser()
    {
        string email = txtEmail.Value;
        string code = Common.encrypttools.Encrypt(email, Common.encrypttools.myKey);

        // When recording fails nothing else happens: no mail is sent and testview stays unset.
        bool b = Facade.RegSystem.RegSendInvite(email, code);
        if (b)
        {
            string sendremailbody = @"<table width='700' cellspacing='0' border='0' align='center' style='width: 700px; border:#ddd 1px solid;'><tbody><tr><td> 
<div style='width: 700px; margin: 0pt auto 30px; border-bottom: 1px solid rgb(204, 204, 204);'> 
  <table height='39' width='700' cellspacing='0' cellpadding='0' border='0' style='font: 12px Tahoma,Arial,宋体;'> 
    <tbody><tr> 
      <td width='210'><a href='http://www.ixreza.example' target='_blank'><img height='55' width='122' border='0' alt='ixreza' src='http://www.ixreza.example/common/images/logo.gif'></a></td> 
      <td valign='bottom' width='490' align='right' style='padding-bottom: 10px;'>&nbsp;</td> 
    </tr> 
  </tbody></table> 
</div> 
 
 
<div style='width: 680px; padding: 0pt 10px; margin: 0pt auto;'> 
  <div style='line-height: 1.5; font-size: 14px; margin-bottom: 25px; color: rgb(77, 77, 77);'><strong style='display: block; margin-bottom: 15px;'>亲爱的朋友：您好！</strong> 
 
<p>您的邮箱邀请码邮件<br />请复制下面的邀请码到注册页（链接）进行申请注册。
 
<br /> <b>邀请码：</b><br /><b>{0}</b> 
<br />注册页（链接）<br /> 
<a style='color:#FF0000' href='http://www.ixreza.example/RegMember.aspx?code={0}' target='_blank'>http://www.ixreza.example/RegMember.aspx?code={0}</a>
</p> 
  </div> 
  <div style='margin-bottom: 30px; line-height:20px;'><p>ixreza<br /><a href='http://www.ixreza.example/' style='color:#FF0000' target='_blank'>http://www.ixreza.example/ </a><br />{1}</p> 
    </div> 
</div> 
 
 
 
 
 
 
 
<div style='width: 700px; margin: 0pt auto; font-size:12px;'> 
  <div style='padding: 10px 10px 0pt; border-top: 1px solid rgb(204, 204, 204); color: rgb(153, 153, 153); margin-bottom: 20px; line-height: 1.3em;'> 
    <p>此为系统邮件，请勿回复<br> 
      请保管好您的邮箱，避免账户被他人盗用<br> 
      Copyright IXREZA 2004-2010 All Right Reserved</p> 
    </div> 
</div> 
</td></tr></tbody></table>";


            string uid = code;//数据库那么大就不添加code字段，直接拿uid识别了

            // {0} occurs three times in the template and every occurrence receives the code; {1}
            // receives the send time. The template must contain no other braces, or string.Format
            // throws.
            string msgSend = string.Format(sendremailbody, uid, DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
            ///发送

            SendSMTPEMail("mail.branora.example", "netmaster@branora.example", "SMTP_PASSWORD", email, "5Show邀请码邮件" + DateTime.Now.ToString("yyyy-MM-dd HH:mm"), msgSend);

            // testview is set only after SendSMTPEMail returns, so a send failure throws before
            // the client script is emitted.
            testview = "<script type=\"text/javascript\"> regCodeFans.regCodeResult();</script>";
        }
    }

    protected string testview;


    /// <summary>  
    /// 发送邮件  
    /// </summary>  
    public static void SendSMTPEMail(string strSmtpServer, string strFrom, string strFromPass, string strto, string strSubject, string strBody)
    {
        // Authenticates with the given sender and password instead of default credentials, and
        // delivers over the network.
        SmtpClient client = new SmtpClient(strSmtpServer);
        client.UseDefaultCredentials = false;
        client.Credentials = new System.Net.NetworkCredential(strFrom, strFromPass);
        client.DeliveryMethod = SmtpDeliveryMethod.Network;

        MailMessage mymessage = new MailMessage(strFrom, strto, strSubject, strBody);
        // The body is sent as HTML encoded in GB2312.
        mymessage.BodyEncoding = System.Text.Encoding.GetEncoding("GB2312");
        mymessage.IsBodyHtml = true;
        try
        {
            client.Send(mymessage);
        }
        catch (Exception ex)
        {
            // A send failure is rethrown as a base Exception carrying only the original message,
            // so callers cannot catch the original exception type.
            throw new Exception(ex.Message);
        }

    }
}
