using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomrerNumberDistributing: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomrerNumberDistributingDetail
	{
		public string sParamValue { get; set; }
		public int nCustomerNumber { get; set; }
		public int nParamValueID { get; set; }
	}
}
