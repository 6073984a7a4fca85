/*
 * Lets the user pick a company, a project and a start date, and shows the sales report page in an
 * iframe whose src carries those choices as query parameters. On first load it fills the company
 * list and binds that company's projects. It takes the date range from the query or the current
 * month. When it returns with sProjectID, it selects that project and its company again. The
 * iframe URL also carries sHistoryUrl, which holds this page's own address with its parameters, so
 * the report page can come back with the same selections. ibtGO_Click rebuilds the iframe from the
 * current choices, and changing the company rebinds the project list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

using CALDETEC.Web.Toolkit;


namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportSaleInstanceForDay_Select 的摘要说明。
	/// </summary>
	public class ReportSaleInstanceForDay_Select : PageBase
	{
		#region 页面控件
		  protected System.Web.UI.WebControls.DropDownList ddlProject;
		  protected System.Web.UI.WebControls.ImageButton ibtGO;

        #region 公司连项目下拉框
        /// <summary>
        /// Label and list made visible by ddlCompanyBind.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblCompany;
        protected System.Web.UI.WebControls.DropDownList ddlCompany;
        #endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
                #region 公司连项目下拉框
                // Defaults are report level 3 and the company given in the query, or else the
                // user's own company; a non-numeric nCompanyID throws.
                string myReportLevel = "3";
                string sTitle = "";
                string nProjectID = "0";
                if (this.Request.Params["ReportLevel"] != null)
                    myReportLevel = this.Request.Params["ReportLevel"].ToString();

                int nCompanyID = 5;
                if (this.Request.Params["nCompanyID"] != null)
                    nCompanyID = int.Parse(this.Request.Params["nCompanyID"].ToString());
                else
                    nCompanyID = int.Parse(this.nGetCompanyID().ToString());
               
                // All three report levels bind and select the company in the same way; any other
                // level leaves the company list unbound.
                if (myReportLevel == "1")
                {
                    this.ddlCompanyBind(nCompanyID);
                    this.ddlSelected(this.ddlCompany, nCompanyID.ToString());
                }
                else if (myReportLevel == "2")
                {
                    this.ddlCompanyBind(nCompanyID);
                    this.ddlSelected(this.ddlCompany, nCompanyID.ToString());
                }
                else if (myReportLevel == "3")
                {
                    this.ddlCompanyBind(nCompanyID);
                    this.ddlSelected(this.ddlCompany, nCompanyID.ToString());
                }

                try
                {
                    // Uses the company actually selected, which is the list's first entry when the
                    // requested one was not found.
                    if (this.ddlCompany.SelectedIndex != -1)
                    {
                        nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
                    }
                }
                catch
                {
                }
                #endregion
               
                this.ddlProjectBind(nCompanyID);
               
				
				try
				{
					// ddlProjectBind always leaves at least one entry, so the fallback to
					// nProjectID "0" runs only if reading the first item fails.
					this.ddlProject.SelectedIndex = 0;
					nProjectID = this.ddlProject.SelectedItem.Value;
				}
				catch
				{
					this.ddlSelected(this.ddlProject,nProjectID);
				}
				sTitle = this.ddlProject.SelectedItem.Text;
				string showPage = this.GetShowPage();

				string myType = "1";
				if(this.Request.Params["sType"]  != null && this.Request.Params["sType"].ToString() != "0")
					myType = this.Request.Params["sType"].ToString();


				// The default range runs from now to one month later minus a day. EndDate from the
				// query is read only when StartDate is present, and each value is used only if
				// CheckData accepts it.
				DateTime thisMonthDate = DateTime.Now;
				DateTime nextMonthDate = thisMonthDate.AddMonths(1).AddDays(-1);
				
				
				if(this.Request.Params["StartDate"] != null && this.Request.Params["StartDate"].ToString() !="")
				{
					CheckData ck = new CheckData();					
					if(ck.IfStrtoDateTime(Request.Params["StartDate"]))
					{
						thisMonthDate = DateTime.Parse(this.Request.Params["StartDate"].ToString());
						nextMonthDate = thisMonthDate.AddMonths(1).AddDays(-1);
					}
					if(ck.IfStrtoDateTime(Request.Params["EndDate"]))
						nextMonthDate = DateTime.Parse(this.Request.Params["EndDate"].ToString());
				}
			
            
				// These text boxes feed GetHistoryUrl, so the date range survives a round trip
				// through the report page.
				this.txtStartDate.Text = thisMonthDate.ToShortDateString();
				this.txtEndDate.Text = nextMonthDate.ToShortDateString();
				//从数据库得到参数
				if(this.Request.Params["sProjectID"]!= null && this.Request.Params["sProjectID"].ToString() !="") 
				{
					// Returning from the report page: select the project, look up its company in
					// the database, and select that company. Then rebind the projects for that
					// company and select the project again, so that both lists agree.
					nProjectID  = this.Request.Params["sProjectID"].ToString();
					this.ddlSelected(this.ddlProject,nProjectID);
					if(this.ddlProject.SelectedIndex != -1)
						sTitle = this.ddlProject.SelectedItem.Text;
					RealtyProjectsDB myRealtyProjectsDB = new RealtyProjectsDB();
					RealtyProjectsDetail myRealtyProjectsDetail = myRealtyProjectsDB.GetRealtyProjectsInfo(int.Parse(nProjectID));
                    string strCompanyID = myRealtyProjectsDetail.nCompanyID.ToString();
                    this.ddlSelected(this.ddlCompany, strCompanyID);
                    try
                    {
                        if (this.ddlCompany.SelectedIndex != -1)
                        {
                            strCompanyID = this.ddlCompany.SelectedItem.Value;
                        }

                    }
                    catch
                    {
                    }
                    this.ddlProjectBind(int.Parse(strCompanyID));
                    this.ddlSelected(this.ddlProject, nProjectID);
                    nCompanyID = int.Parse(strCompanyID);
                    if (this.ddlProject.SelectedIndex != -1)
                        sTitle = this.ddlProject.SelectedItem.Text;
                }

				string myPara  ;
				// Only the start date is sent, because the report page always works out the end
				// date as one month later.
				myPara = showPage + "?dtStartDate=" + thisMonthDate.ToShortDateString() +"&nProjectID=" + nProjectID + "&sName=" + sTitle +"&nCompanyID="+nCompanyID.ToString();
				if(this.Request.Params["sHistoryUrl"] != null)
				{
					string xmlpath = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
					ReportMng objReportMng = new ReportMng();
					objReportMng.WriteHistoryUrlToXml(xmlpath);
				}
				// GetHistoryUrl encodes & as $$, so this page's whole query string travels as the
				// single sHistoryUrl value.
				myPara +="&sHistoryUrl=" + GetHistoryUrl(); 
						
				// The URL is attribute-encoded before it goes into the iframe's single-quoted src
				// attribute.
				this.lblData.Text  = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='"+ HttpUtility.HtmlAttributeEncode(myPara) +"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}

		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			/******************/
			this.CALDETEC_PageInit(this);
			/******************/
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
			this.ibtGO.Click+=new ImageClickEventHandler(ibtGO_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

		/// <summary>
		/// Matches on the exact value string. The selection is cleared first because a DropDownList
		/// cannot have two selected items. An empty ID or no match leaves the current selection
		/// unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if(ID != "")
			{
				for(int i = 0;i < ddlObject.Items.Count ;i ++)
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected =true;
						break;
					}
			}
		}
		/// <summary>
		/// 加入项目的下拉框
		/// </summary>
		public  void ddlProjectBind(int nCompanyID)
		{
            // The role stays 0 when nRoleID is missing or not a number; both cases are only
            // logged.
            int myRoleID = 0;
            try
            {
                myRoleID = int.Parse(this.Session["nRoleID"].ToString());
                TraceDebug.nWriteLog(0, myRoleID.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(1, myRoleID.ToString());
            }
            RealtyProjectsDB myRealtyProjectsDB = new RealtyProjectsDB();
            DataTable myDT = myRealtyProjectsDB.GetProjects(nCompanyID, myRoleID);

			// An empty result gets a single "0" entry so the list is never empty; the report page
			// turns project "0" into "-1".
			if (myDT.Rows.Count == 0) 
			{
				DataRow dr = myDT.NewRow();
			
				dr["ProjectID"] = "0";
				dr["ProjectName"] = "没有项目";
				myDT.Rows.InsertAt(dr,0);			
			}

			this.ddlProject.DataValueField = "ProjectID";
			this.ddlProject.DataTextField = "ProjectName";
			this.ddlProject.DataSource = myDT;
			this.ddlProject.DataBind();
			
		}


		
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            DateTime thisMonthDate = DateTime.Now;
            CheckData ck = new CheckData();
            // Reads the posted start-date field directly and falls back to now when it is missing
            // or invalid; the end-date box is not used here.
            if (ck.IfStrtoDateTime(Request.Params["txtStartDate"]))
            {
                thisMonthDate = DateTime.Parse(this.Request.Params["txtStartDate"].ToString());
            }
			string nProjectID = this.ddlProject.SelectedItem.Value;
			string sTitle = this.ddlProject.SelectedItem.Text;
			                                                         
			
			string showPage = this.GetShowPage();
            // The company comes from the current list selection, so the report and its drill-down
            // links follow whatever the user picked last.
            string nCompanyID = this.ddlCompany.SelectedItem.Value;

            string myType = "1";
            if (this.Request.Params["sType"] != null && this.Request.Params["sType"].ToString() != "0")
                myType = this.Request.Params["sType"].ToString();
            string strHref;
			strHref = showPage + "?dtStartDate=" + thisMonthDate.ToShortDateString()+"&nProjectID=" + nProjectID  + "&sName=" +sTitle +"&nCompanyID=" +nCompanyID;
			strHref = strHref + "&sHistoryUrl=" + GetHistoryUrl();
			this.lblData.Text  = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='"+ HttpUtility.HtmlAttributeEncode(strHref) +"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}


        #region 公司连项目下拉框
        /// <summary>
        /// Holds the iframe markup built by Page_Load and ibtGO_Click.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblData;
        protected System.Web.UI.WebControls.Label lblEndDate;
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected System.Web.UI.WebControls.TextBox txtEndDate;

        private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebinds the projects for the newly chosen company, which resets the project choice
            // to the list's default.
            this.ddlProjectBind(int.Parse(this.ddlCompany.SelectedItem.Value));
            
        }

        public void ddlCompanyBind(int nCompanyID)
        {
            CompaniesDB myCompaniesDB = new CompaniesDB();
            DataTable myDT = myCompaniesDB.GetCompanies(nCompanyID);
            CompaniesDetail myComp = null;

            // When GetCompanies returns nothing, the list gets a single row for the requested
            // company with the name from GetCompaniesInfo.
            if (myDT.Rows.Count == 0)
            {
                myComp = myCompaniesDB.GetCompaniesInfo(nCompanyID);
                DataRow dr = myDT.NewRow();

                dr["CompanyID"] = nCompanyID.ToString();
                dr["CompanyName"] = myComp.sCompanyName;
                myDT.Rows.InsertAt(dr, 0);
            }

            this.ddlCompany.DataValueField = "CompanyID";
            this.ddlCompany.DataTextField = "CompanyName";
            this.ddlCompany.DataSource = myDT;
            this.ddlCompany.DataBind();

            this.ddlCompany.Visible = true;
            this.lblCompany.Visible = true;

            int myRoleID = 0;
            try
            {
                myRoleID = int.Parse(this.Session["nSystemRole"].ToString());
                TraceDebug.nWriteLog(0, myRoleID.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(1, myRoleID.ToString());
            }
            // Roles 0–4 and 11 lock the company list; 0 is also what a missing or invalid
            // nSystemRole gives. All other roles may change the company.
            switch (myRoleID)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 11:
                    this.ddlCompany.Enabled = false;
                    break;
                default:
                    this.ddlCompany.Enabled = true;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// 获取传递的参数用来返回
        /// </summary>
        /// <returns></returns>
        private string GetHistoryUrl()
        {
            // Example: project 7 and company 5 give
            // ../SalesReport/ReportSaleInstanceForDay_Select.aspx?sShowPage=P$$sProjectID=7$$nCompanyID=5$$StartDate=…$$EndDate=…,
            // with no raw & left inside.
            string url = "../SalesReport/ReportSaleInstanceForDay_Select.aspx";
            string showPage = this.GetShowPage();
            url = url + "?sShowPage=" + showPage;
            if (this.Request.Params["ReportLevel"] != null) url = url + "&ReportLevel=" + this.Request.Params["ReportLevel"].ToString();
            if (this.ddlProject.SelectedItem != null) url = url + "&sProjectID=" + ddlProject.SelectedItem.Value;            
            if (this.ddlCompany.SelectedItem != null) url = url + "&nCompanyID=" + ddlCompany.SelectedItem.Value;
            //time
            url = url + "&StartDate=" + this.txtStartDate.Text + "&EndDate=" + this.txtEndDate.Text;
            url = url.Replace("&", "$$");
            return url;
        }

        private string GetShowPage()
        {
            string showPage = "ReportSaleInstanceForDay_Data.aspx";
            // A custom sShowPage is used only when it is a well-formed relative URI that does not
            // start with "//" after backslashes are turned into slashes. Otherwise the default
            // report page is shown.
            if (this.Request.Params["sShowPage"] != null && Uri.IsWellFormedUriString(this.Request.Params["sShowPage"].ToString(), UriKind.Relative)
                && !this.Request.Params["sShowPage"].ToString().Replace('\\', '/').StartsWith("//"))
                showPage = this.Request.Params["sShowPage"].ToString();
            return showPage;
        }
	}
}
