using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of MasterCustomers: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class MasterCustomersDetail
	{
		public int nMasterCustomerID { get; set; }
		public string sName { get; set; }
		public string sTelephone { get; set; }
		public string sCertificateName { get; set; }
		public string sCertificateNo { get; set; }
		public string sClubNo { get; set; }
		public DateTime dtRegisteredTime { get; set; }
	}
}
