/*
 * Builds the filter page for the house sales analysis report and shows the report itself in an
 * iframe below the filters. On the first load, GetParameter reads the query string and binds the
 * dropdowns in a fixed order: company, then projects for that company, then regions for the
 * selected project. It then builds the data page URL. Later changes re-bind only the dropdowns
 * that depend on the changed one. The Query button rebuilds the URL from the current choices, and
 * both paths attach a return URL from GetHistoryUrl.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ѯд ժҪˮֵЯ
	/// </summary>
	public class ReportHousesSaleAnalyse_Select : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddlGroupName;
		protected System.Web.UI.WebControls.DropDownList ddlStatTypeName;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.DropDownList ddlHouseType;
		protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// ڴ˴ϢҳṩʼûԴ롣
			if (!IsPostBack)
				GetParameter();
		}
	
		#region Web ֧ɵĴ
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: ô˵ASP.NET Web Form Ҫ
			//
			InitializeComponent();
			base.OnInit(e);
            CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// ֧ԱҪʹõķ - Ҫʹô뱾·޸
		/// ༭Ĵ뷽ݡ
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//ý¼Ϣ
		private void GetParameter()
		{
			// The value 5 is always overwritten, either from the nCompanyID parameter or from
			// nGetCompanyID().
			int nCompanyID = 5;
			if(Request.Params["nCompanyID"] != null)
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(nGetCompanyID().ToString());

			txtCompanyID.Text = nCompanyID.ToString();
			
			ddlCompanyBind(nCompanyID);
			ddlSelected(ddlCompany,nCompanyID.ToString());

			try
			{
				// If the requested company is not among the bound items, the dropdown's own first
				// item wins, so txtCompanyID and the project list follow what is actually shown.
				if(ddlCompany.SelectedIndex != -1)
				{
					nCompanyID = int.Parse(ddlCompany.SelectedItem.Value);
					txtCompanyID.Text = nCompanyID.ToString();
				}
			}
			catch{}
			//תչͳһֶԱĴ
			InitProject(nCompanyID);	

			string sShowPage = "ReportHousesSaleAnalyse_Data.aspx";
			if(Request.Params["sShowPage"]!=null)
				sShowPage = Request.Params["sShowPage"].ToString();
			DateTime dtStartDate=System.DateTime.Now;
			DateTime dtEndDate=System.DateTime.Now;
			string sProjectID="0";
			string sRegionID="0";
			string sName="";
			
			string sGroupName="1";
			string sStatTypeName="1";
			string sHouseType="-1";//Ĭݣʾ
			if(Request.Params["sGroupName"] != null)
				sGroupName = Request.Params["sGroupName"].ToString();
			if(Request.Params["sStatTypeName"] != null)
				sStatTypeName = Request.Params["sStatTypeName"].ToString();
			if(Request.Params["sHouseType"] != null)
				sHouseType = Request.Params["sHouseType"].ToString();

			// The filter dropdowns are preselected only when a non-empty sProjectID arrives, which
			// is the case when the page is reopened through its history URL; otherwise they keep
			// their bound defaults.
			if(Request.Params["sProjectID"]!=null && Request.Params["sProjectID"].ToString()!="")
			{
				sProjectID=Request.Params["sProjectID"].ToString();
				ddlSelected(ddlProject,sProjectID);//ûе͵ѡֵ
				ddlSelected(ddlGroupName,sGroupName);
				ddlSelected(ddlHouseType,sHouseType);
				ddlSelected(ddlStatTypeName,sStatTypeName);
				if(ddlProject.SelectedIndex!=-1)
					sName=ddlProject.SelectedItem.Text;
			}		
			
			// This runs after InitProject and after the project preselection, because BindRegion
			// reads ddlProject's current item.
			BindRegion();
			if(Request.Params["sRegionID"] != null && Request.Params["sRegionID"].ToString()!="")
			{
				sRegionID = Request.Params["sRegionID"].ToString();
				ddlSelected(ddlRegion,sRegionID);
			}
			//ʾ¼
			if(Request.Params["StartDate"] != null && new CheckData().IfStrtoDateTime(Request.Params["StartDate"].ToString()))
				dtStartDate=System.DateTime.Parse(Request.Params["StartDate"].ToString());
			//ժ
			if(Request.Params["EndDate"]!=null)
			{
				// When EndDate is present but does not parse, the end stays at today; only when it
				// is missing is it derived from the start date.
				if(new CheckData().IfStrtoDateTime(Request.Params["EndDate"].ToString()))
					dtEndDate=System.DateTime.Parse(Request.Params["EndDate"].ToString());
			}
			else
				dtEndDate=dtStartDate.AddMonths(1).AddDays(-1);
			
			
			//û¼ĳһ죬ʱǡõһµڶ죨ʡ½ᡰ06-03-29¡֮ʱдӡˮ
			txtStartDate.Text=dtStartDate.ToShortDateString();
			txtEndDate.Text=dtEndDate.ToShortDateString();
	
			string sUrl=sShowPage
				+"?dtStartDate="+dtStartDate.ToShortDateString()
				+"&dtEndDate="+dtEndDate.ToShortDateString()
				+"&nProjectID="+sProjectID
				+"&sRegionID="+sRegionID
				+"&sName="+sName
				+"&sGroupName="+sGroupName
				+"&sStatTypeName="+sStatTypeName
				+"&sHouseType="+sHouseType
				+"&sStatisticPoint=5"
				+"&sCompanyID="+nCompanyID;
			if(Request.Params["sHistoryUrl"]!=null)
			{
				// The file is named by the user ID and sits two folders above this page; it is
				// written only when the request carries sHistoryUrl.
				string xmlfile=Server.MapPath("../../"+nGetUserID().ToString()+".xml");
				ReportMng reportMng=new ReportMng();//WriteHistoryUrlToXml
				reportMng.WriteHistoryUrlToXml(xmlfile);
			}
					
			sUrl=sUrl+"&sHistoryUrl="+GetHistoryUrl();
			
			lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='"+FrameSrc(sUrl)+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}

		
		public void ddlCompanyBind(int nCompanyID)
		{
			// When GetCompanies returns no rows, a single row is added holding the company's own
			// ID and the name from GetCompaniesInfo, so the list always has the current company.
			DataTable dt=(new CompaniesDB()).GetCompanies(nCompanyID);
			if(dt.Rows.Count==0)
			{
				DataRow dtRow=dt.NewRow();
				dtRow["CompanyID"]=nCompanyID;
				CompaniesDetail compDetail=new CompaniesDB().GetCompaniesInfo(nCompanyID);
				dtRow["CompanyName"]=compDetail.sCompanyName;
				dt.Rows.InsertAt(dtRow,0);
			}
			ddlCompany.DataValueField="CompanyID";
			ddlCompany.DataTextField="CompanyName";
			ddlCompany.DataSource=dt;
			ddlCompany.DataBind();

			int nSystemRole = 0;
			try
			{
				// A missing or non-numeric session value leaves the role at 0, which falls into
				// the disabled case below.
				nSystemRole = int.Parse(Session["nSystemRole"].ToString());
				TraceDebug.nWriteLog(0,nSystemRole.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,nSystemRole.ToString());
			}
			switch(nSystemRole)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 11:
					ddlCompany.Enabled = false;
					break;
				default:
					ddlCompany.Enabled = true;
					break;
			}

		}


		
		//ֵָܼBindʱʹ
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			// An empty ID, or one that matches no item, leaves the current selection as it is.
			if(ID!="")
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						// The selection is cleared before the match is marked, so no two items end
						// up selected at once.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}

		}

	
		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DateTime dtStartDate=System.DateTime.Now;
			DateTime dtEndDate=System.DateTime.Now;
			// The end date is read only when the start date parses; otherwise both stay at today.
			if(new CheckData().IfStrtoDateTime(Request.Params["txtStartDate"]))
			{
				dtStartDate=System.DateTime.Parse(Request.Params["txtStartDate"].ToString());
				if(new CheckData().IfStrtoDateTime(Request.Params["txtEndDate"]))
					dtEndDate=System.DateTime.Parse(Request.Params["txtEndDate"].ToString());
			}
			string sCompanyID=txtCompanyID.Text;
			// These reads assume each dropdown has a selected item. ddlProject always has at least
			// the placeholder row from InitProject.
			string nProjectID=ddlProject.SelectedItem.Value;
			string sGroupName=ddlGroupName.SelectedItem.Value;
			string sHouseType=ddlHouseType.SelectedItem.Value;
			string sStatTypeName=ddlStatTypeName.SelectedItem.Value;
			string sStatisticPoint="5";
			
			if(Request.Params["sStatisticPoint"]!=null)
				sStatisticPoint=Request.Params["sStatisticPoint"].ToString();
			
			string sShowPage="ReportHousesSaleAnalyse_Data.aspx";//ڴһҳ
			if(Request.Params["sShowPage"]!=null)
				sShowPage=Request.Params["sShowPage"].ToString();
			string sRegionID="-1";
			// Index 0 is the "- -" item that BindRegion inserts, so picking it, or nothing at all,
			// sends -1 rather than a region ID.
			if(ddlRegion.SelectedItem!=null && ddlRegion.SelectedIndex>0)//-1Ϊܲѯ˷ҵģ-1жأղ
				sRegionID=ddlRegion.SelectedItem.Value;
			sShowPage+="?dtStartDate="+dtStartDate.ToShortDateString()
				+"&dtEndDate="+dtEndDate.ToShortDateString()
				+"&nProjectID="+nProjectID
				+"&sGroupName="+sGroupName
				+"&sStatTypeName="+sStatTypeName
				+"&sHouseType="+sHouseType
				+"&sStatisticPoint="+sStatisticPoint
				+"&sCompanyID="+sCompanyID
				+"&sRegionID="+sRegionID;
			
			sShowPage=sShowPage+"&sHistoryUrl="+GetHistoryUrl();
			lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='"+FrameSrc(sShowPage)+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}

		private string FrameSrc(string sUrl)
		{
			// Only the part before '?' is checked, so colons inside query values do not trigger
			// the prefix.
			int nQuery = sUrl.IndexOf('?');
			string sPath = nQuery < 0 ? sUrl : sUrl.Substring(0, nQuery);
			string sCheck = sPath.Replace('\\', '/').TrimStart().Replace("\t", "").Replace("\n", "").Replace("\r", "");
			// A path that contains a colon, or starts with "//" once backslashes, tabs and line
			// breaks are normalised, gets "./" in front, so the iframe reads it as a relative
			// path. The whole URL is then HTML-encoded, with single quotes escaped as well,
			// because it is placed inside a single-quoted src attribute.
			if(sPath.IndexOf(':') >= 0 || sCheck.StartsWith("//"))
				sUrl = "./" + sUrl;
			return HttpUtility.HtmlEncode(sUrl).Replace("'", "&#39;");
		}

		private void InitProject(int nCompanyID)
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
			// Projects are filtered by both company and session role. A missing session role falls
			// back to 0, as it does in ddlCompanyBind.
			DataTable dt=new RealtyProjectsDB().GetProjects(nCompanyID, nRoleID);

			// An empty result gets a placeholder row with ID "0", so ddlProject is never empty and
			// later SelectedItem reads and BindRegion's Items[0] fallback have an item to use.
			if(dt.Rows.Count==0)
			{
				DataRow dtRow=dt.NewRow();
				dtRow["ProjectID"]="0";
				dtRow["ProjectName"]="没有项目";
				dt.Rows.InsertAt(dtRow,0);
			}
			ddlProject.DataValueField="ProjectID";
			ddlProject.DataTextField="ProjectName";
			ddlProject.DataSource=dt;
			ddlProject.DataBind();

			try
			{
				// If the session has no nProjectID, the exception is swallowed and the first bound
				// project stays selected.
				ddlSelected(ddlProject,Session["nProjectID"].ToString());
			}
			catch{}
			
		}

		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the company rebinds the projects and then the regions, keeping the three
			// lists consistent.
			txtCompanyID.Text=ddlCompany.SelectedItem.Value;
			InitProject(int.Parse(ddlCompany.SelectedItem.Value));
			ddlProject_SelectedIndexChanged(null,null);
		}
		/// <summary>
		/// õԭصַURL
		/// </summary>
		/// <returns></returns>
		private string GetHistoryUrl()
		{
			// The return URL reopens this page with the current filter choices, in the parameter
			// names GetParameter reads.
			string sUrl="../SalesReport/ReportHousesSaleAnalyse_Select.aspx";
			
			string sShowPage="ReportHousesSaleAnalyse_Data.aspx";//ڴһҳ
			if(Request.Params["sShowPage"]!=null)
				sShowPage=Request.Params["sShowPage"].ToString();
			sUrl=sUrl+"?sShowPage="+sShowPage;
			if(Request.Params["sType"]!=null && Request.Params["sType"].ToString() !="0")
				sUrl=sUrl+"&sType="+Request.Params["sType"].ToString();
			if(Request.Params["ReportLevel"]!=null)
				sUrl=sUrl+"&ReportLevel="+Request.Params["ReportLevel"].ToString();

			//ʹܲҳ ǻҪݣ
			if(ddlCompany.SelectedItem!=null)
				sUrl+="&nCompanyID="+ddlCompany.SelectedItem.Value;
			if(ddlProject.SelectedItem!=null)
				sUrl+="&sProjectID="+ddlProject.SelectedItem.Value;
			if(ddlHouseType.SelectedItem!=null)
				sUrl+="&sHouseType="+ddlHouseType.SelectedItem.Value;
			if(ddlStatTypeName.SelectedItem!=null)
				sUrl+="&sStatTypeName="+ddlStatTypeName.SelectedItem.Value;
			if(ddlGroupName.SelectedItem!=null)
				sUrl+="&sGroupName="+ddlGroupName.SelectedItem.Value;
			sUrl+="&StartDate="+txtStartDate.Text+"&EndDate="+txtEndDate.Text;
			//ں⴫ݲͨ&ָģд뻺xmlļΪ滻
			sUrl=sUrl.Replace("&","$$");
			return sUrl;
		}

		/// <summary>
		/// bind
		/// </summary>
		private void BindRegion()
		{
			//޹ĻɰӦסط
			DataTable dtRegion = new DataTable();
			try
			{
				// The project comes from the dropdown when it has a selection. Otherwise
				// nGetProjectID() is used, and a result of "0" falls back to the first listed
				// project.
				string nProjectID="0";
				if(ddlProject.SelectedItem!=null && ddlProject.SelectedIndex >= 0)
					nProjectID = ddlProject.SelectedItem.Value;
				else
				{
					nProjectID = nGetProjectID().ToString();
					if(nProjectID=="0")//θ޶Ŀ
						nProjectID = ddlProject.Items [0].Value.ToString();
				}

				string[] sFields = new string[2];
				string sFieldKey="";
				string sFieldValue="";
				sFields[0]="nRegionID";
				sFields[1]="sRegionName";
				sFieldKey="nProjectID";
				// Parsing to int before building the filter means a non-numeric project ID throws
				// here and lands in the empty catch, which leaves the region table empty.
				sFieldValue = " = "+int.Parse(nProjectID).ToString();
				BuildingRegionsDetail[]  regsDetail = new BuildingRegionsDB().GetBuildingRegionsInfo(sFields,sFieldKey,sFieldValue);
				dtRegion = ArraryToDataTable.rConvertArraryToDataTable(regsDetail,typeof(BuildingRegionsDetail));
				ddlRegion.DataValueField = "nRegionID";
				ddlRegion.DataTextField = "sRegionName";
				
			}
			catch
			{
			}

			ddlRegion.DataSource = dtRegion;
			ddlRegion.DataBind();
			
			// The "- -" item with value -1 is inserted after DataBind, because binding would clear
			// it. That is why ibtQuery_Click treats index 0 as no region.
			ddlRegion.Items.Insert(0, new ListItem("- -", "-1"));
		}


		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindRegion();
		}
	}
}
