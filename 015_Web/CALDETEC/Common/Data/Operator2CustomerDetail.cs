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
		public object nOperatorID { get; set; }
		public object nHoldStatusID { get; set; }
		public object sOperatorName { get; set; }
		public object sHoldStatusName { get; set; }

		public Operator2CustomerDetail()
		{
		}
	}
}
