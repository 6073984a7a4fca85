using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of processMortagage: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class processMortagageDetail
	{
		public int nContractID { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public string sItemName { get; set; }
		public DateTime dtFinishTimeLimit { get; set; }
		public decimal dlMoneyToPay { get; set; }
		public decimal dlMoneyPayed { get; set; }
		public decimal dlMoneyPayLeft { get; set; }
		public DateTime dtFinishTime { get; set; }
	}
}
