using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ProductLock: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ProductLockDetail
	{
		public int nLockStatus { get; set; }
		public int nLockUserID { get; set; }
		public int nProductID { get; set; }
		public int nProductType { get; set; }
		public string sLockReason { get; set; }
		public string sUserName { get; set; }
		public DateTime dtLockDatetime { get; set; }
	}
}
