/*
 * Edits score weights stored in zs_ss_zhcjqz, keyed by year, college code and major code, with one
 * row per ksfsm value: 21 for the National fields, 25 for the Mba fields and 22 for the
 * Recommended fields. On first load the three drop-downs are bound in dependency order (year, then
 * college, then major), and the text boxes are filled from stored rows or from defaults. Every
 * request then runs TableView, which uses zs_ss_zydm_ftk to decide which field groups are visible.
 * Saving validates each visible group in turn and replaces its row with a delete followed by an
 * insert. Changing a drop-down or clicking Image3 rebinds the dependent lists and reloads the
 * fields.
 */
namespace Web.Retest {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;


    /// <summary>
    /// Controls are wired to the markup by field name. The three HtmlTable fields also act as page
    /// state, because their Visible flags decide which groups btnSave_Click checks and writes.
    /// </summary>
    public class ScoreWeightSettingsPage : System.Web.UI.Page {

        /// <summary>
        /// YearDropDown, CollegeDropDown and MajorDropDown together form the key of every query on
        /// this page. Their SelectedValue strings are passed through SqlEscape and concatenated
        /// into the SQL text.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList YearDropDown;

        protected System.Web.UI.WebControls.DropDownList CollegeDropDown;

        protected System.Web.UI.WebControls.ImageButton btnSave;

        protected System.Web.UI.WebControls.ImageButton btnClose;

        /// <summary>
        /// Only TableView sets Visible on these three tables, and it runs in Page_Load before any
        /// click handler, so btnSave_Click sees the visibility chosen for the posted selection.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTable NationalExamTable;

        protected System.Web.UI.HtmlControls.HtmlTable MbaTable;

        protected System.Web.UI.HtmlControls.HtmlTable RecommendedTable;

        protected System.Web.UI.WebControls.DropDownList MajorDropDown;

        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;

        /// <summary>
        /// In each group, the ratio boxes must parse as decimals and sum to 100 on save. The
        /// full-score and convert-ratio boxes are only checked for being non-empty, and the
        /// conversion-value boxes are written with no check at all.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox NationalFirstExamFullScore;

        protected System.Web.UI.WebControls.TextBox NationalMajorTestRatio;

        protected System.Web.UI.WebControls.TextBox NationalMajorTestFullScore;

        protected System.Web.UI.WebControls.TextBox NationalInterviewRatio;

        protected System.Web.UI.WebControls.TextBox NationalInterviewFullScore;

        protected System.Web.UI.WebControls.TextBox NationalConversionValue;

        protected System.Web.UI.WebControls.TextBox NationalFirstExamRatio;

        protected System.Web.UI.WebControls.TextBox MbaFirstExamRatio;

        protected System.Web.UI.WebControls.TextBox MbaFirstExamFullScore;

        protected System.Web.UI.WebControls.TextBox MbaFirstExamConvertRatio;

        protected System.Web.UI.WebControls.TextBox MbaMajorTestRatio;

        protected System.Web.UI.WebControls.TextBox MbaMajorTestFullScore;

        protected System.Web.UI.WebControls.TextBox MbaConversionValue;

        protected System.Web.UI.WebControls.TextBox RecommendedMajorTestRatio;

        protected System.Web.UI.WebControls.TextBox RecommendedMajorTestFullScore;

        protected System.Web.UI.WebControls.TextBox RecommendedInterviewRatio;

        protected System.Web.UI.WebControls.TextBox RecommendedConversionValue;

        protected System.Web.UI.WebControls.TextBox MbaInterviewRatio;

        protected System.Web.UI.WebControls.TextBox RecommendedInterviewFullScore;

        protected System.Web.UI.WebControls.TextBox MbaInterviewFullScore;

        protected System.Web.UI.WebControls.TextBox NationalFirstExamConvertRatio;

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal; for
        /// example, O'Neil becomes O''Neil. Null maps to an empty string, so the query gets ''
        /// instead of Replace being called on null.
        /// </summary>
        private static string SqlEscape(string value) {
            if ((value == null)) {
                return "";
            }
            return value.Replace("\'", "\'\'");
        }

