/*
 * A report row of contract area and price figures, stored without any calculation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of RptHousePapers: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class RptHousePapersDetail
	{
		public int nContractID { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public decimal dlBargainArea { get; set; }
		public decimal dlSaleTotalPrices { get; set; }
		public decimal dlFinishBuildArea { get; set; }
		/// <summary>
		/// dlMarginArea and dlMarginAmount are independent of dlBargainArea and dlFinishBuildArea
		/// here; nothing subtracts one from the other to fill them.
		/// </summary>
		public decimal dlMarginArea { get; set; }
		public decimal dlMarginAmount { get; set; }
		public decimal dlFinishBuildTotalPrices { get; set; }
		public decimal dlTakeMoney { get; set; }
		public string sHousePaperCode { get; set; }
		/// <summary>
		/// Reads DateTime.MinValue when unset.
		/// </summary>
		public DateTime dtTakePaperDate { get; set; }
	}
}
