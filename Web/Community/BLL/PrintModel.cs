// The print models of the HIS (namespace BLL.PrintModel): the saved models (table PrintModel) and,
// for each kind of bill, the XML list of the fields a model can print (table PrintModel_Field:
// PMType, Part, HospitalID, FieldName, FieldText, ordered by FieldNo).
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using DAL;

namespace BLL.PrintModel
{
    /// <summary>
    /// All members are static, and each call runs its own query through SqlHelper on CBase.strConn;
    /// nothing is cached, so every call reads the tables again.
    /// </summary>
    public static class PrintModel
    {
        /// <summary>
        /// Despite its name, this overload ignores the type and lists every model of the hospital,
        /// sorted by name.
        /// </summary>
        public static DataTable GetPrtMNameByType(string hospitalId)
        {
            // Tables[0] is the only result set the select yields; an unknown hospital gives an
            // empty table, not null.
            return SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, "select PrtModelID,PrtModelName,PrtMPath,PMType from PrintModel where HospitalID=@HospitalID order by PrtModelName",
                new SqlParameter("@HospitalID", hospitalId)).Tables[0];
        }

        /// <summary>
        /// Narrows the same select to one PMType as well, so both overloads return the same four
        /// columns and can bind to the same list.
        /// </summary>
        public static DataTable GetPrtMNameByType(string type, string hospitalId)
        {
            return SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, "select PrtModelID,PrtModelName,PrtMPath,PMType from PrintModel where PMType=@PMType and HospitalID=@HospitalID order by PrtModelName",
                new SqlParameter("@PMType", type), new SqlParameter("@HospitalID", hospitalId)).Tables[0];
        }

        /// <summary>The fields of one part of a bill as &lt;Fields&gt;&lt;Field Name=".." Text=".."/&gt;...&lt;/Fields&gt;;
        /// an empty hospital takes the fields every hospital shares.</summary>
        public static string FieldXml(string type, string part, string hospitalId)
        {
            // A null part or hospital becomes "". The OR takes the hospital's own rows plus the
            // shared rows with HospitalID '' in one FieldNo order: hospital "H1" gets both, while
            // "" gets only the shared rows. A field defined in both places appears twice.
            DataTable dt = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text,
                "select FieldName,FieldText from PrintModel_Field where PMType=@PMType and Part=@Part and (HospitalID=@HospitalID or HospitalID='') order by FieldNo",
                new SqlParameter("@PMType", type), new SqlParameter("@Part", part ?? ""), new SqlParameter("@HospitalID", hospitalId ?? "")).Tables[0];
            StringBuilder sb = new StringBuilder("<Fields>");
            // Both values are trimmed and attribute-encoded, so quotes, ampersands and less-than
            // signs in a name or text cannot break the attribute; an empty result gives just
            // <Fields></Fields>.
            foreach (DataRow r in dt.Rows)
                sb.AppendFormat("<Field Name=\"{0}\" Text=\"{1}\"/>", HttpUtility.HtmlAttributeEncode(r["FieldName"].ToString().Trim()), HttpUtility.HtmlAttributeEncode(r["FieldText"].ToString().Trim()));
            return sb.Append("</Fields>").ToString();
        }

        /// <summary>
        /// The wrappers below fix the PMType string of each bill and pass the part and hospital on;
        /// changing a string here changes which PrintModel_Field rows the bill gets.
        /// </summary>
        public static string GetRegistXmlInVoice(string part, string hospitalId) { return FieldXml("RegistInvoice", part, hospitalId); }
        public static string GetXmlInVoice(string part, string hospitalId) { return FieldXml("oBillInvoice", part, hospitalId); }
        public static string GetXmliBillInvoice(string part, string hospitalId) { return FieldXml("iBillInvoice", part, hospitalId); }
        /// <summary>
        /// Passes an empty hospital, so this bill only ever gets the shared fields.
        /// </summary>
        public static string GetXmlPreFeeInvoice(string part) { return FieldXml("PreFeeInvoice", part, ""); }
        public static string GetXmlDrugDispense(string part, string hospitalId) { return FieldXml("DrugDispense", part, hospitalId); }
        /// <summary>
        /// Takes the hospital before the part, the reverse of the wrappers around it; callers must
        /// keep that order.
        /// </summary>
        public static string GetXmlReRecipeInfo(string hospitalId, string part) { return FieldXml("ReRecipe", part, hospitalId); }
        /// <summary>The medical record's fields; the hospital's name heads the form.</summary>
        public static string GetXmlMr(string part, string hospitalId, string hospitalName)
        {
            // Only the opening tag matches, because the closing "</Fields>" does not contain
            // "<Fields>" and field texts have their "<" encoded. The name is attribute-encoded,
            // and a null name gives an empty Hospital attribute.
            return FieldXml("Mr", part, hospitalId).Replace("<Fields>", "<Fields Hospital=\"" + HttpUtility.HtmlAttributeEncode(hospitalName ?? "") + "\">");
        }
        /// <summary>
        /// From here on the part is "", so these bills read only rows stored with an empty Part.
        /// </summary>
        public static string GetXmlBottleSlip(string hospitalId) { return FieldXml("BottleSlip", "", hospitalId); }
        public static string GetXmlDrugExport(string hospitalId) { return FieldXml("DrugExport", "", hospitalId); }
        public static string GetXmlDrugImport(string hospitalId) { return FieldXml("DrugImport", "", hospitalId); }
        public static string GetXmlExamApplyNote(string hospitalId) { return FieldXml("ExamApplyNote", "", hospitalId); }
        public static string GetXmlLabApplyNote(string hospitalId) { return FieldXml("LabApplyNote", "", hospitalId); }
        public static string GetXmlInstrmExport(string hospitalId) { return FieldXml("InstrmExport", "", hospitalId); }
        public static string GetXmlInstrmImport(string hospitalId) { return FieldXml("InstrmImport", "", hospitalId); }
        public static string GetXmlMaterlExport(string hospitalId) { return FieldXml("MaterlExport", "", hospitalId); }
        public static string GetXmlMaterlImport(string hospitalId) { return FieldXml("MaterlImport", "", hospitalId); }
        /// <summary>
        /// Neither a part nor a hospital is given, so only shared rows with an empty Part come
        /// back.
        /// </summary>
        public static string GetXmlInventory() { return FieldXml("MaterlInventory", "", ""); }
        public static string GetXmlFeeInfo(string hospitalId) { return FieldXml("iNurseFee", "", hospitalId); }
        public static string GetXmlPatMasterInfo(string hospitalId) { return FieldXml("PatMaster", "", hospitalId); }
        public static string GetXmlPatientInfo(string hospitalId) { return FieldXml("Patient", "", hospitalId); }
        public static string GetXmlSpecialiBillSum(string hospitalId) { return FieldXml("SpecialiBillSum", "", hospitalId); }
        public static string GetXmlSpecialoBillSum(string hospitalId) { return FieldXml("SpecialoBillSum", "", hospitalId); }
        public static string GetXmliBillSum(string hospitalId) { return FieldXml("iBillSum", "", hospitalId); }
        public static string GetXmliBillSum_Year(string hospitalId) { return FieldXml("iBillSum_Year", "", hospitalId); }
        public static string GetXmloBillSum(string hospitalId) { return FieldXml("oBillSum", "", hospitalId); }
        public static string GetXmloBillSum_Year(string hospitalId) { return FieldXml("oBillSum_Year", "", hospitalId); }
        /// <summary>
        /// oBillInsur is read in two parts, Class and Master, through separate wrappers;
        /// oNurseExecList is read likewise in "" and Detail below.
        /// </summary>
        public static string GetXmloBillInsurClass(string hospitalId) { return FieldXml("oBillInsur", "Class", hospitalId); }
        public static string GetXmloBillInsurMaster(string hospitalId) { return FieldXml("oBillInsur", "Master", hospitalId); }
        public static string GetXmloDoctExecList(string hospitalId) { return FieldXml("oDoctExecList", "", hospitalId); }
        public static string GetXmloDoctOrder(string hospitalId) { return FieldXml("oDoctOrder", "", hospitalId); }
        public static string GetXmloNurseExecList(string hospitalId) { return FieldXml("oNurseExecList", "", hospitalId); }
        public static string GetXmloNurseExecListDetial(string hospitalId) { return FieldXml("oNurseExecList", "Detail", hospitalId); }
        public static string GetIDoct_CustomizeInfo(string hospitalId) { return FieldXml("iDoctCustomize", "", hospitalId); }
        public static string GetoDoct_LogInfo(string hospitalId) { return FieldXml("oDoctLog", "", hospitalId); }
    }
}
