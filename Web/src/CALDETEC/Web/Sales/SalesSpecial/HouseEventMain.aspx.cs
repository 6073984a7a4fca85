/*
 * On first load only, resolves a project ID, shows that project's name, and writes iframe markup
 * into labels. When a house ID is supplied, one frame shows the house's event history and another
 * loads the ActiveX page with control 5 for that house. Otherwise only the ActiveX frame, with
 * control 1, is shown.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.Sales.SalesSpecial
{
	/// <summary>
	/// HouseEventMain 的摘要说明。
	/// </summary>
	public class HouseEventMain : CALDETEC.Web.PageBase

	{
		protected System.Web.UI.WebControls.Label txtPrecedency;
		protected System.Web.UI.WebControls.ImageButton ibtQuickFind;
		protected System.Web.UI.WebControls.TextBox txtCustomerID;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.Label lblActiveX;
		protected System.Web.UI.WebControls.Label lblProjectName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				int nHouseID=0;
				string urlworkflow;
				int nProjectID=0;
				if (Request.Params["nProjectID"]!=null)
					nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
				// The session value is read after the request parameter, so it wins when both
				// exist; with neither, the lookup runs with 0.
				if (Session["nProjectID"]!=null)
					nProjectID=int.Parse(Session["nProjectID"].ToString());
				RealtyProjectsDetail orealtyProjectsDetail=new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
				lblProjectName.Text=orealtyProjectsDetail.sProjectName;


				if(Request.Params["nHouseID"]!=null)
				{
					// int.Parse throws if the parameter is not a whole number.
					nHouseID=int.Parse(Request.Params["nHouseID"].ToString());
					txtHouseID.Text=nHouseID.ToString();
					string urlquarry = "../SalesSpecial/HouseEventHistory.aspx?nHouseID="+nHouseID.ToString();
					urlworkflow="../ActiveX.aspx?nControlID=5&HouseID="+nHouseID.ToString();
					// The label text is the iframe tag itself, so the frame is rendered where the
					// label sits.
					txtPrecedency.Text="<IFRAME id=\"showflowcontrol\" name=\"HouseEvent\" src=\""+urlquarry+"\" width=100% height=100% scrolling=no frameborder=0></IFRAME>";
					lblActiveX.Text="<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\""+urlworkflow+"\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
				}
				else
				{
					// No house parameter is passed here, and txtPrecedency keeps its default text.
					urlworkflow="../ActiveX.aspx?nControlID=1";
					
					lblActiveX.Text="<IFRAME id = \"ActiveX\" name=\"ActiveX\" src=\""+urlworkflow+"\"  width = 375 height = 350 scrolling=no frameborder=0></IFRAME>";
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit runs, then the shared page
		/// setup runs last.
		/// </summary>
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
