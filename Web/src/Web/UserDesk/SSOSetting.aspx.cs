/*
 * Saves a single sign-on address sent by an administrator into application state and into the
 * stored parameter, replying in plain text. The response ends early unless the account's AdminFlag
 * is "179" or "1". The trimmed SSOUrl value, or "" when it is absent, is written to both places,
 * and the reply is "TRUE" or the exception message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using HisControl;
using System.Reflection;//该命名空间包括允许用于加载和操作类型的类及其实例

namespace Web.UserDesk
{
    public partial class SSOSetting : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            HisLogin.SetHeaderNoCache();
            HisLogin.ChkSession("");

            //只有管理员可以设置SSO地址
            System.Data.DataTable dtUserPower = new BLL.Admin.UserPower().getAccess(Session["AccountID"].ToString().Trim(), Session["HospitalID"].ToString());
            string admin_flag = dtUserPower.Rows.Count > 0 ? dtUserPower.Rows[0]["AdminFlag"].ToString().Trim() : "";
            if (admin_flag != "179" && admin_flag != "1")
                Response.End();

            //获得接收到的参数
            string SSOUrl = "";

            if (Request["SSOUrl"] != null) SSOUrl = Request["SSOUrl"].Trim();

            try
            {
                // Application state is set before the stored parameter, so it already holds the
                // new value if SetParameterValue throws.
                Application["OBMEVAN-SSO"] = SSOUrl;
                BLL.Admin.Parameter.SetParameterValue("OBMEVAN-SSO", "", SSOUrl, "");
                Response.Write("TRUE");
            }
            catch (Exception err)
            {
                Response.Write(err.Message);
            }
            finally
            {
                Response.End();
            }
        }
    }
}
