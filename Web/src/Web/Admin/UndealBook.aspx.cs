/*
 * Admin page listing orders from AdminDAO. Do=Undeal binds getUndealedBook, Do=Deal binds
 * getDealedBook, and any other value leaves the grid empty. The grid's Update command marks one
 * order as dealt with through DealBook, then reloads the same URL so the list is rebuilt from the
 * query string.
 */
namespace web.Admin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		UndealBook 的摘要说明。
	/// </summary>
	public class UndealBook : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request.Params["Do"]=="Undeal")
			{
				web.Code.AdminDAO adminDAO = new web.Code.AdminDAO();
				DataGrid1.DataSource = adminDAO.getUndealedBook();
				DataGrid1.DataBind();
			}
			else if(Request.Params["Do"]=="Deal")
			{
				web.Code.AdminDAO adminDAO = new web.Code.AdminDAO();
				DataGrid1.DataSource = adminDAO.getDealedBook();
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
			this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);

		}
		#endregion

		private void DataGrid1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
			// The order id is read from the row's Label1 control. Non-numeric text throws here,
			// before DealBook runs.
			int BookId = System.Convert.ToInt32(((Label)(e.Item.FindControl("Label1"))).Text);

			web.Code.AdminDAO adminDAO = new web.Code.AdminDAO();
			adminDAO.DealBook(BookId);

			// Redirecting to the current URL, query string included, reruns Page_Load with the
			// same Do value. Refreshing the browser afterwards does not repeat the update.
			Response.Redirect(Request.Url.ToString());
		}
	}
}
