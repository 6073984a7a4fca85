/*
 * Copies the Method query value into the h_Flag hidden field. It then reads the account and
 * hospital from session and stores the account's "oBill" rights in the public strRights string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL.Admin;

namespace Web.UserMenu
{
    public partial class oBill1 : System.Web.UI.Page
    {
        public string Method = "";
        private string sesHID = "";
        public string strRights = "";
        
        protected void Page_Load(object sender, EventArgs e)
        {
            UserPower up = new UserPower();
            // Method is null when the query has no Method value.
            Method = Request.QueryString["Method"];
            h_Flag.Value = Method;
            string strLoginName = "";
            string strHospitalID = "";
            //登录用户ID
            if (Session["AccountID"] != null)
            {
                strLoginName = Session["AccountID"].ToString().Trim();
            }
            //得到当前的HospitalID
            if (Session["HospitalID"] != null)
            {
                strHospitalID = Session["HospitalID"].ToString().Trim();
            }
            else
            {
                //超时跳转到登录页面
                 Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            }
            strRights = up.getSysRights(strLoginName, "oBill", strHospitalID);
        }
    }
}
