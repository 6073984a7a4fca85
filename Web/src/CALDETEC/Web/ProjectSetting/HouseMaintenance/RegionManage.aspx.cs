/*
 * Lists the regions of one project in a paged grid and drives a detail user control for the
 * selected region. On first load, the project drop-down is filled for the company, the grid is
 * bound for the selected project, and the first row's ID goes to MyUC.DataRefash. Selecting a row,
 * paging or changing project repeats that bind-then-load sequence and calls LockUC. The
 * button-list control's image buttons call MyUC methods: Insert and Update call UnLockUC, and
 * Cancel reloads the record and calls LockUC.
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
	public class RegionManage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdRegion;

		/// <summary>
		/// Assigned from MyUCRegionDetail at the start of each Page_Load, before any handler can
		/// use it.
		/// </summary>
		private UCRegionDetail MyUC;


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
			this.dgdRegion.PageIndexChanged +=
				new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdRegion_PageIndexChanged);
			this.dgdRegion.SelectedIndexChanged +=
				new System.EventHandler(this.dgdRegion_SelectedIndexChanged);
			this.Load +=
				new System.EventHandler(this.Page_Load);
		}
		#endregion
		protected System.Web.UI.UserControl MyUCRegionDetail;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.UserControl MyUCButtonList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The cast and the button wiring are redone on every request, because neither survives
			// a postback and click events are raised only after Load.
			MyUC = (UCRegionDetail)MyUCRegionDetail;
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
				// The query's nCompanyID is used only when it equals nGetCompanyID, so the company
				// is always the one nGetCompanyID returns.
				if (Request.Params["nCompanyID"]!=null && Request.Params["nCompanyID"].ToString()==nGetCompanyID().ToString())
					nCompanyID =int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID=nGetCompanyID();
				// 初使锁定用户控件
				MyUC.LockUC();
				
				// 初使化项目名称下拉列表
				if (ListAllProject(nCompanyID)==true)
				{
					int nProjectID;
					nProjectID = int.Parse(ddlProject.SelectedItem.Value);
					// A result of 0 means regions were found; only then is SelectedItem read,
					// otherwise MyUC keeps the LockUC call above and shows no record.
					if (dgdRegionBind(nProjectID)==0)
					{
						if (dgdRegion.SelectedItem.Cells[0].Text!=null)
						{
							int nID=int.Parse(dgdRegion.SelectedItem.Cells[0].Text); 
							MyUC.DataRefash(nID);
							((UCButtonList)MyUCButtonList).ibtListRefresh();
						}
					}
				}
		}
		}

		#region 将RegionID对应绑定到网格中
		/// <summary>
		/// 将RegionID对应绑定到网格中
		/// </summary>
		private int dgdRegionBind(int nProjectID)
		{
			// Returns 0 when the service gave at least one region and -1 for a null or empty
			// result; the grid is bound either way.
			int nResult=-1;

			//设置查找条件
			string[] ColumnName={"nRegionID","sRegionCode","sRegionName","sPeriodNo"};
			// Rows are filtered on nProjectID with the text "=" plus the ID, e.g. "=12"; sPeriodNo
			// is requested alongside the region code and name.
			string[] sReference = {"nProjectID"};
			string[] Operation = {"="+nProjectID.ToString()};

			TraceDebug.nWriteLog(0,"项目：小区:界面层","dgdRegionBind",ColumnName);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","dgdRegionBind",sReference);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","dgdRegionBind",Operation);

			//构造业务逻辑层
			BuildingRegionsDB objService = new BuildingRegionsDB();
			//调用查找所有的小区
			BuildingRegionsDetail[] objObject = objService.GetBuildingRegionsInfo(ColumnName,sReference,Operation);

			TraceDebug.nWriteLog(0,"项目：小区:界面层","dgdRegionBind",objObject,typeof(BuildingRegionsDetail));

			//把从业务逻辑层返回的数据集合转变为DataTable
			DataTable objTable = ArraryToDataTable.rConvertArraryToDataTable(objObject, typeof(BuildingRegionsDetail));
			
			//计算一下Table的长度
			int nRecordCount = objTable.Rows.Count;
			
			//计算一下就得显示几页！
			int nPageCount;
			// The page count is a ceiling division: 31 regions at PageSize 10 give 31 % 10 = 1, so
			// 3 + 1 = 4 pages. A stored page index of 4 or more, or one below 0, resets to 0.
			int PageSize = dgdRegion.PageSize;
			if(nRecordCount % PageSize == 0)
				nPageCount = nRecordCount / PageSize;
			else
				nPageCount = nRecordCount / PageSize + 1;
			
			// After the page is clamped, a selection at or past the current page's row count is
			// reset. For example, 31 regions on page index 3 leave 31 - 30 = 1 row, so any index
			// above 0, and -1, becomes 0.
			if(nPageCount <= dgdRegion.CurrentPageIndex || dgdRegion.CurrentPageIndex < 0)
				dgdRegion.CurrentPageIndex = 0;
			
			//重新设置当前选中的行
			//1.数据不为空
			//2.当前选中的行超过了当前页面的行数
			if(dgdRegion.SelectedIndex == -1 ||
				dgdRegion.SelectedIndex >= nRecordCount - dgdRegion.CurrentPageIndex * dgdRegion.PageSize)
				dgdRegion.SelectedIndex = 0;
			
			//绑定
			dgdRegion.DataSource = objTable;
			dgdRegion.DataBind();
			

			// The result comes from the service array rather than the bound table.
			if (objObject!=null&&objObject.Length>0)
			{
				nResult=0;
			}
			return nResult;
		}


		/// <summary>
		/// 选定网格行改变事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgdRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The first cell of the selected row is parsed as the region ID, which is loaded into
			// MyUC before LockUC is called.
			if (dgdRegion.SelectedItem.Cells[0].Text!=null)
			{
				int nID=int.Parse(dgdRegion.SelectedItem.Cells[0].Text); 
				MyUC.DataRefash(nID);
				MyUC.LockUC();
				((UCButtonList)MyUCButtonList).ibtListRefresh();
			}
		}

		/// <summary>
		/// 按钮：新增事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			MyUC.UnLockUC();
			MyUC.NewRecord();

		}

		/// <summary>
		/// 按钮：保存
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The region is saved under the project currently selected in the drop-down.
			MyUC.SaveRecord(int.Parse(ddlProject.SelectedItem.Value));
		}

		/// <summary>
		/// 按钮：删除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			MyUC.DelRecord();
		}

		/// <summary>
		/// 按钮：修改
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			MyUC.UnLockUC();
		}

		/// <summary>
		/// 按钮：取消
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtAbandon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Cancel reloads the selected region and calls LockUC only when a row is selected and
			// CheckData().IfStrToInt accepts its first cell; otherwise MyUC is left as it is.
			if (dgdRegion.Items.Count>0&&dgdRegion.SelectedItem!=null&&new CheckData().IfStrToInt(dgdRegion.SelectedItem.Cells[0].Text)==true)
			{
				int nID=int.Parse(dgdRegion.SelectedItem.Cells[0].Text); 
				MyUC.DataRefash(nID);
				MyUC.LockUC();
				((UCButtonList)MyUCButtonList).ibtListRefresh();
			}
		}
		#endregion

		#region  公共方法

		/// <summary>
		/// 刷新dgdRegion的数据
		/// </summary>
		/// <param name="nProjectID">项目ID</param>
		public void RefrashDataGridBind(int nProjectID)
		{
			// Rebinds only the grid for the given project, leaving MyUC and the buttons unchanged.
			dgdRegionBind(nProjectID);
		}
		#endregion

		private void dgdRegion_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Set before rebinding so that the requested page is clamped and bound; the selection
			// is read only when the bind found regions.
			dgdRegion.CurrentPageIndex = e.NewPageIndex;
			int nProjectID=int.Parse(ddlProject.SelectedItem.Value);
			if (dgdRegionBind(nProjectID)==0)
			{
				if (dgdRegion.SelectedItem.Cells[0].Text!=null)
				{
					int nID=int.Parse(dgdRegion.SelectedItem.Cells[0].Text); 
					MyUC.DataRefash(nID);
					MyUC.LockUC();
					((UCButtonList)MyUCButtonList).ibtListRefresh();
				}
			}
		}
		#region 项目方法
		/// <summary>
		/// 加载项目到组合框中
		/// </summary>
		/// <param name="nCompanyID">公司ID</param>
		/// <returns>是否正确执行</returns>
		private bool ListAllProject(int nCompanyID)
		{
			// Returns true only when real projects were bound. A null result leaves the list empty
			// and an empty table binds just the placeholder; both return false, so the grid is not
			// bound.
			bool bResult= false;

			//Remove current nodes
			ddlProject.Items.Clear();

			string[] ColumnName={"nProjectID","sProjectName"};
			string[] sReference = {"nCompanyID"};
			string[] Operation = {" = "+nCompanyID.ToString()};

			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",ColumnName);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",sReference);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",Operation);

			//构造业务逻辑层
			RealtyProjectsDB objService = new RealtyProjectsDB();

			//调用查找所有的ID
			RealtyProjectsDetail[] objObject = objService.GetRealtyProjectsInfo(ColumnName, sReference, Operation);
			
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",objObject,typeof(RealtyProjectsDetail));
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
					// A placeholder row with value "0" is inserted at the top of the otherwise
					// empty table.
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
			if(this.ID!="")
			{
				for (int i=0;i<ddlProject.Items.Count;i++ )
				{
					// The page's own ID is compared with each item value and the first match is
					// selected; with no match, the user's choice stands, and the grid is rebound
					// for whichever project is selected.
					if (this.ID==ddlProject.Items[i].Value.ToString()) 
					{	
						ddlProject.Items[i].Selected = true;
						break;
					}
				}
				int nProjectID;
				nProjectID = int.Parse(ddlProject.SelectedItem.Value);
				if (dgdRegionBind(nProjectID)==0)
				{
					if (dgdRegion.SelectedItem.Cells[0].Text!=null)
					{
						int nID=int.Parse(dgdRegion.SelectedItem.Cells[0].Text); 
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
