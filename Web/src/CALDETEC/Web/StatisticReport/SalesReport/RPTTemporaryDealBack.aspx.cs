/*
 * Builds a sales report page that lists temporary deal-back records for one project between a
 * start and an end date, shown in a grid and exportable to Excel. On the first request it fills a
 * chain of filter drop-downs: project, then region or period, then building, unit, floor and
 * house. Each list is reloaded from the data layer when its parent changes, and a "-1" entry
 * meaning "all" is always put at index 0. The SelectedIndexChanged handlers keep this chain
 * consistent by clearing every child list below the level that changed. dgdSaleBind runs the
 * report query, and the Excel export reuses the header text it last wrote.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Web.Caching;
using System.Data.SqlClient;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// RPTTemporaryDealBack 的摘要说明。
	/// </summary>
	public class RPTTemporaryDealBack : PageBase
	{
		protected System.Web.UI.WebControls.Label Label9;
		/// <summary>
		/// Cascading filter lists; every one ends up with a "-1" all entry at index 0, and the
		/// handlers parse SelectedItem.Value as an int to decide whether a real item is chosen.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblRptName;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdSale;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		/// <summary>
		/// Report date range; both boxes are parsed with DateTime.Parse in dgdSaleBind, so text
		/// that is not a valid date makes binding throw.
		/// </summary>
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
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		/// <summary>
		/// Runs the whole cascade only on the first request; on postbacks the lists keep their view
		/// state and the handlers below maintain them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				string today=DateTime.Today.ToShortDateString();
				txtStatStart.Text=today;
				txtStatEnd.Text=today;

				// Both branches take the company ID from nGetCompanyID, so the starting value is
				// always replaced.
				int nCompanyID=5;
				if(Request.Params["nCompanyID"]!=null)
				{
					nCompanyID= int.Parse(nGetCompanyID().ToString());
				}
				else
				{
					nCompanyID=int.Parse(nGetCompanyID().ToString());
				}
		
				ListAllProject( nCompanyID);

				// Each level loads only when its parent has a real item selected; because the list
				// builders leave their first real row selected, one first load walks down to the
				// first house where data exists.
				if(int.Parse(ddlProject.SelectedItem.Value)>-1)
				{
					ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
					ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				}

				if(int.Parse(ddlRegion.SelectedItem.Value)>-1)	ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				// When "all" is the selected region, ListAllBuildings is skipped and the building
				// list would stay empty; this adds the lone "all" entry so the SelectedItem read
				// on the next line has an item.
				if(ddlBuilding.Items.Count == 0) ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
				if(int.Parse(ddlBuilding.SelectedItem.Value)>-1)ListAllUnit();
				if(int.Parse(ddlUnit.SelectedItem.Value)>-1)	ListAllFloor();
				if(int.Parse(ddlFloor.SelectedItem.Value)>-1) ListAllHouse();

				dgdSaleBind();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load and the control handlers
		/// are attached before the Load and change events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			//显示与当前页面相对应的页面路径栏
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
		/// Loads the projects visible to the company and the session role into ddlProject, then
		/// reselects the project remembered in session; it always returns true.
		/// </summary>
		private bool ListAllProject(int nCompanyID) //取出
		{
			bool bResult=true;
			int nRoleID=0;
			try
			{
				// If the session holds no role, the exception is caught, nRoleID stays 0 and that
				// 0 is written to the log at level 1 instead of level 0.
				nRoleID=int.Parse(Session["nRoleID"].ToString());
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,nRoleID.ToString());

			}
			catch
			{ 
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,nRoleID.ToString());
			}

			RealtyProjectsDB aProject = new RealtyProjectsDB();
			DataTable dt=aProject.GetProjects(nCompanyID,nRoleID);
			// With no projects a placeholder row with ID "0" is added, so the list is never empty;
			// since 0 > -1, region and period lookups still run for project 0.
			if(dt.Rows.Count==0)
			{
				DataRow dr=dt.NewRow();
				dr["ProjectID"]="0";
				dr["ProjectName"]="没有项目";
				dt.Rows.InsertAt(dr,0);
			}


			ddlProject.DataValueField = "ProjectID";
			ddlProject.DataTextField = "ProjectName";
	
			ddlProject.DataSource = dt;
			ddlProject.DataBind();

			try
			{
				// A missing nProjectID session value throws inside ToString and is ignored,
				// leaving the first bound project selected.
				ddlSelected(ddlProject,Session["nProjectID"].ToString()); 
			}
			catch
			{
			}

			return bResult;
		}

		/// <summary>
		/// Selects the first item whose Value equals ID; an empty ID or an ID with no match leaves
		/// the current selection unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if (ID != "")
			{
				for (int i=0;i<ddlObject.Items.Count;i++)
				{
					if (ID == ddlObject.Items[i].Value.ToString())
					{
						// Clearing the selection first keeps the DropDownList from holding two
						// selected items.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected = true; 
						break;
					}
				}
			}
		}


		/// <summary>
		/// Fills ddlRegion with the regions of one project and returns true only when at least one
		/// region was found.
		/// </summary>
		private bool ListAllRegion(int nProjectID) //取出
		{
			bool bResult=false;

			ddlRegion.Items.Clear();

			string[] sReturn=new string[2];
			string[] sField	=	{"nProjectID"};
			// Each value carries its own comparison operator and is paired by index with sField,
			// so sField[0] and sValue[0] together mean nProjectID = the project ID.
			string[] sValue	=	{" = "+nProjectID.ToString()};
			sReturn[0]	=	"nRegionID";
			sReturn[1]	=	"sRegionName";

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",sReturn);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",sField);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",sValue);

			CALDETEC.DataAccess.BuildingRegionsDB regionsDB=new CALDETEC.DataAccess.BuildingRegionsDB(); 
			CALDETEC.Common.Data.BuildingRegionsDetail[] arrRegions=regionsDB.GetBuildingRegionsInfo(sReturn,sField,sValue);

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",arrRegions,typeof(CALDETEC.Common.Data.BuildingRegionsDetail));

			DataTable dt=new DataTable();
			if(arrRegions!=null && arrRegions.Length>0)
			{
				dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrRegions,typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
				ddlRegion.DataSource=dt; 
				ddlRegion.DataBind();
				// The first real region is selected before the "all" entry is inserted, and the
				// selection stays with that item; regions 7 and 9 give [all(-1), 7, 9] with 7
				// selected.
				ddlRegion.SelectedIndex=0;
				bResult=true;
			}

			ddlRegion.Items.Insert(0,new ListItem("=所有=","-1"));

			return bResult;
		}


		/// <summary>
		/// Same pattern as ListAllRegion for project periods, returning nID and sPeriodName.
		/// </summary>
		private bool ListAllPeriod(int nProjectID) //取出
		{
			bool bResult=false;

			ddlPeriod.Items.Clear();

			string[] sReturn=new string[2];
			string[] sField	=	{"nProjectID"};
			string[] sValue	=	{" = "+nProjectID.ToString()};
			sReturn[0]	=	"nID";
			sReturn[1]	=	"sPeriodName";

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",sReturn);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",sField);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",sValue);

			CALDETEC.DataAccess.ProjectPeriodsDB periodsDB=new CALDETEC.DataAccess.ProjectPeriodsDB(); 
			CALDETEC.Common.Data.ProjectPeriodsDetail[] arrPeriods=periodsDB.GetProjectPeriodsInfo(sReturn,sField,sValue);

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",arrPeriods,typeof(CALDETEC.Common.Data.ProjectPeriodsDetail));

			DataTable dt=new DataTable();
			if(arrPeriods!=null && arrPeriods.Length>0)
			{
				dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrPeriods,typeof(CALDETEC.Common.Data.ProjectPeriodsDetail));
				ddlPeriod.DataSource=dt; 
				ddlPeriod.DataBind();
				ddlPeriod.SelectedIndex=0;
				bResult=true;
			}

			ddlPeriod.Items.Insert(0,new ListItem("=所有=","-1"));

			return bResult;
		}

		/// <summary>
		/// Loads the buildings for either a region or a period and leaves the first real building
		/// selected, in the same way as the region list.
		/// </summary>
		private bool ListAllBuildings(int nType,int nID) //取出
		{
			bool bResult=false;

			ddlBuilding.Items.Clear();

			string[] sReturn=new string[2];
			string[] sField	=	new string[1];			  
			string[] sValue	=	new string[1];
			sReturn[0]	=	"nBuildingID";
			sReturn[1]	=	"sBuildingName";


			// nType 1 filters on nRegionID; any other value filters on nPeriodID.
			if(nType==1)//nRegionID
			{
				sField[0]	=	"nRegionID";
				sValue[0]=   " = "+nID.ToString();
			}
			else
			{
				sField[0]	=	"nPeriodID";
				sValue[0]=   " = "+nID.ToString();
			}

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",sReturn);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",sField);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",sValue);

			CALDETEC.DataAccess.BuildingsDB buildingsDB=new CALDETEC.DataAccess.BuildingsDB(); 
			CALDETEC.Common.Data.BuildingsDetail[] arrBuildings=buildingsDB.GetBuildingsInfo(sReturn,sField,sValue);

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",arrBuildings,typeof(CALDETEC.Common.Data.BuildingsDetail));

			DataTable dt=new DataTable();
			if(arrBuildings!=null && arrBuildings.Length>0)
			{
				dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrBuildings,typeof(CALDETEC.Common.Data.BuildingsDetail));
				ddlBuilding.DataSource=dt; 
				ddlBuilding.DataBind();
				ddlBuilding.SelectedIndex=0;
				bResult=true;
			}

			ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));

			return bResult;
		}


		/// <summary>
		/// Rebuilds regions and periods for the new project, then buildings, preferring the
		/// selected region over the selected period.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlProject.SelectedItem.Value)>-1)
			{
				ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
				ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));

				// Both lists always contain at least the "all" entry here, so the Count checks
				// pass; the branch taken depends on whether a real region or period was found and
				// selected.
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
			// Called last so that the unit, floor and house lists are rebuilt to match whatever
			// building the project change left selected.
			ddlBuilding_SelectedIndexChanged(sender, e);
		}

		/// <summary>
		/// Region and period are alternative filters for buildings, so choosing a region resets the
		/// period list to its "all" entry.
		/// </summary>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlRegion.SelectedItem.Value)>-1)
			{
				// Setting -1 clears every selected flag before index 0 is chosen, so only the
				// "all" item stays selected.
				ddlPeriod.SelectedIndex=-1;
				ddlPeriod.SelectedIndex=0;
				ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
			}
			else
			{
				ddlPeriod.SelectedIndex=-1;
				ddlPeriod.SelectedIndex=0;
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
			ddlBuilding_SelectedIndexChanged(sender, e);
		}

		/// <summary>
		/// Mirror of the region handler: a period choice resets the region list to "all" and loads
		/// buildings by period.
		/// </summary>
		private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlPeriod.SelectedItem.Value)>-1)
			{
				ddlRegion.SelectedIndex=-1;
				ddlRegion.SelectedIndex=0;
				ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
			}
			else
			{
				ddlRegion.SelectedIndex=-1;
				ddlRegion.SelectedIndex=0;
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
			
			ddlBuilding_SelectedIndexChanged(sender, e);
		}

		/// <summary>
		/// Units are reloaded for a real building, while floors and houses are always reset to
		/// "all", because a new unit must be picked before they can be loaded.
		/// </summary>
		private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlBuilding.SelectedItem.Value)>-1)ListAllUnit();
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
		/// Derives the unit list from the houses of the selected building, since units are read
		/// from house rows.
		/// </summary>
		private void ListAllUnit()
		{
			ddlUnit.Items.Clear();
			HousesDB aHousesDB = new HousesDB();
			HousesDetail[] aHousesDetailArr;
			aHousesDetailArr = aHousesDB.GetHousesInfo("*","nBuildingID","="+int.Parse(ddlBuilding.SelectedItem.Value).ToString());
			if(null != aHousesDetailArr && aHousesDetailArr.Length > 0)
			{
				for(int i=0;i<aHousesDetailArr.Length;i++)
				{
					// Several houses share a unit, so FindByValue keeps one entry per nUnitSN,
					// labelled with the name from the first house row that has it.
					if(ddlUnit.Items.FindByValue(aHousesDetailArr[i].nUnitSN.ToString()) == null)
						ddlUnit.Items.Add(new ListItem(aHousesDetailArr[i].sUnitName, aHousesDetailArr[i].nUnitSN.ToString()));
				}
			}
			
			ddlUnit.Items.Insert(0,new ListItem("=所有=","-1"));
		}

		private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlUnit.SelectedItem.Value)>-1)ListAllFloor();
			else
			{
				ddlFloor.Items.Clear();
				ddlFloor.Items.Insert(0,new ListItem("=所有=","-1"));

				ddlHouse.Items.Clear();
				ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}

		/// <summary>
		/// Derives distinct floors from the houses in the selected building and unit; duplicates by
		/// nFloorNo are skipped as in ListAllUnit.
		/// </summary>
		private void ListAllFloor()
		{
			ddlFloor.Items.Clear();

			string[] sReturn = new string[1];
			string[] sField	= new string[2];
			string[] sValue	= new string[2];
			HousesDB aHousesDB = new HousesDB();
			HousesDetail[] aHousesDetailArr;

			
			sReturn[0] = "*";
			sField[0]	=	"nBuildingID";
			sValue[0]=    " = "+int.Parse(ddlBuilding.SelectedItem.Value).ToString(); 
                
			sField[1]	=	"nUnitSN";
			sValue[1]=    " = "+int.Parse(ddlUnit.SelectedItem.Value).ToString();


			aHousesDetailArr = aHousesDB.GetHousesInfo(sReturn,sField,sValue);
			if(null != aHousesDetailArr && aHousesDetailArr.Length > 0)
			{
				for(int i=0;i<aHousesDetailArr.Length;i++)
				{
					if(ddlFloor.Items.FindByValue(aHousesDetailArr[i].nFloorNo.ToString()) == null)
						ddlFloor.Items.Add(new ListItem(aHousesDetailArr[i].sFloorName, aHousesDetailArr[i].nFloorNo.ToString()));
				}
			}
			
			ddlFloor.Items.Insert(0,new ListItem("=所有=","-1"));
		}

		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlFloor.SelectedItem.Value)>-1) ListAllHouse();
			else
			{
				ddlHouse.Items.Clear();
				ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}

		/// <summary>
		/// Lists every house on the chosen building, unit and floor, one entry per house with no
		/// deduplication, because each nHouseID names a single house.
		/// </summary>
		private void ListAllHouse()
		{
			ddlHouse.Items.Clear();

			string[] sReturn = new string[1];
			string[] sField	= new string[3];
			string[] sValue	= new string[3];
			HousesDB aHousesDB = new HousesDB();
			HousesDetail[] aHousesDetailArr;

			
			sReturn[0] = "*";
			sField[0]	=	"nBuildingID";
			sValue[0]=    " = "+int.Parse(ddlBuilding.SelectedItem.Value).ToString();

			sField[1]	=	"nUnitSN";
			sValue[1]=    " = "+int.Parse(ddlUnit.SelectedItem.Value).ToString();

			sField[2]	=	"nFloorNo";
			sValue[2]=    " = "+int.Parse(ddlFloor.SelectedItem.Value).ToString();


			aHousesDetailArr = aHousesDB.GetHousesInfo(sReturn,sField,sValue);
			if(null != aHousesDetailArr && aHousesDetailArr.Length > 0)
			{
				for(int i=0;i<aHousesDetailArr.Length;i++)
				{
					ddlHouse.Items.Add(new ListItem(aHousesDetailArr[i].sHouseName, aHousesDetailArr[i].nHouseID.ToString()));
				}
			}
			
			ddlHouse.Items.Insert(0,new ListItem("=所有=","-1"));
		}
		/// <summary>
		/// Writes the project and date header labels, runs the report for the selected project and
		/// date range, and binds the rows to the grid.
		/// </summary>
		private void dgdSaleBind()
		{
			lblProjectName.Text		=	"项目名称："+ddlProject.SelectedItem.Text;
			lblStaticsDate.Text		=	"日期：";

			DateTime aDateTimeTodo = DateTime.Parse(txtStatStart.Text);
			// Dates are shown in year/month/day form, for example 2 March of a year becomes that
			// year followed by 年3月2日, and start and end are joined by "～".
			lblStaticsDate.Text += aDateTimeTodo.Year.ToString()+"年"+aDateTimeTodo.Month.ToString()+"月"+aDateTimeTodo.Day.ToString()+"日";
			lblStaticsDate.Text += "～";
			aDateTimeTodo = DateTime.Parse(txtStatEnd.Text);
			lblStaticsDate.Text += aDateTimeTodo.Year.ToString()+"年"+aDateTimeTodo.Month.ToString()+"月"+aDateTimeTodo.Day.ToString()+"日";

			
			DateTime StartTime		= System.DateTime.Parse(txtStatStart.Text);
			DateTime EndTime		= System.DateTime.Parse(txtStatEnd.Text);
			

			SaleReportDB aRPTDeal=new SaleReportDB();

			// Only the project ID and the two dates reach the query; the other filter controls are
			// not read here.
			DataTable dt=aRPTDeal.dtGetRPTTemporaryDealBack(StartTime,EndTime,int.Parse(ddlProject.SelectedItem.Value));

			// Adds a 1-based row number column, so three returned rows get IDs 1, 2 and 3;
			// AcceptChanges leaves each row in the Unchanged state after the edit.
			dt.Columns.Add("ID");
			for(int i=0;i<dt.Rows.Count;i++)
			{			
				DataRow dr					=	dt.Rows[i];
				dr["ID"]					=	i+1;
				dr.AcceptChanges();  
			}
			dgdSale.DataSource		=	dt;
			dgdSale.DataBind();
		}

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dgdSaleBind();
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The file name uses the date label written by the last dgdSaleBind, so it matches the
			// range last shown in the grid, not whatever the text boxes hold now.
			string fileName =  lblStaticsDate.Text + " " + lblRptName.Text;
			ExportExcel.exportToExcel(Response, Server, dgdSale, fileName, "GroupRpt", "", "", "");
		}
	}
}
