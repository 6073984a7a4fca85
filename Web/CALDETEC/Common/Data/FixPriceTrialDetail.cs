using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of FixPriceTrial: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FixPriceTrialDetail
	{
		public decimal dlBasePrice { get; set; }
		public decimal dlIncrement { get; set; }
		public decimal dlTotalPrice { get; set; }
		public decimal dlBuildArea { get; set; }
	}
}
