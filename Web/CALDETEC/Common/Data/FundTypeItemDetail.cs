using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of FundTypeItem: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FundTypeItemDetail
	{
		public int nFundTypeItemID { get; set; }
		public string sFundTypeItemCaption { get; set; }
		public int nFundTypeID { get; set; }
		public int nCompanyID { get; set; }
	}
}
