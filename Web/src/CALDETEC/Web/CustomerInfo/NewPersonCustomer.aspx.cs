/*
 * Runs the page for entering a new individual customer or editing an existing one. On first load
 * it resolves company, project and customer IDs from the request or the session and fills the
 * dropdowns. It then either loads the customer from the database (Update), restores a per-user
 * draft from NewCustomer.xml (when nNewHouseID is present), or leaves the form blank. Saving first
 * looks for a matching record; on a match it shows a confirm panel and stores the form as a draft.
 * ButtonSave then writes the customer, its family structure, drained relation and intent-house
 * drafts, info source, event and opportunity phase, and redirects on success.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// NewPersonCustomer 的摘要说明。
	/// </summary>
	public class NewPersonCustomer : PageBase
	{
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.DropDownList ddlEntityType; //客户类型
		protected System.Web.UI.WebControls.DropDownList ddlSaleActor;  //业务员
		protected System.Web.UI.WebControls.TextBox txtCustomerName; //姓名
		protected System.Web.UI.WebControls.TextBox txtsNameSpell;  //汉字拼音
		protected System.Web.UI.WebControls.DropDownList ddlNational; //国籍
		protected System.Web.UI.WebControls.RadioButtonList rblSex; //性别
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName; //证件类别
		protected System.Web.UI.WebControls.TextBox txtsCertificateNo;  //证件号码
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName2; //第二证件类别
		protected System.Web.UI.WebControls.TextBox txtsCertificateNo2; //第二证件号码
		protected System.Web.UI.WebControls.DropDownList ddlGraduate; //最高学历
		protected System.Web.UI.WebControls.DropDownList ddlDevelopType; //发展阶段
		protected System.Web.UI.WebControls.DropDownList ddlAgeRange; //同龄区间
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress;
		protected System.Web.UI.WebControls.TextBox txtsIDCard;  //身份证
		protected System.Web.UI.WebControls.Label lblRegisteredTime;
		/// <summary>
		/// Entity type ID resolved by GetAndSetParameter (default 1) and round-tripped through the
		/// XML draft; ButtonSave still hard-codes entity type 1.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnEntityTypeID;
		/// <summary>
		/// Holds the page mode, "Insert" or "Update". Its posted value carries the mode across
		/// postbacks and decides duplicate checking, which write path ButtonSave takes, and whether
		/// CustomerInfoComeFromInsert inserts or updates.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		/// <summary>
		/// Customer ID as integer text; "0" when none was passed. LoadCustomerData,
		/// DataRefreshOpportunityInfo and ButtonSave parse it with int.Parse, and it is copied
		/// unencoded into the iframe URLs, so it must stay numeric.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		/// <summary>
		/// Written by ddlAgeRange_SelectedIndexChanged and copied into sExpectBirthday by
		/// ButtonSave, unless a parseable birthday overrides it there.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtExpectBirthday;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.TextBox txtsFirstTelephone; //第一联系电话
		protected System.Web.UI.WebControls.TextBox txtsMobile; //移动电话
		protected System.Web.UI.WebControls.TextBox txtsFamilyTelephone;//家庭电话
		protected System.Web.UI.WebControls.TextBox txtsTelephone;  //办公电话
		protected System.Web.UI.WebControls.TextBox txtsFax; //传真
		protected System.Web.UI.WebControls.TextBox txtsEmail;  //电子邮件
		protected System.Web.UI.WebControls.TextBox txtsAddress; //家庭地址
		protected System.Web.UI.WebControls.TextBox txtsPostalNo;  //邮编
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label lblRelationFrame;
		protected System.Web.UI.WebControls.Panel pnlRelation;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Table tabFamilyStructure;
		protected System.Web.UI.WebControls.DropDownList ddlMarriage; //婚姻状况
        protected System.Web.UI.WebControls.DropDownList ddlCarCount; //家庭汽车数量
        protected System.Web.UI.WebControls.DropDownList ddlHousingType; //房型
		protected System.Web.UI.WebControls.DropDownList ddlHousingKind; //房屋类型
        protected System.Web.UI.WebControls.DropDownList ddlHousingArea; //面积区间
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.DropDownList ddlProfession; //职务
		protected System.Web.UI.WebControls.DropDownList ddlHeadShip; //职业
		protected System.Web.UI.WebControls.TextBox txtsGraduatedFrom; //毕业学校
		protected System.Web.UI.WebControls.TextBox txtWorkShopName;  //Workshop
		protected System.Web.UI.WebControls.Panel Panel4;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton ibtnSearch;
		protected System.Web.UI.WebControls.Label lblIntentFrame;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Image Image7;
		protected System.Web.UI.WebControls.DropDownList ddlInfoComeType; //客户来源类型
		protected System.Web.UI.WebControls.DropDownList ddlCognizeMedia; //接洽媒体
		protected System.Web.UI.WebControls.TextBox txtTopicConcept;//话题概念
		protected System.Web.UI.WebControls.TextBox txtFeedBack; //反馈表
		protected System.Web.UI.WebControls.TextBox txtAttentionMedia; //了解媒体
		protected System.Web.UI.WebControls.Panel Panel5;
		/// <summary>
		/// Collects client script calls (SetValue, loadInfoCome, GetCognizeMedia, ScrollPage) built
		/// on the server. ShowCustomerInfoFromXml and LoadCustomerData reset it with plain
		/// assignment before appending, so anything added earlier in the same request is lost;
		/// later additions must come after those calls.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtScript;
		protected System.Web.UI.WebControls.TextBox txtBirthday;
		protected System.Web.UI.WebControls.TextBox txtSystemRole;
		protected System.Web.UI.WebControls.TextBox txtUserID;
		/// <summary>
		/// Cast to UCButtonList to reach its save and cancel buttons and its ibtListSaveAndCancel
		/// method, which is called again whenever the page re-renders the form after a blocked or
		/// paused save.
		/// </summary>
		public System.Web.UI.UserControl myUCButtonList;
		/// <summary>
		/// The four County controls hold residence, native place, housing area and work area. Their
		/// values are saved as County, County_NativePlace, County_Housing and County_Work in the
		/// draft, and as nResidenceAddress, nNativePlace, nHousingRange and nWorkRange on the
		/// customer; each GetCountyValue must return integer text for ButtonSave.
		/// </summary>
		public System.Web.UI.UserControl UCCounty;
		public System.Web.UI.UserControl UCCounty1;
		public System.Web.UI.UserControl UCCounty2;
		public System.Web.UI.UserControl UCCounty3;
		/// <summary>
		/// Info source record ID. LoadCustomerData fills it, and CustomerInfoComeFromInsert uses it
		/// only when the trimmed text parses as an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnInfoComeID;//客户来源ID
		/// <summary>
		/// One XmlDocument shared by every XML method. Each reloads it from a different file
		/// (NewCustomer.xml, CustomerIntentHouse.xml, CustomerRelation.xml) before use, so nothing
		/// carries over between calls.
		/// </summary>
		XmlDocument doc = new XmlDocument();
		/// <summary>
		/// Reassigned by each XML method. The write and insert methods point it at the user's User
		/// element, while ShowCustomerInfoFromXml points it at the PersonCustomer element beneath
		/// it; read it only right after the call that set it.
		/// </summary>
		XmlNode OldUser;
		protected System.Web.UI.WebControls.Image Imagec1;
		protected System.Web.UI.WebControls.TextBox txtdlSubjectiveRate;//主观机会率
		protected System.Web.UI.WebControls.DropDownList ddlPhaseID2; //机会阶段
		protected System.Web.UI.WebControls.DropDownList ddlEventType; //事件类型
		protected System.Web.UI.WebControls.TextBox txtdtEventTime; 
		protected System.Web.UI.WebControls.RangeValidator rgvEventTime;
		protected System.Web.UI.WebControls.ValidationSummary vdsCustomerEvent;
		protected System.Web.UI.WebControls.TextBox txtsDescription; //备注
		protected System.Web.UI.WebControls.Panel PanelEvent;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1; //必填信息
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvCustomerName;  //姓名为必填信息
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvFirstTelephone; //电话为必填信息
	    protected System.Web.UI.WebControls.DropDownList ddlHousingCount; //家庭房产数量
        protected System.Web.UI.WebControls.DropDownList ddlFamilyMonthIncome; //家庭月收入
		protected System.Web.UI.WebControls.Label lblNote; //提示相似记录
		protected System.Web.UI.WebControls.ImageButton ibtSureAdd; //继续增加按钮
		protected System.Web.UI.WebControls.ImageButton ibtCancelAdd; //不增加记录按钮
		/// <summary>
		/// Shown by CheckTheSame when a matching customer exists; its two buttons lead to
		/// ibtSureAdd_Click or ibtCancelAdd_Click.
		/// </summary>
		protected System.Web.UI.WebControls.Panel pnlNote; //提示类别
		protected System.Web.UI.WebControls.DropDownList ddlIdentityTypeID;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		//此页面的运行流程：1.Page_Load()-2.InitNewPersonCustomer()-3.ibtSave_Click()-4.ButtonSave()
		private void Page_Load(object sender, System.EventArgs e)
		{
			//初始化家庭结构，调整位置必须在此。
		 	this.FamilyStructureInit(this.StringToTable("0"));
			// The family structure table above is rebuilt on every request, before this check. Its
			// RadioButtonLists are created in code and must exist again with the same IDs so that
			// posted selections can be read by GetRadioValue and ButtonSave. StringToTable("0")
			// gives one row with ID "0", so no item is preselected unless a parameter row has nID
			// 0.
			if(!Page.IsPostBack)
			{	
				// A missing sSaveStatus means a new customer; any other posted text is kept as is,
				// and ButtonSave only acts on "Insert" or "Update".
				if(Request.Params["sSaveStatus"]!=null)
					txtSaveStatus.Text = Request.Params["sSaveStatus"].ToString();
				else
					txtSaveStatus.Text = "Insert";
				// In Insert mode each dropdown gets a leading "- -" item, with value 0, or -1 for
				// source type and media, plus fixed defaults for entity type, nationality and
				// development stage. ButtonSave int.Parses most of these posted values, so any
				// value added here must stay numeric.
				if(txtSaveStatus.Text=="Insert")
				{
                    ddlCarCount.Items.Add (new System.Web.UI.WebControls.ListItem("- -","0"));
					ddlHousingType.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
					ddlHousingKind.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
					ddlHousingArea.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
					ddlInfoComeType.Items.Add(new System.Web.UI.WebControls.ListItem("- -","-1"));
					ddlCognizeMedia.Items.Add(new System.Web.UI.WebControls.ListItem("- -","-1"));
					ddlEntityType.Items.Add(new System.Web.UI.WebControls.ListItem("个人客户","1"));
					ddlNational.Items.Add(new System.Web.UI.WebControls.ListItem("中国","100"));
					ddlCertificationName.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
					ddlCertificationName2.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
					ddlProfession.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
					ddlGraduate.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
					ddlDevelopType.Items.Add(new System.Web.UI.WebControls.ListItem("意向客户","2"));
					ddlHeadShip.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
					ddlAgeRange.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
					ddlHousingCount.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
					ddlFamilyMonthIncome.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
					ddlIdentityTypeID.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
                    ddlMarriage.Items.Add(new System.Web.UI.WebControls.ListItem("- -", "0"));
				}
				// Added in both modes. CustomerEventTypeInsert writes an event only when the
				// posted type is greater than 0, so keeping this "0" item selected means no event
				// is recorded.
				ddlEventType.Items.Add(new System.Web.UI.WebControls.ListItem("- -","0"));
				// The order matters: GetAndSetParameter fills txtnCustomerID, txtnProjectID and
				// the bound lists that InitNewPersonCustomer uses for the iframe URLs, and that
				// LoadCustomerData and ShowCustomerInfoFromXml select into.
				this.GetAndSetParameter();
				this.InitNewPersonCustomer(txtSaveStatus.Text);
			}
		}
		#region Web Form 设计器生成的代码
		/// <summary>
		/// The save and cancel buttons live in the UCButtonList user control, so their handlers are
		/// attached here after base initialisation instead of in InitializeComponent.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			base.CALDETEC_PageInit(this); 
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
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

		/// <summary>
		/// Sets the buttons and renders two iframes: the relation list, and the intent list. It
		/// then chooses one of three states. With no nNewHouseID and Update mode it loads the
		/// customer from the database. With no nNewHouseID and another mode the form stays blank.
		/// When nNewHouseID is present it restores the XML draft saved before the house search and
		/// scrolls the page.
		/// </summary>
		public void InitNewPersonCustomer(string sSaveStatus)
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListSaveAndCancel();
			
			// Only the mode is URL-encoded; the customer ID is the integer text written by
			// GetAndSetParameter.
			lblRelationFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent;z-index:10'"
						+ " name='Main' marginWidth='0' marginHeight='0' src='NewPersonCustomerRelation.aspx?sSaveStatus="+HttpUtility.UrlEncode(sSaveStatus)+"&nCustomerID="+this.txtnCustomerID.Text+"'"
						+ " frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			// nNewHouseID marks a return to this page after choosing an intended house, so the
			// form comes from the draft rather than from the database.
			if(Request.Params["nNewHouseID"] == null)
			{
				lblIntentFrame.Text = "<IFRAME language='C#' id='ListFrame1' style='BACKGROUND-COLOR: transparent;z-index:10'"
					+ " name='Main1' marginWidth='0' marginHeight='0' src='NewCompanyCustomerIntent.aspx?sSaveStatus="+HttpUtility.UrlEncode(sSaveStatus)+"&nCustomerID="+this.txtnCustomerID.Text+"'"
					+ " frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				if(sSaveStatus=="Update")
				{
						//编辑个人客户
						LoadCustomerData();
						// A disabled list is not posted, so ddlEntityType_SelectedIndexChanged
						// cannot send an existing customer to the company page.
						this.ddlEntityType.Enabled=false;
				}
			}
			else
			{
				// nNewHouseID is forwarded to the intent iframe so it can show the chosen house
				// alongside the restored form.
				lblIntentFrame.Text = "<IFRAME language='C#' id='ListFrame1' style='BACKGROUND-COLOR: transparent;z-index:10'"
					+ " name='Main1' marginWidth='0' marginHeight='0' src='NewCompanyCustomerIntent.aspx?nNewHouseID="+HttpUtility.UrlEncode(Request.Params["nNewHouseID"])+"&sSaveStatus="+HttpUtility.UrlEncode(sSaveStatus)+"&nCustomerID="+this.txtnCustomerID.Text+"'"
					+ " frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				//传递出个人客户Xml文件中的值
				this.ShowCustomerInfoFromXml();
                // Appended after ShowCustomerInfoFromXml because that method resets txtScript with
                // assignment; placed before the call, this line would be wiped.
                txtScript.Text += "ScrollPage(1150);";
			}
		}
      
		/// <summary>
		/// Reads the raw posted value instead of SelectedValue. Only "2" acts: it sends the browser
		/// to NewCompanyCustomer.aspx with the current company, project and customer IDs. Any other
		/// value leaves the page as it is.
		/// </summary>
		private void ddlEntityType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sTemp = "";
			if(Request.Params["ddlEntityType"].ToString()=="2")
			{
				sTemp = "NewCompanyCustomer.aspx?nReturnStatus=0&nCompanyID="+this.txtnCompanyID.Text+"&nProjectID="+this.txtnProjectID.Text+"&nCustomerID="+this.txtnCustomerID.Text+"&nEntityTypeID=2&sPageCode=CustomerInfo";
				// Navigation uses a script written into the response rather than
				// Response.Redirect, so the rest of the page still renders before the browser
				// leaves.
				Response.Write("<script Language=javascript>this.location.href='"+sTemp+"';</script>");
			}
		}

		/// <summary>
		/// For a new customer the stored list paging and selection are cleared from the session
		/// before saving, then the save goes through the duplicate check.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(txtSaveStatus.Text.Trim() == "Insert")
			{
				Session.Remove("Customer_PageIndex");
				Session.Remove("Customer_SelectIndex");
			}
			this.CheckTheSame();
		}

		/// <summary>
		/// Only Insert mode is checked. A match on project, certificate number, name, entity type 1
		/// and first telephone pauses the save and asks for confirmation. No match, or Update mode,
		/// saves at once through ButtonSave.
		/// </summary>
		private void CheckTheSame()
		{
			string nTemp = txtSaveStatus.Text;
			if(nTemp == "Insert")
			{
				string[] sOuputFieldNames = new string[]{"sOperatorName","dtRegisteredTime"};
				// Each field name pairs by position with the condition string at the same index in
				// sWhereStrings, so the two arrays must stay the same length and order.
				string[] sFieldNames = new string[]{"nProjectID","sCertificateNo","sName","nEntityTypeID","sFirstTelephone"};
				// Project ID is re-parsed as an integer, and text values have single quotes
				// doubled inside a quoted literal; for example, a name O'Neil becomes ='O''Neil'.
				// Empty certificate or phone text still takes part, matching only rows whose
				// stored value is also empty.
				string[] sWhereStrings = new string[]{"="+int.Parse(txtnProjectID.Text.Trim()).ToString(),"='"+txtsCertificateNo.Text.Trim().Replace("'","''") +"'","='"+txtCustomerName.Text.Trim().Replace("'","''") +"'","=1","='"+txtsFirstTelephone.Text.Trim().Replace("'","''") +"'"};
				//取出客户信息
				CustomersDB oCustomersDB = new CustomersDB();
				// The output fields asked for are exactly the two read from the first match below.
				CustomersDetail[] arrCustomerInfo = oCustomersDB.rGetAllCustomerInfo(sOuputFieldNames,sFieldNames,sWhereStrings);
				// A null or empty result means no match; only the first match is reported.
				if(arrCustomerInfo != null && arrCustomerInfo.Length >0)
				{
					this.pnlNote.Visible = true;
					// Shows who entered the first matching record and on what date, then asks
					// whether to continue.
					this.lblNote.Text = "<font color='red'>" + arrCustomerInfo[0].sOperatorName + "</font>于" + arrCustomerInfo[0].dtRegisteredTime.ToShortDateString() + "<br>" + "已经输入了此客户信息，<br>是否继续录入此客户信息？";
					((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListSaveAndCancel();
					// The form is written as a draft and read straight back.
					// ShowCustomerInfoFromXml rebuilds the SetValue script from the values just
					// posted, so the dropdowns keep their choices while the confirm panel is
					// shown.
					this.WriteCustomerInfoToXml();
					this.ShowCustomerInfoFromXml();
				}
				else
					this.ButtonSave();
			}
			else
				this.ButtonSave();
		}

		//返回按钮
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Returns to the customer list through WaitAndRedirect. The inner URL joins its
			// parameters with "||" instead of "&", so they stay inside the single ReturnUrl value
			// of the outer query. The XML draft is left in place.
			string nReturnUrl;
			nReturnUrl = "../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID="+this.txtnCompanyID.Text+"||nProjectID="+this.txtnProjectID.Text+"||nReturnStatus=0";
			// A non-empty nTemplateID is carried through to the list page.
			if(Request.Params["nTemplateID"] != null && Request.Params["nTemplateID"].ToString() != "")
				nReturnUrl = nReturnUrl + "||nTemplateID=" + Request.Params["nTemplateID"].ToString();
			Response.Redirect(nReturnUrl);
		}

		//得到列表条件参数并处理
		public void GetAndSetParameter()
		{
			// Each ID prefers a non-blank request parameter and falls back to the session for
			// company and project. Customer ID falls back to 0 and entity type to 1. For example,
			// a request without nCustomerID gives txtnCustomerID "0", which LoadCustomerData
			// treats as nothing to load. A non-integer parameter, or a missing session value,
			// stops the page here.
			int nCompanyID,nProjectID ,nCustomer,nEntityTypeID;
			if(Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			txtnCompanyID.Text = nCompanyID.ToString();
			if(Request.Params["nProjectID"] != null && Request.Params["nProjectID"].Trim() != "")
				nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID=int.Parse(Session["nProjectID"].ToString());
			txtnProjectID.Text = nProjectID.ToString();
			if(Request.Params["nCustomerID"] != null && Request.Params["nCustomerID"].Trim() != "")
				nCustomer = int.Parse(Request.Params["nCustomerID"].ToString());
			else
				nCustomer=0;
			txtnCustomerID.Text = nCustomer.ToString();

			if(Request.Params["nEntityTypeID"] != null && Request.Params["nEntityTypeID"].Trim() != "")
				nEntityTypeID=int.Parse(Request.Params["nEntityTypeID"]);
			else
				nEntityTypeID = 1;
			txtnEntityTypeID.Text = nEntityTypeID.ToString();
            // The sales actor list is bound for the resolved project before any draft or record
            // tries to select a sales actor in it.
            ddlSaleActorBind(nProjectID);

			((CALDETEC.Web.PublicPage.County)UCCounty).ShowCounty("0","UCCounty_",true);
			((CALDETEC.Web.PublicPage.County)UCCounty1).ShowCounty("0","UCCounty1_",false);
			((CALDETEC.Web.PublicPage.County)UCCounty2).ShowCounty("0","UCCounty2_",false);
			((CALDETEC.Web.PublicPage.County)UCCounty3).ShowCounty("0","UCCounty3_",false);
			
			// Projects must be bound before ddlSelected picks the current project and before
			// lblProjectName reads the selected item; the phase list is bound for the same project
			// before DataRefreshOpportunityInfo selects into it.
			this.ListAllProject();
			//阶段
			this.ListAllPhaseID(nProjectID);
		    // If the project ID is not among the item values, the list keeps its default first
		    // item, and the label shows that project's name.
		    this.ddlSelected(this.ddlRegisteredAddress,nProjectID.ToString());
			lblProjectName.Text = ddlRegisteredAddress.SelectedItem.Text ;
			// Emits a script that creates the registration date control preset to today; a draft
			// or a loaded record replaces it with the stored date.
			lblRegisteredTime.Text = "<SCRIPT language=javascript>var RegisteredTime=new rlCtrl('RegisteredTime'," + DateTime.Now.Year + "," + DateTime.Now.Month + "," + DateTime.Now.Day +");</SCRIPT>";
			txtBirthday.Text = "";
			// The event time defaults to today in the server's short date format;
			// CustomerEventTypeInsert uses it only if it parses as a date.
			txtdtEventTime.Text = DateTime.Now.ToShortDateString();
        }

        /// <summary>
        /// Lists the users of the project with system role 1 and selects the current user if
        /// present. A user whose own role is 1 cannot change the choice. When the lookup returns
        /// null, a single "=所有=" entry carrying the current user's ID is added. The final choice is
        /// stored in Session["SelectOperatorID"]. The method always returns 0.
        /// </summary>
        private int ddlSaleActorBind(int nProjectID)
        {
            string[] sOuputFieldNames = new string[] { "nUserID", "sUserName" };
            string[] sFieldNames = new string[] { "nProjectID", "nSystemRole" };
            string[] sWhereStrings = new string[] { "=" + nProjectID.ToString(), "=1" };

            Role2UserDB oRole2UserDB = new Role2UserDB();
            UserAndRoleDetail[] role2user = oRole2UserDB.rGetUserRole(sOuputFieldNames, sFieldNames, sWhereStrings);

            DataTable userDT = new DataTable();
            // An empty, non-null array leaves the list unbound but still counts as found in the
            // checks below.
            if (role2user != null && role2user.Length > 0)
            {
                userDT = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(role2user, typeof(UserAndRoleDetail));
                this.ddlSaleActor.DataSource = userDT;
                this.ddlSaleActor.DataBind();
            }

            string userNo = "-1";
            // Session must hold integer nSystemRole and a nUserID; the selection match compares
            // item values with the user ID as strings.
            int iPostion = int.Parse(Session["nSystemRole"].ToString());
            userNo = Session["nUserID"].ToString();
            if (role2user != null)
            {
                for (int i = 0; i < this.ddlSaleActor.Items.Count; i++)
                {
                    if (this.ddlSaleActor.Items[i].Value.ToString() == userNo)
                    {
                        this.ddlSaleActor.SelectedIndex = -1;
                        this.ddlSaleActor.SelectedIndex = i;
                        break;
                    }
                }
            }
            // Locks the list only when a list was actually returned, so a role-1 user always saves
            // under their own ID.
            if (iPostion == 1 && role2user != null)
                ddlSaleActor.Enabled = false;

            if (role2user == null)
            {
                // The inserted item's value is the current user's ID, so saving with it records
                // the current user as sales actor.
                this.ddlSaleActor.Items.Insert(0, new ListItem("=所有=", userNo));
                if (this.ddlSaleActor.SelectedIndex == -1)
                    this.ddlSaleActor.SelectedIndex = 0;
            }
            
            // Reads SelectedItem, so at least one item must exist by this point.
            Session["SelectOperatorID"]=ddlSaleActor.SelectedItem.Value.ToString();
            return 0;
        }

		//列出所有工程
		private void ListAllProject()
		{
			// Projects bind with nProjectID as value and sProjectName as text; GetAndSetParameter
			// then selects the current project by matching nProjectID.
			RealtyProjectsDB oRealtyProjectsDB = new RealtyProjectsDB();
			RealtyProjectsDetail[] arrAllProject = oRealtyProjectsDB.rGetAllProjectInfo();
			this.ddlRegisteredAddress.DataValueField = "nProjectID";
			this.ddlRegisteredAddress.DataTextField = "sProjectName";
			if(arrAllProject != null) //如果arrAllProject不为空
			{
				DataTable myTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrAllProject,typeof(RealtyProjectsDetail));
				if(myTable.Rows.Count == 0)
				{
					DataRow tempRow =  myTable.NewRow();
					tempRow["nID"] = "0";
					tempRow["sParameterValue"] = "没有数据";
					myTable.Rows.InsertAt(tempRow,0);
				}
				this.ddlRegisteredAddress.DataSource = myTable;
				this.ddlRegisteredAddress.DataBind();
			}
			else
			{
				DataTable myTable = new DataTable();
				myTable.Columns.Add(new DataColumn("nID",typeof(int)));
				myTable.Columns.Add(new DataColumn("sParameterValue", typeof(string)));
				DataRow tempRow =  myTable.NewRow();
				tempRow["nID"] = "0";
				tempRow["sParameterValue"] = "没有数据";
				myTable.Rows.InsertAt(tempRow,0);
				this.ddlRegisteredAddress.DataSource = myTable;
				this.ddlRegisteredAddress.DataBind();
			}
		}

		//下拉框预选
		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject,string ID)
		{
			// Empty ID leaves the selection alone. Matching is an exact string comparison against
			// item values, so "05" does not select an item whose value is "5"; no match also
			// leaves the selection unchanged.
			if(ID != "")
			{
				for(int i=0; i<ddlObject.Items.Count;i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						// Setting ListItem.Selected does not clear other items, and a DropDownList
						// with more than one selected item throws when rendered, so the old
						// selection is cleared first.
						ddlObject.SelectedIndex = -1;
					    ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}

		//列出家庭结构选项
		private void FamilyStructureInit(DataTable CheckTable)
		{
			// Reads the family structure options from the runtime parameter table as nID, display
			// value and group. CheckTable supplies the nFamilyStructureID values to preselect. A
			// null result leaves tabFamilyStructure as it was.
			string[] sOuputFieldNames = new string[]{"nID","sParameterValue","sParameterGroup"};  
			string[] sFieldNames = new string[]{"sParameterName"}; 
			string[] sWhereStrings = new string[]{"='FamilyStructureID'"};
			RunTimeParameterDB oRunTimeParameterDB = new RunTimeParameterDB();
			
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户家庭结构页面层)","FamilyStructureInit()参数表中取出家庭结构数据","$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$Start");
			RunTimeParameterDetail[] arrFamilyStructure = oRunTimeParameterDB.GetRunTimeParameterInfo(sOuputFieldNames, sFieldNames, sWhereStrings);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户家庭结构页面层)","FamilyStructureInit()初始化家庭结构数据",arrFamilyStructure,typeof(RunTimeParameterDetail));
            //使找出的过户信息能够绑定在控件中
            if (arrFamilyStructure!=null)
			{
				// The converted table keeps the row order from the query, which
				// DisplayFamilyStructure relies on to detect groups.
				DataTable myTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrFamilyStructure, typeof(RunTimeParameterDetail)); 							
				DisplayFamilyStructure(myTable,CheckTable);
			}
        }

		//将DataTable中的家庭结构绑定到Table中
		private void DisplayFamilyStructure(DataTable myTable,DataTable CheckTable)
		{
			// i numbers the groups from 1 and becomes the suffix of each RadioButtonList ID.
			int i = 1;
			string nGroup = "None";
			// The count is never negative, so the table is cleared and rebuilt on every call; a
			// later call, such as from ShowCustomerInfoFromXml, replaces the table built in
			// Page_Load.
			if(tabFamilyStructure.Rows.Count >=0)
			{
				tabFamilyStructure.Rows.Clear();
				foreach(DataRow aRow in myTable.Rows)
				{
					int nID = int.Parse(aRow["nID"].ToString());
					string sParameterValue = aRow["sParameterValue"].ToString();
					string sParameterGroup = aRow["sParameterGroup"].ToString();
					// A new table row starts whenever the group differs from the previous data
					// row, so the rows of one group must arrive next to each other. For example,
					// groups A, A, B give two rows: A with list rblFamilyStructure1 and B with
					// rblFamilyStructure2.
					if(nGroup == sParameterGroup)
					{}
					else
					{
						// Each table row has two cells: the group name as plain text, and a radio
						// list of that group's options.
						TableRow tRow = new TableRow();
						TableCell tCell = new TableCell();
						tCell.Controls.Add(new LiteralControl(sParameterGroup));
						tCell.Style.Add("border","0");
						tRow.Cells.Add(tCell);
						tCell = new TableCell();
						// Passes the whole table so rblInit can collect every option of this
						// group.
						RadioButtonList rblTemp = rblInit(myTable,sParameterGroup,i,CheckTable);//家庭结构分组内容
						tCell.Controls.Add(rblTemp);
						tRow.Cells.Add(tCell);
						tabFamilyStructure.Rows.Add(tRow);
						nGroup = sParameterGroup;
						i = i + 1;
					}
				}
			}
		}

		//初始化单选按钮列表RadioButtonList
		private RadioButtonList rblInit(DataTable myTable,string ParameterGroup,int OrderNo,DataTable CheckTable)
		{
			RadioButtonList rbl = new RadioButtonList();
			// IDs depend only on group order, so the same parameter data gives the same IDs on
			// every request and posted choices map back to the rebuilt lists.
			rbl.ID = "rblFamilyStructure" + OrderNo.ToString();  //一行中一个RadioButtonList的ID
			rbl.RepeatDirection = RepeatDirection.Horizontal;
			// Options flow horizontally, six per line.
			rbl.RepeatColumns = 6;
			for (int j = 0; j < myTable.Rows.Count; j++)
			{   
				ListItem item = new ListItem();
				DataRow thisRow = myTable.Rows[j];
				// Scans every row and keeps only those in the requested group, so a group's
				// options keep their query order.
				if (ParameterGroup == thisRow["sParameterGroup"].ToString())
				{				
					item.Value = thisRow["nID"].ToString();
					string nID = thisRow["nID"].ToString();
					item.Text = thisRow["sParameterValue"].ToString();
					// An option is marked selected when any CheckTable row holds the same ID text.
					// For example, CheckTable rows "4" and "7" select the options whose nID is 4
					// or 7.
					if(CheckTable != null)
					{
						for(int k=0;k<CheckTable.Rows.Count;k++)
						{
							DataRow tempRow = CheckTable.Rows[k];
							if(nID == tempRow["nFamilyStructureID"].ToString())
								item.Selected = true;
						}
					}				
					rbl.Items.Add(item);
				}
			}
			return rbl;
		}

		//查询意向房源按钮
		private void ibtnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string nAddString = "";
			nAddString = "SelectIntentHouse.aspx?nOldHouseID=0&sPageCode=CustomerInfo&";
			// Builds the house search URL with a ReturnUrl back to this page carrying mode,
			// customer, company and project joined by "||". InitNewPersonCustomer restores the
			// draft when this page is later requested with nNewHouseID.
			nAddString = "SelectIntentHouse.aspx?nOldHouseID=0&sPageCode=CustomerInfo&" 
				+ "ReturnUrl=NewPersonCustomer.aspx?sPageCode=CustomerInfo||sSaveStatus="+ HttpUtility.UrlEncode(txtSaveStatus.Text.Trim()) +"||nCustomerID="+ txtnCustomerID.Text
				+"||nCompanyID="+ this.txtnCompanyID.Text+"||nProjectID="+ this.txtnProjectID.Text;
			// Only the template ID is URL-encoded here; the other values are the mode and integer
			// IDs.
			if(Request.Params["nTemplateID"] != null && Request.Params["nTemplateID"].ToString() != "")
				nAddString = nAddString + "||nTemplateID=" + HttpUtility.UrlEncode(Request.Params["nTemplateID"].ToString());
			// The draft must be written before leaving, or the restore path would find nothing for
			// this user.
			WriteCustomerInfoToXml();
			Response.Write("<script Language=javascript>this.location.href='"+nAddString+"';</script>");
		}

		//将个人信息以Xml格式写入指定的XML文件 
		public void WriteCustomerInfoToXml()
		{
			// Stores the whole form as one PersonCustomer element under a User element keyed by
			// the session user ID in NewCustomer.xml, replacing any earlier draft for that user.
			// The file must already exist and have a root element, since a new User element is
			// appended to it.
			CheckData oCheckData = new CheckData();
			
			// The file is resolved relative to this page's folder and read from disk each time.
			doc.Load(Server.MapPath("NewCustomer.xml"));
			// The XPath embeds the session user ID, so drafts are kept apart per logged-in user.
			OldUser = doc.SelectSingleNode("Users/User[@UserID='" + Session["nUserID"].ToString() + "']");
			XmlElement PersonCustomer = doc.CreateElement("PersonCustomer");
			PersonCustomer.SetAttribute("CustomerName", this.txtCustomerName.Text);
			PersonCustomer.SetAttribute("FirstTelephone", this.txtsFirstTelephone.Text);
			PersonCustomer.SetAttribute("Mobile", this.txtsMobile.Text);
			PersonCustomer.SetAttribute("FamilyTelephone", this.txtsFamilyTelephone.Text);
			PersonCustomer.SetAttribute("Telephone", this.txtsTelephone.Text);
			PersonCustomer.SetAttribute("Fax", this.txtsFax.Text);
			PersonCustomer.SetAttribute("Email", this.txtsEmail.Text);
			PersonCustomer.SetAttribute("Address", this.txtsAddress.Text);
			PersonCustomer.SetAttribute("PostalNo", this.txtsPostalNo.Text);
			PersonCustomer.SetAttribute("SystemRole",Session["nSystemRole"].ToString());
			PersonCustomer.SetAttribute("UserID",Session["nUserID"].ToString());
			PersonCustomer.SetAttribute("CertificateNo2", this.txtsCertificateNo2.Text);
			PersonCustomer.SetAttribute("CertificateNo", this.txtsCertificateNo.Text);
			PersonCustomer.SetAttribute("IDCard", this.txtsIDCard.Text);
			PersonCustomer.SetAttribute("NameSpell", this.txtsNameSpell.Text);
			PersonCustomer.SetAttribute("WorkShopName", this.txtWorkShopName.Text);
			PersonCustomer.SetAttribute("EntityTypeID", this.txtnEntityTypeID.Text);
			// The attribute is named "aveStatus", and ShowCustomerInfoFromXml reads that same
			// name; change both together.
			PersonCustomer.SetAttribute("aveStatus", this.txtSaveStatus.Text);
			PersonCustomer.SetAttribute("CustomerID", this.txtnCustomerID.Text);
			PersonCustomer.SetAttribute("ProjectID", this.txtnProjectID.Text);
			PersonCustomer.SetAttribute("CompanyID", this.txtnCompanyID.Text);
			PersonCustomer.SetAttribute("GraduatedFrom", this.txtsGraduatedFrom.Text);
			// Several dropdowns below are read as raw posted values by control name instead of
			// from the control. The value the browser sent is stored as is, and a missing field
			// makes ToString fail.
			PersonCustomer.SetAttribute("RegisteredAddress", this.ddlRegisteredAddress.SelectedItem.Value);
			PersonCustomer.SetAttribute("DevelopType", Request.Params["ddlDevelopType"].ToString());
			PersonCustomer.SetAttribute("Graduate", Request.Params["ddlGraduate"].ToString());
			PersonCustomer.SetAttribute("SaleActor",this.ddlSaleActor.SelectedItem.Value);
			// Always "1"; ShowCustomerInfoFromXml feeds it back to SetValue for ddlEntityType.
			PersonCustomer.SetAttribute("EntityType","1");
			PersonCustomer.SetAttribute("CertificationName2", Request.Params["ddlCertificationName2"].ToString());
			PersonCustomer.SetAttribute("CertificationName", Request.Params["ddlCertificationName"].ToString());
			PersonCustomer.SetAttribute("Profession", Request.Params["ddlProfession"].ToString());
			PersonCustomer.SetAttribute("HeadShip", Request.Params["ddlHeadShip"].ToString());
			PersonCustomer.SetAttribute("National", Request.Params["ddlNational"].ToString());
			PersonCustomer.SetAttribute("AgeRange", Request.Params["ddlAgeRange"].ToString());
			// County values come from each County control's own posted state.
			PersonCustomer.SetAttribute("County", ((CALDETEC.Web.PublicPage.County)UCCounty).GetCountyValue());
			PersonCustomer.SetAttribute("County_NativePlace", ((CALDETEC.Web.PublicPage.County)UCCounty1).GetCountyValue());
			PersonCustomer.SetAttribute("County_Housing", ((CALDETEC.Web.PublicPage.County)UCCounty2).GetCountyValue());
			PersonCustomer.SetAttribute("County_Work", ((CALDETEC.Web.PublicPage.County)UCCounty3).GetCountyValue());
			PersonCustomer.SetAttribute("HousingArea", Request.Params["ddlHousingArea"].ToString());
			PersonCustomer.SetAttribute("HousingKind", Request.Params["ddlHousingKind"].ToString());
			PersonCustomer.SetAttribute("HousingType", Request.Params["ddlHousingType"].ToString());
			PersonCustomer.SetAttribute("CarCount",Request.Params["ddlCarCount"].ToString());
			PersonCustomer.SetAttribute("Marriage", Request.Params["ddlMarriage"].ToString());
			PersonCustomer.SetAttribute("EventType", Request.Params["ddlEventType"].ToString());
			PersonCustomer.SetAttribute("HousingCount",base.Request.Params["ddlHousingCount"].ToString());
			PersonCustomer.SetAttribute("FamilyMonthIncome",base.Request.Params["ddlFamilyMonthIncome"].ToString());
			PersonCustomer.SetAttribute("CognizeMedia", Request.Params["ddlCognizeMedia"].ToString());
			PersonCustomer.SetAttribute("InfoComeType", Request.Params["ddlInfoComeType"].ToString());
			PersonCustomer.SetAttribute("TopicConcept",this.txtTopicConcept.Text);
			PersonCustomer.SetAttribute("FeedBack",this.txtFeedBack.Text);
			PersonCustomer.SetAttribute("AttentionMedia",this.txtAttentionMedia.Text);

			PersonCustomer.SetAttribute("EventTime",this.txtdtEventTime.Text);
			PersonCustomer.SetAttribute("Description",this.txtsDescription.Text);
			PersonCustomer.SetAttribute("SubjectiveRate",txtdlSubjectiveRate.Text);
			// Phase and sex read SelectedItem, so both lists need a selectable item; rblSex must
			// have one checked.
			PersonCustomer.SetAttribute("PhaseID2",this.ddlPhaseID2.SelectedItem.Value);
            //证件类别
            PersonCustomer.SetAttribute("IdentityTypeID", Request.Params["ddlIdentityTypeID"].ToString());
            PersonCustomer.SetAttribute("Sex", rblSex.SelectedItem.Value);
			// Comma list of the chosen family structure IDs, saved as "FamilyStucture" and read
			// back under that exact name.
			PersonCustomer.SetAttribute("FamilyStucture",GetRadioValue());  //传入家庭结构的值
			// The registration date is stored only when the posted text parses as a date;
			// ShowCustomerInfoFromXml checks for the missing attribute and falls back to today.
			if(oCheckData.IfStrtoDateTime(Request.Params["txtRegisteredTime"]))
				PersonCustomer.SetAttribute("RegisteredTime",Request.Params["txtRegisteredTime"].ToString());
			PersonCustomer.SetAttribute("Birthday", this.txtBirthday.Text);
			// Keeps at most one PersonCustomer per user. When none exists, SelectSingleNode
			// returns null and RemoveChild throws, which the empty catch ignores before the new
			// draft is appended.
			if(OldUser != null)
			{
				try
				{
					OldUser.RemoveChild(OldUser.SelectSingleNode("PersonCustomer"));
				}
				catch{}
				OldUser.AppendChild(PersonCustomer);
			}
			else
			{
				// First draft for this user: a new User element is created under the document
				// root.
				XmlElement User = doc.CreateElement("User");
				User.SetAttribute("UserID", Session["nUserID"].ToString());
				User.AppendChild(PersonCustomer);
				doc.DocumentElement.AppendChild(User);
			}
			// Saves the whole file back, including every other user's drafts loaded above.
			doc.Save(Server.MapPath("NewCustomer.xml"));
		}

		//将个人信息从Xml文件中读出并显示
		public void ShowCustomerInfoFromXml()
		{
			// Puts the user's PersonCustomer draft back into the form: text fields directly, most
			// dropdowns through SetValue script calls, and sales actor, phase, counties,
			// registration date, family structure and sex on the server. With no draft it returns
			// and the form is left untouched. Every attribute except RegisteredTime is read
			// without a null check, so drafts must come from WriteCustomerInfoToXml, which always
			// writes them all.
			DateTime tempDateTime;
			DateTime tempLog;
			doc.Load(Server.MapPath("NewCustomer.xml"));
			// Selects the PersonCustomer element itself, so OldUser here refers to the draft
			// rather than the User element.
			string xpath = "Users/User[@UserID='" + Session["nUserID"].ToString() + "']/PersonCustomer";
			OldUser = doc.SelectSingleNode(xpath);
			if(OldUser == null)
				return;
			this.txtCustomerName.Text = OldUser.Attributes["CustomerName"].Value;
			this.txtsFirstTelephone.Text = OldUser.Attributes["FirstTelephone"].Value;
			this.txtsMobile.Text = OldUser.Attributes["Mobile"].Value;
			this.txtsFamilyTelephone.Text = OldUser.Attributes["FamilyTelephone"].Value;
			this.txtsTelephone.Text = OldUser.Attributes["Telephone"].Value;
			this.txtsFax.Text = OldUser.Attributes["Fax"].Value;
			this.txtsEmail.Text = OldUser.Attributes["Email"].Value;
			this.txtsAddress.Text = OldUser.Attributes["Address"].Value;
			this.txtsPostalNo.Text = OldUser.Attributes["PostalNo"].Value;
			this.txtsCertificateNo2.Text = OldUser.Attributes["CertificateNo2"].Value;
			this.txtsCertificateNo.Text = OldUser.Attributes["CertificateNo"].Value;
			this.txtsIDCard.Text = OldUser.Attributes["IDCard"].Value;
			this.txtsNameSpell.Text = OldUser.Attributes["NameSpell"].Value;
			this.txtWorkShopName.Text = OldUser.Attributes["WorkShopName"].Value;
			this.txtnEntityTypeID.Text = OldUser.Attributes["EntityTypeID"].Value;
			// Restores the mode, so a draft taken in Update mode stays in Update mode.
			this.txtSaveStatus.Text = OldUser.Attributes["aveStatus"].Value;
			this.txtnCustomerID.Text = OldUser.Attributes["CustomerID"].Value;
			this.txtnProjectID.Text = OldUser.Attributes["ProjectID"].Value;
			this.txtnCompanyID.Text = OldUser.Attributes["CompanyID"].Value;
			this.txtsGraduatedFrom.Text = OldUser.Attributes["GraduatedFrom"].Value;
			this.txtTopicConcept.Text = OldUser.Attributes["TopicConcept"].Value;
			this.txtFeedBack.Text = OldUser.Attributes["FeedBack"].Value;
			this.txtAttentionMedia.Text = OldUser.Attributes["AttentionMedia"].Value;
			// Starts txtScript afresh. Numeric values go in unquoted as script arguments; for
			// example, Marriage "3" produces SetValue(3,'ddlMarriage','MarriageID');. An empty
			// stored value would leave the first argument blank.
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
			txtScript.Text += "SetValue("+OldUser.Attributes["IdentityTypeID"].Value+",'ddlIdentityTypeID','IdentityTypeID');";
			txtScript.Text += "SetValue("+OldUser.Attributes["HousingCount"].Value+",'ddlHousingCount','HousingCount');";	
			txtScript.Text += "SetValue("+OldUser.Attributes["FamilyMonthIncome"].Value+",'ddlFamilyMonthIncome','FamilyMonthIncomeID');";
			// Source type is passed quoted to loadInfoCome, then with the stored media to
			// GetCognizeMedia, so the media list follows its type.
			txtScript.Text += "loadInfoCome('"+OldUser.Attributes["InfoComeType"].Value+"');";
			txtScript.Text += "GetCognizeMedia('"+OldUser.Attributes["InfoComeType"].Value+"','"+OldUser.Attributes["CognizeMedia"].Value+"');";
			this.txtdtEventTime.Text = OldUser.Attributes["EventTime"].Value;
			this.txtsDescription.Text = OldUser.Attributes["Description"].Value;
			txtdlSubjectiveRate.Text = OldUser.Attributes["SubjectiveRate"].Value;
			// Phase is selected on the server because ddlPhaseID2 was bound on the server in
			// GetAndSetParameter.
			this.ddlSelected(this.ddlPhaseID2,OldUser.Attributes["PhaseID2"].Value);
			// A stored "-1" sales actor falls back to the current user.
			if(OldUser.Attributes["SaleActor"].Value == "-1")
				this.ddlSelected(this.ddlSaleActor,Session["nUserID"].ToString());
			else
				this.ddlSelected(this.ddlSaleActor,OldUser.Attributes["SaleActor"].Value);
			
			((CALDETEC.Web.PublicPage.County)UCCounty).ShowCounty(OldUser.Attributes["County"].Value,"UCCounty_",true);
			((CALDETEC.Web.PublicPage.County)UCCounty1).ShowCounty(OldUser.Attributes["County_NativePlace"].Value,"UCCounty1_",false);
			((CALDETEC.Web.PublicPage.County)UCCounty2).ShowCounty(OldUser.Attributes["County_Housing"].Value,"UCCounty2_",false);
			((CALDETEC.Web.PublicPage.County)UCCounty3).ShowCounty(OldUser.Attributes["County_Work"].Value,"UCCounty3_",false);
			tempDateTime = System.DateTime.Now;
			// The registration date defaults to today unless a parseable stored date replaces it
			// below.
			tempLog = System.DateTime.Now;
			this.txtBirthday.Text = OldUser.Attributes["Birthday"].Value;

			CheckData oCheckData = new CheckData();
			// Both the attribute's presence and its parse are checked, because
			// WriteCustomerInfoToXml skips it for unparseable input.
			if(OldUser.Attributes["RegisteredTime"]!=null && oCheckData.IfStrtoDateTime(OldUser.Attributes["RegisteredTime"].Value))
				tempLog = System.DateTime.Parse(OldUser.Attributes["RegisteredTime"].Value);
			lblRegisteredTime.Text = "<SCRIPT language=javascript>var RegisteredTime=new rlCtrl('RegisteredTime'," + tempLog.Year + "," + tempLog.Month + "," + tempLog.Day +");</SCRIPT>";
			
			// Rebuilds the family structure table with the saved IDs; for example, "4,7"
			// preselects options 4 and 7 in place of the blank table from Page_Load.
			FamilyStructureInit(StringToTable(OldUser.Attributes["FamilyStucture"].Value));
			// Only a match with the first item's value selects it; any other stored value,
			// including empty, selects the second item.
			if (OldUser.Attributes["Sex"].Value == rblSex.Items[0].Value )
				rblSex.SelectedIndex = 0;
			else
				rblSex.SelectedIndex = 1;
		}

		//取得DataTable中选中的值
		private string GetRadioValue()
		{
			// Walks every cell of tabFamilyStructure, finds RadioButtonLists by type name and
			// joins the selected values with commas. For example, choices 4 and 7 give "4,7,"
			// trimmed to "4,7"; no choice gives "". ButtonSave repeats the same walk inline.
			string FamilyStuctureList="";
			foreach(TableRow item in tabFamilyStructure.Rows)
			{
				foreach(TableCell tC in item.Cells)
				{
					foreach(System.Web.UI.Control cR in tC.Controls)
					{
						// SelectedIndex above -1 skips groups with nothing chosen.
						if(cR.GetType().Name == "RadioButtonList" && ((RadioButtonList)cR).SelectedIndex > -1)
						{
							foreach(ListItem xRow in ((RadioButtonList)cR).Items)
								if(xRow.Selected)
								 	FamilyStuctureList += xRow.Value + ",";
						}
					}
				}
			}
			// Drops the trailing comma left by the loop.
			if (FamilyStuctureList.Length > 1)
				FamilyStuctureList = FamilyStuctureList.Substring(0, FamilyStuctureList.Length - 1);
			return FamilyStuctureList;
		}
		
		//字符串转化为数据表
		private DataTable StringToTable(string sFamilyStuctureList)
		{
			// Reverses GetRadioValue: one column, nFamilyStructureID, with one row per comma
			// piece. "4,7" gives rows "4" and "7"; an empty string still gives one row holding "",
			// because Split returns one element.
			DataTable CheckTable = new DataTable();
			CheckTable.Columns.Add("nFamilyStructureID");
			string[] strLists = sFamilyStuctureList.Split(',');
			for(int j=0;j<strLists.Length;j++)
			{
				DataRow tempRow = CheckTable.NewRow();
				tempRow["nFamilyStructureID"] = strLists[j];
				CheckTable.Rows.Add(tempRow); 
			}
			return CheckTable;
		}
		
		//保存按钮操作
		public void ButtonSave()
		{
			// Validates the sales actor, gathers the family structure and fills a CustomersDetail,
			// then runs the Insert or Update sequence. A non-negative result redirects to the
			// customer list, and a negative code is turned into an alert. int.Parse calls outside
			// the try blocks stop the method when posted values are not integers.
			CheckData oCheckData = new CheckData();
			int nCompanyID = int.Parse(txtnCompanyID.Text);
			int nProjectID = int.Parse(txtnProjectID.Text);
			int iEntityTypeID = 1;
			// The chosen sales actor's value; -1 blocks the save below.
			int nSaleActor = int.Parse(ddlSaleActor.SelectedItem.Value);
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			// Any mode other than "Insert" or "Update" skips both write branches, and since
			// nCustomerID keeps its parsed value the method still reaches the redirect.
			string iSaveStatus = txtSaveStatus.Text;

            //检测业务员是否为空
            if (nSaleActor == -1)
            {
                string sjs = "<script language= javascript>alert('请选择客户对应的业务员');</script>";
                Response.Write(sjs);
                ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListSaveAndCancel();

                return;
            }
			// Same walk as GetRadioValue, producing the comma list passed to
			// nInsertCustomerFamilyStructure.
			string sFamilyStuctureList="";
			foreach(TableRow item in tabFamilyStructure.Rows)
			{
				foreach(TableCell tC in item.Cells)
				{
					foreach(System.Web.UI.Control cR in tC.Controls)
					{
						if(cR.GetType().Name == "RadioButtonList" && ((RadioButtonList)cR).SelectedIndex > -1)
						{
							foreach(ListItem xRow in ((RadioButtonList)cR).Items)
								if(xRow.Selected)
								 	sFamilyStuctureList += xRow.Value + ",";
						}
					}
				}
			}
			 
			if (sFamilyStuctureList.Length > 1)
				sFamilyStuctureList = sFamilyStuctureList.Substring(0, sFamilyStuctureList.Length - 1);

			// Insert starts from an empty detail; Update replaces it with the stored record below.
			CustomersDetail oCustomersDetail = new CustomersDetail();
            #region 根据不同的Entity，进行不同的处理
            // New customers take company and project from the hidden fields, entity type 1,
            // availability 1 and the posted development stage.
            if (iSaveStatus == "Insert")
            {
                oCustomersDetail.nCompanyID = int.Parse(txtnCompanyID.Text);
                oCustomersDetail.nProjectID = int.Parse(txtnProjectID.Text);
                oCustomersDetail.sProjectName = lblProjectName.Text;
                oCustomersDetail.nEntityTypeID = iEntityTypeID;
                oCustomersDetail.sEntityTypeName = ddlEntityType.SelectedItem.Text;
                oCustomersDetail.sName = txtCustomerName.Text; //客户姓名
                oCustomersDetail.sNameSpell = txtsNameSpell.Text;
                oCustomersDetail.nAvailableStatus = 1; //将客户可用性状态设置为1，现有客户
                //保存开发类型为 意向客户
                oCustomersDetail.nDevelopTypeID = int.Parse(Request.Params["ddlDevelopType"].ToString());
            }
            else if (iSaveStatus == "Update")
            {
                // Edits start from the stored record, and its project and company replace the
                // hidden-field values; the redirect after saving then uses the record's project.
                oCustomersDetail = new CustomersDB().GetCustomersInfo(nCustomerID);
                nProjectID = oCustomersDetail.nProjectID;
                nCompanyID = oCustomersDetail.nCompanyID;
            }

            // From here both modes overwrite the same fields from the form, so an edit replaces
            // every listed field, even those left blank.
            oCustomersDetail.nOperatorID = nSaleActor;
            oCustomersDetail.sName = txtCustomerName.Text;
            oCustomersDetail.sNameSpell = txtsNameSpell.Text;
            oCustomersDetail.sFirstTelephone = this.txtsFirstTelephone.Text;
            oCustomersDetail.sMobile = this.txtsMobile.Text;
            oCustomersDetail.sFamilyTelephone = this.txtsFamilyTelephone.Text;
            oCustomersDetail.sTelephone = this.txtsTelephone.Text;
            oCustomersDetail.sFax = this.txtsFax.Text;
            oCustomersDetail.sEmail = this.txtsEmail.Text;
            oCustomersDetail.sAddress = this.txtsAddress.Text;
            oCustomersDetail.sPostalNo = this.txtsPostalNo.Text;
            oCustomersDetail.sCertificateNo2 = this.txtsCertificateNo2.Text;
            oCustomersDetail.sCertificateNo = this.txtsCertificateNo.Text;
            oCustomersDetail.sIDCard = this.txtsIDCard.Text;
            oCustomersDetail.sNameSpell = this.txtsNameSpell.Text;
            oCustomersDetail.sWorkshopName = this.txtWorkShopName.Text;
            oCustomersDetail.sGraduatedFrom = this.txtsGraduatedFrom.Text;
            oCustomersDetail.sExpectBirthday = this.txtExpectBirthday.Text;
            oCustomersDetail.sSex = rblSex.SelectedItem.Value;
            // Posted dropdown values are parsed directly. The "- -" placeholders parse as 0 or -1;
            // a missing or non-numeric value stops the save here.
            oCustomersDetail.nRegisteredAddressID = int.Parse(Request.Params["ddlRegisteredAddress"].ToString());
            oCustomersDetail.nGraduateID = int.Parse(Request.Params["ddlGraduate"].ToString());
            oCustomersDetail.nCertificationID2 = int.Parse(Request.Params["ddlCertificationName2"].ToString());
            oCustomersDetail.nCertificationID = int.Parse(Request.Params["ddlCertificationName"].ToString());
            oCustomersDetail.nProfessionID = int.Parse(Request.Params["ddlProfession"].ToString());
            oCustomersDetail.nHeadShipID = int.Parse(Request.Params["ddlHeadShip"].ToString());
            oCustomersDetail.nNationalID = int.Parse(Request.Params["ddlNational"].ToString());
            oCustomersDetail.nMarriageID = int.Parse(Request.Params["ddlMarriage"].ToString());
            oCustomersDetail.nAgeRangeID = int.Parse(Request.Params["ddlAgeRange"].ToString());
            oCustomersDetail.nHousingAreaID = int.Parse(Request.Params["ddlHousingArea"].ToString());
            oCustomersDetail.nHousingKindID = int.Parse(Request.Params["ddlHousingKind"].ToString());
            oCustomersDetail.nHousingTypeID = int.Parse(Request.Params["ddlHousingType"].ToString());
            oCustomersDetail.nCarCountID = int.Parse(Request.Params["ddlCarCount"].ToString());
            oCustomersDetail.nHousingCountID = int.Parse(Request.Params["ddlHousingCount"].ToString());
            oCustomersDetail.nFamilyMonthIncomeID = int.Parse(Request.Params["ddlFamilyMonthIncome"].ToString());
            
            //对客户证件类型的非空判断
            try
            {
                // Identity type is optional: a missing or non-numeric value keeps whatever the
                // detail already holds.
                oCustomersDetail.nIdentityTypeID = int.Parse(Request.Params["ddlIdentityTypeID"].ToString());
            }
            catch
            {
            }

            // Each County control must return integer text.
            oCustomersDetail.nResidenceAddress = int.Parse(((CALDETEC.Web.PublicPage.County)UCCounty).GetCountyValue());
            oCustomersDetail.nNativePlace = int.Parse(((CALDETEC.Web.PublicPage.County)UCCounty1).GetCountyValue());
            oCustomersDetail.nHousingRange = int.Parse(((CALDETEC.Web.PublicPage.County)UCCounty2).GetCountyValue());
            oCustomersDetail.nWorkRange = int.Parse(((CALDETEC.Web.PublicPage.County)UCCounty3).GetCountyValue());
            // Both registration timestamps are set from the same posted text, and only when it
            // parses; otherwise the record's existing or default values stay.
            if (oCheckData.IfStrtoDateTime(Request.Params["txtRegisteredTime"]))
            {
                oCustomersDetail.dtRegisteredTime = DateTime.Parse(Request.Params["txtRegisteredTime"].ToString());
                oCustomersDetail.dtRegisterSystemTime = DateTime.Parse(Request.Params["txtRegisteredTime"].ToString());
            }
            if (oCheckData.IfStrtoDateTime(this.txtBirthday.Text))
            {
                oCustomersDetail.dtBirthday = DateTime.Parse(this.txtBirthday.Text);
                // With a parseable birthday, sExpectBirthday takes the raw posted birthday text,
                // replacing the txtExpectBirthday value set above.
                oCustomersDetail.sExpectBirthday = Request.Params["txtBirthday"].ToString();
            }
            // Describes the acting sales actor, company, project and today's date; it is passed
            // with the customer and family structure writes.
            OperatorDetail oOperatorDetail = new OperatorDetail();
            oOperatorDetail.nCompanyID = int.Parse(txtnCompanyID.Text);
            oOperatorDetail.nOperatorID = int.Parse(ddlSaleActor.SelectedItem.Value);
            oOperatorDetail.nProjectID = int.Parse(txtnProjectID.Text);
            oOperatorDetail.sOperatorCode = ddlSaleActor.SelectedItem.Text;
            oOperatorDetail.dtOperatorDate = System.DateTime.Now.Date;
            #endregion
            // The order matters: nInsertCustomer returns the new ID that every later step needs.
            // Family structure, relations, intent houses, info source and event follow. Any
            // exception turns nCustomerID into -31601, and steps already completed are not undone
            // here.
            if (iSaveStatus == "Insert")
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "Insert()", "****************************Start");
                try
                {
                    nCustomerID = new CALDETEC.BusinessRules.CustomerMng().nInsertCustomer(oCustomersDetail, oOperatorDetail);      //调用插入方法
                    // The comma list can be empty when nothing was chosen.
                    new CALDETEC.BusinessRules.CustomerMng().nInsertCustomerFamilyStructure(nCustomerID, sFamilyStuctureList, oOperatorDetail);
                    // Relations and intent houses come from this user's XML drafts, which are
                    // emptied after reading.
                    this.InsertCustomerRelation(nCustomerID);
                    this.InsertCustomerIntentHouse(nCustomerID);
                    //复制数据到CustomerInfo;
                    this.CustomerInfoComeFromInsert(nCustomerID, iSaveStatus);
                    // Uses the company and project from the hidden fields, parsed at the top of
                    // the method.
                    this.CustomerEventTypeInsert(nCustomerID, nCompanyID, nProjectID);
                }
                catch
                {
                    // Negative codes share one path with the other failures and are looked up in
                    // the error table below.
                    nCustomerID = -31601;
                }
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "Insert()入口参数：￥￥￥￥", oCustomersDetail, typeof(CustomersDetail));
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "Insert()返回值：￥￥￥￥", "nCustomerID=" + nCustomerID.ToString());
            }
            else if (iSaveStatus == "Update")
            {
                // Update writes a history row, the customer and its family structure, info source
                // and event. It does not read the relation or intent-house XML drafts.
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "Update()", "****************************Start");
                //在编辑操作之前拷贝数据到CustomerHistory;
                try
                {
                    // The history row is written before nUpdateCustomer, and its user ID is the
                    // logged-in user rather than the sales actor.
                    new CALDETEC.BusinessRules.CustomerMng().nInsertCustomerHistory(oCustomersDetail, int.Parse(Session["nUserID"].ToString()));
                    // The update's return value replaces nCustomerID, so a negative result sends
                    // the method to the error path.
                    nCustomerID = new CALDETEC.BusinessRules.CustomerMng().nUpdateCustomer(oCustomersDetail, oOperatorDetail);
                    // Follow-up writes use the stored record's customer, company and project IDs.
                    new CALDETEC.BusinessRules.CustomerMng().nInsertCustomerFamilyStructure(oCustomersDetail.nCustomerID, sFamilyStuctureList, oOperatorDetail);
                    //复制数据到CustomerInfo;
                    this.CustomerInfoComeFromInsert(oCustomersDetail.nCustomerID, iSaveStatus);
                    this.CustomerEventTypeInsert(oCustomersDetail.nCustomerID, oCustomersDetail.nCompanyID, oCustomersDetail.nProjectID);
                }
                catch
                {
                    // A different negative code from the Insert path, so the alert can tell the
                    // two apart.
                    nCustomerID = -31602;
                }
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "Update()入口参数：￥￥￥￥", oCustomersDetail, typeof(CustomersDetail));
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "Update()返回值：￥￥￥￥", "nCustomerID=" + nCustomerID.ToString());
            }
            //ErrorInformation Handler
            if (nCustomerID >= 0)
            {
                // Success redirects through WaitAndRedirect, with "||" keeping the list parameters
                // inside ReturnUrl.
                string sTemp;
                sTemp = "../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID=" + txtnCompanyID.Text + "||nProjectID=" + nProjectID.ToString() + "||nReturnStatus=0";
                if (Request.Params["nTemplateID"] != null && Request.Params["nTemplateID"].ToString() != "")
                    sTemp = sTemp + "||nTemplateID=" + Request.Params["nTemplateID"].ToString();
                Response.Redirect(sTemp);
            }
            else
            {
                try
                {
                    ErrorInformationsDB oErrorInformationsDB = new ErrorInformationsDB();
                    // The negative result is used as the key for the error description; if that
                    // lookup fails, a generic alert is written instead.
                    ErrorInformationsDetail oErrorInformationsDetail = oErrorInformationsDB.GetErrorInformationsInfo(nCustomerID);
                    string temp = "<script language= javascript>alert('操作数据库错误：" + oErrorInformationsDetail.sErrorDescription + "');</script>";
                    Response.Write(temp);
                }
                catch
                {
                    String RTemp = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
                    Response.Write(RTemp);
                }
            }
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "个人客户信息（客户资料页面层）", "Insert()或Update()", "****************************END");
        }

		#region 插入客户意向房源到数据库
		/// <summary>
		/// Copies each child of this user's node in CustomerIntentHouse.xml into a CustomerIntent
		/// row for the new customer, then empties the node and saves the file. With no node for the
		/// user, nothing is inserted and the file is untouched.
		/// </summary>
		private void InsertCustomerIntentHouse(int nCustomerID)
		{
			CustomerIntentDetail cIntent = new CustomerIntentDetail();
			CustomerIntentDB cIntentDB = new CustomerIntentDB();
			doc.Load(Server.MapPath("CustomerIntentHouse.xml"));
			OldUser = doc.SelectSingleNode("Users/User[@UserID='" + Session["nUserID"].ToString() + "']");
			// Every child must carry HouseID as an integer plus PrecedenceLevel, Remark and
			// SaleStatus, or the loop stops partway, with earlier rows already inserted.
			if(OldUser == null)
				return;
			XmlNodeList Houses = OldUser.ChildNodes;
			IEnumerator cNum = Houses.GetEnumerator();
			cIntent.nCustomerID = nCustomerID;
			while(cNum.MoveNext())
			{
				XmlNode item = (XmlNode)cNum.Current;
				// The same cIntent object is reused; each field is overwritten before each insert.
				cIntent.nHouseID = int.Parse(item.Attributes["HouseID"].Value);
				cIntent.sPrecedenceLevel = item.Attributes["PrecedenceLevel"].Value;
				cIntent.sRemark = item.Attributes["Remark"].Value;
				cIntent.sSaleStatus = item.Attributes["SaleStatus"].Value;
				cIntentDB.nInsertCustomerIntent(cIntent);
			}
			// RemoveAll clears the element's children and its attributes, UserID included, so the
			// emptied element no longer matches this XPath.
			OldUser.RemoveAll();
			doc.Save(Server.MapPath("CustomerIntentHouse.xml"));
		}
		#endregion

		#region 插入客户关系圈
		/// <summary>
		/// Copies each child of this user's node in CustomerRelation.xml into a relation row for
		/// the new customer, with entity type 1 and the owner flag 0, then empties the node and
		/// saves. It follows the same rules as InsertCustomerIntentHouse: no node means no rows,
		/// and RemoveAll also drops the UserID attribute.
		/// </summary>
		private void InsertCustomerRelation(int nCustomerID)
		{
			CustomerRelationDetail cRelation = new CustomerRelationDetail();
			CustomerRelationDB cRelationDB = new CustomerRelationDB();
			doc.Load(Server.MapPath("CustomerRelation.xml"));
			OldUser = doc.SelectSingleNode("Users/User[@UserID='" + Session["nUserID"].ToString() + "']");
			if(OldUser == null)
				return;
			XmlNodeList RelationNodes = OldUser.ChildNodes;
			IEnumerator cNum = RelationNodes.GetEnumerator();
			cRelation.nCustomerID = nCustomerID;
			cRelation.nEntityTypeID = 1;
			cRelation.nRelationisOwner = 0;
			while(cNum.MoveNext())
			{
				XmlNode item = (XmlNode)cNum.Current;
				// The child's RelationLeaderID attribute supplies nRelationTypeID.
				cRelation.nRelationTypeID = int.Parse(item.Attributes["RelationLeaderID"].Value);
				cRelation.sRelationCertificateName = item.Attributes["RelationCertificateName"].Value;
				cRelation.sRelationCertificateNo = item.Attributes["RelationCertificateNo"].Value;
				cRelation.sRelationEmail = item.Attributes["RelationEmail"].Value;
				cRelation.sRelationFax = item.Attributes["RelationFax"].Value;
				cRelation.sRelationFirstTelephone = item.Attributes["RelationFirstTelephone"].Value;
				cRelation.sRelationMobile = item.Attributes["RelationMobile"].Value;
				cRelation.sRelationName = item.Attributes["RelationName"].Value;
				cRelation.sRelationRemark = item.Attributes["RelationRemark"].Value;
				cRelation.sRelationSex = item.Attributes["RelationSex"].Value;
				cRelation.sRelationTelephone = item.Attributes["RelationTelephone"].Value;
				cRelationDB.nInsertCustomerRelation(cRelation);
			}
			OldUser.RemoveAll();
			doc.Save(Server.MapPath("CustomerRelation.xml"));
		}
		#endregion

		/// <summary>
		/// Turns the selected age range value into an expected birthday that many years before
		/// today; for example, value 30 gives today's date minus 30 years.
		/// </summary>
		private void ddlAgeRange_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				int iAdd = int.Parse(ddlAgeRange.SelectedItem.Value)*-1;
				txtExpectBirthday.Text = System.DateTime.Now.AddYears(iAdd).ToShortDateString();
			}
			catch
			{
				// Any value that fails to parse falls back to 20 years before today.
				txtExpectBirthday.Text = System.DateTime.Now.AddYears(-20).ToShortDateString();
			}
		}

		//把客户的认知信息复制到CustomerInfo表中
		public void CustomerInfoComeFromInsert(int nCustomerID,string sSaveStatus)
		{
			// Writes the customer's info source (type, source ID, topic, feedback and media) for
			// the given customer, inserting in Insert mode and updating in Update mode; any other
			// mode writes nothing. Exceptions are swallowed and nothing is returned, so a failure
			// here does not change ButtonSave's outcome.
			CustomerInfoComeFromDetail oCustomerInfoComeFromDetail = new CustomerInfoComeFromDetail();
			CheckData oCheckData = new CheckData();
			// Type and source ID are set only when they are integers; otherwise they keep the
			// detail's defaults.
			if(oCheckData.IfStrToInt(Request.Params["ddlInfoComeType"].ToString()))
				oCustomerInfoComeFromDetail.nInfoComeType = int.Parse(Request.Params["ddlInfoComeType"].ToString());
			if(oCheckData.IfStrToInt(txtnInfoComeID.Text.Trim()))
				oCustomerInfoComeFromDetail.nInfoComeFromID = int.Parse(txtnInfoComeID.Text.Trim());
			oCustomerInfoComeFromDetail.nCustomerID = nCustomerID;
			oCustomerInfoComeFromDetail.sTopicConcept = txtTopicConcept.Text;
			oCustomerInfoComeFromDetail.sFeedBack = txtFeedBack.Text;
			oCustomerInfoComeFromDetail.nUserID = int.Parse(Session["nUserID"].ToString());
			oCustomerInfoComeFromDetail.sAttentionMedia = txtAttentionMedia.Text;
			// Media is stored as the raw posted string, without parsing.
			oCustomerInfoComeFromDetail.sCognizeMedia = Request.Params["ddlCognizeMedia"].ToString();
			oCustomerInfoComeFromDetail.dtSignDate = DateTime.Now;
			oCustomerInfoComeFromDetail.nProjectID = int.Parse(txtnProjectID.Text);
			OperatorDetail oOperatorDetail = new OperatorDetail();
			oOperatorDetail.nCompanyID = int.Parse(txtnCompanyID.Text);
			oOperatorDetail.nOperatorID = int.Parse(ddlSaleActor.SelectedItem.Value);
			oOperatorDetail.nProjectID = int.Parse(txtnProjectID.Text);
			oOperatorDetail.sOperatorCode = ddlSaleActor.SelectedItem.Text;
			oOperatorDetail.dtOperatorDate = System.DateTime.Now.Date;
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户认知页面层）","Update()更新客户认知入口参数",oCustomerInfoComeFromDetail,typeof(CustomerInfoComeFromDetail));
			int iInsertCustomerInfoCome;
			try
			{
				// The same mode text used by ButtonSave picks the write method.
				if(sSaveStatus == "Update")
					iInsertCustomerInfoCome = new CALDETEC.BusinessRules.CustomerMng().nUpdateCustomerInfoComeFrom(oCustomerInfoComeFromDetail,oOperatorDetail); 
				else if(sSaveStatus == "Insert")
					iInsertCustomerInfoCome = new CALDETEC.BusinessRules.CustomerMng().nInsertCustomerInfoComeFrom(oCustomerInfoComeFromDetail,oOperatorDetail);  
			}
			catch
			{
				iInsertCustomerInfoCome = -44401;
			}
		}

		//编辑模式时装载客户信息（包含相关联的）
		private void LoadCustomerData()
		{
			// Fills the form from the stored customer, its info source, family structure and
			// opportunity phase. Customer ID 0 means no record and returns at once.
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			if(nCustomerID == 0)
				return;
			//取出单个客户详细资料
			CustomersDetail thisCustomer = new CustomersDB().GetCustomersInfo(nCustomerID);
			// The project name comes from the record, not from the project list.
			this.lblProjectName.Text = thisCustomer.sProjectName;
			this.txtCustomerName.Text = thisCustomer.sName;
			this.txtsNameSpell.Text = thisCustomer.sNameSpell;
			this.txtsFirstTelephone.Text = thisCustomer.sFirstTelephone;
			this.txtsMobile.Text = thisCustomer.sMobile;
			this.txtsFamilyTelephone.Text = thisCustomer.sFamilyTelephone;
			this.txtsTelephone.Text = thisCustomer.sTelephone;
			this.txtsFax.Text = thisCustomer.sFax;
			this.txtsEmail.Text = thisCustomer.sEmail;
			this.txtsAddress.Text = thisCustomer.sAddress;
			this.txtsPostalNo.Text = thisCustomer.sPostalNo;
			this.txtsCertificateNo2.Text = thisCustomer.sCertificateNo2;
			this.txtsCertificateNo.Text = thisCustomer.sCertificateNo;
			this.txtsIDCard.Text = thisCustomer.sIDCard;
			this.txtWorkShopName.Text = thisCustomer.sWorkshopName;
			//取出客户对应项目和业务员的ID
			this.txtnEntityTypeID.Text = thisCustomer.nEntityTypeID.ToString();
			// The record's project replaces the one resolved from the request, so later saves and
			// the phase refresh use the customer's own project.
			this.txtnProjectID.Text = thisCustomer.nProjectID.ToString();
			this.txtsGraduatedFrom.Text = thisCustomer.sGraduatedFrom;
			// The sales actor is selected on the server, and only if that user is in the list
			// bound for the project.
			this.ddlSelected(this.ddlSaleActor,thisCustomer.nOperatorID.ToString());
			// The other dropdowns are set through SetValue script calls; the assignment here
			// resets txtScript.
			this.txtScript.Text = "SetValue("+thisCustomer.nMarriageID.ToString()+",'ddlMarriage','MarriageID');";
			this.txtScript.Text += "SetValue("+thisCustomer.nDevelopTypeID.ToString()+",'ddlDevelopType','DevelopTypeID');";
			this.txtScript.Text += "SetValue("+thisCustomer.nGraduateID.ToString()+",'ddlGraduate','Graduate');";
			this.txtScript.Text += "SetValue("+thisCustomer.nEntityTypeID.ToString()+",'ddlEntityType','EntityTypeID');";
			this.txtScript.Text += "SetValue("+thisCustomer.nCertificationID2.ToString()+",'ddlCertificationName2','Certification');";
			this.txtScript.Text += "SetValue("+thisCustomer.nCertificationID.ToString()+",'ddlCertificationName','Certification');";
			this.txtScript.Text += "SetValue("+thisCustomer.nProfessionID.ToString()+",'ddlProfession','CompanyWay');";
			this.txtScript.Text += "SetValue("+thisCustomer.nHeadShipID.ToString()+",'ddlHeadShip','HeadShip');";
			this.txtScript.Text += "SetValue("+thisCustomer.nNationalID.ToString()+",'ddlNational','CountryID');";
			this.txtScript.Text += "SetValue("+thisCustomer.nAgeRangeID.ToString()+",'ddlAgeRange','AgeRangeID');";
			this.txtScript.Text += "SetValue("+thisCustomer.nHousingAreaID.ToString()+",'ddlHousingArea','HousingArea');";
			this.txtScript.Text += "SetValue("+thisCustomer.nHousingKindID.ToString()+",'ddlHousingKind','HousingKind');";
			this.txtScript.Text += "SetValue("+thisCustomer.nHousingTypeID.ToString()+",'ddlHousingType','HousingType');";
			this.txtScript.Text += "SetValue("+thisCustomer.nCarCountID.ToString()+",'ddlCarCount','CarCount');";
			this.txtScript.Text += "SetValue("+thisCustomer.nHousingCountID.ToString()+",'ddlHousingCount','HousingCount');";
			this.txtScript.Text += "SetValue("+thisCustomer.nFamilyMonthIncomeID.ToString()+",'ddlFamilyMonthIncome','FamilyMonthIncomeID');";
			this.txtScript.Text += "SetValue("+thisCustomer.nIdentityTypeID.ToString()+",'ddlIdentityTypeID','IdentityTypeID');";
			((CALDETEC.Web.PublicPage.County)UCCounty).ShowCounty(thisCustomer.nResidenceAddress.ToString(),"UCCounty_",true);
			((CALDETEC.Web.PublicPage.County)UCCounty1).ShowCounty(thisCustomer.nNativePlace.ToString(),"UCCounty1_",false);
			((CALDETEC.Web.PublicPage.County)UCCounty2).ShowCounty(thisCustomer.nHousingRange.ToString(),"UCCounty2_",false);
			((CALDETEC.Web.PublicPage.County)UCCounty3).ShowCounty(thisCustomer.nWorkRange.ToString(),"UCCounty3_",false);

			// Same rule as in the draft path: only a match with the first item selects it, and
			// anything else selects the second.
			if (thisCustomer.sSex == rblSex.Items[0].Value )
				rblSex.SelectedIndex = 0;
			else
				rblSex.SelectedIndex = 1;
			this.lblRegisteredTime.Text = "<SCRIPT language=javascript>var RegisteredTime=new rlCtrl('RegisteredTime'," + thisCustomer.dtRegisteredTime.Year 
				+ "," + thisCustomer.dtRegisteredTime.Month + "," + thisCustomer.dtRegisteredTime.Day +");</SCRIPT>";
			// The stored default date is cleared. The comparison is against the short date text,
			// so it only matches where the server culture formats that date as "1900-1-1".
			this.txtBirthday.Text = thisCustomer.dtBirthday.ToShortDateString();
			if(txtBirthday.Text == "1900-1-1") //如果是默认日期 则清空
				txtBirthday.Text = "";

			//更新客户认知
			string[] sOuputFieldNames = new string[]{"*"};
			// Matches info source rows by customer and uses the first; with none, loadInfoCome(0)
			// is emitted.
			string[] sFieldNames = new string[]{"nCustomerID"};
			string[] sWhereStrings = new string[]{"="+nCustomerID};
			CustomerInfoComeFromDB oCustomerInfoComeFromDB = new CustomerInfoComeFromDB();
			CustomerInfoComeFromDetail[] CustomerInfoComeFromData = oCustomerInfoComeFromDB.GetCustomerInfoComeFromInfo(sOuputFieldNames,sFieldNames,sWhereStrings);
			if(CustomerInfoComeFromData != null)
			{
				this.txtTopicConcept.Text = CustomerInfoComeFromData[0].sTopicConcept;
				this.txtFeedBack.Text = CustomerInfoComeFromData[0].sFeedBack;
				this.txtAttentionMedia.Text = CustomerInfoComeFromData[0].sAttentionMedia;
				this.txtnInfoComeID.Text = CustomerInfoComeFromData[0].nInfoComeFromID.ToString();
				// Same client sequence as the draft path: load the source types, then the media
				// for the stored type.
				txtScript.Text += "loadInfoCome('"+CustomerInfoComeFromData[0].nInfoComeType.ToString()+"');";
				txtScript.Text += "GetCognizeMedia('"+CustomerInfoComeFromData[0].nInfoComeType.ToString()+"','"+CustomerInfoComeFromData[0].sCognizeMedia+"');";
			}
			else
				txtScript.Text += "loadInfoCome(0);";
			/*取家庭结构信息*/
			string[] sOutputFields;
			string[] sFields;
			string[] sCondition;
			FamilyStructureDB oFamilyStructureDB;
			FamilyStructureDetail[] arrFamilyStructure;
			sOutputFields = new string[]{"nFamilyStructureID","sFamilyStructureName"};
			sFields = new string[]{"nCustomerID"};
			sCondition = new string[]{"="+nCustomerID.ToString()};
			oFamilyStructureDB = new FamilyStructureDB();
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户家庭结构页面层)","CustomerAction/GetFamilyStructureInfo()取客户家庭结构","条件：nCustomerID="+nCustomerID.ToString());
			// The customer's saved family structure IDs; a null result or a failed conversion is
			// logged and leaves an empty table, so no option is preselected.
			arrFamilyStructure = oFamilyStructureDB.GetFamilyStructureInfo(sOutputFields,sFields,sCondition);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户家庭结构页面层)","CustomerAction/GetFamilyStructureInfo()取客户家庭结构返回值：",arrFamilyStructure,typeof(FamilyStructureDetail));
			DataTable FamilyStructureData = new DataTable();
			if(arrFamilyStructure != null)
			{
				try
				{
					FamilyStructureData = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrFamilyStructure,typeof(FamilyStructureDetail));
				}
				catch
				{CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户家庭结构页面层）","rConvertArraryToDataTable(","客户家庭结构数据转换错误！");}
			}
			else
			{CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户家庭结构页面层）","GetFamilyStructureInfo","取客户家庭结构数据错误:返回Detail为空！");}
			//将客户家庭结构（nFamilyStructureID）数据显示在选项中
			FamilyStructureInit(FamilyStructureData);
			// Must run after the phase list is bound in GetAndSetParameter and after txtnProjectID
			// is refreshed above.
			DataRefreshOpportunityInfo();
		}
		////初始化客户意向阶段下拉框
		private void ListAllPhaseID(int nProjectID)
		{
			// Binds the opportunity phases of one project, with the phase ID as value and its name
			// as text.
			string[] sOuputFieldNames = new string []{"nOpportunityPhaseID","sPhaseName","dlPhaseRate"};
			string[] sFieldNames = new string[]{"nProjectID"};
			string[] sWhereStrings = new string[]{"="+nProjectID.ToString()};
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ListAllPhaseID",sOuputFieldNames);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ListAllPhaseID",sFieldNames);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ListAllPhaseID",sWhereStrings);
			OpportunityPhasesDB oOpportunityPhasesDB = new OpportunityPhasesDB();
			OpportunityPhasesDetail[] arrAllPhaseInfoByProjectID = oOpportunityPhasesDB.GetOpportunityPhasesInfo(sOuputFieldNames,sFieldNames,sWhereStrings);
			// The array goes straight into conversion, with no null check.
			DataTable table = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrAllPhaseInfoByProjectID,typeof(OpportunityPhasesDetail));
			this.ddlPhaseID2.DataTextField="sPhaseName";
			this.ddlPhaseID2.DataValueField="nOpportunityPhaseID";
			this.ddlPhaseID2.DataSource=table;
			this.ddlPhaseID2.DataBind();
		}

		#region 新增客户事件
		//录入为新客户准备事件类型下拉框的值并插入到CustomerEvents表中
		private void CustomerEventTypeInsert(int nCustomerID,int nCompanyID,int nProjectID)
		{
			// Builds a customer event from the posted type, event time and remarks, with house 0,
			// club points 0 and club event type -1. It inserts the event only for a type above 0,
			// then always updates the opportunity phase. Any exception, or a negative insert
			// result, is reported to the browser through an alert.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Insert()新增客户事件：","============================Start");
			CheckData oCheckData = new CheckData();
			CustomerEventsDetail oCustomerEventsDetail = new CustomerEventsDetail();
			oCustomerEventsDetail.nCustomerID = nCustomerID; //客户编号
			oCustomerEventsDetail.nProjectID = nProjectID; //项目编号
			oCustomerEventsDetail.nHouseID = 0;  //注释 默认为0
			oCustomerEventsDetail.nClubPoint = 0; //俱乐部积分默认为0
			oCustomerEventsDetail.nClubEventTypeID = -1; //俱乐部积分类型默认为-1
			// A missing or non-integer event type becomes 0, which skips the insert.
			if(new CheckData().IfStrToInt(Request.Params["ddlEventType"]))
				oCustomerEventsDetail.nEventTypeID = int.Parse(Request.Params["ddlEventType"].ToString()); //事件类型
			else
				oCustomerEventsDetail.nEventTypeID = 0;
			// An unparseable event time leaves dtEventTime at the detail's default.
			if(oCheckData.IfStrtoDateTime(txtdtEventTime.Text)) 
				oCustomerEventsDetail.dtEventTime = DateTime.Parse(txtdtEventTime.Text);  //事件发生时间
			oCustomerEventsDetail.sDescription = txtsDescription.Text;  //备注
			oCustomerEventsDetail.nUserID = int.Parse(Session["nUserID"].ToString());
			//当新增客户时为当前登录用户ID 客户全部为自己的（此用户ID是指登录用户）
			//当为编辑操作时为指定客户的业务员
			OperatorDetail oOperatorDetail = new OperatorDetail();
			// Company, project and operator come from the session here, not from the page's hidden
			// fields or the chosen sales actor.
			oOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			oOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());  //当前登录的操作ID ∴登录操作员为销售员时无法在客户售后服务里添加 客户继续此服务共同属于这个操作员
			oOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
			oOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
			oOperatorDetail.dtOperatorDate = System.DateTime.Now.Date;
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Insert()新增客户事件入口参数：(^_^)",oCustomerEventsDetail,typeof(CustomerEventsDetail));
			int nInsertResult=0;//初始化
			try
			{
				if(oCustomerEventsDetail.nEventTypeID > 0 ) //事件类型大于0 则插入
					nInsertResult = new CALDETEC.BusinessRules.CustomerMng().nInsertCustomerEvent(oCustomerEventsDetail,oOperatorDetail);
				// Runs whether or not an event was inserted, inside the same try, so a phase
				// update failure also ends up as -31601.
				this.UpdateOpportunityInfo(oCustomerEventsDetail.nCustomerID,oCustomerEventsDetail.nProjectID); 
			}
			catch
			{
				nInsertResult = -31601;
			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Insert()新增客户事件返回参数：(^_^)nInsertResult=",nInsertResult.ToString());
			// A skipped insert leaves 0, so no alert; only negative results trigger the lookup.
			if(nInsertResult < 0)
			{
				try
				{
					ErrorInformationsDB oErrorInformationsDB = new ErrorInformationsDB();
					ErrorInformationsDetail oErrorInformationsDetail = oErrorInformationsDB.GetErrorInformationsInfo(nInsertResult);
					string temp = "<script language= javascript>alert('操作数据库错误：" + oErrorInformationsDetail.sErrorDescription + "');</script>";
					Response.Write(temp);
				}
				catch    //捕获异常
				{
					String RTemp = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
					Response.Write(RTemp);
				}
			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户事件页面层）","Insert()新增客户事件新增客户事件","=================================END");
		}
		#endregion

		#region 机会阶段
		//编辑时提交客户机会阶段信息
		private void UpdateOpportunityInfo(int nCustomerID,int nProjectID)
		{
			// Saves the chosen phase and subjective rate for the customer, starting from the
			// customer's first stored phase row when one exists, otherwise from a new detail. The
			// operator is taken from the session. The result is only logged.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户客户机会信息页面层）","Update()更新客户机会信息信息","****************************Start");
			CheckData oCheckData = new CheckData();
			CustomerOpportunityPhaseDB oCustomerOpportunityPhaseDB = new CustomerOpportunityPhaseDB();
			CustomerOpportunityPhaseDetail oCustomerOpportunityPhaseDetail = new CustomerOpportunityPhaseDetail();
			// Lookup by customer ID; a null result leaves the new, empty detail in place.
			CustomerOpportunityPhaseDetail[] CustomerRelatedInfo = oCustomerOpportunityPhaseDB.GetCustomerOpportunityPhaseInfo("*","nCustomerID",("="+nCustomerID.ToString()));
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","GetCustomerOpportunityPhaseInfo()返回值%%%%%%%:",CustomerRelatedInfo,typeof(CustomerOpportunityPhaseDetail));
			if(CustomerRelatedInfo != null)
				oCustomerOpportunityPhaseDetail = CustomerRelatedInfo[0];
			oCustomerOpportunityPhaseDetail.nCustomerID = nCustomerID ;
			oCustomerOpportunityPhaseDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
			oCustomerOpportunityPhaseDetail.dtUpdateDate = System.DateTime.Now.Date;
			// The form shows a percentage and the record holds a fraction: "35" becomes 0.35, and
			// anything that is not a decimal becomes 0.
			if(oCheckData.IfStrToDecimal(txtdlSubjectiveRate.Text))
				oCustomerOpportunityPhaseDetail.dlSubjectiveRate = (decimal.Parse(txtdlSubjectiveRate.Text)/100);
			else
				oCustomerOpportunityPhaseDetail.dlSubjectiveRate = (decimal)0;
			// Phase ID and name are copied only when an item is selected; otherwise the stored
			// row's values, or the defaults, stay.
			if(this.ddlPhaseID2.SelectedIndex>=0)
			{
				oCustomerOpportunityPhaseDetail.nOpportunityPhaseID = int.Parse(this.ddlPhaseID2.SelectedItem.Value);
				oCustomerOpportunityPhaseDetail.sOpportunityPhaseName = this.ddlPhaseID2.SelectedItem.Text;
			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","Update()入口参数$$$$$$$$$$$$$$$:",oCustomerOpportunityPhaseDetail,typeof(ActionProcessesDetail));
			OperatorDetail nOperatorInfo = new OperatorDetail();
			nOperatorInfo.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			nOperatorInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
			nOperatorInfo.nProjectID = int.Parse(Session["nProjectID"].ToString());
			nOperatorInfo.sOperatorCode = Session["sOperatorCode"].ToString();
			nOperatorInfo.dtOperatorDate = System.DateTime.Now.Date;
			CALDETEC.BusinessRules.OpportunityPhasesMng oOpportunityPhasesMng = new CALDETEC.BusinessRules.OpportunityPhasesMng();
			// Returns a status code that is only written to the log.
			int nUpdateOpportunityPhases = oOpportunityPhasesMng.nUpdateCustomerOpportunityPhase(oCustomerOpportunityPhaseDetail,nOperatorInfo);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","Update()&&&&&&&&&&&&&&&","Return: "+nUpdateOpportunityPhases.ToString());
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"客户信息（客户客户机会信息页面层）","Update()更新客户机会信息信息","****************************End");
		}

		//当机会阶段没有修改时进行数据刷新
		public void DataRefreshOpportunityInfo()
		{
			// Loads the customer's first stored phase row into the form. The rate goes back to a
			// percentage: 0.35 times 100 gives the decimal 35.00, shown as "35.00", which
			// UpdateOpportunityInfo parses back to 0.35.
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			int nProjectID = int.Parse(this.txtnProjectID.Text);
			CustomerOpportunityPhaseDB oCustomerOpportunityPhaseDB = new CustomerOpportunityPhaseDB();
			CustomerOpportunityPhaseDetail[] CustomerRelatedInfo = oCustomerOpportunityPhaseDB.GetCustomerOpportunityPhaseInfo("*","nCustomerID",("="+nCustomerID.ToString()));
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","DataFresh()返回值%%%%%%%:",CustomerRelatedInfo,typeof(OpportunityPhasesDetail));
			// No stored row leaves the rate box and phase list as they are.
			if(CustomerRelatedInfo != null && CustomerRelatedInfo.Length > 0)
			{
				txtdlSubjectiveRate.Text = (CustomerRelatedInfo[0].dlSubjectiveRate*100).ToString();
				for(int i=0;i<this.ddlPhaseID2.Items.Count;i++)
				{
					// Every item value is parsed as an integer and compared with the stored phase
					// ID; the first match is selected.
					if(int.Parse(ddlPhaseID2.Items[i].Value) == CustomerRelatedInfo[0].nOpportunityPhaseID)
					{
						this.ddlPhaseID2.Items[i].Selected = true;
						break;
					}
				}
			}
		}
		#endregion

		#region 继续添加客户或放弃添加
		//继续添加客户操作
		private void ibtSureAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Confirmed from the duplicate panel: saves without repeating CheckTheSame.
			this.ButtonSave();
		}

		//返回按钮
		private void ibtCancelAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Declines the duplicate and returns to the customer list the same way as the cancel
			// button, leaving the XML draft in place.
			string nReturnUrl;
			nReturnUrl = "../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID="+this.txtnCompanyID.Text+"||nProjectID="+this.txtnProjectID.Text+"||nReturnStatus=0";
			if(Request.Params["nTemplateID"] != null && Request.Params["nTemplateID"].ToString() != "")
				nReturnUrl = nReturnUrl + "||nTemplateID=" + Request.Params["nTemplateID"].ToString();
			Response.Redirect(nReturnUrl);
		}
		#endregion
	}
}
