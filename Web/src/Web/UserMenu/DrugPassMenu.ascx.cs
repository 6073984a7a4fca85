/*
 * Reads the session hospital and account into locals on every load. When HospitalID is missing, it
 * writes an alert script that closes the top window.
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
    public class DrugPassMenu : System.Web.UI.UserControl
    {

        /// <summary>
        /// Page_Load never assigns this field, so the markup gets an empty string unless it is set
        /// from outside.
        /// </summary>
        public string strRights = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            BLL.Admin.UserPower myPower = new BLL.Admin.UserPower(); 
            string strAccount = "";
            string strHospital = "";
            if (Session["HospitalID"] != null)    //医院编码
                strHospital = Session["HospitalID"].ToString().Trim();
            else
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            if (Session["AccountID"] != null)    //工号
                strAccount = Session["AccountID"].ToString().Trim();

            
        }
    }
}
