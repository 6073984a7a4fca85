using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseRentPaymentMode (a rent expense's payment cycle): the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseRentPaymentModeDetail
	{
		public int nPaymentModeID { get; set; }
		public string sPaymentCycle { get; set; }
		public string sPaymentModeName { get; set; }
		public string sPaymentModeType { get; set; }
	}
}
