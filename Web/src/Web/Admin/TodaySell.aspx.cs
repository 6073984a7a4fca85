/*
 * Admin report page that fills one DataGrid with sales rows from AdminDAO, choosing TodaySale or
 * MonthSale from the Day request parameter.
 */
namespace web.Admin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		TodaySell 的摘要说明。
	/// </summary>
	public class TodaySell : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.HtmlControls.HtmlTableCell TD1;

		/// <summary>
		/// Only the exact values "Today" and "Month" bind data. A missing or different Day value
		/// leaves the grid unbound, so the page renders without rows. This runs on every request.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request.Params["Day"]=="Today")
			{
				web.Code.AdminDAO adminDAO = new web.Code.AdminDAO();
				DataGrid1.DataSource = adminDAO.TodaySale();
				DataGrid1.DataBind();
			}
			else if(Request.Params["Day"]=="Month")
			{
				web.Code.AdminDAO adminDAO = new web.Code.AdminDAO();
				DataGrid1.DataSource = adminDAO.MonthSale();
				DataGrid1.DataBind();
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
		}
		#endregion
	}
}
