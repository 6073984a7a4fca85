/*
 * Builds a house-changes report view by working out dates, a project/region/building selection and
 * a customer name, then writing an IFRAME into lblData that points at a data page with those
 * values in its query string. On first load, Page_Load reads the values from request parameters
 * and fills the UCProject control. On a GO click, ibtGO_Click reads the posted text boxes and the
 * control's current selection, and also adds sType. Both paths use GetShowPage for the target page
 * and GetHistoryUrl for a return link to this page. InitRuntimeParam has to fill ddlHouseUse
 * before anything reads it.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	public class ReportHouseChanges_Select : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.WebControls.DropDownList ddlHouseUse;
		protected System.Web.UI.WebControls.ImageButton ibtGO;

		/// <summary>
		/// Declared as a plain UserControl but cast to CALDETEC.Web.PublicPage.Project at every
		/// use, so the markup must place that control type here or each cast throws
		/// InvalidCastException.
		/// </summary>
		protected System.Web.UI.UserControl UCProject;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

            if (!IsPostBack)
            {
                // Runs only on the first request, so the dropdown is filled once before sType
                // reads it just below.
                InitRuntimeParam();
                // int.Parse throws FormatException if the nCompanyID parameter is not a whole
                // number.
                int nCompanyID = 5;
                if (Request.Params["nCompanyID"] != null)
                    nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
                else
                    nCompanyID = int.Parse(nGetCompanyID().ToString());

                string sShowPage = GetShowPage();

			    string sType = "1";
			    // Once InitRuntimeParam has run, the list holds at least the "所有" item, which is
			    // selected by default, so sType becomes "-1" here rather than staying "1".
			    if (ddlHouseUse.SelectedIndex != -1)
				    sType = ddlHouseUse.SelectedItem.Value;

			    if (Request.Params["sCustomerName"] != null)
				    txtCustomerName.Text = Request.Params["sCustomerName"].ToString();

                DateTime StartDate = System.DateTime.Now;
                DateTime EndDate = System.DateTime.Now;

                // A missing or unparsable StartDate leaves today. A missing EndDate becomes the
                // start plus one month minus one day, so a start of March 15 gives April 14. An
                // EndDate that is present but unparsable stays at today.
                if (Request.Params["StartDate"] != null && new CheckData().IfStrtoDateTime(Request.Params["StartDate"].ToString()))
                    StartDate = DateTime.Parse(Request.Params["StartDate"].ToString());
                if (Request.Params["EndDate"] != null)
                {
                    if (new CheckData().IfStrtoDateTime(Request.Params["EndDate"].ToString()))
                        EndDate = DateTime.Parse(Request.Params["EndDate"].ToString());
                }
                else
                    EndDate = StartDate.AddMonths(1).AddDays(-1);

                // ToShortDateString follows the current culture, and these same strings go into
                // the data URL and, through GetHistoryUrl, into the history link.
                txtStartDate.Text = StartDate.ToShortDateString();
                txtEndDate.Text = EndDate.ToShortDateString();

                #region 区域参数赋值
                string sProjectID = "0";
                string sRegionID = "0";
                string sBuildingID = "0";
                string sCurrencyID = "0";
                string sName = "";

                // Region and building are read only when a project is given. Otherwise the control
                // shows the session's nProjectID, and the URL still carries project "0".
                if (Request.Params["sProjectID"] != null && Request.Params["sProjectID"].ToString() != "")
                {
                    sProjectID = Request.Params["sProjectID"].ToString();
                    if (Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString() != "")
                        sRegionID = Request.Params["nRegionID"].ToString();
                    if (Request.Params["sBuildingID"] != null && Request.Params["sBuildingID"].ToString() != "")
                        sBuildingID = Request.Params["sBuildingID"].ToString();

                    ((CALDETEC.Web.PublicPage.Project)UCProject).ShowBuilding(sBuildingID, sRegionID, sProjectID, "UCProject_");
                    sName = ((CALDETEC.Web.PublicPage.Project)UCProject).GetName();
                }
                else
                {
                    // If Session["nProjectID"] is missing, ToString throws, and the catch falls
                    // back to showing project "0".
                    try
                    {
                        ((CALDETEC.Web.PublicPage.Project)UCProject).ShowBuilding("0", "0", Session["nProjectID"].ToString(), "UCProject_");
                    }
                    catch
                    { ((CALDETEC.Web.PublicPage.Project)UCProject).ShowBuilding("0", "0", "0", "UCProject_"); }
                    sName = ((CALDETEC.Web.PublicPage.Project)UCProject).GetName();
                }
                #endregion

                // Unlike the URL built in ibtGO_Click, this one carries no sType.
                string sUrl = sShowPage + "?dtStartDate=" + StartDate.ToShortDateString() + "&dtEndDate=" + EndDate.ToShortDateString() + "&nProjectID=" + sProjectID + "&nRegionID=" + sRegionID + "&sBuildingID=" + sBuildingID + "&sName=" + sName + "&sCustomerName=" + txtCustomerName.Text;
			
                if (Request.Params["sHistoryUrl"] != null)
				{
					// Writes the history to an XML file named after the current user ID, two
					// folders above this page.
					string sPath = Server.MapPath("../../"+ nGetUserID().ToString()+".xml");		
					ReportMng oReportMng = new ReportMng();
					oReportMng.WriteHistoryUrlToXml (sPath);
				}
				sUrl = sUrl + "&sHistoryUrl=" + GetHistoryUrl(sProjectID, sRegionID, sBuildingID);
				// HtmlEncode turns each & into &amp; inside the src attribute, and the browser
				// decodes it back before requesting the page.
				lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src=\"" + HttpUtility.HtmlEncode(sUrl) + "\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and Click handlers are
			// attached before those events fire.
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

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DateTime StartDate = System.DateTime.Now;
			DateTime EndDate = System.DateTime.Now;
			CheckData CD = new CheckData();
			// If the start text fails, both dates stay at today. An invalid end text leaves the end date at today.
			if (CD.IfStrtoDateTime(Request.Params["txtStartDate"]))
			{
				StartDate = DateTime.Parse(Request.Params["txtStartDate"].ToString());
				if (CD.IfStrtoDateTime(Request.Params["txtEndDate"]))
					EndDate = DateTime.Parse(Request.Params["txtEndDate"].ToString());
			}

			// Takes whatever the user selected in UCProject on this postback, then ShowBuilding
			// re-renders the control with that same selection.
			string sProjectID = ((CALDETEC.Web.PublicPage.Project)UCProject).GetProjectID();
			string sRegionID = ((CALDETEC.Web.PublicPage.Project)UCProject).GetRegionID();
			string sBuildingID = ((CALDETEC.Web.PublicPage.Project)UCProject).GetBuildingID();
			string sName = ((CALDETEC.Web.PublicPage.Project)UCProject).GetName();
			string sType = "1";
			if (ddlHouseUse.SelectedIndex != -1)
				sType = ddlHouseUse.SelectedItem.Value;
			string sCustomerName = txtCustomerName.Text;

			((CALDETEC.Web.PublicPage.Project)UCProject).ShowBuilding(sBuildingID, sRegionID, sProjectID, "UCProject_");

            string sShowPage = GetShowPage();

            string sUrl = sShowPage + "?dtStartDate=" + StartDate.ToShortDateString() + "&dtEndDate=" + EndDate.ToShortDateString() + "&nProjectID=" + sProjectID.ToString() + "&nRegionID=" + sRegionID.ToString() + "&sBuildingID=" + sBuildingID +"&sName=" + sName+ "&sType=" + sType + "&sCustomerName=" + sCustomerName;
			
			sUrl = sUrl + "&sHistoryUrl=" + GetHistoryUrl(sProjectID, sRegionID, sBuildingID);
					
			lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src=\"" + HttpUtility.HtmlEncode(sUrl) + "\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}

		private string GetShowPage()
		{
			string sShowPage = "ReportHouseChanges_Data.aspx";
			if (Request.Params["sShowPage"] != null)
			{
				string sPage = Request.Params["sShowPage"].ToString();
				string sPath = sPage;
				int nQuery = sPage.IndexOf('?');
				if (nQuery >= 0)
					sPath = sPage.Substring(0, nQuery);
				if (sPath.IndexOf(':') < 0 && sPath.IndexOf('\\') < 0 && !sPath.TrimStart().StartsWith("//"))
					sShowPage = sPage;
			}
			return sShowPage;
		}

		/// <summary>
		/// Returns a link back to this page with the current selection. The final Replace turns
		/// every &amp; into "$$", so the whole link travels as the single sHistoryUrl value in the
		/// outer query string.
		/// </summary>
		private string GetHistoryUrl(string sProjectID, string sRegionID, string sBuildingID)
		{
			string sHistoryUrl = "../SalesReport/ReportHouseChanges_Select.aspx";

			string sShowPage = GetShowPage();

			sHistoryUrl = sHistoryUrl + "?sShowPage=" + sShowPage;

			// sType comes from the request, not from the dropdown, and is left out when it is "0".
			if (Request.Params["sType"] != null && Request.Params["sType"].ToString() !="0")
				sHistoryUrl = sHistoryUrl + "&sType=" + Request.Params["sType"].ToString();
			if( Request.Params["nCompanyID"] != null)
				sHistoryUrl = sHistoryUrl + "&nCompanyID=" + Request.Params["nCompanyID"].ToString();
			if( Request.Params["sCustomerName"] != null)
				sHistoryUrl = sHistoryUrl + "&sCustomerName=" + Request.Params["sCustomerName"].ToString();

			sHistoryUrl = sHistoryUrl +"&sProjectID="+ sProjectID;
			sHistoryUrl = sHistoryUrl +"&sRegionID="+ sRegionID;
			sHistoryUrl = sHistoryUrl +"&sBuildingID="+ sBuildingID;
			// Uses the text boxes' current text, so in Page_Load this has to be called after
			// txtStartDate and txtEndDate have been set.
			sHistoryUrl = sHistoryUrl +"&StartDate="+ txtStartDate.Text;
			sHistoryUrl = sHistoryUrl +"&EndDate="+ txtEndDate.Text;

			sHistoryUrl =  sHistoryUrl.Replace("&","$$");
			return sHistoryUrl;
		}
        

		/// <summary>
		/// Adds one item per runtime parameter row named 'HouseUseID', with the caption as text and
		/// nID as value. It then inserts "所有" with value "-1" at index 0, so that item comes first.
		/// When no rows come back, the list holds only that item, and each extra call adds the
		/// items again.
		/// </summary>
		private void InitRuntimeParam()
		{
			int j=0;		
			RunTimeParameterDB oRunTimeParameter = new RunTimeParameterDB();
			RunTimeParameterDetail[] objRunTimeParameterList = oRunTimeParameter.GetRunTimeParameterInfo("*","sParameterName","='HouseUseID'");
			if(objRunTimeParameterList != null  && objRunTimeParameterList.Length>0)
			{
				for(j=0;j<objRunTimeParameterList.Length;j++)
				    ddlHouseUse.Items.Add(new ListItem(objRunTimeParameterList[j].sParameterCaption,objRunTimeParameterList[j].nID.ToString()));
			}
			ddlHouseUse.Items.Insert(0, new ListItem("所有","-1"));
		}
	}
}
