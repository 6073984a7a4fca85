using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ReportCondition: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ReportConditionDetail
	{
		public int nProjectID { get; set; }
		public int nRegionID { get; set; }
		public int nBuildingID { get; set; }
		public int nUnitSN { get; set; }
		public int nFloorNO { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public DateTime dtBegingDate { get; set; }
		public DateTime dtEndDate { get; set; }
		public int nHouseUseID { get; set; }
	}
}
