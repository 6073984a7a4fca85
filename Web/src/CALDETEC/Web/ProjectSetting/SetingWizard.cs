/*
 * Shows a four-step setup guide. Each link button shows only its own arrow, copies its caption
 * into labWizard, and displays the matching step image. The first non-postback request shows step
 * 1, and later steps are reached by clicks.
 */
namespace CALDETEC.Web.ProjectSetting {
    using System;
    using System.Drawing;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;


    /// <summary>
    /// SetingWizard 的摘要说明。
    /// </summary>
    public class SetingWizard : PageBase
    {
	    protected System.Web.UI.WebControls.Image imgArrow1;
	    protected System.Web.UI.WebControls.LinkButton btnPage1;
	    protected System.Web.UI.WebControls.Image imgArrow2;
	    protected System.Web.UI.WebControls.LinkButton btnPage2;
	    protected System.Web.UI.WebControls.Image imgArrow3;
	    protected System.Web.UI.WebControls.LinkButton btnPage3;
	    protected System.Web.UI.WebControls.Image imgArrow4;
	    protected System.Web.UI.WebControls.LinkButton btnPage4;
	    protected System.Web.UI.WebControls.Label labWizard;
	    protected System.Web.UI.WebControls.Image ImgWizard;

	    /// <summary>
	    /// Calling the handler directly on the first request makes the page open on step 1 without
	    /// a click.
	    /// </summary>
	    private void Page_Load(object sender, System.EventArgs e)
	    {
		    // 在此处放置用户代码以初始化页面
		    if ( !IsPostBack )
			    btnPage1_Click( sender, e );
	    }


	    #region Web 窗体设计器生成的代码
	    protected override void OnInit(EventArgs e)
	    {
		    //
		    // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		    //
		    InitializeComponent();
		    base.OnInit(e);
		    // Runs after the designer wiring and base init, so the control fields and handlers are
		    // already in place.
		    CALDETEC_PageInit( this );
	    }
		
	    /// <summary>
	    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
	    /// 此方法的内容。
	    /// </summary>
	    private void InitializeComponent()
	    {    
		    btnPage1.Click += new System.EventHandler(this.btnPage1_Click);
		    btnPage2.Click += new System.EventHandler(this.btnPage2_Click);
		    btnPage3.Click += new System.EventHandler(this.btnPage3_Click);
		    btnPage4.Click += new System.EventHandler(this.btnPage4_Click);
		    this.Load += new System.EventHandler(this.Page_Load);

	    }
	    #endregion

	    /// <summary>
	    /// All four handlers follow the same pattern: exactly one arrow is visible, and the label
	    /// text matches the clicked button.
	    /// </summary>
	    private void btnPage1_Click(object sender, System.EventArgs e)
	    {
		    imgArrow1.Visible = true;
		    imgArrow2.Visible = false;
		    imgArrow3.Visible = false;
		    imgArrow4.Visible = false;
		    labWizard.Text = btnPage1.Text;

		    ImgWizard.ImageUrl = "../Images/gu-001.gif";
		    ImgWizard.Height = 388;
		    ImgWizard.Visible = true;
	    }

	    private void btnPage2_Click(object sender, System.EventArgs e)
	    {
		    imgArrow1.Visible = false;
		    imgArrow2.Visible = true;
		    imgArrow3.Visible = false;
		    imgArrow4.Visible = false;
		    labWizard.Text = btnPage2.Text;

		    ImgWizard.ImageUrl = "../Images/gu-002.gif";
		    ImgWizard.Height = 388;
		    ImgWizard.Visible = true;
	    }

	    private void btnPage3_Click(object sender, System.EventArgs e)
	    {
		    imgArrow1.Visible = false;
		    imgArrow2.Visible = false;
		    imgArrow3.Visible = true;
		    imgArrow4.Visible = false;
		    labWizard.Text = btnPage3.Text;

		    ImgWizard.ImageUrl = "../Images/gu-003.gif";
		    ImgWizard.Height = 388;
		    ImgWizard.Visible = true;
	    }

	    private void btnPage4_Click(object sender, System.EventArgs e)
	    {
		    imgArrow1.Visible = false;
		    imgArrow2.Visible = false;
		    imgArrow3.Visible = false;
		    imgArrow4.Visible = true;
		    labWizard.Text = btnPage4.Text;

		    ImgWizard.ImageUrl = "../Images/gu-004.gif";
		    // Step 4 uses height 126 instead of the 388 used by the other three steps.
		    ImgWizard.Height = 126;
		    ImgWizard.Visible = true;
	    }

    }
}
