using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of BackReceipt: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class BackReceiptDetail
	{
		public int nReceiptID { get; set; }
		public int nContractID { get; set; }
		public string sBackReceiptCode { get; set; }
		public string sBackReceiptCreator { get; set; }
		public DateTime dtBackReceiptDate { get; set; }
		public string sBackPayManner { get; set; }
		public string sMark { get; set; }
	}
}
