/*
 * Lists admitted applicants for the current intake period and lets staff move an applicant's blbj
 * flag from '1' to '2'. On first load the department, major and exam-mode lists are bound, then
 * the grid. Every filter change, search, sort or page event ends in binddata, which runs the query
 * from BuildSQL and pages it. The session keys "blzgsh_bs" (1-based page) and "SortBlzgsh_bs"
 * (sort expression) keep paging and sorting across postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;

namespace Web.Admissions
{
    public class blzgsh_bs : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.ImageButton Ibselect;
        protected System.Web.UI.WebControls.Label lbljlzs;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        /// <summary>
        /// External pager control; its page numbers start at 1, while the DataGrid's
        /// CurrentPageIndex starts at 0.
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.Label lbksbh;
        protected System.Web.UI.WebControls.DropDownList drpksfs;
        protected System.Web.UI.WebControls.DropDownList drpzy;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        /// <summary>
        /// Checked selects blbj='2' rows; any other state, including rdowsh checked, selects
        /// blbj='1' rows.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton rdoysh;
        protected System.Web.UI.WebControls.TextBox txtksbh;
        protected string sFileName;
        protected System.Web.UI.WebControls.RadioButton rdowsh;
        protected string sUploadPath;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Binding only on the first request lets the dropdowns keep their selections across
            // postbacks, and the event handlers rebind the grid.
            if (!this.Page.IsPostBack)
            {
                BindDrop();
                binddata(); 
            }
        }

        /// <summary>
        /// 初始化下拉列表菜单
        /// </summary>
        private void BindDrop()
        {
            // Departments must be bound first, because zydata filters majors by
            // drpyx.SelectedValue.
            yxzydata();
            zydata();
            BindKsfs();
        }
        /// <summary>
        /// 院系
        /// </summary>
        private void yxzydata()
        {
            // The session key must be set, or ToString throws; IsNull turns a missing result into
            // "" for the comparison below.
            string yxsh = Admissions5.SystemFramework.Tools.IsNull(new Comm().ExecuteScalar("select * from zs_bs_yxsh where yxsh='" +
                Session["Zsgl_LoginUserYx"].ToString() + "'"), "").ToString();
            // A user tied to a department sees only matches for that code with no placeholder, so
            // the first entry is preselected and the grid is always filtered by it; an empty code
            // lists every department.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
                if (Session["Zsgl_LoginUserYx"].ToString() != yxsh)
                {
                    drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '" +
                        Session["Zsgl_LoginUserYx"].ToString() + "' order by yxsh").Tables[0].DefaultView;
                    drpyx.DataTextField = "yxmc";
                    drpyx.DataValueField = "yxsh";
                    drpyx.DataBind();
                }
                else
                {
                    drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh where   yxsh  like '" +
                        Session["Zsgl_LoginUserYx"].ToString() + "'").Tables[0].DefaultView;
                    drpyx.DataTextField = "yxmc";
                    drpyx.DataValueField = "yxsh";
                    drpyx.DataBind();
                }
            else
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            // The placeholder's empty value is what makes BuildSQL skip the department filter.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// 专业
        /// </summary>
        private void zydata()
        {
            // While the department placeholder is selected, only majors whose yxsh is empty can
            // match, so the list is usually just the placeholder.
            drpzy.DataSource = new Comm().GetList(
                   "select zydm,zymc from zs_bs_zydm where yxsh='" + drpyx.SelectedValue.Replace("'", "''") + "' order by zydm").Tables[0].DefaultView;
            drpzy.DataTextField = "zymc";
            drpzy.DataValueField = "zydm";
            drpzy.DataBind();
            drpzy.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// 考试方式
        /// </summary>
        private void BindKsfs()
        {
            // Binding the whole DataSet makes DataBind use its first table.
            drpksfs.DataSource = new Comm().GetList("select dmmc,dm from dm_ksfs_bs");
            drpksfs.DataTextField = "dmmc";
            drpksfs.DataValueField = "dm";
            drpksfs.DataBind();
            drpksfs.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// 绑定数据到控件
        /// </summary>
        private void binddata()
        {
            // Column 6 is shown only for the blbj='1' listing, the one whose rows the update
            // command acts on.
            if (rdoysh.Checked)
                dgData.Columns[6].Visible = false;
            else
                dgData.Columns[6].Visible = true;
            DataSet ds = new Comm().GetList(BuildSQL());
            dgData.PageSize = 10;
            pager.PageSize = 10;
            // RecordCount is the total row count, since the query returns every matching row and
            // paging happens in the grid.
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // The stored page is 1-based and defaults to 1; for example, a stored 3 makes the
            // pager show page 3 and the grid use index 2.
            pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["blzgsh_bs"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // An empty string leaves the view unsorted; otherwise it holds a column name,
            // optionally followed by " desc".
            ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["SortBlzgsh_bs"], "").ToString();
            dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["blzgsh_bs"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            // If a narrower filter leaves fewer pages than the stored page (for example, 12 rows
            // are 2 pages but page 5 is stored), DataBind throws and the grid falls back to its
            // last page.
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

        /// <summary>
        /// 构造查询SQL语句
        /// </summary>
        private string BuildSQL()
        {
            // Rows must have lqbj '1' or '2', and their applicant must match rxjj and have sqrq
            // between wbksrq and wbjzrq of the settings row where currentxq='1'; each subquery
            // must return a single row.
            string sqlstr = " select a.ksbh,b.xm,a.yxsm,f.zymc,d.yxmc as xsmc,c.ksly,";
            sqlstr += "e.bklb as lqlb,isnull(a.blzgnx,'') blzgnx from zs_bs_lqb a";
            sqlstr += " left join zs_bbk b on a.ksbh=b.ksbh left join dm_ksly c on b.kslym=c.kslym left join zs_bs_yxsh d";
            sqlstr += " on a.yxsm=d.yxsh  left join dm_bklbm_bs e on a.lqlbm=e.bklbm";
            sqlstr += " left join zs_bs_zydm f on a.zydm=f.zydm where (a.lqbj='1' or a.lqbj='2') and b.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and b.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') "
                + " and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
            if (txtksbh.Text.Trim() != "")
            {
                // Quotes are doubled so the entered text stays a literal; it matches an exact ksbh
                // or any part of the name xm.
                string ksbh = txtksbh.Text.Replace("'", "''");
                sqlstr += " and (b.ksbh='" + ksbh + "' or b.xm like '%" + ksbh + "%')";
            }
            if (drpyx.SelectedValue != "")
                sqlstr += " and a.yxsm='" + drpyx.SelectedValue.Replace("'", "''") + "'";
            if (drpzy.SelectedValue != "")
                sqlstr += " and a.zydm='" + drpzy.SelectedValue.Replace("'", "''") + "'";
            if (drpksfs.SelectedValue != "")
                sqlstr += " and  b.ksfsm='" + drpksfs.SelectedValue.Replace("'", "''") + "'";
            // Ties the listing to the radio button, matching the column 6 visibility chosen in
            // binddata.
            if (rdoysh.Checked)
                sqlstr += " and a.blbj='2' ";
            else
                sqlstr += " and a.blbj='1'";
            return sqlstr;
        }

        /// <summary>
        /// 当控件的鼠标进入和离开事件的属性设置（以在控件中划出鼠标位置的色调变化）
        /// </summary>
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

        /// <summary>
        /// 院系查询SelectIndexChanged事件，该事件发生时，引发专业菜单数据的更新
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            zydata();
            binddata();
        }

        /// <summary>
        /// 当控件进行翻页操作事件的属性设置
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The grid's NewPageIndex is 0-based and is stored plus one to match the pager's
            // 1-based numbering.
            Session["blzgsh_bs"] = e.NewPageIndex + 1;
            binddata();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's index is stored as-is; binddata treats the stored value as 1-based.
            Session["blzgsh_bs"] = e.NewPageIndex;
            binddata();
        }

        /// <summary>
        /// 控件进行排序操作事件的属性设置
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // All arrow images are first stripped from every header, so at most one header shows
            // an arrow afterwards.
            for (int i = 0; i < dgData.Columns.Count; i++)
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            // Clicking the same column twice toggles the sort: "xm" becomes "xm desc". A third
            // click compares "xm desc" with "xm", finds no match and goes back to ascending.
            if (Admissions5.SystemFramework.Tools.IsNull(Session["SortBlzgsh_bs"], "").ToString() == e.SortExpression)
            {
                Session["SortBlzgsh_bs"] = Session["SortBlzgsh_bs"] + " desc";
                for (int i = 0; i < dgData.Columns.Count; i++)
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
            }
            else
            {
                Session["SortBlzgsh_bs"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
            }
            // binddata reads the new sort expression from the session and applies it to the view.
            binddata();
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            binddata();
        }

        private void Ibselect_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            binddata();
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the handlers, including Page_Load, are
        /// attached before the events fire.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged_1);
            this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged_1);
            this.Ibselect.Click += new System.Web.UI.ImageClickEventHandler(this.Ibselect_Click);
            this.rdoysh.CheckedChanged += new System.EventHandler(this.rdoysh_CheckedChanged);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void drpyx_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            // Majors are rebound before the grid, so BuildSQL reads the major list of the newly
            // chosen department.
            zydata();
            binddata();
        }

        private void drpzy_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            binddata();
        }

        /// <summary>
        /// Switching the listing also changes whether column 6 is visible, since binddata sets
        /// both.
        /// </summary>
        private void rdoysh_CheckedChanged(object sender, System.EventArgs e)
        {
            binddata();
        }

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Cell 0 must hold the applicant's ksbh. Setting blbj to '2' takes the row out of the
            // blbj='1' listing, so the rebind removes it from the grid.
            string sqlstr = " update zs_bs_lqb set blbj='2' where  ksbh='" + e.Item.Cells[0].Text.Replace("'", "''") + "'";
            new Comm().ExecuteSql(sqlstr);
            binddata();
        }

    }
}
