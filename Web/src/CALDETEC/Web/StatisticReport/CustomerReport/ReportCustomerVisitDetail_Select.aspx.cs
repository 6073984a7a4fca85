/*
 * Selection page for the customer visit detail report. It binds the company list according to the
 * session role and the project list for the chosen company, and writes date pickers. It also emits
 * an iframe that loads the data page. The first load passes only sType, so the data page falls
 * back to today's dates, project -1 and event type 2. Clicking ibtGO rebuilds the iframe with the
 * date, project, name and event-type parameters that the data page's GetParameter reads. A
 * sShowPage parameter replaces the target page only if it contains no ':', '//' or '\\'.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{

	public class ReportCustomerVisitDetail_Select : PageBase
	{

		protected System.Web.UI.WebControls.Label lblStartDate;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.Label lblEndDate;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.Label lblData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.IsPostBack)
			{
				// The initial 5 is always replaced, either by the request's nCompanyID (int.Parse
				// throws on non-numeric text) or by nGetCompanyID().
				int nCompanyID=5;
				if(Request.Params["nCompanyID"]!=null)
					nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
				else 
					nCompanyID=int.Parse(nGetCompanyID().ToString());
				ddlCompanyBind(nCompanyID);
				ddlSelected(this.ddlCompany,nCompanyID.ToString());
				try
				{
					// The project list follows the item actually selected, which can differ from
					// nCompanyID when ddlSelected finds no match.
					if(this.ddlCompany.SelectedIndex!=-1)
						nCompanyID=int.Parse(this.ddlCompany.SelectedItem.Value);
				}
				catch{}

				ddlProjectBind(nCompanyID);
	
				//显示统计数据
				string sShowPage="ReportCustomerVisitDetail_Data.aspx";
				if(Request.Params["sShowPage"]!=null && Request.Params["sShowPage"].ToString().IndexOf(':')<0 && Request.Params["sShowPage"].ToString().IndexOf("//")<0 && Request.Params["sShowPage"].ToString().IndexOf('\\')<0)
					sShowPage=Request.Params["sShowPage"].ToString();

				string sType="1";
				if(this.ddlType.SelectedIndex!=-1)
					sType=this.ddlType.SelectedItem.Value;

				// The src value is HTML-encoded because it sits inside a single-quoted attribute.
				this.lblData.Text="<IFRAME language='C#'  id='Data' name='Data' " 
					+"marginWidth='0' marginHeight='0' src='" 
					+ Server.HtmlEncode(sShowPage
					+"?sType="+sType)+"'"
					+" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}
			// Runs on postbacks too, so the date pickers are redrawn with the posted dates.
			GetTimeParameter();			
		}
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 自定义方法
		/// <summary>
		/// Clears the current selection before selecting the first item whose value equals ID; an
		/// empty ID or no match leaves the selection unchanged.
		/// </summary>
		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject,string ID)
		{
			if (ID!="")
			{
				for (int i=0;i<ddlObject.Items.Count;i++)
				{
					if (ID==ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// 绑定地理位置列表框。
		/// </summary>
		private void ddlCompanyBind(int nCompanyID)
		{
			//地理位置
			System.Data.DataTable dt=new DataAccess.CompaniesDB().GetCompanies(nCompanyID);
			// When GetCompanies returns nothing, a single row is made from GetCompaniesInfo so the
			// list is never empty.
			if(dt.Rows.Count==0)
			{
				System.Data.DataRow ndr=dt.NewRow();
				ndr["CompanyID"]=nCompanyID;
				Common.Data.CompaniesDetail companiesDetail=new DataAccess.CompaniesDB().GetCompaniesInfo(nCompanyID);
				ndr["CompanyName"]=companiesDetail.sCompanyName;
				dt.Rows.InsertAt(ndr,0);
			}
			this.ddlCompany.DataValueField="CompanyID";
			this.ddlCompany.DataTextField="CompanyName";
			this.ddlCompany.DataSource=dt;
			this.ddlCompany.DataBind();

			//字符串To数字，错误捕获
			int nSystemRole=0;
			// A missing or non-numeric nSystemRole leaves 0, which locks the list.
			try
			{
				nSystemRole=int.Parse(Session["nSystemRole"].ToString());
				Common.Debug.TraceDebug.nWriteLog(0,nSystemRole.ToString());
			}
			catch{Common.Debug.TraceDebug.nWriteLog(1,nSystemRole.ToString());}

			//-----------------------------------------------------------------
			// 角色的选择权限：
			//  0--系统管理员 1--企业管理员 2--区域管理员 3--城市管理员 4--项目主管
			//  5--策划人员 6--市场人员  7--销售人员 8--设计人员 9--工程人员 10--财务人员
			//  11--置业顾问主管 12--置业顾问
			//-----------------------------------------------------------------	
			switch(nSystemRole)
			{
				case 0:	//系统管理员
				case 1:	//企业管理员
				case 2: //区域管理员
				case 3:	//城市管理员
				case 4:	//项目主管
				case 11://置业顾问主管
					//不可选
					this.ddlCompany.Enabled=false;
					break;
				default:
					//可选
					this.ddlCompany.Enabled=true;
					break;
			}
		}

		/// <summary>
		/// 绑定项目列表框。
		/// </summary>
		/// <param name="nCompanyID"></param>
		public void ddlProjectBind(int nCompanyID)
		{
			// Read from Session["nRoleID"], not the nSystemRole key used for the company list; any
			// failure leaves 0.
			int nRoleID=0;
			//字符串To数字，错误捕获
			try
			{
				nRoleID=int.Parse(Session["nRoleID"].ToString());
				Common.Debug.TraceDebug.nWriteLog(0,nRoleID.ToString());
			}
			catch{Common.Debug.TraceDebug.nWriteLog(1,nRoleID.ToString());}
			System.Data.DataTable dt=new DataAccess.RealtyProjectsDB().GetProjects(nCompanyID,nRoleID);
			// An empty result gets a "0" placeholder, which the data page treats as project "-1".
			if(dt.Rows.Count==0)
			{
				System.Data.DataRow ndr=dt.NewRow();
				ndr["ProjectID"]="0";
				ndr["ProjectName"]="没有项目";
				dt.Rows.InsertAt(ndr,0);
			}
			this.ddlProject.DataValueField="ProjectID";
			this.ddlProject.DataTextField="ProjectName";
			this.ddlProject.DataSource=dt;
			this.ddlProject.DataBind();
		}

		/// <summary>
		/// 接受网页传值，绑定下载日期。
		/// </summary>
		private void GetTimeParameter()
		{
			//系统时间
			DateTime dtStartDate=DateTime.Now;
			DateTime dtEndDate=DateTime.Now;

			if(Request.Params["txtStartDate"]!=null && Request.Params["txtStartDate"].ToString()!="")
			{
				Toolkit.CheckData oCheckData=new Toolkit.CheckData() ;
				// The end date is only checked when the start date is valid; otherwise both stay
				// today.
				if(oCheckData.IfStrtoDateTime(Request.Params["txtStartDate"]))
				{
					dtStartDate=DateTime.Parse(Request.Params["txtStartDate"].ToString());
					if(oCheckData.IfStrtoDateTime(Request.Params["txtEndDate"]))
						dtEndDate=DateTime.Parse(Request.Params["txtEndDate"].ToString());
				}
			}

			//日期选择器
			this.lblStartDate.Text="<SCRIPT language=javascript>var StartDate=new rlCtrl('StartDate',"+dtStartDate.Year+","+dtStartDate.Month+","+dtStartDate.Day+");</SCRIPT>";
			this.lblEndDate.Text="<SCRIPT language=javascript>var EndDate=new rlCtrl('EndDate',"+dtEndDate.Year+","+dtEndDate.Month+","+dtEndDate.Day+");</SCRIPT>";

		}
		#endregion


		/// <summary>
		/// 设置显示数据。
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			System.DateTime dtStartDate=DateTime.Now;  //当前日期
			System.DateTime dtEndDate=DateTime.Now;  
			
			//日期处理
			Toolkit.CheckData oCheckData=new Toolkit.CheckData() ;
			// Same date rule as GetTimeParameter: an invalid start date leaves both dates at
			// today.
			if(oCheckData.IfStrtoDateTime(Request.Params["txtStartDate"]))
			{
				dtStartDate=DateTime.Parse(Request.Params["txtStartDate"].ToString());
				if(oCheckData.IfStrtoDateTime(Request.Params["txtEndDate"]))
					dtEndDate=DateTime.Parse(Request.Params["txtEndDate"].ToString());
			}

			//获取项目
			string nProjectID=this.ddlProject.SelectedItem.Value;	
			string sProjectName=this.ddlProject.SelectedItem.Text;

			//显示统计数据
			string sShowPage="ReportCustomerVisitDetail_Data.aspx";
			string sType="2";
			if(Request.Params["sShowPage"]!=null && Request.Params["sShowPage"].ToString().IndexOf(':')<0 && Request.Params["sShowPage"].ToString().IndexOf("//")<0 && Request.Params["sShowPage"].ToString().IndexOf('\\')<0)
				sShowPage=Request.Params["sShowPage"].ToString();
			if(this.ddlType.SelectedIndex!=-1)
				sType=this.ddlType.SelectedItem.Value;

			// The data page parses these short date strings with DateTime.Parse and HTML-encodes
			// sName when it shows it. Example:
			// ?dtStartDate=…&dtEndDate=…&nProjectID=0&sName=…&sEventType=2.
			sShowPage=sShowPage+"?dtStartDate="+dtStartDate.ToShortDateString()+"&dtEndDate="+dtEndDate.ToShortDateString()+ "&nProjectID="+nProjectID.ToString()+"&sName="+Server.UrlEncode(sProjectName)+"&sEventType="+sType;
			this.lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='" 
				+ Server.HtmlEncode(sShowPage) 
				+ "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			
		}
		
		/// <summary>
		/// 地理位置下拉列表框变化时，改变项目列表框值，重新绑定项目列表框。
		/// </summary>
		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Runs only on postback; projects are rebound for the newly chosen company, parsed
			// from its value.
			ddlProjectBind(int.Parse(this.ddlCompany.SelectedItem.Value));
		}

	}
}
