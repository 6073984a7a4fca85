/*
 * Lets the user search their customers, page through the results in a grid and pick the customers
 * to send a message to. The search runs one of three ways. A saved query template is used when
 * txtnPageType is "1". A first-letter search runs from the A–Z buttons. Otherwise a general search
 * matches name, mobile, spelling and certificate number. Hidden text boxes carry the IDs, the
 * search criteria and the current detail tab between postbacks, and lstCust keeps ticked customers
 * as the grid is paged, synced by GetCheckCustID before a rebind and shown again by CheckSelCust
 * after it. Confirming writes the comma-joined IDs into a per-user XML file and sends the parent
 * window to SendMessageMain.aspx; cancelling goes there without writing.
 */
using System;
using System.Xml;
using System.Data;
using System.Web.UI.WebControls;
using CALDETEC.Common;
using CALDETEC.Common.Componant;
namespace CALDETEC.Web.MessageManage
{
	/// <summary>
	/// SendMessageS2C 的摘要说明。
	/// </summary>
	public class SendMessageS2C : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtCancelCustSel;
		protected System.Web.UI.WebControls.ImageButton ibtComfirmCustSel;
		/// <summary>
		/// Receives raw IFRAME markup from ReturnURL1, so the detail page for the selected customer
		/// is embedded through this label's text.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblListFrame;
		protected System.Web.UI.WebControls.ImageButton ImageButton4;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpportunityInfo;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerQuestionnaire;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerPurchase;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerCognition;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerProfession;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerFamily;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerAction;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerEvent;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerConnection;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerData;
		/// <summary>
		/// Result grid: cell 0 of each row holds the customer ID, cell 1 the name, and a CheckBox
		/// with ID chkData1 marks the row as chosen.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdO2C;
		protected System.Web.UI.WebControls.TextBox txtsIdenID;
		protected System.Web.UI.WebControls.TextBox txtPhaseName;
		protected System.Web.UI.WebControls.TextBox txtsOperator;
		protected System.Web.UI.WebControls.TextBox txtsSpell;
		protected System.Web.UI.WebControls.TextBox txtsTelphone;
		protected System.Web.UI.WebControls.TextBox txtsName;
		/// <summary>
		/// Project, company and user IDs are filled once on the first request and then read back
		/// from view state on every postback.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCurCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnCurUserID;
		/// <summary>
		/// Template ID for the template search; it is parsed with int.Parse whenever txtnPageType
		/// is "1", so it must hold a number in that mode.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnTemplateID;
		/// <summary>
		/// "1" selects the template branch of dgdCustSelBind; the query and letter buttons set it
		/// to "0".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnPageType;
		/// <summary>
		/// ID of the customer shown in the detail frame, or "0" when the grid is empty or the
		/// selected ID cell is blank.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurCustID;
		/// <summary>
		/// Collects chosen customer IDs across grid pages; item values are compared with int.Parse,
		/// so each must be numeric.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lstCust;
		/// <summary>
		/// All twenty-six letter buttons share ibtA_Click, which reads the letter from the fourth
		/// character of the button ID.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton ibtZ;
		protected System.Web.UI.WebControls.ImageButton ibtY;
		protected System.Web.UI.WebControls.ImageButton ibtX;
		protected System.Web.UI.WebControls.ImageButton ibtW;
		protected System.Web.UI.WebControls.ImageButton ibtV;
		protected System.Web.UI.WebControls.ImageButton ibtU;
		protected System.Web.UI.WebControls.ImageButton ibtT;
		protected System.Web.UI.WebControls.ImageButton ibtS;
		protected System.Web.UI.WebControls.ImageButton ibtR;
		protected System.Web.UI.WebControls.ImageButton ibtQ;
		protected System.Web.UI.WebControls.ImageButton ibtP;
		protected System.Web.UI.WebControls.ImageButton ibtO;
		protected System.Web.UI.WebControls.ImageButton ibtN;
		protected System.Web.UI.WebControls.ImageButton ibtM;
		protected System.Web.UI.WebControls.ImageButton ibtL;
		protected System.Web.UI.WebControls.ImageButton ibtK;
		protected System.Web.UI.WebControls.ImageButton ibtJ;
		protected System.Web.UI.WebControls.ImageButton ibtI;
		protected System.Web.UI.WebControls.ImageButton ibtH;
		protected System.Web.UI.WebControls.ImageButton ibtG;
		protected System.Web.UI.WebControls.ImageButton ibtF;
		protected System.Web.UI.WebControls.ImageButton ibtE;
		protected System.Web.UI.WebControls.ImageButton ibtD;
		protected System.Web.UI.WebControls.ImageButton ibtC;
		protected System.Web.UI.WebControls.ImageButton ibtB;
		protected System.Web.UI.WebControls.ImageButton ibtA;
		/// <summary>
		/// Holds the spelling filter last used, either the typed text or "1++" plus a letter, so
		/// paging repeats the same search.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSpell2;
		protected System.Web.UI.WebControls.TextBox txtQryType;
		protected System.Web.UI.WebControls.HyperLink hlkCustQry;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		protected System.Web.UI.WebControls.TextBox txtIdentity;
		protected System.Web.UI.WebControls.Label lblIden;
		protected System.Web.UI.WebControls.Label lblTel;
		protected System.Web.UI.WebControls.TextBox txtSpell;
		protected System.Web.UI.WebControls.Label lblSpell;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Label lblCustName;

