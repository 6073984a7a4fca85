/*
 * Lists the report templates that have a fixed report code as link buttons, two per table row, and
 * opens a preview window for the one clicked. LoadCustomReport limits the template query to the
 * current user's projects and gives each link the ID "report_" plus the template id. OnClick
 * splits that ID to get the id back, loads the template master and its detail fields, and packs
 * them into a query string. It then writes a script that opens CustomDesignPerview.aspx. OnInit
 * runs CALDETEC_PageInit after the designer setup.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;


namespace Sales.StatisticReport
{
	/// <summary>
	/// SpecialAction 的摘要说明。
	/// </summary>
	public class SpecialAction : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Table tblCustomReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.HtmlControls.HtmlForm SalesReportMain;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// This runs on every request, postbacks included, so the dynamic link buttons are
			// built again and ASP.NET can find the posted one and raise its Click.
			LoadCustomReport("客户事务");
		}
        /// <summary>
        /// 加载自定义报表
        /// </summary>
        /// <param name="ReportCode">报表编码</param>
        protected void LoadCustomReport(string ReportCode)
        {
            RptTemplateMasterDB rptTemplateMaster = new RptTemplateMasterDB();
            // The field names and condition strings pair up by position: nProjectID gets an IN
            // list of the user's projects, and sTemplateCode gets the code with quotes doubled. A
            // null code is treated as empty. For example, O'Neil becomes ='O''Neil'.
            RptTemplateMasterDetail[] CustomReportInfo = rptTemplateMaster.GetRptTemplateMasterInfo
                (new string[]
                   {"*"},
                   new string[]
                   {"nProjectID",
                    "sTemplateCode"},
                   new string[]
                   {" in (" +
                    new UsersDB().sGetUserProjects(this.nGetUserID())
                    + ")",
                    "='" + (ReportCode ?? "").Replace("'", "''") +"'"
                   });

            tblCustomReport.BorderWidth = 1;
            tblCustomReport.Width = Unit.Parse("100%");
            // Clearing first keeps a rebuild from adding the rows a second time.
            tblCustomReport.Rows.Clear();

            if (CustomReportInfo != null)
            {
                // Each row holds templates nCounts and nCounts+1. With 5 templates, the rows get
                // indices 0–1, 2–3 and 4, and the last right cell is left empty.
                for (int nCounts = 0; nCounts < CustomReportInfo.Length; nCounts += 2)
                {
                    TableRow tRow = new TableRow();

                    #region 加载第一列
                    TableCell tCell = new TableCell();
                    tCell.VerticalAlign = VerticalAlign.Middle;
                    tCell.HorizontalAlign = HorizontalAlign.Center;
                    tCell.Width = Unit.Parse("50%");
                    tCell.Height = Unit.Pixel(125);

                    LinkButton ldbReport = new LinkButton();

                    ldbReport.Click += new EventHandler(OnClick);
                    // OnClick splits this ID at '_' and reads part [1], so the ID must keep the
                    // form report_17.
                    ldbReport.ID = "report_" + CustomReportInfo[nCounts].nTemplateID.ToString();
                    // The name is HTML-encoded because LinkButton text is rendered as markup.
                    ldbReport.Text = HttpUtility.HtmlEncode(CustomReportInfo[nCounts].sTemplateName);
                    tCell.Controls.Add(ldbReport);

                    tRow.Cells.Add(tCell);
                    #endregion

                    #region 加载第二列

                    tCell = new TableCell();
                    tCell.VerticalAlign = VerticalAlign.Middle;
                    tCell.HorizontalAlign = HorizontalAlign.Center;
                    tCell.Width = Unit.Parse("50%");
                    tCell.Height = Unit.Pixel(125);

                    // This guards the odd last template. The empty cell is still added so the row
                    // keeps two 50% columns.
                    if (nCounts < CustomReportInfo.Length-1)
                    {
                        ldbReport = new LinkButton();

                        ldbReport.Click += new EventHandler(OnClick);
                        ldbReport.ID = "report_" + CustomReportInfo[nCounts+1].nTemplateID.ToString();
                        ldbReport.Text = HttpUtility.HtmlEncode(CustomReportInfo[nCounts+1].sTemplateName);
                        tCell.Controls.Add(ldbReport);
                    }
                    tRow.Cells.Add(tCell);

                    #endregion

                    tblCustomReport.Rows.Add(tRow);
                }
            }

        }


        protected void OnClick(object sender, EventArgs e)
        {
            // Only senders whose type name contains "LinkButton" are handled. Anything else does
            // nothing.
            if (sender.GetType().Name.IndexOf("LinkButton") >= 0)
            {
                string nTemplateID = ((LinkButton)sender).ID;

                string[] sReportID = nTemplateID.Split('_');

                RptTemplateMasterDetail rDetail;
                RptTemplateMasterDB rptTemplateMaster = new RptTemplateMasterDB();
                RptTemplateDetailDB rptTemplateDetail = new RptTemplateDetailDB();

                rDetail = rptTemplateMaster.GetRptTemplateMasterInfo(int.Parse(sReportID[1]));

                RptTemplateDetailDetail[] rTemplateDetail;
                // This selects the detail rows of this template whose nAreaType is 2.
                rTemplateDetail = rptTemplateDetail.GetRptTemplateDetailInfo
                    (new string[] { "*" },
                    new string[] { "nTemplateID",
                                    "nAreaType"},
                    new string[] { "=" + sReportID[1],
                                    "=2"});

                string sSqlField = "";
                if (rTemplateDetail != null)
                {
                    for (int index = 0; index < rTemplateDetail.Length; index++)
                    {
                        // Each field appends "^name^left^top", so the string starts with '^'. For
                        // example, A at (10,20) and B at (30,40) give "^A^10^20^B^30^40".
                        sSqlField = sSqlField + "^" + rTemplateDetail[index].sFieldName + "^" + rTemplateDetail[index].nLeftPosition.ToString() + "^" +
                            rTemplateDetail[index].nTopPosition.ToString();

                    }
                }

                Session["nProjectID"] = rDetail.nProjectID.ToString();

                string Url = "../CustomerDefineReport/CustomDesignPerview.aspx";

                Url = Url + "?nProjectID=" + rDetail.nProjectID.ToString();
                Url = Url + "&nObjectID=" + rDetail.nObjectID.ToString();
                Url = Url + "&nTemplateID=" + sReportID[1];
                Url = Url + "&nTopMargin=" + rDetail.nTopMargin.ToString();
                Url = Url + "&nBottomMargin=" + rDetail.nBottomMargin.ToString();
                Url = Url + "&nLeftMargin=" + rDetail.nLeftMargin.ToString();
                Url = Url + "&nRighMargin=" + rDetail.nRighMargin.ToString();
                Url = Url + "&nTemplateHeight=" + rDetail.nTemplateHeight.ToString();
                Url = Url + "&nTemplateWidth=" + rDetail.nTemplateWidth.ToString();
                Url = Url + "&nRowCounts=" + rDetail.nRowCounts.ToString();
                // The maximum page number is always passed as 1000.
                Url = Url + "&nMaxPageNo=" + "1000";
                Url = Url + "&sDefaultCondition=" + Server.UrlEncode(rDetail.sDefaultCondition);
                // Spaces become '~' before URL encoding.
                Url = Url + "&sComponentsList=" + Server.UrlEncode(sSqlField.Replace(" ", "~"));
                
                string sScriptEnd = "<script language='JavaScript'>";

                // The window is named PrintView, so later clicks load into that same named window.
                sScriptEnd = sScriptEnd + " window.open (\"" + Url + "\", \"PrintView\");";

                sScriptEnd = sScriptEnd + "</script>";

                TraceDebug.nWriteLog(4, "统计报表:界面层", "OnClick", sScriptEnd);
                // The script goes straight into the response output, so the browser opens the
                // preview when the postback page loads.
                Response.Write(sScriptEnd);
            }

        }


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			// CALDETEC_PageInit runs after the base init and before the Load event, where
			// Page_Load builds the table.
			base.OnInit(e);

            //初始化页面参数(所属项目\公司\角色列表)
            this.CALDETEC_PageInit(this);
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
	}
}
