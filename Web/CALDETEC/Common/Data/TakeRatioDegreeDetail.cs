using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of TakeRatioDegree: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class TakeRatioDegreeDetail
	{
		public decimal dlTakeRatioAmount { get; set; }
		public int nBankID { get; set; }
		public int nProjectID { get; set; }
		public string sCurrencySystemCode { get; set; }
		public int nTakeRatioDegreeID { get; set; }
	}
}
