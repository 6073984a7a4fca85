/*
 * One report row held in settable properties. dlSaleTotalPrices is stored beside dlBargainArea and
 * dlSaleUnitPrice but not computed from them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of RptContractsSaleItem: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class RptContractsSaleItemDetail
	{
		public int nContractID { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public string sSaleStatusDesc { get; set; }
		/// <summary>
		/// Neither date can be null; each shows DateTime.MinValue when nothing is assigned.
		/// </summary>
		public DateTime dtSalesTime { get; set; }
		public DateTime dtContractTime { get; set; }
		public decimal dlBargainArea { get; set; }
		public decimal dlSaleUnitPrice { get; set; }
		public decimal dlSaleTotalPrices { get; set; }
		public string sSales { get; set; }
	}
}
