/*
 * Holds one rent expense line of a contract as plain properties. It covers the expense project,
 * payment cycle, date, mode and amount, along with the currency and exchange rate type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseRentExpense: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseRentExpenseDetail
	{
		public int nContractID { get; set; }
		public string sCurrencyType { get; set; }
		public int nExchangeRateType { get; set; }
		public int nRentExpenseID { get; set; }
		/// <summary>
		/// nExpenseProjectID and nParentProjectID are independent ints, and nothing here checks
		/// that the parent exists or differs from the expense project.
		/// </summary>
		public int nExpenseProjectID { get; set; }
		public string sExpenseProjectName { get; set; }
		public int nParentProjectID { get; set; }
		public string sPaymentCycle { get; set; }
		public DateTime dtPaymentDate { get; set; }
		public int nPaymentModeID { get; set; }
		public decimal dlPaymentValue { get; set; }
		public string sRemark { get; set; }
		public int nUserID { get; set; }
		public string sPaymentModeName { get; set; }
		public string sPaymentModeType { get; set; }
	}
}
