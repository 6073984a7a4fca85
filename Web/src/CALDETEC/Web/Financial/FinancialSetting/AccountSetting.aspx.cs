/*
 * Lists a company's account sets in a paged grid and lets the user add, rename, delete and switch
 * the status of one. On first load the company ID defaults to "1", is overridden by the query
 * string and then by session, and is kept in txtID; postbacks read it from session only. Insert
 * and Update put the page into a mode stored in txtState, and Save picks the insert or update path
 * from that mode. Every successful write calls dgdAccountSetBind, which reloads the grid, selects
 * the first row, disables the name box and refills it from the selection. Errors are shown as a
 * browser alert written straight into the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;  

using CALDETEC.Common;
using CALDETEC.Common.Data;
using Microsoft.Web.UI.WebControls;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.Financial.FinancialSetting
{
	public class AccountSetting : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblBamkName;
		protected System.Web.UI.WebControls.TextBox txtID;
		/// <summary>
		/// Edit mode read by SaveRecord: "new", "update", or empty, meaning Save does nothing.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtState;
		/// <summary>
		/// Grid columns used by index elsewhere: cell 1 holds the name, cell 2 the status text,
		/// cell 3 the record ID used for lookups.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdAccountSet;
		protected System.Web.UI.WebControls.TextBox txtAccountSet;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.Button btnActive;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvAccountSet;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.UserControl myUCButtonList;

		/// <summary>
		/// Toolbar handlers are attached on every request because event wiring is not kept across
		/// postbacks; without this the image button clicks would not reach this page.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click); 
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click); 
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click); 
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click); 
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click); 
			
			if(!this.Page.IsPostBack)
			{
				txtID.Text="1";
				if(Request.Params["nCompanyID"] != null)
					txtID.Text=Request.Params["nCompanyID"].ToString();

				// Checked after the query string, so a session value takes precedence.
				if(this.Session["nCompanyID"] !=null)
					txtID.Text = this.Session["nCompanyID"].ToString();

				// int.Parse throws if the ID text is not a whole number.
				CompaniesDetail CompaniesDetail = new CompaniesDB().GetCompaniesInfo(int.Parse(txtID.Text));
				
				//公司名称
				lblCompany.Text =CompaniesDetail.sCompanyName;
				
				//账套信息显示
				dgdAccountSetBind(int.Parse(txtID.Text));
				//状态位置空
				txtState.Text="";
			}
			else
				txtID.Text = Session["nCompanyID"].ToString();
		}

		#region  数据与控件绑定
		//账套信息显示
		private int dgdAccountSetBind(int nCompanyID)
		{
			int rtn=0;
			// Query arguments go as parallel arrays: select "*", column nCompanyID, condition "="
			// plus the ID, e.g. company 5 gives "=5".
			string[] field=new string[1]{"*"};
			string[] table=new string[1]{"nCompanyID"};
			string[] crite=new string[1]{"="+nCompanyID.ToString()};
		
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "财务设置", "AccountSetSetting/dgdAccountSetBind"+txtID.Text);
			AccountSetsDB oAccountSetss = new AccountSetsDB();
			AccountSetsDetail[] aAccountSetssInfo = oAccountSetss.GetAccountSetsInfo(field,table,crite);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "财务设置", "AccountSetSetting/dgdAccountSetBind 取到数据",aAccountSetssInfo,typeof(AccountSetsDetail));
			
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(aAccountSetssInfo,typeof(AccountSetsDetail));
 
			if(aAccountSetssInfo!=null)
			{
				this.dgdAccountSet.AllowPaging=true;

				//总记录数,以下为设置DataGrid的页索引index
				int nRecordCnt=dt.Rows.Count;
				bool bCreate=(nRecordCnt!=0);
				int nPageCount;
				int nPageSize=this.dgdAccountSet.PageSize;
				// Page count is the ceiling of records over page size: 23 records with size 10
				// gives 3 pages, 20 gives 2.
				if (nRecordCnt%nPageSize==0)
					nPageCount=nRecordCnt/nPageSize;
				else
					nPageCount=nRecordCnt/nPageSize+1;
				// Resets an out-of-range page index to 0, e.g. when a delete leaves fewer pages
				// than the one shown.
				if(nPageCount<=this.dgdAccountSet.CurrentPageIndex||0>this.dgdAccountSet.CurrentPageIndex)
					this.dgdAccountSet.CurrentPageIndex = 0;
				if (dgdAccountSet.SelectedIndex == -1 || dgdAccountSet.SelectedIndex >= nRecordCnt)
					this.dgdAccountSet.SelectedIndex = 0;
				// Whatever the check above decides, the selection ends on the first row of the
				// current page.
				this.dgdAccountSet.SelectedIndex =0;
				rtn=0;
				
			}
			else
			{
				dt.Clear();
				this.dgdAccountSet.AllowPaging=false;
				rtn=-1;
			}
			 
			// Status codes become display text: "0" becomes "无效", any other value "有效"; InitData
			// compares against this text.
			foreach(DataRow dr in dt.Rows)
			{
				dr.BeginEdit();
				if(dr["nAccountSetStatus"].ToString()=="0")
					dr["nAccountSetStatus"]="无效";
				else 
					dr["nAccountSetStatus"]="有效";
				
				dr.EndEdit();
					 
			}
			dgdAccountSet.DataSource=dt; 
			dgdAccountSet.DataBind();
			// After any reload the name box is read-only until Insert or Update enables it.
			LockUC(false);
			InitData();
			return rtn;
		}
     
		#endregion
		#region 添加按钮事件处理
		
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e) 
		{
			// Enables and clears the name box; nothing is written until Save with state "new".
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
			// Refills the name box from the selected row so the user edits the stored name.
			InitData();
			this.txtState.Text = "update";
		}
		
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e) 
		{
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListRefresh();
		}

		private void LockUC(bool bLock) 
		{
			txtAccountSet.Enabled= bLock;
		}

		private void NewRecord() 
		{
			txtAccountSet.Text="";
 
		}

		private void InitData()
		{
			// With no rows in the grid the fields keep their current values.
			if(dgdAccountSet.Items.Count>0)
			{
				txtAccountSet.Text =dgdAccountSet.SelectedItem.Cells[1].Text;
				// The button caption is chosen from the status text, and btnActive_Click reads the
				// caption back to decide the new status.
				if(dgdAccountSet.SelectedItem.Cells[2].Text=="无效")
					btnActive.Text="激活";
				else 
					btnActive.Text="失效";
			}
		}
		#endregion
		#region 数据处理过程
		private void InsertRecord() 
		{
			// Stops when the page's validators, such as rfvAccountSet on the name box, fail.
			if (this.Page.IsValid==false)
					return;

			AccountSetsDetail theInfo = new AccountSetsDetail();
			//初始化要添加的信息
			try
			{
				theInfo.nCompanyID =int.Parse(this.txtID.Text);
				theInfo.sAccountSetName=this.txtAccountSet.Text;
				// A new account set starts with status 0, shown as "无效".
				theInfo.nAccountSetStatus=0;
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "财务设置", "InsRecord()");
				//操作员
				OperatorDetail oOperator = new OperatorDetail();
				//新建类实例
				FinancialInterfaceSettingMng oApp = new FinancialInterfaceSettingMng();
				int nRtn=oApp.nInsertAccountSets(theInfo, oOperator);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "财务设置", "AccountSet/InsRecord()", theInfo, typeof(AccountSetsDetail));
			
				// Insert counts any non-negative return as success, while update, delete and the
				// status switch require exactly 0; a failing return is used as an error code to
				// look up a description.
				if(nRtn>=0)//无数据库出错
					 
					dgdAccountSetBind(int.Parse(this.txtID.Text));
				else
				{
					ErrorInformationsDB errorDB = new ErrorInformationsDB();
					ErrorInformationsDetail nError = errorDB.GetErrorInformationsInfo(nRtn);
					string js="<script language= javascript>alert('操作数据库错误："+nError.sErrorDescription+"');</script>"; 
					Response.Write(js);
				}	 
			}
			catch
			{
				string js="<script language= javascript>alert('操作数据库错误！--新增错误');</script>"; 
				Response.Write(js); 
			}
		}
		public void UpdateRecord() 
		{
			if (this.Page.IsValid==false)
				return;

			try		//捕捉异常
			{
				// Reloads the stored record by the ID in cell 3 and changes only its name, so
				// other fields are saved as stored.
				AccountSetsDetail detail = new  AccountSetsDB().GetAccountSetsInfo(int.Parse(dgdAccountSet.SelectedItem.Cells[3].Text));
				detail.sAccountSetName=this.txtAccountSet.Text;

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "财务设置", "AccountSet/UpdateRecord()");
				//操作员
				OperatorDetail oOperator = new OperatorDetail();
				//新建类实例
				FinancialInterfaceSettingMng oApp = new FinancialInterfaceSettingMng();
				int nRtn=oApp.nUpdateAccountSets(detail, oOperator);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "财务设置", "AccountSet/UpdateRecord()", detail, typeof(AccountSetsDetail));
			
				if(nRtn==0)//无数据库出错
					 
					dgdAccountSetBind(int.Parse(this.txtID.Text));
				else
				{
					ErrorInformationsDB errorDB = new ErrorInformationsDB();
					ErrorInformationsDetail nError = errorDB.GetErrorInformationsInfo(nRtn);
					string js="<script language= javascript>alert('操作数据库错误："+nError.sErrorDescription+"');</script>"; 
					Response.Write(js);
				}
	 
			}
			catch	
			{ 
				string js="<script language= javascript>alert('操作数据库错误！--修改错误');</script>"; 
				Response.Write(js); 
			} 
		}

		private void DeleteRecord() 
		{
			 
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "财务设置", "AccountSet/DeleteRecord()");
				//操作员
				OperatorDetail oOperator = new OperatorDetail();
				//新建类实例
				FinancialInterfaceSettingMng oApp = new FinancialInterfaceSettingMng();

				try
				{
					// If no row is selected, SelectedItem is null and the exception lands in the
					// catch below.
					int nID=int.Parse(this.dgdAccountSet.SelectedItem.Cells[3].Text);
					int nRtn=oApp.nDeleteAccountSets(nID, oOperator);
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "财务设置", "AccountSet/DeleteRecord() 执行完成");
					if(nRtn==0)//无数据库出错
						dgdAccountSetBind(int.Parse(this.txtID.Text));
					else
					{
						ErrorInformationsDB errorDB = new ErrorInformationsDB();
						ErrorInformationsDetail nError = errorDB.GetErrorInformationsInfo(nRtn);
						string js="<script language= javascript>alert('操作数据库错误："+nError.sErrorDescription+"');</script>"; 
						Response.Write(js);
					}
				}
				catch
				{
					string js="<script language= javascript>alert('操作数据库错误！--删除错误');</script>"; 
					Response.Write(js); 
				}

		}
		
		#endregion
		private void dgdAccountSet_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitData();
			LockUC(false);
			return;		
		}

		private void dgdAccountSet_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is set before rebinding so the range check in dgdAccountSetBind sees
			// it.
			dgdAccountSet.CurrentPageIndex=e.NewPageIndex;
			dgdAccountSetBind(int.Parse(this.txtID.Text));

			if(dgdAccountSet.SelectedItem.Cells[0].Text!=null)
			{
				((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListRefresh();
			}
			return;
		}

		#region Web 窗体设计器生成的代码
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdAccountSet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdAccountSet_PageIndexChanged);
			this.dgdAccountSet.SelectedIndexChanged += new System.EventHandler(this.dgdAccountSet_SelectedIndexChanged);
			this.btnActive.Click += new System.EventHandler(this.btnActive_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Switches the selected account set's status: caption "激活" stores 1, any other caption
		/// stores 0, then the grid is reloaded.
		/// </summary>
		private void btnActive_Click(object sender, System.EventArgs e)
		{
			try		//捕捉异常
			{
				AccountSetsDetail detail = new  AccountSetsDB().GetAccountSetsInfo(int.Parse(dgdAccountSet.SelectedItem.Cells[3].Text));
				if(btnActive.Text=="激活")
					detail.nAccountSetStatus=1;
				else
					detail.nAccountSetStatus=0;

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "财务设置", "AccountSet/UpdateRecord()");
				//操作员
				OperatorDetail oOperator = new OperatorDetail();
				//新建类实例
				FinancialInterfaceSettingMng oApp = new FinancialInterfaceSettingMng();
				int nRtn=oApp.nUpdateAccountSets(detail, oOperator);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "财务设置", "AccountSet/UpdateRecord()", detail, typeof(AccountSetsDetail));
			
				if(nRtn==0)//无数据库出错
					 
					dgdAccountSetBind(int.Parse(this.txtID.Text));
				else
				{ 
					// Unlike the other write paths, this failure does not look up an error
					// description.
					string js="<script language= javascript>alert('操作数据库错误！');</script>"; 
					Response.Write(js);
				}
	 
			}
			catch	
			{ 
				string js="<script language= javascript>alert('操作数据库错误！--修改错误');</script>"; 
				Response.Write(js); 
			} 
		}
 
	}
}
