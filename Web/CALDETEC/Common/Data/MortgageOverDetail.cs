/*
 * Carries one mortgage record as plain properties: the contract, product, bank, customer and
 * operator names, the amount and code, the finish flag and time, and the process ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of MortgageOver: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class MortgageOverDetail
	{
		public int nContractID { get; set; }
		/// <summary>
		/// nFinishFlag and dtFinishTime are stored independently, so setting one does not update
		/// the other.
		/// </summary>
		public int nFinishFlag { get; set; }
		public int nProductID { get; set; }
		public string sProductName { get; set; }
		public string sBankName { get; set; }
		public int nBankID { get; set; }
		public string sOperatorName { get; set; }
		public decimal dlMortgageAmount { get; set; }
		public int nProductType { get; set; }
		public DateTime dtFinishTime { get; set; }
		public string sCustomerName { get; set; }
		public string sMortgageCode { get; set; }
		public int nProcessID { get; set; }
	}
}
