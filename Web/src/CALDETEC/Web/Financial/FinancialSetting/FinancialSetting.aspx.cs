/*
 * Shows financial setting records in a paged grid that the user can filter with several lookup
 * lists, and writes one chosen set of voucher word, debit and credit subjects and check items onto
 * every ticked row. On the first request Page_Load copies the company ID from session into txtID
 * and fills the company-scoped lookup lists. It then binds the grid and fills the subject and
 * check lists for the selected account set. Almost every list gets a leading "所有" entry with value
 * "-1": dgdFinanceBind treats it as no filter, and the save handler stores it as -1. On later
 * postbacks Page_Load loads nothing, so each event handler refreshes only the controls it touches.
 */
using System;
using System.Collections ;
using System.Data ;
using System.Globalization ;
using System.Web  ;
using System.Web.SessionState ;
using System.Web.UI  ;
using System.Web.UI.WebControls ;
using System.Web.UI.HtmlControls ;

using CALDETEC.Common ;
using CALDETEC.Common.Data ;
using CALDETEC.DataAccess ;


namespace CALDETEC.Web.Financial.FinancialSetting
{
	/// <summary>
	/// FinancialSetting 的摘要说明。
	/// </summary>
	public class FinancialSetting : PageBase
	{

		#region web 控件

		/// <summary>
		/// This class never binds items to this list. dgdFinanceBind reads its selected value and
		/// adds an nProductType condition unless it is "-1", so the list must hold at least one
		/// item by the time the grid is bound.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlProductType;
		protected System.Web.UI.WebControls.DropDownList ddlFundType;
		protected System.Web.UI.WebControls.DropDownList ddlPay;
		protected System.Web.UI.WebControls.DropDownList ddlCurrency;
		protected System.Web.UI.WebControls.DropDownList ddlBank;
		protected System.Web.UI.WebControls.DropDownList ddlBankAccount;
		/// <summary>
		/// Holds the company ID copied from session. Every company-scoped lookup passes this text
		/// through EqualsInt, so it must contain an integer before those Init methods run.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		/// <summary>
		/// Balance filter for the grid. Like ddlProductType and ddlOperateD, it is only read here,
		/// and "-1" skips the nIsBalanced condition.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlBalance;
		protected System.Web.UI.WebControls.DropDownList ddlnCreditCheckName22;
		protected System.Web.UI.WebControls.Label lblnCreditCheckName22;
		protected System.Web.UI.WebControls.DropDownList ddlnCreditCheckTypeName22;
		protected System.Web.UI.WebControls.Label lblnCreditCheckTypeName22;
		protected System.Web.UI.WebControls.DropDownList ddlnCreditCheckCode22;
		protected System.Web.UI.WebControls.Label lblnCreditCheckCode22;
		protected System.Web.UI.WebControls.DropDownList ddlnCreditCheckTypeName2;
		protected System.Web.UI.WebControls.Label lblnCreditCheckTypeName2;
		protected System.Web.UI.WebControls.DropDownList ddlnCreditCheckName2;
		protected System.Web.UI.WebControls.Label lblnCreditCheckName2;
		protected System.Web.UI.WebControls.DropDownList ddlsCreditSubjectName2;
		protected System.Web.UI.WebControls.Label lblsCreditSubjectName2;
		protected System.Web.UI.WebControls.DropDownList ddlnCreditCheckCode2;
		protected System.Web.UI.WebControls.Label lblnCreditCheckCode2;
		protected System.Web.UI.WebControls.Label lblsCreditSubjectCode2;
		protected System.Web.UI.WebControls.DropDownList ddlnCreditCheckName12;
		protected System.Web.UI.WebControls.Label lblnCreditCheckName12;
		protected System.Web.UI.WebControls.DropDownList ddlnCreditCheckTypeName12;
		protected System.Web.UI.WebControls.Label lblnCreditCheckTypeName12;
		protected System.Web.UI.WebControls.DropDownList ddlnCreditCheckCode12;
		protected System.Web.UI.WebControls.Label lblnCreditCheckCode12;
		protected System.Web.UI.WebControls.DropDownList ddlnCreditCheckTypeName1;
		protected System.Web.UI.WebControls.Label lblnCreditCheckTypeName1;
		protected System.Web.UI.WebControls.DropDownList ddlnCreditCheckName1;
		protected System.Web.UI.WebControls.Label lblnCreditCheckName1;
		protected System.Web.UI.WebControls.DropDownList ddlsCreditSubjectName1;
		protected System.Web.UI.WebControls.Label lblsCreditSubjectName1;
		protected System.Web.UI.WebControls.DropDownList ddlnCreditCheckCode1;
		protected System.Web.UI.WebControls.Label lblnCreditCheckCode1;
		protected System.Web.UI.WebControls.Label lblsCreditSubjectCode1;
		protected System.Web.UI.WebControls.DropDownList ddlnDebitCheckName22;
		protected System.Web.UI.WebControls.Label lblnDebitCheckName22;
		protected System.Web.UI.WebControls.DropDownList ddlnDebitCheckTypeName22;
		protected System.Web.UI.WebControls.Label lblnDebitCheckTypeName22;
		protected System.Web.UI.WebControls.DropDownList ddlnDebitCheckCode22;
		protected System.Web.UI.WebControls.Label lblnDebitCheckCode22;
		protected System.Web.UI.WebControls.DropDownList ddlnDebitCheckTypeName2;
		protected System.Web.UI.WebControls.Label lblnDebitCheckTypeName2;
		protected System.Web.UI.WebControls.DropDownList ddlnDebitCheckName2;
		protected System.Web.UI.WebControls.Label lblnDebitCheckName2;
		protected System.Web.UI.WebControls.DropDownList ddlsDebitSubjectName2;
		protected System.Web.UI.WebControls.Label lblsDebitSubjectName2;
		protected System.Web.UI.WebControls.DropDownList ddlnDebitCheckCode2;
		protected System.Web.UI.WebControls.Label lblnDebitCheckCode2;
		protected System.Web.UI.WebControls.Label lblsDebitSubjectCode2;
		protected System.Web.UI.WebControls.DropDownList ddlnDebitCheckName12;
		protected System.Web.UI.WebControls.Label lblnDebitCheckName12;
		protected System.Web.UI.WebControls.DropDownList ddlnDebitCheckTypeName12;
		protected System.Web.UI.WebControls.Label lblnDebitCheckTypeName12;
		protected System.Web.UI.WebControls.DropDownList ddlnDebitCheckCode12;
		protected System.Web.UI.WebControls.Label lblnDebitCheckCode12;
		protected System.Web.UI.WebControls.DropDownList ddlnDebitCheckTypeName1;
		protected System.Web.UI.WebControls.Label lblnDebitCheckTypeName1;
		protected System.Web.UI.WebControls.DropDownList ddlnDebitCheckName1;
		protected System.Web.UI.WebControls.Label lblnDebitCheckName1;
		protected System.Web.UI.WebControls.DropDownList ddlsDebitSubjectName1;
		protected System.Web.UI.WebControls.Label lblsDebitSubjectName1;
		protected System.Web.UI.WebControls.DropDownList ddlnDebitCheckCode1;
		protected System.Web.UI.WebControls.Label lblnDebitCheckCode1;
		protected System.Web.UI.WebControls.Label lblsDebitSubjectCode1;
		/// <summary>
		/// Operation direction filter. Its selected value becomes an nOperateDirection condition
		/// unless it is "-1".
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlOperateD;
		/// <summary>
		/// Grid of financial settings. Cell 0 of each row must hold a CheckBox with ID chkData and
		/// cell 2 must hold the record's integer nID, because ibtSetting_Click and the tick buttons
		/// cast and parse these without checks.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdFinance;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		protected System.Web.UI.WebControls.ImageButton ibtSetting;
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// Account set list. It gets no "所有" entry, and InitSubject reads its SelectedItem, so the
		/// company needs at least one account set or subject loading fails.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlAccountID;
		/// <summary>
		/// These four boxes hold the subject codes that are actually saved. Each is refilled from
		/// its subject list when that list changes, but the user can still edit the text, and the
		/// save handler uses the text rather than the list value.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsDebitSubjectCode2;
		protected System.Web.UI.WebControls.TextBox txtsCreditSubjectCode1;
		protected System.Web.UI.WebControls.TextBox txtsCreditSubjectCode2;
		protected System.Web.UI.WebControls.TextBox txtsDebitSubjectCode1;
		protected System.Web.UI.WebControls.Button btnAll;
		protected System.Web.UI.WebControls.Button btnNo;
		protected System.Web.UI.WebControls.Label Label2;
		/// <summary>
		/// Voucher word list. The save handler stores the selected item's text, not its nID, so
		/// leaving "所有" selected saves that caption.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlEvidence;
        /// <summary>
        /// Operation type list filled from run-time parameters. Its value becomes an nOperateType
        /// condition unless it is "-1".
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlOperateType;
		#endregion

