using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Users: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class UsersDetail
	{
		public string sName { get; set; }
		public int nUserID { get; set; }
		public int nCompanyID { get; set; }
		public string sUserCode { get; set; }
		public string sPassword { get; set; }
		public string sEMailAddress { get; set; }
		public string sPosition { get; set; }
		public string sDuty { get; set; }
		public string sCreateDate { get; set; }
	}
}
