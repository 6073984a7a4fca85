/*
 * Loads the "iNurse" rights for the session's account and hospital into strRights. It also reads
 * two parameters, whether XML structured and Word electronic medical records are used, into strXml
 * and strWord. A missing HospitalID only triggers an alert.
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
    public partial class iNURSEMenu : System.Web.UI.UserControl
    {

        public string strRights = "";
        public string strWord = "";
        public string strXml = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {

            BLL.Admin.UserPower bllPowr = new BLL.Admin.UserPower();

            string strAccountID = "";
            string HospitalID = "";

            if (Session["HospitalID"] != null)
                HospitalID = Session["HospitalID"].ToString().Trim();
            else
            {
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            }

            if (Session["AccountID"] != null)
                strAccountID = Session["AccountID"].ToString().Trim();


            strRights = bllPowr.getSysRights(strAccountID, "iNurse", HospitalID);

            // Only element 0 of the returned array is kept, for the XML record parameter here and
            // for the Word record parameter on the next line.
            strXml =  BLL.Admin.Parameter.GetParameterValue("采用XML结构化电子病历", "")[0];

            strWord = BLL.Admin.Parameter.GetParameterValue("采用Word电子病历", "")[0];

        }
    }
}
