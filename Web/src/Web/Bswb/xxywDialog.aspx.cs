/*
 * Applies one note to several applicants at once. On save it updates every userid held in
 * Session["xxywid"], storing the note in xxywps and setting sqshzt to '3', then closes the window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Bswb
{
	public class xxywDialog : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox noteBox;
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.Button btnClose;
	
		private void Page_Load(object sender, System.EventArgs e)
		{}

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
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			//信息有误
			string[] ids=(string[])Session["xxywid"];
			// Precondition: the session must hold a string array when Save is clicked. Each id and
			// the note have single quotes doubled before they go into the SQL text.
			for(int i=0;i<ids.Length;i++)
			{
				Comm com2 = new Comm();
				com2.ExecuteSql("Update zs_bswbxxb  set xxywps='"+Tools.StringToAlert(noteBox.Text).Replace("'","''")+"',sqshzt='3' where userid='"+ids[i].Replace("'","''")+"'");
			}
			// The key is removed only after every update has run, so if an update throws, the list
			// stays in the session.
			Session.Remove("xxywid");
			Response.Write("<script>window.close();</script>");
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close();</script>");
		}

	}
}
