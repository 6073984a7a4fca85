/*
 * Shows the signed-in user's customer figures for a chosen date range. A grid lists new customers,
 * received calls or received visits, three labels give counts for the same range, and an embedded
 * frame shows detail pages for one customer. Range buttons compute a start and end date.
 * InitDataGrid then binds the grid for the current list type and selects its first row, and
 * InitCountData refreshes the counts and writes the range back. Selecting a row or a detail tab
 * stores a customer ID or tab digit, and ReturnURL rebuilds the frame from both. List type, range,
 * customer ID and tab live in text boxes, so each postback handler reads them back from there.
 */
using System;
using System.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.ComboBoxData;
using CALDETEC.Web;
using CALDETEC.Web.HelpCommon;
using CALDETEC.Web.Toolkit;
using Microsoft.Web.UI.WebControls;
using System.Web.UI.WebControls;

namespace Web.MyHomePage
{
    /// <summary>
    /// Private fields start over on every request: Page_Load sets the IDs from session and both
    /// dates to today. Handlers that need the chosen range or list type therefore parse
    /// txtStartDate, txtEndDate and TxtSaveStyle instead of reading the fields.
    /// </summary>
    public class ReceiveCustomer : CALDETEC.Web.PageBase
    {
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Selection code reads cell 0 of each grid row as a customer ID, so the first bound column
        /// has to carry that ID for the frame to follow the grid.
        /// </summary>
        protected DataGrid dgdPublicInfo;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        #endregion

        private int nProjectID;
        private int nUserID;
        private int nStatObjectType;
        /// <summary>
        /// Page_Load resets this and DateEndDay to today on every request; range handlers overwrite
        /// them before use.
        /// </summary>
        DateTime DateStartDay;
        DateTime DateEndDay;
        protected System.Web.UI.WebControls.LinkButton LnkBtnReceive;
        protected System.Web.UI.WebControls.LinkButton LnkBtnVisit;
        protected System.Web.UI.WebControls.LinkButton LnkBtnAddCustomer;
        protected System.Web.UI.WebControls.LinkButton LnkBtnToday;
        protected System.Web.UI.WebControls.LinkButton LnkBtnWeek;
        protected System.Web.UI.WebControls.LinkButton LnkBtnMonth;
        protected System.Web.UI.WebControls.LinkButton LnkBtnQuarter;
        protected System.Web.UI.WebControls.LinkButton LnkBtnYear;
        protected System.Web.UI.WebControls.LinkButton LnkBtnStartDate;
        /// <summary>
        /// Holds the list type 1, 2 or 3 across postbacks. Every range and paging handler runs
        /// int.Parse on it, so it must always hold a number.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TxtSaveStyle;
        /// <summary>
        /// Receives 2 from the week handler, 3 from the month handler and 4 from the quarter
        /// handler. The today, year and custom-start handlers do not write it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSaveDate;
        /// <summary>
        /// Written by the three list-type handlers just before they copy it into TxtSaveStyle.
        /// </summary>
        private int nSaveStyle;
        /// <summary>
        /// Both range boxes hold DateTime.ToString output and are read back with DateTime.Parse, so
        /// writing and reading must happen under the same culture.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.TextBox txtInputStartDate;
        protected System.Web.UI.WebControls.RangeValidator rgvDate1;
        protected System.Web.UI.WebControls.Panel pnlStartDate;
        protected System.Web.UI.WebControls.Label lblShowStyle;
        protected System.Web.UI.WebControls.ImageButton ImgBtnOK;
        private int nSaveDate;
        protected System.Web.UI.WebControls.ImageButton ibtCustomerData;
        protected System.Web.UI.WebControls.ImageButton ibtCustomerConnection;
        protected System.Web.UI.WebControls.ImageButton ibtCustomerEvent;
        protected System.Web.UI.WebControls.ImageButton ibtCustomerAction;
        protected System.Web.UI.WebControls.ImageButton ibtCustomerFamily;
        protected System.Web.UI.WebControls.ImageButton ibtCustomerProfession;
        protected System.Web.UI.WebControls.ImageButton ibtCustomerCognition;
        protected System.Web.UI.WebControls.ImageButton ibtCustomerPurchase;
        protected System.Web.UI.WebControls.ImageButton ibtCustomerQuestionnaire;
        protected System.Web.UI.WebControls.ImageButton ibtCustomerOpportunityInfo;
        protected System.Web.UI.WebControls.ImageButton ibtElse;
        protected System.Web.UI.WebControls.Label lblListFrame;
        /// <summary>
        /// Customer ID used in the frame URL. It is set to 0 when a list query returns null.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnCustomerID;
        /// <summary>
        /// Detail tab digit "0" to "9". ReturnURL maps it to a page, and ibtCustomerData_Click sets
        /// it from the clicked button.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsReturnStatus;
        /// <summary>
        /// Page_Load sets this to 1 and InitCountData overwrites it with 2, then 3. InitDataGrid's
        /// parameter of the same name hides it inside that method.
        /// </summary>
        private int nStatType;
        private int nCustomerID;
        protected System.Web.UI.WebControls.Label lblReceiveCall;
        protected System.Web.UI.WebControls.Label lblReceiveVisit;
        protected System.Web.UI.WebControls.Label lblAddCustomer;
        private string sReturnStatus;
        private int nOperatorID;
        protected System.Web.UI.WebControls.Label lblTime;
        private int nRoleID;

