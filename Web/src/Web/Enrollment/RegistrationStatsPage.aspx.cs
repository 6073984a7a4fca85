/*
 * Shows a paged, sortable grid of the rows a stored procedure returns for the year picked in a
 * dropdown, and can open a print page for that year. The year list is filled on first load, then
 * BindData runs the procedure and binds its first table. Each search, page change or sort click
 * calls BindData again. The current page and sort expression are kept in session, so they survive
 * postbacks and BindData reads them back on each call.
 */
namespace Web.Enrollment
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Wuqi.Webdiyer;
	using Admissions5.Common;
	using Admissions5.SystemFramework;


	public class RegistrationStatsPage : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected string sFileName;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)  
			{
				// The year list must be bound before BindData, which reads its selected value;
				// with no explicit selection the first year, the newest, is used.
				this.BindNd();
				this.BindData();
			}
		}

		private void BindNd()
		{
			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			// UNION merges the years from both tables without duplicates, and the list is ordered
			// newest first.
			DataSet ds=comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc");
			this.drpnd.DataSource=ds.Tables[0].DefaultView;
			this.drpnd.DataTextField="nd";
			this.drpnd.DataValueField="nd";
			this.drpnd.DataBind();
			
		}

		private void BindData()
		{
			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			SqlParameter[] parameters = {
					new SqlParameter("@nd", SqlDbType.VarChar)};
			parameters[0].Value = drpnd.SelectedValue;
			DataSet ds=comm.ExecuteStored("abmdtjqkb_ss_proc",parameters);
			// Grid and pager share one page size so the pager's page numbers line up with the
			// grid's pages.
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session holds a 1-based page number and defaults to 1. The pager shows it as is,
			// and the grid below subtracts 1: a stored 3 selects grid index 2, which is rows 30 to
			// 44.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedybmdtjb_ss"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>" ;
			pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>" + " 当前页："+"<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>" + " 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>"+"条记录";
			// The view is sorted before the grid pages it, so a sort covers all rows; an empty
			// string keeps the procedure's order.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdybmdtjb_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedybmdtjb_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored page past the end makes DataBind throw, and the grid then drops to its
				// last page. For example, page 5 when a new year yields 40 rows (3 pages) becomes
				// index 2.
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		


		#endregion

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have index -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton btnD=(LinkButton)e.Item.FindControl("LinkButton1");
			if(btnD!=null) btnD.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's own pager gives a 0-based index, so 1 is added to match the 1-based value
			// BindData expects.
			Session["Pagedybmdtjb_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, PageChangedEventArgs e) 
		{
			// AspNetPager indexes are already 1-based, so they are stored unchanged.
			Session["Pagedybmdtjb_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrows are stripped from every header first, so afterwards only the clicked column
			// shows one.
			for (int ii=0;ii<dgData.Columns.Count;ii++)
				dgData.Columns[ii].HeaderText=dgData.Columns[ii].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// A second click on the column stored as ascending turns it descending. Any other
			// click restarts ascending, so 'xm', then 'xm' again gives 'xm desc', and a third
			// click gives 'xm'.
			if(Tools.IsNull(Session["Sortdybmdtjb_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortdybmdtjb_ss"]=Session["Sortdybmdtjb_ss"]+" desc";
				for (int ii=0;ii<dgData.Columns.Count;ii++)
				{
					if (dgData.Columns[ii].SortExpression==e.SortExpression)
					{
						dgData.Columns[ii].HeaderText+="<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortdybmdtjb_ss"]=e.SortExpression;
				for (int ii=0;ii<dgData.Columns.Count;ii++)
				{
					if (dgData.Columns[ii].SortExpression==e.SortExpression)
					{
						dgData.Columns[ii].HeaderText+="<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// The year goes into session before the startup script, sent with this response, opens
			// the print page in a new window.
			Session["nd"]=this.drpnd.SelectedValue;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dybmdtjb_ss_print.aspx')</script>");
		}
	}

}
