/*
 * Signs a candidate into the retest area: Page_Load turns off caching and reads a page title, and
 * Button1_Click looks up the ksbh typed in txt_user through TransferRecordService. The typed
 * password must equal the stored zjhm value; on a match both values go into Session as loginbmh
 * and loginbmhpwd and the browser moves on to tjxxedit_ss.aspx.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Admissions5.Component;
using Admissions5.SystemFramework;
 
namespace Web.Retest
{
	public class login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label lblInfo;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox txt_password;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txt_user;
	
	
		/// <summary>
		/// Read by the page markup; it stays null when zs_ss_wstjsqcsb returns no rows.
		/// </summary>
		protected System.String Title;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A past absolute expiry, a zero relative expiry and a no-cache header together make
			// the browser request the form again instead of showing a cached copy.
			Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
			Response.Expires = 0;
			Response.CacheControl = "no-cache";
			Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
			DataSet jl=comm.GetList("select tjsm,tjxtmc from zs_ss_wstjsqcsb");
			if (jl.Tables[0].Rows.Count > 0)
			Title=jl.Tables[0].Rows[0]["tjxtmc"].ToString();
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
			TransferRecordService myTjxxbCom = new TransferRecordService();
			// Single quotes are doubled so the typed number stays inside the SQL string literal,
			// e.g. O'B is sent as O''B.
			string StrWhere=" ksbh='"+txt_user.Text.Replace("'","''")+"'";
			DataTable dt=myTjxxbCom.GetDynamic(StrWhere,"").Tables[0];
			if(dt.Rows.Count>0)
			{						
				// A returned row can still carry an empty or DBNull ksbh; Tools.IsDBNull turns
				// that into "" and it is reported as not found.
				if(Tools.IsDBNull(dt.Rows[0]["ksbh"],"").ToString()=="")
				{
					PageCtrl.ShowMessage(this,"考生编号不存在!");
				    return;	
				}

				if(Tools.IsDBNull(dt.Rows[0]["zjhm"],"").ToString()!=txt_password.Text)
				{
					PageCtrl.ShowMessage(this,"密码错误!");
				    return;	
				}
				
			    Session["loginbmh"]=Tools.IsDBNull(dt.Rows[0]["ksbh"],"").ToString();				
				Session["loginbmhpwd"]=Tools.IsDBNull(dt.Rows[0]["zjhm"],"").ToString();				
			    // Passing true ends the response, so nothing after this line runs.
			    Response.Redirect("tjxxedit_ss.aspx",true);
			}
			else
			{
			    PageCtrl.ShowMessage(this,"考生编号不存在!");
			}
		}
	}
}
