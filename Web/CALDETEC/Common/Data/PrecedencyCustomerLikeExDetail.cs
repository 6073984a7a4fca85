using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of PrecedencyCustomerLikeEx: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class PrecedencyCustomerLikeExDetail
	{
		public string sHouseTypeIDs { get; set; }
		public string sBuildAreaIDs { get; set; }
		public string sFirstPeriodID { get; set; }
		public string sMonthPayID { get; set; }
		public string sTotalPriceIDs { get; set; }
		public int nPrecedencyContractID { get; set; }
		public int nProjectID { get; set; }
		public int nUserID { get; set; }
		public DateTime dtSignDate { get; set; }
	}
}
