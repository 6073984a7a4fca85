using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SystemReport: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SystemReportDetail
	{
		public string sReportName { get; set; }
		public int nID { get; set; }
		public string sPageURL { get; set; }
	}
}
