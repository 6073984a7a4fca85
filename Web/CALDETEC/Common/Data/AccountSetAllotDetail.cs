using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of AccountSetAllot: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class AccountSetAllotDetail
	{
		public int nAccountSetID { get; set; }
		public int nAllotTypeID { get; set; }
		public int nAllotEntityID { get; set; }
		public int nAllotStatus { get; set; }
		public int nAccountSetAllotID { get; set; }

		// read through a view of the tables the row joins (Sql/views.sql); never written
		public string sAccountSetName { get; internal set; }
	}
}
