/*
 * Runs a login landing page. On first load it fills a hidden single-hospital flag and a hospital
 * label, and reads a stored version and a file version for the markup. Every request copies the
 * debug flag and the error and source query values into fields. A POST with a non-empty pass field
 * is handed on to the user-desk login page. GetUserAsHospital and GetUserAsDept are AjaxPro
 * methods that return delimited strings for client script to split, and Page_Load also calls
 * GetUserAsHospital directly with "sa".
 */
namespace Web.Demo
{
    using AjaxPro;
    using BLL.Admin;
    using DAL;
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ZKCMPDY : Page
    {
        protected HtmlHead Head1;
        protected HtmlInputHidden hidHospitalCount;
        protected HtmlForm logon;
        protected Label HospitalIDName;
        /// <summary>
        /// Holds "1" when the compilation section has debug switched on and "0" otherwise; it is
        /// reset on every request.
        /// </summary>
        protected string strDebug = "0";
        protected string strError = "";
        protected string strSource = "";
        public string StrVersions = "";
        public string strFileVersions = "";
        protected Label Versions;

        private void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request so AjaxPro writes its client proxy script for that type into
            // the page output.
            Utility.RegisterTypeForAjax(typeof(zksignin));
            CompilationSection compilation = (CompilationSection)ConfigurationSettings.GetConfig("system.web/compilation");
            this.strDebug = compilation.Debug ? "1" : "0";
            if (base.Request.QueryString["error"] != null)
            {
                this.strError = base.Request.QueryString["error"].Trim();
            }
            if (base.Request.QueryString["source"] != null)
            {
                this.strSource = base.Request.QueryString["source"].Trim();
            }
            // Server.Transfer ends this request's processing, so the first-load setup below never
            // runs for such a post. Source is URL-encoded so a value such as "a&b" stays a single
            // query value on the login page.
            if (base.Request.HttpMethod == "POST" && base.Request.Form["pass"].Length > 0)
            {
                base.Server.Transfer("../UserDesk/login.aspx?source=" + System.Web.HttpUtility.UrlEncode(this.strSource));
            }
            // Only on first load. On postbacks StrVersions and strFileVersions are plain fields,
            // so they stay empty.
            if (!this.Page.IsPostBack)
            {
                // When the parameter set has no entry under that key, the hidden field falls back
                // to "1".
                Hashtable hparameter = BLL.Admin.Parameter.getParameterInfo("+", "", "11");
                if (hparameter["一家医院使用标志"] != null)
                {
                    this.hidHospitalCount.Value = hparameter["一家医院使用标志"].ToString();
                }
                else
                {
                    this.hidHospitalCount.Value = "1";
                }
                // "sa" skips the account filter, so every hospital comes back. Exactly one
                // hospital gives a string with no '|', and the text after the comma becomes the
                // label: "001,Central" shows "Central".
                string sRusult = this.GetUserAsHospital("sa");
                if (sRusult.IndexOf("|") == -1)
                {
                    string[] arrsResult = sRusult.Split(new char[] { ',' });
                    this.HospitalIDName.Text = arrsResult[1];
                }
                this.DataBind();
                string[] from = new string[] { "G_B_Hospital" };
                string[] result = new string[] { "HospitalID", "HospitalName ", "versions" };
                // Only the versions column of the first row is kept, with rows ordered on
                // HospitalID.
                DataTable dt = BLL.DBSelect.SeletDataTable(from, result, null, "HospitalID", true);
                if (dt.Rows.Count > 0)
                {
                    this.StrVersions = dt.Rows[0]["versions"].ToString();
                }
                // Reads the file version stamped on the deployed Web.dll in the application's bin
                // folder, which the page can show next to StrVersions.
                this.strFileVersions = FileVersionInfo.GetVersionInfo(AppDomain.CurrentDomain.BaseDirectory + "/bin/Web.dll").FileVersion;
            }
        }

        private int GetFlowParameter()
        {
            return BLL.BLL.GetFlowParameter();
        }

        /// <summary>
        /// Formats a double without trailing fractional zeros or a bare decimal point. The trim
        /// runs only when a '.' sits past the first character, so "100" keeps its zeros. A value
        /// left as "5." after trimming becomes "5".
        /// </summary>
        public string DelZero(double PResult)
        {
            string PRes = Convert.ToString(PResult);
            if (PRes.IndexOf(".") > 0)
            {
                PRes = PRes.TrimEnd('0');
            }
            if (PRes.IndexOf(".") == (PRes.Length - 1))
            {
                PRes = PRes.Substring(0, PRes.IndexOf("."));
            }
            return PRes;
        }

        [AjaxMethod]
        public string GetUserAsHospital(string UserName)
        {
            string strSql = "select G_B_hospital.HospitalID,G_B_hospital.HospitalName from G_B_hospital";
            SqlParameter[] parmAccount = new SqlParameter[] { new SqlParameter("@Account", UserName.Trim()) };
            if (UserName.Trim() != "sa")
            {
                strSql = strSql + " where exists(select 1 from G_B_account where Account=@Account and G_B_account.HospitalID=G_B_hospital.HospitalID)";
            }
            DataTable dtHospital = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, strSql, parmAccount).Tables[0];
            string sResult = "";
            foreach (DataRow myRow in dtHospital.Rows)
            {
                sResult = sResult + myRow["HospitalID"].ToString() + "," + myRow["HospitalName"].ToString() + "|";
            }
            // Drops the trailing '|' left by the loop, so "1,A|2,B|" becomes "1,A|2,B".
            if (sResult.Length > 0)
            {
                sResult = sResult.Substring(0, sResult.Length - 1);
            }
            return sResult;
        }

        /// <summary>
        /// Returns the departments from Proc_GetLoginRightDept as "dept,name|dept,name", then '#',
        /// then the account's DeptIDServe value, for example "D1,Surgery|D2,Lab#D1". The '#' is
        /// always appended, so client code can split on it even when a side is empty.
        /// </summary>
        [AjaxMethod]
        public string GetUserAsDept(string UserName, string HospitalID)
        {
            SqlParameter[] parm = new SqlParameter[2];
            parm[0] = new SqlParameter();
            parm[1] = new SqlParameter();
            parm[0].DbType = DbType.String;
            parm[0].ParameterName = "@Account";
            parm[0].Value = UserName.Trim();
            parm[1].DbType = DbType.String;
            parm[1].ParameterName = "@HospitalID";
            parm[1].Value = HospitalID;
            DataTable myDataSet = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.StoredProcedure, "Proc_GetLoginRightDept", parm).Tables[0];
            string sResult = "";
            foreach (DataRow myRow in myDataSet.Rows)
            {
                sResult = sResult + myRow["ServiceDept"].ToString() + "," + myRow["DeptName"].ToString() + "|";
            }
            if (sResult.Length > 0)
            {
                sResult = sResult.Substring(0, sResult.Length - 1);
            }
            sResult = sResult + "#";
            string strSql = "select DeptIDServe from G_B_Worker  inner join G_B_account on G_B_account.WorkerID=G_B_Worker.WorkerID and G_B_account.HospitalID=G_B_Worker.HospitalID where G_B_account.Account=@Account";
            SqlParameter[] parmAccount = new SqlParameter[] { new SqlParameter("@Account", UserName.Trim()) };
            // Takes only the first matching worker row. With no row the result ends at the '#'.
            if ((myDataSet = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, strSql, parmAccount).Tables[0]).Rows.Count > 0)
            {
                sResult = sResult + myDataSet.Rows[0]["DeptIDServe"].ToString();
            }
            return sResult;
        }
    }
}
