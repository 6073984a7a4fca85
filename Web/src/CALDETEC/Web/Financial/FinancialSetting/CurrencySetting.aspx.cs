/*
 * Lists one company's currency systems in a DataGrid and lets the user insert, edit or delete them
 * through text boxes and a shared button user control. On first load the company ID is resolved
 * into the hidden txtID, and the grid is bound. txtState carries the edit mode across postbacks,
 * so Save knows whether to insert or update. Every successful write, and every Cancel, rebinds the
 * grid, which makes the fields read-only and refills them from the selected row. InitData,
 * UpdateRecord and DeleteRecord share fixed grid cell positions, with the record ID read from cell
 * 8.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.Financial.FinancialSetting
{
	/// <summary>
	/// CurrencySetting 的摘要说明。
	/// </summary>
	public class CurrencySetting : PageBase
	{
		protected System.Web.UI.WebControls.Label lblSelectCurrency;
		protected System.Web.UI.WebControls.TextBox txtCurrencyCode;
		protected System.Web.UI.WebControls.Label lblCurrencyName;
		protected System.Web.UI.WebControls.TextBox txtCurrencyName;
		protected System.Web.UI.WebControls.Label lblCurrToRate;
		protected System.Web.UI.WebControls.TextBox txtCurrToRate;
		protected System.Web.UI.WebControls.Label lblToCurrRate;
		protected System.Web.UI.WebControls.TextBox txtToCurrRate;
		protected System.Web.UI.WebControls.Label lblBeginDate;
		protected System.Web.UI.WebControls.TextBox txtBeginDate;
		protected System.Web.UI.WebControls.Label lblEndDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.Label lblCurentCurrency;
	
		/// <summary>
		/// Index 0 means local ("是") and index 1 means not local; the selected item's Value is
		/// parsed as the integer stored in nIsLocalSystem.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rbtIsLocal;
		/// <summary>
		/// Holds the company ID across postbacks; it is parsed with int.Parse each time a load or
		/// save needs it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		/// <summary>
		/// Holds "", "new" or "update"; SaveRecord acts only on the last two.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.DataGrid dgdCurrency;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvCurrencyCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvCurrencyName;
		protected System.Web.UI.WebControls.RangeValidator rvCurrToRate;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvCurrToRate;
		protected System.Web.UI.WebControls.RangeValidator rvToCurrRate;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvToCurrRate;
		protected System.Web.UI.WebControls.RangeValidator rvBeginDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvBeginDate;
		protected System.Web.UI.WebControls.RangeValidator rvEndDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvEndDate;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		/// <summary>
		/// Declared as a plain UserControl, so it is cast to UCButtonList whenever its image
		/// buttons are needed.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;

		/// <summary>
		/// The button handlers are attached on every request, postbacks included, because event
		/// subscriptions are not kept between requests and the buttons raise Click after Load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
			if(!Page.IsPostBack)
			{
				// Company 1 is the default; the query string overrides it and the session
				// overrides both, so ?nCompanyID=5 with a session value of 3 gives 3.
				txtID.Text="1";
				if(Request.Params["nCompanyID"]!=null)	txtID.Text=Request.Params["nCompanyID"].ToString();
				if(Session["nCompanyID"]!=null)	txtID.Text=Session["nCompanyID"].ToString();
				CompaniesDB oCompaniesDB = new CompaniesDB();
				// int.Parse throws if the resolved value is not an integer, and nothing here
				// catches it.
				CompaniesDetail oCompaniesDetail=oCompaniesDB.GetCompaniesInfo(int.Parse(txtID.Text));
				lblCompany.Text=oCompaniesDetail.sCompanyName;
				dgdCurrencyBind(int.Parse(txtID.Text));
				txtState.Text="";
			}
		}

		/// <summary>
		/// Fetches the company's currency systems, converts them to a DataTable, normalizes paging
		/// and selection, and turns the local flag into display text. It then binds, makes the
		/// fields read-only and refills them from the selected row. Returns 0 when the query
		/// returned an array and -1 when it returned null.
		/// </summary>
		private int dgdCurrencyBind(int nCompanyID)
		{
			int nExeSucceed=0;
			// sField names the columns to fetch; operation and sCondition are parallel arrays of a
			// column and its condition text, so company 5 gives "nCompanyID" with "=5".
			string[] sField=new string[8];
			string[] operation=new string[1];
			string[] sCondition=new string[1];
			sField[0]="sCurrencySystemCode";
			sField[1]="sCurrencySystemName";
			sField[2]="nIsLocalSystem";
			sField[3]="dlInExchangeRate";
			sField[4]="dlOutExchangeRate";
			sField[5]="dtStartDate";
			sField[6]="dtEndDate";
			sField[7]="nID";
			operation[0]="nCompanyID";
			sCondition[0]="="+nCompanyID.ToString();
			TraceDebug.nWriteLog(0,"财务设置","CurrencySetting/dgdCurrencyBing");

			CurrencySystemsDB oCurrencySystemsDB = new CurrencySystemsDB();
			CurrencySystemsDetail[] oCurrencySystemsDetail
				=oCurrencySystemsDB.GetCurrencySystemsInfo(sField,operation,sCondition);
			TraceDebug.nWriteLog(0,"财务设置","CurrencySetting/dgdCurrencyBing 取得数据",oCurrencySystemsDetail,typeof(CurrencySystemsDetail));

			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(oCurrencySystemsDetail,typeof(CurrencySystemsDetail));

			if(oCurrencySystemsDetail!=null)
			{
				dgdCurrency.AllowPaging=true;
				int rowCount=dt.Rows.Count;
				bool NoRecord=!(rowCount==0);
				int pageCount;
				int pageSize=dgdCurrency.PageSize;
				// Ceiling division: 23 rows at page size 10 gives 3 pages, and 20 rows gives 2.
				if((rowCount%pageSize)==0)	pageCount=rowCount/pageSize;
				else pageCount=rowCount/pageSize+1;
				// Resets to the first page when the remembered page no longer exists, for example
				// after a delete leaves fewer pages; with 0 rows pageCount is 0, so the index
				// becomes 0.
				if(pageCount<=dgdCurrency.CurrentPageIndex||dgdCurrency.CurrentPageIndex<0) 
					dgdCurrency.CurrentPageIndex=0;
				if(dgdCurrency.SelectedIndex==-1||dgdCurrency.SelectedIndex>=rowCount)
					dgdCurrency.SelectedIndex=0;
				// After every bind the selection ends on the first row of the current page, so the
				// fields always show that row.
				dgdCurrency.SelectedIndex=0;
				nExeSucceed=0;
			}
			else
			{
				dt.Clear();
				dgdCurrency.AllowPaging=false;
				nExeSucceed=-1;
			}
			// Stored value 1 becomes "是" and anything else becomes "否"; InitData reverses this by
			// comparing the cell text to "是".
			foreach(DataRow dr in dt.Rows)
			{
				dr.BeginEdit();
				if(dr["nIsLocalSystem"].ToString()=="1") dr["nIsLocalSystem"]="是";
				else dr["nIsLocalSystem"]="否";;
				dr.EndEdit();
			}
			dgdCurrency.DataSource=dt;
			dgdCurrency.DataBind();
			// Binding must come before InitData, because InitData reads the selected item's cells
			// from the freshly bound grid.
			LockUC(false);
			InitData();
			return nExeSucceed;
		}

		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Enables the fields, fills them with defaults, and marks the next Save as an insert.
			LockUC(true);
			NewRecord();
			txtState.Text="new";
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveRecord();
		}
		private void SaveRecord()
		{
			// With an empty state, as after a bind or row selection, Save does nothing.
			if(txtState.Text=="new")		InsertRecord();
			else if(txtState.Text=="update")	UpdateRecord();
		}

		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DeleteRecord();
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinding discards unsaved field values and restores the read-only view of the
			// selected row.
			dgdCurrencyBind(int.Parse(txtID.Text));
		}

		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Reloads the fields from the selected row, so an edit starts from the stored values.
			LockUC(true);
			InitData();
			txtState.Text="update";
		}

		/// <summary>
		/// Passing true enables all editable fields and false makes them read-only.
		/// </summary>
		private void LockUC(bool bLock)
		{
			txtCurrencyCode.Enabled=bLock;
			txtCurrencyName.Enabled=bLock;
			rbtIsLocal.Enabled=bLock;
			txtToCurrRate.Enabled=bLock;
			txtCurrToRate.Enabled=bLock;
			txtBeginDate.Enabled=bLock;
			txtEndDate.Enabled=bLock;
		}

		private void NewRecord()
		{
			txtCurrencyCode.Text="";
			txtCurrencyName.Text="";
			// Defaults to not local, a rate of 1 in both directions, and a date range from
			// 1900-01-01 to 9999-12-31.
			rbtIsLocal.SelectedIndex=1;
			txtCurrToRate.Text="1";			
			txtToCurrRate.Text="1";
			txtBeginDate.Text="1900-01-01";
			txtEndDate.Text="9999-12-31";
		}
		
		private void InitData()
		{
			// Leaves the fields untouched when the current page has no items.
			if(dgdCurrency.Items.Count>0)
			{
				txtCurrencyName.Text=dgdCurrency.SelectedItem.Cells[1].Text;
				txtCurrencyCode.Text=dgdCurrency.SelectedItem.Cells[2].Text;
				if(dgdCurrency.SelectedItem.Cells[3].Text=="是")
					rbtIsLocal.SelectedIndex=0;
				else
					rbtIsLocal.SelectedIndex=1;
				txtCurrToRate.Text=dgdCurrency.SelectedItem.Cells[4].Text;			
				txtToCurrRate.Text=dgdCurrency.SelectedItem.Cells[5].Text;			
				// The quoted hyphens are literal, so the text stays in yyyy-MM-dd form whatever
				// the culture's date separator is.
				txtBeginDate.Text=DateTime.Parse(dgdCurrency.SelectedItem.Cells[6].Text).ToString("yyyy'-'MM'-'dd");
				txtEndDate.Text=DateTime.Parse(dgdCurrency.SelectedItem.Cells[7].Text).ToString("yyyy'-'MM'-'dd");
			}
		}
	
		private void InsertRecord()
		{
			// Page.IsValid reflects the required-field and range validators; when it is false
			// nothing is saved and no message is written here.
			if(Page.IsValid)
			{
				// DateTime.Parse runs outside the try, so an unparsable date that passed
				// validation throws here.
				if(DateTime.Parse(this.txtBeginDate.Text) > DateTime.Parse(this.txtEndDate.Text))
				{
					string sScript="<script language= javascript>alert('起始日期不能大于终止日期');</script>";
					Response.Write(sScript);
				}
				else
				{
					CurrencySystemsDetail oCurrencySystemsDetail = new CurrencySystemsDetail();
					oCurrencySystemsDetail.nCompanyID=int.Parse(txtID.Text);
					oCurrencySystemsDetail.sCurrencySystemCode=txtCurrencyCode.Text;
					oCurrencySystemsDetail.sCurrencySystemName=txtCurrencyName.Text;
					oCurrencySystemsDetail.nIsLocalSystem=int.Parse(rbtIsLocal.SelectedItem.Value);
					oCurrencySystemsDetail.dlInExchangeRate=decimal.Parse(txtCurrToRate.Text);
					oCurrencySystemsDetail.dlOutExchangeRate=decimal.Parse(txtToCurrRate.Text);
					oCurrencySystemsDetail.dtStartDate=DateTime.Parse(txtBeginDate.Text);
					oCurrencySystemsDetail.dtEndDate=DateTime.Parse(txtEndDate.Text);
					// The project ID is fixed at 1 for every inserted record.
					oCurrencySystemsDetail.nProjectID=1;
					try
					{
						TraceDebug.nWriteLog(0,"财务设置","CurrencySetting/InsertRecord");
						// A new, unfilled OperatorDetail is passed to the business layer.
						OperatorDetail oOperatorDetail = new OperatorDetail();
						FinancialSettingMng oFinancialSettingMng = new FinancialSettingMng();
						int nExeSucceed=oFinancialSettingMng.nInsertCurrencySystem(oCurrencySystemsDetail,oOperatorDetail);
						TraceDebug.nWriteLog(0,"财务设置","CurrencySetting/InsertRecord 取得数据",oCurrencySystemsDetail,typeof(CurrencySystemsDetail));
						// Insert treats only a negative result as failure, while update and delete
						// treat any nonzero result as failure.
						if(nExeSucceed<0)
						{
							ErrorInformationsDB oErrors = new ErrorInformationsDB();
							// The error code is looked up in the error information table, and its
							// description is shown in a browser alert.
							ErrorInformationsDetail oError = oErrors.GetErrorInformationsInfo(nExeSucceed);
							string sScript="<script language= javascript>alert('操作数据库错误："+oError.sErrorDescription+"');</script>";
							// The script is written straight into the response, so the alert
							// appears when the returned page loads.
							Response.Write(sScript);
						}
						else
							dgdCurrencyBind(int.Parse(txtID.Text));
					}
					catch
					{
						// Any exception inside the try gives this generic alert; there is no
						// rebind, so the fields and txtState keep their values.
						string sScript="<script language= javascript>alert('操作数据库错误：币种新增错误');</script>";
						Response.Write(sScript);
					}
				}
			}
		}

		/// <summary>
		/// Reloads the stored record using the ID in cell 8 and overwrites only the editable
		/// fields, so its company and project stay as stored.
		/// </summary>
		public void UpdateRecord()
		{
			if(Page.IsValid)
			{
				if(DateTime.Parse(this.txtBeginDate.Text) > DateTime.Parse(this.txtEndDate.Text))
				{
					string sScript="<script language= javascript>alert('起始日期不能大于终止日期');</script>";
					Response.Write(sScript);
				}
				else
				{
					CurrencySystemsDB oCurrencySystemsDB = new CurrencySystemsDB();
					CurrencySystemsDetail oCurrencySystemsDetail 
						= oCurrencySystemsDB.GetCurrencySystemsInfo(int.Parse(dgdCurrency.SelectedItem.Cells[8].Text));
					oCurrencySystemsDetail.sCurrencySystemCode=txtCurrencyCode.Text;
					oCurrencySystemsDetail.sCurrencySystemName=txtCurrencyName.Text;
					oCurrencySystemsDetail.nIsLocalSystem=int.Parse(rbtIsLocal.SelectedItem.Value);
					oCurrencySystemsDetail.dlInExchangeRate=decimal.Parse(txtCurrToRate.Text);
					oCurrencySystemsDetail.dlOutExchangeRate=decimal.Parse(txtToCurrRate.Text);
					oCurrencySystemsDetail.dtStartDate=DateTime.Parse(txtBeginDate.Text);
					oCurrencySystemsDetail.dtEndDate=DateTime.Parse(txtEndDate.Text);
					OperatorDetail oOperatorDetail = new OperatorDetail();
					try
					{
						TraceDebug.nWriteLog(0,"财务设置","CurrencySetting/UpdateRecord");
						FinancialSettingMng oFinancialSettingMng = new FinancialSettingMng();
						int nExeSucceed=oFinancialSettingMng.nUpdateCurrencySystem(oCurrencySystemsDetail,oOperatorDetail);
						TraceDebug.nWriteLog(0,"财务设置","CurrencySetting/UpdateRecord 取得数据",oCurrencySystemsDetail,typeof(CurrencySystemsDetail));
						if(nExeSucceed!=0)
						{
							ErrorInformationsDB oErrors = new ErrorInformationsDB();
							ErrorInformationsDetail oError = oErrors.GetErrorInformationsInfo(nExeSucceed);
							string sScript="<script language= javascript>alert('操作数据库错误："+oError.sErrorDescription+"');</script>";
							Response.Write(sScript);
						}
						else
							dgdCurrencyBind(int.Parse(txtID.Text));
					}
					catch
					{
						string sScript="<script language= javascript>alert('操作数据库错误：币种更新错误');</script>";
						Response.Write(sScript);
					}
				}
			}
		}
		/// <summary>
		/// Deletes the selected row's record. The ID is read inside the try, so an empty grid,
		/// where SelectedItem is null, ends in the generic alert.
		/// </summary>
		private void DeleteRecord()
		{
			try
			{
				OperatorDetail oOperatorDetail = new OperatorDetail();
				FinancialSettingMng oFinancialSettingMng = new FinancialSettingMng();
				// Cell 8 holds nID, the last field requested by dgdCurrencyBind.
				int nCurrencySysIDToBeDeleted=int.Parse(dgdCurrency.SelectedItem.Cells[8].Text);
				int nExeResult=oFinancialSettingMng.nDeleteCurrencySystem(nCurrencySysIDToBeDeleted,oOperatorDetail);
				TraceDebug.nWriteLog(0,"财务设置","CurrencySetting/DeleteRecord");
				// A nonzero result leaves the grid as it was and shows the stored error
				// description instead.
				if(nExeResult!=0)
				{
					ErrorInformationsDB oErrors = new ErrorInformationsDB();
					ErrorInformationsDetail oError = oErrors.GetErrorInformationsInfo(nExeResult);
					string sScript="<script language= javascript>alert('操作数据库错误："+oError.sErrorDescription+"');</script>";
					Response.Write(sScript);
				}
				else
					dgdCurrencyBind(int.Parse(txtID.Text));
			}
			catch
			{
				string sScript="<script language= javascript>alert('操作数据库错误！');</script>";
				Response.Write(sScript);
			}
		}

		private void dgdCurrency_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Shows the clicked row read-only; txtState is not cleared here.
			InitData();	
			LockUC(false);
		}

		private void dgdCurrency_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before rebinding, so the bind checks it against the
			// page count and selects that page's first row.
			dgdCurrency.CurrentPageIndex=e.NewPageIndex;
			dgdCurrencyBind(int.Parse(txtID.Text));
			if(dgdCurrency.SelectedItem.Cells[0].Text!=null)
			{
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent wires the grid and Load handlers before base.OnInit runs, and
			// CALDETEC_PageInit is called after it.
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdCurrency.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCurrency_PageIndexChanged);
			this.dgdCurrency.SelectedIndexChanged += new System.EventHandler(this.dgdCurrency_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
