/*
 * Collects report criteria and shows the chosen report page in an iframe written into lblData. On
 * first load, the dates, project, region, building, type and user come from the query string or
 * their defaults, the Project user control is set to them, and the data-page URL is built from
 * them. The GO button builds the same URL from the posted date boxes and the control's current
 * selection. Both paths append a return link from GetHistoryUrl, and both accept the target page
 * only through GetShowPage, which keeps it relative.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web.Toolkit ;
using CALDETEC.BusinessRules;
using CALDETEC.Web.PublicPage ;
using CALDETEC.Common.Debug ;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportSubscribe_Select 的摘要说明。
	/// </summary>
	public class ReportSubscribe_Select :PageBase 
	{
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.UserControl UCProject;
		protected System.Web.UI.WebControls.Label lblRegion;
		protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;

		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.Label lblBuilding;
		private void Page_Load(object sender, System.EventArgs e)
		{
		if( !IsPostBack )
			{
				//获取公司ID
				int nCompanyID=5;
				if(Request.Params["nCompanyID"]!=null)
					nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID=int.Parse(nGetCompanyID().ToString ());
				//载入数据
				string sShowPage="ReportSubscribe_Data.aspx";
				// The customer-name box is shown only when the target is
				// ReportSignContract_Data.aspx; without sShowPage it keeps the visibility set in
				// markup.
				if(Request.Params["sShowPage"]!=null)
				{
					sShowPage=GetShowPage(sShowPage);
					if(sShowPage =="ReportSignContract_Data.aspx" )
					{
						this.lblCustomerName.Visible =true;
						this.txtCustomerName.Visible =true;
					}
					else
					{
						this.lblCustomerName.Visible =false;
						this.txtCustomerName.Visible =false;
					}
				}

				// sType defaults to 1, and an explicit 0 is treated the same as a missing value.
				string sType="1";
				if(Request.Params["sType"] !=null 
					&& Request.Params["sType"].ToString()!="0")
					sType=Request.Params["sType"].ToString();

				// "0" means no user ID was given, and only then is nUserID left out of the URL
				// below.
				string sUserID="0";
				if(Request.Params["nUserID"] !=null 
					&& Request.Params["nUserID"].ToString()!="0")
					sUserID=Request.Params["nUserID"].ToString();

				DateTime dtCurrentDate=DateTime.Now ;
				DateTime dtCurrentDate1=DateTime.Now ;
				// Dates are parsed only after CheckData.IfStrtoDateTime accepts them, and an
				// invalid value falls back to today.
				if(Request.Params["StartDate"]!=null 
					&& new CheckData().IfStrtoDateTime(Request.Params["StartDate"].ToString()))
					dtCurrentDate=DateTime.Parse(Request.Params["StartDate"].ToString()) ;
				if(Request.Params["EndDate"]!=null)
				{
					if(new CheckData().IfStrtoDateTime(Request.Params["EndDate"].ToString()))
						dtCurrentDate1=DateTime.Parse(Request.Params["EndDate"].ToString()) ;
				}
				else
				{
					// With no EndDate, the range is one month less a day, so a start on the 15th
					// ends on the 14th of the following month; an EndDate that is given but
					// invalid leaves today instead.
					dtCurrentDate1=dtCurrentDate.AddMonths (1).AddDays (-1);
				}

				this.txtStartDate.Text =dtCurrentDate.ToShortDateString () ;
				this.txtEndDate.Text =dtCurrentDate1.ToShortDateString () ;

				string sProjectID="0";
				string sRegionID="0";
				string sBuildingID="0";
				string sName="";
				// Region and building are read only when a project ID is given; otherwise they
				// stay at 0.
				if(Request.Params["sProjectID"]!=null 
					&& Request.Params["sProjectID"].ToString ()!="")
				{
					sProjectID=Request.Params["sProjectID"].ToString ();
					if(Request.Params["nRegionID"]!=null 
						&& Request.Params["nRegionID"].ToString ()!="")
						sRegionID=Request.Params["nRegionID"].ToString ();
					if(Request.Params["sBuildingID"]!=null 
						&& Request.Params["sBuildingID"].ToString ()!="")
						sBuildingID=Request.Params["sBuildingID"].ToString ();
					((Project)UCProject).ShowBuilding (sBuildingID,sRegionID,sProjectID,"UCProject_");
					sName=((Project)UCProject).GetName ();
				}
				else
				{	
					// A missing Session nProjectID makes ToString throw, and the catch then resets
					// the control to all zeros.
					try
					{
						((Project)UCProject).ShowBuilding ("0","0",Session["nProjectID"].ToString (),"UCProject_");
					}
					catch
					{
						((Project)UCProject).ShowBuilding ("0","0","0","UCProject_");	
					}
					sName=((Project)UCProject).GetName ();
				}
                //一般用户	
				string sUrl;
				if(sUserID=="0")
				{
					sUrl=sShowPage
						+ "?dtStartDate="+dtCurrentDate.ToShortDateString()
						+ "&dtEndDate="+dtCurrentDate1.ToShortDateString()
						+ "&nProjectID=" + sProjectID
						+ "&nRegionID="+sRegionID
						+ "&sBuildingID="+sBuildingID
						+ "&sName="+sName
						+ "&sCustomerName=" + this.txtCustomerName.Text
						+ "&sType="+ sType;
				}
				else
				{
					sUrl=sShowPage
						+ "?dtStartDate="+dtCurrentDate.ToShortDateString()
						+ "&dtEndDate="+dtCurrentDate1.ToShortDateString()
						+ "&nProjectID=" + sProjectID
						+ "&nRegionID="+sRegionID
						+ "&sBuildingID="+sBuildingID
						+ "&sName="+sName
						+ "&sCustomerName=" + this.txtCustomerName.Text
						+ "&nUserID="+ sUserID
						+ "&sType="+ sType;
				}
				
				//清除xml历史数据
				if(Request.Params["sHistoryUrl"]!=null )
				{
					string sPath=Server.MapPath("../../"+nGetUserID().ToString()+".xml");
					ReportMng myReportMng=new ReportMng();
					myReportMng.WriteHistoryUrlToXml(sPath);
				}
			
				// The return link is passed with its & signs replaced by $$, so it stays one query
				// value instead of splitting into separate parameters.
				sUrl=sUrl + "&sHistoryUrl="+GetHistoryUrl(sProjectID,sRegionID,sBuildingID);
				// The URL is attribute-encoded before it is placed in the iframe markup.
				this.lblData.Text ="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='" + HttpUtility.HtmlAttributeEncode(sUrl) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			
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
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 定义合同明细查询选项
		#region 响应选择事件
			private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
			{
				// Both dates default to today, and the end date is read only when the start date
				// is valid, so an invalid start discards the end date too.
				DateTime dtCurrentDate=DateTime.Now ;
				DateTime dtCurrentDate1=DateTime.Now ;
				CheckData myCheckData =new CheckData();
				if(myCheckData .IfStrtoDateTime(Request .Params["txtStartDate"]))
				{
					dtCurrentDate=DateTime.Parse(Request .Params["txtStartDate"].ToString());
					if(myCheckData .IfStrtoDateTime(Request .Params["txtEndDate"]))
						dtCurrentDate1=DateTime.Parse(Request .Params["txtEndDate"].ToString());
				}

				// The selection comes from the Project control's posted state, not from the query
				// string.
				string sProjectID=((Project)UCProject).GetProjectID();
				string sRegionID=((Project)UCProject).GetRegionID();
				string sBuildingID=((Project)UCProject).GetBuildingID();
				string sName=((Project)UCProject).GetName();
				string sType="1";
				if(Request.Params["sType"] !=null 
					&& Request.Params["sType"].ToString()!="0")
					sType=Request.Params["sType"].ToString();
				//将选择的结果回复选择项
				((Project)UCProject).ShowBuilding(sBuildingID,sRegionID,sProjectID,"UCProject_");

				string sShowPage="ReportSubscribe_Data.aspx";
				if(Request.Params["sShowPage"]!=null)
					sShowPage=GetShowPage(sShowPage);
				string sUrl=sShowPage
					+ "?dtStartDate="+dtCurrentDate.ToShortDateString()
					+ "&dtEndDate="+dtCurrentDate1.ToShortDateString()
					+ "&nProjectID=" + sProjectID
					+ "&nRegionID="+sRegionID
					+ "&sBuildingID="+sBuildingID
					+ "&sName="+sName
					+ "&sType="+ sType
					+ "&sCustomerName=" + this.txtCustomerName.Text;
				// nUserID is forwarded only when it is present and nonzero.
				if(Request.Params["nUserID"] !=null 
					&& Request.Params["nUserID"].ToString()!="0")
					sUrl=sUrl + "&nUserID="+ Request.Params["nUserID"].ToString();
				sUrl=sUrl + "&sHistoryUrl="+GetHistoryUrl(sProjectID,sRegionID,sBuildingID);
				this.lblData.Text ="<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='" + HttpUtility.HtmlAttributeEncode(sUrl) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}

			/// <summary>
			/// Accepts sShowPage only if it is a well-formed relative URI that does not begin with
			/// // once backslashes are read as slashes; otherwise sDefault is returned.
			/// </summary>
			private string GetShowPage(string sDefault)
			{
				string sShowPage=Request.Params["sShowPage"];
				if(sShowPage==null || !Uri.IsWellFormedUriString(sShowPage,UriKind.Relative)
					|| sShowPage.Replace('\\','/').StartsWith("//"))
					return sDefault;
				return sShowPage;
			}

			private string GetHistoryUrl(string sProjectID,string sRegionID,string sBuildingID)
			{
				//返回页
				string sHistoryBackPage="../SalesReport/ReportSubscribe_Select.aspx";
				// This default is ReportSignContract_Data.aspx, unlike the other two pages'
				// defaults, and it applies whenever sShowPage is absent or rejected.
				string sShowPage="ReportSignContract_Data.aspx";
				if(Request.Params["sShowPage"]!=null)
					sShowPage=GetShowPage(sShowPage);
				sHistoryBackPage=sHistoryBackPage + "?sShowPage=" + sShowPage;

				// Query values are copied unchanged, and sType skips 0 by the same rule used
				// elsewhere.
				if(Request .Params ["sType"] !=null 
					&& Request .Params ["sType"].ToString ()!="0")
					sHistoryBackPage=sHistoryBackPage+ "&sType="+ Request .Params ["sType"].ToString ();
				if(Request .Params ["ReportLevel"] !=null )
					sHistoryBackPage=sHistoryBackPage+ "&ReportLevel="+ Request .Params ["ReportLevel"].ToString ();
				if(Request .Params ["nCompanyID"] !=null )
					sHistoryBackPage=sHistoryBackPage+ "&nCompanyID="+ Request .Params ["nCompanyID"].ToString ();
				sHistoryBackPage=sHistoryBackPage+ "&sProjectID="+ sProjectID;
				sHistoryBackPage=sHistoryBackPage+ "&nRegionID="+ sRegionID;
				sHistoryBackPage=sHistoryBackPage+ "&sBuildingID="+ sBuildingID;
				// StartDate and EndDate are the names Page_Load reads when this link is followed
				// back, and they carry the date boxes' current text.
				sHistoryBackPage=sHistoryBackPage+ "&StartDate="+ this.txtStartDate.Text  ;
				sHistoryBackPage=sHistoryBackPage+ "&EndDate="+ this.txtEndDate .Text ;
				//将其中的“&”替换成“$$”的两个字符串
				sHistoryBackPage=sHistoryBackPage.Replace ("&", "$$");
				return sHistoryBackPage;
			}
			#endregion
		#endregion		
	}
}
