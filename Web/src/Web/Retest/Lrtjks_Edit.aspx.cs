/*
 * Edit page for one record handled by TransferRecordService. On first load it fills every
 * drop-down from code tables, and when the query string carries ksbh it loads that record with
 * GetDetails and copies its fields into the controls. The submit college, submit major and
 * research direction lists cascade: changing the college rebinds the majors for the current zsnd
 * and that college, and changing the major rebinds the directions for the college and major.
 * Imagebutton1 checks the scores (and, for a new record, the bmh and ksbh) and writes every
 * control back into a zs_ss_tjxxbData model. It then calls Update when ksbh is present or Add
 * otherwise, and redirects to ExamineeStatisticsPage.aspx. zsnd is read from zs_dwxx again in each
 * handler instead of being kept in page state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Admissions5.Common;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
	/// <summary>
	/// Lrtjks_Edit 的摘要说明。
	/// </summary>
	public class Lrtjks_Edit : System.Web.UI.Page
	{
		/// <summary>
		/// Server controls declared for the markup; each list or box below maps to one field of
		/// zs_ss_tjxxbData in both Page_Load and Imagebutton1_Click.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList RegistrationCodeList;
		protected System.Web.UI.WebControls.DropDownList AdmissionMajorList;
		protected System.Web.UI.WebControls.TextBox NameBox;
		protected System.Web.UI.WebControls.TextBox PinyinNameBox;
		protected System.Web.UI.WebControls.DropDownList GenderList;
		protected System.Web.UI.WebControls.TextBox BirthDateBox;
		protected System.Web.UI.WebControls.DropDownList IdTypeList;
		protected System.Web.UI.WebControls.TextBox IdNumberBox;
		protected System.Web.UI.WebControls.DropDownList EthnicityList;
		protected System.Web.UI.WebControls.DropDownList HouseholdTypeList;
		protected System.Web.UI.WebControls.DropDownList PoliticalStatusList;
		protected System.Web.UI.WebControls.DropDownList EducationLevelList;
		protected System.Web.UI.WebControls.DropDownList DegreeList;
		protected System.Web.UI.WebControls.DropDownList ServiceMemberList;
		protected System.Web.UI.WebControls.DropDownList ExamSourceList;
		protected System.Web.UI.WebControls.DropDownList ExamMethodList;
		protected System.Web.UI.WebControls.DropDownList AdmissionCategoryList;
		protected System.Web.UI.WebControls.DropDownList GraduationCollegeList;
		protected System.Web.UI.WebControls.TextBox GraduationMajorBox;
		protected System.Web.UI.WebControls.TextBox GraduationDateBox;
		protected System.Web.UI.WebControls.TextBox RegisteredAddressBox;
		protected System.Web.UI.WebControls.DropDownList BirthProvinceList;
		protected System.Web.UI.WebControls.TextBox BirthPlaceBox;
		/// <summary>
		/// drpdass is filled from the distinct ssdm codes of zs_xzqh and is read and written as the
		/// model's daszdwssm.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpdass;
		protected System.Web.UI.WebControls.TextBox ArchiveUnitBox;
		protected System.Web.UI.WebControls.TextBox ArchivePostalCodeBox;
		protected System.Web.UI.WebControls.TextBox ArchiveAddressBox;
		protected System.Web.UI.WebControls.TextBox WorkUnitBox;
		protected System.Web.UI.WebControls.TextBox MailingAddressBox;
		protected System.Web.UI.WebControls.TextBox PostalCodeBox;
		protected System.Web.UI.WebControls.TextBox PhoneBox;
		protected System.Web.UI.WebControls.TextBox RewardPunishmentBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.DropDownList ForeignLanguageList;
		/// <summary>
		/// Imagebutton1 saves the form; cmdSaveExi only navigates back to
		/// ExamineeStatisticsPage.aspx without saving anything.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.TextBox txtemail;
		protected System.Web.UI.WebControls.DropDownList PoliticalTheoryList;
		protected System.Web.UI.WebControls.TextBox RegistrationNoBox;
		protected System.Web.UI.WebControls.DropDownList SubmitUnitList;
		protected System.Web.UI.WebControls.DropDownList HouseholdCityList;
		protected System.Web.UI.WebControls.DropDownList AdmissionUnitList;
		protected System.Web.UI.WebControls.TextBox PoliticalScoreBox;
		protected System.Web.UI.WebControls.TextBox ForeignLanguageScoreBox;
		protected System.Web.UI.WebControls.TextBox Subject1ScoreBox;
		protected System.Web.UI.WebControls.TextBox Subject2ScoreBox;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.TextBox ExtraInfoBox;
		protected System.Web.UI.WebControls.DropDownList SubmitMajorList;
		protected System.Web.UI.WebControls.DropDownList SubmitDirectionList;
		/// <summary>
		/// This class adds its own checks in Imagebutton1_Click on top of whatever these validators
		/// enforce.
		/// </summary>
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator23;
		protected System.Web.UI.WebControls.DropDownList SubmitCollegeList;
		protected System.Web.UI.WebControls.TextBox ExamineeNoBox;
		protected System.Web.UI.WebControls.TextBox Subject1NameBox;
		protected System.Web.UI.WebControls.TextBox Subject2NameBox;
		protected System.Web.UI.WebControls.TextBox EducationCertNoBox;
		protected System.Web.UI.WebControls.TextBox DegreeCertNoBox;
		protected System.Web.UI.WebControls.DropDownList NativePlaceList;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator6;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator7;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator8;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator11;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator13;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator14;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator15;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator16;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator17;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator18;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator19;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator20;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator21;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator22;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator30;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator31;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator32;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator33;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator34;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator35;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator36;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator37;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator38;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator41;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		/// <summary>
		/// In edit mode ExamineeNoLabel keeps the record's ksbh, and Imagebutton1_Click takes ksbh
		/// from it instead of from the disabled ExamineeNoBox.
		/// </summary>
		protected System.Web.UI.WebControls.Label ExamineeNoLabel;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator9;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the handlers, Page_Load included, are
		/// attached before Init and Load are raised; without the call the page would run none of
		/// its logic.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.SubmitCollegeList.SelectedIndexChanged += new System.EventHandler(this.drpbkyx_SelectedIndexChanged);
			this.SubmitMajorList.SelectedIndexChanged += new System.EventHandler(this.drptjzy_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Runs on every request but does its work only on the first one; on postbacks the controls
		/// keep the user's input, so the click and selection handlers read what was entered.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// BindDrop must run first so the lists already hold their items when the stored
				// codes are selected in them below.
				BindDrop();
                // zsnd from zs_dwxx scopes both the record lookup and the major list; a missing
                // value is replaced by an empty string.
                string nd = Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"), "").ToString();
				// Edit mode is chosen by a non-empty ksbh in the query string; without it the form
				// stays blank for a new record.
				if(Tools.IsNull(Request.QueryString["ksbh"],"").ToString()!="")
				{
					
                    // GetDetails takes zsnd and ksbh. The returned model's fields are copied one
                    // by one below, text fields directly and coded fields through
                    // PageCtrl.SetDrpValue.
                    zs_ss_tjxxbData model = new TransferRecordService().GetDetails(nd, Tools.IsNull(Request.QueryString["ksbh"], "").ToString());
					ExamineeNoLabel.Text		 = model.ksbh;
					ExamineeNoBox.Text		 = model.ksbh;
					// Both keys are locked while editing, which is why Imagebutton1_Click runs its
					// duplicate bmh and ksbh length checks only for new records.
					ExamineeNoBox.Enabled	 = false;
					RegistrationNoBox.Text			 = model.bmh;
					RegistrationNoBox.Enabled		 = false;
					PageCtrl.SetDrpValue(RegistrationCodeList,model.bmddm);
					NameBox.Text			 = model.xm;
					PinyinNameBox.Text			 = model.xmpy;
					PageCtrl.SetDrpValue(IdTypeList,model.zjlx);
					IdNumberBox.Text		 = model.zjhm;
					BirthDateBox.Text		 = model.csrq;
					PageCtrl.SetDrpValue(EthnicityList,model.mzm);
					PageCtrl.SetDrpValue(NativePlaceList,model.jgszdm);
					PageCtrl.SetDrpValue(GenderList,model.xbm);
					PageCtrl.SetDrpValue(HouseholdTypeList,model.hfm);
					PageCtrl.SetDrpValue(PoliticalStatusList,model.zzmmm);
					PageCtrl.SetDrpValue(HouseholdCityList,model.hkszdm);
					RegisteredAddressBox.Text		 = model.hkszdxxdz;

					PageCtrl.SetDrpValue(BirthProvinceList,model.csdm);
					BirthPlaceBox.Text		 = model.csdxxdz;
					WorkUnitBox.Text		 = model.xxgzdw;
					MailingAddressBox.Text		 = model.txdz;
					PostalCodeBox.Text			 = model.yzbm;
					PhoneBox.Text			 = model.lxdh;
					txtemail.Text		 = model.dzxx;
					GraduationDateBox.Text		 = model.byny;
					PageCtrl.SetDrpValue(EducationLevelList,model.xlm);
					EducationCertNoBox.Text		 = model.xlzsbh;
					PageCtrl.SetDrpValue(DegreeList,model.xwm);
					DegreeCertNoBox.Text		 = model.xwzsbh;
					PageCtrl.SetDrpValue(GraduationCollegeList,model.bydwm);
					GraduationMajorBox.Text		 = model.byzymc;
					PageCtrl.SetDrpValue(ExamSourceList,model.kslym);
					PageCtrl.SetDrpValue(AdmissionCategoryList,model.bklbm);
					PageCtrl.SetDrpValue(drpdass,model.daszdwssm);
					ArchiveUnitBox.Text		 = model.daszdw;
					ArchiveAddressBox.Text		 = model.daszdwdz;
					ArchivePostalCodeBox.Text		 = model.daszdwyzbm;
					RewardPunishmentBox.Text		 = model.jlcf;
					RemarkBox.Text			 = model.byxx;
					PageCtrl.SetDrpValue(AdmissionUnitList,model.bkdwdm);
					PageCtrl.SetDrpValue(AdmissionMajorList,model.bkzydm);
					PageCtrl.SetDrpValue(ExamMethodList,model.ksfsm);
					PageCtrl.SetDrpValue(SubmitCollegeList,model.tjyxsm);
                    // The college must be selected before this rebind because the major query
                    // filters on SubmitCollegeList.SelectedValue. BindDrop bound the majors while
                    // the college list was still empty.
                    SubmitMajorList.DataSource = new Comm().GetList("select zydm+' '+zymc zymc,zydm from zs_ss_zydm where nd='" + nd.Replace("'", "''") + "' and yxsh='" + SubmitCollegeList.SelectedValue.Replace("'", "''") + "' order by zydm");
					SubmitMajorList.DataTextField = "zymc";
					SubmitMajorList.DataValueField = "zydm";
					SubmitMajorList.DataBind();
					SubmitMajorList.Items.Insert(0,new ListItem("--请选择--",""));
					// The stored major can only be selected after that rebind, and the direction
					// query below in turn filters on the major just selected.
					PageCtrl.SetDrpValue(SubmitMajorList,model.tjzydm);
                    // Single quotes in the spliced values are doubled so that a quote inside a
                    // code does not end the SQL string literal.
                    SubmitDirectionList.DataSource = new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='" + SubmitCollegeList.SelectedValue.Replace("'", "''") + "' and zydm='" + SubmitMajorList.SelectedValue.Replace("'", "''") + "'");
					SubmitDirectionList.DataTextField = "yjfxmc";
					SubmitDirectionList.DataValueField = "yjfxm";
					SubmitDirectionList.DataBind();
					SubmitDirectionList.Items.Insert(0,new ListItem("--请选择--",""));
					PageCtrl.SetDrpValue(SubmitDirectionList,model.tjyjfx);
					PageCtrl.SetDrpValue(PoliticalTheoryList,model.zzllm);
					PageCtrl.SetDrpValue(ForeignLanguageList,model.wgym);
					Subject1NameBox.Text		 = model.ywk1mc;
					Subject2NameBox.Text		= model.ywk2mc;
					PoliticalScoreBox.Text		= model.zzllcj.ToString();
					ForeignLanguageScoreBox.Text		= model.wgycj.ToString();
					Subject1ScoreBox.Text		= model.ywk1cj.ToString();
					Subject2ScoreBox.Text		= model.ywk2cj.ToString();
					TotalScoreBox.Text			= model.zcj.ToString();
					PageCtrl.SetDrpValue(ServiceMemberList,model.xyjrm);
					ExtraInfoBox.Text		= model.kzyxx;
				}
			}
		}
		/// <summary>
		/// Fills every drop-down from its code table and inserts an empty-valued placeholder at
		/// index 0, so a list the user leaves alone posts an empty SelectedValue. Called only from
		/// the first-request branch of Page_Load.
		/// </summary>
		private void BindDrop()
		{
            string nd = Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"), "").ToString();
            // Text fields join code and name with a space, for example code 01 and name X display
            // as "01 X", while the item value stays the bare code.
            RegistrationCodeList.DataSource = new Comm().GetList("select bmddm+' '+bmdmc bmdmc,bmddm from zs_dm_bmd order by bmddm");
			RegistrationCodeList.DataTextField="bmdmc";
			RegistrationCodeList.DataValueField="bmddm";
			RegistrationCodeList.DataBind();
			RegistrationCodeList.Items.Insert(0,new ListItem("--请选择--",""));

            SubmitUnitList.DataSource = new Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			SubmitUnitList.DataTextField="yxmc";
			SubmitUnitList.DataValueField="yxdm";
			SubmitUnitList.DataBind();
			SubmitUnitList.Items.Insert(0,new ListItem("--请选择--",""));
			
            // SubmitUnitList is fixed to the dwdm of the first zs_dwxx row and disabled, so the
            // user cannot change it; Imagebutton1_Click still saves its SelectedValue as tjdwdm.
            string dwdm = new Comm().ExecuteScalar("select top 1 dwdm from zs_dwxx");
			PageCtrl.SetDrpValue(SubmitUnitList,dwdm);
			SubmitUnitList.Enabled = false;

            // At this point SubmitCollegeList has no items yet, so the filter uses an empty yxsh.
            // The list is bound again when a college is chosen or, in edit mode, in Page_Load.
            SubmitMajorList.DataSource = new Comm().GetList("select zydm+' '+zymc zymc,zydm from zs_ss_zydm where nd='" + nd.Replace("'", "''") + "' and yxsh='" + SubmitCollegeList.SelectedValue.Replace("'", "''") + "' order by zydm");
			SubmitMajorList.DataTextField = "zymc";
			SubmitMajorList.DataValueField = "zydm";
			SubmitMajorList.DataBind();
			SubmitMajorList.Items.Insert(0,new ListItem("--请选择--",""));

            AdmissionUnitList.DataSource = new Comm().GetList("select dwdm+' '+dwmc dwmc,dwdm from zs_yzdw order by dwdm");
			AdmissionUnitList.DataTextField="dwmc";
			AdmissionUnitList.DataValueField="dwdm";
			AdmissionUnitList.DataBind();
			AdmissionUnitList.Items.Insert(0,new ListItem("--请选择--",""));

            // College codes are limited to the current zsnd, the same year that filters the major
            // list that depends on them.
            SubmitCollegeList.DataSource = new Comm().GetList("select yxmc,yxsh from zs_ss_yxsh where nd='" + nd.ToString() + "' order by yxsh");
			SubmitCollegeList.DataTextField="yxmc";
			SubmitCollegeList.DataValueField="yxsh";
			SubmitCollegeList.DataBind();
			SubmitCollegeList.Items.Insert(0,new ListItem("--请选择--",""));

            AdmissionMajorList.DataSource = new Comm().GetList("select zydm+' '+zymc zymc,zydm from zs_zyk order by zydm");
			AdmissionMajorList.DataTextField="zymc";
			AdmissionMajorList.DataValueField="zydm";
			AdmissionMajorList.DataBind();
			AdmissionMajorList.Items.Insert(0,new ListItem("--请选择--",""));
			
            // Depends on both the college and major selections, which are empty here, so on first
            // load this list holds only rows matching empty codes plus the placeholder.
            SubmitDirectionList.DataSource = new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='" + SubmitCollegeList.SelectedValue.Replace("'", "''") + "' and zydm='" + SubmitMajorList.SelectedValue.Replace("'", "''") + "'");
			SubmitDirectionList.DataTextField = "yjfxmc";
			SubmitDirectionList.DataValueField = "yjfxm";
			SubmitDirectionList.DataBind();
			SubmitDirectionList.Items.Insert(0,new ListItem("--请选择--",""));

			IdTypeList.DataSource = new Comm().GetList("select zjlx,zjlxm from dm_zjlxm order by zjlxm");
			IdTypeList.DataTextField="zjlx";
			IdTypeList.DataValueField="zjlxm";
			IdTypeList.DataBind();
			IdTypeList.Items.Insert(0,new ListItem("--请选择--",""));
			
			EthnicityList.DataSource = new Comm().GetList("select mz,mzm from dm_mz order by mzm");
			EthnicityList.DataTextField="mz";
			EthnicityList.DataValueField="mzm";
			EthnicityList.DataBind();
			EthnicityList.Items.Insert(0,new ListItem("--请选择--",""));
			
			PoliticalStatusList.DataSource = new Comm().GetList("select zzmm,zzmmm from dm_zzmm order by zzmmm");
			PoliticalStatusList.DataTextField="zzmm";
			PoliticalStatusList.DataValueField="zzmmm";
			PoliticalStatusList.DataBind();
			PoliticalStatusList.Items.Insert(0,new ListItem("--请选择--",""));
			
			EducationLevelList.DataSource = new Comm().GetList("select xl,xlm from dm_zhxl ");
			EducationLevelList.DataTextField="xl";
			EducationLevelList.DataValueField="xlm";
			EducationLevelList.DataBind();
			EducationLevelList.Items.Insert(0,new ListItem("--请选择--",""));
			
			DegreeList.DataSource = new Comm().GetList("select * from dm_zhxw ");
			DegreeList.DataTextField="xw";
			DegreeList.DataValueField="xwm";
			DegreeList.DataBind();
			DegreeList.Items.Insert(0,new ListItem("--请选择--",""));
			
			ExamSourceList.DataSource = new Comm().GetList("select * from dm_ksly");
			ExamSourceList.DataTextField="ksly";
			ExamSourceList.DataValueField="kslym";
			ExamSourceList.DataBind();
			ExamSourceList.Items.Insert(0,new ListItem("--请选择--",""));
			
			// The ksfsm code in the filter is excluded from the choices. GetMaxKsbh reads the
			// second character of the chosen code.
			ExamMethodList.DataSource = new Comm().GetList("select * from dm_ksfs where ksfsm not in('22')");
			ExamMethodList.DataTextField="ksfs";
			ExamMethodList.DataValueField="ksfsm";
			ExamMethodList.DataBind();
			ExamMethodList.Items.Insert(0,new ListItem("--请选择--",""));
			
			AdmissionCategoryList.DataSource = new Comm().GetList("select * from dm_bklbm");
			AdmissionCategoryList.DataTextField="bklb";
			AdmissionCategoryList.DataValueField="bklbm";
			AdmissionCategoryList.DataBind();
			AdmissionCategoryList.Items.Insert(0,new ListItem("--请选择--",""));

			GraduationCollegeList.DataSource = new Comm().GetList("select yxmc,yxdm from dm_gdyxdw order by yxdm");
			GraduationCollegeList.DataTextField="yxmc";
			GraduationCollegeList.DataValueField="yxdm";
			GraduationCollegeList.DataBind();
			GraduationCollegeList.Items.Insert(0,new ListItem("--请选择--",""));

			GraduationCollegeList.DataSource = new Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			GraduationCollegeList.DataTextField="yxmc";
			GraduationCollegeList.DataValueField="yxdm";
			GraduationCollegeList.DataBind();
			GraduationCollegeList.Items.Insert(0,new ListItem("--请选择--",""));

			// NativePlaceList, HouseholdCityList and BirthProvinceList are filled from the same
			// distinct qxdm list of zs_xzqh.
			NativePlaceList.DataSource = new Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
			NativePlaceList.DataTextField = "qxmc";
			NativePlaceList.DataValueField = "qxdm";
			NativePlaceList.DataBind();
			NativePlaceList.Items.Insert(0,new ListItem("--请选择--",""));

			HouseholdCityList.DataSource = new Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
			HouseholdCityList.DataTextField = "qxmc";
			HouseholdCityList.DataValueField = "qxdm";
			HouseholdCityList.DataBind();
			HouseholdCityList.Items.Insert(0,new ListItem("--请选择--",""));

			BirthProvinceList.DataSource = new Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
			BirthProvinceList.DataTextField = "qxmc";
			BirthProvinceList.DataValueField = "qxdm";
			BirthProvinceList.DataBind();
			BirthProvinceList.Items.Insert(0,new ListItem("--请选择--",""));
						
			drpdass.DataSource = new Comm().GetList("select distinct ssdm+' '+ssmc ssmc,ssdm from zs_xzqh order by ssmc");
			drpdass.DataTextField="ssmc";
			drpdass.DataValueField="ssdm";
			drpdass.DataBind();
			drpdass.Items.Insert(0,new ListItem("--请选择--",""));

			// The political theory and foreign language subjects come from the same zs_ss_tkkm
			// table, split by the first character of kskmdm, '1' here and '2' below.
			PoliticalTheoryList.DataSource = new Comm().GetList("select kskmmc,kskmdm from zs_ss_tkkm where left(kskmdm,1)='1' order by kskmdm");
			PoliticalTheoryList.DataTextField="kskmmc";
			PoliticalTheoryList.DataValueField="kskmdm";
			PoliticalTheoryList.DataBind();
			PoliticalTheoryList.Items.Insert(0,new ListItem("--请选择--",""));
			
			ForeignLanguageList.DataSource = new Comm().GetList("select kskmmc,kskmdm from zs_ss_tkkm where left(kskmdm,1)='2' order by kskmdm");
			ForeignLanguageList.DataTextField="kskmmc";
			ForeignLanguageList.DataValueField="kskmdm";
			ForeignLanguageList.DataBind();
			ForeignLanguageList.Items.Insert(0,new ListItem("--请选择--",""));
			
			
		}




		/// <summary>
		/// Runs when the college changes and rebinds the majors for the current zsnd and the new
		/// college. SubmitDirectionList is not rebound here, so it keeps its previous items until a
		/// major is chosen.
		/// </summary>
		private void drpbkyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            string nd = Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"), "").ToString();
            SubmitMajorList.DataSource = new Comm().GetList("select zydm+' '+zymc zymc,zydm from zs_ss_zydm where nd='" + nd.Replace("'", "''") + "' and yxsh='" + SubmitCollegeList.SelectedValue.Replace("'", "''") + "' order by zydm");
			SubmitMajorList.DataTextField = "zymc";
			SubmitMajorList.DataValueField = "zydm";
			SubmitMajorList.DataBind();
			SubmitMajorList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Builds a ksbh from the zs_dwxx dwdm, the last character of zsnd, the second character of
		/// the exam method code, the selected college code and a five-digit serial. It requires an
		/// exam method code at least two characters long, so the placeholder must not be selected.
		/// </summary>
		private string GetMaxKsbh()
		{

			// Takes the last five characters of every zs_sbm ksbh, adds one to the largest and
			// left-pads the result with zeros to five digits. A largest tail of 00041 gives 42,
			// length 2, so '000' is prepended to make 00042; results of five or more digits are
			// not padded.
			string sql = "select case when len(max(right(ksbh,5))+1)=1 then '0000'+convert(varchar,max(right(ksbh,5))+1)";
			sql+=" when len(max(right(ksbh,5))+1)=2 then '000'+convert(varchar,max(right(ksbh,5))+1)";
			sql+=" when len(max(right(ksbh,5))+1)=3 then '00'+convert(varchar,max(right(ksbh,5))+1)";
			sql+=" when len(max(right(ksbh,5))+1)=4 then '0'+convert(varchar,max(right(ksbh,5))+1) ";
			sql+=" else convert(varchar,max(right(ksbh,5))+1) end maxksbh from zs_sbm";

            string dwdm = Tools.IsDBNull(new Comm().ExecuteScalar("select dwdm from zs_dwxx"), "").ToString();
            string nd = Tools.IsDBNull(new Comm().ExecuteScalar("select right(zsnd,1) from zs_dwxx"), "").ToString();
			string ksfs = ExamMethodList.SelectedValue.Substring(1,1);

			string mysql = new Comm().ExecuteScalar(sql);
			// The parts are concatenated with no separator, so parts A, B, C, D and serial 00042
			// give ABCD00042.
			return dwdm+nd+ksfs+SubmitCollegeList.SelectedValue+mysql;
		}

		/// <summary>
		/// Save handler. It validates, copies the form into a model and stores it, and redirects
		/// only when every check passes; each failed check shows a message and leaves the page as
		/// it is.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			#region 判断


			// These checks apply only when adding, that is, when there is no ksbh in the query
			// string.
			if(Tools.IsNull(Request.QueryString["ksbh"],"").ToString()=="")
			{
                string sql = "";
                // Counts the typed bmh across the union of zs_sbm and zs_ss_tjxxb, so a new record
                // is refused if either table already holds it. ExecuteScalar's result is compared
                // as the string "0".
                sql = "select count(bmh) from (select bmh from zs_sbm union select bmh from zs_ss_tjxxb) a where bmh='" + RegistrationNoBox.Text.Trim().Replace("'", "''") + "'";
				if(new Comm().ExecuteScalar(sql)!="0")
				{
					PageCtrl.ShowMessage(this,"该报名号己存在，请确定后输入!");
					return;
				}
				// The trimmed ksbh must be exactly 15 characters long; its content is not checked
				// further.
				if(ExamineeNoBox.Text.Trim().Length != 15)
				{
					PageCtrl.ShowMessage(this,"请输入正确的考生编号!");
					return;
				}
			}
			// decimal.Parse throws on empty or non-numeric text, so the political, foreign
			// language and total scores must be filled; only the two subject scores are guarded.
			decimal zzllcj	= decimal.Parse(PoliticalScoreBox.Text);
			decimal gwycj	= decimal.Parse(ForeignLanguageScoreBox.Text);
			decimal ywk1cj;
			decimal ywk2cj;
			// If either subject score fails to parse, both fall back to zero, even the one that
			// parsed: "80" and "" give 0 and 0.
			try
			{
				ywk1cj	= decimal.Parse(Subject1ScoreBox.Text);
				ywk2cj	= decimal.Parse(Subject2ScoreBox.Text);
			}
			catch
			{
				ywk1cj	= 0;
				ywk2cj	= 0;
			}
			decimal zcj		= decimal.Parse(TotalScoreBox.Text);

			// The four parts must add up to the total. With 60, 70, 100 and 110, TotalScoreBox
			// must hold 340, or a message is shown and nothing is saved.
			decimal ls		=	zzllcj+gwycj+ywk1cj+ywk2cj;
			// Every score must be a whole number: 80.5 differs from its truncation 80 and is
			// rejected.
			if(zzllcj!=decimal.Truncate(zzllcj)||gwycj!=decimal.Truncate(gwycj)||ywk1cj!=decimal.Truncate(ywk1cj)||ywk2cj!=decimal.Truncate(ywk2cj)||zcj!=decimal.Truncate(zcj))
				PageCtrl.ShowMessage(this,"成绩须为整数,请确认后输入");
			else if(ls!=zcj)
				PageCtrl.ShowMessage(this,"输入的成绩与该学生的总分不等,请确认后输入");
			else
			{
                string nd = Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"), "").ToString();
				zs_ss_tjxxbData model = new zs_ss_tjxxbData();
				// When editing, the stored record is loaded first so fields the form does not set
				// keep their stored values; a new record starts from a fresh model.
				if(Tools.IsNull(Request.QueryString["ksbh"],"").ToString()!="")
					model = new TransferRecordService().GetDetails(nd,Request.QueryString["ksbh"].ToString());
				TransferRecordService bll = new TransferRecordService();
				model.nd	=	nd;
				model.bmh	=	RegistrationNoBox.Text;
				model.bmddm	=	RegistrationCodeList.SelectedValue;
				model.tjksbh=	ExamineeNoBox.Text;
				// ksbh comes from ExamineeNoLabel when editing because ExamineeNoBox is disabled
				// then; tjksbh always takes the box text.
				if(Tools.IsNull(Request.QueryString["ksbh"],"").ToString()!="")
					model.ksbh	=	ExamineeNoLabel.Text;
				else
					model.ksbh	=	ExamineeNoBox.Text;
				model.xm	=	NameBox.Text;
				model.xmpy	=	PinyinNameBox.Text;
				model.zjlx	=	IdTypeList.SelectedValue;
				model.zjhm	=	IdNumberBox.Text;
				model.csrq	=	BirthDateBox.Text;
				model.mzm	=	EthnicityList.SelectedValue;
				model.jgszdm=	NativePlaceList.SelectedValue;
				model.xbm	=	GenderList.SelectedValue;
				model.hfm	=	HouseholdTypeList.SelectedValue;
				model.zzmmm	=	PoliticalStatusList.SelectedValue;
				model.hkszdm=	HouseholdCityList.SelectedValue;

                model.hkszdxxdz = RegisteredAddressBox.Text;
				model.csdm	=	BirthProvinceList.SelectedValue;
				model.csdxxdz=	BirthPlaceBox.Text;
				model.xxgzdw=	WorkUnitBox.Text;
				model.txdz	=	MailingAddressBox.Text;
				model.yzbm	=	PostalCodeBox.Text;
				model.lxdh	=	PhoneBox.Text;
				model.dzxx	=	txtemail.Text;
				model.byny	=	GraduationDateBox.Text;
				model.xlm	=	EducationLevelList.SelectedValue;
				model.xlzsbh=	EducationCertNoBox.Text;
				model.xwm	=	DegreeList.SelectedValue;
				model.xwzsbh=	DegreeCertNoBox.Text;
				model.bydwm=	GraduationCollegeList.SelectedValue;
				// Every list has the placeholder at index 0, so SelectedItem is never null and the
				// display text is saved with the code; an untouched list saves the placeholder
				// text.
				model.bydwmc=	GraduationCollegeList.SelectedItem.Text;
				// Fixed codes are written on every save, byzydm, ywk1m and ywk2m here and drbj and
				// zfbz below; none of them is taken from the form.
				model.byzydm=	"000000";
				model.byzymc=	GraduationMajorBox.Text;
				model.kslym	=	ExamSourceList.SelectedValue;
				model.bklbm	=	AdmissionCategoryList.SelectedValue;
				model.daszdwssm=drpdass.SelectedValue;
				model.daszdw=	ArchiveUnitBox.Text;
				model.daszdwdz=	ArchiveAddressBox.Text;
				model.daszdwyzbm=ArchivePostalCodeBox.Text;
				model.jlcf	=	RewardPunishmentBox.Text;
				model.byxx	=	RemarkBox.Text;
				model.bkdwdm=	AdmissionUnitList.SelectedValue;
				model.bkzydm=	AdmissionMajorList.SelectedValue;
				model.ksfsm	=	ExamMethodList.SelectedValue;
				model.tjyxsm=	SubmitCollegeList.SelectedValue;
				model.tjyjfx=	SubmitDirectionList.SelectedValue;
				model.zzllm	=	PoliticalTheoryList.SelectedValue;
				model.zzllmc=	PoliticalTheoryList.SelectedItem.Text;
				model.wgym	=	ForeignLanguageList.SelectedValue;
				model.wgymc	=	ForeignLanguageList.SelectedItem.Text;
				model.ywk1m	=	"001";
				model.ywk1mc=	Subject1NameBox.Text;
				model.ywk2m	=	"002";
				model.ywk2mc=	Subject2NameBox.Text;
				// These casts to int drop nothing, because the whole-number check above has
				// already passed.
				model.zzllcj=	(int)decimal.Parse(PoliticalScoreBox.Text);
				model.wgycj	=	(int)decimal.Parse(ForeignLanguageScoreBox.Text);
				// An empty subject score leaves the model's value as it was: the stored score when
				// editing, the new model's own value when adding.
				if(Subject1ScoreBox.Text != "")
				    model.ywk1cj= (int)decimal.Parse(Subject1ScoreBox.Text);
				if(Subject2ScoreBox.Text!="")
					model.ywk2cj=(int)decimal.Parse(Subject2ScoreBox.Text);
				model.zcj	=	(int)decimal.Parse(TotalScoreBox.Text);
				model.xyjrm	=	ServiceMemberList.SelectedValue;
				model.kzyxx	=	ExtraInfoBox.Text;
				// tjdwdm comes from the disabled SubmitUnitList, which BindDrop fixed to the
				// zs_dwxx dwdm.
				model.tjdwdm =   SubmitUnitList.SelectedValue;
				model.tjzydm =   SubmitMajorList.SelectedValue;
				model.drbj	=	"1";
				model.zfbz	=	"0";
                // Update for an edit and Add for a new record; shbj is set to "1" only on add, so
                // an edit keeps the stored shbj.
                if (Tools.IsNull(Request.QueryString["ksbh"], "").ToString() != "")
                {
                    bll.Update(model);
                }
				else
				{
			        model.shbj	=	"1";
                    bll.Add(model);
				}
                // Reached only after a save; every failed check above returns earlier or skips
                // this branch.
                Response.Redirect("ExamineeStatisticsPage.aspx");
			}
			#endregion



		}

		/// <summary>
		/// Runs when the major changes. It rebinds SubmitDirectionList for the current college and
		/// major and restores the placeholder at index 0, which drops any earlier direction choice.
		/// </summary>
		private void drptjzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            SubmitDirectionList.DataSource = new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='" + SubmitCollegeList.SelectedValue.Replace("'", "''") + "' and zydm='" + SubmitMajorList.SelectedValue.Replace("'", "''") + "'");
			SubmitDirectionList.DataTextField = "yjfxmc";
			SubmitDirectionList.DataValueField = "yjfxm";
			SubmitDirectionList.DataBind();
			SubmitDirectionList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Leaves the page without saving; whatever was entered in the form is discarded.
		/// </summary>
		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("ExamineeStatisticsPage.aspx");
		}


	}
}
