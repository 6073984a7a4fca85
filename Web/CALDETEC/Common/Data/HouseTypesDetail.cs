using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseTypes: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseTypesDetail
	{
		public string sHouseTypeName { get; set; }
		public string sHouseTypeCode { get; set; }
		public int nHouseTypeID { get; set; }
	}
}
