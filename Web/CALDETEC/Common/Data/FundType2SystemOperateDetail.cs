using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of FundType2SystemOperate: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FundType2SystemOperateDetail
	{
		public int nCompanyID { get; set; }
		public int nFundTypeID { get; set; }
		public int nSystemOperateID { get; set; }
		public int nID { get; set; }
	}
}
