/*
 * Checks the session, disables caching, then reads the url and entrflag query values into public
 * fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using HisControl;

namespace Web.UserDesk
{
    public partial class mainTabPage : System.Web.UI.Page
    {
        public string strUrl = "";
        public string strEntr = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            HisLogin.ChkSession("");  //验证用户Session有效性
            HisLogin.SetHeaderNoCache();
            if (Request.QueryString["url"] != null) {
                this.strUrl = Request.QueryString["url"].ToString();
                // '!' stands in for '&' so a nested URL can carry several parameters inside one
                // outer value. Example: "a.aspx?x=1!y=2" becomes "a.aspx?x=1&y=2".
                this.strUrl = this.strUrl.Replace('!', '&');
            }
            if (Request.QueryString["entrflag"] != null)
            {
                this.strEntr = Request.QueryString["entrflag"].ToString().Trim();
            }

        }
    }
}
