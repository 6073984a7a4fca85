using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ContactStat: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ContactStatDetail
	{
		public int nCurrentTelNumber { get; set; }
		public int nAccumulativeTelNumber { get; set; }
		public int nCurrentVisitNumber { get; set; }
		public int nAccumulativeVisitNumber { get; set; }
	}
}
