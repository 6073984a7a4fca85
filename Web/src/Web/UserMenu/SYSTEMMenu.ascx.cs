/*
 * On the first request only, copies the session AccountID, upper-cased, into the public Account
 * field; on postbacks or with no session value it stays empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Web.UserMenu
{
    public partial class SYSTEMMenu : System.Web.UI.UserControl
    {
        public string Account = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Session["AccountID"] != null)
                    Account = Session["AccountID"].ToString().ToUpper();
            }
        }
    }
}
