/*
 * Prepares a sign-in page, and on a first, non-postback load it fills fields and controls from
 * configuration and the database: the debug flag, the error and source query values, a
 * hospital-count parameter, the hospital name and version strings. A POST with a non-empty pass
 * field is handed to the UserDesk login page, so this page never checks credentials itself.
 * GetUserAsHospital and GetUserAsDept are AjaxPro methods that return "ID,Name" pairs joined by
 * "|". Page_Load also calls GetUserAsHospital directly with "sa" to show the hospital name when
 * only one hospital exists.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;


using BLL;
using AjaxPro;
using System.Diagnostics;
using System.Data.SqlClient;

namespace Web.Demo
{
    public partial class ZKSBGL : System.Web.UI.Page
    {
        protected string strError = "";
        protected string strSource = "";
        /// <summary>
        /// Stays "0" unless the system.web/compilation section has Debug set to true. It is filled
        /// on every request, postbacks included.
        /// </summary>
        protected string strDebug = "0";
        /// <summary>
        /// StrVersions and strFileVersions are set only on a first, non-postback load, so on a
        /// postback they keep their empty defaults.
        /// </summary>
        public string StrVersions = "";
        public string strFileVersions = "";

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Registers the zksignin type with AjaxPro, not this page, so that type's AjaxMethod
            // members get client proxies. This runs on every request.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(zksignin));

            // The cast assumes the returned section object is a CompilationSection.
            System.Web.Configuration.CompilationSection configCompilationSection = (System.Web.Configuration.CompilationSection)System.Configuration.ConfigurationSettings.GetConfig("system.web/compilation");
            strDebug = configCompilationSection.Debug == true ? "1" : "0";

            if (Request.QueryString["error"] != null)
            {
                strError = Request.QueryString["error"].Trim();
            }

            if (Request.QueryString["source"] != null)
            {
                strSource = Request.QueryString["source"].Trim();
            }

            // Only a POST with a non-empty pass field is forwarded. Server.Transfer runs
            // login.aspx inside the same request, so the posted form reaches it, and it ends this
            // page's processing. strSource is URL-encoded, so an "&" or "?" inside it stays part
            // of the source value.
            if (Request.HttpMethod == "POST" && Request.Form["pass"].Length > 0)
            {
                Server.Transfer("../UserDesk/login.aspx?source=" + HttpUtility.UrlEncode(strSource));
            }
            if (!this.Page.IsPostBack)
            {
                // If the parameter key is missing from the returned Hashtable, the hidden field
                // falls back to "1".
                Hashtable ht = BLL.Admin.Parameter.getParameterInfo("+", "", "11");
                if (ht["一家医院使用标志"] != null)
                {
                    hidHospitalCount.Value = ht["一家医院使用标志"].ToString();
                }
                else
                {
                    hidHospitalCount.Value = "1";
                }
                // Passing "sa" makes GetUserAsHospital skip the account filter and list every
                // hospital. With no "|" the result is a single pair, so "3,Central" puts "Central"
                // in the label.
                string str = GetUserAsHospital("sa");
                if (str.IndexOf("|") == -1) //说明只有一个医院，则默认赋值成登录
                {
                    string[] oDemo = str.Split(',');
                    HospitalIDName.Text = oDemo[1];
                }
                // Runs after the label and hidden field are set, so the page's binding expressions
                // see their values.
                DataBind();

                string[] strTab = new string[] {"G_B_Hospital"};
                 // There is no filter, and rows are ordered by HospitalID, so StrVersions takes
                 // the versions value of the first row only.
                 DataTable dt = DBSelect.SeletDataTable(strTab, new string[] { "HospitalID", "HospitalName ","versions" }, (ArrayList)null, "HospitalID", true);
                 if (dt.Rows.Count > 0)
                 {
                     StrVersions = dt.Rows[0]["versions"].ToString();
                 }
                // Reads the file version of the compiled Web.dll from the application's bin
                // folder.
                strFileVersions = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.AppDomain.CurrentDomain.BaseDirectory + "/bin/Web.dll").FileVersion;
            }
        }
        private int GetFlowParameter()
        {
            int i = BLL.BLL.GetFlowParameter();
            return (i);
        }

        /// <summary>
        /// Turns a double into text without trailing fractional zeros. Zeros are trimmed only after
        /// a '.', and then a dangling '.' is removed. So a text of "2.50" becomes "2.5", "2.00"
        /// becomes "2", and text without a '.' is returned unchanged.
        /// </summary>
        public string DelZero(double d)
        {
            string s = Convert.ToString(d);
            if (s.IndexOf(".") > 0)
            {
                s = s.TrimEnd('0');
            }
            // For text with no '.', IndexOf returns -1, which never equals Length - 1 for the
            // non-empty result of Convert.ToString. Integers therefore pass through.
            if (s.IndexOf(".") == s.Length - 1)
            {
                s = s.Substring(0, s.IndexOf("."));
            }
            return (s);
        }

        #region 得到帐号所对应的医院信息
        /// <summary>
        /// 得到帐号所对应的医院信息
        /// </summary>
        /// <param name="UserName">当前帐号</param>
        [AjaxPro.AjaxMethod]
        public string GetUserAsHospital(string UserName)
        {
            // The base query lists every hospital. For any account other than "sa" (after
            // trimming), the EXISTS clause keeps only hospitals where G_B_account has a row for
            // that account.
            string sql = "select G_B_hospital.HospitalID,G_B_hospital.HospitalName from G_B_hospital";
            if (UserName.Trim() != "sa")
            {
                sql += " where exists(select 1 from G_B_account where Account=@Account and G_B_account.HospitalID=G_B_hospital.HospitalID)";
            }
            // @Account is always supplied, even for "sa", when the query text does not refer to
            // it.
            SqlParameter[] SP = new SqlParameter[] { new SqlParameter("@Account", UserName.Trim()) };
            DataTable dt = DAL.SqlHelper.ExecuteDataset(DAL.CBase.strConn, CommandType.Text, sql, SP).Tables[0];
            string str = "";
            foreach (DataRow dr in dt.Rows)
            {
                str += dr["HospitalID"].ToString() + "," + dr["HospitalName"].ToString() + "|";
            }
            if (str.Length > 0)
            {
                // Drops the final "|", so two rows give "1,A|2,B" and no rows give "". Page_Load
                // treats a result without "|" as a single hospital.
                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }
        #endregion


        #region 得到帐号在当前医院所对应的科室信息
        /// <summary>
        /// 得到帐号在当前医院所对应的科室信息
        /// </summary>
        /// <param name="UserName">当前帐号</param>
        [AjaxPro.AjaxMethod]
        public string GetUserAsDept(string UserName, string HospitalID)
        {
            
            // The stored procedure Proc_GetLoginRightDept gets the trimmed account and the
            // hospital ID, both typed as strings.
            SqlParameter[] SP = new SqlParameter[2];
            SP[0] = new SqlParameter();
            SP[1] = new SqlParameter(); 
            SP[0].DbType = DbType.String;
            SP[0].ParameterName = "@Account";
            SP[0].Value = UserName.Trim();
            SP[1].DbType = DbType.String;
            SP[1].ParameterName = "@HospitalID";
            SP[1].Value = HospitalID;
            DataTable dt = DAL.SqlHelper.ExecuteDataset(DAL.CBase.strConn, CommandType.StoredProcedure, "Proc_GetLoginRightDept", SP).Tables[0];


            string str = "";
            foreach (DataRow dr in dt.Rows)
            {
                str += dr["ServiceDept"].ToString() + "," + dr["DeptName"].ToString() + "|";
            }
            if (str.Length > 0)
            {
                str = str.Substring(0, str.Length - 1);
            }
            // The "#" is always appended, even when either part is empty. The result is therefore
            // "dept pairs#serving dept", for example "5,Surgery|6,ICU#5", or just "#".
            str += "#";

            string sql;
            // The worker is joined to the account on WorkerID and HospitalID, but is filtered by
            // account only, not by the HospitalID argument. Only the first row's DeptIDServe is
            // appended.
            sql = "select DeptIDServe from G_B_Worker  inner join G_B_account on G_B_account.WorkerID=G_B_Worker.WorkerID and G_B_account.HospitalID=G_B_Worker.HospitalID where G_B_account.Account=@Account";
            dt = DAL.SqlHelper.ExecuteDataset(DAL.CBase.strConn, CommandType.Text, sql, new SqlParameter[] { new SqlParameter("@Account", UserName.Trim()) }).Tables[0];
            if (dt.Rows.Count > 0)
            {
                str += dt.Rows[0]["DeptIDServe"].ToString();
            }

            return str;
        }
        #endregion
    }
}
