using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ProductBase: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ProductBaseDetail
	{
		public int nBuildingID { get; set; }
		public int nBuildingUnitID { get; set; }
		public int nFloorNo { get; set; }
		public int nBuildingRegionID { get; set; }
		public int nProjectID { get; set; }
		public int nProjectPeriodID { get; set; }
		public int nProductType { get; set; }
		public int nProductID { get; set; }
	}
}