		/// <summary>
		/// Loads data only on the first request. Every list and the grid are filled in a fixed
		/// order, because later steps read selections made by earlier ones.
		/// </summary>
		private void Page_Load(object sender, EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

            if (!IsPostBack)
            {
                // If the session has no company ID, txtID keeps whatever text it already had.
                // Unless that text is an integer, the EqualsInt calls below throw a
                // FormatException.
                if (Session["nCompanyID"] != null)
                    txtID.Text = Session["nCompanyID"].ToString();


                // txtID must be set before this point. InitAccount must run before initData
                // because InitSubject reads ddlAccountID, and InitBank must run before
                // InitBankAccount, which filters by the bank list's selection.
                InitAccount();
                initPayType();
                initFundType();
                InitCurrency();
                InitBank();
                // On first load the bank list selects its "所有" entry, so accounts are queried with
                // the condition nBankID =-1.
                InitBankAccount();
                InitVoucherWord();               
                InitOprationType();
                

                // The grid is bound only after the filter lists have items, because dgdFinanceBind
                // reads each list's SelectedItem.
                dgdFinanceBind();

                initData();
            }


        }

        //初始化各种数据
        private void initData()
        {
            // Refills the four subject lists for the current account set, then every check list.
            // This runs on first load and again whenever the account set changes, so all these
            // selections go back to the "所有" entry.
            InitSubject(ddlsDebitSubjectName1);    
            InitSubject(ddlsDebitSubjectName2); 
            InitSubject(ddlsCreditSubjectName1);
            InitSubject(ddlsCreditSubjectName2);

            // After InitSubject the leading "所有" item is the selection, so each code box is set to
            // "-1" until the user picks a subject.
            txtsDebitSubjectCode1.Text = ddlsDebitSubjectName1.SelectedItem.Value;
            txtsDebitSubjectCode2.Text = ddlsDebitSubjectName2.SelectedItem.Value;
            txtsCreditSubjectCode1.Text = ddlsCreditSubjectName1.SelectedItem.Value;
            txtsCreditSubjectCode2.Text = ddlsCreditSubjectName2.SelectedItem.Value;


            // The Code and Name lists all load the "CheckType" parameter set, so each of them
            // stores an nID from that same set. The TypeName lists below load "CheckTypeName"
            // instead.
            InitCheckType(ddlnCreditCheckCode1,"CheckType");
            InitCheckType(ddlnCreditCheckCode12 ,"CheckType");
            InitCheckType(ddlnCreditCheckCode2 ,"CheckType");
            InitCheckType(ddlnCreditCheckCode22 ,"CheckType");
            
            InitCheckType(ddlnCreditCheckName1 ,"CheckType");
            InitCheckType(ddlnCreditCheckName12 ,"CheckType");
            InitCheckType(ddlnCreditCheckName2 ,"CheckType");
            InitCheckType(ddlnCreditCheckName22 ,"CheckType");
                        
            InitCheckType(ddlnDebitCheckCode1  ,"CheckType");
            InitCheckType(ddlnDebitCheckCode12 ,"CheckType");
            InitCheckType(ddlnDebitCheckCode2  ,"CheckType");
            InitCheckType(ddlnDebitCheckCode22 ,"CheckType");
                        
            InitCheckType(ddlnDebitCheckName1 ,"CheckType");
            InitCheckType(ddlnDebitCheckName12 ,"CheckType");
            InitCheckType(ddlnDebitCheckName2 ,"CheckType");
            InitCheckType(ddlnDebitCheckName22 ,"CheckType");
                        
            InitCheckType(ddlnDebitCheckTypeName1 ,"CheckTypeName");
            InitCheckType(ddlnDebitCheckTypeName12 ,"CheckTypeName");
            InitCheckType(ddlnDebitCheckTypeName2  ,"CheckTypeName");
            InitCheckType(ddlnDebitCheckTypeName22 ,"CheckTypeName");
                        
            InitCheckType(ddlnCreditCheckTypeName1 ,"CheckTypeName");
            InitCheckType(ddlnCreditCheckTypeName12 ,"CheckTypeName");
            InitCheckType(ddlnCreditCheckTypeName2 ,"CheckTypeName");
            InitCheckType(ddlnCreditCheckTypeName22 ,"CheckTypeName");
        }

