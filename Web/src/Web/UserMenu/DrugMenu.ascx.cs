/*
 * On load, reads the Method query value and the user's DRUG rights string into public fields,
 * along with the stock department flag from Session. A missing HospitalID stops loading, shows an
 * alert and closes the top window, leaving the fields at their defaults. A missing AccountID still
 * queries rights, with an empty user ID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BLL;
using BLL.Admin;

namespace Web.UserMenu
{
    public partial class DrugMenu : System.Web.UI.UserControl
    {
        public string Method = "";
        public string strRights = "";
        /// <summary>
        /// Keeps 9 when loading stops early for a missing hospital.
        /// </summary>
        public int intStockDeptFlag = 9;//库存库房权限。
        protected void Page_Load(object sender, EventArgs e)
        {
            Method = Request.QueryString["Method"];

            UserPower upUserPower = new UserPower();
            string userID = "";
            string hospitalID = "";
            if (Session["HospitalID"] != null)
            {
                hospitalID = Session["HospitalID"].ToString().Trim();
            }
            else
            {
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
                return;
            }
            if (Session["AccountID"] != null)
            {
                userID = Session["AccountID"].ToString().Trim();
            }
            // StockDeptFlag must be in Session and parse as an integer, or this throws.
            intStockDeptFlag = Convert.ToInt32(Session["StockDeptFlag"].ToString());
            strRights = upUserPower.getSysRights(userID, "DRUG", hospitalID);

        }
    }
}
