/*
 * Shows and edits one customer's graduated-from school, workshop name, profession, headship and
 * work range, where work range lives in a county user control. On first load, GetAndSetParameter
 * reads the company, project and customer IDs from the request or session and stores them in text
 * boxes, and later postbacks read those boxes back. A customer ID above zero loads the record
 * through DataRefresh and locks the panel; otherwise the panel and buttons are hidden. Clicks on
 * the shared button list set txtSaveStatus, which ButtonSave reads to choose Update or Insert;
 * Cancel reloads the record and relocks the panel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Security;
using CALDETEC.Common.Debug;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Include;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// CustomerProfession 的摘要說明。
	/// </summary>
	public class CustomerProfession : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddlProfession;	
		protected System.Web.UI.WebControls.DropDownList ddlHeadShip;
		protected System.Web.UI.WebControls.TextBox txtsGraduatedFrom;
		protected System.Web.UI.WebControls.TextBox txtWorkShopName;
		protected System.Web.UI.WebControls.Panel pnlProfession;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		/// <summary>
		/// These three boxes carry the IDs across postbacks, because Request holds them only on the
		/// first load; DataRefresh and Update parse them with int.Parse, so they must hold
		/// integers.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		/// <summary>
		/// Holds "AddNew" or "Modify" between the button click and the Save click; ButtonSave
		/// treats any other value, including empty, like "AddNew".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;


		protected System.Web.UI.UserControl myUCButtonList;		
		public System.Web.UI.UserControl  UCCounty;	

		/// <summary>
		/// Parameters and dropdown contents are loaded only on the first request and then kept in
		/// view state, so postback handlers work from the control values.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此置放使用者程式碼以初始化網頁
			if(!Page.IsPostBack)
			{
				GetAndSetParameter();
				//改变按钮的图片
				((UCButtonList)myUCButtonList).ChangeImgUrl();																										
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// The button handlers are attached on every request, not only the first, so click events
		/// raised later in the page lifecycle reach this page.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 此為 ASP.NET Web Form 設計工具所需的呼叫。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);

			((UCButtonList)myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			((UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((UCButtonList)myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((UCButtonList)myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
		}

		/// <summary>
		/// 設計工具支援所需的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void GetAndSetParameter()
		{
			int nProjectID,nCompanyID;
			//获取公司ID
			if(Request.Params["nCompanyID"] != null)
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());

			txtnCompanyID.Text = nCompanyID.ToString();

			//获取项目ID
			if ( Request.Params["nProjectID"] != null )
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID = int.Parse(Session["nProjectID"].ToString());

			txtnProjectID.Text = nProjectID.ToString();

			//获取控制参数
			if(Request.Params["nbtlVisible"]!= null && Request.Params["nbtlVisible"].Trim() != "")
			{
				// Any non-blank nbtlVisible hides the button list, and only the value 1 also sets
				// Div1 to height 120; for example, nbtlVisible=2 hides the buttons without
				// resizing, and a non-numeric value throws.
				if(int.Parse(Request.Params["nbtlVisible"]) == 1)
					Div1.Style.Add("height", "120");

				myUCButtonList.Visible = false;
			}

			//根据客户ID判断客户录入方式
			int nTempCustomerID;
			// A missing nCustomerID becomes 0, which later hides both the panel and the buttons
			// through HidedTable.
			if( Request.Params["nCustomerID"] != null )
				nTempCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
			else
				nTempCustomerID = 0;

			txtnCustomerID.Text = nTempCustomerID.ToString();

			if (nTempCustomerID > 0)
			{
				DataRefresh();
				LockmyUC();
			}
			else
				HidedTable();

		}

		/// <summary>
		/// Reads its IDs from the text boxes, so Cancel can call it on a postback; any exception
		/// inside the try is only logged, which leaves the controls with whatever values they
		/// already held.
		/// </summary>
		public void DataRefresh()
		{
			((UCButtonList)myUCButtonList).ibtListUpdate();
			int nTempCustomerID = int.Parse(txtnCustomerID.Text);
			int nCompanyID = int.Parse(txtnCompanyID.Text);

			TraceDebug.nWriteLog(TraceDebug.TraceLevel.TRACE_INFO,"客户信息（客户职业页面层）","DataRefresh()","nCustomerID="+nTempCustomerID.ToString());
			try
			{
				CustomersDetail objCustomers = new CustomersDB().GetCustomersInfo(nTempCustomerID);

				this.txtsGraduatedFrom.Text = objCustomers.sGraduatedFrom;
				this.txtWorkShopName.Text = objCustomers.sWorkshopName;
				// Each list must be bound before ddlSelected runs, because the selection is
				// matched against the bound item values.
				this.ListRunTimeParame(this.ddlProfession, "CompanyWay");
				this.ddlSelected(this.ddlProfession, objCustomers.nProfessionID.ToString());
				this.ListRunTimeParame(this.ddlHeadShip, "HeadShip");
				this.ddlSelected(this.ddlHeadShip, objCustomers.nHeadShipID.ToString());

				// The work range goes to the county control as a string with the "UCCounty_"
				// prefix; Update reads it back with GetCountyValue.
				string sWorkRange=objCustomers.nWorkRange.ToString();
				((PublicPage.County)this.UCCounty).ShowCounty(sWorkRange, "UCCounty_",true);
			} 
			catch 
			{
				TraceDebug.nWriteLog(TraceDebug.TraceLevel.TRACE_INFO,"客户信息（客户职业页面层）","GetCustomersInfo (nCustomerID)","取客户职业数据错误！");
			}

		}

       //显示搜索后的ddl控件
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			// Does a linear search on item Value; clearing SelectedIndex first keeps at most one
			// item selected; an empty ID or no match leaves the current selection as it is.
			int i;
			if(ID!="")
				for(i=0;i< ddlObject.Items.Count;i++)
					if(ID==ddlObject.Items[i].Value.ToString())
				{
					ddlObject.SelectedIndex=-1;
					ddlObject.Items[i].Selected=true;
					break ;
				}
		}
		/// <summary>
		/// Fills a dropdown with the nID values and sParameterCaption texts of the run-time
		/// parameters whose name matches; for example, "HeadShip" gives the condition
		/// "='HeadShip'".
		/// </summary>
		private void ListRunTimeParame(DropDownList ddlObject,string sParameterName)
		{
			//select field
			String[] strField = new String[2];
			strField[0] = "nID";
			strField[1] = "sParameterCaption";
			//select table
			String[] strTable = new String[1];
			strTable[0] = "sParameterName";
			//select condition
			String[] strCondition = new String[1];
			strCondition[0] ="='"+sParameterName+"'";
			TraceDebug.nWriteLog(TraceDebug.TraceLevel.TRACE_INFO,"客户信息（客户资料页面层）","ListRunTimeParame()",strTable);
			TraceDebug.nWriteLog(TraceDebug.TraceLevel.TRACE_INFO,"客户信息（客户资料页面层）","ListRunTimeParame()",strField);
			TraceDebug.nWriteLog(TraceDebug.TraceLevel.TRACE_INFO,"客户信息（客户资料页面层）","ListRunTimeParame()",strCondition);

			RunTimeParameterDetail[] objActivityList = new RunTimeParameterDB().GetRunTimeParameterInfo(strField,strTable,strCondition);
			if (objActivityList != null)
			{
                DataTable dt =ArraryToDataTable.rConvertArraryToDataTable(objActivityList,typeof(RunTimeParameterDetail));
				// An empty result gets one row with nID 0, so the list always has a selectable
				// item and Update's int.Parse of the value still works.
				if(dt.Rows.Count==0)
				{
					DataRow drNew= dt.NewRow();
					drNew["nID"]="0";
					drNew["sParameterCaption"]="没有数据";
					dt.Rows.InsertAt(drNew,0);
				}
				ddlObject.DataTextField="sParameterCaption";
				ddlObject.DataValueField="nID";
				ddlObject.DataSource=dt;
                
				ddlObject.DataBind();


			}
			else
			{
				//构建新的空的Lable的DataTable
				DataTable dtNew = new DataTable();
				dtNew.Columns.Add(new DataColumn("nID", typeof(int)));
				dtNew.Columns.Add(new DataColumn("sParameterCaption", typeof(string)));
				//构建新的空的Lable的DataRow

				DataRow drNew= dtNew.NewRow();
				drNew["nID"]="0";
				drNew["sParameterCaption"]="没有数据";
				dtNew.Rows.InsertAt(drNew,0);
				ddlObject.DataTextField="sParameterCaption";
				ddlObject.DataValueField="nID";
				ddlObject.DataSource=dtNew;
			
				ddlObject.DataBind();


			}
		}

		/// <summary>
		/// Clears only the two text boxes; the dropdowns and the county control keep their current
		/// selections.
		/// </summary>
		public void NewRecord()
		{

			txtsGraduatedFrom.Text         = "";
			txtWorkShopName.Text = "";

		}
	

		//面板的一系列操作

		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtSaveStatus.Text = "AddNew";
			// The panel is unlocked before NewRecord runs, so the cleared boxes can be edited at
			// once.
			unLockmyUC();
			NewRecord();
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ButtonSave();
		}

		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Delete();	
		}

		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			unLockmyUC();

			// "Modify" makes the next Save click go to Update.
			txtSaveStatus.Text = "Modify";
			((UCButtonList)myUCButtonList).ibtListSaveAndCancel();
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Reloads from the database, which throws away unsaved edits, and then relocks the
			// panel.
			DataRefresh();
			LockmyUC();
			((UCButtonList)myUCButtonList).ibtListUpdate();
		}

		//锁定面板
		public void LockmyUC()
		{

			// Types are compared by their exact simple name, so only direct children of
			// pnlProfession of exactly TextBox, DropDownList or Table change, and subclasses or
			// nested controls do not; the county control is locked through its own method.
			foreach( System.Web.UI.Control ctrl in this.pnlProfession.Controls )
			{
				if( ctrl.GetType().Name == "TextBox")
					((System.Web.UI.WebControls.TextBox)ctrl).Enabled = false;
				if(ctrl.GetType().Name	 == "DropDownList")
					((System.Web.UI.WebControls.DropDownList)ctrl).Enabled = false;
				if(ctrl.GetType().Name	 == "Table")
					((System.Web.UI.WebControls.Table)ctrl).Enabled = false;
			}
			((PublicPage.County)this.UCCounty).LockmyUC();
		}

		//解锁面板
		public void unLockmyUC()
		{
			// Mirrors LockmyUC, with the same direct-child and exact-type-name limits.
			foreach( System.Web.UI.Control ctrl in this.pnlProfession.Controls )
			{
				if( ctrl.GetType().Name == "TextBox")
					((System.Web.UI.WebControls.TextBox)ctrl).Enabled = true;
				if(ctrl.GetType().Name	 == "DropDownList")
					((System.Web.UI.WebControls.DropDownList)ctrl).Enabled = true;
				if(ctrl.GetType().Name	 == "Table")
					((System.Web.UI.WebControls.Table)ctrl).Enabled = true;
			}
			((PublicPage.County)this.UCCounty).unLockmyUC();


		}

		private void HidedTable()
		{
			// Used when no customer ID was given; hiding the buttons as well means no edit can
			// start.
			pnlProfession.Visible = false;
			myUCButtonList.Visible = false;
		}


		//保存
		public void ButtonSave()
		{
			// The value is trimmed, so only an exact "Modify" takes the update path.
			string sSaveStatus = txtSaveStatus.Text.Trim();
			if(sSaveStatus == "Modify") //当txtSaveStatus为Modify的时候，更新
			{
				//调用更新函数
				Update();
			}
			else
			{//否则插入
				//调用插入函数
				Insert();
			}
		}

		private void Insert()
		{

		}

		/// <summary>
		/// The page only runs when the validators pass; the customer is fetched again so that
		/// fields not shown here keep their stored values and only the five edited fields are
		/// overwritten.
		/// </summary>
		private void Update()
		{
			//检测页面有效性
			if( Page.IsValid ) 
			{
				int nTempCustomerID = int.Parse(txtnCustomerID.Text);
				int nCompanyID = int.Parse(txtnCompanyID.Text);
				int nProjectID = int.Parse(txtnProjectID.Text);

				TraceDebug.nWriteLog(TraceDebug.TraceLevel.TRACE_INFO,"客户信息（客户职业页面层）","Update()更新职业信息","****************************Start");
				TraceDebug.nWriteLog(TraceDebug.TraceLevel.TRACE_INFO,"客户信息（客户职业页面层）","DataRefresh()","nCustomerID="+nTempCustomerID.ToString());
				CustomersDetail objCustomers;
				try
				{
					objCustomers = new CustomersDB().GetCustomersInfo(nTempCustomerID);
				} 
				catch 
				{ 
					TraceDebug.nWriteLog(TraceDebug.TraceLevel.TRACE_INFO,"客户信息（客户职业页面层）","GetCustomersInfo (nCustomerID)","没有取得职业数据！");
					// A failed fetch leaves objCustomers null, and the save is then skipped with
					// only the log entry.
					objCustomers = null;
				}
	
				if (objCustomers != null)
				{
					objCustomers.sGraduatedFrom = this.txtsGraduatedFrom.Text;
					objCustomers.sWorkshopName = this.txtWorkShopName.Text;
					//获取客户职业
					objCustomers.nProfessionID = int.Parse(ddlProfession.SelectedItem.Value);
					//获取决策等级
					objCustomers.nHeadShipID = int.Parse(ddlHeadShip.SelectedItem.Value);
					//获取主营业务
					objCustomers.nWorkRange = int.Parse(((PublicPage.County)this.UCCounty).GetCountyValue());

					//构建操作员结构体
					OperatorDetail objOperator = new OperatorDetail();
					// The operator comes from the session, not from the text boxes, so nCompanyID,
					// nUserID, nProjectID and sOperatorCode must all be in the session; the date
					// keeps no time part.
					objOperator.nCompanyID       = int.Parse(Session["nCompanyID"].ToString());
					objOperator.nOperatorID      = int.Parse(Session["nUserID"].ToString());
					objOperator.nProjectID       = int.Parse(Session["nProjectID"].ToString());
					objOperator.sOperatorCode    = Session["sOperatorCode"].ToString();
					objOperator.dtOperatorDate   = System.DateTime.Now.Date;
					TraceDebug.nWriteLog(TraceDebug.TraceLevel.TRACE_INFO,"客户信息（客户职业页面层）","Update()更新操作入口参数值：",objCustomers,typeof(CustomersDetail));
					//实例化企业信息管理的对象（web上的类要调用业务逻辑层的类）
					int nReturnValue;
					// The history row is written before the update; an exception in either call
					// sets the fixed nonzero code, which sends control to the error branch.
					try 
					{   
						//保存历史数据
						new CustomerMng().nInsertCustomerHistory(objCustomers,int.Parse(Session["nUserID"].ToString()));
						//应用企业信息管理对相应方法Update()
						nReturnValue = new CustomerMng().nUpdateCustomer(objCustomers,objOperator);
					} 
					catch 
					{
							//构建一个标记数检测数据实体和业务逻辑的链接是否正常
							nReturnValue = -31602;
					}

					TraceDebug.nWriteLog(TraceDebug.TraceLevel.TRACE_INFO,"客户信息（客户职业页面层）","Update()更新操作返回值：",nReturnValue.ToString());
					//根据不同的返回值做相应的操作
					if (nReturnValue == 0)
					{
						//nTemplateID为重载打开窗口用字段主要用于该页的返回值
						String strURL ="../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID="+nCompanyID.ToString()+"||nProjectID="+nProjectID.ToString()+"||nCustomerID="+nTempCustomerID.ToString() + "||nReturnStatus=5";
						// The parameters are joined with "||" rather than "&" so they stay inside
						// the one ReturnUrl value; company 3, project 7 and customer 12 give
						// "...nCompanyID=3||nProjectID=7||nCustomerID=12||nReturnStatus=5".
						if (Request.Params["nTemplateID"] != null  && Request.Params["nTemplateID"].ToString() != "")
							strURL = strURL + "||nTemplateID=" + Request.Params["nTemplateID"].ToString();						
						// Response.Redirect ends the response by default, so on success the lines
						// after it do not run.
						Response.Redirect(strURL);
					}
					else
					{
						try
						{
							// A nonzero return code is looked up for its description and shown in
							// an alert; if the lookup fails, a generic alert is written instead.
							ErrorInformationsDetail objError = new ErrorInformationsDB().GetErrorInformationsInfo(nReturnValue);
							String strScript;
							strScript ="<script language= javascript>alert('操作数据库错误：" + objError.sErrorDescription +"');</script>";
							Response.Write(strScript);
						} 
						catch 
						{
							String strScript;
							strScript ="<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
							Response.Write(strScript);
						}
					}
					((UCButtonList)myUCButtonList).ibtListUpdate();
					TraceDebug.nWriteLog(TraceDebug.TraceLevel.TRACE_INFO,"客户信息（客户职业页面层）","Update()更新职业信息","****************************End");
				}
			}
	
		}

		

		public void Delete()
		{
		
		}

	
	}
}
