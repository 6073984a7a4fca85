/*
 * Manages the fund types of one company: a paged grid lists them, and the user can add, edit,
 * delete or switch a type between active and inactive. Page_Load works out the company ID, stores
 * it in txtID and binds the grid. The button-list handlers set txtState to "new" or "update", and
 * SaveRecord reads it to pick between inserting and updating. Every successful write rebinds the
 * grid through dgdFundTypeSetBind, which also locks the edit boxes and refills them from the
 * selected row. Grid cells are read by position: 1 name, 2 late fee rate, 3 status text, 4 fund
 * type ID.
 */
namespace CALDETEC.Web.Financial.FinancialSetting
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using	CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;
	using CALDETEC.Web.Include;
	using System.Data.SqlClient;
	using CALDETEC.Common;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.SystemEnum;

	/// <summary>
	///		FundTypeSetting 的摘要说明。
	/// </summary>
	public class FundTypeSetting : PageBase
	{
		/// <summary>
		/// Company ID kept as text; every handler that queries or writes parses it with int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		/// <summary>
		/// Edit mode carried across postbacks: "new" after Insert, "update" after Update, empty
		/// after the first load.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblBamkName;
		protected System.Web.UI.WebControls.DataGrid dgdFundTypeSet;
		protected System.Web.UI.WebControls.TextBox txtFundTypeSet;
		protected System.Web.UI.WebControls.TextBox txtLateFeeRate;
		protected System.Web.UI.WebControls.Button btnType;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvFundTypeSet;
		protected System.Web.UI.WebControls.RangeValidator rvLatefee;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.UserControl myUCButtonList;

		/// <summary>
		/// The button-list click handlers are attached again on every request, because event
		/// subscriptions made in code do not survive a postback.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
			// Precedence on first load is default "1", then the query string, then the session, so
			// a query value of 5 with session value 7 gives 7. Postbacks take the ID from the
			// session only.
			if (!this.Page.IsPostBack)
			{
				txtID.Text = "1";
				if (Request.Params["nCompanyID"] !=null)
					txtID.Text = Request.Params["nCompanyID"].ToString();
				if (Session["nCompanyID"] != null)
					txtID.Text = Session["nCompanyID"].ToString();
				CALDETEC.Common.Data.CompaniesDetail objCompaniesDetail = new CALDETEC.DataAccess.CompaniesDB().GetCompaniesInfo(int.Parse(txtID.Text));
				lblCompany.Text = objCompaniesDetail.sCompanyName;
				dgdFundTypeSetBind(int.Parse(txtID.Text));
				txtState.Text="";
			}
			else
				txtID.Text = Session["nCompanyID"].ToString();
		}
		
		/// <summary>
		/// Loads the company's fund types, turns them into a DataTable and binds the grid. It then
		/// locks the edit boxes and shows the selected row in them. Returns 0, or -1 when the
		/// lookup returns null.
		/// </summary>
		private int dgdFundTypeSetBind(int nCompanyID)
		{
			int nErrID = 0;
			string[] Arraycolumn= new string[1];
			string[] ArrayColumnName = new string[1];
			string[] ArrayValue = new string[1];
			// Filter meaning all columns where nCompanyID equals the company. The value carries
			// its own operator, so company 5 becomes "=5".
			Arraycolumn[0]="*";
			ArrayColumnName[0]="nCompanyID";
			ArrayValue[0] = "="+nCompanyID.ToString();
			TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","FundTypeSetSetting/dgdFundTypeSetBind" + txtID.Text);
			CALDETEC.DataAccess.FundTypesDB objFundTypesDB = new CALDETEC.DataAccess.FundTypesDB();
			CALDETEC.Common.Data.FundTypesDetail[] objFundTypesDetail = objFundTypesDB.GetFundTypesInfo(Arraycolumn,ArrayColumnName,ArrayValue);
			TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","FundTypeSetSetting/dgdFundTypeSetBind 取到数据",
				objFundTypesDetail, typeof(CALDETEC.Common.Data.FundTypesDetail));
			DataTable objData = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objFundTypesDetail,typeof(CALDETEC.Common.Data.FundTypesDetail));
			if (objFundTypesDetail!= null)
			{
				dgdFundTypeSet.AllowPaging =true;
				int nRecordCount = objData.Rows.Count;		//定义变量nRecordCount，记录查询数量
				bool bHaveRows = nRecordCount != 0;
				int nPages;					
				int nPageSize = dgdFundTypeSet.PageSize;
				// Ceiling division of records by page size: 23 records at 10 per page gives 2
				// remainder 3, so 3 pages; 20 records gives exactly 2.
				if (nRecordCount % nPageSize ==0)
					nPages = nRecordCount/nPageSize;
				else
					nPages = (nRecordCount/ nPageSize)+ 1;
				// Resets an out-of-range page index, for example after a delete shrinks 3 pages to
				// 2 while index 2 was shown. With no records nPages is 0, so the index always
				// resets to 0.
				if (nPages <= dgdFundTypeSet.CurrentPageIndex || dgdFundTypeSet.CurrentPageIndex < 0) 
					dgdFundTypeSet.CurrentPageIndex = 0;

				//设置当前DataGrid的SelectedIndex属性                
				if(dgdFundTypeSet.SelectedIndex == -1 || dgdFundTypeSet.SelectedIndex >= nRecordCount) 
					dgdFundTypeSet.SelectedIndex = 0;
				// After every bind the selection goes back to the first row of the current page.
				dgdFundTypeSet.SelectedIndex = 0;
				nErrID = 0;					
			}
			else
			{
				// A null lookup leaves an empty table and turns paging off.
				objData.Clear();
				dgdFundTypeSet.AllowPaging =false;
				nErrID = -1;
			}
			// Replaces the numeric status with display text: "0" becomes 无效 and any other value
			// becomes 有效. InitData and btnType_Click compare against these exact strings.
			foreach(System.Data.DataRow objRow in objData.Rows)
			{
				objRow.BeginEdit();
				if(objRow["nFundTypeStatus"].ToString() =="0")
					objRow["nFundTypeStatus"]="无效";
				else
					objRow["nFundTypeStatus"]="有效";
			}
			dgdFundTypeSet.DataSource = objData;
			dgdFundTypeSet.DataBind();
			LockUC(false);
			InitData();
			return nErrID;
		}
		/// <summary>
		/// Only prepares the form; nothing is written until Save is clicked.
		/// </summary>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LockUC(true);
			NewRecord();
			txtState.Text="new";
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveRecord();
		}
		/// <summary>
		/// An empty or unknown mode makes Save do nothing.
		/// </summary>
		private void SaveRecord()
		{
			if (txtState.Text == "new")
				InsertRecord();
			else if (txtState.Text == "update")
				UpdateRecord();
		}
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DeleteRecord();
		}
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LockUC(true);
			InitData();
			txtState.Text="update";
		}

		/// <summary>
		/// Rebinding discards unsaved edits in the boxes and locks them again.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
			dgdFundTypeSetBind(int.Parse(txtID.Text));
		}
		
		/// <summary>
		/// Passing true enables the two edit boxes; passing false disables them.
		/// </summary>
		private void LockUC(bool bLock)
		{
			txtFundTypeSet.Enabled  = bLock;
			txtLateFeeRate.Enabled = bLock;
		}
		#region 按钮操作
		private void NewRecord()
		{
			txtFundTypeSet.Text  = "";
			txtLateFeeRate.Text = "0";
		}

		/// <summary>
		/// With no grid rows the boxes keep their current text. Otherwise the toggle button's label
		/// becomes the opposite action: an active row (有效) shows 失效, and anything else shows 激活.
		/// </summary>
		private void InitData()
		{
			if (dgdFundTypeSet.Items.Count > 0 )
			{
				
				txtFundTypeSet.Text = dgdFundTypeSet.SelectedItem.Cells[1].Text;
				txtLateFeeRate.Text = dgdFundTypeSet.SelectedItem.Cells[2].Text;
				if (dgdFundTypeSet.SelectedItem.Cells[3].Text == "有效")
						btnType.Text = "失效";
					else
						btnType.Text = "激活";
			}
		}
		
		/// <summary>
		/// Runs only when the page validators pass. A negative return code is looked up in the
		/// error table and shown in a script alert. Any other code counts as success and rebinds
		/// the grid. Exceptions produce a generic alert.
		/// </summary>
		private void InsertRecord()
		{
			if (this.Page.IsValid ==true)
			{
				FundTypesDetail objFundType = new FundTypesDetail();
				objFundType.nCompanyID =int.Parse(txtID.Text) ;
				objFundType.sFundTypeName = txtFundTypeSet.Text;
				// New fund types start at status 0, shown as 无效, and must be activated with
				// btnType.
				objFundType.nFundTypeStatus = 0;
				objFundType.dlLateFeeRate =decimal.Parse(txtLateFeeRate.Text);
				TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","InsRecord()");

				try
				{	
					OperatorDetail objUser = new OperatorDetail();	
					CALDETEC.BusinessRules.FinancialSettingMng objFinancialSettingMng = new FinancialSettingMng();                
					int nErrID = objFinancialSettingMng.nInsertFundType(objFundType, objUser);
					TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","FundTypeSet/InsRecord()",
						objFundType, typeof(CALDETEC.Common.Data.FundTypesDetail));
					if ( nErrID < 0)
					{
						ErrorInformationsDetail objErrorInformations = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nErrID);
						string str = "<script language= javascript>alert('操作数据库错误：" + objErrorInformations.sErrorDescription + "');</script>";
						Response.Write(str);
					}
					else
					{	
						dgdFundTypeSetBind(int.Parse(txtID.Text));
					}
				}
				catch 
				{
					string str = "<script language= javascript>alert('操作数据库错误！新增错误');</script>";
					Response.Write(str);
				}
			}
		}

		/// <summary>
		/// Reloads the stored record by company and fund type ID, overwrites only the name and the
		/// late fee rate, and sends the whole record back. Only a return code of 0 counts as
		/// success.
		/// </summary>
		public  void UpdateRecord()
		{    
			if (this.Page.IsValid ==true)
			{      
				string[] Arraycolumn= new string[1];
				string[] ArrayColumnName = new string[2];
				string[] ArrayValue = new string[2];
				Arraycolumn[0]="*";
				ArrayColumnName[0]="nCompanyID";	
				ArrayValue[0] = "="+int.Parse(txtID.Text);
				ArrayColumnName[1]="nFundTypeID";
				// Cell 4 of the selected row holds the fund type ID.
				ArrayValue[1]="="+dgdFundTypeSet.SelectedItem.Cells[4].Text;
				CALDETEC.DataAccess.FundTypesDB objFundTypesDB = new CALDETEC.DataAccess.FundTypesDB();
				CALDETEC.Common.Data.FundTypesDetail[] objFundTypesDetail = objFundTypesDB.GetFundTypesInfo(Arraycolumn,ArrayColumnName,ArrayValue);
				objFundTypesDetail[0].sFundTypeName = txtFundTypeSet.Text;
				objFundTypesDetail[0].dlLateFeeRate = decimal.Parse(txtLateFeeRate.Text);
				TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","FundTypeSet/UpdateRecord()");
				try
				{					
					OperatorDetail objUser = new OperatorDetail();	
					CALDETEC.BusinessRules.FinancialSettingMng objFinancialSettingMng = new FinancialSettingMng();                
					int nErrID = objFinancialSettingMng.nUpdateFundType(objFundTypesDetail[0],objUser);
					TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","FundTypeSet/UpdateRecord()",
						objFundTypesDetail, typeof(CALDETEC.Common.Data.FundTypesDetail));
					if (nErrID == 0)
					{
						dgdFundTypeSetBind(int.Parse(txtID.Text));
					}
					else
					{
						ErrorInformationsDetail objErrorInformations = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nErrID);
						string str = "<script language= javascript>alert('操作数据库错误：" + objErrorInformations.sErrorDescription + "');</script>";
						Response.Write(str);
					}
				}
				catch 
				{
					string str = "<script language= javascript>alert('操作数据库错误！修改错误 ');</script>";
					Response.Write(str);
				}
			}
		}

		/// <summary>
		/// The ID parsing happens before the try block, so a parse failure there does not reach the
		/// delete alert. Only a return code of 0 rebinds the grid.
		/// </summary>
		private void DeleteRecord()
		{
			TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","FundTypeSet/DeleteRecord()");
			OperatorDetail objUserInfo = new OperatorDetail();
			CALDETEC.BusinessRules.FinancialSettingMng objFinancialSetting = new FinancialSettingMng();                
			int nID = int.Parse(dgdFundTypeSet.SelectedItem.Cells[4].Text);
			int nCompanyID = int.Parse(txtID.Text);
			try
			{
				int nErrID = objFinancialSetting.nDeleteFundType(nID,nCompanyID,objUserInfo);
				TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","FundTypeSet/DeleteRecord() 执行完成");
			
				if ( nErrID == 0)
				{
					dgdFundTypeSetBind(int.Parse(txtID.Text));	
				}
				else
				{
					ErrorInformationsDetail objErrorInformations = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nErrID);
					string str = "<script language= javascript>alert('操作数据库错误：" + objErrorInformations.sErrorDescription + "');</script>";
					Response.Write(str);
				}
			}
			catch 
			{
				string str = "<script language= javascript>alert('操作数据库错误！删除错误');</script>";
				Response.Write(str);
			}
		}
		/// <summary>
		/// Choosing a row shows its values read-only; Update must be clicked to edit them.
		/// </summary>
		private void dgdFundTypeSet_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitData();	
			LockUC(false);
		}

		/// <summary>
		/// The new index must be set before rebinding, because the bind reads CurrentPageIndex and
		/// then selects row 0 of the new page.
		/// </summary>
		private void dgdFundTypeSet_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdFundTypeSet.CurrentPageIndex = e.NewPageIndex;
			dgdFundTypeSetBind(int.Parse(txtID.Text));			
			if(dgdFundTypeSet.SelectedItem.Cells[0].Text != null)
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the grid and button handlers before base.OnInit runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			//权限控制
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdFundTypeSet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdFundTypeSet_PageIndexChanged);
			this.dgdFundTypeSet.SelectedIndexChanged += new System.EventHandler(this.dgdFundTypeSet_SelectedIndexChanged);
			this.btnType.Click += new System.EventHandler(this.btnType_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Sets the status from the button label: 激活 sets 1, and any other label sets 0. For
		/// example, an active row shows 失效, so clicking it stores 0; after the rebind the row reads
		/// 无效 and the button reads 激活. Unlike UpdateRecord, a nonzero return code shows a fixed
		/// message without looking up the error text.
		/// </summary>
		private void btnType_Click(object sender, System.EventArgs e)
		{
			//根据 nFundTypeID 获取该记录并利用按钮的值修改激活和无效
			CALDETEC.Common.Data.FundTypesDetail objFundTypesDetail = new CALDETEC.DataAccess.FundTypesDB().GetFundTypesInfo(int.Parse(dgdFundTypeSet.SelectedItem.Cells[4].Text));
			if (btnType.Text == "激活")
				objFundTypesDetail.nFundTypeStatus = 1;
			else
				objFundTypesDetail.nFundTypeStatus = 0;
			TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","FundTypeSet/UpdateRecord()");
			try
			{					
				OperatorDetail objUser = new OperatorDetail();	
				CALDETEC.BusinessRules.FinancialSettingMng objFinancialSettingMng = new FinancialSettingMng();                
				int nErrID = objFinancialSettingMng.nUpdateFundType(objFundTypesDetail,objUser);
				TraceDebug.nWriteLog((int)enumLogTypeFlags.systemLogDebug,"财务设置","FundTypeSet/UpdateRecord()",
					objFundTypesDetail, typeof(CALDETEC.Common.Data.FundTypesDetail));
				if (nErrID == 0)
				{
					dgdFundTypeSetBind(int.Parse(txtID.Text));
				}
				else
				{
					string str = "<script language= javascript>alert('操作数据库错误！');</script>";
					Response.Write(str);
				}
			}
			catch 
			{
				string str = "<script language= javascript>alert('操作数据库错误！修改错误 ');</script>";
				Response.Write(str);
			}	
		}
	}
}
