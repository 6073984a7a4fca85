/*
 * Lets the signed-in user change their password. The page shows the session user name, checks that
 * both new-password boxes are filled and agree, then passes the user id, new password and old
 * password to UsersDB.nUpdateUserPassword, treating 0 as success. On first load it stores the
 * referring URL in TextBox1. Exit redirects there only when that URL resolves to the current host
 * and port.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;

namespace sale.PublicPage
{
	/// <summary>
	/// Summary description for ChangePassword.
	/// </summary>
	public class ChangePassword : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtExit;
		protected System.Web.UI.WebControls.ImageButton ibtChange;
		protected System.Web.UI.WebControls.TextBox txtSecondPass;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtNewPass;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtOldPass;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblUserCode;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label l;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, so the session must hold sUserName or the ToString call
			// throws.
			lblUserCode.Text = Session["sUserName"].ToString();
			// The referrer is captured only on the first request; later postbacks keep the stored
			// value in the box.
			if(!Page.IsPostBack == true && Request.UrlReferrer != null)
			{
				TextBox1.Text = Request.UrlReferrer.ToString();
			}
			
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtChange.Click += new System.Web.UI.ImageClickEventHandler(this.ibtChange_Click);
			this.ibtExit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ibtChange_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// n stays 0 when the session has no user id, and the update call still runs with that
			// value.
			int n=0;  //假设：用户ID为0，无意义！！！！
			if(Session["nUserID"]!=null)
			{
				n=int.Parse(Session["nUserID"].ToString());
			}
			
			string sScript="";

			if(txtNewPass.Text=="" || txtSecondPass.Text=="")
			{
				sScript="<script language= javascript>"					
					+"alert('"+"密码不能为空！"+"');"
					+"</script>";
				Response.Write(sScript);
			}
			else if(txtNewPass.Text != txtSecondPass.Text.Trim())
			{
				sScript="<script language= javascript>"					
					+"alert('"+"两次输入的新密码不符，请重新输入！"+"');"
					+"</script>";
				Response.Write(sScript);
			}
			else   //初步检查完成，调用 BLL 类方法对数据库进行操作
			{
				int nResult=-1; //初始化操作
				UsersDB myDB = new UsersDB();
				nResult = myDB.nUpdateUserPassword(n, txtNewPass.Text.ToString(), txtOldPass.Text.ToString());

				// Any nonzero result gets the same generic failure message, whatever the data
				// layer returned.
				if(0==nResult)  //操作成功
				{					
					sScript="<script language= javascript>"					
						+"alert('"+"你已经成功更改你的密码，请记住新密码！"+"'); "
						+"</script>";
		
					Response.Write(sScript);
				}
				else  //操作失败
				{
					sScript="<script language= javascript>"					
						+"alert('"+"更改密码操作失败！"+"'); "
						+"</script>";
		
					Response.Write(sScript);
				}
			}
			
		}

		private void ibtExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sUrl = TextBox1.Text;
			// When the stored URL fails the check, the click does nothing and the page stays.
			if(!IsLocalUrl(sUrl))
			{
				return;
			}
			Response.Redirect(sUrl);
		}

		/// <summary>
		/// Resolves sUrl against the current request URL, so a relative path takes the current host
		/// and port and passes. An absolute URL passes only when its host matches
		/// case-insensitively and its port matches. A string that cannot be parsed returns false.
		/// </summary>
		private bool IsLocalUrl(string sUrl)
		{
			try
			{
				Uri target = new Uri(Request.Url, sUrl);
				return String.Compare(target.Host, Request.Url.Host, true) == 0
					&& target.Port == Request.Url.Port;
			}
			catch(UriFormatException)
			{
				return false;
			}
		}
	}
}
