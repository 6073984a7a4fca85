/*
 * Lets a sales team user pick customers and change which operators hold them, and under what hold
 * status. Page_Load keeps two DataTables in session: C2O holds the operators tied to the selected
 * customer, and C2OO holds other users who can still be added. The same table instances come back
 * on each postback. dgdCustBind loads the customer grid, and GetCustOperator then fills C2O, after
 * which GetCustOperatorOther fills C2OO. The remove, master, share and cooperate buttons only act
 * after ibtUpdate_Click puts the page in the "Updating" state. They move rows between the two
 * tables in session only, and nothing reaches the database until ibtSave_Click sends the checked
 * customers together with C2O.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.SaleTeam
{
	/// <summary>
	/// STCustomerAttemper 的摘要说明。
	/// </summary>
	public class STCustomerAttemper : PageBase
	{
		/// <summary>
		/// Customer grid. Cell 0 holds the customer ID, and cell 1 holds the chkData3 checkbox read
		/// by GetCheckCustID and CheckSelCust.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdCust;
        protected System.Web.UI.WebControls.TextBox txtSpell;
        /// <summary>
        /// "2" makes dgdCustBind run the initial-letter search. Any other value runs the
        /// multi-field condition search.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtQryType;
        protected System.Web.UI.WebControls.TextBox txtnTemplateID;
        /// <summary>
        /// "1" makes dgdCustBind query by the template in txtnTemplateID instead of building
        /// conditions.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnPageType;
        protected System.Web.UI.WebControls.ImageButton ibtCust;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        protected System.Web.UI.WebControls.ImageButton ibtCustQry;
        protected System.Web.UI.WebControls.ImageButton ibtUpdate;
        /// <summary>
        /// The text "Updating" marks edit mode. ibtRemove_Click and SelOperator return at once
        /// without it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtOprType;
        protected System.Web.UI.WebControls.ImageButton ibtRemove;
        protected System.Web.UI.WebControls.ImageButton ibtMarster;
        protected System.Web.UI.WebControls.ImageButton ibtShare;
        protected System.Web.UI.WebControls.ImageButton ibtAttemper;
        protected System.Web.UI.WebControls.RadioButton rb1;
        protected System.Web.UI.WebControls.RadioButton rb2;
        /// <summary>
        /// Collects the IDs of customers checked in the grid across pages. Each item's Value is the
        /// customer ID text, which later methods pass to int.Parse.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lstCust;

		protected System.Web.UI.WebControls.Label lblListCustomer1;
		protected System.Web.UI.WebControls.Label lblListTotalCustomer;
		protected System.Web.UI.WebControls.Label lblListCustomer2;
		protected System.Web.UI.WebControls.Label lblCustomer3;
		protected System.Web.UI.WebControls.Label lblCureent;
		protected System.Web.UI.WebControls.Label lblCustomer4;


		protected System.Web.UI.WebControls.Label lblsName;
		protected System.Web.UI.WebControls.TextBox txtsName;
		protected System.Web.UI.WebControls.Label lblNameSpell;
		protected System.Web.UI.WebControls.TextBox txtsNameSpell;
		protected System.Web.UI.WebControls.Label lblsTelephone;
		protected System.Web.UI.WebControls.TextBox txtsTelephone;
		protected System.Web.UI.WebControls.Label lblIdCard;
		protected System.Web.UI.WebControls.TextBox txtsIDCard;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtOperatorName;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.ImageButton ibtA;
		protected System.Web.UI.WebControls.ImageButton ibtB;
		protected System.Web.UI.WebControls.ImageButton ibtC;
		protected System.Web.UI.WebControls.ImageButton ibtD;
		protected System.Web.UI.WebControls.ImageButton ibtE;
		protected System.Web.UI.WebControls.ImageButton ibtF;
		protected System.Web.UI.WebControls.ImageButton ibtG;
		protected System.Web.UI.WebControls.ImageButton ibtH;
		protected System.Web.UI.WebControls.ImageButton ibtI;
		protected System.Web.UI.WebControls.ImageButton ibtJ;
		protected System.Web.UI.WebControls.ImageButton ibtK;
		protected System.Web.UI.WebControls.ImageButton ibtL;
		protected System.Web.UI.WebControls.ImageButton ibtM;
		protected System.Web.UI.WebControls.ImageButton ibtN;
		protected System.Web.UI.WebControls.ImageButton ibtO;
		protected System.Web.UI.WebControls.ImageButton ibtP;
		protected System.Web.UI.WebControls.ImageButton ibtQ;
		protected System.Web.UI.WebControls.ImageButton ibtR;
		protected System.Web.UI.WebControls.ImageButton ibtS;
		protected System.Web.UI.WebControls.ImageButton ibtT;
		protected System.Web.UI.WebControls.ImageButton ibtU;
		protected System.Web.UI.WebControls.ImageButton ibtV;
		protected System.Web.UI.WebControls.ImageButton ibtW;
		protected System.Web.UI.WebControls.ImageButton ibtX;
		protected System.Web.UI.WebControls.ImageButton ibtY;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		/// <summary>
		/// Current project ID kept as text. dgdCustBind, GetCustOperator and ibtSave_Click all read
		/// it, some through int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurProject;

		/// <summary>
		/// Runs on every request. It must restore C2O and C2OO before any event handler touches
		/// them, because the handlers run after Load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The table is built once per session with four columns. Later requests cast the same
			// object back, so row edits made in one postback are still there in the next.
			if(Session ["C2O"]==null)
			{
				C2O  = new DataTable();
				C2O.Columns.Add ( new DataColumn("nOperatorID", typeof(int)));
				C2O.Columns.Add ( new DataColumn("nHoldStatusID", typeof(int)));
				C2O.Columns.Add ( new DataColumn("sOperatorName", typeof(string)));
				C2O.Columns.Add ( new DataColumn("sHoldStatusName", typeof(string)));

				Session ["C2O"]=C2O;
			}
			else
			{
				C2O = (DataTable)Session["C2O"];
			}
			// Candidate-operator table, built and restored the same way as C2O.
			if(Session ["C2OO"]==null)
			{
				C2OO  = new DataTable();
				C2OO.Columns.Add ( new DataColumn("nUserID", typeof(int)));
				C2OO.Columns.Add ( new DataColumn("sName", typeof(string)));
				C2OO.Columns.Add ( new DataColumn("nCustomerNumber", typeof(int)));
				C2OO.Columns.Add ( new DataColumn("dlSuccessRatio", typeof(decimal)));			

				Session ["C2OO"]=C2OO;
			}
			else
			{
				C2OO = (DataTable)Session["C2OO"];
			}

			// Only on the first request are both session tables emptied, so rows left from an
			// earlier visit in the same session don't show up.
			if(!this.Page.IsPostBack)
			{
				C2O.Rows.Clear();

                C2OO.Rows.Clear();

				// A nProjectID in the query string takes precedence over the project returned by
				// nGetProjectID.
				if (Request.Params["nProjectID"]!=null)
					txtnCurProject.Text=Request.Params["nProjectID"].ToString();
				else
					txtnCurProject.Text=nGetProjectID().ToString();
		
				// Coming in with a template ID switches dgdCustBind to the template branch by
				// setting txtnPageType to "1".
				if (Request.Params["nTemplateID"]!=null)
				{
					txtnTemplateID.Text=Request.Params["nTemplateID"].ToString();
					txtnPageType.Text="1";
				}

				//查询客户列表
				dgdCustBind(txtnCurProject.Text,"","","","","");
					
				//显示已选择的客户
				CheckSelCust();

			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            // Called after base.OnInit, so the controls and the handlers wired by
            // InitializeComponent already exist when it runs.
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
			this.ibtA.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtB.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtC.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtD.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtE.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtF.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtG.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtH.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtI.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtJ.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtK.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtL.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtM.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtN.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtP.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtQ.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtR.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtS.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtT.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtU.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtV.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtW.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtX.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtY.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtZ.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.dgdCust.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCust_PageIndexChanged);
			this.dgdCust.SelectedIndexChanged += new System.EventHandler(this.dgdCust_SelectedIndexChanged);
			this.dgdC2O.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdC2O_PageIndexChanged);
			this.ibtRemove.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRemove_Click);
			this.ibtMarster.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMarster_Click);
			this.ibtShare.Click += new System.Web.UI.ImageClickEventHandler(this.ibtShare_Click);
			this.ibtAttemper.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAttemper_Click);
			this.dgdC2OO.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdC2OO_PageIndexChanged);
			this.ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 自定义函数

		/// <summary>
		/// 绑定客户数据
		/// </summary>
		private int dgdCustBind(string sProjectID,string sCustName,string sNameSpell,string sTel,string sIDCard,string sOperatorName)
		{
            // Cutoff for the contact date. A numeric txtDate of 30 gives now minus 30 days. An
            // empty or non-numeric value gives 1900-01-01, which admits practically every contact
            // date.
            DateTime dt = System.DateTime.Now;
            if (txtDate.Text != "" && new CheckData().IfStrToInt(txtDate.Text))
                dt = dt.AddDays(-int.Parse(txtDate.Text));
            else
                dt = DateTime.Parse("1900-01-01");

			// Stays -1 when no customer rows come back, and becomes 0 once at least one is found.
			int nRetVal				= -1;
			DataTable dtCust		= new DataTable();
			CustomersDetail[] aCust	= null;

			if (txtnPageType.Text=="1")
			{
				//按模板查询
				CustomersDB oCust	= new CustomersDB();
				// Template query, scoped by the project, template, current user and current role,
				// and filtered by the cutoff date.
				aCust				= oCust.rFindQueryTemplateCustomer(int.Parse(txtnCurProject.Text),int.Parse(txtnTemplateID.Text),int.Parse(nGetUserID().ToString()),int.Parse(nGetRoleID().ToString()),dt);
				TraceDebug.nWriteLog(0,"团队:客户调度:界面层","dgdCustBind",aCust,typeof(CustomersDetail));
				dtCust				= ArraryToDataTable.rConvertArraryToDataTable(aCust,typeof(CustomersDetail));

				QueryTemplateDB oDB	= new QueryTemplateDB();
				QueryTemplateDetail oDetail	= oDB.GetQueryTemplateInfo(int.Parse(txtnTemplateID.Text));

				TraceDebug.nWriteLog(0,"团队:客户调度:界面层","dgdCustBind",aCust,typeof(CustomersDetail));
				int nTotalCount		= 0;
				// The total shown comes from the template's stored nQueryCount, or 0 when
				// GetQueryTemplateInfo returns null. It is not the number of rows fetched.
				if(oDetail!=null)nTotalCount=oDetail.nQueryCount;
				this.lblListTotalCustomer.Text=nTotalCount.ToString();
				this.lblCureent.Text=dtCust.Rows.Count.ToString();
				TraceDebug.nWriteLog(0,"团队:客户调度:界面层","dgdCustBind","ByTemplate Total: "+nTotalCount.ToString());
			}
			else
			{
				string[] sColumns;
				string[] sqlwhere;
				string[] sqlCond;

				// Letter search. sNameSpell gets a prefix match such as like 'K%', so only
				// customers whose spelling starts with the chosen letter are listed.
				if(this.txtQryType.Text=="2")
				{
					//按姓名查询时页面传入
					sColumns	= new string[6];
					sqlwhere	= new string[6];
					sqlCond		= new string[6];
					sColumns[0] = "nCustomerID";
					sColumns[1] = "sName";
					sColumns[2] = "sFirstTelephone";
					sColumns[3] = "sWorkshopName";
					sColumns[4] = "dtContactDate";
					sColumns[5] = "sOperatorName";

					sqlwhere[0]	= "nProjectID";
					// int.Parse throws a FormatException if the project text is not a number.
					sqlCond[0]	= "="+int.Parse(sProjectID).ToString();
					
					sqlwhere[1]	= "sNameSpell";
					sqlCond[1]	= " like '"+sSqlEscape(sNameSpell)+"%'";

					
					sqlwhere[2]	= "nAvailableStatus";
					sqlCond[2]	= " = 1";
					// rb2 selects available status 2. Otherwise status 1 is used.
					if(this.rb2.Checked ==true)
						sqlCond[2]	= " = 2";

					
					sqlwhere[3]	= "nOperatorID";
					sqlCond[3]	= " = "+nGetUserID().ToString();

					
					sqlwhere[4]	= "nRoleID";
					sqlCond[4]	= " = "+nGetRoleID().ToString();

					
					sqlwhere[5]	= "dtContactDate";
					// The cutoff is written with DateTime.ToString, so its text follows the
					// current culture's date format.
					sqlCond[5]	= " >= '"+dt.ToString()+"'";

				}
				else
				{
					//从查询条件页面取得的数据
					sColumns	= new string[6];
					// sqlwhere and sqlCond are paired by index: entry i joins the column name with
					// its condition. Ten conditions filter the query while six columns are
					// returned.
					sqlwhere	= new string[10];
					sqlCond		= new string[10];
					sColumns[0] = "nCustomerID";
					sColumns[1] = "sName";
					sColumns[2] = "sFirstTelephone";
					sColumns[3] = "sWorkshopName";
					sColumns[4] = "dtContactDate";
					sColumns[5] = "sOperatorName";

					sqlwhere[0]	= "nProjectID";
					sqlCond[0]	= "="+int.Parse(sProjectID).ToString();
					
					sqlwhere[1]	= "sName";
					// Each free-text field is wrapped as like '%value%'. An empty field gives like
					// '%%', which in SQL matches any non-null value.
					sqlCond[1]	= " like '%"+sSqlEscape(sCustName)+"%'";
					
					sqlwhere[2]	= "sNameSpell";
					sqlCond[2]	= " like '%"+sSqlEscape(sNameSpell)+"%'";
					
					sqlwhere[3]	= "sFirstTelephone";
					sqlCond[3]	= " like '%"+sSqlEscape(sTel)+"%'";
					
					sqlwhere[4]	= "sCertificateNo";
					sqlCond[4]	= " like '%"+sSqlEscape(sIDCard)+"%'";
					
					sqlwhere[5]	= "sOperatorName";
					sqlCond[5]	= " like '%"+sSqlEscape(sOperatorName)+"%'";

					sqlwhere[6]	= "nAvailableStatus";
					sqlCond[6]	= " = 1";
					if(this.rb2.Checked ==true)
						sqlCond[6]	= " = 2";

					
					sqlwhere[7]	= "nOperatorID";
					sqlCond[7]	= " = "+nGetUserID().ToString();

					
					sqlwhere[8]	= "nRoleID";
					sqlCond[8]	= " = "+nGetRoleID().ToString();

					
					sqlwhere[9]	= "dtContactDate";
					sqlCond[9]	= " >= '"+dt.ToString()+"'";

				}

				TraceDebug.nWriteLog(0,"团队:客户调度:界面层","dgdCustBind",sColumns);
				TraceDebug.nWriteLog(0,"团队:客户调度:界面层","dgdCustBind",sqlwhere);
				TraceDebug.nWriteLog(0,"团队:客户调度:界面层","dgdCustBind",sqlCond);
                CustomersDB oCustDB = new CustomersDB();
				// The total count and the row set are fetched in two separate calls with the same
				// condition arrays.
				int nTotalCount		= oCustDB.nGetCustomerNumber(sqlwhere,sqlCond);
				TraceDebug.nWriteLog(0,"团队:客户调度:界面层","dgdCustBind","Total: "+nTotalCount.ToString());
				aCust				= oCustDB.GetCustomersInfo(sColumns,sqlwhere,sqlCond);
				this.lblListTotalCustomer.Text=nTotalCount.ToString();

				TraceDebug.nWriteLog(0,"团队:客户调度:界面层","dgdCustBind",aCust,typeof(CustomersDetail));
				dtCust				= ArraryToDataTable.rConvertArraryToDataTable(aCust,typeof(CustomersDetail));
			}

			//按数据库数据更新页面显示数据
			int nTableRows=dtCust.Rows.Count;
			this.lblCureent.Text=nTableRows.ToString();
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","dgdCustBind","TableRows Count : "+nTableRows.ToString());


			// Page count rounds up. With 25 rows and a page size of 10, 25%10 is 5, so 25/10+1
			// gives 3 pages. With 0 rows it gives 0 pages.
			int nPageTotal;
			int nPageSize	= dgdCust.PageSize;
			if(nTableRows%nPageSize==0)
				nPageTotal=nTableRows/nPageSize;
			else
				nPageTotal=nTableRows/nPageSize+1;

			// Keeps the grid from binding a page that no longer exists. For example, with 3 pages
			// a saved index of 3 falls back to 0, and with 0 rows any index falls back to 0.
			if(nPageTotal<=dgdCust.CurrentPageIndex||dgdCust.CurrentPageIndex<0)dgdCust.CurrentPageIndex=0;
			// The selection is page-relative, so it is checked against the rows from the start of
			// the current page. With 25 rows on page index 2 the bound is 25-20=5, so a saved
			// selection of 7 resets to 0.
			if(dgdCust.SelectedIndex<0||dgdCust.SelectedIndex>=(nTableRows-dgdCust.CurrentPageIndex*dgdCust.PageSize))dgdCust.SelectedIndex=0;
			dgdCust.DataSource=dtCust;
			dgdCust.DataBind();

			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","dgdCustBind","GridItems Count : "+dgdCust.Items.Count.ToString());

			// Operators are loaded only when rows came back. Cell 0 is checked for an integer
			// before it is passed on to int.Parse.
			if(aCust!=null && aCust.Length>0 )
			{
				//显示已选择的客户
				this.lblCureent.Text=aCust.Length.ToString();

				if(new CheckData().IfStrToInt(dgdCust.SelectedItem.Cells[0].Text)==true)
					GetCustOperator(dgdCust.SelectedItem.Cells[0].Text);
				
				nRetVal=0;
			}
			return nRetVal;
		}

		/// <summary>
		/// 转义查询条件中的单引号
		/// </summary>
		private string sSqlEscape(string sValue)
		{
			// Null becomes empty. Each single quote is doubled, so a'b becomes a''b and the value
			// stays one quoted SQL literal.
			if(sValue==null)return "";
			return sValue.Replace("'","''");
		}


		/// <summary>
		/// Choosing another customer reloads both operator tables from the database, which drops
		/// any unsaved moves.
		/// </summary>
		private void dgdCust_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			if(new CheckData().IfStrToInt(dgdCust.SelectedItem.Cells[0].Text)==true)
				GetCustOperator(dgdCust.SelectedItem.Cells[0].Text);
		}

		/// <summary>
		/// 取得当前客户对应的业务员
		/// </summary>
		private void GetCustOperator(string sCustomerID)
		{

			// Cleared first so operators of the previously selected customer do not remain.
			C2O.Rows.Clear();

			string[] sColumns = new string[4];
			string[] sqlwhere = new string[2];
			string[] sqlCond = new string[2];

			sColumns[0]	= "nOperatorID";
			sColumns[1]	= "sOperatorName";
			sColumns[2]	= "nHoldStatusID";
			sColumns[3]	= "sHoldStatusName";

			sqlwhere[0]	= "nProjectID";
			sqlCond[0]	= "="+int.Parse(this.txtnCurProject.Text).ToString();
			
			sqlwhere[1]	= "nCustomerID";
			sqlCond[1]	= "="+int.Parse(sCustomerID).ToString();
		
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","GetCustOperator",sColumns);
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","GetCustOperator",sqlwhere);
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","GetCustOperator",sqlCond);
			
			Operator2CustomerDB oDB	= new Operator2CustomerDB();
			// Operators linked to this customer within the current project, each with its hold
			// status.
			Operator2CustomerDetail[] aDetail	= oDB.GetOperator2CustomerInfo(sColumns,sqlwhere,sqlCond);
			
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","GetCustOperator",aDetail,typeof(Operator2CustomerDetail));
			if(aDetail!=null && aDetail.Length>0 )
			{
				foreach(Operator2CustomerDetail item in aDetail)
				{
					NewRow = C2O.NewRow();
					NewRow ["nOperatorID"]		= item.nOperatorID;
					NewRow ["nHoldStatusID"]	= item.nHoldStatusID;
					NewRow ["sOperatorName"]	= item.sOperatorName;
					NewRow ["sHoldStatusName"]	= item.sHoldStatusName;
					C2O.Rows.Add(NewRow);				
				}
			}
			// Clearing the selection after rebinding stops a stale row index from pointing at a
			// different operator.
			dgdC2O.SelectedIndex=-1;
			dgdC2O.DataSource=C2O;
			dgdC2O.DataBind();

			// C2O is passed in so the candidate list leaves out operators already tied to the
			// customer.
			GetCustOperatorOther(this.txtnCurProject.Text,sCustomerID,C2O);

		}


		/// <summary>
		/// 取得其他业务员
		/// </summary>
		private void GetCustOperatorOther(string sProjectID,string sCustomerID,DataTable aO2C)
		{
			C2OO.Rows.Clear();
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","GetCustOperatorOther",sProjectID);
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","GetCustOperatorOther",sCustomerID);
			
			UsersDB oDB	= new UsersDB();
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","GetCustOperatorOther",nGetProjectID().ToString());
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","GetCustOperatorOther",nGetUserID().ToString());
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","GetCustOperatorOther",nGetRoleID().ToString());
			// Candidates depend on the project, the current user and the role only. sCustomerID is
			// only written to the log here.
			UserAdditionalDetail[] aDetail	= oDB.rGetUserAdditionalInfo(int.Parse(sProjectID),nGetUserID(),nGetRoleID());

			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","GetCustOperatorOther",aDetail,typeof(UserAdditionalDetail));
			if(aDetail!=null && aDetail.Length>0 )
			{
				for(int i=0;i<aDetail.Length;i++)
				{
					bool blnIn = false;

					// A user is skipped when its nUserID equals any nOperatorID in aO2C. With
					// users 5, 7 and 9 and operator 7 assigned, C2OO receives 5 and 9.
					for(int nj=0;nj<aO2C.Rows.Count;nj++)
					{
						if(aDetail[i].nUserID==int.Parse(aO2C.Rows[nj]["nOperatorID"].ToString()))
						{
							blnIn=true;
							break;
						}
					}
					//如果选择的业务员不包含该业务员则 加入
					if(blnIn==false)
					{
						NewRow = C2OO.NewRow();
						NewRow ["nUserID"]	= aDetail[i].nUserID;
						NewRow ["sName"]	= aDetail[i].sName;
						NewRow ["nCustomerNumber"]	= aDetail[i].nCustomerNumber;
						NewRow ["dlSuccessRatio"]	= aDetail[i].dlSuccessRatio;
						C2OO.Rows.Add(NewRow);				
					}
				}
			}
			dgdC2OO.SelectedIndex=-1;
			dgdC2OO.DataSource=C2OO;
			dgdC2OO.DataBind();

		}
		#endregion


		#region 业务员调度事件

		/// <summary>
		/// 移除业务员
		/// </summary>
		private void ibtRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//如果不是编辑状态退出
			if(this.txtOprType.Text!="Updating")return;

			// Needs a selected row in the assigned-operator grid. Otherwise nothing changes.
			if(this.dgdC2O.SelectedItem==null)return;
			
			for(int i=0;i<C2O.Rows.Count;i++)
			{
				// Compares column 0 (nOperatorID) with the grid's cell 0 text and removes the
				// first match only.
				if(C2O.Rows[i][0].ToString()==dgdC2O.SelectedItem.Cells[0].Text)
				{
					C2O.Rows.RemoveAt(i);
					break;
				}
			}

			dgdC2O.SelectedIndex=-1;
			dgdC2O.DataSource=C2O;
			dgdC2O.DataBind();

			// C2OO is rebuilt from the database against the reduced C2O, so the removed operator
			// reappears as a candidate.
			GetCustOperatorOther(this.txtnCurProject.Text,dgdCust.SelectedItem.Cells[0].Text,C2O);
		}

		/// <summary>
		/// Moves the selected candidate from C2OO into C2O with hold status nType. The buttons pass
		/// 1 for master, 2 for share and 3 for cooperation.
		/// </summary>
		private void SelOperator(int nType)
		{
			//如果不是编辑状态退出
			if(this.txtOprType.Text!="Updating")return;

			if(this.dgdC2OO.SelectedItem==null)return;

			//判断是否以存在主管业务员
			if(nType==1)
			{
				string sSelOpr = dgdC2OO.SelectedItem.Cells[0].Text;
		
				for(int i=0;i<this.dgdC2O.Items.Count;i++)
				{
					// Cell 1 of each row bound in dgdC2O is compared with "1". A match writes an
					// alert script to the response and stops the add.
					if(dgdC2O.Items[i].Cells[1].Text=="1")
					{
						string sScript = "<script language= javascript>alert('本客户已有主管业务员!');</script>";
						this.Response.Write(sScript);
						return;		
					}
				}
			}
			

			NewRow = C2O.NewRow();
			// Reads the ID from cell 0 and the name from cell 2 of the candidate grid, so the add
			// depends on that column layout.
			NewRow ["nOperatorID"]		= int.Parse(dgdC2OO.SelectedItem.Cells[0].Text);
			NewRow ["nHoldStatusID"]	= nType;
			NewRow ["sOperatorName"]	= dgdC2OO.SelectedItem.Cells[2].Text;

			// Only 1, 2 and 3 set a status name. Any other nType leaves sHoldStatusName empty.
			if(nType==1)NewRow ["sHoldStatusName"]	= "主管业务员";
			else if(nType==2)NewRow ["sHoldStatusName"]	= "信息共享";
			else if(nType==3)NewRow ["sHoldStatusName"]	= "业务协作";

			C2O.Rows.Add(NewRow);

			// The added candidate is taken out of C2OO by matching column 0 (nUserID) against the
			// same cell 0 text.
			for(int i=0;i<C2OO.Rows.Count;i++)
			{
				if(C2OO.Rows[i][0].ToString()==dgdC2OO.SelectedItem.Cells[0].Text)
				{
					C2OO.Rows.RemoveAt(i);
					break;
				}
			}

			// Both grids are rebound from the session tables without calling the database, so the
			// change stays pending until Save.
			dgdC2O.SelectedIndex=-1;
			dgdC2O.DataSource=C2O;
			dgdC2O.DataBind();

			dgdC2OO.SelectedIndex=-1;
			dgdC2OO.DataSource=C2OO;
			dgdC2OO.DataBind();
		}
		/// <summary>
		/// 设置为主管首选
		/// </summary>
		private void ibtMarster_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SelOperator(1);
		}

		/// <summary>
		/// 设置为共享
		/// </summary>
		private void ibtShare_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SelOperator(2);
		}

		/// <summary>
		/// 设置为协作
		/// </summary>
		private void ibtAttemper_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SelOperator(3);
		}

		/// <summary>
		/// 撤销操作
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Discards pending edits by reloading both tables for the selected customer. It then
			// leaves edit mode and swaps the button images back to their "b" variants.
			if(new CheckData().IfStrToInt(dgdCust.SelectedItem.Cells[0].Text)==true)
				GetCustOperator(dgdCust.SelectedItem.Cells[0].Text);

			this.ibtSave.Visible=false;
			this.ibtCancel.Visible=false;
			this.ibtUpdate.Visible=true;
			this.txtOprType.Text="";

			this.ibtRemove.ImageUrl="../Images/Coll2-an03b.gif";
			this.ibtMarster.ImageUrl="../Images/Coll2-an04b.gif";
			this.ibtShare.ImageUrl="../Images/Coll2-an05b.gif";
			this.ibtAttemper.ImageUrl="../Images/Coll2-an06b.gif";
		}



		#endregion

		#region 点击客户翻页
		/// <summary>
		/// 客户分页
		/// </summary>
		private void dgdCust_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Records the checkboxes of the page being left before the grid rebinds. CheckSelCust
			// then restores the checks on the new page from lstCust.
			GetCheckCustID();
			dgdCust.CurrentPageIndex=e.NewPageIndex;
			this.dgdCustBind(txtnCurProject.Text,this.txtsName.Text,this.txtSpell.Text,this.txtsTelephone.Text,this.txtsIDCard.Text,this.txtOperatorName.Text);
			CheckSelCust();
		}
		#endregion

		#region 保存业务员调度
		/// <summary>
		/// 保存
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Captures the checks on the current page, which would otherwise be missed because
			// GetCheckCustID last ran on a page change.
			GetCheckCustID();

			// A non-numeric project ID makes Save return silently.
			if(new CheckData().IfStrToInt(txtnCurProject.Text)==false)return;
			if(this.lstCust.Items.Count==0)
			{
				string sScript = "<Script language=JavaScript>alert('未选择业务员');</Script>";
				Response.Write(sScript);
				return;
			}

			int i=0;
			// Every checked customer is sent together, and all of them receive the same operator
			// set taken from C2O.
			int[] aCustomerID = new int[lstCust.Items.Count];
			for(i=0;i<lstCust.Items.Count;i++)
			{
				aCustomerID[i]=int.Parse(lstCust.Items[i].Value);
			}

			string sOperatorID="";
			string sHoldStatusID="";

			// These are two parallel comma lists where position i pairs an operator with a status,
			// for example "12,15" with "1,2". Every row of the assigned table is read.
			for(i=0;i<C2O.Rows.Count;i++)
			{
				if(sOperatorID=="")
					sOperatorID+=C2O.Rows[i]["nOperatorID"].ToString();
				else
					sOperatorID=sOperatorID+","+C2O.Rows[i]["nOperatorID"].ToString();

				if(sHoldStatusID =="")
					sHoldStatusID+=C2O.Rows[i]["nHoldStatusID"].ToString();
				else
					sHoldStatusID=sHoldStatusID+","+C2O.Rows[i]["nHoldStatusID"].ToString();
			}
			
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","ibtSave_Click",this.txtnCurProject.Text);
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","ibtSave_Click",dgdCust.SelectedItem.Cells[0].Text);
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","ibtSave_Click",sOperatorID);
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","ibtSave_Click",sHoldStatusID);
	

			// Obtained from GetOperatorDetail and passed with the user ID to nUpdateO2C, where 0
			// means success.
			OperatorDetail oOpr = GetOperatorDetail();
		
			ActionMng oMng		= new ActionMng();
			int nRetVal			= oMng.nUpdateO2C(int.Parse(txtnCurProject.Text),aCustomerID,sOperatorID,sHoldStatusID,oOpr,int.Parse(nGetUserID().ToString()));
			TraceDebug.nWriteLog(0,"团队:客户调度:界面层","ibtSave_Click","Return:"+nRetVal.ToString());

			// On success the checked list is cleared and the grid reloaded. The extra bounds check
			// avoids reading a selected row that no longer exists.
			if(nRetVal==0)
			{
				this.lstCust.Items.Clear();
				this.dgdCustBind(txtnCurProject.Text,this.txtsName.Text,this.txtSpell.Text,this.txtsTelephone.Text,this.txtsIDCard.Text,this.txtOperatorName.Text);
				if(dgdCust.Items.Count>dgdCust.SelectedIndex && dgdCust.SelectedItem!=null && new CheckData().IfStrToInt(dgdCust.SelectedItem.Cells[0].Text)==true)
					GetCustOperator(dgdCust.SelectedItem.Cells[0].Text);

			}
			else
			{
				// A non-zero return code is turned into text by nErrorNoToErrorString and shown in
				// an alert.
				string sScript = "<script language= javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nRetVal)+"');</script>";
				Response.Write(sScript);
			}


			// Edit mode ends whether the save succeeded or failed.
			this.ibtSave.Visible=false;
			this.ibtCancel.Visible=false;
			this.ibtUpdate.Visible=true;
			this.txtOprType.Text="";

			this.ibtRemove.ImageUrl="../Images/Coll2-an03b.gif";
			this.ibtMarster.ImageUrl="../Images/Coll2-an04b.gif";
			this.ibtShare.ImageUrl="../Images/Coll2-an05b.gif";
			this.ibtAttemper.ImageUrl="../Images/Coll2-an06b.gif";
		}
		#endregion

		#region 查询客户
		/// <summary>
		/// 按查询条件查询
		/// </summary>
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Starts a condition search and clears earlier checks. Copying the spelling into
            // txtSpell lets later paging reuse the same value.
            this.lstCust.Items.Clear();

			this.txtQryType.Text		= "1";
			this.txtnPageType.Text		= "0";
            this.txtSpell.Text          = this.txtsNameSpell.Text;
			this.dgdCustBind(txtnCurProject.Text,this.txtsName.Text,this.txtSpell.Text,this.txtsTelephone.Text,this.txtsIDCard.Text,this.txtOperatorName.Text);
		}

		/// <summary>
		/// 按姓名查询
		/// </summary>
		private void ibtA_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.lstCust.Items.Clear();
			this.txtQryType.Text="2";
			this.txtnPageType.Text="0";
			// Shared by every letter button. IDs run from ibtA to ibtZ, and Substring(3,1) takes
			// the character after "ibt", so ibtK gives "K".
			string sCollID=((ImageButton)sender).ID.ToString();
			txtSpell.Text=sCollID.Substring(3,1);
			dgdCustBind(txtnCurProject.Text,txtsName.Text,txtSpell.Text,txtsTelephone.Text,txtsIDCard.Text,txtOperatorName.Text);

		}
		#endregion

		#region 其他方法

		/// <summary>
		/// Paging just rebinds the session table, so pending edits are kept.
		/// </summary>
		private void dgdC2O_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdC2O.CurrentPageIndex=e.NewPageIndex;
			dgdC2O.SelectedIndex=-1;
			dgdC2O.DataSource=C2O;
			dgdC2O.DataBind();
		}

		/// <summary>
		/// Same as dgdC2O paging, but for the candidate table C2OO.
		/// </summary>
		private void dgdC2OO_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdC2OO.CurrentPageIndex=e.NewPageIndex;
			dgdC2OO.SelectedIndex=-1;
			dgdC2OO.DataSource=C2OO;
			dgdC2OO.DataBind();
		}

		#endregion

		#region 点击查询客户
		/// <summary>
		/// Drops the current checks, then hands off to the shared query page with a return URL
		/// pointing back to this page.
		/// </summary>
		private void ibtCustQry_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.lstCust.Items.Clear();
			Response.Redirect("../PublicPage/CustomerQuery.aspx?ReturnUrl=../SaleTeam/STCustomerAttemper.aspx&sPageCode=STCustomerAttemper");
		}
		#endregion

		#region 更新客户
		/// <summary>
		/// Edit mode needs a selected customer. It shows Save and Cancel and switches the buttons
		/// to their active images.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dgdCust.SelectedItem==null)return;
			this.ibtSave.Visible=true;
			this.ibtCancel.Visible=true;
			this.ibtUpdate.Visible=false;
			this.txtOprType.Text="Updating";

			this.ibtRemove.ImageUrl="../Images/Coll2-an03.gif";
			this.ibtMarster.ImageUrl="../Images/Coll2-an04.gif";
			this.ibtShare.ImageUrl="../Images/Coll2-an05.gif";
			this.ibtAttemper.ImageUrl="../Images/Coll2-an06.gif";
		}

		#endregion

		/// <summary>
		/// 得到选择的客户列表
		/// </summary>
		private void GetCheckCustID()
		{
			// Syncs lstCust with the checkboxes on the current page only: a checked row is added
			// if absent, and an unchecked row is removed if present. With lstCust holding 3 and 8
			// and a page showing 8 unchecked and 11 checked, the list becomes 3 and 11.
			bool blnIn = false;
			for(int i=0;i<this.dgdCust.Items.Count;i++)
			{
				CheckBox aItem = (CheckBox)this.dgdCust.Items[i].Cells[1].FindControl("chkData3");

				if(aItem.Checked ==true)
				{
					blnIn = false;
					for(int j=0;j<this.lstCust.Items.Count;j++)
					{
						if(int.Parse(this.lstCust.Items[j].Value) == 
							int.Parse(this.dgdCust.Items[i].Cells[0].Text))
						{
							blnIn =true;
							break;
						}
					}
					if(blnIn ==false)
						this.lstCust.Items.Add(this.dgdCust.Items[i].Cells[0].Text);
				}
				else
				{
					for(int j=0;j<this.lstCust.Items.Count;j++)
					{
						if(int.Parse(this.lstCust.Items[j].Value) == 
							int.Parse(this.dgdCust.Items[i].Cells[0].Text))
						{
							this.lstCust.Items.RemoveAt(j);
							break;
						}
					}
				}

			}

		}


		/// <summary>
		/// 选择保留的
		/// </summary>
		private void CheckSelCust()
		{
			// Clears every box on the page, then checks those whose ID is in lstCust, so the boxes
			// reflect the list rather than the posted state.
			for(int i=0;i<this.dgdCust.Items.Count;i++)
			{
				CheckBox aItem = (CheckBox)this.dgdCust.Items[i].Cells[1].FindControl("chkData3");
				aItem.Checked = false;
			}

			for(int i=0;i<this.lstCust.Items.Count;i++)
			{
				for(int j=0;j<this.dgdCust.Items.Count;j++)
				{
					if(int.Parse(this.lstCust.Items[i].Value) == 
						int.Parse(this.dgdCust.Items[j].Cells[0].Text))
					{
						CheckBox aItem = (CheckBox)this.dgdCust.Items[j].Cells[1].FindControl("chkData3");
						aItem.Checked = true;
					}
				}
			}
		}



		/// <summary>
		/// Joins the checked IDs with commas and trims the trailing one. For example, 3 and 11
		/// become "3,11", and an empty list gives "".
		/// </summary>
		private string GetCustIDlst()
		{
			string sReturnLst = "";

			for(int i=0;i<this.lstCust.Items.Count;i++)
			{
				sReturnLst = sReturnLst + this.lstCust.Items[i].Value + ",";
			}


			if(sReturnLst.Length>0)sReturnLst=sReturnLst.Substring(0,sReturnLst.Length-1);

			return sReturnLst;

		}


        /// <summary>
        /// Assigned from session in Page_Load on every request. NewRow is a shared scratch field
        /// reused by each row-building loop.
        /// </summary>
        public DataTable C2O;
        public DataTable C2OO;
        public DataRow  NewRow;
        protected ImageButton ibtZ;
        protected TextBox txtDate;
        protected DataGrid dgdC2O;
        protected DataGrid dgdC2OO;
        protected Label Label2;

	}
}
