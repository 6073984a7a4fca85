using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of EventLogs: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class EventLogsDetail
	{
		public DateTime dtEventTime { get; set; }
		public int nCompanyID { get; set; }
		public int nProjectID { get; set; }
		public int nUserID { get; set; }
		public string sDescription { get; set; }
		public int nSystemOperateID { get; set; }

		/// <summary>Text columns empty, date columns now.</summary>
		public void vSetDefault()
		{
			this.dtEventTime = DateTime.Now;
			this.sDescription = "";
		}
	}
}
