/*
 * Shows admitted applicants that match the college, major and ksbh-range filters in a paged,
 * sortable grid, and passes the same query on to a print window. On the first request yxzydata
 * fills CollegeList, then zydata fills MajorList for the selected college, then binddata builds
 * the SQL and binds the grid. The paging, sort, search and print handlers each store their choice
 * in session and call binddata again. binddata restores the page from Session["Page_dyddtzs_bs"]
 * and the order from Session["Sort_dyddtzs_bs"]. It also saves its final SQL in
 * Session["ddrs_bs"], where the print page reads it.
 */
using System;
using System.Data;

namespace Web.Admissions
{
	public class DossierListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox ExamNoStart;
		protected System.Web.UI.WebControls.TextBox ExamNoEnd;
        protected System.Web.UI.WebControls.DropDownList CollegeList;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit DispatchDate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists are filled only on the first request, because on postback the controls keep
			// their items and selection. The order matters: zydata reads
			// CollegeList.SelectedValue, so colleges must be bound first.
			if (!Page.IsPostBack)
			{
                yxzydata();
				zydata();		
				binddata();
				
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' literal in the SQL strings
		/// built below; for example, O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlQuote(string value)
		{
			return value.Replace("'", "''");
		}

		/// <summary>
		/// When Session["Zsgl_LoginUserYx"] is non-empty, only colleges whose yxsh matches it
		/// through LIKE are listed and no blank entry is added, so the first match is the selected
		/// value. Otherwise all colleges are listed in yxsh order behind a blank "--请选择--" entry,
		/// whose empty value turns the college filter off.
		/// </summary>
		private void yxzydata()
		{
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                CollegeList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where   yxsh  like '"+SqlQuote(Session["Zsgl_LoginUserYx"].ToString())+"'").Tables[0].DefaultView;
                CollegeList.DataTextField = "yxmc";
                CollegeList.DataValueField = "yxsh";
                CollegeList.DataBind();
            }
            else
            {
                CollegeList.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
                CollegeList.DataTextField = "yxmc";
                CollegeList.DataValueField = "yxsh";
                CollegeList.DataBind();
            }
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                CollegeList.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--", ""));
		}

