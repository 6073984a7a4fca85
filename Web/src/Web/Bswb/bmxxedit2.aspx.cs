/*
 * Lets a logged-in user edit their stored application: department, major, supervisor, research
 * direction, exam subjects, application category, special plan and contact fields. On first load,
 * Page_Load checks the session and the current window dates in zs_bszsbmsz. Outside the window it
 * shows a message panel; inside it, it binds the dropdowns and fills them from the user's
 * zs_bswbxxb record. The dropdowns cascade: each Bind method filters on the SelectedValue of the
 * lists above it, so the upstream list must be selected before the downstream one is rebound.
 * Saving is allowed only at status 0 or 3, and always ends with a redirect to bmxxedit3.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Model = Admissions5.Common;
using BLL = Admissions5.Component;
using SFPub = Admissions5.SystemFramework;
using DBUtility = Admissions5.Component;

namespace Web.Bswb
{
    public class bmxxedit2 : System.Web.UI.Page
    {
        #region 定义控件
        protected System.Web.UI.WebControls.Label lblmsg;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        protected System.Web.UI.HtmlControls.HtmlTable tab2;
        protected System.Web.UI.HtmlControls.HtmlTable tab1;
        protected System.Web.UI.WebControls.TextBox txtdwdm;
        protected System.Web.UI.WebControls.TextBox txtdwmc;
        protected System.Web.UI.WebControls.DropDownList drpbkyx;
        protected System.Web.UI.WebControls.DropDownList drpbkzy;
        protected System.Web.UI.WebControls.DropDownList drpyjfx;
        protected System.Web.UI.WebControls.DropDownList drpds;
        protected System.Web.UI.WebControls.DropDownList drpksfs;
        protected System.Web.UI.WebControls.DropDownList drpbklb;
        protected System.Web.UI.WebControls.TextBox txtgddh;
        protected System.Web.UI.WebControls.TextBox txtyddh;
        protected System.Web.UI.WebControls.TextBox txtksdzyx;
        protected System.Web.UI.WebControls.TextBox txtkstxdz;
        protected System.Web.UI.WebControls.TextBox txtkstxdzyzbm;
        protected System.Web.UI.WebControls.TextBox txtdxwpdw;
        protected System.Web.UI.WebControls.DropDownList drpkskm;
        protected System.Web.UI.WebControls.TextBox txtbyxx;
        protected System.Web.UI.WebControls.TextBox txtbyxx1;
        protected System.Web.UI.WebControls.TextBox txtbyxx2;
        protected System.Web.UI.WebControls.TextBox txtbyxx3;
        protected System.Web.UI.WebControls.Button btnback;
        protected System.Web.UI.HtmlControls.HtmlTableRow HtmlWpdwszd;
        protected System.Web.UI.HtmlControls.HtmlTableRow HtmlWpdw;
        protected System.Web.UI.WebControls.Label lblbyxx;
        protected System.Web.UI.WebControls.Label lblbyxx1;
        protected System.Web.UI.WebControls.Label lblbyxx2;
        protected System.Web.UI.WebControls.Label lblbyxx3;
        protected System.Web.UI.WebControls.Button btn1;
        protected System.Web.UI.WebControls.TextBox txtdxwpdwszdm;
        protected System.Web.UI.WebControls.TextBox txtdxwpdwszd;
        protected System.Web.UI.WebControls.DropDownList drpzxjh;
        protected System.Web.UI.HtmlControls.HtmlTableRow HtmlWpdwdz;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator16;
        #endregion
        /// <summary>
        /// Shared helper for the plain SQL queries, scalar lookups and the subject stored procedure
        /// used throughout the page.
        /// </summary>
        BLL.Comm comm = new BLL.Comm();

        #region 页面加载
        /// <summary>
        /// Each request without a session user is redirected with endResponse true, so nothing
        /// below runs. Binding happens only on the first GET; on postbacks the lists come back from
        /// view state and the change handlers rebind them.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //在此处放置用户代码以初始化页面
            //******************验证是否登录******************
            if (Session["loginuserid"] == null)
            { Response.Redirect("login.aspx", true); }
            //************************************************
            if (!Page.IsPostBack)
            {
                //清除客户端页面缓冲
                Response.Buffer = true;
                // An absolute expiry one day in the past, together with Expires 0 and no-cache,
                // makes the browser fetch the form again rather than show a stale copy.
                Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
                Response.Expires = 0;
                Response.CacheControl = "no-cache";
                //**********判断是否可以登录***********//
                System.DateTime bsrq = System.DateTime.Parse(comm.ExecuteScalar("select convert(varchar(10),wbjzrq,120) from zs_bszsbmsz where currentxq='1' ").ToString());
                // Both dates are read as style-120 text (yyyy-mm-dd) from the row with
                // currentxq='1', so they parse as midnight of that day.
                System.DateTime ksrq = System.DateTime.Parse(comm.ExecuteScalar("select convert(varchar(10),wbksrq,120) from zs_bszsbmsz where currentxq='1' ").ToString());
                // Adding one day keeps the whole deadline day open: with deadline day D, the form
                // closes at the midnight that ends D.
                if (DateTime.Now >= bsrq.AddDays(1))
                {
                    // The form table is hidden and only the message table is shown.
                    lblmsg.Text = "报名截止时间:" + bsrq.ToString("yyyy年MM月dd日") + ", 已经过了报名时段,请与研究生院联系!";
                    tab1.Visible = false;
                    tab2.Visible = true;
                    // Locks the controls when the record's status is 1, 2 or 4, even though the
                    // form table is hidden.
                    PageEnable();
                }
                else if (DateTime.Now <= ksrq)
                {
                    // The test is <= against midnight of the opening day, so any time on the
                    // opening day itself already falls through to the open branch.
                    lblmsg.Text = "报名开放时间:" + ksrq.ToString("yyyy年MM月dd日") + "--" + bsrq.ToString("yyyy年MM月dd日");
                    tab1.Visible = false;
                    tab2.Visible = true;
                    PageEnable();
                }
                else
                {
                    // Inside the window the form is shown.
                    tab1.Visible = true;
                    tab2.Visible = false;
                    // BindDrop must run before BindData, because BindData selects stored values in
                    // the lists that BindDrop fills.
                    BindDrop();
                    BindData();
                }
            }
        }
        #endregion

        #region 参数化查询
        /// <summary>
        /// Runs parameterized text SQL on SQLHelper.CONN_STRING and returns the whole DataSet.
        /// Callers read only Tables[0].
        /// </summary>
        private DataSet GetParamList(string SQL, params SqlParameter[] prams)
        {
            return DBUtility.SQLHelper.ExecuteDataset(DBUtility.SQLHelper.CONN_STRING, CommandType.Text, SQL, prams);
        }

        /// <summary>
        /// Returns the first column of the first row as a string.
        /// </summary>
        private string GetParamScalar(string SQL, params SqlParameter[] prams)
        {
            DataTable dt = GetParamList(SQL, prams).Tables[0];
            // A missing row and a DBNull value both produce "". A caller that passes the result to
            // int.Parse throws FormatException in either case.
            if (dt.Rows.Count > 0 && dt.Rows[0][0] != DBNull.Value)
            {
                return dt.Rows[0][0].ToString();
            }
            return "";
        }
        #endregion

        #region 绑定下拉框
        /// <summary>
        /// Called on first load with no department yet chosen, so BindZy, BindYjfx and BindDs query
        /// with empty codes.
        /// </summary>
        private void BindDrop()
        {
            BindYx();
            BindZy();
            BindYjfx();
            BindDs();
            //考试方式
            this.drpksfs.DataSource = comm.GetList("select * from dm_ksfs_bs ").Tables[0].DefaultView;
            this.drpksfs.DataTextField = "dmmc";
            this.drpksfs.DataValueField = "dm";
            this.drpksfs.DataBind();
            //报考类别
            this.drpbklb.DataSource = comm.GetList("select * from dm_bklbm_bs").Tables[0].DefaultView;
            this.drpbklb.DataTextField = "bklb";
            this.drpbklb.DataValueField = "bklbm";
            this.drpbklb.DataBind();
            // The "" placeholder is what btnSave_Click tests to detect a missing category.
            this.drpbklb.Items.Insert(0, new ListItem("--请选择--", ""));
            //专项计划
            this.drpzxjh.DataSource = comm.GetList("select * from dm_zxjh").Tables[0].DefaultView;
            this.drpzxjh.DataTextField = "zxjh";
            this.drpzxjh.DataValueField = "zxjhm";
            this.drpzxjh.DataBind();
            // The "无" item carries "". btnSave_Click reads an empty plan value together with
            // category 12 as an error.
            this.drpzxjh.Items.Insert(0, new ListItem("无", ""));
        }
        #endregion

        #region 绑定考试科目
        /// <summary>
        ///  绑定考试科目
        /// </summary>
        private void BindKskm()
        {
            // Counts the user's zs_bswbxxb rows with kslym='12'. COUNT always returns one row, so
            // the int.Parse below gets a number.
            string SQL = "select count(ksbh) from zs_bswbxxb where userid=@userid and kslym='12'"; ;
            int info = int.Parse(GetParamScalar(SQL, new SqlParameter("@userid", SFPub.Tools.IsNull(Session["loginuserid"], "").ToString())).ToString());
            // A nonzero count re-enables drpkskm, which may have been disabled by PageEnable. Both
            // branches then bind the same procedure result.
            if (info != 0)
            {
                this.drpkskm.Enabled = true;
                // Fixed-length Char parameters of 3, 6, 2 and 12 characters, one each for
                // department, major, direction and supervisor codes.
                SqlParameter[] prams ={
                                          new SqlParameter("@yxsh",SqlDbType.Char,3),
                                          new SqlParameter("@zydm",SqlDbType.Char,6),
                                          new SqlParameter("@yjfxm",SqlDbType.Char,2),
                                          new SqlParameter("@dsbh",SqlDbType.Char,12)
                                      };
                prams[0].Value = this.drpbkyx.SelectedValue;
                prams[1].Value = this.drpbkzy.SelectedValue;
                prams[2].Value = this.drpyjfx.SelectedValue;
                prams[3].Value = this.drpds.SelectedValue;
                // The km column serves as both text and value. BindData and Save expect it to hold
                // '|'-separated segments, each starting with a four-character code.
                this.drpkskm.DataSource = comm.ExecuteStored("p_bswb_kmxz_proc", prams).Tables[0].DefaultView;
                this.drpkskm.DataTextField = "km";
                this.drpkskm.DataValueField = "km";
                this.drpkskm.DataBind();
                // The "" placeholder splits into one segment, which Save turns into six empty
                // subject fields.
                this.drpkskm.Items.Insert(0, new ListItem("--请选择--", ""));
            }
            else
            {
                SqlParameter[] prams ={
                                          new SqlParameter("@yxsh",SqlDbType.Char,3),
                                          new SqlParameter("@zydm",SqlDbType.Char,6),
                                          new SqlParameter("@yjfxm",SqlDbType.Char,2),
                                          new SqlParameter("@dsbh",SqlDbType.Char,12)
                                      };
                prams[0].Value = this.drpbkyx.SelectedValue;
                prams[1].Value = this.drpbkzy.SelectedValue;
                prams[2].Value = this.drpyjfx.SelectedValue;
                prams[3].Value = this.drpds.SelectedValue;
                this.drpkskm.DataSource = comm.ExecuteStored("p_bswb_kmxz_proc", prams).Tables[0].DefaultView;
                this.drpkskm.DataTextField = "km";
                this.drpkskm.DataValueField = "km";
                this.drpkskm.DataBind();
                this.drpkskm.Items.Insert(0, new ListItem("--请选择--", ""));
            }
        }
        #endregion

        #region 绑定报考院系
        /// <summary>
        ///  绑定报考院系
        /// </summary>
        private void BindYx()
        {
            // The list is ordered by department code, with a "" placeholder inserted first.
            this.drpbkyx.DataSource = comm.GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
            this.drpbkyx.DataTextField = "yxmc";
            this.drpbkyx.DataValueField = "yxsh";
            this.drpbkyx.DataBind();
            this.drpbkyx.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #endregion
        #region 绑定报考专业
        /// <summary>
        ///  绑定报考专业
        /// </summary>
        private void BindZy()
        {
            // Majors are filtered by the currently selected department. With the placeholder
            // selected, the query runs with an empty code.
            this.drpbkzy.DataSource = GetParamList("select * from zs_bs_zydm where yxsh=@yxsh order by zydm", new SqlParameter("@yxsh", this.drpbkyx.SelectedValue)).Tables[0].DefaultView;
            this.drpbkzy.DataTextField = "zymc";
            this.drpbkzy.DataValueField = "zydm";
            this.drpbkzy.DataBind();
            this.drpbkzy.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #endregion
        #region 绑定研究方向
        /// <summary>
        ///  绑定研究方向
        /// </summary>
        private void BindYjfx()
        {

            string SQL;
            // Directions are limited to those that have a zs_bs_kmcj row for the same department,
            // major and supervisor. The supervisor list must therefore already hold its selection.
            SQL = "select * from zs_bs_yjfx where yxsh=@yxsh and zydm=@zydm and yjfxm in(";
            SQL = SQL + "select distinct yjfxdm from zs_bs_kmcj where yxsh=@yxsh" +
                  " and zydm=@zydm and dsbh=@dsbh)";
            SqlParameter[] prams ={
                                      new SqlParameter("@yxsh",this.drpbkyx.SelectedValue),
                                      new SqlParameter("@zydm",this.drpbkzy.SelectedValue),
                                      new SqlParameter("@dsbh",this.drpds.SelectedValue)
                                  };
            this.drpyjfx.DataSource = GetParamList(SQL, prams).Tables[0].DefaultView;
            this.drpyjfx.DataTextField = "yjfxmc";
            this.drpyjfx.DataValueField = "yjfxm";
            this.drpyjfx.DataBind();
            this.drpyjfx.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #endregion
        #region 绑定导师
        /// <summary>
        ///  绑定导师
        /// </summary>
        private void BindDs()
        {
            string SQL;
            // Returns distinct name/code pairs for supervisors who appear in zs_bs_kmcj under the
            // selected department and major.
            SQL = "select distinct dsxm,dsbh from zs_bs_dsxx";
            SQL = SQL + " where dsbh in";
            SQL = SQL + " (select dsbh from zs_bs_kmcj where";
            SQL = SQL + " yxsh=@yxsh and zydm=@zydm)";
            SqlParameter[] prams ={
                                      new SqlParameter("@yxsh",this.drpbkyx.SelectedValue),
                                      new SqlParameter("@zydm",this.drpbkzy.SelectedValue)
                                  };
            this.drpds.DataSource = GetParamList(SQL, prams).Tables[0].DefaultView;
            this.drpds.DataTextField = "dsxm";
            this.drpds.DataValueField = "dsbh";
            this.drpds.DataBind();
            this.drpds.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #endregion

        #region 设置控件为enable
        //设置控件为enable
        private void PageEnable()
        {
            // Reads the user's sqshzt status. The user must have a numeric status, or int.Parse
            // throws.
            string SQL1;
            SQL1 = "select sqshzt from zs_bswbxxb where userid=@userid";
            string sqshzt = GetParamScalar(SQL1, new SqlParameter("@userid", SFPub.Tools.IsNull(Session["loginuserid"], "").ToString()));
            // Statuses 1, 2 and 4 disable every input and the btn1 button. Other statuses leave
            // the controls as they are.
            if (int.Parse(sqshzt) == 1 || int.Parse(sqshzt) == 2 || int.Parse(sqshzt) == 4)
            {
                this.btn1.Enabled = false;
                this.txtdwdm.Enabled = false;
                this.txtdwmc.Enabled = false;
                this.drpbkyx.Enabled = false;
                this.drpbkzy.Enabled = false;
                this.drpds.Enabled = false;
                this.drpyjfx.Enabled = false;
                this.txtdxwpdwszd.Enabled = false;
                this.drpksfs.Enabled = false;
                this.drpbklb.Enabled = false;
                this.drpzxjh.Enabled = false;
                this.txtdxwpdw.Enabled = false;
                this.drpkskm.Enabled = false;
                this.txtkstxdz.Enabled = false;
                this.txtkstxdzyzbm.Enabled = false;
                this.txtgddh.Enabled = false;
                this.txtyddh.Enabled = false;
                this.txtksdzyx.Enabled = false;
                this.txtbyxx.Enabled = false;
                this.txtbyxx1.Enabled = false;
                this.txtbyxx2.Enabled = false;
                this.txtbyxx3.Enabled = false;
            }
        }
        #endregion


        #region 绑定数据
        //绑定数据
        private void BindData()
        {
            // The stored record is loaded by the session user id, which defaults to "" when the
            // session value is null.
            Model.zs_bswbxxbData model = new Model.zs_bswbxxbData();
            BLL.zs_bswbxxb bll = new BLL.zs_bswbxxb();
            model = bll.GetDetails(SFPub.Tools.IsNull(Session["loginuserid"], "").ToString());
            //绑定单位代码及名称
            this.txtdwdm.Text = comm.ExecuteScalar("select dwdm from zs_dwxx").ToString();
            this.txtdwmc.Text = comm.ExecuteScalar("select dwmc from zs_dwxx").ToString();
            //绑定报考院系
            SFPub.PageCtrl.SetDrpValue(this.drpbkyx, model.bkyxsm);
            BindZy();
            //绑定报考专业
            SFPub.PageCtrl.SetDrpValue(this.drpbkzy, model.bkzydm);
            BindDs();
            //绑定导师
            SFPub.PageCtrl.SetDrpValue(drpds, model.bkbdbh);
            BindYjfx();
            //绑定研究方向
            SFPub.PageCtrl.SetDrpValue(drpyjfx, model.bkyjfxm);
            //绑定考试科目
            BindKskm();
            // The three stored four-character codes joined in order give a 12-character key.
            string wgym = model.wgym + model.ywk1m + model.ywk2m;
            string[] drpwgym;
            string SQL = "";
            int j;
            for (j = 0; j < this.drpkskm.Items.Count; j++)
            {
                // Only items containing '|' are compared. Such items are expected to have at least
                // three segments of four or more characters.
                drpwgym = this.drpkskm.Items[j].Value.Split('|');
                if (drpwgym.Length > 1)
                {
                    // For a value "AAAAx|BBBBy|CCCCz" the key is "AAAABBBBCCCC". That item is
                    // selected when it equals the stored key.
                    SQL = drpwgym[0].ToString().Substring(0, 4) + drpwgym[1].ToString().Substring(0, 4) + drpwgym[2].ToString().Substring(0, 4);
                    if (SQL == wgym)
                    {
                        this.drpkskm.Items[j].Selected = true;
                    }
                }
            }

            //考试方式
            SFPub.PageCtrl.SetDrpValue(this.drpksfs, model.ksfsm);
            //报考类别
            SFPub.PageCtrl.SetDrpValue(this.drpbklb, model.bklbm);
            //专项计划
            SFPub.PageCtrl.SetDrpValue(this.drpzxjh, model.zxjh);
            //单位所在地
            this.txtdxwpdwszd.Text = GetParamScalar("select dmmc from dm_jg where dm=@dm", new SqlParameter("@dm", (object)model.dxwpdwszdm ?? "")).ToString();
            // The text box holds the location code, while txtdxwpdwszd shows the name looked up
            // for that code in dm_jg.
            this.txtdxwpdwszdm.Text = model.dxwpdwszdm;
            this.txtdxwpdw.Text = model.dxwpdw;
            this.txtkstxdz.Text = model.txdz;
            this.txtgddh.Text = model.lxdh;
            this.txtyddh.Text = model.yddh;
            this.txtksdzyx.Text = model.dzxx;
            this.txtbyxx.Text = model.byxx;
            this.txtkstxdzyzbm.Text = model.yzbm;
            this.txtbyxx1.Text = model.byxx1;
            this.txtbyxx2.Text = model.byxx2;
            this.txtbyxx3.Text = model.byxx3;
            // The current settings row supplies the captions for the four extra fields.
            DataTable Dt = DBUtility.SQLHelper.ExecuteDataset(DBUtility.SQLHelper.CONN_STRING, CommandType.Text, "select byxx1,byxx2,byxx3,byxx4 from zs_bszsbmsz where currentxq='1' ", new SqlParameter[0]).Tables[0];
            if (Dt.Rows.Count > 0)
            {
                // Columns byxx1 to byxx4 map to lblbyxx to lblbyxx3, one position offset.
                this.lblbyxx.Text = Dt.Rows[0]["byxx1"].ToString();
                this.lblbyxx1.Text = Dt.Rows[0]["byxx2"].ToString();
                this.lblbyxx2.Text = Dt.Rows[0]["byxx3"].ToString();
                this.lblbyxx3.Text = Dt.Rows[0]["byxx4"].ToString();
            }
            //在职骨干选择
            if (this.drpbklb.SelectedValue == "11")
            {
                HtmlWpdwszd.Visible = false;
                HtmlWpdw.Visible = false;
            }
            else
            {
                HtmlWpdwszd.Visible = false;
                HtmlWpdw.Visible = false;
            }
            // Status locking is applied after the values are filled, so locked controls still show
            // the stored data.
            PageEnable();
            // With category 11, the two rows are hidden and their text cleared, so a later save
            // stores empty values for them.
            if (this.drpbklb.SelectedValue == "11")
            {
                HtmlWpdwszd.Visible = false;
                HtmlWpdw.Visible = false;
                this.txtdxwpdwszd.Text = "";
                this.txtdxwpdwszdm.Text = "";
                this.txtdxwpdw.Text = "";
            }
            else
            {
                HtmlWpdwszd.Visible = true;
                HtmlWpdw.Visible = true;
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the event handlers before base.OnInit, ahead of the page
        /// Load event.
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
            this.drpksfs.SelectedIndexChanged += new System.EventHandler(this.drpksfs_SelectedIndexChanged);
            this.drpbkyx.SelectedIndexChanged += new System.EventHandler(this.drpbkyx_SelectedIndexChanged);
            this.drpbkzy.SelectedIndexChanged += new System.EventHandler(this.drpbkzy_SelectedIndexChanged);
            this.drpds.SelectedIndexChanged += new System.EventHandler(this.drpds_SelectedIndexChanged);
            this.drpyjfx.SelectedIndexChanged += new System.EventHandler(this.drpyjfx_SelectedIndexChanged);
            this.drpbklb.SelectedIndexChanged += new System.EventHandler(this.drpbklb_SelectedIndexChanged);
            this.btnback.Click += new System.EventHandler(this.btnback_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 保存
        /// <summary>
        /// The record is reloaded before the page values are copied in, so fields this page does
        /// not edit keep their stored values when Update writes the model.
        /// </summary>
        private void Save()
        {
            Model.zs_bswbxxbData model = new Model.zs_bswbxxbData();
            BLL.zs_bswbxxb bll = new BLL.zs_bswbxxb();
            model = bll.GetDetails(SFPub.Tools.IsNull(Session["loginuserid"], "").ToString());
            model.dwdm = this.txtdwdm.Text;
            model.dwmc = this.txtdwmc.Text;
            model.bkyxsm = this.drpbkyx.SelectedValue;
            // The display text is stored next to each code. SelectedItem is the placeholder when
            // nothing is chosen, but btnSave_Click rejects that case before calling Save.
            model.bkyxsmc = this.drpbkyx.SelectedItem.Text;
            model.bkzydm = this.drpbkzy.SelectedValue;
            model.bkzymc = this.drpbkzy.SelectedItem.Text;
            model.bkyjfxm = this.drpyjfx.SelectedValue;
            model.bkyjfxmc = this.drpyjfx.SelectedItem.Text;
            model.bkbdxm = this.drpds.SelectedItem.Text;
            model.bkbdbh = this.drpds.SelectedValue;
            SqlParameter[] prams ={
                                      new SqlParameter("@dsbh",this.drpds.SelectedValue),
                                      new SqlParameter("@yxsh",this.drpbkyx.SelectedValue),
                                      new SqlParameter("@zydm",this.drpbkzy.SelectedValue)
                                  };
            // Looks up dssx for the chosen supervisor, department and major. The result is "" when
            // no row matches.
            model.bkbdsx = GetParamScalar("select dssx from zs_bs_dsxx where dsbh=@dsbh and yxsh=@yxsh"
                + " and zydm=@zydm", prams).ToString();
            model.ksfsm = this.drpksfs.SelectedValue;
            model.bklbm = this.drpbklb.SelectedValue;
            model.zxjh = this.drpzxjh.SelectedValue;
            model.dxwpdwszdm = this.txtdxwpdwszdm.Text;
            model.dxwpdw = this.txtdxwpdw.Text;

            // The selected subject value is split on '|'.
            string ParentValue = this.drpkskm.SelectedValue;
            string[] ProvinceID = ParentValue.Split('|');
            // Each segment is split into a four-character code and a name. For example, "AAAAname"
            // gives code "AAAA" and name "name". Three segments are expected.
            if (ProvinceID.Length > 1)
            {
                model.wgym = ProvinceID[0].ToString().Substring(0, 4);
                model.wgymc = ProvinceID[0].ToString().Substring(4, ProvinceID[0].ToString().Length - 4);
                model.ywk1m = ProvinceID[1].ToString().Substring(0, 4);
                model.ywk1mc = ProvinceID[1].ToString().Substring(4, ProvinceID[1].ToString().Length - 4);
                model.ywk2m = ProvinceID[2].ToString().Substring(0, 4);
                model.ywk2mc = ProvinceID[2].ToString().Substring(4, ProvinceID[2].ToString().Length - 4);
            }
            else
            {
                // The "" placeholder has no '|', so all six subject fields are cleared.
                model.wgym = "";
                model.wgymc = "";
                model.ywk1m = "";
                model.ywk1mc = "";
                model.ywk2m = "";
                model.ywk2mc = "";
            }

            // Contact and extra fields pass through SFPub.Tools.StringToAlert. Only the address is
            // trimmed first.
            model.txdz = SFPub.Tools.StringToAlert(this.txtkstxdz.Text.Trim());
            model.yzbm = SFPub.Tools.StringToAlert(this.txtkstxdzyzbm.Text);
            model.lxdh = SFPub.Tools.StringToAlert(this.txtgddh.Text);
            model.yddh = SFPub.Tools.StringToAlert(this.txtyddh.Text);
            model.dzxx = SFPub.Tools.StringToAlert(this.txtksdzyx.Text);
            model.byxx = SFPub.Tools.StringToAlert(this.txtbyxx.Text);
            model.byxx1 = SFPub.Tools.StringToAlert(this.txtbyxx1.Text);
            model.byxx2 = SFPub.Tools.StringToAlert(this.txtbyxx2.Text);
            model.byxx3 = SFPub.Tools.StringToAlert(this.txtbyxx3.Text);
            // Persists the whole model through the business layer.
            bll.Update(model);
        }
        #endregion

        #region 事件响应
        #region 保存,返回操作
        /// <summary>
        /// Only statuses 0 and 3 run validation and save. Any other status goes straight to the
        /// redirect without saving.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            string SQL1;
            SQL1 = "select sqshzt from zs_bswbxxb where userid=@userid";
            string sqshzt = GetParamScalar(SQL1, new SqlParameter("@userid", SFPub.Tools.IsNull(Session["loginuserid"], "").ToString()));
            // Checks run in order. The first failure shows a message and returns, so the page
            // stays open and no redirect happens.
            if (int.Parse(sqshzt) == 0 || int.Parse(sqshzt) == 3)
            {
                if (this.drpbkyx.SelectedValue == "")
                {
                    SFPub.PageCtrl.ShowMessage(this, "请选择报考院系!");
                    return;
                }
                if (this.drpbkzy.SelectedValue == "")
                {
                    SFPub.PageCtrl.ShowMessage(this, "请选择报考专业!");
                    return;
                }
                if (this.drpds.SelectedValue == "")
                {
                    SFPub.PageCtrl.ShowMessage(this, "请选择报考博导姓名!");
                    return;
                }
                if (this.drpyjfx.SelectedValue == "")
                {
                    SFPub.PageCtrl.ShowMessage(this, "请选择研究方向!");
                    return;
                }
                // Plan value 4 rejects categories 11 and 24.
                if (this.drpzxjh.SelectedValue == "4")
                {
                    if (this.drpbklb.SelectedValue == "11" || this.drpbklb.SelectedValue == "24")
                    {
                        SFPub.PageCtrl.ShowMessage(this, "专项计划为少数民族骨干计划的报考类别只能为“定向”或“委培”");
                        return;
                    }
                }
                else if ((this.drpzxjh.SelectedValue == "") && (this.drpbklb.SelectedValue == "12"))
                {
                    SFPub.PageCtrl.ShowMessage(this, "非少数民族骨干计划的考生不能选择“定向”！");
                    return;
                }
                //少数民族骨干要选择考试科目
                string SQL = "select count(ksbh) from zs_bswbxxb where userid=@userid and kslym='12'"; ;
                // A subject is required only when the user has kslym='12' rows and the exam mode
                // is neither 22 nor 23.
                int info = int.Parse(GetParamScalar(SQL, new SqlParameter("@userid", SFPub.Tools.IsNull(Session["loginuserid"], "").ToString())).ToString());
                if (info != 0)
                {
                    if (this.drpksfs.SelectedValue != "22" && this.drpksfs.SelectedValue != "23")
                    {
                        if (this.drpkskm.SelectedValue == "")
                        {
                            SFPub.PageCtrl.ShowMessage(this, "请选择考试科目!");
                            return;
                        }
                    }
                }
                // The category, address, postcode, both phone numbers and exam mode are all
                // required.
                if (this.drpbklb.SelectedValue == "")
                {
                    SFPub.PageCtrl.ShowMessage(this, "请选择报考类别!");
                    return;
                }
                if (this.txtkstxdz.Text.Trim() == "")
                {
                    SFPub.PageCtrl.ShowMessage(this, "请填写考生通信地址!");
                    return;
                }
                if (this.txtkstxdzyzbm.Text.Trim() == "")
                {
                    SFPub.PageCtrl.ShowMessage(this, "请填写邮政编码!");
                    return;
                }
                if (this.txtgddh.Text.Trim() == "")
                {
                    SFPub.PageCtrl.ShowMessage(this, "请填固定电话!");
                    return;
                }
                if (this.txtyddh.Text.Trim() == "")
                {
                    SFPub.PageCtrl.ShowMessage(this, "请填写移动电话!");
                    return;
                }
                if (this.drpksfs.SelectedValue == "")
                {
                    SFPub.PageCtrl.ShowMessage(this, "请选择考试方式!");
                    return;
                }
                // Save runs only after every check passes.
                Save();
            }
            // Reached after a successful save, or directly when the status does not allow editing.
            Response.Redirect("bmxxedit3.aspx");
        }
        #endregion
        #region 院系改变,刷新专业,考试科目
        /// <summary>
        /// Rebinds majors and then subjects. The supervisor and direction lists are not rebound by
        /// this handler.
        /// </summary>
        private void drpbkyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindZy();
            BindKskm();
        }
        #endregion
        #region 专业改变,刷新导师,方向,考试科目
        /// <summary>
        /// Supervisors are rebound before directions, because BindYjfx filters on the selected
        /// supervisor. Subjects are rebound last.
        /// </summary>
        private void drpbkzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindDs();
            BindYjfx();
            BindKskm();
        }
        #endregion
        #region  导师改变
        /// <summary>
        /// Only the direction list depends on the supervisor, so only it is rebound.
        /// </summary>
        private void drpds_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindYjfx();
        }
        #endregion
        #region  取消
        /// <summary>
        /// Leaves the page without saving.
        /// </summary>
        private void btnback_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("bmxxedit1.aspx");
        }
        #endregion
        #region 报考类别
        /// <summary>
        /// Categories 11 and 24 hide the two unit rows and clear their fields. Any other value
        /// shows the rows again.
        /// </summary>
        private void drpbklb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.drpbklb.SelectedValue == "11" || this.drpbklb.SelectedValue == "24")
            {
                HtmlWpdwszd.Visible = false;
                HtmlWpdw.Visible = false;
                this.txtdxwpdwszd.Text = "";
                this.txtdxwpdwszdm.Text = "";
                this.txtdxwpdw.Text = "";
            }
            else
            {
                HtmlWpdwszd.Visible = true;
                HtmlWpdw.Visible = true;
            }

        }
        #endregion
        #region 研究方向
        /// <summary>
        /// Subjects depend on the direction code, so they are rebound.
        /// </summary>
        private void drpyjfx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindKskm();
        }
        #endregion

        #region 考试方式
        /// <summary>
        /// Subjects are rebound whenever the exam mode changes.
        /// </summary>
        private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindKskm();
        }
        #endregion

        #region 清空单位所在地
        /// <summary>
        /// Clears both the displayed unit location and its code.
        /// </summary>
        private void btn1_Click(object sender, System.EventArgs e)
        {
            this.txtdxwpdwszd.Text = "";
            this.txtdxwpdwszdm.Text = "";
        }
        #endregion
        #endregion
    }
}
