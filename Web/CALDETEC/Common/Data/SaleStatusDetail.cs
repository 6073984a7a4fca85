using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SaleStatus: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SaleStatusDetail
	{
		public string sSaleStatusName { get; set; }
		public string sBackGroundColor { get; set; }
		public int nSaleStatusID { get; set; }
	}
}
