/*
 * Carries one CurrencySystems row, with in and out exchange rates and a start and end date, as
 * serializable auto-properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CurrencySystems: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CurrencySystemsDetail
	{
		public string sCurrencySystemCode { get; set; }
		public int nCompanyID { get; set; }
		public string sCurrencySystemName { get; set; }
		/// <summary>
		/// nIsLocalSystem is an int rather than a bool, so any int can be stored in it.
		/// </summary>
		public int nIsLocalSystem { get; set; }
		public decimal dlInExchangeRate { get; set; }
		public decimal dlOutExchangeRate { get; set; }
		/// <summary>
		/// Nothing here checks that dtStartDate comes before dtEndDate.
		/// </summary>
		public DateTime dtStartDate { get; set; }
		public DateTime dtEndDate { get; set; }
		public int nProjectID { get; set; }
		public int nID { get; set; }
	}
}
