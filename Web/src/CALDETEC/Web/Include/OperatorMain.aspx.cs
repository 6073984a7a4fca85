/*
 * Shows one page inside an iframe and points a close link at a return page, both taken from the
 * request and each reduced to a relative local URL or an empty string first.
 */
namespace CALDETEC.Web.Include
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// OperatorMain.
	/// </summary>
	public class OperatorMain : PageBase
	{
		protected System.Web.UI.WebControls.Label lblShowIframe;
		protected System.Web.UI.WebControls.HyperLink HyperLinkClose;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected CALDETEC.Web.Include.UCHead UCHead1;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string sShowUrl = "";
			string sReturnUrl = "";

			// Both parameters may carry a nested query string with '||' in place of '&', and the
			// replace rebuilds it.
			sShowUrl = Request.Params.Get("ShowUrl");
			if(sShowUrl != null)
				sShowUrl = sShowUrl.Replace("||","&");
			if(Request.Params.Get("ReturnUrl") != null)
			{
				sReturnUrl = Request.Params.Get("ReturnUrl");
				sReturnUrl = sReturnUrl.Replace("||","&");
			}

			lblShowIframe.Text = "<IFRAME id='Iframe1' style='Z-INDEX: 101;' src='"+HttpUtility.HtmlAttributeEncode(LocalUrlOrEmpty(sShowUrl))+"'" 
				+" frameBorder='0' width='790' scrolling='auto' height='436' runat='server'></IFRAME>";

			HyperLinkClose.NavigateUrl = LocalUrlOrEmpty(sReturnUrl);

			UCHead1.imgBlank.Visible = false;

		}

		private static string LocalUrlOrEmpty(string url)
		{
			if(url == null)
				return "";
			string s = url.Trim();
			if(s.StartsWith("//") || s.StartsWith("\\\\") || s.StartsWith("/\\") || s.StartsWith("\\/"))
				return "";
			int colon = s.IndexOf(':');
			if(colon >= 0)
			{
				int end = s.IndexOfAny(new char[]{'/','?','#'});
				if(end < 0 || colon < end)
					return "";
			}
			return url;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
