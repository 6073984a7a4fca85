/*
 * Serves one form for adding or editing a competitor building record, with each text box mapped to
 * a property of CompetitorBuildingDetail. On the first request, Page_Load reads the mode and the
 * company, project and object IDs from the query string into hidden text boxes. It then either
 * fills the form through LoadData or pre-fills today's dates. Every later postback reads its state
 * from those hidden boxes. Save runs ButtonSave, which copies the form into a detail object,
 * inserts or updates it through CompetitorBuildingDB, writes an event log row, then redirects to
 * CompetitorBuildingMain.aspx or writes an error alert; Cancel redirects there directly.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.Include;

using CALDETEC.Common.Debug;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// Relies on members reached through the PageBase base class: nGetCompanyID, nGetProjectID and
	/// nGetUserID as ID sources, rOperatorDetail for the log entry, and CALDETEC_PageInit during
	/// initialisation.
	/// </summary>
	public class Competitor_New : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.TextBox txtObjectName;
		protected System.Web.UI.WebControls.TextBox txtTelephone;
		/// <summary>
		/// ButtonSave parses the selected item's Value with int.Parse, so every item here needs an
		/// integer value.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlSaleType;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.TextBox txtHouseUse;
		protected System.Web.UI.WebControls.TextBox txtDeveloper;
		protected System.Web.UI.WebControls.TextBox txtPlaner;
		protected System.Web.UI.WebControls.TextBox txtDesigner;
		protected System.Web.UI.WebControls.TextBox txtBuilder;
		protected System.Web.UI.WebControls.TextBox txtSurveillanceCompany;
		protected System.Web.UI.WebControls.TextBox txtHouseManage;
		protected System.Web.UI.WebControls.TextBox txtIndustryCharge;
		protected System.Web.UI.WebControls.TextBox txtCustomerSource;
		protected System.Web.UI.WebControls.TextBox txtSaleAnalyse;
		protected System.Web.UI.WebControls.TextBox txtProjectScore;
		protected System.Web.UI.WebControls.TextBox txtInvestigateResult;
		protected System.Web.UI.WebControls.TextBox txtInvestigater;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.Image Image7;
		protected System.Web.UI.WebControls.Image Image8;
		protected System.Web.UI.WebControls.TextBox txtInvestigateDate;
		protected System.Web.UI.WebControls.TextBox txtNatureCondition;
		/// <summary>
		/// Holds the value stored in and read from the sTraffic property.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtraffic;
		protected System.Web.UI.WebControls.TextBox txtEducation;
		protected System.Web.UI.WebControls.TextBox txtCommerce;
		protected System.Web.UI.WebControls.TextBox txtBuildArea;
		protected System.Web.UI.WebControls.TextBox txtTotalArea;
		protected System.Web.UI.WebControls.TextBox txtHouseCount;
		protected System.Web.UI.WebControls.TextBox txtVirescenceRate;
		protected System.Web.UI.WebControls.TextBox txtCapacityRate;
		protected System.Web.UI.WebControls.TextBox txtBulidLayout;
		protected System.Web.UI.WebControls.TextBox txtBulidPeriod;
		protected System.Web.UI.WebControls.TextBox txtBulidSize;
		protected System.Web.UI.WebControls.TextBox txtBulidType;
		protected System.Web.UI.WebControls.TextBox txtBulidStructure;
		protected System.Web.UI.WebControls.TextBox txtClubArea;
		protected System.Web.UI.WebControls.TextBox txtClubFunction;
		protected System.Web.UI.WebControls.TextBox txtClubManageType;
		protected System.Web.UI.WebControls.TextBox txtParkingRate;
		protected System.Web.UI.WebControls.TextBox txtParkingPrice;
		protected System.Web.UI.WebControls.TextBox txtOtherEquipment;
		protected System.Web.UI.WebControls.TextBox txtAroundDescription;
		protected System.Web.UI.WebControls.TextBox txtHouseTypeLayout;
		protected System.Web.UI.WebControls.TextBox txtHouseType;
		protected System.Web.UI.WebControls.TextBox txtHouseArea;
		protected System.Web.UI.WebControls.TextBox txtHouseFace;
		protected System.Web.UI.WebControls.TextBox txtHouseCountAndRate;
		protected System.Web.UI.WebControls.TextBox txtHouseUnitPrice;
		protected System.Web.UI.WebControls.TextBox txtFloorPriceDfference;
		protected System.Web.UI.WebControls.TextBox txtTotalPriceDfference;
		protected System.Web.UI.WebControls.TextBox txtSaleCondition;
		protected System.Web.UI.WebControls.TextBox txtHouseTypeScore;
		protected System.Web.UI.WebControls.TextBox txtWholeSpecialty;
		protected System.Web.UI.WebControls.TextBox txtOutsideFitment;
		protected System.Web.UI.WebControls.TextBox txtCommonFitment;
		protected System.Web.UI.WebControls.TextBox txtInsideFitment;
		protected System.Web.UI.WebControls.TextBox txtHeatingType;
		protected System.Web.UI.WebControls.TextBox txtCoolType;
		protected System.Web.UI.WebControls.TextBox txtHotwater;
		protected System.Web.UI.WebControls.TextBox txtDrinkingwater;
		protected System.Web.UI.WebControls.TextBox txtTVType;
		protected System.Web.UI.WebControls.TextBox txtCommunicationType;
		protected System.Web.UI.WebControls.TextBox txtIntelligentize;
		protected System.Web.UI.WebControls.TextBox txtOtherDivice;
		protected System.Web.UI.WebControls.TextBox txtCertificateCondition;
		protected System.Web.UI.WebControls.TextBox txtSalingCondition;
		protected System.Web.UI.WebControls.TextBox txtSaleTime;
		protected System.Web.UI.WebControls.TextBox txtSalePrice;
		protected System.Web.UI.WebControls.TextBox txtBeginSaleDate;
		protected System.Web.UI.WebControls.TextBox txtBeginSalePrice;
		protected System.Web.UI.WebControls.TextBox txtBeginSalePolicy;
		protected System.Web.UI.WebControls.TextBox txtCurrentSalePrice;
		protected System.Web.UI.WebControls.TextBox txtSaleSchedule;
		protected System.Web.UI.WebControls.TextBox txtMortgageCondition;
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		protected System.Web.UI.WebControls.TextBox txtPriceAnalyse;
		protected System.Web.UI.WebControls.TextBox txtAdCondition;
		protected System.Web.UI.WebControls.TextBox txtSalePlace;
		protected System.Web.UI.WebControls.TextBox txtTempletCondition;
		protected System.Web.UI.WebControls.TextBox txtVisualCondition;
		protected System.Web.UI.WebControls.TextBox txtSalesPromotion;
		protected System.Web.UI.WebControls.TextBox txtOtherSaleCondition;
		protected System.Web.UI.WebControls.Panel pnl;
		/// <summary>
		/// Always cast to CALDETEC.Web.PublicPage.County; ShowCounty fills it and GetCountyValue
		/// reads the chosen value, which ButtonSave parses as the city ID.
		/// </summary>
		public System.Web.UI.UserControl UCCounty;
		/// <summary>
		/// Carries the mode between requests; "insert" or "update" is compared case-insensitively,
		/// and any other text makes ButtonSave take neither the insert nor the update branch.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		/// <summary>
		/// Object ID kept across postbacks; 0 means no existing record, and ButtonSave parses it
		/// with int.Parse on every save.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnObjectID;
		/// <summary>
		/// Company ID kept across postbacks for the save, the event log and the return URL.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		/// <summary>
		/// Project ID kept across postbacks for the save, the event log and the return URL.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		/// <summary>
		/// Always cast to UCButtonList, whose ibtSave and ibtCancel image buttons are wired in
		/// OnInit.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Setup runs only on the first GET; on a postback the text boxes keep their posted
			// values, so reloading here would overwrite the user's edits.
			if (!IsPostBack)
			{
				string strSaveStatus="insert";
				// With no sSaveStatus parameter the page opens in insert mode.
				if (Request.Params["sSaveStatus"] != null)  strSaveStatus=Request.Params["sSaveStatus"].ToString();
				txtSaveStatus.Text=strSaveStatus;
				// Must run before LoadData, because LoadData reads the object ID from
				// txtnObjectID, which this call fills.
				GetAndSetParameter();
				
				// ToLower makes "Update" or "UPDATE" also load the record; any other value is
				// treated like insert here.
				if (strSaveStatus.ToLower()=="update")
					LoadData();
				else
				{
					((CALDETEC.Web.PublicPage.County)UCCounty).ShowCounty("0","UCCounty_",true);
					// A new record starts with today's date in all three date boxes, formatted by
					// the current culture's short date pattern.
					txtBeginSaleDate.Text=DateTime.Now.ToShortDateString();
					txtSaleTime.Text=DateTime.Now.ToShortDateString();
					txtInvestigateDate.Text=DateTime.Now.ToShortDateString();
				}
			}
		}
 
		#region Web 窗体设计器生成的代码

		/// <summary>
		/// Event wiring happens here rather than in Page_Load so that it is redone on every
		/// request, postbacks included; ASP.NET raises the click events after Load, and unwired
		/// buttons would do nothing.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The base initialisation runs before CALDETEC_PageInit, and both run before the
			// button handlers are attached.
			base.OnInit(e);
			CALDETEC_PageInit(this);

			((UCButtonList)myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(ibtCancel_Click);
			((UCButtonList)myUCButtonList).ibtSave.Click += new ImageClickEventHandler(ibtSave_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

 
		/// <summary>
		/// 设置参数、按钮
		/// </summary>
		public void GetAndSetParameter()
		{
			// Each ID prefers a non-blank query-string value and otherwise falls back, then is
			// stored as text in its hidden box.
			int nProjectID;
			int nCompanyID;
			int nObjectID;
			// A value that is present but not numeric, such as "abc", makes int.Parse throw a
			// FormatException; only null or whitespace takes the fallback.
			if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = nGetCompanyID();
			txtnCompanyID.Text = nCompanyID.ToString();  
			if (Request.Params["nProjectID"] != null && Request.Params["nProjectID"].Trim() != "")
				nProjectID = int.Parse( Request.Params["nProjectID"].ToString() );
			else
				nProjectID = nGetProjectID();
			txtnProjectID.Text= nProjectID.ToString();
			// No fallback source exists for the object ID, so a missing value becomes 0, which
			// LoadData treats as no record.
			if (Request.Params["nObjectID"] != null && Request.Params["nObjectID"].Trim() != "")
				nObjectID = int.Parse( Request.Params["nObjectID"].ToString() );
			else
				nObjectID = 0;
			txtnObjectID.Text = nObjectID.ToString();
			((UCButtonList)myUCButtonList).ibtListSaveAndCancel(); 
		}
		
		/// <summary>
		/// Fills every form field from the stored record; the matching assignments in ButtonSave
		/// run in the opposite direction, so a field added to one belongs in the other as well.
		/// </summary>
		private void LoadData()
		{
			// Reads the ID back from the hidden box that GetAndSetParameter filled earlier in the
			// same request.
			int nObjectID=int.Parse(this.txtnObjectID.Text);
			if (nObjectID!=0)
			{
				CompetitorBuildingDB CompetitorBuildingData = new CompetitorBuildingDB();
				CompetitorBuildingDetail CompetitorBuildingInfo = CompetitorBuildingData.GetCompetitorBuildingInfo(nObjectID);
				// If no record is found, the form is left with its empty defaults and the county
				// control is not filled at all.
				if (CompetitorBuildingInfo == null) return;
			
				txtObjectName.Text=CompetitorBuildingInfo.sObjectName; 
				txtTelephone.Text=CompetitorBuildingInfo.sTelephone; 
				txtLocation.Text=CompetitorBuildingInfo.sLocation; 
				txtHouseUse.Text=CompetitorBuildingInfo.sHouseUse; 
				txtDeveloper.Text=CompetitorBuildingInfo.sDeveloper; 
				txtPlaner.Text=CompetitorBuildingInfo.sPlaner; 
				txtDesigner.Text=CompetitorBuildingInfo.sDesigner; 
				txtBuilder.Text=CompetitorBuildingInfo.sBuilder; 
				txtSurveillanceCompany.Text=CompetitorBuildingInfo.sSurveillanceCompany; 
				txtHouseManage.Text=CompetitorBuildingInfo.sHouseManage; 
				txtIndustryCharge.Text=CompetitorBuildingInfo.sIndustryCharge; 
				txtCustomerSource.Text=CompetitorBuildingInfo.sCustomerSource; 
				txtSaleAnalyse.Text=CompetitorBuildingInfo.sSaleAnalyse; 
				txtProjectScore.Text=CompetitorBuildingInfo.sProjectScore; 
				txtInvestigateResult.Text=CompetitorBuildingInfo.sInvestigateResult; 
				txtInvestigater.Text=CompetitorBuildingInfo.sInvestigater; 
				txtInvestigateDate.Text=CompetitorBuildingInfo.dtInvestigateDate.ToShortDateString(); 
                // A stored date whose short-date text is exactly "1900-1-1" is shown as an empty
                // box; the comparison is on text, so it depends on the culture's date format.
                if(txtInvestigateDate.Text=="1900-1-1"){txtInvestigateDate.Text="";}
                
				((CALDETEC.Web.PublicPage.County)UCCounty).ShowCounty(CompetitorBuildingInfo.nCityID.ToString(),"UCCounty_",true);
				// The sale type is selected by matching the stored integer, as text, against item
				// values.
				ddlSelected(ddlSaleType,CompetitorBuildingInfo.nSaleType.ToString());
				txtCommerce.Text=CompetitorBuildingInfo.sCommerce; 
				txtEducation.Text=CompetitorBuildingInfo.sEducation; 
				txtNatureCondition.Text=CompetitorBuildingInfo.sNatureCondition; 
				txtraffic.Text=CompetitorBuildingInfo.sTraffic; 
				txtBuildArea.Text=CompetitorBuildingInfo.sBuildArea; 
				txtTotalArea.Text=CompetitorBuildingInfo.sTotalArea; 
				txtHouseCount.Text=CompetitorBuildingInfo.sHouseCount; 
				txtVirescenceRate.Text=CompetitorBuildingInfo.sVirescenceRate; 
				txtCapacityRate.Text=CompetitorBuildingInfo.sCapacityRate; 
				txtBulidLayout.Text=CompetitorBuildingInfo.sBulidLayout; 
				txtBulidPeriod.Text=CompetitorBuildingInfo.sBulidPeriod; 
				txtBulidSize.Text=CompetitorBuildingInfo.sBulidSize; 
				txtBulidType.Text=CompetitorBuildingInfo.sBulidType; 
				txtBulidStructure.Text=CompetitorBuildingInfo.sBulidStructure; 
				txtClubArea.Text=CompetitorBuildingInfo.sClubArea; 
				txtClubFunction.Text=CompetitorBuildingInfo.sClubFunction; 
				txtClubManageType.Text=CompetitorBuildingInfo.sClubManageType; 
				txtParkingRate.Text=CompetitorBuildingInfo.sParkingRate; 
				txtParkingPrice.Text=CompetitorBuildingInfo.sParkingPrice; 
				txtOtherEquipment.Text=CompetitorBuildingInfo.sOtherEquipment; 
				txtAroundDescription.Text=CompetitorBuildingInfo.sAroundDescription; 
				txtHouseTypeLayout.Text=CompetitorBuildingInfo.sHouseTypeLayout; 
				txtHouseType.Text=CompetitorBuildingInfo.sHouseType; 
				txtHouseArea.Text=CompetitorBuildingInfo.sHouseArea; 
				txtHouseFace.Text=CompetitorBuildingInfo.sHouseFace; 
				txtHouseCountAndRate.Text=CompetitorBuildingInfo.sHouseCountAndRate; 
				txtHouseUnitPrice.Text=CompetitorBuildingInfo.sHouseUnitPrice; 
				txtFloorPriceDfference.Text=CompetitorBuildingInfo.sFloorPriceDfference;
                txtTotalPriceDfference.Text = CompetitorBuildingInfo.sTotalPriceDfference;
				txtSaleCondition.Text=CompetitorBuildingInfo.sSaleCondition; 
				txtHouseTypeScore.Text=CompetitorBuildingInfo.sHouseTypeScore; 
				txtWholeSpecialty.Text=CompetitorBuildingInfo.sWholeSpecialty; 
				txtOutsideFitment.Text=CompetitorBuildingInfo.sOutsideFitment; 
				txtCommonFitment.Text=CompetitorBuildingInfo.sCommonFitment; 
				txtInsideFitment.Text=CompetitorBuildingInfo.sInsideFitment; 
				txtHeatingType.Text=CompetitorBuildingInfo.sHeatingType; 
				txtCoolType.Text=CompetitorBuildingInfo.sCoolType; 
				txtHotwater.Text=CompetitorBuildingInfo.sHotwater; 
				txtDrinkingwater.Text=CompetitorBuildingInfo.sDrinkingwater; 
				txtTVType.Text=CompetitorBuildingInfo.sTVType; 
				txtCommunicationType.Text=CompetitorBuildingInfo.sCommunicationType; 
				txtIntelligentize.Text=CompetitorBuildingInfo.sIntelligentize;
                txtOtherDivice.Text = CompetitorBuildingInfo.sOtherDivice;
				txtCertificateCondition.Text=CompetitorBuildingInfo.sCertificateCondition; 
				txtSalingCondition.Text=CompetitorBuildingInfo.sSalingCondition; 
				txtSalePrice.Text=CompetitorBuildingInfo.sSalePrice; 
				txtBeginSalePrice.Text=CompetitorBuildingInfo.sBeginSalePrice; 
				txtBeginSalePolicy.Text=CompetitorBuildingInfo.sBeginSalePolicy; 
				txtCurrentSalePrice.Text=CompetitorBuildingInfo.sCurrentSalePrice; 
				txtSaleSchedule.Text=CompetitorBuildingInfo.sSaleSchedule; 
				txtMortgageCondition.Text=CompetitorBuildingInfo.sMortgageCondition; 
				txtDiscount.Text=CompetitorBuildingInfo.sDiscount; 
				txtPriceAnalyse.Text=CompetitorBuildingInfo.sPriceAnalyse;
			    // The sale time is a plain string property, so it is copied as is, whereas the two
			    // date fields are formatted from DateTime.
			    txtSaleTime.Text=CompetitorBuildingInfo.sSaleTime; 
				txtBeginSaleDate.Text=CompetitorBuildingInfo.dtBeginSaleDate.ToShortDateString(); 
				txtAdCondition.Text=CompetitorBuildingInfo.sAdCondition; 
				txtSalePlace.Text=CompetitorBuildingInfo.sSalePlace; 
				txtTempletCondition.Text=CompetitorBuildingInfo.sTempletCondition; 
				txtVisualCondition.Text=CompetitorBuildingInfo.sVisualCondition; 
				txtSalesPromotion.Text=CompetitorBuildingInfo.sSalesPromotion; 
				txtOtherSaleCondition.Text=CompetitorBuildingInfo.sOtherSaleCondition; 
			}
		} 

		/// <summary>
		/// 指定下拉框值
		/// </summary>
		/// <param name="ddlObject"></param>
		/// <param name="ID"></param>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			// An empty ID leaves the current selection unchanged, and so does an ID that matches
			// no item.
			if (ID!="")
			{
                for (int i = 0; i < ddlObject.Items.Count; i++)
					if (ID == ddlObject.Items[i].Value.ToString() )
					{
						// Clearing the selection first ensures that only one item ends up
						// selected, which a DropDownList requires when it renders. Example: for
						// items "1","2","3" and ID "2", index 1 is selected and the loop stops.
						ddlObject.SelectedIndex=-1;  
						ddlObject.Items[i].Selected=true; 
						break; 
					}
			}
		} 

		
		#region 事件
		private void ibtSave_Click(object sender, ImageClickEventArgs e)
		{//保存
			#region 清除Session中的Index		
			// Only a new record clears the two session keys; an update leaves them in place.
			if (txtSaveStatus.Text.Trim().ToLower() == "insert")
			{//插入
				Session.Remove("Object_PageIndex");
				Session.Remove("Object_SelectIndex");
			}
			#endregion

			// ButtonSave does the validation and saving itself; this handler only adds the session
			// cleanup.
			ButtonSave();   
		}
		
		private void ibtCancel_Click(object sender, ImageClickEventArgs e)
		{//取消
			// Returns to the list page with the current company and project and nReturnStatus=0,
			// the same URL a successful save uses.
			string js="CompetitorBuildingMain.aspx?nCompanyID="+txtnCompanyID.Text+"&nProjectID="+txtnProjectID.Text+"&nReturnStatus=0";
			Response.Redirect(js);
		}
  
		public void ButtonSave()
		{/////////////////////////////////////保存 
			// If any validator on the page fails, nothing is saved, logged or redirected, and the
			// page simply re-renders.
			if (Page.IsValid)
			{
				// The IDs come from the hidden boxes, not the query string, because a postback
				// does not carry the original query parameters.
				int nCompanyID=int.Parse(this.txtnCompanyID.Text);
				int nProjectID=int.Parse(this.txtnProjectID.Text);
				int nObjectID=int.Parse(this.txtnObjectID.Text);
				string strSaveStatus=this.txtSaveStatus.Text;
				CompetitorBuildingDetail CompetitorBuildingInfo= new CompetitorBuildingDetail();  
				// Insert starts from a fresh detail object stamped with company and project;
				// update starts from the stored record, so properties this form does not edit keep
				// their saved values.
				if (strSaveStatus.ToLower()=="insert")  
				{
					CompetitorBuildingInfo.nCompanyID=int.Parse(this.txtnCompanyID.Text);
					CompetitorBuildingInfo.nProjectID=int.Parse(this.txtnProjectID.Text);
				}
				else if(strSaveStatus.ToLower()=="update")
				{
					CompetitorBuildingDB CompetitorBuildingData = new CompetitorBuildingDB();
					// The stored record is re-read here rather than taken from LoadData, because
					// no object survives between requests.
					CompetitorBuildingInfo=CompetitorBuildingData.GetCompetitorBuildingInfo(nObjectID);
				}
				CompetitorBuildingInfo.sObjectName=txtObjectName.Text; 
				CompetitorBuildingInfo.sTelephone=txtTelephone.Text; 
				CompetitorBuildingInfo.sLocation=txtLocation.Text; 
				CompetitorBuildingInfo.sHouseUse=txtHouseUse.Text; 
				CompetitorBuildingInfo.sDeveloper=txtDeveloper.Text; 
				CompetitorBuildingInfo.sPlaner=txtPlaner.Text; 
				CompetitorBuildingInfo.sDesigner=txtDesigner.Text; 
				CompetitorBuildingInfo.sBuilder=txtBuilder.Text; 
				CompetitorBuildingInfo.sSurveillanceCompany=txtSurveillanceCompany.Text; 
				CompetitorBuildingInfo.sHouseManage=txtHouseManage.Text; 
				CompetitorBuildingInfo.sIndustryCharge=txtIndustryCharge.Text; 
				CompetitorBuildingInfo.sCustomerSource=txtCustomerSource.Text; 
				CompetitorBuildingInfo.sSaleAnalyse=txtSaleAnalyse.Text; 
				CompetitorBuildingInfo.sProjectScore=txtProjectScore.Text; 
				CompetitorBuildingInfo.sInvestigateResult=txtInvestigateResult.Text; 
				CompetitorBuildingInfo.sInvestigater=txtInvestigater.Text; 
				// The date is assigned only when CheckData accepts the text; otherwise insert
				// keeps the new object's default and update keeps the previously stored date.
				if (new CheckData().IfStrtoDateTime(txtInvestigateDate.Text)) 
					CompetitorBuildingInfo.dtInvestigateDate=DateTime.Parse(txtInvestigateDate.Text);   
					 
				// Throws if no item is selected or its value is not an integer.
				CompetitorBuildingInfo.nSaleType=int.Parse(ddlSaleType.SelectedItem.Value); 
				// The county control's returned value must be integer text, or int.Parse throws.
				CompetitorBuildingInfo.nCityID=int.Parse(((CALDETEC.Web.PublicPage.County)UCCounty).GetCountyValue());  
				CompetitorBuildingInfo.sCommerce=txtCommerce.Text; 
				CompetitorBuildingInfo.sEducation=txtEducation.Text; 
				CompetitorBuildingInfo.sNatureCondition=txtNatureCondition.Text; 
				CompetitorBuildingInfo.sTraffic=txtraffic.Text; 
				CompetitorBuildingInfo.sBuildArea=txtBuildArea.Text; 
				CompetitorBuildingInfo.sTotalArea=txtTotalArea.Text; 
				CompetitorBuildingInfo.sHouseCount=txtHouseCount.Text; 
				CompetitorBuildingInfo.sVirescenceRate=txtVirescenceRate.Text; 
				CompetitorBuildingInfo.sCapacityRate=txtCapacityRate.Text; 
				CompetitorBuildingInfo.sBulidLayout=txtBulidLayout.Text; 
				CompetitorBuildingInfo.sBulidPeriod=txtBulidPeriod.Text; 
				CompetitorBuildingInfo.sBulidSize=txtBulidSize.Text; 
				CompetitorBuildingInfo.sBulidType=txtBulidType.Text; 
				CompetitorBuildingInfo.sBulidStructure=txtBulidStructure.Text; 
				CompetitorBuildingInfo.sClubArea=txtClubArea.Text; 
				CompetitorBuildingInfo.sClubFunction=txtClubFunction.Text; 
				CompetitorBuildingInfo.sClubManageType=txtClubManageType.Text; 
				CompetitorBuildingInfo.sParkingRate=txtParkingRate.Text; 
				CompetitorBuildingInfo.sParkingPrice=txtParkingPrice.Text; 
				CompetitorBuildingInfo.sOtherEquipment=txtOtherEquipment.Text; 
				CompetitorBuildingInfo.sAroundDescription=txtAroundDescription.Text; 
				CompetitorBuildingInfo.sHouseTypeLayout=txtHouseTypeLayout.Text; 
				CompetitorBuildingInfo.sHouseType=txtHouseType.Text; 
				CompetitorBuildingInfo.sHouseArea=txtHouseArea.Text; 
				CompetitorBuildingInfo.sHouseFace=txtHouseFace.Text; 
				CompetitorBuildingInfo.sHouseCountAndRate=txtHouseCountAndRate.Text; 
				CompetitorBuildingInfo.sHouseUnitPrice=txtHouseUnitPrice.Text; 
				CompetitorBuildingInfo.sFloorPriceDfference=txtFloorPriceDfference.Text;
                CompetitorBuildingInfo.sTotalPriceDfference = txtTotalPriceDfference.Text;
				CompetitorBuildingInfo.sSaleCondition=txtSaleCondition.Text; 
				CompetitorBuildingInfo.sHouseTypeScore=txtHouseTypeScore.Text; 
				CompetitorBuildingInfo.sWholeSpecialty=txtWholeSpecialty.Text; 
				CompetitorBuildingInfo.sOutsideFitment=txtOutsideFitment.Text; 
				CompetitorBuildingInfo.sCommonFitment=txtCommonFitment.Text; 
				CompetitorBuildingInfo.sInsideFitment=txtInsideFitment.Text; 
				CompetitorBuildingInfo.sHeatingType=txtHeatingType.Text; 
				CompetitorBuildingInfo.sCoolType=txtCoolType.Text; 
				CompetitorBuildingInfo.sHotwater=txtHotwater.Text; 
				CompetitorBuildingInfo.sDrinkingwater=txtDrinkingwater.Text; 
				CompetitorBuildingInfo.sTVType=txtTVType.Text; 
				CompetitorBuildingInfo.sCommunicationType=txtCommunicationType.Text; 
				CompetitorBuildingInfo.sIntelligentize=txtIntelligentize.Text;
                CompetitorBuildingInfo.sOtherDivice = txtOtherDivice.Text;
				CompetitorBuildingInfo.sCertificateCondition=txtCertificateCondition.Text; 
				CompetitorBuildingInfo.sSalingCondition=txtSalingCondition.Text; 
				CompetitorBuildingInfo.sSaleTime=txtSaleTime.Text; 
				CompetitorBuildingInfo.sSalePrice=txtSalePrice.Text; 
				CompetitorBuildingInfo.sBeginSalePrice=txtBeginSalePrice.Text; 
				CompetitorBuildingInfo.sBeginSalePolicy=txtBeginSalePolicy.Text; 
				CompetitorBuildingInfo.sCurrentSalePrice=txtCurrentSalePrice.Text; 
				CompetitorBuildingInfo.sSaleSchedule=txtSaleSchedule.Text; 
				CompetitorBuildingInfo.sMortgageCondition=txtMortgageCondition.Text; 
				CompetitorBuildingInfo.sDiscount=txtDiscount.Text; 
				CompetitorBuildingInfo.sPriceAnalyse=txtPriceAnalyse.Text; 
				// Same rule as the investigation date: unparsable text leaves the begin-sale date
				// as it was on the object.
				if (new CheckData().IfStrtoDateTime(txtBeginSaleDate.Text)) 
					CompetitorBuildingInfo.dtBeginSaleDate=DateTime.Parse(txtBeginSaleDate.Text);    
 
				CompetitorBuildingInfo.sAdCondition=txtAdCondition.Text; 
				CompetitorBuildingInfo.sSalePlace=txtSalePlace.Text; 
				CompetitorBuildingInfo.sTempletCondition=txtTempletCondition.Text; 
				CompetitorBuildingInfo.sVisualCondition=txtVisualCondition.Text; 
				CompetitorBuildingInfo.sSalesPromotion=txtSalesPromotion.Text; 
				CompetitorBuildingInfo.sOtherSaleCondition=txtOtherSaleCondition.Text; 
				 
				// Logs the complete detail object before the database call, with its type passed
				// so TraceDebug can write its properties.
				TraceDebug.nWriteLog(1, "新增/修改竞争楼盘（ 页面层 ）", " 入口参数： ", CompetitorBuildingInfo,typeof(CompetitorBuildingDetail));
				// Any database exception is swallowed and turned into a negative code (-31601 for
				// insert, -31602 for update), so the code after this point sees a number and never
				// an exception.
				if (strSaveStatus.ToLower()=="insert")
				{//插入
					try
					{
						CompetitorBuildingDB CompetitorBuildingData = new CompetitorBuildingDB();     
						// The insert call's return value is not used; nObjectID keeps the value
						// parsed from txtnObjectID unless the catch replaces it.
						CompetitorBuildingData.nInsertCompetitorBuilding(CompetitorBuildingInfo);   
					}catch{nObjectID=-31601;}
				}
				else if (strSaveStatus.ToLower()=="update")
				{//修改 
					try
					{
						CompetitorBuildingDB CompetitorBuildingData = new CompetitorBuildingDB();     
						// For an update, the value returned by nUpdateCompetitorBuilding becomes
						// the result code that the success check below tests.
						nObjectID=CompetitorBuildingData.nUpdateCompetitorBuilding(CompetitorBuildingInfo);   
					}catch{nObjectID=-31602;}
				}
				#region Insert表EventLogs
				// The log and the event row are written whatever the outcome, so a failed save
				// still leaves a record carrying its negative code.
				TraceDebug.nWriteLog(1, "新增/修改竞争楼盘（ 页面层 ）", "Insert()返回值： ", "nObjectID="+nObjectID.ToString());
				// The event row records time, operator, company, project, user and the resulting
				// ID in its description.
				EventLogsDB EventLogsData = new EventLogsDB();
				EventLogsDetail EventInfo = new EventLogsDetail();
				EventInfo.dtEventTime = DateTime.Now;
				EventInfo.nSystemOperateID = rOperatorDetail.nSystemOperateID;
				EventInfo.nCompanyID  = nCompanyID;
				EventInfo.nProjectID  = nProjectID;
				EventInfo.sDescription = "插入竞争楼盘信息 ID:"+nObjectID.ToString();
				// nGetUserID is a PageBase member, so the user ID comes from there rather than
				// from the form.
				EventInfo.nUserID = nGetUserID();
				EventLogsData.nInsertEventLogs(EventInfo);
				#endregion

				#region 操作结果
				// Zero or any positive value counts as success; every negative value is treated as
				// an error code.
				if (nObjectID >=0)
				{//成功				
					string js="CompetitorBuildingMain.aspx?nCompanyID="+txtnCompanyID.Text+"&nProjectID="+txtnProjectID.Text+"&nReturnStatus=0";
					// Response.Redirect ends the response, so nothing after it in this request is
					// sent to the browser.
					Response.Redirect(js);
				}
				else
				{//失败
					// The negative code is used as the key to fetch a readable error description,
					// which is inserted into a JavaScript alert written into the response.
					try
					{
						ErrorInformationsDB sError = new ErrorInformationsDB();
						ErrorInformationsDetail EInfo = sError.GetErrorInformationsInfo(nObjectID);
						string strErrer="<script language= javascript>alert('操作数据库错误："+EInfo.sErrorDescription+"');</script>";
						Response.Write(strErrer);
						((UCButtonList)myUCButtonList).ibtListSaveAndCancel();
					}
					catch{
						// If looking up the description fails, a fixed alert is written instead
						// and the save and cancel buttons are reset the same way, so the form
						// stays usable for another try.
						string strErrer="<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write(strErrer);
						((UCButtonList)myUCButtonList).ibtListSaveAndCancel();
					}
				}
				#endregion
			}
		}

		#endregion 
	}
}
