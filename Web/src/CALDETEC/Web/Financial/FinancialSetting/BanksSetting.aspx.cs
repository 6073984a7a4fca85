/*
 * Shows one company's banks in a paged DataGrid and lets the user add, rename or delete a bank
 * name through the shared button user control. The company id lives in the txtID text box across
 * postbacks, and txtState records whether Save should insert ("new") or update ("update"). Each
 * successful change, and Cancel, calls dgdBankNameBind, which reloads the grid, disables the name
 * box and copies the selected row's name into it.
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
	///		BanksSetting 的摘要说明。
	/// </summary>
	public class BanksSetting : PageBase
	{
		protected System.Web.UI.WebControls.Label lblBamkName;
		protected System.Web.UI.WebControls.DataGrid dgdBankName;
		protected System.Web.UI.WebControls.TextBox txtBankName;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvBankName;

		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;

		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		protected System.Web.UI.UserControl myUCButtonList;
	
		/// <summary>
		/// The button handlers are attached on every request, not only the first, so that clicks
		/// raised on a postback reach this page.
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
				// The default of 1 is overridden by the query string and then by the session, so
				// with ?nCompanyID=5 and a session value of 7 the page uses company 7.
				txtID.Text = "1";
				if(Request.Params["nCompanyID"] != null)
					txtID.Text = Request.Params["nCompanyID"].ToString();
				if(Session["nCompanyID"] != null)
					txtID.Text = Session["nCompanyID"].ToString();

				CompaniesDetail myCompaniesDetail = new CompaniesDB().GetCompaniesInfo(int.Parse(txtID.Text));
				
				lblCompany.Text = myCompaniesDetail.sCompanyName;
				
				dgdBankNameBind(int.Parse(txtID.Text));
				txtState.Text = "";
			}
		}

		/// <summary>
		/// Returns 0 when GetBanksInfo gave an array and -1 when it gave null; the filter value
		/// carries its operator, so company 5 is passed as "=5".
		/// </summary>
		private int dgdBankNameBind(int nCompanyID)
		{
			int nReturn = 0;
			string[] sColumns = {"sBankName","nBankID"};
			string[] sFilterColName = {"nCompanyID"};
			string[] sFilterColValue = {"=" + nCompanyID.ToString()};
			TraceDebug.nWriteLog(0,"财务设置","BankNameSetting/dgdBankNameBind");
			BanksDB myBanksDB = new BanksDB();
			BanksDetail[] myBanksDetail = myBanksDB.GetBanksInfo(sColumns,sFilterColName,sFilterColValue);
			TraceDebug.nWriteLog(0,"财务设置","BankNameSetting/dgdBankNameBind 取到数据",
				myBanksDetail,
				typeof(BanksDetail));
			DataTable dtblReturn = ArraryToDataTable.rConvertArraryToDataTable(myBanksDetail,
				typeof(BanksDetail));

			if(myBanksDetail != null)
			{
				dgdBankName.AllowPaging = true;
				int nCount = dtblReturn.Rows.Count;
				int nPageCountTemp;
				int nPageSize = dgdBankName.PageSize;			
				// Page count is the ceiling of rows over page size, e.g. 23 rows at size 10 gives
				// 3 pages; if the current page index is now past the last page, as after a
				// deletion, it goes back to 0.
				if(nCount % nPageSize == 0)
					nPageCountTemp = nCount / nPageSize;
				else
					nPageCountTemp = nCount / nPageSize + 1;
				if(nPageCountTemp <= dgdBankName.CurrentPageIndex || dgdBankName.CurrentPageIndex < 0)
					dgdBankName.CurrentPageIndex = 0;
				if(dgdBankName.SelectedIndex == -1 || dgdBankName.SelectedIndex >=nCount)
					dgdBankName.SelectedIndex = 0;
				// The first row of the current page ends up selected, so InitData below always
				// reads from that row.
				dgdBankName.SelectedIndex = 0;
				nReturn = 0;
			}
			else  
			{
				dtblReturn.Clear();
				dgdBankName.AllowPaging = false;
				nReturn = -1;
			}
			dgdBankName.DataSource = dtblReturn ;
			dgdBankName.DataBind();

			LockUC(false);
			InitData();

			return nReturn;
		}

		/// <summary>
		/// Enables and clears the name box and marks the state "new", so the next Save inserts.
		/// </summary>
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
			// Any other state, including the empty string set on first load, makes Save do
			// nothing.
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
			// Enables the name box holding the selected row's current name and marks the state
			// "update".
			LockUC(true);
			InitData();
			txtState.Text = "update";
		}
		/// <summary>
		/// Rebinding disables the name box again and refills it from the selected row, discarding
		/// any typed text.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			((UCButtonList)myUCButtonList).ibtListRefresh();
            dgdBankNameBind(int.Parse(txtID.Text));
		}

		private void LockUC(bool bLock)
		{
			txtBankName.Enabled = bLock;
		}
		private void NewRecord()
		{
			txtBankName.Text = "";
		}
		private void InitData()
		{
			// An empty grid has no selected item, so the box is left as it is; cell 1 is read as
			// the bank name here, while cell 2 is read as the bank id in UpdateRecord and
			// DeleteRecord.
			if(dgdBankName.Items.Count > 0)
			{
				txtBankName.Text = dgdBankName.SelectedItem.Cells[1].Text;
			}
		}
		private void InsertRecord()
		{
			// Page.IsValid reflects the page's validators, such as rfvBankName, and when it is
			// false nothing is saved.
			if(this.Page.IsValid)
			{
				BanksDetail myBanksDetail = new BanksDetail();
				try
				{
					{
						myBanksDetail.nCompanyID = int.Parse(txtID.Text);
						myBanksDetail.sBankName = txtBankName.Text;

						TraceDebug.nWriteLog(0,"财务设置","InsRecord()");
						OperatorDetail myOperator = new OperatorDetail();
						FinancialSettingMng myRule = new FinancialSettingMng();
						int nReturn = myRule.nInsertBank(myBanksDetail,myOperator);
						TraceDebug.nWriteLog(0,"财务设置","BankName/InsRecord()",
							myBanksDetail,typeof(BanksDetail));
						// Insert treats any non-negative result as success, whereas update and
						// delete accept only 0; a negative result is used as the key for an error
						// description.
						if(nReturn >= 0)
						{
							dgdBankNameBind(int.Parse(txtID.Text));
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
					// Any exception in the block, including a failed int.Parse of txtID, ends here
					// with a generic message.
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
					// The stored record is loaded by the id in the selected row's cell 2, then
					// only its company id and name are replaced before the update.
					BanksDetail myBanksDetail = new BanksDB().GetBanksInfo(int.Parse(dgdBankName.SelectedItem.Cells[2].Text));
					{
						myBanksDetail.nCompanyID = int.Parse(txtID.Text);
						myBanksDetail.sBankName = txtBankName.Text;

						TraceDebug.nWriteLog(0,"财务设置","BankName/UpdateRecord()");
						OperatorDetail myOperator = new OperatorDetail();
						FinancialSettingMng myRule = new FinancialSettingMng();
						int nReturn = myRule.nUpdateBank(myBanksDetail,myOperator);
						TraceDebug.nWriteLog(0,"财务设置","BankName/UpdateRecord()",
							myBanksDetail,typeof(BanksDetail));
						if(nReturn == 0)
						{
							dgdBankNameBind(int.Parse(txtID.Text));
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
			TraceDebug.nWriteLog(0,"财务设置","BankName/DeleteRecord()");
			OperatorDetail myOperator = new OperatorDetail();
			FinancialSettingMng myRule = new FinancialSettingMng();
			try
			{
				// Deletes the bank in the selected row; unlike insert and update, there is no
				// Page.IsValid check, and a non-zero result shows a fixed message with no error
				// lookup.
				int nBankID = int.Parse(dgdBankName.SelectedItem.Cells[2].Text);
				int nReturn = myRule.nDeleteBank(nBankID,myOperator);

				TraceDebug.nWriteLog(0,"财务设置","BankName/DeleteRecord() 执行完成");
				if(nReturn == 0)
				{
					dgdBankNameBind(int.Parse(txtID.Text));	
				}
				else
				{
					string SaveStr = "<script language= javascript>alert('操作数据库错误！');</script>";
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
		/// Choosing a row copies its name into the box and disables it, leaving any pending state
		/// in txtState unchanged.
		/// </summary>
		private void dgdBankName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitData();
			LockUC(false);
		}

		private void dgdBankName_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new index is set before rebinding so the range check in dgdBankNameBind works on
			// the requested page.
			dgdBankName.CurrentPageIndex = e.NewPageIndex;
			dgdBankNameBind(int.Parse(txtID.Text));
			if(dgdBankName.SelectedItem.Cells[0].Text != null)
				((UCButtonList)myUCButtonList).ibtListRefresh();
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the grid and Load handlers are
			// attached before the page's init and load events fire.
			base.OnInit(e);
            CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdBankName.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdBankName_PageIndexChanged);
			this.dgdBankName.SelectedIndexChanged += new EventHandler(this.dgdBankName_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