        //操作类型
        private void InitOprationType()
        {
            // The arrays pair up by index, the same way dgdFinanceBind builds them: each column
            // name in saRelationalOperator goes with the condition text at the same position in
            // saLogicalOperator. Here the single condition is sParameterName ='OperateType'.
            string[] saFields = new string[] {"nID", "sParameterValue"};
            string[] saRelationalOperator = new string[] {"sParameterName"};
            string[] saLogicalOperator = new string[] { "='OperateType'" };

            RunTimeParameterDB aRunTimeParameterDB = new RunTimeParameterDB() ;
            RunTimeParameterDetail[] aRunTimeParameter = aRunTimeParameterDB.GetRunTimeParameterInfo(saFields,saRelationalOperator,saLogicalOperator);
            System.Data.DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(aRunTimeParameter, typeof(RunTimeParameterDetail)) ;

            this.ddlOperateType.DataSource = dt;
            this.ddlOperateType.DataValueField = "nID";
            this.ddlOperateType.DataTextField = "sParameterValue";
            this.ddlOperateType.DataBind();
            ddlOperateType.Items.Insert( 0 ,new ListItem("所有", "-1")) ;
        }

        //凭证字
        private void InitVoucherWord()
        {
            // Voucher words come from the same run-time parameter table, selected by
            // sParameterName ='VoucherWord'.
            string[] saFields = new string[] {"nID", "sParameterValue"};
            string[] saRelationalOperator = new string[] {"sParameterName"};
            string[] saLogicalOperator = new string[] { "='VoucherWord'" };

            RunTimeParameterDB aRunTimeParameterDB = new RunTimeParameterDB() ;
            RunTimeParameterDetail[] aRunTimeParameter = aRunTimeParameterDB.GetRunTimeParameterInfo(saFields,saRelationalOperator,saLogicalOperator);
            System.Data.DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(aRunTimeParameter, typeof(RunTimeParameterDetail)) ;

            this.ddlEvidence.DataSource = dt;
            this.ddlEvidence.DataValueField = "nID";
            this.ddlEvidence.DataTextField = "sParameterValue";
            this.ddlEvidence.DataBind();
            ddlEvidence.Items.Insert( 0 ,new ListItem("所有", "-1")) ;
        }

