using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of MySale: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class MySaleDetail
	{
		public int nSubscribeNumber { get; set; }
		public int nSignContractNumber { get; set; }
		public decimal dlSaleTotalAmount { get; set; }
	}
}
