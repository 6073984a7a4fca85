/*
 * Menu control that puts the current account's rights for the Instrm subsystem into strRights,
 * using AccountID and HospitalID from session.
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
   public partial class InstrmMenu : System.Web.UI.UserControl
    {
        public string strRights = "";
       protected void Page_Load(object sender, EventArgs e)
       {
           //用户权限
           BLL.Admin.UserPower us = new BLL.Admin.UserPower();
           string accid = "";
           string Hospid = "";
           if (Session["HospitalID"] != null)
           {
               Hospid = Session["HospitalID"].ToString().Trim();
           }
           else
           {
               // Writing the script does not stop the method, so getSysRights still runs, with an
               // empty hospital ID.
               Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
           }
           if (Session["AccountID"] != null)
           {
               accid = Session["AccountID"].ToString().Trim();
           }

           this.strRights = us.getSysRights(accid, "Instrm", Hospid);
       }
}
}
