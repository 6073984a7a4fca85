/*
 * Collects a retest application. On the first request BindDrop fills every drop-down from code
 * tables and fixes the submitting unit to the dwdm read from zs_dwxx, and Page_Load reads the page
 * title. Picking a college rebinds the majors through drptjyx_SelectedIndexChanged, and picking a
 * major rebinds the research directions through drptjzy_SelectedIndexChanged; both filter on the
 * current selections. Imagebutton1_Click turns away an examinee number already in zs_ss_tjxxb;
 * otherwise it copies every field into a zs_ss_tjxxbData record, saves it through
 * TransferRecordService, puts the number in Session["ksbh"] and moves to result.aspx.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Admissions5.SystemFramework;
namespace Web.Retest
{
	public class register : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DepartmentList;
		protected System.Web.UI.WebControls.DropDownList UndergraduateMajorList;
		protected System.Web.UI.WebControls.TextBox NameBox;
		protected System.Web.UI.WebControls.TextBox PinyinBox;
		protected System.Web.UI.WebControls.DropDownList GenderList;
		protected System.Web.UI.WebControls.TextBox BirthDateBox;
		protected System.Web.UI.WebControls.DropDownList IdTypeList;
		protected System.Web.UI.WebControls.TextBox IdNumberBox;
		protected System.Web.UI.WebControls.DropDownList EthnicityList;
		protected System.Web.UI.WebControls.DropDownList HouseholdTypeList;
		protected System.Web.UI.WebControls.DropDownList PoliticalStatusList;
		protected System.Web.UI.WebControls.DropDownList EducationList;
		protected System.Web.UI.WebControls.DropDownList DegreeList;
		protected System.Web.UI.WebControls.DropDownList ServiceTypeList;
		protected System.Web.UI.WebControls.DropDownList ExamSourceList;
		protected System.Web.UI.WebControls.DropDownList ExamMethodList;
		protected System.Web.UI.WebControls.DropDownList AdmissionCategoryList;
		protected System.Web.UI.WebControls.DropDownList GraduateCollegeList;
		protected System.Web.UI.WebControls.TextBox GraduateMajorBox;
		protected System.Web.UI.WebControls.TextBox GraduationDateBox;
		protected System.Web.UI.WebControls.TextBox EducationCertNoBox;
		protected System.Web.UI.WebControls.TextBox DegreeCertNoBox;
		protected System.Web.UI.WebControls.TextBox RegisteredAddressBox;
		protected System.Web.UI.WebControls.DropDownList BirthProvinceList;
		protected System.Web.UI.WebControls.TextBox BirthPlaceBox;
		/// <summary>
		/// Filled with ssdm codes from zs_xzqh in BindDrop; the selected value is saved as
		/// daszdwssm.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpdass;
		protected System.Web.UI.WebControls.TextBox ArchiveUnitBox;
		protected System.Web.UI.WebControls.TextBox ArchivePostcodeBox;
		protected System.Web.UI.WebControls.TextBox ArchiveAddressBox;
		protected System.Web.UI.WebControls.TextBox WorkUnitBox;
		protected System.Web.UI.WebControls.TextBox MailingAddressBox;
		protected System.Web.UI.WebControls.TextBox PostcodeBox;
		protected System.Web.UI.WebControls.TextBox PhoneBox;
		protected System.Web.UI.WebControls.TextBox RewardRecordBox;
		protected System.Web.UI.WebControls.TextBox RemarksBox;
		protected System.Web.UI.WebControls.DropDownList ForeignLanguageList;
		protected System.Web.UI.WebControls.TextBox txtemail;
		protected System.Web.UI.WebControls.DropDownList PoliticalTheoryList;
		protected System.Web.UI.WebControls.TextBox RegistrationNoBox;
		/// <summary>
		/// Bound to every college, then set to the dwdm from zs_dwxx and disabled, so the saved
		/// tjdwdm is always that preset value unless no item matches it.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList SubmitUnitList;
		protected System.Web.UI.WebControls.DropDownList HukouCityList;
		protected System.Web.UI.WebControls.DropDownList NativeCityList;
		protected System.Web.UI.WebControls.DropDownList UndergraduateCollegeList;
		protected System.Web.UI.WebControls.TextBox PoliticalTheoryScoreBox;
		protected System.Web.UI.WebControls.TextBox ForeignLanguageScoreBox;
		protected System.Web.UI.WebControls.TextBox Subject1ScoreBox;
		protected System.Web.UI.WebControls.TextBox Subject2ScoreBox;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.TextBox ExtraInfoBox;
		/// <summary>
		/// Its items depend on the year and on SubmitCollegeList; drptjyx_SelectedIndexChanged
		/// rebinds it whenever the college changes.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList SubmitMajorList;
		/// <summary>
		/// Its items depend on both the selected college and the selected major, and
		/// drptjzy_SelectedIndexChanged rebinds it.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList SubmitDirectionList;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator23;
		/// <summary>
		/// Its SelectedValue feeds the majors query, the directions query and the yxsh part of
		/// GetMaxKsbh, and it is saved as tjyxsm.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList SubmitCollegeList;
		/// <summary>
		/// The number typed here is checked against zs_ss_tjxxb before saving and is stored as both
		/// ksbh and tjksbh.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox ExamineeNoBox;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
	
	 
		 
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
		protected System.Web.UI.WebControls.Label SubmitExamineeNoLabel;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
		protected System.Web.UI.WebControls.TextBox Subject1NameBox;
		protected System.Web.UI.WebControls.TextBox Subject2NameBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator9;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
		/// <summary>
		/// Read by the page markup; it is set only on the first request, when zs_ss_wstjsqcsb has
		/// at least one row.
		/// </summary>
		protected string Title;
		private void Page_Load(object sender, System.EventArgs e)
		{
			 
		 
			// The lists are bound only on the first request; postbacks keep their items and
			// selections from view state, and binding again here would reset what the user picked.
			if (!this.IsPostBack)
			{
				 
			 
					BindDrop();
					DataSet ds = new Admissions5.Component.Comm().GetList("select tjsm,tjxtmc from zs_ss_wstjsqcsb");
					if(ds.Tables[0].Rows.Count>0)
						Title=ds.Tables[0].Rows[0]["tjxtmc"].ToString();
					
				
			}
			
		}
	  
		private void BindDrop()
		{
			// zsnd from zs_dwxx, or "" when it is DBNull; it limits the majors and colleges to
			// that year.
			string strNd = Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			// 编码点
			DepartmentList.DataSource = new Admissions5.Component.Comm().GetList("select bmddm+' '+bmdmc bmdmc,bmddm from zs_dm_bmd order by bmddm");
			DepartmentList.DataTextField="bmdmc";
			DepartmentList.DataValueField="bmddm";
			DepartmentList.DataBind();
			// Every list gets a placeholder with the value "" at index 0, so a list left untouched
			// posts an empty string and the bound rows shift down by one.
			DepartmentList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 合作实施单位
			SubmitUnitList.DataSource = new Admissions5.Component.Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			SubmitUnitList.DataTextField="yxmc";
			SubmitUnitList.DataValueField="yxdm";
			SubmitUnitList.DataBind();
			SubmitUnitList.Items.Insert(0,new ListItem("--请选择--", ""));
			//合作实施单位只能是本单位
			string str = new Admissions5.Component.Comm().ExecuteScalar("select top 1 dwdm from zs_dwxx");
			// SetDrpValue selects the item whose value equals the unit code; disabling the list
			// keeps the user from picking another unit.
			Admissions5.SystemFramework.PageCtrl.SetDrpValue(SubmitUnitList,str);
			SubmitUnitList.Enabled=false;
			
			// 合作实施专业
			SubmitMajorList.DataSource = new Admissions5.Component.Comm().GetList("select zymc,zydm from zs_ss_zydm where nd='"+strNd.Replace("'","''")+"' and yxsh='"+SubmitCollegeList.SelectedValue.Replace("'","''")+"' order by zydm");
			SubmitMajorList.DataTextField="zymc";
			SubmitMajorList.DataValueField="zydm";
			SubmitMajorList.DataBind();
			SubmitMajorList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 本科毕业学校
			UndergraduateCollegeList.DataSource = new Admissions5.Component.Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			UndergraduateCollegeList.DataTextField="yxmc";
			UndergraduateCollegeList.DataValueField="yxdm";
			UndergraduateCollegeList.DataBind();
			UndergraduateCollegeList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 合作实施院系
 			SubmitCollegeList.DataSource = new Admissions5.Component.Comm().GetList("select yxmc,yxsh from zs_ss_yxsh where nd='"+strNd.ToString().Replace("'","''")+"' order by yxsh");
			SubmitCollegeList.DataTextField="yxmc";
			SubmitCollegeList.DataValueField="yxsh";
			SubmitCollegeList.DataBind();
 			SubmitCollegeList.Items.Insert(0,new ListItem("--请选择--", ""));
		
			// 本科毕业专业
			UndergraduateMajorList.DataSource = new Admissions5.Component.Comm().GetList("select jwzydm+' '+jwzymc jwzymc,jwzydm from xk_xwzydm order by jwzydm");//本科专业
			UndergraduateMajorList.DataTextField="jwzymc";
			UndergraduateMajorList.DataValueField="jwzydm";
			UndergraduateMajorList.DataBind();
			UndergraduateMajorList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 研究方向
			SubmitDirectionList.DataSource = new Admissions5.Component.Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+SubmitCollegeList.SelectedValue.Replace("'","''")+"' and zydm='"+SubmitMajorList.SelectedValue.Replace("'","''")+"'"); //研究方向
			SubmitDirectionList.DataTextField="yjfxmc";
			SubmitDirectionList.DataValueField="yjfxm";
			SubmitDirectionList.DataBind();
			SubmitDirectionList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 证件类型
			IdTypeList.DataSource = new Admissions5.Component.Comm().GetList("select zjlx,zjlxm from dm_zjlxm order by zjlxm");
			IdTypeList.DataTextField="zjlx";
			IdTypeList.DataValueField="zjlxm";
			IdTypeList.DataBind();
			IdTypeList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 民族
			EthnicityList.DataSource = new Admissions5.Component.Comm().GetList("select mz,mzm from dm_mz order by mzm");
			EthnicityList.DataTextField="mz";
			EthnicityList.DataValueField="mzm";
			EthnicityList.DataBind();
			EthnicityList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 政治面貌
			PoliticalStatusList.DataSource = new Admissions5.Component.Comm().GetList("select zzmm,zzmmm from dm_zzmm order by zzmmm");
			PoliticalStatusList.DataTextField="zzmm";
			PoliticalStatusList.DataValueField="zzmmm";
			PoliticalStatusList.DataBind();
			PoliticalStatusList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 学历
			EducationList.DataSource = new Admissions5.Component.Comm().GetList("select xl,xlm from dm_zhxl ");
			EducationList.DataTextField="xl";
			EducationList.DataValueField="xlm";
			EducationList.DataBind();
			EducationList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 学位
			DegreeList.DataSource = new Admissions5.Component.Comm().GetList("select * from dm_zhxw ");
			DegreeList.DataTextField="xw";
			DegreeList.DataValueField="xwm";
			DegreeList.DataBind();
			DegreeList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 考生来源
			ExamSourceList.DataSource = new Admissions5.Component.Comm().GetList("select * from dm_ksly");
			ExamSourceList.DataTextField="ksly";
			ExamSourceList.DataValueField="kslym";
			ExamSourceList.DataBind();
			ExamSourceList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 考试方式
			ExamMethodList.DataSource = new Admissions5.Component.Comm().GetList("select * from dm_ksfs where ksfsm not in('22')");
			ExamMethodList.DataTextField="ksfs";
			ExamMethodList.DataValueField="ksfsm";
			ExamMethodList.DataBind();
			ExamMethodList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 报考类别
			AdmissionCategoryList.DataSource = new Admissions5.Component.Comm().GetList("select * from dm_bklbm");
			AdmissionCategoryList.DataTextField="bklb";
			AdmissionCategoryList.DataValueField="bklbm";
			AdmissionCategoryList.DataBind();
			AdmissionCategoryList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 学位本科院校			
			GraduateCollegeList.DataSource = new Admissions5.Component.Comm().GetList("select yxmc,yxdm from dm_gdyxdw order by yxdm");
			GraduateCollegeList.DataTextField="yxmc";
			GraduateCollegeList.DataValueField="yxdm";
			GraduateCollegeList.DataBind();
			GraduateCollegeList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 学位本科院校
			GraduateCollegeList.DataSource = new Admissions5.Component.Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			GraduateCollegeList.DataTextField="yxmc";
			GraduateCollegeList.DataValueField="yxdm";
			GraduateCollegeList.DataBind();
			GraduateCollegeList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 所在地
			NativeCityList.DataSource = new Admissions5.Component.Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
			NativeCityList.DataTextField="qxmc";
			NativeCityList.DataValueField="qxdm";
			NativeCityList.DataBind();
			NativeCityList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 户口所属
			HukouCityList.DataSource = new Admissions5.Component.Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
			HukouCityList.DataTextField="qxmc";
			HukouCityList.DataValueField="qxdm";
			HukouCityList.DataBind();
			HukouCityList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 出生省市
			BirthProvinceList.DataSource = new Admissions5.Component.Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
			BirthProvinceList.DataTextField="qxmc";
			BirthProvinceList.DataValueField="qxdm";
			BirthProvinceList.DataBind();
			BirthProvinceList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 档案所属
			drpdass.DataSource = new Admissions5.Component.Comm().GetList("select distinct ssdm+' '+ssmc ssmc,ssdm from zs_xzqh order by ssmc");
			drpdass.DataTextField="ssmc";
			drpdass.DataValueField="ssdm";
			drpdass.DataBind();
			drpdass.Items.Insert(0,new ListItem("--请选择--", ""));
			// 政治理论
			PoliticalTheoryList.DataSource = new Admissions5.Component.Comm().GetList("select kskmmc,kskmdm from zs_ss_tkkm where left(kskmdm,1)='1' order by kskmdm");
			PoliticalTheoryList.DataTextField="kskmmc";
			PoliticalTheoryList.DataValueField="kskmdm";
			PoliticalTheoryList.DataBind();
			PoliticalTheoryList.Items.Insert(0,new ListItem("--请选择--", ""));
			// 外国语
			ForeignLanguageList.DataSource = new Admissions5.Component.Comm().GetList("select kskmmc,kskmdm from zs_ss_tkkm where left(kskmdm,1)='2' order by kskmdm");
			ForeignLanguageList.DataTextField="kskmmc";
			ForeignLanguageList.DataValueField="kskmdm";
			ForeignLanguageList.DataBind();
			ForeignLanguageList.Items.Insert(0,new ListItem("--请选择--", ""));
			
		}
	      #region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and control handlers are
		/// attached before the Load event is raised.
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
			this.SubmitCollegeList.SelectedIndexChanged += new System.EventHandler(this.drptjyx_SelectedIndexChanged);
			this.SubmitMajorList.SelectedIndexChanged += new System.EventHandler(this.drptjzy_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Repeats the majors query for the current college; DataBind replaces the items and the
		/// placeholder is inserted again, so the selection goes back to the placeholder.
		/// </summary>
		private void drpbkyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{ 
			string strNd = Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			// 合作实施专业
			SubmitMajorList.DataSource = new Admissions5.Component.Comm().GetList("select zymc,zydm from zs_ss_zydm where nd='"+strNd.Replace("'","''")+"' and yxsh='"+SubmitCollegeList.SelectedValue.Replace("'","''")+"' order by zydm");
			SubmitMajorList.DataTextField="zymc";
			SubmitMajorList.DataValueField="zydm";
			SubmitMajorList.DataBind();
			SubmitMajorList.Items.Insert(0,new ListItem("--请选择--", ""));

		}

		/// <summary>
		/// Builds an examinee number from the unit code, the last digit of the year, the second
		/// character of the exam method code, the selected college code and a five-digit counter
		/// one above the highest in zs_sbm.
		/// </summary>
		private string GetMaxKsbh()
		{
			// The counter is the maximum of the last five characters of ksbh plus one, left-padded
			// with zeros to five digits: a maximum of 42 gives 43, whose length 2 picks the '000'
			// branch and yields 00043.
			string strMaxKsbh = "select case when len(max(right(ksbh,5))+1)=1 then '0000'+convert(varchar,max(right(ksbh,5))+1)";
			strMaxKsbh = strMaxKsbh + " when len(max(right(ksbh,5))+1)=2 then '000'+convert(varchar,max(right(ksbh,5))+1)";
			strMaxKsbh = strMaxKsbh + " when len(max(right(ksbh,5))+1)=3 then '00'+convert(varchar,max(right(ksbh,5))+1)";
			strMaxKsbh = strMaxKsbh + " when len(max(right(ksbh,5))+1)=4 then '0'+convert(varchar,max(right(ksbh,5))+1) ";
			strMaxKsbh = strMaxKsbh + " else convert(varchar,max(right(ksbh,5))+1) end maxksbh from zs_sbm";

			string strDwdm = Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select dwdm from zs_dwxx"),"").ToString();
			// right(zsnd,1) keeps only the last character of the year.
			string strNd = Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select right(zsnd,1) from zs_dwxx"),"").ToString();		
			// Substring(1,1) takes the second character of the method code, e.g. "21" gives "1"; a
			// value shorter than two characters, such as the "" placeholder, throws
			// ArgumentOutOfRangeException.
			string strKsfsdm = ExamMethodList.SelectedValue.Substring(1,1);
			string strMaxksbh = new Admissions5.Component.Comm().ExecuteScalar(strMaxKsbh);
			// With dwdm 10001, year digit 6, method digit 1, college 001 and counter 00043 the
			// result is 100016100100043.
			return strDwdm+strNd+strKsfsdm+SubmitCollegeList.SelectedValue+strMaxksbh;

		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			// Any count other than "0" means this ksbh is already stored, and nothing is written.
			if(new Admissions5.Component.Comm().ExecuteScalar("select count(ksbh) from zs_ss_tjxxb where ksbh='"+ExamineeNoBox.Text.Replace("'","''")+"'").ToString() !="0")
			{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"考生编号己经申请!");
			}
			else
			{
				// The year is stored on the record; it is "" when zsnd is DBNull.
				string nd = Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
				Admissions5.Common.zs_ss_tjxxbData insertData = new Admissions5.Common.zs_ss_tjxxbData();
				Admissions5.Component.TransferRecordService insert     = new Admissions5.Component.TransferRecordService();
				insertData.nd = nd;
				insertData.bmh = this.RegistrationNoBox.Text;
				insertData.bmddm = this.DepartmentList.SelectedValue;//编码点
				insertData.ksbh = this.ExamineeNoBox.Text;
				insertData.tjksbh = this.ExamineeNoBox.Text;
				insertData.xm = this.NameBox.Text;
				insertData.xmpy = this.PinyinBox.Text;
				insertData.zjlx = this.IdTypeList.SelectedValue;
				insertData.zjhm = this.IdNumberBox.Text;
				insertData.csrq = this.BirthDateBox.Text;
				insertData.mzm = this.EthnicityList.SelectedValue;
				insertData.jgszdm = this.NativeCityList.SelectedValue;
				insertData.xbm = this.GenderList.SelectedValue;
				insertData.hfm = this.HouseholdTypeList.SelectedValue;
				insertData.zzmmm = this.PoliticalStatusList.SelectedValue;
				insertData.hkszdm = this.HukouCityList.SelectedValue;
				insertData.hkszdxxdz = this.RegisteredAddressBox.Text;
				insertData.csdm = this.BirthProvinceList.SelectedValue;
				insertData.csdxxdz = this.BirthPlaceBox.Text;
				insertData.xxgzdw = this.WorkUnitBox.Text;
				insertData.txdz = this.MailingAddressBox.Text;
				insertData.yzbm = this.PostcodeBox.Text;
				insertData.lxdh = this.PhoneBox.Text;
				insertData.dzxx = this.txtemail.Text;
				insertData.byny = this.GraduationDateBox.Text;
				insertData.xlm = this.EducationList.SelectedValue;
				insertData.xlzsbh = this.EducationCertNoBox.Text;
				insertData.xwm = this.DegreeList.SelectedValue;
				insertData.xwzsbh = this.DegreeCertNoBox.Text;
				insertData.bydwm = this.GraduateCollegeList.SelectedValue;
				// SelectedItem.Text is the "code name" display text; with the placeholder at index
				// 0 an item is always selected once the list has been bound.
				insertData.bydwmc = this.GraduateCollegeList.SelectedItem.Text;
				// The major code is always "000000"; only the typed major name varies.
				insertData.byzydm = "000000";
				insertData.byzymc = this.GraduateMajorBox.Text;
				insertData.kslym = this.ExamSourceList.SelectedValue;
				insertData.bklbm = this.AdmissionCategoryList.SelectedValue;
				insertData.daszdwssm = this.drpdass.SelectedValue;
				insertData.daszdw = this.ArchiveUnitBox.Text;
				insertData.daszdwdz = this.ArchiveAddressBox.Text;
				insertData.daszdwyzbm = this.ArchivePostcodeBox.Text;
				insertData.jlcf = this.RewardRecordBox.Text;
				insertData.byxx = this.RemarksBox.Text;
				insertData.bkdwdm = this.UndergraduateCollegeList.SelectedValue;
				insertData.bkzydm = this.UndergraduateMajorList.SelectedValue;
				insertData.ksfsm = this.ExamMethodList.SelectedValue;
				insertData.tjyxsm = this.SubmitCollegeList.SelectedValue;
				insertData.tjyjfx = this.SubmitDirectionList.SelectedValue;
				insertData.zzllm = this.PoliticalTheoryList.SelectedValue;
				insertData.zzllmc = this.PoliticalTheoryList.SelectedItem.Text;
				insertData.wgym = this.ForeignLanguageList.SelectedValue;
				insertData.wgymc = this.ForeignLanguageList.SelectedItem.Text;
				// The two extra subjects always get codes "001" and "002", and their names come
				// from free text.
				insertData.ywk1m = "001";
				insertData.ywk1mc = this.Subject1NameBox.Text;
				insertData.ywk2m = "002";
				insertData.ywk2mc = this.Subject2NameBox.Text;
				// int.Parse throws FormatException on blank or non-numeric text and
				// OverflowException beyond the int range; these calls run before the try block, so
				// its catch does not handle them.
				insertData.zzllcj =int.Parse(this.PoliticalTheoryScoreBox.Text);
				insertData.wgycj = int.Parse(this.ForeignLanguageScoreBox.Text);
				insertData.ywk1cj = int.Parse(this.Subject1ScoreBox.Text);
				insertData.ywk2cj =int.Parse(this.Subject2ScoreBox.Text);
				// The total is stored as typed and is not derived from the four subject scores.
				insertData.zcj = int.Parse(this.TotalScoreBox.Text);
				insertData.xyjrm = this.ServiceTypeList.SelectedValue;
				insertData.kzyxx = this.ExtraInfoBox.Text;
				insertData.tjdwdm = this.SubmitUnitList.SelectedValue;
				insertData.tjzydm = this.SubmitMajorList.SelectedValue;
				// Fixed flags for a new record: drbj "1", shbj "0" and zfbz "0".
				insertData.drbj = "1";
				insertData.shbj = "0";//第一次插入初始化为未审核
				insertData.zfbz = "0";
				
				try
				{
					insert.zs_ss_tjxxbsqAddUpdate(insertData);
					// The session keeps the trimmed number, while ksbh and tjksbh were stored from
					// the untrimmed text, so surrounding spaces make the two differ.
					Session["ksbh"]= this.ExamineeNoBox.Text.Trim();
					Response.Redirect("result.aspx");
				}
				catch(Exception exp)
				{
					// Any exception from the save is shown through Tools.StringToAlert and the
					// form stays on screen.
					Tools.StringToAlert(exp.ToString());
				}
			}

		}

		/// <summary>
		/// Runs when the major changes; rebinding resets the direction to the placeholder.
		/// </summary>
		private void drptjzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		 
			// 研究方向
			SubmitDirectionList.DataSource = new Admissions5.Component.Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+SubmitCollegeList.SelectedValue.Replace("'","''")+"' and zydm='"+SubmitMajorList.SelectedValue.Replace("'","''")+"'"); //研究方向
			SubmitDirectionList.DataTextField="yjfxmc";
			SubmitDirectionList.DataValueField="yjfxm";
			SubmitDirectionList.DataBind();
			SubmitDirectionList.Items.Insert(0,new ListItem("--请选择--", ""));
		}

		/// <summary>
		/// Sends the browser to Lrtjks_ss.aspx without saving anything.
		/// </summary>
		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("Lrtjks_ss.aspx");
		}

		/// <summary>
		/// Runs when the college changes; it rebinds the majors for the zsnd year and the new
		/// college, and the major resets to the placeholder.
		/// </summary>
		private void drptjyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string strNd = Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			// 合作实施专业
			SubmitMajorList.DataSource = new Admissions5.Component.Comm().GetList("select zymc,zydm from zs_ss_zydm where nd='"+strNd.Replace("'","''")+"' and yxsh='"+SubmitCollegeList.SelectedValue.Replace("'","''")+"' order by zydm");
			SubmitMajorList.DataTextField="zymc";
			SubmitMajorList.DataValueField="zydm";
			SubmitMajorList.DataBind();
			SubmitMajorList.Items.Insert(0,new ListItem("--请选择--", ""));
		}

	}
}
