/*
 * Entry page that caches the OBMEVAN-SSO parameter in application state when needed, then checks
 * the session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using HisControl;

namespace Web
{
    public class _Default : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected string strError = "";
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Reloaded only while the cached value is missing or empty; the second element of
            // GetParameterValue's result is stored.
            if (Application["OBMEVAN-SSO"] == null || Application["OBMEVAN-SSO"].ToString().Length == 0)
            {
                string _ssoSqls = BLL.Admin.Parameter.GetParameterValue("OBMEVAN-SSO", "")[1];
                Application["OBMEVAN-SSO"] = _ssoSqls;
            }
            HisControl.HisLogin.ChkSession("Default");
        }
    }
}
