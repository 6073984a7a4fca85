/*
 * One statistics row of counts, areas and amounts per region, all settable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SaleStorageStat: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SaleStorageStatDetail
	{
		public string sRegionName { get; set; }
		public int nHouseCount { get; set; }
		public decimal dlBuildArea { get; set; }
		public decimal dlTotalPrices { get; set; }
		/// <summary>
		/// The sale and storage figures are not required to add up to nHouseCount, dlBuildArea or
		/// dlTotalPrices; each is stored as set.
		/// </summary>
		public int nSaleCount { get; set; }
		public decimal dlSaleArea { get; set; }
		public decimal dlSaleAmount { get; set; }
		public int nStorageCount { get; set; }
		public decimal dlStorageArea { get; set; }
		public decimal dlStorageAmount { get; set; }
	}
}
