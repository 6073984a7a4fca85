/*
 * Serves a sign-in page: Page_Load registers Web.zksignin with AjaxPro, exposes the debug flag and
 * the error and source query values, and hands any POST carrying a non-empty pass field to the
 * login page. On first load it fills the hospital-count hidden field, shows the hospital name when
 * a single hospital is returned, and reads the database and assembly version strings.
 * GetUserAsHospital and GetUserAsDept are AjaxPro methods returning '|'-separated 'id,name' pairs
 * for an account.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Diagnostics;
using DAL;
using BLL;
using System.Data.SqlClient;
using HisControl;

namespace Web.Demo
{
    public partial class ZKSSMZ : System.Web.UI.Page
        {
            /// <summary>
            /// Taken from the first row of G_B_Hospital; stays empty when that table has no rows.
            /// </summary>
            public string StrVersions = "";
            public string strFileVersions = "";//程序版本号
            protected string strError = "";
            protected string strSource = "";
            /// <summary>
            /// "1" when the compilation section has debug enabled, otherwise "0".
            /// </summary>
            protected string strDebug = "0";
            private void Page_Load(object sender, System.EventArgs e)
            {
                AjaxPro.Utility.RegisterTypeForAjax(typeof(Web.zksignin));

                System.Web.Configuration.CompilationSection config;
                config = (System.Web.Configuration.CompilationSection)
                System.Configuration.ConfigurationSettings.GetConfig("system.web/compilation");
                strDebug = config.Debug ? "1" : "0";

                if (null != Request.QueryString["error"])
                {
                    strError = Request.QueryString["error"].Trim();
                }
                if (null != Request.QueryString["source"])
                {
                    strSource = Request.QueryString["source"].Trim();
                }

                // Server.Transfer ends the current request, so nothing below runs once a password
                // is posted; the source is URL-encoded so it stays a single query-string value.
                if (Request.HttpMethod == "POST" && Request.Form["pass"].Length > 0)
                {
                    Server.Transfer("../UserDesk/login.aspx?source=" + System.Web.HttpUtility.UrlEncode(strSource));
                   
                }
                if (!this.Page.IsPostBack)
                {
                    // When getParameterInfo returns no 一家医院使用标志 entry, the hidden field falls back
                    // to "1".
                    Hashtable ht = BLL.Admin.Parameter.getParameterInfo("+", "", "11");
                    if (ht["一家医院使用标志"] != null)
                    {
                        hidHospitalCount.Value = ht["一家医院使用标志"].ToString();
                    }
                    else
                    {
                        hidHospitalCount.Value = "1";
                    }
                    // Querying as sa skips the account filter, so all hospitals come back; no '|'
                    // means a single 'id,name' pair, whose name part is shown. Example:
                    // "01,Central" shows "Central".
                    string strHospital = this.GetUserAsHospital("sa");
                    string[] str;
                    if (strHospital.IndexOf("|") == -1)
                    {
                        str = strHospital.Split(',');
                        HospitalIDName.Text = str[1];
                    }
                    this.DataBind();

                    string[] table = new string[] { "G_B_Hospital" };
                    string[] fields = new string[] { "HospitalID", "HospitalName ", "versions" };
                    DataTable HospitalTable = BLL.DBSelect.SeletDataTable(table, fields, null, "HospitalID", true);
                    if (HospitalTable.Rows.Count > 0)
                    {
                        StrVersions = HospitalTable.Rows[0]["versions"].ToString();
                    }

                    // FileVersion is read from the compiled Web.dll under the application's bin
                    // folder.
                    strFileVersions = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.AppDomain.CurrentDomain.BaseDirectory + "/bin/Web.dll").FileVersion;
                }
            }
            /// <summary>
            /// 查询使用流程参数
            /// </summary>
            private int GetFlowParameter()
            {
                //是否使用流水凭单
                return BLL.BLL.GetFlowParameter();
            }
            /// <summary>
            /// Strips trailing zeros after a decimal point and then a dangling point, working on
            /// the text form of the number. Example: text "12.500" becomes "12.5", and "12."
            /// becomes "12".
            /// </summary>
            public string DelZero(double d)
            {
                string str = Convert.ToString(d);
                if (str.IndexOf(".") > 0)
                {
                    str = str.TrimEnd('0');
                }
                // With no point at all, IndexOf gives -1 while Length - 1 is at least 0, so a
                // non-empty string passes through untouched.
                if (str.IndexOf(".") == str.Length - 1)
                {
                    str = str.Substring(0, str.IndexOf("."));
                }
                return str;
            }

            [AjaxPro.AjaxMethod]
            public string GetUserAsHospital(string UserName)
            {
                string SqlString = "select G_B_hospital.HospitalID,G_B_hospital.HospitalName from G_B_hospital";
                SqlParameter[] parms = new SqlParameter[] { new SqlParameter("@Account", UserName.Trim()) };

                if (UserName.Trim() != "sa")
                {
                    SqlString += " where exists(select 1 from G_B_account where Account=@Account and G_B_account.HospitalID=G_B_hospital.HospitalID)";
                }
                DataTable dt = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, SqlString, parms).Tables[0];

                string strResult = "";
                foreach (DataRow dr in dt.Rows)
                {
                    strResult += dr["HospitalID"].ToString() + "," + dr["HospitalName"].ToString() + "|";
                }
                if (strResult.Length > 0)
                {
                    strResult = strResult.Substring(0, strResult.Length - 1);
                }
                return strResult;
            }

            /// <summary>
            /// Returns the departments that Proc_GetLoginRightDept allows the account in that
            /// hospital, as 'dept,name' pairs joined by '|', then '#', then the account's default
            /// serving department. Example: "D1,Ward|D2,Clinic#D1"; with no rights and no default
            /// the result is just "#".
            /// </summary>
            [AjaxPro.AjaxMethod]
            public string GetUserAsDept(string UserName, string HospitalID)
            {
                SqlParameter[] paras = new SqlParameter[2];
                paras[0] = new SqlParameter();
                paras[1] = new SqlParameter();

                paras[0].DbType = DbType.String;
                paras[0].ParameterName = "@Account";
                paras[0].Value = UserName.Trim();

                paras[1].DbType = DbType.String;
                paras[1].ParameterName = "@HospitalID";
                paras[1].Value = HospitalID;

                DataTable dt = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.StoredProcedure, "Proc_GetLoginRightDept", paras).Tables[0];


                string strResult = "";
                foreach (DataRow dr in dt.Rows)
                {
                    strResult += dr["ServiceDept"].ToString() + "," + dr["DeptName"].ToString() + "|";
                }
                if (strResult.Length > 0)
                {
                    strResult = strResult.Substring(0, strResult.Length - 1);
                }
                // '#' is always appended, so callers can split on it even when either half is
                // empty.
                strResult += "#";
                //读取用户默认科室
                string SqlString = "select DeptIDServe from G_B_Worker  inner join G_B_account on G_B_account.WorkerID=G_B_Worker.WorkerID and G_B_account.HospitalID=G_B_Worker.HospitalID where G_B_account.Account=@Account";
                SqlParameter[] accountParas = new SqlParameter[] { new SqlParameter("@Account", UserName.Trim()) };
                // This lookup filters on the account only; the first returned row supplies the
                // default department.
                dt = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, SqlString, accountParas).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    strResult += dt.Rows[0]["DeptIDServe"].ToString();
                }
                return strResult;
            }
    }
}
