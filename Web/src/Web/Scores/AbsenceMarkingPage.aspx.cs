/*
 * Lets staff pick a year, department, major and exam subject, list the candidates registered for
 * that subject with their stored score, and mark or clear absence and violation for the checked
 * rows. The dropdowns cascade: each lower list is queried with the values chosen above it, so
 * BindDrop and the year handler bind them in a fixed order before BindData runs. Marking writes
 * rows into zs_ss_cscj with cj -1 (absence) or -2 (violation), and every mark or clear action
 * rebinds the grid so the new values show. Page index and sort expression persist in session under
 * keys ending in qkwjqklr_ss, which the paging, sorting and binding methods share.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Scores
{
    public class AbsenceMarkingPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.TextBox ExamNoBox;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;
        protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;
        protected System.Web.UI.WebControls.DropDownList MajorDropDown;
        protected System.Web.UI.WebControls.ImageButton Imagebutton1;
        protected System.Web.UI.WebControls.DropDownList SubjectDropDown;
        protected System.Web.UI.WebControls.Button CancelAbsenceButton;
        protected System.Web.UI.WebControls.Button MarkAbsenceButton;
        protected System.Web.UI.WebControls.Button MarkViolationButton;
        protected System.Web.UI.WebControls.Button CancelViolationButton;
        protected System.Web.UI.WebControls.ImageButton btnSearch;

        #region "窗体事件"
        private void Page_Load(object sender, EventArgs e)
        {
            // Dropdowns and grid are bound only on the first request; on postbacks the controls
            // keep their values through view state, and event handlers rebind only what changed.
            if (!this.Page.IsPostBack)
            {
                BindDrop();
                BindData();

            }
        }
        private void BindDrop()
        {
            // Year goes first because the department, major and subject queries all read
            // YearDropDown.SelectedValue, and department must come before major, whose query
            // filters by the selected department.
            BindNd();
            BindYx();
            BindZy();
            BindKskm();
        }

        private void BindKskm()
        {
            //考试科目
            string sql="select kskmdm,kskmdm+' '+kskmmc as kskmmc from v_ss_kskm where nd='"+ EscapeQuotes(YearDropDown.SelectedValue) +"' ";
            // Limits subjects to codes that appear in any of the four subject columns of zs_sbm
            // for the year; UNION removes duplicates, so a code used in several columns is listed
            // once.
            sql=sql+" and kskmdm in(select distinct zzllm  kskmdm from zs_sbm where nd='" + EscapeQuotes(YearDropDown.SelectedValue)  + "' union select  distinct wgym  kskmdm from zs_sbm where nd='" + EscapeQuotes(YearDropDown.SelectedValue)  + "'";
            sql=sql+"	union select distinct ywk1m  kskmdm from zs_sbm where nd='" + EscapeQuotes(YearDropDown.SelectedValue)  + "' union select distinct ywk2m  kskmdm from zs_sbm where nd='" + EscapeQuotes(YearDropDown.SelectedValue)  + "' ) order by kskmdm";
            SubjectDropDown.DataSource = new Comm().GetList(sql);
            SubjectDropDown.DataValueField = "kskmdm";
            SubjectDropDown.DataTextField = "kskmmc";
            SubjectDropDown.DataBind();
        }
        private void BindNd()
        {
            //年度
            YearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDropDown.DataTextField = "nd";
            YearDropDown.DataValueField = "nd";
            YearDropDown.DataBind();
        }
        private void BindYx()
        {
            //院校
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // With a department set in the session, the list holds only rows whose yxsh
                // matches it through LIKE and no blank item is added, so the first match is
                // selected and BindZy and BindData filter by it.
                DepartmentDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + EscapeQuotes(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + EscapeQuotes(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                DepartmentDropDown.DataTextField = "yxmc";
                DepartmentDropDown.DataValueField = "yxsh";
                DepartmentDropDown.DataBind();
            }
            else
            {
                DepartmentDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='" + EscapeQuotes(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                DepartmentDropDown.DataTextField = "yxmc";
                DepartmentDropDown.DataValueField = "yxsh";
                DepartmentDropDown.DataBind();
            }
            // Only users with an empty session department get the blank '--请选择--' entry at the
            // top, which leaves the selection empty so BindData adds no department filter.
            if (Session["Zsgl_LoginUserYx"].ToString() == "") DepartmentDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

        }

        private void BindZy()
        {
             
            //专业
            MajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + EscapeQuotes(YearDropDown.SelectedValue) + "' and yxsh='" + EscapeQuotes(DepartmentDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            MajorDropDown.DataTextField = "zymc";
            MajorDropDown.DataValueField = "zydm";
            MajorDropDown.DataBind();
            // The blank entry is inserted after DataBind so it survives binding and becomes the
            // default, which means no major filter in BindData.
            MajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        private void BindData()
        {
            string sql;
            DataSet ds ;
            
            // Builds one row per registered candidate: sex code '1' shows as 男 and any other value
            // as 女, and kmcj is the candidate's cj for the chosen subject, found by mapping the
            // subject code to its dydm in v_ss_kskm for the year; kmcj is NULL when no score row
            // exists.
            sql = "select a.bmh,a.xm,case when a.xbm='1' then  '男' else '女' end  as xb ,a.zjhm,a.ksbh,";
            sql = sql + "kmcj=(select cj from zs_ss_cscj where ksbh=a.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm='" + EscapeQuotes(SubjectDropDown.SelectedValue) + "' and nd='" + EscapeQuotes(YearDropDown.SelectedValue) + "') and nd='" + EscapeQuotes(YearDropDown.SelectedValue) + "') ";
            // A candidate is included when the chosen subject appears in any of the four subject
            // columns.
            sql = sql + " from zs_sbm a where 1=1 and  (a.ywk1m='" + EscapeQuotes(SubjectDropDown.SelectedValue) + "' or a.ywk2m='" + EscapeQuotes(SubjectDropDown.SelectedValue) + "' or a.zzllm='" + EscapeQuotes(SubjectDropDown.SelectedValue) + "' or a.wgym='" + EscapeQuotes(SubjectDropDown.SelectedValue) + "')  ";
            
            if (YearDropDown.SelectedValue != "") sql = sql + " and a.nd='" + EscapeQuotes(YearDropDown.SelectedValue) + "'";
            if (DepartmentDropDown.SelectedValue != "") sql = sql + " and a.yxsm='" + EscapeQuotes(DepartmentDropDown.SelectedValue) + "'";
            if (MajorDropDown.SelectedValue != "") sql = sql + " and a.bkzydm='" + EscapeQuotes(MajorDropDown.SelectedValue) + "'";
            // Matches exam numbers ending with the typed text, since only a leading % is added;
            // for example '0123' matches 'A0123' but not '01234'. Quotes are doubled the same way
            // EscapeQuotes does.
            if (ExamNoBox.Text != "") sql = sql + " and a.ksbh like '%'+'" + ExamNoBox.Text.Replace("'", "''") + "'";
            // Rows with ksfsm '22' are excluded whatever the other filters are.
            sql = sql + " and a.ksfsm <>'22' order by a.ksbh";

            ds = new Comm().GetList(sql);
            // With grid paging turned off and the pager hidden, every matching row renders at
            // once; the page count and info text below are still computed.
            dgData.AllowPaging = false;
            pager.Visible = false;
            dgData.PageSize = 15;
            pager.PageSize = 15;
            pager.RecordCount = ds.Tables[0].Rows.Count;


            // The session page value defaults to 1 when missing; the pager takes it as is, and the
            // grid index below subtracts 1 from it.
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page" + "qkwjqklr_ss"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // Sort expression saved by dgData_SortCommand; an empty value leaves the SQL order by
            // ksbh in place.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sort" + "qkwjqklr_ss"], "").ToString();
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page" + "qkwjqklr_ss"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            // Column 6's header takes the selected subject's display text, and only when the query
            // returned rows.
            if (ds.Tables[0].Rows.Count>0)
                dgData.Columns[6].HeaderText =SubjectDropDown.SelectedItem.Text;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If binding throws, for instance because the stored page lies past the end of a
                // smaller result, the grid falls back to its last page and binds again.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }

        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Only data rows get the hover highlight; header, footer and pager items have negative
            // indexes.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // Rows whose template holds a LinkButton1 get a browser confirm before its postback;
            // cancelling returns false and stops the postback.
            LinkButton lnkDel = (LinkButton)(e.Item.FindControl("LinkButton1"));
            if (lnkDel != null)
            {
                //加删除确认
                lnkDel.Attributes.Add("onclick", "return confirm('确定删除此记录?')");
            }
        }
        #endregion
        #region "分页、排序、查询事件"
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            
            // Stores the grid's new page index under the shared session key, then rebinds so
            // BindData reads it.
            Session["Page" + "qkwjqklr_ss"] = e.NewPageIndex;
            BindData();
        }
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();

        }
        #endregion

        private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's new page number goes into the same session key that the grid handler
            // uses.
            Session["Page" + "qkwjqklr_ss"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            //清除列名称上的排序符号
            for (int i = 0; i <= dgData.Columns.Count - 1; i++)
            {
                // Strips both arrow images from every header so that afterwards only the clicked
                // column shows one.
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }

            // Clicking the stored expression again switches to descending; any other value,
            // including the stored 'x desc' form, resets to ascending. E.g. three clicks on ksbh
            // store 'ksbh', then 'ksbh desc', then 'ksbh' again.
            if (Tools.IsNull(Session["Sort" + "qkwjqklr_ss"], "").ToString() == e.SortExpression)
            {
                //设置排序方向
                Session["Sort" + "qkwjqklr_ss"] = Session["Sort" + "qkwjqklr_ss"] + " desc";
                //在列名称中增加排序符号
                for (int i = 0; i <= dgData.Columns.Count - 1; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        // 下降的箭头
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                //设置排序方向
                Session["Sort" + "qkwjqklr_ss"] = e.SortExpression;
                //在列名称中增加排序符号
                for (int i = 0; i <= dgData.Columns.Count - 1; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        // 上升的箭头
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }

            //重新绑定数据
            BindData();
        }

        private void drpnd_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All three dependent lists read the year, so they are rebound in dependency order
            // before the grid reloads with the new selections.
            BindYx();
            BindZy();
            BindKskm();
            BindData();

        }

        private void drpyx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only majors are rebound; the grid keeps its old rows until a search or another
            // action calls BindData.
            BindZy();
        }

        #region "Web 窗体设计器生成的代码"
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
            this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.DepartmentDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.SubjectDropDown.SelectedIndexChanged += new System.EventHandler(this.drpkskm_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
            this.MarkAbsenceButton.Click += new System.EventHandler(this.Button1_Click);
            this.CancelAbsenceButton.Click += new System.EventHandler(this.btnqxqk_Click);
            this.MarkViolationButton.Click += new System.EventHandler(this.btnwj_Click);
            this.CancelViolationButton.Click += new System.EventHandler(this.btmqxwj_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion



        /// <summary>
        /// Doubles single quotes for embedding in the SQL literals built on this page; null becomes
        /// an empty string, so an unset selection compares against ''.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the Cells[1] text of each checked row, comma-joined in grid order; e.g. checked
        /// rows X and Y give 'X,Y', and with none checked the result is an empty string. Every grid
        /// row must contain a CheckBox named chkSel, and Qkwjqklj uses these values as ksbh.
        /// </summary>
        private string GetChkID()
        {
            int i;
            string list;
            list = "";
            for (i = 0; i < dgData.Items.Count; i++)
            {
                DataGridItem Item = dgData.Items[i];
                CheckBox chk = (CheckBox)Item.FindControl("chkSel");
                if (chk.Checked)
                {
                    list = list + Item.Cells[1].Text + ",";
                }
            }
            // Drops the trailing comma left by the loop.
            if (list != "")
                list = list.Substring(0, list.Length - 1);
            return list;
        }


        /// <summary>
        /// Applies one action per selected candidate for the current year and subject: '1' and '3'
        /// replace that candidate's row with cj -1 or -2, '2' and '4' delete only a row holding
        /// that mark, and any other value changes nothing.
        /// </summary>
        private void Qkwjqklj(string lx)
        {
            string list;
            list = "";

            list = GetChkID();


            string[] lista;

            // The split runs before the empty check; an empty list would split into one empty
            // item, but that case takes the alert branch and never uses the array.
            lista = list.Split(',');

            // With nothing checked, an alert script is written into the response and no SQL runs.
            if (list == "")
                Response.Write("<SCRIPT>alert('请选择考生!')</SCRIPT>");
            else
            {

                string SQL;
                

                SQL = "";
                if (lx == "1")
                {

                    for (int i = 0; i < lista.Length; i++)
                    {
                        // Delete-then-insert in one batch replaces any existing row for this
                        // candidate, year and subject, so the -1 mark also overwrites a real
                        // score; dydm is taken from v_ss_kskm for the subject and year.
                        SQL = " delete from zs_ss_cscj where ksbh='" + EscapeQuotes(lista[i]) + "' and nd='" + EscapeQuotes(YearDropDown.SelectedValue)  + "' and kskmdm='" + EscapeQuotes(SubjectDropDown.SelectedValue)  + "' ";
                        SQL = SQL + " insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '" + EscapeQuotes(YearDropDown.SelectedValue)  + "','" + EscapeQuotes(lista[i]) + "',dydm=(select dydm from v_ss_kskm where kskmdm='" + EscapeQuotes(SubjectDropDown.SelectedValue)  + "' and nd='" + EscapeQuotes(YearDropDown.SelectedValue)  + "'),'" + EscapeQuotes(SubjectDropDown.SelectedValue)  + "' ,'-1' ";
                        new Comm().ExecuteSql(SQL);

                    }
                    // One success message covers the whole selection and is shown after every
                    // candidate has been processed.
                    PageCtrl.ShowMessage(this, "标记 缺考 成功!");
                }

                else if (lx == "2")
                {
                    for (int i = 0; i < lista.Length; i++)
                    {
                        // Clearing deletes only a -1 mark row; a real score is kept.
                        SQL = " delete from zs_ss_cscj where ksbh='" + EscapeQuotes(lista[i]) + "' and nd='" + EscapeQuotes(YearDropDown.SelectedValue) + "' and kskmdm='" + EscapeQuotes(SubjectDropDown.SelectedValue) + "' and cj='-1' ";
                       
                        new Comm().ExecuteSql(SQL);

                    }
                    PageCtrl.ShowMessage(this, "取消 标记缺考 成功!");

                }

                else if (lx == "3")
                {

                    for (int i = 0; i < lista.Length; i++)
                    {
                        // Same replacement as the absence branch, with cj -2.
                        SQL = " delete from zs_ss_cscj where ksbh='" + EscapeQuotes(lista[i]) + "' and nd='" + EscapeQuotes(YearDropDown.SelectedValue)  + "' and kskmdm='" + EscapeQuotes(SubjectDropDown.SelectedValue)  + "' ";
                        SQL = SQL + " insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '" + EscapeQuotes(YearDropDown.SelectedValue)  + "','" + EscapeQuotes(lista[i]) + "',dydm=(select dydm from v_ss_kskm where kskmdm='" + EscapeQuotes(SubjectDropDown.SelectedValue)  + "' and nd='" + EscapeQuotes(YearDropDown.SelectedValue)  + "'),'" + EscapeQuotes(SubjectDropDown.SelectedValue)  + "' ,'-2' ";
                        new Comm().ExecuteSql(SQL);
                       
                    }
                    PageCtrl.ShowMessage(this, "标记 违纪 成功!");
                }

                else if (lx == "4")
                {
                    for (int i = 0; i < lista.Length; i++)
                    {
                        // Same as clearing absence: only a -2 mark row is removed, other scores
                        // are kept.
                        SQL = " delete from zs_ss_cscj where ksbh='" + EscapeQuotes(lista[i]) + "' and nd='" + EscapeQuotes(YearDropDown.SelectedValue) + "' and kskmdm='" + EscapeQuotes(SubjectDropDown.SelectedValue) + "' and cj='-2' ";

                        new Comm().ExecuteSql(SQL);

                    }
                    PageCtrl.ShowMessage(this, "取消 标记违纪 成功!");
                }

            }



        }

        /// <summary>
        /// Each of the four action buttons runs its action and then rebinds, so the grid's kmcj
        /// column shows the new marks.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            //标记缺考
            Qkwjqklj("1");
            BindData();
        }

        private void btnqxqk_Click(object sender, EventArgs e)
        {
            //取消 标记缺考
            Qkwjqklj("2");
            BindData();
        }

        private void btnwj_Click(object sender, EventArgs e)
        {
            //标记违纪
            Qkwjqklj("3");
            BindData();
        }

        private void btmqxwj_Click(object sender, EventArgs e)
        {
            //取消 标记违纪
            Qkwjqklj("4");
            BindData();
        }

        private void drpzy_SelectedIndexChanged(object sender, EventArgs e)
        {

        }



        private void drpkskm_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the subject reloads the grid, because both the row filter and the score
            // column depend on it.
            BindData();
        }

        private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Navigates to the absence list page.
            Response.Redirect("ExamSubjectAbsenceListPage.aspx");
        }


    }
}
