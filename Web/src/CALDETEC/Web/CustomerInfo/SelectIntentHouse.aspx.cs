/*
 * Shows the current project's name and embeds an iframe that loads IntentActiveX.aspx with
 * nControlID=2. On first load it forwards the old house id, the return status and any ReturnUrl
 * into that frame's query string. The project id comes from the request, but a session value
 * replaces it.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// SelectIntentHouse 的摘要说明。
	/// </summary>
	public class SelectIntentHouse : PageBase
	{
		protected System.Web.UI.WebControls.Label lblHouseInfo;
		protected System.Web.UI.WebControls.Label lblActiveX;
		protected System.Web.UI.WebControls.Label lblProjectName;
	
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if ( !Page.IsPostBack )//页面第一次加载时
			{
				// Defaults used when the request omits a value: house 0 and status "-1".
				int nOldHouseID = 0;
				int nProjectID = 0;
				String sReturnStatus = "-1";
				if( Request.Params["nProjectID"] != null )
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				// Checked after the request parameter, so a session project id wins when both
				// exist; int.Parse throws on a non-numeric value.
				if( Session["nProjectID"] != null )
					nProjectID = int.Parse(Session["nProjectID"].ToString());
				if ( Request.Params["nOldHouseID"] != null )
					nOldHouseID = int.Parse(Request.Params["nOldHouseID"].ToString());
				if ( Request.Params["sReturnStatus"] != null )
					sReturnStatus = Request.Params["sReturnStatus"].ToString();

				RealtyProjectsDetail realtyproject = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
				lblProjectName.Text = realtyproject.sProjectName;

				string sActiveX;
				// Example: old house 5 with the default status gives
				// "IntentActiveX.aspx?nControlID=2&nOldHouseID=5&sReturnStatus=-1".
				sActiveX = "IntentActiveX.aspx?nControlID=2"+"&nOldHouseID="+nOldHouseID.ToString()+"&sReturnStatus="+HttpUtility.UrlEncode(sReturnStatus);
				if( Request.Params["ReturnUrl"] != null )
					sActiveX = sActiveX+"&ReturnUrl="+HttpUtility.UrlEncode(Request.Params["ReturnUrl"].ToString());
				// Label text is emitted as raw HTML, so the URL is attribute-encoded to keep "&"
				// and quotes from breaking out of the src attribute.
				string sHtml = "<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\""+ HttpUtility.HtmlAttributeEncode(sActiveX) +"\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
				lblActiveX.Text = sHtml;
				
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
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
