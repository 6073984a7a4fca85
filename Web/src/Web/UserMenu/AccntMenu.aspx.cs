/*
 * The Load handler is empty, so the page shows only its markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Web.UserMenu
{
    public partial class AccntMenu : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
    }
}
