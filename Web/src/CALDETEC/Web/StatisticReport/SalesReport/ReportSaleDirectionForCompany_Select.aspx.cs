/*
 * Lets the user choose company, project and period for the sales-direction report, and shows the
 * result by pointing an inline frame at the data page. Page_Load fills the drop-downs according to
 * ReportLevel and the caller's IDs, works out the date range, and writes a frame whose URL carries
 * dates, name, level, IDs and stat level. ibtGO_Click rebuilds the same URL from the posted
 * choices. GetShowPage picks the frame target, and GetHistoryUrl encodes a way back to this page,
 * which is appended as sHistoryUrl. Changing the company rebinds the project list.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Web;
using CALDETEC.Web.Toolkit;
using CALDETEC.Grant;
using CALDETEC.Common.Data;
using CALDETEC.Web.UI;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportSaleDirectionForCompany 的摘要说明。
	/// </summary>
	public class ReportSaleDirectionForCompany_Select : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblStatLevel;
		protected System.Web.UI.WebControls.DropDownList ddlStatLevel;
		
		protected System.Web.UI.WebControls.TextBox txtReportLevel;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtName;


		/// <summary>
		/// ReportLevel defaults to 3. An explicit nCompanyID locks the company list; otherwise the
		/// page base's company ID is used. The project ID falls back to Session nProjectID, which
		/// must then hold an integer.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{	
				// 初始化变量
				string sName="";
				string sReportLevel="3";
				if(Request.Params["ReportLevel"]!=null)
					sReportLevel=Request.Params["ReportLevel"].ToString();
				txtReportLevel.Text=sReportLevel;
			
				int nCompanyID=5;
				if(Request.Params["nCompanyID"]!=null)
				{
					nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
					ddlCompany.Enabled=false;
				}
				else
					nCompanyID=int.Parse(nGetCompanyID().ToString());


			
				int nProjectID=0;
				if(Request.Params["nProjectID"]!=null)
					nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
				else
					nProjectID=int.Parse(Session["nProjectID"].ToString());


				// Level 1 still binds and selects the company so its name can become sName, then
				// hides the list. Level 2 leaves the list visible, and level 3 also binds that
				// company's projects.
				if(sReportLevel=="1")
				{
					ddlCompanyBind(nCompanyID);
					ddlSelected(ddlCompany,nCompanyID.ToString());
					sName=ddlCompany.SelectedItem.Text;
					ddlCompany.Visible=false;
					lblCompany.Visible=false;
				}
				else if(sReportLevel=="2")
				{
					ddlCompanyBind(nCompanyID);
					ddlSelected(ddlCompany,nCompanyID.ToString());
					sName=ddlCompany.SelectedItem.Text;
				}
				else if(sReportLevel=="3")
				{

					ddlCompanyBind(nCompanyID);

					ddlSelected(ddlCompany,nCompanyID.ToString());
					try
					{
						// The selected company can differ from the requested one when the
						// requested one is not in the bound list, so projects are bound for
						// whatever is actually selected.
						if(ddlCompany.SelectedIndex!=-1)
							nCompanyID=int.Parse(ddlCompany.SelectedItem.Value);
					}
					catch
					{
					}

					ddlProjectBind(nCompanyID);

					try
					{
						// An unknown project ID falls back to the second entry. If that index does
						// not exist, the catch retries the requested ID, and nProjectID then keeps
						// the requested value.
						if(ddlProject.Items.FindByValue(nProjectID.ToString())!=null)
							ddlSelected(ddlProject,nProjectID.ToString());
						else
							ddlProject.SelectedIndex=1;
						nProjectID=int.Parse(ddlProject.SelectedItem.Value);
					}
					catch
					{
						ddlSelected(ddlProject,nProjectID.ToString());
					}						
					sName=ddlProject.SelectedItem.Text;
				}

				// 路径，并包括附加数据
				string sPath=GetShowPage();

				// 日期参数
				DateTime d1=DateTime.Parse(System.DateTime.Now.Year.ToString()+"-1-1");
				// The range defaults to the first day of this year through today. A valid
				// StartDate sets the end one day before the same day next month, so a start on the
				// 1st covers exactly that month, unless a valid EndDate overrides it.
				DateTime d2=System.DateTime.Now;
				if(Request.Params["StartDate"]!=null && Request.Params["StartDate"].ToString()!="")
				{
					CheckData oCheckData = new CheckData();
					if(oCheckData.IfStrtoDateTime(Request.Params["StartDate"]))
					{
						d1=DateTime.Parse(Request.Params["StartDate"].ToString());
						d2=d1.AddMonths(1).AddDays(-1);
					}
					if(oCheckData.IfStrtoDateTime(Request.Params["EndDate"]))
						d2=DateTime.Parse(Request.Params["EndDate"].ToString());
				}

				txtStartDate.Text =d1.ToShortDateString();
				txtEndDate.Text = d2.ToShortDateString();
				txtName.Text=sName;

				string sStatLevel=ddlStatLevel.SelectedItem.Value;

                // The name is URL-encoded because it is free text. The dates use the short date
                // format, which the data page reads back with DateTime.Parse.
                sPath=sPath+"?dtStartDate="+d1.ToShortDateString()+"&dtEndDate="+d2.ToShortDateString()+"&sName="+Server.UrlEncode(sName)+"&ReportLevel="+sReportLevel+"&nCompanyID="+nCompanyID+"&nProjectID="+nProjectID+"&sStatLevel="+sStatLevel;

				// A sHistoryUrl parameter arrives from links built by the data page. In that case
				// the per-user history file is updated through ReportMng.
				if(Request.Params["sHistoryUrl"]!=null)
				{
					string sDocFile= Server.MapPath("../../"+nGetUserID().ToString()+".xml");
					new ReportMng().WriteHistoryUrlToXml(sDocFile);
				}

                // GetHistoryUrl reads the date text boxes and the drop-down selections, so it must
                // run after they are filled above.
                sPath += "&sHistoryUrl=" + GetHistoryUrl();


				// The whole URL is HTML-encoded because it sits inside the src attribute.
				this.lblData.Text = "<IFRAME language='C#'  id='Data' name='Data'" 
									+" marginWidth='0' marginHeight='0' src=\""+Server.HtmlEncode(sPath)
									+"\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// 判断当前用户是否已经登录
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
		/// Unlike Page_Load, dates come from the posted text boxes without the month-end rule, and
		/// an unreadable date keeps the year-start or today default. IDs come from the current
		/// selections; the request's nCompanyID only remains for level 3 when no company is
		/// selected.
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// 初始化数据
			DateTime d1=DateTime.Parse(System.DateTime.Now.Year.ToString()+"-1-1");
			DateTime d2=System.DateTime.Now;
			CheckData oCheckData = new CheckData();
			if(oCheckData.IfStrtoDateTime(Request.Params["txtStartDate"]))
				d1=DateTime.Parse(Request.Params["txtStartDate"].ToString());
			if(oCheckData.IfStrtoDateTime(Request.Params["txtEndDate"]))
				d2=DateTime.Parse(Request.Params["txtEndDate"].ToString());

			string sPath=GetShowPage();

			string sReportLevel=txtReportLevel.Text;
			int nCompanyID=5;
			if(Request.Params["nCompanyID"]!=null)
				nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID=int.Parse(nGetCompanyID().ToString());
			int nProjectID=0;
			string sName="";
			string sStatLevel=ddlStatLevel.SelectedItem.Value;
			if(sReportLevel=="1")
			{
				nCompanyID=int.Parse(this.ddlCompany.SelectedItem.Value);
				ddlSelected(ddlCompany,nCompanyID.ToString());
				sName=ddlCompany.SelectedItem.Text;
				ddlCompany.Visible=false;
				lblCompany.Visible=false;
			}
			else if(sReportLevel=="2")
			{
				nCompanyID=int.Parse(this.ddlCompany.SelectedItem.Value);
				ddlSelected(ddlCompany,nCompanyID.ToString());
				sName=ddlCompany.SelectedItem.Text;
			}
			else if(sReportLevel=="3")
			{
				if(this.ddlCompany.SelectedItem!=null)
					nCompanyID=int.Parse(this.ddlCompany.SelectedItem.Value);
				nProjectID=int.Parse(this.ddlProject.SelectedItem.Value);
				ddlSelected(ddlProject,nProjectID.ToString());
				sName=ddlProject.SelectedItem.Text;
			}

			txtName.Text=sName;

            sPath=sPath+"?dtStartDate="+d1.ToShortDateString()+"&dtEndDate="+d2.ToShortDateString()+"&sName="+Server.UrlEncode(txtName.Text)+"&ReportLevel="+sReportLevel+"&nCompanyID="+nCompanyID+"&nProjectID="+nProjectID+"&sStatLevel="+sStatLevel;

            sPath = sPath + "&sHistoryUrl=" + GetHistoryUrl();

			this.lblData.Text = "<IFRAME language='C#'  id='Data' name='Data'" 
				+" marginWidth='0' marginHeight='0' src=\""+Server.HtmlEncode(sPath)
				+"\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}

		/// <summary>
		/// 根据给定的公司级别绑定公司列表
		/// </summary>
		/// <param name="nCompanyID">公司级别，超级管理员传入5，公司级的为角色优先级:3，以下的为其所属的公司级别</param>
		public void ddlCompanyBind(int nCompanyID)
		{
			// When GetCompanies returns no rows, a single row for the given company is inserted,
			// so the list always has an entry.
			CompaniesDB oCompanyDB=new CompaniesDB();
			DataTable dt=oCompanyDB.GetCompanies(nCompanyID);

			if(dt.Rows.Count==0)
			{
				DataRow dr=dt.NewRow();
				dr["CompanyID"]=nCompanyID;
				CompaniesDetail oCompaniesDetail=new CompaniesDB().GetCompaniesInfo(nCompanyID);
				dr["CompanyName"]=oCompaniesDetail.sCompanyName;
				dt.Rows.InsertAt(dr,0);
			}
				
			ddlCompany.DataValueField = "CompanyID";
			ddlCompany.DataTextField = "CompanyName";
			ddlCompany.DataSource = dt;
			ddlCompany.DataBind();
			ddlCompany.Visible=true;
			lblCompany.Visible=true;

			// The role comes from Session nSystemRole; a missing or non-numeric value stays 0 and
			// is logged with code 1. Roles 0 to 4 and 11, including that fallback 0, lock the
			// list, and any other role may pick a company.
			int iRoleID=0;
			try
			{
				iRoleID=int.Parse(Session["nSystemRole"].ToString());
				TraceDebug.nWriteLog(0,iRoleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,iRoleID.ToString());
			}
			switch(iRoleID)
			{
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
		
		public void ddlProjectBind(int nCompanyID)
		{
			// Unlike ddlCompanyBind, this reads Session nRoleID and passes it with the company to
			// GetProjects.
			int iRoleID=0;
			try
			{
				iRoleID=int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0,iRoleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,iRoleID.ToString());
			}

			RealtyProjectsDB oProjects=new RealtyProjectsDB();
			DataTable dt=oProjects.GetProjects(nCompanyID,iRoleID);

			// An empty result gets a placeholder with ID 0, so a later int.Parse of the selected
			// value still succeeds.
			if( dt.Rows.Count == 0)
			{
				DataRow dr=dt.NewRow();
				dr["ProjectID"]="0";
				dr["ProjectName"]="没有项目";
				dt.Rows.InsertAt(dr,0);
			}

			this.ddlProject.DataValueField = "ProjectID";
			this.ddlProject.DataTextField = "ProjectName";
			this.ddlProject.DataSource = dt;
			this.ddlProject.DataBind();

			// The project controls are only ever shown here, never hidden by this code.
			if(this.txtReportLevel.Text=="3")
			{
				ddlProject.Visible=true;
				lblProject.Visible=true;
			}
		}

		#region "选中下拉框中指定选项"
		/// <summary>
		/// The selection is cleared first because a DropDownList throws when more than one item is
		/// marked selected. An empty ID or no match leaves the current selection untouched.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if(ID!="")
			{
				for(int i = 0;i<ddlObject.Items.Count;i++)
				{
					if(ID==ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}
		#endregion


		/// <summary>
		/// Rebinding replaces the project list with the newly selected company's projects, so the
		/// earlier project choice is lost.
		/// </summary>
		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlProjectBind(int.Parse(this.ddlCompany.SelectedItem.Value));
		}

		/// <summary>
		/// Builds the URL back to this page from the show page, level, selected IDs and dates.
		/// Every &amp; becomes $$ so the whole URL fits into one sHistoryUrl parameter; for
		/// example, a=1&amp;b=2 becomes a=1$$b=2. sType is carried only when it is not 0.
		/// </summary>
		private string GetHistoryUrl()
		{
			string sname = "../SalesReport/ReportSaleDirectionForCompany_Select.aspx";
            string sPath = GetShowPage();
            sname = sname + "?sShowPage="+sPath;

            if (Request.Params["sType"] != null && Request.Params["sType"].ToString() != "0")
				sname+="&sType="+Request.Params["sType"].ToString();

			if(Request.Params["ReportLevel"]!=null)
				sname+="&ReportLevel="+Request.Params["ReportLevel"].ToString();
			if(this.ddlCompany.SelectedItem!=null)
				sname+="&nCompanyID="+this.ddlCompany.SelectedItem.Value;
			if(this.ddlProject.SelectedItem!=null)
				sname+="&nProjectID="+this.ddlProject.SelectedItem.Value;

			sname+="&StartDate="+txtStartDate.Text+"&EndDate="+txtEndDate.Text;

			sname=sname.Replace("&","$$");

			return sname;
		}

		/// <summary>
		/// sShowPage replaces the default target only when it has no colon, does not start with //
		/// after backslashes become slashes, and parses as a relative URI. So Other.aspx is
		/// accepted, while //x/y or any value with a scheme falls back to the data page.
		/// </summary>
		private string GetShowPage()
		{
			string sPath = "ReportSaleDirectionForCompany_Data.aspx";
			string sShowPage = Request.Params["sShowPage"];
			Uri oUri;
			if (sShowPage != null && sShowPage.IndexOf(':') < 0 && !sShowPage.Trim().Replace('\\', '/').StartsWith("//") && Uri.TryCreate(sShowPage, UriKind.Relative, out oUri))
				sPath = sShowPage;
			return sPath;
		}
	}
}
