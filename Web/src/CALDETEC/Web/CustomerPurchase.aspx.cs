/*
 * Shows and edits one customer's purchase preferences as groups of check boxes, each group filled
 * with options from the runtime parameter table. On every request, OnInit reads the company,
 * project and customer ids from the request or the session into hidden text boxes. When a customer
 * id is given, it binds every option list, ticks the options stored for that customer and locks
 * the form; otherwise it hides the form. The button strip drives the editing cycle: Update
 * unlocks, Cancel reloads and locks, and Save sends the ticked ids as two parallel
 * semicolon-joined strings and then reloads. One key per group, such as 'HouseTypeID', must match
 * across the option query, the stored rows' GroupName and the saved field name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace CALDETEC.Web
{
    /// <summary>
    /// Page class built on PageBase. All of its state between requests lives in its controls and in
    /// the session values it reads.
    /// </summary>
    public class CustomerPurchase : PageBase
    {
        /// <summary>
        /// Container whose height is set to 120 when the nbtlVisible parameter equals 1.
        /// </summary>
        protected HtmlGenericControl Div1;
        /// <summary>
        /// Carries the company id across the request, either from the request or from the session.
        /// </summary>
        protected TextBox txtnCompanyID;
        /// <summary>
        /// Carries the project id. DataRefresh and Update parse it back with int.Parse, so it must
        /// always hold a number.
        /// </summary>
        protected TextBox txtnProjectID;
        /// <summary>
        /// Carries the customer id, which is 0 when none was passed. DataRefresh and Update load
        /// and save against this value.
        /// </summary>
        protected TextBox txtnCustomerID;
        protected TextBox TextBox3;
        protected Label lblProject;
        protected Label lblProjectName;
        protected Label lblHouseType;
        protected CheckBoxList chlHouseType;
        protected Label lblFace;
        protected CheckBoxList chlFaceTo;
        protected Label lblStructure;
        protected CheckBoxList chlStructure;
        protected Label lblBuildArea;
        protected CheckBoxList chlBuildArea;
        protected Label lblEquipment;
        protected CheckBoxList chlEquipment;
        protected Label lblLikeFloor;
        protected Label lblPurpose;
        protected CheckBoxList chlPurpose;
        protected Label LlblPaymentTemplete;
        protected Label lblPrice;
        protected CheckBoxList chlPrice;
        protected Label lblTotalPrice;
        protected CheckBoxList chlTotalPrice;
        protected CheckBoxList chlPaymentTemplete;
        protected CheckBoxList chlLikeFloor;
        protected Label lblTest;
        /// <summary>
        /// Set to "0" by DataRefresh when the customer has no stored preference rows.
        /// </summary>
        protected TextBox txtnLikeID;
        /// <summary>
        /// Panel holding the whole preference form. HidedTable hides it when there is no customer
        /// id.
        /// </summary>
        protected Panel pnlCustomerPurchase;
        protected CheckBoxList chlCustomerCare;
        /// <summary>
        /// Sign date box. It is filled with today's date only when no stored rows exist, and it is
        /// locked and unlocked together with the lists.
        /// </summary>
        protected TextBox txtSignDate;
        protected CheckBoxList chlHouseRange;
        protected CheckBoxList chlFirstPeriod;
        protected CheckBoxList chlMonthPay;
        protected CheckBoxList chlLike;
        protected CheckBoxList chlParkingCount;
        protected CheckBoxList chlLivingstatus;
        protected CheckBoxList chlHaveDog;
        protected CheckBoxList chlAdvantage;
        protected CheckBoxList chlPeriod;
        /// <summary>
        /// Button strip. OnInit attaches this page's handlers to its image buttons, and its ibtList
        /// methods switch which buttons are shown.
        /// </summary>
        protected CALDETEC.Web.Include.UCButtonList myUCButtonList;

        /// <summary>
        /// Runs after OnInit, so on a first request GetAndSetParameter runs a second time here.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // The image URL change runs only on the first request, not on postbacks.
            if (!Page.IsPostBack)
            {
                GetAndSetParameter();
                myUCButtonList.ChangeImgUrl();
            }
        }

        /// <summary>
        /// Reads the parameters and binds the lists during Init, on every request including
        /// postbacks. This way the option items exist before ASP.NET applies posted check states
        /// and raises button events.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The base Init runs first, then the page-specific init, and only then are the button
            // handlers attached.
            base.OnInit(e);
            CALDETEC_PageInit(this);
            // Handlers must be attached before postback events are raised, which is why this
            // happens in OnInit and not in Page_Load.
            myUCButtonList.ibtInsert.Click += new ImageClickEventHandler(this.ibtInsert_Click);
            myUCButtonList.ibtSave.Click += new ImageClickEventHandler(this.ibtSave_Click);
            myUCButtonList.ibtDelete.Click += new ImageClickEventHandler(this.ibtDelete_Click);
            myUCButtonList.ibtCancel.Click += new ImageClickEventHandler(this.ibtCancel_Click);
            myUCButtonList.ibtUpdate.Click += new ImageClickEventHandler(this.ibtUpdate_Click);
            // Fills the hidden id boxes and either loads and locks the form or hides it. The
            // button handlers later depend on those boxes.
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

        #region 客户置业数据处理

        /// <summary>
        /// 取入口参数
        /// </summary>
        private void GetAndSetParameter()
        {
            // Each id comes from the request when present and non-blank. Company and project fall
            // back to the session; customer falls back to 0. A missing session key makes ToString
            // throw, and non-numeric text makes int.Parse throw; neither is caught here.
            int nProjectID;
            int nCompanyID;
            int nCustomerID;

            // Request.Params searches the query string, the form, cookies and server variables. A
            // value of "  " counts as absent.
            if ((Request.Params["nCompanyID"] != null) && (Request.Params["nCompanyID"].Trim() != ""))
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            else
                nCompanyID = int.Parse(Session["nCompanyID"].ToString());

            // Stores the resolved id so that later postbacks and Update can read it without the
            // session.
            txtnCompanyID.Text = (nCompanyID.ToString());

            // Same rule as for the company: request first, session second.
            if ((Request.Params["nProjectID"] != null) && (Request.Params["nProjectID"].Trim() != ""))
                nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
            else
                nProjectID = int.Parse(Session["nProjectID"].ToString());

            txtnProjectID.Text = (nProjectID.ToString());

            // A customer id of 0 means "no customer" and sends control to the hiding branch below.
            if ((Request.Params["nCustomerID"] != null) && (Request.Params["nCustomerID"].Trim() != ""))
                nCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
            else
                nCustomerID = 0;

            // Written before the nbtlVisible check so that the id is available even when the
            // buttons are hidden.
            txtnCustomerID.Text = (nCustomerID.ToString());
            // Any non-blank nbtlVisible hides the button strip, whatever its value. Only a value
            // of 1 also sets the container height. Non-numeric text throws in int.Parse.
            if ((Request.Params["nbtlVisible"] != null) && (Request.Params["nbtlVisible"].Trim() != ""))
            {
                if (int.Parse(Request.Params["nbtlVisible"]) == 1)
                    Div1.Style.Add("height", "120");
                myUCButtonList.Visible = false;
            }
            // For example, nCustomerID=42 loads and locks the form, while an absent id gives 0,
            // which hides the panel and the buttons.
            if (nCustomerID > 0)//根据是否有CustomerID取值，有值则初始化数据，没有不初始化，因为没有数据时初始化认知节点数据被调用Webservice，
            {
                // Load first, then lock, then switch the strip to its update state. This is the
                // same read-only state that Cancel and a successful Save return to.
                DataRefresh();
                LockmyUC();
                myUCButtonList.ibtListUpdate();
            }
            else
                HidedTable();//没有CustomerID值则隐藏认知表单,以免影响ConnID,别的连节点新增可以正常运行

        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        public void DataRefresh()//get procedure from the database，初始化数据
        {
            // Rebuilds every option list and re-ticks the stored choices. This discards any
            // unsaved ticks, which is why Update and Cancel both call it.
            int nProjectID;
            int nCustomerID;

            // Throws if the hidden boxes do not hold numbers. That cannot happen after
            // GetAndSetParameter has run.
            nProjectID = int.Parse(this.txtnProjectID.Text);
            nCustomerID = int.Parse(this.txtnCustomerID.Text);

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "CustomerPurchase/DataRefresh()客户置业初始化入口参数：", "************************************Start");

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件职", nCustomerID.ToString());
            try
            {
                CALDETEC.DataAccess.CustomerLikesDB myDB = new DataAccess.CustomerLikesDB();
                // Returns one row per stored choice. Each row has a GroupName naming its list and
                // a PurchaseLikeID naming the option.
                DataTable dt1 = myDB.dtGetCustomerPurchaseLikeInfo(nCustomerID);

                //取项目名称
                lblProjectName.Text = GetProjectName(nProjectID);

                // All lists must be bound before any ticking. Each DataBind clears and recreates
                // the items, so binding after chlSelected would lose the ticks. Each chl...Init
                // method swallows its own errors, so one failing group does not stop the others.
                chlHouseTypeInit();//户型ChecKbox
                chlStructureInit();//建筑类型ChecKbox
                chlBuildAreaInit();//面积ChecKbox
                chlFaceToInit();//朝向ChecKbox
                chlEquipmentInit();//配套设施ChecKbox
                chlLikeFloorInit();//意向楼层ChecKbox
                chlPaymentTempleteInit();//付款方式ChecKbox
                chlPurposeInit();//购房目的ChecKbox
                chlPriceInit();//单价ChecKbox
                chlTotalPriceInit();//总价ChecKbox
                chlCustomerCareInit();//关注重点ChecKbox
                // ListRunTimeParame has no try/catch. An exception here jumps to the catch below
                // and skips the remaining bindings and all ticking.
                ListRunTimeParame(this.chlMonthPay, "MonthPayID");//月供CheckBox
                ListRunTimeParame(this.chlFirstPeriod, "FirstPeriodID");//首付期限
                ListRunTimeParame(this.chlHouseRange, "HouseRange");//购房范围
                ListRunTimeParame(this.chlLike, "Like");//偏好
                ListRunTimeParame(this.chlParkingCount, "NeedParkingCount");//车位需求数
                ListRunTimeParame(this.chlLivingstatus, "Livingstatus");//居住状态
                ListRunTimeParame(this.chlHaveDog, "HaveDog");//是不是有猫狗
                ListRunTimeParame(this.chlAdvantage, "Advantage");//区域认可优势
                ListRunTimeParame(this.chlPeriod, "Period");//首付期限
                //对单项处理，先赋值气DataRow，因为存在款GroupName
                DataRow[] dr1 = null;
                // A null table means no stored data. An empty table still takes this branch and
                // simply ticks nothing.
                if (dt1 != null)//赋值
                {
                    // DataTable.Select filters the rows by group. For example, rows (HouseTypeID,
                    // 5) and (FaceTo, 2) give only the first row here, which ticks item value "5"
                    // in chlHouseType.
                    dr1 = dt1.Select("GroupName = 'HouseTypeID'");
                    chlSelected(this.chlHouseType, dr1);
                    dr1 = dt1.Select("GroupName = 'StructureID'");
                    chlSelected(this.chlStructure, dr1);
                    dr1 = dt1.Select("GroupName = 'FaceTo'");
                    chlSelected(this.chlFaceTo, dr1);
                    dr1 = dt1.Select("GroupName = 'BuildAreaID'");
                    chlSelected(this.chlBuildArea, dr1);
                    dr1 = dt1.Select("GroupName = 'EquipmentID'");
                    chlSelected(this.chlEquipment, dr1);
                    dr1 = dt1.Select("GroupName = 'LikeFloorID'");
                    chlSelected(this.chlLikeFloor, dr1);
                    dr1 = dt1.Select("GroupName = 'PurposeID'");
                    chlSelected(this.chlPurpose, dr1);
                    dr1 = dt1.Select("GroupName = 'PaymentHouseType'");
                    chlSelected(this.chlPaymentTemplete, dr1);
                    dr1 = dt1.Select("GroupName = 'PriceID'");
                    chlSelected(this.chlPrice, dr1);
                    dr1 = dt1.Select("GroupName = 'TotalPriceID'");
                    chlSelected(this.chlTotalPrice, dr1);
                    dr1 = dt1.Select("GroupName = 'CustomerCare'");
                    chlSelected(this.chlCustomerCare, dr1);
                    dr1 = dt1.Select("GroupName = 'MonthPayID'");
                    chlSelected(this.chlMonthPay, dr1);
                    dr1 = dt1.Select("GroupName = 'FirstPeriodID'");
                    chlSelected(this.chlFirstPeriod, dr1);
                    dr1 = dt1.Select("GroupName = 'HouseRange'");
                    chlSelected(this.chlHouseRange, dr1);
                    dr1 = dt1.Select("GroupName = 'Like'");
                    chlSelected(this.chlLike, dr1);
                    dr1 = dt1.Select("GroupName = 'NeedParkingCount'");
                    chlSelected(this.chlParkingCount, dr1);
                    dr1 = dt1.Select("GroupName = 'Livingstatus'");
                    chlSelected(this.chlLivingstatus, dr1);
                    dr1 = dt1.Select("GroupName = 'HaveDog'");
                    chlSelected(this.chlHaveDog, dr1);
                    dr1 = dt1.Select("GroupName = 'Advantage'");
                    chlSelected(this.chlAdvantage, dr1);
                    dr1 = dt1.Select("GroupName = 'Period'");
                    chlSelected(this.chlPeriod, dr1);
                    dr1 = dt1.Select("GroupName = 'CustomerCare'");
                    chlSelected(this.chlCustomerCare, dr1);
                }
                else
                {
                    // Defaults used when there is no stored data: a like id of 0 and today's date
                    // as short text.
                    this.txtnLikeID.Text = "0";
                    this.txtSignDate.Text = DateTime.Now.Date.ToShortDateString();
                }
            }
            catch
            {
                // Any failure in loading, binding or ticking ends up here. It is only logged, so
                // the page still renders with whatever was bound.
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "GetCustomerExtendsInfo (nCustomerID)", "取客户购房意向数据操作错误！");
            }
            // Written on both the success path and the failure path.
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "CustomerPurchase/DataRefresh()客户置业初始化入口参数：", "************************************END");
        }

        /// <summary>
        /// 获取项目名称
        /// </summary>
        private string GetProjectName(int nProjectID)
        {
            // Returns the project's name, or "" when anything fails. This covers an exception in
            // the query, a null result or an empty array (index 0 then throws).
            string sBuildName;//项目名返回
            try
            {
                CALDETEC.DataAccess.RealtyProjectsDB pDB = new DataAccess.RealtyProjectsDB();
                // Asks for the sProjectName field where nProjectID matches. The condition is
                // passed as text such as "=17".
                CALDETEC.Common.Data.RealtyProjectsDetail[] projectDetail = pDB.GetRealtyProjectsInfo("sProjectName", "nProjectID", "=" + nProjectID.ToString());
                // Only the first match is used.
                sBuildName = projectDetail[0].sProjectName;
            }
            catch
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetRunTimeParameterInfo()项目名称返回值", "错误：没有取得项目名称！");
                // The label then shows nothing instead of an error.
                sBuildName = "";
            }
            return sBuildName;
        }

        /// <summary>
        /// 取意向建筑面积
        /// </summary>
        private void chlBuildAreaInit()
        {
            // Unlike the other groups, this one displays the sRemark field as item text. The value
            // is still nID.
            string[] fName = new string[2] { "nID", "sRemark" };
            string[] cfName = new string[1] { "sParameterName" };
            // The condition is the operator plus the quoted group key. The key must equal the
            // GroupName of stored rows and the field name sent by Update.
            string[] cValue = new string[1] { "='BuildAreaID'" };

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：字段名", fName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件名", cfName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件职", cValue);
            try
            {
                CALDETEC.DataAccess.RunTimeParameterDB rpDB = new CALDETEC.DataAccess.RunTimeParameterDB();
                // Returns the matching parameter records, or null, which is handled below.
                CALDETEC.Common.Data.RunTimeParameterDetail[] rParameterDetail = rpDB.GetRunTimeParameterInfo(fName, cfName, cValue);
                Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetRunTimeParameterInfo()意向建筑面积返回值", rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                // A null result is only logged and the list stays as it was. Exceptions fall to
                // the empty catch, so this list fails silently.
                if (rParameterDetail != null)
                {
                    // Converts the typed array into a DataTable with one column per record field,
                    // so the list can bind by field name.
                    DataTable nDt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                    //给Checkbox循环selected
                    this.chlBuildArea.DataTextField = "sRemark";
                    this.chlBuildArea.DataValueField = "nID";
                    // Four columns filled top to bottom. Every option list on the page uses this
                    // same layout.
                    this.chlBuildArea.RepeatColumns = 4;
                    this.chlBuildArea.RepeatDirection = RepeatDirection.Vertical;
                    this.chlBuildArea.DataSource = nDt;
                    // Replaces all items, so any earlier ticks on this list are gone until
                    // chlSelected runs.
                    this.chlBuildArea.DataBind();
                }
                else
                    Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "GetCustomerExtendsInfo nCustomerID)", "取意向建筑面积数据错误！");
            }
            catch
            {
            }
        }
        /// <summary>
        /// 取户型
        /// </summary>
        private void chlHouseTypeInit()
        {
            // Same pattern as the build-area list, keyed by 'HouseTypeID' and showing
            // sParameterValue.
            string[] fName = new string[2] { "nID", "sParameterValue" };
            string[] cfName = new string[1] { "sParameterName" };
            string[] cValue = new string[1] { "='HouseTypeID'" };

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：字段名", fName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件名", cfName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件职", cValue);
            try
            {
                CALDETEC.DataAccess.RunTimeParameterDB rpDB = new CALDETEC.DataAccess.RunTimeParameterDB();
                CALDETEC.Common.Data.RunTimeParameterDetail[] rParameterDetail = rpDB.GetRunTimeParameterInfo(fName, cfName, cValue);
                Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetRunTimeParameterInfo()户型返回值", rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                if (rParameterDetail != null)
                {
                    DataTable nDt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                    //给Checkbox循环selected
                    this.chlHouseType.DataTextField = "sParameterValue";
                    this.chlHouseType.DataValueField = "nID";
                    this.chlHouseType.RepeatColumns = 4;
                    this.chlHouseType.RepeatDirection = RepeatDirection.Vertical;
                    this.chlHouseType.DataSource = nDt;
                    this.chlHouseType.DataBind();
                }
                else
                    Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "GetCustomerExtendsInfo (nCustomerID)", "取户型数据错误！");

            }
            catch
            {
            }
        }

        /// <summary>
        /// 取建筑类型
        /// </summary>
        private void chlStructureInit()
        {
            // Keyed by 'StructureID'. Same bind, log and swallow pattern.
            string[] fName = new string[2] { "nID", "sParameterValue" };
            string[] cfName = new string[1] { "sParameterName" };
            string[] cValue = new string[1] { "='StructureID'" };

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：字段名", fName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件名", cfName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件职", cValue);
            try
            {
                CALDETEC.DataAccess.RunTimeParameterDB rpDB = new CALDETEC.DataAccess.RunTimeParameterDB();
                CALDETEC.Common.Data.RunTimeParameterDetail[] rParameterDetail = rpDB.GetRunTimeParameterInfo(fName, cfName, cValue);
                Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetRunTimeParameterInfo()建筑类型返回值", rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                if (rParameterDetail != null)
                {
                    DataTable nDt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                    //给Checkbox循环selected
                    this.chlStructure.DataTextField = "sParameterValue";
                    this.chlStructure.DataValueField = "nID";
                    this.chlStructure.RepeatColumns = 4;
                    this.chlStructure.RepeatDirection = RepeatDirection.Vertical;
                    this.chlStructure.DataSource = nDt;
                    this.chlStructure.DataBind();
                }
                else
                    Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "GetCustomerExtendsInfo nCustomerID)", "取建筑类型数据错误！");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 取房间朝向
        /// </summary>
        private void chlFaceToInit()
        {
            // Keyed by 'FaceTo'. Same bind, log and swallow pattern.
            string[] fName = new string[2] { "nID", "sParameterValue" };
            string[] cfName = new string[1] { "sParameterName" };
            string[] cValue = new string[1] { "='FaceTo'" };

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：字段名", fName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件名", cfName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件职", cValue);
            try
            {
                CALDETEC.DataAccess.RunTimeParameterDB rpDB = new CALDETEC.DataAccess.RunTimeParameterDB();
                CALDETEC.Common.Data.RunTimeParameterDetail[] rParameterDetail = rpDB.GetRunTimeParameterInfo(fName, cfName, cValue);
                Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetRunTimeParameterInfo()房间朝向返回值", rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                if (rParameterDetail != null)
                {
                    DataTable nDt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                    //给Checkbox循环selected
                    this.chlFaceTo.DataTextField = "sParameterValue";
                    this.chlFaceTo.DataValueField = "nID";
                    this.chlFaceTo.RepeatColumns = 4;
                    this.chlFaceTo.RepeatDirection = RepeatDirection.Vertical;
                    this.chlFaceTo.DataSource = nDt;
                    this.chlFaceTo.DataBind();
                }
                else
                    Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "GetCustomerExtendsInfo nCustomerID)", "取房间朝向数据错误！");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 取配套设施
        /// </summary>
        private void chlEquipmentInit()
        {
            // Keyed by 'EquipmentID'. From here on, the lists skip binding when the converted
            // table is empty, and conversion errors get their own logged catch.
            string[] fName = new string[2] { "nID", "sParameterValue" };
            string[] cfName = new string[1] { "sParameterName" };
            string[] cValue = new string[1] { "='EquipmentID'" };

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：字段名", fName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件名", cfName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件职", cValue);
            try
            {
                CALDETEC.DataAccess.RunTimeParameterDB rpDB = new CALDETEC.DataAccess.RunTimeParameterDB();
                CALDETEC.Common.Data.RunTimeParameterDetail[] rParameterDetail = rpDB.GetRunTimeParameterInfo(fName, cfName, cValue);
                Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetRunTimeParameterInfo()取配套设施返回值", rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                if (rParameterDetail != null)
                {
                    try
                    {
                        DataTable nDt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                        // With zero rows nothing is bound and the list keeps its previous items.
                        if (nDt.Rows.Count != 0)//如果没有数据则不加载，否则freetextbox有异常
                        {
                            //给Checkbox循环selected
                            this.chlEquipment.DataTextField = "sParameterValue";
                            this.chlEquipment.DataValueField = "nID";
                            this.chlEquipment.RepeatColumns = 4;
                            this.chlEquipment.RepeatDirection = RepeatDirection.Vertical;
                            this.chlEquipment.DataSource = nDt;
                            this.chlEquipment.DataBind();
                        }
                    }
                    catch
                    {
                        // Conversion or binding errors are logged here instead of vanishing in the
                        // outer empty catch.
                        Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "rConvertArraryToDataTable(", "配套设施数据转换错误！");
                    }
                }
                else
                    Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "GetCustomerExtendsInfo nCustomerID)", "取配套设施数据错误！");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 取意向楼层
        /// </summary>
        private void chlLikeFloorInit()
        {
            // Keyed by 'LikeFloorID'. Its display text gets a floor suffix before binding.
            string[] fName = new string[2] { "nID", "sParameterValue" };
            string[] cfName = new string[1] { "sParameterName" };
            string[] cValue = new string[1] { "='LikeFloorID'" };

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：字段名", fName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件名", cfName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件职", cValue);
            try
            {
                CALDETEC.DataAccess.RunTimeParameterDB rpDB = new CALDETEC.DataAccess.RunTimeParameterDB();
                CALDETEC.Common.Data.RunTimeParameterDetail[] rParameterDetail = rpDB.GetRunTimeParameterInfo(fName, cfName, cValue);
                Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetRunTimeParameterInfo()取意向楼层返回值", rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                if (rParameterDetail != null)
                {
                    try
                    {
                        DataTable nDt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                        if (nDt.Rows.Count != 0)//如果没有数据则不加载，否则freetextbox有异常
                        {
                            foreach (DataRow nRow in nDt.Rows)
                            {
                                // Only the text column changes. For example, "3" shows as "3层"
                                // while the item value stays the nID, so ticking and saving are
                                // unaffected.
                                nRow["sParameterValue"] = nRow["sParameterValue"] + "层";
                            }
                            //给Checkbox循环selected
                            this.chlLikeFloor.DataTextField = "sParameterValue";
                            this.chlLikeFloor.DataValueField = "nID";
                            this.chlLikeFloor.RepeatColumns = 4;
                            this.chlLikeFloor.RepeatDirection = RepeatDirection.Vertical;
                            this.chlLikeFloor.DataSource = nDt;
                            this.chlLikeFloor.DataBind();
                        }
                    }
                    catch
                    {
                        Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "rConvertArraryToDataTable(", "意向楼层数据转换错误！");
                    }
                }
                else
                    Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "GetCustomerExtendsInfo nCustomerID)", "取意向楼层数据错误！");
            }
            catch
            {
            }
        }
        /// <summary>
        /// 取购房目的
        /// </summary>
        private void chlPurposeInit()
        {
            // Keyed by 'PurposeID'. Same guarded pattern as the equipment list.
            string[] fName = new string[2] { "nID", "sParameterValue" };
            string[] cfName = new string[1] { "sParameterName" };
            string[] cValue = new string[1] { "='PurposeID'" };

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：字段名", fName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件名", cfName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件职", cValue);
            try
            {
                CALDETEC.DataAccess.RunTimeParameterDB rpDB = new CALDETEC.DataAccess.RunTimeParameterDB();
                CALDETEC.Common.Data.RunTimeParameterDetail[] rParameterDetail = rpDB.GetRunTimeParameterInfo(fName, cfName, cValue);
                Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetRunTimeParameterInfo()取购房目的返回值", rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                if (rParameterDetail != null)
                {
                    try
                    {
                        DataTable nDt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                        if (nDt.Rows.Count != 0)//如果没有数据则不加载，否则freetextbox有异常
                        {
                            //给Checkbox循环selected
                            this.chlPurpose.DataTextField = "sParameterValue";
                            this.chlPurpose.DataValueField = "nID";
                            this.chlPurpose.RepeatColumns = 4;
                            this.chlPurpose.RepeatDirection = RepeatDirection.Vertical;
                            this.chlPurpose.DataSource = nDt;
                            this.chlPurpose.DataBind();
                        }
                    }
                    catch
                    {
                        Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "rConvertArraryToDataTable(", "购房目的数据转换错误！");
                    }
                }
                else
                    Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "GetCustomerExtendsInfo nCustomerID)", "取购房目的数据错误！");
            }
            catch
            {
            }
        }
        /// <summary>
        /// 付款方式
        /// </summary>
        private void chlPaymentTempleteInit()
        {
            string[] fName = new string[2] { "nID", "sParameterValue" };
            string[] cfName = new string[1] { "sParameterName" };
            // This list is keyed by 'PaymentHouseType', not by its control name. The same key is
            // used when ticking and in Update.
            string[] cValue = new string[1] { "='PaymentHouseType'" };

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：字段名", fName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件名", cfName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件职", cValue);
            try
            {
                CALDETEC.DataAccess.RunTimeParameterDB rpDB = new CALDETEC.DataAccess.RunTimeParameterDB();
                CALDETEC.Common.Data.RunTimeParameterDetail[] rParameterDetail = rpDB.GetRunTimeParameterInfo(fName, cfName, cValue);
                Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetPaymentTemplateInfo()取付款方式返回值", rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                if (rParameterDetail != null)
                {
                    try
                    {
                        DataTable nDt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                        if (nDt.Rows.Count != 0)//如果没有数据则不加载，否则freetextbox有异常
                        {
                            //给Checkbox循环selected
                            this.chlPaymentTemplete.DataTextField = "sParameterValue";
                            this.chlPaymentTemplete.DataValueField = "nID";
                            this.chlPaymentTemplete.RepeatColumns = 4;
                            this.chlPaymentTemplete.RepeatDirection = RepeatDirection.Vertical;
                            this.chlPaymentTemplete.DataSource = nDt;
                            this.chlPaymentTemplete.DataBind();
                        }
                    }
                    catch
                    {
                        Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "rConvertArraryToDataTable(", "付款方式数据转换错误！");
                    }
                }
                else
                    Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "GetCustomerExtendsInfo nCustomerID)", "取付款方式数据错误！");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 取单价
        /// </summary>
        private void chlPriceInit()
        {
            string[] fName = new string[2] { "nID", "sParameterValue" };
            string[] cfName = new string[1] { "sParameterName" };
            // Keyed by 'PriceID'. Its display text gets a currency suffix.
            string[] cValue = new string[1] { "='PriceID'" };

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：字段名", fName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件名", cfName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件职", cValue);
            try
            {
                CALDETEC.DataAccess.RunTimeParameterDB rpDB = new CALDETEC.DataAccess.RunTimeParameterDB();
                CALDETEC.Common.Data.RunTimeParameterDetail[] rParameterDetail = rpDB.GetRunTimeParameterInfo(fName, cfName, cValue);
                Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetRunTimeParameterInfo()取意向楼层返回值", rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                if (rParameterDetail != null)
                {
                    try
                    {
                        DataTable nDt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                        if (nDt.Rows.Count != 0)//如果没有数据则不加载，否则freetextbox有异常
                        {
                            foreach (DataRow nRow in nDt.Rows)
                            {
                                // For example, "8000" is shown as "8000元". The value nID is
                                // unchanged.
                                nRow["sParameterValue"] = nRow["sParameterValue"] + "元";
                            }
                            //给Checkbox循环selected
                            this.chlPrice.DataTextField = "sParameterValue";
                            this.chlPrice.DataValueField = "nID";
                            this.chlPrice.RepeatColumns = 4;
                            this.chlPrice.RepeatDirection = RepeatDirection.Vertical;
                            this.chlPrice.DataSource = nDt;
                            this.chlPrice.DataBind();
                        }
                    }
                    catch
                    {
                        Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "rConvertArraryToDataTable(", "单价数据转换错误！");
                    }
                }
                else
                    Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "GetCustomerExtendsInfo nCustomerID)", "单价数据错误！");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 取总价
        /// </summary>
        private void chlTotalPriceInit()
        {
            string[] fName = new string[2] { "nID", "sParameterValue" };
            string[] cfName = new string[1] { "sParameterName" };
            // Keyed by 'TotalPriceID'. It gets the same currency suffix as the unit price list.
            string[] cValue = new string[1] { "='TotalPriceID'" };

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：字段名", fName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件名", cfName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件职", cValue);
            try
            {
                CALDETEC.DataAccess.RunTimeParameterDB rpDB = new CALDETEC.DataAccess.RunTimeParameterDB();
                CALDETEC.Common.Data.RunTimeParameterDetail[] rParameterDetail = rpDB.GetRunTimeParameterInfo(fName, cfName, cValue);
                Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetRunTimeParameterInfo()取总价返回值", rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                if (rParameterDetail != null)
                {
                    try
                    {
                        DataTable nDt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                        if (nDt.Rows.Count != 0)//如果没有数据则不加载，否则freetextbox有异常
                        {
                            foreach (DataRow nRow in nDt.Rows)
                            {
                                // Text-only suffix, as for the unit price list. Selection still
                                // matches on nID.
                                nRow["sParameterValue"] = nRow["sParameterValue"] + "元";
                            }
                            //给Checkbox循环selected
                            this.chlTotalPrice.DataTextField = "sParameterValue";
                            this.chlTotalPrice.DataValueField = "nID";
                            this.chlTotalPrice.RepeatColumns = 4;
                            this.chlTotalPrice.RepeatDirection = RepeatDirection.Vertical;
                            this.chlTotalPrice.DataSource = nDt;
                            this.chlTotalPrice.DataBind();
                        }
                    }
                    catch
                    {
                        Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "rConvertArraryToDataTable(", "总价数据转换错误！");
                    }
                }
                else
                    Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "GetCustomerExtendsInfo nCustomerID)", "取总价数据错误！");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 取关注重点
        /// </summary>
        private void chlCustomerCareInit()
        {
            string[] fName = new string[2] { "nID", "sParameterValue" };
            string[] cfName = new string[1] { "sParameterName" };
            // Keyed by 'CustomerCare'. Same guarded pattern with no text change.
            string[] cValue = new string[1] { "='CustomerCare'" };

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：字段名", fName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件名", cfName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "取户型入参：条件职", cValue);
            try
            {
                CALDETEC.DataAccess.RunTimeParameterDB rpDB = new CALDETEC.DataAccess.RunTimeParameterDB();
                CALDETEC.Common.Data.RunTimeParameterDetail[] rParameterDetail = rpDB.GetRunTimeParameterInfo(fName, cfName, cValue);
                Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetRunTimeParameterInfo()取总价返回值", rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                if (rParameterDetail != null)
                {
                    try
                    {
                        DataTable nDt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                        if (nDt.Rows.Count != 0)//如果没有数据则不加载，否则freetextbox有异常
                        {
                            //给Checkbox循环selected
                            this.chlCustomerCare.DataTextField = "sParameterValue";
                            this.chlCustomerCare.DataValueField = "nID";
                            this.chlCustomerCare.RepeatColumns = 4;
                            this.chlCustomerCare.RepeatDirection = RepeatDirection.Vertical;
                            this.chlCustomerCare.DataSource = nDt;
                            this.chlCustomerCare.DataBind();
                        }
                    }
                    catch
                    {
                        Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "rConvertArraryToDataTable(", "关注重点转换错误！");
                    }
                }
                else
                    Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "GetCustomerExtendsInfo nCustomerID)", "关注重点数据错误！");
            }
            catch
            {
            }
        }
        /// <summary>
        /// 给ChecKbox循环selected
        /// </summary>
        /// <param name="chlID"></param>
        /// <param name="dr"></param>
        private void chlSelected(CheckBoxList chlID, DataRow[] dr)
        {
            // Only ever sets Selected to true and never clears it, so it relies on the fresh
            // DataBind just before it to start from no ticks. A null array does nothing.
            if (dr == null)
                return;
            // Compares every row with every item, so the work grows as rows times items. A row
            // that matches no item is ignored.
            for (int t = 0; t < dr.Length; t++)
            {
                // Matches by string. PurchaseLikeID is turned into text and compared with the item
                // value, which is the bound nID.
                foreach (ListItem li in chlID.Items)
                    if (li.Value == dr[t]["PurchaseLikeID"].ToString())
                        li.Selected = true;
            }
        }

        #endregion 客户置业数据处理

        #region 客户置业按钮处理

        /// <summary>
        /// 新增客户的置业数据
        /// </summary>
        public void NewRecord()
        {
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtInsert_Click(Object sender, ImageClickEventArgs e)
        {
            // Enables all the inputs so the user can enter choices.
            unLockmyUC();
            NewRecord();
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtSave_Click(Object sender, ImageClickEventArgs e)
        {
            // Saving goes through ButtonSave to Update. Update reloads and relocks the form itself
            // on success.
            ButtonSave();
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtDelete_Click(Object sender, ImageClickEventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtUpdate_Click(Object sender, ImageClickEventArgs e)
        {
            // Reloads first, so editing starts from the stored state rather than from any posted
            // ticks.
            DataRefresh();
            unLockmyUC();
            // Switches the strip to the Save and Cancel buttons while the form is unlocked.
            myUCButtonList.ibtListSaveAndCancel();//列表状态按钮指定
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtCancel_Click(Object sender, ImageClickEventArgs e)
        {
            // Cancel discards edits by rebinding and re-ticking from the stored data, then returns
            // to read-only.
            DataRefresh();
            LockmyUC();
            myUCButtonList.ibtListUpdate();//列表状态按钮指定
        }

        //表单控件状态调整
        public void LockmyUC()
        {

            // Disables the sign date and all twenty lists. Any group added to the form must be
            // added here and in unLockmyUC.
            this.txtSignDate.Enabled = false;
            this.chlHouseType.Enabled = false;
            this.chlStructure.Enabled = false;
            this.chlFaceTo.Enabled = false;
            this.chlBuildArea.Enabled = false;
            this.chlEquipment.Enabled = false;
            this.chlLikeFloor.Enabled = false;
            this.chlPurpose.Enabled = false;
            this.chlPaymentTemplete.Enabled = false;
            this.chlPrice.Enabled = false;
            this.chlTotalPrice.Enabled = false;

            this.chlCustomerCare.Enabled = false;
            this.chlMonthPay.Enabled = false;
            this.chlFirstPeriod.Enabled = false;
            this.chlHouseRange.Enabled = false;
            this.chlLike.Enabled = false;
            this.chlParkingCount.Enabled = false;
            this.chlLivingstatus.Enabled = false;
            this.chlHaveDog.Enabled = false;
            this.chlAdvantage.Enabled = false;
            this.chlPeriod.Enabled = false;


        }
        /// <summary>
        /// Mirror of LockmyUC and must cover exactly the same controls.
        /// </summary>
        public void unLockmyUC()
        {
            this.txtSignDate.Enabled = true;
            this.chlHouseType.Enabled = true;
            this.chlStructure.Enabled = true;
            this.chlFaceTo.Enabled = true;
            this.chlBuildArea.Enabled = true;
            this.chlEquipment.Enabled = true;
            this.chlLikeFloor.Enabled = true;
            this.chlPurpose.Enabled = true;
            this.chlPaymentTemplete.Enabled = true;
            this.chlPrice.Enabled = true;
            this.chlTotalPrice.Enabled = true;


            this.chlCustomerCare.Enabled = true;
            this.chlMonthPay.Enabled = true;
            this.chlFirstPeriod.Enabled = true;
            this.chlHouseRange.Enabled = true;
            this.chlLike.Enabled = true;
            this.chlParkingCount.Enabled = true;
            this.chlLivingstatus.Enabled = true;
            this.chlHaveDog.Enabled = true;
            this.chlAdvantage.Enabled = true;
            this.chlPeriod.Enabled = true;
        }

        //控制按钮Visible=false
        private void HidedTable()
        {
            // Used when there is no customer. It hides both the form and the buttons so nothing
            // can be edited or saved.
            pnlCustomerPurchase.Visible = false;
            myUCButtonList.Visible = false;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void ButtonSave()
        {
            // Save goes straight to Update; no separate insert path is taken.
            Update();

        }

        /// <summary>
        /// 增加数据
        /// </summary>
        private void Insert()
        {
        }

        /// <summary>
        /// 更新客户的扩展数据
        /// </summary>
        private void Update()
        {
            // Joins the group keys into one string and the ticked ids of each list into a matching
            // string, both separated by ";", so that they line up by position. For example,
            // HouseType items 2 and 5 ticked, Structure 1 and no FaceTo give
            // "HouseTypeID;StructureID;FaceTo;…" and "2,5;1;;…".
            int nProjectID;
            int nCustomerID;

            // These come from the hidden boxes, not from the session, so they match what
            // DataRefresh loaded.
            nProjectID = int.Parse(this.txtnProjectID.Text);
            nCustomerID = int.Parse(this.txtnCustomerID.Text);

            string sCustomizeFieldName = "HouseTypeID";

            // SlectedValue always returns two elements, so [0] is always present. It is "" when
            // nothing is ticked, which keeps that position empty but still counted.
            string sCustomizeValue = (SlectedValue(chlHouseType)[0]).ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "StructureID";
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlStructure))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "FaceTo";
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlFaceTo))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "BuildAreaID";
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlBuildArea))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "EquipmentID";
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlEquipment))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "LikeFloorID";
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlLikeFloor))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "PurposeID";
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlPurpose))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "PaymentHouseType";
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlPaymentTemplete))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "PriceID";
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlPrice))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "TotalPriceID";
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlTotalPrice))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "CustomerCare";
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlCustomerCare))[0].ToString();

            // Each new group must append its key here and its value on the next statement in the
            // same order, or every later position shifts.
            sCustomizeFieldName = sCustomizeFieldName + ";" + "MonthPayID";

            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlMonthPay))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "FirstPeriodID";

            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlFirstPeriod))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "HouseRange";
      
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlHouseRange))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "Like";
            
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlLike))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "NeedParkingCount";
       
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlParkingCount))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "Livingstatus";

            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlLivingstatus))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "HaveDog";
 
            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlHaveDog))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "Advantage";

            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlAdvantage))[0].ToString();

            sCustomizeFieldName = sCustomizeFieldName + ";" + "Period";

            sCustomizeValue = sCustomizeValue + ";" + (SlectedValue(chlPeriod))[0].ToString();

            // Operator details come from the session and are read outside the try. A missing key
            // throws out of Update instead of being logged.
            CALDETEC.Common.Data.OperatorDetail myOperatorDetail = new CALDETEC.Common.Data.OperatorDetail();
            // Requires the session keys nCompanyID, nUserID, nProjectID and sOperatorCode to be
            // present.
            myOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            myOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
            myOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
            myOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
            myOperatorDetail.dtOperatorDate = System.DateTime.Now.Date;

            int nErrorValue;
            try
            {
                CALDETEC.BusinessRules.CustomerLikeMng myMng = new CALDETEC.BusinessRules.CustomerLikeMng();
                // Passes the customer id, the two aligned strings and the operator. A return value
                // of 0 means success, and any other value is an error id.
                nErrorValue = myMng.nUpdateCustomerPurchaseLikeInfo(nCustomerID, sCustomizeFieldName, sCustomizeValue
                    , myOperatorDetail);
                // On success the form is reloaded from storage and relocked, so the display
                // reflects what was actually saved.
                if (nErrorValue == 0)
                {
                    //客户置业页面DataRefresh!=========save成功
                    DataRefresh();
                    LockmyUC();
                }
                else
                {
                    // Looks up the error's description by its numeric id.
                    CALDETEC.Common.Data.ErrorInformationsDetail rErrorInformationsDetail = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nErrorValue);
                    // The description is placed inside a quoted JavaScript alert and written
                    // directly into the response, so the user sees it as a pop-up.
                    string script = "<script language= javascript>alert('操作数据库错误：" + rErrorInformationsDetail.sErrorDescription + "');</script>";
                    Response.Write(script);
                }
            }
            catch
            {
                // Exceptions from the business call or the error lookup are only logged, and the
                // user gets no message.
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户认知页面层）", "Update()", "更新客户置业信息保存操作错误！");
            }

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户置业页面层）", "Update():", "更新操作******************************End");
            // Runs whatever the outcome, so the strip always returns to its update state, even
            // after a failed save.
            myUCButtonList.ibtListUpdate();//列表状态按钮指定
        }

        /// <summary>
        /// 获取复选框的值
        /// </summary>
        /// <param name="chlID"></param>
        /// <returns></returns>
        private string[] SlectedValue(CheckBoxList chlID)
        {
            // Returns [0] as the comma-joined values of the ticked items and [1] as their texts.
            // For example, ticked items 2 and 5 give "2,5", and no ticks give "".
            string[] returnValue = new string[2];
            string strID = "";
            string strText = "";
            foreach (ListItem li in chlID.Items)
            {
                if (li.Selected == true)
                {
                    // Each ticked item adds a trailing comma, which is trimmed below.
                    strID = strID + li.Value + ",";
                    strText = strText + li.Text + ",";
                }
            }
            // Trims the last comma. For a single tick, "2," (length 2) becomes "2". An empty
            // string is left alone.
            if (strID.Length > 1)
                strID = strID.Substring(0, strID.Length - 1);
            if (strText.Length > 1)
                strText = strText.Substring(0, strText.Length - 1);
            returnValue[0] = strID;
            returnValue[1] = strText;
            return returnValue;
        }

        /// <summary>
        ///  删除
        /// </summary>
        public void Delete()
        {
        }
        #endregion 客户置业按钮处理
        /// <summary>
        /// Binds a list for any group key. Unlike the chl...Init methods, it never leaves the list
        /// empty, and it does not catch exceptions itself.
        /// </summary>
        private void ListRunTimeParame(CheckBoxList chlObject, string sParameterName)
        {
            string[] fName = new string[2] { "nID", "sParameterValue" };
            string[] cfName = new string[1] { "sParameterName" };
            // Wraps the key in quotes to form the "='key'" condition. For example, "Like" gives
            // "='Like'".
            string[] cValue = new string[1] { "='" + sParameterName + "'" };

            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", cfName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", fName);
            Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", cValue);

            DataAccess.RunTimeParameterDB dbSceneCollect = new DataAccess.RunTimeParameterDB();
            CALDETEC.Common.Data.RunTimeParameterDetail[] mCustomerDetail = dbSceneCollect.GetRunTimeParameterInfo(fName, cfName, cValue);
            // A null result takes the else branch below, which builds a table by hand.
            if (mCustomerDetail != null)
            {
                DataTable dt1 = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(mCustomerDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                // An empty result gets a single placeholder row with value "0" and text "没有数据", so
                // the list shows one item instead of nothing.
                if (dt1.Rows.Count == 0)
                {
                    DataRow drTemp1 = dt1.NewRow();
                    drTemp1["nID"] = "0";
                    drTemp1["sParameterValue"] = "没有数据";
                    dt1.Rows.InsertAt(drTemp1, 0);
                }
                chlObject.DataTextField = "sParameterValue";
                chlObject.DataValueField = "nID";
                chlObject.RepeatColumns = 4;
                chlObject.RepeatDirection = RepeatDirection.Vertical;
                chlObject.DataSource = dt1;
                chlObject.DataBind();
            }
            else
            {
                // With no result at all, it builds a two-column table (an Int32 nID and a string
                // sParameterValue) that the bind settings below expect.
                System.Data.DataTable dt1 = new System.Data.DataTable();
                dt1.Columns.Add(new DataColumn("nID", System.Type.GetType("System.Int32")));
                dt1.Columns.Add(new DataColumn("sParameterValue", System.Type.GetType("System.String")));
                DataRow drTemp1 = dt1.NewRow();
                // Same placeholder as the empty-result case, so both cases look the same to the
                // user.
                drTemp1["nID"] = "0";
                drTemp1["sParameterValue"] = "没有数据";
                dt1.Rows.InsertAt(drTemp1, 0);
                chlObject.DataTextField = "sParameterValue";
                chlObject.DataValueField = "nID";
                chlObject.RepeatColumns = 4;
                chlObject.RepeatDirection = RepeatDirection.Vertical;
                chlObject.DataSource = dt1;
                chlObject.DataBind();
            }
        }
    }
}
