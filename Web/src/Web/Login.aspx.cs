/*
 * Prepares the login page's hidden fields. The page reads the posted hospital, department, account
 * and password values and passes them to HisLogin.GetSession. When a source query string is
 * present, it derives an account flag from the user's access rows. It also keeps two
 * application-wide tallies, PCount and GLOBAL_USER_LIST, and fills window-mode parameters and the
 * root path. Session["HospitalID"] is read only after GetSession and is dereferenced with
 * ToString, so it must be set by then. Only SqlException is caught, and its message is written to
 * the response.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using BLL;
using BLL.Admin;
using Parameter = BLL.Admin.Parameter;

namespace Web
{
    public partial class Login : System.Web.UI.Page
    {
        /// <summary>
        /// Created per page instance; getAccess on this object supplies the rows that the account
        /// flag is derived from.
        /// </summary>
        UserPower userPowerBLL=new UserPower();
        BldUserPower bldUserPowerBLL=new BldUserPower();

        protected void Page_Load(object sender, EventArgs e)
        {
                // Expires of zero together with SetNoStore keeps the page out of browser and proxy
                // caches, so every visit rebuilds the hidden fields.
                Response.Expires = 0;
                Response.Cache.SetNoStore();
                // 检验ID密码是否合法                   
                try
                {

                    string drpHospitalID = BLL.BLL.SqlEncode(Request.Form["drpHospitalID"]);
                    string ddl_Dept = BLL.BLL.SqlEncode(Request.Form["ddl_Dept"]);
                    string accountID = BLL.BLL.SqlEncode(Request.Form["ID"]);
                    string pass = BLL.BLL.SqlEncode(Request.Form["pass"]);
                    string sessionID = BLL.BLL.SqlEncode(Session["AccountID"]);

                    // An empty hospital field falls back to "11" before GetSession is called.
                    if (drpHospitalID == "")
                    {
                        drpHospitalID = "11";
                    }
              
                    HisControl.HisLogin.GetSession("His", accountID, pass, ddl_Dept, drpHospitalID);

                // The flag logic runs only when a source query string is present; otherwise
                // hidAccountFlag keeps its markup value.
                if (Request.QueryString["source"] != null)
                {
                    hidSource.Value = HttpUtility.UrlDecode(Request.QueryString["source"].Trim());

                    string admin_flag = "";

                    DataTable tempUser = userPowerBLL.getAccess(accountID, Session["HospitalID"].ToString());

                    // With no rows admin_flag stays empty, matches none of the branches below, and
                    // the flag is left unset.
                    if (tempUser.Rows.Count > 0)
                    {
                        admin_flag = tempUser.Rows[0]["AdminFlag"].ToString().Trim();
                    }

                    // admin_flag is taken from the first row only; flag 179 or 1 sets the account
                    // flag without looking at subsystems.
                    if (admin_flag == "179" || admin_flag == "1")///医院超级管理员/全院管理员
                    {
                        hidAccountFlag.Value = "1";
                    }
                    else if (admin_flag == "2" || admin_flag == "9")// 病区管理员/部门管理员
                    {
                        string strSubSysID = "", strUserRight="";
                        // For flags 2 and 9 every row is scanned. Flag 2 needs a row whose
                        // SubSysID is LAB or EXAM. Flag 9 needs such a row whose UserRight also
                        // contains "申请处理". The first qualifying row sets the flag and ends the
                        // loop.
                        for (int i = 0; i < tempUser.Rows.Count; i++)
                        {
                            strSubSysID = tempUser.Rows[i]["SubSysID"].ToString().Trim();
                            if (admin_flag == "2")//病区管理员
                            {
                                if ((strSubSysID == "LAB" || strSubSysID == "EXAM"))
                                {
                                    hidAccountFlag.Value = "1";
                                    break;
                                }
                            }
                             if (admin_flag == "9")//部门管理员
                            {
                                if ((strSubSysID == "LAB" || strSubSysID == "EXAM"))
                                {
                                    strUserRight = tempUser.Rows[i]["UserRight"].ToString().Trim();
                                    if (strUserRight.IndexOf("申请处理") != -1)
                                    {
                                        hidAccountFlag.Value = "1";
                                        break;
                                    }
                                }
                            }
                        }
                        
                    }
                }
                    int pCount;
                   
                    // A stored negative count is reset to 0, and the count grows only when
                    // sessionID is empty. Example: stored 5 with an empty sessionID gives 6;
                    // stored -3 with a non-empty sessionID gives 0. The very first store is 1
                    // whatever sessionID holds.
                    if (Application["PCount"] != null)
                    {
                        pCount = Convert.ToInt32(Application["PCount"]);
                        if (pCount < 0)
                            pCount = 0;

                        if (sessionID == "")
                            pCount = pCount + 1;

                        Application.Set("PCount", pCount);
                    }
                    else
                    {
                        Application.Add("PCount", 1);
                    }
                    string usrID = accountID;
                    // The list is created when absent, and an id is appended only if no equal
                    // string is already present, so repeated loads keep one entry per account.
                    ArrayList arlUserList = (Application.Get("GLOBAL_USER_LIST") as ArrayList);
                    if (arlUserList == null)
                    {
                        arlUserList = new ArrayList();
                    }

                    int flg = 0;
                    for (int i = 0; i < arlUserList.Count; i++)
                    {
                        if (usrID == arlUserList[i] as string)
                        {
                            flg = 1;
                        }
                    }

                    if (flg == 0)
                    {
                        arlUserList.Add(usrID);
                    }
                    // Add is used for a new key and Set for an existing one, so the list object is
                    // written back either way.
                    if (Application.Get("GLOBAL_USER_LIST") == null)
                    {
                        Application.Add("GLOBAL_USER_LIST", arlUserList);
                    }
                    else
                    {
                        Application.Set("GLOBAL_USER_LIST", arlUserList);
                    }

                    // Each hidden value is element 0 of the array that GetParameterValue returns
                    // for the current hospital.
                    hidMutiWindows.Value = Parameter.GetParameterValue("调试_允许同时打开多个ZKHIS实例", Session["HospitalID"].ToString())[0];
                    hidModeWindows.Value = Parameter.GetParameterValue("调试_ZKHIS系统显示方式", Session["HospitalID"].ToString())[0];

                    hidRootURL.Value = GetRootPath();
                    hidUrlFilePath.Value = HisControl.HisLogin.DefaultHtml;
                  

                }
                catch (SqlException sqlex)
                {
                    Response.Write("数据库连接失败！<br>");
                    Response.Write(sqlex.Message.ToString());
                }
        }

        /// <summary>
        /// Builds host, then ":port" unless the port is empty or "80", then the application path.
        /// Only when the result ends in "/" is that slash removed and every '-', '.' and ':'
        /// stripped. Example: host "a-b.c", port "8080", path "/" gives "a-b.c:8080/", which
        /// becomes "abc8080". With path "/app", "a-b.c:8080/app" is returned unchanged.
        /// </summary>
        private static string GetRootPath()
        {
            string http = HttpContext.Current.Request.ServerVariables["HTTPS"];
            bool isHttps = http == "on" ? true : false;

            string hostName = HttpContext.Current.Request.ServerVariables["Server_Name"];
            string port = HttpContext.Current.Request.ServerVariables["SERVER_PORT"];
            string appPath = HttpContext.Current.Request.ApplicationPath;

            string rootPath = hostName + (port.Length > 0 ? port != "80" ? ":" + port : string.Empty : string.Empty) + appPath; 
            
            if (rootPath.LastIndexOf("/") == rootPath.Length - 1)
            {
                rootPath = rootPath.Substring(0, rootPath.Length - 1).Replace("-", "").Replace(".", "").Replace(":", "");
            }
            return rootPath;
        }
    }
}
