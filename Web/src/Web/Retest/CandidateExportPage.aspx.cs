/*
 * Lists candidates for the current admission year with their exam scores in a paged, sortable
 * DataGrid, and exports candidate data to dBase files for download. On every request Page_Load
 * runs the feature-switch check in Gnkfsz; the first request also fills the year and faculty
 * lists. The search button, radio buttons, pager and column headers all end in BindData, which
 * runs the query from BiuldSQL. The page index and sort expression are kept in the Session keys
 * "Pageyxxzkssj_ss" and "Sortyxxzkssj_ss" so they survive postbacks. Both export handlers write a
 * .dbf file into a new GUID-named folder under ../dbf and open it in a new browser window through
 * script.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.Text;
using System.IO;

using Admissions5.Component;
using Wuqi.Webdiyer;
using System.Data.OleDb;
using Infragistics.WebUI.WebDataInput;

namespace Web.Retest
{
    /// <summary>
    /// Code-behind for the candidate list page; the protected control fields are bound by name to
    /// the server controls declared in the markup.
    /// </summary>
    public class CandidateExportPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected string sUploadPath;
        protected System.Web.UI.WebControls.DropDownList FacultyList;
        protected System.Web.UI.WebControls.DropDownList YearList;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.DropDownList TypeList;
        protected System.Web.UI.WebControls.TextBox CandidateSearchBox;
        protected System.Web.UI.WebControls.RadioButton OptionTwoRadio;
        protected System.Web.UI.WebControls.RadioButton OptionOneRadio;
        protected System.Web.UI.WebControls.LinkButton ScoreExportLink;
        // 分页常数
        private static int pages = 15;

        protected string sFileName;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // On the first request the lists are bound before the switch check runs, so they are
            // filled even when the check then sends the browser back.
            if (!Page.IsPostBack)
            {
                Binddrop();
                Gnkfsz();
            }
            else
                Gnkfsz();
        }
        //------------------------------------------------------------------------
        //判断功能开放与否
        private void Gnkfsz()
        {
            Comm mycomm = new Comm();
            // The switch row is matched on the concatenation lb+gndm and on the user's faculty
            // code from Session["Zsgl_LoginUserYx"], which must be present because ToString is
            // called on it; if no row matches, the page stays open and export stays enabled.
            DataTable tb = mycomm.GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S5yxxzkssj' and yxsh='" + EscapeSql(Session["Zsgl_LoginUserYx"].ToString()) + "'").Tables[0];
            if (tb.Rows.Count > 0)
                if (tb.Rows[0]["syzt"].ToString() == "0")
                {
                    // When syzt is "0", a message is shown and script sends the browser back; on a
                    // postback Response.End also stops the request, so the clicked event handler
                    // never runs.
                    Admissions5.SystemFramework.PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
                    Response.Write("<script language=javascript>history.back();</script>");
                    if (Page.IsPostBack) Response.End();
                }
                else
                    if (tb.Rows[0]["czzt"].ToString() == "0")
                        lnkToExcel.Enabled = false;
        }
        //------------------------------------------------------------------------
        //绑定所有列表数据
        private void Binddrop()
        {
            //绑定年度
            BindNd();
            //绑定院系
            BindYx();
        }
        //绑定年度
        private void BindNd()
        {
            // The UNION removes duplicate years from the two sources, and the descending order
            // makes the newest year the first item and the default selection.
            YearList.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearList.DataTextField = "nd";
            YearList.DataValueField = "nd";
            YearList.DataBind();
        }
        //绑定院系
        private void BindYx()
        {
            // An empty faculty code in the session means the user is not restricted to one
            // faculty; otherwise LIKE is used with no wildcards added, so only values that
            // themselves contain % or _ match more than one code.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // This reads YearList.SelectedValue, so BindNd must run first;
                // drpnd_SelectedIndexChanged calls this method again when the year changes.
                FacultyList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + EscapeSql(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + EscapeSql(YearList.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                FacultyList.DataTextField = "yxmc";
                FacultyList.DataValueField = "yxsh";
                FacultyList.DataBind();
            }
            else
            {
                FacultyList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='" + EscapeSql(YearList.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                FacultyList.DataTextField = "yxmc";
                FacultyList.DataValueField = "yxsh";
                FacultyList.DataBind();
            }
            // Only unrestricted users get the placeholder, whose empty value makes BiuldSQL and
            // both exports skip the faculty filter.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                FacultyList.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        ///绑定数据到DataGrid
        /// </summary>
        private void BindData()
        {
            // The whole result set is loaded and paged in memory, so RecordCount is simply the row
            // count.
            DataSet ds = new Admissions5.Component.Comm().GetList(BiuldSQL());

            dgData.PageSize = pages;
            pager.PageSize = pages;
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // The stored page is parsed with int.Parse, so the session value must be numeric text;
            // "1" is passed as the fallback argument.
            pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pageyxxzkssj_ss"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            // PageCount is read after RecordCount and PageSize are set; for example, 31 rows at 15
            // per page give 3 pages.
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // The sort string is a column name, optionally followed by " desc", as built in
            // dgData_SortCommand, and it is applied to the view before binding.
            ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sortyxxzkssj_ss"], "").ToString();
            // The pager counts pages from 1 and the DataGrid from 0, so a stored page 3 becomes
            // index 2.
            dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pageyxxzkssj_ss"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            // If the stored page lies beyond the new page count, for example page 5 after a search
            // that leaves 20 rows (2 pages), binding fails and is retried on the last page, index
            // 1; the session value is not changed.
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
        //转义SQL字符串中的单引号
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so a value can be placed inside a quoted SQL literal;
            // O'Neil becomes O''Neil.
            return value.Replace("'", "''");
        }
        //BiuldSQL
        private string BiuldSQL()
        {
            // Builds a UNION of two branches over zs_sbm joined to v_zs_ss_cjk on ksbh for the
            // year in zs_dwxx: rows with ksfsm other than '22' get px '1', and rows with ksfsm
            // '22' get px '0'. The xm column becomes an anchor that opens the detail page for
            // a.bmh, and the doubled quotes inside the literal come out as single quotes in the
            // generated script.
            string sql = "select * from((select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
            // '&' is replaced first so the '&' in the later '&lt;' and '&gt;' replacements is not
            // escaped again; xm1 further down keeps the raw name.
            sql += "+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,yxmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),zymc=(select top 1 mc from py_zy where zydm=a.bkzydm),";
            sql += "b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf, ";
            // px1 is the last five characters of ksbh in this branch, while the second branch uses
            // '1' plus the last four; for a ksbh ending in 00037 the values are 00037 and 10037.
            sql += "'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,sxbj,";
            sql += "ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm)";
            sql += " from zs_sbm a,v_zs_ss_cjk b ";
            sql += "where a.ksbh=b.ksbh and a.nd=(select zsnd from zs_dwxx)";
            if (FacultyList.SelectedValue != "") sql += " and a.yxsm='" + EscapeSql(FacultyList.SelectedValue) + "'";
            sql += " and a.ksfsm<>'22')";
            sql += " union ";
            sql += "(select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
            sql += "+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,yxmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),zymc=(select top 1 mc from py_zy where zydm=a.bkzydm),";
            sql += "b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf,";
            sql += "'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,sxbj,";
            sql += "ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm)";
            sql += " from zs_sbm a,v_zs_ss_cjk b ";
            sql += "where a.ksbh=b.ksbh";
            if (FacultyList.SelectedValue != "") sql += " and a.yxsm='" + EscapeSql(FacultyList.SelectedValue) + "'";
            sql += " and a.nd=(select zsnd from zs_dwxx) and  a.ksfsm='22')) c where 1=1";
            // TypeList value "2" keeps only rows with sxbj '1' or ksfsm '22'; any other value adds
            // no condition.
            if (TypeList.SelectedValue == "2") sql += " and (sxbj='1' or ksfsm='22')";
            // Only OptionTwoRadio adds a condition; when OptionOneRadio is checked, no extra
            // filter applies.
            if (OptionTwoRadio.Checked) sql += " and (c.xlm='3' or c.xlm='4' or c.kslym='6') and ksfsm<>'25'";
            // The check uses the trimmed text, but the untrimmed text is matched: exactly against
            // ksbh, or as a substring of c.xm.
            if (CandidateSearchBox.Text.Trim() != "")
                sql += " and (c.ksbh='" + EscapeSql(CandidateSearchBox.Text) + "' or c.xm like'%" + EscapeSql(CandidateSearchBox.Text) + "%')";
            // Within each faculty, px '0' rows (ksfsm '22') come before px '1' rows, then rows are
            // ordered by exam mode and major, with the highest total first.
            sql += "   order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.zf desc,c.px1";
            return sql;
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// Event handlers are attached before base.OnInit so they are in place before Load and
        /// postback events fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.OptionOneRadio.CheckedChanged += new System.EventHandler(this.rdo1_CheckedChanged);
            this.OptionTwoRadio.CheckedChanged += new System.EventHandler(this.rdo2_CheckedChanged);
            this.ScoreExportLink.Click += new System.EventHandler(this.yycjdc_Click);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        //dgData_ItemDataBound
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            //DropDownList
            DropDownList droSSYX1 = (DropDownList)e.Item.FindControl("droSSYX1");
            // Each dropdown that is found gets its own query on py_xs, so every row that contains
            // one runs the query again.
            if (droSSYX1 != null)
            {
                droSSYX1.DataSource = new Comm().GetList("select xsbh,xsmc from py_xs");
                droSSYX1.DataTextField = "xsmc";
                droSSYX1.DataValueField = "xsbh";
                droSSYX1.DataBind();
            }
            // Filled the same way as droSSYX1 above, for rows that contain a control named
            // droSSYX.
            DropDownList droSSYX = (DropDownList)e.Item.FindControl("droSSYX");
            if (droSSYX != null)
            {
                droSSYX.DataSource = new Comm().GetList("select xsbh,xsmc from py_xs");
                droSSYX.DataTextField = "xsmc";
                droSSYX.DataValueField = "xsbh";
                droSSYX.DataBind();
            }
        }
        /// <summary>
        /// Header, footer and pager items have an ItemIndex of -1, so only data rows get the hover
        /// colours.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            //添加鼠标移动事件
            if (e.Item.ItemIndex >= 0)
            {

                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            //添加删除确认
            LinkButton lnkDel = (LinkButton)e.Item.FindControl("LinkButton1");
            // Returning the result of confirm cancels the delete postback when the user declines.
            if (lnkDel != null)
                lnkDel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }
        /// <summary>
        /// 翻页响应
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The index is stored before rebinding because BindData reads the page only from the
            // session.
            Session["Pageyxxzkssj_ss"] = e.NewPageIndex;
            BindData();
        }
        //搜索
        private void btnSearch_Click(object sender, ImageClickEventArgs e)
        {
            // A new search keeps the stored page and sort; the retry in BindData handles a page
            // that no longer exists.
            BindData();
        }
        //翻页
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // Writes the same session key as the grid's own paging, then rebinds.
            Session["Pageyxxzkssj_ss"] = e.NewPageIndex;
            BindData();
        }
        //排序响应
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Arrow images are removed from every header first, so at most one column shows an
            // arrow afterwards.
            for (int i = 0; i < dgData.Columns.Count; i++)
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            // Clicking the same column again reverses the order: the first click on zf stores "zf"
            // with an up arrow, the second stores "zf desc" with a down arrow, and a third click
            // no longer equals "zf desc", so it starts again at "zf".
            if (Admissions5.SystemFramework.Tools.IsNull(Session["Sortyxxzkssj_ss"], "").ToString() == e.SortExpression)
            {
                Session["Sortyxxzkssj_ss"] = Session["Sortyxxzkssj_ss"] + " desc";
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + ("<img src='../images/down_arrow.gif' border=0>");
                        break;
                    }

                }
            }
            else
            {
                Session["Sortyxxzkssj_ss"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + ("<img src='../images/up_arrow.gif' border=0>");
                        break;
                    }
                }
            }
            // The sort only takes effect through the rebind, which applies the session sort string
            // to the view.
            BindData();
        }
        //选择年度
        private void drpnd_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the year rebuilds only the faculty list; the grid keeps its rows until the
            // next search.
            BindYx();
        }
        //导出到dbf
        private void lnkToExcel_Click(object sender, EventArgs e)
        {
            // Despite its name, this writes a dBase 5 .dbf file rather than a spreadsheet.
            string sFilePath_in;
            string sFilePath_out;
            string TableName = "fsmdcx";
            // A new folder per click, named by a 32-digit GUID without hyphens, keeps exports from
            // overwriting each other; it is created before DbFileMapDataSet is pointed at it.
            string sSubDir = Guid.NewGuid().ToString("N");
            sFilePath_in = Server.MapPath("../dbf/" + sSubDir + "/");
            Directory.CreateDirectory(sFilePath_in);



            // This uses the same UNION, branch split and filters as BiuldSQL, but the Chinese
            // aliases become the dbf field names. Codes are replaced by descriptions from the code
            // tables, and missing scores default to '0'.
            string sql = "";
            sql += "select 年度,考生报名号,考生编号,考生姓名,证件类型,证件号码,出生日期,民族,籍贯所在地,性别,婚否,";
            sql += "政治面貌,户口所在地,户口地址,工作单位,通迅地址,邮政编码,联系电话,移动电话,电子信箱,毕业年月,最后学历,";
            sql += "最后学位,毕业学校,毕业专业,考生来源,报考类别,档案单位,档案地址,档案邮编,报考单位,报考专业码,";
            sql += "报考专业,研究方向码,研究方向,考试方式,报考院系,现役军人码,专项计划,政治理论,成绩1,外国语名称,";
            sql += "成绩2,业务课一,成绩3,业务课二,成绩4,总分 ";
            sql += "from((select a.nd as '年度',a.bmh as '考生报名号',a.ksbh as '考生编号',a.xm '考生姓名',";
            sql += "证件类型=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),a.zjhm as '证件号码',a.csrq as '出生日期',";
            sql += "民族=(select mz from dm_mz where mzm=a.mzm ),籍贯所在地=(select dmmc from dm_jg where dm=a.jgszdm),";
            sql += "case when a.xbm='1' then '男' when a.xbm='2' then '女' end 性别,";
            sql += "case when a.hfm='0' then '未婚' when a.hfm='1' then '己婚' end 婚否,";
            sql += "政治面貌=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),户口所在地=(select dmmc from dm_jg where dm=a.hkszdm),";
            sql += "a.hkszdxxdz as '户口地址',";
            sql += "a.xxgzdw as '工作单位',a.txdz as '通迅地址',a.yzbm as '邮政编码',";
            sql += "a.lxdh as '联系电话',a.yddh as '移动电话',a.dzxx as '电子信箱',a.byny as '毕业年月',最后学历=(select xl from dm_zhxl where xlm=a.xlm),";
            sql += "最后学位=(select xw from dm_zhxw where xwm=a.xwm),a.bydwmc as '毕业学校',a.byzymc as '毕业专业',";
            sql += "考生来源=(select ksly from dm_ksly where kslym=a.kslym),";
            sql += "报考类别=(select bklb from dm_bklbm where bklbm=a.bklbm),a.daszdw as '档案单位',a.daszdwdz '档案地址',";
            sql += "a.daszdwyzbm as '档案邮编',报考单位=(select yxmc from dm_gdyxdw where yxdm=a.bkdwdm),";
            sql += "a.bkzydm as '报考专业码',";
            sql += "报考专业=(select mc from py_zy where zydm=a.bkzydm),";
            sql += "a.yjfxm as 研究方向码,研究方向=(select yjfxmc from zs_ss_yjfx where yjfxm=a.yjfxm and yxsh=a.yxsm and zydm=a.bkzydm),";
            sql += "考试方式=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
            sql += "报考院系=(select xsmc from py_xs where xsbh=a.yxsm),";
            sql += "case when isnull(a.xyjrm,'0')='1' then '是' else '否' end '现役军人码',";
            sql += "专项计划=(select zxjh from dm_zxjh where zxjhm=a.zxjh),";
            sql += "a.zzllmc as '政治理论',isnull(b.zzllcj,'0') as '成绩1',a.wgymc as '外国语名称',";
            sql += "isnull(b.wgycj,'0') as '成绩2',a.ywk1mc as '业务课一',isnull(b.ywk1cj,'0') as '成绩3',";
            sql += "a.ywk2mc as '业务课二',isnull(b.ywk2cj,'0') as '成绩4',isnull(b.zf,'0') as '总分',";
            // px, px1 and the code columns are carried inside c only to feed the outer WHERE and
            // ORDER BY; they are not in the exported field list.
            sql += "'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.yxsm,a.bkzydm,a.sxbj";
            sql += " from zs_sbm a,v_zs_ss_cjk b ";
            sql += "where a.ksbh=b.ksbh and a.nd=(select zsnd from zs_dwxx)";
            if (FacultyList.SelectedValue != "") sql += " and a.yxsm='" + EscapeSql(FacultyList.SelectedValue) + "'";
            sql += " and a.ksfsm<>'22')";
            sql += " union ";
            sql += "(select a.nd as '年度',a.bmh as '考生报名号',a.ksbh as '考生编号',a.xm '考生姓名',";
            sql += "证件类型=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),a.zjhm as '证件号码',a.csrq as '出生日期',";
            sql += "民族=(select mz from dm_mz where mzm=a.mzm ),籍贯所在地=(select dmmc from dm_jg where dm=a.jgszdm),";
            sql += "case when a.xbm='1' then '男' when a.xbm='2' then '女' end 性别,";
            sql += "case when a.hfm='0' then '未婚' when a.hfm='1' then '己婚' end 婚否,";
            sql += "政治面貌=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),户口所在地=(select dmmc from dm_jg where dm=a.hkszdm),";
            sql += "a.hkszdxxdz as '户口地址',";
            sql += "a.xxgzdw as '工作单位',a.txdz as '通迅地址',a.yzbm as '邮政编码',";
            sql += "a.lxdh as '联系电话',a.yddh as '移动电话',a.dzxx as '电子信箱',a.byny as '毕业年月',最后学历=(select xl from dm_zhxl where xlm=a.xlm),";
            sql += "最后学位=(select xw from dm_zhxw where xwm=a.xwm),a.bydwmc as '毕业学校',a.byzymc as '毕业专业',";
            sql += "考生来源=(select ksly from dm_ksly where kslym=a.kslym),";
            sql += "报考类别=(select bklb from dm_bklbm where bklbm=a.bklbm),a.daszdw as '档案单位',a.daszdwdz '档案地址',";
            sql += "a.daszdwyzbm as '档案邮编',报考单位=(select yxmc from dm_gdyxdw where yxdm=a.bkdwdm),";
            sql += "a.bkzydm as '报考专业码',";
            sql += "报考专业=(select mc from py_zy where zydm=a.bkzydm),";
            sql += "a.yjfxm as 研究方向码,研究方向=(select yjfxmc from zs_ss_yjfx where yjfxm=a.yjfxm and yxsh=a.yxsm and zydm=a.bkzydm),";
            sql += "考试方式=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
            sql += "报考院系=(select xsmc from py_xs where xsbh=a.yxsm),";
            sql += "case when isnull(a.xyjrm,'0')='1' then '是' else '否' end '现役军人码',";
            sql += "专项计划=(select zxjh from dm_zxjh where zxjhm=a.zxjh),";
            sql += "a.zzllmc as '政治理论',isnull(b.zzllcj,'0') as '成绩1',a.wgymc as '外国语名称',";
            sql += "isnull(b.wgycj,'0') as '成绩2',a.ywk1mc as '业务课一',isnull(b.ywk1cj,'0') as '成绩3',";
            sql += "a.ywk2mc as '业务课二',isnull(b.ywk2cj,'0') as '成绩4',isnull(b.zf,'0') as '总分',";
            sql += "'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.yxsm,a.bkzydm,a.sxbj";
            sql += " from zs_sbm a,v_zs_ss_cjk b ";
            sql += "where a.ksbh=b.ksbh";
            if (FacultyList.SelectedValue != "") sql += " and a.yxsm='" + EscapeSql(FacultyList.SelectedValue) + "'";
            sql += " and a.nd=(select zsnd from zs_dwxx) and  a.ksfsm='22')) c where 1=1";
            // These are the same filters as in BiuldSQL, qualified with c because the inner query
            // exposes these columns under that alias.
            if (TypeList.SelectedValue == "2") sql += " and (c.sxbj='1' or c.ksfsm='22')";
            if (OptionTwoRadio.Checked) sql += " and (c.xlm='3' or c.xlm='4' or c.kslym='6') and c.ksfsm<>'25'";
            if (CandidateSearchBox.Text.Trim() != "")
                sql += " and (c.ksbh='" + EscapeSql(CandidateSearchBox.Text) + "' or c.xm like'%" + EscapeSql(CandidateSearchBox.Text) + "%')";
            // Sorts on the aliased total column 总分, where the grid query uses zf.
            sql += "   order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.总分 desc,c.px1";

            SystemFramework.DbFileMapDataSet dbf = new SystemFramework.DbFileMapDataSet(sFilePath_in, TableName, SystemFramework.DbFileMapDataSet.TableType.dBase5);
            DataSet ds = new Comm().GetList(sql);

            sFilePath_out = "";
            // Convert reports success as a bool; on success the relative URL of the new file is
            // opened through script written into the response.
            if (dbf.Convert(ds))
            {
                sFilePath_out = "../dbf/" + sSubDir + "/" + TableName + ".dbf";
                
                Response.Write("<script language=javascript>window.open('" + sFilePath_out + "')</script>");
            }
            else Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
        }

        /// <summary>
        /// Both radio handlers only rebind; which filter applies is decided in BiuldSQL from
        /// OptionTwoRadio.Checked.
        /// </summary>
        private void rdo1_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Same as rdo1_CheckedChanged.
        /// </summary>
        private void rdo2_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        //输出语言单独成绩
        private void yycjdc_Click(object sender, EventArgs e)
        {
            // Exports language scores into the table name yycj, using the same GUID-folder and dbf
            // steps as lnkToExcel.
            string sFilePath_in;
            string sFilePath_out;
            string TableName = "yycj";
            string sSubDir = Guid.NewGuid().ToString("N");
            sFilePath_in = Server.MapPath("../dbf/" + sSubDir + "/");
            Directory.CreateDirectory(sFilePath_in);




            // Joins zs_sbm to zs_ss_yytlcj on ksbh, and only the faculty filter applies: no year,
            // type, option or search condition is added. Any xbm other than '1' is shown as 女.
            string sql = "select a.ksbh,a.xm,case when xbm='1' then '男' else '女' end  xb,yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),";
            sql += "zymc=(select mc from py_zy where zydm=a.bkzydm ),b.cj  from  zs_sbm a ,zs_ss_yytlcj b where  a.ksbh=b.ksbh";
            if (FacultyList.SelectedValue != "") sql += " and a.yxsm='" + EscapeSql(FacultyList.SelectedValue) + "'";
            sql += " order by a.ksbh";

            SystemFramework.DbFileMapDataSet dbf = new SystemFramework.DbFileMapDataSet(sFilePath_in, TableName, SystemFramework.DbFileMapDataSet.TableType.dBase5);
            DataSet ds = new Comm().GetList(sql);

            sFilePath_out = "";
            // As in lnkToExcel, the file is opened in a new window only if Convert succeeds;
            // otherwise the failure message is shown.
            if (dbf.Convert(ds))
            {
                sFilePath_out = "../dbf/" + sSubDir + "/" + TableName + ".dbf";
                
                Response.Write("<script language=javascript>window.open('" + sFilePath_out + "')</script>");
            }
            else Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
        }

    }
}
