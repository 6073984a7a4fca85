using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Operator2Customer: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class Operator2CustomerDetail
	{
		public int nOperatorID { get; set; }
		public int nHoldStatusID { get; set; }
		public string sOperatorName { get; set; }
		public string sHoldStatusName { get; set; }
	}
}
