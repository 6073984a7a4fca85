/*
 * Builds the print-template page. After the session check, Page_Load asks
 * BLL.PrintModel.PrintModel for one XML string per kind of printed document and keeps each in its
 * own field, then builds the fee-type option list. Hospital-specific templates take the session
 * hospital ID, the medical-record ones also take the hospital name, and the rest take an empty
 * string or nothing. The fields are protected or public so the page markup, which derives from
 * this class, can write them out. getFeeType is the static query behind the fee-type list.
 */
namespace Web.PrintModel
{
    using DAL;
    using System;
    using System.Collections;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    public class PrintModel : Page
    {
        protected string strPrtMPath = "";
        /// <summary>
        /// Copied from session at the start of Page_Load and passed to the per-hospital template
        /// calls.
        /// </summary>
        private string HospitalID = "";
        private string HospitalName = "";
        /// <summary>
        /// Holds ready-made HTML &lt;option&gt; markup rather than a single value, and is rebuilt
        /// by BindFeeType on every load.
        /// </summary>
        public string strFeeType = "";
        protected Web.UserCtrl.TitleTool TitleTool1;
        /// <summary>
        /// Each xml field gets the string returned by one template call below. All start empty and
        /// are refilled on every request, postbacks included.
        /// </summary>
        protected string xmlBottleSlip = "";
        protected string xmlClass = "";
        protected string xmlDetail = "";
        protected string xmlDrugDispenseDetail = "";
        protected string xmlDrugDispenseMaster = "";
        protected string xmlDrugExport = "";
        protected string xmlDrugImport = "";
        protected string xmlExamApplyNote = "";
        protected string xmliBillClass = "";
        protected string xmliBillDetail = "";
        protected string xmliBillInsurance = "";
        protected string xmliBillInvoice = "";
        protected string xmliBillInvoiceDetail = "";
        protected string xmlIDoct_CustomizeInfo = "";
        protected string xmlInsermExport = "";
        protected string xmlInsurance = "";
        protected string xmlInsuriBillSum = "";
        protected string xmlInsuriBillSum_Year = "";
        protected string xmlInsuroBillInsurClass = "";
        protected string xmlInsuroBillInsurField = "";
        protected string xmlInsuroBillSum = "";
        protected string xmlInsuroBillSum_Year = "";
        protected string xmlInsurSpecialiBillSum = "";
        protected string xmlInsurSpecialoBillSum = "";
        protected string xmlInstrmImport = "";
        protected string xmlInurseFee = "";
        protected string xmlInurseOrder = "";
        protected string xmlInvoice = "";
        protected string xmlLabApplyNote = "";
        protected string xmlMaterlExport = "";
        protected string xmlMaterlImport = "";
        protected string xmlMaterlInventory = "";
        protected string xmlMrAdmission = "";
        protected string xmlMrDiagnosis = "";
        protected string xmlMrDiagnosis2 = "";
        protected string xmlMrOperation = "";
        protected string xmlObsBottleSlip = "";
        protected string xmlObsBottleSlipDetial = "";
        protected string xmlOrderExec = "";
        protected string xmlPatientInfo = "";
        protected string xmlPatMasterInfo = "";
        protected string xmlPreFeeClass = "";
        protected string xmlPreFeeDetail = "";
        protected string xmlPreFeeInvoice = "";
        protected string xmlRegistClass = "";
        protected string xmlRegistDetail = "";
        protected string xmlRegistInsurance = "";
        protected string xmlRegistInvoice = "";
        protected string xmloDoct_LogInfo = "";
        protected string xmloDoctExecList = "";
        protected string xmloDoctExecListDetial = "";
        protected string xmloDoctOrder = "";
        protected string XmlReRecipeDetailInfo = "";
        protected string XmlReRecipeMasterInfo = "";
        protected string xmlSumClass = "";

        /// <summary>
        /// Builds strFeeType for the session hospital. Fee types "Self" and "Insured" produce the
        /// all option followed by &lt;option value=Self&gt;Self&lt;/option&gt;&lt;option
        /// value=Insured&gt;Insured&lt;/option&gt;.
        /// </summary>
        private void BindFeeType()
        {
            ArrayList fieldList = new ArrayList();
            // The where list carries raw condition text such as HospitalID='H01', with the session
            // value concatenated in as it stands.
            fieldList.Add("HospitalID='" + base.Session["HospitalID"].ToString().Trim() + "'");
            new ListItem("==全部==", "");
            DataTable feeTypeInfo = getFeeType(fieldList).Tables[0];
            // The leading option has an empty value, is preselected and stands for all fee types.
            this.strFeeType = "<option value=\"\" selected>==全部==</option>";
            // Appends one option per row, using the trimmed FeeType as both value and text, in the
            // "No" order that getFeeType returns.
            for (int i = 0; i < feeTypeInfo.Rows.Count; i++)
            {
                PrintModel printModel = this;
                printModel.strFeeType = printModel.strFeeType + "<option value=" + feeTypeInfo.Rows[i]["FeeType"].ToString().Trim() + ">" + feeTypeInfo.Rows[i]["FeeType"].ToString().Trim() + "</option>";
            }
        }

        /// <summary>
        /// Reads six columns from G_B_Fee_Type ordered by No. A null list passes null as the
        /// condition argument, so no filter is applied. Otherwise the conditions in al are used.
        /// </summary>
        public static DataSet getFeeType(ArrayList al)
        {
            string[] fromList = new string[] { "G_B_Fee_Type" };
            string[] resultList = new string[] { "FeeType", "PriceNumerator", "PriceDenominator", "PriceFlag", "InvoicePrintFlag", "ArrearageFlag" };
            ArrayList where = al;
            // This empty DataSet is always replaced by the result of one of the two calls below.
            DataSet dsFeeType = new DataSet();
            if (where == null)
            {
                dsFeeType = BLL.DBSelect.SeletMutDS(fromList, resultList, null, "No", true);
                return dsFeeType;
            }
            dsFeeType = BLL.DBSelect.SeletMutDS(fromList, resultList, al, "No", true);
            return dsFeeType;
        }

        /// <summary>
        /// ChkSession and SetHeaderNoCache run first, ahead of every Session read below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            HisControl.HisLogin.ChkSession("");
            HisControl.HisLogin.SetHeaderNoCache();
            // The title entry's script sets href to '', which reloads the current page.
            this.TitleTool1.Add("票据模板", "document.location.href='';");
            // HospitalID and HospitalName must both be in session. Calling ToString on a missing
            // entry throws NullReferenceException before any template loads.
            this.HospitalID = base.Session["HospitalID"].ToString().Trim();
            this.HospitalName = base.Session["HospitalName"].ToString().Trim();
            // Registration templates come in four parts: Invoice, Class, Detail and
            // Insurance_Regist.
            this.xmlRegistInvoice = BLL.PrintModel.PrintModel.GetRegistXmlInVoice("Invoice", this.HospitalID);
            this.xmlRegistClass = BLL.PrintModel.PrintModel.GetRegistXmlInVoice("Class", this.HospitalID);
            this.xmlRegistDetail = BLL.PrintModel.PrintModel.GetRegistXmlInVoice("Detail", this.HospitalID);
            this.xmlRegistInsurance = BLL.PrintModel.PrintModel.GetRegistXmlInVoice("Insurance_Regist", this.HospitalID);
            // The same part names go to GetXmlInVoice, plus SumClass, with Insurance_Obill for the
            // insurance part.
            this.xmlInvoice = BLL.PrintModel.PrintModel.GetXmlInVoice("Invoice", this.HospitalID);
            this.xmlClass = BLL.PrintModel.PrintModel.GetXmlInVoice("Class", this.HospitalID);
            this.xmlSumClass = BLL.PrintModel.PrintModel.GetXmlInVoice("SumClass", this.HospitalID);
            this.xmlDetail = BLL.PrintModel.PrintModel.GetXmlInVoice("Detail", this.HospitalID);
            this.xmlInsurance = BLL.PrintModel.PrintModel.GetXmlInVoice("Insurance_Obill", this.HospitalID);
            // GetXmliBillInvoice takes the parts with Insurance_Ibill and an extra InvoiceDetail
            // part.
            this.xmliBillInvoice = BLL.PrintModel.PrintModel.GetXmliBillInvoice("Invoice", this.HospitalID);
            this.xmliBillClass = BLL.PrintModel.PrintModel.GetXmliBillInvoice("Class", this.HospitalID);
            this.xmliBillDetail = BLL.PrintModel.PrintModel.GetXmliBillInvoice("Detail", this.HospitalID);
            this.xmliBillInsurance = BLL.PrintModel.PrintModel.GetXmliBillInvoice("Insurance_Ibill", this.HospitalID);
            this.xmliBillInvoiceDetail = BLL.PrintModel.PrintModel.GetXmliBillInvoice("InvoiceDetail", this.HospitalID);
            // Prefee templates take only a part name, with no hospital argument.
            this.xmlPreFeeInvoice = BLL.PrintModel.PrintModel.GetXmlPreFeeInvoice("Invoice");
            this.xmlPreFeeClass = BLL.PrintModel.PrintModel.GetXmlPreFeeInvoice("Class");
            this.xmlPreFeeDetail = BLL.PrintModel.PrintModel.GetXmlPreFeeInvoice("Detail");
            // Stock and order templates get an empty string argument. The inventory template takes
            // no argument at all.
            this.xmlDrugImport = BLL.PrintModel.PrintModel.GetXmlDrugImport("");
            this.xmlDrugExport = BLL.PrintModel.PrintModel.GetXmlDrugExport("");
            this.xmlMaterlImport = BLL.PrintModel.PrintModel.GetXmlMaterlImport("");
            this.xmlMaterlExport = BLL.PrintModel.PrintModel.GetXmlMaterlExport("");
            this.xmlMaterlInventory = BLL.PrintModel.PrintModel.GetXmlInventory();
            this.xmlInurseOrder = BLL.PrintModel.PrintModel.GetXmlBottleSlip("");
            this.xmlInstrmImport = BLL.PrintModel.PrintModel.GetXmlInstrmImport("");
            this.xmlInsermExport = BLL.PrintModel.PrintModel.GetXmlInstrmExport("");
            this.xmlBottleSlip = BLL.PrintModel.PrintModel.GetXmlBottleSlip("");
            this.xmloDoctOrder = BLL.PrintModel.PrintModel.GetXmloDoctOrder("");
            this.xmlObsBottleSlip = BLL.PrintModel.PrintModel.GetXmloNurseExecList("");
            this.xmlObsBottleSlipDetial = BLL.PrintModel.PrintModel.GetXmloNurseExecListDetial("");
            this.xmloDoctExecList = BLL.PrintModel.PrintModel.GetXmloDoctExecList("");
            this.xmloDoctExecListDetial = BLL.PrintModel.PrintModel.GetXmloNurseExecListDetial("");
            // Medical-record parts also receive the hospital name.
            this.xmlMrAdmission = BLL.PrintModel.PrintModel.GetXmlMr("Admission", this.HospitalID, this.HospitalName);
            this.xmlMrDiagnosis = BLL.PrintModel.PrintModel.GetXmlMr("Diagnosis", this.HospitalID, this.HospitalName);
            this.xmlMrDiagnosis2 = BLL.PrintModel.PrintModel.GetXmlMr("Diagnosis2", this.HospitalID, this.HospitalName);
            this.xmlMrOperation = BLL.PrintModel.PrintModel.GetXmlMr("Operation", this.HospitalID, this.HospitalName);
            this.xmlDrugDispenseMaster = BLL.PrintModel.PrintModel.GetXmlDrugDispense("Master", this.HospitalID);
            this.xmlDrugDispenseDetail = BLL.PrintModel.PrintModel.GetXmlDrugDispense("Detail", this.HospitalID);
            this.xmlExamApplyNote = BLL.PrintModel.PrintModel.GetXmlExamApplyNote("");
            this.xmlLabApplyNote = BLL.PrintModel.PrintModel.GetXmlLabApplyNote("");
            // Insurance summary templates, per visit type and per year, take only the hospital ID.
            this.xmlInsuroBillInsurClass = BLL.PrintModel.PrintModel.GetXmloBillInsurClass(this.HospitalID);
            this.xmlInsuroBillInsurField = BLL.PrintModel.PrintModel.GetXmloBillInsurMaster(this.HospitalID);
            this.xmlInsuroBillSum = BLL.PrintModel.PrintModel.GetXmloBillSum(this.HospitalID);
            this.xmlInsuriBillSum = BLL.PrintModel.PrintModel.GetXmliBillSum(this.HospitalID);
            this.xmlInsurSpecialoBillSum = BLL.PrintModel.PrintModel.GetXmlSpecialoBillSum(this.HospitalID);
            this.xmlInsurSpecialiBillSum = BLL.PrintModel.PrintModel.GetXmlSpecialiBillSum(this.HospitalID);
            this.xmlInsuroBillSum_Year = BLL.PrintModel.PrintModel.GetXmloBillSum_Year(this.HospitalID);
            this.xmlInsuriBillSum_Year = BLL.PrintModel.PrintModel.GetXmliBillSum_Year(this.HospitalID);
            this.xmlPatientInfo = BLL.PrintModel.PrintModel.GetXmlPatientInfo(this.HospitalID);
            this.xmlInurseFee = BLL.PrintModel.PrintModel.GetXmlFeeInfo(this.HospitalID);
            this.xmlPatMasterInfo = BLL.PrintModel.PrintModel.GetXmlPatMasterInfo(this.HospitalID);
            this.XmlReRecipeMasterInfo = BLL.PrintModel.PrintModel.GetXmlReRecipeInfo(this.HospitalID, "Master");
            this.XmlReRecipeDetailInfo = BLL.PrintModel.PrintModel.GetXmlReRecipeInfo(this.HospitalID, "Detail");
            this.xmlIDoct_CustomizeInfo = BLL.PrintModel.PrintModel.GetIDoct_CustomizeInfo(this.HospitalID);
            this.xmloDoct_LogInfo = BLL.PrintModel.PrintModel.GetoDoct_LogInfo(this.HospitalID);
            // Runs last and reads Session HospitalID again on its own.
            this.BindFeeType();
        }
    }
}
