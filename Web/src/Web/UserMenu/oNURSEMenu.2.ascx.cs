/*
 * Looks up the signed-in user's rights for the oNurse module on each load and keeps them in a
 * public string. The hospital and user IDs come from session and are trimmed. If either key is
 * missing, an empty ID goes to the lookup; a missing hospital ID also writes a script that alerts
 * and closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DAL;
using YYControls.WF;
using BLL;
using log4net;

namespace Web.UserMenu
{
    public partial class oNURSEMenu : System.Web.UI.UserControl
    {
        public string strRights = "";   //用户权限字符串

        protected void Page_Load(object sender, EventArgs e)
        {

            //根据用户ID，取得权限信息
            BLL.Admin.UserPower up = new BLL.Admin.UserPower();

            string UserID = "";
            string sesHID = "";

            //医院ID
            if (Session["HospitalID"] != null)
            {
                sesHID = Session["HospitalID"].ToString().Trim();
            }
            else
            {
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            }
            //用户ID
            if (Session["AccountID"] != null)
            {
                UserID = Session["AccountID"].ToString().Trim();
            }
            strRights = up.getSysRights(UserID, "oNurse",sesHID);
        }
    }
}
