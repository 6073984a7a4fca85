/*
 * A dialog that saves one note text from txtbz against several zs_tmsxxb ids. The ids come from
 * Session["dwclid"]. For each id it inserts a zs_tmsxxb_sqclbj row or updates the existing one,
 * then closes the window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework ;

namespace Web.Tmsgl
{
	/// <summary>
	/// sqcldialog 的摘要说明。
	/// </summary>
	public class sqcldialog : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.Button btnClose;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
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
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// Session["dwclid"] must hold a string array of zs_tmsxxb ids.
			string[] sid=(string[])Session["dwclid"];
			string sqbh="";
			for(int i=0;i<sid.Length;i++)
			{
				// A count of "0" means this id has no note row yet, so a new one is inserted;
				// otherwise only bz is overwritten.
				if(new Comm().ExecuteScalar("select count(sqbh) from zs_tmsxxb_sqclbj where id='"+sid[i]+"'").ToString()=="0")
				{
					sqbh=new Comm().ExecuteScalar("select sqbh from zs_tmsxxb where id='"+sid[i]+"'").ToString();
					// The new row stores the id, the sqbh looked up for it in zs_tmsxxb, and the
					// note text.
					new Comm().ExecuteSql("Insert Into zs_tmsxxb_sqclbj select '"+sid[i]+"','"+sqbh+"','"+Tools.StringToAlert(txtbz.Text.Trim())+"'");
				}
				else
				{
					new Comm().ExecuteSql("Update zs_tmsxxb_sqclbj  set bz='"+Tools.StringToAlert(txtbz.Text.Trim())+"' where id='"+sid[i]+"'");
				}
			}
			// The same note has now been written for every id, and the script closes the dialog
			// window.
			Response.Write("<script>window.close();</script>");
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close();</script>");
		}
	}
}
