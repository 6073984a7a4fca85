/*
 * Loads the current account's rights for the iBill module into strRights for the control's markup.
 * AccountID and HospitalID are read from session, with empty strings as defaults.
 */
namespace Web.UserMenu
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using BLL.Admin;

    public class iBILLMenu : UserControl
    {
        public string strRights = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            UserPower upBLL = new UserPower();
            string account = "";
            string hospitalID = "";
            if (base.Session["AccountID"] != null)
            {
                account = base.Session["AccountID"].ToString().Trim();
            }
            if (base.Session["HospitalID"] != null)
            {
                hospitalID = base.Session["HospitalID"].ToString().Trim();
            }
            else
            {
                // When HospitalID is missing, a script alerts that the login has expired and
                // closes the top window. getSysRights still runs below with an empty hospital ID.
                base.Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            }
            this.strRights = upBLL.getSysRights(account, "iBill", hospitalID);
        }
    }
}
