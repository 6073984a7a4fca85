/*
 * Maintains building records through a chain of filters: the company picks the projects, the
 * selected project picks the areas in ddlRegion, and the selected area picks the rows of a paged
 * building grid. The selected grid row then drives the detail user control. On first load, and on
 * every dropdown, page or row change, the code rebinds the lists below the change in that order.
 * It then loads the selected building into the detail control, locks it and refreshes the button
 * list. The shared button bar's insert, save, delete, cancel and update buttons are wired on every
 * load to handlers that pass the work to the detail control.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	/// <summary>
	/// Summary description for BuildingManage.
	/// </summary>
	public class BuildingManage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lbl;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.DataGrid dgdBuilding;

		/// <summary>
		/// Typed view of MyUCBuildingDetail, set at the start of every Page_Load so that handlers
		/// running later in the same request can use it.
		/// </summary>
		private UCBuildingDetail MyUC;
		protected System.Web.UI.UserControl MyUCBuildingDetail;
		protected System.Web.UI.UserControl MyUCButtonList;

		/// <summary>
		/// Button handlers are attached on every request, postbacks included, because event wiring
		/// is not kept between requests; click events are raised after Load, so MyUC is already set
		/// when they run.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			MyUC = (UCBuildingDetail)MyUCBuildingDetail;
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(ibtAdd_Click);
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(ibtRemove_Click);
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(ibtAbandon_Click);
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(ibtModify_Click);
			
			if (!Page.IsPostBack)
			{
                int nCompanyID;
                // The query-string company ID is used only when it equals nGetCompanyID(), so both
                // branches give the same number: query 7 with a current company of 5 still yields
                // 5.
                if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].ToString()==nGetCompanyID().ToString())
                    nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
                else
                    nCompanyID = nGetCompanyID();
				// The detail control starts locked; only the insert and update buttons unlock it.
				MyUC.LockUC();
				// Regions and buildings are loaded only when the company has at least one real
				// project; otherwise the region dropdown is disabled.
				if (ListAllProject(nCompanyID))
				{
					ddlRegion.Enabled = true;
					//楼栋信息绑定
					int nProjectID = int.Parse(ddlProject.SelectedItem.Value);
					if(ListAllRegion(nProjectID))
					{
						int nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
						// dgdBuildingBind returns 0 only when buildings were found, so the detail
						// control is filled only when there is a row to read.
						if(dgdBuildingBind(nProjectID,nRegionID)==0)
						{
							if(dgdBuilding.SelectedItem.Cells[0].Text!=null)
							{
								int nBuildingID=int.Parse(dgdBuilding.SelectedItem.Cells[0].Text);
								MyUC.DataRefash(nBuildingID);
								((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
							}
						}
					}
				}
				else
					ddlRegion.Enabled = false;
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);

		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.dgdBuilding.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdBuilding_PageIndexChanged);
			this.dgdBuilding.SelectedIndexChanged += new System.EventHandler(this.dgdBuilding_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

		/// <summary>
		/// Unlocks the detail control for the selected project and starts a blank entry; nothing is
		/// stored until save.
		/// </summary>
		private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//新增模块
			MyUC.UnLockUC(int.Parse(ddlProject.SelectedItem.Value));
			MyUC.NewRecord();
		}

		/// <summary>
		/// The detail control receives both the value and the display text of the current project
		/// and region selections.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//保存模块
			MyUC.SaveRecord(ddlProject.SelectedItem.Value,ddlProject.SelectedItem.Text,
				ddlRegion.SelectedItem.Value,ddlRegion.SelectedItem.Text);
		}

		private void ibtRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//删除模块
			MyUC.DelRecord();
		}

		/// <summary>
		/// Update only unlocks the current record; storing the changes is left to save.
		/// </summary>
		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//修改模块
			MyUC.UnLockUC(int.Parse(ddlProject.SelectedItem.Value));
		}

		/// <summary>
		/// Cancel reloads the selected building over whatever the detail control shows and relocks
		/// it; it does nothing when the grid is empty or the first cell is not an integer.
		/// </summary>
		private void ibtAbandon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//取消模块
			if (dgdBuilding.Items.Count > 0 && dgdBuilding.SelectedItem!=null)
			{
				if(new CheckData().IfStrToInt(dgdBuilding.SelectedItem.Cells[0].Text))
				{
					int nID = int.Parse(dgdBuilding.SelectedItem.Cells[0].Text);
					MyUC.DataRefash(nID);
					MyUC.LockUC();
					((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
				}
			}
		}
		
		/// <summary>
		/// Returns true only when at least one project is bound. An empty result binds a single
		/// placeholder item with ID 0 and returns false. A null array leaves the dropdown empty and
		/// returns false.
		/// </summary>
		private bool ListAllProject(int nCompanyID)
		{
			//绑定项目列表到下拉菜单lstProject
			bool bExist = false;
			this.ddlProject.Items.Clear();
			//准备结果集
			string[] _Field = new String[2] {"nProjectID",
											 "sProjectName"};
			// _Table and _Where pair up by index: a column name and the comparison applied to it,
			// here nCompanyID with " = " plus the company ID.
			string[] _Table = new String[1] {"nCompanyID"};
			string[] _Where = new String[1]{" = "+nCompanyID};
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllProject",_Field);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllProject",_Table);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllProject",_Where);
			RealtyProjectsDB db = new RealtyProjectsDB();
			RealtyProjectsDetail[] arrProject = db.GetRealtyProjectsInfo(_Field,_Table,_Where);			
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllProject",arrProject,typeof(RealtyProjectsDetail));
			if (arrProject != null)
			{
				DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(arrProject,typeof(RealtyProjectsDetail));
				if (dt.Rows.Count != 0)
				{	
					this.ddlProject.DataSource = dt;
					this.ddlProject.DataBind();
					// SetProject acts only on indexes above 0, so with 0 the first bound project
					// stays selected.
					SetProject(0);
					bExist = true;
				}
				else
				{
					// The placeholder row keeps the dropdown non-empty so that reading
					// SelectedItem.Value later parses to 0.
					DataRow newDataRow = dt.NewRow();
					newDataRow["nProjectID"]="0";
					newDataRow["sProjectName"]="选择项目";
					//可选项目
					dt.Rows.InsertAt(newDataRow,0);
					this.ddlProject.DataSource = dt;
					this.ddlProject.DataBind();
				}
			}
			return bExist;
		}

		/// <summary>
		/// Rebuilds the region list for the newly chosen project. When regions exist, the grid is
		/// bound to the first region and its selected building is shown; otherwise the grid is
		/// bound with region 0, and the detail control is cleared and locked.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ID != "")
			{
				for(int i=0;i<this.ddlProject.Items.Count;i++)
				{
					if (this.ID == this.ddlProject.Items[i].Value.ToString())
					{
						this.ddlProject.Items[i].Selected = true;
						break;
					}
				}
				//楼栋信息绑定
				int nProjectID = int.Parse(ddlProject.SelectedItem.Value);
				if(ListAllRegion(nProjectID))
				{						
					int nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
					if(dgdBuildingBind(nProjectID,nRegionID)==0)
					{
						if(dgdBuilding.SelectedItem.Cells[0].Text!=null)
						{
							int nBuildingID=int.Parse(dgdBuilding.SelectedItem.Cells[0].Text);
							MyUC.DataRefash(nBuildingID);
							MyUC.LockUC();
							((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
						}
					}
				}
				else
				{
					dgdBuildingBind(nProjectID,0);
					MyUC.NewRecord();
					MyUC.LockUC();
				}
			}
		}

		/// <summary>
		/// Selects the item at nIndex only when 1 &lt;= nIndex &lt; item count; every other value
		/// leaves the selection as it is.
		/// </summary>
		private void SetProject(int nIndex)
		{
			//绑定项目列表到下拉菜单lstProject
			if (nIndex > 0 && nIndex < ddlProject.Items.Count)
			{
				ddlProject.Items[nIndex].Selected = true;
			}
		}

		/// <summary>
		/// Mirrors ListAllProject for the areas of one project, returning true only when real
		/// regions were bound and using a placeholder with ID 0 otherwise.
		/// </summary>
		private bool ListAllRegion(int nProjectID)
		{
			bool bExist = false;
			//绑定小区列表到下拉菜单lstRegion
			this.ddlRegion.Items.Clear();
			//准备结果集
			string[] _Field = new String[2] {"nRegionID",
											 "sRegionName"};
			string[] _Table = new String[1] {"nProjectID"};
			string[] _Where = new String[1]{" = "+nProjectID};
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",_Field);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",_Table);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",_Where);
			BuildingRegionsDB db = new BuildingRegionsDB();
			BuildingRegionsDetail[] arrRegion = db.GetBuildingRegionsInfo(_Field,_Table,_Where);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",arrRegion,typeof(BuildingRegionsDetail));
			if (arrRegion != null)
			{
				DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(arrRegion,typeof(BuildingRegionsDetail));
				if (dt.Rows.Count != 0)
				{	
					this.ddlRegion.DataSource = dt;
					this.ddlRegion.DataBind();
					SetRegion(0);
					bExist = true;
				}
				else
				{
					DataRow newDataRow = dt.NewRow();
					newDataRow["nRegionID"]="0";
					newDataRow["sRegionName"]="选择小区";
					//可选小区
					dt.Rows.InsertAt(newDataRow,0);
					this.ddlRegion.DataSource = dt;
					this.ddlRegion.DataBind();
				}
			}
			return bExist;	
		}

		/// <summary>
		/// Rebinds the grid for the current project and the new region, then shows and locks the
		/// selected building.
		/// </summary>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ID != "")
			{
				//小区选择框自动定位
				for(int i=0;i<this.ddlRegion.Items.Count;i++)
				{
					if (this.ID == this.ddlRegion.Items[i].Value.ToString())
					{
						this.ddlRegion.Items[i].Selected = true;
						break;
					}
				}
				//楼栋信息绑定
				int nProjectID = int.Parse(ddlProject.SelectedItem.Value);
				int nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
				if(dgdBuildingBind(nProjectID,nRegionID)==0)
				{
					if(dgdBuilding.SelectedItem.Cells[0].Text!=null)
					{
						int nBuildingID=int.Parse(dgdBuilding.SelectedItem.Cells[0].Text);
						MyUC.DataRefash(nBuildingID);
						MyUC.LockUC();
						((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
					}
				}
			}
		}

		private void SetRegion(int nIndex)
		{
			//绑定小区列表到下拉菜单lstRegion
			if (nIndex > 0 && nIndex < ddlRegion.Items.Count)
			{
				ddlRegion.Items[nIndex].Selected = true;
			}
		}

		/// <summary>
		/// Filters buildings by both project and region, clamps the grid's page and selection to
		/// the new row count, and binds. It returns 0 when buildings were found and -1 otherwise.
		/// </summary>
		private int dgdBuildingBind(int nProjectID,int nRegionID)
		{
			int nReturn = -1;
			//准备结果集
			string[] _Field = new String[4] {"nBuildingID",
											 "sBuildingName",
											 "sBuildingCode",
											 "sRegionName"};
			string[] _Table = new String[2] {"nProjectID","nRegionID"};
			string[] _Where = new String[2]{" = "+nProjectID,
											" = "+nRegionID};
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","dgdBuildingBind",_Field);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","dgdBuildingBind",_Table);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","dgdBuildingBind",_Where);
			BuildingsDB db = new BuildingsDB();
			BuildingsDetail[] arrBuilding = db.GetBuildingsInfo(_Field,_Table,_Where);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","dgdBuildingBind",arrBuilding,typeof(BuildingsDetail));
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(arrBuilding,typeof(BuildingsDetail));
			//以下3行使显示当前选择行正确（删除时）
			int nTotalCount = dt.Rows.Count;
			int nTotalPageCount;
			// Ceiling division: 21 rows at PageSize 10 give 21/10+1 = 3 pages, and 20 rows give
			// exactly 2.
			if (nTotalCount % dgdBuilding.PageSize == 0)
				nTotalPageCount = nTotalCount / dgdBuilding.PageSize;
			else
				nTotalPageCount = nTotalCount / dgdBuilding.PageSize + 1;
			// A page index past the last page, which can happen after rows shrink, is reset to the
			// first page; with 3 pages, index 3 becomes 0.
			if (nTotalPageCount <= dgdBuilding.CurrentPageIndex || dgdBuilding.CurrentPageIndex < 0)
				dgdBuilding.CurrentPageIndex = 0;
			// The selection must fall within the rows on the current page: with 21 rows on page 2
			// only 21-20 = 1 row exists, so a SelectedIndex of 4 is reset to 0, as is -1 for no
			// selection.
			if(dgdBuilding.SelectedIndex == -1 || dgdBuilding.SelectedIndex >= nTotalCount - dgdBuilding.CurrentPageIndex * dgdBuilding.PageSize)
				dgdBuilding.SelectedIndex = 0;

			dgdBuilding.DataSource = dt;
			dgdBuilding.DataBind();
			if (arrBuilding != null && arrBuilding.Length > 0)
				nReturn = 0;
			return nReturn;
		}

		private void dgdBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Column 0 of the grid holds nBuildingID, which is parsed and handed to the detail
			// control.
			if (dgdBuilding.SelectedItem.Cells[0].Text != null)
			{
				int nBuildingID = int.Parse(dgdBuilding.SelectedItem.Cells[0].Text);
				MyUC.DataRefash(nBuildingID);
				MyUC.LockUC();
				((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
			}
		}

		/// <summary>
		/// Moves to the requested page, rebinds with the current dropdown selections, then shows
		/// the row that dgdBuildingBind left selected on that page.
		/// </summary>
		private void dgdBuilding_PageIndexChanged (Object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) 
		{
			//去向新页
			dgdBuilding.CurrentPageIndex = e.NewPageIndex;						
			//setting PageIndex as page selected
			int nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			int nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
			dgdBuildingBind(nProjectID,nRegionID);
			
			//明细绑定
			if (dgdBuilding.SelectedItem.Cells[0].Text != null)
			{
				int nBuildingID = int.Parse(dgdBuilding.SelectedItem.Cells[0].Text);
				MyUC.DataRefash(nBuildingID);
				MyUC.LockUC();
				((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
			}
		}

		/// <summary>
		/// Lets code outside this page rebind the grid for a given project and region; unlike the
		/// handlers, it does not reload the detail control.
		/// </summary>
		public void RefrashDataGridBind(int nProjectID, int nRegionID)
		{	// refrash the GridDataGrid
			this.dgdBuildingBind(nProjectID, nRegionID) ;
		}
		

	}
}
