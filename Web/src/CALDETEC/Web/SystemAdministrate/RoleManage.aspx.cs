/*
 * Manages role records on an admin page. On first load it fills the company dropdown, the company
 * grid, the system-role dropdown and a paged role grid, then shows the selected role in locked
 * fields. Insert and update unlock the fields and record the mode in txtStatus, which save reads
 * to choose between insert and update. Save and delete then reload everything through PageRefresh.
 * The chosen system role's parameter type decides whether the project dropdown is locked to the
 * placeholder value 0 or must hold a real project.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;

using System.Data;
using System.Data.OleDb;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.SystemAdministrate
{
    public class RoleManage : PageBase
    {
        /// <summary>
        /// Button bar user control. OnInit wires its image buttons, and RoleDisplay calls
        /// ibtListRefresh or ibtListInsert on it depending on whether any role is listed.
        /// </summary>
        public Include.UCButtonList myUCButtonList;

        #region 系统自动生成控件变量－－必须保留

        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        /// <summary>
        /// Holds the edit mode, "Insert" or "Update", across postbacks. ibtSave_Click treats any
        /// other text, including empty, as an update.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtStatus;
        protected System.Web.UI.WebControls.DataGrid dgdRole;
        protected System.Web.UI.WebControls.DataGrid dgdCompany;
        protected System.Web.UI.WebControls.Label lblsRoleName;
        protected System.Web.UI.WebControls.Label lblsDefaultURL;
        protected System.Web.UI.WebControls.TextBox txtsDefaultURL;
        protected System.Web.UI.WebControls.Label lblsRoleDescription;
        protected System.Web.UI.WebControls.TextBox txtsRoleDescription;
        protected System.Web.UI.WebControls.Label lblsCompanyName;
        protected System.Web.UI.WebControls.DropDownList ddlsCompanyName;
        protected System.Web.UI.WebControls.Label lblsProjectName;
        protected System.Web.UI.WebControls.DropDownList ddlsProjectName;
        protected System.Web.UI.WebControls.TextBox txtsRoleName;
        /// <summary>
        /// Carries the id of the displayed role, which ibtSave_Click parses when updating.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnRoleID;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.Label lblnSystemRole;
        protected System.Web.UI.WebControls.DropDownList ddlnSystemRole;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvnSystemRole;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvsRoleName;
        protected System.Web.UI.WebControls.CheckBox chkDisplayAll;
        #endregion
	private void Page_Load(object sender, System.EventArgs e)
	{
	    // Binding happens only on the first request. Postbacks rely on view state, and the event
	    // handlers rebind whatever changes.
	    if(!this.Page.IsPostBack)
		    PageRefresh();
	}
	
	override protected void OnInit(EventArgs e)
	{ 
	    // Event handlers are attached during init so that the control and button events raised
	    // later in the postback reach this page.
	    InitializeComponent();
	    base.OnInit(e);
	    CALDETEC_PageInit(this);

	    this.myUCButtonList.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
	    this.myUCButtonList.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
	    this.myUCButtonList.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
	    this.myUCButtonList.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
	    this.myUCButtonList.ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
	}

	#region Web 窗体设计器生成的代码
	private void InitializeComponent()
	{    
	    this.chkDisplayAll.CheckedChanged += new System.EventHandler(this.chkDisplayAll_CheckedChanged);
	    this.dgdCompany.SelectedIndexChanged += new System.EventHandler(this.dgdCompany_SelectedIndexChanged);
	    this.dgdRole.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdRole_PageIndexChanged);
	    this.dgdRole.SelectedIndexChanged += new System.EventHandler(this.dgdRole_SelectedIndexChanged);
	    this.ddlnSystemRole.SelectedIndexChanged += new System.EventHandler(this.ddlnSystemRole_SelectedIndexChanged);
	    this.ddlsCompanyName.SelectedIndexChanged += new System.EventHandler(this.ddlsCompanyName_SelectedIndexChanged);
	    this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion

	/// <summary>
	/// The order matters here. ProjectBind, called from CompanyBind, reads the company dropdown
	/// filled just above. RoleBind reads the company grid selection that CompanyBind sets.
	/// RoleDisplay selects items in dropdowns that must already be bound.
	/// </summary>
	private void  PageRefresh()
	{
	    //公司资料-----------------------------------
	    CALDETEC.Common.Data.CompaniesDetail[]  obCompanies = new CompaniesDB().GetCompaniesInfo("*","","");
	    DataTable dtbCompanies = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(obCompanies,typeof(CompaniesDetail));
	    // These field names must match columns of the table converted from CompaniesDetail.
	    this.ddlsCompanyName.DataTextField = "sCompanyName";
	    this.ddlsCompanyName.DataValueField = "nCompanyID";
	    this.ddlsCompanyName.DataSource = dtbCompanies;
	    this.ddlsCompanyName.DataBind();
	
	
	    //公司列表
	    CompanyBind();
	    //系统角色
	    SystemRoleBind();
	    //角色资料
	    RoleBind();
	}

	private void SystemRoleBind()
	{
	    // Only runtime parameters whose sParameterName equals 'SystemRole' become options, shown
	    // by caption with nID as the value. SetDDlStatus and ddlnSystemRole_SelectedIndexChanged
	    // look up the same nID again.
	    CALDETEC.Common.Data.RunTimeParameterDetail[] ob = new RunTimeParameterDB().GetRunTimeParameterInfo("*","sParameterName","='SystemRole'");
	    DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(ob,typeof(RunTimeParameterDetail));
	
	    this.ddlnSystemRole.DataTextField = "sParameterCaption";
	    this.ddlnSystemRole.DataValueField = "nID";
	    this.ddlnSystemRole.DataSource = dt;
	    this.ddlnSystemRole.DataBind();
	}

	private void CompanyBind()
	{
	    int nCompanyID = nGetCompanyID();
	    DataTable dtb = new CompaniesDB().GetCompanies(nCompanyID);
	
	    this.dgdCompany.DataSource = dtb;
	    this.dgdCompany.DataBind();
	    ProjectBind();
	    
	    // Selects the first company row when none is selected, so RoleBind can read SelectedItem.
	    // An existing selection is kept across rebinds.
	    if(this.dgdCompany.SelectedIndex==-1)
		    this.dgdCompany.SelectedIndex=0;
	}

	private void ProjectBind()
	{
	    // Stays 0 when nothing is selected or the value does not parse, so the query then asks for
	    // nCompanyID = 0.
	    int nCompanyID = 0;
	    try{
		    nCompanyID = int.Parse(this.ddlsCompanyName.SelectedItem.Value);
	    }catch{}
				
	    string[] sFieldName = new string[2];
	    string sField = "";
	    string sFieldValue = "";
	    sFieldName[0] = "nProjectID";
	    sFieldName[1] = "sProjectName";
	    sField = "nCompanyID";
	    // For example, company 5 gives the filter " = 5".
	    sFieldValue = " = "+nCompanyID.ToString();

	    CALDETEC.Common.Data.RealtyProjectsDetail[] ob = new RealtyProjectsDB().GetRealtyProjectsInfo(sFieldName,sField,sFieldValue);
	    DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(ob,typeof(RealtyProjectsDetail));

	    this.ddlsProjectName.DataSource = dt;
	    this.ddlsProjectName.DataValueField	= "nProjectID";
	    this.ddlsProjectName.DataTextField	= "sProjectName";
	    
	    // The placeholder row with value "0" goes in after DataSource is assigned but before
	    // DataBind, so it is bound as the first item. SetDDlStatus later selects it or removes it.
	    DataRow dr = dt.NewRow();
	    dr["nProjectID"]	= "0";
	    dr["sProjectName"]	= "不设定到项目";
	    dt.Rows.InsertAt(dr,0);
	    
	    this.ddlsProjectName.DataBind();
	}

	private void RoleBind()
	{
	    RolesDetail[] ob = null;
	
	    // With display-all checked, every role is listed and the company grid is disabled because
	    // its selection no longer filters.
	    if(this.chkDisplayAll.Checked)
	    {
		    ob = new RolesDB().GetRolesInfo("*","","");
		    this.dgdCompany.Enabled=false;
	    }
	    else
	    {
		    this.dgdCompany.Enabled=true;
		    // When the company grid is empty, ob stays null and the conversion receives null.
		    if(this.dgdCompany.Items.Count > 0)
		    {
			    // The first cell of the selected company row holds the company id.
			    int nCompanyID = int.Parse(this.dgdCompany.SelectedItem.Cells[0].Text);
			    ob  = new RolesDB().GetRolesInfo("*","nCompanyID",("="+nCompanyID.ToString()));
		    }
	    }

	    DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(ob,typeof(RolesDetail));
	    
	    this.dgdRole.DataSource = dt;

	    // Swaps the project and company ids for their names for display only. Any exception in a
	    // lookup or parse leaves the original cell value.
	    foreach(DataRow dr in dt.Rows)
	    {
		    try{
			    dr["nProjectID"] = new RealtyProjectsDB().GetRealtyProjectsInfo(int.Parse(dr["nProjectID"].ToString())).sProjectName;
		    }catch{}
		
		    try{
			    dr["nCompanyID"] = new CompaniesDB().GetCompaniesInfo(int.Parse(dr["nCompanyID"].ToString())).sCompanyName;
		    }catch{}
	    }
	    // Page count is rounded up. For example, 23 rows at page size 10 gives 23 % 10 = 3, so 2 +
	    // 1 = 3 pages. A current index of 3 or more, or no rows at all (0 pages), resets to page
	    // 0.
	    int nTotaRec = dt.Rows.Count;
	    int nTotalPage;
	    int nPageSize = this.dgdRole.PageSize;
	    if(nTotaRec%nPageSize == 0)
		    nTotalPage=nTotaRec/nPageSize;
	    else
		    nTotalPage=nTotaRec/nPageSize+1;
	    if(nTotalPage <= this.dgdRole.CurrentPageIndex || this.dgdRole.CurrentPageIndex <0)
		    this.dgdRole.CurrentPageIndex=0;
	    
	    this.dgdRole.DataBind();

	    // SelectedIndex counts items on the current page, so it resets to 0 when that page has
	    // fewer items.
	    if(this.dgdRole.SelectedIndex==-1 || this.dgdRole.SelectedIndex>=this.dgdRole.Items.Count)
		    this.dgdRole.SelectedIndex=0;
		RoleDisplay();
	}
	
	private void RoleDisplay()
	{
	    // Loads the selected row's role by id and fills the fields. Any failure, such as
	    // FindByValue returning no item, silently skips the remaining assignments.
	    if(this.dgdRole.Items.Count > 0)
	    {
		    try{
			    int nRoleID = int.Parse(this.dgdRole.SelectedItem.Cells[0].Text);
			    RolesDetail ob;
			
			    ob = new RolesDB().GetRolesInfo(nRoleID);
			
			    this.txtnRoleID.Text = nRoleID.ToString();
			    this.txtsRoleName.Text = ob.sRoleName;
			    this.txtsDefaultURL.Text = ob.sDefaultURL;
			    this.txtsRoleDescription.Text = ob.sRoleDescription;
			
			    // Clearing the selection before setting Selected keeps a DropDownList from having
			    // two selected items. The company must be chosen before ProjectBind, which reloads
			    // projects for it, and the project is selected only after that reload.
			    this.ddlsCompanyName.SelectedIndex = -1;
			    this.ddlsCompanyName.Items.FindByValue(ob.nCompanyID.ToString()).Selected = true;
			    ProjectBind();
			
			    this.ddlnSystemRole.SelectedIndex = -1;
			    this.ddlnSystemRole.Items.FindByValue(ob.nSystemRole.ToString()).Selected = true;
			    
			    this.ddlsProjectName.SelectedIndex = -1;
			    this.ddlsProjectName.Items.FindByValue(ob.nProjectID.ToString()).Selected = true;
		    }
		    catch{}
		
		    this.myUCButtonList.ibtListRefresh();
	    }
	    else
	    {
		    // With no roles listed, the button bar switches to its insert state and the fields are
		    // cleared.
		    this.myUCButtonList.ibtListInsert();
		    this.txtnRoleID.Text = "";		
		    this.txtsRoleName.Text = "";
		    this.txtsDefaultURL.Text = "";
		    this.txtsRoleDescription.Text = "";
		
		    this.ddlsCompanyName.SelectedIndex = -1;
		    this.ddlsProjectName.SelectedIndex = -1;
	    }
	
	    // The form always ends in the locked, read-only state.
	    SetRoleStatus(false);
	}

	private void  SetRoleStatus( bool DisplayFlag )
	{
	    this.txtsDefaultURL.Enabled=DisplayFlag;
	    this.txtsRoleDescription.Enabled=DisplayFlag;
	    this.txtsRoleName.Enabled=DisplayFlag;
	    this.ddlsCompanyName.Enabled=DisplayFlag;
	    this.ddlsProjectName.Enabled=DisplayFlag;
	    this.ddlnSystemRole.Enabled=DisplayFlag;
	}

	/// <summary>
	/// Clears the text fields but keeps the current dropdown choices. It rebinds companies and
	/// projects, applies the system-role rule, unlocks the fields and sets insert mode.
	/// </summary>
	private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
	    this.txtnRoleID.Text = "";
	    this.txtsDefaultURL.Text = "";
	    this.txtsRoleDescription.Text = "";
	    this.txtsRoleName.Text = "";
	
	    CompanyBind();
	    
	    SetDDlStatus();
	    
	    SetRoleStatus(true);
	
	    this.txtStatus.Text="Insert";
	}

	private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
	    int nRoleID =0;
	
	    // With an empty grid, nRoleID stays 0 and nDeleteRoles is called with 0.
	    if(this.dgdRole.Items.Count >0)
		    nRoleID = int.Parse(this.dgdRole.SelectedItem.Cells[0].Text);
		
	    int nRet = new RolesDB().nDeleteRoles(nRoleID);
	    // A negative result is used as a key into the error-information table, and its description
	    // is written out as a script alert.
	    if(nRet < 0)
	    {
		    CALDETEC.Common.Data.ErrorInformationsDetail ob =  new ErrorInformationsDB().GetErrorInformationsInfo(nRet);
		    if(ob != null )
		    {
			    string sScript = "<script language= javascript>alert('操作数据库错误："+ob.sErrorDescription+"');</script>";
			    this.Response.Write(sScript);
		    }
	    }
	
	    PageRefresh();
	}

	/// <summary>
	/// Keeps the displayed values and the id in txtnRoleID, unlocks them and sets update mode.
	/// </summary>
	private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{	
	    SetRoleStatus(true);
	    
	    SetDDlStatus();
	    
	    this.txtStatus.Text="Update";
	}

	private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
	    int nRet = 0;
	    RolesDetail ob =  new RolesDetail();

	    try{
		    // Both parses share one try, so a failure on the company skips the project too and
		    // leaves those fields at their RolesDetail defaults.
		    ob.nCompanyID = int.Parse(this.ddlsCompanyName.SelectedItem.Value);
		    ob.nProjectID = int.Parse(this.ddlsProjectName.SelectedItem.Value);
	    }
	    catch{}
	
	    ob.sDefaultURL	= this.txtsDefaultURL.Text;
	    ob.sRoleDescription	= this.txtsRoleDescription.Text;
	    ob.sRoleName	= this.txtsRoleName.Text;
	    
	    try{
		    ob.nSystemRole = int.Parse(this.ddlnSystemRole.SelectedItem.Value);
	    }catch{}
	
	    if(this.txtStatus.Text !="Insert")
	    {
		    ob.nRoleID =int.Parse(this.txtnRoleID.Text);
		    nRet = new RolesDB().nUpdateRoles(ob);
	    }
	    else
	    {    
		    nRet =new RolesDB().nInsertRoles(ob);
	    
	    }
	    
	    if(nRet<0)
	    {
		    CALDETEC.Common.Data.ErrorInformationsDetail ret =  new ErrorInformationsDB().GetErrorInformationsInfo(nRet);
		    if(ret != null )
		    {
			    string sScript = "<script language= javascript>alert('操作数据库错误："+ret.sErrorDescription+"');</script>";
			    this.Response.Write(sScript);
		    }
	    }
	    
	    // Rebinding everything returns the page to the locked display of the selected role.
	    PageRefresh();
	}

	private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
	    // Reloads the selected role from the database and relocks the fields. txtStatus keeps its
	    // old mode.
	    RoleDisplay();
	}

	private void dgdCompany_SelectedIndexChanged(object sender, System.EventArgs e)
	{
	    RoleBind();
	}

	private void chkDisplayAll_CheckedChanged(object sender, System.EventArgs e)
	{
	    RoleBind();
	}

	private void dgdRole_SelectedIndexChanged(object sender, System.EventArgs e)
	{
	    RoleDisplay();
	}

	private void ddlsCompanyName_SelectedIndexChanged(object sender, System.EventArgs e)
	{
	    // Rebinding the projects brings the placeholder back, so the system-role rule is applied
	    // again.
	    ProjectBind();
	    SetDDlStatus();
	}

	private void dgdRole_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
	    this.dgdRole.CurrentPageIndex = e.NewPageIndex;
	    RoleBind();
	}

	private void ddlnSystemRole_SelectedIndexChanged(object sender, System.EventArgs e)
	{
	    //根据角色参数的值赋值到缺省网页
	    string sValue = "";
	    int nValue;
	    // sValue stays empty when nothing is selected or the value is not an integer.
	    if(this.ddlnSystemRole.SelectedIndex != -1 && int.TryParse(this.ddlnSystemRole.SelectedItem.Value, out nValue))
	    sValue = nValue.ToString();
	    
	    string[] sFieldName = new string[1];
	    string[] sField = new string[2];
	    string[] sFieldValue = new string[2];
	    sFieldName[0] = "*";
	    sField[0] = "nID";
	    sFieldValue[0] = "=" +sValue.ToString();
	    sField[1] = "sParameterName";
	    sFieldValue[1] = "='SystemRole'";
	    CALDETEC.Common.Data.RunTimeParameterDetail[] ob = new RunTimeParameterDB().GetRunTimeParameterInfo(sFieldName,sField,sFieldValue);
	    // The role's default URL comes from sParameterValue1 of the parameter matching both nID
	    // and the 'SystemRole' name.
	    if(ob != null)
		    this.txtsDefaultURL.Text = ob[0].sParameterValue1.ToString();
	    
	    SetDDlStatus();
	}

	/// <summary>
	/// Looks up the chosen system role's parameter by nID, falling back to 0 when nothing parses,
	/// and adjusts the project dropdown by its nParameterType.
	/// </summary>
	private void SetDDlStatus()
	{
	    int nID = 0;
	    try{
		    nID = int.Parse(this.ddlnSystemRole.SelectedItem.Value);
	    }
	    catch{}
	    
	    string[] sFieldName = new string[1];
	    string[] sField = new string[2];
	    string[] sFieldValue = new string[2];
	    sFieldName[0] = "*";
	    sField[0] = "sParameterName";
	    sFieldValue[0] = "='SystemRole'";
	    sField[1] = "nID";
	    sFieldValue[1] = "=" + nID.ToString();
	    CALDETEC.Common.Data.RunTimeParameterDetail[] ob = new RunTimeParameterDB().GetRunTimeParameterInfo(sFieldName,sField,sFieldValue);
	    switch(ob[0].nParameterType)
	    {
		    // Type 0, marked as a system role, leaves the project dropdown unchanged.
		    case 0://系统角色
			    break;
		    case 1://公司角色
			    // Type 1, marked as a company role, selects the placeholder "0" and locks the
			    // dropdown. The placeholder is re-added first if type 2 removed it earlier.
			    this.ddlsProjectName.SelectedIndex = -1;
			    if(this.ddlsProjectName.Items.FindByValue("0") == null)
			    {
				    this.ddlsProjectName.Items.Add("不设定到项目");
				    this.ddlsProjectName.Items.FindByText("不设定到项目").Value = "0";
			    }
			    this.ddlsProjectName.Items.FindByValue("0").Selected = true;
			    this.ddlsProjectName.Enabled=false;
			    break;
		    case 2://项目角色
			    // Type 2, marked as a project role, removes the placeholder so a real project must
			    // be chosen, and unlocks the dropdown.
			    this.ddlsProjectName.Items.Remove(this.ddlsProjectName.Items.FindByValue("0"));
			    this.ddlsProjectName.Enabled=true;
			    break;
	    }
	}
    }
}
