/*
 * Shows a paged, sortable grid of per-major statistics for an admission year chosen from a
 * drop-down, with the figures coming from the stored procedure azytjqkb_ss_proc. Every bind
 * re-runs the procedure and reads the current page and sort expression back from session keys, so
 * the grid and pager handlers only update those keys and then call BindData again. The print link
 * stores the chosen year in Session["nd"] and opens dyzytjb_ss_print.aspx, which reads that key to
 * build the same report for printing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5;
using Admissions5.Component;
using Admissions5.Common;
using Admissions5.SystemFramework;

namespace Web.Enrollment
{
	public class AdmissionStatisticsPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected string sFileName;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(this.Page.IsPostBack == false)
			{
				// Runs only on the first request: the year list has to be filled before BindData
				// reads YearDropDown.SelectedValue. On postbacks the lists keep their view state
				// and the event handlers rebind.
				BindNd();
				BindData();
			}
		}

		private void BindNd()
		{
			// The UNION merges and de-duplicates the years found in both tables, and sorting
			// descending puts the latest year first, so that year is selected until the user picks
			// another.
			YearDropDown.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}

		private void BindData()
		{
			Comm comm = new Comm();
			SqlParameter[] parameters={new SqlParameter("@nd",SqlDbType.VarChar)};
			// The drop-down's value is the filter; if the list has no rows, the procedure is
			// called with an empty year.
			parameters[0].Value=YearDropDown.SelectedValue;

			DataSet ds=comm.ExecuteStored("azytjqkb_ss_proc",parameters);

			dgData.PageSize=15;
			pager.PageSize=15;
			// RecordCount must be set before the info text reads PageCount. For example, 40 rows
			// at 15 per page give 3 pages.
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session key holds a 1-based page number and defaults to 1 when missing.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedyzytjb_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// The stored sort is either a column expression or that expression plus " desc"; an
			// empty string leaves the procedure's row order.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdyzytjb_ss"],"").ToString();

			// The DataGrid counts pages from 0, so a stored page 3 becomes index 2.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagedyzytjb_ss"],"1").ToString()) - 1;

			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If binding fails, for example because the stored page is beyond the last page
				// for a year with fewer rows, the grid drops back to its last page and binds
				// again.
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
			//鼠标经过时，行变色
			if(e.Item.ItemIndex>=0)
			{
				// ItemIndex is -1 for header, footer and pager items, so only data rows get the
				// hover colours.
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}

			//删除时的确认信息
			LinkButton lnbDelete = (LinkButton)e.Item.FindControl("LinkButton1");
			// Only grids whose template contains a LinkButton1 get the delete confirmation; in
			// other grids FindControl returns null.
			if (lnbDelete != null)
				lnbDelete.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')"); 
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index, so 1 is added to keep the session value 1-based.
			Session["Pagedyzytjb_ss"]=e.NewPageIndex+1;
			BindData();
		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored unchanged, because the session key already holds it in
			// this 1-based form.
			Session["Pagedyzytjb_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for (int i=0;i<dgData.Columns.Count;i++)
			{
				// Clears the arrow images from every header first, so that at most one column
				// shows an arrow after this handler runs.
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// This toggles the sort direction. A first click on a column stores "zymc", a second
			// click stores "zymc desc", and a third click no longer matches "zymc", so it goes
			// back to ascending.
			if(Tools.IsNull(Session["Sortdyzytjb_ss"],"").ToString()==e.SortExpression)
			{
				//相同字段
				Session["Sortdyzytjb_ss"]=Session["Sortdyzytjb_ss"]+" desc";
				//设首字缀为下箭头
				for (int i=0;i<dgData.Columns.Count;i++)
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
				//不同字段时
				Session["Sortdyzytjb_ss"]=e.SortExpression;
				//设首字缀为上箭头
				for (int i=0;i<dgData.Columns.Count;i++)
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


		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// Hands the selected year to the print page, which reads Session["nd"] and fails if
			// the key is missing.
			Session["nd"]=YearDropDown.SelectedValue;

			// Registered as a startup script, so the new window opens in the browser when this
			// postback's response loads.
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dyzytjb_ss_print.aspx')</script>");
		}
		
	}


}
