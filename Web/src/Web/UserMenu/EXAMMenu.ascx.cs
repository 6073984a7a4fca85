/*
 * Loads the current account's rights for subsystem "EXAM" into strRights after checking the
 * session. HospitalID is read before AccountID and must be present, or ToString throws. A missing
 * AccountID only leaves the account empty.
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
    public class EXAMMenu : System.Web.UI.UserControl
    {
        //用户权限
        public string strRights = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            BLL.Admin.UserPower BULpower = new BLL.Admin.UserPower();

            string admin = "";
            string sesHID = "";

            HisControl.HisLogin.ChkSession("");
            HisControl.HisLogin.SetHeaderNoCache();

            sesHID = Session["HospitalID"].ToString().Trim();
            if (Session["AccountID"] != null)
            {
                admin = Session["AccountID"].ToString().Trim();
            }
            //用户权限
            strRights = BULpower.getSysRights(admin, "EXAM", sesHID);
        }


    }
}
