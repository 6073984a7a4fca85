/*
 * Renders the mortgage report's criteria page and embeds the report itself in an iframe. On first
 * load it takes dates, project, region and building from the query string or defaults them, sets
 * up the UCProject user control and points the frame at the data page. The GO button rebuilds the
 * frame address from the posted dates and the control's current selection. Both paths append a
 * history address from GetHistoryUrl that leads back to this page with the same criteria.
 * UCProject must be the Project control, since every use casts it to that type.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Web.Toolkit;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;


namespace CALDETEC.Web.StatisticReport.FinaancesReport
{
	/// <summary>
	/// ReportMortagageStat_Select 的摘要说明。
	/// </summary>
	public class ReportMortagageStat_Select : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.UserControl UCProject;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit (e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				//二级公司查看三级公司
				
				int nCompanyID=5;
				if (Request.Params["nCompanyID"] !=null)
				{
					nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
				}
				else
				{
					nCompanyID=int.Parse(nGetCompanyID().ToString());
				}
				string strURL="ReportMortagageStat_Data.aspx";
				// sShowPage replaces the default data page only if it parses as a relative URI and
				// does not begin with //, which browsers read as an address on another host.
				if (Request.Params["sShowPage"] !=null && Uri.IsWellFormedUriString(Request.Params["sShowPage"].ToString(),UriKind.Relative) && !Request.Params["sShowPage"].ToString().StartsWith("//"))
					strURL=Request.Params["sShowPage"].ToString();
				DateTime StartDate=System.DateTime.Now;
				DateTime EndDate=System.DateTime.Now;
				// A StartDate that fails IfStrtoDateTime is ignored and today is used.
				if ( Request.Params["StartDate"] !=null && new CheckData().IfStrtoDateTime(Request.Params["StartDate"].ToString()))
					StartDate=DateTime.Parse(Request.Params["StartDate"].ToString());

				// An EndDate that is present but invalid stays today. One that is absent defaults
				// to a month after the start less a day, so a start on the 15th gives an end on
				// the 14th of the next month.
				if (Request.Params["EndDate"] !=null)
				{
					if(new CheckData().IfStrtoDateTime(Request.Params["EndDate"].ToString()))
					{
						EndDate=DateTime.Parse(Request.Params["EndDate"].ToString());
					}
				}
				else
				{
					EndDate=StartDate.AddMonths(1).AddDays(-1);
				}
				this.txtStartDate.Text=StartDate.ToShortDateString();
				this.txtEndDate.Text=EndDate.ToShortDateString();
				//
				string sProjectID="0";
				// 0 is what the data page treats as no selection and maps to -1.
				string sRegionID="0";
				string sBuildingID="0";
				string sName="";
				//
				if 
				(
					Request.Params["sProjectID"] !=null
					&& Request.Params["sProjectID"].ToString()!=""
				)
				{
					// Region and building are read only when a project is given; without one
					// UCProject shows nothing selected.
					sProjectID=Request.Params["sProjectID"].ToString();
					if (Request.Params["nRegionID"] !=null
						&& Request.Params["nRegionID"].ToString()!="")
						sRegionID=Request.Params["nRegionID"].ToString();
					// Only the building assignment depends on this test; ShowBuilding and GetName
					// below run whenever a project was given, despite the indentation.
					if (Request.Params["sBuildingID"] !=null
						&& Request.Params["sBuildingID"].ToString()!="")
						sBuildingID=Request.Params["sBuildingID"].ToString();
						((CALDETEC.Web.PublicPage.Project)UCProject).ShowBuilding(sBuildingID,sRegionID,sProjectID,"UCProject_"); 
						sName=((CALDETEC.Web.PublicPage.Project)UCProject).GetName();
				}
				else
				{
					((CALDETEC.Web.PublicPage.Project)UCProject).ShowBuilding("0","0","0","UCProject_"); 
				}
				//
				string sFileUrl;
				//
				strURL=strURL+"?dtStartDate="+StartDate.ToShortDateString()+"&dtEndDate="+EndDate.ToShortDateString()
					+"&nProjectID="+sProjectID+"&nRegionID="+sRegionID+"&sBuildingID="+sBuildingID +"&sName="+HttpUtility.UrlEncode(sName);
				//如果默认为历史查询返回显示，则添加历史查询返回地址
				if ( Request.Params["sHistoryUrl"] !=null)
				{
					// Only when sHistoryUrl is present does ReportMng.WriteHistoryUrlToXml get the
					// per-user file under the same root that the data page later loads.
					sFileUrl=Server.MapPath("../../"+nGetUserID().ToString()+".xml");
					CALDETEC.BusinessRules.ReportMng rpm = new CALDETEC.BusinessRules.ReportMng();
					rpm.WriteHistoryUrlToXml(sFileUrl);
				}
				//
				strURL=strURL+"&sHistoryUrl="+GetHistoryUrl(sProjectID,sRegionID,sBuildingID);
				//
				this.lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='"+HttpUtility.HtmlAttributeEncode(strURL)+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}
		}

		/// <summary>
		/// Reads dates from the raw posted form fields, and parses the end date only after a valid
		/// start date, so an invalid start leaves both as today. The selection comes from
		/// UCProject, which is redrawn with it. sType is fixed at 1 here, while the first load
		/// sends none and the data page then uses 0.
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DateTime StartDate=System.DateTime.Now;
			DateTime EndDate=System.DateTime.Now;
			CheckData rChkData = new CheckData();
			if (rChkData.IfStrtoDateTime(Request.Params["txtStartDate"])) 
			{
				StartDate=DateTime.Parse(Request.Params["txtStartDate"].ToString());
				if (rChkData.IfStrtoDateTime(Request.Params["txtEndDate"]))
					EndDate=DateTime.Parse(Request.Params["txtEndDate"].ToString());
			}	
			string sProjectID=((CALDETEC.Web.PublicPage.Project)this.UCProject).GetProjectID();
			string sRegionID=((CALDETEC.Web.PublicPage.Project)this.UCProject).GetRegionID();
			string sBuildingID=((CALDETEC.Web.PublicPage.Project)this.UCProject).GetBuildingID();
			string sName=((CALDETEC.Web.PublicPage.Project)this.UCProject).GetName();   
			string sType="1";
			((CALDETEC.Web.PublicPage.Project)this.UCProject).ShowBuilding(sBuildingID,sRegionID,sProjectID,"UCProject_");

			string strURL="ReportMortagageStat_Data.aspx";
			// Same rule for sShowPage as on first load.
			if (Request.Params["sShowPage"] !=null && Uri.IsWellFormedUriString(Request.Params["sShowPage"].ToString(),UriKind.Relative) && !Request.Params["sShowPage"].ToString().StartsWith("//"))
				strURL=Request.Params["sShowPage"].ToString();
			//
			strURL=strURL+"?dtStartDate="+StartDate.ToShortDateString()+"&dtEndDate="+EndDate.ToShortDateString()
				+"&nProjectID="+sProjectID.ToString()+"&nRegionID="+sRegionID.ToString()+"&sBuildingID="+sBuildingID
				+"&sName="+HttpUtility.UrlEncode(sName)+"&sType="+sType;
			//
			strURL=strURL+"&sHistoryUrl="+GetHistoryUrl(sProjectID,sRegionID,sBuildingID);

			this.lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='"+HttpUtility.HtmlAttributeEncode(strURL)+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		}
		/// <summary>
		/// Builds this page's address from the current criteria: the show page, sType unless it is
		/// 0, ReportLevel and nCompanyID when given, the three IDs and the text box dates. Every
		/// &amp; then becomes $$ so the whole address travels as one query value. For example
		/// ...?sShowPage=a.aspx&amp;sProjectID=3 becomes ...?sShowPage=a.aspx$$sProjectID=3.
		/// </summary>
		private string GetHistoryUrl(string sProjectID,string sRegionID,string sBuildingID)
		{
			//1 页面信息
			string strURL="../FinaancesReport/ReportMortagageStat_Select.aspx";
			string  strShowPage="ReportMortagageStat_Data.aspx";
			if (Request.Params["sShowPage"] !=null)
				strShowPage=Request.Params["sShowPage"].ToString();
			strURL=strURL+"?sShowPage="+strShowPage;
			//分类
			if 
				(
				Request.Params["sType"] !=null
				&& Request.Params["sType"].ToString()!="0"
				)
				strURL=strURL+"&sType="+Request.Params["sType"].ToString();
			if (Request.Params["ReportLevel"] !=null)
				strURL=strURL+"&ReportLevel="+Request.Params["ReportLevel"].ToString();
			if (Request.Params["nCompanyID"] !=null)
				strURL=strURL+"&nCompanyID="+Request.Params["nCompanyID"].ToString();
			//
			strURL=strURL+"&sProjectID="+sProjectID;
			strURL=strURL+"&sRegionID="+sRegionID;
			// On postback txtStartDate and txtEndDate hold the posted values, so the history
			// address matches what was just searched.
			strURL=strURL+"&sBuildingID="+sBuildingID;
			//2 统计条件
			strURL=strURL+"&StartDate="+txtStartDate.Text
				+"&EndDate="+txtEndDate.Text;
			//3 数据返回路径简化			
			strURL=strURL.Replace("&","$$");
			return strURL;
		}

	}
}
