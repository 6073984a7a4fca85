/*
 * An ASP.NET Web Forms page that lists one company's receipt books in a paged DataGrid and shows
 * the selected book in an edit form below it. Page_Load works out the company id, binds the grid,
 * selects the first row and calls Record_Refresh to load that record into the fields and
 * dropdowns. The Insert and Update buttons unlock the fields and write "New" or "Update" into
 * txtState. Save builds a ReceiptBooksDetail from the fields and sends it to ReceiptMng as an
 * insert or an update depending on txtState, and Delete removes the selected row. The text boxes
 * txtState, txtCompanyID, txtReceiptBookID and txtUserID carry the page's working state from one
 * postback to the next.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.WebControls;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common;

namespace CALDETEC.Web.Financial.FinancialOperate
{
    /// <summary>
    /// ReceiptBooks 的摘要说明。
    /// </summary>
    public class ReceiptBooks : PageBase
    {
        #region 页面元素定义
        //====================================================================
        //页 面 元 素 定 义
        //====================================================================
        public CALDETEC.Web.Include.UCButtonList myUCButtonList;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label lblCompanyName;
        protected System.Web.UI.WebControls.DataGrid dgdReceiptBooks;
        protected System.Web.UI.WebControls.Label Label1;
        /// <summary>
        /// Holds the user id of the loaded record; Record_Save fills it from the session when it is
        /// empty or 0.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtUserID;
        /// <summary>
        /// Edit mode carried across postbacks: "New" after Insert, "Update" after Update, ""
        /// otherwise; Record_Save reads it to choose between insert and update.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtState;
        /// <summary>
        /// Company whose books are listed; it is parsed as an int wherever the grid or dropdown is
        /// rebound, so it must always hold a number.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtCompanyID;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox txtBookCode;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox txtPurchaseDate;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.DropDownList ddlUseEntityType;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.DropDownList ddlUseEntityName;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.TextBox txtUseDate;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.TextBox txtGetUser;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.TextBox txtBeginCode;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.TextBox txtEndCode;
        protected System.Web.UI.WebControls.Label Label14;
        /// <summary>
        /// Record_Save reads only whether this box is empty; when it is empty a cancelled book gets
        /// the current time as its cancel date.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtVerifyCancelDate;
        protected System.Web.UI.WebControls.CheckBox chkIsCheck;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        /// <summary>
        /// Id of the record shown in the form; Record_Save parses it into nReceiptBookID and
        /// ignores a parse failure.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtReceiptBookID;
        protected System.Web.UI.WebControls.CheckBox chkVerifyCancel;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvBookCode;
        protected System.Web.UI.WebControls.ValidationSummary vdsReceiptBooks;
        protected System.Web.UI.WebControls.RangeValidator rgvPurchaseDate;
        protected System.Web.UI.WebControls.RangeValidator rgvUseDate;
        protected System.Web.UI.WebControls.RangeValidator rgvVerifyCancelDate;
        /// <summary>
        /// Its MinimumValue is replaced with the purchase date text whenever that text changes.
        /// </summary>
        protected System.Web.UI.WebControls.RangeValidator rgvDateChk;
        protected System.Web.UI.WebControls.Label Label15;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvBeginCode;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvEndCode;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.CompareValidator cpvbgn_end;
        protected System.Web.UI.WebControls.TextBox txtUseCompanyID1;
        protected System.Web.UI.WebControls.TextBox txtUseProjectID1;
        protected System.Web.UI.WebControls.TextBox txtPrefixCode;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        #endregion

        #region 窗体初始化及控件事件处理过程
        //========================================================================
        //窗体初始化及控件事件处理过程
        //========================================================================
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent wires the grid and control events before the base page
            // initialises, and CALDETEC_PageInit runs after both.
            base.OnInit(e);
            CALDETEC_PageInit(this);
        }

        private void InitializeComponent() {    
            this.dgdReceiptBooks.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdReceiptBooks_PageIndexChanged);
            this.dgdReceiptBooks.SelectedIndexChanged += new System.EventHandler(this.dgdReceiptBooks_SelectedIndexChanged);
            this.txtPurchaseDate.TextChanged += new System.EventHandler(this.txtPurchaseDate_TextChanged);
            this.ddlUseEntityType.SelectedIndexChanged += new System.EventHandler(this.ddlUseEntityType_SelectedIndexChanged);
            this.chkIsCheck.CheckedChanged += new System.EventHandler(this.chkIsCheck_CheckedChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        //**********************************************************************   
        //页面初始化过程
        //**********************************************************************   
        private void Page_Load(object sender, System.EventArgs e)
        {
            // These handlers are attached on every request, postbacks included, because ASP.NET
            // raises image button click events after Load; attaching them only on the first
            // request would leave postback clicks unhandled.
            myUCButtonList.ibtInsert.Click += new ImageClickEventHandler(ibtInsert_Click);
            myUCButtonList.ibtSave.Click += new ImageClickEventHandler(ibtSave_Click);
            myUCButtonList.ibtDelete.Click += new ImageClickEventHandler(ibtDelete_Click);
            myUCButtonList.ibtCancel.Click += new ImageClickEventHandler(ibtCancel_Click);
            myUCButtonList.ibtUpdate.Click += new ImageClickEventHandler(ibtUpdate_Click);
            if (!this.Page.IsPostBack)
            {
                txtCompanyID.Text = "";
                // The session value is checked before the request parameter. One of the two must
                // supply a number, because the text is parsed as an int on the next lines.
                if (Session["nCompanyID"] != null)
                    txtCompanyID.Text = Session["nCompanyID"].ToString();
                else if (Request.Params["nCompanyID"] != null)
                    txtCompanyID.Text = Request.Params["nCompanyID"].ToString();
                // The company name label is filled only when a company record is found for the id.
                CompaniesDetail oData = new CompaniesDB().GetCompaniesInfo(int.Parse(txtCompanyID.Text));
                if (oData != null)
                    lblCompanyName.Text = oData.sCompanyName.ToString();
                DataGridBind(int.Parse(txtCompanyID.Text));
                // Selects the first row so that Record_Refresh has a record to load; DataGridBind
                // also resets an out-of-range selection to 0.
                dgdReceiptBooks.SelectedIndex = 0;
                Record_Refresh();
                txtState.Text = "";
            }
            else
                txtCompanyID.Text = Session["nCompanyID"].ToString();
        }

        //**********************************************************************   
        //分页过程
        //**********************************************************************   
        private void dgdReceiptBooks_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The DataGrid shows a new page only after rebinding. Selection returns to the first
            // row of the new page, and Record_Refresh then loads that row.
            this.dgdReceiptBooks.CurrentPageIndex = e.NewPageIndex;
            this.dgdReceiptBooks.SelectedIndex = 0;
            DataGridBind(int.Parse(this.txtCompanyID.Text));
            Record_Refresh();
        }
        //**********************************************************************   
        //触发行选择更新
        //**********************************************************************   
        private void dgdReceiptBooks_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads the newly selected row's record into the form.
            Record_Refresh();
        }
        //**********************************************************************   
        //使用方类型选择更新
        //**********************************************************************   
        private void ddlUseEntityType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads the entity-name dropdown with companies or projects to match the chosen
            // type.
            DdlBind();
        }

        //**********************************************************************   
        //日期选择
        //**********************************************************************   
        private void txtPurchaseDate_TextChanged(object sender, EventArgs e)
        {
            // Sets the lower bound of rgvDateChk to whatever purchase date text was entered, so
            // that validator's date is compared against the purchase date.
            this.rgvDateChk.MinimumValue = this.txtPurchaseDate.Text;
        }

        private void chkIsCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the rule that a book can be marked cancelled only while it is checked:
            // clearing chkIsCheck also clears chkVerifyCancel.
            if (this.chkIsCheck.Checked == false)
                this.chkVerifyCancel.Checked = false;
        }

        #endregion


        #region 数据库绑定及记录操作过程
        //========================================================================
        //数据库绑定及记录操作过程
        //========================================================================
        // 对象列表
        private int DataGridBind(int nParentID)
        {
            // Always returned as 0; callers ignore the result.
            int nRetVal = 0;
            string[] sFldA = new string[1];
            string[] sFldP = new string[1];
            string[] sMarriedA = new string[1];
            // The query is three parallel one-element arrays: selected fields, filter column and
            // condition. For company 5 this gives fields "*", column "nCompanyID" and condition
            // "=5".
            sFldA[0] = "*";
            sFldP[0] = "nCompanyID";
            sMarriedA[0] = "=" + nParentID.ToString();
            TraceDebug.nWriteLog(TraceDebug.OwnerID.System, "财务操作", "ReceiptBooks/DataGridBind" + this.txtCompanyID.Text);
            ReceiptBooksDetail[] roReceiptBooksDetail = new ReceiptBooksDB().GetReceiptBooksInfo(sFldA, sFldP, sMarriedA);
            TraceDebug.nWriteLog(TraceDebug.OwnerID.System, "财务操作", "ReceiptBooks/DataGridBind 取到数据", roReceiptBooksDetail, typeof(ReceiptBooksDetail));
            // The detail array becomes a DataTable so that display-only columns can be added
            // before binding.
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(roReceiptBooksDetail, typeof(ReceiptBooksDetail));

            // Two display columns that the loop below fills. Rows that match none of its cases are
            // never assigned a value.
            dt.Columns.Add("sUseEntityName", typeof(string)).DefaultValue = "";
            dt.Columns.Add("sCurrentState", typeof(string)).DefaultValue = "";

            foreach (DataRow oRow in dt.Rows)
            {
                // Each row resolves a display name from its use-entity type. Type 1 looks up
                // nUseCompanyID as a company and shows "分公司：" plus its name. Type 2 looks up
                // nUseProjectID as a project and shows "项目：" plus its name. An empty id gives "",
                // and a failed lookup leaves the column unassigned.
                oRow.BeginEdit();
                //遍历部门DataTable,根据nUseEntityType是否等于1来设置根据nDepartmentID来取分/项目名称
                if (oRow["nUseEntityType"].ToString() == "1")
                {
                    if (oRow["nUseCompanyID"].ToString() != "")
                    {
                        CALDETEC.Common.Data.CompaniesDetail oCompanyInfo = new CALDETEC.DataAccess.CompaniesDB().GetCompaniesInfo(int.Parse(oRow["nUseCompanyID"].ToString()));
                        if (oCompanyInfo != null)
                        {
                            string sDepartmentName = oCompanyInfo.sCompanyName;
                            oRow["sUseEntityName"] = "分公司：" + oCompanyInfo.sCompanyName;
                        }
                    }
                    else
                        oRow["sUseEntityName"] = "";
                }
                if (oRow["nUseEntityType"].ToString() == "2")
                {
                    if (oRow["nUseProjectID"].ToString() != "")
                    {
                        CALDETEC.Common.Data.RealtyProjectsDetail oRealtyProjectsInfo = new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(int.Parse(oRow["nUseProjectID"].ToString()));
                        if (oRealtyProjectsInfo != null)
                        {
                            string sProjectName = oRealtyProjectsInfo.sProjectName;
                            oRow["sUseEntityName"] = "项目：" + oRealtyProjectsInfo.sProjectName;
                        }
                    }
                    else
                        oRow["sUseEntityName"] = "";
                }

                // Maps the numeric nVerifyCancel code to a status label: 1 gives 有效, 2 gives 取消
                // and 3 gives 使用中; any other code leaves sCurrentState unassigned. The value must
                // parse as an int.
                switch (int.Parse(oRow["nVerifyCancel"].ToString()))
                {
                    case 1:
                        oRow["sCurrentState"] = "有效";
                        break;
                    case 2:
                        oRow["sCurrentState"] = "取消";
                        break;
                    case 3:
                        oRow["sCurrentState"] = "使用中";
                        break;
                }
                oRow.EndEdit();
            }
            this.dgdReceiptBooks.DataSource = dt;
            this.dgdReceiptBooks.DataBind();

            // After every rebind the form fields are left read-only.
            this.LockEdit(false);

            // Resets the selection to the first row when there is none or when it points past the
            // rows now on the page, for example after a delete shortens the last page.
            if (this.dgdReceiptBooks.SelectedIndex == -1 || this.dgdReceiptBooks.SelectedIndex >= this.dgdReceiptBooks.Items.Count)
                this.dgdReceiptBooks.SelectedIndex = 0;

            return nRetVal;
        }

        //绑定下拉菜单
        private void DdlBind()
        {
            // An unparseable company id is swallowed and 0 is used instead, so the queries below
            // run with the condition "=0".
            int nAgentID = 0;
            try
            {
                nAgentID = int.Parse(txtCompanyID.Text);
            }
            catch { }

            string[] sFldA = new string[1];
            string[] sFldP = new string[1];
            string[] sMarriedA = new string[1];
            sFldA[0] = "*";
            sFldP[0] = "nCompanyID";
            sMarriedA[0] = "=" + nAgentID.ToString();
            DataTable dt;
            // The branch is chosen by the selected item's display Text: "项目" loads the company's
            // projects, and anything else loads companies. Record_Refresh, by contrast, selects
            // the type by item Value.
            if (this.ddlUseEntityType.SelectedItem.Text == "项目")
            {
                TraceDebug.nWriteLog(TraceDebug.OwnerID.System, "财务操作", "ReceiptBooks/DdlBind(Project)" + this.txtCompanyID.Text);
                RealtyProjectsDetail[] roRealtyProjectsInfo = new RealtyProjectsDB().GetRealtyProjectsInfo(sFldA, sFldP, sMarriedA);
                TraceDebug.nWriteLog(TraceDebug.OwnerID.System, "财务操作", "ReceiptBooks/DdlBind(Project) 取到数据" + this.txtCompanyID.Text);
                dt = ArraryToDataTable.rConvertArraryToDataTable(roRealtyProjectsInfo, typeof(RealtyProjectsDetail));
                this.ddlUseEntityName.DataSource = dt;
                this.ddlUseEntityName.DataTextField = "sProjectName";
                this.ddlUseEntityName.DataValueField = "nProjectID";
            }
            else
            {
                TraceDebug.nWriteLog(TraceDebug.OwnerID.System, "财务操作", "ReceiptBooks/DdlBind(Company)" + this.txtCompanyID.Text);
                CompaniesDetail[] roCompaniesInfo = new CompaniesDB().GetCompaniesInfo(sFldA, sFldP, sMarriedA);
                TraceDebug.nWriteLog(TraceDebug.OwnerID.System, "财务操作", "ReceiptBooks/DdlBind(Company) 取到数据" + this.txtCompanyID.Text);
                dt = ArraryToDataTable.rConvertArraryToDataTable(roCompaniesInfo, typeof(CompaniesDetail));
                this.ddlUseEntityName.DataSource = dt;
                this.ddlUseEntityName.DataTextField = "sCompanyName";
                this.ddlUseEntityName.DataValueField = "nCompanyID";
            }


            // Ceiling division of the dropdown's row count by the grid page size. For example, 23
            // rows with a page size of 10 give 23 / 10 = 2 with remainder 3, so the result is 3.
            int iSumCount = dt.Rows.Count;
            int iPageCount = this.dgdReceiptBooks.PageSize;
            int iPageSum = 0;
            if (iSumCount % iPageCount == 0)
                iPageSum = iSumCount / iPageCount;
            else
                iPageSum = iSumCount / iPageCount + 1;

            // Clamps the grid's current page into range using the grid's own PageCount.
            if (this.dgdReceiptBooks.CurrentPageIndex >= this.dgdReceiptBooks.PageCount || this.dgdReceiptBooks.CurrentPageIndex < 0)
                this.dgdReceiptBooks.CurrentPageIndex = 0;
            // The bind happens after the source and the text and value fields are chosen above, so
            // the items use the name and id columns of the chosen table.
            this.ddlUseEntityName.DataBind();

            // Applies the same selection clamp as DataGridBind.
            if (this.dgdReceiptBooks.SelectedIndex == -1 || this.dgdReceiptBooks.SelectedIndex >= this.dgdReceiptBooks.Items.Count)
                this.dgdReceiptBooks.SelectedIndex = 0;
        }

        //模态控制
        private void LockEdit(bool bLock)
        {

            // Despite the parameter name, true enables the fields for editing and false makes them
            // read-only. txtCompanyID is toggled with the rest.
            txtBeginCode.Enabled = bLock;
            txtCompanyID.Enabled = bLock;
            txtEndCode.Enabled = bLock;
            txtGetUser.Enabled = bLock;
            txtPurchaseDate.Enabled = bLock;
            txtBookCode.Enabled = bLock;
            txtRemark.Enabled = bLock;
            txtUseDate.Enabled = bLock;
            chkIsCheck.Enabled = bLock;
            chkVerifyCancel.Enabled = bLock;
            ddlUseEntityType.Enabled = bLock;
            ddlUseEntityName.Enabled = bLock;
            chkIsCheck.Enabled = bLock;
            chkVerifyCancel.Enabled = bLock;
            txtPrefixCode.Enabled = bLock;
        }

        //新增
        private void Record_New()
        {
            // Clears the editable fields for a new entry. txtReceiptBookID and txtUserID keep the
            // values of the previously shown record. For an insert, Record_Save replaces the user
            // id with the current operator's id.
            txtBeginCode.Text = "";
            txtEndCode.Text = "";
            txtGetUser.Text = "";
            txtPurchaseDate.Text = "";
            txtBookCode.Text = "";
            txtRemark.Text = "";
            txtUseDate.Text = "";
            chkIsCheck.Checked = false;
            chkVerifyCancel.Checked = false;
            txtPrefixCode.Text = "";
        }

        //记录显示
        private void Record_Refresh()
        {
            // Every refresh returns the form to read-only, which also discards any unsaved edits.
            myUCButtonList.ibtListRefresh();
            this.LockEdit(false);

            int iID = 0;
            // The record id is read from the first cell of the selected grid row, so that cell
            // must hold the numeric nReceiptBookID. With no rows or no selection the id stays 0
            // and the form is cleared.
            if (this.dgdReceiptBooks.Items.Count > 0 && this.dgdReceiptBooks.SelectedItem != null)
                iID = int.Parse(this.dgdReceiptBooks.SelectedItem.Cells[0].Text.ToString());
            // This first bind fills the dropdown for whatever type is currently selected, even
            // when the form ends up being cleared.
            DdlBind();
            if (iID != 0)
            {
                // The lookup result is used without a null check, so the id from the grid must
                // exist.
                ReceiptBooksDetail oData = new ReceiptBooksDB().GetReceiptBooksInfo(iID);
                this.txtBeginCode.Text = oData.sBeginCode;
                this.txtEndCode.Text = oData.sEndCode;
                this.txtGetUser.Text = oData.sGetUser;
                this.txtPurchaseDate.Text = oData.dtPurchaseDate.ToShortDateString();
                this.txtReceiptBookID.Text = oData.nReceiptBookID.ToString();
                this.txtBookCode.Text = oData.sBookCode.ToString();
                this.txtRemark.Text = oData.sRemark;
                this.txtReceiptBookID.Text = oData.nReceiptBookID.ToString();
                // A use date whose short date string equals "1900-1-1" is shown as an empty box
                // instead of that date.
                if (oData.dtUseDate.ToShortDateString() != "1900-1-1")
                    this.txtUseDate.Text = oData.dtUseDate.ToShortDateString();
                else
                    txtUseDate.Text = "";
                this.txtPrefixCode.Text = oData.sPrefixCode;
                this.txtUserID.Text = oData.nUserID.ToString();
                
                // Status code 2 sets the cancel box; codes 1 and 3 leave it clear.
                chkVerifyCancel.Checked = oData.nVerifyCancel == 2 ? true : false;

                chkIsCheck.Checked = oData.nisCheck == 1 ? true : false;

                // FindByValue returns null when the record's type is not in the list, and IndexOf
                // then yields -1.
                this.ddlUseEntityType.SelectedIndex = this.ddlUseEntityType.Items.IndexOf(this.ddlUseEntityType.Items.FindByValue(oData.nUseEntityType.ToString()));
                // A second bind is needed because the type has just changed; the entity id must be
                // looked up among the matching companies or projects.
                DdlBind();
                // Type 1 selects the record's company in the dropdown, and any other type selects
                // its project; an id not found in the list gives index -1.
                if (oData.nUseEntityType == 1)
                    this.ddlUseEntityName.SelectedIndex = this.ddlUseEntityName.Items.IndexOf(this.ddlUseEntityName.Items.FindByValue(oData.nUseCompanyID.ToString()));
                else
                    this.ddlUseEntityName.SelectedIndex = this.ddlUseEntityName.Items.IndexOf(this.ddlUseEntityName.Items.FindByValue(oData.nUseProjectID.ToString()));
                // Re-applies the rule that cancelled requires checked, in case stored data has
                // status 2 without the check flag.
                if (chkIsCheck.Checked == false)
                    chkVerifyCancel.Checked = false;
            }
            else
            {
                // With no selected record every field is blanked, including txtReceiptBookID and
                // txtUserID, so a later save starts without a record id.
                this.txtBeginCode.Text = "";
                this.txtEndCode.Text = "";
                this.txtGetUser.Text = "";
                this.txtPurchaseDate.Text = "";
                this.txtBookCode.Text = "";
                this.txtRemark.Text = "";
                this.txtReceiptBookID.Text = "";
                this.txtUseDate.Text = "";
                this.txtUserID.Text = "";
                chkIsCheck.Checked = false;
                chkVerifyCancel.Checked = false;
                this.txtPrefixCode.Text = "";
            }
        }

        //记录保存
        private void Record_Save()
        {
            ReceiptBooksDetail DataDetail = new ReceiptBooksDetail();
            // Any parse failure in this block, such as a malformed date or company id, shows a
            // "data entry error" alert and returns before anything is written.
            try
            {
                // Empty date boxes leave the corresponding detail fields at their default values.
                if (txtPurchaseDate.Text != "")
                    DataDetail.dtPurchaseDate = System.DateTime.Parse(txtPurchaseDate.Text);
                if (txtUseDate.Text != "")
                    DataDetail.dtUseDate = System.DateTime.Parse(txtUseDate.Text);
                DataDetail.nCompanyID = int.Parse(this.txtCompanyID.Text);
                if (chkIsCheck.Checked)
                    DataDetail.nisCheck = 1;
                else
                    DataDetail.nisCheck = 0;
                // An empty or non-numeric record id is ignored, so nReceiptBookID keeps its
                // default; for a new record the id is not used.
                try
                {
                    DataDetail.nReceiptBookID = int.Parse(this.txtReceiptBookID.Text);
                }
                catch { }
                DataDetail.nUseEntityType = int.Parse(this.ddlUseEntityType.SelectedItem.Value);
                try
                {
                    // Only one of the two use ids is filled: the company id for type 1 and the
                    // project id otherwise. A missing dropdown selection is swallowed.
                    if (DataDetail.nUseEntityType == 1)
                        DataDetail.nUseCompanyID = int.Parse(this.ddlUseEntityName.SelectedItem.Value);
                    else
                        DataDetail.nUseProjectID = int.Parse(this.ddlUseEntityName.SelectedItem.Value);
                }
                catch { }

                // An empty or zero user id is replaced by the session's nUserID, so an existing
                // record keeps its original user.
                if (txtUserID.Text == "")
                    txtUserID.Text = Session["nUserID"].ToString();
                else if (int.Parse(txtUserID.Text) == 0)
                    txtUserID.Text = Session["nUserID"].ToString();
                DataDetail.nUserID = int.Parse(txtUserID.Text);
                // Status 2 is stored only when both boxes are ticked; every other combination
                // stores 1. For example, checked but not cancelled gives 1. Status 3 is never
                // produced here.
                if(chkIsCheck.Checked && chkVerifyCancel.Checked)
                {
                    DataDetail.nVerifyCancel =2;
                    if (this.txtVerifyCancelDate.Text == "")
                        DataDetail.dtVerifyCancelDate = System.DateTime.Now;
                }
                else
                    DataDetail.nVerifyCancel =1;
                
                DataDetail.sBeginCode = txtBeginCode.Text;
                DataDetail.sEndCode = txtEndCode.Text;
                DataDetail.sBookCode = txtBookCode.Text;
                DataDetail.sGetUser = txtGetUser.Text;
                DataDetail.sRemark = txtRemark.Text;
                DataDetail.sPrefixCode = txtPrefixCode.Text;


            }
            catch
            {
                string beScript = "<script language= javascript>alert('数据录入错误！--新增错误');</script>";
                Response.Write(beScript);
                return;
            }

            // Only the exact state "New" inserts. "Update" and "" both go to Record_Update, so
            // clicking Save without first pressing Insert or Update sends an update for the loaded
            // record id.
            if (txtState.Text == "New")
            {
                // New records are stamped with the base page's current operator id, overriding the
                // user id chosen above.
                DataDetail.nUserID = rOperatorDetail.nOperatorID;
                Record_Insert(DataDetail);
            }
            else
                Record_Update(DataDetail);
        }

        //记录新增到数据库
        private void Record_Insert(ReceiptBooksDetail DataDetail)
        {
            // Nothing is written while the page validators report errors, for example a missing
            // book code or an invalid date range; the method then returns silently.
            if (Page.IsValid == true)
            {
                try
                {
                    TraceDebug.nWriteLog(TraceDebug.OwnerID.System, "财务操作", "ReceiptBooks/InsRecord()");
                    OperatorDetail oOperator = new OperatorDetail();
                    int nRetVal = new ReceiptMng().nInsertReceiptBook(DataDetail, rOperatorDetail);
                    TraceDebug.nWriteLog(TraceDebug.OwnerID.System, "财务操作", "ReceiptBooks/InsRecord()", DataDetail, typeof(ReceiptBooksDetail));
                    // Any non-negative return counts as success. A negative value is treated as an
                    // error code and looked up in ErrorInformations for the alert text.
                    if (nRetVal >= 0)
                    {
                        // Rebinds the grid and reloads the form, so the list reflects the insert
                        // and the form is locked again.
                        DataGridBind(int.Parse(this.txtCompanyID.Text));
                        Record_Refresh();
                    }
                    else
                    {
                        ErrorInformationsDetail DetailData = new ErrorInformationsDB().GetErrorInformationsInfo(nRetVal);
                        string beScript = "<script language= javascript>alert('操作数据库错误：" + DetailData.sErrorDescription + "');</script>";
                        Response.Write(beScript);
                    }
                }
                catch
                {
                    string beScript = "<script language= javascript>alert('操作数据库错误！--新增错误');</script>";
                    Response.Write(beScript);
                }
            }
        }

        //记录更新到数据库
        private void Record_Update(ReceiptBooksDetail DataDetail)
        {
            if (Page.IsValid == true)
            {
                try
                {
                    TraceDebug.nWriteLog(TraceDebug.OwnerID.System, "财务操作", "ReceiptBooks/UpdateRecord()");
                    int nResult = new ReceiptMng().nUpdateReceiptBook(DataDetail, rOperatorDetail);
                    TraceDebug.nWriteLog(TraceDebug.OwnerID.System, "财务操作", "ReceiptBooks/UpdateRecord()", DataDetail, typeof(ReceiptBooksDetail));
                    // Unlike insert, only 0 counts as success here; any other result is looked up
                    // as an error code.
                    if (nResult == 0)
                    {
                        DataGridBind(int.Parse(this.txtCompanyID.Text));
                        Record_Refresh();
                    }
                    else
                    {
                        ErrorInformationsDetail DetailData = new ErrorInformationsDB().GetErrorInformationsInfo(nResult);
                        string beScript = "<script language= javascript>alert('操作数据库错误：" + DetailData.sErrorDescription + "');</script>";
                        Response.Write(beScript);
                    }
                }
                catch
                {
                    // Exceptions from the update call or the error lookup end up in this generic
                    // alert.
                    string beScript = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
                    Response.Write(beScript);
                }
            }
        }

        //记录在数据库中删除
        private void Record_Delete(int ReceiptBookID)
        {
            try
            {
                TraceDebug.nWriteLog(TraceDebug.OwnerID.System, "财务操作", "ReceiptBooks/DeleteRecord()");
                OperatorDetail oOperator = new OperatorDetail();
                
                // The id to delete is read again from the selected row's first cell.
                int nReceiptBookID = int.Parse(this.dgdReceiptBooks.SelectedItem.Cells[0].Text);
                int nResult = new ReceiptMng().nDeleteReceiptBook(nReceiptBookID, rOperatorDetail);
                TraceDebug.nWriteLog(TraceDebug.OwnerID.System, "财务操作", "ReceiptBooks/DeleteRecord() 执行完成");
                // A successful delete only rebinds the grid; ibtDelete_Click reloads the form
                // afterwards.
                if (nResult == 0)
                    DataGridBind(int.Parse(this.txtCompanyID.Text));
                else
                {
                    // A non-zero result is looked up as an error code, and its description is
                    // shown in an alert.
                    ErrorInformationsDetail DetailData = new ErrorInformationsDB().GetErrorInformationsInfo(nResult);
                    string beScript = "<script language= javascript>alert('操作数据库错误：" + DetailData.sErrorDescription + "');</script>";
                    Response.Write(beScript);
                }
            }
            catch {
                string beScript = "<script language= javascript>alert('操作数据库错误！--删除错误');</script>";
                Response.Write(beScript);
            }
        }
        #endregion

        #region 页面控件操作事件
        //========================================================================
        //页面操作事件
        //========================================================================
        //新增事件
        private void ibtInsert_Click(object sender, ImageClickEventArgs e)
        {
            // Unlocks the form, clears it and marks the state "New", so the next Save inserts.
            this.LockEdit(true);
            Record_New();
            this.txtState.Text = "New";
        }

        //保存事件
        private void ibtSave_Click(object sender, ImageClickEventArgs e)
        {
            // txtState is cleared whatever the outcome. After a failed insert, a second Save
            // therefore goes down the update path.
            Record_Save();
            this.txtState.Text = "";
        }

        //更新事件
        private void ibtUpdate_Click(object sender, ImageClickEventArgs e)
        {
            // Keeps the loaded values and unlocks them; the state "Update" makes the next Save
            // update txtReceiptBookID's record.
            this.LockEdit(true);
            this.txtState.Text = "Update";
        }

        //删除事件
        private void ibtDelete_Click(object sender, ImageClickEventArgs e)
        {
            // Only attempts a delete when the grid has rows and a selected item.
            if (this.dgdReceiptBooks.Items.Count != 0 && this.dgdReceiptBooks.SelectedItem != null)
                Record_Delete(int.Parse(this.dgdReceiptBooks.SelectedItem.Cells[0].Text));
            txtState.Text = "";
            // Reloads the form from the selection left after the rebind, or clears it when no rows
            // remain.
            Record_Refresh();
        }

        //取消事件
        private void ibtCancel_Click(object sender, ImageClickEventArgs e)
        {
            // Cancelling clears the edit state, relocks the form and reloads the selected record,
            // discarding any typed changes.
            this.txtState.Text = "";
            Record_Refresh();
        }
        #endregion
    }
}
