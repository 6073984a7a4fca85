using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Floor: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FloorDetail
	{
		public int nFloorNo { get; set; }
		public string sFloorName { get; set; }
	}
}
