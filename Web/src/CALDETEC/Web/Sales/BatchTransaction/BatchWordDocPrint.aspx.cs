/*
 * Serves a web page where an operator filters sales records by project, by region or period, and
 * by building, ticks rows in a grid and sends them to a batch Word document print. The project
 * list drives the region and period lists, and either region or period drives the building list.
 * Each level is refilled from the data layer and gets a '-1' entry at the top meaning all. The
 * grid is filled from a batch-print query built from those filters, and a second panel shows
 * contract, house and buyer details for the selected row. Printing writes the ticked contract IDs,
 * the chosen template type, its data object ID and the project into an XML file named after the
 * operator. It then adds script that opens a print page in a popup.
 */
namespace CALDETEC.Web.Sales.BatchTransaction {
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Data.ExceptionExtend;
	using CALDETEC.Common.Enum;
	using CALDETEC.Common.Debug;
	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;
	using CALDETEC.BusinessRules.Sales;
	using System.Drawing;
	using CALDETEC.Web.Toolkit;


	/// <summary>
	/// 批量打印Word文档
	/// </summary>
	public class BatchWordDocPrint : PageBase {
		protected System.Web.UI.WebControls.Label lblOppr;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblRegion;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label lblPeriod;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.ImageButton ibtSelRoom;
		protected System.Web.UI.WebControls.DataGrid dgdList;
		/// <summary>
		/// Panel1 holds the room selection grid and Panel2 the sale details. The two tab buttons
		/// swap their visibility, and sale details are loaded only while Panel2 is shown.
		/// </summary>
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.ImageButton ibtSale;
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.Panel Panel4;
		protected System.Web.UI.WebControls.Label txtHouseCode;
		protected System.Web.UI.WebControls.Label txtUnitPrice;
		protected System.Web.UI.WebControls.Label txtHouseType;
		protected System.Web.UI.WebControls.Label txtTotalPrices;
		protected System.Web.UI.WebControls.Label txtPublicArea;
		protected System.Web.UI.WebControls.Label txtBuildArea;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label txtUseArea;
		protected System.Web.UI.WebControls.Label txtGardenArea;
		protected System.Web.UI.WebControls.Label lblContractCode;
		protected System.Web.UI.WebControls.Label lblSaleDate;
		protected System.Web.UI.WebControls.Label lblPaymentName;
		protected System.Web.UI.WebControls.Label lblSaleUnitPrice;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblSaleArea;
		protected System.Web.UI.WebControls.Label lblSaleTotalPrice;
		protected System.Web.UI.WebControls.Label lblMorgatPrecent;
		protected System.Web.UI.WebControls.Label lblMorg;
		protected System.Web.UI.WebControls.Panel Panel2;
		/// <summary>
		/// Holds contract IDs as both text and value. GetCheckCustID and CheckSelCust keep it in
		/// step with the grid's checkboxes, so ticks are kept when the grid moves to another page.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lstCust;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.DropDownList ddlDocType;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddlSystemOperate;
		protected System.Web.UI.WebControls.Label Label2;
		/// <summary>
		/// Its SelectedIndex, which is -1 when nothing is chosen, is passed unchanged to the
		/// batch-print query as the condition.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rbgCondt;
		/// <summary>
		/// Holds the data object ID of the chosen template; its text is written into the print XML.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtDataObjectID;
		/// <summary>
		/// Bound to the same rows as ddlDocType but with nDataObjectID as its value, so an index in
		/// ddlDocType maps to the matching data object ID here.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlDocType1;
		protected System.Web.UI.WebControls.CheckBox chkSelectAll;
		