        /// <summary>
        /// Binding and field loading happen only on the first request, because on postback the
        /// submitted selections and text must survive; calling BindData again would overwrite what
        /// the user typed. TableView runs on every request so that group visibility follows the
        /// posted selection.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
            if ((Page.IsPostBack == false)) {
                this.BindDrop();
                // A non-empty session college value adds a browser confirm dialog to the save
                // button, and only those users get it. The dialog text warns that saved values
                // cannot be changed later. Cancelling returns false, which stops the postback.
                if ((Session["Zsgl_LoginUserYx"].ToString() != "")) {
                    this.btnSave.Attributes.Add("onclick", "return confirm(\'保存后不可以修改,该功能将关闭,确定保存吗?\')");
                }
                // Must follow BindDrop, because its queries read the selections that BindDrop has
                // just bound.
                this.BindData();
            }
            this.TableView();
        }

        /// <summary>
        /// Chooses the visible field groups by counting zs_ss_zydm_ftk rows for the selected
        /// college, major and year. The code tests ksfsm 25 first and ksfsm 22 second, and any
        /// other outcome falls to the National-only layout.
        /// </summary>
        private void TableView() {
            Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
            // The scalar result is compared with "1", so only a count of exactly one matches; 0 or
            // 2 fall through. For example, if a key has one ksfsm 25 row and one ksfsm 22 row,
            // this first test wins and only Mba is shown.
            if ((comm.ExecuteScalar((("select count(*) from zs_ss_zydm_ftk where yxsh=\'" + SqlEscape(CollegeDropDown.SelectedValue))
                            + (("\' and zydm=\'" + SqlEscape(MajorDropDown.SelectedValue))
                            + (("\' and nd=\'" + SqlEscape(YearDropDown.SelectedValue))
                            + "\' and ksfsm=\'25\' "))))
                        == "1")) {
                // The Mba group is shown alone, so a save writes only a ksfsm 25 row.
                MbaTable.Visible = true;
                NationalExamTable.Visible = false;
                RecommendedTable.Visible = false;
            }
            else {
                if ((comm.ExecuteScalar((("select count(*) from zs_ss_zydm_ftk where yxsh=\'" + SqlEscape(CollegeDropDown.SelectedValue))
                                + (("\' and zydm=\'" + SqlEscape(MajorDropDown.SelectedValue))
                                + (("\' and nd=\'" + SqlEscape(YearDropDown.SelectedValue))
                                + "\' and ksfsm=\'22\' "))))
                            == "1")) {
                    // The National and Recommended groups are both editable here, so a save writes
                    // two rows, ksfsm 21 and ksfsm 22.
                    MbaTable.Visible = false;
                    NationalExamTable.Visible = true;
                    RecommendedTable.Visible = true;
                }
                else {
                    // Default layout: only National is shown, and a save writes only its ksfsm 21
                    // row.
                    MbaTable.Visible = false;
                    NationalExamTable.Visible = true;
                    RecommendedTable.Visible = false;
                }
            }
        }

