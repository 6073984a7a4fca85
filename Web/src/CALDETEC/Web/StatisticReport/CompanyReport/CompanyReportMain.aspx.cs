/*
 * Builds a navigation page that lists the reports of one report group as image links, four to a
 * row. LoadSystemReport looks up the reports for the company and project taken from the request or
 * session, then rebuilds tblCustomReport. It runs on every request, because controls added in code
 * are not kept across postbacks. Each link opens OperatorMain.aspx, which receives the report page
 * in ShowUrl and a way back to this page in ReturnUrl. On the first load Page_Load also has
 * ReportMng clear the user's saved history URLs.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;



namespace CALDETEC.Web.StatisticReport.CompanyReport
{
	public class CompanyReportMain : PageBase
	{
		/// <summary>
		/// Filled entirely in code by LoadSystemReport; rows declared in markup are cleared each
		/// time it runs.
		/// </summary>
		protected System.Web.UI.WebControls.Table tblCustomReport;

		#region 页面控件定义 
		protected HtmlGenericControl DivSaleData;
		#endregion

		#region Web 窗体设计器生成的代码

        private void Page_Load(object sender, System.EventArgs e)
        {

            // Called before the IsPostBack check so the links are recreated on postbacks too;
            // dynamically added controls must be rebuilt on every request.
            LoadSystemReport("分公司报表");

            //每次登陆时清除上次运行代码保存的历史参数
            if (!Page.IsPostBack)
            {
                // The per-user file is named after the user ID and sits two folders up; user 12
                // gives "../../12.xml", mapped to a physical path.
                string path = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
                ReportMng mng = new ReportMng();
                // Runs only on the first load of this page, not on its postbacks.
                mng.DeleteAllHistoryUrl(path);
            }

        }
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            // Runs after base.OnInit, with the Load handler already attached by
            // InitializeComponent.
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
        //静态生成报表导航
        protected void LoadSystemReport(string sGroupName)
        {
            // -1 is what GetSystemReportInfo receives when neither the request nor the session
            // supplies an ID.
            int nCompanyID = -1;
            int nProjectID = -1;

            // The request parameter takes priority over the session; either value must parse as an
            // integer or int.Parse throws.
            if (Request.Params["nCompanyID"] != null)
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            else if (Session["nCompanyID"] != null)
                nCompanyID = int.Parse(Session["nCompanyID"].ToString());

            // The project ID has no request override and comes only from the session.
            if (Session["nProjectID"] != null)
                nProjectID = int.Parse(Session["nProjectID"].ToString());

            //查找报表信息
            SystemReportDB systemReportDB = new SystemReportDB();
            // A null result skips the loop below, leaving the table empty after Rows.Clear.
            SystemReportDetail[] detaillist = systemReportDB.GetSystemReportInfo(nCompanyID, nProjectID, sGroupName);

            //初始化报表
            tblCustomReport.BorderWidth = 0;
            tblCustomReport.Width = Unit.Parse("100%");
            // Removes any rows declared in markup, so the table holds only the rows generated
            // here.
            tblCustomReport.Rows.Clear();

            // This default is replaced by the sPageCode request parameter. It is passed on to
            // OperatorMain.aspx and repeated inside each ReturnUrl.
            string sPageCode = "ReportNavigatorMain";
            if (Request.Params["sPageCode"] != null)
            {
                sPageCode = Request.Params["sPageCode"].ToString();
            }

            //自定义报表
            if (detaillist != null)
            {
                // Each pass covers up to four reports, at indices i to i+3, and adds three rows: a
                // spacer, the link row and the name row. With 6 reports the passes are i=0
                // (reports 0–3) and i=4 (reports 4 and 5, with the third and fourth cells left
                // empty).
                for (int i = 0; i < detaillist.Length; i += 4)
                {
                    TableRow tblHRowTitle = new TableRow();
                    TableRow tblHRow = new TableRow();
                    TableCell tblHCellTitle1 = new TableCell();
                    TableCell tblHCellTitle2 = new TableCell();
                    TableCell tblHCellTitle3 = new TableCell();
                    TableCell tblHCellTitle4 = new TableCell();
                    TableCell tblHCell1 = new TableCell();
                    TableCell tblHCell2 = new TableCell();
                    TableCell tblHCell3 = new TableCell();
                    TableCell tblHCell4 = new TableCell();
                    tblHCellTitle1.HorizontalAlign = HorizontalAlign.Center;
                    tblHCellTitle1.VerticalAlign = VerticalAlign.Middle;
                    // Every cell is 25% wide, so four cells fill the 100%-wide table.
                    tblHCellTitle1.Width = Unit.Parse("25%");
                    tblHCellTitle1.BorderColor = Color.Black;
                    tblHCellTitle1.BorderWidth = 0;
                    tblHCellTitle1.Height = 30;
                    tblHCellTitle1.Text = detaillist[i].sReportName;
                    tblHRowTitle.Cells.Add(tblHCellTitle1);
                    tblHCell1.HorizontalAlign = HorizontalAlign.Center;

                    HyperLink link1 = new HyperLink();
                    // The ID is built from the report's nID, so nID values must be unique within
                    // the list to keep control IDs unique on the page.
                    link1.ID = "report_" + detaillist[i].nID.ToString();
                    // ShowUrl carries the report page path relative to ../StatisticReport/.
                    string sURL = "../../Include/OperatorMain.aspx?sPageCode=" + sPageCode + "&ShowUrl=../StatisticReport/";
                    sURL = sURL + detaillist[i].sPageURL;

                    // If the stored URL already has a query string, the company ID is joined with
                    // "||" instead of "?". Parameters inside the ShowUrl and ReturnUrl values are
                    // also joined with "||", never "&", so "&" only separates the parameters of
                    // OperatorMain.aspx itself. Example: page X.aspx, company 5, code R gives
                    // ...&ShowUrl=../StatisticReport/X.aspx?nCompanyID=5&ReturnUrl=../StatisticReport/CompanyReport/CompanyReportMain.aspx?sPageCode=R||nCompanyID=5.
                    if (detaillist[i].sPageURL.IndexOf("?") >= 0)
                    {
                        sURL = sURL + "||nCompanyID=" + nCompanyID.ToString()
                                + "&ReturnUrl=../StatisticReport/CompanyReport/CompanyReportMain.aspx?sPageCode="
                                + sPageCode + "||nCompanyID=" + nCompanyID.ToString();
                    }
                    else
                    {
                        sURL = sURL + "?nCompanyID=" + nCompanyID.ToString()
                                + "&ReturnUrl=../StatisticReport/CompanyReport/CompanyReportMain.aspx?sPageCode="
                                + sPageCode + "||nCompanyID=" + nCompanyID.ToString();

                    }


                    link1.NavigateUrl = sURL;
                    // Only the first cell of each row uses report_normal.gif; cells two to four
                    // use report_normal1.gif.
                    link1.ImageUrl = "../../images/report_normal.gif";
                    // With ImageUrl set, the HyperLink shows the image and uses Text as its
                    // alternate text, so the visible name comes from the title cell in the row
                    // below.
                    link1.Text = detaillist[i].sReportName;
                    tblHCell1.Controls.Add(link1);

                    tblHRow.Cells.Add(tblHCell1);
                    tblHCellTitle2.VerticalAlign = VerticalAlign.Middle;
                    tblHCellTitle2.HorizontalAlign = HorizontalAlign.Center;
                    tblHCellTitle2.BorderColor = Color.Black;
                    tblHCellTitle2.BorderWidth = 0;
                    tblHCellTitle2.Width = Unit.Parse("25%");
                    tblHCellTitle2.Height = 30;

                    // The second slot is filled only when the list reaches index i + 1; its cells
                    // are added either way.
                    if (i + 1 < detaillist.Length)
                    {
                        tblHCellTitle2.Text = detaillist[i + 1].sReportName;
                        tblHRowTitle.Cells.Add(tblHCellTitle2);
                        tblHCell2.HorizontalAlign = HorizontalAlign.Center;

                        link1 = new HyperLink();
                        link1.ID = "report_" + detaillist[i + 1].nID.ToString();
                        sURL = "../../Include/OperatorMain.aspx?sPageCode=" + sPageCode + "&ShowUrl=../StatisticReport/";
                        sURL = sURL + detaillist[i + 1].sPageURL;

                        if (detaillist[i + 1].sPageURL.IndexOf("?") >= 0)
                        {
                            sURL = sURL + "||nCompanyID=" + nCompanyID.ToString()
                                    + "&ReturnUrl=../StatisticReport/CompanyReport/CompanyReportMain.aspx?sPageCode="
                                    + sPageCode + "||nCompanyID=" + nCompanyID.ToString();
                        }
                        else
                        {
                            sURL = sURL + "?nCompanyID=" + nCompanyID.ToString()
                                       + "&ReturnUrl=../StatisticReport/CompanyReport/CompanyReportMain.aspx?sPageCode="
                                       + sPageCode + "||nCompanyID=" + nCompanyID.ToString();
                        }

                        link1.NavigateUrl = sURL;
                        link1.ImageUrl = "../../images/report_normal1.gif";
                        link1.Text = detaillist[i + 1].sReportName;
                        tblHCell2.Controls.Add(link1);
                    }
                    // tblHCell2 is added even when empty, so every row keeps four 25% cells.
                    tblHRow.Cells.Add(tblHCell2);
                    tblHRowTitle.Cells.Add(tblHCellTitle2);

                    tblHCellTitle3.VerticalAlign = VerticalAlign.Middle;
                    tblHCellTitle3.HorizontalAlign = HorizontalAlign.Center;
                    tblHCellTitle3.BorderColor = Color.Black;
                    tblHCellTitle3.BorderWidth = 0;
                    tblHCellTitle3.Width = Unit.Parse("25%");
                    tblHCellTitle3.Height = 30;
                    // The third slot follows the same URL rules, using index i + 2.
                    if (i + 2 < detaillist.Length)
                    {
                        tblHCellTitle3.Text = detaillist[i + 2].sReportName;
                        tblHRowTitle.Cells.Add(tblHCellTitle3);
                        tblHCell3.HorizontalAlign = HorizontalAlign.Center;

                        link1 = new HyperLink();
                        link1.ID = "report_" + detaillist[i + 2].nID.ToString();
                        sURL = "../../Include/OperatorMain.aspx?sPageCode=" + sPageCode + "&ShowUrl=../StatisticReport/";
                        sURL = sURL + detaillist[i + 2].sPageURL;

                        if (detaillist[i + 2].sPageURL.IndexOf("?") >= 0)
                        {
                            sURL = sURL + "||nCompanyID=" + nCompanyID.ToString()
                                    + "&ReturnUrl=../StatisticReport/CompanyReport/CompanyReportMain.aspx?sPageCode="
                                    + sPageCode + "||nCompanyID=" + nCompanyID.ToString();
                        }
                        else
                        {
                            sURL = sURL + "?nCompanyID=" + nCompanyID.ToString()
                                    + "&ReturnUrl=../StatisticReport/CompanyReport/CompanyReportMain.aspx?sPageCode="
                                    + sPageCode + "||nCompanyID=" + nCompanyID.ToString();

                        }

                        link1.NavigateUrl = sURL;
                        link1.ImageUrl = "../../images/report_normal1.gif";
                        link1.Text = detaillist[i + 2].sReportName;
                        tblHCell3.Controls.Add(link1);
                    }
                    // Added empty when there is no report at i + 2.
                    tblHRow.Cells.Add(tblHCell3);
                    tblHRowTitle.Cells.Add(tblHCellTitle3);

                    tblHCellTitle4.VerticalAlign = VerticalAlign.Middle;
                    tblHCellTitle4.HorizontalAlign = HorizontalAlign.Center;
                    tblHCellTitle4.BorderColor = Color.Black;
                    tblHCellTitle4.BorderWidth = 0;
                    tblHCellTitle4.Width = Unit.Parse("25%");
                    tblHCellTitle4.Height = 30;
                    // The fourth slot is built the same way, using index i + 3.
                    if (i + 3 < detaillist.Length)
                    {
                        tblHCellTitle4.Text = detaillist[i + 3].sReportName;
                        tblHRowTitle.Cells.Add(tblHCellTitle4);
                        tblHCell4.HorizontalAlign = HorizontalAlign.Center;

                        link1 = new HyperLink();
                        link1.ID = "report_" + detaillist[i + 3].nID.ToString();
                        sURL = "../../Include/OperatorMain.aspx?sPageCode=" + sPageCode + "&ShowUrl=../StatisticReport/";
                        sURL = sURL + detaillist[i + 3].sPageURL;

                        if (detaillist[i + 3].sPageURL.IndexOf("?") >= 0)
                        {
                            sURL = sURL + "||nCompanyID=" + nCompanyID.ToString()
                                    + "&ReturnUrl=../StatisticReport/CompanyReport/CompanyReportMain.aspx?sPageCode="
                                    + sPageCode + "||nCompanyID=" + nCompanyID.ToString();
                        }
                        else
                        {
                            sURL = sURL + "?nCompanyID=" + nCompanyID.ToString()
                                    + "&ReturnUrl=../StatisticReport/CompanyReport/CompanyReportMain.aspx?sPageCode="
                                    + sPageCode + "||nCompanyID=" + nCompanyID.ToString();

                        }

                        link1.NavigateUrl = sURL;
                        link1.ImageUrl = "../../images/report_normal1.gif";
                        link1.Text = detaillist[i + 3].sReportName;
                        tblHCell4.Controls.Add(link1);
                    }
                    // Added empty when there is no report at i + 3.
                    tblHRow.Cells.Add(tblHCell4);
                    tblHRowTitle.Cells.Add(tblHCellTitle4);

                    TableRow tblVRowBlank = new TableRow();
                    TableCell tblVCellBlank = new TableCell();
                    // An int Height is in pixels, so the spacer is a 5-pixel row holding a
                    // non-breaking space so it still renders.
                    tblVCellBlank.Height = 5;
                    tblVCellBlank.Text = "&nbsp;";
                    tblVRowBlank.Cells.Add(tblVCellBlank);

                    // Rows go in the order spacer, links, then names, so each name sits under its
                    // link.
                    tblCustomReport.Rows.Add(tblVRowBlank);
                    tblCustomReport.Rows.Add(tblHRow);
                    tblCustomReport.Rows.Add(tblHRowTitle);
                }
            }
        }

    }
}
