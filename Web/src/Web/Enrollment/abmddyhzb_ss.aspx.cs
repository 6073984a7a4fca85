/*
 * Shows a summary of registration statistics for one year and one registration point, with paging,
 * column sorting and printing. On the first request the year list is filled first, then the point
 * list for that year, then the grid. The grid rows come from the stored procedure abmdhztjdy_ss,
 * called with the two selected values. The current page and the sort expression are kept in
 * Session, so each handler only updates Session and calls BindData again. Print runs the same
 * procedure and leaves the DataSet and both selections in Session for abmddyhzb_ss1.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.Component;

namespace Web.Enrollment
{
	/// <summary>
	///		abmddyhzb_ss 的摘要说明。
	/// </summary>
	public class abmddyhzb_ss : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.CheckBox chkSel;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList drpbmd;
		protected System.Web.UI.WebControls.DataGrid dgData;

		#region 页面加载初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				//绑定下拉
				BindNd();
				// The order matters: BindBmd reads the year that BindNd has just selected, and
				// BindData reads both lists.
				BindBmd();
				BindData();
			}
		}

		#region 绑定下拉
		//绑定年度
		private void BindNd()
		{
			// UNION removes duplicate years, and the newest year comes first. With no explicit
			// selection, that first item is the value that BindBmd and BindData read.
			drpnd.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		//绑定报名点
		private void BindBmd()
		{
			// Only points with at least one zs_sbm record in the selected year are listed. The
			// year is embedded in the SQL with its single quotes doubled.
			drpbmd.DataSource=new Comm().GetList("select bmdmc,bmddm from zs_dm_bmd where bmddm in (select distinct bmddm from zs_sbm where nd='"+drpnd.SelectedValue.Replace("'","''")+"' ) order by bmddm ").Tables[0].DefaultView;
			drpbmd.DataTextField="bmdmc";
			drpbmd.DataValueField="bmddm";
			drpbmd.DataBind();
			
		}

		#endregion
		#endregion


		#region 绑定数据
		
		private void BindData()
		{
			Comm bComm=new Comm();
			SqlParameter[] param=new SqlParameter[2];
			param[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			param[1]=new SqlParameter("@bmddm",SqlDbType.VarChar);
			param[0].Value=drpnd.SelectedValue;
			param[1].Value=drpbmd.SelectedValue;
			// An empty list gives an empty SelectedValue, which is passed to the procedure as the
			// parameter value.
			DataSet ds=bComm.ExecuteStored("abmdhztjdy_ss",param);
			//DataGrid绑定
			dgData.PageSize=15; //DataGrid中每页显示的条目数量
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// Session "dyfstgjcb_page" holds a 1-based page number. It defaults to 1 when it has
			// not been set.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["dyfstgjcb_page"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// An empty sort string leaves rows in procedure order. A stored value such as "xm
			// desc" sorts the view descending.
			ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["Sortdyfstgjcb_ss"],"").ToString();
			// DataGrid pages are 0-based, so a stored page of 3 becomes grid index 2.
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["dyfstgjcb_page"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// When the stored page no longer fits the data (for example after switching to a
				// year with fewer rows), the first DataBind throws. The grid is then moved to its
				// last page and bound again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}



		}

		#endregion

		#region DataGrid事件处理
		//鼠标经过，行样式改变
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0 )
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// FindControl returns null for items that have no LinkButton1, such as the header, so
			// the confirm prompt is attached only where the button exists.
			LinkButton btnLink=(LinkButton)e.Item.FindControl("LinkButton1");
			if(btnLink!=null)
				//删除前先客户端提示
				btnLink.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
			

		}
		//翻页时
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is 0-based. Adding 1 stores it in the 1-based form that
			// BindData expects.
			Session["dyfstgjcb_page"]=e.NewPageIndex+1;
			BindData();
		}
		#endregion

		#region 搜索
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//点击查询按钮时绑定
			BindData();
		}

		#endregion

		#region 自定义控件pager
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored unchanged in the same key that BindData reads as a
			// 1-based page.
			Session["dyfstgjcb_page"]=e.NewPageIndex;
			BindData();
		}

		#endregion
		#region 选择标题行排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//把各列头的标识清空
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				// Arrows are removed from every header first, so at most one column shows an arrow
				// after this handler runs.
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","");
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the same column twice turns "xm" into "xm desc". A third click no longer
			// matches, because "xm desc" differs from "xm", so the sort returns to ascending.
			if(Admissions5.SystemFramework.Tools.IsNull(Session["Sortdyfstgjcb_ss"],"").ToString()==e.SortExpression)
			{
				//原来有排序倒序排（升序改成降序）
				Session["Sortdyfstgjcb_ss"]=Session["Sortdyfstgjcb_ss"]+" desc";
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
				//原来没有排序按升序排
				Session["Sortdyfstgjcb_ss"]=e.SortExpression;

				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";					
						break;
					}
				
				}
			}
			// The grid is rebound so the new sort takes effect on the current page.
			BindData();	
		}

		#endregion


		#region 选择年度绑定报名点
		/// <summary>
		/// Changing the year only refreshes the point list. The grid keeps its old rows until a
		/// search or a page change.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//绑定报名单位
			BindBmd();
		}
		#endregion

		#region 打印
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			/*把数据集放到ds1的session里，在打印页面可传递ds的值，
							其他选择项也用session传递（nd）显示于页面
			*/

			Comm bComm=new Comm();
			SqlParameter[] param=new SqlParameter[2];
			param[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			param[1]=new SqlParameter("@bmddm",SqlDbType.VarChar);
			param[0].Value=drpnd.SelectedValue;
			param[1].Value=drpbmd.SelectedValue;
			DataSet ds=bComm.ExecuteStored("abmdhztjdy_ss",param);
			// The print page reads the data from the Session keys "ds_bmdhztj", "nd" and "bmd".
			Session["ds_bmdhztj"]=ds;
			Session["nd"]=drpnd.SelectedValue;
			Session["bmd"]=drpbmd.SelectedValue;
			// The startup script opens the print page in a new browser window after this response
			// loads.
			Page.RegisterStartupScript("1","<script language=javascript>window.open('abmddyhzb_ss1.aspx')</script>");


		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load handler and the control
			// events are attached before they can fire.
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
