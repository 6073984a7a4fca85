/*
 * Builds a mortgage-detail report selection page that shows date, project, customer and type
 * filters and loads the results page into an embedded iframe. Page_Load first calls
 * GetTimeParameter to write the date-picker scripts on every request. On the first request it then
 * reads the project, region, building and date values from the query string, primes the Project
 * user control, and sets the iframe source. The ibtGO_Click handler later rebuilds that source
 * from the posted form and control state. Both paths build the target address with GetShowPage.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.PublicPage;

namespace CALDETEC.Web.StatisticReport.FinaancesReport
{
	/// <summary>
	/// ReportMortageDetail_Select 的摘要说明。
	/// </summary>
	public class ReportMortageDetail_Select : CALDETEC.Web.PageBase
	{
		protected TextBox txtCustomerName;
		protected Label lblStartDate;
		protected Label lblEndDate;
		protected ImageButton ibtGO;
		protected Label lblData;
		protected DropDownList ddlType;
		protected 	System.Web.UI.UserControl UCProject;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// This runs on postbacks too, so the date labels always get a script; the first-load
			// branch below may overwrite them with query-string dates.
			GetTimeParameter();

			if(!this.IsPostBack)
			{ 
				int nCompanyID=5;
				if (Request.Params["nCompanyID"]!=null)
					nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID=int.Parse(nGetCompanyID().ToString());
				string sShowPage=GetShowPage("ReportMortageDetail_Data.aspx");
				

				//获取时间条件

				DateTime dtStartDate=System.DateTime.Now;
				DateTime dtEndDate=System.DateTime.Now;
				string sProjectID="0";
				string nRegionID="0";
				string BuildingID="0";
				string sName="";

				// A value of "-1" is treated the same as a missing parameter. The region and
				// building IDs fall back to "0", and they are only read when a project is given.
				if(Request.Params["sProjectID"]!=null&&Request.Params["sProjectID"].ToString()!="-1")
				{
					
					sProjectID=Request.Params["sProjectID"].ToString();
					if (Request.Params["nRegionID"]!=null&&Request.Params["nRegionID"].ToString()!="-1")
						nRegionID=Request.Params["nRegionID"].ToString();
					if (Request.Params["sBuildingID"]!=null&&Request.Params["sBuildingID"].ToString()!="-1")
						BuildingID=Request.Params["sBuildingID"].ToString();
					((Project)UCProject).ShowBuilding(BuildingID,nRegionID,sProjectID,"UCProject_"); //默认楼宇的初始化
					sName=((Project)UCProject).GetName();

					if (Request.Params["StartDate"]!=null&&(new CheckData()).IfStrtoDateTime(Request.Params["StartDate"].ToString()))
						dtStartDate=DateTime.Parse(Request.Params["StartDate"].ToString());
				
					// A missing EndDate defaults to one month after the start minus a day, so a
					// start on day 1 of a 30-day month gives day 30. An EndDate that is present
					// but unparsable leaves the end at the current time.
					if (Request.Params["EndDate"]!=null)
					{
						if ((new CheckData()).IfStrtoDateTime(Request.Params["EndDate"].ToString()))
							dtEndDate=DateTime.Parse(Request.Params["EndDate"].ToString());
					}
					else
						dtEndDate=dtStartDate.AddMonths(1).AddDays(-1);   //默认查询时间为一个月

					// The script creates a client-side rlCtrl date control named StartDate from
					// the year, month and day. This replaces what GetTimeParameter wrote earlier
					// in the request.
					lblStartDate.Text="<SCRIPT language=javascript>var StartDate=new rlCtrl('StartDate',"+
                                               dtStartDate.Year+","+dtStartDate.Month+","+dtStartDate.Day+");</SCRIPT>";
					lblEndDate.Text="<SCRIPT language=javascript>var EndDate=new rlCtrl('EndDate',"+
						dtEndDate.Year+","+dtEndDate.Month+","+dtEndDate.Day+");</SCRIPT>";
				}
				else
					((Project)UCProject).ShowBuilding("0","0","0","UCProject_"); //默认楼宇的初始化

				//如果有历史查询URL，则存历史查询URL。
				if (Request.Params["sHistoryUrl"]!=null)
				{
					string Path;
					// The history file is named after the current user ID, two folders above this
					// page.
					Path=Server.MapPath("../../"+nGetUserID().ToString()+".xml");   //获得文件的路径
					ReportMng objReportMng=new ReportMng();
					objReportMng.WriteHistoryUrlToXml(Path);                //将查询URL添加到XML中
				}

				// This first-load address carries no sCustomerName or sType. Those two values are
				// only added by ibtGO_Click.
				string sUrl=sShowPage+"?dtStartDate="+dtStartDate.ToShortDateString()+"&dtEndDate="+dtEndDate.ToShortDateString()+
					"&nProjectID="+sProjectID+"&nRegionID="+nRegionID+
					"&sBuildingID="+BuildingID+"&sName="+HttpUtility.UrlEncode(sName);
				// The whole URL is HTML-encoded so its ampersands and quotes stay inside the src
				// attribute; sName was already URL-encoded as a query value.
				lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src=\""+
					HttpUtility.HtmlEncode(sUrl)+"\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				
					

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
		/// <summary>
		/// Selects the first item whose Value equals ID. Setting SelectedIndex to -1 first clears
		/// any earlier choice, so only one item ends up selected. An empty ID, or one that matches
		/// nothing, leaves the selection as it was.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,String ID)
		{
			if(ID!="")
			{
				int i;
				for(i=0;i<ddlObject.Items.Count;i++)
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
		
		/// <summary>
		/// Uses the sShowPage parameter only when it contains no ':' and does not begin with "//".
		/// That check is made after backslashes become slashes and tabs and line breaks are
		/// removed, so "\\host/x" also falls back to sDefault.
		/// </summary>
		private string GetShowPage(string sDefault)
		{
			string sPage=Request.Params["sShowPage"];
			if (sPage!=null && sPage.IndexOf(':')<0 && !sPage.Replace('\\','/').Replace("\t","").Replace("\r","").Replace("\n","").Trim().StartsWith("//"))
				return sPage;
			return sDefault;
		}

		/// <summary>
		/// 在检索条件时间为空时赋默认值
		/// </summary>
		private void GetTimeParameter()
		{
			DateTime dtStartDate=System.DateTime.Now;
			DateTime dtEndDate=System.DateTime.Now;

			// The end date is read only when a valid start date is present; otherwise both dates
			// stay at the current time.
			if (Request.Params["txtStartDate"]!=null&&Request.Params["txtStartDate"].ToString()!="")
			{
				CheckData cd=new CheckData();
				if (cd.IfStrtoDateTime(Request.Params["txtStartDate"]))
				{
					dtStartDate=DateTime.Parse(Request.Params["txtStartDate"].ToString());
					if (Request.Params["txtEndDate"]!=null&&cd.IfStrtoDateTime(Request.Params["txtEndDate"]))
						dtEndDate=DateTime.Parse(Request.Params["txtEndDate"].ToString());
				}
					
			}
			lblStartDate.Text="<SCRIPT language=javascript>var StartDate=new rlCtrl('StartDate',"+
                dtStartDate.Year+","+dtStartDate.Month+","+dtStartDate.Day+");</SCRIPT>";
			lblEndDate.Text="<SCRIPT language=javascript>var EndDate=new rlCtrl('EndDate',"+
								dtEndDate.Year+","+dtEndDate.Month+","+dtEndDate.Day+");</SCRIPT>";
		} 
		
		private void ibtGO_Click(Object sender, ImageClickEventArgs e)
		{
			//start 需查询的参数
			
			DateTime dtStartDate=System.DateTime.Now;
			DateTime dtEndDate=System.DateTime.Now;
			
		
			// This reads the posted date text boxes, not the StartDate/EndDate query values used
			// on first load.
			if ((new CheckData()).IfStrtoDateTime(Request.Params["txtStartDate"]))
			{
				dtStartDate=DateTime.Parse(Request.Params["txtStartDate"].ToString());
				if (Request.Params["txtEndDate"]!=null&&(new CheckData()).IfStrtoDateTime(Request.Params["txtEndDate"]))
					dtEndDate=DateTime.Parse(Request.Params["txtEndDate"].ToString());
			}
			string sProjectID=((Project)UCProject).GetProjectID();
			string sRegionID=((Project)UCProject).GetRegionID();
			string sBuildingID=((Project)UCProject).GetBuildingID();
			string sName=((Project)UCProject).GetName();
			string sType=ddlType.SelectedItem.Value;
			string sCustomerName=txtCustomerName.Text;

			((Project)UCProject).ShowBuilding(sBuildingID,sRegionID,sProjectID,"UCProject_");
			//end 需查询的参数

			string sShowPage=GetShowPage("ReportMortageDetail_Data.aspx");
			// All three free-text values are URL-encoded, while the ID values are appended as they
			// are.
			string sUrl=sShowPage+"?dtStartDate="+dtStartDate.ToShortDateString()+"&dtEndDate="+dtEndDate.ToShortDateString()+
				"&nProjectID="+sProjectID+"&nRegionID="+sRegionID+"&sBuildingID="+sBuildingID+"&sName="+HttpUtility.UrlEncode(sName)+"&sCustomerName="+HttpUtility.UrlEncode(sCustomerName)+"&sType="+HttpUtility.UrlEncode(sType);
			lblData.Text="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src=\""+
				HttpUtility.HtmlEncode(sUrl)+"\" frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
		
		}
		#endregion
	}
}
