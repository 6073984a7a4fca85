/*
 * Renders a sales home page for the user and project held in session: today's customer-contact
 * counts, the user's and the project's sales totals, per-tab task counts, and a shared DataGrid
 * that shows one of six task lists. The hidden text box txtSelectIndex stores the active tab code
 * (1–6) across postbacks. Page_Load rebinds that tab on every postback, because the DataGrid's
 * data source is not kept between requests. Each tab link clears the grid, stores its code, and
 * rebuilds the columns and data. Paging rebinds the data without adding columns again. The other
 * four links redirect to summary pages inside the OperatorMain frame.
 */
namespace Web.MyHomePage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using CALDETEC.Web;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;

	/// <summary>
	///		SaleManage 的摘要说明。
	/// </summary>
	public class SaleManage : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblReceiveCalll;
		protected System.Web.UI.WebControls.Label lblReceiveVisit;
		protected System.Web.UI.WebControls.Label lblAddCustomer;
		protected System.Web.UI.WebControls.Label lblBigSubscribe;
		protected System.Web.UI.WebControls.Label lblSubscribeNum;
		protected System.Web.UI.WebControls.Label lblPjtBigSubscribe;
		protected System.Web.UI.WebControls.Label lblPjtSubscribe;
		protected System.Web.UI.WebControls.Label lblPjtSubscribeMoney;
		protected System.Web.UI.WebControls.Label lblSubscribeMoney;
		/// <summary>
		/// Filled from session on every request before any other method runs; passed to every
		/// data-layer query below.
		/// </summary>
		private int nUserID;
		/// <summary>
		/// Fixed at 2 in Page_Load and passed as the statistic type to the customer and sales
		/// statistics calls.
		/// </summary>
		private int nStatType;
		private int nProjectID;
		protected System.Web.UI.WebControls.LinkButton LnkBtnPromote;
		protected System.Web.UI.WebControls.LinkButton LnkBtnSupervise;
		protected System.Web.UI.WebControls.LinkButton LnkBtnPress;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.DataGrid dgdPublicInfo;
		protected System.Web.UI.WebControls.LinkButton LnkBtnAction;
		protected System.Web.UI.WebControls.LinkButton LnkBtnCollaboration;
		protected System.Web.UI.WebControls.LinkButton LnkBtnMarkingAction;
		protected System.Web.UI.WebControls.LinkButton LnkBtnReceiveSum;
		protected System.Web.UI.WebControls.LinkButton LnkBtnSaleSum;
		protected System.Web.UI.WebControls.LinkButton LnkProjectSum;
		protected System.Web.UI.WebControls.TextBox txtSelectIndex;
		protected System.Web.UI.WebControls.LinkButton LnkBtnSaleDetail;
		/// <summary>
		/// Object type for rStatMySale: 1 while InitSaleInformation runs on first load, then set to
		/// 2 by InitProjectInformation. It is not stored across postbacks, so it is 0 again on each
		/// new request until set.
		/// </summary>
		private int nStatObjectType;
		private int nRoleID;

	
		private void Page_Load(object sender, System.EventArgs e)
		{

			// Session values are parsed on every request; a missing entry makes ToString throw,
			// and non-numeric text makes int.Parse throw FormatException.
			nUserID			= int.Parse(Session["nUserID"].ToString());
			nStatType		= 2;
			nRoleID			= int.Parse(Session["nRoleID"].ToString());
			nProjectID		= int.Parse(Session["nProjectID"].ToString());

			// The first load fills the summary labels and count links once; their values persist
			// through view state, so postbacks only rebuild the grid.
			if (!Page.IsPostBack)
			{
				// Must be set before InitSaleInformation, which reads it; InitProjectInformation
				// then overwrites it with 2, so these two calls must stay in this order.
				nStatObjectType = 1;
				// Tab 1 is the default, so the first load shows the same list as clicking the
				// first tab link.
				txtSelectIndex.Text = "1";
				InitDataGridSale(1,true);
				InitReceiveInformation();
				InitSaleInformation();
				InitProjectInformation();
				InitCountNumber();
			}
			else
			{
				// Page_Load runs before the click and paging handlers, so the current tab is
				// rebuilt here with its headers first. A tab link handler then clears it and
				// builds its own tab, while the paging handler only rebinds. A code outside 1–6
				// matches no case and leaves the grid unbound.
				int idx						= int.Parse(txtSelectIndex.Text.ToString());
				switch(idx)
				{
						//促进成交table
					case 1:
						InitDataGridSale(1,true);
						break;
						//催交欠款
					case 2:
						InitDataGridSale(2,true);
						break;
						//督办手续
					case 3:
						InitDataGridSale(3,true);
						break;
						//销售机会
					case 4:
						InitDataGridAction(true);
						break;
						//任务协作
					case 5:
						InitDataCollaboration(true);
						break;
						//营销活动
					case 6:
						InitDataGridMarkingAction(true);
						break;

				}
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Event handlers are attached in InitializeComponent before base.OnInit, and the shared
		/// page setup CALDETEC_PageInit runs last.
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


		/// <summary>
		/// 初始化当前用户接受客户情况与新增客户情况数据栏
		/// </summary>
		private void InitReceiveInformation()
		{
			// Begin and end are both today, so the statistics cover the current day only.
			System.DateTime dtBeginDate = System.DateTime.Today;
			System.DateTime dtEndDate   = System.DateTime.Today;
			CustomersDB myCustomersDB   = new CustomersDB();
			// Only element 0 is read, so a non-null result must hold at least one entry, or
			// indexing throws IndexOutOfRangeException. A null result leaves the labels with their
			// markup text.
			MyCustomerDetail[] myDetail = myCustomersDB.rStatMyCustomer(nUserID,dtBeginDate,dtEndDate,nStatType,nProjectID);
			if(myDetail!=null)
			{
				lblReceiveCalll.Text		= myDetail[0].nTelephoneNumber.ToString();
				lblReceiveVisit.Text		= myDetail[0].nVisitNumber.ToString();
				lblAddCustomer.Text			= myDetail[0].nNewCustomer.ToString();
			}
		}
		/// <summary>
		/// “我的销售情况”栏
		/// </summary>
		private void InitSaleInformation()
		{
			System.DateTime dtBeginDate		= System.DateTime.Today;
			System.DateTime dtEndDate		= System.DateTime.Today;
			ProcessDB myProcessDB			= new ProcessDB();
			// Uses nStatObjectType 1 set in Page_Load, which selects the current user's own
			// figures rather than the project's.
			MySaleDetail[] myDetail			= myProcessDB.rStatMySale(nProjectID,nUserID,dtBeginDate,dtEndDate,nStatType,nStatObjectType);
			if(myDetail!=null)
			{
				lblBigSubscribe.Text		= myDetail[0].nSubscribeNumber.ToString();
				lblSubscribeNum.Text		= myDetail[0].nSignContractNumber.ToString();
				lblSubscribeMoney.Text		= myDetail[0].dlSaleTotalAmount.ToString();
			}
		}

		/// <summary>
		///  “项目销售情况”栏
		/// </summary>
		private void InitProjectInformation()
		{
			System.DateTime dtBeginDate		= System.DateTime.Today;
			System.DateTime dtEndDate		= System.DateTime.Today;
			ProcessDB myProcessDB			= new ProcessDB();
			// Changing the shared field here is what makes this query return project-wide totals;
			// anything that calls InitSaleInformation later in the same request would also get
			// object type 2.
			nStatObjectType					= 2;
			MySaleDetail[] myDetail			= myProcessDB.rStatMySale(nProjectID,nUserID,dtBeginDate,dtEndDate,nStatType,nStatObjectType);
			if(myDetail!=null)
			{
				lblPjtBigSubscribe.Text			= myDetail[0].nSubscribeNumber.ToString();
				lblPjtSubscribe.Text			= myDetail[0].nSignContractNumber.ToString();
				lblPjtSubscribeMoney.Text		= myDetail[0].dlSaleTotalAmount.ToString();
			}
		}

		private void InitializeComponent()
		{    
			this.LnkBtnReceiveSum.Click += new System.EventHandler(this.LnkBtnReceiveSum_Click);
			this.LnkBtnSaleSum.Click += new System.EventHandler(this.LnkBtnSaleSum_Click);
			this.LnkBtnSaleDetail.Click += new System.EventHandler(this.LnkBtnSaleDetail_Click);
			this.LnkProjectSum.Click += new System.EventHandler(this.LnkProjectSum_Click);
			this.LnkBtnPromote.Click += new System.EventHandler(this.LnkBtnPromote_Click);
			this.LnkBtnPress.Click += new System.EventHandler(this.LnkBtnPress_Click);
			this.LnkBtnSupervise.Click += new System.EventHandler(this.LnkBtnSupervise_Click);
			this.LnkBtnAction.Click += new System.EventHandler(this.LnkBtnAction_Click);
			this.LnkBtnCollaboration.Click += new System.EventHandler(this.LnkBtnCollaboration_Click);
			this.LnkBtnMarkingAction.Click += new System.EventHandler(this.LnkBtnMarkingAction_Click);
			this.dgdPublicInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdPublicInfo_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// 清除DataGrid绑定数据
		/// </summary>
		private void ClearDataBind()
		{
			// Binding an empty DataTable clears the rows still shown from the previous tab before
			// its columns are removed.
			int nItemCount				= 0;
			nItemCount					= dgdPublicInfo.Items.Count;
			if(nItemCount>0)
			{
				System.Data.DataTable dt = new DataTable();
				dgdPublicInfo.DataSource = dt;
				dgdPublicInfo.DataBind();
			}
			int nColumCount				= 0;
			nColumCount					= dgdPublicInfo.Columns.Count;
			if(nColumCount>0)
			{
				// The increment step decrements and then increments, so iIndex stays 0 and each
				// pass removes the first column until the collection is empty.
				for(int iIndex=0;iIndex<dgdPublicInfo.Columns.Count; iIndex--,iIndex++)
					dgdPublicInfo.Columns.RemoveAt(iIndex);
			}
		}

		/// <summary>
		/// 初始化销售督办数据栏
		/// </summary>

		private void LnkBtnPromote_Click(object sender, System.EventArgs e)
		{
			int nColumCount				= 0;
			nColumCount					= dgdPublicInfo.Columns.Count;
			// Paging resets to the first page because the new list may have fewer pages than the
			// old one.
			dgdPublicInfo.CurrentPageIndex = 0;
			if(nColumCount>0)
				ClearDataBind();
			// The tab code is stored before binding so the next postback and the paging handler
			// rebuild this same list.
			txtSelectIndex.Text= "1";
			InitDataGridSale(1,true);
		}

		private void LnkBtnSupervise_Click(object sender, System.EventArgs e)
		{
			int nColunCount				= 0;
			nColunCount					= dgdPublicInfo.Columns.Count;
			dgdPublicInfo.CurrentPageIndex = 0;
			if(nColunCount>0)
				ClearDataBind();
			txtSelectIndex.Text			= "3";
			InitDataGridSale(3,true);
		}

		private void LnkBtnPress_Click(object sender, System.EventArgs e)
		{
			int nColumCount				= 0;
			nColumCount					= dgdPublicInfo.Columns.Count;
			dgdPublicInfo.CurrentPageIndex = 0;
			if(nColumCount>0)
				ClearDataBind();
			txtSelectIndex.Text			= "2";
			InitDataGridSale(2,true);
		}
		/// <summary>
		/// 初始化销售机会方法
		/// </summary>
		/// <param name="bInitHead"></param>
		private void InitDataGridAction(bool bInitHead)
		{
			// The where and get arrays built here are not passed to the query below; rows come
			// from rGetActionGroupByRole, using the project, user and role IDs returned by the
			// base page.
			string[] strWhereValue      = new string[2];
			string[] strWhereField		= new string[2];
			strWhereField[0]			= "nFinishStatus";
			strWhereField[1]			= "nProjectID";
			strWhereValue[0]			= " <  100 ";
			strWhereValue[1]			= " = " + nProjectID.ToString();
			string[] strGetField        = new string[4];
			strGetField[0]              = "sGroupName";
			strGetField[1]              = "sOpportunitySumUp";
			strGetField[2]              = "dtPlanFinishDate";
			strGetField[3]              = "nFinishStatus";
			ActionGroupsDetail[] myDetail      = new ActionGroupsDB().rGetActionGroupByRole(nGetProjectID(),nGetUserID(),nGetRoleID(),1);
			// Columns are inserted at index 0 in reverse order, so they appear as 机会组名称, 机会组总结,
			// 计划完成时间, 完成标志%. Passing false keeps the existing columns, which the paging handler
			// relies on to avoid duplicates.
			if (bInitHead)
			{
				BoundColumn gridColumnDiposit		= new BoundColumn();
				gridColumnDiposit.HeaderText         = "完成标志%";
				gridColumnDiposit.ItemStyle.Width   = new Unit(150);
				gridColumnDiposit.ReadOnly            = true;
				gridColumnDiposit.DataField          = "nFinishStatus";
				dgdPublicInfo.Columns.AddAt(0,gridColumnDiposit);

				BoundColumn gridColumnPlanStart		= new BoundColumn();
				gridColumnPlanStart.HeaderText         = "计划完成时间";
				gridColumnPlanStart.ItemStyle.Width   = new Unit(150);
				gridColumnPlanStart.ReadOnly            = true;
				gridColumnPlanStart.DataField          = "dtPlanFinishDate";
				dgdPublicInfo.Columns.AddAt(0,gridColumnPlanStart);


				BoundColumn gridColumnFinalPrice    = new BoundColumn();
				gridColumnFinalPrice.HeaderText         = "机会组总结";
				gridColumnFinalPrice.ItemStyle.Width    = new Unit(150);
				gridColumnFinalPrice.ReadOnly           = true;
				gridColumnFinalPrice.DataField          = "sOpportunitySumUp";
				dgdPublicInfo.Columns.AddAt(0,gridColumnFinalPrice);

				BoundColumn gridColumnHouseName     = new BoundColumn();
				gridColumnHouseName.HeaderText          = "机会组名称";
				gridColumnHouseName.ItemStyle.Width     = new Unit(150);
				gridColumnHouseName.ReadOnly            = true;
				gridColumnHouseName.DataField           = "sGroupName";
				dgdPublicInfo.Columns.AddAt(0,gridColumnHouseName);			
			}
			// A null result leaves the grid unbound, so after ClearDataBind the tab shows only
			// headers.
			if(myDetail !=null)
			{
				System.Data.DataTable myDtabl          = new DataTable();
				// The detail array is converted to a DataTable so each BoundColumn DataField can
				// match a property name of ActionGroupsDetail.
				myDtabl = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myDetail,typeof(ActionGroupsDetail));
				dgdPublicInfo.DataSource = myDtabl;
				dgdPublicInfo.DataBind();
			}
		}


		private void LnkBtnAction_Click(object sender, System.EventArgs e)
		{
			int nColumCount				= 0;
			nColumCount					= dgdPublicInfo.Columns.Count;
			dgdPublicInfo.CurrentPageIndex = 0;
			if(nColumCount>0)
				ClearDataBind();

			int nCode					= 0;
			nCode						= 4;
			txtSelectIndex.Text			= nCode.ToString();
			InitDataGridAction(true);
		}

		/// <summary>
		/// 任务协作事件信息
		/// </summary>
		/// <param name="bInitHead"></param>
		private void InitDataCollaboration(bool bInitHead)
		{
			// Fields and values are passed as parallel arrays, so value 0 pairs with field 0 and
			// produces conditions such as nToOperatorID = 12 and nToProjectID = 5 for user 12 in
			// project 5.
			string[] strWhereValue		= new string[2];
			string[] strWhereField		= new string[2];
			strWhereField[0]			= "nToOperatorID";
			strWhereField[1]			= "nToProjectID";
			strWhereValue[0]			= "= "+nUserID.ToString();
			strWhereValue[1]			= " = " + nProjectID.ToString();
			string[] strGetField        = new string[3];
			strGetField[0]              = "sIssueReson";
			strGetField[1]              = "sIssueContent";
			strGetField[2]              = "dtIssueDate";
			// Inserted at index 0 one after another, the final order is 发布时间, 发布内容, 发布原因.
			if (bInitHead)
			{
				BoundColumn gridColumnReason		= new BoundColumn();
				gridColumnReason.HeaderText         = "发布原因";
				gridColumnReason.ItemStyle.Width   = new Unit(150);
				gridColumnReason.ReadOnly            = true;
				gridColumnReason.DataField          = "sIssueReson";
				dgdPublicInfo.Columns.AddAt(0,gridColumnReason);

				BoundColumn gridColumnContent		= new BoundColumn();
				gridColumnContent.HeaderText         = "发布内容";
				gridColumnContent.ItemStyle.Width   = new Unit(150);
				gridColumnContent.ReadOnly            = true;
				gridColumnContent.DataField          = "sIssueContent";
				dgdPublicInfo.Columns.AddAt(0,gridColumnContent);

				BoundColumn gridColumnPrice			= new BoundColumn();
				gridColumnPrice.HeaderText         = "发布时间";
				gridColumnPrice.ItemStyle.Width   = new Unit(150);
				gridColumnPrice.ReadOnly            = true;
				gridColumnPrice.DataField          = "dtIssueDate";
				dgdPublicInfo.Columns.AddAt(0,gridColumnPrice);
			}
			CollaborationEventsDetail[] myDetail		= new CollaborationEventsDB().GetCollaborationEventsInfo(strGetField,strWhereField,strWhereValue);
			if(myDetail!=null)
			{
				System.Data.DataTable myDtabl          = new DataTable();
				myDtabl = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myDetail,typeof(CollaborationEventsDetail));
				dgdPublicInfo.DataSource = myDtabl;
				dgdPublicInfo.DataBind();
			}
		}

		private void LnkBtnCollaboration_Click(object sender, System.EventArgs e)
		{
			int nColumCount				= 0;
			nColumCount					= dgdPublicInfo.Columns.Count;
			dgdPublicInfo.CurrentPageIndex = 0;
			if(nColumCount>0)
				ClearDataBind();
			txtSelectIndex.Text			= "5";
			InitDataCollaboration(true);
		}


		private void InitDataGridMarkingAction(bool bInitHead)
		{
			string[] strWhereValue      = new string[2];
			string[] strWhereField		= new string[2];
			strWhereField[0]			= "nEntityID";
			strWhereField[1]			= "dtEndDate";
			strWhereValue[0]			= " = " + nProjectID.ToString();
			// The date is formatted with the server's current culture and wrapped in quotes, so
			// only activities whose end date is today or later match.
			strWhereValue[1]			= " >= '" + System.DateTime.Today.ToShortDateString() + "'";
			string[] strGetField        = new string[4];
			strGetField[0]              = "sMarkingActivityTopic";
			strGetField[1]              = "sDescription";
			strGetField[2]              = "dtBeginDate";
			strGetField[3]              = "dtEndDate";
			// Final column order after the reverse inserts is 营销活动主题, 活动描述, 计划开始时间, 计划结束时间.
			if (bInitHead)
			{
				BoundColumn gridColumnEndDate		= new BoundColumn();
				gridColumnEndDate.HeaderText         = "计划结束时间";
				gridColumnEndDate.ItemStyle.Width   = new Unit(150);
				gridColumnEndDate.ReadOnly            = true;
				gridColumnEndDate.DataField          = "dtEndDate";
				dgdPublicInfo.Columns.AddAt(0,gridColumnEndDate);

				BoundColumn gridColumnStatDate		= new BoundColumn();
				gridColumnStatDate.HeaderText         = "计划开始时间";
				gridColumnStatDate.ItemStyle.Width   = new Unit(150);
				gridColumnStatDate.ReadOnly            = true;
				gridColumnStatDate.DataField          = "dtBeginDate";
				dgdPublicInfo.Columns.AddAt(0,gridColumnStatDate);

				BoundColumn gridColumnDescription     = new BoundColumn();
				gridColumnDescription.HeaderText               = "活动描述";
				gridColumnDescription.ItemStyle.Width          = new Unit(150);
				gridColumnDescription.ReadOnly                 = true;
				gridColumnDescription.DataField                = "sDescription";
				dgdPublicInfo.Columns.AddAt(0,gridColumnDescription);

				BoundColumn gridColumnHasSuited    = new BoundColumn();
				gridColumnHasSuited.HeaderText         = "营销活动主题";
				gridColumnHasSuited.ItemStyle.Width    = new Unit(150);
				gridColumnHasSuited.ReadOnly           = true;
				gridColumnHasSuited.DataField          = "sMarkingActivityTopic";
				dgdPublicInfo.Columns.AddAt(0,gridColumnHasSuited);
			}
			MarketingActivityDetail[] myDetail      = new MarketingActivityDB().GetMarketingActivityInfo(strGetField,strWhereField,strWhereValue);
			if(myDetail !=null)
			{
				System.Data.DataTable myDtabl          = new DataTable();
				myDtabl = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myDetail,typeof(MarketingActivityDetail));
				dgdPublicInfo.DataSource = myDtabl;
				dgdPublicInfo.DataBind();
			}
		}

		private void LnkBtnMarkingAction_Click(object sender, System.EventArgs e)
		{
			int nColumCount				= 0;
			nColumCount					= dgdPublicInfo.Columns.Count;
			dgdPublicInfo.CurrentPageIndex = 0;
			if(nColumCount>0)
				ClearDataBind();
			txtSelectIndex.Text			= "6";
			InitDataGridMarkingAction(true);
		}

		private void LnkBtnReceiveSum_Click(object sender, System.EventArgs e)
		{
			// string.Format with no arguments returns the literal unchanged. ShowUrl names the
			// page OperatorMain shows, and ReturnUrl points back to this page.
			string tempUrl				= string.Format("../include/OperatorMain.aspx?sPageCode=SaleManage&ShowUrl=../myhomepage/ReceiveCustomer.aspx&ReturnUrl=../myhomepage/SaleManage.aspx");
			// Response.Redirect ends the current request, so nothing after it in this request
			// runs.
			Response.Redirect(tempUrl);	
		}

		private void LnkBtnSaleSum_Click(object sender, System.EventArgs e)
		{
			string tempUrl				= string.Format("../include/OperatorMain.aspx?sPageCode=SaleManage&ShowUrl=../myhomepage/PersonSaleSummarize.aspx&ReturnUrl=../myhomepage/SaleManage.aspx");
			Response.Redirect(tempUrl);	
		}

		private void dgdPublicInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The tab code saved by the last link click decides which list is rebound for the new
			// page.
			int nIndex					= int.Parse(txtSelectIndex.Text);
			// CurrentPageIndex must be set before rebinding, since the DataGrid slices the data
			// source by this index when DataBind runs.
			dgdPublicInfo.CurrentPageIndex = e.NewPageIndex;
			switch (nIndex)
			{
					//促进成交table
				case 1:
					InitDataGridSale(1,false);
					break;
					//催交欠款
				case 2:
					InitDataGridSale(2,false);
					break;
					//督办手续
				case 3:
					InitDataGridSale(3,false);
					break;
					//销售机会
				case 4:
					InitDataGridAction(false);
					break;
					//任务协作
				case 5:
					InitDataCollaboration(false);
					break;
					//营销活动
				case 6:
					InitDataGridMarkingAction(false);
					break;

			}

		}

		private void InitDataGridSale(int nType,bool bInit)
		{
			System.DateTime dtBeginDate			= System.DateTime.Today;
			System.DateTime dtEndDate			= System.DateTime.Today;

			// bInit is true on first load, on tab clicks and on postback rebuilds; it is false
			// only when paging, where Page_Load has already added the columns.
			if(bInit)
			{
				BoundColumn gridColumnFinishTime     = new BoundColumn();
				gridColumnFinishTime.HeaderText         = "完成时间";
				gridColumnFinishTime.ItemStyle.Width    = new Unit(100);
				gridColumnFinishTime.ReadOnly           = true;
				gridColumnFinishTime.DataField          = "dtFinishTimeLimit";
				// Inserted at index 0 in reverse order, so the grid shows 进程名称, 房间名称, 客户名称, 完成时间
				// from left to right.
				dgdPublicInfo.Columns.AddAt(0,gridColumnFinishTime);

				BoundColumn gridColumnAllCustomerName     = new BoundColumn();
				gridColumnAllCustomerName.HeaderText         = "客户名称";
				gridColumnAllCustomerName.ItemStyle.Width    = new Unit(80);
				gridColumnAllCustomerName.ReadOnly           = true;
				gridColumnAllCustomerName.DataField          = "sAllCustomerName";
				dgdPublicInfo.Columns.AddAt(0,gridColumnAllCustomerName);

				BoundColumn gridColumnHousrName     = new BoundColumn();
				gridColumnHousrName.HeaderText         = "房间名称";
				gridColumnHousrName.ItemStyle.Width    = new Unit(200);
				gridColumnHousrName.ReadOnly           = true;
				gridColumnHousrName.DataField          = "sHouseName";
				dgdPublicInfo.Columns.AddAt(0,gridColumnHousrName);

				BoundColumn gridColumnItemName     = new BoundColumn();
				gridColumnItemName.HeaderText         = "进程名称";
				gridColumnItemName.ItemStyle.Width    = new Unit(120);
				gridColumnItemName.ReadOnly           = true;
				gridColumnItemName.DataField          = "sItemName";
				dgdPublicInfo.Columns.AddAt(0,gridColumnItemName);
			}
			// The tab code 1–3 is passed directly as the task type, so the three tabs differ only
			// in this argument.
			int nTaskType						= nType;				
			// The date range is today to today, the same as the summary labels use.
			ProcessTaskDetail[] myDetail        = new ProcessDB().rGetProcessTask(nUserID,nProjectID,nTaskType,dtBeginDate,dtEndDate);
			if(myDetail !=null)
			{
				int nTaskCount						= 0;	
				nTaskCount							= myDetail.Length;

				System.Data.DataTable myDtabl          = new DataTable();
				myDtabl = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myDetail,typeof(ProcessTaskDetail));
				dgdPublicInfo.DataSource = myDtabl;
				dgdPublicInfo.DataBind();
			}
		}
		/// <summary>
		/// 初始化总的任务数量
		/// </summary>
		private void InitCountNumber()
		{
			// Counts come from one call keyed by user and role; for example, an nPressTask of 3
			// makes the supervise link read 督办手续(3). The supervise link shows nPressTask, and the
			// press link shows nPressPayment.
			MyTaskNumberDetail myDetail		= new SaleReportDB().rStatMyTaskNumber(nUserID,nRoleID);
			// When the result is null, the links keep the captions from the markup.
			if(myDetail!=null)
			{
				LnkBtnCollaboration.Text	= "任务协作(" + myDetail.nCollaborationTask.ToString() + ")";
				LnkBtnPromote.Text			= "促进成交(" + myDetail.nAccelerateBaragin.ToString() + ")";
				LnkBtnSupervise.Text		= "督办手续(" + myDetail.nPressTask.ToString() + ")";
				LnkBtnPress.Text			= "催交欠款(" + myDetail.nPressPayment.ToString() + ")";
				LnkBtnAction.Text			= "销售机会(" + myDetail.nOpportunityTask.ToString() + ")";
				LnkBtnMarkingAction.Text	= "营销活动(" + myDetail.nMarketingActivity.ToString() + ")";
			}
		}

		/// <summary>
		/// 本项目所有销售进程完成情况统计
		/// </summary>
		private void LnkProjectSum_Click(object sender, System.EventArgs e)
		{
			// Goes to the project-wide sales progress summary inside the same OperatorMain frame,
			// returning to this page afterwards.
			string tempUrl				= string.Format("../include/OperatorMain.aspx?sPageCode=SaleManage&ShowUrl=../myhomepage/ComanySaleSummarize.aspx&ReturnUrl=../myhomepage/SaleManage.aspx");
			Response.Redirect(tempUrl);	
		}
		//生成统计页面按钮
		/// <summary>
		/// 我的销售明细清单
		/// </summary>
		private void LnkBtnSaleDetail_Click(object sender, System.EventArgs e)
		{
			// Goes to the user's detailed sales list page, returning here.
			string tempUrl				= string.Format("../include/OperatorMain.aspx?sPageCode=SaleManage&ShowUrl=../myhomepage/MySaleDetailCount.aspx&ReturnUrl=../myhomepage/SaleManage.aspx");
			Response.Redirect(tempUrl);	
		}
	}
}
