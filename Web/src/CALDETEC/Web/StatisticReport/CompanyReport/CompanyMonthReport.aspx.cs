/*
 * Shows one company's sales report for a date range as a grid whose title and column headers
 * depend on the stat point picked in ddlStatPoint; the values 3, 4 and 7 each have their own
 * wording. On first load GetAndSetParameter sets the range from the first of the current month to
 * today. It then calls ParameterInit to set the labels and dgdDataBind to fetch rows through
 * SaleReportDB and bind them. The GO button repeats those two steps on postback. ItemCreated turns
 * the grid's pager item into a grouped header row, and the Excel button exports the grid under a
 * title built from the labels the last ParameterInit left.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.StatisticReport.CompanyReport
{
	public class CompanyMonthReport : PageBase
	{
	    #region "页面控件定义"
			protected System.Web.UI.WebControls.Label lblStatPoint;
			protected System.Web.UI.WebControls.DropDownList ddlStatPoint;
			protected System.Web.UI.WebControls.Label lblStatContact;
			protected System.Web.UI.WebControls.TextBox txtdtBeginDate;
			protected System.Web.UI.WebControls.TextBox txtEndDate;
			protected System.Web.UI.WebControls.ImageButton ibtGO;
			protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
			protected System.Web.UI.WebControls.TextBox txtnType;
			protected System.Web.UI.WebControls.Label lblStaticsDate;
			protected System.Web.UI.WebControls.RangeValidator Rangevalidator1;
			protected System.Web.UI.WebControls.RangeValidator Rangevalidator2;
			protected System.Web.UI.WebControls.ValidationSummary Validationsummary1;
			protected System.Web.UI.WebControls.Label lblCompanyMonthReportTitle;
			/// <summary>
			/// dgdDataBind renames columns 0–11 by index, and ItemCreated adds cells spanning
			/// 2+4+4+2 = 12 columns, so the markup has to define at least these twelve columns or
			/// the header code throws.
			/// </summary>
			protected System.Web.UI.WebControls.DataGrid dgdCompanyMonthRpt;
			protected System.Web.UI.WebControls.Label lblCompanyName;
			protected System.Web.UI.WebControls.TextBox txtnCompanyID;
			protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
	    #endregion

		/// <summary>
		/// Read in ItemCreated together with the pager-item test that decides whether the group
		/// header cells are built.
		/// </summary>
		private bool m_bFirstTime = true;

		#region Web 窗体设计器生成的代码

        private void Page_Load(object sender, System.EventArgs e)
        {
        
            //统计查询时间
            if (!Page.IsPostBack)
                GetAndSetParameter();
        }
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load and click handlers are
            // attached before any of those events can fire.
            base.OnInit(e);
            CALDETEC_PageInit(this);
        }
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
            this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
            this.dgdCompanyMonthRpt.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ItemCreated);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        #region "private Functions"
        /// <summary>
        /// Title:	设置默认统计日期，并绑定报表数据。
        /// </summary>
        private void GetAndSetParameter()
        {
            // The month is not zero-padded, so year Y, month M gives "Y-M-01"; dgdDataBind later
            // parses this text back into a DateTime.
            txtdtBeginDate.Text = DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-01";
            // ToShortDateString follows the server's current culture, so the format of this text
            // depends on it; IfStrtoDateTime in dgdDataBind decides whether it is usable.
            txtEndDate.Text = DateTime.Today.Date.ToShortDateString() ;

            // ParameterInit reads the two text boxes just filled, so it must run after them for
            // lblStaticsDate to show the default range.
            ParameterInit();
            dgdDataBind();
        }
        //初始化和界面相关的值，如 LabelText的值的变化
        private void ParameterInit()
        {
            //判断标题
            switch (Int32.Parse(ddlStatPoint.SelectedItem.Value))
            { 
                case 3:
                     lblCompanyMonthReportTitle.Text = "分公司月报（临定）";
                     break;
                case 4:
                    lblCompanyMonthReportTitle.Text = "分公司月报（足定）";
                    break;
                case 7:
                    lblCompanyMonthReportTitle.Text = "分公司月报（签约）";
                    break;
                // Only stat points 3, 4 and 7 set a title; any other value leaves
                // lblCompanyMonthReportTitle with its previous text.
                default:
                    break;
            }

            // The same company ID is read again in dgdDataBind to filter the report rows.
            int nCompanyID = nGetCompanyID();

            CompaniesDB companiesDB = new CompaniesDB();
            CompaniesDetail companyDetail = companiesDB.GetCompaniesInfo(nCompanyID);
            // When no company is found the name label keeps its previous text, and the export
            // title in ibtConcertToExcel_Click then uses that text.
            if (companyDetail != null)
            {
                this.lblCompanyName.Text = companyDetail.sCompanyName;
            }

            // Shows the raw text box values, not the parsed dates, so text that dgdDataBind
            // replaces with 1900/1/1 still appears here as typed.
            lblStaticsDate.Text = "统计日期：月（" + txtdtBeginDate.Text + " ～ " + txtEndDate.Text + "）";
        }
        //绑定数据
        private void dgdDataBind()
        {
            CheckData objCheckData = new CheckData();
            // 1900/1/1 is the fallback for any text IfStrtoDateTime rejects, so an invalid begin
            // or end date still reaches GetSaleDaysRpt as a DateTime instead of throwing here.
            DateTime dtBeginTime = DateTime.Parse("1900/1/1");
            DateTime dtEndTime = DateTime.Parse("1900/1/1");

            if (objCheckData.IfStrtoDateTime(txtdtBeginDate.Text))
                dtBeginTime = DateTime.Parse(txtdtBeginDate.Text);

            if (objCheckData.IfStrtoDateTime(txtEndDate.Text))
                dtEndTime = DateTime.Parse(txtEndDate.Text);

            int nCompanyID = nGetCompanyID();
            // The target argument is always 1 on this page.
            int nTarget = 1;
            // Throws FormatException if the selected value is not an integer; ParameterInit and
            // ItemCreated repeat the same parse.
            int nStatPoint = Int32.Parse(ddlStatPoint.SelectedItem.Value);

            //获得销售情况（分公司月统计报表）
            SaleReportDB objdb = new SaleReportDB();
            // Arguments are passed in the order begin, end, company, stat point, target.
            StatDaysRptDetail[] list = objdb.GetSaleDaysRpt(dtBeginTime, dtEndTime, nCompanyID, nStatPoint, nTarget);
            TraceDebug.nWriteLog(3, "统计报表(分公司月报页面层)售房情况:", "GetSaleDaysRpt", list, typeof(StatDaysRptDetail));
            
            //绑定到列表
            DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(list, typeof(StatDaysRptDetail));
            // Header texts are set before DataBind so the header item built during binding uses
            // them. Columns 6–8 repeat the wording of 2–4 because they sit under the second group
            // cell that ItemCreated adds.
            switch (nStatPoint)
            { 
                case 3:
                    this.dgdCompanyMonthRpt.Columns[0].HeaderText = "项目名称";
                    this.dgdCompanyMonthRpt.Columns[1].HeaderText = "临定比例%";
                    this.dgdCompanyMonthRpt.Columns[2].HeaderText = "临定套数";
                    this.dgdCompanyMonthRpt.Columns[3].HeaderText = "临定面积";
                    this.dgdCompanyMonthRpt.Columns[4].HeaderText = "临定金额";
                    this.dgdCompanyMonthRpt.Columns[5].HeaderText = "回款";
                    this.dgdCompanyMonthRpt.Columns[6].HeaderText = "临定套数";
                    this.dgdCompanyMonthRpt.Columns[7].HeaderText = "临定面积";
                    this.dgdCompanyMonthRpt.Columns[8].HeaderText = "临定金额";
                    this.dgdCompanyMonthRpt.Columns[9].HeaderText = "回款";
                    this.dgdCompanyMonthRpt.Columns[10].HeaderText = "套数";
                    this.dgdCompanyMonthRpt.Columns[11].HeaderText = "面积";
                    break;
                case 4:
                    this.dgdCompanyMonthRpt.Columns[0].HeaderText = "项目名称";
                    this.dgdCompanyMonthRpt.Columns[1].HeaderText = "足定比例%";
                    this.dgdCompanyMonthRpt.Columns[2].HeaderText = "足定套数";
                    this.dgdCompanyMonthRpt.Columns[3].HeaderText = "足定面积";
                    this.dgdCompanyMonthRpt.Columns[4].HeaderText = "足定金额";
                    this.dgdCompanyMonthRpt.Columns[5].HeaderText = "回款";
                    this.dgdCompanyMonthRpt.Columns[6].HeaderText = "足定套数";
                    this.dgdCompanyMonthRpt.Columns[7].HeaderText = "足定面积";
                    this.dgdCompanyMonthRpt.Columns[8].HeaderText = "足定金额";
                    this.dgdCompanyMonthRpt.Columns[9].HeaderText = "回款";
                    this.dgdCompanyMonthRpt.Columns[10].HeaderText = "套数";
                    this.dgdCompanyMonthRpt.Columns[11].HeaderText = "面积";
                    break;
                case 7:
                    this.dgdCompanyMonthRpt.Columns[0].HeaderText = "项目名称";
                    this.dgdCompanyMonthRpt.Columns[1].HeaderText = "签约比例%";
                    this.dgdCompanyMonthRpt.Columns[2].HeaderText = "签约套数";
                    this.dgdCompanyMonthRpt.Columns[3].HeaderText = "签约面积";
                    this.dgdCompanyMonthRpt.Columns[4].HeaderText = "签约金额";
                    this.dgdCompanyMonthRpt.Columns[5].HeaderText = "回款";
                    this.dgdCompanyMonthRpt.Columns[6].HeaderText = "签约套数";
                    this.dgdCompanyMonthRpt.Columns[7].HeaderText = "签约面积";
                    this.dgdCompanyMonthRpt.Columns[8].HeaderText = "签约金额";
                    this.dgdCompanyMonthRpt.Columns[9].HeaderText = "回款";
                    this.dgdCompanyMonthRpt.Columns[10].HeaderText = "套数";
                    this.dgdCompanyMonthRpt.Columns[11].HeaderText = "面积";
                    break;
                // Other stat points keep the header texts the markup defines.
                default:
                    break;
            }
            // DataBind raises ItemCreated for every item, including the pager, which is where the
            // group header row is built.
            dgdCompanyMonthRpt.DataSource = dt;
            dgdCompanyMonthRpt.DataBind();
        }
        #endregion 

        /// <summary>
        /// Handles every grid item but rebuilds only the pager item, turning it into an extra
        /// header row. Its cells span 2, 4, 4 and 2 columns, twelve in total.
        /// </summary>
        public void ItemCreated(object sender, DataGridItemEventArgs e)
        {
            ListItemType itemType = e.Item.ItemType;
            if ((itemType == ListItemType.Pager)
                && (m_bFirstTime))
            {
                // Group texts follow the same 3/4/7 choice as the column headers; any other value
                // leaves all three strings empty, so the cells render without text.
                int nStatPoint = Int32.Parse(ddlStatPoint.SelectedItem.Value);
                string sGroupName = "";
                string sGroupName1 = "";
                string sGroupName2 = "";
                switch (nStatPoint)
                { 
                    case 3:
                        sGroupName="月净临定情况";
                        sGroupName1="项目累计净临定情况";
                        sGroupName2="库存";
                        break;
                    case 4:
                        sGroupName="月净足定情况";
                        sGroupName1="项目累计净足定情况";
                        sGroupName2="库存";
                        break;
                    case 7:
                        sGroupName="月净签约情况";
                        sGroupName1="项目累计净签约情况";
                        sGroupName2="库存";
                        break;
                    default:
                        break;
                }

                //额外的一行：
                TableCell hc = (TableCell)e.Item.Controls[0];
                // The pager's own controls are removed so this cell can serve as the blank group
                // cell over the first two columns.
                hc.Controls.Clear();
                hc.MergeStyle(dgdCompanyMonthRpt.HeaderStyle);
                // All four cells get the same fill colour so the added row reads as one band.
                hc.BackColor = Color.FromArgb(253, 234, 193);
                hc.ForeColor = Color.Black;
                hc.ColumnSpan = 2;
                hc.HorizontalAlign = HorizontalAlign.Center;
                hc.Height = 25;
                // A literal space keeps the emptied cell from having no content.
                hc.Controls.Add(new LiteralControl(" "));

                TableCell hc1 = new TableCell();
                hc1.MergeStyle(dgdCompanyMonthRpt.HeaderStyle);
                hc1.BackColor = Color.FromArgb(253, 234, 193);
                hc1.ForeColor = Color.Blue;
                hc1.ColumnSpan = 4;
                hc1.HorizontalAlign = HorizontalAlign.Center;
                hc1.Controls.Add(new LiteralControl(sGroupName));
                // New cells are appended after the reused first cell, so the order of these Add
                // calls sets the left-to-right order of the groups.
                e.Item.Controls.Add(hc1);

                TableCell hc12 = new TableCell();
                hc12.MergeStyle(dgdCompanyMonthRpt.HeaderStyle);
                hc12.BackColor = Color.FromArgb(253, 234, 193);
                hc12.ForeColor = Color.Blue;
                hc12.ColumnSpan = 4;
                hc12.HorizontalAlign = HorizontalAlign.Center;
                hc12.Controls.Add(new LiteralControl(sGroupName1));
                e.Item.Controls.Add(hc12);

                TableCell hc13 = new TableCell();
                hc13.MergeStyle(dgdCompanyMonthRpt.HeaderStyle);
                hc13.BackColor = Color.FromArgb(253, 234, 193);
                hc13.ForeColor = Color.Blue;
                hc13.ColumnSpan = 2;
                hc13.HorizontalAlign = HorizontalAlign.Center;
                hc13.Controls.Add(new LiteralControl(sGroupName2));
                e.Item.Controls.Add(hc13);
            }
        }

 
        /// <summary>
        /// Both steps read the current text boxes and dropdown, so the labels and the grid show the
        /// same range.
        /// </summary>
        private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            ParameterInit();
            dgdDataBind();
        }

        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The title comes from the labels as the last ParameterInit left them, so dates edited
            // but not yet applied with GO are not in it.
            string sMainTitle = lblCompanyName.Text + lblCompanyMonthReportTitle.Text + lblStaticsDate.Text;

            // Response and Server are handed to ExportExcel together with the grid as currently
            // bound.
            ExportExcel.exportToExcel(Response, Server, this.dgdCompanyMonthRpt, sMainTitle, "", "", "", "");
        }
    }
}
