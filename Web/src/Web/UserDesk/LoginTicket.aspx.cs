/*
 * Completes single sign-on from a ticket. The page reads Ticket and HttpUrl from the query string,
 * caches the configured SSO base URL in Application, and calls that server's CheckTicket.aspx. It
 * treats the response body as the account name. A non-empty name that checkUser accepts is handed
 * to HisLogin.GetSession. Any other outcome, including request errors, ends in a redirect to the
 * sign-in page. On success the user goes to HttpUrl only if isLocalUrl accepts it.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.UserDesk
{
    public partial class LoginTicket : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HiddenField hidHttpURL;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            HisControl.HisLogin.SetHeaderNoCache();

            string strTicket = "";
            string strHttpUrl = "";

            if (Request.QueryString["Ticket"] != null)
                strTicket = Request.QueryString["Ticket"].Trim();

            if (Request.QueryString["HttpUrl"] != null)
                strHttpUrl = Request.QueryString["HttpUrl"].Trim();

            hidHttpURL.Value = strHttpUrl;

            string strSsoUrl = "";
            strSsoUrl = BLL.Admin.Parameter.GetParameterValue("OBMEVAN-SSO", "")[1];
            Application["OBMEVAN-SSO"] = strSsoUrl;

            // The ticket is escaped, so characters such as "&" or "=" in it cannot add query
            // parameters.
            string strCheckUrl = strSsoUrl + "/CheckTicket.aspx?Ticket=" + Uri.EscapeDataString(strTicket);

            try
            {
                string strUser = "";
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strCheckUrl);
                request.Method = "GET";
                using (WebResponse response = request.GetResponse())
                {
                    // Encoding.Default is the machine's ANSI code page, so the account name is
                    // decoded with it.
                    StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.Default);
                    strUser = reader.ReadToEnd();
                }

                if (strUser != "")
                {
                    if (!checkUser(strUser))
                    {
                        Response.Write("发生错误！\r\n账号信息不存在！");
                        throw new Exception("账号信息不存在");
                    }
                    HisControl.HisLogin.GetSession("OBMEVAN-SSO", strUser, "", "11");
                }
                else
                {
                    throw new Exception("校验登录信息失败");
                }
            }
            catch (Exception)
            {
                // Response.Redirect(string) ends the response, so the code after this catch runs
                // only when the ticket was verified.
                Response.Redirect(Server.HtmlEncode("/zksignin.aspx?error=没有找到SSO配置帐号，请输入用户名与密码登录。"));
            }

            string strReturnUrl = hidHttpURL.Value;
            // An empty return URL is passed to Redirect unchanged. A non-local one becomes the
            // application root.
            if (strReturnUrl != "" && !isLocalUrl(strReturnUrl))
                strReturnUrl = "~/";

            Response.Redirect(strReturnUrl);
        }

        /// <summary>
        /// An absolute URL passes only for http or https with the current request's host, compared
        /// case-insensitively. A relative URL fails if it starts with "\", "//" or "/\". For
        /// example, "/Main.aspx" passes and "//other/x" fails.
        /// </summary>
        private bool isLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            Uri absolute;
            if (Uri.TryCreate(url, UriKind.Absolute, out absolute))
                return (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps)
                    && string.Equals(absolute.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);

            if (url.StartsWith("\\"))
                return false;
            if (url.Length > 1 && url[0] == '/' && (url[1] == '/' || url[1] == '\\'))
                return false;
            return true;
        }

        private bool checkUser(string user)
        {
            // An empty name is rejected without calling chkAccountInfo.
            if (user == "")
                return false;

            return new BLL.Admin.UserPower().chkAccountInfo(user);
        }
    }
}
