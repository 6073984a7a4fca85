/*
 * Loads the signed-in account's rights for the oDOCT module and two system parameter values into
 * public strings on every load. The hospital and account IDs come from session and are read first
 * because the rights lookup needs both; each parameter keeps only the first element its lookup
 * returns.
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
    public class oDOCTMenu : System.Web.UI.UserControl
    {
        /// <summary>
        /// 医院ID
        /// </summary>
        private string sesHID = "";
        //用户权限
        public string strRights = "";

        public string strWord = "";

        public string strXml = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            sesHID = Convert.ToString(Session["HospitalID"]);

            BLL.Admin.UserPower BULpower = new BLL.Admin.UserPower();

            string admin = "";
            if (Session["AccountID"] != null)
            {
                admin = Session["AccountID"].ToString().Trim();
            }
            else
            {
                // This only writes a closing script into the response, and the method then goes on
                // to ask for rights with an empty account ID.
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            }
            //用户权限
            strRights = BULpower.getSysRights(admin, "oDOCT", sesHID);

            strXml = BLL.Admin.Parameter.GetParameterValue("采用XML结构化电子病历", "")[0];

            strWord = BLL.Admin.Parameter.GetParameterValue("采用Word电子病历", "")[0];
        }
    }
}
