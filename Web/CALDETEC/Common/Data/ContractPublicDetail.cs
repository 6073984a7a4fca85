using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ContractPublic: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ContractPublicDetail
	{
		public int nContractID { get; set; }
		public string sContractNo { get; set; }
		public string sCustomerName { get; set; }
		public string sProductName { get; set; }
		public decimal dlTotalPrices { get; set; }
		public DateTime dtContractTime { get; set; }
	}
}
