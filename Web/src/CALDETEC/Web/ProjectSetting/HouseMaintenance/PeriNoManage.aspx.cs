/*
 * Lists the periods of one project in a paged grid and drives a detail user control for the
 * selected period. On first load, the project drop-down is filled for a company, the grid is bound
 * for the selected project, and the first row's ID is passed to MyUC.DataRefash. Selecting a row,
 * paging and changing project repeat that bind-then-load sequence. The button-list control's five
 * image buttons call MyUC methods; Insert and Update call UnLockUC, while row changes and Cancel
 * call LockUC.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.Include;


namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	public class PeriNoManage : PageBase
	{

		/// <summary>
		/// Set at the start of every Page_Load, so the handlers that run after Load can rely on it.
		/// </summary>
		private UCPeriNoDetail MyUC;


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
			this.ddlProject.SelectedIndexChanged +=
				new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.dgdPeriodNo.PageIndexChanged +=
				new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdPeriodNo_PageIndexChanged);
			this.dgdPeriodNo.SelectedIndexChanged +=
				new System.EventHandler(this.dgdPerioNo_SelectedIndexChanged);
			this.Load +=
				new System.EventHandler(this.Page_Load);
		}
		#endregion
		public PeriNoManage()
		{
		}
		protected System.Web.UI.UserControl UCPeriNoDetail;
		protected System.Web.UI.WebControls.DataGrid dgdPeriodNo;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.UserControl MyUCButtonList;

		/// <summary>
		/// Button handlers are attached on every request because subscriptions made in code are not
		/// kept across postbacks, and they must be in place during Load since postback click events
		/// are raised after it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			MyUC = (UCPeriNoDetail)UCPeriNoDetail;
			((UCButtonList)MyUCButtonList).ibtInsert.Click += 
				new System.Web.UI.ImageClickEventHandler(this.ibtAdd_Click);
			((UCButtonList)MyUCButtonList).ibtSave.Click += 
				new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((UCButtonList)MyUCButtonList).ibtDelete.Click += 
				new System.Web.UI.ImageClickEventHandler(this.ibtRemove_Click);
			((UCButtonList)MyUCButtonList).ibtCancel.Click += 
				new System.Web.UI.ImageClickEventHandler(this.ibtAbandon_Click);
			((UCButtonList)MyUCButtonList).ibtUpdate.Click += 
				new System.Web.UI.ImageClickEventHandler(this.ibtModify_Click);

			//在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				int nCompanyID;
				// When a ProjectID query value is present, it is parsed and used as the company ID
				// for ListAllProject; otherwise nGetCompanyID supplies it.
				if (Request.Params["ProjectID"]!=null)
					nCompanyID =int.Parse(Request.Params["ProjectID"].ToString());
				else
					nCompanyID=nGetCompanyID();
				// 初使锁定用户控件
				MyUC.LockUC();
				
				// 初使化项目名称下拉列表
				if (ListAllProject(nCompanyID)==true)
				{
					int nProjectID;
					nProjectID = int.Parse(ddlProject.SelectedItem.Value);
					// A result of 0 means at least one period was found; on -1 SelectedItem is
					// never read and MyUC only gets the LockUC call above.
					if (dgdPeriodNoBind(nProjectID)==0)
					{
						if (dgdPeriodNo.SelectedItem.Cells[0].Text!=null)
						{
							int nID=int.Parse(dgdPeriodNo.SelectedItem.Cells[0].Text); 
							MyUC.DataRefash(nID);
							((UCButtonList)MyUCButtonList).ibtListRefresh();
						}
					}
				}
			}
		}

		#region 网格数据的绑定
		/// <summary>
		/// 该方法负责网络数据的初始化
		/// </summary>
		private int dgdPeriodNoBind(int nProjectID)
		{
			// Returns 0 when the service gave at least one period and -1 for a null or empty
			// result; callers test for 0 before reading SelectedItem.
			int nResult=-1;

			//设置查找条件
			string[] ColumnName={"nID","sPeriodName","sPeriodCode"};
			string[] sReference = {"nProjectID"};
			// The filter is an operator and value appended to the reference column, e.g. "=12" for
			// project 12.
			string[] Operation = {"="+nProjectID.ToString()};

			TraceDebug.nWriteLog(0,"项目：期:界面层","dgdPeriodNoBind",ColumnName);
			TraceDebug.nWriteLog(0,"项目：期:界面层","dgdPeriodNoBind",sReference);
			TraceDebug.nWriteLog(0,"项目：期:界面层","dgdPeriodNoBind",Operation);

			//构造业务逻辑层
			ProjectPeriodsDB objService = new ProjectPeriodsDB();
			//调用查找所有的期信息
			ProjectPeriodsDetail[] objObject = objService.GetProjectPeriodsInfo(ColumnName,sReference,Operation);

			TraceDebug.nWriteLog(0,"项目：期:界面层","dgdPeriodNoBind",objObject,typeof(ProjectPeriodsDetail));

			//把从业务逻辑层返回的数据集合转变为DataTable
			DataTable objTable = ArraryToDataTable.rConvertArraryToDataTable(objObject, typeof(ProjectPeriodsDetail));
			
			//计算一下Table的长度
			int nRecordCount = objTable.Rows.Count;
			
			//计算一下就得显示几页！
			int nPageCount;
			// The page count is a ceiling division: 23 records at PageSize 10 give 2 + 1 = 3
			// pages, and 20 records give 2. A stored page index past the last page, or a negative
			// one, falls back to page 0.
			int PageSize = dgdPeriodNo.PageSize;
			if(nRecordCount % PageSize == 0)
				nPageCount = nRecordCount / PageSize;
			else
				nPageCount = nRecordCount / PageSize + 1;
			
			// SelectedIndex counts from the top of the current page, whose row count is
			// nRecordCount minus the rows on earlier pages. For example, 23 records on page index
			// 2 leave 3 rows, so an index of 5, or -1, is reset to 0.
			if(nPageCount <= dgdPeriodNo.CurrentPageIndex || dgdPeriodNo.CurrentPageIndex < 0)
				dgdPeriodNo.CurrentPageIndex = 0;
			
			//重新设置当前选中的行
			//1.数据不为空
			//2.当前选中的行超过了当前页面的行数
			if(dgdPeriodNo.SelectedIndex == -1 ||
			   dgdPeriodNo.SelectedIndex >= nRecordCount - dgdPeriodNo.CurrentPageIndex * dgdPeriodNo.PageSize)
				dgdPeriodNo.SelectedIndex = 0;
			
			//绑定
			dgdPeriodNo.DataSource = objTable;
			dgdPeriodNo.DataBind();
			

			if (objObject!=null&&objObject.Length>0)
			{
				nResult=0;
			}
			return nResult;
		}
		#endregion

		#region 按钮
		private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			MyUC.UnLockUC();
			MyUC.NewRecord();

		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The period is saved under the project currently selected in the drop-down, using
			// both its ID and its displayed name.
			MyUC.SaveRecord(int.Parse(ddlProject.SelectedItem.Value),ddlProject.SelectedItem.Text);
		}

		private void ibtRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			MyUC.DelRecord();
		}

		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			MyUC.UnLockUC();
		}

		private void ibtAbandon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Reloads the selected period into MyUC and relocks it. Nothing happens when the grid
			// is empty, nothing is selected, or CheckData().IfStrToInt rejects the first cell, so
			// int.Parse only sees accepted text.
			if (dgdPeriodNo.Items.Count>0&&dgdPeriodNo.SelectedItem!=null&&new CheckData().IfStrToInt(dgdPeriodNo.SelectedItem.Cells[0].Text)==true)
			{
				int nID=int.Parse(dgdPeriodNo.SelectedItem.Cells[0].Text); 
				MyUC.DataRefash(nID);
				MyUC.LockUC();
				((UCButtonList)MyUCButtonList).ibtListRefresh();
			}
		}
		#endregion

		#region 网格事件
		private void dgdPerioNo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (dgdPeriodNo.SelectedItem.Cells[0].Text!=null)
			{
				int nID=int.Parse(dgdPeriodNo.SelectedItem.Cells[0].Text); 
				MyUC.DataRefash(nID);
				MyUC.LockUC();
				((UCButtonList)MyUCButtonList).ibtListRefresh();
			}
		}

		private void dgdPeriodNo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The page index is set before rebinding so that dgdPeriodNoBind clamps and binds the
			// requested page; the bind result is not checked before SelectedItem is read.
			dgdPeriodNo.CurrentPageIndex = e.NewPageIndex;
			dgdPeriodNoBind(int.Parse(ddlProject.SelectedItem.Value));
			if (dgdPeriodNo.SelectedItem.Cells[0].Text!=null)
			{
				int nID=int.Parse(dgdPeriodNo.SelectedItem.Cells[0].Text); 
				MyUC.DataRefash(nID);
				MyUC.LockUC();
				((UCButtonList)MyUCButtonList).ibtListRefresh();
			}
		}
		#endregion

		#region  公共方法
		/// <summary>
		/// Rebinds only the grid, leaving MyUC and the buttons as they are.
		/// </summary>
		public void RefrashDataGridBind(int nProjectID)
		{
			dgdPeriodNoBind(nProjectID);
		}
		#endregion

		#region 项目方法
		/// <summary>
		/// 加载项目到组合框中
		/// </summary>
		/// <param name="nCompanyID">公司ID</param>
		/// <returns>是否正确执行</returns>
		private bool ListAllProject(int nCompanyID)
		{
			// Stays false both for a null service result (the list stays empty) and for an empty
			// table (only the placeholder is bound), so callers then skip the grid.
			bool bResult= false;

			//Remove current nodes
			ddlProject.Items.Clear();

			string[] ColumnName={"nProjectID","sProjectName"};
			string[] ColReference = {"nCompanyID"};
			string[] Operation = {" = "+nCompanyID.ToString()};

			TraceDebug.nWriteLog(0,"项目：期:界面层","ListAllProject",ColumnName);
			TraceDebug.nWriteLog(0,"项目：期:界面层","ListAllProject",ColReference);
			TraceDebug.nWriteLog(0,"项目：期:界面层","ListAllProject",Operation);

			//构造业务逻辑层
            RealtyProjectsDB objService = new RealtyProjectsDB();
            RealtyProjectsDetail[] objObject = objService.GetRealtyProjectsInfo(ColumnName, ColReference, Operation);
			
			TraceDebug.nWriteLog(0,"项目：期:界面层","ListAllProject",objObject,typeof(RealtyProjectsDetail));
			if (objObject!=null)
			{
				//把从服务器得来的集合转变为DataTable
				DataTable objTable = ArraryToDataTable.rConvertArraryToDataTable(objObject, typeof(RealtyProjectsDetail));

				if (objTable.Rows.Count!=0)
				{
					ddlProject.DataSource = objTable;
					ddlProject.DataBind();
					bResult = true;
				}
					//添加记录“选择项目”在第一行
				else 
				{
					// A placeholder row with value "0" keeps the drop-down from being empty.
					DataRow objRow = objTable.NewRow();
					objRow["nProjectID"]="0";
					objRow["sProjectName"]="选择项目";
					objTable.Rows.InsertAt(objRow,0);
					ddlProject.DataSource = objTable;
					ddlProject.DataBind();

				}
			}	

			return bResult;
		}

		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ID!="")
			{
				for (int i=0;i<ddlProject.Items.Count;i++ )
				{
					// The page's own ID is matched against the item values and the first match is
					// selected; without a match, the user's choice stands.
					if (this.ID==ddlProject.Items[i].Value.ToString()) 
					{	
						ddlProject.Items[i].Selected = true;
						break;
					}
				}
				int nProjectID;
				nProjectID = int.Parse(ddlProject.SelectedItem.Value);
				if (dgdPeriodNoBind(nProjectID)==0)
				{
					if (dgdPeriodNo.SelectedItem.Cells[0].Text!=null)
					{
						int nID=int.Parse(dgdPeriodNo.SelectedItem.Cells[0].Text); 
						MyUC.DataRefash(nID);
						MyUC.LockUC();
						((UCButtonList)MyUCButtonList).ibtListRefresh();
					}
				}
			}
		}
		#endregion
	}
}
