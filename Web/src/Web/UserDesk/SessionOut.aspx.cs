/*
 * Marks the response as already expired and checks session state. If HospitalID or DeptID is
 * missing, it writes a script that alerts the user to log in again and closes the top window.
 */
using System;
using System.Web;

using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.UserDesk
{
    public partial class SessionOut : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            Response.Expires = -1;

            //验证SESSION
            if (Session["HospitalID"] == null || Session["DeptID"] == null)
            {
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            }
        }
    }
}
