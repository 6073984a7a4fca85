/*
 * Runs SQL typed into two text boxes: the query in txtSqlCxyj is fetched through Comm().GetList
 * and shown in a DataGrid whose columns are rebuilt from the result's column names, and the
 * statement in txtsqlyj is run through ExecuteSql. The panels holding these boxes (Table4 and
 * trcxk) start hidden and are shown only after btn_Click accepts the unlock code. LockButton hides
 * them again and empties both boxes. The page number and sort expression are kept in Session under
 * Pagewstjyxsh_ss and Sortwstjyxsh_ss, so every BindData call made by the paging, sorting and
 * refresh handlers rebuilds the same view.
 */
using System;
using System.Data; 
using System.Data.SqlClient;
using System.Web;
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;

namespace Web.SystemManage
{
    public class SqlZx : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.TextBox txtbszf, txtbsxs, txtmszf, txtmsxs, txtzsfs, txtkyzff, txtkyxss, txtkyzf, txtkyxs, txttlxss, txtbzz, txttlxs, txtbz;
        protected System.Web.UI.WebControls.Button btnGx;
        protected System.Web.UI.WebControls.TextBox txttlzf;
        protected System.Web.UI.WebControls.HyperLink lnkExit, cmdExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.CheckBox chkSel;
        protected System.Web.UI.WebControls.ImageButton btnqdfs;
        protected System.Web.UI.WebControls.TextBox txtsqlyj, txtSqlCxyj;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.Button btnycgxk, btnxsgxk;
        protected System.Web.UI.HtmlControls.HtmlTable Table4;
        protected System.Web.UI.WebControls.Button btnyccxk, btnxscxk;
        protected System.Web.UI.HtmlControls.HtmlTableRow trcxk;
        protected System.Web.UI.WebControls.Button btn;
        protected System.Web.UI.WebControls.TextBox txtyzm;
        protected System.Web.UI.WebControls.Button LockButton;
        protected Wuqi.Webdiyer.AspNetPager pager;

