using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of FixPriceFactorGroup: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FixPriceFactorGroupDetail
	{
		public string sFixPriceFactorGroupName { get; set; }
		public int nFixPriceFactorGroupID { get; set; }
	}
}
