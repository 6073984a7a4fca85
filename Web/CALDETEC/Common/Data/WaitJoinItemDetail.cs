/*
 * One contract row of price, payment and handover figures, held as settable properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of WaitJoinItem: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class WaitJoinItemDetail
	{
		public int nContractID { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public decimal dlTotalPrices { get; set; }
		public decimal dlSaleTotalPrices { get; set; }
		/// <summary>
		/// A string, unlike the decimal members beside it, so it may be null and needs parsing
		/// before any arithmetic.
		/// </summary>
		public string dlDiscount { get; set; }
		public decimal dlFirstMoney { get; set; }
		public decimal dlTakeMoney { get; set; }
		public decimal dlMoneyPayed { get; set; }
		public decimal dlAreaCompensateMoney { get; set; }
		/// <summary>
		/// Reads DateTime.MinValue when unset.
		/// </summary>
		public DateTime dtGiveHouseTime { get; set; }
	}
}
