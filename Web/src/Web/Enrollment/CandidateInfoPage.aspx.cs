/*
 * Lets a user filter candidate records by year, college, major and a name-or-number fragment, and
 * shows them in a paged, sortable grid. On first load, the year list is filled, then the college
 * list, then the major list, and then the grid. Each list's query reads the selection above it, so
 * this order matters. Every grid rebuild goes through BindData, which builds the SQL from the
 * current selections. BindData also reads the page number and sort expression, which the paging
 * and sort handlers keep in session state between postbacks.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Enrollment
{
	public class CandidateInfoPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.TextBox NameOrNumberTextBox;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request lets postbacks keep the user's selections and let
			// the event handlers decide what to rebind.
			if(!this.Page.IsPostBack)
			{
				this.BindNd();
				this.BindYx();
				this.BindZy();
				this.BindData();
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, turning
		/// O'Brien into O''Brien; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null?"":value.Replace("'","''");
		}

		#region 绑定年
		private void BindNd()
		{
			Comm comm=new Comm();	
			// The union merges years from both tables without duplicates, and sorting in
			// descending order puts the newest year first, so it is the selected value right after
			// binding.
			YearDropDown.DataSource=comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}
		#endregion

		#region 绑定院系
		private void BindYx()
		{
			// The session key must hold a value here, since ToString on a missing entry would
			// throw; a non-empty value limits the list to colleges matching it with LIKE.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();

			}
			else
			{
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			// Only the unrestricted list gets a leading item with an empty value, which BindZy and
			// BindData treat as no college filter.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")																			
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion 

		#region 绑定专业
		private void BindZy()
		{
			// Reads the year and college selections, so it must run after BindNd and BindYx; with
			// the empty college item selected, only majors whose college code matches an empty
			// string are listed.
			MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsh='"+SqlText(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));	

		}
		#endregion

		#region 数据绑定
		private void BindData()
		{	
			Comm comm=new Comm();
			string sql="";
			sql +="select a.ksbh,a.bmh,a.xm,case when xbm='1' then '男' else '女' end  xb,case when a.hfm='1' then '是' else '否' end hf,a.csrq,isnull(b.zzmm,'其他') zzmm,"; 
			sql +="isnull(c.xl,'其他') xl,isnull(d.xw,'其他') xw, isnull(e.mz,'其他') mz,isnull(f.yxmc,'其他') yxmc,";
			sql +="isnull(g.zymc,'其他') zymc,a.byny,a.xxgzdw,a.daszdw,a.lxdh,isnull(h.ssmc,'其他') daszss,isnull(i.ssmc,'其他') hkszss,";
			sql +="isnull(j.xyjrmc,'非军人') xyjrm,isnull(xsmc,'其他') yxmc,isnull(mc,'其他') zymc,isnull(m.yjfxmc,'其他') yjfx,";
			sql +="isnull(n.bklb,'其他') bklb,isnull(o.ksly,'其他') ksly,isnull(ksfs,'其他') ksfs,isnull(bmdmc,'其他') bmdmc,a.zjhm,";
			sql +="a.zzllm+' '+a.zzllmc as zzll,a.wgym+' '+a.wgymc as wgy,a.ywk1m+' '+a.ywk1mc as ywk1,a.ywk2m+' '+a.ywk2mc as ywk2,zxbz"; 
			sql +=" from zs_sbm a left join  dm_zzmm b on a.zzmmm=b.zzmmm left join dm_zhxl c on a.xlm=c.xlm"; 
			sql +=" left join dm_zhxw d on a.xwm=d.xwm left join dm_mz e on a.mzm=e.mzm left join dm_gdyxdw f";
			sql +=" on a.bydwm=f.yxdm left join zs_zyk g on a.byzydm=g.zydm left join zs_xzqh h on a.daszdwssm=h.qxdm";
			sql +=" left join zs_xzqh i on a.hkszdm=i.qxdm left join dm_xyjr j on a.xyjrm=j.xyjrdm  left join py_xs k on a.yxsm=k.xsbh";
			sql +=" left join py_zy l on a.bkzydm=l.zydm left join zs_ss_yjfx m on a.yjfxm=m.yjfxm and a.yxsm=m.yxsh and a.bkzydm=m.zydm";
			sql +=" left join dm_bklbm n on a.bklbm=n.bklbm left join dm_ksly o on a.kslym=o.kslym left join dm_ksfs p on a.ksfsm=p.ksfsm";
			sql +=" left join zs_dm_bmd q on a.bmddm=q.bmddm where 1=1 ";

			// Each filter is added only when its selection is non-empty, and "where 1=1" lets
			// every condition start with "and"; the trimmed text is matched as a substring of
			// either column.
			if(YearDropDown.SelectedValue!="")
				sql=sql+" and a.nd='"+SqlText(YearDropDown.SelectedValue)+"'";
			if(CollegeDropDown.SelectedValue!="")
				sql=sql+" and a.yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
			if(MajorDropDown.SelectedValue!="")
				sql=sql+" and a.bkzydm='"+SqlText(MajorDropDown.SelectedValue)+"'";
			if(NameOrNumberTextBox.Text!="")
				sql=sql+" and (a.bmh like '%"+SqlText(NameOrNumberTextBox.Text.Trim())+"%' or a.xm like '%"+SqlText(NameOrNumberTextBox.Text.Trim())+"%')";
			Session["sql"]=sql;
			DataSet ds=comm.GetList(sql);
			// Both the grid and the pager use 15 rows per page so their page counts agree; for
			// example, 31 rows gives 3 pages on each.
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The page number is shared through the session by both the grid pager and the
			// AspNetPager, stored as a one-based page number; with nothing stored the first page is
			// shown.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedyksxxqkb_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// An empty sort string leaves the rows in query order; the string is set by
			// dgData_SortCommand.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdyksxxqkb_ss"],"").ToString();
			// The grid's page index is zero-based, so stored page 3 shows grid page index 2.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedyksxxqkb_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page is past the end, for example page 5 after a filter leaves 2
				// pages, binding throws and the grid falls back to its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent also wires Page_Load to Load, so the page loads only through this
		/// call.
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Fills each of two row dropdowns, when the row contains it, with the full py_xs list,
		/// running one query per dropdown per row.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList droSSYX=(DropDownList)e.Item.FindControl("droSSYX1");
			if(droSSYX!=null)
			{
				droSSYX.DataSource=new Comm().GetList("select xsbh,xsmc from py_xs");
				droSSYX.DataTextField="xsmc";
				droSSYX.DataValueField="xsbh";
				droSSYX.DataBind();
			}
			droSSYX=(DropDownList)e.Item.FindControl("droSSYX");
			if(droSSYX!=null)
			{
				droSSYX.DataSource=new Comm().GetList("select xsbh,xsmc from py_xs");
				droSSYX.DataTextField="xsmc";
				droSSYX.DataValueField="xsbh";
				droSSYX.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have an ItemIndex of -1, so only data rows get the
			// hover highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';" ); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';" );
			}
			 LinkButton button=(LinkButton)e.Item.FindControl("LinkButton1");
			if(button!=null)
				button.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid reports a zero-based index, so adding 1 stores the same one-based number
			// the pager uses.
			Session["Pagedyksxxqkb_ss"]=e.NewPageIndex+1;
			this.BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored unchanged because it is already one-based.
			Session["Pagedyksxxqkb_ss"]=e.NewPageIndex;
			this.BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Strips every arrow image first, so at most one column shows an arrow after this
			// handler.
			for (int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// Clicking the same column again appends " desc", so "xm" becomes "xm desc"; a third
			// click no longer matches "xm" and returns to ascending order.
			if (Tools.IsNull(Session["Sortdyksxxqkb_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortdyksxxqkb_ss"]=Session["Sortdyksxxqkb_ss"]+" desc";
				for (int i=0;i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortdyksxxqkb_ss"]=e.SortExpression;

				for (int i=0;i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			this.BindData();			
		}

		private void YearDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the year rebuilds both dependent lists, but the grid keeps its old rows
			// until a search or page change calls BindData.
			this.BindYx();
			this.BindZy();
		}

		private void CollegeDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindZy();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// Stores the selected college's value and text together in session state.
			Session["yxdmmc"]=CollegeDropDown.SelectedValue+" "+CollegeDropDown.SelectedItem.Text;
			// The script key makes the window open at most once per response.
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dyksxxqkb_ss_print.aspx')</script>");
		}
	}
}
