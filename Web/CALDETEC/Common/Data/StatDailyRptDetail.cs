/*
 * One statistics row holding current and accumulated figures as settable properties, none derived
 * from another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of StatDailyRpt: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class StatDailyRptDetail
	{
		public string sProjectName { get; set; }
		public decimal dlRatio { get; set; }
		public int nSaleCount { get; set; }
		public decimal dlSaleArea { get; set; }
		public decimal dlSaleAmount { get; set; }
		public decimal dlReturnAmount { get; set; }
		/// <summary>
		/// Typed decimal while nSaleCount is int, so a fractional accumulated count is accepted.
		/// </summary>
		public decimal dlAccSaleCount { get; set; }
		public decimal dlAccSaleArea { get; set; }
		/// <summary>
		/// The accumulated values are stored separately and are not summed from the current ones
		/// here.
		/// </summary>
		public decimal dlAccSaleAmount { get; set; }
		public decimal dlAccReturnAmount { get; set; }
		public int nBeginCount { get; set; }
		public decimal dlBeginArea { get; set; }
	}
}
