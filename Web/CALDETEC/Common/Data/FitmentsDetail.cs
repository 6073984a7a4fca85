/*
 * Carries one Fitments row as serializable auto-properties: a fitment with its area, total price,
 * creator and confirmation details.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Fitments: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FitmentsDetail
	{
		public string sFitmentName { get; set; }
		public int nProjectID { get; set; }
		public decimal dlArea { get; set; }
		public decimal dlTotalPrices { get; set; }
		public string sConfirmBy { get; set; }
		public string sFitmentCode { get; set; }
		public string sCurrencySystem { get; set; }
		public string sCreator { get; set; }
		/// <summary>
		/// dtCreatDate and dtConfirmDate read DateTime.MinValue until set, so a missing date shows
		/// up as DateTime.MinValue and never as null.
		/// </summary>
		public DateTime dtCreatDate { get; set; }
		public DateTime dtConfirmDate { get; set; }
		public string sDescription { get; set; }
		public string sRemark { get; set; }
		public int nID { get; set; }
	}
}
