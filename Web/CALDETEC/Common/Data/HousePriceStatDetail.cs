using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HousePriceStat: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HousePriceStatDetail
	{
		public decimal dlAveragePrice { get; set; }
		public decimal dlTotalAmount { get; set; }
		public string sStatItem { get; set; }
		public int nHouseCount { get; set; }
		public decimal dlBuildArea { get; set; }
	}
}
