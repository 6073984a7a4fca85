/*
 * Loads the current account's rights for the oDISP subsystem into strRights, read by the control's
 * markup, without a separate session check.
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
    public class oDISP : System.Web.UI.UserControl
    {
        //用户权限
        public string strRights = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            BLL.Admin.UserPower BULpower = new BLL.Admin.UserPower();

            string admin = "";
            string sesHID = "";
            if (Session["AccountID"] != null)
            {
                admin = Session["AccountID"].ToString().Trim();
            }
            if (Session["HospitalID"] != null)
            {
                sesHID = Session["HospitalID"].ToString().Trim();
            }
            else
            {
                // The alert script does not end the request, so rights are still looked up with an
                // empty hospital ID.
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            }
            //用户权限
            strRights = BULpower.getSysRights(admin, "oDISP", sesHID);
        }
    }
}
