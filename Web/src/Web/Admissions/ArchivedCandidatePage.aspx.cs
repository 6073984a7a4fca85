/*
 * Lists admitted candidates for a chosen year and lets staff mark each one as archived or not. On
 * first load the page fills the year, college, major and exam-type drop-downs, then binds the grid
 * from a SQL query built from those filters and the two radio buttons. Paging and sort state live
 * in Session keys "bjksda_ss" and "Sortbjksda" rather than ViewState. Every filter change, page
 * change, sort or grid command rebuilds the query and rebinds the grid through binddata, and grid
 * commands write the archive flag back to zs_ss_lqb.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;


namespace Web.Admissions {
    public class ArchivedCandidatePage : System.Web.UI.Page {
        protected System.Web.UI.WebControls.ImageButton Ibselect;
        protected System.Web.UI.WebControls.Label RecordCountLabel;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.Label ExamineeNumberLabel;
        protected System.Web.UI.WebControls.DropDownList ExamTypeList;
        protected System.Web.UI.WebControls.DropDownList MajorList;
        protected System.Web.UI.WebControls.DropDownList CollegeList;
        protected System.Web.UI.WebControls.DropDownList YearList;
        protected System.Web.UI.WebControls.TextBox ExamineeNumberBox;
        protected string sFileName;
        protected string sUploadPath;
        protected System.Web.UI.WebControls.RadioButton ArchivedRadio;
        protected System.Web.UI.WebControls.RadioButton UnarchivedRadio;
        /// <summary>
        /// Read from zs_dwxx on every request, after binding has run, so no binding method in this
        /// class depends on it.
        /// </summary>
        protected string Year;

        private void Page_Load(object sender, System.EventArgs e) {
            if (!Page.IsPostBack) {
                BindDrop();
                binddata();

            }
            Comm comm = new Comm();
            // Runs on postbacks too; a null scalar becomes an empty string through Tools.IsNull.
            Year = Tools.IsNull(comm.ExecuteScalar("select zsnd from zs_dwxx "), "").ToString();
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes "".
        /// </summary>
        private static string SqlText(string value) {
            if (value == null) {
                return "";
            }
            return value.Replace("'", "''");
        }

        #region 绑定下拉菜单的值

        /// <summary>
        /// Order matters: the college query reads YearList.SelectedValue, and the major query reads
        /// both CollegeList and YearList, so the year list must be bound first.
        /// </summary>
        private void BindDrop() {
            BindNd();
            yxzydata();
            zydata();
            BindKsfs();
        }
        private void BindNd() {
            //绑定年度菜单
            Comm comm = new Comm();
            // The union adds the current zsnd from zs_dwxx even when no zs_ss_lqb rows exist for
            // it yet, and the descending order selects the newest year by default.
            YearList.DataSource = comm.GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearList.DataTextField = "nd";
            YearList.DataValueField = "nd";
            YearList.DataBind();


        }
        private void yxzydata() {
            Comm comm = new Comm();
            string sUserYx = Tools.IsNull(comm.ExecuteScalar("select * from zs_ss_yxsh where nd='" + SqlText(YearList.SelectedValue) + "' and yxsh='" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'"), "").ToString();

            // With a college set in Session, both branches bind only colleges whose yxsh matches
            // that value for the selected year; only the first branch orders them.
            if (!(Session["Zsgl_LoginUserYx"].ToString() == "")) {
                if (!(Session["Zsgl_LoginUserYx"].ToString() == sUserYx)) {
                    CollegeList.DataSource = comm.GetList("select * from zs_ss_yxsh where  nd='" + SqlText(YearList.SelectedValue) + "' and yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' order by yxsh").Tables[0].DefaultView;
                    CollegeList.DataTextField = "yxmc";
                    CollegeList.DataValueField = "yxsh";
                    CollegeList.DataBind();
                }
                else {

                    CollegeList.DataSource = comm.GetList("select * from zs_ss_yxsh where   nd='" + SqlText(YearList.SelectedValue) + "' and yxsh  like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'").Tables[0].DefaultView;
                    CollegeList.DataTextField = "yxmc";
                    CollegeList.DataValueField = "yxsh";
                    CollegeList.DataBind();
                }
            }
            else {
                CollegeList.DataSource = comm.GetList("select * from zs_ss_yxsh  where nd='" + SqlText(YearList.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                CollegeList.DataTextField = "yxmc";
                CollegeList.DataValueField = "yxsh";
                CollegeList.DataBind();
            }
            // The "--请选择--" placeholder with empty value is added only for users without a college
            // in Session, and BuildSQL skips the college filter on an empty value.
            if (Session["Zsgl_LoginUserYx"].ToString() == "") {
                CollegeList.Items.Insert(0, new ListItem("--请选择--", ""));
            }
        }
        private void zydata() {
            // Depends on CollegeList already being bound; with the placeholder selected the query
            // gets yxsh='' and the list holds just the placeholder.
            MajorList.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where yxsh='" + SqlText(CollegeList.SelectedValue) + "' and nd='" + SqlText(YearList.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            MajorList.DataTextField = "zymc";
            MajorList.DataValueField = "zydm";
            MajorList.DataBind();
            MajorList.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        private void BindKsfs() {
            ExamTypeList.DataSource = new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
            ExamTypeList.DataTextField = "ksfs";
            ExamTypeList.DataValueField = "ksfsm";
            ExamTypeList.DataBind();
            ExamTypeList.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #endregion


        private void binddata() {
            // Column 6 is shown for archived rows and column 7 for unarchived ones; if neither
            // radio is checked the columns keep their previous visibility.
            if (ArchivedRadio.Checked) {
                dgData.Columns[6].Visible = true;
                dgData.Columns[7].Visible = false;
            }
            if (UnarchivedRadio.Checked) {
                dgData.Columns[6].Visible = false;
                dgData.Columns[7].Visible = true;
            }
            DataSet ds = new Comm().GetList(BuildSQL());
            dgData.PageSize = 10;
            pager.PageSize = 10;
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // Session stores a 1-based page number, defaulting to 1, which the pager uses
            // directly.
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["bjksda_ss"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

            // Session holds a sort expression such as "xm" or "xm desc" set by dgData_SortCommand;
            // an empty string leaves the view unsorted.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortbjksda"], "").ToString();
            // The DataGrid is 0-based, so the stored page is reduced by one.
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["bjksda_ss"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            try {
                dgData.DataBind();
            }
            catch {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }



        }
        /// <summary>
        /// Builds the candidate query: only rows with lqbj '1' or '2', lqzt '1' and the selected
        /// year, plus the bydwm/kslym exclusion, then adds each non-empty filter with AND.
        /// </summary>
        private string BuildSQL() {
            string strSql;
            strSql = "select a.ksbh,";
            strSql = strSql + "  a.xm,a.yxsm,e.mc zymc,c.yxmc as xsmc,b.ksly,d.lqlbmc as lqlb,a.bydwm, ";
            strSql = strSql + "isnull(a.blzgnx,'') blzgnx from zs_ss_lqb a left join dm_ksly b on a.kslym=b.kslym";
            strSql = strSql + " left join zs_ss_yxsh c on a.yxsm=c.yxsh and a.nd=c.nd";
            strSql = strSql + " left join dm_lqlb d on a.lqlbm=d.lqlbm";
            strSql = strSql + " left join py_zy e on a.zydm=e.zydm";
            strSql = strSql + " where (a.lqbj='1' or a.lqbj='2')    and a.lqzt='1'  and a.nd='" + SqlText(YearList.SelectedValue) + "' and (a.bydwm<>'10681'  or (a.bydwm='10681' and a.kslym<>'5')) ";
            if (!(ExamineeNumberBox.Text.Trim() == "")) {
                // One text box matches either an exact ksbh or any name containing the text.
                strSql = strSql + " and (a.ksbh='" + SqlText(ExamineeNumberBox.Text) + "' or a.xm like '%" + SqlText(ExamineeNumberBox.Text) + "%')";
            }
            if (!(CollegeList.SelectedValue == "")) {
                strSql = strSql + " and a.yxsm='" + SqlText(CollegeList.SelectedValue) + "'";
            }
            if (!(MajorList.SelectedValue == "")) {
                strSql = strSql + " and a.zydm='" + SqlText(MajorList.SelectedValue) + "'";
            }
            if (!(ExamTypeList.SelectedValue == "")) {
                strSql = strSql + " and  a.ksfsm='" + SqlText(ExamTypeList.SelectedValue) + "'";
            }
            if (ArchivedRadio.Checked) {
                // isnull maps a missing dasdbj to 0, so a row whose flag was set to null appears
                // in the unarchived list.
                strSql += " and isnull(a.dasdbj,0)='1'  ";
            }
            if (UnarchivedRadio.Checked) {
                strSql += " and isnull(a.dasdbj,0)='0'  ";
            }

            return strSql;
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) {
            // ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
            // highlight.
            if (e.Item.ItemIndex >= 0) {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");

            }
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e) {

            zydata();
            binddata();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
            // The grid reports a 0-based index, so one is added to match the 1-based Session
            // value.
            Session["bjksda_ss"] = e.NewPageIndex + 1;
            binddata();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) {
            // The pager's index is stored as given, since binddata feeds the same value straight
            // back into pager.CurrentPageIndex.
            Session["bjksda_ss"] = e.NewPageIndex;
            binddata();
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) {

            // Strips any arrow image from every header first, so only the clicked column shows
            // one.
            for (int i = 0; i < dgData.Columns.Count; i++) {
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }
            // Toggle trace: clicking "xm" stores "xm" with an up arrow; clicking it again stores
            // "xm desc" with a down arrow; a third click no longer equals "xm", so it resets to
            // "xm" ascending.
            if (Tools.IsNull(Session["Sortbjksda"], "").ToString() == e.SortExpression) {
                Session["Sortbjksda"] = Session["Sortbjksda"] + " desc";
                for (int i = 0; i < dgData.Columns.Count; i++) {
                    if (dgData.Columns[i].SortExpression == e.SortExpression) {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else {
                Session["Sortbjksda"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++) {
                    if (dgData.Columns[i].SortExpression == e.SortExpression) {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            binddata();
        }


        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e) {
            binddata();
        }

        private void Ibselect_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            binddata();
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load and control handlers are
        /// attached before those events fire.
        /// </summary>
        override protected void OnInit(EventArgs e) {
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
        private void InitializeComponent() {


            this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.CollegeList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.MajorList.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.Ibselect.Click += new System.Web.UI.ImageClickEventHandler(this.Ibselect_Click);
            this.ArchivedRadio.CheckedChanged += new System.EventHandler(this.rdbysd_CheckedChanged);
            this.UnarchivedRadio.CheckedChanged += new System.EventHandler(this.rdbwsd_CheckedChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.SortCommand += new  System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// A new year changes which colleges and majors exist, so both lists are rebuilt before the
        /// grid.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e) {
            yxzydata();
            zydata();
            binddata();
        }

        /// <summary>
        /// Same refresh as a college change: majors are rebuilt for the new college, then the grid.
        /// </summary>
        private void drpyx_SelectedIndexChanged_1(object sender, System.EventArgs e) {
            zydata();
            binddata();
        }

        /// <summary>
        /// Same refresh as a major change: only the grid is rebound.
        /// </summary>
        private void drpzy_SelectedIndexChanged_1(object sender, System.EventArgs e) {
            binddata();
        }

        /// <summary>
        /// Uses the first cell's text as the ksbh key and clears dasdbj to null, which the
        /// unarchived filter treats as 0, so the row moves out of the archived list.
        /// </summary>
        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            string strSql = " update zs_ss_lqb set dasdbj=null  where nd='" + SqlText(YearList.SelectedValue) + "'and ksbh='" + SqlText(e.Item.Cells[0].Text) + "'";
            new Comm().ExecuteSql(strSql);
            binddata();
        }

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            // Sets dasdbj to '1' for the same year and ksbh, so after rebinding the row shows only
            // under the archived filter.
            string strSql = " update zs_ss_lqb set dasdbj='1' where nd='" + SqlText(YearList.SelectedValue) + "'and ksbh='" + SqlText(e.Item.Cells[0].Text) + "'";
            new Comm().ExecuteSql(strSql);
            binddata();
        }

        /// <summary>
        /// Either radio change rebinds, which also swaps the visible column 6/7.
        /// </summary>
        private void rdbysd_CheckedChanged(object sender, System.EventArgs e) {
            binddata();
        }

        private void rdbwsd_CheckedChanged(object sender, System.EventArgs e) {
            binddata();
        }


    }
}
