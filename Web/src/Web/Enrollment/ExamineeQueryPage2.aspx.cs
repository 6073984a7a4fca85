/*
 * Lists examinee records from zs_sbm, joined to many code tables, in a paged and sortable grid,
 * filtered by year, college, major and a text match. On first load it fills the year list, then
 * the college and major lists that depend on it, and then runs the query. Page and sort state live
 * in the session keys "Pagesszkksk_ss" and "Sortsszkksk_ss". The grid, pager and header-click
 * handlers write these keys before calling BindData, which rebuilds the query and rebinds. Year
 * and college changes only refill the dependent lists.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework ;
using Wuqi.Webdiyer;


namespace Web.Enrollment
{
	/// <summary>
	/// Searches examinees by year, college, major and registration number or name, with paging and
	/// sorting kept in session state.
	/// </summary>
	public class ExamineeQueryPage2 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		
		protected Wuqi.Webdiyer.AspNetPager pager;
		
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		
		protected System.Web.UI.WebControls.TextBox RegNumberOrNameBox;
		
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		
		protected System.Web.UI.WebControls.DataGrid dgData;
		
		private void Page_Load(object sender, System.EventArgs e)
		{			
			if(!Page.IsPostBack)
			{
				// Years bind first because the college and major lists both filter on the selected
				// year.
				BindNd();
				BindYx();
				BindZy();
				BindData();
			}			
		}

		/// <summary>
		/// Doubles single quotes so a value can sit in a quoted SQL literal; null becomes an empty
		/// string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// The year list is the union of years from zs_sbm and zs_dwxx, newest first. No blank item
		/// is added, so after binding the first (latest) year is selected, and the college and
		/// major queries filter on it.
		/// </summary>
		private void BindNd()
		{
			//绑定年度
			YearDropDown.DataSource =new  Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}

		/// <summary>
		/// Reads Session["Zsgl_LoginUserYx"] with ToString, so that key must be set; a null value
		/// throws here. A non-empty value limits the list through LIKE to that college code, with
		/// no blank entry, so the user cannot clear the college filter.
		/// </summary>
		private void BindYx()
		{
			//绑定学校
			if (Session["Zsgl_LoginUserYx"].ToString() !="" )
			{
				CollegeDropDown.DataSource =new  Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource =new  Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
            // The blank entry is inserted after binding so it lands at index 0 with value "",
            // which BindData treats as no college filter.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		/// <summary>
		/// Depends on both the selected year and college, so it must run after BindNd and BindYx.
		/// </summary>
		private void BindZy()
		{
			//绑定专业
			MajorDropDown.DataSource =new  Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
            // The leading blank entry stands for any major; BindData adds no major condition while
            // it is selected.
            MajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
		}
	
		
		/// <summary>
		/// Builds the search SQL, loads the full result and pages and sorts it in memory. Left
		/// joins keep examinees whose codes have no match, and isnull shows those as '其他'. For
		/// example, xbm '1' becomes '男' and any other value '女'. The trailing "where 1=1" lets each
		/// optional filter start with " and".
		/// </summary>
		private void BindData()
		{
			//得到查询SQL
			string sql="";
			sql+="select a.ksbh,a.bmh,a.xm,case when xbm='1' then '男' else '女' end  xb,case when a.hfm='1' then '是' else '否' end hf,a.csrq,isnull(b.zzmm,'其他') zzmm,";
			sql+="isnull(c.xl,'其他') xl,isnull(d.xw,'其他') xw, isnull(e.mz,'其他') mz,isnull(f.yxmc,'其他') yxmc,";
			sql+="isnull(g.zymc,'其他') zymc,a.byny,a.xxgzdw,a.daszdw,a.lxdh,isnull(h.ssmc,'其他') daszss,isnull(i.ssmc,'其他') hkszss,";
			sql+="isnull(j.xyjrmc,'非军人') xyjrm,isnull(xsmc,'其他') yxmc,isnull(mc,'其他') zymc,isnull(m.yjfxmc,'其他') yjfx,";
			sql+="isnull(n.bklb,'其他') bklb,isnull(o.ksly,'其他') ksly,isnull(ksfs,'其他') ksfs,isnull(bmdmc,'其他') bmdmc,a.zjhm,";
			sql+="a.zzllm+' '+a.zzllmc as zzll,a.wgym+' '+a.wgymc as wgy,a.ywk1m+' '+a.ywk1mc as ywk1,a.ywk2m+' '+a.ywk2mc as ywk2,zxbz";
			sql+=" from zs_sbm a left join  dm_zzmm b on a.zzmmm=b.zzmmm left join dm_zhxl c on a.xlm=c.xlm";
			sql+=" left join dm_zhxw d on a.xwm=d.xwm left join dm_mz e on a.mzm=e.mzm left join dm_gdyxdw f";
			sql+=" on a.bydwm=f.yxdm left join zs_zyk g on a.byzydm=g.zydm left join zs_xzqh h on a.daszdwssm=h.qxdm";
			sql+=" left join zs_xzqh i on a.hkszdm=i.qxdm left join dm_xyjr j on a.xyjrm=j.xyjrdm  left join py_xs k on a.yxsm=k.xsbh";
			sql+=" left join py_zy l on a.bkzydm=l.zydm left join zs_ss_yjfx m on a.yjfxm=m.yjfxm and a.yxsm=m.yxsh and a.bkzydm=m.zydm";
			sql+=" left join dm_bklbm n on a.bklbm=n.bklbm left join dm_ksly o on a.kslym=o.kslym left join dm_ksfs p on a.ksfsm=p.ksfsm";
			sql+=" left join zs_dm_bmd q on a.bmddm=q.bmddm where 1=1 ";

			if(YearDropDown.SelectedValue != "")
				sql=sql + " and a.nd='" + SqlText(YearDropDown.SelectedValue) + "'";

			if(CollegeDropDown.SelectedValue != "")
				sql=sql + " and a.yxsm='" + SqlText(CollegeDropDown.SelectedValue) + "'";
			
			if(MajorDropDown.SelectedValue != "")
				sql=sql + " and a.bkzydm='" + SqlText(MajorDropDown.SelectedValue) + "'";

			// Matches the trimmed text anywhere in either registration number or name; the
			// emptiness test uses the untrimmed text, so spaces alone match every row.
			if(RegNumberOrNameBox.Text != "")
				sql=sql + " and (a.bmh like '%" + SqlText(RegNumberOrNameBox.Text.Trim()) + "%' or a.xm like '%" + SqlText(RegNumberOrNameBox.Text.Trim()) + "%')";

			// Saves the SQL, without sort or paging, in session for other requests.
			Session["sql"]=sql;
			// RecordCount is the full row count, because the query has no paging of its own.
			DataSet ds= new Comm().GetList(sql);

            // Both sizes must stay equal so that pager page N shows the same rows as grid index
            // N-1.
            dgData.PageSize = 15;
            pager.PageSize = 15;		
			pager.RecordCount =ds.Tables[0].Rows.Count;
			// The session page is 1-based, defaulting to 1; the grid below uses it minus one.
			pager.CurrentPageIndex =int.Parse(Tools.IsNull(Session["Pagesszkksk_ss"],"1").ToString());
			// The info line is HTML built from the pager's own count, page count, current page and
			// size.
			pager.CustomInfoText ="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>" ;
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>" ;
			pager.CustomInfoText+=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>" ;
			pager.CustomInfoText+=" 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
	
			// The session value is a DataView sort string such as "xm" or "xm desc"; an empty
			// string leaves rows in query order.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortsszkksk_ss"],"").ToString() ;
			// For example, a stored page 3 gives grid index 2, which shows rows 30 to 44 at 15 per
			// page.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagesszkksk_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;	
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stale page index beyond the new result throws on bind; this retries on the
				// last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are wired in InitializeComponent before base.OnInit, so they are in place
		/// before postback events are raised.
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
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.YearDropDown_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.CollegeDropDown_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			DropDownList droSSYX=(DropDownList)e.Item.FindControl("droSSYX1");
			if(droSSYX !=null)
			{
				droSSYX.DataSource =new  Comm().GetList("select xsbh,xsmc from py_xs");
				droSSYX.DataTextField="xsmc";
				droSSYX.DataValueField="xsbh";
				droSSYX.DataBind();
			}

			droSSYX=(DropDownList)e.Item.FindControl("droSSYX");
			if(droSSYX !=null)
			{
				droSSYX.DataSource =new  Comm().GetList("select xsbh,xsmc from py_xs");
				droSSYX.DataTextField="xsmc";
				droSSYX.DataValueField="xsbh";
				droSSYX.DataBind();
			}
		}

		/// <summary>
		/// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
		/// colour.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			LinkButton LinkButton1=(LinkButton)e.Item.FindControl("LinkButton1");
			// A row holding LinkButton1 asks for confirmation first; cancelling returns false and
			// stops the postback.
			if(LinkButton1 !=null)
				LinkButton1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{	
			// The grid's NewPageIndex is 0-based, so one is added to store the 1-based value
			// BindData expects.
			Session["Pagesszkksk_ss"]=e.NewPageIndex+1;	
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The stored page index is kept, so a narrower search can land past its last page;
			// BindData's retry then shows the last page.
			BindData();
		}		

		private void pager_PageChanged(Object src, PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is stored unchanged, matching the 1-based value that
			// BindData writes back to pager.CurrentPageIndex.
			Session["Pagesszkksk_ss"]=e.NewPageIndex;	
			BindData();
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{		
			// Arrow images are removed from every header first, so only the column sorted now
			// carries one.
			for(int i=0; i<dgData.Columns.Count; i++)
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");										

			// Same-column click appends " desc"; a further click differs and resets to ascending.
			if(Tools.IsNull(Session["Sortsszkksk_ss"],"").ToString()==e.SortExpression)
			{	
				Session["Sortsszkksk_ss"] = Session["Sortsszkksk_ss"]  + " desc" ;	
			
				for(int i=0; i<dgData.Columns.Count; i++)
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{						
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				
			}
			else
			{
				Session["Sortsszkksk_ss"]=e.SortExpression;											

				for(int i=0; i<dgData.Columns.Count; i++)
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{						
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}

			BindData();
		}

		/// <summary>
		/// Year change rebuilds colleges and majors but does not rerun the search.
		/// </summary>
		private void YearDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The college list is rebuilt before the major list, because the major query reads the
			// newly selected college.
			BindYx();
			BindZy();
		}

		/// <summary>
		/// Only the major list refreshes; results update on search.
		/// </summary>
		private void CollegeDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The year filter stays as selected, so only the majors of the chosen college in that
			// year are listed.
			BindZy();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
		}

	}
}
