/*
 * Shows a paged, sortable list of admitted candidates filtered by year, college, major and a
 * candidate-number range, and hands the same query to a print window. The three dropdowns cascade:
 * the year choice drives the college list and the college choice drives the major list, so they
 * must be bound in that order. binddata builds the SQL from the current controls and stores the
 * full query in Session["ddrs"]. It also reads the page number and sort order from two session
 * keys, which the grid and pager events update before they rebind. The print link rebinds, stores
 * the year and dispatch date, and opens dyddtzs_ss_print.aspx, which reruns the stored query.
 */
namespace Web.Admissions
{
    using System;
    using System.Data;
    using System.Web;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Admissions5.Component ;
    using Admissions5.SystemFramework;

    public class DispatchNoticePage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.TextBox ExamNoStartBox;
        protected System.Web.UI.WebControls.TextBox ExamNoEndBox;
        protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;
        protected System.Web.UI.WebControls.DropDownList MajorDropDown;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit DispatchDateBox;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Lists are filled only on the first request, and the order matters: the college query
            // reads the selected year, the major query reads the selected college, and binddata
            // reads all three.
            if (!this.Page.IsPostBack)
            {
                nd_binddata();
                yxzydata();
                zydata();
                binddata();
            }
        }

        //转义SQL字符串中的单引号
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal; for
            // example O'Hara becomes O''Hara, and null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        #region 年度、院系所、专业数据绑定
        //考生年度
        private void nd_binddata()
        {
            // UNION merges the years from both tables and drops duplicates. The column takes the
            // name nd from the first SELECT, which both the ORDER BY (newest year first) and
            // DataTextField rely on.
            YearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;

            YearDropDown.DataTextField = "nd";
            YearDropDown.DataValueField = "nd";
            YearDropDown.DataBind();
        }
        /// <summary>
        /// 院系所绑定函数
        /// </summary>
        private void yxzydata()
        {
            // A non-empty login college in the session limits the list to codes matched through
            // LIKE, so any % or _ in it acts as a wildcard. The session value must exist, since
            // ToString is called on it directly.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                this.CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where  nd='" + SqlText(this.YearDropDown.SelectedValue) + "' and yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' order by yxsh").Tables[0].DefaultView;
                this.CollegeDropDown.DataTextField = "yxmc";
                this.CollegeDropDown.DataValueField = "yxsh";
                this.CollegeDropDown.DataBind();
            }
            else
            {
                this.CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh  where  nd='" + SqlText(this.YearDropDown.SelectedValue) + "'  order by yxsh").Tables[0].DefaultView;
                this.CollegeDropDown.DataTextField = "yxmc";
                this.CollegeDropDown.DataValueField = "yxsh";
                this.CollegeDropDown.DataBind();
            }
            // The blank-valued placeholder is added only for users without a college restriction.
            // Restricted users get no placeholder, so the first matching college is preselected
            // and zydata and binddata filter by it.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                this.CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// 专业代码绑定
        /// </summary>
        private void zydata()
        {
            // Lists the majors of the selected college for the selected year. While the college
            // placeholder is selected, the filter becomes yxsh=''.
            this.MajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where yxsh='" + SqlText(this.CollegeDropDown.SelectedValue) + "' and nd='" + SqlText(this.YearDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            this.MajorDropDown.DataTextField = "zymc";
            this.MajorDropDown.DataValueField = "zydm";
            this.MajorDropDown.DataBind();
            // This blank-valued first item means binddata applies no major filter.
            this.MajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #endregion

        #region 数据绑定
        private void binddata()
        {
            // The scalar subqueries turn code columns of zs_ss_lqb into display names. Those with
            // top 1 take a single row even when a code repeats in py_zy; in the others, a repeated
            // code would make SQL Server reject the subquery.
            string strsql = "select a.bmh,a.ksbh,zjhm,a.xm,a.xxgzdw,zymc=(select top 1 mc from py_zy where zydm=a.zydm),a.xmpy,a.csrq,mz=(select mz from dm_mz where mzm=a.mzm),";
            strsql = strsql + "case xbm when '1' then '男' else '女' end xb,bklb=(select lqlbmc from dm_lqlb where lqlbm=a.bklbm),ksly=(select ksly from dm_ksly where kslym=a.kslym),a.kslym,";
            strsql = strsql + "case xyjrm when '0' then '否' else '是' end xyjr,zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),a.zjhm,case hfm when '0' then '否' else '是' end hf,";
            strsql = strsql + "a.bydwmc,a.byzymc,xl=(select xl from dm_zhxl where xlm=a.xlm),a.byny,a.daszdw,a.daszdwyzbm,a.daszdwdz,a.xxgzdw,a.txdz,a.zydm,";
            strsql = strsql + "bkzy=(select top 1 mc from py_zy where zydm=a.yzy),ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),lqzy=(select top 1  mc from py_zy where zydm=a.zydm),a.lxdh,a.dzxx,";
            strsql = strsql + "lqlb=(select lqlbmc from dm_lqlb where lqlbm=a.lqlbm),yxmc=(select xsmc from py_xs where xsbh=a.yxsm),b.yjdz,b.yzbm,b.lxfs,b.zsfzr";
            // Each zs_ss_lqb row is paired with the college row for the same year through yxsm =
            // yxsh. The fixed lqbj, lqlbm and exclusion conditions apply to every search, whatever
            // the controls hold.
            strsql = strsql + " from zs_ss_lqb a,zs_ss_yxsh b where a.yxsm=b.yxsh and a.nd like '" + SqlText(this.YearDropDown.SelectedValue) + "'";
            strsql += " and b.nd like '" + SqlText(this.YearDropDown.SelectedValue) + "' and a.lqbj='1' and a.lqlbm='24' and a.ksbh not in(select ksbh from zs_ss_lqb where left(ltrim(byny),4)='" + SqlText(this.YearDropDown.SelectedValue) + "' and bydwm='10286' and kslym='5')";
            if (this.CollegeDropDown.SelectedValue != "")
                strsql = strsql + " and a.yxsm='" + SqlText(this.CollegeDropDown.SelectedValue) + "'";
            strsql += " and b.yxsh=a.yxsm ";
            if (this.MajorDropDown.SelectedValue != "")
                strsql = strsql + " and a.zydm='" + SqlText(this.MajorDropDown.SelectedValue) + "'";
            // The range is checked only when both ends are given. A non-numeric value, or a start
            // above the end, shows a message and returns before the query, the grid and
            // Session["ddrs"] are touched, so the previous results stay on screen. Example: 2005
            // to 2001 is refused; 2001 to 2005 passes.
            if (ExamNoStartBox.Text != "" && ExamNoEndBox.Text != "")
            {
                try
                {
                    if (long.Parse(ExamNoStartBox.Text) > long.Parse(ExamNoEndBox.Text))
                    {
                        PageCtrl.ShowMessage(this, "开始编号不能大于结束编号！");
                        return;
                    }
                }
                catch
                { 
                    PageCtrl.ShowMessage(this, "请输入正确的考生编号!"); 
                    return;
                }
            }
            // Each bound is also applied on its own, so a start with no end lists every number
            // from that start upward.
            if (ExamNoStartBox.Text != "")
                strsql = strsql + " and a.ksbh>='" + SqlText(ExamNoStartBox.Text) + "'";
            if (ExamNoEndBox.Text != "")
                strsql = strsql + " and a.ksbh<='" + SqlText(ExamNoEndBox.Text) + "'";
            if (this.YearDropDown.SelectedValue != "")
                strsql = strsql + " and a.nd='" + SqlText(YearDropDown.SelectedValue) + "'";
            strsql = strsql + "  order by a.ksfsm,a.yxsm,a.zydm,a.ksbh ";
            // The print page reruns this complete query, which has ordering but no paging, so
            // printing covers every matching row rather than just the visible page.
            Session["ddrs"] = strsql;
            DataSet ds = new Comm().GetList(strsql);
            // Both grid and pager show 10 rows. Keep the two sizes equal, because the pager's page
            // number is mapped onto the grid index below.
            dgData.PageSize = 10;
            pager.PageSize=10;
            pager.RecordCount = ds.Tables[0].Rows.Count;

            // Session["Page_dyddtzs_ss"] holds a 1-based page number, with "1" passed as the
            // fallback. The pager takes it as is and the grid takes it minus one.
            this.pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_dyddtzs_ss"], "1").ToString());

            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";

            // The stored sort, e.g. "xm desc", is applied to the view before binding. An empty
            // string keeps the order from the query's ORDER BY.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sort_dyddtzs_ss"], "").ToString();
            this.dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_dyddtzs_ss"], "1").ToString()) - 1;
            this.dgData.DataSource = ds.Tables[0].DefaultView;
            // The stored page can be beyond the new result, for example page 5 when a narrower
            // search leaves 23 rows (3 pages). DataBind then throws and the grid falls back to its
            // last page, index 2, while the session value and pager text are left as they were.
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so Page_Load is attached before the
            // Load event is raised.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.YearDropDown.SelectedIndexChanged += new EventHandler(drpnd_SelectedIndexChanged);
            this.CollegeDropDown.SelectedIndexChanged += new EventHandler(drpyx_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region 查询、打印、datagrid事件函数
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have ItemIndex -1, so only data rows get the
            // hover-highlight script.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }
        //设置当前页
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The grid reports a 0-based index, which is stored here as the 1-based number
            // binddata expects.
            Session["Page_dyddtzs_ss"] = e.NewPageIndex + 1;
            this.binddata();
        }
		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
            // The pager already reports a 1-based page, so it is stored unchanged.
            Session["Page_dyddtzs_ss"] = e.NewPageIndex;
            this.binddata();
        }
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Arrow images from an earlier sort are first stripped from every header, so at most
            // one column shows an arrow.
            for (int i = 0; i < this.dgData.Columns.Count; i++)
                this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            // Clicking the stored column again appends " desc"; any other stored value, including
            // "xm desc", starts over ascending. Example: clicking xm gives "xm" with an up arrow,
            // clicking it again gives "xm desc" with a down arrow, and a third click gives "xm"
            // again.
            if (Tools.IsNull(Session["Sort_dyddtzs_ss"], "").ToString() == e.SortExpression)
            {
                Session["Sort_dyddtzs_ss"] = Session["Sort_dyddtzs_ss"] + " desc";
                for (int i = 0; i < this.dgData.Columns.Count; i++)
                    if (this.dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }


            }
            else
            {
                Session["Sort_dyddtzs_ss"] = e.SortExpression;

                for (int i = 0; i < this.dgData.Columns.Count; i++)
                    if (this.dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }

            }
            // The page number is not reset, so the sorted list opens on the page the user was
            // already on.
            this.binddata();
        }
        //院系所单位更改时专业代码自动更改
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            zydata();
        }
        //招生年度更改时招办单位和专业代码自动更改
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Colleges must be rebound before majors, because the major query reads the newly
            // selected college.
            yxzydata();
            zydata();
        }
        //查询
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.binddata();
        }
        //打印
        private void linkPrint_Click(object sender, System.EventArgs e)
        {
            // Rebinds first so Session["ddrs"] matches the filters now on screen, not the ones
            // from the last search; bounds that binddata refuses leave it empty and print nothing.
            Session["ddrs"] = null;
            binddata();
            if (Session["ddrs"] == null)
                return;
            // The dispatch date is checked after the rebind. Session["ddrs"] is therefore already
            // updated even when the message is shown and no window opens.
            if (this.DispatchDateBox.Text == "")
                PageCtrl.ShowMessage(this, "调档日期不能为空！");
            else
            {
                Session["zsnd"] = this.YearDropDown.SelectedValue;                
                Session["ddrq"] = this.DispatchDateBox.Text;
                // A startup script opens the print page in a new window, and that page reads ddrs,
                // zsnd and ddrq from the shared session.
                Page.RegisterStartupScript("1", "<script language=javascript>window.open('dyddtzs_ss_print.aspx')</script>");
            }
        }
        #endregion
    }
}
