/*
 * Builds a monthly sign/return statistics grid for one project. On the first request the project
 * list, month and year are filled from session data and today's date. Every request, including
 * postbacks, then turns the chosen year and month into the first day of that month, fetches the
 * daily detail table from SaleReportDB and rebinds dgdReport. The grid's pager row is rebuilt as a
 * second header row, and the export button sends the grid as already bound in this request.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
    /// <summary>
    /// 类名:SignReturnReport.cs  销售报表[每日签约/退约统计]
    /// </summary>
    public class SignReturnReport : PageBase
    {

        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtYear;
        protected System.Web.UI.WebControls.Label tfrc;
        protected System.Web.UI.WebControls.DropDownList ddlMonth;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.ImageButton ImageButton2;
        protected System.Web.UI.WebControls.Label lblReportTitle;
        protected System.Web.UI.WebControls.Label lblReportName;
        protected System.Web.UI.WebControls.Label lblStaticsDate;
        protected System.Web.UI.WebControls.DataGrid dgdReport;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
        /// <summary>
        /// Gate for the pager-row rewrite in dgdReport_ItemCreated; it starts true, so the rewrite
        /// runs whenever a pager row is created.
        /// </summary>
        protected bool m_bFirstTime = true;
        /// <summary>
        /// 页面初始化事件
        /// 参数：sender,e
        /// 功能描述：
        /// 初始化属性，绑定Grid
        /// 版本：1.0
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Only the first request fills the dropdowns; on postback the user's project, month
            // and year choices are kept and read below.
            if (!IsPostBack)
            {

                //项目Combox赋值
                ddlProjectBind(nGetCompanyID());
            }
            // Fallback project ID of 12 applies when ddlProject has no selected item; otherwise
            // the selected value must be an integer or int.Parse throws.
            int i_ProjectID = 12;
            if (ddlProject.SelectedIndex>=0)
                i_ProjectID= int.Parse(ddlProject.SelectedItem.Value);
            // Builds year-month-1 text, so the report always starts on the first day of the chosen
            // month; a non-numeric year makes DateTime.Parse throw.
            DateTime d_Date= DateTime.Parse(txtYear.Text+"-"+ddlMonth.SelectedItem.Value+"-"+"1");
            
            // Binding here, not in a button handler, means the grid already holds current data
            // when the export click handler runs later in the same request.
            DataTable dtb = new SaleReportDB().GetDailyDetailRpt(i_ProjectID,d_Date);
        
            dgdReport.DataSource = dtb;
            dgdReport.DataBind();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are attached before base.OnInit, so the Load handler is in place when the
            // Load event fires later.
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改

        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(ImageButton2_Click);
            this.dgdReport.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(dgdReport_ItemCreated);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        /// <summary>
        /// 项目combox赋值函数
        /// 参数:nCompanyID 分公司ID
        /// 功能描述:
        /// 编号SelectedItem.Value，名称SelectedItem.Text
        /// 版本：1.0
        /// </summary>
        public void ddlProjectBind(int nCompanyID)
        {
            // Selects the month by position, so the third month selects index 2, and fills the
            // current year, giving the first Page_Load a parseable date.
            ddlMonth.SelectedIndex=DateTime.Now.Month-1;
            txtYear.Text=DateTime.Now.Year.ToString(); ;
          
            #region 项目
            int nRoleID = 0;
            try
            {
                // A missing or non-numeric session role lands in the catch and leaves nRoleID at
                // 0; the log call gets 0 on success and 1 on failure.
                nRoleID = int.Parse(Session["nRoleID"].ToString());
                TraceDebug.nWriteLog(0, nRoleID.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(1, nRoleID.ToString());
            }
            RealtyProjectsDB project = new RealtyProjectsDB();
            DataTable dtb = project.GetProjects(nCompanyID, nRoleID);
            // When no projects come back, a placeholder row with ProjectID 0 is inserted so the
            // dropdown always has an item to select.
            if (dtb.Rows.Count == 0)
            {
                DataRow dr1 = dtb.NewRow();
                dr1["ProjectID"] = "0";
                dr1["ProjectName"] = "没有项目";
                dtb.Rows.InsertAt(dr1, 0);
            }
            ddlProject.DataValueField = "ProjectID";
            ddlProject.DataTextField = "ProjectName";
            ddlProject.DataSource = dtb;
            ddlProject.DataBind();
            try
            {
                // Restores the session project; a missing session value is ignored and the first
                // bound project stays selected.
                this.ddlSelected(this.ddlProject,Session["nProjectID"].ToString());
            }
            catch
            {
            }
            #endregion
       
         
        }
        /// <summary>
        /// Selects the first item whose value equals ID, clearing the old selection first so only
        /// one item is selected; an empty ID or no match leaves the selection unchanged.
        /// </summary>
        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {

                    if (ID == ddlObject.Items[i].Value.ToString())
                    {

                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;

                        break;
                    }

                }
            }
        }

        /// <summary>
        /// ItemCreated事件
        /// 参数：sender, e
        /// 功能描述：
        /// datagrid的ItemCreated事件,新增表头.
        /// 版本：1.0
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgdReport_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            ListItemType type = e.Item.ItemType;
            // The pager row becomes an extra header row: its one cell is emptied, styled like the
            // header and spans 4 columns with the residential-signing caption, then a second
            // 4-column cell with the shop-signing caption is appended, 8 columns in all.
            if ((type == ListItemType.Pager) && this.m_bFirstTime)
            {
                TableCell child = (TableCell)e.Item.Controls[0];
                child.Controls.Clear();
                child.MergeStyle(dgdReport.HeaderStyle);
                child.BackColor=Color.FromArgb(253,234,193);
                child.ForeColor = Color.Black;
                child.ColumnSpan = 4;
                child.HorizontalAlign = HorizontalAlign.Center;
                child.Height = Unit.Pixel(25);
                child.Controls.Add(new LiteralControl("住宅签约统计"));

                TableCell childT = new TableCell();
                childT.MergeStyle(dgdReport.HeaderStyle);
                childT.BackColor=Color.FromArgb(253,234,193);
                childT.ForeColor =  Color.Blue; ;
                childT.ColumnSpan = 4;
                childT.HorizontalAlign = HorizontalAlign.Center;
                childT.Controls.Add(new LiteralControl("商铺签约统计"));

                e.Item.Controls.Add(childT);
            }
        }
        /// <summary>
        /// 导出excel事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The export name joins the report name, title and date labels in that order.
            string reportName = lblReportName.Text+this.lblReportTitle.Text+this.lblStaticsDate.Text;
            ExportExcel.exportToExcel( Response, Server,dgdReport ,reportName,"","","","");   


        }
    }
}