        //付款方式
        private void initPayType()
        {
            // Lists only this company's pay methods whose nPayedMannerStatus is 1. The
            // nPayedMannerID values become the nPayedMannerID grid filter.
            string[] saFields = new string[] {"nPayedMannerID", "sPayedMannerName"};
            string[] saRelationalOperator = new string[] {"nCompanyID", "nPayedMannerStatus"};
            string[] saLogicalOperator = new string[] { EqualsInt(txtID.Text), "= 1" };
            PayedMannersDB aPayedMannerDB = new PayedMannersDB() ;
            PayedMannersDetail[] aPayedManner = aPayedMannerDB.GetPayedMannersInfo(saFields,saRelationalOperator,saLogicalOperator);
            System.Data.DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(aPayedManner, typeof(PayedMannersDetail)) ;

            this.ddlPay.DataSource = dt;
            this.ddlPay.DataValueField = "nPayedMannerID";
            this.ddlPay.DataTextField = "sPayedMannerName";
            this.ddlPay.DataBind();
            ddlPay.Items.Insert( 0 ,new ListItem("所有", "-1")) ;
        }

        //资金类别
        private void initFundType()
        {
            // Fund types are limited to the company in txtID. Their IDs feed the nFundTypeID grid
            // filter.
            string[] saFields={"nFundTypeID","sFundTypeName"} ;
            string[] saRelationalOperator = new string[] {"nCompanyID"};
            string[] saLogicalOperator = new string[] { EqualsInt(txtID.Text) };
            FundTypesDB aFundTypeDB = new FundTypesDB() ;
            FundTypesDetail[] aFundType = aFundTypeDB.GetFundTypesInfo(saFields, saRelationalOperator, saLogicalOperator) ;

            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(aFundType, typeof(FundTypesDetail)) ;
            ddlFundType.DataSource = dt ;
            ddlFundType.DataValueField = "nFundTypeID" ;
            ddlFundType.DataTextField = "sFundTypeName" ;
            ddlFundType.DataBind() ;
            ddlFundType.Items.Insert( 0 ,new ListItem("所有", "-1")) ;
        }
        
        //币别
        private  void InitCurrency()
        {	
            // Currency values are string codes, not IDs, so dgdFinanceBind quotes them instead of
            // passing them through EqualsInt.
            string [] saFields = {"sCurrencySystemCode" ,"sCurrencySystemName"} ;
            string[]saRelationalOperator = {"nCompanyID"} ;
            string[]saLogicalOperator = {EqualsInt(txtID.Text)} ;

            CurrencySystemsDetail[] aCurrencySystem ;
            CurrencySystemsDB aCurrencySystemDB = new CurrencySystemsDB();
            aCurrencySystem = aCurrencySystemDB.GetCurrencySystemsInfo(saFields, saRelationalOperator, saLogicalOperator) ;

            System.Data.DataTable dtCurrencySystem = ArraryToDataTable.rConvertArraryToDataTable( aCurrencySystem, typeof(CurrencySystemsDetail) );
            this.ddlCurrency.DataSource = dtCurrencySystem;
            this.ddlCurrency.DataValueField = "sCurrencySystemCode";
            this.ddlCurrency.DataTextField = "sCurrencySystemName";
            this.ddlCurrency.DataBind();
            ddlCurrency.Items.Insert( 0 ,new ListItem("所有", "-1")) ;
        }

        //所属银行
        private void InitBank()
        {
            // Bank IDs become the item values. InitBankAccount and the nBankID grid filter both
            // read them.
            string[] saFields ={ "nBankID", "sBankName" };
            
            string[] saRelationalOperator = new string[] { "nCompanyID"};
            string[] saLogicalOperator = new string[] { EqualsInt(txtID.Text)};
            
            BanksDB aBankDB = new BanksDB();

            BanksDetail[] aBanks= aBankDB.GetBanksInfo(saFields, saRelationalOperator, saLogicalOperator);
            
            DataTable dtBank = ArraryToDataTable.rConvertArraryToDataTable( aBanks, typeof( BanksDetail ) );

            this.ddlBank.DataSource = dtBank;
            this.ddlBank.DataValueField = "nBankID";
            this.ddlBank.DataTextField = "sBankName";
            this.ddlBank.DataBind();
            ddlBank.Items.Insert( 0 , new ListItem("所有", "-1")) ;

        }

