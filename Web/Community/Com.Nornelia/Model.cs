// Data objects of the enterprise-information exchange (Com.Nornelia.Model): one row of a table,
// one property a column of the same name.
using System;

namespace Com.Nornelia.Model
{
    /// <summary>A company's detail as the quality supervision sends it (table QYXQ_ZJ).</summary>
    public class QYXQ_ZJInfo
    {
        /// <summary>
        /// A DateTime cannot hold null, so an absent date stays DateTime.MinValue unless the code
        /// filling this object sets it.
        /// </summary>
        public DateTime CLRQ_ZJ { get; set; }
        public string FDDBRSFZJH_ZJ { get; set; }
        public string FDDBR_ZJ { get; set; }
        public string HYBM_ZJ { get; set; }
        public string JYFW_ZJ { get; set; }
        /// <summary>
        /// MSG_DATE, MSG_ID, MSG_OP and MSG_STATUS recur with the same types in QYXX_GSInfo and
        /// QYXX_ZJInfo, so code handling any of the three classes can treat these four alike.
        /// </summary>
        public DateTime MSG_DATE { get; set; }
        public decimal MSG_ID { get; set; }
        /// <summary>
        /// MSG_OP is the only int among the four MSG fields; when unset it reads as 0.
        /// </summary>
        public int MSG_OP { get; set; }
        public string MSG_STATUS { get; set; }
        public string QYLXBM_ZJ { get; set; }
        public string QYMC_ZJ { get; set; }
        public DateTime YYQXZZRQ_ZJ { get; set; }
        public DateTime YYZZFZRQ_ZJ { get; set; }
        /// <summary>
        /// Property names must keep the spelling of their columns, because the names are what tie
        /// each property to its column.
        /// </summary>
        public string YYZZZCH_ZJ { get; set; }
        public string ZCDZ_ZJ { get; set; }
        public string ZCZBBZBM_ZJ { get; set; }
        public decimal ZCZJ_ZJ { get; set; }
    }

    /// <summary>A company registered with industry and commerce (table QYXX_GS).</summary>
    public class QYXX_GSInfo
    {
        /// <summary>
        /// This ID is a decimal, while GSApplyInfo.ID is an int; the two cannot be used
        /// interchangeably without a conversion.
        /// </summary>
        public decimal ID { get; set; }
        public DateTime CLRQ_GS { get; set; }
        /// <summary>
        /// CYRY, SSZB and ZCZB_GS are decimals, so they default to 0, and a 0 cannot be told apart
        /// from a value that was never set.
        /// </summary>
        public decimal CYRY { get; set; }
        public string FDDBRSFZJH_GS { get; set; }
        public string FDDBR_GS { get; set; }
        public string GJBM { get; set; }
        public string HYBM_GS { get; set; }
        public string JYFW_GS { get; set; }
        public DateTime MSG_DATE { get; set; }
        public decimal MSG_ID { get; set; }
        public int MSG_OP { get; set; }
        public string MSG_STATUS { get; set; }
        public string QYLXBM_GS { get; set; }
        public string QYMC_GS { get; set; }
        public string QY_STATUS { get; set; }
        public decimal SSZB { get; set; }
        public DateTime YYQXZZRQ_GS { get; set; }
        public DateTime YYZZFZRQ_GS { get; set; }
        public string YYZZZCH_GS { get; set; }
        public string ZCDZ_GS { get; set; }
        public string ZCZBBZBM_GS { get; set; }
        public decimal ZCZB_GS { get; set; }
    }

    /// <summary>A company's organisation code record of the quality supervision (table QYXX_ZJ).</summary>
    public class QYXX_ZJInfo
    {
        public string DH_ZJ { get; set; }
        public DateTime FMRQ_ZJ { get; set; }
        public decimal GS_ID { get; set; }
        public string JGLXBM_ZJ { get; set; }
        public DateTime MSG_DATE { get; set; }
        public decimal MSG_ID { get; set; }
        public int MSG_OP { get; set; }
        public string MSG_STATUS { get; set; }
        public string PZJGDM_ZJ { get; set; }
        public string PZJGMC_ZJ { get; set; }
        public string QYLXBM_ZJ { get; set; }
        public string QYMC_ZJ { get; set; }
        public string QY_STATUS { get; set; }
        /// <summary>
        /// YYZZZCH has no _ZJ suffix here, unlike the other columns of this table and unlike
        /// YYZZZCH_GS of QYXX_GSInfo; code reading it must use the name as written.
        /// </summary>
        public string YYZZZCH { get; set; }
        public string YZBM_ZJ { get; set; }
        public string ZZJGDM_ZJ { get; set; }
    }

