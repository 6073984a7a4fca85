/*
 * Code-behind for the login screen. On every request it records whether compilation runs in debug
 * mode and keeps the error and source query values. A POST that carries a password is handed on to
 * the user login page. On the first GET it reads the single-hospital flag, shows the hospital name
 * when exactly one hospital exists, and loads the database and assembly version strings. Two
 * AjaxPro methods, GetUserAsHospital and GetUserAsDept, return delimited "id,name" lists.
 * Page_Load also calls GetUserAsHospital with "sa" to get the full hospital list.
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
using System.Diagnostics;

namespace Web.Demo
{
    public partial class ZKYWTJ : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm logon;
        protected System.Web.UI.WebControls.Label HospitalIDName;
        protected System.Web.UI.WebControls.Label Versions;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidHospitalCount;

        /// <summary>
        /// Filled on first load from the versions column of the first G_B_Hospital row returned;
        /// stays empty when that table has no rows.
        /// </summary>
        public string StrVersions = "";
        /// <summary>
        /// File version of bin/Web.dll under the application base directory, read only on the first
        /// (non-postback) load.
        /// </summary>
        public string strFileVersions = "";
        protected string strError = "";
        protected string strSource = "";
        /// <summary>
        /// Text flag: "1" when the compilation section has debug enabled and "0" otherwise;
        /// recomputed on every request, postbacks included.
        /// </summary>
        protected string strDebug = "0";

        private void Page_Load(object sender, System.EventArgs e)
        {
            AjaxPro.Utility.RegisterTypeForAjax(typeof(zksignin));
        
            System.Web.Configuration.CompilationSection cSection =
               (System.Web.Configuration.CompilationSection)System.Configuration.ConfigurationSettings.GetConfig("system.web/compilation");
            strDebug = (cSection.Debug ? "1" : "0");
               
            //获取显示错误信息
            if (Request.QueryString["error"] != null)
            {
                // Both query values are trimmed and kept in fields; a missing parameter leaves the
                // field at its empty default.
                strError = Request.QueryString["error"].Trim();
            }
            if (Request.QueryString["source"] != null)
            {
                strSource = Request.QueryString["source"].Trim();
            }

            // A POST with a non-empty pass field hands the whole request to the user login page,
            // with source URL-encoded in its query string; Server.Transfer ends this page's
            // processing, so the loading below never runs for such a post.
            if (Request.HttpMethod == "POST" && Request.Form["pass"].Length > 0)
            {
                Server.Transfer("../UserDesk/login.aspx?source=" + HttpUtility.UrlEncode(strSource));
            }
            if (!this.Page.IsPostBack)
            {
                // When the key is missing the hidden input falls back to "1"; either way the value
                // reaches the client through that input.
                System.Collections.Hashtable ht = BLL.Admin.Parameter.getParameterInfo("+", "", "11");
                if (ht["一家医院使用标志"] != null)
                { this.hidHospitalCount.Value = ht["一家医院使用标志"].ToString(); }
                else { this.hidHospitalCount.Value = "1"; }

                // Passing "sa" takes the unfiltered branch of GetUserAsHospital, so this lists
                // every hospital; with no "|" in the result there is a single "id,name" entry, and
                // its name (index 1) goes to the label.
                string strInfoMix = GetUserAsHospital("sa");
                string[] strInfo;
                if (strInfoMix.IndexOf("|") == -1)
                {
                    strInfo = strInfoMix.Split(',');
                    this.HospitalIDName.Text = strInfo[1];
                }
                //绑定医院下拉列表
                this.DataBind();

                //取得版本信息
                string[] arrFields = new string[]{"G_B_Hospital"};    
                System.Data.DataTable dt = BLL.DBSelect.SeletDataTable(arrFields, new string[]{"HospitalID","HospitalName ","versions"}, null, "HospitalID", true);
                if (dt.Rows.Count > 0)
                {
                    this.StrVersions = dt.Rows[0]["versions"].ToString();
                }
                strFileVersions = FileVersionInfo.GetVersionInfo(AppDomain.CurrentDomain.BaseDirectory + "/bin/Web.dll").FileVersion;

            }
        }

        /// <summary>
        /// 取得是否进行门诊输液流程控制参数
        /// </summary>
        /// <returns></returns>
        private int GetFlowParameter()
        {
            return BLL.BLL.GetFlowParameter();
        }

 
        //转换数据类型，去末尾零
        public string DelZero(double p)
        {
            // Works on the text form of p: "12.500" loses its zeros to give "12.5", and "12.000"
            // becomes "12." which the next step cuts to "12"; exponent text such as "1E+20" is
            // skipped because trimming would turn it into "1E+2".
            string temp = Convert.ToString(p);
            if (temp.IndexOf(".") > 0 && temp.IndexOf("E") < 0)
            {
                temp = temp.TrimEnd('0');
            }
            // Runs even when the first step was skipped, but only changes text that ends with the
            // decimal point.
            if (temp.IndexOf(".") == temp.Length - 1)
            {
                temp = temp.Substring(0, temp.IndexOf("."));
            }
            return temp;
        }

        /// <summary>
        /// Returns "id,name" pairs joined by "|", e.g. two hospitals give "01,A|02,B", and an empty
        /// table gives "". For any account but sa the list is limited to hospitals that have a
        /// G_B_account row for that account, passed as a parameter; sa gets every hospital.
        /// </summary>
        [AjaxPro.AjaxMethod]
        public string GetUserAsHospital(string UserName)
        {
            string mySql = "select G_B_hospital.HospitalID,G_B_hospital.HospitalName from G_B_hospital";
            System.Data.DataTable dt;
            if (UserName.Trim() != "sa")
            {
                mySql += " where exists(select 1 from G_B_account where Account=@Account and G_B_account.HospitalID=G_B_hospital.HospitalID)";
                System.Data.SqlClient.SqlParameter[] paras = new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@Account", UserName.Trim()) };
                dt = DAL.SqlHelper.ExecuteDataset(DAL.CBase.strConn, System.Data.CommandType.Text, mySql, paras).Tables[0];
            }
            else
            {
                dt = DAL.CBase.myDataTable(mySql);
            }
            string strInfo ="";
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                strInfo += dr["HospitalID"].ToString() + "," + dr["HospitalName"].ToString() + "|";
            }
            if (strInfo.Length > 0)
            {
                // Drops the trailing "|" left by the loop.
                strInfo = strInfo.Substring(0, strInfo.Length - 1);
            }
            return strInfo;
        }
        
        /// <summary>
        /// Returns two parts joined by "#": the departments from Proc_GetLoginRightDept for the
        /// account and hospital as "dept,name|dept,name", then the account's worker DeptIDServe.
        /// Example: "D1,Ward|D2,Clinic#D1". With no departments the text starts with "#"; with no
        /// worker row it ends with "#".
        /// </summary>
        [AjaxPro.AjaxMethod]
        public string GetUserAsDept(string UserName, string HospitalID)
        {
            System.Data.SqlClient.SqlParameter[] paras = new System.Data.SqlClient.SqlParameter[2];
            paras[0] = new System.Data.SqlClient.SqlParameter();
            paras[1] = new System.Data.SqlClient.SqlParameter();
            paras[0].DbType = System.Data.DbType.String;
            paras[0].ParameterName = "@Account";
            paras[0].Value = UserName.Trim();
            paras[1].DbType = System.Data.DbType.String;
            paras[1].ParameterName = "@HospitalID";
            paras[1].Value = HospitalID;
            System.Data.DataTable dt = DAL.SqlHelper.ExecuteDataset(DAL.CBase.strConn, System.Data.CommandType.StoredProcedure, "Proc_GetLoginRightDept", paras).Tables[0];
            string strInfo = "";
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                strInfo += dr["ServiceDept"].ToString() + "," + dr["DeptName"].ToString() + "|";
            }
            if (strInfo.Length > 0)
            {
                strInfo = strInfo.Substring(0, strInfo.Length - 1);
            }
            strInfo += "#";

            // The worker is matched to the account on both WorkerID and HospitalID, but only
            // Account filters the rows, so when several match, the first row returned is used.
            string mysql = "select DeptIDServe from G_B_Worker  inner join G_B_account on G_B_account.WorkerID=G_B_Worker.WorkerID and G_B_account.HospitalID=G_B_Worker.HospitalID where G_B_account.Account=@Account";
            System.Data.SqlClient.SqlParameter[] accountParas = new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@Account", UserName.Trim()) };
            dt = DAL.SqlHelper.ExecuteDataset(DAL.CBase.strConn, System.Data.CommandType.Text, mysql, accountParas).Tables[0];
            if (dt.Rows.Count > 0)
            {
                strInfo += dt.Rows[0]["DeptIDServe"].ToString();
            }
            return strInfo;
        }
}
}
