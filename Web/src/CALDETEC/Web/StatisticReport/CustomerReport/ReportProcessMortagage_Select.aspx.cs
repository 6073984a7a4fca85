/*
 * Shows a report selection form and an iframe that displays the report page. The first request
 * takes dates, project, region and building from the query string or the session and fills the
 * Project control; ibtGO_Click rebuilds the same values from the posted fields. Both build the
 * frame URL from the chosen values plus a history URL from GetHistoryUrl that leads back to this
 * page, and IsLocalPage decides whether a passed sShowPage may replace the default target.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.Web.PublicPage;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// ReportProcessMortagage_Select 的摘要说明。
	/// </summary>
	public class ReportProcessMortagage_Select : PageBase 
	{
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.UserControl UCProject;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				//判断公司ID
				int nCompanyID = 5;
				if (Request.Params["nCompanyID"]!=null)			nCompanyID = Int32.Parse(Request.Params["nCompanyID"].ToString());
				else											nCompanyID = Int32.Parse(this.nGetCompanyID().ToString());
				string sShowPage = "ReportProcessMortagage_Data.aspx";
				// A caller-supplied sShowPage replaces the default frame target only when
				// IsLocalPage accepts it.
				if (Request.Params["sShowPage"]!=null && IsLocalPage(Request.Params["sShowPage"]))			sShowPage = Request.Params["sShowPage"].ToString();					

				string  sType = "1";
				if(Request.Params["sType"]!=null&& Request.Params["sType"].ToString()!="0")					sType  = Request.Params["sType"].ToString();
            
				DateTime src_StartDate=System.DateTime.Now;
				DateTime src_EndDate=System.DateTime.Now;
				// Dates default to now, and an unparseable StartDate or EndDate is ignored. With
				// no EndDate at all, the end is one month after the start minus one day, so a
				// start on the first of a month ends on that month's last day.
				if (Request.Params["StartDate"]!=null )
				{
					if (new CheckData().IfStrtoDateTime(Request.Params["StartDate"].ToString()))
					{
						src_StartDate = System.DateTime.Parse(Request.Params["StartDate"].ToString());
					}
				}
				if (Request.Params["EndDate"]!=null) 
				{
					if (new CheckData().IfStrtoDateTime(Request.Params["EndDate"].ToString()))
					{
						src_EndDate = System.DateTime.Parse(Request.Params["EndDate"].ToString());	
					}
				}
				else																							src_EndDate = src_StartDate.AddMonths(1).AddDays(-1);	

				this.txtStartDate.Text = src_StartDate.ToShortDateString();
				this.txtEndDate.Text = src_EndDate.ToShortDateString();	

				string sProjectID = "0";
				string sRegionID = "0";
				string sBuildingID = "0";
				string sName="";
				// A project ID in the query selects project, region and building, with nRegionID
				// taking precedence over sRegionID. Otherwise the session's project is shown, and
				// "0" is used when reading it from the session fails.
				if (Request.Params["sProjectID"] != null && Request.Params["sProjectID"].ToString() != "")
				{

					sProjectID = Request.Params["sProjectID"].ToString();
					if (Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString() != "")
						sRegionID = Request.Params["nRegionID"].ToString();
					else if (Request.Params["sRegionID"] != null && Request.Params["sRegionID"].ToString() != "")
						sRegionID = Request.Params["sRegionID"].ToString();
					if (Request.Params["sBuildingID"]!=null && Request.Params["sBuildingID"].ToString()!="" )
						sBuildingID = Request.Params["sBuildingID"].ToString();

					((Project)this.UCProject).ShowBuilding(sBuildingID,sRegionID,sProjectID,"UCProject_");

					sName = ((Project)this.UCProject).GetName();
				}
			
				else
				{
					try
					{
						((Project)this.UCProject).ShowBuilding("0","0",this.Session["nProjectID"].ToString(),"UCProject_");
					}
					catch
					{
						((Project)this.UCProject).ShowBuilding("0","0","0","UCProject_");
					}
									
				
					sName=((Project)this.UCProject).GetName();
				}

				// sName and the customer name are URL-encoded; the IDs and short dates are
				// inserted as they are.
				sShowPage = sShowPage+"?dtStartDate="+src_StartDate.ToShortDateString()+"&dtEndDate="+src_EndDate.ToShortDateString()+"&nProjectID="+sProjectID+"&nRegionID="+sRegionID+"&sBuildingID="+sBuildingID+"&sName="+HttpUtility.UrlEncode(sName)+"&sType="+sType+"&sCustomerName="+HttpUtility.UrlEncode(this.txtCustomerName.Text);
				
				// When sHistoryUrl is present, ReportMng.WriteHistoryUrlToXml runs against the
				// user's XML file, the same path the report page reads its back link from.
				if (Request.Params["sHistoryUrl"]!=null)
				{
					string sHistoryMapPath= Server.MapPath("../../"+nGetUserID().ToString()+".xml");
					ReportMng myReportMng = new ReportMng();
					myReportMng.WriteHistoryUrlToXml(sHistoryMapPath);
				}
                 
				sShowPage =sShowPage+"&sHistoryUrl="+this.GetHistoryUrl(sProjectID,sRegionID,sBuildingID);
				

				// The whole URL is attribute-encoded before it goes into the src attribute of the
				// iframe markup written to the label.
				this.lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src=\""+HttpUtility.HtmlAttributeEncode(sShowPage)+"\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The end date is read only when the start date is valid; otherwise both stay at now.
		/// Project, region, building and name come from the Project control's current selection.
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DateTime src_StartDate=System.DateTime.Now;
			DateTime src_EndDate=System.DateTime.Now;

			CheckData myCheckData = new CheckData();
			if (myCheckData.IfStrtoDateTime(Request.Params["txtStartDate"]))
			{
				src_StartDate = System.DateTime.Parse(Request.Params["txtStartDate"].ToString());	
				if (myCheckData.IfStrtoDateTime(Request.Params["txtEndDate"]))
					src_EndDate = System.DateTime.Parse(Request.Params["txtEndDate"].ToString());	
			}
			
			string sProjectID = ((Project)this.UCProject).GetProjectID();
			string sRegionID = ((Project)this.UCProject).GetRegionID();
			string sBuildingID = ((Project)this.UCProject).GetBuildingID();
			string sName = ((Project)this.UCProject).GetName();

			string  sType = "1";
			if(Request.Params["sType"]!=null&& Request.Params["sType"].ToString()!="0")					sType  = Request.Params["sType"].ToString();
            	
			((Project)this.UCProject).ShowBuilding(sBuildingID,sRegionID,sProjectID,"UCProject_");
            
			string sShowPage = "ReportProcessMortagage_Data.aspx";
			if ( Request.Params["sShowPage"]!=null && IsLocalPage(Request.Params["sShowPage"]) )	sShowPage = Request.Params["sShowPage"].ToString();
			
			sShowPage = sShowPage+"?dtStartDate="+src_StartDate.ToShortDateString()+"&dtEndDate="+src_EndDate.ToShortDateString()+"&nProjectID="+sProjectID.ToString()+"&nRegionID="+sRegionID.ToString()+"&sBuildingID="+sBuildingID+"&sName="+HttpUtility.UrlEncode(sName)+"&sType="+sType+"&sCustomerName="+HttpUtility.UrlEncode(this.txtCustomerName.Text);
			
			sShowPage =sShowPage+"&sHistoryUrl="+this.GetHistoryUrl(sProjectID,sRegionID,sBuildingID);

			this.lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src=\""+HttpUtility.HtmlAttributeEncode(sShowPage)+"\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}

		
		/// <summary>
		/// Builds a link back to this page carrying sShowPage, sType, ReportLevel, nCompanyID, the
		/// IDs and the text box dates. Every &amp; becomes $$ so the link travels as one query
		/// value: ?sShowPage=X&amp;sType=2 becomes ?sShowPage=X$$sType=2.
		/// </summary>
		private string GetHistoryUrl(string sProjectID,string sRegionID,string sBuildingID)
		{
			string sHistoryUrl = "../CustomerReport/ReportProcessMortagage_Select.aspx";

			string sShowPage = "ReportProcessMortagage_Data.aspx";
			if ( Request.Params["sShowPage"]!=null )		sShowPage = Request.Params["sShowPage"].ToString();
			sHistoryUrl = sHistoryUrl+"?sShowPage="+sShowPage;
			if (Request.Params["sType"]!=null && Request.Params["sType"].ToString()!="0")	sHistoryUrl=sHistoryUrl+"&sType="+Request.Params["sType"].ToString();
			if (Request.Params["ReportLevel"]!=null)		sHistoryUrl=sHistoryUrl+"&ReportLevel="+Request.Params["ReportLevel"].ToString();
			if (Request.Params["nCompanyID"] != null)		sHistoryUrl=sHistoryUrl+"&nCompanyID="+Request.Params["nCompanyID"].ToString();

			sHistoryUrl=sHistoryUrl+"&sProjectID="+sProjectID;
			sHistoryUrl=sHistoryUrl+"&sRegionID="+sRegionID;
			sHistoryUrl=sHistoryUrl+"&sBuildingID="+sBuildingID;
			sHistoryUrl=sHistoryUrl+"&StartDate="+this.txtStartDate.Text+"&EndDate="+this.txtEndDate.Text;
			sHistoryUrl=sHistoryUrl.Replace("&","$$");
			return sHistoryUrl;
		}

		private bool IsLocalPage(string sPage)
		{
			if (sPage.Length == 0 || sPage.IndexOf(':') >= 0 || sPage.IndexOf('\\') >= 0) return false;
			if (Char.IsWhiteSpace(sPage[0]) || Char.IsControl(sPage[0])) return false;
			return !sPage.StartsWith("//");
		}
	}

}
