/*
 * Creates a new individual customer or edits an existing one, then saves the customer record along
 * with its family structure, relations, intended houses, information source, event and opportunity
 * phase. On the first request, IDs are taken from the query string or session and stored in hidden
 * text boxes, and the lookup lists are filled. The form is then filled either from the database,
 * for Update, or from the current user's XML draft, when the request carries nNewHouseID. A save
 * runs ibtSave_Click, then CheckTheSame, then ButtonSave. If an Insert matches an existing
 * customer, it stops at a confirmation panel whose button calls ButtonSave directly. The doc and
 * OldUser fields are shared by every XML helper and reloaded by each one, and txtScript collects a
 * string of SetValue and loadInfoCome calls built from stored values.
 */
namespace CALDETEC.Web.CustomerInfo
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Xml; 
	using System.Collections; 
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.Web.PublicPage;
	using CALDETEC.Web.Include;
	using CALDETEC.Web.Toolkit;
	using CALDETEC.Common.Debug;


	/// <summary>
	/// A new instance serves each request, so every value that must survive a postback (save mode,
	/// customer, project, company and entity type IDs) is kept in a hidden text box rather than in
	/// a field.
	/// </summary>
	public class UpdatePersonCustomer : PageBase
	{
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.DropDownList ddlEntityType;
		protected System.Web.UI.WebControls.DropDownList ddlSaleActor;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.TextBox txtsNameSpell;
		protected System.Web.UI.WebControls.DropDownList ddlNational;
		protected System.Web.UI.WebControls.RadioButtonList rblSex;
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName;
		protected System.Web.UI.WebControls.TextBox txtsCertificateNo;
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName2;
		protected System.Web.UI.WebControls.TextBox txtsCertificateNo2;
		protected System.Web.UI.WebControls.DropDownList ddlGraduate;
		protected System.Web.UI.WebControls.DropDownList ddlDevelopType;
		protected System.Web.UI.WebControls.DropDownList ddlAgeRange;
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress;
		protected System.Web.UI.WebControls.TextBox txtsIDCard;
		protected System.Web.UI.WebControls.Label lblRegisteredTime;
		/// <summary>
		/// Defaults to 1 in GetAndSetParameter when the query string has no nEntityTypeID;
		/// ButtonSave ignores it and always saves entity type 1.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnEntityTypeID;
		/// <summary>
		/// Holds the literal Insert or Update chosen on the first request; ibtSave_Click,
		/// CheckTheSame, ButtonSave and the draft XML all branch on or store this text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		/// <summary>
		/// Is 0 for a new customer, in which case LoadCustomerData loads nothing.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		/// <summary>
		/// Sent as sExpectBirthday by ButtonSave, but that value is replaced by the posted
		/// txtBirthday whenever the birthday parses as a date.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtExpectBirthday;
		#region define Class field
		#endregion
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.TextBox txtsFirstTelephone;
		protected System.Web.UI.WebControls.TextBox txtsMobile;
		protected System.Web.UI.WebControls.TextBox txtsFamilyTelephone;
		protected System.Web.UI.WebControls.TextBox txtsTelephone;
		protected System.Web.UI.WebControls.TextBox txtsFax;
		protected System.Web.UI.WebControls.TextBox txtsEmail;
		protected System.Web.UI.WebControls.TextBox txtsAddress;
		protected System.Web.UI.WebControls.TextBox txtsPostalNo;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label lblRelationFrame;
		protected System.Web.UI.WebControls.Panel pnlRelation;
		protected System.Web.UI.WebControls.Image Image4;
		/// <summary>
		/// Holds one generated row per family-structure parameter group, each with a
		/// RadioButtonList; Page_Load rebuilds it on every request, and ShowCustomerInfoFromXml and
		/// LoadCustomerData rebuild it again with stored selections.
		/// </summary>
		protected System.Web.UI.WebControls.Table tabFamilyStructure;
		protected System.Web.UI.WebControls.DropDownList ddlMarriage;
		protected System.Web.UI.WebControls.DropDownList ddlCarCount;
		protected System.Web.UI.WebControls.DropDownList ddlHousingType;
		protected System.Web.UI.WebControls.DropDownList ddlHousingKind;
		protected System.Web.UI.WebControls.DropDownList ddlHousingArea;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.DropDownList ddlProfession;
		protected System.Web.UI.WebControls.DropDownList ddlHeadShip;
		protected System.Web.UI.WebControls.TextBox txtsGraduatedFrom;
		protected System.Web.UI.WebControls.TextBox txtWorkShopName;
		protected System.Web.UI.WebControls.Panel Panel4;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton ibtnSearch;
		protected System.Web.UI.WebControls.Label lblIntentFrame;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Image Image7;
		protected System.Web.UI.WebControls.DropDownList ddlInfoComeType;
		protected System.Web.UI.WebControls.DropDownList ddlCognizeMedia;
		protected System.Web.UI.WebControls.TextBox txtTopicConcept;
		protected System.Web.UI.WebControls.TextBox txtFeedBack;
		protected System.Web.UI.WebControls.TextBox txtAttentionMedia;
		protected System.Web.UI.WebControls.Panel Panel5;
		protected System.Web.UI.WebControls.TextBox txtSystemRole;
		protected System.Web.UI.WebControls.TextBox txtUserID;
		#region Define Field
		/// <summary>
		/// A single document shared by every XML helper; each one calls Load first, so its content
		/// is whichever of NewCustomer.xml, CustomerIntentHouse.xml or CustomerRelation.xml was
		/// loaded last.
		/// </summary>
		private System.Xml.XmlDocument doc=new XmlDocument();
		/// <summary>
		/// Cast to UCButtonList to reach its ibtSave and ibtCancel buttons and to call
		/// ibtListSaveAndCancel.
		/// </summary>
		public System.Web.UI.UserControl myUCButtonList;
		/// <summary>
		/// These four controls are cast to County; each is shown with its own id prefix, and only
		/// UCCounty passes true as the third ShowCounty argument.
		/// </summary>
		public System.Web.UI.UserControl UCCounty;
		public System.Web.UI.UserControl UCCounty1;
		public System.Web.UI.UserControl UCCounty2;
		public System.Web.UI.UserControl UCCounty3;
		/// <summary>
		/// Reassigned by every XML helper: it is the User element in WriteCustomerInfoToXml and the
		/// two insert helpers, but the PersonCustomer element in ShowCustomerInfoFromXml.
		/// </summary>
		private System.Xml.XmlNode OldUser=null;
		/// <summary>
		/// Collects script calls as text; ShowCustomerInfoFromXml and LoadCustomerData start it
		/// with a plain assignment, so anything appended before either of them runs is discarded.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtScript;
		protected System.Web.UI.WebControls.TextBox txtBirthday;
		/// <summary>
		/// Set by LoadCustomerData to the existing info-source record ID;
		/// CustomerInfoComeFromInsert uses it only when it parses as an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnInfoComeID;
		protected System.Web.UI.WebControls.Image Imagec1;
		/// <summary>
		/// Holds the subjective rate as a percentage; UpdateOpportunityInfo divides it by 100
		/// before saving, and DataRefreshOpportunityInfo multiplies the stored value by 100 for
		/// display.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtdlSubjectiveRate;
		protected System.Web.UI.WebControls.DropDownList ddlPhaseID2;
		protected System.Web.UI.WebControls.DropDownList ddlEventType;
		protected System.Web.UI.WebControls.TextBox txtdtEventTime;
		protected System.Web.UI.WebControls.RangeValidator rgvEventTime;
		protected System.Web.UI.WebControls.ValidationSummary vdsCustomerEvent;
		protected System.Web.UI.WebControls.TextBox txtsDescription;
		protected System.Web.UI.WebControls.Panel PanelEvent;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvCustomerName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvFirstTelephone;
		protected System.Web.UI.WebControls.DropDownList ddlHousingCount;
		protected System.Web.UI.WebControls.DropDownList ddlFamilyMonthIncome;
		protected System.Web.UI.WebControls.Label lblNote;
		protected System.Web.UI.WebControls.ImageButton ibtSureAdd;
		protected System.Web.UI.WebControls.ImageButton ibtCancelAdd;
		/// <summary>
		/// Made visible by CheckTheSame when a matching customer already exists; ibtSureAdd then
		/// saves anyway, and ibtCancelAdd leaves the page.
		/// </summary>
		protected System.Web.UI.WebControls.Panel pnlNote;
		#endregion

		#region Property of Class Fields
		#endregion

		//******************function & Event**************//

		/// <summary>
		/// Load
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs before the IsPostBack check so that the generated radio lists exist, with the
			// same IDs, on every request; the click handlers that run later read the user's
			// choices from them through GetRadioValue and ButtonSave. Passing "0" pre-selects only
			// an item whose nID is 0.
			FamilyStructureInit(StringToTable("0"));
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// Without an sSaveStatus parameter the page adds a new customer; any other text is
				// kept as is, and only Insert and Update are acted on later.
				string sSaveStatus = @"Insert";
				if(Request.Params["sSaveStatus"] != null)
					sSaveStatus = Request.Params["sSaveStatus"].ToString();

				//当前为新增客户,加载下拉框默认项
				if(sSaveStatus == @"Insert")
				{
					// On Insert, each dropdown gets a single "- -" placeholder. ButtonSave rejects
					// a develop type of 0, so the user must pick a real value there.
					ddlCarCount.Items.Add(new ListItem(@"- -", @"0"));
					ddlHousingType.Items.Add(new ListItem(@"- -", @"0"));
					ddlHousingKind.Items.Add(new ListItem(@"- -", @"0"));
					ddlHousingArea.Items.Add(new ListItem(@"- -", @"0"));
					// These two placeholders use -1 rather than 0; CustomerInfoComeFromInsert
					// reads ddlInfoComeType from the posted form and sends it only when it parses
					// as an integer.
					ddlInfoComeType.Items.Add(new ListItem(@"- -", @"-1"));
					ddlCognizeMedia.Items.Add(new ListItem(@"- -", @"-1"));
					ddlEntityType.Items.Add(new ListItem(@"个人客户", @"1"));
					ddlNational.Items.Add(new ListItem(@"中国", @"100"));
					ddlCertificationName.Items.Add(new ListItem(@"- -", @"0"));
					ddlCertificationName2.Items.Add(new ListItem(@"- -", @"0"));
					ddlProfession.Items.Add(new ListItem(@"- -", @"0"));
					ddlGraduate.Items.Add(new ListItem(@"- -", @"0"));
					ddlDevelopType.Items.Add(new ListItem(@"- -", @"0"));
					ddlHeadShip.Items.Add(new ListItem(@"- -", @"0"));
					ddlAgeRange.Items.Add(new ListItem(@"- -", @"0"));
					ddlHousingCount.Items.Add(new ListItem(@"- -", @"0"));
					ddlFamilyMonthIncome.Items.Add(new ListItem(@"- -", @"0"));
					ddlMarriage.Items.Add(new ListItem(@"- -", @"0"));
				}
				// Added in both modes; CustomerEventTypeInsert inserts an event only when the
				// posted type is greater than 0, so leaving this placeholder selected skips the
				// event.
				ddlEventType.Items.Add(new ListItem(@"- -", @"0"));
		
				// Stored before the two calls below, since later postbacks read the mode only from
				// this box.
				txtSaveStatus.Text = sSaveStatus;
				// Must come first: it fills the hidden IDs and the lookup lists that
				// InitNewPersonCustomer and LoadCustomerData then read and overwrite.
				GetAndSetParameter();
				InitNewPersonCustomer(sSaveStatus);
			}			
		}

		#region Web Form 设计器生成的代码
		/// <summary>
		/// The user control's save and cancel buttons are wired here after InitializeComponent.
		/// Handlers have to be attached on every request, before postback events are raised, or the
		/// clicks would not reach ibtSave_Click and ibtCancel_Click.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			((UCButtonList) myUCButtonList).ibtCancel.Click +=new ImageClickEventHandler(ibtCancel_Click);
			((UCButtonList) myUCButtonList).ibtSave.Click +=new ImageClickEventHandler(ibtSave_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlEntityType.SelectedIndexChanged += new System.EventHandler(this.ddlEntityType_SelectedIndexChanged);
			this.ibtnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSearch_Click);
			this.ibtSureAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSureAdd_Click);
			this.ibtCancelAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		#region initial
		/// <summary>
		/// Builds the two iframes for relations and intents, passing the save mode and customer ID.
		/// It then fills the form from one of two sources. With nNewHouseID in the request, the
		/// form is refilled from the XML draft that ibtnSearch_Click wrote before leaving.
		/// Otherwise, in Update mode, the customer is loaded from the database. An Insert without
		/// nNewHouseID keeps the defaults set by GetAndSetParameter.
		/// </summary>
		public void InitNewPersonCustomer(	string sSaveStatus)
		{
			//强制写成无条件执行
			((UCButtonList)myUCButtonList).ibtListSaveAndCancel();

			//客户关系区域
			lblRelationFrame.Text = @"<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent;z-index:10' name='Main' marginWidth='0' marginHeight='0' src='NewPersonCustomerRelation.aspx?sSaveStatus="+HttpUtility.UrlEncode(sSaveStatus)+"&nCustomerID="+txtnCustomerID.Text+@"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			// The intent iframe URL differs only in also carrying nNewHouseID in the draft-restore
			// branch.
			if(Request.Params["nNewHouseID"]==null)
			{
				//客户意向区域区域
				lblIntentFrame.Text = @"<IFRAME language='C#' id='ListFrame1' style='BACKGROUND-COLOR: transparent;z-index:10' name='Main1' marginWidth='0' marginHeight='0' src='NewCompanyCustomerIntent.aspx?sSaveStatus="+HttpUtility.UrlEncode(sSaveStatus)+"&nCustomerID="+txtnCustomerID.Text+@"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				// The database load happens only on this branch, so an Update that arrives with
				// nNewHouseID shows the draft instead of the stored record.
				if(sSaveStatus == "Update")
				{
					//回显客户信息
					LoadCustomerData();
					// Locked on Update, so ddlEntityType_SelectedIndexChanged cannot send an
					// existing customer to the company page.
					ddlEntityType.Enabled=false;
				}
			}
			else
			{
				//客户意向区域区域
				lblIntentFrame.Text = @"<IFRAME language='C#' id='ListFrame1' style='BACKGROUND-COLOR: transparent;z-index:10' name='Main1' marginWidth='0' marginHeight='0' src='NewCompanyCustomerIntent.aspx?nNewHouseID="+HttpUtility.UrlEncode(Request.Params["nNewHouseID"])+"&sSaveStatus="+HttpUtility.UrlEncode(sSaveStatus)+"&nCustomerID="+txtnCustomerID.Text+@"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				
				//回显客户信息
				ShowCustomerInfoFromXml();
				// Appended after ShowCustomerInfoFromXml, because that method starts txtScript
				// with a plain assignment and would erase a call added earlier.
				txtScript.Text+="ScrollPage(1150);";
			}
		}

		/// <summary>
		/// Reads the raw posted value of ddlEntityType. For "2" it writes a script that sets
		/// location.href to the company-customer page, carrying the current company, project and
		/// customer IDs; for any other value nothing happens.
		/// </summary>
		private void ddlEntityType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sUrl = "";
			if(Request.Params["ddlEntityType"].ToString() == "2")
			{
				sUrl = "NewCompanyCustomer.aspx?nReturnStatus=0&nCompanyID="+txtnCompanyID.Text+"&nProjectID="+txtnProjectID.Text+"&nCustomerID="+txtnCustomerID.Text+"&nEntityTypeID=2&sPageCode=CustomerInfo";
				Response.Write("<script Language=javascript>this.location.href='"+sUrl+"';</script>");
			}
		}

		/// <summary>
		/// On Insert, clears the Customer_PageIndex and Customer_SelectIndex session keys before
		/// the duplicate check; the save itself happens in CheckTheSame or ButtonSave.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//设置相关基础参数
			if(txtSaveStatus.Text.Trim() == "Insert" )
			{
				Session.Remove("Customer_PageIndex");
				Session.Remove("Customer_SelectIndex");
			}

			//======================================================================================
			// 判断同名客户是否存在,存在则进入确认页面
			//======================================================================================
			CheckTheSame();
		}

		/// <summary>
		/// Runs only for Insert. It asks CustomersDB for existing customers that share the project,
		/// certificate number, name, entity type 1 and first telephone. With no result it saves
		/// straight away. With a result it shows the confirmation panel and restores the form, and
		/// the user then decides through ibtSureAdd or ibtCancelAdd. Update always goes straight to
		/// ButtonSave.
		/// </summary>
		private void CheckTheSame()
		{
			string sSaveStatus = txtSaveStatus.Text;
			if(sSaveStatus=="Insert")
			{
				// The selected-field list and the field/condition arrays are positional:
				// sFieldName[i] is tested with sCondition[i], and only sOperatorName and
				// dtRegisteredTime are requested back.
				string[] sSelectedFieldList = new string[2];
				string[] sFieldName = new string[5];
				string[] sCondition = new string[5];
				sSelectedFieldList[0] = "sOperatorName";
				sSelectedFieldList[1] = "dtRegisteredTime";
				sFieldName[0] = @"nProjectID";
				sFieldName[1] = @"sCertificateNo";
				sFieldName[2] = @"sName";
				sFieldName[3] = @"nEntityTypeID";
				sFieldName[4] = @"sFirstTelephone";
				// Int32.Parse followed by ToString puts only digits into the condition, and it
				// throws if the hidden project ID is not an integer.
				sCondition[0] = @"="+Int32.Parse(txtnProjectID.Text).ToString();
				// Single quotes in the typed values are doubled so each value stays inside its
				// quoted literal; for example, O'Neil becomes O''Neil.
				sCondition[1] = @"='"+txtsCertificateNo.Text.Trim().Replace("'", "''")+@"'";
				sCondition[2] = @"='"+txtCustomerName.Text.Trim().Replace("'", "''")+@"'";
				sCondition[3] = @"=1";
				sCondition[4] = @"='"+txtsFirstTelephone.Text.Trim().Replace("'", "''")+@"'";
			
				CustomersDB myCustomersDB= new CustomersDB();
				CustomersDetail[] myArylDetail = myCustomersDB.rGetAllCustomerInfo(sSelectedFieldList,sFieldName, sCondition);

				// Only the first match is reported, showing who entered it and on which date.
				if(myArylDetail!=null && myArylDetail.Length>0)
				{
					pnlNote.Visible=true;
					lblNote.Text=@"<font color='red'>"+myArylDetail[0].sOperatorName+@"</font>于"+myArylDetail[0].dtRegisteredTime.ToShortDateString()+@"<br>已经输入了此客户信息，<br>是否继续录入此客户信息？";
					//替换保存取消为 保存 
					((UCButtonList)myUCButtonList).ibtListSaveAndCancel();
					// The form is written to the user's draft and immediately read back.
					// ShowCustomerInfoFromXml rebuilds txtScript with SetValue calls, so the
					// dropdown choices reappear alongside the note.
					WriteCustomerInfoToXml();
					ShowCustomerInfoFromXml();
				}
				else
					ButtonSave();
			}else
				ButtonSave();
		}

	
		/// <summary>
		/// Returns to the customer list through WaitAndRedirect. The list page's own parameters are
		/// joined with || instead of &amp; so they stay inside the single ReturnUrl value.
		/// nTemplateID is carried over only when it is present and non-empty.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sUrl;
			sUrl="../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID="+txtnCompanyID.Text+"||nProjectID="+txtnProjectID.Text+"||nReturnStatus="+"0";
			if(Request.Params["nTemplateID"]!=null && Request.Params["nTemplateID"].ToString()!="")
				sUrl=sUrl+@"||nTemplateID="+Request.Params["nTemplateID"].ToString();
			Response.Redirect(sUrl);
		}

		/// <summary>
		/// Fills the hidden ID boxes, preferring the query string and falling back to session. It
		/// then binds the sales, county, project and phase lists and sets the registered date to
		/// today. Int32.Parse throws on a non-numeric value, and a missing session key throws when
		/// ToString is called on it.
		/// </summary>
		public void GetAndSetParameter()
		{
			int nProjectID, nCompanyID;
			if(Request.Params["nCompanyID"]!=null && Request.Params["nCompanyID"].Trim()!="")
				nCompanyID=Int32.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID=Int32.Parse(Session["nCompanyID"].ToString());
			txtnCompanyID.Text = nCompanyID.ToString();
	
			
			if(Request.Params["nProjectID"]!=null && Request.Params["nProjectID"].Trim()!="")
				nProjectID=Int32.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID=Int32.Parse(Session["nProjectID"].ToString());
			txtnProjectID.Text =  nProjectID.ToString();

			int nCustomerID;
			// No nCustomerID means 0, which LoadCustomerData treats as nothing to load.
			if(Request.Params["nCustomerID"]!=null && Request.Params["nCustomerID"].Trim()!="")
				nCustomerID=Int32.Parse(Request.Params["nCustomerID"].ToString());
			else
				 nCustomerID=0;
			txtnCustomerID.Text=nCustomerID.ToString();

		
			int nEntityTypeID;
	
			// Defaults to 1; this is also the entity type that ButtonSave and CheckTheSame always
			// use.
			if(Request.Params["nEntityTypeID"]!=null && Request.Params["nEntityTypeID"].Trim()!="")
				nEntityTypeID=Int32.Parse(Request.Params["nEntityTypeID"]);
			else 
				nEntityTypeID=1;
			txtnEntityTypeID.Text=nEntityTypeID.ToString();
			
			//==============================================================================
			//构造下拉框
			//==============================================================================

			//ddlSaleActor	销售业务员
			ddlSaleActorBind(nProjectID);

			//0 UCCounty 城市区域控件
			((County) UCCounty).ShowCounty("0","UCCounty_",true);
			((County) UCCounty1).ShowCounty("0","UCCounty1_",false);
			((County) UCCounty2).ShowCounty("0","UCCounty2_",false);
			((County) UCCounty3).ShowCounty("0","UCCounty3_",false);
		
			//2 ddlRegisteredAddress
			ListAllProject();
			
			//3 ddlPhaseID2 客户意向阶段
			ListAllPhaseID(nProjectID);

			//==============================================================================
			//构造界面
			//==============================================================================
			
			//086 注册地点
			ddlSelected(ddlRegisteredAddress, nProjectID.ToString());
			// Shows the text of whichever project ddlSelected left selected. If no item matches
			// nProjectID, that is the list's existing selection, which for a freshly bound list is
			// the first item.
			lblProjectName.Text=ddlRegisteredAddress.SelectedItem.Text;

			//07 注册日期
			lblRegisteredTime.Text="<SCRIPT language=javascript>var RegisteredTime=new rlCtrl('RegisteredTime',"+
				System.DateTime.Now.Year+","+System.DateTime.Now.Month+","+System.DateTime.Now.Day+");</SCRIPT>";
			txtBirthday.Text="";			
			// Defaults the event date to today in the server's short date format, which
			// CustomerEventTypeInsert parses back with IfStrtoDateTime.
			txtdtEventTime.Text=System.DateTime.Now.ToShortDateString();
		}

		/// <summary>
		/// ddlSaleActorBind
		/// </summary>
		/// <param name="nProjectID"></param>
		private int ddlSaleActorBind(int nProjectID)
		{
			// Binds the sales list with the project's users whose nSystemRole is 1, then selects
			// the current session user. A user whose own session role is 1 cannot change the
			// choice. The selected value is copied into Session["SelectOperatorID"];
			// Session["nSystemRole"] and Session["nUserID"] must be present.
			string[] sSelectedFieldList = new string[2];
			string[] sFieldName = new string[2];
			string[] sCondition = new string[2];
			sSelectedFieldList[0] = "nUserID";
			sSelectedFieldList[1] = "sUserName";
			sFieldName[0] = @"nProjectID";
			sFieldName[1] = @"nSystemRole";
			sCondition[0] = @"="+nProjectID.ToString();
			sCondition[1] = @"=1";
			Role2UserDB myRole2UserDB= new Role2UserDB();
			UserAndRoleDetail[] myUserAndRoleDetail;
			myUserAndRoleDetail = myRole2UserDB.rGetUserRole(sSelectedFieldList,sFieldName, sCondition);
			DataTable myTable=new DataTable();
			
			if(myUserAndRoleDetail!=null && myUserAndRoleDetail.Length>0)
			{
				// Binding happens only when at least one user comes back; otherwise the list keeps
				// whatever items it already had.
				myTable=ArraryToDataTable.rConvertArraryToDataTable(myUserAndRoleDetail, typeof(UserAndRoleDetail));

				ddlSaleActor.DataSource=myTable;
				ddlSaleActor.DataBind();
			}

			//--------------------
			//取系统中默认选中项:当前系统用户ID
			//--------------------
			string sSelectedValue = @"-1";
			int nSystemRole = Int32.Parse(Session["nSystemRole"].ToString());
			sSelectedValue = Session["nUserID"].ToString();
			if(myUserAndRoleDetail !=null)
			{
				// Selects the item whose value equals the session user's ID; if none matches, the
				// selection is left unchanged.
				for(int i=0;i<ddlSaleActor.Items.Count;i++)
				{
					//01 SaleActorDDL
					if(ddlSaleActor.Items[i].Value.ToString()==sSelectedValue)
					{
						// Clearing the index first makes sure only one item ends up selected.
						ddlSaleActor.SelectedIndex=-1;
						ddlSaleActor.SelectedIndex=i;
						break;
					}
				}
			}
			// The list is locked only when it was bound from data, so a role-1 user always keeps
			// the preselected entry.
			if(nSystemRole ==1 && myUserAndRoleDetail !=null)
					ddlSaleActor.Enabled=false;
			// With no user data at all, a single catch-all item is put first, carrying the session
			// user's ID as its value rather than -1, so ButtonSave's -1 check does not fire for
			// it.
			if(myUserAndRoleDetail ==null)
			{
				ddlSaleActor.Items.Insert(0,new ListItem(@"=所有=",sSelectedValue));
				if(ddlSaleActor.SelectedIndex==-1)
					  ddlSaleActor.SelectedIndex=0;
			}	
			//如果没有数据则将选择中加入
			Session["SelectOperatorID"]=ddlSaleActor.SelectedItem.Value.ToString();	
			return 0;
		}
		
		/// <summary>
		/// Binds every project to ddlRegisteredAddress, using nProjectID as the value and
		/// sProjectName as the text. GetAndSetParameter then selects the current project from it.
		/// </summary>
		private void ListAllProject()
		{
			RealtyProjectsDB myRealtyProjects= new RealtyProjectsDB();
			RealtyProjectsDetail[] myArylDetails=myRealtyProjects.rGetAllProjectInfo();

			ddlRegisteredAddress.DataValueField="nProjectID";
			ddlRegisteredAddress.DataTextField="sProjectName";
			
			if(myArylDetails!=null )
			{
				DataTable myDataTable = ArraryToDataTable.rConvertArraryToDataTable(myArylDetails, typeof(RealtyProjectsDetail));
			
				// An empty result gets a one-row placeholder instead of an empty list.
				if(myDataTable.Rows.Count==0)
				{
					DataRow dr = myDataTable.NewRow();
					dr["nID"]="0";
					dr["sParameterValue"]="没有数据";
					myDataTable.Rows.InsertAt(dr,0);
				}				
				ddlRegisteredAddress.DataSource=myDataTable;
				ddlRegisteredAddress.DataBind();
			}
			else			
			{
				// A null result builds the placeholder table from scratch with its own two
				// columns.
				DataTable myDataTable = new DataTable();
				myDataTable.Columns.Add(new DataColumn("nID",typeof(int)));
				myDataTable.Columns.Add(new DataColumn("sParameterValue",typeof(string)));

				DataRow dr = myDataTable.NewRow();
				dr["nID"]="0";
				dr["sParameterValue"]="没有数据";
				myDataTable.Rows.InsertAt(dr,0);
				
				ddlRegisteredAddress.DataSource=myDataTable;
				ddlRegisteredAddress.DataBind();
			}
		}

		/// <summary>
		/// Selects the first item whose value equals ID. An empty ID, or a value that matches no
		/// item, leaves the current selection as it was; for example, ID "7" against values 3, 7, 9
		/// selects the second item.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			if(ID != "")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						// The existing selection is cleared first so that only the matched item
						// stays selected.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}
		
		#endregion
		#region 家庭结构表格初始化相关代码

		/// <summary>
		/// FamilyStructureInit()初始化家庭结构列表项
		/// </summary>
		private void FamilyStructureInit(DataTable CheckTable)
		{
			/*
			 *实现： 用 RunTimeParameterDB()类 GetRunTimeParameterInfo方法从参数表中取出家庭结构值。
			 *然后用DisplayFamilyStructure()显示在屏幕的列表项上。
			 */
			string[] sSelectedField = {"nID","sParameterValue","sParameterGroup"};
			// Loads every runtime parameter whose sParameterName is FamilyStructureID, then
			// rebuilds the radio table from them. Items whose nID appears in CheckTable's
			// nFamilyStructureID column are pre-selected. A null result leaves the table as it
			// was.
			string[] sFieldName={"sParameterName"};
			string[] sCondition={"='FamilyStructureID'"};
			TraceDebug.nWriteLog(0, @"客户信息(客户家庭结构页面层)", @"FamilyStructureInit()参数表中取出家庭结构数据", @"$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$Start");
			RunTimeParameterDB myRunTimeParameterDB= new RunTimeParameterDB();
			RunTimeParameterDetail[] myArylDetail = myRunTimeParameterDB.GetRunTimeParameterInfo(sSelectedField, sFieldName, sCondition);
			TraceDebug.nWriteLog(0, @"客户信息(客户家庭结构页面层)", @"FamilyStructureInit()初始化家庭结构数据", myArylDetail, typeof(RunTimeParameterDetail));
			if(myArylDetail!=null)
			{
				DataTable myTable=ArraryToDataTable.rConvertArraryToDataTable(myArylDetail, typeof(RunTimeParameterDetail));
				DisplayFamilyStructure(myTable, CheckTable);
			}
			
		}
		/// <summary>
		/// Adds one row per parameter group: a label cell with the group text and a cell holding
		/// that group's radio list. The number passed to rblInit counts the groups from 1 in row
		/// order, so a group's list gets the same ID on every rebuild as long as the parameter rows
		/// come back in the same order.
		/// </summary>
		private void DisplayFamilyStructure(DataTable myTable, DataTable CheckTable)
		{
			int Num=1;
			string strLastType="None";
			if(tabFamilyStructure.Rows.Count>=0)
			{
				// Earlier rows are removed first, because this runs several times per request,
				// from Page_Load and again from the draft and database loaders.
				tabFamilyStructure.Rows.Clear();
				foreach(DataRow dr in myTable.Rows)
				{
					int ID=int.Parse(dr["nID"].ToString());
					string Value=dr["sParameterValue"].ToString();
					string Group=dr["sParameterGroup"].ToString();
					// Only a change of group starts a new row, so rows of one group are expected
					// to arrive together. A group that reappears after another group gets a second
					// row listing all its items again.
					if(strLastType==Group)
					{
						continue;
					}
					
					TableRow tabRow =new TableRow ();
					TableCell tabCell=new TableCell();
					tabCell.Controls.Add(new LiteralControl(Group));
					tabCell.Style.Add("border","0");
					tabRow.Cells.Add(tabCell);
					tabCell=new TableCell();
					RadioButtonList CheckBoxList=rblInit(myTable, Group, Num, CheckTable);
					tabCell.Controls.Add(CheckBoxList);
					tabRow.Cells.Add(tabCell);
					tabFamilyStructure.Rows.Add(tabRow);
					strLastType=Group;
					Num+=1;
				}
			}
		}
		/// <summary>
		/// Collects every row of myTable whose sParameterGroup equals ParameterGroup as an item
		/// with value nID and text sParameterValue. An item is selected when its nID appears among
		/// CheckTable's nFamilyStructureID values. For example, CheckTable rows "3" and "7" select
		/// items 3 and 7 wherever they occur.
		/// </summary>
		private RadioButtonList rblInit(DataTable myTable, string ParameterGroup, int OrderNo, DataTable CheckTable)
		{
			RadioButtonList rblFamilyStructure = new RadioButtonList();
			// The ID is built from the group's position, so posted choices map back to the same
			// list only when the rebuild produces the groups in the same order.
			rblFamilyStructure.ID="rblFamilyStructure"+OrderNo.ToString();
			rblFamilyStructure.RepeatDirection=System.Web.UI.WebControls.RepeatDirection.Vertical;
			// Items are laid out in up to six columns, filled top to bottom.
			rblFamilyStructure.RepeatColumns=6;
			for(int i=0;i<myTable.Rows.Count;i++)
			{
				ListItem ListItemParameter= new ListItem();
				DataRow dr = myTable.Rows[i];
				if(ParameterGroup==dr["sParameterGroup"].ToString())
				{
					ListItemParameter.Value=dr["nID"].ToString();
					string reValue=dr["nID"].ToString();
					ListItemParameter.Text=dr["sParameterValue"].ToString();
					if(CheckTable!=null)
					{

						// A null CheckTable selects nothing; a table with no rows is also
						// harmless, since its column is read only inside this loop.
						for(int j=0;j<CheckTable.Rows.Count;j++)
						{
							DataRow drCheck = CheckTable.Rows[j];
							if(reValue==drCheck["nFamilyStructureID"].ToString())
								ListItemParameter.Selected=true;
						}

					}
					rblFamilyStructure.Items.Add(ListItemParameter);
				}
					
			}
			return rblFamilyStructure;
		}
		#endregion

		/// <summary>
		/// Saves the current form to the user's draft and then uses a script to open
		/// SelectIntentHouse.aspx. Its ReturnUrl points back to this page with the save mode and
		/// the customer, company and project IDs, joined with || so they stay inside one parameter.
		/// </summary>
		private void ibtnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sUrl="";
			sUrl="SelectIntentHouse.aspx?nOldHouseID=0&sPageCode=CustomerInfo&";
			sUrl=sUrl+@"ReturnUrl=UpdatePersonCustomer.aspx?sPageCode=CustomerInfo||sSaveStatus="+txtSaveStatus.Text.Trim()+@"||nCustomerID="+txtnCustomerID.Text+@"||nCompanyID="+txtnCompanyID.Text+@"||nProjectID="+txtnProjectID.Text;
			//修正返回页面，重新加载参数时楼盘地点错误的问题
			if(Request.Params["nTemplateID"]!=null && Request.Params["nTemplateID"].ToString()!="")
				sUrl=sUrl+@"||nTemplateID="+HttpUtility.UrlEncode(Request.Params["nTemplateID"].ToString());
			// Written before leaving because the posted values are lost once the page navigates
			// away; InitNewPersonCustomer restores them when the request comes back with
			// nNewHouseID.
			WriteCustomerInfoToXml();
			Response.Write("<script Language=javascript>this.location.href='"+sUrl+@"';</script>");
		}

		/// <summary>
		/// Keeps one PersonCustomer draft per session user in NewCustomer.xml. The file must exist,
		/// and its root must match Users in the lookup path. Any earlier draft for the user is
		/// replaced, and a User element is created the first time. Every attribute written here,
		/// except RegisteredTime, is read back unconditionally by ShowCustomerInfoFromXml, so the
		/// two methods must keep the same names.
		/// </summary>
		public void WriteCustomerInfoToXml()
		{
			CheckData ccc = new CheckData();
			doc.Load(Server.MapPath("NewCustomer.xml"));
			// Finds the User element whose UserID attribute equals the session user ID; a null
			// result means this user has no draft yet.
			OldUser = doc.SelectSingleNode("Users/User[@UserID='"+Session["nUserID"].ToString()+@"']");
			
			XmlElement PersonCustomer=doc.CreateElement("PersonCustomer");
			//基本选项
			PersonCustomer.SetAttribute("CustomerName",txtCustomerName.Text);
			PersonCustomer.SetAttribute("FirstTelephone",txtsFirstTelephone.Text);
			PersonCustomer.SetAttribute("Mobile",txtsMobile.Text);
			PersonCustomer.SetAttribute("FamilyTelephone",txtsFamilyTelephone.Text);
			PersonCustomer.SetAttribute("Telephone",txtsTelephone.Text);
			PersonCustomer.SetAttribute("Fax",txtsFax.Text);
			PersonCustomer.SetAttribute("Email",txtsEmail.Text);
			PersonCustomer.SetAttribute("Address",txtsAddress.Text);
			PersonCustomer.SetAttribute("PostalNo",txtsPostalNo.Text);
			PersonCustomer.SetAttribute("SystemRole",Session["nSystemRole"].ToString());
			PersonCustomer.SetAttribute("UserID",Session["nUserID"].ToString());
			PersonCustomer.SetAttribute("CertificateNo2",txtsCertificateNo2.Text);
			PersonCustomer.SetAttribute("CertificateNo",txtsCertificateNo.Text);
			PersonCustomer.SetAttribute("IDCard",txtsIDCard.Text);
			PersonCustomer.SetAttribute("NameSpell",txtsNameSpell.Text);
			PersonCustomer.SetAttribute("WorkShopName",txtWorkShopName.Text);
			PersonCustomer.SetAttribute("EntityTypeID",txtnEntityTypeID.Text);
			// This attribute name is read back under the same spelling by ShowCustomerInfoFromXml
			// to restore txtSaveStatus.
			PersonCustomer.SetAttribute("aveStatus",txtSaveStatus.Text);
			PersonCustomer.SetAttribute("CustomerID",txtnCustomerID.Text);
			PersonCustomer.SetAttribute("ProjectID",txtnProjectID.Text);
			PersonCustomer.SetAttribute("CompanyID",txtnCompanyID.Text);
			PersonCustomer.SetAttribute("GraduatedFrom",txtsGraduatedFrom.Text);
			//两个含有其它选项
			PersonCustomer.SetAttribute("RegisteredAddress", ddlRegisteredAddress.SelectedItem.Value);

			//下拉框选项
			PersonCustomer.SetAttribute("DevelopType",Request.Params["ddlDevelopType"].ToString());
			// These values come straight from the posted form by control name. Request.Params
			// returns null for a field that was not posted, and calling ToString on it then
			// throws.
			PersonCustomer.SetAttribute("Graduate",Request.Params["ddlGraduate"].ToString());
			PersonCustomer.SetAttribute("SaleActor",ddlSaleActor.SelectedItem.Value);
			// Always records entity type 1, whatever ddlEntityType shows.
			PersonCustomer.SetAttribute("EntityType","1");
			PersonCustomer.SetAttribute("CertificationName2",Request.Params["ddlCertificationName2"].ToString());
			PersonCustomer.SetAttribute("CertificationName",Request.Params["ddlCertificationName"].ToString());
			PersonCustomer.SetAttribute("Profession",Request.Params["ddlProfession"].ToString());
			PersonCustomer.SetAttribute("HeadShip",Request.Params["ddlHeadShip"].ToString());		
			PersonCustomer.SetAttribute("National",Request.Params["ddlNational"].ToString());
			PersonCustomer.SetAttribute("AgeRange",Request.Params["ddlAgeRange"].ToString());
			PersonCustomer.SetAttribute("County",((County) UCCounty).GetCountyValue());
			PersonCustomer.SetAttribute("County_NativePlace",((County) UCCounty1).GetCountyValue());
			PersonCustomer.SetAttribute("County_Housing",((County) UCCounty2).GetCountyValue());
			PersonCustomer.SetAttribute("County_Work",((County) UCCounty3).GetCountyValue());
			PersonCustomer.SetAttribute("HousingArea",Request.Params["ddlHousingArea"].ToString());
			PersonCustomer.SetAttribute("HousingKind",Request.Params["ddlHousingKind"].ToString());
			PersonCustomer.SetAttribute("HousingType",Request.Params["ddlHousingType"].ToString());
			PersonCustomer.SetAttribute("CarCount",Request.Params["ddlCarCount"].ToString());
			PersonCustomer.SetAttribute("Marriage",Request.Params["ddlMarriage"].ToString());
			//新增事件项
			PersonCustomer.SetAttribute("EventType",Request.Params["ddlEventType"].ToString());
			PersonCustomer.SetAttribute("HousingCount",Request.Params["ddlHousingCount"].ToString());
			PersonCustomer.SetAttribute("FamilyMonthIncome",Request.Params["ddlFamilyMonthIncome"].ToString());
			PersonCustomer.SetAttribute("CognizeMedia",Request.Params["ddlCognizeMedia"].ToString());
			PersonCustomer.SetAttribute("InfoComeType",Request.Params["ddlInfoComeType"].ToString());
			PersonCustomer.SetAttribute("TopicConcept",txtTopicConcept.Text);
			PersonCustomer.SetAttribute("FeedBack",txtFeedBack.Text);
			PersonCustomer.SetAttribute("AttentionMedia",txtAttentionMedia.Text);
			PersonCustomer.SetAttribute("EventTime",txtdtEventTime.Text);
			PersonCustomer.SetAttribute("Description",txtsDescription.Text);
			//客户认知模块
			PersonCustomer.SetAttribute("SubjectiveRate",txtdlSubjectiveRate.Text);
			// SelectedItem is null when ddlPhaseID2 has no items, and reading its Value then
			// throws.
			PersonCustomer.SetAttribute("PhaseID2",ddlPhaseID2.SelectedItem.Value);

			//选择项
			PersonCustomer.SetAttribute("Sex",rblSex.SelectedItem.Value);
			// Stores the selected family-structure IDs as a comma list, such as "3,7", which
			// StringToTable splits back on restore.
			PersonCustomer.SetAttribute("FamilyStucture",GetRadioValue());
			// RegisteredTime is written only when the posted date parses, which is why
			// ShowCustomerInfoFromXml checks it for null before use.
			if(ccc.IfStrtoDateTime(Request.Params["txtRegisteredTime"]))
				PersonCustomer.SetAttribute("RegisteredTime",Request.Params["txtRegisteredTime"].ToString());
			PersonCustomer.SetAttribute("Birthday",txtBirthday.Text);
			
			if(OldUser!=null)
			{
				try
				{
					// The user's previous draft, if any, is removed so that only one
					// PersonCustomer stays under the user; when there is none, the exception is
					// swallowed.
					OldUser.RemoveChild(OldUser.SelectSingleNode("PersonCustomer"));
				}
				catch
				{}
				OldUser.AppendChild(PersonCustomer);
			}
			else
			{
				// The first draft for this user creates a User element keyed by the session user
				// ID under the document root.
				XmlElement User=doc.CreateElement("User");
				User.SetAttribute("UserID",Session["nUserID"].ToString());
				User.AppendChild(PersonCustomer);
				doc.DocumentElement.AppendChild(User);
			}
			doc.Save(Server.MapPath("NewCustomer.xml"));
		}

		/// <summary>
		/// Refills the form from the user's PersonCustomer draft, and returns without changes when
		/// there is none. Text boxes are set directly. Dropdowns are restored by building SetValue,
		/// loadInfoCome and GetCognizeMedia calls in txtScript, and the sales list, phase list,
		/// county controls, registered date, family structure and sex are restored on the server
		/// side.
		/// </summary>
		public void ShowCustomerInfoFromXml()
		{
			doc.Load(Server.MapPath("NewCustomer.xml"));
			// Unlike WriteCustomerInfoToXml, this path goes down to the PersonCustomer element, so
			// OldUser refers to the draft itself here.
			string xmlPath = "Users/User[@UserID='"+Session["nUserID"].ToString()+@"']/PersonCustomer";
			OldUser = doc.SelectSingleNode(xmlPath);
			if(OldUser==null)
				return;
			//基本选项
			txtCustomerName.Text=OldUser.Attributes["CustomerName"].Value;
			// Every attribute read without a null check must be present in the draft, or reading
			// Value throws.
			txtsFirstTelephone.Text=OldUser.Attributes["FirstTelephone"].Value;
			txtsMobile.Text=OldUser.Attributes["Mobile"].Value;
			txtsFamilyTelephone.Text=OldUser.Attributes["FamilyTelephone"].Value;
			txtsTelephone.Text=OldUser.Attributes["Telephone"].Value;
			txtsFax.Text=OldUser.Attributes["Fax"].Value;
			txtsEmail.Text=OldUser.Attributes["Email"].Value;
			txtsAddress.Text=OldUser.Attributes["Address"].Value;
			txtsPostalNo.Text=OldUser.Attributes["PostalNo"].Value;
			txtsCertificateNo2.Text=OldUser.Attributes["CertificateNo2"].Value;
			txtsCertificateNo.Text=OldUser.Attributes["CertificateNo"].Value;
			txtsIDCard.Text=OldUser.Attributes["IDCard"].Value;
			txtsNameSpell.Text=OldUser.Attributes["NameSpell"].Value;
			txtWorkShopName.Text=OldUser.Attributes["WorkShopName"].Value;
			txtnEntityTypeID.Text=OldUser.Attributes["EntityTypeID"].Value;
			// The save mode also comes from the draft, so returning from house selection keeps
			// Insert or Update as it was before leaving.
			txtSaveStatus.Text=OldUser.Attributes["aveStatus"].Value;
			txtnCustomerID.Text=OldUser.Attributes["CustomerID"].Value;
			txtnProjectID.Text=OldUser.Attributes["ProjectID"].Value;
			txtnCompanyID.Text=OldUser.Attributes["CompanyID"].Value;
			txtsGraduatedFrom.Text=OldUser.Attributes["GraduatedFrom"].Value;
			//事件选项
			txtTopicConcept.Text = OldUser.Attributes["TopicConcept"].Value;
			txtFeedBack.Text = OldUser.Attributes["FeedBack"].Value;
			txtAttentionMedia.Text = OldUser.Attributes["AttentionMedia"].Value;

			//下拉框选项
			txtScript.Text = "SetValue("+OldUser.Attributes["Marriage"].Value+",'ddlMarriage','MarriageID');";
			txtScript.Text += "SetValue("+OldUser.Attributes["DevelopType"].Value+",'ddlDevelopType','DevelopTypeID');";
			txtScript.Text += "SetValue("+OldUser.Attributes["Graduate"].Value+",'ddlGraduate','Graduate');";
			txtScript.Text += "SetValue("+OldUser.Attributes["EntityType"].Value+",'ddlEntityType','EntityTypeID');";
			txtScript.Text += "SetValue("+OldUser.Attributes["CertificationName2"].Value+",'ddlCertificationName2','Certification');";
			txtScript.Text += "SetValue("+OldUser.Attributes["CertificationName"].Value+",'ddlCertificationName','Certification');";
			txtScript.Text += "SetValue("+OldUser.Attributes["Profession"].Value+",'ddlProfession','CompanyWay');";
			txtScript.Text += "SetValue("+OldUser.Attributes["HeadShip"].Value+",'ddlHeadShip','HeadShip');";		
			txtScript.Text += "SetValue("+OldUser.Attributes["National"].Value+",'ddlNational','CountryID');";
			txtScript.Text += "SetValue("+OldUser.Attributes["AgeRange"].Value+",'ddlAgeRange','AgeRangeID');";
			txtScript.Text += "SetValue("+OldUser.Attributes["HousingArea"].Value+",'ddlHousingArea','HousingArea');";
			txtScript.Text += "SetValue("+OldUser.Attributes["HousingKind"].Value+",'ddlHousingKind','HousingKind');";
			txtScript.Text += "SetValue("+OldUser.Attributes["HousingType"].Value+",'ddlHousingType','HousingType');";
			txtScript.Text += "SetValue("+OldUser.Attributes["CarCount"].Value+",'ddlCarCount','CarCount');";
			txtScript.Text += "SetValue("+OldUser.Attributes["EventType"].Value+",'ddlEventType','EventTypeID');";
			
			txtScript.Text += "SetValue("+OldUser.Attributes["HousingCount"].Value+",'ddlHousingCount','HousingCount');";
			txtScript.Text += "SetValue("+OldUser.Attributes["FamilyMonthIncome"].Value+",'ddlFamilyMonthIncome','FamilyMonthIncomeID');";

			//信息来源及方式
			txtScript.Text += "loadInfoCome('"+OldUser.Attributes["InfoComeType"].Value+"');";
			// Both calls take the info-come type quoted, and GetCognizeMedia also receives the
			// stored media value, which the posted ddlCognizeMedia field supplied when the draft
			// was written.
			txtScript.Text += "GetCognizeMedia('"+OldUser.Attributes["InfoComeType"].Value+@"','"+OldUser.Attributes["CognizeMedia"].Value+@"');";
			//客户认知
			txtdtEventTime.Text=OldUser.Attributes["EventTime"].Value;			
			txtsDescription.Text=OldUser.Attributes["Description"].Value;
			txtdlSubjectiveRate.Text=OldUser.Attributes["SubjectiveRate"].Value;
			// Selects the stored phase only if the freshly bound ddlPhaseID2 contains that value.
			ddlSelected(ddlPhaseID2,OldUser.Attributes["PhaseID2"].Value);

			// A stored sales value of -1 falls back to the session user.
			if(OldUser.Attributes["SaleActor"].Value=="-1")
				ddlSelected(ddlSaleActor,Session["nUserID"].ToString());
			else
				ddlSelected(ddlSaleActor,OldUser.Attributes["SaleActor"].Value);

			((County) UCCounty).ShowCounty(OldUser.Attributes["County"].Value,"UCCounty_",true);
			((County) UCCounty1).ShowCounty(OldUser.Attributes["County_NativePlace"].Value,"UCCounty1_",false);
			((County) UCCounty2).ShowCounty(OldUser.Attributes["County_Housing"].Value,"UCCounty2_",false);
			((County) UCCounty3).ShowCounty(OldUser.Attributes["County_Work"].Value,"UCCounty3_",false);
		//选择项	
			//fun客户日期控件:传入注录日日期
			System.DateTime re_system=System.DateTime.Now;
			// The registered date falls back to now when the draft has no valid RegisteredTime.
			System.DateTime re=System.DateTime.Now;

			txtBirthday.Text=OldUser.Attributes["Birthday"].Value;
			CheckData myCheckData1 = new CheckData();
			// RegisteredTime is the one attribute checked for null, since WriteCustomerInfoToXml
			// omits it when the posted date is invalid.
			if(OldUser.Attributes["RegisteredTime"]!=null && myCheckData1.IfStrtoDateTime(OldUser.Attributes["RegisteredTime"].Value))
				re=System.DateTime.Parse(OldUser.Attributes["RegisteredTime"].Value);
			lblRegisteredTime.Text="<SCRIPT language=javascript>var RegisteredTime=new rlCtrl('RegisteredTime',"+re.Year+","+re.Month+","+re.Day+");</SCRIPT>";
			
			
			// Rebuilds the radio table with the saved IDs selected, replacing the rows Page_Load
			// built. The Sex value that follows selects the first item on an exact match and the
			// second item otherwise.
			FamilyStructureInit(StringToTable(OldUser.Attributes["FamilyStucture"].Value));
			//02 SexCheckBoxboxList
			if(OldUser.Attributes["Sex"].Value==rblSex.Items[0].Value)
				rblSex.SelectedIndex=0;
			else
				rblSex.SelectedIndex=1;
		}

		/// <summary>
		/// Joins the values of every selected item in the generated radio lists, in table order,
		/// separated by commas. Choices 3 and 7 give "3,7"; nothing selected gives an empty string.
		/// </summary>
		private string GetRadioValue()
		{
			string sChecked="";
			foreach (TableRow tr in tabFamilyStructure.Rows)
			{
				foreach(TableCell tc in tr.Cells)
				{
					foreach(Control ctl in tc.Controls)
					{
						// The control's exact type name is compared, so only RadioButtonList
						// controls are read, and only when they have a selection.
						if(ctl.GetType().Name=="RadioButtonList" && ((RadioButtonList)ctl).SelectedIndex>-1)
						{
							foreach(ListItem li in ((RadioButtonList)ctl).Items)
							{
								if(li.Selected)
									sChecked=sChecked+li.Value+",";
							}
						}
					}
				}
			}
			// Drops the trailing comma: "5," becomes "5". An empty string stays empty.
			if(sChecked.Length>1)
				sChecked=sChecked.Substring(0, sChecked.Length-1);
			return sChecked;
		}

		/// <summary>
		/// Turns a comma list into a one-column table whose column name, nFamilyStructureID,
		/// matches the column rblInit checks. That column name also matches the table
		/// LoadCustomerData converts from FamilyStructureDetail. "3,7" gives rows "3" and "7"; an
		/// empty string gives one empty row.
		/// </summary>
		private DataTable StringToTable(string sFamilyStuctureList)
		{
			DataTable CheckTable=new DataTable();
			CheckTable.Columns.Add("nFamilyStructureID");
			string[] str=sFamilyStuctureList.Split(',');
			for(int i=0;i<str.Length;i++)
			{
				DataRow dr=CheckTable.NewRow();
				dr["nFamilyStructureID"]=str[i];
				CheckTable.Rows.Add(dr);
			}
			return CheckTable;
		}


		/// <summary>
		/// Performs the actual save, but only when Page.IsValid. It collects the family-structure
		/// choices and reads the IDs and form fields into a CustomersDetail. For Insert it builds a
		/// new record; for Update it loads the stored record and overwrites its fields. It then
		/// calls CustomerMng and the related insert helpers. A non-negative result redirects to the
		/// customer list, and a negative one shows the error description looked up for that code.
		/// </summary>
		public void ButtonSave()
		{
			//Page.IsValid 判定输入信息是否合法
			//若不合法，则重新进行输入操作
			if(Page.IsValid)
			{	
				//==============================================================================
				//处理家庭结构
				//==============================================================================
				string sFamilyStructureIDList = "";
				// Gathers the same comma list as GetRadioValue, such as "3,7", for
				// nInsertCustomerFamilyStructure.
				foreach (TableRow tr in tabFamilyStructure.Rows)
				{
					foreach(TableCell tc in tr.Cells)
					{
						foreach(Control ctl in tc.Controls)
						{
							if(ctl.GetType().Name=="RadioButtonList" && ((RadioButtonList)ctl).SelectedIndex>-1)
							{
								foreach(ListItem li in ((RadioButtonList)ctl).Items)
								{
									if(li.Selected)
										sFamilyStructureIDList=sFamilyStructureIDList+li.Value+",";
								}
							}
						}
					}
				}
				if(sFamilyStructureIDList.Length>1)
					sFamilyStructureIDList=sFamilyStructureIDList.Substring(0, sFamilyStructureIDList.Length-1);
				
				//==============================================================================
				//=======================取界面上数据===========================================
				//==============================================================================

				string sSaveStatus;												
				int nCompanyID,nProjectID,nEntityTypeID,nOperatorID, nCustomerID;

				// The saved entity type is always 1 here, regardless of txtnEntityTypeID.
				nEntityTypeID=1;
				nCompanyID=Int32.Parse(txtnCompanyID.Text);
				nProjectID = Int32.Parse(txtnProjectID.Text);
				// The operator comes from the sales dropdown; its value -1 stops the save with an
				// alert, and the buttons are set up again.
				nOperatorID=Int32.Parse(ddlSaleActor.SelectedItem.Value);
				nCustomerID = Int32.Parse(txtnCustomerID.Text);
				sSaveStatus = txtSaveStatus.Text;

				if(nOperatorID == -1)
				{	
					string sRet = "<script language= javascript>alert('请选择客户对应的业务员');</script>";
					Response.Write(sRet);
					((UCButtonList)myUCButtonList).ibtListSaveAndCancel();
				}
				else
				{
					CustomersDetail myCustomersDetail = new CustomersDetail();
					// A new record gets company, project and project name from the page, and
					// nAvailableStatus 1.
					if(sSaveStatus == "Insert")
					{
						myCustomersDetail.nCompanyID=Int32.Parse(txtnCompanyID.Text);
						myCustomersDetail.nProjectID=Int32.Parse(txtnProjectID.Text);
						myCustomersDetail.sProjectName=lblProjectName.Text;
						myCustomersDetail.nEntityTypeID=nEntityTypeID;
						myCustomersDetail.sEntityTypeName=ddlEntityType.SelectedItem.Text;
						myCustomersDetail.sName=txtCustomerName.Text;
						myCustomersDetail.sNameSpell=txtsNameSpell.Text;
						myCustomersDetail.nAvailableStatus=1;
						myCustomersDetail.nDevelopTypeID=Int32.Parse(Request.Params["ddlDevelopType"].ToString());
						// 0 is the "- -" placeholder added in Page_Load, so an unchosen develop
						// type stops the insert before anything is written.
						if(myCustomersDetail.nDevelopTypeID==0)
						{
							string sRet = "<script language= javascript>alert('请选择客户发展类型');</script>";
							Response.Write(sRet);
							((UCButtonList)myUCButtonList).ibtListSaveAndCancel();
							return;
						}
					}
					else if(sSaveStatus == "Update")
					{
						// For Update the stored record is the base, so fields not set below keep
						// their database values. Its own project and company replace the page's
						// values for the redirect.
						CustomersDB myDB = new CustomersDB();
						myCustomersDetail=myDB.GetCustomersInfo(nCustomerID);

						nProjectID=myCustomersDetail.nProjectID;
						nCompanyID=myCustomersDetail.nCompanyID;
					}
					
					// From here on, both modes overwrite the record with the values currently on
					// the form.
					myCustomersDetail.nOperatorID=nOperatorID;
					myCustomersDetail.sName=txtCustomerName.Text;
					myCustomersDetail.sNameSpell=txtsNameSpell.Text;
					myCustomersDetail.sFirstTelephone=txtsFirstTelephone.Text;
					myCustomersDetail.sMobile=txtsMobile.Text;
					myCustomersDetail.sFamilyTelephone=txtsFamilyTelephone.Text;
					myCustomersDetail.sTelephone=txtsTelephone.Text;
					myCustomersDetail.sFax=txtsFax.Text;
					myCustomersDetail.sEmail=txtsEmail.Text;
					myCustomersDetail.sAddress=txtsAddress.Text;
					myCustomersDetail.sPostalNo=txtsPostalNo.Text;
					myCustomersDetail.sCertificateNo2=txtsCertificateNo2.Text;
					myCustomersDetail.sCertificateNo=txtsCertificateNo.Text;
					myCustomersDetail.sIDCard=txtsIDCard.Text;
					myCustomersDetail.sNameSpell=txtsNameSpell.Text;
					myCustomersDetail.sWorkshopName=txtWorkShopName.Text;
					myCustomersDetail.sGraduatedFrom=txtsGraduatedFrom.Text;
					myCustomersDetail.sExpectBirthday=txtExpectBirthday.Text;
					myCustomersDetail.sSex=rblSex.SelectedItem.Value;
					
					// The dropdown IDs are read from the raw posted form by control name, not from
					// the server controls, whose item lists hold at most the placeholder added in
					// Page_Load. Int32.Parse throws on a missing or non-numeric value, and these
					// lines sit outside the try blocks.
					myCustomersDetail.nRegisteredAddressID=Int32.Parse(Request.Params["ddlRegisteredAddress"].ToString());
					myCustomersDetail.nGraduateID=Int32.Parse(Request.Params["ddlGraduate"].ToString());
					myCustomersDetail.nCertificationID2=Int32.Parse(Request.Params["ddlCertificationName2"].ToString());
					myCustomersDetail.nCertificationID=Int32.Parse(Request.Params["ddlCertificationName"].ToString());
					myCustomersDetail.nProfessionID=Int32.Parse(Request.Params["ddlProfession"].ToString());
					myCustomersDetail.nHeadShipID=Int32.Parse(Request.Params["ddlHeadShip"].ToString());		
					myCustomersDetail.nNationalID=Int32.Parse(Request.Params["ddlNational"].ToString());
					myCustomersDetail.nMarriageID=Int32.Parse(Request.Params["ddlMarriage"].ToString());
					myCustomersDetail.nAgeRangeID=Int32.Parse(Request.Params["ddlAgeRange"].ToString());

					myCustomersDetail.nHousingAreaID=Int32.Parse(Request.Params["ddlHousingArea"].ToString());
					myCustomersDetail.nHousingKindID=Int32.Parse(Request.Params["ddlHousingKind"].ToString());
					myCustomersDetail.nHousingTypeID=Int32.Parse(Request.Params["ddlHousingType"].ToString());
					myCustomersDetail.nCarCountID=Int32.Parse(Request.Params["ddlCarCount"].ToString());
					myCustomersDetail.nHousingCountID=Int32.Parse(Request.Params["ddlHousingCount"].ToString());
					myCustomersDetail.nFamilyMonthIncomeID=Int32.Parse(Request.Params["ddlFamilyMonthIncome"].ToString());

					// Each county control's value must parse as an integer, or the save ends with
					// an exception.
					myCustomersDetail.nResidenceAddress=Int32.Parse(((County) UCCounty).GetCountyValue());
					myCustomersDetail.nNativePlace=Int32.Parse(((County) UCCounty1).GetCountyValue());
				    myCustomersDetail.nHousingRange=Int32.Parse(((County) UCCounty2).GetCountyValue());
					myCustomersDetail.nWorkRange=Int32.Parse(((County) UCCounty3).GetCountyValue());

					CheckData myCheckData = new CheckData();
					// Both registered times are set only when the posted date parses; otherwise
					// the record keeps its existing or default value.
					if(myCheckData.IfStrtoDateTime(Request.Params["txtRegisteredTime"]))
					{
						myCustomersDetail.dtRegisteredTime=System.DateTime.Parse(Request.Params["txtRegisteredTime"].ToString());
						myCustomersDetail.dtRegisterSystemTime=System.DateTime.Parse(Request.Params["txtRegisteredTime"].ToString());
					}
					// A valid birthday also replaces sExpectBirthday with the posted birthday
					// text.
					if(myCheckData.IfStrtoDateTime(txtBirthday.Text))
					{					
						myCustomersDetail.dtBirthday=System.DateTime.Parse(txtBirthday.Text);
						myCustomersDetail.sExpectBirthday=Request.Params["txtBirthday"].ToString();
					}

					// Identifies the acting salesperson, from the dropdown, for the customer and
					// family-structure writes; the event and opportunity helpers build their own
					// from session instead.
					OperatorDetail myOperatorDetail = new OperatorDetail();
					myOperatorDetail.nCompanyID=Int32.Parse(txtnCompanyID.Text);
					myOperatorDetail.nOperatorID=Int32.Parse(ddlSaleActor.SelectedItem.Value);
					myOperatorDetail.nProjectID=Int32.Parse(txtnProjectID.Text);
					myOperatorDetail.sOperatorCode=ddlSaleActor.SelectedItem.Text;
					myOperatorDetail.dtOperatorDate=System.DateTime.Now.Date;
				
					//==============================================================================
					//==============================================================================
					//==============================================================================
					if(sSaveStatus == "Insert")
					{
						TraceDebug.nWriteLog(3, @"客户信息（客户资料页面层）", @"Insert()", @"****************************Start");
						#region 入口参数Log
						#endregion
						
						// Any exception inside this block, from the customer insert or from any
						// helper after it, turns the result into -31601. The customer row may
						// already exist at that point.
						try
						{
							// The insert's return value is used as the new customer ID for
							// everything that follows.
							nCustomerID = new CustomerMng().nInsertCustomer(myCustomersDetail, myOperatorDetail);
							CustomerMng myCustomerMng = new CustomerMng();
					
							//新增客户家庭结构
							myCustomerMng.nInsertCustomerFamilyStructure(nCustomerID, sFamilyStructureIDList, myOperatorDetail);
					
							//作用:插入客户关系及意向房源
							InsertCustomerRelation(nCustomerID);
							// Both helpers move the user's XML drafts of relations and intended
							// houses into the database and empty them, so they run only for a new
							// customer.
							InsertCustomerIntentHouse(nCustomerID);
							CustomerInfoComeFromInsert(nCustomerID,sSaveStatus);
							CustomerEventTypeInsert(nCustomerID,nCompanyID,nProjectID);
						}
						catch
						{
							// The code is later passed to ErrorInformationsDB to fetch the message
							// shown to the user.
							nCustomerID=-31601;
						}
						TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "Insert()入口参数：￥￥￥￥", myCustomersDetail, typeof(CALDETEC.Common.Data.CustomersDetail));
						TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "Insert()返回值：￥￥￥￥", "nCustomerID="+nCustomerID.ToString());
					}
					else if(sSaveStatus == "Update")
					{
						TraceDebug.nWriteLog(3, @"客户信息（客户资料页面层）", @"Update()", @"****************************Start");
						#region 入口参数Log
						#endregion
						
						try
						{
							// The return value is used only as a success code; the follow-up calls
							// use the ID from the loaded record instead.
							nCustomerID = new CustomerMng().nUpdateCustomer(myCustomersDetail, myOperatorDetail);
							CustomerMng myCustomerMng = new CustomerMng();
					
							//新增客户家庭结构
							myCustomerMng.nInsertCustomerFamilyStructure(myCustomersDetail.nCustomerID, sFamilyStructureIDList, myOperatorDetail);
					
							CustomerInfoComeFromInsert(myCustomersDetail.nCustomerID,sSaveStatus);
							CustomerEventTypeInsert(myCustomersDetail.nCustomerID,myCustomersDetail.nCompanyID,myCustomersDetail.nProjectID);
						}
						catch
						{
							// Any exception during update, family structure, info-source or event
							// handling becomes this error code.
							nCustomerID=-31602;
						}
						TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "Update()入口参数：￥￥￥￥", myCustomersDetail, typeof(CALDETEC.Common.Data.CustomersDetail));
						TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "Update()返回值：￥￥￥￥", "nCustomerID="+nCustomerID.ToString());
					}

					// Zero or positive means success and leads to the same WaitAndRedirect list
					// URL as ibtCancel_Click, built from the IDs resolved above.
					if(nCustomerID >= 0)
					{			
						string sUrl;
						sUrl="../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID="+nCompanyID+"||nProjectID="+nProjectID+"||nReturnStatus="+"0";
						if(Request.Params["nTemplateID"]!=null && Request.Params["nTemplateID"].ToString()!="")
							sUrl=sUrl+@"||nTemplateID="+Request.Params["nTemplateID"].ToString();
						Response.Redirect(sUrl);
					}
					else
					{
						// A negative code, whether returned by CustomerMng or set in a catch
						// block, is looked up as an error description and shown in an alert.
						try
						{
							string sRet;
							ErrorInformationsDetail myDetail;
							ErrorInformationsDB myDB= new ErrorInformationsDB();
							myDetail=myDB.GetErrorInformationsInfo(nCustomerID);
							sRet = "<script language= javascript>alert('操作数据库错误："+myDetail.sErrorDescription+"');</script>";
							Response.Write(sRet);
						}
						catch
						{
							string sRet;
							sRet = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
							Response.Write(sRet);
						}
					}
					
					TraceDebug.nWriteLog(3, "个人客户信息（客户资料页面层）", "Insert()或Update()", "****************************END");
				}
			}
		}

		/// <summary>
		/// InsertCustomerIntentHouse()
		/// </summary>
		/// <param name="nCustomerID"></param>
		private void InsertCustomerIntentHouse(int nCustomerID)
		{
			// Reads the session user's entries from CustomerIntentHouse.xml and inserts each child
			// element as an intended house of nCustomerID. It then empties the user's node and
			// saves the file. It returns early when the user has no node. Every child needs
			// HouseID, PrecedenceLevel, Remark and SaleStatus attributes, and HouseID must parse
			// as an integer.
			CustomerIntentDetail myCustomerIntentDetailnCustomerID = new CustomerIntentDetail();
			CustomerIntentDB myCustomerIntentDB = new CustomerIntentDB();
			doc.Load(Server.MapPath("CustomerIntentHouse.xml"));
			OldUser = doc.SelectSingleNode("Users/User[@UserID='"+Session["nUserID"].ToString()+@"']");
			
			if(OldUser==null)
				return;
			
			XmlNodeList oNodeList= OldUser.ChildNodes;
			IEnumerator enumerator = oNodeList.GetEnumerator();
			
			// A single detail object is reused for all rows; nCustomerID is set once, and the
			// other fields are overwritten on each pass before each insert.
			myCustomerIntentDetailnCustomerID.nCustomerID=nCustomerID;
			while (enumerator.MoveNext())
			{
				XmlNode CustomerIntentHouse= (XmlNode) enumerator.Current;
				myCustomerIntentDetailnCustomerID.nHouseID=Int32.Parse(CustomerIntentHouse.Attributes["HouseID"].Value);
				myCustomerIntentDetailnCustomerID.sPrecedenceLevel=CustomerIntentHouse.Attributes["PrecedenceLevel"].Value;
				myCustomerIntentDetailnCustomerID.sRemark=CustomerIntentHouse.Attributes["Remark"].Value;
				myCustomerIntentDetailnCustomerID.sSaleStatus=CustomerIntentHouse.Attributes["SaleStatus"].Value;
				myCustomerIntentDB.nInsertCustomerIntent(myCustomerIntentDetailnCustomerID);
			}
			
			// Emptying the node after the inserts keeps a later save from inserting the same
			// houses again.
			OldUser.RemoveAll();
			doc.Save(Server.MapPath("CustomerIntentHouse.xml"));
		}

		/// <summary>
		/// InsertCustomerRelation()
		/// </summary>
		/// <param name="nCustomerID"></param>
		private void InsertCustomerRelation(int nCustomerID)
		{
			// Moves the session user's relation entries from CustomerRelation.xml into the
			// database for nCustomerID, with entity type 1, then empties the user's node and
			// saves. A missing node means there is nothing to insert. Every child must carry all
			// the Relation attributes read below, and RelationLeaderID must be an integer.
			CustomerRelationDetail myCustomerRelationDetail = new CustomerRelationDetail();
			CustomerRelationDB myCustomerRelationDB = new CustomerRelationDB();
			doc.Load(Server.MapPath("CustomerRelation.xml"));
			OldUser = doc.SelectSingleNode("Users/User[@UserID='"+Session["nUserID"].ToString()+@"']");

			if(OldUser==null)
				return;

			XmlNodeList oNodeList= OldUser.ChildNodes;
			IEnumerator enumerator = oNodeList.GetEnumerator();
			
			myCustomerRelationDetail.nCustomerID=nCustomerID;
			myCustomerRelationDetail.nEntityTypeID=1;
			myCustomerRelationDetail.nRelationisOwner=0;//是不是本人触发的 0是 1不是
			while (enumerator.MoveNext())
			{
				XmlNode CustomerRelation= (XmlNode) enumerator.Current;
				// The stored RelationLeaderID attribute becomes the relation type ID.
				myCustomerRelationDetail.nRelationTypeID=Int32.Parse(CustomerRelation.Attributes["RelationLeaderID"].Value);
				myCustomerRelationDetail.sRelationCertificateName=CustomerRelation.Attributes["RelationCertificateName"].Value;
				myCustomerRelationDetail.sRelationCertificateNo=CustomerRelation.Attributes["RelationCertificateNo"].Value;
				myCustomerRelationDetail.sRelationEmail=CustomerRelation.Attributes["RelationEmail"].Value;
				myCustomerRelationDetail.sRelationFax=CustomerRelation.Attributes["RelationFax"].Value;
				myCustomerRelationDetail.sRelationFirstTelephone=CustomerRelation.Attributes["RelationFirstTelephone"].Value;
				myCustomerRelationDetail.sRelationMobile=CustomerRelation.Attributes["RelationMobile"].Value;
				myCustomerRelationDetail.sRelationName=CustomerRelation.Attributes["RelationName"].Value;
				myCustomerRelationDetail.sRelationRemark=CustomerRelation.Attributes["RelationRemark"].Value;
				myCustomerRelationDetail.sRelationSex=CustomerRelation.Attributes["RelationSex"].Value;
				myCustomerRelationDetail.sRelationTelephone=CustomerRelation.Attributes["RelationTelephone"].Value;

				myCustomerRelationDB.nInsertCustomerRelation(myCustomerRelationDetail);
			}
			// Emptied after the loop, so a later save does not insert the same relations again.
			OldUser.RemoveAll();
			doc.Save(Server.MapPath("CustomerRelation.xml"));
		}

		//客户的期望年龄
		private void ddlAgeRange_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				int iTemp = Int32.Parse(ddlAgeRange.SelectedItem.Value)*(-1);
				txtExpectBirthday.Text = System.DateTime.Now.AddYears(iTemp).ToShortDateString();
			}
			catch
			{
				txtExpectBirthday.Text = System.DateTime.Now.AddYears(-20).ToShortDateString();
			}
		}

		/// <summary>
		/// Builds the info-source record: the posted info-come type, the existing record ID from
		/// txtnInfoComeID, topic, feedback, media and the session user. It then updates it when
		/// sSaveStatus is Update or inserts it when it is Insert. The type and the ID are set only
		/// when they parse as integers; otherwise the detail keeps its defaults.
		/// </summary>
		public void CustomerInfoComeFromInsert(int nCustomerID,string sSaveStatus)
		{
			CustomerInfoComeFromDetail myCustomerInfoComeFromDetail=new CustomerInfoComeFromDetail();
			if(new CheckData().IfStrToInt(Request.Params["ddlInfoComeType"].ToString()))
				myCustomerInfoComeFromDetail.nInfoComeType=Int32.Parse(Request.Params["ddlInfoComeType"].ToString());
		
			if(new CheckData().IfStrToInt(txtnInfoComeID.Text.Trim()))
				myCustomerInfoComeFromDetail.nInfoComeFromID= Int32.Parse(txtnInfoComeID.Text.Trim());
			myCustomerInfoComeFromDetail.nCustomerID=nCustomerID;
			myCustomerInfoComeFromDetail.sTopicConcept=txtTopicConcept.Text;
			myCustomerInfoComeFromDetail.sFeedBack=txtFeedBack.Text;
			myCustomerInfoComeFromDetail.nUserID=Int32.Parse(Session["nUserID"].ToString());
			myCustomerInfoComeFromDetail.sAttentionMedia=txtAttentionMedia.Text;
			// The media value comes straight from the posted ddlCognizeMedia field.
			myCustomerInfoComeFromDetail.sCognizeMedia=Request.Params["ddlCognizeMedia"].ToString();
			myCustomerInfoComeFromDetail.dtSignDate=DateTime.Now;
			myCustomerInfoComeFromDetail.nProjectID=Int32.Parse(txtnProjectID.Text);
	
			OperatorDetail myOperatorDetail = new OperatorDetail();
			myOperatorDetail.nCompanyID=Int32.Parse(txtnCompanyID.Text);
			myOperatorDetail.nOperatorID=Int32.Parse(ddlSaleActor.SelectedItem.Value);
			myOperatorDetail.nProjectID=Int32.Parse(txtnProjectID.Text);
			myOperatorDetail.sOperatorCode=ddlSaleActor.SelectedItem.Text;
			myOperatorDetail.dtOperatorDate=System.DateTime.Now.Date;
			TraceDebug.nWriteLog(3, @"客户信息（客户认知页面层）", @"Update()更新客户认知入口参数", myCustomerInfoComeFromDetail, typeof(CustomerInfoComeFromDetail));
			int nResult=0;
			
			try
			{	if(sSaveStatus == @"Update")
					nResult = new CustomerMng().nUpdateCustomerInfoComeFrom(myCustomerInfoComeFromDetail, myOperatorDetail);
				else if(sSaveStatus == @"Insert")
					nResult = new CustomerMng().nInsertCustomerInfoComeFrom(myCustomerInfoComeFromDetail, myOperatorDetail);

			}
			catch
			{	
				nResult = -44401;
			}
		}

		/// <summary>
		/// LoadCustomerData()
		/// </summary>
		private void LoadCustomerData()
		{
			// Fills the form from the stored customer, but only when txtnCustomerID is not 0. Text
			// fields are set directly, dropdowns are set through SetValue calls in txtScript, and
			// the county controls and sex are set on the server side. It then reads the first
			// info-source record and the stored family structure, and finishes with
			// DataRefreshOpportunityInfo.
			int nCustomerID=Int32.Parse(txtnCustomerID.Text);
			if(nCustomerID!=0)
			{
				CustomersDB myDB = new CustomersDB();
				CALDETEC.Common.Data.CustomersDetail myDetail=myDB.GetCustomersInfo( nCustomerID);
					
				//3 项目名称
				lblProjectName.Text=myDetail.sProjectName;
				txtCustomerName.Text = myDetail.sName;
				txtsNameSpell.Text = myDetail.sNameSpell;

				txtsFirstTelephone.Text = myDetail.sFirstTelephone;
				txtsMobile.Text = myDetail.sMobile;
				txtsFamilyTelephone.Text = myDetail.sFamilyTelephone;
				txtsTelephone.Text = myDetail.sTelephone;
				txtsFax.Text = myDetail.sFax;
				txtsEmail.Text = myDetail.sEmail;
				txtsAddress.Text = myDetail.sAddress;
				txtsPostalNo.Text = myDetail.sPostalNo;

				txtsCertificateNo2.Text = myDetail.sCertificateNo2;
				txtsCertificateNo.Text = myDetail.sCertificateNo;
				txtsIDCard.Text = myDetail.sIDCard;
				txtWorkShopName.Text=myDetail.sWorkshopName;
				
				// The hidden IDs are replaced with the stored record's values, so the later save
				// and redirect use the customer's own project and company.
				txtnEntityTypeID.Text=myDetail.nEntityTypeID.ToString();
				txtnProjectID.Text=myDetail.nProjectID.ToString();
				txtnCompanyID.Text=myDetail.nCompanyID.ToString();
				txtsGraduatedFrom.Text=myDetail.sGraduatedFrom;

				//12 置业顾问
				ddlSelected(ddlSaleActor,myDetail.nOperatorID.ToString());
				//0 婚姻状况
				txtScript.Text = "SetValue("+myDetail.nMarriageID.ToString()+",'ddlMarriage','MarriageID');";
				//1  客户发展类型
				txtScript.Text += "SetValue("+myDetail.nDevelopTypeID.ToString()+",'ddlDevelopType','DevelopTypeID');";
				//2  文化程度
				txtScript.Text += "SetValue("+myDetail.nGraduateID.ToString()+",'ddlGraduate','Graduate');";
				//3	客户/单位
				txtScript.Text += "SetValue("+myDetail.nEntityTypeID.ToString()+",'ddlEntityType','EntityTypeID');";
				//4 证件类型1^2
				txtScript.Text += "SetValue("+myDetail.nCertificationID2.ToString()+",'ddlCertificationName2','Certification');";
				// Each SetValue call carries the stored ID, the dropdown's control ID and a third
				// argument passed through unchanged; the first of these calls starts txtScript
				// with a plain assignment.
				txtScript.Text += "SetValue("+myDetail.nCertificationID.ToString()+",'ddlCertificationName','Certification');";
				//5 职业
				txtScript.Text += "SetValue("+myDetail.nProfessionID.ToString()+",'ddlProfession','CompanyWay');";
				//6 职务
				txtScript.Text += "SetValue("+myDetail.nHeadShipID.ToString()+",'ddlHeadShip','HeadShip');";		
				//7 国籍
				txtScript.Text += "SetValue("+myDetail.nNationalID.ToString()+",'ddlNational','CountryID');";
				//8 年龄
				txtScript.Text += "SetValue("+myDetail.nAgeRangeID.ToString()+",'ddlAgeRange','AgeRangeID');";
				//* 住房面积
				txtScript.Text += "SetValue("+myDetail.nHousingAreaID.ToString()+",'ddlHousingArea','HousingArea');";
				//* 住房状态
				txtScript.Text += "SetValue("+myDetail.nHousingKindID.ToString()+",'ddlHousingKind','HousingKind');";
				//* 房屋结构
				txtScript.Text += "SetValue("+myDetail.nHousingTypeID.ToString()+",'ddlHousingType','HousingType');";
				//* 车辆区间
				txtScript.Text += "SetValue("+myDetail.nCarCountID.ToString()+",'ddlCarCount','CarCount');";
				//新增项
				//房屋数量
				txtScript.Text += "SetValue("+myDetail.nHousingCountID.ToString()+",'ddlHousingCount','HousingCount');";
				//家庭月收入
				txtScript.Text += "SetValue("+myDetail.nFamilyMonthIncomeID.ToString()+",'ddlFamilyMonthIncome','FamilyMonthIncomeID');";
				//居住地址、籍贯、住房区域、工作区域 UIControl
				((County) UCCounty).ShowCounty(myDetail.nResidenceAddress.ToString(),"UCCounty_",true);
				((County) UCCounty1).ShowCounty(myDetail.nNativePlace.ToString(),"UCCounty1_",false);
				((County) UCCounty2).ShowCounty(myDetail.nHousingRange.ToString(),"UCCounty2_",false);
				((County) UCCounty3).ShowCounty(myDetail.nWorkRange.ToString(),"UCCounty3_",false);
				//性别
				if(myDetail.sSex==rblSex.Items[0].Value)
					rblSex.SelectedIndex=0;
				else
					rblSex.SelectedIndex=1;

				//客户录入时间
				lblRegisteredTime.Text="<SCRIPT language=javascript>var RegisteredTime=new rlCtrl('RegisteredTime',"+
					myDetail.dtRegisteredTime.Year+","+myDetail.dtRegisteredTime.Month+","+myDetail.dtRegisteredTime.Day+");</SCRIPT>";
				//出生日期
				txtBirthday.Text = myDetail.dtBirthday.ToShortDateString();
				// A stored birthday whose short-date text equals 1900-1-1 is shown as an empty
				// box.
				if(txtBirthday.Text =="1900-1-1")
					txtBirthday.Text = "";
				//客户认知
				//客户主题、客户反馈、从业媒体、媒体类型和媒体、提起媒体
			
				//fun 加在信息来源、方式\ 选取客户认知
				string[] sSelectedField = {"*"};
				// Requests all fields of the info-source records for this customer; only the first
				// record is used.
				string[] sFieldName={"nCustomerID"};
				string[] sCondition={"="+nCustomerID.ToString()};
				CustomerInfoComeFromDB myCustomerInfoComeFromDB=new CustomerInfoComeFromDB();
				CALDETEC.Common.Data.CustomerInfoComeFromDetail[] myCustomerInfoComeFromDetail=myCustomerInfoComeFromDB.GetCustomerInfoComeFromInfo(sSelectedField, sFieldName, sCondition);
				// With no record, the script still calls loadInfoCome, with 0.
				if(myCustomerInfoComeFromDetail!=null)
				{
					txtTopicConcept.Text=myCustomerInfoComeFromDetail[0].sTopicConcept;
					txtFeedBack.Text=myCustomerInfoComeFromDetail[0].sFeedBack;
					txtAttentionMedia.Text=myCustomerInfoComeFromDetail[0].sAttentionMedia;
					// Kept so that CustomerInfoComeFromInsert can update this same record on save.
					txtnInfoComeID.Text=myCustomerInfoComeFromDetail[0].nInfoComeFromID.ToString();

					//fun 加在信息来源、方式\ 选取客户认知
					txtScript.Text += "loadInfoCome('"+myCustomerInfoComeFromDetail[0].nInfoComeType.ToString()+"');";
					txtScript.Text += "GetCognizeMedia('"+myCustomerInfoComeFromDetail[0].nInfoComeType.ToString()+@"','"+myCustomerInfoComeFromDetail[0].sCognizeMedia+@"');";
				}
				else
					txtScript.Text += "loadInfoCome(0);";
				
				//获取并显示家庭结构
				string[] sSelectedFieldList2={"nFamilyStructureID", "sFamilyStructureName"};
				// Reads the customer's stored family-structure IDs. On a null result or a
				// conversion error the table stays empty, and FamilyStructureInit then selects
				// nothing.
				string[] sFieldName2={ "nCustomerID"};
				string[] sCondition2={"="+nCustomerID.ToString()};
				TraceDebug.nWriteLog(0, "客户信息(客户家庭结构页面层)", "CustomerAction/GetFamilyStructureInfo()取客户家庭结构", "条件：nCustomerID="+nCustomerID.ToString());
				FamilyStructureDB myFamilyStructureDB= new FamilyStructureDB();
				FamilyStructureDetail[] myArylDetail = myFamilyStructureDB.GetFamilyStructureInfo(sSelectedFieldList2, sFieldName2, sCondition2);
				TraceDebug.nWriteLog(0, "客户信息(客户家庭结构页面层)", "CustomerAction/GetFamilyStructureInfo()取客户家庭结构返回值：", myArylDetail, typeof(FamilyStructureDetail));
				DataTable myTable=new DataTable();
				if(myArylDetail!=null)
				{
					try
					{
						myTable=ArraryToDataTable.rConvertArraryToDataTable(myArylDetail, typeof(FamilyStructureDetail));
					}
					catch
					{
						TraceDebug.nWriteLog(3, "客户信息（客户家庭结构页面层）", "rConvertArraryToDataTable(", "客户家庭结构数据转换错误！");
					}
				}
				else
				{
					TraceDebug.nWriteLog(3, "客户信息（客户家庭结构页面层）", @"GetFamilyStructureInfo", @"取客户家庭结构数据错误:返回Detail为空！");
				}
				// Replaces the rows Page_Load built with rows that have the stored choices
				// selected.
				FamilyStructureInit(myTable);
				//刷新客户认知信息
				DataRefreshOpportunityInfo();

			}
		}

		/// <summary>
		/// Binds ddlPhaseID2 with the opportunity phases of nProjectID, using nOpportunityPhaseID
		/// as the value and sPhaseName as the text. This list is what UpdateOpportunityInfo reads
		/// and what DataRefreshOpportunityInfo and the draft restore select in.
		/// </summary>
		private void ListAllPhaseID(int nProjectID)
		{
			string[] sSelectedListName = new string[3];
			string[] sFieldName = new string[1];
			string[] sCondition = new string[1];
			sSelectedListName[0] = "nOpportunityPhaseID";
			sSelectedListName[1] = "sPhaseName";
			sSelectedListName[2] = "dlPhaseRate";
			sFieldName[0] = "nProjectID";
			sCondition[0] = "="+nProjectID.ToString();
			TraceDebug.nWriteLog(0, "机会:意向客户:界面层", @"ListAllPhaseID", sSelectedListName);
			TraceDebug.nWriteLog(0, "机会:意向客户:界面层", @"ListAllPhaseID", sFieldName);
			TraceDebug.nWriteLog(0, "机会:意向客户:界面层", @"ListAllPhaseID", sCondition);

			OpportunityPhasesDB myOpportunityPhasesDB= new OpportunityPhasesDB();
			OpportunityPhasesDetail[] myArylDetails= myOpportunityPhasesDB.GetOpportunityPhasesInfo(sSelectedListName, sFieldName, sCondition);
			DataTable myDataTable = new DataTable();
			myDataTable = ArraryToDataTable.rConvertArraryToDataTable(myArylDetails, typeof(OpportunityPhasesDetail));

			ddlPhaseID2.DataTextField="sPhaseName";
			ddlPhaseID2.DataValueField="nOpportunityPhaseID";
	
			ddlPhaseID2.DataSource=myDataTable;
			ddlPhaseID2.DataBind();	
		}

		/// <summary>
		/// CustomerEventTypeInsert()
		/// </summary>
		/// <param name="nCustomerID"></param>
		private void CustomerEventTypeInsert(int nCustomerID, int nCompanyID, int nProjectID)
		{
			// Records the event chosen on the form for nCustomerID, with house 0 and club point 0,
			// and then updates the customer's opportunity phase. The operator details come from
			// session, so Session nCompanyID, nUserID, nProjectID and sOperatorCode must be set.
			// Failures are reported by alert, not thrown.
			TraceDebug.nWriteLog(3, @"客户信息（客户事件页面层）", @"Insert()新增客户事件：", @"============================Start");
			CustomerEventsDetail myCustomerEventsDetail = new CustomerEventsDetail();
			myCustomerEventsDetail.nCustomerID = nCustomerID;
			myCustomerEventsDetail.nProjectID = nProjectID;
			myCustomerEventsDetail.nHouseID = 0;
			
			myCustomerEventsDetail.nClubPoint=0;
			myCustomerEventsDetail.nClubEventTypeID=-1;
			// A non-integer posted event type becomes 0, which skips the insert below.
			if(new CheckData().IfStrToInt(Request.Params["ddlEventType"]))
				myCustomerEventsDetail.nEventTypeID=Int32.Parse(Request.Params["ddlEventType"].ToString());
			else
				myCustomerEventsDetail.nEventTypeID=0;
			
			CheckData myCD = new CheckData();
			// The event time stays at the detail's default when the text does not parse as a date.
			if(myCD.IfStrtoDateTime(txtdtEventTime.Text))
				myCustomerEventsDetail.dtEventTime = System.DateTime.Parse(txtdtEventTime.Text);

			myCustomerEventsDetail.sDescription=txtsDescription.Text;
			myCustomerEventsDetail.nUserID=Int32.Parse(Session["nUserID"].ToString());
			
			OperatorDetail myOperatorDetail = new OperatorDetail();
			myOperatorDetail.nCompanyID= Int32.Parse(Session["nCompanyID"].ToString());
			myOperatorDetail.nOperatorID=Int32.Parse(Session["nUserID"].ToString());
			myOperatorDetail.nProjectID=Int32.Parse(Session["nProjectID"].ToString());
			myOperatorDetail.sOperatorCode=Session["sOperatorCode"].ToString();
			myOperatorDetail.dtOperatorDate=System.DateTime.Now.Date;
			TraceDebug.nWriteLog(3, @"客户信息（客户事件页面层）", @"Insert()新增客户事件入口参数：(^_^)", myCustomerEventsDetail, typeof(CustomerEventsDetail));

			int nInsertResult = 0;
			try
			{
				// An event is written only for a positive type, so the "- -" placeholder value 0
				// writes nothing. UpdateOpportunityInfo after it runs in either case, and an
				// exception from either call becomes -31601.
				if(myCustomerEventsDetail.nEventTypeID>0)
				{
					CustomerMng myCustomerMng = new CustomerMng();
					nInsertResult = myCustomerMng.nInsertCustomerEvent(myCustomerEventsDetail, myOperatorDetail);
				}
				
				//修改客户机会
				UpdateOpportunityInfo(myCustomerEventsDetail.nCustomerID, myCustomerEventsDetail.nProjectID );
			}
			catch
			{
				nInsertResult=-31601;
			}
			TraceDebug.nWriteLog(3, @"客户信息（客户事件页面层）", @"Insert()新增客户事件返回参数：(^_^)nInsertResult=", nInsertResult.ToString());
			// A negative result is looked up as an error description and shown in an alert, with a
			// fixed message when the lookup fails.
			if(nInsertResult <0)
			{
				try
				{
					CALDETEC.Common.Data.ErrorInformationsDetail myDetail;
					CALDETEC.DataAccess.ErrorInformationsDB myDB= new CALDETEC.DataAccess.ErrorInformationsDB();
					myDetail=myDB.GetErrorInformationsInfo(nInsertResult);
					string sRet = "<script language= javascript>alert('操作数据库错误："+myDetail.sErrorDescription+"');</script>";
					Response.Write(sRet);
				}
				catch
				{
					string sRet;
					sRet = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
					Response.Write(sRet);
				}
			}
			TraceDebug.nWriteLog(3, @"客户信息（客户事件页面层）", @"Insert()新增客户事件新增客户事件", @"=================================END");
		}

		//1 客户机会
		private void UpdateOpportunityInfo(int nCustomerID, int nProjectID)
		{
			// Runs only when Page.IsValid. It starts from the customer's first stored phase
			// record, or a new one when there is none. It sets the operator and date from session,
			// the rate from the text box and the phase from ddlPhaseID2, then saves through
			// nUpdateCustomerOpportunityPhase.
			if(Page.IsValid)
			{
				TraceDebug.nWriteLog(3, @"客户信息（客户客户机会信息页面层）", @"Update()更新客户机会信息信息", @"****************************Start");

				//1 主观判断率
				CheckData myCheckData=new CheckData();
				//2客户机会
				CustomerOpportunityPhaseDB myCustomerOpportunityPhaseDB=new CustomerOpportunityPhaseDB();
				CustomerOpportunityPhaseDetail myCustomerOpportunityPhaseDetail=new CustomerOpportunityPhaseDetail();
			
				CustomerOpportunityPhaseDetail[] myCustomerOpportunityPhaseDetails=myCustomerOpportunityPhaseDB.GetCustomerOpportunityPhaseInfo("*", "nCustomerID", "="+nCustomerID.ToString());
				TraceDebug.nWriteLog(0, "客户信息页面层（客户机会信息）：", "GetCustomerOpportunityPhaseInfo()返回值%%%%%%%:", myCustomerOpportunityPhaseDetails, typeof(CustomerOpportunityPhaseDetail));
				// With no stored record, the newly created detail is kept, so the update call
				// receives a record that has only the fields set below.
				if(myCustomerOpportunityPhaseDetails!=null)
				myCustomerOpportunityPhaseDetail=myCustomerOpportunityPhaseDetails[0];
				
				myCustomerOpportunityPhaseDetail.nCustomerID=nCustomerID;
				myCustomerOpportunityPhaseDetail.nOperatorID=Int32.Parse(Session["nUserID"].ToString());
				myCustomerOpportunityPhaseDetail.dtUpdateDate=System.DateTime.Now.Date;
				// The text box holds a percentage: "35" is saved as 0.35, and text that is not a
				// decimal is saved as 0.
				if(myCheckData.IfStrToDecimal(txtdlSubjectiveRate.Text))
					myCustomerOpportunityPhaseDetail.dlSubjectiveRate= decimal.Parse(txtdlSubjectiveRate.Text)/100;
				else
					myCustomerOpportunityPhaseDetail.dlSubjectiveRate= new decimal(0);
				
				// The phase is changed only when the list has a selection; otherwise the stored
				// phase stays as it was.
				if(ddlPhaseID2.SelectedIndex >=0)
				{
					myCustomerOpportunityPhaseDetail.nOpportunityPhaseID=Int32.Parse(ddlPhaseID2.SelectedItem.Value);
					myCustomerOpportunityPhaseDetail.sOpportunityPhaseName=ddlPhaseID2.SelectedItem.Text;
				}
				TraceDebug.nWriteLog(0, "客户信息页面层（客户机会信息）：", "Update()入口参数$$$$$$$$$$$$$$$:", myCustomerOpportunityPhaseDetail, typeof(ActionProcessesDetail));
				OperatorDetail myOperatorDetail = new OperatorDetail();
			
				//3 置业顾问	
				myOperatorDetail.nCompanyID= Int32.Parse(Session["nCompanyID"].ToString());
				myOperatorDetail.nOperatorID=Int32.Parse(Session["nUserID"].ToString());
				myOperatorDetail.nProjectID=Int32.Parse(Session["nProjectID"].ToString());
				myOperatorDetail.sOperatorCode=Session["sOperatorCode"].ToString();
				myOperatorDetail.dtOperatorDate=System.DateTime.Now.Date;
				
				OpportunityPhasesMng myOpportunityPhasesMng = new OpportunityPhasesMng();
				int nResult = myOpportunityPhasesMng.nUpdateCustomerOpportunityPhase(myCustomerOpportunityPhaseDetail, myOperatorDetail);
				TraceDebug.nWriteLog(0, "客户信息页面层（客户机会信息）：", "Update()&&&&&&&&&&&&&&&", "Return: " + nResult.ToString());
			}
			TraceDebug.nWriteLog(3, @"客户信息（客户客户机会信息页面层）", @"Update()更新客户机会信息信息", @"****************************End");
		}

		/// <summary>
		/// DataFreshOpportunityInfo() 刷新客户认知信息
		/// </summary>
		public void DataRefreshOpportunityInfo()
		{
			// Shows the first stored phase record of the customer in txtCustomerID. The rate is
			// multiplied by 100, so 0.35 becomes 35.00 in the text box, and the first phase item
			// with the same ID is selected. When nothing is stored, both controls are left alone.
			int nCustomerID;
			nCustomerID=Int32.Parse(txtnCustomerID.Text);
			int nProjectID;
			nProjectID=Int32.Parse(txtnProjectID.Text);
	

			CustomerOpportunityPhaseDB CustomerOpportunityPhaseDB=new CustomerOpportunityPhaseDB();
			CustomerOpportunityPhaseDetail[] myCustomerOpportunityPhaseDetails=CustomerOpportunityPhaseDB.GetCustomerOpportunityPhaseInfo("*", "nCustomerID", "="+nCustomerID.ToString());
	
			TraceDebug.nWriteLog(0, "客户信息页面层（客户机会信息）：", "DataFresh()返回值%%%%%%%:", myCustomerOpportunityPhaseDetails, typeof(OpportunityPhasesDetail));
			if(myCustomerOpportunityPhaseDetails!=null && myCustomerOpportunityPhaseDetails.Length>0)
			{
				//1 主观判断率
				txtdlSubjectiveRate.Text=(myCustomerOpportunityPhaseDetails[0].dlSubjectiveRate*100).ToString();
				//2 客户机会
				for(int i=0;i<ddlPhaseID2.Items.Count;i++)
				{
					// Each item value is parsed as an integer for the comparison, so every value
					// in ddlPhaseID2 must be numeric.
					if(Int32.Parse(ddlPhaseID2.Items[i].Value)==myCustomerOpportunityPhaseDetails[0].nOpportunityPhaseID)
					{
						ddlPhaseID2.Items[i].Selected=true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Confirms saving despite the duplicate found by CheckTheSame, calling ButtonSave directly
		/// so the check is not repeated.
		/// </summary>
		private void ibtSureAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ButtonSave();
		}

		private void ibtCancelAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sUrl;
			// Leaves the confirmation without saving, through the same list URL as
			// ibtCancel_Click, with nTemplateID carried over when present.
			sUrl="../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID="+txtnCompanyID.Text+"||nProjectID="+txtnProjectID.Text+"||nReturnStatus="+"0";
			if(Request.Params["nTemplateID"]!=null && Request.Params["nTemplateID"].ToString()!="")
				sUrl=sUrl+@"||nTemplateID="+Request.Params["nTemplateID"].ToString();
			Response.Redirect(sUrl);
		}
	}
}
