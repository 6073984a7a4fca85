using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of AgencyPayment: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class AgencyPaymentDetail
	{
		public DateTime dtCreateDate { get; set; }
		public int nPaymentID { get; set; }
		public int nUserID { get; set; }
		public string sConfirmBy { get; set; }
		public string sReason { get; set; }
		public string sRemark { get; set; }
	}
}
