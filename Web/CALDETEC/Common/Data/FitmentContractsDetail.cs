/*
 * Carries one FitmentContracts row as serializable auto-properties, linking a fitment, a contract
 * and a house-to-customer record by int keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of FitmentContracts: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FitmentContractsDetail
	{
		public decimal dlTotalPrices { get; set; }
		/// <summary>
		/// nJoinHouseContract is an int, not a bool, so any int value is accepted.
		/// </summary>
		public int nJoinHouseContract { get; set; }
		public int nFitmentID { get; set; }
		public int nContractID { get; set; }
		public decimal dlSaleTotalPrices { get; set; }
		public int nHouse2CustomerID { get; set; }
		public int nProjectID { get; set; }
		public string sCurrencySystem { get; set; }
		public int nActivityStatus { get; set; }
		public int nFitmentContractID { get; set; }
	}
}
