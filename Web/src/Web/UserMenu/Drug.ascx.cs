/*
 * Loads the DRUG rights and the stock department flag for the session's department and hospital
 * into public fields. It also stores the flag in Session["StockDeptFlag"] for later requests.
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
    public partial class Drug : System.Web.UI.UserControl
    {
        public string strRights = "";
        public int intStockDeptFlag = 9;  //库房类型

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
                // Returning here leaves the defaults in place: strRights stays empty and
                // intStockDeptFlag stays 9.
                return;
            }


            if (Session["AccountID"] != null)
                strAccountID = Session["AccountID"].ToString().Trim();

            // DeptID is read without a null check, so a missing value throws here. A non-numeric
            // flag makes Convert.ToInt32 throw a FormatException.
            intStockDeptFlag = Convert.ToInt32(BLL.BLL.GetStockDeptFlag(Session["DeptID"].ToString(), Session["HospitalID"].ToString()).ToString());
            Session["StockDeptFlag"] = intStockDeptFlag;

            strRights = bllPowr.getSysRights(strAccountID, "DRUG", HospitalID);

        } 

    }

}
