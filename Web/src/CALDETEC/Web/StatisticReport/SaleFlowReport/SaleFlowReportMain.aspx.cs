/*
 * Shows one of three report sections, each a panel with a matching marker image, and hides the
 * rest. On first load the Type query value picks which link handler runs; afterwards the link
 * buttons switch sections on postback.
 */
namespace CALDETEC.Web.StatisticReport.SaleFlowReport
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		SaleFlowMain 的摘要说明。
	/// </summary>
	public class SaleFlowReportMain : PageBase
	{
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		protected System.Web.UI.WebControls.HyperLink HyperLink3;
		protected System.Web.UI.WebControls.HyperLink HyperLink4;
		protected System.Web.UI.WebControls.HyperLink HyperLink5;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.HyperLink HyperLink8;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.HyperLink HyperLink12;
		protected System.Web.UI.WebControls.HyperLink HyperLink13;
		protected System.Web.UI.WebControls.HyperLink HyperLink14;
		protected System.Web.UI.WebControls.HyperLink HyperLink15;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.HyperLink HyperLink7;
		protected System.Web.UI.WebControls.HyperLink HyperLink6;
		protected System.Web.UI.WebControls.HyperLink Hyperlink9;
		protected System.Web.UI.WebControls.HyperLink Hyperlink1;
		protected System.Web.UI.WebControls.Panel Panel4;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Type defaults to "1" when absent. A value other than 1, 2 or 3 matches no case,
				// so no handler runs and visibility stays as the markup sets it.
				string strtype="1";
				if(Request.Params["Type"]!=null)
					strtype=Request.Params["Type"].ToString();
				switch(strtype)
				{
					case "1":
						// The handlers are called directly with null arguments, which they do not
						// read.
						LinkButton1_Click(null, null);
						break;
					case "2":
					LinkButton2_Click(null, null);
						break;
					case "3":
						LinkButton3_Click(null, null);
						break;
				}
			}
	
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);
		}

		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
			this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Marks the first link with Image2 and shows Panel1 alone.
		/// </summary>
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			// 在此处添加事件处理程序
			Image2.Visible=true;
			Image3.Visible=false;
			Image4.Visible=false;
			Panel1.Visible=true;
			Panel2.Visible=false;
			Panel3.Visible=false;
			Panel4.Visible=false;
		}

		/// <summary>
		/// Marks the second link with Image3 and shows Panel2 alone.
		/// </summary>
		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			// 在此处添加事件处理程序
			
			Image2.Visible=false;
			Image3.Visible=true;
			Image4.Visible=false;
			Panel1.Visible=false;
			Panel2.Visible=true;
			Panel3.Visible=false;
			Panel4.Visible=false;
			
		}

		/// <summary>
		/// Marks the third link with Image4 and shows Panel3 alone.
		/// </summary>
		private void LinkButton3_Click(object sender, System.EventArgs e)
		{
			// 在此处添加事件处理程序
			Image2.Visible=false;
			Image3.Visible=false;
			Image4.Visible=true;
			Panel1.Visible=false;
			Panel2.Visible=false;
			Panel3.Visible=true;
			Panel4.Visible=false;
			
		}

		/// <summary>
		/// Shows Panel4 alone and hides all three marker images.
		/// </summary>
		private void LinkButton4_Click(object sender, System.EventArgs e)
		{
			// 在此处添加事件处理程序
			Image2.Visible=false;
			Image3.Visible=false;
			Image4.Visible=false;
			Panel1.Visible=false;
			Panel2.Visible=false;
			Panel3.Visible=false;
			Panel4.Visible=true;
		}
	}
}
