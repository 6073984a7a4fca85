using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of AttendMember: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class AttendMemberDetail
	{
		public int nMasterCustomerID { get; set; }
		public int nMemberActivityID { get; set; }
		public int nAddPoint { get; set; }
		public int nAMID { get; set; }
		public int nContact { get; set; }
		public int nAttend { get; set; }
	}
}
