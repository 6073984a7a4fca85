/*
 * Runs a search page that lists candidates' scores by year, department, major and exam mode, with
 * paging, sorting, printing and a dBase export. Dropdowns are filled in a chain (year, then
 * department, then major), because each list's query filters on the values already selected. Every
 * search, page change or sort calls BindData, which runs the SQL from BuildSQL and feeds a sorted
 * DataView to the grid. The current page and sort expression live in Session, so each postback
 * rebuilds the grid from the database and reapplies both. BuildSQL's print variant gives the same
 * filters with Chinese column aliases for the export.
 */
namespace Web.Retest
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Wuqi.Webdiyer;
    using Admissions5.Component;
    using Admissions5.SystemFramework;

    public class Zhcjcx_ss : Page
    {
        /// <summary>
        /// Results grid. Its page index is zero-based, while the page number kept in Session is
        /// one-based.
        /// </summary>
        protected DataGrid dgData;
        protected HtmlInputImage Image3;
        protected Label lblNum;
        protected DropDownList drpyx;
        protected DropDownList drpzy;
        protected LinkButton cmdRefresh;
        protected HtmlInputImage Image2;
        protected TextBox txtbszf;
        protected TextBox txtbsxs;
        protected TextBox txtmszf;
        protected TextBox txtmsxs;
        protected TextBox txtzsfs;
        protected TextBox txtkyzff;
        protected TextBox txtkyxss;
        protected TextBox txtkyzf;
        protected TextBox txtkyxs;
        protected TextBox txttlxss;
        protected TextBox txtbzz;
        protected TextBox txttlxs;
        protected TextBox txtbz;
        protected Button btnGx;
        protected TextBox txttlzf;
        protected DataGrid dgData1;
        /// <summary>
        /// Custom pager shown with the grid. Its page numbers are one-based and are stored in
        /// Session as they are.
        /// </summary>
        protected AspNetPager pager1;
        protected HyperLink lnkExit;
        protected TextBox txtksbh;
        protected DropDownList drpnd;
        protected LinkButton cmdPint;
        protected DropDownList drpksfs;
        protected LinkButton lnkToExcel;
        protected AspNetPager pager;

        /// <summary>
        /// Re-queries the full result set on every call and lets the DataGrid page it in memory, so
        /// the pager's record count is simply the row count. The Session page number (default "1")
        /// drives both controls: page 3 sets pager index 3 and grid index 2.
        /// </summary>
        private void BindData()
        {
            Comm comm = new Comm();
            DataSet list = comm.GetList(this.BuildSQL(false));
            this.dgData.PageSize = 15;
            this.pager.PageSize = 15;
            this.pager.RecordCount = list.Tables[0].Rows.Count;
            // Tools.IsNull gets "1" as the default, so the first search shows page one.
            this.pager.CurrentPageIndex = int.Parse(Tools.IsNull(this.Session["PageZhcjcx_ss"], "1").ToString());
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            this.pager.CustomInfoText = this.pager.CustomInfoText + " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            this.pager.CustomInfoText = this.pager.CustomInfoText + " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            this.pager.CustomInfoText = this.pager.CustomInfoText + " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";
            // The sort string is either a column's SortExpression or that expression plus " desc",
            // as stored by dgData_SortCommand.
            list.Tables[0].DefaultView.Sort = Tools.IsNull(this.Session["SortZhcjcx_ss"], "").ToString();
            this.dgData.CurrentPageIndex = int.Parse(Tools.IsNull(this.Session["PageZhcjcx_ss"], "1").ToString()) - 1;
            this.dgData.DataSource = list.Tables[0].DefaultView;
            try
            {
                // Binding throws when the stored page is past the last page, for example after new
                // filters shrink the result from 5 pages to 2.
                this.dgData.DataBind();
            }
            catch
            {
                // Falls back to the last page that exists and binds again.
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }

        /// <summary>
        /// The order matters: BindYx reads drpnd's selection and BindZy reads both drpnd and drpyx,
        /// so the year list must be bound first.
        /// </summary>
        private void BindDrop()
        {
            this.BindNd();
            this.BindYx();
            this.BindZy();
            this.drpksfs.DataSource = new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
            this.drpksfs.DataTextField = "ksfs";
            this.drpksfs.DataValueField = "ksfsm";
            this.drpksfs.DataBind();
            // The inserted item has an empty value, which BuildSQL reads as no exam-mode filter.
            this.drpksfs.Items.Insert(0, new ListItem("全部", ""));
        }

        private void BindNd()
        {
            // The union merges the years from both tables without duplicates, and the newest year
            // comes first. With no explicit selection, that newest year becomes drpnd's value.
            this.drpnd.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            this.drpnd.DataTextField = "nd";
            this.drpnd.DataValueField = "nd";
            this.drpnd.DataBind();
        }

        private void BindYx()
        {
            // A non-empty Session department limits the list to rows whose yxsh matches that value
            // through LIKE.
            if (this.Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                this.drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + this.Session["Zsgl_LoginUserYx"].ToString() + "' and nd='" + SqlLiteral(this.drpnd.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                this.drpyx.DataTextField = "yxmc";
                this.drpyx.DataValueField = "yxsh";
                this.drpyx.DataBind();
            }
            else
            {
                this.drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlLiteral(this.drpnd.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                this.drpyx.DataTextField = "yxmc";
                this.drpyx.DataValueField = "yxsh";
                this.drpyx.DataBind();
            }
            // The empty placeholder is added only for users with no department in Session.
            // Restricted users therefore always have a real department selected, which forces the
            // yxsm filter in BuildSQL.
            if (this.Session["Zsgl_LoginUserYx"].ToString() == "")
            {
                this.drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
            }
        }

        private void BindZy()
        {
            // Depends on drpyx already being bound. With the placeholder selected, yxsh='' is
            // used, and only the placeholder item below may remain.
            this.drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + SqlLiteral(this.drpnd.SelectedValue) + "' and yxsh='" + SqlLiteral(this.drpyx.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            this.drpzy.DataTextField = "zymc";
            this.drpzy.DataValueField = "zydm";
            this.drpzy.DataBind();
            this.drpzy.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted T-SQL literal: O'Neil becomes
        /// O''Neil. The value must not be null.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Builds one of two queries with the same filters. The display query (false) returns raw
        /// column names and a name wrapped in a popup link. The print query (true) uses Chinese
        /// aliases and orders by the aliased composite score. Empty dropdown values and a blank
        /// keyword add no condition.
        /// </summary>
        private string BuildSQL(bool isPrint)
        {
            string str = "";
            if (!isPrint)
            {
                // Inside this T-SQL literal each doubled quote yields one quote in the output, so
                // the link's window.open call gets quoted arguments around the concatenated bmh
                // id.
                str = str + "select ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+bmh+'&Action=view'','''','''') >'";
                // Escapes &, < and > in the name before it is placed in the link HTML. xm1 keeps
                // the raw name alongside it.
                str = str + "+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";
                str = str + "bkyx=(select xsmc from py_xs where xsbh=zs_sbm.yxsm),";
                str = str + "bkzy=(select top 1 mc from py_zy where zydm=zs_sbm.bkzydm),";
                str = str + "ksfs=(select ksfs from dm_ksfs where ksfsm=zs_sbm.ksfsm),";
                // isnull turns a missing zf into 0 inside the subquery.
                str = str + "cscj=(select isnull(zf,0) from v_zs_ss_cjk where ksbh=zs_sbm.ksbh),";
                str = str + "tlcj=(select cj from zs_ss_yytlcj  where ksbh=zs_sbm.ksbh),";
                str = str + "kycj=(select kycj from zs_ss_fscj where ksbh=zs_sbm.ksbh),";
                str = str + "mscj=(select mscj from zs_ss_fscj where ksbh=zs_sbm.ksbh),";
                str = str + "bscj=(select bscj from zs_ss_fscj where ksbh=zs_sbm.ksbh),";
                str = str + "fscj=(select fscj from zs_ss_fscj where ksbh=zs_sbm.ksbh),";
                str = str + "zhcj=(select zhcj from zs_ss_fscj where ksbh=zs_sbm.ksbh),nd,xm as xm1,";
                str = str + "xlm from zs_sbm where fsbj='1'";
                if (this.drpnd.SelectedValue != "")
                {
                    str = str + " and nd='" + SqlLiteral(this.drpnd.SelectedValue) + "'";
                }
                if (this.drpyx.SelectedValue != "")
                {
                    str = str + " and yxsm='" + SqlLiteral(this.drpyx.SelectedValue) + "'";
                }
                if (this.drpzy.SelectedValue != "")
                {
                    str = str + " and bkzydm='" + SqlLiteral(this.drpzy.SelectedValue) + "'";
                }
                if (this.drpksfs.SelectedValue != "")
                {
                    str = str + " and ksfsm='" + SqlLiteral(this.drpksfs.SelectedValue) + "'";
                }
                // The keyword matches the candidate number exactly or any part of the name, so
                // "12" finds ksbh '12' as well as names containing 12.
                if (this.txtksbh.Text.Trim() != "")
                {
                    string keyword = this.txtksbh.Text.Replace("'", "''");
                    str = str + " and (ksbh='" + keyword + "' or xm like '%" + keyword + "%')";
                }
                // Rows are grouped by department, exam mode and major, with the highest composite
                // score first in each group.
                str = str + "order by yxsm,ksfsm,bkzydm,zhcj desc";
            }
            else
            {
                str = "select ksbh as 考生编号,xm 考生姓名,";
                str = str + "报考院系=(select xsmc from py_xs where xsbh=zs_sbm.yxsm),";
                str = str + "报考专业=(select mc from py_zy where zydm=zs_sbm.bkzydm),";
                str = str + "考试方式=(select ksfs from dm_ksfs where ksfsm=zs_sbm.ksfsm),";
                str = str + "初试成绩=(select isnull(zf,0) from v_zs_ss_cjk where ksbh=zs_sbm.ksbh),";
                str = str + "听力成绩=(select cj from zs_ss_yytlcj  where ksbh=zs_sbm.ksbh),";
                str = str + "口语成绩=(select kycj from zs_ss_fscj where ksbh=zs_sbm.ksbh),";
                str = str + "面试成绩=(select mscj from zs_ss_fscj where ksbh=zs_sbm.ksbh),";
                str = str + "笔试成绩=(select bscj from zs_ss_fscj where ksbh=zs_sbm.ksbh),";
                str = str + "复试成绩=(select fscj from zs_ss_fscj where ksbh=zs_sbm.ksbh),";
                str = str + "综合成绩=(select zhcj from zs_ss_fscj where ksbh=zs_sbm.ksbh) from zs_sbm where fsbj='1'";
                if (this.drpnd.SelectedValue != "")
                {
                    str = str + " and nd='" + SqlLiteral(this.drpnd.SelectedValue) + "'";
                }
                if (this.drpyx.SelectedValue != "")
                {
                    str = str + " and yxsm='" + SqlLiteral(this.drpyx.SelectedValue) + "'";
                }
                if (this.drpzy.SelectedValue != "")
                {
                    str = str + " and bkzydm='" + SqlLiteral(this.drpzy.SelectedValue) + "'";
                }
                if (this.drpksfs.SelectedValue != "")
                {
                    str = str + " and ksfsm='" + SqlLiteral(this.drpksfs.SelectedValue) + "'";
                }
                if (this.txtksbh.Text.Trim() != "")
                {
                    string keyword = this.txtksbh.Text.Replace("'", "''");
                    str = str + " and (ksbh='" + keyword + "' or xm like '%" + keyword + "%')";
                }
                str = str + "order by yxsm,ksfsm,bkzydm,综合成绩 desc";
            }
            return str;
        }

        /// <summary>
        /// Hands the display query and a report title to the print page through Session, then opens
        /// that page in a new window from a startup script.
        /// </summary>
        private void cmdPint_Click(object sender, EventArgs e)
        {
            this.Session["zscjcx_sql"] = this.BuildSQL(false);
            if (this.drpyx.SelectedValue != "")
            {
                // The title includes the year and the selected department's text. With no
                // department chosen, a general all-departments title is used.
                this.Session["zscjcx_zsnd"] = this.drpnd.SelectedValue + "年" + this.drpyx.SelectedItem.Text.Trim() + "复试考生综合成绩";
            }
            else
            {
                this.Session["zscjcx_zsnd"] = this.drpnd.SelectedValue + "年各院系考生综合成绩";
            }
            this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('dyyxfszhcj_ss_print.aspx')</script>");
        }

        /// <summary>
        /// Only data rows get the hover highlight. Header and footer items have a negative
        /// ItemIndex.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }


        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // DataGrid's NewPageIndex is zero-based, so 1 is added to store the one-based number
            // that BindData expects.
            this.Session["PageZhcjcx_ss"] = e.NewPageIndex + 1;
            this.BindData();
        }

        /// <summary>
        /// Toggles the sort between ascending and descending. Clicking zhcj stores "zhcj", clicking
        /// it again stores "zhcj desc", and a third click finds "zhcj desc" different from "zhcj"
        /// and goes back to ascending.
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            for (int i = 0; i < this.dgData.Columns.Count; i++)
            {
                // Removes any arrow image from every header first, so only the clicked column
                // shows one.
                this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }
            if (Tools.IsNull(this.Session["SortZhcjcx_ss"], "").ToString() == e.SortExpression)
            {
                object currentSort = this.Session["SortZhcjcx_ss"];
                this.Session["SortZhcjcx_ss"] = currentSort + " desc";
                for (int j = 0; j < this.dgData.Columns.Count; j++)
                {
                    if (this.dgData.Columns[j].SortExpression == e.SortExpression)
                    {
                        DataGridColumn column = this.dgData.Columns[j];
                        column.HeaderText = column.HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                this.Session["SortZhcjcx_ss"] = e.SortExpression;
                for (int k = 0; k < this.dgData.Columns.Count; k++)
                {
                    if (this.dgData.Columns[k].SortExpression == e.SortExpression)
                    {
                        DataGridColumn column = this.dgData.Columns[k];
                        column.HeaderText = column.HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            this.BindData();
        }

        /// <summary>
        /// Refreshes the dependent department and major lists when the year changes. The grid is
        /// not rebound here.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindYx();
            this.BindZy();
        }

        /// <summary>
        /// Rebinds majors for the new department before querying, so BuildSQL reads a valid major
        /// selection (the placeholder).
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindZy();
            this.BindData();
        }

        private void drpzy_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// Search button: applies the current filters, using the page number still held in Session.
        /// </summary>
        private void Image3_ServerClick(object sender, ImageClickEventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// Wires every control event and Page_Load. OnInit calls it before base.OnInit, so the
        /// handlers are attached before Load and the postback events fire.
        /// </summary>
        private void InitializeComponent()
        {
            this.drpnd.SelectedIndexChanged += new EventHandler(this.drpnd_SelectedIndexChanged);
            this.drpyx.SelectedIndexChanged += new EventHandler(this.drpyx_SelectedIndexChanged);
            this.drpzy.SelectedIndexChanged += new EventHandler(this.drpzy_SelectedIndexChanged);
            this.cmdPint.Click += new EventHandler(this.cmdPint_Click);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new PageChangedEventHandler(this.pager_PageChanged);
            this.Image3.ServerClick += new ImageClickEventHandler(this.Image3_ServerClick);
            this.lnkToExcel.Click += new EventHandler(this.lnkToExcel_Click);
            base.Load += new EventHandler(Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.BindDrop();
                // The where 1=2 query returns no rows but supplies the columns, so the grid shows
                // its headers and stays empty until a search is run.
                this.dgData.DataSource = new Comm().GetList("select ksbh,' ' xm,kycj,mscj,tlcj,bscj,fscj,bz from zs_ss_fscj  where 1=2").Tables[0].DefaultView;
                this.dgData.DataBind();
            }
        }

        private void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // AspNetPager's NewPageIndex is stored unchanged, because it already uses the same
            // one-based numbering as the Session page.
            this.Session["PageZhcjcx_ss"] = e.NewPageIndex;
            this.BindData();
        }

        /// <summary>
        /// Exports the print query to a .dbf file and opens it in a new window. On conversion
        /// failure it shows a message instead.
        /// </summary>
        private void lnkToExcel_Click(object sender, EventArgs e)
        {
            string filename = "zhcjcx";
            // A new GUID in "N" format (32 hex digits, no dashes) gives each export its own
            // folder, so simultaneous exports do not overwrite each other's file.
            string sSubDir = Guid.NewGuid().ToString("N");
            SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(base.Server.MapPath("../dbf/" + sSubDir + "/"), filename, SystemFramework.DbFileMapDataSet.TableType.Dbase3);
            DataSet ds = new Comm().GetList(this.BuildSQL(true));
            string url = "";
            if (dbMap.Convert(ds))
            {
                url = "../dbf/" + sSubDir + "/" + filename + ".dbf";
                base.Response.Write("<script language=javascript>window.open('" + url + "')</script>");
            }
            else
            {
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
            }
        }
    }
}
