using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SaleStat: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SaleStatDetail
	{
		public string sStatName { get; set; }
		public int nCurrentNumber { get; set; }
		public decimal dlCurrentArea { get; set; }
		public decimal dlCurrentAmount { get; set; }
		public int nAccumulativeNumber { get; set; }
		public decimal dlAccumulativeArea { get; set; }
		public decimal dlAccumulativeAmount { get; set; }
	}
}
