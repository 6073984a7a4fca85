using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of MarketingActivityAttend: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class MarketingActivityAttendDetail
	{
		public int nCustomerID { get; set; }
		public string sCustomerName { get; set; }
	}
}
