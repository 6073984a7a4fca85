/*
 * Runs on every load of this user control: it reads AccountID and HospitalID from the session and
 * stores the rights string that BLL.Admin.UserPower.getSysRights returns for "ACCNT" in the public
 * strRights field.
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
    public class ACCNT : System.Web.UI.UserControl
    {
        public string strRights = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            BLL.Admin.UserPower power = new BLL.Admin.UserPower();
            string AccountID = "";
            string HospitalID = "";
            if (Session["AccountID"] != null)
            {
                AccountID = Session["AccountID"].ToString().Trim();
            }

            if (Session["HospitalID"] != null)
            {
                HospitalID = Session["HospitalID"].ToString().Trim();
            }
            else
            {
                // If HospitalID is missing, this writes a re-login alert and closes the top
                // window. The rights lookup below still runs, with an empty HospitalID.
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            }
            strRights = power.getSysRights(AccountID, "ACCNT", HospitalID);
        }
    }
}
