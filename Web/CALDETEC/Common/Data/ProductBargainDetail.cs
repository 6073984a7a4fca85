using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ProductBargain: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ProductBargainDetail
	{
		public int nProductID { get; set; }
		public string sProductName { get; set; }
		public string sCustomerName { get; set; }
		public int nContractID { get; set; }
		public decimal dlTotalPrices { get; set; }
		public decimal dlPaidAmount { get; set; }
		public decimal dlPaidRadio { get; set; }
		public int nIsBalanced { get; set; }
	}
}
