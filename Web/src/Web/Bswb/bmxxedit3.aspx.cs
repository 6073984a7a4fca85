/*
 * Runs one step of a multi-page registration form in which a logged-in applicant enters up to five
 * hosted projects, five cooperation projects and five awards. Each row is a fixed set of text
 * boxes named by a column prefix and a digit from 0 to 4. On first load the page reads the current
 * registration window and shows either a closed message or the form, filling the form's boxes from
 * the applicant's saved rows. Saving or going back rechecks the window and the review status, then
 * replaces the applicant's rows in all three tables with one delete-then-insert batch before
 * moving to the next or previous step. A review status of 1, 2 or 4 disables every box and skips
 * the write.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Bswb
{
    public class bmxxedit3 : System.Web.UI.Page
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
        protected DropDownList drpzxjh;
        protected TextBox txtgddh;
        protected TextBox txtyddh;
        protected TextBox txtksdzyx;
        protected TextBox txtdxwpdwszd;
        protected TextBox txtdxwpdwszdm;
        protected TextBox txtkstxdz;
        protected TextBox txtkstxdzyzbm;
        protected TextBox txtdxwpdw;
        protected DropDownList drpkskm;
        protected TextBox txtbyxx;
        protected TextBox txtbyxx1;
        protected TextBox txtbyxx2;
        protected TextBox txtbyxx3;
        protected Button btnback;
        protected HtmlTableRow HtmlWpdwszd;
        protected HtmlTableRow HtmlWpdw;
        protected Button btn1;
        protected Label lblbyxx;
        protected Label lblbyxx1;
        protected Label lblbyxx2;
        protected Label lblbyxx3;
        /// <summary>
        /// Boxes for the first table's rows. The trailing digit is the row position, which matches
        /// the data row index in BindData and the parameter suffix in Getzcxm.
        /// </summary>
        protected TextBox txtmcsj0;
        protected TextBox txtxmjb0;
        protected TextBox txtxmjf0;
        protected TextBox txtwcqk0;
        protected TextBox txtmcsj1;
        protected TextBox txtxmjb1;
        protected TextBox txtxmjf1;
        protected TextBox txtwcqk1;
        protected TextBox txtmcsj2;
        protected TextBox txtxmjb2;
        protected TextBox txtxmjf2;
        protected TextBox txtwcqk2;
        protected TextBox txtmcsj3;
        protected TextBox txtxmjb3;
        protected TextBox txtxmjf3;
        protected TextBox txtwcqk3;
        protected TextBox txtmcsj4;
        protected TextBox txtxmjb4;
        protected TextBox txtxmjf4;
        protected TextBox txtwcqk4;
        /// <summary>
        /// Boxes for the second table's rows, four per row, using the same digit scheme as the
        /// first table.
        /// </summary>
        protected TextBox txtmchsj0;
        protected TextBox txtjbjf0;
        protected TextBox txtbrpx0;
        protected TextBox txtwcdqk0;
        protected TextBox txtmchsj1;
        protected TextBox txtjbjf1;
        protected TextBox txtbrpx1;
        protected TextBox txtwcdqk1;
        protected TextBox txtmchsj2;
        protected TextBox txtjbjf2;
        protected TextBox txtbrpx2;
        protected TextBox txtwcdqk2;
        protected TextBox txtmchsj3;
        protected TextBox txtjbjf3;
        protected TextBox txtbrpx3;
        protected TextBox txtwcdqk3;
        protected TextBox txtmchsj4;
        protected TextBox txtjbjf4;
        protected TextBox txtbrpx4;
        protected TextBox txtwcdqk4;
        /// <summary>
        /// Boxes for the third table's rows. This table has only three columns per row, matching
        /// the three values Getshjl inserts.
        /// </summary>
        protected TextBox txthjmcsj0;
        protected TextBox txthjjb0;
        protected TextBox txtbrdpx0;
        protected TextBox txthjmcsj1;
        protected TextBox txthjjb1;
        protected TextBox txtbrdpx1;
        protected TextBox txthjmcsj2;
        protected TextBox txthjjb2;
        protected TextBox txtbrdpx2;
        protected TextBox txthjmcsj3;
        protected TextBox txthjjb3;
        protected TextBox txtbrdpx3;
        protected TextBox txthjmcsj4;
        protected TextBox txthjjb4;
        protected TextBox txtbrdpx4;
        protected HtmlTable Htmlzcxm;
        protected HtmlTable Htmlcjxm;
        protected HtmlTable Htmlshjl;

        /// <summary>
        /// Shared helper for the scalar date and status queries; its results are used as strings.
        /// </summary>
        Comm comm = new Comm();
        #region 页面
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Without a session user id no query can be scoped to an applicant, so the request
            // ends here; passing true stops the rest of the page from running.
            if (Session["loginuserid"] == null)
                Response.Redirect("login.aspx", true);
            else
                if (!Page.IsPostBack)
                {
                    // The expiry in the past and the no-cache header stop the browser from reusing
                    // a stored copy of the form.
                    Response.Buffer = true;
                    Response.ExpiresAbsolute = System.DateTime.Now.AddDays((-1));
                    Response.Expires = 0;
                    Response.CacheControl = "no-cache";

                    // Both bounds default to the current moment, so a missing date leaves the
                    // window effectively open on that side.
                    DateTime jzrq = DateTime.Now;
                    DateTime ksrq = DateTime.Now;
                    // Each date query runs twice, once to test for an empty result and once to
                    // parse it. Style 120 with varchar(10) yields a yyyy-mm-dd day string, so the
                    // parsed value is midnight of that day.
                    if (comm.ExecuteScalar("select convert(varchar(10),isnull(wbjzrq,''),120) from zs_bszsbmsz where currentxq='1' ").ToString() != "")
                        jzrq = DateTime.Parse(comm.ExecuteScalar("select convert(varchar(10),isnull(wbjzrq,''),120) from zs_bszsbmsz where currentxq='1' ").ToString());
                    if (comm.ExecuteScalar("select convert(varchar(10),isnull(wbksrq,''),120) from zs_bszsbmsz where currentxq='1' ").ToString() != "")
                        ksrq = DateTime.Parse(comm.ExecuteScalar("select convert(varchar(10),isnull(wbksrq,''),120) from zs_bszsbmsz where currentxq='1' ").ToString());

                    // Adding one day keeps the form open through the whole end date. An end date
                    // of day D closes at the midnight that starts day D+1.
                    if (DateTime.Now >= jzrq.AddDays(1))
                    {
                        lblmsg.Text = "报名截止时间:" + jzrq.ToString("yyyy年MM月dd日") + ", 已经过了报名时段,请与研究生院联系!";
                        tab1.Visible = false;
                        tab2.Visible = true;
                        // With the form hidden, the status lock is still applied, but the boxes
                        // are not filled because BindData runs only in the open branch.
                        PageEnable();
                    }
                    else if (DateTime.Now <= ksrq)
                    {
                        // Before or exactly at midnight of the start day the window counts as not
                        // yet open, so the message shows the full open period instead.
                        lblmsg.Text = "报名开放时间:" + ksrq.ToString("yyyy年MM月dd日") + "--" + jzrq.ToString("yyyy年MM月dd日");
                        tab1.Visible = false;
                        tab2.Visible = true;
                        PageEnable();
                    }
                    else
                    {
                        tab1.Visible = true;
                        tab2.Visible = false;
                        // Only inside the window are the saved rows loaded into the visible form.
                        BindData();
                    }


                }
        }
        #endregion
        #region 过程和事件
        /// <summary>
        /// Disables all fifteen rows of boxes when the applicant's review status locks the record.
        /// The Enabled flags persist across postbacks in view state.
        /// </summary>
        private void PageEnable()
        {
            //判断审核状态  ，如果已审核 不能进行修改
            string shzt = comm.ExecuteScalar("select sqshzt from zs_bswbxxb where userid='" + Tools.IsNull(Session["loginuserid"], "").ToString().Replace("'", "''") + "'");
            int zt;
            // A null or non-numeric status fails TryParse and leaves the boxes editable, as do
            // statuses such as 0 or 3. Only 1, 2 and 4 lock them.
            if (int.TryParse(shzt, out zt) && (zt == 1 || zt == 2 || zt == 4))
            {
                //主持的国家级项目
                txtmcsj0.Enabled = false;
                txtmcsj1.Enabled = false;
                txtmcsj2.Enabled = false;
                txtmcsj3.Enabled = false;
                txtmcsj4.Enabled = false;

                txtxmjb0.Enabled = false;
                txtxmjb1.Enabled = false;
                txtxmjb2.Enabled = false;
                txtxmjb3.Enabled = false;
                txtxmjb4.Enabled = false;

                txtxmjf0.Enabled = false;
                txtxmjf1.Enabled = false;
                txtxmjf2.Enabled = false;
                txtxmjf3.Enabled = false;
                txtxmjf4.Enabled = false;

                txtwcqk0.Enabled = false;
                txtwcqk1.Enabled = false;
                txtwcqk2.Enabled = false;
                txtwcqk3.Enabled = false;
                txtwcqk4.Enabled = false;


                //主持的国际合作项目
                txtmchsj0.Enabled = false;
                txtmchsj1.Enabled = false;
                txtmchsj2.Enabled = false;
                txtmchsj3.Enabled = false;
                txtmchsj4.Enabled = false;

                txtjbjf0.Enabled = false;
                txtjbjf1.Enabled = false;
                txtjbjf2.Enabled = false;
                txtjbjf3.Enabled = false;
                txtjbjf4.Enabled = false;

                txtbrpx0.Enabled = false;
                txtbrpx1.Enabled = false;
                txtbrpx2.Enabled = false;
                txtbrpx3.Enabled = false;
                txtbrpx4.Enabled = false;

                txtwcdqk0.Enabled = false;
                txtwcdqk1.Enabled = false;
                txtwcdqk2.Enabled = false;
                txtwcdqk3.Enabled = false;
                txtwcdqk4.Enabled = false;

                //获奖名称和时间
                txthjmcsj0.Enabled = false;
                txthjmcsj1.Enabled = false;
                txthjmcsj2.Enabled = false;
                txthjmcsj3.Enabled = false;
                txthjmcsj4.Enabled = false;

                txthjjb0.Enabled = false;
                txthjjb1.Enabled = false;
                txthjjb2.Enabled = false;
                txthjjb3.Enabled = false;
                txthjjb4.Enabled = false;

                txtbrdpx0.Enabled = false;
                txtbrdpx1.Enabled = false;
                txtbrdpx2.Enabled = false;
                txtbrdpx3.Enabled = false;
                txtbrdpx4.Enabled = false;
            }
        }
        /// <summary>
        /// Repeats the load-time checks when the user saves, because the window can close or a
        /// reviewer can change the status while the page is open. Unlike Page_Load, an empty date
        /// result here just skips that check.
        /// </summary>
        private bool CanEdit()
        {
            DateTime now = DateTime.Now;
            string jzrq = comm.ExecuteScalar("select convert(varchar(10),isnull(wbjzrq,''),120) from zs_bszsbmsz where currentxq='1' ").ToString();
            // For example, with an end date of day D, a save at any time on D+1 returns false and
            // no rows are written.
            if (jzrq != "" && now >= DateTime.Parse(jzrq).AddDays(1))
                return false;
            string ksrq = comm.ExecuteScalar("select convert(varchar(10),isnull(wbksrq,''),120) from zs_bszsbmsz where currentxq='1' ").ToString();
            if (ksrq != "" && now <= DateTime.Parse(ksrq))
                return false;
            // Same status rule as PageEnable, so a locked record cannot be overwritten by posting
            // the form.
            string shzt = comm.ExecuteScalar("select sqshzt from zs_bswbxxb where userid='" + Tools.IsNull(Session["loginuserid"], "").ToString().Replace("'", "''") + "'");
            int zt;
            if (int.TryParse(shzt, out zt) && (zt == 1 || zt == 2 || zt == 4))
                return false;
            return true;
        }
        /// <summary>
        /// Copies the applicant's stored rows into the boxes, table by table. Data row i goes into
        /// the boxes with suffix i.
        /// </summary>
        private void BindData()
        {
            // Doubling single quotes keeps the id inside the string literal of the three queries
            // below.
            string userid = Convert.ToString(Session["loginuserid"]).Replace("'", "''");
            //主持的国家级项目
            DataTable dt = SQLHelper.ExecuteDataset(SQLHelper.CONN_STRING, "select * from zs_bswb_zcxm where userid='" + userid + "'").Tables[0];
            // With no saved rows the boxes keep their markup defaults.
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Table row i+1 is used because row 0 is skipped. Each data row needs a
                    // matching table row and boxes with suffix i, so the table can show no more
                    // rows than it has boxes for.
                    TextBox txtmcsj = (TextBox)Htmlzcxm.Rows[i + 1].Cells[0].FindControl("txtmcsj" + i);
                    txtmcsj.Text = dt.Rows[i]["zcxmmcsj"].ToString();
                    TextBox txtxmjb = (TextBox)Htmlzcxm.Rows[i + 1].Cells[0].FindControl("txtxmjb" + i);
                    txtxmjb.Text = dt.Rows[i]["zcxmxmjb"].ToString();
                    TextBox txtxmjf = (TextBox)Htmlzcxm.Rows[i + 1].Cells[0].FindControl("txtxmjf" + i);
                    txtxmjf.Text = dt.Rows[i]["zcxmxmjf"].ToString();
                    TextBox txtwcqk = (TextBox)Htmlzcxm.Rows[i + 1].Cells[0].FindControl("txtwcqk" + i);
                    txtwcqk.Text = dt.Rows[i]["zcxmwcqk"].ToString();
                }
            }

            //主持的国际合作项目
            DataTable dt1 = SQLHelper.ExecuteDataset(SQLHelper.CONN_STRING, "select * from zs_bswb_cjxm where userid='" + userid + "'").Tables[0];
            // Second table: same row-to-box mapping, reading the cjxm columns.
            if (dt1.Rows.Count > 0)
            {
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    TextBox txtmchsj = (TextBox)Htmlcjxm.Rows[i + 1].Cells[0].FindControl("txtmchsj" + i);
                    txtmchsj.Text = dt1.Rows[i]["cjxmmcsj"].ToString();
                    TextBox txtjbjf = (TextBox)Htmlcjxm.Rows[i + 1].Cells[0].FindControl("txtjbjf" + i);
                    txtjbjf.Text = dt1.Rows[i]["cjxmjbjf"].ToString();
                    TextBox txtbrpx = (TextBox)Htmlcjxm.Rows[i + 1].Cells[0].FindControl("txtbrpx" + i);
                    txtbrpx.Text = dt1.Rows[i]["cjxmbrpx"].ToString();
                    TextBox txtwcdqk = (TextBox)Htmlcjxm.Rows[i + 1].Cells[0].FindControl("txtwcdqk" + i);
                    txtwcdqk.Text = dt1.Rows[i]["cjxmwcqk"].ToString();
                }
            }


            //报考考生的获奖情况
            DataTable dt2 = SQLHelper.ExecuteDataset(SQLHelper.CONN_STRING, "select * from zs_bswb_shjl where userid='" + userid + "'").Tables[0];
            // Third table: three columns per row instead of four.
            if (dt2.Rows.Count > 0)
            {
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    TextBox txthjmcsj = (TextBox)Htmlshjl.Rows[i + 1].Cells[0].FindControl("txthjmcsj" + i);
                    txthjmcsj.Text = dt2.Rows[i]["shjlmcsj"].ToString();
                    TextBox txthjjb = (TextBox)Htmlshjl.Rows[i + 1].Cells[0].FindControl("txthjjb" + i);
                    txthjjb.Text = dt2.Rows[i]["shjlhjjb"].ToString();
                    TextBox txtbrdpx = (TextBox)Htmlshjl.Rows[i + 1].Cells[0].FindControl("txtbrdpx" + i);
                    txtbrdpx.Text = dt2.Rows[i]["shjlbrpx"].ToString();
                }
            }
            // The lock is applied after filling, so a locked applicant still sees the saved
            // values, read-only.
            PageEnable();
        }

        #region 保存
        private string Getzcxm(HtmlTable tb, ArrayList parms)
        {
            HtmlTable myTable = tb;  //先将表格取出
            TextBox txtmcsj, txtxmjb, txtxmjf, txtwcqk;
            string sql = "";
            // The loop runs over every table row, including rows that have no boxes with that
            // suffix.
            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                // When a lookup finds nothing, reading Text throws. The empty catch then skips
                // that row, so only rows whose boxes exist add an insert.
                try
                {
                    // FindControl on a row searches within the row's naming container, so the
                    // suffix i selects the box, not the row being searched.
                    txtmcsj = (TextBox)(myTable.Rows[i]).FindControl("txtmcsj" + i);
                    txtxmjb = (TextBox)(myTable.Rows[i]).FindControl("txtxmjb" + i);
                    txtxmjf = (TextBox)(myTable.Rows[i]).FindControl("txtxmjf" + i);
                    txtwcqk = (TextBox)(myTable.Rows[i]).FindControl("txtwcqk" + i);
                    // For i = 2 this adds @zcxmmcsj2, @zcxmxmjb2, @zcxmxmjf2 and @zcxmwcqk2. The
                    // digit keeps names unique across rows in the single batch.
                    SqlParameter[] rowParms = { new SqlParameter("@zcxmmcsj" + i, txtmcsj.Text), new SqlParameter("@zcxmxmjb" + i, txtxmjb.Text), new SqlParameter("@zcxmxmjf" + i, txtxmjf.Text), new SqlParameter("@zcxmwcqk" + i, txtwcqk.Text) };
                    parms.AddRange(rowParms);
                    // Blank boxes still produce an insert with empty values. Statements are joined
                    // with spaces into one batch string.
                    sql = sql + "insert into zs_bswb_zcxm select @userid, @zcxmmcsj" + i + ",@zcxmxmjb" + i + ",@zcxmxmjf" + i + ",@zcxmwcqk" + i + " ";
                }
                catch
                {
                }
            }
            return sql;
        }
        /// <summary>
        /// Same pattern as Getzcxm for the second table. The cjxm prefix keeps its parameter names
        /// distinct from the other tables within the shared batch.
        /// </summary>
        private string Getcjxm(HtmlTable tb, ArrayList parms)
        {
            HtmlTable myTable = tb;  //先将表格取出
            TextBox txtmchsj, txtjbjf, txtbrpx, txtwcdqk;
            string sql = "";
            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                try
                {
                    txtmchsj = (TextBox)(myTable.Rows[i]).FindControl("txtmchsj" + i);
                    txtjbjf = (TextBox)(myTable.Rows[i]).FindControl("txtjbjf" + i);
                    txtbrpx = (TextBox)(myTable.Rows[i]).FindControl("txtbrpx" + i);
                    txtwcdqk = (TextBox)(myTable.Rows[i]).FindControl("txtwcdqk" + i);
                    SqlParameter[] rowParms = { new SqlParameter("@cjxmmcsj" + i, txtmchsj.Text), new SqlParameter("@cjxmjbjf" + i, txtjbjf.Text), new SqlParameter("@cjxmbrpx" + i, txtbrpx.Text), new SqlParameter("@cjxmwcqk" + i, txtwcdqk.Text) };
                    parms.AddRange(rowParms);
                    sql = sql + "insert into zs_bswb_cjxm select @userid, @cjxmmcsj" + i + ",@cjxmjbjf" + i + ",@cjxmbrpx" + i + ",@cjxmwcqk" + i + " ";
                }
                catch
                {
                }
            }
            return sql;
        }
        /// <summary>
        /// Same pattern for the awards table, with three values per row.
        /// </summary>
        private string Getshjl(HtmlTable tb, ArrayList parms)
        {
            HtmlTable myTable = tb;  //先将表格取出
            TextBox txthjmcsj, txthjjb, txtbrdpx;
            string sql = "";
            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                try
                {
                    txthjmcsj = (TextBox)(myTable.Rows[i]).FindControl("txthjmcsj" + i);
                    txthjjb = (TextBox)(myTable.Rows[i]).FindControl("txthjjb" + i);
                    txtbrdpx = (TextBox)(myTable.Rows[i]).FindControl("txtbrdpx" + i);
                    SqlParameter[] rowParms = { new SqlParameter("@shjlmcsj" + i, txthjmcsj.Text), new SqlParameter("@shjlhjjb" + i, txthjjb.Text), new SqlParameter("@shjlbrpx" + i, txtbrdpx.Text) };
                    parms.AddRange(rowParms);
                    sql = sql + "insert into zs_bswb_shjl select @userid, @shjlmcsj" + i + ",@shjlhjjb" + i + ",@shjlbrpx" + i + " ";
                }
                catch
                {
                }
            }
            return sql;
        }
        /// <summary>
        /// Replaces all three tables' rows for the applicant with the current box contents, then
        /// moves to the next step.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            if (CanEdit())
            {
                ArrayList parms = new ArrayList();
                // @userid is added once and shared by every delete and insert, so it must be the
                // first entry before the builders append theirs.
                parms.Add(new SqlParameter("@userid", Convert.ToString(Session["loginuserid"])));
                String sqlinsert = "";
                // Each delete is placed ahead of its table's inserts, so a save replaces rather
                // than adds to earlier rows. Saving the same form twice leaves one copy.
                sqlinsert = sqlinsert + "delete from zs_bswb_zcxm where userid=@userid " + Getzcxm(Htmlzcxm, parms) + " ";
                sqlinsert = sqlinsert + "delete from zs_bswb_cjxm where userid=@userid " + Getcjxm(Htmlcjxm, parms) + " ";
                sqlinsert = sqlinsert + "delete from zs_bswb_shjl where userid=@userid " + Getshjl(Htmlshjl, parms) + " ";
                // The ArrayList is converted to a typed array so every parameter goes with the one
                // batch command.
                SQLHelper.ExecuteNonQuery(SQLHelper.CONN_STRING, CommandType.Text, sqlinsert, (SqlParameter[])parms.ToArray(typeof(SqlParameter)));
            }
            // The redirect happens whether or not CanEdit allowed the write, so a closed or locked
            // applicant simply moves on without changes.
            Response.Redirect("bmxxedit4.aspx");
        }
        #endregion

        #region 上一步
        /// <summary>
        /// Saves the boxes in the same way as btnSave_Click, so edits are kept when going back a
        /// step.
        /// </summary>
        private void btnback_Click(object sender, System.EventArgs e)
        {
            if (CanEdit())
            {
                ArrayList parms = new ArrayList();
                parms.Add(new SqlParameter("@userid", Convert.ToString(Session["loginuserid"])));
                String sqlinsert = "";
                sqlinsert = sqlinsert + "delete from zs_bswb_zcxm where userid=@userid " + Getzcxm(Htmlzcxm, parms) + " ";
                sqlinsert = sqlinsert + "delete from zs_bswb_cjxm where userid=@userid " + Getcjxm(Htmlcjxm, parms) + " ";
                sqlinsert = sqlinsert + "delete from zs_bswb_shjl where userid=@userid " + Getshjl(Htmlshjl, parms) + " ";
                SQLHelper.ExecuteNonQuery(SQLHelper.CONN_STRING, CommandType.Text, sqlinsert, (SqlParameter[])parms.ToArray(typeof(SqlParameter)));
            }
            // Returns to the previous step whether or not the write ran.
            Response.Redirect("bmxxedit2.aspx");
        }
        #endregion
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are wired before base.OnInit, so Page_Load and the button clicks are attached
        /// before the load and postback events fire.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnback.Click += new System.EventHandler(this.btnback_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
