/*
 * A mutable, serializable record that other layers fill and read. It has no constructor, methods
 * or checks, so each member keeps its type's default (0, null or DateTime.MinValue) until it is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ParkingRenames: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ParkingRenamesDetail
	{
		public int nOldParkingContractID { get; set; }
		public int nParkingEventID { get; set; }
		public int nNewParkingContractID { get; set; }
		public string sReason { get; set; }
		/// <summary>
		/// Being a DateTime, it can't hold null; an unset value reads as DateTime.MinValue.
		/// </summary>
		public DateTime dtHandlingChargeDate { get; set; }
		public decimal dlHandlingCharge { get; set; }
		public string sOldCustomerName { get; set; }
		public string sNewCustomerName { get; set; }
		public string sCurrencySystemCode { get; set; }
		public int nNewCustomerID { get; set; }
		public int nOldCustomerID { get; set; }
		public int nProjectID { get; set; }
	}
}