		protected System.Web.UI.WebControls.TextBox txtsCustlst;
		protected System.Web.UI.WebControls.TextBox txtsGroupName;
		protected System.Web.UI.WebControls.TextBox txtReturnType;
		/// <summary>
		/// Tab index "0" to "9" of the detail frame last shown, reused when the selected row or the
		/// data changes.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsCurNo;
		protected System.Web.UI.WebControls.TextBox txtdtPlanBeginDate;
		protected System.Web.UI.WebControls.TextBox txtdtPlanFinishDate;
		protected System.Web.UI.WebControls.TextBox txtsGroupDescription;
		protected System.Web.UI.WebControls.TextBox txtsCustDescription;
		protected System.Web.UI.WebControls.TextBox txtsGroupSumUP;
		protected System.Web.UI.WebControls.TextBox txtnFinishStatus;
		protected System.Web.UI.WebControls.TextBox txtnMarkingActivityID;
		protected System.Web.UI.WebControls.TextBox txtsActlst;
		protected System.Web.UI.WebControls.Label lblCust4;
		protected System.Web.UI.WebControls.Label lblCurAmount;
		protected System.Web.UI.WebControls.Label lblCust3;
		protected System.Web.UI.WebControls.Label lblCust2;
		protected System.Web.UI.WebControls.Label lblTotalAmount;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.TextBox txtScript;
		protected System.Web.UI.WebControls.Label lblCust1;
		/// <summary>
		/// Does all setup on the first request only; later postbacks rely on the values kept in the
		/// hidden boxes and the grid.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!this.Page.IsPostBack)
            {
                // Starts the detail frame on tab "0".
                txtsCurNo.Text = "0";
                // A query-string value takes precedence; otherwise the PageBase helper supplies
                // the ID.
                if (Request.Params["nProjectID"] != null)
                    txtnCurProjectID.Text = Request.Params["nProjectID"].ToString();
                else
                    txtnCurProjectID.Text = System.Convert.ToString(nGetProjectID());

                if (Request.Params["nCompanyID"] != null)
                    txtnCurCompanyID.Text = Request.Params["nCompanyID"].ToString();
                else
                    txtnCurCompanyID.Text = System.Convert.ToString(nGetCompanyID());

                if (Request.Params["nUserID"] != null)
                    txtnCurUserID.Text = Request.Params["nUserID"].ToString();
                else
                    txtnCurUserID.Text = System.Convert.ToString(nGetUserID());
                // The first bind passes empty filters. In the general branch every LIKE then
                // becomes '%%', so rows are limited only by role, project and operator.
                dgdCustSelBind(txtnCurUserID.Text, "", "", "", "");
                // lstCust is empty on the first load, so this only clears every checkbox on the
                // first page.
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
			base.OnInit(e);
            // Runs after the handlers are wired in InitializeComponent and after the base
            // initialisation.
            CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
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
			this.dgdO2C.SelectedIndexChanged += new System.EventHandler(this.dgdO2C_SelectedIndexChanged);
			this.ibtCustomerData.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerConnection.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerEvent.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerAction.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerFamily.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerProfession.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerCognition.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerPurchase.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerQuestionnaire.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerOpportunityInfo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtComfirmCustSel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtComfirmCustSel_Click);
			this.ibtCancelCustSel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelCustSel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        /// <summary>
        /// 查询客户
        /// </summary>
        /// <param name="sOperatorID">管理员ID</param>
        /// <param name="sName">客户姓名</param>
        /// <param name="sMobile">客户手机</param>
        /// <param name="sSpell">客户姓名拼音</param>
        /// <param name="sIdenID">证件号码</param>
        public void dgdCustSelBind(string sOperatorID, string sName, string sMobile, string sSpell, string sIdenID)
        {
            // Copies the criteria into hidden boxes before querying, so the page keeps the last
            // search it ran.
            txtsOperator.Text = sOperatorID;
            txtsName.Text = sName;
            txtsTelphone.Text = sMobile;
            txtsSpell.Text = sSpell;
            txtsIdenID.Text = sIdenID;
            DataTable dbt = new DataTable();

            CALDETEC.Common.Data.CustomersDetail[] o2cArray = null;
            int nCount = 0;
            string[] FieldName;
            string[] FieldTable;
            string[] FieldValue;
            // The template branch ignores the filter arguments; it uses the project and template
            // IDs from hidden boxes and the user and role IDs from PageBase.
            if (txtnPageType.Text == "1")
            {
                //高级查询
                DataAccess.CustomersDB CustomersDB = new DataAccess.CustomersDB();
                //查询客户
                o2cArray =CustomersDB.rFindQueryTemplateCustomer(int.Parse(txtnCurProjectID.Text), int.Parse(txtnTemplateID.Text), int.Parse(nGetUserID().ToString()), int.Parse(nGetRoleID().ToString()));

                // 模板有效查询次数
                CALDETEC.Common.Data.QueryTemplateDetail queryTemplateDetail = new DataAccess.QueryTemplateDB().GetQueryTemplateInfo(int.Parse(txtnTemplateID.Text));
                // Defaults to 0 when no template detail is returned.
                int queryCount = 0;
                if (queryTemplateDetail != null)
                    // 获取模板有效查询操作次数
                    queryCount = queryTemplateDetail.nQueryCount;
                // In template mode the total label shows the template's query count, not the
                // number of customers returned.
                lblTotalAmount.Text = queryCount.ToString();

                // The array of CustomersDetail objects is turned into a DataTable so the grid can
                // bind and count rows.
                dbt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(o2cArray, typeof(Common.Data.CustomersDetail));
            }
            else
            {
                //简单查询
                if (sSpell.Length > 3 && sSpell.Substring(0,3) == "1++")
                {
                    //客户拼音首字母查询
                    FieldName = new string[4] {"nCustomerID","sName","sMobile","dtContactDate"};
                    // Column names pair by position with FieldValue, so both arrays must keep the
                    // same length and order.
                    FieldTable = new string[4] {"nRoleID","sNameSpell","nProjectID","nOperatorID"};
                    // For "1++K" the spelling clause becomes like 'K%', a prefix match. Numeric
                    // IDs come from PageBase, and text input passes through sEscapeSql before it
                    // is placed inside quotes.
                    FieldValue = new string[4] {" = "+nGetRoleID().ToString(),"like '"+sEscapeSql(sSpell.Substring(3,1))+"%'","="+nGetProjectID().ToString()," = "+nGetUserID().ToString()};
                }
                else
                {
                    //客户非拼音查询
                    FieldName = new string[4] { "nCustomerID", "sName", "sMobile", "dtContactDate" };
                    // Seven columns pair by position with seven values; an empty filter yields
                    // like '%%', which matches any non-null value.
                    FieldTable = new string[7] { "nRoleID", "sName", "sMobile", "sNameSpell", "sCertificateNo", "nProjectID", "nOperatorID" };
                    // Each text filter is a substring match: name "Li" becomes like '%Li%'.
                    FieldValue = new string[7] { " = "+nGetRoleID().ToString(), "like '%"+sEscapeSql(sName)+"%'", "like '%"+sEscapeSql(sMobile)+"%'", "like '%"+sEscapeSql(sSpell)+"%'", "like '%"+sEscapeSql(sIdenID)+"%'", "="+nGetProjectID().ToString(), " = "+nGetUserID().ToString() };
                }
                // The three arrays are written to the trace log before querying.
                Common.Debug.TraceDebug.nWriteLog(0, "消息管理:客户界面层", "DataRefash", FieldName);
                Common.Debug.TraceDebug.nWriteLog(0, "消息管理:客户界面层", "DataRefash", FieldTable);
                Common.Debug.TraceDebug.nWriteLog(0, "消息管理:客户界面层", "DataRefash", FieldValue);
                DataAccess.CustomersDB CustomersDB = new DataAccess.CustomersDB();
                //查询客户个数
                nCount = CustomersDB.nGetCustomerNumber(FieldTable, FieldValue);
                lblTotalAmount.Text = nCount.ToString();
                //查询客户
                o2cArray =CustomersDB.GetCustomersInfo(FieldName, FieldTable, FieldValue);
                dbt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(o2cArray, typeof(Common.Data.CustomersDetail));
            }
            // MaxPage is a ceiling division: 25 rows with PageSize 10 gives 25/10 + 1 = 3 pages,
            // 20 rows gives exactly 2, and 0 rows gives 0.
            int DatasetCount = dbt.Rows.Count;
            int MaxPage;
            int PageSize = dgdO2C.PageSize;
            if (DatasetCount % PageSize == 0)
                MaxPage = DatasetCount / PageSize;
            else
                MaxPage = DatasetCount / PageSize + 1;

            // Resets to the first page when the stored page no longer exists. For example, page
            // index 2 after a new search returns 15 rows (MaxPage 2) goes back to 0, and with 0
            // rows MaxPage is 0 so the index always resets.
            if (MaxPage <= dgdO2C.CurrentPageIndex || dgdO2C.CurrentPageIndex < 0)
                dgdO2C.CurrentPageIndex = 0;
            // Keeps the selection inside the rows on the current page. With 15 rows on page index
            // 1 of size 10, only 5 rows remain, so a SelectedIndex of 5 or more becomes 0.
            if (dgdO2C.SelectedIndex == -1 || dgdO2C.SelectedIndex >= DatasetCount - dgdO2C.CurrentPageIndex * dgdO2C.PageSize)
                dgdO2C.SelectedIndex = 0;

            dgdO2C.DataSource = dbt;
            dgdO2C.DataBind();
            // Cleared to "0" first, so an empty result leaves no old customer ID. The frame is
            // then not redrawn, because ReturnURL1 runs only when rows exist.
            txtnCurCustID.Text = "0";
            if (DatasetCount > 0)
            {
                // lblCurAmount changes only when rows exist, so an empty result keeps its previous
                // text.
                lblCurAmount.Text = DatasetCount.ToString();

                // SelectedItem is the row at SelectedIndex on the bound page; a blank ID cell
                // gives "0".
                txtnCurCustID.Text = dgdO2C.SelectedItem.Cells[0].Text.Trim() != "" ? dgdO2C.SelectedItem.Cells[0].Text : "0";

                // Redraws the same detail tab for the newly selected customer.
                ReturnURL1(this.txtsCurNo.Text); 
            }
		}

