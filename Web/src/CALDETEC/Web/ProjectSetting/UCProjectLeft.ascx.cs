/*
 * Code-behind for a user control that holds navigation hyperlinks. It only declares the link
 * fields and wires an empty Load handler, so the link targets and captions come from the markup.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web.ProjectSetting
{
	/// <summary>
	/// Abstract because ASP.NET builds the concrete control class from the .ascx markup at run
	/// time.
	/// </summary>
	public abstract class UCProjectLeft : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.HyperLink hlDataModify;
		protected System.Web.UI.WebControls.HyperLink hlHouseAutoCreate;
		protected System.Web.UI.WebControls.HyperLink hlBuilding;
		protected System.Web.UI.WebControls.HyperLink hlPeriNo;
		protected System.Web.UI.WebControls.HyperLink hlRegion;
		protected System.Web.UI.WebControls.HyperLink hlHouse;
		protected System.Web.UI.WebControls.HyperLink hplParking;
		protected System.Web.UI.WebControls.HyperLink hplAutoCreateParking;
		protected System.Web.UI.WebControls.HyperLink Hyperlink1;
		protected System.Web.UI.WebControls.HyperLink Hyperlink2;
		protected System.Web.UI.WebControls.HyperLink Hyperlink3;
		protected System.Web.UI.WebControls.HyperLink Hyperlink5;
		protected System.Web.UI.WebControls.HyperLink Hyperlink4;
		protected System.Web.UI.WebControls.HyperLink hlProject;

			
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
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
