/*
 * Hosts two IFRAMEs for picking a parking space for a house. The left one loads
 * HouseParkingActiveX.aspx with nControlID=2 and the main one loads SelectHouseParkingDetail.aspx.
 * Both receive the house, contract, process and project IDs from the query string, with the
 * project falling back to the session value. Page_Load shows the project's name on every request
 * and builds both frames only on the first load, after saving ReturnUrl.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

using CALDETEC.DataAccess;

namespace SaleWeb.Sales.FlowControl
{
	/// <summary>
	/// SelectHouseParking 的摘要说明。
	/// </summary>
	public class SelectHouseParking : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Label lblParkingActiveFrame;
		protected System.Web.UI.WebControls.Label lblMainFrame;
		protected System.Web.UI.WebControls.TextBox txtReturnUrl;

		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			int nProjectID=0;

			// This parse is not inside a try block, so a non-numeric nProjectID stops the page
			// here, unlike in the frame builders.
			if((Request.Params["nProjectID"] != null))
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID  = int.Parse(Session["nProjectID"].ToString());

			//得到项目资料
			RealtyProjectsDB projectsDB =new RealtyProjectsDB();

			RealtyProjectsDetail projectsDetail = projectsDB.GetRealtyProjectsInfo(nProjectID);

			// When no project is found the label keeps its previous text.
			if(projectsDetail !=null)
				lblProjectName.Text = projectsDetail.sProjectName;

			if(!IsPostBack)
			{
				if((Request.Params["ReturnUrl"]!= null))
					txtReturnUrl.Text = Request.Params["ReturnUrl"].ToString();

				InitParkingActiveFrame();
				InitMainFrame();
			}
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

		#region InitParkingActiveFrame
		private void InitParkingActiveFrame()
		{
			int nContractID =0;
			int nProcessID =0;
			int nHouseID =0;
			int nProjectID =0;
			string strScriptName="secondshow";

			// All parses share one try block with an empty catch, so the first bad value skips the
			// rest. For example, nContractID=abc leaves nContractID, nProcessID and nProjectID at
			// 0 even when they are present.
			try
			{
				if((Request.Params["nHouseID"] != null))
					nHouseID = int.Parse(Request.Params["nHouseID"].ToString());

				//get nContractID from QueryString
				if((Request.Params["nContractID"] != null))
					nContractID = int.Parse((Request.Params["nContractID"].ToString()));

				//get nProcessID from QueryString
				if((Request.Params["nProcessID"] != null))
					nProcessID = int.Parse(Request.Params["nProcessID"].ToString());
				if((Request.Params["nProjectID"] != null))
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				else
					nProjectID  = int.Parse(Session["nProjectID"].ToString());

			}
			catch
			{}

			strScriptName  =  "HouseParkingActiveX.aspx?nControlID=2" + "&nHouseID=" + nHouseID + "&nContractID=" + nContractID  + "&nProcessID=" + nProcessID + "&nProjectID=" + nProjectID;			



			// The IFRAME markup is assigned as label text, so it reaches the browser as raw HTML
			// inside the page.
			string strIFrame="<IFRAME " +
				"language='C#' id='ActiveFrame' style='BACKGROUND-COLOR: transparent' " +
				"name='left' marginWidth='0' marginHeight='0' src='"+ strScriptName +"' frameBorder='0' width='100%' " +
				"scrolling='no' height='100%' runat='server'>";
			strIFrame += "</IFRAME>";
			lblParkingActiveFrame.Text = strIFrame;
		}
		#endregion

		#region InitMainFrame
		private void InitMainFrame()
		{
			int nContractID =0;
			int nProcessID =0;
			int nHouseID =0;
			int nProjectID =0;

			string strScriptName="";
			
			try
			{
				if((Request.Params["nHouseID"] != null))
					nHouseID = int.Parse(Request.Params["nHouseID"].ToString());

				//get nContractID from QueryString
				if((Request.Params["nContractID"] != null))
					nContractID = int.Parse((Request.Params["nContractID"].ToString()));

				//get nProcessID from QueryString
				if((Request.Params["nProcessID"] != null))
					nProcessID = int.Parse(Request.Params["nProcessID"].ToString());
				if((Request.Params["nProjectID"] != null))
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				else
					nProjectID  = int.Parse(Session["nProjectID"].ToString());


			}
			catch
			{}
			// Points the main frame at the detail page without an nParkingID, so the detail page
			// opens with no parking space loaded.
			strScriptName  =  "SelectHouseParkingDetail.aspx?nHouseID=" + nHouseID + "&nContractID=" + nContractID
				+ "&nProcessID=" + nProcessID +"&nProjectID=" + nProjectID ; 

		
			string strIFrame="";
			strIFrame="<IFRAME " +
				"language='C#' id='MainFrame' style='BACKGROUND-COLOR: transparent' " +
				"name='Main' marginWidth='0' marginHeight='0' src='"+ strScriptName +"' frameBorder='0' width='100%' " +
				"scrolling='no' height='100%' runat='server'>";
			strIFrame += "</IFRAME>";
			lblMainFrame.Text = strIFrame;
		}
		#endregion
	}
}
