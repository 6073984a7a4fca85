using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of UserAndRole: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class UserAndRoleDetail
	{
		public int nUserID { get; set; }
		public int nRoleID { get; set; }
		public int nProjectID { get; set; }
		public int nCompanyID { get; set; }
		public int nModuleID { get; set; }
		public string sDefaultURL { get; set; }
		public int nSystemRole { get; set; }
		public string sUserCode { get; set; }
		public string sUserName { get; set; }
	}
}
