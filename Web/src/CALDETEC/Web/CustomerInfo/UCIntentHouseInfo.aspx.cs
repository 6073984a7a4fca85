/*
 * Runs inside the selection iframe. On first load it shows one house's code, type, areas and sale
 * status. It keeps the chosen house id, old house id, return URL and return status in text boxes
 * so they survive the postback. Clicking the image button builds a return URL carrying the new
 * house id and status. It then writes script that moves the parent window there, but only after
 * IsLocalUrl has accepted the target.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Data;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// UCIntentHouseInfo 的摘要说明。
	/// </summary>
	public class UCIntentHouseInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.Label lblHouseType;
		protected System.Web.UI.WebControls.Label lblHouseArea;
		protected System.Web.UI.WebControls.Label lblArea;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox txtOldHouseID;
		protected System.Web.UI.WebControls.TextBox txtReturnUrl;
		protected System.Web.UI.WebControls.TextBox txtReturnStatus;
		protected System.Web.UI.WebControls.Label lblHouseName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{	
			if( !Page.IsPostBack)
			{
				// Cleared first so the click handler sees an empty string, not stale view state,
				// when no ReturnUrl is passed.
				txtReturnUrl.Text = "";
				
				if( Request.Params["nOldHouseID"] != null )
					txtOldHouseID.Text = Request.Params["nOldHouseID"].ToString();
				// Stays -1 when no houseid arrives; that value is what the click later sends as
				// nNewHouseID.
				int nHouseID = -1;
				if( Request.Params["houseid"] != null )
				{
					nHouseID = int.Parse(Request.Params["houseid"].ToString());
					DisplayHouseData(nHouseID);
				}
				txtHouseID.Text = nHouseID.ToString();
				if( Request.Params["ReturnUrl"] != null )
					txtReturnUrl.Text = Request.Params["ReturnUrl"].ToString();
				if( Request.Params["sReturnStatus"] != null )
					txtReturnStatus.Text = Request.Params["sReturnStatus"].ToString();
			}
		}
		/// <summary>
		/// 加载户型数据
		/// </summary>
		/// <param name="nHouseID">户型编号</param>
		private void DisplayHouseData( int nHouseID )
		{
			HousesDB houseDB = new HousesDB();
			HousesDetail houseDetail = houseDB.GetHousesInfo(nHouseID);
			// A null result leaves all labels empty rather than throwing.
			if( houseDetail != null )
			{
				lblHouseName.Text = houseDetail.sHouseCode;
				lblHouseType.Text = houseDetail.sHouseTypeName;
				// "n2" gives two decimals with culture group separators, e.g. 1234.5 becomes
				// "1,234.50".
				lblArea.Text = houseDetail.dlBuildArea.ToString("n2");
				lblHouseArea.Text = houseDetail.dlUseArea.ToString("n2");
				lblStatus.Text = houseDetail.sSaleStatusDesc;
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
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sUrl;
			string sReturnUrl = txtReturnUrl.Text;
			// Any "||" in the stored URL is turned back into "&" before the check and the append.
			sReturnUrl = sReturnUrl.Replace("||","&");		
			// A rejected URL is emptied, so the redirect falls back to a bare relative
			// "?nNewHouseID=...".
			if( !IsLocalUrl(sReturnUrl) )
				sReturnUrl = "";
			string sQuery = "nNewHouseID="+HttpUtility.UrlEncode(txtHouseID.Text)+"&nReturnStatus="+HttpUtility.UrlEncode(txtReturnStatus.Text);
			// An existing query gets "&"; otherwise "?" starts one. Example: "List.aspx?a=1"
			// becomes "List.aspx?a=1&nNewHouseID=7&nReturnStatus=-1".
			if( sReturnUrl.IndexOf("?")>0 )
				sUrl = sReturnUrl+"&"+sQuery;
			else
				sUrl = sReturnUrl+"?"+sQuery;
			// The page lives in an iframe, so the parent location is set; the URL is
			// JavaScript-encoded to stay inside the single-quoted literal.
			Response.Write("<script Language=javascript>parent.location.href='"+HttpUtility.JavaScriptStringEncode(sUrl)+"';</script>");
		}

		private static bool IsLocalUrl(string sUrl)
		{
			foreach( char c in sUrl )
			{
				if( c < ' ' )
					return false;
			}
			string s = sUrl.Trim();
			if( s.StartsWith("//") || s.StartsWith("/\\") || s.StartsWith("\\") )
				return false;
			int nColon = s.IndexOf(':');
			int nStop = s.IndexOfAny(new char[]{'/','?','#'});
			return nColon < 0 || ( nStop >= 0 && nStop < nColon );
		}
	}
}
