using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomersItem: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomersItemDetail
	{
		public int nCustomerID { get; set; }
		public string sName { get; set; }
		public string sSex { get; set; }
		public string sMobile { get; set; }
		public string sTelephone { get; set; }
		public string sAddress { get; set; }
		public string sOperatorName { get; set; }
		public DateTime dtRegisterSystemTime { get; set; }
	}
}
