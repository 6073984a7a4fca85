/*
 * One statistics row splitting a total into subscribed, sold and unsold counts, areas, amounts,
 * unit prices and rates, all settable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of StatisticPoint: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class StatisticPointDetail
	{
		public string sName { get; set; }
		public int nTotalCount { get; set; }
		public decimal dlTotalArea { get; set; }
		public decimal dlTotalAmount { get; set; }
		/// <summary>
		/// Nothing keeps nSubscribeCount, nSoldCount and nUnsoldCount summing to nTotalCount, or
		/// the areas and amounts summing to their totals.
		/// </summary>
		public int nSubscribeCount { get; set; }
		public decimal dlSubscribeArea { get; set; }
		public decimal dlSubscribeAmount { get; set; }
		/// <summary>
		/// Unit prices and rates are stored, not computed; for example, dlSoldUnitPrice is not
		/// dlSoldAmount divided by dlSoldArea unless a caller sets it so.
		/// </summary>
		public decimal dlSubscribeUnitPrice { get; set; }
		public decimal dlSubscribeRate { get; set; }
		public int nSoldCount { get; set; }
		public decimal dlSoldArea { get; set; }
		public decimal dlSoldAmount { get; set; }
		public decimal dlSoldUnitPrice { get; set; }
		public decimal dlSoldRate { get; set; }
		public int nUnsoldCount { get; set; }
		public decimal dlUnsoldArea { get; set; }
		public decimal dlUnsoldAmount { get; set; }
		public decimal dlUnsoldUnitPrice { get; set; }
		public decimal dlUnsoldRate { get; set; }
	}
}
