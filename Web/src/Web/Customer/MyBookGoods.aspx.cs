/*
 * Lists the signed-in customer's orders. Page_Load redirects anonymous visitors to the login page
 * with a Return URL. Otherwise it binds MyCarDAO.getMyBook for the session's LoginName to the
 * grid.
 */
namespace web.Customer
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		MyBookGoods 的摘要说明。
	/// </summary>
	public class MyBookGoods : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected web.Controls.head1 Head1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["LoginName"]==null)
			{
				Response.Redirect("../Login.aspx?Return=" + Request.Url.ToString());
			}
			else
			{
				web.Code.MyCarDAO myCarDAO = new web.Code.MyCarDAO();
				// The session value is the only key passed to getMyBook. Binding runs on every
				// request, postbacks included.
				DataGrid1.DataSource = myCarDAO.getMyBook(Session["LoginName"].ToString());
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
