/*
 * Shows and edits one customer's family details: marital status, housing, car count, monthly
 * income, housing count, the registered county, and grouped family-structure radio choices. During
 * OnInit, GetAndSetParameter reads the company, project and customer IDs from the request or
 * session into text boxes, sets view or edit mode from nLockStatus, and then either loads the
 * customer (DataRefresh) or hides the panel when there is no customer ID. DataRefresh rebuilds the
 * family-structure radio lists from the runtime parameter table on every request and writes the
 * stored dropdown values as SetValue script text into txtScript. A save gathers the radio
 * selections and posted dropdown values and writes history, structure and customer data. It then
 * redirects back in view mode, or alerts an error description.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Plugins;
using CALDETEC.Common.Data;
using CALDETEC.Web;


namespace CALDETEC.Web.CustomerInfo
{
    /// <summary>
    /// Page class whose base supplies CALDETEC_PageInit; the protected and public fields are bound
    /// to the controls of the same IDs in the markup.
    /// </summary>
    public class CustomerFamily : PageBase
    {
        protected System.Web.UI.WebControls.Panel pnlCustomerFamily;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.WebControls.DropDownList ddlHousingArea;
        protected System.Web.UI.WebControls.DropDownList ddlHousingKind;
        protected System.Web.UI.WebControls.DropDownList ddlHousingType;
        protected System.Web.UI.WebControls.DropDownList ddlCarCount;
        protected System.Web.UI.WebControls.DropDownList ddlMarriage;
        protected System.Web.UI.WebControls.Table tabFamilyStructure;
        protected System.Web.UI.WebControls.TextBox txtSaveStatus;
        /// <summary>
        /// Carries the customer ID between requests; DisplayFamilyStructure, DataRefresh, Update
        /// and the redirect handlers all parse it back, and 0 means no customer was given.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnCustomerID;
        protected System.Web.UI.WebControls.TextBox txtnCompanyID;
        protected System.Web.UI.WebControls.TextBox txtnProjectID;
        /// <summary>
        /// Update writes the joined family-structure ID list here, followed by a fixed suffix.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblTest;
        /// <summary>
        /// Its save, cancel and update buttons get their click handlers in OnInit, and
        /// ibtListUpdate or ibtListSaveAndCancel is called to match view or edit mode.
        /// </summary>
        protected CALDETEC.Web.Include.UCButtonList myUCButtonList;
        /// <summary>
        /// County picker for the registration area: ShowCounty fills it from the stored
        /// nHousingRange, Update parses GetCountyValue, and it is locked and unlocked along with
        /// the panel.
        /// </summary>
        public CALDETEC.Web.PublicPage.County UCCounty;
        protected System.Web.UI.WebControls.DropDownList ddlFamilyMonthIncome;
        protected System.Web.UI.WebControls.DropDownList ddlHousingCount;
        /// <summary>
        /// Filled by DataRefresh with SetValue(...) calls, one per dropdown, instead of selecting
        /// dropdown items on the server.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtScript;
       
        /// <summary>
        /// Only the first request calls ChangeImgUrl; all loading and mode handling already ran in
        /// OnInit.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
                myUCButtonList.ChangeImgUrl();
             
        }

         
        /// <summary>
        /// The order here matters: the Load hook and base init come first, then CALDETEC_PageInit,
        /// then GetAndSetParameter. GetAndSetParameter creates the family-structure radio lists
        /// during Init, so they exist before post data is loaded and keep their selections on a
        /// postback, where Update reads them.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {

            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);

           
            CALDETEC_PageInit(this);
            GetAndSetParameter();
            // Handlers are attached on every request, because a click event is raised only if the
            // handler is present when the postback is processed.
            myUCButtonList.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
            myUCButtonList.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
            myUCButtonList.ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
             
        }

      
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}

        #region "参数输入数据的初始化"
        /// <summary>
        /// Company and project IDs come from request parameters (query string, form, cookies or
        /// server variables) when non-blank, and otherwise from the session. A non-numeric value,
        /// or a missing session entry, throws. The customer ID has no session fallback and defaults
        /// to 0.
        /// </summary>
        private void GetAndSetParameter()
        {
            int nProjectID, nCompanyID;

            //取单位ID,初始化单位ID
            if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            else
                nCompanyID = int.Parse(Session["nCompanyID"].ToString());

            txtnCompanyID.Text = nCompanyID.ToString();

            //取项目ID,初始化项目ID
            if (Request.Params["nProjectID"] != null && Request.Params["nProjectID"].Trim() != "")
                nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
            else
                nProjectID = int.Parse(Session["nProjectID"].ToString());

            txtnProjectID.Text = nProjectID.ToString();

            int nCustomerID;
            if (Request.Params["nCustomerID"] != null && Request.Params["nCustomerID"].Trim() != "")
            {
                nCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
            }
            else
            {
                nCustomerID =0;
            }
            txtnCustomerID.Text = nCustomerID.ToString();

            // Any non-blank nbtlVisible hides the button list; only the value 1 also gives Div1 a
            // height of 120.
            if (Request.Params["nbtlVisible"] != null && Request.Params["nbtlVisible"].Trim() != "")
            {
                if (int.Parse(Request.Params["nbtlVisible"]) == 1)
                    Div1.Style.Add("height", "120");

                myUCButtonList.Visible = false;               
            }

            //判断编辑状态：0信息查看，1编辑
            int nLockStatus;
            // Unlike the other parameters, only absence is treated as missing here, so an empty
            // value reaches int.Parse.
            if (Request.Params["nLockStatus"] != null)
                nLockStatus = int.Parse(Request.Params["nLockStatus"].ToString());
            else
                nLockStatus = 0;
            // Values other than 0 and 1 leave the controls and buttons in their default state.
            switch (nLockStatus)
            {
                case 0:
                    LockmyUC();
                    myUCButtonList.ibtListUpdate();
                    break;
                case 1:
                    unLockmyUC();
                    myUCButtonList.ibtListSaveAndCancel();
                    break;
            }

            // With no customer (ID 0), the panel and buttons are hidden and the radio lists are
            // never built.
            if (nCustomerID > 0)
                DataRefresh();
            else
                HidedTable();
        }
        #endregion
        /// <summary>
        /// Reads the family-structure options (ID, display value and group) from the runtime
        /// parameter table. The filter is a field-name list plus matching comparison text, here
        /// selecting rows whose sParameterName is FamilyStructureID. A null result renders no rows
        /// at all.
        /// </summary>
        private void FamilyStructureInit()
        {
            string[] sPreFields = new string[] { "nID", "sParameterValue", "sParameterGroup" };
            string[] sAndOrNameList = new string[] { "sParameterName" };
            string[] sRelation_rParam = new string[] { "='FamilyStructureID'" };
            TraceDebug.nWriteLog(0, "客户信息(客户家庭结构页面层)", "FamilyStructureInit()参数表中取出家庭结构数据", "$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$Start");
            RunTimeParameterDetail[] myRunTimeParamsDetails = new RunTimeParameterDB().GetRunTimeParameterInfo(sPreFields, sAndOrNameList, sRelation_rParam);
            TraceDebug.nWriteLog(0, "客户信息(客户家庭结构页面层)", "FamilyStructureInit()初始化家庭结构数据", myRunTimeParamsDetails, typeof(RunTimeParameterDetail));
            if(myRunTimeParamsDetails!=null)
            {
                DataTable myTable = ArraryToDataTable.rConvertArraryToDataTable(myRunTimeParamsDetails, typeof(RunTimeParameterDetail));
                DisplayFamilyStructure(myTable);
            }
        }
        /// <summary>
        /// Loads the customer's saved structure IDs, then adds one table row per parameter group,
        /// with the group name in one cell and its radio list in the other. If the lookup returns
        /// null or the conversion fails, myFamilytable stays empty, so every list renders with
        /// nothing preselected.
        /// </summary>
        private void DisplayFamilyStructure(DataTable myTable)
        {
            int nCustomerID = int.Parse(txtnCustomerID.Text);
            string[] sPreFields = new string[] { "nFamilyStructureID", "sFamilyStructureName" };           
            string[] sAndOrNameList = new string[] { "nCustomerID"};
            string[] sRelation_nCustomerID = new string[] { "=" + nCustomerID.ToString() };
            TraceDebug.nWriteLog(0, "客户信息(客户家庭结构页面层)", "CustomerAction/GetFamilyStructureInfo()取客户家庭结构", "条件：nCustomerID=" + nCustomerID.ToString());
            FamilyStructureDetail[] myFamilyStructureDetails = new FamilyStructureDB().GetFamilyStructureInfo(sPreFields, sAndOrNameList, sRelation_nCustomerID);
            TraceDebug.nWriteLog(0, "客户信息(客户家庭结构页面层)", "CustomerAction/GetFamilyStructureInfo()取客户家庭结构返回值：", myFamilyStructureDetails, typeof(FamilyStructureDetail));
            DataTable myFamilytable = new DataTable();
            if (myFamilyStructureDetails  != null)
            {
                try
                {
                    myFamilytable = ArraryToDataTable.rConvertArraryToDataTable(myFamilyStructureDetails, typeof(FamilyStructureDetail));
                }
                catch
                {
                    TraceDebug.nWriteLog(3,"客户信息（客户家庭结构页面层）", "rConvertArraryToDataTable(","客户家庭结构数据转换错误！" );
                }
            }
            else
                TraceDebug.nWriteLog(3,  "客户信息（客户家庭结构页面层）", "GetFamilyStructureInfo","取客户家庭结构数据错误:返回Detail为空！");
            
                // OrderNO numbers the groups from 1 and becomes part of each list's ID, so the IDs
                // stay the same across requests only while the parameter rows come back in the
                // same order.
                int OrderNO = 1;
                // A new row starts whenever the group differs from the previous row's. Rows must
                // therefore arrive with each group contiguous: groups A, A, B give two rows, while
                // A, B, A give three, the third repeating A's items. A first group literally named
                // None would get no row.
                string sOldParameterGroup = "None";
                foreach (DataRow rTR in myTable.Rows)
                {
                    RadioButtonList rbl;
                    int nID = int.Parse(rTR["nID"].ToString()); 
                     string sValueName = rTR["sParameterValue"].ToString();
                     string sParameterGroup = rTR["sParameterGroup"].ToString();
                     if (sOldParameterGroup == sParameterGroup)
                     { }
                     else
                     {
                         //创建表格行：
                         TableRow TR = new TableRow();
                         TableCell TCType = new TableCell();
                         TCType.Controls.Add(new LiteralControl(sParameterGroup));
                         TCType.Style.Add("border", "0");
                        TR.Cells.Add(TCType);
                            //选择显示
                         TCType = new TableCell();
                            
                         rbl = rblInit(myTable, sParameterGroup, OrderNO, myFamilytable);
                         TCType.Controls.Add(rbl);
                         TR.Cells.Add(TCType);
                         //添加到父（表格控件）
                         tabFamilyStructure.Rows.Add(TR);
                         sOldParameterGroup = sParameterGroup;
                         OrderNO++;
                    }
                }
             
        }
        /// <summary>
        /// Builds one horizontal radio list holding every parameter row of the given group,
        /// scanning the whole table each time. An item is preselected when its nID equals any
        /// nFamilyStructureID in CheckTable.
        /// </summary>
        private RadioButtonList rblInit(DataTable myTable, string ParameterGroup, int OrderNo, DataTable CheckTable)
        {
            RadioButtonList myRBL = new RadioButtonList();
            myRBL.ID = "rblFamilyStructure" + OrderNo.ToString();
            myRBL.RepeatDirection = RepeatDirection.Horizontal;
            // Items wrap after six per line, so a group of 8 options renders as a line of 6
            // followed by a line of 2.
            myRBL.RepeatColumns = 6;
            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                // A ListItem is created for every row, but only rows of the requested group are
                // added to the list.
                ListItem listItem = new ListItem();
                DataRow rTR = myTable.Rows[i];
                if (ParameterGroup == rTR["sParameterGroup"].ToString())
                {

                    listItem.Value = rTR["nID"].ToString();
                    string v = rTR["nID"].ToString();
                    listItem.Text = rTR["sParameterValue"].ToString();
                    for (int j = 0; j < CheckTable.Rows.Count;j++)
                    {
                        DataRow chkRow = CheckTable.Rows[j];
                        if (v == chkRow["nFamilyStructureID"].ToString())
                            listItem.Selected = true;
                    }
                    myRBL.Items.Add(listItem);
                }
            }

            return myRBL;
        }
        /// <summary>
        /// Loads the customer record and builds the structure rows even when the record is null, so
        /// the radio lists exist whether or not the dropdowns and county can be filled.
        /// </summary>
        public void DataRefresh()
        {
            int nCustomerID = int.Parse(txtnCustomerID.Text);
            TraceDebug.nWriteLog(3, "客户信息（客户家庭页面层）", "DataRefresh()", "nCustomerID=" + nCustomerID.ToString());
            CustomersDetail myCusDetail = new CustomersDB().GetCustomersInfo(nCustomerID);
            //取出家庭结构复选框
            FamilyStructureInit();
            if (myCusDetail != null)
            {
                //初始化下拉列表
                txtScript.Text = "SetValue(" + myCusDetail.nMarriageID.ToString() + ",'ddlMarriage','MarriageID');";
                // Each call passes the stored ID, the dropdown's control ID and a parameter name.
                // For example, nMarriageID 3 yields SetValue(3,'ddlMarriage','MarriageID');.
                txtScript.Text += "SetValue(" + myCusDetail.nHousingAreaID.ToString() + ",'ddlHousingArea','HousingArea');";
                txtScript.Text += "SetValue(" + myCusDetail.nHousingKindID.ToString() + ",'ddlHousingKind','HousingKind');";
                txtScript.Text += "SetValue(" + myCusDetail.nHousingTypeID.ToString() + ",'ddlHousingType','HousingType');";
                txtScript.Text += "SetValue(" + myCusDetail.nCarCountID.ToString() + ",'ddlCarCount','CarCount');";
                txtScript.Text += "SetValue(" + myCusDetail.nFamilyMonthIncomeID.ToString() + ",'ddlFamilyMonthIncome','FamilyMonthIncomeID');";
                txtScript.Text += "SetValue(" + myCusDetail.nHousingCountID.ToString() + ",'ddlHousingCount','HousingCount');";
                //户籍地
                string sHousingRange = myCusDetail.nHousingRange.ToString();
                // The stored nHousingRange is handed over as text along with the "UCCounty_"
                // prefix and true.
                UCCounty.ShowCounty(sHousingRange, "UCCounty_", true);
            }
            else
            {
                // Without a record, the dropdowns and county are left unset and only the log entry
                // marks the failure.
                TraceDebug.nWriteLog(3,"客户信息（客户家庭页面层）", "GetCustomerExtendsInfo (nCustomerID)","错误：返回CEDtail为空！" );
            }
        }
        #region 按钮控制
       
        /// <summary>
        /// Save goes through ButtonSave into Update, which either redirects or shows an alert.
        /// </summary>
        private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {           
            ButtonSave();
           
        }
        /// <summary>
        /// Reloads the same page with nLockStatus=1 (edit mode), carrying the IDs from the text
        /// boxes. Response.Redirect ends the current response.
        /// </summary>
        private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string vnCompanyID = txtnCompanyID.Text;
            string vnProjectID = txtnProjectID.Text;
            string vnOptrID = txtnCustomerID.Text;
            string vPageURL = "CustomerFamily.aspx?nCompanyID=" + vnCompanyID + "&nProjectID=" + vnProjectID + "&nCustomerID=" + vnOptrID + "&nLockStatus=1";
            Response.Redirect(vPageURL);
        }
        /// <summary>
        /// Reloads in view mode (nLockStatus=0), so any edits that were not saved are dropped and
        /// the data is read again from the database.
        /// </summary>
        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string vnCompanyID = txtnCompanyID.Text;
            string vnProjectID = txtnProjectID.Text;
            string vnOptrID = txtnCustomerID.Text;
            string vPageURL = "CustomerFamily.aspx?nCompanyID=" + vnCompanyID + "&nProjectID=" + vnProjectID + "&nCustomerID=" + vnOptrID + "&nLockStatus=0";
            Response.Redirect(vPageURL);
        }
       
        /// <summary>
        /// Only direct children of the panel are checked, and only by exact runtime type name.
        /// Controls of derived types, or controls inside other containers, are not disabled.
        /// </summary>
        public void LockmyUC()
        {
            foreach(Control myCtrl in pnlCustomerFamily.Controls)
            {
                if(myCtrl.GetType().Name=="TextBox")
                    ((TextBox)myCtrl).Enabled = false ;
                if (myCtrl.GetType().Name == "DropDownList")
                    ((DropDownList)myCtrl).Enabled = false;
                if (myCtrl.GetType().Name == "Table")
                    ((Table)myCtrl).Enabled = false;
            }
            UCCounty.LockmyUC();
        }
        /// <summary>
        /// Mirror of LockmyUC that enables the same direct-child TextBox, DropDownList and Table
        /// controls, and then the county picker.
        /// </summary>
        public void unLockmyUC()
        {
            foreach (Control myCtrl in pnlCustomerFamily.Controls)
            {
                if (myCtrl.GetType().Name == "TextBox")
                    ((TextBox)myCtrl).Enabled = true;
                if (myCtrl.GetType().Name == "DropDownList")
                    ((DropDownList)myCtrl).Enabled = true;
                if (myCtrl.GetType().Name == "Table")
                    ((Table)myCtrl).Enabled = true;
            }
            UCCounty.unLockmyUC();
        }

        /// <summary>
        /// Used when no customer ID is given, so that neither the form nor its buttons appear.
        /// </summary>
        private void HidedTable()
        {
            pnlCustomerFamily.Visible = false;
            myUCButtonList.Visible = false;
        }
        #endregion
        //由UC中保存按钮调用
        public void ButtonSave() 
        {
            Update();
        }
        //获取页面中的数据
        private void Update()
        {
            // Update reads the customer ID from the page, builds the structure list from the radio
            // lists created during Init, and reads the other fields from the posted form.
            int nCustomerID = int.Parse(txtnCustomerID.Text);
            TraceDebug.nWriteLog(0, "客户信息(客户家庭结构页面层)", "Update()更新家庭结构数据","$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$Start");
            // Each radio list gives at most one selected value. For example, selections 12 and 30
            // build "12,30,", which is trimmed below to "12,30". With nothing selected, the list
            // stays empty.
            string strFamilyStructureList = "";
            //取家庭结构的列表，结果保存到 strFamilyStructureList   
            foreach (TableRow tr in tabFamilyStructure.Rows)
            {
                foreach (TableCell td in tr.Cells)
                {
                    foreach (System.Web.UI.Control ctl in td.Controls)
                    {
                        if (ctl.GetType().Name == "RadioButtonList")
                            if (((RadioButtonList)ctl).SelectedIndex>-1)
                            {
                                foreach (ListItem li in ((RadioButtonList)ctl).Items)
                                    if (li.Selected)
                                        strFamilyStructureList += li.Value + ",";
                            }
                    }
                }
              }
            // A non-empty list always ends in a comma and is at least two characters long, so this
            // test equals "not empty" and removes only the trailing comma.
            if (strFamilyStructureList.Length > 1)
                strFamilyStructureList = strFamilyStructureList.Substring(0, strFamilyStructureList.Length - 1);
            lblTest.Text = strFamilyStructureList + "teset";
            TraceDebug.nWriteLog(3, "客户信息（客户家庭结构页面层）", "CustomerAction/Update()()", "入参：nCustomerID=" + nCustomerID.ToString() + ",####FamilyStuctureList=" + strFamilyStructureList); 

            //客户扩充的信息
                CustomersDetail myCustomersDetail = new CustomersDB().GetCustomersInfo(nCustomerID);
                // When no customer record is found, the posted values are applied to a new empty
                // detail instead.
                if (myCustomersDetail == null)
                    myCustomersDetail = new CustomersDetail();
                //1户籍地
                myCustomersDetail.nHousingRange = int.Parse(UCCounty.GetCountyValue());
                // Values are read from the posted form under the dropdown names. A missing or
                // non-numeric value throws here, before anything is written.
                myCustomersDetail.nMarriageID = int.Parse(Request.Params["ddlMarriage"].ToString());
                myCustomersDetail.nHousingAreaID = int.Parse(Request.Params["ddlHousingArea"].ToString());
                myCustomersDetail.nHousingKindID = int.Parse(Request.Params["ddlHousingKind"].ToString());
                myCustomersDetail.nHousingTypeID = int.Parse(Request.Params["ddlHousingType"].ToString());
                myCustomersDetail.nCarCountID = int.Parse(Request.Params["ddlCarCount"].ToString());
                myCustomersDetail.nHousingCountID = int.Parse(Request.Params["ddlHousingCount"].ToString());
                myCustomersDetail.nFamilyMonthIncomeID = int.Parse(Request.Params["ddlFamilyMonthIncome"].ToString());
                TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "Update()入口参数：", myCustomersDetail, typeof(CustomersDetail));

             // Operator data comes from the session, not from txtnCompanyID or txtnProjectID, so
             // the two can differ when the page was opened with explicit IDs. Only the date part
             // of the current time is kept.
             OperatorDetail vOptrDetail = new OperatorDetail();
             vOptrDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
             vOptrDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
             vOptrDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
             vOptrDetail.sOperatorCode = Session["sOperatorCode"].ToString();
             vOptrDetail.dtOperatorDate = System.DateTime.Now.Date;

            //家庭结构

             CustomerMng myCustomerMng = new CustomerMng();
             int nUpdateFamilyStructure, nUpdateFamilyOther;
             // History is written first, from the detail that already carries the posted values,
             // and its return value is not checked. Any exception from the three calls gives both
             // results the same fixed error code, which is later looked up as an error
             // description.
             try
             {
                 
                 new CustomerMng().nInsertCustomerHistory(myCustomersDetail, int.Parse(Session["nUserID"].ToString()));
                 nUpdateFamilyStructure = myCustomerMng.nInsertCustomerFamilyStructure(nCustomerID, strFamilyStructureList, vOptrDetail);
                 nUpdateFamilyOther = myCustomerMng.nUpdateCustomer(myCustomersDetail, vOptrDetail);

             }
             catch
             {
                 nUpdateFamilyStructure = -31602;
                 nUpdateFamilyOther = -31602;
             }
            TraceDebug.nWriteLog(3, "客户信息（客户家庭结构页面层）", "Update()返回参数：", "nUpdateFamilyStructure=" + nUpdateFamilyStructure.ToString() + "####nUpdateFamilyOther=" + nUpdateFamilyOther.ToString());

            //
            // 刷新页面
            //
            if (nUpdateFamilyStructure == 0 && nUpdateFamilyOther == 0)
            {
                // Success requires both results to be 0. The page then reloads in view mode with
                // nReturnStatus=5 added to the query.
                string nCompanyID = txtnCompanyID.Text;
                string nProjectID = txtnProjectID.Text;
                string sCustomerID = txtnCustomerID.Text;
                string vPageURL = "CustomerFamily.aspx?nCompanyID=" + nCompanyID + "&nProjectID=" + nProjectID + "&nCustomerID=" + sCustomerID + "&nLockStatus=0&nReturnStatus=5";
                Response.Redirect(vPageURL);
            }
            else
            {
                // A structure error takes precedence, and only one alert is written. If the
                // description lookup fails or returns null, the catch writes a generic alert
                // instead.
                ErrorInformationsDetail vErrInfoDetail;
                if (nUpdateFamilyStructure != 0)
                {
                    try
                    {
                        vErrInfoDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nUpdateFamilyStructure);
                        string s = "<script language= javascript>alert('操作数据库错误：" + vErrInfoDetail.sErrorDescription + "');</script>";
                        Response.Write(s);
                    }
                    catch
                    {
                        string s = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
                        Response.Write(s);
                    }
                }
                else
                {
                    try
                    {
                        vErrInfoDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nUpdateFamilyOther);
                        string s = "<script language= javascript>alert('操作数据库错误：" + vErrInfoDetail.sErrorDescription + "');</script>";
                        Response.Write(s);
                    }
                    catch
                    {
                        string s = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
                        Response.Write(s);
                    }
                }
                // After a failure the page does not redirect: it stays on the posted values,
                // locked in view mode, with only the update button offered.
                LockmyUC();
                myUCButtonList.ibtListUpdate();
            }
                     
            TraceDebug.nWriteLog(0, "客户信息(客户家庭结构页面层)", "Update()更新家庭结构数据", "$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$End");

           
        }
        /// <summary>
        /// An empty ID leaves the selection as it is. Otherwise the first item whose value matches
        /// is selected after the previous selection is cleared. With no match, nothing changes.
        /// </summary>
        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            if (ID == "")
            { 
            }
            else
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
        /// Binds the dropdown to the runtime parameters named sParameterName, using nID as the
        /// value and sParameterValue as the text. The name is placed inside quoted comparison text.
        /// </summary>
        private void ListRunTimeParame(DropDownList ddlObject, string sParameterName)
        {
            string[] sPreFields = { "nID", "sParameterValue" };
            string[] sAndOrNameList = { "sParameterName" };
            string[] sRelation_rParam = { "='" + sParameterName + "'" };
            TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", sAndOrNameList);
            TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", sPreFields);
            TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", sRelation_rParam);
            RunTimeParameterDetail[] myrtd = new RunTimeParameterDB().GetRunTimeParameterInfo(sPreFields, sAndOrNameList, sRelation_rParam);
            if (myrtd != null)
            {
                DataTable dtParameterValue =ArraryToDataTable.rConvertArraryToDataTable(myrtd, typeof(RunTimeParameterDetail));
                // An empty result still binds one placeholder row with value 0, so the dropdown is
                // never left without items.
                if (dtParameterValue.Rows.Count == 0)
                {
                    DataRow dr = dtParameterValue.NewRow();
                    dr["nID"] = "0";
                    dr["sParameterValue"] = "没有数据";
                    dtParameterValue.Rows.InsertAt(dr, 0);
                }
                ddlObject.DataTextField = "sParameterValue";
                ddlObject.DataValueField = "nID";
                ddlObject.DataSource = dtParameterValue;
                ddlObject.DataBind();
            }
            else
            {
                // A null result builds a two-column table by hand holding the same value-0
                // placeholder row, matching the empty-result case.
                DataTable dtParameterValue = new DataTable();
                dtParameterValue.Columns.Add(new DataColumn("nID", typeof(int)));
                dtParameterValue.Columns.Add(new DataColumn("sParameterValue", typeof(string)));
                DataRow dr = dtParameterValue.NewRow();
                dr["nID"] = "0";
                dr["sParameterValue"] = "没有数据";
                dtParameterValue.Rows.InsertAt(dr, 0);
                ddlObject.DataTextField = "sParameterValue";
                ddlObject.DataValueField = "nID";
                ddlObject.DataSource = dtParameterValue;
                ddlObject.DataBind();
            }
        }
          
    }
}
