/*
 * Lets an operator filter payment records by project, region, building, floor, unit, pay type,
 * customer name and audit status, list them in a paged grid, check their debit and credit entries,
 * and mark them audited or unaudited. Page_Load seeds the company ID and fills the cascading
 * drop-down lists. Each list's change handler rebinds the lists directly below it and resets
 * deeper ones to a single -1 entry. PaymentBind then queries payments from the current selections
 * and decides which audit actions are available. The check handler must pass before the
 * batch-audit button appears, and both audit handlers write each checked row through PaymentMng
 * and rebind the grid. Selecting a grid row swaps the main panel for a detail panel that
 * FillInterface populates and ibtSave_Click writes back.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Web.Include;

namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// ReceiptCheck 的摘要说明。
	/// </summary>
	public class ReceiptCheck : PageBase
	{
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList ddlPayType;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.Label lblPeriod;                        
		protected System.Web.UI.WebControls.DropDownList ddlHouse;
		protected System.Web.UI.WebControls.Label lblHouseNo;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.Label lblUnit;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.Label lblFloor;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label lblRegion;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProductType;
		protected System.Web.UI.WebControls.Label lblProductType;
		/// <summary>
		/// Holds the company ID chosen in Page_Load and keeps it across postbacks with the
		/// control's state; initPayType builds its filter from this text, so it must always contain
		/// an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		/// <summary>
		/// Each grid row carries the payment ID as the text of cell 0, a row index in cell 2 that
		/// validation messages quote, and a check box with ID chkData that the check, audit and
		/// select-all handlers read.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdPayment;
		/// <summary>
		/// The selected value is parsed as the audit status filter for PaymentBind; 0 also puts the
		/// toolbar in the check-only state, and any other value puts it in the cancel-audit state.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rdoAuditStatus;
		/// <summary>
		/// Filled by ibtAutoChenck_Click with one line per failed rule per row and shown inside
		/// pnlValidResult, which ibtClose_Click hides again.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lstErrorMessage;
		protected System.Web.UI.WebControls.Panel pnlValidResult;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		/// <summary>
		/// Each action button has an Image twin; the handlers show exactly one of the pair, so the
		/// image stands in whenever the action is not available.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton ibtBatchCheck;
		protected System.Web.UI.WebControls.Image imgAutoChenck;
		protected System.Web.UI.WebControls.Image imgBatchCheck;
		protected System.Web.UI.WebControls.ImageButton ibtCancelCheck;
		protected System.Web.UI.WebControls.Image imgCancelCheck;
		protected System.Web.UI.WebControls.ImageButton ibtAutoChenck;
		protected System.Web.UI.WebControls.ImageButton ibtEnter;
		public CALDETEC.Web.Include.UCHouseSelect myUCHouseSelect;
		protected System.Web.UI.WebControls.CheckBox chkSelectAll;
		protected System.Web.UI.WebControls.Label lblsCustomerName;
		protected System.Web.UI.WebControls.TextBox txtsCustomerName;
		protected System.Web.UI.WebControls.Label lbldtAuditDate;
		protected System.Web.UI.WebControls.TextBox txtdtAuditDate;
		protected System.Web.UI.WebControls.Label lblsAuditMan;
		protected System.Web.UI.WebControls.TextBox txtsAuditMan;
		protected System.Web.UI.WebControls.Label lblsAuditRemark;
		protected System.Web.UI.WebControls.TextBox txtsAuditRemark;
		protected System.Web.UI.WebControls.Label lblnAuditStatus;
		protected System.Web.UI.WebControls.TextBox txtnAuditStatus;
		protected System.Web.UI.WebControls.Label lblnContractID;
		protected System.Web.UI.WebControls.TextBox txtnContractID;
		protected System.Web.UI.WebControls.Label lbldlConvertAmount;
		protected System.Web.UI.WebControls.TextBox txtdlConvertAmount;
		protected System.Web.UI.WebControls.Label lbldtCreateDate;
		protected System.Web.UI.WebControls.TextBox txtdtCreateDate;
		protected System.Web.UI.WebControls.Label lblsCreator;
		protected System.Web.UI.WebControls.TextBox txtsCreator;
		protected System.Web.UI.WebControls.Label lbldlCreditAmount1;
		protected System.Web.UI.WebControls.TextBox txtdlCreditAmount1;
		protected System.Web.UI.WebControls.Label lbldlCreditAmount2;
		protected System.Web.UI.WebControls.TextBox txtdlCreditAmount2;
		protected System.Web.UI.WebControls.Label lblsCreditProductCode1;
		protected System.Web.UI.WebControls.TextBox txtsCreditProductCode1;
		protected System.Web.UI.WebControls.Label lblsCreditProductCode12;
		protected System.Web.UI.WebControls.TextBox txtsCreditProductCode12;
		protected System.Web.UI.WebControls.Label lblsCreditProductCode2;
		protected System.Web.UI.WebControls.TextBox txtsCreditProductCode2;
		protected System.Web.UI.WebControls.Label lblsCreditProductCode22;
		protected System.Web.UI.WebControls.TextBox txtsCreditProductCode22;
		protected System.Web.UI.WebControls.Label lblsCreditProductName1;
		protected System.Web.UI.WebControls.TextBox txtsCreditProductName1;
		protected System.Web.UI.WebControls.Label lblsCreditProductName12;
		protected System.Web.UI.WebControls.TextBox txtsCreditProductName12;
		protected System.Web.UI.WebControls.Label lblsCreditProductName2;
		protected System.Web.UI.WebControls.TextBox txtsCreditProductName2;
		protected System.Web.UI.WebControls.Label lblsCreditProductName22;
		protected System.Web.UI.WebControls.TextBox txtsCreditProductName22;
		protected System.Web.UI.WebControls.Label lblsCreditProductTypeName1;
		protected System.Web.UI.WebControls.TextBox txtsCreditProductTypeName1;
		protected System.Web.UI.WebControls.Label lblsCreditProductTypeName12;
		protected System.Web.UI.WebControls.TextBox txtsCreditProductTypeName12;
		protected System.Web.UI.WebControls.Label lblsCreditProductTypeName2;
		protected System.Web.UI.WebControls.TextBox txtsCreditProductTypeName2;
		protected System.Web.UI.WebControls.Label lblsCreditProductTypeName22;
		protected System.Web.UI.WebControls.TextBox txtsCreditProductTypeName22;
		protected System.Web.UI.WebControls.Label lblsCreditSubjectCode1;
		protected System.Web.UI.WebControls.TextBox txtsCreditSubjectCode1;
		protected System.Web.UI.WebControls.Label lblsCreditSubjectCode2;
		protected System.Web.UI.WebControls.TextBox txtsCreditSubjectCode2;
		protected System.Web.UI.WebControls.Label lblsCreditSubjectName1;
		protected System.Web.UI.WebControls.TextBox txtsCreditSubjectName1;
		protected System.Web.UI.WebControls.Label lblsCreditSubjectName2;
		protected System.Web.UI.WebControls.TextBox txtsCreditSubjectName2;
		protected System.Web.UI.WebControls.Label lbldlDebitAmount1;
		protected System.Web.UI.WebControls.TextBox txtdlDebitAmount1;
		protected System.Web.UI.WebControls.Label lbldlDebitAmount2;
		protected System.Web.UI.WebControls.TextBox txtdlDebitAmount2;
		protected System.Web.UI.WebControls.Label lblsDebitProductCode1;
		protected System.Web.UI.WebControls.TextBox txtsDebitProductCode1;
		protected System.Web.UI.WebControls.Label lblsDebitProductCode12;
		protected System.Web.UI.WebControls.TextBox txtsDebitProductCode12;
		protected System.Web.UI.WebControls.Label lblsDebitProductCode2;
		protected System.Web.UI.WebControls.TextBox txtsDebitProductCode2;
		protected System.Web.UI.WebControls.Label lblsDebitProductCode22;
		protected System.Web.UI.WebControls.TextBox txtsDebitProductCode22;
		protected System.Web.UI.WebControls.Label lblsDebitProductName1;
		protected System.Web.UI.WebControls.TextBox txtsDebitProductName1;
		protected System.Web.UI.WebControls.Label lblsDebitProductName12;
		protected System.Web.UI.WebControls.TextBox txtsDebitProductName12;
		protected System.Web.UI.WebControls.Label lblsDebitProductName2;
		protected System.Web.UI.WebControls.TextBox txtsDebitProductName2;
		protected System.Web.UI.WebControls.Label lblsDebitProductName22;
		protected System.Web.UI.WebControls.TextBox txtsDebitProductName22;
		protected System.Web.UI.WebControls.Label lblsDebitProductTypeName1;
		protected System.Web.UI.WebControls.TextBox txtsDebitProductTypeName1;
		protected System.Web.UI.WebControls.Label lblsDebitProductTypeName12;
		protected System.Web.UI.WebControls.TextBox txtsDebitProductTypeName12;
		protected System.Web.UI.WebControls.Label lblsDebitProductTypeName2;
		protected System.Web.UI.WebControls.TextBox txtsDebitProductTypeName2;
		protected System.Web.UI.WebControls.Label lblsDebitProductTypeName22;
		protected System.Web.UI.WebControls.TextBox txtsDebitProductTypeName22;
		protected System.Web.UI.WebControls.Label lblsDebitSubjectCode1;
		protected System.Web.UI.WebControls.TextBox txtsDebitSubjectCode1;
		protected System.Web.UI.WebControls.Label lblsDebitSubjectCode2;
		protected System.Web.UI.WebControls.TextBox txtsDebitSubjectCode2;
		protected System.Web.UI.WebControls.Label lblsDebitSubjectName1;
		protected System.Web.UI.WebControls.TextBox txtsDebitSubjectName1;
		protected System.Web.UI.WebControls.Label lblsDebitSubjectName2;
		protected System.Web.UI.WebControls.TextBox txtsDebitSubjectName2;
		protected System.Web.UI.WebControls.Label lblsDocket;
		protected System.Web.UI.WebControls.TextBox txtsDocket;
		protected System.Web.UI.WebControls.Label lblnExchangeProductID;
		protected System.Web.UI.WebControls.TextBox txtnExchangeProductID;
		protected System.Web.UI.WebControls.Label lblsFixedCurrencySystemCode;
		protected System.Web.UI.WebControls.TextBox txtsFixedCurrencySystemCode;
		protected System.Web.UI.WebControls.Label lblnHistoryStatus;
		protected System.Web.UI.WebControls.TextBox txtnHistoryStatus;
		protected System.Web.UI.WebControls.Label lbldlInExchangeRate;
		protected System.Web.UI.WebControls.TextBox txtdlInExchangeRate;
		protected System.Web.UI.WebControls.Label lbldlLateFee;
		protected System.Web.UI.WebControls.TextBox txtdlLateFee;
		protected System.Web.UI.WebControls.Label lbldlOutExchangeRate;
		protected System.Web.UI.WebControls.TextBox txtdlOutExchangeRate;
		protected System.Web.UI.WebControls.Label lblnOutputStatus;
		protected System.Web.UI.WebControls.TextBox txtnOutputStatus;
		protected System.Web.UI.WebControls.Label lblsPayedCurrencySystemCode;
		protected System.Web.UI.WebControls.TextBox txtsPayedCurrencySystemCode;
		protected System.Web.UI.WebControls.Label lblnPayedMannerID;
		protected System.Web.UI.WebControls.TextBox txtnPayedMannerID;
		protected System.Web.UI.WebControls.Label lblsPayedMannerName;
		protected System.Web.UI.WebControls.TextBox txtsPayedMannerName;
		protected System.Web.UI.WebControls.Label lblnPaymentID;
		protected System.Web.UI.WebControls.TextBox txtnPaymentID;
		protected System.Web.UI.WebControls.Label lbldlPosFee;
		protected System.Web.UI.WebControls.TextBox txtdlPosFee;
		protected System.Web.UI.WebControls.Label lblnProcessID;
		protected System.Web.UI.WebControls.TextBox txtnProcessID;
		protected System.Web.UI.WebControls.Label lblsProcessName;
		protected System.Web.UI.WebControls.TextBox txtsProcessName;
		protected System.Web.UI.WebControls.Label lblnProductID;
		protected System.Web.UI.WebControls.TextBox txtnProductID;
		protected System.Web.UI.WebControls.Label lblsProductName;
		protected System.Web.UI.WebControls.TextBox txtsProductName;
		protected System.Web.UI.WebControls.Label lblnProductType;
		protected System.Web.UI.WebControls.TextBox txtnProductType;
		protected System.Web.UI.WebControls.Label lblnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.Label lblsProjectName;
		protected System.Web.UI.WebControls.TextBox txtsProjectName;
		protected System.Web.UI.WebControls.Label lblsReceiptCode;
		protected System.Web.UI.WebControls.TextBox txtsReceiptCode;
		protected System.Web.UI.WebControls.Label lbldtReceiptDate;
		protected System.Web.UI.WebControls.TextBox txtdtReceiptDate;
		protected System.Web.UI.WebControls.Label lblnReceiptID;
		protected System.Web.UI.WebControls.TextBox txtnReceiptID;
		protected System.Web.UI.WebControls.Label lbldtStatusUpdateDate;
		protected System.Web.UI.WebControls.TextBox txtdtStatusUpdateDate;
		protected System.Web.UI.WebControls.Label lblnUserID;
		protected System.Web.UI.WebControls.TextBox txtnUserID;
		protected System.Web.UI.WebControls.Label lblsUserName;
		protected System.Web.UI.WebControls.TextBox txtsUserName;
		protected System.Web.UI.WebControls.Label lblsVoucherWord;
		protected System.Web.UI.WebControls.TextBox txtsVoucherWord;
		/// <summary>
		/// Detail view shown in place of pnlMain while one payment's fields are displayed or
		/// edited; dgdPayment_SelectedIndexChanged and ibtCancel_Click swap the two panels.
		/// </summary>
		protected System.Web.UI.WebControls.Panel pnlPaymentView;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtFill;
		protected System.Web.UI.WebControls.Panel pnlMain;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.Label lblCompany;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// The company ID comes from the session first, then from the request parameters,
				// and falls back to 1 when neither is set; only the first visit fills it, and
				// later postbacks reuse the text box.
				if (Session["nCompanyID"] != null)
				{
					txtnCompanyID.Text = Session["nCompanyID"].ToString();
				}
				else if (Request.Params["nCompanyID"] != null)
				{
					txtnCompanyID.Text = Request.Params["nCompanyID"].ToString();
				}
				else
				{
					txtnCompanyID.Text = "1";
				}

				CompaniesDB myCompanies = new CompaniesDB();
				// Looks up the company name for the header label; int.Parse throws if the session
				// or request value is not an integer.
				CompaniesDetail myCompaniesDetail = myCompanies.GetCompaniesInfo(int.Parse(txtnCompanyID.Text));
				lblCompany.Text = myCompaniesDetail.sCompanyName;

				int intCompanyID = int.Parse(txtnCompanyID.Text);

				// Pay types are loaded before the payment query because PaymentBind reads
				// ddlPayType's selection.
				this.initPayType();
				
				string[] strFieldName1 = new string[2];
				string strFieldValueOperate1 = "";
				string strFieldValue1 = "";
				//'ddlProject
				strFieldName1[0] = "nProjectID";
				strFieldName1[1] = "sProjectName";
				strFieldValueOperate1 = "nCompanyID";
				// strFieldName lists the columns to fetch, strFieldValueOperate names the filter
				// column and strFieldValue carries the operator with the value, so company 7 gives
				// the filter nCompanyID with ' = 7'.
				strFieldValue1 = " = " + intCompanyID.ToString();
				RealtyProjectsDB realtyprojInfo = new RealtyProjectsDB();
				RealtyProjectsDetail[] realtyprojdetail = realtyprojInfo.GetRealtyProjectsInfo(strFieldName1,strFieldValueOperate1,strFieldValue1);
				// The detail array is turned into a DataTable so it can be data-bound; the project
				// list gets no catch-all row, so the first project is selected whenever any exist.
				DataTable pjdtInfo = ArraryToDataTable.rConvertArraryToDataTable(realtyprojdetail,typeof(RealtyProjectsDetail));
                                
				this.ddlProject.DataSource = pjdtInfo;
				this.ddlProject.DataValueField = "nProjectID";
				this.ddlProject.DataTextField = "sProjectName";
				this.ddlProject.DataBind();

				// Order matters here: ProjectBind fills regions for the selected project,
				// RegionBind then fills buildings for the selected region, and PaymentBind reads
				// every list, so each call must follow the one above it.
				this.ProjectBind();
				this.RegionBind();
				this.PaymentBind();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are wired in InitializeComponent before the base OnInit runs, and the base
			// page's own initialisation call comes last, once the controls exist.
			base.OnInit(e);
			this.CALDETEC_PageInit(this); //对页面Page的基本控件进行初始化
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
			this.ibtAutoChenck.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAutoChenck_Click);
			this.ibtBatchCheck.Click += new System.Web.UI.ImageClickEventHandler(this.ibtBatchCheck_Click);
			this.ibtCancelCheck.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelCheck_Click);
			this.ibtFill.Click += new System.Web.UI.ImageClickEventHandler(this.ibtFill_Click);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Changing the project rebuilds regions and periods, then buildings for the newly selected
		/// region; the payment grid keeps its old rows until ibtEnter_Click or another handler
		/// calls PaymentBind.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//'根据项目所选项，获取园区和楼宇分期
			//'从数据库中读取数据

			this.ProjectBind();

			//'园区

			this.RegionBind();
		}

		/// <summary>
		/// Refills the region and period lists for the selected project and resets building, unit,
		/// floor and house to a lone '所有' entry with value -1. For project -1 no query runs, and
		/// region and period also get just that entry.
		/// </summary>
		private void ProjectBind()
		{
			int intProjectID = int.Parse(ddlProject.SelectedItem.Value);
			if (intProjectID != -1)
			{
				string[] strFieldName = new string[2];
				string strFieldValueOperate = "";
				string strFieldValue = "";
				strFieldName[0] = "nRegionID";
				strFieldName[1] = "sRegionName";
				strFieldValueOperate = "nProjectID";
				strFieldValue = " = " + intProjectID.ToString();
				BuildingRegionsDB buildingRegionsInfo = new BuildingRegionsDB();
				BuildingRegionsDetail[] buiding = buildingRegionsInfo.GetBuildingRegionsInfo(strFieldName,strFieldValueOperate,strFieldValue);        
				DataTable buildingRegionData = ArraryToDataTable.rConvertArraryToDataTable(buiding,typeof(BuildingRegionsDetail));

				this.ddlRegion.DataSource = buildingRegionData;
				this.ddlRegion.DataValueField = "nRegionID";
				this.ddlRegion.DataTextField = "sRegionName";
				this.ddlRegion.DataBind();

				//楼宇分期
				strFieldName = new string[2];
				strFieldValueOperate = "";
				strFieldValue = "";
				strFieldName[0] = "nID" ;
				strFieldName[1] = "sPeriodName" ;
				strFieldValueOperate = "nProjectID";
				strFieldValue = " = " + intProjectID.ToString();
				ProjectPeriodsDB projectPeriodsInfo = new ProjectPeriodsDB();
				ProjectPeriodsDetail[] projPeriodDetail = projectPeriodsInfo.GetProjectPeriodsInfo(strFieldName,strFieldValueOperate,strFieldValue);
				// The region table variable is reused for the period rows; ddlRegion was already
				// bound from the earlier table object, so reassigning the variable leaves its
				// items unchanged.
				buildingRegionData = ArraryToDataTable.rConvertArraryToDataTable(projPeriodDetail,typeof(ProjectPeriodsDetail));
				this.ddlPeriod.DataSource = buildingRegionData;
				this.ddlPeriod.DataValueField  = "nID";
				this.ddlPeriod.DataTextField = "sPeriodName";
                                
				// The -1 row is inserted at index 0 after DataSource is set but before DataBind,
				// so it still appears first; the region list above gets no such row.
				DataRow dr = buildingRegionData.NewRow();
				dr["nID"] = "-1";
				dr["sPeriodName"] = "所有";
				buildingRegionData.Rows.InsertAt(dr,0);

				this.ddlPeriod.DataBind();
			}
			else
			{
				this.ddlPeriod.Items.Clear();
				this.ddlPeriod.Items.Add("所有");
				this.ddlPeriod.Items[0].Value = "-1";
				this.ddlRegion.Items.Clear();
				this.ddlRegion.Items.Add("所有");
				this.ddlRegion.Items[0].Value = "-1";
			}

			// Everything below the region level is cleared on every project change, whether or not
			// the project is -1, so buildings from the previous project never remain.
			this.ddlBuilding.Items.Clear();
			this.ddlBuilding.Items.Add("所有");
			this.ddlBuilding.Items[0].Value = "-1";

			this.ddlUnit.Items.Clear();
			this.ddlUnit.Items.Add("所有");
			this.ddlUnit.Items[0].Value = "-1";

			this.ddlFloor.Items.Clear();
			this.ddlFloor.Items.Add("所有");
			this.ddlFloor.Items[0].Value = "-1";

			this.ddlHouse.Items.Clear();
			this.ddlHouse.Items.Add("所有");
			this.ddlHouse.Items[0].Value = "-1";
		}

		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.RegionBind();
		}

		/// <summary>
		/// Refills buildings for the selected region with a leading -1 entry and resets unit, floor
		/// and house; region -1 skips the query and leaves only the catch-all building.
		/// </summary>
		private void RegionBind()
		{
			//'根据园区所选项，获取楼宇
			//'从数据库中读取数据

			int intRegionID = int.Parse(ddlRegion.SelectedItem.Value) ;
			if (intRegionID != -1)
			{
				string[] strFieldName = new string[2];
				string strFieldValueOperate = "";
				string strFieldValue = "";
				strFieldName[0] = "nBuildingID";
				strFieldName[1] = "sBuildingName";
				strFieldValueOperate = "nRegionID";
				strFieldValue = " = " + intRegionID.ToString();
				BuildingsDB buildingsDB = new BuildingsDB();
				BuildingsDetail[] building = buildingsDB.GetBuildingsInfo(strFieldName,strFieldValueOperate,strFieldValue);         
				DataTable BuildingData = ArraryToDataTable.rConvertArraryToDataTable(building,typeof(BuildingsDetail));

				this.ddlBuilding.DataSource = BuildingData;
				this.ddlBuilding.DataValueField  = "nBuildingID";
				this.ddlBuilding.DataTextField = "sBuildingName";
				DataRow dr = BuildingData.NewRow();
				dr["nBuildingID"] = "-1";
				dr["sBuildingName"] = "所有";
				BuildingData.Rows.InsertAt(dr,0);

				this.ddlBuilding.DataBind();
			}
			else
			{
				this.ddlBuilding.Items.Clear();
				this.ddlBuilding.Items.Add("所有");
				this.ddlBuilding.Items[0].Value = "-1";
			}

			this.ddlUnit.Items.Clear();
			this.ddlUnit.Items.Add("所有");
			this.ddlUnit.Items[0].Value = "-1";

			this.ddlFloor.Items.Clear();
			this.ddlFloor.Items.Add("所有");
			this.ddlFloor.Items[0].Value = "-1";

			this.ddlHouse.Items.Clear();
			this.ddlHouse.Items.Add("所有");
			this.ddlHouse.Items[0].Value = "-1";
		}

		private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Floors and units come from the selected building; value -1 skips both queries and
			// resets both lists to the catch-all entry.
			int intBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
			if (intBuildingID !=-1)
			{
				//'楼层
				//'从数据库中读取数据
				BuildingsDB buildWay2 = new BuildingsDB();
				FloorDetail[] floorInfo = buildWay2.GetBuildingFloor(intBuildingID);
				DataTable floorData = ArraryToDataTable.rConvertArraryToDataTable(floorInfo,typeof(FloorDetail));

				this.ddlFloor.DataSource = floorData;
				this.ddlFloor.DataValueField  = "nFloorNo";
				this.ddlFloor.DataTextField = "sFloorName";
				DataRow dr = floorData.NewRow();
				dr["nFloorNo"] = "-1";
				dr["sFloorName"] = "所有";
				floorData.Rows.InsertAt(dr,0);
				this.ddlFloor.DataBind();

				//'单元
				//'从数据库中读取数据
				UnitDetail[] UnitInfo = buildWay2.GetBuildingUnit(intBuildingID);
				// GetBuildingUnit may return null; in that case the unit list is left exactly as
				// it was, and only a non-null array is bound with a leading -1 entry.
				switch (UnitInfo  == null)
				{
					case true:
						break;
					default:
						DataTable UnitData = ArraryToDataTable.rConvertArraryToDataTable(UnitInfo,typeof(UnitDetail));
						this.ddlUnit.DataSource = UnitData;
						this.ddlUnit.DataValueField  = "nUnitSN";
						this.ddlUnit.DataTextField = "sUnitName";
						dr = UnitData.NewRow();
						dr["nUnitSN"] = "-1";
						dr["sUnitName"] = "所有";
						UnitData.Rows.InsertAt(dr,0);
						this.ddlUnit.DataBind();
						break;
				}
			}
			else
			{
				this.ddlFloor.Items.Clear();
				this.ddlFloor.Items.Add("所有");
				this.ddlFloor.Items[0].Value = "-1";
				this.ddlUnit.Items.Clear();
				this.ddlUnit.Items.Add("所有");
				this.ddlUnit.Items[0].Value = "-1";
			}

			// Houses are always reset here and are listed again only once a floor or unit is
			// picked, through HouseList.
			ddlHouse.Items.Clear() ;
			ddlHouse.Items.Add("所有") ;
			ddlHouse.Items[0].Value = "-1" ;
		}

		/// <summary>
		/// Unit and floor changes both rebuild the house list from the building, unit and floor
		/// selections together.
		/// </summary>
		private void ddlUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			HouseList();
		}

		/// <summary>
		/// Same path as a unit change, so the order in which floor and unit are picked does not
		/// matter.
		/// </summary>
		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			HouseList();
		}

		#region HouseList()
		//'功能描述：根据楼宇、楼层所选项，生成房号；
		//'从数据库中读取数据
		//'参数列表：
		//'参数意义
		//'输入参数：无
		//'输出参数：无
		//'返回值：    无

		private void HouseList()
		{
			//'获得所选楼宇序号

			int intBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);

			//'获得所选单元序号

			int intUnitSN = -1;
			// The switch copies the value only when it differs from -1, so intUnitSN always ends
			// equal to the selected value; the floor switch below behaves the same way.
			switch (int.Parse(ddlUnit.SelectedItem.Value) == -1)
			{
				case false:
					intUnitSN = int.Parse(ddlUnit.SelectedItem.Value);
					break;
			}
			//'获得所选楼层

			int intFloorNo = -1;
			switch (int.Parse(ddlFloor.SelectedItem.Value) == -1)
			{
				case false:
					intFloorNo = int.Parse(ddlFloor.SelectedItem.Value);
					break;
			}

			HousesDB houseInfo = new HousesDB();
			// Catch-all values reach the query as -1: building 5, unit '所有' and floor 3 call
			// GetHousesInfo(5, 3, -1).
			HousesDetail[] housedetail = houseInfo.GetHousesInfo(intBuildingID,intFloorNo,intUnitSN);
			DataTable houseData = ArraryToDataTable.rConvertArraryToDataTable(housedetail,typeof(HousesDetail));

			this.ddlHouse.DataSource = houseData;
			this.ddlHouse.DataValueField  = "nHouseID";
			this.ddlHouse.DataTextField = "sHouseNo";
			// The house list is bound without a catch-all row, unlike the other lists on this
			// page.
			this.ddlHouse.DataBind();
		}
		#endregion

		#region initPayType
		//'功能描述：初始化交款方式列表
		//'参数列表：
		//'参数意义
		//'输入参数：无
		//'输出参数：无
		//'返回值：    无
		private void initPayType()
		{
			//'从数据库中读取数据

			string[] strFieldName = new string[2];
			// Two parallel condition arrays are passed together: the company from txtnCompanyID
			// and nPayedMannerStatus equal to 1, so for company 3 the values are '=3' and '= 1'.
			string[] strFieldValueOperate = new string[2];
			string[] strFieldValue = new string[2];

			strFieldName[0]="nPayedMannerID";
			strFieldName[1]="sPayedMannerName";
			strFieldValueOperate[0]="nCompanyID";
			strFieldValueOperate[1]="nPayedMannerStatus";
			strFieldValue[0]= "=" + txtnCompanyID.Text;
			strFieldValue[1]= "= 1";
			PayedMannersDB PayedMannerInfo = new PayedMannersDB();
			PayedMannersDetail[] PayedMannerdetail = PayedMannerInfo.GetPayedMannersInfo(strFieldName,strFieldValueOperate,strFieldValue);
			DataTable PayedMannerData = ArraryToDataTable.rConvertArraryToDataTable(PayedMannerdetail,typeof(PayedMannersDetail));
	
			this.ddlPayType.DataSource = PayedMannerData;
			this.ddlPayType.DataValueField = "nPayedMannerID";
			this.ddlPayType.DataTextField = "sPayedMannerName";

			// The -1 row goes in at index 0 before DataBind, so the catch-all pay type is the
			// default selection on first load.
			DataRow dr = PayedMannerData.NewRow();
			dr["nPayedMannerID"] = "-1";
			dr["sPayedMannerName"] = "所有";
			PayedMannerData.Rows.InsertAt(dr,0);
			//'增加"所有"作为第一行
			this.ddlPayType.DataBind();
		}
		#endregion

		#region PaymentBind()
		//'功能描述：绑定交款记录
		//'参数列表：
		//'参数意义
		//'输入参数：无
		//'输出参数：无
		//'返回值：    无
		private void PaymentBind()
		{
			// Collects the filter values from the lists, queries payments, adds display columns,
			// corrects paging and selection, and decides which audit buttons can be used.
			ProductBaseDetail Mybase = new ProductBaseDetail();
			
			// Assignments run in order and stop at the first list without a parsable selection;
			// fields already set keep their values and the rest keep whatever a new
			// ProductBaseDetail holds.
			try
			{
				Mybase.nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
				Mybase.nBuildingRegionID = int.Parse(this.ddlRegion.SelectedItem.Value);
				Mybase.nBuildingID = int.Parse(this.ddlBuilding.SelectedItem.Value);
				Mybase.nFloorNo = int.Parse(this.ddlFloor.SelectedItem.Value);
				Mybase.nBuildingUnitID = int.Parse(this.ddlUnit.SelectedItem.Value);
				Mybase.nProductType = int.Parse(this.ddlProductType.SelectedItem.Value);
			}
			catch{}

			// Pay type and audit status both fall back to 0 when their selection cannot be read,
			// so a missing audit choice gives the check-only toolbar.
			int intPayedMannerID = 0;
			try
			{
				intPayedMannerID = int.Parse(this.ddlPayType.SelectedItem.Value);
			}
			catch {}

			int auditStatus = 0;
			try
			{
				auditStatus = int.Parse(this.rdoAuditStatus.SelectedItem.Value);
			}
			catch{}

			string strCustomerName = this.txtsCustomerName.Text;

			// The process-type list and the operate-type condition are fixed strings passed
			// unchanged to rGetPaymentsInfo, and both date arguments are 1900-1-1, the same
			// placeholder date the cancel-audit handler stores.
			string strProcessTypes = "0,2,3";
			string strOperateType = "not in (0,9)";
			PaymentsDB SearchDB = new PaymentsDB();
			PaymentsDetail[] paymentdetail;
			paymentdetail = SearchDB.rGetPaymentsInfo(Mybase,intPayedMannerID,strProcessTypes,strOperateType,auditStatus,strCustomerName,DateTime.Parse("1900-1-1"),DateTime.Parse("1900-1-1"));
			// DataSource is assigned before the extra columns are added; the order is harmless
			// because binding happens only at DataBind below, after the columns and their values
			// exist.
			DataTable PaymentData = ArraryToDataTable.rConvertArraryToDataTable(paymentdetail,typeof(PaymentsDetail));
			this.dgdPayment.DataSource = PaymentData;

			//增加表列
			PaymentData.Columns.Add("交款名称",typeof(string)).DefaultValue = "";
			PaymentData.Columns.Add("款项类型",typeof(string)).DefaultValue = "";
			PaymentData.Columns.Add("应交日期",typeof(string)).DefaultValue = "";
			// Four columns exist only for display: 交款名称 keeps its empty default, and 序号 is
			// renumbered from 1 in the loop below.
			PaymentData.Columns.Add("序号",typeof(int)).DefaultValue = 1 ;

			int i = 1;

			ProcessDB myProcess;
			ProcessEntryDetail entrydetail;
			foreach(DataRow dr in PaymentData.Rows)
			{
				// 序号 numbers rows across the whole result rather than per page, so with page size
				// 10 the second row on page 2 shows 12.
				dr["序号"] = i++;
				try
				{
					myProcess = new ProcessDB();
                    // One ProcessDB lookup per row fills the payment-type name and due date. Any
                    // exception, including a non-numeric nProcessID, leaves the type empty and the
                    // due date null, and the bind continues.
                    entrydetail = myProcess.GetSaleProcessesInfo(int.Parse(dr["nProcessID"].ToString()));
					dr["款项类型"] = entrydetail.sPaymentTypeName;
					dr["应交日期"] = entrydetail.dtFinishTimeLimit.ToShortDateString();
				}
				catch
				{
					dr["款项类型"] = "";
					dr["应交日期"] = null;
				}
			}

			//'总记录数
			int count = PaymentData.Rows.Count ;
			// Page count is a ceiling division: 25 rows at 10 per page leave remainder 5 and give
			// 3 pages, while 20 rows give exactly 2.
			int pageCount;
			int pageSize = this.dgdPayment.PageSize ;//'每页显示记录数
			if (count % pageSize == 0)
			{
				pageCount = count / pageSize;
			}
			else
			{
				pageCount = count / pageSize + 1;
			}

			// A page index left over from a larger earlier result is reset to 0, because DataGrid
			// throws when bound with an index at or past the page count. With 3 pages index 3
			// resets, and with no rows pageCount is 0, so any index resets.
			if (pageCount <= dgdPayment.CurrentPageIndex || dgdPayment.CurrentPageIndex < 0)
			{
				this.dgdPayment.CurrentPageIndex = 0 ;
			}
			
			this.dgdPayment.DataBind();
 
			// After binding, the selection moves to the first row when none is set or it points
			// past the rows now on the page, so PaymentDisplay and the save handlers have a row to
			// read.
			if (dgdPayment.SelectedIndex == -1 || dgdPayment.SelectedIndex >= dgdPayment.Items.Count)
			{
				dgdPayment.SelectedIndex = 0;
			}

			//'设置按钮显示
			if (auditStatus == 0)
			{
				// Status 0 enables only the check button, and other statuses enable only
				// cancel-audit. Batch audit is always disabled here and is turned on only by a
				// clean ibtAutoChenck_Click, so any rebind or page change hides it again.
				this.ibtAutoChenck.Visible = true;
				this.imgAutoChenck.Visible = false;
				this.ibtBatchCheck.Visible = false;
				this.imgBatchCheck.Visible = true;
				this.ibtCancelCheck.Visible = false;
				this.imgCancelCheck.Visible = true;
			}
			else
			{
				this.ibtAutoChenck.Visible = false;
				this.imgAutoChenck.Visible = true;
				this.ibtBatchCheck.Visible = false;
				this.imgBatchCheck.Visible = true;
				this.ibtCancelCheck.Visible = true;
				this.imgCancelCheck.Visible = false;
			}
			// An empty grid disables all three actions regardless of the status filter, since
			// there are no rows to act on.
			if (dgdPayment.Items.Count == 0)
			{
				this.ibtAutoChenck.Visible = false;
				this.imgAutoChenck.Visible = true;
				this.ibtBatchCheck.Visible = false;
				this.imgBatchCheck.Visible = true;
				this.ibtCancelCheck.Visible = false;
				this.imgCancelCheck.Visible = true;
			}

		}
		#endregion

		#region ibtEnter_Click
		/// <summary>
		/// Rebinds with the current filters; the drop-down changes alone never refresh the grid.
		/// </summary>
		private void ibtEnter_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//'交款记录绑定
			this.PaymentBind() ;
		}
		#endregion

		#region ibtAutoChenck_Click
		//'功能描述：手动校验
		//'参数列表：
		//'参数意义
		//'输入参数：无
		//'输出参数：无
		//'返回值：    无

		private void ibtAutoChenck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// IsValidate records whether any row was checked and IsError whether any rule failed;
			// together they choose among the three outcomes after the loop.
			bool IsError = false;
			bool IsValidate = false;
			int intiPaymentID = 0 ;
			string strPaymentIndex = "";
			string sErrorMessage = "";
			PaymentsDetail myPaymentDetail = new PaymentsDetail();
			
			this.lstErrorMessage.Items.Clear();

			//'校验所选记录的借贷科目和金额
			foreach (DataGridItem item in dgdPayment.Items)
			{
				if (((CheckBox)item.Cells[0].FindControl("chkData")).Checked)
				{
					// The payment is reloaded from the database by the ID in cell 0, so the rules
					// test stored values, not grid text; cell 2 only supplies the row number for
					// messages.
					intiPaymentID = int.Parse(item.Cells[0].Text);
					strPaymentIndex = item.Cells[2].Text;
					PaymentsDB myPaymentDB = new PaymentsDB();
					myPaymentDetail = myPaymentDB.GetPaymentsInfo(intiPaymentID);
				
					// Each rule adds its own message and none stops the loop, so one row can
					// report several failures and every checked row is examined.
					if(myPaymentDetail.sDebitSubjectCode1=="")
					{
						IsError=true;
						sErrorMessage = "第" + strPaymentIndex + "条记录无借方科目代码";
						lstErrorMessage.Items.Add(sErrorMessage);
					}

					if(myPaymentDetail.sDebitSubjectName1=="")
					{
						IsError=true;
						sErrorMessage = "第" + strPaymentIndex + "条记录无借方科目名称";
						lstErrorMessage.Items.Add(sErrorMessage);
					}

					if(myPaymentDetail.dlDebitAmount1 == 0)
					{
						IsError=true;
						sErrorMessage = "第" + strPaymentIndex + "条记录借方金额为0";
						lstErrorMessage.Items.Add(sErrorMessage);
					}

					if(myPaymentDetail.sCreditSubjectCode1=="")
					{
						IsError=true;
						sErrorMessage = "第" + strPaymentIndex + "条记录无贷方科目代码";
						lstErrorMessage.Items.Add(sErrorMessage);
					}

					if(myPaymentDetail.sCreditSubjectName1=="")
					{
						IsError=true;
						sErrorMessage = "第" + strPaymentIndex + "条记录无贷方科目名称";
						lstErrorMessage.Items.Add(sErrorMessage);
					}

					if(myPaymentDetail.dlCreditAmount1 == 0)
					{
						IsError=true;
						sErrorMessage = "第" + strPaymentIndex + "条记录贷方金额为0";
						lstErrorMessage.Items.Add(sErrorMessage);
					}

					// Debit and credit totals across both lines must match exactly: 100 + 0
					// against 60 + 40 passes, and 100 + 0 against 60 + 30 fails. Only the first
					// line's subjects and amounts are required to be filled.
					if(myPaymentDetail.dlDebitAmount1 + myPaymentDetail.dlDebitAmount2 != myPaymentDetail.dlCreditAmount1 + myPaymentDetail.dlCreditAmount2)
					{
						IsError=true;
						sErrorMessage = "第" + strPaymentIndex + "条记录借贷金额不等";
						lstErrorMessage.Items.Add(sErrorMessage);
					}
					
					// Set for every checked row whether it failed or not, so it means a selection
					// existed, not that the selection passed.
					IsValidate = true;
				}//'end of Checked
			}

			// The batch button is hidden first and shown only on a clean result, so a failed check
			// or an empty selection leaves it disabled.
			ibtBatchCheck.Visible = false;
			imgBatchCheck.Visible = true;
			if(IsValidate == false)
			{
				// Response.Write places the alert script in the output ahead of the rendered page
				// markup.
				Response.Write("<script language= javascript>alert('系统提示：请选择要校验的记录！');</script>");
			}
			else
			{
				if(IsError == false)
				{
					Response.Write("<script language= javascript>alert('系统提示：校验通过！');</script>");
					this.ibtBatchCheck.Visible = true;
					this.imgBatchCheck.Visible = false;
				}
				else
				{
					// On failure the collected messages are shown in the result panel instead of
					// an alert.
					this.pnlValidResult.Visible = true;
				}
			}
		}
		#endregion

		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlValidResult.Visible = false ;
		}

		private void dgdPayment_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored first because PaymentBind binds the grid at whatever
			// CurrentPageIndex holds and resets it to 0 only when it is past the last page.
			dgdPayment.CurrentPageIndex = e.NewPageIndex ;
			PaymentBind() ;
		}

		#region ibtBatchCheck_Click()
		//'功能描述：批量审核
		//'参数列表：
		//'参数意义
		//'输入参数：无
		//'输出参数：无
		//'返回值：    无

		private void ibtBatchCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//'设置核对记录的审核状态并保存到数据库

			foreach (DataGridItem item in dgdPayment.Items)
			{
				// Acts on whichever rows are checked at the time of this click and does not rerun
				// the checks from ibtAutoChenck_Click.
				if (((CheckBox)item.Cells[0].FindControl("chkData")).Checked)
				{
					//'缴款ID
					
					int intiPaymentID = int.Parse(item.Cells[0].Text);
					PaymentsDB myPaymentDB = new PaymentsDB();
					PaymentsDetail myPaymentDetail = myPaymentDB.GetPaymentsInfo( intiPaymentID);
					// rOperatorDetail comes from the page base; its user name becomes the auditor,
					// and the same object is passed to nUpdatePayments.
					OperatorDetail myOperator = rOperatorDetail;

					//'设置审核记录
					myPaymentDetail.dtAuditDate = System.DateTime.Today;
					myPaymentDetail.sAuditMan = myOperator.sUserName;
					// Today's date with no time becomes the audit date and status 1 marks the
					// payment audited; ibtCancelCheck_Click reverses exactly these three fields.
					myPaymentDetail.nAuditStatus = 1;
					PaymentMng myPaymentMng = new PaymentMng();
					int upp;
					upp = myPaymentMng.nUpdatePayments(myPaymentDetail,myOperator);
					// A negative return is an error code looked up in ErrorInformationsDB for its
					// description. The loop then stops, so rows before the failing one stay
					// audited and rows after it are left unchanged.
					if (upp < 0)
					{
						ErrorInformationsDB SearchDB = new ErrorInformationsDB();
						ErrorInformationsDetail Error;
						Error = SearchDB.GetErrorInformationsInfo(upp);
						if (Error != null)
						{
							string script = "<script language= javascript>alert('操作数据库错误：" + Error.sErrorDescription + "');</script>";
							Response.Write(script);
						}
						break;
					}
				}
			}

			//'交款记录绑定
			PaymentBind();
		}
		#endregion

		#region ibtCancelCheck_Click()
		//'功能描述：取消审核
		//'参数列表：
		//'参数意义
		//'输入参数：无
		//'输出参数：无
		//'返回值：    无
		private void ibtCancelCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//'设置核对记录的审核状态并保存到数据库

			foreach(DataGridItem item in this.dgdPayment.Items)
			{
				// Same loop as batch audit, but it restores the unaudited state: placeholder date
				// 1900-1-1, an empty auditor and status 0.
				if (((CheckBox)item.Cells[0].FindControl("chkData")).Checked)
				{
					//'缴款ID
					
					int intiPaymentID = int.Parse(item.Cells[0].Text);
					PaymentsDB myPaymentDB = new PaymentsDB();
					PaymentsDetail myPaymentDetail = myPaymentDB.GetPaymentsInfo( intiPaymentID);
					OperatorDetail myOperator = rOperatorDetail;

					//'设置审核记录
					myPaymentDetail.dtAuditDate = DateTime.Parse("1900-1-1");
					// FillInterface blanks a date whose short text reads 1900-1-1, so a cancelled
					// audit shows no audit date.
					myPaymentDetail.sAuditMan = "";
					myPaymentDetail.nAuditStatus = 0;
					PaymentMng myPaymentMng = new PaymentMng();
					int upp;
					upp = myPaymentMng.nUpdatePayments(myPaymentDetail,myOperator);
					// On the first negative result the error description is alerted and the
					// remaining rows are skipped, as in ibtBatchCheck_Click.
					if (upp < 0)
					{
						ErrorInformationsDB SearchDB = new ErrorInformationsDB();
						ErrorInformationsDetail Error;
						Error = SearchDB.GetErrorInformationsInfo(upp);
						if (Error != null)
						{
							string script = "<script language= javascript>alert('操作数据库错误：" + Error.sErrorDescription + "');</script>";
							Response.Write(script);
						}
						break;
					}
				}
			}
			
			//'交款记录绑定
			this.PaymentBind() ;
		}
		#endregion

		/// <summary>
		/// Copies the select-all state to the chkData box of every row on the current page only,
		/// since Items holds just the displayed rows.
		/// </summary>
		private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			bool flag;
			flag = chkSelectAll.Checked;
			for (int i=0;i<dgdPayment.Items.Count;i++)
			{
				((CheckBox) (dgdPayment.Items[i].Cells[1].FindControl("chkData"))).Checked = flag;
			}
		}

		/// <summary>
		/// Selecting a row swaps in the detail panel and loads that row's payment; ibtCancel_Click
		/// swaps back without saving.
		/// </summary>
		private void dgdPayment_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.pnlPaymentView.Visible = true;
			this.pnlMain.Visible = false;
			this.PaymentDisplay() ;
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlPaymentView.Visible = false;
			this.pnlMain.Visible = true;
		}

		#region  PaymentDisplay()
		//'功能描述：缴款信息显示
		//'参数列表：
		//'参数意义
		//'输入参数：无
		//'输出参数：无
		//'返回值：    无
		private void PaymentDisplay()
		{
			// If no row is selected or cell 0 is not a number, the ID stays 0 and payment 0 is
			// loaded and shown.
			int intPaymentID = 0;
			try
			{
				intPaymentID = int.Parse(dgdPayment.SelectedItem.Cells[0].Text);
			}
			catch{}
			this.txtnPaymentID.Text = intPaymentID.ToString();
			PaymentsDB myPaymentsDB = new PaymentsDB();
			PaymentsDetail myPaymentsDetail;
			myPaymentsDetail = myPaymentsDB.GetPaymentsInfo(intPaymentID);
			FillInterface(myPaymentsDetail);
		}

		/// <summary>
		/// Copies every field of the payment into its text box. Placeholder dates are blanked,
		/// audit status becomes one of two display words, and history status is replaced by its
		/// runtime parameter value.
		/// </summary>
		private void FillInterface(PaymentsDetail PmDetail)
		{
			this.txtdtAuditDate.Text = PmDetail.dtAuditDate.ToShortDateString();
			// Blanks the box when the short date text equals '1900-1-1', the placeholder the
			// cancel-audit handler stores; the same check is repeated for the create, receipt and
			// status dates below.
			if(PmDetail.dtAuditDate.ToShortDateString()=="1900-1-1") 
                        	this.txtdtAuditDate.Text ="";
			this.txtsAuditMan.Text = PmDetail.sAuditMan.ToString();
			this.txtsAuditRemark.Text = PmDetail.sAuditRemark.ToString();
			// Status 0 shows 未审核 and every other value shows 已审核; ibtSave_Click never parses this
			// box back.
			if(PmDetail.nAuditStatus == 0)
				this.txtnAuditStatus.Text ="未审核";
			else
				this.txtnAuditStatus.Text = "已审核";
			this.txtnContractID.Text = PmDetail.nContractID.ToString();
			this.txtdlConvertAmount.Text = PmDetail.dlConvertAmount.ToString();
			this.txtdtCreateDate.Text = PmDetail.dtCreateDate.ToShortDateString();
			if(PmDetail.dtCreateDate.ToShortDateString()=="1900-1-1") 
				this.txtdtCreateDate.Text ="";
			this.txtsCreator.Text = PmDetail.sCreator.ToString();
			this.txtdlCreditAmount1.Text = PmDetail.dlCreditAmount1.ToString();
			this.txtdlCreditAmount2.Text = PmDetail.dlCreditAmount2.ToString();
			this.txtsCreditProductCode1.Text = PmDetail.sCreditProductCode1.ToString();
			this.txtsCreditProductCode12.Text = PmDetail.sCreditProductCode12.ToString();
			this.txtsCreditProductCode2.Text = PmDetail.sCreditProductCode2.ToString();
			this.txtsCreditProductCode22.Text = PmDetail.sCreditProductCode22.ToString();
			this.txtsCreditProductName1.Text = PmDetail.sCreditProductName1.ToString();
			this.txtsCreditProductName12.Text = PmDetail.sCreditProductName12.ToString();
			this.txtsCreditProductName2.Text = PmDetail.sCreditProductName2.ToString();
			this.txtsCreditProductName22.Text = PmDetail.sCreditProductName22.ToString();
			this.txtsCreditProductTypeName1.Text = PmDetail.sCreditProductTypeName1.ToString();
			this.txtsCreditProductTypeName12.Text = PmDetail.sCreditProductTypeName12.ToString();
			this.txtsCreditProductTypeName2.Text = PmDetail.sCreditProductTypeName2.ToString();
			this.txtsCreditProductTypeName22.Text = PmDetail.sCreditProductTypeName22.ToString();
			this.txtsCreditSubjectCode1.Text = PmDetail.sCreditSubjectCode1.ToString();
			this.txtsCreditSubjectCode2.Text = PmDetail.sCreditSubjectCode2.ToString();
			this.txtsCreditSubjectName1.Text = PmDetail.sCreditSubjectName1.ToString();
			this.txtsCreditSubjectName2.Text = PmDetail.sCreditSubjectName2.ToString();
			this.txtdlDebitAmount1.Text = PmDetail.dlDebitAmount1.ToString();
			this.txtdlDebitAmount2.Text = PmDetail.dlDebitAmount2.ToString();
			this.txtsDebitProductCode1.Text = PmDetail.sDebitProductCode1.ToString();
			this.txtsDebitProductCode12.Text = PmDetail.sDebitProductCode12.ToString();
			this.txtsDebitProductCode2.Text = PmDetail.sDebitProductCode2.ToString();
			this.txtsDebitProductCode22.Text = PmDetail.sDebitProductCode22.ToString();
			this.txtsDebitProductName1.Text = PmDetail.sDebitProductName1.ToString();
			this.txtsDebitProductName12.Text = PmDetail.sDebitProductName12.ToString();
			this.txtsDebitProductName2.Text = PmDetail.sDebitProductName2.ToString();
			this.txtsDebitProductName22.Text = PmDetail.sDebitProductName22.ToString();
			this.txtsDebitProductTypeName1.Text = PmDetail.sDebitProductTypeName1.ToString();
			this.txtsDebitProductTypeName12.Text = PmDetail.sDebitProductTypeName12.ToString();
			this.txtsDebitProductTypeName2.Text = PmDetail.sDebitProductTypeName2.ToString();
			this.txtsDebitProductTypeName22.Text = PmDetail.sDebitProductTypeName22.ToString();
			this.txtsDebitSubjectCode1.Text = PmDetail.sDebitSubjectCode1.ToString();
			this.txtsDebitSubjectCode2.Text = PmDetail.sDebitSubjectCode2.ToString();
			this.txtsDebitSubjectName1.Text = PmDetail.sDebitSubjectName1.ToString();
			this.txtsDebitSubjectName2.Text = PmDetail.sDebitSubjectName2.ToString();
			this.txtsDocket.Text = PmDetail.sDocket.ToString();
			this.txtnExchangeProductID.Text = PmDetail.nExchangeProductID.ToString();
			this.txtsFixedCurrencySystemCode.Text = PmDetail.sFixedCurrencySystemCode.ToString();

			RunTimeParameterDB SearchDB = new RunTimeParameterDB();
			string[] strFieldName = new string[1];
			strFieldName[0] = "*";
			string[] FieldName = new string[2];
			FieldName[0] = "sParameterName";
			FieldName[1] = "nID";
			string[] FieldValue = new string[2];
			// The lookup selects all columns where the parameter name is 'HistoryStatus' and nID
			// equals the payment's nHistoryStatus, for example '=2' for status 2; the first
			// returned row's sParameterValue is shown.
			FieldValue[0] = "='HistoryStatus'";
			FieldValue[1] = "=" + PmDetail.nHistoryStatus.ToString();
 
			RunTimeParameterDetail[] ParInfo; 
			ParInfo =SearchDB.GetRunTimeParameterInfo(strFieldName,FieldName,FieldValue);
			this.txtnHistoryStatus.Text = ParInfo[0].sParameterValue;

			this.txtdlInExchangeRate.Text = PmDetail.dlInExchangeRate.ToString();
			this.txtdlLateFee.Text = PmDetail.dlLateFee.ToString();
			this.txtdlOutExchangeRate.Text = PmDetail.dlOutExchangeRate.ToString();
			this.txtnOutputStatus.Text = PmDetail.nOutputStatus.ToString();
			this.txtsPayedCurrencySystemCode.Text = PmDetail.sPayedCurrencySystemCode.ToString();
			this.txtnPayedMannerID.Text = PmDetail.nPayedMannerID.ToString();
			this.txtsPayedMannerName.Text = PmDetail.sPayedMannerName.ToString();
			// The payment ID box is overwritten with the ID from the loaded record, replacing
			// whatever the calling handler wrote there.
			this.txtnPaymentID.Text = PmDetail.nPaymentID.ToString();
			this.txtdlPosFee.Text = PmDetail.dlPosFee.ToString();
			this.txtnProcessID.Text = PmDetail.nProcessID.ToString();
			this.txtsProcessName.Text = PmDetail.sProcessName.ToString();
			this.txtnProductID.Text = PmDetail.nProductID.ToString();

			this.txtsProductName.Text = PmDetail.sProductName.ToString();
			this.txtnProductType.Text = PmDetail.nProductType.ToString();
			this.txtnProjectID.Text = PmDetail.nProjectID.ToString();
			this.txtsProjectName.Text = PmDetail.sProjectName.ToString();
			this.txtsReceiptCode.Text = PmDetail.sReceiptCode.ToString();
			this.txtdtReceiptDate.Text = PmDetail.dtReceiptDate.ToShortDateString();
			if(PmDetail.dtReceiptDate.ToShortDateString()=="1900-1-1") 
				this.txtdtReceiptDate.Text ="";
			this.txtnReceiptID.Text = PmDetail.nReceiptID.ToString();
			this.txtdtStatusUpdateDate.Text = PmDetail.dtStatusUpdateDate.ToShortDateString();
			if(PmDetail.dtStatusUpdateDate.ToShortDateString()=="1900-1-1") 
				this.txtdtStatusUpdateDate.Text ="";
			this.txtnUserID.Text = PmDetail.nUserID.ToString();
			this.txtsUserName.Text = PmDetail.sUserName.ToString();
			this.txtsVoucherWord.Text = PmDetail.sVoucherWord.ToString();
		}
		#endregion

		/// <summary>
		/// Loads the selected payment, lets Voucher's AssignPaymentFinancialData supply its
		/// financial data, and only displays the result; the values are stored only if
		/// ibtSave_Click is clicked afterwards.
		/// </summary>
		private void ibtFill_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//'交款单ID

			int intPaymentID = 0;
			try
			{
				// As in PaymentDisplay, a missing or non-numeric selection falls back to payment
				// 0.
				intPaymentID = int.Parse(dgdPayment.SelectedItem.Cells[0].Text);
			}
			catch{}
			this.txtnPaymentID.Text = intPaymentID.ToString();
			PaymentsDB myPaymentsDB = new PaymentsDB();
			PaymentsDetail myPaymentsDetail;
			myPaymentsDetail = myPaymentsDB.GetPaymentsInfo(intPaymentID);
			myPaymentsDetail = new Voucher().AssignPaymentFinancialData(myPaymentsDetail);
			FillInterface(myPaymentsDetail);
		} 

		/// <summary>
		/// Starts from the stored record and overwrites each field that has an edit box, so fields
		/// without a parsed box, such as audit status and history status, keep their stored values.
		/// Values that ibtFill_Click placed in the boxes are saved this way.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//'交款单ID

			int intPaymentID = 0;
			try
			{
				// The payment is chosen by the grid's selected row, not by txtnPaymentID, so the
				// grid selection must still point at the payment being edited.
				intPaymentID = int.Parse(dgdPayment.SelectedItem.Cells[0].Text);
			}
			catch{}
			this.txtnPaymentID.Text = intPaymentID.ToString();
			PaymentsDB myPaymentsDB = new PaymentsDB();
			PaymentsDetail myPaymentsDetail;
			myPaymentsDetail = myPaymentsDB.GetPaymentsInfo(intPaymentID);

			//'审核日期
			if (txtdtAuditDate.Text != "")
			{
				// An empty date box keeps the stored date instead of clearing it, so a blanked
				// 1900-1-1 placeholder survives the save; the other three dates follow the same
				// rule.
				myPaymentsDetail.dtAuditDate = DateTime.Parse(txtdtAuditDate.Text) ;
			}

			//'审核人

			myPaymentsDetail.sAuditMan = txtsAuditMan.Text;

			//'审核意见

			myPaymentsDetail.sAuditRemark = txtsAuditRemark.Text ;

			//'合同ID

			myPaymentsDetail.nContractID = int.Parse(txtnContractID.Text);

			// Numeric boxes go through int.Parse or decimal.Parse, which throw FormatException on
			// empty or non-numeric text, so every numeric box must hold a number before saving.
			myPaymentsDetail.dlConvertAmount = decimal.Parse(txtdlConvertAmount.Text) ;

			//'录入日期
			if (txtdtCreateDate.Text != "")
			{
				myPaymentsDetail.dtCreateDate = DateTime.Parse(txtdtCreateDate.Text);
			}

			//'录入人
			myPaymentsDetail.sCreator = txtsCreator.Text;

			myPaymentsDetail.dlCreditAmount1 = decimal.Parse(txtdlCreditAmount1.Text) ;
			myPaymentsDetail.dlCreditAmount2 = decimal.Parse(txtdlCreditAmount2.Text) ;
			myPaymentsDetail.sCreditProductCode1 = txtsCreditProductCode1.Text ;
			myPaymentsDetail.sCreditProductCode12 = txtsCreditProductCode12.Text ;
			myPaymentsDetail.sCreditProductCode2 = txtsCreditProductCode2.Text ;
			myPaymentsDetail.sCreditProductCode22 = txtsCreditProductCode22.Text ;
			myPaymentsDetail.sCreditProductName1 = txtsCreditProductName1.Text ;
			myPaymentsDetail.sCreditProductName12 = txtsCreditProductName12.Text ;
			myPaymentsDetail.sCreditProductName2 = txtsCreditProductName2.Text ;
			myPaymentsDetail.sCreditProductName22 = txtsCreditProductName22.Text ;
			myPaymentsDetail.sCreditProductTypeName1 = txtsCreditProductTypeName1.Text ;
			myPaymentsDetail.sCreditProductTypeName12 = txtsCreditProductTypeName12.Text ;
			myPaymentsDetail.sCreditProductTypeName2 = txtsCreditProductTypeName2.Text ;
			myPaymentsDetail.sCreditProductTypeName22 = txtsCreditProductTypeName22.Text ;
			myPaymentsDetail.sCreditSubjectCode1 = txtsCreditSubjectCode1.Text ;
			myPaymentsDetail.sCreditSubjectCode2 = txtsCreditSubjectCode2.Text ;
			myPaymentsDetail.sCreditSubjectName1 = txtsCreditSubjectName1.Text ;
			myPaymentsDetail.sCreditSubjectName2 = txtsCreditSubjectName2.Text ;
			myPaymentsDetail.dlDebitAmount1 = decimal.Parse(txtdlDebitAmount1.Text) ;
			myPaymentsDetail.dlDebitAmount2 = decimal.Parse(txtdlDebitAmount2.Text) ;
			myPaymentsDetail.sDebitProductCode1 = txtsDebitProductCode1.Text ;
			myPaymentsDetail.sDebitProductCode12 = txtsDebitProductCode12.Text ;
			myPaymentsDetail.sDebitProductCode2 = txtsDebitProductCode2.Text ;
			myPaymentsDetail.sDebitProductCode22 = txtsDebitProductCode22.Text ;
			myPaymentsDetail.sDebitProductName1 = txtsDebitProductName1.Text ;
			myPaymentsDetail.sDebitProductName12 = txtsDebitProductName12.Text ;
			myPaymentsDetail.sDebitProductName2 = txtsDebitProductName2.Text ;
			myPaymentsDetail.sDebitProductName22 = txtsDebitProductName22.Text ;
			myPaymentsDetail.sDebitProductTypeName1 = txtsDebitProductTypeName1.Text ;
			myPaymentsDetail.sDebitProductTypeName12 = txtsDebitProductTypeName12.Text ;
			myPaymentsDetail.sDebitProductTypeName2 = txtsDebitProductTypeName2.Text ;
			myPaymentsDetail.sDebitProductTypeName22 = txtsDebitProductTypeName22.Text ;
			myPaymentsDetail.sDebitSubjectCode1 = txtsDebitSubjectCode1.Text ;
			myPaymentsDetail.sDebitSubjectCode2 = txtsDebitSubjectCode2.Text ;
			myPaymentsDetail.sDebitSubjectName1 = txtsDebitSubjectName1.Text ;
			myPaymentsDetail.sDebitSubjectName2 = txtsDebitSubjectName2.Text ;

			//'单据号码
			myPaymentsDetail.sDocket = txtsDocket.Text ;

			//'兑换物品ID
			myPaymentsDetail.nExchangeProductID = int.Parse(txtnExchangeProductID.Text) ;

			myPaymentsDetail.sFixedCurrencySystemCode = txtsFixedCurrencySystemCode.Text ;
			myPaymentsDetail.dlInExchangeRate = decimal.Parse(txtdlInExchangeRate.Text) ;

			//'罚金
			myPaymentsDetail.dlLateFee = decimal.Parse(txtdlLateFee.Text);

			myPaymentsDetail.dlOutExchangeRate = decimal.Parse(txtdlOutExchangeRate.Text) ;
			myPaymentsDetail.nOutputStatus = int.Parse(txtnOutputStatus.Text) ;
			myPaymentsDetail.sPayedCurrencySystemCode = txtsPayedCurrencySystemCode.Text ;
			myPaymentsDetail.nPayedMannerID = int.Parse(txtnPayedMannerID.Text) ;
			myPaymentsDetail.sPayedMannerName = txtsPayedMannerName.Text ;
			// nPaymentID is parsed back from the box that was set above from the grid selection,
			// so it matches the record loaded at the start.
			myPaymentsDetail.nPaymentID = int.Parse(txtnPaymentID.Text) ;

			//'POS需要付款的费用
			myPaymentsDetail.dlPosFee = decimal.Parse(txtdlPosFee.Text);

			myPaymentsDetail.nProcessID = int.Parse(txtnProcessID.Text );
			myPaymentsDetail.sProcessName = txtsProcessName.Text ;
			myPaymentsDetail.nProductID = int.Parse(txtnProductID.Text) ;
			myPaymentsDetail.sProductName = txtsProductName.Text ;
			myPaymentsDetail.nProductType = int.Parse(txtnProductType.Text) ;
			myPaymentsDetail.nProjectID = int.Parse(txtnProjectID.Text) ;
			myPaymentsDetail.sProjectName = txtsProjectName.Text ;

			//'收据编码
			myPaymentsDetail.sReceiptCode = txtsReceiptCode.Text ;

			//'收据日期

			if (txtdtReceiptDate.Text != "")
			{
				myPaymentsDetail.dtReceiptDate = DateTime.Parse(txtdtReceiptDate.Text) ;
			}

			//'收据ID

			myPaymentsDetail.nReceiptID = int.Parse(txtnReceiptID.Text) ;

			//'状态变化日期
			if (txtdtStatusUpdateDate.Text != "")
			{
				myPaymentsDetail.dtStatusUpdateDate = DateTime.Parse(txtdtStatusUpdateDate.Text);
			}

			myPaymentsDetail.nUserID = int.Parse(txtnUserID.Text) ;
			myPaymentsDetail.sUserName = txtsUserName.Text ;

			//'凭证字
			myPaymentsDetail.sVoucherWord = txtsVoucherWord.Text ;

			PaymentMng PaymentInfo = new PaymentMng();
			// A negative result is an error code whose description is alerted; on success nothing
			// is shown and the detail panel stays open.
			int i = PaymentInfo.nUpdatePayments(myPaymentsDetail,rOperatorDetail); 
			if (i < 0)
			{
				ErrorInformationsDB SearchDB = new ErrorInformationsDB();
				ErrorInformationsDetail Error;
				Error = SearchDB.GetErrorInformationsInfo(i);
				if (Error != null)
				{
					string script = "<script language= javascript>alert('操作数据库错误：" + Error.sErrorDescription + "');</script>";
					Response.Write(script);
				}
			}
		}
	}
}
