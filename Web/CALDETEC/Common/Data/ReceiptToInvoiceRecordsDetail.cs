using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ReceiptToInvoiceRecords: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ReceiptToInvoiceRecordsDetail
	{
		public int nContractID { get; set; }
		public int nProductType { get; set; }
		public int nUserID { get; set; }
		public DateTime dtCreateDate { get; set; }
		public string sCreator { get; set; }
		public int nProductID { get; set; }
		public int nRecordStatus { get; set; }
		public int nInvoiceID { get; set; }
		public int nReceiptID { get; set; }
	}
}
