/*
 * Carries one Buildings row, together with its project, region and period names, as serializable
 * auto-properties with no checks, so any value is accepted as set, negative areas and counts
 * included.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Buildings: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class BuildingsDetail
	{
		public int nBuildingID { get; set; }
		public int nRegionID { get; set; }
		/// <summary>
		/// The four DateTime fields can't hold null, so one that was never assigned reads
		/// DateTime.MinValue, and code that looks for a missing date has to compare with that
		/// value.
		/// </summary>
		public DateTime dtLiveInTime { get; set; }
		public string sProjectName { get; set; }
		public string sRegionName { get; set; }
		public string sBuildingName { get; set; }
		public string sBuildingCode { get; set; }
		public string sContractBuildingNo { get; set; }
		public DateTime dtStartTime { get; set; }
		public DateTime dtFinishTime { get; set; }
		public string sReportNo { get; set; }
		public decimal dlBuildArea { get; set; }
		public decimal dlUseArea { get; set; }
		public decimal dlGreenArea { get; set; }
		/// <summary>
		/// Floor and house counts are int, while areas, heights and the expected price are decimal.
		/// </summary>
		public int nFloorNumber { get; set; }
		public int nSubFloorNumber { get; set; }
		public int nHouseNumber { get; set; }
		public decimal dlPriceExpected { get; set; }
		public string sSurfacePicture { get; set; }
		public string sPlanePicture { get; set; }
		public string sDevelopCompany { get; set; }
		public string sDescription { get; set; }
		public DateTime dtBeginSaleDate { get; set; }
		public string sBuildPlanAreaCode { get; set; }
		public string sBuildType { get; set; }
		public decimal dlFloorHight { get; set; }
		public decimal dlBuildingHight { get; set; }
		public int nProjectID { get; set; }
		public int nPeriodID { get; set; }
		public string sPeriodName { get; set; }
	}
}
