using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Role2User: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class Role2UserDetail
	{
		public int nRoleID { get; set; }
		public int nUserID { get; set; }
	}
}
