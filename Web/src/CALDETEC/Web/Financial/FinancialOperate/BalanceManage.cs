/*
 * Lets a user filter property sales bargains and mark the checked ones as balanced or take them
 * back, working within one company. The filter lists cascade: project, then region and period,
 * then building, then floor and unit, then house. Each bind method refills the list directly below
 * it and resets every lower list to a single "所有" item with value -1, so the binds must run
 * top-down. BalanceBind collects the current filters, queries FinancialDB and rebinds the paged
 * grid. It runs on first load, on the enter button, on paging and after every balance operation.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// BalanceManage 的摘要说明。
	/// </summary>
	public class BalanceManage : PageBase // System.Web.UI.Page
	{
		/// <summary>
		/// Holds the company id chosen on first load; it is read back with int.Parse, so it must
		/// stay numeric.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblRegion;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label lblPeriod;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label lblFloor;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.Label lblUnit;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.Label lblHouseNo;
		protected System.Web.UI.WebControls.DropDownList ddlHouse;
		protected System.Web.UI.WebControls.Label lblProductType;
		protected System.Web.UI.WebControls.DropDownList ddlProductType;
		protected System.Web.UI.WebControls.ImageButton igbEnter;
		/// <summary>
		/// Its selected value is passed to the query as the balance type, and the value "0" decides
		/// which action button BalanceBind shows.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblBalanceStatus;
		protected System.Web.UI.WebControls.CheckBox chkSelectAll;
		protected System.Web.UI.WebControls.DataGrid dgdBalance;
		protected System.Web.UI.WebControls.Label lbldlRadio;
		protected System.Web.UI.WebControls.Label lblPercent;
		/// <summary>
		/// Entered as a percentage; BalanceBind divides it by 100, so 30 becomes 0.30.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtdlRadio;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.TextBox txtsCustomerName;
		/// <summary>
		/// The ibt and img buttons form two pairs, and BalanceBind shows each action button
		/// opposite its image counterpart.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton ibtBalance;
		protected System.Web.UI.WebControls.ImageButton imgBackBalance;
		protected System.Web.UI.WebControls.ImageButton ibtBackBalance;
		protected System.Web.UI.WebControls.ImageButton imgBalance;
		protected System.Web.UI.WebControls.Label lblsCustomerName;

		/// <summary>
		/// Runs its setup only on the first request; on postbacks the lists keep their view state
		/// and only the event handlers rebind.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// The company id is taken from the session first, then from the request, and falls
				// back to "1" when neither is present.
				if (this.Session["nCompanyID"] != null)
					this.txtnCompanyID.Text = this.Session["nCompanyID"].ToString();
				else if (this.Request.Params["nCompanyID"] != null)
					this.txtnCompanyID.Text = this.Request.Params["nCompanyID"].ToString();
				else	
					this.txtnCompanyID.Text = "1";

				// A non-numeric id from the request makes int.Parse throw here.
				CALDETEC.Common.Data.CompaniesDetail CompaniesInfo = new CALDETEC.DataAccess.CompaniesDB().GetCompaniesInfo(int.Parse(this.txtnCompanyID.Text));
				this.lblCompany.Text = CompaniesInfo.sCompanyName;

	

				int nCompanyID = int.Parse(this.txtnCompanyID.Text);	//按企业查找项目
				string[] saResultFields	= new string[2]{"nProjectID", "sProjectName"};//查询字段
				string sResultFields	= "";
				string sWhereClause		= "";
				sResultFields			= "nCompanyID" ;
				// The filter is passed as a field name plus a condition fragment; for company 3
				// these are "nCompanyID" and " = 3".
				sWhereClause			= " = " + nCompanyID.ToString();
				CALDETEC.Common.Data.RealtyProjectsDetail[] RealtyProjectsInfos = new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo
					(saResultFields,sResultFields, sWhereClause);
				DataTable dt= CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(RealtyProjectsInfos, typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
				this.ddlProject.DataSource = dt;
				this.ddlProject.DataValueField = "nProjectID";
				this.ddlProject.DataTextField = "sProjectName";
				this.ddlProject.DataBind();
				// ProjectBind selects a default region, RegionBind then fills buildings for that
				// region, and only after both does BalanceBind query with the resulting defaults.
				this.ProjectBind();
				this.RegionBind();
				this.BalanceBind();

			}
		}
		#region OnInit 与 InitializeComponent 中代码为 Web 窗体设计器所必需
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ddlBuilding.SelectedIndexChanged += new System.EventHandler(this.ddlBuilding_SelectedIndexChanged);
			this.ddlFloor.SelectedIndexChanged += new System.EventHandler(this.ddlFloor_SelectedIndexChanged);
			this.ddlUnit.SelectedIndexChanged += new System.EventHandler(this.ddlUnit_SelectedIndexChanged);
			this.rblBalanceStatus.SelectedIndexChanged += new System.EventHandler(this.rblBalanceStatus_SelectedIndexChanged);
			this.igbEnter.Click += new System.Web.UI.ImageClickEventHandler(this.igbEnter_Click);
			this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
			this.dgdBalance.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdBalance_PageIndexChanged);
			this.ibtBalance.Click += new System.Web.UI.ImageClickEventHandler(this.ibtBalance_Click);
			this.ibtBackBalance.Click += new System.Web.UI.ImageClickEventHandler(this.ibtBackBalance_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion



		/// <summary>
		/// Rebinds both levels so the building list follows the region that ProjectBind selects by
		/// default; the grid itself waits for igbEnter.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ProjectBind();
			this.RegionBind();

		}
		/// <summary>
		/// An empty project list gives -1, and the region and period lists are then reduced to one
		/// "所有" item. Building, unit, floor and house are reset on every call, because their old
		/// items belong to the previous project.
		/// </summary>
		private void ProjectBind()
		{
			int nProjectID = this.ddlProject.SelectedItem == null ? -1 : int.Parse(this.ddlProject.SelectedItem.Value); //按项目查找区域
			if (nProjectID != -1)
			{
				string[] saResultFields	= new string[2]{"nRegionID", "sRegionName"};//查询字段
				string sResultFields	= "";
				string sWhereClause		= "";
				sResultFields			= "nProjectID" ;
				sWhereClause			= " = " + nProjectID.ToString();
				CALDETEC.Common.Data.BuildingRegionsDetail[] BuildingRegionsInfos = new CALDETEC.DataAccess.BuildingRegionsDB().GetBuildingRegionsInfo
					(saResultFields,sResultFields, sWhereClause);
				DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(BuildingRegionsInfos, typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
				this.ddlRegion.DataSource = dt;
				this.ddlRegion.DataValueField = "nRegionID";
				this.ddlRegion.DataTextField = "sRegionName";
				this.ddlRegion.DataBind();

				// Only the period list gets a leading "所有" row with nID -1. The region list has
				// none, so its default selection is always a real region when any exist.
				saResultFields			= new string[2]{"nID", "sPeriodName"};			//按项目查找期
				sResultFields			= "nProjectID" ;
				sWhereClause			= " = " + nProjectID.ToString();
				CALDETEC.DataAccess.ProjectPeriodsDB myDB = new CALDETEC.DataAccess.ProjectPeriodsDB();
				CALDETEC.Common.Data.ProjectPeriodsDetail[]  myDetail = myDB.GetProjectPeriodsInfo(saResultFields,sResultFields, sWhereClause);
				dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myDetail,typeof(CALDETEC.Common.Data.ProjectPeriodsDetail));
				this.ddlPeriod.DataSource = dt;
				this.ddlPeriod.DataValueField = "nID";
				this.ddlPeriod.DataTextField = "sPeriodName";
				DataRow dr;
				dr = dt.NewRow();
				dr["nID"] = "-1";
				dr["sPeriodName"] = "所有";
				// The row is added to the same table after DataSource is assigned; it still
				// appears because the table is read when DataBind runs.
				dt.Rows.InsertAt(dr, 0);
				this.ddlPeriod.DataBind();
			}
			else 
			{
				this.ddlPeriod.Items.Clear();
				this.ddlPeriod.Items.Add( "所有") ;
				this.ddlPeriod.Items[0].Value = "-1";
			
				this.ddlRegion.Items.Clear();
				this.ddlRegion.Items.Add( "所有") ;
				this.ddlRegion.Items[0].Value = "-1";
			}
			this.ddlBuilding.Items.Clear();
			this.ddlBuilding.Items.Add( "所有") ;
			this.ddlBuilding.Items[0].Value = "-1";
		
			this.ddlUnit.Items.Clear();
			this.ddlUnit.Items.Add( "所有") ;
			this.ddlUnit.Items[0].Value = "-1";
		
			this.ddlFloor.Items.Clear();
			this.ddlFloor.Items.Add( "所有") ;
			this.ddlFloor.Items[0].Value = "-1";

			this.ddlHouse.Items.Clear();
			this.ddlHouse.Items.Add( "所有") ;
			this.ddlHouse.Items[0].Value = "-1";
		}
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.RegionBind();
		
		}
		/// <summary>
		/// The building list gets a leading "所有" row, so after a region change the building
		/// selection defaults to -1. In that state ddlBuilding_SelectedIndexChanged has not run and
		/// floor and unit stay at "所有".
		/// </summary>
		private void RegionBind()
		{
			int nRegionID = this.ddlRegion.SelectedItem == null ? -1 : int.Parse(this.ddlRegion.SelectedItem.Value);//按区域查找楼宇
			if (nRegionID != -1)
			{
				string[] saResultFields	= new string[2]{"nBuildingID", "sBuildingName"};//查询字段
				string sResultFields	= "";
				string sWhereClause		= "";
				sResultFields			= "nRegionID" ;
				sWhereClause			= " = " + nRegionID.ToString();
				CALDETEC.Common.Data.BuildingsDetail[] BuildingsInfos = new CALDETEC.DataAccess.BuildingsDB().GetBuildingsInfo
					(saResultFields,sResultFields, sWhereClause);
				DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(BuildingsInfos, typeof(CALDETEC.Common.Data.BuildingsDetail));
				this.ddlBuilding.DataSource = dt;
				this.ddlBuilding.DataValueField = "nBuildingID";
				this.ddlBuilding.DataTextField = "sBuildingName";
				DataRow dr;
				dr = dt.NewRow();
				dr["nBuildingID"] = "-1";
				dr["sBuildingName"] = "所有";
				dt.Rows.InsertAt(dr, 0);
				this.ddlBuilding.DataBind();
			}
			else
			{
				this.ddlBuilding.Items.Clear();
				this.ddlBuilding.Items.Add( "所有") ;
				this.ddlBuilding.Items[0].Value = "-1";
			}
			this.ddlUnit.Items.Clear();
			this.ddlUnit.Items.Add( "所有") ;
			this.ddlUnit.Items[0].Value = "-1";
		
			this.ddlFloor.Items.Clear();
			this.ddlFloor.Items.Add( "所有") ;
			this.ddlFloor.Items[0].Value = "-1";

			this.ddlHouse.Items.Clear();
			this.ddlHouse.Items.Add( "所有") ;
			this.ddlHouse.Items[0].Value = "-1";
		}
		private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedItem is expected to be non-null here; RegionBind always leaves at least the
			// "所有" item.
			int nBuildingID = int.Parse(this.ddlBuilding.SelectedItem.Value);	//按楼宇查找楼层
			if (nBuildingID != -1)
			{
				CALDETEC.Common.Data.FloorDetail[] Floors = new CALDETEC.DataAccess.BuildingsDB().GetBuildingFloor(nBuildingID);
				DataTable dt= CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Floors, typeof(CALDETEC.Common.Data.FloorDetail));
				this.ddlFloor.DataSource = dt;
				this.ddlFloor.DataValueField = "nFloorNo";
				this.ddlFloor.DataTextField = "sFloorName";
				DataRow dr;
				dr = dt.NewRow();
				dr["nFloorNo"] = "-1";
				dr["sFloorName"] = "所有";
				dt.Rows.InsertAt(dr, 0);
				this.ddlFloor.DataBind();
			
				// When GetBuildingUnit returns null the unit list is not rebound and keeps its
				// previous items.
				CALDETEC.Common.Data.UnitDetail[] Units = new CALDETEC.DataAccess.BuildingsDB().GetBuildingUnit(nBuildingID);
				if (Units != null)
				{
					dt= CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Units, typeof(CALDETEC.Common.Data.UnitDetail));
					this.ddlUnit.DataSource = dt;
					this.ddlUnit.DataValueField = "nUnitSN";
					this.ddlUnit.DataTextField = "sUnitName";
					dr = dt.NewRow();
					dr["nUnitSN"] = "-1";
					dr["sUnitName"] = "所有";
					dt.Rows.InsertAt(dr, 0);
					this.ddlUnit.DataBind();
				}
			}
			else
			{
				this.ddlFloor.Items.Clear();
				this.ddlFloor.Items.Add( "所有") ;
				this.ddlFloor.Items[0].Value = "-1";
			
				this.ddlUnit.Items.Clear();
				this.ddlUnit.Items.Add( "所有") ;
				this.ddlUnit.Items[0].Value = "-1";
			}
			// The house list stays at "所有" until a floor or unit change calls HouseList.
			this.ddlHouse.Items.Clear();
			this.ddlHouse.Items.Add( "所有") ;
			this.ddlHouse.Items[0].Value = "-1";
		}
		private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.HouseList();
		}
		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.HouseList();
		}
		/// <summary>
		/// Either branch of each -1 check yields the parsed value, so a "所有" choice reaches
		/// GetHousesInfo as -1. The house list gets no "所有" row of its own.
		/// </summary>
		private void HouseList()
		{
			int nBuildingID = int.Parse(this.ddlBuilding.SelectedItem.Value);	//按楼宇查找单元
			int nBuildingUnitID = -1;
			if (int.Parse(this.ddlUnit.SelectedItem.Value) != -1)
				nBuildingUnitID = int.Parse(this.ddlUnit.SelectedItem.Value);
			int nFloorNo = -1;
			if (int.Parse(this.ddlFloor.SelectedItem.Value) != -1)
				nFloorNo = int.Parse(this.ddlFloor.SelectedItem.Value);
			CALDETEC.Common.Data.HousesDetail[] houses = new CALDETEC.DataAccess.HousesDB().GetHousesInfo(nBuildingID, nFloorNo, nBuildingUnitID);
			DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(houses, typeof(CALDETEC.Common.Data.HousesDetail));
			this.ddlHouse.DataSource = dt;
			this.ddlHouse.DataValueField = "nHouseID";
			this.ddlHouse.DataTextField = "sHouseNo";
			this.ddlHouse.DataBind();
		}
		private void BalanceBind()
		{
			CALDETEC.Common.Data.ProductBaseDetail myDetial = new CALDETEC.Common.Data.ProductBaseDetail();
			// If any parse fails, for example because a list has no selection, the remaining
			// assignments are skipped and those fields keep their ProductBaseDetail defaults.
			// ddlHouse is not part of the criteria.
			try
			{
				myDetial.nProjectID  = int.Parse(this.ddlProject.SelectedItem.Value);
				myDetial.nBuildingRegionID  = int.Parse(this.ddlRegion.SelectedItem.Value);
				myDetial.nBuildingID  = int.Parse(this.ddlBuilding.SelectedItem.Value);
				myDetial.nFloorNo  = int.Parse(this.ddlFloor.SelectedItem.Value);
				myDetial.nBuildingUnitID = int.Parse(this.ddlUnit.SelectedItem.Value);
				myDetial.nProductType = int.Parse(this.ddlProductType.SelectedItem.Value);
			}
			catch
			{
			}
			int nBalanceType = 0;
			try
			{
				nBalanceType = int.Parse(this.rblBalanceStatus.SelectedItem.Value);
			}
			catch
			{
			}
			decimal dlRadio = 0;
			try
			{
				// For example, "25" becomes 0.25; blank or non-numeric text leaves the ratio at 0.
				dlRadio = decimal.Parse(this.txtdlRadio.Text)/new decimal(100);

			}
			catch
			{
			}
			string sCustomerName = this.txtsCustomerName.Text;
			CALDETEC.Common.Data.ProductBargainDetail[] myProductBargainInfos;
			myProductBargainInfos = new CALDETEC.DataAccess.FinancialDB().rGetProductBargainInfo
				(myDetial, nBalanceType,dlRadio,sCustomerName);     //根据查询条件分项目、期、区域、楼宇、单元、楼层、户型以及审核状态！
			DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myProductBargainInfos, typeof(CALDETEC.Common.Data.ProductBargainDetail));    //注意排序	
			this.dgdBalance.DataSource = dt;

			//修项行号
			dt.Columns.Add("序号",typeof(int)).DefaultValue	=1;
			// The 序号 column numbers rows 1..n across the whole result, not per page, so with a
			// page size of 10 the second page starts at 11.
			int i = 1;
			foreach(DataRow mydr in dt.Rows)
			{
				mydr["序号"] = i++;
			}
			int nCount = dt.Rows.Count;
			int nPageSum;
			int nPageSize = this.dgdBalance.PageSize;
			// This is a ceiling division: 25 rows at 10 per page give 3 pages, 20 give 2, and 0
			// rows give 0 pages, which forces index 0 below.
			if (nCount % nPageSize == 0)
				nPageSum = nCount / nPageSize;
			else
				nPageSum = nCount / nPageSize + 1;
			// After a narrower filter the old page index can exceed the new page count, and
			// DataGrid throws on an out-of-range CurrentPageIndex when paging is on, so the index
			// is reset before DataBind.
			if (nPageSum <= this.dgdBalance.CurrentPageIndex || this.dgdBalance.CurrentPageIndex < 0)
				this.dgdBalance.CurrentPageIndex = 0;

			this.dgdBalance.DataBind();
			// The selected row is checked against the newly bound Items, so a shorter page falls
			// back to row 0.
			if (this.dgdBalance.SelectedIndex == -1 || this.dgdBalance.SelectedIndex >= this.dgdBalance.Items.Count)
				this.dgdBalance.SelectedIndex = 0;
			// Status "0" shows ibtBalance, which calls BalanceOperate(1). Any other status shows
			// ibtBackBalance, which calls BalanceOperate(0).
			if (this.rblBalanceStatus.SelectedItem.Value == "0")
			{
				this.ibtBalance.Visible = true;
				this.ibtBackBalance.Visible = false;

				this.imgBalance.Visible = false;
				this.imgBackBalance.Visible = true;
			}
			else
			{
				this.ibtBalance.Visible = false;
				this.ibtBackBalance.Visible = true;
				this.imgBalance.Visible = true;
				this.imgBackBalance.Visible = false;
			}

			// When the page has no rows, both actions are hidden and both images are shown.
			if (this.dgdBalance.Items.Count == 0)
			{
				this.ibtBalance.Visible = false;
				this.ibtBackBalance.Visible = false;
				this.imgBalance.Visible = true;
				this.imgBackBalance.Visible = true;
			}
		}
		/// <summary>
		/// Select-all is only enabled for status "0"; other statuses clear and disable it. The grid
		/// is not rebound until igbEnter.
		/// </summary>
		private void rblBalanceStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.rblBalanceStatus .SelectedItem.Value == "0")
				this.chkSelectAll.Enabled = true;
			else
			{
				this.chkSelectAll.Checked = false;
				this.chkSelectAll.Enabled = false;
			}
			
		}
		private void igbEnter_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BalanceBind();
		}
		private void dgdBalance_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nProductID = int.Parse(this.dgdBalance.SelectedItem.Cells[0].Text);
		}
	
		/// <summary>
		/// Only the index is set here; BalanceBind clamps it if the result has since shrunk.
		/// </summary>
		private void dgdBalance_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.dgdBalance.CurrentPageIndex = e.NewPageIndex;
			this.BalanceBind();
		}

		/// <summary>
		/// This reaches only the "chkData" boxes in column 1 of the rows on the current page.
		/// </summary>
		private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bChecked = this.chkSelectAll.Checked;
			for (int i = 0; i < this.dgdBalance.Items.Count; i++)
			{
				(((CheckBox)(this.dgdBalance.Items[i].Cells[1]).FindControl("chkData"))).Checked = bChecked;
			}
		}

		private void ibtBalance_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BalanceOperate(1);
		}

		private void ibtBackBalance_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BalanceOperate(0);
		}
		/// <summary>
		/// Each checked row on the current page contributes its product id from column 0. The whole
		/// set is sent to BalancesMng.nProductBalance together with the product type, the operator
		/// name and the direction, which is 1 to balance and 0 to take back.
		/// </summary>
		private void BalanceOperate(int nDirectory)
		{
			// "0," is a sentinel prefix. With rows 12 and 15 checked, the string "0,12,15," is
			// trimmed to "12,15" and parsed to [12, 15]. If nothing is checked, the string stays
			// "0," and no call is made.
			string sProductID = "0,";
			for (int i = 0; i < this.dgdBalance.Items.Count; i++)
			{
				if ((((CheckBox)(this.dgdBalance.Items[i].Cells[1]).FindControl("chkData"))).Checked == true)
				{
					sProductID = sProductID + this.dgdBalance.Items[i].Cells[0].Text + ",";
				}
			}
			if (sProductID != "0,")
			{
				sProductID = sProductID.Substring(2);
				sProductID = sProductID.Substring(0, sProductID.Length-1);
				string[] saProductID = sProductID.Split(char.Parse(","));
				int[] naProductID = new int[saProductID.Length];
				for (int i = 0; i < naProductID.Length; i++)
				{
					naProductID[i] = int.Parse(saProductID[i]);
				}
				// Defaults to 1 when the product type list has no parsable selection.
				int nProductType = 1;
				try
				{
					nProductType = int.Parse(this.ddlProductType.SelectedItem.Value);
				}
				catch
				{
				}

				int nResult = new CALDETEC.BusinessRules.BalancesMng().nProductBalance(naProductID,nProductType,rOperatorDetail.sUserName,nDirectory);
				// A negative result is treated as an error code and looked up for its description;
				// zero or positive results produce no message.
				if (nResult < 0)
				{
					CALDETEC.Common.Data.ErrorInformationsDetail myError = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nResult);
					if (myError != null)
					{
						// Writes a script block into the response so the browser shows the
						// description in an alert.
						string sMessage = "<script language= javascript>alert('操作数据库错误："+myError.sErrorDescription+"');</script>";
						this.Response.Write(sMessage);
					}
				}
			}
			// The grid is rebound in every case, including when nothing was checked, so it
			// reflects the new balance states.
			this.BalanceBind();
			
		}


	}
}
