/*
 * Fills ArrConn with one row per subsystem: ID, alias and icon file. The user's AdminFlag is
 * looked up with hospital "11" passed as a literal, not taken from Session. Flags "179" and "1"
 * get every row of GetSys_Table. Flags "2" and "9" reuse the rows that getAccess returned. Any
 * other flag leaves ArrConn null. Page_Load runs because OnInit attaches it to Load.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL.Admin;
using System.Data;
using System.Data.SqlClient;
using BLL;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;

namespace Web.UserDesk
{
    public partial class changeTools : System.Web.UI.Page
    {
        /// <summary>
        /// Column 0 holds SubSysID, column 1 holds SubSysAlias, column 2 holds SubSysIconFile.
        /// </summary>
        public string[,] ArrConn;


        BLL.Admin.UserPower userPowerBLL = new BLL.Admin.UserPower();
        private void Page_Load(object sender, EventArgs e)
        {
            string name = "";
            if (Session["AccountID"] != null)
            {
                name = Session["AccountID"].ToString().Trim();
            }
            string admin_flag = "";
          
            DataTable dtUserPower = userPowerBLL.getAccess(name, "11");
            if (dtUserPower.Rows.Count > 0)
            {
                admin_flag = dtUserPower.Rows[0]["AdminFlag"].ToString().Trim();
            }

            if (admin_flag == "179" || admin_flag == "1")///179超级管理 或 医院管理员
            {
                dtUserPower.Clear();
                // The condition "1=1" matches every row, so all subsystems are listed.
                dtUserPower=BLL.BLL.GetSys_Table(new ArrayList() {"1=1"});
                ArrConn = new string[dtUserPower.Rows.Count, 3];
                for (int i = 0; i < dtUserPower.Rows.Count; i++)
                {
                    ArrConn[i, 0] = dtUserPower.Rows[i]["SubSysID"].ToString().Trim();
                    ArrConn[i, 1] = dtUserPower.Rows[i]["SubSysAlias"].ToString().Trim();
                    ArrConn[i, 2] = dtUserPower.Rows[i]["SubSysIconFile"].ToString().Trim();
                }
            }
            else if (admin_flag == "2" || admin_flag == "9")// 病区管理员、部门管理员
            {
                // These rows come from getAccess, so they must carry the same three subsystem
                // columns.
                ArrConn = new string[dtUserPower.Rows.Count, 3];
                for (int i = 0; i < dtUserPower.Rows.Count; i++)
                {
                    ArrConn[i, 0] = dtUserPower.Rows[i]["SubSysID"].ToString().Trim();
                    ArrConn[i, 1] = dtUserPower.Rows[i]["SubSysAlias"].ToString().Trim();
                    ArrConn[i, 2] = dtUserPower.Rows[i]["SubSysIconFile"].ToString().Trim();
                }
            }

        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }
    }
}
