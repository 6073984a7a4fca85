/*
 * Builds the project report menu: LoadSystemReport fetches the reports of the 项目报表 group for the
 * current company and project and lays them out four per row in tblCustomReport. Each report is a
 * linked image that opens it through OperatorMain.aspx, with a ReturnUrl pointing back here. The
 * table is rebuilt on every load, postbacks included. On the first load only, the user's report
 * history file is also handed to ReportMng for deletion. Company and project IDs come from the
 * query or form first, then from the session, else stay -1.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Log;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
namespace CALDETEC.Web.StatisticReport.ProjectReport
{
	/// <summary>
	/// ProjectReportMain 的摘要说明。
	/// </summary>
	public class ProjectReportMain : PageBase 
	{

        protected System.Web.UI.WebControls.Table tblCustomReport;
        #region  Web 窗体设计器生成的代码
        //该调用是 Web 窗体设计器所必需的。
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
        /// <summary>
        /// LoadSystemReport runs before the postback check because rows added in code are not kept
        /// across postbacks and must be rebuilt each time.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
            LoadSystemReport("项目报表");
			if(!IsPostBack)
			{
				// The file sits two folders above this page and is named after the user ID, e.g.
				// user 12 gives 12.xml, so each user has a separate file.
				string filepath = Server.MapPath("../../" + nGetUserID().ToString()  + ".xml"); 
				ReportMng reportmng = new ReportMng();
				//将该文件删除
                reportmng.DeleteAllHistoryUrl(filepath); 
			}
		}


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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// 加载系统报表
        /// </summary>
        /// <param name="sGroupName"></param>
        protected void LoadSystemReport(string sGroupName)
        {
			// -1 is kept when neither the request nor the session holds the ID; int.Parse throws
			// on a value that is not a whole number.
			int nCompanyID = -1;
			int nProjectID = -1;
			if( Request.Params["nCompanyID"] != null )
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else if( Session["nCompanyID"]!= null )
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			if(Request.Params["nProjectID"] != null)
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else if(Session["nProjectID"] != null)
				nProjectID = int.Parse(Session["nProjectID"].ToString());

			CALDETEC.DataAccess.SystemReportDB sysRpt = new CALDETEC.DataAccess.SystemReportDB();
			// A null result leaves the table empty; otherwise every element is used in order.
			CALDETEC.Common.Data.SystemReportDetail[] oSysRptDetail = sysRpt.GetSystemReportInfo(nCompanyID,nProjectID,sGroupName);
			//构造table的标题栏
            tblCustomReport.BorderWidth = Unit.Parse("0px");
            tblCustomReport.Width = Unit.Parse("100%");
            // Leave the table for re-creation
            tblCustomReport.Rows.Clear();
			// The page code, ReportNavigatorProjectMain unless the request gives one, is written
			// into both the outer link and its ReturnUrl.
			string sPageCode = "ReportNavigatorProjectMain";
			if(Request.Params["sPageCode"] != null)
				sPageCode = Request.Params["sPageCode"].ToString();
			if(oSysRptDetail != null)
			{
				// Each pass handles four reports, indexes i to i+3; with 6 reports the passes
				// start at 0 and 4, and the second pass fills only the first two slots, leaving
				// the last two cells without text or link.
				for(int i = 0; i < oSysRptDetail.Length;i = i+4)
				{
					// Each group uses two rows: tableRow for the names and tableRow2 for the
					// linked images, filled column by column.
					TableRow tableRow = new TableRow();
					TableRow tableRow2 = new TableRow();
					TableCell cellSaleTitle = new TableCell();
					TableCell cellSale = new TableCell();
					TableCell cellfringeTitle = new TableCell();
					TableCell cellfringe = new TableCell();
					TableCell cellbare_houseTitle = new TableCell();
					TableCell cellbare_house = new TableCell();
					TableCell cellResSalerTitle = new TableCell();
					TableCell cellResSaler = new TableCell();
					
					cellSaleTitle.HorizontalAlign = HorizontalAlign.Center;
					cellSaleTitle.VerticalAlign = VerticalAlign.Middle;
					cellSaleTitle.Width = Unit.Parse("25%");
					cellSaleTitle.BorderColor = Color.Black;
					cellSaleTitle.BorderWidth = Unit.Parse("0px");
					// Title cells are fixed at 30 units high and a quarter of the table width,
					// with no visible border.
					cellSaleTitle.Height = Unit.Parse("30");
					cellSaleTitle.Text = oSysRptDetail[i].sReportName;
                    tableRow.Cells.Add(cellSaleTitle);

					cellSale.HorizontalAlign = HorizontalAlign.Center;
					HyperLink hlinkSale = new HyperLink();
					// Control IDs use the report's nID, so they stay unique as long as the report
					// IDs are.
					hlinkSale.ID = "report_" + oSysRptDetail[i].nID.ToString();
					// The report page is reached through OperatorMain.aspx, which gets the page
					// code and the report's path under StatisticReport in ShowUrl.
					String surl = "../../Include/OperatorMain.aspx?sPageCode="+sPageCode+"&ShowUrl=../StatisticReport/";
					surl = surl+oSysRptDetail[i].sPageURL; 
					// Parameters inside ShowUrl are joined with || rather than &, since a literal
					// & would end ShowUrl and start a new parameter of the outer query; only
					// &ReturnUrl splits it. If sPageURL already has '?', the IDs are appended with
					// ||, otherwise a '?' starts them, e.g. A.aspx becomes
					// A.aspx?nCompanyID=5||nProjectID=7.
					if(oSysRptDetail[i].sPageURL.IndexOf("?") >= 0)
						surl =  surl+"||nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString()+"&ReturnUrl=../StatisticReport/ProjectReport/ProjectReportMain.aspx?"+"sPageCode="+sPageCode+"||nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString() ;
					else
						surl = surl+"?nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString()+"&ReturnUrl=../StatisticReport/ProjectReport/ProjectReportMain.aspx?"+"sPageCode="+sPageCode+"||nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString(); 
					hlinkSale.NavigateUrl = surl;
					// The first column uses report_normal.gif and the other three use
					// report_normal1.gif.
					hlinkSale.ImageUrl = "../../images/report_normal.gif";
					hlinkSale.Text = oSysRptDetail[i].sReportName;
					cellSale.Controls.Add(hlinkSale);
					tableRow2.Cells.Add(cellSale);

					cellfringeTitle.VerticalAlign = VerticalAlign.Middle;
					cellfringeTitle.HorizontalAlign = HorizontalAlign.Center;
					cellfringeTitle.BorderColor = Color.Black;
					cellfringeTitle.BorderWidth = Unit.Parse("0px");
					cellfringeTitle.Width = Unit.Parse("25%");
					cellfringeTitle.Height = Unit.Parse("30");
					// Slots 2 to 4 repeat the same URL building, with a different image, only when
					// a report exists for that index; the title and link cells are still added
					// either way, so every row keeps four columns of 25%.
					if(i+1 < oSysRptDetail.Length)
					{
					cellfringeTitle.Text = oSysRptDetail[i+1].sReportName;
					tableRow.Cells.Add(cellfringeTitle);

					cellfringe.HorizontalAlign = HorizontalAlign.Center;
						hlinkSale = new HyperLink();
						hlinkSale.ID = "report_" + oSysRptDetail[i+1].nID.ToString();
						surl = "../../Include/OperatorMain.aspx?sPageCode="+sPageCode+"&ShowUrl=../StatisticReport/";
						surl = surl+oSysRptDetail[i+1].sPageURL; 
						if(oSysRptDetail[i+1].sPageURL.IndexOf("?") >= 0)
							surl =  surl+"||nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString()+"&ReturnUrl=../StatisticReport/ProjectReport/ProjectReportMain.aspx?"+"sPageCode="+sPageCode+"||nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString() ;
						else
							surl = surl+"?nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString()+"&ReturnUrl=../StatisticReport/ProjectReport/ProjectReportMain.aspx?"+"sPageCode="+sPageCode+"||nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString(); 
						hlinkSale.NavigateUrl = surl;
						hlinkSale.ImageUrl = "../../images/report_normal1.gif";
						hlinkSale.Text = oSysRptDetail[i+1].sReportName;
						cellfringe.Controls.Add(hlinkSale);
					}
					tableRow2.Cells.Add(cellfringe);
					tableRow.Cells.Add(cellfringeTitle);
					
					cellbare_houseTitle.VerticalAlign = VerticalAlign.Middle;
					cellbare_houseTitle.HorizontalAlign = HorizontalAlign.Center;
					cellbare_houseTitle.BorderColor = Color.Black;
					cellbare_houseTitle.BorderWidth = Unit.Parse("0px");
					cellbare_houseTitle.Width = Unit.Parse("25%");
					cellbare_houseTitle.Height = Unit.Parse("30");
					if( i +2 < oSysRptDetail.Length )
				    {	
						cellbare_houseTitle.Text = oSysRptDetail[i+2].sReportName;
						tableRow.Cells.Add(cellbare_houseTitle);

						cellbare_house.HorizontalAlign = HorizontalAlign.Center;
						hlinkSale = new HyperLink();
						hlinkSale.ID = "report_" + oSysRptDetail[i+2].nID.ToString();
						surl = "../../Include/OperatorMain.aspx?sPageCode="+sPageCode+"&ShowUrl=../StatisticReport/";
						surl = surl+oSysRptDetail[i+2].sPageURL; 
						if(oSysRptDetail[i+2].sPageURL.IndexOf("?") >= 0)
							surl =  surl+"||nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString()+"&ReturnUrl=../StatisticReport/ProjectReport/ProjectReportMain.aspx?"+"sPageCode="+sPageCode+"||nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString() ;
						else
							surl = surl+"?nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString()+"&ReturnUrl=../StatisticReport/ProjectReport/ProjectReportMain.aspx?"+"sPageCode="+sPageCode+"||nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString(); 
						hlinkSale.NavigateUrl = surl;
						hlinkSale.ImageUrl = "../../images/report_normal1.gif";
						hlinkSale.Text = oSysRptDetail[i+2].sReportName;
						cellbare_house.Controls.Add(hlinkSale);
					}
					tableRow2.Cells.Add(cellbare_house);
					tableRow.Cells.Add(cellbare_houseTitle);
					
					cellResSalerTitle.VerticalAlign = VerticalAlign.Middle;
					cellResSalerTitle.HorizontalAlign = HorizontalAlign.Center;
					cellResSalerTitle.BorderColor = Color.Black;
					cellResSalerTitle.BorderWidth = Unit.Parse("0px");
					cellResSalerTitle.Width = Unit.Parse("25%");
					cellResSalerTitle.Height = Unit.Parse("30");
					if( i +3 < oSysRptDetail.Length )
					{	
						cellResSalerTitle.Text = oSysRptDetail[i+3].sReportName;
						tableRow.Cells.Add(cellResSalerTitle);

						cellResSaler.HorizontalAlign = HorizontalAlign.Center;
						hlinkSale = new HyperLink();
						hlinkSale.ID = "report_" + oSysRptDetail[i+3].nID.ToString();
						surl = "../../Include/OperatorMain.aspx?sPageCode="+sPageCode+"&ShowUrl=../StatisticReport/";
						surl = surl+oSysRptDetail[i+3].sPageURL; 
						if(oSysRptDetail[i+3].sPageURL.IndexOf("?") >= 0)
							surl =  surl+"||nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString()+"&ReturnUrl=../StatisticReport/ProjectReport/ProjectReportMain.aspx?"+"sPageCode="+sPageCode+"||nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString() ;
						else
							surl = surl+"?nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString()+"&ReturnUrl=../StatisticReport/ProjectReport/ProjectReportMain.aspx?"+"sPageCode="+sPageCode+"||nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString(); 
						hlinkSale.NavigateUrl = surl;
						hlinkSale.ImageUrl = "../../images/report_normal1.gif";
						hlinkSale.Text = oSysRptDetail[i+3].sReportName;
						cellResSaler.Controls.Add(hlinkSale);
					}
					tableRow2.Cells.Add(cellResSaler);
					tableRow.Cells.Add(cellResSalerTitle);
					// A spacer row of height 5 holding a non-breaking space separates each group
					// from the one above.
					TableRow tableRow3 = new TableRow();
					TableCell cellSpace = new TableCell();
					cellSpace.Height = Unit.Parse("5");
					cellSpace.Text = "&nbsp;";
					tableRow3.Cells.Add(cellSpace);
					tblCustomReport.Rows.Add(tableRow3);
					
					// Rows are added in the order spacer, links, names, so each group shows its
					// images above their names.
					tblCustomReport.Rows.Add(tableRow2);
					tblCustomReport.Rows.Add(tableRow);
				}
			}
		}
	}
}
