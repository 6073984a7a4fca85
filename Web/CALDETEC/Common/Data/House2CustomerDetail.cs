using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of House2Customer: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class House2CustomerDetail
	{
		public int nCustomerID { get; set; }
		public int nHouse2CustomerID { get; set; }
		public DateTime dtCreateTime { get; set; }
		public DateTime dtUpdateTime { get; set; }
		public int nActivityStatus { get; set; }
		public int nContractID { get; set; }
		public int nHouseID { get; set; }
		public int nProjectID { get; set; }
	}
}
