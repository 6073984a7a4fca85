using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of RptResidencePaper: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class RptResidencePaperDetail
	{
		public int nContractID { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public DateTime dtApplyDate { get; set; }
		public DateTime dtSendCheckDate { get; set; }
		public DateTime dtPassDate { get; set; }
		public DateTime dtPayFeeDate { get; set; }
		public string sRemark { get; set; }
	}
}
