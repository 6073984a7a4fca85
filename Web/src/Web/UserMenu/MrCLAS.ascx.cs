/*
 * Loads the "MrCLAS" rights for the session's account and hospital into strRights. If HospitalID
 * is missing, it writes a re-login alert and still performs the lookup with an empty hospital ID.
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
    public partial class MrCLAS : System.Web.UI.UserControl
    {

        public string strRights = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {

            BLL.Admin.UserPower bllPowr = new BLL.Admin.UserPower();

            string strAccountID = "";
            string HospitalID = "";
            if (Session["AccountID"] != null)
                strAccountID = Session["AccountID"].ToString().Trim();

            if (Session["HospitalID"] != null)
                HospitalID = Session["HospitalID"].ToString().Trim();
            else
            {
                // Execution continues past this alert, so getSysRights still runs with an empty
                // hospital ID.
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            }

            strRights = bllPowr.getSysRights(strAccountID, "MrCLAS", HospitalID);

        }
    }
}
