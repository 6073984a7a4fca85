/*
 * Groups plain values, including two date ranges, as settable properties; it performs no checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of PrecedencyBase: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class PrecedencyBaseDetail
	{
		public int nActivityStatus { get; set; }
		public int nHouseID { get; set; }
		public int nContractType { get; set; }
		public int nProjectID { get; set; }
		public string sCustomerName { get; set; }
		public string sContact { get; set; }
		public string sPriorityNo { get; set; }
		/// <summary>
		/// Nothing ensures dtSignDateStart is on or before dtSignDateEnd. The same holds for the
		/// sincerity pair below, and unset bounds read as DateTime.MinValue.
		/// </summary>
		public DateTime dtSignDateStart { get; set; }
		public DateTime dtSignDateEnd { get; set; }
		public DateTime dtSincerityDateStart { get; set; }
		public DateTime dtSincerityDateEnd { get; set; }
	}
}
