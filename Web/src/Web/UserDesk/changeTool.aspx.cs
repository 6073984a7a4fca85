/*
 * Builds ArrConn, the list of subsystems (ID, alias and icon file) for the current account that
 * the page markup reads. The account's access rows come from UserPower.getAccess. An AdminFlag of
 * 179 or 1 replaces them with every subsystem from GetSys_Table, while 2 or 9 keeps the account's
 * own rows. Any other flag, or a missing HospitalID, leaves ArrConn null.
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
using BLL;

namespace Web.UserDesk
{
    public class changeTool : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        BLL.Admin.UserPower userPowerBLL = new BLL.Admin.UserPower();

        /// <summary>
        /// Each row holds SubSysID at [0], SubSysAlias at [1] and SubSysIconFile at [2]. It stays
        /// null until Page_Load fills it.
        /// </summary>
        public string[,] ArrConn;


        private void Page_Load(object sender, System.EventArgs e)
        {
            string Account = "";
            // Without AccountID the lookup runs with an empty account.
            if (Session["AccountID"] != null)
            {
                Account = Session["AccountID"].ToString().Trim();
            }

            string permission="";//权限

            // Returning here leaves ArrConn null, so the markup that reads it has to allow for
            // that.
            if (Session["HospitalID"] == null)
            {
                return;
            }

            DataTable SubSysTable= userPowerBLL.getAccess(Account, Session["HospitalID"].ToString());
            if (SubSysTable.Rows.Count > 0)
            {
                // The flag comes only from the first row, though all rows are kept for flags 2 and
                // 9.
                permission = SubSysTable.Rows[0]["AdminFlag"].ToString().Trim();
            }

            if (permission == "179" || permission == "1")//管理员
            {
                SubSysTable.Clear();
                // "1=1" is the only condition passed, so no subsystem row is filtered out.
                SubSysTable = BLL.BLL.GetSys_Table(new ArrayList() { "1=1" });  
                ArrConn = new string[SubSysTable.Rows.Count, 3];
                for (int i = 0; i < SubSysTable.Rows.Count; i++)
                {
                    ArrConn[i, 0] = SubSysTable.Rows[i]["SubSysID"].ToString().Trim();
                    ArrConn[i, 1] = SubSysTable.Rows[i]["SubSysAlias"].ToString().Trim();
                    ArrConn[i, 2] = SubSysTable.Rows[i]["SubSysIconFile"].ToString().Trim();
                }
            }
            else if (permission == "2" || permission == "9")
            {
                // For flags 2 and 9 the account's own access rows are used. The getAccess result
                // must therefore carry SubSysID, SubSysAlias and SubSysIconFile columns.
                ArrConn = new string[SubSysTable.Rows.Count, 3];
                for (int i = 0; i < SubSysTable.Rows.Count; i++)
                {
                    ArrConn[i, 0] = SubSysTable.Rows[i]["SubSysID"].ToString().Trim();
                    ArrConn[i, 1] = SubSysTable.Rows[i]["SubSysAlias"].ToString().Trim();
                    ArrConn[i, 2] = SubSysTable.Rows[i]["SubSysIconFile"].ToString().Trim();
                }
            }
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        /// <summary>
        /// Page_Load is private and runs only because it is attached to Load here, through OnInit.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

    }
}
