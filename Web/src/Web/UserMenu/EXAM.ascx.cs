/*
 * Loads the current account's rights for the Exam subsystem into strRights for the control's
 * markup. The session is checked first. HospitalID must be in the session, or ToString throws,
 * while a missing AccountID only leaves the account empty.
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
    public class EXAM : System.Web.UI.UserControl
    {
        public string strRights = "";  //用户权限

        protected void Page_Load(object sender, EventArgs e)
        {
            HisControl.HisLogin.ChkSession("");
            HisControl.HisLogin.SetHeaderNoCache();

            BLL.Admin.UserPower BULpower = new BLL.Admin.UserPower();

            string admin = "";
            string sesHID = "";

            if (Session["AccountID"] != null)
            {
                admin = Session["AccountID"].ToString().Trim();
            }

            sesHID = Session["HospitalID"].ToString().Trim();

            strRights = BULpower.getSysRights(admin, "Exam", sesHID);  //用户权限
        }
    }
}
