/*
 * Lists the projects of the current company in a paged grid and shows the selected one in a detail
 * user control. The company ID is stored in txtCompanyID so that postback handlers can rebind with
 * it. Each rebind ends with the first row of the shown page selected; callers pass that row's ID
 * to myUC.DataRefash and call LockmyUC. When there are no projects, myUC is hidden and
 * ibtListInsert is called on the button list so that the first project can be added.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Debug;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.Include;



namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	public class ProjectManage : PageBase
	{
		#region 变量声明
		private UCProjectDetail myUC;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.UserControl myUCButtonList;
		protected System.Web.UI.UserControl myUCProjectDetail;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.DataGrid dgdProject;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		/// <summary>
		/// Recomputed in every Page_Load; the paging and insert handlers read the company ID from
		/// txtCompanyID instead.
		/// </summary>
		private int nCompanyID;
		#endregion

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{

			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.dgdProject.PageIndexChanged += 
				new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdProject_PageIndexChanged);
			this.dgdProject.SelectedIndexChanged += 
				new System.EventHandler(this.dgdProject_SelectedIndexChanged);
			this.Load += 
				new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 页面
		/// <summary>
		/// 初始化窗体
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The cast and the button wiring are redone on each request, in Load, before postback
			// click events are raised.
			myUC=(UCProjectDetail)myUCProjectDetail;
			((UCButtonList)myUCButtonList).ibtInsert.Click += 
				new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			((UCButtonList)myUCButtonList).ibtSave.Click += 
				new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((UCButtonList)myUCButtonList).ibtDelete.Click += 
				new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((UCButtonList)myUCButtonList).ibtCancel.Click += 
				new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((UCButtonList)myUCButtonList).ibtUpdate.Click += 
				new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
			
			//Put user code to initialize the page here
			//传送过来的公司ID
			if (Request.Params["nCompanyID"]!=null && Request.Params["nCompanyID"].ToString()==Session["nCompanyID"].ToString())
				nCompanyID =int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID =int.Parse(Session["nCompanyID"].ToString());

			// The query value is taken only when it equals the session value, so the result is
			// always the session's nCompanyID, which must be present for the page to load.
			txtCompanyID.Text =nCompanyID.ToString();
			


			//在此处放置用户代码以初始化页面	
			if (!Page.IsPostBack)
			{
				
				// 初使化公司名称 dgdProjectBind，如果没有记录返回0
				if (dgdProjectBind(nCompanyID)>0)
				{
					// dgdProjectBind returned the record count, so with more than zero rows
					// SelectedItem is the first row of page 0.
					if (dgdProject.SelectedItem.Cells[0].Text!=null)
					{
						int nID=int.Parse(dgdProject.SelectedItem.Cells[0].Text); 
						myUC.DataRefash(nID);
						myUC.LockmyUC();
						((UCButtonList)myUCButtonList).ibtListRefresh();
					}

				}
				else
				{
					//隐藏myuc控件是因为增加第一记录时，也不能让用户选定第一条记录 改变选择值
					myUC.Visible=false;
					((UCButtonList)myUCButtonList).ibtListInsert();
				}

			}
	}
		#endregion

		#region 网格数据的绑定
		/// <summary>
		/// 该方法负责网络数据的初始化
		/// </summary>
		private int dgdProjectBind(int nCompanyID)
		{
			// Returns the number of projects found for the company, or 0 for none.
			int nResult=0;

			//设置查找条件
			string[] ColumnName={"nProjectID","nCompanyID","nCityID","sProjectName","sCompanyName"};
			string[] nProjectID = {"nCompanyID"};
			// The filter text is "=" plus the company ID, e.g. "=7", applied to the nCompanyID
			// column.
			string[] Operation = {"="+nCompanyID.ToString()};

			//构造业务逻辑层
			RealtyProjectsDB objService = new RealtyProjectsDB();
			//调用查找所有的项目信息

			TraceDebug.nWriteLog(0,"项目设置(页面层)","ProjectManage/dgdProjectBind()","*************************************************");
			RealtyProjectsDetail[] objObject = objService.GetRealtyProjectsInfo(ColumnName,nProjectID,Operation);
			TraceDebug.nWriteLog(0,"项目设置(页面层)","ProjectManage/dgdProjectBind() 取到项目信息",objObject,typeof(RealtyProjectsDetail));
			TraceDebug.nWriteLog(0,"项目设置(页面层)","ProjectManage/dgdProjectBind()","*************************************************");
			
			//把从业务逻辑层返回的数据集合转变为DataTable
			DataTable objTable = ArraryToDataTable.rConvertArraryToDataTable(objObject, typeof(RealtyProjectsDetail));
			
			//计算一下Table的长度
			int nRecordCount = objTable.Rows.Count;
			
			//计算一下就得显示几页！
			int nPageCount;
			// The page count is a ceiling division: 15 projects at PageSize 10 give 1 + 1 = 2
			// pages. A stored page index of 2 or more, or a negative one, resets to 0.
			int PageSize = dgdProject.PageSize;
			if(nRecordCount % PageSize == 0)
				nPageCount = nRecordCount / PageSize;
			else
				nPageCount = nRecordCount / PageSize + 1;
			
			if(nPageCount <= dgdProject.CurrentPageIndex || dgdProject.CurrentPageIndex < 0)
				dgdProject.CurrentPageIndex = 0;
			
			//重新设置当前选中的行
			//1.数据不为空
			//2.当前选中的行超过了当前页面的行数
			if(dgdProject.SelectedIndex == -1 || dgdProject.SelectedIndex >= nRecordCount)
				dgdProject.SelectedIndex = 0;
			
			//绑定
			dgdProject.DataSource = objTable;
			dgdProject.DataBind();
			// Whatever the check above chose, the selection ends on the first row of the bound
			// page, so every caller loads that row's project.
			dgdProject.SelectedIndex=0;

			nResult = nRecordCount;
			return nResult;
		}
		#endregion

		#region 网格事件
		/// <summary>
		/// 处理DataGrid当前选中的行已经改变的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgdProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (dgdProject.SelectedItem.Cells[0].Text!=null)
			{
				int nID=int.Parse(dgdProject.SelectedItem.Cells[0].Text); 
				myUC.DataRefash(nID);
				myUC.LockmyUC();
				((UCButtonList)myUCButtonList).ibtListRefresh();
			}
		}

		/// <summary>
		/// DataGrid翻页控制
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgdProject_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdProject.CurrentPageIndex = e.NewPageIndex;
			// Reads back the company ID that Page_Load stored in txtCompanyID; the local
			// nCompanyID hides the field of the same name.
			if (txtCompanyID.Text!=null)
			{
				int nCompanyID= int.Parse(txtCompanyID.Text);
				dgdProjectBind(nCompanyID);
				if (dgdProject.SelectedItem.Cells[0].Text!=null)
				{
					int nID=int.Parse(dgdProject.SelectedItem.Cells[0].Text); 
					myUC.DataRefash(nID);
					myUC.LockmyUC();
					((UCButtonList)myUCButtonList).ibtListRefresh();
				}
			}
		}
		#endregion

		#region 按钮
		/// <summary>
		/// 新增用户控件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Unlocked before NewRecord, which takes the company ID, and made visible because it
			// is hidden when the company has no projects.
			myUC.unLockmyUC();
			//新增一行
			myUC.NewRecord(int.Parse(txtCompanyID.Text));
			myUC.Visible=true;
		}
		
		/// <summary>
		/// 保存用户控件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			myUC.ButtonSave();
		}

		/// <summary>
		/// 删除用户控件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			myUC.DeleteProject();
		}

		/// <summary>
		/// 修改用户控件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			myUC.unLockmyUC();
		}

		/// <summary>
		/// 取消用户控件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			// With rows present, the selected project is reloaded and LockmyUC is called. With
			// none, myUC is hidden again and ibtListInsert is called, matching the empty case in
			// Page_Load.
			if (dgdProject.Items.Count>0)
			{
				int nID=int.Parse(dgdProject.SelectedItem.Cells[0].Text); 
				myUC.DataRefash(nID);
				myUC.LockmyUC();
				((UCButtonList)myUCButtonList).ibtListRefresh();
			}
			else
			{
				//初使化按钮
				myUC.Visible=false;
				((UCButtonList)myUCButtonList).ibtListInsert();
			}
		}
		#endregion

		#region 刷新网格事件
		/// <summary>
		/// The parameter is passed to dgdProjectBind as the company ID. After rebinding, the first
		/// row is loaded into myUC, or with no rows the page returns to the empty-list state.
		/// </summary>
		public void RefrashDataGridBind(int nID)
		{
			dgdProjectBind(nID);
			if (dgdProject.Items.Count>0)
			{
				int nProjectID=int.Parse(dgdProject.SelectedItem.Cells[0].Text); 
				myUC.DataRefash(nProjectID);
				myUC.LockmyUC();
				((UCButtonList)myUCButtonList).ibtListRefresh();
			}
			else
			{
				//初使化按钮
				myUC.Visible=false;
				((UCButtonList)myUCButtonList).ibtListInsert();
			}
		}
		/// <summary>
		/// Rebinds the grid only, leaving myUC and the buttons unchanged.
		/// </summary>
		public void RefrashDataGridBind1(int nID)
		{
			dgdProjectBind(nID);
		}
		#endregion

	}
}
