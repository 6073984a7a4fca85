/*
 * Builds the sales report menu page: a grid of links, one for each system report in the "销售报表"
 * group. LoadSystemReport reads the company and project IDs from the session and passes them with
 * the group name to SystemReportDB.GetSystemReportInfo. It lays the results out four to a band and
 * gives each link a URL through OperatorMain.aspx. Page_Load rebuilds this table on every request.
 * Only on the first load does it also hand a per-user XML file path to
 * ReportMng.DeleteAllHistoryUrl.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Web;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// SalesReportMain 的摘要说明。
	/// </summary>
	public class SalesReportMain : PageBase
	{
		/// <summary>
		/// Holds no rows of its own between requests; LoadSystemReport clears it and fills it again
		/// each time.
		/// </summary>
		protected System.Web.UI.WebControls.Table tblCustomReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Called before the IsPostBack check because the rows and links are added in code, and
			// ASP.NET does not recreate such controls on a postback.
			LoadSystemReport("销售报表");
			if (!IsPostBack)
			{
				// The file is named after the user ID and resolved two folders above this page, so
				// user 15 maps "../../15.xml".
				string strFile = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
				ReportMng rm = new ReportMng();
				rm.DeleteAllHistoryUrl(strFile);
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so the Load handler is attached before the base
			// initialisation and the page load that follows.
			base.OnInit(e);
			CALDETEC_PageInit(this);	//页面初始化(设置权限控制和系统首选项等)
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 绑定销售统计分类表格
		/// </summary>
		/// <param name="sGroupName">统计分类名称</param>
		protected void LoadSystemReport(string sGroupName)
		{
			// -1 is kept when the session has no value; a value that isn't numeric makes
			// Int32.Parse throw.
			int nCompanyID=-1;
			int nProjectID=-1;
			if(Session["nCompanyID"]!=null)
				nCompanyID=Int32.Parse(Session["nCompanyID"].ToString());
			if(Session["nProjectID"]!=null)
				nProjectID=Int32.Parse(Session["nProjectID"].ToString());

			SystemReportDB srDB = new SystemReportDB();		
			SystemReportDetail[] SRDetail = srDB.GetSystemReportInfo(nCompanyID,nProjectID,sGroupName);				
			
			this.tblCustomReport.BorderWidth=0;
			this.tblCustomReport.Width=System.Web.UI.WebControls.Unit.Parse("100%");
			// Cleared first so a second call on the same request does not add its bands after the
			// old ones.
			this.tblCustomReport.Rows.Clear();

			// A null result leaves the table empty; an empty array skips the loop and does the
			// same.
			if (SRDetail != null)
			{
				//将统计分类名称填入tablel
				for(int i=0;i<SRDetail.Length;i=i+4)
				{
					// trInfo holds the image links and trReportName holds the plain names shown
					// under them, one column for each report.
					TableRow trInfo = new TableRow();
					TableRow trReportName = new TableRow();

					TableCell tcReportName1 = new TableCell();
					TableCell tcReportName2 = new TableCell();
					TableCell tcReportName3 = new TableCell();
					TableCell tcReportName4 = new TableCell();

					TableCell tcInfo1 = new TableCell();
					TableCell tcInfo2 = new TableCell();
					TableCell tcInfo3 = new TableCell();
					TableCell tcInfo4 = new TableCell();

					tcReportName1.HorizontalAlign = HorizontalAlign.Center;
					tcReportName1.VerticalAlign =VerticalAlign.Middle;
					// Four 25% columns fill the table's 100% width.
					tcReportName1.Width=System.Web.UI.WebControls.Unit.Parse("25%");
					tcReportName1.BorderColor=Color.Black;
					tcReportName1.BorderWidth=0;
					tcReportName1.Height=30;
					tcReportName1.Text=SRDetail[i].sReportName;
					trReportName.Cells.Add(tcReportName1);

					tcInfo1.HorizontalAlign = HorizontalAlign.Center;
					HyperLink hl1=new HyperLink();
					// Control IDs come from nID, so they stay distinct only while the returned
					// nIDs do.
					hl1.ID="report_"+SRDetail[i].nID.ToString();
					// The report's own page goes into ShowUrl relative to the StatisticReport
					// folder. The company ID and a ReturnUrl to this menu are then added.
					string sUrl="../../Include/OperatorMain.aspx?sPageCode=SalesReportMain&ShowUrl=../StatisticReport/";
					sUrl+=SRDetail[i].sPageURL;
					// A page URL that already holds "?" gets the extra parameters after "||"
					// rather than a second "?".
					if(SRDetail[i].sPageURL.IndexOf("?")>=0)
						sUrl+="||nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/SalesReportMain.aspx";
					else
						sUrl+="?nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/SalesReportMain.aspx";
					hl1.NavigateUrl=sUrl;
					// Only the first column uses report_normal.gif; columns two to four use
					// report_normal1.gif.
					hl1.ImageUrl="../../images/report_normal.gif";
					hl1.Text=SRDetail[i].sReportName;
					tcInfo1.Controls.Add(hl1);
					trInfo.Cells.Add(tcInfo1);

					tcReportName2.VerticalAlign =VerticalAlign.Middle;
					tcReportName2.HorizontalAlign = HorizontalAlign.Center;
					tcReportName2.BorderColor=Color.Black;
					tcReportName2.BorderWidth=0;
					tcReportName2.Width=System.Web.UI.WebControls.Unit.Parse("25%");
					tcReportName2.Height=30;
					// Past the end of the array the cell is left without text or link.
					if(i+1<SRDetail.Length)
					{
						tcReportName2.Text=SRDetail[i+1].sReportName;
						trReportName.Cells.Add(tcReportName2);

						tcInfo2.HorizontalAlign = HorizontalAlign.Center;
						hl1=new HyperLink();
						hl1.ID="report_"+SRDetail[i+1].nID.ToString();
						sUrl="../../Include/OperatorMain.aspx?sPageCode=SalesReportMain&ShowUrl=../StatisticReport/";
						sUrl+=SRDetail[i+1].sPageURL;
						if(SRDetail[i+1].sPageURL.IndexOf("?")>=0)
							sUrl+="||nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/SalesReportMain.aspx";
						else
							sUrl+="?nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/SalesReportMain.aspx";
						hl1.NavigateUrl=sUrl;
						hl1.ImageUrl="../../images/report_normal1.gif";
						hl1.Text=SRDetail[i+1].sReportName;
						tcInfo2.Controls.Add(hl1);
					}
					// The info cell is added even when empty, so every band keeps four columns.
					trInfo.Cells.Add(tcInfo2);
					trReportName .Cells.Add(tcReportName2);

					tcReportName3.VerticalAlign =VerticalAlign.Middle;
					tcReportName3.HorizontalAlign = HorizontalAlign.Center;
					tcReportName3.BorderColor=Color.Black;
					tcReportName3.BorderWidth=0;
					tcReportName3.Width=System.Web.UI.WebControls.Unit.Parse("25%");
					tcReportName3.Height=30;
					if(i+2<SRDetail.Length)
					{
						tcReportName3.Text=SRDetail[i+2].sReportName;
						trReportName .Cells.Add(tcReportName3);

						tcInfo3.HorizontalAlign = HorizontalAlign.Center;
						hl1=new HyperLink();
						hl1.ID="report_"+SRDetail[i+2].nID.ToString();
						sUrl="../../Include/OperatorMain.aspx?sPageCode=SalesReportMain&ShowUrl=../StatisticReport/";
						sUrl+=SRDetail[i+2].sPageURL;
						if(SRDetail[i+2].sPageURL.IndexOf("?")>=0)
							sUrl+="||nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/SalesReportMain.aspx";
						else
							sUrl+="?nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/SalesReportMain.aspx";
						hl1.NavigateUrl=sUrl;
						hl1.ImageUrl="../../images/report_normal1.gif";
						hl1.Text=SRDetail[i+2].sReportName;
						tcInfo3.Controls.Add(hl1);
					}
					trInfo.Cells.Add(tcInfo3);
					trReportName .Cells.Add(tcReportName3);

					tcReportName4.VerticalAlign =VerticalAlign.Middle;
					tcReportName4.HorizontalAlign = HorizontalAlign.Center;
					tcReportName4.BorderColor=Color.Black;
					tcReportName4.BorderWidth=0;
					tcReportName4.Width=System.Web.UI.WebControls.Unit.Parse("25%");
					tcReportName4.Height=30;
					if(i+3<SRDetail.Length)
					{
						tcReportName4.Text=SRDetail[i+3].sReportName;
						trReportName .Cells.Add(tcReportName4);

						tcInfo4.HorizontalAlign = HorizontalAlign.Center;
						hl1=new HyperLink();
						hl1.ID="report_"+SRDetail[i+3].nID.ToString();
						sUrl="../../Include/OperatorMain.aspx?sPageCode=SalesReportMain&ShowUrl=../StatisticReport/";
						sUrl+=SRDetail[i+3].sPageURL;
						if(SRDetail[i+3].sPageURL.IndexOf("?")>=0)
							sUrl+="||nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/SalesReportMain.aspx";
						else
							sUrl+="?nCompanyID="+nCompanyID.ToString()+"&ReturnUrl=../StatisticReport/SalesReport/SalesReportMain.aspx";
						hl1.NavigateUrl=sUrl;
						hl1.ImageUrl="../../images/report_normal1.gif";
						hl1.Text=SRDetail[i+3].sReportName;
						tcInfo4.Controls.Add(hl1);
					}
					trInfo.Cells.Add(tcInfo4);
					trReportName .Cells.Add(tcReportName4);

					TableRow trBlank=new TableRow();
					TableCell tcBlank=new TableCell();
					tcBlank.Height=5;
					tcBlank.Text="&nbsp;";
					trBlank.Cells.Add(tcBlank);

					// Each band adds three rows: a 5-pixel spacer, then the links, then the names.
					this.tblCustomReport.Rows.Add(trBlank);
					this.tblCustomReport.Rows.Add(trInfo);
					this.tblCustomReport.Rows.Add(trReportName);
				}
			}
		}
	}
}
