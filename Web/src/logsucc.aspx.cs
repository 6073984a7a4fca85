/*
 * Runs after a login when a url query value is given. It emits a script that calls
 * parent.loginClose with the user's id, name and photo. It then redirects to that url if
 * IsLocalUrl accepts it, or to the site root otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;

public class logsucc : System.Web.UI.Page
{
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

        if (!this.Page.IsPostBack)
        {
            DataBindPage();
        }
    }
    public void DataBindPage()
    {
        if (js.GetQuertString("url") != null)
        {
            int Myid = MediaUtil.ReturnUserIDX();
            string idx = Myid.ToString();
            string url = js.GetQuertString("url").ToString();
            // Any url that fails IsLocalUrl is replaced by the root path.
            if (!IsLocalUrl(url))
            {
                url = "/";
            }

            // Each value is JavaScript-string-encoded because it sits inside a single-quoted
            // argument.
            js.ExecuteScript(string.Format("parent.loginClose('{0}','{1}','{2}');", HttpUtility.JavaScriptStringEncode(idx), HttpUtility.JavaScriptStringEncode(MediaUtil.ReturnMyname()), HttpUtility.JavaScriptStringEncode(MediaUtil.ReturnUserPhoto())));
            js.Redirct(url);
        }
    }

    private bool IsLocalUrl(string url)
    {
        // Protocol-relative // and backslash-led forms are refused before any parsing.
        if (string.IsNullOrEmpty(url) || url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"))
        {
            return false;
        }
        Uri uri;
        // Any well-formed relative reference is accepted.
        if (Uri.TryCreate(url, UriKind.Relative, out uri))
        {
            return true;
        }
        // An absolute URL passes only if its scheme is http or https and its host equals the
        // current request's host, compared case-insensitively. For example, https on a different
        // host returns false.
        if (Uri.TryCreate(url, UriKind.Absolute, out uri))
        {
            return (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && string.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }
        return false;
    }
}
