/*
 * A report row of sale, area and payment figures held as plain properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of RptJoinItem: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class RptJoinItemDetail
	{
		public int nContractID { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public decimal dlSaleTotalPrices { get; set; }
		public decimal dlBargainArea { get; set; }
		/// <summary>
		/// The margin, first-money, paid and take-money values are all set independently; none is
		/// worked out from dlSaleTotalPrices or dlBargainArea in this class.
		/// </summary>
		public decimal dlMarginArea { get; set; }
		public decimal dlMarginAmount { get; set; }
		public decimal dlFirstMoney { get; set; }
		public decimal dlMoneyPayed { get; set; }
		public decimal dlTakeMoney { get; set; }
		public DateTime dtGiveHouseTime { get; set; }
	}
}
