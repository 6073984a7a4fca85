using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of RptLockHouse: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class RptLockHouseDetail
	{
		public int nProductID { get; set; }
		public string sHouseName { get; set; }
		public string sUserName { get; set; }
		public DateTime dtLockDatetime { get; set; }
		public string sLockReason { get; set; }
		public string sSaleStatusDesc { get; set; }
	}
}
