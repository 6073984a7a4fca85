/*
 * Lets a user link fund types to system operation points for a company. A grid lists the existing
 * links, and three dropdowns (company, fund type, system operate) show or edit the selected one.
 * On first load the dropdowns are bound before the grid, so that InitData can select the grid's
 * current values in them. The hidden txtState box holds the edit mode between postbacks: Insert
 * sets "new", Update sets "update", and Save acts on it. Insert, update and delete each write
 * through FundType2SystemOperateDB and rebind the grid on success, or show an alert on failure.
 */
namespace CALDETEC.Web.Financial.FinancialSetting
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using CALDETEC.BusinessRules;
	using CALDETEC.DataAccess;
	using CALDETEC.Common;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.SystemEnum;

	using System.Data.SqlClient;

	/// <summary>
	///		FundType2SystemOperate 的摘要说明。
	/// </summary>
	public class FundType2SystemOperate : PageBase
	{
		/// <summary>
		/// Holds the edit mode, "new" or "update"; any other value makes Save do nothing.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.DropDownList ddlFundUsage;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.DataGrid dgdFundType;
		protected System.Web.UI.WebControls.DropDownList ddlSystemOperate;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.UserControl myUCButtonList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding runs only on the first request; on postbacks the controls keep their values
			// from view state.
			if (! Page.IsPostBack)
			{
				int nCompanyID = 0;
				// The request parameter is used only when the session has no company; otherwise
				// the page's own nGetCompanyID() decides.
				if (Session["nCompanyID"]==null && Request.Params["nCompanyID"] !=null)
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID=this.nGetCompanyID();
				vBindFundTypes(nCompanyID);
				vBindSystemOperate();
				vBindCompany(nCompanyID);
				vBindFundType2SystemOperate(nCompanyID);

				// Dropdowns start disabled and are enabled only by Insert or Update.
				LockUC(false);
				InitData();
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Button handlers are attached on every request, before postback events are raised, so
			// clicks on the user control's buttons reach this page.
			base.OnInit(e);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdFundType.SelectedIndexChanged += new System.EventHandler(this.dgdFundType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//绑定代收费类型
		private void vBindFundTypes(int nCompanyID)
		{
			CALDETEC.BusinessRules.FundTypesMng objFundTypesMng = new FundTypesMng();
			CALDETEC.Common.Data.FundTypesDetail[] objFundTypes = objFundTypesMng.rGetFundTypesInfoForAgency(nCompanyID);

			DataTable objDT = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objFundTypes,typeof(CALDETEC.Common.Data.FundTypesDetail));


			ddlFundUsage.DataTextField = "sFundTypeName";
			ddlFundUsage.DataValueField = "nFundTypeID";
			//为ddl控件增加一个空白选项
			DataRow dr;
			// A blank first row makes the dropdown start with no fund type chosen; saving with it
			// selected fails in int.Parse and ends in the generic alert.
			dr = objDT.NewRow();
			dr["sFundTypeName"]="";
			dr["nFundTypeID"]="";
			objDT.Rows.InsertAt (dr,0);	

			ddlFundUsage.DataSource = objDT;
			ddlFundUsage.DataBind();
		}

		//绑定系统功能点
		private void vBindSystemOperate()
		{

			CALDETEC.DataAccess.SystemOperateDB objSystemOperateDB = new CALDETEC.DataAccess.SystemOperateDB();
			DataTable dt = new DataTable();
			dt = objSystemOperateDB.rGetSaleProcessSystemOperate();
			ddlSystemOperate.DataSource = dt;
			ddlSystemOperate.DataBind();
		}

		//用公司的下属分公司来绑定公司名
		public  void vBindCompany(int nCompanyID)
		{
			CALDETEC.DataAccess.CompaniesDB objCompaniesDB = new CALDETEC.DataAccess.CompaniesDB();
			DataTable objCompaniesList = new DataTable();
			// The list is fetched for nGetCompanyID(), not for the nCompanyID parameter; the
			// parameter is used only for the fallback row and the selection.
			objCompaniesList =objCompaniesDB.GetCompanies (this.nGetCompanyID());
			//当没有下属分公司的时候，自己的公司自我绑定
			if (objCompaniesList.Rows.Count== 0) 
			{
				// When there are no subsidiaries, the one row is built from the company's own
				// details; a failure is logged and the dropdown is bound empty.
				try
				{	
					DataRow dr = objCompaniesList.NewRow();	
					dr["CompanyID"] =  nCompanyID;
					CALDETEC.Common.Data.CompaniesDetail CompaniesDetail = objCompaniesDB.GetCompaniesInfo(nCompanyID);
					dr["CompanyName"] = CompaniesDetail.sCompanyName;		
					objCompaniesList.Rows.InsertAt (dr,0);
				}
				catch(Exception e)
				{
					TraceDebug.nWriteLog(
						(int)CALDETEC.Common.SystemEnum.enumLogTypeFlags.systemLogError,
						"ddlCompanyBind","绑定公司",e.Message);
				}
			}
			ddlCompany.DataValueField = "CompanyID";
			ddlCompany.DataTextField = "CompanyName";
			ddlCompany.DataSource =objCompaniesList;
			ddlCompany.DataBind();
			try
			{
				// Any failure to select the company is swallowed, leaving the default selection.
				ddlSelected(ddlCompany,nCompanyID.ToString());
			}
			catch
			{}
		}


		//列表框里面的某项被选中
		private void ddlSelected(DropDownList ddlObject,string  ID)
		{
			//当ID是空的时候就不执行选择项动作
			if (ID != "")
			{
				//找到应选择项并进行选择
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					// Items are matched by their value text; when none matches, the current
					// selection stays unchanged, and an empty ID skips the search.
					if (ID == ddlObject.Items[i].Value.ToString()) 
					{
						//因为该控件有默认选项的关系,需要将它先取消
						ddlObject.SelectedIndex = -1;
						// Clearing first is needed because a DropDownList cannot render with two
						// selected items.
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}
		
		
		#region 按钮事件
		private void vBindFundType2SystemOperate (int nCompanyID) 
		{					
			CALDETEC.DataAccess.FundType2SystemOperateDB objFundType2SystemOperateDB =new CALDETEC.DataAccess.FundType2SystemOperateDB();
			DataTable dt = objFundType2SystemOperateDB.rGetFundType2SystemOperate(nCompanyID);					

			dgdFundType.DataSource  = dt;
			dgdFundType.DataBind();

			// A selection past the first row is reset to row 0; a selection of -1 is left as it
			// is.
			if (dgdFundType.SelectedIndex > 0 && dgdFundType.Items.Count > 0)
				dgdFundType.SelectedIndex = 0;

		}
		//点击新增

		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LockUC(true);
			txtState.Text = "new";
		}
		//点击保存
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveRecord();
		}
		//点击保存
		private void SaveRecord()
		{
			// Mode is read from the posted txtState text, so Insert or Update must have been
			// clicked on an earlier request.
			if (txtState.Text == "new")
				InsertRecord();
			else if (txtState.Text == "update")
				UpdateRecord();
		
		}

		//点击删除
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			DeleteRecord();
		}

		//点击取消
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Cancel only copies the selected grid row back into the dropdowns; txtState and the
			// enabled state stay as they were.
			InitData();		
		}

		//点击维护

		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LockUC(true);
			txtState.Text = "update";
		}

		private void LockUC(bool bLock)
		{
			ddlFundUsage.Enabled = bLock;
			ddlSystemOperate.Enabled = bLock;
			ddlCompany.Enabled = bLock;
		}

		private void dgdFundType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitData();	
			LockUC(false);
		}

		
		#endregion

		#region 自定义方法

		private void InitData()
		{
			// Grid cells are read by position: cell 2 is the company, cell 0 the fund type, cell 1
			// the system operate.
			if (dgdFundType.Items.Count > 0 && dgdFundType.SelectedIndex > -1)
			{
				ddlSelected(ddlCompany,dgdFundType.SelectedItem.Cells[2].Text);
				ddlSelected(ddlFundUsage,dgdFundType.SelectedItem.Cells[0].Text);
				ddlSelected(ddlSystemOperate,dgdFundType.SelectedItem.Cells[1].Text);
			}
		}		

		private void InsertRecord()
		{

			try
			{
				// Falls back to the page's company when no company is selected.
				int nCompanyID = this.nGetCompanyID();
				if (this.ddlCompany.SelectedIndex > -1)
					nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
				string[] arrType = new string[1];
				string[] arrColumnName = new string[2];
				string[] arrValue = new string[2];
				// The query selects nID where each condition is the column plus "=value"; for
				// company 5 and fund type 3 the conditions are "=5" and "=3".
				arrType[0]="nID";
				arrColumnName[0]="nCompanyID";
				arrValue[0]="=" + nCompanyID.ToString();
				arrColumnName[1]="nFundTypeID";
				arrValue[1]="=" + int.Parse(this.ddlFundUsage.SelectedItem.Value);
				CALDETEC.Common.Data.FundType2SystemOperateDetail[] objFundType2SystemOperateDetail  = new CALDETEC.DataAccess.FundType2SystemOperateDB().GetFundType2SystemOperateInfo (arrType,arrColumnName,arrValue );
				// Any existing row for this company and fund type blocks the insert, whatever
				// system operate is chosen.
				if (objFundType2SystemOperateDetail.Length > 0) 
				{
					string str = "<script language= javascript>alert('已有相同的系统功能点对应该代收费！');</script>";
					Response.Write(str);
					return;
				}
			
				CALDETEC.Common.Data.FundType2SystemOperateDetail objFundType2SystemOperate = new CALDETEC.Common.Data.FundType2SystemOperateDetail();
				objFundType2SystemOperate.nCompanyID =nCompanyID;
				objFundType2SystemOperate.nFundTypeID =int.Parse(this.ddlFundUsage.SelectedItem.Value);
				objFundType2SystemOperate.nSystemOperateID = int.Parse(this.ddlSystemOperate.SelectedItem.Value);
				int nErrID = new CALDETEC.DataAccess.FundType2SystemOperateDB().nInsertFundType2SystemOperate (objFundType2SystemOperate);
				TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","InsertRecord",
					objFundType2SystemOperate, typeof(CALDETEC.Common.Data.FundType2SystemOperateDetail));
				// A negative result is an error ID, looked up to show its description.
				if ( nErrID < 0)
				{
					ErrorInformationsDetail objErrorInformations = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nErrID);
					string str = "<script language= javascript>alert('操作数据库错误：" + objErrorInformations.sErrorDescription + "');</script>";
					Response.Write(str);
				}
				else
				{
					// Rebinding uses the company just saved, so the grid shows that company's
					// links.
					vBindFundType2SystemOperate(nCompanyID);
				}
			}
			
			catch
			{
				string str = "<script language= javascript>alert('操作数据库错误：新增错误');</script>";
				Response.Write(str);
			}
			
		}

		public void UpdateRecord()
		{    
			CALDETEC.Common.Data.FundType2SystemOperateDetail objFundType2SystemOperateDetail = new CALDETEC.Common.Data.FundType2SystemOperateDetail();
			try
			{
				int nCompanyID = this.nGetCompanyID();
				if (this.ddlCompany.SelectedIndex > -1)
					nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
				objFundType2SystemOperateDetail.nCompanyID =nCompanyID;
				// Grid cell 3 holds the record's nID, so a row must be selected in the grid.
				objFundType2SystemOperateDetail.nID =  int.Parse(this.dgdFundType.SelectedItem.Cells[3].Text);
				objFundType2SystemOperateDetail.nFundTypeID = int.Parse(this.ddlFundUsage.SelectedItem.Value);
				objFundType2SystemOperateDetail.nSystemOperateID = int.Parse(this.ddlSystemOperate.SelectedItem.Value);

				int nErrID = new CALDETEC.DataAccess.FundType2SystemOperateDB().nUpdateFundType2SystemOperate (objFundType2SystemOperateDetail);
				TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","UpdateRecord",
					objFundType2SystemOperateDetail, typeof(CALDETEC.Common.Data.FundType2SystemOperateDetail));
				if ( nErrID < 0)
				{
					ErrorInformationsDetail objErrorInformations = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nErrID);
					string str = "<script language= javascript>alert('操作数据库错误：" + objErrorInformations.sErrorDescription + "');</script>";
					Response.Write(str);
				}
				else
				{
					vBindFundType2SystemOperate(nCompanyID);
					// Controls are locked again only on success, so a failed update can be
					// corrected and saved again.
					LockUC(false);
				}
			}
			catch
			{
				string str = "<script language= javascript>alert('操作数据库错误：修改错误');</script>";
				Response.Write(str);
			}
		}
		private void DeleteRecord()
		{	
			try
			{
				int nCompanyID = this.nGetCompanyID();
				if (this.ddlCompany.SelectedIndex > -1)
					nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
				int nID = int.Parse(this.dgdFundType.SelectedItem.Cells[3].Text);

				// Only the row's nID is passed; the company is used only for the rebind.
				int nErrorID = new CALDETEC.DataAccess.FundType2SystemOperateDB().nDeleteFundType2SystemOperate (nID);
				TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","DeleteRecord");
				// Unlike insert and update, any nonzero result here counts as an error.
				if ( nErrorID != 0)
				{
					ErrorInformationsDetail objErrorInformations = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nErrorID);
					string str = "<script language= javascript>alert('操作数据库错误：" + objErrorInformations.sErrorDescription + "');</script>";
					Response.Write(str);
				}
				else
				{
					vBindFundType2SystemOperate(nCompanyID);
				}
			}	
			catch
			{
				string str = "<script language= javascript>alert('操作数据库错误！');</script>";
				Response.Write(str);
			}
		}


		#endregion
	}
}
