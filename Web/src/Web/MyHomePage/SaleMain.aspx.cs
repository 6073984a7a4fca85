/*
 * Sales desk page for the signed-in user: on first load it fills today's reception and sales
 * counters and the task counts shown on the link buttons, and loads the first task list into a
 * shared DataGrid. The grid dgdPublicInfo serves six views: three process-task lists, opportunity
 * groups, collaboration events and marketing activities. The chosen view number, 1 to 6, is kept
 * in the txtSelectIndex text box so it is posted back with each request. On every postback
 * Page_Load rebuilds the grid, columns included, for the stored view before any click or paging
 * handler runs. Click handlers then clear the grid and its columns, store a new view number and
 * rebuild, while paging rebinds without adding columns; four other links redirect to
 * OperatorMain.aspx with a summary page passed as ShowUrl.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Web;
namespace Web.MyHomePage
{
	/// <summary> 销售台</summary>
	public class SaleMain : PageBase
	{
		/// <summary>
		/// Counter labels filled on first load only: the first three from today's customer
		/// statistics, the Pjt ones from project-level sales statistics, and the other three from
		/// the user's own sales statistics.
		/// </summary>
		protected	System.Web.UI.WebControls.Label lblReceiveCalll;
		protected System.Web.UI.WebControls.Label lblReceiveVisit;
		protected System.Web.UI.WebControls.Label lblAddCustomer;
		protected	System.Web.UI.WebControls.Label lblBigSubscribe;
		protected System.Web.UI.WebControls.Label lblSubscribeNum;
		protected System.Web.UI.WebControls.Label lblPjtBigSubscribe;
		protected System.Web.UI.WebControls.Label lblPjtSubscribe;
		protected System.Web.UI.WebControls.Label lblPjtSubscribeMoney;
		protected System.Web.UI.WebControls.Label lblSubscribeMoney;
		/// <summary>
		/// These ints are not kept between requests; Page_Load refills them from Session on every
		/// request, so they are valid only after Page_Load has run.
		/// </summary>
		private	int						nUserID;
		private	int						nStatType;
		private	int						nProjectID;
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
		/// Holds the current grid view number: 1 to 3 for sale task types, 4 for opportunity
		/// groups, 5 for collaboration, 6 for marketing. Being a posted text box, it carries the
		/// choice into the next request, and both Page_Load and paging switch on it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSelectIndex;
		protected System.Web.UI.WebControls.LinkButton LnkBtnSaleDetail;
		/// <summary>
		/// Passed to rStatMySale: set to 1 before InitSaleInformation runs and changed to 2 inside
		/// InitProjectInformation; on postbacks it stays at its default 0 and is not read.
		/// </summary>
		private	int						nStatObjectType;
		private	int						nRoleID;
		private	int						nCompanyID;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are wired in InitializeComponent before base.OnInit, and the base-class
		/// CALDETEC_PageInit runs after both, on every request.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			
			CALDETEC_PageInit(this);//执行页面基本控制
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
			// Session must hold nUserID, nRoleID, nProjectID and nCompanyID as integer text; a
			// missing entry makes ToString or int.Parse throw before any control is filled.
			nUserID		= int.Parse( Session["nUserID"].ToString());
			// Statistics type 2 is fixed for every request and passed to both rStatMyCustomer and
			// rStatMySale.
			nStatType	= 2;//对象统计类型
			nRoleID		= int.Parse( Session["nRoleID"].ToString());
			nProjectID	= int.Parse( Session["nProjectID"].ToString());
			nCompanyID	= int.Parse( Session["nCompanyID"].ToString());
			if(!Page.IsPostBack)
			{
				// Must be 1 here because InitSaleInformation reads it; InitProjectInformation then
				// overwrites it with 2, so these two calls must stay in this order.
				nStatObjectType = 1;//1。房间销售情况2。项目销售情况
				txtSelectIndex.Text = "1";
				InitDataGridSale(1, true);
				InitReceiveInformation();
				InitSaleInformation();
				InitProjectInformation();
				InitCountNumber();
			}
			else
			{
				// On postback the grid gets its columns and data for the stored view before the
				// click or paging handler runs; a click handler then finds those columns and
				// clears them, while paging reuses them. Text outside 1 to 6 leaves the grid
				// unbuilt, and non-numeric text throws.
				switch(int.Parse(txtSelectIndex.Text.ToString()))
				{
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

		private void InitReceiveInformation()
		{
			// Begin and end are both today, so the statistics cover a single day.
			DateTime dtBegin	= System.DateTime.Today;
			DateTime dtEnd		= System.DateTime.Today;
			CustomersDB mcDB				= new CustomersDB();
			MyCustomerDetail[] mcInfo	= mcDB.rStatMyCustomer(nUserID, dtBegin, dtEnd, nStatType, nProjectID);
			// Only element 0 is read, so a non-null result is expected to hold at least one entry;
			// a null result leaves the labels unchanged.
			if(mcInfo != null)
			{
				lblReceiveCalll.Text 				= mcInfo[0].nTelephoneNumber.ToString();
				lblReceiveVisit.Text 				= mcInfo[0].nVisitNumber.ToString();
				lblAddCustomer.Text					= mcInfo[0].nNewCustomer.ToString();
			}
		}

		/// <summary>
		/// 查询销售绩效
		/// </summary>
		private void InitSaleInformation()
		{
			DateTime dtBegin	= System.DateTime.Today;
			DateTime dtEnd		= System.DateTime.Today;
			ProcessDB mcDB					= new ProcessDB();
			// Uses nStatObjectType 1, set by Page_Load just before this call, to get the user's
			// own figures.
			MySaleDetail[] mcInfo = mcDB.rStatMySale(nProjectID, nUserID, dtBegin, dtEnd, nStatType, nStatObjectType);
			if(mcInfo != null)
			{
				lblBigSubscribe.Text 				= mcInfo[0].nSubscribeNumber.ToString();
				lblSubscribeNum.Text 				= mcInfo[0].nSignContractNumber.ToString();
				lblSubscribeMoney.Text = mcInfo[0].dlSaleTotalAmount.ToString();
			}
		}

		/// <summary>
		/// 查询销售绩效
		/// </summary>
		private void InitProjectInformation()
		{
			DateTime dtBegin	= System.DateTime.Today;
			DateTime dtEnd		= System.DateTime.Today;
			ProcessDB  mcDB					= new ProcessDB();
			// Switches the shared field to project statistics; anything reading nStatObjectType
			// later in this request sees 2.
			nStatObjectType = 2;//1。房间销售情况2。项目销售情况
			MySaleDetail[] mcInfo = mcDB.rStatMySale(nProjectID,nUserID, dtBegin, dtEnd, nStatType, nStatObjectType);
			if(mcInfo != null)
			{
				lblPjtBigSubscribe.Text				= mcInfo[0].nSubscribeNumber.ToString();
				lblPjtSubscribe.Text				= mcInfo[0].nSignContractNumber.ToString();
				lblPjtSubscribeMoney.Text = mcInfo[0].dlSaleTotalAmount.ToString();
			}
		}

		/// <summary>
		/// 清除DataGrid显示的数据
		/// </summary>
		private void ClearDataBind()
		{
			int nRowCount = 0;
			nRowCount = dgdPublicInfo.Items.Count;
			if(nRowCount > 0)
			{
				// Binding an empty table drops the rows left by an earlier bind in this request
				// before the columns are removed.
				DataTable myTable= new DataTable();
				dgdPublicInfo.DataSource = myTable;
				dgdPublicInfo.DataBind();
			}
			
			int nColoumnCount = 0;
			nColoumnCount = dgdPublicInfo.Columns.Count;
			if(nColoumnCount > 0)
			{
				// Removing index i shifts the next column into slot i, and the i-- keeps i at 0,
				// so every column is deleted; with 4 columns, RemoveAt(0) runs four times until
				// Count is 0.
				for(int i=0; i<dgdPublicInfo.Columns.Count; i++)
				{
					dgdPublicInfo.Columns.RemoveAt(i);
					i--;
				}
			}
		}
		/// <summary>
		/// 我要促进成交
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LnkBtnPromote_Click(object sender, System.EventArgs e)
		{
			// On a postback Page_Load has already added the stored view's columns, so this count
			// is normally above 0 and ClearDataBind removes them, keeping the new view from
			// showing two sets of columns.
			int nColoumnCount = dgdPublicInfo.Columns.Count;
			// Paging restarts at page 0 so a new list never opens at a page index left over from
			// the previous view.
			dgdPublicInfo.CurrentPageIndex = 0;
			if(nColoumnCount>0)
				ClearDataBind();

			// Stored before binding so later postbacks rebuild and page this same view.
			txtSelectIndex.Text = "1";
			InitDataGridSale(1, true);
		}
		/// <summary>
		///我要督办手续
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LnkBtnSupervise_Click(object sender, System.EventArgs e)
		{
			int nColoumnCount = dgdPublicInfo.Columns.Count;
			dgdPublicInfo.CurrentPageIndex = 0;
			if(nColoumnCount>0)
				ClearDataBind();
			// The Supervise link uses task type 3 and the Press link type 2, so the order of the
			// links does not follow the view numbers.
			txtSelectIndex.Text = "3";
			InitDataGridSale(3, true);
		}
		/// <summary>
		/// 我要催交欠款
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LnkBtnPress_Click(object sender, System.EventArgs e)
		{
			int nColoumnCount = dgdPublicInfo.Columns.Count;
			dgdPublicInfo.CurrentPageIndex = 0;
			if(nColoumnCount>0)
				ClearDataBind();
			txtSelectIndex.Text = "2";
			InitDataGridSale(2, true);
		}

		/// <summary>
		/// 初始化查询结果
		/// </summary>
		/// <param name="bInitHead"></param>
		private void InitDataGridAction(bool bInitHead)
		{
			//初始化条件查询			
			string[] queryTableFileds = new string[]{"nFinishStatus", "nProjectID"};
			string[] queryValues = new string[]{" <  100 ", " = " + nProjectID.ToString()};
			//初始化DataGrid显示的字段
			string[] showTableFileds = new string[]{"sGroupName", "sOpportunitySumUp", "dtPlanFinishDate","nFinishStatus"} ;
			//取出机会组信息
			ActionGroupsDB actionGroupsDB = new ActionGroupsDB();
			// Rows come from rGetActionGroupByRole, using the base-class getters for project, user
			// and role and a fixed last argument of 1.
			ActionGroupsDetail[] tmpActionGroup = actionGroupsDB.rGetActionGroupByRole(nGetProjectID(),nGetUserID(),nGetRoleID(),1);
			//设置DataGrid的列信息
			if(bInitHead)
			{
				BoundColumn bColumn = new BoundColumn();
				bColumn.HeaderText = "完成标志%";
				bColumn.ItemStyle.Width = 150;
				bColumn.ReadOnly = true;
				bColumn.DataField = "nFinishStatus";			
				// Each column is inserted at index 0, so the display order is the reverse of the
				// code: group name, summary, planned finish date, finish status.
				dgdPublicInfo.Columns.AddAt(0, bColumn);

				BoundColumn cColumn = new BoundColumn();
				cColumn.HeaderText = "计划完成时间";
				cColumn.ItemStyle.Width = 150;
				cColumn.ReadOnly = true;
				cColumn.DataField = "dtPlanFinishDate";			
				dgdPublicInfo.Columns.AddAt(0, cColumn);

				BoundColumn dColumn = new BoundColumn();
				dColumn.HeaderText = "机会组总结";
				dColumn.ItemStyle.Width = 150;
				dColumn.ReadOnly = true;
				dColumn.DataField = "sOpportunitySumUp";			
				dgdPublicInfo.Columns.AddAt(0, dColumn);

				BoundColumn eColumn = new BoundColumn();
				eColumn.HeaderText = "机会组名称";
				eColumn.ItemStyle.Width = 150;
				eColumn.ReadOnly = true;
				eColumn.DataField = "sGroupName";			
				dgdPublicInfo.Columns.AddAt(0, eColumn);

			}
			//将结果绑定到DataGrid中
			if(tmpActionGroup != null)
			{
				DataTable myTable = new DataTable();
				// The converted table's column names must match the DataField values above for the
				// bind to succeed; a null result leaves the grid as it was.
				myTable = ArraryToDataTable.rConvertArraryToDataTable(tmpActionGroup, typeof(ActionGroupsDetail));
				dgdPublicInfo.DataSource	= myTable;
				dgdPublicInfo.DataBind();
			}
		}
				
		/// <summary>
		/// 销售机会action
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>		
		private void LnkBtnAction_Click(object sender, System.EventArgs e)
		{
			int nColoumnCount = dgdPublicInfo.Columns.Count;
			dgdPublicInfo.CurrentPageIndex = 0;
			if(nColoumnCount>0)
				ClearDataBind();
			int nType=0;
			nType = 4 ;//机会组统计
			txtSelectIndex.Text = nType.ToString();
			InitDataGridAction( true);
		}
		/// <summary>
		/// 初始化查询结果
		/// </summary>
		/// <param name="bInitHead"></param>
		private void InitDataCollaboration(bool bInitHead)
		{
			//初始化条件查询			
			string[] queryTableFileds = new string[]{"nToOperatorID", "nToProjectID"};
			// The conditions pair nToOperatorID with the current user and nToProjectID with the
			// current project, each value carrying its own comparison operator.
			string[] queryValues = new string[]{"= " + nUserID.ToString(), " = " + nProjectID.ToString()};
			//初始化DataGrid显示的字段
			string[] showTableFileds = new string[]{"sIssueReson", "sIssueContent", "dtIssueDate"} ;
			//设置DataGrid的列信息
			if(bInitHead)
			{
				BoundColumn bColumn = new BoundColumn();
				bColumn.HeaderText = "发布原因";
				bColumn.ItemStyle.Width = 150;
				bColumn.ReadOnly = true;
				bColumn.DataField = "sIssueReson";			
				dgdPublicInfo.Columns.AddAt(0, bColumn);

				BoundColumn cColumn = new BoundColumn();
				cColumn.HeaderText = "发布内容";
				cColumn.ItemStyle.Width = 150;
				cColumn.ReadOnly = true;
				cColumn.DataField = "sIssueContent";			
				dgdPublicInfo.Columns.AddAt(0, cColumn);

				BoundColumn dColumn = new BoundColumn();
				dColumn.HeaderText = "发布时间";
				dColumn.ItemStyle.Width = 150;
				dColumn.ReadOnly = true;
				dColumn.DataField = "dtIssueDate";			
				// Inserted at index 0 in turn, the columns display as issue date, content, reason.
				dgdPublicInfo.Columns.AddAt(0, dColumn);
			}
			//取出协作事件信息
			CollaborationEventsDB collaborationDB = new CollaborationEventsDB();
			// Unlike the other views, this one queries after adding columns and passes the display
			// fields and conditions to the data call.
			CollaborationEventsDetail[] tmpCollaboration = collaborationDB.GetCollaborationEventsInfo(showTableFileds,queryTableFileds,queryValues);
			//将结果绑定到DataGrid中
			if(tmpCollaboration != null)
			{
				DataTable myTable = new DataTable();
				myTable = ArraryToDataTable.rConvertArraryToDataTable(tmpCollaboration, typeof(CollaborationEventsDetail));
				dgdPublicInfo.DataSource	= myTable;
				dgdPublicInfo.DataBind();
			}
		}
		///	<summary>
		///	任务协作
		///	</summary>
		///	<param name="sender"></param>
		///	<param name="e"></param>
		private void LnkBtnCollaboration_Click(object sender, System.EventArgs e)
		{
			int nColoumnCount = dgdPublicInfo.Columns.Count;
			dgdPublicInfo.CurrentPageIndex = 0;
			if(nColoumnCount>0)
				ClearDataBind();
			txtSelectIndex.Text = "5";
			InitDataCollaboration( true);
		}
		/// <summary>
		/// 查询我的营销统计信息
		/// </summary>
		/// <param name="bInitHead"></param>
		private void InitDataGridMarkingAction(bool bInitHead)
		{

			// Local copies re-read from Session hide the fields of the same names inside this
			// method; they hold the same values Page_Load stored.
			int nCompanyID		=  int.Parse( Session["nCompanyID"].ToString());//公司ID
			int nProjectID		=  int.Parse( Session["nProjectID"].ToString());//项目ID							

			//设置DataGrid的列信息
			if(bInitHead)
			{
				BoundColumn bColumn = new BoundColumn();
				bColumn.HeaderText = "计划结束时间";
				bColumn.ItemStyle.Width = 150;
				bColumn.ReadOnly = true;
				bColumn.DataField = "dtEndDate";			
				dgdPublicInfo.Columns.AddAt(0, bColumn);

				BoundColumn cColumn = new BoundColumn();
				cColumn.HeaderText = "计划开始时间";
				cColumn.ItemStyle.Width = 150;
				cColumn.ReadOnly = true;
				cColumn.DataField = "dtBeginDate";			
				dgdPublicInfo.Columns.AddAt(0, cColumn);

				BoundColumn dColumn = new BoundColumn();
				dColumn.HeaderText = "活动描述";
				dColumn.ItemStyle.Width = 150;
				dColumn.ReadOnly = true;
				dColumn.DataField = "sDescription";			
				dgdPublicInfo.Columns.AddAt(0, dColumn);

				BoundColumn eColumn = new BoundColumn();
				eColumn.HeaderText = "营销活动主题";
				eColumn.ItemStyle.Width = 150;
				eColumn.ReadOnly = true;
				eColumn.DataField = "sMarkingActivityTopic";			
				// Reverse insertion gives the display order topic, description, planned start,
				// planned end.
				dgdPublicInfo.Columns.AddAt(0, eColumn);	
			}
			//将结果绑定到DataGrid中
			MarketingActivityDB  marketingActivityDB = new MarketingActivityDB();
			// Activities are selected by company and project only, with no user or date filter.
			MarketingActivityDetail[] MarkingActivity = marketingActivityDB.rGetMarketingActivityInfo(nCompanyID,nProjectID);
			if(MarkingActivity != null)
			{
				DataTable myTable = new DataTable();
				myTable = ArraryToDataTable.rConvertArraryToDataTable(MarkingActivity, typeof(MarketingActivityDetail));
				dgdPublicInfo.DataSource	= myTable;
				dgdPublicInfo.DataBind();
			}
		}

		///	<summary>
		///	查询我的营销活动统计
		///	</summary>
		///	<param name="sender"></param>
		///	<param name="e"></param>
		private void LnkBtnMarkingAction_Click(object sender, System.EventArgs e)
		{
			int nColoumnCount = dgdPublicInfo.Columns.Count;
			dgdPublicInfo.CurrentPageIndex = 0;
			if(nColoumnCount>0)
				ClearDataBind();
			txtSelectIndex.Text = "6";
			InitDataGridMarkingAction( true);
		}

		/// <summary>
		/// 接待客户单击事件，转到包含工作页。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LnkBtnReceiveSum_Click(object sender, System.EventArgs e)
		{
			// OperatorMain.aspx receives the target page as ShowUrl and this page as ReturnUrl;
			// Response.Redirect ends the current response, so nothing after it runs.
			string url = "../include/OperatorMain.aspx?sPageCode=salemain&ShowUrl=../myhomepage/ReceiveCustomer.aspx&ReturnUrl=../myhomepage/SaleMain.aspx";
			Response.Redirect(url);
		}

		/// <summary>
		/// 销售绩效统计，转到包含工作页面
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LnkBtnSaleSum_Click(object sender, System.EventArgs e)
		{
			string url= "../include/OperatorMain.aspx?sPageCode=salemain&ShowUrl=../myhomepage/PersonSaleSummarize.aspx&ReturnUrl=../myhomepage/SaleMain.aspx";
			Response.Redirect(url);
		}				

		private void dgdPublicInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Page_Load has already rebuilt this view with its columns on this postback, so it is
			// rebound here with the column flag false to avoid a second set.
			int nSelect = int.Parse(txtSelectIndex.Text);
			// Setting the new index before binding makes DataBind show that page of the same rows.
			dgdPublicInfo.CurrentPageIndex = e.NewPageIndex;
			switch(nSelect)
			{
				case 1:
					InitDataGridSale(1, false);
					break;
				case 2:
					InitDataGridSale(2, false);
					break;
				case 3:
					InitDataGridSale(3, false);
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
		#region 查询我的销售信息
		/// <summary>
		/// 初始化查询结果
		/// </summary>
		/// <param name="nType"></param>
		/// <param name="bInit"></param>
		private void InitDataGridSale(int nType, bool bInit)
		{			
			DateTime dtBegin	= System.DateTime.Today;
			DateTime dtEnd		= System.DateTime.Today;
			//设置DataGrid的列信息
			if(bInit)
			{
				BoundColumn bbColumn = new BoundColumn();
				bbColumn.HeaderText = "完成时间";
				// Widths here are set in pixels; reverse insertion gives the display order process
				// name, room name, customer name, finish time.
				bbColumn.ItemStyle.Width = Unit.Pixel(100);
				bbColumn.ReadOnly = true;
				bbColumn.DataField = "dtFinishTimeLimit";			
				dgdPublicInfo.Columns.AddAt(0, bbColumn);

				BoundColumn cColumn = new BoundColumn();
				cColumn.HeaderText = "客户名称";
				cColumn.ItemStyle.Width = Unit.Pixel(80);
				cColumn.ReadOnly = true;
				cColumn.DataField = "sAllCustomerName";			
				dgdPublicInfo.Columns.AddAt(0, cColumn);

				BoundColumn dColumn = new BoundColumn();
				dColumn.HeaderText = "房间名称";
				dColumn.ItemStyle.Width = Unit.Pixel(200);
				dColumn.ReadOnly = true;
				dColumn.DataField = "sHouseName";			
				dgdPublicInfo.Columns.AddAt(0, dColumn);

				BoundColumn eColumn = new BoundColumn();
				eColumn.HeaderText = "进程名称";
				eColumn.ItemStyle.Width = Unit.Pixel(120);
				eColumn.ReadOnly = true;
				eColumn.DataField = "sItemName";			
				dgdPublicInfo.Columns.AddAt(0, eColumn);

			}
			//初始化查询条件			
			int nMyNextTaskType = nType;
			// The view number 1 to 3 is passed straight through as the task type, and the date
			// range is today only.
			ProcessTaskDetail[] tmpInfo = new ProcessDB().rGetProcessTask(nUserID, nProjectID, nMyNextTaskType , dtBegin, dtEnd);
			if(tmpInfo != null)
			{			
				int nCount = 0;
				nCount = tmpInfo.Length;
				DataTable myTable = new DataTable();
				myTable = ArraryToDataTable.rConvertArraryToDataTable(tmpInfo, typeof(ProcessTaskDetail));
				dgdPublicInfo.DataSource	= myTable;
				dgdPublicInfo.DataBind();
			}
					
		}		
		/// <summary>
		/// 查询我的代办任务统计
		/// </summary>
		private void InitCountNumber()
		{			
			SaleReportDB  stResDB					= new SaleReportDB();	
			// Counts come per user and role; for example nCollaborationTask 3 gives the link text
			// 任务协作(3). Only called on first load, so the counts are not refreshed on postbacks.
			MyTaskNumberDetail stInfo = stResDB.rStatMyTaskNumber(nUserID, nRoleID);
			if( stInfo != null)
			{
				this.LnkBtnCollaboration.Text	= "任务协作("+stInfo.nCollaborationTask.ToString()+")";
				this.LnkBtnPromote.Text			= "促进成交("+stInfo.nAccelerateBaragin.ToString()+")";
				this.LnkBtnSupervise.Text		= "督办手续("+stInfo.nPressTask.ToString()+")";
				this.LnkBtnPress.Text			= "催交欠款("+stInfo.nPressPayment.ToString()+")";
				this.LnkBtnAction.Text			= "销售机会("+stInfo.nOpportunityTask.ToString()+")";
				this.LnkBtnMarkingAction.Text	= "营销活动("+stInfo.nMarketingActivity.ToString()+")";
			}
		}

		/// <summary>
		/// 销售业绩统计转到包含工作页
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LnkProjectSum_Click(object sender, System.EventArgs e)
		{
			// Opens the project-level sales summary inside OperatorMain.aspx, returning to this
			// page.
			string url= "../include/OperatorMain.aspx?sPageCode=salemain&ShowUrl=../myhomepage/ComanySaleSummarize.aspx&ReturnUrl=../myhomepage/SaleMain.aspx";
			Response.Redirect(url);
		}		

		private void LnkBtnSaleDetail_Click(object sender, System.EventArgs e)
		{
			// Opens the personal sales detail page inside OperatorMain.aspx, returning to this
			// page.
			string url= "../include/OperatorMain.aspx?sPageCode=salemain&ShowUrl=../myhomepage/MySaleDetailCount.aspx&ReturnUrl=../myhomepage/SaleMain.aspx";
			Response.Redirect(url);
		}
		#endregion
	}
}
