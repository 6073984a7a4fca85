/*
 * Checks the session and disables caching, then loads the account's EXAM rights into strRights.
 * HospitalID must be present in session here, since it is read without a null test; a missing
 * AccountID leaves it empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using HisControl;

namespace Web.UserMenu
{
    public partial class ExamMenu : System.Web.UI.Page
    {
        public string strRights = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            BLL.Admin.UserPower uSE = new BLL.Admin.UserPower();
            string AccountID = "";
            string HospitalID = "";

            HisLogin.ChkSession("");
            HisLogin.SetHeaderNoCache();
            HospitalID = Session["HospitalID"].ToString().Trim();
            if (Session["AccountID"] != null) AccountID = Session["AccountID"].ToString().Trim();
            strRights = uSE.getSysRights(AccountID, "EXAM", HospitalID);
        }
    }
}
