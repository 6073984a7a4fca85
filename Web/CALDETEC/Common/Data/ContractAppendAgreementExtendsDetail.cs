using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ContractAppendAgreementExtends: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ContractAppendAgreementExtendsDetail
	{
		public string sAppendAgreementNo { get; set; }
		public string sSubscribe { get; set; }
		public DateTime dtSubscribeTime { get; set; }
		public string sAppendAgreementPath { get; set; }
		public int nContractID { get; set; }
		public int nContractAppendAgreementExtendID { get; set; }
	}
}