        /// <summary>
        /// Reads nUserID, nProjectID and nRoleID from session on every request. If any key is
        /// absent, ToString on null throws before the page renders. Only the first visit binds
        /// data: list type 1 for today, then the counts.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            nUserID = int.Parse(Session["nUserID"].ToString());
            this.nStatType = 1;
            nProjectID = int.Parse(Session["nProjectID"].ToString());
            this.DateEndDay = System.DateTime.Today;
            nOperatorID = int.Parse(Session["nUserID"].ToString());
            nRoleID = int.Parse(Session["nRoleID"].ToString());
            nProjectID = int.Parse(Session["nProjectID"].ToString());
            this.DateStartDay = System.DateTime.Today;
            if (!Page.IsPostBack)
            {
                nStatObjectType = 1;         // CustomerEventsDB().rGetMyCustomerDetail()中的参数nStatObjectType: 1、新增客户 2、接待来电 3、接待来访
                TxtSaveStyle.Text = nStatObjectType.ToString();
                txtStartDate.Text = DateStartDay.ToString();
                txtEndDate.Text = DateEndDay.ToString();
                // The grid is bound before the counts. InitCountData then writes the same range
                // into the text boxes again.
                InitDataGrid(DateStartDay, DateEndDay, nStatObjectType);
                lblShowStyle.Text = "接待来电";     // "新增客户" 改为 "接待来电"

                InitCountData(DateStartDay, DateEndDay);    // 计算统计数字
            }
        }

