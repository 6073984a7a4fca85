/*
 * Runs the session check and the no-cache headers, then loads the LAB rights for the session's
 * account and hospital into strRights.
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
    public partial class LABMenu : System.Web.UI.UserControl
    {

        public string strRights = "";
      

        protected void Page_Load(object sender, System.EventArgs e)
        {

            HisControl.HisLogin.ChkSession("");
            HisControl.HisLogin.SetHeaderNoCache();

            BLL.Admin.UserPower bllPowr = new BLL.Admin.UserPower();

            string strAccountID = "";
            string HospitalID = "";

            // HospitalID is read without a null check, so a missing value throws
            // NullReferenceException here.
            HospitalID = Session["HospitalID"].ToString().Trim();

            if (Session["AccountID"] != null)
                strAccountID = Session["AccountID"].ToString().Trim();


            strRights = bllPowr.getSysRights(strAccountID, "LAB", HospitalID);



        }

    }

}
