/*
 * Emits a client-side RedirectUrl function that sends the parent window to the ReturnUrl query
 * value, after undoing an escape scheme on it. Only relative or http/https targets are accepted;
 * anything else yields an empty function, so calling it does nothing.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;


namespace CALDETEC.Web.Include
{
	/// <summary>
	/// 这个页面的目的是等待一段时间，以避免下一个页面wath cursor 出了几秒
	/// </summary>
	public class WaitAndRedirect : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LabelShowUrl;
		
		/// <summary>
		/// 对网页的系统事件进行处理过程
		/// </summary>
		/// <param name="sender">被触发网页对象</param>
		/// <param name="e">发生的系统事件</param>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN 所需的构造函数调用。
			//
			InitializeComponent();
			base.OnInit(e);
			if(Request.Params.Get("ReturnUrl")!=null)
			{
				// The replacements run in this order so each marker is translated once:
				// "a||b$$c**d" becomes "a&b$$c**d", then "a&b||c**d", then "a&b||c$$d".
				string sUrl=Request.Params.Get("ReturnUrl");
				#region 特殊字符翻译
				//要将"||"转化为"&",'&'特殊符号翻译为连接符
				sUrl= sUrl.Replace("||","&");

				//要将"$$"转化为"||",'||'特殊符号翻译为连接符
				sUrl= sUrl.Replace("$$","||");

				//要将"**"转化为"$$",'$$'特殊符号翻译为连接符
				sUrl= sUrl.Replace("**","$$");
				#endregion

				if (IsNavigableUrl(sUrl))
					LabelShowUrl.Text ="<script>function RedirectUrl(){\tvar win=window.parent;\twin.location='"+EncodeJsString(sUrl)+"'}</script>";
				else
					LabelShowUrl.Text ="<script>function RedirectUrl(){}</script>";
			}
			else
				LabelShowUrl.Text ="<script>function RedirectUrl(){}</script>";
		}

		private static bool IsNavigableUrl(string sUrl)
		{
			string t = sUrl.Trim();
			int colon = t.IndexOf(':');
			if (colon < 0)
				return true;
			// A colon after the first '/', '?' or '#' belongs to a path or query, as in
			// "x.aspx?t=1:2", so the value counts as relative; otherwise the text before the colon
			// is the scheme and must be http or https, ignoring case.
			int sep = t.IndexOfAny(new char[] {'/', '?', '#'});
			if (sep >= 0 && sep < colon)
				return true;
			string scheme = t.Substring(0, colon).ToLower();
			return scheme == "http" || scheme == "https";
		}

		private static string EncodeJsString(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c < 0x20 || c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u" + ((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
			
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	
	}
}
