/*
 * Shows an image whose address comes from the "u" query value, and sends a request without that
 * value back to the site root.
 */
using System;
using Common;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public class Image : System.Web.UI.Page, IRequiresSessionState
{
    protected string surl = "";

    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.Image img;

    protected void Page_Load(object sender, EventArgs e)
    {
        string surl = Request.QueryString["u"];
        if (null == surl) Response.Redirect("/");
        // Addresses containing "sina.com" or "qq" after their first character are loaded through
        // /img.ashx, with the address as its url parameter; all other addresses are used as given.
        if (surl.IndexOf("sina.com") > 0 || surl.IndexOf("qq")>0)
        {
            img.ImageUrl = "/img.ashx?url="+surl;
        }
        else
        {
            img.ImageUrl = surl;
        }
    } 
}
