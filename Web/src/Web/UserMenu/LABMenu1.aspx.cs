/*
 * Page that loads the current account's rights for the LAB subsystem into strRights after checking
 * the session. HospitalID must be in the session or ToString throws. A missing AccountID only
 * leaves the account empty.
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
    public class LABMenu1 : System.Web.UI.Page
    {
        //用户权限
        public string strRights = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            HisControl.HisLogin.ChkSession("");
            HisControl.HisLogin.SetHeaderNoCache();

            BLL.Admin.UserPower BULpower = new BLL.Admin.UserPower();

            string admin = "";
            string sesHID = "";
            sesHID = Session["HospitalID"].ToString().Trim();
            if (Session["AccountID"] != null)
            {
                admin = Session["AccountID"].ToString().Trim();
            }
            strRights = BULpower.getSysRights(admin, "LAB", sesHID);
        }


    }
}
