/*
 * Lists registrations from zs_sbm with sxbj='1' in a paged, sortable grid and lets the user set or
 * clear the fsbj and pgbj flags for checked rows or for the whole result set. The grid is limited
 * to the year held in zs_dwxx and can be narrowed by faculty, major, ksfsm and the two flag
 * checkboxes. The dropdowns are filled in the order year, faculty, major, because each query reads
 * the selection made in the one before. BuildSql is the one source of the list query: BindData
 * runs it for display, and the bulk actions run it again when SelAll is ticked. The page number
 * and sort expression are kept in Session, so they survive postbacks and a refresh, and every
 * action ends by calling BindData to redraw the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
using Microsoft.Web.UI.WebControls;
using Wuqi.Webdiyer;

namespace Web.Retest
{
    /// <summary>
    /// Code-behind page whose event handlers all funnel into BuildSql and BindData for reading, and
    /// into direct UPDATE and DELETE statements on zs_sbm and zs_ss_pgfsyy for writing.
    /// </summary>
    public class Fsmdqd_ss : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label lblNum;

        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.DropDownList drpzy;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.TextBox txtbszf;
        protected System.Web.UI.WebControls.TextBox txtbsxs;
        protected System.Web.UI.WebControls.TextBox txtmszf;
        protected System.Web.UI.WebControls.TextBox txtmsxs;
        protected System.Web.UI.WebControls.TextBox txtzsfs;
        protected System.Web.UI.WebControls.TextBox txtkyzff;
        protected System.Web.UI.WebControls.TextBox txtkyxss;
        protected System.Web.UI.WebControls.TextBox txtkyzf;
        protected System.Web.UI.WebControls.TextBox txtkyxs;
        protected System.Web.UI.WebControls.TextBox txttlxss;
        protected System.Web.UI.WebControls.TextBox txtbzz;
        protected System.Web.UI.WebControls.TextBox txttlxs;
        protected System.Web.UI.WebControls.TextBox txtbz;
        protected System.Web.UI.WebControls.Button btnGx;
        protected System.Web.UI.WebControls.TextBox txttlzf;

        protected System.Web.UI.WebControls.DropDownList drpyx11;
        protected System.Web.UI.WebControls.DropDownList drpzy11;
        protected System.Web.UI.WebControls.DataGrid dgData11;
        protected System.Web.UI.WebControls.DropDownList drpyx1;
        protected System.Web.UI.WebControls.DropDownList drpzy1;
        protected HyperLink lnkExit1;
        protected System.Web.UI.WebControls.DataGrid dgData1;
        protected Wuqi.Webdiyer.AspNetPager pager1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.RadioButton rdoSort;
        protected System.Web.UI.WebControls.RadioButton rdoSort1;
        protected System.Web.UI.WebControls.Label lblksbh;
        protected System.Web.UI.WebControls.TextBox txtksbh;
        protected Wuqi.Webdiyer.AspNetPager pager;
        /// <summary>
        /// When ticked, the confirm and cancel actions work on every row BuildSql returns, across
        /// all pages, not only the rows checked on the visible page.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox SelAll;
        /// <summary>
        /// The year selection only feeds the faculty and major dropdowns; the list query itself
        /// uses the year from zs_dwxx.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpnd;
        protected System.Web.UI.WebControls.ImageButton btnqdfs;
        protected System.Web.UI.WebControls.ImageButton btnqxfs;
        protected System.Web.UI.WebControls.DropDownList drpksfs;
        /// <summary>
        /// Adds fsbj1='1' to the list filter, and only when no name or number search is entered.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkfs;
        /// <summary>
        /// Adds pgbj='1' to the list filter, and also controls whether btnqxpgbj, lblzbyj and
        /// txtzbyj are shown.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkpg;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
        protected System.Web.UI.WebControls.ImageButton btnqxpgbj;
        /// <summary>
        /// Text saved as zbyj when pgbj is cleared for the checked rows.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtzbyj;
        protected System.Web.UI.WebControls.Label lblzbyj;
        /// <summary>
        /// Shown only to users whose Session faculty value is empty; when ticked, btnqdfs checks
        /// each student before setting fsbj instead of setting it directly.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chksel;
        protected Web.WebControl.SearchNd SearchNd2;
  
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (! Page.IsPostBack)
            {
                BindDrop();
                // The condition 1=2 returns no rows but keeps the column schema, so the first view
                // shows an empty grid with its headers without running the full query.
                dgData.DataSource = new Comm().GetList("select ksbh,' ' xm,kycj,mscj,tlcj,bscj,fscj,bz from zs_ss_fscj  where 1=2").Tables[0].DefaultView;
                dgData.DataBind();

                // On the first request chkpg still holds its markup default, so this sets the
                // initial visibility; BindData repeats the same toggle after each later query.
                if (chkpg.Checked)
                {
                    btnqxpgbj.Visible = true;
                    lblzbyj.Visible = true;
                    txtzbyj.Visible = true;
                }
                else
                {
                    btnqxpgbj.Visible = false;
                    lblzbyj.Visible = false;
                    txtzbyj.Visible = false;
                }
         
            }
        }
        /// <summary>
        /// Doubles single quotes so the value can sit inside a T-SQL string literal, and turns null
        /// into an empty string; for example O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// The order matters: BindYx reads drpnd.SelectedValue and BindZy reads both drpnd and
        /// drpyx, so year must be bound first, then faculty, then major.
        /// </summary>
        private void BindDrop()
        {

            drpksfs.DataSource = new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
            drpksfs.DataTextField = "ksfs".Trim();
            drpksfs.DataValueField = "ksfsm".Trim();
            drpksfs.DataBind();
            // The leading item has an empty value, which BuildSql reads as "no ksfsm filter".
            drpksfs.Items.Insert(0, new ListItem("全部", ""));

            BindNd();
            BindYx();
            BindZy();
        }
        private void BindNd()
        {

            // UNION removes duplicates, so a year found in both tables appears once; sorting
            // descending makes the latest year the default selection.
            drpnd.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            drpnd.DataTextField = "nd";
            drpnd.DataValueField = "nd";
            drpnd.DataBind();

        }
        private void BindYx()
        {
            // Session["Zsgl_LoginUserYx"] must be set before this runs, because ToString is called
            // on it directly; a non-empty value limits the list to matching faculties.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // The Session value is compared with LIKE, so it is matched as a pattern, not
                // quoted by SqlText.
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' and nd='" + SqlText(drpnd.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
                // Users tied to a faculty get no chksel box, so btnqdfs always takes its
                // direct-update path for them.
                chksel.Visible = false;
        
            }
            else
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='"+ SqlText(drpnd.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
                chksel.Visible = true;
            }
            // Only unrestricted users get an empty-valued placeholder; a restricted user's first
            // faculty is selected at once, so the list is always filtered by that faculty.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
              drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
        
        }
        private void BindZy()
        {

            // Depends on the current year and faculty selections; with the faculty placeholder
            // selected, yxsh='' usually matches nothing and only the major placeholder remains.
            drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + SqlText(drpnd.SelectedValue) + "' and yxsh='" + SqlText(drpyx.SelectedValue) + "' order by zydm");
            drpzy.DataTextField = "zymc";
            drpzy.DataValueField = "zydm";
            drpzy.DataBind();

            drpzy.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Runs BuildSql, sizes the pager and grid to 15 rows per page, restores the stored page
        /// and sort, and binds. The grid pages over the full DataView itself, so the pager only
        /// shows counts and passes the page number along.
        /// </summary>
        private void BindData()
        {
            DataSet ds;
            ds = new Comm().GetList(BuildSql());
     
            
            dgData.PageSize = 15;
            pager.PageSize = 15;
            // PageCount follows from RecordCount and PageSize; for example 31 rows at 15 per page
            // gives 3 pages.
            pager.RecordCount = ds.Tables[0].Rows.Count;
            //时时记录当前页号
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Fsmdqd_sspage"], "1").ToString());

            //通过自定义属性设置呈现给客户端的信息
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // The sort from Session is applied to the DataView after the SQL ORDER BY, so a column
            // the user clicked overrides the radio-button ordering.
            ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortFsmdqd_ss"], "").ToString();
            // Session holds a 1-based page number and the DataGrid index is 0-based; a stored "3"
            // becomes index 2. A missing value defaults to page 1.
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Fsmdqd_sspage"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;

            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }


            if (chkpg.Checked)
            {
                btnqxpgbj.Visible = true;
                lblzbyj.Visible = true;
                txtzbyj.Visible = true;
            }
            else
            {
                btnqxpgbj.Visible = false;
                lblzbyj.Visible = false;
                txtzbyj.Visible = false;
            }
        }
       
        /// <summary>
        /// Builds the list SQL as a string. With text in txtksbh it matches the exact ksbh or a
        /// name containing the text and ignores every other filter. Otherwise it unions two
        /// queries: rows with ksfsm other than '22', left-joined to the score view, and rows with
        /// ksfsm '22', which have no score and the fixed fsbj text, and then applies the dropdown
        /// and checkbox filters to the union.
        /// </summary>
        private string BuildSql()
        {
            string sqlstr = "";
            if (txtksbh.Text.Trim() != "")
            {
                // The xm column is built as an HTML link that opens the registration page in a new
                // window; the name has &, < and > escaped so it renders as text inside the link.
                sqlstr = "select a.ksbh,'<a href=# onclick=javascript:window.open(''../Retest/RegistrationEditPage.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
                sqlstr += "+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,xsmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),bkzy=(select top 1  mc from py_zy where zydm=a.bkzydm),mz=(select mz from dm_mz where mzm=a.mzm),";
                sqlstr += "convert(varchar(10),convert(datetime,a.csrq),120) csrq,b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf,";
                sqlstr += "case when isnull(a.fsbj,'0')='1' then '<font color=red>复试己确定</font>' else '复试未确定' end fsbj,";
                // px and px1 exist only for ordering; px1 is the last five characters of ksbh, for
                // example 1001012345 gives 12345.
                sqlstr += "'1' px,right(a.ksbh,5) px1,a.ksfsm,pgyy=(select pgyy from zs_ss_pgfsyy where ksbh=a.ksbh),isnull(a.sxbj,'0') sxbj,";
                sqlstr += "ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),isnull(pgbj,'0') pgbj,";
                // Concatenates shyj from zs_ss_tjxxb and zbyj from zs_ss_pgfsyy into one zbyj
                // column, using an empty string when a table has no row for the student.
                sqlstr += "case when (select count(shyj) from zs_ss_tjxxb where ksbh=a.ksbh)=0 then '' else (select isnull(shyj,'')   from zs_ss_tjxxb where ksbh=a.ksbh) end+";
                sqlstr += " case when (select count(zbyj) from zs_ss_pgfsyy where ksbh=a.ksbh)=0 then '' else (select isnull(zbyj,'')   from zs_ss_pgfsyy where ksbh=a.ksbh) end zbyj ";
                sqlstr += " from zs_sbm a,v_zs_ss_cjk b ";
                // This search branch uses an inner join, so a student with no row in v_zs_ss_cjk
                // is not found.
                sqlstr += "where a.ksbh=b.ksbh and a.nd=(select zsnd from zs_dwxx) and (a.ksbh='" + SqlText(txtksbh.Text) + "' or xm like '%" + SqlText(txtksbh.Text) + "%') and a.sxbj='1' ";

            }
            else
            {
                sqlstr = "select * from("+
                    "(select a.ksbh,'<a href=# onclick=javascript:window.open(''../Retest/RegistrationEditPage.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
                sqlstr += "+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,xsmc=(select top 1  xsmc from py_xs where xsbh=a.yxsm),bkzy=(select top 1   mc from py_zy where zydm=a.bkzydm),mz=(select mz from dm_mz where mzm=a.mzm),";
                sqlstr += "b.zf,case when isnull(a.fsbj,'0')='1' then '<font color=red>复试己确定</font>' else '复试未确定' end fsbj,";
                sqlstr += "'1' px,right(a.ksbh,5) px1,a.ksfsm,pgyy=(select pgyy from zs_ss_pgfsyy where ksbh=a.ksbh),isnull(a.sxbj,'0') sxbj,";
                // fsbj1 keeps the raw flag because fsbj is replaced with display HTML; the chkfs
                // filter is written against fsbj1 for that reason.
                sqlstr += "ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),isnull(pgbj,'0') pgbj,isnull(a.fsbj,'0') fsbj1,a.zxjh,";
                sqlstr += "case when (select count(shyj) from zs_ss_tjxxb where ksbh=a.ksbh)=0 then '' else (select isnull(shyj,'')   from zs_ss_tjxxb where ksbh=a.ksbh) end+";
                sqlstr += " case when (select count(zbyj) from zs_ss_pgfsyy where ksbh=a.ksbh)=0 then '' else (select isnull(zbyj,'')   from zs_ss_pgfsyy where ksbh=a.ksbh) end zbyj ";
                sqlstr += " from zs_sbm a,v_zs_ss_cjk b ";
                // *= is the legacy SQL Server left outer join, so students without a score row
                // still appear, with null score columns.
                sqlstr += "where a.ksbh*=b.ksbh and a.nd=(select zsnd from zs_dwxx) and a.sxbj='1' ";

                if (drpyx.SelectedValue != "")
                    sqlstr = sqlstr + " and a.yxsm='" + SqlText(drpyx.SelectedValue) + "'";
                if (drpzy.SelectedValue != "")
                    sqlstr = sqlstr + " and a.bkzydm='" + SqlText(drpzy.SelectedValue) + "'";


                // The closing parenthesis ends the first half of the union; the ksfsm condition
                // keeps it apart from the second half.
                sqlstr += " and a.ksfsm<>'22')";

                sqlstr += " union ";

                sqlstr += "(select a.ksbh,'<a href=# onclick=javascript:window.open(''../Retest/RegistrationEditPage.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
                sqlstr += "+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,xsmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),bkzy=(select top 1  mc from py_zy where zydm=a.bkzydm),mz=(select mz from dm_mz where mzm=a.mzm),";
                // The second half gets px '0', so in the ORDER BY below these rows come before the
                // px '1' rows of the same faculty. Their px1 is '1' plus the last four characters
                // of ksbh, so 1001012345 gives 12345.
                sqlstr += "null zf,'免研生' fsbj,'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,pgyy=(select pgyy from zs_ss_pgfsyy where ksbh=a.ksbh),isnull(a.sxbj,'0') sxbj,";
                sqlstr += "ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),isnull(pgbj,'0') pgbj,isnull(a.fsbj,'0') fsbj1,a.zxjh,";
                sqlstr += "case when (select count(shyj) from zs_ss_tjxxb where ksbh=a.ksbh)=0 then '' else (select isnull(shyj,'')   from zs_ss_tjxxb where ksbh=a.ksbh) end+";
                sqlstr += " case when (select count(zbyj) from zs_ss_pgfsyy where ksbh=a.ksbh)=0 then '' else (select isnull(zbyj,'')   from zs_ss_pgfsyy where ksbh=a.ksbh) end zbyj";
                sqlstr += " from zs_sbm a";
                // 1=1 lets each optional filter be appended with a leading "and".
                sqlstr += " where 1=1";

                if (drpyx.SelectedValue != "")
                    sqlstr = sqlstr + " and a.yxsm='" + SqlText(drpyx.SelectedValue) + "'";
                if (drpzy.SelectedValue != "")
                    sqlstr = sqlstr + " and a.bkzydm='" + SqlText(drpzy.SelectedValue) + "'";
                // Unlike the first half, this half has no sxbj='1' condition, and it closes the
                // union and the derived table c, so the later filters apply to both halves.
                sqlstr += " and a.nd=(select zsnd from zs_dwxx) and  a.ksfsm='22')) c where 1=1";
                // Both branches add the same pgbj and fsbj1 filters; the only difference is the
                // ksfsm condition when a value is chosen.
                if (drpksfs.SelectedValue != "")
                {
                    sqlstr = sqlstr + " and c.ksfsm='" + SqlText(drpksfs.SelectedValue) + "'";
                    if (chkpg.Checked)
                        sqlstr += " and c.pgbj='1'";
                    if (chkfs.Checked)
                        sqlstr += " and fsbj1='1'";
                 }
                else
                {
                   
                    if (chkpg.Checked)
                        sqlstr += " and c.pgbj='1'";
                    if (chkfs.Checked)
                        sqlstr += " and fsbj1='1'";
                }
                // Ordering is faculty, then the px group, then major, then total score descending
                // or ksbh suffix. If neither radio is checked there is no ORDER BY, and only any
                // Session sort applies.
                if (rdoSort.Checked)
                    sqlstr += "   order by c.yxsm,c.px,c.bkzydm,c.zf desc,c.px1";

                if (rdoSort1.Checked)
                    sqlstr += "  order by c.yxsm,c.px,c.bkzydm,c.px1";

            }

            return sqlstr;
        }


        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
            // highlight.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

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
            this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.btnqdfs.Click += new System.Web.UI.ImageClickEventHandler(this.btnqdfs_Click);
            this.btnqxfs.Click += new System.Web.UI.ImageClickEventHandler(this.btnqxfs_Click);
            this.btnqxpgbj.Click += new System.Web.UI.ImageClickEventHandler(this.btnqxpgbj_Click);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// The DataGrid reports a 0-based index; storing it plus one keeps Session in the same
        /// 1-based form the pager uses.
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            Session["Fsmdqd_sspage"] = e.NewPageIndex + 1;
            BindData();
        }
        #endregion


        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {//刷新
            // Sends script that reloads the page with a plain GET, so it is a first request again;
            // the Session page and sort are kept and apply to the next query.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Majors depend on the faculty, so they are rebound before the data query reads drpzy.
            BindZy();
            BindData();
        }
        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
        /// <summary>
        /// Collects the text of the second cell of each checked row on the current page and joins
        /// the values with commas, for example A,B,C. Each row must contain a CheckBox with ID
        /// chkSel. The result is empty when nothing is checked, and callers test for this before
        /// splitting, since splitting an empty string still gives one empty element.
        /// </summary>
        private string GetChkID()
        {
            int i = 0;
            string str = "";
            for (i = 0; i < dgData.Items.Count;i++ )
            {
                DataGridItem dgi=dgData.Items[i];
                CheckBox chkSel = (CheckBox)dgi.FindControl("chkSel");

                if (chkSel.Checked == true)
                {
                    str += dgi.Cells[1].Text + ",";

                }
            }
            if (str != "")
                str = str.Substring(0, str.Length - 1);
            return str;
        }

        /// <summary>
        /// Clears fsbj and pgbj. With SelAll ticked it reruns the current query and updates every
        /// matching row, which may span pages. Otherwise it updates only the checked rows and also
        /// deletes their zs_ss_pgfsyy rows.
        /// </summary>
        private void btnqxfs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (SelAll.Checked)
            {
                DataTable dtSrc = new Comm().GetList(BuildSql()).Tables[0];
                for (int i = 0; i < dtSrc.Rows.Count; i++)
                    new Comm().ExecuteSql("Update zs_sbm set fsbj='0',pgbj='0' where ksbh='" + Tools.IsNull(dtSrc.Rows[i]["ksbh"], "") + "'");
            }
            else
            {
                string chkid = "";
                chkid = GetChkID();
                string[] list = chkid.Split(',');

                if (chkid == "")
                {
                    Response.Write("<SCRIPT>alert('请选择考生!')</SCRIPT>");
                    return;
                }
                for (int i = 0; i < list.Length; i++)
                {
                    new Comm().ExecuteSql("Update zs_sbm set fsbj='0',pgbj='0' where ksbh='" + list[i] + "'");
                    new Comm().ExecuteSql("delete from zs_ss_pgfsyy where ksbh='" + list[i] + "'");
                }



            }
            // SelAll is cleared so the next action does not cover the whole result set by default.
            SelAll.Checked = false;

            BindData();

            PageCtrl.ShowMessage(this, "提交成功!");
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's page index is stored as it is, matching the 1-based value that BindData
            // reads.
            Session["Fsmdqd_sspage"] = e.NewPageIndex;
            BindData();
        }

        /// <summary>
        /// Stores the sort in Session and marks the sorted column with an arrow. Clicking the same
        /// column again appends " desc". A third click no longer matches, because the stored value
        /// is now "zf desc", not "zf", so the sort goes back to ascending. Trace: zf, then zf desc,
        /// then zf.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {


            for (int i = 0; i < dgData.Columns.Count; i++)
            {
                // Arrow images are removed from every header first, so only the column just sorted
                // shows one.
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }

            if (Tools.IsNull(Session["SortFsmdqd_ss"], "").ToString() == e.SortExpression)
            {

                Session["SortFsmdqd_ss"] = Session["SortFsmdqd_ss"] + " desc";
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


                Session["SortFsmdqd_ss"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }

                }

            }
            BindData();
        }

        /// <summary>
        /// Only the faculty and major lists are refreshed; the grid keeps its old rows until
        /// another action calls BindData.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindYx();
            BindZy();
        }

        /// <summary>
        /// Sets fsbj='1'. When chksel is ticked each student is checked first. For ksfsm 23 or 27
        /// the flag is set only if sxbj is '1'. For any other ksfsm it is set only if syxxbj, with
        /// null read as '0', is not '0'. Every other student gets a modal PgDailog.aspx window
        /// instead. When chksel is not ticked, every checked row is updated directly.
        /// </summary>
        private void btnqdfs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (chksel.Checked)
            {
                #region 设置查询
                string nflqfs = "";

                // This pass covers all rows of the current query. In this path an empty result
                // writes no alert and nothing is updated.
                if (SelAll.Checked)
                {
                    DataTable dtSrc = new Comm().GetList(BuildSql()).Tables[0];
                    for (int i = 0; i < dtSrc.Rows.Count; i++)
                        if (dtSrc.Rows[i]["ksfsm"].ToString() == "23" || dtSrc.Rows[i]["ksfsm"].ToString() == "27")
                            if (dtSrc.Rows[i]["sxbj"].ToString() == "1")
                                new Comm().ExecuteSql("Update zs_sbm set fsbj='1' where ksbh='" + Tools.IsNull(dtSrc.Rows[i]["ksbh"], "") + "'");
                            else
                            {
                                // Each student sent to the dialog overwrites Session["ksbh_fsqd"],
                                // so after the loop it holds the last one. Each one also adds its
                                // own script block to the response.
                                Session["ksbh_fsqd"] = dtSrc.Rows[i]["ksbh"].ToString();
                                nflqfs = "PgDailog.aspx?ksbh=" + dtSrc.Rows[i]["ksbh"].ToString();
                                Response.Write("<script language=javascript>window.showModalDialog('" + nflqfs + "','window','dialogWidth:550px;dialogHeight:200px;help:no;status:no;top:50;left:50')</script>");
                            }
                        else
                            if (new Comm().ExecuteScalar("select isnull(syxxbj,'0') from zs_sbm where ksbh='" + Tools.IsNull(dtSrc.Rows[i]["ksbh"], "") + "'").ToString() == "0")
                            {
                                Session["ksbh_fsqd"] = dtSrc.Rows[i]["ksbh"].ToString();
                                nflqfs = "PgDailog.aspx?ksbh=" + dtSrc.Rows[i]["ksbh"].ToString();
                                Response.Write("<script language=javascript>window.showModalDialog('" + nflqfs + "','window','dialogWidth:520px;dialogHeight:150px;help:no;status:no;top:50;left:50')</script>");
                            }
                            else
                                new Comm().ExecuteSql("Update zs_sbm set fsbj='1' where ksbh='" + Tools.IsNull(dtSrc.Rows[i]["ksbh"], "") + "'");
                    
                    }
                else
                {
                    string chkid = "";
                    chkid = GetChkID();
                    string[] list = chkid.Split(',');

                    if (chkid == "")
                    {
                        Response.Write("<SCRIPT>alert('请选择上线学生!')</SCRIPT>");
                        return;
                    }
                    string ksfsm = "";
                    string sxbj = "";
                    for (int i = 0; i < list.Length; i++)
                    {
                        // Unlike the SelAll path, ksfsm and sxbj are read from zs_sbm for each
                        // key, not taken from the grid query.
                        ksfsm = new Comm().ExecuteScalar("select ksfsm from zs_sbm where ksbh='" + list[i] + "'").ToString();
                        sxbj = new Comm().ExecuteScalar("select sxbj from zs_sbm where ksbh='" + list[i] + "'").ToString();
                        if (ksfsm == "23" || ksfsm == "27")
                            if (sxbj == "1")
                                new Comm().ExecuteSql("Update zs_sbm set fsbj='1' where ksbh='" + list[i] + "'");
                            else
                            {
                                Session["ksbh_fsqd"] = list[i].ToString();
                                nflqfs = "PgDailog.aspx?ksbh=" + list[i].ToString();
                                Response.Write("<script language=javascript>window.showModalDialog('" + nflqfs + "','window','dialogWidth:520px;dialogHeight:150px;help:no;status:no;top:50;left:50')</script>");
                            }
                        else {
                            if (new Comm().ExecuteScalar("select isnull(syxxbj,'0') from zs_sbm where ksbh='" + list[i] + "'").ToString() == "0")
                            {
                                Session["ksbh_fsqd"] = list[i].ToString();
                                nflqfs = "PgDailog.aspx?ksbh=" + list[i].ToString();
                                Response.Write("<script language=javascript>window.showModalDialog('" + nflqfs + "','window','dialogWidth:520px;dialogHeight:150px;help:no;status:no;top:50;left:50')</script>");
                            }
                            else
                                new Comm().ExecuteSql("Update zs_sbm set fsbj='1' where ksbh='" + list[i] + "'");
                        }
                    }
                }
                #endregion

            }
            else
            {
                string chkid = "";
                chkid = GetChkID();
                string[] list = chkid.Split(',');

                if (chkid == "")
                {
                    Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                    return;
                }

                // Without chksel no checks are made and every checked student gets fsbj='1'.
                for (int i = 0; i < list.Length; i++)
                    new Comm().ExecuteSql("Update zs_sbm set fsbj='1' where ksbh='" + list[i] + "'");


            }
            BindData();
        }

        /// <summary>
        /// For each checked student, clears pgbj and replaces the zs_ss_pgfsyy row with the key, a
        /// null and the text from txtzbyj. The values are listed in the table's column order.
        /// </summary>
        private void btnqxpgbj_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string chkid = "";
            chkid = GetChkID();
            string[] list = chkid.Split(',');

            if (chkid == "")
            {
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                return;
            }
            for (int i = 0; i < list.Length; i++)
            {
                new Comm().ExecuteSql("Update zs_sbm set pgbj='0' where ksbh='" + list[i].ToString() + "'");
                // The DELETE and the INSERT are sent as one batch, so each student ends up with a
                // single zs_ss_pgfsyy row holding the new text.
                new Comm().ExecuteSql("Delete from zs_ss_pgfsyy where ksbh='" + list[i] + "' Insert into zs_ss_pgfsyy select '" + list[i] + "',null,'" + SqlText(txtzbyj.Text) + "'");
            }
           
            BindData();

            PageCtrl.ShowMessage(this, "保存成功!");

        }

 
    
    }
}
