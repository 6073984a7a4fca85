/*
 * Lists examinee records from zs_ss_tjxxb whose drbj flag is '1', filtered by year, college, major
 * and an examinee number or name, with paging, sorting, deletion and hand-offs to edit and print
 * pages. Page_Load first applies per-college feature switches, then on the first request fills the
 * three cascading drop-downs and binds the grid. Later postbacks reach event handlers that rebind
 * through BindData. The current page number and sort expression live in the session keys
 * PageLrtjks_ss and SortLrtjks_ss, so they persist across requests and are shared by the DataGrid
 * and the AspNetPager.
 */
#region

using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

#endregion

namespace Web.Retest
{
    public class ExamineeStatisticsPage : Page
    {
        protected DataGrid dgData;
        protected HtmlInputImage Image3;
        protected Label lblNum;
        protected DropDownList CollegeDropDown;
        protected DropDownList MajorDropDown;
        protected LinkButton cmdRefresh;
        protected HtmlInputImage Image2;
        protected TextBox SubmittedTotalScore;
        protected TextBox SubmittedStudentCount;
        protected TextBox InterviewTotalScore;
        protected TextBox InterviewStudentCount;
        protected TextBox AdmissionScore;
        protected TextBox ExtraTotalScore;
        protected TextBox ExtraStudentCount;
        protected TextBox ExtraScore;
        protected TextBox ExtraStudents;
        protected TextBox TotalStudentCount;
        protected TextBox PendingTotal;
        protected TextBox TotalStudents;
        protected TextBox Remark;
        protected Button btnGx;
        protected TextBox TotalScore;
        protected DataGrid dgData1;
        protected Wuqi.Webdiyer.AspNetPager pager1;
        protected HyperLink lnkExit;
        protected TextBox ExamineeNumberBox;
        protected DropDownList YearDropDown;
        protected HtmlInputImage Image1;
        protected LinkButton cmdAdd;
        protected HyperLink cmdExit;
        protected HtmlInputCheckBox SelAll;
        protected LinkButton cmdPint;
        protected LinkButton btnPrint;
        protected CheckBox DuplicateOnlyCheckBox;
        protected Label DuplicateNoticeLabel;
        protected Wuqi.Webdiyer.AspNetPager pager;
        /// <summary>
        /// Set by Gnkfsz on each request when the czzt switch is "0" and read by
        /// dgData_ItemDataBound. It is not persisted, so it is recomputed on every load before any
        /// handler rebinds the grid.
        /// </summary>
        private bool czztClosed;

        /// <summary>
        /// Gnkfsz runs on every request, postbacks included, so the switches are enforced before
        /// any event handler. Drop-downs and grid are bound only on the first request; afterwards
        /// view state holds them until a handler rebinds.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            Gnkfsz();
            if (!Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }

