/*
 * A settable-only record of one payment template, serializable as a whole. Values pass through
 * unchanged, with no rounding, range checks or derived fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of PaymentTemplate: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class PaymentTemplateDetail
	{
		public string sTemplateName { get; set; }
		public int nTemplateID { get; set; }
		public decimal dlBankTakeRatio { get; set; }
		public int nTemplateTypeID { get; set; }
		public decimal dlDiscount { get; set; }
		public int nProjectID { get; set; }
		public string sTemplateCode { get; set; }
		public DateTime dtEstablishTime { get; set; }
		public int nProductType { get; set; }
		public string sTemplateType { get; set; }
		public string sBankName { get; set; }
		public int nFirstPeriodType { get; set; }
		public decimal dlFirstPeriodRatio { get; set; }
		/// <summary>
		/// dlFirstPeriodRatio and dlFirstPeriodMoney are independent; setting one leaves the other
		/// at whatever it was, 0 by default.
		/// </summary>
		public decimal dlFirstPeriodMoney { get; set; }
		public string sYearOrPeriod { get; set; }
		public int nBankTakePeriod { get; set; }
		public decimal dlInnerTakeRatio { get; set; }
		/// <summary>
		/// Typed decimal while nBankTakePeriod is int, so fractional values are accepted here.
		/// </summary>
		public decimal dlInnerTakePeriod { get; set; }
		public int nMonthsOfYear { get; set; }
		public decimal dlBankTakeMonthInterestRate { get; set; }
		public decimal dlInnerTakeMonthInterestRate { get; set; }
		public string sCountMethod { get; set; }
		/// <summary>
		/// Kept as a plain number; nothing in this class applies it to the rate or money fields.
		/// </summary>
		public int nMoneyPrecision { get; set; }
	}
}