		/// <summary>
		/// Runs the full setup only on the first request. On postbacks the controls keep their
		/// state through view state, and the event handlers refill only what changed.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e) {
			if (!Page.IsPostBack) {
				// Adds a client confirm dialog. Returning false from it stops the postback, so
				// ibtPrint_Click runs only after the operator agrees.
				if (ibtPrint.Attributes["OnClick"]==null) ibtPrint.Attributes["OnClick"]="javascript:return confirm('确认做批量打印操作？')";

				//获得公司ID
				int iCompanyID;
				// The company ID comes from the request only when the session has none and the
				// parameter exists; otherwise nGetCompanyID supplies it. A non-numeric parameter
				// makes int.Parse throw.
				if (Session["nCompanyID"] == null && Request.Params["nCompanyID"] != null) iCompanyID = int.Parse(Request.Params["nCompanyID"].ToString()); else iCompanyID=nGetCompanyID(); 

				//按公司ID检索所有项目信息
				ListAllProject(iCompanyID);
				//按项目Combox显示相应区域和分期
				if (int.Parse(ddlProject.SelectedItem.Value)>-1) {
					// Reached only when a real project is selected. ListAllProject sets the
					// selection before inserting the '-1' entry, so the first fetched project
					// stays selected, and '-1' is seen here only when no project was found.
					ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
					ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				}

				//选择区域或分期信息
				if (ddlRegion.Items.Count>0 && int.Parse(ddlRegion.SelectedItem.Value)>-1) ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				else if (ddlPeriod.Items.Count>0 && int.Parse(ddlPeriod.SelectedItem.Value)>-1) ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));

				//选择楼栋信息
				if (ddlBuilding.Items.Count>0 && new CheckData().IfStrToInt(ddlBuilding.SelectedItem.Value)) dgdListBind();
			
				// The image URL doubles as tab state, because the click handlers compare it to
				// decide which way to toggle. These starting values match Panel1 shown and Panel2
				// hidden below.
				ibtSelRoom.ImageUrl ="../../Images/tan-08.gif";
				ibtSale.ImageUrl ="../../Images/tan-07.gif";

