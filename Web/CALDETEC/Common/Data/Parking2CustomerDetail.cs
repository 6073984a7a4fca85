using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Parking2Customer: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class Parking2CustomerDetail
	{
		public int nCustomerID { get; set; }
		public DateTime dtCreateTime { get; set; }
		public DateTime dtUpdateTime { get; set; }
		public int nActivityStatus { get; set; }
		public int nParkingContractID { get; set; }
		public int nParkingID { get; set; }
		public int nProjectID { get; set; }
	}
}