        // 帐号
        private void InitBankAccount()
        {
            // The guard skips the load only when the bank list has no selection. After InitBank
            // the list always holds the "所有" entry, so the query normally runs; that entry's "-1"
            // gives the condition nBankID =-1.
            if (ddlBank .SelectedIndex>-1)
            {
                string[] saFields ={ "nBankAccountID", "sBankAccountCode" };
                
                string[] saRelationalOperator = new string[] { "nBankID"};
                string[] saLogicalOperator = new string[] { EqualsInt(ddlBank .SelectedItem .Value)};
                
                BankAccountsDB aBankAccountDB = new BankAccountsDB();
            
                BankAccountsDetail[] aBankAccounts= aBankAccountDB.GetBankAccountsInfo(saFields, saRelationalOperator, saLogicalOperator);
                
                DataTable dtBankAccount = ArraryToDataTable.rConvertArraryToDataTable( aBankAccounts, typeof( BankAccountsDetail ) );

                this.ddlBankAccount .DataSource = dtBankAccount;
                // The item value is nBankAccountID, but dgdFinanceBind filters on the account code
                // shown as the item text.
                this.ddlBankAccount.DataValueField = "nBankAccountID";
                this.ddlBankAccount.DataTextField = "sBankAccountCode";
                this.ddlBankAccount.DataBind();
                ddlBankAccount .Items.Insert( 0 , new ListItem("所有", "-1")) ;

            }
        }

        //科目
        private void InitSubject(DropDownList ddlSubject)
        {
            // Clearing first matters because the same list is refilled every time the account set
            // changes.
            if (ddlSubject .Items .Count >0)
                ddlSubject.Items .Clear();

            string[] saFields ={ "sSubjectCode" ,"sSubjectName"};
            
            string[] saRelationalOperator = new string[] { "nAccountSetID"};
            // Requires ddlAccountID to have a selected item. Subjects are scoped to that account
            // set, not to the company directly.
            string[] saLogicalOperator = new string[] { EqualsInt(ddlAccountID.SelectedItem .Value)};


            AccountantSubjectsDB aAccountantSubjectDB = new AccountantSubjectsDB();
            AccountantSubjectsDetail[] aAccountantSubjects= aAccountantSubjectDB.GetAccountantSubjectsInfo(saFields, saRelationalOperator, saLogicalOperator);
            
            DataTable dtAccountantSubject = ArraryToDataTable.rConvertArraryToDataTable( aAccountantSubjects, typeof( AccountantSubjectsDetail ) );

            ddlSubject  .DataSource = dtAccountantSubject;
            // Subject codes become the item values, which the subject change handlers copy into
            // the code text boxes.
            ddlSubject.DataValueField = "sSubjectCode";
            ddlSubject.DataTextField = "sSubjectName";
            ddlSubject.DataBind();
            ddlSubject .Items.Insert( 0 , new ListItem("所有", "-1")) ;

        }

        // 账套
        private void InitAccount()
        {

            // Account sets of the company in txtID. No "所有" entry is added, so the first set is
            // selected by default and drives InitSubject.
            string[] saFields ={ "nAccountSetID", "sAccountSetName" };
            
            string[] saRelationalOperator = new string[] { "nCompanyID"};
            string[] saLogicalOperator = new string[] { EqualsInt(txtID.Text)};
            
            AccountSetsDB aAccountDB = new AccountSetsDB();
            AccountSetsDetail[] aAccounts= aAccountDB.GetAccountSetsInfo(saFields, saRelationalOperator, saLogicalOperator);
            
            DataTable dtAccount = ArraryToDataTable.rConvertArraryToDataTable( aAccounts, typeof( AccountSetsDetail ) );

            this.ddlAccountID.DataSource = dtAccount;
            this.ddlAccountID.DataValueField = "nAccountSetID";
            this.ddlAccountID.DataTextField = "sAccountSetName";
            this.ddlAccountID.DataBind();

        }

        //核算类别
        private void InitCheckType(DropDownList ddlCheckType,string strType)
        {
            // Clearing first keeps repeated calls from initData from stacking old items under the
            // new ones.
            if (ddlCheckType.Items.Count>0)
                ddlCheckType.Items.Clear();
            
            // Check lists show sParameterCaption, while the other parameter lists show
            // sParameterValue. In both cases nID is the stored value.
            string[] saFields = { "nID", "sParameterCaption" };
            string[] saRelationalOperator = { "sParameterName" };
            // The parameter name is placed between single quotes as given; every caller passes a
            // fixed name.
            string[] saLogicalOperator = { "='" +strType +"'" };

            RunTimeParameterDB aRunTimeParameterDB = new RunTimeParameterDB() ;
            RunTimeParameterDetail[] aRunTimeParameter = aRunTimeParameterDB.GetRunTimeParameterInfo(saFields,saRelationalOperator,saLogicalOperator);
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(aRunTimeParameter, typeof(RunTimeParameterDetail)) ;

            ddlCheckType .DataSource = dt;
            ddlCheckType.DataValueField = "nID";
            ddlCheckType.DataTextField = "sParameterCaption";
            ddlCheckType.DataBind();
            ddlCheckType .Items.Insert( 0 , new ListItem("所有", "-1")) ;
        }

        //整数条件
        private static string EqualsInt(string value)
        {
            // Builds the condition text for an integer column: "42" gives "=42" and "-1" gives
            // "=-1". int.Parse throws FormatException for text that is not an integer and
            // OverflowException outside the int range, so the condition only ever carries a
            // formatted integer. The invariant culture fixes how the digits and minus sign are
            // written.
            return "=" + int.Parse(value).ToString(CultureInfo.InvariantCulture);
        }

