/*
 * Prepares the sign-in screen and answers its AJAX lookups. On a first GET it copies the
 * single-hospital flag into a hidden field, shows the hospital name when only one hospital exists,
 * and fills the database and Web.dll version strings. A POST carrying a non-empty pass field is
 * handed to the login page instead. GetUserAsHospital and GetUserAsDept return pipe-separated
 * "id,name" lists for client script to split. AjaxPro is registered for the zksignin type rather
 * than this class, so browser calls reach that class's same-named methods.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Configuration;
using System.Web.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AjaxPro;
using DAL;
using Common;
namespace Web.Demo
{
    public class ZKBLZLGL : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm logon;
        protected Label HospitalIDName;
        protected Label Versions;
        /// <summary>
        /// Holds the single-hospital flag for client script; it is "1" when the parameter row is
        /// missing.
        /// </summary>
        protected HtmlInputHidden hidHospitalCount;

        /// <summary>
        /// Version text from the first G_B_Hospital row; stays empty when the table has no rows.
        /// </summary>
        public string StrVersions = "";
        //版本检查
        public string strFileVersions = "";

        protected string strError = "";
        protected string strSource = "";
        /// <summary>
        /// "1" when compilation debug is on in configuration, otherwise "0".
        /// </summary>
        protected string strDebug = "0";
        private void Page_Load(object sender, System.EventArgs e)
        {
            // The proxy registered here is for zksignin, so client calls run that class's
            // AjaxMethods, not this page's.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(zksignin));
            CompilationSection cs = (CompilationSection)ConfigurationSettings.GetConfig("system.web/compilation");
            strDebug = cs.Debug ? "1" : "0";
            if (Request.QueryString["error"] != null)
            {
                strError = Request.QueryString["error"].Trim();
            }
            if (Request.QueryString["source"] != null)
            {
                strSource = Request.QueryString["source"].Trim();
            }
            // A posted non-empty pass field means the credentials form was submitted.
            // Server.Transfer hands the request, form values included, to the login page and ends
            // this page, so nothing below runs. The source is URL-encoded so a return address
            // containing & or ? stays one query value.
            if (Request.HttpMethod == "POST" && Request.Form["pass"].Length > 0)
            {
                Server.Transfer("../UserDesk/login.aspx?source=" + HttpUtility.UrlEncode(strSource));
            }
            if (!this.Page.IsPostBack)
            {
                //一家医院使用标志
                Hashtable ht = BLL.Admin.Parameter.getParameterInfo("+", "", "11");
                if (ht["一家医院使用标志"] != null)
                {
                    this.hidHospitalCount.Value = ht["一家医院使用标志"].ToString();
                }
                else
                {
                    this.hidHospitalCount.Value = "1";
                }

                string[] tableName;
                // Passing "sa" skips the account filter, so every hospital is listed. A result
                // with no | holds one "id,name" entry, e.g. "01,Central" splits to
                // ["01","Central"] and the label gets "Central".
                string HospitalList = GetUserAsHospital("sa");
                if (HospitalList.IndexOf("|") == -1)
                {
                    string[] Hospitals = HospitalList.Split(',');

                    this.HospitalIDName.Text = Hospitals[1];
                }
                // DataBind runs here, before StrVersions and strFileVersions are assigned below.
                this.DataBind();
                //版本
                tableName = new string[] { "G_B_Hospital" };
                DataTable dt = BLL.DBSelect.SeletDataTable(tableName, new string[] { "HospitalID", "HospitalName ", "versions" }, null, "HospitalID", true);
                if (dt.Rows.Count > 0)
                {
                    StrVersions = dt.Rows[0]["versions"].ToString();
                }
                // FileVersion of the compiled Web.dll in the application's bin folder, set beside
                // StrVersions.
                strFileVersions = FileVersionInfo.GetVersionInfo(AppDomain.CurrentDomain.BaseDirectory + "/bin/Web.dll").FileVersion;
            }
        }
        /// <summary>
        /// 获取写入流水号的参数值(0:从G_B_FLOW_CHARGER表读取,1:从G_F_FLOW表读取)
        /// </summary>
        /// <returns></returns>
        private int GetFlowParameter()
        {
            return BLL.BLL.GetFlowParameter();
        }
        /// <summary>
        /// 取得不带0的aging值
        /// </summary>
        /// <param name="aging"></param>
        /// <returns></returns>
        public string DelZero(double aging)
        {
            // Converts with the current culture; where the decimal separator is not a dot, neither
            // step below applies.
            string agingtmp = Convert.ToString(aging);
            // Zeros are trimmed only when a dot follows the first character, so an integer string
            // like "100" keeps its zeros.
            if (agingtmp.IndexOf(".") > 0)
            {
                agingtmp = agingtmp.TrimEnd('0');
            }
            // A string such as "2.00" trims to "2." and is cut back to "2" here; "2.50" becomes
            // "2.5" and is left alone.
            if (agingtmp.IndexOf(".") == agingtmp.Length - 1)
            {//判断agingtmp最后一位是不是小数点,是就去掉小数点
                agingtmp = agingtmp.Substring(0, agingtmp.IndexOf("."));

            }
            return agingtmp;
        }
        /// <summary>
        /// 取医院记录
        /// </summary>
        /// <param name="UserName"></param>
        /// <returns></returns>
        [AjaxMethod]
        public string GetUserAsHospital(string UserName)
        {
            string sql = "select G_B_hospital.HospitalID,G_B_hospital.HospitalName from G_B_hospital";
            // Account sa sees every hospital; any other account sees only hospitals where it has a
            // G_B_account row. @Account is passed either way and goes unused in the sa query.
            if (UserName.Trim() != "sa")
            {
                sql += " where exists(select 1 from G_B_account where Account=@Account and G_B_account.HospitalID=G_B_hospital.HospitalID)";
            }
            DataTable dtoper = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, sql, new SqlParameter("@Account", UserName.Trim())).Tables[0];
            string tmp = "";
            foreach (DataRow dro in dtoper.Rows)
            {
                // Builds "id,name|id,name|" and then drops the trailing |, so two rows give
                // "01,A|02,B"; no rows returns an empty string.
                tmp += dro["HospitalID"].ToString() + "," + dro["HospitalName"].ToString() + "|";
            }
            if (tmp.Length > 0)
            {
                tmp = tmp.Substring(0, tmp.Length - 1);
            }
            return tmp;
        }
        /// <summary>
        /// 取科室列表
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="HospitalID"></param>
        /// <returns></returns>
        [AjaxMethod]
        public string GetUserAsDept(string UserName, string HospitalID)
        {
            SqlParameter[] paramet = new SqlParameter[2];
            paramet[0] = new SqlParameter();
            paramet[1] = new SqlParameter();
            paramet[0].DbType = DbType.String;
            paramet[0].ParameterName = "@Account";
            paramet[0].Value = UserName.Trim();
            paramet[1].DbType = DbType.String;
            paramet[1].ParameterName = "@HospitalID";
            paramet[1].Value = HospitalID;
            // Departments this account may log into at the given hospital, as returned by
            // Proc_GetLoginRightDept.
            DataTable dtoper = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.StoredProcedure, "Proc_GetLoginRightDept", paramet).Tables[0];
            string tmp = "";
            foreach (DataRow dro in dtoper.Rows)
            {
                tmp += dro["ServiceDept"].ToString() + "," + dro["DeptName"].ToString() + "|";
            }
            if (tmp.Length > 0)
            {
                tmp = tmp.Substring(0, tmp.Length - 1);
            }
            // The # is always appended, even after an empty list, so callers can split on # into
            // the list and the serving department.
            tmp += "#";
            // Joins account to worker on both WorkerID and HospitalID; only the first row's
            // DeptIDServe is added, e.g. "01,Internal|02,Surgery#02".
            string tmdept = "select DeptIDServe from G_B_Worker  inner join G_B_account on G_B_account.WorkerID=G_B_Worker.WorkerID and G_B_account.HospitalID=G_B_Worker.HospitalID where G_B_account.Account=@Account";
            dtoper = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, tmdept, new SqlParameter("@Account", UserName.Trim())).Tables[0];
            if (dtoper.Rows.Count > 0)
            {
                tmp += dtoper.Rows[0]["DeptIDServe"].ToString();
            }
            return tmp;
        }
    }
}
