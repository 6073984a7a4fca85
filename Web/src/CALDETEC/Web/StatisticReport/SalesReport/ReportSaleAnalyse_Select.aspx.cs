/*
 * Builds a report filter page where a user picks company, project, region and a date range, and
 * shows the chosen report in an iframe whose URL carries those choices as query parameters. On the
 * first request Page_Load binds company, project and region lists in that order from request
 * parameters or the PageBase helpers, works out a default date range and writes the iframe.
 * GetTimeParameter runs on every request and rewrites the calendar scripts from the posted
 * txtStartDate and txtEndDate. The change handlers rebind the dependent lists, and the date-type
 * handler and the GO button rebuild the iframe URL. A caller-supplied sShowPage replaces the
 * default report page only when IsPageUrl accepts it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug;
using CALDETEC.Common.ADO;
using CALDETEC.Common.Toolkit;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportSaleAnalyse_Select 的摘要说明。
	/// </summary>
	public class ReportSaleAnalyse_Select : PageBase
	{

		protected System.Web.UI.WebControls.Label lblStartDate;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlDate;
		protected System.Web.UI.WebControls.Label lblEndDate;
        /// <summary>
        /// BindRegion always puts a "- -" item with value -1 at index 0 of this list.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlRegion;

        /// <summary>
        /// Receives the iframe markup built by DataFrame, so it decides which report is shown.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblData;

	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the control and Load handlers are
			// wired before any later page event is raised.
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlDate.SelectedIndexChanged += new System.EventHandler(this.ddlDate_SelectedIndexChanged);
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// 根据公司ID绑定项目ddl list值;RoleID=1时，绑定所有
		/// </summary>
		/// <param name="nCompanyID"></param>
		public void ddlProjectBind(int nCompanyID)
		{
			
			// If the session role is missing or not numeric, the parse throws, the failure is
			// logged at level 1, and projects are still fetched with role 0.
			int RoleID = 0;
			try
			{
				RoleID = int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0, RoleID.ToString());
			}
			catch
			{		
				TraceDebug.nWriteLog(1, RoleID.ToString());
			}
			DataTable dt = new RealtyProjectsDB().GetProjects(nCompanyID, RoleID);

			// A placeholder row with ProjectID 0 makes sure the list always has an item, because
			// ibtGO_Click and ddlDate_SelectedIndexChanged read ddlProject.SelectedItem without a
			// null check.
			if (dt.Rows.Count == 0)
			{
				DataRow dr;
				dr=dt.NewRow();
				dr["ProjectID"]="0";
				dr["ProjectName"]="没有项目";				
				dt.Rows.InsertAt(dr,0);
			}
			// 设置项目控件 
			ddlProject.DataValueField  = "ProjectID";
			ddlProject.DataTextField   = "ProjectName";			
			ddlProject.DataSource      = dt;
			ddlProject.DataBind();
			// If the session has no project ID, ToString throws, the empty catch swallows it, and
			// the first item stays selected.
			try
			{
				ddlSelected(ddlProject,Session["nProjectID"].ToString());
			}
			catch{}
		}

		/// <summary>
		/// 获取传输过来的时间段
		/// </summary>
		private void GetTimeParameter()
		{
			DateTime ldStartDate;
			DateTime ldEndDate;
			// The default range is the whole current year, from its first day to the day before
			// the next year starts.
			ldStartDate=DateTime.Parse(DateTime.Now.Year.ToString() + "-1-1");
			ldEndDate =ldStartDate.AddYears(1).AddDays(-1);
			CheckData lobj = new CheckData();
			// The end date is read only when the start date is valid, so a bad start date keeps
			// both defaults and a bad end date keeps the year-end default.
			if(Request.Params["txtStartDate"]!=null && Request.Params["txtStartDate"].ToString() != "")
			{			
				if(lobj.IfStrtoDateTime(Request.Params["txtStartDate"]))
				{
					ldStartDate=DateTime.Parse(Request.Params["txtStartDate"].ToString());
					if(lobj.IfStrtoDateTime(Request.Params["txtEndDate"]))
						ldEndDate =DateTime.Parse(Request.Params["txtEndDate"].ToString());
				}
			}
			// Writes a script that builds the client calendar control from year, month and day.
			// This runs on postbacks too, so dates the user posted are shown again.
			lblStartDate.Text="<SCRIPT language=javascript>var StartDate=new rlCtrl('StartDate'," + 
				ldStartDate.Year + "," +
				ldStartDate.Month + "," +
				ldStartDate.Day + ");</SCRIPT>";

			lblEndDate.Text="<SCRIPT language=javascript>var EndDate=new rlCtrl('EndDate'," + 
				ldEndDate.Year + "," +
				ldEndDate.Month + "," +
				ldEndDate.Day + ");</SCRIPT>";

		}
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Both dates default to now. A valid start date with an invalid end date sends the
			// start date with today as the end.
			DateTime ldStartDate=DateTime.Now;
			DateTime ldEndDate=DateTime.Now;
			CheckData lobj = new CheckData();
			if(lobj.IfStrtoDateTime(Request.Params["txtStartDate"]))
			{
				ldStartDate=DateTime.Parse(Request.Params["txtStartDate"].ToString());
				if(lobj.IfStrtoDateTime(Request.Params["txtEndDate"]))
					ldEndDate =DateTime.Parse(Request.Params["txtEndDate"].ToString());
			}
			// The placeholder row added in ddlProjectBind keeps SelectedItem from being null here.
			string lsProjectID = ddlProject.SelectedItem.Value;
			string lsProject=ddlProject.SelectedItem.Text;
			string lsShowPage = "ReportCustomerAnalyse_ixsafen.aspx";
			string lsStatType = "1";	
            string lRegionID = "-1";

            // Index 0 is the "- -" placeholder, so choosing it, or having no selection, sends
            // region -1.
            if (ddlRegion.SelectedItem != null && ddlRegion.SelectedIndex > 0)
                lRegionID = ddlRegion.SelectedItem.Value;

			if(Request.Params["sShowPage"]!=null && IsPageUrl(Request.Params["sShowPage"].ToString()))
				lsShowPage = Request.Params["sShowPage"].ToString();
			string sEventType = "2";
			lsShowPage = lsShowPage + 
				"?dtStartDate=" + ldStartDate.ToShortDateString() + 
				"&dtEndDate=" + ldEndDate.ToShortDateString() +  
				"&nProjectID=" + lsProjectID +
				"&sName=" + lsProject + 	
				"&sType=" + lsStatType +
				"&sEventType=" + sEventType
                + "&sRegionID=" + lRegionID;

			// Replacing lblData.Text reloads the iframe with the new query.
			lblData.Text =	DataFrame(lsShowPage);
		}
		/// <summary>
		/// 获取公司列表
		/// </summary>
		/// <param name="nCompanyID"></param>
		public void ddlCompanyBind(int nCompanyID)
		{

			DataTable dt = new CompaniesDB().GetCompanies(nCompanyID);
			// When no companies come back for this ID, the list gets one row for the company
			// itself, filled from GetCompaniesInfo.
			if (dt.Rows.Count == 0)
			{
				CompaniesDetail _loCompaniesDetail=new CompaniesDB().GetCompaniesInfo(nCompanyID);
				DataRow dr;
				dr=dt.NewRow();
				dr["CompanyID"]=nCompanyID.ToString();
				dr["CompanyName"]=_loCompaniesDetail.sCompanyName;
				dt.Rows.InsertAt(dr,0);
			}
			// 设置公司控件
			ddlCompany.DataValueField  = "CompanyID";
			ddlCompany.DataTextField   = "CompanyName";			
			ddlCompany.DataSource      = dt;
			ddlCompany.DataBind();
			// These are forced visible here, and Page_Load hides them again for report level 1.
			ddlCompany.Visible=true;
			lblCompany.Visible=true;

			// A missing or non-numeric system role stays 0, which falls into the locked group
			// below.
			int systemRole = 0;
			try
			{
				systemRole = int.Parse(Session["nSystemRole"].ToString());
				TraceDebug.nWriteLog(0, systemRole.ToString());
			}
			catch
			{		
				TraceDebug.nWriteLog(1, systemRole.ToString());
			}
			// Roles 0 to 4 and 11 cannot change company. Any other role value enables the list.
			switch (systemRole)
			{
				case 0:	//前台
				case 1:	//维护人员
				case 2:	//远程主管
				case 3:	//公司主管/总部人员
				case 4:	//项目主管
				case 11://FTP导入人员
					ddlCompany.Enabled = false;
					break;
				default:
					ddlCompany.Enabled = true;
					break;
			}	
		}


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Called before the IsPostBack check so the date labels are rebuilt on every request.
			GetTimeParameter();
			if (!IsPostBack)
			{
				string lsCompany = "";

				//项目报表
				string lsReportLevel="3";
				// Report level "1" binds the company list but hides it. "2" shows it. "3", the
				// default, also binds projects and takes the name from the project. Any other
				// value binds nothing, and lsCompany stays empty.
				if(Request.Params["ReportLevel"]!=null)
					lsReportLevel = Request.Params["ReportLevel"].ToString();
				// int.Parse throws on a non-numeric nCompanyID or nProjectID query value, which
				// ends the request.
				int nCompanyID = 5;
				if(Request.Params["nCompanyID"]!=null)
					nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID =int.Parse(nGetCompanyID().ToString());

				int nProjectID = 0;
				if(Request.Params["nProjectID"]!=null)
					nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
				else
					nProjectID =int.Parse(nGetProjectID().ToString());

				if(lsReportLevel == "1")
				{
					ddlCompanyBind(nCompanyID);
					ddlSelected(ddlCompany,nCompanyID.ToString());

					// ddlSelected leaves the first item selected when the ID is not in the list.
					// ddlCompanyBind always adds a row when the query is empty, so SelectedItem is
					// not null.
					lsCompany=ddlCompany.SelectedItem.Text;
					ddlCompany.Visible=false;
					lblCompany.Visible=false;
				}
				else if(lsReportLevel == "2")
				{
					ddlCompanyBind(nCompanyID);
					ddlSelected(ddlCompany,nCompanyID.ToString());
					lsCompany=ddlCompany.SelectedItem.Text;
				}
				else if(lsReportLevel == "3")
				{
					ddlCompanyBind(nCompanyID);
					ddlSelected(ddlCompany,nCompanyID.ToString());
					// Reads the company back from the list, because the requested ID may not be
					// present and the first item is then used for the project query.
					try
					{
						if(ddlCompany.SelectedIndex != -1)
							nCompanyID = int.Parse(ddlCompany.SelectedItem.Value);
					}
					catch{}
					ddlProjectBind(nCompanyID);
					try
					{
						ddlSelected(ddlProject,nProjectID.ToString());
						// If the project list has no selection, the exception leaves nProjectID at
						// the request or helper value used in the URL.
						nProjectID = int.Parse(ddlProject.SelectedItem.Value);
					}
					catch
					{
					    ddlSelected(ddlProject,nProjectID.ToString());
					}

					if(ddlProject.SelectedIndex!=-1)
						lsCompany=ddlProject.SelectedItem.Text;
				}

				//初始化HTML页面所带参数
				string lsShowPage = "ReportCustomerAnalyse_ixsafen.aspx";
				if(Request.Params["sShowPage"]!=null && IsPageUrl(Request.Params["sShowPage"].ToString()))
					lsShowPage = Request.Params["sShowPage"].ToString();
				string sEventType = "2"; //日常销售统计表							
				if(Request.Params["sEventType"]!=null)
					sEventType = Request.Params["sEventType"].ToString();

                // BindRegion must follow ddlProjectBind because it reads the current project
                // selection.
                BindRegion();
                // Without an sRegionID parameter, the URL carries 0 and the list keeps "- -"
                // selected.
                string lsRegionID = "0";
                if (Request.Params["sRegionID"] != null && Request.Params["sRegionID"].ToString() != "")
                {
                    lsRegionID = Request.Params["sRegionID"].ToString();
                    ddlSelected(ddlRegion, lsRegionID);
                }

				DateTime ldStartDate;
				DateTime ldEndDate;
				ldStartDate=DateTime.Parse(DateTime.Now.Year.ToString() + "-1-1");
				ldEndDate =ldStartDate.AddYears(1).AddDays(-1);
				CheckData lobj = new CheckData();
				// StatDate switches to a one-month range counted from that day. A date on the 15th
				// gives the 15th through the 14th of the next month. A StatDate that is present
				// but invalid keeps the year range, yet still rewrites the labels.
				if(Request.Params["StatDate"]!=null && Request.Params["StatDate"].ToString() != "")
				{			
					if(lobj.IfStrtoDateTime(Request.Params["StatDate"]))
					{
						ldStartDate=DateTime.Parse(Request.Params["StatDate"].ToString());
						ldEndDate =ldStartDate.AddMonths(1).AddDays(-1);
					}
					// These labels replace the ones GetTimeParameter wrote earlier in this
					// request.
					lblStartDate.Text="<SCRIPT language=javascript>var StartDate=new rlCtrl('StartDate'," + 
						ldStartDate.Year + "," +
						ldStartDate.Month + "," +
						ldStartDate.Day + ");</SCRIPT>";
					lblEndDate.Text="<SCRIPT language=javascript>var EndDate=new rlCtrl('EndDate'," + 
						ldEndDate.Year + "," +
						ldEndDate.Month + "," +
						ldEndDate.Day + ");</SCRIPT>";

				}

				// Dates are written with ToShortDateString, so their format follows the server's
				// current culture.
				lsShowPage = lsShowPage + 
					"?dtStartDate=" + ldStartDate.ToShortDateString() + 
					"&dtEndDate=" + ldEndDate.ToShortDateString() +  
					"&sEventType=" + HttpUtility.UrlEncode(sEventType, Response.ContentEncoding) +
					"&sName=" + lsCompany +
					"&nProjectID=" + nProjectID.ToString()
                    + "&sRegionID=" + HttpUtility.UrlEncode(lsRegionID, Response.ContentEncoding);
				lblData.Text =	DataFrame(lsShowPage);
				
			}





		}
		/// <summary>
		/// Selects the first item whose value equals ID. Clearing first avoids two selected items,
		/// which DropDownList rejects when rendering. An empty ID or no match leaves the current
		/// selection as it is.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if(ID!="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID== ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Accepts relative page paths and absolute http or https URLs on the current request's
		/// host, and rejects everything else.
		/// </summary>
		private static bool IsPageUrl(string url)
		{
			string s = url.Trim();
			// Backslashes are treated as slashes, so "//host" and "\\host" forms, which name
			// another host, are refused.
			if(s.Replace('\\', '/').StartsWith("//"))
				return false;
			int colon = s.IndexOf(':');
			if(colon < 0)
				return true;
			// A colon after the first '/', '?' or '#' is part of a path or query, so
			// "Report.aspx?a=b:c" passes as relative.
			int stop = s.IndexOfAny(new char[] { '/', '?', '#' });
			if(stop >= 0 && stop < colon)
				return true;
			// Only the http and https schemes are accepted, so a "javascript:" or "file:" prefix
			// returns false.
			string scheme = s.Substring(0, colon).ToLowerInvariant();
			if(scheme != "http" && scheme != "https")
				return false;
			Uri u;
			// The host comparison ignores case. Outside a request, HttpContext.Current is null and
			// the URL is rejected.
			return Uri.TryCreate(s, UriKind.Absolute, out u) && HttpContext.Current != null &&
				string.Equals(u.Host, HttpContext.Current.Request.Url.Host, StringComparison.OrdinalIgnoreCase);
		}

		private static string DataFrame(string src)
		{
			// The src attribute is quoted with single quotes, so any single quote still present
			// after attribute encoding becomes &#39; and cannot close it early.
			return "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='" +
				HttpUtility.HtmlAttributeEncode(src).Replace("'", "&#39;") +
				"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'>"+
				"</IFRAME>";
		}

		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Projects are rebound before regions because BindRegion reads the new project
			// selection.
			ddlProjectBind(int.Parse(ddlCompany.SelectedItem.Value));
            BindRegion();
		}

		private void ddlDate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The chosen period type sets the range. The daily case keeps now for both ends, and
			// an unknown value falls through the same way.
			string lsStatType = ddlDate.SelectedItem.Value;

			DateTime ldStartDate=DateTime.Now;
			DateTime ldEndDate=DateTime.Now;
			int year=ldStartDate.Year;
			int month=ldStartDate.Month;
			switch(lsStatType)
			{
				case "日报":
					
					break;
				case "周报":
					ldStartDate=DateTime.Today;
					// Steps back one day at a time to Monday. A Thursday goes back three days, and
					// the end is the Sunday six days after.
					while(ldStartDate.DayOfWeek!=System.DayOfWeek.Monday)
					{
						ldStartDate=ldStartDate.AddDays(-1);
					}
					ldEndDate=ldStartDate.AddDays(6);
						
					break;
				case "月报":
					// The first day of this month, moved back one month, gives the whole previous
					// month. Running this in March covers all of February.
					ldStartDate=DateTime.Parse(ldStartDate.Year.ToString() + "-" + ldStartDate.Month + "-1").AddMonths(-1);
					ldEndDate=ldStartDate.AddMonths(1).AddDays(-1);
					break;
				case "季报":
					// Maps the month to the first month of its quarter. May maps to 4, giving the
					// three months starting in April.
					switch(month)
					{
						case 1:
						case 2:
						case 3:
							month=1;
							break;
						case 4:
						case 5:
						case 6:
							month=4;
							break;
						case 7:
						case 8:
						case 9:
							month=7;
							break;
						case 10:
						case 11:
						case 12:
							month=10;
							break;
					}
					ldStartDate=DateTime.Parse(year + "-" + month + "-1");
					ldEndDate=ldStartDate.AddMonths(3).AddDays(-1);
					break;
				case "中报":
					// The half-year case covers the first six months of the current year, whatever
					// the current month is.
					ldStartDate=DateTime.Parse(year + "-1-1");
					ldEndDate=ldStartDate.AddMonths(6).AddDays(-1);
					break;
				case "年报":
					ldStartDate=DateTime.Parse(ldStartDate.Year.ToString() + "-1-1");
					ldEndDate=ldStartDate.AddYears(1).AddDays(-1);
					break;
			}
			lblStartDate.Text="<SCRIPT language=javascript>var StartDate=new rlCtrl('StartDate'," + 
				ldStartDate.Year + "," +
				ldStartDate.Month + "," +
				ldStartDate.Day + ");</SCRIPT>";
			lblEndDate.Text="<SCRIPT language=javascript>var EndDate=new rlCtrl('EndDate'," + 
				ldEndDate.Year + "," +
				ldEndDate.Month + "," +
				ldEndDate.Day + ");</SCRIPT>";
			// This URL has no sRegionID, unlike the ones built in Page_Load and ibtGO_Click.
			string lsProject  = ddlProject.SelectedItem.Value;
			string lsProName  = ddlProject.SelectedItem.Text;
			string lsShowPage = "ReportCustomerAnalyse_ixsafen.aspx";
			string lsStatType1 = "1";
			if(Request.Params["sShowPage"]!=null && IsPageUrl(Request.Params["sShowPage"].ToString()))
				lsShowPage = Request.Params["sShowPage"].ToString();
			string sEventType = "2";
			lsShowPage = lsShowPage + 
				"?dtStartDate=" + ldStartDate.ToShortDateString() + 
				"&dtEndDate=" + ldEndDate.ToShortDateString() +  
				"&nProjectID=" + lsProject.ToString() +
				"&sName=" + lsProName + 
				"&sType=" + lsStatType1 +
				"&sEventType=" + sEventType;

			lblData.Text =	DataFrame(lsShowPage);
		}

        /// <summary>
        /// 获取项目所属的片区
        /// </summary>
        private void BindRegion()
        {
            // If anything in the try block throws, such as an empty project list or a non-numeric
            // ID, this empty table is bound and only the placeholder is shown.
            DataTable dtJL = new DataTable();
            try
            {
                string projectID = "0";

                // Uses the selected project if there is one. Otherwise it uses nGetProjectID, and
                // when that gives 0 it uses the first item.
                if (ddlProject.SelectedItem != null && ddlProject.SelectedIndex >= 0)
                    projectID = ddlProject.SelectedItem.Value;
                else
                {
                    projectID = nGetProjectID().ToString();
                    if (projectID == "0")
                        projectID = ddlProject.Items[0].Value;
                }
                // Asks for nRegionID and sRegionName where nProjectID matches. int.Parse ensures
                // the filter text contains only a number.
                string[] arrReturn = new string[2];
                string returnStr = "";
                string regionWhere = "";
                arrReturn[0] = "nRegionID";
                arrReturn[1] = "sRegionName";
                returnStr = "nProjectID";
                regionWhere = " = " + int.Parse(projectID).ToString();
                BuildingRegionsDetail[] arrRegions = new BuildingRegionsDB().GetBuildingRegionsInfo(arrReturn, returnStr, regionWhere);
                dtJL = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrRegions, typeof(BuildingRegionsDetail));

                ddlRegion.DataValueField = "nRegionID";
                ddlRegion.DataTextField = "sRegionName";
            }
            catch
            {
            }
            // Binding is outside the try block, so the region list is always reset and gets its "-
            // -" item, value -1, at index 0.
            ddlRegion.DataSource = dtJL;
            ddlRegion.DataBind();
            ddlRegion.Items.Insert(0, new ListItem("- -", "-1"));
        }

        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only the region list is rebound. The iframe keeps its old report until GO or a
            // date-type change.
            BindRegion();
        }

	}
}
