/*
 * Drives a page for following up the actions of one action group. On first load it reads the group
 * and project ids from the query string, keeps them in text boxes so later postbacks can reuse
 * them, fills the phase list and the group summary, and runs RefreshData. Data then flows down a
 * chain: the group's action processes fill dgdActProcess, and the first cell of its selected row
 * picks the rows of dgdCustomerAct. The selected row of dgdCustomerAct then loads one action
 * process into the edit controls and its template script into tblComment. Every grid event and
 * save repeats this chain, stopping at the first empty result or non-integer cell, and a nonzero
 * result from a save is shown as an alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Debug;
namespace CALDETEC.Web.OpportunityManage
{
	/// <summary>
	/// ActionProcessesManage 的摘要说明。
	/// </summary>
	public class ActionProcessesManage : PageBase
    {
		protected System.Web.UI.WebControls.Label lblsFeedbackMind;
		protected System.Web.UI.WebControls.TextBox txtsFeedbackMind;
		protected System.Web.UI.WebControls.Label lbldlSubjectiveRate;
		protected System.Web.UI.WebControls.TextBox txtdlSubjectiveRate;
		protected System.Web.UI.WebControls.Label lblnPhaseStatus;
		protected System.Web.UI.WebControls.DataGrid dgdCustomerAct;
		protected System.Web.UI.WebControls.TextBox txtStatus;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.DropDownList ddlPhaseID;
		protected System.Web.UI.WebControls.TextBox Textbox5;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Table tblComment;
		protected System.Web.UI.WebControls.ImageButton ibtMantance;
		protected System.Web.UI.WebControls.ImageButton ibtConfirm;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.RadioButton rbtContinue;
		protected System.Web.UI.WebControls.RadioButton rbtFinished;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RegularExpressionValidator revSubrate;
		protected System.Web.UI.WebControls.Label lblSuceed;
		protected System.Web.UI.WebControls.RadioButton rbSucno;
		protected System.Web.UI.WebControls.RadioButton rbSuced;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.HyperLink lbtReturn;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.RadioButton rbtprsno;
		protected System.Web.UI.WebControls.RadioButton rbtprssuc;
		protected System.Web.UI.WebControls.TextBox txtnActionProcessID;
		/// <summary>
		/// Holds the project id across postbacks; ibtMantance_Click passes it on in the redirect.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtCurProjectID;
		protected System.Web.UI.WebControls.TextBox txtO2CID;
		protected System.Web.UI.WebControls.TextBox txtGroupID;
		protected System.Web.UI.WebControls.TextBox txtCustomerID;
		/// <summary>
		/// Holds the group id across postbacks; RefreshData, paging and both save handlers read it
		/// back from here instead of from the query string.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtCurGroupID;
		protected System.Web.UI.WebControls.TextBox txtCurURL;
		protected System.Web.UI.WebControls.TextBox txtOldURL;
		protected System.Web.UI.WebControls.TextBox txtSumUp;
		protected System.Web.UI.WebControls.ImageButton ibtSaveSumup;
		protected System.Web.UI.WebControls.Label lblSumup;
		/// <summary>
		/// Item 1 stands for a finished group (status 10) and item 0 for any other status;
		/// Page_Load and ibtSaveSumup_Click both depend on this item order.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList RblGroupState;
		protected System.Web.UI.WebControls.DataGrid dgdActProcess;
		protected System.Web.UI.WebControls.Button Button2;

		/// <summary>
		/// Only the first request loads the data; on postbacks the grids and fields keep their view
		/// state and the event handlers rebind what they change.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(false == this.Page.IsPostBack)
			{
				int nGroupID;
				int nCurProjectID;

				// A missing nGroupID falls back to group 1; a value that is present but not an
				// integer makes int.Parse throw.
				if(Request.Params["nGroupID"] != null)
					nGroupID = int.Parse(Request.Params["nGroupID"].ToString());
				else
					nGroupID = 1;

				// Without an nProjectID parameter the project id must already be in the session,
				// or ToString on the missing entry throws.
				if(Request.Params["nProjectID"] != null)
					nCurProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				else
					nCurProjectID = int.Parse(Session["nProjectID"].ToString());
				txtCurProjectID.Text = nCurProjectID.ToString();	
				txtCurGroupID.Text = nGroupID.ToString();	
				
				//根据nProjectID返回该项目所有的阶段内容
				ListAllPhaseID(nCurProjectID);

				//dgdCustomerAct
				DataTable dtbCustActPro = new DataTable();
				dtbCustActPro.Columns.Add(new DataColumn("nActionProcessID",typeof(int)));
				dtbCustActPro.Columns.Add(new DataColumn("sActionTemplateName",typeof(string)));
				dtbCustActPro.Columns.Add(new DataColumn("sGroupName",typeof(string)));
				dtbCustActPro.Columns.Add(new DataColumn("sActionTemplateType",typeof(string)));

				dgdCustomerAct.DataSource = dtbCustActPro;
				dgdCustomerAct.DataBind();

				ActionGroupsDB objGroup = new ActionGroupsDB();
				ActionGroupsDetail infGroups =  objGroup.GetActionGroupsInfo(nGroupID);
				if(infGroups != null)
				{
					// Clears any selection first so that only one of the two items ends up
					// selected.
					RblGroupState.SelectedIndex = -1;
					txtSumUp.Text = infGroups.sOpportunitySumUp;
					if(infGroups.nFinishStatus == 10)
						RblGroupState.Items[1].Selected = true;
					else
						RblGroupState.Items[0].Selected = true;
				}
				RefreshData();	
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are wired before base.OnInit so they are registered before the Load event runs;
		/// CALDETEC_PageInit is called after the base initialisation.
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
		/// 此方法的内容
		/// </summary>
		private void InitializeComponent()
		{
            this.ibtMantance.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMantance_Click);
            this.ibtSaveSumup.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaveSumup_Click);
            this.dgdActProcess.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdActProcess_PageIndexChanged);
            this.dgdActProcess.SelectedIndexChanged += new System.EventHandler(this.dgdActProcess_SelectedIndexChanged);
            this.dgdCustomerAct.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdCustomerAct_PageIndexChanged);
            this.dgdCustomerAct.SelectedIndexChanged += new System.EventHandler(this.dgdCustomerAct_SelectedIndexChanged);
            this.ibtConfirm.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConfirm_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Lists the action processes whose nGroupID equals the given id in dgdActProcess and
		/// returns 0 if there was at least one row, otherwise -1. Callers treat -1 as the signal to
		/// stop the chain.
		/// </summary>
		private int dgdActProcessBind(int nGroupID)
		{
			TraceDebug.nWriteLog(0,"机会跟踪","dgdActProcessBind",nGroupID.ToString());
			int nRetVal = -1;
			//得到响应数据
			String[] strColumn = 
				{
					"nCustomerID",
					"nO2CID",
					"sCustomerName",
					"sTelephone",
					"dtContactDate",
                    "sCustomerOpportynityName",
					"dlSubjectiveRate"
				};


			String[] strFilter = 
				{
					"nGroupID"
				};
			
			// The comparison operator is sent together with the value, so the filter for group 5
			// is "=5".
			String[] strFilterValue = 
				{
					"="+nGroupID
				};
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","dgdActProcessBind",strColumn);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","dgdActProcessBind",strFilter);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","dgdActProcessBind",strFilterValue);
			ActionProcessesDB objActProcess = new ActionProcessesDB();
			ActionProcessesDetail[]  aryActProc =  objActProcess.GetActionProcessesInfo(strColumn, strFilter, strFilterValue);			
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","dgdActProcessBind",aryActProc,typeof(ActionProcessesDetail));
			DataTable dtActProc = ArraryToDataTable.rConvertArraryToDataTable(aryActProc,typeof(ActionProcessesDetail));
			int nRowCount = dtActProc.Rows.Count;
			int nPageCount;
			int nPageSize = dgdActProcess.PageSize;
			// Page count is the row count divided by the page size, rounded up: 23 rows with a
			// page size of 10 give 3 pages.
			if(nRowCount % nPageSize == 0)
			{
				nPageCount = nRowCount / nPageSize;
			}
			else
			{
				nPageCount = nRowCount / nPageSize + 1;
			}
			// An out-of-range page index is reset to the first page; with 3 pages an index of 3
			// becomes 0, for example after the list shrinks.
			if(nPageCount <= dgdActProcess.CurrentPageIndex || dgdActProcess.CurrentPageIndex < 0)
			{
				dgdActProcess.CurrentPageIndex = 0;
			}
			// The selection must fall within the rows on the current page: with 23 rows on page
			// index 2 only 3 rows remain, so a selected index of 5 is reset to 0. This keeps
			// SelectedItem non-null for callers that read its cells.
			if( -1 == dgdActProcess.SelectedIndex || dgdActProcess.SelectedIndex >= nRowCount - dgdActProcess.CurrentPageIndex * dgdActProcess.PageSize)
			{
				dgdActProcess.SelectedIndex = 0;
			}

			dgdActProcess.DataSource = dtActProc;
			dgdActProcess.DataBind();
			
			if(aryActProc != null  && aryActProc.Length > 0)
			{			
				nRetVal = 0;
			}
			return nRetVal;
		}

		/// <summary>
		/// Fills dgdCustomerAct with the action records returned for the given id, using the same
		/// page and selection clamping as dgdActProcessBind. When rows exist it also shows the
		/// action script for the selected row's cell 4. Returns 0 on rows, -1 otherwise.
		/// </summary>
		private int dgdCustomerActBind(int nCustomerID)
		{
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","dgdCustomerActBind",nCustomerID.ToString());
			int nRetVal = -1;

			ActionProcessesDB objProcess = new ActionProcessesDB();
			CustomerActionDetail[] actPro = objProcess.rGetActionProcessesByCustomerID(nCustomerID);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","dgdCustomerActBind",actPro,typeof(CustomerActionDetail));
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(actPro,typeof(CustomerActionDetail));
			int nRowCount = dt.Rows.Count;
			int nPageCount;
			int nPageSize = dgdCustomerAct.PageSize;
			if(nRowCount % nPageSize == 0)
			{
				nPageCount = nRowCount / nPageSize;
			}
			else
			{
				nPageCount = nRowCount / nPageSize + 1;
			}
			if(nPageCount <= dgdCustomerAct.CurrentPageIndex || dgdCustomerAct.CurrentPageIndex < 0)
			{
				dgdCustomerAct.CurrentPageIndex = 0;
			}
			if( -1 == dgdCustomerAct.SelectedIndex || dgdCustomerAct.SelectedIndex >= nRowCount - dgdCustomerAct.CurrentPageIndex * dgdCustomerAct.PageSize)
			{
				dgdCustomerAct.SelectedIndex = 0;
			}

			dgdCustomerAct.DataSource = dt;
			dgdCustomerAct.DataBind();

			if(actPro != null && actPro.Length > 0)
			{
				nRetVal = 0;
				// Cell 4 holds the action name that SetLabel looks up among the action templates.
				SetLabel(dgdCustomerAct.SelectedItem.Cells[4].Text);
			}			
			return nRetVal;
		}

		/// <summary>
		/// Picking a row in dgdActProcess rebinds dgdCustomerAct for that row's id and then loads
		/// the detail of the customer action selected there.
		/// </summary>
		private void dgdActProcess_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CheckData cData = new CheckData();	
			if(!cData.IfStrToInt(dgdActProcess.SelectedItem.Cells[0].Text)) return;
			int sGroupID = int.Parse(dgdActProcess.SelectedItem.Cells[0].Text);
			if(dgdCustomerActBind(sGroupID) != 0) return;
			//得到交往详细记录
			if(!cData.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[0].Text)) return;
			int nAPID = int.Parse(dgdCustomerAct.SelectedItem.Cells[0].Text);
			GetCustActProc(nAPID);	

		}

		/// <summary>
		/// The new page index must be set before rebinding; dgdActProcessBind then clamps it and
		/// the selection before the rest of the chain runs.
		/// </summary>
		private void dgdActProcess_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdActProcess.CurrentPageIndex = e.NewPageIndex;
			CheckData cData = new CheckData();	
			if(!cData.IfStrToInt(txtCurGroupID.Text)) return;
			if(dgdActProcessBind(int.Parse(txtCurGroupID.Text)) != 0) return;
			if(!cData.IfStrToInt(dgdActProcess.SelectedItem.Cells[0].Text)) return;
			int sGroupID = int.Parse(dgdActProcess.SelectedItem.Cells[0].Text);
			if(dgdCustomerActBind(sGroupID) != 0) return;
			//得到交往详细记录
			if(!cData.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[0].Text)) return;
			int nAPID = int.Parse(dgdCustomerAct.SelectedItem.Cells[0].Text);
			GetCustActProc(nAPID);	
		}

		/// <summary>
		/// Only the detail and the script table change here; the two grids keep their bound data.
		/// </summary>
		private void dgdCustomerAct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CheckData cData = new CheckData();	
			if(!cData.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[0].Text)) return;
			int nAPID = int.Parse(dgdCustomerAct.SelectedItem.Cells[0].Text);
			GetCustActProc(nAPID);			
			SetLabel(dgdCustomerAct.SelectedItem.Cells[4].Text);
		}

		/// <summary>
		/// Rebinds dgdCustomerAct on the new page for the row still selected in dgdActProcess, then
		/// loads the detail of the clamped selection.
		/// </summary>
		private void dgdCustomerAct_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdCustomerAct.CurrentPageIndex = e.NewPageIndex;
			CheckData cData = new CheckData();	
			if(!cData.IfStrToInt(dgdActProcess.SelectedItem.Cells[0].Text)) return;
			int sGroupID = int.Parse(dgdActProcess.SelectedItem.Cells[0].Text);
			if(dgdCustomerActBind(sGroupID) != 0) return;
			//得到交往详细记录
			if(!cData.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[0].Text)) return;
			int nAPID = int.Parse(dgdCustomerAct.SelectedItem.Cells[0].Text);
			GetCustActProc(nAPID);		

		}

		/// <summary>
		/// Loads one action process by id into the edit controls. The confirm button stays hidden
		/// unless the record is found, so UpdateRecord can only be triggered for a record that was
		/// loaded.
		/// </summary>
		private void GetCustActProc(int nProcessID)
		{
		    //商机移交以后，跟踪内容只允许查看
			ibtConfirm.Visible = false;
			// Clears the earlier phase choice so that a record with no matching phase leaves the
			// list unselected.
			ddlPhaseID.SelectedIndex = -1;
			String[] strColumn = 
				{
					"*"
				};

			String[] strFilter = 
				{
					"nActionProcessID"
				};
			
			String[] strFilterValue = 
				{
					"="+nProcessID
				};	

			TraceDebug.nWriteLog(0,"机会跟踪:界面层","GetCustActProc",strColumn);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","GetCustActProc",strFilter);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","GetCustActProc",strFilterValue);

			ActionProcessesDB objActProc = new ActionProcessesDB();
			ActionProcessesDetail[]  aryActProc =  objActProc.GetActionProcessesInfo(strColumn, strFilter, strFilterValue);	
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","GetCustActProc",aryActProc,typeof(ActionProcessesDetail));

			if( aryActProc != null && aryActProc.Length > 0)
			{	
				txtnActionProcessID.Text = aryActProc[0].nActionProcessID.ToString();
				txtsFeedbackMind.Text =  aryActProc[0].sFeedbackMind;
				txtdlSubjectiveRate.Text = aryActProc[0].dlSubjectiveRate.ToString();
				rbSucno.Checked = false;
				rbSuced.Checked = false;
				// Any stored value other than 1 shows as not successful, matching the 1 or 2 that
				// UpdateRecord writes.
				if(aryActProc[0].nSuccessContact == 1)
					rbSuced.Checked = true;
				else
					rbSucno.Checked = true;
				// Selects the phase whose item value equals the record's nCustomerOpportunityID;
				// every item value must parse as an integer or int.Parse throws.
				for(int i=0;i<ddlPhaseID.Items.Count;i++)
					if(int.Parse(ddlPhaseID.Items[i].Value) == aryActProc[0].nCustomerOpportunityID)
					{
						ddlPhaseID.Items[i].Selected = true;
						break;
					}
				// All four radio buttons are cleared so that a non-integer grid cell leaves its
				// pair unchecked rather than keeping the previous record's state.
				rbtContinue.Checked = false;
				rbtFinished.Checked = false;		
				rbtprssuc.Checked = false;
				rbtprsno.Checked = false;		

				CheckData cData = new CheckData();	
								
				// Cell 5 of the selected customer action decides the rbtprssuc/rbtprsno pair and
				// cell 6 the rbtFinished/rbtContinue pair; only the value 1 picks the first button
				// of each pair.
				if(cData.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[5].Text))
					if(int.Parse(dgdCustomerAct.SelectedItem.Cells[5].Text ) == 1)
						rbtprssuc.Checked = true;
					else
						rbtprsno.Checked = true;
				
				if(cData.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[6].Text))
					if(int.Parse(dgdCustomerAct.SelectedItem.Cells[6].Text ) == 1)
						rbtFinished.Checked = true;
					else
						rbtContinue.Checked = true;

                //商机移交以后，跟踪内容只允许查看
			    ibtConfirm.Visible = true;
			}
			
		}

		/// <summary>
		/// Reads the stored record again by the id kept in txtnActionProcessID, overwrites the
		/// edited fields and saves it through ActionMng. A return of 0 means success and triggers a
		/// full refresh; any other value is turned into an error message in a script alert.
		/// </summary>
		private void UpdateRecord()
		{
			ActionProcessesDB objProc = new ActionProcessesDB();	

			ActionProcessesDetail infProc = objProc.GetActionProcessesInfo(int.Parse(txtnActionProcessID.Text));

			if(null == infProc)
				return;

			CheckData cData = new CheckData();			
			// A rate that does not parse as a decimal leaves the stored rate unchanged instead of
			// failing.
			if(cData.IfStrToDecimal(txtdlSubjectiveRate.Text))
					infProc.dlSubjectiveRate = decimal.Parse(txtdlSubjectiveRate.Text);

			infProc.sFeedbackMind = txtsFeedbackMind.Text;
			infProc.nActionTemplateID	= int.Parse(dgdCustomerAct.SelectedItem.Cells[7].Text);
									
			
			// If neither radio is checked the record is saved as finished (1), because only
			// rbtContinue maps to 0.
			if(rbtContinue.Checked)
				infProc.nFinishStatus = 0;
			else
				infProc.nFinishStatus = 1;
			if(rbSuced.Checked)
				infProc.nSuccessContact = 1;
			else
				infProc.nSuccessContact = 2;
			// The selected phase value is written to both nCustomerOpportunityID and
			// nOpportunityPhaseID.
			if(ddlPhaseID.SelectedIndex >= 0)
			{
				infProc.nCustomerOpportunityID = int.Parse(ddlPhaseID.SelectedItem.Value);
				infProc.nOpportunityPhaseID	= int.Parse(ddlPhaseID.SelectedItem.Value);
			}
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","UpdateRecord",infProc,typeof(ActionProcessesDetail));
			OperatorDetail operator_info = new OperatorDetail();
			ActionMng objMng = new ActionMng();
			int nRowAffected = objMng.nUpdateActionProcesses(infProc, operator_info);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","UpdateRecord","Return: " + nRowAffected.ToString());
			if(nRowAffected == 0)
			{
				RefreshData();
			}
			else
			{
				string strScript  = "<script language= javascript>alert('操作数据库错误："
					+ CheckData.nErrorNoToErrorString(nRowAffected) + "');</script>";
				this.Response.Write(strScript);
			}
		}

		/// <summary>
		/// Reruns the whole chain from the group id kept in txtCurGroupID: group grid, customer
		/// action grid, then the detail of the selected record.
		/// </summary>
		private void RefreshData()
		{
			CheckData cData = new CheckData();	
			if(!cData.IfStrToInt(txtCurGroupID.Text)) return;
			if(dgdActProcessBind(int.Parse(txtCurGroupID.Text)) != 0) return;
			if(!cData.IfStrToInt(dgdActProcess.SelectedItem.Cells[0].Text)) return;
			int sGroupID = int.Parse(dgdActProcess.SelectedItem.Cells[0].Text);
			if(dgdCustomerActBind(sGroupID) != 0) return;
			//得到交往详细记录
			if(!cData.IfStrToInt(dgdCustomerAct.SelectedItem.Cells[0].Text)) return;
			int nAPID = int.Parse(dgdCustomerAct.SelectedItem.Cells[0].Text);
			GetCustActProc(nAPID);	
		}

		/// <summary>
		/// Fills ddlPhaseID with the phases of the given project; GetCustActProc and UpdateRecord
		/// rely on its item values being integer phase ids.
		/// </summary>
		private void ListAllPhaseID(int nProjectID)
		{
			String[] strColumn = 
				{
					"nOpportunityPhaseID",
					"sPhaseName",
					"dlPhaseRate"
				};


			String[] strFilter = 
				{
					"nProjectID"
				};
			
			String[] strFilterValue = 
				{
					"="+nProjectID
				};

			TraceDebug.nWriteLog(0,"机会跟踪:界面层","ListAllPhaseID",strColumn);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","ListAllPhaseID",strFilter);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","ListAllPhaseID",strFilterValue);

			OpportunityPhasesDB objPhase = new OpportunityPhasesDB();
			OpportunityPhasesDetail[]  ary_phase =  objPhase.GetOpportunityPhasesInfo(strColumn, strFilter, strFilterValue);

			TraceDebug.nWriteLog(0,"机会跟踪:界面层","ListAllPhaseID",ary_phase,typeof(OpportunityPhasesDetail));
			DataTable dtPhase = ArraryToDataTable.rConvertArraryToDataTable(ary_phase,typeof(OpportunityPhasesDetail));
			ddlPhaseID.DataSource = dtPhase;
			ddlPhaseID.DataBind();
			
		}

		/// <summary>
		/// Rebuilds tblComment for one action name: the old rows are always removed, and two rows,
		/// the name followed by a colon and then the template's action script, are added only when
		/// a matching template exists.
		/// </summary>
		private void SetLabel(string sActionName)
		{
			TableRow tRow;
			TableCell tCell;
			tblComment.Rows.Clear();
						
			String[] strColumn = 
				{
					"sActionScript"
				};
			
			String[] strFilter =	
				{
					"sActionName"
				};

			// Single quotes in the name are doubled before it is placed inside the quoted filter
			// value, so the name O'Neil becomes ='O''Neil'.
			String[] strFilterValue =	
			
				{
					"='"+(sActionName == null ? null : sActionName.Replace("'", "''"))+"'"
				};

			TraceDebug.nWriteLog(0,"机会跟踪:界面层","SetLabel",strColumn);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","SetLabel",strFilter);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","SetLabel",strFilterValue);

			ActionTemplatesDB objACT = new ActionTemplatesDB();
			ActionTemplatesDetail[]  ary_ACT =  objACT.GetActionTemplatesInfo(strColumn, strFilter, strFilterValue);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","SetLabel",ary_ACT,typeof(ActionTemplatesDetail));

			if(ary_ACT != null && ary_ACT.Length > 0)
			{
				
				tRow = new TableRow();
				tCell = new TableCell();
				tCell.Width = Unit.Pixel(155);
				tCell.Text = sActionName +":";
				tCell.Wrap = true;
				tRow.Cells.Add(tCell);
				tblComment.Rows.Add(tRow);

				tRow = new TableRow();
				tCell = new TableCell();
				tCell.Width = Unit.Pixel(155);
				tCell.Text = ary_ACT[0].sActionScript;
				tCell.Wrap = true;
				tRow.Cells.Add(tCell);
				tblComment.Rows.Add(tRow);
			}
		}
		#region 事件响应部分
		/// <summary>
		/// Opens the group management page for the current group and project, but only when the
		/// stored group id is an integer.
		/// </summary>
		private void ibtMantance_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CheckData cData = new CheckData();	
			if(!cData.IfStrToInt(txtCurGroupID.Text)) return;
			Response.Redirect("../OpportunityManage/OpportunityGroupManage.aspx?nGroupID="+txtCurGroupID.Text+"&nProjectID="+txtCurProjectID.Text);
		}

		private void ibtConfirm_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Page.IsValid reflects the page validators, such as revSubrate; invalid input shows
			// an alert and nothing is saved.
			if(Page.IsValid == true)
				UpdateRecord();
			else
			{
				string strScript  = "<script language= javascript>alert('数据不完整或类型不对！');</script>";
				this.Response.Write(strScript);
			}
		}
		
	    #endregion

		/// <summary>
		/// Saves the group summary from txtSumUp and marks the group finished when item 1 of
		/// RblGroupState is chosen.
		/// </summary>
		private void ibtSaveSumup_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//更新本机会组对应的总结
			//草稿状态1 执行准备2 执行中3 已完成10 已取消 20
			ActionGroupsDB objGroup = new ActionGroupsDB();
			ActionGroupsDetail infGroup = objGroup.GetActionGroupsInfo(int.Parse(txtCurGroupID.Text));

			if(null == infGroup)
				return;

			infGroup.sOpportunitySumUp = txtSumUp.Text;
			// Choosing item 0 leaves the stored status as it is; it does not change a finished
			// group back to another status.
			if(RblGroupState.SelectedIndex==1)
				infGroup.nFinishStatus = 10;

			OperatorDetail operator_info = new OperatorDetail();
			ActionMng objMng = new ActionMng();
			int nRowAffected = objMng.nUpdateActionGroups(infGroup,operator_info);
			TraceDebug.nWriteLog(0,"机会跟踪:界面层","ibtSaveSumup_Click",nRowAffected.ToString());
			if(nRowAffected == 0)
			{
				// After a successful save a finished group sends the user back to the group list
				// through the wait page; otherwise the page stays and the script table is rebuilt
				// for the selected customer action.
				if(RblGroupState.SelectedIndex==1)	//机会状态为完成，则返回上一页
					Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnURL=../OpportunityManage/OpportunityGroup.aspx");
				else
				{
					if(dgdCustomerAct.SelectedItem != null)
						SetLabel(dgdCustomerAct.SelectedItem.Cells[4].Text);
				}					
			}
			else
			{
				string strScript  = "<script language= javascript>alert('操作数据库错误："
					+ CheckData.nErrorNoToErrorString(nRowAffected) + "');</script>";
				this.Response.Write(strScript);
			}
		}
	}
}
