using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Unit: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class UnitDetail
	{
		public int nUnitSN { get; set; }
		public string sUnitName { get; set; }
	}
}
