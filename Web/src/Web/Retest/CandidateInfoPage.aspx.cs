/*
 * A Web Forms page that fills its dropdowns from lookup tables and, when the query string carries
 * ksbh, loads one record from TransferRecordService and copies its fields into the form controls.
 * On the first request Page_Load calls BindDrop, which fills every list and prepends a placeholder
 * item. Only after that are the stored codes selected, because a code can only be selected once
 * its item exists. Three lists cascade: RecommendCollegeDrop filters RecommendMajorDrop by zsnd
 * and college, and college plus major filter RecommendDirectionDrop; the two change handlers
 * repeat these bindings on postback. GetMaxKsbh builds a ksbh string from the unit code, zsnd, the
 * exam type, the college and a padded serial. Each query runs through a new Comm instance, and
 * every value placed into concatenated SQL passes through SqlText first.
 */
namespace Web.Retest
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Admissions5.Component;
    using Admissions5.SystemFramework;

    public class CandidateInfoPage : System.Web.UI.Page
    {
    
        /// <summary>
        /// These protected fields are matched by ID to controls declared in the page markup, so
        /// they are set by the time OnInit and Page_Load run.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList DepartmentDrop;
        protected System.Web.UI.WebControls.DropDownList MajorDrop;
        protected System.Web.UI.WebControls.TextBox NameBox;
        protected System.Web.UI.WebControls.TextBox PinyinBox;
        protected System.Web.UI.WebControls.DropDownList GenderDrop;
        protected System.Web.UI.WebControls.TextBox BirthDateBox;
        protected System.Web.UI.WebControls.DropDownList IdTypeDrop;
        protected System.Web.UI.WebControls.TextBox IdNumberBox;
        protected System.Web.UI.WebControls.DropDownList EthnicityDrop;
        protected System.Web.UI.WebControls.DropDownList HukouTypeDrop;
        protected System.Web.UI.WebControls.DropDownList PoliticalStatusDrop;
        protected System.Web.UI.WebControls.DropDownList EducationDrop;
        protected System.Web.UI.WebControls.DropDownList DegreeDrop;
        protected System.Web.UI.WebControls.DropDownList ActiveServiceDrop;
        protected System.Web.UI.WebControls.DropDownList ExamSourceDrop;
        protected System.Web.UI.WebControls.DropDownList ExamTypeDrop;
        protected System.Web.UI.WebControls.DropDownList ApplicantTypeDrop;
        protected System.Web.UI.WebControls.DropDownList GraduateCollegeDrop;
        protected System.Web.UI.WebControls.TextBox GraduateMajorBox;
        protected System.Web.UI.WebControls.TextBox GraduationDateBox;
        protected System.Web.UI.WebControls.TextBox HukouAddressBox;
        protected System.Web.UI.WebControls.DropDownList BirthProvinceDrop;
        protected System.Web.UI.WebControls.TextBox BirthAddressBox;
        /// <summary>
        /// drpdass holds ssdm codes from zs_xzqh and is set from model.daszdwssm when a record is
        /// loaded.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpdass;
        protected System.Web.UI.WebControls.TextBox ArchiveUnitBox;
        protected System.Web.UI.WebControls.TextBox ArchivePostcodeBox;
        protected System.Web.UI.WebControls.TextBox ArchiveAddressBox;
        protected System.Web.UI.WebControls.TextBox WorkUnitBox;
        protected System.Web.UI.WebControls.TextBox MailAddressBox;
        protected System.Web.UI.WebControls.TextBox PostcodeBox;
        protected System.Web.UI.WebControls.TextBox PhoneBox;
        protected System.Web.UI.WebControls.TextBox AwardsBox;
        protected System.Web.UI.WebControls.TextBox RemarkBox;
        protected System.Web.UI.WebControls.DropDownList ForeignLanguageDrop;
        protected System.Web.UI.WebControls.TextBox txtemail;
        protected System.Web.UI.WebControls.DropDownList PoliticsDrop;
        protected System.Web.UI.WebControls.TextBox RegistrationNoBox;
        protected System.Web.UI.WebControls.DropDownList RecommendUnitDrop;
        protected System.Web.UI.WebControls.DropDownList HukouProvinceDrop;
        protected System.Web.UI.WebControls.DropDownList ApplyCollegeDrop;
        protected System.Web.UI.WebControls.TextBox PoliticsScoreBox;
        protected System.Web.UI.WebControls.TextBox ForeignScoreBox;
        protected System.Web.UI.WebControls.TextBox Subject1ScoreBox;
        protected System.Web.UI.WebControls.TextBox Subject2ScoreBox;
        protected System.Web.UI.WebControls.TextBox TotalScoreBox;
        protected System.Web.UI.WebControls.TextBox ExtraInfoBox;
        protected System.Web.UI.WebControls.DropDownList RecommendMajorDrop;
        protected System.Web.UI.WebControls.DropDownList RecommendDirectionDrop;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.DropDownList RecommendCollegeDrop;
        protected System.Web.UI.WebControls.TextBox ExamineeNumberBox;
        /// <summary>
        /// RecommendExamNoLabel only displays model.tjksbh, while ExamineeNumberBox is an editable
        /// box filled from model.ksbh.
        /// </summary>
        protected System.Web.UI.WebControls.Label RecommendExamNoLabel;
        protected System.Web.UI.WebControls.TextBox Subject1NameBox;
        protected System.Web.UI.WebControls.TextBox Subject2NameBox;
        protected System.Web.UI.WebControls.TextBox EducationCertBox;
        protected System.Web.UI.WebControls.TextBox DegreeCertBox;
        protected System.Web.UI.WebControls.DropDownList NativePlaceDrop;

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' literal in the
        /// concatenated queries; for example, O'Neil becomes O''Neil. A null value becomes the
        /// empty string, so the literal is still well formed.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Does its work on the first request only. On postback it does nothing, so the controls
        /// keep their view-state values and the two cascade handlers take over.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // BindDrop must run before the SetDrpValue calls below, because a value can only
                // be selected once its item is in the list.
                BindDrop();
                // zsnd is read from zs_dwxx with no filter, and this same value keys both
                // GetDetails and the recommended-major query further down.
                string nd = Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
                if (Tools.IsNull(Request.QueryString["ksbh"],"").ToString() != "")
                {
                    // The query-string value is read a second time and passed with nd to
                    // GetDetails; the returned model's fields are then copied one to one into the
                    // matching controls.
                    string YKsbh = Tools.IsNull(Request.QueryString["ksbh"], "").ToString();
                    Admissions5.Component.TransferRecordService service = new Admissions5.Component.TransferRecordService();
                    Admissions5.Common.zs_ss_tjxxbData model = service.GetDetails(nd, YKsbh );
                    RecommendExamNoLabel.Text = model.tjksbh;

                    ExamineeNumberBox.Text = model.ksbh;
                    RegistrationNoBox.Text = model.bmh ;
                    // Dropdowns take the stored code through PageCtrl.SetDrpValue, while text
                    // boxes take the string directly.
                    PageCtrl.SetDrpValue(DepartmentDrop, model.bmddm);
                    NameBox.Text = model.xm ;
                    PinyinBox.Text = model.xmpy;
                    PageCtrl.SetDrpValue(IdTypeDrop, model.zjlx);
                    IdNumberBox.Text = model.zjhm;
                    BirthDateBox.Text = model.csrq;
                    PageCtrl.SetDrpValue(EthnicityDrop, model.mzm);
                    PageCtrl.SetDrpValue(NativePlaceDrop, model.jgszdm);
                    PageCtrl.SetDrpValue(GenderDrop, model.xbm);
                    PageCtrl.SetDrpValue(HukouTypeDrop, model.hfm);
                    PageCtrl.SetDrpValue(PoliticalStatusDrop, model.zzmmm);
                    PageCtrl.SetDrpValue(HukouProvinceDrop, model.hkszdm);
                    HukouAddressBox.Text = model.hkszdxxdz;
                    PageCtrl.SetDrpValue(BirthProvinceDrop, model.csdm);
                    BirthAddressBox.Text = model.csdxxdz;
                    WorkUnitBox.Text = model.xxgzdw;
                    MailAddressBox.Text = model.txdz;
                    PostcodeBox.Text = model.yzbm;
                    PhoneBox.Text = model.lxdh;
                    txtemail.Text = model.dzxx;
                    GraduationDateBox.Text = model.byny;
                    PageCtrl.SetDrpValue(EducationDrop, model.xlm);
                    EducationCertBox.Text = model.xlzsbh;
                    PageCtrl.SetDrpValue(DegreeDrop, model.xwm);
                    DegreeCertBox.Text = model.xwzsbh;
                    PageCtrl.SetDrpValue(GraduateCollegeDrop, model.bydwm);
                    GraduateMajorBox.Text = model.byzymc;
                    PageCtrl.SetDrpValue(ExamSourceDrop, model.kslym);
                    PageCtrl.SetDrpValue(ApplicantTypeDrop, model.bklbm);
                    PageCtrl.SetDrpValue(drpdass, model.daszdwssm);
                    ArchiveUnitBox.Text = model.daszdw;
                    ArchiveAddressBox.Text = model.daszdwdz;
                    ArchivePostcodeBox.Text = model.daszdwyzbm;
                    AwardsBox.Text = model.jlcf;
                    RemarkBox.Text = model.byxx;
                    PageCtrl.SetDrpValue(ApplyCollegeDrop, model.bkdwdm);
                    PageCtrl.SetDrpValue(MajorDrop, model.bkzydm);
                    PageCtrl.SetDrpValue(ExamTypeDrop, model.ksfsm);
                    // Order matters from here. The college is selected first, then majors are
                    // bound for that college, then the major is selected, then directions are
                    // bound for college plus major. BindDrop bound majors and directions before
                    // any college was chosen, so without this rebinding model.tjzydm and
                    // model.tjyjfx would find no matching items.
                    PageCtrl.SetDrpValue(RecommendCollegeDrop, model.tjyxsm);
                    RecommendMajorDrop.DataSource = new Comm().GetList("select zymc,zydm from zs_ss_zydm where nd='" + SqlText(nd) + "' and yxsh='" + SqlText(RecommendCollegeDrop.SelectedValue) + "' order by zydm");
                    RecommendMajorDrop.DataTextField = "zymc";
                    RecommendMajorDrop.DataValueField = "zydm";
                    RecommendMajorDrop.DataBind();
                    // The placeholder is inserted after DataBind because DataBind replaces the
                    // items; index 0 with value "" stands for nothing chosen.
                    RecommendMajorDrop.Items.Insert(0, new ListItem("--请选择--", ""));
                    PageCtrl.SetDrpValue(RecommendMajorDrop, model.tjzydm);
                    RecommendDirectionDrop.DataSource = new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='" + SqlText(RecommendCollegeDrop.SelectedValue) + "' and zydm='" + SqlText(RecommendMajorDrop.SelectedValue) + "'");
                    RecommendDirectionDrop.DataTextField = "yjfxmc";
                    RecommendDirectionDrop.DataValueField = "yjfxm";
                    RecommendDirectionDrop.DataBind();
                    RecommendDirectionDrop.Items.Insert(0, new ListItem("--请选择--", ""));
                    PageCtrl.SetDrpValue(RecommendDirectionDrop, model.tjyjfx);
                    PageCtrl.SetDrpValue(PoliticsDrop,model.zzllm );
                    PageCtrl.SetDrpValue(ForeignLanguageDrop, model.wgym);
                    Subject1NameBox.Text = model.ywk1mc;
                    Subject2NameBox.Text = model.ywk2mc;
                    // Scores are shown through ToString on the model's fields, so the text is the
                    // default formatting of whatever type those fields have.
                    PoliticsScoreBox.Text = model.zzllcj.ToString();
                    ForeignScoreBox.Text = model.wgycj.ToString();
                    Subject1ScoreBox.Text = model.ywk1cj.ToString();
                    Subject2ScoreBox.Text = model.ywk2cj.ToString();
                    TotalScoreBox.Text = model.zcj.ToString();
                    PageCtrl.SetDrpValue(ActiveServiceDrop, model.xyjrm);
                    ExtraInfoBox.Text = model.kzyxx;
                }
            }
        }
        #region BindDrop 绑定下拉列表信息
        /// <summary>
        /// Every dropdown is filled the same way: set DataSource from Comm.GetList, name the text
        /// and value columns, DataBind, then insert the placeholder at index 0.
        /// </summary>
        private void BindDrop()
        {

            string nd = Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();

            // Queries of this shape join code and name in SQL (bmddm+' '+bmdmc), so the shown text
            // starts with the code while the value is the bare code.
            DepartmentDrop.DataSource = new Comm().GetList("select bmddm+' '+bmdmc bmdmc,bmddm from zs_dm_bmd order by bmddm");
            DepartmentDrop.DataTextField = "bmdmc";
            DepartmentDrop.DataValueField = "bmddm";
            DepartmentDrop.DataBind();
            DepartmentDrop.Items.Insert(0, new ListItem("--请选择--", ""));
            //本科院校
            RecommendUnitDrop.DataSource = new Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
            RecommendUnitDrop.DataTextField = "yxmc";
            RecommendUnitDrop.DataValueField = "yxdm";
            RecommendUnitDrop.DataBind();
            RecommendUnitDrop.Items.Insert(0, new ListItem("--请选择--", ""));
            // RecommendUnitDrop is preset to the first dwdm in zs_dwxx and then disabled, so the
            // user cannot pick another unit in this list.
            string sqlcmd2 = "select top 1 dwdm from zs_dwxx";
            String tzrmc = new Comm().ExecuteScalar(sqlcmd2);
            
            PageCtrl.SetDrpValue(RecommendUnitDrop, tzrmc);
            RecommendUnitDrop.Enabled = false;  
            // RecommendCollegeDrop is not bound until further down, so its SelectedValue is empty
            // here and the query filters on yxsh=''. Page_Load and drpbkyx_SelectedIndexChanged
            // rebind this list once a college is known.
            RecommendMajorDrop.DataSource = new Comm().GetList("select zymc,zydm from zs_ss_zydm where nd='" + SqlText(nd) + "' and yxsh='" + SqlText(RecommendCollegeDrop.SelectedValue) + "' order by zydm");
            RecommendMajorDrop.DataTextField = "zymc";
            RecommendMajorDrop.DataValueField = "zydm";
            RecommendMajorDrop.DataBind();
            RecommendMajorDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            ApplyCollegeDrop.DataSource = new Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
            ApplyCollegeDrop.DataTextField = "yxmc";
            ApplyCollegeDrop.DataValueField = "yxdm";
            ApplyCollegeDrop.DataBind();
            ApplyCollegeDrop.Items.Insert(0, new ListItem("--请选择--", ""));
            // Lists only the yxsh entries recorded for the current zsnd value.
            RecommendCollegeDrop.DataSource = new Comm().GetList("select yxmc,yxsh from zs_ss_yxsh where nd='" + SqlText(nd) + "' order by yxsh");
            RecommendCollegeDrop.DataTextField = "yxmc";
            RecommendCollegeDrop.DataValueField = "yxsh";
            RecommendCollegeDrop.DataBind();
            RecommendCollegeDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            MajorDrop.DataSource = new Comm().GetList("select jwzydm+' '+jwzymc jwzymc,jwzydm from xk_xwzydm order by jwzydm");
            MajorDrop.DataTextField = "jwzymc";
            MajorDrop.DataValueField = "jwzydm";
            MajorDrop.DataBind();
            MajorDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            // Both filters here come from lists with no selection yet, so this list starts with
            // the placeholder plus whatever rows match empty codes.
            RecommendDirectionDrop.DataSource = new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='" + SqlText(RecommendCollegeDrop.SelectedValue) + "' and zydm='" + SqlText(RecommendMajorDrop.SelectedValue) + "'");
            RecommendDirectionDrop.DataTextField = "yjfxmc";
            RecommendDirectionDrop.DataValueField = "yjfxm";
            RecommendDirectionDrop.DataBind();
            RecommendDirectionDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            IdTypeDrop.DataSource = new Comm().GetList("select zjlx,zjlxm from dm_zjlxm order by zjlxm");
            IdTypeDrop.DataTextField = "zjlx";
            IdTypeDrop.DataValueField = "zjlxm";
            IdTypeDrop.DataBind();
            IdTypeDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            EthnicityDrop.DataSource = new Comm().GetList("select mz,mzm from dm_mz order by mzm");
            EthnicityDrop.DataTextField = "mz";
            EthnicityDrop.DataValueField = "mzm";
            EthnicityDrop.DataBind();
            EthnicityDrop.Items.Insert(0, new ListItem("--请选择--", ""));


            PoliticalStatusDrop.DataSource = new Comm().GetList("select zzmm,zzmmm from dm_zzmm order by zzmmm");

            PoliticalStatusDrop.DataTextField = "zzmm";
            PoliticalStatusDrop.DataValueField = "zzmmm";
            PoliticalStatusDrop.DataBind();
            PoliticalStatusDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            EducationDrop.DataSource = new Comm().GetList("select xl,xlm from dm_zhxl ");
            EducationDrop.DataTextField = "xl";
            EducationDrop.DataValueField = "xlm";
            EducationDrop.DataBind();
            EducationDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            // select * relies on the table having xw and xwm columns for the text and value
            // fields.
            DegreeDrop.DataSource = new Comm().GetList("select * from dm_zhxw ");
            DegreeDrop.DataTextField = "xw";
            DegreeDrop.DataValueField = "xwm";
            DegreeDrop.DataBind();
            DegreeDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            ExamSourceDrop.DataSource = new Comm().GetList("select * from dm_ksly");
            ExamSourceDrop.DataTextField = "ksly";
            ExamSourceDrop.DataValueField = "kslym";
            ExamSourceDrop.DataBind();
            ExamSourceDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            // Exam types with ksfsm '22' are left out of the list.
            ExamTypeDrop.DataSource = new Comm().GetList("select * from dm_ksfs where ksfsm not in('22')");
            ExamTypeDrop.DataTextField = "ksfs";
            ExamTypeDrop.DataValueField = "ksfsm";
            ExamTypeDrop.DataBind();
            ExamTypeDrop.Items.Insert(0, new ListItem("--请选择--", ""));


            ApplicantTypeDrop.DataSource = new Comm().GetList("select * from dm_bklbm");
            ApplicantTypeDrop.DataTextField = "bklb";
            ApplicantTypeDrop.DataValueField = "bklbm";
            ApplicantTypeDrop.DataBind();
            ApplicantTypeDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            GraduateCollegeDrop.DataSource = new Comm().GetList("select yxmc,yxdm from dm_gdyxdw order by yxdm");
            GraduateCollegeDrop.DataTextField = "yxmc";
            GraduateCollegeDrop.DataValueField = "yxdm";
            GraduateCollegeDrop.DataBind();
            GraduateCollegeDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            // This second binding replaces the items from the one just above, so the list that
            // remains shows the code followed by the name.
            GraduateCollegeDrop.DataSource = new Comm().GetList("select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxdm");
            GraduateCollegeDrop.DataTextField = "yxmc";
            GraduateCollegeDrop.DataValueField = "yxdm";
            GraduateCollegeDrop.DataBind();
            GraduateCollegeDrop.Items.Insert(0, new ListItem("--请选择--", ""));
            // NativePlaceDrop, HukouProvinceDrop and BirthProvinceDrop each run the same distinct
            // qxdm query on zs_xzqh, one round trip per list.
            NativePlaceDrop.DataSource = new Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
            NativePlaceDrop.DataTextField = "qxmc";
            NativePlaceDrop.DataValueField = "qxdm";
            NativePlaceDrop.DataBind();
            NativePlaceDrop.Items.Insert(0, new ListItem("--请选择--", ""));
            HukouProvinceDrop.DataSource = new Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
            HukouProvinceDrop.DataTextField = "qxmc";
            HukouProvinceDrop.DataValueField = "qxdm";
            HukouProvinceDrop.DataBind();
            HukouProvinceDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            BirthProvinceDrop.DataSource = new Comm().GetList("select distinct qxdm+' '+qxmc qxmc,qxdm from zs_xzqh");
            BirthProvinceDrop.DataTextField = "qxmc";
            BirthProvinceDrop.DataValueField = "qxdm";
            BirthProvinceDrop.DataBind();
            BirthProvinceDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            // drpdass uses the ssdm level of zs_xzqh rather than qxdm and is ordered by its
            // display text.
            drpdass.DataSource = new Comm().GetList("select distinct ssdm+' '+ssmc ssmc,ssdm from zs_xzqh order by ssmc");
            drpdass.DataTextField = "ssmc";
            drpdass.DataValueField = "ssdm";
            drpdass.DataBind();
            drpdass.Items.Insert(0, new ListItem("--请选择--", ""));
            // PoliticsDrop takes the zs_ss_tkkm subjects whose kskmdm starts with '1';
            // ForeignLanguageDrop below takes those starting with '2'.
            PoliticsDrop.DataSource = new Comm().GetList("select kskmmc,kskmdm from zs_ss_tkkm where left(kskmdm,1)='1' order by kskmdm");
            PoliticsDrop.DataTextField = "kskmmc";
            PoliticsDrop.DataValueField = "kskmdm";
            PoliticsDrop.DataBind();
            PoliticsDrop.Items.Insert(0, new ListItem("--请选择--", ""));

            ForeignLanguageDrop.DataSource = new Comm().GetList("select kskmmc,kskmdm from zs_ss_tkkm where left(kskmdm,1)='2' order by kskmdm");
            ForeignLanguageDrop.DataTextField = "kskmmc";
            ForeignLanguageDrop.DataValueField = "kskmdm";
            ForeignLanguageDrop.DataBind();
            ForeignLanguageDrop.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the handlers before base.OnInit raises Init, so Page_Load
        /// and both SelectedIndexChanged handlers are in place on every request.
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
            this.RecommendCollegeDrop.SelectedIndexChanged += new System.EventHandler(this.drpbkyx_SelectedIndexChanged);
            this.RecommendMajorDrop.SelectedIndexChanged += new System.EventHandler(this.drptjzy_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        #region 获取考生编号
        /// <summary>
        /// Runs on postback when RecommendCollegeDrop changes. It rebinds majors for the newly
        /// chosen college and the current zsnd, which resets the major selection to the
        /// placeholder. RecommendDirectionDrop is left as it was.
        /// </summary>
        private void drpbkyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string nd = Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
                RecommendMajorDrop.DataSource = new Comm().GetList("select zymc,zydm from zs_ss_zydm where nd='" + SqlText(nd) + "' and yxsh='" + SqlText(RecommendCollegeDrop.SelectedValue) + "' order by zydm");
                RecommendMajorDrop.DataTextField = "zymc";
                RecommendMajorDrop.DataValueField = "zydm";
                RecommendMajorDrop.DataBind();
                RecommendMajorDrop.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Builds a ksbh candidate from a serial one above the largest five-character ksbh suffix
        /// in zs_sbm, zero-padded to five digits by the CASE. For example, a largest suffix of
        /// 00041 gives 41+1=42, length 2, so '000' is prefixed to give 00042. A result of 100000
        /// has six digits and matches no padding branch, so it passes through unpadded.
        /// </summary>
        string GetMaxKsbh()
        {
            string MaxSql = "select case when len(max(right(ksbh,5))+1)=1 then '0000'+convert(varchar,max(right(ksbh,5))+1)";
            MaxSql += " when len(max(right(ksbh,5))+1)=2 then '000'+convert(varchar,max(right(ksbh,5))+1)";
            MaxSql += " when len(max(right(ksbh,5))+1)=3 then '00'+convert(varchar,max(right(ksbh,5))+1)";
            MaxSql += " when len(max(right(ksbh,5))+1)=4 then '0'+convert(varchar,max(right(ksbh,5))+1) ";
            MaxSql += " else convert(varchar,max(right(ksbh,5))+1) end maxksbh from zs_sbm" ;
            string kslx = Tools.IsDBNull(new Comm().ExecuteScalar("select dwdm from zs_dwxx"),"").ToString();
            string nd = Tools.IsDBNull(new Comm().ExecuteScalar("select right(zsnd,1) from zs_dwxx"),"").ToString();
            // Substring(1,1) takes the second character of the selected exam-type code. The code
            // must be at least two characters long; the empty placeholder value makes Substring
            // throw ArgumentOutOfRangeException.
            string ksfs_s = ExamTypeDrop.SelectedValue.Substring(1, 1);
            string maxksbhs = new Comm().ExecuteScalar(MaxSql);
            // The parts are joined with no separators, so the length of each part decides where
            // the next one begins in the result.
            return kslx + nd + ksfs_s + RecommendCollegeDrop.SelectedValue + maxksbhs;
        }
        #endregion

        /// <summary>
        /// Runs on postback when RecommendMajorDrop changes and rebinds directions filtered by both
        /// college and major. It therefore relies on RecommendCollegeDrop still holding the college
        /// the majors were bound for.
        /// </summary>
        private void drptjzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            RecommendDirectionDrop.DataSource = new Comm().GetList("select yjfxmc,yjfxm from zs_ss_yjfx where yxsh='" + SqlText(RecommendCollegeDrop.SelectedValue) + "' and zydm='" + SqlText(RecommendMajorDrop.SelectedValue) + "'");
            
            RecommendDirectionDrop.DataTextField = "yjfxmc";
            RecommendDirectionDrop.DataValueField = "yjfxm";
            RecommendDirectionDrop.DataBind();
            RecommendDirectionDrop.Items.Insert(0, new ListItem("--请选择--", ""));
        }
    }
}
