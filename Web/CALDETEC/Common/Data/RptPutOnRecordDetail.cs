using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of RptPutOnRecord: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class RptPutOnRecordDetail
	{
		public int nContractID { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public string sContractNo { get; set; }
		public DateTime dtContractTime { get; set; }
		public DateTime dtPreSaleTime { get; set; }
		public int nPreSaleRegisteCount { get; set; }
	}
}
