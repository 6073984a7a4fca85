/*
 * Carries one parking record between layers as settable properties only. Nothing ties the figures
 * together, so dlTotalPrices is not worked out from dlArea and dlUnitPrice and must be set by
 * whoever fills the object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Parkings: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ParkingsDetail
	{
		public string sparkingCode { get; set; }
		public string sParkingTypeName { get; set; }
		public decimal dlArea { get; set; }
		public decimal dlUnitPrice { get; set; }
		public decimal dlTotalPrices { get; set; }
		public string sSaleStatusDesc { get; set; }
		public int nSaleStatusID { get; set; }
		public int nAllotTypeID { get; set; }
		public int nRegionID { get; set; }
		public int nBuildingID { get; set; }
		public string sProjectName { get; set; }
		public string sRegionName { get; set; }
		public string sBuildingName { get; set; }
		public int nParkingTypeID { get; set; }
		/// <summary>
		/// Typed object, unlike the other ID members, so it may hold null, DBNull.Value or a boxed
		/// number; readers must test it and cast it before using it as an int.
		/// </summary>
		public object nparkingID { get; set; }
		public string sParkingVerificationCode { get; set; }
		public string sParkingVerificationName { get; set; }
		public string sCurrencySystem { get; set; }
		public string sDescription { get; set; }
		public int nProjectID { get; set; }
		public int nKindID { get; set; }
	}
}
