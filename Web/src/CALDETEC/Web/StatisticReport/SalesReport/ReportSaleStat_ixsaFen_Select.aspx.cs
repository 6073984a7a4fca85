/*
 * Sales statistics report filter page. On first load it reads company, project, region, period and
 * date filters from the query string and fills cascading drop-downs in the order company, project,
 * period and region, then building. It then renders an iframe whose URL carries the chosen filters
 * to a data page. The change handlers re-bind the dependent lists in that same order. The Go
 * button rebuilds the iframe URL from the current control values. An sShowPage parameter can
 * replace the target page only if sCheckShowPage lets it through.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportSaleStat_ixsaFen_Select 的摘要说明。
	/// </summary>
	public class ReportSaleStat_ixsaFen_Select : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
  
		protected System.Web.UI.WebControls.Label lblData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				int nCompanyID=5;
				if(Request.Params["nCompanyID"]!=null)
					nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID=Convert.ToInt32(nGetCompanyID());

				ddlCompanyBind(nCompanyID);
				ddlSelected(ddlCompany, nCompanyID.ToString());
                // The value actually selected after binding wins over the requested ID. If the
                // list is empty or parsing fails, the exception is swallowed and the requested ID
                // stays.
                try
                {
                    if (ddlCompany.SelectedIndex != -1)
                        nCompanyID = int.Parse(ddlCompany.SelectedItem.Value);
                }
                catch
                {

                }
				// A supplied sShowPage goes through sCheckShowPage, which returns this default for
				// values containing a colon or starting with //.
				string sShowPage="ReportSaleStat_ixsaFen_Data.aspx";
				if(Request.Params["sShowPage"]!=null)
					sShowPage=sCheckShowPage(Request.Params["sShowPage"].ToString(), sShowPage);

				string sType="1";
				if(Request.Params["sType"]!=null && Request.Params["sType"].ToString()!="0")
					sType=Request.Params["sType"].ToString();

				// Both dates default to now. A parameter is parsed only when
				// CheckData.IfStrtoDateTime accepts it, so DateTime.Parse does not meet rejected
				// strings here.
				DateTime dtStartDate=System.DateTime.Now;
				DateTime dtEndDate=System.DateTime.Now;
				// "-1" means no particular item is chosen, matching the "-1" entries inserted at
				// the top of the period, region and building lists.
				string nProjectID="-1";
				string nRegionID="-1";
				string nPeriodID="-1";
				string sName="";

				if(Request.Params["nProjectID"]!=null &&Request.Params["nProjectID"].ToString()!="")
					nProjectID=Request.Params["nProjectID"].ToString();
				if(Request.Params["nRegionID"]!=null && Request.Params["nRegionID"].ToString()!="")
					nRegionID=Request.Params["nRegionID"].ToString();
				if(Request.Params["nPeriodID"]!=null && Request.Params["nPeriodID"].ToString()!="")
					nPeriodID=Request.Params["nPeriodID"].ToString();
				if(Request.Params["dtStartDate"]!=null  && new CheckData().IfStrtoDateTime(Request.Params["dtStartDate"].ToString()))
					dtStartDate=DateTime.Parse(Request.Params["dtStartDate"].ToString());
				if(Request.Params["dtEndDate"]!=null && new CheckData().IfStrtoDateTime(Request.Params["dtEndDate"].ToString()))
					dtEndDate=DateTime.Parse(Request.Params["dtEndDate"].ToString());

				// Order matters. InitPeriod and InitRegion read ddlProjectID's selection, and
				// ddlBuildingBind reads ddlRegion's, so each list must be bound before the lists
				// that depend on it.
				ddlProjectBind(nCompanyID);
				InitPeriod();
				InitRegion();
				ddlBuildingBind();

				// The text boxes always show today, even when date parameters were given; those
				// parameters only reach the initial iframe URL.
				txtStartDate.Text=System.DateTime.Now.ToShortDateString();
				txtEndDate.Text=System.DateTime.Now.ToShortDateString();


				try
				{
					// With no requested project, the first bound project is used, which is the
					// placeholder "0" when the company has none. The catch covers a list with no
					// SelectedItem.
					if(nProjectID=="-1")
						nProjectID=ddlProjectID.SelectedItem.Value;
				}
				catch{}
				// IDs are URL-encoded and dates use the server's short date format. For project 12
				// and no other parameters this gives
				// ReportSaleStat_ixsaFen_Data.aspx?dtStartDate=…&nProjectID=12&nRegionID=-1&nPeriodID=-1&sName=.
				string sPageName=sShowPage+"?dtStartDate="+dtStartDate.ToShortDateString()+"&dtEndDate="+dtEndDate.ToShortDateString()+"&nProjectID="+HttpUtility.UrlEncode(nProjectID)+"&nRegionID="+HttpUtility.UrlEncode(nRegionID)+"&nPeriodID="+HttpUtility.UrlEncode(nPeriodID)+"&sName="+sName;

				// The whole URL is attribute-encoded before it goes into src, so each & is written
				// as &amp;, which the browser reads back as &.
				lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src=\""+HttpUtility.HtmlAttributeEncode(sPageName)+"\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";


			}
		}

		/// <summary>
		/// Builds a normalised copy of the path part: it stops at the first ? or #, drops spaces
		/// and control characters, and turns backslashes into slashes. If that copy has a colon or
		/// starts with //, the default is returned; otherwise the original sPage comes back
		/// unchanged. Example: " /\host/x" normalises to "//host/x" and yields the default, while
		/// "Other.aspx?a=1" checks only "Other.aspx" and is returned whole.
		/// </summary>
		private static string sCheckShowPage(string sPage, string sDefault)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in sPage)
			{
				if (c == '?' || c == '#') break;
				if (c > ' ') sb.Append(c == '\\' ? '/' : c);
			}
			string sPath = sb.ToString();
			if (sPath.IndexOf(':') >= 0 || sPath.StartsWith("//"))
				return sDefault;
			return sPage;
		}

		#region 初始化 DDL
		/// <summary>
		/// Clearing SelectedIndex first leaves exactly one item selected. An empty ID or no
		/// matching value leaves the selection as it was.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if(ID!="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if (ID==ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex =-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}
		//初始化公司
		public void ddlCompanyBind(int nCompanyID)
		{
			DataTable table=new CALDETEC.DataAccess.CompaniesDB().GetCompanies(nCompanyID);
			// When GetCompanies returns no rows, one row is built from GetCompaniesInfo so the
			// list still shows the requested company.
			if (table.Rows.Count==0)
			{
				DataRow row=table.NewRow();
				row["CompanyID"]=Convert.ToInt32(nCompanyID);
				CALDETEC.Common.Data.CompaniesDetail ent=new CALDETEC.DataAccess.CompaniesDB().GetCompaniesInfo(nCompanyID);
				row["CompanyName"]=ent.sCompanyName;
				table.Rows.InsertAt(row, 0);
			}
			ddlCompany.DataValueField="CompanyID";
			ddlCompany.DataTextField="CompanyName";
			ddlCompany.DataSource=table;
			ddlCompany.DataBind();

			// nU stays 0 when the session value is missing or not numeric; the log call records 0
			// on success and 1 on failure.
			int nU=0;
			try
			{
				nU=int.Parse(Session["nSystemRole"].ToString());
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, nU.ToString());
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, nU.ToString());
			}
			// Roles 0–4 and 11 get a locked company list, and every other role may switch company.
			// A missing session role falls to 0 and so is locked.
			switch(nU)
			{
					//0管理员，1操作员，2总公司领导，3信息中心，4分公司领导，5专案管理员（只能看到本专案），6专案管理（能看到本专案跟它的项目），7查询,8客户表格上传员,9跟进表格上传,10跟进表格审核
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 11:
					ddlCompany.Enabled=false;
					break;
				default:
					ddlCompany.Enabled=true;
					break;
			}
		}

		//初始化项目（根据公司ID获取相应的项目）
		public void ddlProjectBind(int nCompanyID)
		{
			// The role read here comes from a different session key, nRoleID, than the one in
			// ddlCompanyBind. It is passed to GetProjects together with the company and defaults
			// to 0 on failure.
			int nUsrRole=0;
			try
			{
				nUsrRole=int.Parse(Session["nRoleID"].ToString());
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, nUsrRole.ToString());
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, nUsrRole.ToString());
			}
			DataTable table=new CALDETEC.DataAccess.RealtyProjectsDB().GetProjects(nCompanyID,nUsrRole);
			// An empty result gets a "0" placeholder item, so the project list is never empty
			// after binding.
			if(table.Rows.Count==0)
			{
				DataRow row=table.NewRow();
				row["ProjectID"]="0";
				row["ProjectName"]="没有项目";
				table.Rows.InsertAt(row, 0);
			}
			ddlProjectID.DataValueField="ProjectID";
			ddlProjectID.DataTextField="ProjectName";
			ddlProjectID.DataSource=table;
			ddlProjectID.DataBind();

        }
        //初始化期数（根据项目ID获取相应的期数）
        private void InitPeriod()
        {
            // The condition value is "=" followed by the selected project value, e.g. "=12", or "=
            // -1" when nothing is selected. The returned array is turned into a DataTable for
            // binding, and a "-1" all-periods item is put at the top afterwards.
            string[] colName = new string[2];
            string[] con = new string[1];
            string[] value = new string[1];
            colName[0] = "nID";
            colName[1] = "sPeriodName";

            con[0] = "nProjectID";
            if (ddlProjectID.SelectedIndex > -1)
                value[0] = "=" + ddlProjectID.SelectedItem.Value;
            else
                value[0] = "= -1";
            CALDETEC.DataAccess.ProjectPeriodsDB periodsDB = new CALDETEC.DataAccess.ProjectPeriodsDB();
            CALDETEC.Common.Data.ProjectPeriodsDetail[] arrPeriods = periodsDB.GetProjectPeriodsInfo(colName, con, value);
            DataTable dtPeriods = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrPeriods, typeof(CALDETEC.Common.Data.ProjectPeriodsDetail));
            ddlPeriodID.DataSource = dtPeriods;
            ddlPeriodID.DataValueField = "nID";
            ddlPeriodID.DataTextField = "sPeriodName";
            ddlPeriodID.DataBind();
            ddlPeriodID.Items.Insert(0, new ListItem("所有期", "-1"));
        }


       /// <summary>
        /// 初始化小区(根据项目ID获取相应的小区)
       /// </summary>
        private void InitRegion()
        {
            // Same pattern as InitPeriod, filtering regions by the selected project and then
            // adding a "-1" all-regions item at index 0.
            string[] colName = new string[2];
            string[] con = new string[1];
            string[] value = new string[1];
            colName[0] = "nRegionID";
            colName[1] = "sRegionName";
          
            con[0] = "nProjectID";
            if (ddlProjectID.SelectedIndex > -1)
                value[0] = "=" + ddlProjectID.SelectedItem.Value;
            else
                value[0] = "= -1";
            CALDETEC.DataAccess.BuildingRegionsDB regionsDB = new CALDETEC.DataAccess.BuildingRegionsDB();
            CALDETEC.Common.Data.BuildingRegionsDetail[] arrRegions = regionsDB.GetBuildingRegionsInfo(colName, con, value);
            DataTable dtRegions = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrRegions, typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
            ddlRegion.DataSource = dtRegions;
            ddlRegion.DataValueField = "nRegionID";
            ddlRegion.DataTextField = "sRegionName";
            ddlRegion.DataBind();
            ddlRegion.Items.Insert(0, new ListItem("所有小区", "-1"));
        }

        /// <summary>
        /// 初始化楼栋(根据小区ID获取相应的楼栋)
        /// </summary>
        private void ddlBuildingBind()
        {
            // Buildings are filtered by the selected region, so this must run after InitRegion
            // whenever the project changes.
            string[] colName = new string[2];
            string[] con = new string[1];
            string[] value = new string[1];
            colName[0] = "nBuildingID";
            colName[1] = "sBuildingName";

            con[0] = "nRegionID";
            if (ddlRegion.SelectedIndex > -1)
                value[0] = "=" + ddlRegion.SelectedItem.Value;
            else
                value[0] = "= -1";
            CALDETEC.DataAccess.BuildingsDB buildingsDB = new CALDETEC.DataAccess.BuildingsDB();
            CALDETEC.Common.Data.BuildingsDetail[] arrBuildings = buildingsDB.GetBuildingsInfo(colName, con, value);
            DataTable dtBuildings = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrBuildings, typeof(CALDETEC.Common.Data.BuildingsDetail));
            ddlBuilding.DataSource = dtBuildings;
            ddlBuilding.DataValueField = "nBuildingID";
            ddlBuilding.DataTextField = "sBuildingName";
            ddlBuilding.DataBind();
            ddlBuilding.Items.Insert(0, new ListItem("所有楼栋", "-1"));
        }
        
        #endregion 初始化



		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Dates fall back to now when the text box is not a valid date. The SelectedItem reads
			// below expect every list to hold at least one item.
			DateTime dtStartDate=System.DateTime.Now;
			DateTime dtEndDate=System.DateTime.Now;

			CheckData myCheckData=new CheckData();
			if(myCheckData.IfStrtoDateTime(txtStartDate.Text))
			dtStartDate=DateTime.Parse(txtStartDate.Text);
			if(myCheckData.IfStrtoDateTime(txtEndDate.Text))
			dtEndDate=DateTime.Parse(txtEndDate.Text);

			string nProjectID=ddlProjectID.SelectedItem.Value;
			string nRegionID=ddlRegion.SelectedItem.Value;
			string nPeriodID= ddlPeriodID.SelectedItem.Value;
			string nBuildingID = ddlBuilding.SelectedItem.Value;
			string sName= ddlProjectID.SelectedItem.Text;
			string sType="1";
			if(Request.Params["sType"]!=null && Request.Params["sType"].ToString()!="0")
				sType=Request.Params["sType"].ToString();
			string sShowPage="ReportSaleStat_ixsaFen_Data.aspx";
			if(Request.Params["sShowPage"]!=null)
				sShowPage=sCheckShowPage(Request.Params["sShowPage"].ToString(), sShowPage);

			// Unlike the first-load URL, this one also carries nBuildingID and the project's
			// display text as sName.
			string sPageName=sShowPage+"?dtStartDate="+dtStartDate.ToShortDateString()+"&dtEndDate="+dtEndDate.ToShortDateString()+"&nProjectID="+HttpUtility.UrlEncode(nProjectID)+"&nRegionID="+HttpUtility.UrlEncode(nRegionID)+"&nPeriodID="+HttpUtility.UrlEncode(nPeriodID)+"&nBuildingID="+HttpUtility.UrlEncode(nBuildingID)+"&sName="+sName;
			lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src=\""+HttpUtility.HtmlAttributeEncode(sPageName)+"\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

		}

	
		/// <summary>
		/// Period and region depend on the project and building depends on region, so region is
		/// re-bound before buildings.
		/// </summary>
		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitPeriod();
			InitRegion();
            ddlBuildingBind();
		}

        private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Falls back to nGetCompanyID when the selected company value cannot be parsed, and
            // logs the exception message.
            int nCompanyID=nGetCompanyID();
            try
            {
                nCompanyID = int.Parse(ddlCompany.SelectedItem.Value);
            }
            catch (Exception ex)
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户报表（换房明细表）:界面层", "ddlCompany_SelectedIndexChanged", ex.Message);
            }
            // For a positive company the projects are re-bound, and the dependent lists refresh
            // only if the first project's value is not negative, the "0" placeholder included.
            // Otherwise the project list is replaced by a single "0" item and the period, region
            // and building lists are left as they were.
            if (nCompanyID > 0)
            {
                ddlProjectBind(nCompanyID);
                if (ddlProjectID.Items.Count>0 && int.Parse(ddlProjectID.SelectedItem.Value) > -1)
                    ddlProjectID_SelectedIndexChanged(null, null);
                else
                    ddlProjectID.Items.Clear();
            }
            else
            { ddlProjectID.Items.Clear(); ddlProjectID.Items.Insert(0, new ListItem("没有项目", "0")); }
        }
        /// <summary>
        /// Only the building list depends on the region.
        /// </summary>
        private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ddlBuildingBind();
        }
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the event handlers, Page_Load included,
		/// are attached before the page raises Load.
		/// </summary>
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
            this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);   
			this.ddlProjectID.SelectedIndexChanged += new System.EventHandler(this.ddlProjectID_SelectedIndexChanged);
            this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