        /// <summary>
        /// Resets every field to its default first. This way, a selection with no stored row shows
        /// blank ratios and the preset full scores, not values left over from the previous
        /// selection. Each of the three queries then overwrites its own group from the first
        /// returned row only; any further rows for the same key are ignored.
        /// </summary>
        private void BindData() {
            NationalFirstExamRatio.Text = "";
            // The National first exam defaults to a full score of 500 with a convert ratio of 5,
            // and Mba uses 500 with 3. All other full scores and conversion values default to 150.
            NationalFirstExamFullScore.Text = "500";
            NationalFirstExamConvertRatio.Text = "5";
            NationalMajorTestRatio.Text = "";
            NationalMajorTestFullScore.Text = "150";
            NationalInterviewRatio.Text = "";
            NationalInterviewFullScore.Text = "150";
            NationalConversionValue.Text = "150";
            MbaFirstExamRatio.Text = "";
            MbaFirstExamFullScore.Text = "500";
            MbaFirstExamConvertRatio.Text = "3";
            MbaMajorTestRatio.Text = "";
            MbaMajorTestFullScore.Text = "150";
            MbaInterviewRatio.Text = "";
            MbaInterviewFullScore.Text = "150";
            MbaConversionValue.Text = "150";
            RecommendedMajorTestRatio.Text = "";
            RecommendedMajorTestFullScore.Text = "150";
            RecommendedInterviewRatio.Text = "";
            RecommendedInterviewFullScore.Text = "150";
            RecommendedConversionValue.Text = "150";
            // All three groups are loaded whatever TableView shows, so hidden groups still carry
            // stored or default values.
            Admissions5.Component.Comm nationalComm = new Admissions5.Component.Comm();
            System.Data.DataTable dt;
            dt = nationalComm.GetList((((((("select * from zs_ss_zhcjqz where nd=\'" + SqlEscape(this.YearDropDown.SelectedValue))
                            + ("\' and yxsh=\'" + SqlEscape(this.CollegeDropDown.SelectedValue)))
                            + ("\' and zydm=\'" + SqlEscape(this.MajorDropDown.SelectedValue)))
                            + ("\' and ksfsm=\'21\'  "))))).Tables[0];
            if ((dt.Rows.Count > 0)) {
                // Convert.ToString turns a DBNull column into an empty string. For a required
                // field, btnSave_Click then rejects that empty value with its message.
                NationalFirstExamRatio.Text = Convert.ToString(dt.Rows[0]["cscjxs"]);
                NationalFirstExamFullScore.Text = Convert.ToString(dt.Rows[0]["cscjmf"]);
                NationalFirstExamConvertRatio.Text = Convert.ToString(dt.Rows[0]["cscjzsxs"]);
                NationalMajorTestRatio.Text = Convert.ToString(dt.Rows[0]["zykjscjxs"]);
                NationalMajorTestFullScore.Text = Convert.ToString(dt.Rows[0]["zykjscjmf"]);
                NationalInterviewRatio.Text = Convert.ToString(dt.Rows[0]["mscjxs"]);
                NationalInterviewFullScore.Text = Convert.ToString(dt.Rows[0]["mscjmf"]);
                NationalConversionValue.Text = Convert.ToString(dt.Rows[0]["zsfs"]);
            }
            Admissions5.Component.Comm mbaComm = new Admissions5.Component.Comm();
            System.Data.DataTable dt1;
            // Same key as the National query, but reads the ksfsm 25 row into the Mba fields.
            dt1 = mbaComm.GetList((((((("select * from zs_ss_zhcjqz where nd=\'" + SqlEscape(this.YearDropDown.SelectedValue))
                            + ("\' and yxsh=\'" + SqlEscape(this.CollegeDropDown.SelectedValue)))
                            + ("\' and zydm=\'" + SqlEscape(this.MajorDropDown.SelectedValue)))
                            + ("\' and ksfsm=\'25\'  "))))).Tables[0];
            if ((dt1.Rows.Count > 0)) {
                MbaFirstExamRatio.Text = Convert.ToString(dt1.Rows[0]["cscjxs"]);
                MbaFirstExamFullScore.Text = Convert.ToString(dt1.Rows[0]["cscjmf"]);
                MbaFirstExamConvertRatio.Text = Convert.ToString(dt1.Rows[0]["cscjzsxs"]);
                MbaMajorTestRatio.Text = Convert.ToString(dt1.Rows[0]["zykjscjxs"]);
                MbaMajorTestFullScore.Text = Convert.ToString(dt1.Rows[0]["zykjscjmf"]);
                MbaInterviewRatio.Text = Convert.ToString(dt1.Rows[0]["mscjxs"]);
                MbaInterviewFullScore.Text = Convert.ToString(dt1.Rows[0]["mscjmf"]);
                MbaConversionValue.Text = Convert.ToString(dt1.Rows[0]["zsfs"]);
            }
            // The ksfsm 22 row fills only major-test, interview and conversion fields. Its
            // first-exam columns are saved as 0 and never read back by this page.
            Admissions5.Component.Comm recommendedComm = new Admissions5.Component.Comm();
            System.Data.DataTable dt2;
            dt2 = recommendedComm.GetList((((((("select * from zs_ss_zhcjqz where nd=\'" + SqlEscape(this.YearDropDown.SelectedValue))
                            + ("\' and yxsh=\'" + SqlEscape(this.CollegeDropDown.SelectedValue)))
                            + ("\' and zydm=\'" + SqlEscape(this.MajorDropDown.SelectedValue)))
                            + ("\' and ksfsm=\'22\'  "))))).Tables[0];
            if ((dt2.Rows.Count > 0)) {
                RecommendedMajorTestRatio.Text = Convert.ToString(dt2.Rows[0]["zykjscjxs"]);
                RecommendedMajorTestFullScore.Text = Convert.ToString(dt2.Rows[0]["zykjscjmf"]);
                RecommendedInterviewRatio.Text = Convert.ToString(dt2.Rows[0]["mscjxs"]);
                RecommendedInterviewFullScore.Text = Convert.ToString(dt2.Rows[0]["mscjmf"]);
                RecommendedConversionValue.Text = Convert.ToString(dt2.Rows[0]["zsfs"]);
            }
        }

