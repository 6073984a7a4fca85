using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of PrecedencyCRpt: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class PrecedencyCRptDetail
	{
		public int nPrecedencyContractID { get; set; }
		public string sPriorityNo { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public string sContactPhone { get; set; }
		public DateTime dtSalesTime { get; set; }
		public DateTime dtExpireDate { get; set; }
		public decimal dlSincerityAmount { get; set; }
		public string sSales { get; set; }
	}
}
