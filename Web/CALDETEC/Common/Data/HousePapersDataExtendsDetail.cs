/*
 * Holds one HousePapersDataExtends record as plain properties: an accept state, an accept time and
 * an accept name for one paper data item, along with its customer sort.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HousePapersDataExtends: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HousePapersDataExtendsDetail
	{
		public string sAcceptName { get; set; }
		public DateTime dtAcceptTime { get; set; }
		public string sRemark { get; set; }
		public int nCustomerSortID { get; set; }
		public int nHousePaperDataID { get; set; }
		public int nAcceptState { get; set; }
		public int nHousePaperID { get; set; }
		public string sCustomerSortName { get; set; }
		public string sHousePaperDataName { get; set; }
		/// <summary>
		/// nHousePapersDataExtendID is this row's own ID, while nHousePaperID has the same name as
		/// the key field of HousePapersDetail.
		/// </summary>
		public int nHousePapersDataExtendID { get; set; }
	}
}
