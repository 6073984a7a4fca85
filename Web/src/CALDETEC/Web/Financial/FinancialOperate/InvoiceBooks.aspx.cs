/*
 * Lists the invoice books of the current company and user in a paged grid and edits one book at a
 * time in a form beside it. Page_Load wires the shared button bar and, on first load, resolves the
 * company id and binds the grid. DataGridBind adds display columns, corrects the page and row
 * selection, then calls DdlBind and Record_Refresh to fill the form from the selected row. The
 * text box txtEditMode carries the mode between postbacks: insert sets "Add", update sets "Edit",
 * and save uses it to choose between insert and update once check() passes. The three dates come
 * back as raw request parameters, not as server controls.
 */
namespace CALDETEC.Web.Financial.FinancialOperate
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common;

	/// <summary>
	/// InvoiceBooks ?的摘要说明。
	/// </summary>
	public class InvoiceBooks : PageBase
	{


		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtInvoiceBookID;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;		
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label11;

		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.TextBox txtUserID;
		protected System.Web.UI.WebControls.CheckBox chkVerifyCancel;
		protected System.Web.UI.WebControls.CheckBox chkisCheck;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtBookCode;
		protected System.Web.UI.WebControls.TextBox txtEndCode;
		protected System.Web.UI.WebControls.TextBox txtBeginCode;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.DropDownList ddlUseEntityType;
		protected System.Web.UI.WebControls.DropDownList ddlUseEntityName;
		protected System.Web.UI.WebControls.TextBox txtDigital;
		protected System.Web.UI.WebControls.Label LblCompanyName;
		protected System.Web.UI.WebControls.DataGrid DGdInvoiceBooks;
		protected System.Web.UI.WebControls.Label LblInvoiceBooksCode;
		/// <summary>
		/// Holds "Add" after the insert button, "Edit" after the update button and is empty
		/// otherwise; ibtSave_Click inserts only for "Add" and updates for any other value.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEditMode;
		/// <summary>
		/// Logged-in user id from the session; ibtInsert_Click copies it into txtUserID so a new
		/// book is saved under the current user.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSUserID;
		protected System.Web.UI.WebControls.TextBox txtGetUser;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.ValidationSummary vdsInvoiceBooks;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvBookCode;
		protected System.Web.UI.WebControls.RangeValidator rvdPurchaseDate;
		protected System.Web.UI.WebControls.RangeValidator rvdDateChk2;
		protected System.Web.UI.WebControls.RequiredFieldValidator rvfBeginCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rvfEndCode;
		/// <summary>
		/// Company id of the session, which scopes both the grid query and the entity lists;
		/// txtCompanyID below instead holds the company of the record in the form and is what
		/// Record_Save writes.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSCompanyID;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.RangeValidator rvdDateChk1;
		protected System.Web.UI.WebControls.RangeValidator rvdUseDate;
		protected System.Web.UI.WebControls.RangeValidator rvdVerifyCancelDate;
		protected System.Web.UI.WebControls.Label lblVerifyCancelDate;
		protected System.Web.UI.WebControls.Label lblUseDate;
		protected System.Web.UI.WebControls.DropDownList ddlDigital;
		protected System.Web.UI.WebControls.Label lblPurchaseDate;

		/// <summary>
		/// ?面Click事件处理
		/// </summary>
		public CALDETEC.Web.Include.UCButtonList myUCButtonList;

		/// <summary>
		/// Handlers on the user control are attached on every request, postbacks included, because
		/// handlers added in code are not kept between requests and a click would otherwise raise
		/// no event.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			myUCButtonList.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(ibtUpdate_Click);

			// 在?面上?制服???代?以初始化?面
			if (!Page.IsPostBack)
			{
				// 取得公司id
				this.txtSCompanyID.Text = "";
				// The company id comes from the session first, then from a request parameter, and
				// falls back to "0"; the later int.Parse calls rely on this text always being a
				// number.
				if(Session["nCompanyID"] != null)
					this.txtSCompanyID.Text = Session["nCompanyID"].ToString();
				else if(Request.Params["nCompanyID"] != null)
					this.txtSCompanyID.Text = Request.Params["nCompanyID"].ToString();
				else
					this.txtSCompanyID.Text ="0";


				// 取得当前登?者
				this.txtSUserID.Text = Session["nUserID"].ToString();

				// 取得当前公司信息
				CompaniesDB myCompaniesDB = new CompaniesDB();
				// A null result leaves the company name label as it is.
				CompaniesDetail CompanyDataDT = myCompaniesDB.GetCompaniesInfo( int.Parse(txtSCompanyID.Text));
				if(CompanyDataDT != null)
					LblCompanyName.Text = CompanyDataDT.sCompanyName.ToString();

				// datagrid表?
				DataGridBind();
			}
			else
				this.txtSCompanyID.Text = Session["nCompanyID"].ToString();
		}


		//显示所有的符合的收据本的数据
		private void DataGridBind()
		{	
			//取回这个公司下的收据本
			int SCompanyID = int.Parse(txtSCompanyID.Text);

			// The data layer takes parallel arrays: condition field i is matched with condition
			// value i, and each value carries its own operator prefix, here "=".
			string[] strFields = new string[1];
			string[] strCondFields = new string[2];
			string[] strCondValues = new string[2];

			strFields[0] = "*";
			strCondFields[0] = "nCompanyID";
			strCondFields[1] = "nUserID";
			strCondValues[0] = "=" + SCompanyID.ToString();
			strCondValues[1] = "=" + Session["nUserID"].ToString();
			
			TraceDebug.nWriteLog(0, "发票本管理","InvoiceBooksMng/DataBind："+ this.txtSCompanyID.Text);
			InvoiceBooksDB DataInvoiceBooks = new InvoiceBooksDB();
			InvoiceBooksDetail [] ListRecord;
			ListRecord = DataInvoiceBooks.GetInvoiceBooksInfo(strFields,strCondFields,strCondValues);
			TraceDebug.nWriteLog(0, "发票本管理","InvoiceBooksMng/DataBind 取得数据",ListRecord,typeof(InvoiceBooksDetail));
			
			// The detail array is turned into a DataTable so that two display-only columns can be
			// added for the grid.
			DataTable DT = ArraryToDataTable.rConvertArraryToDataTable(ListRecord,typeof(InvoiceBooksDetail));
			//加?列sUseEntityName
			DT.Columns.Add("sUseEntityName",typeof(string)).DefaultValue = "";			
			//加?当前状态
			DT.Columns.Add("sCurrentState",typeof(string)).DefaultValue = "";

			CompaniesDetail Companiesdt;
			RealtyProjectsDetail projectdt;

			// Each row gets a readable user-entity name, a company name for type 1 or a project
			// name for type 2. Any failed parse or lookup is swallowed, so the name stays unset
			// and the remaining rows still bind.
			foreach (DataRow dr in DT.Rows)
			{
				dr.BeginEdit();
				if(dr["nUseEntityType"].ToString() == "1")  //分公司
				{
					try
					{
						CompaniesDB CompaniesDB = new CompaniesDB();
						int companyid = int.Parse(dr["nUseCompanyID"].ToString());
						Companiesdt = CompaniesDB.GetCompaniesInfo(companyid);
						dr["sUseEntityName"] = "分公司："+Companiesdt.sCompanyName.ToString();
					}
					catch
					{
					}
				}
				if(dr["nUseEntityType"].ToString() == "2") //项目
				{
					try
					{
						RealtyProjectsDB projectDB = new RealtyProjectsDB();
						int projectid = int.Parse(dr["nUseProjectID"].ToString());
						projectdt = projectDB.GetRealtyProjectsInfo(projectid);
						dr["sUseEntityName"] = "项目："+ projectdt.sProjectName.ToString();
					}
					catch
					{
					}
				}
				
				//判断当前状态
				switch(int.Parse(dr["nVerifyCancel"].ToString()))
				{
					case 1:
						dr["sCurrentState"] = "有效";
						break;
					case 2:
						dr["sCurrentState"] = "取消";
						break;
					case 3:
						dr["sCurrentState"] = "有效并且当前使用";
						break;
				}
				
				dr.EndEdit();
			}
			DGdInvoiceBooks.DataSource = DT;
			int countRows = DT.Rows.Count;
			// Page count is rounded up; for example 25 rows with page size 10 gives 25 % 10 = 5,
			// so RsPage = 2 + 1 = 3, while 20 rows gives exactly 2.
			int rPageSize = DGdInvoiceBooks.PageSize;
			int RsPage = 0;
			if (countRows%rPageSize == 0)
			{
				RsPage = countRows/rPageSize ;
			}
			else
			{
				RsPage = countRows/rPageSize + 1;
			}
			// After a delete or a filter change the stored page index can point past the last
			// page; for 20 rows (2 pages) an index of 2 is reset to 0. With no rows RsPage is 0,
			// so every index resets to 0.
			if (DGdInvoiceBooks.CurrentPageIndex >= RsPage || DGdInvoiceBooks.CurrentPageIndex<0 )
			{
				DGdInvoiceBooks.CurrentPageIndex = 0;
			}
			DGdInvoiceBooks.DataBind();
			//缺省是第一行？
			if (DGdInvoiceBooks.SelectedIndex == -1 || DGdInvoiceBooks.SelectedIndex >= DGdInvoiceBooks.Items.Count)
			{
				DGdInvoiceBooks.SelectedIndex = 0;
			}
			//绑定Ddl
			DdlBind();
			Record_Refresh();
		}
		#region =====绑定ddl 内部调用=====
		/// <summary>
		/// Fills ddlUseEntityName according to ddlUseEntityType: value "2" lists projects of the
		/// company filtered by the session role, and any other value lists the companies whose
		/// nCompanyID equals the session company.
		/// </summary>
		private void DdlBind()
		{
			//取回这个公司
			int SCompanyID = 0;
			// An unparsable company id leaves 0, so the queries run with company 0 instead of
			// failing.
			try
			{
				SCompanyID =int.Parse(txtSCompanyID.Text);
			}
			catch
			{
			}
			//角色权限过滤
			int nRoleId= 0;
			// A missing role in the session passes role 0 to the project query.
			if(Session["nRoleID"]!=null)
			{
				nRoleId= int.Parse(Session["nRoleID"].ToString());
			}

			string[] strFields = new string[1];
			string[] strCondFields = new string[1];
			string[] strCondValues = new string[1];

			strFields[0] = "*";
			strCondFields[0] = "nCompanyID";
			strCondValues[0] = "="+SCompanyID.ToString();

			DataTable tempDT;
			//绑定Ddl
			if(ddlUseEntityType.SelectedItem.Value=="2")  //项目
			{
				TraceDebug.nWriteLog(0, "财务操作","ReceiptBooks/DdlBind(Project)" + txtSCompanyID.Text);
				RealtyProjectsDB myRealtyProjectsDB = new RealtyProjectsDB();
				tempDT = myRealtyProjectsDB.GetProjects(SCompanyID,nRoleId);
				TraceDebug.nWriteLog(0, "财务操作","ReceiptBooks/DdlBind(Project) 取到数据" + txtSCompanyID.Text);
				ddlUseEntityName.DataSource = tempDT;
				//显示名称
				ddlUseEntityName.DataTextField = "ProjectName";
				//过滤名称
				ddlUseEntityName.DataValueField = "ProjectID";
			}
			else
			{
				TraceDebug.nWriteLog(0, "财务操作","ReceiptBooks/DdlBind(Company)" + txtSCompanyID.Text);
				CompaniesDB myCompaniesDB = new CompaniesDB();
				CompaniesDetail[] tempCompanyDetail = myCompaniesDB.GetCompaniesInfo(strFields,strCondFields,strCondValues);
				TraceDebug.nWriteLog(0, "财务操作","ReceiptBooks/DdlBind(Company) 取到数据" + txtSCompanyID.Text);
				tempDT = ArraryToDataTable.rConvertArraryToDataTable(tempCompanyDetail,typeof(CompaniesDetail));				
				
				ddlUseEntityName.DataSource = tempDT;
				//显示名称
				ddlUseEntityName.DataTextField = "sCompanyName";
				//过滤名称
				ddlUseEntityName.DataValueField = "nCompanyID";
			}			
					
			//绑定
			ddlUseEntityName.DataBind();
		}

		#endregion
		#region =====手动输入区有效无效=====
		/// <summary>
		/// Switches every input of the form between editable and read-only; it is called with true
		/// by insert and update, and with false by save and cancel.
		/// </summary>
		private void EditRefresh(bool EditMode)
		{
			this.txtBeginCode.Enabled = EditMode;
			this.txtBookCode.Enabled = EditMode;
			this.ddlDigital.Enabled = EditMode;
			this.txtEditMode.Enabled = EditMode;
			this.txtEndCode.Enabled = EditMode;
			this.txtGetUser.Enabled = EditMode;
			this.lblPurchaseDate.Enabled = EditMode;			
			this.txtRemark.Enabled = EditMode;
			this.lblUseDate.Enabled = EditMode;
			this.lblVerifyCancelDate.Enabled = EditMode;			
			this.ddlUseEntityName.Enabled = EditMode;
			this.ddlUseEntityType.Enabled = EditMode;
			this.chkisCheck.Enabled = EditMode;
			this.chkVerifyCancel.Enabled = EditMode;
		}

		#endregion

		#region =====记录刷新刷新=====
		//点击不同行？？begin
		private void Record_Refresh()
		{	
			int RecordKey = 0;
			if (DGdInvoiceBooks.Items.Count != 0 && DGdInvoiceBooks.SelectedItem !=null)
			{
				// int.Parse throws if the first cell holds no number.
				RecordKey = int.Parse(DGdInvoiceBooks.SelectedItem.Cells[0].Text.ToString());
			}
			// A key of 0, from an empty grid or no selection, takes the clearing branch below.
			if(RecordKey != 0)
			{
				InvoiceBooksDB myInvoiceBooksDB = new InvoiceBooksDB();
				InvoiceBooksDetail myInvoiceBooksDT;	
				myInvoiceBooksDT= myInvoiceBooksDB.GetInvoiceBooksInfo(RecordKey);
				//绑定半自动化数据
				txtInvoiceBookID.Text = RecordKey.ToString();
				txtBeginCode.Text = myInvoiceBooksDT.sBeginCode.ToString();
				txtEndCode.Text = myInvoiceBooksDT.sEndCode.ToString();				
				txtBookCode.Text = myInvoiceBooksDT.sBookCode.ToString();
				txtCompanyID.Text = myInvoiceBooksDT.nCompanyID.ToString();
				// The loop does not stop at a match, so if several items share the value, the last
				// one stays selected; with no match the previous selection is kept.
				for(int i =0;i<ddlDigital.Items.Count;i++)
				{
					if(ddlDigital.Items[i].Value == myInvoiceBooksDT.sDigital.ToString())
						ddlDigital.SelectedIndex = i;
				}
				LblInvoiceBooksCode.Text = myInvoiceBooksDT.sBookCode.ToString();
				txtGetUser.Text = myInvoiceBooksDT.sGetUser.ToString(); 
				txtInvoiceBookID.Text = myInvoiceBooksDT.nInvoiceBookID.ToString();
				txtBookCode.Text = myInvoiceBooksDT.sBookCode;
				// The date labels emit a client script that builds a date control from year, month
				// and day; the chosen dates come back as the request parameters read by check()
				// and Record_Save.
				lblPurchaseDate.Text = "<SCRIPT language=javascript>var PurchaseDate=new rlCtrl('PurchaseDate',"+myInvoiceBooksDT.dtPurchaseDate.Year+","+myInvoiceBooksDT.dtPurchaseDate.Month+","+myInvoiceBooksDT.dtPurchaseDate.Day+");</SCRIPT>";
				txtRemark.Text = myInvoiceBooksDT.sRemark.ToString(); 
				lblUseDate.Text = "<SCRIPT language=javascript>var UseDate=new rlCtrl('UseDate',"+myInvoiceBooksDT.dtUseDate.Year+","+myInvoiceBooksDT.dtUseDate.Month+","+myInvoiceBooksDT.dtUseDate.Day+");</SCRIPT>";
				txtUserID.Text = myInvoiceBooksDT.nUserID.ToString();
				lblVerifyCancelDate.Text="<SCRIPT language=javascript>var VerifyCancelDate=new rlCtrl('VerifyCancelDate',"+myInvoiceBooksDT.dtVerifyCancelDate.Year+","+myInvoiceBooksDT.dtVerifyCancelDate.Month+","+myInvoiceBooksDT.dtVerifyCancelDate.Day+");</SCRIPT>";			
				//被用单位，不是管理产权证公司？
				ddlSelected(ddlUseEntityType,myInvoiceBooksDT.nUseEntityType.ToString());
				DdlBind();
				if(ddlUseEntityName.SelectedItem!= null)
				{
					// Type 1 stores the user entity in nUseCompanyID, and every other type stores
					// it in nUseProjectID, the same split that Record_Save uses.
					if(myInvoiceBooksDT.nUseEntityType==1)
						ddlSelected(ddlUseEntityName,myInvoiceBooksDT.nUseCompanyID.ToString());
					else 
						ddlSelected(ddlUseEntityName,myInvoiceBooksDT.nUseProjectID.ToString());
				}
				// Only the stored value 1 ticks a box; for example nVerifyCancel 3 leaves
				// chkVerifyCancel clear.
				chkisCheck.Checked = myInvoiceBooksDT.nisCheck == 1?true:false;
				chkVerifyCancel.Checked = myInvoiceBooksDT.nVerifyCancel == 1?true:false;
			}
			else
			{
				txtInvoiceBookID.Text = "";
				txtBeginCode.Text = "";				
				txtBookCode.Text = "";				
				txtCompanyID.Text  = "";				
				ddlDigital.SelectedIndex = 0;				
				txtEndCode.Text = "";				
				txtGetUser.Text = "";				
				txtInvoiceBookID.Text = "";				
				txtBookCode.Text = "";				
				// With no record selected, the three date controls start at today's date.
				lblPurchaseDate.Text = "<SCRIPT language=javascript>var PurchaseDate=new rlCtrl('PurchaseDate',"+System.DateTime.Now.Year+","+System.DateTime.Now.Month+","+System.DateTime.Now.Day+");</SCRIPT>";				
				txtRemark.Text="";				
				lblUseDate.Text = "<SCRIPT language=javascript>var UseDate=new rlCtrl('UseDate',"+System.DateTime.Now.Year+","+System.DateTime.Now.Month+","+System.DateTime.Now.Day+");</SCRIPT>";				
				txtUserID.Text = "";				
				lblVerifyCancelDate.Text="<SCRIPT language=javascript>var VerifyCancelDate=new rlCtrl('VerifyCancelDate',"+System.DateTime.Now.Year+","+System.DateTime.Now.Month+","+System.DateTime.Now.Day+");</SCRIPT>";				
				ddlUseEntityType.SelectedIndex = 0;			
				ddlUseEntityName.SelectedIndex = 0;
				chkisCheck.Checked = false;
				chkVerifyCancel.Checked = false;
			}
		}
		#endregion
		/// <summary>
		/// Selects the item whose value equals ID. An empty ID or no match leaves the current
		/// selection unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if(ID!="")
			{
				//查找项目包括的项
				for (int i=0;i<ddlObject.Items.Count;i++)
				{
					//如果一致
					if ( ID == ddlObject.Items[i].Value.ToString() )
					{
						// Clearing the selection before setting the new index leaves a single
						// selected item.
						ddlObject.SelectedIndex = -1;
						ddlObject.SelectedIndex =i;
						break;
					}
				}
			}
		}

		#region =====记录新建=====
		//记录新建？
		private void Record_New()
		{
			LblInvoiceBooksCode.Text = "";
			txtBeginCode.Text = "";
			txtBookCode.Text = "";
			txtCompanyID.Text = txtSCompanyID.Text;
			ddlDigital.SelectedIndex = 0;
			txtEndCode.Text = "";
			txtGetUser.Text = "";
			txtInvoiceBookID.Text = "";
			lblPurchaseDate.Text = "<SCRIPT language=javascript>var PurchaseDate=new rlCtrl('PurchaseDate',"+System.DateTime.Now.Year+","+System.DateTime.Now.Month+","+System.DateTime.Now.Day+");</SCRIPT>";
			txtRemark.Text ="";			
			lblUseDate.Text = "<SCRIPT language=javascript>var UseDate=new rlCtrl('UseDate',"+System.DateTime.Now.Year+","+System.DateTime.Now.Month+","+System.DateTime.Now.Day+");</SCRIPT>";
			txtUserID.Text = "";			
			lblVerifyCancelDate.Text="<SCRIPT language=javascript>var VerifyCancelDate=new rlCtrl('VerifyCancelDate',"+System.DateTime.Now.Year+","+System.DateTime.Now.Month+","+System.DateTime.Now.Day+");</SCRIPT>";			
			ddlUseEntityType.SelectedIndex = 0;
			ddlUseEntityName.SelectedIndex = 0;
			chkisCheck.Checked = false;
			chkVerifyCancel.Checked = false;
		}
		#endregion
		#region =====记录保存=====
		//保存时
		private InvoiceBooksDetail Record_Save()
		{
			InvoiceBooksDetail myInvoiceBooksDT =new InvoiceBooksDetail();
			if(Request.Params["txtPurchaseDate"].ToString() != "")
				myInvoiceBooksDT.dtPurchaseDate= DateTime.Parse(Request.Params["txtPurchaseDate"].ToString());	
			if(Request.Params["txtUseDate"].ToString() != "")
				myInvoiceBooksDT.dtUseDate=DateTime.Parse(Request.Params["txtUseDate"].ToString());			
			if(Request.Params["txtVerifyCancelDate"].ToString() != "")
				myInvoiceBooksDT.dtVerifyCancelDate= DateTime.Parse(Request.Params["txtVerifyCancelDate"].ToString());	
			// txtCompanyID, txtUserID and the selected items of the three drop-down lists must
			// hold values, as each is parsed or read without a check.
			myInvoiceBooksDT.nCompanyID = int.Parse(txtCompanyID.Text);
			if(txtInvoiceBookID.Text!="")
				myInvoiceBooksDT.nInvoiceBookID = int.Parse(txtInvoiceBookID.Text);
			myInvoiceBooksDT.nisCheck = chkisCheck.Checked==true?1:0;
			//被用单位
			myInvoiceBooksDT.nUseEntityType = int.Parse(ddlUseEntityType.SelectedItem.Value);//1=public,2=project
			// Only one of the two use-entity ids is set; the other keeps its default.
			if(myInvoiceBooksDT.nUseEntityType==1)
				myInvoiceBooksDT.nUseCompanyID =int.Parse(ddlUseEntityName.SelectedItem.Value);
			else 
				myInvoiceBooksDT.nUseProjectID = int.Parse(ddlUseEntityName.SelectedItem.Value);
			myInvoiceBooksDT.nUserID = int.Parse(txtUserID.Text);
			myInvoiceBooksDT.nVerifyCancel = chkVerifyCancel.Checked == true?1:0;			
			myInvoiceBooksDT.sBeginCode = txtBeginCode.Text;
			myInvoiceBooksDT.sBookCode = txtBookCode.Text;
			myInvoiceBooksDT.sDigital = ddlDigital.SelectedItem.Value.ToString();			
			myInvoiceBooksDT.sEndCode = txtEndCode.Text;			
			myInvoiceBooksDT.sGetUser = txtGetUser.Text;
			myInvoiceBooksDT.sRemark = txtRemark.Text;
			return myInvoiceBooksDT;
		}
		#endregion

		#region =====插入记录**********/
		/// <summary>
		/// Starts an insert: marks the mode, clears the form, enables it and sets the user to the
		/// logged-in user. Nothing is written until save.
		/// </summary>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtEditMode.Text = "Add";
			Record_New();
			this.EditRefresh(true);
			txtUserID.Text = txtSUserID.Text;
		}
		#endregion

		#region =====保存记录***********/
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Nothing is saved when any date check fails; the alerts have then already been
			// written to the response and the form stays in edit mode.
			if(check())
			{
				if( this.txtEditMode.Text == "Add")
				{  
					TraceDebug.nWriteLog(0, "财务管理(发票本管理)","nInsertInvoiceBooks(InvoiceBooksDetail)","****************************Start");
					// The record logged here is a separate object from the one inserted on the
					// next line; both are built by Record_Save from the same form values.
					TraceDebug.nWriteLog(0, "财务管理(发票本管理)","nInsertInvoiceBooks(InvoiceBooksDetail)入口参数：￥￥￥￥",Record_Save(),typeof(InvoiceBooksDetail));
					//进行插入
					int rnReturnValue = new InvoiceBooksDB().nInsertInvoiceBooks(Record_Save());
					TraceDebug.nWriteLog(0, "财务管理(发票本管理)","nInsertInvoiceBooks(InvoiceBooksDetail)返回值：￥￥￥￥","ReturnValue="+rnReturnValue.ToString());
				}
				else
				{
					TraceDebug.nWriteLog(0, "财务管理(发票本管理)","nUpdateInvoiceBooks(InvoiceBooksDetail)","****************************Start");
					TraceDebug.nWriteLog(0, "财务管理(发票本管理)","nUpdateInvoiceBooks(InvoiceBooksDetail)入口参数：￥￥￥￥",Record_Save(),typeof(InvoiceBooksDetail));

					int rnReturnValue = new InvoiceBooksDB().nUpdateInvoiceBooks(Record_Save());
					TraceDebug.nWriteLog(0, "财务管理(发票本管理)","nUpdateInvoiceBooks(InvoiceBooksDetail)返回值：￥￥￥￥","ReturnValue="+rnReturnValue.ToString());
				}
				// After a save the mode is reset and the form locked; rebinding the grid then
				// reloads the selected row into the form.
				txtEditMode.Text = "";
				EditRefresh(false);
				DataGridBind();
			}
		}
		//验证数据，为符合要求的才能保存
		private bool check()
		{
			bool bReturnValue = true;
			//验证日期
			if(Request.Params["txtPurchaseDate"].ToString() != "")
			if ( (DateTime.Parse(Request.Params["txtPurchaseDate"].ToString()) < DateTime.Parse( "1900-1-1" )) 
				|| (DateTime.Parse(Request.Params["txtPurchaseDate"].ToString()) > DateTime.Parse( "3000-1-1" )) )
			{
				bReturnValue = false;
				Response.Write("<script language=javascript>alert('发票购买日期错误！');</script>");
			}
			if(Request.Params["txtUseDate"].ToString() != "")
			{
				if ( (DateTime.Parse(Request.Params["txtUseDate"].ToString()) < DateTime.Parse( "1900-1-1" )) 
					|| (DateTime.Parse(Request.Params["txtUseDate"].ToString()) > DateTime.Parse( "3000-1-1" )) )
				{
					bReturnValue = false;
					Response.Write("<script language=javascript>alert('领用日期错误！');</script>");
				}
				// The ordering rule is applied only when both dates were posted.
				if(Request.Params["txtPurchaseDate"].ToString() != "" && DateTime.Parse(Request.Params["txtUseDate"].ToString()) < DateTime.Parse(Request.Params["txtPurchaseDate"].ToString()))
				{
					bReturnValue = false;
					Response.Write("<script language=javascript>alert('领用日期不能晚于发票购买日期！');</script>");
				}
			}
			if(Request.Params["txtVerifyCancelDate"].ToString() != "")
			{
				if ( (DateTime.Parse(Request.Params["txtVerifyCancelDate"].ToString()) < DateTime.Parse( "1900-1-1" )) 
					|| (DateTime.Parse(Request.Params["txtVerifyCancelDate"].ToString()) > DateTime.Parse( "3000-1-1" )) )
				{
					bReturnValue = false;
					Response.Write("<script language=javascript>alert('核销日期错误！');</script>");
				}
				if(Request.Params["txtUseDate"].ToString() != "" && DateTime.Parse(Request.Params["txtVerifyCancelDate"].ToString()) < DateTime.Parse(Request.Params["txtUseDate"].ToString()))
				{
					bReturnValue = false;
					Response.Write("<script language=javascript>alert('核销日期不能晚于领用日期！');</script>");
				}
			}
			return bReturnValue;
		}
		#endregion

		#region =====删除记录============/
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// With no record loaded the delete does nothing.
			if(txtInvoiceBookID.Text == "")
				return;
			int invoiceBookID = int.Parse(txtInvoiceBookID.Text);
			InvoiceBooksDB myInvoiceBooksDB = new InvoiceBooksDB();
			int rnReturnValue = myInvoiceBooksDB.nDeleteInvoiceBooks(invoiceBookID);
			// DataGridBind then reloads the rows, corrects the page index if the last row of a
			// page was removed and fills the form from the new selection.
			DGdInvoiceBooks.DataBind();			
			DataGridBind();
		}
		#endregion

		#region =====编辑记录==============/
		/// <summary>
		/// Enables the form for the loaded record; ibtSave_Click then updates because the mode is
		/// not "Add".
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtEditMode.Text = "Edit";
			EditRefresh(true);
		}
		#endregion
		#region =====取消编辑或插入记录*********/
		/// <summary>
		/// Drops any unsaved edits by reloading the selected record from the database into the
		/// locked form.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtEditMode.Text = "";
			EditRefresh(false);
			Record_Refresh();
		}
		#endregion

		#region Web 窗体设计器生成的代??
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Load handler and the grid
		/// handlers are attached before those events are raised.
		/// </summary>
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
		/// 设计器支持所需的方法 - 不要使用代?编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DGdInvoiceBooks.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DGdInvoiceBooks_PageIndexChanged);
			this.DGdInvoiceBooks.SelectedIndexChanged += new System.EventHandler(this.DGdInvoiceBooks_SelectedIndexChanged);
			this.ddlUseEntityType.SelectedIndexChanged += new System.EventHandler(this.ddlUseEntityType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);			
		}
		#endregion

		/// <summary>
		/// Postback from selecting a grid row; the grid's new selection decides which record
		/// Record_Refresh loads.
		/// </summary>
		private void DGdInvoiceBooks_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Record_Refresh();
		}

		/// <summary>
		/// The selection is set to the first row of the new page before rebinding. DataGridBind
		/// already refreshes the form, and the form is refreshed once more afterwards.
		/// </summary>
		private void DGdInvoiceBooks_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DGdInvoiceBooks.CurrentPageIndex = e.NewPageIndex;
			//缺省是第一行？
			DGdInvoiceBooks.SelectedIndex = 0;
			DataGridBind();
			Record_Refresh();
		}

		#region === 不用的时间改变？？？
		private void txtPurchaseDate_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void txtUseDate_TextChanged(object sender, System.EventArgs e)
		{
		}
		#endregion

		/// <summary>
		/// Reloads the entity list for the newly chosen type, so that a company id is never offered
		/// where a project is expected.
		/// </summary>
		private void ddlUseEntityType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DdlBind();
		}
	}
}
