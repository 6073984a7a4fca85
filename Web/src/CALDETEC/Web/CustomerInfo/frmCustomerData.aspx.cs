/*
 * Chooses which customer detail page to embed and, on the first load, writes the iframe for it as
 * literal markup into lblIframe. The company and project IDs come from the request or else the
 * session, and the customer ID defaults to 0. These are joined with nTemplateID, nbtlVisible and
 * nEntityTypeID into the frame's query string. Entity type 1, also the default when the parameter
 * is absent, loads CustomerPersonData.aspx; any other value loads CustomerCompanyData.aspx.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// frmCustomerData 的摘要说明。
	/// </summary>
	public class frmCustomerData : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblIframe;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				int nCompanyID,nProjectID;
				int nCustomerID = 0;
				string sEntityTypeID;
				string sCustomId;

				if (Request.Params["nCompanyID"]!=null)
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID = int.Parse(Session["nCompanyID"].ToString());

				if (Request.Params["nProjectID"]!=null)
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				else
					nProjectID = int.Parse(Session["nProjectID"].ToString());
					
				if (Request.Params["nCustomerID"]!=null )
					nCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
					
				// For company 5, project 7 and no customer this gives
				// ?nReturnStatus=1&nCompanyID=5&nProjectID=7&nCustomerID=0; the integers need no
				// encoding, unlike the text values added later.
				sCustomId = "?nReturnStatus=1"
					+ "&nCompanyID=" + nCompanyID
					+ "&nProjectID=" + nProjectID
					+ "&nCustomerID=" + nCustomerID
					+ "";

				//记录模板ID
				if (Request.Params["nTemplateID"]!=null && Request.Params["nTemplateID"].ToString()!="")
					sCustomId = sCustomId + "&nTemplateID=" + EncodeQueryValue(Request.Params["nTemplateID"].ToString());
	
				
				if (Request.Params["nEntityTypeID"] !=null)
					sEntityTypeID = Request.Params["nEntityTypeID"].ToString();
				else
					sEntityTypeID = "1";

				string sVisible = "";

				if (Request.Params["nbtlVisible"]!=null && Request.Params["nbtlVisible"].Trim()!="")
					sVisible = Request.Params["nbtlVisible"].ToString();

				// The test is an exact match on the raw text, so only "1" selects the person page;
				// "01" or "2" selects the company page.
				if (sEntityTypeID == "1")
				{
					lblIframe.Text =  "<IFRAME " 
						+ "language='C#' "
						+ "id='ListFrame' "
						+ "style='BACKGROUND-COLOR: transparent' " 
						+ "name='Main' marginWidth='0' "
						+ "marginHeight='0' "
						+ "src='CustomerPersonData.aspx"
						+ sCustomId
						+ "&sReturnStatus=0&nbtlVisible=" + EncodeQueryValue(sVisible)
						+ "&nEntityTypeID=" + EncodeQueryValue(sEntityTypeID)
						+ "' "
						+ "frameBorder='0' "
						+ "width='100%' "
						+ "scrolling='no' "
						+ "height='100%' "
						+ "runat='server'></IFRAME>";		
				}
				else
				{
					lblIframe.Text =  "<IFRAME " 
						+ "language='C#' "
						+ "id='ListFrame' "
						+ "style='BACKGROUND-COLOR: transparent' " 
						+ "name='Main' marginWidth='0' "
						+ "marginHeight='0' "
						+ "src='CustomerCompanyData.aspx"
						+ sCustomId
						+ "&sReturnStatus=0&nbtlVisible=" + EncodeQueryValue(sVisible)			
						+ "&nEntityTypeID=" + EncodeQueryValue(sEntityTypeID)
						+ "' "
						+ "frameBorder='0' "
						+ "width='100%' "
						+ "scrolling='no' "
						+ "height='100%' "
						+ "runat='server'></IFRAME>";				
				}
			}
		}

		private static string EncodeQueryValue(string sValue)
		{
			// Apostrophes become %27 after UrlEncode because the value ends up inside the
			// single-quoted src attribute.
			return HttpUtility.UrlEncode(sValue).Replace("'", "%27");
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.ID = "frmCustomerData";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
