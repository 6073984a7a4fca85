using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of PeriodStorage: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class PeriodStorageDetail
	{
		public string sName { get; set; }
		public int nHouseCount { get; set; }
		public decimal dlBuildArea { get; set; }
		public decimal dlUseArea { get; set; }
		public decimal dlTotalPrices { get; set; }
	}
}
