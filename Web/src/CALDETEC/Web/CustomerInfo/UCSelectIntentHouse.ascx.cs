/*
 * A user-control version of the intent-house picker. On first load it shows the project name and
 * embeds the IntentActiveX.aspx iframe with nControlID=2. Unlike the page version, it passes no
 * old house id, return status or return URL. The project id is read from the request, then
 * replaced by any session value.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
/// <summary>
///		UCSelectIntentHouse 的摘要说明。
/// </summary>
namespace CALDETEC.Web.CustomerInfo
{
	public  abstract class UCSelectIntentHouse : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblActiveX;
		protected System.Web.UI.WebControls.Label lblHouseInfo;
		protected System.Web.UI.WebControls.Label lblProjectName;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if( !Page.IsPostBack )
			{				
				int nProjectID = 0;
				if( Request.Params["nProjectID"] != null )
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				// Runs after the request check, so the session project id overrides the query
				// string; int.Parse throws on non-numeric input.
				if( Session["nProjectID"] != null )
					nProjectID = int.Parse(Session["nProjectID"].ToString());

                RealtyProjectsDetail realtyproject = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
                lblProjectName.Text = realtyproject.sProjectName;

				string sActiveX;
				// A fixed address with no user input, so it goes into the src attribute without
				// encoding.
				sActiveX = "IntentActiveX.aspx?nControlID=2";
				string sHtml = "<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\""+ sActiveX +"\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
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
