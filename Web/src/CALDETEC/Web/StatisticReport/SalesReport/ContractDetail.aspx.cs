/*
 * Shows a monthly contract detail report in a DataGrid and can export it to Excel. On the first
 * request the project list is filled and the month and year default to today. On every request,
 * postbacks included, SaleReportDB.GetContractDetail is then queried with the selected project
 * value and month number, and the grid is bound. The query button repeats that lookup, and the
 * export button sends the grid with a title built from the report labels.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
    using CALDETEC.Common;
    using CALDETEC.Common.Debug;
    using CALDETEC.DataAccess;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ContractDetail : PageBase
    {
        protected Label Label1;
        protected DropDownList ddlProject;
        protected Label Label2;
        protected TextBox txtYear;
        protected Label tfrc;
        protected DropDownList ddlMonth;
        protected ImageButton ImageButton1;
        protected ImageButton ImageButton2;
        protected Label lblReportTitle;
        protected Label lblReportName;
        protected Label lblStaticsDate;
        protected DataGrid dgdReport;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected ValidationSummary ValidationSummary1;
        protected RangeValidator RangeValidator1;
        protected HtmlGenericControl DivSaleData;
        /// <summary>
        /// Lets dgdReport_ItemCreated restyle only the first pager row it meets on this page
        /// instance.
        /// </summary>
        private bool m_bFirstTime = true;

        private void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                ddlProjectBind(nGetCompanyID());
            // Holds the selected project's value despite its name; 12 is used only when the list
            // has no selection.
            int iCompanyID = 12;
            if (this.ddlProject.SelectedIndex >= 0)
                iCompanyID = int.Parse(this.ddlProject.SelectedItem.Value);
            SaleReportDB rb = new SaleReportDB();
            // The month is the dropdown position plus one, so index 0 gives 1; this relies on the
            // items running January to December in order.
            DataTable daily = rb.GetContractDetail(iCompanyID, ddlMonth.SelectedIndex + 1);
            DataBoundGrid(daily);
            this.lblStaticsDate.Text = "统计时间：" + this.ddlMonth.SelectedItem.Text;
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
            this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// Page_Load has already bound the grid with the same inputs during this postback; this
        /// handler repeats the lookup and refreshes the date label.
        /// </summary>
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            int iCompanyID = 12;
            if (this.ddlProject.SelectedIndex >= 0)
                iCompanyID = int.Parse(this.ddlProject.SelectedItem.Value);
            DateTime dt = DateTime.Parse(this.txtYear.Text + "-" + this.ddlMonth.SelectedItem.Value + "-1");
            SaleReportDB rb = new SaleReportDB();
            DataTable daily = rb.GetContractDetail(iCompanyID, ddlMonth.SelectedIndex + 1);
            DataBoundGrid(daily);
            this.lblStaticsDate.Text = "统计时间：" + this.ddlMonth.SelectedItem.Text;
        }

        private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The title joins report name, report title and statistics date with no separator, and
            // the four trailing arguments are passed empty.
            string strTitle = this.lblReportName.Text + this.lblReportTitle.Text + this.lblStaticsDate.Text;
            ExportExcel.exportToExcel(Response, Server, dgdReport, strTitle, "", "", "", "");
        }

        private void DataBoundGrid(DataTable daily)
        {
            this.dgdReport.DataSource = daily;
            this.dgdReport.DataBind();
        }

        public void ddlProjectBind(int nCompanyID)
        {
            // Month and year are set to today before binding, so a fresh page reports the current
            // month.
            this.ddlMonth.SelectedIndex = DateTime.Now.Month - 1;
            this.txtYear.Text = DateTime.Now.Year.ToString();
            ////取登录用户角色编号
            int nRoleID = 0;
            try
            {
                // A missing or non-numeric nRoleID session value leaves the role at 0, which is
                // what GetProjects then receives.
                nRoleID = int.Parse(Session["nRoleID"].ToString());
                TraceDebug.nWriteLog(0, nRoleID.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(1, nRoleID.ToString());
            }
            RealtyProjectsDB projectsDB = new RealtyProjectsDB();
            DataTable dtProject = projectsDB.GetProjects(nCompanyID, nRoleID);
            // When no project is returned, a placeholder row with id "0" is added so the list
            // always has a selectable item.
            if (dtProject.Rows.Count == 0)
            {
                DataRow newSource = dtProject.NewRow();
                newSource["ProjectID"] = "0";
                newSource["ProjectName"] = "没有项目";
                dtProject.Rows.InsertAt(newSource, 0);
            }
            ddlProject.DataValueField = "ProjectID";
            ddlProject.DataTextField = "ProjectName";
            ddlProject.DataSource = dtProject;
            ddlProject.DataBind();
            // Preselects the session's nProjectID; if that value is missing, ToString throws and
            // the catch keeps the first project selected.
            try
            {
                ddlSelected(ddlProject, Session["nProjectID"].ToString());
            }
            catch
            {
                return;
            }
        }

        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        // Clearing the selection first avoids a second Selected item, which a
                        // DropDownList rejects when rendering.
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
            }
        }

        private void dgdReport_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only the first pager item is rebuilt: its controls are replaced by a centered
            // literal in header style, with a fixed background and a 25-pixel height. m_bFirstTime
            // then skips later pager rows, such as the second one a grid creates when it has both
            // top and bottom pagers.
            if ((e.Item.ItemType == ListItemType.Pager) && (m_bFirstTime))
            {
                TableCell cell = (TableCell)(e.Item.Controls[0]);
                cell.Controls.Clear();
                cell.MergeStyle(dgdReport.HeaderStyle);
                cell.BackColor = Color.FromArgb(253, 234, 193);
                cell.ForeColor = Color.Black;
                cell.ColumnSpan = 1;
                cell.HorizontalAlign = HorizontalAlign.Center;
                cell.Height = Unit.Pixel(25);
                cell.Controls.Add(new LiteralControl("测试"));
                this.m_bFirstTime = false;
            }
        }

    }
}
