/*
 * Shows a sales-job report selector: the user picks a company, project, region, report type and
 * date range, and the page embeds the chosen data page in an iframe written into lblData. On first
 * load, Page_Load binds companies, then projects for the resolved company, then regions for the
 * selected project, with query-string values (nCompanyID, sProjectID, sType, sRegionID, StartDate,
 * EndDate, sShowPage) applied over defaults. The order matters because each list's binding reads
 * the selection of the list before it. On postback, a company change rebinds projects and regions,
 * a project change rebinds regions, a type change recomputes the dates, and the GO button rebuilds
 * the iframe URL from the controls. GetShowPage keeps the target page relative, and GetHistoryUrl
 * packs a back link into one query value.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common;
using CALDETEC.BusinessRules;
using CALDETEC.Web;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	public class ReportSaleJob_Select : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.Label lblData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
                #region 初始化数据及配置权限

                // The company list is bound with the base page's company ID. A query-string
                // nCompanyID only changes which item is selected afterwards.
                int nCompanyID = this.nGetCompanyID();
                
                ddlCompanyBind(nCompanyID);
				// int.Parse needs the parameter to be an integer string.
				if (Request.Params["nCompanyID"] != null)//判断是否带入项目ID
					nCompanyID =int.Parse(Request.Params["nCompanyID"].ToString());
				ddlSelected(this.ddlCompany,nCompanyID.ToString());
				//在项目列表中找到相应的项目并选择
				try
				{
					// If the requested ID is not in the list, ddlSelected leaves the current item
					// selected, so that item's value becomes nCompanyID. A parse failure is
					// swallowed and the earlier value is kept.
					if(ddlCompany.SelectedIndex!=-1)
						nCompanyID =int.Parse(ddlCompany.SelectedItem.Value);					
				}
				catch
				{
				}
				// ddlProjectBind may also preselect the project stored in Session["nProjectID"].
				ddlProjectBind(nCompanyID);
                // A query sType is kept as given even when ddlType has no item with that value.
                string sType = "1";
                if (Request.Params["sType"] != null)
                {
                    sType = Request.Params["sType"].ToString();
                    ddlSelected(ddlType, sType);
                }
                else if (ddlType.SelectedIndex != -1)
                    sType = ddlType.SelectedItem.Value;
                // ddlProjectBind never leaves the list empty, because it inserts a "0"
                // placeholder, so in practice these defaults are overwritten by the selected item.
                string sProjectID = "0";
				string sName = "";
				if (ddlProject.SelectedIndex!=-1)
				{
					sProjectID =ddlProject.SelectedItem.Value;
					sName=ddlProject.SelectedItem.Text;
				}
                // An explicit project wins over the company: the project's owning company is
                // looked up and selected, and projects are rebound for it. nCompanyID is not
                // updated here, so the iframe URL carries the company resolved earlier.
                if (Request.Params["sProjectID"] != null && Request.Params["sProjectID"].ToString() != "")
                {
                    sProjectID = Request.Params["sProjectID"].ToString();
                    ddlSelected(ddlProject, sProjectID);
                    if (ddlProject.SelectedIndex != -1)
                        sName = ddlProject.SelectedItem.Text;
                    CALDETEC.DataAccess.RealtyProjectsDB cpdb = new CALDETEC.DataAccess.RealtyProjectsDB();
                    CALDETEC.Common.Data.RealtyProjectsDetail cdDetail = cpdb.GetRealtyProjectsInfo(Int32.Parse(sProjectID));

                    String sTempCompanyID = cdDetail.nCompanyID.ToString();
                    ddlSelected(this.ddlCompany, sTempCompanyID);
                    //在项目列表中找到相应的项目并选择
                    try
                    {
                        if (ddlCompany.SelectedIndex != -1)
                            sTempCompanyID = ddlCompany.SelectedItem.Value;
                    }
                    catch
                    {
                    }
                    // Rebinding replaces the items and their selection, so the project has to be
                    // selected again on the next line.
                    ddlProjectBind(Int32.Parse(sTempCompanyID));
                    ddlSelected(ddlProject, sProjectID);
                }
			 
                // Must run after every project selection above, because BindRegion reads
                // ddlProject's selected value.
                BindRegion();
                // "-1" matches the "- -" placeholder that BindRegion puts at index 0.
                string sRegionID = "-1";
                if (Request.Params["sRegionID"] != null && Request.Params["sRegionID"].ToString() != "")
                {
                    sRegionID = Request.Params["sRegionID"].ToString();
                    ddlSelected(ddlRegion, sRegionID);
                }

                // GetShowPage returns this default when the requested page is rejected.
                string sShowPage = "ReportSaleJob_Data.aspx";
                if (Request.Params["sShowPage"] != null)
                    sShowPage = GetShowPage(Request.Params["sShowPage"].ToString(), sShowPage);

				// StartDate is used only if CheckData accepts it; otherwise it is today. If
				// EndDate is present but invalid, it stays today. If EndDate is absent, the range
				// is one year minus a day, e.g. a start of March 15 gives March 14 of the next
				// year.
				DateTime dtStartDate=DateTime.Now;
				DateTime dtEndDate=DateTime.Now;
				if (Request.Params["StartDate"]!=null && new CheckData().IfStrtoDateTime(Request.Params["StartDate"].ToString()) )
					dtStartDate=DateTime.Parse(Request.Params["StartDate"].ToString());
                if (Request.Params["EndDate"] != null )
                {
                    if (new CheckData().IfStrtoDateTime(Request.Params["EndDate"].ToString()))
                        dtEndDate = DateTime.Parse(Request.Params["EndDate"].ToString());
                }
                else
                    dtEndDate = dtStartDate.AddYears(1).AddDays(-1);
                this.txtStartDate.Text = dtStartDate.ToShortDateString();
                this.txtEndDate.Text = dtEndDate.ToShortDateString();
				// Only the start date is passed to the data page; the end date is just shown in
				// txtEndDate.
				sShowPage=sShowPage+"?dtStartDate="+dtStartDate.ToShortDateString()
                    + "&nProjectID=" + sProjectID.ToString() + "&sName=" + sName + "&sType=" + sType 
                    + "&nCompanyID=" + nCompanyID+"&sRegionID="+sRegionID;

				// When sHistoryUrl is present, ReportMng writes to an XML file named after the
				// user ID, two folders above this page.
				if (Request.Params["sHistoryUrl"] != null )//是否加入回访链接
				{
					string sFileName = Server.MapPath ("../../"+nGetUserID().ToString()+".xml");
					new ReportMng().WriteHistoryUrlToXml(sFileName);

				}
				// GetHistoryUrl reads the bound controls, so it has to come after all the
				// selection steps above.
				sShowPage=sShowPage+"&sHistoryUrl="+GetHistoryUrl();
				// The Label renders this text as raw HTML. Attribute-encoding the URL keeps quotes
				// and ampersands from breaking the src attribute. The runat text inside the string
				// is plain markup and is not processed by ASP.NET.
				lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src=\""+HttpUtility.HtmlAttributeEncode(sShowPage)+"\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				 
                #endregion
			}

	
		}

		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so that Page_Load is attached before the Load event
			// fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
            this.ddlType.SelectedIndexChanged += new System.EventHandler(this.ddlType_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// If the company query returns no rows, one row is added with the given ID and the name
		/// from GetCompaniesInfo, so the list always holds at least that company.
		/// </summary>
		public void ddlCompanyBind(int nCompanyID)
		{
			DataTable dtCompany=new CALDETEC.DataAccess.CompaniesDB().GetCompanies(nCompanyID);

			if ( dtCompany.Rows.Count==0)
			{
				DataRow dr=dtCompany.NewRow();
				dr["CompanyID"]=nCompanyID;
				CALDETEC.Common.Data.CompaniesDetail c=new CALDETEC.DataAccess.CompaniesDB().GetCompaniesInfo(nCompanyID);
				dr["CompanyName"]=c.sCompanyName;
				dtCompany.Rows.InsertAt(dr,0);
			}
            ddlCompany.DataValueField = "CompanyID";
            ddlCompany.DataTextField = "CompanyName";
            ddlCompany.DataSource = dtCompany;
            ddlCompany.DataBind();

            //根据角色选择相应的项目权限
            int nTempRoleID = 0;
            // A missing or non-numeric Session["nSystemRole"] leaves the role at 0. The failure
            // goes through a separate nWriteLog call.
            try
            {
                nTempRoleID = Int32.Parse(Session["nSystemRole"].ToString());
                TraceDebug.nWriteLog(0, nTempRoleID.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(1, nTempRoleID.ToString());
            }

            // Roles 0–4 and 11 lock the company list; any other role value leaves it selectable.
            switch (nTempRoleID)
            {
                case 0: //系统管理员 可以查看所有物业项目
                    ddlCompany.Enabled = false;
                    break;
                case 1: //经理 只能看到该经理项目
                    ddlCompany.Enabled = false;
                    break;
                case 2: //主管 只能看到该主管项目
                    ddlCompany.Enabled = false;
                    break;
                case 3: //物业负责人 只能看到该物业的项目
                    ddlCompany.Enabled = false;
                    break;
                case 4: //员工 只能看到该物业的项目
                    ddlCompany.Enabled = false;
                    break;
                case 11: //员工 只能看到该物业的项目
                    ddlCompany.Enabled = false;
                    break;
                default:
                    ddlCompany.Enabled = true;
                    break;
            }
        }
          

		/// <summary>
		/// The role is read from Session["nRoleID"], a different key from the one ddlCompanyBind
		/// uses. A missing value falls back to 0.
		/// </summary>
		public void ddlProjectBind(int nCompanyID)
		{
            int nTempRoleID = 0;
            try
            {
                nTempRoleID = Int32.Parse(Session["nRoleID"].ToString());
                TraceDebug.nWriteLog(0, nTempRoleID.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(1, nTempRoleID.ToString());
            }

			DataTable dtProject=new CALDETEC.DataAccess.RealtyProjectsDB().GetProjects(nCompanyID,nTempRoleID);
			// With no projects, a placeholder with ID "0" is added, so SelectedItem is never null
			// and later code sees "0" as "no project".
			if ( dtProject.Rows.Count==0)
			{
				DataRow dr=dtProject.NewRow();
				dr["ProjectID"]="0";
				dr["ProjectName"]="没有项目";
				dtProject.Rows.InsertAt(dr,0);
			}
			ddlProject.DataValueField="ProjectID";
			ddlProject.DataTextField="ProjectName";
			ddlProject.DataSource=dtProject;
			ddlProject.DataBind();
			// If Session["nProjectID"] is missing, ToString throws, and the exception is
			// swallowed, keeping the default selection.
			try
			{
                ddlSelected(ddlProject, Session["nProjectID"].ToString());
			}
			catch
			{
			}

		}

		/// <summary>
		/// Finds the first item whose value equals ID. An empty ID or no match leaves the selection
		/// unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if(ID!="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if (ID==ddlObject.Items[i].Value.ToString())
					{
						// The selection is cleared first because a DropDownList may have only one
						// selected item when it renders.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// The start date is read from Request.Params under the key "txtStartDate" rather than from
		/// the TextBox, and falls back to today.
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DateTime d=System.DateTime.Now;
			CheckData myCheckData=new CheckData();
			if(myCheckData.IfStrtoDateTime(Request.Params["txtStartDate"]) )
				d=System.DateTime.Parse(Request.Params["txtStartDate"].ToString());
			// The project list always has at least its placeholder, so SelectedItem is not null
			// here.
			string nProjectID=ddlProject.SelectedItem.Value;
			string sName=ddlProject.SelectedItem.Text;
			string sShowPage="ReportSaleJob_Data.aspx";//默认统计页面
			string sType="1";
			if (Request.Params["sShowPage"] != null)//判断统计的页面
				sShowPage=GetShowPage(Request.Params["sShowPage"].ToString(), sShowPage);
            if (ddlType.SelectedIndex != -1)
                sType = ddlType.SelectedItem.Value;
            string sRegionID = "-1";
            // Index 0 is the "- -" placeholder, so only a real region replaces "-1".
            if (ddlRegion.SelectedItem != null && ddlRegion.SelectedIndex > 0)
                sRegionID = ddlRegion.SelectedItem.Value;
            sShowPage = sShowPage + "?dtStartDate=" + d.ToShortDateString()
                + "&nProjectID=" + nProjectID.ToString() + "&nCompanyID=" + ddlCompany.SelectedItem.Value + "&sName=" + sName + "&sType=" + sType +
                "&sRegionID=" + sRegionID;
			sShowPage=sShowPage+"&sHistoryUrl="+GetHistoryUrl();
			lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src=\""+HttpUtility.HtmlAttributeEncode(sShowPage)+"\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}

		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlProjectBind(int.Parse(ddlCompany.SelectedItem.Value));
			// Called with nulls to rebind regions for the new project list; the handler ignores
			// its arguments.
			ddlProject_SelectedIndexChanged(null,null);
		}

		/// <summary>
		/// Builds a link back to ReportSale_Select.aspx that carries the current selections. Its
		/// default page, ReportSale_Data.aspx, differs from this page's default.
		/// </summary>
		private string GetHistoryUrl()
		{
			string sHistoryUrl="../SalesReport/ReportSale_Select.aspx";
			string sShowPage="ReportSale_Data.aspx";//默认统计页面
			if (Request.Params["sShowPage"] != null)//判断统计的页面
				sShowPage=GetShowPage(Request.Params["sShowPage"].ToString(), sShowPage);
			sHistoryUrl=sHistoryUrl+"?sShowPage="+sShowPage;
			if (Request.Params["ReportLevel"] != null)
				sHistoryUrl=sHistoryUrl+"&ReportLevel="+Request.Params["ReportLevel"].ToString();
			if (ddlType.SelectedItem != null)
				sHistoryUrl=sHistoryUrl+"&sType="+ddlType.SelectedItem.Value;
			if (ddlProject.SelectedItem != null)
				sHistoryUrl=sHistoryUrl+"&sProjectID="+ddlProject.SelectedItem.Value;
			if (ddlCompany.SelectedItem != null)
				sHistoryUrl=sHistoryUrl+"&nCompanyID="+ddlCompany.SelectedItem.Value;
            sHistoryUrl = sHistoryUrl + "&StartDate=" + this.txtStartDate.Text;
 
			// Every & becomes $$ so the link travels as one value inside the outer query string,
			// e.g. "?sShowPage=X&sType=1" becomes "?sShowPage=X$$sType=1".
			sHistoryUrl=sHistoryUrl.Replace("&","$$");

			return sHistoryUrl;
		}

		private static string GetShowPage(string sPage, string sDefault)
		{
			foreach (char c in sPage)
			{
				if (char.IsControl(c))
					return sDefault;
			}
			string sTrim = sPage.Trim();
			int nEnd = sTrim.IndexOfAny(new char[] { '/', '\\', '?', '#' });
			string sHead = nEnd == -1 ? sTrim : sTrim.Substring(0, nEnd);
			if (sHead.IndexOf(':') != -1)
				return sDefault;
			if (sTrim.Length > 1 && (sTrim[0] == '/' || sTrim[0] == '\\') && (sTrim[1] == '/' || sTrim[1] == '\\'))
				return sDefault;
			return sPage;
		}

        #region 绑定楼号与分区
        /// <summary>
        /// Binds the regions of the current project. The project ID comes from ddlProject, or else
        /// from nGetProjectID, or else from the first item when that gives "0". Any exception,
        /// including an empty project list or a non-numeric ID, leaves the table empty so that only
        /// the placeholder is bound.
        /// </summary>
        private void BindRegion()
        {
            DataTable dtTable = new DataTable();
            try
            {
                String sSQLWhere = "0";   
                if (ddlProject.SelectedItem != null && ddlProject.SelectedIndex >= 0)
                    sSQLWhere = ddlProject.SelectedItem.Value;
                else
                {
                    sSQLWhere = nGetProjectID().ToString();
                    if (sSQLWhere == "0")
                        sSQLWhere = ddlProject.Items[0].Value;
                }

                string[] sFieldNames = new string[2];
                string sFields = "";
                string sWhere = "";
                sFieldNames[0] = "nRegionID";
                sFieldNames[1] = "sRegionName";
                sFields = "nProjectID";
                // Int32.Parse makes sure only an integer is appended to the where text passed to
                // GetBuildingRegionsInfo.
                sWhere = " = " + Int32.Parse(sSQLWhere).ToString();
                CALDETEC.Common.Data.BuildingRegionsDetail[] cd = new CALDETEC.DataAccess.BuildingRegionsDB().GetBuildingRegionsInfo(sFieldNames, sFields, sWhere);
                dtTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(cd, typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
                ddlRegion.DataValueField = "nRegionID";
                ddlRegion.DataTextField = "sRegionName";
            }
            catch
            {
            }

            ddlRegion.DataSource = dtTable;
            ddlRegion.DataBind();
            // The placeholder is inserted after DataBind so the binding does not wipe it out.
            ddlRegion.Items.Insert(0,new ListItem("- -","-1"));
        }
        #endregion


        #region 控制时间的转换
        private void ddlProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindRegion();
        }

        /// <summary>
        /// Does nothing if the start date cannot be parsed. An unparsable end date falls back to
        /// the start date.
        /// </summary>
        private void GetDateChange()
        {
            DateTime dt1, dt2;
            if (!DateTime.TryParse(this.txtStartDate.Text, out dt1))
                return;
            if (!DateTime.TryParse(this.txtEndDate.Text, out dt2))
                dt2 = dt1;
            string sType = this.ddlType.SelectedItem.Value;
            int y, m;
            y = dt1.Year;
            m = dt1.Month;
            GetDateChange(dt1, dt2, sType,y,m);
        }

        /// <summary>
        /// Sets the range for each type. "1" is a single day. "2" walks back to Monday and ends six
        /// days later, so a Thursday gives that week's Monday to Sunday. "3" gives the whole month,
        /// e.g. month 2 runs from "y-2-1" to the last day of February. "4" gives the quarter, e.g.
        /// month 8 maps to 7 and ends September 30. "5" gives the half-year starting in month 1 or
        /// 7. "6" gives the calendar year. Any other type leaves the boxes unchanged.
        /// </summary>
        private void GetDateChange(DateTime dt1, DateTime dt2, string sType,int y,int m)
        {
            switch (sType)
            {
                case "1":
                    txtEndDate.Text = dt1.ToShortDateString();
                    break;
                case "2":
                    while (true)
                    {
                        if (dt1.DayOfWeek == DayOfWeek.Monday)
                        {
                            txtStartDate.Text = dt1.ToShortDateString();
                            break;
                        }
                        else
                        {
                            dt1 = dt1.AddDays(-1);
                        }
                    }

                    dt2 = dt1.AddDays(6);
                    txtEndDate.Text = dt2.ToShortDateString();
                    break;
                case "3":

                    // The "y-m-1" text is re-parsed by DateTime.Parse under the current culture
                    // and is left in the box without being reformatted as a short date.
                    txtStartDate.Text = y + "-" + m + "-" + "1";
                    txtEndDate.Text = DateTime.Parse(txtStartDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
                    break;
                case "4":
                    switch (m)
                    {
                        case 1:
                        case 2:
                        case 3:
                            m = 1;
                            break;
                        case 4:
                        case 5:
                        case 6:
                            m = 4;
                            break;
                        case 7:
                        case 8:
                        case 9:
                            m = 7;
                            break;
                        case 10:
                        case 11:
                        case 12:
                            m = 10;
                            break;
                    }
                    txtStartDate.Text = y + "-" + m + "-" + "1";
                    txtEndDate.Text = DateTime.Parse(txtStartDate.Text).AddMonths(3).AddDays(-1).ToShortDateString();
                    break;
                case "5":
                    if (m <= 6)
                    {
                        m = 1;
                    }
                    else
                    {
                        m = 7;
                    }
                    txtStartDate.Text = y + "-" + m + "-" + "1";
                    txtEndDate.Text = DateTime.Parse(txtStartDate.Text).AddMonths(6).AddDays(-1).ToShortDateString();
                    break;
                case "6":
                    txtStartDate.Text = y + "-" + "1" + "-" + "1";
                    txtEndDate.Text = DateTime.Parse(txtStartDate.Text).AddYears(1).AddDays(-1).ToShortDateString();
                    break;
            }
        }


        /// <summary>
        /// Changing the report type rewrites both date boxes from the current start date.
        /// </summary>
        private void ddlType_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetDateChange();
        }

        #endregion
 
	}
}
