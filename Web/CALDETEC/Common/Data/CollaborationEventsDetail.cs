using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CollaborationEvents: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CollaborationEventsDetail
	{
		public string sIssueReson { get; set; }
		public string sIssueContent { get; set; }
		public DateTime dtIssueDate { get; set; }
	}
}