        /// <summary>
        /// Binds the grid at whatever CurrentPageIndex is already set, so callers choose the page
        /// first. Any type other than 1, 2 or 3 falls through the switch, leaving the grid,
        /// customer ID and frame untouched.
        /// </summary>
        private void InitDataGrid(DateTime StartDate, DateTime EndDate, int nStatType)
        {
            DataTable dtbStat = new DataTable();

            int rowCount = 0;
            switch (nStatType)
            {
                // Cases 2 and 3 differ only in the type passed as the last argument. Both pass 2
                // as the fourth argument and take the user ID straight from session.
                case 2:

                    CustomerEventsDetail[] arly = new CustomerEventsDB().rGetMyCustomerDetail(int.Parse(Session["nUserID"].ToString()),
                        StartDate, EndDate, 2, nProjectID, nStatType);

                    // On a null result an empty table is bound, so no rows from the previous range
                    // remain. The customer becomes 0 and the tab resets to "1", so the frame
                    // reloads the event page for customer 0.
                    if (arly == null)
                    {
                        dgdPublicInfo.DataSource = dtbStat;
                        dgdPublicInfo.DataBind();

                        nCustomerID = 0;
                        txtnCustomerID.Text = nCustomerID.ToString();
                        txtsReturnStatus.Text = "1";     // 返回的是客户数据
                        sReturnStatus = txtsReturnStatus.Text;
                        ReturnURL(sReturnStatus);        // 返回客户数据
                        break;
                    }
                    // Turns each array element into a DataTable row using the CustomerEventsDetail
                    // type, so the grid can bind and page it.
                    dtbStat = ArraryToDataTable.rConvertArraryToDataTable((object[])arly, typeof(CustomerEventsDetail));
                    dgdPublicInfo.DataSource = dtbStat;
                    dgdPublicInfo.DataBind();

                    rowCount = arly.Length;

                    //显示绑定的 CustomerID 初值

                    rowCount = dgdPublicInfo.Items.Count;
                    // Index 0 is the first row of the page now shown; with CurrentPageIndex 2 it
                    // is the first row of the third page. Items.Count above likewise counts only
                    // that page's rows.
                    dgdPublicInfo.SelectedIndex = 0;
                    // Only a first cell that parses as an integer drives the frame; otherwise
                    // txtnCustomerID and the tab keep their previous values. When it does parse,
                    // the tab is forced back to "1".
                    if (rowCount > 0 && dgdPublicInfo.SelectedItem != null
                                     && new CheckData().IfStrToInt(dgdPublicInfo.SelectedItem.Cells[0].Text))
                    {
                        nCustomerID = int.Parse(dgdPublicInfo.SelectedItem.Cells[0].Text);
                        txtnCustomerID.Text = nCustomerID.ToString();
                        txtsReturnStatus.Text = "1";     // 返回的是客户数据
                        sReturnStatus = txtsReturnStatus.Text;
                        ReturnURL(sReturnStatus);        // 返回客户数据
                    }

                    break;

                case 3:

                    // Same query as case 2, with the grid's list type 3 going through as the last
                    // argument.
                    CustomerEventsDetail[] aryl = new CustomerEventsDB().rGetMyCustomerDetail(int.Parse(Session["nUserID"].ToString()),
                        StartDate, EndDate, 2, nProjectID, nStatType);

                    // Null result: the empty grid, customer 0 and tab "1" are handled exactly as
                    // in case 2.
                    if (aryl == null)
                    {
                        dgdPublicInfo.DataSource = dtbStat;
                        dgdPublicInfo.DataBind();

                        nCustomerID = 0;
                        txtnCustomerID.Text = nCustomerID.ToString();
                        txtsReturnStatus.Text = "1";     // 返回的是客户数据
                        sReturnStatus = txtsReturnStatus.Text;
                        ReturnURL(sReturnStatus);        // 返回客户数据
                        break;
                    }
                    dtbStat = ArraryToDataTable.rConvertArraryToDataTable((object[])aryl, typeof(CustomerEventsDetail));
                    dgdPublicInfo.DataSource = dtbStat;
                    dgdPublicInfo.DataBind();

                    rowCount = aryl.Length;

                    //显示绑定的 CustomerID 初值

                    rowCount = dgdPublicInfo.Items.Count;
                    // As in case 2, the first row of the current page becomes the selection.
                    dgdPublicInfo.SelectedIndex = 0;
                    if (rowCount > 0 && dgdPublicInfo.SelectedItem != null
                                     && new CheckData().IfStrToInt(dgdPublicInfo.SelectedItem.Cells[0].Text))
                    {
                        nCustomerID = int.Parse(dgdPublicInfo.SelectedItem.Cells[0].Text);
                        txtnCustomerID.Text = nCustomerID.ToString();
                        txtsReturnStatus.Text = "1";     // 返回的是客户数据
                        sReturnStatus = txtsReturnStatus.Text;
                        ReturnURL(sReturnStatus);        // 返回客户数据
                    }

                    break;

                case 1: // 统计该段时间内新增客户情况      
                    // New customers come from a different query than calls and visits. It is keyed
                    // by nOperatorID and nRoleID and also passes 2 as its fourth argument.
                    CustomersDetail[] arlCustomerAdd = new CustomersDB().rGetMyCustomer(this.nOperatorID,StartDate, EndDate, 2, nProjectID, nRoleID);
                    // Extra name column with a default of "wm". It is appended after the converted
                    // columns and later filled per row.
                    DataColumn ncolumn = new DataColumn();
                    ncolumn.ColumnName = "sCustomerName";
                    ncolumn.DefaultValue = "wm";

                    int arlCount = 0;
                    // Null result: the grid is emptied, and the customer becomes 0 with tab "1",
                    // the same as the other two cases.
                    if (arlCustomerAdd == null)
                    {
                        dgdPublicInfo.DataSource = dtbStat;
                        dgdPublicInfo.DataBind();

                        nCustomerID = 0;
                        txtnCustomerID.Text = nCustomerID.ToString();
                        txtsReturnStatus.Text = "1";     // 返回的是客户数据
                        sReturnStatus = txtsReturnStatus.Text;
                        ReturnURL(sReturnStatus);        // 返回客户数据
                        break;
                    }
                    arlCount = arlCustomerAdd.Length;
                    // An empty (non-null) array only binds an empty table. Unlike the null branch,
                    // it leaves customer ID, tab and frame as they were.
                    if (arlCount == 0)
                    {
                        dgdPublicInfo.DataSource = dtbStat;
                        dgdPublicInfo.DataBind();
                        break;
                    }

                    dtbStat = ArraryToDataTable.rConvertArraryToDataTable((object[])arlCustomerAdd, typeof(CustomersDetail));
                    // The column count before the add is the index the new column will get. For
                    // example, 5 converted columns put the name at index 5.
                    int lineEnd = dtbStat.Columns.Count;

                    dtbStat.Columns.Add(ncolumn);       //新增一列,为新增客户姓名getMyCustomer
                    int m = 0;
                    // Relies on the conversion yielding one row per array element in the same
                    // order. Row m gets element m's sName, replacing the "wm" default.
                    for (m = 0; m < arlCount; m++)
                    {
                        dtbStat.Rows[m][lineEnd] = arlCustomerAdd[m].sName;
                    }

                    dgdPublicInfo.DataSource = dtbStat;
                    dgdPublicInfo.DataBind();

                    //显示绑定的 CustomerID 初值

                    rowCount = dgdPublicInfo.Items.Count;
                    // First row of the current page, as in the other cases; its cell 0 becomes the
                    // customer shown.
                    dgdPublicInfo.SelectedIndex = 0;
                    if (rowCount > 0 && dgdPublicInfo.SelectedItem != null
                                     && new CheckData().IfStrToInt(dgdPublicInfo.SelectedItem.Cells[0].Text))
                    {
                        nCustomerID = int.Parse(dgdPublicInfo.SelectedItem.Cells[0].Text);
                        txtnCustomerID.Text = nCustomerID.ToString();
                        txtsReturnStatus.Text = "1";     // 返回的是客户数据
                        sReturnStatus = txtsReturnStatus.Text;
                        ReturnURL(sReturnStatus);        // 返回客户数据
                    }

                    break;
            }
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires every handler, Load included, before base.OnInit runs.
        /// CALDETEC_PageInit is then called with this page.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.LnkBtnReceive.Click += new System.EventHandler(this.LnkBtnReceive_Click);
            this.LnkBtnVisit.Click += new System.EventHandler(this.LnkBtnVisit_Click);
            this.LnkBtnAddCustomer.Click += new System.EventHandler(this.LnkBtnAddCustomer_Click);
            this.LnkBtnToday.Click += new System.EventHandler(this.LnkBtnToday_Click);
            this.LnkBtnWeek.Click += new System.EventHandler(this.LnkBtnWeek_Click);
            this.LnkBtnMonth.Click += new System.EventHandler(this.LnkBtnMonth_Click);
            this.LnkBtnQuarter.Click += new System.EventHandler(this.LnkBtnQuarter_Click);
            this.LnkBtnYear.Click += new System.EventHandler(this.LnkBtnYear_Click);
            this.LnkBtnStartDate.Click += new System.EventHandler(this.LnkBtnStartDate_Click);
            this.dgdPublicInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdPublicInfo_PageIndexChanged);
            this.dgdPublicInfo.SelectedIndexChanged += new System.EventHandler(this.dgdPublicInfo_SelectedIndexChanged);
            this.ibtCustomerData.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
            this.ibtCustomerConnection.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
            this.ibtCustomerEvent.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
            this.ibtCustomerAction.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
            this.ibtCustomerFamily.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
            this.ibtCustomerProfession.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
            this.ibtCustomerCognition.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
            this.ibtCustomerPurchase.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
            this.ibtCustomerQuestionnaire.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
            this.ibtCustomerOpportunityInfo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
            this.ImgBtnOK.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnOK_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Keeps the detail tab the user already chose by reusing txtsReturnStatus. If the selected
        /// row's first cell is not an integer, nothing changes. The local nCustomerID hides the
        /// field.
        /// </summary>
        private void dgdPublicInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nCustomerID;
            if (new CheckData().IfStrToInt(dgdPublicInfo.SelectedItem.Cells[0].Text))
            {
                nCustomerID = int.Parse(dgdPublicInfo.SelectedItem.Cells[0].Text);
                txtnCustomerID.Text = nCustomerID.ToString();
                // 当前的链接明细
                string sReturnStatus = this.txtsReturnStatus.Text;
                ReturnURL(sReturnStatus);

            }
        }

        /// <summary>
        /// Shared pattern of the range buttons: set the title, go to page 0, empty the grid,
        /// compute the range, read the list type, rebind, store the range and recount. Resetting to
        /// page 0 shows the new result from its first page even when it has fewer pages than the
        /// old one.
        /// </summary>
        private void LnkBtnToday_Click(object sender, EventArgs e)    // 显示 "今天" 的客户明细
        {
            lblTime.Text = "时间范围：今天";
            dgdPublicInfo.CurrentPageIndex = 0;
            int nlRowCount = this.dgdPublicInfo.Items.Count;
            // Binding an empty table clears the old rows before the new query runs.
            if (nlRowCount > 0)
                ClearDataBind();

            DateStartDay = System.DateTime.Today;
            DateEndDay = System.DateTime.Today;
            // The list type is read back from the text box because the field was reset by this
            // request's Page_Load.
            nStatObjectType = int.Parse(TxtSaveStyle.Text.ToString());
            InitDataGrid(DateStartDay, DateEndDay, nStatObjectType);
            txtStartDate.Text = DateStartDay.ToString();
            txtEndDate.Text = DateEndDay.ToString();
            InitCountData(DateStartDay, DateEndDay);    // 计算统计数字
        }
        /// <summary>
        /// The week runs from the most recent Sunday through today.
        /// </summary>
        private void LnkBtnWeek_Click(object sender, EventArgs e)     //本周 Click
        {
            lblTime.Text = "时间范围：本周";
            dgdPublicInfo.CurrentPageIndex = 0;
            int nlRowCount = this.dgdPublicInfo.Items.Count;
            if (nlRowCount > 0)
                ClearDataBind();

            nSaveDate = 2;
            txtSaveDate.Text = nSaveDate.ToString();

            DateEndDay = System.DateTime.Today;
            System.DateTime SystemWeek = System.DateTime.Today;

            // Each weekday steps back to Sunday. Wednesday goes back 3 days, Monday back 1, and
            // Sunday starts on today itself.
            switch (SystemWeek.DayOfWeek)
            {
                case DayOfWeek.Monday: DateStartDay = System.DateTime.Today.AddDays(-1); break;
                case DayOfWeek.Tuesday: DateStartDay = System.DateTime.Today.AddDays(-2); break;
                case DayOfWeek.Wednesday: DateStartDay = System.DateTime.Today.AddDays(-3); break;
                case DayOfWeek.Thursday: DateStartDay = System.DateTime.Today.AddDays(-4); break;
                case DayOfWeek.Friday: DateStartDay = System.DateTime.Today.AddDays(-5); break;
                case DayOfWeek.Saturday: DateStartDay = System.DateTime.Today.AddDays(-6); break;
                case DayOfWeek.Sunday: DateStartDay = System.DateTime.Today; break;
            }

            nStatObjectType = int.Parse(TxtSaveStyle.Text.ToString());
            InitDataGrid(DateStartDay, DateEndDay, nStatObjectType);
            txtStartDate.Text = DateStartDay.ToString();
            txtEndDate.Text = DateEndDay.ToString();
            InitCountData(DateStartDay, DateEndDay);    // 计算统计数字
        }

        /// <summary>
        /// The month runs from its first day through today.
        /// </summary>
        private void LnkBtnMonth_Click(object sender, EventArgs e)    //本月 Click
        {
            lblTime.Text = "时间范围：本月";
            dgdPublicInfo.CurrentPageIndex = 0;
            int nlRowCount = this.dgdPublicInfo.Items.Count;
            if (nlRowCount > 0)
                ClearDataBind();

            nSaveDate = 3;
            txtSaveDate.Text = nSaveDate.ToString();

            DateEndDay = System.DateTime.Today;
            // For day 17, nDay is 16 and the start moves 16 days back to day 1. On day 1, nDay is
            // 0 and the start is today.
            int nDay = System.DateTime.Today.Day - 1;
            DateStartDay = System.DateTime.Today.AddDays(nDay * -1);
            nStatObjectType = int.Parse(TxtSaveStyle.Text.ToString());
            InitDataGrid(DateStartDay, DateEndDay, nStatObjectType);
            txtStartDate.Text = DateStartDay.ToString();
            txtEndDate.Text = DateEndDay.ToString();

            InitCountData(DateStartDay, DateEndDay);    // 计算统计数字

        }

        /// <summary>
        /// The quarter runs from the first day of its first month through today.
        /// </summary>
        private void LnkBtnQuarter_Click(object sender, EventArgs e)    //本季度 Click
        {
            lblTime.Text = "时间范围：本季度";
            dgdPublicInfo.CurrentPageIndex = 0;
            int nlRowCount = this.dgdPublicInfo.Items.Count;
            if (nlRowCount > 0)
                ClearDataBind();

            nSaveDate = 4;
            txtSaveDate.Text = nSaveDate.ToString();

            DateEndDay = System.DateTime.Today;
            int nMonth = System.DateTime.Today.Month;
            // x is the quarter's first month. Month 8 gives c = 7 % 3 = 1 and x = 7. Month 3 gives
            // c = 2 and x = 1. Month 10 gives c = 0 and x = 10.
            int y = 3;
            int c = (nMonth - 1) % y;
            int x = nMonth - c;

            // Builds the start as the first five characters of the short date text, then the
            // month, then "-01". This assumes the short date format starts with a four-digit year
            // and a one-character separator that DateTime.Parse can read back.
            string d = System.DateTime.Today.ToShortDateString();
            d = d.Substring(0, 5);
            d += x.ToString();
            d += "-01";

            DateStartDay = System.DateTime.Parse(d);
            nStatObjectType = int.Parse(TxtSaveStyle.Text.ToString());
            InitDataGrid(DateStartDay, DateEndDay, nStatObjectType);
            txtStartDate.Text = DateStartDay.ToString();
            txtEndDate.Text = DateEndDay.ToString();

            InitCountData(DateStartDay, DateEndDay);    // 计算统计数字
        }
        /// <summary>
        /// Changes only the list type, to 2, and keeps the stored range. The local date variables
        /// hide the fields of the same name.
        /// </summary>
        private void LnkBtnReceive_Click(object sender, EventArgs e)  // 显示 "接待来电" 的客户明细
        {
            lblShowStyle.Text = "接待来电";

            nSaveStyle = 2;           //保存的状态  接待来电
            TxtSaveStyle.Text = nSaveStyle.ToString();

            // The range set by the last range button is recovered from the text boxes.
            System.DateTime DateStartDay = System.DateTime.Parse(txtStartDate.Text);
            System.DateTime DateEndDay = System.DateTime.Parse(txtEndDate.Text);

            InitDataGrid(DateStartDay, DateEndDay, nSaveStyle);

            InitCountData(DateStartDay, DateEndDay);    // 计算统计数字
        }
        /// <summary>
        /// Same as LnkBtnReceive_Click with list type 3; the query differs only in its last
        /// argument.
        /// </summary>
        private void LnkBtnVisit_Click(object sender, EventArgs e)    // 显示 "接待来访" 的客户明细
        {
            lblShowStyle.Text = "接待来访";

            nSaveStyle = 3;           //保存的状态  接待来访
            TxtSaveStyle.Text = nSaveStyle.ToString();

            System.DateTime DateStartDay = System.DateTime.Parse(txtStartDate.Text);
            System.DateTime DateEndDay = System.DateTime.Parse(txtEndDate.Text);

            InitDataGrid(DateStartDay, DateEndDay, nSaveStyle);

            InitCountData(DateStartDay, DateEndDay);    // 计算统计数字
        }

        /// <summary>
        /// The year runs from its first day through today. With DayOfYear 40, nDay is 39 and the
        /// start moves 39 days back to day 1. Unlike week, month and quarter, this handler does not
        /// write txtSaveDate.
        /// </summary>
        private void LnkBtnYear_Click(object sender, EventArgs e)     //本年 Click
        {
            lblTime.Text = "时间范围：本年";
            dgdPublicInfo.CurrentPageIndex = 0;
            int nlRowCount = this.dgdPublicInfo.Items.Count;
            if (nlRowCount > 0)
                ClearDataBind();

            DateEndDay = System.DateTime.Today;
            int nDay = System.DateTime.Today.DayOfYear - 1;
            DateStartDay = System.DateTime.Today.AddDays(-1 * nDay);
            nStatObjectType = int.Parse(TxtSaveStyle.Text.ToString());
            InitDataGrid(DateStartDay, DateEndDay, nStatObjectType);
            txtStartDate.Text = DateStartDay.ToString();
            txtEndDate.Text = DateEndDay.ToString();
            InitCountData(DateStartDay, DateEndDay);    // 计算统计数字
        }

        /// <summary>
        /// Binds a new empty table so the grid renders no rows until the next InitDataGrid call.
        /// </summary>
        private void ClearDataBind()
        {
            DataTable dtbStat = new DataTable();
            dgdPublicInfo.DataSource = dtbStat;
            dgdPublicInfo.DataBind();
        }

        /// <summary>
        /// Only reveals the start-date panel; ImgBtnOK_Click applies the typed date.
        /// </summary>
        private void LnkBtnStartDate_Click(object sender, EventArgs e)    //起始日期 Click
        {
            this.pnlStartDate.Visible = true;
        }

        /// <summary>
        /// A DataGrid must be rebound after CurrentPageIndex changes, so the query reruns from the
        /// stored range and type. InitDataGrid then selects the first row of the new page and
        /// reloads the frame for it.
        /// </summary>
        private void dgdPublicInfo_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.dgdPublicInfo.CurrentPageIndex = e.NewPageIndex;
            System.DateTime DateStartDay = System.DateTime.Parse(txtStartDate.Text);
            System.DateTime DateEndDay = System.DateTime.Parse(txtEndDate.Text);
            int nSaveStyle = int.Parse(TxtSaveStyle.Text.ToString());
            InitDataGrid(DateStartDay, DateEndDay, nSaveStyle);             // 给表单绑定新查询数据
        }
        /// <summary>
        /// Resets all ten tab images to normal, then highlights the chosen tab with its "B" image.
        /// It also writes iframe markup for that tab's detail page into lblListFrame. An unknown
        /// status leaves every tab un-highlighted and the frame text unchanged.
        /// </summary>
        private void ReturnURL(string sReturnStatus)
        {
            // ICurrencyStauts：0	客户数据、1客户事件、2客户动向、3客户联系人、4客户家庭、5客户职业、6客户特征、7客户喜好、8客户问卷、9客户商机
            ImageUrlinitial();
            switch (sReturnStatus)
            {
                case "0":
                    {
                        // A Label emits its Text as raw HTML, so the frame is built as a markup
                        // string. Its src is single-quoted, which is why the customer ID goes
                        // through CustomerIDParam.
                        lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' " +
                            "style='BACKGROUND-COLOR: transparent'  name='Main' marginWidth='0' marginHeight='0' " +
                            "src='../CustomerInfo/CustomerData.aspx" + "?nReturnStatus=1&nCustomerID=" + CustomerIDParam() + "&nbtlVisible=2" + "&sReturnStatus=0" + "' frameBorder='0' width='100%' scrolling='no' height='100%'" +
                            " runat='server'></IFRAME>";

                        this.ibtCustomerData.ImageUrl = "../Images/cus-an01B.gif";

                        break;
                    }
                case "1":
                    {
                        // Tab "1" is the one every grid rebind falls back to, so this event page
                        // is the default frame content.
                        lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' " +
                            "style='BACKGROUND-COLOR: transparent'  name='Main' marginWidth='0' marginHeight='0' " +
                            "src='../CustomerInfo/CustomerEvent.aspx" + "?nReturnStatus=1&nCustomerID=" + CustomerIDParam() + "&nbtlVisible=2" + "&sReturnStatus=1" + "' frameBorder='0' width='100%' scrolling='no' height='100%'" +
                            " runat='server'></IFRAME>";

                        this.ibtCustomerEvent.ImageUrl = "../Images/cus-an02B.gif";

                        break;
                    }
                case "2":
                    {
                        lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' " +
                           "style='BACKGROUND-COLOR: transparent'  name='Main' marginWidth='0' marginHeight='0' " +
                           "src='../CustomerInfo/CustomerAction.aspx" + "?nReturnStatus=1&nCustomerID=" + CustomerIDParam() + "&nbtlVisible=2" + "&sReturnStatus=2" + "' frameBorder='0' width='100%' scrolling='no' height='100%'" +
                           " runat='server'></IFRAME>";

                        this.ibtCustomerAction.ImageUrl = "../Images/cus-an03B.gif";

                        break;
                    }
                case "3":
                    {
                        lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' " +
                           "style='BACKGROUND-COLOR: transparent'  name='Main' marginWidth='0' marginHeight='0' " +
                           "src='../CustomerInfo/CustomerConnection.aspx" + "?nReturnStatus=1&nCustomerID=" + CustomerIDParam() + "&nbtlVisible=2" + "&sReturnStatus=3" + "' frameBorder='0' width='100%' scrolling='no' height='100%'" +
                           " runat='server'></IFRAME>";

                        this.ibtCustomerConnection.ImageUrl = "../Images/cus-an04B.gif";

                        break;
                    }
                case "4":
                    {
                        lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' " +
                           "style='BACKGROUND-COLOR: transparent'  name='Main' marginWidth='0' marginHeight='0' " +
                           "src='../CustomerInfo/CustomerFamily.aspx" + "?nReturnStatus=1&nCustomerID=" + CustomerIDParam() + "&nbtlVisible=2" + "&sReturnStatus=4" + "' frameBorder='0' width='100%' scrolling='no' height='100%'" +
                           " runat='server'></IFRAME>";

                        this.ibtCustomerFamily.ImageUrl = "../Images/cus-an05B.gif";

                        break;
                    }
                case "5":
                    {
                        lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' " +
                           "style='BACKGROUND-COLOR: transparent'  name='Main' marginWidth='0' marginHeight='0' " +
                           "src='../CustomerInfo/CustomerProfession.aspx" + "?nReturnStatus=1&nCustomerID=" + CustomerIDParam() + "&nbtlVisible=2" + "&nReturnStatus=5" + "' frameBorder='0' width='100%' scrolling='no' height='100%'" +
                           " runat='server'></IFRAME>";

                        this.ibtCustomerProfession.ImageUrl = "../Images/cus-an06B.gif";

                        break;
                    }
                case "6":
                    {
                        lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' " +
                           "style='BACKGROUND-COLOR: transparent'  name='Main' marginWidth='0' marginHeight='0' " +
                           "src='../CustomerInfo/CustomerCognition.aspx" + "?nReturnStatus=1&nCustomerID=" + CustomerIDParam() + "&nbtlVisible=2" + "&nReturnStatus=6" + "' frameBorder='0' width='100%' scrolling='no' height='100%'" +
                           " runat='server'></IFRAME>";

                        this.ibtCustomerCognition.ImageUrl = "../Images/cus-an07B.gif";

                        break;
                    }
                case "7":
                    {
                        lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' " +
                          "style='BACKGROUND-COLOR: transparent'  name='Main' marginWidth='0' marginHeight='0' " +
                          "src='../CustomerInfo/CustomerPurchaseQuestion.aspx" + "?nReturnStatus=1&nCustomerID=" + CustomerIDParam() + "&nbtlVisible=2" + "&nReturnStatus=7" + "' frameBorder='0' width='100%' scrolling='no' height='100%'" +
                          " runat='server'></IFRAME>";

                        this.ibtCustomerPurchase.ImageUrl = "../Images/cus-an08B.gif";

                        break;
                    }
                case "8":
                    {
                        lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' " +
                          "style='BACKGROUND-COLOR: transparent'  name='Main' marginWidth='0' marginHeight='0' " +
                          "src='../CustomerInfo/CustomerQuestionnaire.aspx" + "?nReturnStatus=1&nCustomerID=" + CustomerIDParam() + "&nbtlVisible=2" + "&nReturnStatus=8" + "' frameBorder='' width='100%' scrolling='no' height='100%'" +
                          " runat='server'></IFRAME>";

                        this.ibtCustomerQuestionnaire.ImageUrl = "../Images/cus-an09B.gif";

                        break;
                    }
                case "9":
                    {
                        lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' " +
                          "style='BACKGROUND-COLOR: transparent'  name='Main' marginWidth='0' marginHeight='0' " +
                          "src='../CustomerInfo/CustomerOpportunityInfo.aspx" + "?nReturnStatus=1&nCustomerID=" + CustomerIDParam() + "&nbtlVisible=2" + "&nReturnStatus=9" + "' frameBorder='' width='100%' scrolling='no' height='100%'" +
                          " runat='server'></IFRAME>";

                        this.ibtCustomerOpportunityInfo.ImageUrl = "../Images/cus-an10B.gif";

                        break;
                    }
            }
        }

        /// <summary>
        /// URL-encodes the stored ID and then turns apostrophes into %27, since UrlEncode leaves
        /// them as is and an apostrophe would end the single-quoted src. A plain ID such as "12"
        /// passes through unchanged.
        /// </summary>
        private string CustomerIDParam()
        {
            return Server.UrlEncode(txtnCustomerID.Text).Replace("'", "%27");
        }

        /// <summary>
        /// Ten tab buttons share this handler, which tells them apart by the sender's control ID.
        /// An ID not listed keeps the previous digit, so the frame is rebuilt for the tab already
        /// shown.
        /// </summary>
        private void ibtCustomerData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // ICurrencyStauts：0	客户数据、1客户事件、2客户动向、3客户联系人、4客户家庭、5客户职业、6客户特征、7客户喜好、8客户问卷、9客户商机
            switch (((System.Web.UI.WebControls.ImageButton)sender).ID.ToString())
            {
                case "ibtCustomerData":
                    {
                        this.txtsReturnStatus.Text = "0";
                        break;
                    }
                case "ibtCustomerEvent":
                    {
                        this.txtsReturnStatus.Text = "1";
                        break;
                    }
                case "ibtCustomerAction":
                    {
                        this.txtsReturnStatus.Text = "2";
                        break;
                    }
                case "ibtCustomerConnection":
                    {
                        this.txtsReturnStatus.Text = "3";
                        break;
                    }
                case "ibtCustomerFamily":
                    {
                        this.txtsReturnStatus.Text = "4";
                        break;
                    }
                case "ibtCustomerProfession":
                    {
                        this.txtsReturnStatus.Text = "5";
                        break;
                    }
                case "ibtCustomerCognition":
                    {
                        this.txtsReturnStatus.Text = "6";
                        break;
                    }
                case "ibtCustomerPurchase":
                    {
                        this.txtsReturnStatus.Text = "7";
                        break;
                    }
                case "ibtCustomerQuestionnaire":
                    {
                        this.txtsReturnStatus.Text = "8";
                        break;
                    }
                case "ibtCustomerOpportunityInfo":
                    {
                        this.txtsReturnStatus.Text = "9";
                        break;
                    }
            }
            // 当前的链接明细

            string sReturnStatus = this.txtsReturnStatus.Text;
            ReturnURL(sReturnStatus);
        }

        /// <summary>
        /// Empties the grid and hides the panel first. The range changes only when the typed text
        /// is longer than one character; otherwise the grid stays empty and the counts stay as they
        /// were. DateTime.Parse throws on text it cannot read, and the end date is always today.
        /// </summary>
        private void ImgBtnOK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            ClearDataBind();
            this.pnlStartDate.Visible = false;
            int nStatObjectType = int.Parse(TxtSaveStyle.Text.ToString());
            if (this.txtInputStartDate.Text.ToString().Length > 1)
            {
                lblTime.Text = "时间范围：" + txtInputStartDate.Text;
                int nlRowCount = this.dgdPublicInfo.Items.Count;
                if (nlRowCount > 0)
                    ClearDataBind();

                DateTime DateStart;
                DateTime DateEnd;
                DateStart = System.DateTime.Parse(txtInputStartDate.Text);
                DateEnd = System.DateTime.Today;
                nStatObjectType = int.Parse(TxtSaveStyle.Text.ToString());
                InitDataGrid(DateStart, DateEnd, nStatObjectType);
                txtStartDate.Text = DateStart.ToString();
                txtEndDate.Text = DateEnd.ToString();
                InitCountData(DateStart, DateEnd);
            }
        }
        /// <summary>
        /// Normal images for all ten tabs; ReturnURL calls this before highlighting one of them.
        /// </summary>
        private void ImageUrlinitial()
        {
            this.ibtCustomerData.ImageUrl = "../Images/cus-an01.gif";
            this.ibtCustomerEvent.ImageUrl = "../Images/cus-an02.gif";
            this.ibtCustomerAction.ImageUrl = "../Images/cus-an03.gif";
            this.ibtCustomerConnection.ImageUrl = "../Images/cus-an04.gif";
            this.ibtCustomerFamily.ImageUrl = "../Images/cus-an05.gif";
            this.ibtCustomerProfession.ImageUrl = "../Images/cus-an06.gif";
            this.ibtCustomerCognition.ImageUrl = "../Images/cus-an07.gif";
            this.ibtCustomerPurchase.ImageUrl = "../Images/cus-an08.gif";
            this.ibtCustomerQuestionnaire.ImageUrl = "../Images/cus-an09.gif";
            this.ibtCustomerOpportunityInfo.ImageUrl = "../Images/cus-an10.gif";
        }

        /// <summary>
        /// 初始化统计数字
        /// </summary>

        private void InitCountData(DateTime StartDate, DateTime EndDate)
        {
            // Counts received calls, received visits and new customers for the range. A null query
            // result counts as 0.
            int nCount = 0;
            nStatType = 2;
            // The call count passes 1 as the fourth argument, while the visit count and the grid's
            // own queries pass 2.
            CustomerEventsDetail[] arly = new CustomerEventsDB().rGetMyCustomerDetail(int.Parse(Session["nUserID"].ToString()),
                                                                                     StartDate, EndDate, 1, nProjectID, nStatType);
            nCount = 0;
            if (arly != null)
                nCount = arly.Length;
            this.lblReceiveCall.Text = nCount.ToString();

            // Leaves the nStatType field at 3 after this method returns.
            nStatType = 3; ;
            arly = new CustomerEventsDB().rGetMyCustomerDetail(int.Parse(Session["nUserID"].ToString()),
                                                              StartDate, EndDate, 2, nProjectID, nStatType);
            nCount = 0;
            if (arly != null)
                nCount = arly.Length;
            this.lblReceiveVisit.Text = nCount.ToString();

            // Same query and arguments as list type 1 in InitDataGrid, so this count matches the
            // rows that list binds.
            CustomersDetail[] arlCustomerAdd = new CustomersDB().rGetMyCustomer(this.nOperatorID, StartDate, EndDate, 2, nProjectID, nRoleID);

            int nCount1 = 0;

            nCount1 = 0;
            if (arlCustomerAdd != null)
                nCount1 = arlCustomerAdd.Length;
            this.lblAddCustomer.Text = nCount1.ToString();

            // Writing the range back keeps the text boxes equal to the range just counted, which
            // later list-type and paging postbacks parse.
            txtStartDate.Text = StartDate.ToString();
            txtEndDate.Text = EndDate.ToString();
        }

        /// <summary>
        /// Same as LnkBtnReceive_Click with list type 1. That type takes the new-customer branch of
        /// InitDataGrid, which adds the name column.
        /// </summary>
        private void LnkBtnAddCustomer_Click(object sender, EventArgs e)  //  显示 "新增客户" 的客户明细
        {
            lblShowStyle.Text = "新增客户";

            nSaveStyle = 1;        //保存的状态  新增客户
            TxtSaveStyle.Text = nSaveStyle.ToString();

            System.DateTime DateStartDay = System.DateTime.Parse(txtStartDate.Text);
            System.DateTime DateEndDay = System.DateTime.Parse(txtEndDate.Text);

            InitDataGrid(DateStartDay, DateEndDay, nSaveStyle);

            this.InitCountData(DateStartDay, DateEndDay);    // 计算统计数字
        }
    }
}
