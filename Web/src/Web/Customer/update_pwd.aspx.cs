/*
 * Password-change page for the logged-in customer. submitbn_Click verifies the current password
 * with CustomerDAO.checkIsExist and, on a nonzero result, stores pwd1 with updatePwd. Page_Load
 * redirects anonymous visitors to login and adds a client check that all three boxes are non-empty
 * before posting.
 */
namespace web.Customer
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		update_pwd 的摘要说明。
	/// </summary>
	public class update_pwd : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected web.Controls.head1 Head1;
		protected System.Web.UI.WebControls.TextBox pwd0;
		protected System.Web.UI.WebControls.TextBox pwd1;
		protected System.Web.UI.WebControls.TextBox pwd2;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.Button submitbn;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["LoginName"]==null)
			{
				Response.Redirect("../Login.aspx?Return=" + Request.Url.ToString());
			}

			// Added on every request, because attributes set in code are not kept in view state
			// between postbacks.
			submitbn.Attributes.Add("onclick","return checkEmpty(pwd0)&&checkEmpty(pwd1)&&checkEmpty(pwd2);");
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

		protected void submitbn_Click(object sender, System.EventArgs e)
		{
			web.Code.CustomerDAO customerDAO = new  web.Code.CustomerDAO();
 
			// A zero result means the login name and current password did not match, so updatePwd
			// is skipped.
			if(customerDAO.checkIsExist(Session["LoginName"].ToString(),pwd0.Text)!=0)
			{
				customerDAO.updatePwd(Session["LoginName"].ToString(),pwd1.Text);
				Response.Write("<script>alert('修改密码成功!')</script>");
			}
			else
			{
				Response.Write("<script>alert('初始密码错误!')</script>");
			}
		}
	}
}
