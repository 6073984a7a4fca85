/*
 * Carries one FirstPeriod row as serializable auto-properties: a contract's prices together with
 * its first payment, the amount paid and the amount left.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of FirstPeriod: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FirstPeriodDetail
	{
		public int nContractID { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public decimal dlBuildArea { get; set; }
		public decimal dlSaleUnitPrice { get; set; }
		public decimal dlTotalPrices { get; set; }
		public string dlDiscount { get; set; }
		public decimal dlSaleTotalPrices { get; set; }
		public decimal dlFirstMoney { get; set; }
		public decimal dlMoneyPayed { get; set; }
		/// <summary>
		/// dlMoneyPayLeft is stored, not computed from dlFirstMoney and dlMoneyPayed, so the three
		/// values agree only if the code that fills them makes them agree.
		/// </summary>
		public decimal dlMoneyPayLeft { get; set; }
		public DateTime dtContractTime { get; set; }
		public string sPaymentMethod { get; set; }
	}
}
