/*
 * A dialog that records a reason (txtpgyy) for one ksbh. Saving sets fsbj and pgbj to '1' in
 * zs_sbm, replaces the ksbh row in zs_ss_pgfsyy, clears the session key and returns "ok" to the
 * opener through PageCtrl.windowReturn. Closing only clears the session key and closes the window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
namespace Web.Retest
{
	/// <summary>
	/// PgDailog 的摘要说明。
	/// </summary>
	public class PgDailog : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtpgyy;
		protected System.Web.UI.WebControls.ImageButton btnSave;
		protected System.Web.UI.WebControls.ImageButton btnClose;
		protected System.Web.UI.WebControls.TextBox txtbz;
		private void Page_Load(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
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
			this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
			this.btnClose.Click += new System.Web.UI.ImageClickEventHandler(this.btnClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The query-string ksbh is used first, with Session["ksbh_fsqd"] as the fallback
			// through Tools.IsNull.
			string ksbh=Tools.IsNull(Request.QueryString["ksbh"],Session["ksbh_fsqd"]).ToString();
			new Comm().ExecuteSql(" Update zs_sbm set fsbj='1',pgbj='1' where ksbh='"+SqlText(ksbh)+"'");
			// The DELETE and INSERT run as one batch, which leaves one row per ksbh; the third
			// column is written as null.
			new Comm().ExecuteSql("Delete from zs_ss_pgfsyy where ksbh='"+SqlText(ksbh)+"' Insert into zs_ss_pgfsyy select '"+SqlText(ksbh)+"','"+SqlText(txtpgyy.Text)+"',null");
			// The key is removed after the writes so a later dialog does not pick up this ksbh.
			Session.Remove("ksbh_fsqd");
			PageCtrl.windowReturn("ok",this.Page);

		}

		private void btnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session.Remove("ksbh_fsqd");
			Response.Write("<script>window.close();</script>");
		}
	}
}
