/*
 * Lists candidates who have an adjustment record in zs_ss_tjxxb and lets a reviewer approve or
 * revoke the checked ones. On the first request Page_Load fills the year, department and major
 * lists, in that order, and then calls BindData. BindData runs the query from BuildSql, whose
 * filters come from those lists, the search box and PendingRadio, and binds every row to a grid
 * that pages in memory. The page index and the sort expression are kept in the session keys
 * PageKstjbxdcsh_ss and SortKstjbxdcsh_ss, so they survive postbacks and are shared by the paging,
 * sorting and binding handlers. The approve and revoke handlers take candidate numbers from
 * GetChkID, write to zs_ss_tjxxb and zs_sbm, and then rebind the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using Admissions5.Component;
using Microsoft.Web.UI.WebControls;
using Admissions5.SystemFramework;

namespace Web.Retest
{
    /// <summary>
    /// 考生调剂审核。
    /// </summary>
    public class CandidateReviewPage : System.Web.UI.Page
    {
        /// <summary>
        /// Main result grid. GetChkID reads each row's candidate number from cell 1 and its
        /// selection from a template checkbox with ID "chkSel", so the column layout must keep that
        /// cell and that ID.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.DropDownList drpzy;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.TextBox WrittenTotalScore;
        protected System.Web.UI.WebControls.TextBox WrittenCoefficient;
        protected System.Web.UI.WebControls.TextBox InterviewTotalScore;
        protected System.Web.UI.WebControls.TextBox InterviewCoefficient;
        protected System.Web.UI.WebControls.TextBox TotalScore;
        protected System.Web.UI.WebControls.TextBox ExamTotalScoreFinal;
        protected System.Web.UI.WebControls.TextBox ExamCoefficientFinal;
        protected System.Web.UI.WebControls.TextBox ExamTotalScore;
        protected System.Web.UI.WebControls.TextBox ExamCoefficient;
        protected System.Web.UI.WebControls.TextBox ComprehensiveCoefficientFinal;
        protected System.Web.UI.WebControls.TextBox RemarkExtra;
        protected System.Web.UI.WebControls.TextBox ComprehensiveCoefficient;
        protected System.Web.UI.WebControls.TextBox Remark;
        protected System.Web.UI.WebControls.Button btnGx;
        protected System.Web.UI.WebControls.TextBox ComprehensiveTotalScore;
        protected System.Web.UI.WebControls.DataGrid dgData1;
        protected Wuqi.Webdiyer.AspNetPager pager1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.TextBox ExamNumberBox;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox SelAll;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink cmdExit;
        protected System.Web.UI.WebControls.Button ConfirmRetestButton;
        protected System.Web.UI.WebControls.Button CancelRetestButton;
        /// <summary>
        /// BuildSql does not read this radio; only btnshtg_Click does, to refuse approving the
        /// reviewed list again.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton ApprovedRadio;
        /// <summary>
        /// When checked, BuildSql lists rows with shbj '1' and revoking only deletes the adjustment
        /// row. Otherwise it lists rows with shbj '2', and revoking also restores zs_sbm.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton PendingRadio;
        /// <summary>
        /// Its text is stored as shyj on approval, and is handed through the session to the dialog
        /// when a candidate fails the standard.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox ReviewOpinionBox;
        protected System.Web.UI.WebControls.ImageButton ApproveButton;
        protected System.Web.UI.WebControls.ImageButton RevokeButton;
        /// <summary>
        /// When checked, approval stops with a message at the first candidate that fails. When
        /// unchecked, a failing candidate is sent to the TjPgDailog.aspx dialog and the loop goes
        /// on.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chksel;
        /// <summary>
        /// Pager whose 1-based page index is stored in session and read back by BindData.
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;

        /// <summary>
        /// Binds only on the first request; on postbacks the lists keep their view-state selections
        /// and the event handlers rebind the grid.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // The lists must be bound before BindData, because BuildSql reads their selected
                // values.
                BindDrop();
                BindData();
            }
        }

        void BindDrop()
        {
            // Order matters: the department query filters on the selected year, and the major
            // query on both year and department.
            BindNd();
            BindYx();
            BindZy();
        }
        #region 绑定年度
        void BindNd()
        {
            // Union of the years from both tables, with duplicates removed and the newest first;
            // after DataBind the first item, the newest year, is selected.
            YearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDropDown.DataTextField = "nd";
            YearDropDown.DataValueField = "nd";
            YearDropDown.DataBind();
        }
        #endregion

        #region 绑定院系
        /// <summary>
        /// 绑定院系
        /// </summary>
        void BindYx()
        {
            // The session key must exist, even as an empty string, since ToString is called on it.
            // A non-empty value limits the list to departments matching it with LIKE.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + EscapeSql(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + EscapeSql(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();

            }
            else
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='" + EscapeSql(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();

            }
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
            {
                // The blank entry is added only for users without their own department; its empty
                // value makes BuildSql skip the department filter.
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
            }
        }
        #endregion

        #region 绑定专业
        /// <summary>
        /// 绑定专业
        /// </summary>
        void BindZy()
        {
            // Uses the selected department's code; with the blank "--请选择--" department selected,
            // only rows whose yxsh is empty can match.
            drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + EscapeSql(YearDropDown.SelectedValue) + "' and yxsh='" + EscapeSql(drpyx.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            drpzy.DataTextField = "zymc";
            drpzy.DataValueField = "zydm";
            drpzy.DataBind();
            // The leading blank item has an empty value, so BuildSql adds no major filter until a
            // major is chosen.
            drpzy.Items.Insert(0, new ListItem("--请选择--",""));
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        void BindData()
        {
            // Loads the whole result set on every bind; the grid then pages it in memory, and the
            // same row count feeds the label and the pager.
            DataSet ds = new Comm().GetList(BuildSql());
            lblNum.Text = "共:" + ds.Tables[0].Rows.Count + "人";
            this.dgData.PageSize = 10;
            this.pager.PageSize = 10;
            this.pager.RecordCount = ds.Tables[0].Rows.Count;
            // The stored page is 1-based and defaults to 1, as the pager expects; the grid index
            // below subtracts 1 because DataGrid pages start at 0.
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PageKstjbxdcsh_ss"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";
            // Sort text comes from dgData_SortCommand, for example "ksbh" or "ksbh desc"; an empty
            // string leaves the view unsorted.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["SortKstjbxdcsh_ss"], "").ToString();
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PageKstjbxdcsh_ss"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            // A stored page can be out of range after the filters change, for example page 5 when
            // only 12 rows remain, giving 2 pages of 10. DataBind then throws, and the catch moves
            // to the grid's last page and binds again.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }


        }
        #endregion

        #region 转义SQL字符串
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        static string EscapeSql(string value)
        {
            if (value == null)
                return "";
            return value.Replace("'", "''");
        }
        #endregion

        #region  构造查询语句
        string BuildSql()
        {
            string strSQL = "";
            // The two branches build the same column list and filters. They differ only in where
            // the department and major names come from and in the shbj value they require; both
            // also require xndcbj '1'.
            if (PendingRadio.Checked)
            {
                // The xm column becomes an HTML link that opens the candidate's registration page.
                // The doubled quotes are SQL escapes, so the emitted JavaScript contains single
                // quotes.
                strSQL += "select a.nd,a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
                // HTML-escapes the name. '&' is replaced first, so the '&' in the later '&lt;' and
                // '&gt;' is not escaped a second time.
                strSQL += "+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";
                strSQL += "xsmc=(select xsmc from py_xs where xsbh=a.yxsm),";
                strSQL += "zymc=(select mc from py_zy where zydm=a.bkzydm),";
                strSQL += "tjyx=(select xsmc from py_xs where xsbh=b.tjyxsm),";
                strSQL += "tjzy=(select mc from py_zy where zydm=b.tjzydm),";
                strSQL += "b.tjyxsm,b.tjzydm,";
                // Status label: shbj '2' shows the red reviewed text, and any other value,
                // including null, shows the unreviewed text.
                strSQL += "case when isnull(b.shbj,'0')='2' then '<font color=red>己审核' else '未审核' end dczt,";
                strSQL += "pgyy=(select pgyy from zs_ss_pgfsyy where ksbh=a.ksbh),isnull(a.sxbj,'0') sxbj,a.ksfsm,b.shyj from zs_sbm a,";
                strSQL += "zs_ss_tjxxb b where a.ksbh=b.ksbh and a.nd=b.nd";
                // Each filter is added only when its control has a non-empty value, so blank list
                // entries mean "any".
                if (YearDropDown.SelectedValue != "")
                    strSQL += " and a.nd='" + EscapeSql(this.YearDropDown.SelectedValue) + "'";
                if (drpyx.SelectedValue != "")
                    strSQL += " and a.yxsm='" + EscapeSql(this.drpyx.SelectedValue) + "'";
                if (drpzy.SelectedValue != "")
                    strSQL += " and a.bkzydm='" + EscapeSql(this.drpzy.SelectedValue) + "'";
                // One box searches both ways: an exact candidate number, or any name containing
                // the text.
                if (ExamNumberBox.Text.Trim() != "")
                    strSQL += " and (a.ksbh='" + EscapeSql(ExamNumberBox.Text) + "' or a.xm like '%" + EscapeSql(ExamNumberBox.Text) + "%')";
                // Pending list: the adjustment has been requested (shbj '1') but not yet approved.
                strSQL += " and isnull(b.shbj,'0')='1' and isnull(b.xndcbj,'0')='1'";

            }
            else
            {
                strSQL += "select a.nd,a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
                strSQL += "+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";
                // Approval copies tjyxsm and tjzydm into zs_sbm's yxsm and bkzydm. The reviewed
                // list therefore takes the original department and major names from b, while the
                // filters on a.yxsm and a.bkzydm match the target values.
                strSQL += "xsmc=(select xsmc from py_xs where xsbh=b.yxsm),";
                strSQL += "zymc=(select mc from py_zy where zydm=b.bkzydm),";
                strSQL += "tjyx=(select xsmc from py_xs where xsbh=b.tjyxsm),";
                strSQL += "tjzy=(select mc from py_zy where zydm=b.tjzydm),";
                strSQL += "b.tjyxsm,b.tjzydm,";
                strSQL += "case when isnull(b.shbj,'0')='2' then '<font color=red>己审核' else '未审核' end dczt,";
                strSQL += "pgyy=(select pgyy from zs_ss_pgfsyy where ksbh=a.ksbh),isnull(a.sxbj,'0') sxbj,a.ksfsm,b.shyj from zs_sbm a,";
                strSQL += "zs_ss_tjxxb b where a.ksbh=b.ksbh and a.nd=b.nd";
                if (YearDropDown.SelectedValue != "")
                    strSQL += " and a.nd='" + EscapeSql(this.YearDropDown.SelectedValue) + "'";
                if (drpyx.SelectedValue != "")
                    strSQL += " and a.yxsm='" + EscapeSql(this.drpyx.SelectedValue) + "'";
                if (drpzy.SelectedValue != "")
                    strSQL += " and a.bkzydm='" + EscapeSql(this.drpzy.SelectedValue) + "'";
                if (ExamNumberBox.Text.Trim() != "")
                    strSQL += " and (a.ksbh='" + EscapeSql(ExamNumberBox.Text) + "' or a.xm like '%" + EscapeSql(ExamNumberBox.Text) + "%')";
                // Reviewed list: rows that btnshtg_Click has set to shbj '2'.
                strSQL += " and isnull(b.shbj,'0')='2' and isnull(b.xndcbj,'0')='1'";
            }
            return strSQL;
        }
        #endregion

        #region  DataGrid加鼠标颜色
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }
        #endregion

        #region OnInit
        /// <summary>
        ///在此处放置用户代码以初始化页面
        ///InitializeComponent 调用 
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // InitializeComponent attaches the handlers, including Load, and must run before
            // base.OnInit raises the later page events.
            InitializeComponent();
            base.OnInit(e);


        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        ///设计器支持所需的方法。不要使用代码编辑器修改
        ///此方法的内容。 
        /// </summary>
        private void InitializeComponent()
        {
            this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.PendingRadio.CheckedChanged += new System.EventHandler(this.rdoN_CheckedChanged);
            this.ApprovedRadio.CheckedChanged += new System.EventHandler(this.rdoY_CheckedChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.ApproveButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnshtg_Click);
            this.RevokeButton.Click += new System.Web.UI.ImageClickEventHandler(this.btncx_Click);
            this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        /// <summary>
        /// DataGrid 换页
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // Stores the new index under the same session key the pager and BindData use, then
            // rebinds.
            Session["PageKstjbxdcsh_ss"] = e.NewPageIndex;
            BindData();
        }


        #endregion
        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinds with the current filter values.
            BindData();
        }
        #region 选择院系事件
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Majors are rebound first so that BuildSql reads a major list belonging to the newly
            // chosen department.
            BindZy();
            BindData();
        }
        #endregion

        #region 选择专业事件
        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
        #endregion

        #region 选择年度事件
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Reloads the department and major lists for the new year; the grid itself is not
            // rebound here.
            BindYx();
            BindZy();
        }
        #endregion

        #region 换页
        /// <summary>
        /// DataGrid 换页
        /// </summary>
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // AspNetPager indexes are 1-based, which matches the way BindData reads this key.
            Session["PageKstjbxdcsh_ss"] = e.NewPageIndex;
            BindData();
        }
        #endregion

        #region 处理DataGrid排序
        /// <summary>
        /// DataGrid排序处理
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Removes both arrow images from every header before the clicked column gets its new
            // one, so only one column ever shows an arrow.
            for (int i = 0; i < dgData.Columns.Count; i++)
            {
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }
            // Toggle rule: clicking ksbh stores "ksbh" with an up arrow, and clicking it again
            // stores "ksbh desc" with a down arrow. A third click finds "ksbh desc", which does
            // not equal "ksbh", and so returns to ascending.
            if (Tools.IsNull(Session["SortKstjbxdcsh_ss"], "").ToString() == e.SortExpression)
            {
                Session["SortKstjbxdcsh_ss"] = Session["SortKstjbxdcsh_ss"] + " desc";
                //排列图片表示方向
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                Session["SortKstjbxdcsh_ss"] = e.SortExpression;
                //排列图片表示方向
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            // Rebinding applies the new sort text through DefaultView.Sort in BindData.
            BindData();
        }
        #endregion
        #region 得到CheckBox选中值
        /// <summary>
        /// Returns the candidate numbers of the checked rows on the current grid page, joined by
        /// commas. For example, checked rows 1001 and 1003 give "1001,1003"; no checked rows give
        /// "".
        /// </summary>
        string GetChkID()
        {
            int i = 0;
            string str = "";
            //先清空变量
            for (i = 0; i < this.dgData.Items.Count; i++)
            {
                DataGridItem di = this.dgData.Items[i];
                // A row without a control named "chkSel" would make the cast return null and the
                // next line throw.
                CheckBox chk = (CheckBox)di.FindControl("chkSel");
                if (chk.Checked)
                {

                    str += di.Cells[1].Text + ",";
                }

            }
            // Drops the trailing comma left by the loop.
            if (str != "")
                str = str.Substring(0, str.Length - 1);
            return str;
        }
        #endregion


        private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinds with the current filter values.
            BindData();
        }



        private void linkPrint_Click(object sender, System.EventArgs e)
        {
            // Passes the current year, department and major through session to the print page,
            // which the startup script opens in a new window.
            Session["Dyfstzs_nd"] = this.YearDropDown.SelectedValue;
            Session["Dyfstzs_yx"] = this.drpyx.SelectedValue;
            Session["Dyfstzs_zy"] = this.drpzy.SelectedValue;
            this.RegisterStartupScript("1", "<script language=javascript>window.open('Kstjwxdccl_print_ss.aspx')</script>");
        }



        private void rdoN_CheckedChanged(object sender, System.EventArgs e)
        {
            // Switching between pending and reviewed changes the shbj filter in BuildSql, so the
            // grid is rebound.
            BindData();
        }

        private void rdoY_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void btnshtg_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rows in the reviewed list already have shbj '2', so approval only shows a message.
            if (ApprovedRadio.Checked)
            {
                PageCtrl.ShowMessage(this, "该学生己审核通过!");
            }
            else
            {
                string ksfs = "", sxbj = "";
                DataTable dt, dt1;
                DataSet ds;
                string ksbh = "";
                ksbh = GetChkID();

                // Splitting "" gives one empty element, which is why the empty check below runs
                // before any loop.
                string[] ksbharr = ksbh.Split(',');

                if (ksbh == "")
                {
                    Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                }
                else
                {

                    int i;
                    // Both loops check each candidate the same way and differ only in what happens
                    // when a candidate fails.
                    if (chksel.Checked)
                    {
                        for (i = 0; i < ksbharr.Length; i++)
                        {
                            // For each candidate this looks up the exam type code, the sxbj flag,
                            // the scores, the target department and major, and the standard rows
                            // for that target in the selected year.
                            ksfs = new Comm().ExecuteScalar("select ksfsm from zs_sbm where ksbh='" + EscapeSql(ksbharr[i]) + "'").ToString();

                            sxbj = new Comm().ExecuteScalar("select sxbj from zs_sbm where ksbh='" + EscapeSql(ksbharr[i]) + "'").ToString();
                            dt = new Comm().GetList("select zzllcj,wgycj,ywk1cj,ywk2cj,zf from v_zs_ss_cjk where ksbh='" + EscapeSql(ksbharr[i]) + "'").Tables[0];
                            string yxsm = new Comm().ExecuteScalar("select tjyxsm from zs_ss_tjxxb where ksbh='" + EscapeSql(ksbharr[i]) + "'");
                            string zym = new Comm().ExecuteScalar("select tjzydm from zs_ss_tjxxb where ksbh='" + EscapeSql(ksbharr[i]) + "'");
                            dt1 = new Comm().GetList("select * from zs_ss_yxfsbzk where nd='" + EscapeSql(YearDropDown.SelectedValue) + "' and yxsh='" + EscapeSql(yxsm) + "' and zydm='" + EscapeSql(zym) + "'").Tables[0];
                            // For exam type codes 23 and 27 only sxbj decides; the score standard
                            // and the stored procedure are not used.
                            if (ksfs == "23" || ksfs == "27")
                            {
                                if (sxbj == "1")
                                {
                                    // One batch with two statements. It marks the adjustment row
                                    // reviewed with the opinion text, then moves the candidate in
                                    // zs_sbm to the target department and major and sets fsbj and
                                    // tjbj to '1'.
                                    new Comm().ExecuteSql("Update zs_ss_tjxxb set shbj='2',shyj='" + EscapeSql(ReviewOpinionBox.Text) + "' where ksbh='" + EscapeSql(ksbharr[i]) + "' and nd='" + EscapeSql(YearDropDown.SelectedValue) + "' update zs_sbm set yxsm=b.tjyxsm,bkzydm=b.tjzydm,fsbj='1',tjbj='1' from zs_sbm a,zs_ss_tjxxb b where a.ksbh=b.ksbh and a.ksbh='" + EscapeSql(ksbharr[i]) + "' and b.ksbh='" + EscapeSql(ksbharr[i]) + "'");
                                }
                                else
                                {
                                    PageCtrl.ShowMessage(this, "该学生不满足院系复试标准!");
                                    // The return leaves the whole handler. Candidates updated
                                    // earlier in the loop stay updated, the later ones are not
                                    // processed, and the grid is not rebound.
                                    return;
                                }
                            }
                            else
                            {


                                // The procedure runs only when the candidate has scores and the
                                // target major has a standard row; otherwise the message below is
                                // shown and processing stops.
                                if (dt.Rows.Count > 0 && dt1.Rows.Count > 0)
                                {
                                    SqlParameter[] params1 = new SqlParameter[3];
                                    params1[0] = new SqlParameter("@ksbh", SqlDbType.VarChar);
                                    params1[1] = new SqlParameter("@yxsh", SqlDbType.VarChar);
                                    params1[2] = new SqlParameter("@zydm", SqlDbType.VarChar);
                                    params1[0].Value = ksbharr[i];
                                    params1[1].Value = yxsm;
                                    params1[2].Value = zym;
                                    ds = new Comm().ExecuteStored("p_yzfsbz_ss_proc", params1);
                                    // The first cell of the procedure's first result row decides:
                                    // "0" means the candidate fails the standard. The procedure
                                    // must return at least one row.
                                    if (ds.Tables[0].Rows[0][0].ToString() == "0")
                                    {
                                        PageCtrl.ShowMessage(this, "该学生不满足院系复试标准!");
                                        return;
                                    }
                                }
                                else
                                {
                                    PageCtrl.ShowMessage(this, "该专业的复试标准没有维护或没有该学生的初试成绩!");
                                    return;
                                }

                                // Reached only when the candidate passed the standard; same
                                // two-statement update as for the other exam types.
                                new Comm().ExecuteSql("Update zs_ss_tjxxb set shbj='2',shyj='" + EscapeSql(ReviewOpinionBox.Text) + "' where ksbh='" + EscapeSql(ksbharr[i]) + "' and nd='" + EscapeSql(YearDropDown.SelectedValue) + "' update zs_sbm set yxsm=b.tjyxsm,bkzydm=b.tjzydm,fsbj='1',tjbj='1' from zs_sbm a,zs_ss_tjxxb b where a.ksbh=b.ksbh and a.ksbh='" + EscapeSql(ksbharr[i]) + "' and b.ksbh='" + EscapeSql(ksbharr[i]) + "'");
                            }
                        }
                    }
                    else
                    {
                        // This loop never stops on a failed standard; such candidates go to the
                        // dialog, and missing scores or standards still end the handler.
                        for (i = 0; i < ksbharr.Length; i++)
                        {
                            ksfs = new Comm().ExecuteScalar("select ksfsm from zs_sbm where ksbh='" + EscapeSql(ksbharr[i]) + "'").ToString();

                            sxbj = new Comm().ExecuteScalar("select sxbj from zs_sbm where ksbh='" + EscapeSql(ksbharr[i]) + "'").ToString();
                            dt = new Comm().GetList("select zzllcj,wgycj,ywk1cj,ywk2cj from v_zs_ss_cjk where ksbh='" + EscapeSql(ksbharr[i]) + "'").Tables[0];
                            string yxsm = new Comm().ExecuteScalar("select tjyxsm from zs_ss_tjxxb where ksbh='" + EscapeSql(ksbharr[i]) + "'");
                            string zym = new Comm().ExecuteScalar("select tjzydm from zs_ss_tjxxb where ksbh='" + EscapeSql(ksbharr[i]) + "'");
                            dt1 = new Comm().GetList("select * from zs_ss_yxfsbzk where nd='" + EscapeSql(YearDropDown.SelectedValue) + "' and yxsh='" + EscapeSql(yxsm) + "' and zydm='" + EscapeSql(zym) + "'").Tables[0];
                            if (ksfs == "23" || ksfs == "27")
                            {
                                if (sxbj == "1")
                                {
                                    new Comm().ExecuteSql("Update zs_ss_tjxxb set shbj='2',shyj='" + EscapeSql(ReviewOpinionBox.Text) + "' where ksbh='" + EscapeSql(ksbharr[i]) + "' and nd='" + EscapeSql(YearDropDown.SelectedValue) + "' update zs_sbm set yxsm=b.tjyxsm,bkzydm=b.tjzydm,fsbj='1',tjbj='1' from zs_sbm a,zs_ss_tjxxb b where a.ksbh=b.ksbh and a.ksbh='" + EscapeSql(ksbharr[i]) + "' and b.ksbh='" + EscapeSql(ksbharr[i]) + "'");
                                }
                                else
                                {
                                    // The session keys hand the candidate, opinion and year to
                                    // TjPgDailog.aspx. Each failing candidate overwrites them, so
                                    // if two fail, only the second one's values remain when the
                                    // dialogs read the session.
                                    Session["ksbh_fsqd"] = ksbharr[i].ToString();
                                    Session["shyj_fsqd"] = ReviewOpinionBox.Text;
                                    Session["nd_fsqd"] = YearDropDown.SelectedValue;
                                    string scritp;
                                    scritp = "TjPgDailog.aspx?ksbh=" + ksbharr[i];
                                    // The script is written into the response and opens a modal
                                    // dialog per failing candidate; this candidate's update is not
                                    // run here.
                                    Response.Write("<script language=javascript>window.showModalDialog('" + scritp + "','window','dialogWidth:520px;dialogHeight:150px;help:no;status:no;top:50;left:50')</script>");
                                }
                            }
                            else
                            {

                                if (dt.Rows.Count > 0 && dt1.Rows.Count > 0)
                                {
                                    SqlParameter[] params1 = new SqlParameter[3];
                                    params1[0] = new SqlParameter("@ksbh", SqlDbType.VarChar);
                                    params1[1] = new SqlParameter("@yxsh", SqlDbType.VarChar);
                                    params1[2] = new SqlParameter("@zydm", SqlDbType.VarChar);
                                    params1[0].Value = ksbharr[i];
                                    params1[1].Value = yxsm;
                                    params1[2].Value = zym;
                                    ds = new Comm().ExecuteStored("p_yzfsbz_ss_proc", params1);
                                    if (ds.Tables[0].Rows[0][0].ToString() == "0")
                                    {
                                        Session["ksbh_fsqd"] = ksbharr[i].ToString();
                                        Session["ksbh_fsqd"] = ksbharr[i].ToString();
                                        Session["shyj_fsqd"] = ReviewOpinionBox.Text;
                                        Session["nd_fsqd"] = YearDropDown.SelectedValue;
                                        string scritp;
                                        scritp = "TjPgDailog.aspx?ksbh=" + ksbharr[i];
                                        Response.Write("<script language=javascript>window.showModalDialog('" + scritp + "','window','dialogWidth:520px;dialogHeight:150px;help:no;status:no;top:50;left:50')</script>");
                                        // Skips the approval update for this candidate and moves
                                        // on to the next.
                                        continue;

                                    }
                                }
                                else
                                {
                                    // Missing scores or a missing standard still end the whole
                                    // handler, as in the strict loop.
                                    PageCtrl.ShowMessage(this, "该专业的复试标准没有维护或没有该学生的初试成绩!");
                                    return;
                                }
                                new Comm().ExecuteSql("Update zs_ss_tjxxb set shbj='2',shyj='" + EscapeSql(ReviewOpinionBox.Text) + "' where ksbh='" + EscapeSql(ksbharr[i]) + "' and nd='" + EscapeSql(YearDropDown.SelectedValue) + "' update zs_sbm set yxsm=b.tjyxsm,bkzydm=b.tjzydm,fsbj='1',tjbj='1' from zs_sbm a,zs_ss_tjxxb b where a.ksbh=b.ksbh and a.ksbh='" + EscapeSql(ksbharr[i]) + "' and b.ksbh='" + EscapeSql(ksbharr[i]) + "'");
                            }
                        }
                    }
                    // Rebinds once after all candidates, so approved rows move from the pending
                    // list to the reviewed one.
                    this.BindData();
                }
            }
        }





        /// <summary>
        /// Revokes the checked candidates; what is undone depends on which list is shown.
        /// </summary>
        private void btncx_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string ksbh = "";
            ksbh = GetChkID();
            string[] ksbharr = ksbh.Split(',');
            // An empty selection would split into one empty number, so the loop runs only when
            // something is checked.
            if (ksbh == "")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {
                for (int i = 0; i < ksbharr.Length; i++)
                {
                    if (PendingRadio.Checked)
                    {
                        // Pending rows never changed zs_sbm, so deleting the adjustment request is
                        // enough.
                        new Comm().ExecuteSql("Delete from zs_ss_tjxxb where ksbh='" + EscapeSql(ksbharr[i].ToString()) + "'");
                    }
                    else
                    {
                        // Restores the department and major saved in the adjustment row and clears
                        // fsbj, pgbj and tjbj. This must run before the delete below, because it
                        // reads those values from b.
                        new Comm().ExecuteSql("update zs_sbm set yxsm=b.yxsm,bkzydm=b.bkzydm,fsbj='0',pgbj='0',tjbj='0' from zs_sbm a,zs_ss_tjxxb b where a.ksbh=b.ksbh and a.ksbh='" + EscapeSql(ksbharr[i]) + "' and b.ksbh='" + EscapeSql(ksbharr[i]) + "'");
                        // Removes the adjustment row and the candidate's zs_ss_pgfsyy entry in one
                        // batch.
                        new Comm().ExecuteSql("Delete from zs_ss_tjxxb where ksbh='" + EscapeSql(ksbharr[i].ToString()) + "' Delete from zs_ss_pgfsyy where ksbh='" + EscapeSql(ksbharr[i].ToString()) + "'");
                    }
                }
                BindData();
                // Clears the select-all box so the rebound page starts with nothing selected.
                SelAll.Checked = false;
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "提交成功!");

            }
        }
    }
}
