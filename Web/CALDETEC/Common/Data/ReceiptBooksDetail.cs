/*
 * A settable record of one receipt book with no logic; codes, flags and dates are stored as given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ReceiptBooks: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ReceiptBooksDetail
	{
		public string sPrefixCode { get; set; }
		/// <summary>
		/// sBeginCode and sEndCode are strings, so comparing them is a text comparison, where "100"
		/// sorts before "99"; any numeric range check needs parsing first.
		/// </summary>
		public string sBeginCode { get; set; }
		public string sEndCode { get; set; }
		public string sGetUser { get; set; }
		public DateTime dtPurchaseDate { get; set; }
		public int nReceiptBookID { get; set; }
		public string sBookCode { get; set; }
		public string sRemark { get; set; }
		public DateTime dtUseDate { get; set; }
		public int nUserID { get; set; }
		/// <summary>
		/// nVerifyCancel and nisCheck are ints, not bools, so values other than 0 and 1 are
		/// accepted.
		/// </summary>
		public int nVerifyCancel { get; set; }
		public int nisCheck { get; set; }
		public int nUseEntityType { get; set; }
		public int nUseCompanyID { get; set; }
		public int nUseProjectID { get; set; }
		public int nCompanyID { get; set; }
		public DateTime dtVerifyCancelDate { get; set; }
	}
}
