/*
 * Shows a personal sales dashboard. On the first request it fills today's receive, sale and
 * project statistics labels, writes to-do counts into the tab link texts, and binds tab 1 into the
 * shared DataGrid dgdPublicInfo. That one grid serves six tabs. The active tab is kept as a number
 * from 1 to 6 in txtSelectIndex, so every postback can rebuild the same tab before click and
 * paging events run. Tab clicks clear the grid, reset paging, store the new index and rebuild
 * headers and rows; paging only rebinds rows. Four other links redirect to summary pages through
 * OperatorMain.aspx.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CALDETEC.DataAccess;
using System.Web.Security;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.ServiceConfigDefine;
using CALDETEC.Web;

namespace Web.MyHomePage
{
	public class SaleFromControl : PageBase
	{
		/// <summary>
		/// Statistics labels are filled only on the first request, because Page_Load calls the
		/// statistic methods only when IsPostBack is false.
		/// </summary>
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
		/// nUserID, nRoleID and nProjectID are parsed from session at the start of every request,
		/// before any query runs.
		/// </summary>
		private int nUserID;
		/// <summary>
		/// This is the statistic period type passed to both statistic queries; Page_Load always
		/// sets it to 2.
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
		/// <summary>
		/// Holds the active tab index across postbacks. Page_Load and paging parse it to choose the
		/// grid to rebuild. Non-numeric text makes Int32.Parse throw, and a number outside 1 to 6
		/// leaves the grid unbound.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSelectIndex;
		protected System.Web.UI.WebControls.LinkButton LnkBtnSaleDetail;
		/// <summary>
		/// Selects the statistic object for rStatMySale. Page_Load sets it to 1 for the first call,
		/// and InitProjectInformation sets it to 2, so the sale statistics must be read before the
		/// project statistics.
		/// </summary>
		private int nStatObjectType;
		private int nRoleID;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent comes first so that the Load, click and paging handlers are attached
		/// before the lifecycle raises those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// The base OnInit runs before CALDETEC_PageInit.
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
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


		private void Page_Load(object sender, System.EventArgs e)
		{
			//用于存储用户属性及对应的权限
			nUserID = System.Int32.Parse(Session["nUserID"].ToString());
			nStatType = 2;
			// If a session entry is missing, ToString is called on null and throws before any
			// query runs.
			nRoleID = System.Int32.Parse(Session["nRoleID"].ToString());
			nProjectID = System.Int32.Parse(Session["nProjectID"].ToString());

			if ( !Page.IsPostBack ) 
			{
			   // It is set here because InitSaleInformation reads it. On postbacks it stays 0, and
			   // no postback path reads it.
			   nStatObjectType = 1;
			   //初始化栏目索引值
			   txtSelectIndex.Text = "1";
			   // Tab 1 is the default, so its headers and rows are built to match the "1" just
			   // stored.
			   InitDataGridSale(1, true);
			   //初始化信息接收统计
			   InitReceiveInformation(); 
			   //初始化业务统计
			   InitSaleInformation();
			   //初始化项目统计
			   InitProjectInformation();
			   //初始化待办事件数量
			   InitCountNumber();
			}
			else
			{
				//根据栏目索引值，重新绑定DataGrid
				switch ( System.Int32.Parse(txtSelectIndex.Text.ToString()) ) 
				{
					// On a postback the active tab is rebuilt with headers, because click and
					// paging handlers run after Load and expect a populated grid. A tab click then
					// clears this build and creates its own.
					case 1:
						InitDataGridSale(1, true);
						break;
					case 2:
						InitDataGridSale(2, true);
						break;
					case 3:
						InitDataGridSale(3, true);
						break;
					case 4:
						InitDataGridAction(true);
						break;
					case 5:
						InitDataCollaboration(true);
						break;
					case 6:
						InitDataGridMarkingAction(true);
						break;
				}
			}

		}

		//---------个人统计---------//
		//统计收客
		private void InitReceiveInformation() 
		{
		  // Start and end are both today, so the counts cover the current day only.
		  DateTime dtStartDate = DateTime.Today;
          DateTime dtEndDate = DateTime.Today;

		  CALDETEC.DataAccess.CustomersDB tCustomerDB = new CALDETEC.DataAccess.CustomersDB();
          CALDETEC.Common.Data.MyCustomerDetail[] rMyCustomerDetail = tCustomerDB.rStatMyCustomer(nUserID, dtStartDate, dtEndDate, nStatType, nProjectID);
		  // Only element 0 is read, so a non-null but empty array would throw on the index.
		  if(rMyCustomerDetail != null)
		  {
		  	this.lblReceiveCalll.Text = rMyCustomerDetail[0].nTelephoneNumber.ToString();
			this.lblReceiveVisit.Text = rMyCustomerDetail[0].nVisitNumber.ToString();
			this.lblAddCustomer.Text = rMyCustomerDetail[0].nNewCustomer.ToString();
		  }
		}

		//业务统计
		private void InitSaleInformation() 
		{
		  DateTime dtStartDate = DateTime.Today;
          DateTime dtEndDate = DateTime.Today;

		  CALDETEC.DataAccess.ProcessDB tProcessDB = new CALDETEC.DataAccess.ProcessDB();
		  // nStatObjectType is still 1 here, as set in Page_Load. InitProjectInformation repeats
		  // the same query with 2.
		  CALDETEC.Common.Data.MySaleDetail[] rMySaleDetail = tProcessDB.rStatMySale(nProjectID, nUserID, dtStartDate, dtEndDate, nStatType, nStatObjectType);
		  if(rMySaleDetail != null)
		  {
		   	this.lblBigSubscribe.Text = rMySaleDetail[0].nSubscribeNumber.ToString();
			this.lblSubscribeNum.Text = rMySaleDetail[0].nSignContractNumber.ToString();
			this.lblSubscribeMoney.Text = rMySaleDetail[0].dlSaleTotalAmount.ToString();
		  }
		}

		//项目统计
		private void InitProjectInformation() 
		{
		  DateTime dtStartDate = DateTime.Today;
          DateTime dtEndDate = DateTime.Today;

		  // This overwrites the shared field. If this method ran before InitSaleInformation, both
		  // label sets would be queried with 2.
		  nStatObjectType = 2;
		  CALDETEC.DataAccess.ProcessDB tProcessDB = new CALDETEC.DataAccess.ProcessDB();
		  CALDETEC.Common.Data.MySaleDetail[] rMySaleDetail = tProcessDB.rStatMySale(nProjectID, nUserID, dtStartDate, dtEndDate, nStatType, nStatObjectType);
		  if(rMySaleDetail != null)
		  {
		  	this.lblPjtBigSubscribe.Text  = rMySaleDetail[0].nSubscribeNumber.ToString();
		  	this.lblPjtSubscribe.Text = rMySaleDetail[0].nSignContractNumber.ToString();
		  	this.lblPjtSubscribeMoney.Text  = rMySaleDetail[0].dlSaleTotalAmount.ToString();
		  }
		}

		//---------人脉信息---------//
		
		//清除DataGrid
		private void ClearDataBind()
		{
			//清除DataGrid信息
			int nRowCount = 0;
			// Binding an empty DataTable drops the rendered rows; the rebind is skipped when the
			// grid has none.
			nRowCount = this.dgdPublicInfo.Items.Count;

			if ( nRowCount > 0 )
			{
				DataTable dt = new DataTable();
				this.dgdPublicInfo.DataSource = dt;
				this.dgdPublicInfo.DataBind();
			}

			//清除DataGrid表头
			int nColumnCount = 0;
			nColumnCount = this.dgdPublicInfo.Columns.Count;

			if ( nColumnCount > 0 )
			{
				// RemoveAt(i) followed by i-- keeps i at 0, so each pass removes the current first
				// column until Count reaches 0. With 4 columns, the loop runs 4 times.
				for ( int i = 0; i < this.dgdPublicInfo.Columns.Count; i++ ) 
				{
					this.dgdPublicInfo.Columns.RemoveAt(i);
					i--;
				}
			}
		}

		//促进成交
		private void LnkBtnPromote_Click(object sender, System.EventArgs e)
		{
			//先清除后重新创建
			int iRowCount = this.dgdPublicInfo.Columns.Count;
			//初始设置当前页
			this.dgdPublicInfo.CurrentPageIndex = 0;
			// On this postback Page_Load has already rebuilt the previous tab. Without clearing,
			// the new headers would be added beside the old ones.
			if ( iRowCount > 0 ) 
			   ClearDataBind();
			//设置栏目
			this.txtSelectIndex.Text = "1";
			InitDataGridSale(1, true);
		}

		//督办手续
		private void LnkBtnSupervise_Click(object sender, System.EventArgs e)
		{
			//先清除后重新创建
			int iRowCount = this.dgdPublicInfo.Columns.Count;
			//初始设置当前页
			this.dgdPublicInfo.CurrentPageIndex = 0;
			if ( iRowCount > 0 ) 
			   ClearDataBind();
			//设置栏目
			this.txtSelectIndex.Text = "3";
			// The tab index is also the task type passed to rGetProcessTask, so index 3 here asks
			// for task type 3.
			InitDataGridSale(3, true);
		}

		//催缴欠款
		private void LnkBtnPress_Click(object sender, System.EventArgs e)
		{
			//先清除后重新创建
			int iRowCount = this.dgdPublicInfo.Columns.Count;
			//初始设置当前页
			this.dgdPublicInfo.CurrentPageIndex = 0;
			if ( iRowCount > 0 ) 
			   ClearDataBind();
			//设置栏目
			this.txtSelectIndex.Text = "2";
			// Index 2 is stored and queried here, so paging and later postbacks rebuild this list
			// and not list 3.
			InitDataGridSale(2,true);
		}

		//销售机会
		private void InitDataGridAction(bool bInitHead) 
		{
			string[] sCondition = new string[2];
			string[] sField = new string[2];
			sField[0] = "nFinishStatus"; 
			sField[1] = "nProjectID"; 			
			sCondition[0] = " <  100 "; 
			sCondition[1] = " = " + nProjectID.ToString(); 

			string[] sReturnFieldInfo = new string[4]; 
			sReturnFieldInfo[0] = "sGroupName";
			sReturnFieldInfo[1] = "sOpportunitySumUp";
			sReturnFieldInfo[2] = "dtPlanFinishDate";
			sReturnFieldInfo[3] = "nFinishStatus";
			// Rows come from the role-based lookup, which takes its ids from nGetProjectID,
			// nGetUserID and nGetRoleID rather than the session fields parsed in Page_Load.
			CALDETEC.Common.Data.ActionGroupsDetail[] rActionGroupsDetailArr = new CALDETEC.DataAccess.ActionGroupsDB().rGetActionGroupByRole(nGetProjectID(), nGetUserID(), nGetRoleID(), 1);

			if ( bInitHead ) 
			{
				// Each column is inserted at index 0, so the last one added shows first. The
				// headers read 机会组名称, 机会组总结, 计划完成时间, 完成标志%.
				BoundColumn bDetailInfo = new BoundColumn();
				bDetailInfo.HeaderText = "完成标志%";
				bDetailInfo.ItemStyle.Width = 150;
				bDetailInfo.ReadOnly = true;
				bDetailInfo.DataField = "nFinishStatus"; 
				this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo);

				BoundColumn bDetailInfo1 = new BoundColumn();
				bDetailInfo1.HeaderText = "计划完成时间";
				bDetailInfo1.ItemStyle.Width = 150;
				bDetailInfo1.ReadOnly = true;
				bDetailInfo1.DataField = "dtPlanFinishDate"; 
				this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo1);

				BoundColumn bDetailInfo2 = new BoundColumn();
				bDetailInfo2.HeaderText = "机会组总结";
				bDetailInfo2.ItemStyle.Width = 150;
				bDetailInfo2.ReadOnly = true;
				bDetailInfo2.DataField = "sOpportunitySumUp"; 
				this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo2);

				BoundColumn bDetailInfo3 = new BoundColumn();
				bDetailInfo3.HeaderText = "机会组名称";
				bDetailInfo3.ItemStyle.Width = 150;
				bDetailInfo3.ReadOnly = true;
				bDetailInfo3.DataField = "sGroupName"; 
				this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo3);
			}

			// When the lookup returns null, DataBind is not called and no rows are bound for this
			// tab.
			if ( rActionGroupsDetailArr != null ) 
			{
				//绑定数据
				DataTable dt = new DataTable();
				// The DataTable's column names have to match the DataField values above, or the
				// bound columns cannot find their data.
				dt = ArraryToDataTable.rConvertArraryToDataTable(rActionGroupsDetailArr, typeof(CALDETEC.Common.Data.ActionGroupsDetail));
				this.dgdPublicInfo.DataSource =  dt;
				this.dgdPublicInfo.DataBind();
			}
		}

		private void LnkBtnAction_Click(object sender, System.EventArgs e)
		{
			//先清除，再重绑定
			int iRowCount = this.dgdPublicInfo.Columns.Count;
			// Paging is reset before rebinding so a page index from the previous tab is not
			// applied to a shorter list.
			this.dgdPublicInfo.CurrentPageIndex = 0;
			if ( iRowCount > 0 ) 
			  ClearDataBind();
			
			int nIndex = 0;
			nIndex = 4;
			this.txtSelectIndex.Text = nIndex.ToString();
			InitDataGridAction(true);
		}

		//任务协作
		private void InitDataCollaboration(bool bInitHead) 
		{
			// sField and sCondition are parallel arrays: each condition holds an operator and
			// value for the field at the same index. For example, an nUserID of 12 pairs
			// nToOperatorID with "= 12".
			string[] sCondition = new string[2]; 
			string[] sField = new string[2]; 
			sField[0] = "nToOperatorID"; 
			sField[1] = "nToProjectID"; 			
			sCondition[0] = "= " + nUserID.ToString(); 
			sCondition[1] = " = " + nProjectID.ToString(); 

			// These are the fields requested from the store, and they match the DataField of the
			// three columns built below.
			string[] sReturnFieldInfo = new string[3]; 
			sReturnFieldInfo[0] = "sIssueReson";
			sReturnFieldInfo[1] = "sIssueContent";
			sReturnFieldInfo[2] = "dtIssueDate";

			if ( bInitHead ) 
			{
				// Columns are inserted at index 0, so the headers read 发布时间, 发布内容, 发布原因.
				BoundColumn bDetailInfo = new BoundColumn();
				bDetailInfo.HeaderText = "发布原因";
				bDetailInfo.ItemStyle.Width = 150;
				bDetailInfo.ReadOnly = true;
				bDetailInfo.DataField = "sIssueReson"; 
				this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo);

				BoundColumn bDetailInfo1 = new BoundColumn();
				bDetailInfo1.HeaderText = "发布内容";
				bDetailInfo1.ItemStyle.Width = 150;
				bDetailInfo1.ReadOnly = true;
				bDetailInfo1.DataField = "sIssueContent"; 
				this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo1);

				BoundColumn bDetailInfo2 = new BoundColumn();
				bDetailInfo2.HeaderText = "发布时间";
				bDetailInfo2.ItemStyle.Width = 150;
				bDetailInfo2.ReadOnly = true;
				bDetailInfo2.DataField = "dtIssueDate"; 
				this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo2);
			}

			CALDETEC.Common.Data.CollaborationEventsDetail[] rCollaborationEventsDetailArr = new CALDETEC.DataAccess.CollaborationEventsDB().GetCollaborationEventsInfo(sReturnFieldInfo,sField,sCondition);
			if ( rCollaborationEventsDetailArr != null ) 
			{
				DataTable dt = new DataTable();
				dt = ArraryToDataTable.rConvertArraryToDataTable(rCollaborationEventsDetailArr, typeof(CALDETEC.Common.Data.CollaborationEventsDetail));
				this.dgdPublicInfo.DataSource =  dt;
				this.dgdPublicInfo.DataBind();
			}
		}

		/// <summary>
		/// This follows the same clear, reset, store and rebuild order as the other tab links,
		/// using index 5.
		/// </summary>
		private void LnkBtnCollaboration_Click(object sender, System.EventArgs e)
		{
			//先清除，再重绑定
			int iRowCount = this.dgdPublicInfo.Columns.Count;
			this.dgdPublicInfo.CurrentPageIndex = 0;
			if ( iRowCount > 0 ) 
				ClearDataBind();

			this.txtSelectIndex.Text = "5";
			InitDataCollaboration(true);
		}

		//营销活动
		private void InitDataGridMarkingAction(bool bInitHead) 
		{
			string[] sCondition = new string[2]; 
			string[] sField = new string[2]; 
			sField[0] = "nEntityID"; 
			sField[1] = "dtEndDate"; 			
			sCondition[0] = " = " + nProjectID.ToString(); 
			// The date is written in the current culture's short date format inside quotes. Only
			// activities whose end date is today or later are requested.
			sCondition[1] = " >= '" + DateTime.Today.ToShortDateString() + "'"; 

			string[] sReturnFieldInfo = new string[4]; 
			sReturnFieldInfo[0] = "sMarkingActivityTopic";
			sReturnFieldInfo[1] = "sDescription";
			sReturnFieldInfo[2] = "dtBeginDate";
			sReturnFieldInfo[3] = "dtEndDate";

			if ( bInitHead ) 
			{
				// Columns are inserted at index 0, giving the order 营销活动主题, 活动描述, 计划开始时间, 计划结束时间.
				BoundColumn bDetailInfo = new BoundColumn();
				bDetailInfo.HeaderText = "计划结束时间";
				bDetailInfo.ItemStyle.Width = 150;
				bDetailInfo.ReadOnly = true;
				bDetailInfo.DataField = "dtEndDate"; 
				this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo);

				BoundColumn bDetailInfo1 = new BoundColumn();
				bDetailInfo1.HeaderText = "计划开始时间";
				bDetailInfo1.ItemStyle.Width = 150;
				bDetailInfo1.ReadOnly = true;
				bDetailInfo1.DataField = "dtBeginDate"; 
				this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo1);

				BoundColumn bDetailInfo2 = new BoundColumn();
				bDetailInfo2.HeaderText = "活动描述";
				bDetailInfo2.ItemStyle.Width = 150;
				bDetailInfo2.ReadOnly = true;
				bDetailInfo2.DataField = "sDescription"; 
				this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo2);

				BoundColumn bDetailInfo3 = new BoundColumn();
				bDetailInfo3.HeaderText = "营销活动主题";
				bDetailInfo3.ItemStyle.Width = 150;
				bDetailInfo3.ReadOnly = true;
				bDetailInfo3.DataField = "sMarkingActivityTopic"; 
				this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo3);
			}

			CALDETEC.Common.Data.MarketingActivityDetail[] rMarketingActivityDetailArr = new CALDETEC.DataAccess.MarketingActivityDB().GetMarketingActivityInfo(sReturnFieldInfo,sField,sCondition);
			if ( rMarketingActivityDetailArr != null ) 
			{
				DataTable dt = new DataTable();
				dt = ArraryToDataTable.rConvertArraryToDataTable(rMarketingActivityDetailArr, typeof(CALDETEC.Common.Data.MarketingActivityDetail));
				this.dgdPublicInfo.DataSource =  dt;
				this.dgdPublicInfo.DataBind();
			}
		}

		private void LnkBtnMarkingAction_Click(object sender, System.EventArgs e)
		{
			//先清除，再重绑定
			int iRowCount = this.dgdPublicInfo.Columns.Count;
			this.dgdPublicInfo.CurrentPageIndex = 0;
			if ( iRowCount > 0 ) 
				ClearDataBind();

			this.txtSelectIndex.Text = "6";
			InitDataGridMarkingAction(true);
		}

		//收客统计按钮
		private void LnkBtnReceiveSum_Click(object sender, System.EventArgs e)
		{
			// The target page goes in ShowUrl and this page in ReturnUrl. Response.Redirect with
			// one argument ends the current response.
			string strRedirect = "../include/OperatorMain.aspx?sPageCode=SaleFromControl&ShowUrl=../myhomepage/ReceiveCustomer.aspx&ReturnUrl=../myhomepage/SaleFromControl.aspx";
			Response.Redirect(strRedirect);
		}

		//个人销售统计按钮
		private void LnkBtnSaleSum_Click(object sender, System.EventArgs e)
		{
			string strRedirect = "../include/OperatorMain.aspx?sPageCode=SaleFromControl&ShowUrl=../myhomepage/PersonSaleSummarize.aspx&ReturnUrl=../myhomepage/SaleFromControl.aspx";
			Response.Redirect(strRedirect);
		}

		/// <summary>
		/// Headers are not re-added because Page_Load has already rebuilt them on this postback;
		/// only the page index changes before rebinding. NewPageIndex is zero-based, so clicking
		/// page 3 sets CurrentPageIndex to 2.
		/// </summary>
		private void dgdPublicInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			int nSelectIndex = System.Int32.Parse(this.txtSelectIndex.Text);

			this.dgdPublicInfo.CurrentPageIndex = e.NewPageIndex;
			switch	(nSelectIndex)
			{
				case 1:
					InitDataGridSale(1,false);
					break;
				case 2:
					InitDataGridSale(2,false);
					break;
				case 3:
					InitDataGridSale(3,false);
					break;
				case 4:
					InitDataGridAction(false);
					break;
				case 5:
					InitDataCollaboration(false);
					break;
				case 6:
					InitDataGridMarkingAction(false);
					break;
			}
		}

		/// <summary>
		/// nType is the process task type and equals tab index 1, 2 or 3. bInit adds the four
		/// header columns and must be false when they already exist.
		/// </summary>
		private void InitDataGridSale(int nType, bool bInit) 
		{
	      DateTime dtStartDate = DateTime.Today;
          DateTime dtEndDate = DateTime.Today;

		  if ( bInit ) 
		  {
			// Each column is inserted at index 0, so the headers read 进程名称, 房间名称, 客户名称, 完成时间.
			BoundColumn bDetailInfo2 = new BoundColumn();
			bDetailInfo2.HeaderText = "完成时间";
			bDetailInfo2.ItemStyle.Width = 100;
			bDetailInfo2.ReadOnly = true;
			bDetailInfo2.DataField = "dtFinishTimeLimit"; 
			this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo2);

			BoundColumn bDetailInfo1 = new BoundColumn();
			bDetailInfo1.HeaderText = "客户名称";
			bDetailInfo1.ItemStyle.Width = 80;
			bDetailInfo1.ReadOnly = true;
			bDetailInfo1.DataField = "sAllCustomerName"; 
			this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo1);

			BoundColumn bDetailInfo3 = new BoundColumn();
			bDetailInfo3.HeaderText = "房间名称";
			bDetailInfo3.ItemStyle.Width = 200;
			bDetailInfo3.ReadOnly = true;
			bDetailInfo3.DataField = "sHouseName"; 
			this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo3);

			BoundColumn bDetailInfo = new BoundColumn();
			bDetailInfo.HeaderText = "进程名称";
			bDetailInfo.ItemStyle.Width = 120;
			bDetailInfo.ReadOnly = true;
			bDetailInfo.DataField = "sItemName"; 
			this.dgdPublicInfo.Columns.AddAt(0,bDetailInfo);
		  }

		  int nProcessTaskType = nType;
  		  // Tasks are requested for today only, with both dates set to DateTime.Today.
  		  CALDETEC.Common.Data.ProcessTaskDetail[] rProcessTaskDetailArr = new CALDETEC.DataAccess.ProcessDB().rGetProcessTask(nUserID, nProjectID, nProcessTaskType, dtStartDate, dtEndDate);

		  if ( rProcessTaskDetailArr != null )
		  {
		    int nRowCount = 0;
			nRowCount = rProcessTaskDetailArr.Length;

			DataTable dt = new DataTable();
			dt = ArraryToDataTable.rConvertArraryToDataTable(rProcessTaskDetailArr, typeof(CALDETEC.Common.Data.ProcessTaskDetail));
			this.dgdPublicInfo.DataSource =  dt;
			this.dgdPublicInfo.DataBind();
		  }
		}

		//待办事件提示
		private void InitCountNumber()
		{
			CALDETEC.DataAccess.SaleReportDB tSaleReportDB = new CALDETEC.DataAccess.SaleReportDB();
			// The counts are read only on the first request, so link texts keep these numbers
			// through later postbacks.
			CALDETEC.Common.Data.MyTaskNumberDetail rMyTaskNumberDetail = tSaleReportDB.rStatMyTaskNumber(nUserID,nRoleID);
			if ( rMyTaskNumberDetail != null ) 
			{
				// Each count is appended in parentheses. For example, an nCollaborationTask of 3
				// gives 任务协作(3).
				LnkBtnCollaboration.Text = "任务协作" + "(" + rMyTaskNumberDetail.nCollaborationTask + ")";
				LnkBtnPromote.Text = "促进成交" + "(" + rMyTaskNumberDetail.nAccelerateBaragin + ")";
				LnkBtnSupervise.Text = "督办手续" + "(" + rMyTaskNumberDetail.nPressTask + ")";
				LnkBtnPress.Text = "催交欠款" + "(" + rMyTaskNumberDetail.nPressPayment + ")";
				LnkBtnAction.Text = "销售机会" + "(" + rMyTaskNumberDetail.nOpportunityTask + ")";
				LnkBtnMarkingAction.Text = "营销活动" + "(" + rMyTaskNumberDetail.nMarketingActivity + ")";
			}
		}

		private void LnkProjectSum_Click(object sender, System.EventArgs e)
		{
			// This uses the same redirect pattern as the other summary links, showing
			// ComanySaleSummarize.aspx and returning here.
			string strRedirect = "../include/OperatorMain.aspx?sPageCode=SaleFromControl&ShowUrl=../myhomepage/ComanySaleSummarize.aspx&ReturnUrl=../myhomepage/SaleFromControl.aspx";
			Response.Redirect(strRedirect);
		}

		private void LnkBtnSaleDetail_Click(object sender, System.EventArgs e)
		{
			// This redirects through OperatorMain.aspx to MySaleDetailCount.aspx, with this page
			// as the return target.
			string strRedirect = "../include/OperatorMain.aspx?sPageCode=SaleFromControl&ShowUrl=../myhomepage/MySaleDetailCount.aspx&ReturnUrl=../myhomepage/SaleFromControl.aspx";
			Response.Redirect(strRedirect);
		}



	}
}
