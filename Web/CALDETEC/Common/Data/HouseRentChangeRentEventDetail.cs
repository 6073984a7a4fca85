/*
 * Carries one rent change as plain properties with no logic. It holds the new rent and total price
 * beside the old ones, the change and ratify dates, and the ratifier with their message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseRentChangeRentEvent: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseRentChangeRentEventDetail
	{
		public decimal dlTotalPrice { get; set; }
		public decimal dlRentPrice { get; set; }
		public DateTime dtChangeRentDate { get; set; }
		public DateTime dtChangeRentRatifyDate { get; set; }
		public string sChangeRentRatifyMes { get; set; }
		public string sRemark { get; set; }
		public string sChangeRentRatifier { get; set; }
		public int nContractID { get; set; }
		/// <summary>
		/// nHouseRentEventID is typed string here but int in HouseRentEventDetail, so moving the
		/// value between the two classes needs a conversion.
		/// </summary>
		public string nHouseRentEventID { get; set; }
		public int nChangeRentEventID { get; set; }
		public string sCurrencyType { get; set; }
		public decimal dlOldRentPrice { get; set; }
		public decimal dlOldTotalPrice { get; set; }
	}
}
