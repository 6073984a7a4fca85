/*
 * Shows ten result tables from the stored procedure p_kmcjjd_ss_proc in ten DataGrid controls,
 * each paired with an AspNetPager and paged at ten rows. Page_Load binds every grid on each
 * request by calling BindData with indexes 1 to 10, and BindData reruns the procedure and picks
 * the grid, pager and table for that index. The current page of grid n is kept in Session under
 * Pagesjhdn as a 1-based number, and both the grid's built-in pager and the external pager write
 * it. The page-change handlers wired in InitializeComponent update that Session value and then
 * bind the affected grid again, so the Session entry must be written before BindData runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5.SystemFramework;
using Admissions5.Component;
using Infragistics.WebUI.WebDataInput;

namespace Web.Admissions2
{
	/// <summary>
	/// 科目间跨度-审议 的摘要说明。
	/// </summary>
	public class MultiGridPagerPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// Grid n is paired with pager n and shows table n-1 of the procedure's result; dgData2 is
		/// declared further down but follows the same pairing.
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
		protected System.Web.UI.WebControls.DataGrid dgData2;

		/// <summary>
		/// Runs on every request, postbacks included. ASP.NET raises control events after Load, so
		/// a page change first rebinds all grids with the old Session pages, and then the handler
		/// rebinds the one grid with the new page.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// i runs from 1 through 10, one BindData call per grid, so the procedure executes ten
			// times per load.
			for(int i=1;i<11;i++){
				BindData(i);
			}
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		/// <param name="columns">DataGrid索引</param>
		private void BindData(int columns)
		{
			// The procedure is called without arguments, so an empty parameter array is passed.
			System.Data.SqlClient.SqlParameter[] parameters=new System.Data.SqlClient.SqlParameter[0];
			Admissions5.Component.Comm component=new Admissions5.Component.Comm();
			// Each call fetches the whole DataSet again and the switch uses only table columns-1,
			// so that table must exist in the result for the chosen case to bind.
			DataSet ds = component.ExecuteStored("p_kmcjjd_ss_proc",parameters);

			// Values of columns outside 1 to 10 match no case and leave every grid untouched.
			// Cases 2 to 10 repeat case 1 with their own grid, pager, table and Session key.
			switch(columns){
				case 1:
					this.dgData1.DataSource=ds.Tables[0].DefaultView;
					// Grid and pager must use the same page size so that pager page n shows the
					// same rows as grid index n-1; changing only one puts them out of step.
					dgData1.PageSize=10;  //设置每页显示的记录数
					
					pager1.PageSize=10; //设置每页显示的记录数
					// For example, 23 rows at 10 per page make three pages: rows 1-10, 11-20 and
					// 21-23.
					pager1.RecordCount=ds.Tables[0].Rows.Count; //设置记录总数

					//设置pager当前页,当前页存储在Session中
					pager1.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd1"],"1").ToString());
					
					// The summary HTML shows total records, total pages, current page and page
					// size, and it is rebuilt on each bind. It reads the pager after RecordCount,
					// PageSize and CurrentPageIndex are set, so it must stay after those lines.
					pager1.CustomInfoText="记录总数：<font color='blue'><b>"+pager1.RecordCount.ToString()+"</b></font>";
					pager1.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager1.PageCount.ToString()+"</b></font>";
					pager1.CustomInfoText+=" 当前页：<font color='red'><b>"+pager1.CurrentPageIndex.ToString()+"</b></font>";
					pager1.CustomInfoText+=" 每页：<font color='blue'><b>"+pager1.PageSize.ToString()+"</b></font>条记录";
					// The Session page is 1-based, like the pager, while DataGrid.CurrentPageIndex
					// is 0-based, hence the minus one. In the 23-row example, stored page 3
					// selects grid index 2, which holds rows 21-23.
					this.dgData1.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd1"],"1").ToString())-1;
					this.dgData1.DataSource=ds.Tables[0].DefaultView;

					
					//添加异常处理
					try{
						// DataBind throws when CurrentPageIndex is not below the grid's page
						// count, for example when Session holds page 5 but the table now has only
						// three pages.
						this.dgData1.DataBind();
					}catch(Exception ee){
						// The grid then falls back to its last page, PageCount-1, and binds again.
						// The Session value and the pager's page and summary keep the stored
						// number.
						dgData1.CurrentPageIndex=dgData1.PageCount-1;
						dgData1.DataBind();
					}
					break;

				case 2:
					// Same steps as case 1, using table 1, dgData2, pager2 and Session key
					// Pagesjhd2.
					this.dgData2.DataSource=ds.Tables[1].DefaultView;
					dgData2.PageSize=10;  //设置每页显示的记录数
					
					pager2.PageSize=10; //设置每页显示的记录数
					pager2.RecordCount=ds.Tables[1].Rows.Count; //设置记录总数

					//设置pager当前页,当前页存储在Session中
					pager2.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd2"],"1").ToString());
					
					pager2.CustomInfoText="记录总数：<font color='blue'><b>"+pager2.RecordCount.ToString()+"</b></font>";
					pager2.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager2.PageCount.ToString()+"</b></font>";
					pager2.CustomInfoText+=" 当前页：<font color='red'><b>"+pager2.CurrentPageIndex.ToString()+"</b></font>";
					pager2.CustomInfoText+=" 每页：<font color='blue'><b>"+pager2.PageSize.ToString()+"</b></font>条记录";
					this.dgData2.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd2"],"1").ToString())-1;
					this.dgData2.DataSource=ds.Tables[1].DefaultView;

					
					//添加异常处理
					try{
						this.dgData2.DataBind();
					}catch(Exception ee){
						dgData2.CurrentPageIndex=dgData2.PageCount-1;
						dgData2.DataBind();
					}
					break;
				
			// Same steps as case 1, using table 2, dgData3, pager3 and Pagesjhd3.
			case 3:
				this.dgData3.DataSource=ds.Tables[2].DefaultView;
				dgData3.PageSize=10;  //设置每页显示的记录数
					
				pager3.PageSize=10; //设置每页显示的记录数
				pager3.RecordCount=ds.Tables[2].Rows.Count; //设置记录总数

				//设置pager当前页,当前页存储在Session中
				pager3.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd3"],"1").ToString());
					
				pager3.CustomInfoText="记录总数：<font color='blue'><b>"+pager3.RecordCount.ToString()+"</b></font>";
				pager3.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager3.PageCount.ToString()+"</b></font>";
				pager3.CustomInfoText+=" 当前页：<font color='red'><b>"+pager3.CurrentPageIndex.ToString()+"</b></font>";
				pager3.CustomInfoText+=" 每页：<font color='blue'><b>"+pager3.PageSize.ToString()+"</b></font>条记录";
				this.dgData3.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd3"],"1").ToString())-1;
				this.dgData3.DataSource=ds.Tables[2].DefaultView;

					
				//添加异常处理
				try{
					this.dgData3.DataBind();
				}catch(Exception ee){
					dgData3.CurrentPageIndex=dgData3.PageCount-1;
					dgData3.DataBind();
				}
				break;

			// Same steps as case 1, using table 3, dgData4, pager4 and Pagesjhd4.
			case 4:
				this.dgData4.DataSource=ds.Tables[3].DefaultView;
				dgData4.PageSize=10;  //设置每页显示的记录数
					
				pager4.PageSize=10; //设置每页显示的记录数
				pager4.RecordCount=ds.Tables[3].Rows.Count; //设置记录总数

				//设置pager当前页,当前页存储在Session中
				pager4.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd4"],"1").ToString());
					
				pager4.CustomInfoText="记录总数：<font color='blue'><b>"+pager4.RecordCount.ToString()+"</b></font>";
				pager4.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager4.PageCount.ToString()+"</b></font>";
				pager4.CustomInfoText+=" 当前页：<font color='red'><b>"+pager4.CurrentPageIndex.ToString()+"</b></font>";
				pager4.CustomInfoText+=" 每页：<font color='blue'><b>"+pager4.PageSize.ToString()+"</b></font>条记录";
				this.dgData4.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd4"],"1").ToString())-1;
				this.dgData4.DataSource=ds.Tables[3].DefaultView;

					
				//添加异常处理
				try{
					this.dgData4.DataBind();
				}catch(Exception ee){
					dgData4.CurrentPageIndex=dgData4.PageCount-1;
					dgData4.DataBind();
				}
				break;
			// Same steps as case 1, using table 4, dgData5, pager5 and Pagesjhd5.
			case 5:
				this.dgData5.DataSource=ds.Tables[4].DefaultView;
				dgData5.PageSize=10;  //设置每页显示的记录数
					
				pager5.PageSize=10; //设置每页显示的记录数
				pager5.RecordCount=ds.Tables[4].Rows.Count; //设置记录总数

				//设置pager当前页,当前页存储在Session中
				pager5.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd5"],"1").ToString());
					
				pager5.CustomInfoText="记录总数：<font color='blue'><b>"+pager5.RecordCount.ToString()+"</b></font>";
				pager5.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager5.PageCount.ToString()+"</b></font>";
				pager5.CustomInfoText+=" 当前页：<font color='red'><b>"+pager5.CurrentPageIndex.ToString()+"</b></font>";
				pager5.CustomInfoText+=" 每页：<font color='blue'><b>"+pager5.PageSize.ToString()+"</b></font>条记录";
				this.dgData5.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd5"],"1").ToString())-1;
				this.dgData5.DataSource=ds.Tables[4].DefaultView;

					
				//添加异常处理
				try{
					this.dgData5.DataBind();
				}catch(Exception ee){
					dgData5.CurrentPageIndex=dgData5.PageCount-1;
					dgData5.DataBind();
				}
				break;


			// Same steps as case 1, using table 5, dgData6, pager6 and Pagesjhd6.
			case 6:
				this.dgData6.DataSource=ds.Tables[5].DefaultView;
				dgData6.PageSize=10;  //设置每页显示的记录数
					
				pager6.PageSize=10; //设置每页显示的记录数
				pager6.RecordCount=ds.Tables[5].Rows.Count; //设置记录总数

				//设置pager当前页,当前页存储在Session中
				pager6.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd6"],"1").ToString());
					
				pager6.CustomInfoText="记录总数：<font color='blue'><b>"+pager6.RecordCount.ToString()+"</b></font>";
				pager6.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager6.PageCount.ToString()+"</b></font>";
				pager6.CustomInfoText+=" 当前页：<font color='red'><b>"+pager6.CurrentPageIndex.ToString()+"</b></font>";
				pager6.CustomInfoText+=" 每页：<font color='blue'><b>"+pager6.PageSize.ToString()+"</b></font>条记录";
				this.dgData6.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd6"],"1").ToString())-1;
				this.dgData6.DataSource=ds.Tables[5].DefaultView;

					
				//添加异常处理
				try{
					this.dgData6.DataBind();
				}catch(Exception ee){
					dgData6.CurrentPageIndex=dgData6.PageCount-1;
					dgData6.DataBind();
				}
				break;
			// Same steps as case 1, using table 6, dgData7, pager7 and Pagesjhd7.
			case 7:
				this.dgData7.DataSource=ds.Tables[6].DefaultView;
				dgData7.PageSize=10;  //设置每页显示的记录数
					
				pager7.PageSize=10; //设置每页显示的记录数
				pager7.RecordCount=ds.Tables[6].Rows.Count; //设置记录总数

				//设置pager当前页,当前页存储在Session中
				pager7.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd7"],"1").ToString());
					
				pager7.CustomInfoText="记录总数：<font color='blue'><b>"+pager7.RecordCount.ToString()+"</b></font>";
				pager7.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager7.PageCount.ToString()+"</b></font>";
				pager7.CustomInfoText+=" 当前页：<font color='red'><b>"+pager7.CurrentPageIndex.ToString()+"</b></font>";
				pager7.CustomInfoText+=" 每页：<font color='blue'><b>"+pager7.PageSize.ToString()+"</b></font>条记录";
				this.dgData7.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd7"],"1").ToString())-1;
				this.dgData7.DataSource=ds.Tables[6].DefaultView;

					
				//添加异常处理
				try{
					this.dgData7.DataBind();
				}catch(Exception ee){
					dgData7.CurrentPageIndex=dgData7.PageCount-1;
					dgData7.DataBind();
				}
				break;

			// Same steps as case 1, using table 7, dgData8, pager8 and Pagesjhd8.
			case 8:
				this.dgData8.DataSource=ds.Tables[7].DefaultView;
				dgData8.PageSize=10;  //设置每页显示的记录数
					
				pager8.PageSize=10; //设置每页显示的记录数
				pager8.RecordCount=ds.Tables[7].Rows.Count; //设置记录总数

				//设置pager当前页,当前页存储在Session中
				pager8.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd8"],"1").ToString());
					
				pager8.CustomInfoText="记录总数：<font color='blue'><b>"+pager8.RecordCount.ToString()+"</b></font>";
				pager8.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager8.PageCount.ToString()+"</b></font>";
				pager8.CustomInfoText+=" 当前页：<font color='red'><b>"+pager8.CurrentPageIndex.ToString()+"</b></font>";
				pager8.CustomInfoText+=" 每页：<font color='blue'><b>"+pager8.PageSize.ToString()+"</b></font>条记录";
				this.dgData8.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd8"],"1").ToString())-1;
				this.dgData8.DataSource=ds.Tables[7].DefaultView;

					
				//添加异常处理
				try{
					this.dgData8.DataBind();
				}catch(Exception ee){
					dgData8.CurrentPageIndex=dgData8.PageCount-1;
					dgData8.DataBind();
				}
				break;

			// Same steps as case 1, using table 8, dgData9, pager9 and Pagesjhd9.
			case 9:
				this.dgData9.DataSource=ds.Tables[8].DefaultView;
				dgData9.PageSize=10;  //设置每页显示的记录数
					
				pager9.PageSize=10; //设置每页显示的记录数
				pager9.RecordCount=ds.Tables[8].Rows.Count; //设置记录总数

				//设置pager当前页,当前页存储在Session中
				pager9.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd9"],"1").ToString());
					
				pager9.CustomInfoText="记录总数：<font color='blue'><b>"+pager9.RecordCount.ToString()+"</b></font>";
				pager9.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager9.PageCount.ToString()+"</b></font>";
				pager9.CustomInfoText+=" 当前页：<font color='red'><b>"+pager9.CurrentPageIndex.ToString()+"</b></font>";
				pager9.CustomInfoText+=" 每页：<font color='blue'><b>"+pager9.PageSize.ToString()+"</b></font>条记录";
				this.dgData9.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd9"],"1").ToString())-1;
				this.dgData9.DataSource=ds.Tables[8].DefaultView;

					
				//添加异常处理
				try{
					this.dgData9.DataBind();
				}catch(Exception ee){
					dgData9.CurrentPageIndex=dgData9.PageCount-1;
					dgData9.DataBind();
				}
				break;
			// Same steps as case 1, using table 9, dgData10, pager10 and Pagesjhd10; this is the
			// highest table index read.
			case 10:
				this.dgData10.DataSource=ds.Tables[9].DefaultView;
				dgData10.PageSize=10;  //设置每页显示的记录数
					
				pager10.PageSize=10; //设置每页显示的记录数
				pager10.RecordCount=ds.Tables[9].Rows.Count; //设置记录总数

				//设置pager当前页,当前页存储在Session中
				pager10.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd10"],"1").ToString());
					
				pager10.CustomInfoText="记录总数：<font color='blue'><b>"+pager10.RecordCount.ToString()+"</b></font>";
				pager10.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager10.PageCount.ToString()+"</b></font>";
				pager10.CustomInfoText+=" 当前页：<font color='red'><b>"+pager10.CurrentPageIndex.ToString()+"</b></font>";
				pager10.CustomInfoText+=" 每页：<font color='blue'><b>"+pager10.PageSize.ToString()+"</b></font>条记录";
				this.dgData10.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagesjhd10"],"1").ToString())-1;
				this.dgData10.DataSource=ds.Tables[9].DefaultView;

					
				//添加异常处理
				try{
					this.dgData10.DataBind();
				}catch(Exception ee){
					dgData10.CurrentPageIndex=dgData10.PageCount-1;
					dgData10.DataBind();
				}
				break;
			
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and paging handlers are
		/// attached before the page raises those events.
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
			this.pager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager1_PageChanged);
			this.dgData2.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData2_PageIndexChanged);
			this.pager2.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager2_PageChanged);
			this.dgData3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData3_PageIndexChanged);
			this.pager3.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager3_PageChanged);
			this.dgData4.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData4_PageIndexChanged);
			this.pager4.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager4_PageChanged);
			this.dgData5.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData5_PageIndexChanged);
			this.pager5.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager5_PageChanged);
			this.dgData6.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData6_PageIndexChanged);
			this.pager6.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager6_PageChanged);
			this.dgData7.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData7_PageIndexChanged);
			this.pager7.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager7_PageChanged);
			this.dgData8.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData8_PageIndexChanged);
			this.pager8.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager8_PageChanged);
			this.dgData9.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData9_PageIndexChanged);
			this.pager9.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager9_PageChanged);
			this.dgData10.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData10_PageIndexChanged);
			this.pager10.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager10_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// The pager reports NewPageIndex as a 1-based number, so it is stored unchanged.
		/// BindData(1) then shows that page and refreshes the pager summary.
		/// </summary>
		private void pager1_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			//触发pager控件的页改变事件,方法用来实现分页显示不同的结果
			Session["Pagesjhd1"]=e.NewPageIndex;
			BindData(1);
		}

		/// <summary>
		/// The grid's built-in pager reports a 0-based NewPageIndex, so one is added to keep the
		/// shared Session value 1-based; clicking the grid's second page stores 2.
		/// </summary>
		private void dgData1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//触发DataGrid的页改变事件,方法用来实现分页显示不同的结果
			Session["Pagesjhd1"]=e.NewPageIndex+1;
			BindData(1);
		}

		/// <summary>
		/// Same 0-to-1-based conversion as dgData1_PageIndexChanged, for grid 2.
		/// </summary>
		private void dgData2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagesjhd2"]=e.NewPageIndex+1;
			BindData(2);
		}

		/// <summary>
		/// Stores pager 2's page as is, because it is already 1-based.
		/// </summary>
		private void pager2_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagesjhd2"]=e.NewPageIndex;
			BindData(2);
		}
		
		/// <summary>
		/// Converts grid 3's 0-based page to the 1-based Session value before rebinding.
		/// </summary>
		private void dgData3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagesjhd3"]=e.NewPageIndex+1;
			BindData(3);
		}

		/// <summary>
		/// Pager 3's page is already 1-based and is stored unchanged.
		/// </summary>
		private void pager3_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagesjhd3"]=e.NewPageIndex;
			BindData(3);
		}

		/// <summary>
		/// Grid 4: adds one to the 0-based page, then rebinds.
		/// </summary>
		private void dgData4_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagesjhd4"]=e.NewPageIndex+1;
			BindData(4);
		}

		/// <summary>
		/// Pager 4: stores the 1-based page directly, then rebinds.
		/// </summary>
		private void pager4_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagesjhd4"]=e.NewPageIndex;
			BindData(4);
		}

		/// <summary>
		/// Pager 5: stores the 1-based page directly; the handler order here does not matter
		/// because each one is wired by name.
		/// </summary>
		private void pager5_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagesjhd5"]=e.NewPageIndex;
			BindData(5);
		}

		/// <summary>
		/// Grid 5: adds one to the 0-based page so Pagesjhd5 stays 1-based.
		/// </summary>
		private void dgData5_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagesjhd5"]=e.NewPageIndex+1;
			BindData(5);
		}

		/// <summary>
		/// Grid 6: adds one to the 0-based page before rebinding.
		/// </summary>
		private void dgData6_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagesjhd6"]=e.NewPageIndex+1;
			BindData(6);
		}

		/// <summary>
		/// Pager 6: stores the 1-based page unchanged.
		/// </summary>
		private void pager6_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagesjhd6"]=e.NewPageIndex;
			BindData(6);
		}

		/// <summary>
		/// Grid 7: adds one to the 0-based page before rebinding.
		/// </summary>
		private void dgData7_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagesjhd7"]=e.NewPageIndex+1;
			BindData(7);
		}

		/// <summary>
		/// Pager 7: stores the 1-based page unchanged.
		/// </summary>
		private void pager7_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagesjhd7"]=e.NewPageIndex;
			BindData(7);
		}

		/// <summary>
		/// Grid 8: adds one to the 0-based page before rebinding.
		/// </summary>
		private void dgData8_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagesjhd8"]=e.NewPageIndex+1;
			BindData(8);
		}

		/// <summary>
		/// Pager 8: stores the 1-based page unchanged.
		/// </summary>
		private void pager8_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagesjhd8"]=e.NewPageIndex;
			BindData(8);
		}

		/// <summary>
		/// Grid 9: adds one to the 0-based page before rebinding.
		/// </summary>
		private void dgData9_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagesjhd9"]=e.NewPageIndex+1;
			BindData(9);
		}

		/// <summary>
		/// Pager 9: stores the 1-based page unchanged.
		/// </summary>
		private void pager9_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagesjhd9"]=e.NewPageIndex;
			BindData(9);
		}

		/// <summary>
		/// Grid 10: adds one to the 0-based page so Pagesjhd10 matches the pager's numbering.
		/// </summary>
		private void dgData10_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagesjhd10"]=e.NewPageIndex+1;
			BindData(10);
		}

		/// <summary>
		/// Pager 10: stores the 1-based page unchanged, then rebinds the last grid.
		/// </summary>
		private void pager10_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagesjhd10"]=e.NewPageIndex;
			BindData(10);
		}
	}
}
