/*
 * Serves a filterable report page: the user narrows a project down by region or period, then
 * building, unit, floor and house, and sets a date range and customer name; the matching rows are
 * shown in a grid that can also be exported. Each ListAll* method rebuilds one drop-down from a
 * data-access query and always puts an "=所有=" item with value -1 at index 0. The
 * SelectedIndexChanged handlers wired in InitializeComponent cascade downward, so every list below
 * a changed one is rebuilt or reset to that single item. Page_Load fills the whole chain only on
 * the first request and binds the grid once with today's dates; later postbacks rely on the lists
 * kept from earlier requests. dgdSaleBind reads every filter into a ReportConditionDetail, queries
 * SaleReportDB, numbers the rows and binds the grid, and the Excel button exports that grid under
 * a title taken from the labels dgdSaleBind set.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	public class RPTBackAndChangeHouseItem : PageBase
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
		#region 页面初始化

		private void Page_Load(object sender, System.EventArgs e)
		{

			// Runs only on the first request; on postbacks the selections made by the user and the
			// cascade handlers are kept, and the grid is rebound only by the GO button.
			if(this.Page.IsPostBack == false)
			{	
				txtStatStart.Text = DateTime.Today.ToShortDateString();
				txtStatEnd.Text = DateTime.Today.ToShortDateString();
				int nCompanyID = 5;

				if(Request.Params["nCompanyID"]!=null)//增加子公司的判断
					nCompanyID = int.Parse(nGetCompanyID().ToString());
				else
					nCompanyID = int.Parse(nGetCompanyID().ToString());

				this.ListAllProject(nCompanyID);
				// When the company has no projects, ListAllProject adds a placeholder with value
				// 0, so this check still passes and regions and periods are loaded for project 0.
				if(int.Parse(ddlProject.SelectedItem.Value) > -1)
				{
					ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));

					ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				}
				// After ListAllRegion the first real region, if any, is still selected (the "all"
				// item is inserted above it), so on first load buildings are filtered by that
				// region rather than by period.
				if(int.Parse(ddlRegion.SelectedItem.Value) > -1) ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				// ddlBuilding is empty only when ListAllBuildings was not called; giving it the
				// "all" item keeps SelectedItem non-null for the parse below.
				if(ddlBuilding.Items.Count == 0) ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
				if(int.Parse(ddlBuilding.SelectedItem.Value) > -1) ListAllUnit();

				if(int.Parse(ddlUnit.SelectedItem.Value) > -1)ListAllFloor();
				if(int.Parse(ddlFloor.SelectedItem.Value) > -1)ListAllHouse();


				// The grid is bound with today's date as both the start and end of the range.
				this.dgdSaleBind();
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);//加载页面时验证权限


		}
		#region Web Form Designer generated code
		private void InitializeComponent()
		{
			this.ddlProject.SelectedIndexChanged+=new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlBuilding.SelectedIndexChanged+=new System.EventHandler(this.ddlBuilding_SelectedIndexChanged);
			this.ddlFloor.SelectedIndexChanged+=new System.EventHandler(this.ddlFloor_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged+=new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ddlUnit.SelectedIndexChanged+=new System.EventHandler(this.ddlUnit_SelectedIndexChanged);
			this.ddlPeriod.SelectedIndexChanged+=new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#endregion
		#region 加载项目
		/// <summary>
		/// 加载项目
		/// </summary>
		/// <returns>true:成功 flase:失败</returns>
		private bool ListAllProject(int nCompanyID)
		{
			bool bo = true;
      		// Stays 0 when the session holds no role or the value does not parse; the catch only
      		// logs it at level 1 and loading continues with role 0.
      		int intRoleID = 0;
            try
            {
                intRoleID = int.Parse(Session["nRoleID"].ToString());//角色
                TraceDebug.nWriteLog(0, intRoleID.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(1, intRoleID.ToString());
            }

            RealtyProjectsDB rp = new RealtyProjectsDB();
			
	        DataTable dt = rp.GetProjects(nCompanyID,intRoleID);
	
			// An empty result would leave the list with no selected item and break every later
			// int.Parse of ddlProject; a single placeholder row with ID "0" prevents that.
			if(dt.Rows.Count==0)
			{
				DataRow dr = dt.NewRow();
				dr["ProjectID"]="0";
				dr["ProjectName"]="没有项目";
				dt.Rows.InsertAt(dr,0);
			}
			ddlProject.DataValueField="ProjectID";
			ddlProject.DataTextField="ProjectName";
			ddlProject.DataSource = dt;
			ddlProject.DataBind();
            
			//如果是项目，设置项目当前值
            try
            {
			// Preselects the project kept in the session; if the key is missing, the exception is
			// swallowed and the first bound project stays selected.
			ddlSelected(ddlProject,Session["nProjectID"].ToString());
            }
            catch{}
			return bo;

		}

		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			// An empty ID leaves the current selection unchanged, as does an ID matching no item;
			// matching is exact string equality on the item value, and the first match wins.
			if(ID!="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						// Clearing the selection first matters because a DropDownList with two
						// items marked Selected throws when it renders.
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}

		#endregion

		#region 加载地区
		private bool ListAllRegion(int nProjectID)
		{
			bool bRet = false;
			ddlRegion.Items.Clear();
			string[] sField=new string[2];
			string[] sWhereField=new string[1];
			string[] sWhereFilter=new string[1];
			sField[0]="nRegionID";
			sField[1]="sRegionName";
			sWhereField[0]="nProjectID";
			// Filters pair with sWhereField by index, so project 5 gives the pair nProjectID and "
			// = 5".
			sWhereFilter[0]=" = "+nProjectID.ToString();
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",sField);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",sWhereField);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",sWhereFilter);
			BuildingRegionsDB ofs = new BuildingRegionsDB();
			BuildingRegionsDetail[] ods = ofs.GetBuildingRegionsInfo(sField,sWhereField,sWhereFilter);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",ods,typeof(BuildingRegionsDetail));
			DataTable dt = new DataTable();
			if(ods != null && ods.Length > 0)
			{
				dt = ArraryToDataTable.rConvertArraryToDataTable(ods,typeof(BuildingRegionsDetail));
				ddlRegion.DataSource  =dt;
				ddlRegion.DataBind();
				// Selects the first region; the "all" item inserted below moves it to index 1 but
				// keeps it selected, so a real region is the default whenever any exist.
				ddlRegion.SelectedIndex = 0;
				bRet = true;
			}

			//增加所有
			ddlRegion.Items.Insert(0,new ListItem("=所有=","-1"));
					
			// True only when regions were found; no caller in this page reads the result.
			return bRet;
		}
		#endregion

		#region 加载分期
		private bool ListAllPeriod(int nProjectID)
		{
			bool bRet = false;
			ddlPeriod.Items.Clear();
			string[] sField=new string[2];
			string[] sWhereField=new string[1];
			string[] sWhereFilter=new string[1];
			sField[0]="nID";
			sField[1]="sPeriodName";
			sWhereField[0]="nProjectID";
			sWhereFilter[0]=" = "+nProjectID.ToString();
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",sField);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",sWhereField);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",sWhereFilter);
			ProjectPeriodsDB ofs = new ProjectPeriodsDB();
			ProjectPeriodsDetail[] ods = ofs.GetProjectPeriodsInfo(sField,sWhereField,sWhereFilter);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",ods,typeof(ProjectPeriodsDetail));
			DataTable dt = new DataTable();
			// Same pattern as ListAllRegion: the first period stays selected above the inserted
			// "all" item whenever periods exist.
			if(ods != null && ods.Length > 0)
			{
				dt = ArraryToDataTable.rConvertArraryToDataTable(ods,typeof(ProjectPeriodsDetail));
				ddlPeriod.DataSource  =dt;
				ddlPeriod.DataBind();
				ddlPeriod.SelectedIndex = 0;
				bRet = true;
			}

			//增加所有
			ddlPeriod.Items.Insert(0,new ListItem("=所有=","-1"));
					
			return bRet;
		}
		#endregion
		

		#region 加载楼名/幢号 用于项目还是地区作为条件
		/// <summary>
		/// 加载楼栋
		/// </summary>
		/// <param name="nType">1-按地区类型 2-按分期</param>
		/// <param name="nID">按地区或分期ID</param>
		/// <returns>true:有楼栋 false:无楼栋</returns>
		private bool ListAllBuildings(int nType,int nID)
		{
			bool bRet = false;
			ddlBuilding.Items.Clear();
			string[] sField=new string[2];
			string[] sWhereField=new string[1];
			string[] sWhereFilter=new string[1];
			sField[0]="nBuildingID";
			sField[1]="sBuildingName";
			// Any nType other than 1 filters by period; for example nType 2 with nID 7 gives
			// nPeriodID " = 7".
			if(nType == 1)
			{
				sWhereField[0]="nRegionID";
				sWhereFilter[0]=" = "+nID.ToString();
			}
			else
			{
				sWhereField[0]="nPeriodID";
				sWhereFilter[0]=" = "+nID.ToString();
			}
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",sField);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",sWhereField);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",sWhereFilter);
			BuildingsDB ofs = new BuildingsDB();
			BuildingsDetail[] ods = ofs.GetBuildingsInfo(sField,sWhereField,sWhereFilter);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",ods,typeof(BuildingsDetail));
			DataTable dt = new DataTable();
			if(ods != null && ods.Length > 0)
			{
				dt = ArraryToDataTable.rConvertArraryToDataTable(ods,typeof(BuildingsDetail));
				ddlBuilding.DataSource  =dt;
				ddlBuilding.DataBind();
				ddlBuilding.SelectedIndex = 0;
				bRet = true;
			}
			//增加所有
			ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			// True only when buildings were found; callers ignore it and read the list itself.
			return bRet;
		}
		#endregion

		#region "*"即带楼栋类型
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Project values come from the database or the placeholder 0, so the else branch runs
			// only for a negative project ID.
			if(int.Parse(ddlProject.SelectedItem.Value) > -1)
			{
				ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
				ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				// Regions take precedence: both lists preselect their first real row, so buildings
				// come from a period only when the project has no regions.
				if(ddlRegion.Items.Count > 0 && int.Parse(ddlRegion.SelectedItem.Value)>-1) 
				{
					ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				}  
				else if(ddlPeriod.Items.Count > 0 && int.Parse(ddlPeriod.SelectedItem.Value)>-1) 
				{
					ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
				}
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
				this.ddlBuilding.Items.Clear();
				ddlRegion.Items.Insert(0,new ListItem("=所有=","-1"));
				ddlPeriod.Items.Insert(0,new ListItem("=所有=","-1"));
				this.ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
			// Runs in both branches so units, floors and houses never keep entries from the
			// previous project.
			this.RefreshUnitFloorHouse();
		}

		/// <summary>
		/// Calls the building handler directly to rebuild units from whatever building is now
		/// selected, then resets floor and house to their single "all" item.
		/// </summary>
		private void RefreshUnitFloorHouse()
		{
			this.ddlBuilding_SelectedIndexChanged(this, EventArgs.Empty);
			this.ddlFloor.Items.Clear();
			this.ddlFloor.Items.Insert(0,new ListItem("=所有=","-1"));
			this.ddlHouse.Items.Clear();
			this.ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
		}

		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Region and period are exclusive building filters: choosing either one, or "all",
			// moves the period list back to index 0, its "all" item.
			if(int.Parse(ddlRegion.SelectedItem.Value) > -1)
			{
				ddlPeriod.SelectedIndex = -1;
				ddlPeriod.SelectedIndex = 0;
				ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
			}
			else
			{
				ddlPeriod.SelectedIndex = -1;
				ddlPeriod.SelectedIndex = 0;
				this.ddlBuilding.Items.Clear();
				this.ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
			this.RefreshUnitFloorHouse();
		}

		private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Mirror of the region handler: any period choice moves the region list back to its
			// "all" item before buildings are reloaded.
			if(int.Parse(ddlPeriod.SelectedItem.Value) > -1)
			{
				ddlRegion.SelectedIndex = -1;
				ddlRegion.SelectedIndex = 0;
				ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
			}
			else
			{
				ddlRegion.SelectedIndex = -1;
				ddlRegion.SelectedIndex = 0;
				this.ddlBuilding.Items.Clear();
				this.ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
			this.RefreshUnitFloorHouse();
		}

		private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A building choice always clears floors and houses below, since both depend on a unit
			// that is being rebuilt.
			if(int.Parse(ddlBuilding.SelectedItem.Value)>-1)
			{
				this.ListAllUnit();
			}
			else
			{
				this.ddlUnit.Items.Clear();
				ddlUnit.Items.Insert(0,new ListItem("=所有=","-1"));
			}

			this.ddlFloor.Items.Clear();
			this.ddlFloor.Items.Insert(0,new ListItem("=所有=","-1"));

			this.ddlHouse.Items.Clear();
			this.ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));

		}

		/// <summary>
		/// 根据选择的楼栋加载单元
		/// </summary>
		private void ListAllUnit()
		{
			this.ddlUnit.Items.Clear();
			HousesDB housesDB = new HousesDB();
			// Every house of the building is fetched and reduced to distinct units by nUnitSN; for
			// example houses in units 1, 1 and 2 give two unit items.
			HousesDetail[] hds = housesDB.GetHousesInfo("*","nBuildingID","="+int.Parse(ddlBuilding.SelectedItem.Value).ToString());
			if(hds != null && hds.Length>0)
			{
				for(int i =0;i<hds.Length;i++)
					if(this.ddlUnit.Items.FindByValue(hds[i].nUnitSN.ToString()) == null)
						this.ddlUnit.Items.Add(new ListItem(hds[i].sUnitName,hds[i].nUnitSN.ToString()));
			}
			ddlUnit.Items.Insert(0,new ListItem("=所有=","-1"));
		}

		private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Choosing "all" units also resets houses, because ListAllHouse needs a specific
			// floor.
			if(int.Parse(ddlUnit.SelectedItem.Value)>-1)
			{
				this.ListAllFloor();
			}
			else
			{ 
				this.ddlFloor.Items.Clear();
				this.ddlFloor.Items.Insert(0,new ListItem("=所有=","-1"));

				this.ddlHouse.Items.Clear();
				this.ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}

		/// <summary>
		/// 根据选择的楼栋和单元加载楼层
		/// </summary>
		private void ListAllFloor()
		{
			this.ddlFloor.Items.Clear();
			string[] strWhat = new string[1];
			string[] strKey = new string[2];
			string[] strFilter = new string[2];

			strWhat[0]="*";
			strKey[0]="nBuildingID";
			// The two conditions pair with strKey by index, so only houses in the selected
			// building and unit are returned; floors are deduplicated by nFloorNo and shown by
			// sFloorName.
			strFilter[0]=" = "+int.Parse(ddlBuilding.SelectedItem.Value).ToString();
			strKey[1]="nUnitSN";
			strFilter[1]=" = "+int.Parse(ddlUnit.SelectedItem.Value).ToString();

			HousesDB housesDB = new HousesDB();
			HousesDetail[] hds = housesDB.GetHousesInfo(strWhat,strKey,strFilter);
			if(hds != null && hds.Length>0)
			{
				for(int i =0;i<hds.Length;i++)
					if(this.ddlFloor.Items.FindByValue(hds[i].nFloorNo.ToString()) == null)
						this.ddlFloor.Items.Add(new ListItem(hds[i].sFloorName,hds[i].nFloorNo.ToString()));
			}
			ddlFloor.Items.Insert(0,new ListItem("=所有=","-1"));

		}

		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlFloor.SelectedItem.Value)>-1)
			{
				this.ListAllHouse();
			}
			else
			{
				this.ddlHouse.Items.Clear();
				this.ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}

		/// <summary>
		/// 根据选择的楼栋和单元加载房间
		/// </summary>
		private void ListAllHouse()
		{
			this.ddlHouse.Items.Clear();
			string[] strWhat = new string[1];
			string[] strKey = new string[3];
			string[] strFilter = new string[3];

			strWhat[0]="*";
			strKey[0]="nBuildingID";
			strFilter[0]=" = "+int.Parse(ddlBuilding.SelectedItem.Value).ToString();
			strKey[1]="nUnitSN";
			strFilter[1]=" = "+int.Parse(ddlUnit.SelectedItem.Value).ToString();
			strKey[2]="nFloorNo";
			strFilter[2]=" = "+int.Parse(ddlFloor.SelectedItem.Value).ToString();

			HousesDB housesDB = new HousesDB();
			HousesDetail[] hds = housesDB.GetHousesInfo(strWhat,strKey,strFilter);
			if(hds != null && hds.Length>0)
			{
				// Houses are not deduplicated; each item shows the floor number followed by the
				// house number (floor 3, house "02" gives "302") and carries nHouseID as its
				// value.
				for(int i =0;i<hds.Length;i++)
					this.ddlHouse.Items.Add(new ListItem(hds[i].nFloorNo.ToString()+hds[i].sHouseNo,hds[i].nHouseID.ToString()));
			}
			ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
		}
		#endregion

		#region 事件
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dgdSaleBind();
		}


		private void dgdSaleBind()
		{
			lblProjectName.Text = "项目名称："+ddlProject.SelectedItem.Text;
			lblStaticsDate.Text = "日期：";
			// The text is parsed with the current culture, matching the ToShortDateString format
			// written in Page_Load; the label reads as year年month月day日 for both ends of the range.
			DateTime dt = DateTime.Parse(txtStatStart.Text);
			lblStaticsDate.Text +=dt.Year.ToString()+"年"+dt.Month.ToString()+"月"+dt.Day+"日";
			lblStaticsDate.Text += "～";
			dt = DateTime.Parse(this.txtStatEnd.Text);
			lblStaticsDate.Text +=dt.Year.ToString()+"年"+dt.Month.ToString()+"月"+dt.Day+"日";
			ReportConditionDetail rptDetail = new ReportConditionDetail();
			// Every "all" item has value -1, so an unfiltered level reaches the condition object
			// as -1.
			rptDetail.nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			rptDetail.nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
			rptDetail.nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
			rptDetail.nUnitSN =  int.Parse(ddlUnit.SelectedItem.Value);
			rptDetail.nFloorNO = int.Parse(ddlFloor.SelectedItem.Value);
			// sHouseName receives the selected house value, which ListAllHouse sets to nHouseID,
			// or "-1" for all houses.
			rptDetail.sHouseName = ddlHouse.SelectedItem.Value;
			rptDetail.dtBegingDate = DateTime.Parse(txtStatStart.Text);
			rptDetail.dtEndDate = DateTime.Parse(txtStatEnd.Text);
			rptDetail.sCustomerName = txtCustName.Text;
			SaleReportDB saleRpt = new SaleReportDB();
			DataTable dtResult =saleRpt.dtGetBackAndChangeHouseItem(rptDetail,DateTime.Parse(txtStatStart.Text),DateTime.Parse(txtStatEnd.Text));
			// Adds a 1-based sequence column for display; for example the third row gets ID 3, and
			// AcceptChanges marks each numbered row unchanged.
			dtResult.Columns.Add("ID");
			for(int i = 0;i<dtResult.Rows.Count;i++)
			{
				DataRow dr = dtResult.Rows[i];
				dr["ID"] = i+1;
				dr.AcceptChanges();
			}
			dgdSale.DataSource = dtResult;
			dgdSale.DataBind();


		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The title combines the date range and report name labels last set by dgdSaleBind, so
			// the export reflects the most recent GO or first-load binding.
			string strTitle = lblStaticsDate.Text + " "+lblRptName.Text;
			// Exports the grid as currently bound under the name GroupRpt; the three trailing
			// arguments are passed as empty strings.
			ExportExcel.exportToExcel(this.Response, this.Server, this.dgdSale, strTitle,"GroupRpt","","","");
		}
		#endregion
	}
}
