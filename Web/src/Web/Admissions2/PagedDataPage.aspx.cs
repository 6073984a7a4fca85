/*
 * Shows ten paged tables from a single stored-procedure result, one DataGrid and one AspNetPager
 * per table, paired by number. Each pair n shows table n-1 of the DataSet and keeps its current
 * page in the session key "Pagesjhd" followed by n. Page_Load binds all ten pairs on every
 * request, including postbacks. When the user pages a grid or its pager, the handler first writes
 * the new page to that pair's session key. It then rebinds only that pair, so the session value is
 * the state that each rebind reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;

namespace Web.Admissions2
{
	/// <summary>
	/// The page keeps no paging state in fields; each pair's page survives postbacks only through
	/// its session key.
	/// </summary>
	public class PagedDataPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// dgData1 to dgData10 pair with pager1 to pager10 by the digit in their names, and each
		/// pair is bound by the case of BindData with the same number.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected Wuqi.Webdiyer.AspNetPager pager2;
		protected System.Web.UI.WebControls.DataGrid dgData3;
		protected Wuqi.Webdiyer.AspNetPager pager3;
		protected System.Web.UI.WebControls.DataGrid dgData4;
		protected Wuqi.Webdiyer.AspNetPager pager4;
		protected System.Web.UI.WebControls.DataGrid dgData5;
		protected Wuqi.Webdiyer.AspNetPager pager5;
		protected System.Web.UI.WebControls.DataGrid dgData6;
		protected Wuqi.Webdiyer.AspNetPager pager6;
		protected System.Web.UI.WebControls.DataGrid dgData7;
		protected Wuqi.Webdiyer.AspNetPager pager7;
		protected System.Web.UI.WebControls.DataGrid dgData8;
		protected Wuqi.Webdiyer.AspNetPager pager8;
		protected System.Web.UI.WebControls.DataGrid dgData9;
		protected Wuqi.Webdiyer.AspNetPager pager9;
		protected System.Web.UI.WebControls.DataGrid dgData10;
		protected Wuqi.Webdiyer.AspNetPager pager10;
		/// <summary>
		/// dgData2 is declared after the others, but it still pairs with pager2, table 1 and
		/// session key Pagesjhd2.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData2;

		/// <summary>
		/// There is no postback check, so every request runs the stored procedure ten times. On a
		/// paging postback, Load comes before the change event, so the grid is first bound with the
		/// old session page. The handler then binds it again with the new page.
		/// </summary>
		void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			for( int i=1; i <11; i++ )
				this.BindData( i );
		}

		/// <summary>
		/// The argument selects the grid/pager pair to bind. Each call fetches the whole DataSet
		/// again and uses only one table from it.
		/// </summary>
		private void BindData( int columns )
		{
			// The procedure takes no inputs, so every call gets the same unfiltered result.
			SqlParameter[] parms = new SqlParameter[]{};

			// The DataSet must hold at least as many tables as the case number used. Case n reads
			// Tables[n-1], and a missing table throws before anything is bound.
			DataSet ds = new Admissions5.Component.Comm().ExecuteStored( "p_kmcjjd_bs_proc", parms );

			// All ten cases do the same steps with different indexes. There is no default, so a
			// value outside 1–10 still runs the query but binds nothing.
			switch( columns)
			{
				case 1:
					// The grid and the pager both use a page size of 10, so a pager page number
					// and a grid index point at the same ten rows.
					dgData1.DataSource = ds.Tables[0].DefaultView;
					dgData1.PageSize = 10;
					pager1.PageSize = 10;
					// The record count is the full row count of the table, and the pager's page
					// count follows from it. For example, 23 rows at 10 per page gives 3 pages.
					pager1.RecordCount = ds.Tables[0].Rows.Count;
					// The session holds a page number that counts from 1, and "1" is the fallback
					// passed to Tools.IsNull. int.Parse runs outside the try below, so a stored
					// value that is not an integer makes BindData throw.
					pager1.CurrentPageIndex = int.Parse( Tools.IsNull( Session["Pagesjhd1"], "1" ).ToString() );					
					// The info text is built after RecordCount and PageSize are set, because the
					// page count read on the next line comes from them. The text is raw HTML
					// showing total records, page count, current page and rows per page.
					pager1.CustomInfoText = "记录总数：<font color='blue'><b>" + pager1.RecordCount.ToString() + "</b></font>";
					pager1.CustomInfoText += " 总页数：<font color='blue'><b>" + pager1.PageCount.ToString() + "</b></font>";           
					pager1.CustomInfoText += " 当前页：<font color='red'><b>" + pager1.CurrentPageIndex.ToString() + "</b></font>";
					pager1.CustomInfoText += " 每页：<font color='blue'><b>" + pager1.PageSize.ToString() + "</b></font>条记录";  
					// The grid counts pages from 0, so session page 3 becomes grid index 2.
					dgData1.CurrentPageIndex =  int.Parse( Tools.IsNull( Session["Pagesjhd1"], "1" ).ToString()) - 1 ;
					dgData1.DataSource = ds.Tables[0].DefaultView;
					// A stored page beyond the data, for example session 5 with 23 rows (grid
					// index 4, valid 0 to 2), makes DataBind throw. The catch then shows the last
					// page instead. It retries once, so a second failure propagates. The pager
					// index, the info text and the session value are not changed there, so they
					// keep the requested number.
					try
					{
						dgData1.DataBind();			
					}
					catch
					{
						dgData1.CurrentPageIndex = dgData1.PageCount - 1;
						dgData1.DataBind();
					}
					break;

				// Same steps as case 1, using table index 1 and session key Pagesjhd2.
				case 2:
					dgData2.DataSource = ds.Tables[1].DefaultView;
					dgData2.PageSize = 10;
					pager2.PageSize = 10;
					pager2.RecordCount = ds.Tables[1].Rows.Count;
					pager2.CurrentPageIndex = int.Parse( Tools.IsNull( Session["Pagesjhd2"], "1" ).ToString() );					
					pager2.CustomInfoText = "记录总数：<font color='blue'><b>" + pager2.RecordCount.ToString() + "</b></font>";
					pager2.CustomInfoText += " 总页数：<font color='blue'><b>" + pager2.PageCount.ToString() + "</b></font>";           
					pager2.CustomInfoText += " 当前页：<font color='red'><b>" + pager2.CurrentPageIndex.ToString() + "</b></font>";
					pager2.CustomInfoText += " 每页：<font color='blue'><b>" + pager2.PageSize.ToString() + "</b></font>条记录";  
					dgData2.CurrentPageIndex =  int.Parse( Tools.IsNull( Session["Pagesjhd2"], "1" ).ToString()) - 1 ;
					dgData2.DataSource = ds.Tables[1].DefaultView;
					try
					{
						dgData2.DataBind();			
					}
					catch
					{
						dgData2.CurrentPageIndex = dgData2.PageCount - 1;
						dgData2.DataBind();
					}
					break;

				// Same steps as case 1, using table index 2 and session key Pagesjhd3.
				case 3:
					dgData3.DataSource = ds.Tables[2].DefaultView;
					dgData3.PageSize = 10;
					pager3.PageSize = 10;
					pager3.RecordCount = ds.Tables[2].Rows.Count;
					pager3.CurrentPageIndex = int.Parse( Tools.IsNull( Session["Pagesjhd3"], "1" ).ToString() );					
					pager3.CustomInfoText = "记录总数：<font color='blue'><b>" + pager3.RecordCount.ToString() + "</b></font>";
					pager3.CustomInfoText += " 总页数：<font color='blue'><b>" + pager3.PageCount.ToString() + "</b></font>";           
					pager3.CustomInfoText += " 当前页：<font color='red'><b>" + pager3.CurrentPageIndex.ToString() + "</b></font>";
					pager3.CustomInfoText += " 每页：<font color='blue'><b>" + pager3.PageSize.ToString() + "</b></font>条记录";  
					dgData3.CurrentPageIndex =  int.Parse( Tools.IsNull( Session["Pagesjhd3"], "1" ).ToString()) - 1 ;
					dgData3.DataSource = ds.Tables[2].DefaultView;
					try
					{
						dgData3.DataBind();			
					}
					catch
					{
						dgData3.CurrentPageIndex = dgData3.PageCount - 1;
						dgData3.DataBind();
					}
					break;

				case 4:
					dgData4.DataSource = ds.Tables[3].DefaultView;
					dgData4.PageSize = 10;
					pager4.PageSize = 10;
					pager4.RecordCount = ds.Tables[3].Rows.Count;
					pager4.CurrentPageIndex = int.Parse( Tools.IsNull( Session["Pagesjhd4"], "1" ).ToString() );					
					pager4.CustomInfoText = "记录总数：<font color='blue'><b>" + pager4.RecordCount.ToString() + "</b></font>";
					pager4.CustomInfoText += " 总页数：<font color='blue'><b>" + pager4.PageCount.ToString() + "</b></font>";           
					pager4.CustomInfoText += " 当前页：<font color='red'><b>" + pager4.CurrentPageIndex.ToString() + "</b></font>";
					pager4.CustomInfoText += " 每页：<font color='blue'><b>" + pager4.PageSize.ToString() + "</b></font>条记录";  
					dgData4.CurrentPageIndex =  int.Parse( Tools.IsNull( Session["Pagesjhd4"], "1" ).ToString()) - 1 ;
					dgData4.DataSource = ds.Tables[3].DefaultView;
					try
					{
						dgData4.DataBind();			
					}
					catch
					{
						dgData4.CurrentPageIndex = dgData4.PageCount - 1;
						dgData4.DataBind();
					}
					break;

				// Same steps as case 1, using table index 4 and session key Pagesjhd5.
				case 5:
					dgData5.DataSource = ds.Tables[4].DefaultView;
					dgData5.PageSize = 10;
					pager5.PageSize = 10;
					pager5.RecordCount = ds.Tables[4].Rows.Count;
					pager5.CurrentPageIndex = int.Parse( Tools.IsNull( Session["Pagesjhd5"], "1" ).ToString() );					
					pager5.CustomInfoText = "记录总数：<font color='blue'><b>" + pager5.RecordCount.ToString() + "</b></font>";
					pager5.CustomInfoText += " 总页数：<font color='blue'><b>" + pager5.PageCount.ToString() + "</b></font>";           
					pager5.CustomInfoText += " 当前页：<font color='red'><b>" + pager5.CurrentPageIndex.ToString() + "</b></font>";
					pager5.CustomInfoText += " 每页：<font color='blue'><b>" + pager5.PageSize.ToString() + "</b></font>条记录";  
					dgData5.CurrentPageIndex =  int.Parse( Tools.IsNull( Session["Pagesjhd5"], "1" ).ToString()) - 1 ;
					dgData5.DataSource = ds.Tables[4].DefaultView;
					try
					{
						dgData5.DataBind();			
					}
					catch
					{
						dgData5.CurrentPageIndex = dgData5.PageCount - 1;
						dgData5.DataBind();
					}
					break;

				case 6:
					dgData6.DataSource = ds.Tables[5].DefaultView;
					dgData6.PageSize = 10;
					pager6.PageSize = 10;
					pager6.RecordCount = ds.Tables[5].Rows.Count;
					pager6.CurrentPageIndex = int.Parse( Tools.IsNull( Session["Pagesjhd6"], "1" ).ToString() );					
					pager6.CustomInfoText = "记录总数：<font color='blue'><b>" + pager6.RecordCount.ToString() + "</b></font>";
					pager6.CustomInfoText += " 总页数：<font color='blue'><b>" + pager6.PageCount.ToString() + "</b></font>";           
					pager6.CustomInfoText += " 当前页：<font color='red'><b>" + pager6.CurrentPageIndex.ToString() + "</b></font>";
					pager6.CustomInfoText += " 每页：<font color='blue'><b>" + pager6.PageSize.ToString() + "</b></font>条记录";  
					dgData6.CurrentPageIndex =  int.Parse( Tools.IsNull( Session["Pagesjhd6"], "1" ).ToString()) - 1 ;
					dgData6.DataSource = ds.Tables[5].DefaultView;
					try
					{
						dgData6.DataBind();			
					}
					catch
					{
						dgData6.CurrentPageIndex = dgData6.PageCount - 1;
						dgData6.DataBind();
					}
					break;

				case 7:
					dgData7.DataSource = ds.Tables[6].DefaultView;
					dgData7.PageSize = 10;
					pager7.PageSize = 10;
					pager7.RecordCount = ds.Tables[6].Rows.Count;
					pager7.CurrentPageIndex = int.Parse( Tools.IsNull( Session["Pagesjhd7"], "1" ).ToString() );					
					pager7.CustomInfoText = "记录总数：<font color='blue'><b>" + pager7.RecordCount.ToString() + "</b></font>";
					pager7.CustomInfoText += " 总页数：<font color='blue'><b>" + pager7.PageCount.ToString() + "</b></font>";           
					pager7.CustomInfoText += " 当前页：<font color='red'><b>" + pager7.CurrentPageIndex.ToString() + "</b></font>";
					pager7.CustomInfoText += " 每页：<font color='blue'><b>" + pager7.PageSize.ToString() + "</b></font>条记录";  
					dgData7.CurrentPageIndex =  int.Parse( Tools.IsNull( Session["Pagesjhd7"], "1" ).ToString()) - 1 ;
					dgData7.DataSource = ds.Tables[6].DefaultView;
					try
					{
						dgData7.DataBind();			
					}
					catch
					{
						dgData7.CurrentPageIndex = dgData7.PageCount - 1;
						dgData7.DataBind();
					}
					break;

				// Same steps as case 1, using table index 7 and session key Pagesjhd8.
				case 8:
					dgData8.DataSource = ds.Tables[7].DefaultView;
					dgData8.PageSize = 10;
					pager8.PageSize = 10;
					pager8.RecordCount = ds.Tables[7].Rows.Count;
					pager8.CurrentPageIndex = int.Parse( Tools.IsNull( Session["Pagesjhd8"], "1" ).ToString() );					
					pager8.CustomInfoText = "记录总数：<font color='blue'><b>" + pager8.RecordCount.ToString() + "</b></font>";
					pager8.CustomInfoText += " 总页数：<font color='blue'><b>" + pager8.PageCount.ToString() + "</b></font>";           
					pager8.CustomInfoText += " 当前页：<font color='red'><b>" + pager8.CurrentPageIndex.ToString() + "</b></font>";
					pager8.CustomInfoText += " 每页：<font color='blue'><b>" + pager8.PageSize.ToString() + "</b></font>条记录";  
					dgData8.CurrentPageIndex =  int.Parse( Tools.IsNull( Session["Pagesjhd8"], "1" ).ToString()) - 1 ;
					dgData8.DataSource = ds.Tables[7].DefaultView;
					try
					{
						dgData8.DataBind();			
					}
					catch
					{
						dgData8.CurrentPageIndex = dgData8.PageCount - 1;
						dgData8.DataBind();
					}
					break;
				case 9:
					dgData9.DataSource = ds.Tables[8].DefaultView;
					dgData9.PageSize = 10;
					pager9.PageSize = 10;
					pager9.RecordCount = ds.Tables[8].Rows.Count;
					pager9.CurrentPageIndex = int.Parse( Tools.IsNull( Session["Pagesjhd9"], "1" ).ToString() );					
					pager9.CustomInfoText = "记录总数：<font color='blue'><b>" + pager9.RecordCount.ToString() + "</b></font>";
					pager9.CustomInfoText += " 总页数：<font color='blue'><b>" + pager9.PageCount.ToString() + "</b></font>";           
					pager9.CustomInfoText += " 当前页：<font color='red'><b>" + pager9.CurrentPageIndex.ToString() + "</b></font>";
					pager9.CustomInfoText += " 每页：<font color='blue'><b>" + pager9.PageSize.ToString() + "</b></font>条记录";  
					dgData9.CurrentPageIndex =  int.Parse( Tools.IsNull( Session["Pagesjhd9"], "1" ).ToString()) - 1 ;
					dgData9.DataSource = ds.Tables[8].DefaultView;
					try
					{
						dgData9.DataBind();			
					}
					catch
					{
						dgData9.CurrentPageIndex = dgData9.PageCount - 1;
						dgData9.DataBind();
					}
					break;

				// Case 10 reads the last table, Tables[9], so the DataSet must have at least ten
				// tables for Page_Load to finish.
				case 10:
					dgData10.DataSource = ds.Tables[9].DefaultView;
					dgData10.PageSize = 10;
					pager10.PageSize = 10;
					pager10.RecordCount = ds.Tables[9].Rows.Count;
					pager10.CurrentPageIndex = int.Parse( Tools.IsNull( Session["Pagesjhd10"], "1" ).ToString() );					
					pager10.CustomInfoText = "记录总数：<font color='blue'><b>" + pager10.RecordCount.ToString() + "</b></font>";
					pager10.CustomInfoText += " 总页数：<font color='blue'><b>" + pager10.PageCount.ToString() + "</b></font>";           
					pager10.CustomInfoText += " 当前页：<font color='red'><b>" + pager10.CurrentPageIndex.ToString() + "</b></font>";
					pager10.CustomInfoText += " 每页：<font color='blue'><b>" + pager10.PageSize.ToString() + "</b></font>条记录";  
					dgData10.CurrentPageIndex =  int.Parse( Tools.IsNull( Session["Pagesjhd10"], "1" ).ToString()) - 1 ;
					dgData10.DataSource = ds.Tables[9].DefaultView;
					try
					{
						dgData10.DataBind();			
					}
					catch
					{
						dgData10.CurrentPageIndex = dgData10.PageCount - 1;
						dgData10.DataBind();
					}
					break;
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// The handlers are attached during Init, through InitializeComponent, so the Load handler
		/// and all twenty paging handlers are in place before the page raises Load and the postback
		/// events.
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
			this.dgData1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData1_PageIndexChanged);
			this.pager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager1_PageChanged);
			this.dgData2.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData2_PageIndexChanged);
			this.pager2.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager2_PageChanged);
			this.dgData3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData3_PageIndexChanged);
			this.pager3.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager3_PageChanged);
			this.dgData4.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData4_PageIndexChanged);
			this.pager4.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager4_PageChanged);
			this.dgData5.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData5_PageIndexChanged);
			this.pager5.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager5_PageChanged);
			this.dgData6.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData6_PageIndexChanged);
			this.pager6.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager6_PageChanged);
			this.dgData7.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData7_PageIndexChanged);
			this.pager7.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager7_PageChanged);
			this.dgData8.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData8_PageIndexChanged);
			this.pager8.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager8_PageChanged);
			this.dgData9.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData9_PageIndexChanged);
			this.pager9.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager9_PageChanged);
			this.dgData10.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData10_PageIndexChanged);
			this.pager10.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager10_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		
		}
		#endregion

		#region 事件消息响应处理器

		/// <summary>
		/// 1,2,3。。。。10项所有分页事件响应处理器
		/// </summary>
		private void pager1_PageChanged(object src, PageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd1"]=e.NewPageIndex;

			// The pager reports pages counting from 1, so its NewPageIndex is stored unchanged.
			// This bind runs after Page_Load has already bound every grid, and it redraws pair 1
			// with the new page.
			this.BindData( 1 );
		}

		/// <summary>
		/// The grid's own paging event writes the same session key as pager1, so whichever control
		/// changed last decides the page. The value is the grid's NewPageIndex plus 1, because
		/// BindData reads it as a page number counting from 1.
		/// </summary>
		private void dgData1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd1"]=e.NewPageIndex + 1;

			this.BindData( 1 );
		}

		/// <summary>
		/// Same pattern as the dgData1 handler for pair 2: the grid's 0-based index plus one goes
		/// into Pagesjhd2, and then table 1 is bound again.
		/// </summary>
		private void dgData2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd2"]=e.NewPageIndex + 1;

			this.BindData( 2 );
		}

		/// <summary>
		/// Shares Pagesjhd2 with dgData2's handler, so whichever control was used last decides the
		/// page that pair 2 shows.
		/// </summary>
		private void pager2_PageChanged(object src, PageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd2"]=e.NewPageIndex;

			this.BindData( 2 );
		}

		private void dgData3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd3"]=e.NewPageIndex + 1;

			this.BindData( 3 );
		}

		private void pager3_PageChanged(object src, PageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd3"]=e.NewPageIndex;

			this.BindData( 3 );
		}

		/// <summary>
		/// The grid index plus one gives a page counting from 1. For example, NewPageIndex 0 stores
		/// 1, which BindData turns back into grid index 0.
		/// </summary>
		private void dgData4_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd4"]=e.NewPageIndex + 1;

			this.BindData( 4 );
		}

		private void pager4_PageChanged(object src, PageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd4"]=e.NewPageIndex;

			this.BindData( 4 );
		}

		/// <summary>
		/// The order of handlers in the file doesn't matter; InitializeComponent connects each
		/// control to its handler by name.
		/// </summary>
		private void pager5_PageChanged(object src, PageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd5"]=e.NewPageIndex;

			this.BindData( 5 );
		}

		private void dgData5_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd5"]=e.NewPageIndex + 1;

			this.BindData( 5 );
		}

		private void dgData6_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd6"]=e.NewPageIndex + 1;

			this.BindData( 6 );
		}

		private void pager6_PageChanged(object src, PageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd6"]=e.NewPageIndex;

			this.BindData( 6 );
		}

		/// <summary>
		/// Only pair 7 is bound again here; the other nine grids keep the binding done in Page_Load
		/// for this request.
		/// </summary>
		private void dgData7_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd7"]=e.NewPageIndex + 1;

			this.BindData( 7 );
		}

		private void pager7_PageChanged(object src, PageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd7"]=e.NewPageIndex;

			this.BindData( 7 );
		}

		private void dgData8_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd8"]=e.NewPageIndex + 1;

			this.BindData( 8 );
		}

		private void pager8_PageChanged(object src, PageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd8"]=e.NewPageIndex;

			this.BindData( 8 );
		}

		private void dgData9_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd9"]=e.NewPageIndex + 1;

			this.BindData( 9 );

		}

		/// <summary>
		/// Stores the pager's page number for pair 9 as it is and binds Tables[8] again.
		/// </summary>
		private void pager9_PageChanged(object src, PageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd9"]=e.NewPageIndex;

			this.BindData( 9 );

		}

		private void dgData10_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd10"]=e.NewPageIndex + 1;

			this.BindData( 10 );
		}

		/// <summary>
		/// Pager for the last pair. Its page goes into Pagesjhd10, and the rebind reads the same
		/// key.
		/// </summary>
		private void pager10_PageChanged(object src, PageChangedEventArgs e)
		{
			//将当前索引值存进Session变量

			Session["Pagesjhd10"]=e.NewPageIndex;

			this.BindData( 10 );
		}
		#endregion

	}
}
