/*
 * Builds the selection page for the payment detail report and shows the result in an IFRAME,
 * written into lblData, that points at the data page. Its URL carries the date range, the project,
 * region and building from the Project user control, the type and the customer name. The first
 * load takes its values from the query string, which is how the back-navigation URL restores a
 * previous selection. The GO button rebuilds the URL from the posted values. Each URL also carries
 * sHistoryUrl, a link back to this page with its own separators rewritten by GetHistoryUrl.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Web.Toolkit ;
using CALDETEC.Web.PublicPage ; 
using CALDETEC.BusinessRules ;


namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportPaymentDetail_Select 的摘要说明。
	/// </summary>
	public class ReportPaymentDetail_Select : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.UserControl UCProject;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.IsPostBack)
			{
				//获取公司ID
				int nCompanyID = 5 ;
				// Takes the company ID from the query string when present, and otherwise from
				// PageBase's nGetCompanyID.
				if(Request.Params["nCompanyID"] !=null ) nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				else nCompanyID = int.Parse(nGetCompanyID().ToString());

				string sPage = "ReportPaymentDetail_Data.aspx" ;
				// A page named in sShowPage replaces the default target only when IsRelativePage
				// accepts it.
				if(Request.Params["sShowPage"] != null && IsRelativePage(Request.Params["sShowPage"].ToString()))
					sPage = Request.Params["sShowPage"].ToString() ;

				//手机号码
				if(Request.Params["sCustomerName"] !=null ) this.txtCustomerName.Text = Request.Params["sCustomerName"].ToString() ;

				DateTime dtStartDate = DateTime.Now ;
				DateTime dtEndDate = DateTime.Now;


				// Dates that are missing or fail CheckData stay at today. With no EndDate the
				// range runs to one day before the same day next month, so a 1 March start ends on
				// 31 March.
				if(Request.Params["StartDate"] != null )
				{
					if(new CheckData().IfStrtoDateTime(Request.Params["StartDate"].ToString()))
						dtStartDate = DateTime.Parse(Request.Params["StartDate"].ToString()) ;
				}
				if(Request.Params["EndDate"] != null ) 
				{
					if(new CheckData().IfStrtoDateTime(Request.Params["EndDate"].ToString()))
						dtEndDate = DateTime.Parse(Request.Params["EndDate"].ToString()) ;
				}
				else
				{
					dtEndDate = dtStartDate.AddMonths(1).AddDays(-1);
				}

				this.txtStartDate.Text  = dtStartDate.ToShortDateString();
				this.txtEndDate.Text    = dtEndDate.ToShortDateString();

				string sProjectID = "0";
				string sRegionID = "0";
				string sBuildingID = "0";
				string sName ="" ;
				
				// A project passed in, as from the history URL, restores the control with its
				// region and building. Otherwise the session's project is used, and the catch
				// falls back to "0" when reading the session value fails.
				if(Request.Params["sProjectID"] != null && Request.Params["sProjectID"].ToString() != "" )
				{
					sProjectID = Request.Params["sProjectID"].ToString();
					if(Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString() != "") 
						sRegionID = Request.Params["nRegionID"].ToString();
					if(Request.Params["sBuildingID"] != null && Request.Params["sBuildingID"].ToString() != "") 
						sBuildingID = Request.Params["sBuildingID"].ToString();
					//显示建筑物
					((Project)(UCProject)).ShowBuilding(sBuildingID,sRegionID,sProjectID,"UCProject_");
					sName = ((Project)(UCProject)).GetName();
				}
				else
				{
					try
					{
						((Project)(UCProject)).ShowBuilding("0" ,"0" , Session["nProjectID"].ToString() , "UCProject_") ;
					}
					catch
					{
						((Project)(UCProject)).ShowBuilding("0" ,"0" ,"0"  , "UCProject_") ;
					}
					sName = ((Project)(UCProject)).GetName();
				}
				// This first URL has no sType, so the data page falls back to type "1".
				string Data = sPage + "?dtStartDate="+ dtStartDate.ToShortDateString() + "&dtEndDate=" + dtEndDate.ToShortDateString()+ "&nProjectID=" + sProjectID +"&nRegionID=" +sRegionID +"&sBuildingID=" + sBuildingID + "&sName=" + sName + "&sCustomerName=" + this.txtCustomerName.Text ;

				//---------如果是返回键使用---------//
				if(Request.Params["sHistoryUrl"] != null)
				{
					string filepath = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
					ReportMng myReport = new ReportMng();
					myReport.WriteHistoryUrlToXml(filepath) ;
				}
				Data = Data + "&sHistoryUrl=" + GetHistoryUrl(sProjectID,sRegionID,sBuildingID);
				//---------如果是返回键使用---------//

				this.lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='" + HttpUtility.HtmlAttributeEncode(Data) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

			}

		}

		#region Web Form 设计器生成的代码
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
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The end date is read only when the posted start date is valid. Otherwise both dates stay
		/// at now.
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DateTime dtStartDate = System.DateTime.Now ;
			DateTime dtEndDate = System.DateTime.Now;

			CheckData myCheckData = new CheckData();
			if(myCheckData.IfStrtoDateTime(Request.Params["txtStartDate"]) )
			{
				 dtStartDate = DateTime.Parse(Request.Params["txtStartDate"].ToString());
				 if(myCheckData.IfStrtoDateTime(Request.Params["txtEndDate"]) )
					 dtEndDate = DateTime.Parse(Request.Params["txtEndDate"].ToString());

			}
			
			string sProjectID = ((Project)(UCProject)).GetProjectID();
			string sRegionID = ((Project)(UCProject)).GetRegionID();
			string sBuildingID = ((Project)(UCProject)).GetBuildingID();
			string sName = ((Project)(UCProject)).GetName();

			//获取收款类型
			string sType = "1" ;
			// Defaults to type "1" when the dropdown has no selection.
			if(this.ddlType.SelectedIndex != -1 ) sType = this.ddlType.SelectedItem.Value ;

			//手机号码
			string sCustomerName = this.txtCustomerName.Text ;
			((Project)(UCProject)).ShowBuilding(sBuildingID,sRegionID,sProjectID,"UCProject_");


			String sPage = "ReportPaymentDetail_Data.aspx" ;
				if(Request.Params["sShowPage"] != null && IsRelativePage(Request.Params["sShowPage"].ToString()))
					sPage = Request.Params["sShowPage"].ToString() ;

			string Data = sPage + "?dtStartDate="+ dtStartDate.ToShortDateString() + "&dtEndDate=" + dtEndDate.ToShortDateString()+ "&nProjectID=" + sProjectID +"&nRegionID=" +sRegionID +"&sBuildingID=" + sBuildingID + "&sName=" + sName + "&sType=" + sType + "&sCustomerName=" + sCustomerName;

			//---------如果是返回键使用---------//
			Data = Data + "&sHistoryUrl=" + GetHistoryUrl(sProjectID,sRegionID,sBuildingID);
			//---------如果是返回键使用---------//

			this.lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='" + HttpUtility.HtmlAttributeEncode(Data) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}

		private static bool IsRelativePage(string sPage)
		{
			return Uri.IsWellFormedUriString(sPage, UriKind.Relative) && !sPage.StartsWith("//") && !sPage.StartsWith("\\");
		}
		#region 拼写历史Url
		/// <summary>
		/// Rebuilds a link back to this page with the current selection. The dates come from the
		/// text boxes, which after a GO postback hold the posted values.
		/// </summary>
		private string GetHistoryUrl(string sProjectID,string sRegionID,string sBuildingID)
		{
			
			string sHistoryUrl = "../SalesReport/ReportPaymentDetail_Select.aspx" ; 
			string sPageName = "ReportPaymentDetail_Data.aspx" ;

			//sPage值
			if(Request.Params["sShowPage"] != null && IsRelativePage(Request.Params["sShowPage"].ToString())) sPageName = Request.Params["sShowPage"].ToString() ;
			sHistoryUrl = sHistoryUrl + "?sShowPage=" + sPageName ;
			if(Request.Params["sType"] != null && Request.Params["sType"].ToString() != "0" ) 
				sHistoryUrl = sHistoryUrl + "&sType=" + Request.Params["sType"].ToString();
			if(Request.Params["nCompanyID"] != null) sHistoryUrl = sHistoryUrl + "&nCompanyID=" + Request.Params["nCompanyID"].ToString();
			if(Request.Params["sCustomerName"] != null) sHistoryUrl = sHistoryUrl + "&sCustomerName=" + Request.Params["sCustomerName"].ToString();
			sHistoryUrl = sHistoryUrl + "&sProjectID=" + sProjectID ;

			sHistoryUrl = sHistoryUrl + "&sRegionID=" + sRegionID ;

			sHistoryUrl = sHistoryUrl + "&sBuildingID=" + sBuildingID;

			sHistoryUrl = sHistoryUrl + "&StartDate=" + this.txtStartDate.Text + "&EndDate=" + this.txtEndDate.Text  ;

			//转换Url 成文本
			//将url中的&转成$$
			sHistoryUrl = sHistoryUrl.Replace("&","$$");
			// Every "&" has become "$$", so the whole link travels as the single sHistoryUrl value
			// inside the outer query string. For example, "?sShowPage=P.aspx&sProjectID=3" becomes
			// "?sShowPage=P.aspx$$sProjectID=3".
			return sHistoryUrl;
		}
		#endregion 拼写历史Url
	}
}
