using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseFixPrice: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseFixPriceDetail
	{
		public int nHouseID { get; set; }
		public string sHouseName { get; set; }
		public string sSaleStatusDesc { get; set; }
		public decimal dlBuildArea { get; set; }
		public decimal dlUnitPrice { get; set; }
		public decimal dlTotalPrices { get; set; }
	}
}
