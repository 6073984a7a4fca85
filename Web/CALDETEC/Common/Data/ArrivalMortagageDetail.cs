using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ArrivalMortagage: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ArrivalMortagageDetail
	{
		public int nContractID { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public string sTakeBank { get; set; }
		public decimal dlTakeMoney { get; set; }
		public DateTime dtFinishTime { get; set; }
		public decimal dlMoneyPayed { get; set; }
	}
}
