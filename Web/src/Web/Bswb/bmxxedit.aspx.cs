/*
 * Serves an ASP.NET page that lets a logged-in user edit their own zs_bswbxxb record, but only
 * inside a date window read from zs_bszsbmsz. On the first GET, Page_Load checks the session and
 * the window, then either shows a message table or binds lookup lists (BindDrop), fills the form
 * from the record (BindData) and locks it (PageEnable) when sqshzt is 1, 2 or 4. Four tables of
 * numbered text boxes hold repeating rows; BindData unpacks them from '|'/'#' strings and the Get*
 * methods pack them back the same way. btnSave_Click rechecks sqshzt, validates, writes the record
 * through zs_bswbxxb.Update and redirects. The shared comm field runs every raw SQL query, and
 * SqlText escapes the values embedded in them.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
using Admissions5.Common;

//------------------------
//研究生报名信息修改
//-------------------------
 
namespace Web.Bswb
{
	public class bmxxedit : System.Web.UI.Page
    {
        protected Label lblmsg;
        protected TextBox txtksxm;
        protected TextBox txtksxmpy;
        protected DropDownList drpzjlx;
        protected TextBox txtzjhm;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
        protected DropDownList drpmz;
        protected DropDownList drpxb;
        protected DropDownList drphf;
        protected DropDownList drpzzmm;
        protected DropDownList drpxyjr;
        protected TextBox txtdaszdw;
        protected TextBox txtdaszdwdz;
        protected TextBox txtdaszdwyzbm;
        protected DropDownList drpksly;
        protected DropDownList drpxxhgzdwxz;
        protected TextBox txtxxxgzdw;
        protected TextBox txtny1;
        protected TextBox txtrhzw1;
        protected TextBox txtny2;
        protected TextBox txtrhzw2;
        protected TextBox txtny3;
        protected TextBox txtzhdw3;
        protected TextBox txtrhzw3;
        protected TextBox txtny4;
        protected TextBox txtzhdw4;
        protected TextBox txtrhzw4;
        protected TextBox txtjlcfsj3;
        protected TextBox txtjlcfdw3;
        protected TextBox txtjlcf3;
        protected TextBox txtjlcfsj4;
        protected TextBox txtjlcfdw4;
        protected TextBox txtjlcf4;
        protected TextBox txtgzdw2;
        protected TextBox txtlxdh2;
        protected TextBox txtgzdw3;
        protected TextBox txtlxdh3;
        protected TextBox txtgzdw4;
        protected TextBox txtlxdh4;
        protected Button btnSave;
        protected ValidationSummary valSum;
        /// <summary>
        /// tab2 is the message-only panel and tab1 the editable form; Page_Load shows exactly one
        /// of them on the first request.
        /// </summary>
        protected HtmlTable tab2;
        protected HtmlTable tab1;
        /// <summary>
        /// Each of these four tables holds numbered text boxes (suffix 0, 1, 2...) that BindData,
        /// PageEnable and the Get* packers locate by building the ID from a prefix plus the row
        /// number.
        /// </summary>
        protected HtmlTable Htmlxxgzjl;
        protected HtmlTable Htmljlcf;
        protected HtmlTable Htmljtzycy;
        protected TextBox txtcsd;
        protected TextBox txtcsdm;
        protected TextBox txtjgd;
        protected TextBox txtjgdm;
        protected TextBox txthkszd;
        protected TextBox txthkszdm;
        protected TextBox txtdaszdm;
        protected TextBox txtdaszd;
        protected RequiredFieldValidator RequiredFieldValidator16;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected RequiredFieldValidator RequiredFieldValidator7;
        protected RequiredFieldValidator RequiredFieldValidator8;
        protected RequiredFieldValidator RequiredFieldValidator9;
        protected RequiredFieldValidator RequiredFieldValidator10;
        protected RequiredFieldValidator RequiredFieldValidator11;
        protected RequiredFieldValidator RequiredFieldValidator12;
        protected RequiredFieldValidator RequiredFieldValidator13;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected TextBox txtny0;
        protected TextBox txtzhdw0;
        protected TextBox txtzhdw1;
        protected TextBox txtjlcfsj0;
        protected TextBox txtjlcfdw0;
        protected TextBox txtjlcf0;
        protected TextBox txtjlcfsj1;
        protected TextBox txtjlcfdw1;
        protected TextBox txtjlcf1;
        protected TextBox txtrhzw0;
        protected TextBox txtzhdw2;
        protected TextBox txtjlcfsj2;
        protected TextBox txtjlcfdw2;
        protected TextBox txtjlcf2;
        protected TextBox txtxm0;
        protected TextBox txtybrgx0;
        protected TextBox txtgzdw0;
        protected TextBox txtlxdh0;
        protected TextBox txtxm1;
        protected TextBox txtybrgx1;
        protected TextBox txtxm2;
        protected TextBox txtybrgx2;
        protected TextBox txtxm3;
        protected TextBox txtybrgx3;
        protected TextBox txtxm4;
        protected TextBox txtybrgx4;
        protected TextBox txtkw0;
        protected TextBox txtlwzzmc0;
        protected TextBox txtkw1;
        protected TextBox txtlwzzmc1;
        protected TextBox txtkw2;
        protected TextBox txtlwzzmc2;
        protected TextBox txtkw3;
        protected TextBox txtlwzzmc3;
        protected HtmlTable Htmllwzz;
        protected TextBox txtgzdw1;
        protected TextBox txtlxdh1;
        protected Button btn1;
        protected Button btn2;
        protected Button btn3;
        protected Button btn4;
        protected RequiredFieldValidator Requiredfieldvalidator4;
        protected TextBox txtkw5;
        protected TextBox txtlwzzmc5;
        protected TextBox txtkw4;
        protected TextBox txtlwzzmc4;
        protected TextBox txtkw6;
        protected TextBox txtlwzzmc6;
        protected TextBox txtkw7;
        protected TextBox txtlwzzmc7;
        protected TextBox txtkw8;
        protected TextBox txtlwzzmc8;
  
        #region 页面载入
        /// <summary>
        /// Runs on every request, but all setup is inside the !IsPostBack branch; on postbacks the
        /// controls keep the values they got on the first request through view state, and no
        /// rebinding happens.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["loginuserid"] == null)
            {
                // Passing true ends the response at once, so nothing below runs for a request
                // without a loginuserid in session.
                Response.Redirect("login.aspx", true);
            }
            else
            {
                if (!Page.IsPostBack)
                {
                    

                    // Together with the next three assignments, marks the response as already
                    // expired and not cacheable, so the browser does not show a stale copy of the
                    // form after a save or a back navigation.
                    Response.Buffer = true;

                    Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);

                    Response.Expires = 0;

                    Response.CacheControl = "no-cache";
                     

                    // Style 120 yields a "yyyy-mm-dd" string; it is parsed and turned back into a
                    // culture-formatted string, which the comparisons below parse again. A null or
                    // non-date result would throw here, because nothing catches it.
                    string jzrq = DateTime.Parse(comm.ExecuteScalar("select convert(varchar(10),wbjzrq,120) from zs_bszsbmsz where currentxq='1' ").ToString()).ToString();
                    // Start of the window, read from the same settings row (currentxq = '1') as
                    // the closing date.
                    string ksrq = DateTime.Parse(comm.ExecuteScalar("select convert(varchar(10),wbksrq,120) from zs_bszsbmsz where currentxq='1' ").ToString()).ToString();


                    //判断报名信息维护网站的起始时间，

                    if (System.DateTime.Now >= DateTime.Parse(jzrq).AddDays(1))
                    {
                        // Reached when now is at or after midnight of the day following the
                        // closing date, so the whole closing day still counts as open. For closing
                        // day D, any time on D passes, and D+1 00:00 or later lands here.
                        lblmsg.Text = "报名截止时间:" + DateTime.Parse(jzrq).ToString("yyyy年MM月dd日") + ", 已经过了报名时段,请与研究生院联系!";
                        //隐藏填表部分
                        tab1.Visible = false;
                        tab2.Visible = true;
                    }
                    else
                    {
                        // The start value is midnight of the opening day, so the form stays closed
                        // until that moment has passed; from then on, until the closing day ends,
                        // the else branch shows the form.
                        if (System.DateTime.Now <= DateTime.Parse(ksrq)) 
                        {
                            lblmsg.Text = "报名开放时间:" + DateTime.Parse(ksrq).ToString("yyyy年MM月dd日") + "--" + DateTime.Parse(jzrq).ToString("yyyy年MM月dd日");
                            //隐藏填表部分
                            tab1.Visible = false;
                            tab2.Visible = true;

                            // Only the lock state is applied before the window opens; BindData is
                            // not called here, so the hidden form is not filled from the record in
                            // this case.
                            PageEnable();//报名管理员审核通过后置为不可用状态
                        }
                        else
                        {
                            //显示填表部分
                            tab1.Visible = true;
                            tab2.Visible = false;
                            // The lists must be filled before BindData, because BindData selects
                            // items in them by value and an empty list has nothing to select.
                            BindDrop();//绑定有关下拉列表

                            // BindData ends by calling PageEnable, so inside the window the form
                            // is first filled and then locked if the status says so.
                            BindData();//绑定数据

                        }

                    }
                }
            }
        }

        /// <summary>
        /// Fills five drop-downs from code tables. Each one gets its display text from one column
        /// and its value from the code column, then a placeholder item at index 0 whose value is
        /// the empty string. drpxb, drphf and drpxyjr are not filled here, so their items come from
        /// the page markup.
        /// </summary>
        private void BindDrop()
        {
            //证件类型
            drpzjlx.DataSource = comm.GetList("select zjlx,zjlxm from dm_zjlxm order by zjlxm");
            drpzjlx.DataTextField = "zjlx";
            drpzjlx.DataValueField = "zjlxm";
            drpzjlx.DataBind();
            // Inserted after DataBind so the bound rows do not wipe it out; it becomes the first
            // entry and carries an empty value.
            drpzjlx.Items.Insert(0, new ListItem("--请选择--", ""));

            //民族
            drpmz.DataSource = comm.GetList("select mz,mzm from dm_mz order by mzm");
            drpmz.DataTextField = "mz";
            drpmz.DataValueField = "mzm";
            drpmz.DataBind();
            drpmz.Items.Insert(0, new ListItem("--请选择--", ""));


            //政治面貌
            drpzzmm.DataSource = comm.GetList("select zzmm,zzmmm from dm_zzmm order by zzmmm");
            drpzzmm.DataTextField = "zzmm";
            drpzzmm.DataValueField = "zzmmm";
            drpzzmm.DataBind();
            drpzzmm.Items.Insert(0, new ListItem("--请选择--", ""));

            //考生来源
            drpksly.DataSource = comm.GetList("select * from dm_ksly_bs");
            // This query selects every column, so the table must contain columns named ksly and
            // kslym or DataBind throws.
            drpksly.DataTextField = "ksly";
            drpksly.DataValueField = "kslym";
            drpksly.DataBind();
            drpksly.Items.Insert(0, new ListItem("--请选择--", ""));

            // Same pattern for the unit-type list; it needs dwxz and dwxzm columns in dm_dwxz_bs.
            drpxxhgzdwxz.DataSource = comm.GetList("select * from dm_dwxz_bs");
            drpxxhgzdwxz.DataTextField = "dwxz";
            drpxxhgzdwxz.DataValueField = "dwxzm";
            drpxxhgzdwxz.DataBind();
            drpxxhgzdwxz.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        //报名管理员审核通过后置为不可用状态
        private void PageEnable()
        {
            // Reads the current user's sqshzt status as a string. int.Parse below throws if the
            // value is not an integer, so a missing or non-numeric status surfaces as an exception
            // rather than as an unlocked form.
            string str = comm.ExecuteScalar("select sqshzt from zs_bswbxxb where userid='" + SqlText(Tools.IsNull(Session["loginuserid"], "")) + "'");
            // Statuses 1, 2 and 4 lock every input; btnSave_Click enforces the counterpart by
            // saving only for 0 and 3. Any other value leaves the form editable here but still
            // blocks the save.
            if (int.Parse(str) == 1 || int.Parse(str) == 2 || int.Parse(str) == 4) //已被研究生学院审核过的置只读
            {
                // These buttons clear the place-name fields, so they are disabled together with
                // the fields themselves.
                btn1.Enabled = false;
                btn2.Enabled = false;
                btn3.Enabled = false;
                btn4.Enabled = false;


                txtksxm.Enabled = false;
                txtksxmpy.Enabled = false;
                drpzjlx.Enabled = false;
                txtzjhm.Enabled = false;
                txtcsrq.Enabled = false;
                drpmz.Enabled = false;
                drpxb.Enabled = false;
                drphf.Enabled = false;
                drpzzmm.Enabled = false;
                drpxyjr.Enabled = false;
                txtcsd.Enabled = false;
                txtjgd.Enabled = false;
                txthkszd.Enabled = false;
                txtdaszd.Enabled = false;

                txtdaszdw.Enabled = false;
                txtdaszdwdz.Enabled = false;
                txtdaszdwyzbm.Enabled = false;
                drpksly.Enabled = false;
                drpxxhgzdwxz.Enabled = false;
                txtxxxgzdw.Enabled = false;

                //获取工作经历可编辑性
                for (int i = 0; i < Htmlxxgzjl.Rows.Count; i++)
                {
                    // FindControl on a row or cell searches the page's naming container, not just
                    // that row, so only the suffix i decides which box is found. Suffixes with no
                    // matching box return null and are skipped by the check below.
                    TextBox txtny = (TextBox)Htmlxxgzjl.Rows[i].Cells[0].FindControl("txtny" + i);
                    TextBox txtzhdw = (TextBox)Htmlxxgzjl.Rows[i].Cells[0].FindControl("txtzhdw" + i);
                    TextBox txtrhzw = (TextBox)Htmlxxgzjl.Rows[i].Cells[0].FindControl("txtrhzw" + i);
                    if (txtny != null && txtzhdw != null && txtrhzw != null)
                    {
                        txtny.Enabled = false;
                        txtzhdw.Enabled = false;
                        txtrhzw.Enabled = false;
                    }
                }

                //获取历次受奖或处分情况可编辑性
                for (int i = 0; i < Htmljlcf.Rows.Count; i++)
                {
                    // Same lookup pattern as above, one suffix per table row, for the second
                    // repeating table.
                    TextBox txtjlcfsj = (TextBox)Htmljlcf.Rows[i].FindControl("txtjlcfsj" + i);
                    TextBox txtjlcfdw = (TextBox)Htmljlcf.Rows[i].FindControl("txtjlcfdw" + i);
                    TextBox txtjlcf = (TextBox)Htmljlcf.Rows[i].FindControl("txtjlcf" + i);
                    if (txtjlcfsj != null && txtjlcfdw != null && txtjlcfdw != null)
                    {
                        txtjlcfsj.Enabled = false;
                        txtjlcfdw.Enabled = false;
                        txtjlcf.Enabled = false;
                    }
                }

                //获取家庭主要成员情况可编辑性
                for (int i = 0; i < Htmljtzycy.Rows.Count; i++)
                {
                    // Family-member style rows carry four boxes per suffix; all four must be found
                    // before any of them is disabled.
                    TextBox txtxm = (TextBox)Htmljtzycy.Rows[i].FindControl("txtxm" + i);
                    TextBox txtybrgx = (TextBox)Htmljtzycy.Rows[i].FindControl("txtybrgx" + i);
                    TextBox txtgzdw = (TextBox)Htmljtzycy.Rows[i].FindControl("txtgzdw" + i);
                    TextBox txtlxdh = (TextBox)Htmljtzycy.Rows[i].FindControl("txtlxdh" + i);
                    if (txtxm != null && txtybrgx != null && txtgzdw != null && txtlxdh != null)
                    {
                        txtxm.Enabled = false;
                        txtybrgx.Enabled = false;
                        txtgzdw.Enabled = false;
                        txtlxdh.Enabled = false;
                    }
                }

                //获取发表论文情况可编辑性
                for (int i = 0; i < Htmllwzz.Rows.Count; i++)
                {
                    // The longest table; suffixes with no declared box simply yield null and are
                    // passed over.
                    TextBox txtkw = (TextBox)Htmllwzz.Rows[i].FindControl("txtkw" + i);
                    TextBox txtlwzzmc = (TextBox)Htmllwzz.Rows[i].FindControl("txtlwzzmc" + i);
                    if (txtkw != null && txtlwzzmc != null)
                    {
                        txtkw.Enabled = false;
                        txtlwzzmc.Enabled = false;
                    }
                }

            }//状态判断

        }


        /// <summary>
        /// Loads the current user's record and copies it into the form. The repeating tables are
        /// stored as single strings and are unpacked here in the layout that the Get* methods
        /// write. A final PageEnable call locks the result when the status requires it.
        /// </summary>
        private void BindData()
        {
            //报名表可维护
            Admissions5.Common.zs_bswbxxbData bmbdata = new Admissions5.Common.zs_bswbxxbData();
            Admissions5.Component.zs_bswbxxb bmb = new Admissions5.Component.zs_bswbxxb();
            // The key is the session's loginuserid, turned into a string by Tools.IsNull; the same
            // key is used for the lookup in btnSave_Click.
            bmbdata = bmb.GetDetails(Tools.IsNull(Session["loginuserid"], "").ToString());

            //读取姓名
            txtksxm.Text = bmbdata.xm;
            txtksxmpy.Text = bmbdata.xmpy;
            PageCtrl.SetDrpValue(drpzjlx, bmbdata.zjlx);
            txtzjhm.Text = bmbdata.zjhm;
            // The stored value goes through ToString and DateTime.Parse, so a value that is not a
            // parseable date throws here, and nothing catches it.
            txtcsrq.Text = DateTime.Parse(bmbdata.csrq.ToString()).ToString("yyyy-MM-dd");
            PageCtrl.SetDrpValue(drpmz, bmbdata.mzm);
            PageCtrl.SetDrpValue(drpxb, bmbdata.xbm);
            PageCtrl.SetDrpValue(drphf, bmbdata.hfm);
            PageCtrl.SetDrpValue(drpzzmm, bmbdata.zzmmm);
            PageCtrl.SetDrpValue(drpxyjr, bmbdata.xyjrm);

            // Each place code is turned into its display name through dm_jg. The name boxes are
            // for display only, because btnSave_Click saves the code boxes (txtcsdm and the like),
            // not these names.
            txtcsd.Text = comm.ExecuteScalar("select dmmc from dm_jg where dm='" + SqlText(bmbdata.csdm) + "'").ToString();
            // The code is kept in its own box next to the name; btn1_Click, btn2_Click and
            // btn3_Click clear both together so they stay in step.
            txtcsdm.Text = bmbdata.csdm;
            txtjgd.Text = comm.ExecuteScalar("select dmmc from dm_jg where dm='" + SqlText(bmbdata.jgdm) + "'").ToString();
            txtjgdm.Text = bmbdata.jgdm;
            txthkszd.Text = comm.ExecuteScalar("select dmmc from dm_jg where dm='" + SqlText(bmbdata.hkszdm) + "'").ToString();
            txthkszdm.Text = bmbdata.hkszdm;
            txtdaszd.Text = comm.ExecuteScalar("select dmmc from dm_jg where dm='" + SqlText(bmbdata.daszdm) + "'").ToString();
            txtdaszdm.Text = bmbdata.daszdm;

            txtdaszdw.Text = bmbdata.daszdw;
            txtdaszdwdz.Text = bmbdata.daszdwdz;
            txtdaszdwyzbm.Text = bmbdata.daszdwyzbm;
            PageCtrl.SetDrpValue(drpksly, bmbdata.kslym);
            PageCtrl.SetDrpValue(drpxxhgzdwxz, bmbdata.xxgzdwxz);
            txtxxxgzdw.Text = bmbdata.xxgzdw;

            //解析工作经历
            string jl = bmbdata.xxgzjl.Replace("#", "|");
            // '#' ends a row and '|' ends a field, so replacing '#' with '|' flattens the string
            // and row r, field f lands at index r*3+f. For example "a|b|c#d|e|f#" becomes six
            // values plus one empty trailing element, with "d" at index 3.
            string[] _jl = jl.Split('|');
            // A string with no separator (length 1 after the split) leaves the boxes as rendered.
            // If a split has fewer elements than the code reads, the first missing index throws,
            // the catch ends the block, and the rows after it stay unfilled.
            if (_jl.Length > 1)
            {
                try
                {
                    // Suffix 0 lives in table row 1, suffix 1 in row 2, and so on, so the Rows
                    // index is always one higher than the suffix; Rows[5] is the last one this
                    // block touches.
                    TextBox _txt = (TextBox)Htmlxxgzjl.Rows[1].Cells[0].FindControl("txtny" + 0);
                    TextBox _txt1 = (TextBox)Htmlxxgzjl.Rows[1].Cells[0].FindControl("txtzhdw" + 0);
                    TextBox _txt2 = (TextBox)Htmlxxgzjl.Rows[1].Cells[0].FindControl("txtrhzw" + 0);
                    _txt.Text = _jl[0].ToString();
                    _txt1.Text = _jl[1].ToString();
                    _txt2.Text = _jl[2].ToString();

                    _txt = (TextBox)Htmlxxgzjl.Rows[2].Cells[0].FindControl("txtny" + 1);
                    _txt1 = (TextBox)Htmlxxgzjl.Rows[2].Cells[0].FindControl("txtzhdw" + 1);
                    _txt2 = (TextBox)Htmlxxgzjl.Rows[2].Cells[0].FindControl("txtrhzw" + 1);
                    _txt.Text = _jl[3].ToString();
                    _txt1.Text = _jl[4].ToString();
                    _txt2.Text = _jl[5].ToString();

                    _txt = (TextBox)Htmlxxgzjl.Rows[3].Cells[0].FindControl("txtny" + 2);
                    _txt1 = (TextBox)Htmlxxgzjl.Rows[3].Cells[0].FindControl("txtzhdw" + 2);
                    _txt2 = (TextBox)Htmlxxgzjl.Rows[3].Cells[0].FindControl("txtrhzw" + 2);
                    _txt.Text = _jl[6].ToString();
                    _txt1.Text = _jl[7].ToString();
                    _txt2.Text = _jl[8].ToString();

                    _txt = (TextBox)Htmlxxgzjl.Rows[4].Cells[0].FindControl("txtny" + 3);
                    _txt1 = (TextBox)Htmlxxgzjl.Rows[4].Cells[0].FindControl("txtzhdw" + 3);
                    _txt2 = (TextBox)Htmlxxgzjl.Rows[4].Cells[0].FindControl("txtrhzw" + 3);
                    _txt.Text = _jl[9].ToString();
                    _txt1.Text = _jl[10].ToString();
                    _txt2.Text = _jl[11].ToString();

                    _txt = (TextBox)Htmlxxgzjl.Rows[5].Cells[0].FindControl("txtny" + 4);
                    _txt1 = (TextBox)Htmlxxgzjl.Rows[5].Cells[0].FindControl("txtzhdw" + 4);
                    _txt2 = (TextBox)Htmlxxgzjl.Rows[5].Cells[0].FindControl("txtrhzw" + 4);
                    _txt.Text = _jl[12].ToString();
                    _txt1.Text = _jl[13].ToString();
                    _txt2.Text = _jl[14].ToString();
                }
                catch
                {


                }

            }

            //解析历次受奖或处分情况

            string jlcfqk = bmbdata.jlcf.Replace("#", "|");
            // Same flattening and layout as above, three fields per row and five rows, giving
            // indexes 0 to 14.
            string[] _jlcf = jlcfqk.Split('|');
            if (_jlcf.Length > 1)
            {
                try
                {
                    TextBox _txt = (TextBox)Htmljlcf.Rows[1].Cells[0].FindControl("txtjlcfsj" + 0);
                    TextBox _txt1 = (TextBox)Htmljlcf.Rows[1].Cells[0].FindControl("txtjlcfdw" + 0);
                    TextBox _txt2 = (TextBox)Htmljlcf.Rows[1].Cells[0].FindControl("txtjlcf" + 0);
                    _txt.Text = _jlcf[0].ToString();
                    _txt1.Text = _jlcf[1].ToString();
                    _txt2.Text = _jlcf[2].ToString();

                    _txt = (TextBox)Htmljlcf.Rows[2].Cells[0].FindControl("txtjlcfsj" + 1);
                    _txt1 = (TextBox)Htmljlcf.Rows[2].Cells[0].FindControl("txtjlcfdw" + 1);
                    _txt2 = (TextBox)Htmljlcf.Rows[2].Cells[0].FindControl("txtjlcf" + 1);
                    _txt.Text = _jlcf[3].ToString();
                    _txt1.Text = _jlcf[4].ToString();
                    _txt2.Text = _jlcf[5].ToString();

                    _txt = (TextBox)Htmljlcf.Rows[3].Cells[0].FindControl("txtjlcfsj" + 2);
                    _txt1 = (TextBox)Htmljlcf.Rows[3].Cells[0].FindControl("txtjlcfdw" + 2);
                    _txt2 = (TextBox)Htmljlcf.Rows[3].Cells[0].FindControl("txtjlcf" + 2);
                    _txt.Text = _jlcf[6].ToString();
                    _txt1.Text = _jlcf[7].ToString();
                    _txt2.Text = _jlcf[8].ToString();

                    _txt = (TextBox)Htmljlcf.Rows[4].Cells[0].FindControl("txtjlcfsj" + 3);
                    _txt1 = (TextBox)Htmljlcf.Rows[4].Cells[0].FindControl("txtjlcfdw" + 3);
                    _txt2 = (TextBox)Htmljlcf.Rows[4].Cells[0].FindControl("txtjlcf" + 3);
                    _txt.Text = _jlcf[9].ToString();
                    _txt1.Text = _jlcf[10].ToString();
                    _txt2.Text = _jlcf[11].ToString();

                    _txt = (TextBox)Htmljlcf.Rows[5].Cells[0].FindControl("txtjlcfsj" + 4);
                    _txt1 = (TextBox)Htmljlcf.Rows[5].Cells[0].FindControl("txtjlcfdw" + 4);
                    _txt2 = (TextBox)Htmljlcf.Rows[5].Cells[0].FindControl("txtjlcf" + 4);
                    _txt.Text = _jlcf[12].ToString();
                    _txt1.Text = _jlcf[13].ToString();
                    _txt2.Text = _jlcf[14].ToString();
                }
                catch
                {


                }
            }



            //解析家庭主要成员情况

            string jtzycy = bmbdata.jtcy.Replace("#", "|");
            // Four fields per row, so row r, field f sits at index r*4+f; five rows need indexes 0
            // to 19.
            string[] _jtzycy = jtzycy.Split('|');
            if (_jtzycy.Length > 1)
            {
                try
                {
                    TextBox _txt = (TextBox)Htmljtzycy.Rows[1].Cells[0].FindControl("txtxm" + 0);
                    TextBox _txt1 = (TextBox)Htmljtzycy.Rows[1].Cells[0].FindControl("txtybrgx" + 0);
                    TextBox _txt2 = (TextBox)Htmljtzycy.Rows[1].Cells[0].FindControl("txtgzdw" + 0);
                    TextBox _txt3 = (TextBox)Htmljtzycy.Rows[1].Cells[0].FindControl("txtlxdh" + 0);
                    _txt.Text = _jtzycy[0].ToString();
                    _txt1.Text = _jtzycy[1].ToString();
                    _txt2.Text = _jtzycy[2].ToString();
                    _txt3.Text = _jtzycy[3].ToString();

                    _txt = (TextBox)Htmljtzycy.Rows[2].Cells[0].FindControl("txtxm" + 1);
                    _txt1 = (TextBox)Htmljtzycy.Rows[2].Cells[0].FindControl("txtybrgx" + 1);
                    _txt2 = (TextBox)Htmljtzycy.Rows[2].Cells[0].FindControl("txtgzdw" + 1);
                    _txt3 = (TextBox)Htmljtzycy.Rows[2].Cells[0].FindControl("txtlxdh" + 1);
                    _txt.Text = _jtzycy[4].ToString();
                    _txt1.Text = _jtzycy[5].ToString();
                    _txt2.Text = _jtzycy[6].ToString();
                    _txt3.Text = _jtzycy[7].ToString();

                    _txt = (TextBox)Htmljtzycy.Rows[3].Cells[0].FindControl("txtxm" + 2);
                    _txt1 = (TextBox)Htmljtzycy.Rows[3].Cells[0].FindControl("txtybrgx" + 2);
                    _txt2 = (TextBox)Htmljtzycy.Rows[3].Cells[0].FindControl("txtgzdw" + 2);
                    _txt3 = (TextBox)Htmljtzycy.Rows[3].Cells[0].FindControl("txtlxdh" + 2);
                    _txt.Text = _jtzycy[8].ToString();
                    _txt1.Text = _jtzycy[9].ToString();
                    _txt2.Text = _jtzycy[10].ToString();
                    _txt3.Text = _jtzycy[11].ToString();

                    _txt = (TextBox)Htmljtzycy.Rows[4].Cells[0].FindControl("txtxm" + 3);
                    _txt1 = (TextBox)Htmljtzycy.Rows[4].Cells[0].FindControl("txtybrgx" + 3);
                    _txt2 = (TextBox)Htmljtzycy.Rows[4].Cells[0].FindControl("txtgzdw" + 3);
                    _txt3 = (TextBox)Htmljtzycy.Rows[4].Cells[0].FindControl("txtlxdh" + 3);
                    _txt.Text = _jtzycy[12].ToString();
                    _txt1.Text = _jtzycy[13].ToString();
                    _txt2.Text = _jtzycy[14].ToString();
                    _txt3.Text = _jtzycy[15].ToString();

                    _txt = (TextBox)Htmljtzycy.Rows[5].Cells[0].FindControl("txtxm" + 4);
                    _txt1 = (TextBox)Htmljtzycy.Rows[5].Cells[0].FindControl("txtybrgx" + 4);
                    _txt2 = (TextBox)Htmljtzycy.Rows[5].Cells[0].FindControl("txtgzdw" + 4);
                    _txt3 = (TextBox)Htmljtzycy.Rows[5].Cells[0].FindControl("txtlxdh" + 4);
                    _txt.Text = _jtzycy[16].ToString();
                    _txt1.Text = _jtzycy[17].ToString();
                    _txt2.Text = _jtzycy[18].ToString();
                    _txt3.Text = _jtzycy[19].ToString();
                }
                catch
                {


                }

            }


            //解析发表论文或著作

            string fblwzz = bmbdata.fblwzz.Replace("#", "|");
            // Two fields per row across nine rows (suffixes 0 to 8), so row r, field f sits at
            // index r*2+f and the last value read is index 17.
            string[] _fblwzz = fblwzz.Split('|');
            if (_fblwzz.Length > 1)
            {
                try
                {
                    // As in the other blocks, the Rows index runs one ahead of the suffix, here up
                    // to Rows[9] for suffix 8.
                    TextBox _txt = (TextBox)Htmllwzz.Rows[1].Cells[0].FindControl("txtkw" + 0);
                    TextBox _txt1 = (TextBox)Htmllwzz.Rows[1].Cells[0].FindControl("txtlwzzmc" + 0);
                    _txt.Text = _fblwzz[0].ToString();
                    _txt1.Text = _fblwzz[1].ToString();

                    _txt = (TextBox)Htmllwzz.Rows[2].Cells[0].FindControl("txtkw" + 1);
                    _txt1 = (TextBox)Htmllwzz.Rows[2].Cells[0].FindControl("txtlwzzmc" + 1);
                    _txt.Text = _fblwzz[2].ToString();
                    _txt1.Text = _fblwzz[3].ToString();

                    _txt = (TextBox)Htmllwzz.Rows[3].Cells[0].FindControl("txtkw" + 2);
                    _txt1 = (TextBox)Htmllwzz.Rows[3].Cells[0].FindControl("txtlwzzmc" + 2);
                    _txt.Text = _fblwzz[4].ToString();
                    _txt1.Text = _fblwzz[5].ToString();

                    _txt = (TextBox)Htmllwzz.Rows[4].Cells[0].FindControl("txtkw" + 3);
                    _txt1 = (TextBox)Htmllwzz.Rows[4].Cells[0].FindControl("txtlwzzmc" + 3);
                    _txt.Text = _fblwzz[6].ToString();
                    _txt1.Text = _fblwzz[7].ToString();

                    _txt = (TextBox)Htmllwzz.Rows[5].Cells[0].FindControl("txtkw" + 4);
                    _txt1 = (TextBox)Htmllwzz.Rows[5].Cells[0].FindControl("txtlwzzmc" + 4);
                    _txt.Text = _fblwzz[8].ToString();
                    _txt1.Text = _fblwzz[9].ToString();

                    _txt = (TextBox)Htmllwzz.Rows[6].Cells[0].FindControl("txtkw" + 5);
                    _txt1 = (TextBox)Htmllwzz.Rows[6].Cells[0].FindControl("txtlwzzmc" + 5);
                    _txt.Text = _fblwzz[10].ToString();
                    _txt1.Text = _fblwzz[11].ToString();

                    _txt = (TextBox)Htmllwzz.Rows[7].Cells[0].FindControl("txtkw" + 6);
                    _txt1 = (TextBox)Htmllwzz.Rows[7].Cells[0].FindControl("txtlwzzmc" + 6);
                    _txt.Text = _fblwzz[12].ToString();
                    _txt1.Text = _fblwzz[13].ToString();

                    _txt = (TextBox)Htmllwzz.Rows[8].Cells[0].FindControl("txtkw" + 7);
                    _txt1 = (TextBox)Htmllwzz.Rows[8].Cells[0].FindControl("txtlwzzmc" + 7);
                    _txt.Text = _fblwzz[14].ToString();
                    _txt1.Text = _fblwzz[15].ToString();

                    _txt = (TextBox)Htmllwzz.Rows[9].Cells[0].FindControl("txtkw" + 8);
                    _txt1 = (TextBox)Htmllwzz.Rows[9].Cells[0].FindControl("txtlwzzmc" + 8);
                    _txt.Text = _fblwzz[16].ToString();
                    _txt1.Text = _fblwzz[17].ToString();
                }
                catch
                {


                }

            }
            //报名管理员审核通过后置为不可用状态
            PageEnable();



        }

        #endregion

        #region 获取工作经历
        /// <summary>
        /// Packs the first repeating table into one string, "field|field|field#" per row, in the
        /// layout BindData reads back. An empty field is written as a single space, so three blank
        /// boxes give " | | #" (six characters) instead of "||#". The assembled string is passed
        /// through Tools.StringToAlert before it is returned.
        /// </summary>
        private string Getxxgzjl(HtmlTable tb)
        {
            HtmlTable hT = tb;
            TextBox txt;
            TextBox txt1;
            TextBox txt2;
            string jl = "";
            // The loop runs once per table row, but each pass reads row i+1. On a pass whose i+1
            // is beyond the last row, the indexer throws and the catch skips that pass.
            for (int i = 0; i < hT.Rows.Count; i++)
            {
                try
                {
                    // Row i+1 matches BindData, where suffix 0 sits in row 1; because FindControl
                    // searches the whole naming container, the box for suffix i is found as long
                    // as row i+1 exists.
                    txt = (TextBox)hT.Rows[i + 1].Cells[0].FindControl("txtny" + i);
                    txt1 = (TextBox)hT.Rows[i + 1].Cells[0].FindControl("txtzhdw" + i);
                    txt2 = (TextBox)hT.Rows[i + 1].Cells[0].FindControl("txtrhzw" + i);
                    // A row is written only when all three boxes exist, so a suffix with no
                    // declared boxes adds nothing and the field count per row stays at three.
                    if (txt != null && txt1 != null && txt2 != null)
                    {
                        // The space written for an empty value is never trimmed here, so an
                        // all-blank table of five rows still yields 30 characters and counts
                        // toward the 220-character limit in btnSave_Click.
                        if (txt.Text != "")
                            jl += txt.Text + "|";
                        else
                            jl += txt.Text + " |";
                        if (txt1.Text != "")
                            jl += txt1.Text + "|";
                        else
                            jl += txt1.Text + " |";
                        if (txt2.Text != "")
                            jl += txt2.Text + "#";
                        else
                            jl += txt2.Text + " #";

                    }
                }
                catch
                {


                }

            }
            // Callers measure the length of this returned value, so any change StringToAlert makes
            // to the text also changes the result of the 220-character check.
            return Admissions5.SystemFramework.Tools.StringToAlert(jl);
        }
        #endregion
        #region 获取奖惩情况
        /// <summary>
        /// Packs the second repeating table as "field|field|field#" per found row, with a space for
        /// each empty field, for BindData to unpack at indexes r*3+f.
        /// </summary>
        private string Getjlcf(HtmlTable tb)
        {
            HtmlTable hT = tb;
            TextBox txt;
            TextBox txt1;
            TextBox txt2;
            string jlcf = "";
            for (int i = 0; i < hT.Rows.Count; i++)
            {
                try
                {
                    // Rows[i] only bounds the loop; FindControl searches the page's naming
                    // container, so the box with suffix i is found whichever row holds it.
                    txt = (TextBox)hT.Rows[i].FindControl("txtjlcfsj" + i);
                    txt1 = (TextBox)hT.Rows[i].FindControl("txtjlcfdw" + i);
                    txt2 = (TextBox)hT.Rows[i].FindControl("txtjlcf" + i);
                    if (txt != null && txt1 != null && txt1 != null)
                    {
                        if (txt.Text != "")
                            jlcf += txt.Text + "|";
                        else
                            jlcf += txt.Text + " |";
                        if (txt1.Text != "")
                            jlcf += txt1.Text + "|";
                        else
                            jlcf += txt1.Text + " |";
                        if (txt2.Text != "")
                            jlcf += txt2.Text + "#";
                        else
                            jlcf += txt2.Text + " #";

                    }
                }
                catch
                {


                }

            }
            return Admissions5.SystemFramework.Tools.StringToAlert(jlcf);
        }
        #endregion
        #region 获取家庭主要成员
        /// <summary>
        /// Packs four fields per row as "f|f|f|f#", a space for each blank value. Five blank rows
        /// therefore give 5 × 8 = 40 characters, which also count toward the 220-character limit.
        /// </summary>
        private string Getjtzycy(HtmlTable tb)
        {
            HtmlTable hT = tb;
            TextBox txt;
            TextBox txt1;
            TextBox txt2;
            TextBox txt3;
            string jtzycy = "";
            for (int i = 0; i < hT.Rows.Count; i++)
            {
                try
                {
                    txt = (TextBox)hT.Rows[i].FindControl("txtxm" + i);
                    txt1 = (TextBox)hT.Rows[i].FindControl("txtybrgx" + i);
                    txt2 = (TextBox)hT.Rows[i].FindControl("txtgzdw" + i);
                    txt3 = (TextBox)hT.Rows[i].FindControl("txtlxdh" + i);
                    // All four boxes must exist for the row to be written, which keeps every row
                    // at exactly four fields and matches the r*4+f indexing in BindData.
                    if (txt != null && txt1 != null && txt2 != null && txt3 != null)
                    {
                        if (txt.Text != "")
                            jtzycy += txt.Text + "|";
                        else
                            jtzycy += txt.Text + " |";
                        if (txt1.Text != "")
                            jtzycy += txt1.Text + "|";
                        else
                            jtzycy += txt1.Text + " |";
                        if (txt2.Text != "")
                            jtzycy += txt2.Text + "|";
                        else
                            jtzycy += txt2.Text + " |";
                        if (txt3.Text != "")
                            jtzycy += txt3.Text + "#";
                        else
                            jtzycy += txt3.Text + " #";

                    }
                }
                catch
                {


                }

            }
            return Admissions5.SystemFramework.Tools.StringToAlert(jtzycy);
        }
        #endregion
        #region 获取主要学术论文
        /// <summary>
        /// Packs two fields per row as "f|f#". Unlike the other three tables, btnSave_Click applies
        /// no length limit to this one before it is saved.
        /// </summary>
        private string Getzwzz(HtmlTable tb)
        {
            HtmlTable hT = tb;
            TextBox txt;
            TextBox txt1;

            string zwzz = "";
            for (int i = 0; i < hT.Rows.Count; i++)
            {
                try
                {

                    // Suffixes run from 0 up to the table's row count minus one; a suffix with no
                    // matching box is skipped by the null check.
                    txt = (TextBox)hT.Rows[i].FindControl("txtkw" + i);
                    txt1 = (TextBox)hT.Rows[i].FindControl("txtlwzzmc" + i);
                    if (txt != null && txt1 != null)
                    {
                        if (txt.Text != "")
                            zwzz += txt.Text + "|";
                        else
                            zwzz += txt.Text + " |";
                        if (txt1.Text != "")
                            zwzz += txt1.Text + "#";
                        else
                            zwzz += txt1.Text + " #";

                    }
                }
                catch
                {


                }
            }
            return Admissions5.SystemFramework.Tools.StringToAlert(zwzz);
        }


        #endregion

        //SQL字符串转义
        private static string SqlText(object value)
        {
            // A null value becomes the empty string, so the query still runs and simply matches
            // whatever row has an empty key.
            if (value == null)
                return "";
            // Doubling each single quote lets the value sit inside a '...' SQL literal without
            // ending it. This relies on every call site wrapping the result in single quotes, as
            // all queries in this class do.
            return value.ToString().Replace("'", "''");
        }


        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and Click handlers are attached
        /// before the Load event and the postback events fire.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // The base call raises the Init event for the page after the handlers above are wired.
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {   
            this.btn1.Click += new System.EventHandler(this.btn1_Click);
            this.btn2.Click += new System.EventHandler(this.btn2_Click);
            this.btn3.Click += new System.EventHandler(this.btn3_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 报名信息保存
        /// <summary>
        /// Saves the form only when the stored status allows it, running the ID-number, length and
        /// required-row checks in turn. Each failed check shows a message and returns, so the page
        /// stays as is; otherwise the record is reread, overwritten field by field and updated.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {

            // The status is read again at save time rather than trusted from the page, so a record
            // locked after the form was opened is not overwritten.
            string sqshzt = comm.ExecuteScalar("select sqshzt from zs_bswbxxb where userid='" + SqlText(Tools.IsNull(Session["loginuserid"], "")) + "'");
            // Only statuses 0 and 3 reach the update; any other status skips the whole block and
            // falls through to the redirect.
            if (int.Parse(sqshzt) == 0 || int.Parse(sqshzt) == 3) //未审核或已审核被退回状态下方可登陆修改
            {
                #region 更新报名信息表
                // Only type "01" with a non-blank number is checked; any other type, or a blank
                // number, goes straight to saving.
                if (drpzjlx.SelectedValue == "01" && txtzjhm.Text.Trim() != "")//如果证件类型是身份证,对输入的身份证号真?性进行校验
                {
                    // For 18 characters, the eight characters starting at position 6 must equal
                    // the birth date as "yyyyMMdd", so the characters at positions 6 to 13 have to
                    // spell out that date.
                    if (txtzjhm.Text.Trim().Length == 18)
                    {
                        try
                        {
                            // Substring works on the untrimmed text while the length check above
                            // used the trimmed text, so leading spaces shift the slice that is
                            // compared.
                            if (txtzjhm.Text.Substring(6, 8).ToString() != DateTime.Parse(txtcsrq.Text).ToString("yyyyMMdd"))
                            {
                                PageCtrl.ShowMessage(this, "身份证号码和出身日期不同，请确认后重新输入！");
                                return;
                            }
                        }
                        catch
                        {
                            // Any exception in the check, such as a birth date that DateTime.Parse
                            // rejects, ends the save with this message.
                            PageCtrl.ShowMessage(this, "请输入正确的身份证号码！");
                            return;
                        }
                    }
                    else
                        if (txtzjhm.Text.Trim().Length == 15)
                        {
                            // For 15 characters, the six characters starting at position 6 are
                            // compared with characters 2 to 7 of "yyyyMMdd", that is the date as
                            // two-digit year, month and day.
                            try
                            {
                                // The birth date is formatted as "yyyyMMdd" and then cut down with
                                // Substring(2, 6), which drops the century digits before the
                                // comparison.
                                if ((txtzjhm.Text.Substring(6, 6)) != DateTime.Parse(txtcsrq.Text.ToString()).ToString("yyyyMMdd").Substring(2, 6))
                                {
                                    string str = DateTime.Parse(txtcsrq.Text.ToString()).ToString("yyyyMMdd").Substring(2, 6);
                                    PageCtrl.ShowMessage(this, "身份证号码和出身日期不同，请确认后重新输入！"); return;
                                }
                            }
                            catch
                            {
                                PageCtrl.ShowMessage(this, "请输入正确的身份证号！"); return;
                            }
                        }
                        else
                        {
                            // Lengths other than 15 or 18 are rejected outright for this ID type.
                            PageCtrl.ShowMessage(this, "请输入正确的身份证号！");
                            return;
                        }
                }
                //保存数据
                Admissions5.Common.zs_bswbxxbData bmbdata = new Admissions5.Common.zs_bswbxxbData();
                Admissions5.Component.zs_bswbxxb bmb = new Admissions5.Component.zs_bswbxxb();
                // The existing record is loaded first, so any field not assigned below keeps its
                // stored value when Update writes it back.
                bmbdata = bmb.GetDetails(Tools.IsNull(Session["loginuserid"], "").ToString());
                //									姓名				
                bmbdata.xm = Admissions5.SystemFramework.Tools.StringToAlert(txtksxm.Text.Trim());
                //									姓名拼音				
                bmbdata.xmpy = Admissions5.SystemFramework.Tools.StringToAlert(txtksxmpy.Text.Trim());
                //									证件类型				
                bmbdata.zjlx = Admissions5.SystemFramework.Tools.StringToAlert(drpzjlx.SelectedValue);
                //									证件号码			
                bmbdata.zjhm = Admissions5.SystemFramework.Tools.StringToAlert(txtzjhm.Text.Trim());
                //									出生日期			
                bmbdata.csrq = Admissions5.SystemFramework.Tools.StringToAlert(txtcsrq.Text);
                //									民族				
                bmbdata.mzm = drpmz.SelectedValue;
                //									性别				
                bmbdata.xbm = drpxb.SelectedValue;
                //									户籍				
                bmbdata.hfm = drphf.SelectedValue;
                //									政治面貌				
                bmbdata.zzmmm = drpzzmm.SelectedValue;
                //									现语种				
                bmbdata.xyjrm = drpxyjr.SelectedValue;
                //									出生地				
                bmbdata.csdm = txtcsdm.Text;
                //									籍贯				
                bmbdata.jgdm = txtjgdm.Text;
                //									户口所在地				
                bmbdata.hkszdm = txthkszdm.Text;
                //									档案所在地			
                bmbdata.daszdm = txtdaszdm.Text;
                // The place fields above take the hidden code boxes, not the displayed names.
                // daszdw is the only free-text value here that is trimmed but not passed through
                // StringToAlert.
                bmbdata.daszdw = txtdaszdw.Text.Trim();
                bmbdata.daszdwdz = Admissions5.SystemFramework.Tools.StringToAlert(txtdaszdwdz.Text.Trim());
                bmbdata.daszdwyzbm = Admissions5.SystemFramework.Tools.StringToAlert(txtdaszdwyzbm.Text);
                //									考生来源				
                bmbdata.kslym = drpksly.SelectedValue;
                //	考生学习或工作单位性质				
                bmbdata.xxgzdwxz = drpxxhgzdwxz.SelectedValue;
                //	考生学习或工作单位
                bmbdata.xxgzdw = Admissions5.SystemFramework.Tools.StringToAlert(txtxxxgzdw.Text.Trim());
                //									学习或工作经历
                if (Getxxgzjl(Htmlxxgzjl).Length > 220)
                {
                    // The limit applies to the packed string, separators and padding spaces
                    // included; five blank rows already use 30 of the 220 characters.
                    PageCtrl.ShowMessage(this, "学习或工作经历输入的总字符不得大于220个字符!");
                    return;
                }
                // Only the first row (suffix 0) is checked as a required row; the limit is checked
                // before this, so a too-long table is reported first.
                if (txtny0.Text.Trim() == "" && txtzhdw0.Text == "" && txtrhzw0.Text.Trim() == "")
                {
                    PageCtrl.ShowMessage(this, "学习或工作经历(至少填一行，没有请填“无”)!");
                    return;
                }
                // The table is packed a second time here, so the saved value is built the same way
                // as the one measured above.
                bmbdata.xxgzjl = Getxxgzjl(Htmlxxgzjl);
                //									何时何地何原因受过何种奖励或处分
                if (Getjlcf(Htmljlcf).Length > 220)
                {
                    PageCtrl.ShowMessage(this, "何时何地何原因受过何种奖励或处分输入的总字符不得大于220个字符!");
                    return;
                }

                // Same rule for the second table: row 0 may not be fully blank.
                if (txtjlcfsj0.Text.Trim() == "" && txtjlcfdw0.Text.Trim() == "" && txtjlcf0.Text.Trim() == "")
                {
                    PageCtrl.ShowMessage(this, "何时何地何原因受过何种奖励或处分(至少填一行，没有请填“无”)!");
                    return;
                }

                // The value is packed once for the length check and again here for storage; both
                // calls produce the same string.
                bmbdata.jlcf = Getjlcf(Htmljlcf);
                //									家庭主要成员属系				
                if (Getjtzycy(Htmljtzycy).Length > 220)
                {
                    PageCtrl.ShowMessage(this, "家庭主要成员输入的总字符不得大于220个字符!");
                    return;
                }
                // All four boxes of row 0 blank fails the check; filling any one of them is enough
                // to pass.
                if (txtxm0.Text.Trim() == "" && txtybrgx0.Text.Trim() == "" && txtgzdw0.Text.Trim() == "" && txtlxdh0.Text.Trim() == "")
                {
                    PageCtrl.ShowMessage(this, "家庭主要成员(至少填一行，没有请填“无”)!");
                    return;
                }
                // Family rows are saved only after both the 220-character check and the row-0
                // check have passed.
                bmbdata.jtcy = Getjtzycy(Htmljtzycy);
                //								发表的主要学术论文和著作				
                if (txtkw0.Text.Trim() == "" && txtlwzzmc0.Text.Trim() == "")
                {
                    // This last table has only the row-0 check; its packed length is not limited
                    // before saving.
                    PageCtrl.ShowMessage(this, "发表的主要学术论文和著作(至少填一行，没有请填“无”)!");
                    return;
                }
                // The packed two-field rows are stored as-is; BindData reads them back at index
                // r*2+f.
                bmbdata.fblwzz = Getzwzz(Htmllwzz);
                string wzhao = bmbdata.fblwzz.ToString();
                // Update is called only after every check above has passed; any early return
                // leaves the stored record unchanged.
                bmb.Update(bmbdata);
                #endregion
            }
            // Reached after a successful save and also when the status check skipped the update;
            // validation failures return earlier and stay on this page.
            Response.Redirect("bmxxedit1.aspx");
        }
        #endregion

        /// <summary>
        /// Clears both the displayed place name and its code, so the save stores an empty code for
        /// that place instead of the old one.
        /// </summary>
        private void btn1_Click(object sender, System.EventArgs e)
        {
            txtcsd.Text = "";
            txtcsdm.Text = "";
        }

        /// <summary>
        /// Same pairing for the second place field: the name box and its code box are always
        /// cleared together.
        /// </summary>
        private void btn2_Click(object sender, System.EventArgs e)
        {
            txtjgd.Text = "";
            txtjgdm.Text = "";
        }

        /// <summary>
        /// Clears the third place name and code pair in the same way.
        /// </summary>
        private void btn3_Click(object sender, System.EventArgs e)
        {
            txthkszd.Text = "";
            txthkszdm.Text = "";
        }


        /// <summary>
        /// Created with each page instance and shared by Page_Load, BindDrop, PageEnable, BindData
        /// and btnSave_Click for all raw SQL queries and list loads.
        /// </summary>
        Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
    }
}
