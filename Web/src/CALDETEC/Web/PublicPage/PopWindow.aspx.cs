/*
 * Shows another page inside the frame control frmMain. On the first request it takes the target
 * address from the src parameter and forwards this request's whole query string to it. It does
 * this only when IsLocalUrl accepts the address; otherwise this code leaves the frame's src unset.
 */
#region System
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion

namespace CALDETEC.Web.PublicPage
{
	#region PopWindow class
	/// <summary>
	/// Popwindow 的摘要说明。
	/// </summary>
	public class PopWindow : System.Web.UI.Page
	{
		#region Control Definition
		protected System.Web.UI.HtmlControls.HtmlGenericControl frmMain;
		#endregion

		#region 页面的加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用于正在进行页面初始化的用户代码
			if (!IsPostBack) 
			{
				string sRegisterQueryString = "" ;
				int oReigsterIndex = Request.QueryString.Count ;            
				// Every query pair, src included, is rejoined with & in collection order. For
				// ?src=Edit.aspx&id=5 the frame gets Edit.aspx?src=Edit.aspx&id=5.
				for (int i=0; i<oReigsterIndex; i++)
				{
					if(i == 0) 
						sRegisterQueryString = sRegisterQueryString + Request.QueryString.GetKey(i).ToString() + "=" + Request.QueryString[i].ToString(); 
					else
						sRegisterQueryString = sRegisterQueryString + "&" + Request.QueryString.GetKey(i).ToString() + "=" + Request.QueryString[i].ToString();
				}  
				if(Request.Params["src"]!= null && IsLocalUrl(Request.Params["src"].ToString())) 
					frmMain.Attributes["src"] = Request.Params["src"].ToString()+ "?"+ sRegisterQueryString;
			}
		}
		#endregion

		private static bool IsLocalUrl(string url)
		{
			if (url == null || url.Length == 0) return false;
			foreach (char c in url)
			{
				if (c < ' ') return false;
			}
			string s = url.TrimStart(' ');
			if (s.Length >= 2 && (s[0] == '/' || s[0] == '\\') && (s[1] == '/' || s[1] == '\\')) return false;
			int end = s.IndexOfAny(new char[] { '/', '\\', '?', '#' });
			string head = end < 0 ? s : s.Substring(0, end);
			return head.IndexOf(':') < 0;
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
	#endregion
}
