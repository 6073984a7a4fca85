/*
 * Builds the signed-contracts detail report: the user narrows the data by project, by region or
 * period, then building, unit, floor and house, plus a signing date range and a customer name, and
 * the matching rows are shown in a grid that can be exported to Excel. On first load the dates are
 * set to today, the project list is filled, each lower drop-down is filled from the selection
 * above it, and the grid is bound once. The change handlers keep that chain consistent by
 * rebuilding the lists below the one that changed and resetting the rest. Every list ends up with
 * an "=所有=" entry of value "-1" at index 0, and later queries and the report conditions read the
 * current selections straight from the drop-downs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// 已售部分明细表
	/// </summary>
	public class RPTContractsItem : PageBase
	{
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txtStatStart;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.DropDownList ddlHouse;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtStatEnd;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblRptName;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdSale;
		protected System.Web.UI.WebControls.RangeValidator rngStatEnd;
		protected System.Web.UI.WebControls.RangeValidator rngStatStart;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatEnd;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatStart;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.TextBox txtCustName;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtPutStart;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtPutEnd;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlHouseUse;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlSaleState;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
	
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// The short date string follows the current culture, and dgdSaleBind reads these
				// boxes back with DateTime.Parse under the same culture.
				string dt = System.DateTime.Today.ToShortDateString();
				txtStatStart.Text = dt;
				txtStatEnd.Text = dt;

				int nCompanyID = 5;
				if(Request.Params["nCompanyID"] != null)
					nCompanyID = int.Parse(nGetCompanyID().ToString());
				else
					nCompanyID = int.Parse(nGetCompanyID().ToString());

				// ListAllProject always binds at least one row, so ddlProject.SelectedItem is not
				// null when it is read next.
				ListAllProject(nCompanyID);
				if(int.Parse(ddlProject.SelectedItem.Value)>-1)
				{
					ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
					ListAllPeriod(
						int.Parse(
						ddlProject.SelectedItem.Value));
				}
				// ListAllRegion selects its first real region before inserting the "-1" entry at
				// index 0, and that entry takes no selection. So when the project has regions, the
				// first region stays selected and its buildings are listed here.
				if(int.Parse(ddlRegion.SelectedItem.Value)>-1)
				ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				// When no region was selected, ListAllBuildings did not run and the building list
				// is still empty, so a "-1" entry is added before SelectedItem is read below.
				if(ddlBuilding.Items.Count == 0) ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
				if(int.Parse(ddlBuilding.SelectedItem.Value)>-1)
					ListAllUnit();
				// ListAllUnit marks no item as selected, so the drop-down reports its leading "-1"
				// entry and floors are not queried on first load.
				if(int.Parse(ddlUnit.SelectedItem.Value)>-1)
					ListAllFloor();
				if(int.Parse(ddlFloor.SelectedItem.Value)>-1)
					ListAllHouse();
			
				// Binds the grid with the default filters: today's dates and whatever the cascade
				// above selected.
				dgdSaleBind();
			}
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			//检测会话失效
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlBuilding.SelectedIndexChanged += new System.EventHandler(this.ddlBuilding_SelectedIndexChanged);
			this.ddlFloor.SelectedIndexChanged += new System.EventHandler(this.ddlFloor_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ddlUnit.SelectedIndexChanged += new System.EventHandler(this.ddlUnit_SelectedIndexChanged);
			this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 项目查询
		/// <summary>
		/// Fills ddlProject with the projects of the company that the user's role may see, then
		/// preselects the project stored in session. It always returns true.
		/// </summary>
		private bool ListAllProject(int nCompanyID)
		{
			bool fReturn=true;
			
			int nRoleID = 0;
			try
			{
				// If the session has no numeric nRoleID, the catch below logs at level 1 and the
				// query runs with role 0.
				nRoleID = int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0,nRoleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,nRoleID.ToString());
			}
			RealtyProjectsDB myData = new RealtyProjectsDB();
			DataTable table1 = myData.GetProjects(nCompanyID,nRoleID);  
			// When no project is returned, a placeholder row with ID "0" is added. Its value is
			// not -1, so callers still go on to query regions and periods for project 0.
			if(table1.Rows.Count == 0)   
			{    
				DataRow dr = table1.NewRow();    
				dr["ProjectID"]="0";    
				dr["ProjectName"]="没有项目";    
				table1.Rows.InsertAt(dr, 0);  
			}      
			
			ddlProject.DataValueField="ProjectID";  
			ddlProject.DataTextField ="ProjectName";  
			ddlProject.DataSource = table1;  
			ddlProject.DataBind();

			try
			{
				// If Session["nProjectID"] is missing, ToString throws and the empty catch
				// swallows it, leaving the first bound project selected.
				ddlSelected(ddlProject,Session["nProjectID"].ToString());
			}
			catch
			{
			}
			return fReturn;
		}
		//根据计算值修改ddlObject的选定项
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			// An empty ID, or one that matches no item, leaves the current selection unchanged.
			// Values are compared as exact strings.
			if(ID!="")
			{
				int nCount=ddlObject.Items.Count;
				for( int i=0; i<nCount; i++ )
				{
					if(ID==ddlObject.Items[i].Value.ToString())
					{
						// Clearing the selection first ensures that only the matched item ends up
						// marked as selected.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}
		#endregion

		#region 查询项目中对应的区域、期

		/// <summary>
		/// Lists the regions of a project into ddlRegion. It returns true only when at least one
		/// region was found, and in every case it finishes with the "-1" entry at index 0.
		/// </summary>
		private bool ListAllRegion(int nProjectID)
		{
			bool fReturn=false;
			ddlRegion.Items.Clear();
			string[] strFieldNames=new string[2];
			// The three arrays are read together. strFieldNames are the columns to return,
			// strValueNames is the filter column and strOpters holds the matching operator and
			// value. For example, project 12 gives the filter nProjectID with " = 12".
			strFieldNames[0]="nRegionID";strFieldNames[1]="sRegionName";
			string[] strValueNames=new string[1];
			strValueNames[0]="nProjectID";
			string[] strOpters=new string[1];
			strOpters[0]=" = "+nProjectID;
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",strFieldNames);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",strValueNames);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",strOpters);
			BuildingRegionsDB bldRegion =new BuildingRegionsDB();
			BuildingRegionsDetail[] bldRegions =bldRegion.GetBuildingRegionsInfo(strFieldNames,strValueNames,strOpters);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",bldRegions,typeof(BuildingRegionsDetail));
			DataTable bldRegionsTable = new DataTable();
			if(bldRegions != null && bldRegions.Length>0)
			{
				// The detail array is turned into a DataTable so it can be bound as the
				// drop-down's data source.
				bldRegionsTable = ArraryToDataTable.rConvertArraryToDataTable(bldRegions,typeof(BuildingRegionsDetail));
				ddlRegion.DataSource = bldRegionsTable;
				ddlRegion.DataBind();
				ddlRegion.SelectedIndex = 0;
				fReturn = true;
			}
			ddlRegion.Items.Insert(0,new ListItem("=所有=","-1"));
			return fReturn;
		}

		/// <summary>
		/// Works the same way as ListAllRegion, but returns periods of the project with nID as the
		/// value and sPeriodName as the text.
		/// </summary>
		private bool ListAllPeriod(int nProjectID)
		{
			bool fReturn=false;
			ddlPeriod.Items.Clear();
			string[] strFieldNames=new string[2];
			strFieldNames[0]="nID";strFieldNames[1]="sPeriodName";
			string[] strValueNames=new string[1];
			strValueNames[0]="nProjectID";
			string[] strOpters=new string[1];
			strOpters[0]=" = "+nProjectID;
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",strFieldNames);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",strValueNames);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",strOpters);
			ProjectPeriodsDB prjPeriods =new ProjectPeriodsDB();
			ProjectPeriodsDetail[] projectPeriods =prjPeriods.GetProjectPeriodsInfo(strFieldNames,strValueNames,strOpters);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",projectPeriods,typeof(ProjectPeriodsDetail));
			DataTable projectPeriodsTable = new DataTable();
			if(projectPeriods != null && projectPeriods.Length>0)
			{
				projectPeriodsTable = ArraryToDataTable.rConvertArraryToDataTable(projectPeriods,typeof(ProjectPeriodsDetail));
				ddlPeriod.DataSource = projectPeriodsTable;
				ddlPeriod.DataBind();
				ddlPeriod.SelectedIndex = 0;
				fReturn = true;
			}
			ddlPeriod.Items.Insert(0,new ListItem("=所有=","-1"));
			return fReturn;
		}
		/// <summary>
		/// Lists buildings filtered on nRegionID when nType is 1, and on nPeriodID for any other
		/// nType. For example, nType 2 with nID 7 filters on nPeriodID " = 7".
		/// </summary>
		private bool ListAllBuildings(int nType,int nID)
		{
			bool fReturn=false;
			ddlBuilding.Items.Clear();
			string[] strFieldNames=new string[2];
			strFieldNames[0]="nBuildingID";strFieldNames[1]="sBuildingName";
			string[] strValueNames=new string[1];
			string[] strOpters=new string[1];
			switch (nType)
			{
				case 1:
					strValueNames[0]="nRegionID";
					strOpters[0]=" = "+nID;
					break;
				default:
					strValueNames[0]="nPeriodID";
					strOpters[0]=" = "+nID;
					break;
			}
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",strFieldNames);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",strValueNames);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",strOpters);
			BuildingsDB bldBuildings =new BuildingsDB();
			BuildingsDetail[] bldBuilding =bldBuildings.GetBuildingsInfo(strFieldNames,strValueNames,strOpters);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",bldBuilding,typeof(BuildingsDetail));
			DataTable bldBuildingTable = new DataTable();
			if(bldBuilding != null && bldBuilding.Length>0)
			{
				bldBuildingTable = ArraryToDataTable.rConvertArraryToDataTable(bldBuilding,typeof(BuildingsDetail));
				ddlBuilding.DataSource = bldBuildingTable;
				ddlBuilding.DataBind();
				ddlBuilding.SelectedIndex = 0;
				fReturn = true;
			}
			ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			return fReturn;
		}
		/// <summary>
		/// Rebuilds the region, period and building lists for the newly chosen project, then calls
		/// the building handler so that units, floors and houses are reset too.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlProject.SelectedItem.Value)>-1)
			{
				ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
				ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				// Region takes precedence. ListAllRegion leaves the first real region selected
				// whenever any exist, so the period is used only when the project has no regions.
				if(ddlRegion.Items.Count>0 && int.Parse(ddlRegion.SelectedItem.Value)>-1)
					ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				else if(ddlPeriod.Items.Count>0 && int.Parse(ddlPeriod.SelectedItem.Value)>-1)
					ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
				else
				{
					ddlBuilding.Items.Clear();
					ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
				}
			}
			else
			{
				ddlRegion.Items.Clear();
				ddlPeriod.Items.Clear();
				ddlBuilding.Items.Clear();			
				ddlRegion.Items.Insert(0,new ListItem("=所有=","-1"));
				ddlPeriod.Items.Insert(0,new ListItem("=所有=","-1"));
				ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
			ddlBuilding_SelectedIndexChanged(sender, e);
		}

		/// <summary>
		/// Region and period are alternative ways to choose buildings. Picking one resets the other
		/// to its "-1" entry before the building list is rebuilt.
		/// </summary>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlRegion.SelectedItem.Value)>-1)
			{				
				// Setting -1 clears the existing selection, so setting 0 then selects only the
				// "-1" entry.
				ddlPeriod.SelectedIndex=-1;
				ddlPeriod.SelectedIndex = 0;
				ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
			}
			else
			{
				ddlPeriod.SelectedIndex=-1;
				ddlPeriod.SelectedIndex = 0;
				ddlBuilding.Items.Clear();	
				ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
			ddlBuilding_SelectedIndexChanged(sender, e);
		}
		/// <summary>
		/// Mirrors the region handler: a real period lists buildings by period and resets the
		/// region list to "-1".
		/// </summary>
		private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlPeriod.SelectedItem.Value)>-1)
			{
				ddlRegion.SelectedIndex=-1;
				ddlRegion.SelectedIndex = 0;
				ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));			
			}
			else
			{
				ddlRegion.SelectedIndex=-1;
				ddlRegion.SelectedIndex = 0;
				ddlBuilding.Items.Clear();		
				ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}			
			ddlBuilding_SelectedIndexChanged(sender, e);
		}	
		#endregion

		#region 查询楼房、单元、楼层、门牌号
		/// <summary>
		/// Units follow the building. Floors and houses are always reset to "-1" alone, because
		/// they depend on a unit that has not been chosen yet.
		/// </summary>
		private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlBuilding.SelectedItem.Value)>-1)			
				ListAllUnit();
			else
			{
				ddlUnit.Items.Clear();
				ddlUnit.Items.Insert(0,new ListItem("=所有=","-1"));
			}
			ddlFloor.Items.Clear();
			ddlFloor.Items.Insert(0,new ListItem("=所有=","-1"));
			ddlHouse.Items.Clear();
			ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
		}
		
		/// <summary>
		/// Takes all houses of the selected building and keeps one entry per nUnitSN, in order of
		/// first appearance. Each entry's text comes from the first house found in that unit.
		/// </summary>
		private void ListAllUnit()
		{			
			ddlUnit.Items.Clear();
			HousesDB housesDB=new HousesDB();
			// This uses the plain-string overload of GetHousesInfo: a column list, one filter
			// column and an operator with its value.
			HousesDetail[] houses=housesDB.GetHousesInfo("*","nBuildingID","="+ddlBuilding.SelectedItem.Value);
			if(houses!=null && houses.Length>0)
			{
				for(int i=0;i<houses.Length;i++)
					if(ddlUnit.Items.FindByValue(houses[i].nUnitSN.ToString()) == null)
						ddlUnit.Items.Add(new ListItem(houses[i].sUnitName,houses[i].nUnitSN.ToString()));
			}
			ddlUnit.Items.Insert(0,new ListItem("=所有=","-1"));
		}
		private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlUnit.SelectedItem.Value)>-1)
				ListAllFloor();
			else
			{
				ddlFloor.Items.Clear();
				ddlFloor.Items.Insert(0,new ListItem("=所有=","-1"));
				ddlHouse.Items.Clear();
				ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}
		/// <summary>
		/// Queries the houses that match both the selected building and the selected unit, and
		/// keeps one entry per nFloorNo.
		/// </summary>
		private void ListAllFloor()
		{			
			ddlFloor.Items.Clear();
			string[] strNames =new string[1];
			string[] strFieldNames =new string[2];
			string[] strValuesNames =new string[2];
			strNames[0]="*";
			strFieldNames[0]="nBuildingID";
			strValuesNames[0]=" = "+ddlBuilding.SelectedItem.Value;
			strFieldNames[1]="nUnitSN";
			strValuesNames[1]=" = "+ddlUnit.SelectedItem.Value;			
			HousesDB housesDB=new HousesDB();
			HousesDetail[] houses=housesDB.GetHousesInfo(strNames,strFieldNames,strValuesNames);
			if(houses!=null && houses.Length>0)
			{
				for(int i=0;i<houses.Length;i++)
					if(ddlFloor.Items.FindByValue(houses[i].nFloorNo.ToString()) == null)
						ddlFloor.Items.Add(new ListItem(houses[i].sFloorName,houses[i].nFloorNo.ToString()));
			}
			ddlFloor.Items.Insert(0,new ListItem("=所有=","-1"));
		}

		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlFloor.SelectedItem.Value)>-1)
				ListAllHouse();
			else
			{
				ddlHouse.Items.Clear();
				ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}
		/// <summary>
		/// Lists every house on the selected building, unit and floor without removing duplicates.
		/// The text is the floor number followed by sHouseNo, so floor 3 with house "02" shows
		/// "302". The value is nHouseID.
		/// </summary>
		private void ListAllHouse()
		{
			ddlHouse.Items.Clear();
			string[] strNames =new string[1];
			string[] strFieldNames =new string[3];
			string[] strValuesNames =new string[3];
			strNames[0]="*";
			strFieldNames[0]="nBuildingID";
			strValuesNames[0]=" = "+ddlBuilding.SelectedItem.Value;
			strFieldNames[1]="nUnitSN";
			strValuesNames[1]=" = "+ddlUnit.SelectedItem.Value;
			strFieldNames[2]="nFloorNo";
			strValuesNames[2]=" = "+ddlFloor.SelectedItem.Value;
			HousesDB housesDB=new HousesDB();
			HousesDetail[] houses=housesDB.GetHousesInfo(strNames,strFieldNames,strValuesNames);
			if(houses!=null && houses.Length>0)
			{
				for(int i=0;i<houses.Length;i++)
					ddlHouse.Items.Add(new ListItem(houses[i].nFloorNo.ToString()+houses[i].sHouseNo,houses[i].nHouseID.ToString()));
			}
			ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
		}
		#endregion
		#region 处理按钮事件
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dgdSaleBind();
		}
		#endregion

		/// <summary>
		/// Sets the header labels, collects the filters into a ReportConditionDetail, fetches the
		/// contract rows and binds them to dgdSale with a running row number.
		/// </summary>
		private void dgdSaleBind()
		{
			lblProjectName.Text="项目名称："+ddlProject.SelectedItem.Text;
			lblStaticsDate.Text="签约日期：";
			DateTime dt;
			// DateTime.Parse throws a FormatException if the box does not hold a date that is
			// valid in the current culture.
			dt = DateTime.Parse(txtStatStart.Text);
			lblStaticsDate.Text += dt.Year.ToString()+"年"+dt.Month.ToString()+"月"+dt.Day.ToString()+"日";
			lblStaticsDate.Text+="～";
			dt = DateTime.Parse(txtStatEnd.Text);
			lblStaticsDate.Text += dt.Year.ToString()+"年"+dt.Month.ToString()+"月"+dt.Day.ToString()+"日";


			ReportConditionDetail myConds = new ReportConditionDetail();
			// Any list left on its "=所有=" entry contributes -1 here, and that value is passed
			// through unchanged.
			myConds.nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			myConds.nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
			myConds.nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
			myConds.nUnitSN = int.Parse(ddlUnit.SelectedItem.Value);
			myConds.nFloorNO = int.Parse(ddlFloor.SelectedItem.Value);
			// The value set here is the house list's item value, which ListAllHouse fills with
			// nHouseID, or "-1".
			myConds.sHouseName = ddlHouse.SelectedItem.Value;
			myConds.dtBegingDate = DateTime.Parse(txtStatStart.Text);
			myConds.dtEndDate = DateTime.Parse(txtStatEnd.Text);
			myConds.sCustomerName = txtCustName.Text;
			SaleReportDB SaleData = new SaleReportDB();
			DataTable dtbSaleDataInfo = SaleData.dtGetContractsItem(myConds,DateTime.Parse(txtStatStart.Text),DateTime.Parse(txtStatEnd.Text));			
			// Adds a 1-based sequence column, so three rows are numbered 1, 2 and 3. AcceptChanges
			// leaves each row in the Unchanged state after the write.
			dtbSaleDataInfo.Columns.Add("ID");
			for(int i=0;i<dtbSaleDataInfo.Rows.Count;i++)
			{
				DataRow myRow = dtbSaleDataInfo.Rows[i];				
				myRow["ID"]= i+1;
				myRow.AcceptChanges();
			}
			dgdSale.DataSource = dtbSaleDataInfo;
			dgdSale.DataBind();
		}

		/// <summary>
		/// The export header joins the date label and the report-name label as dgdSaleBind last set
		/// them, and the export reads the contents of dgdSale.
		/// </summary>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sHeaderString= this.lblStaticsDate.Text+" "+ this.lblRptName.Text;			
			ExportExcel.exportToExcel(this.Response,this.Server,this.dgdSale,sHeaderString,"GroupRpt","","","");
		}
	}
}