        /// <summary>
        /// 查询条件中的单引号转义
        /// </summary>
        private static string sEscapeSql(string sValue)
        {
            // Doubling single quotes keeps the value inside the quoted LIKE literal, so O'Neil
            // becomes O''Neil. Null is returned unchanged.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// returnURL函数,负责返回要浏览的客户详细信息页面

        /// </summary>
        private void ReturnURL1(string sReturnStatus)
        {
            // Stores the tab index so later selection changes reopen the same tab.
            this.txtsCurNo.Text = sReturnStatus;

            string CompanyID = this.txtnCurCompanyID.Text;
            string ProjectID = this.txtnCurProjectID.Text;
            string CustomerID = this.txtnCurCustID.Text;
            // Each ID is URL-encoded, then any single quote left is replaced with %27, so the text
            // cannot end the single-quoted src attribute it is placed in.
            string url = ("?nCompanyID=" + Server.UrlEncode(CompanyID) + "&nProjectID=" + Server.UrlEncode(ProjectID) + "&nCustomerID=" + Server.UrlEncode(CustomerID) +"&nbtlVisible=2").Replace("'", "%27");
            // All tab images are reset first, so at most one button, the one set by the matching
            // case below, shows its highlighted image.
            ImageUrlinitial1();

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "ReturnURL", url);

            // Each case points the frame at a different CustomerInfo page with the same ID query
            // string plus the tab index. Cases 0–4 append it as sReturnStatus and 5–9 as
            // nReturnStatus. An unknown value leaves the frame text unchanged and no tab
            // highlighted.
            switch (sReturnStatus)
            {
                case "0": //基本资料
                    lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerData.aspx" + url + "&sReturnStatus=0' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
                    this.ibtCustomerData.ImageUrl = "../Images/cus-an01B.gif";
                    break;
                case "1": //事件记录
                    lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerEvent.aspx" + url + "&sReturnStatus=1' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
                    this.ibtCustomerEvent.ImageUrl = "../Images/cus-an02B.gif";
                    break;
                case "2": //联系活动
                    lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerAction.aspx" + url + "&sReturnStatus=2' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
                    this.ibtCustomerAction.ImageUrl = "../Images/cus-an03B.gif";
                    break;
                case "3": //联系人
                    lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerConnection.aspx" + url + "&sReturnStatus=3' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
                    this.ibtCustomerConnection.ImageUrl = "../Images/cus-an04B.gif";
                    break;
                case "4": //家庭成员关系
                    lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerFamily.aspx" + url + "&sReturnStatus=4' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
                    this.ibtCustomerFamily.ImageUrl = "../Images/cus-an05B.gif";
                    break;
                case "5": //客户职业
                    lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerProfession.aspx" + url + "&nReturnStatus=5' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
                    this.ibtCustomerProfession.ImageUrl = "../Images/cus-an06B.gif";
                    break;
                case "6": //客户认知
                    lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerCognition.aspx" + url + "&nReturnStatus=6' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
                    this.ibtCustomerCognition.ImageUrl = "../Images/cus-an07B.gif";
                    break;
                case "7": //客户购买
                    lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerPurchase.aspx" + url + "&nReturnStatus=7' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
                    this.ibtCustomerPurchase.ImageUrl = "../Images/cus-an08B.gif";
                    break;
                case "8": //客户调查
                    lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerQuestionnaire.aspx" + url + "&nReturnStatus=8' frameBorder='' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
                    this.ibtCustomerQuestionnaire.ImageUrl = "../Images/cus-an09B.gif";
                    break;
                case "9": //商机信息
                    lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='../CustomerInfo/CustomerOpportunityInfo.aspx" + url + "&nReturnStatus=9' frameBorder='' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
                    this.ibtCustomerOpportunityInfo.ImageUrl = "../Images/cus-an10B.gif";
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// imageUrlinitialn函数,负责恢复各按钮状态

        /// </summary>
        private void ImageUrlinitial1()
        {
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "机会:意向客户:界面层", "ImageUrlinitial", "Images Initial");

            // Restores the normal image on all ten tab buttons; ReturnURL1 highlights one
            // afterwards.
            this.ibtCustomerData.ImageUrl = "../Images/cus-an01.gif";
            this.ibtCustomerEvent.ImageUrl = "../Images/cus-an02.gif";
            this.ibtCustomerAction.ImageUrl = "../Images/cus-an03.gif";
            this.ibtCustomerConnection.ImageUrl = "../Images/cus-an04.gif";
            this.ibtCustomerFamily.ImageUrl = "../Images/cus-an05.gif";
            this.ibtCustomerProfession.ImageUrl = "../Images/cus-an06.gif";
            this.ibtCustomerCognition.ImageUrl = "../Images/cus-an07.gif";
            this.ibtCustomerPurchase.ImageUrl = "../Images/cus-an08.gif";
            this.ibtCustomerQuestionnaire.ImageUrl = "../Images/cus-an09.gif";
            this.ibtCustomerOpportunityInfo.ImageUrl = "../Images/cus-an10.gif";
		}

        /// <summary>
        /// ibtCustomerData_Click函数,负责客户详细资料翻页查看按钮事件

        /// </summary>
        private void ibtCustomerData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Starts at "0" and takes the selected row's ID only when a row is selected and its
            // first cell parses to a positive number. int.Parse throws if that cell is not
            // numeric.
            this.txtnCurCustID.Text = "0";
            if (dgdO2C.SelectedItem != null && int.Parse(dgdO2C.SelectedItem.Cells[0].Text) > 0)
                this.txtnCurCustID.Text = dgdO2C.SelectedItem.Cells[0].Text;

            // All ten tab buttons share this handler. The sender's ID picks the tab index, and an
            // unknown ID falls back to "0".
            string btnid = ((System.Web.UI.WebControls.ImageButton)sender).ID.ToString();
            string sReturnStatus = "0";

            switch (btnid)
            {
                case "ibtCustomerData":
                    sReturnStatus = "0";
                    break;
                case "ibtCustomerEvent":
                    sReturnStatus = "1";
                    break;
                case "ibtCustomerAction":
                    sReturnStatus = "2";
                    break;
                case "ibtCustomerConnection":
                    sReturnStatus = "3";
                    break;
                case "ibtCustomerFamily":
                    sReturnStatus = "4";
                    break;
                case "ibtCustomerProfession":
                    sReturnStatus = "5";
                    break;
                case "ibtCustomerCognition":
                    sReturnStatus = "6";
                    break;
                case "ibtCustomerPurchase":
                    sReturnStatus = "7";
                    break;
                case "ibtCustomerQuestionnaire":
                    sReturnStatus = "8";
                    break;
                case "ibtCustomerOpportunityInfo":
                    sReturnStatus = "9";
                    break;
                default:
                    break;
            }

            // Rebuilds the frame for the chosen tab and stores it in txtsCurNo.
            ReturnURL1(sReturnStatus);
        }

