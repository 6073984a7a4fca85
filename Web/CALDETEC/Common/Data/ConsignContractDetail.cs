/*
 * Carries one ConsignContract row as serializable auto-properties, with no checks and no derived
 * values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ConsignContract: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ConsignContractDetail
	{
		public string sCustomerName { get; set; }
		public int nContractID { get; set; }
		public string sConsignToUser { get; set; }
		/// <summary>
		/// nContractState is a plain int; no state values are defined here, so any int is accepted.
		/// </summary>
		public int nContractState { get; set; }
		public int nOperateID { get; set; }
		/// <summary>
		/// The commission and the two rent amounts are decimals stored without their currency. The
		/// currency codes are kept separately in sCurrencyCommissionCode and sCurrencyRentCode, and
		/// the class doesn't link them to the amounts.
		/// </summary>
		public decimal dlCommission { get; set; }
		public decimal dlHopeRent { get; set; }
		public decimal dlHopeRentPrice { get; set; }
		public string sAdvertisementplaceDec { get; set; }
		public string sBreachContractDec { get; set; }
		public string sCurrencyCommissionCode { get; set; }
		public string sCurrencyRentCode { get; set; }
		public string sMobilePlace { get; set; }
		public string sOtherDec { get; set; }
		public string sTelephoneDec { get; set; }
		public string sRemark { get; set; }
		public DateTime dtContractDate { get; set; }
		public DateTime dtConsignBeginDate { get; set; }
		public DateTime dtConsignEndDate { get; set; }
	}
}
