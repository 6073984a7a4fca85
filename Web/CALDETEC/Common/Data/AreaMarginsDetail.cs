using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of AreaMargins: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class AreaMarginsDetail
	{
		public decimal dlPrice { get; set; }
		public decimal dlMarginArea { get; set; }
		public decimal dlMarginAmount { get; set; }
		public decimal dlMarginRatio { get; set; }
		public DateTime dtOperationDate { get; set; }
		public int nUserID { get; set; }
		public int nHouseID { get; set; }
		public int nProcessID { get; set; }
		public int nAreaMarginID { get; set; }
	}
}
