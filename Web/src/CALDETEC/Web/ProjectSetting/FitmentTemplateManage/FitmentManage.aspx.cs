/*
 * Edits the fitment records of a project. A dropdown lists the projects for the session's company
 * and role, and a paged grid lists that project's fitments. Text boxes show the selected fitment,
 * and every grid bind ends by loading the selected row into them through DataRefash. The insert
 * and update buttons unlock the boxes and set txtsStatus, save writes through SaveRecord according
 * to that status and then locks, and cancel reloads the selected row. Grid cell 0 must hold the
 * fitment's nID.
 */
namespace CALDETEC.Web.ProjectSetting.FitmentTemplateManage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.Web.Toolkit;
	using CALDETEC.Web.Include;

	/// <summary>
	///		FitmentManage 的摘要说明。
	/// </summary>
	public class FitmentManage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.TextBox txtdlArea;
		protected System.Web.UI.WebControls.TextBox txtsConfirmBy;
		protected System.Web.UI.WebControls.TextBox txtsCreator;
		protected System.Web.UI.WebControls.TextBox txtsFitmentCode;
		protected System.Web.UI.WebControls.TextBox txtdlTotalPrices;
		protected System.Web.UI.WebControls.TextBox txtsDescription;
		protected System.Web.UI.WebControls.TextBox txtsRemark;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.DataGrid dgdFitmentManage;
		/// <summary>
		/// The edit mode is kept across postbacks; only "Modify" updates, and every other value,
		/// including empty, makes SaveRecord insert.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsStatus;
		protected System.Web.UI.WebControls.TextBox txtsFitmentName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.TextBox txtsCurrencySystem;
		protected System.Web.UI.WebControls.TextBox txtnID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtdtCreatDate;
		protected System.Web.UI.WebControls.TextBox txtdtConfirmDate;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvdlTotalPrices;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvdlArea;
		protected System.Web.UI.UserControl myUCButtonList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				Lock();
				
				int nCompanyID;
				// The query value is used only when it equals the session's company ID as text, so
				// the result always matches the session, for example query 7 with session 5 gives
				// 5.
				if (Request.Params["nCompanyID"]	!=	null && Request.Params["nCompanyID"].ToString()==Session["nCompanyID"].ToString())
					nCompanyID  =	Int32.Parse(Request.Params["nCompanyID"].ToString()) ; 
				else
					nCompanyID = Int32.Parse(Session["nCompanyID"].ToString()); 

				txtnCompanyID.Text  =	nCompanyID.ToString();
				ddlProjectBind(nCompanyID);

				if (new CheckData().IfStrToInt(ddlProject.SelectedItem.Value))
					dgdFitmentManageBind(ddlProject.SelectedItem.Value);
			}
		}


		#region Web Form Designer generated code
		protected override void  OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			((UCButtonList)myUCButtonList).ibtInsert.Click	+=	new ImageClickEventHandler(ibtInsert_Click);
			((UCButtonList)myUCButtonList).ibtSave.Click	+=	new ImageClickEventHandler(ibtSave_Click);;
			((UCButtonList)myUCButtonList).ibtDelete.Click	+=	new ImageClickEventHandler(ibtDelete_Click);
			((UCButtonList)myUCButtonList).ibtCancel.Click	+=	new ImageClickEventHandler(ibtCancel_Click);
			((UCButtonList)myUCButtonList).ibtUpdate.Click	+=	new ImageClickEventHandler(ibtUpdate_Click);
		}
		
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.dgdFitmentManage.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdFitmentManage_PageIndexChanged);
			this.dgdFitmentManage.SelectedIndexChanged += new System.EventHandler(this.dgdFitmentManage_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	

		/// <summary>
		/// A missing or unreadable session role is logged and role 0 is used. When no project comes
		/// back, a row with ID "0" and a placeholder name is inserted so the list is never empty.
		/// </summary>
		private void ddlProjectBind(int nCompanyID)
		{
			int nRoleID = 0;
			try
			{
				nRoleID = Int32.Parse(Session["nRoleID"].ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1, nRoleID.ToString());
			}

			RealtyProjectsDB clsProjectsDB = new RealtyProjectsDB();
			DataTable clsTable = clsProjectsDB.GetProjects(nCompanyID, nRoleID);
			
			if (clsTable.Rows.Count == 0)
			{
				DataRow clsRow	=	clsTable.NewRow();
				clsRow["ProjectID"] = "0";
				clsRow["ProjectName"] = "没有项目";
				clsTable.Rows.InsertAt(clsRow, 0) ;
			}

			ddlProject.DataValueField = "ProjectID";
			ddlProject.DataTextField = "ProjectName";
			ddlProject.DataSource = clsTable;
			ddlProject.DataBind();
			//选择默认项目
			try
			{
				// With nothing selected, the page's default project ID is looked up; FindByValue
				// returns null when it is absent, and the resulting exception is caught and the
				// first item selected instead.
				if (ddlProject.SelectedIndex == -1)
					ddlProject.Items.FindByValue(nGetProjectID().ToString()).Selected = true;
			}
			catch
			{
				ddlProject.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Despite its name, the argument is a project ID appended without quotes, so project 12
		/// gives the condition nProjectID =12; callers pass only values that CheckData accepts as
		/// integers.
		/// </summary>
		private void dgdFitmentManageBind(string sProjectName)
		{
			string[] FieldName = new string[1];
			string[] WhereName = new string[1];
			string[] WhereValue = new string[1];
			FieldName[0] = "*" ;
			WhereName[0] = "nProjectID";
			WhereValue[0] = "=" + sProjectName;

			TraceDebug.nWriteLog(0, "项目设置(页面层)", "ProjectManage/dgdFitmentManageBind()装修方案数据绑定" ,"******************Start");
			TraceDebug.nWriteLog(3, "项目设置（装修管理页面层）", "GetFitmentsInfo()装修方案数据绑定入口参数字段名称：", FieldName)  ;
			TraceDebug.nWriteLog(3, "项目设置（装修管理页面层）", "GetFitmentsInfo()装修方案数据绑定入口参数条件名称：", WhereName)  ;
			TraceDebug.nWriteLog(3, "项目设置（装修管理页面层）", "GetFitmentsInfo()装修方案数据绑定入口参数条件值：", WhereValue)  ;
			FitmentsDB nFitmentsDB = new FitmentsDB();
			FitmentsDetail[]  nFitmentsDetail = nFitmentsDB.GetFitmentsInfo(FieldName, WhereName, WhereValue);
			DataTable  nDataTable = new DataTable();
			nDataTable = ArraryToDataTable.rConvertArraryToDataTable(nFitmentsDetail, typeof(FitmentsDetail)) ;
			int intRowCount;
			int intPageCount;

			intRowCount = nDataTable.Rows.Count;	//数据记录数			
			intPageCount = dgdFitmentManage.PageSize;	//每页容纳记录数			

			// The page count is the ceiling of rows over page size, so 25 rows at 10 per page give
			// 3 pages and 0 rows give 0; a negative index, or one at or past that count, goes back
			// to the first page.
			if(intRowCount % intPageCount == 0)
				intPageCount = intRowCount / intPageCount;
			else
				intPageCount = intRowCount / intPageCount + 1;

			if (intPageCount <= dgdFitmentManage.CurrentPageIndex || dgdFitmentManage.CurrentPageIndex < 0)
				dgdFitmentManage.CurrentPageIndex = 0;

			// The selection is clamped twice, first against the total rows and after binding
			// against the rows on this page: with 25 rows, a page size of 10 and 5 rows on the
			// last page, selection 7 passes 7 < 25 but fails 7 >= 5 and becomes 0.
			if (dgdFitmentManage.SelectedIndex == -1 ||	dgdFitmentManage.SelectedIndex >= intRowCount)
				dgdFitmentManage.SelectedIndex = 0;
				
			dgdFitmentManage.DataSource	= nDataTable;
			dgdFitmentManage.DataBind();
			
			if (dgdFitmentManage.SelectedIndex == -1 ||	dgdFitmentManage.SelectedIndex >= dgdFitmentManage.Items.Count)
				dgdFitmentManage.SelectedIndex = 0;

			// Each bind ends by loading the selected row into the boxes, so callers need no
			// separate refresh; an empty grid leaves the boxes as they were.
			if (dgdFitmentManage.Items.Count	>0	&& dgdFitmentManage.SelectedItem	!=	null)
				DataRefash(Int32.Parse(dgdFitmentManage.SelectedItem.Cells[0].Text));
		}
		
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			NewRecord();
			UnLock();
			txtsStatus.Text	=	"AddNew";
		}

		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Update only unlocks the boxes and sets the mode; nothing is written until save.
			UnLock();
			txtsStatus.Text	=	"Modify";
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveRecord();
			Lock();
		}

		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Nothing is deleted without a selected row; the rebind afterwards clamps the
			// selection and loads the row that is now selected.
			if (!(dgdFitmentManage.Items.Count	>0	&& dgdFitmentManage.SelectedItem	!=	null))
				return;
			int id =	Int32.Parse(dgdFitmentManage.SelectedItem.Cells[0].Text);

			FitmentsDB nFitmentsDB = new FitmentsDB();
			nFitmentsDB.nDeleteFitments(id);
			dgdFitmentManageBind(ddlProject.SelectedItem.Value);
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Cancel reloads and locks only when the selected row has an integer ID; otherwise the
			// boxes keep their text and stay editable.
			if (dgdFitmentManage.Items.Count	>0	&& dgdFitmentManage.SelectedItem	!=	null)
				if (new CheckData().IfStrToInt(dgdFitmentManage.SelectedItem.Cells[0].Text))
				{
					DataRefash(Int32.Parse(dgdFitmentManage.SelectedItem.Cells[0].Text));
					Lock();
				}
		}

		/// <summary>
		/// The project comes from the dropdown, both dates default to today as short date strings,
		/// and the other boxes are emptied.
		/// </summary>
		private void NewRecord()
		{
			txtnID.Text = "";
			txtnProjectID.Text = ddlProject.SelectedItem.Value;
			txtdlArea.Text = "";
			txtdlTotalPrices.Text = "";
			txtsFitmentName.Text  = "";
			txtsConfirmBy.Text ="";
			txtsFitmentCode.Text = "";
			txtsCreator.Text ="";
			txtdtCreatDate.Text = DateTime.Today.ToShortDateString();
			txtdtConfirmDate.Text	= DateTime.Today.ToShortDateString();
			txtsDescription.Text = "";
			txtsRemark.Text = "";		
		}

		private void SaveRecord()
		{
			// Nothing is saved unless txtnProjectID holds an integer; NewRecord or DataRefash fill
			// it, but the project that is stored comes from the dropdown.
			if (!new CheckData().IfStrToInt(txtnProjectID.Text))
				return;

			FitmentsDB nFitmentsDB = new FitmentsDB();
			FitmentsDetail nFitmentsDetail = null;
			// When a row is selected, its stored record is the starting object in both modes and
			// the values below replace its fields; with no row, or a null result, a new detail is
			// used.
			if (dgdFitmentManage.Items.Count	>0	&& dgdFitmentManage.SelectedItem	!=	null)
				nFitmentsDetail = nFitmentsDB.GetFitmentsInfo(Int32.Parse(dgdFitmentManage.SelectedItem.Cells[0].Text));
			if (nFitmentsDetail ==	null)
				nFitmentsDetail = new FitmentsDetail();

			nFitmentsDetail.nProjectID =	Int32.Parse(ddlProject.SelectedItem.Value);
			// Decimal.Parse and DateTime.Parse throw on empty or unreadable text, so area, total
			// price and both dates must hold valid values.
			nFitmentsDetail.dlArea = Decimal.Parse(txtdlArea.Text);
			nFitmentsDetail.dlTotalPrices = Decimal.Parse(txtdlTotalPrices.Text);
			nFitmentsDetail.sFitmentName = txtsFitmentName.Text;
			nFitmentsDetail.sConfirmBy = txtsConfirmBy.Text;
			nFitmentsDetail.sFitmentCode = txtsFitmentCode.Text;;
			nFitmentsDetail.sCurrencySystem = txtsCurrencySystem.Text;
			nFitmentsDetail.sCreator = txtsCreator.Text;
			nFitmentsDetail.dtCreatDate = DateTime.Parse(txtdtCreatDate.Text);
			nFitmentsDetail.dtConfirmDate = DateTime.Parse(txtdtConfirmDate.Text);
			nFitmentsDetail.sDescription = txtsDescription.Text;
			nFitmentsDetail.sRemark = txtsRemark.Text;
			if (txtsStatus.Text =="Modify")
			{
				nFitmentsDB.nUpdateFitments(nFitmentsDetail);
				TraceDebug.nWriteLog(0, "项目设置：装修管理:界面层", "UpdateRecord", nFitmentsDetail, typeof(FitmentsDetail));
			}
			else
			{
				// The ID returned by the insert is put into the detail before that same detail is
				// passed to the update call.
				nFitmentsDetail.nID = nFitmentsDB.nInsertFitments(nFitmentsDetail);
				nFitmentsDB.nUpdateFitments(nFitmentsDetail);
				TraceDebug.nWriteLog(0, "项目设置：装修管理:界面层", "InsertRecord", nFitmentsDetail, typeof(FitmentsDetail));
			}
		}

		/// <summary>
		/// Copies one fitment into the boxes, with numbers through ToString and dates as short date
		/// strings, the forms that SaveRecord's parses read back.
		/// </summary>
		private void DataRefash(int nID)
		{
			TraceDebug.nWriteLog(0, "项目设置：装修管理:界面层", "DataRefash", nID.ToString());			

			FitmentsDB nFitmentsDB = new FitmentsDB();
			FitmentsDetail nFitmentsDetail =  nFitmentsDB.GetFitmentsInfo(nID);
			
			TraceDebug.nWriteLog(0, "项目设置：装修管理:界面层", "DataRefash", nFitmentsDetail, typeof(FitmentsDetail)) ;
			txtnID.Text = nFitmentsDetail.nID.ToString();
			txtnProjectID.Text = nFitmentsDetail.nProjectID.ToString();
			txtdlArea.Text = nFitmentsDetail.dlArea.ToString() ;
			txtsFitmentName.Text = nFitmentsDetail.sFitmentName;
			txtsConfirmBy.Text = nFitmentsDetail.sConfirmBy;
			txtsFitmentCode.Text = nFitmentsDetail.sFitmentCode;
			txtsCurrencySystem.Text = nFitmentsDetail.sCurrencySystem;
			txtsCreator.Text = nFitmentsDetail.sCreator;
			txtdlTotalPrices.Text = nFitmentsDetail.dlTotalPrices.ToString();
			txtdtCreatDate.Text = nFitmentsDetail.dtCreatDate.ToShortDateString();
			txtdtConfirmDate.Text = nFitmentsDetail.dtConfirmDate.ToShortDateString();
			txtsDescription.Text = nFitmentsDetail.sDescription;
			txtsRemark.Text = nFitmentsDetail.sRemark;
		}

		/// <summary>
		/// Lock and UnLock toggle the same eleven editable boxes; txtnID and txtnProjectID are not
		/// among them.
		/// </summary>
		public void Lock()
		{
			txtdlArea.Enabled = false;
			txtdlTotalPrices.Enabled = false;
			txtsFitmentName.Enabled = false;
			txtsConfirmBy.Enabled = false;
			txtsFitmentCode.Enabled = false;
			txtsCurrencySystem.Enabled = false;
			txtsCreator.Enabled = false;
			txtdtCreatDate.Enabled = false;
			txtdtConfirmDate.Enabled = false;
			txtsDescription.Enabled = false;
			txtsRemark.Enabled = false;
		}
		public void UnLock()
		{
			txtdlArea.Enabled = true;
			txtdlTotalPrices.Enabled = true;
			txtsFitmentName.Enabled = true;
			txtsConfirmBy.Enabled = true;
			txtsFitmentCode.Enabled = true;
			txtsCurrencySystem.Enabled = true;
			txtsCreator.Enabled = true;
			txtdtCreatDate.Enabled = true;
			txtdtConfirmDate.Enabled = true;
			txtsDescription.Enabled = true;
			txtsRemark.Enabled = true;
		}

		private void dgdFitmentManage_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdFitmentManage.CurrentPageIndex = e.NewPageIndex;
			if (new CheckData().IfStrToInt(ddlProject.SelectedItem.Value))
				dgdFitmentManageBind(ddlProject.SelectedItem.Value);
		}

		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ddlProject.SelectedItem != null && 
				new CheckData().IfStrToInt(ddlProject.SelectedItem.Value))
				dgdFitmentManageBind(ddlProject.SelectedItem.Value);
		}

		/// <summary>
		/// Loads the clicked row when its first cell reads as an integer and leaves the lock state
		/// unchanged.
		/// </summary>
		private void dgdFitmentManage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (dgdFitmentManage.Items.Count	>0	&& dgdFitmentManage.SelectedItem	!=	null)
				if (new CheckData().IfStrToInt(dgdFitmentManage.SelectedItem.Cells[0].Text))
					DataRefash(Int32.Parse(dgdFitmentManage.SelectedItem.Cells[0].Text));
		}
	}
}
