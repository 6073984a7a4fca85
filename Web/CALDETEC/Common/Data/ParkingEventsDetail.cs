/*
 * Carries one ParkingEvents record as plain properties. It mirrors HouseEventsDetail using parking
 * and parking contract IDs, and it has no system operate, process or finish status field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ParkingEvents: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ParkingEventsDetail
	{
		public int nParkingContractID { get; set; }
		public DateTime dtApplyDate { get; set; }
		public DateTime dtCheckDate { get; set; }
		public DateTime dtConfirmDate { get; set; }
		public DateTime dtFinanceCheckDate { get; set; }
		public DateTime dtHappenDateTime { get; set; }
		/// <summary>
		/// nEventType is a bare int, and this class defines no list of allowed values for it.
		/// </summary>
		public int nEventType { get; set; }
		public int nParkingID { get; set; }
		public string sExecutor { get; set; }
		public string sFinanceChecker { get; set; }
		public string sRemark { get; set; }
		public string sDescription { get; set; }
		public int nProjectID { get; set; }
		public int nCustomerID { get; set; }
		public int nParkingEventID { get; set; }
	}
}
