/*
 * Holds one HouseRenames record as plain properties: old and new pairs of contract ID, customer ID
 * and customer name, plus the handling charge, its date and its currency code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseRenames: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseRenamesDetail
	{
		public string sReason { get; set; }
		public DateTime dtHandlingChargeDate { get; set; }
		public decimal dlHandlingCharge { get; set; }
		public int nNewContractID { get; set; }
		public int nOldContractID { get; set; }
		/// <summary>
		/// The customer names are stored beside the customer IDs, and nothing in this class ties
		/// them to nOldCustomerID or nNewCustomerID.
		/// </summary>
		public string sOldCustomerName { get; set; }
		public string sNewCustomerName { get; set; }
		public string sCurrencySystemCode { get; set; }
		public int nNewCustomerID { get; set; }
		public int nOldCustomerID { get; set; }
		public int nProjectID { get; set; }
		public int nHouseEventID { get; set; }
	}
}
