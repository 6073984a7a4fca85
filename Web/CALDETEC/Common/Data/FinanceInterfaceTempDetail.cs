/*
 * Carries one FinanceInterfaceTemp row as serializable auto-properties: a voucher line with a
 * debit side and a credit side, each holding a subject code, a subject name and a decimal amount.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of FinanceInterfaceTemp: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FinanceInterfaceTempDetail
	{
		public int nPaymentID { get; set; }
		public DateTime dtVoucherDate { get; set; }
		public string sVoucherWord { get; set; }
		public string sDocket { get; set; }
		public string sDebitSubjectCode { get; set; }
		public string sDebitSubjectName { get; set; }
		/// <summary>
		/// Nothing here makes dlDebitAmount equal dlCreditAmount; both are plain decimals that read
		/// 0 until set.
		/// </summary>
		public decimal dlDebitAmount { get; set; }
		public string sCreditSubjectCode { get; set; }
		public string sCreditSubjectName { get; set; }
		public decimal dlCreditAmount { get; set; }
		public string sCurrencySystemCode { get; set; }
		public int nAccountSetID { get; set; }
		public int nCompanyID { get; set; }
	}
}
