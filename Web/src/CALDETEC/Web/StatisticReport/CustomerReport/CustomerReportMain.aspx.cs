/*
 * Builds the customer report menu: a table of image links, four per row, one for each system
 * report in the "客户事务报表" group for the session's company and project. Each link points at the
 * operator frame page. That page receives the report's page URL plus the company ID and a return
 * URL back to this menu, so report pages such as ArrivalMortagage get nCompanyID in their query
 * string. On first load the page also deletes the current user's history file on the server. It
 * derives from PageBase, whose page setup and user lookup it calls.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Web;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// CustomerReportMain 的摘要说明。
	/// </summary>
	public class CustomerReportMain : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Table tblCustomReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivCompanyReport;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				LoadSystemReport("客户事务报表");
				//解决权限控制采用url传递参数的报表请求的问题。每打开一次客户事务报表类目时将服务器上的历史缓存存储文件删除。
				int nUser = nGetUserID();
				// The history file sits two folders above this page and is named after the user
				// ID; for example, user 15 maps to 15.xml in that folder.
				string path = Server.MapPath("../../"+nUser+".xml");
				ReportMng rReportMng = new ReportMng();
				rReportMng.DeleteAllHistoryUrl(path);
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
			// PageBase's own page setup runs after the framework's OnInit and the designer wiring.
			CALDETEC_PageInit(this);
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

		#region 报表相关
		/// <summary>
		/// 读取系统报表,并显示在界面上
		/// </summary>
		/// <param name="sGroupName">报表类别名</param>
		protected void LoadSystemReport(string sGroupName)
		{
			// Both IDs default to -1 when the session holds no value; a non-numeric session value
			// makes int.Parse throw.
			int nCompany = -1;
			int nProject = -1;
			if (Session["nCompanyID"] != null)
				nCompany = int.Parse(Session["nCompanyID"].ToString());
			if (Session["nProjectID"] != null)
				nProject = int.Parse(Session["nProjectID"].ToString());
			// The list is filtered by company, project and group name, and its order is the order
			// the links appear: left to right, then top to bottom.
			SystemReportDetail[] rSystemReportList = new SystemReportDB().GetSystemReportInfo(nCompany, nProject, sGroupName);
            
			tblCustomReport.BorderWidth  = 0;
			tblCustomReport.Width  = System.Web.UI.WebControls.Unit.Parse ("100%");

			// Clearing first keeps rows from an earlier build from staying in the table.
			tblCustomReport.Rows.Clear();
			
			// A null result leaves the table with no rows.
			if (rSystemReportList !=null)
			{						
				// Each pass handles four reports. With 6 reports, i is 0 and then 4: the first
				// pass fills all four slots, and the second fills slots 1 and 2 with reports 4 and
				// 5 and leaves slots 3 and 4 as empty cells.
				for (int i=0; i < rSystemReportList.Length; i+=4)
                {
					// Each group gets two rows, the image-link row above the caption row, in the
					// order they are added at the end of the loop.
					TableRow tbrCaption = new TableRow();
					TableRow tbrImageUrl = new TableRow();

					//加入报表名称单元格
					TableCell tbcCaption1 = new TableCell ();
					TableCell tbcCaption2 = new TableCell ();
					TableCell tbcCaption3 = new TableCell ();
					TableCell tbcCaption4 = new TableCell ();
					
					//加入报表URL单元格
					TableCell tbcImage1 = new TableCell ();
					TableCell tbcImage2 = new TableCell ();
					TableCell tbcImage3 = new TableCell ();
					TableCell tbcImage4 = new TableCell ();
					
					//单元格1
					tbcCaption1.HorizontalAlign = HorizontalAlign.Center;
					tbcCaption1.VerticalAlign = VerticalAlign.Middle ;
					tbcCaption1.Width = System.Web.UI.WebControls.Unit.Parse ("25%");					
					tbcCaption1.BorderColor = Color.Black ;
					tbcCaption1.BorderWidth = 0;
					tbcCaption1.Height = 30;
					// Slot 1 always has a report because i is below Length; slots 2 to 4 check
					// their index first.
					tbcCaption1.Text = rSystemReportList[i].sReportName ;
					tbrCaption.Cells.Add(tbcCaption1);
			
					tbcImage1.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
					//加入报表链接图片
					HyperLink imgUrl1 = new HyperLink();
					// Control IDs come from the report's nID, so nID values must be distinct
					// within the list for the generated links to have unique IDs.
					imgUrl1.ID = "report_" + rSystemReportList[i].nID .ToString() ;
					//检查报表URL地址,增加参数
					string sURL1 = "../../Include/OperatorMain.aspx?sPageCode=CustomerReportMain&ShowUrl=../StatisticReport/";
					sURL1 +=rSystemReportList[i].sPageURL ;
					// sPageURL must not be null. If it already contains a '?', the extra
					// parameters are joined with '||'; otherwise a '?' starts them. For page URL
					// CustomerReport/ArrivalMortagage.aspx and company 3, the link ends with
					// ShowUrl=../StatisticReport/CustomerReport/ArrivalMortagage.aspx?nCompanyID=3&ReturnUrl=../StatisticReport/CustomerReport/CustomerReportMain.aspx.
					if (rSystemReportList[i].sPageURL.IndexOf("?")>=0)
						sURL1 += "||nCompanyID="+nCompany.ToString()+"&ReturnUrl=../StatisticReport/CustomerReport/CustomerReportMain.aspx";
					else
						sURL1 += "?nCompanyID="+nCompany.ToString()+"&ReturnUrl=../StatisticReport/CustomerReport/CustomerReportMain.aspx";
					imgUrl1.NavigateUrl = sURL1;
					// The first slot uses report_normal.gif, and the other three slots use
					// report_normal1.gif.
					imgUrl1.ImageUrl = "../../images/report_normal.gif";
					imgUrl1.Text = rSystemReportList[i].sReportName;
					tbcImage1.Controls.Add(imgUrl1);
					tbrImageUrl.Cells.Add(tbcImage1);

					//单元格2
					tbcCaption2.VerticalAlign = VerticalAlign.Middle ;
					tbcCaption2.HorizontalAlign = HorizontalAlign.Center;
					tbcCaption2.BorderColor = Color.Black ;
					tbcCaption2.BorderWidth = 0;
					tbcCaption2.Width = System.Web.UI.WebControls.Unit.Parse ("25%");					
					tbcCaption2.Height = 30;
					// Slots 2 to 4 are built like slot 1 but filled only when that index exists;
					// their cells are added to both rows either way, so every row has four
					// columns.
					if (i+1<rSystemReportList.Length)
					{
					tbcCaption2.Text = rSystemReportList[i+1].sReportName ;
					tbrCaption.Cells.Add(tbcCaption2);

					tbcImage2.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
					HyperLink imgUrl2 = new HyperLink();
					imgUrl2.ID = "report_" + rSystemReportList[i+1].nID .ToString() ;
					//检查报表URL地址,增加参数
					string sURL2 = "../../Include/OperatorMain.aspx?sPageCode=CustomerReportMain&ShowUrl=../StatisticReport/";
					sURL2 +=rSystemReportList[i+1].sPageURL ;
					if (rSystemReportList[i+1].sPageURL.IndexOf("?")>=0)
						sURL2 += "||nCompanyID="+nCompany.ToString()+"&ReturnUrl=../StatisticReport/CustomerReport/CustomerReportMain.aspx";
					else
						sURL2 += "?nCompanyID="+nCompany.ToString()+"&ReturnUrl=../StatisticReport/CustomerReport/CustomerReportMain.aspx";
					imgUrl2.NavigateUrl = sURL2;
					imgUrl2.ImageUrl = "../../images/report_normal1.gif";
					imgUrl2.Text = rSystemReportList[i+1].sReportName;
					tbcImage2.Controls.Add(imgUrl2);
					}
					tbrImageUrl.Cells.Add(tbcImage2);
					tbrCaption.Cells.Add(tbcCaption2);
					
					//单元格3
					tbcCaption3.VerticalAlign = VerticalAlign.Middle ;
					tbcCaption3.HorizontalAlign = HorizontalAlign.Center;
					tbcCaption3.BorderColor = Color.Black ;
					tbcCaption3.BorderWidth = 0 ;
					tbcCaption3.Width = System.Web.UI.WebControls.Unit.Parse ("25%");					
					tbcCaption3.Height = 30;
					if (i+2<rSystemReportList.Length)
					{
					tbcCaption3.Text = rSystemReportList[i+2].sReportName ;
					tbrCaption.Cells.Add(tbcCaption3);

					tbcImage3.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
					HyperLink imgUrl3 = new HyperLink();
					imgUrl3.ID = "report_" + rSystemReportList[i+2].nID .ToString() ;
					//检查报表URL地址,增加参数
					string sURL3 = "../../Include/OperatorMain.aspx?sPageCode=CustomerReportMain&ShowUrl=../StatisticReport/";
					sURL3 +=rSystemReportList[i+2].sPageURL ;
					if (rSystemReportList[i+2].sPageURL.IndexOf("?")>=0)
						sURL3 += "||nCompanyID="+nCompany.ToString()+"&ReturnUrl=../StatisticReport/CustomerReport/CustomerReportMain.aspx";
					else
						sURL3 += "?nCompanyID="+nCompany.ToString()+"&ReturnUrl=../StatisticReport/CustomerReport/CustomerReportMain.aspx";
					imgUrl3.NavigateUrl = sURL3;
					imgUrl3.ImageUrl = "../../images/report_normal1.gif";
					imgUrl3.Text = rSystemReportList[i+2].sReportName;
					tbcImage3.Controls.Add(imgUrl3);
					}
					tbrImageUrl.Cells.Add(tbcImage3);
					tbrCaption.Cells.Add(tbcCaption3);

					//单元格4
					tbcCaption4.VerticalAlign = VerticalAlign.Middle ;
					tbcCaption4.HorizontalAlign = HorizontalAlign.Center;
					tbcCaption4.BorderColor = Color.Black ;
					tbcCaption4.BorderWidth = 0;
					tbcCaption4.Width = System.Web.UI.WebControls.Unit.Parse ("25%");					
					tbcCaption4.Height = 30;
					if (i+3<rSystemReportList.Length)
					{
					tbcCaption4.Text = rSystemReportList[i+3].sReportName ;
					tbrCaption.Cells.Add(tbcCaption4);

					tbcImage4.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
					HyperLink imgUrl4 = new HyperLink();
					imgUrl4.ID = "report_" + rSystemReportList[i+3].nID .ToString() ;
					//检查报表URL地址,增加参数
					string sURL4 = "../../Include/OperatorMain.aspx?sPageCode=CustomerReportMain&ShowUrl=../StatisticReport/" ;
					sURL4 +=rSystemReportList[i+3].sPageURL ;
					if (rSystemReportList[i+3].sPageURL.IndexOf("?")>=0)
						sURL4 += "||nCompanyID="+nCompany.ToString()+"&ReturnUrl=../StatisticReport/CustomerReport/CustomerReportMain.aspx";
					else
						sURL4 += "?nCompanyID="+nCompany.ToString()+"&ReturnUrl=../StatisticReport/CustomerReport/CustomerReportMain.aspx";
					imgUrl4.NavigateUrl =sURL4;
					imgUrl4.ImageUrl = "../../images/report_normal1.gif";
					imgUrl4.Text = rSystemReportList[i+3].sReportName;
					tbcImage4.Controls.Add(imgUrl4);
					}
					tbrImageUrl.Cells.Add(tbcImage4);
					tbrCaption.Cells.Add(tbcCaption4);

					// A spacer row of one cell, 5 high and holding a non-breaking space, comes
					// before each group's image and caption rows.
					TableRow tbrhight = new TableRow();
					TableCell tbchight = new TableCell ();
					tbchight.Height = 5;
					tbchight.Text = "&nbsp;";
					tbrhight.Cells.Add(tbchight);
					tblCustomReport.Rows.Add(tbrhight);

					tblCustomReport.Rows.Add(tbrImageUrl);
					tblCustomReport.Rows.Add(tbrCaption);
				}	
			}
		}
		#endregion

	}
}
