/*
 * Edits one applicant record, chosen by the userid in the query string, and refuses any request
 * whose userid differs from the session's loginuserid. On first load the dropdowns are bound as a
 * cascade: drpbkyx filters drpbkzy, drpbkyx and drpbkzy filter drpds, and all three filter
 * drpyjfx. All four feed the stored procedure that fills drpkskm. The saved values are then
 * selected in that same order, so each child list is rebuilt from its parent's saved value before
 * it is set. On postback, change events on parent lists rebind their children. Save checks the
 * required choices and allowed combinations, merges the form into a freshly fetched record,
 * updates it, and redirects to the next page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.Common;
using Admissions5.SystemFramework;

namespace Web.Bswb
{
    /// <summary>
    /// ASP.NET binds each protected field below to the markup control with the same ID, and the
    /// handlers in InitializeComponent react to those controls.
    /// </summary>
    public class bmxxedit2_xg : System.Web.UI.Page
    {
        protected Label lblmsg;
        protected Button btnSave;
        protected ValidationSummary valSum;
        protected HtmlTable tab2;
        protected HtmlTable tab1;
        protected TextBox txtdwdm;
        protected TextBox txtdwmc;
        protected DropDownList drpbkyx;
        protected DropDownList drpbkzy;
        protected DropDownList drpyjfx;
        protected DropDownList drpds;
        protected DropDownList drpksfs;
        protected DropDownList drpbklb;
        protected TextBox txtgddh;
        protected TextBox txtyddh;
        protected TextBox txtksdzyx;
        protected TextBox txtkstxdz;
        protected TextBox txtkstxdzyzbm;
        protected TextBox txtdxwpdw;
        protected DropDownList drpkskm;
        protected TextBox txtbyxx;
        protected TextBox txtbyxx1;
        protected TextBox txtbyxx2;
        protected TextBox txtbyxx3;
        protected Button btnback;
        /// <summary>
        /// HtmlWpdwszd and HtmlWpdw are shown or hidden according to drpbklb, both in BindData and
        /// in drpbklb_SelectedIndexChanged.
        /// </summary>
        protected HtmlTableRow HtmlWpdwszd;
        protected HtmlTableRow HtmlWpdw;
        protected Label lblbyxx;
        protected Label lblbyxx1;
        protected Label lblbyxx2;
        protected Label lblbyxx3;
        protected Button btn1;
        protected TextBox txtdxwpdwszdm;
        protected TextBox txtdxwpdwszd;
        protected DropDownList drpzxjh;
        protected HtmlTableRow HtmlWpdwdz;
        protected RequiredFieldValidator RequiredFieldValidator16;

        /// <summary>
        /// One helper instance per request runs every ad hoc query and stored procedure on this
        /// page.
        /// </summary>
        Comm comm = new Comm();

        /// <summary>
        /// Converts any value, including Session entries, to a string and doubles each single quote
        /// so it can sit inside a quoted SQL literal built by concatenation, e.g. O'Neil becomes
        /// O''Neil.
        /// </summary>
        private static string SqlStr(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The request is answered with 403 unless the query-string userid equals the session's
            // loginuserid, so changing the URL cannot open another user's record; return
            // guarantees nothing below runs.
            if (Tools.IsNull(Request.QueryString["userid"], "").ToString() != Convert.ToString(Session["loginuserid"]))
            {
                Response.StatusCode = 403;
                Response.End();
                return;
            }
            // Binding happens only on the first request; on postbacks view state restores items
            // and selections, and rebinding here would overwrite the user's choices before the
            // change and click handlers run.
            if (!IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }

        /// <summary>
        /// 绑定下拉
        /// </summary>
        private void BindDrop()
        {
            // No selection exists yet, so the dependent lists are queried with the empty
            // placeholder value; BindData rebinds them once the saved values are known.
            BindYx();
            BindZy();
            BindYjfx();
            BindDs();
            // drpksfs gets no placeholder, so its first code row is selected unless BindData picks
            // another.
            drpksfs.DataSource = comm.GetList("select * from dm_ksfs_bs ").Tables[0].DefaultView;
            drpksfs.DataTextField="dmmc";
            drpksfs.DataValueField="dm";
            drpksfs.DataBind();

            drpbklb.DataSource = comm.GetList("select * from dm_bklbm_bs").Tables[0].DefaultView;
            drpbklb.DataTextField = "bklb";
            drpbklb.DataValueField = "bklbm";
            drpbklb.DataBind();
            // The empty-value placeholder is what btnSave_Click treats as "nothing chosen".
            drpbklb.Items.Insert(0, new ListItem("--请选择--", ""));

            //专项计划的下拉列表绑定
            drpzxjh.DataSource = comm.GetList("select * from dm_zxjh").Tables[0].DefaultView;
            drpzxjh.DataTextField = "zxjh";
            drpzxjh.DataValueField = "zxjhm";
            drpzxjh.DataBind();
            // The empty-value item lets drpzxjh mean "none"; btnSave_Click tests for "" in its
            // combination rule.
            drpzxjh.Items.Insert(0, new ListItem("无", ""));
        }

        /// <summary>
        /// 绑定考试科目
        /// </summary>
        private void BindKskm()
        {
            // Counts this session user's zs_bswbxxb rows with kslym '12'. A nonzero count also
            // sets drpkskm.Enabled to true; otherwise Enabled keeps the state given by markup or
            // view state.
            string strsql = "select count(ksbh) from zs_bswbxxb where userid='" + SqlStr(Session["loginuserid"]) + "' and kslym='12'";
            // A count query always returns a number, so int.Parse gets a numeric string here.
            int cnt = int.Parse(comm.ExecuteScalar(strsql).ToString());
            if (cnt != 0)
            {
                drpkskm.Enabled = true;
                // Parameter sizes 3, 6, 2 and 12 carry the current selections of the four parent
                // lists; a placeholder selection passes "". Each returned km value is later split
                // on '|' by BindData and Save.
                SqlParameter[] parameters2={new SqlParameter("@yxsh", SqlDbType.NVarChar,3),
										   new SqlParameter("@zydm", SqlDbType.NVarChar,6),
                                           new SqlParameter("@yjfxm", SqlDbType.NVarChar,2),
                                           new SqlParameter("@dsbh", SqlDbType.NVarChar,12)};
                parameters2[0].Value = drpbkyx.SelectedValue;
                parameters2[1].Value = drpbkzy.SelectedValue;
                parameters2[2].Value = drpyjfx.SelectedValue;
                parameters2[3].Value = drpds.SelectedValue;
                drpkskm.DataSource = comm.ExecuteStored("p_bswb_kmxz_proc",parameters2).Tables[0].DefaultView;
                drpkskm.DataTextField = "km";
                drpkskm.DataValueField = "km";
                drpkskm.DataBind();
                drpkskm.Items.Insert(0, new ListItem("--请选择--", ""));
            }
            else
            {
                // Fills drpkskm from the same procedure with the same inputs as the branch above.
                SqlParameter[] parameters={     new SqlParameter("@yxsh", SqlDbType.NVarChar,3),
										   new SqlParameter("@zydm", SqlDbType.NVarChar,6),
                                           new SqlParameter("@yjfxm", SqlDbType.NVarChar,2),
                                           new SqlParameter("@dsbh", SqlDbType.NVarChar,12)};
                parameters[0].Value = drpbkyx.SelectedValue;
                parameters[1].Value = drpbkzy.SelectedValue;
                parameters[2].Value = drpyjfx.SelectedValue;
                parameters[3].Value = drpds.SelectedValue;
                drpkskm.DataSource = comm.ExecuteStored("p_bswb_kmxz_proc",parameters).Tables[0].DefaultView;
                drpkskm.DataTextField = "km";
                drpkskm.DataValueField = "km";
                drpkskm.DataBind();
                drpkskm.Items.Insert(0, new ListItem("--请选择--", ""));
            }
        }

        /// <summary>
        /// 绑定院系
        /// </summary>
        private void BindYx()
        {
            // Top of the cascade; every later Bind method reads drpbkyx.SelectedValue, so this
            // list must be bound and set first.
            drpbkyx.DataSource = comm.GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
            drpbkyx.DataTextField = "yxmc";
            drpbkyx.DataValueField = "yxsh";
            drpbkyx.DataBind();
            drpbkyx.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// 绑定专业
        /// </summary>
        private void BindZy()
        {
            // Reads drpbkyx's current selection, so it must run after drpbkyx is set or changed.
            drpbkzy.DataSource = comm.GetList("select * from zs_bs_zydm where yxsh='" + SqlStr(drpbkyx.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            drpbkzy.DataTextField = "zymc";
            drpbkzy.DataValueField = "zydm";
            drpbkzy.DataBind();
            drpbkzy.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        private void BindYjfx()
        {
            // Lists zs_bs_yjfx rows for the selected yxsh and zydm, but only those whose yjfxm
            // also appears in zs_bs_kmcj for the same yxsh, zydm and the selected dsbh. drpds must
            // therefore be set before this runs; with drpds on its placeholder, only kmcj rows
            // with an empty dsbh match.
            string strsql = "select * from zs_bs_yjfx where yxsh='" + SqlStr(drpbkyx.SelectedValue) + "' and zydm='" + SqlStr(drpbkzy.SelectedValue) + "' and yjfxm in(";
            strsql += "select distinct yjfxdm from zs_bs_kmcj where yxsh='" + SqlStr(drpbkyx.SelectedValue) + "' and zydm='" + SqlStr(drpbkzy.SelectedValue) + "' and dsbh='" + SqlStr(drpds.SelectedValue) + "')";
            drpyjfx.DataSource = comm.GetList(strsql).Tables[0].DefaultView;
            drpyjfx.DataTextField = "yjfxmc";
            drpyjfx.DataValueField = "yjfxm";
            drpyjfx.DataBind();
            drpyjfx.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// 绑定所属专业的导师
        /// </summary>
        private void BindDs()
        {
            // Lists distinct dsxm/dsbh pairs whose dsbh appears in zs_bs_kmcj under the selected
            // yxsh and zydm; it does not depend on drpds or drpyjfx.
            string strsql = "select distinct dsxm,dsbh from zs_bs_dsxx";
            strsql += " where dsbh in";
            strsql += " (select dsbh from zs_bs_kmcj where";
            strsql += " yxsh='" + SqlStr(drpbkyx.SelectedValue) + "' and zydm='" + SqlStr(drpbkzy.SelectedValue) + "')";
            drpds.DataSource = comm.GetList(strsql).Tables[0].DefaultView;
            drpds.DataTextField = "dsxm";
            drpds.DataValueField = "dsbh";
            drpds.DataBind();
            drpds.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// 绑定一般信息
        /// </summary>
        private void BindData()
        {
            zs_bswbxxbData ent = new zs_bswbxxbData();
            zs_bswbxxb BLL = new zs_bswbxxb();

            // Uses the query-string userid that Page_Load already matched to the session.
            ent = BLL.GetDetails(Tools.IsNull(Request.QueryString["userid"], "").ToString());
            txtdwdm.Text = comm.ExecuteScalar("select dwdm from zs_dwxx").ToString();
            txtdwmc.Text = comm.ExecuteScalar("select dwmc from zs_dwxx").ToString();
            // Pattern: set a parent, rebind its child, then set the child. Setting a child before
            // rebinding would select against the previous parent's items. BindDs precedes BindYjfx
            // because the yjfx filter uses drpds.
            PageCtrl.SetDrpValue(drpbkyx, ent.bkyxsm);
            BindZy();
            PageCtrl.SetDrpValue(drpbkzy, ent.bkzydm);
            BindDs();
            PageCtrl.SetDrpValue(drpds, ent.bkbdbh);
            BindYjfx();
            PageCtrl.SetDrpValue(drpyjfx, ent.bkyjfxm);
            // Runs only after all four parent lists hold their saved values, because the procedure
            // takes those values as its inputs.
            BindKskm();
            // Builds a 12-character key from the three saved 4-character codes, e.g.
            // "A001"+"B002"+"C003" gives "A001B002C003".
            string kskm=ent.wgym+ent.ywk1m + ent.ywk2m;
            string[] kmArray;
            string kskms = "";
            for (int i = 0; i < drpkskm.Items.Count; i++)
            {
                string kmValue = drpkskm.Items[i].Value;
                // Each item value containing '|' is rebuilt into the same key from the first four
                // characters of its first three segments, and the matching item is selected; the
                // placeholder has no '|' and is skipped. Such items need at least three segments
                // of four or more characters each, or the indexing or Substring throws.
                kmArray = (kmValue.Split('|'));
                if (kmArray.Length > 1)
                {
                    kskms = kmArray[0].ToString().Substring(0, 4) + kmArray[1].ToString().Substring(0, 4) + kmArray[2].ToString().Substring(0, 4);
                    if (kskms == kskm)
                        drpkskm.Items[i].Selected = true;
                }
            }
            PageCtrl.SetDrpValue(drpksfs, ent.ksfsm);
            PageCtrl.SetDrpValue(drpbklb, ent.bklbm);
            PageCtrl.SetDrpValue(drpzxjh, ent.zxjh);
            // Shows the name from dm_jg next to the saved code held in txtdxwpdwszdm.
            txtdxwpdwszd.Text = comm.ExecuteScalar("select dmmc from dm_jg where dm='" + SqlStr(ent.dxwpdwszdm) + "'").ToString();
            txtdxwpdwszdm.Text = ent.dxwpdwszdm;
            txtdxwpdw.Text = ent.dxwpdw;
            txtkstxdz.Text = ent.txdz;
            txtgddh.Text = ent.lxdh;
            txtyddh.Text = ent.yddh;
            txtksdzyx.Text = ent.dzxx;
            txtbyxx.Text = ent.byxx;
            txtkstxdzyzbm.Text = ent.yzbm;
            txtbyxx1.Text = ent.byxx1;
            txtbyxx2.Text = ent.byxx2;
            txtbyxx3.Text = ent.byxx3;
            
            // Captions for the four byxx boxes come from the zs_bszsbmsz row with currentxq '1'.
            // Column byxx1 feeds lblbyxx, byxx2 feeds lblbyxx1, and so on. If no row exists, the
            // labels keep their markup text.
            DataTable dtbyxx123 = SQLHelper.ExecuteDataset(SQLHelper.CONN_STRING,CommandType.Text , "select byxx1,byxx2,byxx3,byxx4 from zs_bszsbmsz where currentxq='1' ", new SqlParameter[0]).Tables[0];
            if (dtbyxx123.Rows.Count > 0)
            { 
                lblbyxx.Text = dtbyxx123.Rows[0]["byxx1"].ToString();
                lblbyxx1.Text = dtbyxx123.Rows[0]["byxx2"].ToString();
                lblbyxx2.Text = dtbyxx123.Rows[0]["byxx3"].ToString();
                lblbyxx3.Text = dtbyxx123.Rows[0]["byxx4"].ToString();
            }
            // Both branches hide the rows; the block below sets the final visibility.
            if (drpbklb.SelectedValue == "11")
            {
                HtmlWpdwszd.Visible = false;
                HtmlWpdw.Visible = false;
            }
            else
            {
                HtmlWpdwszd.Visible = false;
                HtmlWpdw.Visible = false;
            }

            // For drpbklb value "11" the rows are hidden and their three boxes cleared, so a later
            // Save stores empty dxwpdwszdm and dxwpdw. Here only "11" hides;
            // drpbklb_SelectedIndexChanged hides for "24" as well.
            if (drpbklb.SelectedValue == "11")
            {
                HtmlWpdwszd.Visible = false;
                HtmlWpdw.Visible = false;
                txtdxwpdwszd.Text ="";
                txtdxwpdwszdm.Text = "";
                txtdxwpdw.Text = "";
            }
            else
            {
                HtmlWpdwszd.Visible = true;
                HtmlWpdw.Visible = true;
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches the Load and control handlers before base.OnInit, so
            // Page_Load is wired before the Load event fires.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.drpbkyx.SelectedIndexChanged += new System.EventHandler(this.drpbkyx_SelectedIndexChanged);
            this.drpbkzy.SelectedIndexChanged += new System.EventHandler(this.drpbkzy_SelectedIndexChanged);
            this.drpds.SelectedIndexChanged += new System.EventHandler(this.drpds_SelectedIndexChanged);
            this.drpyjfx.SelectedIndexChanged += new System.EventHandler(this.drpyjfx_SelectedIndexChanged);
            this.drpkskm.SelectedIndexChanged += new System.EventHandler(this.drpkskm_SelectedIndexChanged);
            this.drpbklb.SelectedIndexChanged += new System.EventHandler(this.drpbklb_SelectedIndexChanged);
            this.drpzxjh.SelectedIndexChanged += new System.EventHandler(this.drpzxjh_SelectedIndexChanged);
            this.btn1.Click += new System.EventHandler(this.btn1_Click);
            this.btnback.Click += new System.EventHandler(this.btnback_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        /// <summary>
        /// 保存数据
        /// </summary>
        private void Save()
        {
            // Starts from the stored record so fields this page does not show are written back
            // unchanged; only the fields below are overwritten before Update.
            zs_bswbxxbData Info = new zs_bswbxxbData();
            zs_bswbxxb BLL = new zs_bswbxxb();
            Info = BLL.GetDetails(Tools.IsNull(Request.QueryString["userid"], "").ToString());
            Info.dwdm = txtdwdm.Text;
            Info.dwmc = txtdwmc.Text;
            Info.bkyxsm = drpbkyx.SelectedValue;
            // Stores each display text alongside its code, so a placeholder selection would store
            // its caption text.
            Info.bkyxsmc = drpbkyx.SelectedItem.Text;
            Info.bkzydm = drpbkzy.SelectedValue;
            Info.bkzymc = drpbkzy.SelectedItem.Text;
            Info.bkyjfxm = drpyjfx.SelectedValue;
            Info.bkyjfxmc = drpyjfx.SelectedItem.Text;
            Info.bkbdxm = drpds.SelectedItem.Text;
            Info.bkbdbh = drpds.SelectedValue;
            // Looks up dssx for the chosen dsbh, restricted to the chosen yxsh and zydm.
            Info.bkbdsx = comm.ExecuteScalar("select dssx from zs_bs_dsxx where dsbh='" + SqlStr(drpds.SelectedValue) + "' and yxsh='" + SqlStr(drpbkyx.SelectedValue) + "' and zydm='" + SqlStr(drpbkzy.SelectedValue) + "'").ToString();
            Info.ksfsm = drpksfs.SelectedValue;
            Info.bklbm = drpbklb.SelectedValue;
            Info.zxjh = drpzxjh.SelectedValue;
            Info.dxwpdwszdm = txtdxwpdwszdm.Text;
            Info.dxwpdw = txtdxwpdw.Text;
            string kskm=drpkskm.SelectedValue;
            string[] kmArray;
            // A value like "A001xx|B002yy|C003zz" gives wgym "A001" and wgymc "xx", and likewise
            // for the other two segments: the first four characters are the code and the rest is
            // the name. The placeholder "" splits into one element, so the else branch clears all
            // six fields.
            kmArray = (kskm.Split('|'));
            if (kmArray.Length > 1)
            {
                Info.wgym = kmArray[0].ToString().Substring(0, 4);
                Info.wgymc = kmArray[0].ToString().Substring(4, kmArray[0].ToString().Length - 4);
                Info.ywk1m = kmArray[1].ToString().Substring(0, 4);
                Info.ywk1mc = kmArray[1].ToString().Substring(4, kmArray[1].ToString().Length - 4);
                Info.ywk2m = kmArray[2].ToString().Substring(0, 4);
                Info.ywk2mc = kmArray[2].ToString().Substring(4, kmArray[2].ToString().Length - 4);
            }
            else
            {
                Info.wgym = "";
                Info.wgymc = "";
                Info.ywk1m = "";
                Info.ywk1mc = "";
                Info.ywk2m = "";
                Info.ywk2mc = "";
            }
            // Every contact and byxx box goes through Tools.StringToAlert before storage; only
            // txtkstxdz is trimmed first.
            Info.txdz = Tools.StringToAlert(txtkstxdz.Text.Trim());
            Info.yzbm = Tools.StringToAlert(txtkstxdzyzbm.Text);
            Info.lxdh = Tools.StringToAlert(txtgddh.Text);
            Info.yddh = Tools.StringToAlert(txtyddh.Text);
            Info.dzxx = Tools.StringToAlert(txtksdzyx.Text);
            Info.byxx = Tools.StringToAlert(txtbyxx.Text);
            Info.byxx1 = Tools.StringToAlert(txtbyxx1.Text);
            Info.byxx2 = Tools.StringToAlert(txtbyxx2.Text);
            Info.byxx3 = Tools.StringToAlert(txtbyxx3.Text);
            BLL.Update(Info);
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // The checks run in order; the first failing check shows its message via
            // PageCtrl.ShowMessage, and nothing is saved.
            if (drpbkyx.SelectedValue == "")
                PageCtrl.ShowMessage(this, "请选择报考院系!");
            else if (drpbkzy.SelectedValue == "")
                PageCtrl.ShowMessage(this, "请选择报考专业!");
            else if (drpds.SelectedValue == "")
                PageCtrl.ShowMessage(this, "请选择报考博导姓名!");
            else if (drpyjfx.SelectedValue == "")
                PageCtrl.ShowMessage(this, "请选择研究方向!");
            else
            {
               //判断是否专项计划，专项计划不能报考应届外计划。
                if (drpzxjh.SelectedValue == "4")
                {
                    // With drpzxjh "4", drpbklb "11" or "24" is rejected. With drpzxjh empty,
                    // drpbklb "12" is rejected below. An empty drpbklb passes both rules and is
                    // caught by the later required-field check.
                    if (drpbklb.SelectedValue == "11" || drpbklb.SelectedValue == "24")
                    {
                        PageCtrl.ShowMessage(this, "专项计划为少数民族骨干计划的报考类别只能为“定向”或“委培”");
                        return;
                    }
                }
                else if (drpzxjh.SelectedValue == "" && drpbklb.SelectedValue=="12")
                {
                    PageCtrl.ShowMessage(this, "非少数民族骨干计划的考生不能选择“定向”！");
                    return;
                }

                 // Same count as BindKskm. When it is nonzero, drpkskm is required unless drpksfs
                 // is "22" or "23"; the empty block lets those two values skip the check.
                 string strsql = "select count(ksbh) from zs_bswbxxb where userid='" + SqlStr(Session["loginuserid"]) + "' and kslym='12'";
                 int cnt = int.Parse(comm.ExecuteScalar(strsql).ToString());
                 if (cnt != 0)
                 {
                        if (drpksfs.SelectedValue == "22" || drpksfs.SelectedValue == "23")
                        { }
                        else if (drpkskm.SelectedValue == "")
                        {
                            PageCtrl.ShowMessage(this, "请选择考试科目!");
                            return;
                        }
                 }
         
                // Remaining required fields are checked only after the combination and drpkskm
                // rules above pass.
                if (drpbklb.SelectedValue == "")
                    PageCtrl.ShowMessage(this, "请选择报考类别!");
                else if (txtkstxdz.Text.Trim() == "")
                    PageCtrl.ShowMessage(this, "请填写考生通信地址!");
                else if (txtkstxdzyzbm.Text.Trim() == "")
                    PageCtrl.ShowMessage(this, "请填写邮政编码!");
                else if (txtgddh.Text.Trim() == "")
                    PageCtrl.ShowMessage(this, "请填固定电话!");
                else if (txtyddh.Text.Trim() == "")
                    PageCtrl.ShowMessage(this, "请填写移动电话!");
                else if (drpksfs.SelectedValue == "")
                    PageCtrl.ShowMessage(this, "请选择考试方式!");
                else
                {
                    // Saves before redirecting; Redirect ends this response and carries the same
                    // userid to the next page.
                    Save();
                    string userid = Tools.IsNull(Request.QueryString["userid"], "").ToString();
                    Response.Redirect("bmxxedit3_xg.aspx?userid=" + userid);
                }
            }
        }

        /// <summary>
        /// Rebinds drpbkyx's dependents. drpds and drpyjfx keep their current items until drpbkzy
        /// changes.
        /// </summary>
        private void drpbkyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindZy();
            BindKskm();
        }

        private void drpbkzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Order matters: BindDs resets drpds to its placeholder before BindYjfx filters by it,
            // and BindKskm then uses the refreshed selections.
            BindDs();
            BindYjfx();
            BindKskm();
        }

        private void drpds_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only drpyjfx is rebound here; drpkskm refreshes when drpyjfx itself changes.
            BindYjfx();
        }

        private void btnback_Click(object sender, System.EventArgs e)
        {
            // Returns to the previous page without saving anything from this form.
            string userid = Tools.IsNull(Request.QueryString["userid"], "").ToString();
            Response.Redirect("bmxxedit1_xg.aspx?userid="+userid);
        }

        private void drpbklb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // For "11" or "24", hides both rows and clears their three boxes so Save stores empty
            // values for them; any other value shows the rows again.
            if (drpbklb.SelectedValue == "11" ||drpbklb.SelectedValue == "24")
            {
                HtmlWpdwszd.Visible = false;
                HtmlWpdw.Visible = false;
                txtdxwpdwszd.Text="";
                txtdxwpdwszdm.Text="";
                txtdxwpdw.Text="";
            }
            else
            {
                HtmlWpdwszd.Visible = true;
                HtmlWpdw.Visible = true;
            }

        }

        private void drpyjfx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebinds drpkskm because drpyjfx is one of the stored procedure's inputs.
            BindKskm();
        }

        private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindKskm();
        }

        private void btn1_Click(object sender, System.EventArgs e)
        {
            // Clears only the code and its looked-up name; txtdxwpdw keeps its text.
            txtdxwpdwszd.Text = "";
            txtdxwpdwszdm.Text = "";
        }

        private void drpkskm_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void drpzxjh_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
