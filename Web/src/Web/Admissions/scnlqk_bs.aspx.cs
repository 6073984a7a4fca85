/*
 * Lists records from zs_bs_lqb joined with zs_bbk and zs_bs_xjybk for the term flagged
 * currentxq='1' in zs_bszsbmsz, optionally filtered by drpyx. Rows are shown 15 per page. On first
 * load only drpyx is filled. BindData runs after an Image3 click, a page change or a sort, and
 * reads the 1-based page and the sort expression from Session keys "Page_scnlqk_bs" and
 * "Sort_scnlqk_bs". The export link gets its rows from stored procedure p_bs_nlqksb_proc rather
 * than from the grid's SQL, and writes them to a DBF file.
 */
namespace Web.Admissions
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Admissions5;
    using Admissions5.Component;
    using Admissions5.SystemFramework;
    using Wuqi.Webdiyer;

    /// <summary>
    ///		scnlqk 的摘要说明。
    /// </summary>
    public class scnlqk_bs : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lbljlzs;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.TextBox txtksbh;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
        protected Wuqi.Webdiyer.AspNetPager pager;


        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // The grid stays empty until the first search, paging or sort postback.
                BindDrop();
            }
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// Handlers are attached before base.OnInit, so Load and the control events are wired in
        /// time.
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
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion



        private void BindDrop()
        {
            BindYx();
        }

        private void BindYx()
        {
            // Session["Zsgl_LoginUserYx"] must be set, or ToString throws. When non-empty it is
            // used as a LIKE pattern on yxsh to restrict the list.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                this.drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' order by yxsh").Tables[0].DefaultView;
                this.drpyx.DataTextField = "yxmc";
                this.drpyx.DataValueField = "yxsh";
                this.drpyx.DataBind();
            }
            else
            {
                this.drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
                this.drpyx.DataTextField = "yxmc";
                this.drpyx.DataValueField = "yxsh";
                this.drpyx.DataBind();
            }
            // Only the unrestricted list gets a blank entry, so a restricted user always filters
            // by a concrete yxsh whenever the list is not empty.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        private void BindData()
        {
            // xbm '1' maps to '男', and every other value, null included, maps to '女'.
            string strsql = "select a.ksbh,c.xh,b.xm,case when b.xbm='1' then '男' else '女' end xb,";
            strsql += "lqlb=(select bklb from dm_bklbm_bs where bklbm=a.lqlbm),";
            strsql += "lqzy=(select zymc from zs_bs_zydm where yxsh=a.yxsm and zydm=a.zydm),";
            // "top 1" keeps the correlated subquery single-valued when dsxx holds several rows for
            // one dsbh.
            strsql += "lqds=(select top 1 dsxm from zs_bs_dsxx where dsbh=a.dsbh),";
            strsql += "jxjdj=(select lbmc from zs_bs_jxjlb where lbdm=a.jxjlb),rxsj=(select rxjj from zs_bs_rxjj where userid=b.userid) from zs_bs_lqb a,";
            // The "*=" join keeps rows of b that have no match in c, so xh can be null. The term
            // subqueries must each return at most one row, or the query fails. Only rows with
            // lqbj='1', rxjj equal to the current term's, and sqrq between its wbksrq and wbjzrq
            // are kept.
            strsql += "zs_bbk b,zs_bs_xjybk c where a.ksbh=b.ksbh and b.ksbh*=c.ksbh and a.lqbj='1' and b.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and b.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
            if (this.drpyx.SelectedValue != "")
                strsql = strsql + " and a.yxsm='" + this.drpyx.SelectedValue.Replace("'", "''") + "'";
            // This order shows when no sort is stored, because a non-empty DefaultView.Sort
            // replaces it.
            strsql += " order by a.yxsm,c.xh";
            DataSet ds = new Admissions5.Component.Comm().GetList(strsql);
            dgData.PageSize = 15;
            pager.PageSize = 15;
            // The whole result is loaded, so RecordCount is the full match count and the DataGrid
            // pages it in memory.
            pager.RecordCount = ds.Tables[0].Rows.Count;

            // The stored page number is 1-based and defaults to 1.
            pager.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["Page_scnlqk_bs"], "1").ToString());
            pager.CustomInfoText = "记录总数："
                + "<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数："
                + "<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页："
                + "<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页："
                + "<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sort_scnlqk_bs"], "").ToString();
            // Converted to the grid's 0-based index, so stored page 2 becomes index 1.
            dgData.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["Page_scnlqk_bs"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            // If a smaller result leaves the stored page out of range, DataBind throws and the
            // grid is rebound on its last page.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            // Items.Count counts only the rows on the current page. With 40 rows at 15 per page,
            // page 3 shows 10, while the pager shows the full total of 40.
            lbljlzs.Text = "列表记录总数：" + dgData.Items.Count.ToString();
        }


        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have ItemIndex -1, so only data rows get hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The grid's 0-based index is stored plus 1 to keep Session 1-based.
            Session["Page_scnlqk_bs"] = e.NewPageIndex + 1;
            BindData();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's index is already 1-based, matching what BindData assigns back to it.
            Session["Page_scnlqk_bs"] = e.NewPageIndex;
            BindData();
        }
        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// The export ignores the grid's paging and sort. It sends '%' rather than an empty string
        /// when no yxsh is selected.
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            string filename = "lqxxk";
            SqlParameter[] parameters = new SqlParameter[1];
            // The output is always ../dbf/lqxxk.dbf, under the path mapped from the site root of
            // this page.
            SystemFramework.DbFileMapDataSet ToDbf = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"), filename, SystemFramework.DbFileMapDataSet.TableType.Dbf);
            parameters[0] = new SqlParameter("@yxsh", SqlDbType.VarChar);
            if (drpyx.SelectedValue != "")
                parameters[0].Value = drpyx.SelectedValue;
            else
                parameters[0].Value = "%";
            DataSet ds = new Admissions5.Component.Comm().ExecuteStored("p_bs_nlqksb_proc", parameters);

            string newfile = "";
            // Convert reports success as a bool. On success, a script written ahead of the page
            // markup opens the file in a new browser window; on failure, a message is shown.
            if (ToDbf.Convert(ds))
            {
                newfile = "../dbf/" + filename + ".dbf";
                Response.Write("<script language=javascript>window.open('" + newfile + "')</script>");
            }
            else
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");


        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Arrows are cleared from all headers so only the sorted column keeps one.
            for (int i = 0; i < dgData.Columns.Count; i++)
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            // A repeat click on the stored column appends " desc", and the following click resets
            // to ascending. For example, "xh" goes to "xh desc" and then back to "xh".
            if (Tools.IsNull(Session["Sort_scnlqk_bs"], "").ToString() == e.SortExpression)
            {
                Session["Sort_scnlqk_bs"] = Session["Sort_scnlqk_bs"] + " desc";
                for (int i = 0; i < dgData.Columns.Count; i++)
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";

                        break;
                    }
            }
            else
            {
                Session["Sort_scnlqk_bs"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
            }

            BindData();
        }

    }
}
