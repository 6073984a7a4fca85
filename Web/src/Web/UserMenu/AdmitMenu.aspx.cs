/*
 * Page_Load does nothing, so the AdmitMenu page renders only its markup.
 */
namespace Web.UserMenu
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class AdmitMenu : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