        /// <summary>
        /// Order matters: BindYx filters colleges by the selected year, and BindZy filters majors
        /// by the selected year and college. Each list must therefore be bound after the lists it
        /// depends on.
        /// </summary>
        private void BindDrop() {
            this.BindNd();
            this.BindYx();
            this.BindZy();
        }

        private void BindNd() {
            Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
            // Years come from the union of distinct nd in zs_sbm and zsnd in zs_dwxx. UNION
            // removes duplicates, and the result column takes the name nd from the first select,
            // which ORDER BY and both data fields rely on. Sorting descending puts the newest year
            // first.
            this.YearDropDown.DataSource = (comm.GetList((("select distinct nd from zs_sbm "
                            + ("union " + "select zsnd from zs_dwxx ")) + "order by nd desc")).Tables[0].DefaultView);
            this.YearDropDown.DataTextField = "nd";
            this.YearDropDown.DataValueField = "nd";
            this.YearDropDown.DataBind();
        }

        private void BindYx() {
            // A non-empty session college value restricts the list with LIKE on that value. An
            // empty value lists every college for the selected year.
            if ((Session["Zsgl_LoginUserYx"].ToString() != "")) {
                this.CollegeDropDown.DataSource = (new Admissions5.Component.Comm().GetList((("select * from zs_ss_yxsh where yxsh like \'" + SqlEscape(Session["Zsgl_LoginUserYx"].ToString()))
                                + (("\' and nd=\'" + SqlEscape(this.YearDropDown.SelectedValue))
                                + "\' order by yxsh"))).Tables[0].DefaultView);
                this.CollegeDropDown.DataTextField = "yxmc";
                this.CollegeDropDown.DataValueField = "yxsh";
                this.CollegeDropDown.DataBind();
            }
            else {
                this.CollegeDropDown.DataSource = (new Admissions5.Component.Comm().GetList((("select * from zs_ss_yxsh where nd=\'" + SqlEscape(this.YearDropDown.SelectedValue))
                                + "\' order by yxsh")).Tables[0].DefaultView);
                this.CollegeDropDown.DataTextField = "yxmc";
                this.CollegeDropDown.DataValueField = "yxsh";
                this.CollegeDropDown.DataBind();
            }
            // Only the unrestricted list gets a placeholder, and its value is empty. While the
            // placeholder is selected, BindZy and BindData query with an empty college code.
            if ((Session["Zsgl_LoginUserYx"].ToString() == "")) {
                this.CollegeDropDown.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--", ""));
            }
        }

        private void BindZy() {
            Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
            // Reads the year and college selections at call time, so callers must bind or change
            // those lists first.
            this.MajorDropDown.DataSource = (comm.GetList((("select zydm,zymc from zs_ss_zydm where nd=\'" + SqlEscape(this.YearDropDown.SelectedValue))
                            + (("\' and yxsh=\'" + SqlEscape(this.CollegeDropDown.SelectedValue))
                            + "\' order by zydm"))).Tables[0].DefaultView);
            this.MajorDropDown.DataTextField = "zymc";
            this.MajorDropDown.DataValueField = "zydm";
            this.MajorDropDown.DataBind();
            // The list always begins with an empty-valued placeholder. btnSave_Click refuses to
            // save while it is selected.
            this.MajorDropDown.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--", ""));
        }

