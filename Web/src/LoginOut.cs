/*
 * Logs the current user out when MediaUtil reports a nonzero user index; a zero index leaves
 * cookies and session untouched.
 */
using System;
using System.Web.UI;
using Facade;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;

public class LoginOut : Page, IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Int32 idx = Common.MediaUtil.ReturnUserIDX();
        string str = idx.ToString();
        if (str != "0")
        {
            // An expiry date in the past makes the browser discard the C_info cookie.
            Response.Cookies["C_info"].Expires = new DateTime(1900, 1, 1);
            System.Web.HttpContext.Current.Session.Clear();
            Request.Cookies.Clear();
        }


    }
}
