/*
 * Fetches the session user's MrCLAS rights string into strRights for the control's markup, keyed
 * by the account and hospital IDs taken from session.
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
    public partial class MrCLASMenu : System.Web.UI.UserControl
    {
        public string strRights = "";

        /// <summary>
        /// 医院ID
        /// </summary>
        private string sesHID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // 取得权限信息
            BLL.Admin.UserPower up = new BLL.Admin.UserPower();

            string UserID = "";
            // This local sesHID hides the private field of the same name, so the field stays "".
            string sesHID = "";

            //用户ID
            if (Session["AccountID"] != null)
            {
                UserID = Session["AccountID"].ToString().Trim();
            }

            //医院ID
            if (Session["HospitalID"] != null)
            {
                sesHID = Session["HospitalID"].ToString().Trim();
            }
            else
            {
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            }
            // The lookup runs even when HospitalID was missing. In that case it uses an empty
            // hospital ID after the alert script has been written.
            strRights = up.getSysRights(UserID, "MrCLAS",sesHID);
        }
    }
}
