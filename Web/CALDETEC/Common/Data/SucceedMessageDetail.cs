using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SucceedMessage: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SucceedMessageDetail
	{
		public int nID { get; set; }
		public int nCustomerID { get; set; }
		public string sName { get; set; }
		public string sMobile { get; set; }
		public string sNoteContent { get; set; }
		public DateTime dtSendTime { get; set; }
	}
}
