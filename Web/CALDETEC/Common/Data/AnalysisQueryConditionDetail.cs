using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of AnalysisQueryCondition: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class AnalysisQueryConditionDetail
	{
		public int nAnalysisGroupID { get; set; }
		public int nOrder { get; set; }
		public string sAnalysisItemIDSerial { get; set; }
		public string sAnalysisItemValueSerial { get; set; }
	}
}
