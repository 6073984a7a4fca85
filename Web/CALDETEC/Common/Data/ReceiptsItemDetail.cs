using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ReceiptsItem: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ReceiptsItemDetail
	{
		public int nReceiptID { get; set; }
		public string sReceiptCode { get; set; }
		public DateTime dtReceiptDate { get; set; }
		public string sHouseName { get; set; }
		public string sPayer { get; set; }
		public string sPayedMannerName { get; set; }
		public string sFundUsageNames { get; set; }
		public decimal dlMoneyPayed { get; set; }
		public string sUserName { get; set; }
	}
}
