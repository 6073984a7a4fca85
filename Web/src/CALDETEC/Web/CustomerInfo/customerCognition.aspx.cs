/*
 * Shows and edits one customer's info-come-from record: the info source type, cognize media, topic
 * concept, feedback, attention media and linked marketing activity. On the first request the page
 * reads company, project and customer ids from the request or session into hidden text boxes. It
 * then binds the marketing activity list, loads the record and locks the panel. After that, the
 * button list user control drives editing: Update unlocks the panel, Save writes through
 * CustomerMng and locks it again, and Cancel reloads from the database. Postbacks carry the ids in
 * those text boxes rather than in class fields, so every handler parses them back from text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Web.Toolkit;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// Customer 的摘要说明。
	/// </summary>
	public class CustomerCognition : CALDETEC.Web.PageBase
	{
		/// <summary>
		/// Hold the company, project and customer ids across postbacks; DataRefresh, Update and
		/// ListMarketingActivity parse them back with int.Parse, so they must always contain
		/// digits.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		/// <summary>
		/// Set to "AddNew" or "Modify" by the insert and update handlers.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;

		protected System.Web.UI.WebControls.Label lblInfoComeType;
		protected System.Web.UI.WebControls.DropDownList ddlInfoComeType;
		protected System.Web.UI.WebControls.Label lblTopicConcept;
		protected System.Web.UI.WebControls.TextBox txtTopicConcept;
		protected System.Web.UI.WebControls.Label lblFeedBack;
		protected System.Web.UI.WebControls.TextBox txtFeedBack;

		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;

		protected System.Web.UI.WebControls.Panel pnlCognition;

		protected System.Web.UI.WebControls.TextBox txtAttentionMedia;       
		protected System.Web.UI.WebControls.DropDownList ddlCognizeMedia;

		/// <summary>
		/// Declared as a plain UserControl, so every use casts it to
		/// CALDETEC.Web.Include.UCButtonList to reach its buttons and list-state methods.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;
		protected System.Web.UI.WebControls.DropDownList ddlMarketingActivity;
		/// <summary>
		/// Accumulates client script calls built by DataRefresh.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtScript;
		

        /// <summary>
        /// The click handlers are attached on every request, postbacks included, because handlers
        /// added in code are not kept between requests and a click would otherwise raise nothing.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtInsert.Click += new ImageClickEventHandler(ibtInsert_Click);
            ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtSave.Click += new ImageClickEventHandler(ibtSave_Click);
            ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtDelete.Click += new ImageClickEventHandler(ibtDelete_Click);
            ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(ibtCancel_Click);
            ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(ibtUpdate_Click);

            // Ids, list binding and the first load happen only once; later requests rely on view
            // state to keep the text boxes and list items.
            if (!this.Page.IsPostBack)
            {
                GetAndSetParameter();

                ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ChangeImgUrl();
            }
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so that Page_Load is already attached when
        /// the page lifecycle raises Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// 修改获得传递过来的参数(客户标识)的方法
        /// </summary>
        private void GetAndSetParameter()
        {
            // A request parameter wins over the session value; if both are absent, or the text is
            // not numeric, int.Parse or ToString on null throws.
            int nProjectID, nCompanyID;
            
            if (Request.Params["nCompanyID"] != null)
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            else
                nCompanyID = int.Parse(Session["nCompanyID"].ToString());

            txtnCompanyID.Text = nCompanyID.ToString();

            if (Request.Params["nProjectID"] != null)
                nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
            else
                nProjectID = int.Parse(Session["nProjectID"].ToString());

            txtnProjectID.Text = nProjectID.ToString();

            // Any non-empty nbtlVisible hides the button list; only the value 1 also sets Div1's
            // height to 120. A non-numeric value makes int.Parse throw.
            if (Request.Params["nbtlVisible"] != null && Request.Params["nbtlVisible"].Trim() != "")
            {
                if (int.Parse(Request.Params["nbtlVisible"]) == 1)
                    Div1.Style.Add("height", "120");
                myUCButtonList.Visible = false;
            }
            
            // A missing nCustomerID becomes 0, which below means "no customer" and hides the whole
            // panel.
            int nCustomerID;
            
            if (Request.Params["nCustomerID"] != null)
                nCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
            else
                nCustomerID = 0;

            txtnCustomerID.Text = nCustomerID.ToString();


            // Must run before DataRefresh, because ddlSelected can only select a marketing
            // activity once the list items exist.
            ListMarketingActivity();

            // With a customer, the record is shown read-only and the button list switches to its
            // update state; with 0, HidedTable hides the panel and buttons.
            if (nCustomerID > 0)
            {				
                DataRefresh();				
                
                LockmyUC();

                ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();
            }
            else
                HidedTable();

        }

        /// <summary>
        /// 更新客户基本信息表，创建界面实例的方法
        /// </summary>
        public void DataRefresh()
        {			
            // Both ids come from the hidden text boxes, so this also works on postbacks after the
            // request parameters are gone.
            int nCustomerID=int.Parse(txtnCustomerID.Text);
            int nCompanyID=int.Parse(txtnCompanyID.Text);

            string[] sColumns = new String [1];
            string[] sConditionName = new String [1];
            string[] sConditionValue = new String [1];

            // Selects all columns where nCustomerID matches; the condition value carries its own
            // operator, e.g. customer 42 gives "=42".
            sColumns[0]="*";

            sConditionName[0]="nCustomerID";
            sConditionValue[0]="="+nCustomerID.ToString();

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户认知页面层）", "DataRefresh()", "nCustomerID=" + nCustomerID.ToString());
            try
            {
                CALDETEC.Common.Data.CustomerInfoComeFromDetail[] rCustomerInfoComeFromDetail = new CustomerInfoComeFromDB().GetCustomerInfoComeFromInfo(sColumns, sConditionName, sConditionValue);
                // These calls are appended, so text already in txtScript from an earlier request
                // stays in front of them. The media string goes through EncodeScriptString because
                // it is placed inside a quoted script literal.
                txtScript.Text = txtScript.Text + "loadInfoCome('" + rCustomerInfoComeFromDetail[0].nInfoComeType.ToString() + "');";
                txtScript.Text = txtScript.Text + "GetCognizeMedia('" + rCustomerInfoComeFromDetail[0].nInfoComeType.ToString() + "','" + EncodeScriptString(rCustomerInfoComeFromDetail[0].sCognizeMedia) + "');";
                this.txtTopicConcept.Text = rCustomerInfoComeFromDetail[0].sTopicConcept;
                this.txtFeedBack.Text = rCustomerInfoComeFromDetail[0].sFeedBack;

                txtAttentionMedia.Text = rCustomerInfoComeFromDetail[0].sAttentionMedia;

                // Selects the stored activity by its id text; an id of 0 matches the "- -" row
                // added by ListMarketingActivity.
                ddlSelected(this.ddlMarketingActivity,rCustomerInfoComeFromDetail[0].nMarkingActivityTopicID.ToString());


            }
            catch
            {
                // Reached when the lookup throws, including when the result is null or empty and
                // [0] fails. This replaces, rather than appends to, the script text, and the other
                // fields keep their previous values.
                txtScript.Text = "loadInfoCome(0);";
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户认知页面层）", "GetCustomerExtendsInfo (nCustomerID)", "取客户认知数据错误！");
            }

        }
		
        public void NewRecord()
        {

        }

        private static string EncodeScriptString(string sValue)
        {
            if (sValue == null)
                return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder(sValue.Length);
            foreach (char c in sValue)
            {
                if (char.IsLetterOrDigit(c) || c == ' ' || c == ',' || c == '.' || c == '_' || c == '-')
                    sb.Append(c);
                else
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
            }
            return sb.ToString();
        }
		
        private void ibtInsert_Click(object sender, ImageClickEventArgs e)
        {
            // The panel is unlocked so the user can type.
            this.txtSaveStatus.Text = "AddNew";

            unLockmyUC();

            NewRecord();
        }


        private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            ButtonSave();
        }


        private void ibtDelete_Click(object sender, ImageClickEventArgs e)
        {
            Delete();
        }


        /// <summary>
        /// Unlocks the panel and switches the button list to its save-and-cancel state, so the next
        /// click is Save or Cancel.
        /// </summary>
        private void ibtUpdate_Click(object sender, ImageClickEventArgs e)
        {
            this.unLockmyUC();

            this.txtSaveStatus.Text = "Modify";

            ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListSaveAndCancel();
        }

        /// <summary>
        /// Reloads from the database, discarding anything typed since Update, then locks the panel
        /// and restores the update button state.
        /// </summary>
        private void ibtCancel_Click(object sender, ImageClickEventArgs e)
        {
            DataRefresh();

            LockmyUC();

            ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListUpdate();
        }


        /// <summary>
        /// 锁定整个表格
        /// </summary>
        public void LockmyUC()
        {
            // Only direct children of pnlCognition are visited, so controls nested inside another
            // control are reached only through their container. A Table is disabled as a whole.
            foreach (Control rControl in pnlCognition.Controls)
            {
                string sTypeName = rControl.GetType().Name;
                // The match uses the exact runtime type name, so a subclass of TextBox or
                // DropDownList is not matched and stays as it was.
                if (sTypeName == "TextBox")
                    ((System.Web.UI.WebControls.TextBox)rControl).Enabled = false;
                if (sTypeName == "DropDownList")
                    ((System.Web.UI.WebControls.DropDownList)rControl).Enabled = false;
                if (sTypeName == "Table")
                    ((System.Web.UI.WebControls.Table)rControl).Enabled = false;
            }
        }


        /// <summary>
        /// 解锁整个表格（可写）
        /// </summary>
        public void unLockmyUC()
        {
            // The reverse of LockmyUC, with the same rules: direct children only, and exact type
            // names TextBox, DropDownList and Table.
            foreach (Control rControl in pnlCognition.Controls)
            {
                string sTypeName = rControl.GetType().Name;
                if (sTypeName == "TextBox")
                    ((System.Web.UI.WebControls.TextBox)rControl).Enabled = true;
                if (sTypeName == "DropDownList")
                    ((System.Web.UI.WebControls.DropDownList)rControl).Enabled = true;
                if (sTypeName == "Table")
                    ((System.Web.UI.WebControls.Table)rControl).Enabled = true;
            }
        }

        /// <summary>
        /// 当无客户标识传入时，另表格不可操作方法
        /// </summary>
        public void HidedTable()
        {
            // Used when no customer id was given, so no record can be loaded or saved.
            pnlCognition.Visible = false;
            myUCButtonList.Visible = false;

        }

        /// <summary>
        /// 按钮“保存”单击引发的数据库操作方法
        /// </summary>
        public void ButtonSave()
        {
            // Always goes to Update, whatever txtSaveStatus holds.
            Update();
        }

        /// <summary>
        /// 保存时调用的数据库操作
        /// </summary>
        private void Insert()
        {

        }

        /// <summary>
        /// 修改时调用的数据库操作
        /// </summary>
        private void Update()
        {
            // The ids come from the hidden text boxes, but the operator record below takes its
            // company and project from the session, so the two can differ.
            int nCompanyID = int.Parse(txtnCompanyID.Text);
            int nProjectID = int.Parse(txtnProjectID.Text);
            int nCustomerID = int.Parse(txtnCustomerID.Text);

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户认知页面层）", "customercongntion/Update()更新客户认知数据", "*************************************************Start");


            string[] sColumns = new String[1];
            string[] sConditionName = new String[1];
            string[] sConditionValue = new String[1];

            sColumns[0] = "*";

            sConditionName[0] = "nCustomerID";
            sConditionValue[0] = "=" + nCustomerID.ToString();

            Common.Data.CustomerInfoComeFromDetail rCustomerInfoComeFromDetail;

            try
            {
                // The existing record is loaded first, so that columns not set from the form keep
                // their stored values when it is written back.
                Common.Data.CustomerInfoComeFromDetail[] rCustomerInfoComeFromDetailArray =
                    new CustomerInfoComeFromDB().GetCustomerInfoComeFromInfo(sColumns, sConditionName, sConditionValue);
                rCustomerInfoComeFromDetail = rCustomerInfoComeFromDetailArray[0];
            }
            catch
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户认知页面层）", "GetCustomerExtendsInfo (nCustomerID)", "没有取得认知数据！");
                rCustomerInfoComeFromDetail = null;
            }

            // Used when the customer has no record yet, or the lookup threw; the new detail is
            // then filled only from the form.
            if (rCustomerInfoComeFromDetail == null)
                rCustomerInfoComeFromDetail = new Common.Data.CustomerInfoComeFromDetail();

            // The info type and cognize media are read from the raw posted values by control name
            // rather than from the controls. The type is assigned only when CheckData().IfStrToInt
            // accepts the text; otherwise the loaded value is kept.
            if (new CheckData().IfStrToInt(Request.Params["ddlInfoComeType"].ToString()))
                rCustomerInfoComeFromDetail.nInfoComeType = int.Parse(Request.Params["ddlInfoComeType"].ToString());

            rCustomerInfoComeFromDetail.nCustomerID = nCustomerID;
            rCustomerInfoComeFromDetail.sTopicConcept = this.txtTopicConcept.Text;
            rCustomerInfoComeFromDetail.sFeedBack = this.txtFeedBack.Text;
            rCustomerInfoComeFromDetail.nUserID = int.Parse(Session["nUserID"].ToString());

            rCustomerInfoComeFromDetail.sAttentionMedia = txtAttentionMedia.Text;
            rCustomerInfoComeFromDetail.sCognizeMedia = Request.Params["ddlCognizeMedia"].ToString();

            // The "- -" row has value 0, so choosing it stores activity 0.
            rCustomerInfoComeFromDetail.nMarkingActivityTopicID = int.Parse(this.ddlMarketingActivity.SelectedItem.Value);

            CALDETEC.Common.Data.OperatorDetail rOperatorDetail = new Common.Data.OperatorDetail();

            rOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            rOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
            rOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
            rOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
            // Only the date part is stored; the time of day is cut to midnight.
            rOperatorDetail.dtOperatorDate = System.DateTime.Now.Date;

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户认知页面层）", "Update()更新客户认知入口参数", rCustomerInfoComeFromDetail,
                                                    typeof(Common.Data.CustomerInfoComeFromDetail));

            int nResult;
            try
            {
                // Any exception from the business call is turned into the code -31602. That code
                // then goes through the same error lookup as a returned code.
                nResult = new BusinessRules.CustomerMng().nUpdateCustomerInfoComeFrom(rCustomerInfoComeFromDetail,
                                                        rOperatorDetail);
            }
            catch
            {
                nResult = -31602;
            }


            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户认知页面层）", "Update()更新客户认知返回参数************************", nResult.ToString());


            // Success reloads the form from the database, so the fields show what was stored
            // rather than what was typed.
            if (nResult == 0)//表示成功
            {
                DataRefresh();
            }
            else
            {
                try
                {
                    // Looks up the error text for the code and writes an alert script straight
                    // into the response. If that lookup throws, a fixed alert is written instead.
                    CALDETEC.Common.Data.ErrorInformationsDetail rErrorInformationsDetail =
                        new ErrorInformationsDB().GetErrorInformationsInfo(nResult);
                    string sScript = "<script language= javascript>alert('操作数据库错误：" + rErrorInformationsDetail.sErrorDescription
                        + "');</script>";
                    this.Response.Write(sScript);
                }
                catch
                {
                    string sScript = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
                    this.Response.Write(sScript);
                }
            }

            // Runs whatever the outcome, so the panel is always read-only again after Save, even
            // after an error.
            LockmyUC();

            ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListUpdate();

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户认知页面层）", "customercongntion/Update()更新客户认知数据", "*************************************************End");

        }

        /// <summary>
        /// 列出所有的市场活动主题号码的方法
        /// </summary>
        private void ListMarketingActivity()
        {
            int nCompanyID = int.Parse(txtnCompanyID.Text);
            int nProjectID = int.Parse(txtnProjectID.Text);

            // The activities are fetched for the company and project in the hidden text boxes.
            CALDETEC.Common.Data.MarketingActivityDetail[] rMarketingActivityDetail =
                new MarketingActivityDB().rGetMarketingActivityInfo(nCompanyID, nProjectID);

            if (rMarketingActivityDetail != null)
            {
                DataTable dTable = new DataTable();
                dTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rMarketingActivityDetail,
                                        typeof(CALDETEC.Common.Data.MarketingActivityDetail));

                // A "- -" row with id 0 is put first, so the list always has a "no activity"
                // choice that DataRefresh can select by "0".
                DataRow rNoDataRow = dTable.NewRow();
                rNoDataRow["sMarkingActivityTopic"] = "- -";
                rNoDataRow["nMarkingActivityID"] = 0;
                dTable.Rows.InsertAt(rNoDataRow, 0);

                this.ddlMarketingActivity.DataTextField = "sMarkingActivityTopic";
                this.ddlMarketingActivity.DataValueField = "nMarkingActivityID";
                this.ddlMarketingActivity.DataSource = dTable;
                this.ddlMarketingActivity.DataBind();
            }
            else
            {
                // Same steps as the non-null branch, but the converter is given the null array;
                // the "- -" row still needs the two named columns to exist in the returned table.
                DataTable dTable = new DataTable();
                dTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rMarketingActivityDetail,
                                        typeof(CALDETEC.Common.Data.MarketingActivityDetail));

                DataRow rNoDataRow = dTable.NewRow();
                rNoDataRow["sMarkingActivityTopic"] = "- -";
                rNoDataRow["nMarkingActivityID"] = 0;
                dTable.Rows.InsertAt(rNoDataRow, 0);

                this.ddlMarketingActivity.DataTextField = "sMarkingActivityTopic";
                this.ddlMarketingActivity.DataValueField = "nMarkingActivityID";
                this.ddlMarketingActivity.DataSource = dTable;
                this.ddlMarketingActivity.DataBind();
            }

        }

        private void ListAllInfoComeType()
        {
            // Reads id and value pairs from the run-time parameter table where sParameterName is
            // 'InfoComeType'.
            string[] sColumns = new String[2];
            string[] sConditionName = new String[1];
            string[] sConditionValue = new String[1];

            sColumns[0] = "nID";
            sColumns[1] = "sParameterValue";

            sConditionName[0] = "sParameterName";

            sConditionValue[0] = "='InfoComeType'";

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户认知页面层）", "ListAllInfoComeType()", sConditionName);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户认知页面层）", "ListAllInfoComeType())", sColumns);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户认知页面层）", "ListAllInfoComeType()", sConditionValue);

            CALDETEC.Common.Data.RunTimeParameterDetail[] rRunTimeParameterDetail =
                new RunTimeParameterDB().GetRunTimeParameterInfo(sColumns, sConditionName, sConditionValue);

            if (rRunTimeParameterDetail != null)
            {
                DataTable dTable = new DataTable();
                dTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rRunTimeParameterDetail,
                                        typeof(CALDETEC.Common.Data.RunTimeParameterDetail));


                // An empty result gets one placeholder row with id "0", so the list is never
                // empty.
                if (dTable.Rows.Count == 0)
                {
                    DataRow rNoDataRow = dTable.NewRow();
                    rNoDataRow["nID"] = "0";
                    rNoDataRow["sParameterValue"] = "没有数据";
                    dTable.Rows.InsertAt(rNoDataRow, 0);
                }

                this.ddlInfoComeType.DataSource = dTable;
                this.ddlInfoComeType.DataBind();
            }
            else
            {
                // When the query returns null, the two columns are built by hand so the
                // placeholder row has somewhere to go.
                DataTable dTable = new DataTable();
                dTable.Columns.Add(new DataColumn("nID", typeof(int)));
                dTable.Columns.Add(new DataColumn("sParameterValue", typeof(string)));

                DataRow rNoDataRow = dTable.NewRow();
                rNoDataRow["nID"] = "0";
                rNoDataRow["sParameterValue"] = "没有数据";
                dTable.Rows.InsertAt(rNoDataRow, 0);

                this.ddlInfoComeType.DataSource = dTable;
                this.ddlInfoComeType.DataBind();
            }
        }


        /// <summary>
        /// Clearing SelectedIndex first is needed: a DropDownList raises an error when more than
        /// one item is marked Selected. An empty ID, or an ID no item's value matches, leaves the
        /// current selection as it was.
        /// </summary>
        private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject, string ID)
            {
                if (ID != "")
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
	
		public void Delete()
		{
			
		}

        /// <summary>
        /// A general form of ListAllInfoComeType for any parameter name. For example,
        /// "CognizeMedia" gives the condition "='CognizeMedia'". Unlike that method, it also sets
        /// the text and value fields to sParameterValue and nID.
        /// </summary>
        private void ListRunTimeParame(System.Web.UI.WebControls.DropDownList ddlObject, string sParameterName)
        {
            string[] sColumns = new String[2];
            string[] sConditionName = new String[1];
            string[] sConditionValue = new String[1];


            sColumns[0] = "nID";
            sColumns[1] = "sParameterValue";

            sConditionName[0] = "sParameterName";

            sConditionValue[0] = "='" + sParameterName + "'";

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", sConditionName);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", sColumns);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()", sConditionValue);

            CALDETEC.Common.Data.RunTimeParameterDetail[] rRunTimeParameterDetail =
                new RunTimeParameterDB().GetRunTimeParameterInfo(sColumns, sConditionName, sConditionValue);

            if (rRunTimeParameterDetail != null)
            {
                DataTable dTable = new DataTable();
                dTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rRunTimeParameterDetail,
                                        typeof(CALDETEC.Common.Data.RunTimeParameterDetail));


                // Same placeholder rule as ListAllInfoComeType: an empty result gets a single row
                // with id "0".
                if (dTable.Rows.Count == 0)
                {
                    DataRow rNoDataRow = dTable.NewRow();
                    rNoDataRow["nID"] = "0";
                    rNoDataRow["sParameterValue"] = "没有数据";
                    dTable.Rows.InsertAt(rNoDataRow, 0);
                }

                ddlObject.DataTextField = "sParameterValue";
                ddlObject.DataValueField = "nID";
                ddlObject.DataSource = dTable;
                ddlObject.DataBind();
            }
            else
            {
                // A null result gets a hand-built two-column table with only the placeholder row,
                // bound with the same field names.
                DataTable dTable = new DataTable();
                dTable.Columns.Add(new DataColumn("nID", typeof(int)));
                dTable.Columns.Add(new DataColumn("sParameterValue", typeof(string)));

                DataRow rNoDataRow = dTable.NewRow();
                rNoDataRow["nID"] = "0";
                rNoDataRow["sParameterValue"] = "没有数据";
                dTable.Rows.InsertAt(rNoDataRow, 0);

                ddlObject.DataTextField = "sParameterValue";
                ddlObject.DataValueField = "nID";
                ddlObject.DataSource = dTable;
                ddlObject.DataBind();
            }
        }
    
    }

}
