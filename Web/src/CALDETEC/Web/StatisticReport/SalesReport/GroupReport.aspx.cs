/*
 * Builds the group-level report menu: it loads the reports configured under one report-group name
 * for the company and project in the session, and lays them out in a table, four per row. Each
 * report gets a hyperlink that opens the report through the operator frame page. The link carries
 * the company ID and a return address back to this page. The table is rebuilt on every request,
 * including postbacks. On the first visit only, the per-user navigation history file is also
 * deleted.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using System.Data.OleDb;
	
	/// <summary>
	///	GroupReport 的摘要说明。
	/// </summary>
	public class GroupReport : CALDETEC.Web.PageBase
	{
		/// <summary>
		/// Filled entirely in code by LoadSystemReport; any rows declared in the markup are cleared
		/// before each rebuild.
		/// </summary>
		protected System.Web.UI.WebControls.Table tblCustomReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		private void Page_Load(object sender, System.EventArgs e)
		{ 
			// Runs on postbacks too, so the menu is regenerated from the database on each request
			// rather than restored from view state.
			LoadSystemReport("集团总部报表");
			if(!IsPostBack)
			{
				//若是第一次进入此页面删除历史记录
				string path=Server.MapPath("../../"+this.nGetUserID().ToString()+".xml");
				ReportMng RM=new ReportMng();
				RM.DeleteAllHistoryUrl(path);
			}			
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// CALDETEC_PageInit runs after base.OnInit, so the base page's own initialisation has
			// already happened by the time it is called.
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 自定义过程
		/// <summary>
		/// Each group of up to four reports produces three table rows: a thin spacer, a row of
		/// image links, and a row of report names beneath them.
		/// </summary>
		protected void LoadSystemReport(string sGroupName)
		{
			// When the session has no value, -1 is passed both to the database query and into
			// every generated link. A session value that is not an integer makes int.Parse throw.
			int nCompanyID=-1;
			int nProjectID=-1;
			if(Session["nCompanyID"]!=null) nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			if(Session["nProjectID"]!=null) nProjectID=int.Parse(Session["nProjectID"].ToString());

			SystemReportDB SRDB=new SystemReportDB();
			SystemReportDetail[] info=SRDB.GetSystemReportInfo(nCompanyID,nProjectID,sGroupName);
			
			tblCustomReport.BorderWidth=0;
			tblCustomReport.Width=Unit.Parse("100%");
			// Rows are cleared first so that rebuilding on a postback does not duplicate the menu.
			tblCustomReport.Rows.Clear();						
			if(info !=null)
			{	
				int nCount=info.Length;			
				
				// The step of 4 puts one group in each row. For example, 6 reports give passes at
				// i=0 and i=4, and the second pass fills the cells for info[4] and info[5] only.
				for(int i=0;i<nCount;i+=4)
				{
					TableRow trBody=new TableRow();
					TableRow trBody2=new TableRow();
					TableCell tcTopHead=new TableCell();
					TableCell tcTopHead1=new TableCell();
					TableCell tcTopHead2=new TableCell();		
					TableCell tcTopHead3=new TableCell();		
					TableCell tcBody=new TableCell();
					TableCell tcBody1=new TableCell();
					TableCell tcBody2=new TableCell();
					TableCell tcBody3=new TableCell();
					
					
					tcTopHead.HorizontalAlign = HorizontalAlign.Center;
					tcTopHead.VerticalAlign = VerticalAlign.Middle;
					tcTopHead.Width=Unit.Parse("25%");
				    tcTopHead.BorderColor = System.Drawing.Color.Black;
                    tcTopHead.BorderWidth=0;
                    tcTopHead.Height=30;
                    
					// The first slot is always filled because i < nCount; only slots two to four
					// need bounds checks.
					tcTopHead.Text=info[i].sReportName;
					trBody.Cells.Add(tcTopHead);
					
					tcBody.HorizontalAlign = HorizontalAlign.Center;	
					HyperLink hlink2=new HyperLink();					
					hlink2.ID="report_" + info[i].nID.ToString();
					// The report's own page URL is embedded after ShowUrl= in the frame page's
					// query string.
					String sUrl="../../Include/OperatorMain.aspx?sPageCode=GroupReport&ShowUrl=../StatisticReport/";
					sUrl+=info[i].sPageURL;
					// If the report URL already has a query string, the extra parameters are
					// joined with "||" instead of opening a new "?". For example, "A.aspx" with
					// company 5 becomes "A.aspx?nCompanyID=5&ReturnUrl=...", while "A.aspx?x=1"
					// becomes "A.aspx?x=1||nCompanyID=5&ReturnUrl=...".
					if(info[i].sPageURL.IndexOf("?")>=0)                    							  			
						sUrl+="||nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/GroupReport.aspx";
					else                    							  			
						sUrl+="?nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/GroupReport.aspx";
					
					hlink2.NavigateUrl=sUrl;         
		            // The first column uses report_normal.gif, while columns two to four use
		            // report_normal1.gif.
		            hlink2.ImageUrl="../../images/report_normal.gif"; 
		            hlink2.Text=info[i].sReportName;
					
					tcBody.Controls.Add(hlink2);
					trBody2.Cells.Add(tcBody);
									
					tcTopHead1.VerticalAlign = VerticalAlign.Middle;
                    tcTopHead1.HorizontalAlign = HorizontalAlign.Center;
                    tcTopHead1.BorderColor = System.Drawing.Color.Black;
                    tcTopHead1.BorderWidth=0;
                    tcTopHead1.Width=Unit.Parse("25%");
                    tcTopHead1.Height=30;
                    
					// When fewer than four reports remain, the cell is still added below, empty.
					// This keeps every row at four 25% columns.
					if(i+1<nCount)
					{
						tcTopHead1.Text=info[i+1].sReportName;
						trBody.Cells.Add(tcTopHead1);
						tcBody1.HorizontalAlign = HorizontalAlign.Center;	
						hlink2=new HyperLink();					
						hlink2.ID="report_" + info[i+1].nID.ToString();	
						sUrl="../../Include/OperatorMain.aspx?sPageCode=GroupReport&ShowUrl=../StatisticReport/";
						sUrl+=info[i+1].sPageURL;
						if(info[i+1].sPageURL.IndexOf("?")>=0)                    							  			
							sUrl+="||nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/GroupReport.aspx";
						else                    							  			
							sUrl+="?nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/GroupReport.aspx";
				
						hlink2.NavigateUrl=sUrl;         
						hlink2.ImageUrl="../../images/report_normal1.gif"; 
						hlink2.Text=info[i+1].sReportName;
				
						tcBody1.Controls.Add(hlink2);
					}
					trBody2.Cells.Add(tcBody1);
					trBody.Cells.Add(tcTopHead1);
										
					tcTopHead2.HorizontalAlign = HorizontalAlign.Center;
					tcTopHead2.VerticalAlign = VerticalAlign.Middle;
					tcTopHead2.BorderColor = System.Drawing.Color.Black;
                    tcTopHead2.BorderWidth=0;
                    tcTopHead2.Width=Unit.Parse("25%");
                    tcTopHead2.Height=30;
					if(i+2<nCount)
					{
						tcTopHead2.Text=info[i+2].sReportName;
						trBody.Cells.Add(tcTopHead2);
						tcBody2.HorizontalAlign = HorizontalAlign.Center;	
						hlink2=new HyperLink();					
						hlink2.ID="report_" + info[i+2].nID.ToString();	
						sUrl="../../Include/OperatorMain.aspx?sPageCode=GroupReport&ShowUrl=../StatisticReport/";
						sUrl+=info[i+2].sPageURL;
						if(info[i+2].sPageURL.IndexOf("?")>=0)                    							  			
							sUrl+="||nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/GroupReport.aspx";
						else                    							  			
							sUrl+="?nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/GroupReport.aspx";
				
						hlink2.NavigateUrl=sUrl;         
						hlink2.ImageUrl="../../images/report_normal1.gif"; 
						hlink2.Text=info[i+2].sReportName;
				
						tcBody2.Controls.Add(hlink2);
					}
					trBody2.Cells.Add(tcBody2);
					trBody.Cells.Add(tcTopHead2);
					
					tcTopHead3.HorizontalAlign = HorizontalAlign.Center;
					tcTopHead3.VerticalAlign = VerticalAlign.Middle;
					tcTopHead3.BorderColor = System.Drawing.Color.Black;
                    tcTopHead3.BorderWidth=0;
                    tcTopHead3.Width=Unit.Parse("25%");
                    tcTopHead3.Height=30;
					if(i+3<nCount)
					{
						tcTopHead3.Text=info[i+3].sReportName;
						trBody.Cells.Add(tcTopHead3);
						tcBody3.HorizontalAlign = HorizontalAlign.Center;	
						hlink2=new HyperLink();					
						hlink2.ID="report_" + info[i+3].nID.ToString();
						sUrl="../../Include/OperatorMain.aspx?sPageCode=GroupReport&ShowUrl=../StatisticReport/";
						sUrl+=info[i+3].sPageURL;
						if(info[i+3].sPageURL.IndexOf("?")>=0)                    							  			
							sUrl+="||nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/GroupReport.aspx";
						else                    							  			
							sUrl+="?nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/GroupReport.aspx";
				
						hlink2.NavigateUrl=sUrl;         
						hlink2.ImageUrl="../../images/report_normal1.gif"; 
						hlink2.Text=info[i+3].sReportName;
				
						tcBody3.Controls.Add(hlink2);
					}
					trBody2.Cells.Add(tcBody3);
					trBody.Cells.Add(tcTopHead3);
					
					
					// The spacer cell holds a non-breaking space, so the 5-unit row is rendered
					// rather than collapsing.
					TableRow trBody3=new TableRow();
					TableCell tcHeader3=new TableCell();
					tcHeader3.Height=5;			
					tcHeader3.Text="&nbsp;";			
					trBody3.Cells.Add(tcHeader3);
					// The adding order puts the spacer first, then the links, then the names, so
					// each caption appears under its image link.
					tblCustomReport.Rows.Add(trBody3);
					tblCustomReport.Rows.Add(trBody2);
					tblCustomReport.Rows.Add(trBody);
					
				}
			}
		}
		
		#endregion
	}
}
