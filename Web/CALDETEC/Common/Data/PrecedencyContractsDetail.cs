/*
 * A serializable holder for one contract row. Its prices, discount and dates are stored exactly as
 * set, with no calculation linking them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of PrecedencyContracts: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class PrecedencyContractsDetail
	{
		public int nPaymentTemplateID { get; set; }
		/// <summary>
		/// dlDiscount is not applied to dlUnitPrice or dlSaleUnitPrice here; each price must be set
		/// on its own.
		/// </summary>
		public decimal dlDiscount { get; set; }
		public decimal dlSincerityAmount { get; set; }
		public string sRemark { get; set; }
		public string sCurrencySystem { get; set; }
		public string sPaymentMethod { get; set; }
		public decimal dlMortgageRatio { get; set; }
		public decimal dlSaleUnitPrice { get; set; }
		/// <summary>
		/// Not derived from dlSaleUnitPrice; a caller that changes the unit price must update this
		/// too.
		/// </summary>
		public decimal dlSaleTotalPrices { get; set; }
		public decimal dlUnitPrice { get; set; }
		public string sPriorityNo { get; set; }
		public DateTime dtSalesTime { get; set; }
		/// <summary>
		/// No order among dtSalesTime, dtExpireDate and dtContractTime is enforced.
		/// </summary>
		public DateTime dtExpireDate { get; set; }
		public string sSales { get; set; }
		public int nCustomerID { get; set; }
		public int nActivityStatus { get; set; }
		public int nContractID { get; set; }
		public string sContractType { get; set; }
		public string sCustomerName { get; set; }
		public int nHouseID { get; set; }
		public int nProjectID { get; set; }
		public DateTime dtContractTime { get; set; }
		public int nUserID { get; set; }
		public string sContactPhone { get; set; }
		public int nPrecedencyContractID { get; set; }
	}
}
