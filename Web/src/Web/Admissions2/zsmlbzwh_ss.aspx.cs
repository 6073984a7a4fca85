/*
 * Navigation page for master's catalogue maintenance. It has no load logic, and each wired image
 * button redirects to another page: two in this folder and one under SystemManage.
 */
#region 引用程序集
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
#endregion
namespace Web.Admissions2
{
	public class MasterCatalogMaintenancePage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton btnamlfyxsxfx;
		protected System.Web.UI.WebControls.ImageButton btnayxfmlsxfx;
		protected System.Web.UI.WebControls.ImageButton btncskmcjwh;
		protected System.Web.UI.WebControls.ImageButton btnjzbzxxwh;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		private void Page_Load(object sender, System.EventArgs e)
		{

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
			this.btncskmcjwh.Click += new System.Web.UI.ImageClickEventHandler(this.btncskmcjwh_Click);
			this.btnjzbzxxwh.Click += new System.Web.UI.ImageClickEventHandler(this.btnjzbzxxwh_Click);
			this.btnayxfmlsxfx.Click += new System.Web.UI.ImageClickEventHandler(this.btnayxfmlsxfx_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Response.Redirect ends the response here, so nothing after it in the postback runs.
		/// </summary>
		private void btncskmcjwh_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("cskmcjwh_ss.aspx");
		}

		private void btnjzbzxxwh_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("fskmcjwh_ss.aspx");
		}

		/// <summary>
		/// The path climbs one level to the SystemManage folder, unlike the other two targets,
		/// which sit beside this page.
		/// </summary>
		private void btnayxfmlsxfx_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../SystemManage/dmwh_yjfx.aspx");
		}
	}
}
