using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseTypeFactor: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseTypeFactorDetail
	{
		public int nHouseTypeID { get; set; }
		public string sHouseTypeName { get; set; }
		public decimal dlDiffPriceValue { get; set; }
		public int nFixPriceID { get; set; }
		public int nSetMode { get; set; }
	}
}
