/*
 * Validates the user's session through HisLogin.ChkSession and sets no-cache headers on every
 * request; nothing else runs before the markup renders.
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
    public partial class DeskTopNew : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            HisLogin.ChkSession("");  //验证用户Session有效性
            HisLogin.SetHeaderNoCache();
        }
    }
}
