using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ContractRelieveExtends: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ContractRelieveExtendsDetail
	{
		public string sTransactName { get; set; }
		public DateTime dtTransactDate { get; set; }
		public string sRemark { get; set; }
		public int nIsAgreement { get; set; }
		public int nContractID { get; set; }
		public int nContractRelieveExtendID { get; set; }
	}
}
