/*
 * A minimal PageBase page with an empty Load handler; OnInit wires that handler, runs base.OnInit
 * and then calls CALDETEC_PageInit on itself, the same order Competitor_Around uses.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web.Infrastructure;
namespace CALDETEC.Web.Include
{
	/// <summary>
	/// WebSample 的摘要说明。
	/// </summary>
	 public class WebSample : PageBase
	{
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
			this.CALDETEC_PageInit(this);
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
