/*
 * Shows a paged, sortable grid of yxsh and yxmc rows for the kmdm value passed in the query
 * string. The current page and sort are kept in session under Pageyxcx_ss and Sortyxcx_ss. Each
 * paging or sorting event only updates those keys and calls BindData, which re-runs the query and
 * rebinds the grid and the pager from them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using System.Web.Security;

namespace Web.Admissions2
{
    /// <summary>
    /// yxkmView 的摘要说明。
    /// </summary>
    public class yxkmView : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{				
				 BindData();
			}
		}
		
		/// <summary>
		/// Runs the query again on every call. Page and sort come from session, not from view
		/// state.
		/// </summary>
		private void BindData()
		{
            string sql = "select yxsh,yxmc from zs_ss_yxsh where ";
            // Keeps the yxsh values that have a zsml_ss_kmdzb row for the given kmdm with tjbj
            // '1'. Quotes in kmdm are doubled, and "" is passed as the fallback when kmdm is
            // absent.
            sql = sql + " yxsh in(select distinct yxsh from zsml_ss_kmdzb where kskmdm='" + Tools.IsNull(Request.QueryString["kmdm"],"").ToString().Replace("'", "''") + "' and tjbj='1')";
            // Also limits rows to the year held in zs_dwxx.zsnd.
            sql = sql + " and nd=(select zsnd from zs_dwxx)";
            Comm comm = new Comm();
            DataSet ds = comm.GetList(sql);
            //设置每页行数
            dgData.PageSize = 15;
            pager.PageSize = 15;
            //设置总记录数
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // Session stores the page 1-based, as the pager uses it. When no page is stored, "1"
            // is passed as the fallback.
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pageyxcx_ss"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            //绑定数据
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortyxcx_ss"], "").ToString();
            // The grid counts pages from zero, so a stored page 3 selects grid index 2.
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pageyxcx_ss"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If binding throws, for example because the stored page lies past the last page
                // of a smaller result, the grid is rebound on its last page.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
			
		}
		

		/// <summary>
		/// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//给DataGrid添加鼠标移动效果
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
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
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		/// <summary>
		/// The grid reports a zero-based NewPageIndex, so 1 is added to match the 1-based value
		/// kept in session.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//修改dg事件－－改变当前页
			Session["Pageyxcx_ss"]=e.NewPageIndex + 1;

			BindData();
		}

		/// <summary>
		/// The pager's NewPageIndex is already 1-based and is stored as it is.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			//修改pager控件事件－－改变当前页
			Session["Pageyxcx_ss"]=e.NewPageIndex;

			BindData();
		}

		/// <summary>
		/// Clicking the column that is already the sort key appends " desc". Any other stored
		/// value, including "col desc", is replaced by the plain expression, so repeated clicks on
		/// col go col, col desc, col. Old arrow images are stripped from every header first, then
		/// one arrow is added to the clicked column.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//修改dg事件－－改变排序
			//去除dg表头原有的排序标志
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			//Session[sortstring]不为空，检查排序键值是否所点击表头的字段，
			//如果不是,设置排序字段为所点击字段，
			//否则，判断是升序还是降序
			if(Tools.IsNull(Session["Sortyxcx_ss"],"").ToString()==e.SortExpression)
			{
				//设置排序字段Session["Sortyxcx_ss"]
				Session["Sortyxcx_ss"]=Session["Sortyxcx_ss"] + " desc";
				//设置升降序标志
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText  + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				//设置排序字段Session["Sortyxcx_ss"]
				Session["Sortyxcx_ss"]=e.SortExpression;
				//设置升降序标志
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText  + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			

			BindData();
		}
		
	}

}
