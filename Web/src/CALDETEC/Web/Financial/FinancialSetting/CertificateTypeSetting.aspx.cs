/*
 * Maintains the certificate types, each with a numeric code, a name and a sale status chosen from
 * a drop-down that is filled from the sale-status table. txtState holds the edit mode ("new",
 * "update" or empty), and the buttons of the button-list control switch between modes. Every
 * successful insert, update or delete rebinds the grid. The grid query has no filter, so every
 * certificate type is listed; the company in txtID only supplies the heading label. The editors
 * are refilled by fetching the selected type from the database again, not by reading grid cells.
 */
namespace CALDETEC.Web.Financial.FinancialSetting
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using CALDETEC.Web.Include;
	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;

	/// <summary>
	///		CertificateTypeSetting 的摘要说明。
	/// </summary>
	public class CertificateTypeSetting : PageBase
	{
		protected System.Web.UI.WebControls.Label lblCurrToRate;
		protected System.Web.UI.WebControls.Label lblCurrencyName;
		protected System.Web.UI.WebControls.Label lblSelectCurrency;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.TextBox txtCertificateTypeName;
		protected System.Web.UI.WebControls.TextBox txtCertificateTypeCode;
		protected System.Web.UI.WebControls.DropDownList ddlSaleStatus;
		protected System.Web.UI.WebControls.DataGrid dgdCertificateType;
		protected System.Web.UI.WebControls.TextBox txtState;

		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;

		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.RangeValidator rgvCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		protected System.Web.UI.UserControl myUCButtonList;
	
		/// <summary>
		/// Handlers are attached on every request because wiring done in code is not kept between
		/// requests. It has to be in place before postback click events, which are raised after
		/// Load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			((UCButtonList)myUCButtonList).ibtInsert.Click += new ImageClickEventHandler(ibtInsert_Click);
			((UCButtonList)myUCButtonList).ibtSave.Click += new ImageClickEventHandler(ibtSave_Click);
			((UCButtonList)myUCButtonList).ibtDelete.Click += new ImageClickEventHandler(ibtDelete_Click);
			((UCButtonList)myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(ibtCancel_Click);
			((UCButtonList)myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(ibtUpdate_Click);

			if (!Page.IsPostBack)
			{
				// The company ID defaults to 1. A nCompanyID request parameter overrides it, and a
				// session value overrides both.
				txtID.Text = "1";
				if(Request.Params["nCompanyID"] != null)
					txtID.Text = Request.Params["nCompanyID"].ToString();
				if(Session["nCompanyID"] != null)
					txtID.Text = Session["nCompanyID"].ToString();

				CompaniesDetail myCompaniesDetail = new CompaniesDB().GetCompaniesInfo(int.Parse(txtID.Text));
				
				lblCompany.Text = myCompaniesDetail.sCompanyName;
				
				// The sale-status list must be bound before the grid, because binding the grid
				// calls InitData, and InitData selects the record's status in the drop-down.
				InitSaleStatus();
				dgdCertificateTypeBind();
				txtState.Text = "";
			}
		}

		/// <summary>
		/// Loads every sale status (all columns, empty filter) and binds them with nSaleStatusID as
		/// item value and sSaleStatusName as text. ddlSelete later matches record status IDs
		/// against those values.
		/// </summary>
		private void InitSaleStatus()
		{
			string[] sColumns = {"*"};
			string[] sFilterColName = {""};
			string[] sFilterColValue = {""};
			SaleStatusDB mySaleStatusDB = new SaleStatusDB();
			SaleStatusDetail[] SaleStatusList = mySaleStatusDB.GetSaleStatusInfo(sColumns,sFilterColName,sFilterColValue);
			DataTable dtblSaleStatus = ArraryToDataTable.rConvertArraryToDataTable(SaleStatusList,typeof(SaleStatusDetail));
			ddlSaleStatus.DataSource = dtblSaleStatus;
			ddlSaleStatus.DataValueField = "nSaleStatusID";
			ddlSaleStatus.DataTextField = "sSaleStatusName";
			ddlSaleStatus.DataBind();
		}

		/// <summary>
		/// Loads every certificate type and binds them to the grid with the paging guards below. It
		/// then locks the editors and fills them from the selected row. Returns 0 when the lookup
		/// returned data and -1 when it returned null; in the null case the table is emptied and
		/// paging is turned off.
		/// </summary>
		private int dgdCertificateTypeBind()
		{
			int nReturn = 0;
			string[] sColumns = {"*"};
			string[] sFilterColName = {""};
			string[] sFilterColValue = {""};
			TraceDebug.nWriteLog(0,"财务设置","CertificateTypeSetting/dgdCertificateTypeBind");
			CertificateTypeDB myCertificateTypeDB = new CertificateTypeDB();
			CertificateTypeDetail[] myCertificateTypeDetail = myCertificateTypeDB.GetCertificateTypeInfo(sColumns,sFilterColName,sFilterColValue);
			TraceDebug.nWriteLog(0,"财务设置","CertificateTypeSetting/dgdCertificateTypeBind 取到数据",
				myCertificateTypeDetail,
				typeof(CertificateTypeDetail));
			DataTable dtblReturn = ArraryToDataTable.rConvertArraryToDataTable(myCertificateTypeDetail,
				typeof(CertificateTypeDetail));

			if(myCertificateTypeDetail != null)
			{
                dgdCertificateType.AllowPaging = true;
				int nCount = dtblReturn.Rows.Count;
				int nPageCountTemp;
				int nPageSize = dgdCertificateType.PageSize;			
				// The page count is rows divided by page size, rounded up. For example, 20 rows at
				// 10 per page divide evenly into 2 pages, so a current page index of 2 is reset to
				// 0.
				if(nCount % nPageSize == 0)
					nPageCountTemp = nCount / nPageSize;
				else
					nPageCountTemp = nCount / nPageSize + 1;
				if(nPageCountTemp <= dgdCertificateType.CurrentPageIndex || dgdCertificateType.CurrentPageIndex < 0)
					dgdCertificateType.CurrentPageIndex = 0;
				if(dgdCertificateType.SelectedIndex == -1 || dgdCertificateType.SelectedIndex >=nCount)
					dgdCertificateType.SelectedIndex = 0;
                // Whatever the check above decided, the selection always ends on the first row.
                dgdCertificateType.SelectedIndex = 0;
				nReturn = 0;
			}
			else  
			{
				dtblReturn.Clear();
                dgdCertificateType.AllowPaging = false;
				nReturn = -1;
			}
			dgdCertificateType.DataSource = dtblReturn ;
			dgdCertificateType.DataBind();

			LockUC(false);
			InitData();

			return nReturn;
		}

		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LockUC(true);
			NewRecord();
			txtState.Text = "new";
		}
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveRecord();
		}
		private void SaveRecord()
		{
			if(txtState.Text == "new")
				InsertRecord();
			else if(txtState.Text == "update") 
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
			txtState.Text = "update";
		}
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			((UCButtonList)myUCButtonList).ibtListRefresh();
			dgdCertificateTypeBind();
		}

		/// <summary>
		/// Enables or disables all three editors together. Reloads and row clicks pass false;
		/// Insert and Update pass true.
		/// </summary>
		private void LockUC(bool bLock)
		{
			txtCertificateTypeCode.Enabled = bLock;
			txtCertificateTypeName.Enabled = bLock;
			ddlSaleStatus.Enabled = bLock;
		}
		private void NewRecord()
		{
			txtCertificateTypeCode.Text = "";
			txtCertificateTypeName.Text = "";
			// A new record starts on the first sale status, which needs the drop-down to hold at
			// least one item.
			ddlSaleStatus.SelectedIndex = 0;
		}
		/// <summary>
		/// Scans the items in order and selects the first one whose value equals sID. An empty sID
		/// or no match leaves the current selection unchanged.
		/// </summary>
		private void ddlSelete(DropDownList objddl, string sID)
		{
			if(sID != "")
			{
				for(int i=0;i<objddl.Items.Count;i++)
				{
					if(sID == objddl.Items[i].Value.ToString())
					{
						objddl.SelectedIndex = i;
						break;
					}
				}
			}
		}
		private void InitData()
		{
			if(dgdCertificateType.Items.Count > 0)
			{
				CertificateTypeDB myCertificateTypeDB = new CertificateTypeDB();
				// Cell 1 of the selected row holds the certificate type ID. The full record is
				// fetched by that ID, and its ID, name and sale status are copied into the
				// editors.
				CertificateTypeDetail myCertificateTypeDetail = myCertificateTypeDB.GetCertificateTypeInfo(int.Parse(dgdCertificateType.SelectedItem.Cells[1].Text));
				txtCertificateTypeCode.Text = myCertificateTypeDetail.nCertificateTypeID.ToString();
				txtCertificateTypeName.Text = myCertificateTypeDetail.sCertificateTypeName;
				ddlSelete(ddlSaleStatus,myCertificateTypeDetail.nSaleStatusID.ToString());
			}
		}
		private void InsertRecord()
		{
			if(this.Page.IsValid)
			{
				CertificateTypeDetail myCertificateTypeDetail = new CertificateTypeDetail();
				try
				{
					{
						// The code box supplies the new record's ID. A non-numeric code throws
						// here and ends in the generic insert-error alert.
						myCertificateTypeDetail.nCertificateTypeID = int.Parse(txtCertificateTypeCode.Text);
						myCertificateTypeDetail.sCertificateTypeName = txtCertificateTypeName.Text;
						// The sale status falls back to 1 when no drop-down item is selected.
						if (ddlSaleStatus.SelectedIndex > -1)
						{
							myCertificateTypeDetail.nSaleStatusID = int.Parse(ddlSaleStatus.SelectedItem.Value);
						}
						else
							myCertificateTypeDetail.nSaleStatusID = 1;
						
						TraceDebug.nWriteLog(0,"财务设置","InsRecord()");
						OperatorDetail myOperator = new OperatorDetail();
						CertificatesMng myRule = new CertificatesMng();
						int nReturn = myRule.nInsertCertificateType(myCertificateTypeDetail,myOperator);
						TraceDebug.nWriteLog(0,"财务设置","CertificateType/InsRecord()",
							myCertificateTypeDetail,typeof(CertificateTypeDetail));
						// An insert succeeds on any non-negative result. A negative result is
						// looked up in the error-information table and shown in an alert.
						if(nReturn >= 0)
						{
							dgdCertificateTypeBind();
						}
						else
						{
							ErrorInformationsDB myErrorDB = new ErrorInformationsDB();
							ErrorInformationsDetail myErrorDetail = myErrorDB.GetErrorInformationsInfo(nReturn);
							string SaveStr = "<script language= javascript>alert('操作数据库错误："+myErrorDetail.sErrorDescription+"');</script>";
							Response.Write(SaveStr);
						}
					}
				}
				catch
				{
					string SaveStr = "<script language= javascript>alert('操作数据库错误！--新增错误');</script>";
					Response.Write(SaveStr);
				}
			}
		}
		public void UpdateRecord()
		{
			if(this.Page.IsValid)
			{
				try
				{
					// The stored record of the selected row is fetched first and then overwritten.
					// Its ID is replaced by whatever code is in the code box before the update
					// call.
					CertificateTypeDetail myCertificateTypeDetail = new CertificateTypeDB().GetCertificateTypeInfo(int.Parse(dgdCertificateType.SelectedItem.Cells[1].Text));
					{
						myCertificateTypeDetail.nCertificateTypeID = int.Parse(txtCertificateTypeCode.Text);
						myCertificateTypeDetail.sCertificateTypeName = txtCertificateTypeName.Text;
						if (ddlSaleStatus.SelectedIndex > -1)
						{
							myCertificateTypeDetail.nSaleStatusID = int.Parse(ddlSaleStatus.SelectedItem.Value);
						}
						else
							myCertificateTypeDetail.nSaleStatusID = 1;

						TraceDebug.nWriteLog(0,"财务设置","CertificateType/UpdateRecord()");
						OperatorDetail myOperator = new OperatorDetail();
						CertificatesMng myRule = new CertificatesMng();
						int nReturn = myRule.nUpdateCertificateType(myCertificateTypeDetail,myOperator);
						TraceDebug.nWriteLog(0,"财务设置","CertificateType/UpdateRecord()",
							myCertificateTypeDetail,typeof(CertificateTypeDetail));
						// Only a result of 0 counts as success; anything else is reported through
						// the error lookup.
						if(nReturn == 0)
						{
							dgdCertificateTypeBind();
						}
						else
						{
							ErrorInformationsDB myErrorDB = new ErrorInformationsDB();
							ErrorInformationsDetail myErrorDetail = myErrorDB.GetErrorInformationsInfo(nReturn);
							string SaveStr = "<script language= javascript>alert('操作数据库错误："+myErrorDetail.sErrorDescription+"');</script>";
							Response.Write(SaveStr);
						}
					}
				}
				catch
				{
					string SaveStr = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
					Response.Write(SaveStr);
				}
			}
		}
		private void DeleteRecord()
		{
			TraceDebug.nWriteLog(0,"财务设置","CertificateType/DeleteRecord()");
			OperatorDetail myOperator = new OperatorDetail();
			
			try
			{
				// Because the ID is read inside the try, a failure to read the selected row or
				// parse its ID shows the delete-error alert.
				int nID=int.Parse(dgdCertificateType.SelectedItem.Cells[1].Text);
				CertificatesMng myRule = new CertificatesMng();
                			
				int nReturn = myRule.nDeleteCertificateType(nID,myOperator);

				TraceDebug.nWriteLog(0,"财务设置","CertificateType/DeleteRecord() 执行完成");
				if(nReturn == 0)
				{
					dgdCertificateTypeBind();	
				}
				else
				{
					// A non-zero result is looked up as an error code, the same way insert and
					// update report failures.
					ErrorInformationsDB myErrorDB = new ErrorInformationsDB();
					ErrorInformationsDetail myErrorDetail = myErrorDB.GetErrorInformationsInfo(nReturn);
					string SaveStr = "<script language= javascript>alert('操作数据库错误："+myErrorDetail.sErrorDescription+"');</script>";
					Response.Write(SaveStr);
				}
			}
			catch
			{
				string SaveStr = "<script language= javascript>alert('操作数据库错误！--删除错误');</script>";
				Response.Write(SaveStr);
			}
		}		
		

		/// <summary>
		/// Clicking a row reloads that type into the editors and keeps them locked until Insert or
		/// Update is pressed.
		/// </summary>
		private void dgdCertificateType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitData();
			LockUC(false);
		}

		private void dgdCertificateType_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new index is set before rebinding. The rebind still resets it to 0 when it lies
			// past the last page.
			dgdCertificateType.CurrentPageIndex = e.NewPageIndex;
			dgdCertificateTypeBind();
			if(dgdCertificateType.SelectedItem.Cells[0].Text != null)
				((UCButtonList)myUCButtonList).ibtListRefresh();
		}

		
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.dgdCertificateType.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdCertificateType_PageIndexChanged);
            this.dgdCertificateType.SelectedIndexChanged += new EventHandler(this.dgdCertificateType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
