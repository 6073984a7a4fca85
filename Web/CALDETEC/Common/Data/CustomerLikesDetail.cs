/*
 * Carries one CustomerLikes row as serializable auto-properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomerLikes: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomerLikesDetail
	{
		public int nLikeID { get; set; }
		public DateTime dtSignDate { get; set; }
		public string sRemark { get; set; }
		/// <summary>
		/// Each preference set, from house types through to total prices, is a single string of IDs
		/// rather than a list. Nothing in this class splits or checks it, so its format is set by
		/// whoever fills it.
		/// </summary>
		public string sHouseTypeIDs { get; set; }
		public string sStructureIDs { get; set; }
		public string sFaceToIDs { get; set; }
		public string sBuildAreaIDs { get; set; }
		public string sEquipmentIDs { get; set; }
		public string sLikeFloorIDs { get; set; }
		public string sPurposeID { get; set; }
		public string sPaymentTempleteID { get; set; }
		public string sPriceIDs { get; set; }
		public string sTotalPriceIDs { get; set; }
	}
}
