/*
 * Lets a user create, view, edit and delete one item of a payment template: its start rule, time
 * interval, amount or ratio, fund type and subtype, sale status and rounding settings. On the
 * first request, the query-string ids choose the path. DataRefresh loads a stored item and
 * LockmyUC makes it read-only; otherwise NewTemplate shows defaults. Both bind the dropdowns
 * through the ListAll helpers and write "Modify" or "AddNew" into txtSaveStatus. The Save button
 * then goes through ButtonSave to Insert or Update, which copy the controls into a
 * PaymentListTemplateDetail and pass it to PaymentTemplateMng. The text boxes txtnTemplateItemID,
 * txtnTemplateID and txtSaveStatus carry this state across postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.Include;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.ProjectSetting.PaymentTemplate
{
    public class PaymentListTemplate : PageBase
    {
        /// <summary>
        /// Holds "AddNew" or "Modify". ButtonSave reads it to choose between Insert and Update, so
        /// every path that loads or prepares an item must set it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSaveStatus;
        protected System.Web.UI.WebControls.RadioButtonList rblStartType;
        protected System.Web.UI.WebControls.DropDownList ddlStartID;
        protected System.Web.UI.WebControls.TextBox txtnTimeInterval;
        protected System.Web.UI.WebControls.RadioButtonList rblTimeIntervalUnit;
        protected System.Web.UI.WebControls.DropDownList ddlPaymentType;
        protected System.Web.UI.WebControls.RadioButtonList rblPaymentSetType;
        protected System.Web.UI.WebControls.TextBox txtdlPaymentRatio;
        protected System.Web.UI.WebControls.TextBox txtdlPaymentMoney;
        protected System.Web.UI.WebControls.DropDownList ddlPaymentHouseType;
        protected System.Web.UI.WebControls.CheckBox chkSpecialEvent;
        protected System.Web.UI.WebControls.TextBox txtdlAdjustSpecially;
        protected System.Web.UI.WebControls.TextBox txtsDescription;
        protected System.Web.UI.WebControls.DropDownList ddlHouseStatus;
        /// <summary>
        /// Id of the item being edited. It is "0" for a new item, and Update and Delete parse it
        /// back into an int.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnTemplateItemID;
        /// <summary>
        /// Id of the template the item belongs to. It is 0 when the query string has none, and
        /// Insert and Update copy it into nTemplateID.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnTemplateID;
        protected System.Web.UI.WebControls.TextBox txtsAdjustReason;
        protected System.Web.UI.WebControls.Label lblSpecialEvent;
        protected System.Web.UI.WebControls.Label lblPaymentType;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.WebControls.Label lblAdjustReason;
        protected System.Web.UI.WebControls.TextBox txtdtStartTime;
        protected System.Web.UI.WebControls.DropDownList ddlSystemOperateID;
        protected System.Web.UI.WebControls.TextBox txtnMoneyPrecision;
        protected System.Web.UI.WebControls.RangeValidator rgvMoneyPrecision;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvMoneyPrecision;
        protected System.Web.UI.WebControls.ValidationSummary vds;
        protected System.Web.UI.WebControls.RangeValidator rgvTimeInterval;
        protected System.Web.UI.WebControls.RangeValidator rgvPaymentRatio;
        protected System.Web.UI.WebControls.RangeValidator rgvPaymentMoney;
        protected System.Web.UI.WebControls.Label lblListName;
        protected System.Web.UI.WebControls.Label lblTemplateName;
        protected System.Web.UI.WebControls.TextBox txtItemName;
        protected System.Web.UI.WebControls.DropDownList ddlMoneyInElse;
        /// <summary>
        /// Declared as a plain UserControl, so every use casts it to UCButtonList to reach its
        /// image buttons and to switch which buttons it shows.
        /// </summary>
        protected System.Web.UI.UserControl myUCButtonList;

        #region 页面事件
        /// <summary>
        /// Runs on every request. The button click handlers are attached before the IsPostBack test
        /// because event wiring is not kept between requests; without it, Save, Delete, Update and
        /// Cancel clicks on a postback would reach no handler.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            #region 初始化自定义按键事件
            ((UCButtonList)myUCButtonList).ibtInsert.Click += new ImageClickEventHandler(ibtInsert_Click);
            ((UCButtonList)myUCButtonList).ibtSave.Click += new ImageClickEventHandler(ibtSave_Click);
            ((UCButtonList)myUCButtonList).ibtDelete.Click += new ImageClickEventHandler(ibtDelete_Click);
            ((UCButtonList)myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(ibtCancel_Click);
            ((UCButtonList)myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(ibtUpdate_Click);
            #endregion
            // Fills the form only on the first request. On postbacks the controls keep their
            // values and visibility from view state, and the change handlers and buttons take
            // over.
            if (!Page.IsPostBack)
            {
                // Defaults to -1 when no item id is passed. -1 is not above 0, so the code takes
                // the new-item path, and NewTemplate then overwrites the text box with "0".
                int nTemplateItemID = -1;//付款模版项目自动编号
                int nTemplateID = -1;//付款模版自动编号
                if (Request.Params["nTemplateItemID"] != null)
                {
                    // A non-numeric query value makes int.Parse throw here; nothing on this path
                    // catches it.
                    nTemplateItemID = int.Parse(Request.Params["nTemplateItemID"].ToString());
                }
                txtnTemplateItemID.Text = nTemplateItemID.ToString();

                if (Request.Params["nTemplateID"] != null)
                {
                    nTemplateID = int.Parse(Request.Params["nTemplateID"].ToString());
                }
                else
                {
                    // A missing template id becomes 0 rather than -1, so NewTemplate,
                    // ListAllStartID and the template-name lookup all receive 0.
                    nTemplateID = 0;
                }
                txtnTemplateID.Text = nTemplateID.ToString();
                // Any positive item id is treated as an existing item: it is loaded and then
                // locked until the Update button unlocks it. Zero or negative ids start a blank
                // item.
                if (nTemplateItemID > 0)
                {
                    DataRefresh(nTemplateItemID);
                    LockmyUC();
                }
                else
                {
                    NewTemplate(nTemplateID);
                }
                // The template name is looked up with the query-string template id, not the one
                // DataRefresh read from the item. Any exception, including one from a missing
                // record, is swallowed, so the label keeps its markup text and the page still
                // renders.
                try //付款方案名称显示位置
                {
                    PaymentTemplateDB myObj = new PaymentTemplateDB();
                    PaymentTemplateDetail myDetail = myObj.GetPaymentTemplateInfo(nTemplateID);
                    this.lblTemplateName.Text = "付款方案名称：" + myDetail.sTemplateName;
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires the control change events before base initialisation runs, and
        /// CALDETEC_PageInit is called with this page afterwards.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this);        //初始化页面公共参数
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.rblStartType.SelectedIndexChanged += new System.EventHandler(this.rblStartType_SelectedIndexChanged);
            this.ddlPaymentType.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentType_SelectedIndexChanged);
            this.rblPaymentSetType.SelectedIndexChanged += new System.EventHandler(this.rblPaymentSetType_SelectedIndexChanged);
            this.chkSpecialEvent.CheckedChanged += new System.EventHandler(this.chkSpecialEvent_CheckedChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 数据刷新
        /// <summary>
        /// 数据刷新
        /// </summary>
        /// <param name="nTemplateItemID">付款模版项目自动编号</param>
        public void DataRefresh(int nTemplateItemID)
        {
            // Loads the stored item and mirrors it into every control, binding each list before
            // selecting a value in it. It ends in "Modify" mode with the update and delete buttons
            // showing. Insert and Update also call it after a successful save.
            PaymentListTemplateDB objPaymentListTemplate = new PaymentListTemplateDB();
            // Reads the item by id; every later line reads its members directly.
            PaymentListTemplateDetail myPaymentListTemplate = objPaymentListTemplate.GetPaymentListTemplateInfo(nTemplateItemID);
            // Finds the predecessor item: rows of the same template whose nItemOrder equals this
            // item's nStartID. For example, nStartID 2 matches the item with order 2, say id 57,
            // and ddlStartID then selects "57". This reverses Insert and Update, which store the
            // predecessor's order in nStartID.
            string[] sTempOutFileds = { "*" };
            string[] sTempFiledNames = { "nTemplateID", "nItemOrder" };	//查询条件
            string[] sTempCondition = { "=" + myPaymentListTemplate.nTemplateID.ToString(), "=" + myPaymentListTemplate.nStartID.ToString() };
            int nBeforeItemID = 0;
            PaymentListTemplateDetail[] sTempResult = objPaymentListTemplate.GetPaymentListTemplateInfo(sTempOutFileds, sTempFiledNames, sTempCondition);
            // Only null counts as no match. nBeforeItemID then stays 0, and DropDownlistSelected
            // leaves the start list on its default entry unless some item has value 0.
            if (sTempResult != null)
            {
                nBeforeItemID = sTempResult[0].nTemplateItemID;
            }
            this.lblListName.Text = "进程名称：" + myPaymentListTemplate.sItemName;

            // Resets the text box ids from the stored row so later Update and Delete calls act on
            // this item and template.
            this.txtnTemplateItemID.Text = nTemplateItemID.ToString();
            this.txtnTemplateID.Text = myPaymentListTemplate.nTemplateID.ToString();
            // rblSelected clears the radio list and selects the stored start type. The switch then
            // shows either the predecessor list or the date box; a start type outside the three
            // cases leaves both as they were.
            rblSelected(this.rblStartType, myPaymentListTemplate.nStartType.ToString());
            switch (myPaymentListTemplate.nStartType)
            {
                case (int)myEnum.PaymentTemplateItemStartType.AfterContractSign:
                    this.ddlStartID.Visible = false;
                    this.txtdtStartTime.Visible = false;
                    break;
                case (int)myEnum.PaymentTemplateItemStartType.SpecifiedDate:
                    this.ddlStartID.Visible = false;
                    this.txtdtStartTime.Visible = true;
                    break;
                case (int)myEnum.PaymentTemplateItemStartType.OtherFinished:
                    this.ddlStartID.Visible = true;
                    this.txtdtStartTime.Visible = false;
                    break;
            }
            rblSelected(this.rblTimeIntervalUnit, myPaymentListTemplate.nTimeIntervalUnit.ToString());
            this.txtItemName.Text = myPaymentListTemplate.sItemName;
            // ToShortDateString uses the current culture, and Insert and Update parse the text
            // back with DateTime.Parse.
            this.txtdtStartTime.Text = myPaymentListTemplate.dtStartTime.ToShortDateString();
            this.txtnTimeInterval.Text = myPaymentListTemplate.nTimeInterval.ToString();
            this.txtdlAdjustSpecially.Text = myPaymentListTemplate.dlAdjustSpecially.ToString();
            // The amount is shown with two decimals using nfi. The ratio is stored as a fraction
            // and shown as a whole percentage: 0.3 becomes "30". Insert and Update divide by 100
            // again, and n0 rounds away any fractional percent.
            this.txtdlPaymentMoney.Text = myPaymentListTemplate.dlPaymentMoney.ToString("n2", nfi);
            this.txtdlPaymentRatio.Text = ((myPaymentListTemplate.dlPaymentRatio) * 100).ToString("n0", nfi);
            this.txtsAdjustReason.Text = myPaymentListTemplate.sAdjustReason;
            this.txtsDescription.Text = myPaymentListTemplate.sDescription;
            // The start list must be bound for this template before DropDownlistSelected searches
            // it for nBeforeItemID.
            ListAllStartID(myPaymentListTemplate.nTemplateID);
            DropDownlistSelected(nBeforeItemID.ToString());
            ListAllSystemOperateID();
            ddlSelected(this.ddlSystemOperateID, myPaymentListTemplate.nSystemOperateID.ToString());
            // The fund type must be bound and selected before ListAllPaymentHouseType runs,
            // because the subtype list is fetched for the selected fund type.
            ListAllPaymentType();
            DropDownlistSelectedPaymentType(myPaymentListTemplate.nPaymentType.ToString());
            rblSelected(this.rblPaymentSetType, myPaymentListTemplate.nPaymentSetType.ToString());
            // These only make a box visible and never hide the other one, so its visibility comes
            // from the markup or view state.
            if (myPaymentListTemplate.nPaymentSetType == (int)CALDETEC.Common.Debug.myEnum.PaymentType.DefinePrivision)
            {
                this.txtdlPaymentMoney.Visible = true;
            }
            if (myPaymentListTemplate.nPaymentSetType == (int)CALDETEC.Common.Debug.myEnum.PaymentType.DefinePrivisionRatio)
            {
                this.txtdlPaymentRatio.Visible = true;
            }
            ListAllPaymentHouseType();
            DropDownlistSelectedPaymentHouseType(myPaymentListTemplate.nPaymentHouseType.ToString());

            // Binds the sale statuses and then selects the stored one;
            // DropDownlistSelectedHouseStatus only searches, so binding must come first.
            ListAllHouseStatus();
            DropDownlistSelectedHouseStatus(myPaymentListTemplate.nHouseStatus.ToString());

            this.txtnMoneyPrecision.Text = myPaymentListTemplate.nMoneyPrecision.ToString();
            // ddlMoneyInElse is never data-bound in this class, so ddlSelected matches the stored
            // value against whatever items it already holds.
            ddlSelected(this.ddlMoneyInElse, myPaymentListTemplate.nMoneyInElse.ToString());
            // The payment set type can be chosen only for three fund types. The check compares the
            // selected value as text with each enum value converted to a string. SelectedItem is
            // present because ListAllPaymentType always inserts a "0" row.
            if (ddlPaymentType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemName.CurrentCash).ToString() ||
                ddlPaymentType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemName.PreSave).ToString() ||
                ddlPaymentType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemName.BuyDown).ToString() )
            {
                this.rblPaymentSetType.Enabled = true;
            }
            else
            {
                this.rblPaymentSetType.Enabled = false;
            }
            // Edit mode: a later Save goes to Update, and the buttons switch to update and delete.
            this.txtSaveStatus.Text = "Modify";
            ((UCButtonList)myUCButtonList).ibtListUpdateAndDelete();
        }
        #endregion

        #region 新增款项
        /// <summary> 
        /// 新增款项
        /// </summary> 
        public void NewTemplate(int nTemplateID)
        {
            // Clears the form for a new item. The item id "0" is what ButtonSave and Cancel see
            // for an unsaved item.
            this.txtItemName.Text = "";
            this.txtnTemplateItemID.Text = "0";
            this.txtnTemplateID.Text = nTemplateID.ToString();
            // Defaults to today's date and an interval of 1. The amount, ratio and adjustment
            // default to "0", which Insert turns into zero values.
            this.txtdtStartTime.Text = DateTime.Now.Date.ToShortDateString();
            this.txtnTimeInterval.Text = "1";
            this.txtdlAdjustSpecially.Text = "0";
            this.txtdlPaymentMoney.Text = "0";
            this.txtdlPaymentRatio.Text = "0";
            this.txtsAdjustReason.Text = "";
            this.txtsDescription.Text = "";

            // The lists are bound without an explicit selection, so each shows its first row. For
            // ddlPaymentType that is the inserted "0" entry, which the check below compares with
            // the three enum values.
            ListAllStartID(nTemplateID);
            ListAllSystemOperateID();
            // The fund types must be bound before the subtypes, because ListAllPaymentHouseType
            // reads the selected fund type.
            ListAllPaymentType();
            ListAllPaymentHouseType();
            ListAllHouseStatus();
            if (ddlPaymentType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemName.CurrentCash).ToString() ||
                ddlPaymentType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemName.PreSave).ToString() ||
                ddlPaymentType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemName.BuyDown).ToString() )
            {
                this.rblPaymentSetType.Enabled = true;
            }
            else
            {
                this.rblPaymentSetType.Enabled = false;
            }
            // New mode: ButtonSave will call Insert, and the buttons switch to save and cancel.
            this.txtSaveStatus.Text = "AddNew";
            ((UCButtonList)myUCButtonList).ibtListSaveAndCancel();
        }
        #endregion

        #region 基础数据
        /// <summary>
        /// 入口参数列表
        /// </summary>
        private void ListAllStartID(int nTemplateID)
        {
            // Lists every item of the template as a possible predecessor, with the item id as
            // value and the item name as text. The query conditions and the returned rows are
            // logged.
            string[] sTempOutFileds = { "nTemplateItemID", "sItemName" };
            string[] sFiledNames = { "nTemplateID" };
            string[] sTempConditions = { "=" + nTemplateID.ToString() };
            TraceDebug.nWriteLog((int)myEnum.PAYEnum.ParameterMsg, "客户信息（客户资料页面层）", "ListAllStartID()取得所有购房事件入口参数：￥￥￥￥", sTempConditions);
            PaymentListTemplateDB objPaymentListTempate = new PaymentListTemplateDB();
            PaymentListTemplateDetail[] sTEmpDetails = objPaymentListTempate.GetPaymentListTemplateInfo(sTempOutFileds, sFiledNames, sTempConditions);
            TraceDebug.nWriteLog((int)myEnum.PAYEnum.ParameterMsg, "客户信息（客户资料页面层）", "ListAllStartID()取得所有购房事件返回参数：￥￥￥￥", sTEmpDetails, typeof(PaymentListTemplateDetail));
            DataTable StempTable = ArraryToDataTable.rConvertArraryToDataTable(sTEmpDetails, typeof(PaymentListTemplateDetail));
            // An empty result gets a single "-1" placeholder row, so the list is never empty.
            // Insert and Update read "-1" as no predecessor, which gives item order 1.
            if (StempTable.Rows.Count == 0)
            {
                System.Data.DataRow dataRow;
                dataRow = StempTable.NewRow();
                dataRow["nTemplateItemID"] = "-1";
                dataRow["sItemName"] = "没有数据";
                StempTable.Rows.InsertAt(dataRow, 0);
            }
            this.ddlStartID.DataValueField = "nTemplateItemID";
            this.ddlStartID.DataTextField = "sItemName";
            this.ddlStartID.DataSource = StempTable;
            this.ddlStartID.DataBind();
        }
        /// <summary>
        /// Selects the first start-list item whose value equals ID and stops. An empty ID or no
        /// match leaves the selection unchanged. Unlike ddlSelected it does not clear an earlier
        /// selection, so it relies on a freshly bound list; a DropDownList with two selected items
        /// raises an error when it renders.
        /// </summary>
        public void DropDownlistSelected(string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlStartID.Items.Count; i++)
                {
                    if (ID == ddlStartID.Items[i].Value.ToString())
                    {
                        ddlStartID.Items[i].Selected = true; break;
                    }
                }
            }
        }

        #region 额外费用明细设置
        /// <summary>
        /// 操作项目
        /// </summary>
        private void ListAllSystemOperateID()
        {
            // Lists the operations, filtered by the condition "<2000" on nSystemOperateID as
            // passed to GetSystemOperateInfo.
            string[] sTempOutFileds = { "nSystemOperateID", "sSystemOperateName" };
            string[] sFiledNames = { "nSystemOperateID" };
            string[] sTempConditions = { "<2000" };
            TraceDebug.nWriteLog((int)myEnum.PAYEnum.ParameterMsg, "客户信息（客户资料页面层）", "ListAllSystemOperateID()取得所有付款模版事件入口参数：￥￥￥￥", sTempConditions);
            SystemOperateDB objSystemOperate = new SystemOperateDB();
            SystemOperateDetail[] sTEmpDetails = objSystemOperate.GetSystemOperateInfo(sTempOutFileds, sFiledNames, sTempConditions);
            TraceDebug.nWriteLog((int)myEnum.PAYEnum.ParameterMsg, "客户信息（客户资料页面层）", "ListAllSystemOperateID()取得所有付款模版事件返回参数：￥￥￥￥", sTEmpDetails, typeof(SystemOperateDetail));
            DataTable StempTable = ArraryToDataTable.rConvertArraryToDataTable(sTEmpDetails, typeof(SystemOperateDetail));
            // An empty result gets a "-1" placeholder row; Insert and Update parse whatever value
            // is selected, placeholder included.
            if (StempTable.Rows.Count == 0)
            {
                DataRow dataRow;
                dataRow = StempTable.NewRow();
                dataRow["nSystemOperateID"] = "-1";
                dataRow["sSystemOperateName"] = "没有数据";
                StempTable.Rows.InsertAt(dataRow, 0);
            }
            this.ddlSystemOperateID.DataValueField = "nSystemOperateID";
            this.ddlSystemOperateID.DataTextField = "sSystemOperateName";
            this.ddlSystemOperateID.DataSource = StempTable;
            this.ddlSystemOperateID.DataBind();
        }
        #endregion

        #region 付款类型
        /// <summary>
        /// 类型列表
        /// </summary>
        private void ListAllPaymentType()
        {
            // Lists fund types with nFundTypeID as value and sFundTypeName as text.
            string[] sTempOutFileds = { "nFundTypeID", "sFundTypeName" };
            string[] sFiledNames = { "" };
            string[] sTempConditions = { "" };
            FundTypesDB objPaymentType = new FundTypesDB();
            FundTypesDetail[] sTEmpDetails = objPaymentType.GetFundTypesInfo(sTempOutFileds, sFiledNames, sTempConditions);
            DataTable StempTable = ArraryToDataTable.rConvertArraryToDataTable(sTEmpDetails, typeof(FundTypesDetail));
            if (StempTable.Rows.Count == 0)
            {
                System.Data.DataRow dataRow;
                dataRow = StempTable.NewRow();
                dataRow["nFundTypeID"] = "-1";
                dataRow["sFundTypeName"] = "没有数据";
                StempTable.Rows.InsertAt(dataRow, 0);
            }
            // Always puts a "0" entry at the top, after the placeholder step. With two fund types
            // the list becomes "0" plus those two; with none it is "0" then "-1". The "0" entry is
            // the default selection for a new item.
            DataRow dr;
            dr = StempTable.NewRow();
            dr["nFundTypeID"] = "0";
            dr["sFundTypeName"] = "无金额事件";
            StempTable.Rows.InsertAt(dr, 0);
            this.ddlPaymentType.DataValueField = "nFundTypeID";
            this.ddlPaymentType.DataTextField = "sFundTypeName";
            this.ddlPaymentType.DataSource = StempTable;
            this.ddlPaymentType.DataBind();
        }
        /// <summary>
        /// Same first-match search as DropDownlistSelected, over the fund-type list; it does not
        /// clear an earlier selection.
        /// </summary>
        private void DropDownlistSelectedPaymentType(string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlPaymentType.Items.Count; i++)
                {
                    if (ID == ddlPaymentType.Items[i].Value.ToString())
                    {
                        ddlPaymentType.Items[i].Selected = true; break;
                    }
                }
            }
        }
        #endregion

        #region 放盘状态
        /// <summary>
        /// 放盘状态列表
        /// </summary>
        private void ListAllHouseStatus()
        {
            // Lists only sale statuses whose nUseStatus equals HouseUseStatus.Valid.
            string[] sTempOutFileds = { "nSaleStatusID", "sSaleStatusName" };
            string[] sFiledNames = { "nUseStatus" };
            string[] sTempConditions = { "=" + ((int)CALDETEC.Common.Debug.myEnum.HouseUseStatus.Valid).ToString() };
            SaleStatusDB objHouseStatus = new SaleStatusDB();
            SaleStatusDetail[] sTEmpDetails = objHouseStatus.GetSaleStatusInfo(sTempOutFileds, sFiledNames, sTempConditions);
            DataTable StempTable = ArraryToDataTable.rConvertArraryToDataTable(sTEmpDetails, typeof(SaleStatusDetail));
            if (StempTable.Rows.Count == 0)
            {
                System.Data.DataRow dataRow;
                dataRow = StempTable.NewRow();
                dataRow["nSaleStatusID"] = "-1";
                dataRow["sSaleStatusName"] = "没有数据";
                StempTable.Rows.InsertAt(dataRow, 0);
            }
            this.ddlHouseStatus.DataValueField = "nSaleStatusID";
            this.ddlHouseStatus.DataTextField = "sSaleStatusName";
            this.ddlHouseStatus.DataSource = StempTable;
            this.ddlHouseStatus.DataBind();
        }
        /// <summary>
        /// Selects the stored sale status by value; no match leaves the list on its default entry.
        /// </summary>
        private void DropDownlistSelectedHouseStatus(string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlHouseStatus.Items.Count; i++)
                {
                    if (ID == ddlHouseStatus.Items[i].Value.ToString())
                    {
                        ddlHouseStatus.Items[i].Selected = true; break;
                    }
                }
            }
        }
        #endregion

        #region 款项子类型
        /// <summary>
        /// 款项子类型初始化
        /// </summary>
        private void ListAllPaymentHouseType()
        {
            // Everything is inside a try block. A non-numeric selected value or a failure while
            // loading subtypes is logged, and the dropdown keeps its previous items.
            try
            {
                int nFundTypeID = 0;
                // With no fund type selected, 0 is used, the same value as the inserted "0"
                // fund-type entry. The subtypes are fetched for that id and the company id from
                // nGetCompanyID.
                if (this.ddlPaymentType.SelectedIndex > -1)
                    nFundTypeID = int.Parse(ddlPaymentType.SelectedItem.Value);
                FundTypesMng objFundTypesMng = new FundTypesMng();
                FundTypeItemDetail[] myFundTypeItemDetails = objFundTypesMng.rGetFundTypeItemInfo(nFundTypeID, nGetCompanyID());

                DataTable StempTable = ArraryToDataTable.rConvertArraryToDataTable(myFundTypeItemDetails, typeof(FundTypeItemDetail));
                this.ddlPaymentHouseType.DataTextField = "sFundTypeItemCaption";
                this.ddlPaymentHouseType.DataValueField = "nFundTypeItemID";

                // An empty result gets a "-1" placeholder. A "0" entry is then always added at the
                // top, so "0" is the default subtype and is what Insert stores when nothing else
                // is chosen.
                if (StempTable.Rows.Count == 0)
                {
                    System.Data.DataRow dataRow;
                    dataRow = StempTable.NewRow();
                    dataRow["nFundTypeItemID"] = "-1";
                    dataRow["sFundTypeItemCaption"] = "没有数据";
                    StempTable.Rows.InsertAt(dataRow, 0);
                }
                System.Data.DataRow dr;
                dr = StempTable.NewRow();
                dr["nFundTypeItemID"] = "0";
                dr["sFundTypeItemCaption"] = "无";
                StempTable.Rows.InsertAt(dr, 0);
                // DataBind replaces all items, so a subtype selected earlier is lost.
                // ddlPaymentType_SelectedIndexChanged relies on this to rebuild the list for a new
                // fund type.
                this.ddlPaymentHouseType.DataSource = StempTable;
                this.ddlPaymentHouseType.DataBind();
            }
            catch
            {
                TraceDebug.nWriteLog((int)myEnum.GUAEnum.errorMsg, "租赁管理", "ListAllPaymentHouseType", " 获取款项子类型错误，请检测是否有选中的款项类型");
            }
        }
        /// <summary>
        /// First-match search over the subtype list; DataRefresh calls it right after binding.
        /// </summary>
        private void DropDownlistSelectedPaymentHouseType(string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlPaymentHouseType.Items.Count; i++)
                {
                    if (ID == ddlPaymentHouseType.Items[i].Value.ToString())
                    {
                        ddlPaymentHouseType.Items[i].Selected = true; break;
                    }
                }
            }
        }
        #endregion
        #endregion

        #region 按钮事件
        /// <summary>
        /// Shows or hides the special adjustment box, its label and the reason field to match the
        /// checkbox. Insert and Update save the adjustment only while the box is enabled, so this
        /// checkbox decides whether it is stored. The form is then unlocked.
        /// </summary>
        private void chkSpecialEvent_CheckedChanged(object sender, System.EventArgs e)
        {
            //特别事件选择框
            if (this.chkSpecialEvent.Checked == true)
            {
                this.txtdlAdjustSpecially.Enabled = true;
                this.txtdlAdjustSpecially.Visible = true;
                this.lblSpecialEvent.Visible = true;
                this.txtsAdjustReason.Enabled = true;
                this.lblAdjustReason.Enabled = true;
            }
            else
            {
                this.txtdlAdjustSpecially.Enabled = false;
                this.txtdlAdjustSpecially.Visible = false;
                this.lblSpecialEvent.Visible = false;
                this.chkSpecialEvent.Checked = false;
                this.txtsAdjustReason.Enabled = false;
                this.lblAdjustReason.Enabled = false;
            }
            unLockmyUC();
        }
        /// <summary>
        /// Shows the predecessor list for OtherFinished, the date box for SpecifiedDate and neither
        /// for AfterContractSign. Each test compares the selected value with the enum value as
        /// text; a value matching none leaves visibility unchanged.
        /// </summary>
        private void rblStartType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.rblStartType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemStartType.OtherFinished).ToString())
            {
                this.ddlStartID.Visible = true;
                this.txtdtStartTime.Visible = false;
            }
            if (this.rblStartType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemStartType.SpecifiedDate).ToString())
            {
                this.txtdtStartTime.Visible = true;
                this.ddlStartID.Visible = false;
            }
            if (this.rblStartType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemStartType.AfterContractSign).ToString())
            {
                this.txtdtStartTime.Visible = false;
                this.ddlStartID.Visible = false;
            }
            unLockmyUC();
        }
        /// <summary>
        /// Shows the amount box for a fixed amount and the ratio box for a ratio. The subtype list
        /// and its label are then enabled only for the three fund types that allow a set type.
        /// Unlike the other change handlers, this one does not call unLockmyUC.
        /// </summary>
        private void rblPaymentSetType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.rblPaymentSetType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentType.DefinePrivision).ToString())
            {
                this.txtdlPaymentMoney.Visible = true;
                this.txtdlPaymentRatio.Visible = false;
            }
            if (this.rblPaymentSetType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentType.DefinePrivisionRatio).ToString())
            {
                this.txtdlPaymentMoney.Visible = false;
                this.txtdlPaymentRatio.Visible = true;
            }
            if (ddlPaymentType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemName.CurrentCash).ToString() ||
                ddlPaymentType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemName.PreSave).ToString() ||
                ddlPaymentType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemName.BuyDown).ToString() )
            {
                this.ddlPaymentHouseType.Enabled = true;
                this.lblPaymentType.Visible = true;
            }
            else
            {
                this.ddlPaymentHouseType.Enabled = false;
                this.lblPaymentType.Visible = false;
            }
        }
        /// <summary>
        /// Re-evaluates whether a set type may be chosen, unlocks the form, and then rebinds the
        /// subtype list for the newly selected fund type.
        /// </summary>
        private void ddlPaymentType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.ddlPaymentType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemName.CurrentCash).ToString() ||
                ddlPaymentType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemName.PreSave).ToString() ||
                ddlPaymentType.SelectedItem.Value == ((int)CALDETEC.Common.Debug.myEnum.PaymentTemplateItemName.BuyDown).ToString() )
            {
                this.rblPaymentSetType.Enabled = true;
            }
            else
            {
                this.rblPaymentSetType.Enabled = false;
            }
            unLockmyUC();
            ListAllPaymentHouseType();
        }
        private void ibtInsert_Click(object sender, ImageClickEventArgs e)
        {
        }
        /// <summary>
        /// ButtonSave picks Insert or Update from txtSaveStatus.
        /// </summary>
        private void ibtSave_Click(object sender, ImageClickEventArgs e)
        {
            ButtonSave();
        }
        private void ibtDelete_Click(object sender, ImageClickEventArgs e)
        {
            Delete();
        }
        /// <summary>
        /// Unlocks the loaded item and forces "Modify", so the next Save updates the stored row
        /// instead of inserting a new one.
        /// </summary>
        private void ibtUpdate_Click(object sender, ImageClickEventArgs e)
        {
            unLockmyUC();
            this.txtSaveStatus.Text = "Modify";
        }
        /// <summary>
        /// In either save status the user is sent through the wait page back to the template list
        /// with sSaveStaus=3. Response.Redirect ends the current response.
        /// </summary>
        private void ibtCancel_Click(object sender, ImageClickEventArgs e)
        {
            int nTemplateItemID = int.Parse(txtnTemplateItemID.Text);
            if (txtSaveStatus.Text == "Modify")
            {
                string backUrl = "../../Include/WaitAndRedirect.aspx?ReturnUrl=../ProjectSetting/PaymentTemplate/PaymentTemplate.aspx?sSaveStaus=3";
                Response.Redirect(backUrl);
            }
            else
            {
                string backUrl = "../../Include/WaitAndRedirect.aspx?ReturnUrl=../ProjectSetting/PaymentTemplate/PaymentTemplate.aspx?sSaveStaus=3";
                Response.Redirect(backUrl);
            }
        }
        #endregion

        #region 一般方法
        /// <summary>
        /// 锁定页面
        /// </summary>
        public void LockmyUC()
        {
            // Disables the editable controls so a loaded or just-saved item is read-only. The
            // change handlers and the Update button undo this through unLockmyUC.
            this.txtItemName.Enabled = false;
            this.rblStartType.Enabled = false;
            this.txtnTimeInterval.Enabled = false;
            this.rblTimeIntervalUnit.Enabled = false;
            this.ddlSystemOperateID.Enabled = false;
            this.ddlPaymentType.Enabled = false;
            this.chkSpecialEvent.Enabled = false;
            this.txtsAdjustReason.Enabled = false;
            this.ddlHouseStatus.Enabled = false;
            this.txtsDescription.Enabled = false;
            this.rblPaymentSetType.Enabled = false;
            this.txtdlPaymentMoney.Enabled = false;
            this.txtdlPaymentRatio.Enabled = false;
            this.txtdtStartTime.Enabled = false;
            this.ddlStartID.Enabled = false;
            this.txtnMoneyPrecision.Enabled = false;
            this.ddlMoneyInElse.Enabled = false;
            this.ddlPaymentHouseType.Enabled = false;
        }
        /// <summary>
        /// 解锁页面
        /// </summary>
        public void unLockmyUC()
        {
            // Enables every control that LockmyUC disables. The Update button and most change
            // handlers call it, so any edit leaves the whole form editable.
            this.txtItemName.Enabled = true;
            this.rblStartType.Enabled = true;
            this.txtnTimeInterval.Enabled = true;
            this.rblTimeIntervalUnit.Enabled = true;
            this.ddlSystemOperateID.Enabled = true;
            this.ddlPaymentType.Enabled = true;
            this.chkSpecialEvent.Enabled = true;
            this.txtsAdjustReason.Enabled = true;
            this.ddlHouseStatus.Enabled = true;
            this.txtsDescription.Enabled = true;
            this.rblPaymentSetType.Enabled = true;
            this.txtdlPaymentMoney.Enabled = true;
            this.txtdlPaymentRatio.Enabled = true;
            this.txtdtStartTime.Enabled = true;
            this.ddlStartID.Enabled = true;
            this.ddlPaymentHouseType.Enabled = true;
            this.txtnMoneyPrecision.Enabled = true;
            this.ddlMoneyInElse.Enabled = true;
            this.ddlPaymentHouseType.Enabled = true;
        }
        #endregion

        #region SQL方法区
        /// <summary>
        /// Any status other than exactly "AddNew", including an empty one, goes to Update.
        /// </summary>
        public void ButtonSave()
        {
            if (this.txtSaveStatus.Text == "AddNew")
            {
                Insert();
            }
            else
            {
                Update();
            }
        }
        /// <summary>
        /// 新增款项
        /// </summary>
        private void Insert()
        {
            // Nothing happens unless the page validators pass; the validation summary reports the
            // failures.
            if (this.Page.IsValid == true)
            {
                PaymentTemplateMng objPaymentTemplateMng = new PaymentTemplateMng();
                PaymentListTemplateDetail myPaymentListTemplate = new PaymentListTemplateDetail();
                CheckData objCheck = new CheckData();
                myPaymentListTemplate.nTemplateID = int.Parse(txtnTemplateID.Text);
                // SelectedItem is null when nothing is selected, and reading Value then throws;
                // both lists normally have a selection here.
                int nStartType = int.Parse(rblStartType.SelectedItem.Value);
                int nStartID = int.Parse(ddlStartID.SelectedItem.Value);
                int nBeforeItemOrder = 0;
                PaymentListTemplateDB objPaymentListTemplate = new PaymentListTemplateDB();
                // Loads the chosen predecessor by id. When a record comes back, its nItemOrder is
                // taken; otherwise nBeforeItemOrder stays 0, which covers the "-1" placeholder.
                PaymentListTemplateDetail myDetail = objPaymentListTemplate.GetPaymentListTemplateInfo(nStartID);
                if (myDetail != null)
                {
                    nBeforeItemOrder = myDetail.nItemOrder;
                }
                // The new item's order is 1 when the start list holds only the placeholder, and
                // otherwise one more than the number of listed items. For example, three existing
                // items give order 4, whichever entry is selected.
                int nItemOrder = 1;
                if (ddlStartID.SelectedItem.Value != "-1")
                {
                    nItemOrder = this.ddlStartID.Items.Count + 1;
                }
                int nBeforeItemID = 0;
                // The value passed to the insert call is 0 for contract-signing and fixed-date
                // starts, and the predecessor's item order for OtherFinished. Any other start type
                // also leaves 0.
                switch (nStartType)
                {
                    case (int)myEnum.PaymentTemplateItemStartType.AfterContractSign:
                        nBeforeItemID = 0;
                        break;
                    case (int)myEnum.PaymentTemplateItemStartType.SpecifiedDate:
                        nBeforeItemID = 0;
                        break;
                    case (int)myEnum.PaymentTemplateItemStartType.OtherFinished:
                        nBeforeItemID = nBeforeItemOrder;
                        break;
                }

                myPaymentListTemplate.sItemName = this.txtItemName.Text;
                myPaymentListTemplate.nItemOrder = nItemOrder;
                myPaymentListTemplate.nStartType = nStartType;
                // The predecessor's item order is stored in nStartID for every start type.
                // DataRefresh finds the predecessor again by matching nItemOrder to this value;
                // for example, predecessor order 2 gives nStartID 2.
                myPaymentListTemplate.nStartID = nBeforeItemOrder;
                // Each field below is copied only when CheckData accepts the text; rejected input
                // leaves the detail's default value.
                if (objCheck.IfStrtoDateTime(this.txtdtStartTime.Text) == true) { myPaymentListTemplate.dtStartTime = DateTime.Parse(this.txtdtStartTime.Text); }
                if (this.txtnTimeInterval.Text != null && objCheck.IfStrToInt(this.txtnTimeInterval.Text.ToString()) == true) { myPaymentListTemplate.nTimeInterval = int.Parse(this.txtnTimeInterval.Text.ToString()); }
                if (this.rblTimeIntervalUnit.SelectedItem.Value != null) { myPaymentListTemplate.nTimeIntervalUnit = int.Parse(this.rblTimeIntervalUnit.SelectedItem.Value); }
                if (objCheck.IfStrToInt(ddlPaymentType.SelectedItem.Value) == true) { myPaymentListTemplate.nPaymentType = int.Parse(ddlPaymentType.SelectedItem.Value); }
                // When the set-type list is disabled, which happens for other fund types or a
                // locked form, the set type is saved as 0 and the selected radio is ignored.
                if (rblPaymentSetType.Enabled == true)
                {
                    myPaymentListTemplate.nPaymentSetType = int.Parse(rblPaymentSetType.SelectedItem.Value);
                }
                else
                {
                    myPaymentListTemplate.nPaymentSetType = 0;
                }

                if (objCheck.IfStrToDecimal(txtdlPaymentMoney.Text) == true) { myPaymentListTemplate.dlPaymentMoney = decimal.Parse(txtdlPaymentMoney.Text); }
                // The ratio is typed as a percent and stored as a fraction: "30" becomes 0.3.
                if (objCheck.IfStrToDecimal(txtdlPaymentRatio.Text) == true) { myPaymentListTemplate.dlPaymentRatio = decimal.Parse(txtdlPaymentRatio.Text) / 100; }
                if (this.ddlPaymentHouseType.SelectedItem.Value != null) { myPaymentListTemplate.nPaymentHouseType = int.Parse(this.ddlPaymentHouseType.SelectedItem.Value); }
                // The adjustment is saved only while its box is enabled, that is, while the
                // special-event checkbox turned it on.
                if (this.txtdlAdjustSpecially.Enabled == true && objCheck.IfStrToDecimal(this.txtdlAdjustSpecially.Text.ToString()) == true) { myPaymentListTemplate.dlAdjustSpecially = decimal.Parse(this.txtdlAdjustSpecially.Text.ToString()); }

                // Parsed without a check; the "-1" placeholder parses and is saved as -1.
                myPaymentListTemplate.nSystemOperateID = int.Parse(this.ddlSystemOperateID.SelectedItem.Value);
                myPaymentListTemplate.sDescription = this.txtsDescription.Text;
                myPaymentListTemplate.sAdjustReason = txtsAdjustReason.Text;
                if (objCheck.IfStrToInt(txtnMoneyPrecision.Text) == true) { myPaymentListTemplate.nMoneyPrecision = int.Parse(txtnMoneyPrecision.Text); }//小数位
                if (objCheck.IfStrToInt(ddlHouseStatus.SelectedItem.Value) == true) { myPaymentListTemplate.nHouseStatus = int.Parse(ddlHouseStatus.SelectedItem.Value); }
                if (ddlMoneyInElse.SelectedIndex > -1) { myPaymentListTemplate.nMoneyInElse = int.Parse(ddlMoneyInElse.SelectedItem.Value); }
                OperatorDetail objOperator = new OperatorDetail();
                // The operator data comes from the session. A missing session key makes ToString
                // throw on null.
                objOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                objOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
                objOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());
                objOperator.sOperatorCode = Session["sOperatorCode"].ToString();
                objOperator.dtOperatorDate = DateTime.Now.Date;
                TraceDebug.nWriteLog((int)myEnum.PAYEnum.ParameterMsg, "付款模式明细设置（页面层）", "新增付款模式明细", "**************************Start");
                TraceDebug.nWriteLog((int)myEnum.PAYEnum.ParameterMsg, "付款模式明细设置（页面层）", "Insert()新增付款模式明细入口参数：", myPaymentListTemplate, typeof(PaymentTemplateDetail));
                // A positive result is the new item's id; any other value is an error code.
                int nResult = objPaymentTemplateMng.nInsertPaymentListTemplate(myPaymentListTemplate, nBeforeItemID, objOperator);
                TraceDebug.nWriteLog((int)myEnum.PAYEnum.ParameterMsg, "付款模式明细设置（页面层）", "Insert()修改付款模式明细返回参数：", "nTemplateItemID=" + nResult.ToString());
                TraceDebug.nWriteLog((int)myEnum.PAYEnum.ParameterMsg, "付款模式明细设置（页面层）", "新增付款模式明细", "**************************Start");
                // On success the new row is reloaded by its id, locked, and shown in update/delete
                // mode; DataRefresh also sets the status to "Modify".
                if (nResult > 0)
                {
                    DataRefresh(nResult);
                    LockmyUC();
                    ((UCButtonList)myUCButtonList).ibtListUpdateAndDelete();
                }
                else
                {
                    // The error code is looked up for a description and written as an alert script
                    // into the response. The buttons go back to insert mode so the user can try
                    // again.
                    ErrorInformationsDB objErrorInformations = new ErrorInformationsDB();
                    ErrorInformationsDetail ErrorInformations = objErrorInformations.GetErrorInformationsInfo(nResult);
                    string sAlertMsg = "<script language= javascript>alert('操作数据库错误：" + ErrorInformations.sErrorDescription + "');</script>";
                    Response.Write(sAlertMsg);
                    ((UCButtonList)myUCButtonList).ibtListInsert();
                }
            }
        }
        /// <summary>
        /// 修改款项
        /// </summary>
        private void Update()
        {
            // Like Insert, this runs only when the validators pass.
            if (this.Page.IsValid == true)
            {
                int nTemplateItemID = int.Parse(txtnTemplateItemID.Text);
                PaymentListTemplateDB objPaymentListTemplate = new PaymentListTemplateDB();
                // Starts from the stored row, so any field not set below keeps its stored value.
                PaymentListTemplateDetail myPaymentListTemplate = objPaymentListTemplate.GetPaymentListTemplateInfo(nTemplateItemID);
                CheckData objCheck = new CheckData();
                myPaymentListTemplate.nTemplateItemID = nTemplateItemID;
                myPaymentListTemplate.nTemplateID = int.Parse(txtnTemplateID.Text);
                // The start type, predecessor order, new item order and the value passed to the
                // update call are derived exactly as in Insert.
                int nStartType = int.Parse(rblStartType.SelectedItem.Value);
                int nStartID = int.Parse(ddlStartID.SelectedItem.Value);
                int nBeforeItemOrder = 0;
                PaymentListTemplateDetail myDetail = objPaymentListTemplate.GetPaymentListTemplateInfo(nStartID);
                if (myDetail != null)
                {
                    nBeforeItemOrder = myDetail.nItemOrder;
                }
                int nItemOrder = 1;
                if (ddlStartID.SelectedItem.Value != "-1")
                {
                    nItemOrder = this.ddlStartID.Items.Count + 1;
                }
                int nBeforeItemID = 0;
                switch (nStartType)
                {
                    case (int)myEnum.PaymentTemplateItemStartType.AfterContractSign:
                        nBeforeItemID = 0;
                        break;
                    case (int)myEnum.PaymentTemplateItemStartType.SpecifiedDate:
                        nBeforeItemID = 0;
                        break;
                    case (int)myEnum.PaymentTemplateItemStartType.OtherFinished:
                        nBeforeItemID = nBeforeItemOrder;
                        break;
                }

                myPaymentListTemplate.sItemName = this.txtItemName.Text;
                myPaymentListTemplate.nStartType = nStartType;
                myPaymentListTemplate.nStartID = nBeforeItemOrder;
                //判断是否循环入口参数
                string[] sTempOutFileds = { "nTemplateItemID" };	//需要返回值的字段名
                string[] sFiledNames = { "nStartID", "nItemOrder", "nTemplateID" };	//查询条件
                string[] sTempConditions = { "=" + myPaymentListTemplate.nItemOrder, "=" + myPaymentListTemplate.nStartID, "=" + myPaymentListTemplate.nTemplateID };

                PaymentListTemplateDB objPaymentListTemplateDB = new PaymentListTemplateDB();
                PaymentListTemplateDetail[] myResult = objPaymentListTemplateDB.GetPaymentListTemplateInfo(sTempOutFileds, sFiledNames, sTempConditions);
                if (myResult != null && myResult.Length > 0)
                {
                    // Both item names pass through sJsEncode before they go into the alert's
                    // quoted string.
                    string sAlertMsg = "<script language= javascript>alert('业务" + sJsEncode(this.ddlStartID.SelectedItem.Text) + "和" + sJsEncode(this.ddlSystemOperateID.SelectedItem.Text) + "之间不能循环调用！');</script>";
                    Response.Write(sAlertMsg);
                }
                else
                {
                    // The new order is assigned only after the loop check, which needs the stored
                    // order.
                    myPaymentListTemplate.nItemOrder = nItemOrder;
                    if (objCheck.IfStrtoDateTime(this.txtdtStartTime.Text) == true) { myPaymentListTemplate.dtStartTime = DateTime.Parse(this.txtdtStartTime.Text); }
                    if (this.txtnTimeInterval.Text != null && objCheck.IfStrToInt(this.txtnTimeInterval.Text.ToString()) == true) { myPaymentListTemplate.nTimeInterval = int.Parse(this.txtnTimeInterval.Text.ToString()); }
                    if (this.rblTimeIntervalUnit.SelectedItem.Value != null) { myPaymentListTemplate.nTimeIntervalUnit = int.Parse(this.rblTimeIntervalUnit.SelectedItem.Value); }
                    if (objCheck.IfStrToInt(ddlPaymentType.SelectedItem.Value) == true) { myPaymentListTemplate.nPaymentType = int.Parse(ddlPaymentType.SelectedItem.Value); }
                    if (rblPaymentSetType.Enabled == true)
                    {
                        myPaymentListTemplate.nPaymentSetType = int.Parse(rblPaymentSetType.SelectedItem.Value);
                    }
                    else
                    {
                        myPaymentListTemplate.nPaymentSetType = 0;
                    }
                    if (objCheck.IfStrToDecimal(txtdlPaymentMoney.Text) == true) { myPaymentListTemplate.dlPaymentMoney = decimal.Parse(txtdlPaymentMoney.Text); }
                    if (objCheck.IfStrToDecimal(txtdlPaymentRatio.Text) == true) { myPaymentListTemplate.dlPaymentRatio = decimal.Parse(txtdlPaymentRatio.Text) / 100; }
                    if (this.ddlPaymentHouseType.SelectedItem.Value != null) { myPaymentListTemplate.nPaymentHouseType = int.Parse(this.ddlPaymentHouseType.SelectedItem.Value); }
                    if (this.txtdlAdjustSpecially.Enabled == true && objCheck.IfStrToDecimal(this.txtdlAdjustSpecially.Text.ToString()) == true) { myPaymentListTemplate.dlAdjustSpecially = decimal.Parse(this.txtdlAdjustSpecially.Text.ToString()); }

                    myPaymentListTemplate.nSystemOperateID = int.Parse(this.ddlSystemOperateID.SelectedItem.Value);
                    myPaymentListTemplate.sDescription = this.txtsDescription.Text;
                    myPaymentListTemplate.sAdjustReason = txtsAdjustReason.Text;
                    if (objCheck.IfStrToInt(txtnMoneyPrecision.Text) == true) { myPaymentListTemplate.nMoneyPrecision = int.Parse(txtnMoneyPrecision.Text); }//小数位
                    if (objCheck.IfStrToInt(ddlHouseStatus.SelectedItem.Value) == true) { myPaymentListTemplate.nHouseStatus = int.Parse(ddlHouseStatus.SelectedItem.Value); }
                    if (ddlMoneyInElse.SelectedIndex > -1) { myPaymentListTemplate.nMoneyInElse = int.Parse(ddlMoneyInElse.SelectedItem.Value); }
                    OperatorDetail objOperator = new OperatorDetail();
                    objOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                    objOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
                    objOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());
                    objOperator.sOperatorCode = Session["sOperatorCode"].ToString();
                    objOperator.dtOperatorDate = DateTime.Now.Date;
                    TraceDebug.nWriteLog((int)myEnum.PAYEnum.ParameterMsg, "付款模式明细设置（页面层）", "修改付款模式明细", "**************************Start");
                    TraceDebug.nWriteLog((int)myEnum.PAYEnum.ParameterMsg, "付款模式明细设置（页面层）", "Update()修改付款模式明细入口参数：", myPaymentListTemplate, typeof(PaymentTemplateDetail));
                    PaymentTemplateMng objPaymentTemplateMng = new PaymentTemplateMng();
                    // Unlike Insert, 0 means success here; any other value is an error code.
                    int nUpdateResult = objPaymentTemplateMng.nUpdatePaymentListTemplate(myPaymentListTemplate, nBeforeItemID, objOperator);
                    TraceDebug.nWriteLog((int)myEnum.PAYEnum.ParameterMsg, "付款模式明细设置（页面层）", "Update()修改付款模式明细返回参数：", "nUpdateResult=" + nUpdateResult.ToString());
                    TraceDebug.nWriteLog((int)myEnum.PAYEnum.ParameterMsg, "付款模式明细设置（页面层）", "修改付款模式明细", "**************************Start");
                    if (nUpdateResult == 0)
                    {
                        // On success the row is reloaded and locked; on failure the form stays as
                        // the user left it, with update and delete shown.
                        DataRefresh(nTemplateItemID);
                        LockmyUC();
                        ((UCButtonList)myUCButtonList).ibtListUpdateAndDelete();
                    }
                    else
                    {
                        ErrorInformationsDB objErrorInformations = new ErrorInformationsDB();
                        ErrorInformationsDetail ErrorInformations = objErrorInformations.GetErrorInformationsInfo(nUpdateResult);
                        string sAlertMsg = "<script language= javascript>alert('操作数据库错误：" + ErrorInformations.sErrorDescription + "');</script>";
                        Response.Write(sAlertMsg);
                        ((UCButtonList)myUCButtonList).ibtListUpdateAndDelete();
                    }
                }
            }
        }
        /// <summary>
        /// Deletes the item whose id is in txtnTemplateItemID. It runs only when that text parses
        /// as an int, and the call receives an operator object filled with constant values.
        /// </summary>
        public void Delete()
        {
            CheckData objCheck = new CheckData();
            if (objCheck.IfStrToInt(txtnTemplateItemID.Text) == true)
            {
                int nTemplateItemID = int.Parse(txtnTemplateItemID.Text);
                OperatorDetail objOperator = new OperatorDetail();
                objOperator.nCompanyID = 0;
                objOperator.nOperatorID = 0;
                objOperator.nProjectID = 0;
                objOperator.sOperatorCode = "0000";
                objOperator.dtOperatorDate = DateTime.Now.Date;
                PaymentTemplateMng objPaymentTemplateMng = new PaymentTemplateMng();
                int nDeleteResult = objPaymentTemplateMng.nDeletePaymentListTemplate(nTemplateItemID, objOperator);
                TraceDebug.nWriteLog((int)myEnum.DebugLevel.Information, "付款模式明细设置（页面层）", "Delete()", "nTemplateItemID=" + nTemplateItemID.ToString() + "nDeleteResult=" + nDeleteResult.ToString());
                // A result of 0 returns the user to the template list; any other value is shown as
                // a database error alert and the item stays on the page.
                if (nDeleteResult == 0)
                {
                    string backUrl = "../../Include/WaitAndRedirect.aspx?ReturnUrl=../ProjectSetting/PaymentTemplate/PaymentTemplate.aspx?sSaveStaus=3";
                    Response.Redirect(backUrl);
                }
                else
                {
                    ErrorInformationsDB objErrorInformations = new ErrorInformationsDB();
                    ErrorInformationsDetail ErrorInformations = objErrorInformations.GetErrorInformationsInfo(nDeleteResult);
                    string sAlertMsg = "<script language= javascript>alert('操作数据库错误：" + ErrorInformations.sErrorDescription + "');</script>";
                    Response.Write(sAlertMsg);
                    ((UCButtonList)myUCButtonList).ibtListUpdateAndDelete();
                }
            }
        }
        private string sJsEncode(string s)
        {
            if (s == null) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in s)
            {
                if (c < 32 || c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u" + ((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Clears the selection first, then selects the first item whose value equals ID. An empty
        /// ID or no match leaves nothing selected, and a DropDownList then reports its first item
        /// as selected.
        /// </summary>
        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            ddlObject.SelectedIndex = -1;
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        ddlObject.Items[i].Selected = true; break;
                    }
                }
            }
        }
        /// <summary>
        /// Same as ddlSelected for a radio list. With an empty ID or no match, SelectedItem is
        /// null, so reading SelectedItem.Value in Insert or Update would throw.
        /// </summary>
        private void rblSelected(System.Web.UI.WebControls.RadioButtonList rblObject, string ID)
        {
            rblObject.SelectedIndex = -1;
            if (ID != "")
            {
                for (int i = 0; i < rblObject.Items.Count; i++)
                {
                    if (ID == rblObject.Items[i].Value.ToString())
                    {
                        rblObject.Items[i].Selected = true; break;
                    }
                }
            }
        }
        #endregion
    }
}