		/// <summary>
		/// Rebinds majors for the currently selected college. With the blank college entry, the
		/// query only matches rows whose yxsh is empty. The leading blank item keeps the major
		/// filter in binddata off by default.
		/// </summary>
		private void zydata()
		{				
			MajorList.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+SqlQuote(CollegeList.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorList.DataTextField = "zymc";
			MajorList.DataValueField = "zydm";
			MajorList.DataBind();
			MajorList.Items.Insert(0,new System.Web.UI.WebControls.ListItem("--请选择--",""));
		}

		private void binddata()
		{
			// The base query keeps rows with lqbj='1', joined to zs_bbk and zs_bs_yxsh. It limits
			// them to the rxjj and the sqrq window of the zs_bszsbmsz row whose currentxq is '1',
			// and fills the lookup columns through correlated subqueries.
			string strsql="select a.ksbh,zjhm,b.xm,b.xxgzdw,zymc=(select zymc from zs_bs_zydm where zydm=a.zydm and yxsh=b.bkyxsm),b.xmpy,b.csrq,"
				+"mz=(select mz from dm_mz where mzm=b.mzm),case xbm when '1' then '男' else '女' end xb,"
				+"bklb=(select bklb from dm_bklbm_bs where bklbm=b.bklbm),ksly=(select ksly from dm_ksly_bs where kslym=b.kslym),b.kslym,"
				+"case xyjrm when '0' then '否' else '是' end xyjr,zzmm=(select zzmm from dm_zzmm where zzmmm=b.zzmmm),b.zjhm,"
				+"case hfm when '0' then '否' else '是' end hf,b.ssbydw,b.ssbyzymc,xl=(select xl from dm_zhxl_bs where xlm=b.xlm),"
				+"b.ssbyny,b.daszdw,b.daszdwyzbm,b.daszdwdz,b.xxgzdw,b.txdz,a.zydm,bkzy=(select zymc from zs_bs_zydm where zydm=a.zydm and yxsh=a.yxsm),"
				+"ksfs=(select dmmc from dm_ksfs_bs where dm=b.ksfsm),lqzy=(select zymc from zs_bs_zydm where zydm=a.zydm and yxsh=a.yxsm),"
				+"b.lxdh,b.dzxx,lqlb=(select bklb from dm_bklbm_bs where bklbm=a.lqlbm),yxmc=(select yxmc from zs_bs_yxsh where yxsh=a.yxsm),"
                + "c.yjdz,c.yzbm,c.lxfs,c.zsfzr from zs_bs_lqb a left join zs_bbk b on a.ksbh=b.ksbh left join zs_bs_yxsh c on  b.bkyxsm=c.yxsh  where a.lqbj='1' and b.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and b.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
            // Only rows with lqlbm 11 or 24 are kept; each non-empty filter control then appends
            // one more AND condition.
            strsql = strsql + " and (lqlbm='11' or lqlbm='24')";
            if (CollegeList.SelectedValue != "")
				strsql=strsql+" and a.yxsm='"+SqlQuote(CollegeList.SelectedValue) +"'";
			if (MajorList.SelectedValue!="")
				strsql=strsql+" and a.zydm='"+SqlQuote(MajorList.SelectedValue) +"'";
			// The numeric check runs only when both ends are given. If either value is not a
			// number, or the start is greater than the end, a message is shown and the method
			// returns before Session["ddrs_bs"] or the grid is updated. For example, start 2005
			// with end 1999 fails the comparison, and start "abc" lands in the catch.
			if (ExamNoStart.Text!="" && ExamNoEnd.Text !="")
			{
				try
				{
					if (long.Parse(ExamNoStart.Text)>long.Parse(ExamNoEnd.Text))
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"开始编号不能大于结束编号！");
						return;
					}
				}
				catch
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请输入正确的考生编号!");
					return;
				}
			}

			// Each bound is appended as a quoted literal; a single bound alone is applied without
			// the numeric check above.
			if (ExamNoStart.Text!="")
				strsql=strsql+" and a.ksbh>='"+SqlQuote(ExamNoStart.Text)+"'";
			if (ExamNoEnd.Text!="")
				strsql=strsql+" and a.ksbh<='"+SqlQuote(ExamNoEnd.Text)+"'";								
			strsql=strsql+"  order by b.ksfsm,a.yxsm,a.ksbh ";
			// Saved here so the print page reruns exactly this filtered and ordered query.
			Session["ddrs_bs"]=strsql;
			DataSet myDS=new Admissions5.Component.Comm().GetList(strsql);
			dgData.PageSize=10;
			pager.PageSize=10;
			// RecordCount is the full row count. The grid receives the whole view plus a page
			// index, so every bind loads all matching rows.
			pager.RecordCount=myDS.Tables[0].Rows.Count;
            // The session keeps a one-based page index from the paging events; here it is read as
            // one-based for the pager and reduced by one for the grid.
            pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Page_dyddtzs_bs"], "1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
            // Sort text such as "xm desc" comes from dgData_SortCommand; an empty string keeps the
            // query's own order by b.ksfsm, a.yxsm, a.ksbh.
            myDS.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sort_dyddtzs_bs"],""  ).ToString();
            dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Page_dyddtzs_bs"], "1").ToString()) - 1;
			dgData.DataSource=myDS.Tables[0].DefaultView;
			// If the stored page is past the end, DataBind throws and the grid is rebound at its
			// last page. For example, page 5 is stored and a new filter yields 2 pages. The pager
			// text still shows the stored page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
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
			this.CollegeList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for the header, footer and pager rows, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// The grid's index is zero-based, so 1 is added to store it in the pager's one-based form;
		/// for example, NewPageIndex 2 is stored as 3.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
            Session["Page_dyddtzs_bs"] = e.NewPageIndex + 1;
			binddata();

		}

		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
            // The pager's index is already one-based and is stored unchanged.
            Session["Page_dyddtzs_bs"] = e.NewPageIndex;
			binddata();
		}

		/// <summary>
		/// Arrow images are first stripped from every header so that only the clicked column shows
		/// one. Clicking the column that matches the stored sort appends " desc" and a down arrow.
		/// A further click compares "xm desc" with "xm", finds them different and switches back to
		/// ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i =0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

            if (Admissions5.SystemFramework.Tools.IsNull(Session["Sort_dyddtzs_bs"], "").ToString() == e.SortExpression)
            {
                Session["Sort_dyddtzs_bs"] = Session["Sort_dyddtzs_bs"] + " desc";
				for (int i=0;i<dgData.Columns.Count;i++)	
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}

			}
			else
			{
                Session["Sort_dyddtzs_bs"] = e.SortExpression;
				for (int i=0;i<dgData.Columns.Count;i++)	
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				
			}

			binddata();
		}

		/// <summary>
		/// Only the major list is refreshed here; the grid changes on the next search.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			zydata();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			binddata();
		}

		/// <summary>
		/// binddata runs first so Session["ddrs_bs"] holds the query for the current filters. The
		/// print window is opened only when DispatchDate has text, and it reads both
		/// Session["ddrs_bs"] and Session["ddrq_bs"].
		/// </summary>
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
            binddata();
			if (DispatchDate.Text=="")
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"调档日期不能为空！");	
			else
			{
				Session["ddrq_bs"]=DispatchDate.Text;
				Page.RegisterStartupScript( "1","<script language=javascript>window.open('dyddtzs_bs_print.aspx')</script>");
			}
		}

		
	}
}
