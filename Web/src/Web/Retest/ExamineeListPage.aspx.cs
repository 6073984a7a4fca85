/*
 * Lists examinee records for the current admission period in a paged, sortable grid and exports
 * the same filtered set to a downloadable .dbf file. Every request first checks the open/close
 * switch for the logged-in user's college. The first request also fills the college and exam-type
 * drop-downs. The search button, both radio buttons, the pager and the grid's paging and sort
 * events all end in BindData, which runs the query from BiuldSQL. The page number and sort
 * expression are kept in Session, so the grid keeps them across postbacks. The export handler
 * builds its own wider query but repeats the filter clauses, so a new filter must be added in both
 * places.
 */
namespace Web.Retest
{
	using System;
	using System.Data;
	using SystemFramework;
	using Admissions5.SystemFramework;
	using Admissions5.Component;
	using System.Data.SqlClient;
	using Wuqi.Webdiyer;
	using System.Web.UI.WebControls;

	public class ExamineeListPage : System.Web.UI.Page
	{
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.DropDownList CollegeList;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList ExamTypeList;
		protected System.Web.UI.WebControls.TextBox ExamineeNumberBox;
		protected System.Web.UI.WebControls.RadioButton FilterTwoRadio;
		protected System.Web.UI.WebControls.RadioButton FilterOneRadio;
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // The lists are bound only on the first request; rebinding on postback would replace
            // the items and lose the user's current selections.
            if (!Page.IsPostBack)
            {
                Binddrop();
            }
            // Runs on every request, postbacks included, so a switch turned off while the page is
            // open also blocks later actions.
            Gnkfsz();
		}

