/*
 * Checks a login against zs_tmsxxb. The user box supplies sqbh, and the password box must equal
 * that row's sfzh. On a match, both values are stored in Session under loginbmh and loginbmhpwd.
 * The oid query value then picks the page to redirect to. Page_Load only turns off caching.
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
using System.Data.OleDb;

namespace Web.Tmsgl
{
	/// <summary>
	/// login 的摘要说明。
	/// </summary>
	public class login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label lblInfo;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox txt_password;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txt_user;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A past absolute expiry, Expires set to 0 and no-cache together stop browsers from
			// reusing a stored copy of this page.
			Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
			Response.Expires=0;
			Response.CacheControl="no-cache";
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Single quotes in the typed number are doubled so it stays inside the SQL literal. An
			// unknown sqbh gives zero rows.
			string sql="select sqbh,sfzh from zs_tmsxxb where sqbh='"+txt_user.Text.Replace("'","''")+"'";
			Comm comm=new Comm();
			DataTable dt=comm.GetList(sql).Tables[0];
			if(dt.Rows.Count==0)
			{
				PageCtrl.ShowMessage(this,"申请编号不存在!");
			}else
			{
				// The stored sfzh is read through Tools.IsNull with an empty-string fallback and
				// compared to the typed password with an exact, case-sensitive string match.
				if(Tools.IsNull(dt.Rows[0]["sfzh"],"").ToString()!=txt_password.Text)
				{
					PageCtrl.ShowMessage(this,"密码错误!");
				}
				else
				{
					Session["loginbmh"]=Tools.IsNull(dt.Rows[0]["sqbh"],"").ToString();
					Session["loginbmhpwd"]=Tools.IsNull(dt.Rows[0]["sfzh"],"").ToString();
					// If oid is print, the user goes to yxbPrint.aspx; if it is search, to
					// sqztcx.aspx; any other or missing value goes to register.aspx. The true
					// argument ends the response once the redirect is issued.
					if(Tools.IsNull(Request.QueryString["oid"],"").ToString()=="print")
					{
						Response.Redirect("yxbPrint.aspx",true);
					}else if(Tools.IsNull(Request.QueryString["oid"],"").ToString()=="search")
					{
						Response.Redirect("sqztcx.aspx",true);
					}else
					{
						Response.Redirect("register.aspx",true);
					}
				}
			}
		}
	}
}
