/*
 * One house pricing row as settable properties. dlTotalPrices is stored, not computed from
 * dlBuildArea and dlUnitPrice, so the three can disagree if set separately.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ProductFixPriceBase: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ProductFixPriceBaseDetail
	{
		public int nHouseID { get; set; }
		public string sBuildingName { get; set; }
		public string sUnitName { get; set; }
		public string sFloorName { get; set; }
		public string sHouseNo { get; set; }
		public string sHouseTypeName { get; set; }
		public decimal dlBuildArea { get; set; }
		public decimal dlUnitPrice { get; set; }
		public decimal dlTotalPrices { get; set; }
		/// <summary>
		/// Text only; it is not tied to any numeric status field in this class.
		/// </summary>
		public string sSaleStatusDesc { get; set; }
	}
}
