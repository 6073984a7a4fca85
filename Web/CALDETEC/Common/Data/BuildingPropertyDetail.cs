/*
 * Holds one BuildingProperty row as plain auto-properties, marked Serializable for the runtime's
 * formatters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of BuildingProperty: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class BuildingPropertyDetail
	{
		public int nBuildingID { get; set; }
		/// <summary>
		/// The class does not check that any Begin value is not greater than its matching End
		/// value.
		/// </summary>
		public int nUnitNumBegin { get; set; }
		public int nUnitNumEnd { get; set; }
		public int nFloorNumBegin { get; set; }
		public int nFloorNumEnd { get; set; }
		public int nHouseNumBegin { get; set; }
		public int nHouseNumEnd { get; set; }
		public string sUnitCodeStr { get; set; }
		public string sHouseCodeStr { get; set; }
		public string sIntervalChar { get; set; }
		public int nOperateType { get; set; }
	}
}
