/*
 * Carries one FinanceSetting row as serializable auto-properties: a voucher word, subject codes
 * and names for two credit and two debit entries, and a grid of int settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of FinanceSetting: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FinanceSettingDetail
	{
		public int nID { get; set; }
		public string sVoucherWord { get; set; }
		/// <summary>
		/// The int settings form a mirrored grid. Credit and Debit each have CheckCode, CheckName
		/// and CheckTypeName fields, and each of these comes with the suffixes 1, 12, 2 and 22,
		/// giving 2 × 3 × 4 = 24 properties. Every Credit field has a Debit field with the same
		/// ending.
		/// </summary>
		public int nCreditCheckCode1 { get; set; }
		public int nCreditCheckCode12 { get; set; }
		public int nCreditCheckCode2 { get; set; }
		public int nCreditCheckCode22 { get; set; }
		public int nCreditCheckName1 { get; set; }
		public int nCreditCheckName12 { get; set; }
		public int nCreditCheckName2 { get; set; }
		public int nCreditCheckName22 { get; set; }
		public int nCreditCheckTypeName1 { get; set; }
		public int nCreditCheckTypeName12 { get; set; }
		public int nCreditCheckTypeName2 { get; set; }
		public int nCreditCheckTypeName22 { get; set; }
		public int nDebitCheckCode1 { get; set; }
		public int nDebitCheckCode12 { get; set; }
		public int nDebitCheckCode2 { get; set; }
		public int nDebitCheckCode22 { get; set; }
		public int nDebitCheckName1 { get; set; }
		public int nDebitCheckName12 { get; set; }
		public int nDebitCheckName2 { get; set; }
		public int nDebitCheckName22 { get; set; }
		public int nDebitCheckTypeName1 { get; set; }
		public int nDebitCheckTypeName12 { get; set; }
		public int nDebitCheckTypeName2 { get; set; }
		public int nDebitCheckTypeName22 { get; set; }
		/// <summary>
		/// The subject codes and names use only the suffixes 1 and 2, not 12 or 22.
		/// </summary>
		public string sCreditSubjectCode1 { get; set; }
		public string sCreditSubjectCode2 { get; set; }
		public string sCreditSubjectName1 { get; set; }
		public string sCreditSubjectName2 { get; set; }
		public string sDebitSubjectCode1 { get; set; }
		public string sDebitSubjectCode2 { get; set; }
		public string sDebitSubjectName1 { get; set; }
		public string sDebitSubjectName2 { get; set; }
		public string sDescription { get; set; }
	}
}
