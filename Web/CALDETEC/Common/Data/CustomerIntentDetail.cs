using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomerIntent: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomerIntentDetail
	{
		public int nCustomerID { get; set; }
		public int nHouseID { get; set; }
		public string sPrecedenceLevel { get; set; }
		public string sRemark { get; set; }
		public string sSaleStatus { get; set; }
		public string sHouseCode { get; set; }
		public string sHouseType { get; set; }
		public int nCustomerIntentID { get; set; }

		// read through a view of the tables the row joins (Sql/views.sql); never written
		public string sSaleStatusName { get; internal set; }
	}
}
