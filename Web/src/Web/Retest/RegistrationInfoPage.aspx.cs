/*
 * Fills a large registration form for one record. On the first request it binds every drop-down
 * list to its code table, reads a page title and the year value nd, and, when the query string
 * carries a non-empty bmh, loads that record through TransferRecordService.GetDetails and copies
 * each field into its text box or list. BindDrop must run before the record is copied, because
 * PageCtrl.SetDrpValue can only choose among items already bound. The review major and review
 * direction lists depend on the selected review college and major, so Page_Load rebinds them after
 * setting each parent's value. Postbacks do nothing in this class.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Common;
using Admissions5.SystemFramework;
using Admissions5.Component;
using Component = Admissions5.Component;
namespace Web.Retest
{
	/// <summary>
	/// Page class whose work happens in Page_Load, which OnInit wires up through
	/// InitializeComponent.
	/// </summary>
	public class RegistrationInfoPage : System.Web.UI.Page 
	{
		#region Web 窗体设计器生成的变量
	
		protected System.Web.UI.WebControls.DropDownList ApplyMajorList;
		protected System.Web.UI.WebControls.TextBox NameBox;
		protected System.Web.UI.WebControls.TextBox PinyinBox;
		protected System.Web.UI.WebControls.DropDownList GenderList;
		protected System.Web.UI.WebControls.TextBox BirthDateBox;
		protected System.Web.UI.WebControls.DropDownList IdTypeList;
		protected System.Web.UI.WebControls.TextBox IdNumberBox;
		protected System.Web.UI.WebControls.DropDownList EthnicList;
		protected System.Web.UI.WebControls.DropDownList HouseholdTypeList;
		protected System.Web.UI.WebControls.DropDownList PoliticalStatusList;
		protected System.Web.UI.WebControls.DropDownList EducationList;
		protected System.Web.UI.WebControls.DropDownList DegreeList;
		protected System.Web.UI.WebControls.DropDownList EnrollmentTypeList;
		protected System.Web.UI.WebControls.DropDownList ExamSourceList;
		protected System.Web.UI.WebControls.DropDownList ExamMethodList;
		protected System.Web.UI.WebControls.DropDownList ApplicantCategoryList;
		protected System.Web.UI.WebControls.DropDownList GraduatingCollegeList;
		protected System.Web.UI.WebControls.TextBox GraduatingMajorBox;
		protected System.Web.UI.WebControls.TextBox GraduationDateBox;
		protected System.Web.UI.WebControls.TextBox EducationCertNoBox;
		protected System.Web.UI.WebControls.TextBox DegreeCertNoBox;
		protected System.Web.UI.WebControls.TextBox RegisteredAddressBox;
		protected System.Web.UI.WebControls.DropDownList BirthProvinceList;
		protected System.Web.UI.WebControls.TextBox BirthPlaceBox;
		protected System.Web.UI.WebControls.DropDownList drpdass;
		protected System.Web.UI.WebControls.TextBox ArchiveUnitBox;
		protected System.Web.UI.WebControls.TextBox ArchivePostcodeBox;
		protected System.Web.UI.WebControls.TextBox ArchiveAddressBox;
		protected System.Web.UI.WebControls.TextBox WorkUnitBox;
		protected System.Web.UI.WebControls.TextBox MailAddressBox;
		protected System.Web.UI.WebControls.TextBox PostcodeBox;
		protected System.Web.UI.WebControls.TextBox PhoneBox;
		protected System.Web.UI.WebControls.TextBox RewardPunishBox;
		protected System.Web.UI.WebControls.TextBox RemarksBox;
		protected System.Web.UI.WebControls.DropDownList ForeignLanguageExamList;
		protected System.Web.UI.WebControls.TextBox txtemail;
		protected System.Web.UI.WebControls.DropDownList PoliticsExamList;
		protected System.Web.UI.WebControls.TextBox RegNumberBox;
		protected System.Web.UI.WebControls.DropDownList ReportingUnitList;
		protected System.Web.UI.WebControls.DropDownList HukouCountyList;
		protected System.Web.UI.WebControls.DropDownList NativeCountyList;
		protected System.Web.UI.WebControls.DropDownList ApplyCollegeList;
		protected System.Web.UI.WebControls.TextBox PoliticsScoreBox;
		protected System.Web.UI.WebControls.TextBox ForeignScoreBox;
		protected System.Web.UI.WebControls.TextBox Subject1ScoreBox;
		protected System.Web.UI.WebControls.TextBox Subject2ScoreBox;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.TextBox AdditionalInfoBox;
		protected System.Web.UI.WebControls.DropDownList ReviewMajorList;
		protected System.Web.UI.WebControls.DropDownList ReviewDirectionList;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator23;
		protected System.Web.UI.WebControls.DropDownList ReviewCollegeList;
		protected System.Web.UI.WebControls.TextBox ExamineeNoBox;
		protected System.Web.UI.WebControls.DropDownList RegistrationSiteList;
		protected System.Web.UI.WebControls.Label ExamineeNoLabel;
		protected System.Web.UI.WebControls.TextBox Subject1NameBox;
		protected System.Web.UI.WebControls.TextBox Subject2NameBox;

		#endregion   
		/// <summary>
		/// Filled from the tjxtmc column of the first zs_ss_wstjsqcsb row; stays null when that
		/// table has no rows.
		/// </summary>
		protected string Title;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding and filling only on the first request keeps postbacks from rebinding the
			// lists, since DataBind replaces their items and the current selections with them.
			if(!Page.IsPostBack) 
			{
				BindDrop();
				// Two columns are read, but only tjxtmc is used.
				DataSet ds2 = new Component.Comm().GetList("select tjsm,tjxtmc from zs_ss_wstjsqcsb");
				if(ds2.Tables[0].Rows.Count>0)
					Title=ds2.Tables[0].Rows[0]["tjxtmc"].ToString();

				// nd scopes the review college and review major queries and is passed to
				// GetDetails together with bmh.
				string nd = Tools.IsDBNull(new Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
				// Without bmh in the query string the form keeps only the bound lists, each
				// showing its placeholder.
				if(Tools.IsNull(Request.QueryString["bmh"],"").ToString()!="")
				{
					zs_ss_tjxxbData model = new Component.TransferRecordService().GetDetails(nd,Tools.IsNull(Request.QueryString["bmh"],"").ToString());
					// The label and the text box show two different fields, tjksbh and ksbh.
					ExamineeNoLabel.Text=model.tjksbh;
					ExamineeNoBox.Text=model.ksbh;
					RegNumberBox.Text=model.bmh;
					// Each SetDrpValue call selects by value among the items BindDrop has already
					// bound.
					PageCtrl.SetDrpValue(RegistrationSiteList,model.bmddm);
					NameBox.Text=model.xm;
					PinyinBox.Text=model.xmpy;
					PageCtrl.SetDrpValue(IdTypeList,model.zjlx);
					IdNumberBox.Text=model.zjhm;
					BirthDateBox.Text=model.csrq;
					PageCtrl.SetDrpValue(EthnicList,model.mzm);
					PageCtrl.SetDrpValue(NativeCountyList,model.jgszdm);
					PageCtrl.SetDrpValue(GenderList,model.xbm);
					PageCtrl.SetDrpValue(HouseholdTypeList,model.hfm);
					PageCtrl.SetDrpValue(PoliticalStatusList,model.zzmmm);
					PageCtrl.SetDrpValue(HukouCountyList, model.hkszdm);
					RegisteredAddressBox.Text=model.hkszdxxdz;
					PageCtrl.SetDrpValue(BirthProvinceList, model.csdm);
					BirthPlaceBox.Text=model.csdxxdz;
					WorkUnitBox.Text=model.xxgzdw;
					MailAddressBox.Text=model.txdz;
					PostcodeBox.Text=model.yzbm;
					PhoneBox.Text=model.lxdh;
					txtemail.Text=model.dzxx;
					GraduationDateBox.Text=model.byny;
					PageCtrl.SetDrpValue(EducationList,model.xlm);
					EducationCertNoBox.Text=model.xlzsbh;
					PageCtrl.SetDrpValue(DegreeList,model.xwm);
					DegreeCertNoBox.Text=model.xwzsbh;
					PageCtrl.SetDrpValue(GraduatingCollegeList,model.bydwm);
					GraduatingMajorBox.Text=model.byzymc;
					PageCtrl.SetDrpValue(ExamSourceList,model.kslym);
					PageCtrl.SetDrpValue(ApplicantCategoryList,model.bklbm);
					PageCtrl.SetDrpValue(drpdass,model.daszdwssm);
					ArchiveUnitBox.Text=model.daszdw;
					ArchiveAddressBox.Text=model.daszdwdz;
					ArchivePostcodeBox.Text=model.daszdwyzbm;
					RewardPunishBox.Text=model.jlcf;
					RemarksBox.Text=model.byxx;
					PageCtrl.SetDrpValue(ApplyCollegeList,model.bkdwdm);
					PageCtrl.SetDrpValue(ApplyMajorList,model.bkzydm);
					PageCtrl.SetDrpValue(ExamMethodList,model.ksfsm);
					// The review college is set before the two dependent lists are rebuilt,
					// because their queries read ReviewCollegeList.SelectedValue.
					PageCtrl.SetDrpValue(ReviewCollegeList,model.tjyxsm);
					// Single quotes in nd and in the selected value are doubled before being put
					// into the SQL text, so a value such as a'b becomes a''b and stays inside the
					// quoted literal.
					ReviewMajorList.DataSource = new Component.Comm().GetList("select zymc,zydm from zs_ss_zydm where nd='"+nd.Replace("'","''")+"' and yxsh='"+ReviewCollegeList.SelectedValue.Replace("'","''")+"' order by zydm");
					ReviewMajorList.DataTextField="zymc";ReviewMajorList.DataValueField="zydm";
					ReviewMajorList.DataBind();
					// The placeholder is inserted after DataBind so that binding does not clear
					// it, and its empty value marks "nothing chosen".
					ReviewMajorList.Items.Insert(0,new ListItem("--请选择--",""));
					// The review major must be selected before the direction query, which filters
					// on ReviewMajorList.SelectedValue.
					PageCtrl.SetDrpValue(ReviewMajorList,model.tjzydm);
					// Directions are filtered by college and major only; unlike the major query,
					// this one has no nd condition.
					ReviewDirectionList.DataSource = new Component.Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+ReviewCollegeList.SelectedValue.Replace("'","''")+"' and zydm='"+ReviewMajorList.SelectedValue.Replace("'","''")+"'");
					ReviewDirectionList.DataTextField="yjfxmc";ReviewDirectionList.DataValueField="yjfxm";
					ReviewDirectionList.DataBind();
					ReviewDirectionList.Items.Insert(0,new ListItem("--请选择--",""));
					// Selecting the direction comes last because its list exists only after both
					// parents are set.
					PageCtrl.SetDrpValue(ReviewDirectionList,model.tjyjfx);
					PageCtrl.SetDrpValue(PoliticsExamList,model.zzllm);
					PageCtrl.SetDrpValue(ForeignLanguageExamList,model.wgym);
					Subject1NameBox.Text=model.ywk1mc;
					Subject2NameBox.Text=model.ywk2mc;
					// Scores are shown through ToString, so the boxes show the values exactly as
					// that call formats them.
					PoliticsScoreBox.Text=model.zzllcj.ToString();
					ForeignScoreBox.Text=model.wgycj.ToString();
					Subject1ScoreBox.Text=model.ywk1cj.ToString();
					Subject2ScoreBox.Text=model.ywk2cj.ToString();
					TotalScoreBox.Text=model.zcj.ToString();
					PageCtrl.SetDrpValue(EnrollmentTypeList,model.xyjrm);
					AdditionalInfoBox.Text=model.kzyxx;
					// The reporting unit list was bound from dm_gdyxdw in BindDrop, the same table
					// as the apply and graduating college lists.
					PageCtrl.SetDrpValue(ReportingUnitList,model.tjdwdm);
				}
			}
		}
		/// <summary>
		/// Each list follows the same four steps: set a query result as DataSource, name the text
		/// and value columns, call DataBind, then insert the placeholder at index 0.
		/// </summary>
		private void BindDrop()
		{
			// nd is read again here with the same query as in Page_Load, because BindDrop filters
			// the review college and review major lists by it.
			string nd = Tools.IsDBNull(new Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			// The text column joins code and name with a space, so code 01 with name A shows as
			// "01 A", while the value stays the bare code used by SetDrpValue.
			RegistrationSiteList.DataSource = new Component.Comm().GetList("select bmddm+' '+bmdmc bmdmc,bmddm from zs_dm_bmd order by bmddm");
			RegistrationSiteList.DataTextField="bmdmc";RegistrationSiteList.DataValueField="bmddm";
			RegistrationSiteList.DataBind();
			RegistrationSiteList.Items.Insert(0,new ListItem("--请选择--",""));
			ReportingUnitList.DataSource = new Component.Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			ReportingUnitList.DataTextField="yxmc";ReportingUnitList.DataValueField="yxdm";
			ReportingUnitList.DataBind();
			ReportingUnitList.Items.Insert(0,new ListItem("--请选择--",""));
			
			// At this point ReviewCollegeList has not been bound yet, so this first major list is
			// built from its current, pre-binding selection; Page_Load rebuilds the list after a
			// college is chosen.
			ReviewMajorList.DataSource = new Component.Comm().GetList("select zymc,zydm from zs_ss_zydm where nd='"+nd.Replace("'","''")+"' and yxsh='"+ReviewCollegeList.SelectedValue.Replace("'","''")+"' order by zydm");
			ReviewMajorList.DataTextField="zymc";ReviewMajorList.DataValueField="zydm";
			ReviewMajorList.DataBind();
			ReviewMajorList.Items.Insert(0,new ListItem("--请选择--",""));
			ApplyCollegeList.DataSource = new Component.Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			ApplyCollegeList.DataTextField="yxmc";ApplyCollegeList.DataValueField="yxdm";
			ApplyCollegeList.DataBind();
			ApplyCollegeList.Items.Insert(0,new ListItem("--请选择--",""));
			// nd is already a string, so the extra ToString changes nothing.
			ReviewCollegeList.DataSource = new Component.Comm().GetList("select yxmc,yxsh from zs_ss_yxsh where nd='"+nd.ToString().Replace("'","''")+"' order by yxsh");
			ReviewCollegeList.DataTextField="yxmc";ReviewCollegeList.DataValueField="yxsh";
			ReviewCollegeList.DataBind();
			ReviewCollegeList.Items.Insert(0,new ListItem("--请选择--",""));
			
			// Apply majors come from xk_xwzydm and do not depend on nd or on any other list.
			ApplyMajorList.DataSource = new Component.Comm().GetList("select jwzydm+' '+jwzymc jwzymc,jwzydm from xk_xwzydm order by jwzydm");
			ApplyMajorList.DataTextField="jwzymc";ApplyMajorList.DataValueField="jwzydm";
			ApplyMajorList.DataBind();
			ApplyMajorList.Items.Insert(0,new ListItem("--请选择--",""));
			// Like the review major list above, this direction list is built from the parents'
			// selections as they stand before a record is loaded.
			ReviewDirectionList.DataSource = new Component.Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+ReviewCollegeList.SelectedValue.Replace("'","''")+"' and zydm='"+ReviewMajorList.SelectedValue.Replace("'","''")+"'");
			ReviewDirectionList.DataTextField="yjfxmc";ReviewDirectionList.DataValueField="yjfxm";
			ReviewDirectionList.DataBind();
			ReviewDirectionList.Items.Insert(0,new ListItem("--请选择--",""));

			IdTypeList.DataSource = new Component.Comm().GetList("select zjlx,zjlxm from dm_zjlxm order by zjlxm");
			IdTypeList.DataTextField="zjlx";IdTypeList.DataValueField="zjlxm";
			IdTypeList.DataBind();
			IdTypeList.Items.Insert(0,new ListItem("--请选择--",""));
			EthnicList.DataSource = new Component.Comm().GetList("select mz,mzm from dm_mz order by mzm");
			EthnicList.DataTextField="mz";EthnicList.DataValueField="mzm";
			EthnicList.DataBind();
			EthnicList.Items.Insert(0,new ListItem("--请选择--",""));
			PoliticalStatusList.DataSource = new Component.Comm().GetList("select zzmm,zzmmm from dm_zzmm order by zzmmm");
			PoliticalStatusList.DataTextField="zzmm";PoliticalStatusList.DataValueField="zzmmm";
			PoliticalStatusList.DataBind();
			PoliticalStatusList.Items.Insert(0,new ListItem("--请选择--",""));
			EducationList.DataSource = new Component.Comm().GetList("select xl,xlm from dm_zhxl ");
			EducationList.DataTextField="xl";EducationList.DataValueField="xlm";
			EducationList.DataBind();
			EducationList.Items.Insert(0,new ListItem("--请选择--",""));
			// With select * the table must contain the xw and xwm columns named below, or DataBind
			// fails.
			DegreeList.DataSource = new Component.Comm().GetList("select * from dm_zhxw ");
			DegreeList.DataTextField="xw";DegreeList.DataValueField="xwm";
			DegreeList.DataBind();
			DegreeList.Items.Insert(0,new ListItem("--请选择--",""));
			// With select *, dm_ksly must provide the ksly and kslym columns named below.
			ExamSourceList.DataSource = new Component.Comm().GetList("select * from dm_ksly");
			ExamSourceList.DataTextField="ksly";ExamSourceList.DataValueField="kslym";
			ExamSourceList.DataBind();
			ExamSourceList.Items.Insert(0,new ListItem("--请选择--",""));
			// One code value is left out of the exam method options by the not in filter.
			ExamMethodList.DataSource = new Component.Comm().GetList("select * from dm_ksfs where ksfsm not in('22')");
			ExamMethodList.DataTextField="ksfs";ExamMethodList.DataValueField="ksfsm";
			ExamMethodList.DataBind();
			ExamMethodList.Items.Insert(0,new ListItem("--请选择--",""));
			// With select *, dm_bklbm must provide the bklb and bklbm columns named below.
			ApplicantCategoryList.DataSource = new Component.Comm().GetList("select * from dm_bklbm");
			ApplicantCategoryList.DataTextField="bklb";ApplicantCategoryList.DataValueField="bklbm";
			ApplicantCategoryList.DataBind();
			ApplicantCategoryList.Items.Insert(0,new ListItem("--请选择--",""));
			GraduatingCollegeList.DataSource = new Component.Comm().GetList("select yxmc,yxdm from dm_gdyxdw order by yxdm");
			GraduatingCollegeList.DataTextField="yxmc";GraduatingCollegeList.DataValueField="yxdm";
			GraduatingCollegeList.DataBind();
			GraduatingCollegeList.Items.Insert(0,new ListItem("--请选择--",""));
			GraduatingCollegeList.DataSource = new Component.Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			GraduatingCollegeList.DataTextField="yxmc";GraduatingCollegeList.DataValueField="yxdm";
			GraduatingCollegeList.DataBind();
			GraduatingCollegeList.Items.Insert(0,new ListItem("--请选择--",""));
			// distinct removes repeated county rows, and there is no order by, so the item order
			// is whatever the database returns; the same query feeds the next two lists.
			NativeCountyList.DataSource = new Component.Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
			NativeCountyList.DataTextField="qxmc";NativeCountyList.DataValueField="qxdm";
			NativeCountyList.DataBind();
			NativeCountyList.Items.Insert(0,new ListItem("--请选择--",""));
			HukouCountyList.DataSource = new Component.Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
			HukouCountyList.DataTextField="qxmc";HukouCountyList.DataValueField="qxdm";
			HukouCountyList.DataBind();
			HukouCountyList.Items.Insert(0,new ListItem("--请选择--",""));
			BirthProvinceList.DataSource = new Component.Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
			BirthProvinceList.DataTextField="qxmc";BirthProvinceList.DataValueField="qxdm";
			BirthProvinceList.DataBind();
			BirthProvinceList.Items.Insert(0,new ListItem("--请选择--",""));
			// The text starts with the code but the list is ordered by ssmc, so items do not
			// follow code order.
			drpdass.DataSource = new Component.Comm().GetList("select distinct ssdm+' '+ssmc ssmc,ssdm from zs_xzqh order by ssmc");
			drpdass.DataTextField="ssmc";drpdass.DataValueField="ssdm";
			drpdass.DataBind();
			drpdass.Items.Insert(0,new ListItem("--请选择--",""));
			
			// The first character of kskmdm divides zs_ss_tkkm: codes starting with 1 fill this
			// list, and codes starting with 2 fill the foreign language list below.
			PoliticsExamList.DataSource = new Component.Comm().GetList("select kskmmc,kskmdm from zs_ss_tkkm where left(kskmdm,1)='1' order by kskmdm");
			PoliticsExamList.DataTextField="kskmmc";PoliticsExamList.DataValueField="kskmdm";
			PoliticsExamList.DataBind();
			PoliticsExamList.Items.Insert(0,new ListItem("--请选择--",""));
			ForeignLanguageExamList.DataSource = new Component.Comm().GetList("select kskmmc,kskmdm from zs_ss_tkkm where left(kskmdm,1)='2' order by kskmdm");
			ForeignLanguageExamList.DataTextField="kskmmc";ForeignLanguageExamList.DataValueField="kskmdm";
			ForeignLanguageExamList.DataBind();
			ForeignLanguageExamList.Items.Insert(0,new ListItem("--请选择--",""));
			
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// page lifecycle raises Load.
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