				Panel1.Visible=true;
				Panel2.Visible=false;

			
				// Fills the template lists independently of the filters, using the project from
				// nGetProjectID rather than ddlProject.
				LoadDocumentVersion();
			}

		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the handlers, including Page_Load, before base.OnInit runs,
		/// so they are in place when the page raises Load.
		/// </summary>
		protected override void OnInit(EventArgs e) {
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
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
			this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
			this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
			this.ibtSelRoom.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSelRoom_Click);
			this.dgdList.SelectedIndexChanged += new System.EventHandler(this.dgdList_SelectedIndexChanged);
			this.ibtSale.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSale_Click);
			this.ddlDocType.SelectedIndexChanged += new System.EventHandler(this.ddlDocType_SelectedIndexChanged);
			this.ibtPrint.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 子程序
		/// <summary>
		/// Fills the sale panel for one contract in three steps: contract figures into the labels,
		/// then house figures through the house ID on the contract, then one grid row per linked
		/// buyer. When a lookup returns nothing, the matching labels keep their previous text.
		/// </summary>
		private void GetRoomSaleInfo(int nContractID) {
			//得到合同信息
			ContractsDB conDB = new ContractsDB();
			ContractsDetail consale = conDB.GetContractsInfo(nContractID);
			if (consale != null) {
				lblContractCode.Text = consale.sContractNo;
				
				// Discounts stored as fractions are shown as percentages. For example, 0.95 gives
				// '95.00', while a stored 95 is shown as '95.00' unchanged.
				if (consale.dlDiscount < 1) lblDiscount.Text = (consale.dlDiscount*100).ToString("n2"); else lblDiscount.Text = consale.dlDiscount.ToString("n2");
				lblMorg.Text = consale.dlTakeMoney.ToString("n2");
				lblPaymentName.Text = consale.sPaymentMethod;
				lblSaleArea.Text = consale.dlBargainArea.ToString("n2");
				lblSaleDate.Text = consale.dtSalesTime.ToString("d");
				lblSaleTotalPrice.Text = consale.dlSaleTotalPrices.ToString("n2");
				lblSaleUnitPrice.Text = consale.dlSaleUnitPrice.ToString("n2");
				// The take ratio is always treated as a fraction, so 0.3 shows as '30.00'.
				lblMorgatPrecent.Text =(consale.dlTakeRatio*100).ToString("n2");
			}

			ContractsDetail[] conDtlArray;
			// Fetches the contract again through the filter form to read nHouseID. The where value
			// carries its own operator, so contract 123 gives ' = 123'.
			conDtlArray = conDB.GetContractsInfo("*","nContractID"," = "+nContractID.ToString());
			if (conDtlArray != null && conDtlArray.Length > 0) {
				// Only the first match is used, and a negative house ID skips the house labels.
				if (conDtlArray[0].nHouseID >= 0) {
					int nHouseID = conDtlArray[0].nHouseID;
					//得到房屋信息
					HousesDB houDB = new HousesDB();
					HousesDetail hou = houDB.GetHousesInfo(nHouseID);
					if (hou != null) {
						txtHouseCode.Text = hou.sHouseCode;
						txtHouseType.Text = hou.sHouseTypeName;
						txtBuildArea.Text =hou.dlBuildArea.ToString("n2") ;
						txtPublicArea.Text =hou.dlPublicArea.ToString("n2") ;
						txtUnitPrice.Text =hou.dlUnitPrice.ToString("n2") ;
						txtUseArea.Text =hou.dlUseArea.ToString("n2") ;
						txtGardenArea.Text =hou.dlGardenArea.ToString("n2") ;
						txtTotalPrices.Text=hou.dlTotalPrices.ToString("n2") ;
					}
				}				
			}
			//得到订购人信息
			House2CustomerDB h2cDB = new House2CustomerDB();
			House2CustomerDetail[] h2cDtlArray = h2cDB.GetHouse2CustomerInfo("*","nContractID"," = "+nContractID.ToString());
			if (h2cDtlArray != null) {
				// The table is built by hand because each buyer needs a separate customer lookup.
				// That lookup adds the name, first telephone and registered address to the ID from
				// the link row.
				DataTable dt = new DataTable();
				DataRow dr = null;
				CustomersDetail custDtl = null;
				dt.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
				dt.Columns.Add(new DataColumn("sName", typeof(string)));
				dt.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
				dt.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
				for (int i=0; i<h2cDtlArray.Length; i++) {
					dr = dt.NewRow();
					dr["nCustomerID"] = h2cDtlArray[i].nCustomerID;
					CustomersDB custDB = new CustomersDB();
					custDtl = custDB.GetCustomersInfo(h2cDtlArray[i].nCustomerID);
					dr["sName"] = custDtl.sName;
					dr["sFirstTelephone"] = custDtl.sFirstTelephone;
					dr["sRegisteredAddress"] = custDtl.sRegisteredAddress;

					dt.Rows.Add(dr);
				}
				// An empty link array still binds an empty table, which leaves the buyer grid with
				// no rows.
				dgdH2C.DataSource = dt;
				dgdH2C.DataBind(); 
			}
		}

		/// <summary>
		/// 列出所有的项目信息
		/// </summary>
		/// <param name="nCompanyID">公司ID</param>
		/// <returns>true:成功;false:失败</returns>
		private bool ListAllProject(int nCompanyID) {
			// Region, period and building loaders follow the same pattern. Each clears its list
			// and queries with parallel column, where-name and where-value arrays. It then binds
			// the rows and always inserts a '-1' entry at index 0. The result is true only when at
			// least one row came back, and the list is never left empty.
			bool bResult = false;
			ddlProject.Items.Clear();
			string[] sColumn = new string[2];
			string[] sOrderName = new string[1];
			string[] sOrderValue = new string[1];
			sColumn[0]="nProjectID"; //0、项目Id
			sColumn[1]="sProjectName"; //1、项目名称
			sOrderName[0] = "nCompanyID"; //0、公司Id
			sOrderValue[0] = " = "+nCompanyID.ToString();

			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",sColumn);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",sOrderName);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",sOrderValue);
			RealtyProjectsDB rpProjectsDB = new RealtyProjectsDB();
			RealtyProjectsDetail[] rpProjectsDtl;
			rpProjectsDtl= rpProjectsDB.GetRealtyProjectsInfo(sColumn,sOrderName,sOrderValue);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",rpProjectsDtl, typeof(RealtyProjectsDetail));
			DataTable dt = new DataTable();
			if (rpProjectsDtl!=null && rpProjectsDtl.Length>0) {
				dt = ArraryToDataTable.rConvertArraryToDataTable(rpProjectsDtl,typeof(RealtyProjectsDetail));
				ddlProject.DataSource = dt;
				ddlProject.DataBind();
				// Selecting before the insert marks the first fetched row. The insert below shifts
				// that row to index 1, but the selection stays on it.
				ddlProject.SelectedIndex = 0;
				bResult = true;
			}
			ddlProject.Items.Insert(0,new ListItem("==选择所有==","-1"));
			return bResult;
		}

		/// <summary>
		/// 列出所有的区域信息
		/// </summary>
		/// <param name="nProjectID">项目ID</param>
		/// <returns>true:成功;false:失败</returns>
		private bool ListAllRegion(int nProjectID) {
			// Loads the regions of one project. A selected region is later passed to
			// ListAllBuildings with type 1.
			bool bResult = false;
			ddlRegion.Items.Clear();
			string[] sColumn = new string[2];
			string[] sOrderName = new string[1];
			string[] sOrderValue = new string[1];
			sColumn[0]="nRegionID"; //0、区域ID
			sColumn[1]="sRegionName"; //1、区域名称
			sOrderName[0] = "nProjectID"; //0、项目Id
			sOrderValue[0] = " = "+nProjectID.ToString();

			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",sColumn);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",sOrderName);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",sOrderValue);
			BuildingRegionsDB buildingRegionsDB = new BuildingRegionsDB();
			BuildingRegionsDetail[] buildingRegionsDtl;
			buildingRegionsDtl= buildingRegionsDB.GetBuildingRegionsInfo(sColumn,sOrderName,sOrderValue);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",buildingRegionsDtl, typeof(BuildingRegionsDetail));
			DataTable dt = new DataTable();
			if (buildingRegionsDtl!=null && buildingRegionsDtl.Length>0) {
				dt = ArraryToDataTable.rConvertArraryToDataTable(buildingRegionsDtl,typeof(BuildingRegionsDetail));
				ddlRegion.DataSource = dt;
				ddlRegion.DataBind();
				ddlRegion.SelectedIndex = 0;
				bResult = true;
			}
			ddlRegion.Items.Insert(0,new ListItem("==选择所有==","-1"));
			return bResult;
		}

		/// <summary>
		/// 列出所有的分期信息
		/// </summary>
		/// <param name="nProjectID">项目ID</param>
		/// <returns>true:成功;false:失败</returns>
		private bool ListAllPeriod(int nProjectID) {
			// Loads the periods of one project. The period key column is nID here, while buildings
			// are filtered on nPeriodID.
			bool bResult = false;
			ddlPeriod.Items.Clear();
			string[] sColumn = new string[2];
			string[] sOrderName = new string[1];
			string[] sOrderValue = new string[1];
			sColumn[0]="nID"; 
			sColumn[1]="sPeriodName"; 
			sOrderName[0] = "nProjectID"; 
			sOrderValue[0] = " = "+nProjectID.ToString();

			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllPeriod",sColumn);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllPeriod",sOrderName);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllPeriod",sOrderValue);
			ProjectPeriodsDB projectPeriodsDB = new ProjectPeriodsDB();
			ProjectPeriodsDetail[] projectPeriodsDtl;
			projectPeriodsDtl= projectPeriodsDB.GetProjectPeriodsInfo(sColumn,sOrderName,sOrderValue);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllPeriod",projectPeriodsDtl, typeof(ProjectPeriodsDetail));
			DataTable dt = new DataTable();
			if (projectPeriodsDtl!=null && projectPeriodsDtl.Length>0) {
				dt = ArraryToDataTable.rConvertArraryToDataTable(projectPeriodsDtl,typeof(ProjectPeriodsDetail));
				ddlPeriod.DataSource = dt;
				ddlPeriod.DataBind();
				ddlPeriod.SelectedIndex = 0;
				bResult = true;
			}
			ddlPeriod.Items.Insert(0,new ListItem("==选择所有==","-1"));
			return bResult;
		}

		/// <summary>
		/// 列出所有的楼栋信息
		/// </summary>
		/// <param name="nType">1:区域;其他:分期</param>
		/// <param name="nID">对应的ID</param>
		/// <returns>true:成功;false:失败</returns>
		private bool ListAllBuildings(int nType,int nID) {
			// nType 1 filters buildings by nRegionID and any other value filters by nPeriodID. For
			// example, (2, 7) queries nPeriodID = 7.
			bool bResult = false;
			ddlBuilding.Items.Clear();
			string[] sColumn = new string[2];
			string[] sOrderName = new string[1];
			string[] sOrderValue = new string[1];
			sColumn[0]="nBuildingID"; //0、楼栋ID
			sColumn[1]="sBuildingName"; //1、楼栋名称
			if (nType==1) {
				sOrderName[0] = "nRegionID"; //区域ID
				sOrderValue[0] = " = "+nID.ToString();
			} else {
				sOrderName[0] = "nPeriodID"; //分期ID
				sOrderValue[0] = " = "+nID.ToString();
			}
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllBuildings",sColumn);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllBuildings",sOrderName);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllBuildings",sOrderValue);
			BuildingsDB buildingsDB = new BuildingsDB();
			BuildingsDetail[] buildingsDtl;
			buildingsDtl= buildingsDB.GetBuildingsInfo(sColumn,sOrderName,sOrderValue);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllBuildings",buildingsDtl, typeof(BuildingsDetail));
			DataTable dt = new DataTable();
			if (buildingsDtl!=null && buildingsDtl.Length>0) {
				dt = ArraryToDataTable.rConvertArraryToDataTable(buildingsDtl,typeof(BuildingsDetail));
				ddlBuilding.DataSource = dt;
				ddlBuilding.DataBind();
				ddlBuilding.SelectedIndex = 0;
				bResult = true;
			}
			ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
			return bResult;
		}
			
		#endregion

		#region 事件函数
		/// <summary>
		/// 项目Combox的SelectedIndexChanged事件函数
		/// 按项目Combox显示相应区域、分期和楼栋
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e) {
			// A real project refills region and period, then lists buildings by region if one is
			// selected and otherwise by period. Choosing '-1' resets all three lists to just the
			// all entry.
			if (int.Parse(ddlProject.SelectedItem.Value)>-1) {
				ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
				ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				// Region takes precedence over period when both have a real selection, as in
				// Page_Load.
				if (ddlRegion.Items.Count>0 && int.Parse(ddlRegion.SelectedItem.Value)>-1)
					ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				else if (ddlPeriod.Items.Count>0 && int.Parse(ddlPeriod.SelectedItem.Value)>-1) 
					ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
				else 
					ddlBuilding.Items.Clear();
			} else {
				ddlRegion.Items.Clear();
				ddlPeriod.Items.Clear();
				ddlBuilding.Items.Clear();
				ddlRegion.Items.Insert(0,new ListItem("==选择所有==","-1"));
				ddlPeriod.Items.Insert(0,new ListItem("==选择所有==","-1"));
				ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
			}
		}

		/// <summary>
		/// 区域Combox的SelectedIndexChanged事件函数
		/// 按区域Combox显示相应楼栋
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Region and period are exclusive filters. Picking a region puts the period list back
			// on its all entry at index 0, and buildings are listed for the region alone.
			if (int.Parse(ddlRegion.SelectedItem.Value)>-1) {
				// Setting -1 first clears every selected flag, so the following 0 leaves exactly
				// one item selected.
				ddlPeriod.SelectedIndex = -1;
				ddlPeriod.SelectedIndex = 0;
				ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
			} else {
				ddlPeriod.SelectedIndex = -1;
				ddlPeriod.SelectedIndex = 0;
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
			}
		}

		/// <summary>
		/// 分期Combox的SelectedIndexChanged事件函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Mirrors the region handler: the region list returns to its all entry and buildings
			// are listed by period.
			if (int.Parse(ddlPeriod.SelectedItem.Value)>-1) {
				ddlRegion.SelectedIndex = -1;
				ddlRegion.SelectedIndex = 0;
				ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
			} else {
				ddlRegion.SelectedIndex = -1;
				ddlRegion.SelectedIndex = 0;
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
			}
		}

		/// <summary>
		/// 销售情况切换标签键
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSale_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			// The current image tells whether the details tab is closed. Opening it hides the room
			// panel and loads details for the grid's selected row if that row's first cell is
			// numeric.
			if (ibtSale.ImageUrl == "../../Images/tan-07.gif") {
				ibtSale.ImageUrl = "../../Images/tan-08.gif";
				Panel2.Visible = true;
				Panel1.Visible = false;
				if (dgdList.Items.Count>0 && new CheckData().IfStrToInt(dgdList.SelectedItem.Cells[0].Text) && Panel2.Visible) GetRoomSaleInfo(int.Parse(dgdList.SelectedItem.Cells[0].Text));
			}
			else {
				// Closing the details tab resets both tab images and shows the room panel again.
				ibtSale.ImageUrl = "../../Images/tan-07.gif";
				ibtSelRoom.ImageUrl = "../../Images/tan-08.gif";
				Panel2.Visible = false;
				Panel1.Visible = true;
			
			}
		}

		/// <summary>
		/// 选择房号切换标签键
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSelRoom_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			// Toggles only the room panel; Panel2 is left as it was.
			if (ibtSelRoom.ImageUrl == "../../Images/tan-07.gif") {
				ibtSelRoom.ImageUrl = "../../Images/tan-08.gif";
				Panel1.Visible = true;
			}
			else {
				ibtSelRoom.ImageUrl = "../../Images/tan-07.gif";
				Panel1.Visible = false;
			}
		}
		
		/// <summary>
		/// 查询按键的Click事件函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			// Rebinds with the current filters; dgdListBind keeps the page and selection only
			// while they are still in range.
			dgdListBind();
		}

		/// <summary>
		/// 列表选中行改变时显示销售情况
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgdList_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Details are loaded only while the sale panel is shown. The first cell of the
			// selected row is parsed as the contract ID.
			if (Panel2.Visible) GetRoomSaleInfo(int.Parse(dgdList.SelectedItem.Cells[0].Text));
		}


		/// <summary>
		/// 绑定客户信息
		/// </summary>
		private void dgdListBind() {
			// Builds a product filter from the four lists, runs the batch-print query and binds
			// the result to dgdList. The page and selection are reset when they fall outside the
			// new rows.
			CheckData chk = new CheckData();
			//绑定客户信息
			ProductBaseDetail prdBase = new ProductBaseDetail();
			// A field keeps -1 when its list has no selection or a non-numeric value; the building
			// ID gets no such default here.
			prdBase.nProjectID = -1;
			prdBase.nBuildingRegionID = -1;
			prdBase.nProjectPeriodID =-1;
			if (ddlProject.SelectedItem!=null && chk.IfStrToInt(ddlProject.SelectedItem.Value)) prdBase.nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			if (ddlRegion.SelectedItem!=null && chk.IfStrToInt(ddlRegion.SelectedItem.Value)) prdBase.nBuildingRegionID = int.Parse(ddlRegion.SelectedItem.Value);
			if (ddlPeriod.SelectedItem!=null && chk.IfStrToInt(ddlPeriod.SelectedItem.Value)) prdBase.nProjectPeriodID =int.Parse(ddlPeriod.SelectedItem.Value);
			if (ddlBuilding.SelectedItem!=null && chk.IfStrToInt(ddlBuilding.SelectedItem.Value)) prdBase.nBuildingID =int.Parse(ddlBuilding.SelectedItem.Value);
			prdBase.nProductType=1;
			ProcessTaskDetail[] processTaskDtlArray;
			ProcessDB process = new ProcessDB();
			// intCondt is the radio button index, which is -1 when none is chosen.
			int intCondt = rbgCondt.SelectedIndex;
			int optCurrent = 0;
			//此处try是当任务不为响应的操作时记录的钢筋为空出现的异常
			try{
				// optCurrent stays 0 when the operation list has no selection or a non-numeric
				// value, because the exception is caught and ignored.
				optCurrent = int.Parse(ddlSystemOperate.SelectedItem.Value);
			}catch{
			}
			processTaskDtlArray = process.rGetBatchPrint(prdBase,optCurrent,intCondt,txtName.Text);

			//将数组转换成DataTable
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(processTaskDtlArray,typeof(ProcessTaskDetail));
			//计算页数
			int rows = dt.Rows.Count;
			int intTotalPage;
			int pagesize = dgdList.PageSize;
			// Rounds the page count up. For example, 45 rows with a page size of 10 give 45/10+1 =
			// 5 pages, while 40 rows give 4.
			if (rows%pagesize==0) intTotalPage = rows/pagesize; else intTotalPage= rows/pagesize+1;
			// A page index past the last page goes back to the first page. For example, index 6
			// resets to 0 when only 5 pages remain.
			if (intTotalPage<=dgdList.CurrentPageIndex || dgdList.CurrentPageIndex<0) dgdList.CurrentPageIndex = 0 ;
			// Subtracting the rows on earlier pages bounds the selection on the current page. On
			// page index 4 with 45 rows, 45-40 = 5, so a selected index of 7 resets to 0.
			if (dgdList.SelectedIndex <0 || dgdList.SelectedIndex>=rows-dgdList.CurrentPageIndex*dgdList.PageSize) dgdList.SelectedIndex = 0;
			//绑定
			dgdList.DataSource = dt;
			dgdList.DataBind();
			// After binding, the details panel follows the selected row whenever that panel is
			// visible.
			if (dgdList.Items.Count>0 && new CheckData().IfStrToInt(dgdList.SelectedItem.Cells[0].Text) && Panel2.Visible) GetRoomSaleInfo(int.Parse(dgdList.SelectedItem.Cells[0].Text));
		}

		/// <summary>
		/// 判断是否被选取
		/// </summary>
		private void GetCheckCustID() {
			// Syncs lstCust with the ticks on the current grid page. A ticked row's ID is added
			// unless it is already there, and an unticked row's ID is removed. IDs are compared as
			// integers, so '007' matches '7'. Rows on other pages are left alone.
			bool bolResult = false;
			for (int j=0; j<dgdList.Items.Count; j++) {
				if (((CheckBox)dgdList.Items[j].Cells[1].FindControl("chkData1")).Checked) {
					bolResult = false;
					for (int i=0; i<lstCust.Items.Count; i++) {
						if (int.Parse(lstCust.Items[i].Value)==int.Parse(dgdList.Items[j].Cells[0].Text)) {
							bolResult = true;
							break;
						}
					}
					if (!bolResult) lstCust.Items.Add(new ListItem(dgdList.Items[j].Cells[0].Text,dgdList.Items[j].Cells[0].Text));
				} else {
					// Scans backwards so that RemoveAt does not shift items still to be checked.
					// It stops at the first match, since the add branch never creates duplicates.
					for (int i=lstCust.Items.Count-1; i>=0; i--) {
						if (int.Parse(lstCust.Items[i].Value)==int.Parse(dgdList.Items[j].Cells[0].Text)) {
							lstCust.Items.RemoveAt(i);				
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// 勾选列表中已选择的行
		/// </summary>
		private void CheckSelCust() {
			// Re-ticks rows on the current page whose ID is in lstCust. It never unticks any row.
			for (int j=0; j<lstCust.Items.Count; j++) {
				for (int i=0; i<dgdList.Items.Count; i++) {
					if (int.Parse(lstCust.Items[j].Value)==int.Parse(dgdList.Items[i].Cells[0].Text)) 
						((CheckBox)dgdList.Items[i].Cells[1].FindControl("chkData1")).Checked =true;
				}
			}
		}

		/// <summary>
		/// 清空
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			// Empties the kept selection and rebinds the grid.
			lstCust.Items.Clear();
			dgdListBind();
		}

		/// <summary>
		/// 全选或全不选列表数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e) {
			// Applies the header box to every row on the current page only; rows on other pages
			// keep their state.
			bool bolResult = chkSelectAll.Checked;
			for (int i=0; i<dgdList.Items.Count; i++) {
				((CheckBox)dgdList.Items[i].Cells[1].FindControl("chkData1")).Checked =bolResult ;
			}
		}

		/// <summary>
		/// 加载资料文本
		/// </summary>
		private void LoadDocumentVersion() {
			// Queries document types for the current project with nPrintType = 1 and binds the
			// same table to two lists, so their indexes line up. txtDataObjectID starts with the
			// first row's data object ID, which matches ddlDocType's default first item.
			string[] sColumn = new string[3];
			string[] sWhereName = new string[2];
			string[] sWhereValue = new string[2];
			sColumn[0] ="nDocumentType";
			sColumn[1] ="sDocumentName";
			sColumn[2] ="nDataObjectID";
			sWhereName[0] ="nProjectID";
			sWhereValue[0] =" = "+nGetProjectID();
			sWhereName[1] ="nPrintType";
			sWhereValue[1] =" = 1";

			DocumentTypeDB docTypeDB = new DocumentTypeDB();
			DocumentTypeDetail[] docTypeDtl = new DocumentTypeDetail[0];
			docTypeDtl = docTypeDB.GetDocumentTypeInfo(sColumn,sWhereName,sWhereValue);
			DataTable dtDocType = ArraryToDataTable.rConvertArraryToDataTable(docTypeDtl,typeof(DocumentTypeDetail));
			ddlDocType.DataSource = dtDocType;
			ddlDocType.DataValueField = "nDocumentType";
			ddlDocType.DataTextField = "sDocumentName";
			ddlDocType.DataBind();
			ddlDocType1.DataValueField = "nDataObjectID";
			ddlDocType1.DataTextField = "nDocumentType";
			ddlDocType1.DataSource = dtDocType;
			ddlDocType1.DataBind();
			// With no rows, txtDataObjectID keeps its previous text.
			if (docTypeDtl != null && docTypeDtl.Length>0) {
				txtDataObjectID.Text = docTypeDtl[0].nDataObjectID.ToString();
			}
		}

		/// <summary>
		/// Writes one XML file per operator, named by user ID two folders above this page, and
		/// overwrites it on each print. The empty root is saved first, then the filled document is
		/// saved over it.
		/// </summary>
		private void ibtPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			try {
				//获得操作员
				int iOptId = nGetUserID();

				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				string xmlInfo = "<?xml version='1.0' encoding='utf-8'?><DocumentBatchPrint></DocumentBatchPrint>";
				doc.InnerXml = xmlInfo;
				doc.Save(Server.MapPath("../../"+iOptId+".xml"));
			
				// ContractID holds the comma-joined ticked IDs and DocumentType the template type
				// value. DataObjectID holds the text of txtDataObjectID, and ProjectID the
				// selected project value, which is '-1' for all.
				System.Xml.XmlNode root = doc.SelectSingleNode("DocumentBatchPrint");
				System.Xml.XmlElement xe2 = doc.CreateElement("ContractID");
				xe2.InnerText = GetContractID();//合同ID
				root.AppendChild(xe2);
				System.Xml.XmlElement xe3 = doc.CreateElement("DocumentType");
				xe3.InnerText = ddlDocType.SelectedItem.Value;//模版类型
				root.AppendChild(xe3);
				System.Xml.XmlElement xe4 = doc.CreateElement("DataObjectID");
				xe4.InnerText = txtDataObjectID.Text;//模版对象
				root.AppendChild(xe4);
				System.Xml.XmlElement xe5 = doc.CreateElement("ProjectID");
				xe5.InnerText =ddlProject.SelectedItem.Value ;//项目ID
				root.AppendChild(xe5);

				doc.Save(Server.MapPath("../../"+iOptId+".xml"));

				System.Web.UI.WebControls.Literal ltScript = new System.Web.UI.WebControls.Literal();
				// The popup script is added only after the file is saved. If any step throws, the
				// exception message is logged and no popup is added.
				ltScript.Text = "<script>PopWindow(\"../../PublicPage/PopWindow.aspx?src=../StatisticReport/PrintTemplate/DocBatchPrint.aspx\",200,200);</script>";
				this.Controls.Add(ltScript);
			} catch (Exception ex) {
				TraceDebug.nWriteLog(DEBUG_LEVEL.DEBUGLEVEL_ERROR,"批量打印:界面层","ibtPrint_Click",ex.Message);
			}
		}

		/// <summary>
		/// 获得打印合同ID
		/// </summary>
		/// <returns>string 合同IDs</returns>
		private string GetContractID() {
			// Joins the first cell of each ticked row on the current page with commas, so rows 12
			// and 15 give '12,15'. With nothing ticked it returns an empty string.
			string sIDs="";
			for (int j=0; j<dgdList.Items.Count; j++) {
				if (((CheckBox)dgdList.Items[j].Cells[1].FindControl("chkData1")).Checked==true) {
					sIDs = sIDs + dgdList.Items[j].Cells[0].Text + ",";
				}
			}
			// Drops the trailing comma left by the loop.
			if (sIDs.Length>0) sIDs = sIDs.Substring(0,sIDs.Length-1);
			return sIDs;
		}

		/// <summary>
		/// Keeps ddlDocType1 on the same index as ddlDocType. It then copies that item's value, the
		/// template's data object ID, into txtDataObjectID for the print file.
		/// </summary>
		private void ddlDocType_SelectedIndexChanged(object sender, System.EventArgs e) {
			ddlDocType1.SelectedIndex = ddlDocType.SelectedIndex;
			txtDataObjectID.Text = ddlDocType1.SelectedItem.Value;

		}
		#endregion
	}
}
