/*
 * Fetches the signed-in account's CPath rights into the public strRights string. Account and
 * hospital come from session and default to empty; a missing hospital writes a script that alerts
 * and closes the top window, yet getSysRights still runs with the empty hospital.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;

namespace Web.UserMenu
{
    public partial class Cpath1 : System.Web.UI.UserControl
    {
        public string strRights = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            BLL.Admin.UserPower uSE = new BLL.Admin.UserPower();
            string AccountID = "";
            string HospitalID = "";
            if (Session["AccountID"] != null) AccountID = Session["AccountID"].ToString().Trim();
            if (Session["HospitalID"] != null)
                HospitalID = Session["HospitalID"].ToString().Trim();
            else
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");

            strRights = uSE.getSysRights(AccountID, "CPath", HospitalID);
        }
    }
}