        private void btnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            // Leaves the page without saving, so unsaved edits in any group are lost.
            Response.Redirect("fslqxzwh_ss.aspx");
        }

        /// <summary>
        /// A year change rebinds the colleges and majors, then reloads the score fields for the
        /// new selection.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e) {
            // BindYx runs before BindZy because the major query reads the college selection that
            // BindYx has just rebuilt.
            this.BindYx();
            this.BindZy();
            this.BindData();
        }

        /// <summary>
        /// A college change keeps the year, so only the majors and fields are reloaded. Group
        /// visibility for this request was already set in Page_Load from the posted values, before
        /// this handler ran.
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.BindZy();
            this.BindData();
        }

        /// <summary>
        /// Handles the visible groups in the fixed order National, Mba, Recommended. Each group is
        /// validated and written before the next one is checked. A failure in a later group
        /// therefore returns after earlier groups are stored, and the success message appears only
        /// when every visible group has been written.
        /// </summary>
        private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            string sql;
            // A major is required because every stored row is keyed by year, college and major.
            if ((MajorDropDown.SelectedValue == "")) {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "专业必须选择！");
                return;
            }
            // Required fields are checked one at a time, and the first empty one stops the save
            // with its own message. The conversion value is not among them and is written as
            // typed.
            if ((NationalExamTable.Visible == true)) {
                if ((NationalFirstExamRatio.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "统考初试成绩系数必须维护");
                    return;
                }
                if ((NationalFirstExamFullScore.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "统考初试成绩满分必须维护");
                    return;
                }
                if ((NationalFirstExamConvertRatio.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "统考初试成绩折算系数必须维护");
                    return;
                }
                if ((NationalMajorTestRatio.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "统考专业课加试成绩系数必须维护");
                    return;
                }
                if ((NationalMajorTestFullScore.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "统考专业课加试成绩满分必须维护");
                    return;
                }
                if ((NationalInterviewRatio.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "统考面试成绩系数必须维护");
                    return;
                }
                if ((NationalInterviewFullScore.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "统考面试成绩满分必须维护");
                    return;
                }
                decimal nationalFirstExamRatio;
                decimal nationalMajorTestRatio;
                decimal nationalInterviewRatio;
                // Only the three ratios are parsed as decimals. Full scores and the convert ratio
                // are stored as the raw text.
                if ((((decimal.TryParse(NationalFirstExamRatio.Text, out nationalFirstExamRatio) == false)
                            || (decimal.TryParse(NationalMajorTestRatio.Text, out nationalMajorTestRatio) == false))
                            || (decimal.TryParse(NationalInterviewRatio.Text, out nationalInterviewRatio) == false))) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "统考成绩系数必须为数字");
                    return;
                }
                // The weights must total exactly 100 in decimal arithmetic. For example, 60 + 10 +
                // 30 passes, while 33.3 + 33.3 + 33.3 = 99.9 fails.
                if ((((nationalFirstExamRatio + nationalMajorTestRatio) + nationalInterviewRatio)
                            != new Decimal(100))) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "统考成绩系数之和不为100");
                    return;
                }
                // '更新数据库
                sql = (" delete from zs_ss_zhcjqz where nd=\'" + SqlEscape(YearDropDown.SelectedValue)
                            + ("\' and yxsh=\'" + SqlEscape(CollegeDropDown.SelectedValue)
                            + ("\' and zydm=\'" + SqlEscape(MajorDropDown.SelectedValue)
                            + "\' and ksfsm=\'21\' ")));
                // The delete and the insert are sent as one batch string, so the row for this key
                // and ksfsm 21 is replaced rather than duplicated. tjbj is always written as '1'.
                sql = (sql + " insert into zs_ss_zhcjqz(nd,yxsh,zydm,ksfsm,cscjxs,zykjscjxs,mscjxs,cscjmf,zykjscjmf,mscjmf,cscjzsxs,zsfs,tjbj) ");
                // Values go in as quoted literals in column order: nd, yxsh, zydm, ksfsm, three
                // ratios, three full scores, convert ratio, conversion value and tjbj. The
                // trailing select of literals supplies exactly one row.
                sql = (sql + (" select \'" + SqlEscape(YearDropDown.SelectedValue)
                            + ("\',\'" + SqlEscape(CollegeDropDown.SelectedValue)
                            + ("\',\'" + SqlEscape(MajorDropDown.SelectedValue)
                            + ("\',\'21\',\'" + SqlEscape(NationalFirstExamRatio.Text)
                            + ("\',\'" + SqlEscape(NationalMajorTestRatio.Text)
                            + ("\',\'" + SqlEscape(NationalInterviewRatio.Text) + "\',")))))));
                sql = (sql + (" \'" + SqlEscape(NationalFirstExamFullScore.Text)
                            + ("\',\'" + SqlEscape(NationalMajorTestFullScore.Text)
                            + ("\',\'" + SqlEscape(NationalInterviewFullScore.Text)
                            + ("\',\'" + SqlEscape(NationalFirstExamConvertRatio.Text)
                            + ("\',\'" + SqlEscape(NationalConversionValue.Text) + "\',\'1\' "))))));
                // Runs before the Mba and Recommended groups are examined.
                new Admissions5.Component.Comm().ExecuteSql(sql);
            }
            // Same checks and write as the National group, but with ksfsm '25'. TableView never
            // shows this table together with the other two, so a save runs either this block or
            // the National block.
            if ((MbaTable.Visible == true)) {
                if ((MbaFirstExamRatio.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "MBA初试成绩系数必须维护");
                    return;
                }
                if ((MbaFirstExamFullScore.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "MBA初试成绩满分必须维护");
                    return;
                }
                if ((MbaFirstExamConvertRatio.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "MBA初试成绩折算系数必须维护");
                    return;
                }
                if ((MbaMajorTestRatio.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "MBA专业课加试成绩系数必须维护");
                    return;
                }
                if ((MbaMajorTestFullScore.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "MBA专业课加试成绩满分必须维护");
                    return;
                }
                if ((MbaInterviewRatio.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "MBA面试成绩系数必须维护");
                    return;
                }
                if ((MbaInterviewFullScore.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "MBA面试成绩满分必须维护");
                    return;
                }
                decimal mbaFirstExamRatio;
                decimal mbaMajorTestRatio;
                decimal mbaInterviewRatio;
                if ((((decimal.TryParse(MbaFirstExamRatio.Text, out mbaFirstExamRatio) == false)
                            || (decimal.TryParse(MbaMajorTestRatio.Text, out mbaMajorTestRatio) == false))
                            || (decimal.TryParse(MbaInterviewRatio.Text, out mbaInterviewRatio) == false))) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "MBA成绩系数必须为数字");
                    return;
                }
                // For example, 70 + 15 + 15 sums to 100 and passes.
                if ((((mbaFirstExamRatio + mbaMajorTestRatio) + mbaInterviewRatio)
                            != new Decimal(100))) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "MBA成绩系数之和不为100");
                    return;
                }
                // '更新数据库
                sql = (" delete from zs_ss_zhcjqz where nd=\'" + SqlEscape(YearDropDown.SelectedValue)
                            + ("\' and yxsh=\'" + SqlEscape(CollegeDropDown.SelectedValue)
                            + ("\' and zydm=\'" + SqlEscape(MajorDropDown.SelectedValue)
                            + "\' and ksfsm=\'25\' ")));
                // Same replace-by-key batch as the National group, but for the ksfsm 25 row.
                sql = (sql + " insert into zs_ss_zhcjqz(nd,yxsh,zydm,ksfsm,cscjxs,zykjscjxs,mscjxs,cscjmf,zykjscjmf,mscjmf,cscjzsxs,zsfs,tjbj) ");
                sql = (sql + (" select \'" + SqlEscape(YearDropDown.SelectedValue)
                            + ("\',\'" + SqlEscape(CollegeDropDown.SelectedValue)
                            + ("\',\'" + SqlEscape(MajorDropDown.SelectedValue)
                            + ("\',\'25\',\'" + SqlEscape(MbaFirstExamRatio.Text)
                            + ("\',\'" + SqlEscape(MbaMajorTestRatio.Text)
                            + ("\',\'" + SqlEscape(MbaInterviewRatio.Text) + "\',")))))));
                sql = (sql + (" \'" + SqlEscape(MbaFirstExamFullScore.Text)
                            + ("\',\'" + SqlEscape(MbaMajorTestFullScore.Text)
                            + ("\',\'" + SqlEscape(MbaInterviewFullScore.Text)
                            + ("\',\'" + SqlEscape(MbaFirstExamConvertRatio.Text)
                            + ("\',\'" + SqlEscape(MbaConversionValue.Text) + "\',\'1\' "))))));
                new Admissions5.Component.Comm().ExecuteSql(sql);
            }
            // This group has only two weights, major test and interview, and they must sum to 100
            // (for example, 40 + 60).
            if ((RecommendedTable.Visible == true)) {
                if ((RecommendedMajorTestRatio.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "推免生专业课加试成绩系数必须维护");
                    return;
                }
                if ((RecommendedMajorTestFullScore.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "推免生专业课加试成绩满分必须维护");
                    return;
                }
                if ((RecommendedInterviewRatio.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "推免生面试成绩系数必须维护");
                    return;
                }
                if ((RecommendedInterviewFullScore.Text == "")) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "推免生面试成绩满分必须维护");
                    return;
                }
                decimal recommendedMajorTestRatio;
                decimal recommendedInterviewRatio;
                if (((decimal.TryParse(RecommendedMajorTestRatio.Text, out recommendedMajorTestRatio) == false)
                            || (decimal.TryParse(RecommendedInterviewRatio.Text, out recommendedInterviewRatio) == false))) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "推免生成绩系数必须为数字");
                    return;
                }
                if (((recommendedMajorTestRatio + recommendedInterviewRatio)
                            != new Decimal(100))) {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "推免生成绩系数之和不为100");
                    return;
                }
                // '更新数据库
                sql = (" delete from zs_ss_zhcjqz where nd=\'" + SqlEscape(YearDropDown.SelectedValue)
                            + ("\' and yxsh=\'" + SqlEscape(CollegeDropDown.SelectedValue)
                            + ("\' and zydm=\'" + SqlEscape(MajorDropDown.SelectedValue)
                            + "\' and ksfsm=\'22\' ")));
                sql = (sql + " insert into zs_ss_zhcjqz(nd,yxsh,zydm,ksfsm,cscjxs,zykjscjxs,mscjxs,cscjmf,zykjscjmf,mscjmf,cscjzsxs,zsfs,tjbj) ");
                // Fixed zeros fill the columns this group does not use: cscjxs gets '0' here, and
                // cscjmf and cscjzsxs get '0' in the next segment.
                sql = (sql + (" select \'" + SqlEscape(YearDropDown.SelectedValue)
                            + ("\',\'" + SqlEscape(CollegeDropDown.SelectedValue)
                            + ("\',\'" + SqlEscape(MajorDropDown.SelectedValue)
                            + ("\',\'22\',\'0\',\'" + SqlEscape(RecommendedMajorTestRatio.Text)
                            + ("\',\'" + SqlEscape(RecommendedInterviewRatio.Text) + "\',"))))));
                // Column order still matches the insert list: cscjmf '0', then the major-test and
                // interview full scores, cscjzsxs '0', the conversion value and tjbj '1'.
                sql = (sql + (" \'0\',\'" + SqlEscape(RecommendedMajorTestFullScore.Text)
                            + ("\',\'" + SqlEscape(RecommendedInterviewFullScore.Text)
                            + ("\',\'0\',\'" + SqlEscape(RecommendedConversionValue.Text) + "\',\'1\' "))));
                new Admissions5.Component.Comm().ExecuteSql(sql);
            }
            // Reached only after every visible group has been validated and written.
            Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "保存成功！");
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load and all control handlers, so none of them would
        /// run without this call.
        /// </summary>
        override protected void OnInit(EventArgs e) {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///设计器支持所需的方法 - 不要使用代码编辑器修改
        ///此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
            this.btnClose.Click += new System.Web.UI.ImageClickEventHandler(this.btnClose_Click);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Reloads every group from the database for the current selection, discarding unsaved
        /// edits.
        /// </summary>
        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e) {
            this.BindData();
        }

        /// <summary>
        /// A major change only reloads the fields. Visibility for the newly posted major was
        /// already chosen in Page_Load.
        /// </summary>
        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.BindData();
        }

    }
}
