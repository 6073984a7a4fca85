/*
 * Shows the public error page, whose image button is turned into a browser-side step back through
 * history on every load.
 */
#region System
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion

namespace CALDETEC.Web.PublicPage
{
	#region ErrorPage Class
	/// <summary>
	/// 系统显示的错误页面
	/// </summary>
	public class ErrorPublicPage : System.Web.UI.Page
	{
		#region 控件定义
		protected System.Web.UI.WebControls.ImageButton ibtBack;
		#endregion

		#region 页面的加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The trailing return false cancels the image button's form submission, so a click
			// only navigates and never posts back to this page.
			this.ibtBack.Attributes["OnClick"] = "javascript:window.history.back(-2); return false;";
		}
		#endregion	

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
	#endregion
}
