namespace Web.Retest
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Component;

	/// <summary>
	/// Dialog that confirms a transfer review using the applicant, year and opinion stored in the
	/// session by the calling page.
	/// </summary>
	public class TjPgDailog : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox ReasonBox;
		protected System.Web.UI.WebControls.ImageButton btnSave;
		protected System.Web.UI.WebControls.ImageButton btnClose;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
	

		#region##变量##
		#endregion

		#region###属性###
		#endregion

		#region##方法##
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region##web窗体设计器##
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
			// Any of these three session entries missing makes ToString throw before anything is
			// written. The applicant comes from the dialog's address when it names one.
			string shyj=Session["shyj_fsqd"].ToString().Replace("'","''");
			string ksbh=(Request.QueryString["ksbh"]??Session["ksbh_fsqd"].ToString()).Replace("'","''");
			string nd=Session["nd_fsqd"].ToString().Replace("'","''");
			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			// Sets the review flag and opinion, then copies the transfer college and major into
			// the registration and sets its status flags, both in one batch.
			comm.ExecuteSql("Update zs_ss_tjxxb set shbj='2',shyj='"+shyj+"' where ksbh='"+ksbh+"' and nd='"+nd+"' update zs_sbm set yxsm=b.tjyxsm,bkzydm=b.tjzydm,fsbj='1',pgbj='1',tjbj='1' from zs_sbm a,zs_ss_tjxxb b where a.ksbh=b.ksbh and a.ksbh='"+ksbh+"' and b.ksbh='"+ksbh+"'");
			Admissions5.Component.Comm add=new Admissions5.Component.Comm();
			// The old reason is deleted before the insert, so each applicant keeps at most one
			// reason row.
			add.ExecuteSql("Delete from zs_ss_pgfsyy where ksbh='"+ksbh+"' Insert into zs_ss_pgfsyy select '"+ksbh+"','"+ReasonBox.Text.Replace("'","''")+"',null");
			// The applicant's key is cleared only after both writes succeed, so a failed save can be
			// retried; the opinion and year stay for the other dialogs of the same confirmation.
			Session.Remove("ksbh_fsqd");
			Response.Write("<script>window.close();</script>");
		}

		/// <summary>
		/// Discards the pending review without writing anything.
		/// </summary>
		private void btnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session.Remove("ksbh_fsqd");
			Response.Write("<script>window.close();</script>");
		}
	}
}
