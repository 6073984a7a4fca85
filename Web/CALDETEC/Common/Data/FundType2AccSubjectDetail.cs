using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of FundType2AccSubject: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FundType2AccSubjectDetail
	{
		public int nCompanyID { get; set; }
		public int nFundTypeID { get; set; }
		public int nSubjectID { get; set; }
		public int nUserID { get; set; }
		public int nisBalance { get; set; }
		public int nFundType2AccSubjectID { get; set; }
	}
}
