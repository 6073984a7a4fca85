using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Banks: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class BanksDetail
	{
		public string sBankName { get; set; }
		public int nBankID { get; set; }
		public int nCompanyID { get; set; }
	}
}
