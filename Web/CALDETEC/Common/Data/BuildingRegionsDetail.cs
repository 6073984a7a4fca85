/*
 * Carries one BuildingRegions row between the data layer and the pages as a serializable set of
 * auto-properties with no logic, so an unset int or decimal reads 0, an unset string is null and
 * an unset DateTime reads DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of BuildingRegions: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class BuildingRegionsDetail
	{
		public string sProjectName { get; set; }
		public string sRegionName { get; set; }
		public int nRegionID { get; set; }
		public string sRegionCode { get; set; }
		/// <summary>
		/// sPeriodNo is held as text, while BuildingsDetail carries the period as the int nPeriodID
		/// and the string sPeriodName.
		/// </summary>
		public string sPeriodNo { get; set; }
		public DateTime dtStartTime { get; set; }
		public DateTime dtFinishTime { get; set; }
		public decimal dlBuildArea { get; set; }
		public decimal dlUseArea { get; set; }
		public decimal dlGreenArea { get; set; }
		public decimal dlHouseAmount { get; set; }
		public decimal dlPriceExpected { get; set; }
		public string sPlace { get; set; }
		public string sPlanePicture { get; set; }
		public string sDescription { get; set; }
		public int nProjectID { get; set; }
	}
}
