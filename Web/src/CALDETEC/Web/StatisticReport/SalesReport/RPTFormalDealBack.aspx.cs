/*
 * Builds a sales report page: a row of cascading dropdown filters feeds a grid of report rows
 * fetched for the chosen filters and date range. The filters run from project, to region or
 * period, to building, unit, floor and house. On the first request it puts today's date in both
 * date boxes and loads projects for the company from nGetCompanyID. It then fills each lower level
 * only while the level above holds a real selection, and binds the grid. Change handlers reload
 * the level directly below and reset every deeper level to its lone "all" entry, so stale children
 * never outlive a parent change. The Go button rebinds the grid from the current filters, and the
 * Excel button exports the grid as last bound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// RPTFormalDealBack 的摘要说明。
	/// </summary>
	public class RPTFormalDealBack : PageBase
    {
        protected System.Web.UI.WebControls.Label Label9;
        /// <summary>
        /// Every dropdown value here is read with int.Parse, except the house value passed as text.
        /// Each item value must be an integer: -1 is the "all" entry and any larger value is a real
        /// selection.
        /// </summary>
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
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
    
		/// <summary>
		/// Runs the initial fill only on the first request; on postbacks the dropdowns keep their
		/// items through view state, and the change handlers keep them in step.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// The text uses the current culture's short date format, and dgdSaleBind reads it
				// back with DateTime.Parse under the same culture.
				string sDateTime = System.DateTime.Today.ToShortDateString();
				txtStatStart.Text = sDateTime;
				txtStatEnd.Text = sDateTime;
				
				int nCompanyID = 5;
				if(Request.Params["nCompanyID"] != null)
					nCompanyID = int.Parse(nGetCompanyID().ToString());
				else
					nCompanyID = int.Parse(nGetCompanyID().ToString());

				// ListAllProject never leaves the list empty: with no projects it adds a value-0
				// row, and 0 > -1 still lets regions and periods load.
				ListAllProject(nCompanyID);
				if(int.Parse(ddlProject.SelectedItem.Value) > -1)
				{
					ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
					ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				}
				// After ListAllRegion the first real region stays selected when one exists, so its
				// buildings load here by default.
				if(int.Parse(ddlRegion.SelectedItem.Value) > -1)
					ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				// ListAllBuildings always adds the "all" entry itself, so this line only matters
				// when the region branch above was skipped.
				if(ddlBuilding.Items.Count == 0) ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
				// ListAllUnit, ListAllFloor and ListAllHouse read the building, unit and floor
				// selections at call time, so these steps must run top-down in this order.
				if(int.Parse(ddlBuilding.SelectedItem.Value) > -1)
					ListAllUnit();
				if(int.Parse(ddlUnit.SelectedItem.Value) > -1)
					ListAllFloor();
				if(int.Parse(ddlFloor.SelectedItem.Value) > -1)
					ListAllHouse();

				// Binds the grid at once, using today's date as both ends of the range.
				dgdSaleBind();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the handlers, including Page_Load, before base.OnInit, so
		/// they are in place before the Load and postback events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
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

		/// <summary>
		/// Passes the session value nRoleID to GetProjects as the user ID. The result is always
		/// true, since bExist is never changed.
		/// </summary>
		private bool ListAllProject(int nCompanyID)
		{
			bool bExist = true;
			int nUserID=0;
			try
			{
				nUserID=int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0,nUserID.ToString());
			}
			catch
			{
				// A missing or non-numeric nRoleID lands here, and the query runs with nUserID
				// left at 0.
				TraceDebug.nWriteLog(1,nUserID.ToString());
			}
			
			RealtyProjectsDB db = new RealtyProjectsDB();
			DataTable dt = db.GetProjects(nCompanyID,nUserID);

			// The placeholder row gives the dropdown at least one item, so callers can read
			// SelectedItem without finding it null.
			if (dt.Rows.Count==0) 	//在没有可以选择的项目的时候
			{
				//添加提示没有项目的节点
				DataRow dr = dt.NewRow();	//生成一个dt的新行
				dr["ProjectID"] = "0";
				dr["ProjectName"]= "没有项目";
				dt.Rows.InsertAt(dr,0);	//将行插入到Table
			}
			ddlProject.DataValueField = "ProjectID";	//设置DropDownlist的节点的ID的值
			ddlProject.DataTextField = "ProjectName";	//设置DropDownlist的节点的ID的值
			ddlProject.DataSource = dt;
			ddlProject.DataBind();
			try
			{
				// Restores the project last stored in session. If nProjectID is absent, ToString
				// throws and the empty catch keeps DataBind's default first item.
				ddlSelected(ddlProject,Session["nProjectID"].ToString());
			}
			catch
			{
			}
			return bExist;
		}
		//设置DropDownlist选中的项！
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if(ID!="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID==ddlObject.Items[i].Value.ToString())
					{
						// Clearing the selection first stops two items being flagged as selected,
						// which a DropDownList rejects when it renders.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}

		}

		private bool ListAllRegion(int nProjectID)
		{
			bool bSuccess = false;

			ddlRegion.Items.Clear();

			// The three arrays work as a unit: fields to fetch, filter columns, and a condition
			// fragment for each column. For example, project 12 gives nProjectID with " = 12".
			string[] sField = new string[]{"nRegionID","sRegionName"}; 
			string[] sWhereField = new string[]{"nProjectID"}; 
			string[] sWhereValue = new string[]{" = " + nProjectID.ToString()}; 

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",sField); 
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",sWhereField); 
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",sWhereValue);

			BuildingRegionsDB ctrlDB = new BuildingRegionsDB(); 
			BuildingRegionsDetail[] ctrlDetailed = ctrlDB.GetBuildingRegionsInfo(sField,sWhereField,sWhereValue);

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",ctrlDetailed,typeof(BuildingRegionsDetail));

			DataTable dt = new DataTable();

			if (ctrlDetailed != null && ctrlDetailed.Length > 0 )
			{
				dt = ArraryToDataTable.rConvertArraryToDataTable(ctrlDetailed,typeof(BuildingRegionsDetail));
				ddlRegion.DataSource = dt;
				ddlRegion.DataBind();
				// The first real region is marked selected before the "all" entry goes in at index
				// 0. The insert shifts that item to index 1 but leaves it selected.
				ddlRegion.SelectedIndex = 0;
				bSuccess =true;
			}
			ddlRegion.Items.Insert(0,new ListItem("=所有=","-1"));

			// Returns true only when at least one region was found. With none, the list holds just
			// the "all" entry.
			return bSuccess;
		}
		/// <summary>
		/// Works the same way as ListAllRegion, but loads the project's periods from
		/// ProjectPeriodsDB, with nID as the item key.
		/// </summary>
		private bool ListAllPeriod(int nProjectID)
		{
			bool bSuccess = false;

			ddlPeriod.Items.Clear();

			string[] sField = new string[]{"nID","sPeriodName"}; 
			string[] sWhereField = new string[]{"nProjectID"}; 
			string[] sWhereValue = new string[]{" = " + nProjectID.ToString()}; 

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",sField); 
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",sWhereField); 
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",sWhereValue);

			ProjectPeriodsDB ctrlDB = new ProjectPeriodsDB(); 
			ProjectPeriodsDetail[] ctrlDetailed = ctrlDB.GetProjectPeriodsInfo(sField,sWhereField,sWhereValue);

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",ctrlDetailed,typeof(ProjectPeriodsDetail));

			DataTable dt = new DataTable();

			if (ctrlDetailed != null && ctrlDetailed.Length > 0 )
			{
				dt = ArraryToDataTable.rConvertArraryToDataTable(ctrlDetailed,typeof(ProjectPeriodsDetail));
				ddlPeriod.DataSource = dt;
				ddlPeriod.DataBind();
				ddlPeriod.SelectedIndex = 0;
				bSuccess =true;
			}
			ddlPeriod.Items.Insert(0,new ListItem("=所有=","-1"));

			return bSuccess;
		}
		/// <summary>
		/// With nType 1, nID is matched against nRegionID; any other nType matches it against
		/// nPeriodID. The first real building ends up selected and is followed by the "all" entry.
		/// </summary>
		private bool ListAllBuildings(int nType,int nID)//nType=1区域查询,其他分期查询
		{
			bool bSuccess = false;

			ddlBuilding.Items.Clear();

			string[] sField = new string[]{"nBuildingID","sBuildingName"}; 
			string[] sWhereField = new string[1];  
			string[] sWhereValue = new string[1];

			if(nType == 1)
			{
				sWhereField[0] = "nRegionID";
				sWhereValue[0] = " = " + nID.ToString();
			}
			else
			{
				sWhereField[0] = "nPeriodID";
				sWhereValue[0] = " = " + nID.ToString();
			}

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",sField); 
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",sWhereField); 
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",sWhereValue);

			BuildingsDB ctrlDB = new BuildingsDB(); 
			BuildingsDetail[] ctrlDetailed = ctrlDB.GetBuildingsInfo(sField,sWhereField,sWhereValue);

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",ctrlDetailed,typeof(BuildingsDetail));

			DataTable dt = new DataTable();

			if (ctrlDetailed != null && ctrlDetailed.Length > 0 )
			{
				dt = ArraryToDataTable.rConvertArraryToDataTable(ctrlDetailed,typeof(BuildingsDetail));
				ddlBuilding.DataSource = dt;
				ddlBuilding.DataBind();
				ddlBuilding.SelectedIndex = 0;
				bSuccess =true;
			}
			ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));

			return bSuccess;
		}
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)	//选择项目
		{
			if(int.Parse(ddlProject.SelectedItem.Value) > -1)
			{
				ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
				ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				// The region filter wins over the period filter. ListAllRegion leaves the first
				// real region selected whenever any exist, so the period branch runs only for a
				// project with no regions.
				if(ddlRegion.Items.Count > 0 && int.Parse(ddlRegion.SelectedItem.Value) > -1)
					ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				else if(ddlPeriod.Items.Count > 0 && int.Parse(ddlPeriod.SelectedItem.Value) > -1)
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
			RefreshUnitFloorHouse();
		}

		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e) 	//选择区域
		{
			if(int.Parse(ddlRegion.SelectedItem.Value) > -1)
			{
				// Setting -1 clears all selected flags, then 0 picks the "all" entry, so a region
				// choice and a period choice never filter at the same time.
				ddlPeriod.SelectedIndex = -1;
				ddlPeriod.SelectedIndex = 0;
				ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
			}
			else
			{
				ddlPeriod.SelectedIndex = -1;
				ddlPeriod.SelectedIndex = 0;
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
			RefreshUnitFloorHouse();
		}
		private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e) 	//选择分期
		{
			if(int.Parse(ddlPeriod.SelectedItem.Value) > -1)
			{
				// Mirror of the region handler: choosing a period resets the region to "all" and
				// reloads buildings by period.
				ddlRegion.SelectedIndex = -1;
				ddlRegion.SelectedIndex = 0;
				ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
			}
			else
			{
				ddlRegion.SelectedIndex = -1;
				ddlRegion.SelectedIndex = 0;
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
			RefreshUnitFloorHouse();
		}
		/// <summary>
		/// Resets floor and house to "all" and reloads units only when a real building is selected.
		/// After ListAllBuildings that is the first real building, if any exist.
		/// </summary>
		private void RefreshUnitFloorHouse()
		{
			ddlFloor.Items.Clear();
			ddlFloor.Items.Insert(0,new ListItem("=所有=","-1"));
			ddlHouse.Items.Clear();
			ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
			if(int.Parse(ddlBuilding.SelectedItem.Value) > -1)
				ListAllUnit();
			else
			{
				ddlUnit.Items.Clear();
				ddlUnit.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}
		/// <summary>
		/// Units are reloaded first, then floor and house are reset, since none of their old
		/// entries belong to the new building.
		/// </summary>
		private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)	//选择楼宇
		{
			if(int.Parse(ddlBuilding.SelectedItem.Value) > -1)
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
		private void ListAllUnit()//加载单元
		{
			ddlUnit.Items.Clear();

			HousesDB db = new HousesDB();
			// Fetches every house in the building and builds the unit list from them. This call
			// uses the single-string overload, whose condition has no space after "=".
			HousesDetail[] units = db.GetHousesInfo("*","nBuildingID","=" + int.Parse(ddlBuilding.SelectedItem.Value).ToString());
			if (units != null && units.Length > 0 )
			{
				for (int i = 0; i < units.Length; i++)
				{
					// Keeps units distinct by nUnitSN. For example, houses in units 1, 1 and 2
					// yield two unit items, named after the first house seen in each.
					if(ddlUnit.Items.FindByValue(units[i].nUnitSN.ToString()) == null)
						ddlUnit.Items.Add(new ListItem(units[i].sUnitName,units[i].nUnitSN.ToString()));
				}
			}
			ddlUnit.Items.Insert(0,new ListItem("=所有=","-1"));
		}

		private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e)	//选择单元
		{
			// Choosing "all" for unit leaves no unit to narrow floors, so floor and house both
			// fall back to "all".
			if(int.Parse(ddlUnit.SelectedItem.Value) > -1)
				ListAllFloor();
			else
			{
				ddlFloor.Items.Clear();
				ddlFloor.Items.Insert(0,new ListItem("=所有=","-1"));
				ddlHouse.Items.Clear();
				ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}
		//加载楼层
		private void ListAllFloor()
		{
			// Lists the distinct floors among houses matching both the selected building and unit,
			// keyed by nFloorNo and shown with sFloorName.
			ddlFloor.Items.Clear();

			string[] sField = new string[]{"*"}; 
			string[] sWhereField = new string[]{"nBuildingID","nUnitSN"}; 
			string[] sWhereValue = new string[]{" = " + int.Parse(ddlBuilding.SelectedItem.Value).ToString(),
												   " = " + int.Parse(ddlUnit.SelectedItem.Value).ToString()};

			HousesDB db = new HousesDB();
			HousesDetail[] FloorNos = db.GetHousesInfo(sField,sWhereField,sWhereValue);
			if (FloorNos != null && FloorNos.Length > 0 )
			{
				for (int i = 0; i < FloorNos.Length; i++)
				{
					if(ddlFloor.Items.FindByValue(FloorNos[i].nFloorNo.ToString()) == null)
						ddlFloor.Items.Add(new ListItem(FloorNos[i].sFloorName,FloorNos[i].nFloorNo.ToString()));
				}
			}
			ddlFloor.Items.Insert(0,new ListItem("=所有=","-1"));
		}
		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)	//选择楼层
		{
			if(int.Parse(ddlFloor.SelectedItem.Value) > -1)
				ListAllHouse();
			else
			{
				ddlHouse.Items.Clear();
				ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}
		//加载房号
		private void ListAllHouse()
		{
			// Loads houses that match the building, unit and floor together. Every item is added
			// as is, with no duplicate check.
			ddlHouse.Items.Clear();

			string[] sField = new string[]{"*"}; 
			string[] sWhereField = new string[]{"nBuildingID","nUnitSN","nFloorNo"}; 
			string[] sWhereValue = new string[]{" = " + int.Parse(ddlBuilding.SelectedItem.Value).ToString(),
												   " = " + int.Parse(ddlUnit.SelectedItem.Value).ToString(),
												   " = " + int.Parse(ddlFloor.SelectedItem.Value).ToString()};

			HousesDB db = new HousesDB();
			HousesDetail[] Houses = db.GetHousesInfo(sField,sWhereField,sWhereValue);
			if (Houses != null && Houses.Length > 0 )
			{
				for (int i = 0; i < Houses.Length; i++)
				{
					// The label is the floor number followed by sHouseNo (for example, floor 3 and
					// "02" show as "302"), while the value is nHouseID.
					ddlHouse.Items.Add(new ListItem(Houses[i].nFloorNo.ToString() + Houses[i].sHouseNo,Houses[i].nHouseID.ToString()));
				}
			}
			ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
		}

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dgdSaleBind();
		}
		/// <summary>
		/// Writes the project name and date range into the header labels, copies the selections
		/// into a ReportConditionDetail, and binds the report rows to dgdSale.
		/// </summary>
		private void dgdSaleBind()
		{
			lblProjectName.Text = "项目名称：" + ddlProject.SelectedItem.Text;
			lblStaticsDate.Text = "日期：";
			System.DateTime dttime;

			//统计日期
			dttime = System.DateTime.Parse(txtStatStart.Text);
			// Formats the date as year, month and day with the 年, 月 and 日 suffixes, with no
			// leading zeros.
			lblStaticsDate.Text += 	dttime.Year.ToString() + "年" +
									dttime.Month.ToString() + "月" +
									dttime.Day.ToString() + "日";

			lblStaticsDate.Text += "～";
			dttime = System.DateTime.Parse(txtStatEnd.Text);
			lblStaticsDate.Text += 	dttime.Year.ToString() + "年" +
									dttime.Month.ToString() + "月" +
									dttime.Day.ToString() + "日";

			//查询条件
			ReportConditionDetail m_report = new ReportConditionDetail();
			// "All" selections are copied as -1. The house goes in as its value text: the nHouseID
			// string, or "-1".
			m_report.nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			m_report.nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
			m_report.nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
			m_report.nUnitSN = int.Parse(ddlUnit.SelectedItem.Value);
			m_report.nFloorNO = int.Parse(ddlFloor.SelectedItem.Value);
			m_report.sHouseName = ddlHouse.SelectedItem.Value;
			m_report.dtBegingDate = System.DateTime.Parse(txtStatStart.Text);
			m_report.dtEndDate = System.DateTime.Parse(txtStatEnd.Text);
			m_report.sCustomerName = txtCustName.Text;


			SaleReportDB SaleReportdb = new SaleReportDB();
			// The start and end dates go to dtGetRPTFormalDealBack twice: inside m_report and
			// again as separate arguments.
			DataTable dt = SaleReportdb.dtGetRPTFormalDealBack(m_report,System.DateTime.Parse(txtStatStart.Text),System.DateTime.Parse(txtStatEnd.Text));
			// Adds a display sequence column numbered 1 to n in the table's row order.
			// AcceptChanges marks each row unchanged after the write.
			dt.Columns.Add("ID");
			for(int i = 0; i < dt.Rows.Count; i++)
			{
				DataRow dr;
				dr = dt.Rows[i];
				dr["ID"] = i + 1;
				dr.AcceptChanges();
			}
			dgdSale.DataSource = dt;
			dgdSale.DataBind();
		return;	
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The title uses the header label text from the most recent bind, not the current date
			// boxes. So edits made since the last Go click do not appear in the title.
			string strXLTitle = lblStaticsDate.Text + " " + lblRptName.Text;
			// Exports dgdSale as it was last bound, which view state carries across the postback
			// caused by this click.
			ExportExcel.exportToExcel(Response, Server, dgdSale, strXLTitle, "GroupRpt","","","");
		}
	}
}
