/*
 * Shows one customer's contact persons in a paged grid and edits the selected person in a panel
 * below it, using the insert, save, delete, cancel and update buttons of a shared button-list user
 * control. On the first request, the company, project and customer IDs are read from the query
 * string or the session into hidden text boxes. Then the certification drop-down is filled and the
 * grid is bound, which also loads the first row into the panel. On later postbacks the page
 * depends on that hidden state. txtSaveStatus tells the save button whether to insert or update,
 * and txtnCustomerRelationID holds the ID of the person being edited. The usual sequence is Insert
 * or Update (which unlocks the panel), then Save or Cancel (which locks it again).
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// Page class that inherits PageBase; every data change reloads the grid through
	/// dgdRelationBind so the grid, the leader drop-down and the panel stay consistent.
	/// </summary>
	public class CompanyStructure :  CALDETEC.Web.PageBase
	{
		/// <summary>
		/// Grid of contact persons; cell 0 of each row holds the person's ID as text, and every
		/// handler parses it from there before loading details.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdRelation;
		protected System.Web.UI.WebControls.Panel pnlListEvents;
		protected System.Web.UI.WebControls.TextBox txtRelationName;
		protected System.Web.UI.WebControls.RadioButtonList rblRelationSex;
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName;
		protected System.Web.UI.WebControls.TextBox txtCertificationNo;
		protected System.Web.UI.WebControls.TextBox txtRelationMobile;
		protected System.Web.UI.WebControls.TextBox txtRelationFirstTelephone;
		protected System.Web.UI.WebControls.TextBox txtRelationFax;
		protected System.Web.UI.WebControls.TextBox txtRelationTelephone;
		protected System.Web.UI.WebControls.Label lblRelationLeaderID;
		protected System.Web.UI.WebControls.DropDownList ddlRelationLeaderID;
		protected System.Web.UI.WebControls.TextBox txtRelationEmail;
		protected System.Web.UI.WebControls.TextBox txtRelationRemark;
		/// <summary>
		/// The hidden text boxes below carry IDs and the save mode across postbacks, because the
		/// page only reads the query string and session on the first request.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		protected System.Web.UI.WebControls.Panel pnlOprateEvents;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		/// <summary>
		/// ID of the person shown in the panel; Update and Delete act only when this parses as an
		/// integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCustomerRelationID;
		protected System.Web.UI.WebControls.TextBox txtHeadShip;
		/// <summary>
		/// Declared as a plain UserControl, so it is cast to UCButtonList each time its buttons or
		/// mode methods are used.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;
	
		/// <summary>
		/// Runs only on the first request; on postbacks the control values come back from view
		/// state and the button handlers do the work.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ChangeImgUrl();
				// Must run before any button handler, because it fills the hidden ID boxes that
				// the handlers parse.
				GetAndSetParameter();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Button handlers are attached on every request, not only the first, so that postback
		/// clicks from the user control reach this page.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			// InitializeComponent 方法，而不是他是 OnInit 方法中修改
			// 代码。
			//
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this.Page);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);


		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdRelation.SelectedIndexChanged += new System.EventHandler(this.dgdRelation_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 赋值项目，客户，公司
		/// </summary>
		private void GetAndSetParameter()
		{
			// The query string takes priority over the session; int.Parse throws if the value is
			// not numeric or if the session key is missing.
			int nprojectID;
			int ncompanyID;
			
			//获取公司ID
			if(Request.Params["nCompanyID"] != null)
				ncompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				ncompanyID = int.Parse(Session["nCompanyID"].ToString());
			txtnCompanyID.Text = ncompanyID.ToString();

			//获取项目ID
			if(Request.Params["nProjectID"] != null)
				nprojectID = int.Parse(Request.Params["nProjectID"].ToString());
			else
				nprojectID =  int.Parse(Session["nProjectID"].ToString());
			txtnProjectID.Text = nprojectID.ToString();

			//获取客户ID
			int ncustomerID;
			// With no customer in the query string, the ID becomes 0, and the grid is queried with
			// the condition "=0".
			if(Request.Params["nCustomerID"] != null)
				ncustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
			else
				ncustomerID = 0;
			txtnCustomerID.Text = ncustomerID.ToString();

			// Any non-blank value hides the button list; only the value 1 also sets Div1's height
			// to 120. For example, "2" hides the buttons but leaves the height as it is, and a
			// non-numeric value makes int.Parse throw.
			if(Request.Params["nbtlVisible"] != null && Request.Params["nbtlVisible"].Trim() != "")//隐藏工具按钮并增大页面
			{
				if(int.Parse(Request.Params["nbtlVisible"]) == 1)
					this.Div1.Style.Add("height","120");
				myUCButtonList.Visible = false;
			}
			
			//赋值下拉菜单
			ListRunTimeParame(ddlCertificationName,"Certification");

			//绑定关系人,和给相应DataGrid赋值
			if(this.dgdRelationBind(ncustomerID) >  0)
			{
				// dgdRelationBind has already selected the first row, so this loads that row again
				// and locks the panel for read-only viewing.
				if(new CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text.ToString()))
				{
					int nCustomerRelationID = int.Parse(dgdRelation.SelectedItem.Cells[0].Text.ToString());
					DataRefresh(nCustomerRelationID);
					LockmyUC();
				}
				else
				{
					((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
					HidedTable();
				}
			}
			else
			{
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
				HidedTable();
			}
	
		}
		/// <summary>
		/// 绑定关系人
		/// </summary>
		/// <param name="nCustomerID">客户ID</param>
		/// <returns>关系人数量</returns>
		private int dgdRelationBind(int nCustomerID)
		{
			// Stays 0 when the data layer returns null, which the caller treats as "no persons".
			int nCount = 0;

			// Column names requested from the data layer; they must match the grid's bound columns
			// and the CustomerRelationDetail properties.
			string[] sQueryContent = new string[6];
			sQueryContent[0] = "sRelationName";
			sQueryContent[1] = "sRelationFirstTelephone";
			sQueryContent[2] = "nRelationLeaderID";
			sQueryContent[3] = "sRelationLeaderName";
			sQueryContent[4] = "nRelationID";
			sQueryContent[5] = "sRelationHeadshipName";

			string[] sParamName = new string[1];
			sParamName[0] = "nCustomerID";

			string[] sParamValue = new string[1];
			// The condition value carries its own operator and pairs by index with sParamName; for
			// example, customer 15 gives the pair nCustomerID and "=15".
			sParamValue[0] = "="+nCustomerID.ToString();

			TraceDebug.nWriteLog(0, "客户信息(客户关系人页面层)", "dgdRelationBind(int nCustomerID)" , "客户关系人资料数据绑定:%%%%%%%%%%%%%%%%%%%%%%%%%%%Start");
			TraceDebug.nWriteLog(0, "客户信息(客户关系人页面层)", "dgdRelationBind(int nCustomerID)客户关系人资料数据绑定入口参数字段：" , sQueryContent);
			TraceDebug.nWriteLog(0, "客户信息(客户关系人页面层)", "dgdRelationBind(int nCustomerID)客户关系人资料数据绑定入口参数条件名：" , sParamName);
			TraceDebug.nWriteLog(0, "客户信息(客户关系人页面层)", "dgdRelationBind(int nCustomerID)客户关系人资料数据绑定入口参数字段条件值：" , sParamValue);

			CustomerRelationDB customerRelationDB = new CustomerRelationDB();
			CustomerRelationDetail[] aryCustomerRelationDetails = customerRelationDB.GetCustomerRelationInfo(sQueryContent,sParamName,sParamValue);
			TraceDebug.nWriteLog(0, "客户信息(客户关系人页面层)", "dgdRelationBind(int nCustomerID)客户关系人资料数据绑返回数据：" , aryCustomerRelationDetails , typeof(CustomerRelationDetail));

			DataTable dtCustomerRelation = new DataTable();
			// A null result skips conversion and paging, so the grid is bound to an empty table
			// with no columns.
			if(aryCustomerRelationDetails != null)
			{
				try
				{
					// If conversion fails, the error is logged and swallowed; the table stays
					// empty and the method returns 0.
					dtCustomerRelation = ArraryToDataTable.rConvertArraryToDataTable(aryCustomerRelationDetails, typeof(CustomerRelationDetail) );
				}
				catch
				{
					TraceDebug.nWriteLog(0, "客户信息(客户关系人页面层)", "rConvertArraryToDataTable()" , "客户关系人资料数据绑定:数据转换失败！");
				}

				int nRecsCount = dtCustomerRelation.Rows.Count;
				nCount = nRecsCount;
				int PageSize = dgdRelation.PageSize;
				int PageCount;
				// Ceiling division. For example, 23 rows with PageSize 10 gives 23 % 10 = 3, so
				// PageCount = 2 + 1 = 3; 20 rows gives exactly 2.
				if(nRecsCount%PageSize==0)
					PageCount=nRecsCount/PageSize;
				else
					PageCount=nRecsCount/PageSize+1;

				// Resets an out-of-range page to the first page. For example, after deletes shrink
				// 3 pages to 2, a CurrentPageIndex of 2 becomes 0, so DataBind does not fail on a
				// missing page.
				if(PageCount <= dgdRelation.CurrentPageIndex || dgdRelation.CurrentPageIndex < 0)
					dgdRelation.CurrentPageIndex = 0;

				//SelectedIndex是从0开始
				if(dgdRelation.SelectedIndex == -1 || dgdRelation.SelectedIndex >= nRecsCount)
					dgdRelation.SelectedIndex = 0;
				// This unconditional assignment means the selection always ends at the first row
				// of the page, whatever the check above chose.
				dgdRelation.SelectedIndex = 0;

				//绑定人的下拉
				ddlRelationLeaderID.DataSource = dtCustomerRelation;
				// The leader list is bound to the same person rows, so a person's leader is picked
				// from the other contact persons of the same customer.
				ddlRelationLeaderID.DataBind();
			}
			//绑定DataGrid
			dgdRelation.DataSource = dtCustomerRelation;
			dgdRelation.DataBind();

			// Adds a placeholder with value "0" at the top after binding; a person whose
			// nRelationLeaderID is 0 then shows this entry through ddlSelected.
			ddlRelationLeaderID.Items.Insert(0, new ListItem(" - -", "0"));

			// Loads the first row of the current page into the panel and records its ID; with no
			// rows, it blanks the panel's text boxes instead.
			if((dgdRelation != null) && (dgdRelation.Items.Count > 0))
			{
				dgdRelation.SelectedIndex = 0;
				if(new CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text.ToString()))
				{
					int nCustomerRelationID = int.Parse(dgdRelation.SelectedItem.Cells[0].Text.ToString());
					DataRefresh(nCustomerRelationID);
					this.txtnCustomerRelationID.Text = nCustomerRelationID.ToString();
				}
			}
			else
				unClearUC();

			TraceDebug.nWriteLog(0, "客户信息(客户关系人页面层)", "dgdRelationBind(int nCustomerID)" , "客户关系人资料数据绑定:%%%%%%%%%%%%%%%%%%%%%%%%%%%End");

			// Returns the total row count across all pages, not just the rows shown on the current
			// page.
			return nCount;
		}

		/// <summary>
		/// 关系人选择事件
		/// </summary>
		private void dgdRelation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// -1 means no row is selected, and SelectedItem would then be null.
			if(dgdRelation.SelectedIndex == -1) return;
			if(new CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text.ToString()))
			{
				int nCustomerRelationID = int.Parse(dgdRelation.SelectedItem.Cells[0].Text.ToString());
				this.txtnCustomerRelationID.Text = nCustomerRelationID.ToString();
				DataRefresh(nCustomerRelationID);
				LockmyUC();
			}
		}
		/// <summary>
		/// 关系人页面切换事件
		/// </summary>
		private void dgdRelation_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// A DataGrid only shows the new page after it is rebound, so the page index is set
			// first and the grid is then rebound.
			dgdRelation.CurrentPageIndex = e.NewPageIndex;
			if(new CheckData().IfStrToInt(this.txtnCustomerID.Text))
			{
				int ncustomerID = int.Parse(this.txtnCustomerID.Text);
				dgdRelationBind(ncustomerID);
			}
			// After the rebind, SelectedItem is the first row of the new page, so that row is
			// loaded and locked.
			if(new CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text.ToString()))
			{
				int nCustomerRelationID = int.Parse(dgdRelation.SelectedItem.Cells[0].Text.ToString());
				DataRefresh(nCustomerRelationID);
				LockmyUC();
			}
		}

		/// <summary>
		/// 根据客户ID,刷新关系人资料
		/// </summary>
		/// <param name="nCustomerRelationID">客户关系人ID</param>
		public void DataRefresh(int nCustomerRelationID)
		{
			// Loads one person by ID; if the result is null, the panel keeps whatever values it
			// already had.
			CustomerRelationDB customerRelationDB = new CustomerRelationDB();
			CustomerRelationDetail customerRelationDetail = customerRelationDB.GetCustomerRelationInfo(nCustomerRelationID);
			TraceDebug.nWriteLog(0, "客户信息(客户关系人页面层)", "DataRefresh(int nCustomerRelationID)取客户关系人资返回值(^_^)：" , customerRelationDetail , typeof(CustomerRelationDetail));

			if(customerRelationDetail != null)
			{
				txtRelationTelephone.Text = customerRelationDetail.sRelationTelephone;
				txtRelationRemark.Text = customerRelationDetail.sRelationRemark;
				txtRelationName.Text = customerRelationDetail.sRelationName;
				txtRelationMobile.Text = customerRelationDetail.sRelationMobile;
				txtRelationFirstTelephone.Text = customerRelationDetail.sRelationFirstTelephone;
				txtRelationFax.Text = customerRelationDetail.sRelationFax;
				txtRelationEmail.Text = customerRelationDetail.sRelationEmail;
				txtCertificationNo.Text = customerRelationDetail.sRelationCertificateNo;
				txtHeadShip.Text = customerRelationDetail.sRelationHeadshipName;


				// The leader ID is converted to a string so it can match the drop-down item
				// values; if no item matches, ddlSelected leaves the previous selection in place.
				ddlSelected(ddlRelationLeaderID, customerRelationDetail.nRelationLeaderID.ToString());
				ddlSelected(ddlCertificationName, customerRelationDetail.sRelationCertificateName);
				rblSelected(rblRelationSex, customerRelationDetail.sRelationSex);
			}
			TraceDebug.nWriteLog(0, "客户信息(客户关系人页面层)", "DataRefresh(int nCustomerRelationID)" , "取客户关系人资料:########################End");
		}

		/// <summary>
		/// 新增客户记录
		/// </summary>
		public void NewRecord()
		{
			// Shows the panel and blanks its text boxes; the drop-downs and the sex option keep
			// their current selections as defaults.
			this.pnlOprateEvents.Visible = true;
			unClearUC();	
		}

		#region 控制条button事件
		/// <summary>
		/// 输入
		/// </summary>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// ButtonSave treats any value other than "Modify" as an insert; this label only makes
			// that intent explicit.
			this.txtSaveStatus.Text = "AddNew";
			unLockmyUC();
			this.NewRecord();
		}
		/// <summary>
		/// 保存
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// Save and then rebind; any exception, including a failing int.Parse of the hidden
				// customer ID, ends in a generic alert written into the response.
				this.ButtonSave();
				int nCustomerID = int.Parse(txtnCustomerID.Text);
				dgdRelationBind(nCustomerID);
			}
			catch
			{
				string sScript = "<script language= javascript>alert('操作错误!');</script>";
				Response.Write(sScript);
			}
		}
		/// <summary>
		/// 删除
		/// </summary>
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// Same pattern as save: delete, rebind, and on any exception write a generic
				// alert.
				Delete();
				int nCustomerID = int.Parse(txtnCustomerID.Text);
				dgdRelationBind(nCustomerID);
			}
			catch
			{
				string sScript = "<script language= javascript>alert('操作错误!');</script>";
				Response.Write(sScript);
			}
		}
		/// <summary>
		/// 修改
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Reloads the selected row from the database before unlocking, so the panel shows
			// stored values rather than edits left over from a previous step.
			if(new CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text.ToString()))
			{
				int nCustomerRelationID = int.Parse(dgdRelation.SelectedItem.Cells[0].Text.ToString());
				DataRefresh(nCustomerRelationID);
				unLockmyUC();
			}
			// The mode is set to Modify even when cell 0 does not parse, so the next save goes to
			// Update, which then checks the hidden ID itself.
			txtSaveStatus.Text = "Modify";
		}
		/// <summary>
		/// 取消按钮
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// With a selected row, its stored data is restored and locked, and the button list
			// returns to refresh mode; otherwise the button list falls back to insert mode.
			if((dgdRelation.SelectedIndex > -1) && (dgdRelation.Items.Count > 0))
			{
				if(new CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text.ToString()))
				{
					int nCustomerRelationID = int.Parse(dgdRelation.SelectedItem.Cells[0].Text.ToString());
					DataRefresh(nCustomerRelationID);
					LockmyUC();
				}
				else HidedTable();
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
			}
			else
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
		}
		#endregion

		#region 界面控制
		/// <summary>
		/// 锁住UC中的操作区
		/// </summary>
		public void LockmyUC()
		{
			// Checks only the panel's direct children, and only by exact runtime type name, so
			// controls nested in other containers or subclasses of these types are not changed.
			foreach(System.Web.UI.Control ctlTemp in this.pnlOprateEvents.Controls)
			{
				if(ctlTemp.GetType().Name == "TextBox") ((System.Web.UI.WebControls.TextBox)ctlTemp).Enabled = false;
				if(ctlTemp.GetType().Name == "DropDownList") ((System.Web.UI.WebControls.DropDownList)ctlTemp).Enabled = false;
				if(ctlTemp.GetType().Name == "RadioButtonList") ((System.Web.UI.WebControls.RadioButtonList)ctlTemp).Enabled = false;
			}
		}
		/// <summary>
		/// 解锁UC中的操作区
		/// </summary>
		public void unLockmyUC()
		{
			foreach(System.Web.UI.Control ctlTemp in this.pnlOprateEvents.Controls)
			{
				if(ctlTemp.GetType().Name == "TextBox") ((System.Web.UI.WebControls.TextBox)ctlTemp).Enabled = true;
				if(ctlTemp.GetType().Name == "DropDownList") ((System.Web.UI.WebControls.DropDownList)ctlTemp).Enabled = true;
				if(ctlTemp.GetType().Name == "RadioButtonList") ((System.Web.UI.WebControls.RadioButtonList)ctlTemp).Enabled = true;
			}
		}
		/// <summary>
		/// 隐藏客户资料层表格
		/// </summary>
		public void HidedTable()
		{
			this.pnlOprateEvents.Visible = false;
		}
		#endregion

		/// <summary>
		/// 保存按钮：新增或修改关系人
		/// </summary>
		public void ButtonSave()
		{
			// The value is trimmed so that stray whitespace in the hidden box does not turn an
			// update into an insert.
			string sSaveStatus = this.txtSaveStatus.Text.Trim();
			if (sSaveStatus == "Modify")
				Update();
			else
				Insert();
		}
		/// <summary>
		/// 新增客户关系人
		/// </summary>
		private void Insert()
		{
			// If validators fail, the method returns before the final LockmyUC, so the panel stays
			// editable for the user to correct the input.
			if(!this.Page.IsValid) return;
			TraceDebug.nWriteLog(3, "客户信息（客户关系人页面层）", "Insert()新增客户关系人：", "============================Start");

			CheckData check = new CheckData();

			int nCompanyID = int.Parse(this.txtnCompanyID.Text);
			int nProjectID = int.Parse(this.txtnProjectID.Text);
			int nCustomerID = int.Parse(this.txtnCustomerID.Text);

			CustomerRelationDetail customerRelationInfo = new CustomerRelationDetail();

			//新增关系人
			customerRelationInfo.nCustomerID = nCustomerID;
			customerRelationInfo.nEntityTypeID = 2;//客户
			// Choosing the " - -" placeholder stores 0 as the leader.
			customerRelationInfo.nRelationLeaderID = int.Parse(ddlRelationLeaderID.SelectedItem.Value);
			customerRelationInfo.sRelationCertificateName = ddlCertificationName.SelectedItem.Value;
			customerRelationInfo.sRelationTelephone = txtRelationTelephone.Text;
			customerRelationInfo.sRelationRemark = txtRelationRemark.Text;
			customerRelationInfo.sRelationName = txtRelationName.Text;
			customerRelationInfo.sRelationMobile = txtRelationMobile.Text;
			customerRelationInfo.sRelationFirstTelephone = txtRelationFirstTelephone.Text;
			customerRelationInfo.sRelationFax = txtRelationFax.Text;
			customerRelationInfo.sRelationEmail = txtRelationEmail.Text;
			customerRelationInfo.sRelationCertificateNo = txtCertificationNo.Text;
			customerRelationInfo.sRelationSex = rblRelationSex.SelectedItem.Value;
			customerRelationInfo.sRelationHeadshipName = txtHeadShip.Text;

			//Operator Info
			OperatorDetail operatorInfo = new OperatorDetail();
			// The operator details come from the session, not from the hidden boxes; the date is
			// today's date with no time part.
			operatorInfo.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			operatorInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
			operatorInfo.nProjectID = int.Parse(Session["nProjectID"].ToString());
			operatorInfo.sOperatorCode = Session["sOperatorCode"].ToString();
			operatorInfo.dtOperatorDate = DateTime.Now.Date;

			TraceDebug.nWriteLog(3, "客户信息（客户关系人页面层）", "Insert()新增客户关系人入口参数：(^_^)", customerRelationInfo , typeof(CustomerRelationDetail));
			CustomerRelationMng customerRelationMng = new CustomerRelationMng();
			int nInsertResult;//返回值(insert (>0) is RelationID)
			try
			{
				nInsertResult = customerRelationMng.nInsertCustomerRelation(customerRelationInfo,operatorInfo);
			}
			catch
			{
				// A thrown exception is mapped to a fixed negative code, so it follows the same
				// error-table lookup as a failure returned by the call.
				nInsertResult = -31601;
			}
			TraceDebug.nWriteLog(3, "客户信息（客户关系人页面层）", "Insert()新增客户关系人返回参数：(^_^)nInsertResult=", nInsertResult.ToString());

			// DataRefresh runs after the rebind so the panel shows the new record instead of the
			// first grid row that the rebind loaded.
			if(nInsertResult > 0)//修复时刷新
			{
				dgdRelationBind(nCustomerID);
				this.DataRefresh(nInsertResult);
			}
			else//错误提示
			{
				// The error text is looked up by the result code; if the lookup itself throws, a
				// fixed alert is shown instead.
				try
				{
					ErrorInformationsDB errorInformationDB = new ErrorInformationsDB();
					ErrorInformationsDetail errorInfo = errorInformationDB.GetErrorInformationsInfo(nInsertResult);
					string sScript = "<script language= javascript>alert('操作数据库错误："+errorInfo.sErrorDescription+"');</script>";
					Response.Write(sScript);
				}
				catch
				{
					string sScript = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
					Response.Write(sScript);
				}
			}

			// The panel is locked whether the insert succeeded or failed.
			this.LockmyUC();

			TraceDebug.nWriteLog(3, "客户信息（客户关系人页面层）", "Insert()新增客户关系人新增客户关系人", "=================================END");
			
		}
		/// <summary>
		/// 修改客户关系人
		/// </summary>
		private void Update()
		{
			if(!this.Page.IsValid) return;

			TraceDebug.nWriteLog(3, "客户信息（客户关系人页面层）", "Update()更新客户关系人：", "============================Start");

			CheckData check = new CheckData();
			
			// If no valid person ID is held, nothing is saved and the method only locks the panel.
			if(check.IfStrToInt(txtnCustomerRelationID.Text))
			{
				int nCustomerID = int.Parse(txtnCustomerID.Text);
				int nCustomerRelationID = int.Parse(txtnCustomerRelationID.Text);
				CustomerRelationDetail customerRelationDetail = new CustomerRelationDetail();
				// The stored record is fetched first so that fields not on the form keep their
				// values; if the fetch throws, the freshly constructed detail is used instead.
				try
				{
					CustomerRelationDB customerRelationDB = new CustomerRelationDB();
					customerRelationDetail = customerRelationDB.GetCustomerRelationInfo(nCustomerRelationID);
					TraceDebug.nWriteLog(3, "客户信息（客户关系人页面层）", "GetCustomerRelationsInfo()取客户关系人返回值(^_^)：" , customerRelationDetail , typeof(CustomerRelationDetail));
				}
				catch
				{
					TraceDebug.nWriteLog(3, "客户信息（客户关系人页面层）", "GetCustomerRelationInfo()" , "取客户关系人返回操作错误！");
				}

				customerRelationDetail.nRelationLeaderID = int.Parse(ddlRelationLeaderID.SelectedItem.Value);
				customerRelationDetail.sRelationCertificateName = ddlCertificationName.SelectedItem.Value;
				customerRelationDetail.sRelationTelephone = txtRelationTelephone.Text;
				customerRelationDetail.sRelationRemark = txtRelationRemark.Text;
				customerRelationDetail.sRelationName = txtRelationName.Text;
				customerRelationDetail.sRelationMobile = txtRelationMobile.Text;
				customerRelationDetail.sRelationFirstTelephone = txtRelationFirstTelephone.Text;
				customerRelationDetail.sRelationFax = txtRelationFax.Text;
				customerRelationDetail.sRelationEmail = txtRelationEmail.Text;
				customerRelationDetail.sRelationCertificateNo = txtCertificationNo.Text;
				customerRelationDetail.sRelationSex = rblRelationSex.SelectedItem.Value;
				customerRelationDetail.sRelationHeadshipName = txtHeadShip.Text;

				//操作员权限信息
				OperatorDetail operatorInfo = new OperatorDetail();
				operatorInfo.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				operatorInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
				operatorInfo.nProjectID = int.Parse(Session["nProjectID"].ToString());
				operatorInfo.sOperatorCode = Session["sOperatorCode"].ToString();
				operatorInfo.dtOperatorDate = DateTime.Now.Date;

				TraceDebug.nWriteLog(3, "客户信息（客户关系人页面层）", "Update()更新客户关系人入口参数：(^_^)", customerRelationDetail , typeof(CustomerRelationDetail));


				CustomerRelationMng customerRelationMng = new CustomerRelationMng();
				//更新函数返回值
				int nUpdateResult;
				try
				{
					nUpdateResult = customerRelationMng.nUpdateCustomerRelation(customerRelationDetail, operatorInfo);
				}
				catch
				{
					nUpdateResult = -31602;
				}
				
				// For update, success is 0, unlike insert, which returns the new positive ID.
				if(nUpdateResult == 0)//修复成功
				{
					this.DataRefresh(nCustomerRelationID);
					// This rebind runs after DataRefresh and loads the first grid row into the
					// panel and the hidden ID, so that row is what the panel shows afterwards.
					dgdRelationBind(nCustomerID);
				}
				else
				{
					try
					{
						ErrorInformationsDB errorInformationDB = new ErrorInformationsDB();
						ErrorInformationsDetail errorInfo = errorInformationDB.GetErrorInformationsInfo(nUpdateResult);
						string sScript = "<script language= javascript>alert('操作数据库错误："+errorInfo.sErrorDescription+"');</script>";
						Response.Write(sScript);
					}
					catch
					{
						string sScript = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write(sScript);
					}
				}
			}
			this.LockmyUC();

			TraceDebug.nWriteLog(3, "客户信息（客户关系人页面层）", "Update()更新客户关系人", "=================================END");
		}
		/// <summary>
		/// 删除客户关系人信息
		/// </summary>
		public void Delete()
		{
			// Deletes only when the hidden ID parses. On success (result 0), the rebind selects
			// the first remaining row, or blanks the panel if no rows are left.
			if(new CheckData().IfStrToInt(txtnCustomerRelationID.Text))
			{
				int nCustomerID = int.Parse(txtnCustomerID.Text);
				int nCustomerRelationID = int.Parse(txtnCustomerRelationID.Text);
				int nCompanyID = int.Parse(txtnCompanyID.Text);
				int nProjectID = int.Parse(txtnProjectID.Text);
	
				//操作员权限信息
				OperatorDetail operatorInfo = new OperatorDetail();
				operatorInfo.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				operatorInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
				operatorInfo.nProjectID = int.Parse(Session["nProjectID"].ToString());
				operatorInfo.sOperatorCode = Session["sOperatorCode"].ToString();
				operatorInfo.dtOperatorDate = DateTime.Now.Date;

				//删除操作
				TraceDebug.nWriteLog(3, "客户信息（客户关系人页面层）", "Delete()", "****************************Start");
				TraceDebug.nWriteLog(3, "客户信息（客户关系人页面层）", "Delete()入口参数", "nCustomerID="+nCustomerID.ToString());
				
				CustomerRelationMng customerRelationMng = new CustomerRelationMng();
				int nDeleteResult;
				try
				{
					nDeleteResult = customerRelationMng.nDeleteCustomerRelation(nCustomerRelationID,operatorInfo);
				}
				catch
				{
					// A thrown exception gets a fixed code, so it takes the same error-lookup path
					// as a returned failure.
					nDeleteResult = -31603;
				}
				TraceDebug.nWriteLog(3, "客户信息（客户关系人页面层）", "Delete()返回结果：", "nDeleteResult="+nDeleteResult.ToString());

				if(nDeleteResult == 0)
					dgdRelationBind(nCustomerID);
				else
				{
					try
					{
						ErrorInformationsDB errorInformationDB = new ErrorInformationsDB();
						ErrorInformationsDetail errorInfo = errorInformationDB.GetErrorInformationsInfo(nDeleteResult);
						string sScript = "<script language= javascript>alert('操作数据库错误："+errorInfo.sErrorDescription+"');</script>";
						Response.Write(sScript);
					}
					catch
					{
						string sScript = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write(sScript);
					}
				}
				TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "Delete()", "****************************END");
			}
		}

		/// <summary>
		/// 绑定下拉菜单
		/// </summary>
		/// <param name="ddlObject">下拉菜单Object</param>
		/// <param name="sQueryContent">查询字段</param>
		/// <param name="sParamName">条件字段</param>
		/// <param name="sParamValue">条件值</param>
		private void ListDropdownList(DropDownList ddlObject, string[] sQueryContent, string[] sParamName, string[] sParamValue)
		{           
			// On an empty result, a single "no data" row with nID -1 is added; on a null result,
			// an equivalent two-column table is built by hand so the drop-down always has
			// something to bind.
			RunTimeParameterDB dbobj = new RunTimeParameterDB();
			RunTimeParameterDetail[] objParameters = dbobj.GetRunTimeParameterInfo(sQueryContent, sParamName, sParamValue);
			
			if(objParameters != null)
			{
				DataTable dv = new DataTable();
				dv = ArraryToDataTable.rConvertArraryToDataTable(objParameters, typeof(RunTimeParameterDetail) );
				if(dv.Rows.Count == 0)
				{
					DataRow rowEmpty;
					rowEmpty = dv.NewRow();
					rowEmpty["nID"] = "-1";
					rowEmpty["sParameterCaption"] = "没有数据";
					dv.Rows.InsertAt(rowEmpty,0);
				}  
				ddlObject.DataValueField = "nID";
				ddlObject.DataTextField = "sParameterCaption";
				ddlObject.DataSource = dv;
				ddlObject.DataBind ();
			}
			else //没有数据
			{
				DataTable tabEmpty = new DataTable();
				tabEmpty.Columns.Add(new DataColumn("nID",typeof(int)));
				tabEmpty.Columns.Add(new DataColumn("sParameterCaption",typeof(string)));
				DataRow rowEmpty;
				rowEmpty = tabEmpty.NewRow();
				rowEmpty["nID"] = "-1";
				rowEmpty["sParameterCaption"] = "没有数据";
				tabEmpty.Rows.InsertAt(rowEmpty,0);
				ddlObject.DataValueField = "nID";
				ddlObject.DataTextField = "sParameterCaption";
				ddlObject.DataSource = tabEmpty;
				ddlObject.DataBind ();
			}
		}

		/// <summary>
		/// 选择下拉菜单
		/// </summary>
		/// <param name="ddlObject">下拉菜单Object</param>
		/// <param name="ID">显示的ID</param>
		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			// An empty ID leaves the current selection alone. The existing selection is cleared
			// first because ASP.NET rejects a DropDownList with more than one selected item when
			// it renders; the first matching value wins.
			if(ID != "")
				for(int num = 0 ; num < ddlObject.Items.Count ; num++)
					if(ID == ddlObject.Items[num].Value.ToString())
					{
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[num].Selected = true;
						break;
					}					
		}
		/// <summary>
		/// 清空UC,关系人的按钮区
		/// </summary>
		public void unClearUC()
		{
			// Clears only the text boxes that are direct children of the panel; drop-downs and
			// radio buttons keep their selections.
			foreach(System.Web.UI.Control ctlTemp in this.pnlOprateEvents.Controls)
				if(ctlTemp.GetType().Name == "TextBox") ((System.Web.UI.WebControls.TextBox)ctlTemp).Text = "";
		}

		/// <summary>
		/// 绑定在RunTimeParame的数据
		/// </summary>
		/// <param name="ddlObject">下拉菜单Object</param>
		/// <param name="sParameterName">下拉菜单对应条件名</param>
		private void ListRunTimeParame(DropDownList ddlObject, string sParameterName)
		{
			string[] sQueryContent = new string [2];
			string[] sParamName = new string[1];
			string[] sParamValue = new string[1];
			
			sQueryContent[0] = "nID";
			sQueryContent[1] = "sParameterCaption";
			sParamName[0] = "sParameterName";
			// The value is quoted as a string literal with its operator; for example,
			// "Certification" gives "='Certification'".
			sParamValue[0] = "='"+sParameterName+"'";
			
			
			TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()" , sParamName);
			TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()" , sQueryContent);
			TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListRunTimeParame()" , sParamValue);
			RunTimeParameterDB dbobj = new RunTimeParameterDB();
			RunTimeParameterDetail[] aryListRunTimeParame = dbobj.GetRunTimeParameterInfo(sQueryContent, sParamName, sParamValue);
			
			if(aryListRunTimeParame != null)
			{
				DataTable objDT = new DataTable();
				objDT = ArraryToDataTable.rConvertArraryToDataTable(aryListRunTimeParame, typeof(RunTimeParameterDetail) );
				if(objDT.Rows.Count == 0)
				{
					DataRow rowEmpty;
					rowEmpty = objDT.NewRow();
					// The "no data" placeholder here uses nID 0, whereas ListDropdownList uses -1.
					rowEmpty["nID"] = "0";
					rowEmpty["sParameterCaption"] = "没有数据";
					objDT.Rows.InsertAt(rowEmpty,0);
				}               
				ddlObject.DataTextField = "sParameterCaption";
				ddlObject.DataValueField = "nID";
				ddlObject.DataSource = objDT;
				ddlObject.DataBind ();
			}
			else //没有数据
			{
				DataTable tabEmpty = new DataTable();
				tabEmpty.Columns.Add(new DataColumn("nID",typeof(int)));
				tabEmpty.Columns.Add(new DataColumn("sParameterCaption",typeof(string)));
				DataRow rowEmpty;
				rowEmpty = tabEmpty.NewRow();
				rowEmpty["nID"] = "0";
				rowEmpty["sParameterCaption"] = "没有数据";
				tabEmpty.Rows.InsertAt(rowEmpty,0);
				ddlObject.DataTextField = "sParameterCaption";
				ddlObject.DataValueField = "nID";
				ddlObject.DataSource = tabEmpty;
				ddlObject.DataBind ();
			}
		}
	
		/// <summary>
		/// 选择RadioButtonList
		/// </summary>
		/// <param name="rblObject">RadioButtonList Object</param>
		/// <param name="ID">要选择的ID</param>
		private void rblSelected(RadioButtonList rblObject, string ID)
		{
			// Same selection pattern as ddlSelected: an empty ID changes nothing, the old choice
			// is cleared before the single match is selected, and no match leaves the list
			// unchanged.
			if(ID != "")
				for(int num = 0 ; num < rblObject.Items.Count ; num++)
					if(ID == rblObject.Items[num].Value.ToString())
					{
						rblObject.SelectedIndex = -1;
						rblObject.Items[num].Selected = true;
						break;
					}
		}
	}
}
