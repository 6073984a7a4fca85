/*
 * One discount record held as settable properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SaleDiscount: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SaleDiscountDetail
	{
		/// <summary>
		/// Stored as given with no range enforced, so 0, negative or large values all pass.
		/// </summary>
		public decimal dlDiscount { get; set; }
		public DateTime dtCreateDate { get; set; }
		public DateTime dtStartTime { get; set; }
		/// <summary>
		/// dtFinishTime is not checked against dtStartTime.
		/// </summary>
		public DateTime dtFinishTime { get; set; }
		/// <summary>
		/// An int rather than a bool, so any integer is accepted.
		/// </summary>
		public int nInUse { get; set; }
		public int nMarkingActivityID { get; set; }
		public int nProjectID { get; set; }
		public int nType { get; set; }
		public string sDiscountName { get; set; }
		public string sReason { get; set; }
		public string sRemark { get; set; }
		public string sCreator { get; set; }
		public int nDiscountID { get; set; }
	}
}
