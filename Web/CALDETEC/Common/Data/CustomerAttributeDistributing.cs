using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomerAttributeDistributing: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomerAttributeDistributing
	{
		public string sAttributeName { get; set; }
		public string sActionTypeName { get; set; }
		public decimal dlJoinOdds { get; set; }
		public int nAscendCustomer { get; set; }
		public int nFixednessCustomer { get; set; }
		public int nDescendCustomer { get; set; }
		public int nAttributeID { get; set; }
		public int nActionTypeID { get; set; }
	}
}
