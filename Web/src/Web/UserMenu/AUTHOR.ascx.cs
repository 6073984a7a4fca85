/*
 * Loads the AUTHOR rights string and the admin flag for the session's account and hospital into
 * public fields, both through UserPower.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Web.UserMenu
{
    public partial class AUTHOR : System.Web.UI.UserControl
    {

        public string strRights = "";
        public string AdminFlag = "";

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
                // Execution continues after the alert, so both lookups still run with an empty
                // hospital ID.
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            }


            strRights = bllPowr.getSysRights(strAccountID,"AUTHOR", HospitalID);

            DataTable dt = bllPowr.getAccess(strAccountID, HospitalID);

            // Only the first row's AdminFlag is used. With no rows, the flag falls back to "9".
            if (dt.Rows.Count > 0)
            {
                AdminFlag = dt.Rows[0]["AdminFlag"].ToString().Trim();
            }
            else
            {
                AdminFlag = "9";
            }
            
            
        }

    }
}
