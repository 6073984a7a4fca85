/*
 * Serves a page that lists one customer's events in a paged grid, shows the chosen event in a
 * detail panel, and keeps the customer's opportunity phase and subjective rate next to it. On the
 * first request the company, project and customer IDs are read from the request or session into
 * text boxes, which then carry them through every postback. The grid is bound and its first row
 * loaded read-only into the panel. The button-list control's Insert, Update, Save, Cancel and
 * Delete clicks drive the edit cycle: Insert or Update unlocks the panel and sets a save mode, and
 * Save inserts or updates by that mode and then relocks. After each insert or update call that
 * does not throw, the opportunity phase is written too; failure codes are looked up and shown as
 * browser alerts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.Include;
using CALDETEC.Common;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// The page's state lives in its controls rather than in fields: the hidden-style text boxes
	/// hold IDs and the save mode between postbacks, so handlers read them back with int.Parse.
	/// </summary>
	public class CustomerEvent : PageBase
	{
		protected Label lblIDCard;
		protected Label lblCertificateName;
		protected TextBox txtsCertificateName;
		protected Label lblCertificateNo;
		protected TextBox txtsCertificateNo;
		protected Label lblCertificateName2;
		protected TextBox txtsCertificateName2;
		protected Label lblCertificateNo2;
		protected TextBox txtsCertificateNo2;
		protected Label lblPhoto;
		protected TextBox txtsPhoto;
		protected Label lblAvailableStatus;
		protected RadioButtonList rblAvailableStatus;
		protected Label lblRegisteredTime;
		protected TextBox txtdtRegisteredTime;
		protected Label lblsRegisteredAddress;
		protected TextBox txtsRegisteredAddress;
		protected Label lblDevelopTypeID;
		protected TextBox txtsDevelopTypeID;
		protected Label lblOldName;
		protected TextBox txtxsOldName;
		protected Label lblDemandSpecially;
		protected HtmlGenericControl Div1;
		protected DataGrid dgdCustomerEvent;
		protected HtmlGenericControl Div2;
		protected Label lblEventType;
		protected Label lblEventTime;
		protected TextBox txtdtEventTime;
		protected TextBox txtsDescription;
		/// <summary>
		/// Customer ID from the first request; 0 when none was passed, in which case the grid is
		/// bound for customer 0.
		/// </summary>
		protected TextBox txtnCustomerID;
		protected TextBox txtnProjectID;
		protected TextBox txtnCompanyID;
		protected TextBox txtsDemandSpecially;
		/// <summary>
		/// Save mode read by ButtonSave: "Modify" routes to Update, any other text (including
		/// "AddNew" or empty) routes to Insert.
		/// </summary>
		protected TextBox txtSaveStatus;
		protected Panel pnlListEvents;
		protected Panel pnlOprateEvents;
		protected DropDownList ddlEventType;
		protected Label lblProject;
		protected Label lblHouse;
		protected Label lblProjectName;
		protected Label lblHouseName;
		protected RangeValidator rgvEventTime;
		/// <summary>
		/// ID of the event in the detail panel; "0" while a new record is being entered, and Delete
		/// and Update act on this value rather than on the grid selection.
		/// </summary>
		protected TextBox txtnCustomerEventID;
		protected ValidationSummary vdsCustomerEvent;
		protected TextBox txtdlSubjectiveRate;
		protected DropDownList ddlPhaseID2;
		protected Label lblSubjectiveRate;
		/// <summary>
		/// Declared as a plain UserControl but cast to UCButtonList wherever its buttons or state
		/// methods are used, so the markup must supply that type or the casts throw.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The base init runs after the designer wiring and before CALDETEC_PageInit, so the
			// page-level init sees the grid and load handlers already attached.
			base.OnInit(e);

			CALDETEC_PageInit(this.Page);

			((UCButtonList)myUCButtonList).ibtInsert.Click += new ImageClickEventHandler(this.ibtInsert_Click);
			((UCButtonList)myUCButtonList).ibtSave.Click += new ImageClickEventHandler(this.ibtSave_Click);
			((UCButtonList)myUCButtonList).ibtDelete.Click +=new ImageClickEventHandler(this.ibtDelete_Click);
			((UCButtonList)myUCButtonList).ibtCancel.Click +=new ImageClickEventHandler(this.ibtCancel_Click);
			((UCButtonList)myUCButtonList).ibtUpdate.Click +=new ImageClickEventHandler(this.ibtUpdate_Click);

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.dgdCustomerEvent.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdCustomerEvent_PageIndexChanged);
			this.dgdCustomerEvent.SelectedIndexChanged += new System.EventHandler(this.dgdCustomerEvent_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 页面加载
		/// <summary>
		/// Only the first request loads data; on postbacks the grid, dropdowns and text boxes are
		/// restored from view state and the button handlers act on them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				GetAndSetParameter();//从父窗体取参数               
                ((UCButtonList)myUCButtonList).ChangeImgUrl();
			}
		}
		#endregion

		#region 自定义方法 按钮页面调用

		#region 页面参数取得
		/// <summary>
		/// Request.Params takes precedence over Session for company and project; either source must
		/// hold an integer string or int.Parse throws before anything is bound.
		/// </summary>
		private void GetAndSetParameter()
		{			
			int nCompanyID;
			if(Request.Params["nCompanyID"] != null)
				nCompanyID = int.Parse((Request.Params["nCompanyID"].ToString()));
			else
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			txtnCompanyID.Text = nCompanyID.ToString();
            
            int nProjectID;
			if(Request.Params["nProjectID"] != null)
				nProjectID = int.Parse((Request.Params["nProjectID"].ToString()));
			else
				nProjectID = int.Parse(Session["nProjectID"].ToString());
			txtnProjectID.Text = nProjectID.ToString();

			int nCustomerID;
			if(Request.Params["nCustomerID"] != null)
				nCustomerID = int.Parse((Request.Params["nCustomerID"].ToString()));
			else
				nCustomerID =0;           
			txtnCustomerID.Text = nCustomerID.ToString();

			// Any non-blank nbtlVisible hides the button list, making the page view-only; the
			// value 1 also sets Div1's height to 120. A non-numeric value makes int.Parse throw.
			if(Request.Params["nbtlVisible"] != null && Request.Params["nbtlVisible"].Trim() != "")
			{
				if(int.Parse(Request.Params["nbtlVisible"])==1)
				{
					Div1.Style.Add(HtmlTextWriterStyle.Height,"120");
				}
				myUCButtonList.Visible = false;
			}

			
			#region 机会信息取得
			// Must run after the ID text boxes are filled, since it reads them back to load the
			// phase list and the customer's current phase.
			DataRefreshOpportunityInfo();
			#endregion

			#region 客户资料取得			
			// With rows bound, the selection sits on row 0, so the first row's ID cell decides
			// whether the panel is loaded and locked or hidden with the button list put into its
			// insert state.
			if(dgdCustomerEventBind(nCustomerID) > 0)
			{
				if(new CheckData().IfStrToInt(dgdCustomerEvent.SelectedItem.Cells[0].Text) == true)
				{
					int nCustomerEventID = int.Parse(dgdCustomerEvent.SelectedItem.Cells[0].Text);	
					DataRefresh(nCustomerEventID);
					LockmyUC();
				}
				else
				{
					((UCButtonList)myUCButtonList).ibtListInsert();
					HidedTable();
				}
			}
			else
			{
				((UCButtonList)myUCButtonList).ibtListInsert();
				HidedTable();
			}
			#endregion
        }
		#endregion

		#region 客户事件主记录数据绑定
		/// <summary>
		/// Binds the grid to every event of the customer and returns the row count, 0 when the
		/// lookup returns null or conversion fails; callers use that count to choose between
		/// showing the first row and the empty insert state.
		/// </summary>
		private int dgdCustomerEventBind(int nCustomerID)
		{
      int nRecordCount = 0;
			string [] sQueryContent = new string[5];
			string [] sParamName = new String[1];
			string [] sParamValue = new string[1];
            
			sQueryContent[0]="nCustomerEventID";
			sQueryContent[1]="dtEventTime";
			sQueryContent[2]="sEventTypeName";
			sQueryContent[3]="sDescription";
			sQueryContent[4]="dtSystemTime";            

			sParamName[0] = "nCustomerID";
			// Filter values carry their own operator, here "=" followed by the ID, e.g. "=15" for
			// customer 15.
			sParamValue[0]= "=" + nCustomerID.ToString();
			//*************界面参数测试
			TraceDebug.nWriteLog(0,"客户信息(客户事件页面层)","dgdCustomerEventBind(int nCustomerID)","客户事件资料数据绑定:%%%%%%%%%%%%%%%%%%%%%%%%%%%Start");
			TraceDebug.nWriteLog(0,"客户信息(客户事件页面层)","dgdCustomerEventBind(int nCustomerID)客户事件资料数据绑定入口参数字段：",sQueryContent);
			TraceDebug.nWriteLog(0,"客户信息(客户事件页面层)","dgdCustomerEventBind(int nCustomerID)客户事件资料数据绑定入口参数条件名：",sParamName);
			TraceDebug.nWriteLog(0,"客户信息(客户事件页面层)","dgdCustomerEventBind(int nCustomerID)客户事件资料数据绑定入口参数字段条件值：",sParamValue);
			
			//调用BLL层
			CustomerEventsDB objCustomerEvent = new CustomerEventsDB();
			CustomerEventsDetail[] objCustomerEventsDetail = objCustomerEvent.GetCustomerEventsInfo(sQueryContent,sParamName,sParamValue);

			//*************绑定结果测试
			TraceDebug.nWriteLog(0,"客户信息(客户事件页面层)","dgdCustomerEventBind(int nCustomerID)客户事件资料数据绑返回数据：",objCustomerEventsDetail,typeof(CustomerEventsDetail));

			if(objCustomerEventsDetail != null )
			{
				DataTable dt = new DataTable();
				
				//调用ArraryToDataTable将Array转换DataTable
				try
				{
					// If conversion throws, dt stays the empty table created above, so the grid
					// binds no rows and the count returned is 0.
					dt = ArraryToDataTable.rConvertArraryToDataTable(objCustomerEventsDetail,typeof(CustomerEventsDetail));
				}
				catch
				{
					TraceDebug.nWriteLog(0,"客户信息(客户事件页面层)","rConvertArraryToDataTable()","客户事件资料数据绑定:数据转换失败！");
				}

				int nRows = dt.Rows.Count;
                nRecordCount = nRows;

				int nTotalPages;
				int nPageSize = dgdCustomerEvent.PageSize;
				// Ceiling division, e.g. 23 rows at page size 10 gives 2 full pages plus 1, so 3
				// pages; a saved page index of 3 or more is then reset to 0 before binding.
				if(nRows%nPageSize==0)
					nTotalPages = nRows/nPageSize;
				else
					nTotalPages = nRows/nPageSize + 1;
				if(nTotalPages <= dgdCustomerEvent.CurrentPageIndex || dgdCustomerEvent.CurrentPageIndex < 0)
					dgdCustomerEvent.CurrentPageIndex = 0;
				//修正当前数据列表指向记录的索引
                if (dgdCustomerEvent.SelectedIndex == -1 || dgdCustomerEvent.SelectedIndex >= nRows)
                        dgdCustomerEvent.SelectedIndex =0;
                dgdCustomerEvent.DataSource = dt;
                dgdCustomerEvent.DataBind();
                // Selection is forced back to the first row of the current page after every bind,
                // which is why callers read SelectedItem right after calling this.
                dgdCustomerEvent.SelectedIndex = 0;
			}
                        
			TraceDebug.nWriteLog(0,"客户信息(客户事件页面层)","dgdCustomerEventBind(int nCustomerID)","客户事件资料数据绑定:%%%%%%%%%%%%%%%%%%%%%%%%%%%End");
			return nRecordCount;
		}
		#endregion

		#region 列表选择变更，刷新详细资料卡
		/// <summary>
		/// 数据列表点击SELECT 键事件
		/// </summary>
		private void dgdCustomerEvent_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Guards against a cleared selection, where SelectedItem would be null.
			if(dgdCustomerEvent.SelectedIndex == -1) return;
			if(new CheckData().IfStrToInt(dgdCustomerEvent.SelectedItem.Cells[0].Text) == true)
			{
				int nCustomerEventID = int.Parse(dgdCustomerEvent.SelectedItem.Cells[0].Text);	
				DataRefresh(nCustomerEventID);
				LockmyUC();
			}
				
		}
		#endregion

		#region 分页按钮处理
		/// <summary>
		/// 数据列表换页事件
		/// </summary>
		private void dgdCustomerEvent_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{		
			// The new index must be set before rebinding so the bind's page-range check sees it;
			// rebinding then resets the selection to the page's first row, which is what gets
			// loaded.
			dgdCustomerEvent.CurrentPageIndex = e.NewPageIndex;

            if (new CheckData().IfStrToInt(txtnCustomerID.Text) == true)
			{
				int nCustomerID = int.Parse(txtnCustomerID.Text);
				dgdCustomerEventBind(nCustomerID);
			}

			if(new CheckData().IfStrToInt(dgdCustomerEvent.SelectedItem.Cells[0].Text) == true)
			{
				int nCustomerEventID = int.Parse(dgdCustomerEvent.SelectedItem.Cells[0].Text);	
				DataRefresh(nCustomerEventID);
				LockmyUC();
			}
		}
		#endregion

		#region 数据刷新
		/// <summary>
		/// Loads one event by ID into the detail panel and records the ID in txtnCustomerEventID,
		/// so a later Update or Delete acts on it.
		/// </summary>
		public void DataRefresh(int nCustomerEventID)
		{
			string [] sQueryContext = new string[2];
			string [] sParamName = new String[1];
			string [] sParamValue = new string[1];

			sQueryContext[0] = "nID";
			sQueryContext[1] = "sParameterValue";
			sParamName[0] ="sParameterName";
			// The value includes the quotes and operator, selecting runtime parameters whose name
			// equals EventTypeID as the event type choices.
			sParamValue[0]= "='EventTypeID'";

            
			TraceDebug.nWriteLog(0,"客户信息(客户事件页面层)","DataRefresh(int nCustomerEventID)","取客户事件资料:########################Start");
			TraceDebug.nWriteLog(0,"客户信息(客户事件页面层)","DataRefresh(int nCustomerEventID)取客户事件资料入参：nCustomerEventID=",nCustomerEventID.ToString());

			CustomerEventsDB objCustomerEvent = new CustomerEventsDB();
			CustomerEventsDetail objCustomerEventsDetail = objCustomerEvent.GetCustomerEventsInfo(nCustomerEventID);
		
			TraceDebug.nWriteLog(0,"客户信息(客户事件页面层)","DataRefresh(int nCustomerEventID)取客户事件资返回值(^_^)：",objCustomerEventsDetail,typeof(CustomerEventsDetail));

			txtnCustomerEventID.Text = nCustomerEventID.ToString();
			lblProjectName.Text = objCustomerEventsDetail.sProjectName;
            lblHouseName.Text = objCustomerEventsDetail.sHouseName;
            // The event type list is rebuilt on each refresh, so the stored type is selected only
            // after the new items are bound.
            ListDropdownList(ddlEventType,sQueryContext,sParamName,sParamValue);
            ddlSelected(ddlEventType,objCustomerEventsDetail.nEventTypeID.ToString());
            
			// Only the date part is shown, in the server culture's short date form; any time of
			// day in the stored value is dropped here and lost if the record is saved.
			txtdtEventTime.Text = objCustomerEventsDetail.dtEventTime.ToShortDateString();
			txtsDescription.Text = objCustomerEventsDetail.sDescription;
			
			
			TraceDebug.nWriteLog(0,"客户信息(客户事件页面层)","DataRefresh(int nCustomerEventID)","取客户事件资料:########################End");
		}
		#endregion
        
		#region 增加记录页面打开默认值
		/// <summary>
		/// Prepares the panel for a new event: shows it, clears the fields, refills the event types
		/// and defaults the date to today.
		/// </summary>
		public void NewRecord()
		{
			pnlOprateEvents.Visible = true;
            
            
			string [] sQueryContext = new string[2];
			string [] sParamName = new String[1];
			string [] sParamValue = new string[1];

			sQueryContext[0] = "nID";
			sQueryContext[1] = "sParameterValue";
			sParamName[0] ="sParameterName";
			sParamValue[0]= "='EventTypeID'";
            
			//获取项目名称
			int nProjectID = int.Parse(txtnProjectID.Text);
			RealtyProjectsDB objRealtyProjects = new RealtyProjectsDB();
			// The project name comes from the first returned row; the lookup must return at least
			// one row for the current project ID or indexing it throws.
			RealtyProjectsDetail[] objrealtyProjectDetail = objRealtyProjects.GetRealtyProjectsInfo("sProjectName","nProjectID","="+nProjectID.ToString());
            


			// "0" marks the panel as holding no stored event.
			txtnCustomerEventID.Text = "0";
			lblProjectName.Text = objrealtyProjectDetail[0].sProjectName;
			lblHouseName.Text = "" ;
			ListDropdownList(ddlEventType,sQueryContext,sParamName,sParamValue);

			txtdtEventTime.Text = System.DateTime.Now.Date.ToShortDateString();
			txtsDescription.Text = "" ;
			
		}
		#endregion

		#region 按钮页面事件控制
		//增加记录
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The mode is set before the panel is filled so the next Save click inserts.
			txtSaveStatus.Text = "AddNew";
			unLockmyUC();
			NewRecord();
		}
		
		//保存操作
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ButtonSave();
		}
        
		//删除操作
		private void ibtDelete_Click(object sender, ImageClickEventArgs e)
		{
			Delete();
		}
		
		//更改记录
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Reloads the selected row before unlocking so edits start from stored values; the
			// mode becomes Modify even when the ID cell is not numeric, in which case the panel
			// keeps whatever it showed.
			if(new CheckData().IfStrToInt(dgdCustomerEvent.SelectedItem.Cells[0].Text) == true)
			{
				int nCustomerEventID = int.Parse(dgdCustomerEvent.SelectedItem.Cells[0].Text);	
				DataRefresh(nCustomerEventID);
				unLockmyUC();
			}		
			txtSaveStatus.Text = "Modify";
		}

		//取消操作
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// With a selection, the panel is restored to that row (or hidden if its ID cell is not
			// numeric) and the button list refreshed; with none, the button list returns to its
			// insert state.
			if(dgdCustomerEvent.SelectedIndex > -1)
			{
				if(new CheckData().IfStrToInt(dgdCustomerEvent.SelectedItem.Cells[0].Text) == true)
				{
					int nCustomerEventID = int.Parse(dgdCustomerEvent.SelectedItem.Cells[0].Text);	
					DataRefresh(nCustomerEventID);
					LockmyUC();
				}
				else
					HidedTable();
				((UCButtonList)myUCButtonList).ibtListRefresh();
			}
			else
				((UCButtonList)myUCButtonList).ibtListInsert();
		}
		#endregion		

		#region 控件显示状态控制
		/// <summary>
		/// Only direct children of the panel whose runtime type name is exactly TextBox or
		/// DropDownList are changed; nested controls and subclasses with other names are left as
		/// they are.
		/// </summary>
		public  void LockmyUC()
		{
			foreach (Control ctl in pnlOprateEvents.Controls)
			{
				if(ctl.GetType().Name == "TextBox")
					((TextBox)ctl).Enabled = false;
				if(ctl.GetType().Name == "DropDownList")
					((DropDownList)ctl).Enabled = false;
			}
		}

		public void unLockmyUC()
		{
			foreach (Control ctl in pnlOprateEvents.Controls)
			{
				if(ctl.GetType().Name == "TextBox")
					((TextBox)ctl).Enabled = true;
				if(ctl.GetType().Name == "DropDownList")
					((DropDownList)ctl).Enabled = true;
			}
		}

		public void HidedTable()
		{
			pnlOprateEvents.Visible = false;
		}
		#endregion
		#endregion

		#region 数据库操作
		
		#region 注册数据操作
		/// <summary>
		/// Dispatches the Save click by the mode stored in txtSaveStatus.
		/// </summary>
		public void ButtonSave()
		{
			string saveStatus=txtSaveStatus.Text.Trim();
			if(saveStatus == "Modify")
				Update();
			else
				Insert();
		}    
		
		//新增加
		private void Insert()
		{
			// Nothing is saved while any validator on the page, such as the event time range
			// check, fails.
			if(Page.IsValid)
			{
				TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Insert()新增客户事件：","============================Start");
                
				//数据有效性检验
				CheckData objCheckData = new CheckData();

				int nCompanyID = int.Parse(txtnCompanyID.Text);
				int nProjectID = int.Parse(txtnProjectID.Text);
				int nCustomerID = int.Parse(txtnCustomerID.Text);
				
				#region 获取转出信息
				CustomerEventsDetail objCustomerEventDetail = new CustomerEventsDetail();
				objCustomerEventDetail.nCustomerID = nCustomerID;
				objCustomerEventDetail.nProjectID = int.Parse(txtnProjectID.Text);
				// House, club point and club event type are fixed values for events created from
				// this page.
				objCustomerEventDetail.nHouseID = 0;
				objCustomerEventDetail.nClubPoint = 0;
				objCustomerEventDetail.nClubEventTypeID = -1;
				objCustomerEventDetail.nEventTypeID = int.Parse(ddlEventType.SelectedItem.Value);

				// An unparseable date leaves dtEventTime at whatever the new detail object holds
				// by default.
				if(objCheckData.IfStrtoDateTime(txtdtEventTime.Text))
					objCustomerEventDetail.dtEventTime = System.DateTime.Parse(txtdtEventTime.Text);
                
				objCustomerEventDetail.sDescription =txtsDescription.Text;
				// Session must hold nUserID, nCompanyID, nProjectID and sOperatorCode; a missing
				// key makes ToString or int.Parse throw outside the try blocks below.
				objCustomerEventDetail.nUserID = int.Parse(Session["nUserID"].ToString()); 
				#endregion

				#region 获取操作员工信息
				OperatorDetail objOperator = new OperatorDetail();
				objOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());   //操作公司
				objOperator.nOperatorID = int.Parse(Session["nUserID"].ToString()); //操作员工
				objOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());   //操作楼盘
				objOperator.sOperatorCode = Session["sOperatorCode"].ToString();    //操作机器
				objOperator.dtOperatorDate = System.DateTime.Now.Date;  //操作时间
				
				#endregion

				TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Insert()新增客户事件入口参数：(^_^)",objCustomerEventDetail,typeof(CustomerEventsDetail));
				
				int nInsertResult ;
				try
				{
					// A positive result is the new event's ID. The opportunity update is nested so
					// its failure only raises an alert and keeps the insert result, while a throw
					// from the insert itself replaces the result with -31601.
					nInsertResult = new CustomerMng().nInsertCustomerEvent(objCustomerEventDetail,objOperator);
					try
					{
						UpdateOpportunityInfo(objCustomerEventDetail.nCustomerID,objCustomerEventDetail.nProjectID);
					}
					catch
					{
						Response.Write("<script language= javascript>alert('客户事件已保存，机会阶段保存错误！');</script>");
					}
				}
				catch
				{
					nInsertResult = -31601;
				}			
				
				TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Insert()新增客户事件返回参数：(^_^)nInsertResult=",nInsertResult.ToString());
				
				// The grid is rebound first, then the panel shows the new record by the returned
				// ID rather than by grid position.
				if(nInsertResult > 0)
				{
					
					//数据列表绑定
					dgdCustomerEventBind(nCustomerID);
					
					//详细信息刷新
					DataRefresh(nInsertResult);						
				}
				else
				{
					try
					{
						//有错误信息返回
						ErrorInformationsDetail obErrorInformationsDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nInsertResult);
					
						string sClientStartUpScript = "<script language= javascript>alert('操作数据库错误：" + obErrorInformationsDetail.sErrorDescription+ "');</script>";
						Response.Write(sClientStartUpScript);
					}
					catch
					{
						string sClientStartUpScript = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write(sClientStartUpScript);
					}
				}
				#region 界面操作控制
				// Runs on success and failure alike, so the panel is read-only after every save
				// attempt.
				LockmyUC();
				#endregion

				TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Insert()新增客户事件新增客户事件","=================================END");
			}        
		}

        //更新
		private void Update()
		{
			// Updates the event held in txtnCustomerEventID, not the grid selection, and reports
			// success only when the business layer returns 0.
			if(Page.IsValid)
			{
				TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Update()更新客户事件：","============================Start");
				//数据有效性检验
				CheckData objCheckData = new CheckData();

				if(objCheckData.IfStrToInt(txtnCustomerEventID.Text) == true)
				{
					int nCustomerID = int.Parse(txtnCustomerID.Text);
					int nCustomerEventID = int.Parse(txtnCustomerEventID.Text);	
					
					#region 获取转出息

					CustomerEventsDetail objCustomerEventDetail = new CustomerEventsDetail();

					try
					{
						// Starting from the stored record keeps its customer, project and house
						// unchanged; if this lookup throws, the empty object created above is used
						// instead and those fields stay at their defaults.
						objCustomerEventDetail = new CustomerEventsDB().GetCustomerEventsInfo(nCustomerEventID);
						TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","GetCustomerEventsInfo()取客户事件返回值(^_^)：",objCustomerEventDetail,typeof(CustomerEventsDetail));
					}
					catch
					{
						TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","GetCustomerEventsInfo()","取客户事件返回操作错误！");
					}
					
					objCustomerEventDetail.nCustomerEventID = nCustomerEventID;
					objCustomerEventDetail.nEventTypeID = int.Parse(ddlEventType.SelectedItem.Value);
					if(objCheckData.IfStrtoDateTime(txtdtEventTime.Text))
						objCustomerEventDetail.dtEventTime = System.DateTime.Parse(txtdtEventTime.Text);
					objCustomerEventDetail.sDescription =txtsDescription.Text;
					objCustomerEventDetail.nUserID = int.Parse(Session["nUserID"].ToString());
					#endregion

					#region 获取操作员工信息
					OperatorDetail objOperator = new OperatorDetail();
					objOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());   //操作公司
					objOperator.nOperatorID = int.Parse(Session["nUserID"].ToString()); //操作员工
					objOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());   //操作楼盘
					objOperator.sOperatorCode = Session["sOperatorCode"].ToString();    //操作机器
					objOperator.dtOperatorDate = System.DateTime.Now.Date;  //操作时间
					#endregion

					TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Update()更新客户事件入口参数：(^_^)",objCustomerEventDetail,typeof(CustomerEventsDetail));

					int nUpdateResult;
					try
					{
						nUpdateResult = new CustomerMng().nUpdateCustomerEvent(objCustomerEventDetail,objOperator);
						try
						{
							// Customer and project for the phase update come from the loaded
							// record, not from the page's text boxes.
							UpdateOpportunityInfo(objCustomerEventDetail.nCustomerID,objCustomerEventDetail.nProjectID);
						}
						catch
						{
							Response.Write("<script language= javascript>alert('客户事件已保存，机会阶段保存错误！');</script>");
						}
					}
					catch
					{
						// A throw from the update becomes -31602, which then goes through the same
						// error lookup as any other non-zero result.
						nUpdateResult = -31602;
					}

					if(nUpdateResult==0)
					{
						// The panel is refreshed before the grid is rebound, so it keeps showing
						// the edited event even though the rebind moves the grid selection to the
						// first row.
						DataRefresh(nCustomerEventID);						
						dgdCustomerEventBind(nCustomerID);
					}
					else
					{
						try
						{
							//有错误信息返回
							ErrorInformationsDetail obErrorInformationsDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nUpdateResult);
							string sClientStartUpScript = "<script language= javascript>alert('操作数据库错误：" + obErrorInformationsDetail.sErrorDescription+ "');</script>";
							Response.Write(sClientStartUpScript);
						}
						catch
						{
							string sClientStartUpScript = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
							Response.Write(sClientStartUpScript);
						}
					}
				}
				#region 界面操作控制				
				LockmyUC();
				#endregion
				TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Update()更新客户事件","=================================END");
			}
		}

		
		//删除
		public void Delete()
		{
			//数据有效性检验
			if(new CheckData().IfStrToInt(txtnCustomerEventID.Text)==true)
			{
				int nCustomerID = int.Parse(txtnCustomerID.Text);
				int nCustomerEventID = int.Parse(txtnCustomerEventID.Text);	
				int nCompanyID = int.Parse(txtnCompanyID.Text);
				int nProjectID = int.Parse(txtnProjectID.Text);

				#region 获取操作员工信息
				OperatorDetail objOperator = new OperatorDetail();
				objOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());   //操作公司
				objOperator.nOperatorID = int.Parse(Session["nUserID"].ToString()); //操作员工
				objOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());   //操作楼盘
				objOperator.sOperatorCode = Session["sOperatorCode"].ToString();    //操作机器
				objOperator.dtOperatorDate = System.DateTime.Now.Date;  //操作时间
				#endregion

				TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Delete()","****************************Start");
				TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Delete()入口参数","nCustomerID="+nCustomerID.ToString());

				int nDeleteResult;
				try
				{
					nDeleteResult = new CustomerMng().nDeleteCustomerEvent(nCustomerEventID,objOperator);
				}
				catch
				{
					// A throw from the delete is turned into -31603 so it reaches the error lookup
					// below.
					nDeleteResult = -31603;
				}

				TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Delete()返回结果：","nDeleteResult="+nDeleteResult.ToString());

				if(nDeleteResult == 0)
				{
					string sragankUrl = "CustomerEvent.aspx?nCompanyID=" + nCompanyID + "&nProjectID=" + nProjectID + "&nCustomerID=" + nCustomerID + "&nReturnStatus=1";

					// Redirect ends the current response, so on success the closing log entry
					// below is not written.
					Response.Redirect(sragankUrl);
				}
				else
				{
					try
					{
						//有错误信息返回
						ErrorInformationsDetail obErrorInformationsDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nDeleteResult);
					
						string sClientStartUpScript = "<script language= javascript>alert('操作数据库错误：" + obErrorInformationsDetail.sErrorDescription+ "');</script>";
						Response.Write(sClientStartUpScript);
					}
					catch
					{
						string sClientStartUpScript = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write(sClientStartUpScript);
					}
				}
				
				
				TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Delete()","****************************END");
			}

		}

		#endregion
		#endregion

        #region 数据列表绑定方法
        /// <summary>
        /// Binds a dropdown to runtime parameters with nID as value and sParameterValue as text;
        /// both branches give it at least one item, a placeholder with value -1 when no data comes
        /// back.
        /// </summary>
        private void ListDropdownList(DropDownList ddlObject, string [] sQueryContent,string [] sParamName,string [] sParamValue)
		{
			//调用BLL层
			RunTimeParameterDB objRunTimeParameter = new RunTimeParameterDB();
			RunTimeParameterDetail[] objRunTimeParameterDetail = objRunTimeParameter.GetRunTimeParameterInfo(sQueryContent,sParamName,sParamValue);

			//*************数据界面绑定
			if(objRunTimeParameterDetail != null )
			{
				DataTable dt = new DataTable();
				//调用ArraryToDataTable将Array转换DataTable
				dt = ArraryToDataTable.rConvertArraryToDataTable(objRunTimeParameterDetail,typeof(RunTimeParameterDetail));

				// The placeholder keeps the list from being empty, so SelectedItem is not null
				// when Insert or Update reads its value.
				if(dt.Rows.Count == 0)
				{
					DataRow objRow;
					objRow=dt.NewRow();
					objRow["nID"] = "-1";
					objRow["sParameterValue"] = "没有数据";
					dt.Rows.InsertAt(objRow,0);
				}
		
				ddlObject.DataValueField = "nID";
				ddlObject.DataTextField = "sParameterValue";
                        
				ddlObject.DataSource = dt;
				ddlObject.DataBind();
			}
			else
			{
				// A null result has no table to convert, so the two bound columns are built by
				// hand before adding the placeholder row.
				DataTable dt = new DataTable();
				dt.Columns.Add(new DataColumn("nID",typeof(int)));
				dt.Columns.Add(new DataColumn("sParameterValue",typeof(string)));
				DataRow objRow;
				objRow=dt.NewRow();
				objRow["nID"] = "-1";
				objRow["sParameterValue"] = "没有数据";
				dt.Rows.InsertAt(objRow,0);

				ddlObject.DataValueField = "nID";
				ddlObject.DataTextField = "sParameterValue";
                        
				ddlObject.DataSource = dt;
				ddlObject.DataBind();
			}
		}
        
		#region 下拽框依据条件选中
		/// <summary>
		/// Selects the first item whose value equals ID as a string, e.g. "3" matches an item with
		/// value "3"; an empty ID or no match leaves the selection unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			if (ID=="") return ;
			for (int i=0; i<ddlObject.Items.Count;i++)
				if (ID==ddlObject.Items[i].Value.ToString())
				{
					ddlObject.Items[i].Selected=true;
					break;
				}
		}
		#endregion
        #endregion

		#region *********************机会阶段信息
		/// <summary>
		/// Fills the phase list for the current project, then shows the customer's first
		/// opportunity record: its rate times 100 goes to the text box (a stored 0.35 shows as 35)
		/// and its phase is selected.
		/// </summary>
		public void DataRefreshOpportunityInfo()
		{
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			int nProjectID = int.Parse(txtnProjectID.Text);
			ListAllPhaseID(nProjectID);

			CustomerOpportunityPhaseDB objDB = new CustomerOpportunityPhaseDB();
			CustomerOpportunityPhaseDetail[] objCOPDs = objDB.GetCustomerOpportunityPhaseInfo("*","nCustomerID","="+nCustomerID.ToString());
			TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","DataFresh()返回值%%%%%%%:",objCOPDs,typeof(OpportunityPhasesDetail));
			
			if(objCOPDs != null && objCOPDs.Length>0)
			{                
				txtdlSubjectiveRate.Text = (objCOPDs[0].dlSubjectiveRate * 100).ToString();
				for(int i=0; i<ddlPhaseID2.Items.Count; i++)
				{
					// Item values are parsed as integers, so every phase value bound by
					// ListAllPhaseID must be numeric or this throws.
					if(int.Parse(ddlPhaseID2.Items[i].Value) == objCOPDs[0].nOpportunityPhaseID)
					{
						ddlPhaseID2.Items[i].Selected = true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Binds the phase dropdown to the phases of the given project, shown by name with the
		/// phase ID as value.
		/// </summary>
		private void ListAllPhaseID(int nProjectID)
		{
			//设置参数
			string []sQueryContent = new string[3];
			string []sParamName = new string[1];
			string []sParamValue = new string[1];
			sQueryContent[0] = "nOpportunityPhaseID";
			sQueryContent[1] = "sPhaseName";
			sQueryContent[2] = "dlPhaseRate";
			sParamName[0] = "nProjectID";
			sParamValue[0] = "=" + nProjectID.ToString();
			//记录参数
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层",
				"ListAllPhaseID",sQueryContent);
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层",
				"ListAllPhaseID",sParamName);
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层",
				"ListAllPhaseID",sParamValue);
			//调用DB层
			OpportunityPhasesDB objDB = new OpportunityPhasesDB();
			OpportunityPhasesDetail [] objPD = 
				objDB.GetOpportunityPhasesInfo(sQueryContent,sParamName,sParamValue);
			//将结果转换成带表
			DataTable ObjDT = ArraryToDataTable.rConvertArraryToDataTable(
				objPD,typeof(OpportunityPhasesDetail));

			//绑定数据
			ddlPhaseID2.DataTextField = "sPhaseName";
			ddlPhaseID2.DataValueField = "nOpportunityPhaseID";
			ddlPhaseID2.DataSource = ObjDT;
			ddlPhaseID2.DataBind();
		}

		//更新阶段信息
		private void UpdateOpportunityInfo(int nCustomerID, int nProjectID)
		{
			// Writes the customer's opportunity phase and rate from the page; callers wrap it in
			// try so a throw here only produces an alert after the event itself was saved.
			if(Page.IsValid)
			{
				TraceDebug.nWriteLog(3,"客户信息（客户客户机会信息页面层）","Update()更新客户机会信息信息",
					"****************************Start");
				//数据有效性检验
				CheckData objCheckData = new CheckData();

				//获取ID对应的信息
				CustomerOpportunityPhaseDB objDB = new CustomerOpportunityPhaseDB();
				CustomerOpportunityPhaseDetail objCOPD = 
					new CustomerOpportunityPhaseDetail();

				#region 获取输入信息
				CustomerOpportunityPhaseDetail[] objCOPDs = 
					objDB.GetCustomerOpportunityPhaseInfo("*","nCustomerID","="+nCustomerID.ToString());
				TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","GetCustomerOpportunityPhaseInfo()返回值%%%%%%%:",
					objCOPDs,typeof(CustomerOpportunityPhaseDetail));

				// An existing record is updated in place when the lookup returns one; a null
				// result leaves the new empty detail, so only the fields set below carry values.
				if(objCOPDs != null)
					objCOPD = objCOPDs[0];

				objCOPD.nCustomerID = nCustomerID;
				objCOPD.nOperatorID = int.Parse(Session["nUserID"].ToString());
				objCOPD.dtUpdateDate = System.DateTime.Today.Date;
                
				// The box holds a percentage, e.g. "35" is stored as 0.35; text that is not a
				// decimal stores 0.
				if(objCheckData.IfStrToDecimal(txtdlSubjectiveRate.Text))
					objCOPD.dlSubjectiveRate = decimal.Parse(txtdlSubjectiveRate.Text) / 100;
				else
					objCOPD.dlSubjectiveRate = 0;
				// The phase is changed only when an item is selected; otherwise the loaded
				// record's phase is kept.
				if(ddlPhaseID2.SelectedIndex >= 0)
				{
					objCOPD.nOpportunityPhaseID = int.Parse(ddlPhaseID2.SelectedItem.Value);
					objCOPD.sOpportunityPhaseName= ddlPhaseID2.SelectedItem.Text;
				}
				#endregion
				TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：",
					"Update()入口参数$$$$$$$$$$$$$$$:",objCOPD,typeof(ActionProcessesDetail));

				#region 获取操作员工信息
                
				OperatorDetail objOperator = new OperatorDetail();
				objOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());   //操作公司
				objOperator.nOperatorID = int.Parse(Session["nUserID"].ToString()); //操作员工
				objOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());   //操作楼盘
				objOperator.sOperatorCode = Session["sOperatorCode"].ToString();    //操作机器
				objOperator.dtOperatorDate = System.DateTime.Now.Date;  //操作时间
				#endregion

				//8.调用BLL
				OpportunityPhasesMng objOppoMng = new OpportunityPhasesMng();
				// The return value is only logged, so a non-success code here is not shown to the
				// user.
				int nRetValue = 
					objOppoMng.nUpdateCustomerOpportunityPhase(objCOPD,objOperator);
				TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：",
					"Update()&&&&&&&&&&&&&&&","Return: "+nRetValue);
			}
			TraceDebug.nWriteLog(3,"客户信息（客户客户机会信息页面层）","Update()更新客户机会信息信息",
				"****************************End");
		}
		#endregion


	}
}
