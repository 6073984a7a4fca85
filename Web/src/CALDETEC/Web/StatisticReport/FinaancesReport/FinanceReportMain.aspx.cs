/*
 * Builds an ASP.NET page that lists the finance-group system reports for the company and project
 * stored in session, as a grid of linked report icons with their names. Page_Load calls
 * LoadSystemReport on every request, and on the first request only it also passes a per-user XML
 * path to ReportMng.DeleteAllHistoryUrl. LoadSystemReport fills tblCustomReport four reports per
 * group: a spacer row, a row of image links, then a row of report names.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.StatisticReport.FinaancesReport
{
	/// <summary>
	/// Page class, wired to Page_Load through InitializeComponent, which OnInit calls before
	/// base.OnInit.
	/// </summary>
	public class FinanceReportMain : PageBase
	{
		/// <summary>
		/// Emptied and refilled by LoadSystemReport on each request, so its rows come from the code
		/// and not from earlier markup.
		/// </summary>
		protected System.Web.UI.WebControls.Table tblCustomReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		#region 删除列表
		/// <summary>
		/// The report grid is rebuilt on postbacks too, while the history cleanup runs only on the
		/// first GET.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			LoadSystemReport("财务报表");

			if (!IsPostBack)
			{
                // The XML file is named after the current user ID and resolved two directory
                // levels above this page, so each user has a separate history file.
                string xmlPath = Server.MapPath("../../" + this.nGetUserID().ToString() + ".xml");
				ReportMng logic = new ReportMng();

				logic.DeleteAllHistoryUrl(xmlPath);
			}
		}

		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

            // Runs after base.OnInit, so base initialisation has finished before the shared
            // CALDETEC page setup is applied.
            base.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary> 
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#region 加载报表列表
		/// <summary>
		/// Queries reports for sGroupName and lays them out in groups of four; with 6 reports the
		/// loop runs for i=0 (reports 0–3) and i=4 (reports 4 and 5), adding three rows each time,
		/// 6 rows in all.
		/// </summary>
		protected void LoadSystemReport(string sGroupName)
		{
			#region parameter definition
			// -1 is passed to the query whenever the session holds no value; a non-numeric session
			// value makes int.Parse throw.
			int nCompanyID = -1;
			int nProjectID = -1;
			#endregion

			#region 获取报表列表
			if (Session["nCompanyID"] != null)
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());

			if (Session["nProjectID"] != null)
				nProjectID = int.Parse(Session["nProjectID"].ToString());

			SystemReportDB ReportDB = new SystemReportDB();

			CALDETEC.Common.Data.SystemReportDetail[] objSystemReports = ReportDB.GetSystemReportInfo(nCompanyID ,nProjectID,sGroupName);
			#endregion

			#region 构建页面列表
			tblCustomReport.BorderWidth = Unit.Parse("0");
			tblCustomReport.Width = Unit.Parse("100%");

			// Clearing is required because this method runs on every request.
			tblCustomReport.Rows.Clear();

			// When the query returns null the table stays empty; an empty array gives the same
			// result because the loop body never runs.
			if (objSystemReports != null)
			{
				int i;
				for (i = 0; i < objSystemReports.Length; i = i + 4)
				{				
					//创建职行
					TableRow oTrInfo = new TableRow();
					TableRow oTrReport = new TableRow();

					TableCell oCell = new TableCell();
					TableCell oCellCaption2 = new TableCell();
					TableCell oCellReportCaption = new TableCell();
					TableCell oCellCaption4 = new TableCell();
					TableCell oCellReport = new TableCell();
					TableCell oCellReport2 = new TableCell();
					TableCell oCellReport3 = new TableCell();
					TableCell oCellReport4 = new TableCell();

					//顯示Report訊息
					oCell.HorizontalAlign = HorizontalAlign.Center;
					oCell.VerticalAlign = VerticalAlign.Middle;
					oCell.Width = Unit.Parse("25%");
					oCell.BorderColor = Color.Black;
					oCell.BorderWidth = Unit.Parse("0");
					oCell.Height = Unit.Parse("30");
					oCell.Text = objSystemReports[i].sReportName;	
					oTrInfo.Cells.Add(oCell);

					oCellReport.HorizontalAlign = HorizontalAlign.Center;

					HyperLink hlReport = new HyperLink();
					// Control IDs are taken from nID, so they are unique only when report IDs are
					// distinct.
					hlReport.ID  = "report_" + objSystemReports[i].nID.ToString();

					string myUrl = "../../Include/OperatorMain.aspx?sPageCode=FinanceReportMain&ShowUrl=../StatisticReport/";	
					myUrl +=objSystemReports[i].sPageURL;

					// When the report URL already has a query string, "||" joins the extra
					// parameters instead of "?"; for example "A.aspx?x=1" becomes
					// "A.aspx?x=1||nCompanyID=5&ReturnUrl=...", and "A.aspx" becomes
					// "A.aspx?nCompanyID=5&ReturnUrl=...".
					if (objSystemReports[i].sPageURL.IndexOf("?") >= 0)
						myUrl = myUrl + "||nCompanyID=" + nCompanyID.ToString() + "&ReturnUrl=../StatisticReport/FinaancesReport/FinanceReportMain.aspx";
					else
						myUrl = myUrl + "?nCompanyID=" + nCompanyID.ToString() + "&ReturnUrl=../StatisticReport/FinaancesReport/FinanceReportMain.aspx";

					hlReport.NavigateUrl = myUrl;
					// Only the first report in each group uses report_normal.gif; the other three
					// slots use report_normal1.gif.
					hlReport.ImageUrl = "../../images/report_normal.gif";
					hlReport.Text = objSystemReports[i].sReportName;
					oCellReport.Controls.Add(hlReport);

					oTrReport.Cells.Add(oCellReport);
					//增加一个行内容

					oCellCaption2.VerticalAlign = VerticalAlign.Middle;
					oCellCaption2.HorizontalAlign = HorizontalAlign.Center;
					oCellCaption2.BorderColor = Color.Black;
					oCellCaption2.BorderWidth = Unit.Parse("0");
					oCellCaption2.Width = Unit.Parse("25%");
					oCellCaption2.Height = Unit.Parse("30");

					// In a final group with fewer than four reports, the slots past the array end
					// keep empty link cells that still take 25% width, so the columns stay
					// aligned.
					if ((i+1) < objSystemReports.Length)
					{
						//顯示Report訊息
						oCellCaption2.Text = objSystemReports[i + 1].sReportName;
						oTrInfo.Cells.Add(oCellCaption2);

						oCellReport2.HorizontalAlign = HorizontalAlign.Center;

						hlReport  = new HyperLink();
						hlReport.ID = "report_" + objSystemReports[i + 1].nID.ToString();

						myUrl = "../../Include/OperatorMain.aspx?sPageCode=FinanceReportMain&ShowUrl=../StatisticReport/";	
						myUrl +=objSystemReports[i + 1].sPageURL;

						if (objSystemReports[i + 1].sPageURL.IndexOf("?") >= 0)
							myUrl = myUrl + "||nCompanyID=" + nCompanyID.ToString() + "&ReturnUrl=../StatisticReport/FinaancesReport/FinanceReportMain.aspx";
						else
							myUrl = myUrl + "?nCompanyID=" + nCompanyID.ToString() + "&ReturnUrl=../StatisticReport/FinaancesReport/FinanceReportMain.aspx";

						hlReport.NavigateUrl = myUrl;
						hlReport.ImageUrl = "../../images/report_normal1.gif";
						hlReport.Text = objSystemReports[i + 1].sReportName;
						oCellReport2.Controls.Add(hlReport);
					}

					//增加一个行内容
					oTrReport.Cells.Add(oCellReport2);
					// The caption cell is still placed in the name row when the slot is empty, so
					// the name row lines up with the link row.
					oTrInfo.Cells.Add(oCellCaption2);

					oCellReportCaption.VerticalAlign = VerticalAlign.Middle;
					oCellReportCaption.HorizontalAlign = HorizontalAlign.Center;
					oCellReportCaption.BorderColor = Color.Black;
					oCellReportCaption.BorderWidth = Unit.Parse("0");
					oCellReportCaption.Width = Unit.Parse("25%");
					oCellReportCaption.Height = Unit.Parse("30");

					if ((i+2) < objSystemReports.Length)
					{
						//顯示Report訊息
						oCellReportCaption.Text = objSystemReports[i + 2].sReportName;		
						oTrInfo.Cells.Add(oCellReportCaption);

						oCellReport3.HorizontalAlign = HorizontalAlign.Center;

						hlReport = new HyperLink();
						hlReport.ID = "report_" + objSystemReports[i + 2].nID.ToString();

						myUrl = "../../Include/OperatorMain.aspx?sPageCode=FinanceReportMain&ShowUrl=../StatisticReport/";	
						myUrl +=objSystemReports[i + 2].sPageURL;

						if (objSystemReports[i + 2].sPageURL.IndexOf("?") >= 0)
							myUrl = myUrl + "||nCompanyID=" + nCompanyID.ToString() + "&ReturnUrl=../StatisticReport/FinaancesReport/FinanceReportMain.aspx";
						else
							myUrl = myUrl + "?nCompanyID=" + nCompanyID.ToString() + "&ReturnUrl=../StatisticReport/FinaancesReport/FinanceReportMain.aspx";

						hlReport.NavigateUrl = myUrl;
						hlReport.ImageUrl = "../../images/report_normal1.gif";
						hlReport.Text = objSystemReports[i + 2].sReportName;
						oCellReport3.Controls.Add(hlReport);
					}

					//增加一个行内容
					oTrReport.Cells.Add(oCellReport3);
					oTrInfo.Cells.Add(oCellReportCaption);

					oCellCaption4.VerticalAlign = VerticalAlign.Middle;
					oCellCaption4.HorizontalAlign = HorizontalAlign.Center;
					oCellCaption4.BorderColor = Color.Black;
					oCellCaption4.BorderWidth = Unit.Parse("0");
					oCellCaption4.Width = Unit.Parse("25%");
					oCellCaption4.Height = Unit.Parse("30");

					if ((i+3) < objSystemReports.Length)
					{
						//顯示Report訊息
						oCellCaption4.Text = objSystemReports[i + 3].sReportName;
						oTrInfo.Cells.Add(oCellCaption4);

						oCellReport4.HorizontalAlign = HorizontalAlign.Center;
						hlReport  = new HyperLink();
						hlReport.ID = "report_" + objSystemReports[i + 3].nID.ToString();

						myUrl = "../../Include/OperatorMain.aspx?sPageCode=FinanceReportMain&ShowUrl=../StatisticReport/";	
						myUrl +=objSystemReports[i + 3].sPageURL;

						if (objSystemReports[i + 3].sPageURL.IndexOf("?") >= 0)
							myUrl = myUrl + "||nCompanyID=" + nCompanyID.ToString() + "&ReturnUrl=../StatisticReport/FinaancesReport/FinanceReportMain.aspx";
						else
							myUrl = myUrl + "?nCompanyID=" + nCompanyID.ToString() + "&ReturnUrl=../StatisticReport/FinaancesReport/FinanceReportMain.aspx";

						hlReport.NavigateUrl = myUrl;
						hlReport.ImageUrl = "../../images/report_normal1.gif";
						hlReport.Text = objSystemReports[i + 3].sReportName;
						oCellReport4.Controls.Add(hlReport);
					}

					//增加一个行内容
					oTrReport.Cells.Add(oCellReport4);
					oTrInfo.Cells.Add(oCellCaption4);

					// The 5-unit spacer row separates one group of four from the next.
					TableRow oTrSpace = new TableRow();
					TableCell oTcSpace = new TableCell();
					oTcSpace.Height = Unit.Parse("5");
					oTcSpace.Text = "&nbsp;";
					oTrSpace.Cells.Add(oTcSpace);
					tblCustomReport.Rows.Add(oTrSpace);

					// Links are added before names, so each report name appears below its icon.
					tblCustomReport.Rows.Add(oTrReport);
					tblCustomReport.Rows.Add(oTrInfo);
				}
			}
			#endregion			
		}
    #endregion

		#endregion
	}
}
