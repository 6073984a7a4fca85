/*
 * Edits one candidate's record in zs_bbk and the matching row in zs_bs_lqb, both found by the id
 * query-string value. On the first request Page_Load fills every lookup list through BindDrop and
 * then copies the stored values into the controls through BindData. Later postbacks keep the lists
 * in view state, and only the selection-changed handlers rebind them. Two cascades follow one
 * pattern: the apply college filters majors, college plus major filters tutors, and college, major
 * and tutor filter research directions, with a parallel college-major-tutor chain for the
 * admission fields. Imagebutton1 writes everything back with two UPDATE statements built by
 * concatenation, each user value passed through SafeSql.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
namespace Web.Admissions
{
	/// <summary>
	/// Code-behind page whose protected control fields are bound by ID to the controls declared in
	/// the page markup, so renaming a field without renaming its markup ID leaves it null.
	/// </summary>
	public class lqxx_edit : System.Web.UI.Page
	{
		/// <summary>
		/// The validators and summary are only declared here and never referenced in this class;
		/// their checks run through the page's normal validation.
		/// </summary>
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.TextBox NameTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator11;
		protected System.Web.UI.WebControls.TextBox PinyinTextBox;
		/// <summary>
		/// GenderDropDown, HouseholdDropDown and ServiceStatusDropDown get no data binding in this
		/// class, yet BindData selects values in them and the save reads their SelectedValue.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList GenderDropDown;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator12;
		protected System.Web.UI.WebControls.DropDownList IdTypeDropDown;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator13;
		protected System.Web.UI.WebControls.TextBox IdNumberTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator14;
		protected System.Web.UI.WebControls.DropDownList EthnicityDropDown;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator15;
		protected System.Web.UI.WebControls.DropDownList HouseholdDropDown;
		protected System.Web.UI.WebControls.DropDownList PoliticalStatusDropDown;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator16;
		protected System.Web.UI.WebControls.DropDownList ServiceStatusDropDown;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.TextBox BirthPlaceCodeTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
		protected System.Web.UI.WebControls.TextBox BirthPlaceTextBox;
		protected System.Web.UI.WebControls.TextBox NativePlaceCodeTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator9;
		protected System.Web.UI.WebControls.TextBox NativePlaceTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator18;
		protected System.Web.UI.WebControls.DropDownList ExamSourceDropDown;
		protected System.Web.UI.WebControls.TextBox HukouCodeTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
		protected System.Web.UI.WebControls.TextBox HukouTextBox;
		protected System.Web.UI.WebControls.TextBox FileLocationCodeTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.TextBox FileLocationTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox FileUnitTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.TextBox FileUnitAddressTextBox;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.TextBox FileUnitPostalCodeTextBox;
		protected System.Web.UI.WebControls.DropDownList ApplyCollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList ApplyMajorDropDown;
		protected System.Web.UI.WebControls.DropDownList TutorDropDown;
		protected System.Web.UI.WebControls.DropDownList ResearchDirectionDropDown;
		protected System.Web.UI.WebControls.DropDownList ApplyCategoryDropDown;
		protected System.Web.UI.WebControls.DropDownList ExamMethodDropDown;
		protected System.Web.UI.WebControls.DropDownList PlanDropDown;
		protected System.Web.UI.WebControls.TextBox DegreeUnitTextBox;
		protected System.Web.UI.WebControls.TextBox BachelorUnitCodeTextBox;
		protected System.Web.UI.WebControls.TextBox BachelorUnitTextBox;
		protected System.Web.UI.WebControls.TextBox BachelorMajorCodeTextBox;
		protected System.Web.UI.WebControls.TextBox BachelorMajorTextBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BachelorDateEdit;
		protected System.Web.UI.WebControls.TextBox BachelorCertificateTextBox;
		protected System.Web.UI.WebControls.TextBox GraduateUnitCodeTextBox;
		protected System.Web.UI.WebControls.TextBox GraduateUnitTextBox;
		protected System.Web.UI.WebControls.TextBox GraduateMajorCodeTextBox;
		protected System.Web.UI.WebControls.TextBox GraduateMajorTextBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit GraduateDateEdit;
		protected System.Web.UI.WebControls.TextBox GraduateCertificateTextBox;
		protected System.Web.UI.WebControls.DropDownList EducationTypeDropDown;
		protected System.Web.UI.WebControls.TextBox MasterUnitCodeTextBox;
		protected System.Web.UI.WebControls.TextBox MasterUnitTextBox;
		protected System.Web.UI.WebControls.TextBox MasterMajorCodeTextBox;
		protected System.Web.UI.WebControls.TextBox MasterMajorTextBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit MasterDateEdit;
		protected System.Web.UI.WebControls.TextBox MasterCertificateTextBox;
		protected System.Web.UI.WebControls.TextBox MasterGraduateUnitCodeTextBox;
		protected System.Web.UI.WebControls.TextBox MasterGraduateUnitTextBox;
		protected System.Web.UI.WebControls.TextBox MasterGraduateMajorCodeTextBox;
		protected System.Web.UI.WebControls.TextBox MasterGraduateMajorTextBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit MasterGraduateDateEdit;
		protected System.Web.UI.WebControls.TextBox MasterGraduateCertificateTextBox;
		protected System.Web.UI.WebControls.TextBox DegreeCodeTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox DegreeTextBox;
		protected System.Web.UI.WebControls.DropDownList EducationLevelDropDown;
		protected System.Web.UI.WebControls.TextBox RegistrationNumberTextBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateEdit;
		protected System.Web.UI.WebControls.TextBox AddressTextBox;
		protected System.Web.UI.WebControls.TextBox PostalCodeTextBox;
		protected System.Web.UI.WebControls.TextBox PhoneTextBox;
		protected System.Web.UI.WebControls.TextBox MobileTextBox;
		protected System.Web.UI.WebControls.DropDownList AdmissionCategoryDropDown;
		protected System.Web.UI.WebControls.DropDownList AdmissionMajorDropDown;
		protected System.Web.UI.WebControls.DropDownList ScholarshipDropDown;
		protected System.Web.UI.WebControls.DropDownList AdmissionCollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList AdmissionTutorDropDown;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;

		/// <summary>
		/// Binding happens only on the first GET; a postback must not rebind, because that would
		/// replace the user's selections and edits with the stored values before the click handlers
		/// read them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// BindDrop must run before BindData, since BindData can only select values that
				// already exist as list items.
				BindDrop();
				BindData();
			}
			
					
		}
		/// <summary>
		/// Doubles every single quote so a value can sit inside a quoted SQL literal: O'Neil
		/// becomes O''Neil. Null is returned unchanged, and concatenating null into a string adds
		/// nothing, so the literal ends up as ''.
		/// </summary>
		private static string SafeSql(string value)
		{
			return value==null?null:value.Replace("'","''");
		}
		/// <summary>
		/// Fills every drop-down on the page, each followed by a placeholder item at index 0, so on
		/// first load every list starts at the placeholder until BindData selects stored values.
		/// </summary>
		private void BindDrop()
		{
			//证件类型
			this.IdTypeDropDown.DataSource=new Comm().GetList("select zjlx,zjlxm from dm_zjlxm order by zjlxm");
			// DataTextField is the column shown to the user and DataValueField is the code that
			// gets saved; here zjlx is shown and zjlxm is stored.
			this.IdTypeDropDown.DataTextField="zjlx";
			this.IdTypeDropDown.DataValueField="zjlxm";
			this.IdTypeDropDown.DataBind();
			// The placeholder is inserted after DataBind because DataBind replaces the item list
			// and would discard an item added earlier. Its empty value is what gets saved when
			// nothing is chosen.
			this.IdTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			//民族
			this.EthnicityDropDown.DataSource=new Comm().GetList("select mz,mzm from dm_mz order by mzm");
			this.EthnicityDropDown.DataTextField="mz";
			this.EthnicityDropDown.DataValueField="mzm";
			this.EthnicityDropDown.DataBind();
			this.EthnicityDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			//政治面貌
			this.PoliticalStatusDropDown.DataSource=new Comm().GetList("select zzmm,zzmmm from dm_zzmm order by zzmmm");
			this.PoliticalStatusDropDown.DataTextField="zzmm";
			this.PoliticalStatusDropDown.DataValueField="zzmmm";
			this.PoliticalStatusDropDown.DataBind();
			this.PoliticalStatusDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			//考生来源
			this.ExamSourceDropDown.DataSource=new Comm().GetList("select * from dm_ksly_bs");
			this.ExamSourceDropDown.DataTextField="ksly";
			this.ExamSourceDropDown.DataValueField="kslym";
			this.ExamSourceDropDown.DataBind();
			this.ExamSourceDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			// These run while ApplyCollegeDropDown still shows its placeholder, so the dependent
			// queries filter on the placeholder's empty value; BindData rebinds them once the
			// stored college and major are selected.
			BindYx();
			BindZy();
			BindYjfx();
			BindDs();
			//考试方式
			this.ExamMethodDropDown.DataSource=new Comm().GetList("select * from dm_ksfs_bs").Tables[0].DefaultView;
			this.ExamMethodDropDown.DataTextField="dmmc";
			this.ExamMethodDropDown.DataValueField="dm";
			this.ExamMethodDropDown.DataBind();
			this.ExamMethodDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			//报考类别
			this.ApplyCategoryDropDown.DataSource=new Comm().GetList("select * from dm_bklbm_bs").Tables[0].DefaultView;
			this.ApplyCategoryDropDown.DataTextField="bklb";
			this.ApplyCategoryDropDown.DataValueField="bklbm";
			this.ApplyCategoryDropDown.DataBind();
			this.ApplyCategoryDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			//专项计划
            this.PlanDropDown.DataSource = new Comm().GetList("select * from dm_zxjh").Tables[0].DefaultView;
			this.PlanDropDown.DataTextField="zxjh";
			this.PlanDropDown.DataValueField="zxjhm";
			this.PlanDropDown.DataBind();
			// For the plan list the placeholder reads 无 rather than a prompt, so leaving it
			// selected is a valid choice that saves an empty zxjh.
			this.PlanDropDown.Items.Insert(0,new ListItem("无",""));
			//获本科学历形式
			this.EducationTypeDropDown.DataSource=new Comm().GetList("select * from dm_bkxxxs_bs");
			this.EducationTypeDropDown.DataTextField="dmmc";
			this.EducationTypeDropDown.DataValueField="dm";
			this.EducationTypeDropDown.DataBind();
			this.EducationTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			//最后学历
			this.EducationLevelDropDown.DataSource=new Comm().GetList("select * from dm_zhxl_bs");
			this.EducationLevelDropDown.DataTextField="xl";
			this.EducationLevelDropDown.DataValueField="xlm";
			this.EducationLevelDropDown.DataBind();
			this.EducationLevelDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			//录取类别
			this.AdmissionCategoryDropDown.DataSource=new Comm().GetList("select * from dm_bklbm_bs").Tables[0].DefaultView;
			this.AdmissionCategoryDropDown.DataValueField="bklbm";
			this.AdmissionCategoryDropDown.DataTextField="bklb";
			this.AdmissionCategoryDropDown.DataBind();
			this.AdmissionCategoryDropDown.Items.Insert(0,new ListItem("请选择",""));
			//奖学金类别
			this.ScholarshipDropDown.DataSource=new Comm().GetList("select lbmc,lbdm from zs_bs_jxjlb order by px").Tables[0].DefaultView;
			this.ScholarshipDropDown.DataValueField="lbdm";
			this.ScholarshipDropDown.DataTextField="lbmc";
			this.ScholarshipDropDown.DataBind();
			// Unlike the other placeholders, this one carries the value 00, so an unchosen
			// scholarship is saved as jxjlb='00' rather than an empty string.
			this.ScholarshipDropDown.Items.Insert(0,new ListItem("请选择","00"));
			// BindLqDs runs before AdmissionMajorDropDown has any items, so its subquery filters
			// on an empty college and major; the tutor list is rebuilt in BindData or when the
			// admission college or major changes.
			BindLqYx();
			BindLqDs();
			
		}
		/// <summary>
		/// 报考院校
		/// </summary>
		private void BindYx()
		{
			// Lists every row of zs_bs_yxsh ordered by yxsh, showing yxmc and storing yxsh.
			this.ApplyCollegeDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
			this.ApplyCollegeDropDown.DataTextField="yxmc";
			this.ApplyCollegeDropDown.DataValueField="yxsh";
			this.ApplyCollegeDropDown.DataBind();
			this.ApplyCollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// 报考专业
		/// </summary>
		private void BindZy()
		{
			// Majors are limited to the college currently selected in ApplyCollegeDropDown, so
			// this must be called again whenever that selection changes, or the list keeps the
			// previous college's majors.
			this.ApplyMajorDropDown.DataSource=new Comm().GetList("select * from zs_bs_zydm where yxsh='"+SafeSql(this.ApplyCollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			this.ApplyMajorDropDown.DataTextField="zymc";
			this.ApplyMajorDropDown.DataValueField="zydm";
			this.ApplyMajorDropDown.DataBind();
			this.ApplyMajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// 绑定院校
		/// </summary>
		private void BindLqYx()
		{
			this.AdmissionCollegeDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
			this.AdmissionCollegeDropDown.DataTextField="yxmc";
			this.AdmissionCollegeDropDown.DataValueField="yxsh";
			this.AdmissionCollegeDropDown.DataBind();
			this.AdmissionCollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// 绑定专业
		/// </summary>
		private void BindLqZy()
		{
			// Same as BindZy but keyed on the admission college; the result feeds
			// AdmissionMajorDropDown, which BindLqDs in turn reads.
			this.AdmissionMajorDropDown.DataSource=new Comm().GetList("select * from zs_bs_zydm where yxsh='"+SafeSql(this.AdmissionCollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			this.AdmissionMajorDropDown.DataTextField="zymc";
			this.AdmissionMajorDropDown.DataValueField="zydm";
			this.AdmissionMajorDropDown.DataBind();
			this.AdmissionMajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// 研究方向
		/// </summary>
		private void BindYjfx()
		{
			// A direction is listed only if it belongs to the selected college and major and its
			// yjfxm also appears as yjfxdm in zs_bs_kmcj for that college, major and the selected
			// tutor dsbh. So all three selections must be current before this runs.
			string strSql="select * from zs_bs_yjfx where yxsh='"+SafeSql(this.ApplyCollegeDropDown.SelectedValue)
				+ "' and zydm='"+SafeSql(this.ApplyMajorDropDown.SelectedValue)+"' and yjfxm in(";
			strSql+="select distinct yjfxdm from zs_bs_kmcj where yxsh='"+SafeSql(this.ApplyCollegeDropDown.SelectedValue)
				+ "' and zydm='"+SafeSql(this.ApplyMajorDropDown.SelectedValue)+"' and dsbh='"+SafeSql(this.TutorDropDown.SelectedValue)+"')";
			this.ResearchDirectionDropDown.DataSource=new Comm().GetList(strSql).Tables[0].DefaultView;
			this.ResearchDirectionDropDown.DataTextField="yjfxmc";
			this.ResearchDirectionDropDown.DataValueField="yjfxm";
			this.ResearchDirectionDropDown.DataBind();
			this.ResearchDirectionDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// 导师
		/// </summary>
		private void BindDs()
		{
			// DISTINCT over dsxm and dsbh keeps one entry per tutor even when zs_bs_kmcj holds
			// several rows for the same tutor under the chosen college and major.
			string strSql="select distinct dsxm,dsbh from zs_bs_dsxx";
			strSql+=" where dsbh in";
			strSql+=" (select dsbh from zs_bs_kmcj where";
			strSql+=" yxsh='"+SafeSql(this.ApplyCollegeDropDown.SelectedValue)
				+ "' and zydm='"+SafeSql(this.ApplyMajorDropDown.SelectedValue)+"')";
			this.TutorDropDown.DataSource=new Comm().GetList(strSql).Tables[0].DefaultView;
			this.TutorDropDown.DataTextField="dsxm";
			this.TutorDropDown.DataValueField="dsbh";
			this.TutorDropDown.DataBind();
			this.TutorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// 绑定录取导师
		/// </summary>
		private void BindLqDs()
		{
			// Mirrors BindDs but reads the admission college and major, filling
			// AdmissionTutorDropDown.
			string strSql="select distinct dsxm,dsbh from zs_bs_dsxx";
			strSql+=" where dsbh in";
			strSql+=" (select dsbh from zs_bs_kmcj where";
			strSql+=" yxsh='"+SafeSql(this.AdmissionCollegeDropDown.SelectedValue)
				+ "' and zydm='"+SafeSql(this.AdmissionMajorDropDown.SelectedValue)+"')";
			this.AdmissionTutorDropDown.DataSource=new Comm().GetList(strSql).Tables[0].DefaultView;
			this.AdmissionTutorDropDown.DataTextField="dsxm";
			this.AdmissionTutorDropDown.DataValueField="dsbh";
			this.AdmissionTutorDropDown.DataBind();
			this.AdmissionTutorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// 绑定考生信息
		/// </summary>
		private void BindData()
		{
			// The candidate key comes straight from the query string; every later lookup and both
			// UPDATE statements reuse it, so the page edits whatever ksbh the link supplies.
			string iid=Request.QueryString["id"];
			string strSql="select * from zs_bbk where ksbh='"+SafeSql(iid)+"'";
			DataSet ds=new Comm().GetList(strSql);
			// With no matching zs_bbk row, nothing is filled and the controls keep the
			// placeholders and empty text set by BindDrop.
			if(ds.Tables[0].Rows.Count>0)
			{
				this.NameTextBox.Text=ds.Tables[0].Rows[0]["xm"].ToString();
				this.PinyinTextBox.Text=ds.Tables[0].Rows[0]["xmpy"].ToString();
				PageCtrl.SetDrpValue(this.IdTypeDropDown,ds.Tables[0].Rows[0]["zjlx"].ToString());
				this.IdNumberTextBox.Text=ds.Tables[0].Rows[0]["zjhm"].ToString();
				// csrq is read as text, parsed and shown as yyyy-MM-dd; a null csrq becomes an
				// empty string, which DateTime.Parse rejects with a FormatException.
				this.BirthDateEdit.Text=DateTime.Parse(ds.Tables[0].Rows[0]["csrq"].ToString()).ToString("yyyy-MM-dd");
				PageCtrl.SetDrpValue(this.EthnicityDropDown,ds.Tables[0].Rows[0]["mzm"].ToString());
				PageCtrl.SetDrpValue(this.GenderDropDown,ds.Tables[0].Rows[0]["xbm"].ToString());
				PageCtrl.SetDrpValue(this.HouseholdDropDown,ds.Tables[0].Rows[0]["hfm"].ToString());
				PageCtrl.SetDrpValue(this.PoliticalStatusDropDown,ds.Tables[0].Rows[0]["zzmmm"].ToString());
				PageCtrl.SetDrpValue(this.ServiceStatusDropDown,ds.Tables[0].Rows[0]["xyjrm"].ToString());
				// Only the code is stored in zs_bbk, so the display name is looked up in dm_jg by
				// that code, while the hidden-style code box receives the raw code that the save
				// writes back.
				this.BirthPlaceTextBox.Text=new Comm().ExecuteScalar("select dmmc from dm_jg where dm='"+SafeSql(ds.Tables[0].Rows[0]["csdm"].ToString())+"'").ToString();
				this.BirthPlaceCodeTextBox.Text=ds.Tables[0].Rows[0]["csdm"].ToString();
				this.NativePlaceTextBox.Text=new Comm().ExecuteScalar("select dmmc from dm_jg where dm='"+SafeSql(ds.Tables[0].Rows[0]["jgdm"].ToString())+"'").ToString();
				this.NativePlaceCodeTextBox.Text=ds.Tables[0].Rows[0]["jgdm"].ToString();
				this.HukouTextBox.Text=new Comm().ExecuteScalar("select dmmc from dm_jg where dm='"+SafeSql(ds.Tables[0].Rows[0]["hkszdm"].ToString())+"'").ToString();
				this.HukouCodeTextBox.Text=ds.Tables[0].Rows[0]["hkszdm"].ToString();
				this.FileLocationTextBox.Text=new Comm().ExecuteScalar("select dmmc from dm_jg where dm='"+SafeSql(ds.Tables[0].Rows[0]["daszdm"].ToString())+"'").ToString();
				this.FileLocationCodeTextBox.Text=ds.Tables[0].Rows[0]["daszdm"].ToString();
				this.FileUnitTextBox.Text=ds.Tables[0].Rows[0]["daszdw"].ToString();
				this.FileUnitAddressTextBox.Text=ds.Tables[0].Rows[0]["daszdwdz"].ToString();
				this.FileUnitPostalCodeTextBox.Text=ds.Tables[0].Rows[0]["daszdwyzbm"].ToString();
				PageCtrl.SetDrpValue(this.ExamSourceDropDown,ds.Tables[0].Rows[0]["kslym"].ToString());
				// The order here is required: select the college, rebind majors for it, select the
				// major, rebind tutors, select the tutor, then rebind directions. Each Bind method
				// reads the selection set just before it.
				PageCtrl.SetDrpValue(this.ApplyCollegeDropDown,ds.Tables[0].Rows[0]["bkyxsm"].ToString());
				BindZy();
				PageCtrl.SetDrpValue(this.ApplyMajorDropDown,ds.Tables[0].Rows[0]["bkzydm"].ToString());
				BindDs();
				PageCtrl.SetDrpValue(this.TutorDropDown,ds.Tables[0].Rows[0]["bkbdbh"].ToString());
				BindYjfx();
				PageCtrl.SetDrpValue(this.ResearchDirectionDropDown,ds.Tables[0].Rows[0]["bkyjfxm"].ToString());
				PageCtrl.SetDrpValue(this.ExamMethodDropDown,ds.Tables[0].Rows[0]["ksfsm"].ToString());
				PageCtrl.SetDrpValue(this.ApplyCategoryDropDown,ds.Tables[0].Rows[0]["bklbm"].ToString());
				PageCtrl.SetDrpValue(this.PlanDropDown,ds.Tables[0].Rows[0]["zxjh"].ToString());
				this.DegreeUnitTextBox.Text=ds.Tables[0].Rows[0]["dxwpdw"].ToString();
				this.BachelorUnitTextBox.Text=ds.Tables[0].Rows[0]["xsxwdw"].ToString();
				this.BachelorUnitCodeTextBox.Text=ds.Tables[0].Rows[0]["xsxwdwm"].ToString();
				this.BachelorMajorTextBox.Text=ds.Tables[0].Rows[0]["xsxwzymc"].ToString();
				this.BachelorMajorCodeTextBox.Text=ds.Tables[0].Rows[0]["xsxwzydm"].ToString();
				// Year-month columns are stored as yyyyMM and shown as yyyy年MM月, e.g. 200709
				// becomes 2007年09月. A blank value is skipped, but a non-blank value shorter than
				// six characters makes Substring throw.
				if(ds.Tables[0].Rows[0]["xsxwny"].ToString().Trim()!="")
					BachelorDateEdit.Text=ds.Tables[0].Rows[0]["xsxwny"].ToString().Substring(0,4)+"年"+ds.Tables[0].Rows[0]["xsxwny"].ToString().Substring(4,2)+"月";
				this.BachelorCertificateTextBox.Text=ds.Tables[0].Rows[0]["xsxwzsbh"].ToString();
				this.GraduateUnitTextBox.Text=ds.Tables[0].Rows[0]["bkbydwmc"].ToString();
				this.GraduateUnitCodeTextBox.Text=ds.Tables[0].Rows[0]["bkbydwm"].ToString();
				this.GraduateMajorTextBox.Text=ds.Tables[0].Rows[0]["bkbyzymc"].ToString();
				this.GraduateMajorCodeTextBox.Text=ds.Tables[0].Rows[0]["bkbyzydm"].ToString();
				if(ds.Tables[0].Rows[0]["bkbyny"].ToString().Trim()!="")
					GraduateDateEdit.Text=ds.Tables[0].Rows[0]["bkbyny"].ToString().Substring(0,4)+"年"+ds.Tables[0].Rows[0]["bkbyny"].ToString().Substring(4,2)+"月";
				this.GraduateCertificateTextBox.Text=ds.Tables[0].Rows[0]["bkbyzsbh"].ToString();
				PageCtrl.SetDrpValue(this.EducationTypeDropDown,ds.Tables[0].Rows[0]["bkxxxs"].ToString());
				this.MasterUnitTextBox.Text=ds.Tables[0].Rows[0]["ssxwdw"].ToString();
				this.MasterUnitCodeTextBox.Text=ds.Tables[0].Rows[0]["ssxwdwm"].ToString();
				this.MasterMajorTextBox.Text=ds.Tables[0].Rows[0]["ssxwzymc"].ToString();
				this.MasterMajorCodeTextBox.Text=ds.Tables[0].Rows[0]["ssxwzydm"].ToString();
				this.MasterGraduateMajorTextBox.Text=ds.Tables[0].Rows[0]["ssbyzymc"].ToString();
				this.MasterGraduateMajorCodeTextBox.Text=ds.Tables[0].Rows[0]["ssbyzydm"].ToString();
				this.MasterGraduateUnitTextBox.Text=ds.Tables[0].Rows[0]["ssbydw"].ToString();
				this.MasterGraduateUnitCodeTextBox.Text=ds.Tables[0].Rows[0]["ssbydwm"].ToString();
				this.MasterCertificateTextBox.Text=ds.Tables[0].Rows[0]["ssxwzsbh"].ToString();
				if(ds.Tables[0].Rows[0]["ssxwny"].ToString().Trim()!="")
					this.MasterDateEdit.Text=ds.Tables[0].Rows[0]["ssxwny"].ToString().Substring(0,4)+"年"+ds.Tables[0].Rows[0]["ssxwny"].ToString().Substring(4,2)+"月";
				if(ds.Tables[0].Rows[0]["ssbyny"].ToString().Trim()!="")
					this.MasterGraduateDateEdit.Text=ds.Tables[0].Rows[0]["ssbyny"].ToString().Substring(0,4)+"年"+ds.Tables[0].Rows[0]["ssbyny"].ToString().Substring(4,2)+"月";
				this.MasterGraduateCertificateTextBox.Text=ds.Tables[0].Rows[0]["ssbyzsbh"].ToString();
				// The degree name comes from dm_xwlx_bs by the xwm code and is passed through
				// Tools.IsNull, while DegreeCodeTextBox keeps the code itself.
				this.DegreeTextBox.Text=Tools.IsNull(new Comm().ExecuteScalar("select dmmc from dm_xwlx_bs where dm='"+SafeSql(ds.Tables[0].Rows[0]["xwm"].ToString())+"'").ToString(),"").ToString();
				this.DegreeCodeTextBox.Text=ds.Tables[0].Rows[0]["xwm"].ToString();
				PageCtrl.SetDrpValue(this.EducationLevelDropDown,ds.Tables[0].Rows[0]["xlm"].ToString());
				this.RegistrationNumberTextBox.Text=ds.Tables[0].Rows[0]["zcxh"].ToString();
				this.AddressTextBox.Text=ds.Tables[0].Rows[0]["txdz"].ToString();
				this.PostalCodeTextBox.Text=ds.Tables[0].Rows[0]["yzbm"].ToString();
				this.PhoneTextBox.Text=ds.Tables[0].Rows[0]["lxdh"].ToString();
				this.MobileTextBox.Text=ds.Tables[0].Rows[0]["yddh"].ToString();
				// Admission data lives in a separate table; when zs_bs_lqb has no row for this
				// ksbh, the admission controls stay at their placeholders.
				string strSql1="select * from zs_bs_lqb where ksbh='"+SafeSql(iid)+"'";
				DataSet ds1=new Comm().GetList(strSql1);
				if(ds1.Tables[0].Rows.Count>0)
				{
					PageCtrl.SetDrpValue(this.AdmissionCategoryDropDown,ds1.Tables[0].Rows[0]["lqlbm"].ToString());
					PageCtrl.SetDrpValue(this.AdmissionCollegeDropDown,ds1.Tables[0].Rows[0]["yxsm"].ToString());
					// As with the apply chain, majors must be rebound for the stored college
					// before the major can be selected, and tutors rebound for that major before
					// the tutor can be selected.
					BindLqZy();
					PageCtrl.SetDrpValue(this.AdmissionMajorDropDown,ds1.Tables[0].Rows[0]["zydm"].ToString());
					BindLqDs();
					PageCtrl.SetDrpValue(this.AdmissionTutorDropDown,ds1.Tables[0].Rows[0]["dsbh"].ToString());
					PageCtrl.SetDrpValue(this.ScholarshipDropDown,ds1.Tables[0].Rows[0]["jxjlb"].ToString());
				}
			}
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the click, selection-changed and Load handlers during Init,
		/// before base.OnInit, so Page_Load and the handlers are wired before the page's later
		/// events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 
		/// 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ApplyCollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpbkyx_SelectedIndexChanged);
			this.ApplyMajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpbkzy_SelectedIndexChanged);
			this.TutorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpds_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.AdmissionCollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drplqyx_SelectedIndexChanged);
			this.AdmissionMajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drplqzy_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Leaves for GraduateAdmissionPage.aspx without writing anything, so unsaved edits on this
		/// page are dropped.
		/// </summary>
		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("GraduateAdmissionPage.aspx");
		}

		/// <summary>
		/// Saves the form with two statements: one UPDATE of zs_bbk for the candidate fields and
		/// one UPDATE of zs_bs_lqb for the admission fields, both keyed by the id query-string
		/// value.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSql="";
			// For the apply college, major, tutor and direction, both the code (SelectedValue) and
			// the shown name (SelectedItem.Text) are saved, so each name column matches the list
			// text at save time. The fixed text here ends with a comma because the year-month
			// assignments follow.
			strSql="update zs_bbk set xm='"+SafeSql(this.NameTextBox.Text)+"',xmpy='"+SafeSql(this.PinyinTextBox.Text)
				+"',xbm='"+SafeSql(this.GenderDropDown.SelectedValue)+"',"
				+"csrq='"+SafeSql(this.BirthDateEdit.Text)+"',zjlx='"+SafeSql(this.IdTypeDropDown.SelectedValue)+"',zjhm='"+SafeSql(this.IdNumberTextBox.Text)+"',"
				+"mzm='"+SafeSql(this.EthnicityDropDown.SelectedValue)+"',hfm='"+SafeSql(this.HouseholdDropDown.SelectedValue)+"',zzmmm='"+SafeSql(this.PoliticalStatusDropDown.SelectedValue)
				+"',xyjrm='"+SafeSql(this.ServiceStatusDropDown.SelectedValue)+"',kslym='"+SafeSql(this.ExamSourceDropDown.SelectedValue)+"',csdm='"+SafeSql(this.BirthPlaceCodeTextBox.Text)
				+"',jgdm='"+SafeSql(this.NativePlaceCodeTextBox.Text)+"',hkszdm='"+SafeSql(this.HukouCodeTextBox.Text)
				+"',daszdm='"+SafeSql(this.FileLocationCodeTextBox.Text)+"',daszdw='"+SafeSql(this.FileUnitTextBox.Text)
				+"',daszdwdz='"+SafeSql(this.FileUnitAddressTextBox.Text)+"',daszdwyzbm='"+SafeSql(this.FileUnitPostalCodeTextBox.Text)
				+"',bkyxsm='"+SafeSql(this.ApplyCollegeDropDown.SelectedValue)+"',bkyxsmc='"+SafeSql(this.ApplyCollegeDropDown.SelectedItem.Text)
				+"',bkzydm='"+SafeSql(this.ApplyMajorDropDown.SelectedValue)+"',bkzymc='"+SafeSql(this.ApplyMajorDropDown.SelectedItem.Text)
				+"',bkbdbh='"+SafeSql(this.TutorDropDown.SelectedValue)+"',bkbdxm='"+SafeSql(this.TutorDropDown.SelectedItem.Text)
				+"',bkyjfxm='"+SafeSql(this.ResearchDirectionDropDown.SelectedValue)+"',bkyjfxmc='"+SafeSql(this.ResearchDirectionDropDown.SelectedItem.Text)
				+"',ksfsm='"+SafeSql(this.ExamMethodDropDown.SelectedValue)+"',bklbm='"+SafeSql(this.ApplyCategoryDropDown.SelectedValue)
				+"',zxjh='"+SafeSql(this.PlanDropDown.SelectedValue)+"',dxwpdw='"+SafeSql(this.DegreeUnitTextBox.Text)
				+"',xsxwdw='"+SafeSql(this.BachelorUnitTextBox.Text)+"',xsxwdwm='"+SafeSql(this.BachelorUnitCodeTextBox.Text)
				+"',xsxwzymc='"+SafeSql(this.BachelorMajorTextBox.Text)+"',xsxwzydm='"+SafeSql(this.BachelorMajorCodeTextBox.Text)
				+"',"
				+"xsxwzsbh='"+SafeSql(Tools.StringToAlert(this.BachelorCertificateTextBox.Text.Trim()))+"',"
				+"bkbydwmc='"+SafeSql(this.GraduateUnitTextBox.Text.Trim())+"',bkbydwm='"+SafeSql(this.GraduateUnitCodeTextBox.Text.Trim())
				+"',bkbyzymc='"+SafeSql(this.GraduateMajorTextBox.Text)+"',bkbyzydm='"+SafeSql(this.GraduateMajorCodeTextBox.Text)
				+"',"
				+"bkbyzsbh='"+SafeSql(Tools.StringToAlert(this.GraduateCertificateTextBox.Text.Trim()))+"',"
				+"bkxxxs='"+SafeSql(this.EducationTypeDropDown.SelectedValue)+"',ssxwdw='"+SafeSql(this.MasterUnitTextBox.Text.Trim())
				+"',ssxwzydm='"+SafeSql(this.MasterMajorCodeTextBox.Text)+"',ssxwzymc='"+SafeSql(this.MasterMajorTextBox.Text)+"',"
				+"ssxwdwm='"+SafeSql(this.MasterUnitCodeTextBox.Text.Trim())+"',"
				+"ssxwzsbh='"+SafeSql(Tools.StringToAlert(this.MasterCertificateTextBox.Text))+"',ssbydw='"+SafeSql(this.MasterGraduateUnitTextBox.Text)+"',"
				+"ssbydwm='"+SafeSql(this.MasterGraduateUnitCodeTextBox.Text)+"',ssbyzydm='"+SafeSql(this.MasterGraduateMajorCodeTextBox.Text)
				+"',ssbyzymc='"+SafeSql(this.MasterGraduateMajorTextBox.Text)+"',ssbyzsbh='"+SafeSql(Tools.StringToAlert(this.MasterGraduateCertificateTextBox.Text.Trim()))+"',"
				+"xwm='"+SafeSql(this.DegreeCodeTextBox.Text)+"',xlm='"+SafeSql(this.EducationLevelDropDown.SelectedValue)+"',zcxh='"+SafeSql(Tools.StringToAlert(this.RegistrationNumberTextBox.Text.Trim()))
				+"',txdz='"+SafeSql(Tools.StringToAlert(this.AddressTextBox.Text))+"',"
				+"yzbm='"+SafeSql(Tools.StringToAlert(this.PostalCodeTextBox.Text))+"',lxdh='"+SafeSql(Tools.StringToAlert(this.PhoneTextBox.Text))+"',yddh='"+SafeSql(Tools.StringToAlert(this.MobileTextBox.Text))+"',";
			// These hold the yyyyMM forms of the four year-month pickers and stay empty when a
			// picker is blank, which saves an empty string to that column.
			string hsny="";
			string hsxwny="";
			string bknhy="";
			string hssxwny="";
			// The shown text gets 01 appended so it parses as the first day of that month and is
			// reformatted as yyyyMM; 2007年09月 becomes 2007年09月01 and then 200709, the inverse of
			// the display formatting in BindData.
			if(MasterGraduateDateEdit.Text!="")
				hsny=DateTime.Parse(this.MasterGraduateDateEdit.Text+"01").ToString("yyyyMM");
			if(this.BachelorDateEdit.Text!="")
				hsxwny=DateTime.Parse(this.BachelorDateEdit.Text+"01").ToString("yyyyMM");
			if(this.GraduateDateEdit.Text!="")
				bknhy=DateTime.Parse(this.GraduateDateEdit.Text+"01").ToString("yyyyMM");
			if(this.MasterDateEdit.Text!="")
				hssxwny=DateTime.Parse(this.MasterDateEdit.Text+"01").ToString("yyyyMM");
			// These values come only from ToString("yyyyMM") or are empty, so they hold digits
			// alone and are concatenated without SafeSql. The last assignment has no trailing
			// comma so the WHERE clause can follow.
			strSql+="ssbyny='"+hsny+"',";
			strSql+="xsxwny='"+hsxwny+"',";
			strSql+="bkbyny='"+bknhy+"',";
			strSql+="ssxwny='"+hssxwny+"'";
			// Only the row whose ksbh equals the id from the query string is changed; an id
			// matching no row updates nothing and raises no error here.
			strSql+=" where ksbh='"+SafeSql(Request.QueryString["id"])+"'";
			// The two statements run separately and are not wrapped in a transaction, so if the
			// second fails the zs_bbk changes are already kept.
			new Comm().ExecuteSql(strSql);
			//更新录取表
			new Comm().ExecuteSql("update zs_bs_lqb set yxsm='"+SafeSql(this.AdmissionCollegeDropDown.SelectedValue)
				+"',zydm='"+SafeSql(this.AdmissionMajorDropDown.SelectedValue)+"',dsbh='"+SafeSql(this.AdmissionTutorDropDown.SelectedValue)
				+"',lqlbm='"+SafeSql(this.AdmissionCategoryDropDown.SelectedValue)+"',jxjlb='"+SafeSql(this.ScholarshipDropDown.SelectedValue)
				+"' where ksbh='"+SafeSql(Request.QueryString["id"].ToString())+"'");
			// The success message is shown only after both ExecuteSql calls return; an exception
			// in either skips it.
			PageCtrl.ShowMessage(this, "保存成功!");
		}

		/// <summary>
		/// Changing the apply college rebinds only the majors; the tutor and direction lists keep
		/// their current items until the major changes.
		/// </summary>
		private void drpbkyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}

		/// <summary>
		/// Tutors are rebound before directions because BindYjfx reads TutorDropDown, which after
		/// the rebind is back at its placeholder.
		/// </summary>
		private void drpbkzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDs();
			BindYjfx();
		}

		/// <summary>
		/// A new tutor changes which directions appear in zs_bs_kmcj, so only the direction list is
		/// rebuilt.
		/// </summary>
		private void drpds_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYjfx();
		}

		/// <summary>
		/// Majors are rebound first, so BindLqDs filters tutors on the new college and the freshly
		/// reset major selection.
		/// </summary>
		private void drplqyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindLqZy();
			BindLqDs();
		}

		/// <summary>
		/// The admission tutor list depends on both college and major, so it is rebuilt whenever
		/// the admission major changes.
		/// </summary>
		private void drplqzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindLqDs();
		}
	}
}
