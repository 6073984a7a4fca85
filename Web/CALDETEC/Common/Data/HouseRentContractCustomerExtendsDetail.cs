using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseRentContractCustomerExtends: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseRentContractCustomerExtendsDetail
	{
		public int nCustomerID { get; set; }
		public string sCustomerName { get; set; }
		public int nContractID { get; set; }
	}
}
