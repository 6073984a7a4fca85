using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SalesDailyRpt: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SalesDailyRptDetail
	{
		public int nContractID { get; set; }
		public string sBuildingName { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public DateTime dtDate { get; set; }
		public decimal dlArea { get; set; }
		public decimal dlAmount { get; set; }
		public string sSales { get; set; }
	}
}
