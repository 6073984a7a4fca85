/*
 * Saves the SSOUrl request value as the OBMEVAN-SSO setting, first in application state and then
 * through BLL.Admin.Parameter, and answers with plain text: TRUE on success or the exception
 * message.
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

            //获得接收到的参数
            string SSOUrl = "";

            // A missing SSOUrl stores an empty string.
            if (Request["SSOUrl"] != null) SSOUrl = Request["SSOUrl"].Trim();

            try
            {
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
                // Ending the response here, on success or failure, keeps any page markup out of
                // the plain-text reply.
                Response.End();
            }
        }
    }
}
