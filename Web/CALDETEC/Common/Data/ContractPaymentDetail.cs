/*
 * Carries payment totals for a contract as serializable decimal auto-properties, each of which
 * reads 0 until set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ContractPayment: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ContractPaymentDetail
	{
		public decimal dlPaidAmount { get; set; }
		public decimal dlOutOfPayment { get; set; }
		public decimal dlTotalAmount { get; set; }
		/// <summary>
		/// Each charge has a paid counterpart: dlOtherAmount and dlPaidOtherAmount, dlLastFee and
		/// dlPaidLastFee, dlHandlingCharge and dlPaidHandlingCharge. No field is computed from
		/// another here, so outstanding amounts such as dlOutOfPayment must be filled in by whoever
		/// builds the object.
		/// </summary>
		public decimal dlPaidOtherAmount { get; set; }
		public decimal dlPaidLastFee { get; set; }
		public decimal dlPaidHandlingCharge { get; set; }
		public decimal dlOtherAmount { get; set; }
		public decimal dlLastFee { get; set; }
		public decimal dlHandlingCharge { get; set; }
		public decimal dlLeftCashAmount { get; set; }
	}
}
