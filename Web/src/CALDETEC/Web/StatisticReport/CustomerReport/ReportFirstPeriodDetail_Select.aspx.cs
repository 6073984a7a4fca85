/*
 * Collects a date range, a project/region/building choice from UCProject and a customer name. It
 * turns them into a query string for the data page, which it shows in an iframe written into
 * lblData. The first load builds that URL from query parameters, and the GO button builds it from
 * the posted form and the control's current selection. GetHistoryUrl packs a link back to the
 * mortgage selection page into one sHistoryUrl value.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.Web.Toolkit;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	public class ReportFirstPeriodDetail_Select : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.UserControl UCProject;
        protected System.Web.UI.WebControls.TextBox txtCustomerName;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request, and later requests rebuild the frame through
			// ibtGO_Click.
			if (!IsPostBack)
			{
				int nCompanyID = 5;
				if(Request.Params["nCompanyID"]!= null)
					nCompanyID = System.Int32.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID = System.Int32.Parse(nGetCompanyID().ToString());
				string sShowPage = "ReportFirstPeriodDetail_Data.aspx";
				Uri objShowPageUri;
				// The sShowPage override is used only when it parses as a relative URI and does
				// not start with "//" after normalizing. Normalizing turns backslashes into
				// slashes, strips tab, CR and LF, and trims. So "\\host/x" is rejected and
				// "Other.aspx" is accepted.
				if (Request.Params["sShowPage"]!= null && Uri.TryCreate(Request.Params["sShowPage"].ToString(), UriKind.Relative, out objShowPageUri) && !Request.Params["sShowPage"].ToString().Replace('\\','/').Replace("\t","").Replace("\r","").Replace("\n","").Trim().StartsWith("//"))
					sShowPage = Request.Params["sShowPage"].ToString();
				string sType = "1";
				// sType defaults to "1", and "0" counts as absent.
				if (Request.Params["sType"]!= null&&Request.Params["sType"].ToString() != "0")
					sType = Request.Params["sType"].ToString();				
				
                DateTime StartDate = System.DateTime.Now;
                DateTime EndDate = System.DateTime.Now;
                CheckData objCheckData = new CheckData();
                // An unparseable StartDate leaves the current time. A present but invalid EndDate
                // also stays at now.
                if (Request.Params["StartDate"]!=null && objCheckData.IfStrtoDateTime(Request.Params["StartDate"].ToString()))
                {
                    StartDate = System.DateTime.Parse(Request.Params["StartDate"].ToString());
                }
                if (Request.Params["EndDate"]!=null)
                {
                    if (objCheckData.IfStrtoDateTime(Request.Params["EndDate"].ToString()))
                        EndDate = System.DateTime.Parse(Request.Params["EndDate"].ToString());
                }
                else
                {
                    // Without EndDate, the range runs one month minus a day, so a start on the
                    // 15th ends on the 14th of the next month.
                    EndDate = StartDate.AddMonths(1).AddDays(-1);
                }

				txtStartDate.Text = StartDate.ToShortDateString();
				txtEndDate.Text = EndDate.ToShortDateString();

				// These pages send "0" for "any". The data page's GetParameter maps "0" to "-1".
				string sProjectID = "0";
				string sRegionID = "0";
				string sBuildingID = "0";
				
				string sProjectName ="";
				
				// Given sProjectID, the picker preselects the requested building, region and
				// project. Otherwise it uses the session project and falls back to all zeros when
				// that lookup throws.
				if (Request.Params["sProjectID"] != null && Request.Params["sProjectID"].ToString() != "")
				{
					sProjectID = Request.Params["sProjectID"].ToString();
					if (Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString() != "")
						sRegionID = Request.Params["nRegionID"].ToString();
					if (Request.Params["sBuildingID"] != null && Request.Params["sBuildingID"].ToString() != "")
						sBuildingID = Request.Params["sBuildingID"].ToString();
					((PublicPage.Project)UCProject).ShowBuilding(sBuildingID,sRegionID,sProjectID,"UCProject_");
					sProjectName = ((PublicPage.Project)this.UCProject).GetName();
				}
				else
				{
					try
					{
						((PublicPage.Project)UCProject).ShowBuilding("0","0",Session["nProjectID"].ToString(),"UCProject_");
					}
					catch
					{
						((PublicPage.Project)UCProject).ShowBuilding("0","0","0","UCProject_");
					}
					sProjectName = ((PublicPage.Project)this.UCProject).GetName();
				}
				// The project name and customer name are URL-encoded, while the IDs and dates are
				// passed as they stand.
				string sUrl = sShowPage+"?dtStartDate="+StartDate.ToShortDateString()+"&dtEndDate="+EndDate.ToShortDateString()+"&nProjectID="+sProjectID+"&nRegionID="+sRegionID+"&sBuildingID="+sBuildingID+"&sName="+HttpUtility.UrlEncode(sProjectName)+"&sType="+sType+"&sCustomerName="+HttpUtility.UrlEncode(txtCustomerName.Text);
				
				// Writes the history URL into the same per-user XML file that the data page loads.
				if (Request.Params["sHistoryUrl"] != null)
				{
					string sWebPath = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
					ReportMng objReportMng = new ReportMng();
					objReportMng.WriteHistoryUrlToXml(sWebPath);
				}
				// The history URL arrives already $$-encoded, so its own parameters stay out of
				// this query string.
				sUrl = sUrl +"&sHistoryUrl=" + GetHistoryUrl(sProjectID,sRegionID,sBuildingID);

				// The URL goes into a src attribute inside raw label markup, so it is
				// attribute-encoded.
				lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' "
					+ "marginHeight='0' src='" + HttpUtility.HtmlAttributeEncode(sUrl) +"' frameBorder='0' width='100%' scrolling='no' height='100%' "
					+ "runat='server'></IFRAME>";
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DateTime dtStartDate = System.DateTime.Now;
			DateTime dtEndDate = System.DateTime.Now;
			CheckData objCheckData = new CheckData();
			// The end date is read only when the start date is valid. Otherwise both stay at the
			// current time.
			if(objCheckData.IfStrtoDateTime(Request.Params["txtStartDate"]))
			{
				dtStartDate = System.DateTime.Parse(Request.Params["txtStartDate"].ToString());
				if(objCheckData.IfStrtoDateTime(Request.Params["txtEndDate"]))
					dtEndDate = System.DateTime.Parse(Request.Params["txtEndDate"].ToString());
			}
			
			// Reads the picker's current selection, then ShowBuilding redraws the control with
			// that same selection.
			string sProjectID = ((PublicPage.Project)UCProject).GetProjectID();
			string sRegionID = ((PublicPage.Project)UCProject).GetRegionID();
			string sBuildingID = ((PublicPage.Project)UCProject).GetBuildingID();
			string sProjectName = ((PublicPage.Project)UCProject).GetName();

			string sType = "1";
			if (Request.Params["sType"]!= null&&Request.Params["sType"].ToString() != "0")
				sType = Request.Params["sType"].ToString();				

			((PublicPage.Project)UCProject).ShowBuilding(sBuildingID,sRegionID,sProjectID,"UCProject_");

			string sShowPage = "ReportFirstPeriodDetail_Data.aspx";
			Uri objShowPageUri;
			if (Request.Params["sShowPage"]!= null && Uri.TryCreate(Request.Params["sShowPage"].ToString(), UriKind.Relative, out objShowPageUri) && !Request.Params["sShowPage"].ToString().Replace('\\','/').Replace("\t","").Replace("\r","").Replace("\n","").Trim().StartsWith("//"))
				sShowPage = Request.Params["sShowPage"].ToString();
			string sUrl = sShowPage+"?dtStartDate="+dtStartDate.ToShortDateString()+"&dtEndDate="+dtEndDate.ToShortDateString()+"&nProjectID="+sProjectID+"&nRegionID="+sRegionID+"&sBuildingID="+sBuildingID+"&sName="+HttpUtility.UrlEncode(sProjectName)+"&sType="+sType+"&sCustomerName="+HttpUtility.UrlEncode(txtCustomerName.Text);
			sUrl = sUrl+"&sHistoryUrl=" + GetHistoryUrl(sProjectID,sRegionID,sBuildingID);

			lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' "
				+ "marginHeight='0' src='" + HttpUtility.HtmlAttributeEncode(sUrl) +"' frameBorder='0' width='100%' scrolling='no' height='100%' "
				+ "runat='server'></IFRAME>";
		}
		/// <summary>
		/// Always points back to ReportProcessMortagage_Select.aspx and keeps sShowPage, sType,
		/// ReportLevel and nCompanyID when they are given. The dates come from the text boxes,
		/// which hold the posted values after a GO click.
		/// </summary>
		private string GetHistoryUrl(string sProjectID, string sRegionID, string sBuildingID)
		{
			string sHistoryUrl = "../CustomerReport/ReportProcessMortagage_Select.aspx";
			string sShowPage = "ReportFirstPeriodDetail_Data.aspx";
			if (Request.Params["sShowPage"]!= null)
				sShowPage = Request.Params["sShowPage"].ToString();
			sHistoryUrl = sHistoryUrl+"?sShowPage="+sShowPage;
			if (Request.Params["sType"]!= null&&Request.Params["sType"].ToString() != "0")
				sHistoryUrl = sHistoryUrl+"&sType="+Request.Params["sType"].ToString();
            if (Request.Params["ReportLevel"] != null)
                sHistoryUrl = sHistoryUrl + "&ReportLevel=" + Request.Params["ReportLevel"].ToString();
            if (Request.Params["nCompanyID"] != null )
                sHistoryUrl = sHistoryUrl + "&nCompanyID=" + Request.Params["nCompanyID"].ToString();
			sHistoryUrl = sHistoryUrl+"&sProjectID="+sProjectID;
			sHistoryUrl = sHistoryUrl+"&sRegionID="+sRegionID;
			sHistoryUrl = sHistoryUrl+"&sBuildingID="+sBuildingID;
			sHistoryUrl = sHistoryUrl+"&StartDate="+txtStartDate.Text+"&EndDate="+txtEndDate.Text;
			// Every "&" becomes "$$", so "...?sShowPage=X&sProjectID=3" travels as
			// "...?sShowPage=X$$sProjectID=3" in one parameter.
			sHistoryUrl = sHistoryUrl.Replace("&","$$");
			return sHistoryUrl;
		}
	}
}
