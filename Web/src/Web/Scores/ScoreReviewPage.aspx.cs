/*
 * Shows a double-entry review of exam scores and moves them into the final score table once both
 * entries agree. Scores are entered twice, into zs_bs_cscjtmp1 and zs_bs_cscjtmp2. Page_Load
 * compares the two tables on every request and enables TransferButton only when no row differs.
 * BindData builds the grid from one of two queries, picked by the radio buttons, and narrowed by
 * SubjectDropDown. Paging and sort state live in the session keys "Pagecscjjd_bs" and
 * "Sortcscjjd_bs", so every handler that changes them must call BindData again. Grid edits rewrite
 * both temporary tables, and TransferButton_Click copies zs_bs_cscjtmp1 into zs_bs_cscj.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Scores
{
    /// <summary>
    /// ScoreReviewPage 的摘要说明。
    /// </summary>
    public class ScoreReviewPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label ListCountLabel;
        protected System.Web.UI.WebControls.Button SearchButton;
        protected System.Web.UI.WebControls.Button TransferButton;
        /// <summary>
        /// Third-party pager shown with dgData. Both read the same 1-based page number from
        /// Session["Pagecscjjd_bs"].
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;
        /// <summary>
        /// Checked means BindData lists entries where the two tables disagree. Otherwise it lists
        /// subjects from zs_bbk that have no entry in either table yet.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton ScoreYesRadio;
        protected System.Web.UI.WebControls.RadioButton ScoreNoRadio;
        /// <summary>
        /// An empty SelectedValue, from the prompt item added in BindYxKskm, means all subjects. A
        /// non-empty value adds a kskmdm filter to the grid query, the transfer and the confirm
        /// text.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList SubjectDropDown;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // Binding only on first load keeps the user's selection across postbacks, because
                // the list is restored from view state.
                this.BindYxKskm();
            }
            // This runs on every request, not just the first, so the button state follows the
            // current tables. Page_Load runs before postback click handlers, so it shows the
            // tables as they were before any update in the same request.
            string strSql = "select a.ksbh,xm=(select xm from zs_bbk where ksbh=a.ksbh),";
            strSql += "a.kskmdm,kskmmc=(select kskmmc from zs_bs_kskm where kskmdm=a.kskmdm),";
            strSql += "cj1=(select cj from zs_bs_cscjtmp1 where (ksbh+kskmdm)=(a.ksbh+a.kskmdm)),";
            strSql += "cj2=(select cj from zs_bs_cscjtmp2 where (ksbh+kskmdm)=(a.ksbh+a.kskmdm)) ";
            strSql += "from  zs_bs_cscjtmp1 a where 1=1";
            // Each row's ksbh, kskmdm and cj are joined into one string and compared with the
            // other table. Example: "A1", "01" and 80 in tmp1 give "A10180"; if tmp2 holds 85,
            // giving "A10185", neither string matches and both rows are returned.
            strSql += " and (a.ksbh+a.kskmdm+convert(varchar,a.cj))";
            strSql += " not in(select b.ksbh+b.kskmdm+convert(varchar,b.cj) from zs_bs_cscjtmp2 b)";
            // The second half runs the same test in reverse, so a row found in only one of the two
            // tables also counts as a mismatch.
            strSql += " union ";
            strSql += " select a.ksbh,xm=(select xm from zs_bbk where ksbh=a.ksbh),a.kskmdm,";
            strSql += "kskmmc=(select kskmmc from zs_bs_kskm where kskmdm=a.kskmdm),";
            strSql += "cj1=(select cj from zs_bs_cscjtmp1 where (ksbh+kskmdm)=(a.ksbh+a.kskmdm)),";
            strSql += "cj2=(select cj from zs_bs_cscjtmp2 where (ksbh+kskmdm)=(a.ksbh+a.kskmdm)) from  zs_bs_cscjtmp2 a where 1=1";
            strSql += " and a.ksbh+a.kskmdm+convert(varchar,a.cj) not in(select b.ksbh+b.kskmdm+convert(varchar,b.cj) from zs_bs_cscjtmp1 b)";
            // Any returned row, whether a differing score or a one-sided entry, disables the
            // transfer. TransferButton_Click checks this flag again.
            if (new Comm().GetList(strSql).Tables[0].Rows.Count > 0)
            {
                this.TransferButton.Enabled = false;
            }
            else
            {
                this.TransferButton.Enabled = true;
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. "O'Neil"
        /// becomes "O''Neil". A null input is returned as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        #region 绑定下拉列表
        /// <summary>
        /// Fills SubjectDropDown from the three subject column pairs of zs_bbk (wgym, ywk1m,
        /// ywk2m). Rows are limited to those whose rxjj matches, and whose sqrq falls between
        /// wbksrq and wbjzrq, on the zs_bszsbmsz row with currentxq='1'.
        /// </summary>
        private void BindYxKskm()
        {
            //新版本的科目是从报名库报名表中数据而得到的
            string strSql = "select distinct wgym kskmdm,wgym+wgymc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
            // UNION drops duplicate code/name pairs, so a subject that shows up in several columns
            // or for many rows is listed once.
            strSql += " union ";
            strSql += "select distinct ywk1m kskmdm,ywk1m+ywk1mc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
            strSql += " union ";
            strSql += "select distinct ywk2m kskmdm, ywk2m+ywk2mc kskmmc from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
            // The display text is code followed by name, and the value is just the code that the
            // grid and transfer queries filter on.
            strSql += " order by kskmdm";
            this.SubjectDropDown.DataSource = new Comm().GetList(strSql);
            this.SubjectDropDown.DataTextField = "kskmmc";
            this.SubjectDropDown.DataValueField = "kskmdm";
            this.SubjectDropDown.DataBind();
            // The prompt item has an empty value, which every other method reads as "all
            // subjects".
            this.SubjectDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #endregion
        #region 绑定数据 BindData
        /// <summary>
        /// Rebuilds the grid from the database each time it is called. The query depends on the
        /// radio buttons and the subject filter; the page and sort come from the session.
        /// </summary>
        private void BindData()
        {
            DataSet objSet = new DataSet();
            string strSql = "";
            string strSql1 = "select kskmdm,kskmmc from zs_bs_kskm where 1=1";
            DataTable objDt = new Comm().GetList(strSql1).Tables[0];
            // The score queries run only when zs_bs_kskm has rows. Otherwise objSet stays as the
            // empty DataSet created above.
            if (objDt.Rows.Count > 0)
            {
                if (this.ScoreYesRadio.Checked == true)
                {
                    //已录入的科目成绩是的查询条件是以科目成绩临时表为准
                    strSql = "select a.ksbh,xm=(select xm from zs_bbk where ksbh=a.ksbh),";
                    strSql += "a.kskmdm,kskmmc=(select kskmmc from zs_bs_kskm where kskmdm=a.kskmdm),";
                    strSql += "cj1=(select cj from zs_bs_cscjtmp1 where (ksbh+kskmdm)=(a.ksbh+a.kskmdm)),";
                    strSql += "cj2=(select cj from zs_bs_cscjtmp2 where (ksbh+kskmdm)=(a.ksbh+a.kskmdm)) ";
                    strSql += "from  zs_bs_cscjtmp1 a where ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')) ";
                    // Each half of the UNION has its own WHERE clause, so the subject filter is
                    // added to both halves separately.
                    if (this.SubjectDropDown.SelectedValue != "")
                    {
                        strSql = strSql + " and a.kskmdm='" + SqlText(this.SubjectDropDown.SelectedValue) + "'";
                    }
                    // Same mismatch test as in Page_Load, but limited to the current term's ksbh
                    // values and, optionally, one subject.
                    strSql += " and a.ksbh+a.kskmdm+convert(varchar,a.cj)";
                    strSql += "not in(select b.ksbh+b.kskmdm+convert(varchar,b.cj) from zs_bs_cscjtmp2 b)";
                    strSql += " union";
                    strSql += " select a.ksbh,xm=(select xm from zs_bbk where ksbh=a.ksbh),";
                    strSql += "a.kskmdm,kskmmc=(select kskmmc from zs_bs_kskm where kskmdm=a.kskmdm),";
                    strSql += "cj1=(select cj from zs_bs_cscjtmp1 where (ksbh+kskmdm)=(a.ksbh+a.kskmdm)),";
                    strSql += "cj2=(select cj from zs_bs_cscjtmp2 where (ksbh+kskmdm)=(a.ksbh+a.kskmdm)) ";
                    strSql += "from zs_bs_cscjtmp2 a where ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ) ";
                    if (this.SubjectDropDown.SelectedValue != "")
                    {
                        strSql = strSql + " and a.kskmdm='" + SqlText(this.SubjectDropDown.SelectedValue) + "'";
                    }
                    strSql += " and a.ksbh+a.kskmdm+convert(varchar,a.cj)";
                    strSql += "not in(select b.ksbh+b.kskmdm+convert(varchar,b.cj) from zs_bs_cscjtmp1 b)";
                }
                else
                {
                    //20070531 新添加a.ksfsm not in('22','23') and a.ksbh not in(select ksbh from zs_bs_cscj where cj in('-1','-2')) 22：割当，23放弃
                    strSql = "select ksbh,xm,wgym kskmdm,wgymc kskmmc,cj1=(select cj from zs_bs_cscjtmp1 where (ksbh+kskmdm)=(a.ksbh+a.wgym)),";
                    strSql += "cj2=(select cj from zs_bs_cscjtmp2 where (ksbh+kskmdm)=(a.ksbh+a.wgym)) from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and ksfsm not in('22','23') and ksbh not in(select ksbh from zs_bs_cscj where cj in('-1','-2'))";
                    // A row drops out as soon as it has an entry in either table, even if the
                    // other entry is still missing.
                    strSql += " and (ksbh+wgym) not in(select ksbh+kskmdm from zs_bs_cscjtmp1) and (ksbh+wgym) not in(select ksbh+kskmdm from zs_bs_cscjtmp2)";
                    if (this.SubjectDropDown.SelectedValue != "")
                    {
                        strSql = strSql + " and wgym='" + SqlText(this.SubjectDropDown.SelectedValue) + "'";
                    }
                    // Each of the three subject columns is handled by its own select, and each
                    // gets its own subject filter.
                    strSql += " union ";
                    strSql += " select ksbh,xm,ywk1m kskmdm,ywk1mc kskmmc,cj1=(select cj from zs_bs_cscjtmp1 where (ksbh+kskmdm)=(a.ksbh+a.ywk1m)),";
                    strSql += "cj2=(select cj from zs_bs_cscjtmp2 where (ksbh+kskmdm)=(a.ksbh+a.ywk1m)) from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and ksfsm not in('22','23') and ksbh not in(select ksbh from zs_bs_cscj where cj in('-1','-2'))";
                    strSql += " and (ksbh+ywk1m) not in(select ksbh+kskmdm from zs_bs_cscjtmp1) and (ksbh+ywk1m) not in(select ksbh+kskmdm from zs_bs_cscjtmp2)";
                    if (this.SubjectDropDown.SelectedValue != "")
                    {
                        strSql = strSql + " and ywk1m='" + SqlText(this.SubjectDropDown.SelectedValue) + "'";
                    }
                    strSql += " union ";
                    strSql += "select ksbh,xm,ywk2m kskmdm,ywk2mc kskmmc,cj1=(select cj from zs_bs_cscjtmp1 where (ksbh+kskmdm)=(a.ksbh+a.ywk2m)),";
                    strSql += "cj2=(select cj from zs_bs_cscjtmp2 where (ksbh+kskmdm)=(a.ksbh+a.ywk2m)) from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' )  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') and ksfsm not in('22','23') and ksbh not in(select ksbh from zs_bs_cscj where cj in('-1','-2'))";
                    strSql += " and (ksbh+ywk2m) not in(select ksbh+kskmdm from zs_bs_cscjtmp1) and (ksbh+ywk2m) not in(select ksbh+kskmdm from zs_bs_cscjtmp2)";
                    if (this.SubjectDropDown.SelectedValue != "")
                    {
                        strSql = strSql + " and ywk2m='" + SqlText(this.SubjectDropDown.SelectedValue) + "'";
                    }
                }
                objSet = new Comm().GetList(strSql);
            }
            // The grid and the pager must use the same page size for their page numbers to line
            // up.
            this.dgData.PageSize = 15;
            this.pager.PageSize = 15;
            this.pager.RecordCount = objSet.Tables[0].Rows.Count;
            // The session holds a 1-based page number and defaults to "1" when it has not been
            // set. The pager uses it directly.
            this.pager.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["Pagecscjjd_bs"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // The stored sort, e.g. "ksbh" or "ksbh desc", is applied to the view before binding.
            // An empty string leaves rows in query order.
            objSet.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortcscjjd_bs"], "").ToString();
            // DataGrid pages are 0-based, so 1 is subtracted from the stored page number.
            this.dgData.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["Pagecscjjd_bs"], "1").ToString()) - 1;
            this.dgData.DataSource = objSet.Tables[0].DefaultView;
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                // If the saved page is past the end, e.g. page 5 is stored but the new result has
                // only 2 pages, binding fails and is retried on the last page.
                this.dgData.CurrentPageIndex = dgData.PageCount - 1;
                this.dgData.DataBind();
            }
            // Counts only the rows on the current page. The total appears in the pager's
            // CustomInfoText.
            this.ListCountLabel.Text = "列表记录总数：" + this.dgData.Items.Count.ToString();
        }
        #endregion

        #region DataGrid 事件处理
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // Handlers are wired before base.OnInit, so they are in place before the Load event
            // fires.
            base.OnInit(e);
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            this.TransferButton.Click += new System.EventHandler(this.TransferButton_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.ItemDataBound += new DataGridItemEventHandler(dgData_ItemDataBound);
            pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        /// <summary>
        /// Attaches a client-side script to the txtCJ box so Enter changes the key code to Tab,
        /// moving to the next field instead of submitting the form.
        /// </summary>
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            TextBox txtCJ = (TextBox)e.Item.FindControl("txtCJ");
            if (txtCJ != null)
            {
                txtCJ.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
            }
        }
        /// <summary>
        /// dgData的事件方法 ItemCreated
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // highlight.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // The confirm prompt is set here and rewritten for each created item. Its text names
            // the selected subject, or warns that all subjects will be transferred.
            Button btnSchool = this.TransferButton;
            if (btnSchool != null)
            {
                if (this.SubjectDropDown.SelectedValue != "")
                {
                    btnSchool.Attributes.Add("onclick", "return confirm('将" + this.SubjectDropDown.Items[this.SubjectDropDown.SelectedIndex].Text + "科目转入成绩库，确定转入么?')");
                }
                else
                {
                    btnSchool.Attributes.Add("onclick", "return confirm('将全部科目转入成绩库，可能会覆盖成绩库修改过的成绩，确定转入么?')");
                }
            }
        }
        /// <summary>
        /// dgData的事件方法 PageIndexChanged
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // DataGrid page indexes start at 0, so 1 is added to keep the session value 1-based.
            Session["Pagecscjjd_bs"] = e.NewPageIndex + 1;
            this.BindData();
        }
        //Pager 事件
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's page index is stored as is, the same 1-based number that BindData hands
            // back to the pager.
            Session["Pagecscjjd_bs"] = e.NewPageIndex;
            this.BindData();
        }
        /// <summary>
        /// dgData的事件方法 SortCommand
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // First removes any sort arrow from every header, so only the column just clicked ends
            // up showing one.
            for (int i = 0; i < dgData.Columns.Count; i++)
            {
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "");
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }
            // Clicking the same column twice switches it to descending. Example: the first click
            // on "ksbh" stores "ksbh" with an up arrow; the second stores "ksbh desc" with a down
            // arrow. A third click finds "ksbh desc", which no longer equals "ksbh", so it goes
            // back to ascending.
            if (Tools.IsNull(Session["Sortcscjjd_bs"], "").ToString() == e.SortExpression)
            {
                Session["Sortcscjjd_bs"] += " desc";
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
                Session["Sortcscjjd_bs"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            // Rebinding applies the new sort through the view's Sort in BindData.
            this.BindData();
        }

        private void SearchButton_Click(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// dgData的事件方法 EditCommand
        /// </summary>
        private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
        {
            // Putting the row in edit mode only takes effect once the grid is rebound.
            this.dgData.EditItemIndex = e.Item.ItemIndex;
            this.BindData();
        }
        /// <summary>
        /// dgData的事件方法 CancelCommand
        /// </summary>
        private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            this.dgData.EditItemIndex = -1;
            this.BindData();
        }
        /// <summary>
        /// dgData的事件方法 UpdateCommand
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // Writes the edited cj1 and cj2 for one row back to both temporary tables, after
            // checking them against the subject's mfz value from zs_bs_kskm.
            string strSql;
            Label lblksbh = null;
            Label lblkskmdm = null;
            TextBox lblcj1 = null;
            TextBox lblcj2 = null;
            if (dgData.EditItemIndex >= 0)
            {
                // Ignores an ItemIndex outside the current page's items.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;

                // 处理Key
                lblksbh = (Label)e.Item.FindControl("lblksbh");
                lblkskmdm = (Label)e.Item.FindControl("lblkskmdm");
                lblcj1 = (TextBox)e.Item.FindControl("txtcj1");
                lblcj2 = (TextBox)e.Item.FindControl("txtcj2");
            }
            // strSql briefly holds the mfz value as text. An empty result becomes "0", so with no
            // mfz any score above 0 is rejected.
            strSql = new Comm().ExecuteScalar("select mfz from zs_bs_kskm where  kskmdm='" + SqlText(lblkskmdm.Text) + "'");
            if (strSql == "")
            {
                strSql = "0";
            }
            // Empty boxes are stored as 0 rather than rejected. Example: with mfz "100", cj1 "95"
            // and cj2 "", the values saved are 95 and 0.
            if (lblcj1.Text == "")
            {
                lblcj1.Text = "0";
            }
            if (lblcj2.Text == "")
            {
                lblcj2.Text = "0";
            }
            decimal dcj1, dcj2;
            // Both boxes must parse as decimals before the range checks below, which parse them
            // again.
            if (!decimal.TryParse(lblcj1.Text, out dcj1) || !decimal.TryParse(lblcj2.Text, out dcj2))
            {
                PageCtrl.ShowMessage(this, "录入的成绩不是有效的数字！");
                return;
            }
            // Each score is checked on its own against mfz. Only values above it are rejected;
            // equal to mfz is accepted.
            if (decimal.Parse(lblcj1.Text) > decimal.Parse(strSql.ToString()))
            {
                PageCtrl.ShowMessage(this, "录入的成绩超过该科目的满分值！");
                return;
            }
            else if (decimal.Parse(lblcj2.Text) > decimal.Parse(strSql.ToString()))
            {
                PageCtrl.ShowMessage(this, "录入的成绩超过该科目的满分值！");
                return;
            }
            else
            {
                try
                {
                    //成绩一
                    strSql = "delete from zs_bs_cscjtmp1  where ksbh='" + SqlText(lblksbh.Text) + "' and kskmdm='" + SqlText(lblkskmdm.Text) + "'";
                    strSql += " insert into zs_bs_cscjtmp1(ksbh,dydm,kskmdm,cj,bz) select '" + SqlText(lblksbh.Text) + "',dydm=(select dydm from zs_bs_kskm where kskmdm='" + SqlText(lblkskmdm.Text) + "'),'" + SqlText(lblkskmdm.Text) + "'," + decimal.Parse(lblcj1.Text) + ",null";
                    new Comm().ExecuteSql(strSql);
                    //成绩二
                    strSql = "delete from zs_bs_cscjtmp2  where ksbh='" + SqlText(lblksbh.Text) + "' and kskmdm='" + SqlText(lblkskmdm.Text) + "'";
                    strSql += " insert into zs_bs_cscjtmp2(ksbh,dydm,kskmdm,cj,bz) select '" + SqlText(lblksbh.Text) + "',dydm=(select dydm from zs_bs_kskm where kskmdm='" + SqlText(lblkskmdm.Text) + "'),'" + SqlText(lblkskmdm.Text) + "'," + decimal.Parse(lblcj2.Text) + ",null";
                    new Comm().ExecuteSql(strSql);
                }
                catch (Exception f)
                {
                    PageCtrl.ShowMessage(this, f.Message);
                    return;
                }
                // Edit mode ends only after both writes succeed. On error the row stays editable
                // and the message is shown.
                this.dgData.EditItemIndex = -1;
                this.BindData();
            }
        }

        #endregion

        /// <summary>
        /// Copies scores from zs_bs_cscjtmp1 into zs_bs_cscj for the current term, for one subject
        /// or for all of them.
        /// </summary>
        private void TransferButton_Click(object sender, System.EventArgs e)
        {
            string strSql = "";
            // Enabled was set by Page_Load in this same request, so any mismatch between the two
            // tables stops the transfer here.
            if (!this.TransferButton.Enabled)
            {
                PageCtrl.ShowMessage(this, "两次录入的成绩不一致，不能转入！");
                return;
            }
            try
            {
                if (this.SubjectDropDown.SelectedValue != "")
                {
                    // Deletes existing current-term rows for the subject before inserting, but
                    // keeps rows whose cj is '-1' or '-2'. The DELETE and INSERT go to the
                    // database as one batch.
                    strSql = "delete from zs_bs_cscj where ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ) and kskmdm='" + SqlText(this.SubjectDropDown.SelectedValue) + "' and cj not in('-1','-2')";
                    // Only zs_bs_cscjtmp1 is read, because an enabled transfer means
                    // zs_bs_cscjtmp2 holds the same rows.
                    strSql += "insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj,bz) select ksbh,dydm,kskmdm,cj,bz";
                    strSql = strSql + " from zs_bs_cscjtmp1  where kskmdm='" + SqlText(this.SubjectDropDown.SelectedValue) + "' and ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' ) and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') )";
                    new Comm().ExecuteSql(strSql);
                    PageCtrl.ShowMessage(this, "成绩转入成功！");
                }
                else
                {
                    // With no subject selected, every current-term row in zs_bs_cscj except those
                    // with cj '-1' or '-2' is replaced, which is what the all-subjects confirm
                    // prompt warns about.
                    strSql = "delete from zs_bs_cscj where cj not in('-1','-2') and ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' ) and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') )";
                    strSql += "insert into zs_bs_cscj(ksbh,dydm,kskmdm,cj,bz) select ksbh,dydm,kskmdm,cj,bz";
                    strSql += " from zs_bs_cscjtmp1  where ksbh in(select ksbh from zs_bbk where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' ) and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') )";
                    new Comm().ExecuteSql(strSql);
                    PageCtrl.ShowMessage(this, "成绩转入成功！");
                }
            }
            catch (Exception f)
            {
                // Database errors are shown to the user instead of being thrown. The success
                // message is not shown in this case.
                PageCtrl.ShowMessage(this, f.Message);
                return;
            }
        }
    }
}
