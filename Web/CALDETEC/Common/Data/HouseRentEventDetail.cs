/*
 * Carries one HouseRentEvent record as plain properties: the contract, house and project it
 * concerns, its event type, its occur and ratify dates, the ratifier and the text fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseRentEvent: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseRentEventDetail
	{
		public int nContractID { get; set; }
		public int nHouseRentEventID { get; set; }
		/// <summary>
		/// nEventType is a bare int with no values defined in this class.
		/// </summary>
		public int nEventType { get; set; }
		public int nHouseID { get; set; }
		public int nProjectID { get; set; }
		public int nUserID { get; set; }
		public int nOperaterID { get; set; }
		public DateTime dtOccorDate { get; set; }
		public DateTime dtRatifyDate { get; set; }
		public string sEventRatifier { get; set; }
		public string sRatifyContain { get; set; }
		public string sEventDec { get; set; }
	}
}
