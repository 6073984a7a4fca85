using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SaleMonthBalance: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SaleMonthBalanceDetail
	{
		public decimal dlAverageAmount { get; set; }
		public decimal dlSaleAmount { get; set; }
		public int nYearMonth { get; set; }
	}
}
