/*
 * Shows a customer's habits as grouped checkbox lists and saves the ticked ones. The page reads
 * the company, project, customer and lock status from the request during init. It builds one
 * header row and one CheckBoxList row per parameter group in tabHabitArea, and ticks the habits
 * the customer already has. Lock status 0 makes the lists read-only and shows the update button; 1
 * makes them editable and shows save and cancel. Update and cancel redirect back to this page with
 * the other lock status. Save sends the ticked IDs as a comma-joined string to CustomerMng and
 * then redirects back locked.
 */
namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// CustomerAction 的摘要说明
	/// </summary>
	using System;
    using System.Data;
    using System.Reflection; //用于获池得控件的类型名字
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using CALDETEC.Common.Data;
    using CALDETEC.Common.Debug;
    using CALDETEC.BusinessRules;
    using CALDETEC.DataAccess;
    using System.Configuration;//AppSettingsReader

    public class CustomerAction : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        /// <summary>
        /// Holds the customer ID taken from the request, so DisplayHabbit, ButtonSave and the
        /// redirect handlers can read it back later in the request.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnCustomerID;
        protected System.Web.UI.WebControls.TextBox txtnProjectID;
        protected System.Web.UI.WebControls.TextBox txtnCompanyID;
        /// <summary>
        /// Starts empty and is filled at runtime by DisplayHabbit; LockmyUC, unLockmyUC and
        /// ButtonSave find the checkbox lists by walking its rows and cells.
        /// </summary>
        protected System.Web.UI.WebControls.Table tabHabitArea;
        protected System.Web.UI.WebControls.Label lblHabit;
        protected System.Web.UI.WebControls.Panel pnlHabit;
        protected System.Web.UI.UserControl myUCButtonList;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The dynamic checkbox lists are built here, during init, so they are already in the
        /// control tree when view state and posted checkbox values are applied.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new ImageClickEventHandler(this.ibtSave_Click);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(this.ibtCancel_Click);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(this.ibtUpdate_Click);
            GetAndSetParameter();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #region GetAndSetParameter   取参数函数
        /// <summary>
        /// Parses each ID from the request, treating a missing key as 0, and copies it into a
        /// textbox for later handlers. A value that is present but not numeric makes Int32.Parse
        /// throw, and nothing here catches it.
        /// </summary>
        private void GetAndSetParameter()
        {
            int intCompany;
            int intProject;
            int intCustomer;
            int iLockStatus;
            if (Request.Params["nCompanyID"] != null)
                intCompany = Int32.Parse(Request.Params["nCompanyID"].ToString());
            else
                intCompany = 0;
            this.txtnCompanyID.Text = intCompany.ToString();
            if (Request.Params["nProjectID"] != null)
                intProject = Int32.Parse(Request.Params["nProjectID"].ToString());
            else
                intProject = 0;
            this.txtnProjectID.Text = intProject.ToString();
            if (Request.Params["nCustomerID"] != null)
                intCustomer = Int32.Parse(Request.Params["nCustomerID"].ToString());
            else
                intCustomer = 0;
            this.txtnCustomerID.Text = intCustomer.ToString();
            if (Request.Params["nLockStatus"] != null)
                iLockStatus = Int32.Parse(Request.Params["nLockStatus"].ToString());
            else
                iLockStatus = 0;
            // Any non-blank nbtlVisible hides the button list. The value 1 also sets Div1 to a
            // height of 120; a non-numeric value throws.
            if (Request.Params["nbtlVisible"] != null && Request.Params["nbtlVisible"].Trim() != "")
            {
                if (Int32.Parse(Request.Params["nbtlVisible"]) == 1)
                {
                    this.Div1.Style.Add("height", "120");
                }
                this.myUCButtonList.Visible = false;
            }
            // InitChekbox must run before LockmyUC or unLockmyUC, because those only toggle lists
            // already present in tabHabitArea.
            if (intCustomer > 0)
            {
                InitChekbox();
                // A status other than 0 or 1 leaves the new lists enabled and makes no button-list
                // call.
                switch (iLockStatus)
                {
                    case 0:
                        LockmyUC();
                        ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();
                        break;
                    case 1:
                        unLockmyUC();
                        ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListSaveAndCancel();
                        break;
                }
            }
            else
                HidedTable(); //客户编号为零时，隐藏表
        }
        /// <summary>
        /// Loads the habit choices as parameter rows and hands them to DisplayHabbit. sTableName
        /// holds the column the condition is applied to, paired by index with sCondition, giving
        /// sParameterName='HabitID'.
        /// </summary>
        public void InitChekbox()
        {
            string[] sFieldName = new string[3];
            string[] sTableName = new string[1];
            string[] sCondition = new string[1];
            sFieldName[0] = "nID";
            sFieldName[1] = "sParameterValue";
            sFieldName[2] = "sParameterGroup";
            sTableName[0] = "sParameterName";
            sCondition[0] = "='HabitID'";
            try
            {
                RunTimeParameterDetail[] myRunTimeParameterDetail = new RunTimeParameterDB().GetRunTimeParameterInfo(sFieldName, sTableName, sCondition);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户行为页面层)", "CustomerAction/InitChekbox()初始化户行为", myRunTimeParameterDetail, typeof(RunTimeParameterDetail));
                // A null result draws nothing. Any exception is logged and swallowed, so the page
                // still renders with an empty habit area.
                if (myRunTimeParameterDetail != null)
                {
                    DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myRunTimeParameterDetail, typeof(RunTimeParameterDetail));
                    // 取客户行为表	
                    DisplayHabbit(dt);
                }
            }
            catch
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户行为页面层)", "CustomerAction/InitChekbox()初始化户行为", "取数据操作错误！");
            }
        }
        /// <summary>
        /// Loads the customer's saved habits into a table of rows with an nHabitID column. It then
        /// walks the parameter rows in myTable and adds a header row plus a CheckBoxList row
        /// whenever the group changes.
        /// </summary>
        private void DisplayHabbit(DataTable myTable)
        {
            int myCustomerID = int.Parse(this.txtnCustomerID.Text);
            string[] showFields = new string[3] { "nID", "nHabitID", "sHabitName" };
            string[] databaseTables = new string[1] { "nCustomerID" };
            string[] myConditions = new string[1] { "=" + myCustomerID.ToString() };
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户行为页面层)", "CustomerAction/InitChekbox()取客户行为资料", "条件：nCustomerID=" + myCustomerID.ToString());
            try
            {
                CustomerHabitDetail[] myCustomerHabitDetail = new CustomerHabitDB().GetCustomerHabitInfo(showFields, databaseTables, myConditions);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户行为页面层)", "CustomerAction/InitChekbox()取客户行为资料", myCustomerHabitDetail, typeof(CustomerHabitDetail));
                // dt stays an empty table when the query returns null or the conversion fails, and
                // every checkbox then renders unticked.
                System.Data.DataTable dt = new System.Data.DataTable();
                if (myCustomerHabitDetail != null)
                {
                    try
                    {
                        dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myCustomerHabitDetail, typeof(CustomerHabitDetail));
                    }
                    catch
                    {
                        CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户行为页面层）", "rConvertArraryToDataTable(", "客户行为资料数据转换错误！");
                    }
                }
                else
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户行为页面层）", "GetCustomerHabitInfo", "取客户行为资料数据错误:返回Detail为空！");
                // iRow numbers the lists chkHabbit1, chkHabbit2 and so on in group order.
                // Rebuilding them in the same order on each request keeps a posted value matched
                // to the same list. The "None" start value makes the first row open a header.
                int iRow = 1;
                string sLastParamentGroup = "None";
                System.Web.UI.WebControls.CheckBoxList myCheckBoxList;
                int iID;
                string sParameterValue, sParameterGroup;
                TableRow myTableRow;
                TableCell myTableCell;
                foreach (DataRow dr in myTable.Rows) //添加 checkbox控件
                {
                    iID = int.Parse(dr["nID"].ToString());
                    sParameterValue = dr["sParameterValue"].ToString();
                    sParameterGroup = dr["sParameterGroup"].ToString();
                    // Example: rows in groups A, A, B give header "A组" with list chkHabbit1
                    // holding both A items, then header "B组" with chkHabbit2. Because ChkInit
                    // collects a group's items from the whole table, each group is expected to
                    // appear in one consecutive run of rows.
                    if (sParameterGroup == sLastParamentGroup) //组相同，不显示组标题
                    {
                        //just do nothing
                    }
                    else
                    {
                        myTableRow = new TableRow();
                        myTableCell = new TableCell();
                        myTableCell.Controls.Add(new LiteralControl(sParameterGroup + "组"));
                        myTableRow.Cells.Add(myTableCell);
                        tabHabitArea.Rows.Add(myTableRow);
                        myTableRow = new TableRow();
                        myTableCell = new TableCell();
                        myCheckBoxList = ChkInit(myTable, sParameterGroup, iRow, dt);
                        myTableCell.Controls.Add(myCheckBoxList);
                        myTableRow.Cells.Add(myTableCell);
                        tabHabitArea.Rows.Add(myTableRow);
                        sLastParamentGroup = sParameterGroup;
                        iRow++;
                    }
                }//foreach
            }
            catch
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户行为页面层）", "GetCustomerHabitInfo", "取客户行为资料数据库操作错误:！");
            }
        }
        /// <summary>
        /// Builds one list holding every row of ParameterGroup, with nID as the value and
        /// sParameterValue as the text, laid out four per line. An item is ticked when its nID
        /// matches any nHabitID in CheckTable.
        /// </summary>
        private System.Web.UI.WebControls.CheckBoxList ChkInit(DataTable myTable, string ParameterGroup, int OrderNo, DataTable CheckTable)
        {
            System.Web.UI.WebControls.CheckBoxList cblist = new System.Web.UI.WebControls.CheckBoxList();
            cblist.ID = "chkHabbit" + OrderNo.ToString();
            cblist.RepeatDirection = RepeatDirection.Horizontal;
            cblist.RepeatColumns = 4;
            DataRow dr;
            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                ListItem li = new ListItem();
                dr = myTable.Rows[i];
                if (ParameterGroup == dr["sParameterGroup"].ToString())
                {
                    li.Value = dr["nID"].ToString();
                    string value = dr["nID"].ToString();
                    li.Text = dr["sParameterValue"].ToString();
                    DataRow thechdr;
                    for (int j = 0; j < CheckTable.Rows.Count; j++)
                    {
                        thechdr = CheckTable.Rows[j];
                        // The comparison is on string forms, and all of CheckTable is scanned for
                        // each item.
                        if (value == thechdr["nHabitID"].ToString()) li.Selected = true;
                    }
                    cblist.Items.Add(li);
                }
            }
            return cblist;
        }
        #endregion
        #region button_Click
        private void ibtSave_Click(object sender, ImageClickEventArgs e)
        {
            ButtonSave();
        }

        /// <summary>
        /// Redirects back with nLockStatus=1, so the next request rebuilds the lists enabled and
        /// shows save and cancel.
        /// </summary>
        private void ibtUpdate_Click(object sender, ImageClickEventArgs e)
        {
            string nCompanyID = this.txtnCompanyID.Text;
            string nProjectID = this.txtnProjectID.Text;
            string nCustomerID = this.txtnCustomerID.Text;
            string url = "CustomerAction.aspx?" + "nCompanyID=" + nCompanyID + "&nProjectID=" + nProjectID + "&nCustomerID=" + nCustomerID + "&nLockStatus=1";
            Response.Redirect(url);
        }
        /// <summary>
        /// Redirects back with nLockStatus=0 without saving, so unsaved ticks are discarded and the
        /// saved habits are shown read-only.
        /// </summary>
        private void ibtCancel_Click(object sender, ImageClickEventArgs e)
        {
            string nCompanyID = this.txtnCompanyID.Text;
            string nProjectID = this.txtnProjectID.Text;
            string nCustomerID = this.txtnCustomerID.Text;
            string url = "CustomerAction.aspx?" + "nCompanyID=" + nCompanyID + "&nProjectID=" + nProjectID + "&nCustomerID=" + nCustomerID + "&nLockStatus=0";
            Response.Redirect(url);
        }
        #endregion
        #region LockmyUC函数 (锁住UC)
        /// <summary>
        /// Matches controls by exact runtime type name, so only plain CheckBoxList instances placed
        /// directly in a table cell are disabled.
        /// </summary>
        public void LockmyUC()
        {
            foreach (TableRow row in this.tabHabitArea.Rows)
            {
                foreach (TableCell cell in row.Cells)
                {
                    foreach (Control mycontrol in cell.Controls)
                    {
                        if (mycontrol.GetType().Name == "CheckBoxList")
                            ((System.Web.UI.WebControls.CheckBoxList)mycontrol).Enabled = false;
                    }
                }
            }
        }
        #endregion
        #region unLockmyUC函数 (开锁UC)
        /// <summary>
        /// Mirror of LockmyUC that re-enables the same lists.
        /// </summary>
        public void unLockmyUC()
        {
            foreach (TableRow row in this.tabHabitArea.Rows)
            {
                foreach (TableCell cell in row.Cells)
                {
                    foreach (Control mycontrol in cell.Controls)
                    {
                        if (mycontrol.GetType().Name == "CheckBoxList")
                            ((System.Web.UI.WebControls.CheckBoxList)mycontrol).Enabled = true;
                    }
                }
            }
        }
        #endregion
        #region HidedTable函数 (隐藏Table函数)
        /// <summary>
        /// Hides the whole habit panel and the button list.
        /// </summary>
        public void HidedTable()
        {
            pnlHabit.Visible = false;
            this.myUCButtonList.Visible = false;
        }

        #endregion
        #region ButtonSave函数  按钮按下的程序
        /// <summary>
        /// 按钮按下的程序
        /// </summary>

        public void ButtonSave()
        {

            // Collects the values of ticked items from every list into a comma-joined string. For
            // example, ticks on 3 and 7 give "3,7," and the last comma is cut to give "3,7".
            string HabbitIDList = "";
            foreach (TableRow row in this.tabHabitArea.Rows)
            {
                foreach (TableCell cell in row.Cells)
                {
                    foreach (Control mycontrol in cell.Controls)
                    {
                        if (mycontrol.GetType().Name == "CheckBoxList")
                            if (((System.Web.UI.WebControls.CheckBoxList)mycontrol).SelectedIndex > -1)
                            {
                                foreach (ListItem li in ((System.Web.UI.WebControls.CheckBoxList)mycontrol).Items)
                                {
                                    if (li.Selected)
                                        HabbitIDList = HabbitIDList + li.Value + ",";
                                }
                            }
                    }
                }
            }
            // With nothing ticked, the string stays empty and is passed as is.
            if (HabbitIDList.Length > 1)
                HabbitIDList = HabbitIDList.Substring(0, HabbitIDList.Length - 1);
            this.lblHabit.Text = HabbitIDList + "teset";
            int intCustomerID = Int32.Parse(this.txtnCustomerID.Text);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户行为页面层）", "CustomerAction/ButtonSave()",
                "入参：nCustomerID=" + intCustomerID.ToString() + "*********HabitIDList=" + HabbitIDList);
            //'操作数据库
            OperatorDetail myOperatorDetail = new OperatorDetail();
            // These session reads come before the try block. A missing key makes ToString on null
            // throw, and that exception leaves this method.
            myOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            myOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
            myOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
            myOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
            myOperatorDetail.dtOperatorDate = System.DateTime.Now.Date;
            try
            {
                // A result of 0 counts as success and reloads the page locked. Any other value is
                // looked up in ErrorInformationsDB, and its description is written out as a script
                // alert.
                int iResult = new CustomerMng().nInsertCustomerHabit(intCustomerID, HabbitIDList, myOperatorDetail);
                if (iResult == 0)
                {
                    string nCompanyID = this.txtnCompanyID.Text;
                    string nProjectID = this.txtnProjectID.Text;
                    string nCustomerID = this.txtnCustomerID.Text;
                    string url = "CustomerAction.aspx?" + "nCompanyID=" + nCompanyID + "&nProjectID=" + nProjectID + "&nCustomerID=" + nCustomerID + "&nLockStatus=0";
                    Response.Redirect(url);
                }
                else
                {
                    //处理有错误的情况；
                    ErrorInformationsDetail myErrorInformationsDetail = new ErrorInformationsDB().GetErrorInformationsInfo(iResult);
                    string strScript = "<script language= javascript>alert('操作数据库错误：" + myErrorInformationsDetail.sErrorDescription + "');</script>";
                    Response.Write(strScript);
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户行为页面层）", "ButtonSave()", "客户行为更新保存错误！");
                Response.Write("<script language= javascript>alert('客户行为更新保存错误！');</script>");
                // Returning here skips the relocking below, so the lists stay editable for another
                // try.
                return;
            }
            //锁UC	
            LockmyUC();
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();
        }

        #endregion
    }
}
