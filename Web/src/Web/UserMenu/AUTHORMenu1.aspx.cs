/*
 * Page_Load is empty; the AUTHORMenu1 page renders only its markup.
 */
namespace Web.UserMenu
{
    using System;
    using System.Web.UI;
    

    public class AUTHORMenu1 : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
