/*
 * Lists records from a joined admissions query in a ten-row paged, sortable grid and passes the
 * same query to a print page. On first load, colleges are bound, then majors for the selected
 * college, then the grid. The paging, sorting, search and print handlers each call BindData.
 * BindData rebuilds the SQL from the dropdowns and exam-number boxes every time, and reads paging
 * and sort state from session keys that those handlers write. The print link stores that SQL and a
 * transfer date in session before opening the print page, which reads both.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Admissions
{
	public class ArchiveRequestPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;

		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox ExamNoStart;
		protected System.Web.UI.WebControls.TextBox ExamNoEnd;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected string sFileName;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit TransferDate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Dropdowns and grid are bound only on the first request; postbacks keep the controls'
			// posted state and rebind through the event handlers instead.
			if(!Page.IsPostBack)
			{
				Binddrop();

				BindData();
			}
		}
		private void Binddrop()
		{
			// Colleges must be bound before majors, because BindZy filters majors by
			// CollegeDropDown.SelectedValue.
			BindYx();

			BindZy();

		}

		private void BindYx()
		{
			// A non-empty session college limits the list to rows matching it through LIKE. An
			// empty one lists every college and puts a blank-valued prompt item first, and a blank
			// selection adds no college filter in BindData.
			if(Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				// Single quotes are doubled so the session value stays inside the SQL literal.
				CollegeDropDown.DataSource = new Admissions5.Component.Comm().GetList(@"select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource = new Admissions5.Component.Comm().GetList(@"select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			
			if(Session["Zsgl_LoginUserYx"].ToString() == "")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindZy()
		{
			// Lists only majors of the selected college; the prompt is inserted after binding so
			// it is always first, and its empty value means no major filter in BindData.
			MajorDropDown.DataSource = new Admissions5.Component.Comm().GetList(@"select zydm,zymc from zs_bs_zydm where yxsh='"+CollegeDropDown.SelectedValue.Replace("'","''")+@"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{
			// The query text is rebuilt on every call from the current filter controls, so paging
			// and sorting always follow the controls' present values.
			string sql = @"select a.ksbh,b.xm,ksfs=(select dmmc from dm_ksfs_bs where dm=b.ksfsm),";
			sql+=@"ksly=(select ksly from dm_ksly_bs where kslym=b.kslym),case when b.xbm='1' then '男' else '女' end xb,";
			sql+=@"(select yxmc from zs_bs_yxsh where yxsh=a.yxsm) yxmc,zymc=(select zymc from zs_bs_zydm where zydm=a.zydm and yxsh=a.yxsm),";
			sql+=@"lqds=(select top 1 dsxm from zs_bs_dsxx where dsbh=a.dsbh),";
			sql+=@"lqlb=(select bklb from dm_bklbm_bs where bklbm=a.lqlbm),";
			sql+=@"ksfs=(select dmmc from dm_ksfs_bs where dm=b.ksfsm),";
			sql+=@"b.xxgzdw,zzmm=(select zzmm from dm_zzmm where zzmmm=b.zzmmm),b.lxdh,b.dzxx,b.dxwpdw,";
			sql+=@"yjdz=(select yjdz from zs_bs_yxsh where yxsh=a.yxsm),";
			sql+=@"yzbm=(select ltrim(rtrim(yzbm)) from zs_bs_yxsh where yxsh=a.yxsm),";
			sql+=@"lxfs=(select lxfs from zs_bs_yxsh where yxsh=a.yxsm),";
			sql+=@"zsfzf=(select zsfzr from zs_bs_yxsh where yxsh=a.yxsm),";
			sql+=@"(select yxmc from zs_bs_yxsh where yxsh=a.yxsm) as yxmc1 from zs_bs_lqb a,zs_bbk b";
			// Fixed conditions are a.lqbj='1', the listed kslym or lqlbm codes, and rxjj plus an
			// sqrq window taken from the zs_bszsbmsz row whose currentxq is '1'.
			sql+=@" where a.ksbh=b.ksbh and (b.kslym in('11','12') or lqlbm='23' or lqlbm='12') and a.lqbj='1' and b.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' ) and b.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			// Each optional filter is added only when its control is non-empty, with quotes
			// doubled; exam numbers are bounded as quoted literals, inclusive at both ends.
			if(CollegeDropDown.SelectedValue!="")
				sql=sql+" and a.yxsm='"+CollegeDropDown.SelectedValue.Replace("'","''")+"'";
			if(MajorDropDown.SelectedValue!="")
				sql=sql+" and a.zydm='"+MajorDropDown.SelectedValue.Replace("'","''")+"'";
			if(ExamNoStart.Text!="")
				sql=sql+" and a.ksbh>='"+ExamNoStart.Text.Replace("'","''")+"'";
			if(ExamNoEnd.Text!="")
				sql=sql+" and a.ksbh<='"+ExamNoEnd.Text.Replace("'","''")+"'";
			sql+=  @"  order by b.ksfsm,a.yxsm,a.ksbh";
			// Stored before running so the print page can rerun exactly this query with the same
			// filters and order.
			Session["sprs_bs"] = sql;
			DataSet ds = new Admissions5.Component.Comm().GetList(sql);
			dgData.PageSize=10;
			pager.PageSize = 10;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// The session page number is 1-based and defaults to 1, and the grid index below is
			// the same value minus one; for example, a stored 3 gives pager page 3 and grid index
			// 2.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedysybx_bs"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// Sort expression saved by dgData_SortCommand, such as 'ksbh desc'; an empty one keeps
			// the SQL order.
			ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sortdysybx_bs"],"").ToString();
			this.dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedysybx_bs"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page is past the end, binding throws and the grid falls back to
				// its last page; for example, page 5 after a narrower search leaves 12 rows (2
				// pages).
				this.dgData.CurrentPageIndex=dgData.PageCount-1;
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
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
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
			// 为数据行添加鼠标悬停变色效果
			if(e.Item.ItemIndex >= 0 )
			{
				// Only data items get hover colours; header, footer and pager items have an
				// ItemIndex of -1.
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';" );
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';" );
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//加载指定的数据页。
			Session["Pagedysybx_bs"]=e.NewPageIndex+1;
			// The grid's page index is 0-based, so one is added to match the 1-based value
			// BindData reads.
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}


		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored as is, since BindData treats it as 1-based.
			Session["Pagedysybx_bs"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			int iI;
			for(iI=0 ; iI < dgData.Columns.Count;iI++)
			{
				// Arrow images are stripped from every header first so that only the column just
				// clicked shows one.
				dgData.Columns[iI].HeaderText=dgData.Columns[iI].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","");
				dgData.Columns[iI].HeaderText=dgData.Columns[iI].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the stored column again switches to descending, and any other click,
			// including one on a column stored as descending, starts ascending; for example,
			// clicking ksbh three times gives 'ksbh', 'ksbh desc', 'ksbh'.
			if(Admissions5.SystemFramework.Tools.IsNull(Session["Sortdysybx_bs"],"").ToString()==e.SortExpression)
			{
				Session["Sortdysybx_bs"] =e.SortExpression+" desc";
				for(iI=0 ; iI < dgData.Columns.Count;iI++)
				{
					if(dgData.Columns[iI].SortExpression==e.SortExpression)
					{
						dgData.Columns[iI].HeaderText=dgData.Columns[iI].HeaderText+ "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortdysybx_bs"] =e.SortExpression;
				for(iI=0 ; iI < dgData.Columns.Count;iI++)
				{
					if(dgData.Columns[iI].SortExpression==e.SortExpression)
					{
						dgData.Columns[iI].HeaderText=dgData.Columns[iI].HeaderText+ "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// The print page formats this date, so printing is refused without it.
			if(TransferDate.Text==string.Empty)
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage (this,"调档日期不能为空！");
				return;
			}
			// Rebinding refreshes Session["sprs_bs"] with the current filters before the print
			// page reads it.
			BindData();
			Session["ddrq_bs"]=TransferDate.Text;

			// The print page opens in a new window on the client after this response and reads
			// both session values stored above.
			this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('dyxsbxb_bs_print.aspx')</script>");			
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinds colleges, then majors for the newly selected college.
			BindYx();
			
			BindZy();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			// Only majors are refreshed; the grid keeps its rows until a search or another handler
			// calls BindData.
			BindZy();
		}
	}
}
