/*
 * Carries one HousePapers record as plain settable properties with no logic. It holds several
 * charge and tax amounts, a run of record and take-paper dates, codes, and the customer, house and
 * project IDs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HousePapers: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HousePapersDetail
	{
		public int nHousePaperID { get; set; }
		/// <summary>
		/// The decimal amounts are independent of each other; no total is derived here, so any sum
		/// has to be worked out by the code reading them.
		/// </summary>
		public decimal dlContractTax { get; set; }
		public decimal dlHousePaperCharge { get; set; }
		public decimal dlOtherCharge { get; set; }
		public decimal dlStampTax { get; set; }
		public decimal dlTradeCharge { get; set; }
		public decimal dlApplique { get; set; }
		public decimal dlBlueStampJoinCharge { get; set; }
		/// <summary>
		/// Each date is a non-nullable DateTime, so an unset date reads as DateTime.MinValue
		/// because the type has no separate empty state.
		/// </summary>
		public DateTime dtHaveRecordDate { get; set; }
		public DateTime dtOnRecordDate { get; set; }
		public DateTime dtTakePaperDate { get; set; }
		public DateTime dtTransactDate { get; set; }
		public DateTime dtTranBankDate { get; set; }
		public DateTime dtRockRegistDate { get; set; }
		public string sHousePaperCode { get; set; }
		public string sHousePaperTogetherCode { get; set; }
		public string sRemark { get; set; }
		public string sTakePaperCertificate { get; set; }
		public string sTakePaperMan { get; set; }
		public string sUnitiveCode { get; set; }
		public string sConsigner { get; set; }
		public decimal dlPublicMaintainFund { get; set; }
		public int nCustomerID { get; set; }
		public int nHouse2CustomerID { get; set; }
		public int nHouseID { get; set; }
		public int nProjectID { get; set; }
	}
}
