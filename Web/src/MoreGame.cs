/*
 * A session-enabled page holding Top2, with a load handler that does nothing.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;

public class MoreGame : System.Web.UI.Page, IRequiresSessionState
{
    protected Module_Top2 Top2;

    protected void Page_Load(object sender, EventArgs e)
    {

    } 
}
