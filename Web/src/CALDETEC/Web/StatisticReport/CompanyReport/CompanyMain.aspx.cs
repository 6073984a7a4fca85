/*
 * Builds a table of the companies returned for the current company, in groups of four, each shown
 * as an image link to CompanyReportMain.aspx with its name beneath. Page_Load rebuilds the table
 * on every request through LoadSystemReport. GetCompanies fetches the company list and drops its
 * first row when the requested company has nUpCompanyID 0. Each link passes on the page code from
 * the query, or "CompanyMain" by default, together with that company's ID.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;

using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.StatisticReport.CompanyReport
{
	/// <summary>
	/// CompanyMain 的摘要说明。
	/// </summary>
	public class CompanyMain : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Table tblCustomReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		
		/// <summary>
		/// Runs on postbacks too, because dynamically added table rows are not kept between
		/// requests and must be rebuilt each time.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			LoadSystemReport();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 按下级公司生成报表入口，每行四个公司
		/// </summary>
		protected void LoadSystemReport()
		{
			string strPageCode="CompanyMain";
			// This 5 is always replaced: the ID comes from the query when present, otherwise from
			// nGetCompanyID.
			int nCompanyID=5;
							
			if(Request.Params["nCompanyID"]!=null)
				nCompanyID= int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID=int.Parse(nGetCompanyID().ToString());

			if(Request.Params["sPageCode"]!=null)
				strPageCode=Request.Params["sPageCode"].ToString();

			DataTable dtCompanies=GetCompanies(nCompanyID);	

			if(dtCompanies!=null && dtCompanies.Rows.Count>0)
				for(int i=0;i<dtCompanies.Rows.Count;i=i+4)
				{
					TableRow trCompanyName=new TableRow();
					TableRow trImage=new TableRow();
					TableCell tcCompanyName1=new TableCell();
					TableCell tcCompanyName2=new TableCell();
					TableCell tcCompanyName3=new TableCell();
					TableCell tcCompanyName4=new TableCell();
					TableCell tcImage1=new TableCell();
					TableCell tcImage2=new TableCell();
					TableCell tcImage3=new TableCell();
					TableCell tcImage4=new TableCell();
					
					tcCompanyName1.HorizontalAlign=HorizontalAlign.Center;
					tcCompanyName1.VerticalAlign=VerticalAlign.Middle;
					tcCompanyName1.Width=Unit.Parse("25%");
					tcCompanyName1.BorderColor=Color.Black;
					tcCompanyName1.BorderWidth=0;
					tcCompanyName1.Height=30;
					tcCompanyName1.Text=dtCompanies.Rows[i]["CompanyName"].ToString();
					trCompanyName.Cells.Add(tcCompanyName1);
					
					tcImage1.HorizontalAlign=HorizontalAlign.Center;
					HyperLink hlImage1=new HyperLink();
					// The link ID and the query string both carry the CompanyID column, and the
					// link text is the company name.
					hlImage1.ID="report_"+dtCompanies.Rows[i]["CompanyID"].ToString();
					string url1="CompanyReportMain.aspx?sPageCode="+strPageCode+"&nCompanyID="+dtCompanies.Rows[i]["CompanyID"].ToString();
					hlImage1.NavigateUrl=url1;
					// Only the first column of each group uses this image; columns 2 to 4 use
					// report_normal1.gif.
					hlImage1.ImageUrl="../../images/report_normal.gif";
					hlImage1.Text=dtCompanies.Rows[i]["CompanyName"].ToString();
					tcImage1.Controls.Add(hlImage1);
					trImage.Cells.Add(tcImage1);
		

					tcCompanyName2.VerticalAlign=VerticalAlign.Middle;
					tcCompanyName2.HorizontalAlign=HorizontalAlign.Center;
					tcCompanyName2.BorderColor=Color.Black;
					tcCompanyName2.BorderWidth=0;
					tcCompanyName2.Width=Unit.Parse("25%");
					tcCompanyName2.Height=30;
					// A slot past the last company still gets its name and image cells, but with
					// no text or link, so every group renders four 25% columns.
					if(i+1<dtCompanies.Rows.Count)
					{
					tcCompanyName2.Text=dtCompanies.Rows[i+1]["CompanyName"].ToString();
					trCompanyName.Cells.Add(tcCompanyName2);
					
					tcImage2.HorizontalAlign=HorizontalAlign.Center;
					HyperLink hlImage2=new HyperLink();
					hlImage2.ID="report_"+dtCompanies.Rows[i+1]["CompanyID"].ToString();
					string url2="CompanyReportMain.aspx?sPageCode="+strPageCode+"&nCompanyID="+dtCompanies.Rows[i+1]["CompanyID"].ToString();
					hlImage2.NavigateUrl=url2;
					hlImage2.ImageUrl="../../images/report_normal1.gif";
					hlImage2.Text=dtCompanies.Rows[i+1]["CompanyName"].ToString();
					tcImage2.Controls.Add(hlImage2);
					}
					trImage.Cells.Add(tcImage2);
					trCompanyName.Cells.Add(tcCompanyName2);



					tcCompanyName3.VerticalAlign=VerticalAlign.Middle;
					tcCompanyName3.HorizontalAlign=HorizontalAlign.Center;
					tcCompanyName3.BorderColor=Color.Black;
					tcCompanyName3.BorderWidth=0;
					tcCompanyName3.Width=Unit.Parse("25%");
					tcCompanyName3.Height=30;
					if(i+2<dtCompanies.Rows.Count)
					{
					tcCompanyName3.Text=dtCompanies.Rows[i+2]["CompanyName"].ToString();
					trCompanyName.Cells.Add(tcCompanyName3);
					
					tcImage3.HorizontalAlign=HorizontalAlign.Center;
					HyperLink hlImage3=new HyperLink();
					hlImage3.ID="report_"+dtCompanies.Rows[i+2]["CompanyID"].ToString();
					string url3="CompanyReportMain.aspx?sPageCode="+strPageCode+"&nCompanyID="+dtCompanies.Rows[i+2]["CompanyID"].ToString();
					hlImage3.NavigateUrl=url3;
					hlImage3.ImageUrl="../../images/report_normal1.gif";
					hlImage3.Text=dtCompanies.Rows[i+2]["CompanyName"].ToString();
					tcImage3.Controls.Add(hlImage3);
					}
					trImage.Cells.Add(tcImage3);
					trCompanyName.Cells.Add(tcCompanyName3);



					tcCompanyName4.VerticalAlign=VerticalAlign.Middle;
					tcCompanyName4.HorizontalAlign=HorizontalAlign.Center;
					tcCompanyName4.BorderColor=Color.Black;
					tcCompanyName4.BorderWidth=0;
					tcCompanyName4.Width=Unit.Parse("25%");
					tcCompanyName4.Height=30;
					if(i+3<dtCompanies.Rows.Count)
					{
					tcCompanyName4.Text=dtCompanies.Rows[i+3]["CompanyName"].ToString();
					trCompanyName.Cells.Add(tcCompanyName4);
					
					tcImage4.HorizontalAlign=HorizontalAlign.Center;
					HyperLink hlImage4=new HyperLink();
					hlImage4.ID="report_"+dtCompanies.Rows[i+3]["CompanyID"].ToString();
					string url4="CompanyReportMain.aspx?sPageCode="+strPageCode+"&nCompanyID="+dtCompanies.Rows[i+3]["CompanyID"].ToString();
					hlImage4.NavigateUrl=url4;
					hlImage4.ImageUrl="../../images/report_normal1.gif";
					hlImage4.Text=dtCompanies.Rows[i+3]["CompanyName"].ToString();
					tcImage4.Controls.Add(hlImage4);
					}
					trImage.Cells.Add(tcImage4);
					trCompanyName.Cells.Add(tcCompanyName4);

					// Each group adds three table rows in this order: a 5 px spacer, the image
					// links, then the names.
					TableRow trSpan=new TableRow();
					TableCell tcSpan=new TableCell();
					tcSpan.Height=5;
					tcSpan.Text="&nbsp;";
					trSpan.Cells.Add(tcSpan);
					tblCustomReport.Rows.Add(trSpan);
					tblCustomReport.Rows.Add(trImage);
					tblCustomReport.Rows.Add(trCompanyName);
				}
		}


		/// <summary>
		/// 取得下级公司信息表
		/// </summary>
		/// <param name="nCompanyID">公司编号</param>
		/// <returns>返回DataTable</returns>
		public DataTable GetCompanies(int nCompanyID)
		{
			// This call is outside the try, so an exception it throws reaches the caller.
			DataTable dt=new CompaniesDB().GetCompanies(nCompanyID);
			try
			{
				CompaniesDetail myCompaniesDetail =new CompaniesDB().GetCompaniesInfo(nCompanyID); 				//获得该公司相关信息
				// For a company whose nUpCompanyID is 0, the first row of the list is removed
				// before display.
				if(myCompaniesDetail!=null && myCompaniesDetail.nUpCompanyID==0)
				{
					dt.Rows[0].Delete();
					// AcceptChanges takes the deleted row out of Rows. Without it, the row would
					// stay in the collection with state Deleted, and reading its columns in
					// LoadSystemReport would throw.
					dt.AcceptChanges();
				}
			}
			catch{}
			// Any exception in the info lookup or the delete, such as on a table with no rows, is
			// swallowed, and dt is returned with whatever rows it holds.
			return dt;
		}
	}
}
