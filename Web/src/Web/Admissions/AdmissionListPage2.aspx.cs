/*
 * Lists exam candidates for provisional admission, lets staff record or cancel an admission row
 * for each candidate, and locks further changes once the college submits. On the first request,
 * Page_Load fills the college, group and exam-type lists. For a user whose
 * Session["Zsgl_LoginUserYx"] is not empty, it also checks that the college's rule groups and
 * scores are complete, then rewrites ranks through SetPm. BindSql chooses one query from the
 * checkboxes, the candidate number box and the exam type, and binddata runs it with paging and
 * sort state kept in Session["nlqgl_ss1"] and Session["nlqgl_ss1sort"]. The grid's update and
 * delete handlers write zs_ss_lqb and zs_sbm and then rebind. Gnkfsz reads zs_ss_zykfsz after
 * every bind and disables editing when the college's czzt flag is '0', which the submit button
 * sets.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

//引用的类
using Admissions5.Component;
using Admissions5.SystemFramework;
using System.Data.SqlClient;//引入数据库操作的类

namespace Web.Admissions
{
    /// <summary>
    /// Code-behind page whose controls are declared by the markup and attached to handlers in
    /// InitializeComponent. Every query is scoped to the current year through the subquery "select
    /// zsnd from zs_dwxx", so rows from other years never appear.
    /// </summary>
    public class AdmissionListPage2 : System.Web.UI.Page
    {
        /// <summary>
        /// Its SelectedValue is the yxsh code that scopes nearly every query, ranking pass and
        /// quota check here. For a user with a non-empty Session["Zsgl_LoginUserYx"], it holds only
        /// the matching college rows and no blank entry, so the first row is selected.
        /// </summary>
        protected DropDownList CollegeList;
        /// <summary>
        /// Values are ksfsm codes from dm_ksfs, with a blank first entry. The chosen code picks the
        /// BindSql branch, the quota rule in dgData_UpdateCommand and the default admission
        /// category in dgData_EditCommand.
        /// </summary>
        protected DropDownList ExamTypeList;
        /// <summary>
        /// Only the values "wlq" and "nlq" have an effect. "wlq" keeps candidates without a
        /// zs_ss_lqb row whose lqbj is '1' or '2', "nlq" keeps those with one, and any other value
        /// adds no filter. The mode also switches grid columns 15 and 16 and the submit button in
        /// binddata.
        /// </summary>
        protected DropDownList QueryModeList;
        protected ImageButton Ibselect;
        protected Label RecordCountLabel;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        /// <summary>
        /// Holds zbdm codes for the selected college. It is used only by the exam type 21 and 25
        /// queries and by the type 21 quota check, and Page_Load shows it only for those two types.
        /// </summary>
        protected DropDownList GroupList;
        protected Label GroupSummaryLabel;
        protected LinkButton SubmitButton;
        /// <summary>
        /// External pager control. Its 1-based page index is mirrored into Session["nlqgl_ss1"] so
        /// that binddata can restore the page on every rebind.
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected DropDownList Dropdownlist1;
        protected DropDownList Dropdownlist2;
        protected DropDownList Dropdownlist3;
        protected Label Label1;
        protected DropDownList Dropdownlist4;
        protected ImageButton Imagebutton1;
        protected Label Label2;
        protected Label GroupLabel;
        protected Label Label3;
        protected TextBox TextBox1;
        /// <summary>
        /// Mutually exclusive with SubmittedOnlyCheckBox through the two CheckedChanged handlers.
        /// When checked, BindSql ignores the college and exam type and lists pgbj='1' candidates
        /// from the whole year.
        /// </summary>
        protected CheckBox RankedOnlyCheckBox;
        protected Label AddCandidateLabel;
        /// <summary>
        /// A non-empty value makes BindSql look up that single candidate, unless one of the two
        /// checkboxes is checked, because the checkboxes are tested first.
        /// </summary>
        protected TextBox AddCandidateNumberBox;
        protected CheckBox CheckBox1;
        protected CheckBox SubmittedOnlyCheckBox;
        protected ImageButton Imagebutton2;
        protected Label Label4;

        #region 页面加载事件
        
        //声明全局变量
        protected string MajorCodeFilter = "";

        /// <summary>
        /// Runs on every request. Validation, ranking and the first bind happen only on the initial
        /// GET, while the group-control visibility at the end runs on postbacks too. Each failed
        /// check writes an alert plus history.back script and returns early, which skips the grid
        /// bind and Gnkfsz.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
             // On postbacks the lists and grid keep their state through ViewState, and the event
             // handlers do any rebinding, so reloading here would undo the user's selections.
             if (!this.Page.IsPostBack)
            {
                // An empty session value gets the cross-college tools: the two list filters and
                // adding a candidate by number. Any other value hides them.
                if (Session["Zsgl_LoginUserYx"].ToString() == "")
                {
                    RankedOnlyCheckBox.Visible = true;
                    SubmittedOnlyCheckBox.Visible = true;
                    AddCandidateLabel.Visible = true;
                    AddCandidateNumberBox.Visible = true;
                    Imagebutton2.Visible = true;
                }
                else
                {
                    RankedOnlyCheckBox.Visible = false;
                    SubmittedOnlyCheckBox.Visible = false;
                    AddCandidateLabel.Visible = false;
                    AddCandidateNumberBox.Visible = false;
                    Imagebutton2.Visible = false;
                }

                //“提交”按钮加确定框
                SubmitButton.Attributes.Add("onclick", "return confirm('拟录取确定完成吗?提交后不可以再操作?')");


                //绑定下拉菜单
                BindDrop();
                // The order matters: BindDrop has already run, so CollegeList.SelectedValue holds
                // the user's own college, which the checks below and SetPm read.
                if (Session["Zsgl_LoginUserYx"].ToString() != "")
                {
                    // Counts this college's current-year candidates whose zs_ss_fscj row has
                    // tjbj='1'. A zero count stops the page further down.
                    string strsql = "select count(ksbh) from zs_ss_fscj where tjbj='1' and nd=(select zsnd from zs_dwxx) and ";
                    strsql = strsql + "ksbh in(select ksbh from zs_sbm where yxsm='" + Session["Zsgl_LoginUserYx"].ToString() + "'and nd=(select zsnd from zs_dwxx) )";

                    // Counts candidates with fsbj='1' who also need the extra-test scores: xlm '3'
                    // or '4', or kslym '6', excluding ksfsm '25'.
                    string jssql = "select count(ksbh) from zs_sbm where yxsm='" + Session["Zsgl_LoginUserYx"].ToString() + "' and nd=(select zsnd from zs_dwxx) ";
                    jssql += " and ( xlm='3' or xlm='4' or kslym='6') and ksfsm<>'25' and isnull(fsbj,'0')='1'";

                    // Counts all fsbj='1' candidates of the college. Only a non-zero count
                    // triggers the score checks and the ranking pass.
                    string fssql = "select count(ksbh) from zs_sbm where yxsm='" + Session["Zsgl_LoginUserYx"].ToString() + "' and isnull(fsbj,'0')='1' and nd=(select zsnd from zs_dwxx) ";
                    string zbsql, wjssql;

                    // Counts groups in zs_ss_zbgz that have no row in zs_ss_zbzy. For example,
                    // groups 01 and 02 with majors only under 01 give 1, and the page stops.
                    zbsql = " select count(*)  from zs_ss_zbgz where  yxsh='" + CollegeList.SelectedValue+ "'  and nd=(select zsnd from zs_dwxx) and zbdm not in (select zbdm from zs_ss_zbzy  where  yxsh='"
                        + CollegeList.SelectedValue + "'  and nd=(select zsnd from zs_dwxx))";

                    // The first stop: the college has no zs_ss_zbgz groups at all this year. The
                    // script is written to the response, and returning skips binddata, so the user
                    // is sent back.
                    if (new Comm().ExecuteScalar("select count(*)  from zs_ss_zbgz where yxsh='" + CollegeList.SelectedValue + "'  and nd=(select zsnd from zs_dwxx)").ToString() == "0")
                    {
                        Response.Write("<script>alert('该院系没有维护录取细则!')</script>");
                        Response.Write("<script language=javascript>history.back();</script>");
                        return;
                    }
                    // The second stop: at least one group has a null nzrs, the planned number
                    // later used as the quota in dgData_UpdateCommand.
                    if (new Comm().ExecuteScalar("select count(*)  from zs_ss_zbgz where yxsh='" + CollegeList.SelectedValue + "'  and nd=(select zsnd from zs_dwxx) and nzrs  is null ").ToString() != "0")
                    {
                        Response.Write("<script>alert('录取细则组内招生计划不可以为空!')</script>");
                        Response.Write("<script language=javascript>history.back();</script>");
                        return;
                    }
                    // The third stop: a group has no majors. Without majors, Bindzydm and SetPm
                    // would build an empty IN list for that group.
                    if (new Comm().ExecuteScalar(zbsql).ToString() != "0")
                    {
                        Response.Write("<script>alert('录取细则组内专业不可以为空!')</script>");
                        Response.Write("<script language=javascript>history.back();</script>");
                        return;
                    }

                    // With no fsbj candidates the score checks and ranking are skipped entirely,
                    // and the page goes straight to binding.
                    if (new Comm().ExecuteScalar(fssql).ToString() != "0")
                    {
                        // The extra-test score check applies only when some candidate needs it, so
                        // colleges without such candidates are not blocked.
                        if (new Comm().ExecuteScalar(jssql).ToString() != "0")
                        {
                            // Counts zs_ss_jscj rows with tjbj='1' for candidates of this college.
                            // A count of zero ends the load with an alert.
                            wjssql = "select count(ksbh) from zs_ss_jscj where tjbj='1' and ";
                            wjssql = wjssql + " ksbh in(select ksbh from zs_sbm where yxsm='" + Session["Zsgl_LoginUserYx"].ToString() + "')";
                            //判断加试成绩
                            if (new Comm().ExecuteScalar(wjssql).ToString() == "0")
                            {
                                Response.Write("<script>alert('该院系没有提交加试成绩!')</script>");
                                Response.Write("<script language=javascript>history.back();</script>");
                                return;
                            }
                        }
                        //判断复试成绩
                        if (new Comm().ExecuteScalar(strsql).ToString() == "0")
                        {
                            Response.Write("<script>alert('该院系没有提交复试成绩!')</script>");
                            Response.Write("<script language=javascript>history.back();</script>");
                            return;
                        }

                        // Ranks are rewritten on every first visit once all checks pass, so the
                        // grid's pm column always reflects the current zhcj values.
                        SetPm();
                    }

                }
                //绑定表格
                binddata();
                //根据功能开放设置判定功能模块是否可使用
                Gnkfsz();
            }
            // Type codes "21" and "25" are the only BindSql branches that filter by GroupList, so
            // the group list and its summary are shown only for them.
            if (ExamTypeList.SelectedValue == "21" || ExamTypeList.SelectedValue == "25")
            {
                GroupLabel.Visible = true;
                GroupList.Visible = true;
                GroupSummaryLabel.Visible = true;
            }
            else
            {
                GroupLabel.Visible = false;
                GroupList.Visible = false;
                GroupSummaryLabel.Visible = false;
            }
        }

        #endregion

        #region 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler and control events are
        /// attached before the page raises Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Grid events are routed to handlers whose names differ from the control names, for
        /// example UpdateCommand goes to dgData_UpdateCommand and ItemCreated to
        /// dgData_ItemCreated_1.
        /// </summary>
        private void InitializeComponent()
        {
            this.CollegeList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.GroupList.SelectedIndexChanged += new System.EventHandler(this.drpzb_SelectedIndexChanged);
            this.ExamTypeList.SelectedIndexChanged += new System.EventHandler(this.drpksfs_SelectedIndexChanged);
            this.Ibselect.Click += new System.Web.UI.ImageClickEventHandler(this.Ibselect_Click);
            this.RankedOnlyCheckBox.CheckedChanged += new System.EventHandler(this.chkpgmd_CheckedChanged);
            this.SubmittedOnlyCheckBox.CheckedChanged += new System.EventHandler(this.chktjmd_CheckedChanged);
            this.AddCandidateNumberBox.TextChanged += new System.EventHandler(this.txtzjksbh_TextChanged);
            this.Imagebutton2.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton2_Click);
            this.SubmitButton.Click += new System.EventHandler(this.btntj_Click);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated_1);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.CancelCommand += new DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DataBinding += new System.EventHandler(this.dgData_DataBinding);
            this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 绑定下拉菜单
        /// <summary>
        /// The order is required: zbdata reads CollegeList.SelectedValue, and Bindzy reads both the
        /// college and the group, so each list must be bound before the next one.
        /// </summary>
        private void BindDrop()
        {
            yxdata();
            zbdata();

            //--考生方式
            ExamTypeList.DataSource = new Comm().GetList("select * from dm_ksfs ");
            ExamTypeList.DataTextField = "ksfs";
            ExamTypeList.DataValueField = "ksfsm";
            ExamTypeList.DataBind();
            // The blank first entry means no exam type. With no checkbox or number set, BindSql
            // then returns "", and binddata leaves the grid unbound.
            ExamTypeList.Items.Insert(0, new ListItem("--请选择", ""));

            Bindzy();
        }
        #endregion

        #region 根据功能开放设置判定功能模块是否可使用
        /// <summary>
        /// Applies the switch row in zs_ss_zykfsz whose lb and gndm together give 'S6ssnlqgl', the
        /// same row btntj_Click updates. syzt '0' closes the page. czzt '0' keeps the page readable
        /// but disables submit and the per-row buttons. Without a session college or a matching
        /// row, nothing changes.
        /// </summary>
        private void Gnkfsz()
        {

            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // lb and gndm are concatenated in SQL, so the match is on the joined string. A row
                // with lb 'S6' and gndm 'ssnlqgl' matches.
                DataTable dt = new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S6ssnlqgl' and yxsh='" + Session["Zsgl_LoginUserYx"].ToString() + "'").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // A closed function shows the message and writes a history.back script. The
                    // rest of the page still renders, because the code does not return.
                    if (dt.Rows[0]["syzt"].ToString() == "0")
                    {
                        PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
                        Response.Write("<script language=javascript>history.back();</script>");
                    }
                    else
                    {
                        // It loops over dgData.Items, so it only affects rows that are already
                        // bound. That is why binddata calls it after DataBind.
                        if (dt.Rows[0]["czzt"].ToString() == "0")
                        {
                            SubmitButton.Enabled = false;
                            foreach (DataGridItem foundIndex in dgData.Items)
                            {
                                LinkButton gxForm = (LinkButton)foundIndex.FindControl("Linkbutton3");
                                LinkButton shForm = (LinkButton)foundIndex.FindControl("Linkbutton6");
                                // Header, footer and pager items lack these buttons and give null.
                                // The check skips them so only data rows are disabled.
                                if (gxForm != null && shForm != null)
                                {
                                    gxForm.Enabled = false;
                                    shForm.Enabled = false;
                                }
                            }
                        }
                    }
                }

            }
        }
        #endregion

        #region 绑定下拉菜单--院系
        /// <summary>
        /// A restricted user's list is filtered with LIKE on the session value and has no blank
        /// entry. Other users get every college plus a blank first entry, so their SelectedValue
        /// starts as "", and zbdata then finds no groups.
        /// </summary>
        private void yxdata()
        {
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                CollegeList.DataSource = new Comm().GetList("select * from zs_ss_yxsh where  nd=(select zsnd from zs_dwxx) and yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' order by yxsh").Tables[0].DefaultView;
                CollegeList.DataTextField = "yxmc";
                CollegeList.DataValueField = "yxsh";
                CollegeList.DataBind();
            }
            else
            {

                CollegeList.DataSource = new Comm().GetList("select * from zs_ss_yxsh  where  nd=(select zsnd from zs_dwxx) order by yxsh").Tables[0].DefaultView;
                CollegeList.DataTextField = "yxmc";
                CollegeList.DataValueField = "yxsh";
                CollegeList.DataBind();
                CollegeList.Items.Insert(0, new ListItem("--请选择--", ""));
            }

        }
        #endregion

        #region 绑定下选菜单--组别
        /// <summary>
        /// The list is rebuilt from zs_ss_zbgz for the selected college and has no blank entry, so
        /// the first group, ordered by zbdm, becomes the selection. When the college is "", the
        /// list is empty and GroupList.SelectedValue is "".
        /// </summary>
        private void zbdata()
        {
            GroupList.DataSource = new Comm().GetList("select zbmc,zbdm  from zs_ss_zbgz where yxsh='" + CollegeList.SelectedValue + "' and nd=(select zsnd from zs_dwxx) order by zbdm").Tables[0].DefaultView;
            GroupList.DataTextField = "zbmc";
            GroupList.DataValueField = "zbdm";
            GroupList.DataBind();

        }
        #endregion

        #region 绑定下拉菜单--组合专业
        /// <summary>
        /// Builds the text for GroupSummaryLabel: the group's major names joined by commas, then
        /// the group's nzrs. For example, majors A and B with nzrs 12 give the names "A,B" and the
        /// count 12.
        /// </summary>
        private void Bindzy()
        {

            string zydm = "";
            // Each major name is the top 1 mc from py_zy for the zs_ss_zbzy code. A code with no
            // py_zy row gives an empty name inside the list.
            DataSet ds = new Comm().GetList("select zydm,zymc=(select top 1 mc from py_zy where zydm=zs_ss_zbzy.zydm )  from zs_ss_zbzy where yxsh='" + CollegeList.SelectedValue + "'and zbdm='" + GroupList.SelectedValue + "'  and nd=(select zsnd from zs_dwxx) order by zydm");
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    zydm += ds.Tables[0].Rows[i]["zymc"] + ",";
                //去最后一个逗号
                if (zydm.Length > 0)
                    zydm = zydm.Substring(0, zydm.Length - 1);
            }
            ///计划数
            string grs;
            // isnull turns a null nzrs into 0, so a group without a planned number shows 0.
            grs = new Comm().ExecuteScalar("select isnull(nzrs,0)  from zs_ss_zbgz where yxsh='" + CollegeList.SelectedValue + "'and zbdm='" + GroupList.SelectedValue + "'  and nd=(select zsnd from zs_dwxx)");
            GroupSummaryLabel.Text = "组合专业名称:" + zydm + ". 招生计划;" + grs + "人";
        }

        /// <summary>
        /// Returns the selected group's major codes as a quoted, comma-separated list, for example
        /// '0101','0102', for use inside IN (...) in BindSql. It returns "" when the group has no
        /// majors.
        /// </summary>
        private string Bindzydm()
        {
            string zydm = "";
            DataSet ds = new Comm().GetList("select zydm,zymc=(select  top 1 mc from py_zy where zydm=zs_ss_zbzy.zydm )  from zs_ss_zbzy where yxsh='" + CollegeList.SelectedValue + "'and zbdm='" + GroupList.SelectedValue + "'  and nd=(select zsnd from zs_dwxx) order by zydm");
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    zydm += "'" + ds.Tables[0].Rows[i]["zydm"] + "',";
                //去最后一个逗号
                if (zydm.Length > 0)
                    zydm = zydm.Substring(0, zydm.Length - 1);
            }
            return zydm;
        }

        #endregion

        #region 院系、组别改变时重新绑定
        /// <summary>
        /// Changing the college refreshes the groups and the summary. The grid keeps its rows until
        /// another action calls binddata.
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            zbdata();
            Bindzy();
        }

        /// <summary>
        /// A new group changes the major filter used by the type 21 and 25 queries, so the summary
        /// and the grid are both rebuilt.
        /// </summary>
        private void drpzb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Bindzy();
            binddata();
        }
        #endregion

        #region 查询
        /// <summary>
        /// The query button only rebuilds the grid from the current control values. BindSql reads
        /// all filters at the moment of the click.
        /// </summary>
        private void Ibselect_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            binddata();
        }
        #endregion

        #region 年复系统自动生成复试名次方法
        /// <summary>
        /// Writes pm for every candidate of the selected college, one group at a time. Within a
        /// group, two separate rankings are made: candidates whose bkdwdm equals zs_dwxx.dwdm, and
        /// the rest. Each set is ordered by zhcj descending and numbered from 1. For example, zhcj
        /// 90, 85, 85 give pm 1, 2 and 3, so tied scores still get distinct ranks in the order the
        /// database returns them.
        /// </summary>
        private void SetPm()
        {
            string zydm = "";
            string strsql = "";
            string fssql = "";
            DataSet ds, ds1;
            // Loads the college's groups for the current year. Each group's majors define which
            // candidates share one ranking.
            ds1 = new Comm().GetList("  select nd,yxsh,zbdm from zs_ss_zbgz where nd=(select zsnd from zs_dwxx) and yxsh='" + CollegeList.SelectedValue + "' ");
            //遍历循环组别
            for (int zb = 0; zb < ds1.Tables[0].Rows.Count; zb++)
            {
                //把选择组合专业赋值给变量
                ds = new Comm().GetList("select zydm,zymc=(select  top 1 mc from py_zy where zydm=zs_ss_zbzy.zydm )  from zs_ss_zbzy where yxsh='" + CollegeList.SelectedValue + "'and zbdm='" + ds1.Tables[0].Rows[zb]["zbdm"].ToString() + "'  and nd=(select zsnd from zs_dwxx) order by zydm");
                // Same quoted list as Bindzydm, but built for the group in the loop rather than
                // the group selected in the list.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        zydm += "'" + ds.Tables[0].Rows[i]["zydm"] + "',";
                    //去最后一个逗号
                    if (zydm.Length > 0)
                        zydm = zydm.Substring(0, zydm.Length - 1);
                }

                //更新本院本专业名次
                fssql = "  select ksbh,zhcj,isnull(pm,'') pm  from zs_ss_fscj where ksbh in ( ";
                // Candidates of any exam type except '22' need fsbj='1'. The union adds ksfsm '22'
                // candidates whatever their fsbj, so both kinds are ranked together.
                fssql += " select a.ksbh  from zs_sbm a  where a.fsbj='1' and a.nd=(select zsnd from zs_dwxx ) and a.yxsm='" + CollegeList.SelectedValue + "'and a.ksfsm<>'22'  and  a.bkzydm in (" + zydm + ")  and bkdwdm=(select dwdm from zs_dwxx)   ";
                fssql += " union ";
                fssql += " select a.ksbh  from zs_sbm a  where  a.nd=(select zsnd from zs_dwxx ) and a.yxsm='" + CollegeList.SelectedValue + "'and a.ksfsm='22'  and  a.bkzydm in (" + zydm + ")  and bkdwdm=(select dwdm from zs_dwxx)  ";
                fssql += "  ) order by zhcj desc ";
                ds = new Comm().GetList(fssql);
                // Each rank is written by its own UPDATE. A candidate missing from zs_ss_fscj
                // never appears here and keeps its old pm.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    strsql = " update zs_ss_fscj set pm='" + (i + 1) + "'  where nd=(select nd from zs_dwxx) and ksbh='" + ds.Tables[0].Rows[i]["ksbh"].ToString() + "'";
                    new Comm().ExecuteSql(strsql);
                }

                //更新本院外专业名次
                fssql = "  select ksbh,zhcj,isnull(pm,'') pm  from zs_ss_fscj where ksbh in ( ";
                // The second ranking repeats the query with bkdwdm != dwdm, so ranks for the two
                // sets both start at 1 and overlap.
                fssql += " select a.ksbh  from zs_sbm a  where a.fsbj='1' and a.nd=(select zsnd from zs_dwxx ) and a.yxsm='" + CollegeList.SelectedValue + "'and a.ksfsm<>'22'  and  a.bkzydm in (" + zydm + ")   and bkdwdm!=(select dwdm from zs_dwxx)   ";
                fssql += " union ";
                fssql += " select a.ksbh  from zs_sbm a  where  a.nd=(select zsnd from zs_dwxx ) and a.yxsm='" + CollegeList.SelectedValue + "'and a.ksfsm='22'  and  a.bkzydm in (" + zydm + ")  and bkdwdm!=(select dwdm from zs_dwxx)  ";
                fssql += "  ) order by zhcj desc ";
                ds = new Comm().GetList(fssql);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    strsql = " update zs_ss_fscj set pm='" + (i + 1) + "'  where nd=(select nd from zs_dwxx) and ksbh='" + ds.Tables[0].Rows[i]["ksbh"].ToString() + "'";
                    new Comm().ExecuteSql(strsql);
                }
                // Resetting the list is required; otherwise the next group's codes would be
                // appended to this group's codes.
                zydm = "";
            }
        }
        #endregion

        #region 绑定查询语句
        /// <summary>
        /// Returns one SELECT, or "" when nothing applies. The checks run in a fixed order:
        /// RankedOnlyCheckBox, SubmittedOnlyCheckBox, the candidate number, then exam types 21, 25,
        /// 23/27, 22, 24, 26, 28 and 29. Every branch selects the same columns in the same order so
        /// the grid's bound columns line up. Each branch can add the QueryModeList filter.
        /// </summary>
        private string BindSql()
        {
            string strsql = "";

            // This branch has no college, exam type or group filter. It lists every current-year
            // candidate with fsbj='1' and pgbj='1'.
            if (RankedOnlyCheckBox.Checked)
            {
                strsql += "  select a.ksbh,a.xm,bkzymc=(select top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,bklb=(select bklb  From dm_bklbm where bklbm=a.bklbm),a.bz,";
                // lqbj '1' and '2' map to two status texts and anything else to a third.
                // dgData_DeleteCommand compares a grid label with the '1' text to block
                // cancelling.
                strsql += "   isnull(b.zhcj,0) zhcj ,isnull(b.pm,'') pm,case c.lqbj when '1'then '已审核'when '2'then '拟录取'else '未录取'end lqbj,";
                strsql += "  lqlbmc=(select lqlbmc from dm_lqlb where lqlbm=c.lqlbm ),c.lqlbm,zymc=(select top 1 mc from py_zy where zydm=c.zydm),c.zydm,c.dxwpdwssm, c.dxwpdw,case when c.lqzt='1' then '是' when c.lqzt='2' then '否'  when c.lqzt='3' then  '' else '' end lqzt,";
                // ssmzbj='1' maps to one of two texts depending on whether kslym is '5'.
                // dgData_ItemDataBound reads these texts to narrow the admission category list.
                strsql += "  dsxm=(select top 1 dsxm from zs_dsxx where dsbh=c.dsbh ),c.dsbh,jxjlbmc=(select lbmc From zs_dm_jxjlb  where lbdm=c.jxjlb),c.jxjlb,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym!='5' then '双少' else '' end ssmzbj  ";
                strsql += "  from zs_sbm a ";
                // Left joins keep candidates with no score, admission or extra-test row. isnull
                // then turns a missing zhcj into 0 and a missing pm into ''.
                strsql += "	left join zs_ss_Fscj b on a.nd=b.nd and a.ksbh=b.ksbh";
                strsql += "  left join zs_ss_lqb c on a.nd=c.nd and a.ksbh=c.ksbh ";
                strsql += "  left join zs_ss_jscj d on  a.nd=d.nd and a.ksbh=d.ksbh";
                strsql += "  left join zs_ss_zhcjxsb e on a.nd=e.nd and a.yxsm=e.yxsh ";
                strsql += "  where a.fsbj='1' and a.nd=(select zsnd from zs_dwxx ) and a.pgbj='1'  ";
                //未录取学生查询
                if (QueryModeList.SelectedValue == "wlq")
                    strsql += " and (isnull(c.lqbj,0)!='1' and   isnull(c.lqbj,0)!='2')";

                // The "wlq" filter above and this "nlq" filter split the rows. isnull maps a
                // missing zs_ss_lqb row to 0, so candidates never admitted count as "wlq".
                if (QueryModeList.SelectedValue == "nlq")
                    strsql += " and (isnull(c.lqbj,0)='1' or isnull(c.lqbj,0)='2')";

                // The cross-college lists sort by candidate number. The per-college branches below
                // sort by yxsm and then pm.
                strsql += " order by a.ksbh ";
                return strsql;

            }

            else if (SubmittedOnlyCheckBox.Checked)
            {
                // This branch also ignores the college and uses zs_sbm.tjbj='1' instead of fsbj,
                // so candidates below the threshold can appear.
                strsql += "  select a.ksbh,a.xm,bkzymc=(select  top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,bklb=(select bklb  From dm_bklbm where bklbm=a.bklbm),a.bz,";
                strsql += "   isnull(b.zhcj,0) zhcj ,isnull(b.pm,'') pm,case c.lqbj when '1'then '已审核'when '2'then '拟录取'else '未录取'end lqbj,";
                strsql += "  lqlbmc=(select lqlbmc from dm_lqlb where lqlbm=c.lqlbm ),c.lqlbm,zymc=(select  top 1 mc from py_zy where zydm=c.zydm),c.zydm,c.dxwpdwssm, c.dxwpdw,case when c.lqzt='1' then '是' when c.lqzt='2' then '否'  when c.lqzt='3' then  '' else '' end lqzt,";
                strsql += "  dsxm=(select top 1 dsxm from zs_dsxx where dsbh=c.dsbh ),c.dsbh,jxjlbmc=(select lbmc From zs_dm_jxjlb  where lbdm=c.jxjlb),c.jxjlb ,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym!='5' then '双少' else '' end ssmzbj  ";
                strsql += "  from zs_sbm a ";
                strsql += "	left join zs_ss_Fscj b on a.nd=b.nd and a.ksbh=b.ksbh";
                strsql += "  left join zs_ss_lqb c on a.nd=c.nd and a.ksbh=c.ksbh ";
                strsql += "  left join zs_ss_jscj d on  a.nd=d.nd and a.ksbh=d.ksbh";
                strsql += "  left join zs_ss_zhcjxsb e on a.nd=e.nd and a.yxsm=e.yxsh ";
                strsql += "  where a.tjbj='1' and a.nd=(select zsnd from zs_dwxx ) ";
                //未录取学生查询
                if (QueryModeList.SelectedValue == "wlq")
                    strsql += " and (isnull(c.lqbj,0)!='1' and   isnull(c.lqbj,0)!='2')";

                if (QueryModeList.SelectedValue == "nlq")
                    strsql += " and (isnull(c.lqbj,0)='1' or isnull(c.lqbj,0)='2')";

                strsql += " order by a.ksbh ";
                return strsql;

            }

            else if (AddCandidateNumberBox.Text != "")
            {
                // Finds one candidate by number. The input has its quotes doubled, and fsbj='1' is
                // still required, so a known number below the threshold returns no row.
                strsql += "  select a.ksbh,a.xm,bkzymc=(select top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,bklb=(select bklb  From dm_bklbm where bklbm=a.bklbm),a.bz,";
                strsql += "   isnull(b.zhcj,0) zhcj ,isnull(b.pm,'') pm,case c.lqbj when '1'then '已审核'when '2'then '拟录取'else '未录取'end lqbj,";
                strsql += "  lqlbmc=(select lqlbmc from dm_lqlb where lqlbm=c.lqlbm ),c.lqlbm,zymc=(select top 1 mc from py_zy where zydm=c.zydm),c.zydm,c.dxwpdwssm, c.dxwpdw,case when c.lqzt='1' then '是' when c.lqzt='2' then '否'  when c.lqzt='3' then  '' else '' end lqzt,";
                strsql += "  dsxm=(select top 1 dsxm from zs_dsxx where dsbh=c.dsbh ),c.dsbh,jxjlbmc=(select lbmc From zs_dm_jxjlb  where lbdm=c.jxjlb),c.jxjlb, case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym!='5' then '双少' else '' end ssmzbj  ";
                strsql += "  from zs_sbm a ";
                strsql += "	left join zs_ss_Fscj b on a.nd=b.nd and a.ksbh=b.ksbh";
                strsql += "  left join zs_ss_lqb c on a.nd=c.nd and a.ksbh=c.ksbh ";
                strsql += "  left join zs_ss_jscj d on  a.nd=d.nd and a.ksbh=d.ksbh";
                strsql += "  left join zs_ss_zhcjxsb e on a.nd=e.nd and a.yxsm=e.yxsh ";
                strsql +="  where a.fsbj='1' and a.nd=(select zsnd from zs_dwxx ) and a.ksbh='" + AddCandidateNumberBox.Text.Replace("'", "''") + "' ";
                //未录取学生查询
                if (QueryModeList.SelectedValue == "wlq")
                    strsql += " and (isnull(c.lqbj,0)!='1' and   isnull(c.lqbj,0)!='2')";

                if (QueryModeList.SelectedValue == "nlq")
                    strsql += " and (isnull(c.lqbj,0)='1' or isnull(c.lqbj,0)='2')";

                strsql += " order by a.ksbh ";
                return strsql;
            }

            //工学联考考试
            else if (ExamTypeList.SelectedValue != "" && GroupList.SelectedValue != "" && ExamTypeList.SelectedValue == "21")
            {
                //切割查询选择组合专业
                MajorCodeFilter = Bindzydm();
                // Exam type 21 needs a group. The rows are limited to the group's majors through
                // MajorCodeFilter, which Bindzydm refreshes on every call.
                strsql += "  select a.ksbh,a.xm,bkzymc=(select top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,bklb=(select bklb  From dm_bklbm where bklbm=a.bklbm),a.bz,";
                strsql += "   isnull(b.zhcj,0) zhcj ,isnull(b.pm,'') pm,case c.lqbj when '1'then '已审核'when '2'then '拟录取'else '未录取'end lqbj,";
                strsql += "  lqlbmc=(select lqlbmc from dm_lqlb where lqlbm=c.lqlbm ),c.lqlbm,zymc=(select top 1 mc from py_zy where zydm=c.zydm),c.zydm,c.dxwpdwssm, c.dxwpdw,case when c.lqzt='1' then '是' when c.lqzt='2' then '否'  when c.lqzt='3' then  '' else '' end lqzt,";
                strsql += "  dsxm=(select top 1 dsxm from zs_dsxx where dsbh=c.dsbh ),c.dsbh,jxjlbmc=(select lbmc From zs_dm_jxjlb  where lbdm=c.jxjlb),c.jxjlb,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym!='5' then '双少' else '' end ssmzbj   ";
                strsql += "  from zs_sbm a ";
                strsql += "	left join zs_ss_Fscj b on a.nd=b.nd and a.ksbh=b.ksbh";
                strsql += "  left join zs_ss_lqb c on a.nd=c.nd and a.ksbh=c.ksbh ";
                strsql += "  left join zs_ss_jscj d on  a.nd=d.nd and a.ksbh=d.ksbh";
                strsql += "  left join zs_ss_zhcjxsb e on a.nd=e.nd and a.yxsm=e.yxsh ";
                // Scoped to the selected college and the exact ksfsm. For example, college '001'
                // and type '21' keep only rows with yxsm '001' and ksfsm '21'.
                strsql += "  where a.fsbj='1' and a.nd=(select zsnd from zs_dwxx ) and a.yxsm='" + CollegeList.SelectedValue + "'and a.ksfsm='" + ExamTypeList.SelectedValue + "' ";
                strsql += "  and  a.bkzydm in (" + MajorCodeFilter + ")";
                //未录取学生查询
                if (QueryModeList.SelectedValue == "wlq")
                    strsql += " and (isnull(c.lqbj,0)!='1' and   isnull(c.lqbj,0)!='2')";

                if (QueryModeList.SelectedValue == "nlq")
                    strsql += " and (isnull(c.lqbj,0)='1' or isnull(c.lqbj,0)='2')";

                strsql += " order by a.yxsm,b.pm ";
                return strsql;
            }
            //免试生
            else if (ExamTypeList.SelectedValue != "" && GroupList.SelectedValue != "" && ExamTypeList.SelectedValue == "25")
            {
                //切割查询选择组合专业
                MajorCodeFilter = Bindzydm();
                // Type 25 has the same shape as type 21 except for the fifth join. Like every
                // branch, it selects no column from that table.
                strsql += "  select a.ksbh,a.xm,bkzymc=(select top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,bklb=(select bklb  From dm_bklbm where bklbm=a.bklbm),a.bz,";
                strsql += "   isnull(b.zhcj,0) zhcj ,isnull(b.pm,'') pm,case c.lqbj when '1'then '已审核'when '2'then '拟录取'else '未录取'end lqbj,";
                strsql += "  lqlbmc=(select lqlbmc from dm_lqlb where lqlbm=c.lqlbm ),c.lqlbm,zymc=(select top 1 mc from py_zy where zydm=c.zydm),c.zydm,c.dxwpdwssm, c.dxwpdw,case when c.lqzt='1' then '是' when c.lqzt='2' then '否'  when c.lqzt='3' then  '' else '' end lqzt,";
                strsql += "  dsxm=(select top 1 dsxm from zs_dsxx where dsbh=c.dsbh ),c.dsbh,jxjlbmc=(select lbmc From zs_dm_jxjlb  where lbdm=c.jxjlb),c.jxjlb ,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym!='5' then '双少' else '' end ssmzbj  ";
                strsql += "  from zs_sbm a ";
                strsql += "	left join zs_ss_Fscj b on a.nd=b.nd and a.ksbh=b.ksbh";
                strsql += "  left join zs_ss_lqb c on a.nd=c.nd and a.ksbh=c.ksbh ";
                strsql += "  left join zs_ss_jscj d on  a.nd=d.nd and a.ksbh=d.ksbh";
                // Joined on the candidate's major against zs_ss_zhcjxsb_mba instead of on the
                // college against zs_ss_zhcjxsb.
                strsql += "  left join zs_ss_zhcjxsb_mba e on a.nd=e.nd and a.bkzydm=e.zydm ";
                strsql += "  where a.fsbj='1' and a.nd=(select zsnd from zs_dwxx ) and a.yxsm='" + CollegeList.SelectedValue + "'and a.ksfsm='" + ExamTypeList.SelectedValue + "' ";
                strsql += "  and  a.bkzydm in (" + MajorCodeFilter + ")";
                //未录取学生查询
                if (QueryModeList.SelectedValue == "wlq")
                    strsql += " and (isnull(c.lqbj,0)!='1' and   isnull(c.lqbj,0)!='2')";

                if (QueryModeList.SelectedValue == "nlq")
                    strsql += " and (isnull(c.lqbj,0)='1' or isnull(c.lqbj,0)='2')";

                strsql += " order by a.yxsm,b.pm ";
                return strsql;
            }
            else
            {
                //一志愿院校考试
                if (ExamTypeList.SelectedValue != "")
                    if (ExamTypeList.SelectedValue == "23" || ExamTypeList.SelectedValue == "27")
                    {
                        // Types 23 and 27 share one query. They filter by college and exam type
                        // only, not by group, so all majors of the college appear.
                        strsql += "  select a.ksbh,a.xm,bkzymc=(select top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,bklb=(select bklb  From dm_bklbm where bklbm=a.bklbm),a.bz,";
                        strsql += "   isnull(b.zhcj,0) zhcj ,isnull(b.pm,'') pm,case c.lqbj when '1'then '已审核'when '2'then '拟录取'else '未录取'end lqbj,";
                        strsql += "  lqlbmc=(select lqlbmc from dm_lqlb where lqlbm=c.lqlbm ),c.lqlbm,zymc=(select top 1  mc from py_zy where zydm=c.zydm),c.zydm,c.dxwpdwssm, c.dxwpdw,case when c.lqzt='1' then '是' when c.lqzt='2' then '否'  when c.lqzt='3' then  '' else '' end lqzt,";
                        strsql += "  dsxm=(select top 1 dsxm from zs_dsxx where dsbh=c.dsbh ),c.dsbh,jxjlbmc=(select lbmc From zs_dm_jxjlb  where lbdm=c.jxjlb),c.jxjlb,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym!='5' then '双少' else '' end ssmzbj   ";
                        strsql += "  from zs_sbm a ";
                        strsql += "	left join zs_ss_Fscj b on a.nd=b.nd and a.ksbh=b.ksbh";
                        strsql += "  left join zs_ss_lqb c on a.nd=c.nd and a.ksbh=c.ksbh ";
                        strsql += "  left join zs_ss_jscj d on  a.nd=d.nd and a.ksbh=d.ksbh";
                        strsql += "  left join zs_ss_zhcjxsb e on a.nd=e.nd and a.yxsm=e.yxsh ";
                        strsql += "  where a.fsbj='1' and a.nd=(select zsnd from zs_dwxx ) and a.yxsm='" + CollegeList.SelectedValue + "'and a.ksfsm='" + ExamTypeList.SelectedValue + "' ";
                        //未录取学生查询
                        if (QueryModeList.SelectedValue == "wlq")
                            strsql += " and (isnull(c.lqbj,0)!='1' and   isnull(c.lqbj,0)!='2')";

                        if (QueryModeList.SelectedValue == "nlq")
                            strsql += " and (isnull(c.lqbj,0)='1' or isnull(c.lqbj,0)='2')";

                        strsql += " order by a.yxsm,b.pm ";
                        return strsql;
                    }
                if (ExamTypeList.SelectedValue != "" && ExamTypeList.SelectedValue == "22")
                {
                    // Type 22 is the only per-college branch without fsbj='1', matching the way
                    // SetPm and the quota queries treat ksfsm '22'.
                    strsql += "  select a.ksbh,a.xm,bkzymc=(select top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,bklb=(select bklb  From dm_bklbm where bklbm=a.bklbm),a.bz,";
                    strsql += "   isnull(b.zhcj,0) zhcj ,isnull(b.pm,'') pm,case c.lqbj when '1'then '已审核'when '2'then '拟录取'else '未录取'end lqbj,";
                    strsql += "  lqlbmc=(select lqlbmc from dm_lqlb where lqlbm=c.lqlbm ),c.lqlbm,zymc=(select top 1  mc from py_zy where zydm=c.zydm),c.zydm,c.dxwpdwssm, c.dxwpdw,case when c.lqzt='1' then '是' when c.lqzt='2' then '否'  when c.lqzt='3' then  '' else '' end lqzt,";
                    strsql += "  dsxm=(select top 1 dsxm from zs_dsxx where dsbh=c.dsbh ),c.dsbh,jxjlbmc=(select lbmc From zs_dm_jxjlb  where lbdm=c.jxjlb),c.jxjlb ,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym!='5' then '双少' else '' end ssmzbj  ";
                    strsql += "  from zs_sbm a ";
                    strsql += "	left join zs_ss_Fscj b on a.nd=b.nd and a.ksbh=b.ksbh";
                    strsql += "  left join zs_ss_lqb c on a.nd=c.nd and a.ksbh=c.ksbh ";
                    strsql += "  left join zs_ss_jscj d on  a.nd=d.nd and a.ksbh=d.ksbh";
                    strsql += "  left join zs_ss_zhcjxsb e on a.nd=e.nd and a.yxsm=e.yxsh ";
                    strsql += "  where  a.nd=(select zsnd from zs_dwxx ) and a.yxsm='" + CollegeList.SelectedValue + "'and a.ksfsm='" + ExamTypeList.SelectedValue + "' ";
                    //未录取学生查询
                    if (QueryModeList.SelectedValue == "wlq")
                        strsql += " and (isnull(c.lqbj,0)!='1' and   isnull(c.lqbj,0)!='2')";

                    if (QueryModeList.SelectedValue == "nlq")
                        strsql += " and (isnull(c.lqbj,0)='1' or isnull(c.lqbj,0)='2')";

                    strsql += " order by a.yxsm,b.pm ";
                    return strsql;
                }
                //外籍面试
                else if (ExamTypeList.SelectedValue != "" && ExamTypeList.SelectedValue == "24")
                {
                    // Types 24, 26, 28 and 29 each repeat the type 23 query with their own code. A
                    // new type needs its own branch, or it falls through to "".
                    strsql += "  select a.ksbh,a.xm,bkzymc=(select top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,bklb=(select bklb  From dm_bklbm where bklbm=a.bklbm),a.bz,";
                    strsql += "   isnull(b.zhcj,0) zhcj ,isnull(b.pm,'') pm,case c.lqbj when '1'then '已审核'when '2'then '拟录取'else '未录取'end lqbj,";
                    strsql += "  lqlbmc=(select lqlbmc from dm_lqlb where lqlbm=c.lqlbm ),c.lqlbm,zymc=(select  top 1 mc from py_zy where zydm=c.zydm),c.zydm,c.dxwpdwssm, c.dxwpdw,case when c.lqzt='1' then '是' when c.lqzt='2' then '否'  when c.lqzt='3' then  '' else '' end lqzt,";
                    strsql += "  dsxm=(select top 1 dsxm from zs_dsxx where dsbh=c.dsbh ),c.dsbh,jxjlbmc=(select lbmc From zs_dm_jxjlb  where lbdm=c.jxjlb),c.jxjlb ,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym!='5' then '双少' else '' end ssmzbj ";
                    strsql += "  from zs_sbm a ";
                    strsql += "	left join zs_ss_Fscj b on a.nd=b.nd and a.ksbh=b.ksbh";
                    strsql += "  left join zs_ss_lqb c on a.nd=c.nd and a.ksbh=c.ksbh ";
                    strsql += "  left join zs_ss_jscj d on  a.nd=d.nd and a.ksbh=d.ksbh";
                    strsql += "  left join zs_ss_zhcjxsb e on a.nd=e.nd and a.yxsm=e.yxsh ";
                    strsql += "  where a.fsbj='1' and a.nd=(select zsnd from zs_dwxx ) and a.yxsm='" + CollegeList.SelectedValue + "'and a.ksfsm='" + ExamTypeList.SelectedValue + "' ";
                    //未录取学生查询
                    if (QueryModeList.SelectedValue == "wlq")
                        strsql += " and (isnull(c.lqbj,0)!='1' and   isnull(c.lqbj,0)!='2')";

                    if (QueryModeList.SelectedValue == "nlq")
                        strsql += " and (isnull(c.lqbj,0)='1' or isnull(c.lqbj,0)='2')";

                    strsql += " order by a.yxsm,b.pm ";
                    return strsql;
                }
                //网络考试
                else if (ExamTypeList.SelectedValue != "" && ExamTypeList.SelectedValue == "26")
                {
                    strsql += "  select a.ksbh,a.xm,bkzymc=(select  top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,bklb=(select bklb  From dm_bklbm where bklbm=a.bklbm),a.bz,";
                    strsql += "   isnull(b.zhcj,0) zhcj ,isnull(b.pm,'') pm,case c.lqbj when '1'then '已审核'when '2'then '拟录取'else '未录取'end lqbj,";
                    strsql += "  lqlbmc=(select lqlbmc from dm_lqlb where lqlbm=c.lqlbm ),c.lqlbm,zymc=(select  top 1 mc from py_zy where zydm=c.zydm),c.zydm,c.dxwpdwssm, c.dxwpdw,case when c.lqzt='1' then '是' when c.lqzt='2' then '否'  when c.lqzt='3' then  '' else '' end lqzt,";
                    strsql += "  dsxm=(select top 1 dsxm from zs_dsxx where dsbh=c.dsbh ),c.dsbh,jxjlbmc=(select lbmc From zs_dm_jxjlb  where lbdm=c.jxjlb),c.jxjlb,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym!='5' then '双少' else '' end ssmzbj  ";
                    strsql += "  from zs_sbm a ";
                    strsql += "	left join zs_ss_Fscj b on a.nd=b.nd and a.ksbh=b.ksbh";
                    strsql += "  left join zs_ss_lqb c on a.nd=c.nd and a.ksbh=c.ksbh ";
                    strsql += "  left join zs_ss_jscj d on  a.nd=d.nd and a.ksbh=d.ksbh";
                    strsql += "  left join zs_ss_zhcjxsb e on a.nd=e.nd and a.yxsm=e.yxsh ";
                    strsql += "  where a.fsbj='1' and a.nd=(select zsnd from zs_dwxx ) and a.yxsm='" + CollegeList.SelectedValue + "'and a.ksfsm='" + ExamTypeList.SelectedValue + "' ";
                    //未录取学生查询
                    if (QueryModeList.SelectedValue == "wlq")
                        strsql += " and (isnull(c.lqbj,0)!='1' and   isnull(c.lqbj,0)!='2')";

                    if (QueryModeList.SelectedValue == "nlq")
                        strsql += " and (isnull(c.lqbj,0)='1' or isnull(c.lqbj,0)='2')";

                    strsql += " order by a.yxsm,b.pm ";
                    return strsql;
                }
                //资格复审
                else if (ExamTypeList.SelectedValue != "" && ExamTypeList.SelectedValue == "28")
                {
                    strsql += "  select a.ksbh,a.xm,bkzymc=(select top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,bklb=(select bklb  From dm_bklbm where bklbm=a.bklbm),a.bz,";
                    strsql += "   isnull(b.zhcj,0) zhcj ,isnull(b.pm,'') pm,case c.lqbj when '1'then '已审核'when '2'then '拟录取'else '未录取'end lqbj,";
                    strsql += "  lqlbmc=(select lqlbmc from dm_lqlb where lqlbm=c.lqlbm ),c.lqlbm,zymc=(select  top 1 mc from py_zy where zydm=c.zydm),c.zydm,c.dxwpdwssm, c.dxwpdw,case when c.lqzt='1' then '是' when c.lqzt='2' then '否'  when c.lqzt='3' then  '' else '' end lqzt,";
                    strsql += "  dsxm=(select top 1 dsxm from zs_dsxx where dsbh=c.dsbh ),c.dsbh,jxjlbmc=(select lbmc From zs_dm_jxjlb  where lbdm=c.jxjlb),c.jxjlb ,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym!='5' then '双少' else '' end ssmzbj ";
                    strsql += "  from zs_sbm a ";
                    strsql += "	left join zs_ss_Fscj b on a.nd=b.nd and a.ksbh=b.ksbh";
                    strsql += "  left join zs_ss_lqb c on a.nd=c.nd and a.ksbh=c.ksbh ";
                    strsql += "  left join zs_ss_jscj d on  a.nd=d.nd and a.ksbh=d.ksbh";
                    strsql += "  left join zs_ss_zhcjxsb e on a.nd=e.nd and a.yxsm=e.yxsh ";
                    strsql += "  where a.fsbj='1' and a.nd=(select zsnd from zs_dwxx ) and a.yxsm='" + CollegeList.SelectedValue + "'and a.ksfsm='" + ExamTypeList.SelectedValue + "' ";
                    //未录取学生查询
                    if (QueryModeList.SelectedValue == "wlq")
                        strsql += " and (isnull(c.lqbj,0)!='1' and   isnull(c.lqbj,0)!='2')";

                    if (QueryModeList.SelectedValue == "nlq")
                        strsql += " and (isnull(c.lqbj,0)='1' or isnull(c.lqbj,0)='2')";

                    strsql += " order by a.yxsm,b.pm ";
                    return strsql;
                }
                else if (ExamTypeList.SelectedValue != "" && ExamTypeList.SelectedValue == "29")
                {
                    // Type 29 is the last code handled. Any other code, including "", reaches the
                    // final else and returns "", so binddata skips the bind.
                    strsql += "  select a.ksbh,a.xm,bkzymc=(select  top 1 mc from py_zy where zydm=a.bkzydm),a.bkzydm,bklb=(select bklb  From dm_bklbm where bklbm=a.bklbm),a.bz,";
                    strsql += "   isnull(b.zhcj,0) zhcj ,isnull(b.pm,'') pm,case c.lqbj when '1'then '已审核'when '2'then '拟录取'else '未录取'end lqbj,";
                    strsql += "  lqlbmc=(select lqlbmc from dm_lqlb where lqlbm=c.lqlbm ),c.lqlbm,zymc=(select  top 1 mc from py_zy where zydm=c.zydm),c.zydm,c.dxwpdwssm, c.dxwpdw,case when c.lqzt='1' then '是' when c.lqzt='2' then '否'  when c.lqzt='3' then  '' else '' end lqzt,";
                    strsql += "  dsxm=(select top 1 dsxm from zs_dsxx where dsbh=c.dsbh ),c.dsbh,jxjlbmc=(select lbmc From zs_dm_jxjlb  where lbdm=c.jxjlb),c.jxjlb ,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym!='5' then '双少' else '' end ssmzbj ";
                    strsql += "  from zs_sbm a ";
                    strsql += "	left join zs_ss_Fscj b on a.nd=b.nd and a.ksbh=b.ksbh";
                    strsql += "  left join zs_ss_lqb c on a.nd=c.nd and a.ksbh=c.ksbh ";
                    strsql += "  left join zs_ss_jscj d on  a.nd=d.nd and a.ksbh=d.ksbh";
                    strsql += "  left join zs_ss_zhcjxsb e on a.nd=e.nd and a.yxsm=e.yxsh ";
                    strsql += "  where a.fsbj='1' and a.nd=(select zsnd from zs_dwxx ) and a.yxsm='" + CollegeList.SelectedValue + "'and a.ksfsm='" + ExamTypeList.SelectedValue + "' ";
                    //未录取学生查询
                    if (QueryModeList.SelectedValue == "wlq")
                        strsql += " and (isnull(c.lqbj,0)!='1' and   isnull(c.lqbj,0)!='2')";

                    if (QueryModeList.SelectedValue == "nlq")
                        strsql += " and (isnull(c.lqbj,0)='1' or isnull(c.lqbj,0)='2')";

                    strsql += " order by a.yxsm,b.pm ";
                    return strsql;
                }
                else
                    return strsql;
            }

        }
        #endregion

        #region 绑定数据
        private void binddata()
        {
            // An empty SQL string means there is no usable filter. The method returns before
            // touching columns or the pager, so the previous grid stays.
            if (BindSql().Length == 0)
                return;

            // In "wlq" mode column 15 is shown and column 16 hidden, together with the submit
            // button. Every other mode reverses this, so submitting is offered only outside the
            // not-admitted view.
            if (QueryModeList.SelectedValue == "wlq")
            {
                dgData.Columns[15].Visible = true;
                dgData.Columns[16].Visible = false;
                SubmitButton.Visible = false;
            }
            else
            {
                dgData.Columns[15].Visible = false;
                dgData.Columns[16].Visible = true;
                SubmitButton.Visible = true;
            }

            // BindSql runs a second time here. It reads the same control values, so it builds the
            // same string as the check above.
            DataTable dt = new Comm().GetList(BindSql()).Tables[0];
            dgData.PageSize = 15;
            pager.PageSize = 15;
            if (dt.Rows.Count > 0)
            {
                pager.RecordCount = dt.Rows.Count;
            }
            // Session["nlqgl_ss1"] holds a 1-based page number and defaults to 1 when unset. The
            // pager takes it directly, and the DataGrid gets it minus 1 because its index starts
            // at 0. For example, 3 gives pager page 3 and grid index 2.
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["nlqgl_ss1"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize + "</b></font>条记录";
            // The stored sort expression, such as "zhcj" or "zhcj desc", is applied to the
            // DefaultView, so the grid pages through rows that are already sorted.
            dt.DefaultView.Sort = Tools.IsNull(Session["nlqgl_ss1sort"], "").ToString();
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["nlqgl_ss1"], "1").ToString()) - 1;

            dgData.DataSource = dt.DefaultView;
            // A stored page can lie beyond the end after a filter shrinks the result. DataBind
            // then throws, and the retry moves to the last page. For example, 40 rows at 15 per
            // page give 3 pages, so a stored page 5 falls back to index 2.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            RecordCountLabel.Text = "列表记录总数：" + dt.Rows.Count.ToString();
            // Called after DataBind because Gnkfsz disables buttons inside the rows that were just
            // created.
            Gnkfsz();
        }
        #endregion

        #region 行改变颜色
        /// <summary>
        /// Header and footer items have ItemIndex -1, so the hover colours only apply to data rows.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }
        #endregion

        #region 编辑行
        /// <summary>
        /// Setting EditItemIndex to -1 before rebinding returns every row to its item template.
        /// </summary>
        private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = -1;
            binddata();
        }

        private void dgData_DataBinding(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// The grid is rebound first so the edit row's dropdowns exist and have been filled by
        /// dgData_ItemDataBound. Then the category defaults to list index 1 for types 27 and 22 and
        /// to index 2 otherwise, because index 0 is the inserted "please choose" entry. The major
        /// dropdown is preset to the candidate's applied major code.
        /// </summary>
        private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = e.Item.ItemIndex;
            binddata();

            foreach (DataGridItem dgi in dgData.Items)
            {
                Label lbl = (Label)dgi.FindControl("lblbkzydm");
                DropDownList drplqlb = (DropDownList)dgi.FindControl("drplqlb1");
                DropDownList drplqzy = (DropDownList)dgi.FindControl("drplqzy1");

                // Only the row in edit mode contains all three controls, so the defaults are
                // applied to that row alone.
                if (lbl != null && drplqlb != null && drplqzy != null)
                {
                    if (ExamTypeList.SelectedValue == "27" || ExamTypeList.SelectedValue == "22")
                        drplqlb.Items[1].Selected = true;
                    else
                        drplqlb.Items[2].Selected = true;

                    PageCtrl.SetDrpValue(drplqzy, lbl.Text);
                }
            }
        }


        /// <summary>
        /// Saves one edited row. It first runs a quota check for types 21, 23, 27 and 22 when the
        /// status is '1', then validates the dropdowns. It then inserts a zs_ss_lqb row copied from
        /// zs_sbm with lqbj '2', and copies profile and score columns into zs_ss_lqb. Each early
        /// return leaves the row in edit mode, except the quota failure, which cancels editing.
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {


            Label lblksbh = ((Label)e.Item.FindControl("lblksbh"));
            Label lblxm = ((Label)e.Item.FindControl("lblxm"));
            Label lblbkzy = ((Label)e.Item.FindControl("lblbkzy"));
            Label lblbkzydm = ((Label)e.Item.FindControl("lblbkzydm"));
            Label lblbklb = ((Label)e.Item.FindControl("lblbklb"));
            Label lblzhcj = ((Label)e.Item.FindControl("lblzhcj"));
            Label lblpm = ((Label)e.Item.FindControl("lblpm"));
            Label lblbz = ((Label)e.Item.FindControl("txtbz"));
            DropDownList drplqlb = ((DropDownList)e.Item.FindControl("drplqlb1"));
            DropDownList drplqzy = ((DropDownList)e.Item.FindControl("drplqzy1"));
            DropDownList drpdsbh = ((DropDownList)e.Item.FindControl("drpdsbh1"));
            DropDownList drpjxj = ((DropDownList)e.Item.FindControl("drpjxj1"));
            TextBox txtdxwpdw = ((TextBox)e.Item.FindControl("txtdxwpdw"));
            DropDownList drpdxwpdwssm = ((DropDownList)e.Item.FindControl("drpdxwpdwssm"));
            DropDownList drplqzt = ((DropDownList)e.Item.FindControl("drplqzt"));//拟录取状态

            string strsql;

            // The current year is read once and quoted as a literal in every statement below,
            // instead of the subquery that the list queries use.
            string nd = new Comm().ExecuteScalar("select zsnd from zs_dwxx");
            int pm = 0;

            // Exam type 21 uses the group chosen in GroupList for the quota. The other types look
            // up the group through the candidate's applied major.
            if (ExamTypeList.SelectedValue == "21")
            {
                // Only a status of '1' counts against the quota, so saving another status never
                // runs the quota check.
                if (drplqzt.SelectedValue == "1")
                {
                    //查询计划数
                    int wgyjcrs = int.Parse(new Comm().ExecuteScalar("select nzrs  from zs_ss_zbgz where yxsh='" + CollegeList.SelectedValue + "'and zbdm='" + GroupList.SelectedValue + "'  and nd='" + nd + "' ").ToString());
                    //查询已拟录取类别=已确认、录取状态=是人数
                    string ysql = "select count(ksbh) from zs_ss_lqb where nd='" + nd + "'  and yxsm='" + CollegeList.SelectedValue + "'and  (isnull(lqbj,0)='1' or isnull(lqbj,0)='2') ";
                    // Counts zs_ss_lqb rows with lqbj '1' or '2' and lqzt '1' whose candidates are
                    // in the group's majors. It covers fsbj='1' candidates of other exam types,
                    // except '21' and '22', plus every ksfsm '22' candidate in those majors.
                    ysql += " and lqzt='1' and ksbh in (select ksbh from zs_sbm where fsbj='1' and ksfsm!='21'and ksfsm!='22' and nd='" + nd + "'";
                    ysql += "and yxsm='" + CollegeList.SelectedValue + "'and bkzydm in (select zydm from zs_ss_zbzy where nd='" + nd + "' and yxsh='" + CollegeList.SelectedValue + "'and zbdm='" + GroupList.SelectedValue + "') "; 
                    ysql += " union select ksbh from zs_sbm where  ksfsm='22' and nd='" + nd + "'and yxsm='" + CollegeList.SelectedValue + "'";
                    ysql += "and bkzydm in (select zydm from zs_ss_zbzy where nd='" + nd + "' and yxsh='" + CollegeList.SelectedValue + "'and zbdm='" + GroupList.SelectedValue + "') )";

                    // jcrs is what other exam types leave of the plan. For example, nzrs 10 with 6
                    // admitted elsewhere gives 4.
                    int jcrs = wgyjcrs - int.Parse(new Comm().ExecuteScalar(ysql).ToString());
                    //查询本考试方式已拟录取人数
                    string xsql = "select count(ksbh) from zs_ss_lqb where nd='" + nd + "'  and yxsm='" + CollegeList.SelectedValue + "'";
                    xsql += "and  (isnull(lqbj,0)='1' or isnull(lqbj,0)='2') and lqzt='1'  and ksbh in (select ksbh from zs_sbm where fsbj='1' and ksfsm='21' and nd='" + nd + "'";
                    xsql += "and yxsm='" + CollegeList.SelectedValue + "'and bkzydm in (select zydm from zs_ss_zbzy where nd='" + nd + "' and yxsh='" + CollegeList.SelectedValue + "'and zbdm='" + GroupList.SelectedValue + "'))";
                    // xjrs counts type 21 candidates in the group already saved with status '1'.
                    int xjrs = int.Parse(new Comm().ExecuteScalar(xsql).ToString());
                    //判断是否超出
                    if (xjrs >= jcrs)
                    {
                        PageCtrl.ShowMessage(this, "拟录取状态为【是】的人数不能大于招生计划人数");
                        dgData.EditItemIndex = -1;
                        binddata();
                        return;
                    }

                }

                if (lblksbh != null && lblxm != null && lblbkzy != null && lblbkzydm != null && lblbklb != null && lblzhcj != null && lblpm != null)
                    int.TryParse(lblpm.Text, out pm);

                //判送拟录取状态是否为空
                if (drplqzt.SelectedValue == "")
                    PageCtrl.ShowMessage(this, "请确定录取状态");
                else
                {
                    // A status of '1' requires a category and a major. Categories '12' and '23'
                    // also require both the unit text and its location code.
                    if (drplqzt.SelectedValue == "1")
                    {
                        if (drplqlb != null && drplqlb.SelectedValue == "")
                        {
                            PageCtrl.ShowMessage(this, "请确定录取类别");
                            return;
                        }
                        if (drplqzy != null && drplqzy.SelectedValue == "")
                        {
                            PageCtrl.ShowMessage(this, "请确定录取专业");
                            return;
                        }

                        if (drplqlb.SelectedValue == "12" || drplqlb.SelectedValue == "23")
                            if (txtdxwpdw.Text == "" || drpdxwpdwssm.SelectedValue == "")
                            {
                                PageCtrl.ShowMessage(this, "录取类别为定向或者委培，定向委培单位和定向委培单位所在地码不能为空");
                                return;
                            }


                    }

                    // The INSERT and the zs_sbm UPDATE go out as one batch. In this branch ksfsm
                    // and yxsm come from the page's lists, and zs_sbm.lqlx is set to '2'.
                    try
                    {
                        //新增数据
                        strsql = " insert into zs_ss_lqb (nd,ksbh,bmh,xm,zjhm,csrq,mzm,jgszdm,xbm,hfm,zzmmm,hkszdm,csdm,xxgzdw,txdz,yzbm,lxdh,byny,xlm,xwm,bydwm,byzymc,kslym,bklbm,daszdwssm,daszdw,daszdwdz,daszdwyzbm,ksfsm,yxsm,lqlbm,zydm,dsbh,jxjlb,lqbj,lqzt ,dxwpdw,dxwpdwssm )";
                        strsql += "select nd,ksbh,bmh,xm,zjhm,csrq,mzm,jgszdm,xbm,hfm,zzmmm,hkszdm,csdm,xxgzdw,txdz,yzbm,lxdh,byny,xlm,xwm,bydwm,byzymc,kslym,bklbm,daszdwssm,daszdw,daszdwdz,daszdwyzbm,'" + ExamTypeList.SelectedValue + "','" + CollegeList.SelectedValue + "','" + drplqlb.SelectedValue + "','" + drplqzy.SelectedValue + "','" + drpdsbh.SelectedValue + "','" + drpjxj.SelectedValue + "','2','" + drplqzt.SelectedValue + "','" + txtdxwpdw.Text.Replace("'", "''") + "','" + drpdxwpdwssm.SelectedValue + "'  from zs_sbm where nd='" + nd + "'and ksbh='" + lblksbh.Text + "'   ";
                        strsql += " update zs_sbm set lqlx='2',bz='" + lblbz.Text.Replace("'", "''") + "'  where nd='" + nd + "'and ksbh='" + lblksbh.Text + "'";
                        new Comm().ExecuteSql(strsql);

                        // These updates copy profile and score columns into zs_ss_lqb for every
                        // row of the year, not just this candidate. A new row therefore gets its
                        // values here, and older rows are refreshed too.
                        strsql = "update zs_ss_lqb set xmpy=b.xmpy,zjlx=b.zjlx,hkszdxxdz=b.hkszdxxdz,csdxxdz=b.csdxxdz,xlzsbh=b.xlzsbh,xwzsbh=b.xwzsbh,bydwmc=b.bydwmc,";
                        strsql += "byzydm=b.byzydm,yjfxm=b.yjfxm,bkdwm=b.bkdwdm,jl=b.jlcf,jtcy=b.jtcy,xxgzjl=b.xxgzjl,xyjrm=b.xyjrm,zxjh=b.zxjh ,";
                        strsql += "zzllm=b.zzllm,zzllmc=b.zzllmc,wgym=b.wgym,wgymc=b.wgymc,ywk1m=b.ywk1m,ywk1mc=b.ywk1mc,ywk2m=b.ywk2m,ywk2mc=b.ywk2mc ";
                        strsql += " from zs_ss_lqb a,zs_sbm b where a.nd=b.nd and a.ksbh=b.ksbh and a.nd='" + nd + "'  ";
                        new Comm().ExecuteSql(strsql);
                        // Scores come from v_zs_ss_cjk, zs_ss_fscj and zs_ss_jscj. A candidate
                        // with no row in a source keeps nulls in those columns.
                        new Comm().ExecuteSql("update zs_ss_lqb set zzlr=b.zzllcj,wgy=b.wgycj,ywk1=b.ywk1cj,ywk2=b.ywk2cj,zf=b.zf  from zs_ss_lqb a,v_zs_ss_cjk b where a.ksbh=b.ksbh and a.nd='" + nd + "' ");
                        new Comm().ExecuteSql("update zs_ss_lqb set fscj1=b.kycj,fscj2=b.tlcj,fscj3=b.mscj,fscj4=b.bscj,fscj=b.fscj,zcj=b.zhcj from zs_ss_lqb a,zs_ss_fscj b where a.ksbh=b.ksbh and a.nd=b.nd and a.nd='" + nd + "'");
                        new Comm().ExecuteSql("update zs_ss_lqb set kycj=b.kycj,tlcj=b.tlcj,mscj=b.mscj,bscj=b.bscj,fszhcj=b.fscj,zhcj=b.zhcj from zs_ss_lqb a,zs_ss_fscj b where a.ksbh=b.ksbh and a.nd=b.nd and a.nd='" + nd + "'");
                        new Comm().ExecuteSql("update zs_ss_lqb set jskm1=b.jskm1,jskm2=b.jskm2,jscj1=b.jscj1,jscj2=b.jscj2 from zs_ss_lqb a,zs_ss_jscj b where a.ksbh=b.ksbh and a.nd=b.nd and a.nd='" + nd + "' ");
                    }
                    catch (Exception ex)
                    {
                        // A database error is shown as a message and the method then carries on.
                        // The grid still leaves edit mode and rebinds.
                        PageCtrl.ShowMessage(this, ex.Message);
                    }


                    dgData.EditItemIndex = -1;
                    binddata();
                }



            }



            else if (ExamTypeList.SelectedValue != "21")
            {

                // Types 23, 27 and 22 find the quota group from lblbkzydm through zs_ss_zbzy. The
                // scalar subquery expects one group per major within a college.
                if (ExamTypeList.SelectedValue == "23" && lblbkzydm != null)
                {
                    if (drplqzt.SelectedValue == "1")
                    {
                        //查询计划数
                        int wgyjcrs = int.Parse(new Comm().ExecuteScalar("select nzrs  from zs_ss_zbgz where yxsh='" + CollegeList.SelectedValue + "'and zbdm=(select zbdm from zs_ss_zbzy where nd='" + nd + "'and yxsh='" + CollegeList.SelectedValue + "'and zydm='" + lblbkzydm.Text + "' )  and nd='" + nd + "' ").ToString());

                        //查询已拟录取类别=已确认、录取状态=是人数
                        string ysql = "select count(ksbh) from zs_ss_lqb where nd='" + nd + "'  and yxsm='" + CollegeList.SelectedValue + "'and  (isnull(lqbj,0)='1' or isnull(lqbj,0)='2') ";
                        // The same quota sum as type 21, but excluding the current type '23'
                        // instead of '21'.
                        ysql += " and lqzt='1' and ksbh in (select ksbh from zs_sbm where fsbj='1' and ksfsm!='23' and ksfsm!='22' and nd='" + nd + "'";
                        ysql += "and yxsm='" + CollegeList.SelectedValue + "'and bkzydm in (select zydm from zs_ss_zbzy where nd='" + nd + "' and yxsh='" + CollegeList.SelectedValue + "'and zbdm=(select zbdm from zs_ss_zbzy where nd='" + nd + "'and yxsh='" + CollegeList.SelectedValue + "'and zydm='" + lblbkzydm.Text + "' )) "; 
                        ysql += " union select ksbh from zs_sbm where  ksfsm='22' and nd='" + nd + "'and yxsm='" + CollegeList.SelectedValue + "'";
                        ysql += "and bkzydm in (select zydm from zs_ss_zbzy where nd='" + nd + "' and yxsh='" + CollegeList.SelectedValue + "'and zbdm=(select zbdm from zs_ss_zbzy where nd='" + nd + "'and yxsh='" + CollegeList.SelectedValue + "'and zydm='" + lblbkzydm.Text + "' )) )";

                        int jcrs = wgyjcrs - int.Parse(new Comm().ExecuteScalar(ysql).ToString());
                        //查询本考试方式已拟录取人数
                        string xsql = "select count(ksbh) from zs_ss_lqb where nd='" + nd + "'  and yxsm='" + CollegeList.SelectedValue + "'";
                        xsql += "and  (isnull(lqbj,0)='1' or isnull(lqbj,0)='2') and lqzt='1' and ksbh in (select ksbh from zs_sbm where fsbj='1' and ksfsm='23' and nd='" + nd + "'";
                        xsql += "and yxsm='" + CollegeList.SelectedValue + "'and bkzydm in (select zydm from zs_ss_zbzy where nd='" + nd + "' and yxsh='" + CollegeList.SelectedValue + "'and zbdm=(select zbdm from zs_ss_zbzy where nd='" + nd + "'and yxsh='" + CollegeList.SelectedValue + "'and zydm='" + lblbkzydm.Text + "' )))";
                        int xjrs = int.Parse(new Comm().ExecuteScalar(xsql).ToString());
                        //判断是否超出
                        if (xjrs >= jcrs)
                        {
                            PageCtrl.ShowMessage(this, "拟录取状态为【是】的人数不能大于招生计划人数");
                            dgData.EditItemIndex = -1;
                            binddata();
                            return;
                        }
                    }
                }

                // Identical to the type 23 check with '27' in place of '23'.
                if (ExamTypeList.SelectedValue == "27" && lblbkzydm != null)
                {
                    if (drplqzt.SelectedValue == "1")
                    {
                        //查询计划数
                        int wgyjcrs = int.Parse(new Comm().ExecuteScalar("select nzrs  from zs_ss_zbgz where yxsh='" + CollegeList.SelectedValue + "'and zbdm=(select zbdm from zs_ss_zbzy where nd='" + nd + "'and yxsh='" + CollegeList.SelectedValue + "'and zydm='" + lblbkzydm.Text + "' )  and nd='" + nd + "' ").ToString());

                        //查询已拟录取类别=已确认、录取状态=是人数
                        string ysql = "select count(ksbh) from zs_ss_lqb where nd='" + nd + "'  and yxsm='" + CollegeList.SelectedValue + "'and  (isnull(lqbj,0)='1' or isnull(lqbj,0)='2') ";
                        ysql += " and lqzt='1' and ksbh in (select ksbh from zs_sbm where fsbj='1' and ksfsm!='27' and ksfsm!='22' and nd='" + nd + "'";
                        ysql += "and yxsm='" + CollegeList.SelectedValue + "'and bkzydm in (select zydm from zs_ss_zbzy where nd='" + nd + "' and yxsh='" + CollegeList.SelectedValue + "'and zbdm=(select zbdm from zs_ss_zbzy where nd='" + nd + "'and yxsh='" + CollegeList.SelectedValue + "'and zydm='" + lblbkzydm.Text + "' )) ";
                        ysql += " union select ksbh from zs_sbm where  ksfsm='22' and nd='" + nd + "'and yxsm='" + CollegeList.SelectedValue + "'";
                        ysql += "and bkzydm in (select zydm from zs_ss_zbzy where nd='" + nd + "' and yxsh='" + CollegeList.SelectedValue + "'and zbdm=(select zbdm from zs_ss_zbzy where nd='" + nd + "'and yxsh='" + CollegeList.SelectedValue + "'and zydm='" + lblbkzydm.Text + "' )) )";

                        int jcrs = wgyjcrs - int.Parse(new Comm().ExecuteScalar(ysql).ToString());
                        //查询本考试方式已拟录取人数
                        string xsql = "select count(ksbh) from zs_ss_lqb where nd='" + nd + "'  and yxsm='" + CollegeList.SelectedValue + "'";
                        xsql += "and  (isnull(lqbj,0)='1' or isnull(lqbj,0)='2') and lqzt='1' and ksbh in (select ksbh from zs_sbm where fsbj='1' and ksfsm='27' and nd='" + nd + "'";
                        xsql += "and yxsm='" + CollegeList.SelectedValue + "'and bkzydm in (select zydm from zs_ss_zbzy where nd='" + nd + "' and yxsh='" + CollegeList.SelectedValue + "'and zbdm=(select zbdm from zs_ss_zbzy where nd='" + nd + "'and yxsh='" + CollegeList.SelectedValue + "'and zydm='" + lblbkzydm.Text + "' )))";
                        int xjrs = int.Parse(new Comm().ExecuteScalar(xsql).ToString());
                        //判断是否超出
                        if (xjrs >= jcrs)
                        {
                            PageCtrl.ShowMessage(this, "拟录取状态为【是】的人数不能大于招生计划人数");
                            dgData.EditItemIndex = -1;
                            binddata();
                            return;
                        }
                    }

                }

                // For type 22, ysql sums every other exam type, and xsql counts ksfsm '22'
                // admissions without the fsbj condition, matching how '22' is treated elsewhere.
                if (ExamTypeList.SelectedValue == "22" && lblbkzydm != null)
                {
                    if (drplqzt.SelectedValue == "1")
                    {
                        //查询计划数
                        int wgyjcrs = int.Parse(new Comm().ExecuteScalar("select nzrs  from zs_ss_zbgz where yxsh='" + CollegeList.SelectedValue + "'and zbdm=(select zbdm from zs_ss_zbzy where nd='" + nd + "'and yxsh='" + CollegeList.SelectedValue + "'and zydm='" + lblbkzydm.Text + "' )  and nd='" + nd + "' ").ToString());

                        //查询已拟录取类别=已确认、录取状态=是人数
                        string ysql = "select count(ksbh) from zs_ss_lqb where nd='" + nd + "'  and yxsm='" + CollegeList.SelectedValue + "'and  (isnull(lqbj,0)='1' or isnull(lqbj,0)='2') ";
                        ysql += " and lqzt='1' and ksbh in (select ksbh from zs_sbm where fsbj='1' and ksfsm!='22' and nd='" + nd + "'";
                        ysql += "and yxsm='" + CollegeList.SelectedValue + "'and bkzydm in (select zydm from zs_ss_zbzy where nd='" + nd + "' and yxsh='" + CollegeList.SelectedValue + "'and zbdm=(select zbdm from zs_ss_zbzy where nd='" + nd + "'and yxsh='" + CollegeList.SelectedValue + "'and zydm='" + lblbkzydm.Text + "' ))   )";

                        int jcrs = wgyjcrs - int.Parse(new Comm().ExecuteScalar(ysql).ToString());
                        //查询本考试方式已拟录取人数
                        string xsql = "select count(ksbh) from zs_ss_lqb where nd='" + nd + "'  and yxsm='" + CollegeList.SelectedValue + "'";
                        xsql += "and  (isnull(lqbj,0)='1' or isnull(lqbj,0)='2') and lqzt='1' and ksbh in (select ksbh from zs_sbm where  ksfsm='22' and nd='" + nd + "'";
                        xsql += "and yxsm='" + CollegeList.SelectedValue + "'and bkzydm in (select zydm from zs_ss_zbzy where nd='" + nd + "' and yxsh='" + CollegeList.SelectedValue + "'and zbdm=(select zbdm from zs_ss_zbzy where nd='" + nd + "'and yxsh='" + CollegeList.SelectedValue + "'and zydm='" + lblbkzydm.Text + "' )))";
                        int xjrs = int.Parse(new Comm().ExecuteScalar(xsql).ToString());
                        //判断是否超出
                        if (xjrs >= jcrs)
                        {
                            PageCtrl.ShowMessage(this, "拟录取状态为【是】的人数不能大于招生计划人数");
                            dgData.EditItemIndex = -1;
                            binddata();
                            return;
                        }
                    }

                }


                // An empty status only shows a message. The method ends without rebinding, so the
                // row stays in edit mode.
                if (drplqzt.SelectedValue == "")
                    PageCtrl.ShowMessage(this, "请确定录取状态");
                else
                {
                    if (drplqzt.SelectedValue == "1")
                    {
                        if (drplqlb != null && drplqlb.SelectedValue == "")
                        {
                            PageCtrl.ShowMessage(this, "请确定录取类别");
                            return;
                        }
                        if (drplqzy != null && drplqzy.SelectedValue == "")
                        {
                            PageCtrl.ShowMessage(this, "请确定录取专业");
                            return;
                        }

                        if (drplqlb.SelectedValue == "12" || drplqlb.SelectedValue == "23")
                            if (txtdxwpdw.Text == "" || drpdxwpdwssm.SelectedValue == "")
                            {
                                PageCtrl.ShowMessage(this, "录取类别为定向或者委培，定向委培单位和定向委培单位所在地码不能为空");
                                return;
                            }
                    }
                    // The insert runs only when every label and dropdown of the edit row was
                    // found. Otherwise nothing is saved and the grid stays in edit mode.
                    if (lblksbh != null && lblxm != null && lblbkzy != null && lblbkzydm != null && lblbklb != null && lblzhcj != null && lblpm != null && lblbz != null && drpdsbh != null && drpjxj != null)
                    {
                        try
                        {
                            //新增数据
                            strsql = " insert into zs_ss_lqb (nd,ksbh,bmh,xm,zjhm,csrq,mzm,jgszdm,xbm,hfm,zzmmm,hkszdm,csdm,xxgzdw,txdz,yzbm,lxdh,byny,xlm,xwm,bydwm,byzymc,kslym,bklbm,daszdwssm,daszdw,daszdwdz,daszdwyzbm,ksfsm,yxsm,lqlbm,zydm,dsbh,jxjlb,lqbj,lqzt,dxwpdw,dxwpdwssm )";
                            // Unlike the type 21 branch, ksfsm and yxsm are copied from the zs_sbm
                            // row itself, and zs_sbm.lqlx is set to '1'.
                            strsql += "select nd,ksbh,bmh,xm,zjhm,csrq,mzm,jgszdm,xbm,hfm,zzmmm,hkszdm,csdm,xxgzdw,txdz,yzbm,lxdh,byny,xlm,xwm,bydwm,byzymc,kslym,bklbm,daszdwssm,daszdw,daszdwdz,daszdwyzbm,ksfsm,yxsm,'" + drplqlb.SelectedValue + "','" + drplqzy.SelectedValue + "','" + drpdsbh.SelectedValue + "','" + drpjxj.SelectedValue + "','2','" + drplqzt.SelectedValue + "','" + txtdxwpdw.Text.Replace("'", "''") + "','" + drpdxwpdwssm.SelectedValue + "'  from zs_sbm where nd='" + nd + "'and ksbh='" + lblksbh.Text + "'   ";
                            strsql += " update zs_sbm set lqlx='1',bz='" + lblbz.Text.Replace("'", "''") + "'  where nd='" + nd + "'and ksbh='" + lblksbh.Text + "'";
                            new Comm().ExecuteSql(strsql);

                            strsql = "update zs_ss_lqb set xmpy=b.xmpy,zjlx=b.zjlx,hkszdxxdz=b.hkszdxxdz,csdxxdz=b.csdxxdz,xlzsbh=b.xlzsbh,xwzsbh=b.xwzsbh,bydwmc=b.bydwmc,";
                            strsql += "byzydm=b.byzydm,yjfxm=b.yjfxm,bkdwm=b.bkdwdm,jl=b.jlcf,jtcy=b.jtcy,xxgzjl=b.xxgzjl,xyjrm=b.xyjrm,zxjh=b.zxjh ,";
                            strsql += "zzllm=b.zzllm,zzllmc=b.zzllmc,wgym=b.wgym,wgymc=b.wgymc,ywk1m=b.ywk1m,ywk1mc=b.ywk1mc,ywk2m=b.ywk2m,ywk2mc=b.ywk2mc ";
                            strsql += " from zs_ss_lqb a,zs_sbm b where a.nd=b.nd and a.ksbh=b.ksbh and a.nd='" + nd + "'  ";
                            new Comm().ExecuteSql(strsql);
                            new Comm().ExecuteSql("update zs_ss_lqb set zzlr=b.zzllcj,wgy=b.wgycj,ywk1=b.ywk1cj,ywk2=b.ywk2cj,zf=b.zf  from zs_ss_lqb a,v_zs_ss_cjk b where a.ksbh=b.ksbh and a.nd='" + nd + "' ");
                            new Comm().ExecuteSql("update zs_ss_lqb set fscj1=b.kycj,fscj2=b.tlcj,fscj3=b.mscj,fscj4=b.bscj,fscj=b.fscj,zcj=b.zhcj from zs_ss_lqb a,zs_ss_fscj b where a.ksbh=b.ksbh and a.nd=b.nd and a.nd='" + nd + "'");
                            new Comm().ExecuteSql("update zs_ss_lqb set kycj=b.kycj,tlcj=b.tlcj,mscj=b.mscj,bscj=b.bscj,fszhcj=b.fscj,zhcj=b.zhcj from zs_ss_lqb a,zs_ss_fscj b where a.ksbh=b.ksbh and a.nd=b.nd and a.nd='" + nd + "'");
                            new Comm().ExecuteSql("update zs_ss_lqb set jskm1=b.jskm1,jskm2=b.jskm2,jscj1=b.jscj1,jscj2=b.jscj2 from zs_ss_lqb a,zs_ss_jscj b where a.ksbh=b.ksbh and a.nd=b.nd and a.nd='" + nd + "' ");
                        }
                        catch (Exception ex)
                        {
                            PageCtrl.ShowMessage(this, ex.Message);
                        }

                        dgData.EditItemIndex = -1;
                        binddata();
                    }
                }
            }
        }
        #endregion

        #region 删除行
        /// <summary>
        /// Cancels a provisional admission by deleting the candidate's zs_ss_lqb row and clearing
        /// bz and lqlx in zs_sbm. lbllqbj shows the text produced by the lqbj CASE in BindSql, so a
        /// row whose lqbj is '1' is refused.
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {

            Label lblksbh = ((Label)e.Item.FindControl("lblksbh"));
            Label lbllqbj = ((Label)e.Item.FindControl("lbllqbj"));

            // Rows without these labels, such as headers or rows in edit mode, are ignored.
            if (lblksbh != null && lbllqbj != null)
            {

                if (lbllqbj.Text == "已审核")
                {
                    PageCtrl.ShowMessage(this, "研究生院已审核,不可以取消录取!");
                }
                else
                {
                    //删除拟录取表数据
                    new Comm().ExecuteSql(" delete from zs_ss_lqb where nd=(select zsnd from zs_dwxx) and ksbh='" + lblksbh.Text + "' ");
                    //更新报名表数据
                    new Comm().ExecuteSql(" update zs_sbm set bz='',lqlx=''  where nd=(select zsnd from zs_dwxx) and ksbh='" + lblksbh.Text + "' ");
                    //重新绑定数据
                    binddata();
                }
            }
        }
        #endregion

        #region 绑定下拉菜单
        /// <summary>
        /// Fills the dropdowns of every bound row, running one query per dropdown per row. Each
        /// list gets a blank first entry at index 0, which dgData_EditCommand relies on when it
        /// picks list index 1 or 2.
        /// </summary>
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            DropDownList drplqlb = (DropDownList)e.Item.FindControl("drplqlb1");
            DropDownList drplqzy = (DropDownList)e.Item.FindControl("drplqzy1");
            DropDownList drpdsbh = (DropDownList)e.Item.FindControl("drpdsbh1");
            DropDownList drpjxj = (DropDownList)e.Item.FindControl("drpjxj1");
            Label txtbz = (Label)e.Item.FindControl("txtbz");//备注
            DropDownList drplqzt = (DropDownList)e.Item.FindControl("drplqzt");//拟录取状态
            DropDownList drpdxwpdwssm = (DropDownList)e.Item.FindControl("drpdxwpdwssm");//定向委培单位所属
            if (drplqzt != null)
            {
                drplqzt.DataSource = new Comm().GetList("select dmmc,dm from lqzt");
                drplqzt.DataTextField = "dmmc";
                drplqzt.DataValueField = "dm";
                drplqzt.DataBind();
                drplqzt.Items.Insert(0, new ListItem("--请选择--", ""));
            }
            //定向委培单位所属
            if (drpdxwpdwssm != null)
            {
                // Each option text is the code followed by the name, while the stored value is the
                // code alone.
                drpdxwpdwssm.DataSource = new Comm().GetList("select dm+' '+dmmc dmmc,dm from dm_jg");
                drpdxwpdwssm.DataTextField = "dmmc";
                drpdxwpdwssm.DataValueField = "dm";
                drpdxwpdwssm.DataBind();
                drpdxwpdwssm.Items.Insert(0, new ListItem("--请选择--", ""));
            }
            // When the row's txtbz label shows one of the two texts produced by the ssmzbj CASE in
            // BindSql, only categories '12' and '23' are offered. These are the categories whose
            // unit fields dgData_UpdateCommand then requires.
            if (drplqlb != null)
                if (txtbz.Text == "应少" || txtbz.Text == "双少")
                {
                    drplqlb.DataSource = new Comm().GetList("select lqlbm,lqlbmc from dm_lqlb where lqlbm  in('12','23')").Tables[0].DefaultView;
                    drplqlb.DataValueField = "lqlbm";
                    drplqlb.DataTextField = "lqlbmc";
                    drplqlb.DataBind();
                    drplqlb.Items.Insert(0, new ListItem("请选择", ""));
                }
                else
                {
                    drplqlb.DataSource = new Comm().GetList("select lqlbm,lqlbmc from dm_lqlb").Tables[0].DefaultView;
                    drplqlb.DataValueField = "lqlbm";
                    drplqlb.DataTextField = "lqlbmc";
                    drplqlb.DataBind();
                    drplqlb.Items.Insert(0, new ListItem("请选择", ""));
                }

            if (drplqzy != null)
            {

                // With a college selected, only its majors for the current year are listed; with a
                // blank college, every college's majors appear.
                string strsql = "select zydm+' '+zymc zymc,zydm from zs_ss_zydm where 1=1";

                if (CollegeList.SelectedValue != "")
                    strsql = strsql + " and yxsh='" + CollegeList.SelectedValue + "'";
                strsql = strsql + " and nd=(select zsnd from zs_dwxx) order by zydm";
                drplqzy.DataSource = new Comm().GetList(strsql).Tables[0].DefaultView;
                drplqzy.DataTextField = "zymc";
                drplqzy.DataValueField = "zydm";
                drplqzy.DataBind();
                drplqzy.Items.Insert(0, new ListItem("请选择", ""));
            }
            if (drpdsbh != null)
            {
                // The option text is yxsh joined directly to dsxm, and distinct removes exact
                // duplicates of that text and dsbh.
                string strsql = "select distinct yxsh+dsxm dsxm,dsbh from zs_dsxx order by dsxm";

                drpdsbh.DataSource = new Comm().GetList(strsql);
                drpdsbh.DataTextField = "dsxm";
                drpdsbh.DataValueField = "dsbh";
                drpdsbh.DataBind();
                drpdsbh.Items.Insert(0, new ListItem("请选择", ""));
            }
            if (drpjxj != null)
            {
                drpjxj.DataSource = new Comm().GetList("select lbdm,lbmc from zs_dm_jxjlb").Tables[0].DefaultView;
                drpjxj.DataValueField = "lbdm";
                drpjxj.DataTextField = "lbmc";
                drpjxj.DataBind();
                drpjxj.Items.Insert(0, new ListItem("请选择", ""));
            }
        }
        #endregion

        #region DataGrid1_ItemCreated事件
        /// <summary>
        /// The handler that is actually attached to ItemCreated. It adds hover colours to data rows
        /// and attaches browser confirm prompts to LinkButton4 and LinkButton6, so cancelling
        /// either prompt stops the postback.
        /// </summary>
        private void dgData_ItemCreated_1(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");

            }

            LinkButton lbtgx = ((LinkButton)e.Item.FindControl("LinkButton4"));
            if (lbtgx != null)
                lbtgx.Attributes.Add("onclick", "return confirm('确定拟录取吗?')");
            LinkButton lbtsh = ((LinkButton)e.Item.FindControl("LinkButton6"));
            if (lbtsh != null)
                lbtsh.Attributes.Add("onclick", "return confirm('确定取消录取吗?')");

        }
        #endregion

        #region 报名方式改变时重新查询
        /// <summary>
        /// A new exam type selects another BindSql branch, so the grid is rebuilt at once.
        /// Page_Load has already set the group controls' visibility on this postback.
        /// </summary>
        private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            binddata();
        }
        #endregion

        #region 列项排序
        /// <summary>
        /// NewPageIndex is 0-based, and the +1 keeps the stored value 1-based as binddata expects.
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            Session["nlqgl_ss1"] = e.NewPageIndex + 1;
            binddata();
        }

        /// <summary>
        /// Toggles the sort between ascending and descending on repeated clicks and moves the arrow
        /// image to the clicked column. For example, clicking zhcj stores "zhcj", a second click
        /// stores "zhcj desc", and a third click no longer matches and stores "zhcj" again.
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Arrow images are stripped from all headers first, so only one column shows an arrow
            // after the click.
            for (int i = 0; i < dgData.Columns.Count; i++)
            {
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }

            if (Tools.IsNull(Session["nlqgl_ss1sort"], "").ToString() == e.SortExpression)
            {
                Session["nlqgl_ss1sort"] = Session["nlqgl_ss1sort"] + " desc";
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
                Session["nlqgl_ss1sort"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            binddata();
        }
        #endregion

        #region 分页操作
        /// <summary>
        /// This pager raises NewPageIndex as a 1-based value, so it is stored unchanged, unlike the
        /// DataGrid handler above.
        /// </summary>
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            Session["nlqgl_ss1"] = e.NewPageIndex;
            binddata();
        }
        #endregion

        #region 提交
        /// <summary>
        /// Sets czzt '0' for the selected college, then calls Gnkfsz straight away so submit and
        /// the row buttons are disabled in this response. The confirm prompt attached in Page_Load
        /// runs in the browser before this postback.
        /// </summary>
        private void btntj_Click(object sender, System.EventArgs e)
        {
            new Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='" + CollegeList.SelectedValue + "' and lb='S6' and gndm='ssnlqgl'");
            Gnkfsz();
        }
        #endregion

        /// <summary>
        /// Checking the box clears the other checkbox and the number box so BindSql takes the
        /// ranked branch. Unchecking it does not rebind.
        /// </summary>
        private void chkpgmd_CheckedChanged(object sender, System.EventArgs e)
        {
            if (RankedOnlyCheckBox.Checked)
            {
                SubmittedOnlyCheckBox.Checked = false;
                AddCandidateNumberBox.Text = "";
                binddata();
            }
        }

        /// <summary>
        /// Same as the ranked checkbox handler, but it selects the submitted branch in BindSql.
        /// </summary>
        private void chktjmd_CheckedChanged(object sender, System.EventArgs e)
        {
            if (SubmittedOnlyCheckBox.Checked)
            {
                RankedOnlyCheckBox.Checked=false;
                AddCandidateNumberBox.Text = "";
                binddata();
            }
        }

        private void txtzjksbh_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// In "wlq" mode the number must exist in zs_sbm, have fsbj='1' and have no zs_ss_lqb row
        /// before the grid is bound to it. In other modes the grid is bound without these checks.
        /// Both paths clear the checkboxes so BindSql reaches the number branch.
        /// </summary>
        private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (AddCandidateNumberBox.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "追加考生编号不可为空!");
            }
            else
            {
                if (QueryModeList.SelectedValue.ToString() == "wlq")
                {
                    // The existence checks are not limited to the current year, so a number from
                    // any year counts as existing or admitted.
                    if (new Comm().ExecuteScalar(" select count(ksbh) from zs_sbm where ksbh='" + AddCandidateNumberBox.Text.Replace("'", "''") + "' ").ToString() == "0")
                    {
                        PageCtrl.ShowMessage(this, "追加考生编号不存在!");
                    }
                    else
                    {
                        //判断考生是否已通过初试线
                        if (new Comm().ExecuteScalar(" select count(ksbh) from zs_sbm where ksbh='" + AddCandidateNumberBox.Text.Replace("'", "''") + "'and fsbj='1'  ").ToString() == "0")
                        {
                            PageCtrl.ShowMessage(this, "追加考生没有通过复试线!");
                        }
                        //判断考生是否已拟录取
                        else if (new Comm().ExecuteScalar(" select count(ksbh) from zs_ss_lqb  where ksbh='" + AddCandidateNumberBox.Text.Replace("'", "''") + "' ").ToString() != "0")
                        {
                            PageCtrl.ShowMessage(this, "追加考生已拟录取!");

                        }
                        else
                        {
                            SubmittedOnlyCheckBox.Checked = false;
                            RankedOnlyCheckBox.Checked = false;
                            binddata();
                            return;
                        }

                    }
                }
                else
                {
                    SubmittedOnlyCheckBox.Checked = false;
                    RankedOnlyCheckBox.Checked = false;
                    binddata();
                }




            }
        }
    }
}
