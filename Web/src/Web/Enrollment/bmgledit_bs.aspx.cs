/*
 * Edits one row of zs_bbk, picked by the "id" query-string value. On the first request, BindDrop
 * fills every drop-down from code tables, and then BindData reads the row and copies its columns
 * into the form. Imagebutton1 writes every field back with a single UPDATE keyed on the same id.
 * College, major, tutor and research direction form a cascade. Majors are filtered by college,
 * tutors by college and major, and directions by all three, so each list must be rebound only
 * after the lists above it have their final selection. Every SQL statement is built by string
 * concatenation, with text values quoted through SqlText.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Enrollment
{
	/// <summary>
	/// Code-behind for the edit page. All state lives in the server controls and their view state
	/// between requests; the class keeps no fields of its own beyond the control references.
	/// </summary>
	public class bmgledit_bs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.TextBox NameTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator11;
		protected System.Web.UI.WebControls.TextBox PinyinTextBox;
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
		protected System.Web.UI.WebControls.DropDownList ActiveServiceDropDown;
		/// <summary>
		/// Clicking this button runs Imagebutton1_Click, which is the only path that writes to
		/// zs_bbk.
		/// </summary>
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
		protected System.Web.UI.WebControls.TextBox FileCodeTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.TextBox FileLocationTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox FileUnitTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.TextBox FileUnitAddressTextBox;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.TextBox FileUnitPostcodeTextBox;
		protected System.Web.UI.WebControls.DropDownList UndergradCollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList UndergradMajorDropDown;
		protected System.Web.UI.WebControls.DropDownList TutorDropDown;
		protected System.Web.UI.WebControls.DropDownList ResearchDirectionDropDown;
		protected System.Web.UI.WebControls.DropDownList AdmissionTypeDropDown;
		protected System.Web.UI.WebControls.DropDownList ExamMethodDropDown;
		protected System.Web.UI.WebControls.DropDownList SpecialPlanDropDown;
		protected System.Web.UI.WebControls.TextBox DegreeUnitTextBox;
		protected System.Web.UI.WebControls.TextBox UndergradDegreeUnitCodeTextBox;
		protected System.Web.UI.WebControls.TextBox UndergradDegreeUnitTextBox;
		protected System.Web.UI.WebControls.TextBox UndergradMajorCodeTextBox;
		protected System.Web.UI.WebControls.TextBox UndergradMajorTextBox;
		/// <summary>
		/// The four WebDateTimeEdit year-month editors are filled by BindData as text holding the
		/// year, the 年 character, the month and the 月 character. Imagebutton1_Click parses that
		/// text back into six digits.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit UndergradDegreeDate;
		protected System.Web.UI.WebControls.TextBox UndergradCertNumberTextBox;
		protected System.Web.UI.WebControls.TextBox UndergradGradUnitCodeTextBox;
		protected System.Web.UI.WebControls.TextBox UndergradGradUnitTextBox;
		protected System.Web.UI.WebControls.TextBox UndergradGradMajorCodeTextBox;
		protected System.Web.UI.WebControls.TextBox UndergradGradMajorTextBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit UndergradGradDate;
		protected System.Web.UI.WebControls.TextBox UndergradGradCertTextBox;
		protected System.Web.UI.WebControls.DropDownList UndergradEducationTypeDropDown;
		protected System.Web.UI.WebControls.TextBox MasterDegreeUnitCodeTextBox;
		protected System.Web.UI.WebControls.TextBox MasterDegreeUnitTextBox;
		protected System.Web.UI.WebControls.TextBox MasterMajorCodeTextBox;
		protected System.Web.UI.WebControls.TextBox MasterMajorTextBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit MasterDegreeDate;
		protected System.Web.UI.WebControls.TextBox MasterCertNumberTextBox;
		protected System.Web.UI.WebControls.TextBox MasterGradUnitCodeTextBox;
		protected System.Web.UI.WebControls.TextBox MasterGradUnitTextBox;
		protected System.Web.UI.WebControls.TextBox MasterGradMajorCodeTextBox;
		protected System.Web.UI.WebControls.TextBox MasterGradMajorTextBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit MasterGradDate;
		protected System.Web.UI.WebControls.TextBox MasterGradCertTextBox;
		protected System.Web.UI.WebControls.TextBox DegreeCodeTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox DegreeTextBox;
		protected System.Web.UI.WebControls.DropDownList EducationLevelDropDown;
		protected System.Web.UI.WebControls.TextBox RegistrationNumberTextBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateEdit;
		protected System.Web.UI.WebControls.TextBox AddressTextBox;
		protected System.Web.UI.WebControls.TextBox PostcodeTextBox;
		protected System.Web.UI.WebControls.TextBox PhoneTextBox;
		protected System.Web.UI.WebControls.TextBox MobileTextBox;
		/// <summary>
		/// Wired to cmdSaveExi_Click, which leaves the page without saving.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;

		#region 页面加载
		/// <summary>
		/// Binding runs only on the first request. On a postback the controls restore their items
		/// and the user's values from view state, and the click and change handlers run after Load.
		/// Rebinding here would overwrite the posted edits before the save handler reads them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{	
				// BindDrop must come first, because BindData selects stored codes in these lists
				// and a code can only be matched once the list holds its items.
				BindDrop();
				BindData();
			}
		}
		#endregion

		#region 绑定下拉菜单数据
		/// <summary>
		/// Every list is bound from a code table with one column as display text and another as
		/// value. A placeholder with an empty value is then inserted at index 0, so a stored empty
		/// code and a list the user never touched both map to that first item.
		/// </summary>
		private void BindDrop()
		{
			IdTypeDropDown.DataSource = new Comm().GetList("select zjlx,zjlxm from dm_zjlxm order by zjlxm");
			IdTypeDropDown.DataTextField="zjlx";
			IdTypeDropDown.DataValueField="zjlxm";
			IdTypeDropDown.DataBind();
			// The placeholder is inserted after DataBind because DataBind replaces the whole item
			// collection; inserted before it, the placeholder would be lost.
			IdTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			EthnicityDropDown.DataSource = new Comm().GetList("select mz,mzm from dm_mz order by mzm");
			EthnicityDropDown.DataTextField="mz";
			EthnicityDropDown.DataValueField="mzm";
			EthnicityDropDown.DataBind();
			EthnicityDropDown.Items.Insert(0,new ListItem("--请选择--",""));	
			PoliticalStatusDropDown.DataSource = new Comm().GetList("select zzmm,zzmmm from dm_zzmm order by zzmmm");
			PoliticalStatusDropDown.DataTextField="zzmm";
			PoliticalStatusDropDown.DataValueField="zzmmm";
			PoliticalStatusDropDown.DataBind();
			PoliticalStatusDropDown.Items.Insert(0,new ListItem("--请选择--",""));	
			// The query selects every column, so the table must have ksly and kslym columns or
			// DataBind fails on the missing field names.
			ExamSourceDropDown.DataSource = new Comm().GetList("select * from dm_ksly_bs");
			ExamSourceDropDown.DataTextField="ksly";
			ExamSourceDropDown.DataValueField="kslym";
			ExamSourceDropDown.DataBind();
			ExamSourceDropDown.Items.Insert(0,new ListItem("--请选择--",""));	
			// At this point no stored value has been applied to the college list, so BindZy,
			// BindYjfx and BindDs filter on the placeholder's empty code. They only get real items
			// when BindData or a change handler rebinds them after a selection.
			BindYx();
			BindZy();
			BindYjfx();
			BindDs();
			// Binding to the first table's DefaultView and binding to the DataSet itself, as in
			// the lists above, give the same items: a DataSet bound without a DataMember supplies
			// its first table.
			ExamMethodDropDown.DataSource = new Comm().GetList("select * from dm_ksfs_bs").Tables[0].DefaultView;
			ExamMethodDropDown.DataTextField="dmmc";
			ExamMethodDropDown.DataValueField="dm";
			ExamMethodDropDown.DataBind();
			ExamMethodDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			AdmissionTypeDropDown.DataSource = new Comm().GetList("select * from dm_bklbm_bs").Tables[0].DefaultView;
			AdmissionTypeDropDown.DataTextField="bklb";
			AdmissionTypeDropDown.DataValueField="bklbm";
			AdmissionTypeDropDown.DataBind();
			AdmissionTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			SpecialPlanDropDown.DataSource = new Comm().GetList("select * from dm_zxjh").Tables[0].DefaultView;
			SpecialPlanDropDown.DataTextField="zxjh";
			SpecialPlanDropDown.DataValueField="zxjhm";
			SpecialPlanDropDown.DataBind();
			// Same pattern as the other lists, but with a different placeholder label. Choosing no
			// special plan still saves an empty zxjh.
			SpecialPlanDropDown.Items.Insert(0,new ListItem("无",""));
			UndergradEducationTypeDropDown.DataSource = new Comm().GetList("select * from dm_bkxxxs_bs");
			UndergradEducationTypeDropDown.DataTextField="dmmc";
			UndergradEducationTypeDropDown.DataValueField="dm";
			UndergradEducationTypeDropDown.DataBind();
			UndergradEducationTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			EducationLevelDropDown.DataSource = new Comm().GetList("select * from dm_zhxl_bs");
			EducationLevelDropDown.DataTextField="xl";
			EducationLevelDropDown.DataValueField="xlm";
			EducationLevelDropDown.DataBind();
			EducationLevelDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		#region 绑定院系
		/// <summary>
		/// Loads the full college list ordered by yxsh. It has no dependency on other selections,
		/// so it is bound before the rest of the cascade.
		/// </summary>
		private void BindYx()
		{
			UndergradCollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
			UndergradCollegeDropDown.DataTextField="yxmc";
			UndergradCollegeDropDown.DataValueField="yxsh";
			UndergradCollegeDropDown.DataBind();
			UndergradCollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region 绑定专业
		private void BindZy()
		{
			// Majors are limited to the currently selected college. Callers must set
			// UndergradCollegeDropDown first; otherwise the list reflects the old or placeholder
			// college.
			UndergradMajorDropDown.DataSource = new Comm().GetList("select * from zs_bs_zydm where yxsh='"+SqlText(UndergradCollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			UndergradMajorDropDown.DataTextField="zymc";
			UndergradMajorDropDown.DataValueField="zydm";
			UndergradMajorDropDown.DataBind();
			UndergradMajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region 绑定研究方向
		private void BindYjfx()
		{
			// Directions come from zs_bs_yjfx for the selected college and major. They are further
			// limited to those whose yjfxm appears as a yjfxdm in zs_bs_kmcj rows for the same
			// college, major and selected tutor dsbh. With the tutor left on the placeholder, the
			// subquery filters on an empty dsbh.
			string strInfo="select * from zs_bs_yjfx where yxsh='"+SqlText(UndergradCollegeDropDown.SelectedValue)+"' and zydm='"+SqlText(UndergradMajorDropDown.SelectedValue)+
				"' and yjfxm in("+
				"select distinct yjfxdm from zs_bs_kmcj where yxsh='"+SqlText(UndergradCollegeDropDown.SelectedValue)+
				"' and zydm='"+SqlText(UndergradMajorDropDown.SelectedValue)+"' and dsbh='"+SqlText(TutorDropDown.SelectedValue)+"')";
			ResearchDirectionDropDown.DataSource =new Comm().GetList(strInfo).Tables[0].DefaultView;
			ResearchDirectionDropDown.DataTextField="yjfxmc";
			ResearchDirectionDropDown.DataValueField="yjfxm";
			ResearchDirectionDropDown.DataBind();
			ResearchDirectionDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region 绑定导师
		/// <summary>
		/// Tutors are the zs_bs_dsxx rows whose dsbh occurs in zs_bs_kmcj for the selected college
		/// and major. DISTINCT collapses repeated name and number pairs into one item each.
		/// </summary>
		private void BindDs()
		{
			string strInfo="select distinct dsxm,dsbh from zs_bs_dsxx";
			strInfo+=" where dsbh in";
			strInfo+=" (select dsbh from zs_bs_kmcj where";
			strInfo+=" yxsh='"+SqlText(UndergradCollegeDropDown.SelectedValue)+"' and zydm='"+SqlText(UndergradMajorDropDown.SelectedValue)+"')";

			// The tutor list must be rebound before BindYjfx runs, because BindYjfx reads
			// TutorDropDown.SelectedValue.
			TutorDropDown.DataSource =new Comm().GetList(strInfo).Tables[0].DefaultView;
			TutorDropDown.DataTextField="dsxm";
			TutorDropDown.DataValueField="dsbh";
			TutorDropDown.DataBind();
			TutorDropDown.Items.Insert(0,new ListItem("--请选择--",""));	
		}
		#endregion

		#region 数据绑定
		/// <summary>
		/// Reads the row for the query-string id and copies each column into its control. A missing
		/// id passes through SqlText as an empty string. Only the first returned row is used. When
		/// no row matches, the form keeps the freshly bound lists and empty inputs.
		/// </summary>
		private void BindData()
		{
			string sqlStr;
			
			string strId=Request.QueryString["id"];   

			sqlStr="select * from zs_bbk where userid='"+SqlText(strId)+"'";

			DataSet ds=new Comm().GetList(sqlStr);
			// Every column access below indexes Rows[0], so this guard is what keeps an unknown id
			// from throwing.
			if(ds.Tables[0].Rows.Count>0)
			{
				NameTextBox.Text=ds.Tables[0].Rows[0]["xm"].ToString();
				PinyinTextBox.Text=ds.Tables[0].Rows[0]["xmpy"].ToString();
				// Drop-down values are applied through PageCtrl.SetDrpValue, given the list and
				// the stored code as a string; text boxes are assigned directly.
				PageCtrl.SetDrpValue(IdTypeDropDown,ds.Tables[0].Rows[0]["zjlx"].ToString());
				IdNumberTextBox.Text=ds.Tables[0].Rows[0]["zjhm"].ToString();
				// csrq must hold text that DateTime.Parse accepts, or loading the page throws. It
				// is shown reformatted as yyyy-MM-dd.
				BirthDateEdit.Text= DateTime.Parse(ds.Tables[0].Rows[0]["csrq"].ToString()).ToString("yyyy-MM-dd");
				PageCtrl.SetDrpValue(EthnicityDropDown,ds.Tables[0].Rows[0]["mzm"].ToString());
				
				PageCtrl.SetDrpValue(GenderDropDown,ds.Tables[0].Rows[0]["xbm"].ToString());
				
				PageCtrl.SetDrpValue(HouseholdDropDown,ds.Tables[0].Rows[0]["hfm"].ToString());
				
				PageCtrl.SetDrpValue(PoliticalStatusDropDown,ds.Tables[0].Rows[0]["zzmmm"].ToString());
				
				PageCtrl.SetDrpValue(ActiveServiceDropDown,ds.Tables[0].Rows[0]["xyjrm"].ToString());
				// Each place-type column stores a code. The name box gets dmmc looked up in dm_jg
				// by that code, and the paired code box gets the raw code. The same table serves
				// birth place, native place, hukou and file location.
				BirthPlaceTextBox.Text=new Comm().ExecuteScalar("select dmmc from dm_jg where dm='"+SqlText(ds.Tables[0].Rows[0]["csdm"].ToString())+"'").ToString();
				BirthPlaceCodeTextBox.Text=ds.Tables[0].Rows[0]["csdm"].ToString();
				NativePlaceTextBox.Text=new Comm().ExecuteScalar("select dmmc from dm_jg where dm='"+SqlText(ds.Tables[0].Rows[0]["jgdm"].ToString())+"'").ToString();
				NativePlaceCodeTextBox.Text=ds.Tables[0].Rows[0]["jgdm"].ToString();
				HukouTextBox.Text=new Comm().ExecuteScalar("select dmmc from dm_jg where dm='"+SqlText(ds.Tables[0].Rows[0]["hkszdm"].ToString())+"'").ToString();
				HukouCodeTextBox.Text=ds.Tables[0].Rows[0]["hkszdm"].ToString();
				FileLocationTextBox.Text=new Comm().ExecuteScalar("select dmmc from dm_jg where dm='"+SqlText(ds.Tables[0].Rows[0]["daszdm"].ToString())+"'").ToString();
				FileCodeTextBox.Text=ds.Tables[0].Rows[0]["daszdm"].ToString();
				FileUnitTextBox.Text=ds.Tables[0].Rows[0]["daszdw"].ToString();
				FileUnitAddressTextBox.Text=ds.Tables[0].Rows[0]["daszdwdz"].ToString();
				FileUnitPostcodeTextBox.Text=ds.Tables[0].Rows[0]["daszdwyzbm"].ToString();


				PageCtrl.SetDrpValue(ExamSourceDropDown,ds.Tables[0].Rows[0]["kslym"].ToString());
				
				// The cascade is restored strictly top-down: set the college, rebuild majors, then
				// set the major. Next comes rebuilding tutors, then setting the tutor, then
				// rebuilding directions and setting the direction. Each rebind reads the selection
				// made just before it, so changing this order would filter on a placeholder and
				// the stored code would have nothing to match.
				PageCtrl.SetDrpValue(UndergradCollegeDropDown,ds.Tables[0].Rows[0]["bkyxsm"].ToString());
				
				BindZy();
				
				
				PageCtrl.SetDrpValue(UndergradMajorDropDown,ds.Tables[0].Rows[0]["bkzydm"].ToString());
				
				BindDs();
				PageCtrl.SetDrpValue(TutorDropDown,ds.Tables[0].Rows[0]["bkbdbh"].ToString());
				
				BindYjfx();
				PageCtrl.SetDrpValue(ResearchDirectionDropDown,ds.Tables[0].Rows[0]["bkyjfxm"].ToString());
				
				PageCtrl.SetDrpValue(ExamMethodDropDown,ds.Tables[0].Rows[0]["ksfsm"].ToString());
				
				PageCtrl.SetDrpValue(AdmissionTypeDropDown,ds.Tables[0].Rows[0]["bklbm"].ToString());
				
				PageCtrl.SetDrpValue(SpecialPlanDropDown,ds.Tables[0].Rows[0]["zxjh"].ToString());
				
				DegreeUnitTextBox.Text=ds.Tables[0].Rows[0]["dxwpdw"].ToString();
				UndergradDegreeUnitTextBox.Text=ds.Tables[0].Rows[0]["xsxwdw"].ToString();
				UndergradDegreeUnitCodeTextBox.Text=ds.Tables[0].Rows[0]["xsxwdwm"].ToString();
				UndergradMajorTextBox.Text=ds.Tables[0].Rows[0]["xsxwzymc"].ToString();
				UndergradMajorCodeTextBox.Text=ds.Tables[0].Rows[0]["xsxwzydm"].ToString();
				
				// Year-month columns hold six characters, year first then month. The first four
				// characters and the next two are joined with the 年 and 月 characters. A non-empty
				// value shorter than six characters makes Substring throw.
				if(ds.Tables[0].Rows[0]["xsxwny"].ToString().Trim()!="")
					this.UndergradDegreeDate.Text=ds.Tables[0].Rows[0]["xsxwny"].ToString().Substring(0,4)+"年"+ds.Tables[0].Rows[0]["xsxwny"].ToString().Substring(4,2)+"月";
				UndergradCertNumberTextBox.Text=ds.Tables[0].Rows[0]["xsxwzsbh"].ToString();
				
				// The undergraduate graduation fields follow the same name-plus-code pairing as
				// the degree fields above, with bkbyny formatted like xsxwny.
				UndergradGradUnitTextBox.Text=ds.Tables[0].Rows[0]["bkbydwmc"].ToString();
				UndergradGradUnitCodeTextBox.Text=ds.Tables[0].Rows[0]["bkbydwm"].ToString();
				UndergradGradMajorTextBox.Text=ds.Tables[0].Rows[0]["bkbyzymc"].ToString();
				UndergradGradMajorCodeTextBox.Text=ds.Tables[0].Rows[0]["bkbyzydm"].ToString();
				
				if(ds.Tables[0].Rows[0]["bkbyny"].ToString().Trim()!="")
					this.UndergradGradDate.Text=ds.Tables[0].Rows[0]["bkbyny"].ToString().Substring(0,4)+"年"+ds.Tables[0].Rows[0]["bkbyny"].ToString().Substring(4,2)+"月";
				UndergradGradCertTextBox.Text=ds.Tables[0].Rows[0]["bkbyzsbh"].ToString();
				
				PageCtrl.SetDrpValue(UndergradEducationTypeDropDown,ds.Tables[0].Rows[0]["bkxxxs"].ToString());
				
				MasterDegreeUnitTextBox.Text=ds.Tables[0].Rows[0]["ssxwdw"].ToString();
				MasterDegreeUnitCodeTextBox.Text=ds.Tables[0].Rows[0]["ssxwdwm"].ToString();
				MasterMajorTextBox.Text=ds.Tables[0].Rows[0]["ssxwzymc"].ToString();
				MasterMajorCodeTextBox.Text=ds.Tables[0].Rows[0]["ssxwzydm"].ToString();
				MasterGradMajorTextBox.Text=ds.Tables[0].Rows[0]["ssbyzymc"].ToString();
				MasterGradMajorCodeTextBox.Text=ds.Tables[0].Rows[0]["ssbyzydm"].ToString();
				MasterGradUnitTextBox.Text=ds.Tables[0].Rows[0]["ssbydw"].ToString();
				MasterGradUnitCodeTextBox.Text=ds.Tables[0].Rows[0]["ssbydwm"].ToString();
				MasterCertNumberTextBox.Text=ds.Tables[0].Rows[0]["ssxwzsbh"].ToString();
				// ssxwny and ssbyny use the same six-character split as the undergraduate dates
				// and are skipped when blank.
				if(ds.Tables[0].Rows[0]["ssxwny"].ToString().Trim()!="")
					this.MasterDegreeDate.Text=ds.Tables[0].Rows[0]["ssxwny"].ToString().Substring(0,4)+"年"+ds.Tables[0].Rows[0]["ssxwny"].ToString().Substring(4,2)+"月";
				if(ds.Tables[0].Rows[0]["ssbyny"].ToString().Trim()!="")
					this.MasterGradDate.Text=ds.Tables[0].Rows[0]["ssbyny"].ToString().Substring(0,4)+"年"+ds.Tables[0].Rows[0]["ssbyny"].ToString().Substring(4,2)+"月";
				MasterGradCertTextBox.Text=ds.Tables[0].Rows[0]["ssbyzsbh"].ToString();
				// The degree name is looked up in dm_xwlx_bs by the xwm code, and the code itself
				// goes into DegreeCodeTextBox, which is what the save path writes back.
				DegreeTextBox.Text=Tools.IsNull(new Comm().ExecuteScalar("select dmmc from dm_xwlx_bs where dm='"+SqlText(ds.Tables[0].Rows[0]["xwm"].ToString())+"'").ToString(),"").ToString();
				DegreeCodeTextBox.Text=ds.Tables[0].Rows[0]["xwm"].ToString();
				PageCtrl.SetDrpValue(EducationLevelDropDown,ds.Tables[0].Rows[0]["xlm"].ToString());
				RegistrationNumberTextBox.Text=ds.Tables[0].Rows[0]["zcxh"].ToString();
				AddressTextBox.Text=ds.Tables[0].Rows[0]["txdz"].ToString();
				PostcodeTextBox.Text=ds.Tables[0].Rows[0]["yzbm"].ToString();;
				PhoneTextBox.Text=ds.Tables[0].Rows[0]["lxdh"].ToString();;
				MobileTextBox.Text=ds.Tables[0].Rows[0]["yddh"].ToString();;
			}
		}
		#endregion
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches every handler, Page_Load included, before base.OnInit
		/// continues, so the handlers are in place before the page raises Load or any postback
		/// events.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.UndergradCollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpbkyx_SelectedIndexChanged);
			this.UndergradMajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpbkzy_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.TutorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpds_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);

		}
		#endregion

		#region 页面保存

		/// <summary>
		/// Only redirects to bmgl_bs.aspx. Nothing on the form is written, so edits not saved with
		/// Imagebutton1 are discarded.
		/// </summary>
		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("bmgl_bs.aspx");
		}

		/// <summary>
		/// Builds one UPDATE that sets every editable column of the zs_bbk row for the query-string
		/// id, then runs it with ExecuteSql. For college, major, tutor and direction, both the
		/// selected code and its display text are stored, in bkyxsm and bkyxsmc and their siblings.
		/// This is why those lists must hold the correct items at save time.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{string sqlStr="";
			 sqlStr="update zs_bbk set xm='"+SqlText(this.NameTextBox.Text)+"',xmpy='"+SqlText(this.PinyinTextBox.Text)+"',xbm='"+SqlText(this.GenderDropDown.SelectedValue)+"',";
            sqlStr+="csrq='"+SqlText(this.BirthDateEdit.Text)+"',zjlx='"+SqlText(this.IdTypeDropDown.SelectedValue)+"',zjhm='"+SqlText(this.IdNumberTextBox.Text)+"',";
			sqlStr+="mzm='"+SqlText(this.EthnicityDropDown.SelectedValue)+"',hfm='"+SqlText(this.HouseholdDropDown.SelectedValue)+"',zzmmm='"+SqlText(this.PoliticalStatusDropDown.SelectedValue)+"',";
			sqlStr+="xyjrm='"+SqlText(this.ActiveServiceDropDown.SelectedValue)+"',kslym='"+SqlText(this.ExamSourceDropDown.SelectedValue)+"',csdm='"+SqlText(this.BirthPlaceCodeTextBox.Text)+"',";
			sqlStr+="jgdm='"+SqlText(this.NativePlaceCodeTextBox.Text)+"',hkszdm='"+SqlText(this.HukouCodeTextBox.Text)+"',daszdm='"+SqlText(this.FileCodeTextBox.Text)+"',daszdw='"+SqlText(this.FileUnitTextBox.Text)+"',";
			sqlStr+="daszdwdz='"+SqlText(this.FileUnitAddressTextBox.Text)+"',daszdwyzbm='"+SqlText(this.FileUnitPostcodeTextBox.Text)+"',bkyxsm='"+SqlText(this.UndergradCollegeDropDown.SelectedValue)+"',";
			sqlStr+="bkyxsmc='"+SqlText(this.UndergradCollegeDropDown.SelectedItem.Text)+"',bkzydm='"+SqlText(this.UndergradMajorDropDown.SelectedValue)+"',bkzymc='"+SqlText(this.UndergradMajorDropDown.SelectedItem.Text)+"',bkbdbh='"+SqlText(this.TutorDropDown.SelectedValue)+"',";
			sqlStr+="bkbdxm='"+SqlText(this.TutorDropDown.SelectedItem.Text)+"',bkyjfxm='"+SqlText(this.ResearchDirectionDropDown.SelectedValue)+"',";
			sqlStr+="bkyjfxmc='"+SqlText(this.ResearchDirectionDropDown.SelectedItem.Text)+"',";
			sqlStr+="ksfsm='"+SqlText(this.ExamMethodDropDown.SelectedValue)+"',bklbm='"+SqlText(this.AdmissionTypeDropDown.SelectedValue)+"',zxjh='"+SqlText(this.SpecialPlanDropDown.SelectedValue)+"',dxwpdw='"+SqlText(this.DegreeUnitTextBox.Text)+"',";
			sqlStr+="xsxwdw='"+SqlText(this.UndergradDegreeUnitTextBox.Text)+"',xsxwdwm='"+SqlText(this.UndergradDegreeUnitCodeTextBox.Text)+"',xsxwzymc='"+SqlText(this.UndergradMajorTextBox.Text)+"',xsxwzydm='"+SqlText(this.UndergradMajorCodeTextBox.Text)+"',";
			// Certificate numbers, the registration number, address, postcode and phone fields
			// pass through Tools.StringToAlert before quoting; the other text fields go through
			// SqlText alone. Some fields are trimmed and others are written as typed.
			sqlStr+="xsxwzsbh='"+SqlText(Tools.StringToAlert(this.UndergradCertNumberTextBox.Text.Trim()))+"',";
			sqlStr+="bkbydwmc='"+SqlText(this.UndergradGradUnitTextBox.Text.Trim())+"',bkbydwm='"+SqlText(this.UndergradGradUnitCodeTextBox.Text.Trim())+"',bkbyzymc='"+SqlText(this.UndergradGradMajorTextBox.Text)+"',bkbyzydm='"+SqlText(this.UndergradGradMajorCodeTextBox.Text)+"',";
			sqlStr+="bkbyzsbh='"+SqlText(Tools.StringToAlert(this.UndergradGradCertTextBox.Text.Trim()))+"',";
			sqlStr+="bkxxxs='"+SqlText(this.UndergradEducationTypeDropDown.SelectedValue)+"',ssxwdw='"+SqlText(this.MasterDegreeUnitTextBox.Text.Trim())+"',ssxwzydm='"+SqlText(this.MasterMajorCodeTextBox.Text)+"',ssxwzymc='"+SqlText(this.MasterMajorTextBox.Text)+"',";
			sqlStr+="ssxwdwm='"+SqlText(this.MasterDegreeUnitCodeTextBox.Text.Trim())+"',";
			sqlStr+="ssxwzsbh='"+SqlText(Tools.StringToAlert(this.MasterCertNumberTextBox.Text))+"',ssbydw='"+SqlText(this.MasterGradUnitTextBox.Text)+"',";
			sqlStr+="ssbydwm='"+SqlText(this.MasterGradUnitCodeTextBox.Text)+"',ssbyzydm='"+SqlText(this.MasterGradMajorCodeTextBox.Text)+"',ssbyzymc='"+SqlText(this.MasterGradMajorTextBox.Text)+"',ssbyzsbh='"+SqlText(Tools.StringToAlert(this.MasterGradCertTextBox.Text.Trim()))+"',";
			sqlStr+="xwm='"+SqlText(this.DegreeCodeTextBox.Text)+"',xlm='"+SqlText(this.EducationLevelDropDown.SelectedValue)+"',zcxh='"+SqlText(Tools.StringToAlert(this.RegistrationNumberTextBox.Text.Trim()))+"',txdz='"+SqlText(Tools.StringToAlert(this.AddressTextBox.Text))+"',";
			sqlStr+="yzbm='"+SqlText(Tools.StringToAlert(this.PostcodeTextBox.Text))+"',lxdh='"+SqlText(Tools.StringToAlert(this.PhoneTextBox.Text))+"',yddh='"+SqlText(Tools.StringToAlert(this.MobileTextBox.Text))+"',";
			// Each date editor's text has "01" appended so the year-month text reads as a full
			// date. DateTime.Parse turns it into a DateTime, and ToString("yyyyMM") turns it into
			// six digits, the shape BindData later splits. For the editor text YYYY年MM月, the saved
			// value is YYYYMM. An empty editor leaves its column as an empty string. Text
			// DateTime.Parse cannot read throws before any SQL runs.
			string ssbyny="";
			string xsxwny="";
			string bkbyny="";
			string xwhwny="";
			if(this.MasterGradDate.Text!="")
				 ssbyny=DateTime.Parse(this.MasterGradDate.Text+"01").ToString("yyyyMM");
			if(this.UndergradDegreeDate.Text!="")
				 xsxwny=DateTime.Parse(this.UndergradDegreeDate.Text+"01").ToString("yyyyMM");
			if(this.UndergradGradDate.Text!="")
				 bkbyny=DateTime.Parse(this.UndergradGradDate.Text+"01").ToString("yyyyMM");
			// MasterDegreeDate is stored in xwhwny, which is written to the ssxwny column below.
			if(this.MasterDegreeDate.Text!="")
				 xwhwny=DateTime.Parse(this.MasterDegreeDate.Text+"01").ToString("yyyyMM");
			// These four values skip SqlText: each is either empty or six digits produced by
			// ToString("yyyyMM"), so they cannot contain a quote.
			sqlStr+="ssbyny='"+ssbyny+"',";
			sqlStr+="xsxwny='"+xsxwny+"',";
			sqlStr+="bkbyny='"+bkbyny+"',";
			sqlStr+="ssxwny='"+xwhwny+"'";
			// The WHERE clause reads the same "id" as BindData. A postback goes to the page's own
			// URL with its query string, so the id read on load is still present here.
			sqlStr+=" where userid='"+SqlText(Request.QueryString["id"])+"'";
			new Comm().ExecuteSql(sqlStr);
			// The message is shown only after ExecuteSql returns; if the update throws, the user
			// never sees it.
			PageCtrl.ShowMessage(this,"保存成功!");			
				
		}

		/// <summary>
		/// Turns a value into the body of a single-quoted SQL literal. Null becomes an empty
		/// string, and each single quote is doubled so it stays inside the literal; for example,
		/// a'b becomes a''b. Callers add the surrounding quotes themselves.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
		#endregion

		#region 控制联动数据绑定
		/// <summary>
		/// A new college rebuilds only the majors. The tutor and direction lists keep their
		/// previous items until the major changes too.
		/// </summary>
		private void drpbkyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();		
		}

		/// <summary>
		/// Tutors are rebuilt before directions because BindYjfx filters on the tutor selection.
		/// After BindDs that selection is the new list's placeholder.
		/// </summary>
		private void drpbkzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDs();
			BindYjfx();
		}

		/// <summary>
		/// Directions depend on the chosen tutor, so a new tutor rebuilds only the direction list.
		/// </summary>
		private void drpds_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYjfx();
		}
		#endregion
	}
}
