/*
 * Lets a logged-in applicant view and edit their prior education record (bachelor degree,
 * undergraduate study, master and doctor degree and graduation) while the registration window is
 * open. On the first request, Page_Load checks the session and reads the window's start and end
 * dates. Outside the window it shows a notice table; inside it, it fills the dropdowns and loads
 * the stored record through zs_bswbxxb.GetDetails. PageEnable and btnSave_Click both re-read the
 * sqshzt status: 1, 2 and 4 lock the inputs, and only 0 and 3 allow a save. A save converts each
 * month field to yyyyMM, checks that each filled section is complete, calls Update, and moves on
 * to bmxxedit2.aspx.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using Admissions5.Common;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Infragistics.WebUI.WebDataInput;


namespace bszs
{
	/// <summary>
	/// Code-behind for the education-record step. It keeps no state of its own beyond the controls
	/// and the comm helper, so every request re-reads the session user's row.
	/// </summary>
	public class bmxxedit1 : System.Web.UI.Page
	{

    /// <summary>
    /// Shows why the form is hidden: either the deadline has passed or the window has not opened
    /// yet.
    /// </summary>
    protected System.Web.UI.WebControls.Label MessageLabel;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.ValidationSummary valSum;
    /// <summary>
    /// NotOpenTable and FormTable are shown one at a time; Page_Load picks which one is visible
    /// from the window dates.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlTable NotOpenTable;
    protected System.Web.UI.HtmlControls.HtmlTable FormTable;
    protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BachelorDegreeDateEdit;
    protected System.Web.UI.WebControls.TextBox BachelorCertNo;
    protected System.Web.UI.WebControls.TextBox UndergradCertNo;
    protected System.Web.UI.WebControls.DropDownList UndergradStudyModeDrop;
    protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit MasterGraduationDate;
    protected System.Web.UI.WebControls.TextBox MasterCertNo;
    protected System.Web.UI.WebControls.DropDownList CurrentEducationDrop;
    protected System.Web.UI.WebControls.TextBox RegistrationNo;
    protected System.Web.UI.WebControls.TextBox BachelorUnit;
    /// <summary>
    /// Each *Code textbox holds the code paired with the name in the textbox beside it. Both are
    /// loaded and saved together, and each clear button blanks both.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox BachelorUnitCode;
    protected System.Web.UI.WebControls.TextBox UndergradUnit;
    protected System.Web.UI.WebControls.TextBox UndergradUnitCode;
    protected System.Web.UI.WebControls.TextBox MasterUnit;
    protected System.Web.UI.WebControls.TextBox MasterUnitCode;
    protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit MasterDegreeDate;
    protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit DoctorDegreeDate;
    protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit DoctorGraduationDate;
    protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit UndergradGraduationDate;
    protected System.Web.UI.WebControls.Button btnback;
    protected System.Web.UI.WebControls.TextBox MasterMajorCode;
    protected System.Web.UI.WebControls.DropDownList MasterDegreeModeDrop;
    protected System.Web.UI.WebControls.TextBox MasterDegreeCertNo;
    protected System.Web.UI.WebControls.TextBox MasterGraduationUnit;
    protected System.Web.UI.WebControls.TextBox MasterGraduationUnitCode;
    protected System.Web.UI.WebControls.TextBox MasterGraduationMajor;
    protected System.Web.UI.WebControls.TextBox MasterDegreeMajorCode;
    protected System.Web.UI.WebControls.TextBox MasterDegreeMajor;
    protected System.Web.UI.WebControls.TextBox DegreeName;
    protected System.Web.UI.WebControls.TextBox DegreeCode;
    protected System.Web.UI.WebControls.TextBox UndergradMajor;
    protected System.Web.UI.WebControls.TextBox UndergradMajorCode;
    protected System.Web.UI.WebControls.TextBox BachelorMajor;
    protected System.Web.UI.WebControls.TextBox BachelorMajorCode;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator16;
    protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
    protected System.Web.UI.WebControls.Button ClearBachelorUnitButton;
    /// <summary>
    /// Button1 to Button8 (with ClearBachelorUnitButton) each clear one name/code pair; see the
    /// handlers at the end of the class.
    /// </summary>
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.Button Button3;
    protected System.Web.UI.WebControls.Button Button4;
    protected System.Web.UI.WebControls.Button Button5;
    protected System.Web.UI.WebControls.Button Button6;
    protected System.Web.UI.WebControls.Button Button7;
    protected System.Web.UI.WebControls.Button Button8;
    protected System.Web.UI.WebControls.TextBox DoctorUnit;
    protected System.Web.UI.WebControls.TextBox DoctorMajor;
    protected System.Web.UI.WebControls.TextBox DoctorUnitCode;
    protected System.Web.UI.WebControls.TextBox DoctorMajorCode;
    protected System.Web.UI.WebControls.TextBox DoctorGraduationUnit;
    protected System.Web.UI.WebControls.TextBox DoctorGraduationUnitCode;

    /// <summary>
    /// Shared query helper used for every raw SQL lookup on this page (window dates, status,
    /// dropdown lists, degree name).
    /// </summary>
    private Comm comm = new Comm();

    #region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
    {
      // Passing true ends the request at once, so no other part of Page_Load runs for a visitor
      // without a session.
      if (Session["loginuserid"] == null)
        Response.Redirect("login.aspx", true);
      if (!Page.IsPostBack)
      {
        // These headers stop the browser from caching the form, so going back always reloads the
        // current record.
        Response.Buffer = true;
        Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";

        // Style 120 in convert() yields yyyy-MM-dd, which DateTime.Parse reads as midnight of that
        // day. Both dates come from the zs_bszsbmsz row flagged currentxq='1'.
        DateTime date = DateTime.Parse(comm.ExecuteScalar("select convert(varchar(10),wbjzrq,120) from zs_bszsbmsz where currentxq='1' ").ToString());
        DateTime date2 = DateTime.Parse(comm.ExecuteScalar("select convert(varchar(10),wbksrq,120) from zs_bszsbmsz where currentxq='1' ").ToString());
        // The deadline day itself stays open. For a deadline of the 10th, date.AddDays(1) is the
        // 11th at 00:00, so at 23:59 on the 10th the form still shows.
        if (System.DateTime.Now >= date.AddDays(1))
        {
          MessageLabel.Text = "报名截止时间:" + date.ToString("yyyy年MM月dd日") + ", 已经过了报名时段,请与研究生院联系!";
          FormTable.Visible = false;
          NotOpenTable.Visible = true;
          // PageEnable still runs even though the form is hidden. It needs the status row to
          // exist, because int.Parse fails on a missing or non-numeric value.
          PageEnable();
        }
        else if (System.DateTime.Now <= date2)
        {
          MessageLabel.Text = "报名开放时间:"+date2.ToString("yyyy年MM月dd日") + "--" + date.ToString("yyyy年MM月dd日");
          FormTable.Visible = false;
          NotOpenTable.Visible = true;
          PageEnable();
        }
        else
        {
          FormTable.Visible = true;
          NotOpenTable.Visible = false;
          // The dropdowns are filled before BindData so that the stored codes can be selected in
          // them.
          BindDrop();
          BindData();
        }
      }
    }
      /// <summary>
      /// 绑定下拉框
      /// </summary>
    private void BindDrop()
    {
      // Each list binds code values (dm, xwfsm, xlm) behind display names. The blank "--请选择--"
      // item is inserted after DataBind so that binding does not remove it. btnSave_Click treats
      // its empty value as "nothing chosen".
      UndergradStudyModeDrop.DataSource = comm.GetList("select * from dm_bkxxxs_bs");
      UndergradStudyModeDrop.DataTextField = "dmmc";
      UndergradStudyModeDrop.DataValueField = "dm";
      UndergradStudyModeDrop.DataBind();
      UndergradStudyModeDrop.Items.Insert(0, new ListItem("--请选择--", ""));
      MasterDegreeModeDrop.DataSource = comm.GetList("select * from dm_xwfs_bs");
      MasterDegreeModeDrop.DataTextField = "xwfs";
      MasterDegreeModeDrop.DataValueField = "xwfsm";
      MasterDegreeModeDrop.DataBind();
      MasterDegreeModeDrop.Items.Insert(0, new ListItem("--请选择--", ""));
      CurrentEducationDrop.DataSource = comm.GetList("select * from dm_zhxl_bs");
      CurrentEducationDrop.DataTextField = "xl";
      CurrentEducationDrop.DataValueField = "xlm";
      CurrentEducationDrop.DataBind();
      CurrentEducationDrop.Items.Insert(0, new ListItem("--请选择--", ""));
    }
    /// <summary>
    /// 页面有效性控制
    /// </summary>
    private void PageEnable()
    {

      // Status lookup for the session user, with single quotes doubled inside the SQL literal. The
      // same query is repeated in btnSave_Click.
      string sqshzt = comm.ExecuteScalar("select sqshzt from zs_bswbxxb where userid='"+Tools.IsNull(Session["loginuserid"],"").ToString().Replace("'", "''")+"'");
      // Statuses 1, 2 and 4 disable the visible inputs and clear buttons. Statuses 0 and 3 leave
      // them editable, which matches the statuses btnSave_Click accepts. The *Code textboxes are
      // not changed here.
      if((int.Parse(sqshzt)==1)||(int.Parse(sqshzt)==2)||(int.Parse(sqshzt)==4))
      {
        ClearBachelorUnitButton.Enabled = false;
        Button1.Enabled = false;
        Button2.Enabled = false;
        Button3.Enabled = false;
        Button4.Enabled = false;
        Button5.Enabled = false;
        Button6.Enabled = false;
        Button7.Enabled = false;
        Button8.Enabled = false;
        BachelorUnit.Enabled = false;
        BachelorMajor.Enabled = false;
        BachelorDegreeDateEdit.Enabled = false;
        BachelorCertNo.Enabled = false;
        UndergradUnit.Enabled = false;
        UndergradMajor.Enabled = false;
        UndergradGraduationDate.Enabled = false;
        UndergradCertNo.Enabled = false;
        UndergradStudyModeDrop.Enabled = false;
        MasterUnit.Enabled = false;
        MasterGraduationDate.Enabled = false;
        MasterCertNo.Enabled = false;
        CurrentEducationDrop.Enabled = false;
        RegistrationNo.Enabled = false;
        MasterDegreeMajor.Enabled = false;
        MasterDegreeDate.Enabled = false;
        MasterDegreeCertNo.Enabled = false;
        MasterDegreeModeDrop.Enabled = false;
        MasterGraduationUnit.Enabled = false;
        MasterGraduationMajor.Enabled = false;
        DegreeName.Enabled = false;
        DoctorUnit.Enabled = false;
        DoctorMajor.Enabled = false;
        DoctorDegreeDate.Enabled = false;
        DoctorGraduationUnit.Enabled = false;
        DoctorGraduationDate.Enabled = false;

      }
    }
    /// <summary>
    /// 绑定考生报名信息
    /// </summary>
    private void BindData()
    {
      Admissions5.Common.zs_bswbxxbData myinfo = new Admissions5.Common.zs_bswbxxbData();
      Admissions5.Component.zs_bswbxxb ident = new zs_bswbxxb();
      // Loads the whole stored record for the session user. The dropdowns must already be bound,
      // as Page_Load ensures.
      myinfo = ident.GetDetails (Tools.IsNull(Session["loginuserid"], "").ToString());
      BachelorUnit.Text = myinfo.xsxwdw;
      BachelorUnitCode.Text = myinfo.xsxwdwm;
      BachelorMajor.Text = myinfo.xsxwzymc;
      BachelorMajorCode.Text = myinfo.xsxwzydm;
      // Month fields are stored as yyyyMM and shown as "yyyy年MM月". For example, "201907" becomes
      // "2019年07月". A non-blank value must be at least six characters long, or Substring fails.
      if (myinfo.xsxwny.Trim() != "")
        BachelorDegreeDateEdit.Text = myinfo.xsxwny.Substring(0, 4) + "年" + myinfo.xsxwny.Substring(4, 2)+ "月";
      BachelorCertNo.Text = myinfo.xsxwzsbh;
      UndergradUnit.Text = myinfo.bkbydwmc;
      UndergradUnitCode.Text = myinfo.bkbydwm;
      UndergradMajor.Text = myinfo.bkbyzymc;
      UndergradMajorCode.Text = myinfo.bkbyzydm;
      if (myinfo.bkbyny.Trim() != "")
        UndergradGraduationDate.Text = myinfo.bkbyny.Substring(0, 4) + "年" + myinfo.bkbyny.Substring(4, 2) + "月";
      UndergradCertNo.Text = myinfo.bkbyzsbh;
      // The stored bkxxxs code is passed to PageCtrl.SetDrpValue together with the dropdown bound
      // in BindDrop.
      PageCtrl.SetDrpValue(UndergradStudyModeDrop, myinfo.bkxxxs);
      MasterUnit.Text = myinfo.ssxwdw;
      MasterUnitCode.Text = myinfo.ssxwdwm;
      MasterDegreeMajor.Text = myinfo.ssxwzymc;
      MasterDegreeMajorCode.Text = myinfo.ssxwzydm;
      DoctorUnit.Text = myinfo.bsxwdw;
      DoctorUnitCode.Text = myinfo.bsxwdwm;
      DoctorMajor.Text = myinfo.bsxwzymc;
      DoctorMajorCode.Text = myinfo.bsxwzydm;
      if (myinfo.bsxwny.Trim() != "")
        DoctorDegreeDate.Text = myinfo.bsxwny.Substring(0, 4) + "年" + myinfo.bsxwny.Substring(4, 2) + "月";
      DoctorGraduationUnit.Text = myinfo.bsbydw;
      DoctorGraduationUnitCode.Text = myinfo.bsbydwm;
      if (myinfo.bsbyny.Trim() != "")
        DoctorGraduationDate.Text = myinfo.bsbyny.Substring(0, 4) + "年" + myinfo.bsbyny.Substring(4, 2) + "月";
      MasterGraduationMajor.Text = myinfo.ssbyzymc;
      MasterMajorCode.Text = myinfo.ssbyzydm;
      PageCtrl.SetDrpValue(MasterDegreeModeDrop, myinfo.ssxwfs);
      MasterGraduationUnit.Text = myinfo.ssbydw;
      MasterGraduationUnitCode.Text = myinfo.ssbydwm;
      MasterDegreeCertNo.Text = myinfo.ssxwzsbh;
      if (myinfo.ssxwny.Trim() != "")
        MasterDegreeDate.Text = myinfo.ssxwny.Substring(0, 4) + "年" + myinfo.ssxwny.Substring(4, 2) + "月";
      if (myinfo.ssbyny.Trim() != "")
        MasterGraduationDate.Text = myinfo.ssbyny.Substring(0, 4) + "年" + myinfo.ssbyny.Substring(4, 2) + "月";
      MasterCertNo.Text = myinfo.ssbyzsbh;
      // Only the degree code xwm is stored, so its display name is looked up in dm_xwlx_bs. A null
      // code is queried as an empty string, and the raw code goes into DegreeCode.
      DegreeName.Text = Tools.IsNull(comm.ExecuteScalar("select dmmc from dm_xwlx_bs where dm='" + (myinfo.xwm == null ? "" : myinfo.xwm.Replace("'", "''")) + "'").ToString(), "").ToString();
      DegreeCode.Text = myinfo.xwm;
      PageCtrl.SetDrpValue(CurrentEducationDrop, myinfo.xlm);
      RegistrationNo.Text = myinfo.zcxh;
      // Called again after loading, so a locked status disables the filled-in form as well.
      PageEnable();
    }
    #endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and Click handlers are
			// attached before those events can fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
      ClearBachelorUnitButton.Click += new EventHandler(ClearBachelorUnitButton_Click);
      Button1.Click += new EventHandler(Button1_Click);
      Button2.Click += new EventHandler(Button2_Click);
      Button3.Click += new EventHandler(Button3_Click);
      Button4.Click += new EventHandler(Button4_Click);
      Button5.Click += new EventHandler(Button5_Click);
      Button6.Click += new EventHandler(Button6_Click);
      Button7.Click += new EventHandler(Button7_Click);
      Button8.Click += new EventHandler(Button8_Click);
      btnback.Click += new EventHandler(btnback_Click);
      btnSave.Click+=new EventHandler(btnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
    #endregion

    /// <summary>
    /// 保存考生报名信息
    /// </summary>
    private void btnSave_Click(object sender, System.EventArgs e)
    {
      // The status is read again at save time instead of relying on which controls were disabled
      // when the page was drawn.
      string sqshzt = comm.ExecuteScalar("select sqshzt from zs_bswbxxb where userid='" + Tools.IsNull(Session["loginuserid"], "").ToString().Replace("'", "''") + "'");
      // Only statuses 0 and 3 write anything. With any other status the update is skipped, but the
      // redirect below still runs.
      if ((int.Parse(sqshzt) == 0) || (int.Parse(sqshzt) == 3))
      {
        zs_bswbxxbData myinfo = new zs_bswbxxbData();
        zs_bswbxxb ident = new zs_bswbxxb();
        // The stored record is loaded first, so fields this page does not edit keep their values
        // when Update writes the object back.
        myinfo = ident.GetDetails(Tools.IsNull(Session["loginuserid"], "").ToString());
        myinfo.xsxwdw = BachelorUnit.Text;
        myinfo.xsxwdwm = BachelorUnitCode.Text;
        myinfo.xsxwzymc = BachelorMajor.Text;
        myinfo.xsxwzydm = BachelorMajorCode.Text;
        try
        {
          // Appends "01" to the shown "yyyy年MM月" text and reformats the parsed date as yyyyMM. If
          // the text is empty or cannot be parsed, the exception is swallowed and the value loaded
          // by GetDetails is kept.
          myinfo.xsxwny = System.DateTime.Parse(BachelorDegreeDateEdit.Text  + "01").ToString("yyyyMM");
        }
        catch { }
        myinfo.xsxwzsbh = Tools.StringToAlert(BachelorCertNo.Text.Trim());
        myinfo.bkbydwmc = UndergradUnit.Text.Trim();
        myinfo.bkbydwm = UndergradUnitCode.Text.Trim();
        myinfo.bkbyzymc = UndergradMajor.Text;
        myinfo.bkbyzydm = UndergradMajorCode.Text;
        try
        {
          myinfo.bkbyny = System.DateTime.Parse(UndergradGraduationDate.Text   + "01").ToString("yyyyMM");
        }
        catch { }
        myinfo.bkbyzsbh = Tools.StringToAlert(UndergradCertNo.Text.Trim());
        myinfo.bkxxxs = UndergradStudyModeDrop.SelectedValue;
        myinfo.ssxwdw = MasterUnit.Text.Trim();
        myinfo.ssxwzydm = MasterDegreeMajorCode.Text;
        myinfo.ssxwzymc = MasterDegreeMajor.Text;
        myinfo.ssxwdwm = MasterUnitCode.Text.Trim();
        try
        {
          myinfo.ssxwny = System.DateTime.Parse(MasterDegreeDate.Text  + "01").ToString("yyyyMM");
        }
        catch { }
        myinfo.bsxwdw = DoctorUnit.Text.Trim();
        myinfo.bsxwzydm = DoctorMajorCode.Text;
        myinfo.bsxwzymc = DoctorMajor.Text;
        myinfo.bsxwdwm = DoctorUnitCode.Text.Trim();
        try
        {
          myinfo.bsxwny = System.DateTime.Parse(DoctorDegreeDate.Text  + "01").ToString("yyyyMM");
        }
        catch { }
        myinfo.bsbydw = DoctorGraduationUnit.Text;
        myinfo.bsbydwm = DoctorGraduationUnitCode.Text;
        try
        {
          myinfo.bsbyny = System.DateTime.Parse(DoctorGraduationDate.Text  + "01").ToString("yyyyMM");
        }
        catch { }
        myinfo.ssxwzsbh = Tools.StringToAlert(MasterDegreeCertNo.Text);
        myinfo.ssxwfs = MasterDegreeModeDrop.SelectedValue;
        myinfo.ssbydw = MasterGraduationUnit.Text;
        myinfo.ssbydwm = MasterGraduationUnitCode.Text;
        myinfo.ssbyzydm = MasterMajorCode.Text;
        myinfo.ssbyzymc = MasterGraduationMajor.Text;
        // Each section is checked only when its unit name is filled. The first missing field shows
        // a message and returns before Update, so nothing is saved on that click.
        if (BachelorUnit.Text.Trim() != "")
        {
          if (BachelorMajor.Text.Trim() == "")
          {
            PageCtrl.ShowMessage(this, "请选择获学士学位专业!");
            return;
          }
          if (BachelorDegreeDateEdit.Text.Trim() == "")
          {
            PageCtrl.ShowMessage(this, "请填写获学士学位年月!");
            return;
          }
          if (BachelorCertNo.Text.Trim() == "")
          {
            PageCtrl.ShowMessage(this, "请填写获学士学位证书编号!");
            return;
          }
        }
        // The undergraduate section also needs a study mode. The empty SelectedValue of the
        // placeholder item means none was chosen.
        if (UndergradUnit.Text.Trim() != "")
        {
          if (UndergradMajor.Text.Trim() == "")
          {
            PageCtrl.ShowMessage(this, "请选择本科毕业专业!");
            return;
          }
          if (UndergradGraduationDate.Text == "")
          {
            PageCtrl.ShowMessage(this, "请填写本科毕业年月!");
            return;
          }
          if (UndergradCertNo.Text.Trim() == "")
          {
            PageCtrl.ShowMessage(this, "请填写本科毕业证书编号!");
            return;
          }
          if (UndergradStudyModeDrop.SelectedValue == "")
          {
            PageCtrl.ShowMessage(this, "请选择取得本科学历的学习形式!");
            return;
          }
        }
        // The master section requires the degree major, the degree month and the degree mode.
        // Master graduation fields are not checked.
        if (MasterUnit.Text.Trim() != "")
        {
          if (MasterDegreeMajor.Text == "")
          {
            PageCtrl.ShowMessage(this, "请填写获硕士学位专业!");
            return;
          }
          if (MasterDegreeDate.Text.Trim() == "")
          {
            PageCtrl.ShowMessage(this, "请填写获硕士学位年月!");
            return;
          }
          if (MasterDegreeModeDrop.SelectedValue == "")
          {
            PageCtrl.ShowMessage(this, "请选择获硕士学位方式!");
            return;
          }
        }
        try
        {
          // The master graduation month is converted after validation. That order does not matter,
          // because nothing is written until Update below.
          myinfo.ssbyny = System.DateTime.Parse(MasterGraduationDate.Text + "01").ToString("yyyyMM");
        }
        catch { }
        myinfo.ssbyzsbh = Tools.StringToAlert(MasterCertNo.Text.Trim());
        myinfo.xwm = DegreeCode.Text;
        myinfo.xlm = CurrentEducationDrop.SelectedValue;
        myinfo.zcxh = Tools.StringToAlert(RegistrationNo.Text.Trim());
        // Writes the whole merged record. This runs only after every filled section has passed its
        // checks.
        ident.Update(myinfo);
      }
      // Reached with any status and after a successful save, so a locked applicant is also sent on
      // to bmxxedit2.aspx.
      Response.Redirect("bmxxedit2.aspx");
    }
    /// <summary>
    /// 取消不做操作直接返回上一页面
    /// </summary>
    private void btnback_Click(object sender, System.EventArgs e)
    {
      // Leaves without saving. Any edits made on this page are discarded.
      Response.Redirect("bmxxedit.aspx");
    }

    /// <summary>
    /// Clears the bachelor degree unit and its code together, so a code never stays behind without
    /// its name.
    /// </summary>
    private void ClearBachelorUnitButton_Click(object sender, EventArgs e)
    {
      BachelorUnit.Text = "";
      BachelorUnitCode.Text = "";
    }

    /// <summary>
    /// Clears the bachelor degree major pair. Button2 to Button7 clear, in order, the undergraduate
    /// unit, undergraduate major, master degree unit, master degree major, master graduation unit
    /// and master graduation major pairs.
    /// </summary>
    private void Button1_Click(object sender, EventArgs e)
    {
      BachelorMajor.Text = "";
      BachelorMajorCode.Text = "";
    }

    private void Button2_Click(object sender, EventArgs e)
    {
      UndergradUnit.Text = "";
      UndergradUnitCode.Text = "";
    }

    private void Button3_Click(object sender, EventArgs e)
    {
      UndergradMajor.Text = "";
      UndergradMajorCode.Text = "";
    }

    private void Button4_Click(object sender, EventArgs e)
    {
      MasterUnit.Text = "";
      MasterUnitCode.Text = "";
    }

    private void Button5_Click(object sender, EventArgs e)
    {
      MasterDegreeMajor.Text = "";
      MasterDegreeMajorCode.Text = "";
    }

    private void Button6_Click(object sender, EventArgs e)
    {
      MasterGraduationUnit.Text = "";
      MasterGraduationUnitCode.Text = "";
    }

    private void Button7_Click(object sender, EventArgs e)
    {
      MasterGraduationMajor.Text = "";
      MasterMajorCode.Text = "";
    }

    /// <summary>
    /// Clears the degree name and the code that btnSave_Click stores as xwm.
    /// </summary>
    private void Button8_Click(object sender, EventArgs e)
    {
      DegreeName.Text = "";
      DegreeCode.Text = "";
    }


	}
}
