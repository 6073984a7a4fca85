/*
 * Handles create, update and delete of PrintModel rows for the hospital in session, or otherwise
 * loads one model's stored fields. It then fills many xml* fields with XML from the
 * BLL.PrintModel.PrintModel builders, one per document kind and section. A hospital ID in session
 * is required. Every posted value goes through SqlEncode, and the model ID is forced to a number.
 * The add, mod and del actions return early, so the XML is built only on the default path.
 * Deleting also removes the template file under the PrintFormat folder, but only when its resolved
 * path stays inside that folder.
 */
#region 命名空间
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

using BLL;
using BLL.Admin;
using BLL.PrintModel;
using DAL;
#endregion
namespace Web.PrintModel
{
    public partial class PrintModel_action : System.Web.UI.Page
    {
        /// <summary>
        /// Posted values for the model being edited. On the default path, strPrtMName, strPrtMPath,
        /// strPMType, strFeeType and strFlag are replaced by the stored row when it exists.
        /// strPMType defaults to "0".
        /// </summary>
        protected string strHospitalID = "";
        protected string strPrintMID = "";
        protected string strPrtMName = "";
        protected string strAct = "";
        protected string strPMType = "0";
        protected string strPrtMPath = "";
        protected string strFeeType = "";
        protected string strFlag = "";

        /// <summary>
        /// Each xml* field holds the XML string returned by one builder call at the end of
        /// Page_Load. All of them stay empty for add, mod and del requests.
        /// </summary>
        protected string xmlRegistInvoice = "";
        protected string xmlRegistClass = "";
        protected string xmlRegistDetail = "";
        protected string xmlRegistInsurance = "";

        protected string xmlInvoice = "";
        protected string xmlClass = "";
        protected string xmlSumClass = "";
        protected string xmlDetail = "";
        protected string xmlInsurance = "";

        protected string xmliBillInvoice = "";
        protected string xmliBillClass = "";
        protected string xmliBillDetail = "";
        protected string xmliBillInsurance = "";
        protected string xmliBillInvoiceDetail = "";

        protected string xmlPreFeeInvoice = "";
        protected string xmlPreFeeClass = "";
        protected string xmlPreFeeDetail = "";

        protected string xmlDrugImport = "";
        protected string xmlDrugExport = "";

        protected string xmlInurseOrder = "";
        protected string xmlInstrmImport = "";
        protected string xmlInsermExport = "";

        protected string xmlBottleSlip = "";
        //协议医嘱输液单
        protected string xmlOrderExec = "";

        protected string xmloDoctOrder = "";
        protected string xmlObsBottleSlip = "";
        protected string xmlObsBottleSlipDetial = "";

        protected string xmloDoctExecList = "";
        protected string xmloDoctExecListDetial = "";

        protected string xmlMrAdmission = "";
        protected string xmlMrDiagnosis = "";
        protected string xmlMrDiagnosis2 = "";
        protected string xmlMrOperation = "";

        protected string xmlDrugDispenseMaster = "";
        protected string xmlDrugDispenseDetail = "";

        protected string xmlExamApplyNote = "";
        protected string xmlLabApplyNote = "";

        protected string xmlMaterlImport = "";
        protected string xmlMaterlExport = "";

        protected string xmlInsuroBillInsurClass = "";
        protected string xmlInsuroBillInsurField = "";
        protected string xmlInsuroBillSum = "";
        protected string xmlInsuriBillSum = "";
        protected string xmlInsurSpecialoBillSum = "";
        protected string xmlInsurSpecialiBillSum = "";
        protected string xmlInsuroBillSum_Year = "";
        protected string xmlInsuriBillSum_Year = "";

        protected string xmlInurseFee = "";

        protected string xmlPatientInfo = "";
        protected string xmlPatMasterInfo = "";

        protected string XmlReRecipeMasterInfo = "";
        protected string XmlReRecipeDetailInfo = "";

        protected string xmlMaterlInventory = "";
        protected string xmlIDoct_CustomizeInfo = "";
        //打印-医疗诊断证明
        protected string xmloDoct_LogInfo = "";
        