        /// <summary>
        /// Reads the switch row for this feature and the logged-in user's college; only the first
        /// row counts. An empty college value means an unrestricted user, and no switch is checked.
        /// </summary>
        private void Gnkfsz()
        {
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                DataTable dt = new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S5sglrwxdr' and yxsh='" + Session["Zsgl_LoginUserYx"].ToString() + "'").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // syzt "0" blocks the page entirely: a message is shown, the browser is sent
                    // back, and Response.End stops processing so no handler runs.
                    if (dt.Rows[0]["syzt"].ToString() == "0")
                    {
                        PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
                        Response.Write("<script language=javascript>history.back();</script>");
                        Response.End();
                    }
                    else if (dt.Rows[0]["czzt"].ToString() == "0")
                    {
                        SelAll.Disabled = true;
                        cmdAdd.Enabled = false;
                        czztClosed = true;
                        // On the first request the grid is not yet bound, so this loop finds no
                        // rows. It only affects rows restored from view state on postbacks, and
                        // czztClosed covers rows bound later.
                        foreach (DataGridItem dgi in dgData.Items)
                        {
                            LinkButton lb4 = (LinkButton)dgi.FindControl("Linkbutton4");
                            LinkButton lb5 = (LinkButton)dgi.FindControl("Linkbutton5");
                            lb4.Visible = false;
                            lb5.Visible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The order matters: the college query uses the selected year, and the major query uses
        /// the selected college.
        /// </summary>
        private void BindDrop()
        {
            BindNd();
            BindYx();
            BindZy();
        }

        private void BindNd()
        {
            Comm cm = new Comm();
            // Years come from both zs_sbm and zs_dwxx, with duplicates removed by the union and
            // the newest first, so the first item (the default selection) is the latest year.
            YearDropDown.DataSource = cm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDropDown.DataTextField = "nd";
            YearDropDown.DataValueField = "nd";
            YearDropDown.DataBind();
        }

        /// <summary>
        /// A college-bound user sees only rows matching their own college code, with no
        /// placeholder. That college is auto-selected, and BindZy and BindData filter by it. Other
        /// users get every college for the year plus a leading placeholder whose empty value means
        /// no college filter.
        /// </summary>
        private void BindYx()
        {
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                CollegeDropDown.DataSource =
                    new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' and nd='" + SqlLiteral(YearDropDown.SelectedValue) +
                                       "' order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }
            else
            {
                CollegeDropDown.DataSource =
                    new Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlLiteral(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }
            if (Session["Zsgl_LoginUserYx"].ToString() == "") CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }


        /// <summary>
        /// The placeholder with an empty value is always inserted first, so after any rebind the
        /// major filter is cleared. Example: choosing a new college shows all of its majors until
        /// one is picked.
        /// </summary>
        private void BindZy()
        {
            MajorDropDown.DataSource =
                new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + SqlLiteral(YearDropDown.SelectedValue) + "' and yxsh='" + SqlLiteral(CollegeDropDown.SelectedValue) +
                                   "' order by zydm").Tables[0].DefaultView;
            MajorDropDown.DataTextField = "zymc";
            MajorDropDown.DataValueField = "zydm";
            MajorDropDown.DataBind();
            MajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// The duplicate check spans the whole table regardless of the current filters. When any
        /// ksbh repeats, the duplicate-only checkbox and notice appear and grid column 12 is
        /// hidden. The checkbox is ticked only on the first request, so a user's later unticking is
        /// kept.
        /// </summary>
        private void BindData()
        {
            DataTable dtj = new Comm().GetList(" select * from zs_ss_tjxxb where ksbh in (select ksbh from zs_ss_tjxxb group by ksbh having count(*)>1) ").Tables[0];
            if (dtj.Rows.Count > 0)
            {
                DuplicateOnlyCheckBox.Visible = true;
                dgData.Columns[12].Visible = false;
                DuplicateNoticeLabel.Visible = true;
                if (!Page.IsPostBack) DuplicateOnlyCheckBox.Checked = true;
            }
            else
            {
                DuplicateOnlyCheckBox.Visible = false;
                dgData.Columns[12].Visible = true;
                DuplicateNoticeLabel.Visible = false;
                DuplicateOnlyCheckBox.Checked = false;
            }
            // Builds the name column as a link that opens the view page for the row's ksbh in a
            // new window.
            string strSql = @"select nd,tjksbh,
'<a href=# onclick=javascript:window.open(''../fsgl/kstjxx_ss.aspx?ksbh='+a.ksbh+'&Action=view'','''','''') >'";
            // Escapes & before < and >; the reverse order would turn the "&lt;" produced for "<"
            // into "&amp;lt;".
            strSql += @"+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";
            // The descriptive columns are looked up by correlated subqueries against code tables;
            // a missing code yields NULL rather than dropping the row.
            strSql += @"ybkdw=(select top 1 dwmc from zs_yzdw where dwdm=a.bkdwdm),";
            strSql += @"ybkzy=(select zymc from zs_zyk where zydm=a.bkzydm),";
            strSql += @"tjyx=(select xsmc from py_xs where xsbh=a.tjyxsm),";
            strSql += @"tjzy=(select mc from py_zy where zydm=a.tjzydm),a.tjzydm,";
            strSql += @"bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),";
            strSql +=
                @"ksly=(select ksly from dm_ksly where kslym=a.kslym),shbj from zs_ss_tjxxb a where 1=1";
            if (YearDropDown.SelectedValue != "")
                strSql = strSql + " and a.nd='" + SqlLiteral(YearDropDown.SelectedValue) + "'";
            if (CollegeDropDown.SelectedValue != "")
                strSql = strSql + " and a.tjyxsm='" + SqlLiteral(CollegeDropDown.SelectedValue) + "'";
            if (MajorDropDown.SelectedValue != "")
                strSql = strSql + " and a.tjzydm='" + SqlLiteral(MajorDropDown.SelectedValue) + "'";

            // The number box matches either an exact ksbh or any part of the name. Example: "12"
            // finds ksbh "12" and every name containing "12". The trimmed text decides whether to
            // filter, but the untrimmed text is used in the query.
            if (ExamineeNumberBox.Text.Trim() != "")
            {
                string examineeNumber = ExamineeNumberBox.Text.Replace("'", "''");
                strSql = strSql + " and (a.ksbh='" + examineeNumber + "' or a.xm like '%" + examineeNumber + "%')";
            }
            // isnull maps a NULL drbj to '0', so rows without the flag are excluded.
            strSql += " and isnull(a.drbj,'0')='1'";
            // The ORDER BY is appended only here and ends the statement, so any further filter
            // must be added before this line.
            if (DuplicateOnlyCheckBox.Checked) strSql += " and a.ksbh in (select ksbh from zs_ss_tjxxb group by ksbh having count(*)>1)  order by a.ksbh";
            DataSet G_DS = new Comm().GetList(strSql);
            dgData.PageSize = 10;

            pager.PageSize = 10;
            pager.RecordCount = G_DS.Tables[0].Rows.Count;
            // The session page number is 1-based and defaults to 1. The DataGrid below needs it
            // 0-based, hence the minus one.
            pager.CurrentPageIndex = int.Parse((Tools.IsNull(Session["PageLrtjks_ss"], "1")).ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize + "</b></font>条记录";
            // The session sort is a column expression, optionally followed by " desc" (see
            // dgData_SortCommand). An empty value leaves the query order.
            G_DS.Tables[0].DefaultView.Sort = ((Tools.IsNull(Session["SortLrtjks_ss"], ""))).ToString();
            dgData.CurrentPageIndex = int.Parse((Tools.IsNull(Session["PageLrtjks_ss"], "1")).ToString()) - 1;
            dgData.DataSource = G_DS.Tables[0].DefaultView;
            // If the stored page is past the end, for example after deleting the only row on the
            // last page or narrowing a filter, binding throws. The grid then falls back to the
            // last existing page.
            try { dgData.DataBind(); }
            catch { dgData.CurrentPageIndex = dgData.PageCount - 1; dgData.DataBind(); }
        }

        /// <summary>
        /// Rows with ItemIndex below zero are header, footer and pager rows and get no hover
        /// colours. A false result from the delete confirmation cancels the postback, so no row is
        /// deleted.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            //添加对话框
            LinkButton delButton = (LinkButton) e.Item.FindControl("Linkbutton5");
            if (delButton != null)
                delButton.Attributes.Add("onclick", "return confirm('确定删除此该学生信息吗?')");
        }

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///        设计器支持所需的方法 - 不要使用代码编辑器修改
        ///        此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            YearDropDown.SelectedIndexChanged += new EventHandler(drpnd_SelectedIndexChanged);
            CollegeDropDown.SelectedIndexChanged += new EventHandler(drpyx_SelectedIndexChanged);
            MajorDropDown.SelectedIndexChanged += new EventHandler(drpzy_SelectedIndexChanged);
            DuplicateOnlyCheckBox.CheckedChanged += new EventHandler(chkdg_CheckedChanged);
            cmdPint.Click += new EventHandler(cmdPint_Click);
            btnPrint.Click += new EventHandler(btnPrint_Click);
            cmdAdd.Click += new EventHandler(cmdAdd_Click);
            dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
            dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
            dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
            dgData.UpdateCommand += new DataGridCommandEventHandler(dgData_UpdateCommand);
            dgData.DeleteCommand += new DataGridCommandEventHandler(dgData_DeleteCommand);
            dgData.ItemDataBound += new DataGridItemEventHandler(dgData_ItemDataBound);
            pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
            Image1.ServerClick += new ImageClickEventHandler(Image1_ServerClick);
            cmdRefresh.Click += new EventHandler(cmdRefresh_Click);
            Load += new EventHandler(Page_Load);
        }

        #endregion

        /// <summary>
        /// Stores the new index in the same session key that pager_PageChanged writes and BindData
        /// reads.
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            Session["PageLrtjks_ss"] = e.NewPageIndex;
            BindData();
        }

        /// <summary>
        /// Sends the browser to the page's own path with a plain GET, so the next load is a first
        /// request and the drop-downs and grid are rebuilt. The session page and sort keys are
        /// kept.
        /// </summary>
        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void Image3_ServerClick(object sender, ImageClickEventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Majors are rebound before the data, so the grid shows all majors of the newly chosen
        /// college.
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindZy();
            BindData();
        }

        private void drpzy_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

     

        /// <summary>
        /// The cell indexes depend on the grid's column layout. Changing column order changes which
        /// values reach the edit page.
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            Response.Redirect("Lrtjks_Edit.aspx?ksbh=" + e.Item.Cells[1].Text + "&nd=" + e.Item.Cells[9].Text);
        }

        /// <summary>
        /// BindYx runs first because BindZy reads the newly selected college.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindYx();
            BindZy();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            Session["PageLrtjks_ss"] = e.NewPageIndex;
            BindData();
        }

