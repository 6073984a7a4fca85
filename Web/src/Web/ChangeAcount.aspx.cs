/*
 * Sets up the page's first-load state and serves two AjaxPro methods that client script calls with
 * a user name. On first load it copies a hospital-count flag into a hidden input and reads the
 * session account's access row. GetUserAsHospital returns the hospitals that user may enter.
 * GetUserAsDept returns the user's departments plus the department the user serves. Both return
 * flat strings of "id,name" pairs joined by "|", which the client must split apart itself.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DAL;
using System.Data.SqlClient;
namespace Web
{
    public partial class ChangeAcount : System.Web.UI.Page
    {
        protected string strError = "";  //错误信息

        protected string strAccount = "";   //用户编号

        private BLL.Admin.UserPower userPowerBLL = new BLL.Admin.UserPower();

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Registering the type makes the [AjaxPro.AjaxMethod] methods below callable from
            // client script. It runs on every request, postbacks included.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(ChangeAcount));
            // 在此处放置用户代码以初始化页面
            if (Request.QueryString["error"] != null)
            {
                // The trimmed error text is kept in a protected field so the page's markup can
                // read it.
                strError = Request.QueryString["error"].Trim();
            }
            // The parameter lookup and access query run only on the first load. On postback the
            // hidden input's value returns with the form.
            if (!Page.IsPostBack)
            {
                Hashtable hash = BLL.Admin.Parameter.getParameterInfo("+", "", "11");
                // The hidden input sends this flag to the browser for client script to use.
                hidHospitalCount.Value = hash["一家医院使用标志"].ToString();

                if (Session["AccountID"] != null)
                {
                    // Without an AccountID in session, strAccount stays empty and getAccess is
                    // called with an empty account.
                    strAccount = Session["AccountID"].ToString().Trim();
                }

                    DataTable dt2 = userPowerBLL.getAccess(strAccount, Session["HospitalID"].ToString());
                    if (dt2.Rows.Count > 0)
                    {
                        string strAdminFlag = dt2.Rows[0]["AdminFlag"].ToString().Trim();
                    }
            }
          
        }

              [AjaxPro.AjaxMethod]
        public string GetUserAsHospital(string UserName)
        {
            // "sa" gets every hospital. Any other name gets only hospitals that have a G_B_account
            // row for that account, e.g. rows (1,A) and (3,B) become "1,A|3,B".
            string strSql = "select G_B_hospital.HospitalID,G_B_hospital.HospitalName from G_B_hospital";
            if (UserName .Trim () != "sa")
            {
                strSql += " where exists(select 1 from G_B_account where Account=@Account and G_B_account.HospitalID=G_B_hospital.HospitalID)";
            }

            // The @Account parameter is always passed, even for "sa", whose query doesn't
            // reference it.
            SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@Account", UserName.Trim()) };
            DataTable DT = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, strSql, pms).Tables[0];
            string strHospitalID = "";
            foreach (DataRow DR in DT.Rows)
            {
                strHospitalID += DR["HospitalID"].ToString() + "," + DR["HospitalName"].ToString() + "|";
            }
            if (strHospitalID.Length > 0)
            {
                // This drops the trailing "|". With no rows the method returns "".
                strHospitalID = strHospitalID.Substring(0, strHospitalID.Length - 1);
            }
            return strHospitalID;
        }

        [AjaxPro.AjaxMethod]
        public string GetUserAsDept(string UserName, string HospitalID)
        {
            // Account and hospital ID go to the stored procedure Proc_GetLoginRightDept, whose
            // rows give ServiceDept/DeptName pairs.
            SqlParameter[] pms = new SqlParameter[2];
            pms[0] = new SqlParameter();
            pms[1] = new SqlParameter();

            pms[0].DbType = DbType.String;
            pms[0].ParameterName = "@Account";
            pms[0].Value = UserName.Trim();

            pms[1].DbType = DbType.String;
            pms[1].ParameterName = "@HospitalID";
            pms[1].Value = HospitalID;
            DataTable DT = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.StoredProcedure, "Proc_GetLoginRightDept", pms).Tables[0];


            string strDeptID = ""; 
            foreach (DataRow DR in DT.Rows)
            {
                strDeptID += DR["ServiceDept"].ToString() + "," + DR["DeptName"].ToString() + "|";
            }
            if (strDeptID.Length > 0)
            {
                strDeptID = strDeptID.Substring(0, strDeptID.Length - 1);
            }

            // The "#" is always appended, so the result is "depts#served". With no rows at all it
            // is just "#", and callers split on "#" first.
            strDeptID += "#";
            // The served department comes from the worker linked to the account by WorkerID and
            // HospitalID. Only the first matching row is used.
            string strSql = "select DeptIDServe from G_B_Worker "
             + " inner join G_B_account on G_B_account.WorkerID=G_B_Worker.WorkerID and G_B_account.HospitalID=G_B_Worker.HospitalID"
                + " where G_B_account.Account=@Account";
            SqlParameter[] accountPms = new SqlParameter[] { new SqlParameter("@Account", UserName.Trim()) };
            DT = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, strSql, accountPms).Tables[0];
            if (DT.Rows.Count > 0)
            {
                strDeptID += DT.Rows[0]["DeptIDServe"].ToString();
            }
            return strDeptID ;
        }
        /// <summary>
        /// 流程参数
        /// </summary>
        /// <returns></returns>
        private int GetFlowParameter()
        {
            return BLL.BLL.GetFlowParameter();
        }

        /// <summary>
        /// 去尾随0
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string DelZero(double s)
        {
            string resu = Convert.ToString(s);
            // Trailing zeros are trimmed only when a "." is present, so whole numbers such as 100
            // keep their zeros.
            if (resu.IndexOf(".") > 0)
            {
                resu = resu.TrimEnd('0');
            }
            // If trimming left a bare dot, e.g. "7.", it is cut to "7". With no dot, IndexOf gives
            // -1 and this never matches.
            if (resu.IndexOf(".") == resu.Length - 1)
            {
                resu = resu.Substring(0, resu.IndexOf("."));
            }
            return resu;
        }
    }
}
