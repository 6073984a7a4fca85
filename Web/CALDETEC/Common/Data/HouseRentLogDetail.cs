using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseRentLog: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseRentLogDetail
	{
		public DateTime dtEventDatetime { get; set; }
		public int nUserID { get; set; }
		public int nProjectID { get; set; }
		public string sLogContent { get; set; }
		public int nLogLevel { get; set; }
		public int nMainModeID { get; set; }
		public int nSubModeID { get; set; }
		public int nRentLogID { get; set; }
	}
}
