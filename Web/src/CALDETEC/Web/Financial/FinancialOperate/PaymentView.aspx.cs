/*
 * Code-behind for a Web Forms page that shows a single payment record through label and text-box
 * pairs: debit and credit accounting subjects, debit and credit products, amounts, exchange rates,
 * fees, audit data, receipt data and creator data. OnInit subscribes Page_Load to the Load event.
 * On the first request Page_Load goes through PageRefresh to PaymentDisplay, and on postbacks it
 * skips that chain. The cancel handler writes a client script that shows an alert and closes the
 * browser window. The save handler's block runs only when page validation has succeeded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.BusinessRules.RSFinancial;
using CALDETEC.BusinessRules.RSProducts;
using CALDETEC.BusinessRules.RSExchangeRate;
using CALDETEC.BusinessRules.MSSecurity;
using CALDETEC.Web.MyNet;
using System.Data.OleDb;
using Microsoft.Web.UI.WebControls;
using Word;

namespace CALDETEC.Web.Financial.FinancialOperate
{
    /// <summary>
    /// Derives from System.Web.UI.Page, so ASP.NET drives it through the normal page lifecycle
    /// (Init, Load, postback events, Render) on a fresh instance for every request.
    /// </summary>
    public class PaymentView : System.Web.UI.Page
    {
        /// <summary>
        /// Each protected control field is bound at runtime to the control with the same ID in the
        /// page markup, and the runtime-generated page class derives from this one. Renaming a
        /// field without changing the markup ID leaves the field null. Labels and text boxes come
        /// in pairs named after the same payment column.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblnProductType;
        protected System.Web.UI.WebControls.TextBox txtnProductType;
        protected System.Web.UI.WebControls.Label lblnPayedMannerID;
        protected System.Web.UI.WebControls.TextBox txtnPayedMannerID;
        /// <summary>
        /// Debit and credit subjects each have two slots, 1 and 2, and each slot holds a code box
        /// and a name box. The debit and credit sides use the same naming scheme.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblsDebitSubjectCode1;
        protected System.Web.UI.WebControls.TextBox txtsDebitSubjectCode1;
        protected System.Web.UI.WebControls.Label lblsDebitSubjectName1;
        protected System.Web.UI.WebControls.TextBox txtsDebitSubjectName1;
        protected System.Web.UI.WebControls.Label lblsDebitSubjectCode2;
        protected System.Web.UI.WebControls.TextBox txtsDebitSubjectCode2;
        protected System.Web.UI.WebControls.Label lblsDebitSubjectName2;
        protected System.Web.UI.WebControls.TextBox txtsDebitSubjectName2;
        protected System.Web.UI.WebControls.Label lblsCreditSubjectCode1;
        protected System.Web.UI.WebControls.TextBox txtsCreditSubjectCode1;
        protected System.Web.UI.WebControls.Label lblsCreditSubjectName1;
        protected System.Web.UI.WebControls.TextBox txtsCreditSubjectName1;
        protected System.Web.UI.WebControls.Label lblsCreditSubjectCode2;
        protected System.Web.UI.WebControls.TextBox txtsCreditSubjectCode2;
        protected System.Web.UI.WebControls.Label lblsCreditSubjectName2;
        protected System.Web.UI.WebControls.TextBox txtsCreditSubjectName2;
        protected System.Web.UI.WebControls.Label lblsDocket;
        protected System.Web.UI.WebControls.TextBox txtsDocket;
        /// <summary>
        /// The label for the payment-manner name is declared here, but its text box
        /// txtsPayedMannerName is declared separately at the end of the field list.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblsPayedMannerName;
        protected System.Web.UI.WebControls.Label lbldtAuditDate;
        protected System.Web.UI.WebControls.TextBox txtdtAuditDate;
        protected System.Web.UI.WebControls.Label lblsAuditMan;
        protected System.Web.UI.WebControls.TextBox txtsAuditMan;
        protected System.Web.UI.WebControls.Label lblsAuditRemark;
        protected System.Web.UI.WebControls.TextBox txtsAuditRemark;
        protected System.Web.UI.WebControls.Label lblnAuditStatus;
        protected System.Web.UI.WebControls.TextBox txtnAuditStatus;
        protected System.Web.UI.WebControls.Label lblnContractID;
        protected System.Web.UI.WebControls.TextBox txtnContractID;
        protected System.Web.UI.WebControls.Label lbldlConvertAmount;
        protected System.Web.UI.WebControls.TextBox txtdlConvertAmount;
        protected System.Web.UI.WebControls.Label lbldtCreateDate;
        protected System.Web.UI.WebControls.TextBox txtdtCreateDate;
        protected System.Web.UI.WebControls.Label lblsCreator;
        protected System.Web.UI.WebControls.TextBox txtsCreator;
        /// <summary>
        /// Credit amounts have slots 1 and 2, which match the two credit subject slots above.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbldlCreditAmount1;
        protected System.Web.UI.WebControls.TextBox txtdlCreditAmount1;
        protected System.Web.UI.WebControls.Label lbldlCreditAmount2;
        protected System.Web.UI.WebControls.TextBox txtdlCreditAmount2;
        /// <summary>
        /// Credit product fields use four suffixes, 1, 12, 2 and 22, and each suffix has a code, a
        /// name and a type-name pair. Any code that fills these must keep the suffixes aligned
        /// across the three groups.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblsCreditProductCode1;
        protected System.Web.UI.WebControls.TextBox txtsCreditProductCode1;
        protected System.Web.UI.WebControls.Label lblsCreditProductCode12;
        protected System.Web.UI.WebControls.TextBox txtsCreditProductCode12;
        protected System.Web.UI.WebControls.Label lblsCreditProductCode2;
        protected System.Web.UI.WebControls.TextBox txtsCreditProductCode2;
        protected System.Web.UI.WebControls.Label lblsCreditProductCode22;
        protected System.Web.UI.WebControls.TextBox txtsCreditProductCode22;
        protected System.Web.UI.WebControls.Label lblsCreditProductName1;
        protected System.Web.UI.WebControls.TextBox txtsCreditProductName1;
        protected System.Web.UI.WebControls.Label lblsCreditProductName12;
        protected System.Web.UI.WebControls.TextBox txtsCreditProductName12;
        protected System.Web.UI.WebControls.Label lblsCreditProductName2;
        protected System.Web.UI.WebControls.TextBox txtsCreditProductName2;
        protected System.Web.UI.WebControls.Label lblsCreditProductName22;
        protected System.Web.UI.WebControls.TextBox txtsCreditProductName22;
        protected System.Web.UI.WebControls.Label lblsCreditProductTypeName1;
        protected System.Web.UI.WebControls.TextBox txtsCreditProductTypeName1;
        protected System.Web.UI.WebControls.Label lblsCreditProductTypeName12;
        protected System.Web.UI.WebControls.TextBox txtsCreditProductTypeName12;
        protected System.Web.UI.WebControls.Label lblsCreditProductTypeName2;
        protected System.Web.UI.WebControls.TextBox txtsCreditProductTypeName2;
        protected System.Web.UI.WebControls.Label lblsCreditProductTypeName22;
        protected System.Web.UI.WebControls.TextBox txtsCreditProductTypeName22;
        /// <summary>
        /// Debit amounts and debit product fields use the same 1/2 and 1/12/2/22 suffix layout as
        /// the credit side, so a change to one side normally needs the matching change on the
        /// other.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbldlDebitAmount1;
        protected System.Web.UI.WebControls.TextBox txtdlDebitAmount1;
        protected System.Web.UI.WebControls.Label lbldlDebitAmount2;
        protected System.Web.UI.WebControls.TextBox txtdlDebitAmount2;
        protected System.Web.UI.WebControls.Label lblsDebitProductCode1;
        protected System.Web.UI.WebControls.TextBox txtsDebitProductCode1;
        protected System.Web.UI.WebControls.Label lblsDebitProductCode12;
        protected System.Web.UI.WebControls.TextBox txtsDebitProductCode12;
        protected System.Web.UI.WebControls.Label lblsDebitProductCode2;
        protected System.Web.UI.WebControls.TextBox txtsDebitProductCode2;
        protected System.Web.UI.WebControls.Label lblsDebitProductCode22;
        protected System.Web.UI.WebControls.TextBox txtsDebitProductCode22;
        protected System.Web.UI.WebControls.Label lblsDebitProductName1;
        protected System.Web.UI.WebControls.TextBox txtsDebitProductName1;
        protected System.Web.UI.WebControls.Label lblsDebitProductName12;
        protected System.Web.UI.WebControls.TextBox txtsDebitProductName12;
        protected System.Web.UI.WebControls.Label lblsDebitProductName2;
        protected System.Web.UI.WebControls.TextBox txtsDebitProductName2;
        protected System.Web.UI.WebControls.Label lblsDebitProductName22;
        protected System.Web.UI.WebControls.TextBox txtsDebitProductName22;
        protected System.Web.UI.WebControls.Label lblsDebitProductTypeName1;
        protected System.Web.UI.WebControls.TextBox txtsDebitProductTypeName1;
        protected System.Web.UI.WebControls.Label lblsDebitProductTypeName12;
        protected System.Web.UI.WebControls.TextBox txtsDebitProductTypeName12;
        protected System.Web.UI.WebControls.Label lblsDebitProductTypeName2;
        protected System.Web.UI.WebControls.TextBox txtsDebitProductTypeName2;
        protected System.Web.UI.WebControls.Label lblsDebitProductTypeName22;
        protected System.Web.UI.WebControls.TextBox txtsDebitProductTypeName22;
        protected System.Web.UI.WebControls.Label lblnExchangeProductID;
        protected System.Web.UI.WebControls.TextBox txtnExchangeProductID;
        /// <summary>
        /// The fixed and paid currency code boxes sit beside the in and out exchange rates and the
        /// converted amount, and together they describe the currency conversion on the payment.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblsFixedCurrencySystemCode;
        protected System.Web.UI.WebControls.TextBox txtsFixedCurrencySystemCode;
        protected System.Web.UI.WebControls.Label lblnHistoryStatus;
        protected System.Web.UI.WebControls.TextBox txtnHistoryStatus;
        protected System.Web.UI.WebControls.Label lbldlInExchangeRate;
        protected System.Web.UI.WebControls.TextBox txtdlInExchangeRate;
        protected System.Web.UI.WebControls.Label lbldlLateFee;
        protected System.Web.UI.WebControls.TextBox txtdlLateFee;
        protected System.Web.UI.WebControls.Label lbldlOutExchangeRate;
        protected System.Web.UI.WebControls.TextBox txtdlOutExchangeRate;
        protected System.Web.UI.WebControls.Label lblnOutputStatus;
        protected System.Web.UI.WebControls.TextBox txtnOutputStatus;
        protected System.Web.UI.WebControls.Label lblsPayedCurrencySystemCode;
        protected System.Web.UI.WebControls.TextBox txtsPayedCurrencySystemCode;
        protected System.Web.UI.WebControls.Label lblnPaymentID;
        protected System.Web.UI.WebControls.TextBox txtnPaymentID;
        protected System.Web.UI.WebControls.Label lbldlPosFee;
        protected System.Web.UI.WebControls.TextBox txtdlPosFee;
        protected System.Web.UI.WebControls.Label lblnProcessID;
        protected System.Web.UI.WebControls.TextBox txtnProcessID;
        protected System.Web.UI.WebControls.Label lblsProcessName;
        protected System.Web.UI.WebControls.TextBox txtsProcessName;
        protected System.Web.UI.WebControls.Label lblnProductID;
        protected System.Web.UI.WebControls.TextBox txtnProductID;
        protected System.Web.UI.WebControls.Label lblsProductName;
        protected System.Web.UI.WebControls.TextBox txtsProductName;
        protected System.Web.UI.WebControls.Label lblnProjectID;
        protected System.Web.UI.WebControls.TextBox txtnProjectID;
        protected System.Web.UI.WebControls.Label lblsProjectName;
        protected System.Web.UI.WebControls.TextBox txtsProjectName;
        protected System.Web.UI.WebControls.Label lblsReceiptCode;
        protected System.Web.UI.WebControls.TextBox txtsReceiptCode;
        protected System.Web.UI.WebControls.Label lbldtReceiptDate;
        protected System.Web.UI.WebControls.TextBox txtdtReceiptDate;
        protected System.Web.UI.WebControls.Label lblnReceiptID;
        protected System.Web.UI.WebControls.TextBox txtnReceiptID;
        protected System.Web.UI.WebControls.Label lbldtStatusUpdateDate;
        protected System.Web.UI.WebControls.TextBox txtdtStatusUpdateDate;
        protected System.Web.UI.WebControls.Label lblnUserID;
        protected System.Web.UI.WebControls.TextBox txtnUserID;
        protected System.Web.UI.WebControls.Label lblsUserName;
        protected System.Web.UI.WebControls.TextBox txtsUserName;
        protected System.Web.UI.WebControls.Label lblsVoucherWord;
        protected System.Web.UI.WebControls.TextBox txtsVoucherWord;
        /// <summary>
        /// Pairs with lblsPayedMannerName, which is declared further up next to the payment-manner
        /// ID.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsPayedMannerName;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs the refresh only on the initial request. On postbacks the control contents come
            // from view state and posted form data, so user edits survive into the click handlers.
            if (!Page.IsPostBack) PageRefresh();
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit raises the Init event, so Page_Load is
        /// subscribed well before the Load stage fires. Without this override Page_Load would never
        /// be attached by this class.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Adds exactly one Load subscription per request, because OnInit runs once on each new
        /// page instance.
        /// </summary>
        private void InitializeComponent() => Load += new EventHandler(Page_Load);

        /// <summary>
        /// The single entry point Page_Load uses for first-request display. It forwards straight to
        /// PaymentDisplay.
        /// </summary>
        private void PageRefresh() => PaymentDisplay();

        /// <summary>
        /// Called only through PageRefresh, so it runs only when the page is not a postback.
        /// </summary>
        private void PaymentDisplay()
        {
        }

        /// <summary>
        /// Image-button click handler with the standard ImageClickEventArgs signature.
        /// </summary>
        private void ibtCancel_Click(object sender, ImageClickEventArgs e)
        {
            // The script block is a fixed string with no user data. It shows an alert and then
            // calls window.close on the client.
            string strScript = "<script language=javascript>alert('error');window.close();</script>";
            // Response.Write during event handling sends the script into the response ahead of the
            // markup the page renders later, so the browser runs the alert while parsing the top
            // of the document.
            Response.Write(strScript);
        }

        /// <summary>
        /// Image-button click handler for saving. Its work is guarded by the page's validation
        /// result.
        /// </summary>
        private void ibtSave_Click(object sender, ImageClickEventArgs e)
        {
            // Page.IsValid is true only when every validator on the page passed for this postback,
            // so invalid input never reaches the body of this block.
            if (Page.IsValid) 
            {
            }
        }
    }
}
