/*
 * Lists receipt payments that can still be exchanged for an invoice, lets the user tick several of
 * them and records one invoice for them. On first load it settles the company ID from the session,
 * then the query string, then 1, and fills the cascading project, region, period, building, floor,
 * unit and house lists. It also fills the pay-method list and the invoice book list, then binds
 * the payment grid through PaymentBind. Three panels share the page: pnlMain holds the filters and
 * grid, pnlReceipts shows one receipt, and pnlInvoices holds the invoice form; handlers switch
 * their visibility. Saving inserts the invoice, writes one link record per ticked row and marks
 * each receipt as exchanged, so the rebind that follows drops those receipts from the grid.
 * Receipt and invoice fields travel between postbacks in text boxes, so the exchange button must
 * run before the save button reads them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// Derives from PageBase; OnInit calls CALDETEC_PageInit from it once the event handlers are
	/// wired.
	/// </summary>
	public class ReceiptToInvoiceRecords : PageBase
    {
        protected System.Web.UI.WebControls.Label lblCompany;
        /// <summary>
        /// Holds the company ID that every company-scoped query on the page reads, including the
        /// project, pay method and invoice book lookups.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnCompanyID;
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
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.DropDownList ddlPayType;
        protected System.Web.UI.WebControls.RadioButtonList rdoAuditStatus;
        protected System.Web.UI.WebControls.Label lblsCustomerName;
        protected System.Web.UI.WebControls.TextBox txtsCustomerName;
        protected System.Web.UI.WebControls.ImageButton ibtEnter;
        protected System.Web.UI.WebControls.CheckBox chkSelectAll;
        /// <summary>
        /// Grid of payments that can still be exchanged. Cells[1] carries the receipt ID, Cells[4]
        /// the payer and Cells[5] the amount, and each row has a "chkSelect" check box that the
        /// exchange and save handlers test.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdPayment;
        protected System.Web.UI.WebControls.ImageButton ibtAutoChenck;
        protected System.Web.UI.WebControls.Panel pnlMain;
        protected System.Web.UI.WebControls.ImageButton ibtSave;
        protected System.Web.UI.WebControls.ImageButton ibtCancel;
        protected System.Web.UI.WebControls.ImageButton ibtClose;
        protected System.Web.UI.WebControls.Label lblnReceiptID;
        protected System.Web.UI.WebControls.TextBox txtnReceiptID;
        protected System.Web.UI.WebControls.Label lblnProjectID;
        protected System.Web.UI.WebControls.TextBox txtnProjectID;
        protected System.Web.UI.WebControls.Label lblnProductID;
        protected System.Web.UI.WebControls.TextBox txtnProductID;
        protected System.Web.UI.WebControls.Label lblnProductType;
        protected System.Web.UI.WebControls.TextBox txtnProductType;
        protected System.Web.UI.WebControls.Label lblsReceiptCode;
        protected System.Web.UI.WebControls.TextBox txtsReceiptCode;
        protected System.Web.UI.WebControls.Label lblnPayedMannerID;
        protected System.Web.UI.WebControls.TextBox txtnPayedMannerID;
        protected System.Web.UI.WebControls.TextBox txtsRelationReceiptCode;
        protected System.Web.UI.WebControls.Label nBankID;
        protected System.Web.UI.WebControls.TextBox txtnBankID;
        protected System.Web.UI.WebControls.TextBox txtsFixedCurrencySystemCode;
        protected System.Web.UI.WebControls.Label lblsPayedCurrencySystemCode;
        protected System.Web.UI.WebControls.TextBox txtsPayedCurrencySystemCode;
        protected System.Web.UI.WebControls.Label lbldtCreateDate;
        protected System.Web.UI.WebControls.TextBox txtdtCreateDate;
        protected System.Web.UI.WebControls.Label lbldtGetInDate;
        protected System.Web.UI.WebControls.TextBox txtdtGetInDate;
        protected System.Web.UI.WebControls.Label lblsFundUsageIDs;
        protected System.Web.UI.WebControls.TextBox txtsFundUsageIDs;
        protected System.Web.UI.WebControls.Label lblsFundUsageNames;
        protected System.Web.UI.WebControls.TextBox txtsFundUsageNames;
        protected System.Web.UI.WebControls.Label lbldlPosFee;
        protected System.Web.UI.WebControls.TextBox txtdlPosFee;
        protected System.Web.UI.WebControls.Label lbldlPosFeeRate;
        protected System.Web.UI.WebControls.TextBox txtdlPosFeeRate;
        protected System.Web.UI.WebControls.Label lblsTransferBankName;
        protected System.Web.UI.WebControls.TextBox txtsTransferBankName;
        protected System.Web.UI.WebControls.Label lblnContractID;
        protected System.Web.UI.WebControls.TextBox txtnContractID;
        protected System.Web.UI.WebControls.Label lblsRemark;
        protected System.Web.UI.WebControls.TextBox txtsRemark;
        protected System.Web.UI.WebControls.TextBox txtnAuditStatus;
        protected System.Web.UI.WebControls.Panel pnlReceipts;
        protected System.Web.UI.WebControls.ImageButton Imagebutton1;
        protected System.Web.UI.WebControls.ImageButton Imagebutton2;
        protected System.Web.UI.WebControls.ImageButton Imagebutton3;
        protected System.Web.UI.WebControls.Label lbldlMoneyPayed;
        protected System.Web.UI.WebControls.TextBox txtdlMoneyPayed;
        protected System.Web.UI.WebControls.Label lbldlConvertAmount;
        protected System.Web.UI.WebControls.TextBox txtdlConvertAmount;
        protected System.Web.UI.WebControls.Label lbldlOutExchangeRate;
        protected System.Web.UI.WebControls.TextBox txtdlOutExchangeRate;
        protected System.Web.UI.WebControls.Label lbldlInExchangeRate;
        protected System.Web.UI.WebControls.TextBox txtdlInExchangeRate;
        protected System.Web.UI.WebControls.ImageButton ibtReceiptToInvoiceRecords;
        protected System.Web.UI.WebControls.Label lblnReceiptStatus;
        protected System.Web.UI.WebControls.TextBox txtnReceiptStatus;
        /// <summary>
        /// Total of the ticked rows, written by the exchange handler and parsed as a decimal when
        /// saving.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtdlRegisterMoney;
        protected System.Web.UI.WebControls.Label lbldlRegisterMoney;
        protected System.Web.UI.WebControls.DropDownList ddlReceiptBookCode;
        protected System.Web.UI.WebControls.TextBox txtReceiptCode;
        protected System.Web.UI.WebControls.TextBox txtsPayer;
        /// <summary>
        /// Invoice books of the company; its value is the nInvoiceBookID used to fetch the next
        /// invoice code and the code range.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlnInvoiceBookID;
        protected System.Web.UI.WebControls.TextBox txtnInvoiceID;
        protected System.Web.UI.WebControls.TextBox txtdtCreatDate;
        protected System.Web.UI.WebControls.TextBox txtsKeeper;
        protected System.Web.UI.WebControls.Panel pnlInvoices;
        protected System.Web.UI.WebControls.TextBox txtsPayerCompany;
        protected System.Web.UI.WebControls.Label lbldtExpireData;
        protected System.Web.UI.WebControls.TextBox txtdtExpireData;
        protected System.Web.UI.WebControls.Label lblnBankID;
        protected System.Web.UI.WebControls.TextBox txtnUserID;
        protected System.Web.UI.WebControls.TextBox txtdtReceiptDate;
        protected System.Web.UI.WebControls.TextBox txtsAccountNo;
        /// <summary>
        /// Its minimum and maximum come from the selected invoice book in SetInvoiceCodeRang, so
        /// they change whenever the book changes.
        /// </summary>
        protected System.Web.UI.WebControls.RangeValidator rgvReceiptCode;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator6;
        protected System.Web.UI.WebControls.TextBox txtnReceiptBookID;
        protected System.Web.UI.WebControls.TextBox txtnCustomerID;
        protected System.Web.UI.WebControls.TextBox txtnTransferBankID;
        /// <summary>
        /// Next free invoice code from GetInvoiceCode, or empty when the book has none left; saved
        /// as sInvoiceCode.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtInvoiceCode;
        protected System.Web.UI.WebControls.TextBox txtsDocket;
        protected System.Web.UI.WebControls.TextBox txtsCreator;
		protected System.Web.UI.WebControls.TextBox txtnReceiptCode;
      private void Page_Load(object sender, System.EventArgs e)
      {
			// 在此处放置用户代码以初始化页面
          if(!Page.IsPostBack)
          {
              
               //查看是否有公司编号传值
              if(Session["nCompanyID"] != null)
                  txtnCompanyID.Text = Session["nCompanyID"].ToString();
              else if(Request.Params["nCompanyID"] != null)
                  txtnCompanyID.Text = Request.Params["nCompanyID"].ToString();
              else
                  txtnCompanyID.Text="1";



              // Loads the company record only to show its name in lblCompany; the parse throws if
              // the ID text is not an integer.
              CompaniesDB CompanyDB = new CompaniesDB();
              CALDETEC.Common.Data.CompaniesDetail companyDetail = new CALDETEC.Common.Data.CompaniesDetail();
              companyDetail = CompanyDB.GetCompaniesInfo(Int32.Parse(txtnCompanyID.Text));

              lblCompany.Text = companyDetail.sCompanyName;

              int nCompID;
              nCompID = int.Parse(txtnCompanyID.Text);
               //付款方式读下拉框
              initPayType();

              // Binds the invoice books and sets the code range validator before the invoice code
              // is fetched at the end of Page_Load.
              ddlAllBind(Int32.Parse(txtnCompanyID.Text));

              //项目读下拉框：默认指向第一个，区域下拉框读取该项目下所有区域...绑定
              string[] arrCol = new string[2];

              // The filter is the column name plus an operator string, for example nCompanyID with
              // " = 1" for company 1.
              string sColName="",sOperator="";
              arrCol[0] = "nProjectID";
              arrCol[1] = "sProjectName";

              sColName = "nCompanyID";
              sOperator = " = "+nCompID.ToString();

              RealtyProjectsDB realtyDB = new RealtyProjectsDB();
              RealtyProjectsDetail[] realtyProject = realtyDB.GetRealtyProjectsInfo(arrCol,sColName,sOperator);
              DataTable dataTableRealty = ArraryToDataTable.rConvertArraryToDataTable(realtyProject, typeof(CALDETEC.Common.Data.RealtyProjectsDetail));

              ddlProject.DataSource = dataTableRealty;
              ddlProject.DataValueField = "nProjectID";
              ddlProject.DataTextField = "sProjectName";

              // No "所有" row is added to projects, so the first project is selected by default;
              // ProjectBind reads ddlProject.SelectedItem and needs at least one project here.
              ddlProject.DataBind();

              // ProjectBind must run first because it fills ddlRegion, which RegionBind then
              // reads.
              ProjectBind();
              RegionBind();

              // Binds the grid with the default filter values; PaymentBind reads every drop-down,
              // so it has to follow the binds above.
              PaymentBind();

              // Shows the next free code of the selected book; GetInvoiceCode writes an alert to
              // the response when the book is used up.
              if(ddlnInvoiceBookID.SelectedIndex>=0)
                  txtInvoiceCode.Text= GetInvoiceCode( int.Parse(ddlnInvoiceBookID.SelectedItem.Value));
          }
      }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches all handlers, including Page_Load, before base.OnInit runs;
		/// CALDETEC_PageInit runs last.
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
            this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
            this.ddlBuilding.SelectedIndexChanged += new System.EventHandler(this.ddlBuilding_SelectedIndexChanged);
            this.ddlFloor.SelectedIndexChanged += new System.EventHandler(this.ddlFloor_SelectedIndexChanged);
            this.ddlUnit.SelectedIndexChanged += new System.EventHandler(this.ddlUnit_SelectedIndexChanged);
            this.ibtEnter.Click += new System.Web.UI.ImageClickEventHandler(this.ibtEnter_Click);
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            this.dgdPayment.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdPayment_PageIndexChanged);
            this.dgdPayment.SelectedIndexChanged += new System.EventHandler(this.dgdPayment_SelectedIndexChanged);
            this.ibtReceiptToInvoiceRecords.Click += new System.Web.UI.ImageClickEventHandler(this.ibtReceiptToInvoiceRecords_Click);
            this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
            this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
            this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
            this.ddlnInvoiceBookID.SelectedIndexChanged += new System.EventHandler(this.ddlnInvoiceBookID_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion
      #region 项目选择更改事件
        /// <summary>
        /// Rebinds the regions and periods for the new project, then the buildings for the region
        /// now selected.
        /// </summary>
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ProjectBind();
            RegionBind();
        }
        /// <summary>
        /// 项目选择更改方法：与之相关的区域，期数修改
        /// </summary>
        private void ProjectBind()
        {
            // The value -1 marks the "所有" row, which means no project filter.
            int nProjectID = int.Parse(ddlProject.SelectedItem.Value);

            // With a real project, the regions and periods are loaded from that project; with -1,
            // both lists collapse to a single "所有" item.
            if (nProjectID != -1)
            {
                string[] arrCol = new string[2];
                string sCol = "", sOperator = "";
                arrCol[0] = "nRegionID";
                arrCol[1] = "sRegionName";
                sCol = "nProjectID";
                sOperator = " = " + nProjectID.ToString();
                BuildingRegionsDB RegionsDB = new BuildingRegionsDB();
                BuildingRegionsDetail[] Regions = RegionsDB.GetBuildingRegionsInfo(arrCol, sCol, sOperator);
                DataTable dataTableRegion = ArraryToDataTable.rConvertArraryToDataTable(Regions, typeof(CALDETEC.Common.Data.BuildingRegionsDetail));

                ddlRegion.DataSource = dataTableRegion;
                ddlRegion.DataValueField = "nRegionID";
                ddlRegion.DataTextField = "sRegionName";
                // Regions get no "所有" row, so the first region of the project is selected and
                // RegionBind loads its buildings.
                ddlRegion.DataBind();
                //期数下拉框绑定
                arrCol = new string[2];

                sCol = "";
                sOperator = "";
                arrCol[0] = "nID";
                arrCol[1] = "sPeriodName";
                sCol = "nProjectID";
                sOperator = " = " + nProjectID.ToString();
                ProjectPeriodsDB PeriodsDB = new ProjectPeriodsDB();
                ProjectPeriodsDetail[] Periods = PeriodsDB.GetProjectPeriodsInfo(arrCol, sCol, sOperator);
                DataTable dataTablePeriod = ArraryToDataTable.rConvertArraryToDataTable(Periods, typeof(CALDETEC.Common.Data.ProjectPeriodsDetail));

                ddlPeriod.DataSource = dataTablePeriod;
                ddlPeriod.DataValueField = "nID";
                ddlPeriod.DataTextField = "sPeriodName";

                // The "所有" row is inserted after DataSource is assigned but before DataBind;
                // binding reads the table at DataBind time, so the row still shows, at index 0.
                DataRow dr = dataTablePeriod.NewRow();
                dr["nID"] = "-1";
                dr["sPeriodName"] = "所有";
                dataTablePeriod.Rows.InsertAt(dr, 0);

                ddlPeriod.DataBind();
            }
            else
            {
                ddlPeriod.Items.Clear();
                ddlPeriod.Items.Add("所有");
                ddlPeriod.Items[0].Value = "-1";


                ddlRegion.Items.Clear();
                ddlRegion.Items.Add("所有");
                ddlRegion.Items[0].Value = "-1";
            }


            // Buildings, units, floors and houses always reset to "所有" (-1), because they depend
            // on a region and building that may no longer apply.
            ddlBuilding.Items.Clear();
            ddlBuilding.Items.Add("所有");
            ddlBuilding.Items[0].Value = "-1";

            ddlUnit.Items.Clear();
            ddlUnit.Items.Add("所有");
            ddlUnit.Items[0].Value = "-1";

            ddlFloor.Items.Clear();
            ddlFloor.Items.Add("所有");
            ddlFloor.Items[0].Value = "-1";

            ddlHouse.Items.Clear();
            ddlHouse.Items.Add("所有");
            ddlHouse.Items[0].Value = "-1";
        }
        #endregion
      #region 区域选择更改事件
      private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
      {
          RegionBind();
      }
      /// <summary>
      /// 区域选择更改方法：与之相关的楼号修改
      /// </summary>
      private void RegionBind()
      {
          // As in ProjectBind, -1 stands for "所有" and skips the building lookup.
          int nRegionID = int.Parse(ddlRegion.SelectedItem.Value);

          if (nRegionID != -1)
          {
              string[] arrCol = new string[2];
              string sCol = "", sOperator = "";
              arrCol[0] = "nBuildingID";
              arrCol[1] = "sBuildingName";
              sCol = "nRegionID";
              sOperator = " = " + nRegionID.ToString();

              BuildingsDB BuildingDB = new BuildingsDB();

              CALDETEC.Common.Data.BuildingsDetail[] Building = BuildingDB.GetBuildingsInfo(arrCol, sCol, sOperator);
              DataTable dataTableBuilding = ArraryToDataTable.rConvertArraryToDataTable(Building, typeof(CALDETEC.Common.Data.BuildingsDetail));

              ddlBuilding.DataSource = dataTableBuilding;
              ddlBuilding.DataValueField = "nBuildingID";
              ddlBuilding.DataTextField = "sBuildingName";

              // Puts "所有" first, so the building list defaults to no building filter.
              DataRow dr = dataTableBuilding.NewRow();
              dr["nBuildingID"] = "-1";
              dr["sBuildingName"] = "所有";
              dataTableBuilding.Rows.InsertAt(dr, 0);

              ddlBuilding.DataBind();
          }
          else
          {
              ddlBuilding.Items.Clear();
              ddlBuilding.Items.Add("所有");
              ddlBuilding.Items[0].Value = "-1";
          }
          // Units, floors and houses are reset because they belong to the previous building.
          ddlUnit.Items.Clear();
          ddlUnit.Items.Add("所有");
          ddlUnit.Items[0].Value = "-1";

          ddlFloor.Items.Clear();
          ddlFloor.Items.Add("所有");
          ddlFloor.Items[0].Value = "-1";
          ddlHouse.Items.Clear();
          ddlHouse.Items.Add("所有");
          ddlHouse.Items[0].Value = "-1";
      }
      #endregion

      #region 楼号更改事件
      private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
      {
          // Loads the floors and units of the chosen building; -1 resets both to "所有".
          int nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);

          if (nBuildingID != -1)
          {
              //楼层：：:根据楼号ID，绑定对应的楼层
              FloorDetail[] Floors = new BuildingsDB().GetBuildingFloor(nBuildingID);
              // Floors are keyed by nFloorNo, a floor number rather than a row ID, and HouseList
              // passes that number on.
              DataTable dataTableFloor = ArraryToDataTable.rConvertArraryToDataTable(Floors, typeof(CALDETEC.Common.Data.FloorDetail));

              ddlFloor.DataSource = dataTableFloor;

              ddlFloor.DataValueField = "nFloorNo";
              ddlFloor.DataTextField = "sFloorName";

              DataRow dr = dataTableFloor.NewRow();
              dr["nFloorNo"] = "-1";
              dr["sFloorName"] = "所有";
              dataTableFloor.Rows.InsertAt(dr, 0);

              ddlFloor.DataBind();

              //单元
              UnitDetail[] Units = new BuildingsDB().GetBuildingUnit(nBuildingID);
              // A null unit array hides the unit label and list; the list keeps whatever items it
              // already had.
              if (Units == null)
              {
                  lblUnit.Visible = false;
                  ddlUnit.Visible = false;
              }
              else
              {
                  lblUnit.Visible = true;
                  ddlUnit.Visible = true;
                  // Reuses the dataTableFloor variable for the unit table; the floor list keeps
                  // its own table, already bound above.
                  dataTableFloor = ArraryToDataTable.rConvertArraryToDataTable(Units, typeof(CALDETEC.Common.Data.UnitDetail));

                  ddlUnit.DataSource = dataTableFloor;

                  ddlUnit.DataValueField = "nUnitSN";
                  ddlUnit.DataTextField = "sUnitName";

                  dr = dataTableFloor.NewRow();
                  dr["nUnitSN"] = "-1";
                  dr["sUnitName"] = "所有";
                  dataTableFloor.Rows.InsertAt(dr, 0);


                  ddlUnit.DataBind();
              }
          }
          else
          {
              ddlFloor.Items.Clear();
              ddlFloor.Items.Add("所有");
              ddlFloor.Items[0].Value = "-1";
              ddlUnit.Items.Clear();
              ddlUnit.Items.Add("所有");
              ddlUnit.Items[0].Value = "-1";

          }
          // Houses always reset, because they depend on the floor and unit just rebound.
          ddlHouse.Items.Clear();
          ddlHouse.Items.Add("所有");
          ddlHouse.Items[0].Value = "-1";
      }
      #endregion

      #region 单元或楼层选择更改事件
      private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e)
      {
          HouseList();
      }
      private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
      {
          HouseList();
      }
      /// <summary>
      /// Loads the houses for the selected building, floor and unit; for floor and unit, -1 passes
      /// through unchanged as the "所有" value.
      /// </summary>
      private void HouseList()
      {

          // All three lists must have a selected item, or SelectedItem is null and the parse
          // throws.
          int nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
          int nUnitID = -1;
          if (int.Parse(ddlUnit.SelectedItem.Value) != -1)
              nUnitID = int.Parse(ddlUnit.SelectedItem.Value);
          int nFloorNo = -1;
          if (int.Parse(ddlFloor.SelectedItem.Value) != -1)
              nFloorNo = int.Parse(ddlFloor.SelectedItem.Value);

          //房间列表显示
          HousesDetail[] Houses = new HousesDB().GetHousesInfo(nBuildingID, nFloorNo, nUnitID);
          DataTable dataTableHouses = ArraryToDataTable.rConvertArraryToDataTable(Houses, typeof(CALDETEC.Common.Data.HousesDetail));

          ddlHouse.DataSource = dataTableHouses;

          ddlHouse.DataValueField = "nHouseID";
          ddlHouse.DataTextField = "sHouseNo";

          // Unlike the other lists, houses get no "所有" row, so the first house is selected after
          // binding.
          ddlHouse.DataBind();
      }
        #endregion
        #region 付款方式
        /// <summary>
        /// Loads the company's pay methods whose nPayedMannerStatus is 1, with "所有" (-1) first.
        /// </summary>
        private void initPayType()
        {
            string[] arrField = new string[2] { "nPayedMannerID", "sPayedMannerName" };
            string[] arrConditionField = new string[2] { "nCompanyID", "nPayedMannerStatus" };
            // Each condition string pairs with the field at the same index: nCompanyID "=" company
            // and nPayedMannerStatus "= 1".
            string[] arrConditionWhere = new string[2] { "=" + txtnCompanyID.Text, "= 1" };
            PayedMannersDB Payment = new PayedMannersDB();

            PayedMannersDetail[] PayMents = Payment.GetPayedMannersInfo(arrField, arrConditionField, arrConditionWhere);
            DataTable PayTable = ArraryToDataTable.rConvertArraryToDataTable(PayMents, typeof(CALDETEC.Common.Data.PayedMannersDetail));
            ddlPayType.DataSource = PayTable;

            ddlPayType.DataValueField = "nPayedMannerID";
            ddlPayType.DataTextField = "sPayedMannerName";

            DataRow dr = PayTable.NewRow();
            dr["nPayedMannerID"] = "-1";
            dr["sPayedMannerName"] = "所有";
            PayTable.Rows.InsertAt(dr, 0);
            ddlPayType.DataBind();

        }
      #endregion
      #region 付款表
      /// <summary>
        /// 付款方式
        /// </summary>
      private void PaymentBind()
      {
          ProductBaseDetail productBaseDetail = new ProductBaseDetail();

          // One try covers all six parses: if one list has no selection, that field and the fields
          // after it keep the values the new ProductBaseDetail gave them.
          try
          {
              productBaseDetail.nProjectID = int.Parse(ddlProject.SelectedItem.Value);
              productBaseDetail.nBuildingRegionID = int.Parse(ddlRegion.SelectedItem.Value);
              productBaseDetail.nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
              productBaseDetail.nFloorNo = int.Parse(ddlFloor.SelectedItem.Value);
              productBaseDetail.nBuildingUnitID = int.Parse(ddlUnit.SelectedItem.Value);
              productBaseDetail.nProductType = int.Parse(ddlProductType.SelectedItem.Value);
          }
          catch
          {
          }

          // Stays 0 when ddlPayType has no selection.
          int nPayedMannerID = 0;

          try
          {
              nPayedMannerID = int.Parse(ddlPayType.SelectedItem.Value);
          }
          catch
          { }
          // Stays 0 when no audit status is chosen in rdoAuditStatus.
          int nAuditStatus = 0;
          try
          {
              nAuditStatus = int.Parse(rdoAuditStatus.SelectedItem.Value);
          }
          catch
          { }
          string sCustomerName = txtsCustomerName.Text;
          string sRecApproveStatus = "0,2,3";//审批状态，1是在审批中
          // Passed as an SQL fragment that leaves out product types 0 and 9.
          string sProductType = "not in (0,9)";
          //nAuditStatus=1收据复审完毕审核状态
          PaymentsDB Payments = new PaymentsDB();

          PaymentsDetail[] Payment = Payments.rGetPaymentsInfo(productBaseDetail, nPayedMannerID, sRecApproveStatus, sProductType, nAuditStatus, sCustomerName, DateTime.Parse("1900-1-1"), DateTime.Parse("1900-1-1"));

          DataTable PayTable = ArraryToDataTable.rConvertArraryToDataTable(Payment, typeof(CALDETEC.Common.Data.PaymentsDetail));

          // The column is added before Clone, so tbReceiptInvoice gets it too; Clone copies the
          // schema only, not the rows.
          PayTable.Columns.Add("sPayer", typeof(string)).DefaultValue = "";

          DataTable tbReceiptInvoice = PayTable.Clone();

          ReceiptsDB Receipts = new ReceiptsDB();
          string[] arrFiled = { "sPayer", "nReceiptStatus" };
          string[] arrCondiFiled = { "nReceiptID" };
          string[] arrCondiWhere = new string[1];

          DataRow dr;
          // Runs one receipt query per payment row to read its payer and status.
          for (int i = 0; i < PayTable.Rows.Count; i++)
          {
              dr = PayTable.Rows[i];
              try
              {
                  arrCondiWhere[0]    = " = " + dr["nReceiptID"].ToString();             

                  ReceiptsDetail[] objReceipts = Receipts.GetReceiptsInfo(arrFiled, arrCondiFiled, arrCondiWhere);
                  if (objReceipts != null && objReceipts.Length > 0)
                  {
                      // Rows whose receipt is already rRechargeInvoicesed are skipped;
                      // ibtSave_Click sets that status, so saved receipts vanish from the grid on
                      // the next bind.
                      if (objReceipts[0].nReceiptStatus != (int)emReceiptStatus.rRechargeInvoicesed)
                      {
                          dr["sPayer"] = objReceipts[0].sPayer;
                          // ImportRow copies the row with the sPayer value just set into the
                          // filtered table.
                          tbReceiptInvoice.ImportRow(dr);
                      }
                  }
              }
              catch
              {
              }
          }
          // Marks the imported rows as unchanged before binding.
          tbReceiptInvoice.AcceptChanges();
          dgdPayment.DataSource = tbReceiptInvoice;
          
          //翻页
          int iOldRowNum = tbReceiptInvoice.Rows.Count, iOldPageCount;
          int num = dgdPayment.PageSize;
          if (iOldRowNum % num == 0)
              iOldPageCount = iOldRowNum / num;
          else
              iOldPageCount = iOldRowNum / num + 1;
          // Needed after filtering shrinks the result: binding a paged DataGrid with
          // CurrentPageIndex past the last page throws; with 0 rows the count is 0 and the index
          // becomes 0.
          if (iOldPageCount <= dgdPayment.CurrentPageIndex)
              dgdPayment.CurrentPageIndex = 0;
          if (dgdPayment.CurrentPageIndex < 0)
              dgdPayment.CurrentPageIndex = 0;
          dgdPayment.DataBind();
          // Keeps a valid selected row, so SelectedIndex is 0 after any bind that left it at -1 or
          // past the rows on the page.
          if (dgdPayment.SelectedIndex == -1)
              dgdPayment.SelectedIndex = 0;
          else if (dgdPayment.SelectedIndex >= dgdPayment.Items.Count)
              dgdPayment.SelectedIndex = 0;
      }
      #endregion 
      #region 收据换发票
        /// <summary>
        /// Switches to the invoice panel and prefills it from the ticked rows on the current grid
        /// page.
        /// </summary>
        private void ibtReceiptToInvoiceRecords_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            pnlInvoices.Visible = true;
            pnlReceipts.Visible = false;
            pnlMain.Visible = false;
            double sum = 0;
            int i;

            bool bCanFill = true;

            // dgdPayment.Items holds only the rows of the current page, so ticks on other pages
            // are not seen.
            for (i = 0; i < dgdPayment.Items.Count; i++)//Reciept
            {
                if (((CheckBox)(dgdPayment.Items[i].Cells[0].FindControl("chkSelect"))).Checked)
                {
                    // Adds the amounts shown in Cells[5]: ticked rows showing 100.5 and 200 give
                    // 300.5. The parse throws if a cell text is not a number.
                    sum = sum+double.Parse(dgdPayment.Items[i].Cells[5].Text);		//总金额
                    // Overwritten for each ticked row, so the payer ends up as the last ticked
                    // row's Cells[4] text.
                    txtsPayer.Text=dgdPayment.Items[i].Cells[4].Text;
                    
                    // 收据对象 
                    if (bCanFill)
                    {
                        try
                        {
                            ReceiptsDetail objRcd = new ReceiptsDB().GetReceiptsInfo(int.Parse(this.dgdPayment.Items[i].Cells[1].Text));
                            // FillInterface also sets the contract and product IDs that
                            // ibtSave_Click parses later, so at least one fill has to succeed
                            // before saving.
                            FillInterface(objRcd);
                            bCanFill = false;
                        }
                        catch
                        {
                            bCanFill = true;
                        }
                    }
                }
            }
            txtdlRegisterMoney.Text=sum.ToString();		//总金额
            txtnProductType.Text = ddlProductType.SelectedItem.Value.Trim().ToString();
            txtsPayerCompany.Text="";
            txtnProjectID.Text=ddlProject.SelectedItem.Value;
            // Throws if the session holds no sUserName.
            txtsCreator.Text= Session["sUserName"].ToString();
            txtsKeeper.Text = this.txtsPayer.Text ;
            // Stored as a short date string and parsed back with DateTime.Parse when saving.
            txtdtCreatDate.Text=System.DateTime.Now.ToShortDateString();
        }
        #endregion 
      #region 分页
        /// <summary>
        /// A paged DataGrid shows the new page only after rebinding, so PaymentBind runs with the
        /// new index; ticks from the previous page are lost.
        /// </summary>
        private void dgdPayment_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            dgdPayment.CurrentPageIndex = e.NewPageIndex;
            PaymentBind();
        }
        #endregion
      #region 全选
        /// <summary>
        /// Sets every "chkSelect" on the current grid page to match chkSelectAll; rows on other
        /// pages are untouched.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            bool bSelect = chkSelectAll.Checked;
            for (int i = 0; i < dgdPayment.Items.Count; i++)
            {
                ((CheckBox)dgdPayment.Items[i].Cells[1].FindControl("chkSelect")).Checked = bSelect;
            }
        }
        #endregion
      #region 查询

        /// <summary>
        /// Shows the receipt panel for the grid row just selected and hides the filter panel.
        /// </summary>
        private void dgdPayment_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            pnlReceipts.Visible = true;
            pnlMain.Visible = false;
            ReceiptDisplay();
        }

        private void ReceiptDisplay()
        {
            int nPayMentID = 0;

            try
            {
                // If the cell text does not parse, the ID stays 0 and receipt 0 is requested.
                nPayMentID = int.Parse(dgdPayment.SelectedItem.Cells[1].Text);
            }
            catch
            {
            }
            this.txtnReceiptID.Text = nPayMentID.ToString();

            ReceiptsDB Payments = new ReceiptsDB();
            ReceiptsDetail Rpdetail = new ReceiptsDetail();

            Rpdetail = Payments.GetReceiptsInfo(nPayMentID);
            // FillInterface calls ToString on each member, so a null string member throws here and
            // the exception is not caught in this method.
            FillInterface(Rpdetail);
        }
        #endregion

      #region 取消
        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            pnlReceipts.Visible = false;
            pnlMain.Visible = true;
        }
        #endregion
      #region 关闭当前窗体
      private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
      {
          this.pnlInvoices.Visible = false;
          pnlMain.Visible = true;
      
      }
      #endregion
      #region 查询
      /// <summary>
      /// Copies every receipt field into the matching text box. Save reads txtnContractID and
      /// txtnProductID from here, so the form must be filled before saving.
      /// </summary>
      private void FillInterface(ReceiptsDetail RpDetail)
      {
          txtnReceiptID.Text		        = RpDetail.nReceiptID.ToString();
          txtnProjectID.Text		        = RpDetail.nProjectID.ToString();
          txtnPayedMannerID.Text	        = RpDetail.nPayedMannerID.ToString();
          txtnProductType.Text		        = RpDetail.nProductType.ToString();
          txtnReceiptStatus.Text	        = RpDetail.nReceiptStatus.ToString();
          txtnReceiptBookID.Text	        = RpDetail.nReceiptBookID.ToString();
          // The receipt code is written to txtnReceiptCode, not to txtReceiptCode or
          // txtsReceiptCode.
          txtnReceiptCode.Text		        = RpDetail.sReceiptCode.ToString();
          txtsRelationReceiptCode.Text		= RpDetail.sRelationReceiptCode.ToString() ;
          txtsRemark.Text			        = RpDetail.sRemark.ToString();
          txtnUserID.Text			        = RpDetail.nUserID.ToString();
          txtnTransferBankID.Text	        = RpDetail.nTransferBankID.ToString();
          txtdtGetInDate.Text		        = RpDetail.dtGetInDate.ToString();
          txtdtReceiptDate.Text		        = RpDetail.dtReceiptDate.ToString();
          txtsFundUsageIDs.Text		        = RpDetail.sFundUsageIDs.ToString();
          txtsFundUsageNames.Text	        = RpDetail.sFundUsageNames.ToString();
          txtnContractID.Text		        = RpDetail.nContractID.ToString();
          txtnAuditStatus.Text		        = RpDetail.nAuditStatus.ToString();
          txtsAccountNo.Text		        = RpDetail.sAccountNo.ToString();
          txtnBankID.Text			        = RpDetail.nBankID.ToString();
          txtdlConvertAmount.Text	        = RpDetail.dlConvertAmount.ToString() ;
          txtsDocket.Text			        = RpDetail.sDocket.ToString();
          txtsPayedCurrencySystemCode.Text	= RpDetail.sPayedCurrencySystemCode.ToString();
          txtdtCreateDate.Text		        = RpDetail.dtCreateDate.ToString();
          txtdtExpireData.Text		        = RpDetail.dtExpireData.ToString();
          txtsFixedCurrencySystemCode.Text	= RpDetail.sFixedCurrencySystemCode.ToString();
          txtdlInExchangeRate.Text			= RpDetail.dlInExchangeRate.ToString();
          txtdlMoneyPayed.Text		        = RpDetail.dlMoneyPayed.ToString();
          txtdlOutExchangeRate.Text	        = RpDetail.dlOutExchangeRate.ToString();
          txtnPayedMannerID.Text	        = RpDetail.nPayedMannerID.ToString();
          // Replaces the payer just set from the grid; the exchange loop may overwrite it again
          // with a later ticked row.
          txtsPayer.Text			        = RpDetail.sPayer.ToString();
          txtdlPosFee.Text			        = RpDetail.dlPosFee.ToString();
          txtdlPosFeeRate.Text		        = RpDetail.dlPosFeeRate.ToString();
          txtnProductID.Text		        = RpDetail.nProductID.ToString();
      }
      #endregion
      #region 查找
      /// <summary>
      /// 查找按钮
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void ibtEnter_Click(object sender, System.Web.UI.ImageClickEventArgs e)
      {
          // Rebinds the grid with the current filter values; the page index is kept if it is still
          // in range.
          PaymentBind();
      }

      #endregion

      #region 保存
      /// <summary>
      /// 保存事件：将发票信息及与其相关的收据信息存入相关表中
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
        private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            InvoicesDetail InvoiceInfo = new CALDETEC.Common.Data.InvoicesDetail();
            ReceiptToInvoiceRecordsDetail Collect = new ReceiptToInvoiceRecordsDetail();
            InvoicesDB Invoices = new InvoicesDB();
            ReceiptToInvoiceRecordsDB CollectInvoice = new ReceiptToInvoiceRecordsDB();
            ReceiptsDB Receipts = new ReceiptsDB();
            //发票
            InvoiceInfo.nInvoiceStatus = (int)emInvoiceStatus.rValid;
            // Parses the total and date written by the exchange handler; the parse throws if those
            // boxes are empty.
            InvoiceInfo.dlRegisterMoney = Decimal.Parse(txtdlRegisterMoney.Text);    //总金额	
            InvoiceInfo.dtCreatDate = DateTime.Parse(this.txtdtCreatDate.Text);       //创建时间
            // Comes from the receipt loaded by FillInterface; it is also the key for the fitment
            // contract lookup in case "3".
            InvoiceInfo.nContractID = int.Parse(txtnContractID.Text);              //合同编号
            //以上是发票信息部分
            //发票本需要更改，因此要判断一下是否还有票
            InvoiceInfo.nInvoiceBookID = int.Parse(this.ddlnInvoiceBookID.SelectedItem.Value);   //发票本编号
            // Product ID of the first ticked receipt; case "1", "2" and "4" look up the customer
            // by this value.
            InvoiceInfo.nProductID = int.Parse(txtnProductID.Text);

            try
            {
                // [product: 1:房地产 2:泊车 3:装修 4:预约]
                switch (ddlProductType.SelectedItem.Value)
                {
                    case "1":
                        // Takes the first match only; an empty result makes the index throw, and
                        // the catch below handles it.
                        CALDETEC.Common.Data.House2CustomerDetail[] _objH2Cs = new CALDETEC.DataAccess.House2CustomerDB().GetHouse2CustomerInfo("nCustomerID", "nHouseID", "=" + InvoiceInfo.nProductID);
                        InvoiceInfo.nCustomerID = _objH2Cs[0].nCustomerID;

                        break;
                    case "2":
                        // The lookup uses the "nHouseID" column with the product ID, the same
                        // condition column as case "1".
                        CALDETEC.Common.Data.Parking2CustomerDetail[] _objP2Cs = new CALDETEC.DataAccess.Parking2CustomerDB().GetParking2CustomerInfo("nCustomerID", "nHouseID", "=" + InvoiceInfo.nProductID);
                        InvoiceInfo.nCustomerID = _objP2Cs[0].nCustomerID;
                        break;
                    case "3":
                        // Two steps: contract to nHouse2CustomerID, then that ID to the customer.
                        CALDETEC.Common.Data.FitmentContractsDetail[] _objFCs = new CALDETEC.DataAccess.FitmentContractsDB().GetFitmentContractsInfo("nHouse2CustomerID", "nContractID", "=" + InvoiceInfo.nContractID);
                        CALDETEC.Common.Data.House2CustomerDetail[] _objHs = new CALDETEC.DataAccess.House2CustomerDB().GetHouse2CustomerInfo("nCustomerID", "nHouse2CustomerID", "=" + _objFCs[0].nHouse2CustomerID);
                        InvoiceInfo.nCustomerID = _objHs[0].nCustomerID;
                        break;
                    case "4":
                        CALDETEC.Common.Data.PrecedencyContractsDetail[] _objPCs = new CALDETEC.DataAccess.PrecedencyContractsDB().GetPrecedencyContractsInfo("nCustomerID", "nHouseID", "=" + InvoiceInfo.nProductID);
                        InvoiceInfo.nCustomerID = _objPCs[0].nCustomerID;
                        break;
                }
            }
            catch (Exception exp)
            {
                // Logs at level 3 and carries on; nCustomerID keeps whatever value InvoiceInfo
                // already had, and the invoice is still inserted.
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "收据换发票:web层", "ibtSave_Click", exp.Message);
            }
      

            InvoiceInfo.nProductType = int.Parse(ddlProductType.SelectedItem.Value);  //房间类型	
            InvoiceInfo.nProjectID = int.Parse(ddlProject.SelectedItem.Value);       //项目编号
            InvoiceInfo.nUserID = int.Parse(Session["nUserID"].ToString());				//操作人
            InvoiceInfo.sCreator = txtsCreator.Text;		//制表人
            InvoiceInfo.sDocket = this.txtsDocket.Text;          //发票摘要
            InvoiceInfo.sInvoiceCode = this.txtInvoiceCode.Text; //发票编号
            InvoiceInfo.sKeeper = this.txtsKeeper.Text;				//经手人
            InvoiceInfo.sPayer = this.txtsPayer.Text ;				//交款人
            InvoiceInfo.sPayerCompany = this.txtsPayerCompany.Text ;   //交款单位

            // Receipts are linked only when the returned ID is greater than 0; otherwise the
            // invoice box shows that value and no receipt changes.
            int nInvoiceID = Invoices.nInsertInvoices(InvoiceInfo); //插入发票
            txtnInvoiceID.Text = nInvoiceID.ToString();				//发票编号

            Collect.nContractID = int.Parse(txtnContractID.Text);			//合同编号
            Collect.nProductType = int.Parse(ddlProductType.SelectedItem.Value);  //房间类型
         
            Collect.nUserID = int.Parse(Session["nUserID"].ToString());             //操作人
            Collect.dtCreateDate = DateTime.Parse(this.txtdtCreatDate.Text);
            Collect.sCreator = txtsCreator.Text;
            Collect.nProductID = InvoiceInfo.nProductID;             //房号
            // The fields set here are the same for every link record; the loop below changes only
            // nReceiptID.
            Collect.nRecordStatus = (int)emReceiptToInvoiceRecordsStatus.rStatus;//记录状态
            Collect.nInvoiceID = nInvoiceID;

            // Tests the same current-page check boxes as the exchange handler; if the page changed
            // since then, a different set of receipts may be linked.
            for (int i = 0; i < dgdPayment.Items.Count; i++)
            {
                if (((CheckBox)(dgdPayment.Items[i].Cells[1].FindControl("chkSelect"))).Checked)
                {
                    if (nInvoiceID > 0)
                    {
                        //发票编号不由收据表来维护；
                        //为收据和发票取得ID相同，但每个对象维护自己的ID
                        Collect.nReceiptID = int.Parse(this.dgdPayment.Items[i].Cells[1].Text);               //款项编号
                        // The same Collect object is inserted once per row with only the receipt
                        // ID replaced.
                        CollectInvoice.nInsertReceiptToInvoiceRecords(Collect);

                        //改状态为已换发票
                        Receipts.nModifyStatus(int.Parse(this.dgdPayment.Items[i].Cells[1].Text), (int)emReceiptStatus.rRechargeInvoicesed);
                    }
                }
            }
            pnlInvoices.Visible = false;
            pnlMain.Visible = true;
            // Rebinds so the grid no longer lists the receipts just exchanged.
            PaymentBind();
        }
        #endregion

      /// <summary>
      /// 发票本单位更改
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void ddlnInvoiceBookID_SelectedIndexChanged(object sender, System.EventArgs e)
      {
          // Updates the validator range first, then fetches the next code of the newly chosen
          // book.
          SetInvoiceCodeRang();
          if (ddlnInvoiceBookID.SelectedIndex >= 0)
              txtInvoiceCode.Text = GetInvoiceCode(int.Parse(ddlnInvoiceBookID.SelectedItem.Value));
      }
      /// <summary>
      /// 返回发票编号(返回按正序返回下一个可用编号，没有返回空串)
      /// </summary>
      /// <param name="nBookID">发票折编号</param>
      /// <returns>发票编号</returns>
      private string GetInvoiceCode(int nBookID)
      {
          string strMaxInvoiceCode = "";
          string strInvoiceCode = "";
          strInvoiceCode = new InvoicesDB().GetInvoiceCode(nBookID, out strMaxInvoiceCode);
      
          // The non-short-circuit & evaluates both sides; an empty next code fails the test no
          // matter what the maximum is.
          if (strMaxInvoiceCode.CompareTo(strInvoiceCode) >= 0 & strInvoiceCode != "")
              return strInvoiceCode;
          else
          {
              // Writes an alert script into the response and returns an empty code, which is then
              // shown and saved as sInvoiceCode.
              Response.Write("<script language= javascript>alert('该发票本已经用完或者有不正确的收据号码！');</script>");
              return "";
          }
      }
      /// <summary>
      /// 根据选择的发票本，设定收据号范围
      /// </summary>
      private void SetInvoiceCodeRang()
      {
          try
          {
              // Any failure, such as no selected book, is swallowed and leaves the previous
              // validator range in place.
              int nInvoiceBookID = int.Parse(this.ddlnInvoiceBookID.SelectedItem.Value);
              CALDETEC.Common.Data.InvoiceBooksDetail InvoiceBooksdetail = new CALDETEC.DataAccess.InvoiceBooksDB().GetInvoiceBooksInfo(nInvoiceBookID);

              //设定范围验证
              this.rgvReceiptCode.MinimumValue = InvoiceBooksdetail.sBeginCode;
              this.rgvReceiptCode.MaximumValue = InvoiceBooksdetail.sEndCode;

              rgvReceiptCode.ErrorMessage = "发票编号应在" + InvoiceBooksdetail.sBeginCode + "-" + InvoiceBooksdetail.sEndCode + "范围内！";
              // A book ending at "0500" allows at most 4 characters in the invoice code box.
              this.txtInvoiceCode.MaxLength = InvoiceBooksdetail.sEndCode.Length;
          }
          catch
          {
          }
      
      }
        /// <summary>
        /// Binds all invoice books of the company, text sBookCode and value nInvoiceBookID, then
        /// sets the code range for the book now selected.
        /// </summary>
        private void ddlAllBind(int nCompanyID)
        {
            #region "发票本代码"
            // The "*" argument is passed as the field list, and the filter is "nCompanyID" with
            // "=" and the company number.
            CALDETEC.Common.Data.InvoiceBooksDetail[] InvoiceBooksdetail = new CALDETEC.DataAccess.InvoiceBooksDB().GetInvoiceBooksInfo("*", "nCompanyID", "="+nCompanyID.ToString());

            DataTable dataTb = ArraryToDataTable.rConvertArraryToDataTable(InvoiceBooksdetail, typeof(CALDETEC.Common.Data.InvoiceBooksDetail));

            this.ddlnInvoiceBookID.DataTextField = "sBookCode";
            this.ddlnInvoiceBookID.DataValueField = "nInvoiceBookID";
            this.ddlnInvoiceBookID.DataSource = dataTb;
            this.ddlnInvoiceBookID.DataBind();
            #endregion

            // Must follow DataBind, because it reads the selected book from the list just filled.
            SetInvoiceCodeRang();

            // SelectedIndex is -1 only when no book was bound.
            if (ddlnInvoiceBookID.SelectedIndex == -1)
                ddlnInvoiceBookID.SelectedIndex = 0;
        }

		
	}
}
