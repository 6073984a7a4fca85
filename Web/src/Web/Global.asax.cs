/*
 * Each new session starts with LoginName cleared and a five-minute timeout. When a session ends
 * with LoginName set, customerDAO.LoginOut is called with that name.
 */
namespace web
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.Configuration;
	using System.Net.Mail;
	using Thinksea.WebControls;
	/// <summary>
	/// Global 的摘要说明。
	/// </summary>
	public partial class Global : System.Web.HttpApplication
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// One DAO per Global instance, used by Session_End.
		/// </summary>
		protected web.Code.CustomerDAO customerDAO = new web.Code.CustomerDAO();
		public Global()
		{
			InitializeComponent();
		}	
		protected void Session_Start(Object sender, EventArgs e)
		{
			Session["LoginName"]=null;
			// Session.Timeout is in minutes.
			Session.Timeout=5;
		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{
			// Session_End is raised only for in-process session state, so LoginOut runs only under
			// that mode.
			if(Session["LoginName"] != null)
			{
				customerDAO.LoginOut(Session["LoginName"].ToString());
			}
		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