        #region 页面
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Buffering the response and setting both an expiry in the past and no-cache makes the
            // browser fetch a fresh result on every visit instead of showing an earlier query from
            // its cache.
            Response.Buffer = true;
            Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
            // Only the first request hides the panels and binds the default query. On postbacks
            // the panel state is left to the click handlers.
            if (!Page.IsPostBack)
            {
                Table4.Visible = false;
                btnycgxk.Visible = false;
                btnxsgxk.Visible = false;
                trcxk.Visible = false;
                btnyccxk.Visible = false;
                btnxscxk.Visible = false;
                BindData();
            }
        }

        /// <summary>
        /// BindData runs BuildSql, rebuilds the columns, fills the pager text and binds one page of
        /// the result. It is the single refresh path that every handler calls after changing
        /// Session or the boxes.
        /// </summary>
        private void BindData()
        {
            DataSet ds = new Admissions5.Component.Comm().GetList(BuildSql());

            setDataGrid(ds);
            // This counts all rows in the result, not just the rows on the shown page.
            lblNum.Text = "共:" + ds.Tables[0].Rows.Count + "人";
            // This overrides the PageSize of 15 that setDataGrid has just set, so pages hold 10
            // rows.
            dgData.PageSize = 10;
            pager.PageSize = 10;
            pager.RecordCount = ds.Tables[0].Rows.Count;
            pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagewstjyxsh_ss"],"1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            try
            {
                // A stored sort that names a column missing from the current query's result throws
                // IndexOutOfRangeException. Clearing the Session value lets later binds run
                // unsorted instead of failing again.
                ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sortwstjyxsh_ss"], "").ToString();
            }
            catch (IndexOutOfRangeException)
            {
                Session["Sortwstjyxsh_ss"] = "";
            }
            dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagewstjyxsh_ss"],"1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            // If the stored page lies past the end, DataBind throws and the grid falls back to the
            // last page. For example, stored page 5 with 12 rows and 10 rows per page gives index
            // 4, and the retry uses PageCount − 1 = 1.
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
        /// Columns are rebuilt on every bind because each query can return a different set of
        /// columns. Manual columns are needed so that each one can carry its own sort expression.
        /// </summary>
        private void setDataGrid(DataSet ds)
        {
            string tmp = "";
            string tmp1 = "";
            dgData.Columns.Clear();
            dgData.AllowPaging = true;
            dgData.PageSize = 15;
            dgData.AllowSorting = true;
            dgData.AutoGenerateColumns = false;

            // The column names are joined with commas and then split back apart. tmp and tmp1 hold
            // the same text, so each header equals its field name.
            foreach (DataColumn tm in ds.Tables[0].Columns)
            {
                tmp += tm.ColumnName + ",";
                tmp1 += tm.ColumnName + ",";
            }

            string[] Tname = tmp.ToString().Split(',');
            string[] Tname1 = tmp1.ToString().Split(',');

            // Any exception while adding columns is swallowed, which leaves whatever columns were
            // added before it.
            try
            {
                for (int i = 0; i < Tname1.Length; i++)
                {
                    BoundColumn bc = new BoundColumn();
                    bc.DataField = Tname1[i];
                    bc.HeaderText = Tname[i];
                    bc.HeaderStyle.Wrap = false;
                    bc.ItemStyle.Wrap = true;
                    bc.SortExpression = Tname1[i];
                    dgData.Columns.Add(bc);

                }

            }
            catch { }

        }

        /// <summary>
        /// Returns the query box text verbatim. When the box is empty, as it is on first load while
        /// locked, it returns "select 1" so that the grid still binds to a one-row result.
        /// </summary>
        private string BuildSql()
        {
            string sql = "";

            if (txtSqlCxyj.Text != "")
                sql += txtSqlCxyj.Text;
            else
                sql += "select 1";

            return sql;
        }

        /// <summary>
        /// Header and footer items have ItemIndex −1, so only data rows get the hover highlight.
        /// This handler is also attached to ItemDataBound.
        /// </summary>
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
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
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn.Click += new System.EventHandler(this.btn_Click);
            this.LockButton.Click += new System.EventHandler(this.btnsd_Click);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.btnqdfs.Click += new System.Web.UI.ImageClickEventHandler(this.btnqdfs_Click);
            this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Stores the grid's new page index and rebinds, so that BindData picks it up from Session.
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            Session["Pagewstjyxsh_ss"]=e.NewPageIndex;
            BindData();
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Reloads the page from scratch through client script, which drops all postback state
            // but keeps Session.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }


        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }



        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // Reads cell 0 and cell 6 of the clicked row, so the query must return at least seven
            // columns for this redirect to work.
            Response.Redirect("../Retest/Lrtjks_Edit.aspx?ksbh=" + e.Item.Cells[0].Text + "&nd=" + e.Item.Cells[6].Text);

        }

        private void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            Session["Pagewstjyxsh_ss"]=e.NewPageIndex;
            BindData();
        }

        /// <summary>
        /// Clicking the same column twice toggles its direction. For example, a first click on
        /// "name" stores "name", a second stores "name desc", and a third compares "name desc" with
        /// "name", finds them different and stores "name" again.
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            int i;
            for (i = 0; i < dgData.Columns.Count; i++)
            {
                // Strips any arrow markup from every header before one arrow is added, so that at
                // most one column shows an arrow.
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }
            if (Admissions5.SystemFramework.Tools.IsNull(Session["Sortwstjyxsh_ss"],"").ToString() == e.SortExpression)
            {
                Session["Sortwstjyxsh_ss"]=Session["Sortwstjyxsh_ss"] + " desc";
                for (i = 0; i < dgData.Columns.Count; i++)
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
                Session["Sortwstjyxsh_ss"]=e.SortExpression;
                for (i = 0; i < dgData.Columns.Count; i++)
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
        /// Joins cell 1 of every checked row with commas and drops the trailing comma. For example,
        /// checked rows A and C give "A,C", and no checked rows give "".
        /// </summary>
        private string GetChkID()
        {
            int i = 0;
            string ids = "";
            //遍历列表中的每一行
            for (i = 0; i < dgData.Items.Count; i++)
            {
                //定义dgItem为dataGrid中的行项目
                DataGridItem dgItem = dgData.Items[i];
                //获取控件chkSel
                CheckBox chkSel = (CheckBox)dgItem.FindControl("chkSel");
                //判断是否已经选择
                if (chkSel.Checked)
                //记录该行第2列的内容
                {
                    ids = ids + dgItem.Cells[1].Text + ",";
                }
            }
            if (ids != "")
                ids = ids.Substring(0, ids.Length - 1);

            return ids;

        }

        private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void rdoN_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdoY_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Runs the statement box through ExecuteSql without catching errors, so the success
        /// message appears only if the call returns. The grid is not rebound afterwards.
        /// </summary>
        private void btnqdfs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string strH;

            strH = "";
            if (txtsqlyj.Text != "")
            {
                strH = txtsqlyj.Text;
                new Admissions5.Component.Comm().ExecuteSql(strH);
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"执行成功!");
            }
            else
            {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"没有可执行的sql语句！");
            }

        }

        private void rdo2_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdoysh_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdo3_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Each show/hide pair keeps exactly one of its two buttons visible, and each handler
        /// rebinds so that the grid stays populated.
        /// </summary>
        private void btnycgxk_Click(object sender, System.EventArgs e)
        {
            Table4.Visible = false;
            btnycgxk.Visible = false;
            btnxsgxk.Visible = true;
            BindData();
        }

        private void btnxsgxk_Click(object sender, System.EventArgs e)
        {
            Table4.Visible = true;
            btnycgxk.Visible = true;
            btnxsgxk.Visible = false;
            BindData();
        }

        /// <summary>
        /// Same pattern as above, applied to the query row trcxk.
        /// </summary>
        private void btnyccxk_Click(object sender, System.EventArgs e)
        {
            trcxk.Visible = false;
            btnyccxk.Visible = false;
            btnxscxk.Visible = true;
            BindData();
        }

        private void btnxscxk_Click(object sender, System.EventArgs e)
        {
            trcxk.Visible = true;
            btnyccxk.Visible = true;
            btnxscxk.Visible = false;
            BindData();
        }

        private void btn_Click(object sender, System.EventArgs e)
        {


            // The trimmed input is compared with a fixed code. On a match, both panels and their
            // hide buttons become visible.
            if (txtyzm.Text.Trim() == "UNLOCK_CODE_PLACEHOLDER")
            {
                Table4.Visible = true;
                btnycgxk.Visible = true;
                btnxsgxk.Visible = false;
                trcxk.Visible = true;
                btnyccxk.Visible = true;
                btnxscxk.Visible = false;
            }
            else
            {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"解锁码错误！");
            }
        }

        /// <summary>
        /// Hiding every panel and button and clearing both boxes returns the page to its first-load
        /// state, so the next bind falls back to "select 1".
        /// </summary>
        private void btnsd_Click(object sender, System.EventArgs e)
        {
            Table4.Visible = false;
            btnycgxk.Visible = false;
            btnxsgxk.Visible = false;
            trcxk.Visible = false;
            btnyccxk.Visible = false;
            btnxscxk.Visible = false;
            txtSqlCxyj.Text = "";
            txtsqlyj.Text = "";
            Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"已加锁！");
        }
    }
}
