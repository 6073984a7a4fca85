using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ClubEventType: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ClubEventTypeDetail
	{
		public int nClubPoint { get; set; }
		public int nIsActive { get; set; }
		public string sCreator { get; set; }
		public string sDescription { get; set; }
		public string sName { get; set; }
		public DateTime dtCreateTime { get; set; }
		public DateTime dtUpdateTime { get; set; }
		public int nProjectID { get; set; }
		public int nID { get; set; }
	}
}
