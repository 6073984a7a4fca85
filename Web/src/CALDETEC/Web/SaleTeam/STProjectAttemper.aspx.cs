/*
 * Lets a user reassign customers of a sales project to another operator, delete customers, and
 * look for duplicate customers. On the first request the page takes the company and project IDs
 * from the request or from the page base, fills the project, phase and operator lists, and binds
 * the customer grid. Later clicks rebind the grid with the same filters. Checked customers are
 * kept across grid pages in lstCust: GetCheckCustID copies checkbox states into it, and
 * CheckSelCust copies them back after each rebind. Text boxes such as txtnPageType, txtnCurProject
 * and txtOprType carry page state between postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web; 
using CALDETEC.Web.ErrorPage; 
using CALDETEC.Web.Toolkit; 
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules ;

namespace CALDETEC.Web.SaleTeam
{
	/// <summary>
	/// Inherits PageBase, whose nGetCompanyID, nGetProjectID, nGetUserID, nGetRoleID and
	/// CALDETEC_PageInit are called throughout the page without being defined here.
	/// </summary>
	public class STProjectAttemper : PageBase 
	{
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtTel;
		protected System.Web.UI.WebControls.TextBox txtOperator;
		protected System.Web.UI.WebControls.DropDownList ddlPhase;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		/// <summary>
		/// Company ID chosen on the first request. InitProject filters the project list by it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurCompany;
		/// <summary>
		/// Project ID used by every customer query, save and delete on this page, independent of
		/// the project chosen in ddlProject.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurProject;
		/// <summary>
		/// Customer grid. Column 0 is the customer ID, column 1 holds the chkData2 checkbox, and
		/// columns 6 to 8 are compared with Name, IDCard and FirstTelephone in GetRepetCust. Column
		/// 9 is passed to nDeleteO2C as its second argument.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdCust;
		protected System.Web.UI.WebControls.Panel pnlCustData;
		protected System.Web.UI.WebControls.Panel pnlRepet;
		protected System.Web.UI.WebControls.Label lblsName;
		protected System.Web.UI.WebControls.TextBox txtsName;
		protected System.Web.UI.WebControls.Label lblsSex;
		protected System.Web.UI.WebControls.TextBox txtsSex;
		protected System.Web.UI.WebControls.Label lblsFirstTelephone;
		protected System.Web.UI.WebControls.TextBox txtsFirstTelephone;
		protected System.Web.UI.WebControls.Label lblsMobile;
		protected System.Web.UI.WebControls.TextBox txtsMobile;
		protected System.Web.UI.WebControls.Label lblsFamilyTelephone;
		protected System.Web.UI.WebControls.TextBox txtsFamilyTelephone;
		protected System.Web.UI.WebControls.Label lblsTelephone;
		protected System.Web.UI.WebControls.TextBox txtsTelephone;
		protected System.Web.UI.WebControls.Label lblsEntityTypeName;
		protected System.Web.UI.WebControls.TextBox txtsEntityTypeName;
		protected System.Web.UI.WebControls.Label lbldtRegisteredTime;
		protected System.Web.UI.WebControls.TextBox txtdtRegisteredTime;
		protected System.Web.UI.WebControls.Label lblsRegisteredAddress;
		protected System.Web.UI.WebControls.TextBox txtsRegisteredAddress;
		protected System.Web.UI.WebControls.Label lblsWorkshopName;
		protected System.Web.UI.WebControls.TextBox txtsWorkshopName;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtOperatorName;
		protected System.Web.UI.WebControls.TextBox txtOperatorID;
		protected System.Web.UI.WebControls.ImageButton ibtSetOperator;
		protected System.Web.UI.WebControls.ImageButton ibtCheckRepet;
		protected System.Web.UI.WebControls.ImageButton ibtDel;
		protected System.Web.UI.WebControls.ImageButton ibtDelRepet;
		/// <summary>
		/// Duplicate grid. Column 0 is the customer ID and column 1 is passed to nDeleteO2C as its
		/// second argument.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdRepet;
		/// <summary>
		/// "1" makes dgdCustBind load customers from the query template in txtnTemplateID. Any
		/// other value makes it use the filter search.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnPageType;
		protected System.Web.UI.WebControls.TextBox txtnTemplateID;
		protected System.Web.UI.WebControls.ImageButton ibtCustQry;
		protected System.Web.UI.WebControls.ImageButton ibtUpdate;
		/// <summary>
		/// Holds "Updating" while the save and cancel buttons are shown. ibtSetOperator_Click does
		/// nothing unless it holds that value.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtOprType;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		/// <summary>
		/// Customer IDs, as text, of every checked customer on any grid page. ibtSave_Click updates
		/// exactly these customers.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lstCust;
		/// <summary>
		/// Operator grid. Column 0 is the operator ID and column 1 is the name;
		/// ibtSetOperator_Click copies both.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdC2O;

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
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.ibtCustQry.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustQry_Click);
			this.dgdCust.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCust_PageIndexChanged);
			this.dgdCust.SelectedIndexChanged += new System.EventHandler(this.dgdCust_SelectedIndexChanged);
			this.ibtDelRepet.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelRepet_Click);
			this.dgdC2O.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdC2O_PageIndexChanged);
			this.ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDel_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtCheckRepet.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCheckRepet_Click);
			this.ibtSetOperator.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSetOperator_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Runs its setup only on the first request. Postbacks rely on view state and on the click
		/// handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) 
			{
				// Request.Params also searches form fields, cookies and server variables, not only
				// the query string.
				if(Request.Params["nCompanyID"] != null) this.txtnCurCompany.Text = Request.Params["nCompanyID"].ToString () ;
				else this.txtnCurCompany.Text = this.nGetCompanyID ().ToString () ;
				if(Request.Params["nProjectID"] != null) this.txtnCurProject.Text = Request.Params["nProjectID"].ToString () ;
				else this.txtnCurProject.Text = this.nGetProjectID ().ToString () ;
				// InitProject needs the company ID, so the two ID text boxes must be filled before
				// these three calls.
				InitProject (this.txtnCurCompany.Text) ;
				InitPhase (this.txtnCurProject.Text) ;
				// InitOperator takes the project, user and role from the page base rather than
				// from its argument.
				InitOperator (this.txtnCurProject.Text) ;
				// InitProject always inserts the "-1" item, so Count > 0 holds. The integer check
				// guards the parse of the project value inside dgdCustBind.
				if(this.ddlProject.Items.Count > 0 && new CheckData ().IfStrToInt (this.ddlProject.SelectedItem.Value))
				{
					// A request carrying nTemplateID switches the first bind to template mode.
					if(Request.Params["nTemplateID"] != null )
					{
						this.txtnTemplateID.Text = Request.Params["nTemplateID"].ToString () ;
						this.txtnPageType.Text = "1";
					}
					// The phase argument is only the display text. dgdCustBind builds its phase
					// filter from ddlPhase.SelectedItem.Value directly.
					if((int.Parse(this.ddlPhase.SelectedItem.Value)) == -1)
						dgdCustBind (this.ddlProject.SelectedItem.Value ,this.txtName.Text ,this.txtTel.Text,this.txtOperator.Text,"");
					else dgdCustBind (this.ddlProject.SelectedItem.Value ,this.txtName.Text ,this.txtTel.Text,this.txtOperator.Text,this.ddlPhase.SelectedItem.Text);
				}
				// Restores checkmarks for any IDs already in lstCust, which view state keeps
				// across requests.
				CheckSelCust ();
			}
		}
		
		/// <summary>
		/// Doubles single quotes so the text can sit inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil. Null becomes an empty string.
		/// </summary>
		private static string SqlEscape (string sValue)
		{
			if(sValue == null) return "";
			return sValue.Replace ("'" ,"''");
		}

		/// <summary>
		/// Returns the integer rewritten in canonical form, or "-1" when the text is null or does
		/// not parse. For example " 42 " gives "42" and "abc" gives "-1".
		/// </summary>
		private static string SqlInt (string sValue)
		{
			int nValue;
			if(sValue != null && int.TryParse (sValue.Trim () ,out nValue)) return nValue.ToString ();
			return "-1";
		}

		/// <summary>
		/// Fills ddlProject with the company's projects. sOperator[i] holds the comparison text for
		/// sFilterColumn[i], so the two arrays must keep the same length and order.
		/// </summary>
		private void InitProject(string sCompanyID)
		{
			// Clearing first keeps repeated calls from stacking duplicate items.
			this.ddlProject.Items.Clear();
			string [] sQryColumn = new string [2]{"nProjectID","sProjectName"};
			string [] sFilterColumn = new string [1]{"nCompanyID"}; 
			string [] sOperator = new string [1]{" = " +SqlInt(sCompanyID)}; 
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"InitProject" ,sQryColumn) ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"InitProject" ,sFilterColumn) ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"InitProject" ,sOperator) ;
			RealtyProjectsDB pobjRealtyProjectsDB = new RealtyProjectsDB () ;
			RealtyProjectsDetail[] pobjRealtyProjectsDetail = pobjRealtyProjectsDB.GetRealtyProjectsInfo(sQryColumn ,sFilterColumn ,sOperator) ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"InitProject" ,pobjRealtyProjectsDetail ,typeof(RealtyProjectsDetail)) ;
			DataTable dtbRealtyProjects = ArraryToDataTable.rConvertArraryToDataTable(pobjRealtyProjectsDetail ,typeof(RealtyProjectsDetail)) ;
			this.ddlProject.DataSource = dtbRealtyProjects ;
			this.ddlProject.DataBind () ;
			// The "all" item is inserted after DataBind, because binding replaces the items. It
			// always sits at index 0 with value -1.
			this.ddlProject.Items.Insert(0 ,new ListItem("==所有项目==" ,"-1")) ;
		}

		/// <summary>
		/// Fills ddlPhase with the project's opportunity phases and adds an "all" entry with value
		/// -1.
		/// </summary>
		private void InitPhase (string sProjectID) 
		{
			string [] sQryColumn = new string [3]{"nOpportunityPhaseID","sPhaseName","dlPhaseRate"};
			string [] sFilterColumn = new string [1]{"nProjectID"}; 
			string [] sOperator = new string [1]{"="+SqlInt(sProjectID)}; 
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"ListAllPhaseID" ,sQryColumn) ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"ListAllPhaseID" ,sFilterColumn) ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"ListAllPhaseID" ,sOperator) ;
			OpportunityPhasesDB pobjOpportunityPhasesDB = new OpportunityPhasesDB () ;
			OpportunityPhasesDetail[] pobjOpportunityPhasesDetail = pobjOpportunityPhasesDB.GetOpportunityPhasesInfo (sQryColumn ,sFilterColumn ,sOperator) ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"ListAllPhaseID" ,pobjOpportunityPhasesDetail ,typeof(OpportunityPhasesDetail)) ;
			DataTable dtbOpportunityPhases = ArraryToDataTable.rConvertArraryToDataTable(pobjOpportunityPhasesDetail ,typeof(OpportunityPhasesDetail)) ;
			this.ddlPhase.DataSource = dtbOpportunityPhases ;
			this.ddlPhase.DataBind () ;
			this.ddlPhase.Items.Insert(0 ,new ListItem("==选择所有==" ,"-1")) ;
			// Clearing the selection and then choosing index 0 always leaves the inserted "all"
			// item selected.
			this.ddlPhase.SelectedIndex = -1;
			this.ddlPhase.SelectedIndex = 0;
		}

		/// <summary>
		/// Binds the operator grid from rGetUserAdditionalInfo and keeps its page and selection
		/// indexes within range of the new data.
		/// </summary>
		private void InitOperator (string sProjectID) 
		{
			TraceDebug.nWriteLog (0 ,"团队:客户调度:界面层" ,"GetCustOperatorOther" ,nGetProjectID ().ToString()) ;
			TraceDebug.nWriteLog (0 ,"团队:客户调度:界面层" ,"GetCustOperatorOther" ,nGetUserID ().ToString ()) ;
			TraceDebug.nWriteLog (0 ,"团队:客户调度:界面层" ,"GetCustOperatorOther" ,nGetRoleID ().ToString()) ;
			UserAdditionalDetail[] pobjUserAdditionalDetail = new CALDETEC.DataAccess.UsersDB().rGetUserAdditionalInfo(nGetProjectID() , nGetUserID() , nGetRoleID());
			TraceDebug.nWriteLog (0 ,"团队:客户调度:界面层" ,"GetCustOperatorOther" ,pobjUserAdditionalDetail ,typeof(UserAdditionalDetail)) ;
			DataTable dtbUserAdditionals = ArraryToDataTable.rConvertArraryToDataTable(pobjUserAdditionalDetail , typeof(UserAdditionalDetail)) ; 
			//分页
			int intRowCount = dtbUserAdditionals.Rows.Count ;
			int intPageCount ;
			int intPageSize = dgdC2O.PageSize ;
			// Ceiling division. With 25 rows and a page size of 10, 25 % 10 = 5, so the result is
			// 2 + 1 = 3 pages. With 0 rows it is 0 pages.
			if (intRowCount % intPageSize == 0)
				intPageCount = intRowCount / intPageSize;
			else 
				intPageCount = intRowCount / intPageSize + 1;
			// A page index left over from larger data is reset to 0. This covers the empty case,
			// where the count of 0 is always <= the index.
			if (intPageCount <= dgdC2O.CurrentPageIndex || dgdC2O.CurrentPageIndex < 0)
			{
				dgdC2O.CurrentPageIndex = 0 ;
			}
			// Rows from the current page onward are counted as the total minus the rows before
			// this page. With 25 rows, page 2 and size 10 that is 5, so a saved SelectedIndex of 7
			// is reset to 0.
			if (dgdC2O.SelectedIndex < 0 || dgdC2O.SelectedIndex >= (intRowCount - dgdC2O.CurrentPageIndex * dgdC2O.PageSize)) 
			{
				dgdC2O.SelectedIndex = 0 ;
			}
			dgdC2O.DataSource = dtbUserAdditionals ;
			dgdC2O.DataBind () ;			
		}

		/// <summary>
		/// Loads customers either by template or by filters, binds dgdCust, shows the detail panel
		/// and loads the first row's details. Returns 0 when at least one customer was found and -1
		/// otherwise. The sPhase parameter is not read.
		/// </summary>
		private int dgdCustBind (string sProjectID ,string sCustName,string sTel,string sOperatorName,string sPhase)
		{
			int snRetNumber = -1 ;
			DataTable dtbCustomers = new DataTable ();
			CustomersDetail[] pobjCustomersDetail;
			CustomersDB pobjCustomersDB = new CustomersDB ();
			if(txtnPageType.Text == "1")
			{
				// int.Parse throws if txtnCurProject or txtnTemplateID does not hold an integer.
				pobjCustomersDetail = pobjCustomersDB. rFindQueryTemplateCustomer (int.Parse(this.txtnCurProject.Text),int.Parse(this.txtnTemplateID.Text),int.Parse(nGetUserID().ToString())
					,int.Parse(nGetRoleID().ToString()));
				dtbCustomers = ArraryToDataTable.rConvertArraryToDataTable (pobjCustomersDetail ,typeof(CustomersDetail)) ;
			}
			else
			{
				string [] sQryColumn = new string [7]{"nCustomerID","sName","sFirstTelephone","sOperatorName","sRegisteredAddress","sIDCard","nOperatorID"};
				// Nine filter columns, each paired with the sOperator entry at the same position.
				// Name, telephone and operator use like '%text%', so empty search boxes match any
				// non-null value. Phase "-1" becomes ">=0", and nAvailableStatus must be at least
				// 1.
				string [] sFilterColumn = new string [9]{"nProjectID","sName","sFirstTelephone","sOperatorName","nOpportunityPhaseID","nAvailableStatus" ,"nOperatorID","nRoleID","nFromProjectID"}; 
				string [] sOperator = new string [9]{"="+SqlInt(this.txtnCurProject.Text)," like '%"+SqlEscape(sCustName)+"%'"
														, " like '%"+SqlEscape(sTel)+"%'"
														, " like '%"+SqlEscape(sOperatorName)+"%'"
														,this.ddlPhase.SelectedItem.Value == "-1" ? " >=0 " : " = "+SqlInt(this.ddlPhase.SelectedItem.Value)
														," >=1 "
														," = "+nGetUserID().ToString()
														," = "+nGetRoleID().ToString()
														,"="+SqlInt(sProjectID)};
				// For "all projects" the nFromProjectID comparison becomes ">-1" rather than the
				// "=-1" that SqlInt would give.
				if(sProjectID == "-1") sOperator[8] = ">-1" ;
				TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"dgdCustBind" ,sQryColumn) ;
				TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"dgdCustBind" ,sFilterColumn) ;
				TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"dgdCustBind" ,sOperator) ;
				pobjCustomersDetail = pobjCustomersDB.GetCustomersInfo (sQryColumn ,sFilterColumn ,sOperator) ;
				TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"dgdCustBind" ,pobjCustomersDetail ,typeof(CustomersDetail)) ;
				dtbCustomers = ArraryToDataTable.rConvertArraryToDataTable (pobjCustomersDetail ,typeof(CustomersDetail)) ;
			}
			
			//分页
			int intRowCount = dtbCustomers.Rows.Count ;
			int intPageCount ;
			int intPageSize = dgdCust.PageSize ;
			if (intRowCount % intPageSize == 0)
				intPageCount = intRowCount / intPageSize;
			else 
				intPageCount = intRowCount / intPageSize + 1;
			// The same page and selection clamping as in InitOperator, applied to dgdCust.
			if (intPageCount <= dgdCust.CurrentPageIndex || dgdCust.CurrentPageIndex < 0)
			{
				dgdCust.CurrentPageIndex = 0 ;
			}
			if (dgdCust.SelectedIndex < 0 || dgdCust.SelectedIndex >= (intRowCount - dgdCust.CurrentPageIndex * dgdCust.PageSize)) 
			{
				dgdCust.SelectedIndex = 0 ;
			}
			// The first row of the current page always ends up selected after a bind, so the
			// detail panel shows that row.
			dgdCust.SelectedIndex = 0;
			dgdCust.DataSource = dtbCustomers ;
			dgdCust.DataBind () ;
			this.pnlCustData.Visible = true;
			this.pnlRepet.Visible = false;
			// With results present, SelectedItem is row 0 of the current page. Its details load
			// only when column 0 parses as an integer.
			if(pobjCustomersDetail != null && pobjCustomersDetail .Length >0)
			{
				if(new CheckData().IfStrToInt (dgdCust.SelectedItem.Cells[0].Text))
				{
					GetCustDataDetail (int.Parse(dgdCust.SelectedItem.Cells[0].Text));
				}
				snRetNumber = 0;
			}
			return snRetNumber;
		}

		/// <summary>
		/// Sets txtnPageType to "0", so a search always leaves template mode and uses the filter
		/// boxes.
		/// </summary>
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.ddlProject.Items.Count > 0 && new CheckData().IfStrToInt (this.ddlProject.SelectedItem.Value))
			{
				txtnPageType.Text = "0";
				if((int.Parse(this.ddlPhase.SelectedItem.Value)) == -1)
					dgdCustBind (this.ddlProject.SelectedItem.Value ,this.txtName.Text ,this.txtTel.Text,this.txtOperator.Text,"");
				else dgdCustBind (this.ddlProject.SelectedItem.Value ,this.txtName.Text ,this.txtTel.Text,this.txtOperator.Text,this.ddlPhase.SelectedItem.Text);
			}
		}

		/// <summary>
		/// Loads the clicked row's details and returns the view from the duplicate panel to the
		/// detail panel.
		/// </summary>
		private void dgdCust_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(new CheckData().IfStrToInt (dgdCust.SelectedItem.Cells[0].Text))
			{
				int CustomerID = int.Parse(dgdCust.SelectedItem.Cells[0].Text);
				GetCustDataDetail (CustomerID);
				this.pnlCustData.Visible = true;
				this.pnlRepet.Visible = false;
			}
		}


		/// <summary>
		/// Copies one customer's fields into the detail boxes. txtOperatorID receives the
		/// customer's current operator, and ibtSave_Click later reads it as the operator to assign
		/// unless ibtSetOperator_Click replaces it.
		/// </summary>
		private void GetCustDataDetail (int nCustomerID)
		{
			CustomersDB pobjCustomersDB = new CustomersDB () ;
			CustomersDetail pobjCustomersDetail = pobjCustomersDB.GetCustomersInfo (nCustomerID) ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"GetCustDataDetail" ,pobjCustomersDetail ,typeof(CustomersDetail)) ;
			// When no customer comes back, the boxes keep the previous customer's values.
			if(pobjCustomersDetail == null) return;
			this.txtsName.Text = pobjCustomersDetail.sName ;
			this.txtsSex.Text = pobjCustomersDetail.sSex ;
			this.txtsFirstTelephone.Text = pobjCustomersDetail.sFirstTelephone ;
			this.txtsTelephone.Text = pobjCustomersDetail.sTelephone ;
			this.txtsFamilyTelephone.Text = pobjCustomersDetail.sFamilyTelephone ;
			this.txtsMobile.Text = pobjCustomersDetail.sMobile ;
			this.txtsWorkshopName.Text = pobjCustomersDetail.sWorkshopName ;
			this.txtsEntityTypeName.Text = pobjCustomersDetail.sEntityTypeName ;
			this.txtsRegisteredAddress.Text = pobjCustomersDetail.sRegisteredAddress ;
			// Short date in the current culture's format.
			this.txtdtRegisteredTime.Text = pobjCustomersDetail.dtRegisteredTime.ToShortDateString () ;
			this.txtOperatorName.Text = pobjCustomersDetail.sOperatorName ;
			this.txtOperatorID.Text = pobjCustomersDetail.nOperatorID.ToString ();
		}

		/// <summary>
		/// Only in update mode: copies the selected operator from dgdC2O into the operator boxes,
		/// which become the target of the next save.
		/// </summary>
		private void ibtSetOperator_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.txtOprType .Text !="Updating") return;
			if(this.dgdC2O.SelectedItem != null) 
			{
				this.pnlCustData.Visible = true;
				this.pnlRepet.Visible = false;
				this.txtOperatorName.Text = dgdC2O.SelectedItem.Cells[1].Text ;
				this.txtOperatorID.Text = dgdC2O.SelectedItem.Cells[0].Text ;
			}
		}
		/// <summary>
		/// Assigns every customer in lstCust to the operator in txtOperatorID, one update call per
		/// customer.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Records the current page's checkbox state into lstCust before the list is read.
			GetCheckCustID () ;
			// A non-integer operator ID ends the save with nothing changed.
			if(!new CheckData().IfStrToInt (this.txtOperatorID.Text)) return;
			string sOperatorID = this.txtOperatorID.Text ;
			// The role passed with every assignment is always "1".
			string sOperatorRole ="1";
			int nProjectID = int.Parse (this.txtnCurProject.Text);
			int nRetNumber = 0;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"ibtSave_Click" ,this.txtnCurProject.Text) ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"ibtSave_Click" ,sOperatorID) ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"ibtSave_Click" ,sOperatorRole) ;
			//对所有客户进行处理
			bool blnRepeat = true;
			int [] pnCustID = new int [1];
			OperatorDetail pobjOperatorDetail = GetOperatorDetail ();
			ActionMng pobjActionMng = new ActionMng () ;
			// Walks backwards so RemoveAt(i) never shifts an item not yet visited. With 3 items,
			// removing index 2 leaves indexes 0 and 1 where they were.
			for(int i = this.lstCust.Items.Count - 1; i >= 0 ; i-- ) 
			{
				{
					// One single-element array is reused, so each nUpdateO2C call covers exactly
					// one customer.
					pnCustID [0] = int.Parse (this.lstCust.Items[i].Value) ;
					TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"ibtSave_Click" ,this.lstCust.Items[i].Value) ;
					nRetNumber = pobjActionMng.nUpdateO2C (nProjectID ,pnCustID ,sOperatorID,sOperatorRole,pobjOperatorDetail ,int.Parse(nGetUserID ().ToString())) ;
					TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"ibtSave_Click" ,"Return:" + nRetNumber.ToString()) ;
					// Customers that saved are dropped from lstCust. Failures stay in the list,
					// still checked, and each failure writes its own alert script.
					if(nRetNumber == 0) 
					{
						this.lstCust.Items.RemoveAt(i);
					}
					else 
					{
						blnRepeat = false;
						// Response.Write during event handling puts the script ahead of the page
						// markup, so the alert fires as the page loads.
						string strScript = "<script language= javascript>alert('操作数据库错误：" + CheckData.nErrorNoToErrorString(nRetNumber) + "');</script>";
						this.Response.Write(strScript) ;
					}
				}
			}
			// The grid is refreshed only if every update returned 0. Otherwise it keeps its
			// current rows.
			if(blnRepeat && this.ddlProject.Items.Count > 0 && new CheckData().IfStrToInt (this.ddlProject.SelectedItem.Value))
			{
				txtnPageType.Text = "0";
				if((int.Parse(this.ddlPhase.SelectedItem.Value)) == -1)
					dgdCustBind (this.ddlProject.SelectedItem.Value ,this.txtName.Text ,this.txtTel.Text,this.txtOperator.Text,"");
				else dgdCustBind (this.ddlProject.SelectedItem.Value ,this.txtName.Text ,this.txtTel.Text,this.txtOperator.Text,this.ddlPhase.SelectedItem.Text);
			}
			CheckSelCust ();
			// Leaves update mode, just as ibtCancel_Click does, and restores the set-operator
			// button's image used outside update mode.
			ibtSave.Visible =false;
			ibtCancel.Visible =false;
			ibtUpdate.Visible =true;
			ibtCheckRepet.Visible =true;
			ibtDel.Visible =true ;
			this.txtOprType .Text ="";
			ibtSetOperator.ImageUrl ="../Images/y-ind38b.gif";

		}

		/// <summary>
		/// Switches to the duplicate panel and searches for duplicates of the selected customer.
		/// </summary>
		private void ibtCheckRepet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dgdCust.Items.Count == 0)	return;
			this.pnlCustData.Visible = false;
			this.pnlRepet.Visible = true;
			if(dgdCust.SelectedItem != null) 
			{
				int CustomerID = int.Parse(dgdCust.SelectedItem.Cells[0].Text);
				GetRepetCust () ;
			}
		}
		/// <summary>
		/// Finds customers in the current project whose Name, IDCard or FirstTelephone equals the
		/// selected dgdCust row's columns 6, 7 or 8. The OR group is carried inside the sName
		/// comparison text, giving sName &lt;&gt;'' and (... or ... or ...). Returns 0 whenever the
		/// returned array is non-null, even if it is empty.
		/// </summary>
		private int GetRepetCust ()
		{
			int nRetNumber = -1;
			string [] sQryColumn = new string [7]{"nCustomerID","sName","sFirstTelephone","sOperatorName","sRegisteredAddress","sIDCard","nOperatorID"};
			string [] sFilterColumn = new string [5]{"nProjectID","sName","nAvailableStatus","nOperatorID","nRoleID"}; 
			string [] sOperator = new string [5]{"="+SqlInt(this.txtnCurProject.Text)
												," <>'' and (Name= '"+SqlEscape(dgdCust.SelectedItem.Cells[6].Text)+
												"' or IDCard= '"+SqlEscape(dgdCust.SelectedItem.Cells[7].Text)+"' or FirstTelephone= '"+SqlEscape(dgdCust.SelectedItem.Cells[8].Text)+"')"
												," > 0"
												," = "+nGetUserID().ToString()
												," = "+nGetRoleID().ToString()} ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"GetRepetCust" ,sQryColumn) ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"GetRepetCust" ,sFilterColumn) ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"GetRepetCust" ,sOperator) ;
			CustomersDB pobjCustomersDB = new CustomersDB () ;
			CustomersDetail[] pobjCustomersDetail = pobjCustomersDB.GetCustomersInfo(sQryColumn ,sFilterColumn ,sOperator);
			DataTable dta = ArraryToDataTable.rConvertArraryToDataTable (pobjCustomersDetail ,typeof(CustomersDetail)) ;
			TraceDebug.nWriteLog (0 ,"团队:客户分配:界面层" ,"GetRepetCust" ,"Customer Number: "+dta.Rows.Count.ToString());
			// Clears the selection, so ibtDelRepet_Click needs a fresh pick after each search.
			dgdRepet.SelectedIndex = - 1;
			dgdRepet.DataSource = dta ;
			dgdRepet.DataBind (); 
			if(pobjCustomersDetail != null )
				nRetNumber = 0;
			return nRetNumber;
		}

		/// <summary>
		/// Deletes the checked customers on the visible page only. IDs held in lstCust from other
		/// pages are not touched.
		/// </summary>
		private void ibtDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dgdCust.Items.Count == 0)	return;
			OperatorDetail pobjOperatorDetail = GetOperatorDetail();
			int snRetNumber = 0;
			for (int i = 0; i < dgdCust.Items.Count; i++)
			{
				if (((CheckBox)dgdCust.Items[i].Cells[1].FindControl ("chkData2")).Checked)
				{
					TraceDebug.nWriteLog(0 ,"团队:客户分配:界面层" ,"ibtDel_Click" ,"CustomerMng.nDeleteCustomer:  "+ dgdCust.Items[i].Cells[0].Text) ;
					CustomerMng pobjCustomerMng = new CustomerMng () ;
					snRetNumber = pobjCustomerMng.nDeleteCustomer (int.Parse(dgdCust.Items[i].Cells[0].Text) ,pobjOperatorDetail);
					TraceDebug.nWriteLog(0 ,"团队:客户分配:界面层" ,"ibtDel_Click" ,"CustomerMng.nDeleteCustomer,Return:  "+ snRetNumber.ToString()) ;
					if(snRetNumber != 0) 
					{
						string strScript = "<script language= javascript>alert('操作数据库错误：" + CheckData.nErrorNoToErrorString (snRetNumber) + "');</script>";
						this.Response.Write (strScript);
					}
					// The nDeleteO2C call runs when column 9 holds an integer, even if
					// nDeleteCustomer just failed.
					if(new CheckData().IfStrToInt (dgdCust.Items[i].Cells[9].Text)) 
					{
						TraceDebug.nWriteLog(0 ,"团队:客户分配:界面层" ,"ibtDel_Click" ,"ActionMng.nDeleteO2C:  "+ this.txtnCurProject.Text) ;
						TraceDebug.nWriteLog(0 ,"团队:客户分配:界面层" ,"ibtDel_Click" ,"ActionMng.nDeleteO2C:  "+ dgdCust.Items[i].Cells[9].Text) ;
						TraceDebug.nWriteLog(0 ,"团队:客户分配:界面层" ,"ibtDel_Click" ,"ActionMng.nDeleteO2C:  "+ dgdCust.Items[i].Cells[0].Text) ;
						ActionMng pobjActionMng = new ActionMng () ;
						snRetNumber = pobjActionMng.nDeleteO2C (int.Parse(this.txtnCurProject.Text) ,int.Parse(dgdCust.Items[i].Cells[9].Text),int.Parse(dgdCust.Items[i].Cells[0].Text),pobjOperatorDetail);
						TraceDebug.nWriteLog(0 ,"团队:客户分配:界面层" ,"ibtDel_Click" ,"ActionMng.nDeleteO2C,Return:  "+ snRetNumber.ToString()) ;
						if(snRetNumber != 0) 
						{
							string strScript = "<script language= javascript>alert('操作数据库错误：" + CheckData.nErrorNoToErrorString (snRetNumber) + "');</script>";
							this.Response.Write (strScript);
						}
					}

				}
			}
			// The else pairs with the inner phase check, so the outer project check guards both
			// binds.
			if(this.ddlProject.Items.Count > 0 && new CheckData().IfStrToInt (this.ddlProject.SelectedItem.Value))
				if((int.Parse(this.ddlPhase.SelectedItem.Value)) == -1)
				dgdCustBind (this.ddlProject.SelectedItem.Value ,this.txtName.Text ,this.txtTel.Text,this.txtOperator.Text,"");
			else dgdCustBind (this.ddlProject.SelectedItem.Value ,this.txtName.Text ,this.txtTel.Text,this.txtOperator.Text,this.ddlPhase.SelectedItem.Text);
		}

		/// <summary>
		/// Deletes the customer selected in dgdRepet, then the customer's assignment link when
		/// column 1 holds an integer.
		/// </summary>
		private void ibtDelRepet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dgdRepet.SelectedItem == null) return;
			OperatorDetail pobjOperatorDetail = GetOperatorDetail();
			if(!new CheckData().IfStrToInt (dgdRepet.SelectedItem.Cells[0].Text))  return ;
			CustomerMng pobjCustomerMng = new CustomerMng () ;
			int snRetNumber = 0;
			TraceDebug.nWriteLog(0 ,"团队:客户分配:界面层" ,"ibtDelRepet_Click" ,"CustomerMng.nDeleteCustomer:  "+ dgdRepet.SelectedItem.Cells[0].Text) ;
			snRetNumber = pobjCustomerMng.nDeleteCustomer (int.Parse(dgdRepet.SelectedItem.Cells[0].Text) ,pobjOperatorDetail);
			TraceDebug.nWriteLog(0 ,"团队:客户分配:界面层" ,"ibtDelRepet_Click" ,"CustomerMng.nDeleteCustomer,Return:  "+ snRetNumber.ToString()) ;
			if(snRetNumber != 0) 
			{
				string strScript = "<script language= javascript>alert('操作数据库错误：" + CheckData.nErrorNoToErrorString (snRetNumber) + "');</script>";
				this.Response.Write (strScript);
			}
			if(new CheckData().IfStrToInt (dgdRepet.SelectedItem.Cells[1].Text)) 
			{
				ActionMng pobjActionMng = new ActionMng () ;
				TraceDebug.nWriteLog(0 ,"团队:客户分配:界面层" ,"ibtDelRepet_Click" ,"ActionMng.nDeleteO2C:  "+ this.txtnCurProject.Text) ;
				TraceDebug.nWriteLog(0 ,"团队:客户分配:界面层" ,"ibtDelRepet_Click" ,"ActionMng.nDeleteO2C:  "+ dgdRepet.SelectedItem.Cells[1].Text) ;
				TraceDebug.nWriteLog(0 ,"团队:客户分配:界面层" ,"ibtDelRepet_Click" ,"ActionMng.nDeleteO2C:  "+ dgdRepet.SelectedItem.Cells[0].Text) ;
				snRetNumber = pobjActionMng.nDeleteO2C (int.Parse(this.txtnCurProject.Text) ,int.Parse(dgdRepet.SelectedItem.Cells[1].Text),int.Parse(dgdRepet.SelectedItem.Cells[0].Text),pobjOperatorDetail);
				TraceDebug.nWriteLog(0 ,"团队:客户分配:界面层" ,"ibtDelRepet_Click" ,"ActionMng.nDeleteO2C,Return:  "+ snRetNumber.ToString()) ;
				if(snRetNumber != 0) 
				{
					string strScript = "<script language= javascript>alert('操作数据库错误：" + CheckData.nErrorNoToErrorString (snRetNumber) + "');</script>";
					this.Response.Write (strScript);
				}
			}
			// GetRepetCust is evaluated first, so the duplicate list is always refreshed. The main
			// grid rebinds, which hides the duplicate panel again, only when that search returns a
			// null array.
			if(GetRepetCust () != 0 && this.ddlProject.Items.Count > 0 && new CheckData().IfStrToInt (this.ddlProject.SelectedItem.Value))
				if((int.Parse(this.ddlPhase.SelectedItem.Value)) == -1)
				dgdCustBind (this.ddlProject.SelectedItem.Value ,this.txtName.Text ,this.txtTel.Text,this.txtOperator.Text,"");
			else dgdCustBind (this.ddlProject.SelectedItem.Value ,this.txtName.Text ,this.txtTel.Text,this.txtOperator.Text,this.ddlPhase.SelectedItem.Text);
		}

		/// <summary>
		/// Leaves update mode and unchecks the visible rows. lstCust itself is not cleared here;
		/// this page's IDs drop out of it the next time GetCheckCustID reads the unchecked boxes.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			for (int i = 0; i < dgdCust.Items.Count; i++)
			{
				((CheckBox)dgdCust.Items[i].Cells[1].FindControl ("chkData2")).Checked = false;
			}
			// Assumes dgdCust has a selected row; ibtUpdate_Click only enters update mode when the
			// grid has rows.
			if(new CheckData().IfStrToInt (dgdCust.SelectedItem.Cells[0].Text))
			{
				int CustomerID = int.Parse(dgdCust.SelectedItem.Cells[0].Text);
				GetCustDataDetail (CustomerID);
				this.pnlCustData.Visible = true;
				this.pnlRepet.Visible = false;
			}
			ibtSave.Visible =false;
			ibtCancel.Visible =false;
			ibtUpdate.Visible =true;
			ibtCheckRepet.Visible =true;
			ibtDel.Visible =true ;
			this.txtOprType .Text ="";
			ibtSetOperator.ImageUrl ="../Images/y-ind38b.gif";
		}

		private void dgdC2O_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before InitOperator, which clamps it and rebinds.
			dgdC2O.CurrentPageIndex = e.NewPageIndex;
			InitOperator (txtnCurProject.Text) ;
		}

		private void dgdCust_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Saves the leaving page's checks before the page changes; CheckSelCust restores the
			// checks for the new page after the rebind.
			GetCheckCustID ();
			dgdCust.CurrentPageIndex = e.NewPageIndex;
			if(this.ddlProject.Items.Count > 0 && new CheckData().IfStrToInt (this.ddlProject.SelectedItem.Value))
				if((int.Parse(this.ddlPhase.SelectedItem.Value)) == -1)
				dgdCustBind (this.ddlProject.SelectedItem.Value ,this.txtName.Text ,this.txtTel.Text,this.txtOperator.Text,"");
			else dgdCustBind (this.ddlProject.SelectedItem.Value ,this.txtName.Text ,this.txtTel.Text,this.txtOperator.Text,this.ddlPhase.SelectedItem.Text);
			CheckSelCust ();
		}

		private void ibtCustQry_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// ReturnUrl names this page. Page_Load switches to template mode when a request
			// arrives carrying nTemplateID.
			Response.Redirect ("../PublicPage/CustomerQuery.aspx?ReturnUrl=../SaleTeam/STProjectAttemper.aspx&sPageCode=STProjectAttemper");
		}

		/// <summary>
		/// Enters update mode only when the grid has rows: shows save and cancel, hides the other
		/// actions and enables ibtSetOperator_Click.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dgdCust.Items.Count == 0) return;
			ibtSave.Visible =true;
			ibtCancel.Visible =true;
			ibtUpdate.Visible =false;
			ibtCheckRepet.Visible =false;
			ibtDel.Visible =false ;
			this.txtOprType .Text ="Updating";
			ibtSetOperator.ImageUrl ="../Images/y-ind38.gif";
		}

		/// <summary>
		/// Syncs lstCust with the visible page's checkboxes: checked IDs not yet listed are added,
		/// and unchecked ones are removed. IDs are compared as integers, so "07" matches "7".
		/// Example: lstCust {5, 9} with 9 unchecked and 12 checked on this page becomes {5, 12}.
		/// </summary>
		private void GetCheckCustID ()
		{
			bool blnMatch = false;
			for (int i =0;i < dgdCust.Items.Count; i++)
			{
				if(((CheckBox)dgdCust.Items[i].Cells[1].FindControl ("chkData2")).Checked)
				{	
					blnMatch = false;
					for (int j = 0; j < this.lstCust .Items .Count ; j++)
					{
						if(int.Parse(this.lstCust .Items[j].Value ) == int.Parse(dgdCust.Items[i].Cells[0].Text))
						{
							blnMatch = true;
							break;
						}
					}
					if(!blnMatch)
						this.lstCust .Items .Add (dgdCust.Items[i].Cells[0].Text);
				}
				else 
				{
					for (int j = 0; j < this.lstCust .Items .Count ; j++)
					{
						if(int.Parse(this.lstCust .Items[j].Value ) == int.Parse(dgdCust.Items[i].Cells[0].Text))
						{
							// Only the first match is removed; GetCheckCustID never adds an ID
							// that is already listed.
							lstCust.Items .RemoveAt(j);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Unchecks every visible row, then checks the rows whose customer ID is in lstCust. It
		/// must run after each rebind, because binding recreates the checkboxes.
		/// </summary>
		private void CheckSelCust ()
		{
			for (int i = 0;i<dgdCust.Items.Count;i ++)
			{
				((CheckBox)dgdCust.Items[i].Cells[1].FindControl ("chkData2")).Checked = false ;
			}
			for (int i =0; i< this.lstCust .Items .Count;i++)
			{
				for (int j =0; j< dgdCust.Items.Count; j++)
				{
					if(int.Parse(this.lstCust .Items[i].Value) == int.Parse(dgdCust.Items[j].Cells[0].Text))
						((CheckBox)dgdCust.Items[j].Cells[1].FindControl ("chkData2")).Checked = true;
				}
			}
		}

		/// <summary>
		/// Joins the lstCust values with commas and drops the trailing comma. {5, 12} gives "5,12",
		/// and an empty list gives an empty string.
		/// </summary>
		private string GetCustIDlst ()
		{
			string sRetStr="";
			for (int i=0; i<this.lstCust .Items .Count ;i++)
			{
				sRetStr = sRetStr +this.lstCust.Items[i].Value + ",";
			}
			if(sRetStr.Length >0) sRetStr = sRetStr.Substring (0,sRetStr.Length -1);
			return sRetStr;
		}
	}
}