        #region 功能开放设置
        /// <summary>
        /// 功能开放设置
        /// </summary>
        private void Gnkfsz()
        {
            // Session["Zsgl_LoginUserYx"] must be set here, because ToString is called on it
            // directly. Only the first matching row is read. When no row exists, neither the page
            // nor the export is restricted.
            DataTable dt = new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='B1yxxzkssj' and yxsh='" + Session["Zsgl_LoginUserYx"].ToString() + "'").Tables[0];
            if (dt.Rows.Count > 0)
            {
                // A syzt value of "0" closes the whole page. The user gets the message and a
                // script that goes back in history.
                if (dt.Rows[0]["syzt"].ToString() == "0")
                {
                    PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
                    this.Response.Write("<script language=javascript>history.back();</script>");
                    // On a postback the response is ended so the triggering event handler does not
                    // run. On the first request the page still renders after the script.
                    if (Page.IsPostBack)
                        this.Response.End();
                }
                else if (dt.Rows[0]["czzt"].ToString() == "0")
                {
                    // A czzt value of "0" keeps the list usable but turns off only the export
                    // link.
                    lnkToExcel.Enabled = false;
                }
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
		private void Binddrop()
		{
			// Colleges are bound before exam types.
			BindYx();
            // The first row has an empty code, which BiuldSQL treats as no exam-type filter. Next
            // come the codes from dm_ksfs_bs except '24', then a fixed '33' row that BiuldSQL
            // handles through sxbj. UNION also drops duplicate rows.
            string strSqlReport = "select '' as dm,'全部考生' as dmmc union select dm,dmmc from dm_ksfs_bs where dm<>'24' union select '33' as dm,'学校线上考生' as dmmc";
			ExamTypeList.DataSource  = new Comm().GetList(strSqlReport).Tables[0].DefaultView;
			this.ExamTypeList.DataTextField = "dmmc";
			this.ExamTypeList.DataValueField ="dm";
			this.ExamTypeList.DataBind();
		}
        #endregion

        #region 绑定院校代码
        /// <summary>
        /// 绑定院校代码
        /// </summary>
		private void BindYx()
		{
            // A user tied to a college sees only the rows matching that yxsh. With an empty
            // session value, every college is listed.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                string strSqlXb = "select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' order by yxsh";
                CollegeList.DataSource = new Comm().GetList(strSqlXb).Tables[0].DefaultView;
                this.CollegeList.DataTextField = "yxmc";
                this.CollegeList.DataValueField = "yxsh";
                this.CollegeList.DataBind();
            }
            else
            {
                string strSqlXb = "select * from zs_bs_yxsh order by yxsh";
                CollegeList.DataSource = new Comm().GetList(strSqlXb).Tables[0].DefaultView;
                this.CollegeList.DataTextField = "yxmc";
                this.CollegeList.DataValueField = "yxsh";
                this.CollegeList.DataBind();
            }
            // Only the unrestricted list gets a leading item with an empty value, which BiuldSQL
            // reads as "all colleges".
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
            {
                CollegeList.Items.Insert(0, new ListItem("--请选择--", ""));
            }
		}
        #endregion

        #region 创建Sql字符
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // The whole filtered result is loaded into memory. The grid then shows one page of the
            // view, and the pager only displays counts and the page index.
            string strSql = this.BiuldSQL();
            Comm accessComm = new Comm();
            DataSet ds = accessComm.GetList(strSql);

            // Both sizes must match so that pager page N shows the same rows as grid page N-1.
            dgData.PageSize = 15;
            pager.PageSize = 15;
            // The count comes from all returned rows. For example, 31 rows at 15 per page give the
            // pager 3 pages.
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // The pager index is 1-based, with "1" as the fallback when nothing is stored in
            // Session yet.
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pageyxxzkssj_bs"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize + "</b></font>条记录";
            // An empty sort expression leaves the rows in the ORDER BY order from BiuldSQL.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortyxxzkssj_bs"], "").ToString();
            // The grid index is 0-based, so a stored page of 2 becomes grid index 1.
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pageyxxzkssj_bs"], "1").ToString()) - 1;

            dgData.DataSource = ds.Tables[0].DefaultView;
            // A stored page can exceed the new page count after the filters change, for example
            // page 3 when only one page remains. DataBind then throws, and the catch rebinds on
            // the last page.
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
        #endregion
		
        private string BiuldSQL()
        {
            // The name column arrives as ready-made HTML, a link that opens the view page for that
            // ksbh. The doubled single quotes inside the SQL literal become single quotes in the
            // JavaScript.
            string strSql = "select a.ksbh,'<a href=# onclick=javascript:window.open(''../zkzgl/bmxxView_bs.aspx?ksbh='+a.ksbh+'&Action=view'','''','''') >'";
            // The & is replaced first so the &lt; and &gt; entities added afterwards are not
            // escaped again.
            strSql += "+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,bkyxsm,bkzydm,";
            strSql += "yxmc=(select xsmc from py_xs where xsbh=a.bkyxsm),zymc=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),";
            strSql += "a.bkbdxm,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.ywk3cj ywk3 ,b.zf,";
            // px is a constant, and px1 holds the last five characters of ksbh, which act as the
            // final ordering key.
            strSql += "bklb=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),'1' px,right(a.ksbh,5) px1,";
            // The unescaped name is also returned as xm1, next to the HTML link in xm.
            strSql += "a.ksfsm,a.xlm,a.kslym,a.xm as xm1,sxbj,";
            strSql += "ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),rxsj=(select rxjj from zs_bs_rxjj where userid=a.userid)";
            strSql += " from zs_bbk a,v_zs_bs_cjk b ";
            // *= is the old SQL Server outer-join syntax, so an examinee without a score row in
            // v_zs_bs_cjk still appears, with empty scores. Rows are limited to the rxjj of the
            // row with currentxq='1' and to sqrq within that row's wbksrq..wbjzrq range.
            strSql += "where a.ksbh*=b.ksbh and a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";

            if (CollegeList.SelectedValue != "") //院系没有选择的时候不加入筛选条件
                strSql += " and a.bkyxsm='" + CollegeList.SelectedValue + "'";
            // Code '33' filters on sxbj instead of ksfsm.
            if (ExamTypeList.SelectedValue == "33")
                strSql += " and sxbj='1'";
            // When FilterTwoRadio is checked, its fixed conditions replace the ksfsm filter from
            // the drop-down, though the sxbj condition for '33' still applies. Without it, only
            // codes 11, 22 and 23 add a ksfsm condition; any other code adds none.
            if (FilterTwoRadio.Checked)
                strSql += " and xlm='3' and left(xwm,1)='4' and ksfsm='11'";
            else if (ExamTypeList.SelectedValue == "11" || ExamTypeList.SelectedValue == "22" || ExamTypeList.SelectedValue == "23")
                strSql += " and ksfsm='" + ExamTypeList.SelectedValue + "'";

            // The text is matched as an exact ksbh or as a substring of the name. Single quotes
            // are doubled, so O'Neil is sent as O''Neil.
            if (ExamineeNumberBox.Text.Trim() != "") //考生编号姓名不为空时加入条件
            {
                string examineeNumber = ExamineeNumberBox.Text.Replace("'", "''");
                strSql += " and (a.ksbh='" + examineeNumber + "' or a.xm like '%" + examineeNumber + "%')";
            }
            // Within each college, exam type and major, the highest zf comes first, and px1 breaks
            // ties.
            strSql += "   order by a.bkyxsm,a.ksfsm,a.bkzydm,b.zf desc,px1";

            return strSql;
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// The handlers, Page_Load among them, are attached during Init, before base.OnInit, so
		/// they are in place before Load and the postback events are raised.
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
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.FilterOneRadio.CheckedChanged += new System.EventHandler(this.rdo1_CheckedChanged);
            this.FilterTwoRadio.CheckedChanged += new System.EventHandler(this.rdo2_CheckedChanged);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        #region 更换背景色
        /// <summary>
        /// 更换背景色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have an ItemIndex of -1, so only data rows get the
            // hover colors.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // The grid may have no LinkButton1 in a row, so the confirm prompt is added only when
            // the control is found.
            LinkButton lnk = (LinkButton)e.Item.FindControl("LinkButton1");
            if (lnk != null)
                lnk.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }
        #endregion 更换背景色

        #region 翻页设置
        /// <summary>
        /// 翻页设置
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // DataGrid gives a 0-based index. It is stored plus one so it matches the 1-based
            // value BindData reads.
            Session["Pageyxxzkssj_bs"] = e.NewPageIndex + 1;
            this.BindData();
        }
        #endregion 翻页设置

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindData();
        }

        private void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // The pager's index is already 1-based, so it is stored unchanged.
            Session["Pageyxxzkssj_bs"] = e.NewPageIndex;
            this.BindData();
        }
        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            //去掉标题连接上排序的标志向上(下)箭头
            for (int i = 0; i < dgData.Columns.Count; i++)
            {
                // The arrow images are removed from every header first, so only the clicked column
                // ends up showing one.
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "");
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }

            // Clicking the same column again appends " desc", so "zf" becomes "zf desc". A third
            // click compares "zf desc" with "zf", finds them different, and returns to ascending.
            if (Tools.IsNull(Session["Sortyxxzkssj_bs"], "").ToString() == e.SortExpression)
            {
                Session["Sortyxxzkssj_bs"] = Session["Sortyxxzkssj_bs"] + " desc";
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
                Session["Sortyxxzkssj_bs"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            // The stored page index is not reset, so the new sort order is shown on the same page
            // number.
            this.BindData();
        }
        #endregion 排序

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinds the college list from the session value.
			this.BindYx();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// The base name of the exported file; the .dbf extension is added in the download URL
			// further down.
			string fileName = "kssj";
			string strSql = " select a.ksbh as '考生编号',a.xm '考生姓名',";
			strSql +="证件类型=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),";
			strSql +="a.zjhm as '证件号码',";
			strSql +="a.csrq as '出生日期',";
			strSql +="民族=(select mz from dm_mz where mzm=a.mzm ),";
			strSql +="case when a.xbm='1' then '男' when a.xbm='2' then '女' end 性别,";
			strSql +="case when a.hfm='0' then '未婚' when a.hfm='1' then '己婚' end 婚否,";
			strSql +="case when a.xyjrm='1' then '军队在职干部' when a.xyjrm='2' then '军校学员' else '否' end 现役军人,";
			strSql +="政治面貌=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			strSql +="出生地=(select dmmc from dm_jg where dm=a.csdm),";
			strSql +="籍贯地=(select dmmc from dm_jg where dm=a.jgdm),";
			strSql +="户口所在地=(select dmmc from dm_jg where dm=a.hkszdm),";
			strSql +="档案所在地=(select dmmc from dm_jg where dm=a.daszdm),";
			strSql +="daszdw as '档案单位',";
			strSql +="daszdwdz as '档案地址',";
			strSql +="daszdwyzbm as '档案邮编',";
			strSql +="考生来源=(select ksly from dm_ksly_bs where kslym=a.kslym),";
			strSql +="工作单位性质=(select dwxz from dm_dwxz_bs where dwxzm=a.xxgzdwxz),";
			strSql +="xxgzdw as '工作单位',";
			strSql +="xxgzjl as '工作经历',";
			strSql +="jlcf as '奖励处分',";
			strSql +="jtcy as '家庭成员',";
			strSql +="fblwzz as '论文著作',";
			strSql +="xsxwdwm as '学士单位码',";
			strSql +="xsxwdw '学士单位',";
			strSql +="xsxwzymc as '学士专业',";
			strSql +="xsxwny as '学士年月',";
			strSql +="xsxwzsbh as '学士证书号',";
			strSql +="bkbydwmc as '本科单位',";
			strSql +="bkbyzymc as '本科专业',";
			strSql +="bkbyny as '本科年月',";
			strSql +="bkbyzsbh as '毕业证号',";
			strSql +="学习性质=(select dmmc from dm_bkxxxs_bs where dm=a.bkxxxs),";
			strSql +="ssxwdw as '硕士单位',";
			strSql +="ssxwzymc as '硕士专业',";
			strSql +="ssxwny as '硕士年月',";
			strSql +="ssxwzsbh as '学位证号',";
			strSql +="学位方式=(select xwfs from dm_xwfs_bs where xwfsm=a.ssxwfs),";
			strSql +="ssbydw as '毕业单位',";
			strSql +="ssbyzymc as '毕业专业',";
			strSql +="ssbyny as '毕业年月',";
			strSql +="ssbyzsbh as '毕业证号',";
			strSql +="学位=(select dmmc from dm_xwlx_bs where dm=a.xwm),";
			strSql +="学历=(select xl from dm_zhxl_bs where xlm=a.xlm),";
			strSql +="zcxh as '注册学号',";
			strSql +="dwmc as '单位名称',";
			strSql +="bkyxsmc as '报考院系',";
			strSql +="bkzymc as '报考专业',";
			strSql +="bkyjfxmc as '研究方向',";
			strSql +="bkbdxm as '博导姓名',";
			strSql +="博导属性=(select dssx from zs_bs_dsxx where dsbh=a.bkbdxm and yxsh=a.bkyxsm and zydm=a.bkzydm),";
			strSql +="考试方式=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),";
			strSql +="报考类别=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),";
			strSql +="专项计划=(select zxjh from dm_zxjh where zxjhm=a.zxjh),";
			strSql +="dxwpdw as '定委单位',";
			strSql +="wgymc as '外国语',";
			strSql +="wgycj as '外国语成绩',";
			strSql +="ywk1mc as '业务课一',";
			strSql +="ywk1cj as '成绩一',";
			strSql +="ywk2mc as '业务课二',";
			strSql +="ywk2cj as '成绩二',";
			strSql +="ywk3mc as '业务课三',";
			strSql +="ywk3cj as '成绩三',";
			strSql +="zf as '总分',";
			strSql +="txdz as '通讯地址',";
			strSql +="yzbm as '邮政编码',";
			strSql +="lxdh as '联系电话',";
			strSql +="yddh as '移动电话',";
			strSql +="dzxx as '电子信箱',";
			strSql +="入学时间=(select rxjj from zs_bs_rxjj where userid=a.userid)";
			// Uses the same tables, outer join and current-period limits as BiuldSQL, but selects
			// many more columns under Chinese headings.
			strSql +=" from zs_bbk a,v_zs_bs_cjk b where a.ksbh*=b.ksbh and a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";

            // These filters mirror BiuldSQL's, qualified with a. here. Both copies must change
            // together, or the export will not match the list on screen.
            if (CollegeList.SelectedValue != "") //院系没有选择的时候不加入筛选条件
				strSql +=" and a.bkyxsm='"+CollegeList.SelectedValue+"'";
            if (ExamTypeList.SelectedValue == "33")
                strSql += " and a.sxbj='1'";
            if (FilterTwoRadio.Checked)
                strSql += " and a.xlm='3' and left(a.xwm,1)='4' and a.ksfsm='11'";
            else if (ExamTypeList.SelectedValue == "11" || ExamTypeList.SelectedValue == "22" || ExamTypeList.SelectedValue == "23")
                strSql += " and a.ksfsm='" + ExamTypeList.SelectedValue + "'";

            if (ExamineeNumberBox.Text.Trim() != "") //考生编号姓名不为空时加入条件
			{
				string examineeNumber = ExamineeNumberBox.Text.Replace("'", "''");
				strSql +=" and (a.ksbh='"+examineeNumber+"' or a.xm like'%"+examineeNumber+"%')";
			}
            // The ordering matches the grid's query, except that the full ksbh replaces px1 as the
            // last key.
            strSql += "   order by a.bkyxsm,a.ksfsm,a.bkzydm,b.zf desc,a.ksbh";

			//如果放在Web站点中，必须是Web站点下的子目录
			string sSubDir = Guid.NewGuid().ToString("N");
			// Maps the relative folder under ../dbf to a physical path and passes it with the base
			// file name.
			DbFileMapDataSet dbMap = new DbFileMapDataSet(this.Server.MapPath("../dbf/" + sSubDir + "/"),fileName,DbFileMapDataSet.TableType.Access);
            DataSet ds = new Comm().GetList(strSql);
			string result = "";

			// On success, a script opens the relative URL of the produced file in a new window; on
			// failure, the user sees an error message instead.
			if(dbMap.Convert(ds))
			{
				result = "../dbf/"+sSubDir+"/"+fileName+".dbf";
				this.Response.Write("<script language=javascript>window.open('"+result+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		
		}

		/// <summary>
		/// Both radio buttons rebind straight away, so switching filters refreshes the grid without
		/// pressing search.
		/// </summary>
		private void rdo1_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void rdo2_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();

		}


		#endregion
	}
}
