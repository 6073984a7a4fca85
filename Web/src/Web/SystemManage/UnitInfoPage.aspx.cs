/*
 * Shows and saves a single record of zs_dwxx through one form. On the first request Page_Load
 * copies row 0 of the table into the text boxes and check boxes. On Save, cmdAdd_Click turns the
 * check boxes into "1"/"0" strings and counts the table's rows. It then builds an UPDATE of the
 * row whose dwdm was loaded into lbldwdm1, or an INSERT when the table is empty. Before that
 * statement runs, the same click sets the visible flag of two t_comm_module rows from chkwstj, and
 * every typed value passes through SqlText before going inside a quoted SQL literal.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.SystemManage
{
    /// <summary>
    /// Page class whose markup supplies the controls declared below; the fields are bound to them
    /// by ID.
    /// </summary>
    public class UnitInfoPage : Page
    {
        #region 控件定义
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.TextBox txtlxbm;
        protected System.Web.UI.WebControls.TextBox txtdwdz;
        protected System.Web.UI.WebControls.TextBox txtyzbm;
        protected System.Web.UI.WebControls.TextBox txtlxdh;
        protected System.Web.UI.WebControls.TextBox txtcz;
        protected System.Web.UI.WebControls.TextBox txtemail;
        protected System.Web.UI.WebControls.TextBox txtfzr;
        protected System.Web.UI.WebControls.TextBox txttbr;
        protected System.Web.UI.WebControls.TextBox txtzsnd;
        protected System.Web.UI.WebControls.CheckBox chkbmd;
        protected System.Web.UI.WebControls.TextBox txtbmddm;
        protected System.Web.UI.WebControls.CheckBox chksfzsbsyjs;
        protected System.Web.UI.WebControls.TextBox txtpydwkhh;
        protected System.Web.UI.WebControls.TextBox txtpydwyhhm;
        protected System.Web.UI.WebControls.TextBox txtpydwyhzh;
        protected System.Web.UI.WebControls.TextBox txtcjtzdbzxx;
        protected System.Web.UI.WebControls.TextBox txtbz;
        protected System.Web.UI.WebControls.TextBox txtdwmc;
        protected System.Web.UI.WebControls.TextBox txtdwdm;
        protected System.Web.UI.WebControls.TextBox txtpydwmc;
        protected System.Web.UI.WebControls.TextBox txtfslqpzjr;
        protected System.Web.UI.WebControls.TextBox txtfslqtyr;
        /// <summary>
        /// Holds the dwdm read at load time; the UPDATE's WHERE clause uses it, so editing txtdwdm
        /// renames the loaded row instead of looking up a different one.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbldwdm1;
        /// <summary>
        /// Drives both the sfyxwstj column and the visibility of two module rows in t_comm_module
        /// when saving.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkwstj;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        #endregion

        #region 页面装载，绑定已有的数据
        /// <summary>
        /// Fills the form only on the first GET; on postbacks the controls keep what the user
        /// typed, which is what cmdAdd_Click then saves.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)//只绑定一次
            {
                // Every row is fetched but only Rows[0] is read, so the page treats the table as
                // holding one record.
                string strSql = "select * from zs_dwxx";
                DataTable dt = new Comm().GetList(strSql).Tables[0];
                // With an empty table all controls stay blank and the later save takes the INSERT
                // branch.
                if (dt.Rows.Count > 0)
                {
                    txtdwdm.Text = dt.Rows[0]["dwdm"].ToString();
                    lbldwdm1.Text = dt.Rows[0]["dwdm"].ToString();
                    txtdwmc.Text = dt.Rows[0]["dwmc"].ToString();
                    txtlxbm.Text = dt.Rows[0]["lxbm"].ToString();
                    txtdwdz.Text = dt.Rows[0]["dwdz"].ToString();
                    txtyzbm.Text = dt.Rows[0]["yzbm"].ToString();
                    txtlxdh.Text = dt.Rows[0]["lxdh"].ToString();
                    txtcz.Text = dt.Rows[0]["fax"].ToString();
                    txtemail.Text = dt.Rows[0]["email"].ToString();
                    txtfzr.Text = dt.Rows[0]["fzr"].ToString();
                    txttbr.Text = dt.Rows[0]["tbr"].ToString();
                    txtzsnd.Text = dt.Rows[0]["zsnd"].ToString();
                    txtbmddm.Text = dt.Rows[0]["bmddm"].ToString();
                    txtpydwyhzh.Text = dt.Rows[0]["pydwyhzh"].ToString();
                    // Only the exact string "1" checks the box; "0", an empty string or any other
                    // value leaves it unchecked.
                    if (dt.Rows[0]["bdwsfbmd"].ToString() == "1")
                        chkbmd.Checked = true;
                    else
                        chkbmd.Checked = false;
                    if (dt.Rows[0]["sfzsbs"].ToString() == "1")
                        chksfzsbsyjs.Checked = true;
                    else
                        chksfzsbsyjs.Checked = false;
                    txtpydwmc.Text = dt.Rows[0]["pydwmc"].ToString();
                    txtpydwkhh.Text = dt.Rows[0]["pydwkhyh"].ToString();
                    txtpydwyhhm.Text = dt.Rows[0]["pydwyhhm"].ToString();
                    txtfslqtyr.Text = dt.Rows[0]["fslqtyr"].ToString();
                    txtfslqpzjr.Text = dt.Rows[0]["fslqpzjr"].ToString();
                    txtcjtzdbzxx.Text = dt.Rows[0]["cjtzdbzxx"].ToString();
                    txtbz.Text = dt.Rows[0]["bz"].ToString();
                    // Same "1" test as the two check boxes above, written as one expression.
                    chkwstj.Checked = dt.Rows[0]["sfyxwstj"].ToString() == "1";
                }
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run here, before the Load event fires, otherwise Page_Load and
        /// the save handler would never be attached.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region 保存
        /// <summary>
        /// 保存绑定单位信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // Starts empty and receives exactly one of the two statements built below.
            string strSql = "";
            string bdwsfbmd = "";
            string sfzsbs = "";
            string sfyxwstj = "";
            // Each check box becomes the string "1" or "0", the same encoding Page_Load reads
            // back.
            if (chkbmd.Checked)
                bdwsfbmd = "1";
            else
                bdwsfbmd = "0";

            if (chksfzsbsyjs.Checked)
                sfzsbs = "1";
            else
                sfzsbs = "0";

            if (chkwstj.Checked)
                sfyxwstj = "1";
            else
                sfyxwstj = "0";

            //当数据表里无数据的时候则执行插入操作，否则执行修改操作 
            if (new Comm().ExecuteScalar("select count(*) from zs_dwxx").ToString() != "0")
            {
                // The row count decides UPDATE versus INSERT, so a table with several rows still
                // gets an UPDATE, limited by the WHERE clause below.
                strSql = strSql + "UPDATE [dbo].[zs_dwxx]";
                // dwdm is trimmed only on this path; the INSERT branch stores txtdwdm as typed.
                strSql = strSql + "SET [dwdm]='" + SqlText(txtdwdm.Text.Trim()) + "',[dwmc] = '" + SqlText(txtdwmc.Text) + "',";
                strSql = strSql + "[lxbm] = '" + SqlText(txtlxbm.Text) + "',";
                strSql = strSql + "[dwdz] = '" + SqlText(txtdwdz.Text) + "',";
                strSql = strSql + "[yzbm] = '" + SqlText(txtyzbm.Text) + "',";
                strSql = strSql + "[lxdh] = '" + SqlText(txtlxdh.Text) + "',";
                strSql = strSql + "[fax] = '" + SqlText(txtcz.Text) + "',";
                strSql = strSql + "[email] = '" + SqlText(txtemail.Text) + "',";
                strSql = strSql + "[fzr] = '" + SqlText(txtfzr.Text) + "',";
                strSql = strSql + "[tbr] = '" + SqlText(txttbr.Text) + "',";
                strSql = strSql + "[zsnd] = '" + SqlText(txtzsnd.Text) + "',";
                strSql = strSql + "[bdwsfbmd] = '" + bdwsfbmd + "',";
                strSql = strSql + "[bmddm] = '" + SqlText(txtbmddm.Text) + "',";
                strSql = strSql + "[sfzsbs] = '" + sfzsbs + "',";
                strSql = strSql + "[pydwmc] = '" + SqlText(txtpydwmc.Text) + "',";
                strSql = strSql + "[pydwkhyh] = '" + SqlText(txtpydwkhh.Text) + "',";
                strSql = strSql + "[pydwyhhm] = '" + SqlText(txtpydwyhhm.Text) + "',";
                strSql = strSql + "[pydwyhzh] = '" + SqlText(txtpydwyhzh.Text) + "',";
                strSql = strSql + "[fslqtyr] = '" + SqlText(txtfslqtyr.Text) + "',";
                strSql = strSql + "[fslqpzjr] = '" + SqlText(txtfslqpzjr.Text) + "',";
                strSql = strSql + "[cjtzdbzxx] = '" + SqlText(txtcjtzdbzxx.Text) + "',";
                strSql = strSql + "[bz] = '" + SqlText(txtbz.Text) + "',";
                strSql = strSql + "[sfyxwstj]='" + sfyxwstj + "'";
                // Matches on the code loaded into lbldwdm1, not on the edited text box. Example:
                // the row has dwdm A, the user changes the box to B and saves; the statement finds
                // A and sets it to B. If no row has that code, nothing is updated even though the
                // count was nonzero.
                strSql = strSql + " WHERE [dwdm] = '" + SqlText(lbldwdm1.Text) + "'";
            }
            else
            {
                // The column list and the VALUES list are built separately and must stay in the
                // same order; a new column has to be added in both places and in Page_Load.
                strSql = strSql + "INSERT INTO [dbo].[zs_dwxx] (";
                strSql = strSql + "[dwdm],";
                strSql = strSql + "[dwmc],";
                strSql = strSql + "[lxbm],";
                strSql = strSql + "[dwdz],";
                strSql = strSql + "[yzbm],";
                strSql = strSql + "[lxdh],";
                strSql = strSql + "[fax],";
                strSql = strSql + "[email],";
                strSql = strSql + "[fzr],";
                strSql = strSql + "[tbr],";
                strSql = strSql + "[zsnd],";
                strSql = strSql + "[bdwsfbmd],";
                strSql = strSql + "[bmddm],";
                strSql = strSql + "[sfzsbs],";
                strSql = strSql + "[pydwmc],";
                strSql = strSql + "[pydwkhyh],";
                strSql = strSql + "[pydwyhhm],";
                strSql = strSql + "[pydwyhzh],";
                strSql = strSql + "[fslqtyr],";
                strSql = strSql + "[fslqpzjr],";
                strSql = strSql + "[cjtzdbzxx],";
                strSql = strSql + "[bz],[sfyxwstj]";
                strSql = strSql + ") VALUES (";

                strSql = strSql + "'" + SqlText(txtdwdm.Text) + "',";
                strSql = strSql + "'" + SqlText(txtdwmc.Text) + "',";
                strSql = strSql + "'" + SqlText(txtlxbm.Text) + "',";
                strSql = strSql + "'" + SqlText(txtdwdz.Text) + "',";
                strSql = strSql + "'" + SqlText(txtyzbm.Text) + "',";
                strSql = strSql + "'" + SqlText(txtlxdh.Text) + "',";
                strSql = strSql + "'" + SqlText(txtcz.Text) + "',";
                strSql = strSql + "'" + SqlText(txtemail.Text) + "',";
                strSql = strSql + "'" + SqlText(txtfzr.Text) + "',";
                strSql = strSql + "'" + SqlText(txttbr.Text) + "',";
                strSql = strSql + "'" + SqlText(txtzsnd.Text) + "',";
                strSql = strSql + "'" + bdwsfbmd + "',";
                strSql = strSql + "'" + SqlText(txtbmddm.Text) + "',";
                strSql = strSql + "'" + sfzsbs + "',";
                strSql = strSql + "'" + SqlText(txtpydwmc.Text) + "',";
                strSql = strSql + "'" + SqlText(txtpydwkhh.Text) + "',";
                strSql = strSql + "'" + SqlText(txtpydwyhhm.Text) + "',";
                strSql = strSql + "'" + SqlText(txtpydwyhzh.Text) + "',";
                strSql = strSql + "'" + SqlText(txtfslqtyr.Text) + "',";
                strSql = strSql + "'" + SqlText(txtfslqpzjr.Text) + "',";
                strSql = strSql + "'" + SqlText(txtcjtzdbzxx.Text) + "',";
                strSql = strSql + "'" + SqlText(txtbz.Text) + "','" + sfyxwstj + "')";
            }

            // The module update runs first and is not undone if the main statement then fails, so
            // the visibility can change while the record does not.
            try
            {
                //根据是否要求网上缴费对模块进行控制
                if(chkwstj.Checked)
                    new Comm().ExecuteSql(" update t_comm_module set visible='1' where modulecode in('500202','500204')");
                else
                    new Comm().ExecuteSql(" update t_comm_module set visible='0' where modulecode in('500202','500204')");

                // Executes whichever UPDATE or INSERT was built above.
                new Comm().ExecuteSql(strSql);
                PageCtrl.ShowMessage(this, "保存成功！");
            }
            catch (Exception ex)
            {
                // A failure of either statement ends here, and the success message is skipped.
                Tools.StringToAlert(ex.ToString());
            }
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside its quoted literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion


    }
}
