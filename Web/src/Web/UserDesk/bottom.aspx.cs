/*
 * On first load, looks up the session user's AdminFlag for the session hospital and sets up the
 * department switcher from it. Flags "179" and "1" get every department of the hospital. Flags "2"
 * and "9" get a read-only label when the current department is its own parent, otherwise a
 * two-item list of parent and current department. Picking a department stores it in Session and
 * reloads the main frame. Session must already hold HospitalID, DeptID, DeptName and, for flags
 * "2" and "9", the BelongTo values.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL.Admin;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Threading;
using System.Data;

namespace Web.UserDesk
{
    public partial class bottom : System.Web.UI.Page
    {
        public string[,] ArrConn;
        BLL.Admin.UserPower userPowerBLL = new BLL.Admin.UserPower();

        private void Page_Load(object sender, EventArgs e)
        {
                // When AccountID is missing, name stays empty and is still passed to getAccess.
                string name="";

                if (! IsPostBack)
                {
                    if (Application["OBMEVAN-SSO"] != null)
                    {
                        hidSSOUrl.Value = Application["OBMEVAN-SSO"].ToString();
                    }

                    if (Session["AccountID"] != null)
                    {
                        name = Session["AccountID"].ToString().Trim();
                    }

                    string admin_flag = "";
                    // Session["HospitalID"] must be set; calling ToString on a missing entry
                    // throws NullReferenceException.
                    DataTable dtUserPower = userPowerBLL.getAccess(name, Session["HospitalID"].ToString());

                    // With no rows, admin_flag stays empty, no branch below matches, and neither
                    // control is shown by this code.
                    if (dtUserPower.Rows.Count > 0)
                    {
                        admin_flag = dtUserPower.Rows[0]["AdminFlag"].ToString().Trim();
                    }
                  
                    if (admin_flag == "179" || admin_flag == "1")///179超级管理员
                    {
                        ArrayList arrPara = new ArrayList();

                        // The filter is a condition string; HospitalID "11" becomes
                        // HospitalID='11'.
                        arrPara.Add("HospitalID='" + Session["HospitalID"].ToString() + "'");
                        ddl_Dept_Bind(arrPara);
                          
                        // Setting SelectedValue to a DeptID not among the bound values throws, so
                        // the session department must belong to this hospital.
                        ddl_Dept.SelectedValue = (Session["DeptID"].ToString());
                        ddl_Dept.Visible = true;
                    }
                    else if (admin_flag == "2" || admin_flag == "9")//2病区管理员，9部门管理员
                    {                    
                        // Equal IDs mark a department that is its own parent, so there is nothing
                        // to switch to and only a label is shown.
                        if (Session["DeptID"].ToString() == Session["BelongToDeptID"].ToString()) //病区
                        {
                            SeverDeptID.Text = Session["DeptName"].ToString() + "[" + Session["DeptID"].ToString() + "]";
                            SeverDeptID.Visible = true;
                        }
                        else//非病区
                        {
                            ddl_Dept_Bind();

                            ddl_Dept.SelectedValue = (Session["DeptID"].ToString());
                            ddl_Dept.Visible = true;
                        }           
                    }
                }

        }
        /// <summary>
        /// Binds the drop-down to the departments matching the condition list, showing DeptName and
        /// posting DeptId.
        /// </summary>
        private void ddl_Dept_Bind(ArrayList AL)
        {
            DataTable dt = BLL.BLL.GetDeptInfo(AL);
            ddl_Dept.DataSource = dt;
            ddl_Dept.DataTextField = "DeptName";
            ddl_Dept.DataValueField = "DeptId";
            ddl_Dept.DataBind();
        }
        /// <summary>
        /// Both items go in at index 0, so the parent ends up first. For parent "Ward A" and
        /// current "Room 3" the list reads Ward A, Room 3.
        /// </summary>
        private void ddl_Dept_Bind()
        {
            ListItem lst = new ListItem();
            lst.Text = Session["DeptName"].ToString();
            lst.Value = Session["DeptID"].ToString();
            ddl_Dept.Items.Insert(0, lst);

            ListItem lstFather = new ListItem();
            lstFather.Text = Session["BelongToDeptName"].ToString();
            lstFather.Value = Session["BelongToDeptID"].ToString();
            ddl_Dept.Items.Insert(0, lstFather);
        }

        /// <summary>
        /// An empty value leaves the session untouched, but the main frame is reloaded either way.
        /// </summary>
        protected void ddl_Dept_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strDeptID = ddl_Dept.SelectedValue;
            string strDeptName = ddl_Dept.SelectedItem.Text;
            if (strDeptID.Trim() != "")
            {
                Session["DeptID"] = strDeptID;
                Session["DeptName"] = strDeptName;             
            }
            // The script needs a frame named main in the top window.
            Response.Write("<script language='javascript'>top.main.location.href='mainContent.aspx';</script>");
        }


        protected void Clear_Click(object sender, EventArgs e)
        {
            RemoveAllCache();
            ClearIECache();
        }

        /// <summary>
        /// Empties HttpRuntime.Cache, which is shared by the whole application, so every user's
        /// cached entries go, not just this session's.
        /// </summary>
        public void RemoveAllCache()
        {
            // No-store and Clear stop this response from being cached and drop any output already
            // buffered.
            Response.Cache.SetNoStore();
            Response.Clear();
            System.Web.Caching.Cache _cache = System.Web.HttpRuntime.Cache;
            System.Collections.IDictionaryEnumerator CacheEnum = _cache.GetEnumerator();
            while (CacheEnum.MoveNext())
            {
                string name = CacheEnum.Key.ToString();
                _cache.Remove(name); ;
            }
        }

        /// <summary>
        /// Starts cmd.exe on the server machine, so %userprofile% expands to the account the web
        /// process runs under. ReadToEnd blocks until the command closes its output.
        /// </summary>
        private void ClearIECache()
        {
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.Arguments = "/c del /f /s /q \"%userprofile%\\Local Settings\\Temporary Internet Files\\*.*\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            string output = p.StandardOutput.ReadToEnd();

        }

        /// <summary>
        /// Same pattern as ClearIECache, aimed at the Cookies folder of that account.
        /// </summary>
        private void ClearIECookie()
        {
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.Arguments = "/c del /f /s /q \"%userprofile%\\Cookies\\*.*\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            string output = p.StandardOutput.ReadToEnd();
        }

        /// <summary>
        /// Kills every process named iexplore, compared without case. It waits 500 ms after each
        /// kill and ignores any exception from a kill.
        /// </summary>
        private void KillIEWindows()
        {

            Process[] p = Process.GetProcesses();

            for (int i = 0; i < p.Length; i++)
            {
                if (p[i].ProcessName.ToLower() == "iexplore")
                {
                    try
                    {
                        p[i].Kill();

                        Thread.Sleep(500);
                    }
                    catch
                    {

                    }

                }
            }
        }

    }
}
