/*
 * Drives an editor for one marketing activity and the customers attending it, hosted on a
 * MarketingActivity page. The host calls DataRefash to load a stored record or NewRecord to
 * prepare a blank one. Both fill the text boxes, rebind the activity type list and set the hidden
 * save status to Modify or New. ButtonSave reads that status to choose Update or Insert. These
 * read the boxes and the session operator data and call the business layer; on success they reload
 * the form, ask the parent page to rebind its grid and lock the inputs. Attending customers travel
 * as three parallel comma-terminated strings of IDs, names and join flags, which SelectCustomer
 * extends.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace CALDETEC.Web.MarketingManage
{
    /// <summary>
    /// Declared abstract, so it can only be instantiated through a derived type, such as the
    /// control markup that inherits it.
    /// </summary>
    public abstract class UCMArkrtingActivity : System.Web.UI.UserControl
    {
        protected Label lblMarkingActivityTopic;
        protected Label lblMarkingActivityTypeID;
        protected DropDownList ddlMarkingActivityTypeID;
        protected TextBox txtsAttendDepartment;
        protected TextBox txtsMarkingActivityTopic;
        protected TextBox txtdtBeginDate;
        protected TextBox txtdtEndDate;
        protected TextBox txtdlBudgetCost;
        protected TextBox txtnEffectDays;
        protected Label lblAttendDescription;
        protected TextBox txtsAttendDescription;
        protected Label lbldtBeginDate;
        protected Label lbldtEndDate;
        protected Label lblnEffectDays;
        protected Label lblAttendDepartment;
        protected Label lblDescription;
        protected Panel pnlMakting;
        protected TextBox txtsDescription;
        protected RequiredFieldValidator revsMarkingActivityTopic;
        protected RangeValidator rgvBeginDate;
        protected RangeValidator rgvEndDate;
        protected RangeValidator rgvBudgetCost;
        protected ValidationSummary vdsMarkerting;
        protected Label lblActivityCost;
        protected TextBox txtdlActivityCost;
        protected RangeValidator rgvActivityCost;
        protected RangeValidator rgvEffectDays;
        protected Label lblEntittyName;
        /// <summary>
        /// Holds New or Modify between postbacks; ButtonSave sends every value other than Modify to
        /// Insert.
        /// </summary>
        protected TextBox txtSaveStatus;
        /// <summary>
        /// Record key: 0 for a new record and the stored ID after DataRefash; Update and Delete
        /// parse it as int.
        /// </summary>
        protected TextBox txtnMarkingActivityID;
        /// <summary>
        /// Entity the activity belongs to. Together with txtnEntityType and txtnEntityName it is
        /// re-read on save, so the form can be reloaded and the parent grid rebound for the same
        /// entity.
        /// </summary>
        protected TextBox txtnEntityID;
        protected TextBox txtnEntityName;
        protected TextBox txtnEntityType;
        protected Label lblBudgetCost;
        protected Label lblsCustomerIDSerial;
        /// <summary>
        /// Comma-terminated customer IDs, parallel by position to txtsCustomerJoinStatus and
        /// txtsCustomerNameSerial; only the ID and join strings are passed to the business layer.
        /// </summary>
        protected TextBox txtsCustomerIDSerial;
        protected TextBox txtsCustomerJoinStatus;
        protected LinkButton lbtSelectCustomer;
        protected TextBox txtsCustomerNameSerial;
        protected TextBox txtsCharacterDescript;
        /// <summary>
        /// Set to the entity type by DataRefash only; Insert takes nAllotTypeID from txtnEntityType
        /// instead.
        /// </summary>
        protected TextBox txtnAllotTypeID;

        public MarketingActivity ParentPage;  //父WEB页面，便于调用父页面的方法

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are wired before base.OnInit, so the Load subscription is in place before
            // the Load event runs.
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.lbtSelectCustomer.Click += new System.EventHandler(this.lbtSelectCustomer_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
					
		/// <summary>
		/// Captures the hosting page on every load. The cast throws InvalidCastException if the
		/// control sits on any other page type. The save, delete and customer-selection paths rely
		/// on ParentPage having been set here.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			ParentPage = (MarketingActivity)this.Page;  
		}
		#region 公共方法
		#region 数据刷新
		/// <summary>
		/// Reloads the form from the stored activity and its attendee rows, then marks the form as
		/// Modify. Every stored attendee gets join flag 1. For two attendees with IDs 5 and 9 named
		/// A and B, the strings become 5,9, then A,B, then 1,1, each ending in a comma.
		/// </summary>
		public void DataRefash(int nMarkingActivityID,int  nEntityID,string sEntityType,string sEntityName)
        {
            CALDETEC.Common.Data.MarketingActivityDetail MarketingActivityInfo =new CALDETEC.DataAccess.MarketingActivityDB().GetMarketingActivityInfo(nMarkingActivityID);
            // Attendees are fetched with a where-fragment built by concatenating the numeric ID,
            // for example =12.
            CALDETEC.Common.Data.MarketingActivityAttendDetail[] MarketingActivityAttendList = new CALDETEC.DataAccess.MarketingActivityAttendDB().GetMarketingActivityAttendInfo("*", "nMarkingActivityID", "=" + nMarkingActivityID.ToString());
            string sCustomerNameSerial=""; //客户名序列
            string sCustomerIDSerial="";   //客户Id序列
            string sCustomerJoinStatus="";   //是否参加活动
            
            // A null result leaves all three serials empty instead of failing.
            if (MarketingActivityAttendList != null)
            {
                for (int i = 0; i < MarketingActivityAttendList.Length; i++)
                {
                    sCustomerIDSerial += MarketingActivityAttendList[i].nCustomerID + ",";
                    sCustomerNameSerial += MarketingActivityAttendList[i].sCustomerName + ",";
                    sCustomerJoinStatus = sCustomerJoinStatus + "1" + ",";
                }
            }                

            // Only the exact string 1 gives the company-name caption; any other type, including
            // null, shows the project-name caption.
            if (sEntityType == "1")
                lblEntittyName.Text = "公司名称      "+ sEntityName;
            else
                lblEntittyName.Text = "项目名称      "+ sEntityName;

            //EntityID 为客户或者是公司ID    EntityType类型，1是公司，2是项目
            txtnEntityID.Text = nEntityID.ToString();
            txtnEntityType.Text = sEntityType;
            txtnEntityName.Text = sEntityName;

            txtnAllotTypeID.Text = sEntityType;

            // If the activity lookup returned null, the property reads from here on throw
            // NullReferenceException.
            txtnMarkingActivityID.Text = MarketingActivityInfo.nMarkingActivityID.ToString();
            txtdlBudgetCost.Text = MarketingActivityInfo.dlBudgetCost.ToString(); 
            // Dates are rendered in the server culture's short date form, the same text Insert and
            // Update later parse back with DateTime.Parse.
            txtdtBeginDate.Text = MarketingActivityInfo.dtBeginDate.ToShortDateString();
            txtdtEndDate.Text = MarketingActivityInfo.dtEndDate.ToShortDateString();
            txtnEffectDays.Text = MarketingActivityInfo.nEffectDays.ToString();
            txtsAttendDepartment.Text = MarketingActivityInfo.sAttendDepartment;
            txtsAttendDescription.Text = MarketingActivityInfo.sAttendDescription;
            txtsDescription.Text = MarketingActivityInfo.sDescription;
            txtsMarkingActivityTopic.Text = MarketingActivityInfo.sMarkingActivityTopic;                                  
            txtdlActivityCost.Text = MarketingActivityInfo.dlActivityCost.ToString();
            txtsCharacterDescript.Text = MarketingActivityInfo.sCharacterDescript;

            txtsCustomerNameSerial.Text = sCustomerNameSerial;
            txtsCustomerIDSerial.Text = sCustomerIDSerial;//只为保存而用的，客户名称列表不保存ID
            txtsCustomerJoinStatus.Text = sCustomerJoinStatus; //是否参加活动
   
           // The list must be rebound before ddlSelected, which only marks items already present.
           ddlMarkingActivityTypeIDBind(); 
           ddlSelected(MarketingActivityInfo.nMarkingActivityTypeID, ddlMarkingActivityTypeID); 

            txtSaveStatus.Text = "Modify";
		}
		/// <summary>
		/// Resets every input to an empty or zero default, with both dates set to today, and marks
		/// the form as New so ButtonSave will call Insert. The type list is rebound but no item is
		/// marked, so it shows its first entry.
		/// </summary>
		public void NewRecord(string sEntityType  ,string sEntityName ,int nEntityID)
		{            
            if (sEntityType == "1")
                lblEntittyName.Text = "公司名称                           " + sEntityName;
            else
                lblEntittyName.Text = "项目名称                           " + sEntityName;

            //EntityID 为客户或者是公司ID    EntityType类型，1是公司，2是项目
            txtnEntityID.Text = nEntityID.ToString();
            txtnEntityType.Text = sEntityType;
            txtnEntityName.Text = sEntityName;

            txtnMarkingActivityID.Text = "0";
            txtdlBudgetCost.Text = "0";
            txtdtBeginDate.Text    = System.DateTime.Today.ToShortDateString();
            txtdtEndDate.Text = System.DateTime.Today.ToShortDateString();
            txtnEffectDays.Text = "0";
            txtsAttendDepartment.Text = "";
            txtsAttendDescription.Text = "";
            txtsDescription.Text = "";
            txtsMarkingActivityTopic.Text = "";                        
            txtdlActivityCost.Text = "0";
            txtsCharacterDescript.Text = "";

            txtsCustomerNameSerial.Text = "";
            txtsCustomerIDSerial.Text = "";
            txtsCustomerJoinStatus.Text = "";


            ddlMarkingActivityTypeIDBind(); 

            txtSaveStatus.Text = "New";
		}
        #endregion
		#region 控件状态控制
        /// <summary>
        /// Makes the editor read-only after a successful save or delete; the select-customer link
        /// is hidden, so no more attendees can be appended.
        /// </summary>
        public void LockmyUC()
        {
            txtdlBudgetCost.Enabled = false;
            txtdtBeginDate.Enabled = false;
            txtdtEndDate.Enabled = false;
            txtnEffectDays.Enabled = false;
            txtsAttendDepartment.Enabled = false;
            txtsAttendDescription.Enabled = false;
            txtsDescription.Enabled = false;
            txtsMarkingActivityTopic.Enabled = false;
            txtdlActivityCost.Enabled = false;
            lbtSelectCustomer.Visible =false;
            txtsCustomerNameSerial.Enabled = false;
            txtsCustomerNameSerial.ReadOnly  = true;
            txtsCharacterDescript.Enabled = false;
            this.ddlMarkingActivityTypeID.Enabled = false;				                                   
        }
        /// <summary>
        /// Re-enables editing. The customer name list stays ReadOnly in both states, so it changes
        /// only through SelectCustomer appending to it.
        /// </summary>
        public void unLockmyUC()
        {
            txtdlBudgetCost.Enabled = true;
            txtdtBeginDate.Enabled = true;
            txtdtEndDate.Enabled = true;
            txtnEffectDays.Enabled = true;
            txtsAttendDepartment.Enabled = true;
            txtsAttendDescription.Enabled = true;
            txtsDescription.Enabled = true;
            txtsMarkingActivityTopic.Enabled = true;
            txtdlActivityCost.Enabled = true;
            txtsCharacterDescript.Enabled = true;
            lbtSelectCustomer.Visible = true;
            txtsCustomerNameSerial.Enabled = true;
            txtsCustomerNameSerial.ReadOnly  = true;
            this.ddlMarkingActivityTypeID.Enabled = true;				                                   
        }
        /// <summary>
        /// Hides the editor panel and every control inside it; DisplayData shows it again.
        /// </summary>
        public void HidedData()
        {
            this.pnlMakting.Visible = false;
        }
        public void DisplayData()
        {
            this.pnlMakting.Visible = true;
        }
		#endregion
        #endregion 
        #region 按钮事件处理
        /// <summary>
        /// Entry point for the host's save action. It chooses Update only for the exact status
        /// Modify, so a blank or unexpected status falls through to Insert.
        /// </summary>
        public void ButtonSave()
        {
            if (txtSaveStatus.Text == "Modify")
                Update();
            else
                Insert();
        }
        #endregion

        #region CRUD(新增，修改，查询，删除)
        /// <summary> 
        ///新增数据库记录
        /// </summary>        
        private void Insert()
        {
            // Inserts a new activity from the form. Numeric and date boxes are parsed only when
            // CheckData accepts the text; rejected text leaves that property at whatever the new
            // MarketingActivityDetail holds. A positive result is taken as the new record ID and
            // the form is reloaded from it. Zero or a negative result is looked up as an error
            // code and shown in a browser alert.
            CALDETEC.Web.Toolkit.CheckData objCheck = new CALDETEC.Web.Toolkit.CheckData();
            
            // Nothing is saved when any validator on the page has failed.
            if (this.Page.IsValid)
            {
                CALDETEC.Common.Data.MarketingActivityDetail objInfo = new CALDETEC.Common.Data.MarketingActivityDetail();
                string sEntityType = txtnEntityType.Text;
                string sEntityName = txtnEntityName.Text;
                // Entity values are captured before the save, so the form and the parent grid can
                // be refreshed for the same entity afterwards.
                int nEntityID = int.Parse(txtnEntityID.Text);
                string sCustomerIDSerial = txtsCustomerIDSerial.Text;
                string sCustomerJoinStatus = txtsCustomerJoinStatus.Text;

                objInfo.nEntityID = nEntityID ;
                
                if (objCheck.IfStrToDecimal(txtdlBudgetCost.Text))
                    objInfo.dlBudgetCost = decimal.Parse(txtdlBudgetCost.Text);                

                if (objCheck.IfStrToDecimal(txtdlActivityCost.Text))
                    objInfo.dlActivityCost = decimal.Parse(txtdlActivityCost.Text);

                if (objCheck.IfStrtoDateTime(txtdtBeginDate.Text))
                    objInfo.dtBeginDate  = System.DateTime.Parse(txtdtBeginDate.Text);

                if (objCheck.IfStrtoDateTime(txtdtEndDate.Text))
                    objInfo.dtEndDate = System.DateTime.Parse(txtdtEndDate.Text);

                if (objCheck.IfStrToInt(txtnEffectDays.Text))
                    objInfo.nEffectDays = int.Parse(txtnEffectDays.Text);

                objInfo.sAttendDepartment = txtsAttendDepartment.Text;
                objInfo.sAttendDescription = txtsAttendDescription.Text;            
                objInfo.sDescription = txtsDescription.Text;            
                objInfo.sMarkingActivityTopic = txtsMarkingActivityTopic.Text;
                
                // The selected value is parsed as int; with the empty-list placeholder this gives
                // -1.
                objInfo.nMarkingActivityTypeID = int.Parse(ddlMarkingActivityTypeID.SelectedItem.Value);
                            
                objInfo.sCharacterDescript = txtsCharacterDescript.Text;

                // Parse failures are swallowed and nAllotTypeID keeps its default, so a
                // non-numeric entity type does not stop the insert.
                try
                {
                    objInfo.nAllotTypeID = int.Parse(txtnEntityType.Text);
                }
                catch
                {
                }
                CALDETEC.Common.Data.OperatorDetail  objOperatorInfo=new CALDETEC.Common.Data.OperatorDetail();
                // Operator details come from the session; a missing key makes ToString throw
                // NullReferenceException, and this happens outside the try below.
                objOperatorInfo .nCompanyID  =int.Parse (Session["nCompanyID"].ToString());
                  objOperatorInfo.nOperatorID =int.Parse (Session["nUserID"].ToString());
                  objOperatorInfo.nProjectID    =int.Parse (Session["nProjectID"].ToString());
                  objOperatorInfo.sOperatorCode =Session["sOperatorCode"].ToString();
                  objOperatorInfo.dtOperatorDate=System.DateTime.Now.Date ;  
                  //写入信息级日志   
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）","Insert()营销活动数据新增：", "￥￥￥￥￥￥￥￥￥￥￥￥Start");
                            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nInsertMarketingActivity()营销活动新增数据入口参数：", objInfo , typeof(   CALDETEC.Common.Data.MarketingActivityDetail ));
                  int nReturnResult;
                  // Any exception from the business layer becomes a fixed negative code, so the
                  // error-lookup branch handles it like a returned error.
                  try
                  {
                      nReturnResult = new CALDETEC.BusinessRules.MarketingActivityMng().nInsertMarketingActivity(objInfo, sCustomerIDSerial, sCustomerJoinStatus, objOperatorInfo);	
                  }
                  catch
                  {
                      nReturnResult=-31601;//返回未知的保存错误
                  }

                  //写入信息级日志   
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）","nInsertMarketingActivity()营销活动新增数据返回参数：", "nReturnResult=" + nReturnResult.ToString());
             
                  // Example: a return of 57 reloads the form for activity 57. This also flips the
                  // save status to Modify, so a second save updates instead of inserting again.
                  if (nReturnResult>0)
                  {
                      DataRefash(nReturnResult, nEntityID, sEntityType, sEntityName);
                      ParentPage.RefrashDataGridBind(nEntityID);
                      LockmyUC();
                  }
                  else
                  {
                      // The error description is placed inside a single-quoted JavaScript alert
                      // and written to the response ahead of the rendered page.
                      CALDETEC.Common.Data.ErrorInformationsDetail ErrorInfo = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nReturnResult);
                      string clientscript = "<script language= javascript>alert('操作数据库错误：" + ErrorInfo.sErrorDescription + "');</script>";
                      Response.Write(clientscript);
                      return;
                  }

                        CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）","Insert()营销活动数据新增：", "￥￥￥￥￥￥￥￥￥￥￥￥Start");
            }
        }
        
        /// <summary>
        /// 修改数据库记录
        /// </summary>
        private void Update()
        {
            // Updates the stored activity. It starts from the record as stored, so any property
            // this method does not set, and any box CheckData rejects, keeps its stored value;
            // nAllotTypeID in particular is never changed here. Unlike Insert, success is a return
            // of exactly 0, after which the form is reloaded with the same ID.
            CALDETEC.Web.Toolkit.CheckData objCheck = new CALDETEC.Web.Toolkit.CheckData();
            // Parsed before the validity check; DataRefash fills both boxes with numbers once a
            // record is loaded.
            int nMarkingActivityID = int.Parse(txtnMarkingActivityID.Text);
            int nEntityID = int.Parse(txtnEntityID.Text);
            string sEntityType = txtnEntityType.Text ;
            string sEntityName  = txtnEntityName.Text ;
            string sCustomerIDSerial = txtsCustomerIDSerial.Text;
            string sCustomerJoinStatus = txtsCustomerJoinStatus.Text;

            //由事件进入处理程序
            if (this.Page.IsValid)
            {
                CALDETEC.Common.Data.MarketingActivityDetail objInfo = new CALDETEC.DataAccess.MarketingActivityDB().GetMarketingActivityInfo(nMarkingActivityID);

                // Key and owner are taken from the hidden boxes, not from the fetched record.
                objInfo.nMarkingActivityID = nMarkingActivityID;
                objInfo.nEntityID = nEntityID;

                if (objCheck.IfStrToDecimal(txtdlBudgetCost.Text))
                    objInfo.dlBudgetCost = decimal.Parse(txtdlBudgetCost.Text);

                if (objCheck.IfStrToDecimal(txtdlActivityCost.Text))
                    objInfo.dlActivityCost = decimal.Parse(txtdlActivityCost.Text);

                if (objCheck.IfStrtoDateTime(txtdtBeginDate.Text))
                    objInfo.dtBeginDate = System.DateTime.Parse(txtdtBeginDate.Text);

                if (objCheck.IfStrtoDateTime(txtdtEndDate.Text))
                    objInfo.dtEndDate = System.DateTime.Parse(txtdtEndDate.Text);

                if (objCheck.IfStrToInt(txtnEffectDays.Text))
                    objInfo.nEffectDays = int.Parse(txtnEffectDays.Text);

                objInfo.sAttendDepartment = txtsAttendDepartment.Text;
                objInfo.sAttendDescription = txtsAttendDescription.Text;
                objInfo.sDescription = txtsDescription.Text;
                objInfo.sMarkingActivityTopic = txtsMarkingActivityTopic.Text;
                objInfo.nMarkingActivityTypeID = int.Parse(ddlMarkingActivityTypeID.SelectedItem.Value);
                objInfo.sCharacterDescript = txtsCharacterDescript.Text;

                CALDETEC.Common.Data.OperatorDetail objOperatorInfo = new CALDETEC.Common.Data.OperatorDetail();
                objOperatorInfo.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                objOperatorInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
                objOperatorInfo.nProjectID = int.Parse(Session["nProjectID"].ToString()); 
                objOperatorInfo.sOperatorCode = Session["sOperatorCode"].ToString();
                objOperatorInfo.dtOperatorDate = System.DateTime.Now.Date;  
              
                //写入信息级日志   
                        CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）","Update()营销活动数据修改：", "￥￥￥￥￥￥￥￥￥￥￥￥Start");
                            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nUpdateMarketingActivity()营销活动修改数据入口参数：", objInfo , typeof(   CALDETEC.Common.Data.MarketingActivityDetail ));
                      int nReturnResult;
                    // Exceptions become a fixed negative code, which is never 0, so they always
                    // take the error branch.
                    try
                    {
                          nReturnResult = new CALDETEC.BusinessRules.MarketingActivityMng().nUpdateMarketingActivity(objInfo, sCustomerIDSerial, sCustomerJoinStatus, objOperatorInfo );	
                    }
                    catch
                    {
                          nReturnResult=-31602;//返回未知的保存错误
                    }
                //写入信息级日志   
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）","nUpdateMarketingActivity()营销活动修改数据返回参数：", "nReturnResult=" + nReturnResult.ToString());
 
                 if (nReturnResult == 0)
                 {
                      DataRefash(nMarkingActivityID, nEntityID, sEntityType, sEntityName);
                      ParentPage.RefrashDataGridBind(nEntityID);
                      LockmyUC();
                }
                else
                {
                    // Same alert path as Insert: the code is resolved to a description and written
                    // out as script.
                    CALDETEC.Common.Data.ErrorInformationsDetail ErrorInfo = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nReturnResult);
                    string clientscript = "<script language= javascript>alert('操作数据库错误：" + ErrorInfo.sErrorDescription + "');</script>";
                    Response.Write(clientscript);
                    return;
                }
                //写入信息级日志   
                        CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）","Update()营销活动数据修改：", "￥￥￥￥￥￥￥￥￥￥￥￥End");

            }
        }
        /// <summary>
        /// 删除营销活动数据库记录
        /// </summary>
        public void Delete()
        {

            // Deletes the loaded activity without consulting the page validators. On a 0 result
            // only the parent grid is rebound and the inputs are locked. The form keeps showing
            // the deleted record's values and its Modify status.
            int nMarkingActivityID = int.Parse(txtnMarkingActivityID.Text);
            int nEntityID=int.Parse (txtnEntityID.Text );
           CALDETEC.Common.Data.OperatorDetail  objOperatorInfo=new CALDETEC.Common.Data.OperatorDetail();
           // The session must hold all four operator keys; these reads happen before the try, so a
           // missing key throws out of Delete.
           objOperatorInfo .nCompanyID =int.Parse (Session["nCompanyID"].ToString());
           objOperatorInfo.nOperatorID=int.Parse (Session["nUserID"].ToString());
           objOperatorInfo.nProjectID   =int.Parse (Session["nProjectID"].ToString());
           objOperatorInfo.sOperatorCode=Session["sOperatorCode"].ToString();
           objOperatorInfo.dtOperatorDate=System.DateTime.Now.Date ;              
               //写入信息级日志   
                        CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）","Delete()营销活动数据删除：", "￥￥￥￥￥￥￥￥￥￥￥￥Start");
                            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nUpdateMarketingActivity()营销活动删除数据入口参数：", "nMarkingActivityID=" + nMarkingActivityID.ToString() );
                        int nReturnResult;
                        try
                        {
                               nReturnResult = new CALDETEC.BusinessRules.MarketingActivityMng().nDeleteMarketingActivity(nMarkingActivityID,objOperatorInfo);						
                       }
                          catch
                        {
                              // Exceptions map to a fixed negative code, which the error branch
                              // resolves like any returned failure.
                              nReturnResult=-31603;//返回未知的保存错误
                        }
                    //写入信息级日志   
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）","nDeleteMarketingActivity()营销活动删除数据返回参数：", "nReturnResult=" + nReturnResult.ToString());
 
                        if (nReturnResult == 0)
                        {
                              ParentPage.RefrashDataGridBind(nEntityID);
                              LockmyUC();
                        }
                        else
                        {
                            CALDETEC.Common.Data.ErrorInformationsDetail ErrorInfo = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nReturnResult);
                            string clientscript = "<script language= javascript>alert('操作数据库错误：" + ErrorInfo.sErrorDescription + "');</script>";
                            Response.Write(clientscript);
                            return;
                        }
                        //写入信息级日志   
                        CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）","Delete()营销活动数据删除：", "￥￥￥￥￥￥￥￥￥￥￥￥End");
                
}
        #endregion
		#region 私有方法
        //营销活动类型DropDownList-DataBinding
        private void ddlMarkingActivityTypeIDBind()
        {
            // The query spec is built as parallel arrays: the fields to return, the column to
            // filter on and its operator-plus-value fragment, matched by index.
            string[]  bField=new string[2];      
            string[]  bParaName=new string[1];            
            string[]  bParaOpera=new string[1];      

            bField[0]="nID" ;
            bField[1]="sParameterValue";
            bParaName[0]="sParameterName";
            bParaOpera[0]="='MarkingActivityTypeID'"  ;
                 
            CALDETEC.Common.Data.RunTimeParameterDetail[] Info = new CALDETEC.DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(bField,bParaName ,bParaOpera);
            System.Data.DataTable  objData=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Info,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
            // An empty result gets one placeholder row with value -1. The list is therefore never
            // empty, and SelectedItem is non-null for Insert and Update.
            if (objData.Rows.Count==0)
            {
                DataRow dr = objData.NewRow();
                dr["nID"] = "-1";
                dr["sParameterValue"] = "没有数据";
                objData.Rows.Add(dr);	
            }
            ddlMarkingActivityTypeID.DataValueField = "nID";
            ddlMarkingActivityTypeID.DataTextField = "sParameterValue";
            ddlMarkingActivityTypeID.DataSource = objData;
            ddlMarkingActivityTypeID.DataBind();
        }
        //营销活动类型DropDownList-Value select!!

       private void ddlSelected(int nID,DropDownList ddlObject)
       {
           // Clears any prior selection, then marks every item whose value parses to nID. With no
           // match nothing is marked and the list shows its first item. Each value must parse as
           // int, which holds for the IDs and for the -1 placeholder.
           ddlObject.ClearSelection();
           for (int m = 0;m<ddlObject.Items.Count;m++)
               if (int.Parse (ddlObject.Items[m].Value)==nID)              
                   ddlObject.Items[m].Selected =true; 
       }

        #endregion	
		#region 事件处理
		private void lbtSelectCustomer_Click(object sender, System.EventArgs e)
		{
		    // Asks the parent page to show customers to pick from. Entity type 1 passes -1; any
		    // other type passes the entity ID as nCompanyID. Example: type 2 with entity 34 calls
		    // CustomerInfobinding(34).
		    int nEntityID = int.Parse(txtnEntityID.Text);
		    string sEntityType = txtnEntityType.Text;
			int nCompanyID;
			if (sEntityType=="1") //客户类型
			    nCompanyID=-1;
			else
				nCompanyID=nEntityID;

		    this.ParentPage.CustomerInfobinding(nCompanyID);
		}


		public void SelectCustomer(string sCustomerIDSerial, string sCustomerJoinStatus ,string sCustomerNameSerial )
		{
            // Appends instead of replacing, so customers already loaded stay in the lists. The
            // three arguments must carry the same number of comma-terminated entries to keep IDs,
            // flags and names aligned by position.
            txtsCustomerIDSerial.Text += sCustomerIDSerial;
            txtsCustomerJoinStatus.Text += sCustomerJoinStatus;
            txtsCustomerNameSerial.Text += sCustomerNameSerial;			
		}
		#endregion
    }
}
