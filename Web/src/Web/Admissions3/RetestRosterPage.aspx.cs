/*
 * Lists retest scores for one admissions year as a paged, sortable grid, filtered by college,
 * major, exam method, a research filter and an ID or name search. On first load the year, college,
 * major and exam-method lists are filled in that order, because each query reads the value
 * selected in the list before it. Then BindData builds the SQL and binds the result. Every filter
 * or paging event rebinds through BindData. The current page, the sort expression and the last
 * query are kept in session, so they survive postbacks and later requests.
 */
namespace Web.Admissions3
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;
	using Admissions5.Component;
	
	public class RetestRosterPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox BsTotalBox;
		protected System.Web.UI.WebControls.TextBox BsCountBox;
		protected System.Web.UI.WebControls.TextBox MsTotalBox;
		protected System.Web.UI.WebControls.TextBox MsCountBox;
		protected System.Web.UI.WebControls.TextBox AdmissionMethodBox;
		protected System.Web.UI.WebControls.TextBox KyTotalBox;
		protected System.Web.UI.WebControls.TextBox KyCountBox;
		protected System.Web.UI.WebControls.TextBox KyScoreBox;
		protected System.Web.UI.WebControls.TextBox KyStudentBox;
		protected System.Web.UI.WebControls.TextBox TlCountBox;
		protected System.Web.UI.WebControls.TextBox BzTotalBox;
		protected System.Web.UI.WebControls.TextBox TlStudentBox;
		protected System.Web.UI.WebControls.TextBox BzBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TlTotalBox;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.RadioButton SortByScoreRadio;
		protected System.Web.UI.WebControls.RadioButton ShowSpecialRadio;
		protected System.Web.UI.WebControls.RadioButton ResearchFilterRadio;
		protected System.Web.UI.WebControls.CheckBox ConfirmCheckBox;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.DropDownList ExamMethodDropDown;
		protected System.Web.UI.WebControls.RadioButton ShowAllRadio;
		protected System.Web.UI.WebControls.TextBox ExamineeIdBox;



		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so every handler, Load included, is
		/// attached before the page raises those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.ExamMethodDropDown.SelectedIndexChanged += new System.EventHandler(this.drpksfs_SelectedIndexChanged);
			this.ShowSpecialRadio.CheckedChanged += new System.EventHandler(this.rdo3_CheckedChanged);
			this.ResearchFilterRadio.CheckedChanged += new System.EventHandler(this.rdo4_CheckedChanged);
			this.SortByScoreRadio.CheckedChanged += new System.EventHandler(this.rdo1_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.ShowAllRadio.CheckedChanged += new System.EventHandler(this.rdo2_CheckedChanged);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Lists and grid are bound only on the first GET. On postbacks the controls keep their
		/// state from view state, and the event handlers decide what to rebind.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}
		}

		/// <summary>
		/// The order matters: BindYx reads the selected year and BindZy reads the selected college.
		/// Binding them in another order would filter by stale or empty values.
		/// </summary>
		private void BindDrop()
		{
			this.BindNd();//绑定年度
			this.BindYx();//绑定院系
			this.BindZy();//绑定专业
			//绑定考试方式
			ExamMethodDropDown.DataSource = new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			ExamMethodDropDown.DataTextField="ksfs";
			ExamMethodDropDown.DataValueField="ksfsm";
			ExamMethodDropDown.DataBind();
			// The blank-valued "全部" entry at index 0 makes BindData skip the exam-method filter.
			ExamMethodDropDown.Items.Insert(0,new ListItem("全部",""));
		}
		private void BindNd()
		{
			// Years from both tables are merged and sorted descending. Since nothing is selected
			// after binding, SelectedValue gives the first, most recent year.
			YearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}
		private void BindYx()
		{
			// Reading this session key requires it to be set; a missing key makes ToString throw.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// With a session value, the colleges are narrowed by a LIKE match on it. No blank
				// prompt is added, so the first allowed college is selected and BindData always
				// filters by it.
				this.CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				this.CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			// Only an unrestricted user gets the blank prompt, whose empty value means "all
			// colleges" in BindData.
			if(Session["Zsgl_LoginUserYx"].ToString() == "")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// 绑定专业
		/// </summary>
		private void BindZy()
		{
			// Majors depend on both the year and the college. With the blank college selected, the
			// query looks for yxsh equal to the empty string.
			this.MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and yxsh='"+CollegeDropDown.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			// The blank-valued prompt means "all majors", so BindData adds no major filter.
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			// The query is a union of two branches wrapped as derived table c. The first branch
			// takes rows with fsbj='1' whose ksfsm is not '22'. The second takes ksfsm='22' rows
			// without the fsbj test.
			string sql = "select * from((";
			sql+= "select a.ksbh,";
			// The name is turned into an HTML link that opens the registration view for the row's
			// bmh. The raw name is escaped for &, < and > first, so a name cannot break the
			// markup.
			sql+="'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			sql+="+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,";
			sql+="xsmc=(select top 1  xsmc from py_xs where xsbh=a.yxsm),";
			sql+="bkzy=(select top 1 mc from py_zy where zydm=a.bkzydm),";
			sql+="b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf, ";
			// px and px1 exist only for ordering. First-branch rows get px '1' and the last five
			// characters of ksbh. For example, ksbh ending "34567" gives px1 "34567".
			sql+="'1' px,";
			sql+="right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,";
			// xm1 keeps the plain name; the ID/name search matches on it rather than on the HTML
			// link in xm.
			sql+="a.xm as xm1,";
			sql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm) ";
			sql+=" from zs_sbm a,v_zs_ss_cjk b ";
			// The *= join keeps registrants without a score row in v_zs_ss_cjk; their score
			// columns come back null.
			sql+="where a.ksbh*=b.ksbh and a.nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and fsbj='1'";
			if(CollegeDropDown.SelectedValue!="")
				sql += " and a.yxsm='"+CollegeDropDown.SelectedValue.Replace("'","''")+"'";
			if(MajorDropDown.SelectedValue!="")
				sql += " and a.bkzydm='"+MajorDropDown.SelectedValue.Replace("'","''")+"'";
			sql+=" and a.ksfsm<>'22')";
			sql+=" union ";
			sql+="(select a.ksbh,";
			sql+="'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			sql+="+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,";
			sql+="xsmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),";
			sql+="bkzy=(select top 1 mc from py_zy where zydm=a.bkzydm),";
			sql+="b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf,";
			// Second-branch rows get px '0', and px1 is '1' plus the last four characters of ksbh.
			// For example, ksbh ending "34567" gives "14567". When sorting by score, these rows
			// come before px '1' rows within a college.
			sql+="'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,";
			sql+="a.xm as xm1,";
			sql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm)";
			sql+=" from zs_sbm a,v_zs_ss_cjk b ";
			sql+="where a.ksbh*=b.ksbh";
			if(CollegeDropDown.SelectedValue!="")
				sql += " and a.yxsm='"+CollegeDropDown.SelectedValue.Replace("'","''")+"'";
			if(MajorDropDown.SelectedValue!="")
				sql += " and a.bkzydm='"+MajorDropDown.SelectedValue.Replace("'","''")+"'";
			// "where 1=1" lets each optional filter below start with " and" whether or not any
			// filter came before it.
			sql+=" and a.nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and  a.ksfsm='22')) c where 1=1";
			if(ResearchFilterRadio.Checked)//复试面试
				sql+=" and (c.xlm='3' or c.xlm='4' or c.kslym='6') and c.ksfsm<>'25'";
			if(ExamMethodDropDown.SelectedValue!="")//考试方式搜索
				sql+=" and c.ksfsm='"+ExamMethodDropDown.SelectedValue.Replace("'","''")+"'";

			if(ExamineeIdBox.Text.Trim() != "")//编号搜索
				sql+=" and (c.ksbh='"+ExamineeIdBox.Text.Replace("'","''")+"' or c.xm1 like'%"+ExamineeIdBox.Text.Replace("'","''")+"%')";
			// Both orders group by college. The score order also puts px '0' rows first, then
			// groups by exam method and major, and breaks ties in the descending total by px1.
			if(SortByScoreRadio.Checked)
				sql += "   order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.zf desc,c.px1";
			else
				sql += "  order by  c.yxsm,c.bkzydm,c.zf desc";
			// The finished query is kept in session, where any later request of this user can read
			// it.
			Session["sql"] = sql;
			DataSet ds = new Comm().GetList(sql);

			dgData.PageSize=15;
			pager.PageSize=15;
			// The whole result is loaded and counted, and the grid pages it in memory. With
			// PageSize 15, 31 rows give 3 pages.
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// The session page is one-based and defaults to 1. The grid's zero-based index below
			// subtracts 1 from the same value.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["PageFsmdcx_ss"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
		
			 // The session sort expression reorders only the loaded rows, on top of the SQL ORDER
			 // BY. An empty expression leaves the SQL order.
			 ds.Tables[0].DefaultView.Sort =  Admissions5.SystemFramework.Tools.IsNull(Session["SortFsmdcx_ss"],"").ToString();
			dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["PageFsmdcx_ss"],"1").ToString()) - 1;			
			dgData.DataSource=ds.Tables[0].DefaultView;
			// DataGrid throws if CurrentPageIndex is beyond its page count, for example when a
			// stored page 5 meets a filtered result of 2 pages. The catch then rebinds on the last
			// page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have index -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex >= 0)//鼠标经过显示颜色
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's index is zero-based and the session value is one-based, so grid page 2 is
			// stored as 3.
			Session["PageFsmdcx_ss"] = e.NewPageIndex + 1;
			this.BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The script navigates to the page's own path without its query string. The new GET is
			// not a postback, so Page_Load rebinds everything, while the page and sort values stay
			// in session.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors depend on the college, so they are rebound before the data.
			this.BindZy();
			this.BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}
		#region 页面移动
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored as is; BindData treats it as one-based.
			Session["PageFsmdcx_ss"] = e.NewPageIndex;
			this.BindData();
		}
		#endregion
		#region 排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images are stripped from every header first, so only the clicked column shows
			// one.
			for(int i=0;i<this.dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// Clicking the stored expression again appends " desc". For example, "zf" becomes "zf
			// desc". A third click no longer matches "zf desc", so it goes back to ascending "zf".
			if(Admissions5.SystemFramework.Tools.IsNull(Session["SortFsmdcx_ss"],"").ToString() == e.SortExpression)
			{
				Session["SortFsmdcx_ss"] = Session["SortFsmdcx_ss"]+" desc";
				for(int i=0;i<this.dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["SortFsmdcx_ss"] = e.SortExpression;
				for(int i=0;i<this.dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			this.BindData();
		}
		#endregion
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new year changes the college and major lists, so all three are rebound in
			// dependency order.
			this.BindYx();
			this.BindZy();
			this.BindData();
		}

		private void rdo3_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void rdo4_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}
	
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			this.BindData();
			// The report title is built from the year and either the selected college's name or a
			// general all-colleges title, then kept in session.
			if(CollegeDropDown.SelectedValue!="")
				Session["zsnd"]=YearDropDown.SelectedValue+"年" + CollegeDropDown.SelectedItem.Text.Trim()+"复试成绩名册";
			else
				Session["zsnd"]=YearDropDown.SelectedValue+"年各院系复试成绩名册";
			// BindData runs first, so Session["sql"] holds the query for the current filters when
			// the new window opens.
			this.RegisterStartupScript("1","<script language=javascript>window.open('dyfscjmc_ss1.aspx')</script>");

		}
		/// <summary>
		/// 导出(2005.8.26修改符合该页的查询要求，相应的按业务、按考生编号，总分排序)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// The file name is fixed, so every export writes to the same file.
			string filename="fsmdcx";
			string sql = "";
			sql+="select 年度,考生报名号,考生编号,考生姓名,证件类型,证件号码,出生日期,民族,籍贯所在地,性别,婚否,";
			sql+="政治面貌,户口所在地,户口地址,工作单位,通迅地址,邮政编码,联系电话,电子信箱,毕业年月,最后学历,";
			sql+="最后学位,毕业学校,毕业专业,考生来源,报考类别,档案单位,档案地址,档案邮编,报考单位,报考专业码,";
			sql+="报考专业,研究方向码,研究方向,考试方式,报考院系,现役军人码,专项计划,政治理论,成绩1,外国语名称,";
			sql+="成绩2,业务课一,成绩3,业务课二,成绩4,总分 ";
			sql+="from((";
			sql+="select a.nd as '年度',";
			sql+="a.bmh as '考生报名号',";
			sql+="a.ksbh as '考生编号',";
			sql+="a.xm '考生姓名',";
			sql+="证件类型=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),";
			sql+="a.zjhm as '证件号码',";
			sql+="a.csrq as '出生日期',";
			sql+="民族=(select mz from dm_mz where mzm=a.mzm ),";
			sql+="籍贯所在地=(select dmmc from dm_jg where dm=a.jgszdm),";
			sql+="case when a.xbm='1' then '男' when a.xbm='2' then '女' end 性别,";
			sql+="case when a.hfm='0' then '未婚' when a.hfm='1' then '己婚' end 婚否,";
			sql+="政治面貌=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			sql+="户口所在地=(select dmmc from dm_jg where dm=a.hkszdm),";
			sql+="a.hkszdxxdz as '户口地址',";
			sql+="a.xxgzdw as '工作单位',";
			sql+="a.txdz as '通迅地址',";
			sql+="a.yzbm as '邮政编码',";
			sql+="a.lxdh as '联系电话',";
			sql+="a.dzxx as '电子信箱',";
			sql+="a.byny as '毕业年月',";
			sql+="最后学历=(select xl from dm_zhxl where xlm=a.xlm),";
			sql+="最后学位=(select xw from dm_zhxw where xwm=a.xwm),";
			sql+="a.bydwmc as '毕业学校',";
			sql+="a.byzymc as '毕业专业',";
			sql+="考生来源=(select ksly from dm_ksly where kslym=a.kslym),";
			sql+="报考类别=(select bklb from dm_bklbm where bklbm=a.bklbm),";
			sql+="a.daszdw as '档案单位',";
			sql+="a.daszdwdz '档案地址',";
			sql+="a.daszdwyzbm as '档案邮编',";
			sql+="报考单位=(select yxmc from dm_gdyxdw where yxdm=a.bkdwdm),";
			sql+="a.bkzydm as '报考专业码',";
			sql+="报考专业=(select mc from py_zy where zydm=a.bkzydm),";
			sql+="a.yjfxm as 研究方向码,";
			sql+="研究方向=(select yjfxmc from zs_ss_yjfx where yjfxm=a.yjfxm and yxsh=a.yxsm and zydm=a.bkzydm),";
			sql+="考试方式=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			sql+="报考院系=(select xsmc from py_xs where xsbh=a.yxsm),";
			sql+="case when isnull(a.xyjrm,'0')='1' then '是' else '否' end '现役军人码',";
			sql+="专项计划=(select zxjh from dm_zxjh where zxjhm=a.zxjh),";
			sql+="a.zzllmc as '政治理论',";
			sql+="isnull(b.zzllcj,'0') as '成绩1',";
			sql+="a.wgymc as '外国语名称',";
			sql+="isnull(b.wgycj,'0') as '成绩2',";
			sql+="a.ywk1mc as '业务课一',";
			sql+="isnull(b.ywk1cj,'0') as '成绩3',";
			sql+="a.ywk2mc as '业务课二',";
			sql+="isnull(b.ywk2cj,'0') as '成绩4',";
			sql+="isnull(b.zf,'0') as '总分',";
			sql+="'1' px,";
			sql+="right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.yxsm,a.bkzydm";
			sql+=" from zs_sbm a,v_zs_ss_cjk b ";
			// Unlike BindData, this branch uses an inner join, so registrants without a score row
			// are left out. Missing individual scores show as '0' through isnull.
			sql+="where a.ksbh=b.ksbh and a.nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and fsbj='1'";
			if(CollegeDropDown.SelectedValue!="")
				sql += " and a.yxsm='"+CollegeDropDown.SelectedValue.Replace("'","''")+"'";
			if(MajorDropDown.SelectedValue!="")
				sql += " and a.bkzydm='"+MajorDropDown.SelectedValue.Replace("'","''")+"'";
			sql+=" and a.ksfsm<>'22')";
			sql+=" union ";
			sql+="(select a.nd as '年度',";
			sql+="a.bmh as '考生报名号',";
			sql+="a.ksbh as '考生编号',";
			sql+="a.xm '考生姓名',";
			sql+="证件类型=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),";
			sql+="a.zjhm as '证件号码',";
			sql+="a.csrq as '出生日期',";
			sql+="民族=(select mz from dm_mz where mzm=a.mzm ),";
			sql+="籍贯所在地=(select dmmc from dm_jg where dm=a.jgszdm),";
			sql+="case when a.xbm='1' then '男' when a.xbm='2' then '女' end 性别,";
			sql+="case when a.hfm='0' then '未婚' when a.hfm='1' then '己婚' end 婚否,";
			sql+="政治面貌=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			sql+="户口所在地=(select dmmc from dm_jg where dm=a.hkszdm),";
			sql+="a.hkszdxxdz as '户口地址',";
			sql+="a.xxgzdw as '工作单位',";
			sql+="a.txdz as '通迅地址',";
			sql+="a.yzbm as '邮政编码',";
			sql+="a.lxdh as '联系电话',";
			sql+="a.dzxx as '电子信箱',";
			sql+="a.byny as '毕业年月',";
			sql+="最后学历=(select xl from dm_zhxl where xlm=a.xlm),";
			sql+="最后学位=(select xw from dm_zhxw where xwm=a.xwm),";
			sql+="a.bydwmc as '毕业学校',";
			sql+="a.byzymc as '毕业专业',";
			sql+="考生来源=(select ksly from dm_ksly where kslym=a.kslym),";
			sql+="报考类别=(select bklb from dm_bklbm where bklbm=a.bklbm),";
			sql+="a.daszdw as '档案单位',";
			sql+="a.daszdwdz '档案地址',";
			sql+="a.daszdwyzbm as '档案邮编',";
			sql+="报考单位=(select yxmc from dm_gdyxdw where yxdm=a.bkdwdm),";
			sql+="a.bkzydm as '报考专业码',";
			sql+="报考专业=(select mc from py_zy where zydm=a.bkzydm),";
			sql+="a.yjfxm as 研究方向码,";
			sql+="研究方向=(select yjfxmc from zs_ss_yjfx where yjfxm=a.yjfxm and yxsh=a.yxsm and zydm=a.bkzydm),";
			sql+="考试方式=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			sql+="报考院系=(select xsmc from py_xs where xsbh=a.yxsm),";
			sql+="case when isnull(a.xyjrm,'0')='1' then '是' else '否' end '现役军人码',";
			sql+="专项计划=(select zxjh from dm_zxjh where zxjhm=a.zxjh),";
			sql+="a.zzllmc as '政治理论',";
			sql+="isnull(b.zzllcj,'0') as '成绩1',";
			sql+="a.wgymc as '外国语名称',";
			sql+="isnull(b.wgycj,'0') as '成绩2',";
			sql+="a.ywk1mc as '业务课一',";
			sql+="isnull(b.ywk1cj,'0') as '成绩3',";
			sql+="a.ywk2mc as '业务课二',";
			sql+="isnull(b.ywk2cj,'0') as '成绩4',";
			sql+="isnull(b.zf,'0') as '总分',";
			sql+="'0' px,";
			// Same px/px1 scheme as BindData, so the export follows the grid's grouping.
			sql+="'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.yxsm,a.bkzydm";
			sql+=" from zs_sbm a,v_zs_ss_cjk b ";
			sql+="where a.ksbh*=b.ksbh";
			if(CollegeDropDown.SelectedValue!="")
				sql += " and a.yxsm='"+CollegeDropDown.SelectedValue.Replace("'","''")+"'";
			if(MajorDropDown.SelectedValue!="")
				sql += " and a.bkzydm='"+MajorDropDown.SelectedValue.Replace("'","''")+"'";
			sql+=" and a.nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and  a.ksfsm='22')) c where 1=1";
			if(ResearchFilterRadio.Checked)//复试面试
				sql+=" and (c.xlm='3' or c.xlm='4' or c.kslym='6') and c.ksfsm<>'25'";
			if(ExamMethodDropDown.SelectedValue!="")//考试方式搜索
				sql+=" and c.ksfsm='"+ExamMethodDropDown.SelectedValue.Replace("'","''")+"'";

			if(ExamineeIdBox.Text.Trim() != "")//编号搜索
				sql+=" and (c.ksbh='"+ExamineeIdBox.Text.Replace("'","''")+"' or c.xm like'%"+ExamineeIdBox.Text.Replace("'","''")+"%')";
			if(SortByScoreRadio.Checked)
				sql += "   order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.总分 desc,c.px1";
			else
				sql += "  order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.px1";
			SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),filename,SystemFramework.DbFileMapDataSet.TableType.FoxPro);
			DataSet ds = new Comm().GetList(sql);
			string FileName="";
			// On success the generated file is opened in a new window; on failure a message is
			// shown and nothing is opened.
			if(dbMap.Convert(ds))
			{
				FileName="../dbf/"+filename+".dbf";
				Response.Write("<script language=javascript>window.open('"+FileName+"')</script>");
			}
			else 
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");

		}
		private void rdo1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Rebinds the roster with the current filters.
			this.BindData();
		}

		private void rdo2_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

	}
}
