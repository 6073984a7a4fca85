using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of TranferPaymentMode: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class TranferPaymentModeDetail
	{
		public int nEventType { get; set; }
		public int nNewContractID { get; set; }
		public int nOldContractID { get; set; }
		public int nSourceMode { get; set; }
		public int nTargetMode { get; set; }
		public int nTransferMode { get; set; }
	}
}
