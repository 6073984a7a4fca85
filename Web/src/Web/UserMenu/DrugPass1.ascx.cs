/*
 * The Load handler is empty, so the control renders only its markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Web.UserMenu
{
    public partial class DrugPass1 : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }

    }
}
