using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SaleForecast: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SaleForecastDetail
	{
		public decimal dlSaleAmount { get; set; }
		public int nYearMonth { get; set; }
		public int nSaleCount { get; set; }
		public decimal dlSaleArea { get; set; }
		public decimal dlForecastReturn { get; set; }
		public decimal dlForecastReturnTotal { get; set; }
		public int nProjectID { get; set; }
		public int nUserID { get; set; }
		public int nSFID { get; set; }
	}
}
