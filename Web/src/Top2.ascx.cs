/*
 * Simpler header control that sets userland to login and recruitment links when the user index is
 * 0, or to a greeting with the current name and a logout link.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Module_Top2 : System.Web.UI.UserControl
{
    protected string userland;
    protected void Page_Load(object sender, EventArgs e)
    {
        int userID = Common.MediaUtil.ReturnUserIDX();
        if (userID == 0)
        {
            userland = "<a href=\"/LoginUser.aspx\" style=\"color:#cc3300; font-weight:600;\">[登录]</a> <a href=\"/RegCode.aspx\" style=\"color:#cc3300; font-weight:600;\">[美女招募]</a>";
        }
        else
        {
            // The my_space link here is relative to the current page path, unlike the
            // root-relative logout link.
            userland = string.Format("hi, <a id=\"uland\" href='my_space.aspx'>{0}</a> <a href=\"/LoginOut.aspx\">[登出]</a>", Common.MediaUtil.ReturnMyname(), userID);
        }

    }
}
