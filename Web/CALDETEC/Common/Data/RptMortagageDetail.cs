using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of RptMortagage: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class RptMortagageDetail
	{
		public int nContractID { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public string sTakeBank { get; set; }
		public decimal dlTakeMoney { get; set; }
		public decimal dlTakeRatio { get; set; }
		public int nTakePeriodNo { get; set; }
		public DateTime dtContractTime { get; set; }
	}
}
