/*
 * Handles a customer login form. A client-side check cancels the image button's postback while
 * either box is empty. On the server, the click handler checks the trimmed credentials through
 * CustomerDAO and records the login in session, then redirects to a local return URL or to
 * Index.aspx.
 */
namespace web
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		Login 的摘要说明。
	/// </summary>
	public class Login : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.TextBox LoginName;
		protected System.Web.UI.WebControls.TextBox LoginPwd;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected web.Controls.bottom1 Bottom1;
		protected web.Code.CustomerDAO customerDAO = new web.Code.CustomerDAO();
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			ImageButton1.Attributes.Add("onclick","return checkEmpty(LoginName)&&checkEmpty(LoginPwd)");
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
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);

		}
		#endregion

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string loginName = LoginName.Text.Trim();
			string loginPwd = LoginPwd.Text.Trim();
			
			// Any non-zero result counts as a match; only zero reaches the alert branch.
			if(customerDAO.checkIsExist(loginName,loginPwd)!=0)
			{
				
				// When isLogin already reports the name, both Login and the Session assignment are
				// skipped, so Session["LoginName"] keeps its earlier value.
				if(!customerDAO.isLogin(loginName))
				{
					customerDAO.Login(loginName);
					Session["LoginName"] = loginName;
				}

				// A missing Return parameter, or a null from GetLocalReturnUrl, falls through to
				// Index.aspx.
				string returnUrl = Request.Params["Return"]==null ? null : web.customer.Car.GetLocalReturnUrl(Request.Url, Request.Params["Return"].ToString());
				if(returnUrl!=null)
				{
					Response.Redirect(returnUrl);
					return;
				}
				Response.Redirect("Index.aspx");
			}
			else
			{
				Response.Write("<script>alert('用户不存在或者密码错误!')</script>");
			}
		}
	}
}
