/*
 * Page whose load handler is empty, so it renders its markup with no server-side data.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DAL;
using Common;
using BLL;
using HisControl;

namespace Web.UserDesk
{
    public class MenuChild : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
