/*
 * Start page of the project sales report. On first load it fills the company and project lists
 * according to ReportLevel and the session role, then resolves the dates. It then writes an iframe
 * whose src is the data page URL with the chosen parameters. ibtGO_Click rebuilds that URL from
 * the posted controls, and changing the company rebinds the projects. GetHistoryUrl encodes a link
 * back to this page with the current selections, which Page_Load reads again when the user
 * returns.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// 报表开始页：选择树模式，下拉列表模式设置 
	/// </summary>
	public class ReportProjectSaleInstance_Select : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.Label lblEndDate;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.Label lblData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				string mReportLevel = "3";
				string sProjectName = "";
				string sProjectID = "0";   //默认项目编码
				//报表级别，默认为非地产
				if(Request.Params["ReportLevel"]!=null)
					mReportLevel = Request.Params["ReportLevel"].ToString();
				int nCompanyID=5;  //默认地产公司
				if(Request.Params["nCompanyID"]!=null)
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID = int.Parse(nGetCompanyID().ToString());

                // Every level binds the company list. Levels 2 and 3 also preselect nCompanyID,
                // and level 1 keeps the first entry.
                if (mReportLevel == "1")  //系统级
                    ddlCompanyBind(nCompanyID);   //filters   
                else if(mReportLevel =="2")  //公司级
                {
                    ddlCompanyBind(nCompanyID);   //filters
                    ddlSelected(ddlCompany, nCompanyID.ToString());
                }
                else if (mReportLevel == "3")  //公司级
                {
                    ddlCompanyBind(nCompanyID);   //filters
                    ddlSelected(ddlCompany, nCompanyID.ToString());
                }

                // Whatever the list actually selected takes precedence over the requested company
                // ID.
                try
                {
                    if (ddlCompany.SelectedIndex != -1)
                        nCompanyID = int.Parse(ddlCompany.SelectedItem.Value);
                }
                catch
                {

                }

                // ddlProjectBind always leaves at least one item, so index 0 exists.
                ddlProjectBind(nCompanyID);
                //1.默认选择第一个项目
                try
                {
                    ddlProject.SelectedIndex = 0;
                    sProjectID = ddlProject.SelectedItem.Value;
                }
                catch
                {
                    ddlSelected(ddlProject, sProjectID);
                }

                sProjectName = ddlProject.SelectedItem.Text;
				
				string sShowPage = GetShowPage(); 	//报表显示界面      

                string sType = "1"; 	//报表类型：1：数量，2：面积，3：金额
                if (Request.Params["sType"] != null && Request.Params["sType"].ToString() != "0")
					sType = Request.Params["sType"].ToString();

                // Dates default to today, and unparsable values are ignored. Without EndDate, the
                // end is the start plus one month minus one day, so a start on the 10th ends on
                // the 9th of the next month.
                DateTime dStartDate = DateTime.Now;
				DateTime dEndDate = DateTime.Now;
				if(Request.Params["StartDate"]!=null)
				{
					if(new CheckData().IfStrtoDateTime(Request.Params["StartDate"].ToString()))
						dStartDate = DateTime.Parse(Request.Params["StartDate"].ToString());
				}
				if(Request.Params["EndDate"]!=null)
				{
					if(new CheckData().IfStrtoDateTime(Request.Params["EndDate"].ToString()))
						dEndDate = DateTime.Parse(Request.Params["EndDate"].ToString());
				}
				else
					dEndDate = dStartDate.AddMonths(+1).AddDays(-1);//开始日期加一个月减1天即为结束日期
				
				#region//返回时日期的设置 
				txtStartDate.Text = dStartDate.ToShortDateString();
				txtEndDate.Text = dEndDate.ToShortDateString();
				#endregion

				#region//返回时项目名称的设置
				// Set when the user returns through a history URL. At level 1 the project's own
				// company is looked up and selected, then the projects are rebound for it and the
				// project is selected again.
				if(Request.Params["sProjectID"]!=null&&Request.Params["sProjectID"].ToString() != "")
				{
					sProjectID = Request.Params["sProjectID"].ToString();
					ddlSelected(ddlProject, sProjectID);
                                        if (ddlProject.SelectedIndex != -1)
                                            sProjectName = ddlProject.SelectedItem.Text;
					if(mReportLevel == "1")
					{
						RealtyProjectsDetail mRealtyProjectsDetail = new RealtyProjectsDB().GetRealtyProjectsInfo(int.Parse(sProjectID));
						string sCompanyID = mRealtyProjectsDetail.nCompanyID.ToString();
						ddlSelected(ddlCompany, sCompanyID);

                        try
                        {
                            if (ddlCompany.SelectedIndex != -1)
                                sCompanyID = ddlCompany.SelectedItem.Value;
                        }
                        catch
                        {

                        }
                        
						nCompanyID = int.Parse(sCompanyID);
						ddlProjectBind(int.Parse(sCompanyID));
						ddlSelected(ddlProject, sProjectID);
						if (ddlProject.SelectedIndex != -1)
							sProjectName = ddlProject.SelectedItem.Text;
					}					
				}
				#endregion

				// The whole URL, sName included, is attribute-encoded when written into the iframe
				// below.
				sShowPage = sShowPage + "?dtStartDate=" + dStartDate.ToShortDateString() + "&dtEndDate=" + dEndDate.ToShortDateString() + "&nProjectID=" + 
                    sProjectID + "&nCompanyID=" + nCompanyID.ToString() + "&sName=" + sProjectName ;

				//写历史轨迹
				if(Request.Params["sHistoryUrl"]!=null)
				{
					string strMapPath = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");             
					new ReportMng().WriteHistoryUrlToXml(strMapPath);
				}
				// GetHistoryUrl has already replaced each & with $$, so the whole return link
				// travels as this one parameter.
				sShowPage = sShowPage + "&sHistoryUrl=" + GetHistoryUrl();             
				lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='" 
					+ HttpUtility.HtmlAttributeEncode(sShowPage) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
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
		/// Selects the first item whose value equals ID. An empty ID or no match leaves the current
		/// selection unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if(ID!="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected=true;
						break;
					}
			}
		}
		#region　//ddlProject绑定数据所有的项目
		/// <summary>
		/// The role comes from Session["nRoleID"], or 0 when missing or unparsable. An empty result
		/// gets one "0" row, which the data page's GetParameter turns into project "-1".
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
                        DataTable dtSource = new RealtyProjectsDB().GetProjects(nCompanyID, nRoleID);
			if(dtSource.Rows.Count == 0)
			{
				DataRow drInsert = dtSource.NewRow();
				drInsert["ProjectID"] = "0";
				drInsert["ProjectName"] = "没有项目";
				dtSource.Rows.InsertAt(drInsert,0);
			}
			ddlProject.DataValueField = "ProjectID";
			ddlProject.DataTextField = "ProjectName";
			ddlProject.DataSource = dtSource;
			ddlProject.DataBind();
		}
		#endregion
		#region//Select按钮的事件
		/// <summary>
		/// Both dates fall back to now. The end date is read only when the start date is valid.
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DateTime dt_StartDate = DateTime.Now;
			DateTime dt_EndDate = DateTime.Now;
			
			CheckData Check = new CheckData();
			if(Check.IfStrtoDateTime(Request.Params["txtStartDate"]))
			{
				dt_StartDate = DateTime.Parse(Request.Params["txtStartDate"].ToString());
				if(Check.IfStrtoDateTime(Request.Params["txtEndDate"]))
					dt_EndDate = DateTime.Parse(Request.Params["txtEndDate"].ToString());
			}

			// Assumes both lists have a selected item.
			string sProjectID = ddlProject.SelectedItem.Value;
			string sProjectName = ddlProject.SelectedItem.Text;
			String sCompanyID = ddlCompany.SelectedItem.Value;

			string sType = "1";
			if(Request.Params["sType"]!=null&&Request.Params["sType"].ToString()!="0")
				sType = Request.Params["sType"].ToString();

			string sShowPage = GetShowPage();
			sShowPage = sShowPage + "?dtStartDate=" + dt_StartDate.ToShortDateString() + "&dtEndDate=" + dt_EndDate.ToShortDateString() + 
				"&nProjectID=" + sProjectID + "&sName=" + sProjectName + "&nCompanyID=" + sCompanyID ;
			sShowPage = sShowPage + "&sHistoryUrl=" + GetHistoryUrl();
            lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='"
                + HttpUtility.HtmlAttributeEncode(sShowPage) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";			

		}

		#endregion
		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{		
			ddlProjectBind(int.Parse(ddlCompany.SelectedItem.Value));			
		}
		#region//ddlCompany绑定数据
		/// <summary>
		/// When GetCompanies returns nothing, a single row for nCompanyID is built from
		/// GetCompaniesInfo.
		/// </summary>
		public void ddlCompanyBind(int nCompanyID)
		{
			DataTable dtSource = new CompaniesDB().GetCompanies(nCompanyID);
			if(dtSource.Rows.Count == 0)
			{
				CompaniesDetail Companies  = new CompaniesDB().GetCompaniesInfo(nCompanyID);
				DataRow drNew = dtSource.NewRow();
				drNew["CompanyID"] = nCompanyID.ToString();
				drNew["CompanyName"] = Companies.sCompanyName;
				dtSource.Rows.InsertAt(drNew,0);
			}
			ddlCompany.DataValueField = "CompanyID";
			ddlCompany.DataTextField = "CompanyName";
			ddlCompany.DataSource = dtSource;
			ddlCompany.DataBind();
			ddlCompany.Visible = true;//公司下拉能够可见
			lblCompany.Visible = true;

			int nSystemRole = 0;
			try
			{
				nSystemRole = int.Parse(Session["nSystemRole"].ToString());
				TraceDebug.nWriteLog(0,nSystemRole.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,nSystemRole.ToString());
			}
			// System roles 0–4 and 11 get a locked company list. A missing role parses as 0, so it
			// is locked too.
			switch(nSystemRole)
			{
				case 0:		//超级用户
				case 1:		//总公司操作员
				case 2:		//集团职能部门人员
				case 3:		//分期各职能部门人员
				case 4:		//非地产公司操作员
				case 11:	//职能部门
					ddlCompany.Enabled = false;
					break;
				default:	
					ddlCompany.Enabled = true;
					break;
			}
		}
		#endregion

		/// <summary>
		/// Builds a link back to this page that carries sShowPage, sType, ReportLevel, nCompanyID,
		/// sProjectID, StartDate and EndDate, the names Page_Load reads.
		/// "?sShowPage=X&amp;ReportLevel=2" becomes "?sShowPage=X$$ReportLevel=2".
		/// </summary>
		private string GetHistoryUrl()
		{
			string sHistoryUrl = "";
			sHistoryUrl = "../SalesReport/ReportProjectSaleInstance_Select.aspx";
			string sShowPage = GetShowPage();   
			sHistoryUrl = sHistoryUrl + "?sShowPage=" + sShowPage;
			if(Request.Params["sType"]!=null&&Request.Params["sType"].ToString()!="0")
				sHistoryUrl = sHistoryUrl + "&sType=" + Request.Params["sType"].ToString();
			if(Request.Params["ReportLevel"]!=null)
				sHistoryUrl = sHistoryUrl + "&ReportLevel=" + Request.Params["ReportLevel"].ToString();
            if (ddlCompany.SelectedItem != null)
                sHistoryUrl = sHistoryUrl + "&nCompanyID=" + this.ddlCompany.SelectedItem.Value;
            if (ddlProject.SelectedItem != null)
                sHistoryUrl = sHistoryUrl + "&sProjectID=" + this.ddlProject.SelectedItem.Value;
			sHistoryUrl = sHistoryUrl + "&StartDate=" + this.txtStartDate.Text + "&EndDate=" + this.txtEndDate.Text;

			sHistoryUrl = sHistoryUrl.Replace("&","$$");
			return sHistoryUrl;
		}

		/// <summary>
		/// The sShowPage parameter is used only when it has no ':' and does not start with '/' or
		/// '\'. Otherwise the default data page is kept.
		/// </summary>
		private string GetShowPage()
		{
			string sShowPage = "ReportProjectSaleInstance_Data.aspx";
			if(Request.Params["sShowPage"]!=null)
			{
				string sPage = Request.Params["sShowPage"].ToString();
				if(sPage.IndexOf(':') < 0 && !sPage.StartsWith("/") && !sPage.StartsWith("\\"))
					sShowPage = sPage;
			}
			return sShowPage;
		}
	}
}