        /// <summary>
        /// Both fields hold the same trimmed session values as strHospitalID. Some builders get
        /// HospitalID and others get strHospitalID. HospitalName is used only by the GetXmlMr
        /// calls.
        /// </summary>
        private string HospitalID = "";
        private string HospitalName = "";

        /// <summary>
        /// Compares full paths. Before the comparison, GetFullPath resolves ".." segments, and the
        /// root gets exactly one trailing separator, so "C:\PrintFormat" does not match
        /// "C:\PrintFormat2\x". The case-insensitive check suits Windows paths. Any exception from
        /// a malformed path returns false, so nothing is deleted.
        /// </summary>
        private static bool IsInsideFolder(string strBase, string strFile)
        {
            try
            {
                string strRoot = Path.GetFullPath(strBase).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                return Path.GetFullPath(strFile).StartsWith(strRoot, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        private void Page_Load(object sender, System.EventArgs e)
        {

            Response.Expires = 0;
            Response.Cache.SetNoStore();

            // Convert.ToString turns a missing session value into "", so an expired session gives
            // empty strings instead of throwing.
            HospitalID = Convert.ToString(Session["HospitalID"]).Trim();
            HospitalName = Convert.ToString(Session["HospitalName"]).Trim();
            SqlDataReader reader = null;
            // The physical root of the application plus "PrintFormat" is the folder that holds the
            // template files named by PrtMPath.
            string strPath = Request.ServerVariables["APPL_PHYSICAL_PATH"] + "PrintFormat";

            strHospitalID = Convert.ToString(Session["HospitalID"]).Trim();
            // Response.End stops the request here, so no action runs without a hospital in
            // session.
            if (strHospitalID == "")
            {
                Response.Write("超时请重新登录！");
                Response.End();
            }
            
            //取得数据
            if (Request.Form["Act"] != null)
            { strAct = BLL.BLL.SqlEncode(Request.Form["Act"]); }
            // Each form value is optional. Absent values keep the defaults declared on the fields.
            if (Request.Form["Models"] != null)
            { strPrintMID = BLL.BLL.SqlEncode(Request.Form["Models"]); }
            if (Request.Form["PrintName"] != null)
            { strPrtMName = BLL.BLL.SqlEncode(Request.Form["PrintName"]); }                      
            if (Request.Form["PrtMPath"] != null)
            { strPrtMPath = BLL.BLL.SqlEncode(Request.Form["PrtMPath"]); }
            if (Request.Form["select_ModelType"] != null)
            { strPMType = BLL.BLL.SqlEncode(Request.Form["select_ModelType"]); }
            if (Request.Form["FeeType"] != null)
            { strFeeType = BLL.BLL.SqlEncode(Request.Form["FeeType"]); }
            if (Request.Form["Flag"] != null)
            { strFlag = BLL.BLL.SqlEncode(Request.Form["Flag"]); }
        
            

            // An empty or non-numeric model ID becomes "0", for example "12abc" becomes "0". The
            // value is placed unquoted into PrtModelID comparisons, so it is always a plain
            // integer there.
            if (strPrintMID == "")
            {
                strPrintMID = "0";
            }
            long lngPrintMID;
            if (!long.TryParse(strPrintMID, out lngPrintMID))
            {
                strPrintMID = "0";
            }
            switch (strAct)
            {
                // Inserts a row built from the posted fields and the session hospital, reads back
                // a PrtModelID for the same name into strPrintMID, and returns before any XML is
                // built.
                case "add":
                    #region 添加模式
                    {
                        Hashtable ht = new Hashtable();
                        ht.Add("PrtModelName", strPrtMName);
                        ht.Add("HospitalID", strHospitalID);
                        ht.Add("PrtMPath", strPrtMPath);
                        ht.Add("PMType", strPMType);
                        ht.Add("FeeType", strFeeType);
                        ht.Add("Flag", strFlag);
                        DataOper.InsertTable("PrintModel", ht);

                        ArrayList arr = new ArrayList();
                        arr.Add("PrtModelName='" + strPrtMName + "'");
                        // The read-back filters on PrtModelName only, not on hospital. It takes
                        // the top row ordered by PrtModelID under the SeletTable flag passed as
                        // false.
                        reader = DBSelect.SeletTable(new string[] { "PrintModel" }, new string[] { "Top 1 PrtModelID" }, arr, "PrtModelID", false);
                        if (reader.Read())
                        {
                            strPrintMID = Convert.ToString(reader["PrtModelID"]);
                        }
                        reader.Close();
                        return;
                    }
                    #endregion
                case "mod":
                    #region 修改模式
                    {
                        Hashtable ht = new Hashtable();
                        ht.Add("PrtModelName", strPrtMName);
                        ht.Add("HospitalID", strHospitalID);
                        ht.Add("PrtMPath", strPrtMPath);
                        ht.Add("PMType", strPMType);
                        ht.Add("FeeType", strFeeType);
                        ht.Add("Flag", strFlag);
                        // The update matches both the model ID and the session hospital, so a
                        // model that belongs to another hospital is never changed.
                        DataOper.UpdateTable("PrintModel", ht, new string[] { "PrtModelID=" + strPrintMID + " AND HospitalID='" + strHospitalID + "'" });
                        return;
                    }
                    #endregion
                case "del":
                    #region 删除模式
                    {
                        ArrayList arr = new ArrayList();
                        arr.Add("PrtModelID=" + strPrintMID + " AND HospitalID='" + strHospitalID + "'");
                        // The row is read first so that its PrtMPath is known. The row is deleted,
                        // and its file removed, only when a row matches both ID and hospital.
                        reader = DBSelect.SeletTable("PrintModel", new string[] { "*" }, arr);

                        if (reader.Read())
                        {
                            strPrtMPath = Convert.ToString(reader["PrtMPath"]);
                            DataOper.DeleteTable("PrintModel", new string[] { "PrtModelID=" + strPrintMID + " AND HospitalID='" + strHospitalID + "'" });
                            // The file is deleted only if its path resolves inside PrintFormat and
                            // exists. "a.xml" is removed, while a path such as "..\web.config"
                            // resolves outside the folder and is kept. The database row is deleted
                            // either way.
                            if (IsInsideFolder(strPath, strPath + "\\" + strPrtMPath) && System.IO.File.Exists(strPath + "\\" + strPrtMPath))
                            {
                                System.IO.File.Delete(strPath + "\\" + strPrtMPath);
                            }
                        }
                        reader.Close();
                        return;
                    }
                    #endregion
                default:
                    #region 走动作动态取数据
                    {
                        ArrayList arr = new ArrayList();
                        // The model is looked up by ID alone. With ID "0" or no matching row, the
                        // fields keep their posted or default values.
                        arr.Add("PrtModelID=" + strPrintMID);
                        reader = DBSelect.SeletTable("PrintModel", new string[] { "*" }, arr);
                        
                        if (reader.Read())
                        {
                            strPrtMName = Convert.ToString(reader["PrtModelName"]);
                            strPrtMPath = Convert.ToString(reader["PrtMPath"]);
                            strPMType = Convert.ToString(reader["PMType"]);                           
                            strFeeType = Convert.ToString(reader["FeeType"]);
                            // Only Flag is trimmed. The other stored values keep their exact text.
                            strFlag = Convert.ToString(reader["Flag"]).Trim();
                        }
                        reader.Close();
                        break;
                    }
                    #endregion
            }
           
                #region  挂号票据XML
            // Everything from here on runs only on the default path. Each builder call gets a
            // section name and the session hospital.
            xmlRegistInvoice = BLL.PrintModel.PrintModel.GetRegistXmlInVoice("Invoice",HospitalID);
            xmlRegistDetail = BLL.PrintModel.PrintModel.GetRegistXmlInVoice("Detail", HospitalID);
            xmlRegistClass = BLL.PrintModel.PrintModel.GetRegistXmlInVoice("Class", HospitalID);
            xmlRegistInsurance = BLL.PrintModel.PrintModel.GetRegistXmlInVoice("Insurance_Regist", HospitalID);
                #endregion

                #region 门诊收费票据XML

            // The same builder is called once per section name, with strHospitalID, which holds
            // the same value as HospitalID.
            xmlInvoice = BLL.PrintModel.PrintModel.GetXmlInVoice("Invoice",strHospitalID);
            xmlClass = BLL.PrintModel.PrintModel.GetXmlInVoice("Class", strHospitalID);
            xmlSumClass = BLL.PrintModel.PrintModel.GetXmlInVoice("SumClass", strHospitalID);
            xmlDetail = BLL.PrintModel.PrintModel.GetXmlInVoice("Detail", strHospitalID);
            xmlInsurance = BLL.PrintModel.PrintModel.GetXmlInVoice("Insurance_Obill", strHospitalID);
                #endregion

                #region 住院收费票据XML
            xmliBillInvoice = BLL.PrintModel.PrintModel.GetXmliBillInvoice("Invoice", HospitalID);
            xmliBillClass = BLL.PrintModel.PrintModel.GetXmliBillInvoice("Class", HospitalID);
            xmliBillDetail = BLL.PrintModel.PrintModel.GetXmliBillInvoice("Detail", HospitalID);
            xmliBillInsurance = BLL.PrintModel.PrintModel.GetXmliBillInvoice("Insurance_Ibill", HospitalID);
            xmliBillInvoiceDetail = BLL.PrintModel.PrintModel.GetXmliBillInvoice("InvoiceDetail", HospitalID);
               #endregion

                #region 预交金票据XML PreFeeInvoice,PreFeeClass,PreFeeDetail
            // The prepaid-fee builders get only the section name, with no hospital argument.
            xmlPreFeeInvoice = BLL.PrintModel.PrintModel.GetXmlPreFeeInvoice("Invoice");
            xmlPreFeeClass = BLL.PrintModel.PrintModel.GetXmlPreFeeInvoice("Class");
            xmlPreFeeDetail = BLL.PrintModel.PrintModel.GetXmlPreFeeInvoice("Detail");
               #endregion

                #region 药品单据XML

            // The drug and material builders are called with an empty string argument.
            xmlDrugImport = BLL.PrintModel.PrintModel.GetXmlDrugImport("");
            xmlDrugExport = BLL.PrintModel.PrintModel.GetXmlDrugExport("");   
         #endregion
                #region 原材料单据XML
            xmlMaterlImport = BLL.PrintModel.PrintModel.GetXmlMaterlImport("");
           xmlMaterlExport = BLL.PrintModel.PrintModel.GetXmlMaterlExport("");    

         #endregion

                #region 原材料库存明细账打印
            // GetXmlInventory takes no arguments.
            xmlMaterlInventory = BLL.PrintModel.PrintModel.GetXmlInventory();
         #endregion

                #region 住院医嘱单据XML
            //执行单
            xmlInurseOrder = BLL.PrintModel.PrintModel.GetXmlBottleSlip("");
            xmlInstrmImport = BLL.PrintModel.PrintModel.GetXmlInstrmImport("");
            xmlInsermExport = BLL.PrintModel.PrintModel.GetXmlInstrmExport("");
            // This is the same builder and argument as xmlInurseOrder above, so both fields
            // receive the same XML.
            xmlBottleSlip = BLL.PrintModel.PrintModel.GetXmlBottleSlip("");

                #endregion

                #region 门诊医嘱单据XML
            xmloDoctOrder = BLL.PrintModel.PrintModel.GetXmloDoctOrder("");
            //输液单据，输液记录单，输液单明细
            xmlObsBottleSlip = BLL.PrintModel.PrintModel.GetXmloNurseExecList("");
            xmlObsBottleSlipDetial = BLL.PrintModel.PrintModel.GetXmloNurseExecListDetial("");

            //注射单，注射记录单，注射单明细
            xmloDoctExecList = BLL.PrintModel.PrintModel.GetXmloDoctExecList("");
            // Uses GetXmloNurseExecListDetial, the same builder and argument as
            // xmlObsBottleSlipDetial above.
            xmloDoctExecListDetial = BLL.PrintModel.PrintModel.GetXmloNurseExecListDetial("");
               #endregion

                #region MR 打印
            
        
            // The medical-record builders are the only ones that also receive the hospital name,
            // once for each of the four sections.
            xmlMrAdmission = BLL.PrintModel.PrintModel.GetXmlMr("Admission", HospitalID, HospitalName);
            xmlMrDiagnosis = BLL.PrintModel.PrintModel.GetXmlMr("Diagnosis", HospitalID, HospitalName);
            xmlMrDiagnosis2 = BLL.PrintModel.PrintModel.GetXmlMr("Diagnosis2", HospitalID, HospitalName);
            xmlMrOperation = BLL.PrintModel.PrintModel.GetXmlMr("Operation", HospitalID, HospitalName);

                #endregion
                #region 药品发药单/药品分发单据XML

            xmlDrugDispenseMaster = BLL.PrintModel.PrintModel.GetXmlDrugDispense("Master", HospitalID);
            xmlDrugDispenseDetail = BLL.PrintModel.PrintModel.GetXmlDrugDispense("Detail", HospitalID);
         #endregion
                #region 检验申请单/检验申请单 XML

            xmlExamApplyNote = BLL.PrintModel.PrintModel.GetXmlExamApplyNote("");
           xmlLabApplyNote = BLL.PrintModel.PrintModel.GetXmlLabApplyNote("");
         #endregion

                #region 门诊结算分类单据XML
            //医保结算发票
            xmlInsuroBillInsurClass = BLL.PrintModel.PrintModel.GetXmloBillInsurClass(HospitalID);
            // The insurance summary builders take only the hospital ID, one builder per summary
            // kind.
            xmlInsuroBillInsurField = BLL.PrintModel.PrintModel.GetXmloBillInsurMaster(HospitalID);
            xmlInsuroBillSum = BLL.PrintModel.PrintModel.GetXmloBillSum(HospitalID);
            xmlInsuriBillSum = BLL.PrintModel.PrintModel.GetXmliBillSum(HospitalID);
            xmlInsurSpecialoBillSum = BLL.PrintModel.PrintModel.GetXmlSpecialoBillSum(HospitalID);
            xmlInsurSpecialiBillSum = BLL.PrintModel.PrintModel.GetXmlSpecialiBillSum(HospitalID);
            xmlInsuroBillSum_Year = BLL.PrintModel.PrintModel.GetXmloBillSum_Year(HospitalID);
            xmlInsuriBillSum_Year = BLL.PrintModel.PrintModel.GetXmliBillSum_Year(HospitalID);
                #endregion

                #region 住院打印病人费用明细表
            xmlInurseFee = BLL.PrintModel.PrintModel.GetXmlFeeInfo(HospitalID);
                #endregion
                #region 病人基本信息打印

            xmlPatientInfo = BLL.PrintModel.PrintModel.GetXmlPatientInfo(HospitalID);
            xmlPatMasterInfo = BLL.PrintModel.PrintModel.GetXmlPatMasterInfo(HospitalID);

         #endregion
                #region 处方信息

            // The argument order is hospital first and section second, which is the reverse of the
            // other section builders.
            XmlReRecipeMasterInfo = BLL.PrintModel.PrintModel.GetXmlReRecipeInfo(HospitalID,"Master");
            XmlReRecipeDetailInfo = BLL.PrintModel.PrintModel.GetXmlReRecipeInfo(HospitalID, "Detail");
           #endregion

                #region 病历单据打印
            xmlIDoct_CustomizeInfo = BLL.PrintModel.PrintModel.GetIDoct_CustomizeInfo(HospitalID);
            #endregion
                #region 病历单据打印-医疗诊断证明
            // This is the last builder. Page_Load ends after it, and the fields are left for the
            // page to read.
            xmloDoct_LogInfo = BLL.PrintModel.PrintModel.GetoDoct_LogInfo(HospitalID);
            #endregion
        }
    }
}
