using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of GradenFactor: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class GradenFactorDetail
	{
		public int nFactorTypeID { get; set; }
		public int nElementValueOrder { get; set; }
		public string sElementValueName { get; set; }
		public decimal dlDiffPriceValue { get; set; }
		public int nFixPriceID { get; set; }
		public int nSetMode { get; set; }
	}
}
