/*
 * Copies the fun query-string value into a public field on every request; it is null when the key
 * is absent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.UserMenu;

namespace Web.UserDesk
{
    public partial class Menu : System.Web.UI.Page
    {
        public string fun = "";
        private BLL.Admin.UserPower UserPowerBll = new BLL.Admin.UserPower();

        protected void Page_Load(object sender, EventArgs e)
        {
            fun = Request.QueryString["fun"];
        }
    }
}
