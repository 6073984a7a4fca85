/*
 * Lets a user pick customers of one project and assign them to other projects of the same company.
 * On first load, Page_Load reads the query string into state text boxes, fills the project
 * drop-down and the project grid, and binds the customer grid. The customer IDs ticked across grid
 * pages are kept in lstCust: GetCheckCustID copies ticks into it before a page change or save, and
 * CheckSelCust puts them back after a rebind. ibtUpdate opens an edit mode with project checkboxes
 * enabled. ibtSave joins the chosen customers and target projects into comma lists and passes them
 * to CustomerMng, and ibtCancel leaves edit mode without saving.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;
namespace CALDETEC.Web.SaleTeam
{
	/// <summary>
	/// STProjectCooperation 的摘要说明。
	/// </summary>
	public class STProjectCooperation : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.DropDownList ddlPhase;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtTel;
		protected System.Web.UI.WebControls.TextBox txtOperator;
		/// <summary>
		/// Holds the project ID used by the template query in dgdCustBind, taken from the query
		/// string or from nGetProjectID on first load.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurProject;
		/// <summary>
		/// Holds the company whose projects fill dgdProject and, by default, ddlProject.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurCompany;
		protected System.Web.UI.WebControls.DataGrid dgdProject;
		protected System.Web.UI.WebControls.DataGrid dgdCust;
		protected System.Web.UI.WebControls.DataGrid dgdC2O;
		/// <summary>
		/// Set only when the page is opened with an nTemplateID parameter, and read only while
		/// txtnPageType is "1".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnTemplateID;
		/// <summary>
		/// "1" makes dgdCustBind use the template customer query, and ibtSearch sets it to "0" to
		/// switch to the filtered query. It keeps its value across postbacks as page state.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnPageType;
		protected System.Web.UI.WebControls.ImageButton ibtCustQry;
		protected System.Web.UI.WebControls.ImageButton ibtUpdate;
		/// <summary>
		/// Accumulates the IDs of ticked customers across all pages of dgdCust, one item per ID, so
		/// a selection survives paging.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lstCust;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;

		/// <summary>
		/// Runs its setup only on the first request, and later postbacks rely on control state and
		/// the event handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // 1 lists all the company's projects in ddlProject, and 2 lists only the project
                // named in the query string.
                int nTemp = 1;
                if (Request.Params["nTemplateID"] != null)
                {
                    txtnTemplateID.Text = Request.Params["nTemplateID"].ToString();
                    txtnPageType.Text = "1";
                }
                // A company ID from the query string is used only if it parses as an integer,
                // otherwise the current user's company is used.
                if (Request.Params["nCompanyID"] != null && (new CheckData()).IfStrToInt(Request.Params["nCompanyID"].ToString()))
                    txtnCurCompany.Text = Request.Params["nCompanyID"].ToString();
                else
                    txtnCurCompany.Text = nGetCompanyID().ToString();

                if (Request.Params["nProjectID"] != null && (new CheckData()).IfStrToInt(Request.Params["nProjectID"].ToString()))
                {
                    txtnCurProject.Text = Request.Params["nProjectID"].ToString();
                    nTemp = 2;
                }
                else
                    txtnCurProject.Text = nGetProjectID().ToString();

                // With nTemp 1 and company 5, ListProject filters nCompanyID = 5. With nTemp 2 and
                // project 7, it filters nProjectID = 7.
                if (nTemp == 1)
                ListProject(1, txtnCurCompany.Text); 
                else
                    ListProject(2, txtnCurProject.Text); 

                // dgdProject always lists every project of the company, whatever ddlProject shows,
                // because these are the candidate target projects.
                InitProject(txtnCurCompany.Text);
                if (ddlProject.SelectedItem == null)
                    return;

                if (!(new CheckData()).IfStrToInt(ddlProject.SelectedItem.Value))
                    return;
                int nProjectID = int.Parse(ddlProject.SelectedItem.Value);

                // Disables the checkbox of the project being viewed, so customers cannot be
                // assigned to the project they already belong to.
                for (int i = 0; i < dgdProject.Items.Count; i++)
                {
                    if (nProjectID == int.Parse(dgdProject.Items[i].Cells[0].Text))
                        ((CheckBox)dgdProject.Items[i].Cells[1].FindControl("chkData1")).Enabled = false;
                    else
                        ((CheckBox)dgdProject.Items[i].Cells[1].FindControl("chkData1")).Enabled = true;
                }
                // The filters are empty, so only the project, the phase selection, an available
                // status above 0 and the user and role limit the rows.
                if (ddlProject.Items.Count > 0 && (new CheckData()).IfStrToInt(ddlProject.SelectedItem.Value))
                    dgdCustBind(ddlProject.SelectedItem.Value, "", "", "", "");

                // Restores ticks from lstCust, which is empty on first load, so every checkbox
                // ends up cleared.
                CheckSelCust();
                

            }
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the handlers, including Page_Load,
			// are attached before the Init and Load events fire. CALDETEC_PageInit then runs after
			// the base initialisation.
			base.OnInit(e);
            CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
            this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
            this.ibtCustQry.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustQry_Click);
            this.dgdCust.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCust_PageIndexChanged);
            this.dgdCust.SelectedIndexChanged += new System.EventHandler(this.dgdCust_SelectedIndexChanged);
            this.ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
            this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
            this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion


        /// <summary>
        /// Fills ddlProject with project IDs and names, filtered either by company or by a single
        /// project ID.
        /// </summary>
        private void ListProject(int nType,string sCompanyIDOrProjectID)
        {
         
            string[] sFields = new string[2];
            // Despite its name, this array carries the filter column, and it pairs by index with
            // sConditions, which holds the comparison text.
            string[] sTables = new string[1];
            string[] sConditions = new string[1];
            sFields[0] = "nProjectID";
            sFields[1] = "sProjectName";
            if (nType == 1)
                sTables[0] = "nCompanyID";
            else
                sTables[0] = "nProjectID";
            // The ID is concatenated into the condition text as given. Page_Load only passes
            // values that passed IfStrToInt or came from nGetCompanyID/nGetProjectID.
            sConditions[0] = " = " + sCompanyIDOrProjectID;
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "InitProject", sFields);
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "InitProject", sTables);
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "InitProject", sConditions);
            RealtyProjectsDB myRealtyProjectsDB = new RealtyProjectsDB();
            RealtyProjectsDetail[] myRealtyProjectsDetails = myRealtyProjectsDB.GetRealtyProjectsInfo(sFields, sTables, sConditions);
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "InitProject", myRealtyProjectsDetails, typeof(RealtyProjectsDetail));

            // The returned detail objects are turned into a DataTable so the list controls can
            // bind to them.
            DataTable dt = (DataTable)ArraryToDataTable.rConvertArraryToDataTable(myRealtyProjectsDetails,typeof(RealtyProjectsDetail));

            ddlProject.DataSource = dt;
            ddlProject.DataBind();

        }                     
        /// <summary>
        /// Fills dgdProject with every project of the company. Column 0 holds the project ID, and
        /// column 1 holds the chkData1 checkbox that other methods find by ID.
        /// </summary>
        private void InitProject(string sCompanyID)
        {
            string[] sFields = new string[2];
            string[] sTables = new string[1];
            string[] sConditions = new string[1];
            sFields[0] = "nProjectID";
            sFields[1] = "sProjectName";
            sTables[0] = "nCompanyID";            
            sConditions[0] = " = " + sCompanyID;
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "InitProject", sFields);
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "InitProject", sTables);
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "InitProject", sConditions);
            RealtyProjectsDB myRealtyProjectsDB = new RealtyProjectsDB();
            RealtyProjectsDetail[] myRealtyProjectsDetails = myRealtyProjectsDB.GetRealtyProjectsInfo(sFields, sTables, sConditions);
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "InitProject", myRealtyProjectsDetails, typeof(RealtyProjectsDetail));

            DataTable dt = (DataTable)ArraryToDataTable.rConvertArraryToDataTable(myRealtyProjectsDetails,typeof(RealtyProjectsDetail));


            dgdProject.DataSource = dt;
            dgdProject.DataBind();

        }

        /// <summary>
        /// Binds dgdCust with either the template query or the filtered customer query. It returns
        /// 0 when customers were found and -1 when none were, and when there are rows it also shows
        /// the operators of the first row.
        /// </summary>
        private int dgdCustBind(string sProjectID,string sCustName,string sTel,string sOperatorName,string sPhase)
        {
           // '函数功能 绑定dgd数据            
           int nReturnValue=-1;
            DataTable dt = new DataTable();
            CustomersDetail[] myLstCustomersDetail;     
            CustomersDB myDB = new CustomersDB();
            
            if (txtnPageType.Text == "1")
            {
                // Template mode uses the stored project and template IDs plus the current user and
                // role, and ignores the method's filter arguments.
                myLstCustomersDetail = myDB.rFindQueryTemplateCustomer(int.Parse(txtnCurProject.Text), int.Parse(txtnTemplateID.Text), int.Parse(nGetUserID().ToString()), int.Parse(nGetRoleID().ToString()));
                dt = (DataTable)ArraryToDataTable.rConvertArraryToDataTable(myLstCustomersDetail, typeof(CustomersDetail));                		
            }
            else
            {
                
                 string[] myDataFields = new string[] {  "nCustomerID" 
                                                            ,"sName"              
                                                            ,"sFirstTelephone"
                                                            ,"sOperatorName"
                                                            ,"sRegisteredAddress"};
                 // Pairs by index with myComparaSigns, so both arrays must keep the same length
                 // and order.
                 string[] myConditionFields = new string[] {"nProjectID" 
                                                            ,"sName"
                                                            ,"sFirstTelephone"
                                                            ,"sOperatorName"
                                                            ,"nOpportunityPhaseID"
                                                            ,"nAvailableStatus"
                                                            ,"nOperatorID"
                                                            ,"nRoleID"};
                // Each entry is the comparison text for the matching condition field. Quotes in
                // typed text are doubled inside the like patterns, and an empty filter gives like
                // '%%'. The phase filter is read from ddlPhase itself, where "-1" becomes ">= 0"
                // and any other value becomes an exact match.
                string[] myComparaSigns = new string[] { "="+sProjectID
                                                             ," like '%"+(sCustName == null ? "" : sCustName.Replace("'", "''"))+"%'"
                                                             ," like '%"+(sTel == null ? "" : sTel.Replace("'", "''"))+"%'"
                                                             ," like '%"+(sOperatorName == null ? "" : sOperatorName.Replace("'", "''")) +"%'"
                                                             ,ddlPhase.SelectedItem.Value == "-1"?  " >= 0 " :" = "+int.Parse(ddlPhase.SelectedItem.Value).ToString()
                                                             ," > 0"
                                                             ," = "+nGetUserID().ToString()
                                                             ," = "+nGetRoleID().ToString()};
                 TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "dgdCustBind", myDataFields);
                 TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "dgdCustBind", myConditionFields);
                 TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "dgdCustBind", myComparaSigns);
                 myLstCustomersDetail = myDB.GetCustomersInfo(myDataFields, myConditionFields, myComparaSigns);
                 TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "dgdCustBind", myLstCustomersDetail, typeof(CustomersDetail));

                 //绑定客户信息DataTable
                 dt = (DataTable)ArraryToDataTable.rConvertArraryToDataTable(myLstCustomersDetail,typeof(CustomersDetail));               
            }
            
            // Rounds the page count up. For example, 25 rows at a page size of 10 give 25 % 10 =
            // 5, so 2 + 1 = 3 pages, while 20 rows give exactly 2.
            int intCount = dt.Rows.Count;
            int intPageCount;
            int intPageSize = dgdCust.PageSize;
            if (intCount % intPageSize == 0)
                intPageCount = intCount / intPageSize;
            else
                intPageCount = (intCount / intPageSize) + 1;

            //数据变化使当前页大于总共页数，则将当前页设置等于总共页
            if (intPageCount <= dgdCust.CurrentPageIndex || dgdCust.CurrentPageIndex < 0)
                dgdCust.CurrentPageIndex = 0;
            //没有数据时和当前选中行不在设置页范围内，则将当前选中行设置为0行
            if (dgdCust.SelectedIndex < 0 || dgdCust.SelectedIndex >= (intCount - dgdCust.CurrentPageIndex * dgdCust.PageSize))
                dgdCust.SelectedIndex = 0;

            // The selected row is always set to the first row before binding, so the operator grid
            // below shows the first customer on the page.
            dgdCust.SelectedIndex = 0;
            dgdCust.DataSource = dt;
            dgdCust.DataBind();
            

            

            // dgdCust.SelectedItem is only read when the query returned rows, so an empty result
            // leaves dgdC2O as it was.
            if (myLstCustomersDetail != null && myLstCustomersDetail.Length > 0)
            {
                if ((new CheckData()).IfStrToInt(dgdCust.SelectedItem.Cells[0].Text))
                    GetCustOperator(dgdCust.SelectedItem.Cells[0].Text);
                nReturnValue = 0;
            }

            return nReturnValue;
        }


        /// <summary>
        /// Switches out of template mode and reruns the customer query with the typed name,
        /// telephone and operator filters.
        /// </summary>
        private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (ddlProject.Items.Count > 0 && (new CheckData()).IfStrToInt(ddlProject.SelectedItem.Value))
            {
                txtnPageType.Text = "0";
                if (int.Parse(ddlPhase.SelectedItem.Value)== -1)               
                    dgdCustBind(ddlProject.SelectedItem.Value, txtName.Text, txtTel.Text, txtOperator.Text,"");                
                else
                    dgdCustBind(ddlProject.SelectedItem.Value, txtName.Text, txtTel.Text, txtOperator.Text, ddlPhase.SelectedItem.Text);
            }

            
        }

        /// <summary>
        /// Fills ddlPhase with the opportunity phases of the project, then adds a "select all"
        /// entry with value "-1" at the top and selects it.
        /// </summary>
        private void ListAllPhaseID(int nProjectID)
        {

            string[] saFields;            	
            string[] saTables;			
            string[] saConditions;			
            saFields = new string[]{"nOpportunityPhaseID","sPhaseName","dlPhaseRate"};			
            saTables = new string[]{"nProjectID"};			
            saConditions = new string[]{"="+nProjectID.ToString()};
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ListAllPhaseID", saFields);
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ListAllPhaseID", saTables);
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ListAllPhaseID", saConditions);
			OpportunityPhasesDB myOpportunityPhasesDB = new OpportunityPhasesDB();
            OpportunityPhasesDetail[] myOpportunityPhasesDetails = myOpportunityPhasesDB.GetOpportunityPhasesInfo(saFields, saTables, saConditions);
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ListAllPhaseID", myOpportunityPhasesDetails, typeof(OpportunityPhasesDetail));
            DataTable dt = (DataTable)ArraryToDataTable.rConvertArraryToDataTable(myOpportunityPhasesDetails, typeof(OpportunityPhasesDetail));
            ddlPhase.DataSource = dt;
            ddlPhase.DataBind();
            // The "-1" value is what dgdCustBind and the paging handler treat as no phase filter.
            ddlPhase.Items.Insert(0, (new ListItem("==选择所有==", "-1")));
            ddlPhase.SelectedIndex = -1;

            ddlPhase.SelectedIndex = 0;

        }

        /// <summary>
        /// Reloads the phase list whenever another project is chosen, which resets the phase filter
        /// to "select all".
        /// </summary>
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ddlProject.Items.Count > 0 && (new CheckData()).IfStrToInt(ddlProject.SelectedItem.Value))
            {
                ListAllPhaseID(int.Parse(ddlProject.SelectedItem.Value));
            }
        }

        /// <summary>
        /// Shows the operators linked to the customer whose row the user selected, using the ID in
        /// column 0.
        /// </summary>
        private void dgdCust_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if ((new CheckData()).IfStrToInt(dgdCust.SelectedItem.Cells[0].Text))
                GetCustOperator(dgdCust.SelectedItem.Cells[0].Text);
        }
        
        /// <summary>
        /// Binds dgdC2O with the operator, hold status and status name of each operator linked to
        /// this customer in the project selected in ddlProject.
        /// </summary>
        private void GetCustOperator(string sCustomerID)
        {

            string[] saFields;            	
            string[] saTables;			
            string[] saConditions;
            saFields = new string[]{"nOperatorID","sOperatorName","nHoldStatusID","sHoldStatusName"};			
            saTables = new string[]{"nProjectID","nCustomerID"};			
            // Both IDs go through int.Parse before being put into the condition, so a non-numeric
            // value throws rather than reaching the query.
            saConditions = new string[]{"="+int.Parse(ddlProject.SelectedItem.Value).ToString(),"="+int.Parse(sCustomerID).ToString()};
            TraceDebug.nWriteLog(0, "团队:客户调度:界面层", "GetCustOperator", saFields);
            TraceDebug.nWriteLog(0, "团队:客户调度:界面层", "GetCustOperator", saTables);
            TraceDebug.nWriteLog(0, "团队:客户调度:界面层", "GetCustOperator", saConditions);
			Operator2CustomerDB myOperator2CustomerDB = new Operator2CustomerDB();
			Operator2CustomerDetail[] myOperator2CustomerDetails = myOperator2CustomerDB.GetOperator2CustomerInfo(saFields, saTables, saConditions);
            TraceDebug.nWriteLog(0, "团队:客户调度:界面层", "GetCustOperator", myOperator2CustomerDetails, typeof(Operator2CustomerDetail));

            DataTable dt = (DataTable)ArraryToDataTable.rConvertArraryToDataTable(myOperator2CustomerDetails, typeof(Operator2CustomerDetail));
            // Clears any previous selection in the operator grid before it is rebound for a
            // different customer.
            dgdC2O.SelectedIndex = -1;
            dgdC2O.DataSource = dt;
            dgdC2O.DataBind();
        }

    

        /// <summary>
        /// Before the grid moves to another page, it saves the ticks on the current page into
        /// lstCust. After rebinding, it ticks the rows whose IDs are in lstCust.
        /// </summary>
        private void dgdCust_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            GetCheckCustID();
            dgdCust.CurrentPageIndex = e.NewPageIndex;
            if (ddlProject.Items.Count > 0 && (new CheckData()).IfStrToInt(ddlProject.SelectedItem.Value))
                if (int.Parse(ddlPhase.SelectedItem.Value) == -1)
                    dgdCustBind(ddlProject.SelectedItem.Value, txtName.Text, txtTel.Text, txtOperator.Text, "");
                else
                    dgdCustBind(ddlProject.SelectedItem.Value, txtName.Text, txtTel.Text, txtOperator.Text, ddlPhase.SelectedItem.Text);
            CheckSelCust();


        }

        /// <summary>
        /// Saves the assignment of the customers in lstCust to the ticked projects in dgdProject.
        /// It returns without action when there is no valid project, no customer or no target
        /// project.
        /// </summary>
        private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Ticks on the current page are merged first, so lstCust also holds customers chosen
            // on the page shown at save time.
            GetCheckCustID();


            //保存
            if (ddlProject.Items.Count == 0 || !(new CheckData()).IfStrToInt(ddlProject.SelectedItem.Value))
                return;


            // Builds a comma list such as "12,15,20" with no leading or trailing comma.
            string sCustIDStr = "";
            for (int nIndex = 0; nIndex < lstCust.Items.Count; nIndex++)
            {
                    if (sCustIDStr == "")
                        sCustIDStr += lstCust.Items[nIndex].Value;
                    else
                        sCustIDStr = sCustIDStr + "," + lstCust.Items[nIndex].Value;
            }

            if (sCustIDStr == "")
                return;

            string sProjectIDStr = "";
            // Collects the IDs from column 0 of each ticked row. The checkbox of the current
            // project is disabled, so normally it is not included.
            for (int nIndex = 0; nIndex < dgdProject.Items.Count; nIndex++)
            {
                if (((CheckBox)dgdProject.Items[nIndex].Cells[1].FindControl("chkData1")).Checked)
                    if (sProjectIDStr == "")
                        sProjectIDStr += dgdProject.Items[nIndex].Cells[0].Text;
                    else
                        sProjectIDStr = sProjectIDStr + "," + dgdProject.Items[nIndex].Cells[0].Text;
            }
            if (sProjectIDStr == "")
                return; 

            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ibtSave_Click", ddlProject.SelectedItem.Value);
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ibtSave_Click", sCustIDStr);
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ibtSave_Click", sProjectIDStr);
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ibtSave_Click", nGetUserID().ToString());
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ibtSave_Click", "12");            
            TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ibtSave_Click", "");            


            OperatorDetail myOperatorDetail = GetOperatorDetail();
            CustomerMng myMng = new CustomerMng();            
            // Passes the source project, both ID lists, the current user ID, the constant 12, an
            // empty string and the operator details. A nonzero return is treated as an error code.
            int nReturnValue =  myMng.nCustomerAttemperBetweenProject(int.Parse(ddlProject.SelectedItem.Value)            
                                                                                            ,sCustIDStr
                                                                                            ,sProjectIDStr                                                                                            
                                                                                            ,int.Parse(nGetUserID().ToString())
                                                                                            ,12                                                                                            
                                                                                            ,""
                                                                                            ,myOperatorDetail);


             TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ibtSave_Click", "Return:" + nReturnValue.ToString());

            if (nReturnValue != 0)
            {
                
                // The error number is turned into text by CheckData.nErrorNoToErrorString and
                // written into the response as a script alert.
                string strRet = "<script language= javascript>alert('操作数据库错误：" + CheckData.nErrorNoToErrorString(nReturnValue) + "');</script>";
                Response.Write(strRet);
            }
            

            // The page leaves edit mode whether or not the save succeeded. Checkboxes are cleared,
            // but lstCust keeps its IDs.
            UnCheckData();

            ibtSave.Visible = false;
            ibtCancel.Visible = false;
            ibtUpdate.Visible = true;

            for (int nIndex = 0; nIndex < dgdProject.Items.Count; nIndex++)
            {
                ((CheckBox)dgdProject.Items[nIndex].Cells[1].FindControl("chkData1")).Enabled = false;                
            }            

            


        }	

        /// <summary>
        /// Leaves edit mode without saving, by clearing every tick and disabling all project
        /// checkboxes.
        /// </summary>
        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            UnCheckData();

            ibtSave.Visible = false;
            ibtCancel.Visible = false;
            ibtUpdate.Visible  = true;

            for (int nIndex=0; nIndex < dgdProject.Items.Count; nIndex++)
            {
                ((CheckBox)dgdProject.Items[nIndex].Cells[1].FindControl("chkData1")).Enabled = false;
           }
        }

        /// <summary>
        /// Clears the checkboxes in both grids. Only the visible rows of dgdCust are affected, and
        /// lstCust is left unchanged.
        /// </summary>
        private void UnCheckData()
        {            
            for (int nIndex = 0; nIndex < dgdProject.Items.Count; nIndex++)
            {
                ((CheckBox)dgdProject.Items[nIndex].Cells[1].FindControl("chkData1")).Checked = false;
            }
            for (int nIndex = 0; nIndex < dgdCust.Items.Count; nIndex++)
            {
                ((CheckBox)dgdCust.Items[nIndex].Cells[1].FindControl("chkData2")).Checked = false;
            }
        }

        private void ibtCustQry_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {            
            // Sends the user to the shared customer query page, with a return address that points
            // back to this page.
            Response.Redirect("../PublicPage/CustomerQuery.aspx?ReturnUrl=../SaleTeam/STProjectCooperation.aspx&sPageCode=STProjectCooperation");
        }

        /// <summary>
        /// Enters edit mode by showing Save and Cancel, hiding Update, and enabling every project
        /// checkbox except the one for the project in ddlProject.
        /// </summary>
        private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            ibtSave.Visible = true;
            ibtCancel.Visible = true;
            ibtUpdate.Visible = false;

            if (ddlProject.SelectedItem == null)
                return;

            if (!(new CheckData()).IfStrToInt(ddlProject.SelectedItem.Value))
                return;
            int nProjectID = int.Parse(ddlProject.SelectedItem.Value);

            for (int nIndex = 0; nIndex < dgdProject.Items.Count; nIndex++)
            {
                if (nProjectID == int.Parse(dgdProject.Items[nIndex].Cells[0].Text))
                    ((CheckBox)dgdProject.Items[nIndex].Cells[1].FindControl("chkData1")).Enabled = false;
                else
                    ((CheckBox)dgdProject.Items[nIndex].Cells[1].FindControl("chkData1")).Enabled = true;
            }
        }

        /// <summary>
        /// Reconciles lstCust with the rows shown in dgdCust. A ticked row adds its ID if it is not
        /// yet there, and an unticked row removes its ID, so rows on other pages stay untouched.
        /// </summary>
        private void GetCheckCustID()
        {           
            bool blHaveItem = false;
            for (int nIndex = 0; nIndex < dgdCust.Items.Count; nIndex++)
            {

                if (((CheckBox)dgdCust.Items[nIndex].Cells[1].FindControl("chkData2")).Checked)
                {
                    // Reset for each ticked row, because the flag only records whether this row's
                    // ID was already found in lstCust.
                    blHaveItem = false;
                    for (int i = 0; i < lstCust.Items.Count; i++)
                    {
                        // Compares the IDs as integers, so " 5" and "5" match, but a non-numeric
                        // value in either place throws.
                        if (int.Parse(lstCust.Items[i].Value) == int.Parse(dgdCust.Items[nIndex].Cells[0].Text))
                        {
                            blHaveItem = true;
                            break;
                        }


                    }
                    if (blHaveItem == false)
                        lstCust.Items.Add(dgdCust.Items[nIndex].Cells[0].Text);
                }
                else
                {
                    for (int i = 0; i < lstCust.Items.Count; i++)
                    {
                        if (int.Parse(lstCust.Items[i].Value) == int.Parse(dgdCust.Items[nIndex].Cells[0].Text))
                        {
                            lstCust.Items.RemoveAt(i);
                            break;
                        }


                    }
                    
                }

                 
            }
        }

        /// <summary>
        /// Refreshes the visible checkboxes from lstCust. It clears them all first, then ticks each
        /// row whose ID appears in lstCust, so it must run after the grid has been rebound.
        /// </summary>
        private void CheckSelCust()
        {
            for (int i = 0; i < dgdCust.Items.Count; i++)
            {
                ((CheckBox)dgdCust.Items[i].Cells[1].FindControl("chkData2")).Checked = false;
                    
            }

            for (int j = 0; j < lstCust.Items.Count; j++)                
            {
                    for (int i = 0; i < dgdCust.Items.Count; i++)
                    {
                        if (int.Parse(lstCust.Items[j].Value) == int.Parse(dgdCust.Items[i].Cells[0].Text))
                            ((CheckBox)dgdCust.Items[i].Cells[1].FindControl("chkData2")).Checked = true;
                    }
                
            }

        }

        /// <summary>
        /// Joins the values in lstCust with commas. For example, items 3 and 8 give "3,8," and then
        /// "3,8" once the trailing comma is cut off. An empty list returns "".
        /// </summary>
        private string GetCustIDlst()
        {
            string sIDlst = "";
            for (int i = 0; i < lstCust.Items.Count; i++)
            {
                sIDlst = sIDlst + lstCust.Items[i].Value + ",";
            }
            if (sIDlst.Length > 0)
                sIDlst = sIDlst.Substring(0, sIDlst.Length - 1);
            return sIDlst;
        }

		
	}
}
