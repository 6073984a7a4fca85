/*
 * Shows the rows returned by p_ss_bmdlxfs_proc in a grid of 15 rows per page, paged both by the
 * grid and by a separate AspNetPager. Paging and sorting state live in session: Page_bmdlxfs_ss
 * holds a 1-based page number and Sort_dylqscb_ss holds a DataView sort string. Each handler only
 * updates that state and calls binddata, which fetches the data again and rebinds. Two buttons
 * open print pages in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;

namespace Web.Admissions3
{
	/// <summary>
	/// ContactInfoPage 的摘要说明。
	/// </summary>
	public class ContactInfoPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Label RecordCountLabel;
		protected System.Web.UI.WebControls.LinkButton btnPrint1;
		protected System.Web.UI.WebControls.LinkButton cmdPint;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
				binddata();
		}
		private void binddata()
		{
			Admissions5.Component.Comm bll = new Admissions5.Component.Comm();
			System.Data.SqlClient.SqlParameter[] myParams = new System.Data.SqlClient.SqlParameter[1]; 
			myParams[0] = new System.Data.SqlClient.SqlParameter("@nd", System.Data.SqlDbType.VarChar);
			myParams[0].Value = "";


			DataSet DataSum =bll.GetList("p_ss_bmdlxfs_proc");
			dgData.PageSize =  15;
			pager.PageSize =   15;
			// RecordCount and PageSize are set before PageCount is read below, because the pager
			// derives its page count from them; 31 rows at 15 per page gives 3 pages.
			pager.RecordCount =DataSum.Tables [0].Rows .Count ;
			// With no session value the page is 1. The pager takes the stored number as it is,
			// while the grid below uses that number minus one because it counts pages from 0.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Page_bmdlxfs_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// An empty sort string keeps the table's own row order. Otherwise the string is a
			// column name, possibly followed by ' desc'.
			DataSum.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sort_dylqscb_ss"],"").ToString();
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_bmdlxfs_ss"],"1").ToString())-1;
			dgData.DataSource=DataSum.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page no longer exists, binding throws and the grid falls back to
				// its last page. For example, page 3 is stored but only 20 rows remain.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
			// This counts only the rows on the page shown, unlike the pager's total. Page 3 of 31
			// rows gives 1.
			RecordCountLabel.Text="列表记录总数："+dgData.Items.Count.ToString();
			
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
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
			pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler (pager_PageChanged);
			btnPrint1.Click+=new EventHandler(btnPrint1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have index -1, so only data rows get the hover colour.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");	
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}		

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The grid's page index counts from 0, so one is added to keep the session value
			// 1-based, matching what the pager stores.
			Session ["Page_bmdlxfs_ss"]=e.NewPageIndex+1;
			binddata();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session ["Page_bmdlxfs_ss"]=e.NewPageIndex;
			binddata();		
		}
		//排序功能 
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			//清除原来的排序图片
			for (int i=0;i<dgData.Columns.Count ;i++)
			{
				dgData.Columns[i].HeaderText =dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			//加上新的排序字段
			//如果该次排序与前一次排序相同则按倒序排序
			if(Tools.IsNull(Session["Sort_dylqscb_ss"],"").ToString()==e.SortExpression)
			{
				// A second click on the same column appends ' desc', so 'nd' becomes 'nd desc'. A
				// third click no longer matches the stored value, so the else branch sets plain
				// 'nd' again.
				Session["Sort_dylqscb_ss"]=Session["Sort_dylqscb_ss"] +" desc";
				for (int i=0;i<dgData.Columns.Count ;i++)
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
				Session["Sort_dylqscb_ss"]=e.SortExpression;
				for (int i=0;i<dgData.Columns.Count ;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			binddata();
		}

		private void cmdPint_Click(object sender, System.EventArgs e)
		{

			Page.RegisterStartupScript("1","<script language=javascript>window.open('bmdlxfs_print.aspx')</script>");

		}

		private void btnPrint1_Click(object sender, EventArgs e)
		{
			

			Page.RegisterStartupScript("1","<script language=javascript>window.open('bmdyjbq_print.aspx')</script>");
		}

	}
}
