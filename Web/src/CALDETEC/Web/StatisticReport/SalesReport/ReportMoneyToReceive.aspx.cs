/*
 * Declares a sales report page whose Page_Load does nothing, so the page has no server-side
 * behaviour beyond wiring that handler to Load in InitializeComponent.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess ;
using CALDETEC.Common;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	public class ReportMoneyToReceive : System.Web.UI.Page
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
			// ڴ˴ϢҳṩʼûԴ롣
		}

		#region Web ֧ɵĴ
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: ô˵ASP.NET Web Form Ҫ
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// ֧ԱҪʹõķ - Ҫʹô뱾·޸
		/// ༭Ĵ뷽ݡ
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
