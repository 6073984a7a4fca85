/*
 * Serves a customer-address report selection page. On first load it fills the project list for the
 * current company, selects the last project, loads that project's phases and shows the report at
 * once. The query button and the A–Z letter buttons run no query here: each builds an IFRAME in
 * lblAddress whose URL passes the operator, role, project and text filters to RPTCustAddr.aspx.
 * dgdCustSelBind is a separate public entry that stores its filters in text boxes, loads customers
 * through CustomersDB, binds the grid and clamps its paging. CheckSelCust and GetCheckCust keep
 * the grid checkboxes and lstCust in step, matching rows by the integer ID in the grid's first
 * cell.
 */
using System;
using System.Web;
using CALDETEC.Web.Toolkit;
using System.Web.UI.WebControls;
using System.Web.UI;
using CALDETEC.DataAccess;
using CALDETEC.Common;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// RPTAllocateCustSel：统计管理：对点到的客户的选择(空列移动)
	/// </summary>
	public class RPTCustAddrSelCust : PageBase
	{
		#region "定义变量"
        protected Label lblCust1;
        /// <summary>
        /// Set by dgdCustSelBind to the count that CustomersDB reports for the same conditions used
        /// to load the grid rows.
        /// </summary>
        protected Label lblTotalAmount;
        protected Label lblCust2;
        protected Label lblCust3;
        /// <summary>
        /// Set to the number of bound rows, but only when that number is above zero, so an empty
        /// result leaves the previous text in place.
        /// </summary>
        protected Label lblCurAmount;
        protected Label lblCust4;
        protected System.Web.UI.WebControls.TextBox txtsActlst;
        protected System.Web.UI.WebControls.TextBox txtnMarkingActivityID;
        protected System.Web.UI.WebControls.TextBox txtnFinishStatus;
        protected System.Web.UI.WebControls.TextBox txtsGroupSumUP;
        protected System.Web.UI.WebControls.TextBox txtsCustDescription;
        protected System.Web.UI.WebControls.TextBox txtsGroupDescription;
        protected System.Web.UI.WebControls.TextBox txtdtPlanFinishDate;
        protected System.Web.UI.WebControls.TextBox txtdtPlanBeginDate;
        protected System.Web.UI.WebControls.TextBox txtsCurNo;
        protected System.Web.UI.WebControls.TextBox txtReturnType;
        protected System.Web.UI.WebControls.TextBox txtsGroupName;
        protected System.Web.UI.WebControls.TextBox txtsCustlst;
        protected System.Web.UI.WebControls.Label lblCustName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.Label lblSpell;
        protected System.Web.UI.WebControls.TextBox txtSpell;
        protected System.Web.UI.WebControls.Label lblTel;
        protected System.Web.UI.WebControls.TextBox txtTel;
        protected System.Web.UI.WebControls.Label lblIden;
        protected System.Web.UI.WebControls.TextBox txtIdentity;
        protected System.Web.UI.WebControls.Label lblPhase;
        protected System.Web.UI.WebControls.DropDownList ddlPhaseID;
        protected System.Web.UI.WebControls.ImageButton ibtQuery;
        protected System.Web.UI.WebControls.TextBox txtQryType;
        /// <summary>
        /// Spell criterion actually sent to the report: either a copy of txtSpell from the query
        /// button, or "1SS" plus a letter from a letter button.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSpell2;
        /// <summary>
        /// ibtA to ibtZ all share ibtA_Click, which reads the letter from the button ID, so each ID
        /// must keep the form "ibt" followed by one letter.
        /// </summary>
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
        protected System.Web.UI.WebControls.ImageButton ibtZ;
        /// <summary>
        /// Chosen customers: each item's value is the customer ID and its text is the name, both
        /// copied from grid cells 0 and 1. Values must parse as int for the matching loops.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lstCust;
        protected System.Web.UI.WebControls.TextBox txtnCurCustID;
        protected System.Web.UI.WebControls.TextBox txtnPageType;
        protected System.Web.UI.WebControls.TextBox txtnTemplateID;
        protected System.Web.UI.WebControls.TextBox txtnCurUserID;
        protected System.Web.UI.WebControls.TextBox txtnCurCompanyID;
        protected System.Web.UI.WebControls.TextBox txtnCurProjectID;
        protected System.Web.UI.WebControls.TextBox txtnGroupID;
        protected System.Web.UI.WebControls.TextBox txtsName;
        protected System.Web.UI.WebControls.TextBox txtsTelphone;
        protected System.Web.UI.WebControls.TextBox txtsSpell;
        protected System.Web.UI.WebControls.TextBox txtsOperator;
        protected System.Web.UI.WebControls.TextBox txtPhaseName;
        protected System.Web.UI.WebControls.TextBox txtsIdenID;
        /// <summary>
        /// Customer grid. Cell 0 holds the integer ID, cell 1 the name and cell 2 a CheckBox named
        /// chkData1, a layout that CheckSelCust and GetCheckCust depend on.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdO2C;
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected Label Label1;
        /// <summary>
        /// Receives the raw IFRAME markup built by the query handlers; the report page itself loads
        /// inside that frame.
        /// </summary>
        protected Label lblAddress;
        protected System.Web.UI.WebControls.TextBox txtnProjectID;
        #endregion

		#region "Function Web Form Designer generated code"
        #region  Web 窗体设计器生成的代码 

		/// <summary>
		/// Runs only on the first request. ListProject appends items, so calling it again on a
		/// postback would duplicate projects and reset the user's selections.
		/// </summary>
		private void Page_Load(object sender, EventArgs e)
		{
			// 在此处放置使用代码以初始化页面
			if (!Page.IsPostBack)
			{
                if (Request.Params["nCompanyID"] != null)
                    this.txtnCurCompanyID.Text = nGetCompanyID().ToString();
                else
                    this.txtnCurCompanyID.Text = nGetCompanyID().ToString();

                //初始化项目下拉列表
                ListProject(txtnCurCompanyID.Text);
                // Passing null is fine because the handler reads neither argument. This shows the
                // report for the preselected project and all phases as soon as the page opens.
                ibtQuery_Click(null, null);
            }
		
		}

		/// <summary>
		///		需要的设计器支持的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		///</summary>
        protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		/// <summary>
		/// Wires every event. All 26 letter buttons point at the single handler ibtA_Click.
		/// </summary>
		private void InitializeComponent()
		{    
            this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
            this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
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
            this.dgdO2C.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdO2C_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }

		#endregion
		#endregion

        /// <summary>
        /// SQL 字符串值转义（单引号）
        /// </summary>
        private static string sEscapeSql(string sValue)
        {
            // Null passes through unchanged. Otherwise each quote is doubled (O'Neil becomes
            // O''Neil), so the value stays inside the quoted LIKE literal it is placed in.
            if (sValue == null)
                return sValue;
            return sValue.Replace("'", "''");
        }

        /// <summary>
        /// 地址栏参数值编码
        /// </summary>
        private string sUrlParam(string sValue)
        {
            // Null becomes an empty string before encoding with the request's encoding, so an
            // absent filter still produces its key with an empty value, such as "sName=".
            return HttpUtility.UrlEncode(sValue ?? "", Request.ContentEncoding);
        }

        /// <summary>
        /// SQL 数值：不是整数时取 0
        /// </summary>
        private static string sSqlInt(string sValue)
        {
            // TryParse accepts a sign and surrounding whitespace, so " 12 " gives "12". Null,
            // "abc" or out-of-range text give "0", which yields a condition such as "nCompanyID =
            // 0".
            int nValue;
            if (int.TryParse(sValue, out nValue))
                return nValue.ToString();
            return "0";
        }

        /// <summary>
        /// 初始化项目下拉列表
        /// </summary>
        private void ListProject(string sCompanyID)
        {
            //取得销售项目对应的值
            string[] sColNames = new string[2];
            // The left and right arrays are parallel: index i pairs a column name with its
            // operator and value. Company "5", for example, yields nCompanyID paired with " = 5".
            string[] sColNameLeftOprts = new string[1];
            string[] sColNameRightOprts = new string[1];
            sColNames[0] = "nProjectID";
            sColNames[1] = "sProjectName";
            sColNameLeftOprts[0] = "nCompanyID";
            sColNameRightOprts[0] = " = " + sSqlInt(sCompanyID);

            // Traces the column and condition arrays before the query, so the generated criteria
            // can be checked in the debug log.
            Common.Debug.TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "InitProject", sColNames);
            Common.Debug.TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "InitProject", sColNameLeftOprts);
            Common.Debug.TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "InitProject", sColNameRightOprts);

            RealtyProjectsDB realtyProjectsDB = new RealtyProjectsDB();
            Common.Data.RealtyProjectsDetail[] realtyProjectsDetail = realtyProjectsDB.GetRealtyProjectsInfo(sColNames, sColNameLeftOprts, sColNameRightOprts);

            Common.Debug.TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "InitProject", realtyProjectsDetail, typeof(Common.Data.RealtyProjectsDetail));
            // A null or empty result leaves the dropdown with no items, and the guard below then
            // skips phase loading.
            if ((realtyProjectsDetail != null) && (realtyProjectsDetail.Length > 0))
            {
                for (int i = 0; i < realtyProjectsDetail.Length; i++)
                    this.ddlProject.Items.Add(new ListItem(realtyProjectsDetail[i].sProjectName, realtyProjectsDetail[i].nProjectID.ToString()));

            }

            if (ddlProject.Items.Count > 0)
            {
                // The last project is preselected (index 2 when there are three), and its phases
                // load at once, so ddlPhaseID always matches the chosen project.
                this.ddlProject.SelectedIndex = ddlProject.Items.Count - 1;
                if ((ddlProject.Items.Count > 0) && (new CheckData().IfStrToInt(ddlProject.SelectedItem.Value)))
                    ListAllPhaseID(int.Parse(ddlProject.SelectedItem.Value));
                
            }
        }
        /// <summary>
        /// 项目下拉列表：值改变
        /// </summary>
        private void ddlProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads the phases for the new selection. ListAllPhaseID rebinds the whole list, so
            // phases from the previous project do not remain.
            if ((ddlProject.Items.Count > 0) && (new CheckData().IfStrToInt(ddlProject.SelectedItem.Value)))
                ListAllPhaseID(int.Parse(ddlProject.SelectedItem.Value));
        
        
        }
        /// <summary>
        /// 初始化阶段下拉列表
        /// </summary>
        /// <param name="nProjectID"></param>
        private void ListAllPhaseID(int nProjectID) 
        {
            //取得阶段描述
            string[] sColNamesPhase = new string[3];
            string[] sColNameLeftOprtsPhase = new string[1];
            string[] sColNameRightOprtsPhase = new string[1];
            sColNamesPhase[0] = "nOpportunityPhaseID";
            sColNamesPhase[1] = "sPhaseName";
            sColNamesPhase[2] = "dlPhaseRate";
            sColNameLeftOprtsPhase[0] = "nProjectID";
            // nProjectID is already an int, so this condition needs no escaping or parsing.
            sColNameRightOprtsPhase[0] = "=" + nProjectID.ToString();//项目是固定的值

            Common.Debug.TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ListAllPhaseID", sColNamesPhase);
            Common.Debug.TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ListAllPhaseID", sColNameLeftOprtsPhase);
            Common.Debug.TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ListAllPhaseID", sColNameRightOprtsPhase);

            OpportunityPhasesDB opportunityPhasesDB = new OpportunityPhasesDB();
            Common.Data.OpportunityPhasesDetail[] opportunityPhasesDetail = opportunityPhasesDB.GetOpportunityPhasesInfo(sColNamesPhase, sColNameLeftOprtsPhase, sColNameRightOprtsPhase);

            Common.Debug.TraceDebug.nWriteLog(0, "团队:项目间调度:界面层", "ListAllPhaseID", opportunityPhasesDetail, typeof(Common.Data.OpportunityPhasesDetail));
            // Converts the detail array into a DataTable so the dropdown can bind to it.
            System.Data.DataTable dtPhases = ArraryToDataTable.rConvertArraryToDataTable(opportunityPhasesDetail, typeof(Common.Data.OpportunityPhasesDetail));//动态构建一个DataTable

            this.ddlPhaseID.DataSource = dtPhases;
            this.ddlPhaseID.DataBind();

            //基础数据改变，增加全部情形
            this.ddlPhaseID.Items.Insert(0, new ListItem("==选择所有==", "-1"));
            // The "-1" item gives an "all phases" choice, and ibtQuery_Click treats "-1" as no
            // phase filter. Clearing the selection and then setting index 0 makes that item the
            // selection after every rebind.
            this.ddlPhaseID.SelectedIndex = -1;
            this.ddlPhaseID.SelectedIndex = 0;
        }

        /// <summary>
        /// 按首字母查询
        /// </summary>
        private void ibtA_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // With no selected project there is no project ID for the report URL, so nothing is
            // rendered.
            if( (ddlProject.Items.Count == 0) || (ddlProject.SelectedItem == null) )
                return;

            //执行查询
            txtnTemplateID.Text = ""; //执行查询 
            txtnPageType.Text = "0";

            //处理首字母查询
            string spell = ((System.Web.UI.WebControls.ImageButton)sender).ID.ToString();
            // The character at index 3 of the ID is the letter: ibtM gives "M", so txtSpell2
            // becomes "1SSM". The report receives this prefixed value as sSpell.
            txtSpell2.Text = "1SS" + spell.Substring(3, 1);// 查询相关客户的条件。格式：1SS开头的查询

            string sOperatorID = nGetUserID().ToString() ;
            string sName = txtName.Text.Trim();
            string sTelphone = txtTel.Text.Trim();
            string sSpell = txtSpell2.Text.Trim();
            string sIdenID = txtIdentity.Text.Trim();
            // The letter search sends no phase filter, whatever ddlPhaseID shows.
            string sPhaseName = "";
            string sProjectID = ddlProject.SelectedItem.Value;
            string sRoleID = nGetRoleID().ToString();

            // Each parameter is URL-encoded and the whole URL is then HTML-attribute-encoded, so
            // quotes and ampersands in typed filters stay inside the single-quoted src value.
            lblAddress.Text  = "<IFRAME id='Addr' name='CustAddr' align='top'  frameBorder='no' width='100%' scrolling='auto' height='100%' src='" +
                         HttpUtility.HtmlAttributeEncode("../CustomerReport/RPTCustAddr.aspx?nFirstLoad=2&" +
                         "sOperatorID=" + sUrlParam(sOperatorID) + "&sName=" + sUrlParam(sName) + "&sTelphone=" + sUrlParam(sTelphone) + "&sSpell=" + sUrlParam(sSpell) + "&sIdenID=" + sUrlParam(sIdenID) + "&sPhaseName=" +
                         sUrlParam(sPhaseName) + "&sProjectID=" + sUrlParam(sProjectID) + "&sRoleID=" + sUrlParam(sRoleID)) + "'></IFRAME>";
			
        }

        /// <summary>
        /// 执行查询
        /// </summary>
        private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if( (ddlProject.Items.Count == 0) || (ddlProject.SelectedItem == null) )
                return;

            //执行查询
            txtnTemplateID.Text = ""; //执行查询
            txtnPageType.Text = "0";
            // Copies the typed spell so both handlers read the spell criterion from txtSpell2.
            txtSpell2.Text = txtSpell.Text;

            string sOperatorID = nGetUserID().ToString();
            string sName = txtName.Text.Trim();
            string sTelphone = txtTel.Text.Trim();
            string sSpell = txtSpell2.Text.Trim();
            string sIdenID = txtIdentity.Text.Trim();
            string sPhaseName = "";
            string sProjectID = ddlProject.SelectedItem.Value;
            string sRoleID = nGetRoleID().ToString();

            // The "-1" item from ListAllPhaseID means all phases and leaves sPhaseName empty.
            // Otherwise the phase's display text, not its ID, is sent.
            if (ddlPhaseID.SelectedItem.Value == "-1")
            {
            }
            else
                sPhaseName = ddlPhaseID.SelectedItem.Text;

            lblAddress.Text  = "<IFRAME id='Addr' name='CustAddr' align='top'  frameBorder='no' width='100%' scrolling='auto' height='100%' src='" +
                        HttpUtility.HtmlAttributeEncode("../CustomerReport/RPTCustAddr.aspx?nFirstLoad=2&" +
                        "sOperatorID=" + sUrlParam(sOperatorID) + "&sName=" + sUrlParam(sName) + "&sTelphone=" + sUrlParam(sTelphone) + "&sSpell=" + sUrlParam(sSpell) + "&sIdenID=" + sUrlParam(sIdenID) + "&sPhaseName=" +
                        sUrlParam(sPhaseName) + "&sProjectID=" + sUrlParam(sProjectID) + "&sRoleID=" + sUrlParam(sRoleID)) + "'></IFRAME>";

       
        }

        /// <summary>
        /// 客户选择数据列绑定
        /// </summary>
        public void dgdCustSelBind(string sOperatorID,string sName, string sTelphone,string sSpell,string sIdenID,
           string sPhaseName ,string sProjectID )
        {
            // Stores the incoming filters in the page's text boxes so they can be read back on
            // later postbacks.
            txtsOperator.Text = sOperatorID;
            txtsName.Text = sName;
            txtsTelphone.Text =sTelphone;
            txtsSpell.Text =sSpell;
            txtPhaseName.Text =sPhaseName;
            txtsIdenID.Text =sIdenID;
            txtnProjectID.Text = sProjectID;

            System.Data.DataTable dt = new System.Data.DataTable();
            
            // A spell such as "1++K" selects the initial-letter form, which filters sNameSpell by
            // like 'K%'. The length check keeps Substring(3, 1) from failing on "1++" alone.
            if (sSpell.Length > 3 && sSpell.Substring(0,3) == "1++") //一列列表的查询
            {
                string[] sColNames = new string[1];
                string[] sColNameLeftOprts = new string[4];
                string[] sColNameRightOprts = new string[4];
                sColNames[0] = "*";
                sColNameLeftOprts[1] = "sNameSpell";
                sColNameRightOprts[1] = "like '" + sEscapeSql(sSpell.Substring(3, 1)) + "%'";
                sColNameLeftOprts[2] = "nProjectID";
                // Project "-1" widens the filter to any positive project ID; any other value
                // passes through sSqlInt.
                if (sProjectID != "-1")
                    sColNameRightOprts[2] = "=" + sSqlInt(sProjectID);
                else
                    sColNameRightOprts[2] = " > 0";
                sColNameLeftOprts[3] = "nOperatorID";
                sColNameRightOprts[3] = " = " + nGetUserID().ToString();

                // Slot 0 holds the role condition. Slots are filled out of order, but each index
                // pairs with the same index in the right-hand array.
                sColNameLeftOprts[0] = "nRoleID";
                sColNameRightOprts[0] = " = " + nGetRoleID().ToString();
            }
            else//查询页
            {
                string[] sColNames = new string[1];
                string[] sColNameLeftOprts = new string[8];
                string[] sColNameRightOprts = new string[8];
                sColNames[0] = "*";
                sColNameLeftOprts[1] = "sName";
                // Each text filter becomes a contains match, so an empty input gives like '%%'.
                sColNameRightOprts[1] = "like '%" + sEscapeSql(sName) + "%'";
                sColNameLeftOprts[2] = "sTelephone";
                sColNameRightOprts[2] = "like '%" + sEscapeSql(sTelphone) + "%'";
                sColNameLeftOprts[3] = "sNameSpell";
                sColNameRightOprts[3] = "like '%" + sEscapeSql(sSpell) + "%'";
                sColNameLeftOprts[4] = "sOpportunityPhaseName";
                sColNameRightOprts[4] = "like '%" + sEscapeSql(sPhaseName) + "%'";
                sColNameLeftOprts[5] = "sCertificateNo";
                sColNameRightOprts[5] = "like '%" + sEscapeSql(sIdenID) + "%'";
                sColNameLeftOprts[6] = "nProjectID";
                if (sProjectID != "-1")
                    sColNameRightOprts[6] = "=" + sSqlInt(sProjectID);
                else
                    sColNameRightOprts[6] = " > 0";
                sColNameLeftOprts[7] = "nOperatorID";
                sColNameRightOprts[7] = " = " + nGetUserID().ToString();

                sColNameLeftOprts[0] = "nRoleID";
                sColNameRightOprts[0] = " = " + nGetRoleID().ToString();

                Common.Debug.TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "DataRefash", sColNames);
                Common.Debug.TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "DataRefash", sColNameLeftOprts);
                Common.Debug.TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "DataRefash", sColNameRightOprts);
                CustomersDB csDB = new CustomersDB();
                // The count and the rows come from two calls with identical conditions, so
                // lblTotalAmount and the grid reflect the same filters.
                int nAmount = csDB.nGetCustomerNumber(sColNameLeftOprts, sColNameRightOprts);
                lblTotalAmount.Text = nAmount.ToString();
                Common.Data.CustomersDetail[] customersDetail = csDB.GetCustomersInfo(sColNames, sColNameLeftOprts, sColNameRightOprts);
                dt = ArraryToDataTable.rConvertArraryToDataTable(customersDetail, typeof(Common.Data.CustomersDetail));
            }

            //一行数据对应页面上的一行数据
            int nAccount = dt.Rows.Count;

            int nPageAmount;                               //总的分页数
            int nPageSize = dgdO2C.PageSize;                      //每页显示的数据
            // Rounds up: 25 rows with page size 10 give 25/10 = 2, plus 1, so 3 pages. Zero rows
            // give 0 pages.
            if (nAccount % nPageSize == 0)
                nPageAmount = nAccount / nPageSize;
            else
                nPageAmount = nAccount / nPageSize + 1;

            // If the current page no longer exists, paging restarts at page 0. Examples are page
            // index 3 when only 3 pages remain, or any index when there are 0 rows.
            if ((nPageAmount <= dgdO2C.CurrentPageIndex) || (dgdO2C.CurrentPageIndex < 0))//查询数据比实际少时
                dgdO2C.CurrentPageIndex = 0;
            // The current page holds nAccount minus the rows on earlier pages. With 25 rows on
            // page 2 of size 10, 5 rows remain, so a selected index of 7 resets to 0, as does -1.
            if ((dgdO2C.SelectedIndex == -1) || (dgdO2C.SelectedIndex >= nAccount - dgdO2C.CurrentPageIndex * dgdO2C.PageSize))
                dgdO2C.SelectedIndex = 0;

            this.dgdO2C.DataSource = dt;
            this.dgdO2C.DataBind();
            // Resets the current customer ID to 0 after each rebind.
            txtnCurCustID.Text = "0";
            if (nAccount > 0)
                lblCurAmount.Text = nAccount.ToString();
        }

        /// <summary>
        /// 勾选已选客户
        /// </summary>
        private void CheckSelCust()
        {
            // First unchecks every row, so rows that are no longer in lstCust do not stay checked
            // from earlier state.
            for (int i = 0; i < dgdO2C.Items.Count; i++)
            {
                ((CheckBox)dgdO2C.Items[i].Cells[2].FindControl("chkData1")).Checked = false;
            }

            for (int i = 0; i < this.lstCust.Items.Count; i++)
            {
                for (int j = 0; j < dgdO2C.Items.Count; j++)
                {
                    // Compares as integers, so both the cell and the list values must parse as int
                    // or int.Parse throws. Each list entry is checked against every row on the
                    // page.
                    if (int.Parse(lstCust.Items[i].Value) == int.Parse(dgdO2C.Items[j].Cells[0].Text))
                    {
                        ((CheckBox)dgdO2C.Items[j].Cells[2].FindControl("chkData1")).Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// 获取检查的客户
        /// </summary>
        private void GetCheckCust()
        {
            // Mirrors this page's checkboxes into lstCust: checked rows are added once and
            // unchecked rows are removed. Entries for customers not shown on this page are left as
            // they are.
            for (int i = 0; i < this.dgdO2C.Items.Count; i++)
            {
                if (((CheckBox)dgdO2C.Items[i].Cells[2].FindControl("chkData1")).Checked)
                {
                    //判断是否已经加入到列表中
                    bool blFinded = false;
                    for (int j = 0; j < this.lstCust.Items.Count; j++)
                    {
                        // The duplicate check stops at the first match, so an ID that is already
                        // in the list is never added again.
                        if (int.Parse(lstCust.Items[j].Value) == int.Parse(dgdO2C.Items[i].Cells[0].Text))
                        {
                            blFinded = true;
                            break;
                        }
                    }
                    if (!blFinded)
                        this.lstCust.Items.Add(new ListItem(dgdO2C.Items[i].Cells[1].Text, dgdO2C.Items[i].Cells[0].Text));   
                    
                }
                else//清除当前记录
                {
                    for (int j = 0; j < this.lstCust.Items.Count; j++)
                    {
                        if (int.Parse(lstCust.Items[j].Value) == int.Parse(dgdO2C.Items[i].Cells[0].Text))
                        {
                            // Removing only the first match is enough, because the add branch
                            // never creates duplicates.
                            lstCust.Items.RemoveAt(j);//时时更新，不然如不选择“加入到已选客户”就导航其效果不实时
                            break;
                        }
                    }
                }
            }
        }

        private void dgdO2C_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {

        } 
	}
}
