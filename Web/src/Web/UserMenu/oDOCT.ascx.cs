/*
 * Menu control for the oDOCT subsystem. On load it reads AccountID and HospitalID from session and
 * stores the account's oDOCT rights in strRights. It then sets strCardFlag to the first value of
 * the hospital's 门诊使用预交金扣款 parameter.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL.Admin;
using Parameter = BLL.Admin.Parameter;

namespace Web.UserMenu
{
    public partial class oDOCT : System.Web.UI.UserControl
    {
        public string strRights = "";
        /// <summary>
        /// Starts as "0" and is replaced by the parameter value on every load.
        /// </summary>
        public string strCardFlag = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            //用户权限
            BLL.Admin.UserPower us = new BLL.Admin.UserPower();
     
            string accid = "";
            string Hospid = "";
            if (Session["AccountID"] != null)//当前用户
            {
                accid = Session["AccountID"].ToString().Trim();
            }
            if (Session["HospitalID"] != null)//当前用户所在医院编号
            {
                Hospid = Session["HospitalID"].ToString().Trim();
            }
            else
            {
                // The alert does not end the method, so the rights and the parameter are still
                // looked up, with an empty hospital ID.
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
            }

            this.strRights = us.getSysRights(accid, "oDOCT", Hospid);
            this.strCardFlag = Parameter.GetParameterValue("门诊使用预交金扣款", Hospid)[0];

        }
   }
}
