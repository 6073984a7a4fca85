using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Roles: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class RolesDetail
	{
		public string sRoleName { get; set; }
		public string sDefaultURL { get; set; }
		public string sRoleDescription { get; set; }
		public int nCompanyID { get; set; }
		public int nSystemRole { get; set; }
		public int nProjectID { get; set; }
		public int nRoleID { get; set; }
	}
}
