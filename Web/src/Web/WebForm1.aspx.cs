/*
 * Attaches browser-side input checks to an entry form. On the first request, Page_Load calls
 * checkInput, which wires JavaScript key, focus and blur handlers onto the five text boxes and a
 * submit-time check onto the button. The number passed to each script is a per-box limit: 20, 20,
 * 20, 12 and 6. The server click handler runs only when the browser-side check lets the postback
 * through.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web
{
	/// <summary>
	/// WebForm1 的摘要说明。
	/// </summary>
	public class WebForm1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtyw;
		protected System.Web.UI.WebControls.TextBox txtzw;
		protected System.Web.UI.WebControls.TextBox txtsz;
		protected System.Web.UI.WebControls.TextBox txtje;
		protected System.Web.UI.WebControls.TextBox txtsl;
		protected System.Web.UI.WebControls.Button btnsubmint;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
				checkInput();
		
		}
		
		private void checkInput()
		{
		
			txtyw.Attributes.Add("onkeypress","javascript:return fnEnglishPress(this,20,event)");
			txtzw.Attributes.Add("onkeypress","javascript:return fnChinesePress(this,20,event)");
			txtsz.Attributes.Add("onkeypress","javascript:return fnNumberPress(this,20,event)");
			txtje.Attributes.Add("onkeypress","javascript:return fnNumberPress(this,12,event)");
			txtje.Attributes.Add("onblur","javascript:return fnMoneyBlur(this,12)");
			txtje.Attributes.Add("onfocus","javascript:return fnMoneyFocus(this)");
			txtsl.Attributes.Add("onkeypress","javascript:return fnNumberPress(this,6,event)");
			txtsl.Attributes.Add("onblur","javascript:return fnNumberBlur(this,6)");
			// If checkInput returns false in the browser, the click is cancelled there, so no
			// postback is sent and btnsubmint_Click is not reached.
			btnsubmint.Attributes.Add("onClick","javascript:return checkInput(Form1);");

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
			this.btnsubmint.Click += new System.EventHandler(this.btnsubmint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnsubmint_Click(object sender, System.EventArgs e)
		{

		}

		
    }
}
