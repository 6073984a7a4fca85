using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseFactor: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseFactorDetail
	{
		public decimal dlDiffPriceValue { get; set; }
		public int nFactorID { get; set; }
		public int nFixPriceGroupID { get; set; }
		public int nFixPriceID { get; set; }
		public int nSetMode { get; set; }
		public string sElementGroupName { get; set; }
		public string sElementValue { get; set; }
		public string sElementValueName { get; set; }
		public string sFactorName { get; set; }
	}
}