        /// <summary>
        /// Removes any arrow image from every header, then compares the clicked expression with the
        /// stored one. The same expression a second time becomes descending with a down arrow.
        /// Anything else, including a stored "x desc" compared with "x", becomes ascending with an
        /// up arrow. Example: clicking xm gives "xm", clicking it again gives "xm desc", and a
        /// third click gives "xm".
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            for (int i = 0; i < dgData.Columns.Count; i++)
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            if ((Tools.IsNull(Session["SortLrtjks_ss"], "")).ToString() == e.SortExpression)
            {
                Session["SortLrtjks_ss"] = Session["SortLrtjks_ss"] + " desc";
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText += "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                Session["SortLrtjks_ss"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText += "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            BindData();
        }

        /// <summary>
        /// Deletes by both the row's tjksbh and its tjzydm, taken from cells 1 and 11, so other
        /// rows for the same examinee with a different code stay. The rebind then refreshes counts
        /// and paging.
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            new Comm().ExecuteSql("Delete from zs_ss_tjxxb where tjksbh='" + SqlLiteral(e.Item.Cells[1].Text) + "' and tjzydm='" + SqlLiteral(e.Item.Cells[11].Text) + "'");
            BindData();
        }

        /// <summary>
        /// Doubles single quotes so a value cannot end the SQL string literal. Example: O'Neil
        /// becomes O''Neil; null becomes empty.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Lrtjks_Edit.aspx", true);
        }
    
        /// <summary>
        /// Only rows on the current grid page are examined. Example: rows with cell 1 values "A"
        /// and "C" ticked give "A,C"; none ticked gives "".
        /// </summary>
        private string GetChkID()
        {
            int i = 0;
            string grpid = "";
            for (i = 0; i < dgData.Items.Count; i++)
            {
                DataGridItem Item = dgData.Items[i];
                CheckBox cb = (CheckBox) Item.FindControl("chkSel");
                if (cb.Checked)
                    grpid = grpid + Item.Cells[1].Text + ",";
            }
            if (grpid != "")
                grpid = grpid.Substring(0, grpid.Length - 1);
            return grpid;
        }
     
        /// <summary>
        /// Hands the current year, college code and college name to the print page through session
        /// keys. The name is empty when the placeholder is selected, because its value is "".
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            Session["Dywxdrksmd_nd"] = YearDropDown.SelectedValue;
            Session["Dywxdrksmd_yx"] = CollegeDropDown.SelectedValue;
            if (CollegeDropDown.SelectedValue != "")
                Session["Dywxdrksmd_yxmc"] = CollegeDropDown.SelectedItem.Text;
            else
                Session["Dywxdrksmd_yxmc"] = "";
            Page.RegisterStartupScript("1", "<script language=javascript>window.open('Wxdrksmd_Print_ss.aspx')</script>");
        }

        private void Image1_ServerClick(object sender, ImageClickEventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// The IDs are checked for emptiness before being stored; "".Split(',') would otherwise
        /// give a one-element array holding "". The alert is written ahead of the page output.
        /// </summary>
        private void cmdPint_Click(object sender, EventArgs e)
        {
            string sID = "";
            sID = GetChkID();
            string[] sIDTemp = sID.Split(',');
            if (sID == "")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {
                Session["Tjkssqb_ss"] = sIDTemp;
                Page.RegisterStartupScript("1", "<script language=javascript>window.open('Tjkssqb_Print_ss.aspx')</script>");
            }
        }
        /// <summary>
        /// When cell 10 holds "2", college-bound users lose edit and delete on that row while
        /// unrestricted users keep them. The czztClosed check comes after, so a closed czzt switch
        /// overrides that and hides both for everyone. The null checks skip header and footer rows,
        /// which have no link buttons.
        /// </summary>
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.Cells[10].Text == "2")
            {
                LinkButton lb4 = (LinkButton)e.Item.FindControl("Linkbutton4");
                LinkButton lb5 = (LinkButton)e.Item.FindControl("Linkbutton5");
                if (lb4 != null && lb5 != null)
                {
                    if (Session["Zsgl_LoginUserYx"].ToString() != "")
                    {
                        lb4.Visible = false;
                        lb5.Visible = false;
                    }
                    else
                    {
                        lb4.Visible = true;
                        lb5.Visible = true;
                    }
                }
            }
            if (czztClosed)
            {
                LinkButton hideEdit = (LinkButton)e.Item.FindControl("Linkbutton4");
                LinkButton hideDelete = (LinkButton)e.Item.FindControl("Linkbutton5");
                if (hideEdit != null) hideEdit.Visible = false;
                if (hideDelete != null) hideDelete.Visible = false;
            }
        }
        /// <summary>
        /// Rebinds so the duplicate-only filter takes effect on the same postback.
        /// </summary>
        private void chkdg_CheckedChanged(object sender, EventArgs e)
        {
            BindData();
        }
    }
}
