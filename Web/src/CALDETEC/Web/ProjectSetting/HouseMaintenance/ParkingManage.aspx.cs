/*
 * Lists parking spaces for a company's projects and lets a detail user control show, edit, save or
 * delete one of them. On first load the company comes from the session, and the project, region
 * and building drop-downs are filled in cascade. The Go button copies the chosen filter into
 * hidden text boxes, and dgdParkingBind and the grid handlers read only those boxes. Each time the
 * grid is bound or a row is selected, the first or chosen record goes to myUCParkingDetail. The
 * button-list user control toggles between update/delete and save/cancel modes around edits.
 */
using System;
using System.Data;

namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	/// <summary>
	/// Summary description for ParkingManage.
	/// </summary>
	public class ParkingManage : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		/// <summary>
		/// The txtn boxes keep the filter from the last Go click across postbacks, so paging and
		/// row selection keep using it even after the drop-downs are changed without pressing Go
		/// again.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnRegionID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnBuildingID;
		protected System.Web.UI.WebControls.DropDownList ddlBuildings;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label lbl;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DataGrid dgdParking;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.ImageButton ibtGo;
		/// <summary>
		/// Holds the scope code set in ibtGo_Click: 1 for the whole project, 2 for one region, 3
		/// for one building.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnType;
		protected CALDETEC.Web.Include.UCButtonList myUCButtonList;
		public UCParkingDetail myUCParkingDetail;

		#region 页面初始化加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if( !this.Page.IsPostBack )
			{
				int nCompanyID;
				// The query value is used only when it equals the session value, so nCompanyID
				// always ends up as the session's company.
				if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "" && Request.Params["nCompanyID"].ToString()==Session["nCompanyID"].ToString())
				{
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				}
				else
				{
					nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				}
				txtnCompanyID.Text = nCompanyID.ToString();
				// Both user controls stay hidden until a grid bind finds at least one parking
				// record.
				ddlProjectBind(nCompanyID);
				myUCButtonList.Visible =false;
				myUCParkingDetail.Visible =false;
			}
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			// The button-list handlers are wired here, on every request, so that clicks on its
			// image buttons reach this page on postback.
			CALDETEC_PageInit(this);
			this.myUCButtonList.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
			this.myUCButtonList.ibtListUpdateAndDelete();
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ibtGo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGo_Click);
			this.dgdParking.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdParking_PageIndexChanged);
			this.dgdParking.SelectedIndexChanged += new System.EventHandler(this.dgdParking_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}


		#endregion

		#region 绑定项目
		/// <summary>
		/// 绑定项目
		/// </summary>
		/// <param name="nCompanyID"></param>
		private void ddlProjectBind(int nCompanyID)
		{
			int rowsaffected;
			string[] fields=new string[2];
			string[] conditionFiles = new string[1];
			string[] conditionValues = new string[1];
			fields[0]="nProjectID";
			fields[1]="sProjectName";
			conditionFiles[0] = "nCompanyID";
			// A condition is a field name paired by index with an operator-prefixed value, e.g.
			// company 5 gives nCompanyID with "=5".
			conditionValues[0] = "=" + nCompanyID.ToString();

			CALDETEC.Common.Data.RealtyProjectsDetail[] ProjectInfo= new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(fields,conditionFiles,conditionValues);

			System.Data.DataTable dtProject =CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(ProjectInfo,typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
			rowsaffected =dtProject.Rows.Count;
				
			if(rowsaffected>0)
			{
				ddlProject.DataValueField="nProjectID";
				ddlProject.DataTextField="sProjectName";
				ddlProject.DataSource=dtProject;
				ddlProject.DataBind();
				// After DataBind the first project is the selected item, so its regions are loaded
				// and the building list is reset to the single -1 entry that goes with the -1
				// first region.
				ddlRegionBind(int.Parse(ddlProject.SelectedItem.Value));

				ddlBuildings.Items.Clear();
				ddlBuildings.Items.Add("所有大楼");
				ddlBuildings.Items[0].Value="-1";
				ddlBuildings.Enabled =true;

			}
			else
			{
				// With no projects, every drop-down gets one value-0 item and is disabled, and the
				// button list is hidden.
				ddlProject.Items.Clear();
				ddlProject.Items.Add("没有项目");
				ddlProject.Items[0].Value="0";
				ddlProject.Enabled=false;

				ddlRegion.Items.Clear();
				ddlRegion.Items.Add("没有小区");
				ddlRegion.Items[0].Value="0";
				ddlRegion.Enabled =false;


				ddlBuildings.Items.Clear();
				ddlBuildings.Items.Add("没有小区");
				ddlBuildings.Items[0].Value="0";
				ddlBuildings.Enabled =false;

				myUCButtonList.Visible =false;

	
			}
		}
	
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlRegionBind(int.Parse(ddlProject.SelectedItem.Value));
			// The building list is rebuilt from whatever region is selected in the region list
			// just rebuilt, whose first entry is the -1 row.
			ddlBuildingBind(int.Parse(ddlRegion.SelectedItem.Value));
		}
		#endregion
		
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlBuildingBind(int.Parse(ddlRegion.SelectedItem.Value));
		}

		#region 绑定项目小区	
		/// <summary>
		/// 绑定项目小区
		/// </summary>
		/// <param name="nProjectID"></param>
		private void ddlRegionBind(int nProjectID)
		{
			string[] fields=new string[2];
			string[] conditionFiles = new string[1];
			string[] conditionValues = new string[1];
			fields[0]="nRegionID";
			fields[1]="sRegionName";
			conditionFiles[0] = "nProjectID";
			conditionValues[0] = "=" + nProjectID.ToString();

			CALDETEC.Common.Data.BuildingRegionsDetail[] RegionInfo= new CALDETEC.DataAccess.BuildingRegionsDB().GetBuildingRegionsInfo(fields,conditionFiles,conditionValues);
			System.Data.DataTable dtRegion =CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(RegionInfo,typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
			
			DataRow drnew = dtRegion.NewRow();
			drnew["nRegionID"] = -1;
			drnew["sRegionName"]="所有小区";
			// The -1 row is inserted at index 0, so the default choice is every region, and the
			// list has at least this row even when the project has no regions.
			dtRegion.Rows.InsertAt(drnew,0);

			ddlRegion.DataValueField="nRegionID";
			ddlRegion.DataTextField="sRegionName";
			ddlRegion.DataSource=dtRegion;
			ddlRegion.DataBind();

			ddlRegion.Enabled=true;

		}
		#endregion
		private void ddlBuildingBind(int nRegionID)
		{
			// A region of -1 leaves the building list with only the -1 entry, which is why
			// ibtGo_Click treats region -1 with building -1 as the whole project.
			if(nRegionID==-1)
			{
				ddlBuildings.Items.Clear();
				ddlBuildings.Items.Add("所有大楼");
				ddlBuildings.Items[0].Value="-1";
				ddlBuildings.Enabled =true;
			}
			else
			{
				string[] fields=new string[2];
				string[] conditionFiles = new string[1];
				string[] conditionValues = new string[1];
				fields[0]="nBuildingID";
				fields[1]="sBuildingName";
				conditionFiles[0] = "nRegionID";
				conditionValues[0] = "=" + nRegionID.ToString();

				CALDETEC.Common.Data.BuildingsDetail[] BuildingsInfo= new CALDETEC.DataAccess.BuildingsDB().GetBuildingsInfo(fields,conditionFiles,conditionValues);
				System.Data.DataTable dtBuildings =CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(BuildingsInfo,typeof(CALDETEC.Common.Data.BuildingsDetail));
				// The -1 row is added only when buildings exist; otherwise the list is set to the
				// lone -1 entry and the method returns before binding.
				if(dtBuildings.Rows.Count>0)
				{
					DataRow drnew = dtBuildings.NewRow();
					drnew["nBuildingID"] = -1;
					drnew["sBuildingName"]="所有大楼";
					dtBuildings.Rows.InsertAt(drnew,0);
				}
				else
				{
					ddlBuildings.Items.Clear();
					ddlBuildings.Items.Add("所有大楼");
					ddlBuildings.Items[0].Value="-1";
					ddlBuildings.Enabled =true;
					return;
				}

				ddlBuildings.DataValueField="nBuildingID";
				ddlBuildings.DataTextField="sBuildingName";
				ddlBuildings.DataSource=dtBuildings;
				ddlBuildings.DataBind();

				ddlBuildings.Enabled=true;
			}
		}

		#region 车位信息获取并绑定Datagrid
		/// <summary>
		/// 车位信息获取并绑定Datagrid
		/// </summary>
		private void ibtGo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			int nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
			int nBuildingID = int.Parse(ddlBuildings.SelectedItem.Value);

			txtnProjectID.Text = nProjectID.ToString();
			txtnRegionID.Text = nRegionID.ToString();
			txtnBuildingID.Text = nBuildingID.ToString();

			myUCParkingDetail.txtnProjectID.Text = nProjectID.ToString();
			myUCParkingDetail.txtnRegionID.Text = nRegionID.ToString();
			myUCParkingDetail.txtnBuildingID.Text = nBuildingID.ToString();


			// Example: region 7 with building -1 gives type 2, so dgdParkingBind filters on
			// nRegionID "=7"; building 12 gives type 3 and filters on nBuildingID.
			if (nRegionID == -1 && nBuildingID == -1)
			{
				txtnType.Text="1"; //选择全部
			}
			else if(nBuildingID == -1)
			{
				txtnType.Text="2"; //选择部分（小区）

			}
			else
			{
				txtnType.Text ="3";  //选择部分（大楼）
			}
		
			dgdParkingBind();
		}

		public int dgdParkingBind()
		{
			int rowsaffected=0;
			int nProjectID = int.Parse(txtnProjectID.Text);
			int nRegionID = int.Parse(txtnRegionID.Text);
			int nBuildingID = int.Parse(txtnBuildingID.Text);
			int nType =int.Parse(txtnType.Text);
			// nMainID is the ID of the scope that was filtered on (project, region or building).
			// It is passed with nType to the detail control, and it stays -1 only if nType is not
			// 1, 2 or 3.
			int nMainID=-1; 
			string[] fields;
			string[] conditionFiles;
			string[] conditionValues;

			fields=new string[1];
			conditionFiles = new string[1];
			conditionValues = new string[1];
			// "*" requests every column; the grid's first cell is then read as the record ID.
			fields[0]="*";

			switch (nType)
			{
				case 1:
					conditionFiles[0] = "nProjectID";
					conditionValues[0] = "=" + nProjectID.ToString();
					nMainID = nProjectID;
					break;
				case 2:
					conditionFiles[0] = "nRegionID";
					conditionValues[0] = "=" + nRegionID.ToString();
					nMainID = nRegionID;
					break;
				case 3:
					conditionFiles[0] = "nBuildingID";
					conditionValues[0] = "=" + nBuildingID.ToString();
					nMainID = nBuildingID;
					break;
			}

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"项目设置(车位资料页面层)","dgdParkingBind()入口参数字段名称：",fields);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"项目设置(车位资料页面层)","dgdParkingBind()入口参数条件名：",conditionFiles);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"项目设置(车位资料页面层)","dgdParkingBind()入口参数条件名值：",conditionValues);

			CALDETEC.Common.Data.ParkingsDetail[] parkingarrary =  new CALDETEC.DataAccess.ParkingsDB().GetParkingsInfo(fields ,conditionFiles,conditionValues);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"项目设置(车位资料页面层))","dgdParkingBind()",parkingarrary,typeof(CALDETEC.Common.Data.ParkingsDetail));
			System.Data.DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(parkingarrary,typeof(CALDETEC.Common.Data.ParkingsDetail));

			int rowsaffectedInDataTable=dt.Rows.Count;
			
			rowsaffected=rowsaffectedInDataTable;
			//Datagrid 分页
			int totalpages   ;
			int pagesizes   = dgdParking.PageSize;
			// Ceiling division: 25 rows with PageSize 10 gives 25 % 10 = 5, so 25 / 10 + 1 = 3
			// pages. With no rows this gives 0 pages, and the check below resets the index to 0.
			if ((rowsaffectedInDataTable % pagesizes)==0)
			{
				totalpages = rowsaffectedInDataTable/pagesizes;
			}
			else
			{
				totalpages = rowsaffectedInDataTable/pagesizes+1;
			}
			// A page index past the last page (e.g. index 3 of 3 pages after the filter changed)
			// or below zero is reset to the first page before binding.
			if ((totalpages <= dgdParking.CurrentPageIndex)|| (dgdParking.CurrentPageIndex<0))
			{
				dgdParking.CurrentPageIndex = 0;	
			}
			// Selecting row 0 before DataBind makes SelectedItem the first row of the current
			// page, which supplies nRecordID below.
			dgdParking.SelectedIndex =0;
			dgdParking.DataSource=dt;
			dgdParking.DataBind();
			if (rowsaffected > 0)
			{
				int nRecordID = int.Parse(dgdParking.SelectedItem.Cells[0].Text);
				// The detail control is loaded read-only, and the button list is set back to
				// update/delete mode, so any unfinished edit is dropped when the grid is rebound.
				myUCParkingDetail.DataRefresh(nRecordID,nMainID,nType,nProjectID);
				myUCParkingDetail.LockmyUC();
				myUCParkingDetail.Visible =true;
				myUCButtonList.Visible =true;
				myUCButtonList.ibtListUpdateAndDelete();

			}
			else
			{
				myUCButtonList.Visible =false;
				myUCParkingDetail.Visible =false;
			}

			// Returns the total number of records matched, not the number shown on the current
			// page.
			return rowsaffected;
		}
		#endregion 车位信息获取并绑定Datagrid

		#region 车位信息表页码改变
		private void dgdParking_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored before rebinding; dgdParkingBind then reselects row 0 on
			// that page and shows its record in the detail control.
			dgdParking.CurrentPageIndex = e.NewPageIndex;
			dgdParkingBind();
		}
		#endregion

		#region 新增stand信息
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			// Saving is left entirely to the detail control; the grid is not rebound here.
			myUCParkingDetail.ButtonSave();
		}
		#endregion

		#region 删除车位信息
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{       
			// Deleting is also delegated; the grid and the button list keep their current state
			// here.
			myUCParkingDetail.Delete();
		}//车位删除
		#endregion

		#region 编辑车位信息
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Unlocks the detail control for editing and switches the buttons to save/cancel;
			// ibtCancel_Click reverses both steps.
			myUCParkingDetail.unLockmyUC();
			myUCButtonList.ibtListSaveAndCancel();
		}
		#endregion

		#region 编辑车位信息后取消
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			myUCParkingDetail.LockmyUC();
			myUCButtonList.ibtListUpdateAndDelete();
		}
		#endregion

		#region 车位信息选择
		private void dgdParking_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nProjectID = int.Parse(txtnProjectID.Text);
			int nRegionID = int.Parse(txtnRegionID.Text);
			int nBuildingID = int.Parse(txtnBuildingID.Text);
			int nType = int.Parse(txtnType.Text);
			int nMainID = -1;

			// The first cell of the clicked row holds the record ID. nMainID below follows the
			// same type-to-ID mapping as dgdParkingBind, so the detail control receives arguments
			// of the same kind.
			int nRecordID = int.Parse(dgdParking.SelectedItem.Cells[0].Text);
			switch (nType)
			{
				case 1:
					nMainID = nProjectID;
					break;
				case 2:
					nMainID = nRegionID;

					break;
				case 3:
					nMainID = nBuildingID;
					break;
			}
			myUCParkingDetail.DataRefresh(nRecordID,nMainID,nType,nProjectID);
			myUCParkingDetail.LockmyUC();
			// Unlike dgdParkingBind, this does not change the button list, so its current mode and
			// visibility stay as they were.
			myUCParkingDetail.Visible =true;
		}
		#endregion
	}
}
