/*
 * Builds the ArrConn table of subsystems for the account and hospital in session: ID, name, an
 * account label, the default flag and the module. UserPower.getAccess supplies AdminFlag. Accounts
 * whose flag is "179" or "1" see every subsystem, while others see only subsystems that have a
 * G_B_User_Right row. SetDefaultSubSys is an AjaxPro method that marks one subsystem as the
 * account's default and clears that flag on all the others.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using HisControl;
using BLL.Admin;
using AjaxPro;
using DAL;
using BLL;

namespace Web.UserDesk
{
    public partial class DeskList : System.Web.UI.Page
    {
        /// <summary>
        /// Columns per row: 0 SubSysID, 1 SubSysName, 2 account or the fixed admin label, 3
        /// DefaultFlag, 4 module.
        /// </summary>
        public string[,] ArrConn;
        public string StrVersions = "";
        
        /// <summary>
        /// Used only to read AdminFlag. The subsystem rows come from this page's own getAccess.
        /// </summary>
        UserPower userPowerBLL = new UserPower();

        protected string strAccount = "";

        private void Page_Load(object sender, System.EventArgs e)
        {
            HisLogin.ChkSession("");
            HisLogin.SetHeaderNoCache();
            AjaxPro.Utility.RegisterTypeForAjax(typeof(DeskList));
            Response.Expires = -1;
            if (Session["AccountID"] != null)
            {
                // strAccount stays "" when the session has no AccountID, and then the local
                // getAccess returns null.
                strAccount = System.Web.HttpContext.Current.Session["AccountID"].ToString().Trim();
            }
            string strAdmin = "";
            // Only the first row's AdminFlag counts. With no rows, strAdmin stays "" and the
            // non-admin branch runs.
            DataTable dtAdmin = userPowerBLL.getAccess(strAccount, Session["HospitalID"].ToString());
            if (dtAdmin.Rows.Count > 0)
            {
                strAdmin = dtAdmin.Rows[0]["AdminFlag"].ToString().Trim();
            }
            DataTable dt = getAccess(strAccount, Session["HospitalID"].ToString());

            if (strAdmin == "179" || strAdmin == "1")
            {
                // Admins get one row per subsystem. Within this branch the test below always
                // holds, so column 2 is always the admin label.
                ArrConn = new string[dt.Rows.Count, 5];
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    ArrConn[i, 0] = dt.Rows[i]["SubSysID"].ToString().Trim();
                    ArrConn[i, 1] = dt.Rows[i]["SubSysName"].ToString().Trim();
                    if ((strAdmin == "179" || strAdmin == "1"))
                    {
                        ArrConn[i, 2] = "管理员";
                    }
                    else
                    {
                        ArrConn[i, 2] = dt.Rows[i]["Account"].ToString().Trim();
                    }
                    ArrConn[i, 3] = dt.Rows[i]["DefaultFlag"].ToString();
                    // Drops the first character of module when it is longer than one character, so
                    // "A01" becomes "01". Otherwise the cell stays null.
                    if (dt.Rows[i]["module"].ToString().Length > 1)
                    {
                        ArrConn[i, 4] = dt.Rows[i]["module"].ToString().Substring(1);
                    }
       
                }
            }
            else
            {
                // Keeps only subsystems that have a right row for the account. Column 2 gets that
                // account and column 4 gets module unchanged.
                DataRow[] dr = dt.Select("Account is not null ");
                ArrConn = new string[dr.Length, 5];
                for (int i = 0; i <= dr.Length - 1; i++)
                {
                    ArrConn[i, 0] = dr[i]["SubSysID"].ToString().Trim();
                    ArrConn[i, 1] = dr[i]["SubSysName"].ToString().Trim();
                    if ((strAdmin == "179" || strAdmin == "1"))
                    {
                        ArrConn[i, 2] = "管理员";
                    }
                    else
                    {
                        ArrConn[i, 2] = dr[i]["Account"].ToString().Trim();
                    }
                    ArrConn[i, 3] = dr[i]["DefaultFlag"].ToString();
                    ArrConn[i, 4] = dr[i]["module"].ToString();
       
                }
            }
        }
        //获得模块权限
        public DataTable getAccess(string strAccount, string strHospitalId)
        {
            if(strAccount != null && strAccount.ToString().Trim() != "")
            {
                // The LEFT JOIN keeps every subsystem and leaves the right columns null where the
                // account has no right there. Rows are ordered by module, then SubSysNo. A null or
                // blank account returns null without a query.
                string sql = "select G_S_subsys.*,G_B_User_Right.Account,AdminFlag,UserRight,G_B_User_Right.DefaultFlag from G_S_subsys left join G_B_User_Right on  G_S_subsys.SubSysID=G_B_User_Right.SubSysID  and Account=@Account and Hospitalid=@HospitalID order by module,SubSysNo ";
                // A null hospital ID is sent as "".
                SqlParameter[] SP = new SqlParameter[] { new SqlParameter("@Account", strAccount), new SqlParameter("@HospitalID", (object)strHospitalId ?? "") };
                return DAL.SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, sql, SP).Tables[0];
            }
            return null;
            
        }

        #region 设置默认子系统
        /// <summary>
        /// 设置默认子系统
        /// </summary>
        [AjaxPro.AjaxMethod]
        public string SetDefaultSubSys(string SubSysID)
        {
            // Two statements run in one batch: the chosen subsystem is set to 1 and all the
            // account's others to 0. ExecuteNonQuery counts rows from both statements, so an
            // unknown SubSysID still returns "1" if the account has other rights.
            string AccountID = System.Web.HttpContext.Current.Session["AccountID"].ToString().Trim();
            string sql = "Update G_B_user_right set DefaultFlag=1 where Account=@Account and SubSysID=@SubSysID"
                + ";Update G_B_user_right set DefaultFlag=0 where Account=@Account and SubSysID<>@SubSysID";
            try
            {
                using (SqlConnection conn = new SqlConnection(CBase.strConn))
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@Account", AccountID);
                    cmd.Parameters.AddWithValue("@SubSysID", SubSysID ?? "");
                    conn.Open();
                    return cmd.ExecuteNonQuery() > 0 ? "1" : "0";
                }
            }
            catch (Exception ex)
            {
                
                // On failure it logs to Trace, writes an alert script into the response and
                // returns "0".
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("<script>alert('中科友好提示：更新出现异常')</script>");
                return "0";
            }
        }
        #endregion
    }
}
