using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of BankAccounts: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class BankAccountsDetail
	{
		public string sBankAccountCode { get; set; }
		public int nBankID { get; set; }
		public string sCurrencySystemCode { get; set; }
		public decimal dlPosRate { get; set; }
		public int nAllotTypeID { get; set; }
		public int nAllotEntityID { get; set; }
		public int nBankAccountID { get; set; }
	}
}
