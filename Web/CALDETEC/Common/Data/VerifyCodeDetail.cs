using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One product of a building with the accounting code and name nProductVerifyCode gave it (1 house, 2 parking, 3 fitment).</summary>
	[Serializable]
	public class VerifyCodeDetail
	{
		public int nProductID { get; set; }
		public int nProductType { get; set; }
		public string sProductCode { get; set; }
		public string sVerificationCode { get; set; }
		public string sVerificationName { get; set; }
	}
}
