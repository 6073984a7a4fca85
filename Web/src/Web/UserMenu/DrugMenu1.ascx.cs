/*
 * Loads the session user's DRUG rights string and the session's stock-department flag into public
 * fields that the menu markup reads. If HospitalID is missing from session, it writes a script
 * that alerts and closes the top window, then stops.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DAL;
using YYControls.WF;
using BLL;
using log4net;

namespace Web.UserMenu
{
    public partial class DrugMenu1 : System.Web.UI.Page
    {
        public string Method = "";
        public string strRights = "";   //用户权限字符串
        /// <summary>
        /// The default 9 survives only when Page_Load returns early, since a normal load overwrites
        /// it from session.
        /// </summary>
        public int intStockDeptFlag = 9;  //药剂科室药库类型

        protected void Page_Load(object sender, EventArgs e)
        {
            Method = Request.QueryString["Method"];
            //根据用户ID，取得权限信息
            BLL.Admin.UserPower up = new BLL.Admin.UserPower();

            string UserID = "";
            string sesHID = "";
            //医院ID
            if (Session["HospitalID"] != null)
            {
                sesHID = Session["HospitalID"].ToString().Trim();
            }
            else
            {
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
                // Returning here leaves strRights empty and intStockDeptFlag at 9.
                return;
            }

            //用户ID
            if (Session["AccountID"] != null)
            {
                // A missing AccountID leaves UserID empty, and the rights lookup still runs with
                // "".
                UserID = Session["AccountID"].ToString().Trim();
            }


            // Session["StockDeptFlag"] must be present and hold an integer string, or this line
            // throws.
            intStockDeptFlag = Convert.ToInt32(Session["StockDeptFlag"].ToString());
            strRights = up.getSysRights(UserID, "DRUG", sesHID);
        }
    }
}
