/*
 * Loads and saves a single retest registration record through RegistrationService. On first
 * request Page_Load calls BindDrop to fill the lookup lists; when the query string carries an id,
 * it then copies that record's fields into the controls and shows any scores found for its exam
 * number as read-only text. The college, major and research-direction lists are chained, each
 * refilled from the selection of the one before, both during loading and through the two
 * SelectedIndexChanged handlers. Imagebutton1_Click reloads the record, overwrites it from the
 * controls and passes it to AddUpdate before returning to the list page, while cmdSaveExi_Click
 * goes back without saving. Each handler re-reads nd from zs_dwxx instead of keeping it between
 * requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Common;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
	/// <summary>
	/// 描述         : 复试-考生报名信息        
	/// </summary>
	public class RegistrationEditPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.TextBox NameTextBox;
		protected System.Web.UI.WebControls.TextBox PinyinTextBox;
		protected System.Web.UI.WebControls.DropDownList GenderDropDown;
		protected System.Web.UI.WebControls.TextBox BirthDateTextBox;
		protected System.Web.UI.WebControls.DropDownList IdTypeDropDown;
		protected System.Web.UI.WebControls.TextBox IdNumberTextBox;
		protected System.Web.UI.WebControls.DropDownList EthnicityDropDown;
		protected System.Web.UI.WebControls.DropDownList HukouTypeDropDown;
		protected System.Web.UI.WebControls.DropDownList PoliticalStatusDropDown;
		protected System.Web.UI.WebControls.DropDownList EducationDropDown;
		protected System.Web.UI.WebControls.DropDownList DegreeDropDown;
		protected System.Web.UI.WebControls.DropDownList ServiceStatusDropDown;
		protected System.Web.UI.WebControls.DropDownList ExamSourceDropDown;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.DropDownList ApplicantCategoryDropDown;
		protected System.Web.UI.WebControls.DropDownList GraduateCollegeDropDown;
		protected System.Web.UI.WebControls.TextBox GraduateMajorTextBox;
		protected System.Web.UI.WebControls.TextBox GraduationDateTextBox;
		protected System.Web.UI.WebControls.TextBox EducationCertificateTextBox;
		protected System.Web.UI.WebControls.TextBox DegreeCertificateTextBox;
		protected System.Web.UI.WebControls.TextBox RegisteredAddressTextBox;
		protected System.Web.UI.WebControls.DropDownList BirthProvinceDropDown;
		protected System.Web.UI.WebControls.TextBox BirthPlaceTextBox;
		/// <summary>
		/// drpdass is bound from dm_xzqh in BindDrop and carries the record's daszdwssm field both
		/// when loading and when saving.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpdass;
		protected System.Web.UI.WebControls.TextBox ArchiveUnitTextBox;
		protected System.Web.UI.WebControls.TextBox ArchivePostalCodeTextBox;
		protected System.Web.UI.WebControls.TextBox ArchiveAddressTextBox;
		protected System.Web.UI.WebControls.TextBox WorkUnitTextBox;
		protected System.Web.UI.WebControls.TextBox MailingAddressTextBox;
		protected System.Web.UI.WebControls.TextBox PostalCodeTextBox;
		protected System.Web.UI.WebControls.TextBox PhoneTextBox;
		protected System.Web.UI.WebControls.TextBox AwardsTextBox;
		protected System.Web.UI.WebControls.TextBox RemarksTextBox;
		protected System.Web.UI.WebControls.DropDownList ForeignLanguageDropDown;
		/// <summary>
		/// Imagebutton1 is the button whose Click handler writes the form back through AddUpdate.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.TextBox txtemail;
		protected System.Web.UI.WebControls.DropDownList FirstSubjectDropDown;
		protected System.Web.UI.WebControls.TextBox RegistrationNumberTextBox;
		protected System.Web.UI.WebControls.DropDownList HukouProvinceDropDown;
		protected System.Web.UI.WebControls.DropDownList NativeProvinceDropDown;
		/// <summary>
		/// The five score boxes are filled only from v_zs_ss_cjk during an edit load, and the save
		/// handler reads none of them.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox FirstSubjectScoreTextBox;
		protected System.Web.UI.WebControls.TextBox ForeignLanguageScoreTextBox;
		protected System.Web.UI.WebControls.TextBox Subject1ScoreTextBox;
		protected System.Web.UI.WebControls.TextBox Subject2ScoreTextBox;
		protected System.Web.UI.WebControls.TextBox TotalScoreTextBox;
		protected System.Web.UI.WebControls.TextBox ExamMajorInfoTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator23;
		protected System.Web.UI.WebControls.Label SubmissionCodeLabel;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator8;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator11;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator12;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator13;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator14;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator16;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator17;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator18;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator20;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator21;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator22;
		protected System.Web.UI.WebControls.TextBox ExamNumberTextBox;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList ResearchDirectionDropDown;
		protected System.Web.UI.WebControls.DropDownList Subject1DropDown;
		protected System.Web.UI.WebControls.DropDownList Subject2DropDown;
		/// <summary>
		/// Clicking cmdSaveExi leaves the page without calling AddUpdate; see cmdSaveExi_Click.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;

		private void Page_Load(object sender, System.EventArgs e)
		{   
			// Everything here runs only on the first request. On postback, ViewState restores list
			// items and selections, and rebinding here would reset the user's choices before the
			// click handlers read them.
			if (!Page.IsPostBack)
			{
				// BindDrop must come first because the SetDrpValue calls below can only select
				// items that already exist in the lists.
				BindDrop();

				//获取当前年度
				string nd=Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
				//修改请求
				if (Tools.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					zs_sbmData  myData =new zs_sbmData();
					// GetDetails is keyed by both nd and the id from the query string, and the
					// save handler uses the same pair to reload the record before overwriting it.
					myData=new RegistrationService().GetDetails(nd,Tools.IsNull(Request.QueryString["id"],"").ToString());
					ExamNumberTextBox.Text    =myData.ksbh;
					RegistrationNumberTextBox.Text=myData.bmh;
					
					PageCtrl.SetDrpValue(DepartmentDropDown, myData.bmddm);
					NameTextBox.Text  =myData.xm;
					PinyinTextBox.Text  =myData.xmpy;
					
					PageCtrl.SetDrpValue(IdTypeDropDown, myData.zjlx);
					IdNumberTextBox.Text=myData.zjhm;
					BirthDateTextBox.Text=myData.csrq;
					PageCtrl.SetDrpValue(EthnicityDropDown, myData.mzm);
					PageCtrl.SetDrpValue(NativeProvinceDropDown, myData.jgszdm);
					PageCtrl.SetDrpValue(GenderDropDown, myData.xbm);    
					PageCtrl.SetDrpValue(HukouTypeDropDown, myData.hfm);
					PageCtrl.SetDrpValue(PoliticalStatusDropDown, myData.zzmmm);
					PageCtrl.SetDrpValue(HukouProvinceDropDown, myData.hkszdm);
					RegisteredAddressTextBox.Text=myData.hkszdxxdz;

					PageCtrl.SetDrpValue(BirthProvinceDropDown,myData.csdm);
					BirthPlaceTextBox.Text=myData.csdxxdz;
					WorkUnitTextBox.Text=myData.xxgzdw;

					MailingAddressTextBox.Text=myData.txdz;
					PostalCodeTextBox.Text  =myData.yzbm;
					PhoneTextBox.Text  =myData.lxdh;
					txtemail.Text=myData.dzxx;
					
					GraduationDateTextBox.Text=myData.byny;
					PageCtrl.SetDrpValue(EducationDropDown, myData.xlm);
					EducationCertificateTextBox.Text=myData.xlzsbh;
					PageCtrl.SetDrpValue(DegreeDropDown, myData.xwm);
					DegreeCertificateTextBox.Text=myData.xwzsbh;
					PageCtrl.SetDrpValue(GraduateCollegeDropDown, myData.bydwm);
					GraduateMajorTextBox.Text=myData.byzymc;

					PageCtrl.SetDrpValue(ExamSourceDropDown, myData.kslym);
					PageCtrl.SetDrpValue(ApplicantCategoryDropDown, myData.bklbm);

					PageCtrl.SetDrpValue(drpdass, myData.daszdwssm);
					ArchiveUnitTextBox.Text=myData.daszdw;
					ArchiveAddressTextBox.Text=myData.daszdwdz;
					ArchivePostalCodeTextBox.Text=myData.daszdwyzbm;
					AwardsTextBox.Text=myData.jlcf;
					RemarksTextBox.Text  =myData.byxx;

					// The college must be selected before the major list is refilled, because the
					// query below filters majors by CollegeDropDown.SelectedValue. For example, if
					// yxsm is A01, only the current nd's majors with yxsh A01 are offered, and
					// bkzydm is then selected among them.
					PageCtrl.SetDrpValue(CollegeDropDown, myData.yxsm);
					
					// Single quotes in the selected code are doubled before being spliced into the
					// SQL literal, so a value such as O'B is sent as O''B.
					MajorDropDown.DataSource=new Comm().GetList("select zydm+' '+zymc as zymc,zydm from zs_ss_zydm where nd='"+nd+"' and yxsh='"+CollegeDropDown.SelectedValue.Replace("'","''")+"' order by zydm");
					MajorDropDown.DataTextField="zymc";
					MajorDropDown.DataValueField="zydm";
					MajorDropDown.DataBind();
					// The placeholder is inserted after DataBind because binding replaces the
					// whole item collection; SetDrpValue then tries to select the stored bkzydm.
					MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
					PageCtrl.SetDrpValue(MajorDropDown, myData.bkzydm);
					
					PageCtrl.SetDrpValue(ExamTypeDropDown, myData.ksfsm);
				
					// This query runs after the major has been selected and filters on both yxsh
					// and zydm, so the list shown on load holds only the directions of that
					// college and major.
					ResearchDirectionDropDown.DataSource=new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+CollegeDropDown.SelectedValue.Replace("'","''")+"' and zydm='"+MajorDropDown.SelectedValue.Replace("'","''")+"'");
					ResearchDirectionDropDown.DataTextField="yjfxmc";
					ResearchDirectionDropDown.DataValueField="yjfxm";
					ResearchDirectionDropDown.DataBind();
					ResearchDirectionDropDown.Items.Insert(0,new ListItem("--请选择--",""));
					PageCtrl.SetDrpValue(ResearchDirectionDropDown, myData.yjfxm);
					PageCtrl.SetDrpValue(FirstSubjectDropDown, myData.zzllm);
					PageCtrl.SetDrpValue(ForeignLanguageDropDown, myData.wgym);
					PageCtrl.SetDrpValue(Subject1DropDown, myData.ywk1m);
					PageCtrl.SetDrpValue(Subject2DropDown, myData.ywk2m);
					
					//当前准考证号的成绩
					string sql="select * from v_zs_ss_cjk where ksbh='" + ExamNumberTextBox.Text.Replace("'","''") + "'";
					// GetList returns a DataSet, and only its first table is read.
					DataTable dt=new Comm().GetList(sql).Tables[0];
					
					// With no score row, the five boxes stay empty and editable. With one or more
					// rows, only the first row is used and each box is disabled.
					if (dt.Rows.Count>0)
					{
						FirstSubjectScoreTextBox.Text=dt.Rows[0]["zzllcj"].ToString();
						FirstSubjectScoreTextBox.Enabled=false;
						ForeignLanguageScoreTextBox.Text=dt.Rows[0]["wgycj"].ToString();
						ForeignLanguageScoreTextBox.Enabled=false;
						Subject1ScoreTextBox.Text=dt.Rows[0]["ywk1cj"].ToString();
						Subject1ScoreTextBox.Enabled=false;
						Subject2ScoreTextBox.Text=dt.Rows[0]["ywk2cj"].ToString();
						Subject2ScoreTextBox.Enabled=false;
						TotalScoreTextBox.Text=dt.Rows[0]["zf"].ToString();
						TotalScoreTextBox.Enabled=false;
					}

					// ServiceStatusDropDown, like GenderDropDown and HukouTypeDropDown, is not
					// bound in BindDrop, so SetDrpValue can only pick among items defined outside
					// this class.
					PageCtrl.SetDrpValue(ServiceStatusDropDown, myData.xyjrm);
					ExamMajorInfoTextBox.Text=myData.kzyxx;
				}
			}  
		}
		#region 绑定下拉列表
		/// <summary>
		/// Fills each lookup list from its table or view and puts a placeholder item with an empty
		/// value at index 0. Every list therefore has at least one item, so SelectedItem is not
		/// null when the save handler reads it. Colleges, majors and subjects are filtered by the
		/// current nd, while the other lists show every row.
		/// </summary>
		private void BindDrop()
		{
			//获取当前年度
			string nd=Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			// The item text is built in SQL as code, a space and the name; for example, code 01
			// with name X shows as "01 X". The item value stays the bare code, which SetDrpValue
			// matches and the save handler stores.
			DepartmentDropDown.DataSource=new Comm().GetList("select bmddm+' '+bmdmc bmdmc,bmddm from zs_dm_bmd order by bmddm");
			DepartmentDropDown.DataTextField="bmdmc";
			DepartmentDropDown.DataValueField="bmddm";
			DepartmentDropDown.DataBind();
			// Insert runs after DataBind because DataBind replaces the item collection, and a
			// placeholder inserted earlier would be lost.
			DepartmentDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			// nd is concatenated into the SQL text without quote doubling, unlike the selected
			// values in the cascade queries.
			CollegeDropDown.DataSource=new Comm().GetList("select yxsh+' '+yxmc as yxmc,yxsh from zs_ss_yxsh where nd='"+nd.ToString()+"' order by yxsh");
			CollegeDropDown.DataTextField="yxmc";
			CollegeDropDown.DataValueField="yxsh";
			CollegeDropDown.DataBind();
			CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			// Majors start out unfiltered by college; Page_Load's edit path and
			// drpbkyx_SelectedIndexChanged narrow them to one college.
			MajorDropDown.DataSource=new Comm().GetList("select zydm+' '+zymc as zymc,zydm from zs_ss_zydm where nd='"+nd+"' order by zydm");
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));

            // At this point both College and Major show their placeholders, so both filters
            // compare against empty codes. The list gets real directions in Page_Load's edit path
            // or when the major changes.
            ResearchDirectionDropDown.DataSource = new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='" + CollegeDropDown.SelectedValue.Replace("'", "''") + "' and zydm='" + MajorDropDown.SelectedValue.Replace("'", "''") + "'");
            ResearchDirectionDropDown.DataTextField = "yjfxmc";
            ResearchDirectionDropDown.DataValueField = "yjfxm";
            ResearchDirectionDropDown.DataBind();
            ResearchDirectionDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

			IdTypeDropDown.DataSource=new Comm().GetList("select zjlx,zjlxm from dm_zjlxm order by zjlxm");
			IdTypeDropDown.DataTextField="zjlx";
			IdTypeDropDown.DataValueField="zjlxm";
			IdTypeDropDown.DataBind();
			IdTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			EthnicityDropDown.DataSource=new Comm().GetList("select mz,mzm from dm_mz order by mzm");
			EthnicityDropDown.DataTextField="mz";
			EthnicityDropDown.DataValueField="mzm";
			EthnicityDropDown.DataBind();
			EthnicityDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			PoliticalStatusDropDown.DataSource=new Comm().GetList("select zzmm,zzmmm from dm_zzmm order by zzmmm");
			PoliticalStatusDropDown.DataTextField="zzmm";
			PoliticalStatusDropDown.DataValueField="zzmmm";
			PoliticalStatusDropDown.DataBind();
			PoliticalStatusDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			EducationDropDown.DataSource=new Comm().GetList("select xl,xlm from dm_zhxl ");
			EducationDropDown.DataTextField="xl";
			EducationDropDown.DataValueField="xlm";
			EducationDropDown.DataBind();
			EducationDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			// select * requires dm_zhxw to have columns named xw and xwm, which are used as the
			// text and value fields.
			DegreeDropDown.DataSource=new Comm().GetList("select * from dm_zhxw ");
			DegreeDropDown.DataTextField="xw";
			DegreeDropDown.DataValueField="xwm";
			DegreeDropDown.DataBind();
			DegreeDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			ExamSourceDropDown.DataSource=new Comm().GetList("select * from dm_ksly");
			ExamSourceDropDown.DataTextField="ksly";
			ExamSourceDropDown.DataValueField="kslym";
			ExamSourceDropDown.DataBind();
			ExamSourceDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			
			ExamTypeDropDown.DataSource=new Comm().GetList("select * from dm_ksfs");
			ExamTypeDropDown.DataTextField="ksfs";
			ExamTypeDropDown.DataValueField="ksfsm";
			ExamTypeDropDown.DataBind();
			ExamTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			ApplicantCategoryDropDown.DataSource=new Comm().GetList("select * from dm_bklbm");
			ApplicantCategoryDropDown.DataTextField="bklb";
			ApplicantCategoryDropDown.DataValueField="bklbm";
			ApplicantCategoryDropDown.DataBind();
			ApplicantCategoryDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			GraduateCollegeDropDown.DataSource=new Comm().GetList("select yxmc,yxdm from dm_gdyxdw order by yxdm");
			GraduateCollegeDropDown.DataTextField="yxmc";    
			GraduateCollegeDropDown.DataValueField="yxdm";
			GraduateCollegeDropDown.DataBind();
			GraduateCollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			// This is the binding that remains on screen, because DataBind clears the items from
			// the binding just above, placeholder included. Its text is code plus name, and that
			// text is what the save handler stores as bydwmc.
			GraduateCollegeDropDown.DataSource=new Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			GraduateCollegeDropDown.DataTextField="yxmc";    
			GraduateCollegeDropDown.DataValueField="yxdm";
			GraduateCollegeDropDown.DataBind();
			GraduateCollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			// The native, hukou and birth province lists all read dm_jg, so the same codes are
			// valid in each.
			NativeProvinceDropDown.DataSource=new Comm().GetList("select dm+' '+dmmc dmmc,dm from dm_jg");
			NativeProvinceDropDown.DataTextField="dmmc";
			NativeProvinceDropDown.DataValueField="dm";
			NativeProvinceDropDown.DataBind();
			NativeProvinceDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			HukouProvinceDropDown.DataSource=new Comm().GetList("select dm+' '+dmmc dmmc,dm from dm_jg");
			HukouProvinceDropDown.DataTextField="dmmc";    
			HukouProvinceDropDown.DataValueField="dm";
			HukouProvinceDropDown.DataBind();
			HukouProvinceDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			BirthProvinceDropDown.DataSource=new Comm().GetList("select dm+' '+dmmc dmmc,dm from dm_jg");
			BirthProvinceDropDown.DataTextField="dmmc";    
			BirthProvinceDropDown.DataValueField="dm";
			BirthProvinceDropDown.DataBind();
			BirthProvinceDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			drpdass.DataSource=new Comm().GetList("select xzqh+' '+dqmc dqmc,xzqh from dm_xzqh");
			drpdass.DataTextField="dqmc";    
			drpdass.DataValueField="xzqh";
			drpdass.DataBind();
			drpdass.Items.Insert(0,new ListItem("--请选择--",""));

			// The four subject lists share one query on v_ss_kskm for the current nd, so any
			// subject code can be chosen in any of them. Their text is the bare kskmmc name, which
			// the save handler stores in the matching mc field.
			FirstSubjectDropDown.DataSource=new Comm().GetList("select kskmmc,kskmdm from v_ss_kskm where nd='"+nd+"' order by kskmdm");
			FirstSubjectDropDown.DataTextField="kskmmc";
			FirstSubjectDropDown.DataValueField="kskmdm";
			FirstSubjectDropDown.DataBind();
			FirstSubjectDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			ForeignLanguageDropDown.DataSource=new Comm().GetList("select kskmmc,kskmdm from v_ss_kskm where nd='"+nd+"' order by kskmdm");
			ForeignLanguageDropDown.DataTextField="kskmmc";
			ForeignLanguageDropDown.DataValueField="kskmdm";
			ForeignLanguageDropDown.DataBind();
			ForeignLanguageDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			Subject1DropDown.DataSource=new Comm().GetList("select kskmmc,kskmdm from v_ss_kskm where nd='"+nd+"' order by kskmdm");
			Subject1DropDown.DataTextField="kskmmc";
			Subject1DropDown.DataValueField="kskmdm";
			Subject1DropDown.DataBind();
			Subject1DropDown.Items.Insert(0,new ListItem("--请选择--",""));

			Subject2DropDown.DataSource=new Comm().GetList("select kskmmc,kskmdm from v_ss_kskm where nd='"+nd+"' order by kskmdm");
			Subject2DropDown.DataTextField="kskmmc";
			Subject2DropDown.DataValueField="kskmdm";
			Subject2DropDown.DataBind();
			Subject2DropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Load and the control events are
		/// subscribed before the page raises them.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Subscribes Load and the control events to the private handlers in this class, which are
		/// reached through these subscriptions.
		/// </summary>
		private void InitializeComponent()
		{    
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpbkyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpbkzy_SelectedIndexChanged);
			this.MailingAddressTextBox.TextChanged += new System.EventHandler(this.txttxdz_TextChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		/// <summary>
		/// Refills the major list with the current nd's majors of the newly selected college.
		/// DataBind drops the old items, so the major selection returns to the placeholder, while
		/// the research-direction list is left as it was.
		/// </summary>
		private void drpbkyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//获取当前年度
			string nd=Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			MajorDropDown.DataSource=new Comm().GetList("select zydm+''+zymc as zymc,zydm from zs_ss_zydm where nd='"+nd+"' and yxsh='"+CollegeDropDown.SelectedValue.Replace("'","''")+"' order by zydm");
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		#region 保存
		/// <summary>
		/// Builds the record to save by first loading the stored one with the same nd and id, then
		/// overwriting every field the form edits. Any fields of zs_sbmData not assigned below keep
		/// the values GetDetails returned. With no id in the query string, the same path runs with
		/// an empty id.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string nd=Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			zs_sbmData myData=new zs_sbmData();
			RegistrationService myAction=new RegistrationService();
			myData=new RegistrationService().GetDetails(nd,Tools.IsNull(Request.QueryString["id"],"").ToString());
			// nd is assigned from zs_dwxx here, so the record is saved under the value read at
			// save time.
			myData.nd = nd;
			myData.bmh = RegistrationNumberTextBox.Text;
			myData.bmddm = DepartmentDropDown.SelectedValue;
			myData.ksbh = ExamNumberTextBox.Text;
			myData.xm = NameTextBox.Text;
			myData.xmpy = PinyinTextBox.Text;
			myData.zjlx = IdTypeDropDown.SelectedValue;
			myData.zjhm = IdNumberTextBox.Text;
			myData.csrq = BirthDateTextBox.Text;
			myData.mzm = EthnicityDropDown.SelectedValue;
			myData.jgszdm = NativeProvinceDropDown.SelectedValue;
			myData.xbm = GenderDropDown.SelectedValue;
			myData.hfm = HukouTypeDropDown.SelectedValue; 
			myData.zzmmm = PoliticalStatusDropDown.SelectedValue;
			myData.hkszdm = HukouProvinceDropDown.SelectedValue;
			myData.hkszdxxdz = RegisteredAddressTextBox.Text;
			myData.csdm = BirthProvinceDropDown.SelectedValue;
			myData.csdxxdz = BirthPlaceTextBox.Text;
			myData.xxgzdw = WorkUnitTextBox.Text;
			myData.txdz = MailingAddressTextBox.Text;
			myData.yzbm = PostalCodeTextBox.Text;
			myData.lxdh = PhoneTextBox.Text;
			myData.dzxx = txtemail.Text;
			myData.byny = GraduationDateTextBox.Text;
			myData.xlm = EducationDropDown.SelectedValue; 
			myData.xlzsbh = EducationCertificateTextBox.Text;
			myData.xwm = DegreeDropDown.SelectedValue; 
			myData.xwzsbh = DegreeCertificateTextBox.Text;
			myData.bydwm = GraduateCollegeDropDown.SelectedValue;
			// Name fields take SelectedItem.Text, the displayed text. For this list that is code,
			// a space and the name, and with the placeholder chosen it is the placeholder text
			// itself.
			myData.bydwmc = GraduateCollegeDropDown.SelectedItem.Text;
			myData.byzymc = GraduateMajorTextBox.Text;
			myData.kslym = ExamSourceDropDown.SelectedValue;
			myData.bklbm = ApplicantCategoryDropDown.SelectedValue;
			myData.daszdwssm = drpdass.SelectedValue;
			myData.daszdw = ArchiveUnitTextBox.Text;
			myData.daszdwdz = ArchiveAddressTextBox.Text;
			myData.daszdwyzbm = ArchivePostalCodeTextBox.Text;
			myData.jlcf = AwardsTextBox.Text;
			myData.byxx = RemarksTextBox.Text;
			myData.bkzydm = MajorDropDown.SelectedValue;
			myData.ksfsm = ExamTypeDropDown.SelectedValue;
			myData.yxsm = CollegeDropDown.SelectedValue;
			myData.yjfxm=ResearchDirectionDropDown.SelectedValue;
			myData.zzllm =FirstSubjectDropDown.SelectedValue;
			// Subject text is the bare kskmmc name, since the subject lists are bound without the
			// code prefix.
			myData.zzllmc =FirstSubjectDropDown.SelectedItem.Text;
			myData.wgym =ForeignLanguageDropDown.SelectedValue;
			myData.wgymc = ForeignLanguageDropDown.SelectedItem.Text;
			myData.ywk1m = Subject1DropDown.SelectedValue;
			myData.ywk1mc = Subject1DropDown.SelectedItem.Text;
			myData.ywk2m = Subject2DropDown.SelectedValue;
			myData.ywk2mc = Subject2DropDown.SelectedItem.Text;
			myData.xyjrm = ServiceStatusDropDown.SelectedValue;
			myData.kzyxx = ExamMajorInfoTextBox.Text;
			
			try
			{
				// The redirect follows AddUpdate, so it is reached only when AddUpdate returns. If
				// AddUpdate throws, the exception text goes to Tools.StringToAlert and the
				// submitted form is shown again.
				myAction.AddUpdate(myData);
				Response.Redirect("../Enrollment/bmgl_ss.aspx");
			}
			catch (Exception ex)
			{
				Tools.StringToAlert(ex.ToString());
			}
		}
		#endregion
		#region 退出
		/// <summary>
		/// Returns to the same list page as a successful save, without reading or saving any field.
		/// </summary>
		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../Enrollment/bmgl_ss.aspx");
		}
		#endregion


		/// <summary>
		/// Refills research directions from the selected major's code alone, whereas the edit-load
		/// query in Page_Load also matches the college. After DataBind the selection returns to the
		/// placeholder.
		/// </summary>
		private void drpbkzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ResearchDirectionDropDown.DataSource=new Comm().GetList("select  yjfxmc,yjfxm from zs_ss_yjfx where zydm='"+MajorDropDown.SelectedValue.Replace("'","''")+"'");
			ResearchDirectionDropDown.DataTextField="yjfxmc";
			ResearchDirectionDropDown.DataValueField="yjfxm";
			ResearchDirectionDropDown.DataBind();
			ResearchDirectionDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void txttxdz_TextChanged(object sender, System.EventArgs e)
		{

		}
	}
}
