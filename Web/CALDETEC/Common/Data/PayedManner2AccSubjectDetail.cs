using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of PayedManner2AccSubject: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class PayedManner2AccSubjectDetail
	{
		public int nCompanyID { get; set; }
		public int nPayedMannerID { get; set; }
		public int nSubjectID { get; set; }
		public string sDeVoucherWord { get; set; }
		public string sVoucherWord { get; set; }
		public string sCurrencySystemCode { get; set; }
		public int nUserID { get; set; }
		public int nPayedManner2AccSubjectID { get; set; }
	}
}
