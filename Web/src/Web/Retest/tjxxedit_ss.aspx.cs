/*
 * Lets a logged-in applicant, identified by Session["loginbmh"], view and edit their own record,
 * which is read through TransferRecordService.GetDetails and saved with zs_ss_tjxxbsqAddUpdate.
 * Every request starts in Page_Load, which sends visitors without that session key to login.aspx,
 * turns off caching, and swaps FormTable for ReadOnlyTable once the record's shbj value is above
 * zero. On the first request BindDrop fills every drop-down, and then the form is filled from the
 * record. The dependent lists are rebound in order: college, then major, then direction. On
 * postbacks the two SelectedIndexChanged handlers keep that chain in step, and Imagebutton1_Click
 * checks the lock again before it builds a fresh data object from the controls and saves it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using Admissions5.Common;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
	/// <summary>
	/// tjxxedit_ss 的摘要说明。
	/// </summary>
	public class tjxxedit_ss : System.Web.UI.Page
	{
		
				
		/// <summary>
		/// These controls are matched by name to the page markup, and the handlers read and write
		/// them directly; none of them is created in code.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList DepartmentList;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.TextBox NameBox;
		protected System.Web.UI.WebControls.TextBox PinyinBox;
		protected System.Web.UI.WebControls.DropDownList GenderList;
		protected System.Web.UI.WebControls.TextBox BirthDateBox;
		protected System.Web.UI.WebControls.DropDownList IdTypeList;
		protected System.Web.UI.WebControls.TextBox IdNumberBox;
		protected System.Web.UI.WebControls.DropDownList EthnicityList;
		protected System.Web.UI.WebControls.DropDownList HukouList;
		protected System.Web.UI.WebControls.DropDownList PoliticalStatusList;
		protected System.Web.UI.WebControls.DropDownList EducationList;
		protected System.Web.UI.WebControls.DropDownList DegreeList;
		protected System.Web.UI.WebControls.DropDownList SpecialGroupList;
		protected System.Web.UI.WebControls.DropDownList SourceList;
		protected System.Web.UI.WebControls.DropDownList ExamTypeList;
		protected System.Web.UI.WebControls.DropDownList ApplicantCategoryList;
		protected System.Web.UI.WebControls.DropDownList GraduateCollegeList;
		protected System.Web.UI.WebControls.TextBox GraduateMajorBox;
		protected System.Web.UI.WebControls.TextBox GraduationDateBox;
		protected System.Web.UI.WebControls.TextBox EducationCertNoBox;
		protected System.Web.UI.WebControls.TextBox DegreeCertNoBox;
		protected System.Web.UI.WebControls.TextBox HukouAddressBox;
		protected System.Web.UI.WebControls.DropDownList BirthProvinceList;
		protected System.Web.UI.WebControls.TextBox BirthAddressBox;
		protected System.Web.UI.WebControls.DropDownList drpdass;
		protected System.Web.UI.WebControls.TextBox ArchiveUnitBox;
		protected System.Web.UI.WebControls.TextBox ArchivePostcodeBox;
		protected System.Web.UI.WebControls.TextBox ArchiveAddressBox;
		protected System.Web.UI.WebControls.TextBox WorkUnitBox;
		protected System.Web.UI.WebControls.TextBox MailingAddressBox;
		protected System.Web.UI.WebControls.TextBox PostcodeBox;
		protected System.Web.UI.WebControls.TextBox PhoneBox;
		protected System.Web.UI.WebControls.TextBox RewardsBox;
		protected System.Web.UI.WebControls.TextBox RemarksBox;
		protected System.Web.UI.WebControls.DropDownList ForeignLanguageList;
		protected System.Web.UI.WebControls.TextBox PersonalNoteBox;
		protected System.Web.UI.WebControls.TextBox txtemail;
		protected System.Web.UI.WebControls.DropDownList PoliticsExamList;
		protected System.Web.UI.WebControls.TextBox DepartmentNoBox;
		protected System.Web.UI.WebControls.DropDownList SubmitCollegeList;
		protected System.Web.UI.WebControls.DropDownList HukouDistrictList;
		protected System.Web.UI.WebControls.DropDownList NativePlaceList;
		protected System.Web.UI.WebControls.DropDownList ApplyCollegeList;
		protected System.Web.UI.WebControls.TextBox PoliticsScoreBox;
		protected System.Web.UI.WebControls.TextBox ForeignScoreBox;
		protected System.Web.UI.WebControls.TextBox Subject1ScoreBox;
		protected System.Web.UI.WebControls.TextBox Subject2ScoreBox;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.TextBox ExtraInfoBox;
		protected System.Web.UI.WebControls.DropDownList SubmitMajorList;
		protected System.Web.UI.WebControls.DropDownList SubmitDirectionList;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator23;
		protected System.Web.UI.WebControls.DropDownList SubmitCollegeSelectList;
		protected System.Web.UI.WebControls.TextBox ExamNoBox;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.Label MessageLabel;
		protected System.Web.UI.WebControls.Label SubmitExamNoLabel;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
		protected System.Web.UI.HtmlControls.HtmlTableRow NoticeRow;
		protected System.Web.UI.HtmlControls.HtmlTableCell NoticeCell;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
		protected System.Web.UI.HtmlControls.HtmlTable FormTable;
		protected System.Web.UI.HtmlControls.HtmlTable ReadOnlyTable;
		protected System.Web.UI.WebControls.TextBox Subject1NameBox;
		protected System.Web.UI.WebControls.TextBox Subject2NameBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator9;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;

		/// <summary>
		/// Set in Page_Load from the tjxtmc column of the first row of zs_ss_wstjsqcsb. It stays
		/// null when that table has no rows.
		/// </summary>
		protected string Title;

		/// <summary>
		/// Runs on every request, postbacks included, so the session check and the locked or
		/// editable layout are worked out again each time before any click handler runs.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["loginbmh"]==null)
			{
				// Passing true ends the response here, so none of the page setup below runs for a
				// visitor who is not logged in.
				Response.Redirect("login.aspx",true);
				
			}
			else
			{
				// An absolute expiry in the past, a zero expiry and no-cache together make the
				// browser fetch the page again, instead of showing an old copy that could hide the
				// current lock state.
				Response.Buffer = true;
				Response.ExpiresAbsolute =System.DateTime.Now.AddDays(-1);
				Response.Expires = 0;
				Response.CacheControl = "no-cache";
				
				//显示项目标题
				DataSet ds_title = new Comm().GetList("select tjsm,tjxtmc from zs_ss_wstjsqcsb");
				// Only the first row is read; if the table is empty the title is simply left
				// unset.
				if(ds_title.Tables[0].Rows.Count>0)
				{
					//头部标题
					Title = ds_title.Tables[0].Rows[0]["tjxtmc"].ToString();
				}
				//年度
				string nd = (string)Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"");

				// The record is looked up by the zsnd value and the session key. The lock decision
				// below depends only on this lookup.
				zs_ss_tjxxbData djb=new TransferRecordService().GetDetails(nd,(Tools.IsNull(Session["loginbmh"],"")).ToString());

				// Any shbj value above zero locks the record. The value must parse as an integer,
				// or int.Parse throws and the page fails.
				if(int.Parse((Tools.IsNull(djb.shbj,"0")).ToString())>0)
				{
					FormTable.Visible = false;
					ReadOnlyTable.Visible = true;
					MessageLabel.Text = "该信息己受理，不可以修改";
				}
				else
				{
					FormTable.Visible = true;
					ReadOnlyTable.Visible = false;
				}
				// The form is filled only on the first request. On a postback, view state already
				// holds the list items and the user's edits, and since Load runs before click
				// handlers, filling it again would overwrite the input that Imagebutton1_Click is
				// about to read.
				if (!Page.IsPostBack)
				{
					// Must run before the SetDrpValue calls below, because those pick among the
					// items that BindDrop has just bound.
					BindDrop();
					//年度
					nd = (string)Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"");
					// With no session key there is nothing to load, so the lists stay at their
					// placeholders and the text boxes stay empty.
					if((Tools.IsNull(Session["loginbmh"],"")).ToString()!="")
					{
						//详细
						zs_ss_tjxxbData ds=new TransferRecordService().GetDetails(nd,(Tools.IsNull(Session["loginbmh"],"")).ToString());
						SubmitExamNoLabel.Text = ds.tjksbh;
						ExamNoBox.Text = ds.ksbh;
						DepartmentNoBox.Text = ds.bmh;
						PageCtrl.SetDrpValue(DepartmentList,ds.bmddm);
						NameBox.Text = ds.xm;
						PinyinBox.Text = ds.xmpy;
						PageCtrl.SetDrpValue(IdTypeList,ds.zjlx);
						IdNumberBox.Text = ds.zjhm;
						BirthDateBox.Text = ds.csrq;
						PageCtrl.SetDrpValue(EthnicityList,ds.mzm);
						PageCtrl.SetDrpValue(NativePlaceList,ds.jgszdm);
						PageCtrl.SetDrpValue(GenderList,ds.xbm);
						PageCtrl.SetDrpValue(HukouList,ds.hfm);
						PageCtrl.SetDrpValue(PoliticalStatusList,ds.zzmmm);
						PageCtrl.SetDrpValue(HukouDistrictList,ds.hkszdm);
						HukouAddressBox.Text = ds.hkszdxxdz;
						PageCtrl.SetDrpValue(BirthProvinceList,ds.csdm);
						BirthAddressBox.Text = ds.csdxxdz;
						WorkUnitBox.Text = ds.xxgzdw;
						MailingAddressBox.Text = ds.txdz;
						PostcodeBox.Text = ds.yzbm;
						PhoneBox.Text = ds.lxdh;
						txtemail.Text = ds.dzxx;
						GraduationDateBox.Text = ds.byny;
						PageCtrl.SetDrpValue(EducationList,ds.xlm);
						EducationCertNoBox.Text = ds.xlzsbh;
						PageCtrl.SetDrpValue(DegreeList,ds.xwm);
						DegreeCertNoBox.Text = ds.xwzsbh;
						PageCtrl.SetDrpValue(GraduateCollegeList,ds.bydwm);
						GraduateMajorBox.Text = ds.byzymc;
						PageCtrl.SetDrpValue(SourceList,ds.kslym);
						PageCtrl.SetDrpValue(ApplicantCategoryList,ds.bklbm);
						PageCtrl.SetDrpValue(drpdass,ds.daszdwssm);
						ArchiveUnitBox.Text = ds.daszdw;
						ArchiveAddressBox.Text = ds.daszdwdz;
						ArchivePostcodeBox.Text = ds.daszdwyzbm;
						RewardsBox.Text = ds.jlcf;
						RemarksBox.Text = ds.byxx;
						PageCtrl.SetDrpValue(ApplyCollegeList,ds.bkdwdm);
						PageCtrl.SetDrpValue(MajorList,ds.bkzydm);
						PageCtrl.SetDrpValue(ExamTypeList,ds.ksfsm);	
						PageCtrl.SetDrpValue(SubmitCollegeSelectList,ds.tjyxsm);
						// SubmitMajorList is bound again here because the college choice is only
						// known once SubmitCollegeSelectList has been set on the line above;
						// BindDrop bound it before any college was chosen.
						SubmitMajorList.DataSource=new Comm().GetList("select zymc,zydm from zs_ss_zydm where nd='"+nd.Replace("'","''")+"' and yxsh='"+SubmitCollegeSelectList.SelectedValue.Replace("'","''")+"' order by zydm");
						SubmitMajorList.DataTextField="zymc";
						SubmitMajorList.DataValueField="zydm";
						SubmitMajorList.DataBind();
						// Each rebind puts back the "--请选择--" entry with an empty value at index
						// 0. DataBind replaces the items, which would otherwise drop it.
						SubmitMajorList.Items.Insert(0,new ListItem("--请选择--",""));
						PageCtrl.SetDrpValue(SubmitMajorList,ds.tjzydm);
						// Directions depend on both the college and the major just selected, so
						// this binding has to follow the SetDrpValue call for SubmitMajorList.
						SubmitDirectionList.DataSource=new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+SubmitCollegeSelectList.SelectedValue.Replace("'","''")+"' and zydm='"+SubmitMajorList.SelectedValue.Replace("'","''")+"'");
						SubmitDirectionList.DataTextField="yjfxmc";
						SubmitDirectionList.DataValueField="yjfxm";
						SubmitDirectionList.DataBind();
						SubmitDirectionList.Items.Insert(0,new ListItem("--请选择--",""));
						PageCtrl.SetDrpValue(SubmitDirectionList,ds.tjyjfx);	
						PageCtrl.SetDrpValue(PoliticsExamList,ds.zzllm);
						PageCtrl.SetDrpValue(ForeignLanguageList,ds.wgym);
						Subject1NameBox.Text = ds.ywk1mc;
						Subject2NameBox.Text = ds.ywk2mc;
						// Scores are shown as plain text. Imagebutton1_Click parses them back with
						// int.Parse, so the boxes must still hold whole numbers when the form is
						// saved.
						PoliticsScoreBox.Text = ds.zzllcj.ToString();
						ForeignScoreBox.Text = ds.wgycj.ToString();
						Subject1ScoreBox.Text = ds.ywk1cj.ToString();
						Subject2ScoreBox.Text = ds.ywk2cj.ToString();
						TotalScoreBox.Text = ds.zcj.ToString();
						PageCtrl.SetDrpValue(SpecialGroupList,ds.xyjrm);
						ExtraInfoBox.Text = ds.kzyxx;
					}
					
				}
			}
		}

		/// <summary>
		/// Fills every drop-down from its lookup table and adds an empty-valued placeholder at
		/// index 0 of each. Page_Load calls it only on the first request, and the chosen values are
		/// then set by the caller.
		/// </summary>
		private void BindDrop()
		{
			string nd = (string)Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"");

			// The display text joins the code and the name with a space, while the value stays the
			// bare code, so SetDrpValue and SelectedValue work with codes only.
			DepartmentList.DataSource=new Comm().GetList("select bmddm+' '+bmdmc bmdmc,bmddm from zs_dm_bmd order by bmddm");
			DepartmentList.DataTextField="bmdmc";
			DepartmentList.DataValueField="bmddm";
			DepartmentList.DataBind();
			DepartmentList.Items.Insert(0,new ListItem("--请选择--",""));
			SubmitCollegeList.DataSource=new Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			SubmitCollegeList.DataTextField="yxmc";
			SubmitCollegeList.DataValueField="yxdm";
			SubmitCollegeList.DataBind();
			SubmitCollegeList.Items.Insert(0,new ListItem("--请选择--",""));
			// The list is preset to the dwdm of the top row of zs_dwxx and then disabled, so the
			// value saved later as tjdwdm always comes from this preset.
			string tjdwdm = new Comm().ExecuteScalar("select top 1 dwdm from zs_dwxx");
			PageCtrl.SetDrpValue(SubmitCollegeList,tjdwdm);
			SubmitCollegeList.Enabled=false;
			// SubmitCollegeSelectList is bound further down, so on first load it has no items
			// here, its SelectedValue is empty and the filter uses yxsh = ''. Page_Load rebinds
			// this list once a college is known.
			SubmitMajorList.DataSource=new Comm().GetList("select zymc,zydm from zs_ss_zydm where nd='"+nd.Replace("'","''")+"' and yxsh='"+SubmitCollegeSelectList.SelectedValue.Replace("'","''")+"' order by zydm");
			SubmitMajorList.DataTextField="zymc";
			SubmitMajorList.DataValueField="zydm";
			SubmitMajorList.DataBind();
			SubmitMajorList.Items.Insert(0,new ListItem("--请选择--",""));
			ApplyCollegeList.DataSource=new Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			ApplyCollegeList.DataTextField="yxmc";
			ApplyCollegeList.DataValueField="yxdm";
			ApplyCollegeList.DataBind();
			ApplyCollegeList.Items.Insert(0,new ListItem("--请选择--",""));
			SubmitCollegeSelectList.DataSource = new Comm().GetList("select yxmc,yxsh from zs_ss_yxsh where nd='"+nd.Replace("'","''")+"' order by yxsh");
			SubmitCollegeSelectList.DataTextField="yxmc";
			SubmitCollegeSelectList.DataValueField="yxsh";
			SubmitCollegeSelectList.DataBind();
			SubmitCollegeSelectList.Items.Insert(0,new ListItem("--请选择--",""));
			MajorList.DataSource = new Comm().GetList("select jwzydm+' '+jwzymc jwzymc,jwzydm from xk_xwzydm order by jwzydm");
			MajorList.DataTextField="jwzymc";
			MajorList.DataValueField="jwzydm";
			MajorList.DataBind();
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));
			
			// As with the majors, both filter values are still empty at this point. Page_Load and
			// drptjzy_SelectedIndexChanged rebind this list once there is a real selection.
			SubmitDirectionList.DataSource=new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+SubmitCollegeSelectList.SelectedValue.Replace("'","''")+"' and zydm='"+SubmitMajorList.SelectedValue.Replace("'","''")+"'");
			SubmitDirectionList.DataTextField="yjfxmc";
			SubmitDirectionList.DataValueField="yjfxm";
			SubmitDirectionList.DataBind();
			SubmitDirectionList.Items.Insert(0,new ListItem("--请选择--",""));
			
			IdTypeList.DataSource=new Comm().GetList("select zjlx,zjlxm from dm_zjlxm order by zjlxm");
			IdTypeList.DataTextField="zjlx";
			IdTypeList.DataValueField="zjlxm";
			IdTypeList.DataBind();
			IdTypeList.Items.Insert(0,new ListItem("--请选择--",""));
			
			EthnicityList.DataSource=new Comm().GetList("select mz,mzm from dm_mz order by mzm");
			EthnicityList.DataTextField="mz";
			EthnicityList.DataValueField="mzm";
			EthnicityList.DataBind();
			EthnicityList.Items.Insert(0,new ListItem("--请选择--",""));
			
			PoliticalStatusList.DataSource=new Comm().GetList("select zzmm,zzmmm from dm_zzmm order by zzmmm");
			PoliticalStatusList.DataTextField="zzmm";
			PoliticalStatusList.DataValueField="zzmmm";
			PoliticalStatusList.DataBind();
			PoliticalStatusList.Items.Insert(0,new ListItem("--请选择--",""));
			
			EducationList.DataSource=new Comm().GetList("select xl,xlm from dm_zhxl ");
			EducationList.DataTextField="xl";
			EducationList.DataValueField="xlm";
			EducationList.DataBind();
			EducationList.Items.Insert(0,new ListItem("--请选择--",""));
			
			DegreeList.DataSource=new Comm().GetList("select * from dm_zhxw ");
			DegreeList.DataTextField="xw";
			DegreeList.DataValueField="xwm";
			DegreeList.DataBind();
			DegreeList.Items.Insert(0,new ListItem("--请选择--",""));
			
			SourceList.DataSource=new Comm().GetList("select * from dm_ksly");
			SourceList.DataTextField="ksly";
			SourceList.DataValueField="kslym";
			SourceList.DataBind();
			SourceList.Items.Insert(0,new ListItem("--请选择--",""));
			
			// Rows whose ksfsm is '22' are left out of the list, so a stored record with that code
			// cannot be selected here.
			ExamTypeList.DataSource=new Comm().GetList("select * from dm_ksfs where ksfsm not in('22')");
			ExamTypeList.DataTextField="ksfs";
			ExamTypeList.DataValueField="ksfsm";
			ExamTypeList.DataBind();
			ExamTypeList.Items.Insert(0,new ListItem("--请选择--",""));
			
			ApplicantCategoryList.DataSource=new Comm().GetList("select * from dm_bklbm");
			ApplicantCategoryList.DataTextField="bklb";
			ApplicantCategoryList.DataValueField="bklbm";
			ApplicantCategoryList.DataBind();
			ApplicantCategoryList.Items.Insert(0,new ListItem("--请选择--",""));

			// This first binding is replaced by the one just below, because DataBind clears the
			// items. The list ends up with code-plus-name text and a single placeholder.
			GraduateCollegeList.DataSource=new Comm().GetList("select yxmc,yxdm from dm_gdyxdw order by yxdm");
			GraduateCollegeList.DataTextField="yxmc";
			GraduateCollegeList.DataValueField="yxdm";
			GraduateCollegeList.DataBind();
			GraduateCollegeList.Items.Insert(0,new ListItem("--请选择--",""));
			
			GraduateCollegeList.DataSource=new Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
			GraduateCollegeList.DataTextField="yxmc";
			GraduateCollegeList.DataValueField="yxdm";
			GraduateCollegeList.DataBind();
			GraduateCollegeList.Items.Insert(0,new ListItem("--请选择--",""));
		
			// DISTINCT keeps each qxdm and qxmc pair once, even if it appears in several rows of
			// zs_xzqh. The same query also feeds HukouDistrictList and BirthProvinceList.
			NativePlaceList.DataSource=new Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
			NativePlaceList.DataTextField="qxmc";
			NativePlaceList.DataValueField="qxdm";
			NativePlaceList.DataBind();
			NativePlaceList.Items.Insert(0,new ListItem("--请选择--",""));
			
			HukouDistrictList.DataSource=new Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
			HukouDistrictList.DataTextField="qxmc";
			HukouDistrictList.DataValueField="qxdm";
			HukouDistrictList.DataBind();
			HukouDistrictList.Items.Insert(0,new ListItem("--请选择--",""));
			
			BirthProvinceList.DataSource=new Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
			BirthProvinceList.DataTextField="qxmc";
			BirthProvinceList.DataValueField="qxdm";
			BirthProvinceList.DataBind();
			BirthProvinceList.Items.Insert(0,new ListItem("--请选择--",""));
			
			// This list uses the ssdm and ssmc columns instead of the qxdm ones and is sorted by
			// name rather than by code.
			drpdass.DataSource=new Comm().GetList("select distinct ssdm+' '+ssmc ssmc,ssdm from zs_xzqh order by ssmc");
			drpdass.DataTextField="ssmc";
			drpdass.DataValueField="ssdm";
			drpdass.DataBind();
			drpdass.Items.Insert(0,new ListItem("--请选择--",""));
			
			// The first character of kskmdm divides zs_ss_tkkm between the two lists: codes
			// starting with '1' go here and codes starting with '2' go to ForeignLanguageList.
			PoliticsExamList.DataSource=new Comm().GetList("select kskmmc,kskmdm from zs_ss_tkkm where left(kskmdm,1)='1' order by kskmdm");
			PoliticsExamList.DataTextField="kskmmc";
			PoliticsExamList.DataValueField="kskmdm";
			PoliticsExamList.DataBind();
			PoliticsExamList.Items.Insert(0,new ListItem("--请选择--",""));
			
			ForeignLanguageList.DataSource=new Comm().GetList("select kskmmc,kskmdm from zs_ss_tkkm where left(kskmdm,1)='2' order by kskmdm");
			ForeignLanguageList.DataTextField="kskmmc";
			ForeignLanguageList.DataValueField="kskmdm";
			ForeignLanguageList.DataBind();
			ForeignLanguageList.Items.Insert(0,new ListItem("--请选择--",""));
			
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches every handler, Page_Load included, so if this call were
		/// removed neither the page setup nor the cascading lists would run.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.SubmitCollegeSelectList.SelectedIndexChanged += new System.EventHandler(this.drpbkyx_SelectedIndexChanged);
			this.SubmitMajorList.SelectedIndexChanged += new System.EventHandler(this.drptjzy_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Reloads the majors when the college changes, keeping the placeholder first.
		/// SubmitDirectionList is not rebound here, so it keeps its old directions until the major
		/// changes.
		/// </summary>
		private void drpbkyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//年度
			string nd = (string)Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"");
			SubmitMajorList.DataSource=new Comm().GetList("select zymc,zydm from zs_ss_zydm where nd='"+nd.Replace("'","''")+"' and yxsh='"+SubmitCollegeSelectList.SelectedValue.Replace("'","''")+"' order by zydm");
			SubmitMajorList.DataTextField="zymc";
			SubmitMajorList.DataValueField="zydm";
			SubmitMajorList.DataBind();
			SubmitMajorList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		//获取最大的考生号
		private string GetMaxKsbh()
		{
			// The SQL takes the last five characters of every ksbh in zs_sbm, finds the highest,
			// adds one and left-pads it with zeros to five digits. For example, a maximum of 41
			// becomes 42, whose length of 2 selects '000', giving '00042'. A result of 100000 or
			// more goes through the else branch unpadded, and an empty table gives NULL because
			// len(NULL) matches no WHEN.
			string strMax = "select case when len(max(right(ksbh,5))+1)=1 then '0000'+convert(varchar,max(right(ksbh,5))+1)";
			strMax += " when len(max(right(ksbh,5))+1)=2 then '000'+convert(varchar,max(right(ksbh,5))+1)";
			strMax += " when len(max(right(ksbh,5))+1)=3 then '00'+convert(varchar,max(right(ksbh,5))+1)";
			strMax += " when len(max(right(ksbh,5))+1)=4 then '0'+convert(varchar,max(right(ksbh,5))+1) ";
			strMax += " else convert(varchar,max(right(ksbh,5))+1) end maxksbh from zs_sbm";
			//单位代码
			string dwdm = (string)Tools.IsDBNull(new Comm().ExecuteScalar("select dwdm from zs_dwxx"),"");
			//年度
			string nd = (string)Tools.IsDBNull(new Comm().ExecuteScalar("select right(zsnd,1) from zs_dwxx"),"");
			//考生方式
			string ksfsm = ExamTypeList.SelectedValue.Substring(1,1);
			string maxValue = new Comm().ExecuteScalar(strMax);
			// The number is built by joining dwdm, the last character of zsnd, that exam-type
			// character, the selected college value and the padded sequence. For example, "10001"
			// + "5" + "1" + "02" + "00042" gives "10001510200042".
			return dwdm+nd+ksfsm+SubmitCollegeSelectList.SelectedValue+maxValue;
		}
		/// <summary>
		/// Saves the form. The lock is checked again at click time, so a record accepted after the
		/// form was opened is not overwritten.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//年度
			string nd = (string)Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"");
			// A new object is filled, so every stored field comes from the controls or from a
			// fixed value below. Only tjksbh is copied from the existing record.
			zs_ss_tjxxbData ds=new zs_ss_tjxxbData();
			TransferRecordService djb=new TransferRecordService();
			string bmh = (Tools.IsNull(Session["loginbmh"],"")).ToString();
			zs_ss_tjxxbData current = djb.GetDetails(nd,bmh);
			if(int.Parse((Tools.IsNull(current.shbj,"0")).ToString())>0)
			{
				MessageLabel.Text = "该信息己受理，不可以修改";
				return;
			}
			ds.nd = nd;
			
			ds.bmh = bmh;
			ds.bmddm = DepartmentList.SelectedValue;
			ds.ksbh = ExamNoBox.Text;
			ds.tjksbh = current.tjksbh;
			ds.xm = NameBox.Text;
			ds.xmpy= PinyinBox.Text;
			ds.zjlx = IdTypeList.SelectedValue;
			ds.zjhm = IdNumberBox.Text;
			ds.csrq = BirthDateBox.Text ;
			ds.mzm = EthnicityList.SelectedValue;
			ds.jgszdm = NativePlaceList.SelectedValue;
			ds.daszdwssm = drpdass.SelectedValue;
			ds.xbm = GenderList.SelectedValue;
			ds.hfm = HukouList.SelectedValue;
			ds.zzmmm = PoliticalStatusList.SelectedValue;
			ds.hkszdm = HukouDistrictList.SelectedValue;
			ds.hkszdxxdz  = HukouAddressBox.Text;
			ds.csdm  = BirthProvinceList.SelectedValue;
			ds.csdxxdz = BirthAddressBox.Text;
			ds.xxgzdw = WorkUnitBox.Text;
			ds.txdz = MailingAddressBox.Text;
			ds.yzbm = PostcodeBox.Text;
			ds.lxdh = PhoneBox.Text;
			ds.dzxx = txtemail.Text;
			ds.byny = GraduationDateBox.Text;
			ds.xlm = EducationList.SelectedValue;
			ds.xlzsbh = EducationCertNoBox.Text;
			ds.xwm = DegreeList.SelectedValue;
			ds.xwzsbh = DegreeCertNoBox.Text;
			ds.bydwm = GraduateCollegeList.SelectedValue;
			// SelectedItem always exists because every list keeps its placeholder, so with no
			// choice made the stored name is the placeholder text "--请选择--" while the code is
			// empty.
			ds.bydwmc = GraduateCollegeList.SelectedItem.Text;
			ds.byzydm = "000000";
			ds.byzymc= GraduateMajorBox.Text;
			ds.kslym = SourceList.SelectedValue;
			ds.bklbm = ApplicantCategoryList.SelectedValue;
			ds.daszdw = ArchiveUnitBox.Text;
			ds.daszdwdz  =ArchiveAddressBox.Text;
			ds.daszdwyzbm = ArchivePostcodeBox.Text;
			ds.jlcf = RewardsBox.Text;
			ds.byxx=RemarksBox.Text;
			ds.bkdwdm=ApplyCollegeList.SelectedValue;
			ds.bkzydm = MajorList.SelectedValue;
			ds.ksfsm = ExamTypeList.SelectedValue;
			ds.tjyxsm = SubmitCollegeSelectList.SelectedValue;
			ds.tjyjfx = SubmitDirectionList.SelectedValue;
			ds.zzllm = PoliticsExamList.SelectedValue;
			ds.zzllmc = PoliticsExamList.SelectedItem.Text;
			ds.wgym = ForeignLanguageList.SelectedValue;
			ds.wgymc = ForeignLanguageList.SelectedItem.Text;
			
			// The two subject codes are fixed as "001" and "002", and only their names come from
			// the text boxes.
			ds.ywk1m = "001";
			ds.ywk1mc = Subject1NameBox.Text;
			ds.ywk2m = "002";
			ds.ywk2mc = Subject2NameBox.Text;
			// These parses run before the try block, so an empty or non-numeric score throws
			// FormatException that the catch below never sees.
			ds.zzllcj = int.Parse(PoliticsScoreBox.Text);
			ds.wgycj = int.Parse(ForeignScoreBox.Text);
			ds.ywk1cj = int.Parse(Subject1ScoreBox.Text);
			ds.ywk2cj = int.Parse(Subject2ScoreBox.Text);
			ds.zcj =  int.Parse(TotalScoreBox.Text);
			ds.xyjrm= SpecialGroupList.SelectedValue;
			ds.kzyxx = ExtraInfoBox.Text;
			// Comes from the disabled SubmitCollegeList, which BindDrop preset to the dwdm of the
			// top row of zs_dwxx.
			ds.tjdwdm = SubmitCollegeList.SelectedValue;
			ds.tjzydm = SubmitMajorList.SelectedValue;
			ds.drbj = "1";
            // The saved record is marked with shbj "0", so after a save it stays editable until
            // that value is set above zero.
            ds.shbj = "0";
			ds.zfbz = "0";

			try
			{
				// The same call is used whether a record already exists or not. Success shows a
				// message and ends the handler; any failure passes the exception's full text to
				// Tools.StringToAlert.
				djb.zs_ss_tjxxbsqAddUpdate(ds);
				PageCtrl.ShowMessage(this,"修改成功！");
				
				return;
			}
			catch(Exception ex)
			{
				Tools.StringToAlert(ex.ToString());
			}

		}

		/// <summary>
		/// Reloads the directions for the selected college and major together, keeping the
		/// placeholder first.
		/// </summary>
		private void drptjzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//按院系脸专业
			SubmitDirectionList.DataSource=new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='"+SubmitCollegeSelectList.SelectedValue.Replace("'","''")+"' and zydm='"+SubmitMajorList.SelectedValue.Replace("'","''")+"'");
			SubmitDirectionList.DataTextField="yjfxmc";
			SubmitDirectionList.DataValueField="yjfxm";
			SubmitDirectionList.DataBind();
			SubmitDirectionList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		
	    /// <summary>
	    /// Sends the browser to Lrtjks_ss.aspx; the single-argument Response.Redirect also ends the
	    /// current response.
	    /// </summary>
	    private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("Lrtjks_ss.aspx");
		}
	}
}
