using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of AccountSets: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class AccountSetsDetail
	{
		public int nCompanyID { get; set; }
		public string sAccountSetName { get; set; }
		public int nAccountSetStatus { get; set; }
		public int nAccountSetID { get; set; }
	}
}
