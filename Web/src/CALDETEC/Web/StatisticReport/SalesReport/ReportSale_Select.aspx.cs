/*
 * Lets the user pick a company, a project, a report type and a start date, then shows the chosen
 * report page in an iframe with those choices in its query string. The company list is bound first
 * and decides which projects are listed. Query parameters from a history link can preselect each
 * list, and a given project ID also reselects its own company. Both first load and the GO button
 * build the same query, including an sHistoryUrl that leads back here with the current selections.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Debug;
	using CALDETEC.Web;
	using CALDETEC.Web.Toolkit;
	using System.IO;

	/// <summary>
	///		销售报表查询条件选择
	/// </summary>
	public class ReportSale_Select : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.Label lblData;

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{

				// The user's own company binds the list, then a requested nCompanyID is selected
				// if it is listed. Reading the selected item back keeps the project list matched
				// to the company actually shown.
				int nCompanyID = nGetCompanyID();
				ddlCompanyBind(nCompanyID);
				if (Request.Params["nCompanyID"] != null)
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				ddlSelected(ddlCompany,nCompanyID.ToString());
				try
				{
					if(ddlCompany.SelectedIndex!=-1)
						nCompanyID = int.Parse(ddlCompany.SelectedItem.Value);
				}
				catch{}
				ddlProjectBind(nCompanyID);

				string sType="1";
				if (Request.Params["sType"] != null)
				{
					sType=Request.Params["sType"].ToString();
					ddlSelected(ddlType,sType);
				}
				else if(ddlType.SelectedIndex != -1)
					sType =ddlType.SelectedItem.Value;

				string nProjectID="0",sName="";
				if(ddlProject.SelectedIndex != -1)
				{
					nProjectID = ddlProject.SelectedItem.Value;
					sName=ddlProject.SelectedItem.Text;
				}
				// A requested project wins over the default. Its company is looked up and
				// selected, projects are rebound for that company, and the project is selected
				// again because rebinding reselects the session's project. sProjectID must be
				// numeric for int.Parse.
				if (Request.Params["sProjectID"] != null && Request.Params["sProjectID"].ToString() != "")
				{
					nProjectID=Request.Params["sProjectID"].ToString();
					ddlSelected(ddlProject,nProjectID);
					if(ddlProject.SelectedIndex!=-1)
						sName=ddlProject.SelectedItem.Text;
					RealtyProjectsDetail objRealtyProjectsDetail =    new RealtyProjectsDB().GetRealtyProjectsInfo(int.Parse(nProjectID));
					string strCompanyID=objRealtyProjectsDetail.nCompanyID.ToString();
					ddlSelected(ddlCompany,strCompanyID);
					try{
						if(ddlCompany.SelectedIndex!=-1)
							strCompanyID =ddlCompany.SelectedItem.Value;
					}catch{}
					ddlProjectBind(int.Parse(strCompanyID));
					ddlSelected(ddlProject,nProjectID);
				}
				
				string sPageName = GetShowPage();

				// 初始化起始日期
				DateTime dtStartDate = DateTime.Now; 
										
				// The start date is parsed only after CheckData accepts it, so a missing or
				// invalid one leaves today.
				if (Request.Params["StartDate"] != null && Request.Params["StartDate"].ToString() != "")
				{
					CheckData cd = new CheckData();
					if (cd.IfStrtoDateTime(Request.Params["StartDate"]))
						dtStartDate = DateTime.Parse(Request.Params["StartDate"].ToString());
				}

				txtStartDate.Text = dtStartDate.ToShortDateString(); 
				// dtStartDate, nProjectID, sName and sType are the keys ReportSaleAnalyse reads;
				// sName carries the project's display text, not an ID.
				sPageName +="?dtStartDate="+ dtStartDate.ToShortDateString()+
					"&nProjectID="  + nProjectID.ToString()+
					"&sName="  + sName+
					"&sType="  + sType+
					"&nCompanyID="  + nCompanyID;
				// When the request carries sHistoryUrl, WriteHistoryUrlToXml is given the path of
				// this user's XML file.
				if (Request.Params["sHistoryUrl"] != null)
				{
					string Path;
					Path = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
					new ReportMng().WriteHistoryUrlToXml(Path);
				}
				sPageName+="&sHistoryUrl=" + GetHistoryUrl();

				// The URL is attribute-encoded because it is placed inside the iframe's src
				// attribute.
				lblData.Text="<IFRAME language='C#' " +
					" id='Data' name='Data' marginWidth='0' marginHeight='0' src='" + HttpUtility.HtmlAttributeEncode(sPageName) + "' frameBorder='0' " +
					"width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}
		}
		#endregion
	
		#region WEB 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		// 注意: 迁移到 ASP.NET Web 窗体设计器所必需的方法
		//       使用代码编辑器修改此方法的内容。
		private void InitializeComponent()
		{
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 集团绑定
		/// </summary>
		public void ddlCompanyBind(int nCompanyID)
		{
			// When GetCompanies returns no rows, one row for the user's company is built from
			// GetCompaniesInfo, so the list is never empty.
			DataTable dt = new CompaniesDB().GetCompanies(nCompanyID);
			if (dt.Rows.Count == 0)
			{
				DataRow drSpace = dt.NewRow();
				drSpace["CompanyID"]=nCompanyID;
				CompaniesDetail objComapniesDetail = new CompaniesDB().GetCompaniesInfo(nCompanyID);
				drSpace["CompanyName"]=objComapniesDetail.sCompanyName;
				dt.Rows.InsertAt(drSpace,0);
			}
			ddlCompany.DataValueField = "CompanyID";
			ddlCompany.DataTextField = "CompanyName";
			ddlCompany.DataSource = dt;
			ddlCompany.DataBind();

			int nRole;
			// A missing or non-numeric nSystemRole is logged and treated as 0.
			try 
			{
				nRole = int.Parse(Session["nSystemRole"].ToString());
				TraceDebug.nWriteLog(0,nRole.ToString());				
			}
			catch 
			{
				nRole =0 ;	
				TraceDebug.nWriteLog(1,nRole.ToString());				
			}

			// The listed roles and role value 11 lock the list to the bound company; any other
			// role may switch companies.
			switch(nRole)
			{
				case (int)Syriro.CBS.GlobalEnumerate.RoleType.GroupLevel:
					ddlCompany.Enabled = false ;
					break;
				case (int)Syriro.CBS.GlobalEnumerate.RoleType.RegionLevel:
					ddlCompany.Enabled = false ;
					break;
				case (int)Syriro.CBS.GlobalEnumerate.RoleType.CompanyLevel:
					ddlCompany.Enabled = false ;
					break;
				case (int)Syriro.CBS.GlobalEnumerate.RoleType.ProjectLevel:
					ddlCompany.Enabled = false ;
					break;
				case (int)Syriro.CBS.GlobalEnumerate.RoleType.RPropertyLevel:
					ddlCompany.Enabled = false ;
					break;
				case 11:
					ddlCompany.Enabled = false ;
					break;
				default:
					ddlCompany.Enabled = true ;
					break;
			}
		}

		
		/// <summary>
		/// 项目绑定
		/// </summary>
		public void ddlProjectBind(int nCompanyID)
		{
				// Projects are filtered by nRoleID, not nSystemRole, and a missing one becomes 0.
				int nRoleID;
				try 
				{
					nRoleID = int.Parse(Session["nRoleID"].ToString());
					TraceDebug.nWriteLog(0,nRoleID.ToString());				
				}
				catch 
				{
					nRoleID =0 ;	
					TraceDebug.nWriteLog(1,nRoleID.ToString());				
				}


			DataTable dt = new RealtyProjectsDB().GetProjects(nCompanyID,nRoleID);
			
			// An empty result gets the "没有项目" placeholder with ID "0", so ddlProject always has an
			// item and SelectedItem is never null in ibtGO_Click.
			if (dt.Rows.Count == 0)
			{
				DataRow drSpace = dt.NewRow();
				drSpace["ProjectID"]="0";
				drSpace["ProjectName"]="没有项目";
				dt.Rows.InsertAt(drSpace,0);
			}
			ddlProject.DataValueField = "ProjectID";
			ddlProject.DataTextField = "ProjectName";
			ddlProject.DataSource = dt;
			ddlProject.DataBind();

			// The session's project is preselected when present; a missing nProjectID throws on
			// ToString and is ignored, leaving the first item selected.
			try
			{
				ddlSelected(ddlProject,Session["nProjectID"].ToString());
			}
			catch{}
		}
	
		/// <summary>
		/// 根据传入的ID来选择一个下拉列表控制
		/// </summary>
		private void ddlSelected (DropDownList ddlObject ,string ID) 
		{ 
			// An empty ID, or one not found in the list, leaves the selection as it was.
			if (ID != "")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if (ID == ddlObject.Items[i].Value.ToString()) 
					{
						// Clearing first matters, because marking a second item Selected while
						// another is still selected makes the DropDownList fail when it renders.
						ddlObject.SelectedIndex=-1; 
						ddlObject.Items[i].Selected =true;
						break;
					}
				}
			}
		}
	
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// 判断开始日期是否有效
			DateTime dtStartDate = DateTime.Now; 
			CheckData cd = new CheckData();
			// The date comes from the posted form field txtStartDate; an invalid one falls back to
			// now.
			if (cd.IfStrtoDateTime(Request.Params["txtStartDate"]))
				dtStartDate = DateTime.Parse(Request.Params["txtStartDate"].ToString());

			string nProjectID=ddlProject.SelectedItem.Value;
			string sName=ddlProject.SelectedItem.Text;
			string sPageName = GetShowPage();
			string sType="1";

			if(ddlType.SelectedIndex != -1)
				sType =ddlType.SelectedItem.Value;

			sPageName +="?dtStartDate="+ dtStartDate.ToShortDateString()+
				"&nProjectID="  + nProjectID.ToString()+
				"&nCompanyID="  + ddlCompany.SelectedItem.Value+
				"&sName="  + sName+
				"&sType="  + sType;
			sPageName+="&sHistoryUrl=" + GetHistoryUrl();

			lblData.Text="<IFRAME language='C#' " +
				" id='Data' name='Data' marginWidth='0' marginHeight='0' src='" + HttpUtility.HtmlAttributeEncode(sPageName) + "' frameBorder='0' " +
				"width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}

		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The project list is rebound for the new company; the session's project stays
			// selected only if the new list contains it.
			ddlProjectBind(int.Parse(ddlCompany.SelectedItem.Value));
		}
		
		private string GetHistoryUrl()
		{
			// Builds a link back to this page with the keys Page_Load reads, then replaces every &
			// with $$. That lets the whole link travel as the single sHistoryUrl value without
			// being split into parameters of the outer query, e.g.
			// "?sShowPage=ReportSale_Data.aspx$$sType=1$$StartDate=...".
			string sPageName = "../SalesReport/ReportSale_Select.aspx";
			string sPageName2="ReportSale_Data.aspx";
			if (Request.Params["sShowPage"] != null)
				sPageName2 = Request.Params["sShowPage"].ToString();

			sPageName+="?sShowPage=" + sPageName2 ;

			if (Request.Params["ReportLevel"] != null)
				sPageName+="&ReportLevel=" + Request.Params["ReportLevel"].ToString();

			if(ddlType.SelectedItem != null)
				sPageName+="&sType=" + ddlType.SelectedItem.Value;

			if(ddlProject.SelectedItem != null)
				sPageName+="&sProjectID=" + ddlProject.SelectedItem.Value;

			if(ddlCompany.SelectedItem != null)
				sPageName+="&nCompanyID=" + ddlCompany.SelectedItem.Value;

			sPageName+="&StartDate=" + txtStartDate.Text;

			sPageName=sPageName.Replace("&","$$");
			return sPageName;
		}

		private string GetShowPage()
		{
			// A requested sShowPage is used only if it has no colon and, after dropping tabs and
			// line breaks, trimming and turning backslashes into slashes, does not start with //.
			// Anything else, such as an http: address, falls back to ReportSale_Data.aspx, which
			// keeps the iframe on a relative page.
			string sPageName = "ReportSale_Data.aspx";
			if (Request.Params["sShowPage"] != null)
			{
				string sShowPage = Request.Params["sShowPage"].ToString();
				string sCheck = sShowPage.Replace("\t","").Replace("\r","").Replace("\n","").Trim().Replace("\\","/");
				if (sShowPage.IndexOf(":") < 0 && !sCheck.StartsWith("//"))
					sPageName = sShowPage;
			}
			return sPageName;
		}
	} //ReportSale_Select
}
