using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ParkingTypes: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ParkingTypesDetail
	{
		public string sParkingTypeName { get; set; }
		public int nParkingTypeID { get; set; }
	}
}
