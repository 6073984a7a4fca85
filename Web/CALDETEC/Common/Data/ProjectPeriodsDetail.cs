using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ProjectPeriods: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ProjectPeriodsDetail
	{
		public int nID { get; set; }
		public string sPeriodName { get; set; }
		public string sPeriodCode { get; set; }
		public string sRemark { get; set; }
		public int nProjectID { get; set; }
		public string sProjectName { get; set; }
	}
}