        #region 查询按钮
        private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Clearing the template and setting page type "0" forces the general search.
            this.txtnTemplateID.Text = "";
            this.txtnPageType.Text="0";
            // The typed spelling is copied to txtSpell2, which paging reads, so later page changes
            // repeat this search.
            this.txtSpell2.Text = txtSpell.Text;
            dgdCustSelBind(this.txtnCurUserID.Text, txtName.Text.Trim(), txtMobile.Text.Trim(), txtSpell2.Text.Trim(), txtIdentity.Text.Trim());
        }
        #endregion

        #region 拼音首写字母查询按钮事件
        private void ibtA_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.txtnTemplateID.Text = "";
            this.txtnPageType.Text="0";
            // For ibtK, Substring(3,1) is "K", giving "1++K", which dgdCustSelBind turns into a
            // name-spelling prefix match. The name, mobile and certificate inputs are passed
            // along, but that branch does not use them.
            string btnid = ((ImageButton)sender).ID.ToString();
            txtSpell2.Text = "1++"+btnid.Substring(3,1);
            dgdCustSelBind(this.txtnCurUserID.Text, txtName.Text.Trim(), txtMobile.Text.Trim(), txtSpell2.Text.Trim(), txtIdentity.Text.Trim());
        }
        #endregion

        /// <summary>
        /// dgdO2C_SelectedIndexChanged函数,负责DataGrid控件的Index改变事件

        /// </summary>
        private void dgdO2C_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Shows the clicked row's customer in the current tab without rebinding the grid; a
            // blank ID cell gives "0".
            this.txtnCurCustID.Text = dgdO2C.SelectedItem.Cells[0].Text.Trim() != "" ? dgdO2C.SelectedItem.Cells[0].Text : "0";

            ReturnURL1(this.txtsCurNo.Text);

        }
 
 
        private void ibtComfirmCustSel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Syncs the current page into lstCust first. The loop below then runs the same sync
            // through cell 2, adding any missing checked row with the name as text and the ID as
            // value.
            GetCheckCustID();
            bool b=false;
            for (int i=0;i<dgdO2C.Items.Count;i++)
            {
                if (((CheckBox)dgdO2C.Items[i].Cells[2].FindControl("chkData1")).Checked==true)
                
                {
                    b=false;
                    for (int j=0;j<lstCust.Items.Count;j++)
                    {   
                        // IDs are compared as integers, so "7" and "07" match.
                        if (int.Parse(lstCust.Items[j].Value)==int.Parse(dgdO2C.Items[i].Cells[0].Text))
                        {
                            b=true;break;
                        }
                    }
                    if (b==false)
                    {
                        // A row already added by GetCheckCustID is found by value here and is not
                        // added again.
                        lstCust.Items.Add(new ListItem(dgdO2C.Items[i].Cells[1].Text,dgdO2C.Items[i].Cells[0].Text));

                    }

                }
                else
                {
                    for (int j=0;j<lstCust.Items.Count;j++)
                    {   
                        if (int.Parse(lstCust.Items[j].Value)==int.Parse(dgdO2C.Items[i].Cells[0].Text))
                        {
                             // Only the first matching entry is removed before leaving the inner
                             // loop.
                             lstCust.Items.RemoveAt(j);
                             break;
                        }
                    }
                }
            }
            string nProjectID="nProjectID="+txtnCurProjectID.Text;
            // The chosen IDs become one comma list, e.g. "12,15,40".
            string sCustLst=GetCustIDlst();  

            int nUserID=nGetUserID();
            // The file is named after the user ID and sits one folder above this page, so each
            // user has a separate selection file, e.g. ../37.xml.
            string xmlFile = MapPath("../" + nUserID + ".xml");   
			XmlDocument xmlDoc=new XmlDocument();
			// With no resolver, loading does not fetch any external resources the file refers to.
			xmlDoc.XmlResolver = null;
			XmlNode xmlNode;
			XmlElement xmlable;

            try
            {
                // If the file loads but has no Message element, one is appended to the last
                // top-level node of the document.
                xmlDoc.Load(xmlFile);
                xmlNode=xmlDoc.SelectSingleNode(".//Message");
                if (xmlNode==null)
                {
                    xmlable = xmlDoc.CreateElement("Message");                
                    xmlDoc.SelectSingleNode("/").LastChild.AppendChild(xmlable);  
                }
            }
            catch(Exception ex)
            {
                // Any load failure, including a missing file, replaces the document with an empty
                // Message root and saves it at once; the error message is logged.
                string strxml="<?xml version='1.0' encoding='utf-8'?><Message></Message>";   
                xmlDoc.InnerXml=strxml;
                xmlDoc.Save(xmlFile);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "消息管理选择客户:界面层","MessageCustomerInfoToXml", ex.Message);      	
            }

			// Looks the node up again so both paths above end at the same Message element. If it
			// is still missing, the method returns without saving or redirecting.
			xmlNode=xmlDoc.SelectSingleNode("//Message");
			if (xmlNode==null)
            {
                return ;
            }
            else
            {
                    // Logs the current contents of Message before they change.
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(2,"消息管理选择客户:界面层","MessageCustomerInfoToXml",xmlNode.InnerXml);

					// MessageCustomerID is created on first use. Its text is then overwritten, so
					// each confirmation replaces the previous list rather than adding to it.
					XmlNode node=xmlNode.SelectSingleNode("MessageCustomerID");
                    if( node == null )
					{
						XmlElement lable = xmlDoc.CreateElement("MessageCustomerID");
                        xmlNode.AppendChild(lable);						
					}
					node=xmlNode.SelectSingleNode("MessageCustomerID");
					node.InnerText=sCustLst;
					//保存结果文档
					xmlDoc.Save(xmlFile);
				   
            }
            // The script moves the parent window, not this page, to SendMessageMain.aspx, which
            // can then read the saved list.
            string sScript = "<script language=javascript>parent.location.href='../MessageManage/SendMessageMain.aspx?';</script>";
            Response.Write(sScript);
        }
        /// <summary>
        /// 客户列表
        /// </summary>
        private string GetCustIDlst()
        {
            // Joins the lstCust values with commas and trims the trailing comma: items 3 and 9
            // give "3,9". An empty list returns an empty string.
            string sTemp="";
            for (int i=0;i<lstCust.Items.Count;i++)
            {
                    sTemp += lstCust.Items[i].Value + ",";
            }
            if (sTemp.Length>0)
            {
                sTemp=sTemp.Substring(0,sTemp.Length-1);
            }
            Common.Debug.TraceDebug.nWriteLog(3, "消息管理选择客户:界面层", "GetCustIDlst", sTemp);

            return  sTemp;
        }

        #region PageIndexChangedEventHandler
        private void dgdO2C_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Ticks on the current page are captured before paging, because the rebind replaces
            // the grid rows and their checkbox state.
            GetCheckCustID();
            // The new page index must be set before the rebind, which checks it against MaxPage.
            this.dgdO2C.CurrentPageIndex = e.NewPageIndex;
            // Reuses txtSpell2 rather than the typed spelling, so a letter search stays a letter
            // search across pages.
            dgdCustSelBind(this.txtnCurUserID.Text, txtName.Text.Trim(), txtMobile.Text.Trim(),txtSpell2.Text.Trim(), txtIdentity.Text.Trim());  
            // Re-ticks the rows on the new page whose IDs are already in lstCust.
            CheckSelCust();          
        }
        #endregion

        /// <summary>
        /// 不同页面LISTBOX加入客户问题
        /// </summary>
        private void GetCheckCustID()
        {
            // Copies the current page's ticks into lstCust. A checked row missing from the list is
            // added with its ID as both text and value, and an unchecked row in the list is
            // removed.
            bool b=false;
            for (int i=0;i<dgdO2C.Items.Count;i++)
            {
                if (((CheckBox)dgdO2C.Items[i].Cells[1].FindControl("chkData1")).Checked==true)
                {
                    b=false;
                    for (int j=0;j<lstCust.Items.Count;j++)
                    {   
                        if (int.Parse(lstCust.Items[j].Value)==int.Parse(dgdO2C.Items[i].Cells[0].Text))
                        {
                            b=true;break;
                        }
                    }
                    if (b==false)
                    {
                        lstCust.Items.Add(dgdO2C.Items[i].Cells[0].Text);
                        
                    }
                    
                }
                else
                {
                    for (int j=0;j<lstCust.Items.Count;j++)
                    {   
                        if (int.Parse(lstCust.Items[j].Value)==int.Parse(dgdO2C.Items[i].Cells[0].Text))
                        {
                            lstCust.Items.RemoveAt(j);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 选择客户
        /// </summary>
        private void CheckSelCust()
        {
            // Clears every checkbox, then ticks the rows whose ID is in lstCust. The nested scan
            // costs list size times rows on the page.
            for (int i=0;i<dgdO2C.Items.Count;i++)
            {
                ((CheckBox)dgdO2C.Items[i].Cells[2].FindControl("chkData1")).Checked=false;  
            }
            for (int i=0;i<lstCust.Items.Count;i++)
            {
                for (int j=0;j<dgdO2C.Items.Count;j++)
                {   
                    if (int.Parse(lstCust.Items[i].Value)==int.Parse(dgdO2C.Items[j].Cells[0].Text))
                    {                       
                        ((CheckBox)dgdO2C.Items[j].Cells[2].FindControl("chkData1")).Checked=true;                             
                    }
                }
            }

        }

        private void ibtCancelCustSel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Leaves without writing the XML file, so any list saved earlier stays in place.
            string sScript = "<script language=javascript>parent.location.href='../MessageManage/SendMessageMain.aspx?';</script>";
            Response.Write(sScript);
        }
	}
}
