/*
 * Handles a sign-in entry page. It reads the error and source query values and the compilation
 * debug flag on each request, and it sends a POST with a non-empty pass field on to the shared
 * login page. The first GET loads the single-hospital flag, shows the hospital name for a
 * one-entry hospital list, and fetches the database and assembly versions. GetUserAsHospital and
 * GetUserAsDept produce comma- and pipe-delimited strings for the client, and Page_Load calls the
 * former with sa so every hospital is listed.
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
using System.Data.SqlClient;
namespace Web.Demo
{
    public class ZKHLYY : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm logon;
        protected Label HospitalIDName;
        protected Label Versions;
        protected HtmlInputHidden hidHospitalCount;

        /// <summary>
        /// Public so the markup can print them. They are loaded only on the first GET, from the
        /// first G_B_Hospital row and the bin/Web.dll file version, so postbacks leave them empty.
        /// </summary>
        public string StrVersions = ""; public string strFileVersions = "";
        /// <summary>
        /// 错误信息
        /// </summary>
        protected string strError = "";
        /// <summary>
        /// 来源
        /// </summary>
        protected string strSource = "";
        /// <summary>
        /// 调试标志
        /// </summary>
        protected string strDebug = "0";

        private void Page_Load(object sender, System.EventArgs e)
        {
            AjaxPro.Utility.RegisterTypeForAjax(typeof(zksignin));

            #region Manager方式初始化

            // strDebug is "1" when the compilation section has debug on, "0" otherwise.
            System.Web.Configuration.CompilationSection objCompilation = (System.Web.Configuration.CompilationSection)System.Configuration.ConfigurationSettings.GetConfig("system.web/compilation");
            strDebug = objCompilation.Debug ? "1" : "0";

            #endregion

            #region 获取传入参数
            if (Request.QueryString["error"] != null)
            {
                strError = Request.QueryString["error"].Trim();
            }

            if (Request.QueryString["source"] != null)
            {
                strSource = (Request.QueryString["source"]).Trim();
            }
            #endregion

            #region 检查输入项目
            // A POST carrying a non-empty pass transfers to the login page in the same request.
            // The rest of Page_Load does not run after Server.Transfer, and source is URL-encoded
            // to arrive as one value.
            if (Request.HttpMethod == "POST" && Request.Form["pass"].Length > 0)
            {
                Server.Transfer("../UserDesk/login.aspx?source=" + HttpUtility.UrlEncode(strSource));
            }
            #endregion

            if (!this.Page.IsPostBack)
            {
                //一家医院使用标志
                System.Collections.Hashtable hp = BLL.Admin.Parameter.getParameterInfo("+", "", "11");
                // A missing 一家医院使用标志 entry in parameter group "11" makes the hidden field "1".
                if (hp["一家医院使用标志"] != null)
                {
                    hidHospitalCount.Value = hp["一家医院使用标志"].ToString();
                }
                else
                {
                    hidHospitalCount.Value = "1";
                }

                // With sa no hospital filter applies. A single entry such as "01,Alpha" sets the
                // label to "Alpha", and more entries leave the label unchanged.
                string[] hpId = GetUserAsHospital("sa").Split('|');
                if (hpId.Length == 1)
                {
                    string[] s = hpId[0].Split(',');
                    HospitalIDName.Text = s[1];
                }

                // Binding happens before the version fields are loaded, so binding expressions see
                // them empty and render-time output sees the loaded values.
                this.DataBind();

                string[] Tables0 = { "G_B_Hospital" };
                DataTable table0 = BLL.DBSelect.SeletDataTable(Tables0, new string[] { "HospitalID", "HospitalName ", "versions" }, null, "HospitalID", true);
                if (table0.Rows.Count > 0)
                {
                    StrVersions = table0.Rows[0]["versions"].ToString();
                }
                strFileVersions = System.Diagnostics.FileVersionInfo.GetVersionInfo(AppDomain.CurrentDomain.BaseDirectory + "/bin/Web.dll").FileVersion;
 
            }
        }

        /// <summary>
        /// 得到流程参数
        /// </summary>
        /// <returns>参数值</returns>
        private int GetFlowParameter()
        {
            return BLL.BLL.GetFlowParameter();
        }
        /// <summary>
        /// 截取0
        /// </summary>
        public string DelZero(double value)
        {
            string strResult = Convert.ToString(value);

            // Text in exponent form such as "1.5E+20" is skipped, because trimming its trailing
            // zero would turn it into "1.5E+2". Plain text like "2.50" becomes "2.5".
            if (strResult.IndexOf(".") > 0 && strResult.IndexOf("E") < 0)
            {
                strResult = strResult.TrimEnd('0');
            }

            // A dot left at the end after trimming is removed too, so "4.0" ends as "4".
            if (strResult.IndexOf(".") == strResult.Length - 1)
            {
                strResult = strResult.Substring(0, strResult.IndexOf("."));
            }
            return strResult;
        }


        /// <summary>
        /// 默认加载医院
        /// </summary>
        [AjaxPro.AjaxMethod]
        public string GetUserAsHospital(string UserName)
        {

            string strSql = "select G_B_hospital.HospitalID,G_B_hospital.HospitalName from G_B_hospital";
            // Only the trimmed account sa gets every hospital. Others get hospitals linked to them
            // through G_B_account.
            if (UserName.Trim() != "sa")
            {
                strSql = strSql + " where exists(select 1 from G_B_account where Account=@Account and G_B_account.HospitalID=G_B_hospital.HospitalID)";
            }
            DataTable dtHospital = DAL.SqlHelper.ExecuteDataset(DAL.CBase.strConn, CommandType.Text, strSql, new SqlParameter("@Account", UserName.Trim())).Tables[0];

            string strHospital = "";
            foreach (DataRow r in dtHospital.Rows)
            {
                // (01, Alpha) and (02, Beta) give "01,Alpha|02,Beta" once the trailing pipe is
                // cut. No rows give "".
                strHospital += r["HospitalID"].ToString() + "," + r["HospitalName"].ToString() + "|";
            }
            if (strHospital.Length > 0)
            {
                strHospital = strHospital.Substring(0, strHospital.Length -1) ;
            }
            return strHospital;

        }
        /// <summary>
        /// 取部门
        /// </summary>
        [AjaxPro.AjaxMethod]
        public string GetUserAsDept(string UserName,string HospitalID)
        {
            SqlParameter[] sqlParams = new SqlParameter[2];
            sqlParams[0] = new SqlParameter();
            sqlParams[1] = new SqlParameter();

            sqlParams[0].DbType = DbType.String;
            sqlParams[0].ParameterName = "@Account";
            sqlParams[0].Value = UserName.Trim();

            sqlParams[1].DbType = DbType.String;
            sqlParams[1].ParameterName = "@HospitalID";
            sqlParams[1].Value = HospitalID;

            DataTable dt2 = DAL.SqlHelper.ExecuteDataset(DAL.CBase.strConn, CommandType.StoredProcedure, "Proc_GetLoginRightDept", sqlParams).Tables[0];

            string strFlow = "";

            foreach (DataRow r in dt2.Rows)
            {
                strFlow += r["ServiceDept"].ToString() + "," + r["DeptName"].ToString() + "|";

            }
            if (strFlow.Length > 0)
            {
                strFlow = strFlow.Substring(0, strFlow.Length - 1);
            }
            // '#' is always added, so even an empty department list yields a reply the client can
            // split, such as "#D1", or "D1,Dept A|D2,Dept B#D1" with two departments.
            strFlow += "#";
            //是否护士
            string sql = "select DeptIDServe from G_B_Worker  inner join G_B_account on G_B_account.WorkerID=G_B_Worker.WorkerID and G_B_account.HospitalID=G_B_Worker.HospitalID where G_B_account.Account=@Account";
            // The account alone selects the worker here, not HospitalID. Only the first row's
            // DeptIDServe is appended, and without a row nothing follows '#'.
            dt2 = DAL.SqlHelper.ExecuteDataset(DAL.CBase.strConn, CommandType.Text, sql, new SqlParameter("@Account", UserName.Trim())).Tables[0];
            if (dt2.Rows.Count > 0)
                strFlow += dt2.Rows[0]["DeptIDServe"].ToString();

           return strFlow;
            
        }

    }
}
