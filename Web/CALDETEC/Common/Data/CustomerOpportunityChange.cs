using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomerOpportunityChange: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomerOpportunityChange
	{
		public int nDescendCustomer { get; set; }
		public int nAscendCustomer { get; set; }
		public int nFixednessCustomer { get; set; }
		public int nOrigialCustomer { get; set; }
	}
}
