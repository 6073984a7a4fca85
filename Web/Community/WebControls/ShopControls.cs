// The web shop's header and footer user controls (web.Controls); their views are
// Web/src/Web/Controls/head.ascx, head1.ascx, bottom.ascx and bottom1.ascx.
using System;
using System.Web;
using System.Web.UI;

namespace web.Controls
{
    /// <summary>The shop's header: the site's links and who is signed in (Session LoginName).</summary>
    public class head : UserControl
    {
        /// <summary>"Welcome NAME" for a signed-in customer, else the sign-in link.</summary>
        protected string LoginState
        {
            get
            {
                object name = Session["LoginName"];
                return name == null
                    ? "<a href=\"" + ResolveUrl("~/Web/Login.aspx") + "\">登录</a>"
                    : "欢迎您，" + HttpUtility.HtmlEncode(name.ToString());
            }
        }
    }

    /// <summary>The header of the shop's inner pages.</summary>
    public class head1 : head
    {
    }

    /// <summary>The shop's footer.</summary>
    public class bottom : UserControl
    {
    }

    /// <summary>The footer of the shop's inner pages.</summary>
    public class bottom1 : bottom
    {
    }
}
