using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SalesChangeRpt: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SalesChangeRptDetail
	{
		public int nHouseChangeID { get; set; }
		public string sOldHouseName { get; set; }
		public string sNewHouseName { get; set; }
		public string sCustomerName { get; set; }
		public DateTime dtApplyDate { get; set; }
		public decimal dlOldPrices { get; set; }
		public decimal dlNewPrices { get; set; }
		public string sReason { get; set; }
	}
}
