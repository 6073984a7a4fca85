/*
 * Builds the selection page for the company sales total report. On first load it reads the report
 * level, company and project from the query string, or from the user's defaults when they are
 * absent. It then fills the company and project lists and renders an iframe whose URL points at
 * the data page and carries those choices. Levels "1" and "2" report on a company, and level "3"
 * reports on a project of the selected company. The go button rebuilds the same iframe URL from
 * the current selections and the posted end date. Every data URL carries a return link built by
 * GetHistoryUrl.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.Utilities;
using CALDETEC.Utilities.ExceptionUtility;
using CALDETEC.Configuration;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportSaleTotalForCompany_Select 的摘要说明。
	/// </summary>
	public class ReportSaleTotalForCompany_Select : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblStatLevel;
		protected System.Web.UI.WebControls.DropDownList ddlStatLevel;
		/// <summary>
		/// Keeps the report level from the first load; ibtGO_Click and ddlProjectBind read it from
		/// here rather than from the request.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtReportLevel;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{	
				string sName = "";
				// Without a ReportLevel parameter the page reports at project level.
				string sReportLevel = "3";
				if (Request.Params["ReportLevel"] != null) 
					sReportLevel =Request.Params["ReportLevel"].ToString();
				this.txtReportLevel.Text = sReportLevel;
				int nCompanyID = 5;
				// A company ID in the query string pins the company, so the list is disabled;
				// otherwise the user's own company is used.
				if (Request.Params["nCompanyID"] != null) 
				{
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
          this.ddlCompany.Enabled = false;
				}
				else
					nCompanyID = int.Parse(nGetCompanyID().ToString());
				int nProjectID = 0;
				if (Request.Params["nProjectID"] != null) 
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				else
					nProjectID = int.Parse(nGetProjectID().ToString());

				// Levels 1 and 2 both name the report after the preselected company; level 1 also
				// hides the company list and its label.
				if(sReportLevel == "1")
				{
					this.ddlCompanyBind(nCompanyID);
					this.ddlSelected(this.ddlCompany, nCompanyID.ToString());
					sName = this.ddlCompany.SelectedItem.Text;
					this.ddlCompany.Visible = false;
					this.lblCompany.Visible = false;
				}
				else if(sReportLevel == "2")
				{
					this.ddlCompanyBind(nCompanyID);
					this.ddlSelected(this.ddlCompany, nCompanyID.ToString());
					sName = this.ddlCompany.SelectedItem.Text;
				}
				else if(sReportLevel == "3")
				{
					this.ddlCompanyBind(nCompanyID);
					this.ddlSelected(this.ddlCompany, nCompanyID.ToString());
					// ddlSelected leaves the list's default first item selected when the requested
					// ID is absent, so the shown company's value replaces nCompanyID before
					// projects are loaded; a parse failure keeps the earlier ID.
					try
					{
						if (this.ddlCompany.SelectedIndex != -1)
							nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
					}
					catch 
					{
					}
					this.ddlProjectBind(nCompanyID);
					
					// Without a project parameter the second entry is preselected; a one-entry
					// list, such as the placeholder row, makes index 1 throw, and the catch then
					// selects the default project ID instead.
					try
					{
						if (Request.Params["nProjectID"] != null)
							this.ddlSelected(this.ddlProject, nProjectID.ToString());
						else
							this.ddlProject.SelectedIndex = 1;
						nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
					}
					catch
					{
						this.ddlSelected(this.ddlProject, nProjectID.ToString());
					}
					sName = this.ddlProject.SelectedItem.Text;
				}

				// A caller-supplied data page is used only when IsRelativePage accepts it.
				string sShowPage = "ReportSaleTotalForCompany_Data.aspx";
				if (Request.Params["sShowPage"] != null && IsRelativePage(Request.Params["sShowPage"].ToString())) 
					sShowPage = Request.Params["sShowPage"].ToString();
                DateTime endDate = DateTime.Now;
				this.txtEndDate.Text = endDate.ToShortDateString();
				this.txtName.Text = sName;
				string sStatLevel = this.ddlStatLevel.SelectedItem.Value;
				// Produces e.g. "ReportSaleTotalForCompany_Data.aspx?dtEndDate=<short
				// date>&sName=...&ReportLevel=3&nCompanyID=7&nProjectID=12&sStatLevel=..."; the
				// date text follows the server culture.
				sShowPage += "?dtEndDate=" + endDate.ToShortDateString() +
					"&sName=" + sName + "&ReportLevel=" + sReportLevel + "&nCompanyID=" + nCompanyID + 
					"&nProjectID=" + nProjectID + "&sStatLevel=" + sStatLevel;
				// When the request carries sHistoryUrl, the per-user file ../../<userID>.xml is
				// handed to ReportMng.WriteHistoryUrlToXml.
				if (Request.Params["sHistoryUrl"] != null)
				{
					string sSourceFile=Server.MapPath("../../" + this.nGetUserID().ToString() + ".xml");
					new ReportMng().WriteHistoryUrlToXml(sSourceFile);
				}
				sShowPage += "&sHistoryUrl=" + GetHistoryUrl();
				// The URL is attribute-encoded because it sits inside the double-quoted src
				// attribute.
				this.lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src=\"" + HttpUtility.HtmlAttributeEncode(sShowPage) + 
					"\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";	
			}
		}

    protected override void OnInit(EventArgs e)
    {
      //
      // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
      //
      InitializeComponent();
      base.OnInit(e);
      CALDETEC_PageInit(this);
    }
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Repeats the first-load URL building on postback, but takes company and project from the
		/// lists and the end date from the posted txtEndDate when CheckData accepts it, otherwise
		/// today.
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DateTime endDate = DateTime.Now;
			if (new CALDETEC.Web.Toolkit.CheckData().IfStrtoDateTime(Request.Params["txtEndDate"]))
				endDate = DateTime.Parse(Request.Params["txtEndDate"].ToString());
			string sShowPage = "ReportSaleTotalForCompany_Data.aspx";
			if (Request.Params["sShowPage"] != null && IsRelativePage(Request.Params["sShowPage"].ToString())) 
				sShowPage = Request.Params["sShowPage"].ToString();
			string sReportLevel = this.txtReportLevel.Text;
			int nCompanyID = 5;
			if (Request.Params["nCompanyID"] != null) 
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(nGetCompanyID().ToString());
			// nProjectID stays 0 for levels 1 and 2; only level 3 reads the project list.
			int nProjectID = 0;
			string sName = "";
			string sStatLevel = this.ddlStatLevel.SelectedItem.Value;
			if(sReportLevel == "1")
			{
				nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
				this.ddlSelected(this.ddlCompany, nCompanyID.ToString());
				sName = this.ddlCompany.SelectedItem.Text;
				ddlCompany.Visible = false;
				this.lblCompany.Visible = false;
			}
			else if (sReportLevel == "2")
			{
				nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
				this.ddlSelected(this.ddlCompany, nCompanyID.ToString());
				sName = this.ddlCompany.SelectedItem.Text;
			}
			else if(sReportLevel == "3")
			{
				if (this.ddlCompany.SelectedIndex != -1)
					nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
				nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
				this.ddlSelected(this.ddlProject, nProjectID.ToString());
				sName = this.ddlProject.SelectedItem.Text;
			}
			this.txtName.Text = sName;
			sShowPage += "?dtEndDate=" + endDate.ToShortDateString() +
				"&sName=" + this.txtName.Text + "&ReportLevel=" + sReportLevel + "&nCompanyID=" + nCompanyID + 
				"&nProjectID=" + nProjectID + "&sStatLevel=" + sStatLevel;
			sShowPage += "&sHistoryUrl=" + GetHistoryUrl();
			this.lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src=\"" + HttpUtility.HtmlAttributeEncode(sShowPage) + 
				"\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}

		private static bool IsRelativePage(string sPage)
		{
			if (sPage.Replace('\\', '/').StartsWith("//"))
				return false;
			int nColon = sPage.IndexOf(':');
			if (nColon < 0)
				return true;
			int nEnd = sPage.IndexOfAny(new char[] {'/', '?', '#'});
			return nEnd >= 0 && nEnd < nColon;
		}

		/// <summary>
		/// Fills the company list from GetCompanies. When that returns no rows, a single row is
		/// built from GetCompaniesInfo, so the list always holds the requested company. The list is
		/// enabled only when the session's nSystemRole is outside 0–4 and 11. A missing or
		/// non-numeric role leaves 0, so the list is disabled.
		/// </summary>
		public void ddlCompanyBind(int nCompanyID)
		{
			CompaniesDB company = new CompaniesDB();

			DataTable dt = company.GetCompanies(nCompanyID);
			if (dt.Rows.Count == 0)
			{
				DataRow dr = dt.NewRow();
				dr["CompanyID"] = nCompanyID;
				company = new CompaniesDB();
				CompaniesDetail companydetail = company.GetCompaniesInfo(nCompanyID);
				dr["CompanyName"] = companydetail.sCompanyName;
				dt.Rows.InsertAt(dr,0);
			}
			//公司列表
			this.ddlCompany.DataValueField = "CompanyID";
			this.ddlCompany.DataTextField = "CompanyName";
			this.ddlCompany.DataSource = dt;
			this.ddlCompany.DataBind();
			this.ddlCompany.Visible = true;
			this.lblCompany.Visible = true;
			
			int nCompanyProperty = 0;
			try
			{
				nCompanyProperty = int.Parse(Session["nSystemRole"].ToString());
				TraceDebug.nWriteLog(0,nCompanyProperty.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,nCompanyProperty.ToString());
			}
			switch (nCompanyProperty)
			{
				case 11: 
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				{
					this.ddlCompany.Enabled = false;
					break;
				}
				default:
				{
					this.ddlCompany.Enabled = true;
					break;
				}
			}
		}

		/// <summary>
		/// Loads projects for the company and the session's nRoleID, which falls back to 0 if it is
		/// missing. An empty result gets one placeholder row with ProjectID "0". The project and
		/// statistic-level controls are shown only at report level 3. Called on first load and
		/// whenever the company changes.
		/// </summary>
		public void ddlProjectBind(int nCompanyID)
		{
			int nRoleID = 0;
			try
			{
				nRoleID = int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0,nRoleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,nRoleID.ToString());
			}

			DataTable dt = new RealtyProjectsDB().GetProjects(nCompanyID, nRoleID);
			if (dt.Rows.Count == 0)
			{
				DataRow dr = dt.NewRow();
				dr["ProjectID"] = "0";
				dr["ProjectName"] = "没有项目";
				dt.Rows.InsertAt(dr,0);
			}
			//项目列表
			this.ddlProject.DataValueField = "ProjectID";
			this.ddlProject.DataTextField = "ProjectName";
			this.ddlProject.DataSource = dt;
			this.ddlProject.DataBind();
			if (this.txtReportLevel.Text == "3")
			{
				this.ddlProject.Visible = true;
				this.lblProject.Visible = true;
				this.ddlStatLevel.Visible = true;
				this.lblStatLevel.Visible = true;
			}
		}

		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject, string ID)
		{
			if (ID != "")
			{
				
				for (int i=0; i<ddlObject.Items.Count; i++)
					if (ID == ddlObject.Items[i].Value.ToString())
				{
					// Clearing the selection first prevents two items being marked selected, which
					// a DropDownList refuses at render; an empty or unmatched ID leaves the
					// selection unchanged.
					ddlObject.SelectedIndex = -1;
					ddlObject.Items[i].Selected = true;
					break;
				}
			}
		}
		
		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinding discards the previous project choice.
			this.ddlProjectBind(int.Parse(this.ddlCompany.SelectedItem.Value));
		}

		/// <summary>
		/// Rebuilds a link back to this page with the current data page, level, project, company
		/// and end date.
		/// </summary>
		private string GetHistoryUrl()
		{
			string sHistoryUrl = "../SalesReport/ReportSaleTotalForCompany_Select.aspx";
			string sShowPage = "ReportSaleTotalForCompany_Data.aspx";
			if (Request.Params["sShowPage"] != null && IsRelativePage(Request.Params["sShowPage"].ToString())) 
				sShowPage = Request.Params["sShowPage"].ToString();
			sHistoryUrl += "?sShowPage=" + sShowPage;
			if (Request.Params["ReportLevel"] != null) 
				sHistoryUrl += "&ReportLevel=" + Request.Params["ReportLevel"].ToString();
			if (this.ddlProject.SelectedItem != null)
				sHistoryUrl += "&sProjectID=" + this.ddlProject.SelectedItem.Value;
			if (this.ddlCompany.SelectedItem != null)
				sHistoryUrl += "&nCompanyID=" + this.ddlCompany.SelectedItem.Value;
			sHistoryUrl += "&EndDate=" + this.txtEndDate.Text;
			// Turning every '&' into "$$" lets the whole link travel as the single sHistoryUrl
			// value of the data URL, e.g.
			// "...Select.aspx?sShowPage=X$$ReportLevel=3$$nCompanyID=7$$EndDate=...".
			sHistoryUrl = sHistoryUrl.Replace("&","$$");
			return sHistoryUrl;
		}
	}
}
