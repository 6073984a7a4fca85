/*
 * Builds the selection page for the mortgage statistics report. On the first request it fills the
 * company, project and region lists, then embeds an iframe that points at the data page, with the
 * dates, project, region and name in the query string. Query parameters can preselect the company,
 * project, region, dates and target page; otherwise today's date and the first bound project are
 * used. The GO button rebuilds the same iframe URL from the form controls. Projects must be bound
 * before regions, because InitRegion filters regions by the selected project.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace CALDETEC.Web.StatisticReport.FinaancesReport
{
	public class ReportMortagageStat_SolbeVio_Select :PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;

	
		#region Web 窗体设计器生成的代码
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
			this.ibtGO.Click += new ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
		
			// All binding happens only on the first request; on postback the lists are not
			// rebound, and only ibtGO_Click rebuilds the frame.
			if(!IsPostBack)
			{
				//绑定项目
				int nCompanyID = 5;
				// A company ID in the query string takes precedence over nGetCompanyID; a
				// non-numeric value makes int.Parse throw.
				if(Request.Params["nCompanyID"]!=null)
				   nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString()); 
				else
					nCompanyID = int.Parse(this.nGetCompanyID().ToString());


				// The company is read back from the list below. If the requested ID is not in the
				// bound list, ddlSelected changes nothing, the list's default first item stays
				// selected, and projects are bound for that company instead.
				ddlCompanyBind(nCompanyID);
				ddlSelected(ddlCompany,nCompanyID.ToString());

				try
				{
					// Errors are swallowed so that nCompanyID keeps the requested value.
					if(ddlCompany.SelectedIndex !=-1)
						nCompanyID = int.Parse(ddlCompany.SelectedItem.Value);

				}
				catch
				{
				
				}
              
				string sShowPage  = "ReportMortagageStat_SolbeVio_Data.aspx";
				// sLocalPage keeps the caller's page only when it is a relative path; otherwise
				// the default data page is used.
				if(Request.Params["sShowPage"]!=null)
				sShowPage  = sLocalPage(Request.Params["sShowPage"].ToString(),sShowPage);

				DateTime dtStartDate = DateTime.Now;
				DateTime dtEndDate = DateTime.Now;
           
				string nProjectID="-1";
				string nRegion="-1";
				string nPeriodID="-1";
				string sName = "";

				// An empty parameter is treated like a missing one and leaves "-1".
				if(Request.Params["nProjectID"]!=null && Request.Params["nProjectID"].ToString()!="")
				   nProjectID = Request.Params["nProjectID"].ToString(); 

				if(Request.Params["nRegionID"]!=null && Request.Params["nRegionID"].ToString()!="")
				     nRegion = Request.Params["nRegionID"].ToString();

				if(Request.Params["nPeriodID"]!=null && Request.Params["nPeriodID"].ToString()!="")
				    nPeriodID = Request.Params["nPeriodID"].ToString(); 
			
				// A date is taken from the query only when CheckData accepts it, otherwise it
				// stays today; the text boxes below show today either way.
				if(Request.Params["dtStartDate"]!=null)
				{
					if(new CheckData().IfStrtoDateTime(Request.Params["dtStartDate"].ToString()))
					   dtStartDate = DateTime.Parse(Request.Params["dtStartDate"].ToString());
				}

				if(Request.Params["dtEndDate"]!=null)
				{
					if(new CheckData().IfStrtoDateTime(Request.Params["dtEndDate"].ToString()))
					   dtEndDate = DateTime.Parse(Request.Params["dtEndDate"].ToString());
				}
				// Must precede InitRegion, which reads ddlProjectID's selection to choose the
				// regions.
				ddlProjectBind(nCompanyID);
				InitRegion();
				txtStartDate.Text = DateTime.Now.ToShortDateString();
				txtEndDate.Text = DateTime.Now.ToShortDateString();
           
				try
				{
					// With no project in the query, the first bound project is used;
					// ddlProjectBind inserts a placeholder with value "0" when the company has
					// none.
					if(nProjectID=="-1")
						nProjectID=ddlProjectID.SelectedItem.Value;
				}
				catch
				{
				
				}
		
			    // Example: project 12 with no region gives ...?dtStartDate=<short
			    // date>&dtEndDate=<short date>&nProjectID=12&nRegionID=-1&sName= ; the dates use
			    // the server culture's short date format.
			    string sCurrentUrl = sShowPage+"?dtStartDate="+dtStartDate.ToShortDateString()+"&dtEndDate="+dtEndDate.ToShortDateString();
			    sCurrentUrl=sCurrentUrl+"&nProjectID="+sQueryValue(nProjectID)+"&nRegionID="+sQueryValue(nRegion)+"&sName="+sQueryValue(sName);
			    sShowPage =  sCurrentUrl;
			    // The whole URL is HTML-encoded and single quotes become &#39;, because the src
			    // attribute is delimited by single quotes.
			    lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='"+sAttributeValue(sShowPage)+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}
		}

		private string sLocalPage(string sPage,string sDefault)
		{
			string sPath = sPage;
			int nEnd = sPath.IndexOfAny(new char[]{'?','#'});
			if(nEnd >= 0)
				sPath = sPath.Substring(0,nEnd);
			string sTrimmed = sPath.Trim();
			if(sPath.IndexOf(':') >= 0 || sTrimmed.StartsWith("//") || sTrimmed.StartsWith("\\") || sTrimmed.StartsWith("/\\"))
				return sDefault;
			return sPage;
		}

		private string sQueryValue(string sValue)
		{
			// Uses the response's content encoding, so non-ASCII names are encoded in the same
			// charset as the page.
			return HttpUtility.UrlEncode(sValue,Response.ContentEncoding);
		}

		private string sAttributeValue(string sValue)
		{
			return HttpUtility.HtmlEncode(sValue).Replace("'","&#39;");
		}

		/// <summary>
		/// Selects the first item whose value equals ID exactly. Clearing SelectedIndex first
		/// prevents two items from being selected, which a DropDownList rejects when rendering. An
		/// empty ID or no match leaves the selection unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if(ID!="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}
		public void ddlCompanyBind(int nCompanyID)
		{
			
			DataTable _DataTableCompanies  = new CompaniesDB().GetCompanies(nCompanyID);
			
			#region 如果当前公司没有对应的子公司，则显示当前公司
			// When the company has no subcompanies, a single row for the company itself is added,
			// so the list is not left empty.
			if(_DataTableCompanies.Rows.Count==0)
			{
				DataRow drNew = _DataTableCompanies.NewRow();
				drNew["CompanyID"] = nCompanyID;

				// 得到公司名称
				CompaniesDetail _CompaniesDetail= new CompaniesDB().GetCompaniesInfo(nCompanyID);
				drNew["CompanyName"] = _CompaniesDetail.sCompanyName;

				
				_DataTableCompanies.Rows.InsertAt(drNew,0);
			}
			#endregion 
			
			ddlCompany.DataValueField = "CompanyID";
			ddlCompany.DataTextField = "CompanyName";
			ddlCompany.DataSource = _DataTableCompanies;
			ddlCompany.DataBind();

			// A missing or non-numeric nSystemRole leaves the role at 0. The switch treats that
			// like roles 1–4 and 11, which disable the list; any other role enables it.
			int nSystemRole=0;
			try 
			{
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
					break;
				case 1:
					break;
				case 2:
					break;
				case 3:
					break;
				case 4:
					break;
				case 11:
					break;
				default :
					ddlCompany.Enabled = true;
					return;
			
			}
			ddlCompany.Enabled = false;

		}

		public void ddlProjectBind(int nCompanyID)
		{
	
			// A missing or non-numeric nRoleID falls back to 0, which is still passed to
			// GetProjects.
			int nRoleID=0;
			try 
			{
				nRoleID = int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0,nRoleID.ToString());
			} 
			catch
			{
				TraceDebug.nWriteLog(1,nRoleID.ToString());
			}

			DataTable DataTableRealtyProjects = new RealtyProjectsDB().GetProjects(nCompanyID,nRoleID);
			
			#region 如果没有对应项目，则显示添加默认项目
			if(DataTableRealtyProjects.Rows.Count==0)
			{
				DataRow drNew = DataTableRealtyProjects.NewRow();
				// The data page treats project "0" like a missing project and shows no data for
				// it.
				drNew["ProjectID"] = "0";
				drNew["ProjectName"] = "没有项目";
				
				DataTableRealtyProjects.Rows.InsertAt(drNew,0);
			}
			#endregion

			
			ddlProjectID.DataValueField = "ProjectID";
			ddlProjectID.DataTextField = "ProjectName";
			ddlProjectID.DataSource = DataTableRealtyProjects;
			ddlProjectID.DataBind();

		}

		private void InitRegion()
		{
			// The where value carries its own operator. For example, project 12 gives "=12" for
			// column nProjectID, and with no selection "= -1" is used. The "-1" all-regions item
			// is inserted after binding, so it is always first.
			string[] sFieldName	= new string[2]{"nRegionID","sRegionName"};
			string[] sWhere		= new string[1]{"nProjectID"};
			string[] sWhereValue = new string[1];
			if(ddlProjectID.SelectedIndex>-1)
		          sWhereValue[0]="="+ddlProjectID.SelectedItem.Value;
		    else
				sWhereValue[0] = "= -1";
			
			BuildingRegionsDB objBuildingRegionsDB = new BuildingRegionsDB();
			BuildingRegionsDetail[] _BuildingRegionsDetail = objBuildingRegionsDB.GetBuildingRegionsInfo(sFieldName
				,sWhere
				,sWhereValue);
			DataTable objDatatable = ArraryToDataTable.rConvertArraryToDataTable(_BuildingRegionsDetail,typeof(BuildingRegionsDetail));
				
			this.ddlRegion.DataSource	= objDatatable;
			this.ddlRegion.DataValueField="nRegionID";
			this.ddlRegion.DataTextField="sRegionName";
			this.ddlRegion.DataBind();
			this.ddlRegion.Items.Insert(0,new ListItem("所有小区","-1"));

		}
		
		/// <summary>
		/// Rebuilds the iframe URL from the form. A date that CheckData rejects falls back to
		/// today, and sName is the selected project's display text rather than its ID.
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DateTime varStartDatetime=DateTime.Now;
			DateTime varEndDatetime=DateTime.Now;					
			if(new CheckData().IfStrtoDateTime(txtStartDate.Text))
			   varStartDatetime = DateTime.Parse(txtStartDate.Text);
			if(new CheckData().IfStrtoDateTime(txtEndDate.Text))
			   varEndDatetime = DateTime.Parse(txtEndDate.Text);

			string sProjectID =  ddlProjectID.SelectedItem.Value.ToString();

			string sRegion =  ddlRegion.SelectedItem.Value.ToString();
			
			string sName = ddlProjectID.SelectedItem.Text;
			string sType = "1";
			if ( Request.Params["sType"] != null && Request.Params["sType"].ToString() != "0")
				sType = Request.Params["sType"].ToString();
								
			string sShowPage = "ReportMortagageStat_SolbeVio_Data.aspx";
			if(Request.Params["sShowPage"]!=null)
				sShowPage = sLocalPage(Request.Params["sShowPage"].ToString(),sShowPage);
			string sCurrentUrl = sShowPage+"?dtStartDate="+varStartDatetime.ToShortDateString()+"&dtEndDate="+varEndDatetime.ToShortDateString();
			sCurrentUrl=sCurrentUrl+"&nProjectID="+sQueryValue(sProjectID)+"&nRegionID="+sQueryValue(sRegion)+"&sName="+sQueryValue(sName);				
			sShowPage =  sCurrentUrl;

			lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='"+sAttributeValue(sShowPage)+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}

		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitRegion();
		}

		/// <summary>
		/// Falls back to nGetCompanyID when the selected value cannot be parsed. With a positive
		/// ID, projects are rebound; regions are reloaded only when the first project's value is
		/// above -1, otherwise the project list is emptied. A non-positive ID leaves only the
		/// placeholder with value "0".
		/// </summary>
		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			int nCompany = nGetCompanyID();
			
			try
			{
				nCompany = int.Parse(ddlCompany.SelectedItem.Value);
			}
			catch(Exception _Exception)
			{
				TraceDebug.nWriteLog(0,"客户报表（换房明细表）:界面层","ddlCompany_SelectedIndexChanged",_Exception.Message);
			}


			if(nCompany>0)
			{
				ddlProjectBind(nCompany);
				if(ddlProjectID.Items.Count >0 && int.Parse(ddlProjectID.SelectedItem.Value)> -1)
				   ddlProjectID_SelectedIndexChanged(null,null);
				else
					ddlProjectID.Items.Clear();
			}
			else
			{
				this.ddlProjectID.Items.Clear();
				ddlProjectID.Items.Insert(0,new ListItem("没有项目","0"));
			}
			
		
		}

	}
}
