/*
 * Renders a sales staff home page with labels for reception and sales statistics, link buttons
 * that show task counts, and one shared DataGrid that lists whichever of six lists the user last
 * chose. The user, role and project IDs are read from session state on every request and feed the
 * data-access calls. On first load the page fills the labels and counts and shows list 1. After
 * that, the number held in txtSelectIndex decides which list Page_Load rebuilds, with its columns,
 * before any click or paging handler runs. Click handlers clear the grid's rows and columns, store
 * a new list number and rebuild the grid, while the paging handler rebinds without adding columns;
 * four other links redirect through a common frame page.
 */
namespace Web.MyHomePage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.BusinessRules;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.BusinessProcess;
    using CALDETEC.Web;
    using CALDETEC.Common;

    /// <summary>
    /// SaleFromCharge 的摘要说明。
    /// </summary>
    public class SaleFromCharge : CALDETEC.Web.PageBase
    {
        protected System.Web.UI.WebControls.DataGrid dgdPublicInfo;
        protected System.Web.UI.WebControls.LinkButton LnkBtnMarkingAction;
        protected System.Web.UI.WebControls.LinkButton LnkBtnCollaboration;
        protected System.Web.UI.WebControls.LinkButton LnkBtnAction;
        protected System.Web.UI.WebControls.LinkButton LnkBtnSupervise;
        protected System.Web.UI.WebControls.LinkButton LnkBtnPress;
        protected System.Web.UI.WebControls.LinkButton LnkBtnPromote;
        protected System.Web.UI.WebControls.LinkButton LnkProjectSum;
        protected System.Web.UI.WebControls.Label lblPjtSubscribeMoney;
        protected System.Web.UI.WebControls.Label lblPjtSubscribe;
        protected System.Web.UI.WebControls.Label lblPjtBigSubscribe;
        protected System.Web.UI.WebControls.LinkButton LnkBtnSaleDetail;
        protected System.Web.UI.WebControls.LinkButton LnkBtnSaleSum;
        protected System.Web.UI.WebControls.Label lblSubscribeMoney;
        protected System.Web.UI.WebControls.Label lblSubscribeNum;
        protected System.Web.UI.WebControls.Label lblBigSubscribe;
        protected System.Web.UI.WebControls.LinkButton LnkBtnReceiveSum;
        protected System.Web.UI.WebControls.Label lblAddCustomer;
        protected System.Web.UI.WebControls.Label lblReceiveVisit;
        protected System.Web.UI.WebControls.Label lblReceiveCalll;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		/// <summary>
		/// These fields are reassigned in Page_Load on every request, because a page instance is
		/// not kept between requests.
		/// </summary>
		int nUserID;
		int nStatType;
		int nProjectID;
		/// <summary>
		/// Set to 3 only on first load, then overwritten with 2 by InitProjectInformation; on
		/// postbacks it keeps its default 0, which no postback path reads.
		/// </summary>
		int nStatObjectType;
        /// <summary>
        /// Holds the current list number, 1 to 6, as text, so Page_Load and the paging handler know
        /// which list to rebuild on a postback.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSelectIndex;
		int nRoleID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The session entries must exist and be numeric: a missing entry makes ToString throw
			// NullReferenceException, and non-numeric text makes int.Parse throw FormatException.
			nUserID = int.Parse(Session["nUserID"].ToString());		
			// The same statistic type 2 is passed to all three statistics calls below.
			nStatType = 2; // 本月统计
			nRoleID = int.Parse(Session["nRoleID"].ToString());
			nProjectID = int.Parse(Session["nProjectID"].ToString());
			
			if (this.Page.IsPostBack == false)
			{
				// InitSaleInformation reads this value, so it must be set before that call, and
				// InitProjectInformation must run after it because that method overwrites the
				// field with 2.
				nStatObjectType = 3;
				this.txtSelectIndex.Text = "1";
                // List 1 is the default view; its columns are added here because the grid starts
                // with none.
                this.InitDataGridSale(1, true);
				InitReceiveInformation();
				InitSaleInformation();
				InitProjectInformation();
				InitCountNumber();
			}
			else
			{
				// Rebuilds the grid with columns for the stored list before the click or paging
				// handlers run, since ASP.NET raises those events after Load. A value outside 1 to
				// 6 leaves the grid unbound, and non-numeric text throws FormatException.
				int nSelectIndex = int.Parse(this.txtSelectIndex.Text.ToString());
				switch (nSelectIndex)
				{
					case 1:
                        this.InitDataGridSale(1, true);
						break;
					case 2:
                        this.InitDataGridSale(2, true);
						break;
					case 3:
                        this.InitDataGridSale(3, true);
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

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
			// InitializeComponent attaches every click, paging and Load handler, so without it
			// none of the page's logic would run.
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
        //初始化接待信息
        private void InitReceiveInformation()
        {
            CustomersDB cusdb = new CustomersDB();
            DateTime beginDate = DateTime.Today;
            DateTime endDate = DateTime.Today;
            // Today's date is passed as both the start and the end of the range. Only the first
            // element of a non-null result is read, so an empty array would throw
            // IndexOutOfRangeException.
            MyCustomerDetail[] meycusdetail = cusdb.rStatMyCustomer(nUserID, nRoleID, beginDate, endDate, nStatType, nProjectID);
            if (meycusdetail != null)
            {
                this.lblReceiveCalll.Text = meycusdetail[0].nTelephoneNumber.ToString();
                this.lblReceiveVisit.Text = meycusdetail[0].nVisitNumber.ToString();
                this.lblAddCustomer.Text = meycusdetail[0].nNewCustomer.ToString();
            }
        }

        //初始化销售统计
        private void InitSaleInformation()
        {
            ProcessDB processdb = new ProcessDB();
            DateTime beginDate = DateTime.Today;
            DateTime endDate = DateTime.Today;
            // nStatObjectType is 3 here because Page_Load sets it just before this call. The first
            // result element supplies the subscription count, the signed contract count and the
            // total sale amount.
            MySaleDetail[] mysaledetail = processdb.rStatMySale(nProjectID, nUserID, beginDate, endDate, nStatType, nStatObjectType);
            if (mysaledetail != null)
            {
                // 本月认购量
                this.lblBigSubscribe.Text = mysaledetail[0].nSubscribeNumber.ToString();
                // 本月成交量
                this.lblSubscribeNum.Text = mysaledetail[0].nSignContractNumber.ToString();
                // 本月成交金额
                this.lblSubscribeMoney.Text = mysaledetail[0].dlSaleTotalAmount.ToString();
            }
        }

        // 项目总计
        private void InitProjectInformation()
        {
            ProcessDB processdb = new ProcessDB();
            DateTime beginDate = DateTime.Today;
            DateTime endDate = DateTime.Today;
            // Overwrites the shared field, so the same rStatMySale call runs with object type 2
            // and fills the lblPjt labels instead; this is why the call order in Page_Load
            // matters.
            nStatObjectType = 2; // 项目

            MySaleDetail[] mysaledetail = processdb.rStatMySale(nProjectID, nUserID, beginDate, endDate, nStatType, nStatObjectType);
            if (mysaledetail != null)
            {
                // 本月认购量
                this.lblPjtBigSubscribe.Text = mysaledetail[0].nSubscribeNumber.ToString();
                // 本月成交量
                this.lblPjtSubscribe.Text = mysaledetail[0].nSignContractNumber.ToString();
                // 本月成交金额
                this.lblPjtSubscribeMoney.Text = mysaledetail[0].dlSaleTotalAmount.ToString();
            }
        }
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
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
			this.dgdPublicInfo.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdPublicInfo_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#region 绑定信息
		// 清除内容，和列
		private void ClearDataBind()
		{
			// 首先清空
			int nItemCount = 0;
			// Binding an empty DataTable drops the rendered rows; the step is skipped when the
			// grid has no items.
			nItemCount = this.dgdPublicInfo.Items.Count;
			if(nItemCount > 0)
			{
				DataTable dt = new DataTable();
				this.dgdPublicInfo.DataSource = dt;
				this.dgdPublicInfo.DataBind();
			}
			
			// 清除Columns
			int nColumnsCount = 0;
			nColumnsCount = this.dgdPublicInfo.Columns.Count;
			if(nColumnsCount > 0)
			{
				// After RemoveAt(i) the decrement sets i to -1, and the loop header brings it back
				// to 0, so every pass removes the first column until Count is 0. For example, 4
				// columns take four passes, each removing index 0.
				for(int i = 0;i < this.dgdPublicInfo.Columns.Count;i++)
				{
					this.dgdPublicInfo.Columns.RemoveAt(i);
					i--;
				}
			}
		}
		private void LnkBtnPromote_Click(object sender, System.EventArgs e)
		{
			// Each list link follows the same steps: reset to the first page, drop the rows and
			// columns, store the list number, then rebuild with columns. The columns that
			// Page_Load added on this postback are the ones removed here, so the grid never shows
			// two header sets.
			int nColCount = this.dgdPublicInfo.Columns.Count;
            // 刷新首页
            this.dgdPublicInfo.CurrentPageIndex = 0;
			if(nColCount > 0) // 清除列
				ClearDataBind();

            // The list number also becomes the task type that InitDataGridSale passes to
            // rGetProcessTask.
            this.txtSelectIndex.Text = "1";
            this.InitDataGridSale(1, true);
		}

		private void LnkBtnSupervise_Click(object sender, System.EventArgs e)
		{
			// Same steps as LnkBtnPromote_Click, using list and task type 3.
			int nColCount = this.dgdPublicInfo.Columns.Count;
            // 刷新首页
            this.dgdPublicInfo.CurrentPageIndex = 0;
			if(nColCount > 0) // 清除列
				ClearDataBind();
			this.txtSelectIndex.Text = "3";
            this.InitDataGridSale(3, true);
		}

		private void LnkBtnPress_Click(object sender, System.EventArgs e)
		{
			// Same steps, using list and task type 2.
			int nColCount = this.dgdPublicInfo.Columns.Count;
            // 刷新首页
            this.dgdPublicInfo.CurrentPageIndex = 0;
			if(nColCount > 0) // 清除列
				ClearDataBind();
			this.txtSelectIndex.Text = "2";
            this.InitDataGridSale(2, true);
		}
		// 初始化销售机会
		private void InitDataGridAction(bool bInitHead)
		{
			string[] sFieldName = new string[4];
			string[] sFieldMethod = new string[2];
			string[] sConditionInfo = new string[2];
			sFieldMethod[0] = "nFinishStatus";
			sFieldMethod[1] = "nProjectID";
			sConditionInfo[0] = " <  100 ";
			sConditionInfo[1] = " = " + nProjectID.ToString ();
			sFieldName[0] = "sGroupName";
			sFieldName[1] = "sOpportunitySumUp";
			sFieldName[2] = "dtPlanFinishDate";
			sFieldName[3] = "nFinishStatus";
			ActionGroupsDB db = new ActionGroupsDB ();
            // The rows come from rGetActionGroupByRole, using the IDs from nGetProjectID,
            // nGetUserID and nGetRoleID rather than the fields read in Page_Load.
            ActionGroupsDetail[] detail = db.rGetActionGroupByRole(nGetProjectID(), nGetUserID(), nGetRoleID(),1);
			if(bInitHead == true)
			{
				
				#region 构造行
				// Each column is inserted at index 0, so the columns end up in reverse order of
				// creation: group name, summary, planned finish date, finish status.
				BoundColumn mycolumn = new BoundColumn(); 
				mycolumn.HeaderText = "完成标志%"; 
				mycolumn.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
				mycolumn.ReadOnly  = true; 
				mycolumn.DataField = "nFinishStatus"; 
				this.dgdPublicInfo.Columns.AddAt(0,mycolumn);

				BoundColumn mycolumn1 = new BoundColumn(); 
				mycolumn1.HeaderText = "计划完成时间"; 
				mycolumn1.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
				mycolumn1.ReadOnly  = true; 
				mycolumn1.DataField = "dtPlanFinishDate"; 
				this.dgdPublicInfo.Columns.AddAt(0,mycolumn1);

					
				BoundColumn mycolumn2 = new BoundColumn(); 
				mycolumn2.HeaderText = "机会组总结"; 
				mycolumn2.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
				mycolumn2.ReadOnly  = true; 
				mycolumn2.DataField = "sOpportunitySumUp"; 
				this.dgdPublicInfo.Columns.AddAt(0,mycolumn2);

				BoundColumn mycolumn3 = new BoundColumn(); 
				mycolumn3.HeaderText = "机会组名称"; 
				mycolumn3.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
				mycolumn3.ReadOnly  = true; 
				mycolumn3.DataField = "sGroupName"; 
				this.dgdPublicInfo.Columns.AddAt(0,mycolumn3);

				#endregion
			}

			if(detail != null)
			{
				DataTable dt = new DataTable();
				// Converts the detail array into a DataTable whose columns match the
				// ActionGroupsDetail fields, so each BoundColumn's DataField finds its value; a
				// null result skips binding.
				dt = ArraryToDataTable.rConvertArraryToDataTable (detail,typeof(ActionGroupsDetail));
				this.dgdPublicInfo.DataSource = dt;
				this.dgdPublicInfo.DataBind();
				
			}

		}

		private void LnkBtnAction_Click(object sender, System.EventArgs e)
		{
			int nColCount = this.dgdPublicInfo.Columns.Count;
            // 刷新首页
            this.dgdPublicInfo.CurrentPageIndex = 0;
			if(nColCount > 0) // 清除列
				ClearDataBind();
			int nSelectIndex = 0;
			nSelectIndex = 4;
			this.txtSelectIndex.Text = nSelectIndex.ToString () ;
			// Shows list 4, whose number the paging handler and Page_Load later read back from
			// txtSelectIndex.
			InitDataGridAction(true);
		}
		private void InitDataCollaboration(bool bInitHead)
		{
			// The three arrays are passed to GetCollaborationEventsInfo. sFieldMethod and
			// sConditionInfo are built index by index, so a user ID of 42 pairs nToOperatorID with
			// "= 42", and sFieldName lists the requested fields.
			string[] sFieldName = new string[3];
			string[] sFieldMethod = new string[2];
			string[] sConditionInfo = new string[2];
			sFieldMethod[0] = "nToOperatorID";
			sFieldMethod[1] = "nToProjectID";
			sConditionInfo[0] = "= " + nUserID.ToString ();
			sConditionInfo[1] = " = " + nProjectID.ToString ();
			sFieldName[0] = "sIssueReson";
			sFieldName[1] = "sIssueContent";
			sFieldName[2] = "dtIssueDate";
			CollaborationEventsDB db = new CollaborationEventsDB ();
			CollaborationEventsDetail[] detail = db.GetCollaborationEventsInfo(sFieldName ,sFieldMethod ,sConditionInfo);
			if(bInitHead == true)
			{
				#region 构造行
				// Because each column is inserted at index 0, the final order is issue date,
				// content, reason.
				BoundColumn mycolumn = new BoundColumn(); 
				mycolumn.HeaderText = "发布原因"; 
				mycolumn.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
				mycolumn.ReadOnly  = true; 
				mycolumn.DataField = "sIssueReson"; 
				this.dgdPublicInfo.Columns.AddAt(0,mycolumn);


				BoundColumn mycolumn2 = new BoundColumn(); 
				mycolumn2.HeaderText = "发布内容"; 
				mycolumn2.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
				mycolumn2.ReadOnly  = true; 
				mycolumn2.DataField = "sIssueContent"; 
				this.dgdPublicInfo.Columns.AddAt(0,mycolumn2);

				BoundColumn mycolumn3 = new BoundColumn(); 
				mycolumn3.HeaderText = "发布时间"; 
				mycolumn3.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
				mycolumn3.ReadOnly  = true; 
				mycolumn3.DataField = "dtIssueDate"; 
				this.dgdPublicInfo.Columns.AddAt(0,mycolumn3);
				#endregion
			}

			if(detail != null)
			{
				DataTable dt = new DataTable();
				// Same conversion for CollaborationEventsDetail; nothing is bound when the query
				// returns null.
				dt = ArraryToDataTable.rConvertArraryToDataTable (detail,typeof(CollaborationEventsDetail));
				this.dgdPublicInfo.DataSource = dt;
				this.dgdPublicInfo.DataBind();
				
			}
		}

		private void LnkBtnCollaboration_Click(object sender, System.EventArgs e)
		{
			int nColCount = this.dgdPublicInfo.Columns.Count;
            // 刷新首页
            this.dgdPublicInfo.CurrentPageIndex = 0;
			if(nColCount > 0) // 清除列
				ClearDataBind();
			this.txtSelectIndex.Text = "5";
			// Shows list 5 with fresh columns.
			InitDataCollaboration(true);
		}
		private void InitDataGridMarkingAction(bool bInitHead)
		{
			string[] sFieldName = new string[4];
			string[] sFieldMethod = new string[2];
			string[] sConditionInfo = new string[2];
			sFieldMethod[0] = "nEntityID";
			sFieldMethod[1] = "dtEndDate";
			sConditionInfo[0] = " = " + nProjectID.ToString ();
			// The dtEndDate condition wraps today's date in single quotes, formatted by
			// ToShortDateString, which follows the current culture.
			sConditionInfo[1] = " >= '" + DateTime.Today.ToShortDateString() + "'";
			sFieldName[0] = "sMarkingActivityTopic";
			sFieldName[1] = "sDescription";
			sFieldName[2] = "dtBeginDate";
			sFieldName[3] = "dtEndDate";
			MarketingActivityDB db = new MarketingActivityDB ();
			MarketingActivityDetail[] detail = db.GetMarketingActivityInfo(sFieldName ,sFieldMethod ,sConditionInfo);
			if(bInitHead == true)
			{

				#region 构造行
					// After the inserts at index 0, the columns read topic, description, begin
					// date, end date.
					BoundColumn mycolumn = new BoundColumn(); 
					mycolumn.HeaderText = "计划结束时间"; 
					mycolumn.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
					mycolumn.ReadOnly  = true; 
					mycolumn.DataField = "dtEndDate"; 
					this.dgdPublicInfo.Columns.AddAt(0,mycolumn);

					BoundColumn mycolumn1 = new BoundColumn(); 
					mycolumn1.HeaderText = "计划开始时间"; 
					mycolumn1.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
					mycolumn1.ReadOnly  = true; 
					mycolumn1.DataField = "dtBeginDate"; 
					this.dgdPublicInfo.Columns.AddAt(0,mycolumn1);

					BoundColumn mycolumn2 = new BoundColumn(); 
					mycolumn2.HeaderText = "活动描述"; 
					mycolumn2.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
					mycolumn2.ReadOnly  = true; 
					mycolumn2.DataField = "sDescription"; 
					this.dgdPublicInfo.Columns.AddAt(0,mycolumn2);

					BoundColumn mycolumn3 = new BoundColumn(); 
					mycolumn3.HeaderText = "营销活动主题"; 
					mycolumn3.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
					mycolumn3.ReadOnly  = true; 
					mycolumn3.DataField = "sMarkingActivityTopic"; 
					this.dgdPublicInfo.Columns.AddAt(0,mycolumn3);
				#endregion
			}

			if(detail != null)
			{
				DataTable dt = new DataTable();
				// Same conversion for MarketingActivityDetail; nothing is bound when the query
				// returns null.
				dt = ArraryToDataTable.rConvertArraryToDataTable (detail,typeof(MarketingActivityDetail));
				this.dgdPublicInfo.DataSource = dt;
				this.dgdPublicInfo.DataBind();
				
			}
		}

		private void LnkBtnMarkingAction_Click(object sender, System.EventArgs e)
		{
			int nColCount = this.dgdPublicInfo.Columns.Count;
            // 刷新首页
            this.dgdPublicInfo.CurrentPageIndex = 0;
			if(nColCount > 0) // 清除列
				ClearDataBind();
            this.txtSelectIndex.Text = "6";
			// Shows list 6 with fresh columns.
			InitDataGridMarkingAction(true);
		}
		private void LnkBtnReceiveSum_Click(object sender, System.EventArgs e)
		{
			// Sends the user to OperatorMain.aspx, with the page to display in ShowUrl and this
			// page in ReturnUrl. Response.Redirect ends the current response, so no code after it
			// runs.
			string nextUrl = "../include/OperatorMain.aspx?sPageCode=SaleFromCharge&ShowUrl=../myhomepage/ReceiveCustomer.aspx&ReturnUrl=../myhomepage/SaleFromCharge.aspx";
			Response.Redirect(nextUrl);
		}

		private void LnkBtnSaleSum_Click(object sender, System.EventArgs e)
		{
			// Same redirect pattern, showing PersonSaleSummarize.aspx.
			string nextUrl = "../include/OperatorMain.aspx?sPageCode=SaleFromCharge&ShowUrl=../myhomepage/PersonSaleSummarize.aspx&ReturnUrl=../myhomepage/SaleFromCharge.aspx";
			Response.Redirect(nextUrl);
		}
        /// <summary>
        /// On a paging postback, Page_Load has already rebuilt the grid with columns for the
        /// current list, so this handler rebinds with false to avoid adding a second set of
        /// columns.
        /// </summary>
        private void dgdPublicInfo_PageIndexChanged(object source, DataGridPageChangedEventArgs e) 
        {
            int nSelectIndex = int.Parse(this.txtSelectIndex.Text);
            // The new page index is set before rebinding so that DataBind renders the requested
            // page.
            this.dgdPublicInfo.CurrentPageIndex = e.NewPageIndex;
            switch (nSelectIndex)
            {
                case 1:
                    this.InitDataGridSale(1, false);
                    break;
                case 2:
                    this.InitDataGridSale(2, false);
                    break;
                case 3:
                    this.InitDataGridSale(3, false);
                    break;
                case 4:
                    this.InitDataGridAction(false);
                    break;
                case 5:
                    this.InitDataCollaboration(false);
                    break;
                case 6:
                    this.InitDataGridMarkingAction(false);
                    break;
            }
        }
		#endregion

		#region 
		// 初始化销售进程
		private void InitDataGridSale(int nType,bool bInit)
		{
			DateTime dtBeginDataTime = DateTime.Today;
			DateTime dtEndDataTime = DateTime.Today;
			
			#region 构造行
			// Columns are inserted at index 0, so the grid reads process name, room, customer,
			// finish time. bInit is false only when paging, because Page_Load has already added
			// the columns.
			if(bInit == true)
			{
				// 完成时间
				BoundColumn mycolumn1 = new BoundColumn(); 
				mycolumn1.HeaderText = "完成时间"; 
				mycolumn1.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(100);
				mycolumn1.ReadOnly  = true; 
				mycolumn1.DataField = "dtFinishTimeLimit"; 
				this.dgdPublicInfo.Columns.AddAt(0,mycolumn1);

				// 客户名称
				BoundColumn mycolumn2 = new BoundColumn(); 
				mycolumn2.HeaderText = "客户名称"; 
				mycolumn2.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(80);
				mycolumn2.ReadOnly  = true; 
				mycolumn2.DataField = "sAllCustomerName"; 
				this.dgdPublicInfo.Columns.AddAt(0,mycolumn2);

				// 房间名称
				BoundColumn mycolumn3 = new BoundColumn(); 
				mycolumn3.HeaderText = "房间名称"; 
				mycolumn3.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(200);
				mycolumn3.ReadOnly  = true; 
				mycolumn3.DataField = "sHouseName"; 
				this.dgdPublicInfo.Columns.AddAt(0,mycolumn3);

				// 进程名称
				BoundColumn mycolumn = new BoundColumn(); 
				mycolumn.HeaderText = "进程名称"; 
				mycolumn.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(120);
				mycolumn.ReadOnly  = true; 
				mycolumn.DataField = "sItemName"; 
				this.dgdPublicInfo.Columns.AddAt(0,mycolumn);
			}
			#endregion

			int nNumber = nType;
			ProcessDB db = new ProcessDB();
			// nType, which is 1, 2 or 3 depending on the link, selects the task set, and today's
			// date is passed as both ends of the range.
			ProcessTaskDetail[] detail = db.rGetProcessTask(nUserID, nProjectID, nNumber, nRoleID, dtBeginDataTime, dtEndDataTime);
			if(detail != null)
			{
				int nCount = 0;
				nCount = detail.Length;
				DataTable dt = new DataTable();
				// Converts the array into a DataTable whose columns match the ProcessTaskDetail
				// fields, so the BoundColumns can bind by name.
				dt = ArraryToDataTable.rConvertArraryToDataTable (detail,typeof(ProcessTaskDetail));
				this.dgdPublicInfo.DataSource = dt;
				this.dgdPublicInfo.DataBind();
				
			}

		}
		// 初始化统计数量
		private void InitCountNumber()
		{
			SaleReportDB db = new SaleReportDB();
			// Each count becomes part of a link caption; for example, nCollaborationTask 5 gives
			// 任务协作(5). Page_Load calls this only on first load.
			MyTaskNumberDetail detail = db.rStatMyTaskNumber(nUserID,nRoleID);
			if(detail != null)
			{
				LnkBtnCollaboration.Text = "任务协作(" + detail.nCollaborationTask.ToString() + ")";
				LnkBtnPromote.Text = "促进成交(" + detail.nAccelerateBaragin.ToString() + ")";
				LnkBtnSupervise.Text = "督办手续(" + detail.nPressTask.ToString() + ")";
				this.LnkBtnPress.Text = "催交欠款(" + detail.nPressPayment.ToString() + ")";
				this.LnkBtnAction.Text = "销售机会(" + detail.nOpportunityTask.ToString() + ")";
				this.LnkBtnMarkingAction.Text = "营销活动(" + detail.nMarketingActivity.ToString() + ")";
			}
		}

        private void LnkProjectSum_Click(object sender, System.EventArgs e)
        {
            // Same redirect pattern, showing ComanySaleSummarize.aspx.
            string nextUrl = "../include/OperatorMain.aspx?sPageCode=SaleFromCharge&ShowUrl=../myhomepage/ComanySaleSummarize.aspx&ReturnUrl=../myhomepage/SaleFromCharge.aspx";
            Response.Redirect(nextUrl);
        }

        private void LnkBtnSaleDetail_Click(object sender, System.EventArgs e)
        {
            // Same redirect pattern, showing MySaleDetailCount.aspx.
            string nextUrl = "../include/OperatorMain.aspx?sPageCode=SaleFromCharge&ShowUrl=../myhomepage/MySaleDetailCount.aspx&ReturnUrl=../myhomepage/SaleFromCharge.aspx";
            Response.Redirect(nextUrl);
        }
		#endregion

	}
}
