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
		public object nUserID { get; set; }
		public object nRoleID { get; set; }
		public object nProjectID { get; set; }
		public object nCompanyID { get; set; }
		public object nModuleID { get; set; }
		public string sDefaultURL { get; set; }
		public object nSystemRole { get; set; }
		public object sUserCode { get; set; }
		public object sUserName { get; set; }

		public UserAndRoleDetail()
		{
		}
	}
}