        //绑定数据
        private int dgdFinanceBind()
        {
            // Builds a filter from every list whose selection is not "-1" and fetches matching
            // settings with only sDescription and nID. It then rebinds the grid with the page
            // index kept in range. Returns 0 when the fetch produced an array and -1 when it
            // produced null.
            int nReturnValue = 0;

            string[] saFields ={"sDescription","nID"} ;
            // ArrayLists are used because the number of conditions depends on how many filters are
            // set. Every branch appends to both lists together, so index i in one always matches
            // index i in the other.
            ArrayList saRelationalOperator=new ArrayList ();
            ArrayList saLogicalOperator=new ArrayList () ;
            
            
            // Each list below must have a selected item, or SelectedItem.Value throws before the
            // query is built.
            if (ddlOperateType .SelectedItem .Value  != "-1")
            {
                saRelationalOperator.Add("nOperateType");
                saLogicalOperator.Add(EqualsInt(ddlOperateType .SelectedItem .Value));
            }

            if (ddlProductType .SelectedItem .Value  != "-1")
            {
                saRelationalOperator.Add("nProductType");
                saLogicalOperator.Add(EqualsInt(ddlProductType .SelectedItem .Value));
            }

            if (ddlFundType .SelectedItem .Value  != "-1")
            {
                saRelationalOperator.Add("nFundTypeID");
                saLogicalOperator.Add(EqualsInt(ddlFundType .SelectedItem .Value));
            }
                        
            if (ddlPay .SelectedItem .Value  != "-1")
            {
                saRelationalOperator.Add("nPayedMannerID");
                saLogicalOperator.Add(EqualsInt(ddlPay .SelectedItem .Value));
            }
                        
            if (ddlCurrency .SelectedItem .Value  != "-1")
            {
                saRelationalOperator.Add("sCurrencySystemCode");
                // Currency codes are strings, so the value is quoted and any single quote is
                // doubled: a code A'B becomes ='A''B'.
                saLogicalOperator.Add("='"+ddlCurrency .SelectedItem .Value.Replace("'", "''")+"'");
            }
                        
            if (ddlBank .SelectedItem .Value  != "-1")
            {
                saRelationalOperator.Add("nBankID");
                saLogicalOperator.Add(EqualsInt(ddlBank .SelectedItem .Value));
            }

            if (ddlBankAccount .SelectedItem .Value  != "-1")
            {
                saRelationalOperator.Add("sBankAccountCode");
                // Filters on the item text, which is the account code, because the setting column
                // is sBankAccountCode while the item value is nBankAccountID. Quotes are doubled
                // as for currency.
                saLogicalOperator.Add("='"+ddlBankAccount .SelectedItem .Text.Replace("'", "''") +"'");
            }
                       

            if (ddlOperateD .SelectedItem .Value  != "-1")
            {
                saRelationalOperator.Add("nOperateDirection");
                saLogicalOperator.Add(EqualsInt(ddlOperateD .SelectedItem .Value));
            }

            if (ddlBalance .SelectedItem .Value  != "-1")
            {
                saRelationalOperator.Add("nIsBalanced");
                saLogicalOperator.Add(EqualsInt(ddlBalance .SelectedItem .Value));
            }


            // ToArray(typeof(string)) returns an Array that is cast to string[]. When no filter is
            // set, both arrays are empty.
            string[] saTempRelationalOperator =(string [] ) saRelationalOperator.ToArray(typeof(string )) ;
            string[] saTempLogicalOperator =(string [] ) saLogicalOperator.ToArray (typeof(string )) ;
            
            //取得财务设置
            FinanceSettingDB aFinanceSettingDB = new FinanceSettingDB();
            FinanceSettingDetail[] aFinanceSetting = aFinanceSettingDB.GetFinanceSettingInfo(saFields, saTempRelationalOperator, saTempLogicalOperator); 

            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(aFinanceSetting,typeof(  FinanceSettingDetail));

            if (aFinanceSetting  != null )
            {
                dgdFinance.AllowPaging = true;
                // The page count is the ceiling of rows over page size. With 25 rows and PageSize
                // 10, 25 % 10 is 5, so the count is 25/10 + 1 = 3 pages.
                int nTotalItemCount = dt.Rows.Count;
                bool bAtleastSingleData = ( nTotalItemCount == 0) ? false : true;

                int nPageCount;
                int nPageSize = dgdFinance.PageSize;
                if (nTotalItemCount % nPageSize==0)
                    nPageCount = (nTotalItemCount/nPageSize);
                else
                    nPageCount = (nTotalItemCount/nPageSize)+1;

                // An index left past the last page by a larger earlier result is reset to 0. With
                // no rows nPageCount is 0, so any index resets.
                if (nPageCount<=dgdFinance.CurrentPageIndex || dgdFinance.CurrentPageIndex <0)
                    dgdFinance.CurrentPageIndex=0;

                
                if (dgdFinance.SelectedIndex == -1 || dgdFinance.SelectedIndex >= nTotalItemCount )
                    dgdFinance.SelectedIndex = 0;
                dgdFinance.SelectedIndex = 0;
                nReturnValue  = 0;
            }
            else
            {
                // When the fetch returns null the table is emptied and paging is turned off before
                // binding, so the grid shows no rows.
                dt.Clear();
                dgdFinance.AllowPaging = false;
                nReturnValue  = -1;
            }
            // Binding comes after the index check because a paged DataGrid rejects a
            // CurrentPageIndex outside its page range.
            dgdFinance.DataSource = dt;
            dgdFinance.DataBind();
            return nReturnValue ;
        }


