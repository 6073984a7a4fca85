/*
 * Prepares the top navigation frame. After the session and no-cache checks, it reads the account's
 * admin flag and fills ArrConn with one [SubSysID, SubSysAlias, SubSysIconFile] row per subsystem
 * the account may open. It then loads the version strings and the account's default subsystem for
 * the markup. Session HospitalID must be present, because it is read without a null check.
 */
namespace Web.UserDesk
{
    using System;
    using System.Data;
    using System.Collections;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// 顶部页面，显示导航菜单
    /// </summary>
    public class top : System.Web.UI.Page
    {
        protected HtmlHead Head1;

        private BLL.Admin.UserPower userPowerBLL = new BLL.Admin.UserPower();   //实例化登录用户权限业务逻辑类

        public string StrVersions = ""; public string strFileVersions = "";

        /// <summary>
        /// 默认子系统
        /// </summary>
        protected string StrDefaultSubSysName = "";   //默认子系统和快捷方式

        /// <summary>
        /// Raw value of the fun query parameter for the markup, left empty when absent.
        /// </summary>
        protected string strFunId = "";

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            Response.Expires = -1;

            //检查合法用户及合法菜单
            HisControl.HisLogin.ChkSession("");
            HisControl.HisLogin.SetHeaderNoCache();

            string strBel = "";
            Response.Expires = -1;
            if (Session["AccountID"]!=null)  
               strBel = HttpContext.Current.Session["AccountID"].ToString().Trim();
            
            string strflag = "";
            // Only the first access row's AdminFlag decides the menu. A missing AccountID still
            // reaches this lookup as an empty account.
            DataTable dt = userPowerBLL.getAccess(strBel, Session["HospitalID"].ToString());
            if (dt.Rows.Count > 0)
            {
                strflag = dt.Rows[0]["AdminFlag"].ToString().Trim();
            }

            //判断传入的参数是否为空
            if (Request.QueryString["fun"] != null)
            {
                this.strFunId = Request.QueryString["fun"];
            }

            //根据权限去加载对应子系统
            if (strflag == "179" || strflag == "1")
            {
                // Flags "179" and "1" drop the access rows and list every subsystem, because the
                // "1=1" condition filters nothing.
                dt.Clear();
                dt = BLL.BLL.GetSys_Table(new ArrayList { "1=1" });
                this.ArrConn = new string[dt.Rows.Count, 3];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ArrConn[i, 0] = dt.Rows[i]["SubSysID"].ToString().Trim();
                    ArrConn[i, 1] = dt.Rows[i]["SubSysAlias"].ToString().Trim();
                    ArrConn[i, 2] = dt.Rows[i]["SubSysIconFile"].ToString().Trim();
                }
            }
            else if (strflag == "2" || strflag == "9")
            {
                // Flags "2" and "9" build the menu from the access rows themselves, which must
                // carry the three subsystem columns. Any other flag leaves ArrConn null.
                this.ArrConn = new string[dt.Rows.Count, 3];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ArrConn[i, 0] = dt.Rows[i]["SubSysID"].ToString().Trim();
                    ArrConn[i, 1] = dt.Rows[i]["SubSysAlias"].ToString().Trim();
                    ArrConn[i, 2] = dt.Rows[i]["SubSysIconFile"].ToString().Trim();
                }
            }
            
            {
                string[] Tables0 = { "G_B_Hospital" };
                DataTable table0 = BLL.DBSelect.SeletDataTable(Tables0, new string[] { "HospitalID", "HospitalName ", "versions" }, null, "HospitalID", true);
                if (table0.Rows.Count > 0)
                {
                    StrVersions = table0.Rows[0]["versions"].ToString();
                }
                strFileVersions = System.Diagnostics.FileVersionInfo.GetVersionInfo(AppDomain.CurrentDomain.BaseDirectory + "/bin/Web.dll").FileVersion;
  
                string[] Tables = { "G_B_user_right" };
                string[] Columns = { "SubSysID" };
                
                ArrayList Condition=new ArrayList();
                // Quotes are doubled because these conditions are embedded as SQL string literals.
                // If several rows have DefaultFlag '1', the first returned SubSysID is used.
                Condition.Add("Account='" + strBel.Replace("'", "''") + "'" );
                Condition.Add("DefaultFlag='1'" );
                Condition.Add("HospitalID='" + Session["HospitalID"].ToString().Replace("'", "''") + "'" );
                table0 = BLL.DBSelect.SeletDataTable(Tables, Columns, Condition, "HospitalID", true);
                if (table0.Rows.Count > 0)
                {
                   this.StrDefaultSubSysName = table0.Rows[0][0].ToString();
                }
            }
        }

        public string[,] ArrConn;

    }
}