    /// <summary>The public security's audit of a company (table GAAuditData).</summary>
    public class GAAuditDataInfo
    {
        /// <summary>
        /// This audit record has only MSG_OP and MSG_STATUS of the four MSG fields, with no
        /// MSG_DATE or MSG_ID.
        /// </summary>
        public int MSG_OP { get; set; }
        public string MSG_STATUS { get; set; }
        public string auditResult { get; set; }
        public string corpName { get; set; }
        /// <summary>
        /// handleStartTime and handleEndTime are both non-nullable; nothing here checks that the
        /// end comes after the start.
        /// </summary>
        public DateTime handleEndTime { get; set; }
        public DateTime handleStartTime { get; set; }
        public string operName { get; set; }
        public string regNo { get; set; }
    }

    /// <summary>An application for an organisation code (table GSApplys).</summary>
    public class GSApplyInfo
    {
        /// <summary>
        /// GSApplyInfo has none of the MSG fields, and its int ID and the string Apply_ID are two
        /// separate values.
        /// </summary>
        public int ID { get; set; }
        public string ApplyPerson_Name { get; set; }
        public int Apply_Copy_Num { get; set; }
        public DateTime Apply_Date { get; set; }
        public string Apply_ID { get; set; }
        public string Apply_Project { get; set; }
        public string Apply_Unit_Address { get; set; }
        public string Artificial_Person_Name { get; set; }
        public string Certificale_ID { get; set; }
        public string Certificale_Type { get; set; }
        /// <summary>
        /// Several codes come with a name beside them, such as Coin_TypeID and Coin_TypeName or
        /// Economic_ID and Economic_Name; both are plain strings, and nothing keeps a pair in step.
        /// </summary>
        public string Coin_TypeID { get; set; }
        public string Coin_TypeName { get; set; }
        public string Confirm_Unit_ID { get; set; }
        public string Confirm_Unit_Name { get; set; }
        public string Confirm_Unit_SN { get; set; }
        public string Corporation_Scale_ID { get; set; }
        public string Economic_Calling_ID { get; set; }
        public string Economic_Calling_Name { get; set; }
        public string Economic_ID { get; set; }
        public string Economic_Name { get; set; }
        public string Fact_Unit_Address { get; set; }
        public string Foreign_Invest_ID { get; set; }
        public string Foreign_Invest_Name { get; set; }
        public string Function_Area { get; set; }
        public string IsLinkCNSecret { get; set; }
        public string Manage_Scale { get; set; }
        public string Organization_Name { get; set; }
        public string Parent_Uint_ID { get; set; }
        public string Parent_Uint_Name { get; set; }
        public string Post_ID { get; set; }
        /// <summary>
        /// There are three numbered slots: Produce_ID1 goes with Produce_Name1 and
        /// Produce_Standard1, and so on up to 3; a fourth entry would need new properties.
        /// </summary>
        public string Produce_ID1 { get; set; }
        public string Produce_ID2 { get; set; }
        public string Produce_ID3 { get; set; }
        public string Produce_Name1 { get; set; }
        public string Produce_Name2 { get; set; }
        public string Produce_Name3 { get; set; }
        public string Produce_Standard1 { get; set; }
        public string Produce_Standard2 { get; set; }
        public string Produce_Standard3 { get; set; }
        public decimal Register_Financing { get; set; }
        public string Rmark { get; set; }
        /// <summary>
        /// Succeed_BeginDate and Succeed_EndDate default to DateTime.MinValue like every DateTime
        /// here, and no check ties one to the other.
        /// </summary>
        public DateTime Succeed_BeginDate { get; set; }
        public DateTime Succeed_EndDate { get; set; }
        public string Te_FaxNum { get; set; }
        public string Tel_GuaNum { get; set; }
        public string Tel_Num { get; set; }
        public string Tel_SendNum { get; set; }
        public int Unit_PersonNum { get; set; }
        /// <summary>
        /// YYZZZCH_GS has the same name and type as the QYXX_GSInfo property, so the value can be
        /// copied across by name.
        /// </summary>
        public string YYZZZCH_GS { get; set; }
    }
}