		#region WebForm Init generated code

		/// <summary>
		/// Event handlers are attached in InitializeComponent before base.OnInit runs.
		/// CALDETEC_PageInit from PageBase runs last.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 此调用是 ASP.NET Web 窗体设计器所必需的
			//
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
            this.ddlBank.SelectedIndexChanged += new System.EventHandler(this.ddlBank_SelectedIndexChanged);
            this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            this.dgdFinance.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdFinance_PageIndexChanged);
            this.ddlsDebitSubjectName1.SelectedIndexChanged += new System.EventHandler(this.ddlsDebitSubjectName1_SelectedIndexChanged);
            this.ddlsDebitSubjectName2.SelectedIndexChanged += new System.EventHandler(this.ddlsDebitSubjectName2_SelectedIndexChanged);
            this.ddlsCreditSubjectName1.SelectedIndexChanged += new System.EventHandler(this.ddlsCreditSubjectName1_SelectedIndexChanged);
            this.ddlsCreditSubjectName2.SelectedIndexChanged += new System.EventHandler(this.ddlsCreditSubjectName2_SelectedIndexChanged);
            this.ibtSetting.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSetting_Click);
            this.ddlAccountID.SelectedIndexChanged += new System.EventHandler(this.ddlAccountID_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        //数据查询 
        private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinds with the current filter selections and keeps the page index if it is still
            // in range.
            dgdFinanceBind();
        }

        //财务设置
        private void ibtSetting_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Visits only the rows on the grid's current page. For each ticked row it builds a
            // FinanceSettingDetail from the shared selections and writes it with
            // nUpdateFinanceSettingFomrulate, so every ticked row gets the same values, each in
            // its own update call.
            for(int i=0;i<dgdFinance.Items.Count;i++)
            {
                if (((CheckBox)dgdFinance.Items[i].Cells[0].FindControl("chkData")).Checked ==true)
                {
                    //主键赋值
                    FinanceSettingDetail aFinanceSetting = new CALDETEC.Common.Data.FinanceSettingDetail();
                    // The key is read from cell 2's text, so that column must show the bare
                    // integer nID.
                    aFinanceSetting.nID = int.Parse ( dgdFinance.Items[i].Cells[2].Text );
                    
                    //凭证字赋值
                    aFinanceSetting.sVoucherWord = ddlEvidence.SelectedItem .Text ;

                    //核算项目赋值
                    aFinanceSetting.nCreditCheckCode1 = int.Parse( ddlnCreditCheckCode1.SelectedItem.Value);
                    // Each check list must have a selected item. A list left at "所有" is parsed to
                    // -1, and -1 is what gets saved.
                    aFinanceSetting.nCreditCheckCode12 = int.Parse(  ddlnCreditCheckCode12.SelectedItem.Value);
                    aFinanceSetting.nCreditCheckCode2 = int.Parse(  ddlnCreditCheckCode2.SelectedItem.Value);
                    aFinanceSetting.nCreditCheckCode22 = int.Parse(  ddlnCreditCheckCode22.SelectedItem.Value);
                                        
                    aFinanceSetting.nCreditCheckName1 = int.Parse(  ddlnCreditCheckName1.SelectedItem.Value);
                    aFinanceSetting.nCreditCheckName12 = int.Parse(  ddlnCreditCheckName12.SelectedItem.Value);
                    aFinanceSetting.nCreditCheckName2 = int.Parse(  ddlnCreditCheckName2.SelectedItem.Value);
                    aFinanceSetting.nCreditCheckName22 = int.Parse(  ddlnCreditCheckName22.SelectedItem.Value);
                                        
                    aFinanceSetting.nCreditCheckTypeName1 = int.Parse(  ddlnCreditCheckTypeName1.SelectedItem.Value);
                    aFinanceSetting.nCreditCheckTypeName12 = int.Parse(  ddlnCreditCheckTypeName12.SelectedItem.Value);
                    aFinanceSetting.nCreditCheckTypeName2 = int.Parse(  ddlnCreditCheckTypeName2.SelectedItem.Value);
                    aFinanceSetting.nCreditCheckTypeName22 = int.Parse(  ddlnCreditCheckTypeName22.SelectedItem.Value);
                                        
                    aFinanceSetting.nDebitCheckCode1 = int.Parse(  ddlnDebitCheckCode1.SelectedItem.Value);
                    aFinanceSetting.nDebitCheckCode12 = int.Parse(  ddlnDebitCheckCode12.SelectedItem.Value);
                    aFinanceSetting.nDebitCheckCode2 = int.Parse(  ddlnDebitCheckCode2.SelectedItem.Value);
                    aFinanceSetting.nDebitCheckCode22 = int.Parse(  ddlnDebitCheckCode22.SelectedItem.Value);
                                        
                    aFinanceSetting.nDebitCheckName1 = int.Parse(  ddlnDebitCheckName1.SelectedItem.Value);
                    aFinanceSetting.nDebitCheckName12 = int.Parse(  ddlnDebitCheckName12.SelectedItem.Value);
                    aFinanceSetting.nDebitCheckName2 = int.Parse(  ddlnDebitCheckName2.SelectedItem.Value);
                    aFinanceSetting.nDebitCheckName22 = int.Parse(  ddlnDebitCheckName22.SelectedItem.Value);
                                        
                    aFinanceSetting.nDebitCheckTypeName1 = int.Parse(  ddlnDebitCheckTypeName1.SelectedItem.Value);
                    aFinanceSetting.nDebitCheckTypeName12 = int.Parse(  ddlnDebitCheckTypeName12.SelectedItem.Value);
                    aFinanceSetting.nDebitCheckTypeName2 = int.Parse(  ddlnDebitCheckTypeName2.SelectedItem.Value);
                    aFinanceSetting.nDebitCheckTypeName22 = int.Parse(  ddlnDebitCheckTypeName22.SelectedItem.Value);

                    //贷方科目赋值
                    aFinanceSetting.sCreditSubjectCode1 = txtsCreditSubjectCode1.Text ;
                    // Codes come from the text boxes and names from the lists' visible text, so a
                    // saved code and name need not match. With no subject chosen, the code is "-1"
                    // and the name is "所有".
                    aFinanceSetting.sCreditSubjectCode2 = txtsCreditSubjectCode2.Text;
                    aFinanceSetting.sCreditSubjectName1 = this.ddlsCreditSubjectName1 .SelectedItem .Text;
                    aFinanceSetting.sCreditSubjectName2 = ddlsCreditSubjectName2 .SelectedItem .Text;

                    //借方科目赋值
                    aFinanceSetting.sDebitSubjectCode1 = txtsDebitSubjectCode1.Text;
                    aFinanceSetting.sDebitSubjectCode2 = txtsDebitSubjectCode2.Text;
                    aFinanceSetting.sDebitSubjectName1 = ddlsDebitSubjectName1.SelectedItem .Text;
                    aFinanceSetting.sDebitSubjectName2 = ddlsDebitSubjectName2 .SelectedItem .Text;
                   
                    // A new data access object is created for each ticked row.
                    FinanceSettingDB aFinanceSettingDB = new CALDETEC.DataAccess.FinanceSettingDB();
                    int nResult = aFinanceSettingDB.nUpdateFinanceSettingFomrulate(aFinanceSetting);
                }    
            }
        }

        //切换账套
        private void ddlAccountID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Switching the account set reloads the subject lists and also resets every check
            // list, because initData refills both.
            initData();
        }

        //借方科目1  
        private void ddlsDebitSubjectName1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Keeps the code box in step with the chosen subject; picking "所有" writes "-1".
            txtsDebitSubjectCode1.Text = ddlsDebitSubjectName1.SelectedItem.Value;
        }

        //借方科目2
        private void ddlsDebitSubjectName2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same as above for the second debit subject.
            txtsDebitSubjectCode2.Text = ddlsDebitSubjectName2.SelectedItem.Value;

        }

        //贷方科目1       
        private void ddlsCreditSubjectName1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same as above for the first credit subject.
            txtsCreditSubjectCode1.Text = ddlsCreditSubjectName1.SelectedItem.Value;
        }

        //贷方科目2
        private void ddlsCreditSubjectName2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same as above for the second credit subject.
            txtsCreditSubjectCode2.Text = ddlsCreditSubjectName2.SelectedItem.Value;
        }

        //翻页索引
        private void dgdFinance_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new index is stored first, because dgdFinanceBind validates it and binds with
            // CurrentPageIndex.
            this.dgdFinance.CurrentPageIndex = e.NewPageIndex;
            dgdFinanceBind();

        }

        //银行帐号
        private void ddlBank_SelectedIndexChanged(object sender, System.EventArgs e)
        {
           // Removes the previous bank's accounts before InitBankAccount loads those of the new
           // selection. Choosing "所有" queries with nBankID =-1.
           ddlBankAccount .Items .Clear();
           InitBankAccount();
        }

        //全选
        private void btnAll_Click(object sender, System.EventArgs e)
        {
            // Ticks only rows on the current page, since the grid's Items hold just that page.
            // Nothing is saved until ibtSetting_Click runs.
            for(int i=0;i<dgdFinance.Items .Count;i++)
            {
                ((CheckBox)dgdFinance .Items[i].Cells[0].FindControl("chkData")).Checked =true;    
            }
        }

        //全不选
        private void btnNo_Click(object sender, System.EventArgs e)
        {
            // Clears the ticks on the current page only; rows on other pages are not affected.
            for(int i=0;i<dgdFinance .Items .Count ;i++)
            {
                ((CheckBox)dgdFinance .Items[i].Cells[0].FindControl("chkData")).Checked =false;    
            }                
        }
	}
}
