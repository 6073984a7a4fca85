using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of UserAdditional: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class UserAdditionalDetail
	{
		public int nUserID { get; set; }
		public string sName { get; set; }
		public int nCustomerNumber { get; set; }
		public decimal dlSuccessRatio { get; set; }
	}
}
