/*
 * Holds one operator's figures as plain properties: opportunity and new customer counts, and
 * planned and actual sale and back amounts. The row is keyed by sOperatorName rather than by an
 * ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of OutstandingAchievementAsses: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class OutstandingAchievementAssesDetail
	{
		public int nCurrentOpportunity { get; set; }
		public int nOrigialOpportunity { get; set; }
		public int nFailedOpportunity { get; set; }
		public int nNewCustomer { get; set; }
		/// <summary>
		/// No ratio of actual to plan is computed here. A reader that divides by a plan amount must
		/// handle 0, since decimal division by zero throws.
		/// </summary>
		public decimal dlPlanSaleAmount { get; set; }
		public decimal dlFactSaleAmount { get; set; }
		public decimal dlPlanBackAmount { get; set; }
		public decimal dlFactBackAmount { get; set; }
		public string sOperatorName { get; set; }
	}
}
