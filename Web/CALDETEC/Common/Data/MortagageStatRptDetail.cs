using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of MortagageStatRpt: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class MortagageStatRptDetail
	{
		public string sStatName { get; set; }
		public string sTakeBank { get; set; }
		public int nHouseCount { get; set; }
		public decimal dlAmount { get; set; }
		public int nAverageReturnDays { get; set; }
		public int nOverMaxDays { get; set; }
		public int nAverageOverDays { get; set; }
		public int nTID { get; set; }
	}
}
