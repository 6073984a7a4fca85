/*
 * Runs a batch page that marks sold houses as either notified for move-in or moved in, depending
 * on which menu opened it. Cascading drop-downs (project, then region or period, then building)
 * build a filter for a paged grid of sale process tasks. Rows ticked in the grid are gathered into
 * lstCust, and that list carries the picks across pages. Saving updates each picked contract's
 * sale process and house status, then rebinds the grid. Image buttons keep their open or closed
 * state in their image URL and show or hide the selection, sale info and process info panels,
 * which load data for the selected grid row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Sales.BatchTransaction
{
	/// <summary>
	/// Every control below is wired by name to markup, and the handlers share their state only
	/// through these controls and their view state.
	/// </summary>
	public class BatchReside : PageBase
	{
		protected System.Web.UI.WebControls.Label	lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label	lblRegion;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label	lblPeriod;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.Label	lblBuilding;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		protected System.Web.UI.WebControls.Image	Image1;
		protected System.Web.UI.WebControls.Panel	Panel1;
		protected System.Web.UI.WebControls.Image	Image2;
		protected System.Web.UI.WebControls.Panel	Panel2;
		protected System.Web.UI.WebControls.Image	Image3;
		protected System.Web.UI.WebControls.Panel	Panel3;
		protected System.Web.UI.WebControls.Label	txtHouseCode;
		protected System.Web.UI.WebControls.Label	txtPublicArea;
		protected System.Web.UI.WebControls.Label	txtHouseType;
		protected System.Web.UI.WebControls.Label	txtUseArea;
		protected System.Web.UI.WebControls.Label	txtBuildArea;
		protected System.Web.UI.WebControls.Label	txtGardenArea;
		protected System.Web.UI.WebControls.Label	txtUnitPrice;
		protected System.Web.UI.WebControls.Label	txtTotalPrices;
		protected System.Web.UI.WebControls.Label	lblContractCode;
		protected System.Web.UI.WebControls.Label	lblSaleDate;
		protected System.Web.UI.WebControls.Label	lblPaymentName;
		protected System.Web.UI.WebControls.Label	lblSaleUnitPrice;
		protected System.Web.UI.WebControls.Label	lblDiscount;
		protected System.Web.UI.WebControls.Label	lblSaleArea;
		protected System.Web.UI.WebControls.Label	lblSaleTotalPrice;
		protected System.Web.UI.WebControls.Label	lblMorgatPrecent;
		protected System.Web.UI.WebControls.Label	lblMorg;
		protected System.Web.UI.WebControls.TextBox	txtDescription;
		protected System.Web.UI.WebControls.TextBox	txtRemark;
		protected System.Web.UI.WebControls.TextBox	txtFinishTimeLimit;
		protected System.Web.UI.WebControls.TextBox	txtFinishTime;
		protected System.Web.UI.WebControls.Label	lblReside;
		protected System.Web.UI.WebControls.ImageButton ibtSelRoom;
		protected System.Web.UI.WebControls.ImageButton ibtSale;
		protected System.Web.UI.WebControls.ImageButton ibtImfo;
		/// <summary>
		/// Lists the customers linked to the selected contract, bound from a table built in
		/// GetRoomSaleInfo.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.Panel	Panel4;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		/// <summary>
		/// Main task grid: cell 0 holds the key stored as the lstCust value, cell 1 holds the
		/// chkData1 checkbox, and cell 6 holds the ID passed to the contract lookups.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdList;
		/// <summary>
		/// Holds the picked rows across postbacks and grid pages, with one item per row and the
		/// row's cell 0 as the value.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lstCust;
		/// <summary>
		/// Index 0 selects the move-in notice queries and index 1 the move-in queries, both here
		/// and in GetProcessInfoData.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rbgOprt;
		protected System.Web.UI.WebControls.Label	Label2;
		protected System.Web.UI.WebControls.Label	Label3;
		/// <summary>
		/// Index 0 lists tasks that are not completed, and any other index lists completed ones.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rbgCondt;
		protected System.Web.UI.WebControls.TextBox	txtName;
		/// <summary>
		/// dgdListBind writes "NotCompleted" or "Completed" here, and ibtQuery_Click reads it to
		/// decide whether the save button is shown.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox	txtOppr;
		protected System.Web.UI.WebControls.Label	lblOppr;
		protected System.Web.UI.WebControls.Label	Label1;
		protected System.Web.UI.WebControls.CheckBox chkSelectAll;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that the Load and control handlers
		/// are attached before those events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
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
			this.ddlProject.SelectedIndexChanged +=			new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged +=			new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ddlPeriod.SelectedIndexChanged +=			new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
			this.ibtQuery.Click +=							new ImageClickEventHandler(this.ibtQuery_Click);
			this.chkSelectAll.CheckedChanged +=				new System.EventHandler(this.chkSelectAll_CheckedChanged);
			this.ibtSelRoom.Click +=						new ImageClickEventHandler(this.ibtSelRoom_Click);
			this.dgdList.PageIndexChanged +=				new DataGridPageChangedEventHandler(this.dgdList_PageIndexChanged);			
			this.dgdList.SelectedIndexChanged +=			new System.EventHandler(this.dgdList_SelectedIndexChanged);
			this.ibtSale.Click +=							new ImageClickEventHandler(this.ibtSale_Click);
			this.ibtImfo.Click +=							new ImageClickEventHandler(this.ibtImfo_Click);
			this.ibtSave.Click +=							new ImageClickEventHandler(this.ibtSave_Click);
			this.ibtCancel.Click +=							new ImageClickEventHandler(this.ibtCancel_Click);
			this.Load +=									new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		/// <summary>
		/// All setup happens only on the first request; on postbacks the drop-downs, grid and
		/// panels keep their state through view state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (IsPostBack == false)
			{
				//为保存按钮加上安全提示
				if (ibtSave.Attributes["OnClick"] == null)
				{
					// Clicking Cancel in the browser confirm dialog returns false, which stops the
					// postback, so ibtSave_Click never runs.
					ibtSave.Attributes["OnClick"] = "javascript:return confirm('确认做批量操作？')";
				}
				//是否由办理入住菜单转来
				if (Request.Params["sPageCode"] != null)
				{
					//办理入住
					this.rbgOprt.SelectedIndex = 1;
					// Any value of sPageCode, not just a specific one, switches the page into
					// move-in mode.
					this.lblReside.Text = "办理入住";
					this.lblOppr.Text = "办理入住";
				}
				else
				{
					//入住通知
					this.lblReside.Text = "入住通知";
					this.lblOppr.Text = "入住通知";
					this.rbgOprt.SelectedIndex = 0;
				}
				
				// Both date boxes start at today's date, and txtFinishTime is later overwritten by
				// GetProcessInfoData when a move-in record exists.
				txtFinishTimeLimit.Text = System.DateTime.Today.ToShortDateString();
				txtFinishTime.Text		= System.DateTime.Today.ToShortDateString();
				int nCompanyID;
				// The company ID comes from the query string only when the session has none;
				// otherwise it comes from nGetCompanyID.
				if (Session["nCompanyID"] == null && Request.Params["nCompanyID"] != null)
					nCompanyID	= int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID	= nGetCompanyID();
				ListAllProject(nCompanyID);
				// ListAllProject selects the first real project before inserting the "-1" all
				// entry at the top, so the selection moves down with it. With projects loaded, the
				// selected value is a real ID; with none, the only entry is "-1" and this branch
				// is skipped.
				if ( int.Parse(ddlProject.SelectedItem.Value)>-1)
				{
					ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
					ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				}
				// A selected region takes precedence over a period; type 1 filters buildings by
				// region and type 2 by period.
				if (ddlRegion.Items.Count>0 && int.Parse(ddlRegion.SelectedItem.Value)>-1)
					ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				else if ( ddlPeriod.Items.Count>0 && int.Parse(ddlPeriod.SelectedItem.Value)>-1)
					ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));

				if ( ddlBuilding.Items.Count>0 && new CheckData().IfStrToInt(ddlBuilding.SelectedItem.Value))
					dgdListBind();

				// The URLs double as toggle state: tan-08 means the panel is open and tan-07 means
				// it is closed. So selection and process info start open and sale info starts
				// closed.
				this.ibtSelRoom.ImageUrl = "../../Images/tan-08.gif";
				this.ibtSale.ImageUrl	 = "../../Images/tan-07.gif";
				this.ibtImfo.ImageUrl	 = "../../Images/tan-08.gif";
				this.Panel1.Visible 	 = true;
				this.Panel2.Visible 	 = false;
				this.Panel3.Visible 	 = true;
				
			}
		}
				
		/// <summary>
		/// Runs only in move-in mode. It looks up process rows for the contract with
		/// nSystemOperateID 10 and copies the first match's finish time into txtFinishTime.
		/// </summary>
		private void GetProcessInfoData(int nContractID)
		{
			if ( rbgOprt.SelectedIndex == 0)
				return;
			string[] sReturn		= new string[1];
			string[] sFiledName		= new string[2];
			string[] sFiledValue	= new string[2];
			sReturn[0]		= "*";
			sFiledName[0]	= "nContractID";
			sFiledName[1]	= "nSystemOperateID";

			// Filter values are SQL fragments made of an operator and a value, paired by index
			// with the field names above.
			sFiledValue[0]	= " = " +nContractID.ToString();
			sFiledValue[1]	= " = 10";

			ProcessDB dbProcess		= new ProcessDB();
			
			ProcessEntryDetail[] objProcess = dbProcess.GetSaleProcessesInfo(sReturn,sFiledValue,sFiledName);
			if( objProcess!=null && objProcess.Length >0)
			{
				txtFinishTime.Text		= objProcess[0].dtFinishTime.ToShortDateString();
			}
		}

		/// <summary>
		/// Fills the sale panel from three lookups keyed by the same contract ID: contract terms,
		/// the contract's house, and the customers linked to it.
		/// </summary>
		private void GetRoomSaleInfo(int nContractID)  
		{
			//合同信息
			ContractsDB		 db					= new ContractsDB();
			ContractsDetail DetailContract		= db.GetContractsInfo(nContractID);
			if( DetailContract !=null)
			{
				lblContractCode.Text				= DetailContract.sContractNo ;
				// A discount below 1 is treated as a fraction and shown as a percent, so 0.95
				// becomes "95.00"; a value of 1 or more is shown as stored, so 95 becomes "95.00".
				if ( DetailContract.dlDiscount < 1 )
					lblDiscount.Text				= (DetailContract.dlDiscount*100).ToString("n2");
				else 
					lblDiscount.Text				= (DetailContract.dlDiscount).ToString("n2");
				lblMorg.Text						= DetailContract.dlTakeMoney.ToString("n2");
				lblPaymentName.Text					= DetailContract.sPaymentMethod;
				lblSaleArea.Text					= DetailContract.dlBargainArea.ToString("n2");
				lblSaleDate.Text					= DetailContract.dtSalesTime.ToString("d");
				lblSaleTotalPrice.Text				= DetailContract.dlSaleTotalPrices.ToString("n2");
				lblSaleUnitPrice.Text				= DetailContract.dlSaleUnitPrice.ToString("n2");
				// The take ratio is always stored as a fraction, so 0.3 is shown as "30.00".
				lblMorgatPrecent.Text				= (DetailContract.dlTakeRatio*100).ToString("n2");
			}
			
            //房屋信息
			ContractsDetail[]	DetailsContract		= db.GetContractsInfo("*","nContractID"," = "+nContractID.ToString());
			// The house is looked up only when a contract row exists and its nHouseID is zero or
			// more.
			if( DetailsContract!=null && DetailsContract.Length>0 && DetailsContract[0].nHouseID >=0 )
			{
				int nBuildingID;
				HousesDetail	DetailHouses		= new HousesDB().GetHousesInfo(nBuildingID = DetailsContract[0].nHouseID);
				if( DetailHouses != null)
				{
					txtHouseCode.Text				= DetailHouses.sHouseCode;
					txtHouseType.Text				= DetailHouses.sHouseTypeName;
					txtBuildArea.Text				= DetailHouses.dlBuildArea.ToString("n2");
					txtPublicArea.Text				= DetailHouses.dlPublicArea.ToString("n2");
					txtUnitPrice.Text				= DetailHouses.dlUnitPrice.ToString("n2");
					txtUseArea.Text					= DetailHouses.dlUseArea.ToString("n2");
					txtGardenArea.Text				= DetailHouses.dlGardenArea.ToString("n2");
					txtTotalPrices.Text				= DetailHouses.dlTotalPrices.ToString("n2");
			
				}
			}
			
			//客户合同关系信息
			House2CustomerDetail[] Details		= new House2CustomerDB().GetHouse2CustomerInfo("*","nContractID"," = "+nContractID.ToString());
			// Builds a four-column table with one customer lookup per link row, so the grid shows
			// names, phone numbers and addresses instead of bare IDs.
			if ( Details != null)
			{			
				DataTable objDataTable			= new DataTable();
				DataRow	  newRow				= null;
				CustomersDetail	DetailCust		= null;
				objDataTable.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
				objDataTable.Columns.Add(new DataColumn("sName",typeof(string)));
				objDataTable.Columns.Add(new DataColumn("sFirstTelephone",typeof(string)));
				objDataTable.Columns.Add(new DataColumn("sRegisteredAddress",typeof(string)));
				for (int nCount=0;nCount<Details.Length;nCount++) 
				{
					newRow						= objDataTable.NewRow(); 
					newRow["nCustomerID"]		= Details[nCount].nCustomerID;
					DetailCust					= new CustomersDB().GetCustomersInfo(Details[nCount].nCustomerID);
					newRow["sName"]				= DetailCust.sName;
					newRow["sFirstTelephone"]	= DetailCust.sFirstTelephone;
					newRow["sRegisteredAddress"]= DetailCust.sRegisteredAddress;
					objDataTable.Rows.Add(newRow);
				}

				dgdH2C.DataSource				= objDataTable;
				dgdH2C.DataBind();
			}
		}


		/// <summary>
		/// Clears and refills the project list for the company. It returns true only when projects
		/// were found. The "-1" all entry is always inserted, so the list is never empty
		/// afterwards.
		/// </summary>
		private bool ListAllProject(int nCompanyID)
		{
			bool re=false;

			// Clearing first keeps repeated calls from stacking duplicate items and all entries.
			ddlProject.Items.Clear();
			string[] sReturn		= new string[2];
			string[] sFiledName		= new string[1];
			string[] sFiledValue	= new string[1];

			sReturn[0]		= "nProjectID";
			sReturn[1]		= "sProjectName";
			sFiledName[0]	= "nCompanyID";
			sFiledValue[0]	= " = "+nCompanyID.ToString();
			
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",sReturn);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",sFiledName);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",sFiledValue);

			RealtyProjectsDB dbProject		= new RealtyProjectsDB();
			RealtyProjectsDetail[] objProject = dbProject.GetRealtyProjectsInfo(sReturn,sFiledName,sFiledValue);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",objProject,typeof(RealtyProjectsDetail));

			DataTable dtProject = new DataTable();
			if( objProject !=null && objProject.Length>0)
			{
				dtProject					= ArraryToDataTable.rConvertArraryToDataTable(objProject,typeof(RealtyProjectsDetail));
				ddlProject.DataSource		= dtProject;
				ddlProject.DataBind();
				this.ddlProject.SelectedIndex=0;
				re	= true;
			}
			ddlProject.Items.Insert(0,new ListItem( "==选择所有==","-1"));
			return re;
		}

		/// <summary>
		/// Same pattern as ListAllProject, for the regions of one project.
		/// </summary>
		private bool ListAllRegion(int nProjectID)
		{
			bool re = false;

			ddlRegion.Items.Clear();
			string[] sReturn		= new string[2];
			string[] sFiledName		= new string[1];
			string[] sFiledValue	= new string[1];

			sReturn[0]		= "nRegionID";
			sReturn[1]		= "sRegionName";
			sFiledName[0]	= "nProjectID";
			sFiledValue[0]	= " = "+nProjectID.ToString();

			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",sReturn);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",sFiledName);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",sFiledValue);

			BuildingRegionsDB dbRegion		= new BuildingRegionsDB();
			BuildingRegionsDetail[] objRegion = dbRegion.GetBuildingRegionsInfo(sReturn,sFiledName,sFiledValue);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",objRegion,typeof(BuildingRegionsDetail));

			DataTable dtRegion = new DataTable();
			if( objRegion !=null && objRegion.Length>0)
			{
				dtRegion					= ArraryToDataTable.rConvertArraryToDataTable(objRegion,typeof(BuildingRegionsDetail));
				ddlRegion.DataSource		= dtRegion;
				ddlRegion.DataBind();
				this.ddlRegion.SelectedIndex=0;
				re	= true;
			}
			ddlRegion.Items.Insert(0,new ListItem( "==选择所有==","-1"));
			return re;
		}
		/// <summary>
		/// Same pattern, for the periods of one project; the period key column is nID.
		/// </summary>
		private bool ListAllPeriod(int nProjectID)
		{
			bool re = false;

			ddlPeriod.Items.Clear();
			string[] sReturn		= new string[2];
			string[] sFiledName		= new string[1];
			string[] sFiledValue	= new string[1];

			sReturn[0]		= "nID";
			sReturn[1]		= "sPeriodName";
			sFiledName[0]	= "nProjectID";
			sFiledValue[0]	= " = "+nProjectID.ToString();
			
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllPeriod",sReturn);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllPeriod",sFiledName);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllPeriod",sFiledValue);

			ProjectPeriodsDB Projdb		= new ProjectPeriodsDB();
			ProjectPeriodsDetail[] objProj = Projdb.GetProjectPeriodsInfo(sReturn,sFiledName,sFiledValue);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllPeriod",objProj,typeof(ProjectPeriodsDetail));

			DataTable dtProj = new DataTable();
			if( objProj !=null && objProj.Length>0)
			{
				dtProj						= ArraryToDataTable.rConvertArraryToDataTable(objProj,typeof(ProjectPeriodsDetail));
				ddlPeriod.DataSource		= dtProj;
				ddlPeriod.DataBind();
				this.ddlPeriod.SelectedIndex=0;
				re	= true;
			}
			ddlPeriod.Items.Insert(0,new ListItem( "==选择所有==","-1"));
			return re;
		}
		/// <summary>
		/// Refills the building list. When nType is 1 it filters by region; any other value filters
		/// by period.
		/// </summary>
		private bool ListAllBuildings(int nType, int nID)
		{
			bool re = false;

			ddlBuilding.Items.Clear();
			string[] sReturn		= new string[2];
			string[] sFiledName		= new string[1];
			string[] sFiledValue	= new string[1];

			sReturn[0]		= "nBuildingID";
			sReturn[1]		= "sBuildingName";
			
			if ( nType == 1)
			{
				sFiledName[0]	= "nRegionID";
				sFiledValue[0]	= " = "+nID.ToString();
			}
			else
			{
				sFiledName[0]	= "nPeriodID";
				sFiledValue[0]	= " = "+nID.ToString();
			}
			
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllBuildings",sReturn);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllBuildings",sFiledName);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllBuildings",sFiledValue);

			BuildingsDB dbBuilding		= new BuildingsDB();
			BuildingsDetail[] objBuilding = dbBuilding.GetBuildingsInfo(sReturn,sFiledName,sFiledValue);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllBuildings",objBuilding,typeof(BuildingsDetail));

			DataTable dtBuilding = new DataTable();
			if( objBuilding !=null && objBuilding.Length>0)
			{
				dtBuilding						= ArraryToDataTable.rConvertArraryToDataTable(objBuilding,typeof(BuildingsDetail));
				ddlBuilding.DataSource			= dtBuilding;
				ddlBuilding.DataBind();
				this.ddlBuilding.SelectedIndex	=0;
				re	= true;
			}
			ddlBuilding.Items.Insert(0,new ListItem( "==选择所有==","-1"));
			return re;
		}

		/// <summary>
		/// Repopulates regions, periods and buildings for a real project. For the all entry it
		/// resets all three to a single "-1" item. The grid is not rebound here; that waits for the
		/// query button.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( int.Parse(ddlProject.SelectedItem.Value)>-1)
			{
				ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
				ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				// Buildings follow the same region-before-period rule as Page_Load; with neither
				// selected, the building list is left with no items at all.
				if ( ddlRegion.Items.Count>0 && int.Parse(ddlRegion.SelectedItem.Value)>-1)
					ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				else if ( ddlPeriod.Items.Count>0 && int.Parse(ddlPeriod.SelectedItem.Value)>-1)
					ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
				else
					ddlBuilding.Items.Clear();
			}
			else
			{
				ddlRegion.Items.Clear();
				ddlPeriod.Items.Clear();
				ddlBuilding.Items.Clear();

				ddlRegion.Items.Insert(0,new ListItem( "==选择所有==","-1"));
				ddlPeriod.Items.Insert(0,new ListItem( "==选择所有==","-1"));
                ddlBuilding.Items.Insert(0,new ListItem( "==选择所有==","-1"));
			}
		}

		/// <summary>
		/// Region and period are used as alternative filters, so picking a region resets the period
		/// list to its first entry (the all item). Choosing all regions also empties the building
		/// list down to its all item.
		/// </summary>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( int.Parse(ddlRegion.SelectedItem.Value)>-1)
			{
				// Setting -1 clears any current selection before index 0 is chosen.
				ddlPeriod.SelectedIndex = -1;
				ddlPeriod.SelectedIndex = 0;
				ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));				
			}
			else
			{
				ddlPeriod.SelectedIndex = -1;
				ddlPeriod.SelectedIndex = 0;
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Insert(0,new ListItem( "==选择所有==","-1"));
			}			
		}

		/// <summary>
		/// Mirror of ddlRegion_SelectedIndexChanged: picking a period resets the region list to its
		/// first entry.
		/// </summary>
		private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( int.Parse(ddlPeriod.SelectedItem.Value)>-1)
			{
				ddlRegion.SelectedIndex = -1;
				ddlRegion.SelectedIndex = 0;
				ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));				
			}
			else
			{
				ddlRegion.SelectedIndex = -1;
				ddlRegion.SelectedIndex = 0;
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Insert(0,new ListItem( "==选择所有==","-1"));
			}
		}

		/// <summary>
		/// Opening the sale panel closes the info panel and flips its image. It loads sale data
		/// only when the grid has rows and the selected row's first cell parses as an integer.
		/// Closing hides only the sale panel and leaves the info panel closed.
		/// </summary>
		private void ibtSale_Click(object sender, ImageClickEventArgs e)
		{
			if (ibtSale.ImageUrl == "../../Images/tan-07.gif" )
			{
				this.ibtSale.ImageUrl	= "../../Images/tan-08.gif";
				this.ibtImfo.ImageUrl	= "../../Images/tan-07.gif";
				this.Panel2.Visible		= true;
				this.Panel3.Visible		= false;
				if (dgdList.Items.Count>0  && new CheckData().IfStrToInt(dgdList.SelectedItem.Cells[0].Text) &&  Panel2.Visible)
					GetRoomSaleInfo(int.Parse(dgdList.SelectedItem.Cells[6].Text));
			}
			else
			{
				this.ibtSale.ImageUrl = "../../Images/tan-07.gif";
				this.Panel2.Visible = false;
			}
		}
		/// <summary>
		/// Plain toggle of the selection panel; no data is loaded.
		/// </summary>
		private void ibtSelRoom_Click(object sender, ImageClickEventArgs e)
		{
			if (ibtSelRoom.ImageUrl == "../../Images/tan-07.gif" )
			{
				this.ibtSelRoom.ImageUrl = "../../Images/tan-08.gif";
				this.Panel1.Visible = true;
			}
			else
			{
				this.ibtSelRoom.ImageUrl = "../../Images/tan-07.gif";
				this.Panel1.Visible = false;
			}
		}
		/// <summary>
		/// Opening the info panel closes the sale panel. Unlike the sale toggle, it loads nothing,
		/// because the process data is refreshed on every grid bind and selection.
		/// </summary>
		private void ibtImfo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (ibtImfo.ImageUrl == "../../Images/tan-07.gif" )
			{
				this.ibtImfo.ImageUrl	= "../../Images/tan-08.gif";
				this.ibtSale.ImageUrl	= "../../Images/tan-07.gif";
				this.Panel3.Visible		= true;
				this.Panel2.Visible		= false;
			}
			else
			{
				this.ibtImfo.ImageUrl	= "../../Images/tan-07.gif";
				this.Panel3.Visible		= false;
			}
		}

		/// <summary>
		/// Rejects an empty or unparsable finish date before touching any data, then processes
		/// every picked row with the same date, description and remark.
		/// </summary>
		private void ibtSave_Click(object sender, ImageClickEventArgs e)
		{
			if(txtFinishTime.Text.Trim()=="" || !new CheckData().IfStrtoDateTime(txtFinishTime.Text))
			{
				string sAlert = "<script language= javascript>alert('完成日期有错误');</script>";
				Response.Write(sAlert);
				return;
			}
			// Captures the current page's ticks first; without this, rows ticked on the visible
			// page since the last paging would be left out.
			GetCheckCustID();
			if ( lstCust.Items.Count == 0)
				return;
            
			OperatorDetail		objOperator			= GetOperatorDetail();			  //修改人

			ProcessDB				db				= new ProcessDB();
			ProcessEntryDetail		objProcess		= new ProcessEntryDetail();
			ProcessMng				mng				= new ProcessMng();
			HousesDB				DbHouse			= new HousesDB();
			int nContractID,nHouseID, nError;
			// Each item's value is parsed as the contract ID and its text as the house ID. A
			// contract with no process record is skipped silently.
			for(int nCount=0;nCount<lstCust.Items.Count;nCount	            ++)
			{
				nContractID	= int.Parse(lstCust.Items[nCount].Value);
				nHouseID	= int.Parse(lstCust.Items[nCount].Text);
				objProcess			= null;
				objProcess			= db.GetSaleProcessesInfo(nContractID) ;
				if ( objProcess != null )
				{
					objProcess.dtFinishTime			= System.DateTime.Parse(txtFinishTime.Text.ToString());
					// A completion status of 1 marks the process finished; that is presumably what
					// moves the row between the not-completed and completed views in rbgCondt.
					objProcess.nCompleteStatus		= 1;
					objProcess.sDescription	= txtDescription.Text;
					objProcess.sRemark		= txtRemark.Text;
			
					TraceDebug.nWriteLog(0,"批量入住:界面层","ibtSave_Click",objProcess,typeof(ProcessEntryDetail));

					nError = mng.nUpdateSalesProcess(objProcess,objOperator);
					// Negative results are errors. Each one writes an alert script into the
					// response, but the loop carries on with the house update and the remaining
					// contracts.
					if ( nError < 0)
					{
						string sAlert = "<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nError)+"');</script>";
						Response.Write(sAlert);
					}
					TraceDebug.nWriteLog(0,"批量入住:界面层","ibtSave_Click",nHouseID.ToString());
					nError = DbHouse.nModifyStatusByContract(nContractID);
					if ( nError < 0)
					{
						string sAlert = "<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nError)+"');</script>";
						Response.Write(sAlert);
					}
				}
			}
			// Clears the picks and rebinds, so the grid shows fresh checkboxes and the updated
			// results.
			lstCust.Items.Clear();
            dgdListBind();
        }

		/// <summary>
		/// Rebinds with the current filters. The save button is hidden when the completed filter
		/// was chosen; dgdListBind sets txtOppr before it is read here.
		/// </summary>
		private void ibtQuery_Click(object sender, ImageClickEventArgs e)
		{
			dgdListBind();
			if(txtOppr.Text=="Completed")
				ibtSave.Visible=false;
			else
				ibtSave.Visible=true;
		}

		/// <summary>
		/// Both lookups use cell 6 of the selected row. The sale data loads only while its panel is
		/// open, but the process finish time is always refreshed.
		/// </summary>
		private void dgdList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(Panel2.Visible)
				GetRoomSaleInfo(int.Parse(dgdList.SelectedItem.Cells[6].Text));
			GetProcessInfoData( int.Parse(dgdList.SelectedItem.Cells[6].Text));
		}

		/// <summary>
		/// Builds the task filter from the drop-downs: -1 for project, region or period means no
		/// restriction. The building ID is set only when its value parses, and the product type is
		/// always 1.
		/// </summary>
		private void dgdListBind()
		{
			CheckData			objCheck			= new CheckData();
			ProductBaseDetail	objFilter				= new ProductBaseDetail();
			objFilter.nProjectID					= -1;
			objFilter.nBuildingRegionID				= -1;
			objFilter.nProjectPeriodID				= -1;
			if ( ddlProject.SelectedItem != null &&  objCheck.IfStrToInt(ddlProject.SelectedItem.Value) )
				objFilter.nProjectID				= int.Parse(ddlProject.SelectedItem.Value);
			if ( ddlRegion.SelectedItem != null &&  objCheck.IfStrToInt(ddlRegion.SelectedItem.Value) )
				objFilter.nBuildingRegionID			= int.Parse(ddlRegion.SelectedItem.Value);
			if ( ddlPeriod.SelectedItem != null &&  objCheck.IfStrToInt(ddlPeriod.SelectedItem.Value) )
				objFilter.nProjectPeriodID			= int.Parse(ddlPeriod.SelectedItem.Value);
			if ( ddlBuilding.SelectedItem != null &&  objCheck.IfStrToInt(ddlBuilding.SelectedItem.Value) )
				objFilter.nBuildingID				= int.Parse(ddlBuilding.SelectedItem.Value);
			objFilter.nProductType					= 1;

			ProcessTaskDetail[]		Details;
			ProcessDB				db				= new ProcessDB();
			// The radio index is passed through as the condition, and its text form is stored in
			// txtOppr for ibtQuery_Click.
			int nCondition		= rbgCondt.SelectedIndex;
			//取得过滤
			if(nCondition==0)
				txtOppr.Text="NotCompleted";
			else
				txtOppr.Text="Completed";
			string strName		= txtName.Text;
            // Mode index 0 runs the notice query; any other index runs the move-in query.
            if(rbgOprt.SelectedIndex==0)
				Details			= db.rGetJoinInform(objFilter,nCondition,strName);
			else
				Details			= db.rGetJoin(objFilter,nCondition,strName);
			TraceDebug.nWriteLog(0,"批量入住通知:界面层","dgdListBind",Details,typeof(ProcessTaskDetail));
			
			DataTable dta		= ArraryToDataTable.rConvertArraryToDataTable(Details,typeof(ProcessTaskDetail));

			//计算最后页码
			int countCode		= dta.Rows.Count;
			// maxPage is the ceiling of rows over page size. For example, 25 rows at 10 per page
			// gives 3 pages, so a current index of 3 or more is reset to 0.
			int maxPage;
			int sizePage		= dgdList.PageSize;
			if(countCode%sizePage==0)
				maxPage = countCode/sizePage;
			else
				maxPage = countCode/sizePage + 1;

			if( maxPage <= dgdList.CurrentPageIndex || dgdList.CurrentPageIndex <0)
				dgdList.CurrentPageIndex=0;
			
			// The selected index must fall within the rows left from the current page on. With 25
			// rows, page index 2 and page size 10, only 5 rows remain, so a selection of 7 is
			// reset to 0.
			if(dgdList.SelectedIndex<0 || dgdList.SelectedIndex >=countCode-dgdList.CurrentPageIndex*dgdList.PageSize)
				dgdList.SelectedIndex	= 0;

 			dgdList.DataSource	= dta;
			dgdList.DataBind();
			// After binding, the detail panels follow the selected row, but only when the grid has
			// rows and the first cell of the selected row parses as an integer.
			if (dgdList.Items.Count>0  && new CheckData().IfStrToInt(dgdList.SelectedItem.Cells[0].Text))
	 		{
				if(Panel2.Visible)
					GetRoomSaleInfo(int.Parse(dgdList.SelectedItem.Cells[6].Text));
				GetProcessInfoData( int.Parse(dgdList.SelectedItem.Cells[6].Text));
	 		}
		}

		/// <summary>
		/// Order matters: save the ticks from the page being left, move to the new page, rebind,
		/// and then re-tick the new page's rows that are already in lstCust.
		/// </summary>
		private void dgdList_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			GetCheckCustID();
			dgdList.CurrentPageIndex = e.NewPageIndex;
			dgdListBind();
			CheckSelCust();
		}

		/// <summary>
		/// Syncs lstCust with the visible page only. A ticked row is added when its cell 0 value is
		/// not already listed; an unticked row's entry is removed. Rows on other pages are never
		/// touched.
		/// </summary>
		private void GetCheckCustID()
		{
			bool bExists=false;

			CheckBox chkData;
			for (int i=0;i< dgdList.Items.Count ;i++) 
			{ 
				chkData=(CheckBox)dgdList.Items[i].Cells[1].FindControl("chkData1");
				if(chkData.Checked==true)
				{
					//添加过滤重复
					bExists=false;
					for (int j=0;j<lstCust.Items.Count;j++)
					{ 
						if(int.Parse(lstCust.Items[j].Value)==int.Parse(dgdList.Items[i].Cells[0].Text))
						{
							bExists=true;
							break;
						}
					}
					if(bExists==false)
						lstCust.Items.Add(new ListItem(dgdList.Items[i].Cells[6].Text,dgdList.Items[i].Cells[0].Text));
				}
				else
				{
					//消除
					for(int j=lstCust.Items.Count-1;j>=0;j--)
					{
						if(int.Parse(lstCust.Items[j].Value)==int.Parse(dgdList.Items[i].Cells[0].Text))
						{
							lstCust.Items.RemoveAt(j);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Only ever sets checkboxes to checked; this relies on a fresh bind having created every
		/// checkbox unchecked.
		/// </summary>
		private void CheckSelCust()
		{
			for (int j=0;j<lstCust.Items.Count;j++)
			{ 
				for (int i=0;i< dgdList.Items.Count ;i++) 
				{ 
					if(int.Parse(lstCust.Items[j].Value)==int.Parse(dgdList.Items[i].Cells[0].Text))
					{
						CheckBox chkData=(CheckBox)dgdList.Items[i].Cells[1].FindControl("chkData1");
						chkData.Checked=true;
					}
				}
			}
		}

		/// <summary>
		/// Drops every pick on all pages; the rebind then renders all checkboxes unticked.
		/// </summary>
		private void ibtCancel_Click(object sender, ImageClickEventArgs e)
		{
			lstCust.Items.Clear();
			dgdListBind();
		}

		/// <summary>
		/// Ticks or unticks only the rows on the current page. lstCust is not changed until
		/// GetCheckCustID runs on save or when paging.
		/// </summary>
		private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bFlag=chkSelectAll.Checked;
			for (int i=0;i<dgdList.Items.Count;i++)
			{ 
				CheckBox chkData1=(CheckBox)dgdList.Items[i].Cells[1].FindControl("chkData1");
				chkData1.Checked=bFlag;
			}
		}
	}
}
