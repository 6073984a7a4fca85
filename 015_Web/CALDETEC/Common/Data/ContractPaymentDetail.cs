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
		public string dlPaidAmount { get; set; }
		public int dlOutOfPayment { get; set; }
		public string dlTotalAmount { get; set; }
		public string dlPaidOtherAmount { get; set; }
		public string dlPaidLastFee { get; set; }
		public string dlPaidHandlingCharge { get; set; }
		public string dlOtherAmount { get; set; }
		public string dlLastFee { get; set; }
		public string dlHandlingCharge { get; set; }
		public string dlLeftCashAmount { get; set; }

		public ContractPaymentDetail()
		{
		}
	}
}
