/*
 * Handles a login or account-switch request whose values come in the query string, and answers
 * with a bare value. If checkAdmin is set, it only reports whether that account has an admin flag
 * for the hospital, writing 1 or 0, and goes no further. Otherwise it calls HisLogin.GetSession
 * with the account, password, department and hospital, then appends the account to the
 * application-wide GLOBAL_USER_LIST. Finally it writes GetSession's integer result. A SqlException
 * is written back as a message instead.
 */
using System;
using System.Web;
using System.Collections;
using System.Data;
using DAL;
using System.Data.SqlClient;
using BLL;
using BLL.Admin;

namespace Web
{
    /// <summary>
    /// ChangeAcountLogin 的摘要说明
    /// </summary>
    public class ChangeAcountLogin : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;

        BLL.Admin.UserPower userPowerBLL = new BLL.Admin.UserPower();

        BLL.Admin.BldUserPower bldUserPowerBLL = new BLL.Admin.BldUserPower();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Expires = 0 and SetNoStore stop the browser from caching the answer, so every check
            // reaches the server.
            Response.Expires = 0;
            Response.Cache.SetNoStore();

            try
            {
                // Every query value goes through SqlEncode before it is used in the lookups below.
                string strBase = BLL.BLL.SqlEncode(Request.QueryString["drpHospitalID"]);
                string Acount = BLL.BLL.SqlEncode(Request.QueryString["ID"]);
                string pwd = BLL.BLL.SqlEncode(Request.QueryString["pass"]);
                string DeptID = BLL.BLL.SqlEncode(Request.QueryString["DeptID"]);
                string AdminCheck = BLL.BLL.SqlEncode(Request.QueryString["checkAdmin"]);

                //检测是否管理者账号，实现无需密码登陆。
                if (AdminCheck != null && AdminCheck != "")
                {
                    // Without a hospital, account sa uses the fixed value "11", and any other
                    // account uses the session's HospitalID. In that case the session value must
                    // be set, or ToString throws.
                    if (strBase == null || strBase == "")
                    {
                        if (AdminCheck.ToLower() == "sa")
                        {
                            strBase = "11";
                        }
                        else
                        {
                            strBase = Session["HospitalID"].ToString();
                        }

                    }

                    DataTable dt;
                    dt = userPowerBLL.getAccess(AdminCheck, strBase);//当选择某个医院的时候，也需要产物判断是否该医院的管理员
                    // Only the first access row's AdminFlag decides the answer.
                    if (dt.Rows.Count > 0)
                    {
                        string strAdminFlag = dt.Rows[0]["AdminFlag"].ToString().Trim();  //权限标志

                        if (strAdminFlag == "179" || strAdminFlag == "1")//AdminFlag是NVarchar类型，可能一些保存还不是int类型，所以同时判断一下最安全
                        {
                            Response.Write("1");
                            Response.End();
                            return;
                        }
                    }
                    // Reached when no access row exists or the flag is anything else; for example,
                    // AdminFlag "2" gives 0.
                    Response.Write("0");
                    Response.End();
                    return;
                }

                //--Session:验证通过用户，并返回验证信息，DeptID用户传入的部位，为后续运行提供基本数据--
                int res = HisControl.HisLogin.GetSession("His_Change", Acount, pwd, DeptID, strBase);

                // HospitalID is read from the session after GetSession has run for this account.
                DataTable dt1 = userPowerBLL.getAccess(Acount, Session["HospitalID"].ToString());//当选择某个医院的时候，也需要产物判断是否该医院的管理员 
                if (dt1.Rows.Count > 0)
                {
                    string strAdminFlag = dt1.Rows[0]["AdminFlag"].ToString().Trim();  //权限标志  
                }

                #region 添加 Global_user_List

                int longtime;
                // When PCount exists it is clamped to zero or more and stored back; when absent it
                // is created as 1.
                if (Application["PCount"] != null)
                {
                    longtime = Convert.ToInt32(Application["PCount"]);
                    if (longtime < 0)
                    {
                        longtime = 0;
                    }
                    Application.Set("PCount", longtime);
                }
                else
                {
                    Application.Add("PCount", 1);
                }

                string UserID = Acount;
                // GLOBAL_USER_LIST lives in Application state and is shared by every session. The
                // account is appended on every pass through this path, whatever res is, so
                // repeated logins add the same account again.
                System.Collections.ArrayList GlobalAcountList = Application.Get(
                    "GLOBAL_USER_LIST") as System.Collections.ArrayList;

                if (GlobalAcountList == null)
                {
                    GlobalAcountList = new System.Collections.ArrayList();
                }
                GlobalAcountList.Add(UserID);
                
                // Add creates the key the first time; later requests Set it again.
                if (Application.Get("GLOBAL_USER_LIST") == null)
                {
                    Application.Add("GLOBAL_USER_LIST", GlobalAcountList);
                }
                else
                {
                    Application.Set("GLOBAL_USER_LIST", GlobalAcountList);
                }
                #endregion

                // res from GetSession is written as plain text, so the caller tells the outcomes
                // apart by the number.
                Response.Write(res);
                Response.End();

            }
            catch (SqlException ex)
            {
                // Only SqlException is caught here; its message follows a fixed prefix, and any
                // other exception propagates.
                Response.Write("数据库连接失败！<br>");
                Response.Write(ex.Message.ToString());
            }

        }
    }
}
