/*
 * Backs an ASP.NET page for entering one applicant registration. On the first request it fills the
 * page's drop-down lists from code tables, most of them scoped to the admission year read from
 * zs_dwxx. On save it copies the form fields into a zs_sbmData object and passes it to
 * RegistrationService.Add. Each list is data-bound and then given a placeholder item with an empty
 * value at index 0. Choosing a school rebinds the majors, and choosing a major rebinds the
 * research directions, so school, major and direction form a cascade whose contents depend on the
 * order the user picks them.
 */
namespace Web.Enrollment
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Common;
	using Admissions5.Component;
	using Admissions5.SystemFramework;

	/// <summary>
	/// Code-behind for the add-registration form; the protected fields are the page's controls,
	/// wired by name to the markup, and most handlers read their selections directly.
	/// </summary>
	public class bmgladd_ss : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DepartmentList;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.TextBox NameBox;
		protected System.Web.UI.WebControls.TextBox PinyinBox;
		protected System.Web.UI.WebControls.DropDownList GenderList;
		protected System.Web.UI.WebControls.TextBox BirthDateBox;
		protected System.Web.UI.WebControls.DropDownList IdTypeList;
		protected System.Web.UI.WebControls.TextBox IdNumberBox;
		protected System.Web.UI.WebControls.DropDownList EthnicList;
		protected System.Web.UI.WebControls.DropDownList HukouList;
		protected System.Web.UI.WebControls.DropDownList PoliticalStatusList;
		protected System.Web.UI.WebControls.DropDownList EducationList;
		protected System.Web.UI.WebControls.DropDownList DegreeList;
		protected System.Web.UI.WebControls.DropDownList ServiceStatusList;
		protected System.Web.UI.WebControls.DropDownList ExamSourceList;
		protected System.Web.UI.WebControls.DropDownList ExamModeList;
		protected System.Web.UI.WebControls.DropDownList ApplicantTypeList;
		protected System.Web.UI.WebControls.DropDownList GraduateSchoolList;
		protected System.Web.UI.WebControls.TextBox GraduateMajorBox;
		protected System.Web.UI.WebControls.TextBox GraduationDateBox;
		protected System.Web.UI.WebControls.TextBox DegreeCertNoBox;
		protected System.Web.UI.WebControls.TextBox RegisteredAddressBox;
		protected System.Web.UI.WebControls.DropDownList BirthProvinceList;
		protected System.Web.UI.WebControls.TextBox BirthPlaceBox;
		/// <summary>
		/// Bound from dm_xzqh in BindDrop; its selected value is saved as daszdwssm.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpdass;
		protected System.Web.UI.WebControls.TextBox ArchiveUnitBox;
		protected System.Web.UI.WebControls.TextBox ArchivePostcodeBox;
		protected System.Web.UI.WebControls.TextBox ArchiveAddressBox;
		protected System.Web.UI.WebControls.TextBox ExamUnitBox;
		protected System.Web.UI.WebControls.TextBox MailingAddressBox;
		protected System.Web.UI.WebControls.TextBox PostcodeBox;
		protected System.Web.UI.WebControls.TextBox PhoneBox;
		protected System.Web.UI.WebControls.TextBox RewardRecordBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.DropDownList ForeignLangExam1List;
		protected System.Web.UI.WebControls.DropDownList PostExamList;
		protected System.Web.UI.WebControls.DropDownList ForeignLangExam2List;
		protected System.Web.UI.WebControls.TextBox SupplementBox;
		/// <summary>
		/// The save button: its Click runs Imagebutton1_Click, which builds and stores the
		/// registration.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.TextBox txtemail;
		protected System.Web.UI.WebControls.DropDownList ExamSubjectList;
		/// <summary>
		/// Saved as-is into bmh; the page does not generate this value.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox RegistrationNoBox;
		protected System.Web.UI.WebControls.DropDownList HukouProvinceList;
		protected System.Web.UI.WebControls.DropDownList NativePlaceList;
		protected System.Web.UI.WebControls.TextBox ExamSubjectScoreBox;
		protected System.Web.UI.WebControls.TextBox PostScoreBox;
		protected System.Web.UI.WebControls.TextBox ForeignLang1ScoreBox;
		protected System.Web.UI.WebControls.TextBox ForeignLang2ScoreBox;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.TextBox ReservedInfoBox;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.Label SubmittedExamNoLabel;
		protected System.Web.UI.WebControls.DropDownList ResearchDirectionList;
		/// <summary>
		/// The exam number is taken exactly as typed here and saved as ksbh.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox ExamNoBox;
		protected System.Web.UI.WebControls.DropDownList AdmissionSchoolList;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator8;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator11;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator12;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator13;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator14;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator15;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator16;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator17;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator18;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator23;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator19;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator20;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator21;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator22;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator24;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator25;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator26;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator27;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator28;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator29;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator30;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator31;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator32;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator33;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator34;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator35;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator37;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator36;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator38;
		protected System.Web.UI.WebControls.TextBox EducationCertNoBox;
		protected System.Web.UI.WebControls.DropDownList StudyFormList;
		protected System.Web.UI.WebControls.TextBox TitleSerialNoBox;
		protected System.Web.UI.WebControls.TextBox DegreeReviewUnitBox;
		protected System.Web.UI.WebControls.DropDownList DegreeReviewProvinceList;
		protected System.Web.UI.WebControls.TextBox MobilePhoneBox;
		/// <summary>
		/// Wired to cmdSaveExi_Click, which leaves the page without saving anything.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;

		/// <summary>
		/// Lists are bound only on the first request; on postbacks their items and selections come
		/// back from view state, so rebinding here would wipe what the user picked before the click
		/// handlers read it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
				BindDrop();
		}

		/// <summary>
		/// Makes a value fit inside a single-quoted SQL literal by doubling each quote, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string so concatenation never sees null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Fills every code-table list on first load; the order matters because the
		/// research-direction query reads the school and major selections, so those two lists must
		/// already be bound when it runs.
		/// </summary>
		private void BindDrop()
		{
            // The admission year is looked up once here and reused as the nd filter for schools,
            // majors and exam subjects; if the column is DB null it falls back to an empty string,
            // which then filters on nd=''.
            string assnd = Admissions5.SystemFramework.Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"), "").ToString() ;
            DepartmentList.DataSource=new Admissions5.Component.Comm().GetList("select bmddm+' '+bmdmc bmdmc,bmddm from zs_dm_bmd order by bmddm");
			DepartmentList.DataTextField="bmdmc";
			DepartmentList.DataValueField="bmddm";
			DepartmentList.DataBind();
			// Inserted after DataBind because DataBind replaces the whole item list; the empty
			// value lets required-field checks treat the placeholder as no choice.
			DepartmentList.Items.Insert(0,new ListItem("--请选择--",""));
            //报考院系
            AdmissionSchoolList.DataSource = new Admissions5.Component.Comm().GetList("select yxsh+' '+yxmc as yxmc,yxsh from zs_ss_yxsh where nd='" + SqlText(assnd.ToString()) + "' order by yxsh");
            // The SQL joins code and name for the visible text while the value stays the bare
            // code, e.g. code 003 with name Physics shows as "003 Physics" but posts back 003.
            AdmissionSchoolList.DataTextField = "yxmc";
            AdmissionSchoolList.DataValueField = "yxsh";
            AdmissionSchoolList.DataBind();
            AdmissionSchoolList.Items.Insert(0, new ListItem("--请选择--", ""));
            // On first load majors are filtered only by year, not by school; the school filter is
            // added only when drpbkyx_SelectedIndexChanged rebinds this list.
            MajorList.DataSource=new Admissions5.Component.Comm().GetList("select zydm+' '+zymc as zymc,zydm from zs_ss_zydm where nd='"+SqlText(assnd)+"' order by zydm");
			MajorList.DataTextField="zymc";
			MajorList.DataValueField="zydm";
			MajorList.DataBind();
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));
			// Uses whatever the school and major lists select right after their own rebinding and
			// placeholder insert, so the result depends on those lists being bound first in this
			// method.
			ResearchDirectionList.DataSource=new Admissions5.Component.Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+SqlText(AdmissionSchoolList.SelectedValue)+"' and zydm='"+SqlText(MajorList.SelectedValue)+"'");
			ResearchDirectionList.DataTextField="yjfxmc";
			ResearchDirectionList.DataValueField="yjfxm";
			ResearchDirectionList.DataBind();
			ResearchDirectionList.Items.Insert(0,new ListItem("--请选择--",""));
			
			IdTypeList.DataSource=new Admissions5.Component.Comm().GetList("select zjlx,zjlxm from dm_zjlxm order by zjlxm");
			IdTypeList.DataTextField="zjlx";
			IdTypeList.DataValueField="zjlxm";
			IdTypeList.DataBind();
			IdTypeList.Items.Insert(0,new ListItem("--请选择--",""));
            
			EthnicList.DataSource=new Admissions5.Component.Comm().GetList("select mz,mzm from dm_mz order by mzm");
			EthnicList.DataTextField="mz";
			EthnicList.DataValueField="mzm";
			EthnicList.DataBind();
			EthnicList.Items.Insert(0,new ListItem("--请选择--",""));
            
			PoliticalStatusList.DataSource=new Admissions5.Component.Comm().GetList("select zzmm,zzmmm from dm_zzmm order by zzmmm");
			PoliticalStatusList.DataTextField="zzmm";
			PoliticalStatusList.DataValueField="zzmmm";
			PoliticalStatusList.DataBind();
			PoliticalStatusList.Items.Insert(0,new ListItem("--请选择--",""));

			EducationList.DataSource=new Admissions5.Component.Comm().GetList("select xl,xlm from dm_zhxl ");
			EducationList.DataTextField="xl";
			EducationList.DataValueField="xlm";
			EducationList.DataBind();
			EducationList.Items.Insert(0,new ListItem("--请选择--",""));
            
			// select * relies on the table having columns named xw and xwm, which the text and
			// value fields below expect.
			DegreeList.DataSource=new Admissions5.Component.Comm().GetList("select * from dm_zhxw ");
			DegreeList.DataTextField="xw";
			DegreeList.DataValueField="xwm";
			DegreeList.DataBind();
			DegreeList.Items.Insert(0,new ListItem("--请选择--",""));
            
			ExamSourceList.DataSource=new Admissions5.Component.Comm().GetList("select * from dm_ksly");
			ExamSourceList.DataTextField="ksly";
			ExamSourceList.DataValueField="kslym";
			ExamSourceList.DataBind();
			ExamSourceList.Items.Insert(0,new ListItem("--请选择--",""));
            
			ExamModeList.DataSource=new Admissions5.Component.Comm().GetList("select * from dm_ksfs");
			ExamModeList.DataTextField="ksfs";
			ExamModeList.DataValueField="ksfsm";
			ExamModeList.DataBind();
			ExamModeList.Items.Insert(0,new ListItem("--请选择--",""));

			ApplicantTypeList.DataSource=new Admissions5.Component.Comm().GetList("select * from dm_bklbm");
			ApplicantTypeList.DataTextField="bklb";
			ApplicantTypeList.DataValueField="bklbm";
			ApplicantTypeList.DataBind();
			ApplicantTypeList.Items.Insert(0,new ListItem("--请选择--",""));

			GraduateSchoolList.DataSource=new Admissions5.Component.Comm().GetList("select yxmc,yxdm from dm_gdyxdw order by yxdm");
			GraduateSchoolList.DataTextField="yxmc";
			GraduateSchoolList.DataValueField="yxdm";
			GraduateSchoolList.DataBind();
			GraduateSchoolList.Items.Insert(0,new ListItem("--请选择--",""));
			// This second binding replaces the items from the one above, so the list ends up
			// showing code plus name with a single placeholder; its selected text is later saved
			// as bydwmc.
			GraduateSchoolList.DataSource=new Admissions5.Component.Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			GraduateSchoolList.DataTextField="yxmc";
			GraduateSchoolList.DataValueField="yxdm";
			GraduateSchoolList.DataBind();
			GraduateSchoolList.Items.Insert(0,new ListItem("--请选择--",""));
            
			// NativePlaceList, HukouProvinceList, BirthProvinceList and DegreeReviewProvinceList
			// all read the same dm_jg rows, each with its own query and data source.
			NativePlaceList.DataSource=new Admissions5.Component.Comm().GetList("select dm+' '+dmmc dmmc,dm from dm_jg");
			NativePlaceList.DataTextField="dmmc";
			NativePlaceList.DataValueField="dm";
			NativePlaceList.DataBind();
			NativePlaceList.Items.Insert(0,new ListItem("--请选择--",""));
			
			HukouProvinceList.DataSource=new Admissions5.Component.Comm().GetList("select dm+' '+dmmc dmmc,dm from dm_jg");
			HukouProvinceList.DataTextField="dmmc";
			HukouProvinceList.DataValueField="dm";
			HukouProvinceList.DataBind();
			HukouProvinceList.Items.Insert(0,new ListItem("--请选择--",""));
            
			BirthProvinceList.DataSource=new Admissions5.Component.Comm().GetList("select dm+' '+dmmc dmmc,dm from dm_jg");
			BirthProvinceList.DataTextField="dmmc";
			BirthProvinceList.DataValueField="dm";
			BirthProvinceList.DataBind();
			BirthProvinceList.Items.Insert(0,new ListItem("--请选择--",""));
            
			// Same pattern as the province lists, but from dm_xzqh, showing the region code
			// followed by its name.
			drpdass.DataSource=new Admissions5.Component.Comm().GetList("select xzqh+' '+dqmc dqmc,xzqh from dm_xzqh");
			drpdass.DataTextField="dqmc";
			drpdass.DataValueField="xzqh";
			drpdass.DataBind();
			drpdass.Items.Insert(0,new ListItem("--请选择--",""));
            
			// The four subject lists (ExamSubjectList, PostExamList and both foreign-language
			// lists) run the same year-scoped query on v_ss_kskm, so each shows every subject for
			// the year, not just one kind.
			ExamSubjectList.DataSource=new Admissions5.Component.Comm().GetList("select kskmmc,kskmdm from v_ss_kskm where nd='"+SqlText(assnd)+"' order by kskmdm");
			ExamSubjectList.DataTextField="kskmmc";
			ExamSubjectList.DataValueField="kskmdm";
			ExamSubjectList.DataBind();
			ExamSubjectList.Items.Insert(0,new ListItem("--请选择--",""));
            
			PostExamList.DataSource=new Admissions5.Component.Comm().GetList("select kskmmc,kskmdm from v_ss_kskm where nd='"+SqlText(assnd)+"' order by kskmdm");
			PostExamList.DataTextField="kskmmc";
			PostExamList.DataValueField="kskmdm";
			PostExamList.DataBind();
			PostExamList.Items.Insert(0,new ListItem("--请选择--",""));
            
			ForeignLangExam1List.DataSource=new Admissions5.Component.Comm().GetList("select kskmmc,kskmdm from v_ss_kskm where nd='"+SqlText(assnd)+"' order by kskmdm");
			ForeignLangExam1List.DataTextField="kskmmc";
			ForeignLangExam1List.DataValueField="kskmdm";
			ForeignLangExam1List.DataBind();
			ForeignLangExam1List.Items.Insert(0,new ListItem("--请选择--",""));
            
			ForeignLangExam2List.DataSource=new Admissions5.Component.Comm().GetList("select kskmmc,kskmdm from v_ss_kskm where nd='"+SqlText(assnd)+"' order by kskmdm");
			ForeignLangExam2List.DataTextField="kskmmc";
			ForeignLangExam2List.DataValueField="kskmdm";
			ForeignLangExam2List.DataBind();
			ForeignLangExam2List.Items.Insert(0,new ListItem("--请选择--",""));

			// Another select * binding; it needs dm_bkxxxs_ss to expose columns dm and dmmc.
			StudyFormList.DataSource=new Admissions5.Component.Comm().GetList("select * from dm_bkxxxs_ss");
			StudyFormList.DataTextField="dmmc";
			StudyFormList.DataValueField="dm";
			StudyFormList.DataBind();
			StudyFormList.Items.Insert(0,new ListItem("--请选择--",""));
            DegreeReviewProvinceList.DataSource = new Admissions5.Component.Comm().GetList("select dm+' '+dmmc dmmc,dm from dm_jg");
            DegreeReviewProvinceList.DataTextField = "dmmc";
            DegreeReviewProvinceList.DataValueField = "dm";
            DegreeReviewProvinceList.DataBind();
            DegreeReviewProvinceList.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent subscribes Page_Load and the control handlers; it runs before
		/// base.OnInit so every handler is attached before the Load event and any postback events
		/// are raised.
		/// </summary>
		override protected void OnInit(EventArgs e)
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
			AdmissionSchoolList.SelectedIndexChanged += new System.EventHandler(this.drpbkyx_SelectedIndexChanged);
			MajorList.SelectedIndexChanged += new System.EventHandler(this.drpbkzy_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Runs on a postback when the school selection changed; it rebinds majors for that school
		/// and year, but leaves ResearchDirectionList as it was until the major changes too.
		/// </summary>
		private void drpbkyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // The year is read again from the database here rather than kept from the first load,
            // so a change to zs_dwxx between requests is picked up.
            string assnd = Admissions5.SystemFramework.Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"), "").ToString() ;
            // Same text and value layout as the first major binding, now narrowed by school as
            // well as year; the old major selection is lost and the placeholder goes back on top.
            MajorList.DataSource=new Admissions5.Component.Comm().GetList("select zydm+' '+zymc as zymc,zydm from zs_ss_zydm where nd='"+SqlText(assnd)+"' and yxsh='"+SqlText(AdmissionSchoolList.SelectedValue)+"' order by zydm");
			MajorList.DataTextField="zymc";
			MajorList.DataValueField="zydm";
			MajorList.DataBind();
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		//获取最大考生编号
		private string GetMaxKsbh()
		{
			// Builds SQL that takes the largest last-five-character suffix of ksbh across all of
			// zs_sbm (not filtered by year or school), adds 1 and left-pads the result to five
			// digits, e.g. a largest suffix of 00042 gives 43, which has length 2, so the result
			// is 000 plus 43, or 00043.
			string maxksbh="select case when len(max(right(ksbh,5))+1)=1 then '0000'+convert(varchar,max(right(ksbh,5))+1)";
			maxksbh+=" when len(max(right(ksbh,5))+1)=2 then '000'+convert(varchar,max(right(ksbh,5))+1)";
			maxksbh+=" when len(max(right(ksbh,5))+1)=3 then '00'+convert(varchar,max(right(ksbh,5))+1)";
			maxksbh+=" when len(max(right(ksbh,5))+1)=4 then '0'+convert(varchar,max(right(ksbh,5))+1) ";
			// When the incremented number already has five or more digits it is used unpadded, so
			// 99999 plus 1 gives the six-character 100000; with no rows the max is NULL and so is
			// the result.
			maxksbh+=" else convert(varchar,max(right(ksbh,5))+1) end maxksbh from zs_sbm";
            // The unit code, with an empty-string fallback when the column is DB null.
            string dwdm=Admissions5.SystemFramework.Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select dwdm from zs_dwxx"),"").ToString();
            // Only the last character of the admission year is kept, so the year contributes one
            // character to the number.
            string nd = Admissions5.SystemFramework.Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select right(zsnd,1) from zs_dwxx"), "").ToString();
			// Takes the second character of the exam-mode code; a value shorter than two
			// characters, such as the placeholder's empty value, makes Substring throw
			// ArgumentOutOfRangeException.
			string ksfs=ExamModeList.SelectedValue.Substring(1,1);
			string maxkshsm=new Admissions5.Component.Comm().ExecuteScalar(maxksbh);
			// The number is unit code + one year character + one exam-mode character + school code
			// + sequence; for example D, 5, 1, 003 and 00043 give D5100300043.
			return dwdm+nd+ksfs+AdmissionSchoolList.SelectedValue+maxkshsm;
		}

		/// <summary>
		/// Saves the form as a new registration: it reads the year, copies each control into
		/// zs_sbmData, calls RegistrationService.Add, and redirects to bmgl_ss.aspx if Add returns
		/// without throwing.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // The year written to nd is looked up again at save time, with the same empty-string
            // fallback used in BindDrop.
            string assnd = Admissions5.SystemFramework.Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"), "").ToString() ;
			zs_sbmData myzs_sbmData=new zs_sbmData();
			RegistrationService myzs_sbm=new RegistrationService();
			
			myzs_sbmData.nd=assnd;
			myzs_sbmData.bmh=RegistrationNoBox.Text;
			myzs_sbmData.bmddm= DepartmentList.SelectedValue ;
			myzs_sbmData.ksbh=ExamNoBox.Text;
			myzs_sbmData.xm= NameBox.Text;
			myzs_sbmData.xmpy=PinyinBox.Text;
			myzs_sbmData.zjlx= IdTypeList.SelectedValue;
			myzs_sbmData.zjhm=IdNumberBox.Text;
			myzs_sbmData.csrq=BirthDateBox.Text;
			myzs_sbmData.mzm= EthnicList.SelectedValue;
			myzs_sbmData.jgszdm=NativePlaceList.SelectedValue  ;
			myzs_sbmData.xbm = GenderList.SelectedValue ;
			myzs_sbmData.hfm= HukouList.SelectedValue  ;
			myzs_sbmData.zzmmm= PoliticalStatusList.SelectedValue  ;
			myzs_sbmData.hkszdm=HukouProvinceList.SelectedValue  ;
			myzs_sbmData.hkszdxxdz= RegisteredAddressBox.Text;
			myzs_sbmData.csdm= BirthProvinceList.SelectedValue  ;
			myzs_sbmData.csdxxdz= BirthPlaceBox.Text;
			myzs_sbmData.xxgzdw= ExamUnitBox.Text;
			myzs_sbmData.txdz=MailingAddressBox.Text;
			myzs_sbmData.yzbm= PostcodeBox.Text;
			myzs_sbmData.lxdh=PhoneBox.Text;
			// Only the email and the archive postcode are trimmed; every other text box is stored
			// exactly as typed.
			myzs_sbmData.dzxx = txtemail.Text.Trim();
			myzs_sbmData.byny= GraduationDateBox.Text;
			myzs_sbmData.xlm=EducationList.SelectedValue  ;
			myzs_sbmData.xlzsbh=EducationCertNoBox.Text;
			myzs_sbmData.xwm= DegreeList.SelectedValue  ;
			myzs_sbmData.xwzsbh= DegreeCertNoBox.Text;		
			myzs_sbmData.bydwm=GraduateSchoolList.SelectedValue  ;
			// The saved name is the visible item text, so for this list it carries the "code name"
			// form from BindDrop, and if the placeholder is still chosen the placeholder text
			// itself is stored.
			myzs_sbmData.bydwmc=GraduateSchoolList.SelectedItem.Text;
			myzs_sbmData.byzymc=GraduateMajorBox.Text ;
			myzs_sbmData.kslym= ExamSourceList.SelectedValue;
			myzs_sbmData.bklbm= ApplicantTypeList.SelectedValue  ;
			myzs_sbmData.daszdwssm=drpdass.SelectedValue;
			myzs_sbmData.daszdw=ArchiveUnitBox.Text; 
			myzs_sbmData.daszdwdz=ArchiveAddressBox.Text;
			myzs_sbmData.daszdwyzbm=ArchivePostcodeBox.Text.Trim(); 
			myzs_sbmData.jlcf=RewardRecordBox.Text;
			myzs_sbmData.byxx= RemarkBox.Text;	
			
			myzs_sbmData.bkzydm= MajorList.SelectedValue;
			myzs_sbmData.ksfsm=ExamModeList.SelectedValue  ;
			myzs_sbmData.yxsm=AdmissionSchoolList.SelectedValue;
			myzs_sbmData.yjfxm=ResearchDirectionList.SelectedValue;
			myzs_sbmData.zzllm=ExamSubjectList.SelectedValue;
			// Each subject pair stores both the code and the shown text; since all four subject
			// lists share the same items, any subject can be chosen in any slot.
			myzs_sbmData.zzllmc=ExamSubjectList.SelectedItem.Text;
			myzs_sbmData.wgym=PostExamList.SelectedValue;
			myzs_sbmData.wgymc=PostExamList.SelectedItem.Text;
			myzs_sbmData.ywk1m=ForeignLangExam1List.SelectedValue;
			myzs_sbmData.ywk1mc=ForeignLangExam1List.SelectedItem.Text;
			myzs_sbmData.ywk2m=ForeignLangExam2List.SelectedValue;
			myzs_sbmData.ywk2mc=ForeignLangExam2List.SelectedItem.Text;
			myzs_sbmData.xyjrm=ServiceStatusList.SelectedValue;
			// Saved with ServiceStatusList, GenderList and HukouList, which get their items from
			// somewhere other than BindDrop.
			myzs_sbmData.kzyxx = ReservedInfoBox.Text;
			myzs_sbmData.yddh = MobilePhoneBox.Text;
			myzs_sbmData.xxxs=StudyFormList.SelectedValue;
			myzs_sbmData.zcxh=TitleSerialNoBox.Text;
            myzs_sbmData.dxwpdwszdm = DegreeReviewProvinceList.SelectedValue;
            myzs_sbmData.dxwpdw = DegreeReviewUnitBox.Text;
			try
			{				
				// Redirect follows Add inside the try, so the page is left only when Add returns
				// without throwing.
				myzs_sbm.Add(myzs_sbmData);
				Response.Redirect("bmgl_ss.aspx");
			}
			catch(Exception ex)
			{
				// On failure the whole exception text is handed to Tools.StringToAlert, and the
				// page then renders again with the user's entries still in place from view state.
				Tools.StringToAlert(ex.ToString());
			}
		}

		/// <summary>
		/// Leaves for the list page without reading or saving any field.
		/// </summary>
		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("bmgl_ss.aspx");
		}

		/// <summary>
		/// Reloads research directions for the chosen major. Like the first load in BindDrop,
		/// this query also filters by the chosen school.
		/// </summary>
		private void drpbkzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The school and major selections are both passed through SqlText into the filter; the
			// rebound list again gets the empty-valued placeholder at index 0, which the save
			// handler stores as yjfxm if no direction is picked.
			ResearchDirectionList.DataSource=new Admissions5.Component.Comm().GetList("select  yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+SqlText(AdmissionSchoolList.SelectedValue)+"' and zydm='"+SqlText(MajorList.SelectedValue)+"'");
			ResearchDirectionList.DataTextField="yjfxmc";
			ResearchDirectionList.DataValueField="yjfxm";
			ResearchDirectionList.DataBind();
			ResearchDirectionList.Items.Insert(0,new ListItem("--请选择--",""));
		}



	}
}
