/*
 * Carries one receipt row between layers as independent settable properties. Amounts, fees, rates
 * and converted sums are stored as given rather than computed. Lookup IDs sit beside their display
 * names, with nothing keeping the two in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Receipts: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ReceiptsDetail
	{
		public DateTime dtCreateDate { get; set; }
		public string sRelationReceiptCode { get; set; }
		public string sUserName { get; set; }
		public string sBankName { get; set; }
		public int nBankID { get; set; }
		public int nReceiptBookID { get; set; }
		public string sReceiptBookCode { get; set; }
		public string sReceiptCode { get; set; }
		public int nReceiptStatus { get; set; }
		public string sPayer { get; set; }
		public int nPayedMannerID { get; set; }
		/// <summary>
		/// Several usages packed into one string; this class neither splits nor validates it, and
		/// sFundUsageNames below is set separately.
		/// </summary>
		public string sFundUsageIDs { get; set; }
		public string sPayedCurrencySystemCode { get; set; }
		public decimal dlMoneyPayed { get; set; }
		public string sAccountNo { get; set; }
		public string sReceiptStatusName { get; set; }
		public string sDocket { get; set; }
		public string sReceiver { get; set; }
		public string sRemark { get; set; }
		public DateTime dtReceiptDate { get; set; }
		public decimal dlPosFeeRate { get; set; }
		/// <summary>
		/// dlPosFee is not derived from dlPosFeeRate and dlMoneyPayed here; if a rate is set and
		/// the fee is not, the fee stays 0.
		/// </summary>
		public decimal dlPosFee { get; set; }
		public int nReceiptID { get; set; }
		public int nProjectID { get; set; }
		public int nProductType { get; set; }
		public int nUserID { get; set; }
		public int nTransferBankID { get; set; }
		public DateTime dtGetInDate { get; set; }
		public string sFundUsageNames { get; set; }
		public int nContractID { get; set; }
		public int nAuditStatus { get; set; }
		/// <summary>
		/// Stored on its own; dlInExchangeRate and dlOutExchangeRate are not applied to produce it.
		/// </summary>
		public decimal dlConvertAmount { get; set; }
		/// <summary>
		/// Reads DateTime.MinValue when unset.
		/// </summary>
		public DateTime dtExpireData { get; set; }
		public string sFixedCurrencySystemCode { get; set; }
		public decimal dlInExchangeRate { get; set; }
		public decimal dlOutExchangeRate { get; set; }
		public int nProductID { get; set; }
		public string sTransferBankName { get; set; }
	}
}
