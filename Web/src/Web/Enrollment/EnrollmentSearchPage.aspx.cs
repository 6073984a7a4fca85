/*
 * Lists records from zs_sbm for a chosen year in a paged, sortable DataGrid, narrowed by optional
 * department and major dropdowns and a name or number prefix. On first load the dropdowns are
 * filled in the order year, department, major, because each query reads the SelectedValue of the
 * list before it; the grid is bound after that. Page and sort state live in the session keys
 * Pagebmgl_ss (a 1-based page) and Sortbmgl_ss, which BindData reads on every bind. Queries are
 * built by string concatenation, with each value passed through SqlText.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
namespace Web.Enrollment
{
	public class EnrollmentSearchPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.DropDownList DepartmentList;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.TextBox EnrolleeSearchBox; 
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
		    // Runs only on the first request; on postbacks the dropdown items and selections come
		    // from view state.
		    if(!Page.IsPostBack)
			{				
				BindNd();
				BindYx();
				BindZy();
				BindData();
			}
		}

		private void BindNd()
		{
			// The union merges the years from both tables and drops duplicates; descending order
			// puts the newest year first, so it is selected after binding.
			YearList.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;	
			YearList.DataTextField="nd";
			YearList.DataValueField="nd";
			YearList.DataBind();		
		}

		private void BindYx()
		{
			// A user with a department value sees only the departments matching it through LIKE,
			// and gets no blank entry, so they cannot widen to all departments.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				DepartmentList.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(YearList.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField="yxmc";
				DepartmentList.DataValueField="yxsh";
				DepartmentList.DataBind();
			}
			else
			{
				DepartmentList.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(YearList.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField="yxmc";
				DepartmentList.DataValueField="yxsh";
				DepartmentList.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				DepartmentList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			// Reads DepartmentList.SelectedValue, so it must run after BindYx; when the blank
			// department is selected, an empty string is compared against yxsh.
			MajorList.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(YearList.SelectedValue)+"' and yxsh='"+SqlText(DepartmentList.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorList.DataTextField="zymc";
			MajorList.DataValueField="zydm";
			MajorList.DataBind();
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			// Names are looked up with correlated subqueries. For xb, an xbm of '1' gives 男 and
			// any other value, including null, gives 女. The "1=1" lets each later filter be
			// appended as " and ...".
			string Strsql="select a.bmh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm ),"+
				"case when xbm='1' then '男' else '女' end  xb,yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),"+
				"zymc=(select zymc from zs_ss_zydm where zydm=a.bkzydm AND yxsh=a.yxsm AND nd=a.nd),ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm)" +
				"  from  zs_sbm a where 1=1 and a.nd='"+SqlText(YearList.SelectedValue)+"'";

			if(DepartmentList.SelectedValue!="")
				Strsql=Strsql + " and a.yxsm='"+SqlText(DepartmentList.SelectedValue)+"'";
		
			if(MajorList.SelectedValue!="")
				Strsql=Strsql+" and a.bkzydm='"+SqlText(MajorList.SelectedValue)+"'";

			// Prefix match on name or number, with '%' joined on in SQL: the input 张 becomes a.xm
			// like '张'+'%'.
			if(EnrolleeSearchBox.Text!="")
				Strsql=Strsql+" and (a.xm like '"+SqlText(EnrolleeSearchBox.Text)+"'+'%' or a.bmh like '"+SqlText(EnrolleeSearchBox.Text)+"'+'%')";
			Strsql=Strsql+" order by a.bmh ";
			DataSet DS=new Comm().GetList(Strsql);
			dgData.PageSize=15;
			pager.PageSize=15;
			// The whole result is loaded and the DataGrid pages it in memory, so the record count
			// is simply the row count.
			pager.RecordCount=DS.Tables[0].Rows.Count;	
			// The session holds a 1-based page: a stored 3 gives pager page 3, and a grid index of
			// 2 further down.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagebmgl_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The stored sort string is applied to the view, for example "bmh desc"; an empty
			// string leaves the query's bmh order.
			DS.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortbmgl_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagebmgl_ss"],"1").ToString())-1;
			dgData.DataSource=DS.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page is past the end (fewer rows after filtering or a delete),
				// DataGrid throws on bind; retry on the last page. With zero rows PageCount is 0,
				// so the first page is used.
				dgData.CurrentPageIndex = Math.Max(0, dgData.PageCount-1);
				dgData.DataBind();
			}
		}

		/// <summary>
		/// Doubles single quotes so a value stays inside its quoted literal: O'Neil becomes
		/// O''Neil. Null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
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
			this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.DepartmentList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The key comes from the clicked row's index. The delete is limited to the selected
			// year and, for a user with a department value, to rows whose yxsm matches it.
			string keyValue=dgData.DataKeys[e.Item.ItemIndex].ToString();
			string sql="delete zs_sbm where bmh='"+SqlText(keyValue)+"' and nd='"+SqlText(YearList.SelectedValue)+"'";
			string userYx=Tools.IsNull(Session["Zsgl_LoginUserYx"],"").ToString();
			if(userYx!="")
				sql=sql+" and yxsm like '"+SqlText(userYx)+"'";
			new Comm().ExecuteSql(sql);
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Headers and footers have ItemIndex -1, so only data rows get the hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// If the user cancels the confirm, the handler returns false and the delete postback
			// does not happen.
			LinkButton button=(LinkButton)e.Item.FindControl("LinkButton1");
			if(button!=null)
			  button.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid index is 0-based, so 1 is added to keep the session value 1-based.
			Session["Pagebmgl_ss"]=e.NewPageIndex+1;		
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
				BindData();	
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("bmgladd_ss.aspx");
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's page number is stored unchanged, because it is the 1-based value that
			// BindData reads back.
			Session["Pagebmgl_ss"]=e.NewPageIndex;		
			BindData();	
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Removes every arrow image first, so only the clicked column shows one.
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the same column twice changes "bmh" to "bmh desc". A third click no longer
			// matches "bmh", so the sort returns to ascending.
			if(Tools.IsNull(Session["Sortbmgl_ss"],"").ToString() == e.SortExpression) 
			{
				Session["Sortbmgl_ss"]=Session["Sortbmgl_ss"] + " desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{	
				Session["Sortbmgl_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}	
				}	
			}
			BindData();
		}
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Both lists are filtered by year, so departments are refilled before majors. The grid
			// is not rebound until the next search.
			BindYx();
			BindZy();
		}
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors depend on the department, so only the major list is refilled.
			BindZy();
		}

	}
}
