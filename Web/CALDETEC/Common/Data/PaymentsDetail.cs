/*
 * Holds one row of payment and voucher data as independent settable properties, serializable as a
 * whole. Every member is stored as given: amounts are not balanced against each other, codes are
 * not matched to their names, and the numbered debit and credit groups are separate slots with no
 * link between them. With no constructor, unset ints and decimals read 0, strings null and dates
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Payments: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class PaymentsDetail
	{
		public int nReceiptID { get; set; }
		public int nOutputStatus { get; set; }
		public int nProcessID { get; set; }
		public string sDebitSubjectCode1 { get; set; }
		public string sDebitSubjectName1 { get; set; }
		/// <summary>
		/// dlDebitAmount1 and dlCreditAmount1 are not compared anywhere in this class, so an
		/// unbalanced pair is accepted as is.
		/// </summary>
		public decimal dlDebitAmount1 { get; set; }
		public string sCreditSubjectCode1 { get; set; }
		public string sCreditSubjectName1 { get; set; }
		public decimal dlCreditAmount1 { get; set; }
		public decimal dlDebitAmount2 { get; set; }
		/// <summary>
		/// Can't be null; an unset audit date reads as DateTime.MinValue.
		/// </summary>
		public DateTime dtAuditDate { get; set; }
		public string sAuditMan { get; set; }
		public int nAuditStatus { get; set; }
		public string sAuditRemark { get; set; }
		public int nContractID { get; set; }
		/// <summary>
		/// Stored separately from the amounts; nothing here computes it from dlInExchangeRate or
		/// dlOutExchangeRate.
		/// </summary>
		public decimal dlConvertAmount { get; set; }
		public DateTime dtCreateDate { get; set; }
		public string sCreator { get; set; }
		public decimal dlCreditAmount2 { get; set; }
		/// <summary>
		/// The product code, name and type-name members for suffixes 1, 12, 2 and 22 are plain
		/// strings set one by one; changing a code does not update its name.
		/// </summary>
		public string sCreditProductCode1 { get; set; }
		public string sCreditProductCode12 { get; set; }
		public string sCreditProductCode2 { get; set; }
		public string sCreditProductCode22 { get; set; }
		public string sCreditProductName1 { get; set; }
		public string sCreditProductName12 { get; set; }
		public string sCreditProductName2 { get; set; }
		public string sCreditProductName22 { get; set; }
		public string sCreditProductTypeName1 { get; set; }
		public string sCreditProductTypeName12 { get; set; }
		public string sCreditProductTypeName2 { get; set; }
		public string sCreditProductTypeName22 { get; set; }
		public string sCreditSubjectCode2 { get; set; }
		public string sCreditSubjectName2 { get; set; }
		/// <summary>
		/// The debit side mirrors the credit members above, with the same suffixes and the same
		/// lack of linkage.
		/// </summary>
		public string sDebitProductCode1 { get; set; }
		public string sDebitProductCode12 { get; set; }
		public string sDebitProductCode2 { get; set; }
		public string sDebitProductCode22 { get; set; }
		public string sDebitProductName1 { get; set; }
		public string sDebitProductName12 { get; set; }
		public string sDebitProductName2 { get; set; }
		public string sDebitProductName22 { get; set; }
		public string sDebitProductTypeName1 { get; set; }
		public string sDebitProductTypeName12 { get; set; }
		public string sDebitProductTypeName2 { get; set; }
		public string sDebitProductTypeName22 { get; set; }
		public string sDebitSubjectCode2 { get; set; }
		public string sDebitSubjectName2 { get; set; }
		public string sDocket { get; set; }
		public int nExchangeProductID { get; set; }
		public string sFixedCurrencySystemCode { get; set; }
		public int nHistoryStatus { get; set; }
		/// <summary>
		/// Both rates default to 0 when unset, so any division by either must first guard against
		/// zero.
		/// </summary>
		public decimal dlInExchangeRate { get; set; }
		public decimal dlLateFee { get; set; }
		public decimal dlOutExchangeRate { get; set; }
		public string sPayedCurrencySystemCode { get; set; }
		public int nPayedMannerID { get; set; }
		public string sPayedMannerName { get; set; }
		public int nPaymentID { get; set; }
		public decimal dlPosFee { get; set; }
		public string sProcessName { get; set; }
		public int nProductID { get; set; }
		public string sProductName { get; set; }
		/// <summary>
		/// A bare int; no set of allowed values is enforced here.
		/// </summary>
		public int nProductType { get; set; }
		public int nProjectID { get; set; }
		public string sProjectName { get; set; }
		public string sReceiptCode { get; set; }
		public DateTime dtReceiptDate { get; set; }
		/// <summary>
		/// dtCreateDate, dtReceiptDate and dtStatusUpdateDate are independent; no ordering among
		/// them is kept.
		/// </summary>
		public DateTime dtStatusUpdateDate { get; set; }
		public int nUserID { get; set; }
		public string sUserName { get; set; }
		public string sVoucherWord { get; set; }
	}
}
