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
		public string dlBasePrice { get; set; }
		public string dlIncrement { get; set; }
		public string dlTotalPrice { get; set; }
		public string dlBuildArea { get; set; }

		public FixPriceTrialDetail()
		{
		}
	}
}
