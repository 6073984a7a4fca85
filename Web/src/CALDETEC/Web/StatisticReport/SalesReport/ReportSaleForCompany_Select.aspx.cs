/*
 * Renders the filter screen for the company and project sales report and embeds the report itself
 * as an iframe whose query string carries the date range, report level, company, project and
 * statistic level. On first load Page_Load reads the level, IDs and optional dates from the
 * request, binds the company and project lists, and builds the iframe. Afterwards the date-type
 * list and the go button rebuild the same query string from the controls. GetShowPage picks the
 * iframe target. GetHistoryUrl encodes a link back to this page with the current choices, using
 * the parameter names Page_Load reads, so following that link restores the same selection.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.BusinessRules;
using CALDETEC.Web.Toolkit;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// Calls nGetCompanyID, nGetProjectID, nGetUserID and CALDETEC_PageInit, which come from
	/// PageBase and are not defined here.
	/// </summary>
	public class ReportSaleForCompany_Select : PageBase
	{
		protected System.Web.UI.WebControls.Label lblEndDate;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.Label lblProject;
		/// <summary>
		/// Holds the report level set on first load; the date-type handler, the go handler and
		/// ddlProjectBind read it from here.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtReportLevel;
		protected System.Web.UI.WebControls.DropDownList ddlStatLevel;
		protected System.Web.UI.WebControls.Label lblStatLevel;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.DropDownList ddlDate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				string sName="";
                //访问级别：公司：1，项目：2，楼盘表：3
				string sReportLevel="3";
				if(Request.Params["ReportLevel"] != null)
					sReportLevel = Request.Params["ReportLevel"].ToString();
				txtReportLevel.Text = sReportLevel;
				
				// The initial value is always replaced: a request value wins, otherwise the ID
				// comes from PageBase.
				int nCompanyID=5;
				if(Request.Params["nCompanyID"] != null)
				{
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
					// ddlCompanyBind, which every level calls below, sets Enabled again from the
					// session role.
					ddlCompany.Enabled = false;
				}
				else
					nCompanyID = int.Parse(this.nGetCompanyID().ToString());

				int nProjectID=0;
				if(Request.Params["nProjectID"] != null)
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				else
					nProjectID = int.Parse(this.nGetProjectID().ToString());

				#region 访问级别：公司：1

				// Company level: the name shown is the company's, and the company list and its
				// label are hidden after binding.
				if(sReportLevel=="1")
				{
					ddlCompanyBind(nCompanyID);
					ddlSelected(this.ddlCompany, nCompanyID.ToString());
				
					sName=this.ddlCompany.SelectedItem.Text;
					this.ddlCompany.Visible = false;
					this.lblCompany.Visible = false;
				}
				#endregion

				#region 访问级别：项目：2

				// Project level: same as company level, but the company list stays visible.
				if(sReportLevel=="2")
				{
					ddlCompanyBind(nCompanyID);
					ddlSelected(this.ddlCompany, nCompanyID.ToString());
				
					sName=this.ddlCompany.SelectedItem.Text;

				}
				#endregion

				#region 访问级别：楼盘表：3

				// Binds companies, then the projects of the company the list actually selected, so
				// a company ID not in the list gives way to the list's selected item.
				if(sReportLevel=="3")
				{
					ddlCompanyBind(nCompanyID);
					ddlSelected(this.ddlCompany, nCompanyID.ToString());
					try{if(this.ddlCompany.SelectedIndex != -1){nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);}}
					catch{}

					ddlProjectBind(nCompanyID);
					// The project list is reset to its first item, then moved to nProjectID if
					// that ID is present; nProjectID is then read back from the selection, so an
					// unknown ID becomes the first project's ID. If any step throws, the match is
					// tried once more and nProjectID keeps the value read earlier.
					try
					{
						this.ddlProject.SelectedIndex=0;
						ddlSelected(this.ddlProject, nProjectID.ToString());
						nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
					}
					catch
					{
						ddlSelected(this.ddlProject, nProjectID.ToString());
					}
				
					if(this.ddlProject.SelectedIndex != -1)
						sName=this.ddlProject.SelectedItem.Text;
				}
				#endregion
				
				string sShowPage=GetShowPage();

				#region 取得默认日期范围

				// The default range is the whole current calendar year: January 1 to one year
				// later minus one day, i.e. December 31.
				DateTime dtStartDate=DateTime.Parse(DateTime.Now.Year.ToString() + "-1-1");
				DateTime dtEndDate= dtStartDate.AddYears(1).AddDays(-1);

				// A non-empty, parseable StatDate replaces the range with one month from that day,
				// e.g. a start on the 15th ends on the 14th of the next month; EndDate is checked
				// only inside this block and overrides the end if it parses.
				if(Request.Params["StatDate"] != null)
				{
					if(Request.Params["StatDate"].ToString() != "")
					{
						CheckData cls=new CheckData();
						if(cls.IfStrtoDateTime(Request.Params["StatDate"]))
						{
							dtStartDate = DateTime.Parse(Request.Params["StatDate"].ToString());
							dtEndDate = dtStartDate.AddMonths(1).AddDays(-1);
						}
						if(cls.IfStrtoDateTime(Request.Params["EndDate"]))
							dtEndDate = DateTime.Parse(Request.Params["EndDate"].ToString());
					}
				}
				this.txtStartDate.Text=dtStartDate.ToShortDateString();
				this.txtEndDate.Text=dtEndDate.ToShortDateString();
				#endregion

				this.txtName.Text = sName;

				// Only the list's default selection can be read here, since this block runs on
				// first load alone.
				string sStatLevel=this.ddlStatLevel.SelectedItem.Value;
				// ToShortDateString follows the server culture, so the date format in this URL
				// depends on it.
				sShowPage = sShowPage + "?dtStartDate=" + dtStartDate.ToShortDateString() + "&dtEndDate=" + dtEndDate.ToShortDateString() + "&sName=" + sName 
						+ "&ReportLevel=" + sReportLevel + "&nCompanyID=" + nCompanyID + "&nProjectID=" + nProjectID + "&sStatLevel=" + sStatLevel;
				// When the request carries sHistoryUrl, ReportMng is called with a per-user XML
				// path named after the user ID two folders up; ReportSaleForProjectPicture uses
				// the same path.
				if(Request.Params["sHistoryUrl"] != null)
				{
					string sFilterName = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
					new ReportMng().WriteHistoryUrlToXml(sFilterName);
				}
				
				// GetHistoryUrl reads the lists and date boxes, so it has to run after they are
				// filled above.
				sShowPage = sShowPage +"&sHistoryUrl=" + GetHistoryUrl();
				// The URL is HTML-encoded because it is placed inside a double-quoted src
				// attribute.
				this.lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' "
					+ "src=\"" + Server.HtmlEncode(sShowPage) + "\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

			}
		}

		/// <summary>
		/// 改变时间类型
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlDate_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			// Sets the date boxes to a preset range based on the current date, then rebuilds the
			// iframe the same way the go button does, using the new range.
			string sDateType=this.ddlDate.SelectedItem.Value;
			DateTime nowTime=System.DateTime.Now;

			DateTime dtEndTime=System.DateTime.Now;

			int nYear=nowTime.Year;
			int nMonth=nowTime.Month;

			switch(sDateType)
			{
					#region 日报

				// The day preset leaves both ends at the current moment, so start and end fall on
				// the same day.
				case "日报":
					break;
					#endregion

					#region 周报

				case "周报":
					nowTime=System.DateTime.Today;

					// Steps back one day at a time until Monday, at most six steps; e.g. a
					// Thursday goes back three days, and the range ends on the Sunday six days
					// after that Monday.
					while(nowTime.DayOfWeek!=DayOfWeek.Monday) 
					{
						nowTime=nowTime.AddDays(-1);
					}
					
					dtEndTime=nowTime.AddDays(6);
	              
					break;
					#endregion

					#region 月报

				case "月报":
					// Covers the whole previous month: the first of this month moved back one
					// month, ending the day before the first of this month; in month 1 AddMonths
					// rolls back to month 12 of the previous year.
					nowTime=System.DateTime.Parse(nowTime.Year.ToString() + "-" + nowTime.Month.ToString() + "-1").AddMonths(-1);
					dtEndTime=nowTime.AddMonths(1).AddDays(-1);
					break;
					#endregion

					#region 季报

				case "季报":
					// Maps the month to its quarter's first month, e.g. month 5 becomes 4, giving
					// a range from the 1st of month 4 to the last day of month 6.
					switch(nMonth)
					{
						case 1:
						case 2:
						case 3:
							nMonth=1;
							break;
						case 4:
						case 5:
						case 6:
							nMonth=4;
							break;
						case 7:
						case 8:
						case 9:
							nMonth=7;
							break;
						case 10:
						case 11:
						case 12:
							nMonth = 10;
							break;
					}

					nowTime=DateTime.Parse(nYear.ToString() + "-" + nMonth.ToString() + "-1");
					dtEndTime=nowTime.AddMonths(3).AddDays(-1);
					break;
					#endregion

					#region 中报

				case "中报":
					// The half-year preset always covers months 1 to 6 of the current year,
					// whatever the current month.
					nowTime=DateTime.Parse(nYear.ToString() + "-1-1");
					dtEndTime=nowTime.AddMonths(6).AddDays(-1);
					break;
					#endregion

					#region 年报

				case "年报":
					nowTime=System.DateTime.Parse(nowTime.Year.ToString() + "-1-1");
					dtEndTime=nowTime.AddYears(1).AddDays(-1);
					break;
					#endregion

			}

			this.txtStartDate.Text=nowTime.ToShortDateString();
			this.txtEndDate.Text=dtEndTime.ToShortDateString();

			string sShowPage=GetShowPage();

			#region 取得参数

			string sReportLevel=txtReportLevel.Text;

			// Parameters are rebuilt from the controls because Page_Load's first-load block does
			// not run on postbacks; the request or PageBase company ID is used only at level 3
			// when no company is selected.
			int nCompanyID=5;
			if(Request.Params["nCompanyID"] != null)
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(this.nGetCompanyID().ToString());

			int nProjectID=0;

			string sName="";
			string sStatLevel=this.ddlStatLevel.SelectedItem.Value;
			// Levels 1 and 2 leave nProjectID at 0; only level 3 reads a project from the list.
			if(sReportLevel=="1")
			{
				nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
				ddlSelected(this.ddlCompany, nCompanyID.ToString());
				sName=this.ddlCompany.SelectedItem.Text;
				this.ddlCompany.Visible = false;
				this.lblCompany.Visible = false;
			}
			else if(sReportLevel=="2")
			{
				nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
				ddlSelected(this.ddlCompany, nCompanyID.ToString());
				sName=this.ddlCompany.SelectedItem.Text;
			}
			else if(sReportLevel=="3")
			{
				if(this.ddlCompany.SelectedItem!=null)
					nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
				nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
				ddlSelected(this.ddlProject, nProjectID.ToString());
				sName=this.ddlProject.SelectedItem.Text;
			}
			#endregion
			


			sShowPage = sShowPage + "?dtStartDate=" + nowTime.ToShortDateString() + "&dtEndDate=" + dtEndTime.ToShortDateString() + "&sName=" + sName 
					+ "&ReportLevel=" + sReportLevel + "&nCompanyID=" + nCompanyID + "&nProjectID=" + nProjectID + "&sStatLevel=" + sStatLevel;
			sShowPage = sShowPage +"&sHistoryUrl=" + GetHistoryUrl();

			this.lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' "
				+ "src=\"" + Server.HtmlEncode(sShowPage) + "\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

		}


		#region Web 窗体设计器生成的代码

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
			this.ddlDate.SelectedIndexChanged += new System.EventHandler(this.ddlDate_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#endregion

		/// <summary>
		/// 查找记录执行
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Either date falls back to the current time when its box does not parse; the
			// parameter building below matches the date-type handler's.
			DateTime dtStartDate=System.DateTime.Now;
			DateTime dtEndDate=System.DateTime.Now;
			CheckData checkData=new CheckData();
			if(checkData.IfStrtoDateTime(this.txtStartDate.Text))
			{
				dtStartDate = DateTime.Parse(this.txtStartDate.Text);
			}
			if(checkData.IfStrtoDateTime(this.txtEndDate.Text))
			{
				dtEndDate = DateTime.Parse(this.txtEndDate.Text);
			}

			string sShowPage=GetShowPage();

			#region 取得参数

			string sReportLevel=txtReportLevel.Text;

			int nCompanyID=5;
			if(Request.Params["nCompanyID"] != null)
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(this.nGetCompanyID().ToString());

			int nProjectID=0;

			string sName="";
			string sStatLevel=this.ddlStatLevel.SelectedItem.Value;
			if(sReportLevel=="1")
			{
				nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
				ddlSelected(this.ddlCompany, nCompanyID.ToString());
				sName=this.ddlCompany.SelectedItem.Text;
				this.ddlCompany.Visible = false;
				this.lblCompany.Visible = false;
			}
			else if(sReportLevel=="2")
			{
				nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
				ddlSelected(this.ddlCompany, nCompanyID.ToString());
				sName=this.ddlCompany.SelectedItem.Text;
			}
			else if(sReportLevel=="3")
			{
				if(this.ddlCompany.SelectedItem!=null)
					nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
				nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
				ddlSelected(this.ddlProject, nProjectID.ToString());
				sName=this.ddlProject.SelectedItem.Text;
			}
			#endregion


			sShowPage = sShowPage + "?dtStartDate=" + dtStartDate.ToShortDateString() + "&dtEndDate=" + dtEndDate.ToShortDateString() + "&sName=" + sName 
					+ "&ReportLevel=" + sReportLevel + "&nCompanyID=" + nCompanyID + "&nProjectID=" + nProjectID + "&sStatLevel=" + sStatLevel;
			sShowPage = sShowPage + "&sHistoryUrl=" + GetHistoryUrl();
			this.lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' "
				+ "src=\"" + Server.HtmlEncode(sShowPage) + "\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

		}

		/// <summary>
		/// 公司dropdownlist
		/// </summary>
		/// <param name="nCompanyID"></param>
		public void ddlCompanyBind(int nCompanyID)
		{
			// Binds the company list from CompaniesDB.GetCompanies, then enables or disables it
			// from the session role.
			CompaniesDB addData=new CompaniesDB();

			DataTable newTable=addData.GetCompanies(nCompanyID);
			// An empty result still gets one row for the requested ID, named from
			// GetCompaniesInfo, so the following ddlSelected call finds that company.
			if(newTable.Rows.Count == 0)
			{
				DataRow nrow = newTable.NewRow();
				nrow["CompanyID"]=nCompanyID;
                CompaniesDetail companiesDetail=new CompaniesDB().GetCompaniesInfo(nCompanyID);
				nrow["CompanyName"]=companiesDetail.sCompanyName;
				newTable.Rows.InsertAt(nrow,0);
			}

			this.ddlCompany.DataValueField = "CompanyID";
			this.ddlCompany.DataTextField = "CompanyName";
			this.ddlCompany.DataSource = newTable;
			this.ddlCompany.DataBind();
			this.ddlCompany.Visible=true;
			this.lblCompany.Visible=true;
			
			// If Session["nSystemRole"] is missing or not a number, the failure is logged and the
			// role stays 0, which falls into the disabled group below.
			int nRoleID=0;
			try
			{
				nRoleID = int.Parse(Session["nSystemRole"].ToString());
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(EnumLevel.nInfo,nRoleID.ToString() );
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(EnumLevel.nError,nRoleID.ToString() );
			}

			switch(nRoleID )
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 11:	
					this.ddlCompany.Enabled=false;
					break;

				default:
					this.ddlCompany.Enabled=true;
					break;

			}		

			
		}

		/// <summary>
		/// 公司对应的项目
		/// </summary>
		/// <param name="nCompanyID"></param>
		public void ddlProjectBind(int nCompanyID)
		{
			// Reads Session["nRoleID"], a different key from the one ddlCompanyBind reads; a
			// missing or bad value is logged and leaves 0.
			int nRoleID=0;
			try
			{
				nRoleID = int.Parse(Session["nRoleID"].ToString());
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(EnumLevel.nInfo,nRoleID.ToString() );
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(EnumLevel.nError,nRoleID.ToString() );
			}

			RealtyProjectsDB addData=new RealtyProjectsDB();
			DataTable newTable=addData.GetProjects(nCompanyID, nRoleID);

			// With no projects, a placeholder row with ID 0 is added, so the list always has an
			// item for later SelectedItem reads.
			if(newTable.Rows.Count == 0)
			{
				DataRow nrow = newTable.NewRow();
				nrow["ProjectID"]="0";
				nrow["ProjectName"]="没有项目";
				newTable.Rows.InsertAt(nrow,0);
			}

			this.ddlProject.DataValueField = "ProjectID";
			this.ddlProject.DataTextField = "ProjectName";
			this.ddlProject.DataSource = newTable;
			this.ddlProject.DataBind();
			// Project and statistic-level controls are shown only at level 3, so txtReportLevel
			// must be set before this is called.
			if(this.txtReportLevel.Text=="3")
			{
				this.ddlProject.Visible=true;
				this.lblProject.Visible=true;
				this.ddlStatLevel.Visible=true;
				this.lblStatLevel.Visible=true;
			}		

		}

		private string GetShowPage()
		{
			string sShowPage = Request.Params["sShowPage"];
			if(sShowPage == null)
				return "ReportSaleForCompany_Data.aspx";
			string sTrimmed = sShowPage.Trim();
			int nEnd = sTrimmed.IndexOfAny(new char[]{'/', '?', '#'});
			string sHead = nEnd < 0 ? sTrimmed : sTrimmed.Substring(0, nEnd);
			if(sHead.IndexOf(":") >= 0 || sTrimmed.StartsWith("//") || sTrimmed.StartsWith("\\") || sTrimmed.StartsWith("/\\"))
				return "ReportSaleForCompany_Data.aspx";
			return sShowPage;
		}

		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject,string ID)
		{
			// Selects the item whose value equals ID; the selection is cleared first because a
			// DropDownList rejects more than one selected item. An empty ID or no match leaves the
			// selection unchanged.
			if(ID != "" )
			{
				for(int n=0;n<ddlObject.Items.Count;n++)
				{
					if(ID==ddlObject.Items[n].Value.ToString())
					{
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[n].Selected=true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// 选择公司
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinds projects for the newly chosen company; the iframe is not rebuilt until the
			// date list or the go button is used.
			ddlProjectBind( int.Parse(this.ddlCompany.SelectedItem.Value));
		}

		#region GetHistoryUrl

		/// <summary>
		/// 得到历史Url
		/// </summary>
		/// <returns></returns>
		private string GetHistoryUrl()
		{
			// Builds a link back to this page that carries sShowPage, ReportLevel, the selected
			// company and project, and the two dates as StatDate and EndDate, the names Page_Load
			// reads on first load.
			string sHistoryUrl="../SalesReport/ReportSaleForCompany_Select.aspx";
			string sShowPage=GetShowPage();

			sHistoryUrl = sHistoryUrl + "?sShowPage=" + sShowPage;
			if(Request.Params["ReportLevel"] != null)
				sHistoryUrl = sHistoryUrl + "&ReportLevel=" + Request.Params["ReportLevel"].ToString();

			if(this.ddlCompany.SelectedItem != null)
				sHistoryUrl = sHistoryUrl + "&nCompanyID=" + this.ddlCompany.SelectedItem.Value;

			if(this.ddlProject.SelectedItem != null)
				sHistoryUrl = sHistoryUrl + "&nProjectID=" + this.ddlProject.SelectedItem.Value;

			sHistoryUrl = sHistoryUrl + "&StatDate=" + this.txtStartDate.Text + "&EndDate=" + this.txtEndDate.Text;
			// Every '&' becomes '$$', so the whole link travels as the single sHistoryUrl value in
			// the iframe's query string instead of splitting into separate parameters.
			sHistoryUrl = sHistoryUrl.Replace("&","$$");

			return sHistoryUrl;

		}
		#endregion

	}
}
