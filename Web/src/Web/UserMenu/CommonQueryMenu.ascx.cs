/*
 * Menu control that lists query pages for a module and loads the account's rights for two doctor
 * modules. The parent sets Module through ModuleID before load. Page_Load needs a session
 * HospitalID, then on the first request Bind turns the module's query tables into HTML rows kept
 * in str for the markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Web.UserMenu
{
    public class CommonQueryMenu : System.Web.UI.UserControl
    {
        public string strRights = "";
        /// <summary>
        /// Write-only; it just stores into Module, which Page_Load and Bind read.
        /// </summary>
        public string ModuleID
        {
            set
            {
                Module = value;
            }
        }
        public string Method = "";
        
        public string Module = "";
        public string str = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            BLL.Admin.UserPower bll = new BLL.Admin.UserPower();
            string AccountID = "";
            string HospitalID = "";
            if (Session["HospitalID"] != null)
            {
                HospitalID = Session["HospitalID"].ToString().Trim();
            }
            else
            {
                // Without a hospital in session it writes a script that alerts and closes the top
                // window, then stops before rights or menu items load.
                Response.Write("<script>alert('你长时间没有登录，请重新登录！');top.close();</script>");
                return;
            }
            if (Session["AccountID"] != null)
            {
                AccountID = Session["AccountID"].ToString().Trim();
            }
            // Rights are fetched only for odoct and idoct, compared case-insensitively; other
            // modules leave strRights empty.
            if (Module.ToLower() == "odoct")
            {
                strRights = bll.getSysRights(AccountID, "odoct", HospitalID);
            }
            if (Module.ToLower() == "idoct")
            {
                strRights = bll.getSysRights(AccountID, "idoct", HospitalID);
            }

          

            if (!IsPostBack)
            {
                // On postbacks Bind is skipped, so str stays empty on this new control instance.
                Bind(Module);
            }
        }
        public void Bind(string Module)
        {
            int stockflag = 0;
            // Stock-department flag for the session department and hospital, passed with the
            // module to Get_G_S_Query_Table.
            stockflag = Convert.ToInt32(BLL.BLL.GetStockDeptFlag(Session["DeptID"].ToString(), Session["HospitalID"].ToString()).ToString());
            DataTable Querytable = BLL.BLL.Get_G_S_Query_Table(Module, stockflag, Session["HospitalID"].ToString());
            if (Querytable != null)
            {
                for (int i = 0; i < Querytable.Rows.Count; i++)
                {
                    // Each row becomes a label that closes the submenu and points the parent's
                    // main frame at Query_Right.aspx for that table and hospital; the caption is
                    // TableCName followed by 查询.
                    str += " <tr> \r\n <td height=\"33\" align=\"center\">\r\n    <label class=\"lblHtc\" onclick=\"closeSubMenu();parent.main.location.href='../Query/Query_Right.aspx?TableName=" + Querytable.Rows[i]["TableName"].ToString() + "&HospitalID=" +
                          Querytable.Rows[i]["HospitalID"].ToString() + "';\"> \r\n        " + Querytable.Rows[i]["TableCName"].ToString() + "查询 \r\n    </label></td>\r\n</tr>\r\n";
                }
            }

        }



    }
}
