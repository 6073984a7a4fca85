using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Notarization: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class NotarizationDetail
	{
		public int nContractID { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public string sContractNo { get; set; }
		public string sNotarialState { get; set; }
		public DateTime dtContractTime { get; set; }
		public decimal dlSaleTotalPrices { get; set; }
	}
}
