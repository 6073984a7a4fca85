/*
 * Shows one house record of a building in a user control so it can be viewed, added, edited or
 * deleted. DataRefash loads a stored record through HousesDB and fills the text boxes and lookup
 * drop-down lists. NewRecord fills the same controls with defaults and a generated house code.
 * Both write a mode into the hidden txtSaveStatus box, which ButtonSave reads on a later postback
 * to choose InsertHouse or UpdateHouse. The save paths rebuild a HousesDetail from the controls
 * and pass it to HouseMng, together with operator data taken from Session. Afterwards they either
 * reload the form and rebind the parent HouseManage grid, or write a script alert holding the
 * looked-up error text. Each ListAll method must bind its list before the matching
 * DropDownlistSelected method picks an item.
 */
namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common;
	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;
	using CALDETEC.Web.Toolkit;
	using CALDETEC.Common.TypeDef;
	using System.Data.SqlClient;

	/// <summary>
	///		HouseDetail 的摘要说明。
	/// </summary>
	public abstract class UCHouseDetail : System.Web.UI.UserControl
	{
		protected System.Web.UI.UserControl		myUCButtonList;
		protected System.Web.UI.WebControls.Label lblsHouseCode;
		/// <summary>
		/// Holds the house code. NewRecord builds it as region-building-unit-floor plus house
		/// number, and txtsHouseNo_TextChanged splits it on its dashes to rebuild it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsHouseCode;
		protected System.Web.UI.WebControls.Label lblnHouseSN;
		protected System.Web.UI.WebControls.TextBox txtnHouseSN;
		protected System.Web.UI.WebControls.Label lblnUnitSN;
		protected System.Web.UI.WebControls.TextBox txtnUnitSN;
		protected System.Web.UI.WebControls.Label lblnFloorNo;
		protected System.Web.UI.WebControls.TextBox txtnFloorNo;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Label lblnBuilding;
		protected System.Web.UI.WebControls.Label lblBuildingName;
		protected System.Web.UI.WebControls.Label lblnPeriodID;
		/// <summary>
		/// Sale period list. It is bound per project by ListAllPeriod, and its selected value is
		/// parsed into nPeriodID on save.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlPeriNo;
		protected System.Web.UI.WebControls.Label lbldtBeginSaleDate;
		protected System.Web.UI.WebControls.TextBox txtdtBeginSaleDate;
		protected System.Web.UI.WebControls.Label lblsUnitName;
		protected System.Web.UI.WebControls.TextBox txtsUnitName;
		protected System.Web.UI.WebControls.Label lbldlUseArea;
		protected System.Web.UI.WebControls.TextBox txtdlUseArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revUseArea;
		protected System.Web.UI.WebControls.Label lblsFloorName;
		protected System.Web.UI.WebControls.TextBox txtsFloorName;
		protected System.Web.UI.WebControls.Label lbldlGardenArea;
		protected System.Web.UI.WebControls.TextBox txtdlGardenArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revGardenArea;
		protected System.Web.UI.WebControls.Label lblsHouseNo;
		protected System.Web.UI.WebControls.TextBox txtsHouseNo;
		protected System.Web.UI.WebControls.Label lbldlFlatArea;
		protected System.Web.UI.WebControls.TextBox txtdlFlatArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revFlatArea;
		protected System.Web.UI.WebControls.Label lblsContractHouseNo;
		protected System.Web.UI.WebControls.TextBox txtsContractHouseNo;
		protected System.Web.UI.WebControls.Label lbldlPublicArea;
		protected System.Web.UI.WebControls.TextBox txtdlPublicArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revPublicArea;
		protected System.Web.UI.WebControls.Label lblsFaceTo;
		protected System.Web.UI.WebControls.Label lbldlBuildArea;
		protected System.Web.UI.WebControls.TextBox txtdlBuildArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revBuildArea;
		protected System.Web.UI.WebControls.Label lblsStructure;
		protected System.Web.UI.WebControls.DropDownList ddlStructure;
		protected System.Web.UI.WebControls.Label lbldlUnitPrice;
		protected System.Web.UI.WebControls.TextBox txtdlUnitPrice;
		protected System.Web.UI.WebControls.RegularExpressionValidator revdlUnitPrice;
		protected System.Web.UI.WebControls.Label lblsHouseUse;
		protected System.Web.UI.WebControls.Label lblsBuildType;
		protected System.Web.UI.WebControls.DropDownList ddlBuildType;
		protected System.Web.UI.WebControls.Label lblsHouseBuildStructure;
		protected System.Web.UI.WebControls.TextBox txtsHouseBuildStructure;
		protected System.Web.UI.WebControls.Label lblnHouseTypeID;
		protected System.Web.UI.WebControls.DropDownList ddlHouseType;
		protected System.Web.UI.WebControls.Label lblsCurrencySystem;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystem;
		protected System.Web.UI.WebControls.Label lblnSaleStatusID;
		/// <summary>
		/// Holds exactly one item, written by ListAllSaleStatus. The item's value is the sale
		/// status id that InsertHouse parses.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlSaleStatus;
		protected System.Web.UI.WebControls.Label lblnIsBalanced;
		protected System.Web.UI.WebControls.DropDownList ddlIsBalanced;
		protected System.Web.UI.WebControls.Label lbldlTotalPrices;
		protected System.Web.UI.WebControls.Label lblsDevelopCompany;
		protected System.Web.UI.WebControls.TextBox txtsDevelopCompany;
		protected System.Web.UI.WebControls.Label lblsHouseTypePicture;
		protected System.Web.UI.WebControls.TextBox txtsHouseTypePicture;
		protected System.Web.UI.WebControls.Label lblsHouseTypePictureDesc;
		protected System.Web.UI.WebControls.TextBox txtsHouseTypePictureDesc;
		protected System.Web.UI.WebControls.Label lblsStructurePicture;
		protected System.Web.UI.WebControls.TextBox txtsStructurePicture;
		protected System.Web.UI.WebControls.Label lblsEquipment;
		protected System.Web.UI.WebControls.TextBox txtsEquipment;
		protected System.Web.UI.WebControls.Label lblsDescription;
		protected System.Web.UI.WebControls.TextBox txtsDescription;
		/// <summary>
		/// Collects the messages of the regular-expression validators, whose results Page.IsValid
		/// reports in the save paths.
		/// </summary>
		protected System.Web.UI.WebControls.ValidationSummary vdsHouse;
		/// <summary>
		/// Hidden building id. The save and delete paths read it back to rebind the parent grid for
		/// this building.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnBuildingID;
		/// <summary>
		/// Save mode flag. DataRefash writes "Modify" and NewRecord writes "AddNew". ButtonSave
		/// inserts only when it reads "AddNew" and updates on any other text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		/// <summary>
		/// Hidden house id. It is "0" for a new record and the stored id otherwise. UpdateHouse and
		/// Delete parse it with int.Parse, so it must hold an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnHouseID;
		/// <summary>
		/// Hidden company id. It is passed back into DataRefash after a save, so the reload keeps
		/// the same company.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.Label lblFinishBuildArea;
		protected System.Web.UI.WebControls.TextBox txtdlFinishBuildArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator rgvFinishBuildArea;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtdlFinishUseArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator rgvFinishUseArea;
		protected System.Web.UI.WebControls.Label lblFinishPublicArea;
		protected System.Web.UI.WebControls.TextBox txtdlFinishPublicArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator rgvFinishPublicArea;
		/// <summary>
		/// Total price. txtdlBuildArea_TextChanged recomputes it from build area times unit price
		/// when both parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtdlTotalPrices;
		protected System.Web.UI.WebControls.RegularExpressionValidator revTotalPrice;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.RegularExpressionValidator revLimitPrice;
		protected System.Web.UI.WebControls.TextBox txtdlFinishFlatArea;
		protected System.Web.UI.WebControls.Label lbldlFinishGardenArea;
		protected System.Web.UI.WebControls.TextBox txtdlFinishGardenArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revFinishGardenArea;
		protected System.Web.UI.WebControls.Label lbldlBasementArea;
		protected System.Web.UI.WebControls.TextBox txtdlBasementArea;
		protected System.Web.UI.WebControls.Label lbldlFinishBasementArea;
		protected System.Web.UI.WebControls.TextBox txtdlFinishBasementArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revBasementArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revFinishBasementArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revFinishFlatArea;
		protected System.Web.UI.WebControls.Label lbldlFinishFlatArea;
		protected System.Web.UI.WebControls.DropDownList ddlHouseUse;
		protected System.Web.UI.WebControls.DropDownList ddlFaceTo;
		/// <summary>
		/// Lowest price. It maps to dlLowest on load and save, and is locked and unlocked with the
		/// other price boxes.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtLowest;
		protected System.Web.UI.WebControls.TextBox txtsFitmentStandard;
		protected System.Web.UI.WebControls.Label lblsFitmentStandard;
		protected System.Web.UI.WebControls.Label lblDoorNumber;
		protected System.Web.UI.WebControls.TextBox txtsDoorNumber;
		protected System.Web.UI.WebControls.Label lblConstructionAreaUnitPrice;
		protected System.Web.UI.WebControls.TextBox txtConstructionAreaUnitPrice;
		protected System.Web.UI.WebControls.Label lblConstructionArea;
		protected System.Web.UI.WebControls.TextBox txtConstructionArea;
		protected System.Web.UI.WebControls.RegularExpressionValidator revConstructionArea;
		/// <summary>
		/// House style list. Its selected value is parsed without a guard in both save paths, and
		/// its text is stored as sHouseStyle.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlHouseStyle;

		/// <summary>
		/// Hosting page, set in Page_Load. Insert and delete use it to rebind the building's house
		/// grid.
		/// </summary>
		public HouseManage	ParentPage;

		/// <summary>
		/// 页面构建初始页面数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Casts the hosting page. If the control is placed on any page that is not a
			// HouseManage, this throws InvalidCastException on every load.
			this.ParentPage	=(HouseManage)this.Page;
		}
		#region Web Form Designer generated code
		/// <summary>
		/// This call is required by the ASP.NET Web Form Designer.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and TextChanged handlers
			// are attached before the page raises those events.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtdlBuildArea.TextChanged += new System.EventHandler(this.txtdlBuildArea_TextChanged);
			this.txtdlUnitPrice.TextChanged += new System.EventHandler(this.txtdlBuildArea_TextChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 刷新页面数据
		/// </summary>
		/// <param name="nHouseID"></param>
		public void DataRefash(int nHouseID, int nCompanyID)
		{
			// Logs the requested house id at level 3 before the record is read.
			TraceDebug.nWriteLog(3,"项目设置（房间资料页面层）", "DataRefash(int nHouseID,int nCompanyID)", "nHouseID="+nHouseID.ToString());
			// The returned detail is read field by field straight away without a null check, so
			// callers pass the id of a house that exists, such as one taken from the grid or
			// returned by a successful insert.
			HousesDetail	theHousesInfo =new HousesDB().GetHousesInfo(nHouseID);
			TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","DataRefash()*************返回参数",theHousesInfo,typeof(HousesDetail));

			//--------------------------------------初始化下拉菜单
			this.ddlBuildType.SelectedIndex=-1;
			// Every list's selection is cleared first. Later, each DropDownlistSelected method
			// sets Selected on one item without clearing the others, and a DropDownList with two
			// items marked selected throws when it renders.
			this.ddlCurrencySystem.SelectedIndex=-1;
			this.ddlFaceTo.SelectedIndex=-1;
			this.ddlHouseType.SelectedIndex=-1;
			this.ddlHouseUse.SelectedIndex=-1;
			this.ddlIsBalanced.SelectedIndex=-1;
			this.ddlPeriNo.SelectedIndex=-1;
			this.ddlSaleStatus.SelectedIndex=-1;
			this.ddlStructure.SelectedIndex=-1;
			// House style is not rebound here, so the match is made against the items the list
			// already holds. ddlSelected clears the selection again only when it finds a match.
			this.ddlSelected(this.ddlHouseStyle,theHousesInfo.nHouseStyleID.ToString());
			//--------------------------------------与名称相关的初始化数据
			this.lblProjectName.Text		=theHousesInfo.sProjectName;
			// Project and building names are shown as label text only and are never read back on
			// save.
			this.lblBuildingName.Text	=theHousesInfo.sBuildingName;
			//--------------------------------------初始化数据
			this.txtnHouseID.Text				=theHousesInfo.nHouseID.ToString();
			// The company id comes from the caller, not from the stored record.
			this.txtCompanyID.Text			=nCompanyID.ToString();
			this.txtnProjectID.Text			=theHousesInfo.nProjectID.ToString();
			this.txtnBuildingID.Text		=theHousesInfo.nBuildingID.ToString();
			this.txtnFloorNo.Text				=theHousesInfo.nFloorNo.ToString();
			this.txtsFloorName.Text			=theHousesInfo.sFloorName;
			this.txtnHouseSN.Text				=theHousesInfo.nHouseSN.ToString();
			this.txtsHouseNo.Text				=theHousesInfo.sHouseNo;
			this.txtsContractHouseNo.Text	=theHousesInfo.sContractHouseNo;
			this.txtnUnitSN.Text				=theHousesInfo.nUnitSN.ToString();
			this.txtsUnitName.Text			=theHousesInfo.sUnitName;
			// The stored house code is shown as saved, not rebuilt from its parts.
			this.txtsHouseCode.Text			=theHousesInfo.sHouseCode;
			//--------------------------------------建筑形式
			this.ListAllBuildType();
			// The list is rebound first, because binding replaces the items. The stored build-type
			// string is then matched against item values.
			this.DropDownlistSelectedBuildType(theHousesInfo.sBuildType);
			//--------------------------------------房型
			this.ListAllHouseType(theHousesInfo.nProjectID);
			// The integer id is compared as text against item values. If no value matches, nothing
			// is marked and the list shows its first item.
			this.DropDownlistSelectedHouseType(theHousesInfo.nHouseTypeID.ToString());
			this.txtsHouseTypePicture.Text		=theHousesInfo.sHouseTypePicture;
			this.txtsHouseTypePictureDesc.Text=theHousesInfo.sHouseTypePictureDesc;
			//--------------------------------------朝向
			this.ListAllFaceTo();
			// Orientation is matched by the stored string against the values bound from the FaceTo
			// parameters.
			this.DropDownlistSelectedFaceTo(theHousesInfo.sFaceTo);
			//--------------------------------------结构类型
			this.ListAllStructure();
			// Structure is matched the same way after its parameter list is rebound.
			this.DropDownlistSelectedStructure(theHousesInfo.sStructure);
			//--------------------------------------其他数据
			this.txtdlBuildArea.Text			=theHousesInfo.dlBuildArea.ToString();
			this.txtdlPublicArea.Text		=theHousesInfo.dlPublicArea.ToString();
			this.txtdlUseArea.Text				=theHousesInfo.dlUseArea.ToString();
			this.txtdlGardenArea.Text		=theHousesInfo.dlGardenArea.ToString();
			this.txtdlFlatArea.Text				=theHousesInfo.dlFlatArea.ToString();
			this.txtsEquipment.Text			=theHousesInfo.sEquipment;
			this.txtsStructurePicture.Text	=theHousesInfo.sStructurePicture;
			this.txtdlUnitPrice.Text			=theHousesInfo.dlUnitPrice.ToString();
			this.txtLowest.Text				=theHousesInfo.dlLowest.ToString();
			this.txtdlTotalPrices.Text		=theHousesInfo.dlTotalPrices.ToString();
			//--------------------------------------币种
			this.ListAllCurrencySystem(theHousesInfo.nProjectID);
			// Currency is matched by the stored code against the project's currency list.
			this.DropDownlistSelectedCurrencySystem(theHousesInfo.sCurrencySystem);
			//--------------------------------------销售状态
			this.ListAllSaleStatus(theHousesInfo.nSaleStatusID,theHousesInfo.sSaleStatusDesc);
			//--------------------------------------结构类型
			this.ListAllStructure();
			this.DropDownlistSelectedStructure(theHousesInfo.sStructure);
			//--------------------------------------其他数据		
			this.txtsDevelopCompany.Text=theHousesInfo.sDevelopCompany;
			this.txtsDoorNumber.Text		=theHousesInfo.sDoorNumber;
			this.txtsDescription.Text		=theHousesInfo.sDescription;
			// The balanced flag list is never bound in this file, so the stored value is matched
			// against the items it already has.
			this.DropDownlistSelectedIsBalanced(theHousesInfo.nIsBalanced.ToString());
			this.DropDownlistSelectedCurrencySystem(theHousesInfo.nIsBalanced.ToString());
			// The date is written with the short date pattern of the current culture. The save
			// paths read it back with DateTime.Parse under that same culture.
			this.txtdtBeginSaleDate.Text	=theHousesInfo.dtBeginSaleDate.ToShortDateString();
			//--------------------------------------售期
			this.ListAllPeriod(theHousesInfo.nProjectID);
			// The period id is matched after ListAllPeriod has bound the project's periods.
			this.DropDownlistSelectedPeriod(theHousesInfo.nPeriodID.ToString());
			this.txtsHouseBuildStructure.Text=theHousesInfo.sHouseBuildStructure;
			//--------------------------------------房型用途
			this.ListAllHouseUse();
			// The house use id is matched after ListAllHouseUse has bound the parameters, or the
			// single placeholder row.
			this.DropDownlistSelectedHouseUse(theHousesInfo.nHouseUseID.ToString());
			this.txtdlFinishBuildArea.Text		=theHousesInfo.dlFinishBuildArea.ToString();
			this.txtdlFinishPublicArea.Text		=theHousesInfo.dlFinishPublicArea.ToString();
			this.txtdlFinishUseArea.Text		=theHousesInfo.dlFinishUseArea.ToString();
			this.txtdlFinishGardenArea.Text		=theHousesInfo.dlFinishGardenArea.ToString();
			this.txtdlBasementArea.Text			=theHousesInfo.dlBasementArea.ToString();
			this.txtdlFinishFlatArea.Text		=theHousesInfo.dlFinishFlatArea.ToString();
			this.txtdlFinishBasementArea.Text	=theHousesInfo.dlFinishBasementArea.ToString();
			this.txtsFitmentStandard.Text		=theHousesInfo.sFitmentStandard;
			this.txtConstructionArea.Text		=theHousesInfo.dlConstructionArea.ToString();
			this.txtConstructionAreaUnitPrice.Text=theHousesInfo.dlConstructionAreaUnitPrice.ToString();

			// Marks the form as holding a stored record, so the next ButtonSave goes to
			// UpdateHouse.
			this.txtSaveStatus.Text				="Modify";
		}
		/// <summary>
		/// 输入新数据
		/// </summary>
		/// <param name="nProjectID"></param>
		public void NewRecord(int nCompanyID,int nProjectID,int nRegionID, int nBuildingID, string sProjectName, string sBuildingName)
		{
			//--------------------------------------定义编码
			string sRegionCode="";
			// Both codes stay empty when a lookup below returns null. The generated house code
			// then simply lacks that part between its dashes.
			string sBuildingCode="";
			//--------------------------------------查询该区域的所有参数
			BuildingRegionsDetail theBuildingRegionsInfo = new BuildingRegionsDB().GetBuildingRegionsInfo(nRegionID);
			if ( theBuildingRegionsInfo!=null)
				sRegionCode = theBuildingRegionsInfo.sRegionCode;
			//--------------------------------------查询该楼栋的所有参数
			BuildingsDetail theBuildingsInfo = new BuildingsDB().GetBuildingsInfo(nBuildingID);
			// The building is read only for its code, which becomes the second part of the house
			// code.
			if (theBuildingsInfo != null )
				sBuildingCode = theBuildingsInfo.sBuildingCode;
			
			//--------------------------------------返回的数据不存在
			HousesDetail theHousesInfo =new HousesDetail();
			//--------------------------------------与名称相关的初始化数据
			this.lblProjectName.Text		=sProjectName;
			this.lblBuildingName.Text	=sBuildingName;
			//--------------------------------------初始化数据
			this.txtCompanyID.Text		=nCompanyID.ToString();
			// The id "0" marks a record not yet inserted. Saving is routed by txtSaveStatus, not
			// by this value.
			this.txtnHouseID.Text			="0";
			this.txtnProjectID.Text		=nProjectID.ToString();
			this.txtnBuildingID.Text		=nBuildingID.ToString();
			// Field values come from a freshly constructed HousesDetail, so each box shows
			// whatever default that type gives.
			this.txtnFloorNo.Text			=theHousesInfo.nFloorNo.ToString();
			this.txtsFloorName.Text		=theHousesInfo.sFloorName;
			this.txtnHouseSN.Text			=theHousesInfo.nHouseSN.ToString();
			this.txtsHouseNo.Text			=theHousesInfo.sHouseNo;
			this.txtsContractHouseNo.Text=theHousesInfo.sContractHouseNo;
			this.txtnUnitSN.Text			=theHousesInfo.nUnitSN.ToString();
			this.txtsUnitName.Text		=theHousesInfo.sUnitName;
			this.txtsHouseCode.Text		=theHousesInfo.sHouseCode;
			// Overwrites the line above. Example: region "A", building "B1", unit name "1", floor
			// name "3" and house number "02" give "A-B1-1-302". The floor name and house number
			// are joined with no dash between them.
			this.txtsHouseCode.Text		=sRegionCode+"-"+sBuildingCode+"-"+this.txtsUnitName.Text+"-"+this.txtsFloorName.Text+this.txtsHouseNo.Text;
			//--------------------------------------建筑形式
			this.ListAllBuildType();
			//--------------------------------------房型
			this.ListAllHouseType(nProjectID);
			//--------------------------------------
			this.txtsHouseTypePicture.Text=theHousesInfo.sHouseTypePicture;
			// The lists are bound here without any selection, so each one shows its first item.
			this.txtsHouseTypePictureDesc.Text=theHousesInfo.sHouseTypePictureDesc;
			//--------------------------------------朝向
			this.ListAllFaceTo();
			//--------------------------------------结构类型
			this.ListAllStructure();
			//--------------------------------------其他数据
			this.txtdlBuildArea.Text	=theHousesInfo.dlBuildArea.ToString();
			// Area and price boxes get the defaults of a new HousesDetail. The user is expected to
			// enter real values before saving.
			this.txtdlPublicArea.Text	=theHousesInfo.dlPublicArea.ToString();
			this.txtdlUseArea.Text		=theHousesInfo.dlUseArea.ToString();
			this.txtdlGardenArea.Text	=theHousesInfo.dlGardenArea.ToString();
			this.txtdlFlatArea.Text		=theHousesInfo.dlFlatArea.ToString();
			this.txtsEquipment.Text	=theHousesInfo.sEquipment;
			this.txtsStructurePicture.Text=theHousesInfo.sStructurePicture;
			this.txtdlUnitPrice.Text	=theHousesInfo.dlUnitPrice.ToString();
			this.txtLowest.Text		=theHousesInfo.dlLowest.ToString();
			this.txtdlTotalPrices.Text=theHousesInfo.dlTotalPrices.ToString();
			//--------------------------------------币种
			this.ListAllCurrencySystem(nProjectID);
			//--------------------------------------销售状态
			this.ListAllSaleStatus(1,"可售");
			//--------------------------------------其他数据
			this.txtsDevelopCompany.Text=theHousesInfo.sDevelopCompany;
			// Text fields start from the new detail's defaults. The sale status list was just set
			// to the single item with id 1.
			this.txtsDoorNumber.Text		=theHousesInfo.sDoorNumber;
			this.txtsDescription.Text		=theHousesInfo.sDescription;
			// The begin-sale date defaults to today, written with the current culture's short date
			// pattern.
			this.txtdtBeginSaleDate.Text=System.DateTime.Now.Date.ToShortDateString();
			//--------------------------------------售期
			this.ListAllPeriod(nProjectID);
			// The period list is bound with no selection, so its first period, or the placeholder
			// row, is shown.
			this.txtsHouseBuildStructure.Text	=theHousesInfo.sHouseBuildStructure;
			//--------------------------------------房型用途
			this.ListAllHouseUse();
			// The finished-area boxes start from the new detail's defaults, like the planned areas
			// above.
			this.txtdlFinishBuildArea.Text	=theHousesInfo.dlFinishBuildArea.ToString();
			this.txtdlFinishPublicArea.Text	=theHousesInfo.dlFinishPublicArea.ToString();
			this.txtdlFinishUseArea.Text		=theHousesInfo.dlFinishUseArea.ToString();
			this.txtdlFinishGardenArea.Text	=theHousesInfo.dlFinishGardenArea.ToString();
			this.txtdlBasementArea.Text		=theHousesInfo.dlBasementArea.ToString();
			this.txtdlFinishFlatArea.Text		=theHousesInfo.dlFinishFlatArea.ToString();
			this.txtdlFinishBasementArea.Text=theHousesInfo.dlFinishBasementArea.ToString();
			this.txtsFitmentStandard.Text		=theHousesInfo.sFitmentStandard;
			this.txtConstructionArea.Text		=theHousesInfo.dlConstructionArea.ToString();
			this.txtConstructionAreaUnitPrice.Text=theHousesInfo.dlConstructionAreaUnitPrice.ToString();
			// Marks the form as new, so the next ButtonSave calls InsertHouse.
			this.txtSaveStatus.Text=			 "AddNew";
		}
		/// <summary>
		/// UC数据锁定模式
		/// </summary>
		public void LockmyUC()
		{
			// Disables every input, including the hidden ids. It leaves the house code box, the
			// sale status list and the balanced flag list as they are.
			this.txtnHouseID.Enabled				=false;
			this.txtnProjectID.Enabled				=false;
			this.txtnBuildingID.Enabled			=false;
			this.txtnFloorNo.Enabled			=false;
			this.txtsFloorName.Enabled		=false;
			this.txtnHouseSN.Enabled			=false;
			this.txtsHouseNo.Enabled		=false;
			this.txtsContractHouseNo.Enabled=false;
			this.txtnUnitSN.Enabled			=false;
			this.txtsUnitName.Enabled		=false;
			this.ddlBuildType.Enabled		=false;
			this.ddlHouseType.Enabled	=false;
			this.txtsHouseTypePicture.Enabled		=false;
			this.txtsHouseTypePictureDesc.Enabled	=false;
			this.ddlFaceTo.Enabled	=false;
			this.ddlStructure.Enabled	=false;
			this.ddlHouseStyle.Enabled	=false;
			//---------------------------------
			this.txtdlBuildArea.Enabled		=false;
			// Area boxes are disabled along with the price boxes, so no totals are recalculated
			// while the form is locked.
			this.txtdlPublicArea.Enabled		=false;
			this.txtdlUseArea.Enabled		=false;
			this.txtdlGardenArea.Enabled	=false;
			this.txtdlFlatArea.Enabled		=false;
			this.txtsEquipment.Enabled	=false;
			this.txtsStructurePicture.Enabled=false;
			this.txtdlUnitPrice.Enabled		=false;
			this.txtLowest.Enabled			=false;
			this.txtdlTotalPrices.Enabled	=false;
			this.ddlCurrencySystem.Enabled	=false;
			//---------------------------
			this.txtsDevelopCompany.Enabled=false;
			this.txtsDescription.Enabled=false;
			this.txtdtBeginSaleDate.Enabled=false;
			this.ddlPeriNo.Enabled=false;
			this.txtsHouseBuildStructure.Enabled=false;
			this.ddlHouseUse.Enabled=false;
			this.txtdlFinishBuildArea.Enabled=false;
			this.txtdlFinishPublicArea.Enabled=false;
			this.txtdlFinishUseArea.Enabled=false;
			this.txtdlFinishBasementArea.Enabled=false;
			this.txtdlBasementArea.Enabled=false;
			this.txtdlFinishFlatArea.Enabled=false;
			this.txtdlFinishGardenArea.Enabled=false;
			this.txtsFitmentStandard.Enabled=false;
			this.txtsDoorNumber.Enabled=false;
			this.txtConstructionArea.Enabled=false;
			this.txtConstructionAreaUnitPrice.Enabled=false;
		}
		/// <summary>
		/// UC数据释放模式
		/// </summary>
		public void unLockmyUC()
		{
			// Only the user-editable fields are enabled again. The house, project and building id
			// boxes stay disabled after LockmyUC.
			this.txtnFloorNo.Enabled		=true;
			this.txtsFloorName.Enabled		=true;
			this.txtnHouseSN.Enabled		=true;
			this.txtsHouseNo.Enabled		=true;
			this.txtsContractHouseNo.Enabled=true;
			this.txtnUnitSN.Enabled			=true;
			this.txtsUnitName.Enabled		=true;
			this.ddlBuildType.Enabled		=true;
			this.ddlHouseType.Enabled		=true;
			this.txtsHouseTypePicture.Enabled		=true;
			this.txtsHouseTypePictureDesc.Enabled	=true;
			this.ddlFaceTo.Enabled				=true;
			this.ddlStructure.Enabled			=true;
			this.ddlHouseStyle.Enabled			=true;
			//-----------------------------------------
			this.txtdlBuildArea.Enabled		=true;
			this.txtdlPublicArea.Enabled		=true;
			this.txtdlUseArea.Enabled		=true;
			this.txtdlGardenArea.Enabled	=true;
			this.txtdlFlatArea.Enabled		=true;
			this.txtsEquipment.Enabled=true;
			this.txtsStructurePicture.Enabled=true;
			this.txtdlUnitPrice.Enabled	=true;
			this.txtLowest.Enabled			=true;
			this.txtdlTotalPrices.Enabled	=true;
			this.ddlCurrencySystem.Enabled=true;
			//------------------------------------
			this.txtsDevelopCompany.Enabled=true;
			this.txtsDescription.Enabled=true;
			this.txtdtBeginSaleDate.Enabled=true;
			this.ddlPeriNo.Enabled=true;
			this.txtsHouseBuildStructure.Enabled=true;
			this.ddlHouseUse.Enabled=true;
			this.txtdlFinishBuildArea.Enabled=true;
			this.txtdlFinishPublicArea.Enabled=true;
			this.txtdlFinishUseArea.Enabled=true;
			this.txtdlFinishBasementArea.Enabled=true;
			this.txtdlBasementArea.Enabled=true;
			this.txtdlFinishFlatArea.Enabled=true;
			this.txtdlFinishGardenArea.Enabled=true;
			this.txtsFitmentStandard.Enabled=true;
			this.txtsDoorNumber.Enabled=true;
			this.txtConstructionArea.Enabled=true;
			this.txtConstructionAreaUnitPrice.Enabled=true;
		}
		/// <summary>
		/// 保存数据
		/// </summary>
		public void ButtonSave()
		{
			//--------------判断状态--------------------------
			if (this.txtSaveStatus.Text=="AddNew")
				InsertHouse();	
			else
				UpdateHouse();
		}
		/// <summary>
		/// 如果数据为新增数据的情况
		/// </summary>
		private void InsertHouse()
		{
			// Reading IsValid requires validation to have run on this request, for example through
			// a button that causes validation. Otherwise ASP.NET throws here.
			if ( Page.IsValid )
			{
				// Each parse below is guarded by a CheckData test. A box whose text fails the test
				// leaves that field at the new HousesDetail's default instead of throwing.
				CheckData	checkdata =new CheckData();
				//------------------------------------------------对应实体类
				HousesDetail	theHousesInfo =new HousesDetail();
				//-------------------------
				if ( checkdata.IfStrToInt(this.txtnProjectID.Text) )
					theHousesInfo.nProjectID		=int.Parse(this.txtnProjectID.Text);
				// The building id comes from the hidden box that NewRecord filled.
				if ( checkdata.IfStrToInt(this.txtnBuildingID.Text) )
					theHousesInfo.nBuildingID		=int.Parse(this.txtnBuildingID.Text);
				// Floor number, house serial number and unit serial number are integers. The
				// matching name fields are copied as plain text.
				if ( checkdata.IfStrToInt(this.txtnFloorNo.Text) )
					theHousesInfo.nFloorNo			=int.Parse(this.txtnFloorNo.Text);

				theHousesInfo.sFloorName		=this.txtsFloorName.Text;
				if ( checkdata.IfStrToInt(this.txtnHouseSN.Text) )
					theHousesInfo.nHouseSN			=int.Parse(this.txtnHouseSN.Text);

				// House numbers are copied as typed, with no parsing.
				theHousesInfo.sHouseNo			=this.txtsHouseNo.Text;
				theHousesInfo.sContractHouseNo	=this.txtsContractHouseNo.Text;
				if ( checkdata.IfStrToInt(this.txtnUnitSN.Text) )
					theHousesInfo.nUnitSN			=int.Parse(this.txtnUnitSN.Text);

				theHousesInfo.sUnitName			=this.txtsUnitName.Text;
				// The house code is stored exactly as shown, whether it was generated or edited by
				// hand.
				theHousesInfo.sHouseCode		=this.txtsHouseCode.Text;
				// SelectedItem is not null here because every ListAll method leaves at least one
				// row. If only the placeholder row exists, its value is what gets stored.
				theHousesInfo.sBuildType		=this.ddlBuildType.SelectedItem.Value;
				// When the house type list holds only the placeholder row, its value "-1" is read
				// here.
				if ( checkdata.IfStrToInt(this.ddlHouseType.SelectedItem.Value) )
					theHousesInfo.nHouseTypeID	=int.Parse(this.ddlHouseType.SelectedItem.Value);

				theHousesInfo.sHouseTypePicture	=this.txtsHouseTypePicture.Text;
				theHousesInfo.sHouseTypePictureDesc	=this.txtsHouseTypePictureDesc.Text;
				theHousesInfo.sFaceTo			=this.ddlFaceTo.SelectedItem.Value;
				theHousesInfo.sStructure		=this.ddlStructure.SelectedItem.Value;
				// This is unguarded: a house style value that is not an integer throws
				// FormatException, which is not caught in this method.
				theHousesInfo.nHouseStyleID		=int.Parse(this.ddlHouseStyle.SelectedItem.Value);
				theHousesInfo.sHouseStyle		=this.ddlHouseStyle.SelectedItem.Text;
				// Planned areas are decimals. Any of them left unparsable keeps the default from
				// the new detail.
				if ( checkdata.IfStrToDecimal(this.txtdlBuildArea.Text) )
					theHousesInfo.dlBuildArea		=decimal.Parse(this.txtdlBuildArea.Text);
				if ( checkdata.IfStrToDecimal(this.txtdlPublicArea.Text) )
					theHousesInfo.dlPublicArea		=decimal.Parse(this.txtdlPublicArea.Text);
				if ( checkdata.IfStrToDecimal(this.txtdlUseArea.Text) )
					theHousesInfo.dlUseArea			=decimal.Parse(this.txtdlUseArea.Text);
				if ( checkdata.IfStrToDecimal(this.txtdlGardenArea.Text) )
					theHousesInfo.dlGardenArea		=decimal.Parse(this.txtdlGardenArea.Text);
				if ( checkdata.IfStrToDecimal(this.txtdlFlatArea.Text) )
					theHousesInfo.dlFlatArea		=decimal.Parse(this.txtdlFlatArea.Text);
				theHousesInfo.sEquipment		=this.txtsEquipment.Text;
				theHousesInfo.sStructurePicture	=this.txtsStructurePicture.Text;
				// The unit price, lowest price and total price are stored separately. The total is
				// not recomputed from area and price here.
				if ( checkdata.IfStrToDecimal(this.txtdlUnitPrice.Text) )
					theHousesInfo.dlUnitPrice		=decimal.Parse(this.txtdlUnitPrice.Text);
				if ( checkdata.IfStrToDecimal(this.txtLowest.Text) )
					theHousesInfo.dlLowest		=decimal.Parse(this.txtLowest.Text);
				if ( checkdata.IfStrToDecimal(this.txtdlTotalPrices.Text) )
					theHousesInfo.dlTotalPrices	=decimal.Parse(this.txtdlTotalPrices.Text);

				// The finished areas and the basement area follow the same guarded pattern.
				if ( checkdata.IfStrToDecimal(this.txtdlFinishGardenArea.Text) )
					theHousesInfo.dlFinishGardenArea	=decimal.Parse(this.txtdlFinishGardenArea.Text);
				if ( checkdata.IfStrToDecimal(this.txtdlFinishFlatArea.Text) )
					theHousesInfo.dlFinishFlatArea		=decimal.Parse(this.txtdlFinishFlatArea.Text);
				if ( checkdata.IfStrToDecimal(this.txtdlFinishBasementArea.Text) )
					theHousesInfo.dlFinishBasementArea	=decimal.Parse(this.txtdlFinishBasementArea.Text);
				if ( checkdata.IfStrToDecimal(this.txtdlBasementArea.Text) )
					theHousesInfo.dlBasementArea			=decimal.Parse(this.txtdlBasementArea.Text);
				// The currency code is taken from the selected item's value.
				theHousesInfo.sCurrencySystem	=this.ddlCurrencySystem.SelectedItem.Value;
				// This is unguarded. It parses the value of the single item that ListAllSaleStatus
				// put in the list, which is 1 for a new record.
				theHousesInfo.nSaleStatusID		=int.Parse(this.ddlSaleStatus.SelectedItem.Value);
				theHousesInfo.sStructure			=this.ddlStructure.SelectedItem.Value;
				// Free-text fields are copied unchanged.
				theHousesInfo.sDevelopCompany		=this.txtsDevelopCompany.Text;
				theHousesInfo.sDescription			=this.txtsDescription.Text;
				theHousesInfo.sFitmentStandard		=this.txtsFitmentStandard.Text;
				theHousesInfo.sDoorNumber			=this.txtsDoorNumber.Text;
				// The balanced flag is taken from the list's markup-defined item values.
				if ( checkdata.IfStrToInt(this.ddlIsBalanced.SelectedItem.Value))
					theHousesInfo.nIsBalanced		=int.Parse(this.ddlIsBalanced.SelectedItem.Value);
				// The date is parsed with DateTime.Parse only if CheckData accepts the text.
				if ( checkdata.IfStrtoDateTime(this.txtdtBeginSaleDate.Text) )
					theHousesInfo.dtBeginSaleDate	=DateTime.Parse(this.txtdtBeginSaleDate.Text);
				// The period id comes from the bound list. The placeholder row's value is read if
				// the project has no periods.
				if ( checkdata.IfStrToInt(this.ddlPeriNo.SelectedItem.Value) )
					theHousesInfo.nPeriodID		=int.Parse(this.ddlPeriNo.SelectedItem.Value);

				theHousesInfo.sHouseBuildStructure	=this.txtsHouseBuildStructure.Text;
				// The house use id is handled the same way as the period id.
				if ( checkdata.IfStrToInt(this.ddlHouseUse.SelectedItem.Value) )
					theHousesInfo.nHouseUseID		=int.Parse(this.ddlHouseUse.SelectedItem.Value);

				// The finished build, public and use areas close the list of area fields.
				if ( checkdata.IfStrToDecimal(this.txtdlFinishBuildArea.Text) )
					theHousesInfo.dlFinishBuildArea		=decimal.Parse(this.txtdlFinishBuildArea.Text);
				if ( checkdata.IfStrToDecimal(this.txtdlFinishPublicArea.Text) )
					theHousesInfo.dlFinishPublicArea	=decimal.Parse(this.txtdlFinishPublicArea.Text);
				if ( checkdata.IfStrToDecimal(this.txtdlFinishUseArea.Text) )
					theHousesInfo.dlFinishUseArea		=decimal.Parse(this.txtdlFinishUseArea.Text);
				if ( checkdata.IfStrToDecimal(this.txtConstructionArea.Text) )
					theHousesInfo.dlConstructionArea		=decimal.Parse(this.txtConstructionArea.Text);
				if ( checkdata.IfStrToDecimal(this.txtConstructionArea.Text) )
					theHousesInfo.dlConstructionArea		=decimal.Parse(this.txtConstructionArea.Text);
				// The construction area unit price is the last area-related field read.
				if ( checkdata.IfStrToDecimal(this.txtConstructionAreaUnitPrice.Text) )
					theHousesInfo.dlConstructionAreaUnitPrice		=decimal.Parse(this.txtConstructionAreaUnitPrice.Text);
				//------------------------------------------------操作信息实体类
				OperatorDetail	theOperatorInfo			=new OperatorDetail();
				// Operator data comes from Session. If any key is missing, ToString on null throws
				// before the insert is attempted.
				theOperatorInfo.nCompanyID				=int.Parse(Session["nCompanyID"].ToString());
				theOperatorInfo.nOperatorID				=int.Parse(Session["nUserID"].ToString());
				theOperatorInfo.nProjectID				=int.Parse(Session["nProjectID"].ToString());
				theOperatorInfo.sOperatorCode			=Session["sOperatorCode"].ToString();
				// The operator date is the date part of the current time, with no time of day.
				theOperatorInfo.dtOperatorDate			=System.DateTime.Now.Date;
				theOperatorInfo.dtOperatorDate			=System.DateTime.Now.Date;

				// Logs the full detail before the call so a failed insert can be traced.
				TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","InsertHouse()##########入口参数：",theHousesInfo,typeof(HousesDetail));
				int	nInsertResult;
				try
				{
					//====================================调用BlackBox ==================================
					nInsertResult=new HouseMng().nInsertHouse(theHousesInfo, theOperatorInfo);
					//====================================结束调用BlackBox ==============================
				}
				catch
				{
					// Any exception from nInsertHouse is replaced by this code. It is then looked
					// up and reported exactly like an error code returned by the call.
					nInsertResult	=-31601;
				}
				// Logs the result, which is either the new id or an error code.
				TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","InsertHouse()##########返回参数：",nInsertResult.ToString());
				//-------------------------------------------刷新页面
				int			nBldID		=int.Parse(txtnBuildingID.Text);
				int			nCompanyID	=int.Parse(txtCompanyID.Text);
				// A positive result is taken as the new house id. Zero or a negative value is
				// treated as an error code.
				if (nInsertResult > 0)
				{
					// Reloads the new record from the database, which also switches txtSaveStatus
					// to "Modify".
					DataRefash(nInsertResult, nCompanyID);
					//-------------------------------------------刷新表格数据
					ParentPage.RefrashDataGridBind(nBldID);
					// After a successful insert the form is left read-only until it is unlocked
					// again.
					this.LockmyUC();
				}
				else
				{
					//===================================================取错误信息
					ErrorInformationsDetail theErrorInformationsInfo	=new ErrorInformationsDB().GetErrorInformationsInfo(nInsertResult); 
					// The looked-up description is placed inside a JavaScript alert string. The
					// lookup is used as returned, with no null check.
					string sErrInfo ="<script language= javascript>alert('操作数据库错误："+theErrorInformationsInfo.sErrorDescription+"');</script>";
					// Response.Write places the script ahead of the rendered page, so the alert
					// runs when the browser loads the response.
					Response.Write(sErrInfo);
				}
			}
		}
		/// <summary>
		/// Unlike InsertHouse, this starts from the stored record. Fields with no control, or whose
		/// control text fails to parse, keep their stored values.
		/// </summary>
		private void UpdateHouse()
		{
			if ( Page.IsValid )
			{					
				CheckData	checkdata =new CheckData();
				// The hidden house id is parsed without a guard, so it must be a number.
				int			nHouseID=int.Parse(this.txtnHouseID.Text);
				HousesDetail	theHousesInfo =new HousesDB().GetHousesInfo(nHouseID);
				// A null result skips the update and shows a fixed alert instead.
				if (theHousesInfo != null)
				{
					//-------------------------
					theHousesInfo.nHouseID		=nHouseID;
					//-------------------------
					if ( checkdata.IfStrToInt(this.txtnProjectID.Text) )
						theHousesInfo.nProjectID		=int.Parse(this.txtnProjectID.Text);
					// Project and building ids come from the hidden boxes and normally match the
					// stored ones.
					if ( checkdata.IfStrToInt(this.txtnBuildingID.Text) )
						theHousesInfo.nBuildingID		=int.Parse(this.txtnBuildingID.Text);
					if ( checkdata.IfStrToInt(this.txtnFloorNo.Text) )
						theHousesInfo.nFloorNo			=int.Parse(this.txtnFloorNo.Text);

					// Floor, serial and unit fields are copied as in InsertHouse.
					theHousesInfo.sFloorName		=this.txtsFloorName.Text;
					if ( checkdata.IfStrToInt(this.txtnHouseSN.Text) )
						theHousesInfo.nHouseSN			=int.Parse(this.txtnHouseSN.Text);

					theHousesInfo.sHouseNo			=this.txtsHouseNo.Text;
					theHousesInfo.sContractHouseNo	=this.txtsContractHouseNo.Text;
					if ( checkdata.IfStrToInt(this.txtnUnitSN.Text) )
						theHousesInfo.nUnitSN			=int.Parse(this.txtnUnitSN.Text);

					theHousesInfo.sUnitName			=this.txtsUnitName.Text;
					// An edited house code replaces the stored one as typed.
					theHousesInfo.sHouseCode		=this.txtsHouseCode.Text;
					// Each list has at least one row, so SelectedItem is not null here.
					theHousesInfo.sBuildType		=this.ddlBuildType.SelectedItem.Value;
					if ( checkdata.IfStrToInt(this.ddlHouseType.SelectedItem.Value) )
						theHousesInfo.nHouseTypeID	=int.Parse(this.ddlHouseType.SelectedItem.Value);

					theHousesInfo.sHouseTypePicture	=this.txtsHouseTypePicture.Text;
					theHousesInfo.sHouseTypePictureDesc	=this.txtsHouseTypePictureDesc.Text;
					theHousesInfo.sFaceTo			=this.ddlFaceTo.SelectedItem.Value;
					theHousesInfo.sStructure		=this.ddlStructure.SelectedItem.Value;
					// This is unguarded, as in InsertHouse. A non-integer style value throws.
					theHousesInfo.nHouseStyleID		=int.Parse(this.ddlHouseStyle.SelectedItem.Value);
					theHousesInfo.sHouseStyle		=this.ddlHouseStyle.SelectedItem.Text;
					// Planned areas are overwritten only when their text parses.
					if ( checkdata.IfStrToDecimal(this.txtdlBuildArea.Text) )
						theHousesInfo.dlBuildArea		=decimal.Parse(this.txtdlBuildArea.Text);
					if ( checkdata.IfStrToDecimal(this.txtdlPublicArea.Text) )
						theHousesInfo.dlPublicArea		=decimal.Parse(this.txtdlPublicArea.Text);
					if ( checkdata.IfStrToDecimal(this.txtdlUseArea.Text) )
						theHousesInfo.dlUseArea			=decimal.Parse(this.txtdlUseArea.Text);
					if ( checkdata.IfStrToDecimal(this.txtdlGardenArea.Text) )
						theHousesInfo.dlGardenArea		=decimal.Parse(this.txtdlGardenArea.Text);
					if ( checkdata.IfStrToDecimal(this.txtdlFlatArea.Text) )
						theHousesInfo.dlFlatArea		=decimal.Parse(this.txtdlFlatArea.Text);
					theHousesInfo.sEquipment		=this.txtsEquipment.Text;
					theHousesInfo.sStructurePicture	=this.txtsStructurePicture.Text;
					// Prices are overwritten only when they parse. The total is taken from the
					// box, not recomputed.
					if ( checkdata.IfStrToDecimal(this.txtdlUnitPrice.Text) )
						theHousesInfo.dlUnitPrice		=decimal.Parse(this.txtdlUnitPrice.Text);
					if ( checkdata.IfStrToDecimal(this.txtLowest.Text) )
						theHousesInfo.dlLowest		=decimal.Parse(this.txtLowest.Text);
					if ( checkdata.IfStrToDecimal(this.txtdlTotalPrices.Text) )
						theHousesInfo.dlTotalPrices	=decimal.Parse(this.txtdlTotalPrices.Text);

					// Finished, basement and construction areas follow the same pattern.
					if ( checkdata.IfStrToDecimal(this.txtdlFinishGardenArea.Text) )
						theHousesInfo.dlFinishGardenArea	=decimal.Parse(this.txtdlFinishGardenArea.Text);
					if ( checkdata.IfStrToDecimal(this.txtdlFinishFlatArea.Text) )
						theHousesInfo.dlFinishFlatArea		=decimal.Parse(this.txtdlFinishFlatArea.Text);
					if ( checkdata.IfStrToDecimal(this.txtdlFinishBasementArea.Text) )
						theHousesInfo.dlFinishBasementArea	=decimal.Parse(this.txtdlFinishBasementArea.Text);
					if ( checkdata.IfStrToDecimal(this.txtdlBasementArea.Text) )
						theHousesInfo.dlBasementArea			=decimal.Parse(this.txtdlBasementArea.Text);
					if ( checkdata.IfStrToDecimal(this.txtConstructionArea.Text) )
						theHousesInfo.dlConstructionArea		=decimal.Parse(this.txtConstructionArea.Text);
					if ( checkdata.IfStrToDecimal(this.txtConstructionAreaUnitPrice.Text) )
						theHousesInfo.dlConstructionAreaUnitPrice		=decimal.Parse(this.txtConstructionAreaUnitPrice.Text);
					// Currency and structure are always overwritten from the lists.
					theHousesInfo.sCurrencySystem	=this.ddlCurrencySystem.SelectedItem.Value;
					theHousesInfo.sStructure			=this.ddlStructure.SelectedItem.Value;
					theHousesInfo.sDevelopCompany		=this.txtsDevelopCompany.Text;
					theHousesInfo.sDescription			=this.txtsDescription.Text;
					theHousesInfo.sFitmentStandard		=this.txtsFitmentStandard.Text;
					theHousesInfo.sDoorNumber			=this.txtsDoorNumber.Text;
					// The date keeps its stored value when CheckData rejects the text.
					if ( checkdata.IfStrtoDateTime(this.txtdtBeginSaleDate.Text) )
						theHousesInfo.dtBeginSaleDate	=DateTime.Parse(this.txtdtBeginSaleDate.Text);
					// Period and house use ids are overwritten only when the selected value
					// parses.
					if ( checkdata.IfStrToInt(this.ddlPeriNo.SelectedItem.Value) )
						theHousesInfo.nPeriodID		=int.Parse(this.ddlPeriNo.SelectedItem.Value);

					theHousesInfo.sHouseBuildStructure	=this.txtsHouseBuildStructure.Text;
					if ( checkdata.IfStrToInt(this.ddlHouseUse.SelectedItem.Value) )
						theHousesInfo.nHouseUseID		=int.Parse(this.ddlHouseUse.SelectedItem.Value);

					// Sale status is never read from a control on update. A stored 0 is replaced
					// with 1, and any other stored value is sent back unchanged.
					if (theHousesInfo.nSaleStatusID==0)
						theHousesInfo.nSaleStatusID=1;
					// The finished build, public and use areas are handled after the sale status.
					if ( checkdata.IfStrToDecimal(this.txtdlFinishBuildArea.Text) )
						theHousesInfo.dlFinishBuildArea		=decimal.Parse(this.txtdlFinishBuildArea.Text);
					if ( checkdata.IfStrToDecimal(this.txtdlFinishPublicArea.Text) )
						theHousesInfo.dlFinishPublicArea	=decimal.Parse(this.txtdlFinishPublicArea.Text);
					if ( checkdata.IfStrToDecimal(this.txtdlFinishUseArea.Text) )
						theHousesInfo.dlFinishUseArea		=decimal.Parse(this.txtdlFinishUseArea.Text);
					//------------------------------------------------操作信息实体类
					OperatorDetail	theOperatorInfo			=new OperatorDetail();
					// The Session keys must all exist, as in InsertHouse.
					theOperatorInfo.nCompanyID				=int.Parse(Session["nCompanyID"].ToString());
					theOperatorInfo.nOperatorID				=int.Parse(Session["nUserID"].ToString());
					theOperatorInfo.nProjectID				=int.Parse(Session["nProjectID"].ToString());
					theOperatorInfo.sOperatorCode			=Session["sOperatorCode"].ToString();
					theOperatorInfo.dtOperatorDate			=System.DateTime.Now.Date;

					// Logs the merged detail before the update.
					TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","UpdateHouse()@@@@@@@@@@@@@入口参数",theHousesInfo,typeof(HousesDetail));
					int	nUpdateResult;
					try
					{
						//====================================调用BlackBox ==================================
						nUpdateResult=new HouseMng().nUpdateHouse(theHousesInfo, theOperatorInfo);
						//====================================结束调用BlackBox ==============================
					}
					catch
					{
						// Any exception from nUpdateHouse is replaced by this code and then
						// reported through the error lookup.
						nUpdateResult=-31602;
					}
					// Logs the update result code.
					TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","UpdateHouse()@@@@@@@@@@@@@返回参数",nUpdateResult.ToString());
					//-------------------------------------------刷新页面
					int			nBldID		=int.Parse(txtnBuildingID.Text);
					int			nCompanyID	=int.Parse(txtCompanyID.Text);
					// Update reports success as 0, unlike insert, which reports the new positive
					// id. The grid is not rebound after an update.
					if (nUpdateResult == 0)
						DataRefash(nHouseID, nCompanyID);
					else
					{
						//===================================================取错误信息
						ErrorInformationsDetail theErrorInformationsInfo	=new ErrorInformationsDB().GetErrorInformationsInfo(nUpdateResult); 
						// Error text from the lookup is shown in an alert, as in InsertHouse.
						string sErrInfo ="<script language= javascript>alert('操作数据库错误："+theErrorInformationsInfo.sErrorDescription+"');</script>";
						Response.Write(sErrInfo);
					}
				}
				else
				{
					// This branch runs when the stored record could not be read. In every branch,
					// including the error ones, the form is locked afterwards.
					string sErrInfo ="<script language= javascript>alert('操作数据库错误：取房间数据错误');</script>";
					Response.Write(sErrInfo);
				}
				//-------------------------------------------锁定页面
				this.LockmyUC();
			}
		}
		/// <summary>
		/// 删除数据
		/// </summary>
		public void Delete()
		{
			// The id is parsed from the hidden box. For a form opened by NewRecord this is "0".
			int houseId=int.Parse(txtnHouseID.Text);
			//------------------------------------------------操作信息实体类
			OperatorDetail	theOperatorInfo			=new OperatorDetail();
			// Operator data comes from Session, as in the save paths.
			theOperatorInfo.nCompanyID				=int.Parse(Session["nCompanyID"].ToString());
			theOperatorInfo.nOperatorID				=int.Parse(Session["nUserID"].ToString());
			theOperatorInfo.nProjectID				=int.Parse(Session["nProjectID"].ToString());
			theOperatorInfo.sOperatorCode			=Session["sOperatorCode"].ToString();
			theOperatorInfo.dtOperatorDate			=System.DateTime.Now.Date;

			// Logs the id about to be deleted.
			TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","Delete()%%%%%%%%%%%%%入口参数:nHouseID=",houseId.ToString());
			// The building id is read before the delete so the grid can be rebound for that
			// building.
			int nBldID=int.Parse(txtnBuildingID.Text);
			// Unlike the save paths, this call is not wrapped in try/catch, so its exceptions
			// reach the page.
			int nDeleteResult=new HouseMng().nDeleteHouse(houseId, theOperatorInfo);
			// Logs the delete result code.
			TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","Delete()%%%%%%%%%%%%%返回参数:nDeleteResult＝",nDeleteResult.ToString());
			
			//-------------------------------------------刷新表格数据
			if ( nDeleteResult  == 0 )
				ParentPage.RefrashDataGridBind(nBldID);
			else
			{
				//===================================================取错误信息
				ErrorInformationsDetail theErrorInformationsInfo	=new ErrorInformationsDB().GetErrorInformationsInfo(nDeleteResult); 
				// A non-zero result is looked up and shown as an alert. The form's fields are not
				// cleared.
				string sErrInfo ="<script language= javascript>alert('操作数据库错误："+theErrorInformationsInfo.sErrorDescription+"');</script>";
				Response.Write(sErrInfo);
			}
		}
		/// <summary>
		/// 房型类型列表框赋值
		/// </summary>
		private void ListAllHouseType(int nProjectID)
		{
			// 定义要查询的列
			string[] sQueryContent;
			// Only the id and name columns are requested. These are the columns the placeholder
			// row below fills.
			sQueryContent = new string[2] {"nHouseTypeID","sHouseTypeName"};

			// 定义查询条件参数名
			string[] sParamName;
			// The condition column is the project id, so only that project's house types are
			// listed.
			sParamName = new string[1] {"nProjectID"};

			// 定义查询条件参数值
			string[] sParamValue;
			// The condition value carries its own comparison operator, so it is passed as "="
			// followed by the id.
			sParamValue = new string[1] {"="+nProjectID.ToString()};

			// 查询信息
			HouseTypesDetail[] theHouseTypesInfo	=( new HouseTypesDB().GetHouseTypesInfo(sQueryContent,sParamName,sParamValue));

			// 声明DataTable
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(theHouseTypesInfo,typeof(HouseTypesDetail));

			//判断记录为空时给出提示
			if(dt.Rows.Count == 0)
			{
				// An empty result gets one placeholder row, so the bound list is never empty and
				// SelectedItem is never null when saving.
				DataRow dr = dt.NewRow();
				dr["nHouseTypeID"]="-1";
				dr["sHouseTypeName"] = "没有数据";
				dt.Rows.InsertAt(dr,0);
			}
			// Binding replaces all existing items, which is why DataRefash selects only after this
			// call.
			this.ddlHouseType.DataSource = dt;
			this.ddlHouseType.DataBind();
		}
		/// <summary>
		/// 设置房型下拉菜单被选中信息
		/// </summary>
		/// <param name="ID"></param>
		private void DropDownlistSelectedHouseType(string ID)
		{
			// Selection stops at the first item whose value equals ID. With no match, the list's
			// selection is left as it was.
			if (ID!="")
			{
				for (int i=0;i<this.ddlHouseType.Items.Count;i++)
					if (ID==(this.ddlHouseType.Items[i].Value.ToString()))
					{
						// Other items are not cleared here. Callers reset SelectedIndex before
						// binding to avoid two selected items.
						this.ddlHouseType.Items[i].Selected=true;
						break;
					}
			}
		}
		/// <summary>
		/// 列表类型取值
		/// </summary>
		private void ListAllStructure()
		{
			// 定义要查询的列
			string[] sQueryContent;
			// Structure types are rows of the runtime parameter table, read as an id and a display
			// value.
			sQueryContent = new string[2] {"nID","sParameterValue"};

			// 定义查询条件参数名
			string[] sParamName;
			sParamName = new string[1] {"sParameterName"};

			// 定义查询条件参数值
			string[] sParamValue;
			// The filter value includes its operator and quotes, so parameters named StructureID
			// are matched.
			sParamValue = new string[1] {"='StructureID'"};

			// 查询信息
			TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","ListAllStructure","sQueryContent="+sQueryContent+", sParamName="+sParamName+", sParamValue="+sParamValue);
			// The same parameter query is used by ListAllFaceTo, ListAllBuildType and
			// ListAllHouseUse, with only the name changed.
			RunTimeParameterDetail[] theStructureInfo=(new RunTimeParameterDB().GetRunTimeParameterInfo(sQueryContent,sParamName,sParamValue));

			// 声明DataTable
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(theStructureInfo,typeof(RunTimeParameterDetail));

			//判断记录为空时给出提示
			if(dt.Rows.Count == 0)
			{
				// An empty result gets a placeholder row, so ddlStructure always has an item to
				// save.
				DataRow dr = dt.NewRow();
				dr["nID"]="-1";
				dr["sParameterValue"] = "没有数据";
				dt.Rows.InsertAt(dr,0);
			}

			// Binding replaces the items. DataRefash calls this method twice, and each call
			// rebinds the list.
			this.ddlStructure.DataSource = dt;
			this.ddlStructure.DataBind();
		}
		/// <summary>
		/// 设置结构类型下拉菜单被选中信息
		/// </summary>
		/// <param name="ID"></param>
		private void DropDownlistSelectedStructure(string ID)
		{
			// Matches against item values and stops at the first hit.
			if (ID!="")
			{
				for (int i=0;i<this.ddlStructure.Items.Count;i++)
					if (ID==(this.ddlStructure.Items[i].Value.ToString()))
					{
						// Only the matched item is marked. The earlier reset keeps it the only
						// selected item.
						this.ddlStructure.Items[i].Selected=true;
						break;
					}
			}
		}
		/// <summary>
		/// 设置销售状态的下拉菜单
		/// </summary>
		private void ListAllSaleStatus(int nSaleStatusID,string sSaleStatusDesc)
		{
			// The list is cleared and refilled with one item whose text is the description and
			// whose value is the id, for example id 1 in NewRecord.
			this.ddlSaleStatus.Items.Clear();
			this.ddlSaleStatus.Items.Add(sSaleStatusDesc);
			this.ddlSaleStatus.Items[0].Value=nSaleStatusID.ToString();
		}
		/// <summary>
		/// 币种类型列表框赋值
		/// </summary>
		private void ListAllCurrencySystem(int nProjectID)
		{
			// 查询信息
			CurrencySystemsDetail[] theCurrencySystemsInfo=( new CurrencySystemsDB().rGetCurrencySystemsByProject(nProjectID));

			// 声明DataTable
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(theCurrencySystemsInfo,typeof(CurrencySystemsDetail));

			//判断记录为空时给出提示
			if(dt.Rows.Count == 0)
			{
				// An empty currency result gets one added row, so the list is not empty when
				// InsertHouse reads SelectedItem.
				DataRow dr = dt.NewRow();
				dr["sCurrencySystemCode"]="RMB";
				dr["sCurrencySystemCode"] = "人民币";
				dt.Rows.InsertAt(dr,0);
			}

			// The project's currencies, or the single added row, become the list items.
			this.ddlCurrencySystem.DataSource = dt;
			this.ddlCurrencySystem.DataBind();
		}
		/// <summary>
		/// 设置币种下拉菜单被选中信息
		/// </summary>
		/// <param name="ID"></param>
		private void DropDownlistSelectedCurrencySystem(string ID)
		{
			// Matches the currency code against item values. DataRefash calls this method twice,
			// and each call marks the first item whose value equals ID.
			if (ID!="")
			{
				for (int i=0;i<this.ddlCurrencySystem.Items.Count;i++)
					if (ID==(this.ddlCurrencySystem.Items[i].Value.ToString()))
					{
						this.ddlCurrencySystem.Items[i].Selected=true;
						break;
					}
			}
		}
		/// <summary>
		/// 设置房屋用途的下拉菜单
		/// </summary>
		private void ListAllHouseUse()
		{
			// 定义要查询的列
			string[] sQueryContent;
			sQueryContent = new string[2] {"nID","sParameterValue"};

			// 定义查询条件参数名
			string[] sParamName;
			sParamName = new string[1] {"sParameterName"};

			// 定义查询条件参数值
			string[] sParamValue;
			// House uses are parameter rows named HouseUseID.
			sParamValue = new string[1] {"='HouseUseID'"};

			// 查询信息
			RunTimeParameterDetail[] theHouseUserInfo=(new RunTimeParameterDB().GetRunTimeParameterInfo(sQueryContent,sParamName,sParamValue));

			// Only this list query is checked for null. A null result takes the else branch, which
			// builds a table by hand.
			if(theHouseUserInfo != null)
			{
				// 声明DataTable
				DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(theHouseUserInfo,typeof(RunTimeParameterDetail));

				//判断记录为空时给出提示
				if(dt.Rows.Count == 0)
				{
					// An empty but non-null result gets the same placeholder row as the other
					// lists.
					DataRow dr = dt.NewRow();
					dr["nID"]="-1";
					dr["sParameterValue"] = "没有数据";
					dt.Rows.InsertAt(dr,0);
				}
				this.ddlHouseUse.DataSource = dt;
				this.ddlHouseUse.DataBind();
			}
			else
			{
				// The hand-built table has the same two columns as the converted one, so the
				// binding fields resolve in either case.
				DataTable dt=new DataTable();
				dt.Columns.Add(new DataColumn("nID", typeof(int)));
				dt.Columns.Add(new DataColumn("sParameterValue", typeof(string)));
				DataRow dr = dt.NewRow();
				dr["nID"]="-1";
				dr["sParameterValue"] = "没有数据";
				dt.Rows.InsertAt(dr,0);
				this.ddlHouseUse.DataSource = dt;
				this.ddlHouseUse.DataBind();			
			}
		}
		/// <summary>
		/// 设置房屋用途的下拉菜单
		/// </summary>
		/// <param name="ID"></param>
		private void DropDownlistSelectedHouseUse(string ID)
		{
			// Matches the house use id as text and stops at the first match.
			if (ID!="")
			{
				for (int i=0;i<this.ddlHouseUse.Items.Count;i++)
					if (ID==(this.ddlHouseUse.Items[i].Value.ToString()))
					{
						this.ddlHouseUse.Items[i].Selected=true;
						break;
					}
			}
		}
		/// <summary>
		/// 售期列表框赋值
		/// </summary>
		private void ListAllPeriod(int nProjectID)
		{
			// 定义要查询的列
			string[] sQueryContent;
			// Periods are listed by id and name for the given project.
			sQueryContent = new string[2] {"nID","sPeriodName"};

			// 定义查询条件参数名
			string[] sParamName;
			sParamName = new string[1] {"nProjectID"};

			// 定义查询条件参数值
			string[] sParamValue;
			// The operator is embedded in the value, as in ListAllHouseType.
			sParamValue = new string[1] {"="+nProjectID.ToString()};

			// 查询信息
			TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","ListAllPeriod","sQueryContent="+sQueryContent+", sParamName="+sParamName+", sParamValue="+sParamValue);
			// The returned periods are converted to a table for binding.
			ProjectPeriodsDetail[] theProjectPeriodsInfos=(new ProjectPeriodsDB().GetProjectPeriodsInfo(sQueryContent,sParamName,sParamValue));

			// 声明DataTable
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(theProjectPeriodsInfos,typeof(ProjectPeriodsDetail));

			//判断记录为空时给出提示
			if(dt.Rows.Count == 0)
			{
				// An empty result gets a placeholder row, whose value is then what the save paths
				// parse for nPeriodID.
				DataRow dr = dt.NewRow();
				dr["nID"]="-1";
				dr["sPeriodName"] = "没有数据";
				dt.Rows.InsertAt(dr,0);
			}
			this.ddlPeriNo.DataSource = dt;
			this.ddlPeriNo.DataBind();
		}
		/// <summary>
		/// 设置售期下拉菜单被选中信息
		/// </summary>
		/// <param name="ID"></param>
		private void DropDownlistSelectedPeriod(string ID)
		{
			// Matches the period id as text and stops at the first match.
			if (ID!="")
			{
				for (int i=0;i<this.ddlPeriNo.Items.Count;i++)
					if (ID==(this.ddlPeriNo.Items[i].Value.ToString()))
					{
						this.ddlPeriNo.Items[i].Selected=true;
						break;
					}
			}
		}
		/// <summary>
		/// 列表类型取值
		/// </summary>
		private void ListAllFaceTo()
		{
			// 定义要查询的列
			string[] sQueryContent;
			// Orientations are parameter rows named FaceTo.
			sQueryContent = new string[2] {"nID","sParameterValue"};

			// 定义查询条件参数名
			string[] sParamName;
			sParamName = new string[1] {"sParameterName"};

			// 定义查询条件参数值
			string[] sParamValue;
			// The filter value carries its operator and quotes.
			sParamValue = new string[1] {"='FaceTo'"};

			// 查询信息
			TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","ListAllFaceTo","sQueryContent="+sQueryContent+", sParamName="+sParamName+", sParamValue="+sParamValue);
			// Parameter rows are converted to a table and bound like the structure list.
			RunTimeParameterDetail[] theFaceToInfo=(new RunTimeParameterDB().GetRunTimeParameterInfo(sQueryContent,sParamName,sParamValue));

			// 声明DataTable
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(theFaceToInfo,typeof(RunTimeParameterDetail));

			//判断记录为空时给出提示
			if(dt.Rows.Count == 0)
			{
				// An empty result gets a placeholder row.
				DataRow dr = dt.NewRow();
				dr["nID"]="-1";
				dr["sParameterValue"] = "没有数据";
				dt.Rows.InsertAt(dr,0);
			}
			this.ddlFaceTo.DataSource = dt;
			this.ddlFaceTo.DataBind();
		}
		/// <summary>
		/// 设置朝向下拉菜单被选中信息
		/// </summary>
		/// <param name="ID"></param>
		private void DropDownlistSelectedFaceTo(string ID)
		{
			// Matches the stored orientation string against item values.
			if (ID!="")
			{
				for (int i=0;i<this.ddlFaceTo.Items.Count;i++)
					if (ID==(this.ddlFaceTo.Items[i].Value.ToString()))
					{
						this.ddlFaceTo.Items[i].Selected=true;
						break;
					}
			}
		}
		/// <summary>
		/// 列表类型取值
		/// </summary>
		private void ListAllBuildType()
		{
			// 定义要查询的列
			string[] sQueryContent;
			// Build types are parameter rows named BuildTypeID.
			sQueryContent = new string[2] {"nID","sParameterValue"};

			// 定义查询条件参数名
			string[] sParamName;
			sParamName = new string[1] {"sParameterName"};

			// 定义查询条件参数值
			string[] sParamValue;
			// The filter value carries its operator and quotes.
			sParamValue = new string[1] {"='BuildTypeID'"};

			// 查询信息
			TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","ListAllBuildType","sQueryContent="+sQueryContent+", sParamName="+sParamName+", sParamValue="+sParamValue);
			// Parameter rows are converted to a table and bound like the structure list.
			RunTimeParameterDetail[] theBuildTypeInfo=(new RunTimeParameterDB().GetRunTimeParameterInfo(sQueryContent,sParamName,sParamValue));

			// 声明DataTable
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(theBuildTypeInfo,typeof(RunTimeParameterDetail));

			//判断记录为空时给出提示
			if(dt.Rows.Count == 0)
			{
				// An empty result gets a placeholder row.
				DataRow dr = dt.NewRow();
				dr["nID"]="-1";
				dr["sParameterValue"] = "没有数据";
				dt.Rows.InsertAt(dr,0);
			}
			this.ddlBuildType.DataSource = dt;
			this.ddlBuildType.DataBind();
		}
		/// <summary>
		/// 设置建筑类型下拉菜单被选中信息
		/// </summary>
		/// <param name="ID"></param>
		private void DropDownlistSelectedBuildType(string ID)
		{
			// Matches the stored build-type string against item values.
			if (ID!="")
			{
				for (int i=0;i<this.ddlBuildType.Items.Count;i++)
					if (ID==(this.ddlBuildType.Items[i].Value.ToString()))
					{
						this.ddlBuildType.Items[i].Selected=true;
						break;
					}
			}
		}
		/// <summary>
		/// 设置是否平账下拉菜单被选中信息
		/// </summary>
		/// <param name="ID"></param>
		private void DropDownlistSelectedIsBalanced(string ID)
		{
			// Items come from markup, since this list is never bound here. The stored flag is
			// compared as text.
			if (ID!="")
			{
				for (int i=0;i<this.ddlIsBalanced.Items.Count;i++)
					if (ID==(this.ddlIsBalanced.Items[i].Value.ToString()))
					{
						this.ddlIsBalanced.Items[i].Selected=true;
						break;
					}
			}
		}

		private void txtsHouseNo_TextChanged(object sender, System.EventArgs e)
		{
			// Both copies start as the full house code, and the region and building parts are cut
			// out of them. Example: "A-B1-1-302" gives region "A".
			string sRegionCode=this.txtsHouseCode.Text;
			string sBuildingCode=this.txtsHouseCode.Text;
			// A code with no dash makes IndexOf return -1, and Substring then throws
			// ArgumentOutOfRangeException.
			sRegionCode =sRegionCode.Substring(0,sRegionCode.IndexOf("-"));
			// With "A-B1-1-302", the text after "A-" is "B1-1-302", and its part before the next
			// dash is "B1".
			if (sBuildingCode.Length>1)
			{
				sBuildingCode=sBuildingCode.Substring(sRegionCode.Length+1,sBuildingCode.Length-sRegionCode.Length-1);
				sBuildingCode=sBuildingCode.Substring(0,sBuildingCode.IndexOf("-"));
			}
			// Rebuilds the code from the kept region and building parts and the current unit,
			// floor and house number boxes. For example, changing the house number to "05" gives
			// "A-B1-1-305".
			this.txtsHouseCode.Text=sRegionCode+"-"+sBuildingCode+"-"+this.txtsUnitName.Text+"-"+this.txtsFloorName.Text+this.txtsHouseNo.Text;
		}

		private void txtdlBuildArea_TextChanged(object sender, System.EventArgs e)
		{
			// Wired to TextChanged of both the build area and unit price boxes, so it runs on a
			// postback after either one changes.
			CheckData checkdata=new CheckData();
			// The total is replaced only when both texts parse. Example: area 89.5 and price 12000
			// give "1074000.0". If either fails, the old total stays.
			if (checkdata.IfStrToDecimal(txtdlBuildArea.Text.ToString())&&checkdata.IfStrToDecimal(txtdlUnitPrice.Text.ToString()))
				txtdlTotalPrices.Text=(decimal.Parse(txtdlBuildArea.Text.ToString())*decimal.Parse(txtdlUnitPrice.Text.ToString())).ToString();
		}

		/// <summary>
		/// Generic selection helper. Unlike the typed versions, it clears the old selection itself,
		/// but only when a matching value is found.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if (ID!="")
			{
				for (int i=0;i<ddlObject.Items.Count;i++)
					if (ID==(ddlObject.Items[i].Value.ToString()))
					{
						// Clearing right before marking ensures only one item is selected, even if
						// one was already selected from a previous request.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
			}
		}
	}
}
