namespace CALDETEC.Web.MyHomePage
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;
	using System.Web.Security;
	using CALDETEC;
	using CALDETEC.Common;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Util;
	using Microsoft.Web.UI.WebControls;

	/// <summary>
	///		SaleManageHomePage 的摘要说明。
	/// </summary>
	public class SaleManageHomePage : System.Web.UI.Page
	{
		/// <summary>
		/// Nothing is done on load; the page only serves its markup.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

		}
		#region Web Form Designer generated code
		/// <summary>
		/// This page derives from Page, not PageBase, so CALDETEC_PageInit is not called here.
		/// </summary>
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
