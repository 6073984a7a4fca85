// Sign-in and session of the HIS pages (namespace HisControl): checks an account against
// G_B_account, fills the session keys the pages read (AccountID, HospitalID, HospitalName, DeptID,
// DeptName, BelongToDeptID, BelongToDeptName) and sends a page without a session back to the sign-in.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using DAL;

namespace HisControl
{
    public static class HisLogin
    {
        /// <summary>The page the desktop opens after the sign-in.</summary>
        public static string DefaultHtml = "UserDesk/DeskTopNew.aspx";

        /// <summary>The sign-in page a page without a session is sent to.</summary>
        public static string LoginUrl = "~/Web/zksignin.aspx";

        /// <summary>Signs in with account and password into a department of a hospital;
        /// 1 when the account and password are right (the session is filled), 0 when not; the sign-in form
        /// (source "His", whose page reads no answer) is sent back to the page it was posted from with ?error=.</summary>
        public static int GetSession(string source, string account, string password, string deptId, string hospitalId)
        {
            DataTable dt = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text,
                "select Account,HospitalName from G_B_account inner join G_B_hospital on G_B_account.HospitalID=G_B_hospital.HospitalID " +
                "where Account=@Account and PassWord=@PassWord and G_B_account.HospitalID=@HospitalID",
                new SqlParameter("@Account", account ?? ""), new SqlParameter("@PassWord", password ?? ""), new SqlParameter("@HospitalID", hospitalId ?? "")).Tables[0];
            if (dt.Rows.Count == 0 && source == "His")
                HttpContext.Current.Response.Redirect(HttpContext.Current.Request.RawUrl.Split('?')[0] + "?error=" + HttpUtility.UrlEncode("登陆失败,用户名或密码不对！"));
            if (dt.Rows.Count == 0) return 0;
            Fill(account, hospitalId, dt.Rows[0]["HospitalName"].ToString().Trim(), deptId);
            return 1;
        }

        /// <summary>Signs in an account whose ticket the caller has checked (single sign-on): no password;
        /// the department is the one the account serves first. 1 when the account exists in the hospital.</summary>
        public static int GetSession(string source, string account, string password, string hospitalId)
        {
            DataTable dt = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text,
                "select HospitalName,DeptIDServe from G_B_account inner join G_B_hospital on G_B_account.HospitalID=G_B_hospital.HospitalID " +
                "left join G_B_Worker on G_B_account.WorkerID=G_B_Worker.WorkerID and G_B_account.HospitalID=G_B_Worker.HospitalID " +
                "where Account=@Account and G_B_account.HospitalID=@HospitalID",
                new SqlParameter("@Account", account ?? ""), new SqlParameter("@HospitalID", hospitalId ?? "")).Tables[0];
            if (dt.Rows.Count == 0) return 0;
            Fill(account, hospitalId, dt.Rows[0]["HospitalName"].ToString().Trim(), dt.Rows[0]["DeptIDServe"].ToString().Split(',')[0].Trim());
            return 1;
        }

        private static void Fill(string account, string hospitalId, string hospitalName, string deptId)
        {
            DataTable dept = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text,
                "select DeptName,BelongToDeptID,(select DeptName from G_B_Dept b where b.DeptID=d.BelongToDeptID and b.HospitalID=d.HospitalID) BelongToDeptName " +
                "from G_B_Dept d where DeptID=@DeptID and HospitalID=@HospitalID",
                new SqlParameter("@DeptID", deptId ?? ""), new SqlParameter("@HospitalID", hospitalId)).Tables[0];
            HttpSessionStateBase s = new HttpSessionStateWrapper(HttpContext.Current.Session);
            s["AccountID"] = account;
            s["LoginName"] = account;
            s["HospitalID"] = hospitalId;
            s["HospitalName"] = hospitalName;
            s["DeptID"] = deptId;
            s["DeptName"] = dept.Rows.Count > 0 ? dept.Rows[0]["DeptName"].ToString().Trim() : "";
            s["BelongToDeptID"] = dept.Rows.Count > 0 ? dept.Rows[0]["BelongToDeptID"].ToString().Trim() : "";
            s["BelongToDeptName"] = dept.Rows.Count > 0 ? dept.Rows[0]["BelongToDeptName"].ToString().Trim() : "";
        }

        /// <summary>Sends a request without a signed-in account to the sign-in page (url, else LoginUrl) and ends it;
        /// a url that names no page (Web/default.aspx passes "Default") takes LoginUrl too.</summary>
        public static void ChkSession(string url)
        {
            HttpContext ctx = HttpContext.Current;
            if (ctx.Session != null && ctx.Session["AccountID"] != null && ctx.Session["HospitalID"] != null) return;
            bool page = !string.IsNullOrEmpty(url) && (url.StartsWith("~/") || url.StartsWith("/"));
            string target = VirtualPathUtility.ToAbsolute(page ? url : LoginUrl);
            ctx.Response.Write("<script type=\"text/javascript\">top.location.href='" + HttpUtility.JavaScriptStringEncode(target) + "';</script>");
            ctx.Response.End();
        }

        /// <summary>Tells the browser and proxies not to keep the page.</summary>
        public static void SetHeaderNoCache()
        {
            HttpResponse r = HttpContext.Current.Response;
            r.Expires = 0;
            r.Cache.SetNoStore();
            r.Cache.SetCacheability(HttpCacheability.NoCache);
            r.AppendHeader("Pragma", "no-cache");
        }
    }
}
