/*
 * Registers a customer. A client-side script first checks that every field is filled. On the
 * server, the typed code is compared with Session["Code"]; on a match the name, email and password
 * go through CustomerDAO.insertCustomer, and the visitor is redirected to Login.aspx, or to
 * Error.aspx when the insert returns -1.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using web.Code;

namespace web
{
	/// <summary>
	/// Register 的摘要说明。
	/// </summary>
	public class Register : System.Web.UI.Page
	{
		protected web.Controls.head Head1;
		protected System.Web.UI.WebControls.TextBox Name;
		protected System.Web.UI.WebControls.TextBox Email;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox PassWord;
		protected System.Web.UI.WebControls.TextBox PassWord2;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.TextBox ValidateCode;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected web.Controls.bottom1 Bottom1;
		protected CustomerDAO customerDAO = new CustomerDAO();

		/// <summary>
		/// The onclick attribute is set on every request. Its value joins the checkEmpty calls with
		/// &amp;&amp;, so a false from any of them cancels the postback.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			ImageButton1.Attributes.Add("onclick","return checkEmpty(Name)&&checkEmpty(Email)&&checkEmpty(PassWord)&&checkEmpty(PassWord2)&&checkEmpty(ValidateCode);");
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
			// A missing Session["Code"] counts as a mismatch. Otherwise the typed code must equal
			// the stored one exactly, including case and surrounding spaces.
			if(Session["Code"] != null && ValidateCode.Text == Session["Code"].ToString())
			{
				int i =0;
				//实例化一个客户对象
				CustomerVO customer = new CustomerVO();
				//将表单元素值赋给对象属性
				customer.CustomerName = Name.Text.Trim();
				customer.Email = Email.Text.Trim();
				// The password is trimmed before storage, so leading and trailing spaces are lost.
				customer.PassWord = PassWord.Text.Trim();
				// Only -1 counts as failure; any other return value is treated as success.
				i=customerDAO.insertCustomer(customer);//将客户添加到数据库
				if(i!=-1)
				{
					Response.Redirect("Login.aspx");
				}
				else
				{
					Response.Redirect("Error.aspx");
				}
			}
			else
			{
				Response.Write("<script>alert('验证码不正确!')</script>"); 
			}
		}

	}
}
