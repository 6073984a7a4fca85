/*
 * Builds a contract report from a chain of location filters (project, region or period, building,
 * unit, floor, house), a signing-date range and a customer name, shows the result in dgdSale, and
 * can export that grid to Excel. On the first request the page fills the project list for the
 * current company, walks down the chain filling each level whose parent has a real selection, and
 * binds the grid once. Each dropdown's change handler rebuilds only the levels below it. Every
 * generated list gets an "=所有=" item with value -1 at index 0, and the code tests "> -1" to tell a
 * real choice from "all". Region and period are alternative parents of buildings, so picking one
 * resets the other to its first item. The report reads SelectedItem from every filter, so each
 * list must hold at least one item before dgdSaleBind runs.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport {
	using CALDETEC.Web.PubClass;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using System;
	using System.Web;
	using System.Data;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Common.Debug;

	public class RPTContracts : PageBase {
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.DropDownList ddlHouse;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlHouseUse;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtPutStart;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtPutEnd;
		protected System.Web.UI.WebControls.Label Label5;
		/// <summary>
		/// Signing-date range; both boxes start at today on the first request and are read with
		/// DateTime.Parse in dgdSaleBind, so text that cannot be parsed throws there.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtStatStart;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtStatEnd;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlSaleState;
        protected System.Web.UI.WebControls.Label Label10;	
		protected DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdSale;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.TextBox txtCustName;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatStart;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatEnd;
		protected System.Web.UI.WebControls.RangeValidator rngStatStart;
		protected System.Web.UI.WebControls.RangeValidator rngStatEnd;
		protected System.Web.UI.WebControls.Label lblRptName;
		protected System.Web.UI.WebControls.Label Label15;
	
		/// <summary>
		/// Runs the full setup only on the first request; on postbacks the lists and grid come back
		/// from view state and the change handlers keep them up to date.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e) {
			if (!this.Page.IsPostBack) {
				string strDate = DateTime.Today.ToShortDateString();
				this.txtStatStart.Text = strDate;
				this.txtStatEnd.Text = strDate;
                // The company ID comes from nGetCompanyID() whether or not the nCompanyID request
                // parameter is present, so the starting value 5 is replaced in both branches.
                int nCompanyID=5; 
                if(Request.Params["nCompanyID"]!=null)
                    nCompanyID=int.Parse(nGetCompanyID().ToString());
                else
                    nCompanyID=int.Parse(nGetCompanyID().ToString());

				this.ListAllProject(nCompanyID);	

				//列出区域
				if (int.Parse(this.ddlProject.SelectedItem.Value) > -1) {
                    this.ListAllRegion(int.Parse(this.ddlProject.SelectedItem.Value));
                    this.ListAllPeriod(int.Parse(this.ddlProject.SelectedItem.Value));
				}
				//列出楼栋
				if (int.Parse(this.ddlRegion.SelectedItem.Value) > -1)
					this.ListAllBuildings(1, int.Parse(this.ddlRegion.SelectedItem.Value));
				// Without this item ddlBuilding would be empty when regions were not listed, and
				// SelectedItem on the next line would be null.
				if(ddlBuilding.Items.Count == 0) ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
               
                if (int.Parse(this.ddlBuilding.SelectedItem.Value) > -1)
					this.ListAllUnit();
				if (int.Parse(this.ddlUnit.SelectedItem.Value) > -1)
					this.ListAllFloor();

				if (int.Parse(this.ddlFloor.SelectedItem.Value) > -1)
					this.ListAllHouse();
				// Binds the report once with the default filters and today's date range.
				this.dgdSaleBind();
			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are attached before base.OnInit so that Page_Load is registered before the Load
		/// event fires; CALDETEC_PageInit from PageBase runs after the base Init.
		/// </summary>
		override protected void OnInit(EventArgs e) {
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            this.CALDETEC_PageInit(this);
			
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent() {    
				this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
				this.ddlBuilding.SelectedIndexChanged += new System.EventHandler(this.ddlBuilding_SelectedIndexChanged);
				this.ddlFloor.SelectedIndexChanged += new System.EventHandler(this.ddlFloor_SelectedIndexChanged);
				this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
				this.ddlUnit.SelectedIndexChanged += new System.EventHandler(this.ddlUnit_SelectedIndexChanged);
				this.ddlPeriod.SelectedIndexChanged += new EventHandler(ddlPeriod_SelectedIndexChanged);
				this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
				this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
				this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		#region 逻辑处理函数
		///<summary>
		///获取所有的项目
		/// </summary>
		///<param name="nCompanyID">公司ID</param>
		///<returns> True or false</returns>
		private bool ListAllProject(int nCompanyID) {
			// bResult is never changed, so the method always returns true.
			bool bResult = true;
			//判断用户是否是项目的
			int nRoleID=0;
			// If the session has no nRoleID or it is not an integer, the exception is caught and
			// logged at level 1, and role 0 is passed to GetProjects.
			try {
				nRoleID = int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0, nRoleID.ToString());

			}catch {
				TraceDebug.nWriteLog(1, nRoleID.ToString());

			}

			RealtyProjectsDB objRealtyProjectsDB = new RealtyProjectsDB();
			DataTable dt = objRealtyProjectsDB.GetProjects(nCompanyID,nRoleID);

			// A placeholder row with value "0" keeps the dropdown non-empty; 0 passes the "> -1"
			// checks, so regions and periods are still queried for project 0.
			if (dt.Rows.Count == 0) {
				DataRow dr = dt.NewRow();
				dr["ProjectID"] = "0";
				dr["ProjectName"] = "没有项目";

				dt.Rows.InsertAt(dr, 0);
			}

			this.ddlProject.DataValueField = "ProjectID";
			this.ddlProject.DataTextField = "ProjectName";
			this.ddlProject.DataSource = dt;
			this.ddlProject.DataBind();//绑定
			// Restores the project stored in the session; if that key is missing, ToString throws,
			// the catch ignores it, and the first bound project stays selected.
			try {
				this.ddlSelected(this.ddlProject, Session["nProjectID"].ToString());
			}catch {}
			return bResult;
		}
		///<summary>
		///设置ddl的选中值
		/// </summary>
		///<param name="ddlObject">ddl对象</param>
		///<param name="ID">选中值</param>
		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject, string ID) {
			// An empty ID or a value with no match leaves the selection as it is; matching is
			// exact string equality, so "12" does not select "120".
			if (ID != "") {
				for(int i=0;i<ddlObject.Items.Count;i++) {
					if (ID == ddlObject.Items[i].Value.ToString()) {
						// Clearing the selection first ensures only one item ends up selected,
						// which a DropDownList needs when it renders.
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}
		///<summary>
		///在项目选择改变的时候,重新设置区域
		/// </summary>
		///<param name="nProjectID">项目ID</param>
		///<returns> True or false</returns>
		private bool ListAllRegion(int nProjectID) {
			bool bResult = false;
			// Clearing is needed because DataBind is skipped when no regions come back, and old
			// items plus the earlier "=所有=" entry would otherwise remain.
			this.ddlRegion.Items.Clear();//绑定前，先清空
			string[] sFields = new string[2];
			string[] sCriteriaFields = new string[1];
			string[] sCriterias = new string[1];
			sFields[0] = "nRegionID";
			sFields[1] = "sRegionName";
			sCriteriaFields[0] = "nProjectID";
			// The criterion is an operator followed by the value; project 7 gives " = 7".
			sCriterias[0] = " = " + nProjectID.ToString();

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", sFields);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", sCriteriaFields);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", sCriterias);

			BuildingRegionsDB objBuildingRegionsDB = new BuildingRegionsDB();
            BuildingRegionsDetail[] objBuildingRegions = objBuildingRegionsDB.GetBuildingRegionsInfo(sFields, sCriteriaFields, sCriterias);

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", objBuildingRegions, typeof(BuildingRegionsDetail));


			DataTable dt = new DataTable();

			if (objBuildingRegions != null && objBuildingRegions.Length > 0) {
				dt = ArraryToDataTable.rConvertArraryToDataTable(objBuildingRegions, typeof(BuildingRegionsDetail));
				this.ddlRegion.DataSource = dt;
				this.ddlRegion.DataBind();
				// The Selected flag stays on this item when "=所有=" is inserted above it. With
				// regions A and B the list becomes [=所有=, A, B] and A is still selected, so by
				// default buildings are listed for the first region, not for all regions.
				this.ddlRegion.SelectedIndex = 0;
				bResult = true;
			}
			// Added even when nothing was found, so the list is never empty; the return value is
			// true only when regions were bound.
			this.ddlRegion.Items.Insert(0, new ListItem("=所有=", "-1"));

			return bResult;

		}

        /// <summary>
        /// Same steps as ListAllRegion, but for the project's periods; nID becomes the item value
        /// and is later used as nPeriodID by ListAllBuildings(2, …).
        /// </summary>
        private bool ListAllPeriod(int nProjectID)
        {
            bool bResult = false;
            this.ddlPeriod.Items.Clear();//绑定前，先清空
            string[] sFields = new string[2];
            string[] sCriteriaFields = new string[1];
            string[] sCriterias = new string[1];
            sFields[0] = "nID";
            sFields[1] = "sPeriodName";
            sCriteriaFields[0] = "nProjectID";
            sCriterias[0] = " = " + nProjectID.ToString();

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", sFields);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", sCriteriaFields);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", sCriterias);

            ProjectPeriodsDB objProjectPeriodsDB = new ProjectPeriodsDB();
            ProjectPeriodsDetail[] objProjectPeriods = objProjectPeriodsDB.GetProjectPeriodsInfo(sFields, sCriteriaFields, sCriterias);

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", objProjectPeriods, typeof(ProjectPeriodsDetail));


            DataTable dt = new DataTable();

            if (objProjectPeriods != null && objProjectPeriods.Length > 0)
            {
                dt = ArraryToDataTable.rConvertArraryToDataTable(objProjectPeriods, typeof(ProjectPeriodsDetail));
                this.ddlPeriod.DataSource = dt;
                this.ddlPeriod.DataBind();
                // As with regions, the first real period stays selected after "=所有=" is inserted
                // above it.
                this.ddlPeriod.SelectedIndex = 0;
                bResult = true;
            }
            this.ddlPeriod.Items.Insert(0, new ListItem("=所有=", "-1"));

            return bResult;
        }

		/// <summary>
		/// nType 1 filters buildings by nRegionID; any other value filters them by nPeriodID.
		/// </summary>
		private bool ListAllBuildings(int nType,int nID) {
			bool bResult = false;
			this.ddlBuilding.Items.Clear();//绑定前，先清空
			string[] sFields = new string[2];
			string[] sCriteriaFields = new string[1];
			string[] sCriterias = new string[1];
			sFields[0] = "nBuildingID";
			sFields[1] = "sBuildingName";
            if (nType == 1)
            {
                sCriteriaFields[0] = "nRegionID";
                sCriterias[0] = " = " + nID.ToString();
            }
            else
            {
                sCriteriaFields[0] = "nPeriodID";
                sCriterias[0] = " = " + nID.ToString();
            }

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", sFields);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", sCriteriaFields);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", sCriterias);

			BuildingsDB objBuildingsDB = new BuildingsDB();
			BuildingsDetail[] objBuildings = objBuildingsDB.GetBuildingsInfo(sFields , sCriteriaFields ,sCriterias);

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", objBuildings, typeof(BuildingsDetail));


            DataTable dt = new DataTable();

			if (objBuildings != null && objBuildings.Length > 0) {
				 dt = ArraryToDataTable.rConvertArraryToDataTable(objBuildings, typeof(BuildingsDetail));
				this.ddlBuilding.DataSource = dt;
				this.ddlBuilding.DataBind();
				// The first real building stays selected after the insert below, so Page_Load goes
				// on to list its units.
				this.ddlBuilding.SelectedIndex = 0;
				bResult = true;
			}
			this.ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));

			return bResult;

		}

		/// <summary>
		/// Region takes precedence over period. Both lists come back with their first real item
		/// selected, so buildings follow the period only when the project has no regions.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e) {
			//清空后面的楼宇
			if (int.Parse(this.ddlProject.SelectedItem.Value) > -1) {
				this.ListAllRegion(int.Parse(this.ddlProject.SelectedItem.Value));
				this.ListAllPeriod(int.Parse(this.ddlProject.SelectedItem.Value));

                if (this.ddlRegion.Items.Count > 0 && int.Parse(this.ddlRegion.SelectedItem.Value) > -1)
                {
                    this.ListAllBuildings(1, int.Parse(this.ddlRegion.SelectedItem.Value));
                }
                else if (this.ddlPeriod.Items.Count > 0 && int.Parse(this.ddlPeriod.SelectedItem.Value) > -1)
                {
                    this.ListAllBuildings(2, int.Parse(this.ddlPeriod.SelectedItem.Value));
                }
                else
                {
                    this.ddlBuilding.Items.Clear();
                    this.ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
                }
			}
			else {
				// With no real project, all three dependent lists shrink to the single "=所有="
				// item.
				this.ddlRegion.Items.Clear();
                this.ddlPeriod.Items.Clear();
				this.ddlBuilding.Items.Clear();
				this.ddlRegion.Items.Insert(0, new ListItem("=所有=", "-1"));
                this.ddlPeriod.Items.Insert(0, new ListItem("=所有=", "-1"));
				this.ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
			}
			// Reuses the building handler to rebuild units from the new building choice and reset
			// floor and house to "=所有=".
			this.ddlBuilding_SelectedIndexChanged(sender, e);
		}

        private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //清空后面的楼宇
            if (int.Parse(this.ddlRegion.SelectedItem.Value) > -1)
            {
                // Setting -1 and then 0 selects the "=所有=" item in ddlPeriod, so only the region
                // filters buildings.
                this.ddlPeriod.SelectedIndex = -1;
                this.ddlPeriod.SelectedIndex = 0;
                this.ListAllBuildings(1, int.Parse(this.ddlRegion.SelectedItem.Value));
            }
            else
            {
                this.ddlPeriod.SelectedIndex = -1;
                this.ddlPeriod.SelectedIndex = 0;
                this.ddlBuilding.Items.Clear();
                this.ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            this.ddlBuilding_SelectedIndexChanged(sender, e);
        }

        private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //清空后面的楼宇
            if (int.Parse(this.ddlPeriod.SelectedItem.Value) > -1)
            {
                // Mirrors the region handler: the region resets to "=所有=" so only the period
                // filters buildings.
                this.ddlRegion.SelectedIndex = -1;
                this.ddlRegion.SelectedIndex = 0;
                this.ListAllBuildings(2, int.Parse(this.ddlPeriod.SelectedItem.Value));
            }
            else
            {
                this.ddlRegion.SelectedIndex = -1;
                this.ddlRegion.SelectedIndex = 0;
                this.ddlBuilding.Items.Clear();
                this.ddlBuilding.Items.Insert(0, new ListItem("=所有=", "-1"));
            }
            this.ddlBuilding_SelectedIndexChanged(sender, e);
        }
		/// <summary>
		/// Units are rebuilt even when the building is "=所有="; in that case the house query uses
		/// "=-1".
		/// </summary>
		private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e) {
				this.ListAllUnit();
				this.ddlFloor.Items.Clear();
				this.ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));
				this.ddlHouse.Items.Clear();
				this.ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
		}

		/// <summary>
		/// Loads every house in the selected building and turns the distinct nUnitSN values into
		/// unit items. FindByValue skips repeats, so each unit's name comes from the first house
		/// seen in that unit.
		/// </summary>
		private void ListAllUnit() {
			this.ddlUnit.Items.Clear();
			HousesDB objHousesDB = new HousesDB();
			HousesDetail[] objHouses = objHousesDB.GetHousesInfo("*","nBuildingID","="+int.Parse(this.ddlBuilding.SelectedItem.Value).ToString());
			if (objHouses != null && objHouses.Length > 0) {
				for (int i=0;i<objHouses.Length;i++) {
					if(this.ddlUnit.Items.FindByValue(objHouses[i].nUnitSN.ToString()) == null)
						this.ddlUnit.Items.Add(new ListItem(objHouses[i].sUnitName, objHouses[i].nUnitSN.ToString()));
				}
			}

			this.ddlUnit.Items.Insert(0, new ListItem("=所有=", "-1"));
		}

		/// <summary>
		/// Choosing "=所有=" for the unit resets both the floor and the house, since neither can be
		/// narrowed without a unit.
		/// </summary>
		private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (int.Parse(this.ddlUnit.SelectedItem.Value) > -1) 
				this.ListAllFloor();
			else {
				this.ddlFloor.Items.Clear();
				this.ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));

				this.ddlHouse.Items.Clear();
				this.ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));
			}
		}

		/// <summary>
		/// Loads the houses matching both building and unit, then keeps one item per distinct
		/// nFloorNo, in the order the houses come back.
		/// </summary>
		private void ListAllFloor() {
			this.ddlFloor.Items.Clear();
			string[] sFields = new string[1];
			string[] sCriteriaFields = new string[2];
			string[] sCriterias = new string[2];
			sFields[0] = "*";
				
			sCriteriaFields[0] = "nBuildingID";
			sCriterias[0] = " = " + int.Parse(this.ddlBuilding.SelectedItem.Value).ToString();

			sCriteriaFields[1] = "nUnitSN";
			sCriterias[1] = " = " + int.Parse(this.ddlUnit.SelectedItem.Value).ToString();


			HousesDB objHousesDB = new HousesDB();
			HousesDetail[] objHouses = objHousesDB.GetHousesInfo(sFields ,sCriteriaFields ,sCriterias);
			if (objHouses != null && objHouses.Length > 0) {
				for (int i=0;i<objHouses.Length;i++) {
					if(this.ddlFloor.Items.FindByValue(objHouses[i].nFloorNo.ToString()) == null)
						this.ddlFloor.Items.Add(new ListItem(objHouses[i].sFloorName, objHouses[i].nFloorNo.ToString()));
				}
			}

			this.ddlFloor.Items.Insert(0, new ListItem("=所有=", "-1"));

		}

		/// <summary>
		/// Choosing "=所有=" for the floor resets only the house list.
		/// </summary>
		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (int.Parse(this.ddlFloor.SelectedItem.Value) > -1) 
				this.ListAllHouse();
			else {
				this.ddlHouse.Items.Clear();
				this.ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));

			}
		}


		/// <summary>
		/// Houses are not deduplicated, because each row has its own nHouseID. The item text joins
		/// the floor number and sHouseNo, so floor 3 and house "02" show as "302".
		/// </summary>
		private void ListAllHouse() {
			this.ddlHouse.Items.Clear();
			string[] sFields = new string[1];
			string[] sCriteriaFields = new string[3];
			string[] sCriterias = new string[3];
			sFields[0] = "*";
				
			sCriteriaFields[0] = "nBuildingID";
			sCriterias[0] = " = " + int.Parse(this.ddlBuilding.SelectedItem.Value).ToString();

			sCriteriaFields[1] = "nUnitSN";
			sCriterias[1] = " = " + int.Parse(this.ddlUnit.SelectedItem.Value).ToString();

			sCriteriaFields[2] = "nFloorNo";
			sCriterias[2] = " = " + int.Parse(this.ddlFloor.SelectedItem.Value).ToString();


			HousesDB objHousesDB = new HousesDB();
			HousesDetail[] objHouses = objHousesDB.GetHousesInfo(sFields ,sCriteriaFields ,sCriterias);
			if (objHouses != null && objHouses.Length > 0) {
				for (int i=0;i<objHouses.Length;i++) {
					this.ddlHouse.Items.Add(new ListItem(objHouses[i].nFloorNo.ToString()+objHouses[i].sHouseNo, objHouses[i].nHouseID.ToString()));
				}
			}

			this.ddlHouse.Items.Insert(0, new ListItem("=所有=", "-1"));

		}


		/// <summary>
		/// 查询按钮按到
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			
			this.dgdSaleBind();
		}

		/// <summary>
		/// Fills the header labels, builds a ReportConditionDetail from every filter, and binds the
		/// returned contract items to dgdSale. Each date is shown as year 年 month 月 day 日, with "～"
		/// between the start and end dates.
		/// </summary>
		private void dgdSaleBind() {
			this.lblProjectName.Text="项目名称："+this.ddlProject.SelectedItem.Text;
			this.lblStaticsDate.Text = "签约日期：";
			DateTime BegingDate=DateTime.Parse(this.txtStatStart.Text);
			this.lblStaticsDate.Text +=BegingDate.Year.ToString()+"年"+BegingDate.Month.ToString()+"月"+BegingDate.Day.ToString()+"日";
			this.lblStaticsDate.Text +="～";
			BegingDate=DateTime.Parse(this.txtStatEnd.Text);
			this.lblStaticsDate.Text +=BegingDate.Year.ToString()+"年"+BegingDate.Month.ToString()+"月"+BegingDate.Day.ToString()+"日";
			ReportConditionDetail objReportCondition=new ReportConditionDetail();
			objReportCondition.nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
			objReportCondition.nRegionID = int.Parse(this.ddlRegion.SelectedItem.Value);
			objReportCondition.nBuildingID = int.Parse(this.ddlBuilding.SelectedItem.Value);
			objReportCondition.nUnitSN = int.Parse(this.ddlUnit.SelectedItem.Value);
			objReportCondition.nFloorNO = int.Parse(this.ddlFloor.SelectedItem.Value);
			// This is the selected item's value, so sHouseName holds an nHouseID as text, or "-1"
			// for all houses, not the displayed house name.
			objReportCondition.sHouseName = this.ddlHouse.SelectedItem.Value;
			objReportCondition.dtBegingDate = DateTime.Parse(this.txtStatStart.Text);
			objReportCondition.dtEndDate = DateTime.Parse(this.txtStatEnd.Text);
			objReportCondition.sCustomerName=this.txtCustName.Text;



			SaleReportDB objSaleReportDB = new SaleReportDB();
			// The date range is passed twice: inside the condition object and as separate
			// arguments.
			ContractsItemDetail[] objContractsItemDetail=
				objSaleReportDB.rGetContractsItemDetail(objReportCondition, DateTime.Parse(this.txtStatStart.Text) , DateTime.Parse(this.txtStatEnd.Text));
			
			// The array is converted to a DataTable so the DataGrid can bind to it.
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(objContractsItemDetail, typeof(ContractsItemDetail));
			this.dgdSale.DataSource=dt;
			this.dgdSale.DataBind();
		}

		/// <summary>
		/// Builds the file name from the date-range label and the report name, then exports dgdSale
		/// as it was last bound; no new query is run, so changes made to the filters since the last
		/// search are not reflected.
		/// </summary>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			string FileName=this.lblStaticsDate.Text+" "+this.lblRptName.Text;
			ExportExcel.exportToExcel(Response, Server, this.dgdSale, FileName, "GroupRpt", "", "", "");
		}
		
			#endregion

	}
}
