using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ProcessAmount: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ProcessAmountDetail
	{
		public int dlHavePaidMoney { get; set; }
		public decimal dlPayMoney { get; set; }
		public int nPaymentTemplateID { get; set; }
		public string sCurrencySystem { get; set; }
	}
}
