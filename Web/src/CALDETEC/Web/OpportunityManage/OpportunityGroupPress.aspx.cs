/*
 * Runs a follow-up page for one opportunity group, with a grid of the current operator's customers
 * in the group, a grid of the selected customer's action processes, and an edit form for the
 * selected process. Selection flows top-down: the group ID feeds dgdActProcessBind, the selected
 * customer row feeds dgdCustomerActBind, and the selected process row feeds GetCustActProc.
 * RefreshData and the grid handlers repeat this chain and stop at the first stage with no rows or
 * no integer ID. Each postback builds a new page instance, so the IDs, the loaded process and the
 * active customer-info tab are kept in text boxes rather than in fields. A second tab shows
 * customer-information pages in an iframe chosen by ten image buttons through ReturnURL, and
 * Confirm writes the form back through ActionMng before refreshing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web.Toolkit;
using CALDETEC.BusinessRules;
using System.Collections;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Constant;
namespace CALDETEC.Web.OpportunityManage
{
	/// <summary>
	/// OpportunityGroupPress 的摘要说明。
	/// </summary>
	public class OpportunityGroupPress : PageBase
	{
		/// <summary>
		/// Holds the ID of the process shown in the edit form; GetCustActProc fills it and
		/// UpdateRecord parses it to reload the record, so Confirm depends on a process having been
		/// loaded first.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnActionProcessID;
		protected System.Web.UI.WebControls.TextBox txtCurProjectID;
		protected System.Web.UI.WebControls.TextBox txtO2CID;
		protected System.Web.UI.WebControls.TextBox txtGroupID;
		protected System.Web.UI.WebControls.TextBox txtCustomerID;
		/// <summary>
		/// Holds the group ID taken from the query string, or 1; each rebind of the customer grid
		/// and the redirect in ibtMantance_Click read it back, and a non-integer value makes them
		/// stop without an error.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtCurGroupID;
		protected System.Web.UI.WebControls.TextBox txtCurURL;
		protected System.Web.UI.WebControls.TextBox txtOldURL;
		protected System.Web.UI.WebControls.DataGrid dgdActProcess;
		protected System.Web.UI.WebControls.Label lbldlSubjectiveRate;
		protected System.Web.UI.WebControls.TextBox txtdlSubjectiveRate;
		protected System.Web.UI.WebControls.RegularExpressionValidator revSubrate;
		protected System.Web.UI.WebControls.Label lblnPhaseStatus;
		protected System.Web.UI.WebControls.DropDownList ddlPhaseID;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Table tblComment;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton ibtMantance;
		protected System.Web.UI.WebControls.Label lblsFeedbackMind;
		protected System.Web.UI.WebControls.TextBox txtsFeedbackMind;
		protected System.Web.UI.WebControls.Label lblSuceed;
		protected System.Web.UI.WebControls.RadioButton rbSucno;
		protected System.Web.UI.WebControls.RadioButton rbSuced;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.RadioButton rbtContinue;
		protected System.Web.UI.WebControls.RadioButton rbtFinished;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.RadioButton rbtprsno;
		protected System.Web.UI.WebControls.RadioButton rbtprssuc;
		protected System.Web.UI.WebControls.ImageButton ibtConfirm;
		protected System.Web.UI.WebControls.Panel pnlGroupCust;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Panel pnlGroupData;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerData;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerConnection;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerEvent;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerAction;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerFamily;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerProfession;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerCognition;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerPurchase;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerQuestionnaire;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpportunityInfo;
		protected System.Web.UI.WebControls.ImageButton ibtElse;
		/// <summary>
		/// Its Text is raw IFRAME markup written by ReturnURL and
		/// dgdActProcess_SelectedIndexChanged, so the embedded customer page changes by replacing
		/// that string.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblListFrame;
		/// <summary>
		/// These three boxes supply the company, project and customer IDs placed in every iframe
		/// URL; txtnCurCustID is reset to "0" on each customer-grid bind and then set from the
		/// selected row.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnCurProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCurCustID;
		protected System.Web.UI.WebControls.ImageButton ibtProcess;
		protected System.Web.UI.WebControls.ImageButton ibtCust;
		protected System.Web.UI.WebControls.Panel pnlButton;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		/// <summary>
		/// Remembers the active customer-info tab as a digit string from "0" to "9";
		/// dgdActProcessBind passes it back to ReturnURL so the same tab reloads for a newly
		/// selected customer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsCurNo;
		protected System.Web.UI.WebControls.DataGrid dgdCustomerAct;

		/// <summary>
		/// Work is done only on the first request; postbacks rely on the text boxes and view state,
		/// and each event handler rebinds what it changes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if ( ! Page.IsPostBack )
			{
				txtsCurNo.Text ="0";
				// The ten customer-info buttons and ibtElse start hidden; ibtCust_Click shows them
				// and ibtProcess_Click hides them again.
				ibtCustomerData.Visible	= false;
				ibtCustomerEvent.Visible	= false;
				ibtCustomerAction.Visible	= false;
				ibtCustomerConnection.Visible	= false;
				ibtCustomerFamily.Visible	= false;
				ibtCustomerProfession.Visible	= false;
				ibtCustomerCognition.Visible	= false;
				ibtCustomerPurchase.Visible	= false;
				ibtCustomerQuestionnaire.Visible	= false;
				ibtCustomerOpportunityInfo.Visible	= false;
				ibtElse.Visible	= false;

				// The project and company IDs come from the query string when present, and
				// otherwise from nGetProjectID and nGetCompanyID on the base class.
				if (Request.Params["nProjectID"]!=null)
					txtnCurProjectID.Text = Request.Params["nProjectID"].ToString();
				else
					txtnCurProjectID.Text = nGetProjectID().ToString();
				if (Request.Params["nCompanyID"]!=null)
					txtnCurCompanyID.Text = Request.Params["nCompanyID"].ToString();
				else
					txtnCurCompanyID.Text = nGetCompanyID().ToString();

				int nGroupID;
				// A missing nGroupID falls back to group 1; a value that is present but not
				// numeric makes int.Parse throw a FormatException.
				if (Request.Params["nGroupID"] != null)
					nGroupID = int.Parse(Request.Params["nGroupID"].ToString());
				else
					nGroupID=1;
				int nProjectID;
				if (Request.Params["nProjectID"] != null)
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				else
					nProjectID = int.Parse(nGetProjectID().ToString());

				
				// The project ID is kept in two boxes: txtCurProjectID feeds the redirect in
				// ibtMantance_Click and txtnCurProjectID feeds the iframe URLs.
				txtCurProjectID.Text = nProjectID.ToString();
				txtCurGroupID.Text = nGroupID.ToString();
	
				// The phase list must be bound before RefreshData, because GetCustActProc picks
				// the process's phase from among these items.
				ListAllPhaseID(nProjectID);
				//32-544
				//造成进入页面首行记录无法显示对应客户资料的情况
				DataTable db = new DataTable();
				// An empty four-column table is bound to the action grid once, before RefreshData
				// binds the real rows.
				db.Columns.Add(new DataColumn("nActionProcessID",typeof(int)));
				db.Columns.Add(new DataColumn("sActionTemplateName",typeof(string)));
				db.Columns.Add(new DataColumn("sGroupName",typeof(string)));
				db.Columns.Add(new DataColumn("sActionTemplateType",typeof(string)));
				dgdCustomerAct.DataSource = db;
				dgdCustomerAct.DataBind();				
				RefreshData();
			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// The designer wiring runs before base.OnInit, so the handlers are attached by the time
		/// the base class initialises; CALDETEC_PageInit runs after both.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdActProcess.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdActProcess_PageIndexChanged);
			this.dgdActProcess.SelectedIndexChanged +=new EventHandler(this.dgdActProcess_SelectedIndexChanged);
			this.ibtProcess.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtProcess_Click);
			this.ibtCust.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCust_Click);
			this.ibtMantance.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtMantance_Click);

			this.ibtCustomerData.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerConnection.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerEvent.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerAction.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerFamily.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerProfession.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerCognition.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerPurchase.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerQuestionnaire.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerOpportunityInfo.Click +=new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);

			this.dgdCustomerAct.PageIndexChanged +=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCustomerAct_PageIndexChanged);
			this.dgdCustomerAct.SelectedIndexChanged +=new EventHandler(this.dgdCustomerAct_SelectedIndexChanged);
			this.ibtConfirm.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConfirm_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Binds the customer grid for one group, limited to rows whose nOperatorID equals the
		/// current user's ID. It returns 0 when at least one row came back and -1 otherwise, and
		/// callers use that result to decide whether to go on down the chain.
		/// </summary>
		private int  dgdActProcessBind(int nGroupID)
		{
			TraceDebug.nWriteLog(0,"机会跟踪","dgdActProcessBind",nGroupID.ToString());
			int  Result=-1;
							
			string[] sColumns		= new string[7] {"nCustomerID","nO2CID","sCustomerName","sTelephone","dtContactDate","sCustomerOpportynityName","dlSubjectiveRate"};
			string[] sConditionKeys	= new string[2] {"nGroupID","nOperatorID"};
			// Each condition value carries its own operator, so the data layer receives pairs such
			// as nGroupID with "=3".
			string[] sConditionValues	= new string[2] {"="+nGroupID.ToString(),"= "+ nGetUserID().ToString()};

			TraceDebug.nWriteLog(0,"机会跟踪:界面层","dgdActProcessBind",sColumns);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","dgdActProcessBind",sConditionKeys);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","dgdActProcessBind",sConditionValues);

			ActionProcessesDB actionProcessesDB	= new ActionProcessesDB();
			ActionProcessesDetail[]  details	= actionProcessesDB.GetActionProcessesInfo(sColumns,sConditionKeys,sConditionValues);
			
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","dgdActProcessBind",details,typeof(ActionProcessesDetail));
			
			DataTable dtResult=ArraryToDataTable.rConvertArraryToDataTable(details,typeof(ActionProcessesDetail));
			// The stored rate is a fraction and is shown as a percentage with two decimals; for
			// example, 0.125 becomes "12.50".
			foreach(DataRow row in dtResult.Rows)
				row["dlSubjectiveRate"]= (DataConvert.dlStringToValue(row["dlSubjectiveRate"].ToString())*100.0M).ToString("n2");
			int nRows = dtResult.Rows.Count;
			int PageCount;
			int newpagesize;  
			newpagesize=dgdActProcess.PageSize; 
			// The page count rounds up: 23 rows with a page size of 10 give 23 / 10 + 1 = 3 pages,
			// while 20 rows give exactly 2.
			if (nRows %newpagesize ==0)
				PageCount=nRows / newpagesize;
			else
				PageCount=nRows / newpagesize+1;
			// A page index at or past the page count, such as index 3 when only 3 pages remain
			// after rows were removed, is reset to the first page, since a paged DataGrid throws
			// when bound with an out-of-range page index.
			if (PageCount<=dgdActProcess.CurrentPageIndex || dgdActProcess.CurrentPageIndex<0) 
				dgdActProcess.CurrentPageIndex = 0;
			// The selection goes back to the first row when there is none, or when it lies past
			// the rows on the current page. With 23 rows on page index 2, only 23 - 20 = 3 rows
			// show, so a SelectedIndex of 5 becomes 0 and SelectedItem below refers to a row that
			// exists.
			if ( dgdActProcess.SelectedIndex==-1 || dgdActProcess.SelectedIndex>=nRows-dgdActProcess.CurrentPageIndex*dgdActProcess.PageSize)
					dgdActProcess.SelectedIndex = 0;			
			
			dgdActProcess.DataSource = dtResult;
			dgdActProcess.DataBind();
			// Cleared first, so an empty result leaves "0" rather than the previous customer's ID.
			txtnCurCustID.Text = "0";
			if (details != null && details.Length > 0)
			{
				Result=0;
				// Cells[0] of the selected row is read as the customer ID, and a blank cell falls
				// back to "0"; the iframe is then rebuilt for that customer on the remembered tab.
				txtnCurCustID.Text = dgdActProcess.SelectedItem.Cells[0].Text.Trim()!=""?dgdActProcess.SelectedItem.Cells[0].Text:"0";
				ReturnURL(txtsCurNo.Text);
			}
			return Result;
		}

		/// <summary>
		/// Binds the action grid with the processes of one customer and returns 0 when rows exist,
		/// -1 otherwise. It clamps the page index and selection the same way dgdActProcessBind
		/// does.
		/// </summary>
		private int dgdCustomerActBind(int nCustomerID)
		{
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","dgdCustomerActBind",nCustomerID.ToString());
			int  Result=-1;
			ActionProcessesDB actionProcessesDB	= new ActionProcessesDB();
			CustomerActionDetail[] ActionDetails	= actionProcessesDB.rGetActionProcessesByCustomerID(nCustomerID);
			
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","dgdCustomerActBind",ActionDetails,typeof(CustomerActionDetail));
			
			DataTable dtResult=ArraryToDataTable.rConvertArraryToDataTable(ActionDetails,typeof(CustomerActionDetail));
			
			int nRows = dtResult.Rows.Count;
			int PageCount;
			int newpagesize;  
			newpagesize=dgdCustomerAct.PageSize; 
			if (nRows %newpagesize ==0)
				PageCount=nRows / newpagesize;
			else
				PageCount=nRows / newpagesize+1;
			if (PageCount<=dgdCustomerAct.CurrentPageIndex || dgdCustomerAct.CurrentPageIndex<0) 
				dgdCustomerAct.CurrentPageIndex = 0;
			if ( dgdCustomerAct.SelectedIndex==-1 || dgdCustomerAct.SelectedIndex>=nRows-dgdCustomerAct.CurrentPageIndex*dgdCustomerAct.PageSize)
				dgdCustomerAct.SelectedIndex = 0;
			
			dgdCustomerAct.DataSource = dtResult;
			dgdCustomerAct.DataBind();
			
			if (ActionDetails != null && ActionDetails.Length > 0)
			{
				Result=0;
				// Cells[4] of the selected process row is read as the action name whose script
				// SetLabel shows.
				SetLabel(dgdCustomerAct.SelectedItem.Cells[4].Text);
			}    
			return Result;			
		}

		/// <summary>
		/// Fills the edit form from one process record, found by its ID, and from two flags in the
		/// selected action-grid row.
		/// </summary>
		private void GetCustActProc(int nProcessID)
		{
			// Confirm stays hidden until a record is found, so UpdateRecord can only be reached
			// after this method has set txtnActionProcessID.
			ibtConfirm.Visible = false;
			// Clearing the selection first means that marking the matching item below leaves
			// exactly one item selected.
			ddlPhaseID.SelectedIndex = -1;

			string[] sColumns = new string[]{"*"}; 
			string[] sConditionKeys = new string[]{"nActionProcessID"};
			string[] sConditionValues = new string[]{"="+nProcessID.ToString()};

			TraceDebug.nWriteLog(0,"机会跟踪:界面层","GetCustActProc",sColumns);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","GetCustActProc",sConditionKeys);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","GetCustActProc",sConditionValues);

			ActionProcessesDB actionProcessesDB = new ActionProcessesDB();
			ActionProcessesDetail[] details = actionProcessesDB.GetActionProcessesInfo(sColumns,sConditionKeys,sConditionValues);

			TraceDebug.nWriteLog(0,"机会跟踪:界面层","GetCustActProc",details,typeof(ActionProcessesDetail));
			if (details != null && details.Length > 0)
			{
				txtnActionProcessID.Text = details[0].nActionProcessID.ToString();
				txtsFeedbackMind.Text = details[0].sFeedbackMind;
				//比例以从表中取出小数三位数 
				txtdlSubjectiveRate.Text = (details[0].dlSubjectiveRate*100).ToString();

				rbSucno.Checked = false;
				rbSuced.Checked = false;
				// A value of 1 checks the success radio; any other value, including the 2 that
				// UpdateRecord writes, checks the other one.
				if (details[0].nSuccessContact == 1)
					rbSuced.Checked = true;
				else rbSucno.Checked = true;
				// Item values are phase IDs from ListAllPhaseID and are matched against
				// nCustomerOpportunityID; if none matches, the list keeps no selection.
				for(int i=0;i<ddlPhaseID.Items.Count;i++)
					if (int.Parse(ddlPhaseID.Items[i].Value)== details[0].nCustomerOpportunityID)
					{
						ddlPhaseID.Items[i].Selected =true;
						break;
					}
				
				rbtContinue.Checked = false;
				rbtFinished.Checked = false;
				rbtprssuc.Checked = false;
				rbtprsno.Checked = false;

				// Both flag pairs come from Cells[5] and Cells[6] of the selected action row, not
				// from the record. A value of 1 checks rbtprssuc or rbtFinished, any other integer
				// checks its partner, and a cell that is not an integer leaves both radios of its
				// pair unchecked.
				CheckData check = new CheckData();
				if (check.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[5].Text))
					if (int.Parse(dgdCustomerAct.SelectedItem.Cells[5].Text)==1)
						rbtprssuc.Checked = true;
					else 
						rbtprsno.Checked = true;
				if (check.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[6].Text))
					if (int.Parse(dgdCustomerAct.SelectedItem.Cells[6].Text)==1)
						rbtFinished.Checked = true;
					else
						rbtContinue.Checked = true;
				ibtConfirm.Visible = true;
			}
		}

		/// <summary>
		/// Loads the phases of one project into ddlPhaseID, whose item values GetCustActProc and
		/// UpdateRecord parse as phase IDs.
		/// </summary>
		private void ListAllPhaseID(int nProjectID)
		{
			string[] sColumns = new string[3] {"nOpportunityPhaseID","sPhaseName","dlPhaseRate"}; 
			string[] sConditionKeys = new string[1] {"nProjectID"};
			string[] sConditionValues = new string[1] {"="+nProjectID.ToString()};

			TraceDebug.nWriteLog(0,"机会跟踪:界面层","ListAllPhaseID",sColumns);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","ListAllPhaseID",sConditionKeys);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","ListAllPhaseID",sConditionValues);

			OpportunityPhasesDB opportunityPhasesDB = new OpportunityPhasesDB();
			OpportunityPhasesDetail[]  details = opportunityPhasesDB.GetOpportunityPhasesInfo(sColumns,sConditionKeys,sConditionValues);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","ListAllPhaseID",details,typeof(OpportunityPhasesDetail));
			DataTable dtResult=ArraryToDataTable.rConvertArraryToDataTable(details,typeof(OpportunityPhasesDetail));
			ddlPhaseID.DataSource = dtResult;
			ddlPhaseID.DataBind();
		}

		/// <summary>
		/// Runs the whole chain from the group ID down to the edit form. It stops without a message
		/// at the first stage with no rows or no integer ID, so the later grids and the form keep
		/// whatever they showed before.
		/// </summary>
		private void RefreshData()
		{	
			CheckData check = new CheckData();
			if (!check.IfStrToInt(txtCurGroupID.Text)) return;
			if (dgdActProcessBind(int.Parse(txtCurGroupID.Text)) != 0) return;
			if (!check.IfStrToInt(dgdActProcess.SelectedItem.Cells[0].Text)) return;
			int nCustomerID = int.Parse(dgdActProcess.SelectedItem.Cells[0].Text);
			if (dgdCustomerActBind(nCustomerID) != 0) return;
			if (!check.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[0].Text)) return;
			int nProcessID = int.Parse(dgdCustomerAct.SelectedItem.Cells[0].Text);
			GetCustActProc(nProcessID);
		}
		/// <summary>
		/// Rebuilds tblComment as two rows: the action name followed by a colon, then the script of
		/// the action template with that name. When no template matches, the table is left empty.
		/// </summary>
		private void SetLabel(string sActionName)
		{
			TableRow tr = new TableRow();
			TableCell tc = new TableCell();
			tblComment.Rows.Clear();

			string[] sColumns = new string[]{"sActionScript"}; 
			string[] sConditionKeys = new string[]{"sActionName"};
			// Single quotes in the name are doubled inside the quoted value, so a'b becomes
			// ='a''b'.
			string[] sConditionValues  = new string[]{"='"+(sActionName == null ? null : sActionName.Replace("'","''"))+"'"};

			TraceDebug.nWriteLog(0,"机会跟踪:界面层","SetLabel",sColumns);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","SetLabel",sConditionKeys);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","SetLabel",sConditionValues);

			ActionTemplatesDB actionTemplatesDB = new ActionTemplatesDB();
			ActionTemplatesDetail[] details = actionTemplatesDB.GetActionTemplatesInfo(sColumns,sConditionKeys,sConditionValues);

			TraceDebug.nWriteLog(0,"机会跟踪:界面层","SetLabel",details,typeof(ActionTemplatesDetail));
			if (details != null && details.Length > 0)
			{
				tr = new TableRow();
				tc = new TableCell();
				tc.Width = new Unit(155);
				tc.Text = sActionName+":";
				tc.Wrap = true;
				tr.Cells.Add(tc);
				tblComment.Rows.Add(tr);

				tr = new TableRow();
				tc = new TableCell();
				tc.Width = new Unit(155);
				tc.Text = details[0].sActionScript;
				tc.Wrap = true;
				tr.Cells.Add(tc);
				tblComment.Rows.Add(tr);
			}
		}

		/// <summary>
		/// Selecting a customer row reloads that customer's processes and the edit form; when the
		/// customer tab is open, the iframe is also pointed at CustomerData.aspx for that customer.
		/// </summary>
		private void dgdActProcess_SelectedIndexChanged(object sender,EventArgs e)
		{
			CheckData check = new CheckData();
			if (!check.IfStrToInt(dgdActProcess.SelectedItem.Cells[0].Text)) return;
			int nCustomerID = int.Parse(dgdActProcess.SelectedItem.Cells[0].Text);
			txtnCurCustID.Text = nCustomerID.ToString();
			if (dgdCustomerActBind(nCustomerID) != 0) return;
			if (!check.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[0].Text)) return;
			int nProcessID = int.Parse(dgdCustomerAct.SelectedItem.Cells[0].Text);
			GetCustActProc(nProcessID);

			//For Customer Info Contrl
			if(pnlGroupCust.Visible==true)
			{
				string nCompanyID		= txtnCurCompanyID.Text;
				string nProjectID		= txtnCurProjectID.Text;
				string nCustomerIDs		= nCustomerID.ToString();

				string ListBarHTML =  "<IFRAME language='C#' style='BACKGROUND-COLOR: transparent' name='Main'" + 
                    " marginWidth='0' marginHeight='0' src='" +
                    "../CustomerInfo/CustomerData.aspx?nCompanyID=" + UrlParam(nCompanyID) +
                    "&nProjectID=" + UrlParam(nProjectID) + "&nCustomerID=" + UrlParam(nCustomerIDs) + "&nbtlVisible=2" + "' frameBorder='0' width='100%'" + " scrolling='no' height='100%' runat='server'></IFRAME>";
				lblListFrame.Text = ListBarHTML;
				ImageUrlinitial();
			}
		}
		/// <summary>
		/// The new page index is stored before rebinding; dgdActProcessBind then clamps the
		/// selection for that page, and the dependent grid and form are reloaded.
		/// </summary>
		private void dgdActProcess_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			dgdActProcess.CurrentPageIndex = e.NewPageIndex;
			// Refresh data and set the new index for this DataGrid.
			CheckData check = new CheckData();
			if (!check.IfStrToInt(txtCurGroupID.Text)) return;
			if (dgdActProcessBind(int.Parse(txtCurGroupID.Text)) != 0) return;
			if (!check.IfStrToInt(dgdActProcess.SelectedItem.Cells[0].Text)) return;
			int nCustomerID = int.Parse(dgdActProcess.SelectedItem.Cells[0].Text);
			if (dgdCustomerActBind(nCustomerID) != 0) return;
			if (!check.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[0].Text)) return;
			int nProcessID = int.Parse(dgdCustomerAct.SelectedItem.Cells[0].Text);
			GetCustActProc(nProcessID);
		}
		/// <summary>
		/// Only the form and the script table change here, because the action grid is not rebound;
		/// SetLabel is called directly since dgdCustomerActBind, which normally calls it, does not
		/// run.
		/// </summary>
		private void dgdCustomerAct_SelectedIndexChanged(object sender,EventArgs e)
		{
			CheckData check = new CheckData();
			if (!check.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[0].Text)) return;
			int nProcessID = int.Parse(dgdCustomerAct.SelectedItem.Cells[0].Text);
			GetCustActProc(nProcessID);
			SetLabel(dgdCustomerAct.SelectedItem.Cells[4].Text);
		}
		/// <summary>
		/// The customer is read again from the selected row of dgdActProcess, which keeps its items
		/// between postbacks, so only the action grid and the form are rebound.
		/// </summary>
		private void dgdCustomerAct_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			dgdCustomerAct.CurrentPageIndex = e.NewPageIndex;
			CheckData check = new CheckData();
			if (!check.IfStrToInt(dgdActProcess.SelectedItem.Cells[0].Text)) return;
			int nCustomerID = int.Parse(dgdActProcess.SelectedItem.Cells[0].Text);
			if (dgdCustomerActBind(nCustomerID) != 0) return;
			if (!check.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[0].Text)) return;
			int nProcessID = int.Parse(dgdCustomerAct.SelectedItem.Cells[0].Text);
			GetCustActProc(nProcessID);
		}

		/// <summary>
		/// Page.IsValid reflects the page's validators, such as revSubrate. When validation fails,
		/// the alert script is written straight into the response, ahead of the page markup.
		/// </summary>
		private void ibtConfirm_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
				UpdateRecord();
			else
			{
				string script = "<script language= javascript>alert('数据不完整或类型不对！');</script>";
				Response.Write(script);
			}
		}
		/// <summary>
		/// Reloads the process using the ID in txtnActionProcessID, so fields the form does not
		/// show keep the values just loaded. It then lays the form's values over that record and
		/// saves it through ActionMng with the current operator; a result of 0 triggers
		/// RefreshData.
		/// </summary>
		private void UpdateRecord()
		{
			ActionProcessesDB db = new ActionProcessesDB();
			ActionProcessesDetail detail = db.GetActionProcessesInfo(int.Parse(txtnActionProcessID.Text));
			if (detail == null) return;

			CheckData check = new CheckData();
			//bug 32-548
			if(check.IfStrToDecimal(txtdlSubjectiveRate.Text))
				detail.dlSubjectiveRate	= decimal.Parse(txtdlSubjectiveRate.Text)/100;
			detail.sFeedbackMind = txtsFeedbackMind.Text;
			// The template ID is taken from Cells[7] of the selected action row, not from the
			// form.
			detail.nActionTemplateID	= int.Parse(dgdCustomerAct.SelectedItem.Cells[7].Text);
			// The finish flag is 0 only when "continue" is checked; any other state, including
			// neither radio checked, writes 1.
			if (rbtContinue.Checked)
				detail.nFinishStatus = 0;
			else
				detail.nFinishStatus = 1;
			if (rbSuced.Checked)
				detail.nSuccessContact = 1;
			else
				detail.nSuccessContact = 2;
			// The same selected value is written to both nCustomerOpportunityID and
			// nOpportunityPhaseID, which matches how GetCustActProc finds the selection by
			// nCustomerOpportunityID.
			if (ddlPhaseID.SelectedIndex>=0)
			{
				detail.nCustomerOpportunityID	= int.Parse(ddlPhaseID.SelectedItem.Value);
				detail.nOpportunityPhaseID	= int.Parse(ddlPhaseID.SelectedItem.Value);
			}

            TraceDebug.nWriteLog(0, "机会跟踪:界面层", "UpdateRecord", detail, typeof(ActionProcessesDetail));
			OperatorDetail operatorDetail = GetOperatorDetail();

			ActionMng actionManager = new ActionMng();
			int Result = actionManager.nUpdateActionProcesses(detail,operatorDetail);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","UpdateRecord","Return: "+Result);
			if (Result == 0)
				RefreshData();
			else
			{
				// A non-zero result is turned into message text by CheckData.nErrorNoToErrorString
				// and shown in an alert, and the grids are not refreshed.
				string script = "<script language= javascript>alert('" + "操作数据库错误：" + CheckData.nErrorNoToErrorString(Result) + "');</script>";
				Response.Write(script);
			}
		}

		private void ibtMantance_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CheckData check = new CheckData();
			if (!check.IfStrToInt(txtCurGroupID.Text)) return;
			// Goes to the group maintenance page with the group and project IDs and ReturnType=1;
			// Response.Redirect ends the current response here.
			Response.Redirect("OpportunityGroupManage.aspx?nGroupID="+txtCurGroupID.Text+"&nProjectID="+txtCurProjectID.Text+"&ReturnType=1");			
		}

		/// <summary>
		/// Maps the clicked button's ID to a tab number and passes it to ReturnURL; for example,
		/// ibtCustomerFamily maps to 4, becomes "4", and loads CustomerFamily.aspx.
		/// </summary>
		private void ibtCustomerData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	

			// The lookup table is stored on CustImageInfo and built only while that member is
			// null, so later clicks reuse the same table.
			if (CustImageInfo.hsImageURL == null)
			{
				Hashtable htImageURLTemp = new Hashtable(20,0.5f);
				htImageURLTemp.Add("ibtCustomerData",0);	//客户资料
				htImageURLTemp.Add("ibtCustomerEvent",1);	//社会活动
				htImageURLTemp.Add("ibtCustomerAction",2);	//客户事件
				htImageURLTemp.Add("ibtCustomerConnection",3);//客户关系
				htImageURLTemp.Add("ibtCustomerFamily",4);	//家庭关系
				htImageURLTemp.Add("ibtCustomerProfession",5); //工作记录
				htImageURLTemp.Add("ibtCustomerCognition",6);	//客户认知
				htImageURLTemp.Add("ibtCustomerPurchase",7);	//购买取向
				htImageURLTemp.Add("ibtCustomerQuestionnaire",8);	//问卷调查
				htImageURLTemp.Add("ibtCustomerOpportunityInfo",9); //商机信息
				CustImageInfo.hsImageURL = htImageURLTemp;
			}

			string sImageButtonID = ((ImageButton)sender).ID.ToString();
			// An ID that is missing from the table keeps the default "0", which loads the
			// customer-data page.
			string curReturn ="0";
			object oImageIndex = sImageButtonID != null ? CustImageInfo.hsImageURL[sImageButtonID] : null;
			if (oImageIndex != null)
			switch ((int)oImageIndex)
			{
				case 0:	//客户资料
					curReturn ="0";
					break;
				case 1:	//社会活动
					curReturn ="1";
					break;
				case 2:	//客户事件
					curReturn ="2";
					break;
				case 3:	//客户关系
					curReturn ="3";
					break;
				case 4:	//家庭关系
					curReturn ="4";
					break;
				case 5:	//工作记录
					curReturn ="5";
					break;
				case 6:	//客户认知
					curReturn ="6";
					break;
				case 7:	//购买取向
					curReturn ="7";
					break;
				case 8:	//问卷调查
					curReturn ="8";
					break;
				case 9:	//商机信息
					curReturn ="9";
					break;
			}
			ReturnURL(curReturn);
		}
		/// <summary>
		/// Records the tab in txtsCurNo and resets all ten images. It then writes the IFRAME markup
		/// for that tab's page with the current company, project and customer IDs, and highlights
		/// the chosen button with its "B" image.
		/// </summary>
		private void ReturnURL(string sReturnStatus)
		{
			if (CustImageInfo.hsReturnURL == null)
			{
				Hashtable htReturnURLTemp = new Hashtable(20,0.5f);
				htReturnURLTemp.Add("0",0);	//客户资料
				htReturnURLTemp.Add("1",1);	//社会活动
				htReturnURLTemp.Add("2",2);	//客户事件
				htReturnURLTemp.Add("3",3);	//客户关系
				htReturnURLTemp.Add("4",4);	//家庭关系
				htReturnURLTemp.Add("5",5);	//工作记录
				htReturnURLTemp.Add("6",6);	//客户认知
				htReturnURLTemp.Add("7",7);	//购买取向
				htReturnURLTemp.Add("8",8);	//问卷调查
				htReturnURLTemp.Add("9",9);	//商机信息
				CustImageInfo.hsReturnURL = htReturnURLTemp;
			}

			// The tab is stored before the lookup, so even a status the table lacks is remembered
			// and sent back by the next dgdActProcessBind.
			txtsCurNo.Text = sReturnStatus;

			string nCompanyID		= txtnCurCompanyID.Text;
			string nProjectID		= txtnCurProjectID.Text;
			string nCustomerID 		= txtnCurCustID.Text;
	
			// For example, company 1, project 2 and customer 35 give
			// "?nCompanyID=1&nProjectID=2&nCustomerID=35&nbtlVisible=2"; each case then appends
			// its own status parameter.
			String sURL = "?nCompanyID="+UrlParam(nCompanyID) + "&nProjectID="+UrlParam(nProjectID)+ "&nCustomerID=" + UrlParam(nCustomerID) + "&nbtlVisible=2";

			ImageUrlinitial();

			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ReturnURL",sURL);
			object oReturnIndex = sReturnStatus != null ? CustImageInfo.hsReturnURL[sReturnStatus] : null;
			// A status outside "0" to "9" stops here, after the images were reset, and leaves
			// lblListFrame unchanged.
			if (oReturnIndex == null) return;
			switch ((int)oReturnIndex)
			{
				case 0:	//客户资料
					string ListBarHTML1 =  "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main'" + 
						" marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerData.aspx"+sURL+ "&sReturnStatus=0" +"' frameBorder='0' width='100%'" + " scrolling='no' height='100%' runat='server'></IFRAME>";
					lblListFrame.Text = ListBarHTML1;
					ibtCustomerData.ImageUrl = "../Images/cus-an01B.gif";
					break;
				case 1:	//社会活动
					string ListBarHTML2 =  "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main'" + 
						" marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerEvent.aspx"+sURL+ "&sReturnStatus=1"+ "' frameBorder='0' width='100%'" + " scrolling='no' height='100%' runat='server'></IFRAME>";
					lblListFrame.Text = ListBarHTML2;
					ibtCustomerEvent.ImageUrl = "../Images/cus-an02B.gif";
					break;
				case 2:	//客户事件
					string ListBarHTML3 =  "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main'" + 
						" marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerAction.aspx"+sURL + "&sReturnStatus=2"+ "' frameBorder='0' width='100%'" + " scrolling='no' height='100%' runat='server'></IFRAME>";
					lblListFrame.Text = ListBarHTML3;
					ibtCustomerAction.ImageUrl = "../Images/cus-an03B.gif";
					break;
				case 3:	//客户关系
					string ListBarHTML4 =  "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main'" + 
						" marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerConnection.aspx"+sURL +"&sReturnStatus=3"+ "' frameBorder='0' width='100%'" + " scrolling='no' height='100%' runat='server'></IFRAME>";
					lblListFrame.Text = ListBarHTML4;
					ibtCustomerConnection.ImageUrl = "../Images/cus-an04B.gif";
					break;
				case 4:	//家庭关系
					string ListBarHTML5 =  "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main'" + 
						" marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerFamily.aspx"+sURL +"&sReturnStatus=4"+ "' frameBorder='0' width='100%'" + " scrolling='no' height='100%' runat='server'></IFRAME>";
					lblListFrame.Text = ListBarHTML5;
					ibtCustomerFamily.ImageUrl = "../Images/cus-an05B.gif";
					break;
				case 5:	//工作记录
					string ListBarHTML6 =  "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main'" + 
						" marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerProfession.aspx"+sURL +"&nReturnStatus=5"+ "' frameBorder='0' width='100%'" + " scrolling='no' height='100%' runat='server'></IFRAME>";
					lblListFrame.Text = ListBarHTML6;
					ibtCustomerProfession.ImageUrl = "../Images/cus-an06B.gif";
					break;
				case 6:	//客户认知
					string ListBarHTML7 =  "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main'" + 
						" marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerCognition.aspx"+sURL +"&nReturnStatus=6"+ "' frameBorder='0' width='100%'" + " scrolling='no' height='100%' runat='server'></IFRAME>";
					lblListFrame.Text = ListBarHTML7;
					ibtCustomerCognition.ImageUrl = "../Images/cus-an07B.gif";
					break;
				case 7:	//购买取向
					string ListBarHTML8 =  "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main'" + 
						" marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerPurchase.aspx"+sURL +"&nReturnStatus=7"+ "' frameBorder='0' width='100%'" + " scrolling='no' height='100%' runat='server'></IFRAME>";
					lblListFrame.Text = ListBarHTML8;
					ibtCustomerPurchase.ImageUrl = "../Images/cus-an08B.gif";
					break;
				case 8:	//问卷调查
					string ListBarHTML9 =  "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main'" + 
						" marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerQuestionnaire.aspx"+sURL + "&nReturnStatus=8"+ "' frameBorder='' width='100%'" + " scrolling='no' height='100%' runat='server'></IFRAME>";
					lblListFrame.Text = ListBarHTML9;
					ibtCustomerQuestionnaire.ImageUrl = "../Images/cus-an09B.gif";
					break;
				case 9:	//商机信息
					string ListBarHTML10 =  "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main'" + 
					" marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerOpportunityInfo.aspx"+sURL +"&nReturnStatus=9"+ "' frameBorder='' width='100%'" + " scrolling='no' height='100%' runat='server'></IFRAME>";
					lblListFrame.Text = ListBarHTML10;
					ibtCustomerOpportunityInfo.ImageUrl = "../Images/cus-an10B.gif";
					break;
			}
		}

		/// <summary>
		/// Encodes a value for the query string and replaces apostrophes with %27, so the value
		/// cannot end the single-quoted src attribute it is placed in; null becomes an empty
		/// string.
		/// </summary>
		private static string UrlParam(string sValue)
		{
			if (sValue == null) return "";
			return HttpUtility.UrlEncode(sValue).Replace("'", "%27");
		}

		/// <summary>
		/// Sets every customer-info button to its plain image; callers then switch at most one
		/// button to its highlighted "B" image.
		/// </summary>
		private void ImageUrlinitial( )
		{
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ImageUrlinitial","Images Initial");

			ibtCustomerData.ImageUrl = "../Images/cus-an01.gif";
			ibtCustomerEvent.ImageUrl = "../Images/cus-an02.gif";
			ibtCustomerAction.ImageUrl = "../Images/cus-an03.gif";
			ibtCustomerConnection.ImageUrl = "../Images/cus-an04.gif";
			ibtCustomerFamily.ImageUrl = "../Images/cus-an05.gif";
			ibtCustomerProfession.ImageUrl = "../Images/cus-an06.gif";
			ibtCustomerCognition.ImageUrl = "../Images/cus-an07.gif";
			ibtCustomerPurchase.ImageUrl = "../Images/cus-an08.gif";
			ibtCustomerQuestionnaire.ImageUrl = "../Images/cus-an09.gif";
			ibtCustomerOpportunityInfo.ImageUrl = "../Images/cus-an10.gif";
		}

		/// <summary>
		/// Shows the process panel, hides the customer panel along with all its tab buttons, and
		/// marks this tab with its "B" image.
		/// </summary>
		private void ibtProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ibtProcess.ImageUrl	= "../Images/assoc-20B.gif";
			ibtCust.ImageUrl		= "../Images/assoc-22.gif";	

			pnlGroupData.Visible = true;
			pnlGroupCust.Visible = false;
			ibtCustomerData.Visible	= false;
			ibtCustomerEvent.Visible	= false;
			ibtCustomerAction.Visible	= false;
			ibtCustomerConnection.Visible	= false;
			ibtCustomerFamily.Visible	= false;
			ibtCustomerProfession.Visible	= false;
			ibtCustomerCognition.Visible	= false;
			ibtCustomerPurchase.Visible	= false;
			ibtCustomerQuestionnaire.Visible	= false;
			ibtCustomerOpportunityInfo.Visible	= false;
			ibtElse.Visible	= false;
		}


		/// <summary>
		/// Shows the customer panel and its tab buttons; lblListFrame keeps the markup last written
		/// to it, so this click does not rebuild the iframe.
		/// </summary>
		private void ibtCust_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ibtProcess.ImageUrl	= "../Images/assoc-20.gif";
			ibtCust.ImageUrl		= "../Images/assoc-22B.gif";	

			pnlGroupData.Visible = false;
			pnlGroupCust.Visible = true;
			ibtCustomerData.Visible	= true;
			ibtCustomerEvent.Visible	= true;
			ibtCustomerAction.Visible	= true;
			ibtCustomerConnection.Visible	= true;
			ibtCustomerFamily.Visible	= true;
			ibtCustomerProfession.Visible	= true;
			ibtCustomerCognition.Visible	= true;
			ibtCustomerPurchase.Visible	= true;
			ibtCustomerQuestionnaire.Visible	= true;
			ibtCustomerOpportunityInfo.Visible	= true;
			ibtElse.Visible	= true;
		}
	}
}
