/*
 * Runs a page that lists examinees from zs_sbm with their scores and moves them into or out of the
 * transfer tables for a chosen year, college and major. The first request fills the cascading
 * drop-down lists and binds the grid. Every later action rebuilds the query in BuildSql from the
 * current list values, the radio buttons and the search box, then calls BindData. The grid page
 * and sort expression live in Session keys shared by both pager controls and the sort handler. The
 * confirm and cancel handlers update zs_sbm.dcbj and write to or delete from zs_ss_tjxxb and
 * zs_ss_wxdcdybj. They act on every row BuildSql returns when SelAll is checked, or otherwise on
 * the ksbh values checked on the current grid page.
 */
using System; 
using System.Data; 
using System.Web; 
using System.Web.Security; 
using System.Web.UI; 
using System.Web.UI.HtmlControls; 
using System.Web.UI.WebControls; 
using System.Web.UI.WebControls.WebParts; 
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
    /// <summary>
    /// Web Forms code-behind whose protected fields are bound to same-named server controls in the
    /// markup; only the controls wired in InitializeComponent or read by the handlers below take
    /// part in its logic.
    /// </summary>
    public class ExamineeTransferPage : System.Web.UI.Page
        {
            /// <summary>
            /// Main result grid; its second cell (Cells[1]) must hold ksbh and each row must
            /// contain a CheckBox with ID chkSel, because GetChkID reads both.
            /// </summary>
            protected DataGrid dgData;
            protected HtmlInputImage Image3;
            protected Label lblNum;
            protected DropDownList collegeList;
            protected DropDownList majorList;
            protected LinkButton cmdRefresh;
            protected HtmlInputImage Image2;
            protected TextBox bsTotalScore;
            protected TextBox bsCount;
            protected TextBox msTotalScore;
            protected TextBox msCount;
            protected TextBox zsTotalScore;
            protected TextBox kyTotalScore;
            protected TextBox kyCount;
            protected TextBox kyAverage;
            protected TextBox kyHeadcount;
            protected TextBox tlCount;
            protected TextBox bzScore;
            protected TextBox tlHeadcount;
            protected TextBox bzTotal;
            protected Button btnGx;
            protected TextBox tlTotalScore;
            protected DataGrid dgData1;
            protected Wuqi.Webdiyer.AspNetPager pager1;
            protected HyperLink lnkExit;
            protected TextBox examineeNoBox;
            protected DropDownList yearList;
            protected HtmlInputImage Image1;
            /// <summary>
            /// Client-side checkbox read on postback; when checked, the confirm and cancel handlers
            /// re-run BuildSql and act on every matching row, not just the visible page.
            /// </summary>
            protected HtmlInputCheckBox SelAll;
            protected LinkButton cmdAdd;
            protected HyperLink cmdExit;
            protected Button confirmTransferButton;
            protected Button cancelTransferButton;
            /// <summary>
            /// Chooses the query branch in BuildSql: checked lists rows whose dcbj is '1';
            /// otherwise rows whose dcbj is '0'.
            /// </summary>
            protected RadioButton transferYesRadio;
            protected RadioButton transferNoRadio;
            protected ImageButton confirmExportButton;
            protected ImageButton cancelExportButton;
            /// <summary>
            /// Filled from zs_yzdw (dwdm as value); its value is stored as tjdwdm on each record
            /// written by the confirm handler, which refuses to run while the blank first item is
            /// selected.
            /// </summary>
            protected DropDownList targetSchoolList;
            protected LinkButton cmdPint;
            /// <summary>
            /// Together with transferRecordCheck this picks the bz code written to zs_ss_tjxxb: 1
            /// for this box alone, 2 for the other alone, 3 for both.
            /// </summary>
            protected CheckBox timeSlotCheck;
            protected CheckBox transferRecordCheck;
            protected RadioButton admittedRadio;
            /// <summary>
            /// rdowfs, admittedRadio and nationalLineRadio choose which set of checks the search
            /// button runs before the grid is refreshed.
            /// </summary>
            protected RadioButton rdowfs;
            protected RadioButton nationalLineRadio;
            protected LinkButton printNoticeLink;
            protected LinkButton printReceipt8Link;
            protected LinkButton printReceipt3Link;
            protected LinkButton printAdmitLink;
            protected LinkButton printTimetableLink;
            protected LinkButton Linkbutton1;
            /// <summary>
            /// AspNetPager bound to the grid; it uses 1-based page numbers, unlike the DataGrid's
            /// 0-based CurrentPageIndex.
            /// </summary>
            protected Wuqi.Webdiyer.AspNetPager pager;

            #region Web 窗体设计器生成的代码
            /// <summary>
            /// Event handlers must be attached before base.OnInit so that Load and the control
            /// events raised later in the lifecycle reach them.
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
                this.yearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
                this.collegeList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
                this.majorList.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
                this.transferNoRadio.CheckedChanged += new System.EventHandler(this.rdoN_CheckedChanged);
                this.transferYesRadio.CheckedChanged += new System.EventHandler(this.rdoY_CheckedChanged);
                this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
                this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
                this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
                this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
                this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
                this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
                this.confirmExportButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqddc_Click);
                this.cancelExportButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqxdc_Click);
                this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
                this.Load += new System.EventHandler(this.Page_Load);

            }
            #endregion

            /// <summary>
            /// Initial binding happens only on the first GET; on postbacks the lists keep their
            /// items through view state and each event handler rebinds the grid itself.
            /// </summary>
            private void Page_Load(object sender, System.EventArgs e)
            {
                // 在此处放置用户代码以初始化页面
                if (this.Page.IsPostBack == false)
                {
                    // BindDrop runs first because BuildSql, called from BindData, reads the
                    // selected year, college and major.
                    this.BindDrop();
                    // The print link is hidden whenever the No radio is checked, matching what
                    // rdoN_CheckedChanged and rdoY_CheckedChanged do on later postbacks.
                    if (transferNoRadio.Checked == true)
                    {
                       Linkbutton1.Visible = false;
                    }
                    else
                    {
                       Linkbutton1.Visible = true;
                    }  
                    this.BindData();
                }
            }

            /// <summary>
            /// Doubles every single quote so a value can be placed inside a quoted SQL literal, and
            /// turns null into an empty string; for example O'Neil becomes O''Neil.
            /// </summary>
            private static string SqlText(string value)
            {
                return value == null ? "" : value.Replace("'", "''");
            }

            /// <summary>
            /// Fills the target school list and then the year, college and major lists in
            /// dependency order: each later list filters on the value selected in the one before
            /// it.
            /// </summary>
            private void BindDrop()
            {
                // The blank first item added below gives the list an empty SelectedValue, which
                // the confirm handler treats as "nothing chosen".
                targetSchoolList.DataSource = new Admissions5.Component.Comm().GetList("select dwdm,dwmc from zs_yzdw order by dwmc").Tables[0].DefaultView;
                targetSchoolList.DataTextField = "dwmc";
                targetSchoolList.DataValueField = "dwdm";
                targetSchoolList.DataBind();
                targetSchoolList.Items.Insert(0, new ListItem("--请选择--", ""));

                // After DataBind with no prior selection the first year is selected, and because
                // the query sorts years descending, BindYx and BindZy see the latest year.
                this.BindNd();
                this.BindYx();
                this.BindZy();
            }
            private void BindNd()
            {
                // The union merges years from zs_sbm.nd and zs_dwxx.zsnd and drops duplicates, so
                // each year appears once.
                yearList.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
                yearList.DataTextField = "nd";
                yearList.DataValueField = "nd";
                yearList.DataBind();
            }
            private void BindYx()
            {
                // Session["Zsgl_LoginUserYx"] must be set before this page runs, since ToString is
                // called on it directly; a non-empty value restricts the college list through a
                // LIKE match.
                if (Session["Zsgl_LoginUserYx"].ToString() != "")
                {
                    // Because the value is used with LIKE, it can contain SQL wildcards and then
                    // match several yxsh codes.
                    collegeList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + SqlText(yearList.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                    collegeList.DataTextField = "yxmc";
                    collegeList.DataValueField = "yxsh";
                    collegeList.DataBind();
                }
                else
                {
                    collegeList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlText(yearList.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                    collegeList.DataTextField = "yxmc";
                    collegeList.DataValueField = "yxsh";
                    collegeList.DataBind();
 
                }
                // Only unrestricted users get the blank item; with a restricted user the first
                // matching college is selected, so BuildSql always filters by college for them.
                if (Session["Zsgl_LoginUserYx"].ToString()=="") 
                { 
                    this.collegeList.Items.Insert(0, new ListItem("--请选择--", "")); 
                }

            }
            private void BindZy()
            {
                // Depends on the year and college selected at the moment it runs, so it must be
                // called after BindNd/BindYx and again whenever either of those changes.
                majorList.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + SqlText(yearList.SelectedValue) + "' and yxsh='" + SqlText(collegeList.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
                majorList.DataTextField = "zymc";
                majorList.DataValueField = "zydm";
                majorList.DataBind();
                // The blank item is selected by default, so BuildSql adds no major filter until
                // the user picks one.
                this.majorList.Items.Insert(0, new ListItem("--请选择--", ""));
            }

            private void BindData()
            {
                System.Data.DataSet ds;
                // The whole result set is loaded and paged in memory; the row count below is the
                // full count, not the page count.
                ds = new Admissions5.Component.Comm().GetList(BuildSql());
              
                // Shows the total number of people matched by the current filters.
                lblNum.Text = "共:" + ds.Tables[0].Rows.Count + "人";
              
                // Grid and pager must share the same page size, or the pager's page numbers would
                // not match the grid's pages.
                dgData.PageSize = 10;
                pager.PageSize = 10;
                // AspNetPager derives PageCount from RecordCount and PageSize; for example 23 rows
                // at 10 per page give 3 pages.
                pager.RecordCount = ds.Tables[0].Rows.Count;

                // The 1-based page number is kept in Session["PagePKstjwxdccl_ss"], with "1"
                // passed as the default; both page-change handlers write to this key.
                this.pager.CurrentPageIndex = int.Parse((Tools.IsNull(Session["PagePKstjwxdccl_ss"], "1")).ToString());
                // The info text must be built after RecordCount and CurrentPageIndex are set so it
                // shows the current totals.
                pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
                pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
                pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
                pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
                //分页 end
                ds.Tables[0].DefaultView.Sort = (Tools.IsNull(Session["SortPKstjwxdccl_ss"], "")).ToString();
                // The same stored page number is converted to the grid's 0-based index by
                // subtracting 1; the view sort set just above is applied before binding.
                dgData.CurrentPageIndex = int.Parse((Tools.IsNull(Session["PagePKstjwxdccl_ss"], "1")).ToString()) - 1;
                dgData.DataSource = ds.Tables[0].DefaultView;
                // DataBind throws when the stored index is past the last page, for example page 5
                // stored but the new filter leaves 12 rows (2 pages); the catch then binds the
                // last page, index 1.
                try
                {
                    dgData.DataBind();
                }
                catch
                {
                    // PageCount at this point has been computed from the new data source, so
                    // PageCount - 1 is the last valid index.
                    dgData.CurrentPageIndex = dgData.PageCount - 1;
                    dgData.DataBind();
                }
                //是否调出隐藏或显示
                if (transferNoRadio.Checked == true)
                {
                    // Only one of the two action buttons is shown: confirm export while the No
                    // radio is checked, cancel export otherwise.
                    confirmExportButton.Visible = true;
                    cancelExportButton.Visible = false;
                }
                else
                {
                    confirmExportButton.Visible = false;
                    cancelExportButton.Visible = true;
                }
            }
            /// <summary>
            /// Returns the SELECT for the grid and for the bulk actions; both branches share the
            /// same column list and differ in the dcbj condition and in how the search box is
            /// applied.
            /// </summary>
            private string BuildSql()
            {
                string strSql = ""; 
                // Yes branch: lists rows already marked with dcbj '1'.
                if (transferYesRadio.Checked == true)
                {
                    strSql = "";
                    // Builds, in SQL, an anchor that opens the detail page for the row's bmh; the
                    // doubled quotes are SQL escapes that leave single quotes in the generated
                    // JavaScript.
                    strSql = strSql + "select a.nd,a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
                    // The replace calls escape &, < and > in xm before it is placed inside the
                    // anchor, with & replaced first so the later entities are not escaped again.
                    strSql = strSql + "+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,b.zzllcj,b.wgycj,b.ywk1cj,b.ywk2cj,b.zf,";
                    // dczt is the status text shown in the grid, chosen by whether dcbj (null
                    // treated as '0') equals '1'.
                    strSql = strSql + "case when isnull(a.dcbj,'0')='1' then '<font color=red>己调出' else '未调出' end dczt,";
                    // tjdw resolves the target school name by looking up tjdwdm in zs_ss_tjxxb and
                    // then dwmc in zs_yzdw for the same ksbh.
                    strSql = strSql + "tjdw=(select dwmc from zs_yzdw where dwdm=(select tjdwdm from zs_ss_tjxxb where ksbh=a.ksbh)),";
                    // bz shows the marker when zs_ss_tjxxb.bz is 1 or 3 (timeSlotCheck set at
                    // confirm time); bz1 below shows it for 2 or 3 (transferRecordCheck set).
                    strSql = strSql + "bz=(select case when bz='1' then '是' when bz='3' then '是' end bz from zs_ss_tjxxb where ksbh=a.ksbh),";
                    strSql = strSql + "bz1=(select case when bz='2' then '是' when bz='3' then '是' end bz from zs_ss_tjxxb where ksbh=a.ksbh) ";
                    // *= is the legacy SQL Server left outer join, so examinees with no row in
                    // v_zs_ss_cjk are still listed with empty score columns.
                    strSql = strSql + " from zs_sbm a,v_zs_ss_cjk b where a.ksbh*=b.ksbh";
                    // Each filter is added only when its list has a non-empty value, so a blank
                    // selection means no restriction on that column.
                    if (yearList.SelectedValue != "")
                    {
                        strSql = strSql + " and a.nd='" + SqlText(yearList.SelectedValue) + "'";
                    }
                    if (collegeList.SelectedValue != "")
                    {
                        strSql = strSql + " and a.yxsm='" + SqlText(collegeList.SelectedValue) + "'";
                    }
                    if (majorList.SelectedValue != "")
                    {
                        strSql = strSql + " and a.bkzydm='" + SqlText(majorList.SelectedValue) + "'";
                    }
                    // Restricts this branch to rows whose dcbj, with null treated as '0', is '1'.
                    strSql += " and isnull(a.dcbj,'0')='1'";
                    // The search text matches either ksbh or xm exactly; an empty box adds no
                    // condition in this branch.
                    if (examineeNoBox.Text.Trim() != "")
                    {
                        strSql = strSql + " and (a.ksbh='" + SqlText(examineeNoBox.Text) + "' or a.xm='" + SqlText(examineeNoBox.Text) + "')";
                    }
                    // This ordering applies to the SQL result; BindData then re-sorts the view
                    // with the expression stored in Session, when one is set.
                    strSql += " order by a.tjdw,a.ksbh";
                }
                else
                {

                    // No branch: same columns as above, restricted to rows whose dcbj is '0' and
                    // with no ORDER BY.
                    strSql = "";
                    strSql = strSql + "select a.nd,a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
                    strSql = strSql + "+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,b.zzllcj,b.wgycj,b.ywk1cj,b.ywk2cj,b.zf,";
                    strSql = strSql + "case when isnull(a.dcbj,'0')='1' then '<font color=red>己调出' else '未调出' end dczt,";
                    strSql = strSql + "tjdw=(select dwmc from zs_yzdw where dwdm=(select tjdwdm from zs_ss_tjxxb where ksbh=a.ksbh)),";
                    strSql = strSql + "bz=(select case when bz='1' then '是' when bz='3' then '是' end bz from zs_ss_tjxxb where ksbh=a.ksbh),";
                    strSql = strSql + "bz1=(select case when bz='2' then '是' when bz='3' then '是' end bz from zs_ss_tjxxb where ksbh=a.ksbh) ";
                    strSql = strSql + "from zs_sbm a,v_zs_ss_cjk b where a.ksbh*=b.ksbh";
                    if (yearList.SelectedValue != "")
                    {
                        strSql = strSql + " and a.nd='" + SqlText(yearList.SelectedValue) + "'";
                    }
                    if (collegeList.SelectedValue != "")
                    {
                        strSql = strSql + " and a.yxsm='" + SqlText(collegeList.SelectedValue) + "'";
                    }
                    if (majorList.SelectedValue != "")
                    {
                        strSql = strSql + " and a.bkzydm='" + SqlText(majorList.SelectedValue) + "'";
                    }
                    // Rows whose dcbj is null are included here because isnull maps null to '0'.
                    strSql += " and isnull(a.dcbj,'0')='0'";
                    // In this branch the search condition is always appended, so the grid only
                    // lists rows whose ksbh or xm equals the box text; with an empty box that
                    // means rows where either column equals an empty string.
                    strSql = strSql + " and (a.ksbh='" + SqlText(examineeNoBox.Text) + "' or a.xm='" + SqlText(examineeNoBox.Text) + "')";
                }


                return strSql;


            } 
            #region 行鼠标效果设置
            /// <summary>
            /// Registered for both ItemCreated and ItemDataBound; ItemIndex is -1 for header,
            /// footer and pager rows, so only data rows get the hover colours.
            /// </summary>
            private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
            {
                ////判断，只在加载项进行循环  
                if (e.Item.ItemIndex >= 0)
                {
                    //设置鼠标移动效果
                    e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                    e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
                }

            }
            #endregion
            #region 分页事件
            /// <summary>
            /// DataGrid page indexes are 0-based, so 1 is added before storing, keeping the Session
            /// value 1-based like the AspNetPager's.
            /// </summary>
            private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
            {
                //分页事件，先把每页页码返回记录
                Session["PagePKstjwxdccl_ss"] = e.NewPageIndex + 1;
                
                BindData();
            }
            #endregion
            #region 刷新
            /// <summary>
            /// Rebinds the grid with the current filters without changing the stored page or sort.
            /// </summary>
            private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
            {
                //刷新
                BindData();
            }
            #endregion


            /// <summary>
            /// A new college changes which majors exist, so the major list is rebuilt (resetting to
            /// its blank item) before the grid is rebound.
            /// </summary>
            private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
            {
                this.BindZy();
                this.BindData();
            }

            /// <summary>
            /// Only the grid depends on the major, so rebinding it is enough.
            /// </summary>
            private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
            {
                this.BindData();
            }

            /// <summary>
            /// Rebuilds the college list and then the major list in that order, because majors are
            /// filtered by both year and college; BindData is not called here.
            /// </summary>
            private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
            {
                this.BindYx();
                this.BindZy();
            }



            #region 分页开始
            /// <summary>
            /// AspNetPager's NewPageIndex is stored unchanged because it is already 1-based.
            /// </summary>
            private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
            {
                //分页事件，先把每页页码返回记录
                Session["PagePKstjwxdccl_ss"] = e.NewPageIndex;
               
                this.BindData();
            }
            #endregion

            #region 排序事件
            /// <summary>
            /// Toggles between ascending and descending for the clicked column and marks its header
            /// with an arrow image; the expression is kept in Session["SortPKstjwxdccl_ss"] and
            /// applied by BindData.
            /// </summary>
            private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
            {
                // Removes both arrow images from every header first, so only the clicked column
                // ends up marked.
                for (int step = 0; step < this.dgData.Columns.Count; step++)
                {
                    this.dgData.Columns[step].HeaderText = this.dgData.Columns[step].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
                }



                //当选择的列与当前排序列相同时改为倒序
                //将列添加上图标
                if ((Tools.IsNull(Session["SortPKstjwxdccl_ss"], "")).ToString() == e.SortExpression)
                {
                    //为填加上图标标识正序还是倒序
                    Session["SortPKstjwxdccl_ss"] = (Session["SortPKstjwxdccl_ss"] + " desc");
                    // Second click on the same column: Session now holds the expression plus "
                    // desc". Tracing column zf: first click stores "zf", second stores "zf desc",
                    // third no longer equals "zf" and falls to the else branch, storing "zf"
                    // again.
                    for (int step = 0; step < this.dgData.Columns.Count; step++)
                    {
                        if (this.dgData.Columns[step].SortExpression == e.SortExpression)
                        {
                            this.dgData.Columns[step].HeaderText = this.dgData.Columns[step].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                            break;
                        }
                    }
                }
                else
                {
                    // A different column, or the column after a descending sort, starts ascending
                    // with an up arrow.
                    Session["SortPKstjwxdccl_ss"] = e.SortExpression;

                    for (int step = 0; step < this.dgData.Columns.Count; step++)
                    {
                        if (this.dgData.Columns[step].SortExpression == e.SortExpression)
                        {
                            this.dgData.Columns[step].HeaderText = this.dgData.Columns[step].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                            break;
                        }
                    }
                }
                // BindData applies the new sort to the DataView but keeps the stored page number.
                BindData();
            }
            #endregion

            /// <summary>
            /// Undoes transfers: for each affected ksbh it sets dcbj back to '0' for the selected
            /// year, deletes its zs_ss_tjxxb row for that year and deletes its zs_ss_wxdcdybj row.
            /// </summary>
            private void btnqxdc_Click(object sender, System.Web.UI.ImageClickEventArgs e)
            {
                // With SelAll checked, the target rows come from BuildSql with the current filters
                // and radios, so the result set can span all grid pages.
                if (SelAll.Checked == true)
                {
                    // This button is only visible while the No radio is unchecked, so when Yes is
                    // checked BuildSql here returns rows with dcbj '1'.
                    DataTable dt = new Admissions5.Component.Comm().GetList(BuildSql()).Tables[0];
                  
                    for (int i = 0; i <dt.Rows.Count; i++)
                    {
                        // Each ksbh is read with "" passed as default and escaped with SqlText;
                        // the three statements are sent as separate ExecuteSql calls in this
                        // order.
                        new Admissions5.Component.Comm().ExecuteSql("update zs_sbm set dcbj='0' where ksbh='" + SqlText(Tools.IsNull(dt.Rows[i]["ksbh"], "").ToString()) + "' and nd='" + SqlText(yearList.SelectedValue) + "'");
                        new Admissions5.Component.Comm().ExecuteSql("Delete from zs_ss_tjxxb where ksbh='" + SqlText(Tools.IsNull(dt.Rows[i]["ksbh"], "").ToString()) + "' and nd='" + SqlText(yearList.SelectedValue) + "'");
                        new Admissions5.Component.Comm().ExecuteSql("Delete from zs_ss_wxdcdybj where ksbh='" + SqlText(Tools.IsNull(dt.Rows[i]["ksbh"], "").ToString()) + "'");
                    }
                }
                else
                {
                    // Without SelAll only the rows checked on the current grid page are used, as a
                    // comma-separated ksbh list from GetChkID.
                    string chkid="";
                    chkid = this.GetChkID();
                    string[] strChk;
                    // Split on an empty string yields one empty element, so the empty check below
                    // is what prevents a pass with an empty ksbh.
                    strChk = chkid.Split(',');
                    if (chkid == "")
                    {
                        // Response.Write places the alert script ahead of the page markup, and
                        // returning skips the rebind.
                        Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                        return;
                    }
                    
                    // Same three statements as the SelAll branch, once per checked ksbh.
                    for (int i = 0; i < strChk.Length; i++)
                    {
                        new Admissions5.Component.Comm().ExecuteSql("Update zs_sbm set dcbj='0' where ksbh='" + SqlText(strChk[i]) + "' and nd='" + SqlText(yearList.SelectedValue) + "'");
                        new Admissions5.Component.Comm().ExecuteSql("Delete from zs_ss_tjxxb where ksbh='" + SqlText(strChk[i]) + "' and nd='" + SqlText(yearList.SelectedValue) + "'");
                        new Admissions5.Component.Comm().ExecuteSql("Delete from zs_ss_wxdcdybj where ksbh='" + SqlText(strChk[i]) + "'");
                    }
                }
                // Rebinds so the changed rows leave or change status in the grid, then clears
                // SelAll so the next action does not act on all rows by default.
                this.BindData();
                SelAll.Checked = false;
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "提交成功!");
    
            }
           

            #region 获取DataGrid里面的选中项

            /// <summary>
            /// Returns the Cells[1] text of every row on the current grid page whose chkSel
            /// checkbox is checked, joined with commas; for checked rows with ksbh A and B the
            /// result is "A,B", and "" when none are checked.
            /// </summary>
            private string GetChkID()
            {
                int i = 0;
                string chkid = "";
                // dgData.Items holds only the rows of the page currently bound, so checks on other
                // pages are not seen.
                for (i = 0; i <= dgData.Items.Count - 1; i++)
                {
                    DataGridItem dg = dgData.Items[i];
                    // The cast expects every data row to contain a CheckBox with ID chkSel; if
                    // FindControl returns null the next line throws.
                    CheckBox chk = (CheckBox)dg.FindControl("chkSel");
                    if (chk.Checked == true)
                    {
                        // A comma is appended after every value and the final one is cut off
                        // below.
                        chkid = chkid + dg.Cells[1].Text + ",";
                    }
                }
                if (chkid != "")
                {
                    // Drops the trailing comma, for example "A,B," becomes "A,B".
                    chkid = chkid.Substring(0, chkid.Length - 1);
                }
                return chkid;
            }
            #endregion

            /// <summary>
            /// Search button: when the box has text it runs the checks chosen by the radio buttons
            /// and stops with a message on the first failing one; otherwise, or when all pass, it
            /// rebinds the grid.
            /// </summary>
            private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
            {
               
                #region 过滤规划调出的学生是否符合条件
                // With an empty box no checks run and the grid is simply rebound.
                if (this.examineeNoBox.Text.Trim() != "")
                {
                    try
                    {
                        // The lookups match ksbh exactly or xm as a substring, so a partial name
                        // can match several examinees; each check uses the single value
                        // ExecuteScalar returns.
                        if (this.rdowfs.Checked == true)
                        {
                            // A zero sgjxbj (null treated as '0') stops the search with the
                            // message shown below.
                            if (int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select isnull(sgjxbj,'0') from zs_sbm where ksbh='" + SqlText(this.examineeNoBox.Text.Trim()) + "' or xm like '%" + SqlText(this.examineeNoBox.Text.Trim()) + "%'")) == 0)
                            {
                                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "低于国家线不可调出或没有维护国家线!");
                                return;
                            }
                            // Counts matching rows whose dcbj is '1'; any such row stops the
                            // search.
                            if (int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(ksbh) from zs_sbm where (ksbh='" + SqlText(this.examineeNoBox.Text) + "' or xm like '%" + SqlText(this.examineeNoBox.Text.Trim()) + "%') and dcbj='1'")) > 0)
                            {
                                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "该学生己调出!");
                                return;
                            }
                            // fsbj equal to 1 stops the search; this check belongs only to the
                            // rdowfs option.
                            if (int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select isnull(fsbj,'0') from zs_sbm where ksbh='" + SqlText(this.examineeNoBox.Text.Trim()) + "' or xm like '%" + SqlText(this.examineeNoBox.Text.Trim()) + "%'")) == 1)
                            {
                                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "该学生己经确定复试,不可调出!");
                                return;
                            }
                        }
                        // Same first two checks as the rdowfs option, followed by an lqbj check
                        // instead of the fsbj check.
                        if (this.admittedRadio.Checked == true)
                        {
                            if (int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select isnull(sgjxbj,'0') from zs_sbm where ksbh='" + SqlText(this.examineeNoBox.Text.Trim()) + "' or xm like '%" + SqlText(this.examineeNoBox.Text.Trim()) + "%'")) == 0)
                            {
                                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "低于国家线不可调出或没有维护国家线!");
                                return;
                            }
                            if (int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(ksbh) from zs_sbm where (ksbh='" + SqlText(this.examineeNoBox.Text) + "' or xm like '%" + SqlText(this.examineeNoBox.Text.Trim()) + "%') and dcbj='1'")) > 0)
                            {
                                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "该学生己调出!");
                                return;
                            }
                            // lqbj equal to 1 stops the search.
                            if (int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select isnull(lqbj,'0') from zs_sbm where ksbh='" + SqlText(this.examineeNoBox.Text.Trim()) + "' or xm like '%" + SqlText(this.examineeNoBox.Text.Trim()) + "%'")) == 1)
                            {
                                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "该学生己经录取,不可调出!");
                                return;
                            }
                        }

                        // This option stops the search only when sgjxbj is 1, the reverse of the
                        // sgjxbj checks above.
                        if (this.nationalLineRadio.Checked == true)
                        {

                            // A search with no matching examinee, or a value int.Parse cannot
                            // read, throws and is reported by the catch below.
                            if (int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select isnull(sgjxbj,'0') from zs_sbm where ksbh='" + SqlText(this.examineeNoBox.Text.Trim()) + "' or xm like '%" + SqlText(this.examineeNoBox.Text.Trim()) + "%'")) == 1)
                            {
                                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "该学生上国家线,请确定其是否调出!");
                                return;
                            }
                        }



                    }
                    catch
                    {
                        // Every exception from the checks above ends here with the same "examinee
                        // not found" message, and the grid is not rebound.
                        Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "没有该考生的信息，请输入正确的考生编号或姓名!");
                        return;
                    }
                }
              
                #endregion
                
                
                // Reached when the box is empty or no check stopped the search.
                BindData();
            }
            #region 新分配计划的操作
            /// <summary>
            /// Choosing No hides the print link and rebinds, which switches BuildSql to the dcbj
            /// '0' branch and shows the confirm button.
            /// </summary>
            private void rdoN_CheckedChanged(object sender, System.EventArgs e)
            {
                Linkbutton1.Visible = false;
                BindData();
            }

            /// <summary>
            /// Choosing Yes shows the print link and rebinds, switching BuildSql to the dcbj '1'
            /// branch and showing the cancel button.
            /// </summary>
            private void rdoY_CheckedChanged(object sender, System.EventArgs e)
            {
                Linkbutton1.Visible = true;
                BindData();
            }

            /// <summary>
            /// Marks examinees as transferred: sets dcbj '1' in zs_sbm, copies the examinee's
            /// zs_sbm row into a zs_ss_tjxxbData record with the target school and bz code, and
            /// saves it through zs_ss_tjxxbcjAddUpdate.
            /// </summary>
            private void btnqddc_Click(object sender, System.Web.UI.ImageClickEventArgs e)
            {
                // A target school is required; the blank first item has an empty value.
                if (targetSchoolList.SelectedValue == "")
                {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "请选择调剂学校!");
                }
                else
                {
                    // With SelAll checked every row of BuildSql is processed; this button is
                    // visible while the No radio is checked, so those are rows with dcbj '0'.
                    if (SelAll.Checked == true)
                    {
                        // The list is read once before the loop; the updates inside the loop do
                        // not change which rows are processed.
                        DataTable dtzs = new Admissions5.Component.Comm().GetList(BuildSql()).Tables[0];
                        for (int i = 0; i < dtzs.Rows.Count; i++)
                        {
                            // dcbj is set before the record is built; the catch below sets it back
                            // to '0' if saving fails.
                            new Admissions5.Component.Comm().ExecuteSql("update zs_sbm set dcbj='1' where ksbh='" + SqlText(Tools.IsNull(dtzs.Rows[i]["ksbh"], "").ToString()) + "' and nd='" + SqlText(yearList.SelectedValue) + "'");
                            // Reloads the full zs_sbm row for this ksbh and year, because the grid
                            // query carries only a few columns.
                            DataTable dt = new Admissions5.Component.Comm().GetList("select * from zs_sbm where ksbh='" + SqlText(Tools.IsNull(dtzs.Rows[i]["ksbh"], "").ToString()) + "' and nd='" + SqlText(yearList.SelectedValue) + "'").Tables[0];
                            Admissions5.Common.zs_ss_tjxxbData myInfo = new Admissions5.Common.zs_ss_tjxxbData();
                            Admissions5.Component.TransferRecordService Manage = new Admissions5.Component.TransferRecordService();
                            // If no row is found, myInfo is saved with only the defaults the
                            // zs_ss_tjxxbData constructor gives it.
                            if (dt.Rows.Count > 0)
                            {
                                myInfo.nd = dt.Rows[0]["nd"].ToString();
                                myInfo.bmh = dt.Rows[0]["bmh"].ToString();
                                myInfo.bmddm = dt.Rows[0]["bmddm"].ToString();
                                myInfo.ksbh = dt.Rows[0]["ksbh"].ToString();
                                myInfo.xm = dt.Rows[0]["xm"].ToString();
                                myInfo.xmpy = dt.Rows[0]["xmpy"].ToString();
                                myInfo.zjlx = dt.Rows[0]["zjlx"].ToString();
                                myInfo.zjhm = dt.Rows[0]["zjhm"].ToString();
                                myInfo.csrq = dt.Rows[0]["csrq"].ToString();
                                myInfo.mzm = dt.Rows[0]["mzm"].ToString();
                                myInfo.jgszdm = dt.Rows[0]["jgszdm"].ToString();
                                myInfo.xbm = dt.Rows[0]["xbm"].ToString();
                                myInfo.hfm = dt.Rows[0]["hfm"].ToString();
                                myInfo.zzmmm = dt.Rows[0]["zzmmm"].ToString();
                                myInfo.hkszdm = dt.Rows[0]["hkszdm"].ToString();
                                myInfo.hkszdxxdz = dt.Rows[0]["hkszdxxdz"].ToString();
                                myInfo.csdm = dt.Rows[0]["csdm"].ToString();
                                myInfo.csdxxdz = dt.Rows[0]["csdxxdz"].ToString();
                                myInfo.xxgzdw = dt.Rows[0]["xxgzdw"].ToString();
                                myInfo.txdz = dt.Rows[0]["txdz"].ToString();
                                myInfo.yzbm = dt.Rows[0]["yzbm"].ToString();
                                myInfo.lxdh = dt.Rows[0]["lxdh"].ToString();
                                myInfo.dzxx = dt.Rows[0]["dzxx"].ToString();
                                myInfo.byny = dt.Rows[0]["byny"].ToString();
                                myInfo.xlm = dt.Rows[0]["xlm"].ToString();
                                myInfo.xlzsbh = dt.Rows[0]["xlzsbh"].ToString();
                                myInfo.xwm = dt.Rows[0]["xwm"].ToString();
                                myInfo.xwzsbh = dt.Rows[0]["xwzsbh"].ToString();
                                myInfo.bydwm = dt.Rows[0]["bydwm"].ToString();
                                myInfo.bydwmc = dt.Rows[0]["bydwmc"].ToString();
                                myInfo.byzydm = dt.Rows[0]["byzydm"].ToString();
                                myInfo.byzymc = dt.Rows[0]["byzymc"].ToString();
                                myInfo.kslym = dt.Rows[0]["kslym"].ToString();
                                myInfo.bklbm = dt.Rows[0]["bklbm"].ToString();
                                myInfo.daszdwssm = dt.Rows[0]["daszdwssm"].ToString();
                                myInfo.daszdw = dt.Rows[0]["daszdw"].ToString();
                                myInfo.daszdwdz = dt.Rows[0]["daszdwdz"].ToString();
                                myInfo.daszdwyzbm = dt.Rows[0]["daszdwyzbm"].ToString();
                                myInfo.jlcf = dt.Rows[0]["jlcf"].ToString();
                                myInfo.byxx = dt.Rows[0]["byxx"].ToString();
                                myInfo.byxx1 = dt.Rows[0]["byxx1"].ToString();
                                myInfo.byxx2 = dt.Rows[0]["byxx2"].ToString();
                                myInfo.byxx3 = dt.Rows[0]["byxx3"].ToString();
                                myInfo.byxx4 = dt.Rows[0]["byxx4"].ToString();
                                myInfo.jtcy = dt.Rows[0]["jtcy"].ToString();
                                myInfo.xxgzjl = dt.Rows[0]["xxgzjl"].ToString();
                                myInfo.yxsm = dt.Rows[0]["yxsm"].ToString();
                                myInfo.yjfxm = dt.Rows[0]["yjfxm"].ToString();
                                myInfo.zzllm = dt.Rows[0]["zzllm"].ToString();
                                myInfo.zzllmc = dt.Rows[0]["zzllmc"].ToString();
                                myInfo.wgym = dt.Rows[0]["wgym"].ToString();
                                myInfo.wgymc = dt.Rows[0]["wgymc"].ToString();
                                myInfo.ywk1m = dt.Rows[0]["ywk1m"].ToString();
                                myInfo.ywk1mc = dt.Rows[0]["ywk1mc"].ToString();
                                myInfo.ywk2m = dt.Rows[0]["ywk2m"].ToString();
                                myInfo.ywk2mc = dt.Rows[0]["ywk2mc"].ToString();
                                myInfo.zxjh = dt.Rows[0]["zxjh"].ToString();
                                myInfo.jfbz = dt.Rows[0]["jfbz"].ToString();
                                myInfo.zxbz = dt.Rows[0]["zxbz"].ToString();
                                myInfo.bmsj = dt.Rows[0]["bmsj"].ToString();
                                myInfo.xgsj = dt.Rows[0]["xgsj"].ToString();
                                myInfo.qrsj = dt.Rows[0]["qrsj"].ToString();
                                myInfo.bkdwdm = dt.Rows[0]["bkdwdm"].ToString();
                                myInfo.bkzydm = dt.Rows[0]["bkzydm"].ToString();
                                myInfo.ksfsm = dt.Rows[0]["ksfsm"].ToString();
                                myInfo.xyjrm = dt.Rows[0]["xyjrm"].ToString();
                                myInfo.kzyxx = dt.Rows[0]["kzyxx"].ToString();
                                // xwdcbj is always "1" for records written here, and tjdwdm is the
                                // selected target school.
                                myInfo.xwdcbj = "1";
                                myInfo.tjdwdm = targetSchoolList.SelectedValue;
                                // bz is set only when at least one of the two checkboxes is
                                // checked; with neither checked it keeps its default.
                                if (this.timeSlotCheck.Checked == true && this.transferRecordCheck.Checked == false)
                                    myInfo.bz = "1";
                                if (this.timeSlotCheck.Checked == false && this.transferRecordCheck.Checked == true)
                                    myInfo.bz = "2";
                                if (this.timeSlotCheck.Checked == true && this.transferRecordCheck.Checked == true)
                                    myInfo.bz = "3";
                            }
                            int result;
                            try
                            {
                                // The returned value is not checked; only an exception counts as
                                // failure.
                                result = Manage.zs_ss_tjxxbcjAddUpdate(myInfo);
                            }
                            catch (Exception ex0)
                            {
                                // On failure this examinee's dcbj is reset to '0', the exception
                                // text is shown, and the method returns, so rows handled before it
                                // stay changed and the rebind and success message are skipped.
                                new Admissions5.Component.Comm().ExecuteSql("update zs_sbm set dcbj='0' where ksbh='" + SqlText(Tools.IsNull(dtzs.Rows[i]["ksbh"], "").ToString()) + "' and nd='" + SqlText(yearList.SelectedValue) + "'");
                                Admissions5.SystemFramework.Tools.StringToAlert(ex0.ToString());
                                // Returning here leaves the grid as it was before the click.
                                return;
                            }
                        }
                        this.BindData();
                    }
                    else
                    {
                        // Without SelAll only the checked ksbh values on the current grid page are
                        // processed.
                        string chkid = "";
                        chkid = this.GetChkID();
                        string[] strChk;
                        strChk = chkid.Split(',');
                        // An empty selection shows an alert and stops before any update.
                        if (chkid == "")
                        {
                            Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                            return;
                        }
                        // Each iteration repeats the update, reload and save of the SelAll branch
                        // for one checked ksbh.
                        for (int j = 0; j < strChk.Length; j++)
                        {
                            // dcbj is set before saving; in this branch the catch does not reset
                            // it.
                            new Admissions5.Component.Comm().ExecuteSql("Update zs_sbm set dcbj='1' where ksbh='" + SqlText(strChk[j]) + "' and nd='" + SqlText(yearList.SelectedValue) + "'");
                            DataTable dt = new Admissions5.Component.Comm().GetList("select * from zs_sbm where ksbh='" + SqlText(strChk[j]) + "' and nd='" + SqlText(yearList.SelectedValue) + "'").Tables[0];
                            Admissions5.Common.zs_ss_tjxxbData myInfo = new Admissions5.Common.zs_ss_tjxxbData();
                            Admissions5.Component.TransferRecordService Manage = new Admissions5.Component.TransferRecordService();
                            if (dt.Rows.Count > 0)
                            {
                                myInfo.nd = dt.Rows[0]["nd"].ToString();
                                myInfo.bmh = dt.Rows[0]["bmh"].ToString();
                                myInfo.bmddm = dt.Rows[0]["bmddm"].ToString();
                                myInfo.ksbh = dt.Rows[0]["ksbh"].ToString();
                                myInfo.xm = dt.Rows[0]["xm"].ToString();
                                myInfo.xmpy = dt.Rows[0]["xmpy"].ToString();
                                myInfo.zjlx = dt.Rows[0]["zjlx"].ToString();
                                myInfo.zjhm = dt.Rows[0]["zjhm"].ToString();
                                myInfo.csrq = dt.Rows[0]["csrq"].ToString();
                                myInfo.mzm = dt.Rows[0]["mzm"].ToString();
                                myInfo.jgszdm = dt.Rows[0]["jgszdm"].ToString();
                                myInfo.xbm = dt.Rows[0]["xbm"].ToString();
                                myInfo.hfm = dt.Rows[0]["hfm"].ToString();
                                myInfo.zzmmm = dt.Rows[0]["zzmmm"].ToString();
                                myInfo.hkszdm = dt.Rows[0]["hkszdm"].ToString();
                                myInfo.hkszdxxdz = dt.Rows[0]["hkszdxxdz"].ToString();
                                myInfo.csdm = dt.Rows[0]["csdm"].ToString();
                                myInfo.csdxxdz = dt.Rows[0]["csdxxdz"].ToString();
                                myInfo.xxgzdw = dt.Rows[0]["xxgzdw"].ToString();
                                myInfo.txdz = dt.Rows[0]["txdz"].ToString();
                                myInfo.yzbm = dt.Rows[0]["yzbm"].ToString();
                                myInfo.lxdh = dt.Rows[0]["lxdh"].ToString();
                                myInfo.dzxx = dt.Rows[0]["dzxx"].ToString();
                                myInfo.byny = dt.Rows[0]["byny"].ToString();
                                myInfo.xlm = dt.Rows[0]["xlm"].ToString();
                                myInfo.xlzsbh = dt.Rows[0]["xlzsbh"].ToString();
                                myInfo.xwm = dt.Rows[0]["xwm"].ToString();
                                myInfo.xwzsbh = dt.Rows[0]["xwzsbh"].ToString();
                                myInfo.bydwm = dt.Rows[0]["bydwm"].ToString();
                                myInfo.bydwmc = dt.Rows[0]["bydwmc"].ToString();
                                myInfo.byzydm = dt.Rows[0]["byzydm"].ToString();
                                myInfo.byzymc = dt.Rows[0]["byzymc"].ToString();
                                myInfo.kslym = dt.Rows[0]["kslym"].ToString();
                                myInfo.bklbm = dt.Rows[0]["bklbm"].ToString();
                                myInfo.daszdwssm = dt.Rows[0]["daszdwssm"].ToString();
                                myInfo.daszdw = dt.Rows[0]["daszdw"].ToString();
                                myInfo.daszdwdz = dt.Rows[0]["daszdwdz"].ToString();
                                myInfo.daszdwyzbm = dt.Rows[0]["daszdwyzbm"].ToString();
                                myInfo.jlcf = dt.Rows[0]["jlcf"].ToString();
                                myInfo.byxx = dt.Rows[0]["byxx"].ToString();
                                myInfo.byxx1 = dt.Rows[0]["byxx1"].ToString();
                                myInfo.byxx2 = dt.Rows[0]["byxx2"].ToString();
                                myInfo.byxx3 = dt.Rows[0]["byxx3"].ToString();
                                myInfo.byxx4 = dt.Rows[0]["byxx4"].ToString();
                                myInfo.jtcy = dt.Rows[0]["jtcy"].ToString();
                                myInfo.xxgzjl = dt.Rows[0]["xxgzjl"].ToString();
                                myInfo.yxsm = dt.Rows[0]["yxsm"].ToString();
                                myInfo.yjfxm = dt.Rows[0]["yjfxm"].ToString();
                                myInfo.zzllm = dt.Rows[0]["zzllm"].ToString();
                                myInfo.zzllmc = dt.Rows[0]["zzllmc"].ToString();
                                myInfo.wgym = dt.Rows[0]["wgym"].ToString();
                                myInfo.wgymc = dt.Rows[0]["wgymc"].ToString();
                                myInfo.ywk1m = dt.Rows[0]["ywk1m"].ToString();
                                myInfo.ywk1mc = dt.Rows[0]["ywk1mc"].ToString();
                                myInfo.ywk2m = dt.Rows[0]["ywk2m"].ToString();
                                myInfo.ywk2mc = dt.Rows[0]["ywk2mc"].ToString();
                                myInfo.zxjh = dt.Rows[0]["zxjh"].ToString();
                                myInfo.jfbz = dt.Rows[0]["jfbz"].ToString();
                                myInfo.zxbz = dt.Rows[0]["zxbz"].ToString();
                                myInfo.bmsj = dt.Rows[0]["bmsj"].ToString();
                                myInfo.xgsj = dt.Rows[0]["xgsj"].ToString();
                                myInfo.qrsj = dt.Rows[0]["qrsj"].ToString();
                                myInfo.bkdwdm = dt.Rows[0]["bkdwdm"].ToString();
                                myInfo.bkzydm = dt.Rows[0]["bkzydm"].ToString();
                                myInfo.ksfsm = dt.Rows[0]["ksfsm"].ToString();
                                myInfo.xyjrm = dt.Rows[0]["xyjrm"].ToString();
                                myInfo.kzyxx = dt.Rows[0]["kzyxx"].ToString();
                                myInfo.xwdcbj = "1";
                                myInfo.tjdwdm = targetSchoolList.SelectedValue;
                                if (this.timeSlotCheck.Checked == true && this.transferRecordCheck.Checked == false)
                                    myInfo.bz = "1";
                                if (this.timeSlotCheck.Checked == false && this.transferRecordCheck.Checked == true)
                                    myInfo.bz = "2";
                                if (this.timeSlotCheck.Checked == true && this.transferRecordCheck.Checked == true)
                                    myInfo.bz = "3";
                            }
                            int result;
                            try
                            {
                                // After a successful save, a zs_ss_wxdcdybj row is added for this
                                // ksbh only if none exists, so repeated transfers do not duplicate
                                // it; the SelAll branch does not add this row.
                                result = Manage.zs_ss_tjxxbcjAddUpdate(myInfo);
                                // The count is compared as text, so the insert runs only when
                                // ExecuteScalar's value prints exactly as "0".
                                if (new Admissions5.Component.Comm().ExecuteScalar("select count(ksbh) from zs_ss_wxdcdybj where ksbh='" + SqlText(strChk[j]) + "'").ToString()== "0")
                                {
                                    //没有考生编号,增加一条新的记录
                                    new Admissions5.Component.Comm().ExecuteSql("Insert Into zs_ss_wxdcdybj Select '" + SqlText(strChk[j]) + "','0','0'");

                                }
                            }
                            catch (Exception ex0)
                            {
                                // On failure the exception text is shown and the loop stops;
                                // records already saved for earlier ksbh values are kept.
                                Admissions5.SystemFramework.Tools.StringToAlert(ex0.ToString());
                                return;
                            }
                        }
                    }
                    // Runs after either branch; in the SelAll branch this is the second rebind,
                    // after the one inside that branch.
                    this.BindData();
                    SelAll.Checked = false;
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "提交成功!");
                }
               
            }
            #endregion





     

            #region 打印列表

             /// <summary>
            /// 打印列表 
             /// </summary>
             /// <param name="sender"></param>
             /// <param name="e"></param>
            private void Linkbutton1_Click(object sender, System.EventArgs e)
            {
                // Print link: needs at least one checked row on the current grid page.
                string chkid = "";
                chkid = this.GetChkID();
                string[] strChk;
                strChk = chkid.Split(',');
                // With nothing checked a message is shown and no print window opens.
                if (chkid == "")
                {
                    Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "请选择要打印的学生!");
                    return;

                }
                // The year and the comma-separated ksbh list are passed to the print page through
                // Session keys "zsnd" and "Dywxtjsxx", so they must be set before the window
                // opens.
                Session["zsnd"] = yearList.SelectedValue;
                Session["Dywxtjsxx"] = chkid;
                // Registers a startup script that opens the print page in a new browser window
                // once this response loads.
                this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('Kstjwxdccl_print_ss.aspx')</script>");



               
            }



            #endregion


    }
}
