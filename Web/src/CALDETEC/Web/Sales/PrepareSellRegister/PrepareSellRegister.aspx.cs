/*
 * Records pre-sale registration details for house sales and marks the matching sale processes
 * complete. On the first request it works out the company id, fills the cascading project, region,
 * building, unit and house-type filters, and binds the house grid through HouseBind. HouseBind
 * then shows the selected row's house, customers, contract and registration fields. Ticked rows
 * are saved by ibtAdd_Click, which updates the contract counts and dates, the process and the
 * house status in turn. Hidden text boxes carry ids across postbacks, and several methods rely on
 * fixed grid cell positions: 0 house id, 1 checkbox, 2 contract id, 3 process id, 4 completion
 * flag.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;

using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Common;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Sales.PrepareSellRegister
{
	/// <summary>
	/// Inherits PageBase, which supplies CALDETEC_PageInit and the rOperatorDetail passed to the
	/// process update when saving.
	/// </summary>
	public class PrepareSellRegister : PageBase
	{
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblRegion;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label lblUnit;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.Label lblHouseType;
		protected System.Web.UI.WebControls.DropDownList ddlHouseType;
		protected System.Web.UI.WebControls.Label lblSaleArea1;
		protected System.Web.UI.WebControls.TextBox txtSaleArea;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtsCustomerName;
		protected System.Web.UI.WebControls.RadioButtonList rblFinishFlag;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.DataGrid dgdHouse;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
		/// <summary>
		/// Despite the txt prefix, these are read-only labels that DisplayHouseData fills from the
		/// selected house.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtHouseCode;
		protected System.Web.UI.WebControls.Label txtBuildArea;
		protected System.Web.UI.WebControls.Label txtHouseType;
		protected System.Web.UI.WebControls.Label txtUseArea;
		protected System.Web.UI.WebControls.Label txtClosed;
		protected System.Web.UI.WebControls.Label txtUnitPrice;
		protected System.Web.UI.WebControls.Label txtGardenArea;
		protected System.Web.UI.WebControls.Label txtTotalPrices;
		protected System.Web.UI.WebControls.Label txtPublicArea;
		protected System.Web.UI.WebControls.Panel pnlHouseData;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
		protected System.Web.UI.WebControls.Label lblContractCode;
		protected System.Web.UI.WebControls.Label lblSaleDate;
		protected System.Web.UI.WebControls.Label lblPaymentName;
		protected System.Web.UI.WebControls.Label lblSaleTotalPrice;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblMorgatPrecent;
		protected System.Web.UI.WebControls.Label lblMorg;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton ibtAdd;
		/// <summary>
		/// These four text boxes keep the company, house, contract and process ids between
		/// postbacks; InitPrepareSellRegister reads txtContractID and txtProcessID after
		/// DisplayData has written them.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.Panel Panel1;
		/// <summary>
		/// These registration inputs are shared by every ticked row: one save writes the same
		/// counts and dates to each selected contract.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPreSaleRegisteCount;
		protected System.Web.UI.WebControls.TextBox txtContractBookCount;
		protected System.Web.UI.WebControls.TextBox txtContractBookCopyCount;
		protected System.Web.UI.WebControls.TextBox txtFinishTime;
		protected System.Web.UI.WebControls.TextBox txtPreSellTime;
		protected System.Web.UI.WebControls.CheckBox chkSelectAll;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
	
		/// <summary>
		/// Data is loaded only on the first request; later postbacks rely on view state plus the
		/// event handlers wired in InitializeComponent.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				int nCompanyID = 0;

				// The session company id wins; the request parameter is used only when the session
				// has none.
				if(Session["nCompanyID"] == null && Request.Params["nCompanyID"] != null)
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
                else
                    nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				// Stored in a text box so PageRefresh, and later postbacks, can read it back
				// without going to the session again.
				this.txtnCompanyID.Text = nCompanyID.ToString();
					
				PageRefresh();
			}
		}

		#region CALDETEC.fWeb自动生成代码
		
		/// <summary>
		/// InitializeComponent runs first so the event handlers are attached before base
		/// initialisation and the shared CALDETEC_PageInit hook run.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ddlBuilding.SelectedIndexChanged += new System.EventHandler(this.ddlBuilding_SelectedIndexChanged);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
			this.dgdHouse.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdHouse_PageIndexChanged);
			this.dgdHouse.SelectedIndexChanged += new System.EventHandler(this.dgdHouse_SelectedIndexChanged);
			this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
			this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
			this.ibtAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion
		/// <summary>
		/// 页面初始化绑定数据
		/// </summary>
		private void PageRefresh()
		{
			int nCompanyID = 0;
			// If the text box does not hold a number, nCompanyID stays 0 and the project query
			// runs with that value.
			try
			{
				nCompanyID = int.Parse(this.txtnCompanyID.Text);
			}
			catch
			{}

			// The data layer takes a list of columns, a filter column and a filter text that
			// already includes its operator, e.g. company 7 gives " = 7".
			string[] sParamRealtyProjects = new string[2];
			string sParamName = "";
			string sParamValue = "";

			sParamRealtyProjects[0] = "nProjectID";
			sParamRealtyProjects[1] = "sProjectName";
			sParamName = "nCompanyID";
			sParamValue = " = " + nCompanyID.ToString();


			CALDETEC.DataAccess.RealtyProjectsDB realtyProjectDB = new CALDETEC.DataAccess.RealtyProjectsDB();
			RealtyProjectsDetail[] realtyProjects = realtyProjectDB.GetRealtyProjectsInfo(sParamRealtyProjects, sParamName, sParamValue);
			// The detail array is turned into a DataTable so it can be bound to the drop-down.
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(realtyProjects,typeof(RealtyProjectsDetail));

			this.ddlProject.DataSource = dt;
			this.ddlProject.DataValueField = "nProjectID";
			this.ddlProject.DataTextField = "sProjectName";
			this.ddlProject.DataBind();

			// ProjectSelect must run before HouseBind, because HouseBind parses SelectedItem of
			// the region, building and unit lists and they need at least their placeholder
			// entries.
			ProjectSelect();

			HouseBind();
		}

		//设置数据
		private void HouseBind()
		{
			// A value of -1 in any of these four lists is the placeholder entry added by the
			// Select methods, which the house query receives for that level.
			ProductBaseDetail i_detail = new ProductBaseDetail();
			i_detail.nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
			i_detail.nBuildingRegionID = int.Parse(this.ddlRegion.SelectedItem.Value);
			i_detail.nBuildingID = int.Parse(this.ddlBuilding.SelectedItem.Value);
			i_detail.nBuildingUnitID = int.Parse(this.ddlUnit.SelectedItem.Value);
			// If no finish option is selected, the parse fails and 0 is used, which lists
			// unfinished processes and shows the add button.
			int nFinishFlag = 0;
			try
			{
				nFinishFlag = int.Parse(this.rblFinishFlag.SelectedItem.Value);
			}
			catch
			{}
			// House type falls back to -1, the same value as the placeholder entry, when the list
			// is empty or has no selection.
			int nHouseType = -1;
			try
			{
				nHouseType = int.Parse(this.ddlHouseType.SelectedItem.Value);
			}
			catch
			{}
			// An empty or non-numeric sale area becomes -1 before it is passed to the query.
			decimal dlSaleArea = -1;
			try
			{
				dlSaleArea = decimal.Parse(this.txtSaleArea.Text);
			}
			catch
			{}
			string sCustomerName = this.txtsCustomerName.Text;

			ProcessDB transDB = new ProcessDB();
			// The query filters houses by the location levels, finish flag, house type, customer
			// name and sale area gathered above.
			DataTable dt = transDB.GetPrepareSellRegisterHouseInfo(i_detail,nFinishFlag,nHouseType,sCustomerName,dlSaleArea);
			// The table is assigned before the extra column is added; it is the same object, so
			// the column is present when DataBind runs.
			this.dgdHouse.DataSource = dt;
				
			// sFinishFlag turns CompleteStatus into display text: "0" gives the unfinished label
			// and any other value gives the finished label.
			dt.Columns.Add(new DataColumn("sFinishFlag",typeof(string)));
			for(int i=0;i<dt.Rows.Count;i++)
			{
				DataRow dr = dt.Rows[i];
				if(dr["CompleteStatus"].ToString() == "0")
					dr["sFinishFlag"] = "未完成";
				else dr["sFinishFlag"] = "已完成";
			}
				
				
			// Computes the page count by ceiling division, e.g. 23 rows with page size 10 gives
			// 23/10 = 2, remainder 3, so 3 pages; 20 rows gives exactly 2 pages; 0 rows gives 0
			// pages.
			int firstPage = dt.Rows.Count;
			int otherPage;
			int nPageSzie = this.dgdHouse.PageSize;
			if (firstPage%nPageSzie == 0) otherPage = firstPage/nPageSzie;
			else otherPage = firstPage/nPageSzie+1;
			// If the stored page index is beyond the new page count, for example index 3 with only
			// 2 pages or any index when there are no rows, the grid goes back to page 0 so
			// DataBind gets a valid page.
			if (otherPage<=this.dgdHouse.CurrentPageIndex||this.dgdHouse.CurrentPageIndex<0) this.dgdHouse.CurrentPageIndex=0;

			this.dgdHouse.DataBind();

			// The first row is selected when nothing is selected or the old index is past the rows
			// now on the page; the detail methods below read SelectedItem.
			if(this.dgdHouse.SelectedIndex == -1 || this.dgdHouse.SelectedIndex >= this.dgdHouse.Items.Count)
				this.dgdHouse.SelectedIndex = 0;
			// Saving is offered only when the list shows unfinished processes.
			if(nFinishFlag == 0)
				this.ibtAdd.Visible = true;
			else
				this.ibtAdd.Visible = false;

			// Order matters: DisplayData writes txtContractID and txtProcessID, which
			// InitPrepareSellRegister then parses.
			DisplayHouseData();
			DisplayData();

			InitPrepareSellRegister();
		}

        /// <summary>
        /// 选择住址下拉菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the project only refreshes the dependent lists; the grid is not rebound
			// until a search or page change.
			ProjectSelect();
		}

        /// <summary>
        /// 街道
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RegionSelect();
		}

		private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BuildingSelect();
		}
       /// <summary>
       /// /选择小区
       /// </summary>
		private void ProjectSelect()
		{
			// Reads the chosen project; -1 is treated as no specific project.
			int nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);

			if(nProjectID != -1)
			{
				string[] sParamRegions = new string[2];
				string sParamName = "";
				string sParamValue = "";

				sParamRegions[0] = "nRegionID";
				sParamRegions[1] = "sRegionName";
				sParamName = "nProjectID";
				sParamValue = " = " + nProjectID.ToString();


				CALDETEC.DataAccess.BuildingRegionsDB buildingRegionDB = new CALDETEC.DataAccess.BuildingRegionsDB();
				BuildingRegionsDetail[] regionDetails = buildingRegionDB.GetBuildingRegionsInfo(sParamRegions, sParamName, sParamValue);
				DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(regionDetails, typeof(BuildingRegionsDetail));

				this.ddlRegion.DataSource = dt;
				this.ddlRegion.DataValueField = "nRegionID";
				this.ddlRegion.DataTextField = "sRegionName";
				// A placeholder row with value -1 is added at index 0 after DataSource is set but
				// before DataBind, so it appears first in the list.
				DataRow dr = dt.NewRow();
				dr["nRegionID"] = "-1";
				dr["sRegionName"] = "所有";
				dt.Rows.InsertAt(dr,0);
				this.ddlRegion.DataBind();

				// House types are loaded for the chosen project with the filter text "=" plus the
				// id; they get the same -1 placeholder row.
				HouseTypesDetail[] houseTypeDetails = (new HouseTypesDB()).GetHouseTypesInfo("*", "nProjectID", "=" + nProjectID.ToString());
				dt = ArraryToDataTable.rConvertArraryToDataTable(houseTypeDetails, typeof(HouseTypesDetail));

				this.ddlHouseType.DataSource = dt;
				this.ddlHouseType.DataValueField = "nHouseTypeID";
				this.ddlHouseType.DataTextField = "sHouseTypeCode";
				dr = dt.NewRow();
				dr["nHouseTypeID"] = "-1";
				dr["sHouseTypeCode"] = "所有";
				dt.Rows.InsertAt(dr,0);
				this.ddlHouseType.DataBind();
			}
			else
			{
				// With no project chosen, the region list is reset to the placeholder only; the
				// house-type list keeps whatever it held before.
				this.ddlRegion.Items.Clear();
				this.ddlRegion.Items.Add("所有");
				this.ddlRegion.Items[0].Value = "-1";
			}
			//清空楼栋和元
			this.ddlBuilding.Items.Clear();
			this.ddlBuilding.Items.Add("所有");
			this.ddlBuilding.Items[0].Value = "-1";
			this.ddlUnit.Items.Clear();
			this.ddlUnit.Items.Add("所有");
			this.ddlUnit.Items[0].Value = "-1";
		}
       /// <summary>
       /// 选择街道
       /// </summary>
		private void RegionSelect()
		{
			// Same cascade one level down: regions decide the building list, and the unit list is
			// always reset.
			int nRegionID = int.Parse(this.ddlRegion.SelectedItem.Value);

			if(nRegionID != -1)
			{
				string[] sParamBuildings = new string[2];
				string sParamName = "";
				string sParamValue = "";

				sParamBuildings[0] = "nBuildingID";
				sParamBuildings[1] = "sBuildingName";
				sParamName = "nRegionID";
				sParamValue = " = " + nRegionID.ToString();

				CALDETEC.DataAccess.BuildingsDB buildingDB = new CALDETEC.DataAccess.BuildingsDB();
				// Buildings are filtered by region with a filter text such as " = 12" for region
				// 12.
				BuildingsDetail[] buildingDetails = buildingDB.GetBuildingsInfo(sParamBuildings, sParamName, sParamValue);
				DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(buildingDetails, typeof(BuildingsDetail));

				this.ddlBuilding.DataSource = dt;
				this.ddlBuilding.DataValueField = "nBuildingID";
				this.ddlBuilding.DataTextField = "sBuildingName";
				DataRow dr = dt.NewRow();
				dr["nBuildingID"] = "-1";
				dr["sBuildingName"] = "所有";
				dt.Rows.InsertAt(dr,0);
				this.ddlBuilding.DataBind();
			}
			else
			{
				this.ddlBuilding.Items.Clear();
				this.ddlBuilding.Items.Add("所有");
				this.ddlBuilding.Items[0].Value = "-1";
			}
			//清空元
			this.ddlUnit.Items.Clear();
			this.ddlUnit.Items.Add("所有");
			this.ddlUnit.Items[0].Value = "-1";
		}
       /// <summary>
       /// 选择楼栋
       /// </summary>
		private void BuildingSelect()
		{
			// Units are looked up by building id; their value is nUnitSN, which HouseBind sends as
			// the unit id.
			int nBuildingID = int.Parse(this.ddlBuilding.SelectedItem.Value);

			if(nBuildingID != -1)
			{
				CALDETEC.DataAccess.BuildingsDB buildingDB = new CALDETEC.DataAccess.BuildingsDB();
				UnitDetail[] unit_details = buildingDB.GetBuildingUnit(nBuildingID);
				// When no units come back, ddlUnit is not rebound and keeps its previous items.
				if(unit_details!=null)
				{
					DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(unit_details, typeof(UnitDetail));

					this.ddlUnit.DataSource = dt;
					this.ddlUnit.DataValueField = "nUnitSN";
					this.ddlUnit.DataTextField = "sUnitName";
					DataRow dr = dt.NewRow();
					dr["nUnitSN"] = "-1";
					dr["sUnitName"] = "所有";
					dt.Rows.InsertAt(dr,0);
					this.ddlUnit.DataBind();
				}
			}
			else
			{
				this.ddlUnit.Items.Clear();
				this.ddlUnit.Items.Add("所有");
				this.ddlUnit.Items[0].Value = "-1";
			}
		}

       /// <summary>
       /// 打开house关闭
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the house details panel; the button image follows the new visibility so it
			// shows the panel's current state.
			this.pnlHouseData.Visible = !this.pnlHouseData.Visible;
			if(this.pnlHouseData.Visible == true)
				this.ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
			else this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";

		}

        /// <summary>
        /// 打开顾客关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlCustomerData.Visible = !this.pnlCustomerData.Visible;
			// The customer grid is shown or hidden together with its panel.
			this.dgdH2C.Visible = this.pnlCustomerData.Visible;
			if(this.pnlCustomerData.Visible == true)
				this.ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
			else this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
		}

        /// <summary>
        /// /打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Same toggle pattern for the contract details panel.
			this.pnlContractData.Visible = !this.pnlContractData.Visible;
			if(this.pnlContractData.Visible == true)
				this.ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
			else this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";

		}

        /// <summary>
        /// 搜索触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds the grid with the current filter values; the page index is checked again
			// inside HouseBind.
			HouseBind();
		}

        /// <summary>
        ///
        /// 修改dgd中对应表格的序号已经触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void dgdHouse_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//显示信息
			DisplayHouseData();
			// Each selection change refreshes the house, customer and contract details, then the
			// registration fields, in that order.
			DisplayData();

			InitPrepareSellRegister();
		}

        /// <summary>
        ///效验界面上的数据，准备送入事务中处理 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Walks only the rows on the current grid page; each ticked row is saved on its own
			// with the shared registration inputs.
			for(int i =0;i<this.dgdHouse.Items.Count;i++)
			{
				CheckBox chk = (CheckBox)this.dgdHouse.Items[i].Cells[1].FindControl("chkSelect");
				if(chk.Checked == true)
				{
					int nHouseID;
					int nContractID;
					int nProcessID;
					// Ids come from fixed cells: 0 house, 2 contract, 3 process; a cell that does
					// not parse as an integer throws out of this handler.
					nHouseID = int.Parse(this.dgdHouse.Items[i].Cells[0].Text);
					nContractID = int.Parse(this.dgdHouse.Items[i].Cells[2].Text);
					nProcessID = int.Parse(this.dgdHouse.Items[i].Cells[3].Text);
					PrepareSellRegisterSave(nHouseID,nContractID,nProcessID);
				}
			}
		}

		/// <summary>
		/// For one row, runs three steps in order: update the contract, mark the sale process
		/// complete, then update house status by contract. Each later step runs only if the earlier
		/// one returned zero or more.
		/// </summary>
		private void PrepareSellRegisterSave(int nHouseID,int nContractID,int nProcessID)
		{		
			try
			{
				int nReturn = 0;

				OperatorDetail i_operDetail = new OperatorDetail();
				// The operator from the page base is passed to the business-layer process update.
				i_operDetail = this.rOperatorDetail;

				ContractsDB i_contractDB = new ContractsDB();
				ContractsDetail i_contractDetail = i_contractDB.GetContractsInfo(nContractID);
				// Empty or non-numeric counts throw here, and the outer catch shows the generic
				// alert; nothing has been written at this point.
				i_contractDetail.nPreSaleRegisteCount = int.Parse(this.txtPreSaleRegisteCount.Text);
				i_contractDetail.nContractBookCopyCount = int.Parse(this.txtContractBookCopyCount.Text);
				i_contractDetail.nContractBookCount = int.Parse(this.txtContractBookCount.Text);
				try
				{
					// An invalid pre-sale date is skipped, so the contract keeps the date it was
					// loaded with.
					i_contractDetail.dtPreSaleTime = DateTime.Parse(this.txtPreSellTime.Text);
				}
				catch{}
				ProcessDB i_processDB = new ProcessDB();
				ProcessEntryDetail i_transDetail = i_processDB.GetSaleProcessesInfo(nProcessID);
				// A process that is already complete is left alone; nReturn then stays 0 and no
				// alert is shown.
				if(i_transDetail.nCompleteStatus == 0) //如果是未完成的，那么修改，否则（已经完成）什么也不做
				{
					nReturn = i_contractDB.nUpdateContracts(i_contractDetail);
					if(nReturn >= 0)
					{
						// The finish date is parsed without a guard; an invalid date throws after
						// the contract update has already run.
						i_transDetail.dtFinishTime = DateTime.Parse(this.txtFinishTime.Text);
						// Status 1 marks the process complete, so the row later counts as finished
						// in the grid and in InitPrepareSellRegister.
						i_transDetail.nCompleteStatus = 1;
						ProcessMng processMng_bll = new ProcessMng();
						nReturn = processMng_bll.nUpdateSalesProcess(i_transDetail,i_operDetail);

						if(nReturn >= 0)
						{
							HousesDB houseDB = new HousesDB();
							nReturn = houseDB.nModifyStatusByContract(nContractID);
						}
					}
				}
	
				// Any non-zero code from the last step that ran is looked up in the error table,
				// and its description is shown as a browser alert.
				if(nReturn != 0)
				{
					ErrorInformationsDB err = new ErrorInformationsDB();
					ErrorInformationsDetail err_detail = err.GetErrorInformationsInfo(nReturn);
					string js = "<script language= javascript>alert('操作数据库错误：" + err_detail.sErrorDescription + "');</script>";
					Response.Write(js);
				}
			}
			catch
			{
				// Any exception in the steps above ends in this generic alert; steps already
				// completed are not undone here.
				string js = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
				Response.Write(js);
			}
		}

		/// <summary>
		/// 对应dgd翻页事件
		/// </summary>
		private void dgdHouse_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Stores the requested page, then rebinds; HouseBind resets it to 0 if the page no
			// longer exists.
			this.dgdHouse.CurrentPageIndex = e.NewPageIndex;
			this.HouseBind();
		}

        /// <summary>
        /// 显示house的信息
        /// </summary>
		private void DisplayHouseData()
		{
			// Without a selected row or a numeric cell 0, nHouseID stays 0 and every house label
			// is cleared.
			int nHouseID = 0;
			try
			{
				nHouseID = int.Parse(this.dgdHouse.SelectedItem.Cells[0].Text);
				this.txtHouseID.Text = nHouseID.ToString();
			}
			catch
			{}
			if(nHouseID != 0)
			{
				HousesDB houseDB = new HousesDB();
				HousesDetail house_detail = houseDB.GetHousesInfo(nHouseID);

				if(house_detail != null)
				{
					txtHouseCode.Text = house_detail.sHouseCode;
					txtHouseType.Text = house_detail.sHouseTypeName;
					// Areas and prices use the "n2" format: two decimals with group separators,
					// e.g. 1234.5 shows as 1,234.50 in an English culture.
					txtBuildArea.Text = house_detail.dlBuildArea.ToString("n2");
					txtPublicArea.Text = house_detail.dlPublicArea.ToString("n2");
					txtUnitPrice.Text = house_detail.dlUnitPrice.ToString("n2");
					txtUseArea.Text = house_detail.dlUseArea.ToString("n2");
					txtGardenArea.Text = house_detail.dlGardenArea.ToString("n2");
					// txtClosed displays the terrace area.
					txtClosed.Text = house_detail.dlTerraceArea.ToString("n2");
					txtTotalPrices.Text = house_detail.dlTotalPrices.ToString("n2");
				}
			}
			else
			{
				txtHouseCode.Text = "";
				txtHouseType.Text = "";
				txtBuildArea.Text = "";
				txtPublicArea.Text = "";
				txtUnitPrice.Text = "";
				txtUseArea.Text = "";
				txtGardenArea.Text = "";
				txtClosed.Text = "";
				txtTotalPrices.Text = "";
			}		
		}

        /// <summary>
        /// 显示消息，包括h2c合同数据
        /// </summary>
		private void DisplayData()
		{
			// Contract and process ids come from cells 2 and 3 of the selected row; if parsing
			// fails, nContractID stays 0.
			int nContractID = 0;
			try
			{
				nContractID = int.Parse(this.dgdHouse.SelectedItem.Cells[2].Text);
				this.txtContractID.Text = nContractID.ToString();
				this.txtProcessID.Text = int.Parse(this.dgdHouse.SelectedItem.Cells[3].Text).ToString();
			}
			catch
			{}

			// The customer-link query takes parallel one-element arrays, e.g. contract 15 gives
			// column "*", filter nContractID and value "=15".
			string[] h2cName = new string[1];
			string[] h2cParamName = new string[1];
			string[] h2cParamValue = new string[1];

			h2cName[0] = "*";
			h2cParamName[0] = "nContractID";
			h2cParamValue[0] = "="+nContractID;

			DataTable dt = new DataTable();
			DataRow dr = null;
			CustomersDetail i_customerDetail = null;
			// The table is built by hand so that each customer link can be joined with the name,
			// phone and address from the customer record.
			dt.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
			dt.Columns.Add(new DataColumn("sName",typeof(string)));
			dt.Columns.Add(new DataColumn("sFirstTelephone",typeof(string)));
			dt.Columns.Add(new DataColumn("sRegisteredAddress",typeof(string)));

			House2CustomerDetail[] i_H2CDetails = null;
			// With no contract id the query is skipped, the result stays null and the missing data
			// is logged instead.
			if(nContractID!=0)
				i_H2CDetails = new House2CustomerDB().GetHouse2CustomerInfo(h2cName,h2cParamName,h2cParamValue);
			if(i_H2CDetails == null)
				TraceDebug.nWriteLog(0,"认购房间(查询H2C 资料不存在)","DisplayH2C",
									 "sQueryContent="+h2cName+", sParamName="+h2cParamName+", sParamValue="+h2cParamValue);
			else
			{
				// One customer lookup runs per link; inserting at index i keeps the rows in the
				// same order as the links.
				for(int i=0;i<i_H2CDetails.Length;i++)
				{
					dr = dt.NewRow();
					dr["nCustomerID"] = i_H2CDetails[i].nCustomerID;
					i_customerDetail = new CustomersDB().GetCustomersInfo(i_H2CDetails[i].nCustomerID);
					dr["sName"] = i_customerDetail.sName;
					dr["sFirstTelephone"] = i_customerDetail.sFirstTelephone;
					dr["sRegisteredAddress"] = i_customerDetail.sRegisteredAddress;
					dt.Rows.InsertAt(dr,i);
				}
			}
			
			// The grid is always rebound, even with an empty table, so stale customers from the
			// previous row disappear.
			this.dgdH2C.DataSource = dt;
			this.dgdH2C.DataBind();

			//查询合同

			if(nContractID != 0)
			{
				ContractsDB i_contractDB = new ContractsDB();
				ContractsDetail i_contractDetail = i_contractDB.GetContractsInfo(nContractID);
				if(i_contractDetail != null)
				{
					lblContractCode.Text = i_contractDetail.sContractNo;
					// A discount below 1 is taken as a fraction and scaled, e.g. 0.95 shows as
					// 95.00; 1 or more is shown as stored, e.g. 98 shows as 98.00.
					if(i_contractDetail.dlDiscount < 1)
						lblDiscount.Text = (i_contractDetail.dlDiscount*100).ToString("n2") ;
					else
						lblDiscount.Text = i_contractDetail.dlDiscount.ToString("n2");
					lblMorg.Text = i_contractDetail.dlTakeMoney.ToString("n2");
					lblPaymentName.Text = i_contractDetail.sPaymentMethod;
					// The "d" format prints the sale date as a short date in the current culture.
					lblSaleDate.Text = i_contractDetail.dtSalesTime.ToString("d");
					lblSaleTotalPrice.Text = i_contractDetail.dlSaleTotalPrices.ToString("n2");
					// The ratio is always scaled by 100, e.g. 0.3 shows as 30.00.
					lblMorgatPrecent.Text = (i_contractDetail.dlTakeRatio*100).ToString("n2");
				}
			}
			else
			{
				lblContractCode.Text = "";
				lblDiscount.Text = "";
				lblDiscount.Text = "";
				lblMorg.Text = "";
				lblPaymentName.Text = "";
				lblSaleDate.Text = "";
				lblSaleTotalPrice.Text = "";
				lblMorgatPrecent.Text = "";
			}
		}
		private void InitPrepareSellRegister()
		{
			// With no rows in the grid, both date fields default to today.
			if(this.dgdHouse.Items.Count>0)
			{
				try
				{
					// Cell 4 holding "1" means the row is finished, so the stored counts and dates
					// are reloaded for display instead of defaults.
					if(this.dgdHouse.SelectedItem.Cells[4].Text == "1") //已经完成,那么就显示过去的值
					{
						ProcessDB processDB = new ProcessDB();
						// Uses the ids that DisplayData just wrote into the hidden text boxes.
						ProcessEntryDetail i_transDetail = processDB.GetSaleProcessesInfo(int.Parse(this.txtProcessID.Text));
						ContractsDB i_contractDB = new ContractsDB();
						// This overload returns an array; only the first match for the contract id
						// is used.
						ContractsDetail[] i_contractDetails = 
							i_contractDB.GetContractsInfo("*","nContractID","= " + int.Parse(this.txtContractID.Text).ToString());
						if(i_contractDetails != null)
						{
							this.txtContractID.Text = i_contractDetails[0].nContractID.ToString();
							this.txtPreSaleRegisteCount.Text = i_contractDetails[0].nPreSaleRegisteCount.ToString();
							this.txtContractBookCount.Text = i_contractDetails[0].nContractBookCount.ToString();
							this.txtContractBookCopyCount.Text = i_contractDetails[0].nContractBookCopyCount.ToString();
							this.txtPreSellTime.Text = i_contractDetails[0].dtPreSaleTime.ToShortDateString();
							this.txtFinishTime.Text = i_transDetail.dtFinishTime.ToShortDateString();
						}
					}
					else
					{
						// For an unfinished row only the two dates are reset to today; the count
						// boxes keep whatever was typed before.
						this.txtPreSellTime.Text = DateTime.Now.ToShortDateString();
						this.txtFinishTime.Text = DateTime.Now.ToShortDateString();
					}
				}
				catch
				{}
			}
			else
			{
				this.txtPreSellTime.Text = DateTime.Now.ToShortDateString();
				this.txtFinishTime.Text = DateTime.Now.ToShortDateString();
			}

		}

		private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Sets every row checkbox on the current page to match the header box; rows on other
			// pages are not in Items and are not touched.
			bool bSelect = this.chkSelectAll.Checked;
			for(int i =0;i<this.dgdHouse.Items.Count;i++)
				((CheckBox)(this.dgdHouse.Items[i].Cells[1].FindControl("chkSelect"))).Checked = bSelect;
		}
		
	}
}
