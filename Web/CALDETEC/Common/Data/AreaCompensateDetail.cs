/*
 * Holds one AreaCompensate row as plain auto-properties, marked Serializable for the runtime's
 * formatters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of AreaCompensate: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class AreaCompensateDetail
	{
		public int nHouseID { get; set; }
		public int nContractID { get; set; }
		public int nProcessID { get; set; }
		public int nFinishFlag { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public decimal dlSaleArea { get; set; }
		public decimal dlFinishBuildArea { get; set; }
		/// <summary>
		/// Nothing here derives dlMarginArea or dlMarginAmount from the areas and unit price. They
		/// hold whatever value was set.
		/// </summary>
		public decimal dlMarginArea { get; set; }
		public decimal dlSaleUnitPrice { get; set; }
		public decimal dlMarginAmount { get; set; }
	}
}
