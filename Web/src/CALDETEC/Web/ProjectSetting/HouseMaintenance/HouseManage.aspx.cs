/*
 * Maintains the company's room (house) records on one page. Cascading lists go from project to
 * region to building, then to unit and floor, and narrow a paged grid of houses. The selected grid
 * row is loaded into the house detail user control, which does the editing. Each bind method fills
 * its own list and then calls the next level down. When a level comes back empty, that level and
 * every level below it get one disabled item with value "-1", and the grid is cleared. The
 * button-list control's image buttons are wired in OnInit, and their handlers delegate to the
 * detail control. The company id is resolved once per request and kept in txtCompanyID, which
 * later handlers read.
 */
using System;
using System.Collections;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Config;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.Include;
using CALDETEC.Web.ProjectSetting;

namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	/// <summary>
	/// 房间资料，对应DB表名Houses和页面房间资料模块
	/// </summary>
	public class HouseManage : CALDETEC.Web.PageBase
	{
		#region Personal page controllers
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.UserControl	myUCHouseDetail;
		/// <summary>
		/// Holds the same instance as myUCHouseDetail, cast once in OnInit so handlers can call its
		/// detail methods directly.
		/// </summary>
		private UCHouseDetail						myUC;
		protected System.Web.UI.WebControls.DataGrid dgdHouse;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.Label lbl;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.DropDownList ddlBuildings;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Label lblUnit;
		protected System.Web.UI.WebControls.Label lblFloor;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		/// <summary>
		/// Carries the company id resolved in Page_Load; handlers parse it back as the member key
		/// they pass to the detail control.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		/// <summary>
		/// Declared as a plain UserControl and cast to UCButtonList wherever its buttons or
		/// visibility are used.
		/// </summary>
		protected System.Web.UI.UserControl	myUCButtonList;
		#endregion
  
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			// The typed cast and the button wiring happen here, before Page_Load, so the click
			// handlers are attached in time for postback events to reach them.
			myUC					= (UCHouseDetail)myUCHouseDetail;
			((UCButtonList)myUCButtonList).ibtInsert.Click		+= new ImageClickEventHandler(ibtInsert_Click);
			((UCButtonList)myUCButtonList).ibtSave.Click		+= new ImageClickEventHandler(ibtSave_Click);
			((UCButtonList)myUCButtonList).ibtDelete.Click		+= new ImageClickEventHandler(ibtDelete_Click);
			((UCButtonList)myUCButtonList).ibtCancel.Click		+= new ImageClickEventHandler(ibtCancel_Click);
			((UCButtonList)myUCButtonList).ibtUpdate.Click		+= new ImageClickEventHandler(ibtUpdate_Click);
			((UCButtonList)myUCButtonList).ibtListUpdateAndDelete();
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdHouse.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdHouse_PageIndexChanged);
			this.dgdHouse.SelectedIndexChanged += new System.EventHandler(this.dgdHouse_SelectedIndexChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ddlBuildings.SelectedIndexChanged += new System.EventHandler(this.ddlBuildings_SelectedIndexChanged);
			this.ddlUnit.SelectedIndexChanged += new System.EventHandler(this.ddlUnit_SelectedIndexChanged);
			this.ddlFloor.SelectedIndexChanged += new System.EventHandler(this.ddlUnit_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region Page Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			int nCompanyID;
			// The request parameter is used only when it equals the session's company id, so a
			// request for another company falls back to the session value. Example: session 7 and
			// parameter 9 give 7.
			if (Request.Params["nCompanyID"]!=null && Request.Params["nCompanyID"].ToString()==Session["nCompanyID"].ToString())
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());//公司ID
			// Written on every load, including postbacks, so handlers that run after Page_Load can
			// parse it.
			txtCompanyID.Text = nCompanyID.ToString();
			CALDETEC.Web.Toolkit.CheckData CtoolCheckData = new CALDETEC.Web.Toolkit.CheckData();
			if (!this.Page.IsPostBack)
			{
				// The cascade is built only on the first request; on postbacks the lists keep
				// their items through view state, and the change handlers rebind the lower levels.
				ddlProjectBind(nCompanyID);
			}
		}
		#endregion
		#region 页面relation事件处理程序
		/// <summary>
		/// ddlProjectBind
		/// </summary>
		/// <param name="nCompanyID"></param>
		private void ddlProjectBind(int nCompanyID)
		{
			int i;
			string[] sFields = new string[2];
			string[] sParamName= new string[1];
			string[] sParamValue = new string[1];
			sFields[0] = "nProjectID";
			sFields[1] = "sProjectName";
			sParamName[0]="nCompanyID";
			// Each filter value carries its comparison operator in front of the value, for example
			// "=7". Names and values are parallel arrays matched by index.
			sParamValue[0]="="+nCompanyID.ToString();
			RealtyProjectsDetail[] arryProjectsDetail = new RealtyProjectsDB().GetRealtyProjectsInfo(sFields,sParamName,sParamValue);
			TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","ddlProjectBind","sQueryContent="+sFields+", sParamName="+sParamName+", sParamValue="+sParamValue);
			DataTable dtProjects = ArraryToDataTable.rConvertArraryToDataTable(arryProjectsDetail,typeof(RealtyProjectsDetail));
			i = dtProjects.Rows.Count;
			if(i > 0)
			{
				ddlProject.DataValueField		= "nProjectID";
				ddlProject.DataTextField		= "sProjectName"; 
				ddlProject.DataSource			= dtProjects;
				ddlProject.DataBind();
				// After DataBind the first project is selected, so the cascade continues from the
				// first project in the list.
				ddlRegionBind(int.Parse(ddlProject.SelectedItem.Value));
				ddlProject.Enabled = true;
			}
			else
			{
				// No projects: every level gets a single item with value "-1" and is disabled.
				// This way later int.Parse calls on SelectedItem.Value still give -1 instead of
				// failing on an empty list.
				ddlProject.Items.Clear();
				ddlProject.Items.Add("没有项目");
				ddlProject.Items[0].Value = "-1";
				ddlProject.Enabled = false;
				ddlRegion.Items.Clear();
				ddlRegion.Items.Add("没有小区");
				ddlRegion.Items[0].Value = "-1";
				ddlRegion.Enabled = false;

				ddlBuildings.Items.Clear();
				ddlBuildings.Items.Add("没有大楼");
				ddlBuildings.Items[0].Value = "-1";
				ddlBuildings.Enabled = false;

				ddlUnit.Items.Clear();
				ddlUnit.Items.Add("没有单元");
				ddlUnit.Items[0].Value		= "-1";
				ddlUnit.Enabled		= false;

				ddlFloor.Items.Clear();
				ddlFloor.Items.Add("没有楼层");
				ddlFloor.Items[0].Value		= "-1";
				ddlFloor.Enabled		= false;
				// No positive id is passed, so dgdHouseBind adds no filter conditions. The button
				// list and detail control are hidden after that call, overriding the visibility
				// dgdHouseBind just set, so this order must be kept.
				dgdHouseBind(0,-1,-1);
				((UCButtonList)myUCButtonList).Visible			= false; 
				myUC.Visible = false;
			}
		}
		/// <summary>
		/// ddlRegionBind
		/// </summary>
		/// <param name="nProjectID"></param>
		private void ddlRegionBind(int nProjectID)
		{
			string[] sFields = new string[2];
			string[] sParamName= new string[1];
			string[] sParamValue = new string[1];
			sFields[0] = "nRegionID";
			sFields[1] = "sRegionName";
			sParamName[0]="nProjectID";
			sParamValue[0]="="+nProjectID.ToString();
			BuildingRegionsDetail[] arryBuildingRegionsDetail = new BuildingRegionsDB().GetBuildingRegionsInfo(sFields,sParamName,sParamValue);
			TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","ddlRegionBind",arryBuildingRegionsDetail,typeof(BuildingRegionsDetail));
			DataTable dtRegions = ArraryToDataTable.rConvertArraryToDataTable(arryBuildingRegionsDetail,typeof(BuildingRegionsDetail));
			if(dtRegions.Rows.Count > 0)
			{
				ddlRegion.DataValueField		= "nRegionID";
				ddlRegion.DataTextField		= "sRegionName"; 
				ddlRegion.DataSource			= dtRegions;
				ddlRegion.DataBind();
				ddlRegion.Enabled = true;
				// Enabled before recursing so that the building step runs against a populated
				// region list.
				ddlBuildingBind(int.Parse(ddlRegion.SelectedItem.Value));
			}
			else
			{
				ddlRegion.Items.Clear();
				ddlRegion.Items.Add("没有小区");
				ddlRegion.Items[0].Value = "-1";
				ddlRegion.Enabled = false;

				ddlBuildings.Items.Clear();
				ddlBuildings.Items.Add("没有大楼");
				ddlBuildings.Items[0].Value = "-1";
				ddlBuildings.Enabled = false;

				ddlUnit.Items.Clear();
				ddlUnit.Items.Add("没有单元");
				ddlUnit.Items[0].Value		= "-1";
				ddlUnit.Enabled		= false;

				ddlFloor.Items.Clear();
				ddlFloor.Items.Add("没有楼层");
				ddlFloor.Items[0].Value		= "-1";
				ddlFloor.Enabled		= false;
				dgdHouseBind(0,-1,-1);
				((UCButtonList)myUCButtonList).Visible			= false; 
				myUC.Visible = false;
			}
		}
		/// <summary>
		/// ddlBuildingBind
		/// </summary>
		/// <param name="nRegionID"></param>
		private void ddlBuildingBind(int nRegionID)
		{
			int nBuildingID;
			string[] sFields = new string[2];
			string[] sParamName= new string[1];
			string[] sParamValue = new string[1];
			sFields[0] = "nBuildingID";
			sFields[1] = "sBuildingName";
			sParamName[0]="nRegionID";
			sParamValue[0]="="+nRegionID.ToString();
			BuildingsDetail[] arryBuildingsDetail = new BuildingsDB().GetBuildingsInfo(sFields,sParamName,sParamValue);
			DataTable dtBuildings = ArraryToDataTable.rConvertArraryToDataTable(arryBuildingsDetail,typeof(BuildingsDetail));
			if(dtBuildings.Rows.Count > 0)
			{
				ddlBuildings.DataValueField		= "nBuildingID";
				ddlBuildings.DataTextField		= "sBuildingName"; 
				ddlBuildings.DataSource			= dtBuildings;
				ddlBuildings.DataBind();
				ddlBuildings.Enabled = true;
				// Units and floors are rebound first, so both reset to their "all" entry with
				// value -1. The grid is then bound with -1, -1 to match what those lists now show.
				nBuildingID = int.Parse(ddlBuildings.SelectedItem.Value);
				ddlUnitBind(nBuildingID);
				ddlFloorBind(nBuildingID);
				dgdHouseBind(nBuildingID,-1,-1);
			}
			else
			{
				ddlBuildings.Items.Clear();
				ddlBuildings.Items.Add("没有大楼");
				ddlBuildings.Items[0].Value = "-1";
				ddlBuildings.Enabled = false;

				ddlUnit.Items.Clear();
				ddlUnit.Items.Add("没有单元");
				ddlUnit.Items[0].Value		= "-1";
				ddlUnit.Enabled		= false;

				ddlFloor.Items.Clear();
				ddlFloor.Items.Add("没有楼层");
				ddlFloor.Items[0].Value		= "-1";
				ddlFloor.Enabled		= false;
				// Same trailing order as the other empty branches: the grid is bound first, then
				// the buttons and detail are hidden.
				dgdHouseBind(0,-1,-1);
				((UCButtonList)myUCButtonList).Visible			= false; 
				myUC.Visible = false;
			}
		}
		/// <summary>
		/// 绑定单元编号
		/// </summary>
		/// <param name="nBuildingID"></param>
		private void ddlUnitBind(int nBuildingID)
		{
			
			// Units are fetched by building; the unit list is always enabled, even when the
			// building has no units and only the "all" row remains.
			UnitDetail[] arryUnitDetail = new BuildingsDB().GetBuildingUnit(nBuildingID);
			TraceDebug.nWriteLog(0,"项目设置(页面层)","ddlUnitBind()返回数据：",arryUnitDetail,typeof(UnitDetail));
			DataTable dttable = ArraryToDataTable.rConvertArraryToDataTable(arryUnitDetail,typeof(UnitDetail));
			
			//构造一个ALL
			DataRow dr = dttable.NewRow();
			dr = dttable.NewRow();
			// The "all" row gets value -1 and is inserted at index 0, so it is the default
			// selection after DataBind. dgdHouseBind treats -1 as no unit filter.
			dr["nUnitSN"] = "-1";
			dr["sUnitName"] = "所有";
			dttable.Rows.InsertAt(dr,0);

			ddlUnit.DataValueField	= "nUnitSN";
			ddlUnit.DataTextField	= "sUnitName"; 
			ddlUnit.DataSource		= dttable;
			ddlUnit.DataBind();
			ddlUnit.Enabled = true;
			
		}
		/// <summary>
		/// 绑定楼层编号
		/// </summary>
		/// <param name="nBuildingID"></param>
		private void ddlFloorBind(int nBuildingID)
		{
			FloorDetail[] FloorDetail = new BuildingsDB().GetBuildingFloor(nBuildingID);
			DataTable dttable = ArraryToDataTable.rConvertArraryToDataTable(FloorDetail,typeof(FloorDetail));
			// DataSource is assigned before the "all" row is inserted. This still works because
			// the row goes into the same DataTable before DataBind reads it.
			ddlFloor.DataSource			= dttable;
			ddlFloor.DataValueField		= "nFloorNo";
			ddlFloor.DataTextField		= "sFloorName";
			//构造一个ALL
			DataRow dr = dttable.NewRow();
			dr["nFloorNo"] = "-1";
			dr["sFloorName"] = "所有";
			dttable.Rows.InsertAt(dr,0);
			ddlFloor.DataBind();
			ddlFloor.Enabled = true;
		}

		/// <summary>
		/// 绑定数据到dataGrid
		/// </summary>
		/// <param name="nBuildingID"></param>
		/// <returns></returns>
		private int dgdHouseBind(int nBuildingID,int nUnitSN,int nFloorNo)
		{
			int nHouseCounts = 0;
			// 定义最后的返回结果
			string[] sFields = new String[1];
			ArrayList sParamNames = new ArrayList();
			ArrayList sParamValues	= new ArrayList();
			sFields[0] = "*";
			// Only positive ids become query conditions; 0 and the -1 "all" or placeholder values
			// add no condition for that column.
			if (nBuildingID > 0)
			{
				sParamNames.Add("nBuildingID");
				sParamValues.Add("="+nBuildingID.ToString());
			}
			if (nUnitSN > 0)
			{
				sParamNames.Add("nUnitSN");
				sParamValues.Add("="+nUnitSN.ToString());
			}
			if (nFloorNo > 0)
			{
				sParamNames.Add("nFloorNo");
				sParamValues.Add("="+nFloorNo.ToString());
			}
            // The ArrayLists are converted to string arrays because the query method takes
            // parallel string[] names and values.
            string[] sarryParamName = (string[])sParamNames.ToArray(typeof(string));
			string[] sarryParamValue = (string[])sParamValues.ToArray(typeof(string));
			HousesDetail[] arryHousesDetail = new HousesDB().GetHousesInfo(sFields,sarryParamName,sarryParamValue);
			DataTable dtHouses = ArraryToDataTable.rConvertArraryToDataTable(arryHousesDetail,typeof(HousesDetail));
			nHouseCounts = dtHouses.Rows.Count;
			int nHouseCount = nHouseCounts;
			int nPages;
			int nPageSize = dgdHouse.PageSize;
			// Page count is a ceiling division. Example: 23 houses with a page size of 10 gives 23
			// % 10 = 3, so 23 / 10 + 1 = 3 pages.
			if(nHouseCount % nPageSize ==0)
				nPages = nHouseCount/nPageSize;
			else
				nPages = (nHouseCount/nPageSize)+1;
			// A page index beyond the new result set is reset to page 0. Example: index 3 with
			// only 3 pages (valid indexes 0 to 2).
			if(nPages <= dgdHouse.CurrentPageIndex || dgdHouse.CurrentPageIndex < 0)
				dgdHouse.CurrentPageIndex = 0;

			// Resets the selection to the first row when nothing is selected or the index passes
			// the rows left from the current page onward. Example: 23 houses, page 2, 23 - 20 = 3
			// rows, so SelectedIndex 5 becomes 0.
			if(dgdHouse.SelectedIndex == -1 || dgdHouse.SelectedIndex >= nHouseCount - dgdHouse.CurrentPageIndex * nPageSize)
				dgdHouse.SelectedIndex = 0;
			
			//数据绑定
			dgdHouse.DataSource	= dtHouses;
			// The first grid cell of a row is expected to hold the numeric house id; every reader
			// of SelectedItem.Cells[0] parses it as one.
			dgdHouse.DataBind();
			if(nHouseCounts > 0)
			{
				int	tnHouseID = int.Parse(dgdHouse.SelectedItem.Cells[0].Text);
				int tnMemberKeyID = int.Parse(txtCompanyID.Text);
				// Loads the selected house into the detail control and locks it read-only until
				// Update or Insert unlocks it.
				myUC.DataRefash(tnHouseID,tnMemberKeyID);
				myUC.LockmyUC();
				((UCButtonList)myUCButtonList).Visible			= true; 
				((UCButtonList)myUCButtonList).ibtListUpdateAndDelete();
			}
			else
			{
				((UCButtonList)myUCButtonList).Visible			= true; 
				((UCButtonList)myUCButtonList).ibtListInsert();
			}
			// Returns the count of all matching houses, not only those on the current page;
			// callers use it to decide whether a row is selected.
			return nHouseCounts;
		}
		#endregion

		#region  Control event handlers (Web Form Designer generated code)
		/// <summary>
		/// 按下"新增"按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CALDETEC.Web.Toolkit.CheckData CtoolCheckData = new CALDETEC.Web.Toolkit.CheckData();
			// Each id falls back to 0 when its list value fails IfStrToInt. The "-1" placeholder
			// values are numeric, so they pass through as -1.
			int nMemberKeyID = int.Parse(txtCompanyID.Text);
			int nProjectID =0;
			if(CtoolCheckData.IfStrToInt(ddlProject.SelectedItem.Value))
				nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			int nRegionID = 0;
			if(CtoolCheckData.IfStrToInt(ddlRegion.SelectedItem.Value))
				nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
			String sProjectName = ddlProject.SelectedItem.Text;

			int nBuildingID = 0;
			if(CtoolCheckData.IfStrToInt(ddlBuildings.SelectedItem.Value))
				nBuildingID = int.Parse(ddlBuildings.SelectedItem.Value);
			String sBuildingName = ddlBuildings.SelectedItem.Text;
			// The detail control is unlocked before NewRecord, so the blank record opens editable
			// with project, region and building prefilled from the current selections.
			myUC.unLockmyUC();
			myUC.NewRecord(nMemberKeyID,nProjectID,nRegionID,nBuildingID,sProjectName,sBuildingName);
			myUC.Visible					= true;
			
		}
		/// <summary>
		/// 按下"保存"按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Saving is done entirely by the detail control; the page does not rebind the grid
			// itself.
			myUC.ButtonSave();
		}
		
		

		/// <summary>
		/// 按下"删除"按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Deletion is delegated to the detail control as well; any regrid happens outside this
			// handler.
			myUC.Delete();
		}
		/// <summary>
		/// 按下"修改"按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only unlocks the detail fields for editing; the changes are written when Save is
			// pressed.
			myUC.unLockmyUC();
		}
		/// <summary>
		/// 按下"取消"按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int tnHouseID= 0 ;
			int nBuildingID = 0;
			int tnMemberKeyID = int.Parse(txtCompanyID.Text);
			try
			{
				// If the house id cannot be parsed (for example, when there is no selected row),
				// the catch leaves tnHouseID at 0. nBuildingID then also stays 0, because the
				// building line is skipped.
				tnHouseID	= int.Parse(dgdHouse.SelectedItem.Cells[0].Text);
				nBuildingID = int.Parse(ddlBuildings.SelectedItem.Value); 
			}
			catch
			{   
				tnHouseID	= 0;
			}
			// With a selected house, the stored values are reloaded and the control is relocked,
			// discarding edits. With no house and a building id of 0 or more, only the insert
			// button stays. The last branch is reached only when a non-positive house id parsed
			// and the building is the -1 placeholder.
			if (tnHouseID > 0)
			{
				myUC.DataRefash(tnHouseID,tnMemberKeyID);
				myUC.LockmyUC();
				((UCButtonList)myUCButtonList).ibtListUpdateAndDelete();
			}
			else if(nBuildingID > -1)
			{
				((UCButtonList)myUCButtonList).Visible			= true; 
				myUC.Visible	 = false;
				((UCButtonList)myUCButtonList).ibtListInsert();

			}
			else
			{
				((UCButtonList)myUCButtonList).Visible			= false; 
				myUC.Visible	 = false;
			}
		}
		/// <summary>
		/// 改变数据表格dgdHouse索引
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgdHouse_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reloads the detail control from the clicked row's house id and returns it to
			// read-only with the update/delete buttons.
			if (dgdHouse.SelectedItem.Cells[0].Text != null)
			{
				int nHouseID= int.Parse(dgdHouse.SelectedItem.Cells[0].Text);
				int tnMemberKeyID = int.Parse(txtCompanyID.Text);
				myUC.DataRefash(nHouseID,tnMemberKeyID);
				myUC.LockmyUC();
				((UCButtonList)myUCButtonList).ibtListUpdateAndDelete();
			}
		}
		/// <summary>
		/// ddlProject_SelectedIndexChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//选择小区编号
			ddlRegionBind(int.Parse(ddlProject.SelectedItem.Value));
		}
		/// <summary>
		/// ddlRegion_SelectedIndexChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selecting a region rebuilds the building, unit and floor lists and the grid from
			// that region down.
			ddlBuildingBind(int.Parse(ddlRegion.SelectedItem.Value));
		}

		/// <summary>
		/// ddlBuildings_SelectedIndexChanged事件处理程序
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlBuildings_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nBuildingID;
			// Changing the building resets units and floors to "all", so the grid is then filtered
			// by building only.
			nBuildingID = int.Parse(ddlBuildings.SelectedItem.Value);
			ddlUnitBind(nBuildingID);
			ddlFloorBind(nBuildingID);
			int nUnitSN = int.Parse(ddlUnit.SelectedItem.Value);
			int nFloorNo = int.Parse(ddlFloor.SelectedItem.Value);
			int nHouseCount = dgdHouseBind(nBuildingID,nUnitSN,nFloorNo);
			// dgdHouseBind returns 0 for an empty grid, so SelectedItem is read only when rows
			// exist.
			if (nHouseCount>0 && dgdHouse.SelectedItem.Cells[0].Text != null)
			{
				int tnHouseID= int.Parse(dgdHouse.SelectedItem.Cells[0].Text);
				int tnMemberKeyID = int.Parse(txtCompanyID.Text);
				myUC.DataRefash(tnHouseID,tnMemberKeyID);
				myUC.LockmyUC();
				((UCButtonList)myUCButtonList).ibtListUpdateAndDelete();
			}
		}
		/// <summary>
		/// 指定要显示的DataGrids
		/// </summary>
		/// <param name="HidenID"></param>
		public void HidenTable(int HidenID)
		{
			// -1 hides the detail control and rebinds the grid with no filters. -2 hides both the
			// detail control and the button list. Any other value does nothing.
			switch( HidenID)
			{
				case -1: //如果 记录条数为0条
					myUC.Visible		= false; 
					dgdHouseBind(-1,-1,-1);
					break;
				case -2: //数据表格的明细区
					((UCButtonList)myUCButtonList).Visible			= false; 
					myUC.Visible =	false;
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// RefrashDataGridBind
		/// </summary>
		/// <param name="nID"></param>
		public void RefrashDataGridBind(int nID)
		{
			// nID is passed as the building id, and the unit and floor currently selected are kept
			// as filters.
			int nUnitSN = int.Parse(ddlUnit.SelectedItem.Value);
			int nFloorNo = int.Parse(ddlFloor.SelectedItem.Value);
			dgdHouseBind(nID,nUnitSN,nFloorNo);
		}

		/// <summary>
		/// ddlUnit_SelectedIndexChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Also handles ddlFloor changes (see InitializeComponent). It reads the building, unit
			// and floor together, so a change to either list rebinds with the current combination.
			int nBuildingID = int.Parse(ddlBuildings.SelectedItem.Value);
			int nUnitSN = int.Parse(ddlUnit.SelectedItem.Value);
			int nFloorNo = int.Parse(ddlFloor.SelectedItem.Value);
			int nHouseCount = dgdHouseBind(nBuildingID,nUnitSN,nFloorNo);
			if (nHouseCount>0 && dgdHouse.SelectedItem.Cells[0].Text != null)
			{
				int tnHouseID= int.Parse(dgdHouse.SelectedItem.Cells[0].Text);
				int tnMemberKeyID = int.Parse(txtCompanyID.Text);
				myUC.DataRefash(tnHouseID,tnMemberKeyID);
				myUC.LockmyUC();
				((UCButtonList)myUCButtonList).ibtListUpdateAndDelete();
			}
		}
		
		/// <summary>
		/// dgdHouse_PageIndexChanged
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgdHouse_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// SelectedIndex is set to -1 so dgdHouseBind selects the first row of the new page,
			// not an index carried over from the old one.
			dgdHouse.CurrentPageIndex = e.NewPageIndex;
			dgdHouse.SelectedIndex = -1;
			int nUnitSN = int.Parse(ddlUnit.SelectedItem.Value);
			int nFloorNo = int.Parse(ddlFloor.SelectedItem.Value);
			// The building, unit and floor filters are read again from the lists so paging keeps
			// the current filter.
			int nHouseCount = dgdHouseBind(int.Parse(ddlBuildings.SelectedItem.Value),nUnitSN,nFloorNo);
			if (nHouseCount>0 && dgdHouse.SelectedItem.Cells[0].Text != null)
			{
				int tnHouseID= int.Parse(dgdHouse.SelectedItem.Cells[0].Text);
				int tnMemberKeyID = int.Parse(txtCompanyID.Text);
				myUC.DataRefash(tnHouseID,tnMemberKeyID);
				myUC.LockmyUC();
				((UCButtonList)myUCButtonList).ibtListUpdateAndDelete();
			}

		}
		#endregion
	}
}
