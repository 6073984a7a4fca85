using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of FundTypes: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FundTypesDetail
	{
		public int nCompanyID { get; set; }
		public string sFundTypeName { get; set; }
		public int nFundTypeStatus { get; set; }
		public decimal dlLateFeeRate { get; set; }
		public int nFundTypeID { get; set; }
	}
}
