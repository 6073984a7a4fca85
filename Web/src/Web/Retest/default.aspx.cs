/*
 * Shows the tjsm text from the first zs_ss_wstjsqcsb row, HTML-decoded, in lbltjsm, and keeps
 * tjxtmc in Title. When the table has no rows, both keep their defaults.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
namespace Web.Retest
{
	public class _default : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbltjsm;
		/// <summary>
		/// Protected so the derived .aspx page class can read it; it stays null unless a row is
		/// found.
		/// </summary>
		protected string Title;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
      Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			DataSet ds=comm.GetList("select tjsm,tjxtmc from zs_ss_wstjsqcsb");
			if(ds.Tables[0].Rows.Count>0)
			{
				this.lbltjsm.Text=Server.HtmlDecode(ds.Tables[0].Rows[0]["tjsm"].ToString());
				Title=ds.Tables[0].Rows[0]["tjxtmc"].ToString();
			}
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
