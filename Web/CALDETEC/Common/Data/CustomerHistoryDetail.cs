using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomerHistory: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomerHistoryDetail
	{
		public int nHistoryID { get; set; }
		public string sOtherInfo { get; set; }
	}
}
